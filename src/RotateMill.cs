/*
 * Spins the mill's body by adding torque at Start and each time the component is re-enabled.
 */
using UnityEngine;

public class RotateMill : MonoBehaviour
{
    [SerializeField]
    GameObject mMill;
    [SerializeField]
    float mRotationForce = 40f;

    void Start()
    {
        mMill.GetComponent<Rigidbody2D>().AddTorque(mRotationForce);
    }

    /// <summary>
    /// On the first activation Unity runs OnEnable before Start, so the mill gets this torque twice
    /// at first and once more on each later enable.
    /// </summary>
    void OnEnable()
    {
        mMill.GetComponent<Rigidbody2D>().AddTorque(mRotationForce);
    }
}
