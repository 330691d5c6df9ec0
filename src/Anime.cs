/// <summary>
/// クエスト画面のアニメファイル（quest3.bytes, quest_info.bytes）のシーケンス番号
/// </summary>
public enum Anime
{
	// quest3.bytes
	TOGGLE_138_RED_OFF		= 7,
	TOGGLE_138_RED_ON		= 8,

	// quest_info.bytes
	I_INFO_BACK				= 1,
	I_INFO_REMUNERATION		= 2,
	I_INFO_BOSS				= 3,
	I_INFO_PLAY				= 4,
	I_INFO_REMUNERATION_T	= 5,
	I_INFO_BOSS_T			= 6,
	/// <summary>
	/// Jumps from 6 to 9: the values are sequence numbers in the file, not a count.
	/// </summary>
	I_INFO_PLAY_T			= 9,
	REMUNERATION_EFFECT_CONC	= 10,
	I_INFO_NULL				= 11,
}
