/*
 * Keeps the farm's animals as a single Unity component: it builds AnimalInfo objects from prefabs
 * under m_goThis, either fresh or restored from saved data, appends bought animals, removes sold
 * ones and pays periodic coin income. m_lpAnimal is the list every method shares. It stays null
 * until one of the InitAnimal overloads runs, and both overloads do nothing once it exists, so
 * only the first call has any effect. Each animal gets a child model chosen by stage level (and,
 * for restored animals, by step and type), a random or saved placement, and a shadow scaled by
 * growth step. Name lookups rely on the names given here, which the info button copies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Only one instance is kept: Start registers the first one in the static _instance, and any later
/// copy destroys its own GameObject.
/// </summary>
public class AnimalManager : MonoBehaviour 
{	
//--------------------------Public Enum Val --------------------------------
	public enum ANIMALSTATE
	{
        START,  
		GROWING,
		GROWINGPREY,
		GROWINGLOVE,
		GROWINGGROWTH,
		PROCESSING,
        PROCESSINGWATER,
        PROCESSINGPREY,
        PROCESSINGSPAWN,        
		CURE,
		DIE,
	}
	/// <summary>
	/// The integer value of a step (STEP1 = 0 to STEP5 = 4) is used as an index into
	/// m_anGetPlayCoinValue and picks the shadow scale, so reordering these members changes both.
	/// </summary>
	public enum ANIMALSTEP
	{
		STEP1,
		STEP2,
		STEP3,
		STEP4,
		STEP5,
	}
	/// <summary>
	/// In stages 2 and 3, a STEP5 animal adds this integer value (TYPE1 = 0) to its coin-table
	/// index, so the order of these members matters.
	/// </summary>
	public enum ANIMALTYPE
	{
		TYPE1,
		TYPE2,
		TYPE3,
		TYPE4,
		TYPE5,
		TYPE6,
		TYPE7,
	}
//-------------------------Public Var --------------------------
	 static private AnimalManager _instance;

    /// <summary>
    /// Parent of every AnimalInfo object. GetSelectAnimalInfo(string) also looks up its children by
    /// position, which assumes child order matches the order of m_lpAnimal.
    /// </summary>
    public GameObject m_goThis;
	/// <summary>
	/// Null until an InitAnimal overload runs; AddAnimal, GetAnimalLimitCheck, SetAnimalUI and the
	/// name lookups index it without a null check.
	/// </summary>
	private List<AnimalInfo> m_lpAnimal;

    [HideInInspector]
	public int m_nBuyAnimalPrice = 0;
	/// <summary>
	/// Number of TYPE1 animals the parameterless InitAnimal creates.
	/// </summary>
	public int m_nCreateCount = 1;	
    public AnimalLevelInfo[] m_pAnimalData;
    [HideInInspector]
    public int m_nLimitCount = 30;    
    /// <summary>
    /// Whole days an animal may age before a restore marks it DIE; only strictly more days than
    /// this triggers the change.
    /// </summary>
    public int m_nLimitDay;
    /// <summary>
    /// Base income per animal. PlayTimeCoin indexes it by step, plus an offset for STEP5 that
    /// depends on stage and type.
    /// </summary>
    public int[] m_anGetPlayCoinValue;

    /// <summary>
    /// Local x/z bounds for the random placement in the parameterless InitAnimal; AddAnimal uses
    /// fixed bounds instead.
    /// </summary>
    public float m_fInitAnimalPosXMin;
    public float m_fInitAnimalPosXMax;
    public float m_fInitAnimalPosZMin;
    public float m_fInitAnimalPosZMax;

	/// <summary>
	/// Grows by one on every successful AddAnimal and is appended to the new animal's name.
	/// </summary>
	private int m_nAddCount;
    /// <summary>
    /// Working value shared by the creation methods. Each one overwrites it from the animal's step
    /// before scaling that animal's shadow.
    /// </summary>
    private float m_fShadowScale = 1.5f;  
//-----------------Static function --------------------------
    public static AnimalManager instance
    {
        get { return _instance; }

    }

//-------------------------------------Default function-------------------------------
	void Start()
	{
		// A second manager finding _instance already set removes itself, so only the first one to
		// run Start serves as AnimalManager.instance; code that reads instance before any Start
		// has run gets null.
		if(_instance)
		{
			DestroyImmediate(this.gameObject);
		}
		else
		{
			_instance = this;    
		}	
	}
//-------------------Public function-----------------
	public void InitAnimal()
	{
		// Every animal created by this overload is TYPE1.
		ANIMALTYPE animalType = ANIMALTYPE.TYPE1;

		// The guard makes this a one-time setup: once the list exists, later calls of either
		// overload return without change.
		if (null == m_lpAnimal)
		{
			m_lpAnimal = new List<AnimalInfo>();

			for (int i = 0; i < m_nCreateCount; ++i)
			{				
				// Each animal is a fresh copy of the Animal/AnimalInfo prefab, and its AnimalInfo
				// component is the entry stored in the list.
				m_lpAnimal.Add(((GameObject)GameObject.Instantiate(Resources.Load("Animal/AnimalInfo"))).GetComponent<AnimalInfo>());

				// An early return here or below leaves the list partly filled but non-null, so
				// this method will not run again.
				if (null == m_lpAnimal[i])
				{
					Debug.Log("m_pAnimalTest : Null");
					return;
				}
				// Names are "AnimalInfo0", "AnimalInfo1" and so on, matched later by
				// SellDeleteAnimal and AnimalInfoBuutonClick.
				m_lpAnimal[i].name = "AnimalInfo" + i;
				m_lpAnimal[i].transform.parent = m_goThis.transform;
                m_lpAnimal[i].transform.localPosition = new Vector3(0f,0f,0f);

                if(null != StageInfoManager.instance)
                {
                    // Stage levels 1 and 2 both load the Stage2/Step1 model, and level 3 loads
                    // Stage3/Step1. GetResourcesFilsName makes the same choice for STEP1 when
                    // restoring. Without a StageInfoManager no model is assigned here, and the
                    // null check below decides what happens next.
                    switch (StageInfoManager.instance.m_eStageLevelType)
                    {
                        case StageInfoManager.STAGELEVEL.STAGELEVEL1:
                            m_lpAnimal[i].m_goChild = (GameObject)GameObject.Instantiate(Resources.Load("Animal/Stage2/Step1"));
                            m_lpAnimal[i].SetAnimalType(animalType);
                            break;
                        case StageInfoManager.STAGELEVEL.STAGELEVEL2:
                            m_lpAnimal[i].m_goChild = (GameObject)GameObject.Instantiate(Resources.Load("Animal/Stage2/Step1"));
                            m_lpAnimal[i].SetAnimalType(animalType);
                            break;
                        case StageInfoManager.STAGELEVEL.STAGELEVEL3:
                            m_lpAnimal[i].m_goChild = (GameObject)GameObject.Instantiate(Resources.Load("Animal/Stage3/Step1"));
                            m_lpAnimal[i].SetAnimalType(animalType);
                            break;
                    }
                }
                if (null == m_lpAnimal[i].m_goChild)
                {
                    Debug.Log("m_pAnimalTest.m_goChild : Null");
                    return;
                }
                // The model object is named after the animal's current type, for example "TYPE1".
                m_lpAnimal[i].m_goChild.name = m_lpAnimal[i].GetNowType().ToString();
                m_lpAnimal[i].m_goChild.transform.parent = m_lpAnimal[i].transform;
				
                // Random.Range with float arguments includes both ends, so x and z fall anywhere
                // within the configured bounds. Only the y-axis rotation below is randomized.
                m_lpAnimal[i].m_goChild.transform.localPosition = new Vector3(UnityEngine.Random.Range(m_fInitAnimalPosXMin, m_fInitAnimalPosXMax),0f,UnityEngine.Random.Range(m_fInitAnimalPosZMin, m_fInitAnimalPosZMax)); ;
                

                float fRotation = UnityEngine.Random.Range(0f, 360f);
                m_lpAnimal[i].m_goChild.transform.localEulerAngles = new Vector3(0f, fRotation, 0f);
                // The creation time starts the age that a later restore compares against
                // m_nLimitDay.
                m_lpAnimal[i].m_dCreateDate = System.DateTime.Now;
                               
                // Each animal gets its own copy of EffectManager's shadow object, attached to the
                // model 0.1 above its origin.
                m_lpAnimal[i].m_goShadow = GameObject.Instantiate(EffectManager.instance.m_goObjectShadow) as GameObject;
                // Step sets shadow size: STEP1 1.5, STEP2 1.6, STEP3 1.8, STEP4 1.9, STEP5 2.0.
                // For example, a STEP3 animal gets a shadow scaled to (1.8, 1.8, 1.8).
                switch (m_lpAnimal[i].m_eNowStep)
                {
                    case ANIMALSTEP.STEP1:
                        m_fShadowScale = 1.5f;
                        break;
                    case ANIMALSTEP.STEP2:
                         m_fShadowScale = 1.6f;
                        break;
                    case ANIMALSTEP.STEP3:
                         m_fShadowScale = 1.8f;
                        break;
                    case ANIMALSTEP.STEP4:
                         m_fShadowScale = 1.9f;
                        break;
                    case ANIMALSTEP.STEP5:
                         m_fShadowScale = 2.0f;
                        break;
                }
                m_lpAnimal[i].m_goShadow.transform.parent = m_lpAnimal[i].m_goChild.transform;
                m_lpAnimal[i].m_goShadow.transform.localPosition = new Vector3(0f, 0.1f, 0f);
                m_lpAnimal[i].m_goShadow.transform.localScale = Vector3.one * m_fShadowScale;
				
			}
		}
	}

    /// <summary>
    /// Rebuilds animals from saved records, one AnimalInfo per entry in lpData, restoring step,
    /// type, states, animation types, placement and creation date. It runs only when the list does
    /// not exist yet.
    /// </summary>
    public void InitAnimal(List<AnimalInfoData> lpData)
    {
        if (null == m_lpAnimal)
        {
            m_lpAnimal = new List<AnimalInfo>();

            for (int i = 0; i < lpData.Count; ++i)
            {
                m_lpAnimal.Add(((GameObject)GameObject.Instantiate(Resources.Load("Animal/AnimalInfo"))).GetComponent<AnimalInfo>());

                if (null == m_lpAnimal[i])
                {
                    return;
                }
                m_lpAnimal[i].name = "AnimalInfo" + i;
                m_lpAnimal[i].transform.parent = m_goThis.transform;
                m_lpAnimal[i].transform.localPosition = new Vector3(0f, 0f, 0f);
                // The model prefab comes from stage level plus the saved step and type, so a grown
                // animal comes back with its grown model and not with Step1.
                m_lpAnimal[i].m_goChild = (GameObject)GameObject.Instantiate(Resources.Load(GetResourcesFilsName(lpData[i])));
                // The saved enums are copied before the model null check, so they are already set
                // on an entry that is then abandoned by the early return.
                m_lpAnimal[i].m_eNowStep = lpData[i].m_eNowStep;
                m_lpAnimal[i].m_eNowType = lpData[i].m_eNowType;
                m_lpAnimal[i].m_eNowState = lpData[i].m_eNowState;
                m_lpAnimal[i].m_eCureState = lpData[i].m_eCureState;
                m_lpAnimal[i].m_eOldState = lpData[i].m_eOldState;
                m_lpAnimal[i].m_eOldAniType = lpData[i].m_eOldAniType;
                m_lpAnimal[i].m_eNowAniType = lpData[i].m_eNowAniType;

                if (null == m_lpAnimal[i].m_goChild)
                {
                    Debug.Log("m_pAnimalTest.m_goChild : Null");
                    return;
                }
                m_lpAnimal[i].m_goChild.name = m_lpAnimal[i].GetNowType().ToString();
                m_lpAnimal[i].m_goChild.transform.parent = m_lpAnimal[i].transform;
                // Saved position and rotation are applied as local values under the AnimalInfo
                // object, which itself sits at the origin of m_goThis.
                m_lpAnimal[i].m_goChild.transform.localPosition = lpData[i].m_vPosition;                
                m_lpAnimal[i].m_goChild.transform.localEulerAngles = lpData[i].m_vRotation;
                m_lpAnimal[i].m_dCreateDate = lpData[i].m_dCreateDate;

                // TimeSpan.Days counts whole days and drops the rest. With a limit of 7, an animal
                // saved 7 days and 23 hours ago stays alive, while one saved 8 days ago is set to
                // DIE.
                if((System.DateTime.Now - m_lpAnimal[i].m_dCreateDate).Days > AnimalManager.instance.m_nLimitDay)
                {
                    m_lpAnimal[i].SetState(AnimalManager.ANIMALSTATE.DIE);
                }

                m_lpAnimal[i].m_goShadow = GameObject.Instantiate(EffectManager.instance.m_goObjectShadow) as GameObject;
                switch (m_lpAnimal[i].m_eNowStep)
                {
                    case ANIMALSTEP.STEP1:
                        m_fShadowScale = 1.5f;
                        break;
                    case ANIMALSTEP.STEP2:
                        m_fShadowScale = 1.6f;
                        break;
                    case ANIMALSTEP.STEP3:
                        m_fShadowScale = 1.8f;
                        break;
                    case ANIMALSTEP.STEP4:
                        m_fShadowScale = 1.9f;
                        break;
                    case ANIMALSTEP.STEP5:
                        m_fShadowScale = 2.0f;
                        break;
                }
                m_lpAnimal[i].m_goShadow.transform.parent = m_lpAnimal[i].m_goChild.transform;
                m_lpAnimal[i].m_goShadow.transform.localPosition = new Vector3(0f, 0.1f, 0f);
                m_lpAnimal[i].m_goShadow.transform.localScale = Vector3.one * m_fShadowScale;
            }
        }
    }
    
    void Update()
	{
		
	}
	/// <summary>
	/// Returns the live list itself, so changes made by a caller show up here.
	/// </summary>
	public List<AnimalInfo> GetAnimalData()
	{
		return m_lpAnimal;
	}

    /// <summary>
    /// True once the count reaches the cap; with the default 30, a farm of 30 animals returns true.
    /// </summary>
    public bool GetAnimalLimitCheck()
    {
        if (m_lpAnimal.Count >= m_nLimitCount)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Adds one bought animal of the given type at the end of the list and puts the new animal into
    /// dispose mode with its info button.
    /// </summary>
    public void AddAnimal(ANIMALTYPE eCreateType )
	{
        // A full farm shows the farm-full popup and returns before any points are spent.
        if (m_lpAnimal.Count >= m_nLimitCount)
        {
            PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.FARMFULLPOPUP);
            
            return;
        }
        // The purchase price is charged as a negative point change.
        PlayerManager.instance.SetPoint(-m_nBuyAnimalPrice);
            
			// The new animal's index equals the old count, so it is always the last entry, which
			// AddLastAnimalMove and AddLastNaimalInfo rely on.
			int idx = m_lpAnimal.Count;

			m_lpAnimal.Add(((GameObject)GameObject.Instantiate(Resources.Load("Animal/AnimalInfo"))).GetComponent<AnimalInfo>());

			if (null == m_lpAnimal[idx])
			{
				Debug.Log("m_pAnimalTest : Null");
				return;
			}
			++m_nAddCount;
			// String concatenation joins the two numbers directly: index 3 with add count 2 gives
			// "AnimalInfo32Add". The info button created below copies this name.
			m_lpAnimal[idx].name = "AnimalInfo" + idx + m_nAddCount+"Add";
			m_lpAnimal[idx].transform.parent = m_goThis.transform;
            m_lpAnimal[idx].transform.localPosition = new Vector3(0f, 0f, 0f);
            if (null != StageInfoManager.instance)
            {
                // The model is chosen by stage level as in the parameterless InitAnimal, but the
                // type comes from the caller.
                switch (StageInfoManager.instance.m_eStageLevelType)
                {
                    case StageInfoManager.STAGELEVEL.STAGELEVEL1:
                        m_lpAnimal[idx].m_goChild = (GameObject)GameObject.Instantiate(Resources.Load("Animal/Stage2/Step1"));
                       
                        m_lpAnimal[idx].SetAnimalType(eCreateType);
                        break;
                    case StageInfoManager.STAGELEVEL.STAGELEVEL2:
                        m_lpAnimal[idx].m_goChild = (GameObject)GameObject.Instantiate(Resources.Load("Animal/Stage2/Step1"));
                       
                        m_lpAnimal[idx].SetAnimalType(eCreateType);
                        break;
                    case StageInfoManager.STAGELEVEL.STAGELEVEL3:
                        m_lpAnimal[idx].m_goChild = (GameObject)GameObject.Instantiate(Resources.Load("Animal/Stage3/Step1"));
                       
                        m_lpAnimal[idx].SetAnimalType(eCreateType);
                        break;
                }
            }
            if (null == m_lpAnimal[idx].m_goChild)
			{
				Debug.Log("m_pAnimalTest.m_goChild : Null");
				return;
			}
            m_lpAnimal[idx].m_goChild.name = m_lpAnimal[idx].GetNowType().ToString();
            m_lpAnimal[idx].m_goChild.transform.parent = m_lpAnimal[idx].transform;
            // Random.Range returns a value between the two bounds even when the first is larger,
            // so x falls in -7 to 0 and z in 15 to 22, fixed values not tied to the configured
            // bounds.
            m_lpAnimal[idx].m_goChild.transform.localPosition = new Vector3(UnityEngine.Random.Range(0f, -7f), 0f, UnityEngine.Random.Range(15f, 22f));
            
			float fRotation = UnityEngine.Random.Range(0f, 360f);

            // The placement effect follows the model as its child and is destroyed after 3
            // seconds.
            GameObject effect = GameObject.Instantiate(EffectManager.instance.GetEffectType(EffectManager.EFFECTTYPE.ANIMALARRAGEMENT)) as GameObject; 
            effect.transform.parent = m_lpAnimal[idx].m_goChild.transform;
            effect.transform.localPosition = new Vector3(0f,0.1f,0f);
            Destroy(effect, 3f);


			m_lpAnimal[idx].m_goChild.transform.localEulerAngles = new Vector3(0f, fRotation, 0f);
            // The new animal starts in the MADE dispose state, and the dispose UI set up below
            // lets it be placed or undone.
            m_lpAnimal[idx].m_eDisposeState = AnimalInfo.DISPOSESTATE.MADE;
            m_lpAnimal[idx].m_dCreateDate = DateTime.Now;

            switch (m_lpAnimal[idx].m_eNowStep)
            {
                case ANIMALSTEP.STEP1:
                    m_fShadowScale = 1.5f;
                    break;
                case ANIMALSTEP.STEP2:
                    m_fShadowScale = 1.6f;
                    break;
                case ANIMALSTEP.STEP3:
                    m_fShadowScale = 1.8f;
                    break;
                case ANIMALSTEP.STEP4:
                    m_fShadowScale = 1.9f;
                    break;
                case ANIMALSTEP.STEP5:
                    m_fShadowScale = 2.0f;
                    break;
            }
            m_lpAnimal[idx].m_goShadow = GameObject.Instantiate(EffectManager.instance.m_goObjectShadow) as GameObject;
            m_lpAnimal[idx].m_goShadow.transform.parent = m_lpAnimal[idx].m_goChild.transform;
            m_lpAnimal[idx].m_goShadow.transform.localPosition = new Vector3(0f, 0.1f, 0f);
            m_lpAnimal[idx].m_goShadow.transform.localScale = Vector3.one * m_fShadowScale;

            // The animal's dispose UI is created first; only then is the optional TempUI switched
            // into its dispose mode.
            m_lpAnimal[idx].InitObjectDisposeUI();

            if (null != TempUI.instance)
            {
                TempUI.instance.StoreDisposeMode();
            }

            // The info button gets the animal's name so that a click can be routed back through
            // AnimalInfoBuutonClick. It starts hidden.
            GameObject infoButton = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalInfoButton"));
            infoButton.name = m_lpAnimal[idx].name;
            m_lpAnimal[idx].m_pInfoIcon = infoButton.GetComponent<DisposeUI>();
            m_lpAnimal[idx].m_pInfoIcon.gameObject.SetActive(false);
	}
	/// <summary>
	/// Sells the first animal whose name equals sName: adds nCoin points, plays the sell effect,
	/// destroys the animal's UI, info icon and object, and drops it from the list.
	/// </summary>
	public void SellDeleteAnimal(string sName, int nCoin)
	{
		for(int i = 0; i < m_lpAnimal.Count; ++i)
		{
			if (sName == m_lpAnimal[i].name)
			{
				Debug.Log("Delete");
                if (null != PlayerManager.instance)
                {
                    PlayerManager.instance.SetPoint(nCoin);
                }
                else
                {
                    Debug.Log("PlayerManager.instance : Null");
                }
                GameObject effect = GameObject.Instantiate(EffectManager.instance.GetEffectType(EffectManager.EFFECTTYPE.ANIMALSELL)) as GameObject; 
                // The effect has no parent, so the local position set here is a world position:
                // the model's world position raised by 0.1 on y in the next line.
                effect.transform.localPosition = GetSelectAnimalInfo(i).m_goChild.transform.position;
                effect.transform.localPosition = new Vector3(effect.transform.localPosition.x, effect.transform.localPosition.y + 0.1f, effect.transform.localPosition.z);
                Destroy(effect, 3f);

                GetSelectAnimalInfo(i).DeleteAnimalUI();
                Destroy(GetSelectAnimalInfo(i).m_pInfoIcon.gameObject);
				// Unity's Destroy takes effect later, after the current frame's update, so the
				// reference is still usable for the removal from the list that follows.
				Destroy(GetSelectAnimalInfo(i).gameObject);
				m_lpAnimal.Remove(GetSelectAnimalInfo(i));
				// The loop stops after the first match because the list was just changed, so at
				// most one animal is sold per call.
				break;
			}
		}
	}
	/// <summary>
	/// Moves the model of the last-added animal to world position v. An empty list throws.
	/// </summary>
	public void AddLastAnimalMove(Vector3 v)
	{
		int idx = m_lpAnimal.Count - 1;
		m_lpAnimal[idx].m_goChild.transform.position = v;
	}
	/// <summary>
	/// Returns the last entry, which is the animal AddAnimal most recently appended.
	/// </summary>
	public AnimalInfo AddLastNaimalInfo()
	{
		int idx = m_lpAnimal.Count - 1;
		
		return m_lpAnimal[idx];
	}	

	/// <summary>
	/// A null entry is only logged and then returned anyway; an index outside the list throws.
	/// </summary>
	public AnimalInfo GetSelectAnimalInfo(int nIndex)
	{
		if (m_lpAnimal[nIndex] == null)
		{
			Debug.Log("m_lpAnimal[nIndex] : Null");
		}
		return m_lpAnimal[nIndex];
	}
	/// <summary>
	/// Finds the child of m_goThis with the given name and returns the list entry at that child's
	/// position. If no child matches, idx stays 0 and the first animal is returned.
	/// </summary>
	public AnimalInfo GetSelectAnimalInfo(string sName)
	{
		int idx = 0;
		for (int i = 0; i < m_goThis.transform.childCount; ++i)
		{
			if (sName == m_goThis.transform.GetChild(i).name)
			{	
				idx = i;
				break;
			}
		}
		return m_lpAnimal[idx];
	}

    /// <summary>
    /// True when at least one animal currently holds a dispose UI. A null or empty list gives
    /// false.
    /// </summary>
    public bool GetDisposeModeCheck()
    {
        if (null != m_lpAnimal && 0 < m_lpAnimal.Count)
        {
            for (int i = 0; i < m_lpAnimal.Count; ++i)
            {
                if (null != m_lpAnimal[i].m_pDisposeUI)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Sends the button result to the first animal that has a dispose UI. If DeleteDisposeUI
    /// returns true, the list's last entry is torn down and removed; that is where AddAnimal
    /// appends the animal it gives a dispose UI.
    /// </summary>
    public void DisposePopupMessage(ButtonClick.BUTTONTYPE eType )
    {

        if (null != m_lpAnimal && 0 < m_lpAnimal.Count)
        {
            for (int i = 0; i < m_lpAnimal.Count; ++i)
            {
                if (null != m_lpAnimal[i].m_pDisposeUI)
                {
                    if (m_lpAnimal[i].DeleteDisposeUI(eType))
                    {
                        GetSelectAnimalInfo(m_lpAnimal.Count - 1).DeleteAnimalUI();
                        Destroy(GetSelectAnimalInfo(m_lpAnimal.Count - 1).m_pInfoIcon.gameObject);
                        Destroy(GetSelectAnimalInfo(m_lpAnimal.Count - 1).gameObject);
                        m_lpAnimal.Remove(GetSelectAnimalInfo(m_lpAnimal.Count - 1));
                    }
                    // Only the first animal with a dispose UI is handled; the loop ends whether or
                    // not a deletion happened.
                    break;

                }
            }
        }
    }

    /// <summary>
    /// Passes the button result to the first animal showing a popup and ignores any others.
    /// </summary>
    public void AnimalPopupDelete(ButtonClick.BUTTONTYPE eType)
    {
        if (null != m_lpAnimal && 0 < m_lpAnimal.Count)
        {
            for (int i = 0; i < m_lpAnimal.Count; ++i)
            {
                if (null != m_lpAnimal[i].m_pAnimalPopupUI)
                {
                    m_lpAnimal[i].DeleteAnimalPopupUI(eType);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// True if any animal's model carries a Dispose component whose GetIsDispose reports true.
    /// Animals with no model or no component are skipped.
    /// </summary>
    public bool CheckDisposeisDispose()
    {
        if (null != m_lpAnimal && 0 < m_lpAnimal.Count)
        {
            for (int i = 0; i < m_lpAnimal.Count; ++i)
            {
                if (null != m_lpAnimal[i].m_goChild)
                {
                    if (null != m_lpAnimal[i].m_goChild.GetComponent<Dispose>())
                    {
                        if (m_lpAnimal[i].m_goChild.GetComponent<Dispose>().GetIsDispose())
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Shows or hides the UI of every non-null animal; the list itself must already exist.
    /// </summary>
    public void SetAnimalUI( bool bFlag )
    {
        for (int i = 0; i < m_lpAnimal.Count; ++i)
        {
            if (null != m_lpAnimal[i])
            {
                m_lpAnimal[i].SetAnimalUI(bFlag);
            }
        }
    }

    /// <summary>
    /// Chooses the model prefab path for a saved animal from stage level, step and type. Any case
    /// not listed, including a missing StageInfoManager, falls back to "Animal/Stage1/Step1".
    /// </summary>
    private string GetResourcesFilsName( AnimalInfoData pData )
    {
        string path = "Animal/Stage1/Step1";

        if( null != StageInfoManager.instance )
        {
            if (StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL1)
            {
                // At stage level 1, STEP1 uses the Stage2 model, the same one that creation loads
                // for level 1.
                if( pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP1 )
                {
                    path = "Animal/Stage2/Step1";
                }
                else if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP2)
                {
                    path = "Animal/Stage1/Step2";
                }
                else if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP3)
                {
                    path = "Animal/Stage1/Step3";
                }
                else if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP4)
                {                    
                    // Stage 1 STEP4 groups types: TYPE1 gives Step4_1, TYPE2 and TYPE3 give
                    // Step4_2, and TYPE4 and TYPE5 give Step4_3. Other types keep the default
                    // path.
                    if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE1)
                    {
                        path = "Animal/Stage1/Step4_1";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE2 || pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE3)
                    {
                        path = "Animal/Stage1/Step4_2";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE4 || pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE5)
                    {
                        path = "Animal/Stage1/Step4_3";
                    }
                }
                else if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP5)
                {                    
                    if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE1)
                    {
                        path = "Animal/Stage1/Step5_1";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE2)
                    {
                        path = "Animal/Stage1/Step5_2";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE3)
                    {
                        path = "Animal/Stage1/Step5_3";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE4)
                    {
                        path = "Animal/Stage1/Step5_4";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE5)
                    {
                        path = "Animal/Stage1/Step5_5";
                    }
                }
            }
            else if (StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL2)
            {
                if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP1)
                {
                    path = "Animal/Stage2/Step1";
                }
                else if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP2)
                {
                    path = "Animal/Stage2/Step2";
                }
                else if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP3)
                {
                    path = "Animal/Stage2/Step3";
                }
                else if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP4)
                {
                    // For example, stage level 2 with STEP4 and TYPE3 returns
                    // "Animal/Stage2/Step4_3", the same path as TYPE4.
                    if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE1)
                    {
                        path = "Animal/Stage2/Step4_1";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE2)
                    {
                        path = "Animal/Stage2/Step4_2";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE3 || pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE4)
                    {
                        path = "Animal/Stage2/Step4_3";
                    }
                }
                else if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP5)
                {
                    if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE1)
                    {
                        path = "Animal/Stage2/Step5_1";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE2)
                    {
                        path = "Animal/Stage2/Step5_2";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE3)
                    {
                        path = "Animal/Stage2/Step5_3";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE4)
                    {
                        path = "Animal/Stage2/Step5_4";
                    }
                }
            }
            else if (StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL3)
            {
                if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP1)
                {
                    path = "Animal/Stage3/Step1";
                }
                else if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP2)
                {
                    path = "Animal/Stage3/Step2";
                }
                else if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP3)
                {
                    // From STEP3 onward, stage level 3 only has models for TYPE1 and TYPE2; any
                    // other type gets the default path.
                    if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE1)
                    {
                        path = "Animal/Stage3/Step3_1";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE2)
                    {
                        path = "Animal/Stage3/Step3_2";
                    }
                }
                else if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP4)
                {
                    if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE1)
                    {
                        path = "Animal/Stage3/Step4_1";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE2)
                    {
                        path = "Animal/Stage3/Step4_2";
                    }
                }
                else if (pData.m_eNowStep == AnimalManager.ANIMALSTEP.STEP5)
                {
                    if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE1)
                    {
                        path = "Animal/Stage3/Step5_1";
                    }
                    else if (pData.m_eNowType == AnimalManager.ANIMALTYPE.TYPE2)
                    {
                        path = "Animal/Stage3/Step5_2";
                    }
                }
            }
            
        }

        return path;

    }

    void OnGUI()
    {
    }
    /// <summary>
    /// Pays each animal that is neither CURE nor DIE its coin income: a base value from
    /// m_anGetPlayCoinValue times the coin multiplier for the current COINMULTIPLY upgrade level.
    /// Each animal's amount is added to the player separately.
    /// </summary>
    public void PlayTimeCoin()
    {
        // Declared once, outside the loop, so it keeps its value between animals. Every case below
        // assigns it for stage levels 1 to 3.
        int getPlayCoin = 0;
        if (null != m_lpAnimal && 0 < m_lpAnimal.Count)
        {
            for (int i = 0; i < m_lpAnimal.Count; ++i)
            {
                if ((m_lpAnimal[i].m_eNowState != AnimalManager.ANIMALSTATE.CURE) && (m_lpAnimal[i].m_eNowState != AnimalManager.ANIMALSTATE.DIE))
                {
                    if (StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL1)
                    {
                        switch (m_lpAnimal[i].m_eNowStep)
                        {
                            // STEP1 to STEP4 read table indexes 0 to 3. For example, a base of 10
                            // with a multiplier value of 3 pays 30; the cast to int drops any
                            // fraction.
                            case ANIMALSTEP.STEP1:
                            case ANIMALSTEP.STEP2:
                            case ANIMALSTEP.STEP3:
                            case ANIMALSTEP.STEP4:
                                getPlayCoin = (int)((float)m_anGetPlayCoinValue[(int)m_lpAnimal[i].m_eNowStep] * UpgradeManager.instance.m_pCoinMultiply[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.COINMULTIPLY]].m_nValue);
                                break;
                            case ANIMALSTEP.STEP5:
                                // At stage level 1, a STEP5 animal reads index 4 for TYPE1, 5 for
                                // TYPE2 to TYPE4, and 6 for TYPE5 to TYPE7, so the table needs at
                                // least 7 entries.
                                if (m_lpAnimal[i].m_eNowType == AnimalManager.ANIMALTYPE.TYPE1)
                                {
                                    getPlayCoin = (int)((float)m_anGetPlayCoinValue[(int)m_lpAnimal[i].m_eNowStep] * UpgradeManager.instance.m_pCoinMultiply[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.COINMULTIPLY]].m_nValue);
                                }
                                else if (m_lpAnimal[i].m_eNowType == AnimalManager.ANIMALTYPE.TYPE2 || m_lpAnimal[i].m_eNowType == AnimalManager.ANIMALTYPE.TYPE3 || m_lpAnimal[i].m_eNowType == AnimalManager.ANIMALTYPE.TYPE4)
                                {
                                    getPlayCoin = (int)((float)m_anGetPlayCoinValue[(int)m_lpAnimal[i].m_eNowStep + 1] * UpgradeManager.instance.m_pCoinMultiply[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.COINMULTIPLY]].m_nValue);
                                }
                                else if (m_lpAnimal[i].m_eNowType == AnimalManager.ANIMALTYPE.TYPE5 || m_lpAnimal[i].m_eNowType == AnimalManager.ANIMALTYPE.TYPE6 || m_lpAnimal[i].m_eNowType == AnimalManager.ANIMALTYPE.TYPE7)
                                {
                                    getPlayCoin = (int)((float)m_anGetPlayCoinValue[(int)m_lpAnimal[i].m_eNowStep + 2] * UpgradeManager.instance.m_pCoinMultiply[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.COINMULTIPLY]].m_nValue);
                                }
                                break;
                        }
                    }
                    else if ((StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL2) || (StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL3))
                    {
                        switch (m_lpAnimal[i].m_eNowStep)
                        {
                            case ANIMALSTEP.STEP1:
                            case ANIMALSTEP.STEP2:
                            case ANIMALSTEP.STEP3:
                            case ANIMALSTEP.STEP4:
                                getPlayCoin = (int)((float)m_anGetPlayCoinValue[(int)m_lpAnimal[i].m_eNowStep] * UpgradeManager.instance.m_pCoinMultiply[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.COINMULTIPLY]].m_nValue);
                                break;
                            case ANIMALSTEP.STEP5:
                                    // At stage levels 2 and 3, the STEP5 index is 4 plus the type
                                    // value. TYPE4 (value 3) reads index 7, so the table must
                                    // reach as far as the highest type in use.
                                    getPlayCoin = (int)((float)m_anGetPlayCoinValue[(int)m_lpAnimal[i].m_eNowStep + (int)m_lpAnimal[i].m_eNowType] * UpgradeManager.instance.m_pCoinMultiply[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.COINMULTIPLY]].m_nValue);
                                break;
                        }
                    }
                    // The coins are added before the effect checks, so a missing PlayScene only
                    // suppresses the effect and the error logs, not the payment.
                    PlayerManager.instance.SetPoint(getPlayCoin);

                    if (null != PlayScene.instance)
                    {
                        if (null != PlayScene.instance.m_pStageInfo)
                        {
                            // The floating coin effect appears at the animal's world position only
                            // when the stage info allows it.
                            if (PlayScene.instance.m_pStageInfo.m_bCoinEffectCheck)
                            {
                                XpCoinEffect.instance.SetEffect(XpCoinEffect.EFFECTTYPE.COINPLUS, getPlayCoin, m_lpAnimal[i].m_goChild.transform.position);
                            }
                        }
                        else
                        {
                            Debug.LogError("PlayScene.instance.m_pStageInfo : Null");
                        }
                    }
                    else
                    {
                        Debug.LogError("PlayScene.instance : Null");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Moves every animal's model to a random local x/z inside the farm area for the current FARM
    /// upgrade level, between its MINPOSITION and MAXPOSITION corners, with y set to 0.
    /// </summary>
    private void AnimalRelocation()
    {
        if (null == m_lpAnimal)
        {
            Debug.LogError("m_lpAnimal : Null");
            return;
        }

        if (m_lpAnimal.Count == 0)
        {
            Debug.Log("m_lpAnimal.Count : 0");
            return;
        }

        // Each entry must already have a model; rotation is left unchanged.
        for (int i = 0; i < m_lpAnimal.Count; ++i)
        {
            m_lpAnimal[i].m_goChild.transform.localPosition = new Vector3(UnityEngine.Random.Range(
                                                                                        UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].x,
                                                                                        UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].x)
                                                                                        , 0f,
                                                                                        UnityEngine.Random.Range(
                                                                                         UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].z,
                                                                                         UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].z));
        }
    }
    /// <summary>
    /// Forwards the flag to every animal; a null or empty list is only logged.
    /// </summary>
    public void SetStateActive( bool bFlag )
    {
        if (null == m_lpAnimal)
        {
            Debug.LogError("m_lpAnimal : Null");
            return;
        }

        if (m_lpAnimal.Count == 0)
        {
            Debug.Log("m_lpAnimal.Count : 0");
            return;
        }

        for (int i = 0; i < m_lpAnimal.Count; ++i)
        {
            m_lpAnimal[i].SetStateActive( bFlag );
        }
    }
    /// <summary>
    /// Opens the info popup of every animal whose name equals sName. The info button carries its
    /// animal's name, so a click reaches that animal.
    /// </summary>
    public void AnimalInfoBuutonClick(string sName)
    {
        Debug.Log("AnimalInfoBuutonClick Name : " + sName);
        if (null == m_lpAnimal)
        {
            Debug.LogError("m_lpAnimal : Null");
            return;
        }

        if (m_lpAnimal.Count == 0)
        {
            Debug.Log("m_lpAnimal.Count : 0");
            return;
        }

        for (int i = 0; i < m_lpAnimal.Count; ++i)
        {
            if(sName == m_lpAnimal[i].name)
            {
                m_lpAnimal[i].SetAnimalInfoPopup();
            }
        }
    }


}
