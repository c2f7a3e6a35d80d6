using UnityEngine;

/// <summary>
/// One level of an upgrade table. m_nValue is read as a count, a multiplier or minutes, by table.
/// </summary>
[System.Serializable]
public class Upgrade
{
	public enum FARMTRRESUREAREA
	{
		MINPOSITION,
		MAXPOSITION,
	}

	public float m_nValue;
	// Farm corners, indexed by FARMTRRESUREAREA.
	public Vector3[] m_vLimitValue;
	public Vector3 m_vStartPos;
	public float m_fWantedDistance;
}
