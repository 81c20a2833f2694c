/*
 * Persistent singleton for the common canvas. Awake finds the fade image, the loading text and the
 * debug log panel under its "CanvasArea" child. Other code then darkens the screen with
 * SetFadeImageAlpha and toggles the loading text with ShowLoadingText and HideLoadingText. Those
 * calls read fields that Awake fills, so they must come after it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CommonSceneCanvas を管理する
/// </summary>
public class CommonSceneCanvasManager : SingletonMonoBehaviour<CommonSceneCanvasManager> {
    /// <summary>
    /// Static, so every instance shares one reference and the most recent Awake decides which image
    /// it points to.
    /// </summary>
    public static Image fadeImage;
    private GameObject area;
    private LoadingTextController loadingText;
    private DebugLogPanelController debugLogCtrl;

    ///
    /// Common function
    ///

    /// <summary>
    /// FadeImage の透明度を上げ下げする
    /// </summary>
    /// <param name="alpha">0.0f ~ 1.0f</param>
    public void SetFadeImageAlpha(float alpha) {
        // Out-of-range input is clamped rather than rejected, so 1.5f gives a fully opaque image
        // and -0.2f a fully transparent one.
        if(alpha < 0f) { alpha = 0f; }
        else if(alpha > 1f) { alpha =1f; }

        // Color is a struct, so it is copied, edited and written back; setting fadeImage.color.a
        // directly would not compile.
        Color color = fadeImage.color;
        color.a = alpha;
        fadeImage.color = color;
    }

    /// <summary>
    /// 通信中のテキストを表示する
    /// </summary>
    public void ShowLoadingText(string str) {
        loadingText.gameObject.SetActive(true);
        loadingText.Show(str);
    }

    /// <summary>
    /// 通信中のテキストを非表示
    /// </summary>
    public void HideLoadingText() {
        loadingText.gameObject.SetActive(false);
    }

    
    protected override void Awake() {
        base.Awake();
        DontDestroyOnLoad(this.gameObject);

        this.area = transform.FindChild("CanvasArea").gameObject;

        // fade
        GameObject fadeImageObject = this.area.transform.FindChild("FadeScene Image").gameObject;
        // The fade object is switched on but then set to alpha 0, so it starts present yet
        // invisible.
        fadeImageObject.SetActive(true);
        fadeImage = fadeImageObject.GetComponent<Image>();
        this.SetFadeImageAlpha(0f);

        // loading
        GameObject loadingTextObject = this.area.transform.FindChild("Loading Text").gameObject;
        loadingTextObject.SetActive(false);
        this.loadingText = loadingTextObject.GetComponent<LoadingTextController>();

        // simple debuglog
        GameObject simpleDebugLog = this.area.transform.FindChild("SimpleDebugLog Panel").gameObject;
        this.debugLogCtrl = simpleDebugLog.GetComponent<DebugLogPanelController>();
    }


}
