/*
 * Runs the game-over screen: each time it is enabled it shows ads, takes the score left in
 * GameCanvasManager.SCORE, updates the stored best and cumulative scores, displays them and
 * unlocks score achievements. Its buttons play a reward ad, leave for the main menu or the arrow
 * shop, or share a screenshot through a coroutine that hides part of the UI and the banner, saves
 * the frame as a PNG, opens the share sheet on device and then restores everything.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameOverCanvasManager : MonoBehaviour
{
	[SerializeField] private Text mCurrentScoreText;
	[SerializeField] private Text mBestScoreText;
	[SerializeField] private GameObject mRewardButton;
	/// <summary>
	/// Swapped only for the screenshot: index 0 is shown during the capture and indices 1 to 3 are
	/// hidden, so the array needs at least four entries.
	/// </summary>
	[SerializeField] private GameObject[] mOffScreenShot;

	/// <summary>
	/// Set while the share coroutine runs so Share ignores repeat taps; OnEnable clears it.
	/// </summary>
	private bool mIsProcessing = false;
	private int mCurrentScore;
	
	private void OnEnable ()
	{
		mIsProcessing = false;
		AdmobManager.Instance.ShowInterstitial();
		AdmobManager.Instance.ShowBanner();
		CheckRewardAvailability();
		// Read before CheckBestResult, which compares it against the stored best.
		mCurrentScore = GameCanvasManager.SCORE;
		CheckBestResult();
		// The cumulative score is updated before CheckAchievementsUnlocks reads it, so this game
		// counts toward the overall thresholds.
		DataStorage.SetOverallScore(DataStorage.OVERALL_SCORE + mCurrentScore);
		DataStorage.IncreaseGamesPlayed ();

		SetScoreText ();
		// Runs after CheckBestResult, so a new record already shows as the best score.
		SetBestScore ();
		CheckAchievementsUnlocks();
	}

	private void CheckBestResult ()
	{
		if (mCurrentScore > DataStorage.MAX_SCORE)
		{
			DataStorage.SetMaxScore(mCurrentScore);
GoogleServices.Instance.UploadScore(mCurrentScore);
		}
	}

	private void SetScoreText ()
	{
		// Puts a space after every digit, so 305 becomes "3 0 5 " with a trailing space.
		string score = mCurrentScore.ToString ();
		string convert = string.Empty;
		foreach (char c in score)
		{
			convert += c;
			convert += " ";
		}
		mCurrentScoreText.text = convert;
	}

	private void SetBestScore ()
	{
		string score = DataStorage.MAX_SCORE.ToString ();
		string convert = string.Empty;
		foreach (char c in score)
		{
			convert += c;
			convert += " ";
		}
		mBestScoreText.text = convert;
	}
	
	public void ShowAd ()
	{
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityAds>().ShowAd();
		CheckRewardAvailability();
	}
	
	private void CheckRewardAvailability ()
	{
		// Hides the button only once more than 20 reward-ad clicks are stored; nothing in this
		// class shows it again.
		if (DataStorage.REWARD_AD_CLICKS > 20)
		{
			mRewardButton.SetActive(false);
		}
	}
	
	public void BackToMainMenu ()
	{
	
	// With the arrow speed still at stage 0 and enough gold for the stage-1 price, the arrow shop
	// opens instead of the main menu.
	if (DataStorage.ARROW_SPEED_STAGE == 0 && DataStorage.GOLD >= AllData.StaticData.ARROW_SPEED_PRICES[1])
	{
		ComObj.BuyArrowsCanvas.SetActive(true);
	}
	else{
		ComObj.MainMenuCanvas.SetActive(true);
		// May itself swap the main menu for the rating prompt.
		ComObj.MainMenuCanvas.GetComponent<MenuCanvasManager>().CheckUserRating();
	}
		this.gameObject.SetActive (false);
	}
	
	public void Share ()
	{
		if (!mIsProcessing)
		{
			StartCoroutine(ShareScreenshot());
		}
	}
	
	public IEnumerator ShareScreenshot ()
	{
		mIsProcessing = true;
		mOffScreenShot[0].SetActive(true);
		mOffScreenShot[1].SetActive(false);
		mOffScreenShot[2].SetActive(false);
		mOffScreenShot[3].SetActive(false);
		ComObj.CoinsCanvas.SetActive(false);
		AdmobManager.Instance.HideBanner();
		// Waits until the frame with the hidden UI has rendered, so ReadPixels captures that frame
		// and not the one before it.
		yield return new WaitForEndOfFrame();
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0, 0, Screen.width,Screen.height), 0, 0);
		screenTexture.Apply();
		byte[] dataToSave = screenTexture.EncodeToPNG();
		// The PNG bytes are already encoded, so the texture is released right away.
		Destroy(screenTexture);
		string destination = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		System.IO.File.WriteAllBytes(destination, dataToSave);
		// The share sheet opens only on device; in the editor the PNG is just saved. On device the
		// PNG goes out as a content URI of the FileProvider in Plugins/Android/ShareProvider.androidlib.
		if (!Application.isEditor)
		{
			try
			{
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject >("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaClass uriClass = new AndroidJavaClass("androidx.core.content.FileProvider");
				AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, currentActivity.Call<string>("getPackageName") + ".share", new AndroidJavaObject("java.io.File", destination));
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
				intentObject.Call<AndroidJavaObject>("setType","image/png");
				intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
				AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share?");
				currentActivity.Call("startActivity", chooser);
			}
			catch (System.Exception e)
			{
				// A failed share is logged; the hidden UI, the banner and the flag come back below.
				Debug.LogException(e);
			}
		}
		mOffScreenShot[0].SetActive(false);
		mOffScreenShot[1].SetActive(true);
		mOffScreenShot[2].SetActive(true);
		mOffScreenShot[3].SetActive(true);
		ComObj.CoinsCanvas.SetActive(true);
		AdmobManager.Instance.ShowBanner();
		mIsProcessing = false;
	}

	private void CheckAchievementsUnlocks ()
	{
		int overallResult = DataStorage.OVERALL_SCORE;
		// Each threshold is checked on its own, so a score of 1200 requests the 100, 500 and 1000
		// achievements on every game over.
		if (mCurrentScore >= 100)
		{
			GoogleServices.Instance.UnlockAchievement(100);
		}
		if (mCurrentScore >= 500)
		{
			GoogleServices.Instance.UnlockAchievement(500);
		}
		if (mCurrentScore >= 1000)
		{
			GoogleServices.Instance.UnlockAchievement(1000);
		}
		if (mCurrentScore >= 2000)
		{
			GoogleServices.Instance.UnlockAchievement(2000);
		}
		if (mCurrentScore >= 5000)
		{
			GoogleServices.Instance.UnlockAchievement(5000);
		}
		if (overallResult >= 10000)
		{
			GoogleServices.Instance.UnlockAchievementOverall(10000);
		}
		if (overallResult >= 25000)
		{
			GoogleServices.Instance.UnlockAchievementOverall(25000);
		}
		if (overallResult >= 100000)
		{
			GoogleServices.Instance.UnlockAchievementOverall(100000);
		}
		if (overallResult >= 200000)
		{
			GoogleServices.Instance.UnlockAchievementOverall(200000);
		}
		if (overallResult >= 500000)
		{
			GoogleServices.Instance.UnlockAchievementOverall(500000);
		}
	}
}
