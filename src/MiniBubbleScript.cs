/*
 * Bursts a tiny bubble outward with random size, spin and push, fades it out and destroys it after
 * 0.7 seconds.
 */
using System.Collections;
using UnityEngine;

public class MiniBubbleScript : MonoBehaviour
{
    void OnEnable()
    {
        float randomScale = Random.Range(0.025f, 0.035f);
        transform.localScale = new Vector3(randomScale, randomScale, 1);
        GetComponent<Rigidbody2D>().AddTorque(Random.Range(200f, 400f));
        // The direction is a random point in a square, not a unit vector, so push strength varies
        // with both the point and the 50 to 100 factor.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * Random.Range(50f, 100f));
        StartCoroutine(FadeOut());
        Destroy(this.gameObject, 0.7f);
    }

    IEnumerator FadeOut()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        // Starting alpha at 0.7 and subtracting each frame's time makes the fade reach zero just
        // as the 0.7 second Destroy fires.
        for (float i = 0.7f; i >= 0; i -= Time.deltaTime)
        {
            sr.color = new Color(1, 1, 1, i);
            yield return null;
        }
    }
}
