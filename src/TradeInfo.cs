/// <summary>
/// 交換一件の情報(get_trade_state_list の一行)
/// </summary>
class TradeInfo
{
	public FriendInfo	m_friendInfo = new FriendInfo();	// 申請を受けた側(一覧では相手)
	public FriendInfo	m_requestInfo = new FriendInfo();	// 申請した側
	public int			m_controlIndex;						// 交換の管理ID(admin_id)
	public byte			m_state;							// 1:申請中 2:回答中 3:成立 4-6:終了 7:自分への申請 8:自分の申請への回答
	public string		m_time = string.Empty;				// 日時
}
