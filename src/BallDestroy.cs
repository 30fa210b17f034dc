/*
 * Decides what happens to a bubble when it is hit or reaches the floor. DestroyBall reads the
 * GameObject name: red scores and vanishes, and the other colours split into two bubbles of a
 * mapped prefab. Coin, Bomb, ArrowBoom and HalfSpeed bubbles add gold, pop every bubble, burst
 * into arrows or slow play for a second. A Bubble-tagged object without Coin in its name that
 * touches the bottom collider ends the game through GameManager. Every disable, including
 * destruction, scatters mini-bubble effects.
 */
using UnityEngine;
using System.Collections;

public class BallDestroy : MonoBehaviour {

    [SerializeField]
    private GameObject[] mBallPrefabs;
    [SerializeField]
    private GameObject mMiniBubblePrefab;
    [SerializeField]
    private GameObject mExplosionEffectPrefab;
    /// <summary>
    /// Set true by DestroyBall and not cleared in this class; GetBallHitValue exposes it.
    /// </summary>
    private bool       mBallHit;

    public bool GetBallHitValue() {
        
        return mBallHit;
    }

    void OnCollisionEnter2D( Collision2D coll ) {

        // Anything of this kind that touches the bottom collider is destroyed. Only Bubble-tagged
        // objects without Coin in the name also lose the game.
        if( coll.gameObject.tag.Equals( "BottomCollider" )) {
            
            if( this.gameObject.tag.Equals( "Bubble" ) && !this.gameObject.name.Contains( "Coin" ) ) {

                GameOver();
            }

            Destroy( this.gameObject );
        }

    }

    void OnDisable() {
        
        // OnDisable also runs on Destroy, so each destroyed bubble leaves confetti, including
        // those cleared by GameLost.
        ConfettiEffect();

    }

    void GameOver() {

        ComObj.GameManager.GetComponent<GameManager>().GameLost();
        Destroy( this.gameObject );
    }

    public void DestroyBall() {

        mBallHit = true;

        // The checks are independent ifs on substrings of the name, so a name that matches several
        // keys runs every matching branch.
        string bubbleType = this.gameObject.name;

        if( bubbleType.Contains( "Red" ) ) {

            GameCanvasManager.SCORE += 1;

            Destroy( this.gameObject );

        }

        if( bubbleType.Contains("Orange")) {

            SpawnNewBubbles( "Orange" );

        }

        if( bubbleType.Contains( "Green" )) {

            SpawnNewBubbles( "Green" );

        }

        if( bubbleType.Contains( "Blue" )) {

            SpawnNewBubbles( "Blue" );

        }

        if( bubbleType.Contains( "Purple" )) {

            SpawnNewBubbles( "Purple" );

        }

        if( bubbleType.Contains( "Yellow" )) {

            SpawnNewBubbles( "Yellow" );

        }

        if( bubbleType.Contains( "Coin" )) {
            
            CoinBubblePopped();

        }

        if( bubbleType.Contains( "Bomb" ) ) {

            BombBubblePopped();

        }

        if( bubbleType.Contains( "ArrowBoom" )) {
            
            ArrowBoomPopped();
        }

        if( bubbleType.Contains( "HalfSpeed" ) ) {

            StartCoroutine( HalfSpeedPopped() );

            
        }

    }

    void SpawnNewBubbles( string bubbleType ) {

        // Each split scores one point. Then two copies of the mapped prefab start here, one pushed
        // left and one right.
        GameCanvasManager.SCORE += 1;

        Vector2 ogPos = new Vector2( this.transform.position.x, this.transform.position.y );

        // The left copy's x lies between -1.2 and -0.8 and the right copy's between 0.8 and 1.2.
        // Its y comes from SetYForce and the strength is 400 to 600, so a left copy at height 6.5
        // might get (-1, 1.5) times 500.
        Vector2 direction1 = new Vector2( UnityEngine.Random.Range( -1.2f, -0.8f ), 0 );
        Vector2 direction2 = new Vector2( UnityEngine.Random.Range( 0.8f, 1.2f ), 0 );

        direction1.y = SetYForce();
        direction2.y = SetYForce();

        float force1 = UnityEngine.Random.Range( 400f, 600f );
        float force2 = UnityEngine.Random.Range( 400f, 600f );

        // Orange maps to prefab 0, Green to 1, Blue to 2, Purple to 3 and Yellow to 4. Any other
        // string gives null.
        GameObject prefab = SetNewBubble( bubbleType );

        GameObject ball1 = Instantiate( prefab, ogPos, Quaternion.identity );
        // Velocity is cleared first, so the new bubble moves only by this push and gravity.
        ball1.GetComponent<BallMovement>().RemoveAllForces();
        ball1.GetComponent<BallMovement>().AddForce( direction1, force1 );

        GameObject ball2 = Instantiate( prefab, ogPos, Quaternion.identity );
        ball2.GetComponent<BallMovement>().RemoveAllForces();
        ball2.GetComponent<BallMovement>().AddForce( direction2, force2 );

        Destroy( this.gameObject );
    }

    GameObject SetNewBubble( string bubbleType ) {

        if( bubbleType.Equals( "Orange" ) ) {

            return mBallPrefabs[0];

        } else if( bubbleType.Equals( "Green" ) ) {

            return mBallPrefabs[1];

        } else if( bubbleType.Equals( "Blue" ) ) {

            return mBallPrefabs[2];

        } else if( bubbleType.Equals( "Purple" ) ) {

            return mBallPrefabs[3];

        } else if( bubbleType.Equals( "Yellow" ) ) {

            return mBallPrefabs[4];

        }
         
        return null;
    }

    /// <summary>
    /// Higher bubbles get less upward push. At y 9 or above there is none, 8 gives 0.3, 7 gives 1
    /// and 6 gives 1.5; a bubble at y 7.4 gets 1, and below 6 the push is random between 2.5 and
    /// 3.5.
    /// </summary>
    float SetYForce() {

        if( this.transform.position.y >= 9 ) {

            return 0;
        } else if( this.transform.position.y >= 8 ) {

            return 0.3f;
        } else if( this.transform.position.y >= 7 ) {

            return 1;
        } else if( this.transform.position.y >= 6 ) {

            return 1.5f;
        } else {

            return UnityEngine.Random.Range( 2.5f, 3.5f );
        }
    }

    void CoinBubblePopped() {

        DataStorage.SetGold( DataStorage.GOLD + 10 );
        Destroy( this.gameObject );

    }

    void BombBubblePopped() {

        // Every Bubble-tagged object gets an explosion effect and its own DestroyBall, so a
        // coloured bubble popped this way still splits and a coin one still pays.
        GameObject[] bubbles = GameObject.FindGameObjectsWithTag( "Bubble" );

        foreach (GameObject bubble in bubbles ) {

            Instantiate( mExplosionEffectPrefab, bubble.transform.position, Quaternion.identity );
            bubble.GetComponent<BallDestroy>().DestroyBall();
        }

        Destroy( this.gameObject );

    }

    void ArrowBoomPopped() {
        
        // ArrowShoot on the GameManager object destroys this bubble itself.
        ComObj.GameManager.GetComponent<ArrowShoot>().ArrowBoomPopped( this.transform.position, this.gameObject );
    }

    IEnumerator HalfSpeedPopped() {

        // The bubble is parked at (10, 5, 1) instead of being destroyed, which keeps this
        // coroutine alive for its one-second wait. GameLost resets gravity to -9.81 if the wait
        // never ends.
        this.gameObject.transform.position = new Vector3( 10, 5, 1 );

        Physics2D.gravity /= 2;

        GameObject[] bubbles = GameObject.FindGameObjectsWithTag( "Bubble" );

        foreach( GameObject bubble in bubbles) {

            Vector2 velocity = bubble.GetComponent<Rigidbody2D>().velocity;
            // Only the vertical speed is halved, e.g. (2, -6) becomes (2, -3).
            velocity.y = velocity.y / 2;
            bubble.GetComponent<Rigidbody2D>().velocity = velocity;

        }

        yield return new WaitForSeconds(1);

        Physics2D.gravity *= 2;

        Destroy( this.gameObject);
    }



    void ConfettiEffect() {

        Vector3 wherePos = this.gameObject.transform.position;

        // Random.Range(5, 9) gives 5 to 8 and is drawn again at every loop check, so between 5 and
        // 8 mini bubbles appear.
        for( int i = 0; i < UnityEngine.Random.Range( 5, 9 ); ++i ) {

            Instantiate( mMiniBubblePrefab, wherePos, Quaternion.identity );
        }

    }

}
