namespace PsState
{
	/// <summary>
	/// 年齢確認ダイアログの効果音ID. 値は GameParameter.createSePath の番号
	/// </summary>
	public class MySound
	{
		public enum SOUNDID
		{
			BUTTON = 4,	// 決定
		}
	}
}
