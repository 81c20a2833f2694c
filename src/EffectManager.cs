/*
 * Holds one static switch, on by default, that any code can change.
 */
using UnityEngine;

/// <summary>
/// エフェクトの調整値（デバッグパラメータで変更される）
/// </summary>
public class EffectManager : MonoBehaviour
{
    public static bool UseEffect3D = true;
}
