using UnityEngine;

/// <summary>
/// Plays effect, intruder, animal and background sounds; kept across scene loads like MainGUI.
/// A source whose object OptionSelect switched off plays nothing.
/// </summary>
public class Soundmanager : MonoBehaviour
{
	private static Soundmanager _instance;
	public static Soundmanager instance
	{
		get {return _instance;}
	}

	public enum EFFECTSOUND
	{
		BUTTONCLICK,
		ATTACKTOUCH,
		ATTACKDIE,
		CREATEITEM,
		LEVELUP,
		XPUP,
		COINUP,
		ATTACKWARNING,
		CREATEATTACK,
	}
	public enum ATTACKSOUND
	{
		DIE,
	}
	public enum ANIMALSOUND
	{
		CHICHSOUND1,
		CHICHSOUND2,
		CHICHENSOUND1,
		CHICHENSOUND2,
		TURKEYSOUND1,
		TURKEYSOUND2,
		STAGE3SOUND1,
		STAGE3SOUND2,
	}

	public AudioSource m_pEffectSound;
	public AudioSource m_pAttackSound;
	public AudioSource m_pAnimalAutoSound;
	public AudioSource m_pAnimalClickSound;
	public AudioSource m_pBGMSound;

	// Clips are indexed by the enum values above.
	public AudioClip[] m_acEffect;
	public AudioClip[] m_acAttack;
	public AudioClip[] m_acAnimal;

	public NGAdmob m_pAds;

	void Start ()
	{
		if(_instance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			_instance = this;

			// The saved option switches apply from the start; a missing key counts as on.
			m_pAnimalAutoSound.gameObject.SetActive(0 != PlayerPrefs.GetInt("OptionAnimalSound", 1));
			m_pAttackSound.gameObject.SetActive(0 != PlayerPrefs.GetInt("OptionAnimalSound", 1));
			m_pEffectSound.gameObject.SetActive(0 != PlayerPrefs.GetInt("OptionEffectSound", 1));
			m_pAnimalClickSound.gameObject.SetActive(0 != PlayerPrefs.GetInt("OptionEffectSound", 1));
			m_pBGMSound.gameObject.SetActive(0 != PlayerPrefs.GetInt("OptionBGMSound", 1));
			if(m_pBGMSound.gameObject.activeSelf)	m_pBGMSound.Play();
		}
	}

	public void EffectSoundPlay(EFFECTSOUND eType)
	{
		Play(m_pEffectSound, m_acEffect, (int)eType);
	}

	public void AttackSoundPlay(ATTACKSOUND eType)
	{
		Play(m_pAttackSound, m_acAttack, (int)eType);
	}

	public void AnimalSoundPlay(ANIMALSOUND eType)
	{
		Play(m_pAnimalAutoSound, m_acAnimal, (int)eType);
	}

	public void AnimalSoundPlayClick(ANIMALSOUND eType)
	{
		Play(m_pAnimalClickSound, m_acAnimal, (int)eType);
	}

	private void Play(AudioSource pSource, AudioClip[] acClip, int nIndex)
	{
		if(null == pSource || !pSource.gameObject.activeSelf)	return;
		if(null == acClip || nIndex >= acClip.Length)	return;

		pSource.PlayOneShot(acClip[nIndex]);
	}
}
