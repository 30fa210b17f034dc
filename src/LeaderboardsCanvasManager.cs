/*
 * Shows the stored best and cumulative scores with a space after each digit. It shows the friends
 * and achievements buttons only when Google services report an authenticated player. Both the
 * scores and the buttons are refreshed each time the screen is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardsCanvasManager : MonoBehaviour
{
	[SerializeField] private Text mBestScore;
	[SerializeField] private Text mOverallScore;
	[SerializeField] private GameObject mCheckYourFriendsButton;
	[SerializeField] private GameObject mAchivementsButton;

	private void OnEnable ()
	{
		SetScores ();
		CheckServicesAuth ();
	}

	public void BackToMainMenu ()
	{
		ComObj.MainMenuCanvas.SetActive (true);
		this.gameObject.SetActive (false);
	}

	private void SetScores ()
	{
		// For example, an overall score of 4210 displays as "4 2 1 0 ".
		string bestScore = DataStorage.MAX_SCORE.ToString ();
		string overallScore = DataStorage.OVERALL_SCORE.ToString ();
		string convertBest = string.Empty;
		string convertOverall = string.Empty;
		foreach (char c in bestScore)
		{
			convertBest += c;
			convertBest += " ";
		}
		foreach (char c in overallScore)
		{
			convertOverall += c;
			convertOverall += " ";
		}
		mBestScore.text = convertBest;
		mOverallScore.text = convertOverall;
	}

	private void CheckServicesAuth ()
	{
		// Otherwise both buttons are hidden, so a player who is not signed in sees neither.
		if (GoogleServices.Instance.CheckAuthentication ())
		{
			mCheckYourFriendsButton.SetActive (true);
			mAchivementsButton.SetActive (true);
		}
		else
		{
			mCheckYourFriendsButton.SetActive (false);
			mAchivementsButton.SetActive (false);
		}
	}
}
