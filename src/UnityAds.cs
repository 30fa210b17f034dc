using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video ads: a finished video gives 50 coins and counts one reward-ad click.
/// </summary>
public class UnityAds : MonoBehaviour
{
    private const string GAME_ID = "1234567";
    private const string REWARDED_VIDEO = "rewardedVideo";
    private const int REWARD_COINS = 50;

    private void Start()
    {
        Advertisement.Initialize(GAME_ID);
    }

    public void ShowAd()
    {
        if (Advertisement.IsReady(REWARDED_VIDEO))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show(REWARDED_VIDEO, options);
        }
    }

    /// <summary>
    /// Skipped or failed videos give nothing.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            DataStorage.SetAdClicks(DataStorage.REWARD_AD_CLICKS + 1);
            DataStorage.SetGold(DataStorage.GOLD + REWARD_COINS);
            ComObj.CoinsCanvas.GetComponent<CoinsCanvasManager>().UpdateCoins();
        }
    }
}
