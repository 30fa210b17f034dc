/*
 * Destroys the object once it leaves x 0 to 5.7 or y -0.5 to 10.
 */
using UnityEngine;

public class DestroyBubble : MonoBehaviour
{

    void Update()
    {
        Vector3 pos = transform.position;
        if (pos.y > 10 || pos.y < -0.5f || pos.x < 0 || pos.x > 5.7f)
            Destroy(this.gameObject);
    }

}
