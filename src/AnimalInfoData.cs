using UnityEngine;
using System;

/// <summary>
/// Plain data holder with public fields and no behaviour; every field keeps its default until a
/// caller assigns it.
/// </summary>
public class AnimalInfoData
{
	public AnimalManager.ANIMALSTEP m_eNowStep;

	public AnimalManager.ANIMALTYPE m_eNowType;

	//지금 상태
	public AnimalManager.ANIMALSTATE m_eNowState;

	//병에 걸렸을경우 원래 상태
	public AnimalManager.ANIMALSTATE m_eCureState;

	//병에 걸리기 전 상태
	public AnimalManager.ANIMALSTATE m_eOldState;

	//병에 걸리기 전 애니매이션
	public AnimalInfo.ANIMATORTYPE m_eOldAniType;

	//지금 애니매이션
	public AnimalInfo.ANIMATORTYPE m_eNowAniType;

	/// <summary>
	/// Position and rotation are stored as plain Vector3 values.
	/// </summary>
	public Vector3 m_vPosition;
	public Vector3 m_vRotation;

	public DateTime m_dCreateDate;

}
