/*
 * Rebuilds the shop list each time CreateScroll runs. The previous copies are destroyed, then the
 * inactive m_goShopContent template is copied once per AnimalManager data entry under m_goGrid and
 * shown. ShopContent.SetMenuInfo then fills each copy with the stage level, the type's data and
 * the count that GetAnimalCount takes from AnimalManager's list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shop list: one ShopContent entry per animal type of the stage, rebuilt each time it opens.
/// </summary>
public class ShopList : MonoBehaviour
{
	// Entry copied for each animal type.
	public GameObject m_goShopContent;
	public GameObject m_goGrid;
	public float m_fSpacing = 120f;

	private List<GameObject> m_lgoContent = new List<GameObject>();

	public void CreateScroll()
	{
		for(int i = 0; i < m_lgoContent.Count; i++)
		{
			Destroy(m_lgoContent[i]);
		}
		m_lgoContent.Clear();

		// Old entries are already gone by here, so without either manager the list reopens empty.
		if(null == AnimalManager.instance || null == StageInfoManager.instance)	return;

		for(int i = 0; i < AnimalManager.instance.m_pAnimalData.Length; i++)
		{
			AnimalManager.ANIMALTYPE eType = (AnimalManager.ANIMALTYPE)i;
			AnimalLevelInfo pData = AnimalManager.instance.m_pAnimalData[i];

			GameObject go = (GameObject)Instantiate(m_goShopContent);
			go.name = "Shop" + eType.ToString();
			go.transform.parent = m_goGrid.transform;
			go.transform.localScale = Vector3.one;
			// Entries stack downward m_fSpacing apart: at 120, the third type (i = 2) sits at y =
			// -240.
			go.transform.localPosition = new Vector3(0f, -i * m_fSpacing, 0f);
			go.SetActive(true);
			m_lgoContent.Add(go);

			go.GetComponent<ShopContent>().SetMenuInfo(StageInfoManager.instance.m_eStageLevelType, eType, pData.m_sIconName, pData.m_sAnimalName,
			                                           pData.m_nBuy, pData.m_nLimitLevel, GetAnimalCount(eType));
		}
	}

	private int GetAnimalCount(AnimalManager.ANIMALTYPE eType)
	{
		int nCount = 0;
		List<AnimalInfo> lpAnimal = AnimalManager.instance.GetAnimalData();
		for(int i = 0; null != lpAnimal && i < lpAnimal.Count; i++)
		{
			if(eType == lpAnimal[i].GetNowType())	++nCount;
		}
		return nCount;
	}
}
