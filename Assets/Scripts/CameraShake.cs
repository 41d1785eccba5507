using UnityEngine;

public class CameraShake : MonoBehaviour {

	//focus on the game,not on the UI in canvas

	public Vector3 originalCameraPosition;
	public float shakeAmt;

	[HideInInspector]
	public Camera mainCamera;

	// Use this for initialization
	void Start () {
		originalCameraPosition = transform.localPosition;
	}


	public void shakeStart()
	{
		// Nudges x every 0.01 s for 0.3 s. StopShaking then restores the local position saved at
		// Start.
		InvokeRepeating("CameraShakes", 0, .01f);
		Invoke("StopShaking",.3f);
	}

	void CameraShakes()
	{
		//adjust the position of the main Camera
		if(shakeAmt>0)
		{
			// The offset is uniform between -shakeAmt and shakeAmt, e.g. -0.1 to 0.1 for 0.1.
			// Offsets add up on the world position until the reset.
			float quakeAmtX = Random.value*shakeAmt*2-shakeAmt;

			Vector3 position = transform.position;
			position.x += quakeAmtX;
			transform.position = position;
		}
	}

	void StopShaking()
	{
		CancelInvoke ("CameraShakes");

		transform.localPosition = originalCameraPosition;
	}
}
