/// <summary>
/// サーバーの結果コード
/// </summary>
public class Defines
{
	/// <summary>
	/// get_friend_leader_R.success の値
	/// </summary>
	public enum FRIEND_LEADER_RESULT
	{
		ERROR	= 0,
		SUCCESS	= 1,
	}
}
