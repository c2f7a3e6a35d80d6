using UnityEngine;

/// <summary>
/// Menu screen controller: owns the menu's popup manager, as PlayScene does in play.
/// </summary>
public class MenuScene : MonoBehaviour
{
	private static MenuScene _instance;

	// PopupManager
	public PopupManager	m_pPopupManager;

	public static MenuScene instance
	{
		get {return _instance;}
	}

	void Start ()
	{
		if(_instance)
		{
			DestroyImmediate(this.gameObject);
		}
		else
		{
			_instance = this;
		}
	}

	///// PopupManager

	public void PopupDestory()
	{
		if(null != m_pPopupManager)	m_pPopupManager.SetPopupType(PopupManager.POPUPTYPE.NONE);
		else	Debug.LogError("m_pPopupManager : NULL");
	}

	private void PopupButton(PopupManager.POPUPTYPE eType)
	{
		if(null != m_pPopupManager)	m_pPopupManager.SetPopupType(eType);
		else	Debug.LogError("m_pPopupManager : NULL");
	}
}
