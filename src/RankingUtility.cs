/*
 * Wraps the Google Play Games platform and Unity's Social API in static methods. Login activates
 * the platform and starts authentication. On success it reads the saved high score and best
 * distance and reports each to its leaderboard, skipping any value not above zero, which includes
 * the -1 that SaveDataManager returns when nothing is stored. The component signs out when the
 * application quits.
 */
using UnityEngine;
using GooglePlayGames;

public class RankingUtility : SingletonMonoBehaviour<RankingUtility>
{
    public static void Login()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    public static void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }

    public static void ReportScore(string leaderboardID, long score)
    {
        Debug.Log("スコア " + score + " を次の Leaderboard に送信します。" + leaderboardID);
        // The result callback only logs, so a failed submission is not retried here.
        Social.ReportScore(score, leaderboardID, (bool success) => {
            if (success)
            {
                Debug.Log("スコア送信成功");
            }
            else
            {
                Debug.Log("！！スコア送信失敗！！");
            }
        });
    }

    public static void Logout()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    void OnApplicationQuit()
    {
        // ゲームアプリケーション終了によるログアウト
        Logout();
    }

    private static void ProcessAuthentication(bool success)
    {
        if (success)
        {
            // This calls the parameterless overload, so the saved records are sent again on every
            // successful login.
            ReportScore();
            Debug.Log("Authenticated, checking archivements");
        }
        else
        {
            Debug.Log("Failed to authenticate");
        }
    }

    private static void ReportScore()
    {
        int score = SaveDataManager.LoadHighScore();
        if( score > 0){
            ReportScore(AppConfig.HighScoreLeaderBoardID, score);
        }
        int bestDistance = SaveDataManager.LoadBestDistance00();
        if (bestDistance > 0)
        {
            SaveDataManager.SaveBestDistance00(bestDistance); // レガシーデータ移行に併せて、スコアを再度保存する処理、一応残しておく
            ReportScore(AppConfig.BestDistance00LeaderBoardID, bestDistance);
        }
    }
}
