/*
 * Opens a stage's detail view from only its stage id. Raid stages, with ids of 99000 and above,
 * hand off at once to the raid detail scene. Other stages start network threads that fill m_info,
 * m_save and m_play; a final dummy thread sets m_ready. main waits for m_ready and m_info, builds
 * the detail object once, and pops this scene when every object tied to its hash code has ended.
 */
using System.Collections.Generic;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// ステージIDだけからステージ詳細を出す（結果画面からのやり直し）. ステージ・進行・挑戦人数を取ってから
/// QuestDetailsScene と同じ詳細を出し、詳細が終わったら外れる. レイドのステージ（99000以上）はレイドの詳細へ
/// </summary>
public class StageCheck : MenuScene.MenuSubScene
{
	private MenuScene m_manager;
	private string m_stage_id;
	private stage_info_base_param m_info;
	private stage_save_data m_save;
	private int m_play;
	private bool m_ready;
	/// <summary>
	/// Makes sure the detail object is added only once, on the first frame the data is ready.
	/// </summary>
	private bool one_create = true;

	public StageCheck(MenuScene manager, string stage_id)
	{
		m_manager = manager;
		m_stage_id = stage_id;
	}

	private bool isRaidBoss()
	{
		// int.Parse throws if the stage id is not numeric.
		return int.Parse(m_stage_id) >= 99000;
	}

	public override void init()
	{
		if (isRaidBoss())
		{
			// Raid stages replace the scene stack here, so startConnect returns no threads for
			// them.
			m_manager.clearAddScene(new MainWindow(m_manager, false, true), new RaidBossDetailsScene(m_manager, m_stage_id));
			return;
		}
		restart();
	}

	public override void restart()
	{
		// Also run from init, so the menu flag is set on entry as well as on return.
		MenuScene.m_instance.on_menu = true;
	}

	public override NetworkThreadObject[] startConnect()
	{
		if (isRaidBoss())
		{
			return null;
		}
		// The stage info, save state and player count threads fill the fields that main checks.
		return new NetworkThreadObject[]
		{
			createStageInfoThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			createStageStateThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			createPlayerNumThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			QuestDetailsObject.createStaticCampaignStateThread(false),
			QuestDetailsObject.createFriendLeaderThread(false),
			Guerrilla.Connect.createConnectObject(MenuScene.m_instance),
			NetworkThread.createDummeyThread(m_manager, () => { m_ready = true; }),
		};
	}

	public override NetworkThreadObject[] returnConnect()
	{
		// On return only the campaign and friend-leader data are fetched again; the stage fields
		// keep their values.
		return new NetworkThreadObject[] { QuestDetailsObject.createStaticCampaignStateThread(false), QuestDetailsObject.createFriendLeaderThread(false) };
	}

	public override void main(ValteRioInput input)
	{
		Guerrilla.Drawer.TimeUpdate();
		// The detail view needs the stage master, so nothing is built until it arrives.
		if (!m_ready || m_info == null)
		{
			return;
		}
		if (one_create)
		{
			one_create = false;
			// 進行の 3 はクリア、4 はハードクリア
			bool clear = m_save != null && m_save.stage_free_flag >= 3;
			bool hard_clear = m_save != null && m_save.stage_free_flag == 4;
			MenuScene.m_instance.addGGeneObject(QuestDetailsObject.createObjectNormal(m_info, clear, m_play, !clear, hard_clear));
		}
		// Objects are matched by this scene's hash code, so the pop happens once the detail object
		// it added has ended.
		if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode()))
		{
			MenuScene.m_instance.popScene(1);
		}
	}

	public override void draw()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0, 0, 360, 240, 0, ValteRio.Math.Matrix44.createScale(2, 2, 1) * ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1, false, false);
	}

	private NetworkThreadObject createStageInfoThread(bool dummy)
	{
		return new NetworkThreadObject(() =>
		{
			return new get_master_stage_info_Q()
			{
				num = 1,
				id_array = new string[] { m_stage_id },
			};
		},
		m_manager.createSuccessCall((GssProtocolBase r) =>
		{
			if (r == null)
			{
				return;
			}
			// Only one id is requested, so only the first entry is read.
			m_info = ((get_master_stage_info_R)r).stage_info_master[0];
		}),
		m_manager.createErrorCall(() => { }), dummy);
	}

	private NetworkThreadObject createStageStateThread(bool dummy)
	{
		return new NetworkThreadObject(() =>
		{
			return new load_all_stage_state_Q()
			{
				user_id = LocalSaveData.getUserID(),
			};
		},
		m_manager.createSuccessCall((GssProtocolBase r) =>
		{
			if (r == null)
			{
				return;
			}
			load_all_stage_state_R rec = (load_all_stage_state_R)r;
			// The scan stops at the first matching stage; with no match, m_save stays null and the
			// stage counts as not cleared.
			for (int i = 0; i < rec.num; i++)
			{
				if (rec.stage_save_array[i].stage_id == m_stage_id)
				{
					m_save = rec.stage_save_array[i];
					break;
				}
			}
		}),
		m_manager.createErrorCall(() => { }), dummy);
	}

	private NetworkThreadObject createPlayerNumThread(bool dummy)
	{
		return new NetworkThreadObject(() =>
		{
			return new get_quest_player_num_Q()
			{
				user_id = LocalSaveData.getUserID(),
			};
		},
		m_manager.createSuccessCall((GssProtocolBase r) =>
		{
			if (r == null)
			{
				return;
			}
			get_quest_player_num_R p = (get_quest_player_num_R)r;
			// With no matching quest, m_play keeps its default of 0.
			for (int i = 0; i < p.quest.Length; i++)
			{
				if (p.quest[i] == m_stage_id)
				{
					m_play = p.player_num[i];
					break;
				}
			}
		}),
		m_manager.createErrorCall(() => { }), dummy);
	}
}
