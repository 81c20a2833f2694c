/*
 * Holds one static rate, 0.5 by default, that needs no instance.
 */
using UnityEngine;

/// <summary>
/// キャラモデルの調整値（デバッグパラメータで変更される）
/// </summary>
public class PlayerModelController : MonoBehaviour
{
    public static float Swimmer1Rate = 0.5f;
}
