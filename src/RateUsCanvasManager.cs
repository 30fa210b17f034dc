/*
 * Two-step rating prompt: the first Yes swaps in the rating question and the second opens the
 * store page. Both that path and No call DataStorage.AppRated and return to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsCanvasManager : MonoBehaviour
{
	[SerializeField] private Text mMainText;
	[SerializeField] private Text mYesText;
	[SerializeField] private Text mNoText;
	private const string startText = "Enjoying  the  game ?";
	private const string positiveRating = "Would  you  like  to  rate  the  game ?";
	private void OnEnable ()
	{
		ComObj.CoinsCanvas.SetActive (false);
		mMainText.text = startText;
	}

	public void YesClicked ()
	{
		// The current main text tells which step the prompt is on.
		if (mMainText.text.Equals (startText))
		{
			mMainText.text = positiveRating;
			mYesText.text = "Ok,  sure";
			mNoText.text = "No,  thanks";
		}
		else
		{
Application.OpenURL ("https://play.google.com/store/apps/details?id=com.TelviTra.BubbleShooter");
			DataStorage.AppRated ();
			CloseRateCanvas ();
		}
	}

	public void NoClicked ()
	{
		// Declining is recorded the same way as rating.
		DataStorage.AppRated ();
		CloseRateCanvas ();
	}

	private void CloseRateCanvas ()
	{
		ComObj.MainMenuCanvas.SetActive (true);
		ComObj.CoinsCanvas.SetActive (true);
		this.gameObject.SetActive (false);
	}
}
