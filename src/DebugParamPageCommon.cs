/*
 * Edits game-wide tuning values that live in static fields of other classes such as
 * PlayerController and CoinController. Awake first copies any saved values into those statics,
 * then builds rows whose start values read the statics, so the panel opens on the saved state.
 * SetParamsFromContents copies row values back into the statics and writes them to PlayerPrefs,
 * and CreateAllLog prints the row values. Its keys carry no prefix, unlike the Rigidbody and
 * PhysicMaterial keys of the base helpers.
 */
using UnityEngine;

/// <summary>
/// 全体的に適用されるパラメータ
/// </summary>
public class DebugParamPageCommon : DebugParamPageBase
{
    // スピード
    private static readonly string KeySpeedZMin = "SpeedZMin";
    private static readonly string KeySpeedZMiddle = "SpeedZMiddle";
    private static readonly string KeySpeedZMax = "SpeedZMax";
    // 下降
    private static readonly string KeyGravityMin = "GravityMin";
    // ジャンプ上昇
    private static readonly string KeySpeedJumpFirst = "SpeedJumpFirst";
    private static readonly string KeySpeedJump = "SpeedJump";
    private static readonly string KeyMaxTouchingTime = "MaxTouchingTime";
    // キャラモデルの確率
    private static readonly string KeySwimmer1Rate = "Swimmer1Rate";
    // コスト系
    private static readonly string KeyUseWaterPro = "UseWaterPro";
    private static readonly string KeyUseEffect3D = "UseEffect3D";
    private static readonly string KeyGoldCoinStartZ = "GoldCoinStartZ";

    /// <summary>
    /// Reads rows by key, so it needs Awake to have created every row; the two bools are stored as
    /// 0 or 1 floats like the rest.
    /// </summary>
    public override void SetParamsFromContents()
    {
        // スピード
        PlayerController.SpeedZMin = contentDict[KeySpeedZMin].Value;
        PlayerController.SpeedZMiddle = contentDict[KeySpeedZMiddle].Value;
        PlayerController.SpeedZMax = contentDict[KeySpeedZMax].Value;
        // 下降
        PlayerController.GravityMin = contentDict[KeyGravityMin].Value;
        // ジャンプ上昇
        PlayerController.SpeedJumpFirst = contentDict[KeySpeedJumpFirst].Value;
        PlayerController.SpeedJump = contentDict[KeySpeedJump].Value;
        PlayerController.MaxTouchingTime = contentDict[KeyMaxTouchingTime].Value;
        // キャラモデルの確率
        PlayerModelController.Swimmer1Rate = contentDict[KeySwimmer1Rate].Value;
        // コスト系
        SetOneParamBool(KeyUseWaterPro, ref SliderController.UseWaterPro);
        // Both bools go through SetOneParamBool, so any row value above 0 sets the static to true.
        SetOneParamBool(KeyUseEffect3D, ref EffectManager.UseEffect3D);
        CoinController.GoldCoinStartZ = contentDict[KeyGoldCoinStartZ].Value;

        // セーブするため、全てプレハブの情報のように扱って上書きして終了
        PlayerPrefs.SetFloat(KeySpeedZMin, contentDict[KeySpeedZMin].Value);
        // Values reach disk only when PlayerPrefs.Save runs, which DebugParamManager.SaveParams
        // does after every page has written.
        PlayerPrefs.SetFloat(KeySpeedZMiddle, contentDict[KeySpeedZMiddle].Value);
        PlayerPrefs.SetFloat(KeySpeedZMax, contentDict[KeySpeedZMax].Value);
        PlayerPrefs.SetFloat(KeyGravityMin, contentDict[KeyGravityMin].Value);
        PlayerPrefs.SetFloat(KeySpeedJumpFirst, contentDict[KeySpeedJumpFirst].Value);
        PlayerPrefs.SetFloat(KeySpeedJump, contentDict[KeySpeedJump].Value);
        PlayerPrefs.SetFloat(KeyMaxTouchingTime, contentDict[KeyMaxTouchingTime].Value);
        PlayerPrefs.SetFloat(KeySwimmer1Rate, contentDict[KeySwimmer1Rate].Value);
        PlayerPrefs.SetFloat(KeyUseWaterPro, contentDict[KeyUseWaterPro].Value);
        PlayerPrefs.SetFloat(KeyUseEffect3D, contentDict[KeyUseEffect3D].Value);
        PlayerPrefs.SetFloat(KeyGoldCoinStartZ, contentDict[KeyGoldCoinStartZ].Value);
    }

    /// <summary>
    /// Each saved key overrides its static only if present and not negative; otherwise the static
    /// keeps its current value.
    /// </summary>
    public override void LoadParamsFromSaveData()
    {
        // セーブされていたら、その値に上書き
        // スピード
        LoadOneParamFloat(KeySpeedZMin, ref PlayerController.SpeedZMin);
        LoadOneParamFloat(KeySpeedZMiddle, ref PlayerController.SpeedZMiddle);
        LoadOneParamFloat(KeySpeedZMax, ref PlayerController.SpeedZMax);
        // 下降
        LoadOneParamFloat(KeyGravityMin, ref PlayerController.GravityMin);
        // ジャンプ上昇
        LoadOneParamFloat(KeySpeedJumpFirst, ref PlayerController.SpeedJumpFirst);
        LoadOneParamFloat(KeySpeedJump, ref PlayerController.SpeedJump);
        LoadOneParamFloat(KeyMaxTouchingTime, ref PlayerController.MaxTouchingTime);
        // キャラモデルの確率
        LoadOneParamFloat(KeySwimmer1Rate, ref PlayerModelController.Swimmer1Rate);
        // コスト系
        LoadOneParamBool(KeyUseWaterPro, ref SliderController.UseWaterPro);
        LoadOneParamBool(KeyUseEffect3D, ref EffectManager.UseEffect3D);
        LoadOneParamFloat(KeyGoldCoinStartZ, ref CoinController.GoldCoinStartZ);
    }

    public override string CreateAllLog()
    {
        // Produces one "key : value" line per row under a header, in the same order as the rows
        // were built.
        string log = "---CommonParams---\n";
        // スピード
        log += CreateOneLog(KeySpeedZMin);
        log += CreateOneLog(KeySpeedZMiddle);
        log += CreateOneLog(KeySpeedZMax);
        // 下降
        log += CreateOneLog(KeyGravityMin);
        // ジャンプ上昇
        log += CreateOneLog(KeySpeedJumpFirst);
        log += CreateOneLog(KeySpeedJump);
        log += CreateOneLog(KeyMaxTouchingTime);
        // キャラモデルの確率
        log += CreateOneLog(KeySwimmer1Rate);
        // コスト系
        log += CreateOneLog(KeyUseWaterPro);
        log += CreateOneLog(KeyUseEffect3D);
        log += CreateOneLog(KeyGoldCoinStartZ);

        return log;
    }

    protected override void Awake()
    {
        // base.Awake loads the row prefabs, so it must precede any CreateText or CreateContent
        // call.
        base.Awake();

        // Loading before building rows lets each row start at the saved value rather than the
        // static's default.
        LoadParamsFromSaveData();

        // prefabで必要な個数分のGUIを用意するのは結構な手間なので、Scriptで生成している
        // GUI作成

        CreateText("CommonParams");
        // スピード
        CreateText("前進");
        CreateContent(KeySpeedZMin, "SpeedZMin:",
            PlayerController.SpeedZMin,
            0.1f, 99f, 1, 0.1f);
        // SpeedZMiddle's floor is 1, while the other speeds allow values down to 0.1.
        CreateContent(KeySpeedZMiddle, "SpeedZMiddle:",
            PlayerController.SpeedZMiddle,
            1f, 99f, 1, 0.1f);
        CreateContent(KeySpeedZMax, "SpeedZMax:",
            PlayerController.SpeedZMax,
            0.1f, 99f, 1, 0.1f);
        // 下降
        CreateText("下降");
        CreateContent(KeyGravityMin, "GravityMin:",
            PlayerController.GravityMin,
            0.1f, 99f, 1, 0.1f);
        // ジャンプ上昇
        CreateText("上昇");
        CreateContent(KeySpeedJumpFirst, "SpeedJumpFirst:",
            PlayerController.SpeedJumpFirst,
            0.1f, 99f, 1, 0.1f);
        CreateContent(KeySpeedJump, "SpeedJump:",
            PlayerController.SpeedJump,
            0.1f, 99f, 1, 0.1f);
        CreateContent(KeyMaxTouchingTime, "MaxTouchingTime:",
            PlayerController.MaxTouchingTime,
            0.01f, 9.99f, 2, 0.01f);
        // キャラモデルの確率
        CreateText("モデル１の確率");
        CreateContent(KeySwimmer1Rate, "Swimmer1Rate:",
            PlayerModelController.Swimmer1Rate,
            0f, 1f, 2, 0.01f);
        // コスト系
        CreateText("重いコストのもの表示");
        // Bool statics become 0 or 1 rows, so the float saved for them is the row's 0 or 1.
        CreateContentBool(KeyUseWaterPro, "UseWaterPro:",
            SliderController.UseWaterPro);
        CreateContentBool(KeyUseEffect3D, "UseEffect3D:",
            EffectManager.UseEffect3D);
        CreateText("ゴールドコイン位置調整");
        // The only three-decimal row: 0 to 1 in 0.001 steps, so one step moves the value by a
        // thousandth.
        CreateContent(KeyGoldCoinStartZ, "GoldCoinStartZ",
            CoinController.GoldCoinStartZ,
            0f, 1f, 3, 0.001f);
    }

    void Update()
    {
    }
}
