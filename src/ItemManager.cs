/*
 * Runs two independent spawn cycles, one for dung and one for mushrooms, each a two-state timer.
 * It waits a random delay, loads the item from Resources under m_goThis at a random position, then
 * waits the item's delete time and removes it. ClickItem ends a cycle early by calling the
 * matching delete method, which also rolls the next delay. Timers advance only in frames where
 * Update is not blocked by dispose mode, pause, the shop or upgrade panel, or the coin purchase
 * popup.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour
{
	private static ItemManager _instance;
	public static ItemManager instance{
		get{
			return _instance;
		}		
	}
	
	public  GameObject	m_goThis;
	
	/// <summary>
	/// Level tables that supply each item's spawn delay range, delete time and the reward ClickItem
	/// grants.
	/// </summary>
	public ItemLevelInfo m_pMushroomInfo;
	public ItemLevelInfo m_pDungInfo;

	/// <summary>
	/// The DTime fields hold time accumulated in the current state; Start replaces the init and
	/// delete values set here.
	/// </summary>
	private float m_fDungDTime = 0;
	private float m_fDungInitTime = 7;
	private float m_fDungDeleteTime = 5;
	/// <summary>
	/// Both states begin at CREATEWAIT, the enum's zero value, so the first spawn waits one random
	/// delay.
	/// </summary>
	private ITEMSTATE m_eDungState;

	private float m_fMushroomDTime = 0;
	private float m_fMushroomInitTime = 8;
	private float m_fMushroomDeleteTime = 5;
	private ITEMSTATE m_eMushroomState;

	private ClickItem m_pDungItem = null;
	private ClickItem m_pMushRoomItem = null;
	
	public enum ITEMSTATE{
		CREATEWAIT,
		DELETEWAIT,
	};
	
	// Use this for initialization
	void Start ()
	{
		if(_instance)
			DestroyImmediate(gameObject);
		else
			_instance = this;

		// Rolls the first spawn delays; for example, with m_fInitMinTime 10 and m_fInitMaxTime 20,
		// the first item appears after a random 10 to 20 seconds of unblocked play.
		SetMeshroomTime ();
		SetDungTime ();

		m_fMushroomDeleteTime = m_pMushroomInfo.m_fDeleteTime;
		m_fDungDeleteTime = m_pDungInfo.m_fDeleteTime;
	}

	void SetMeshroomTime()
	{
		m_fMushroomInitTime = Random.Range (m_pMushroomInfo.m_fInitMinTime, m_pMushroomInfo.m_fInitMaxTime);
	}

	void SetDungTime()
	{
		m_fDungInitTime = Random.Range (m_pDungInfo.m_fInitMinTime, m_pDungInfo.m_fInitMaxTime);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Returning early skips the timer updates entirely, so blocked frames count toward neither
		// spawning nor despawning.
		if(null != MainCameraControl.instance && MainCameraControl.instance.m_eControlType == MainCameraControl.CONTROLTYPE.DISPOSE)
		{
			return;
		}

        // Pause
        if (PlayScene.instance != null && PlayScene.instance.m_bPlayPaused == true)
            return;

		if( PlayScene.instance != null )
		{
			if( PlayScene.instance.m_pShop.gameObject.active == true )
				return;

			if( PlayScene.instance.m_pUpgrade.gameObject.active == true )
				return;
		}

		// Unity names instantiated objects with a "(Clone)" suffix, so this looks for the spawned
		// popup, searching the scene by name every frame.
		if(GameObject.Find ("PopupBuyCoinSelectBG(Clone)") != null)
		{
			return;
		}

        DungUpdate();
        MushroomUpdate();
	}

    void DungUpdate()
    {
		
        // Time accumulates before the state check, so a spawn or delete happens on the first frame
        // where the total reaches the threshold.
        m_fDungDTime += Time.deltaTime;
        switch (m_eDungState)
        {
            case ITEMSTATE.CREATEWAIT:
                            if (m_fDungDTime >= m_fDungInitTime)
                            {
                                m_pDungItem = ((GameObject)Instantiate(Resources.Load("Item/Dung"))).GetComponent<ClickItem>();
                                m_pDungItem.m_goThis.name = "DungItem";
                                // Parenting first makes the local position below relative to
                                // m_goThis; the FARM level stored in m_anUpgrade picks which farm
                                // box row is used.
                                m_pDungItem.m_goThis.transform.parent = m_goThis.transform;
                                // Dung lands inside the current farm upgrade's box, with
                                // MINPOSITION as the low corner and MAXPOSITION as the high corner.
                                m_pDungItem.transform.localPosition = new Vector3(Random.Range (UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].x,UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].x)
                                    , 0
                                                                                 , Random.Range(UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].z, UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].z));
                                m_fDungDTime = 0;
                                m_eDungState = ITEMSTATE.DELETEWAIT;
								
								// A missing sound manager is only logged; the item stays spawned.
								if(null == Soundmanager.instance)
								{
									Debug.LogError("Soundmanager.instance : Null");
								}
								else
                                Soundmanager.instance.EffectSoundPlay(Soundmanager.EFFECTSOUND.CREATEITEM);
                            }
                            break;
            case ITEMSTATE.DELETEWAIT:
                            if (m_fDungDTime >= m_fDungDeleteTime)
                            {
                                DungItemDelete();
                            }
                            break;
        }
    }

    void MushroomUpdate()
    {
        m_fMushroomDTime += Time.deltaTime;
        switch (m_eMushroomState)
        {
            case ITEMSTATE.CREATEWAIT:
                            if (m_fMushroomDTime >= m_fMushroomInitTime)
                            {
                                m_pMushRoomItem = ((GameObject)Instantiate(Resources.Load("Item/Mushroom"))).GetComponent<ClickItem>();
                                m_pMushRoomItem.m_goThis.name = "MushRoomIte";
                                m_pMushRoomItem.m_goThis.transform.parent = m_goThis.transform;
                                // Mushrooms use AnimalManager's animal start area instead of the
                                // farm upgrade box, with y fixed at 0 under m_goThis.
                                m_pMushRoomItem.transform.localPosition = new Vector3(Random.Range(AnimalManager.instance.m_fInitAnimalPosXMin, AnimalManager.instance.m_fInitAnimalPosXMax), 0, Random.Range(AnimalManager.instance.m_fInitAnimalPosZMin, AnimalManager.instance.m_fInitAnimalPosZMax));
                                m_fMushroomDTime = 0;
                                m_eMushroomState = ITEMSTATE.DELETEWAIT;
								if(null == Soundmanager.instance)
								{
									Debug.LogError("Soundmanager.instance : Null");
								}
								else
                                Soundmanager.instance.EffectSoundPlay(Soundmanager.EFFECTSOUND.CREATEITEM);	
                            }
                            break;
            case ITEMSTATE.DELETEWAIT:
                            if (m_fMushroomDTime >= m_fMushroomDeleteTime)
                            {
                                MushroomItemDelete();
                            }
                            break;
        }
    }

    /// <summary>
    /// Used both by the timeout and by ClickItem. It destroys the current dung if there is one,
    /// rolls a new spawn delay and returns to CREATEWAIT, so calling it with no item present simply
    /// restarts the wait.
    /// </summary>
    public void DungItemDelete()
    {
        if (null != m_pDungItem)
            DestroyObject(m_pDungItem.m_goThis);

        SetDungTime();
        m_fDungDTime = 0;
        m_eDungState = ITEMSTATE.CREATEWAIT;
    }

    public void MushroomItemDelete()
    {
        if( null != m_pMushRoomItem)
            DestroyObject(m_pMushRoomItem.m_goThis);
        
        SetMeshroomTime();
        m_fMushroomDTime = 0;
        m_eMushroomState = ITEMSTATE.CREATEWAIT;
    }

	/// <summary>
	/// Shows or hides whichever items exist without touching the timers, which keep running while
	/// Update is not blocked.
	/// </summary>
	public void ItemsActive(bool bFlag)
	{
		if(m_pMushRoomItem != null )
		{
			m_pMushRoomItem.m_goThis.SetActive (bFlag);
		}

		if(m_pDungItem != null)
		{
			m_pDungItem.m_goThis.SetActive (bFlag);
		}
	}
}
