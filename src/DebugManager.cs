/*
 * Runs a persistent debug overlay as a singleton. The first copy registers itself, is kept across
 * scene loads, and finds its log, speed, parameter and reboot panels by child name. Copies that
 * come in with later scenes remove themselves. The static Log forwards text to the log panel. The
 * button handlers flip the player's max-speed debug flag and reload the "Game" scene, or pass
 * parameter actions on to the parameter manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugManager : SingletonMonoBehaviour<DebugManager>
{
    /// <summary>
    /// A call made before the first Awake has run is dropped, because instance and logPanel are
    /// only assigned there.
    /// </summary>
    public static void Log(int index,string text){
        if (!isLoaded){
            return;
        }
        instance.logPanel.SetText(index,text);
    }

    public static bool logVisible = false;
    public static bool paramVisible;
    
    public static bool isLoaded = false;
    [System.NonSerialized]
    public DebugLogPanelController logPanel;
    [System.NonSerialized]
    public DebugParamManager paramManager;
    
    private GameObject areaObj;
    private GameObject logPanelObj;
    private GameObject paramPanelObj;
    private GameObject rebootPanelObj;
    
    public static Transform debugObjects3d; // 3D object をインスタンス化する際にここにparentしてください
    
    private Text maxText;
	
	public static void DeleteObjects3D(){
		if(debugObjects3d!=null){
			CommonFuncs.DestroyAllChilds(debugObjects3d.gameObject);
		}
	}
	
    protected override void Awake()
    {
        // isLoaded is static, so a copy that arrives with a newly loaded scene sees it already set
        // and destroys its whole GameObject, leaving the first copy in place.
        if (isLoaded)
        {
            Destroy(gameObject); // シーン遷移で破棄
            return;
        }
        
        base.Awake(); // instanceを付けるおまじない
        DontDestroyOnLoad(gameObject);
        isLoaded = true;
        
        // Each lookup needs a child with exactly this name, since FindChild returns null when none
        // is found and reading .gameObject from that null throws.
        areaObj = transform.FindChild("CanvasArea").gameObject;
        logPanelObj = areaObj.transform.FindChild("DebugLog Panel").gameObject;
        logPanel = logPanelObj.GetComponent<DebugLogPanelController>();
        
        var maxButton = areaObj.transform.FindChild("DebugMax Button").gameObject;
        maxText = maxButton.transform.FindChild("Text").GetComponent<Text>();
        
        paramPanelObj = areaObj.transform.FindChild("DebugParam Panel").gameObject;
        paramManager = paramPanelObj.GetComponent<DebugParamManager>();

        rebootPanelObj = areaObj.transform.FindChild("DebugPleaseReboot Panel").gameObject;
        // The reboot notice starts hidden and is only shown after a reset-all click.
        rebootPanelObj.SetActive(false);

        UpdateDebugSpeedMaxButton();
    }

    void Start()
    {
    }


	void LateUpdate () {
    }

    void UpdateDebugSpeedMaxButton(){
        if (PlayerController.DebugSpeedMax)
        {
            maxText.text = "MaxOn";
        }
        else
        {
            maxText.text = "MaxOff";
        }
    }

	public void OnDebugMaxSpeedButtonClicked(){
        PlayerController.DebugSpeedMax = !PlayerController.DebugSpeedMax;
		UpdateDebugSpeedMaxButton();
		// SceneFade.LoadLevel returns false and loads nothing while another fade is running, but
		// the flag above has already been flipped by then.
		SceneFade.LoadLevel("Game", 0.1f);
	}

	public void OnDebugParamButtonClicked(){
		paramManager.OnDebugParamButtonClicked();
	}

	public void OnDebugParamResetAllClicked(){
		paramManager.OnDebugParamResetAllButtonClicked();
		rebootPanelObj.SetActive(true);
	}
}
