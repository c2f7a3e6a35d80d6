/// <summary>
/// Intruder values: how many at once and the XP for driving one away.
/// </summary>
[System.Serializable]
public class AttackLevelInfo
{
	public int m_nMaxCount;
	public int m_nGetValue;
}
