using UnityEngine;
using System.Collections;

/// <summary>
/// Splash screen that goes to the menu after 8 seconds or on the first mouse or touch press.
/// </summary>
public class CoverScene : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		StartCoroutine( NextScene() );
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A tap and the timer can both fire, loading the menu and logging the screen twice.
		if( Input.GetMouseButtonDown(0) )
		{
			Application.LoadLevel("MenuPage");
			GoogleAnalytics.instance.LogScreen("MenuPage");
		}
	}
	
	private IEnumerator NextScene()
	{		
		yield return new WaitForSeconds(8);
		
		Application.LoadLevel("MenuPage");
		GoogleAnalytics.instance.LogScreen("MenuPage");
	}
}
