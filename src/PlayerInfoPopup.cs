using UnityEngine;
using System.Collections;

public class PlayerInfoPopup : MonoBehaviour
{
    public UILabel m_ulbLevel;
    public UILabel m_ulbExp;

    // Use this for initialization
    void Start()
    {
        PlayerManagerCheck();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetValue(int nLevel, int nExp, int nTargetExp)
    {
        m_ulbLevel.text = nLevel.ToString();
        // Shows progress as "current/target", e.g. 40 of 100 gives "40/100".
        m_ulbExp.text = nExp.ToString() + "/" + nTargetExp.ToString();
    }

    void PlayerManagerCheck()
    {
        if (null != PlayerManager.instance)
        {
            // Target XP is read from m_nPlayerXPInfo at the current level index; past the last
            // threshold the level equals the table length and the last entry is shown.
            SetValue(PlayerManager.instance.m_nLevel, PlayerManager.instance.m_nPlayerLevelXP, PlayerManager.instance.m_nPlayerXPInfo[Mathf.Min(PlayerManager.instance.m_nLevel, PlayerManager.instance.m_nPlayerXPInfo.Length - 1)]);
        }
        else
        {
            // Retries every 0.1 seconds until PlayerManager.instance exists, with no limit.
            StartCoroutine(DelayCheckPlayerManager(0.1f));
        }
    }

    IEnumerator DelayCheckPlayerManager(float delay)
    {
        yield return new WaitForSeconds(delay);
        PlayerManagerCheck();
    }
}
