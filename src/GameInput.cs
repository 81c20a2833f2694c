/*
 * Singleton that, on each frame, reduces the first touch to one phase, a current position, and the
 * start and end positions; in the editor the left mouse button takes the touch's place. Other code
 * reads this state through static properties. Update rewrites the state every frame, so reads
 * reflect the latest Update. Start computes the width of the side bands outside a 9:16 area, and
 * IsInScreen uses that width to reject taps in the bands. The "Fixed" properties rescale positions
 * to a reference width.
 */
using UnityEngine;

/// <summary>
/// タッチ入力を受け付けるシングルトン
/// </summary>
public class GameInput : SingletonMonoBehaviour<GameInput>  {

    /// <summary>
    /// 画像黒帯のサイズ
    /// </summary>
    public static float blackBandSize;

    /// <summary>
    /// マルチタッチ数
    /// </summary>
    private int touchCount;

    /// <summary>
    /// 指の状態
    /// </summary>
    public enum GameTouchPhase {
        None,
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }
    /// <summary>
    /// Written only by Update, so it holds this frame's state for the tracked finger.
    /// </summary>
    private GameTouchPhase phase;

    /// <summary>
    /// 指を離したとき、指に触れたときの座標
    /// </summary>
    private Vector2 touchedPosition;
    
    /// <summary>
    /// 前フレームの座標
    /// </summary>
    private Vector2 prePosition;
    
    /// <summary>
    /// 前フレームの指の番号
    /// </summary>
    private int preTouchFingerId;

    /// <summary>
    /// 触れ始めた座標
    /// </summary>
    private Vector2 beganPosition;

    /// <summary>
    /// 指を離した座標
    /// </summary>
    private Vector2 endPosition;
    

    ///
    /// クラス関数
    /// 

    public static bool IsInScreen() {
        // Only the horizontal coordinate is tested. On a 1440x1920 screen the band is 180, so x
        // from 180 to 1260 counts as inside.
        float x = Instance.touchedPosition.x;
        if(x < blackBandSize) { return false; }
        else if(x > Screen.width - blackBandSize) { return false; }
        return true;
    }

    ///
    /// プロパティアクセサ
    /// 

    public static int TouchCount {
        get { return Instance.touchCount; }
        private set { Instance.touchCount = value; }
    }
    public static GameTouchPhase Phase {
        get { return Instance.phase; }
        private set { Instance.phase = value; }
    }
    public static Vector2 TouchedPosition {
        get { return Instance.touchedPosition; }
        private set { Instance.touchedPosition = value; }
    }
    /// <summary>
    /// Unlike the other properties, the begin and end positions have public setters, so other code
    /// can overwrite them between frames.
    /// </summary>
    public static Vector2 BeganPosition {
        get { return Instance.beganPosition; }
        set { Instance.beganPosition = value; }
    }
    public static Vector2 EndPosition {
        get { return Instance.endPosition; }
        set { Instance.endPosition = value; }
    }
    public static Vector2 ConvertFixedSize(Vector2 position) {
        // Ratio of the real width to the reference width: with a reference of 720 on a 1440-wide
        // screen the ratio is 2, so (1000, 500) becomes (500, 250).
        float ratio = Screen.width / AppConfig.AspectScreenWidth;
        return position / ratio;
    }
    public static Vector2 TouchedPositionFixed {
        get { return GameInput.ConvertFixedSize(GameInput.TouchedPosition); }
    }
    public static Vector2 BeganPositionFixed {
        get { return GameInput.ConvertFixedSize(GameInput.BeganPosition); }
    }
    public static Vector2 EndPositionFixed {
        get { return GameInput.ConvertFixedSize(GameInput.EndPosition); }
    }
    public static bool IsNone() {
        return GameInput.Phase == GameTouchPhase.None;
    }
    public static bool IsBegan() {
        return GameInput.Phase == GameTouchPhase.Began;
    }
    public static bool IsMoved() {
        return GameInput.Phase == GameTouchPhase.Moved;
    }
    public static bool IsStationary() {
        return GameInput.Phase == GameTouchPhase.Stationary;
    }
    public static bool IsEnded() {
        return GameInput.Phase == GameTouchPhase.Ended;
    }
    public static bool IsCanceled() {
        return GameInput.Phase == GameTouchPhase.Canceled;
    }
    /// <summary>
    /// Ended and Canceled count as not touching, even though the finger was down earlier in that
    /// same frame sequence.
    /// </summary>
    public static bool IsTouching() {
        return GameInput.IsBegan() || GameInput.IsMoved() || GameInput.IsStationary();
    }
    /// <summary>
    /// Only Moved, Stationary and Ended measure the straight-line distance from the touch-down
    /// point to the current position; all other phases return 0.
    /// </summary>
    public static float TouchDistance() {
        float distance = 0f;
        switch(Instance.phase) {
            case GameTouchPhase.None:
                distance = 0f;
                break;
            case GameTouchPhase.Began:
                distance = 0f;
                break;
            case GameTouchPhase.Moved:
            case GameTouchPhase.Stationary:
            case GameTouchPhase.Ended:
                distance = Vector2.Distance(GameInput.BeganPosition, GameInput.TouchedPosition);
                break;
            case GameTouchPhase.Canceled:
                distance = 0f;
                break;
            default:
                break;
        }

        return distance;
    }

    /// <summary>
    /// スタート
    /// </summary>
    private void Start() {
        this.CalcSideBlackWidth();
    }

    /// <summary>
    /// サイドの黒板の幅を求める
    /// </summary>
    private void CalcSideBlackWidth() {
        // Width of a 9:16 area that fills the screen height. For 1080x1920, height16 is 120 and
        // width is 1080, so the band is 0; a screen narrower than 9:16 makes it negative.
        float height16 = Screen.height / 16f;
        float width = 9f * height16;
        GameInput.blackBandSize = (Screen.width - width) / 2f;
    }

    /// <summary>
    /// 毎フレームの更新処理
    /// </summary>
    private void Update() {
        // In the editor the mouse acts as a single finger. Stationary and Moved are told apart by
        // whether the cursor moved since the previous frame.
        if(Application.isEditor) {
            // 前フレームの座標を覚えておく
            prePosition = touchedPosition;

            // タッチした指の処理
            if (Input.GetMouseButtonDown(0)) {
                touchCount = 1;
                phase = GameTouchPhase.Began;
                touchedPosition = Input.mousePosition;
                beganPosition = Input.mousePosition;

            } else if (Input.GetMouseButton(0)) {
                touchCount = 1;
                touchedPosition = Input.mousePosition;
                // prePosition was saved at the start of this Update, so this compares against last
                // frame's position.
                if(touchedPosition == prePosition) {
                    phase = GameTouchPhase.Stationary;
                } else {
                    phase = GameTouchPhase.Moved;
                }
                
            } else if (Input.GetMouseButtonUp(0)) {
                touchCount = 1;
                phase = GameTouchPhase.Ended;
                touchedPosition = Input.mousePosition;
                endPosition = Input.mousePosition;

            } else {
                // With no button activity, the positions keep their last values; only the count
                // and phase are cleared.
                touchCount = 0;
                phase = GameTouchPhase.None;
            }
        } else {
            // 前フレームの座標を覚えておく
            prePosition = touchedPosition;
            
            // Only touch index 0 is tracked; extra fingers raise touchCount but never change the
            // phase or positions.
            touchCount = Input.touchCount;
            if(touchCount <= 0) {
                phase = GameTouchPhase.None;
            } else {
                Touch touch = Input.GetTouch(0);
                int fingerId = touch.fingerId;

                // フィンガー番号が前回と違えば、指をひとつもタッチしていないものとする
                if(fingerId != preTouchFingerId) {
                    phase = GameTouchPhase.None;
                }
                preTouchFingerId = fingerId;
                touchedPosition = touch.position;
                switch(touch.phase) {
                    case TouchPhase.Began:
                        // beganPosition is set only here, so TouchDistance always measures from
                        // where the current finger went down.
                        beganPosition = touch.position;
                        phase = GameTouchPhase.Began;
                        break;
                    case TouchPhase.Moved:
                        phase = GameTouchPhase.Moved;
                        break;
                    case TouchPhase.Stationary:
                        phase = GameTouchPhase.Stationary;
                        break;
                    case TouchPhase.Ended:
                        phase = GameTouchPhase.Ended;
                        // endPosition keeps this value until the next Ended phase.
                        endPosition = touch.position;
                        break;
                    case TouchPhase.Canceled:
                        phase = GameTouchPhase.Canceled;
                        break;
                    default:
                        phase = GameTouchPhase.None;
                        break;
                }
            }
        }
    }
}
