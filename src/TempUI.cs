using UnityEngine;
using System.Collections;

/// <summary>
/// 배치 모드 전환 버튼
/// </summary>
public class TempUI : MonoBehaviour {

	/// <summary>
	/// Holds the first instance, which DontDestroyOnLoad keeps across scene loads.
	/// </summary>
	private static TempUI _instance;
	public UISprite m_uspModeUI;

	/// <summary> 배치 모드 </summary>
	public enum DISPOSEMODE
	{
		ON = 0,
		OFF,
	}
	[HideInInspector]
	public DISPOSEMODE m_eMode = DISPOSEMODE.OFF;

	public static TempUI instance
	{
		get
		{
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
		//인스턴스 처리
		if(true == _instance)
		{
			DestroyImmediate(gameObject);
			return;
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			_instance = this;
		}
		this.StoreList();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary> 배치 모드로 전환 </summary>
	public void StoreDisposeMode()
	{
		// Sets ON unconditionally with the same effects as the OFF-to-ON branch of OnClick, so
		// repeated calls do no harm.
		m_eMode = DISPOSEMODE.ON;
		m_uspModeUI.spriteName = "bttn_layout_001";
		if(null != ItemManager.instance)
			ItemManager.instance.ItemsActive(false);
		if(null != AnimalManager.instance)
			AnimalManager.instance.SetAnimalUI(false);
	}

	/// <summary>
	/// Called when [click].
	/// </summary>
	void OnClick()
	{
		if(DISPOSEMODE.ON == m_eMode)
		{
			m_eMode = DISPOSEMODE.OFF;
			m_uspModeUI.spriteName = "bttn_rotation_001";
			// A pending placement is cancelled before items and animal UI are turned back on.
			if(null != AnimalManager.instance)
				AnimalManager.instance.DisposePopupMessage(ButtonClick.BUTTONTYPE.DISPOSECANCLE);
			if(null != ItemManager.instance)
				ItemManager.instance.ItemsActive(true);
			if(null != AnimalManager.instance)
				AnimalManager.instance.SetAnimalUI(true);
		}
		else if(DISPOSEMODE.OFF == m_eMode)
		{
			m_eMode = DISPOSEMODE.ON;
			m_uspModeUI.spriteName = "bttn_layout_001";
			if(null != ItemManager.instance)
				ItemManager.instance.ItemsActive(false);
			if(null != AnimalManager.instance)
				AnimalManager.instance.SetAnimalUI(false);
		}
	}

	/// <summary> 상점 목록 표시 </summary>
	void StoreList()
	{
		//MainGUI 가 아직 없으면 잠시 후 다시 확인
		if(null == MainGUI.instance)
		{
			// Polls every 0.1 seconds until MainGUI exists.
			StartCoroutine(DelayCheck(0.1f));
			return;
		}
		if(DISPOSEMODE.ON == m_eMode)
			MainGUI.instance.m_goStoreList.SetActive(true);
		else
			MainGUI.instance.m_goStoreList.SetActive(false);
	}

	IEnumerator DelayCheck(float delay)
	{
		yield return new WaitForSeconds(delay);
		this.StoreList();
	}
}
