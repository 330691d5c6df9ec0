/*
 * Menu sub-scene that loads stage master data, saved stage states and player counts over the
 * network and then shows the quest-selection object. startConnect lists the requests, whose
 * success callbacks store the responses in fields. On the first main call after creation, or after
 * restart finds the object gone, main adds a QuestSelectObjectWrapper built from those responses.
 * The constructor picks what the wrapper does: show the last played stage, jump into a given
 * stage, or show a given stage.
 */
using System;
using UnityEngine;
using Connect    = PrilaLio.GameConnect;
using ConnectP   = PrilaLio.GameConnectProt;
using ValteRio.Math;
using static Guerrilla;

public class QuestSelectScene : MenuScene.MenuSubScene
{
	private MenuScene m_manager;
	private ConnectP.load_all_stage_state_R save_data;
	private ConnectP.get_all_master_stage_info_R stage_data;
	private ConnectP.get_quest_player_num_R player_data;
	private bool one_create = true;
	private string stage_id;
	private string nomral_stage_id;
	
	public QuestSelectScene(MenuScene manager)
	{
		// The save manager instance is created first, because the next lines read m_instance from
		// it.
		StageSaveDataManager.createInstance();

		m_manager = manager;
		nomral_stage_id = StageSaveDataManager.m_instance.getLastStage();
	}
	
	public QuestSelectScene(MenuScene manager, string go_stageID)
	{
		m_manager     = manager;
		nomral_stage_id  = null;
		stage_id = go_stageID;
	}
	
	/// <summary>
	/// dummey is not read; it only tells this overload apart from the one that jumps to a stage.
	/// </summary>
	public QuestSelectScene(MenuScene manager, bool dummey, string normal)
	{
		m_manager     = manager;
		nomral_stage_id  = normal;
		stage_id = null;
	}
	
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			createStageMasterThread(false),
			createStageStateThread(false),
			createStagePlayThread(false),
			Guerrilla.Connect.createConnectObject(MenuScene.m_instance),
		};
	}
	
	public override void restart()
	{
		MenuScene.m_instance.on_menu = true;
		MenuScene.m_instance.m_ggeneObjManager.debug_dump();

		// If the manager no longer reports an object with this scene's hash code, one_create is
		// set again so main adds a new wrapper.
		if(MenuScene.m_instance.m_ggeneObjManager.isCodeObject(this.GetHashCode()) == false)
			one_create = true;
	}
	
	public override void init()
	{
		QuestSelectObject.loadDataBase();
		MenuScene.m_instance.on_menu = true;
	}
	
	public override void popFunc()
	{
	}
	
	public override void main(ValteRioInput input)
	{		
		if(one_create)
		{
			one_create = false;
			// Reads the fields filled by the success callbacks. stage_id is passed as the jump
			// target and nomral_stage_id as the stage to show.
			MenuScene.m_instance.addGGeneObject( new QuestSelectObjectWrapper(stage_data.stage_info_master, save_data.stage_save_array, string.Empty, stage_id, nomral_stage_id, player_data) );
			// The jump target becomes the stage to show next time and is cleared, so a later
			// wrapper selects that stage instead of entering it again.
			nomral_stage_id = stage_id;
			stage_id = null;
		}
	}
	
	public override void draw()
	{
		ValteRio2DManager.drawSprite
		(
			GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png",
			0, 0,
			  360, 240,
			0,
			ValteRio.Math.Matrix44.createScale(2,2,1) * ValteRio.Math.Matrix44.createTranslate(0,0,0),
			0.5f, 0.5f, 0.5f, 1.0f,
			0, 0,
			1, 1,
			false, false
		);	
	}
	
	/// <summary>
	/// startConnect passes false for dummy. The same pattern is used by the other two request
	/// builders.
	/// </summary>
	private NetworkThreadObject createStageMasterThread(bool dummy = true)
	{
		return new NetworkThreadObject
		(
			() =>
			{
				return new ConnectP.get_all_master_stage_info_Q()
				{
					user_id = LocalSaveData.getUserID(),
				};
			},
			m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>
				{
					// A null response leaves the field unchanged.
					if(r == null)
						return;

					stage_data = (ConnectP.get_all_master_stage_info_R)r;
				}
			),
			m_manager.createErrorCall(() => {}),
			dummy,
			 200, 0, false, string.Empty
		);
	}
	
	private NetworkThreadObject createStageStateThread(bool dummy = true)
	{
		return new NetworkThreadObject
		(
			() =>
			{
				return new ConnectP.load_all_stage_state_Q()
				{
					user_id = LocalSaveData.getUserID(),
				};
			},
			m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>
				{
					if(r == null)
						return;
					save_data = (ConnectP.load_all_stage_state_R)r;
				}
			),
			m_manager.createErrorCall(() => {}),
			dummy,
			 200, 0, false, string.Empty
		);
	}

	private NetworkThreadObject createStagePlayThread(bool dummy = true)
	{
		return new NetworkThreadObject
		(
			() =>
			{
				return new ConnectP.get_quest_player_num_Q()
				{
					user_id = LocalSaveData.getUserID(),
				};
			},
			m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>
				{
					if(r == null)
						return;

					player_data = (ConnectP.get_quest_player_num_R)r;
				}
			),
			m_manager.createErrorCall(() => {}),
			dummy,
			 200, 0, false, string.Empty
		);
	}
}
