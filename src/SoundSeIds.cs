/// <summary>
/// 効果音の番号の呼び名(画面ごとに違う名前で同じ番号を使う). 4 が決定・選択、3 が戻る (GameParameter.createSePath に渡す)
/// </summary>
public class SoundManager
{
	public enum SE_LIST
	{
		SE_CANCEL = 3,
		SE_ENT = 4,
	}
}

public class AnimeConstData
{
	public enum SE
	{
		/// <summary>
		/// Here 3 is named DECIDE and 4 SELECT.
		/// </summary>
		DECIDE = 3,
		SELECT = 4,
	}
}

public class SE_ID_JINGLE
{
	public enum GIJIN
	{
		CANCEL = 3,
		DECISION = 4,
	}
}

public class ValteRioSoundObject
{
	public class SystemSE
	{
		/// <summary>
		/// Plain int constants, so they pass to createSePath without an enum cast.
		/// </summary>
		public const int BACK = 3;
		public const int OK = 4;
	}
}
