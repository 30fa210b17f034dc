/*
 * Keeps a bubble moving inside the play area. Until the bubble's top edge first drops to y 9.9, it
 * ignores the top collider so bubbles spawned above it can fall in; then that collision is turned
 * back on. Hitting a side collider adds a random push of up to 600 back toward the middle.
 */
using UnityEngine;

public class BallMovement : MonoBehaviour {

    private float mHalfRadius;

    private bool  checkOnScreen = true; 

    void Start() {

        Physics2D.IgnoreCollision( this.GetComponent<CircleCollider2D>(), GameObject.FindGameObjectWithTag( "TopCollider" ).GetComponent<BoxCollider2D>(), true );
        // Half the collider's world width, used to find the bubble's top edge.
        mHalfRadius = this.GetComponent<CircleCollider2D>().bounds.size.x / 2;
    }

    void Update() {

        if( checkOnScreen ) {

            if( this.transform.position.y + mHalfRadius <= 9.9f ) {

                Physics2D.IgnoreCollision( this.GetComponent<CircleCollider2D>(), GameObject.FindGameObjectWithTag( "TopCollider" ).GetComponent<BoxCollider2D>(), false );
                checkOnScreen = false;
            }
        }
    }

    void OnCollisionEnter2D( Collision2D coll ) {

        if( coll.gameObject.tag.Equals( "LeftCollider" )) {

            AddForce( Vector2.right, UnityEngine.Random.Range( 0f, 600f ) );

        }

        if( coll.gameObject.tag.Equals( "RightCollider" )) {

            AddForce( Vector2.left, UnityEngine.Random.Range( 0f, 600f ) );

        }

    }

    public void RemoveAllForces() {

        // Spawners call this before AddForce so earlier velocity does not add to the new push.
        this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

    }

    public void AddForce( Vector2 direction, float force) {

        this.GetComponent<Rigidbody2D>().AddForce( direction * force );

    }
}
