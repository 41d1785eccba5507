// Stand-in for the Audience Network (Facebook) ads plugin: no ad service is reached. An ad with a placement id loads,
// a shown ad is a console line, and the callbacks come on the next frame through the object the ad is registered with.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
	public enum AdSize { BANNER_HEIGHT_50 }

	// Runs the ads' callbacks on the main thread, one frame after they happen.
	public class AdHandler : MonoBehaviour
	{
		internal readonly Queue<Action> calls = new Queue<Action>();
		void Update() { while (calls.Count > 0) calls.Dequeue()(); }
	}

	public abstract class Ad : IDisposable
	{
		readonly string placementId;
		AdHandler handler;
		protected bool disposed;

		protected Ad(string placementId) { this.placementId = placementId; }

		public void Register(GameObject gameObject) => handler = gameObject.GetComponent<AdHandler>() ?? gameObject.AddComponent<AdHandler>();

		protected void Load(Action didLoad, Action<string> didFail) => handler.calls.Enqueue(() =>
		{
			if (string.IsNullOrEmpty(placementId)) didFail?.Invoke("No placement id");
			else didLoad?.Invoke();
		});

		protected void Shown(string where, Action willLogImpression)
		{
			Console.WriteLine("Audience Network " + GetType().Name + " " + placementId + ": shown" + where);
			handler.calls.Enqueue(() => willLogImpression?.Invoke());
		}

		public void Dispose()
		{
			disposed = true;
			Console.WriteLine("Audience Network " + GetType().Name + " " + placementId + ": disposed");
		}
	}

	public class AdView : Ad
	{
		public Action AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick;
		public Action<string> AdViewDidFailWithError;

		public AdView(string placementId, AdSize size) : base(placementId) { }
		public void LoadAd() => Load(AdViewDidLoad, AdViewDidFailWithError);
		public bool Show(double y) { Shown(" at y " + y, AdViewWillLogImpression); return true; }
		public static implicit operator bool(AdView adView) => adView != null && !adView.disposed;
	}

	public class InterstitialAd : Ad
	{
		public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
		public Action<string> InterstitialAdDidFailWithError;

		public InterstitialAd(string placementId) : base(placementId) { }
		public void LoadAd() => Load(InterstitialAdDidLoad, InterstitialAdDidFailWithError);
		public bool Show() { Shown("", InterstitialAdWillLogImpression); return true; }
	}
}

namespace AudienceNetwork.Utility
{
	public static class AdUtility
	{
		// The stand-in device's screen height in dp.
		public static double height() => 640;
	}
}
