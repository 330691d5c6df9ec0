/// <summary>
/// アプリ共通の定数
/// </summary>
public class AppMain
{
	/// <summary>
	/// 画面上のオブジェクトを押した時のSE番号（GameParameter.createSePathの番号）
	/// </summary>
	public class OBJECT_SE
	{
		public const int TOUCH_OK = 4;
	}
}
