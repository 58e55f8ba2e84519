/*
 * Keeps one persistent Google Mobile Ads controller that loads a bottom banner and an interstitial
 * when Init runs with network access, then shows the interstitial each time the app regains focus.
 * ShowInterstitial sets a static flag before showing, so the focus event after the ad reads and
 * clears it and skips another show. A fresh interstitial load follows every show attempt and every
 * close.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class ZYADManager : MonoBehaviour {
	private bool _IsInited = false;//is ad inited
	private static ZYADManager _instance = null; //ad object

	private InterstitialAd interstitial;
	#region public method
	//ad manager singleton
	public static ZYADManager instance
	{
		get{
			if(_instance == null){
				GameObject go = new GameObject();
				go.AddComponent<ZYADManager>();
				DontDestroyOnLoad(go);
				_instance = go.GetComponent<ZYADManager>();
			}
			return _instance;
		}
	}

	public void Init()
	{
		// Without network nothing is requested and IsInited stays false, so Init can be called
		// again later.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Debug.Log ("Not Reachable");
			return;
		}

		RequestBanner ();
		RequestInterstitial ();
		_IsInited = true;

	}

	private void RequestBanner()
	{
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		BannerView banner = new BannerView (adUnitId,AdSize.Banner,AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build ();
		banner.LoadAd (request);
	}

	private void RequestInterstitial()
	{
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd (adUnitId);
		this.interstitial.OnAdClosed += Interstitial_OnAdClosed;
		AdRequest request = new AdRequest.Builder().Build ();
		interstitial.LoadAd (request);
	}

	void Interstitial_OnAdClosed (object sender, EventArgs e)
	{
		interstitial.LoadAd (new AdRequest.Builder().Build ());
	}

	void OnLevelWasLoaded(){
	}

	public void OnApplicationFocus(bool focus)
	{
		if (focus) {
			// The non-short-circuit | runs both calls, so the ad flag is cleared even when the
			// first call already returns true.
			bool isLeave = ZyManager.isFromCpLeaveApp() | isLeavelAppFromAd();//is from adplatform
			if (!isLeave) 
			{
				DelayShowInterstitial(0.1f);
			}

		}
	}

	//展示广告
	private void showAds ()
	{
		ShowInterstitial ();
	}
	//延迟执行广告
	public void DelayShowInterstitial (float delay)
	{
		if (delay > 0) {
			this.Invoke ("showAds", delay);
		} else {
			this.ShowInterstitial ();
		}
	}
	public void ShowInterstitial()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Debug.Log ("Not Reachable");
			return;
		}
		// A null interstitial only starts a load, and the ad can show on a later call.
		if (interstitial == null) {
			RequestInterstitial ();
			return;
		}
		if(interstitial.IsLoaded())
		{
			isLeaveAppFromAd = true;
			interstitial.Show();
		}
		// Runs whether or not an ad was shown, so each call requests a new load.
		interstitial.LoadAd (new AdRequest.Builder().Build ());
	}


	/// <summary>
	/// Reading also resets the flag, so each shown ad suppresses one focus event.
	/// </summary>
	public static bool isLeavelAppFromAd() {
		bool ret = ZYADManager.isLeaveAppFromAd;
		ZYADManager.isLeaveAppFromAd = false;
		return ret;
	}

	private static bool isLeaveAppFromAd;

	//maintain the ad show times
	public  static bool canDisplayCpFull {
		get {
			DateTime dt = DateTime.Now;
			string lastTime = PlayerPrefs.GetString("LastCpTime", "20160101");
			int yestodayTimes = PlayerPrefs.GetInt("YestodayCpTotals", 1);

			// yyyyMMdd strings compare in date order; the result is true on a later day or while
			// the stored count is at most 3.
			return dt.ToString ("yyyyMMdd").CompareTo (lastTime) > 0 || yestodayTimes <= 3;
		}

	}

	public  static void setTotayDisplayCpFull() {
		DateTime dt = DateTime.Now;
		string lastTime = PlayerPrefs.GetString("LastCpTime", "20160101");
		if (lastTime.CompareTo (dt.ToString ("yyyyMMdd")) == 0) {
			// On the same day the count goes up, e.g. 3 becomes 4, which makes canDisplayCpFull
			// false until the date changes.
			PlayerPrefs.SetInt ("YestodayCpTotals", PlayerPrefs.GetInt ("YestodayCpTotals", 1) + 1);
		} else {
			PlayerPrefs.SetInt ("YestodayCpTotals", 1);
		}
		PlayerPrefs.SetString ("LastCpTime", dt.ToString ("yyyyMMdd"));
	}
	#endregion
		
	#region private method
	//inter got the message
	void OnInterstisialsLoaded()
	{
	}
	void OnInterstisialsClosed(){
	}

	void OnInterstisialsOpen()
	{
	}
	#endregion

	#region get set
	public bool IsInited {
		get {
			return this._IsInited;
		}
	}
	#endregion

}
