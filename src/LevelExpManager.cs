using UnityEngine;

/// <summary>
/// Holds the level label and progress bar that PlayerManager fills in from OnGUI.
/// </summary>
public class LevelExpManager : MonoBehaviour
{
    public UISprite m_sprBG;
    public UISprite m_sprBar;
    public UILabel m_ulbLevel;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
