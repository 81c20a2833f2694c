/*
 * Stores values in PlayerPrefs. Ints and bools are encrypted with AvoEx.AesEncryptor and saved as
 * strings. Loading returns the given default when the key is missing or decryption throws. High
 * score and best distance use the leaderboard IDs as their keys. The how-to-shown and
 * first-game-played flags are plain ints, 1 or absent, without encryption. Every setter calls
 * PlayerPrefs.Save at once.
 */
using UnityEngine;

/// <summary>
/// データ保存ロードマネージャー
/// </summary>
public class SaveDataManager : SingletonMonoBehaviour<SaveDataManager>
{
    /// <summary>
    /// Returned when nothing is stored. Callers such as the ranking code treat only values above
    /// zero as real records.
    /// </summary>
    public const int InvalidValue = -1;

    // ハイスコアの保存
    public static void SaveHighScore(int score)
    {
        // The key is the leaderboard ID itself, so the stored score and its leaderboard share one
        // identifier.
        SaveInt(AppConfig.HighScoreLeaderBoardID, score);
    }

    public static int LoadHighScore()
    {
        return LoadInt(AppConfig.HighScoreLeaderBoardID, InvalidValue);
    }

    // ベスト飛距離の保存
    public static void SaveBestDistance00(int distance)
    {
        SaveInt(AppConfig.BestDistance00LeaderBoardID, distance);
    }

    public static int LoadBestDistance00()
    {
        return LoadInt(AppConfig.BestDistance00LeaderBoardID, InvalidValue);
    }

    // 整数の保存
    public static void SaveInt(string key, int num)
    {
        EncryptAndSaveInt(key, num);
        PlayerPrefs.Save();
    }

    // ブール型の保存
    public static void SaveBool(string key, bool value)
    {
        EncryptAndSaveBool(key, value);
        PlayerPrefs.Save();
    }

    // 整数読み込み
    public static int LoadInt(string key, int defaultValue = InvalidValue)
    {
        return DecryptAndLoadInt(key, defaultValue);
    }

    // ブール型読み込み
    public static bool LoadBool(string key, bool defaultValue = false)
    {
        return DecryptAndLoadBool(key, defaultValue);
    }

    /// <summary>
    /// How to Playを表示し終わっているか
    /// </summary>
    public static bool IsHowToSceneShown()
    {
        int value = PlayerPrefs.GetInt(AppConfig.HowToSceneShownKey, 0);
        // A missing key reads as 0 and gives false; any nonzero stored int counts as shown.
        return value != 0;
    }

    /// <summary>
    /// How to Playが表示しきったことをセット
    /// </summary>
    public static void SetHowToSceneShown()
    {
        PlayerPrefs.SetInt(AppConfig.HowToSceneShownKey, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// ゲームを始めてプレイしたか
    /// </summary>
    public static bool IsFirstGamePlayed()
    {
        int value = PlayerPrefs.GetInt(AppConfig.FirstGamePlayedKey, 0);
        return value != 0;
    }

    public static void SetFirstGamePlayed()
    {
        PlayerPrefs.SetInt(AppConfig.FirstGamePlayedKey, 1);
        PlayerPrefs.Save();
    }

    public static void DeleteAll()
    {
        // This removes every key, including the encrypted records and the plain flags.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
	}

    private static void EncryptAndSaveInt(string key, int value)
    {
        var encryptString = AvoEx.AesEncryptor.Encrypt(value);
        PlayerPrefs.SetString(key, encryptString);
    }

    /// <summary>
    /// The default here is 0, but LoadInt always passes its own default, which is -1 unless the
    /// caller supplies one.
    /// </summary>
    private static int DecryptAndLoadInt(string key, int defaultValue = 0)
    {
        var fromPrefs = PlayerPrefs.GetString(key, string.Empty);
        // GetString returns the empty string given as fallback when the key is absent, which is
        // how a missing value is detected.
        if (fromPrefs == string.Empty)
        {
            return defaultValue;
        }else{
        
            // decryptInt holds the default before the try block, so the catch path returns the
            // default when the stored string cannot be decrypted.
            int decryptInt = defaultValue;
            try
            {
                decryptInt = AvoEx.AesEncryptor.DecryptInt(fromPrefs);
            }
            catch
            {
                return decryptInt;
            }
            return decryptInt;
        }
    }

    private static void EncryptAndSaveBool(string key, bool value)
    {
        var encryptString = AvoEx.AesEncryptor.Encrypt(value);
        PlayerPrefs.SetString(key, encryptString);
    }

    /// <summary>
    /// This follows the same missing-key and failed-decrypt fallbacks as DecryptAndLoadInt.
    /// </summary>
    private static bool DecryptAndLoadBool(string key, bool defaultValue = false)
    {
        var fromPrefs = PlayerPrefs.GetString(key, string.Empty);
        if (fromPrefs == string.Empty)
        {
            return defaultValue;
        }else{
        
            bool decryptBool = defaultValue;
            try
            {
                decryptBool = AvoEx.AesEncryptor.DecryptBool(fromPrefs);
            }
            catch
            {
                return decryptBool;
            }
            return decryptBool;
        }
    }
    
}
