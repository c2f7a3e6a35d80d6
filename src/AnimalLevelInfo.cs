/// <summary>
/// Table entry of one animal type: prices, shop entry and, per step, times and amounts.
/// </summary>
[System.Serializable]
public class AnimalLevelInfo
{
	public string m_sAnimalName;
	public string m_sIconName;
	public int m_nBuy;
	public int m_nCure;
	// Player level needed to buy; 99999 marks the special animal.
	public int m_nLimitLevel;

	public float[] m_fGrowingTime;
	public int[] m_nFeed;
	public int[] m_nLove;
	public int[] m_nGrowth;
	public int[] m_nSellProcessing;
}
