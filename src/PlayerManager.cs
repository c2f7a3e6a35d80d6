/*
 * Holds the player's coin total and experience, saves both in PlayerPrefs and derives the level
 * from a table of per-level experience needs. Awake loads the saved values, starting a new player
 * at 1500 coins and 0 experience, then computes the level. SetPoint and SetXP change a total, save
 * it and have StageInfoManager save as well; SetXP also recomputes the level, which can open the
 * level-up popup. OnGUI copies the level, the progress bar and the coins to the linked widgets.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    static PlayerManager _instance;
    public LevelExpManager m_pLevel;
    public CoinManager m_pCoin;

    [HideInInspector] public int m_nPlayerPoint = 0;
    [HideInInspector] public int m_nPlayerXPSum = 0;
	[HideInInspector] public int m_nLevel = 0;
	[HideInInspector] public int m_nPlayerLevelXP = 0;
    /// <summary>
    /// Each entry is the experience needed within one level, not a running total. LevelCalc adds
    /// them up, so level 3 is reached at 0 + 100 + 300 = 400 in total.
    /// </summary>
    [HideInInspector] public int[] m_nPlayerXPInfo = { 0, 100, 300, 600, 1000, 1500, 2200, 3000, 4000, 5500, 7500, 10000, 13000, 17000, 22000, 28000, 35000, 43000, 52000, 62000, 73000, 85000, 99999 };
    /// <summary>
    /// The bonus handler indexes this table by level minus one, so reaching level 3 pays entry 2,
    /// which is 100 coins.
    /// </summary>
    [HideInInspector] public int[] m_nLevelUpBonus = { 0, 50, 100, 150, 200, 250, 300, 350, 400, 450, 500, 550, 600, 650, 700, 750, 800, 850, 900, 950, 1000, 1000, 1000 };

    public static PlayerManager instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        if (PlayerPrefs.HasKey("PlayerPoint"))
        {
            m_nPlayerPoint = GetPrefs("PlayerPoint");
        }
        else
        {
            SetPrefs("PlayerPoint", 1500);
            m_nPlayerPoint = 1500;
        }

        if (PlayerPrefs.HasKey("PlayerXP"))
        {
            if (0 == GetPrefs("PlayerXP"))
            {
                SetPrefs("PlayerXP", 0);
                m_nPlayerXPSum = 0;
            }
            else
            {
                m_nPlayerXPSum = GetPrefs("PlayerXP");
            }
        }
        else
        {
            SetPrefs("PlayerXP", 0);
            m_nPlayerXPSum = 0;
        }

        LevelCalc();
    }

	// Use this for initialization
	void Start ()
    {
        // The first copy to reach Start becomes the shared instance, and any later copy destroys
        // its whole GameObject. Awake has already loaded the saved values on that copy by then.
        if (_instance)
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

    void OnGUI()
    {
        if (null != m_pLevel)
        {
            m_pLevel.m_ulbLevel.text = m_nLevel.ToString();

            // Past the last table entry the level equals the table length, so the bar keeps its
            // previous fill.
            if (m_nPlayerXPInfo.Length > m_nLevel)
            {
                m_pLevel.m_sprBar.fillAmount = (float)m_nPlayerLevelXP / (float)m_nPlayerXPInfo[m_nLevel];
            }
        }
        if (null != m_pCoin)
        {
            // Only the display is capped at six digits; the stored total is not capped.
            if (999999 <= m_nPlayerPoint)
            {
                m_pCoin.m_ulbCoin.text = "999999";
            }
            else
            {
                m_pCoin.m_ulbCoin.text = m_nPlayerPoint.ToString();
            }
        }

    }

    /// <summary>
    /// Walks the table and adds up the entries. With 250 experience, the sums 0 and 100 are passed
    /// but 400 is not, so the level is 2 with 250 - 100 = 150 inside it, and OnGUI shows a bar of
    /// 150 / 300 = 0.5. An exact hit starts the next level at 0, so 0 experience gives level 1.
    /// </summary>
    void LevelCalc()
    {
        int nTotalXP = 0;
        int nTempLevel = m_nLevel;
		for (int i = 0; i < m_nPlayerXPInfo.Length; i++)
		{
            nTotalXP += m_nPlayerXPInfo[i];
			if (m_nPlayerXPSum < nTotalXP)
			{
				m_nLevel = i;
				m_nPlayerLevelXP = m_nPlayerXPSum - (nTotalXP - m_nPlayerXPInfo[i]);
				break;
            }
            else if(m_nPlayerXPSum == nTotalXP)
            {
                m_nLevel = i + 1;
                m_nPlayerLevelXP = m_nPlayerXPSum - nTotalXP;
                break;
		    }
			else
			{
                if (i == m_nPlayerXPInfo.Length - 1)
                {
                    m_nLevel = i + 1;
                    m_nPlayerLevelXP = -(nTotalXP - m_nPlayerXPSum);
                }
            }
		}
        Debug.Log("nTempLevel : " + nTempLevel + ", m_nLevel : " + m_nLevel);

        // Awake starts from level 0, so its first calculation counts as a change whenever the
        // result is above 0. The popup and the sound follow only when both PlayScene and
        // PopupManager exist.
        if (nTempLevel != m_nLevel)
        {
            Debug.Log("LevelUp");
            if (null != PlayScene.instance)
            {
                PlayScene.instance.SetExpansionIcon();

                if (null != PopupManager.instance)
                {
                    PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.LEVELUPPOPUP);

                    if (null == Soundmanager.instance)
                    {
                        Debug.LogError("Soundmanager.instance : Null");
                        return;
                    }

                    Soundmanager.instance.EffectSoundPlay(Soundmanager.EFFECTSOUND.LEVELUP);
                }
                else
                {
                    Debug.LogError("PopupManager.instance : Null");
                }
            }
            else
            {
                Debug.Log("PlayScene.instance : Null");
            }
        }
    }

    public void SetPrefs(string sItem, int nValue)
    {
        PlayerPrefs.SetInt(sItem, nValue);
    }

    public int GetPrefs(string sItem)
    {
        return(PlayerPrefs.GetInt(sItem));
    }

    public void SetXP(int nVal)
    {
        if (null == Soundmanager.instance)
        {
            Debug.LogError("Soundmanager.instance : Null");
        }
        else
        {
            Soundmanager.instance.EffectSoundPlay(Soundmanager.EFFECTSOUND.XPUP);
        }

        m_nPlayerXPSum += nVal;
        SetPrefs("PlayerXP", m_nPlayerXPSum);
        m_nPlayerXPSum = GetPrefs("PlayerXP");
        LevelCalc();

        StageInfoManager.instance.SaveStageAnimalInfo();
    }

    public int GetXP()
    {
        return(m_nPlayerXPSum);
    }

    public void SetPoint(int nVal)
    {
        if (null == Soundmanager.instance)
        {
            Debug.LogError("Soundmanager.instance : Null");
        }
        else
        {
            Soundmanager.instance.EffectSoundPlay(Soundmanager.EFFECTSOUND.COINUP);
        }

        m_nPlayerPoint += nVal;

        // Coins never go below zero: 300 points minus a 500 price stores 0.
        if (0 >= m_nPlayerPoint)
        {
            m_nPlayerPoint = 0;
        }

        SetPrefs("PlayerPoint", m_nPlayerPoint);
        m_nPlayerPoint = GetPrefs("PlayerPoint");

        StageInfoManager.instance.SaveStageAnimalInfo();
    }

    public int GetPoint()
    {
        return(m_nPlayerPoint);
    }
}
