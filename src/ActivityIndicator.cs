/*
 * Wraps the platform's native activity spinner in a singleton component: Awake applies the
 * serialized Android style, then Show starts the spinner from a coroutine and Hide stops it.
 */
using UnityEngine;
using System.Collections;

public class ActivityIndicator : SingletonMonoBehaviour<ActivityIndicator>
{
	[SerializeField]
    private AndroidActivityIndicatorStyle _androidStyle;

    protected override void Awake()
	{
		base.Awake();
		
		Handheld.SetActivityIndicatorStyle(_androidStyle);
	}

    public void Show()
    {
		StartCoroutine(StartActivityIndicator());
    }
	
    IEnumerator StartActivityIndicator()
    {
        // インジケータ表示開始する Start to display the indicator
        Handheld.StartActivityIndicator();

        yield return new WaitForSeconds(0);
    }

    public void Hide()
    {
        Handheld.StopActivityIndicator();        
    }
}
