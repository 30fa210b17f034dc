/*
 * Drives the main menu: Play goes to the boost screen or straight into a game, other buttons open
 * screens or toggle music, and a timed coin bonus runs alongside. The bonus timer is polled every
 * frame until it runs out, then a coin appears. Clicking the coin stores the new bonus time, adds
 * random gold, refreshes the coin display and may offer a reward ad, which is hidden again when
 * the menu is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCanvasManager : MonoBehaviour
{
	[SerializeField] private GameObject mMusicButton;
	[SerializeField] private Sprite mMusicOn;
	[SerializeField] private Sprite mMusicOff;
	[SerializeField] private Text mBonusTime;
	[SerializeField] private GameObject mBonusTimer;
	[SerializeField] private GameObject mBonusCoin;
	[SerializeField] private GameObject mBonusAlert;
	[SerializeField] private GameObject mBonusAd;
	[SerializeField] private Text mBonusAlertText;

	/// <summary>
	/// True once the 8-hour wait has passed; while it is false, Update polls CheckBonus every
	/// frame.
	/// </summary>
	private bool mBonusAvailable;

	private void Update ()
	{
		if (!mBonusAvailable)
		{
			CheckBonus ();
		}
	}

	private void OnDisable ()
	{
		if (mBonusAd.activeSelf)
		{
			mBonusAd.SetActive (false);
		}
	}

	public void CheckUserRating ()
	{
		// Shows the rating prompt only while RATE_US is 0 and more than 10 games have been played.
		if (DataStorage.RATE_US == 0 && DataStorage.GAMES_PLAYED > 10)
		{
			ComObj.RateUsCanvas.SetActive (true);
			this.gameObject.SetActive (false);
		}
	}
	
	public void Play ()
	{
		// Players with a best score of at least 100 choose a boost first; others start straight at
		// level 0 with a score of 0.
		if (DataStorage.MAX_SCORE >= 100)
		{
			ComObj.PrePlayCanvas.SetActive (true);
			this.gameObject.SetActive (false);
		}
		else
		{
			BallSpawner.LEVELNUMBER = 0;
			GameCanvasManager.SCORE = 0;
			ComObj.GameManager.GetComponent<GameManager> ().SetGameState (true);
			ComObj.GameCanvas.SetActive (true);
			ComObj.CoinsCanvas.SetActive (false);
			this.gameObject.SetActive (false);
		}
	}

	public void OpenLeaderboards ()
	{
		ComObj.LeaderboardsCanvas.SetActive (true);
		this.gameObject.SetActive (false);
	}

	public void OpenBuy ()
	{
		ComObj.BuyArrowsCanvas.SetActive (true);
		this.gameObject.SetActive (false);
	}
	
	public void ToggleMusic ()
	{
		if (DataStorage.MUSIC == 1)
		{
			DataStorage.SetMusic (0);
			mMusicButton.GetComponent<Image> ().sprite = mMusicOff;
			GameObject.FindGameObjectWithTag ("MusicAudio").GetComponent<AudioSource> ().Stop ();
		}
		else
		{
			DataStorage.SetMusic (1);
			mMusicButton.GetComponent<Image> ().sprite = mMusicOn;
			GameObject.FindGameObjectWithTag ("MusicAudio").GetComponent<AudioSource> ().Play ();
		}
	}

	private void CheckBonus ()
	{
		// The remaining wait is 8 hours minus the time since BONUS_TIME; with 3 hours elapsed, the
		// label reads NEXT  REWARD  05:00:00.
		System.TimeSpan time = System.DateTime.Now.Subtract (DataStorage.BONUS_TIME);
		System.TimeSpan buffer = new System.TimeSpan(8, 0, 0);
		System.TimeSpan nextBonus = buffer - time;
		if (nextBonus > System.TimeSpan.Zero)
		{
			mBonusTime.text = "NEXT  REWARD  " + new System.DateTime (nextBonus.Ticks).ToString ("HH:mm:ss");
		}
		else
		{
			mBonusAvailable = true;
			mBonusCoin.SetActive (true);
			mBonusTimer.SetActive (false);
		}
	}

	public void BonusClicked ()
	{
		if (mBonusAvailable)
		{
			DataStorage.SetBonusTime ();
			mBonusAvailable = false;
			mBonusTimer.SetActive (true);
			mBonusCoin.SetActive (false);
			// The integer Random.Range excludes its upper bound, so the bonus is 80 to 190 gold in
			// steps of 10.
			int bonus = Random.Range (8, 20) * 10;
			DataStorage.SetGold(DataStorage.GOLD + bonus);
			mBonusAlert.SetActive(true);
			mBonusAlertText.text = "+ " + bonus.ToString ();
			if (DataStorage.MUSIC == 1)
			{
				GameObject.FindGameObjectWithTag ("CoinAudio").GetComponent<AudioSource> ().Play ();
			}
			ComObj.CoinsCanvas.GetComponent<CoinsCanvasManager> ().UpdateCoins ();
			// The ad offer appears only while 20 or fewer reward-ad clicks are stored.
			if (DataStorage.REWARD_AD_CLICKS <= 20)
			{
				mBonusAd.SetActive (true);
			}
		}
	}
	
	public void ShowAd ()
	{
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityAds>().ShowAd();
		mBonusAd.SetActive (false);
	}
}
