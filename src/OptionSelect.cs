/*
 * Drives one on/off switch for the animal, effect or background music sound option. Start reads
 * the saved value, counting a missing key as on, and passes it to SetPoupType, which the ON and
 * OFF clicks also use. SetPoupType swaps the button sprites, saves the choice through
 * PlayerManager and enables or disables the matching Soundmanager audio objects. If either
 * singleton does not exist yet, a coroutine retries every 0.1 seconds until it appears.
 */
using UnityEngine;
using System.Collections;

public class OptionSelect : MonoBehaviour
{
    public enum SWITCHTYPE
    {
        ON,
        OFF,
    }
    public enum OPTIONTYPE
    {
        ANIMALSOUND,
        EFFECTSOUND,
        BGMSOUND,
    }

    public UIButton m_uspON;
    public UIButton m_uspOFF;

    /// <summary>
    /// This field is not serialized, so it holds ON, the first enum value, until SetPoupType
    /// assigns it.
    /// </summary>
    SWITCHTYPE m_eSwitchType;
    public OPTIONTYPE m_eOptionType;

	// Use this for initialization
	void Start ()
    {
        // A missing key counts as 1 (on). A saved value other than 0 or 1 leaves the switch
        // untouched, and nothing is saved or applied.
        int nVal = 0;
        switch (m_eOptionType)
        {
            case OPTIONTYPE.ANIMALSOUND:
                if (!PlayerPrefs.HasKey("OptionAnimalSound"))
                {
                    nVal = 1;
                }
                else
                {
                    nVal = PlayerPrefs.GetInt("OptionAnimalSound");
                }
                break;

            case OPTIONTYPE.EFFECTSOUND:
                if (!PlayerPrefs.HasKey("OptionEffectSound"))
                {
                    nVal = 1;
                }
                else
                {
                    nVal = PlayerPrefs.GetInt("OptionEffectSound");
                }
                break;

            case OPTIONTYPE.BGMSOUND:
                if (!PlayerPrefs.HasKey("OptionBGMSound"))
                {
                    nVal = 1;
                }
                else
                {
                    nVal = PlayerPrefs.GetInt("OptionBGMSound");
                }
                break;

            default:
                break;
        }

        switch (nVal)
        {
            case 0:
                SetPoupType(SWITCHTYPE.OFF);
                break;

            case 1:
                SetPoupType(SWITCHTYPE.ON);
                break;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Start and both click handlers call this, and each call writes the preference. So Start saves
    /// back the value it just read, which also creates a missing key with the value 1.
    /// </summary>
    public void SetPoupType(SWITCHTYPE eType)
    {
        m_eSwitchType = eType;
        switch (m_eSwitchType)
        {
            case SWITCHTYPE.ON:
                m_uspON.normalSprite = "bttn_on_blue_001";
                m_uspOFF.normalSprite = "bttn_off_grey_001";
                break;

            case SWITCHTYPE.OFF:
                m_uspON.normalSprite = "bttn_on_grey_001";
                m_uspOFF.normalSprite = "bttn_off_blue_001";
                break;

            default:
                break;
        }

        PlayerManagerCheck();
        SoundInstanceCheck();
    }

    public void ClickON()
    {
        SetPoupType(SWITCHTYPE.ON);
    }

    public void ClickOFF()
    {
        SetPoupType(SWITCHTYPE.OFF);
    }

    /// <summary>
    /// Returns the same keys that Start reads, so a saved choice is found again on the next start.
    /// </summary>
    string GetOptionPrefsKey()
    {
        string sVal = string.Empty;

        switch(m_eOptionType)
        {
            case OPTIONTYPE.ANIMALSOUND:
                sVal = "OptionAnimalSound";
                break;

            case OPTIONTYPE.EFFECTSOUND:
                sVal = "OptionEffectSound";
                break;

            case OPTIONTYPE.BGMSOUND:
                sVal = "OptionBGMSound";
                break;

            default:
                break;
        }

        return(sVal);
    }

    void PlayerManagerCheck()
    {
        if (null != PlayerManager.instance)
        {
            switch (m_eSwitchType)
            {
                case SWITCHTYPE.ON:
                    PlayerManager.instance.SetPrefs(GetOptionPrefsKey(), 1);
                    break;

                case SWITCHTYPE.OFF:
                    PlayerManager.instance.SetPrefs(GetOptionPrefsKey(), 0);
                    break;
            }
        }
        else
        {
            // Each call that finds no PlayerManager starts its own retry, so a choice made before
            // PlayerManager exists is still saved once it appears.
            StartCoroutine(DelayCheckPlayerManager(0.1f));
        }
    }

    IEnumerator DelayCheckPlayerManager(float delay)
    {
        yield return new WaitForSeconds(delay);
        PlayerManagerCheck();
    }

    void SoundInstanceCheck()
    {
        if (null == Soundmanager.instance)
        {
            StartCoroutine(DelaySoundInstanceCheck());
            return;
        }

        // The animal option switches both the automatic animal sound and the attack sound, and the
        // effect option switches both the effect sound and the animal click sound.
        switch (m_eOptionType)
        {
            case OPTIONTYPE.ANIMALSOUND:
                Soundmanager.instance.m_pAnimalAutoSound.gameObject.SetActive(StateValue());
                Soundmanager.instance.m_pAttackSound.gameObject.SetActive(StateValue());
                break;

            case OPTIONTYPE.BGMSOUND:
                Soundmanager.instance.m_pBGMSound.gameObject.SetActive(StateValue());
                break;

            case OPTIONTYPE.EFFECTSOUND:
                Soundmanager.instance.m_pEffectSound.gameObject.SetActive(StateValue());
                Soundmanager.instance.m_pAnimalClickSound.gameObject.SetActive(StateValue());
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// ON maps to true and OFF maps to false, and this is the value passed to SetActive.
    /// </summary>
    bool StateValue()
    {
        if (m_eSwitchType == SWITCHTYPE.OFF)
        {
            return false;
        }
        return true;
    }

    IEnumerator DelaySoundInstanceCheck()
    {
        yield return new WaitForSeconds(0.1f);
        SoundInstanceCheck();
    }
}
