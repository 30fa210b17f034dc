/*
 * Switches gameplay on and off. SetGameState sets the static flag and enables or disables the
 * shooter, touch, bubble spawner and effect spawner together, and Awake starts with all of them
 * off. GameLost runs only while play is active. It destroys every bubble, effect bubble and arrow,
 * turns play off, and resets gravity to -9.81 to undo a half-speed effect. It then hides the game
 * canvas and shows the game-over and coin canvases.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    public static bool mGameActive;

    void Awake() {

        SetGameState( false );

    }

    public void GameLost() {

        // The flag means several bubbles reaching the floor in one frame end the game only once.
        if( mGameActive ) {

            GameObject[] bubbles         = GameObject.FindGameObjectsWithTag( "Bubble" );
            GameObject[] specialBalls    = GameObject.FindGameObjectsWithTag( "EffectBubble" );
            GameObject[] arrows          = GameObject.FindGameObjectsWithTag( "Arrow" );

            foreach ( GameObject ball in bubbles ) {

                Destroy( ball );
            }

            foreach( GameObject ball in specialBalls ) {

                Destroy( ball );
            }

            foreach ( GameObject arrow in arrows ) {

                Destroy( arrow );
            }

            SetGameState( false );


            Physics2D.gravity = new Vector2(0,-9.81f);

            ComObj.GameOverCanvas.SetActive( true );
            ComObj.GameCanvas.SetActive( false );
            ComObj.CoinsCanvas.SetActive( true );

        }

    }

    public void SetGameState( bool state ) {
        
        mGameActive = state;
        GetComponent<ArrowShoot>().enabled = state;
        GetComponent<TouchScript>().enabled = state;
        GetComponent<BallSpawner>().enabled = state;
        GetComponent<EffectBallsSpawner>().enabled = state;
    }
}
