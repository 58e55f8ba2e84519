// Stand-in for the Google Mobile Ads plug-in: no ad network, so ads load, and shown ones close, at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public enum AdSize { Banner }

	public enum AdPosition { Bottom }

	public class BannerView {
		private string adUnitId;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
		}
		public void LoadAd(AdRequest request) {
			Debug.Log("Banner requested: " + adUnitId);
		}
	}

	public class InterstitialAd {
		private string adUnitId;
		private bool loaded;
		public event EventHandler OnAdClosed;
		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}
		public void LoadAd(AdRequest request) {
			Debug.Log("Interstitial requested: " + adUnitId);
			loaded = true;
		}
		public bool IsLoaded() {
			return loaded;
		}
		/// <summary>
		/// Raises OnAdClosed at once, whereas the real plug-in raises it only when the user closes
		/// the ad.
		/// </summary>
		public void Show() {
			Debug.Log("Interstitial shown: " + adUnitId);
			loaded = false;
			OnAdClosed(this, EventArgs.Empty);
		}
	}
}
