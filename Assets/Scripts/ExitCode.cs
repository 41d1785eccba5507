/*
 * Runs the exit and entry screen. Start slides the play button to x 0 over one second. Escape
 * opens the alert popup, which shows an HTML exit view when HTML ads are on or a reshaped plain
 * panel otherwise. GoToMap shows the loading screen, hides "Players" and loads the "game" scene
 * asynchronously, while Update mirrors the load progress into the bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ExitCode : MonoBehaviour {

	//preferences in game
	public GameObject AlertPopup;
	public WebViewPopupExit popupView;
	public string moreGamesUrl;
	public GameObject loadingScreen;
	public Image bar;
	public Button playButton;
	AsyncOperation async;


	// Use this for initialization
	void Start () {
		LeanTween.moveX (playButton.gameObject,0.0f,1.0f).setOnComplete(ButtonAnim);
	}
	
	// Update is called once per frame
	void Update () {
		// Checking activeSelf keeps another Escape press from reopening a popup that is already
		// shown.
		if (Input.GetKeyUp (KeyCode.Escape) && !AlertPopup.activeSelf) {
			ShowPopup();
		}
		// async stays null until LoadALevel assigns it, so the bar is left alone before GoToMap
		// runs.
		if (async!=null) {
			bar.fillAmount = async.progress;
		}
	}

	void ButtonAnim()
	{
	}

	public void ShowPopup(){
		AlertPopup.SetActive (true);

		if (AdController.controller.showHtmlAd) {
			GameObject.Find ("canvasNative").transform.Find ("HTMLInterstitial").GetComponent<WebViewInterstitial> ().HideInterstitialHtml ();
			GameObject.Find ("canvasNative").transform.Find ("OfferWall").GetComponent<OfferWall> ().HideInterstitialHtml ();
			if (popupView != null) {
				popupView.showPopupExitHtml();
			}
		} else {
			// Without the HTML exit view, the background is halved in height and the headline is
			// moved to y 130.
			AlertPopup.transform.Find("Panel/Background").gameObject.GetComponent<RectTransform>().localScale = new Vector2(1f,0.5f);
			AlertPopup.transform.Find("Panel/Headline").gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0,130,0);
		}
	}

	public void ClosePopup(){
		if (AdController.controller.showHtmlAd) {
			if (popupView != null) {
				popupView.HidePopupExitHtml();
			}
		}
		AlertPopup.SetActive (false);
	}

	public void GoToMap(){
		SoundBase.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundBase.Instance.click);
		loadingScreen.SetActive (true);
		GameObject.Find ("Players").SetActive (false);
		StartCoroutine (LoadALevel("game"));
	}
	public void MoreGames(){
		if (AlertPopup.activeSelf) {
			AlertPopup.SetActive(false);
		}
		Application.OpenURL (moreGamesUrl);
	}

	IEnumerator LoadALevel(string levelName) {
		async = Application.LoadLevelAsync (levelName);
		// Yielding once per frame keeps the coroutine alive until loading finishes, and Update
		// reads the progress in the meantime.
		while (!async.isDone) {
			yield return null;
		}
	}
}
