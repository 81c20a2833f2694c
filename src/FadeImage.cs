/*
 * Fades this object's Image between transparent and opaque. FadeIn and FadeOut start an iTween
 * value tween, which calls SetValue by name on every update with the current alpha.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画像のフェードイン・フェードアウトを制御する
/// </summary>
public class FadeImage : MonoBehaviour {

    /// <summary>
    /// 外部からの呼び出しで、透明 → 不透明
    /// </summary>
    /// <param name="time">かかる時間</param>
    public void FadeIn(float time) {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f,
                                               "to", 1.0f,
                                               "time", time,
                                               "onupdate", "SetValue"));
    }

    /// <summary>
    /// 外部からの呼び出しで、不透明 → 透明
    /// </summary>
    /// <param name="time">かかる時間</param>
    public void FadeOut(float time) {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f,
                                               "to", 0.0f,
                                               "time", time,
                                               "onupdate", "SetValue"));
    }
    /// <summary>
    /// Called by name through iTween's "onupdate" key; the colour is forced to white, so any tint
    /// on the Image is replaced.
    /// </summary>
    private void SetValue(float alpha) {
        gameObject.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, alpha);
    }
}
