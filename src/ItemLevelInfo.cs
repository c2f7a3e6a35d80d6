/// <summary>
/// Dung or mushroom values: the reward, how long it stays and the random wait before it appears.
/// </summary>
[System.Serializable]
public class ItemLevelInfo
{
	public int m_nGetValue;
	public float m_fDeleteTime;
	public float m_fInitMinTime;
	public float m_fInitMaxTime;
}
