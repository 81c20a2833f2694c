/*
 * Starts the game from its assembly and checks what one frame builds. The result is a single
 * AppManager root with its service components, its sound and advert children and its frame-rate
 * settings, with CommonScene loaded after the first scene. A second copy of the AppManager prefab
 * then loses its components and children, and the first stays the instance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AppStartTests
{
    public AppStartTests() { Engine.Reset(); }

    [Fact]
    public void StartBuildsTheAppManagerOnceWithItsServices()
    {
        Player.Start(typeof(AppManager).Assembly);
        Player.Frame(0.1f);

        GameObject app = AppManager.Instance.gameObject;
        Assert.Equal("AppManager", app.name);
        Assert.Contains(app, Player.Roots);
        Assert.NotNull(app.GetComponent<GameInput>());
        Assert.NotNull(app.GetComponent<SaveDataManager>());
        Assert.NotNull(app.GetComponent<RankingUtility>());
        Assert.NotNull(app.GetComponent<ActivityIndicator>());
        Transform sound = app.transform.FindChild("GameSound").FindChild("Sound");
        Assert.Equal(18, sound.gameObject.GetComponents<AudioSource>().Length);
        Assert.NotNull(app.transform.FindChild("AdvertiseController").GetComponent<AdvertiseController>());
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(2, QualitySettings.vSyncCount);
        // The first loaded scene has no name; CommonScene is added after it.
        Assert.Equal(new[] { null, "CommonScene" }, Player.LoadedScenes.Select(s => s.name));

        GameObject second = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Common/AppManager"));
        Player.Frame(0.1f);
        Assert.Same(app, AppManager.Instance.gameObject);
        Assert.Null(second.GetComponent<AppManager>());
        Assert.Null(second.GetComponent<GameInput>());
        Assert.Empty(second.transform.Cast<Transform>());
        // Still two scenes: the stripped copy does not load CommonScene a second time.
        Assert.Equal(2, Player.LoadedScenes.Count);
    }
}
