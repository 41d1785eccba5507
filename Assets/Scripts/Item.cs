using UnityEngine;

public class Item : MonoBehaviour
{
	public int color;
	public ItemType currentType = ItemType.NORMAL;
	public Square square;

	/// <summary>
	/// Picks a new random colour, never exceptColor (-1 excludes none). Unless canMatch, the colour may not complete a
	/// line of three, as when the board is built.
	/// </summary>
	public void GenColor(int exceptColor, bool canMatch)
	{
		do
		{
			color = Random.Range(0, LevelManager.THIS.colorLimit);
		} while (color == exceptColor || !canMatch && LevelManager.THIS.GetMatch(square).Count > 0);
	}

	/// <summary>
	/// Empties the square and destroys the item. The score, animation and effect flags choose visuals that this build
	/// does not draw.
	/// </summary>
	public void DestroyItem(bool showScore, string anim, bool explEffect, bool directly)
	{
		square.item = null;
		Destroy(gameObject);
	}
}
