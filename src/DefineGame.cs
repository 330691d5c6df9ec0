/// <summary>
/// ゲームの定数
/// </summary>
public class DefineGame
{
	public const int TRUE	= 1;
}

/// <summary>
/// サーバー応答の success の値
/// </summary>
public enum SUCCESS_STATUS
{
	FAILURE = 0,
	SUCCESS = 1,
}
