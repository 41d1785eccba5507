/*
 * A board cell; LevelManager fills col, row and item, which is null when empty.
 */
using UnityEngine;

public class Square : MonoBehaviour
{
	public int col;
	public int row;
	public Item item;
}
