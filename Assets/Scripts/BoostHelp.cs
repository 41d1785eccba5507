/*
 * When enabled, turns off the BoxCollider2D of every non-null level item, re-enables one item's
 * collider on levels 1 and 2, moves the hand there and pulses it in an endless scale tween.
 */
using UnityEngine;

public class BoostHelp : MonoBehaviour {

	public RectTransform hand;

	void OnEnable() {
		print("script was enabled");

		for (int i = 0; i < LevelManager.THIS.GetItems().Count; i++) {
			if (LevelManager.THIS.GetItems()[i] != null) {
				LevelManager.THIS.GetItems()[i].GetComponent<BoxCollider2D>().enabled = false;
			}
		}



		if (LevelManager.THIS.currentLevel == 1)
		{
			LevelManager.THIS.GetItems()[40].GetComponent<BoxCollider2D>().enabled = true;
			hand.localPosition = new Vector2(58,-258);
		}
		// Other levels leave every collider off and the hand where it was.
		if (LevelManager.THIS.currentLevel == 2)
		{
			LevelManager.THIS.GetItems()[4].GetComponent<BoxCollider2D>().enabled = true;
			hand.localPosition = new Vector2(58,35);
		}

		LeanTween.scale (hand.gameObject,new Vector2 (0.5f,0.5f),1f).setRepeat(-1);
	}

	void Start () 
	{
	}

	void Update () {
	
	}
}
