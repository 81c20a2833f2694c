/*
 * Holds one static flag, true by default, that needs no instance.
 */
using UnityEngine;

/// <summary>
/// スライダーの調整値（デバッグパラメータで変更される）
/// </summary>
public class SliderController : MonoBehaviour
{
    public static bool UseWaterPro = true;
}
