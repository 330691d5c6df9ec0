/*
 * Opens the raid user panel for a special-quest ranking entry, passing 0 as the base's fifth
 * argument. Its draw override writes only the rank and the clear time, at the upper right, with
 * the time shown to two decimals.
 */
using UnityEngine;

/// <summary>
/// 特別任務のランキング(ウェブ)から開くユーザー情報. レイドと同じくプロフィールを出し、順位とクリア時間を添える
/// </summary>
class SpQuestUserData : RaidBoss_UserDataDetaile
{
	private int m_rank;
	private float m_time;

	public SpQuestUserData(MenuScene manager, int user_id, string nick, int rank, float time, byte is_friend)
		: base(manager, user_id, nick, rank, 0, is_friend)
	{
		m_rank = rank;
		m_time = time;
	}

	public override void draw()
	{
		ValteRio2DManager.drawText("第" + m_rank + "名　時間 " + m_time.ToString("0.00") + "秒", 710, 10, 0, Color.white, 11, 11, TextAnchor.UpperRight);
	}
}
