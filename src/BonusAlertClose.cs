/*
 * Hides its own GameObject after it has been active for two seconds, then zeroes the timer so the
 * next activation waits two seconds again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusAlertClose : MonoBehaviour {

    private float mTimer;
    private float mCloseTime = 2;

    void Update() {

        mTimer += Time.deltaTime;

        if( mTimer >= mCloseTime ) {

            mTimer = 0;
            this.gameObject.SetActive( false );

        }
    }

}
