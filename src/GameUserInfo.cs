/// <summary>
/// 自動作成された型情報要素です。
/// </summary>
public class GameUserInfo
{
	public int id = 0;
	public string name = null;
}
