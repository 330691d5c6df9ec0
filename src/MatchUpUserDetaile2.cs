/*
 * Ranking-detail popup for another player. It fills a ColiseumObject.UserInfo from the constructor
 * arguments with a zero TimeSpan and no time display, then draws a rank and win line.
 */
using System;
using UnityEngine;

/// <summary>
/// G競技場のランキング（ウェブ）から開く相手の詳細. 順位と勝利数を出す. battle が false なら見るだけ
/// </summary>
class MatchUpUserDetaile2 : MatchUpUserDetaile
{
	private byte m_is_friend;

	public MatchUpUserDetaile2(MenuScene manager, int user_id, string nick, int rank, int win, byte is_friend, bool battle)
		: base(manager, TimeSpan.Zero, new ColiseumObject.UserInfo() { m_id = user_id, m_name = nick, m_rank = rank, m_win = win })
	{
		m_is_friend = is_friend;
		m_battleOn = battle;
		m_drawTime = false;
	}

	public override void draw()
	{
		base.draw();
		// The line is right-aligned at x 710. The friend marker is appended only when is_friend is
		// exactly 1.
		ValteRio2DManager.drawText("第" + m_info.m_rank + "名　勝利 " + m_info.m_win + (m_is_friend == 1 ? "　好友" : string.Empty), 710, 10, 0, Color.white, 11, 11, TextAnchor.UpperRight);
	}
}
