/*
 * Copies the scene's serialized references into static fields during Awake, so any script can
 * reach the canvases and the game manager without its own references. Scene fills the private
 * fields by reflection before this Awake runs. Code that reads the statics before that Awake sees
 * null.
 */
using UnityEngine;

/// <summary>
/// The scene's shared objects, set in Awake from the scene's references so any script can reach them.
/// </summary>
public class ComObj : MonoBehaviour
{
    /// <summary>
    /// Every ComObj's Awake overwrites these, so the last one to wake sets them.
    /// </summary>
    public static GameObject MainMenuCanvas, GameCanvas, GameOverCanvas, CoinsCanvas, BuyArrowsCanvas, BuyThemesCanvas,
        BuyCoinsCanvas, QuitGameCanvas, RateUsCanvas, PrePlayCanvas, LeaderboardsCanvas, GameManager;

    [SerializeField] private GameObject mMainMenuCanvas;
    [SerializeField] private GameObject mGameCanvas;
    [SerializeField] private GameObject mGameOverCanvas;
    [SerializeField] private GameObject mCoinsCanvas;
    [SerializeField] private GameObject mBuyArrowsCanvas;
    [SerializeField] private GameObject mBuyThemesCanvas;
    [SerializeField] private GameObject mBuyCoinsCanvas;
    [SerializeField] private GameObject mQuitGameCanvas;
    [SerializeField] private GameObject mRateUsCanvas;
    [SerializeField] private GameObject mPrePlayCanvas;
    [SerializeField] private GameObject mLeaderboardsCanvas;
    [SerializeField] private GameObject mGameManager;

    /// <summary>
    /// Copies each serialized reference to its matching static, one for one.
    /// </summary>
    private void Awake()
    {
        MainMenuCanvas = mMainMenuCanvas;
        GameCanvas = mGameCanvas;
        GameOverCanvas = mGameOverCanvas;
        CoinsCanvas = mCoinsCanvas;
        BuyArrowsCanvas = mBuyArrowsCanvas;
        BuyThemesCanvas = mBuyThemesCanvas;
        BuyCoinsCanvas = mBuyCoinsCanvas;
        QuitGameCanvas = mQuitGameCanvas;
        RateUsCanvas = mRateUsCanvas;
        PrePlayCanvas = mPrePlayCanvas;
        LeaderboardsCanvas = mLeaderboardsCanvas;
        GameManager = mGameManager;
    }
}
