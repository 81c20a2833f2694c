/*
 * Blinking loading label. Show sets the text and resets both the alpha and the phase timer to 0.
 * FixedUpdate waits one second on that timer, then ramps alpha up to 1 and back down, over and
 * over.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通信中のテキストを制御する
/// </summary>
public class LoadingTextController : StatableMonoBehaviour {
    
    private static readonly float DefaultFadeDuration = 0.5f;
    /// <summary>
    /// Static, so all instances share one Text, and the most recent Awake decides which Text that
    /// is.
    /// </summary>
    public static Text text;

    private float alpha;
    private float alphaSpeed;
    private bool plus = true;

    /// <summary>
    /// 文字列をセットする
    /// </summary>
    public void Show(string str) {
        text.text = str;
        this.PhaseTime = 0f;
        this.alpha = 0f;
        this.UpdateAlpha();
    }

    private void Awake() {
        text = base.GetComponent<Text>();
        this.SetAlphaSpeedFromDuration(DefaultFadeDuration);
    }

    private void Start() {
        
    }

    private void SetAlphaSpeedFromDuration(float duration) {
        // Each ramp takes half the duration: for 0.5 s the speed is 4 per second, so fading in
        // takes 0.25 s and a full blink takes 0.5 s.
        this.alphaSpeed = 1f / (duration / 2f);
    }

    private void FixedUpdate() {
        this.PhaseTime += Time.fixedDeltaTime;
        // The label stays at alpha 0 for the first second after Show.
        if (this.PhaseTime < 1f) {
            return;
        }
        
        if (plus) {
            this.alpha += alphaSpeed * Time.fixedDeltaTime;
            if (this.alpha > 1f) {
                this.alpha = 1f;
                this.plus = false;
            }
        } else {
            this.alpha -= alphaSpeed * Time.fixedDeltaTime;
            if (this.alpha < 0f) {
                this.alpha = 0f;
                this.plus = true;
            }
        }
        this.UpdateAlpha();
    }

    /// <summary>
    /// 透明度を操作する
    /// </summary>
    private void UpdateAlpha() {
        Color color = text.color;
        color.a = alpha;
        text.color = color;
    }
}
