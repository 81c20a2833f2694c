/*
 * Builds the debug canvas and its parameter pages as scenes hold them. It checks the log panel,
 * the max-speed switch, and the tuning rows that step, hold, wrap, reset, save to PlayerPrefs and
 * load back into the game's static settings. Closing the parameter panel or flipping max speed
 * starts a SceneFade reload of Game, so those tests build CommonScene first. Prefs kept with
 * PlayerPrefs.Save outlive Player.Reset, which the save tests use as a restart.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>A page of one body's physics rows, as a game page builds them.</summary>
public class PhysicsPage : DebugParamPageBase
{
    /// <summary>
    /// Saves the rows under the Ball. prefix; LoadParamsFromSaveData reads the same keys back.
    /// </summary>
    public override void SetParamsFromContents() { SaveRBandPM("Ball.", ref rb, ref pm); }
    public override void LoadParamsFromSaveData() { LoadRBandPM("Ball.", ref rb, ref pm); }
    public override string CreateAllLog() { return CreateRBandPMLog(); }

    public void Build(PhysicMaterial material)
    {
        // The material is set before the rows are made, so the rows load into this material and
        // show its values.
        pm = material;
        LoadAndCreateRBandPM("Ball.", string.Empty, string.Empty);
    }
}

public class DebugTests
{
    /// <summary>
    /// Static fields persist between tests. Each test therefore sets these statics and the two
    /// private isVisible flags back to the values that rows and panels are checked against, such as
    /// SpeedZMin 12.5 and hidden panels.
    /// </summary>
    public DebugTests()
    {
        Engine.Reset();
        DebugManager.isLoaded = false;
        typeof(DebugLogPanelController).GetField("isVisible", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        typeof(DebugParamManager).GetField("isVisible", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        PlayerController.DebugSpeedMax = false;
        PlayerController.SpeedZMin = 12.5f;
        PlayerController.GravityMin = 9.8f;
        PlayerModelController.Swimmer1Rate = 0f;
        SliderController.UseWaterPro = true;
    }

    /// <summary>The debug canvas, as the scene holds it.</summary>
    static DebugManager BuildDebugCanvas()
    {
        // Everything is built under an inactive root, so the manager and controllers find all
        // their children when SetActive(true) wakes them.
        GameObject root = Engine.InactiveRoot("DebugCanvas");
        DebugManager manager = root.AddComponent<DebugManager>();
        GameObject area = Engine.Child(root, "CanvasArea");
        GameObject log = Engine.Child(area, "DebugLog Panel");
        log.AddComponent<DebugLogPanelController>();
        // Log lines Text 0 to Text 2; the channel given to DebugManager.Log picks the line, as
        // Log(1, ...) fills Text 1.
        for (int i = 0; i < 3; i++)
        {
            Engine.Child(log, "Text " + i).AddComponent<Text>();
        }
        Engine.Child(Engine.Child(area, "DebugMax Button"), "Text").AddComponent<Text>();
        GameObject param = Engine.Child(area, "DebugParam Panel");
        param.AddComponent<DebugParamManager>();
        Engine.Child(Engine.Child(param, "Pages"), "DebugParamPageGround").AddComponent<DebugParamPageCommon>();
        Engine.Child(area, "DebugPleaseReboot Panel");
        root.SetActive(true);
        return manager;
    }

    static Transform Find(DebugManager manager, string path)
    {
        Transform found = manager.transform;
        // Walks one child name per slash-separated segment, starting from the manager's transform.
        foreach (string name in path.Split('/'))
        {
            found = found.FindChild(name);
        }
        return found;
    }

    static DebugParamContent Row(DebugParamPageBase page, string title)
    {
        // First throws if no row's title matches; titles must match exactly, colon included where
        // the row has one.
        return page.transform.Cast<Transform>().Select(t => t.GetComponent<DebugParamContent>())
            .First(row => row != null && row.transform.FindChild("Title Text").GetComponent<Text>().text == title);
    }

    static string Shown(DebugParamContent row) { return row.transform.FindChild("Param Text").GetComponent<Text>().text; }

    static DebugParamPageBase NewPage() { return new GameObject("Page").AddComponent<DebugParamPageCommon>(); }

    [Fact]
    public void TheLogPanelShowsLinesAndTogglesAndASecondManagerLeaves()
    {
        // Logging before any DebugManager exists must not throw.
        DebugManager.Log(1, "too early");
        DebugManager manager = BuildDebugCanvas();
        Transform panel = Find(manager, "CanvasArea/DebugLog Panel");

        DebugManager.Log(1, "speed 12");
        Assert.Equal("speed 12", panel.FindChild("Text 1").GetComponent<Text>().text);
        // Hidden panels sit at x 2000; the log button toggles the panel between 2000 and 0.
        Assert.Equal(2000f, panel.localPosition.x);
        panel.GetComponent<DebugLogPanelController>().OnDebugLogButtonClicked();
        Assert.Equal(0f, panel.localPosition.x);
        panel.GetComponent<DebugLogPanelController>().OnDebugLogButtonClicked();
        Assert.Equal(2000f, panel.localPosition.x);

        SceneManager.LoadScene("Game");
        GameObject second = BuildDebugCanvas().gameObject;
        Player.Frame(0.1f);
        DebugManager.Log(0, "still here");

        // The second canvas, built after the scene load, removed itself; the first manager
        // outlived the load and still writes to its panel.
        Assert.False(second);
        Assert.Same(manager, DebugManager.Instance);
        Assert.Equal("still here", panel.FindChild("Text 0").GetComponent<Text>().text);
    }

    [Fact]
    public void TheMaxSpeedSwitchFlipsRelabelsAndReloadsTheGameQuickly()
    {
        Engine.BuildCommonScene();
        DebugManager manager = BuildDebugCanvas();
        Text label = Find(manager, "CanvasArea/DebugMax Button/Text").GetComponent<Text>();
        Assert.Equal("MaxOff", label.text);

        manager.OnDebugMaxSpeedButtonClicked();
        Assert.True(PlayerController.DebugSpeedMax);
        Assert.Equal("MaxOn", label.text);
        // The switch also starts a fade reload, which 15 frames of 0.01 s finish in Game.
        Assert.False(SceneFade.IsFadeEnd());
        Engine.Frames(15, 0.01f);
        Assert.True(SceneFade.IsFadeEnd());
        Assert.Equal("Game", SceneManager.GetActiveScene().name);

        manager.OnDebugMaxSpeedButtonClicked();
        Assert.False(PlayerController.DebugSpeedMax);
        Assert.Equal("MaxOff", label.text);
    }

    [Fact]
    public void TheTuningPageBuildsRowsThatStepHoldAndReset()
    {
        DebugParamPageBase page = NewPage();

        Transform[] lines = page.transform.Cast<Transform>().ToArray();
        Assert.Equal(18, lines.Length);
        // Eighteen lines stacked 50 units apart: y runs -50, -100 and so on down to -900.
        Assert.Equal(Enumerable.Range(1, 18).Select(i => -50f * i), lines.Select(l => l.localPosition.y));
        Assert.Equal("CommonParams", lines[0].GetComponent<Text>().text);
        DebugParamContent speed = Row(page, "SpeedZMin:");
        Assert.Equal("12.5", Shown(speed));
        Assert.Equal("0.50", Shown(Row(page, "MaxTouchingTime:")));
        Assert.Equal("true", Shown(Row(page, "UseWaterPro:")));
        // Each row keeps its own format: one decimal for SpeedZMin, two for MaxTouchingTime, three
        // for GoldCoinStartZ, and true or false for a switch.
        Assert.Equal("0.500", Shown(Row(page, "GoldCoinStartZ")));

        speed.OnUpButtonClicked();
        speed.OnUpButtonClicked();
        speed.OnDownButtonClicked();
        // Steps of 0.1: 12.5 + 0.1 + 0.1 - 0.1 = 12.6.
        Assert.Equal("12.6", Shown(speed));
        RepeatButton up = speed.transform.FindChild("UP Button").GetComponent<RepeatButton>();
        up.OnPointerDown();
        Engine.Frames(5, 0.1f);
        // Half a second held does not start the repeat yet: the button is on but the value is
        // unchanged.
        Assert.True(up.IsOn);
        Assert.Equal("12.6", Shown(speed));
        Engine.Frames(3, 0.02f);
        // After that, each of three 0.02 s frames adds one step: 12.6 to 12.9.
        Assert.Equal("12.9", Shown(speed));
        up.OnPointerUp();
        speed.OnResetButtonClicked();
        // Reset returns to the value the page was built from, 12.5, not the value from before the
        // hold.
        Assert.Equal("12.5", Shown(speed));
    }

    [Fact]
    public void ARowWrapsToTheOtherLimitPastEitherOne()
    {
        DebugParamContent rate = Row(NewPage(), "Swimmer1Rate:");

        // Swimmer1Rate starts at 0, its lower limit, so one step down wraps to 1.00 and one step
        // up from there wraps back to 0.00.
        rate.OnDownButtonClicked();
        Assert.Equal("1.00", Shown(rate));
        rate.OnUpButtonClicked();
        Assert.Equal("0.00", Shown(rate));
    }

    [Fact]
    public void TheParamPanelSavesEveryRowOnCloseAndReloadsTheGame()
    {
        Engine.BuildCommonScene();
        DebugManager manager = BuildDebugCanvas();
        Transform panel = Find(manager, "CanvasArea/DebugParam Panel");
        DebugParamPageBase page = manager.paramManager.GetPage(DebugParamManager.DebugPrefabType.Ground);
        Assert.Equal(2000f, panel.localPosition.x);

        manager.OnDebugParamButtonClicked();
        Assert.Equal(0f, panel.localPosition.x);
        Row(page, "SpeedZMin:").OnUpButtonClicked();
        Row(page, "UseWaterPro:").OnDownButtonClicked();
        // Closing the panel moves it back to x 2000 and writes every row into the statics, so
        // SpeedZMin becomes 12.6 and UseWaterPro false. It also starts the Game reload.
        manager.OnDebugParamButtonClicked();

        Assert.Equal(2000f, panel.localPosition.x);
        Assert.Equal(12.6f, PlayerController.SpeedZMin, 4);
        Assert.False(SliderController.UseWaterPro);
        Assert.StartsWith("---CommonParams---\nSpeedZMin : 12.6\n", page.CreateAllLog());
        Engine.Frames(15, 0.01f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);

        PlayerPrefs.SetFloat("GravityMin", 3f);
        manager.paramManager.LoadAllData();
        Assert.Equal(3f, PlayerController.GravityMin);
        manager.OnDebugParamResetAllClicked();
        // Reset all deletes the saved rows, so the default -1 comes back, and it shows the reboot
        // panel.
        Assert.Equal(-1f, PlayerPrefs.GetFloat("SpeedZMin", -1f));
        Assert.True(Find(manager, "CanvasArea/DebugPleaseReboot Panel").gameObject.activeInHierarchy);
    }

    [Fact]
    public void APageMadeAfterASaveStartsFromTheSavedValues()
    {
        DebugParamPageBase page = NewPage();
        Row(page, "SpeedZMin:").OnUpButtonClicked();
        Row(page, "UseWaterPro:").OnDownButtonClicked();
        // SetParamsFromContents writes the rows into PlayerPrefs; Save keeps them past the
        // Player.Reset that follows.
        page.SetParamsFromContents();
        PlayerPrefs.Save();

        Player.Reset();
        // The statics are set away from the saved values, so the new page has to load them.
        PlayerController.SpeedZMin = 1f;
        SliderController.UseWaterPro = true;
        DebugParamPageBase again = NewPage();

        Assert.Equal(12.6f, PlayerController.SpeedZMin, 4);
        Assert.Equal("12.6", Shown(Row(again, "SpeedZMin:")));
        Assert.False(SliderController.UseWaterPro);
        Assert.Equal("false", Shown(Row(again, "UseWaterPro:")));
    }

    [Fact]
    public void EveryPhysicsRowIsSavedAndReadBack()
    {
        PhysicsPage page = new GameObject("Page").AddComponent<PhysicsPage>();
        page.Build(new PhysicMaterial());
        Row(page, "StaticFriction:").OnUpButtonClicked();
        Row(page, "Bounciness:").OnUpButtonClicked();
        Row(page, "Bounciness:").OnUpButtonClicked();
        page.SetParamsFromContents();
        PlayerPrefs.Save();

        Player.Reset();
        PhysicMaterial material = new PhysicMaterial();
        PhysicsPage again = new GameObject("Page").AddComponent<PhysicsPage>();
        again.Build(material);

        // One step up of static friction and two of bounciness read back as 0.01 and 0.02 in a
        // second fresh material.
        Assert.Equal((0.01f, 0.02f), (material.staticFriction, material.bounciness));
        Assert.Equal("0.02", Shown(Row(again, "Bounciness:")));
    }
}
