/*
 * Runs one tappable attack target. Start binds the child's Animator, plays Idle and loads a health
 * bar from Resources when none is assigned, and Update keeps that bar over the child. Each tap
 * counts up, shows a hit effect, plays a sound and shrinks the bar. Once taps reach the ATTACK
 * upgrade limit, the target removes the bar, tells its parent its name, awards XP and is destroyed
 * after a short delay.
 */
using UnityEngine;
using System.Collections;

public class AttackInfo : MonoBehaviour
{
    public GameObject m_goThis;
    public GameObject m_goChild;
    public Animator m_pAnimator;
    /// <summary>
    /// Each value's position is sent as AniState (Idle 0, IdleEvent 7, IdleDie 8), so reordering
    /// the values changes which state the Animator plays.
    /// </summary>
    public enum ANIMATORTYPE
    {
        Idle,
        IdleWalk,
        IdleRun,
        WalkRun,
        RunWallk,
        IdleRandom1,
        IdleRandom2,
        IdleEvent,
        IdleDie,
    }
    private int m_nTouchCount = 0;
    public AttackHp m_pHp;
    public GameObject m_goShadow;
    private ANIMATORTYPE m_eAniType = ANIMATORTYPE.Idle;
    private float m_fSoundPlayTime = 3.0f;
    private float m_fSoundPlaydTime = 0;
    private float m_fRandomAniTime = 3.0f;
    private float m_fRandomAnidTime = 0;
    private bool m_bDieCheck = false;

    // Use this for initialization
    void Start()
    {
        if (null != m_goChild)
        {
            m_pAnimator = m_goChild.GetComponent<Animator>();

            m_pAnimator.Play("Idle");
        }

        if (null == m_pHp)
            m_pHp = ((GameObject)Instantiate(Resources.Load("Attack/AttackHPBG"))).GetComponent<AttackHp>();

        m_fSoundPlayTime = Random.Range(3.0f, 6.0f);

    }

    // Update is called once per frame
    void Update()
    {
        if (null != m_goChild && null != m_pHp)
            m_pHp.Move(m_goChild.transform.position);
    }

    public void AttackIconCLick()
    {
        AttackClick();
    }

    // 공격버튼을 터치시 발생..
    void AttackClick()
    {
        // Without this, a tap in the 0.767 s before removal would count again and reach the bar
        // destroyed on the killing tap.
        if (m_bDieCheck == true)
            return;

        ++m_nTouchCount;

        GameObject goEffect = (GameObject)GameObject.Instantiate(EffectManager.instance.GetEffectType(EffectManager.EFFECTTYPE.ATTACKANIMAL2));
        // The clone has no parent, so its local position is its world position; the hit effect
        // lands 0.5 right, 2 up and 1.2 along z from the child and is removed after 3 s.
        goEffect.transform.localPosition = m_goChild.transform.position;
        goEffect.transform.localPosition = new Vector3(goEffect.transform.localPosition.x + 0.5f,
                                       goEffect.transform.localPosition.y + 2.0f,
                                       goEffect.transform.localPosition.z + 1.2f);
        GameObject.DestroyObject(goEffect, 3.0f);


        SetAnimatorType(ANIMATORTYPE.IdleEvent);

        if (null == Soundmanager.instance)
            Debug.LogError("Soundmanager.instance : Null");
        else
            Soundmanager.instance.EffectSoundPlay(Soundmanager.EFFECTSOUND.ATTACKTOUCH);

        // Bar shows remaining taps: with a limit of 5 and 2 taps, fill is 1 - 2/5 = 0.6. Limit
        // comes from the ATTACK upgrade level.
        m_pHp.m_usBar.fillAmount = 1.0f - ((float)m_nTouchCount / UpgradeManager.instance.m_pAttackClick[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.ATTACK]].m_nValue);
        // With a limit of 5, the fifth tap gives 5 <= 5 and kills; <= also kills on the next tap
        // if the limit has dropped below the count.
        if (UpgradeManager.instance.m_pAttackClick[UpgradeManager.instance.m_anUpgrade[(int)UpgradeManager.UPGRADETYPE.ATTACK]].m_nValue <= m_nTouchCount)
        {
            m_bDieCheck = true;
            SetAnimatorType(ANIMATORTYPE.IdleDie);

            if (null != m_pHp && null != m_pHp.gameObject)
                GameObject.DestroyObject(m_pHp.gameObject);

            if (null != m_goThis)
                GameObject.DestroyObject(m_goThis, 0.767f);

            m_goThis.transform.parent.gameObject.SendMessage("ClickDeleteAttackObject", m_goThis.name);

            GameObject goEffect2 = (GameObject)GameObject.Instantiate(EffectManager.instance.GetEffectType(EffectManager.EFFECTTYPE.ATTACKDIE));
            goEffect2.transform.localPosition = m_goChild.transform.position;
            goEffect2.transform.localPosition = new Vector3(goEffect2.transform.localPosition.x,
                                           goEffect2.transform.localPosition.y + 3.0f,
                                           goEffect2.transform.localPosition.z);
            GameObject.DestroyObject(goEffect2, 3.0f);

            // Every target gives the same XP, read from AttackManager's shared info, and the
            // floating XP number starts at the child.
            PlayerManager.instance.SetXP(AttackManager.instance.m_pAttackInfo.m_nGetValue);
            XpCoinEffect.instance.SetEffect(XpCoinEffect.EFFECTTYPE.XPPLUS, AttackManager.instance.m_pAttackInfo.m_nGetValue, m_goChild.transform.position);


            if (null == Soundmanager.instance)
            {
                Debug.LogError("Soundmanager.instance : Null");
            }
            else
            {
                Soundmanager.instance.EffectSoundPlay(Soundmanager.EFFECTSOUND.ATTACKDIE);
                Soundmanager.instance.AttackSoundPlay(Soundmanager.ATTACKSOUND.DIE);
            }
            
        }
    }

    /// <summary>
    /// Stores the type and pushes it to the Animator; with no Animator only the stored value
    /// changes.
    /// </summary>
    public void SetAnimatorType(ANIMATORTYPE eType)
    {
        Debug.Log("AnimatorType : " + eType);

        m_eAniType = eType;

        if (null != m_pAnimator)
            m_pAnimator.SetInteger("AniState", (int)eType);
    }

    /**************************************
     * 움직임과 관련된 모든 애니메이션
     ***************************************/
    public void AniMove()
    {
        // IdleWalk now, WalkRun after 1 s, Idle 3 s later.
        SetAnimatorType(ANIMATORTYPE.IdleWalk);

        // Earlier coroutines are not stopped, so a second AniMove runs its own chain alongside the
        // first.
        StartCoroutine(DelayAniMove(1.0f));
    }

    public void AniStop()
    {
        StartCoroutine(DelayAniStop(3.0f));
    }

    IEnumerator DelayAniMove(float delay)
    {
        yield return new WaitForSeconds(delay);

        SetAnimatorType(ANIMATORTYPE.WalkRun);

        AniStop();
    }

    IEnumerator DelayAniStop(float delay)
    {
        yield return new WaitForSeconds(delay);

        SetAnimatorType(ANIMATORTYPE.Idle);
    }

    /*******************************************
     * 이벤트 처리 관련 애니메이션
     * *******************************************/
    public void RandomAni()
    {
        // The integer Range excludes its upper bound, so the result is 0 or 1 and both cases are
        // covered.
        int nIndex = Random.Range(0, 2);

        switch (nIndex)
        {
            case 0: SetAnimatorType(ANIMATORTYPE.IdleRandom1); break;
            case 1: SetAnimatorType(ANIMATORTYPE.IdleRandom2); break;
        }

        StartCoroutine(RandomIdle());
    }

    IEnumerator RandomIdle()
    {
        yield return new WaitForSeconds(0.9f);

        SetAnimatorType(ANIMATORTYPE.Idle);
    }
}
