/*
 * Moves nothing itself; it removes an arrow once it leaves the play area, or when it first touches
 * a bubble that has not already been hit, in which case it pops that bubble, plays a sound and
 * destroys itself.
 */
using UnityEngine;

public class ArrowDestroy : MonoBehaviour
{
    bool mArrowHit;

    void Update()
    {
        // The arrow lives only while y is above -1 and below 9.9 and x is within 0 to 5.625.
        if (transform.position.y >= 9.9f || transform.position.y <= -1f || transform.position.x > 5.625f || transform.position.x < 0)
            Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Destroy takes effect only at the end of the frame, so mArrowHit keeps one arrow from
        // popping two bubbles it touches in the same frame; the target must carry BallDestroy, and
        // bubbles already hit are skipped.
        if (other.gameObject.name.Contains("Bubble") && !mArrowHit && !other.gameObject.GetComponent<BallDestroy>().GetBallHitValue())
        {
            other.gameObject.GetComponent<BallDestroy>().DestroyBall();
            PlayBallPopSound(other.gameObject);
            mArrowHit = true;
            Destroy(this.gameObject);
        }
    }

    void PlayBallPopSound(GameObject ball)
    {
        // Sound plays only when MUSIC is 1; a missing tagged object is caught and logged, so the
        // hit still counts.
        if (DataStorage.MUSIC == 1)
        {
            try
            {
                if (ball.name.Contains("Coin"))
                {
                    GameObject.FindGameObjectWithTag("CoinAudio").GetComponent<AudioSource>().Play();
                }
                else
                {
                    GameObject.FindGameObjectWithTag("PopAudio").GetComponent<AudioSource>().Play();
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e.ToString());
            }
        }
    }
}
