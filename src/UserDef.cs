/// <summary>
/// Holds game-wide constants: the save data version, caps on experience, levels, medals, capital,
/// GASHA and flea market counts, coliseum and design counts, ForceMax and the sub-character limit,
/// plus the NEW_BIT and DEVELOP_BIT values 0 and 1.
/// </summary>
public static class UserDef{
	public enum CORD_FLAFG
	{
		NEW_BIT = 0 ,
		DEVELOP_BIT = 1 ,
	}

	//セーブデータバージョン
	public const int SAVE_DATA_VERSION = 4;

	/// コロニー軍の陣営UNIT_TYPE
	public const int ForceMax = 7;

	/// クエストショップで購入できる勲章の上限
	public const short QUEST_MEDAL_MAX = 30000;
	public const int COLONY_EXP_MAX = 99999;
	public const int CORD_EXP_MAX = 99999;
	public const short COLONY_LV_MAX = 999;
	public const short CORD_LV_MAX = 99;
	public const byte COLISEUM_MAX = 100;
	public const byte DESIGN_MAX = 100;

	public const int CAPITAL_MAX = 99999999;
	public const short GASHA_FREE_MAX = 999;
	public const short GASHA_GOLD_MAX = 999;
	public const short FLEA_MARKET_FREE_MAX = 6;
	public const short FLEA_MARKET_PAY_MAX = 100;
	public const short GASHA_PLATINUM_MAX = 999;

	public const byte SUB_CHARACTER_MAX = 9;

}
