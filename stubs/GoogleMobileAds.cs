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
		readonly string id;
		public event EventHandler<EventArgs> OnAdLoaded;
		public BannerView (string id, AdSize size, AdPosition position) { this.id = id; }
		public void LoadAd (AdRequest request) {
			Console.WriteLine("ad: banner " + id + " loaded");
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}
		public void Show () { Console.WriteLine("ad: banner " + id + " shows"); }
		public void Hide () { Console.WriteLine("ad: banner " + id + " hidden"); }
		public void Destroy () { Console.WriteLine("ad: banner " + id + " destroyed"); }
	}

	public class InterstitialAd {
		readonly string id;
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public InterstitialAd (string id) { this.id = id; }
		public void LoadAd (AdRequest request) {
			loaded = true;
			Console.WriteLine("ad: interstitial " + id + " loaded");
		}
		public bool IsLoaded () { return loaded; }
		/// <summary>Shows the ad; the viewer closes it at once.</summary>
		public void Show () {
			loaded = false;
			Console.WriteLine("ad: interstitial " + id + " shows");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
		public void Destroy () {
			loaded = false;
			Console.WriteLine("ad: interstitial " + id + " destroyed");
		}
	}
}
