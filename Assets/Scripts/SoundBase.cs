using UnityEngine;

/// <summary>
/// The game's sound clips, played through the AudioSource on this object.
/// </summary>
public class SoundBase : MonoBehaviour
{
	public static SoundBase Instance;
	public AudioClip click;
	public AudioClip explosion;

	void Awake()
	{
		Instance = this;
	}
}
