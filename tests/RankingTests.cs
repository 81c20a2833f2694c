/*
 * Checks that logging in reports the saved high score and best distance to their leaderboards and
 * that nothing is reported when nothing is saved. It also checks that quitting signs out, so a
 * later report fails.
 */
using UnityEngine;
using Xunit;

public class RankingTests
{
    public RankingTests() { Engine.Reset(); }

    /// <summary>
    /// Leaderboard contents are read from what ShowLeaderboardUI writes to the console.
    /// </summary>
    static string Boards() { return Engine.Log(RankingUtility.ShowLeaderboardUI); }

    [Fact]
    public void LoginReportsTheSavedBestsToTheirBoards()
    {
        SaveDataManager.SaveHighScore(500);
        SaveDataManager.SaveBestDistance00(42);

        RankingUtility.Login();

        Assert.Contains("[" + AppConfig.HighScoreLeaderBoardID + ", 500]", Boards());
        Assert.Contains("[" + AppConfig.BestDistance00LeaderBoardID + ", 42]", Boards());
        // Login leaves the saved best distance as it was.
        Assert.Equal(42, SaveDataManager.LoadBestDistance00());
    }

    [Fact]
    public void LoginWithNothingSavedReportsNothingAndAScoreIsReportedAlone()
    {
        RankingUtility.Login();
        Assert.Contains("no scores", Boards());

        RankingUtility.ReportScore("board", 7);

        Assert.Contains("[board, 7]", Boards());
        Assert.DoesNotContain(AppConfig.HighScoreLeaderBoardID, Boards());
    }

    [Fact]
    public void QuittingTheAppSignsOutSoALaterReportFails()
    {
        new GameObject("AppManager").AddComponent<RankingUtility>();
        RankingUtility.Login();
        Player.Frame(0.1f);

        Player.Quit();
        // After quitting, the report only logs its failure message.
        string log = Engine.Log(() => RankingUtility.ReportScore("board", 7));

        Assert.Contains("！！スコア送信失敗！！", log);
        Assert.DoesNotContain("[board", Boards());
    }
}
