/*
 * Runs a farm play scene as a single instance. Start waits for MainCameraControl and then
 * UpgradeManager, polling every 0.1 s with coroutines. Once both exist, SetAnimalFanceInfo applies
 * the FARM upgrade level to fence visibility, the animal limit, the camera and the expansion icon.
 * It runs again after each farm purchase. Each frame, Update handles Escape, which pauses first
 * and quits when pressed again. Update also advances a coin timer. The shop and upgrade buttons
 * switch which panels and icons are shown.
 */
using UnityEngine;
using System.Collections;

public class PlayScene : MonoBehaviour 
{
	private static PlayScene _instance;
	
	public UISprite m_uspShopIcon;
	
 	// Shop
	public ShopList	m_pShop;
	// StageInfo
	public StageInfo 	m_pStageInfo;
	
	// PopupManager 
	public PopupManager	m_pPopupManager;
	
	// Upgrade
	public UpgradeWindow	m_pUpgrade;
	
	public GameObject[] m_goFence;
	
	public FarmExpansion m_pExpansionIcon;
	
	[HideInInspector]
	public int[] m_nLevelCreateLimit = new int[]{-1, 6, 15, 30, 50, 75, 100, 150, 200, 300};
	[HideInInspector]
	public int[] m_nFenceCountPrice = new int[]{1000, 2000, 4000, 8000, 12000, 24000, 48000, 99000};
	[HideInInspector]
	public bool m_bInitLoadCheck = false;
	[HideInInspector]
	public bool m_bPlayPaused = false;
	private float m_fPlayCoinTime = 0;
	
	public static PlayScene instance
	{
		get {return _instance;}
	}
	
	
	public SmoothFollow	m_pCamera;
	
	// Use this for initialization
	void Start () 
	{
		// A second copy destroys itself before InitPlayScene, so only the first instance
		// initialises; nothing in this class clears _instance.
		if(_instance)
		{
			DestroyImmediate(this.gameObject);
			return;
		}
		else
		{
			_instance = this;
		}
		
		InitPlayScene();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// The pause popup is found by the clone name Unity gives the instantiated prefab.
			// Escape while it is open quits the application instead of opening a second pause
			// popup.
			if (null == GameObject.Find("PopupPausedBG(Clone)"))
			{
				PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.PLAYPAUSED);
				// The flag stops the coin timer in Update; nothing in this class sets it back to
				// false.
				m_bPlayPaused = true;
			}
			else
			{
				Application.Quit();
			}
		}
		
		if(null != MainCameraControl.instance)
		{
			// While the camera control is in DISPOSE mode, the coin timer does not advance.
			if(MainCameraControl.CONTROLTYPE.DISPOSE == MainCameraControl.instance.m_eControlType)	return;
		}
		
		if(false == m_bPlayPaused) GetPlayTimeCoin();
	}
	
	private void GetPlayTimeCoin()
	{
		// deltaTime is scaled by Time.timeScale, so while the pause popup sets the scale to 0 the
		// timer gains nothing even before the flag check.
		m_fPlayCoinTime += Time.deltaTime;
		
		if(null == UpgradeManager.instance)	{	Debug.Log("UpgradeManager.instance : Null");	return;	}
		
		// Coin interval comes from the COINTIME upgrade; the timer resets to 0, dropping
		// any time beyond the interval.
		if(m_fPlayCoinTime >= UpgradeManager.instance.m_pCoinTime[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.COINTIME]].m_nValue)
		{
			m_fPlayCoinTime = 0;
			// At most one timed coin per frame; for example, with an interval of 10, a timer at
			// 10.3 gives one coin and restarts at 0.
			AnimalManager.instance.PlayTimeCoin();
		}
	}
	
	void OnGUI()
	{
		// Runs for every GUI event, so the label keeps up with the animal list; each reference is
		// checked, because the managers may not exist yet.
		if(null == AnimalManager.instance || null == m_pStageInfo ||	null == AnimalManager.instance.GetAnimalData())	return;
		
		// For example, 12 animals on a farm limited to 15 shows "12/15".
		m_pStageInfo.m_UlbAnimalCount.text = AnimalManager.instance.GetAnimalData().Count.ToString() + "/" + AnimalManager.instance.m_nLimitCount.ToString();
	}
	
	///// InitPlayScene
	private void InitPlayScene()
	{
		// MainCameraControl
		if(!MainCameraInstanceCheck())	return;
		
		// The camera mode is set before any upgrade data is read, so it applies even while
		// UpgradeManager is still being waited for.
		m_pStageInfo.SetCameraMode(MainCameraControl.CONTROLTYPE.CAMERA);
		
		UpgradeManagerInfo();
	}
	
	public void UpgradeManagerInfo()
	{
		// Retries every 0.1 s by re-entering this method, so SetAnimalFanceInfo runs once, on the
		// first try that finds UpgradeManager.
		if(null == UpgradeManager.instance)
		{
			StartCoroutine(UpgradeManagerCheck());
			return;
		}
		SetAnimalFanceInfo();
	}
	
	private IEnumerator UpgradeManagerCheck()
	{
		yield return new WaitForSeconds(0.1f);
		UpgradeManagerInfo();
	}
	
	/// <summary>
	/// Re-applies all FARM-dependent state in a fixed order: fence, animal limit, camera, then
	/// expansion icon. It runs at init, after BuyFarmExpansion and from SetExpansionIcon.
	/// </summary>
	private void SetAnimalFanceInfo()
	{
		if(null == UpgradeManager.instance)
		{
			Debug.LogError("UpgradeManager.instance : Null");
			return;
		}
		
		// FARM upgrade: levels 0-2 use fence 0, 3-4 fence 1, 5-6 fence 2, 7-8 fence 3;
		// other levels leave the fences unchanged.
		switch(UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM])
		{
		case 0:
		case 1:
		case 2:	SetFanceType(0);
			break;
		case 3:
		case 4:	SetFanceType(1);
			break;
		case 5:
		case 6:	SetFanceType(2);
			break;
		case 7:
		case 8:	SetFanceType(3);
			break;
		}
		
		SetAnimalLimitCount();
		
		InitCamera();
		
		// The expansion icon sells the next farm level at its fence price and hides past the last.
		int nFarm = UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM];
		// For example, FARM 3 shows the icon at price 8000, while FARM 8 equals the array length
		// of 8, so the icon is hidden.
		m_pExpansionIcon.gameObject.SetActive(nFarm < m_nFenceCountPrice.Length);
		if(nFarm < m_nFenceCountPrice.Length)	m_pExpansionIcon.SetExpanPrice(m_nFenceCountPrice[nFarm]);
	}
	
	private void SetAnimalLimitCount()
	{
		// On a missing or empty pasture table the method returns and the previous limit stays in
		// place.
		if(null == UpgradeManager.instance.m_pPasture)
		{
			Debug.LogError("UpgradeManager.instance.m_pPasture : Null");
			return;
		}
		
		if(0 == UpgradeManager.instance.m_pPasture.Length)
		{
			Debug.LogError("UpgradeManager.instance.m_pPasture.Length : 0");
			return;
		}
		
		// The limit is indexed by FARM level, so m_pPasture needs an entry for every level
		// reached.
		AnimalManager.instance.m_nLimitCount = (int)UpgradeManager.instance.m_pPasture[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_nValue;
	}
	
	private void SetFanceType(int nType)
	{
		// Every fence is switched off, then only index nType is switched on; an nType outside the
		// array leaves all fences hidden.
		for(int i=0; i < m_goFence.Length; i++)
		{
			m_goFence[i].SetActive(false);
			if(nType == i)
			{
				m_goFence[i].SetActive(true);
			}
		}
	}
	
	private IEnumerator StageInfoManagerInstanceCheck(float delay)
	{
		yield return new WaitForSeconds(delay);
		SetAnimalFanceInfo();
		
	}
	
	private bool MainCameraInstanceCheck()
	{
		if( null == MainCameraControl.instance )
		{
			StartCoroutine(MainCameraControlInstance(0.1f));
			return false;
		}
		return true;
	}
	
	private IEnumerator MainCameraControlInstance(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		InitPlayScene();
	}
	
	/// <summary>
	/// The shop panel and the shop icon are always in opposite states. Opening the shop rebuilds
	/// its scroll list on each call, and closing it returns before that.
	/// </summary>
	public void SetShopActive(bool bCheck)
	{
		m_pShop.gameObject.SetActive(bCheck);
		m_uspShopIcon.gameObject.SetActive(!bCheck);
		
		switch(bCheck)
		{
		case false:
			return;
		case true:
			if(bCheck)
			{
				m_pShop.CreateScroll();
			}
			break;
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
	
	public void SetExpansionIcon()
	{
		SetAnimalFanceInfo();
	}
	
	private IEnumerator PlayerManagerInstanceCheck(float delay)
	{
		yield return new WaitForSeconds(delay);
		SetExpansionIcon();
		
	}
	
	public void BuyFarmExpansion()
	{
		// The level is raised by one through UpgradeManager, then re-applied, so fence, limit,
		// camera and icon price follow the new level at once.
		UpgradeManager.instance.SetUpgrade(UpgradeManager.UPGRADETYPE.FARM, UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM] + 1);
		SetAnimalFanceInfo();
	}
	
	private void UpgradeButton()
	{
		Debug.Log("UpgradeButton()");
		
		// Returns if the upgrade window is already open, so a repeat press does nothing.
		if(m_pUpgrade.gameObject.active)	return;
		
		// Both the shop and its icon are hidden while upgrading; UpgradeXButton brings back only
		// the icon, so the shop stays closed.
		m_pShop.gameObject.SetActive(false);
		m_uspShopIcon.gameObject.SetActive(false);
		
		m_pUpgrade.gameObject.SetActive(true);
		
		m_pStageInfo.SetCameraMode(MainCameraControl.CONTROLTYPE.CAMERA);
		
	}
	
	public void PopupUpgradeButton()
	{
		UpgradeButton();
	}
	
	public void UpgradeXButton()
	
	{
		m_pUpgrade.gameObject.SetActive(false);
		m_uspShopIcon.gameObject.SetActive(true);
		
		m_pStageInfo.SetCameraMode(MainCameraControl.CONTROLTYPE.CAMERA);
	}
	
	public void InitCamera()
	{
		// Camera start position and distance follow the FARM level, so m_pFarmInfo needs an
		// entry for each level.
		m_pCamera.target.localPosition = UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vStartPos;
		m_pCamera.ChangeDistance(UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_fWantedDistance);
	}
}
