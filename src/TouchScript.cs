/*
 * Converts a screen x to a world x from 0 to 5.625 with y fixed at 0, from either a Touch or a
 * mouse position. A tap at pixel 540 on a 1080-wide screen gives (2.8125, 0).
 */
using UnityEngine;

public class TouchScript : MonoBehaviour {

    public static Vector2 GetTouchPosition( Touch touch ) {

        return new Vector2( touch.position.x / Screen.width * maxUnityUnit, 0 );

    }

    public static Vector2 GetTouchPosition( Vector3 pos ) {

        return new Vector2( pos.x / Screen.width * maxUnityUnit, 0 );

    }

    private static float maxUnityUnit = 5.625f;
    

}
