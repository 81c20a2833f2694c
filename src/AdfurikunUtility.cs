/*
 * Bridges the game to a native Android ad controller through JNI. Start initializes it with the
 * test mode, registers every configured banner and interstitial and, when an ID is given, the wall
 * ad, then reads the screen density. Every later call goes to the same static Java class with the
 * current activity, and the iOS branches do nothing. Interstitial and wall requests remember the
 * GameObject that asked, and the callback methods forward a message to it and clear it, so only
 * one request of each kind is pending at a time. The first instance is kept across scenes and
 * later copies are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Inspector settings for the wall ad; Start sends only the Android ID and the theme, as its enum
/// position, to native code.
/// </summary>
[Serializable]
public class AdfurikunWallAd {
    /// <summary>
    /// [wall]ウォールの配色パターン -アドフリくん-
    /// Theme of the wall -Adfurikun-
    /// </summary>
    public WallAdTheme theme;

    /// <summary>
    /// Sent to native code as its ordinal, so RANDOM is 0, DARK 1 and LIGHT 2; reordering the
    /// members changes what is sent.
    /// </summary>
    public enum WallAdTheme {
        RANDOM,
        DARK,
        LIGHT
    };

    /// <summary>
    /// 広告アプリのアプリID -アドフリくん-
    /// Media ID -Adfurikun-
    /// </summary>
    public string iPhoneAppID;

    /// <summary>
    /// 広告アプリのアプリID -アドフリくん-
    /// Media ID -Adfurikun-
    /// </summary>
    public string androidAppID;
}

/*** Adfurikun Utility ***/
public class AdfurikunUtility : MonoBehaviour
{
	/// <summary>
	/// Cast to int for initialization, so TEST goes over as 0 and PRODUCT as 1.
	/// </summary>
	public enum TestMode
	{
		TEST,       // テスト Test
        PRODUCT,    // 本番 Release
    };
	public TestMode testMode;

    /// <summary>
    /// Start registers the banners in array order, and showBannerAd and hideBannerAd check their
    /// index against this array's length.
    /// </summary>
    public AdfurikunBannerAd[] bannerAd = null;
    public AdfurikunIntersAd[] intersAd = null;
    public AdfurikunWallAd wallAd = null;

    /// <summary>
    /// Pixels per density unit. It stays 1 until Start reads the display metrics on Android, and
    /// custom-size ads are scaled by it.
    /// </summary>
    private float androidDensity = 1;

    /*** Singleton ***/
    static AdfurikunUtility mInstance = null;
	/// <summary>
	/// Set by the first Awake; it is null before any instance has woken.
	/// </summary>
	public static AdfurikunUtility instance
	{
		get { return mInstance; }
	}
	
	/// <summary>
	/// The first instance is kept and survives scene loads; any later copy destroys its whole
	/// GameObject and leaves instance pointing at the first.
	/// </summary>
	public void Awake()
	{
		if (mInstance == null) {
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy (gameObject);
		}
	}
	
	public void OnDestroy()
	{
        if(Application.isEditor) { return; }
	}
	
	/*** pause notify ***/
	public void OnApplicationPause(bool pause)
	{
        // Forwards the pause flag, with the current activity, to the native controller; in the
        // editor nothing is called.
        if(Application.isEditor) { return; }
        if(Application.platform == RuntimePlatform.Android) {
    		AndroidJavaClass cls_AdfurikunController = new AndroidJavaClass("jp.tjkapp.adfurikunsdk.AdfurikunController");
    		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    		AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            
            cls_AdfurikunController.CallStatic("onPause", activity, pause);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) {
        }
    }

    public void Start()
    {
        // Native classes can't be reached in the editor, so initialization is skipped there and
        // androidDensity stays 1.
        if(Application.isEditor) { return; }

        if(Application.platform == RuntimePlatform.Android) {
    		AndroidJavaClass cls_AdfurikunController = new AndroidJavaClass("jp.tjkapp.adfurikunsdk.AdfurikunController");
    		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    		AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    		
            // testMode goes over as its ordinal, and initialization is called before the ad
            // settings below are added.
            cls_AdfurikunController.CallStatic("adfurikunInitialize", activity, (int)testMode);

            // バナー配置 AD ssetting.
            foreach (AdfurikunBannerAd value in bannerAd)
            {
                // Each banner's position and transition are sent as enum ordinals, together with
                // its visibility flag.
                cls_AdfurikunController.CallStatic("addBannerAd", activity, 
                                    value.androidAppID,
                                    (int)value.position,
                                    (int)value.transition,
                                    value.visible);
            }
            
            // インタースティシャル AD setting.
            foreach (AdfurikunIntersAd value in intersAd)
            { 
                // Frequency and max go to native code unchanged; the skip and max-count callbacks
                // below report when these limits kept an interstitial from showing.
                cls_AdfurikunController.CallStatic("addIntersAdSetting", activity,
                                    value.androidAppID,
                                    value.titleBarText,
                                    value.frequency,
                                    value.max,
                                    value.intersadButtonName,
                                    value.customButtonName);
            }

            // Wall ad setup is skipped when the Android ID has no characters.
            if(wallAd.androidAppID.Length > 0) {
                // ウォールAD setting.
                cls_AdfurikunController.CallStatic("initializeWallAdSetting", activity,
                                    wallAd.androidAppID,
                                    (int)wallAd.theme);
            }

            // Reads DisplayMetrics.density through the activity's window manager; if either lookup
            // returns null, the density stays 1. With a density of 3, for example, a 320 wide
            // banner later becomes 960.5.
            AndroidJavaObject wm = activity.Call<AndroidJavaObject>("getWindowManager");
            if (wm != null) {
                AndroidJavaObject display = wm.Call<AndroidJavaObject>("getDefaultDisplay");
                if (display != null) {
                    AndroidJavaObject dm = new AndroidJavaObject("android.util.DisplayMetrics");
                    display.Call("getMetrics", dm);
                    androidDensity = dm.Get<float>("density");
                }
            }
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) {
        }
    }

    /*** バナー配置 ***/
    public void hideBannerAd(int index) {
        // Indexes at or beyond the banner array length are ignored, and this check runs on every
        // platform.
        if(index >= bannerAd.Length) { return; }
        if(Application.platform == RuntimePlatform.Android) {
    		AndroidJavaClass cls_AdfurikunController = new AndroidJavaClass("jp.tjkapp.adfurikunsdk.AdfurikunController");
    		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    		AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    		
            cls_AdfurikunController.CallStatic("hideBannerAd", activity, index);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) {
        }
    }

    public void showBannerAd(int index) {
        if(index >= bannerAd.Length) { return; }
        if(Application.platform == RuntimePlatform.Android) {
    		AndroidJavaClass cls_AdfurikunController = new AndroidJavaClass("jp.tjkapp.adfurikunsdk.AdfurikunController");
    		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    		AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    		
            cls_AdfurikunController.CallStatic("showBannerAd", activity, index);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) {
        }
    }

    /// <summary>
    /// Maps a preset to its unscaled size, BANNER 320 by 50 and ICON 73 by 75, and passes it to the
    /// other overload for scaling. Only Android does anything.
    /// </summary>
    public void addCustomSizeAd(string appid, float x, float y, AdSize adsize, AdfurikunBannerAd.AndroidTransition transition, bool visible) {
        if(Application.platform == RuntimePlatform.Android) {
            switch (adsize)
            {
                case AdSize.BANNER:
                    addCustomSizeAd(appid, x, y, 320, 50, transition, visible);
                    break;
                case AdSize.ICON:
                    addCustomSizeAd(appid, x, y, 73, 75, transition, visible);
                    break;
            }
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) {
        }
    }
    
	public void addCustomSizeAd(string appid, float x, float y, float width, float height, AdfurikunBannerAd.AndroidTransition transition, bool visible) {
        if(Application.platform == RuntimePlatform.Android) {
    		AndroidJavaClass cls_AdfurikunController = new AndroidJavaClass("jp.tjkapp.adfurikunsdk.AdfurikunController");
    		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    		AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            // Scales units to pixels and adds 0.5, so with density 2 a 73 by 75 icon becomes 146.5
            // by 150.5. x and y are passed unscaled.
            float android_width = width * androidDensity + 0.5f;
            float android_height = height * androidDensity + 0.5f;

            cls_AdfurikunController.CallStatic("addCustomSizeAd", activity, appid, x, y, android_width, android_height , (int)transition, visible);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) {
        }
    }

    /// <summary>
    /// Unlike the banner methods, there is no bound check here; the index goes straight to native
    /// code.
    /// </summary>
    public void hideCustomSizeAd(int index) {
        if(Application.platform == RuntimePlatform.Android) {
    		AndroidJavaClass cls_AdfurikunController = new AndroidJavaClass("jp.tjkapp.adfurikunsdk.AdfurikunController");
    		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    		AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    		
            cls_AdfurikunController.CallStatic("hideCustomSizeAd", activity, index);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) {
        }
    }

    public void showCustomSizeAd(int index) {
        if(Application.platform == RuntimePlatform.Android) {
    		AndroidJavaClass cls_AdfurikunController = new AndroidJavaClass("jp.tjkapp.adfurikunsdk.AdfurikunController");
    		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    		AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    		
            cls_AdfurikunController.CallStatic("showCustomSizeAd", activity, index);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) {
        }
    }

    /*** インタースティシャルAD ***/
    public void cancelIntersAd() {
        if(Application.platform == RuntimePlatform.Android) {
    		AndroidJavaClass cls_AdfurikunController = new AndroidJavaClass("jp.tjkapp.adfurikunsdk.AdfurikunController");
    		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    		AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    		
            cls_AdfurikunController.CallStatic("cancelIntersAd", activity);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) {
        }
    }
    // 表示中の全広告を閉じてインタースティシャルを表示 Close all advertising being displayed and display interstitial
    public void showIntersAd(GameObject intersSrcObject, int index) {
        // Out-of-range indexes are dropped. While an earlier request still waits for its callback,
        // intersSrcObject is set, so the new request is ignored.
        if(index >= intersAd.Length) { return; }
        if(this.intersSrcObject != null) { return; }
        // Stored before the native call so the callbacks below know which object to send the
        // result to.
        this.intersSrcObject = intersSrcObject;
        if(Application.platform == RuntimePlatform.Android) {
    		AndroidJavaClass cls_AdfurikunController = new AndroidJavaClass("jp.tjkapp.adfurikunsdk.AdfurikunController");
    		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    		AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            cls_AdfurikunController.CallStatic("showIntersAd", activity, index);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) {
        }
    }

    /// <summary>
    /// The object that asked for the current interstitial; null means none is pending.
    /// </summary>
    GameObject intersSrcObject = null;
    /// <summary>
    /// Parses the index text, and text that fails to parse leaves -1, so no message is sent but the
    /// pending object is still cleared. For example, "0" sends AdfurikunIntersAdClose with 0 to the
    /// requester.
    /// </summary>
    public void IntersAdClose(string str_index) {
        if(intersSrcObject != null) {
            int index = -1;
            try{ index = int.Parse(str_index); } catch{ }
            if(index != -1) {
                intersSrcObject.SendMessage("AdfurikunIntersAdClose", index);
            }
            intersSrcObject = null;
        }
    }

    /// <summary>
    /// Same parse and clear steps as IntersAdClose, but sends AdfurikunIntersAdCustomClose instead.
    /// </summary>
    public void IntersAdCustomClose(string str_index) {
        if(intersSrcObject != null) {
            int index = -1;
            try{ index = int.Parse(str_index); } catch{ }
            if(index != -1) {
                intersSrcObject.SendMessage("AdfurikunIntersAdCustomClose", index);
            }
            intersSrcObject = null;
        }
    }

    /// <summary>
    /// The error, max-count and skip callbacks all send AdfurikunIntersAdNotDisplayed, so the
    /// message name alone doesn't tell the receiver which case happened.
    /// </summary>
    public void IntersAdError(string str_index) {
        if(intersSrcObject != null) {
            int index = -1;
            try{ index = int.Parse(str_index); } catch{ }
            if(index != -1) {
                intersSrcObject.SendMessage("AdfurikunIntersAdNotDisplayed", index);  // エラー failed
            }
            intersSrcObject = null;
        }
    }

    public void IntersAdMaxEnd(string str_index) {
        if(intersSrcObject != null) {
            int index = -1;
            try{ index = int.Parse(str_index); } catch{ }
            if(index != -1) {
                intersSrcObject.SendMessage("AdfurikunIntersAdNotDisplayed", index);  // 表示回数をオーバー attempted to display over the maximum number of times.
            }
            intersSrcObject = null;
        }
    }

    public void IntersAdSkip(string str_index) {
        if(intersSrcObject != null) {
            int index = -1;
            try{ index = int.Parse(str_index); } catch{ }
            if(index != -1) {
                intersSrcObject.SendMessage("AdfurikunIntersAdNotDisplayed", index);  // 頻度分抽選して非表示になった Display frequency only by lottery and failed
            }
            intersSrcObject = null;
        }
    }

    /*** ウォールAD ***/
    public void showWallAd(GameObject wallSrcObject) {
        // Only one wall request is pending at a time; the GameObject is kept for WallAdClose or
        // WallAdError.
        if(this.wallSrcObject != null) { return; }
        this.wallSrcObject = wallSrcObject;
        if(Application.platform == RuntimePlatform.Android) {
    		AndroidJavaClass cls_AdfurikunController = new AndroidJavaClass("jp.tjkapp.adfurikunsdk.AdfurikunController");
    		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    		AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    		
            cls_AdfurikunController.CallStatic("showWallAd", activity);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) {
        }
    }

    GameObject wallSrcObject = null;
    /// <summary>
    /// Sends AdfurikunWallAdClose to the requester once and then clears it; a call with nothing
    /// pending does nothing.
    /// </summary>
    public void WallAdClose() {
        if(wallSrcObject != null) {
            wallSrcObject.SendMessage("AdfurikunWallAdClose");
            wallSrcObject = null;
        }
    }

    /// <summary>
    /// Same as WallAdClose, but sends AdfurikunWallAdNotDisplayed.
    /// </summary>
    public void WallAdError() {
        if(wallSrcObject != null) {
            wallSrcObject.SendMessage("AdfurikunWallAdNotDisplayed");
            wallSrcObject = null;
        }
    }

    /*** アプリ内CV ***/
    public static void doConversionReport(int no = 1, int sleepsec = 1) {
        // Static, so it needs no instance; no and sleepsec default to 1 and go straight to the
        // native doConversionReport.
        if(Application.platform == RuntimePlatform.Android) {
            AndroidJavaClass cls_AdfurikunController = new AndroidJavaClass("jp.tjkapp.adfurikunsdk.AdfurikunController");
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    		
            // CV数 No of CV target
            // CVのリトライ回数、リトライ間隔(秒)
            // CV retry count, retry interval (seconds)
            cls_AdfurikunController.CallStatic("doConversionReport", activity, no, sleepsec);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) {
        }
    }

    /*** AppsFlyer連携 ***/
    public static bool isReceivedRef() {
        // Returns the native answer on Android and false on every other platform, the editor
        // included.
        if(Application.platform == RuntimePlatform.Android) {
            AndroidJavaClass cls_AdfurikunController = new AndroidJavaClass("jp.tjkapp.adfurikunsdk.AdfurikunController");
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    		
            return cls_AdfurikunController.CallStatic<bool>("isReceivedRef", activity);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) {
        }
        return false;
    }

    /// <summary>
    /// Used only by the preset overload of addCustomSizeAd, whose switch maps each of these two
    /// values to a fixed size.
    /// </summary>
    public enum AdSize
    {
        BANNER, // 320 x 50
        ICON,   // 73 x 75
    };
}
