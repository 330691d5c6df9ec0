/*
 * A sub-scene that adds a profile popup on its first main call. After that, each frame it asks the
 * popup manager whether everything tied to its hash code has ended, and pops itself when it has.
 * While open, it draws the rank and kill count at the top right.
 */
using UnityEngine;

/// <summary>
/// レイドのランキング（ウェブ）から開くユーザー情報. UserinfScene と同じくプロフィールのポップアップを出し、
/// 順位と撃破数を添える. ポップアップが終わったら外れる
/// </summary>
class RaidBoss_UserDataDetaile : MenuScene.MenuSubScene
{
	private MenuScene m_manager;
	private FriendInfo m_friend = new FriendInfo();
	private int m_rank;
	private int m_kill;
	private byte m_is_friend;
	private bool one_create = true;

	public RaidBoss_UserDataDetaile(MenuScene manager, int user_id, string nick, int rank, int kill, byte is_friend)
	{
		m_manager = manager;
		m_friend.user_id = user_id;
		m_friend.name = nick;
		m_rank = rank;
		m_kill = kill;
		m_is_friend = is_friend;
	}

	public override void init()
	{
		MenuScene.m_instance.on_menu = true;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override bool isDrawEN()
	{
		return false;
	}

	public override void main(ValteRioInput input)
	{
		if (one_create)
		{
			// Cleared before the popup is added, so only one popup is created even though main
			// runs every frame.
			one_create = false;
			// フレンドならフレンドとして、それ以外は検索結果として開く（申請ボタンが出る）
			MenuScene.m_instance.addGGeneObject(new UserWinPopup(m_friend, m_is_friend == 1 ? FirendListWindows.TAG.FREINDLIST : FirendListWindows.TAG.SRECHRESULT));
		}
		if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode()))
		{
			m_manager.popScene(1);
		}
	}

	public override void draw()
	{
		ValteRio2DManager.drawText("第" + m_rank + "名　擊破 " + m_kill, 710, 10, 0, Color.white, 11, 11, TextAnchor.UpperRight);
	}
}
