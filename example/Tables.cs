// The start: the inspector values of the play scenes - animal tables per stage, upgrade tables, items and
// intruders. Timers are short so that requests, items and intruders show within a minute of play.
using UnityEngine;

internal static class Tables
{
	public static readonly string[] FarmName = { "", "DUCK FARM", "GOOSE FARM", "OSTRICH FARM" };

	/// <summary>Where the farm lies: AnimalManager, ItemManager and AttackManager sit here, and the
	/// camera target starts over it (SmoothFollow keeps the target in x 200..250, z 265..310).</summary>
	public static readonly Vector3 FarmOrigin = new Vector3(230f, 0f, 270f);

	static int[] Times(int k, params int[] v)
	{
		for (int i = 0; i < v.Length; i++)
			v[i] *= k;
		return v;
	}

	/// <summary>One type: per-step times grow by 2 s; k scales feed cost, love and growth rewards.</summary>
	static AnimalLevelInfo Animal(string name, string icon, int buy, int cure, int level, float time, int k)
	{
		AnimalLevelInfo a = new AnimalLevelInfo();
		a.m_sAnimalName = name;
		a.m_sIconName = icon;
		a.m_nBuy = buy;
		a.m_nCure = cure;
		a.m_nLimitLevel = level;
		a.m_fGrowingTime = new float[] { time, time + 2f, time + 4f, time + 6f, time + 8f };
		a.m_nFeed = Times(k, 1, 2, 3, 4, 5);
		a.m_nLove = Times(k, 5, 6, 8, 10, 12);
		a.m_nGrowth = Times(k, 10, 15, 20, 25, 30);
		a.m_nSellProcessing = Times(buy / 10, 3, 4, 6, 8, 12);
		return a;
	}

	/// <summary>Stage 1 has TYPE1..TYPE5, stage 2 TYPE1..TYPE4, stage 3 TYPE1..TYPE2; the last is the special one.</summary>
	public static AnimalLevelInfo[] Animals(int stage)
	{
		switch (stage)
		{
		case 1:
			return new AnimalLevelInfo[] {
				Animal("DUCK", "icon_duck_001", 100, 10, 1, 5f, 1),
				Animal("MALLARD", "icon_duck_002", 200, 15, 2, 6f, 2),
				Animal("WOOD DUCK", "icon_duck_003", 400, 20, 4, 7f, 3),
				Animal("MUSCOVY DUCK", "icon_duck_004", 700, 30, 5, 8f, 4),
				Animal("SPECIAL DUCK", "icon_duck_005", 1500, 50, 99999, 9f, 6) };
		case 2:
			return new AnimalLevelInfo[] {
				Animal("GOOSE", "icon_goose_001", 300, 20, 7, 6f, 2),
				Animal("SWAN GOOSE", "icon_goose_002", 600, 30, 8, 7f, 3),
				Animal("SNOW GOOSE", "icon_goose_003", 1000, 40, 10, 8f, 4),
				Animal("SPECIAL GOOSE", "icon_goose_004", 2500, 60, 99999, 9f, 6) };
		default:
			return new AnimalLevelInfo[] {
				Animal("OSTRICH", "icon_ostrich_001", 800, 40, 11, 7f, 4),
				Animal("SPECIAL OSTRICH", "icon_ostrich_002", 4000, 80, 99999, 9f, 8) };
		}
	}

	public static void SetAnimals(AnimalManager am, int stage)
	{
		am.m_pAnimalData = Animals(stage);
		am.m_nCreateCount = 3;
		am.m_nLimitDay = 7;
		am.m_anGetPlayCoinValue = Times(stage, 2, 3, 4, 5, 6, 8, 10, 12, 14, 16, 18);
		am.m_fInitAnimalPosXMin = -8f;
		am.m_fInitAnimalPosXMax = 1f;
		am.m_fInitAnimalPosZMin = 14f;
		am.m_fInitAnimalPosZMax = 22f;
	}

	static Upgrade[] Values(params float[] v)
	{
		Upgrade[] u = new Upgrade[v.Length];
		for (int i = 0; i < v.Length; i++)
		{
			u[i] = new Upgrade();
			u[i].m_nValue = v[i];
		}
		return u;
	}

	/// <summary>Farm levels 0..8 (fences go to level 8): the pen corners grow by 1 a level.</summary>
	public static void SetUpgrades(UpgradeManager um)
	{
		um.m_pFarmInfo = new Upgrade[9];
		for (int k = 0; k < um.m_pFarmInfo.Length; k++)
		{
			Upgrade u = new Upgrade();
			u.m_nValue = k;
			u.m_vLimitValue = new Vector3[] { new Vector3(-10f - k, 0f, 11f - k), new Vector3(3f + k, 0f, 25f + k) };
			u.m_vStartPos = FarmOrigin + new Vector3(-3.5f, 0f, 18f);
			u.m_fWantedDistance = 26f + 2f * k;
			um.m_pFarmInfo[k] = u;
		}
		um.m_pPasture = Values(10, 15, 20, 25, 30, 40, 50, 60, 80);
		um.m_pCoinTime = Values(10, 9, 8, 7, 6);			// seconds between play-time coins
		um.m_pCoinMultiply = Values(1f, 1.2f, 1.5f, 2f, 3f);
		um.m_pAttackClick = Values(3, 3, 2, 2, 1);			// taps to drive an intruder away
		um.m_pAttackTime = Values(0.5f, 0.75f, 1f, 1.5f, 2f);	// minutes between intruders
	}

	public static void SetItems(ItemManager im)
	{
		im.m_pDungInfo = new ItemLevelInfo();
		im.m_pDungInfo.m_nGetValue = 10;		// XP
		im.m_pDungInfo.m_fDeleteTime = 20f;
		im.m_pDungInfo.m_fInitMinTime = 5f;
		im.m_pDungInfo.m_fInitMaxTime = 10f;
		im.m_pMushroomInfo = new ItemLevelInfo();
		im.m_pMushroomInfo.m_nGetValue = 20;	// coins
		im.m_pMushroomInfo.m_fDeleteTime = 20f;
		im.m_pMushroomInfo.m_fInitMinTime = 6f;
		im.m_pMushroomInfo.m_fInitMaxTime = 12f;
	}

	public static AttackLevelInfo Intruders()
	{
		AttackLevelInfo a = new AttackLevelInfo();
		a.m_nMaxCount = 2;
		a.m_nGetValue = 15;
		return a;
	}

	/// <summary>The buy-coin popup: coins and price per type; TYPE5 is the ad button.</summary>
	public static readonly string[] BuyCoins = { "1000", "$0.99", "5500", "$4.99", "12000", "$9.99", "25000", "$19.99", "200", "FREE AD" };
}
