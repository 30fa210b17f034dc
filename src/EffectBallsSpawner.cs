/*
 * Now and then drops a random special bubble from the top of the screen.
 */
using UnityEngine;

public class EffectBallsSpawner : MonoBehaviour {

    [SerializeField]
    private GameObject[] mEffectBalls;
    private float        mTimer;

    void OnEnable() {

        mTimer = 0;

    }

    void Update() {

        mTimer += Time.deltaTime;

        // Spawning needs at least 7 seconds since the last spawn or enable plus a roll of 0 to
        // 1999 at or below 3, a 4 in 2000 chance each frame.
        if( Random.Range(0, 2000) <= 3 && mTimer >= 7) {

            SpawnEffectBall();
            mTimer = 0;

        }
    }

    void SpawnEffectBall() {

        GameObject spawnThis = mEffectBalls[Random.Range(0, mEffectBalls.Length)];

        float halfRadius = spawnThis.GetComponent<CircleCollider2D>().radius * spawnThis.transform.localScale.x;

        // Placed like BallSpawner's bubbles but across 0.1+r to 5.525-r, with the same random
        // sideways push.
        Vector2 spawnPos = new Vector2( UnityEngine.Random.Range(
            ( 0.1f + halfRadius ),
            ( 5.525f - halfRadius ) ),
            11
        );

        GameObject spawnedThis = Instantiate( spawnThis, spawnPos, Quaternion.identity );

        spawnedThis.GetComponent<BallMovement>().RemoveAllForces();

        spawnedThis.GetComponent<BallMovement>().AddForce( Vector2.left, UnityEngine.Random.Range( -1500f, 1500f ) );
    }

}
