/// <summary>
/// 効果音の番号の呼び名(友達・交換・オペレーター画面). GameParameter.createSePath に渡す番号. 1 が触れた時、4 が決定、3 が戻る
/// </summary>
public class SoundPolicy
{
	public class SEEnum
	{
		public const int SE_MENU_COMMON_START_SELECT = 1;	// FriendListBaseObject と同じ
	}
}

public class AssetBundleSe
{
	public const int Cancel		= 3;	// HomebaseList の戻ると同じ
	public const int BtnEnter	= 4;	// HomebaseList の決定と同じ
}

public class SeManager
{
	public class SE
	{
		public const int ACTIVE_SKILL = 1;	// 一覧のパネルに触れた時の音(ThumbnailObject と同じ)
	}
}
