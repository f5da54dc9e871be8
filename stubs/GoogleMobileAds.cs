// Stand-in for the Google Mobile Ads service (no ads are fetched or shown): each call prints one
// line of what the ad does.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build () { return new AdRequest(); }
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class BannerView {
		public event EventHandler<EventArgs> OnAdLoaded;
		public BannerView (string id, AdSize size, AdPosition position) { }
		public void LoadAd (AdRequest request) {
			Console.WriteLine("ad: banner loaded");
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}
		public void Show () { Console.WriteLine("ad: banner shows"); }
		public void Hide () { Console.WriteLine("ad: banner hidden"); }
		public void Destroy () { Console.WriteLine("ad: banner destroyed"); }
	}

	public class InterstitialAd {
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public InterstitialAd (string id) { }
		public void LoadAd (AdRequest request) {
			loaded = true;
			Console.WriteLine("ad: interstitial loaded");
		}
		public bool IsLoaded () { return loaded; }
		/// <summary>Shows the ad; the viewer closes it at once.</summary>
		public void Show () {
			loaded = false;
			Console.WriteLine("ad: interstitial shows, and the viewer closes it");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
		public void Destroy () {
			loaded = false;
			Console.WriteLine("ad: interstitial destroyed");
		}
	}
}
