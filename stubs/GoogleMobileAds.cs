// Stand-in for the Google Mobile Ads SDK (namespace GoogleMobileAds.Api): an ad service, not rebuilt.
// Loading raises AdLoaded at once; showing an ad writes one line saying what would be shown.
using System;

namespace GoogleMobileAds.Api {

	public enum AdSize { Banner }

	public enum AdPosition { Bottom }

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	/// <summary>The events and loading that both kinds of ad have.</summary>
	public class Ad {
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;
		protected bool loaded;

		public void LoadAd (AdRequest request) {
			loaded = true;
			AdLoaded (this, EventArgs.Empty);
		}
	}

	public class BannerView : Ad {
		private AdSize adSize;
		private AdPosition position;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
			this.adSize = adSize;
			this.position = position;
		}

		public void Show () {
			Console.WriteLine ("ad: " + adSize + " ad shown at the " + position);
		}
	}

	public class InterstitialAd : Ad {
		public InterstitialAd (string adUnitId) {
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Show () {
			Console.WriteLine ("ad: interstitial ad shown");
		}
	}
}
