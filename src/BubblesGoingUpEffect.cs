/*
 * Spawns decorative bubbles along the bottom edge on a timer, each picked at random from the
 * prefab list, placed at a random x, given a random spin and a random small scale.
 */
using UnityEngine;

public class BubblesGoingUpEffect : MonoBehaviour
{
    [SerializeField]
    GameObject[] mBubbles;
    [SerializeField]
    float mBubblingSpeed = 0.2f;
    float minWidth = 0.2f, maxWidth = 5.625f;
    private float mTimer;

    void Update()
    {
        mTimer += Time.deltaTime;
        // The timer resets inside InstantiateBubble, so at most one bubble spawns per frame; at
        // the default 0.2 that is roughly five per second.
        if (mTimer >= mBubblingSpeed)
        {
            InstantiateBubble();
        }
    }

    void InstantiateBubble()
    {
        mTimer = 0f;
        // The integer Range excludes its upper bound, so any prefab index can be chosen, but the
        // array needs at least one entry.
        GameObject selectedPrefab = mBubbles[Random.Range(0, mBubbles.Length)];
        Vector3 bubblePosition = new Vector3(Random.Range(minWidth, maxWidth), 0, 1);
        GameObject instantiatedBubble = Instantiate(selectedPrefab, bubblePosition, Quaternion.identity);
        instantiatedBubble.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-25f, 25f));
        float randomSize = Random.Range(0.04f, 0.06f);
        instantiatedBubble.transform.localScale = new Vector3(randomSize, randomSize, 1);
    }

}
