/*
 * Runs one farm animal as a timed request cycle. While the animal is in GROWING or PROCESSING,
 * Update counts down a wait and then raises the next request, which is chosen from m_eOldState
 * (the request answered last). AnimalClick answers a request by calling SetState, which records
 * the old state, refreshes the balloon and settles coins or XP through GetStatePoint, and
 * AnimalStep swaps the child model for the next growth step. LateUpdate keeps the floating UI
 * objects over the model, and AutoAnimatorIdle plays random idles and short walks that
 * GetMovePositionCheck keeps inside the farm limits.
 */
using System;
using UnityEngine;
public class AnimalInfo : MonoBehaviour {

	/// <summary>
	/// Parent for every model made by AnimalStep; the new model's local position and rotation are
	/// set relative to it.
	/// </summary>
	public GameObject m_goThis = null;
	/// <summary>
	/// Current visible model. AnimalStep destroys it and replaces it, so other objects must not
	/// keep a reference to an old model across a step.
	/// </summary>
	public GameObject m_goChild = null;

	[HideInInspector] public AnimalManager.ANIMALSTEP m_eNowStep = AnimalManager.ANIMALSTEP.STEP1;
	[HideInInspector] public AnimalManager.ANIMALTYPE m_eNowType = AnimalManager.ANIMALTYPE.TYPE1;
	[HideInInspector] public AnimalManager.ANIMALSTATE m_eNowState = AnimalManager.ANIMALSTATE.GROWING;
	/// <summary>
	/// Request to resume after leaving CURE. It is set only when CURE is entered from GROWING or
	/// PROCESSING.
	/// </summary>
	[HideInInspector] public AnimalManager.ANIMALSTATE m_eCureState;
	/// <summary>
	/// State held before the current one. In GROWING or PROCESSING it is the request just answered:
	/// GrowAndProcessingTime uses it to pick the next request, and GetStatePoint uses it to pick
	/// the payout.
	/// </summary>
	[HideInInspector] public AnimalManager.ANIMALSTATE m_eOldState;
	/// <summary>
	/// Seconds counted while in GROWING or PROCESSING. It resets to 0 each time a wait ends.
	/// </summary>
	private float m_fStatedTime = 0;
	/// <summary>
	/// Length of the current wait. Start and each finished wait reload it from the growing-time
	/// table for the current type and step.
	/// </summary>
	private float m_fStateLimitTime = 2f;
	private float m_fStateLimitMinTime = 40f;
	private float m_fStateLimitMaxTime = 60f;
	private Animator m_pAnimator = null;
	private AnimalStateUI m_pStateUI = null;
	
	public DisposeUI m_pDisposeUI = null;
	public DisposeUI m_pAnimalPopupUI = null;
	/// <summary>
	/// WASMADE marks an animal already on the farm that is being moved, so cancelling puts it back
	/// at m_vWasMadeOldPosition. MADE marks a new placement, so cancelling refunds the buy price.
	/// </summary>
	public enum DISPOSESTATE
	{
		WASMADE = 0,
		MADE,
	}
	[HideInInspector] public DISPOSESTATE m_eDisposeState = DISPOSESTATE.WASMADE;				//가축의 위치 상태

	/// <summary>
	/// The value is passed as the integer "AniState" to the Animator, so the numbers 0 to 6 must
	/// match the animator's transitions.
	/// </summary>
	public enum ANIMATORTYPE
	{
		Idle = 0,
		IdleWalk,
		IdleRandom1,
		IdleRandom2,
		IdleSick,
		IdleEvent1,
		IdleEvent2,
	}
	[HideInInspector] public ANIMATORTYPE m_eOldAniType = ANIMATORTYPE.Idle;
	[HideInInspector] public ANIMATORTYPE m_eNowAniType = ANIMATORTYPE.Idle;
	private float m_fAniTime = 0;
	/// <summary>
	/// Length of the random, event and walk animations. The walk tweens (0.5 s delay plus 1.5 s
	/// move) also end at 2 s.
	/// </summary>
	private float m_fAniLimitTime = 2f;
	/// <summary>
	/// Idle time before a random idle or walk starts. It is re-rolled between 5 and 10 s after each
	/// pick.
	/// </summary>
	private float m_fAniRandomLimitTime;

	/// <summary>
	/// Creation time used for the age shown in the info popup. The age is counted from this time
	/// cut down to the hour.
	/// </summary>
	public DateTime m_dCreateDate;
	/// <summary>
	/// Position the model returns to when a move of an existing animal is cancelled.
	/// </summary>
	[HideInInspector] public Vector3 m_vWasMadeOldPosition = Vector3.one;

	private float m_fSoundPlaydTime = 0;
	private float m_fSoundPlayTime = 3f;

	public GameObject m_goShadow = null;
	public DisposeUI m_pInfoIcon = null;
	private float m_fShadowScale = 0;

	private bool m_bSaveStateActive = true;
	/// <summary>
	/// Added to the model's world position when the info icon is placed.
	/// </summary>
	public Vector3 m_vInfoIconOffset = Vector3.zero;

	private float m_fMoveEffectTime = 0;
	/// <summary>
	/// Interval between dust effects while walking.
	/// </summary>
	private float m_fMoveEffectLimitTime = 0.8f;

	private float m_fMoveMinX = -10f;
	private float m_fMoveMaxX = 3f;
	private float m_fMoveMinZ = 11f;
	private float m_fMoveMaxZ = 25f;

	// Use this for initialization
	void Start () {
		// An Animator is optional. Without one, SetAnimatorType only logs and still keeps the
		// animation type and walk tweens.
		if(null != m_goChild.GetComponent<Animator>())
		{
			m_pAnimator = m_goChild.GetComponent<Animator>();
		}

		if(m_pStateUI == null)
		{
			// The state balloon is a separate scene object named after this animal. It starts
			// hidden, and SetStateUI shows it again for request states.
			GameObject obj = (GameObject)GameObject.Instantiate( Resources.Load("Prefabs/AnimalState") );
			obj.name = name;
			m_pStateUI = obj.GetComponent<AnimalStateUI>();
			m_pStateUI.gameObject.SetActive(false);
		}

		// The first wait uses the table entry for the type and step set before Start runs.
		m_fStateLimitTime = AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_fGrowingTime[(int)m_eNowStep];
		// The first random idle waits between 5 and 10 s.
		m_fAniRandomLimitTime = UnityEngine.Random.Range(5f, 10f);
		
		// A sick or dead animal starts in IdleSick; every other state starts in Idle.
		if(m_eNowState == AnimalManager.ANIMALSTATE.CURE || m_eNowState == AnimalManager.ANIMALSTATE.DIE)
		{
			SetAnimatorType(ANIMATORTYPE.IdleSick);
		}
		else
		{
			SetAnimatorType(ANIMATORTYPE.Idle);
		}

		// Brings the balloon in line with a state that may have been restored before Start, for
		// example CURE showing the care sprite.
		SetStateUI();

		// The first ambient sound comes 3 to 6 s after start.
		m_fSoundPlayTime = UnityEngine.Random.Range(3f, 6f);

		if(m_pInfoIcon == null)
		{
			// The info icon is made hidden. SetStateActive(false) shows it, and LateUpdate moves
			// it only while it is active.
			GameObject obj = (GameObject)GameObject.Instantiate( Resources.Load("Prefabs/AnimalInfoButton") );
			obj.name = name;

			m_pInfoIcon = obj.GetComponent<DisposeUI>();
			m_pInfoIcon.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Each return freezes all timers for this frame: sound, state wait and animation. Because
		// they only add Time.deltaTime, a paused animal resumes where it stopped and does not
		// catch up.
		if(null != MainCameraControl.instance && MainCameraControl.instance.m_eControlType == MainCameraControl.CONTROLTYPE.DISPOSE)
		{
			return ;
		}

		if(null != PlayScene.instance && PlayScene.instance.m_bPlayPaused)
		{
			return ;
		}

		if(null != PlayScene.instance)
		{
			if(PlayScene.instance.m_pShop.gameObject.active)
			{
				return ;
			}

			if(PlayScene.instance.m_pUpgrade.gameObject.active)
			{
				return ;
			}
		}

		// GameObject.Find searches by name every frame and only finds active objects, so the
		// buy-coin popup blocks the animal only while it is shown.
		if(null != GameObject.Find("PopupBuyCoinSelectBG(Clone)"))
		{
			return ;
		}

		// A dead animal stops sound, state and animation updates. LateUpdate still moves its UI.
		if(m_eNowState == AnimalManager.ANIMALSTATE.DIE)
		{
			return ;
		}
		// Sound, state wait and idle animation run in this order, each with its own timer.
		AutoSoundPlay();
		AnimalStateUpdate();
		AutoAnimatorIdle();
	}

	/// <summary>
	/// Plays an ambient sound at random 3 to 6 s intervals. Steps 1 to 4 share one sound; step 5
	/// picks one by stage level, and any other stage level plays nothing.
	/// </summary>
	private void AutoSoundPlay()
	{
		m_fSoundPlaydTime += Time.deltaTime;
		if(m_fSoundPlaydTime >= m_fSoundPlayTime)
		{
			m_fSoundPlaydTime = 0;

			// A new interval is drawn after each play, so the sounds of several animals drift
			// apart.
			m_fSoundPlayTime = UnityEngine.Random.Range(3f, 6f);

			if(null == Soundmanager.instance)
			{
				Debug.LogError("Soundmanager.instance : Null");
			}
			else
			{
				// A missing stage manager only matters at STEP5, where the stage level is read.
				switch(m_eNowStep)
				{
				case AnimalManager.ANIMALSTEP.STEP1:
				case AnimalManager.ANIMALSTEP.STEP2:
				case AnimalManager.ANIMALSTEP.STEP3:
				case AnimalManager.ANIMALSTEP.STEP4:
					Soundmanager.instance.AnimalSoundPlay(Soundmanager.ANIMALSOUND.CHICHSOUND1);
					break;
				case AnimalManager.ANIMALSTEP.STEP5:
					if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL1)
					{
						Soundmanager.instance.AnimalSoundPlay(Soundmanager.ANIMALSOUND.CHICHENSOUND1);
					}
					else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL2)
					{
						Soundmanager.instance.AnimalSoundPlay(Soundmanager.ANIMALSOUND.TURKEYSOUND1);
					}
					else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL3)
					{
						Soundmanager.instance.AnimalSoundPlay(Soundmanager.ANIMALSOUND.STAGE3SOUND1);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Moves the animal one growth step forward: it settles the growth request, destroys the
	/// current model, and builds the model for the new step at the same local position and rotation
	/// with a fresh shadow. At STEP5 it returns at once, so processing clicks that call it change
	/// nothing here.
	/// </summary>
	private void AnimalStep()
	{
		string sFile = string.Empty;
		// STEP5 is the last step. The step index is not raised past it.
		if(m_eNowStep == AnimalManager.ANIMALSTEP.STEP5)
		{
			return ;
		}

		Vector3 vPosition = Vector3.zero;
		Vector3 vRotation = Vector3.zero;
		string sName = m_goChild.name;

		switch(m_eNowStep)
		{
		case AnimalManager.ANIMALSTEP.STEP1:
		case AnimalManager.ANIMALSTEP.STEP2:
		case AnimalManager.ANIMALSTEP.STEP3:
			// SetState runs before the step is raised, so GetStatePoint pays the growth XP of the
			// step being left.
			SetState(AnimalManager.ANIMALSTATE.GROWING);

			vPosition = m_goChild.transform.localPosition;
			// The rotation is copied back onto the new model.
			vRotation = m_goChild.transform.localEulerAngles;
			// DestroyObject removes the old model at the end of the frame, and its shadow with it,
			// since shadows made here are its children.
			DestroyObject(m_goChild);
			m_eNowStep = (AnimalManager.ANIMALSTEP)((int)m_eNowStep + 1);
			break;
		case AnimalManager.ANIMALSTEP.STEP4:
			// Leaving STEP4 enters PROCESSING. The next finished wait sees GROWINGGROWTH at STEP5
			// and raises PROCESSINGWATER.
			SetState(AnimalManager.ANIMALSTATE.PROCESSING);

			vPosition = m_goChild.transform.localPosition;
			vRotation = m_goChild.transform.localEulerAngles;
			DestroyObject(m_goChild);
			m_eNowStep = (AnimalManager.ANIMALSTEP)((int)m_eNowStep + 1);
			break;
		case AnimalManager.ANIMALSTEP.STEP5:
			SetState(AnimalManager.ANIMALSTATE.PROCESSING);

			break;
		}

		// This switch runs on the raised step, so it picks the model for the step just entered.
		switch(m_eNowStep)
		{
		case AnimalManager.ANIMALSTEP.STEP1:
			if(null != StageInfoManager.instance)
			{
				if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL1)
				{
					sFile = "Animal/Stage2/Step1";	
				}
				else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL2)
				{
					sFile = "Animal/Stage2/Step1";	
				}
				else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL3)
				{
					sFile = "Animal/Stage3/Step1";	
				}
			}
			break;
		case AnimalManager.ANIMALSTEP.STEP2:
			if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL1)
			{
				sFile = "Animal/Stage1/Step2";	
			}
			else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL2)
			{
				sFile = "Animal/Stage2/Step2";	
			}
			else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL3)
			{
				sFile = "Animal/Stage3/Step2";	
			}
			break;
		case AnimalManager.ANIMALSTEP.STEP3:
			if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL1)
			{
				sFile = "Animal/Stage1/Step3";	
			}
			else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL2)
			{
				sFile = "Animal/Stage2/Step3";	
			}
			else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL3)
			{
				if(m_eNowType == AnimalManager.ANIMALTYPE.TYPE1)
				{
					sFile = "Animal/Stage3/Step3_1";
				}
				else if(m_eNowType == AnimalManager.ANIMALTYPE.TYPE2)
				{
					sFile = "Animal/Stage3/Step3_2";	
				}
			}
			break;
		case AnimalManager.ANIMALSTEP.STEP4:
			// The type must have an entry for the current stage in GetType4FileName, since its
			// result goes straight to Resources.Load.
			sFile = GetType4FileName();
			break;
		case AnimalManager.ANIMALSTEP.STEP5:
			sFile = GetType5FileName();
			// Reaching the last step also opens the growth popup.
			PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.GROWTHPOPUP);
			break;
		}

		// Resources.Load takes the path relative to a Resources folder, without an extension.
		m_goChild = (GameObject)GameObject.Instantiate( Resources.Load(sFile) );
		// The new model keeps the old model's name.
		m_goChild.name = sName;
		m_goChild.transform.parent = m_goThis.transform;
		m_goChild.transform.localPosition = vPosition;
		m_goChild.transform.localEulerAngles = vRotation;

		// The old model's Animator is dropped and the new one is taken, so SetAnimatorType drives
		// the current model.
		if(null != m_pAnimator)
		{
			m_pAnimator = null;
		}
		if(null != m_goChild.GetComponent<Animator>())
		{
			m_pAnimator = m_goChild.GetComponent<Animator>();
		}

		// The shadow is a copy of EffectManager's template. Its scale grows with the step, from
		// 1.5 at STEP1 to 2 at STEP5.
		m_goShadow = GameObject.Instantiate(EffectManager.instance.m_goObjectShadow) as GameObject;
		switch(m_eNowStep)
		{
		case AnimalManager.ANIMALSTEP.STEP1:
			m_fShadowScale = 1.5f;
			break;
		case AnimalManager.ANIMALSTEP.STEP2:
			m_fShadowScale = 1.6f;
			break;
		case AnimalManager.ANIMALSTEP.STEP3:
			m_fShadowScale = 1.8f;
			break;
		case AnimalManager.ANIMALSTEP.STEP4:
			m_fShadowScale = 1.9f;
			break;
		case AnimalManager.ANIMALSTEP.STEP5:
			m_fShadowScale = 2f;
			break;
		}
		// Parenting to the model makes the shadow follow the model and be removed with it at the
		// next step.
		m_goShadow.transform.parent = m_goChild.transform;
		m_goShadow.transform.localPosition = new Vector3(0f, 0.1f, 0f);
		m_goShadow.transform.localScale = Vector3.one * m_fShadowScale;
	}

	/// <summary>
	/// Maps the animal type to a Stage2 step-3 model path: TYPE1 to _1, TYPE2 and TYPE3 to _2, and
	/// any other type to an empty string.
	/// </summary>
	private string GetType3FileName()
	{
		string sFileName = string.Empty;
		switch(m_eNowType)
		{
		case AnimalManager.ANIMALTYPE.TYPE1:
			sFileName = "Animal/Stage2/Step3_1";
			break;
		case AnimalManager.ANIMALTYPE.TYPE2:
		case AnimalManager.ANIMALTYPE.TYPE3:
			sFileName = "Animal/Stage2/Step3_2";
			break;
		}

		return sFileName;
	}

	/// <summary>
	/// Picks the step-4 model by stage level and type. Types share models in some stages (for
	/// example Stage1 TYPE4 and TYPE5 both use Step4_3). An unlisted pair returns an empty string.
	/// </summary>
	private string GetType4FileName()
	{
		string sFileName = string.Empty;

		if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL1)
		{
			switch(m_eNowType)
			{
			case AnimalManager.ANIMALTYPE.TYPE1:
				sFileName = "Animal/Stage1/Step4_1";
				break;
			case AnimalManager.ANIMALTYPE.TYPE2:
			case AnimalManager.ANIMALTYPE.TYPE3:
				sFileName = "Animal/Stage1/Step4_2";
				break;
			case AnimalManager.ANIMALTYPE.TYPE4:
			case AnimalManager.ANIMALTYPE.TYPE5:
				sFileName = "Animal/Stage1/Step4_3";
				break;
			}
		}
		else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL2)
		{
			switch(m_eNowType)
			{
			case AnimalManager.ANIMALTYPE.TYPE1:
				sFileName = "Animal/Stage2/Step4_1";
				break;
			case AnimalManager.ANIMALTYPE.TYPE2:
				sFileName = "Animal/Stage2/Step4_2";
				break;
			case AnimalManager.ANIMALTYPE.TYPE3:
			case AnimalManager.ANIMALTYPE.TYPE4:
				sFileName = "Animal/Stage2/Step4_3";
				break;
			}
		}
		else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL3)
		{
			switch(m_eNowType)
			{
			case AnimalManager.ANIMALTYPE.TYPE1:
				sFileName = "Animal/Stage3/Step4_1";
				break;
			case AnimalManager.ANIMALTYPE.TYPE2:
				sFileName = "Animal/Stage3/Step4_2";
				break;
			}
		}
		return sFileName;
	}

	/// <summary>
	/// Picks the step-5 model by stage level and type. Each listed type has its own model: five
	/// types in Stage1, four in Stage2, two in Stage3. Any other pair returns an empty string.
	/// </summary>
	private string GetType5FileName()
	{
		string sFileName = string.Empty;
		
		if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL1)
		{
			switch(m_eNowType)
			{
			case AnimalManager.ANIMALTYPE.TYPE1:
				sFileName = "Animal/Stage1/Step5_1";
				break;
			case AnimalManager.ANIMALTYPE.TYPE2:
				sFileName = "Animal/Stage1/Step5_2";
				break;
			case AnimalManager.ANIMALTYPE.TYPE3:
				sFileName = "Animal/Stage1/Step5_3";
				break;
			case AnimalManager.ANIMALTYPE.TYPE4:
				sFileName = "Animal/Stage1/Step5_4";
				break;
			case AnimalManager.ANIMALTYPE.TYPE5:
				sFileName = "Animal/Stage1/Step5_5";
				break;
			}
		}
		else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL2)
		{
			switch(m_eNowType)
			{
			case AnimalManager.ANIMALTYPE.TYPE1:
				sFileName = "Animal/Stage2/Step5_1";
				break;
			case AnimalManager.ANIMALTYPE.TYPE2:
				sFileName = "Animal/Stage2/Step5_2";
				break;
			case AnimalManager.ANIMALTYPE.TYPE3:
				sFileName = "Animal/Stage2/Step5_3";
				break;
			case AnimalManager.ANIMALTYPE.TYPE4:
				sFileName = "Animal/Stage2/Step5_4";
				break;
			}
		}
		else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL3)
		{
			switch(m_eNowType)
			{
			case AnimalManager.ANIMALTYPE.TYPE1:
				sFileName = "Animal/Stage3/Step5_1";
				break;
			case AnimalManager.ANIMALTYPE.TYPE2:
				sFileName = "Animal/Stage3/Step5_2";
				break;
			}
		}

		return sFileName;
	}

	/// <summary>
	/// Only the two waiting states run a timer. Request states and CURE wait for a click, so no
	/// time passes for them.
	/// </summary>
	private void AnimalStateUpdate()
	{
		switch(m_eNowState)
		{
		case AnimalManager.ANIMALSTATE.GROWING:
			GrowAndProcessingTime();
			break;
		case AnimalManager.ANIMALSTATE.PROCESSING:
			GrowAndProcessingTime();
			break;
		case AnimalManager.ANIMALSTATE.GROWINGPREY:
			break;
		case AnimalManager.ANIMALSTATE.GROWINGLOVE:
			break;
		case AnimalManager.ANIMALSTATE.GROWINGGROWTH:
			break;
		case AnimalManager.ANIMALSTATE.PROCESSINGWATER:
			break;
		case AnimalManager.ANIMALSTATE.PROCESSINGPREY:
			break;
		case AnimalManager.ANIMALSTATE.PROCESSINGSPAWN:
			break;
		case AnimalManager.ANIMALSTATE.CURE:
			break;
		}
	}

	/// <summary>
	/// Counts the wait between requests. When it ends, the next request is chosen from the one
	/// answered last. Growing runs PREY, LOVE, GROWTH and back to PREY; at STEP5, GROWTH leads to
	/// the processing loop WATER, PREY, SPAWN, WATER.
	/// </summary>
	private void GrowAndProcessingTime()
	{
		m_fStatedTime += Time.deltaTime;
		if(m_fStatedTime >= m_fStateLimitTime)
		{
			m_fStatedTime = 0;
			// The limit for the next wait is read now, under the current step. After AnimalStep,
			// the first wait still uses the limit read under the previous step.
			m_fStateLimitTime = AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_fGrowingTime[(int)m_eNowStep];

			// If m_eOldState is GROWING, PROCESSING or CURE, no request is raised and the animal
			// waits again.
			switch(m_eOldState)
			{
			case AnimalManager.ANIMALSTATE.START:	//StartState
				{
					SetState(AnimalManager.ANIMALSTATE.GROWINGPREY);
				}
				break;
			case AnimalManager.ANIMALSTATE.GROWINGPREY:
				{
					SetState(AnimalManager.ANIMALSTATE.GROWINGLOVE);
				}
				break;
			case AnimalManager.ANIMALSTATE.GROWINGLOVE:
				{
					SetState(AnimalManager.ANIMALSTATE.GROWINGGROWTH);
				}
				break;
			case AnimalManager.ANIMALSTATE.GROWINGGROWTH:
				{
					// Example: GROWINGGROWTH answered at STEP4 runs AnimalStep, which raises the
					// step to STEP5, so this wait ends in PROCESSINGWATER.
					if(m_eNowStep == AnimalManager.ANIMALSTEP.STEP5)
					{
						SetState(AnimalManager.ANIMALSTATE.PROCESSINGWATER);
					}
					else
					{
						SetState(AnimalManager.ANIMALSTATE.GROWINGPREY);
					}
				}
				break;
			case AnimalManager.ANIMALSTATE.PROCESSINGWATER:
				{
					SetState(AnimalManager.ANIMALSTATE.PROCESSINGPREY);
				}
				break;
			case AnimalManager.ANIMALSTATE.PROCESSINGPREY:
				{
					SetState(AnimalManager.ANIMALSTATE.PROCESSINGSPAWN);
				}
				break;
			// Spawn leads back to water, so a grown animal repeats WATER, PREY, SPAWN for as long
			// as it lives.
			case AnimalManager.ANIMALSTATE.PROCESSINGSPAWN:
				{
					SetState(AnimalManager.ANIMALSTATE.PROCESSINGWATER);
				}
				break;
			case AnimalManager.ANIMALSTATE.CURE:
				break;
			case AnimalManager.ANIMALSTATE.GROWING:
				break;
			case AnimalManager.ANIMALSTATE.PROCESSING:
				break;
			}
		}
	}

	/// <summary>
	/// Makes the animal sick. It plays the hurt sound and a hit effect on the model, then clears
	/// every attack once no animal is left outside CURE.
	/// </summary>
	private void AnimalAttack()
	{
		// SetState saves the request to resume later only when the animal was in GROWING or
		// PROCESSING. Calling this again while already in CURE changes no state but still plays
		// the sound and effect.
		SetState(AnimalManager.ANIMALSTATE.CURE);
		if(null == Soundmanager.instance)
		{
			Debug.LogError("Soundmanager.instance : Null");
		}
		else
		{
			switch(m_eNowStep)
			{
			case AnimalManager.ANIMALSTEP.STEP1:
			case AnimalManager.ANIMALSTEP.STEP2:
			case AnimalManager.ANIMALSTEP.STEP3:
			case AnimalManager.ANIMALSTEP.STEP4:
				Soundmanager.instance.AnimalSoundPlay(Soundmanager.ANIMALSOUND.CHICHSOUND2);
				break;
			case AnimalManager.ANIMALSTEP.STEP5:
				if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL1)
				{
					Soundmanager.instance.AnimalSoundPlay(Soundmanager.ANIMALSOUND.CHICHENSOUND2);
				}
				else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL2)
				{
					Soundmanager.instance.AnimalSoundPlay(Soundmanager.ANIMALSOUND.TURKEYSOUND2);
				}
				else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL3)
				{
					Soundmanager.instance.AnimalSoundPlay(Soundmanager.ANIMALSOUND.STAGE3SOUND2);
				}
				break;
			}
		}

		// The effect is created without a parent, so its local position equals its world position.
		// It is lifted 0.1 and destroyed after 3 s.
		GameObject go = GameObject.Instantiate(EffectManager.instance.GetEffectType(EffectManager.EFFECTTYPE.ATTACKANIMAL1)) as GameObject;
		go.transform.localPosition =  m_goChild.transform.position;
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 0.1f, go.transform.localPosition.z);
				
		GameObject.Destroy(go, 3f);

		bool bAttack = false;
		// bAttack becomes true if any entry is not in CURE, so AllDeleteAttack runs only when
		// every animal is sick.
		for(int i = 0; i < AnimalManager.instance.GetAnimalData().Count; i++)
		{
			if(AnimalManager.instance.GetAnimalData()[i].GetNowState() != AnimalManager.ANIMALSTATE.CURE)
			{
				bAttack = true;
			}
		}

		if(!bAttack)
		{
			AttackManager.instance.AllDeleteAttack();
		}
	}

	/// <summary>
	/// Answers the current request. A dead animal opens the info popup. Waiting states ignore the
	/// click. Feed and cure first check the player's coins, and if coins fall short the click only
	/// opens the coin popup. A success plays a click effect 3 units above the model and a click
	/// sound.
	/// </summary>
	private void AnimalClick()
	{
		if(m_eNowState == AnimalManager.ANIMALSTATE.DIE)
		{
			SetAnimalInfoPopup();
			return;
		}

		// During a wait nothing happens: no effect and no sound.
		if(m_eNowState == AnimalManager.ANIMALSTATE.GROWING || m_eNowState == AnimalManager.ANIMALSTATE.PROCESSING)
		{
			return ;
		}

		// Only cure and the two feed requests cost coins. The check uses the same table values
		// that GetStatePoint later takes away.
		if(m_eNowState == AnimalManager.ANIMALSTATE.CURE || m_eNowState == AnimalManager.ANIMALSTATE.GROWINGPREY || m_eNowState == AnimalManager.ANIMALSTATE.PROCESSINGPREY)
		{
			// A missing player manager is logged here but the point check below still reads it.
			if(null == PlayerManager.instance)
			{
				Debug.LogError("PlayerManager.instance : Null");
			}
			if(m_eNowState == AnimalManager.ANIMALSTATE.CURE)
			{
				if(PlayerManager.instance.GetPoint() < AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nCure)
				{
					if(null == PopupManager.instance)
					{
						Debug.LogError("PopupManager.instance : Null");
						return ;
					}
					PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.COINCHECK);
					return ;
				}
			}
			else
			{
				Debug.Log("AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nFeed[(int)m_eNowStep] : " + AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nFeed[(int)m_eNowStep]);
				if(PlayerManager.instance.GetPoint() < AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nFeed[(int)m_eNowStep])
				{
					if(null == PopupManager.instance)
					{
						Debug.LogError("PopupManager.instance : Null");
						return ;
					}
					PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.COINCHECK);
					return ;
				}
			}
		}

		// Every branch calls SetState before anything reads the new step, so the payout belongs to
		// the request just answered.
		switch(m_eNowState)
		{
		case AnimalManager.ANIMALSTATE.GROWINGPREY:
		case AnimalManager.ANIMALSTATE.GROWINGLOVE:
			// Feed or love at STEP1 plays IdleEvent1; other steps play IdleEvent2.
			SetState(AnimalManager.ANIMALSTATE.GROWING);
			if(m_eNowStep == AnimalManager.ANIMALSTEP.STEP1)
			{
				SetAnimatorType(ANIMATORTYPE.IdleEvent1);
			}
			else
			{
				SetAnimatorType(ANIMATORTYPE.IdleEvent2);
			}
			break;
		case AnimalManager.ANIMALSTATE.GROWINGGROWTH:	//다음 단계로
			AnimalStep();
			break;
		case AnimalManager.ANIMALSTATE.PROCESSINGWATER:	//다음 단계로
		case AnimalManager.ANIMALSTATE.PROCESSINGPREY:
		case AnimalManager.ANIMALSTATE.PROCESSINGSPAWN:
			SetAnimatorType(ANIMATORTYPE.IdleEvent1);
			// The state becomes PROCESSING before AnimalStep, so the processing payout is settled
			// here. At STEP5 AnimalStep then returns without changes.
			SetState(AnimalManager.ANIMALSTATE.PROCESSING);
			AnimalStep();			
			break;
		case AnimalManager.ANIMALSTATE.CURE:
			SetAnimatorType(ANIMATORTYPE.Idle);
			// m_eOldState is the state held before sickness, so this returns there and charges the
			// cure cost. SetState then sets m_eOldState to m_eCureState, so the timer resumes the
			// request cycle from that point.
			SetState(m_eOldState);
			break;
		}

		// Reached only after a successful answer. An early return skips the effect and the sound.
		GameObject go = GameObject.Instantiate(EffectManager.instance.GetEffectType(EffectManager.EFFECTTYPE.UICLICK)) as GameObject;
		go.transform.localPosition =  m_goChild.transform.position;
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 3f, go.transform.localPosition.z);
		
		GameObject.Destroy(go, 3f);

		if(null == Soundmanager.instance)
		{
			Debug.LogError("Soundmanager.instance : Null");
		}
		else
		{
			switch(m_eNowStep)
			{
			case AnimalManager.ANIMALSTEP.STEP1:
			case AnimalManager.ANIMALSTEP.STEP2:
			case AnimalManager.ANIMALSTEP.STEP3:
			case AnimalManager.ANIMALSTEP.STEP4:
				Soundmanager.instance.AnimalSoundPlayClick(Soundmanager.ANIMALSOUND.CHICHSOUND2);
				break;
			case AnimalManager.ANIMALSTEP.STEP5:
				if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL1)
				{
					Soundmanager.instance.AnimalSoundPlayClick(Soundmanager.ANIMALSOUND.CHICHENSOUND2);
				}
				else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL2)
				{
					Soundmanager.instance.AnimalSoundPlayClick(Soundmanager.ANIMALSOUND.TURKEYSOUND2);
				}
				else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL3)
				{
					Soundmanager.instance.AnimalSoundPlayClick(Soundmanager.ANIMALSOUND.STAGE3SOUND2);
				}
				break;
			}
		}	
	}

	/// <summary>
	/// The only path that changes m_eNowState in this class. It keeps m_eOldState and m_eCureState
	/// consistent, updates the balloon, settles coins or XP, and sets the sick or normal animation
	/// when CURE is entered or left.
	/// </summary>
	public void SetState(AnimalManager.ANIMALSTATE eState)
	{
		// Setting the same state again does nothing: no payout, no UI change and no sound.
		if(m_eNowState == eState)
		{
			return ;
		}

		// Sickness during a wait remembers the request answered last, so healing resumes the cycle
		// where it stopped.
		if(eState == AnimalManager.ANIMALSTATE.CURE)
		{
			if(m_eNowState == AnimalManager.ANIMALSTATE.GROWING || m_eNowState == AnimalManager.ANIMALSTATE.PROCESSING)
			{
				m_eCureState = m_eOldState;
				// At STEP5 a remembered growing request becomes PROCESSINGSPAWN, so after healing
				// the next wait raises PROCESSINGWATER instead of restarting growth requests.
				if(m_eNowStep == AnimalManager.ANIMALSTEP.STEP5)
				{
					if(m_eCureState == AnimalManager.ANIMALSTATE.GROWINGPREY || m_eCureState == AnimalManager.ANIMALSTATE.GROWINGLOVE || m_eCureState == AnimalManager.ANIMALSTATE.GROWINGGROWTH)
					{
						m_eCureState = AnimalManager.ANIMALSTATE.PROCESSINGSPAWN;
					}
				}
			}
		}
		
		// The old state is recorded before GetStatePoint runs, because the payout is chosen from
		// it.
		m_eOldState = m_eNowState;
		m_eNowState = eState;
		
		SetStateUI();

		// Without a player manager no coins or XP are settled and no sound plays.
		if(null != PlayerManager.instance)
		{
			GetStatePoint();
		}

		// Leaving CURE restores the request from before the sickness even without an animator.
		if(null == m_pAnimator && m_eOldState != AnimalManager.ANIMALSTATE.CURE)
		{
			return ;
		}

		// Entering CURE shows the sick animation. Leaving it resets to Idle and replaces
		// m_eOldState with the remembered request.
		if(m_eNowState == AnimalManager.ANIMALSTATE.CURE)
		{
			SetAnimatorType(ANIMATORTYPE.IdleSick);
		}
		else if(m_eOldState == AnimalManager.ANIMALSTATE.CURE)
		{
			SetAnimatorType(ANIMATORTYPE.Idle);
			// This has to come after GetStatePoint, which needs CURE as the old state to charge
			// the cure cost.
			m_eOldState = m_eCureState;
		}
	}

	/// <summary>
	/// Shows the balloon with the sprite of the current request, or hides it during START, GROWING
	/// and PROCESSING. A state not listed keeps the balloon visible with its previous sprite.
	/// </summary>
	public void SetStateUI()
	{
		if(null == m_pStateUI)
		{
			return ;
		}

		// The balloon is shown first, and the cases that must hide it switch it off again.
		m_pStateUI.gameObject.SetActive(true);

		switch(m_eNowState)
		{
		case AnimalManager.ANIMALSTATE.START:
			m_pStateUI.gameObject.SetActive(false);
			break;
		case AnimalManager.ANIMALSTATE.GROWING:
			m_pStateUI.gameObject.SetActive(false);
			break;
		case AnimalManager.ANIMALSTATE.PROCESSING:
			m_pStateUI.gameObject.SetActive(false);
			break;
		case AnimalManager.ANIMALSTATE.GROWINGGROWTH:
			m_pStateUI.m_uspThis.spriteName = "balloon_levelUp_001";
			break;
		case AnimalManager.ANIMALSTATE.GROWINGLOVE:
			m_pStateUI.m_uspThis.spriteName = "balloon_heart_001";
			break;
		case AnimalManager.ANIMALSTATE.GROWINGPREY:
			m_pStateUI.m_uspThis.spriteName = "balloon_feed_001";
			break;
		case AnimalManager.ANIMALSTATE.PROCESSINGPREY:
			m_pStateUI.m_uspThis.spriteName = "balloon_feed_001";
			break;
		case AnimalManager.ANIMALSTATE.PROCESSINGSPAWN:
			m_pStateUI.m_uspThis.spriteName = "balloon_coin_001";
			break;
		case AnimalManager.ANIMALSTATE.PROCESSINGWATER:
			m_pStateUI.m_uspThis.spriteName = "balloon_water_001";
			break;
		case AnimalManager.ANIMALSTATE.CURE:
			m_pStateUI.m_uspThis.spriteName = "balloon_care_001";
			break;
		case AnimalManager.ANIMALSTATE.DIE:
			m_pStateUI.m_uspThis.spriteName = "balloon_ghost_001";
			break;
		}
	}

	/// <summary>
	/// Switches between two display modes. With true, only the request balloon may show; with
	/// false, only the info icon shows. The dead (ghost) balloon stays hidden in both modes. Start
	/// must have created both UI objects first.
	/// </summary>
	public void SetStateActive(bool bFlag)
	{
		m_pStateUI.gameObject.SetActive(false);
		if(bFlag)
		{
			switch(m_eNowState)
			{
			case AnimalManager.ANIMALSTATE.GROWINGPREY:
			case AnimalManager.ANIMALSTATE.GROWINGLOVE:
			case AnimalManager.ANIMALSTATE.GROWINGGROWTH:
			case AnimalManager.ANIMALSTATE.PROCESSINGWATER:
			case AnimalManager.ANIMALSTATE.PROCESSINGPREY:
			case AnimalManager.ANIMALSTATE.PROCESSINGSPAWN:
			case AnimalManager.ANIMALSTATE.CURE:
				m_pStateUI.gameObject.SetActive(true);
				break;
			}
		}

		// The icon is always the opposite of the flag, whatever the state.
		m_pInfoIcon.gameObject.SetActive(!bFlag);
	}

	public AnimalManager.ANIMALSTEP GetNowStep()
	{
		return m_eNowStep;
	}
	public AnimalManager.ANIMALSTATE GetNowState()
	{
		return m_eNowState;
	}

	public AnimalManager.ANIMALTYPE GetNowType()
	{
		return m_eNowType;
	}

	/// <summary>
	/// This sets only the type. The wait limit and model paths read it at their next use.
	/// </summary>
	public void SetAnimalType(AnimalManager.ANIMALTYPE eType)
	{
		m_eNowType = eType;
	}

	/// <summary>
	/// Coins and experience are settled for the request that was just answered, which is the state
	/// held in m_eOldState. Entering CURE settles nothing. Leaving CURE costs m_nCure coins. Feed
	/// requests in either phase cost m_nFeed coins. Water gives m_nFeed as experience. Love and
	/// growth give experience. Spawn gives m_nGrowth as coins. Per-step values are indexed by
	/// m_eNowStep; AnimalStep raises the step only after SetState, so the payout uses the step left.
	/// </summary>
	private void GetStatePoint()
	{
		if(m_eNowState == AnimalManager.ANIMALSTATE.CURE)
		{
			return ;
		}
		switch(m_eOldState)
		{
		case AnimalManager.ANIMALSTATE.CURE:
			{
				PlayerManager.instance.SetPoint(-AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nCure);
				XpCoinEffect.instance.SetEffect(XpCoinEffect.EFFECTTYPE.COINMINUS, AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nCure, m_goChild.transform.position);
			}
			break;
		case AnimalManager.ANIMALSTATE.GROWINGLOVE:
			{
				PlayerManager.instance.SetXP(AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nLove[(int)m_eNowStep]);
				XpCoinEffect.instance.SetEffect(XpCoinEffect.EFFECTTYPE.XPPLUS, AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nLove[(int)m_eNowStep], m_goChild.transform.position);
			}
			break;
		case AnimalManager.ANIMALSTATE.GROWINGPREY:
		case AnimalManager.ANIMALSTATE.PROCESSINGPREY:
			{
				PlayerManager.instance.SetPoint(-AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nFeed[(int)m_eNowStep]);
				XpCoinEffect.instance.SetEffect(XpCoinEffect.EFFECTTYPE.COINMINUS, AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nFeed[(int)m_eNowStep], m_goChild.transform.position);
			}
			break;
		case AnimalManager.ANIMALSTATE.PROCESSINGWATER:
			{
				PlayerManager.instance.SetXP(AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nFeed[(int)m_eNowStep]);
				XpCoinEffect.instance.SetEffect(XpCoinEffect.EFFECTTYPE.XPPLUS, AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nFeed[(int)m_eNowStep], m_goChild.transform.position);
			}
			break;
		case AnimalManager.ANIMALSTATE.GROWINGGROWTH:
			{
				PlayerManager.instance.SetXP(AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nGrowth[(int)m_eNowStep]);
				XpCoinEffect.instance.SetEffect(XpCoinEffect.EFFECTTYPE.XPPLUS, AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nGrowth[(int)m_eNowStep], m_goChild.transform.position);
			}
			break;
		case AnimalManager.ANIMALSTATE.PROCESSINGSPAWN:
			{
				PlayerManager.instance.SetPoint(AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nGrowth[(int)m_eNowStep]);
				XpCoinEffect.instance.SetEffect(XpCoinEffect.EFFECTTYPE.COINPLUS, AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nGrowth[(int)m_eNowStep], m_goChild.transform.position);
			}
			break;
		}

		// This sound also plays when a timer raises a new request, because that transition passes
		// through here with GROWING or PROCESSING as the old state and settles nothing. Only
		// entering CURE skips it.
		if(null == Soundmanager.instance)
		{
			Debug.LogError("Soundmanager.instance : Null");
		}
		else
		{
			switch(m_eNowStep)
			{
			case AnimalManager.ANIMALSTEP.STEP1:
			case AnimalManager.ANIMALSTEP.STEP2:
			case AnimalManager.ANIMALSTEP.STEP3:
			case AnimalManager.ANIMALSTEP.STEP4:
				Soundmanager.instance.AnimalSoundPlayClick(Soundmanager.ANIMALSOUND.CHICHSOUND1);
				break;
			case AnimalManager.ANIMALSTEP.STEP5:
				if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL1)
				{
					Soundmanager.instance.AnimalSoundPlayClick(Soundmanager.ANIMALSOUND.CHICHENSOUND1);
				}
				else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL2)
				{
					Soundmanager.instance.AnimalSoundPlayClick(Soundmanager.ANIMALSOUND.TURKEYSOUND1);
				}
				else if(StageInfoManager.instance.m_eStageLevelType == StageInfoManager.STAGELEVEL.STAGELEVEL3)
				{
					Soundmanager.instance.AnimalSoundPlayClick(Soundmanager.ANIMALSOUND.STAGE3SOUND1);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Fixed per-type value: 2 for TYPE1 to TYPE4, 4 for TYPE5 to TYPE7, and 0 for any other type.
	/// </summary>
	private int ProcessingSpawnPoint()
	{
		int nPoint = 0;
		switch(m_eNowType)
		{
		case AnimalManager.ANIMALTYPE.TYPE1:
		case AnimalManager.ANIMALTYPE.TYPE2:
		case AnimalManager.ANIMALTYPE.TYPE3:
		case AnimalManager.ANIMALTYPE.TYPE4:
			nPoint = 2;
			break;
		case AnimalManager.ANIMALTYPE.TYPE5:
		case AnimalManager.ANIMALTYPE.TYPE6:
		case AnimalManager.ANIMALTYPE.TYPE7:
			nPoint = 4;
			break;
		}

		return nPoint;
	}
	/// <summary>
	/// Fixed per-type negative value, from -8 for TYPE1 to -14 for TYPE7. Any other type gives 0.
	/// </summary>
	private int GetCurePoint()
	{
		int nPoint = 0;
		switch(m_eNowType)
		{
		case AnimalManager.ANIMALTYPE.TYPE1:
			nPoint = -8;
			break;
		case AnimalManager.ANIMALTYPE.TYPE2:
			nPoint = -9;
			break;
		case AnimalManager.ANIMALTYPE.TYPE3:
		case AnimalManager.ANIMALTYPE.TYPE4:
			nPoint = -10;
			break;
		case AnimalManager.ANIMALTYPE.TYPE5:
			nPoint = -11;
			break;
		case AnimalManager.ANIMALTYPE.TYPE6:
			nPoint = -13;
			break;
		case AnimalManager.ANIMALTYPE.TYPE7:
			nPoint = -14;
			break;
		}

		return nPoint;
	}
	/// <summary>
	/// Fixed per-type negative value: -1 for TYPE1 to TYPE3, -2 for TYPE4 to TYPE7, otherwise 0.
	/// </summary>
	private int GrowingPreyPoint()
	{
		int nPoint = 0;
		switch(m_eNowType)
		{
		case AnimalManager.ANIMALTYPE.TYPE1:
		case AnimalManager.ANIMALTYPE.TYPE2:
		case AnimalManager.ANIMALTYPE.TYPE3:
			nPoint = -1;
			break;
		case AnimalManager.ANIMALTYPE.TYPE4:
		case AnimalManager.ANIMALTYPE.TYPE5:
		case AnimalManager.ANIMALTYPE.TYPE6:
		case AnimalManager.ANIMALTYPE.TYPE7:
			nPoint = -2;
			break;
		}

		return nPoint;
	}
	/// <summary>
	/// Same grouping as GrowingPreyPoint with double values: -2 and -4.
	/// </summary>
	private int ProcessingPreyPoint()
	{
		int nPoint = 0;
		switch(m_eNowType)
		{
		case AnimalManager.ANIMALTYPE.TYPE1:
		case AnimalManager.ANIMALTYPE.TYPE2:
		case AnimalManager.ANIMALTYPE.TYPE3:
			nPoint = -2;
			break;
		case AnimalManager.ANIMALTYPE.TYPE4:
		case AnimalManager.ANIMALTYPE.TYPE5:
		case AnimalManager.ANIMALTYPE.TYPE6:
		case AnimalManager.ANIMALTYPE.TYPE7:
			nPoint = -4;
			break;
		}

		return nPoint;
	}
	/// <summary>
	/// Returns the same table as ProcessingSpawnPoint.
	/// </summary>
	private int ProcessingSpawn()
	{
		int nPoint = 0;
		switch(m_eNowType)
		{
		case AnimalManager.ANIMALTYPE.TYPE1:
		case AnimalManager.ANIMALTYPE.TYPE2:
		case AnimalManager.ANIMALTYPE.TYPE3:
		case AnimalManager.ANIMALTYPE.TYPE4:
			nPoint = 2;
			break;
		case AnimalManager.ANIMALTYPE.TYPE5:
		case AnimalManager.ANIMALTYPE.TYPE6:
		case AnimalManager.ANIMALTYPE.TYPE7:
			nPoint = 4;
			break;
		}

		return nPoint;
	}
	/// <summary>
	/// XP keyed by the request just answered (m_eOldState): love 1, growth 3, water 2, anything
	/// else 0.
	/// </summary>
	private int GetStateXP()
	{
		int nPoint = 0;
		switch(m_eOldState)
		{
		case AnimalManager.ANIMALSTATE.GROWINGLOVE:
			nPoint = 1;
			break;
		case AnimalManager.ANIMALSTATE.GROWINGGROWTH:
			nPoint = 3;
			break;
		case AnimalManager.ANIMALSTATE.PROCESSINGWATER:
			nPoint = 2;
			break;
		}

		return nPoint;
	}

	/// <summary>
	/// Runs after Update, so the UI is placed at the model's position after this frame's walk
	/// tweens. The balloon moves even while hidden, so it appears in the right place when shown.
	/// </summary>
	void LateUpdate()
	{
		if(null != m_pStateUI)
		{
			m_pStateUI.Move(m_goChild.transform.position);
		}

		if(null != m_pInfoIcon)
		{
			// The info icon is moved only while visible, offset by m_vInfoIconOffset.
			if(m_pInfoIcon.gameObject.active)
			{
				m_pInfoIcon.Move(m_goChild.transform.position + m_vInfoIconOffset);
			}	
		}

		if(null != m_pDisposeUI)	m_pDisposeUI.Move(m_goChild.transform.position);
		if(null != m_pAnimalPopupUI)	m_pAnimalPopupUI.Move(m_goChild.transform.position);
	}

	public void InitObjectDisposeUI()
	{
		// DisposeUI pairs with this animal by the name "DisposeUI" + name.
		GameObject obj = (GameObject)GameObject.Instantiate( Resources.Load("Prefabs/DisposeUI") );
		obj.name = "DisposeUI" + name;
		m_pDisposeUI = obj.GetComponent<DisposeUI>();
	}

	public void InitAnimalPopupUI()
	{
		// Only one popup UI exists per animal: the previous one is destroyed before a new one is
		// made.
		if(null != m_pAnimalPopupUI)
		{
			DestroyObject(m_pAnimalPopupUI.gameObject);
		}
		GameObject obj = (GameObject)GameObject.Instantiate( Resources.Load("Prefabs/AnimalPopupUI") );
		obj.name = "AnimalPopupUI" + name;
		m_pAnimalPopupUI = obj.GetComponent<DisposeUI>();
	}
	
	/// <summary>
	/// Handles a choice made in the animal's popup UI. Info opens the info popup with name, age,
	/// age limit and sale price. Move creates the dispose UI. Cancel does nothing extra. In every
	/// case the popup UI is then destroyed and the info icon hidden.
	/// </summary>
	public void DeleteAnimalPopupUI(ButtonClick.BUTTONTYPE eType)
	{
		switch(eType)
		{
		case ButtonClick.BUTTONTYPE.ANIMALINFO:
			if(null != PlayScene.instance)
			{
				// SetPopupType must make the popup active right away, because GameObject.Find
				// below only finds active objects.
				PlayScene.instance.m_pPopupManager.SetPopupType(PopupManager.POPUPTYPE.ANIMALINFO);	
				// The popup is found by its scene name.
				GameObject go = GameObject.Find("PopupAnimalInfo");
				if(null != go)
				{
					if(null != go.GetComponent<AnimalInfoPopup>())
					{
						AnimalInfoPopup pInfo = go.GetComponent<AnimalInfoPopup>();

						// Minutes and seconds are cut off. Example: created 10:45, now 09:50 the
						// next day: the span from 10:00 is 23 h 50 min, so Days is 0.
						DateTime cDate = new DateTime(m_dCreateDate.Year, m_dCreateDate.Month, m_dCreateDate.Day, m_dCreateDate.Hour, 0, 0);
						
						TimeSpan tDay = System.DateTime.Now - cDate;
						
						Debug.Log("tDay :  " + tDay);


						string sName = AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_sAnimalName;
						int nPrice = AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nSellProcessing[(int)m_eNowStep];
						// A grown animal past the age limit sells for a tenth of its buy price, as in SetAnimalInfoPopup.
						if(tDay.Days > AnimalManager.instance.m_nLimitDay)
						{
							if(m_eNowStep == AnimalManager.ANIMALSTEP.STEP5)
							{
								nPrice = (int)(AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nBuy * 0.1f);
							}
						}
						// The age passed is whole days; for a non-negative span the cast of
						// TotalDays gives the same value as Days.
						pInfo.SetPopup(sName, (int)tDay.TotalDays, AnimalManager.instance.m_nLimitDay, nPrice, name);
					}
					else
					{
						Debug.LogError("go.GetComponent<AnimalInfoPopup>() : Null");
					}
				}
				else
				{
					Debug.LogError("go : Null");
				}
			}
			break;
		// Move only creates the dispose UI here. Placement is confirmed or cancelled later through
		// DeleteDisposeUI.
		case ButtonClick.BUTTONTYPE.ANIMALMOVE:
			InitObjectDisposeUI();
			break;
		case ButtonClick.BUTTONTYPE.DISPOSECANCLE:
			break;	
		}

		// This assumes the popup and the info icon exist. The info icon is hidden, not removed,
		// since mode changes and selling still use it.
		DestroyObject(m_pAnimalPopupUI.gameObject);
		m_pAnimalPopupUI = null;
		
		m_pInfoIcon.gameObject.SetActive(false);
	}

	/// <summary>
	/// Ends a placement. Cancel on a moved animal puts the model back. Cancel on a new one refunds
	/// the buy price and returns true. Any other button confirms with an effect and a sound. The
	/// dispose state always returns to WASMADE and the dispose UI is destroyed, so m_pDisposeUI
	/// must exist when this is called.
	/// </summary>
	public bool DeleteDisposeUI(ButtonClick.BUTTONTYPE eType)
	{
		bool bRefunded = false;
		if(eType == ButtonClick.BUTTONTYPE.DISPOSECANCLE)
		{
			// Only the model's local position is restored; m_vWasMadeOldPosition must be set
			// before the move starts.
			if(m_eDisposeState == DISPOSESTATE.WASMADE)
			{
				m_goChild.transform.localPosition = m_vWasMadeOldPosition; 
			}
			else if(m_eDisposeState == DISPOSESTATE.MADE)
			{
				// The return value tells the caller whether the buy price was given back.
				bRefunded = true;

				PlayerManager.instance.SetPoint(AnimalManager.instance.m_nBuyAnimalPrice);
			}
		}
		else
		{
			// The placement effect is placed at the model's world position, lifted 0.1, and
			// destroyed after 3 s.
			GameObject go = GameObject.Instantiate(EffectManager.instance.GetEffectType(EffectManager.EFFECTTYPE.ANIMALARRAGEMENT)) as GameObject;
			go.transform.localPosition =  m_goChild.transform.position;
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 0.1f, go.transform.localPosition.z);
			GameObject.Destroy(go, 3f);

			if(null != Soundmanager.instance)
			{
				Soundmanager.instance.EffectSoundPlay(Soundmanager.EFFECTSOUND.XPUP);
			}
			else
			{
				Debug.LogError("Soundmanager.instance : Null");
			}
		}
		// Reset so that the next move of this animal counts as a move of an existing animal unless
		// the caller sets MADE again.
		m_eDisposeState = DISPOSESTATE.WASMADE;
		DestroyObject(m_pDisposeUI.gameObject);
		m_pDisposeUI = null;

		return bRefunded;
	}
	
	/// <summary>
	/// Destroys the state balloon. A second call returns at once because the field is cleared.
	/// </summary>
	public void DeleteAnimalUI()
	{
		if(null == m_pStateUI)
		{
			return ;
		}

		DestroyObject(m_pStateUI.gameObject);
		m_pStateUI = null;
	}

	/// <summary>
	/// Switches the animation and restarts the animation timer. For IdleWalk it also picks a short
	/// step, turns the model toward it over 0.5 s, then moves it there over 1.5 s.
	/// </summary>
	public void SetAnimatorType(ANIMATORTYPE eType)
	{
		Debug.Log("m_eNowAniType : " + m_eNowAniType);
		if(null == m_pAnimator)
		{
			Debug.LogError("m_pAnimator : Null");
		}
		else
		{
			m_pAnimator.SetInteger("AniState", (int)eType);
		}
		// Each new animation gets a full 2 s (or a new random idle wait) from now, because both
		// timers share m_fAniTime.
		m_fAniTime = 0;

		m_eOldAniType = m_eNowAniType;
		m_eNowAniType = eType;
		if(m_eNowAniType == ANIMATORTYPE.IdleWalk)
		{
			// Each walk moves 0.5 to 1 unit along x and along z.
			float fValueX = UnityEngine.Random.Range(0.5f, 1f);
			float fValueZ = UnityEngine.Random.Range(0.5f, 1f);
			// The integer overload of Random.Range excludes its maximum, so this picks one of four
			// diagonal directions, 0 to 3.
			int nTypeRandom = UnityEngine.Random.Range(0, 4);

			Vector3 vPos = m_goChild.transform.localPosition;
			Vector3 vPosWorld = Vector3.one;

			// The direction is changed so that an animal at the pen boundary walks back inside it.
			// The values are 0 for +x+z, 1 for -x+z, 2 for +x-z and 3 for -x-z. The limits come
			// from the farm entry for the current FARM upgrade level.
			nTypeRandom = GetMovePositionCheck(nTypeRandom);
			switch(nTypeRandom)
			{
			case 0:
				vPos = new Vector3(m_goChild.transform.localPosition.x + fValueX, m_goChild.transform.localPosition.y, m_goChild.transform.localPosition.z + fValueZ);
				vPosWorld = new Vector3(m_goChild.transform.position.x + fValueX, m_goChild.transform.position.y, m_goChild.transform.position.z + fValueZ);
				break;
			case 1:
				vPos = new Vector3(m_goChild.transform.localPosition.x - fValueX, m_goChild.transform.localPosition.y, m_goChild.transform.localPosition.z + fValueZ);
				vPosWorld = new Vector3(m_goChild.transform.position.x - fValueX, m_goChild.transform.position.y, m_goChild.transform.position.z + fValueZ);
				break;
			case 2:
				vPos = new Vector3(m_goChild.transform.localPosition.x + fValueX, m_goChild.transform.localPosition.y, m_goChild.transform.localPosition.z - fValueZ);
				vPosWorld = new Vector3(m_goChild.transform.position.x + fValueX, m_goChild.transform.position.y, m_goChild.transform.position.z - fValueZ);
				break;
			case 3:
				vPos = new Vector3(m_goChild.transform.localPosition.x - fValueX, m_goChild.transform.localPosition.y, m_goChild.transform.localPosition.z - fValueZ);
				vPosWorld = new Vector3(m_goChild.transform.position.x - fValueX, m_goChild.transform.position.y, m_goChild.transform.position.z - fValueZ);
				break;
			}
			
			// LookAt is used only to read the yaw toward the target. The rotation is restored at
			// once so the tween can start from the current facing.
			Vector3 vPrevEuler = m_goChild.transform.eulerAngles;
			
			m_goChild.transform.LookAt(vPosWorld);
			float fAngle = m_goChild.transform.eulerAngles.y;
			
			m_goChild.transform.eulerAngles = vPrevEuler;
			
			// The model's tweens are made on its first walk and restarted on later ones.
			TweenRotation info = m_goChild.GetComponent<TweenRotation>();
			if(null == info)
				info = m_goChild.gameObject.AddComponent<TweenRotation>();
			info.from = m_goChild.transform.eulerAngles;
			// Only the yaw is kept; x and z rotation end at 0.
			info.to = new Vector3(0, fAngle, 0);
			info.duration = 0.5f;
			info.ResetToBeginning();
			info.Play(true);
			
			TweenPosition posInfo = m_goChild.GetComponent<TweenPosition>();
			if(null == posInfo)
				posInfo = m_goChild.gameObject.AddComponent<TweenPosition>();
			posInfo.from = m_goChild.transform.localPosition;
			posInfo.to = vPos;
			// The move waits for the 0.5 s turn, and turn plus move end together with the 2 s walk
			// animation.
			posInfo.delay = 0.5f;
			posInfo.duration = 1.5f;
			posInfo.ResetToBeginning();
			posInfo.Play(true);
		}
		
		if(null == m_pAnimator)
		{
			Debug.LogError("m_pAnimator : Null");
			return ;
		}
		
		m_pAnimator.SetInteger("AniState", (int)eType);

	}

	/// <summary>
	/// Keeps idle animations going. Random, event and walk animations return to Idle after 2 s, and
	/// Idle picks a new random action after 5 to 10 s. IdleSick is not handled here, so it stays
	/// until SetState or a click changes it.
	/// </summary>
	private void AutoAnimatorIdle()
	{
		switch(m_eNowAniType)
		{
		case ANIMATORTYPE.IdleRandom1:
		case ANIMATORTYPE.IdleRandom2:
			if(AutoAnimatordTime())
			{
				SetAnimatorType(ANIMATORTYPE.Idle);
			}
			break;
		case ANIMATORTYPE.IdleEvent1:
		case ANIMATORTYPE.IdleEvent2:
			if(AutoAnimatordTime())
			{
				SetAnimatorType(ANIMATORTYPE.Idle);
			}
			break;
		case ANIMATORTYPE.IdleWalk:
			if(AutoAnimatordTime())
			{
				SetAnimatorType(ANIMATORTYPE.Idle);
			}

			// While walking, a dust effect is made every 0.8 s at the model, lifted 0.3 and
			// removed after 0.7 s; at STEP5 its start size is 4.
			m_fMoveEffectTime += Time.deltaTime;
			if(m_fMoveEffectTime >= m_fMoveEffectLimitTime)
			{
				m_fMoveEffectTime = 0;
				
				ParticleSystem pSystem = GameObject.Instantiate(EffectManager.instance.GetEffectType(EffectManager.EFFECTTYPE.ANIMALMOVE)).GetComponent<ParticleSystem>();
				if(m_eNowStep == AnimalManager.ANIMALSTEP.STEP5)
				{
					pSystem.startSize = 4f;
				}
				pSystem.transform.localPosition = m_goChild.transform.position;
				pSystem.transform.localPosition = new Vector3(pSystem.transform.localPosition.x, pSystem.transform.localPosition.y + 0.3f, pSystem.transform.localPosition.z);
				
				GameObject.Destroy(pSystem.gameObject, 0.7f);
			}
			break;
		case ANIMATORTYPE.Idle:
			if(AutoRandomAnimatordTime())
			{
				// The int range gives 0 to 2. At STEP1 only 0 or 1 is drawn, so the smallest step
				// never plays IdleRandom2.
				int nType = UnityEngine.Random.Range(0,3);
				if(m_eNowStep == AnimalManager.ANIMALSTEP.STEP1)
				{
					nType = UnityEngine.Random.Range(0,2);
				}

				if(nType == 0)
				{
					SetAnimatorType(ANIMATORTYPE.IdleRandom1);
				}
				else if(nType == 1)
				{
					SetAnimatorType(ANIMATORTYPE.IdleWalk);
				}
				else if(nType == 2)
				{
					SetAnimatorType(ANIMATORTYPE.IdleRandom2);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Returns true once per m_fAniLimitTime of counted time, then starts counting again from 0.
	/// </summary>
	private bool AutoAnimatordTime()
	{
		m_fAniTime += Time.deltaTime;
		if(m_fAniTime >= m_fAniLimitTime)
		{
			m_fAniTime = 0;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Like AutoAnimatordTime, but the limit is random and is drawn again each time it fires.
	/// </summary>
	private bool AutoRandomAnimatordTime()
	{
		m_fAniTime += Time.deltaTime;
		if(m_fAniTime >= m_fAniRandomLimitTime)
		{
			m_fAniRandomLimitTime = UnityEngine.Random.Range(5f, 10f);
			m_fAniTime = 0;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Overrides the walk direction when the model's local position is at or past a farm limit;
	/// otherwise the random direction stays. Example: x at or below the minimum and z at or above
	/// the maximum gives 2 (+x, -z). The step itself is not clamped, so a walk can end up to 1 unit
	/// past a limit, and the next walk then heads back inside.
	/// </summary>
	private int GetMovePositionCheck(int nType)
	{
		// The limits come from the farm entry for the current FARM upgrade level, so a bigger farm
		// widens the area without changes here.
		if(m_goChild.transform.localPosition.x <= UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].x)
		{
			nType = 0;
			if(m_goChild.transform.localPosition.z <= UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].z)
			{
				nType = 0;
			}
			else if(m_goChild.transform.localPosition.z >= UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].z)
			{
				nType = 2;
			}
		}
		else if(m_goChild.transform.localPosition.x >= UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].x)
		{
			nType = 1;
			if(m_goChild.transform.localPosition.z <= UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].z)
			{
				nType = 1;
			}
			else if(m_goChild.transform.localPosition.z >= UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].z)
			{
				nType = 3;
			}
		}
		else if(m_goChild.transform.localPosition.z <= UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].z)
		{
			nType = 0;
			if(m_goChild.transform.localPosition.x <= UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].x)
			{
				nType = 0;
			}
			else if(m_goChild.transform.localPosition.x >= UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].x)
			{
				nType = 1;
			}
		}
		else if(m_goChild.transform.localPosition.z >= UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].z)
		{
			nType = 2;
			if(m_goChild.transform.localPosition.x <= UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MINPOSITION].x)
			{
				nType = 2;
			}
			else if(m_goChild.transform.localPosition.x >= UpgradeManager.instance.m_pFarmInfo[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.FARM]].m_vLimitValue[(int)Upgrade.FARMTRRESUREAREA.MAXPOSITION].x)
			{
				nType = 3;
			}
		}

		Debug.Log("nType 2 : " + nType);
		return nType;
	}

	/// <summary>
	/// Shows or hides the balloon's sprite object. For START, GROWING and PROCESSING the whole
	/// balloon is hidden whatever the flag. This method never switches the balloon itself back on.
	/// </summary>
	public void SetAnimalUI(bool bFlag)
	{
		if(null != m_pStateUI)
		{
			m_pStateUI.m_uspThis.gameObject.SetActive(bFlag);
			switch(m_eNowState)
			{
			case AnimalManager.ANIMALSTATE.START:
			case AnimalManager.ANIMALSTATE.GROWING:
			case AnimalManager.ANIMALSTATE.PROCESSING:
				m_pStateUI.gameObject.SetActive(false);
				break;
			}
		}
	}

	/// <summary>
	/// Opens the info popup for this animal with the same age and price rules as
	/// DeleteAnimalPopupUI, but through PopupManager.instance. AnimalClick uses it for a dead
	/// animal.
	/// </summary>
	public void SetAnimalInfoPopup()
	{
		if(null != PopupManager.instance)
		{
			PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.ANIMALINFO);
			GameObject go = GameObject.Find("PopupAnimalInfo");
			if(null != go)
			{
				if(null != go.GetComponent<AnimalInfoPopup>())
				{
					AnimalInfoPopup pInfo = go.GetComponent<AnimalInfoPopup>();
					
					DateTime cDate = new DateTime(m_dCreateDate.Year, m_dCreateDate.Month, m_dCreateDate.Day, m_dCreateDate.Hour, 0, 0);
					
					TimeSpan tDay = System.DateTime.Now - cDate;
					
					string sName = AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_sAnimalName;
					int nPrice = AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nSellProcessing[(int)m_eNowStep];
					if(tDay.Days > AnimalManager.instance.m_nLimitDay)
					{
						if(m_eNowStep == AnimalManager.ANIMALSTEP.STEP5)
						{
							nPrice = (int)(AnimalManager.instance.m_pAnimalData[(int)m_eNowType].m_nBuy * 0.1f);
						}
					}
					pInfo.SetPopup(sName, (int)tDay.TotalDays, AnimalManager.instance.m_nLimitDay, nPrice, name);
				}
				else
				{
					Debug.LogError("go.GetComponent<AnimalInfoPopup>() : Null");
				}
			}
			else
			{
				Debug.LogError("go : Null");
			}
		}
	}
}
