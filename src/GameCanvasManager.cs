/*
 * Shows the static SCORE each frame with a space after every digit, and toggles pausing from one
 * button. The button's current sprite is the only pause state, and OnEnable sets it to the pause
 * sprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameCanvasManager : MonoBehaviour
{
    [SerializeField]
    private GameObject mPlayPauseButton;

    [SerializeField]
    private Sprite mPauseSprite;

    [SerializeField]
    private Sprite mPlaySprite;

    [SerializeField]
    private Text mScoreText;

    public static int SCORE = 0;

    void Update()
    {
        string score = SCORE.ToString();
        string spaceOut = string.Empty;

        // For SCORE 42 this builds "4 2 ", keeping the trailing space.
        foreach (char item in score)
        {
            spaceOut += item;
            spaceOut += " ";
        }

        mScoreText.text = spaceOut;
    }

    void OnEnable()
    {
        mPlayPauseButton.GetComponent<Image>().sprite = mPauseSprite;
        GetComponent<Canvas>().sortingLayerName = "Menu";
        AdmobManager.Instance.HideBanner();
        AdmobManager.Instance.LoadInterstitial();
    }

    public void PauseOrResume()
    {
        // The pause sprite means play is running, so pressing freezes time and swaps in the play
        // sprite.
        if (mPlayPauseButton.GetComponent<Image>().sprite == mPauseSprite)
        {
            Time.timeScale = 0f;
            mPlayPauseButton.GetComponent<Image>().sprite = mPlaySprite;

        }
        else
        {
            Time.timeScale = 1f;
            mPlayPauseButton.GetComponent<Image>().sprite = mPauseSprite;
        }

    }

}
