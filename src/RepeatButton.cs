/*
 * Detects press-and-hold. After OnPointerDown, Update adds up frame time, and IsOn turns true once
 * the time passes DelayTime. OnPointerUp clears the timer and the flag. Both handlers take no
 * event data, so they must be hooked up from outside.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RepeatButton : MonoBehaviour {
	[SerializeField]
	private float delayTime;
	public float DelayTime{
		get{
			return(delayTime);
		}
		set{
			delayTime = value; 
		}
	}
	
	private bool isOn;
	public bool IsOn{
		get{
			return(isOn);
		}
	}
	
	private bool pushStart;
	private float time;
	
	void Update(){
		if(pushStart)
        {
			time += Time.deltaTime;
			if (time>delayTime)
            {
                isOn = true;
            }
		}
	}
	
	public void OnPointerDown()
    {
        pushStart = true;
	}
	
	public void OnPointerUp()
    {
        time = 0;
        pushStart = false;
        isOn = false;
	}
}
