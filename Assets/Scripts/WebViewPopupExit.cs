using UnityEngine;

/// <summary>
/// The HTML exit popup.
/// </summary>
public class WebViewPopupExit : MonoBehaviour
{
	public void showPopupExitHtml()
	{
		gameObject.SetActive(true);
	}

	public void HidePopupExitHtml()
	{
		gameObject.SetActive(false);
	}
}
