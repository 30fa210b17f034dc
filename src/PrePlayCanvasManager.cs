/*
 * Offers boosted starts before a game. On enable it locks or unlocks each boost button from the
 * best score and hides the reward-ad button once past the click limit. A boost is paid for in gold
 * and sets the starting level and score, then starts the game the same way the unboosted start
 * does.
 */
using UnityEngine;

public class PrePlayCanvasManager : MonoBehaviour
{
	[SerializeField] private GameObject[] mBoostButtons;
	[SerializeField] private GameObject mRewardAdButton;

	private void OnEnable ()
	{
		SetButtonStates ();
		CheckRewardAvailability();
	}

	public void PlayNoBoost ()
	{
		BallSpawner.LEVELNUMBER = 0;
		GameCanvasManager.SCORE = 0;
		RunGame ();
	}

	public void PlayBoost (int boostStage)
	{
		// Child 2 is the lock shown by SetButtonStates; a locked boost does nothing.
		if (!mBoostButtons[boostStage].transform.GetChild (2).gameObject.activeSelf)
		{
			int price = GetPrice (boostStage);
			// Too little gold also does nothing, and no message is shown.
			if (DataStorage.GOLD >= price)
			{
				DataStorage.SetGold (DataStorage.GOLD - price);
				SetBoostLevel (boostStage);
				RunGame ();
			}
		}
	}

	private void RunGame ()
	{
		ComObj.GameManager.GetComponent<GameManager> ().SetGameState (true);
		ComObj.GameCanvas.SetActive (true);
		ComObj.CoinsCanvas.SetActive (false);
		this.gameObject.SetActive (false);
	}

	private void SetButtonStates ()
	{
		int bestScore = DataStorage.MAX_SCORE;
		foreach (GameObject g in mBoostButtons)
		{
			// Each button's object name is its unlocking score; int.Parse throws if the name is
			// not a number.
			int value = int.Parse (g.name);
			if (bestScore >= value)
			{
				g.transform.GetChild (0).gameObject.SetActive (true);
				g.transform.GetChild (1).gameObject.SetActive (true);
				g.transform.GetChild (2).gameObject.SetActive (false);
			}
			else
			{
				g.transform.GetChild (0).gameObject.SetActive (false);
				g.transform.GetChild (1).gameObject.SetActive (false);
				g.transform.GetChild (2).gameObject.SetActive (true);
			}
		}
	}

	private int GetPrice (int boostStage)
	{
		int price = 0;
		switch (boostStage)
		{
		case 0:
			price = 20;
			break;
		case 1:
			price = 30;
			break;
		case 2:
			price = 50;
			break;
		case 3:
			price = 50;
			break;
		}
		// Stages outside 0 to 3 are priced at 0.
		return price;
	}

	private void SetBoostLevel (int boostStage)
	{
		switch (boostStage)
		{
		case 0:
			// Stage 0, priced at 20, starts at level 10 with 100 points already scored.
			BallSpawner.LEVELNUMBER = 10;
			GameCanvasManager.SCORE = 100;
			break;
		case 1:
			BallSpawner.LEVELNUMBER = 21;
			GameCanvasManager.SCORE = 400;
			break;
		case 2:
			BallSpawner.LEVELNUMBER = 29;
			GameCanvasManager.SCORE = 700;
			break;
		case 3:
			BallSpawner.LEVELNUMBER = 45;
			GameCanvasManager.SCORE = 1600;
			break;
		}
	}
	
	public void ShowAd ()
	{
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityAds>().ShowAd();
		CheckRewardAvailability();
	}
	
	private void CheckRewardAvailability ()
	{
		if (DataStorage.REWARD_AD_CLICKS > 20)
		{
			mRewardAdButton.SetActive(false);
		}
	}

	public void BackToMenu ()
	{
		ComObj.MainMenuCanvas.SetActive (true);
		this.gameObject.SetActive (false);
	}
}
