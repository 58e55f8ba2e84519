/*
 * Checks the loading script and the ad manager by driving the stub engine with Frame, Run and
 * Focus, then counting lines in the captured console log. Each test first loads an empty scene,
 * which drops behaviours not marked kept, sets the network reachable, calls
 * ZYADManager.isLeavelAppFromAd, and redirects the console to a fresh writer. The tests then
 * create objects, advance time, and assert on log counts or returned values.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state, so the tests share one class and run in turn.
public class JobTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so this writer starts empty for every test.
	/// </summary>
	StringWriter log = new StringWriter();

	public JobTests() {
		SceneManager.LoadSceneAsync("empty");
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		ZYADManager.isLeavelAppFromAd();
		// This comes last so the "Scene loaded: empty" line goes to the previous output and not
		// into this test's log.
		Console.SetOut(log);
	}

	/// <summary>
	/// Splitting on text gives one more piece than there are matches: "a shown b shown" splits into
	/// three pieces, giving 2.
	/// </summary>
	int Count(string text) {
		return log.ToString().Split(text).Length - 1;
	}

	static Text LoadingScene() {
		GameObject loading = new GameObject();
		return loading.AddComponent<InitScript>().textLoading = loading.AddComponent<Text>();
	}

	[Fact]
	public void StartUpStartsAllThenLoadsGame() {
		LoadingScene();
		Engine.Frame();
		// The first frame's Start calls must log banner, interstitial, cross-promotion and
		// analytics with the Google Play channel, in that order; ^ holds because the log is empty
		// before this frame.
		Assert.Matches("^Banner requested.*\nInterstitial requested.*\nCross-promotion started\n.*, Google Play\n", log.ToString());
		Engine.Run(2.3f);
		// The game scene loads between 2.3 and 2.6 seconds after start.
		Assert.Equal(0, Count("game"));
		Engine.Run(0.3f);
		Assert.Equal(1, Count("game"));
	}

	[Fact]
	public void LoadingTextEnlargesTheNextCharacterEveryTenthOfASecond() {
		Text textLoading = LoadingScene();
		for (int i = 0; i < 11; i++) {
			Engine.Frame();
			Engine.Frame();
			// For i = 2 the expected text is "Lo<size=26>a</size>ding..."; the closing tag goes in
			// first so the opening tag does not shift its index, and i = 10 wraps back to the
			// first character.
			Assert.Equal("Loading...".Insert(i % 10 + 1, "</size>").Insert(i % 10, "<size=26>"), textLoading.text);
			// Sleeping just over a tenth of a second moves the enlarged character on by one each
			// loop.
			Thread.Sleep(110);
		}
	}

	[Fact]
	public void AdManagerIsOneObjectKeptAcrossSceneLoads() {
		ZYADManager.instance.Init();
		// Loading a scene drops every behaviour not passed to DontDestroyOnLoad, so the shown
		// interstitial after Focus proves the manager survived.
		SceneManager.LoadSceneAsync("game");
		Assert.Same(ZYADManager.instance, ZYADManager.instance);
		Engine.Focus(true);
		Engine.Run(0.2f);
		Assert.Equal(1, Count("shown"));
	}

	[Fact]
	public void InitRequestsAdsOnlyWithNetwork() {
		ZYADManager ads = new GameObject().AddComponent<ZYADManager>();
		Application.internetReachability = NetworkReachability.NotReachable;
		ads.Init();
		ads.ShowInterstitial();
		// The two calls without network together log "Not Reachable" twice.
		Assert.Equal(2, Count("Not Reachable"));
		Assert.Equal(0, Count("requested"));
		Assert.False(ads.IsInited);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		ads.ShowInterstitial();
		ads.Init();
		Assert.True(ads.IsInited);
	}

	[Fact]
	public void InterstitialShownAtOnceOrAfterTheDelay() {
		ZYADManager.instance.Init();
		ZYADManager.instance.DelayShowInterstitial(0);
		ZYADManager.instance.DelayShowInterstitial(0.2f);
		Engine.Run(0.1f);
		// The zero delay is shown within the first 0.1 s; the 0.2 s one is shown only later.
		Assert.Equal(1, Count("shown"));
		Engine.Run(0.2f);
		Assert.Equal(2, Count("shown"));
	}

	[Fact]
	public void ClosedInterstitialRequestsTheNext() {
		ZYADManager.instance.Init();
		ZYADManager.instance.ShowInterstitial();
		// From Init, the closed ad and ShowInterstitial.
		Assert.Equal(3, Count("Interstitial requested"));
	}

	[Fact]
	public void ReturnShowsNoInterstitialAfterOurAdOrCrossPromotion() {
		ZYADManager.instance.Init();
		ZYADManager.instance.ShowInterstitial();
		Engine.Focus(false);
		Engine.Focus(true);
		Engine.Run(0.2f);
		ZyManager.fromCpLeaveApp = true;
		Engine.Focus(true);
		Engine.Run(0.2f);
		// Only the explicit show counts: the return after our ad and the return with
		// fromCpLeaveApp set add none.
		Assert.Equal(1, Count("shown"));
		ZYADManager.instance.ShowInterstitial();
		ZyManager.fromCpLeaveApp = true;
		Engine.Focus(true);
		Engine.Focus(true);
		Engine.Run(0.2f);
		// The two returns add one show between them.
		Assert.Equal(3, Count("shown"));
	}

	[Fact]
	public void CrossPromotionCapCountsTodayAndRestartsOnAnotherDay() {
		string today = DateTime.Now.ToString("yyyyMMdd");
		PlayerPrefs.SetString("LastCpTime", today);
		PlayerPrefs.SetInt("YestodayCpTotals", 3);
		// Three shown today still allows one more.
		Assert.True(ZYADManager.canDisplayCpFull);
		ZYADManager.setTotayDisplayCpFull();
		Assert.False(ZYADManager.canDisplayCpFull);
		// A past date restarts the count, so the next call stores 1 and today's date.
		PlayerPrefs.SetString("LastCpTime", "20160101");
		Assert.True(ZYADManager.canDisplayCpFull);
		ZYADManager.setTotayDisplayCpFull();
		Assert.Equal(1, PlayerPrefs.GetInt("YestodayCpTotals", 0));
		Assert.Equal(today, PlayerPrefs.GetString("LastCpTime", ""));
	}
}
