using UnityEngine;

/// <summary>
/// The HTML offer wall under canvasNative.
/// </summary>
public class OfferWall : MonoBehaviour
{
	public void HideInterstitialHtml()
	{
		gameObject.SetActive(false);
	}
}
