/// <summary>
/// The player's saved progress. StarsList holds the best stars of each level, level 1 first.
/// </summary>
public class PlayerData {
	public int[] StarsList;
	public int currentSelectLevel;
	public int LastUnlockedLevel;
	public int CurrentEnvironment;
	public int PlayerGold;
	public int PlayerCash;
	public int xpoints;
	public int Rank;
	public bool isRateUSDone;
}
