// Stand-in for LeanTween, the tweening library, which no registry serves: a small working replacement for the calls
// the game makes. Tweens run frame by frame on a hidden object that survives scene loads, as the library's own does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
	internal GameObject target;
	internal Action<float> step; // sets the value at a fraction of the way
	internal float time, passed;
	internal int repeat = 1;
	internal Action onComplete;

	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setRepeat(int repeat) { this.repeat = repeat; return this; }
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr moveX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		float from = t.position.x;
		return Add(gameObject, time, f => t.position = new Vector3(from + (to - from) * f, t.position.y, t.position.z));
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		float from = t.localPosition.y;
		return Add(gameObject, time, f => t.localPosition = new Vector3(t.localPosition.x, from + (to - from) * f, t.localPosition.z));
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.localScale;
		return Add(gameObject, time, f => gameObject.transform.localScale = Vector3.Lerp(from, to, f));
	}

	static LTDescr Add(GameObject target, float time, Action<float> step)
	{
		if (runner == null)
		{
			GameObject host = new GameObject("~LeanTween");
			DontDestroyOnLoad(host);
			runner = host.AddComponent<LeanTween>();
		}
		LTDescr tween = new LTDescr { target = target, time = time, step = step };
		runner.tweens.Add(tween);
		return tween;
	}

	void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (tween.target == null) { tweens.Remove(tween); continue; }
			tween.passed += Time.deltaTime;
			bool end = tween.passed >= tween.time - 0.001f;
			tween.step(end ? 1 : tween.passed / tween.time);
			if (!end) continue;
			// -1 repeats for ever; each loop starts again from the start value.
			if (tween.repeat != 1)
			{
				if (tween.repeat > 0) tween.repeat--;
				tween.passed = 0;
				continue;
			}
			tweens.Remove(tween);
			tween.onComplete?.Invoke();
		}
	}
}
