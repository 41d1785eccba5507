using UnityEngine;

/// <summary>
/// The HTML interstitial under canvasNative.
/// </summary>
public class WebViewInterstitial : MonoBehaviour
{
	public void HideInterstitialHtml()
	{
		gameObject.SetActive(false);
	}
}
