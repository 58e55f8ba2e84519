/*
 * Initializes the ad, cross-promotion and analytics services, then starts loading the "game" scene
 * asynchronously 2.5 seconds later. Meanwhile, every 0.1 seconds of real time, Update enlarges the
 * next character of "Loading..." in turn.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InitScript : MonoBehaviour
{
    public Text textLoading;
    private string loadingText = "Loading...";

    private float lastZoomTime;

    //计算loading文字缩放计数
    private int zoomTextIndex = 0;

    private void Start()
    {
        ZYADManager.instance.Init();
        ZyManager.InitZYCrossPromotion();
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "Google Play");

        // Invoke finds the method by its name string, so renaming LoadAd_LoadStart breaks this
        // call.
        Invoke("LoadAd_LoadStart", 2.5f);
    }

    //载入游戏场景
    private void LoadAd_LoadStart()
    {
        SceneManager.LoadSceneAsync("game");
    }

    void Update()
    {
        //Loading文字跳动缩放
        if (lastZoomTime + 0.1 < Time.realtimeSinceStartup)
        {
            string[] texts = loadingText.Select(p => p.ToString()).ToArray();
            // The size tag only takes effect if rich text is enabled on textLoading.
            texts[zoomTextIndex] = "<size=26>" + loadingText[zoomTextIndex] + "</size>";

            textLoading.text = string.Join(string.Empty, texts);

            lastZoomTime = Time.realtimeSinceStartup;

            // After index 9, the last '.', this wraps back to 0 so the effect loops.
            zoomTextIndex = zoomTextIndex + 1 < loadingText.Length ? zoomTextIndex + 1 : 0;
        }
    }
}
