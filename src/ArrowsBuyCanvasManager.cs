/*
 * Drives the shop screen for arrow skins and arrow speed. Each buy button's GameObject name is the
 * arrow key checked against the stored unlocked and selected strings. Child 0 of a button shows
 * its price and child 1 its select control. A locked arrow costs 100 gold and is unlocked and
 * selected at once, while a speed upgrade moves to the next stage when gold covers that stage's
 * price. Both purchases refresh the coin canvas, and OnEnable redraws buttons, highlight and speed
 * panel from stored data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ArrowsBuyCanvasManager : MonoBehaviour {

    [SerializeField]
    private GameObject[] mBuyArrowButtons;
    [SerializeField]
    private Text         mArrowSpeedValue;
    [SerializeField]
    private GameObject   mUpgradeButton;

    void OnEnable() {
        
        SetButtonStates();

        SetSelectedButton();

        SetArrowUpgrade();

    }

    public void BackToMenuCanvas() {

        // The main menu is shown before this canvas hides itself.
        ComObj.MainMenuCanvas.SetActive( true );
        this.gameObject.SetActive( false );
        
    }

    public void OpenThemesCanvas() {

        ComObj.BuyThemesCanvas.SetActive( true );
        this.gameObject.SetActive( false );

    }

    void SetButtonStates() {

        string unlockedArrows = DataStorage.UNLOCKED_ARROWS;
        
        foreach( GameObject arrowButton in mBuyArrowButtons ) {

            string arrowName = arrowButton.name;

            GameObject priceObject = arrowButton.transform.GetChild( 0 ).gameObject;
            GameObject selectObject = arrowButton.transform.GetChild( 1 ).gameObject;

            // Contains is a substring test on the stored string, so a button counts as unlocked
            // when its name appears anywhere in it.
            if( unlockedArrows.Contains( arrowName ) ) {

                priceObject.SetActive( false );
                selectObject.SetActive( true );

            } else {

                priceObject.SetActive( true );
                selectObject.SetActive( false );

            }

        }
    }

    public void SelectOrBuy(string arrowName) {

        // An unlocked arrow is only selected. A locked one is bought only with at least 100 gold,
        // and nothing happens otherwise.
        if( DataStorage.UNLOCKED_ARROWS.Contains( arrowName ) ) {
            
            DataStorage.SetSelectedArrow( arrowName );
            SetSelectedButton();
        
        } else {

            if( DataStorage.GOLD >= 100 ) {

                DataStorage.UnlockArrow( arrowName );
                DataStorage.SetGold( DataStorage.GOLD - 100 );
                ComObj.CoinsCanvas.GetComponent<CoinsCanvasManager>().UpdateCoins();
                DataStorage.SetSelectedArrow( arrowName );
                // Button states are redrawn so the bought arrow swaps its price child for its
                // select child.
                SetButtonStates();
                SetSelectedButton();
            }
        }

    }

    void SetSelectedButton() {

        string selectedArrow = DataStorage.SELECTED_ARROW;

        foreach(GameObject arrowButton in mBuyArrowButtons ) {

            string arrowName = arrowButton.name;
            RectTransform rt = arrowButton.GetComponent<RectTransform>();

            // The selected arrow's button is drawn at 655 by 220 and every other button at 580 by
            // 170.
            if( selectedArrow.Contains( arrowName ) ) {

                rt.sizeDelta = new Vector2( 655, 220 );

            } else {

                rt.sizeDelta = new Vector2( 580, 170 );

            }
        }
    }

    public void UpgradeSpeed() {

        int stage = DataStorage.ARROW_SPEED_STAGE;

        // At the last index of the price table there is no next stage, so nothing is charged. With
        // five prices, stage 4 returns here, while stage 2 costs ARROW_SPEED_PRICES[3].
        if( stage == AllData.StaticData.ARROW_SPEED_PRICES.Length - 1 ) {

            return;
        }

        int upgradePrice = AllData.StaticData.ARROW_SPEED_PRICES[stage + 1];
        int coinAmmount = DataStorage.GOLD;

        if( coinAmmount >= upgradePrice ) {

            DataStorage.UpgradeArrowSpeedStage();

            // Gold is reduced from the amount read before the upgrade, e.g. 500 gold and a price
            // of 200 leave 300.
            DataStorage.SetGold( coinAmmount - upgradePrice );
            ComObj.CoinsCanvas.GetComponent<CoinsCanvasManager>().UpdateCoins();

            SetArrowUpgrade();
        }
    }

    /// <summary>
    /// The speed text always shows the current stage's value.
    /// </summary>
    void SetArrowUpgrade() {

        int stage = DataStorage.ARROW_SPEED_STAGE;

        // At the final stage children 0 to 2 of the upgrade button are hidden and child 3 is
        // shown. Otherwise child 1 is a Text holding the next stage's price.
        if( stage == AllData.StaticData.ARROW_SPEED_PRICES.Length - 1 ) {
            
            mArrowSpeedValue.text = AllData.StaticData.ARROW_SPEED_VALUES[stage].ToString();

            mUpgradeButton.transform.GetChild( 0 ).gameObject.SetActive( false );
            mUpgradeButton.transform.GetChild( 1 ).gameObject.SetActive( false );
            mUpgradeButton.transform.GetChild( 2 ).gameObject.SetActive( false );
            mUpgradeButton.transform.GetChild( 3 ).gameObject.SetActive( true );

        } else {

            mArrowSpeedValue.text = AllData.StaticData.ARROW_SPEED_VALUES[stage].ToString();

            mUpgradeButton.transform.GetChild( 1 ).gameObject.GetComponent<Text>().text = AllData.StaticData.ARROW_SPEED_PRICES[stage + 1].ToString();

        }

    }
}
