using UnityEngine;

public class BossAnimation : MonoBehaviour {

	public enum BossEvents{
		JUMP
	}

	public CameraShake shake;

	public Vector3 startPosition;

	public float yValue;

	// Use this for initialization
	void Start () {
		// Captured at Start so ResetBossPosition can return the boss here after MoveDownBoss.
		startPosition = transform.localPosition;
	}

	/// <summary>
	/// Animate level boss to reveal to game
	/// </summary>
	public void MoveDownBoss()
	{
		if (!gameObject.activeSelf) 
		{
			gameObject.SetActive(true);
		}
		// Slides to local Y yValue over half a second. TweenFin then shows the first child and
		// shakes the camera.
		LeanTween.moveLocalY(gameObject,yValue,0.5f).setOnComplete(TweenFin);
	}

	/// <summary>
	/// Once the animation for boss is finished
	/// </summary>

	void TweenFin()
	{
		Debug.Log ("TweenFin");
		gameObject.transform.GetChild (0).gameObject.SetActive (true);
		shake.shakeStart ();
	}

	/// <summary>
	/// Resets the boss position.
	/// </summary>
	public void ResetBossPosition()
	{
		transform.localPosition = startPosition;
	}
}
