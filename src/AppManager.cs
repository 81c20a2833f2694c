/*
 * Bootstraps the app before the first scene loads: a static hook sets the frame pacing and
 * instantiates the AppManager prefab. That prefab's Awake then attaches the shared services and
 * loads CommonScene additively.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AppManager : SingletonMonoBehaviour<AppManager>
{
	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	static void Initialize()
	{
		SetupVSync();
		Instantiate(Resources.Load("Prefabs/Common/AppManager"));
	}

	private static void SetupVSync()
	{
		Application.targetFrameRate = 30;
		// Waiting two vertical blanks per frame gives 30 fps on a 60 Hz display, which matches
		// targetFrameRate.
		QualitySettings.vSyncCount = 2;
	}
	
	protected override void Awake()
	{
		// When CheckInstance reports false, nothing below runs, so the services are added only
		// once.
		if (CheckInstance() == false)
		{
			return;
		}
		
		DontDestroyOnLoad(this.gameObject);
		gameObject.name = "AppManager";

		gameObject.AddComponent<GameInput>();
		gameObject.AddComponent<SaveDataManager>();
		gameObject.AddComponent<RankingUtility>();
		gameObject.AddComponent<ActivityIndicator>();

		CommonFuncs.Instantiate("Prefabs/Common/GameSound", gameObject);
		CommonFuncs.Instantiate("Prefabs/Advertise/AdvertiseController", gameObject);

		// Additive loading keeps the current scene open alongside CommonScene.
		SceneManager.LoadScene("CommonScene", LoadSceneMode.Additive);
	}
	
	//==========================================.
	//■ ePause:一時停止.
	//==========================================.
	private void OnApplicationPause(bool pauseStatus){
		if(pauseStatus){
		}
	}
	
	//==========================================.
	//■ eQuit:終了.
	//==========================================.
	private void OnApplicationQuit(){
	}
}
