/*
 * Runs timed waves of intruders that spawn at a corner of the farm and walk to animals to make
 * them sick. Update counts unpaused seconds. Two seconds before the wave interval, which comes
 * from UpgradeManager's attack level, it sounds a warning, shows the alert icon and starts
 * DelayCreateAttack, which calls CreateAttack if any animal is not in CURE. CreateAttack adds one
 * attacker to m_lpAttack, or only redirects the existing ones once m_nMaxCount is reached.
 * TargetMove pairs attackers with animals by list index and tweens them over, and
 * DelayAttackAnimal strikes on arrival only if the attacker is still listed, so removal through
 * ClickDeleteAttackObject or AllDeleteAttack cancels a pending strike.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttackManager : MonoBehaviour 
{
	enum ATTACKSTATE
	{
		TARGETATTACK,//타겟공격
		NOTARGET,//타겟공격이 아닌상태
	}

	static AttackManager _instance;
	public static AttackManager instance
	{
		get 
		{
			return _instance;
		}
	}


	/// <summary>
	/// Keeps the first instance as the shared one and destroys the GameObject of any later copy;
	/// the wave interval is then loaded from UpgradeManager.
	/// </summary>
	void Start()
	{
		if (_instance)
		{
			DestroyImmediate(this.gameObject);
		}
		else
		{
			_instance = this;
		}
		UpgradeManagerInfo();
	}

	#region Value

	public GameObject m_goThis;//공격객체 담을변수
	private float m_fDTime = 0.0f;//공격 생성 시간 값초기화
	/// <summary>
	/// Seconds between waves; 60 until UpgradeManagerInfo can read the attack upgrade level.
	/// </summary>
	private float m_fCreateTime = 60;//공격 생성 시간 값
	/// <summary>
	/// Suffix that keeps the names "AttackInfo"+n and "Attack"+n apart, so ClickDeleteAttackObject
	/// can match one attacker by name; it advances only after the child model has been made.
	/// </summary>
	private int m_nCreateCount = 0;//공격 생성 숫자
	/// <summary>
	/// Live attackers in spawn order; that order decides which animal each one targets in
	/// TargetMove, and membership decides whether a pending strike still lands.
	/// </summary>
	public List<AttackInfo> m_lpAttack = new List<AttackInfo> ();

	ATTACKSTATE m_eAttackState = ATTACKSTATE.NOTARGET;

	public GameObject m_goAttackIcon;

	public AttackLevelInfo m_pAttackInfo;
	#endregion

	#region Random Value
	private int nSpawnCorner;
	private int nAddIndex;
	#endregion

	#region UpgradeManager Info
	/// <summary>
	/// Converts the attack upgrade value from minutes to seconds, so a value of 2 gives 120; while
	/// UpgradeManager has no instance it retries every 0.1 seconds through UpgradeManagerCheck.
	/// </summary>
	public void UpgradeManagerInfo()
	{
		if(null == UpgradeManager.instance)
		{

			StartCoroutine(UpgradeManagerCheck());
			return;
		}
		
		m_fCreateTime = UpgradeManager.instance.m_pAttackTime[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.ATTACK]].m_nValue * 60f;
	}
	
	IEnumerator UpgradeManagerCheck()
	{
		yield return  new WaitForSeconds(0.1f);
		UpgradeManagerInfo();
	}
	#endregion
	
	void Update()
	{
		// The timer stands still, and no wave can start, while the camera is in DISPOSE mode, play
		// is paused, the shop or upgrade panel is open, or a coin purchase popup clone exists.
		if(null != MainCameraControl.instance)
		{
			if(MainCameraControl.instance.m_eControlType == MainCameraControl.CONTROLTYPE.DISPOSE)
			{
				return;
			}
		}

		if (null != PlayScene.instance)
		{
			if (PlayScene.instance.m_bPlayPaused) return;
		}
		if(null != PlayScene.instance)
		{
			if(PlayScene.instance.m_pShop.gameObject.active)
				return;
			else if(PlayScene.instance.m_pUpgrade.gameObject.active)
				return;
		}

		if(null != GameObject.Find("PopupBuyCoinSelectBG(Clone)"))
			return;

		m_fDTime += Time.deltaTime;

		// The check fires two seconds early to match the two second wait in DelayCreateAttack, so
		// with 60 seconds the warning comes at 58 and the attacker at 60; the interval is read
		// again each time, so an upgrade takes effect from the next wave.
		if (m_fDTime >= m_fCreateTime - 2f)
		{
			m_fDTime = 0f;
			m_fCreateTime = UpgradeManager.instance.m_pAttackTime[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.ATTACK]].m_nValue * 60f;
			Debug.Log("m_fCreateTime : " + m_fCreateTime);
			if(null == Soundmanager.instance)
			{
				Debug.LogError("Soundmanager.instance : Null");
			}
			else
			{
				Soundmanager.instance.EffectSoundPlay(Soundmanager.EFFECTSOUND.ATTACKWARNING);
			}
			m_goAttackIcon.SetActive(true);
			StartCoroutine(DelayCreateAttack());
		}
	}

	#region Attack Create / Delete / Click
	/// <summary>
	/// Builds one attacker: an AttackInfo root at a random farm corner, an Attack model child at
	/// its origin, a shadow and an appearance effect; four seconds later CreateDelayMove sends
	/// every listed attacker after a target.
	/// </summary>
	void CreateAttack()
	{
		// At the cap no new attacker is made, but the wave still sends the existing ones toward
		// the current targets.
		if(m_pAttackInfo.m_nMaxCount <= m_lpAttack.Count)
		{
			TargetMove();
			return;
		}
		if(null == AnimalManager.instance)
		{
			return;
		}
		m_lpAttack.Add (( (GameObject)Instantiate(Resources.Load("Attack/AttackInfo"))).GetComponent<AttackInfo>());
		
		int nIndex = m_lpAttack.Count - 1;
		
		if(null == m_lpAttack[nIndex])
		{
			Debug.Log("m_lpAttack[nIndex] : Null");
			return;
		}
		
		m_lpAttack[nIndex].name = "AttackInfo" + m_nCreateCount;
		m_lpAttack[nIndex].transform.parent = m_goThis.transform;
		
		// Picks one of four corners built from the x and z of the current farm level's MINPOSITION
		// and MAXPOSITION.
		nSpawnCorner = Random.Range (0, 4);
		
		if(null == UpgradeManager.instance)
		{
			Debug.LogError("UpgradeManager.instance : Null");
			return;
		}
		
		// Case 0 gives min x and min z, 1 gives min x and max z, 2 gives max x and min z, 3 gives
		// max x and max z; y is 0 in every case.
		switch (nSpawnCorner)
		{
		case 0:
			m_lpAttack[nIndex].transform.localPosition = new Vector3(UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].x, 0, 
			                                                         UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].z);
			break;
		case 1:
			m_lpAttack[nIndex].transform.localPosition = new Vector3(UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].x, 0, 
			                                                         UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].z);
			break;
		case 2:
			m_lpAttack[nIndex].transform.localPosition = new Vector3(UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].x, 0, 
			                                                         UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].z);
			break;
		case 3:
			m_lpAttack[nIndex].transform.localPosition = new Vector3(UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].x, 0, 
			                                                         UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].z);
			break;
		}
		
		m_lpAttack[nIndex].m_goChild = (GameObject) Instantiate (Resources.Load("Attack/Attack"));
		if(null == m_lpAttack[nIndex].m_goChild)
		{
			Debug.Log("m_pAttackTest.m_goChild : Null");
			return;
		}
		
		m_lpAttack[nIndex].m_goChild.name = "Attack" + m_nCreateCount;
		m_lpAttack[nIndex].m_goChild.transform.parent = m_lpAttack[nIndex].transform;
		m_lpAttack[nIndex].m_goChild.transform.localPosition = Vector3.zero;
		m_nCreateCount++;

		// The shadow sits 0.1 above the model at 2.5 times its scale; the effect takes the model's
		// world position raised by 0.1 and is destroyed after 3 seconds.
		m_lpAttack[nIndex].m_goShadow = Instantiate(EffectManager.instance.m_goObjectShadow) as GameObject;
		m_lpAttack[nIndex].m_goShadow.transform.parent = m_lpAttack[nIndex].m_goChild.transform;
		m_lpAttack[nIndex].m_goShadow.transform.localPosition = new Vector3(0,0.1f,0);
		m_lpAttack[nIndex].m_goShadow.transform.localScale = Vector3.one * 2.5f;
		GameObject goEffect = Instantiate(EffectManager.instance.GetEffectType(EffectManager.EFFECTTYPE.ATTACKAPPEARANCE)) as GameObject;
		goEffect.transform.localPosition = m_lpAttack[nIndex].m_goChild.transform.position;
		goEffect.transform.localPosition = new Vector3(goEffect.transform.localPosition.x, goEffect.transform.localPosition.y + 0.1f, goEffect.transform.localPosition.z);

		m_lpAttack[nIndex].SetAnimatorType(AttackInfo.ANIMATORTYPE.IdleWalk);
		DestroyObject(goEffect, 3f);
		if(null == Soundmanager.instance)
		{
			Debug.LogError("Soundmanager.instance : Null");
		}
		else
		{
			Soundmanager.instance.EffectSoundPlay(Soundmanager.EFFECTSOUND.CREATEATTACK);
		}
		StartCoroutine(CreateDelayMove());
	}

	/// <summary>
	/// Sends attacker i toward the i-th animal not in CURE, turning it for one second and then
	/// moving it for three; if AnimalManager or its data is missing, it retries every second until
	/// both exist.
	/// </summary>
	void TargetMove()
	{
		if(null == AnimalManager.instance)
		{
			StartCoroutine(DelayMove(1f));
			return;
		}
		if(null == AnimalManager.instance.GetAnimalData())
		{
			StartCoroutine(DelayMove(1f));
			return;
		}
		
		List<Vector3> vListPosition = new List<Vector3>();
		List<Vector3> vListLocalPosition = new List<Vector3>();
		List<AnimalInfo> lpTarget = new List<AnimalInfo>();
		if(0 < AnimalManager.instance.GetAnimalData().Count)
		{
			for (int i = 0; i < AnimalManager.instance.GetAnimalData().Count; i++)
			{
				if(AnimalManager.instance.GetAnimalData()[i].GetNowState() != AnimalManager.ANIMALSTATE.CURE)
				{
					vListPosition.Add(AnimalManager.instance.GetAnimalData()[i].m_goChild.transform.position);
					vListLocalPosition.Add(AnimalManager.instance.GetAnimalData()[i].m_goChild.transform.localPosition);
					lpTarget.Add(AnimalManager.instance.GetAnimalData()[i]);
				}
			}
		}
		else
		{
			// With no animals at all nothing moves and no retry is scheduled.
			return;
		}
		
		if (m_lpAttack.Count == 0)
		{
			return;
		}

		// Pairing is by index, so with three attackers and two eligible animals only attackers 0
		// and 1 move, and with one attacker and three animals only the first animal is targeted.
		for (int i = 0; i < vListPosition.Count; i++)
		{
			if(i + 1 <= m_lpAttack.Count)
			{
				// LookAt is used only to read the yaw toward the target; the old angles are put
				// back so the rotation tween can turn from them to that yaw.
				Vector3 vEulerAngles = m_lpAttack [i].transform.eulerAngles;
				m_lpAttack [i].transform.LookAt (vListPosition [i]);
				float y = m_lpAttack [i].transform.eulerAngles.y;
				m_lpAttack [i].transform.eulerAngles = vEulerAngles;

				// Each attacker's tweens are made on its first move and restarted on later ones.
				TweenRotation tr = m_lpAttack[i].GetComponent<TweenRotation>();
				if(null == tr)
					tr = m_lpAttack[i].gameObject.AddComponent<TweenRotation>();
				tr.from = m_lpAttack[i].transform.eulerAngles;
				tr.to = new Vector3(0, y, 0);
				tr.duration = 1f;
				m_lpAttack[i].AniMove();
				tr.ResetToBeginning();
				tr.Play(true);
				m_lpAttack[i].SetAnimatorType(AttackInfo.ANIMATORTYPE.IdleWalk);
				TweenPosition tp = m_lpAttack[i].GetComponent<TweenPosition>();
				if(null == tp)
					tp = m_lpAttack[i].gameObject.AddComponent<TweenPosition>();
				tp.from = m_lpAttack[i].transform.localPosition;
				tp.to = vListLocalPosition[i];
				// The move starts once the one second turn is over; the strike is scheduled at
				// delay plus duration, 4 seconds, when the move ends.
				tp.delay = 1f;
				tp.duration = 3f;
				tp.ResetToBeginning();
				tp.Play(true);
				StartCoroutine(DelayAttackAnimal(m_lpAttack[i], lpTarget[i], tp.delay + tp.duration));
				GameObject goEffect = Instantiate(EffectManager.instance.GetEffectType(EffectManager.EFFECTTYPE.ATTACKMOVE)) as GameObject;
				goEffect.transform.localPosition = m_lpAttack[i].transform.position;
				goEffect.transform.localPosition = new Vector3(goEffect.transform.localPosition.x, goEffect.transform.localPosition.y + 0.1f, goEffect.transform.localPosition.z);
				DestroyObject(goEffect, 3f);
			}
		}
	}

	void OnGUI()
	{
	}

	IEnumerator DelayMove(float delay)
	{
		yield return new WaitForSeconds(delay);
		TargetMove();
	}

	IEnumerator DelayAttackAnimal(AttackInfo pAttack, AnimalInfo pTarget, float delay)
	{
		yield return new WaitForSeconds(delay);
		// An intruder still alive when it arrives makes its target sick, unless it has died.
		if(m_lpAttack.Contains(pAttack) && null != pTarget && AnimalManager.ANIMALSTATE.DIE != pTarget.GetNowState())
			pTarget.SendMessage("AnimalAttack");
	}
	/// <summary>
	/// Four seconds after a spawn, sends all listed attackers, the new one included, toward their
	/// targets.
	/// </summary>
	IEnumerator CreateDelayMove()
	{
		yield return new WaitForSeconds(4f);
		TargetMove();
	}

	/// <summary>
	/// Creates the attacker only if at least one animal is not in CURE; when none qualifies,
	/// including when there are no animals, this wave makes no attacker.
	/// </summary>
	IEnumerator DelayCreateAttack()
	{
		yield return new WaitForSeconds(2f);
		Debug.Log ("DelayCreateAttack() : ");
		if(0 < AnimalManager.instance.GetAnimalData().Count)
		{
			for (int i = 0; i < AnimalManager.instance.GetAnimalData().Count; i++)
			{
				if(AnimalManager.instance.GetAnimalData()[i].GetNowState() != AnimalManager.ANIMALSTATE.CURE)
				{
					m_eAttackState = ATTACKSTATE.TARGETATTACK;
					CreateAttack();
					break;
				}
			}
		}
	}

	void CreateAttackCheck()
	{
	}

	/// <summary>
	/// Takes the entry whose root name equals sName out of m_lpAttack without destroying its
	/// objects; its pending strike is then skipped, and the alert icon hides once the list is
	/// empty.
	/// </summary>
	void ClickDeleteAttackObject(string sName)
	{
		Debug.Log("ClickDeleteAttackObject()");
		if(m_lpAttack.Count == 0)
		{
			return;
		}
		for (int i = 0; i < m_lpAttack.Count; i++)
		{
		
			if(sName == m_lpAttack[i].name)
			{
				
				m_lpAttack.Remove(m_lpAttack[i]);
			}
		}
		if( null != m_lpAttack )
		{
			if( 0 >= m_lpAttack.Count)
			{
				m_goAttackIcon.SetActive(false);
			}

		}
	}

	/// <summary>
	/// Destroys each attacker's HP bar object and its m_goThis, then empties the list so that no
	/// pending strike lands.
	/// </summary>
	public void AllDeleteAttack()
	{
		for (int i = 0; i < m_lpAttack.Count; i++)
		{
			DestroyObject(m_lpAttack [i].m_pHp.gameObject);
			DestroyObject(m_lpAttack [i].m_goThis);
		}
		
		m_lpAttack.Clear();
		
		// Restarting the timer puts the next warning a full interval, less two seconds, away.
		m_fDTime = 0;
		if( null != m_lpAttack )
		{
			if( 0 >= m_lpAttack.Count)
			{
				m_goAttackIcon.SetActive(false);
			}
		}
	}
	#endregion

	public void AlertIconClick()
	{
		Debug.Log ("AlertIconClick()");
		// Forwards the tap to every live attacker, from the last, since one that dies leaves the list.
		for (int i = m_lpAttack.Count - 1; i >= 0; i--)
		{
			m_lpAttack [i].AttackIconCLick ();
		}
	}
}
