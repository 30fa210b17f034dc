/*
 * Shows the stored gold total with a space after each digit, so 1250 displays as "1 2 5 0 ". It
 * refreshes on Start and on every enable, and the shop screens call UpdateCoins after spending.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsCanvasManager : MonoBehaviour {

    [SerializeField]
    private Text                 mCoinText;

    void Start() {

        UpdateCoins();
    }

    void OnEnable() {

        UpdateCoins();

    }

    public void UpdateCoins() {

        string coins     = DataStorage.GOLD.ToString();
        string spaceOut  = string.Empty;

        foreach( char c in coins) {

            spaceOut += c;
            spaceOut += " ";
        }

        mCoinText.text = spaceOut;
    }

    public void OpenBuyCoinsCanvas() {

        ComObj.BuyCoinsCanvas.SetActive( true );

    }

}
