/*
 * Holds two public static strings, one per player, readable game-wide.
 */
using UnityEngine;

public class IDS
{
    public static string Move1Player1 = "P1MoveStyle1";
    public static string Move1Player2 = "P2MoveStyle1";

}
