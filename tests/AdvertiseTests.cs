/*
 * These tests build the advertise controller from its prefab, set Application.platform and drive
 * its calls, then check the Java calls that AndroidJavaObject.Calls records and the answers that
 * an AdAnswers component on the controller's object receives. The constructor resets the engine
 * and clears AdvertiseModule's private static field before each test. Calls() shortens each
 * recorded call to its last two names, so the expected lists can be written without Java packages.
 * Several tests fake the SDK's answers by calling AdfurikunUtility.instance directly. Player.Frame
 * and SceneManager.LoadScene move the program on between steps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Records the ad SDK's answers that reach the object it sits on.</summary>
public class AdAnswers : MonoBehaviour
{
    public readonly List<string> received = new List<string>();

    void AdfurikunIntersAdClose(int index) { received.Add("Close " + index); }
    void AdfurikunIntersAdCustomClose(int index) { received.Add("CustomClose " + index); }
    void AdfurikunIntersAdNotDisplayed(int index) { received.Add("NotDisplayed " + index); }
    void AdfurikunWallAdClose() { received.Add("WallClose"); }
    void AdfurikunWallAdNotDisplayed() { received.Add("WallNotDisplayed"); }
}

public class AdvertiseTests
{
    /// <summary>
    /// Engine.Reset runs first so each test starts from a fresh engine. The module field is then
    /// set to null so that a module kept by an earlier test is not reused, which would hide the
    /// getInstance_ call the tests expect.
    /// </summary>
    public AdvertiseTests()
    {
        Engine.Reset();
        // This is found by reflection. If the field is renamed or stops being static, GetField
        // returns null and every test fails here with a NullReferenceException.
        typeof(AdvertiseModule).GetField("module", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    static AdvertiseController Controller()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/Advertise/AdvertiseController");
        return UnityEngine.Object.Instantiate(prefab).GetComponent<AdvertiseController>();
    }

    // Each Java call as "<object or class>.<member>(<arguments>)", without the Java package.
    static List<string> Calls()
    {
        // Example: "a.b.Owner.method(x)" has its '(' at index 16 and gives the names a, b, Owner
        // and method, so it becomes "Owner.method(x)". An entry with no '(', such as a field read,
        // is split whole. Each entry must hold at least two dotted names, or names.Length - 2 is
        // out of range.
        return AndroidJavaObject.Calls.Select(call =>
        {
            int open = call.IndexOf('(') < 0 ? call.Length : call.IndexOf('(');
            string[] names = call.Substring(0, open).Split('.');
            return names[names.Length - 2] + "." + names[names.Length - 1] + call.Substring(open);
        }).Where(c => c != "UnityPlayer.currentActivity").ToList();
    }

    [Fact]
    public void OnAndroidTheModuleStartsOnceAndTakesTheControllersCalls()
    {
        Application.platform = RuntimePlatform.Android;
        AdvertiseController controller = Controller();

        // The calls between the two TryManualInit calls fix the order that the expected list
        // checks. The second TryManualInit must add no new getInstance_ call.
        controller.TryManualInit();
        controller.ShowHouseBanner(true);
        controller.ShowRectangle(true);
        controller.RotateRectangle();
        controller.TryManualInit();

        // Cast<Transform>() walks only the controller's direct children. Exactly one of them may
        // hold the module.
        Assert.Single(controller.transform.Cast<Transform>(), t => t.GetComponent<AdvertiseModule>() != null);
        Assert.Equal(new[]
        {
            "currentActivity.getApplicationContext()",
            "AdvertiseModule_.getInstance_(getApplicationContext)",
            "getInstance_.showRectangle(False)",
            "getInstance_.showHouseBanner(True)",
            "getInstance_.showRectangle(True)",
            "getInstance_.rotateRectangle()",
            "getInstance_.showRectangle(False)",
        }, Calls());
    }

    [Fact]
    public void OffAndroidTheModuleLogsTheBridgeErrorAndCallsReachNothing()
    {
        AdvertiseController controller = Controller();

        // The platform is not set to Android here. The test only passes if the bridge failure is
        // logged and not thrown, because Engine.Log captures the log while these calls run.
        string log = Engine.Log(() =>
        {
            controller.TryManualInit();
            controller.ShowHouseBanner(true);
            controller.RotateRectangle();
        });

        Assert.Contains("Error: No Java VM", log);
        Assert.Empty(AndroidJavaObject.Calls);
    }

    [Fact]
    public void TheAdSdkIsSetUpOnceAndItsAnswersReachTheController()
    {
        Application.platform = RuntimePlatform.Android;
        AdvertiseController controller = Controller();
        AdAnswers answers = controller.gameObject.AddComponent<AdAnswers>();

        // Two inits and a Single-mode scene load must still leave one root named AdfurikunUtility.
        // The SDK object must therefore outlive the load and must not be made twice. The frames
        // let the new objects run before and after the load.
        controller.TryInitAdfurikun();
        controller.TryInitAdfurikun();
        Player.Frame(0.1f);
        SceneManager.LoadScene("Game");
        Player.Frame(0.1f);

        Assert.Single(Player.Roots, r => r.name == "AdfurikunUtility");
        Assert.Equal(new[]
        {
            "AdfurikunController.adfurikunInitialize(currentActivity, 0)",
            "AdfurikunController.addBannerAd(currentActivity, YOUR_ANDROID_BANNER_AD_ID, 1, 0, False)",
            "AdfurikunController.addIntersAdSetting(currentActivity, YOUR_ANDROID_INTERS_AD_ID, おすすめアプリ, 1, 0, 閉じる, )",
            "AdfurikunController.initializeWallAdSetting(currentActivity, YOUR_ANDROID_WALL_AD_ID, 0)",
            "currentActivity.getWindowManager()",
            "getWindowManager.getDefaultDisplay()",
            "getDefaultDisplay.getMetrics(android.util.DisplayMetrics)",
            "DisplayMetrics.density",
        }, Calls());

        AdfurikunUtility sdk = AdfurikunUtility.instance;
        controller.ShowAdfurikunBannerAd(true);
        controller.ShowAdfurikunBannerAd(false);
        controller.ShowAdfurikunIntersAd();
        // Answers arrive with the index as a string. Close and CustomClose reach the controller's
        // object under their own names, while Error, MaxEnd and Skip all reach it as NotDisplayed.
        // Each show follows the previous answer, so none is dropped and there are five
        // showIntersAd calls.
        sdk.IntersAdClose("0");
        controller.ShowAdfurikunIntersAd();
        sdk.IntersAdCustomClose("0");
        controller.ShowAdfurikunIntersAd();
        sdk.IntersAdError("0");
        controller.ShowAdfurikunIntersAd();
        sdk.IntersAdMaxEnd("0");
        controller.ShowAdfurikunIntersAd();
        sdk.IntersAdSkip("0");

        Assert.Equal(new[] { "Close 0", "CustomClose 0", "NotDisplayed 0", "NotDisplayed 0", "NotDisplayed 0" }, answers.received);
        // The eight setup calls checked above are skipped, so the banner show and hide must be the
        // next two calls.
        Assert.Equal(new[] { "AdfurikunController.showBannerAd(currentActivity, 0)", "AdfurikunController.hideBannerAd(currentActivity, 0)" },
            Calls().Skip(8).Take(2));
        Assert.Equal(5, Calls().Count(c => c == "AdfurikunController.showIntersAd(currentActivity, 0)"));
    }

    [Fact]
    public void ASecondInterstitialRequestBeforeTheAnswerIsDropped()
    {
        Application.platform = RuntimePlatform.Android;
        AdvertiseController controller = Controller();
        controller.TryInitAdfurikun();

        // The first request gets no answer, so the second request must make no Java call of its
        // own.
        controller.ShowAdfurikunIntersAd();
        controller.ShowAdfurikunIntersAd();

        Assert.Single(Calls(), c => c.Contains("showIntersAd"));
    }

    [Fact]
    public void AnAnswerWithABadIndexSendsNothingButClearsTheRequest()
    {
        Application.platform = RuntimePlatform.Android;
        AdvertiseController controller = Controller();
        AdAnswers answers = controller.gameObject.AddComponent<AdAnswers>();
        controller.TryInitAdfurikun();

        controller.ShowAdfurikunIntersAd();
        // "zero" cannot be read as an index, so no message reaches AdAnswers. The pending request
        // is still cleared, which is why the second show makes a second showIntersAd call.
        AdfurikunUtility.instance.IntersAdClose("zero");
        controller.ShowAdfurikunIntersAd();

        Assert.Empty(answers.received);
        Assert.Equal(2, Calls().Count(c => c.Contains("showIntersAd")));
    }

    [Fact]
    public void OtherSdkCallsReachTheSdkOnlyOnAndroid()
    {
        Application.platform = RuntimePlatform.Android;
        // The sizes expected below (640.5 x 100.5 for BANNER, 146.5 x 150.5 for ICON) follow from
        // this dpi. They change if the dpi changes.
        Screen.dpi = 320f;
        Controller().TryInitAdfurikun();
        Player.Frame(0.1f);
        // Only calls made after setup are counted, so Skip(started) compares just the calls this
        // test makes.
        int started = Calls().Count;
        AdfurikunUtility sdk = AdfurikunUtility.instance;
        AdAnswers requester = new GameObject("Requester").AddComponent<AdAnswers>();

        sdk.addCustomSizeAd("id", 1f, 2f, AdfurikunUtility.AdSize.BANNER, AdfurikunBannerAd.AndroidTransition.NOTHING, true);
        sdk.addCustomSizeAd("id", 1f, 2f, AdfurikunUtility.AdSize.ICON, AdfurikunBannerAd.AndroidTransition.NOTHING, false);
        sdk.showCustomSizeAd(1);
        sdk.hideCustomSizeAd(1);
        sdk.cancelIntersAd();
        // The wall-ad answers go to the object passed to showWallAd and not to the controller's
        // object. Close reaches it as WallClose and Error as WallNotDisplayed.
        sdk.showWallAd(requester.gameObject);
        sdk.WallAdClose();
        sdk.showWallAd(requester.gameObject);
        sdk.WallAdError();
        AdfurikunUtility.doConversionReport();
        // isReceivedRef still makes its Java call, as the last expected entry shows, yet it
        // answers false.
        Assert.False(AdfurikunUtility.isReceivedRef());
        Assert.Equal(new[]
        {
            "AdfurikunController.addCustomSizeAd(currentActivity, id, 1, 2, 640.5, 100.5, 0, True)",
            "AdfurikunController.addCustomSizeAd(currentActivity, id, 1, 2, 146.5, 150.5, 0, False)",
            "AdfurikunController.showCustomSizeAd(currentActivity, 1)",
            "AdfurikunController.hideCustomSizeAd(currentActivity, 1)",
            "AdfurikunController.cancelIntersAd(currentActivity)",
            "AdfurikunController.showWallAd(currentActivity)",
            "AdfurikunController.showWallAd(currentActivity)",
            "AdfurikunController.doConversionReport(currentActivity, 1, 1)",
            "AdfurikunController.isReceivedRef(currentActivity)",
        }, Calls().Skip(started));
        Assert.Equal(new[] { "WallClose", "WallNotDisplayed" }, requester.received);
        Player.Pause(true);
        Assert.Equal("AdfurikunController.onPause(currentActivity, True)", Calls().Last());

        // The raw count is used here, with currentActivity lookups included. With the platform no
        // longer Android, the same SDK calls, isReceivedRef and unpausing must record nothing at
        // all.
        int count = AndroidJavaObject.Calls.Count;
        Application.platform = RuntimePlatform.LinuxEditor;
        sdk.addCustomSizeAd("id", 1f, 2f, AdfurikunUtility.AdSize.BANNER, AdfurikunBannerAd.AndroidTransition.NOTHING, true);
        sdk.showCustomSizeAd(1);
        sdk.cancelIntersAd();
        AdfurikunUtility.doConversionReport();
        Assert.False(AdfurikunUtility.isReceivedRef());
        Player.Pause(false);
        Assert.Equal(count, AndroidJavaObject.Calls.Count);
    }

    [Fact]
    public void InTheEditorTheSdkIsHandedNothing()
    {
        // The platform is left at its default here. The SDK object must still be created, but no
        // Java call may be recorded.
        Controller().TryInitAdfurikun();
        Player.Frame(0.1f);

        Assert.NotNull(AdfurikunUtility.instance);
        Assert.Empty(AndroidJavaObject.Calls);
    }
}
