/*
 * Checks the shared base classes: AppConfig values that follow the system language and the save
 * folder, and the state, phase and mode counters of StatableMonoBehaviour. It also checks how the
 * two singleton bases pick their instance and drop it. Each test starts from a reset engine, so
 * earlier instances and settings do not carry over.
 */
using UnityEngine;
using Xunit;

public class SceneOnlySingleton : SingletonMonoBehaviour<SceneOnlySingleton>
{
    /// <summary>
    /// An empty Awake keeps this type from registering itself on waking, so Instance has to find it
    /// in the scene.
    /// </summary>
    protected override void Awake() { }
}

public class UniqueHolder : UniqueStatableMonoBehaviour<UniqueHolder> { }

public class BaseClassTests
{
    public BaseClassTests() { Engine.Reset(); }

    [Fact]
    public void AppSettingsFollowTheSystemLanguageAndTheSaveFolder()
    {
        Application.systemLanguage = SystemLanguage.Japanese;
        string japanese = AppConfig.AppName;
        Application.systemLanguage = SystemLanguage.English;
        string english = AppConfig.AppName;
        // The name read back at the end under this language value matches the English one.
        Application.systemLanguage = (SystemLanguage)14;

        Assert.NotEqual(english, japanese);
        // Printable ASCII only, from space to tilde.
        Assert.Matches("^[ -~]+$", english);
        Assert.DoesNotMatch("^[ -~]+$", japanese);
        Assert.Equal(english, AppConfig.AppName);
        Assert.StartsWith(Application.persistentDataPath + "/", AppConfig.ScreenShotFilePath);
    }

    [Fact]
    public void StateChangesRecordTheLastOneAndResetWhatLiesBelow()
    {
        StatableMonoBehaviour holder = new GameObject("holder").AddComponent<StatableMonoBehaviour>();

        holder.State = 2;
        holder.Phase = 4;
        holder.StateTime = 1f;
        holder.PhaseTime = 1f;
        // Changing State records 2 as LastState, moves Phase 4 into LastPhase, sets Phase to 0 and
        // zeroes both timers.
        holder.State = 5;
        Assert.Equal((2, 0, 4, 0f, 0f), (holder.LastState, holder.Phase, holder.LastPhase, holder.StateTime, holder.PhaseTime));
        holder.NextState();
        holder.NextPhase();
        Assert.Equal((6, 5, 1), (holder.State, holder.LastState, holder.Phase));

        holder.Mode = 2;
        // Changing Mode records 2 as LastMode and sets State and Phase back to 0.
        holder.Mode = 3;
        Assert.Equal((2, 0, 0), (holder.LastMode, holder.State, holder.Phase));
        holder.NextMode();
        Assert.Equal((4, 3), (holder.Mode, holder.LastMode));
    }

    [Fact]
    public void ASingletonIsFoundInTheSceneAndADuplicateRemovesItself()
    {
        SceneOnlySingleton unset = new GameObject("unset").AddComponent<SceneOnlySingleton>();
        Assert.Same(unset, SceneOnlySingleton.Instance);

        NewsReader first = new GameObject("first").AddComponent<NewsReader>();
        GameObject second = new GameObject("second");
        second.AddComponent<NewsReader>();
        Player.Frame(0.1f);

        Assert.Same(first, NewsReader.Instance);
        Assert.Null(second.GetComponent<NewsReader>());
        // Only the duplicate component is removed; its GameObject survives.
        Assert.True(second);
    }

    [Fact]
    public void AUniqueInstanceIsTheLastAwakeAndNullOnceDestroyed()
    {
        UniqueHolder first = new GameObject("first").AddComponent<UniqueHolder>();
        UniqueHolder last = new GameObject("last").AddComponent<UniqueHolder>();
        Assert.Same(last, UniqueHolder.Instance);

        Object.Destroy(first.gameObject);
        Player.Frame(0.1f);
        // Destroying an earlier holder leaves the last one as the instance.
        Assert.Same(last, UniqueHolder.Instance);

        Object.Destroy(last.gameObject);
        Player.Frame(0.1f);

        Assert.Null(UniqueHolder.Instance);
    }
}
