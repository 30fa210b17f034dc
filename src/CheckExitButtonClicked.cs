/*
 * Shows the quit canvas whenever Escape is pressed, which Unity also reports for the Android back
 * key.
 */
using UnityEngine;

public class CheckExitButtonClicked : MonoBehaviour {

    void Update() {
        
        if( Input.GetKeyDown( KeyCode.Escape ) ) {
            
            ComObj.QuitGameCanvas.SetActive( true );

        }

    }

}
