/*
 * Holds app-wide constants in one static class: the reference screen size, app identifiers and URL
 * schemes, storage key names, leaderboard IDs and score limits. It also has two computed
 * properties, one for the screenshot path and one for the localized app name.
 */
using UnityEngine;

public static class AppConfig
{
    //基準となるスクリーンの大きさ
    public static readonly float AspectScreenWidth = 640;
    public static readonly float AspectScreenHeight = 1136;
    
    /// <summary>
    /// The UI uses the same 640 by 1136 reference size as the screen.
    /// </summary>
    public static readonly float UIWidth = AspectScreenWidth;
    public static readonly float UIHeight = AspectScreenHeight;

    //アプリ名
    private static readonly string appNameJP = "ウォータースライダー3D";
    private static readonly string appNameEn = "WaterSlider3D";
    
    //ハッシュタグ
    public static readonly string TwitterHash = "#ウォータースライダー3D";

    //アプリ固有のID
    public static readonly string IOSAppID = "YOUR_IOS_APP_ID";
    public static readonly string AndroidAppID = "com.meldalor.waterslider3d";

    //含む議スキーマ名
    public static readonly string IOSBundleURLName = "com.meldalor.WaterSlider3D";

    //URLスキーマ
    public static readonly string IOSURLScheme = "com.meldalor.WaterSlider3D";
    public static readonly string AndroidURLScheme = "com.meldalor.waterslider3d";
   
    //直URLストアURL
    public static readonly string MarketDirectURL = "http://apps.waterslider.example/waterslider3d";

    //レビュー促進情報
    public static readonly int ReviewAfterPlay = 10;    //10回以上遊ぶとレビューを促すダイアログを表示するように

    //スコアの最大値
    public static readonly int MaxScore = 9999999;
    
    //スクパススクリーンショットの保存
    private static readonly string screenShotFileName = "WaterSlider3DScreenShot.jpg";
    /// <summary>
    /// Built on each read from persistentDataPath, a writable folder for the app, so the path is
    /// that folder plus a slash and the screenshot file name.
    /// </summary>
    public static string ScreenShotFilePath
    {
        get { return Application.persistentDataPath + "/" + screenShotFileName; }
    }

    //デバイスモデルトグルのキー
    public static readonly string DeviceModelToggle = "DeviceModelToggle";

    //ハウツー表示済みかを保存するキー
    public static readonly string HowToSceneShownKey = "HowToScene.Shown";
    
    //初プレイかどうか
    public static readonly string FirstGamePlayedKey = "FirstGamePlayed";
    
    //リーダーボードID
    public static readonly string BestDistance00LeaderBoardID = "YOUR_BEST_DISTANCE_LEADERBOARD_ID";
    public static readonly string HighScoreLeaderBoardID = "YOUR_HIGH_SCORE_LEADERBOARD_ID";

    /// <summary>
    /// A Japanese system language picks the Japanese name; any other language, unknown included,
    /// gets the English one.
    /// </summary>
    public static string AppName
    {
        get {
            if(Application.systemLanguage == SystemLanguage.Japanese) {
                return appNameJP;
            } else {
                return appNameEn;
            }
        }
    }
    
}
