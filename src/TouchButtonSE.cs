/// <summary>
/// ボタンを押した時のSE番号(ValteRioTouchButton.m_touchSe)
/// </summary>
public class TouchButtonSE
{
	/// <summary>
	/// Other screens set 4 and 3 directly, so keep these values in step.
	/// </summary>
	public const int MAIN_MENU		= 4;	//< 決定
	public const int MAIN_MENU_2	= 3;	//< 戻る
}
