/*
 * One dialog serves two purposes. During a game it pauses time and offers a return to the menu,
 * which clears gameplay objects. Otherwise it hides the current screen and offers to quit the app,
 * restoring that screen on No.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitMenuManager : MonoBehaviour
{
	/// <summary>
	/// Only OnEnable sets this, so Yes and No clear it to let the next opening decide afresh.
	/// </summary>
	private bool openedFromGame;
	[SerializeField] private GameObject[] mPossiblePreviousCanvases;
	private GameObject mPreviousCanvas;
	[SerializeField] private Text mHeadlineText;
	[SerializeField] private Sprite mPauseSprite;
	
	private void OnEnable ()
	{
		if (GameManager.mGameActive)
		{
			Time.timeScale = 0.0f;
			openedFromGame = true;
			mHeadlineText.text = "Back to main menu ?";
		}
		else
		{
			foreach (GameObject g in mPossiblePreviousCanvases)
			{
				// If several candidates are active, the last one in the array is remembered, but
				// all of them are hidden.
				if (g.activeSelf)
				{
					mPreviousCanvas = g;
				} 
				g.SetActive (false);
			}
			ComObj.CoinsCanvas.SetActive (false);
			mHeadlineText.text = "Quit game ?";
		}
	}

	public void YesClicked ()
	{
		if (openedFromGame)
		{
			foreach (GameObject b in GameObject.FindGameObjectsWithTag ("Bubble"))
			{
				Destroy (b);
			}
			foreach (GameObject b in GameObject.FindGameObjectsWithTag ("EffectBubble"))
			{
				Destroy (b);
			}
			foreach (GameObject b in GameObject.FindGameObjectsWithTag ("Arrow"))
			{
				Destroy (b);
			}
			// Time was frozen at 0 in OnEnable and must run again before the menu returns.
			Time.timeScale = 1.0f;
			ComObj.GameManager.GetComponent<GameManager> ().SetGameState (false);
			ComObj.GameCanvas.SetActive (false);
			ComObj.MainMenuCanvas.SetActive (true);
			ComObj.CoinsCanvas.SetActive (true);
			openedFromGame = false;
			AdmobManager.Instance.ShowBanner();
			this.gameObject.SetActive (false);
		}
		else
		{
			Application.Quit ();
		}
	}

	public void NoClicked ()
	{
		Debug.Log(openedFromGame);
		if (openedFromGame)
		{
			Time.timeScale = 1.0f;
			GameObject.FindGameObjectWithTag ("InGamePauseButton").GetComponent<Image> ().sprite = mPauseSprite;
			this.gameObject.SetActive (false);
			openedFromGame = false;
		}
		else
		{
			ComObj.CoinsCanvas.SetActive (true);
			mPreviousCanvas.SetActive (true);
			mPreviousCanvas = null;
			openedFromGame = false;
			this.gameObject.SetActive (false);
		}
	}
}
