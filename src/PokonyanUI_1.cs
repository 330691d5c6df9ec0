/// <summary>
/// ユーザー情報画面のアニメ(menu/data/anim/userinfo2.bytes)のシーケンス番号
/// </summary>
public class PokonyanUI_1
{
	public enum user_info
	{
		base0,		// ボタンの土台
		title_0,	// ボタンの題
		title_1,
		title_2,
		title_3,
		effect,		// 押した時
		entry,		// 名前表示の幕
		frame,		// メッセージ表示枠
	}
}
