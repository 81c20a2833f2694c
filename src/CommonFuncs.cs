/*
 * Stateless helpers that build prefab children under a parent, clear a parent's children, format
 * floats and find sprites by name; no call depends on another.
 */
using UnityEngine;

/// <summary>
/// 共通関数
/// </summary>
public static class CommonFuncs
{
    /// <summary>
    /// Resources のプレハブをインスタンス化して parent の子にする
    /// </summary>
    public static GameObject Instantiate(string path, GameObject parent)
    {
        GameObject obj = (GameObject)Object.Instantiate(Resources.Load(path));
        // Passing false keeps the prefab's local position under the new parent instead of
        // preserving its world position.
        obj.transform.SetParent(parent.transform, false);
        return obj;
    }

    /// <summary>
    /// 子オブジェクトを全て破棄する
    /// </summary>
    public static void DestroyAllChilds(GameObject obj)
    {
        foreach (Transform child in obj.transform)
        {
            // Destroy takes effect later in the frame, so the children are still present when this
            // returns.
            Object.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// 小数点以下 digits 桁の文字列にする
    /// </summary>
    public static string FloatToString(float value, int digits)
    {
        // For example, 3.14159f with 2 digits gives 3.14.
        return value.ToString("F" + digits);
    }

    /// <summary>
    /// 名前が一致するスプライトを配列から探す
    /// </summary>
    public static Sprite LoadSpriteFromArray(Sprite[] sprites, string name)
    {
        // With duplicate names, the first sprite in the array wins.
        foreach (Sprite sprite in sprites)
        {
            if (sprite.name == name)
            {
                return sprite;
            }
        }
        return null;
    }
}
