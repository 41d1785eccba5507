// Stand-in for the Google Mobile Ads (AdMob) plugin: no ad service is reached. An ad with an ad unit id loads at once,
// a shown interstitial is a console line that the player closes, and banner and native views write what they do.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }

	public enum AdPosition { Bottom, Center }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public AdSize(int width, int height) { }
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public abstract class Ad
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		readonly string adUnitId;
		protected bool loaded;

		protected Ad(string adUnitId) { this.adUnitId = adUnitId; }

		/// <summary>
		/// In this stub OnAdLoaded or OnAdFailedToLoad fires before LoadAd returns. AdMob's own
		/// loads over the network and raises them later.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			if (string.IsNullOrEmpty(adUnitId))
			{
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
				return;
			}
			loaded = true;
			Write(this is AdView view ? "loaded, shown at " + view.position : "loaded");
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy() => Write("destroyed");

		protected void Write(string what) => Console.WriteLine("AdMob " + GetType().Name + " " + adUnitId + ": " + what);

		protected void Open()
		{
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			Write("shown, and closed by the player");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) : base(adUnitId) { }
		public bool IsLoaded() => loaded;
		/// <summary>
		/// Opening and closing both happen inside Show here; in AdMob, OnAdClosed waits for the
		/// player.
		/// </summary>
		public void Show() { loaded = false; Open(); }
	}

	public abstract class AdView : Ad
	{
		internal readonly AdPosition position;
		protected AdView(string adUnitId, AdPosition position) : base(adUnitId) { this.position = position; }
		public void Show() => Write("shown at " + position);
		public void Hide() => Write("hidden");
	}

	public class BannerView : AdView
	{
		public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId, position) { }
	}

	public class NativeExpressAdView : AdView
	{
		public NativeExpressAdView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId, position) { }
	}
}
