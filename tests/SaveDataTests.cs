/*
 * Checks SaveDataManager against PlayerPrefs. The tests cover defaults when nothing is saved,
 * values that outlive Player.Reset as a restart, and stored strings that differ from the plain
 * value. They also cover defaults for values that do not decrypt, and DeleteAll clearing
 * everything both before and after a restart.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests
{
    public SaveDataTests() { Engine.Reset(); }

    [Fact]
    public void SavedValuesAreEncryptedAndOutliveARestart()
    {
        Assert.Equal(SaveDataManager.InvalidValue, SaveDataManager.LoadHighScore());
        Assert.Equal(SaveDataManager.InvalidValue, SaveDataManager.LoadBestDistance00());
        // Nothing is saved yet, so each load gives its default: InvalidValue for the scores and
        // the given fallback otherwise.
        Assert.Equal(9, SaveDataManager.LoadInt("coins", 9));
        Assert.True(SaveDataManager.LoadBool("sound", true));
        Assert.False(SaveDataManager.IsHowToSceneShown());
        Assert.False(SaveDataManager.IsFirstGamePlayed());

        SaveDataManager.SaveHighScore(1234);
        SaveDataManager.SaveBestDistance00(56);
        SaveDataManager.SaveInt("coins", 7);
        SaveDataManager.SaveBool("sound", false);
        SaveDataManager.SetHowToSceneShown();
        SaveDataManager.SetFirstGamePlayed();
        Player.Reset();

        Assert.Equal(1234, SaveDataManager.LoadHighScore());
        // The high score is stored under its leaderboard ID as a string other than the plain
        // number.
        Assert.NotEqual("1234", PlayerPrefs.GetString(AppConfig.HighScoreLeaderBoardID));
        Assert.Equal(56, SaveDataManager.LoadBestDistance00());
        Assert.Equal(7, SaveDataManager.LoadInt("coins", 9));
        Assert.False(SaveDataManager.LoadBool("sound", true));
        Assert.True(SaveDataManager.IsHowToSceneShown());
        Assert.True(SaveDataManager.IsFirstGamePlayed());
    }

    [Fact]
    public void AValueThatDoesNotDecryptGivesTheDefault()
    {
        // Plain strings written straight to PlayerPrefs do not decrypt, so the loads fall back to
        // 9 and true.
        PlayerPrefs.SetString("coins", "1234");
        PlayerPrefs.SetString("sound", "true");

        Assert.Equal(9, SaveDataManager.LoadInt("coins", 9));
        Assert.True(SaveDataManager.LoadBool("sound", true));
    }

    [Fact]
    public void DeleteAllForgetsEverySavedValueAlsoAfterARestart()
    {
        SaveDataManager.SaveHighScore(1234);
        SaveDataManager.SaveBool("sound", true);
        SaveDataManager.SetHowToSceneShown();
        SaveDataManager.SetFirstGamePlayed();

        SaveDataManager.DeleteAll();
        Assert.Equal(SaveDataManager.InvalidValue, SaveDataManager.LoadHighScore());
        Player.Reset();

        Assert.Equal(SaveDataManager.InvalidValue, SaveDataManager.LoadHighScore());
        // With no default given, LoadBool gives false for a deleted key.
        Assert.False(SaveDataManager.LoadBool("sound"));
        Assert.False(SaveDataManager.IsHowToSceneShown());
        Assert.False(SaveDataManager.IsFirstGamePlayed());
    }
}
