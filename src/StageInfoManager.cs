/*
 * Saves and restores each stage's animal list through PlayerPrefs. Awake maps the loaded scene
 * name to a stage and loads its animals; OnApplicationQuit saves them. Keys are built from the
 * stage name plus "AnimalCount", "FirstRun", or "AnimalInfo" + index + field name. Load and save
 * retry every 0.1 s until AnimalManager.instance exists. After a load, PlayScene.m_bInitLoadCheck
 * is set, and OnApplicationQuit checks it so it never saves over data that has not finished
 * loading.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StageInfoManager : MonoBehaviour 
{
	/// <summary>
	/// START and NOWSTEP share 0, so loops from START to LAST visit each field once; each name
	/// becomes a key suffix through ToString, so renaming a member changes the stored keys.
	/// </summary>
	public enum SAVEANIMALINFO
	{
		START = 0,

		NOWSTEP = 0,
		NOWTYPE,
		NOWSTATE,
		CURESTATE,
		OLDSTATE,
		OLDANITYPE,
		NOWANITYPE,

		POSX,
		POSY,
		POSZ,

		ROTX,
		ROTY,
		ROTZ,

		CREATEDATE,

		LAST
	}

	/// <summary>
	/// COVERMENU means no play stage; save and load return immediately for it.
	/// </summary>
	public enum STAGELEVEL
	{
		STAGELEVEL1 = 0,
		STAGELEVEL2,
		STAGELEVEL3,

		COVERMENU
	}

	private static StageInfoManager _instance;
	public static StageInfoManager instance { get{return _instance;} }

	[HideInInspector]
	public STAGELEVEL m_eStageLevelType = STAGELEVEL.COVERMENU;
	[HideInInspector]
	public StageButton.BUTTONTYPE m_eOpenClickStageType;
	[HideInInspector]
	public string m_sAnimaCountName = "AnimalCount";
	[HideInInspector]
	public string m_sAnimalName = "AnimalInfo";

	private int m_nAnimalCount = 0;

	/// <summary>
	/// Scenes other than the three play stages leave COVERMENU, so nothing is loaded.
	/// </summary>
	void Awake()
	{
		m_eStageLevelType = STAGELEVEL.COVERMENU;

		switch (Application.loadedLevelName)
		{
		case "PlayStage1" :
			m_eStageLevelType = STAGELEVEL.STAGELEVEL1;
			LoadStageAnimalInfo();
			break;
		case "PlayStage2" :
			m_eStageLevelType = STAGELEVEL.STAGELEVEL2;
			LoadStageAnimalInfo();
			break;
		case "PlayStage3" :
			m_eStageLevelType = STAGELEVEL.STAGELEVEL3;
			LoadStageAnimalInfo();
			break;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Keeps the first instance alive across scene loads and destroys any later copy.
		if (_instance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			_instance = this;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void SetPrefs(string sItem, int nValue)
	{
		PlayerPrefs.SetInt(sItem, nValue);
	}

	public int GetPrefs(string sItem)
	{
		return PlayerPrefs.GetInt(sItem);
	}

	public void SetPrefs(string sItem, float fValue)
	{
		PlayerPrefs.SetFloat(sItem, fValue);
	}

	/// <summary>
	/// The second argument only selects the overload; the read passes just the key, so a missing
	/// key yields the PlayerPrefs default.
	/// </summary>
	public float GetPrefs(string sItem, float fValue)
	{
		return PlayerPrefs.GetFloat(sItem);
	}

	public void SetPrefs(string sItem, string sValue)
	{
		PlayerPrefs.SetString(sItem, sValue);
	}

	public string GetPrefs(string sItem, string sValue)
	{
		return PlayerPrefs.GetString(sItem);
	}

	/// <summary>
	/// Old keys are deleted before writing, so a stage that had 5 animals and now has 3 loses its
	/// entries 3 and 4. FirstRun is written before the null-data check, so a later load takes the
	/// saved path; because the count key was deleted, it reads count 0 and builds an empty list.
	/// </summary>
	public void SaveStageAnimalInfo()
	{
		if (STAGELEVEL.COVERMENU == m_eStageLevelType)
			return;

		if (!SaveAnimalManagerInstanceCheck())
			return;

		DeleteSavedAnimalKeys();

		SetPrefs(m_eStageLevelType.ToString() + "FirstRun", 1);

		if (null == AnimalManager.instance.GetAnimalData())
			return;

		m_nAnimalCount = AnimalManager.instance.GetAnimalData().Count;
		string sSaveName = m_eStageLevelType.ToString() + m_sAnimaCountName;
		SetPrefs(sSaveName, m_nAnimalCount);

		for (int i = 0; i < m_nAnimalCount; i++)
		{
			AnimalInfo pInfo = AnimalManager.instance.GetAnimalData()[i];

			sSaveName = m_eStageLevelType.ToString() + m_sAnimalName + i.ToString();

			// Each field is stored by type: enums as int, transform components as float, the date
			// as string.
			for (SAVEANIMALINFO k = SAVEANIMALINFO.START; k < SAVEANIMALINFO.LAST; k++)
			{
				string sKeySetteingName = sSaveName + k.ToString();

				switch (k)
				{
				case SAVEANIMALINFO.NOWSTEP :
				case SAVEANIMALINFO.NOWTYPE :
				case SAVEANIMALINFO.NOWSTATE :
				case SAVEANIMALINFO.CURESTATE :
				case SAVEANIMALINFO.OLDSTATE :
				case SAVEANIMALINFO.OLDANITYPE :
				case SAVEANIMALINFO.NOWANITYPE :
					SetPrefs(sKeySetteingName, GetIntTypeValue(pInfo, k));
					break;
				case SAVEANIMALINFO.POSX :
				case SAVEANIMALINFO.POSY :
				case SAVEANIMALINFO.POSZ :
				case SAVEANIMALINFO.ROTX :
				case SAVEANIMALINFO.ROTY :
				case SAVEANIMALINFO.ROTZ :
					SetPrefs(sKeySetteingName, GetFloatTypeValue(pInfo, k));
					break;
				case SAVEANIMALINFO.CREATEDATE :
					SetPrefs(sKeySetteingName, GetStringTypeValue(pInfo, k));
					break;
				}
			}
		}
	}

	/// <summary>
	/// Enum fields are cast to int; a field not listed yields 0.
	/// </summary>
	int GetIntTypeValue(AnimalInfo pInfo, SAVEANIMALINFO eInfo)
	{
		int nValue = 0;

		switch (eInfo)
		{
		case SAVEANIMALINFO.NOWSTEP :
			nValue = (int)pInfo.m_eNowStep;
			break;
		case SAVEANIMALINFO.NOWTYPE :
			nValue = (int)pInfo.m_eNowType;
			break;
		case SAVEANIMALINFO.NOWSTATE :
			nValue = (int)pInfo.m_eNowState;
			break;
		case SAVEANIMALINFO.CURESTATE :
			nValue = (int)pInfo.m_eCureState;
			break;
		case SAVEANIMALINFO.OLDSTATE :
			nValue = (int)pInfo.m_eOldState;
			break;
		case SAVEANIMALINFO.OLDANITYPE :
			nValue = (int)pInfo.m_eOldAniType;
			break;
		case SAVEANIMALINFO.NOWANITYPE :
			nValue = (int)pInfo.m_eNowAniType;
			break;
		}

		return nValue;
	}

	/// <summary>
	/// Reads local position and local Euler angles of m_goChild, matching what load rebuilds into
	/// m_vPosition and m_vRotation.
	/// </summary>
	float GetFloatTypeValue(AnimalInfo pInfo, SAVEANIMALINFO eInfo)
	{
		float fValue = 0f;

		switch (eInfo)
		{
		case SAVEANIMALINFO.POSX :
			fValue = pInfo.m_goChild.transform.localPosition.x;
			break;
		case SAVEANIMALINFO.POSY :
			fValue = pInfo.m_goChild.transform.localPosition.y;
			break;
		case SAVEANIMALINFO.POSZ :
			fValue = pInfo.m_goChild.transform.localPosition.z;
			break;
		case SAVEANIMALINFO.ROTX :
			fValue = pInfo.m_goChild.transform.localEulerAngles.x;
			break;
		case SAVEANIMALINFO.ROTY :
			fValue = pInfo.m_goChild.transform.localEulerAngles.y;
			break;
		case SAVEANIMALINFO.ROTZ :
			fValue = pInfo.m_goChild.transform.localEulerAngles.z;
			break;
		}

		return fValue;
	}

	/// <summary>
	/// Stored with DateTime.ToString and parsed back with Convert.ToDateTime, both using the
	/// current culture.
	/// </summary>
	string GetStringTypeValue(AnimalInfo pInfo, SAVEANIMALINFO eInfo)
	{
		string sValue = string.Empty;

		switch (eInfo)
		{
		case SAVEANIMALINFO.CREATEDATE :
			sValue = pInfo.m_dCreateDate.ToString();
			break;
		}

		return sValue;
	}

	/// <summary>
	/// The previous count is read before its key is deleted; a missing count key reads as 0, so
	/// only the count key is removed.
	/// </summary>
	void DeleteSavedAnimalKeys()
	{
		string sSaveName = m_eStageLevelType.ToString() + m_sAnimaCountName;
		int nAnimalCount = GetPrefs(sSaveName);

		PlayerPrefs.DeleteKey(sSaveName);

		for (int i = 0; i < nAnimalCount; i++)
		{
			sSaveName = m_eStageLevelType.ToString() + m_sAnimalName + i.ToString();

			for (SAVEANIMALINFO k = SAVEANIMALINFO.START; k < SAVEANIMALINFO.LAST; k++)
			{
				string sKeySetteingName = sSaveName + k.ToString();
				PlayerPrefs.DeleteKey(sKeySetteingName);
			}
		}
	}

	public void LoadStageAnimalInfo()
	{
		if (STAGELEVEL.COVERMENU == m_eStageLevelType)
			return;

		if (!LoadAnimalManagerInstanceCheck())
			return;

		string sSaveName = m_eStageLevelType.ToString() + m_sAnimaCountName;

		// FirstRun is 0 until a save has happened, so the first visit builds default animals
		// instead of reading keys.
		if (0 == GetPrefs(m_eStageLevelType.ToString() + "FirstRun"))
		{
			AnimalManager.instance.InitAnimal();
		}
		else
		{
			int nAnimalCount = GetPrefs(sSaveName);
			List<AnimalInfoData> pAnimalArray = new List<AnimalInfoData>();

			for (int i = 0; i < nAnimalCount; i++)
			{
				sSaveName = m_eStageLevelType.ToString() + m_sAnimalName + i.ToString();
				AnimalInfoData pInfo = new AnimalInfoData();

				for (SAVEANIMALINFO k = SAVEANIMALINFO.START; k < SAVEANIMALINFO.LAST; k++)
				{
					string sKeySetteingName = sSaveName + k.ToString();

					switch (k)
					{
					case SAVEANIMALINFO.NOWSTEP :
						pInfo.m_eNowStep = (AnimalManager.ANIMALSTEP)GetPrefs(sKeySetteingName);
						break;
					case SAVEANIMALINFO.NOWTYPE :
						pInfo.m_eNowType = (AnimalManager.ANIMALTYPE)GetPrefs(sKeySetteingName);
						break;
					case SAVEANIMALINFO.NOWSTATE :
						pInfo.m_eNowState = (AnimalManager.ANIMALSTATE)GetPrefs(sKeySetteingName);
						break;
					case SAVEANIMALINFO.CURESTATE :
						pInfo.m_eCureState = (AnimalManager.ANIMALSTATE)GetPrefs(sKeySetteingName);
						break;
					case SAVEANIMALINFO.OLDSTATE :
						pInfo.m_eOldState = (AnimalManager.ANIMALSTATE)GetPrefs(sKeySetteingName);
						break;
					case SAVEANIMALINFO.OLDANITYPE :
						pInfo.m_eOldAniType = (AnimalInfo.ANIMATORTYPE)GetPrefs(sKeySetteingName);
						break;
					case SAVEANIMALINFO.NOWANITYPE :
						pInfo.m_eNowAniType = (AnimalInfo.ANIMATORTYPE)GetPrefs(sKeySetteingName);
						break;
					case SAVEANIMALINFO.POSX :
						// Vectors are rebuilt one component at a time; each case keeps the other
						// two components already read.
						pInfo.m_vPosition = new Vector3(GetPrefs(sKeySetteingName, 0f),
														pInfo.m_vPosition.y,
														pInfo.m_vPosition.z);
						break;
					case SAVEANIMALINFO.POSY :
						pInfo.m_vPosition = new Vector3(pInfo.m_vPosition.x,
														GetPrefs(sKeySetteingName, 0f),
														pInfo.m_vPosition.z);
						break;
					case SAVEANIMALINFO.POSZ :
						pInfo.m_vPosition = new Vector3(pInfo.m_vPosition.x,
														pInfo.m_vPosition.y,
														GetPrefs(sKeySetteingName, 0f));
						break;
					case SAVEANIMALINFO.ROTX :
						pInfo.m_vRotation = new Vector3(GetPrefs(sKeySetteingName, 0f),
														pInfo.m_vRotation.y,
														pInfo.m_vRotation.z);
						break;
					case SAVEANIMALINFO.ROTY :
						pInfo.m_vRotation = new Vector3(pInfo.m_vRotation.x,
														GetPrefs(sKeySetteingName, 0f),
														pInfo.m_vRotation.z);
						break;
					case SAVEANIMALINFO.ROTZ :
						pInfo.m_vRotation = new Vector3(pInfo.m_vRotation.x,
														pInfo.m_vRotation.y,
														GetPrefs(sKeySetteingName, 0f));
						break;
					case SAVEANIMALINFO.CREATEDATE :
						pInfo.m_dCreateDate = Convert.ToDateTime(GetPrefs(sKeySetteingName, string.Empty));
						break;
					}
				}

				pAnimalArray.Add(pInfo);
			}

			AnimalManager.instance.InitAnimal(pAnimalArray);
		}

		PlaySceneCheck();
	}

	/// <summary>
	/// Polls every 0.1 s until PlayScene exists, then marks the load as done.
	/// </summary>
	void PlaySceneCheck()
	{
		if (null == PlayScene.instance)
		{
			StartCoroutine(PlaySceneInstanceCheck());
		}
		else
		{
			PlayScene.instance.m_bInitLoadCheck = true;
		}
	}

	IEnumerator PlaySceneInstanceCheck()
	{
		yield return new WaitForSeconds(0.1f);
		PlaySceneCheck();
	}

	/// <summary>
	/// Returning false stops the caller; the coroutine reruns the whole save after 0.1 s and
	/// repeats until AnimalManager appears.
	/// </summary>
	bool SaveAnimalManagerInstanceCheck()
	{
		if (null == AnimalManager.instance)
		{
			StartCoroutine(SaveDelayCheckAnimalManagerInstance(0.1f));
			return false;
		}
		else
		{
			return true;
		}
	}

	IEnumerator SaveDelayCheckAnimalManagerInstance(float delay)
	{
		yield return new WaitForSeconds(delay);
		SaveStageAnimalInfo();
	}

	/// <summary>
	/// Same retry as the save check, but reruns LoadStageAnimalInfo.
	/// </summary>
	bool LoadAnimalManagerInstanceCheck()
	{
		if (null == AnimalManager.instance)
		{
			StartCoroutine(LoadDelayCheckAnimalManagerInstance(0.1f));
			return false;
		}
		else
		{
			return true;
		}
	}

	IEnumerator LoadDelayCheckAnimalManagerInstance(float delay)
	{
		yield return new WaitForSeconds(delay);
		LoadStageAnimalInfo();
	}

	/// <summary>
	/// Skips saving only when PlayScene exists but its load has not finished; with no PlayScene,
	/// the save runs and returns early on COVERMENU.
	/// </summary>
	void OnApplicationQuit()
	{
		if (null != PlayScene.instance)
		{
			if (!PlayScene.instance.m_bInitLoadCheck)
				return;
		}

		SaveStageAnimalInfo();
	}
}
