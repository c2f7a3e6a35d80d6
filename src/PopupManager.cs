/*
 * Shows one popup at a time as a child of this single manager. SetPopupType resets the time scale
 * and destroys the current popup. It then loads the chosen prefab from Resources and anchors it to
 * UI_Root. The stage-open and farm-info popups also get their values filled in. NONE hides the
 * manager, and PLAYPAUSED freezes game time until the next popup change.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour 
{
	private static PopupManager _instance;
	
	private UISprite m_uspBG;
	
	public enum POPUPTYPE
	{
		NONE,
		OPTION,
		NOADMOB,
		COINCHECK,
		BONUSCOINGET,
		BUYCOINTYPE,
		OPENSTAGEPOPUP,
		PLAYINFOPOPUP,
		PLAYPAUSED,
		LEVELUPPOPUP,
		GROWTHPOPUP,
		ANIMALINFO,
		BANNERSPOPUP,
		FARMFULLPOPUP,
		FARMINFO
	};
	private POPUPTYPE m_ePopupType;
	
	public static PopupManager instance
	{
		get {return _instance;}
	}
	
	private GameObject m_goPopup;
	
	// Use this for initialization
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
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void SetPopupType(POPUPTYPE eType)
	{
		// The time scale is reset to 1 on every change, including NONE, so leaving the pause popup
		// always unfreezes time.
		Time.timeScale = 1.0f;
		
		// The current popup is destroyed before a new one loads, so at most one popup object is
		// kept.
		if(null != m_uspBG && null != m_uspBG.gameObject)
		{
			DestroyObject(m_uspBG.gameObject);
			m_uspBG = null;
		}
		
		m_ePopupType = eType;
		switch(m_ePopupType)
		{
		case POPUPTYPE.NONE:
			if(null != m_uspBG && null != m_uspBG.gameObject)
			{
				DestroyObject(m_uspBG.gameObject);
				m_uspBG = null;
			}
			
			// Hides the manager and its child popups; LoadPopup turns the manager back on when the
			// next popup loads.
			gameObject.SetActive(false);
			break;
		case POPUPTYPE.OPTION:
			m_uspBG = LoadPopup("Prefabs/PopupOptionBG").GetComponent<UISprite>();
			break;
		case POPUPTYPE.NOADMOB:
			m_uspBG = LoadPopup("Prefabs/PopupAdMobBG").GetComponent<UISprite>();
			break;
		case POPUPTYPE.COINCHECK:// PopupCoinCheck		
			m_uspBG = LoadPopup("Prefabs/PopupCoinCheckBG").GetComponent<UISprite>();
			break;	
		case POPUPTYPE.BONUSCOINGET:// PopupBonusCoinGet
			m_uspBG = LoadPopup("Prefabs/PopupCoinBonusBG").GetComponent<UISprite>();	
			break;		
		case POPUPTYPE.BUYCOINTYPE:// PopupBuyCoinType			
			m_uspBG = LoadPopup("Prefabs/PopupBuyCoinSelectBG").GetComponent<UISprite>();	
			break;				
		case POPUPTYPE.OPENSTAGEPOPUP:// PopupStageOpen	
			m_uspBG = LoadPopup("Prefabs/PopupStageOpenBG").GetComponent<UISprite>();	

			if(null != m_uspBG.GetComponentInChildren<PopupStageOpen>())
			{
				if(null != StageInfoManager.instance)
				{
					// Uses the stage stored by StageButton.OnClick; STAGE2 costs 2000 and STAGE3
					// costs 5000. These are the same numbers the stage buttons show. Other stages
					// keep the prefab's own labels.
					switch(StageInfoManager.instance.m_eOpenClickStageType)
					{
					case StageButton.BUTTONTYPE.STAGE2:
						m_uspBG.GetComponentInChildren<PopupStageOpen>().SetValue("GOOSE", 2000);
						break;
					case StageButton.BUTTONTYPE.STAGE3:
						m_uspBG.GetComponentInChildren<PopupStageOpen>().SetValue("OSTRICH", 5000);
						break;
					}
				}
				else
				{
					Debug.LogError("StageInfoManager.instance : Null");
				}
			}
			else
			{
				Debug.LogError("m_uspBG.GetComponentInChildren<PopupFarmInfo>() : Null");
			}
			
			break;					
		case POPUPTYPE.PLAYINFOPOPUP:// PopupPlayInfo				
			m_uspBG = LoadPopup("Prefabs/PopupPlayerInfoBG").GetComponent<UISprite>();	
			break;						
		case POPUPTYPE.PLAYPAUSED:// PopupPaused					
			m_uspBG = LoadPopup("Prefabs/PopupPausedBG").GetComponent<UISprite>();	
			// A time scale of 0 also stalls scaled-time waits such as WaitForSeconds until another
			// popup type restores it.
			Time.timeScale = 0.0f;
			break;					
		case POPUPTYPE.LEVELUPPOPUP:// PopupLevelUp	
			m_uspBG = LoadPopup("Prefabs/PopupLevelUpBG").GetComponent<UISprite>();	
			break;					
		case POPUPTYPE.GROWTHPOPUP:// PopupGrowth	
			m_uspBG = LoadPopup("Prefabs/PopupGrowthBG").GetComponent<UISprite>();	
			break;				
		case POPUPTYPE.ANIMALINFO:
			m_uspBG = LoadPopup("Prefabs/PopupAnimalInfoBG").GetComponent<UISprite>();	
			break;							
		case POPUPTYPE.BANNERSPOPUP:
			m_uspBG = LoadPopup("Prefabs/PopupBannersMoreGamesBG").GetComponent<UISprite>();	
			break;			
		case POPUPTYPE.FARMFULLPOPUP:
			m_uspBG = LoadPopup("Prefabs/PopupFramFullBG").GetComponent<UISprite>();	
			break;							
		case POPUPTYPE.FARMINFO:// PopupFarmInfo	
			m_uspBG = LoadPopup("Prefabs/PopupFarmInfoBG").GetComponent<UISprite>();	
			Debug.Log(m_uspBG.GetComponentInChildren<PopupFarmInfo>());
			if(null != m_uspBG.GetComponentInChildren<PopupFarmInfo>())
			{
				if(null != AnimalManager.instance)
				{
					// The current animal count and the farm limit are passed as strings, like the
					// "12/15" play-scene label.
					m_uspBG.GetComponentInChildren<PopupFarmInfo>().SetInfo(AnimalManager.instance.GetAnimalData().Count.ToString(),AnimalManager.instance.m_nLimitCount.ToString());
				}
				else
				{
					Debug.LogError("AnimalManager.instance : Null");
				}
			}
			else
			{
				Debug.LogError("m_uspBG.GetComponentInChildren<PopupFarmInfo>() : Null");
			}
			break;
		}
		
		if(null == m_uspBG && POPUPTYPE.NONE != m_ePopupType)
		{
			Debug.LogError("m_uspBG : Null");
		}
	}
	
	private GameObject LoadPopup(string sFileName)
	{
		// A popup is accepted only if its root has a UISprite and a UI_Root object exists;
		// otherwise the method returns null.
		GameObject go = Instantiate(Resources.Load(sFileName)) as GameObject;
		if(null != go.GetComponent<UISprite>())
		{
			if(null != GameObject.Find("UI_Root"))
			{
				gameObject.SetActive(true);
				
				GameObject root = GameObject.Find("UI_Root");
				
				// The popup is parented under the manager so that deactivating the manager for
				// NONE hides it. Its scale is reset to one, and its edges are anchored to UI_Root.
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UISprite>().SetAnchor(root, 1, -1, -1, 1);
			}
			else
			{
				Debug.Log("UI_Root : Null");
				return null;
			}
		}
		else
		{
			Debug.Log("LoadPopup go : Null");
			return null;
		}
		return go;
	}
}
