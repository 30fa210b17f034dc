/*
 * Runs the coin shop screen opened over other canvases. On enable it remembers whichever listed
 * canvas was active and hides them all, and ExitCanvas shows that one again. Purchases go through
 * InAppPurchaseManager.Instance, and the no-ads button hides whenever DataStorage.ADS is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCoinsCanvasManager : MonoBehaviour {

    [SerializeField]
    private GameObject[] mPossiblePreviousCanvases;
    private GameObject   mPreviousCanvas;

    [SerializeField]
    private GameObject   mNoAdsButton;

    void OnEnable() {

        if(DataStorage.ADS == 0) {

            mNoAdsButton.SetActive( false );
        }

        SetBackCanvas();

    }

    void SetBackCanvas() {

        foreach( GameObject go in mPossiblePreviousCanvases ) {

            // If several are active, the last one in the array is the one restored.
            if( go.activeSelf ) {

                mPreviousCanvas = go;

            }

            go.SetActive( false );
        }

    }

    public void ExitCanvas() {

        if( mPreviousCanvas != null ) {

            mPreviousCanvas.SetActive( true );
            mPreviousCanvas = null;

        }

        this.gameObject.SetActive( false );
    }

    public void BuyCoins(int ammount) {

        // Only 1000, 2500 and 5000 start a purchase; any other amount does nothing.
        switch( ammount ) {

            case 1000:

                InAppPurchaseManager.Instance.BuyCoins1000();
                break;

            case 2500:

                InAppPurchaseManager.Instance.BuyCoins2500();
                break;

            case 5000:

                InAppPurchaseManager.Instance.BuyCoins5000();
                break;

        }
    }

    public void NoAds() {

        InAppPurchaseManager.Instance.BuyNoAds();

        // Checked right after the purchase call, so the button hides only if ADS is already 0 by
        // then.
        if( DataStorage.ADS == 0 ) {

            mNoAdsButton.SetActive( false );
        }
    }

}
