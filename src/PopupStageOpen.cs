using UnityEngine;

public class PopupStageOpen : MonoBehaviour 
{
	public UILabel m_uiTitle;
	public UILabel m_uiPrice;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Fills the stage-open popup with the animal name and coin price passed in by PopupManager.
	/// </summary>
	public void SetValue(string sTitle, int nPrice)
	{
		m_uiTitle.text = sTitle;
		m_uiPrice.text = nPrice.ToString();
	}
}
