/// <summary>
/// Boost kinds; Program's boost command parses one by its exact name.
/// </summary>
public enum BoostType
{
	Random_color,
	Bomb
}
