/*
 * Plays the explosion animation at 2.5 times normal speed with a random rotation, then removes it
 * after one second.
 */
using UnityEngine;

public class ExplosionEffect : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<Animator>().speed = 2.5f;
        transform.eulerAngles = new Vector3(0f, 0f, Random.Range(0f, 360f));
        Destroy(gameObject, 1);
    }
}
