/*
 * Handles the buttons of the game's popups. Most handlers first ask MenuScene and PlayScene,
 * whichever exist, to close the open popup. They then do the follow-up their button needs: opening
 * the coin purchase popup, paying a level-up bonus, unlocking a stage, resuming from pause,
 * selling an animal, upgrading or showing the shop. In most handlers a missing singleton is only
 * logged.
 */
using UnityEngine;

public class PopupDestory : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// This handler and the other plain close handlers only close the popup in whichever scenes
    /// exist.
    /// </summary>
    void ClickXButton()
    {
        if (null != MenuScene.instance)
        {
            MenuScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("MenuScene.instance : NULL");
        }

        if (null != PlayScene.instance)
        {
            PlayScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("PlayScene.instance : NULL");
        }
    }

    /// <summary>
    /// Only closes the popup; nothing about the ad itself is handled here.
    /// </summary>
    void ClickAdMobYes()
    {
        if (null != MenuScene.instance)
        {
            MenuScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("MenuScene.instance : NULL");
        }

        if (null != PlayScene.instance)
        {
            PlayScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("PlayScene.instance : NULL");
        }
    }

    /// <summary>
    /// Only one scene's popup is closed here: MenuScene's if it exists, otherwise PlayScene's. If
    /// neither exists, the method returns before it handles the answer.
    /// </summary>
    void ClickCoinCheckButton(ButtonClick.BUTTONTYPE eType)
    {
        if (null != MenuScene.instance)
        {
            MenuScene.instance.PopupDestory();

        }
        else
        {
            Debug.Log("MenuScene.instance : NULL");
            if (null != PlayScene.instance)
            {
                PlayScene.instance.PopupDestory();
            }
            else
            {
                return;
            }
        }
        switch (eType)
        {
            case ButtonClick.BUTTONTYPE.COINCHECKNO:
                break;

            // A yes answer opens the coin package popup after the check popup is closed; a no
            // answer only closes.
            case ButtonClick.BUTTONTYPE.COINCHECKYES:
                PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.BUYCOINTYPE);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Closing happens first, so the popup is gone before the coins and their sound are added.
    /// </summary>
    void ClickCoinBonusGet()
    {
        if (null != MenuScene.instance)
        {
            MenuScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("MenuScene.instance : NULL");
        }

        if (null != PlayScene.instance)
        {
            PlayScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("PlayScene.instance : NULL");
        }

        // The bonus is read at the current level minus one: at level 2 the player receives entry
        // 1, which is 50 coins, and SetPoint adds and saves it.
        Debug.Log("PlayerManager.instance.m_nLevelUpBonus[PlayerManager.instance.m_nLevel - 1] : " + PlayerManager.instance.m_nLevelUpBonus[PlayerManager.instance.m_nLevel - 1]);
        PlayerManager.instance.SetPoint(PlayerManager.instance.m_nLevelUpBonus[PlayerManager.instance.m_nLevel - 1]);
        
    }

    /// <summary>
    /// Stage purchases happen only in the menu scene; without MenuScene the method returns before
    /// it reads the button type.
    /// </summary>
    void ClickStageOpenButton(ButtonClick.BUTTONTYPE eType)
    {
        if (null != MenuScene.instance)
        {
            MenuScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("MenuScene.instance : NULL");
            return;
        }

        switch (eType)
        {
            case ButtonClick.BUTTONTYPE.STAGEOPEN:
                if (null != StageInfoManager.instance)
                {
                    // Stage 2 costs 2000 coins, so with 2500 coins, opening it leaves 500. The
                    // unlock flag is saved before the coins are taken, and then the stage button
                    // in the scene is asked to refresh its state.
                    if (StageInfoManager.instance.m_eOpenClickStageType == StageButton.BUTTONTYPE.STAGE2)
                    {
                        if (2000 <= PlayerManager.instance.GetPoint())
                        {
                            PlayerManager.instance.SetPrefs("StageOpen2", 1);
                            PlayerManager.instance.SetPoint(-2000);

                            GameObject go = GameObject.Find("02_Stage2");

                            if (null != go)
                            {
                                if (null != go.GetComponent<StageButton>())
                                {
                                    go.GetComponent<StageButton>().SetStageCheck();
                                }
                                else
                                {
                                    Debug.Log("go.GetComponent<StageButton>() Null");
                                }
                            }
                            else
                            {
                                Debug.Log("go Null");
                            }
                        }
                        else
                        {
                            // With too few coins, the coin check popup opens instead, and nothing
                            // is saved or spent.
                            if (null == PopupManager.instance)
                            {
                                Debug.LogError("PopupManager.instance : Null");
                                return;
                            }
                            PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.COINCHECK);
                        }
                    }
                    else if (StageInfoManager.instance.m_eOpenClickStageType == StageButton.BUTTONTYPE.STAGE3)
                    {
                        if (5000 <= PlayerManager.instance.GetPoint())
                        {
                            // The stage 3 branch works like the stage 2 branch, with its own saved
                            // key, a price of 5000 and its own scene object.
                            PlayerManager.instance.SetPrefs("StageOpen3", 1);
                            PlayerManager.instance.SetPoint(-5000);

                            GameObject go = GameObject.Find("04_Stage4");

                            if (null != go)
                            {
                                if (null != go.GetComponent<StageButton>())
                                {
                                    go.GetComponent<StageButton>().SetStageCheck();
                                }
                                else
                                {
                                    Debug.Log("go.GetComponent<StageButton>() Null");
                                }
                            }
                            else
                            {
                                Debug.Log("go Null");
                            }
                        }
                        else
                        {
                            if (null == PopupManager.instance)
                            {
                                Debug.LogError("PopupManager.instance : Null");
                                return;
                            }
                            PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.COINCHECK);
                        }
                    }
                }
                // Any other stage type, or a missing StageInfoManager, closes the popup and
                // changes nothing else.
                break;

            case ButtonClick.BUTTONTYPE.STAGECANCEL:
                Debug.Log("Cancel");
                break;
        }


    }

    void ClickPausedPopup(ButtonClick.BUTTONTYPE eType)
    {
        // The time scale goes back to 1 first, so the game runs again even when no scene singleton
        // is found.
        Time.timeScale = 1;

        if (null != MenuScene.instance)
        {
            MenuScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("MenuScene.instance : NULL");
        }

        if (null != PlayScene.instance)
        {
            PlayScene.instance.PopupDestory();
            // The pause flag is cleared only when PlayScene exists, while the time scale is
            // restored in every case.
            PlayScene.instance.m_bPlayPaused = false;
        }
        else
        {
            Debug.Log("PlayScene.instance : NULL");
        }
    }

    /// <summary>
    /// Only closes the popup in whichever scenes exist; unlike ClickCoinBonusGet, it pays no coins.
    /// </summary>
    void ClickLevelUpGet()
    {
        if (null != MenuScene.instance)
        {
            MenuScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("MenuScene.instance : NULL");
        }

        if (null != PlayScene.instance)
        {
            PlayScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("PlayScene.instance : NULL");
        }
    }

    /// <summary>
    /// Selling reads the target name and coin value that AnimalInfoPopup.SetPopup stored on the
    /// object named "PopupAnimalInfo" and passes them to AnimalManager.SellDeleteAnimal.
    /// </summary>
    void ClickAnimalSell()
    {
        if (null != MenuScene.instance)
        {
            MenuScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("MenuScene.instance : NULL");
        }

        if (null != PlayScene.instance)
        {
            GameObject go = GameObject.Find("PopupAnimalInfo");
            if (null != go)
            {
                if (null != go.GetComponent<AnimalInfoPopup>())
                {
                    if (null != AnimalManager.instance)
                    {
                        AnimalManager.instance.SellDeleteAnimal(go.GetComponent<AnimalInfoPopup>().m_nAnimalTargetName, go.GetComponent<AnimalInfoPopup>().m_nCoin);
                    }
                    else
                    {
                        Debug.Log("AnimalManager.instance : Null");
                    }
                }
                else
                {
                    Debug.LogError("PopupAnimalInfo : Null");
                }
            }
            else
            {
                Debug.LogError("PopupAnimalInfoPopup : Null");
            }
            // The PlayScene popup is closed after the sale attempt, whether or not the info popup
            // and AnimalManager were found.
            PlayScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("PlayScene.instance : NULL");
        }
    }

    void ClickBannersPopup()
    {

    }

    void ClickNeedMoreFreeCoin()
    {
        if (null != MenuScene.instance)
        {
            MenuScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("MenuScene.instance : NULL");
        }

        if (null != PlayScene.instance)
        {
            PlayScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("PlayScene.instance : NULL");
        }
    }

    /// <summary>
    /// Unlike ClickNeedMoreFreeCoin, this handler opens the coin package popup after closing.
    /// </summary>
    void ClickNeedMorePurchase()
    {
        if (null != MenuScene.instance)
        {
            MenuScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("MenuScene.instance : NULL");
        }

        if (null != PlayScene.instance)
        {
            PlayScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("PlayScene.instance : NULL");
        }

        // Without PopupManager, this branch only logs an error, and the popups stay closed.
        if (null == PopupManager.instance)
        {
            Debug.LogError("PopupManager.instance : Null");
            return;
        }
        PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.BUYCOINTYPE);
    }

    void ClickPopupUpgrade()
    {
        Debug.Log("ClickPopupUpgrade");
        if (null != MenuScene.instance)
        {
            MenuScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("MenuScene.instance : NULL");
        }

        if (null != PlayScene.instance)
        {
            PlayScene.instance.PopupDestory();
            // The upgrade step runs after the popup is closed, and only in PlayScene.
            PlayScene.instance.PopupUpgradeButton();
        }
        else
        {
            Debug.Log("PlayScene.instance : NULL");
        }
    }

    void ClickPopupReLocation()
    {
        if (null != MenuScene.instance)
        {
            MenuScene.instance.PopupDestory();
        }
        else
        {
            Debug.Log("MenuScene.instance : NULL");
        }

        if (null != PlayScene.instance)
        {
            PlayScene.instance.PopupDestory();
            // After closing, this activates PlayScene's shop.
            PlayScene.instance.SetShopActive(true);
        }
        else
        {
            Debug.Log("PlayScene.instance : NULL");
        }
    }
}
