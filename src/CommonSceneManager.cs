/*
 * Persistent singleton that, on Awake, finds the object named "CommonSceneCanvas" and keeps its
 * canvas manager in a static field.
 */
using UnityEngine;

/// <summary>
/// Common シーンを管理する
/// </summary>
public class CommonSceneManager : SingletonMonoBehaviour<CommonSceneManager> {
    private static CommonSceneCanvasManager canvas;
    
    ///
    /// Mono function
    /// 

    protected override void Awake() {
        base.Awake();
        DontDestroyOnLoad(this.gameObject);
        GameObject commonSceneCanvas = GameObject.Find("CommonSceneCanvas");
        CommonSceneManager.canvas = commonSceneCanvas.GetComponent<CommonSceneCanvasManager>();
    }

}
