/*
 * Fills the farm info popup: the title comes from StageInfoManager's current stage level, and the
 * two counts are shown as they are given.
 */
using UnityEngine;

public class PopupFarmInfo : MonoBehaviour
{
    public UILabel m_ulTitle;
    public UILabel m_ulAnimalCount;
    public UILabel m_ulMaxCount;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetInfo(string sAnimal, string sMax)
    {
        // Only the first three stage levels set a title; any other level keeps whatever text the
        // label already had.
        if (StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL1)
            m_ulTitle.text = "DUCK FARM";
        else if (StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL2)
            m_ulTitle.text = "GOOSE FARM";
        else if (StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL3)
            m_ulTitle.text = "OSTRICH FARM";

        m_ulAnimalCount.text = sAnimal;
        m_ulMaxCount.text = sMax;
    }
}
