/*
 * Shows or hides a panel of child Text components by sliding it 2000 units to the right, and
 * writes strings into those children by index. Awake records the starting local position and
 * applies the static visibility flag. That flag is copied from DebugManager.logVisible once, when
 * the class is first used, and is shared by every instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugLogPanelController : StatableMonoBehaviour {
    static bool isVisible = DebugManager.logVisible;

	private Vector3 startPosition;
	private List<Text> texts = new List<Text>();
	
    /// <summary>
    /// The index follows child order in the hierarchy, as collected in Awake, and an index outside
    /// that range throws.
    /// </summary>
    public void SetText(int index,string text){
		texts[index].text = text;
	}
    
    public void ChangeVisible(){
        if(isVisible){
            isVisible = false;
            HidePanel();
        }else{
            isVisible = true;
            ShowPanel();
        }
    }

    public void ShowPanel(){
        transform.localPosition = startPosition;
    }
    
	public void HidePanel(){
		var pos = startPosition;
        pos.x += 2000f; // panel幅をとりあえず適当に
        transform.localPosition = pos;
	}
	
    void Awake(){
        // textコンポーネントを格納しておく
		foreach (Transform child in transform)
        {
			texts.Add(child.GetComponent<Text>());
		}
        
		startPosition = transform.localPosition;
        
        if (isVisible)
        {
            ShowPanel();
        }
        else
        {
            HidePanel();
        }
    }

    void Update () {
	}

	public void OnDebugLogButtonClicked(){
        ChangeVisible();
	}
}
