/*
 * Holds one static float that any code can change without an instance.
 */
using UnityEngine;

/// <summary>
/// コインの調整値（デバッグパラメータで変更される）
/// </summary>
public class CoinController : MonoBehaviour
{
    public static float GoldCoinStartZ = 0.5f;
}
