/*
 * Static tuning values for the player that any code reads or changes without an instance; the
 * three Z speeds step from 10 to 30 in tens.
 */
using UnityEngine;

/// <summary>
/// プレイヤーの調整値（デバッグパラメータで変更される）
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static bool DebugSpeedMax = false;
    // スピード
    public static float SpeedZMin = 10f;
    public static float SpeedZMiddle = 20f;
    public static float SpeedZMax = 30f;
    // 下降
    public static float GravityMin = 9.8f;
    // ジャンプ上昇
    public static float SpeedJumpFirst = 10f;
    public static float SpeedJump = 5f;
    public static float MaxTouchingTime = 0.5f;
}
