/*
 * Reuses the quest result flow for raid bosses. It fetches a ticket, then sends the stored raid
 * request and keeps the reply. It credits the capital that was sent rather than a returned amount.
 * It disables the retry and quest-list buttons and takes over the next button once counting ends.
 */
using UnityEngine;

/// <summary>
/// 討伐ボス戦の結果：raid_boss_end_Q で与えたダメージを送り、精算を見せる。
/// 次へ：ボスが倒れた（state 1,2）なら参加者結果 RaidBossEntrantResult、それ以外は據點
/// </summary>
public class RaidBossResultScene2 : ResultScene2
{
	PrilaLio.GameConnectProt.raid_boss_end_R m_raid_boss_end_info = new PrilaLio.GameConnectProt.raid_boss_end_R();

	public RaidBossResultScene2(MenuScene manager, ResultScene2.NextParam param) : base(manager, param)
	{
	}

	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS, null, true, "※任務結果沒有反應。"),
			createEndThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
		};
	}

	NetworkThreadObject createEndThread(bool dummy)
	{
		return new NetworkThreadObject(
			() => {
				PrilaLio.GameConnectProt.raid_boss_end_Q request = m_param.m_requestRaidBoss;
				request.user_id = LocalSaveData.getUserID();
				request.ticket_id = LocalSaveData.getTicketID();
				return request;
			},
			m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) => {
				LocalSaveData.deleteTicketID();
				// A null reply or a success value other than 1 keeps the reply object created with
				// the field, so main still has a non-null object whose state it can test.
				if (r == null || ((PrilaLio.GameConnectProt.raid_boss_end_R)r).success != 1)
				{
					return;
				}
				m_raid_boss_end_info = (PrilaLio.GameConnectProt.raid_boss_end_R)r;
				// 資金は送った値を足す（返答に資金は無い）
				GlobalDatas.m_userdata.m_capital_before = GlobalDatas.m_userdata.m_capital;
				// m_capital_before keeps the total before the credit. m_info.capital is
				// overwritten so that the count-up in the base main runs to the sent amount.
				GlobalDatas.m_userdata.m_capital += m_param.m_requestRaidBoss.capital;
				m_param.m_info.capital = m_param.m_requestRaidBoss.capital;
			}),
			m_manager.createErrorCall(() => { }),
			dummy, 200, 0, true, "※結果顯示無存在的可能性。");
	}

	public override void init()
	{
		base.init();
		m_botton_1.m_active = false;
		m_botton_2.m_active = false;
	}

	public override void main(ValteRioInput input)
	{
		// Checked before base.main, so the base handling of button 3, which would open
		// CompensationScene, never runs. In mode 2 the base main is skipped entirely.
		if (m_effect_mode == 2 && m_botton_3.isTouchUp(input))
		{
			if (m_raid_boss_end_info.state == 1 || m_raid_boss_end_info.state == 2)
			{
				m_manager.clearAddScene(new RaidBossEntrantResult(m_manager, m_raid_boss_end_info, m_param));
			}
			else
			{
				m_manager.clearAddScene(new MainWindow(m_manager, false, true));
				ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
			}
			return;
		}
		if (m_effect_mode != 2)
		{
			base.main(input);
		}
	}

	public override void draw()
	{
		base.draw();
		if (m_effect_mode == 0)
		{
			return;
		}
		int damage = 0;
		// Only the first raid_boss_num entries are summed. For example, num 2 with damage {300,
		// 500, 700} shows 800.
		for (int i = 0; i < m_param.m_requestRaidBoss.raid_boss_num; i++)
		{
			damage += m_param.m_requestRaidBoss.damage[i];
		}
		ValteRio2DManager.drawText("給予BOSS的傷害  " + damage, 320, 135, 0, Color.white, 11, 11, TextAnchor.UpperLeft);
	}
}
