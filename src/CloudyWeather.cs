/*
 * Scrolls the object right at mSpeed units per second in local space, and once x passes 12 it
 * jumps back to -13, looping across the scene.
 */
using UnityEngine;

public class CloudyWeather : MonoBehaviour
{
    [SerializeField]
    private float mSpeed = 3f;

    void Update()
    {
        if (this.gameObject.transform.localPosition.x > 12)
        {
            this.gameObject.transform.localPosition = new Vector3(-13, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
        }

        this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x + mSpeed * Time.deltaTime, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);

    }
}
