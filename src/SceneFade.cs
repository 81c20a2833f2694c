/*
 * Changes scene behind a fade through black, using a temporary object that destroys itself.
 * LoadLevel refuses while a fade instance exists. Otherwise it creates one that is kept across
 * loads and stores the target scene by name or by index. Each frame, Update runs the states in
 * order: Ready passes straight to FadeOut. FadeOut raises alpha and, at 1, shows loading text and
 * loads the scene. FadeIn hides the text and lowers alpha until it drops below 0, then clears the
 * static instance and destroys the object. Alpha is sent to CommonSceneCanvasManager every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/**
 * SceneFade.cs
 */
public class SceneFade : StatableMonoBehaviour
{
    public static SceneFade instance;

    const float DefaultFadeDuration = 0.5f; // 画面フェードの時間

	private enum Modes{ ReplaceScene };
	private enum ReplaceSceneModeStates{ Ready, FadeOut, FadeIn, Exit };

	private string levelName;	// name of scene
	private int level; // scene number
	private float alphaSpeed;	// alpha variation rate
	private float alpha;    // current alpha or black color

    private bool fadeInStateStarted;


	/* replace scene to specified scene
	 * levelName : scene name
	 * duration : end to end time
	 */
	public static bool LoadLevel(string levelName, float duration = SceneFade.DefaultFadeDuration)
	{
        // Only one fade runs at a time. instance is cleared only at the end of FadeIn, so a call
        // made before then returns false and does nothing.
        if (!IsFadeEnd())
        {
            return false;
        }
        instance = new GameObject("SceneFade").AddComponent<SceneFade>();
        // The object must survive the scene load made in FadeOut, or the fade-in half could not
        // run in the new scene.
        DontDestroyOnLoad(instance);
        
		// AddComponent has already run Awake, which cleared levelName and level, so these
		// assignments are not overwritten. Setting Mode also resets State to 0, which is Ready.
		instance.Mode = (int)Modes.ReplaceScene;
        instance.SetAlphaSpeedFromDuration(duration);
		instance.levelName = levelName;
        return true;
	}

	/* replace scene to specified scene
	 * level : scene number
	 * duration : end to end time
	 */
	public static bool LoadLevel(int level, float duration = SceneFade.DefaultFadeDuration)
	{
        if (!IsFadeEnd())
        {
            return false;
        }
        instance = new GameObject("SceneFade").AddComponent<SceneFade>();
        DontDestroyOnLoad(instance);
        
		instance.Mode = (int)Modes.ReplaceScene;
        instance.SetAlphaSpeedFromDuration(duration);	
		instance.level = level;
        return true;
	}
	
	public static bool IsFadeEnd(){
        return (instance == null);
	}

    void Awake()
    {
        // An empty levelName makes ReplaceStart load by index instead of by name.
        levelName = string.Empty;
		level = 0;
        alpha = 0;
        State = (int)ReplaceSceneModeStates.Ready;
    }

    void SetAlphaSpeedFromDuration(float duration)
    {
        // The duration is split between fading out and fading in. For 0.5 s, each half takes 0.25
        // s and alphaSpeed is 4 per second.
        this.alphaSpeed = 1f / (duration / 2); // move 1.0 within half time
    }

    void Update()
    {
		switch ((Modes)Mode)
        {
			case Modes.ReplaceScene:{
				UpdateReplaceSceneMode();
				break;
			}
		}
    }

    void UpdateReplaceSceneMode()
    {
        switch ((ReplaceSceneModeStates)State)
        {
            case ReplaceSceneModeStates.Ready:
            {
                    State = (int)ReplaceSceneModeStates.FadeOut;
                break;
            }

            case ReplaceSceneModeStates.FadeOut:{
                alpha += alphaSpeed * Time.deltaTime;
                if (alpha >= 1f) {
					CommonSceneCanvasManager.Instance.ShowLoadingText("Now Loading");
					ReplaceStart();
				
                    // This is cleared so the first FadeIn frame hides the loading text exactly
                    // once.
                    fadeInStateStarted = false;
                    State  = (int)ReplaceSceneModeStates.FadeIn;
				}

                UpdateFadeImageAlpha();
                break;
			}
				
		case ReplaceSceneModeStates.FadeIn:{
			if (fadeInStateStarted == false)
            {
                fadeInStateStarted = true;
                CommonSceneCanvasManager.Instance.HideLoadingText();            
            }
			alpha -= alphaSpeed * Time.deltaTime;
			// The test is strictly below 0, so the last alpha sent below is slightly negative.
			// Destroy then takes effect after this frame.
			if (alpha < 0) {
                State = (int)ReplaceSceneModeStates.Exit;
                instance = null;
				Destroy(gameObject);
			}

            UpdateFadeImageAlpha();

            break;
                
		}
		
		case ReplaceSceneModeStates.Exit:{
				Debug.Log("ReplaceScene::Exit");
				break;
		}
		default:
		{
			Debug.LogError(this + "Update switch default Error");
			break;
		}
		}
    }

    void UpdateFadeImageAlpha()
    {
        CommonSceneCanvasManager.Instance.SetFadeImageAlpha(alpha);
    }

	void ReplaceStart()
    {
		// A name takes priority. The int overload leaves levelName empty from Awake, so the stored
		// index is used.
		if (levelName != string.Empty) {
			SceneManager.LoadScene (levelName);
		} else {
			SceneManager.LoadScene (level);
		}
    }
}
