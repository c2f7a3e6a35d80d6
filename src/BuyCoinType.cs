/*
 * Shows one coin package's coin and cash text and, when clicked, runs the action for its type and
 * then closes the open popup. Only TYPE5 does anything before closing: it passes the click to the
 * ads object that Soundmanager holds.
 */
using UnityEngine;

public class BuyCoinType : MonoBehaviour
{
    public enum BUYTYPE
    {
        TYPE1,
        TYPE2,
        TYPE3,
        TYPE4,
        TYPE5,
    }
    public BUYTYPE m_eType;
    public UILabel m_ulbCoin;
    public UILabel m_ulbCash;

    public string m_sCoinValue;
    public string m_sCashValue;

	// Use this for initialization
	void Start ()
    {
        // The labels are filled once from the inspector strings, so a later change to m_sCoinValue
        // or m_sCashValue does not update the display.
        m_ulbCoin.text = m_sCoinValue;
        m_ulbCash.text = m_sCashValue;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnClick()
    {
        switch (m_eType)
        {
            case BUYTYPE.TYPE1:
                
                break;

            case BUYTYPE.TYPE2:
                
                break;

            case BUYTYPE.TYPE3:
                
                break;

            case BUYTYPE.TYPE4:
                
                break;

            case BUYTYPE.TYPE5:
                if (null == Soundmanager.instance)
                {
                    Debug.LogError("Soundmanager.instance : Null");
                }
                
                else
                {
                    Soundmanager.instance.m_pAds.AdsButtonClick();
                }
                break;
        }

        // Both scenes are asked to close their popup; if a scene singleton is absent, that branch
        // only logs an error and the other scene is still closed.
        if (null != MenuScene.instance)
        {
            MenuScene.instance.PopupDestory();
        }
        else
        {
            Debug.LogError("MenuScene.instance : NULL");
        }

        if (null != PlayScene.instance)
        {
            PlayScene.instance.PopupDestory();
        }
        else
        {
            Debug.LogError("PlayScene.instance : NULL");
        }

    }
}
