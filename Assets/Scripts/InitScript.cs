using UnityEngine;

/// <summary>
/// Holds the player's coins and lives, which the ads reward.
/// </summary>
public class InitScript : MonoBehaviour
{
	public static InitScript Instance;
	public int coins;
	public int lives;

	void Awake()
	{
		Instance = this;
	}

	public void AddCoins(int count)
	{
		coins += count;
		Debug.Log("Coins: " + coins);
	}

	/// <summary>
	/// The reward of a rewarded ad watched outside a booster request: one life, since coins come only from
	/// CheckForReward.
	/// </summary>
	public void CheckRewardedAds()
	{
		lives++;
		Debug.Log("Lives: " + lives);
	}
}
