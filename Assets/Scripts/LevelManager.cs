using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the board of squares and items and answers the boosts' questions about it. Row 0 is the top row.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public static LevelManager THIS;

	public int maxCols = 9;
	public int maxRows = 9;
	public int colorLimit = 5;
	public int currentLevel;
	public GameObject SpiralEffectPrefab;
	public BoostProduct ActivatedBoost;
	/// <summary>
	/// The bottom row's square objects; rocketXPos holds each column's x from the first of them, and rocketYPos the
	/// local y under it where a rocket starts.
	/// </summary>
	public GameObject[] LastRaw;
	public float[] rocketXPos;
	public float rocketYPos = -1;

	Square[] squares;

	void Awake()
	{
		THIS = this;
		currentLevel = TargetHolder.level;
		squares = new Square[maxCols * maxRows];
		LastRaw = new GameObject[maxCols];
		rocketXPos = new float[maxCols];
		for (int row = 0; row < maxRows; row++)
		{
			for (int col = 0; col < maxCols; col++)
			{
				Square square = new GameObject("Square_" + col + "_" + row).AddComponent<Square>();
				square.transform.SetParent(transform);
				square.transform.localPosition = new Vector3(col, -row, 0);
				square.col = col;
				square.row = row;
				squares[row * maxCols + col] = square;

				GameObject itemObject = new GameObject("Item_" + col + "_" + row, typeof(BoxCollider2D));
				itemObject.transform.SetParent(square.transform);
				square.item = itemObject.AddComponent<Item>();
				square.item.square = square;
				square.item.GenColor(-1, false);
			}
		}
		for (int col = 0; col < maxCols; col++)
		{
			LastRaw[col] = squares[(maxRows - 1) * maxCols + col].gameObject;
			rocketXPos[col] = col;
		}
	}

	/// <summary>
	/// The square at (col, row); off the board there is none, which is an error when it must exist.
	/// </summary>
	public Square GetSquare(int col, int row, bool mustExist)
	{
		if (col >= 0 && row >= 0 && col < maxCols && row < maxRows) return squares[row * maxCols + col];
		if (mustExist) Debug.LogError("No square at " + col + ", " + row);
		return null;
	}

	/// <summary>
	/// The items present in the column, top row first.
	/// </summary>
	public List<Item> GetColumn(int col)
	{
		List<Item> items = new List<Item>();
		for (int row = 0; row < maxRows; row++)
		{
			Item item = GetSquare(col, row, true).item;
			if (item != null) items.Add(item);
		}
		return items;
	}

	/// <summary>
	/// Every square's item in board order, row by row from the top; null for an empty square.
	/// </summary>
	public List<Item> GetItems()
	{
		return squares.Select(square => square.item).ToList();
	}

	/// <summary>
	/// The items of the up to eight squares around the square; null for an empty one.
	/// </summary>
	public List<Item> GetItemsAround(Square square)
	{
		List<Item> items = new List<Item>();
		for (int col = square.col - 1; col <= square.col + 1; col++)
		{
			for (int row = square.row - 1; row <= square.row + 1; row++)
			{
				Square near = GetSquare(col, row, false);
				if (near != null && near != square) items.Add(near.item);
			}
		}
		return items;
	}

	/// <summary>
	/// The unbroken line of items of the square's colour through it, along (dCol, dRow) both ways.
	/// </summary>
	List<Item> GetLine(Square square, int dCol, int dRow)
	{
		List<Item> line = new List<Item>();
		if (square.item == null) return line;
		line.Add(square.item);
		for (int sign = -1; sign <= 1; sign += 2)
		{
			for (int step = 1; ; step++)
			{
				Square next = GetSquare(square.col + sign * step * dCol, square.row + sign * step * dRow, false);
				if (next == null || next.item == null || next.item.color != square.item.color) break;
				line.Add(next.item);
			}
		}
		return line;
	}

	/// <summary>
	/// The items of every horizontal or vertical line of three or more of the square's colour through it.
	/// </summary>
	public List<Item> GetMatch(Square square)
	{
		List<Item> match = new List<Item>();
		foreach (List<Item> line in new[] { GetLine(square, 1, 0), GetLine(square, 0, 1) })
		{
			if (line.Count >= 3) match.AddRange(line);
		}
		return match;
	}

	/// <summary>
	/// Destroys every horizontal or vertical line of three or more items of one colour.
	/// </summary>
	public void FindMatches()
	{
		HashSet<Item> matched = new HashSet<Item>();
		foreach (Square square in squares)
		{
			matched.UnionWith(GetMatch(square));
		}
		foreach (Item item in matched)
		{
			item.DestroyItem(false, string.Empty, false, false);
		}
	}

	public IEnumerator FindMatchDelay()
	{
		yield return new WaitForSeconds(0.2f);
		FindMatches();
	}
}
