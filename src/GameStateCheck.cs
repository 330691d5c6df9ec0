/*
 * Runs as a sub-scene that can reload user info and save data, then checks once for storage
 * overflow and for errors in the selected force. The constructor flags choose which steps apply.
 * m_ready holds the checks back until the reload threads finish, and m_check makes them run only
 * once. A failed check shows a caution whose callback goHome replaces the stack with a home
 * MainWindow; otherwise the callback's scenes replace it.
 */
using UnityEngine;

/// <summary>
/// バトルの前の状態チェック. ユーザー情報とセーブデータを取り直し、倉庫あふれと部隊のエラーを見る.
/// 問題がなければ callback が返すシーンに入れ替え、あればその知らせの後ホームへ戻す
/// </summary>
public class GameStateCheck : MenuScene.MenuSubScene
{
	public delegate MenuScene.MenuSubScene[] localCallBack();

	private MenuScene m_manager;
	private bool m_load;
	private bool m_storage;
	private bool m_force;
	private localCallBack m_call;
	private bool m_ready;
	private bool m_check = true;
	private CautionObject m_caution;

	public GameStateCheck(MenuScene manager, bool load, bool storage, bool force, localCallBack call)
	{
		m_manager = manager;
		m_load = load;
		m_storage = storage;
		m_force = force;
		m_call = call;
		// Without a reload there is nothing to wait for, so the checks run on the first frame.
		m_ready = !load;
	}

	public override void init()
	{
		MenuScene.m_instance.on_menu = false;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override NetworkThreadObject[] startConnect()
	{
		if (!m_load)
		{
			return null;
		}
		// 最後の区切りまで来たら読み直しが済んでいる
		return new NetworkThreadObject[]
		{
			NetworkThread.createLoadUserInfoThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			NetworkThread.createLoadSaveDataThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			NetworkThread.createDummeyThread(m_manager, () => { m_ready = true; }),
		};
	}

	public override void main(ValteRioInput input)
	{
		// While a caution is open it takes all input, and the checks are not run again.
		if (m_caution != null)
		{
			m_caution.main(input);
			return;
		}
		if (!m_ready || !m_check)
		{
			return;
		}
		m_check = false;

		if (m_storage && OverStorage.isAll())
		{
			m_caution = CautionObject.createCheckBoxObject(goHome, OverStorage.comment_all);
			return;
		}
		int offset = LocalSaveData.m_selectForceOffset;
		if (m_force && ForceBrigade.ErrorChecker.isError(offset))
		{
			m_caution = CautionObject.createCheckBoxObject(ForceBrigade.ErrorChecker.getErrorString(offset), "OK", goHome);
			return;
		}
		// The callback is called only here, after both checks pass.
		m_manager.clearAddScene(m_call());
	}

	public override void draw()
	{
		// The 360x240 background is scaled by two so it covers the full 720x480 screen.
		ValteRio2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0, 0, 360, 240, 0, ValteRio.Math.Matrix44.createScale(2, 2, 1) * ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1, false, false);
		if (m_caution != null)
		{
			m_caution.draw();
		}
	}

	private void goHome()
	{
		m_caution = null;
		m_manager.clearAddScene(new MainWindow(m_manager, false, true));
	}
}
