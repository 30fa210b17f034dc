/*
 * Fires arrow prefabs upward from the bottom edge at the clicked or tapped horizontal position. It
 * also fans out sixteen smaller arrows when a special bubble calls back into it. On enable it
 * picks the prefab from the stored arrow choice and reads the force from the stored speed stage,
 * so both stay fixed until the component is next enabled. A new shot is refused while any object
 * tagged Arrow exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrowShoot : MonoBehaviour {

    [SerializeField]
    private GameObject[] mArrows;
    private GameObject mArrow;
    private float      mForce;

    void Update() {

        // Mouse button 0 and the first touch are checked separately, and each path still has to
        // pass CanShoot.
        if( Input.GetMouseButtonDown( 0 ) && CanShoot() ) {

            ShootArrow( TouchScript.GetTouchPosition( Input.mousePosition ) );

        }

        if( Input.touches.Length != 0 ) {

            if( Input.GetTouch( 0 ).phase == TouchPhase.Began && CanShoot() ) {

                ShootArrow( TouchScript.GetTouchPosition( Input.GetTouch( 0 ) ) );

            }

        }
    }

    void OnEnable() {

        SetCorrectArrow();

        // The stored stage indexes ARROW_SPEED_VALUES directly, so it must be a valid index into
        // that table.
        mForce = AllData.StaticData.ARROW_SPEED_VALUES[DataStorage.ARROW_SPEED_STAGE];
    }

    void SetCorrectArrow() {

        // The eight named choices need mArrows to hold at least eight prefabs. Any other value
        // falls back to the first prefab.
        switch( DataStorage.SELECTED_ARROW ) {

            case "one":
                mArrow = mArrows[0];
                break;

            case "two":
                mArrow = mArrows[1];
                break;

            case "three":
                mArrow = mArrows[2];
                break;

            case "four":
                mArrow = mArrows[3];
                break;

            case "five":
                mArrow = mArrows[4];
                break;

            case "six":
                mArrow = mArrows[5];
                break;

            case "seven":
                mArrow = mArrows[6];
                break;

            case "eight":
                mArrow = mArrows[7];
                break;

            default:
                mArrow = mArrows[0];
                break;

        }
    }

    void ShootArrow( Vector2 position ) {

        GameObject arrow = Instantiate( mArrow, position, Quaternion.identity );

        // The arrow spawns with no rotation and is pushed straight up by mForce.
        arrow.GetComponent<Rigidbody2D>().AddForce( Vector2.up * mForce );
    }

    bool CanShoot() {

        // True only when the scene has no object tagged Arrow, so a shot waits until every earlier
        // arrow is gone.
        return( GameObject.FindGameObjectsWithTag( "Arrow" )).Length == 0;

    }

    /// <summary>
    /// Called by a popped bubble. It destroys that bubble first, then spawns sixteen arrows at its
    /// position.
    /// </summary>
    public void ArrowBoomPopped( Vector3 position, GameObject senderBall ) {

        Destroy( senderBall );

        List<GameObject> arrowsToSpawn = new List<GameObject>();

        // Each loop pass turns the next arrow a further 22.5 degrees clockwise.
        Quaternion dir = Quaternion.identity;

        for( int i = 0; i < 16; ++i ) {

            arrowsToSpawn.Add( Instantiate( mArrow, position, dir ) );
            dir.eulerAngles = new Vector3( 0, 0, dir.eulerAngles.z - 22.5f );
        }

        foreach( GameObject arrow in arrowsToSpawn ) {

            // x and y scale are halved and z is set to 1, so a prefab scaled (1,1,1) becomes
            // (0.5,0.5,1).
            arrow.transform.localScale = new Vector3( arrow.transform.localScale.x / 2, arrow.transform.localScale.y / 2, 1 );
        }

        // Force directions follow the arrows' rotations roughly: index 0 goes up, 4 right, 8 down
        // and 12 left. The vectors are not normalised, so index 2 with (1,1) is pushed about 1.41
        // times mForce and index 1 with (0.5,1) about 1.12 times.
        arrowsToSpawn[0].GetComponent<Rigidbody2D>().AddForce( Vector2.up * mForce );
        arrowsToSpawn[1].GetComponent<Rigidbody2D>().AddForce( new Vector2( 0.5f, 1 ) * mForce );
        arrowsToSpawn[2].GetComponent<Rigidbody2D>().AddForce( Vector2.one * mForce );
        arrowsToSpawn[3].GetComponent<Rigidbody2D>().AddForce( new Vector2( 1, 0.5f ) * mForce );
        arrowsToSpawn[4].GetComponent<Rigidbody2D>().AddForce( Vector2.right * mForce );
        arrowsToSpawn[5].GetComponent<Rigidbody2D>().AddForce( new Vector2( 1, -0.5f ) * mForce );
        arrowsToSpawn[6].GetComponent<Rigidbody2D>().AddForce( new Vector2( 1, -1 ) * mForce );
        arrowsToSpawn[7].GetComponent<Rigidbody2D>().AddForce( new Vector2( 0.5f, -1 ) * mForce );
        arrowsToSpawn[8].GetComponent<Rigidbody2D>().AddForce( Vector2.down * mForce );
        arrowsToSpawn[9].GetComponent<Rigidbody2D>().AddForce( new Vector2( -0.5f, -1 ) * mForce );
        arrowsToSpawn[10].GetComponent<Rigidbody2D>().AddForce( -Vector2.one * mForce );
        arrowsToSpawn[11].GetComponent<Rigidbody2D>().AddForce( new Vector2( -1, -0.5f ) * mForce );
        arrowsToSpawn[12].GetComponent<Rigidbody2D>().AddForce( Vector2.left * mForce );
        arrowsToSpawn[13].GetComponent<Rigidbody2D>().AddForce( new Vector2( -1, 0.5f ) * mForce );
        arrowsToSpawn[14].GetComponent<Rigidbody2D>().AddForce( new Vector2( -1, 1 ) * mForce );
        arrowsToSpawn[15].GetComponent<Rigidbody2D>().AddForce( new Vector2( -0.5f, 1 ) * mForce );
    }
}
