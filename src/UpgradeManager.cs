using UnityEngine;

/// <summary>
/// Upgrade levels of the stage, kept in PlayerPrefs, and the value tables they index.
/// </summary>
public class UpgradeManager : MonoBehaviour
{
	private static UpgradeManager _instance;
	public static UpgradeManager instance
	{
		get {return _instance;}
	}

	// Slots of m_anUpgrade.
	public enum UPGRADETYPE
	{
		FARM = 0,
		COINTIME,
		COINMULTIPLY,
		ATTACK,
	}

	[HideInInspector]
	public int[] m_anUpgrade = new int[4];

	public Upgrade[] m_pFarmInfo;
	public Upgrade[] m_pPasture;
	public Upgrade[] m_pCoinTime;
	public Upgrade[] m_pCoinMultiply;
	public Upgrade[] m_pAttackClick;
	public Upgrade[] m_pAttackTime;

	void Awake ()
	{
		for(int i = 0; i < m_anUpgrade.Length; i++)
		{
			m_anUpgrade[i] = PlayerPrefs.GetInt(PrefsName(i));
		}
	}

	void Start ()
	{
		if(_instance)
			DestroyImmediate(gameObject);
		else
			_instance = this;
	}

	public void SetUpgrade(UPGRADETYPE eType, int nLevel)
	{
		m_anUpgrade[(int)eType] = nLevel;
		PlayerPrefs.SetInt(PrefsName((int)eType), nLevel);
	}

	// Each stage keeps its own levels, e.g. "PlayStage1Upgrade0".
	private string PrefsName(int nSlot)
	{
		return Application.loadedLevelName + "Upgrade" + nSlot.ToString();
	}
}
