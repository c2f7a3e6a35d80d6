/*
 * Fills an animal info popup with a title, a day count against a limit, a coin value and a life
 * bar, and keeps the coin value and target name so that PopupDestory's sell handler can read them
 * later.
 */
using UnityEngine;

public class AnimalInfoPopup : MonoBehaviour
{
    public UILabel m_ulbTitle;
    public UILabel m_ulbDay;
    public UILabel m_ulbCoin;
    public UISprite m_uspLife;

    [HideInInspector] public int m_nCoin;
    [HideInInspector] public string m_nAnimalTargetName = string.Empty;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetPopup(string sTitle, int nDay, int nLimitDay, int nCoin, string sTargetName)
    {
        m_nCoin = nCoin;
        m_nAnimalTargetName = sTargetName;

        // Clamping keeps the bar at most full: day 12 with a limit of 10 shows "10 / 10" and a
        // fill of 1.0, while day 3 shows a fill of 0.3.
        if (nDay >= nLimitDay)
        {
            nDay = nLimitDay;
        }
        float fVal = (float)nDay / (float)nLimitDay;

        m_ulbTitle.text = sTitle;
        m_ulbDay.text = "[ed4036]" + nDay.ToString() + "[4c4d4f] / "+ nLimitDay.ToString() + "DAYS";
        m_ulbCoin.text = m_nCoin.ToString();
        m_uspLife.fillAmount = fVal;
    }
}
