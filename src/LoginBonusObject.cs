/*
 * Asks the server for a login bonus at most once per calendar day and shows the result as a
 * tap-to-close panel. createConnects sends a ticket request followed by login_bonus_Q, then stores
 * the day and any bonus in static fields. Each LoginBonusObject waits in main until that answer
 * arrives, takes the bonus out of the static slot and ends on a tap after 30 frames. s_answers
 * counts answers so an instance can tell that one came in after it was created.
 */
using System;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// ログインボーナス. 基地トップの通信(createConnects)で login_bonus を一日一回問い合わせ、
/// ボーナスがあれば基地トップの上に出す. タップで閉じる. 品物はプレゼントボックスへ送られる
/// </summary>
public class LoginBonusObject
{
	// 問い合わせた日(答えがあった日. その日はもう問い合わせない)
	static DateTime s_checkDate = DateTime.MinValue;
	// まだ出していないボーナス
	static login_bonus_R s_result;
	// 問い合わせを終えた(または要らないと決めた)回数
	static int s_answers;

	login_bonus_R m_result;
	/// <summary>
	/// Snapshot of the answer count at construction; main compares it with s_answers to notice a
	/// new answer.
	/// </summary>
	int m_answers = s_answers;
	bool m_end;
	int m_count;

	/// <summary>
	/// 基地トップを開くたびに作る. その回の問い合わせ(createConnects)の答えを待ち、ボーナスがあれば出す.
	/// 今日の答えがもうあり、出すボーナスがなければ null (基地トップはメニューを止めない)
	/// </summary>
	public static LoginBonusObject createObject()
	{
		if (s_result == null && s_checkDate == GlobalDatas.m_userdata.getTimeDate().Date)
		{
			return null;
		}
		return new LoginBonusObject();
	}

	/// <summary>
	/// チケットとログインボーナスの問い合わせ. 今日はもう問い合わせていれば null
	/// </summary>
	public static NetworkThreadObject[] createConnects(DateTime now)
	{
		if (s_checkDate == now.Date)
		{
			// Having already asked today still counts as an answer, so a waiting instance can end.
			s_answers++;
			return null;
		}
		MenuScene manager = MenuScene.m_instance;
		return new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			new NetworkThreadObject(() => new login_bonus_Q {
				user_id = LocalSaveData.getUserID(),
				ticket_id = LocalSaveData.getTicketID()
			}, manager.createSuccessCall(delegate(GssProtocolBase r) {
				// The ticket is used by this request alone, so it is dropped whether or not a
				// bonus came back.
				LocalSaveData.deleteTicketID();
				s_checkDate = now.Date;
				login_bonus_R result = (login_bonus_R)r;
				// A null reply or a flag of 0 means no bonus, so nothing will be shown.
				s_result = (result != null && result.flag != 0) ? result : null;
				s_answers++;
			}), manager.createErrorCall(delegate {
				// 失敗した日は出さない(次の日にまた問い合わせる)
				LocalSaveData.deleteTicketID();
				s_checkDate = now.Date;
				s_result = null;
				s_answers++;
			}), NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
	}

	public void main(ValteRioInput input)
	{
		if (m_result == null)
		{
			// 作ってから答えが来ていなければ待つ(今日の答えがもうあれば終わり)
			if (s_result == null)
			{
				// Ends when an answer arrived without a bonus, or when today was already answered;
				// otherwise it keeps waiting.
				m_end = s_answers != m_answers || s_checkDate == GlobalDatas.m_userdata.getTimeDate().Date;
				return;
			}
			// 出したボーナスは二度出さない
			m_result = s_result;
			s_result = null;
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(2), 0);
		}
		// 出てすぐのタップは受けない
		m_count++;
		// 30 frames must pass before a released tap closes the panel; draw uses the same count to
		// show the tap prompt.
		if (m_count > 30 && input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP)
		{
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			m_end = true;
		}
	}

	public bool isEnd()
	{
		return m_end;
	}

	public void draw()
	{
		if (m_result == null || m_end)
		{
			return;
		}
		ValteRio2DManager.drawSprite(string.Empty, 160, 110, 560, 370, 60, 0.1f, 0.1f, 0.2f, 0.9f, 0, 0, 1, 1);
		ValteRio2DManager.drawText("登入獎勵", 360, 140, 61, Color.yellow, 16, 16, TextAnchor.MiddleCenter);
		ValteRio2DManager.drawText("連續登入第" + m_result.continuation_num + "天", 360, 190, 61, Color.white, 12, 12, TextAnchor.MiddleCenter);
		ValteRio2DManager.drawText("累計登入" + m_result.total_num + "天", 360, 220, 61, Color.white, 12, 12, TextAnchor.MiddleCenter);
		if (m_result.c_num > 0 || m_result.get_t_num > 0)
		{
			ValteRio2DManager.drawText("獎勵品已經送至禮物箱", 360, 260, 61, Color.white, 12, 12, TextAnchor.MiddleCenter);
		}
		if (m_result.next_t_num > 0)
		{
			ValteRio2DManager.drawText("再登入" + m_result.next_t_login_num + "天可獲得累計獎勵", 360, 290, 61, Color.white, 10, 10, TextAnchor.MiddleCenter);
		}
		if (m_count > 30)
		{
			ValteRio2DManager.drawText("請點擊畫面", 360, 345, 61, Color.white, 10, 10, TextAnchor.MiddleCenter);
		}
	}
}
