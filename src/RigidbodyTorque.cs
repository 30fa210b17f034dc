/*
 * Gives the body one random spin when it starts, anywhere between -mTorqueValue and mTorqueValue.
 */
using UnityEngine;

public class RigidbodyTorque : MonoBehaviour
{
    [SerializeField]
    private float mTorqueValue;

    void Start()
    {
        GetComponent<Rigidbody2D>().AddTorque(Random.Range(-mTorqueValue, mTorqueValue));
    }
}
