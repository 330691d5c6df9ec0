/*
 * A menu sub-scene that gathers raid boss details, the participant list and, when opened by stage
 * id alone, the stage info, then hands them to a details object and waits for it to finish.
 * startConnect returns network threads whose success callbacks fill the fields. On its first call,
 * main reads those fields and creates the object once, so the thread results must be in place by
 * then. When the dummy-connection setting is on, fixed sample data replaces all requests. The
 * scene pops itself once every object registered under its hash code has ended.
 */
using System;
using System.Collections.Generic;

using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using UnityEngine;
using ValteRio;
using ValteRio.Math;
public class RaidBossDetailsScene: MenuScene.MenuSubScene
{
    private    string m_raid_boss_id = "0";
    private    string m_stage_id;
    private System.TimeSpan boss_time;
    public string m_stage_loadID;
    
    /// <summary>
    /// one_create lets main create the details object only on its first call; befor_load decides
    /// whether the save-data reload thread is included.
    /// </summary>
    private bool one_create = true, befor_load;

    private get_raid_boss_detail_R raidboss_detail;//雷德数据
    private get_raid_boss_participation_R participation;//参加者情報
    private stage_info_base_param stage_info;//関卡情報
    private stage_save_data m_save = null;
    //- コンストラクタ -------------------------------------------------
    public RaidBossDetailsScene(MenuScene manager, stage_info_base_param info, stage_save_data save, string raid_boss_id = "0", bool load = false)
    {
        // Stage info and save arrive ready-made, so startConnect takes the path without a stage
        // lookup.
        m_save = save;
        stage_info = info;
        befor_load = load;
        m_raid_boss_id = raid_boss_id;
    }

    //手動にロード
    public RaidBossDetailsScene(MenuScene manager, string stage_id, string raid_boss_id = "0")
    {
        // Only the stage id is known; because it is non-null, startConnect builds a save record
        // and requests the stage info.
        m_stage_loadID = stage_id;
        m_raid_boss_id = raid_boss_id;
    }
    public override NetworkThreadObject[] startConnect()
    {
       // In dummy mode the sample data is set and null is returned, so no requests are issued.
       if(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS)
        {
            setDammy_data(stage_info, m_save);
            return null;
        }
        if (m_stage_loadID != null)
        {//手動にセーブデータを作成
            // A new save record is built locally for the requested stage, with stage_free_flag set
            // to 1.
            m_save = new stage_save_data();
            m_save.stage_id = m_stage_loadID;
            m_save.stage_free_flag = 1;
            // The first slot holds null when befor_load is false; this branch adds the stage-info
            // request, whose callback sets stage_info.
            return new NetworkThreadObject[] 
            {
                befor_load     ? createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS):null , 
                createLoadStageOneInfo(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
                createRaidBossParticipationThread(false),
                QuestDetailsObject.createStaticCampaignStateThread(false),
                QuestDetailsObject.createFriendLeaderThread(false),
                createRaidBossDetaileThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
                Guerrilla.Connect.createConnectObject(MenuScene.m_instance),
                NetworkThread.createDummeyThread(MenuScene.m_instance)
            };
        }
        // The same requests minus the stage lookup, because stage_info came from the constructor.
        return new NetworkThreadObject[] 
        {
            befor_load     ? createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS):null , 

            createRaidBossDetaileThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
            Guerrilla.Connect.createConnectObject(MenuScene.m_instance),
            createRaidBossParticipationThread(false), 
            QuestDetailsObject.createStaticCampaignStateThread(false), 
            QuestDetailsObject.createFriendLeaderThread(false), 
            NetworkThread.createDummeyThread(MenuScene.m_instance)
        };
    }
    public override void restart()
    {
        // Sets the menu's on_menu flag; init simply calls restart.
        MenuScene.m_instance.on_menu = true;
    }

    public override void init(){
        restart();
    }

    //- 内部関数 -------------------------------------------------------
    public override void main(ValteRioInput input)
    {
        // Passes whatever the callbacks stored; a request that failed or returned null leaves its
        // field at its earlier value, which is null unless a constructor or the dummy data set it.
        if (one_create)
        {
            one_create = false;
            MenuScene.m_instance.addGGeneObject(QuestDetailsObject.createObjectRaidboss(stage_info, raidboss_detail, participation, m_raid_boss_id));
        }
            
        // SubSceneの終了チェック
        if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode()))
        {
            // シーン終了
            MenuScene.m_instance.popScene(1);
        }
       

    }

    public override void draw()
    {   //背景描画
        // The 360 by 240 background region is scaled by 2 with a zero translation.
        ValteRio2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0.0f, 0.0f, 360.0f, 240.0f, 0.0f, Matrix44.createScale(2.0f, 2.0f, 1.0f) * Matrix44.createTranslate(0.0f, 0.0f, 0.0f), 0.5f, 0.5f, 0.5f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f, false, false);
    }

    //レイドボス情報をロードする
    private NetworkThreadObject createRaidBossDetaileThread(bool dummy = true)
    {
        // The request builder reads m_raid_boss_id when the thread runs; a null response leaves
        // raidboss_detail unchanged, and the error callback does nothing.
        return new NetworkThreadObject(
        () =>
        {
            return new get_raid_boss_detail_Q()
            {
                user_id = LocalSaveData.getUserID(),
                raid_boss_id = m_raid_boss_id,
            };
        },
        MenuScene.m_instance.createSuccessCall((GssProtocolBase r) =>
        {
            //-----------------------------------------------------------------------------
            if (r == null)
                return;

            raidboss_detail = (get_raid_boss_detail_R)r;
            //-----------------------------------------------------------------------------

        }),
        MenuScene.m_instance.createErrorCall(() =>
        {

        }), dummy);
    }
    
    //参加者リスト取得
    private NetworkThreadObject createRaidBossParticipationThread(bool dummy = true)
    {
        // Same pattern for the participant list; the extra arguments 200, 0 and true are passed to
        // NetworkThreadObject as given.
        return new NetworkThreadObject(
        () =>
        {
            return new get_raid_boss_participation_Q()
            {
                user_id = LocalSaveData.getUserID(),
                raid_boss_id = m_raid_boss_id,
            };
        },
        MenuScene.m_instance.createSuccessCall((GssProtocolBase r) =>
        {
            //-----------------------------------------------------------------------------
            if (r == null)
            {
                return;
            }

            participation = (get_raid_boss_participation_R)r;
            //-----------------------------------------------------------------------------

        }),
        MenuScene.m_instance.createErrorCall(() =>
        {
            
        }), dummy , 200 , 0 , true);
    }

   #region ダミー情報
    //ダミー情報========================================================================================
    /// <summary>
    /// ダミーデータを設定します
    /// </summary>
    public void setDammy_data(stage_info_base_param info, stage_save_data save)
    {
        //敵部隊情報
        get_raid_boss_detail_R dammy_raideboss = new get_raid_boss_detail_R();
        // The arrays are sized for five bosses but num ends at 3, so only entries 0 to 2 are
        // filled; entry 2 has character id 0.
        dammy_raideboss.num = 0;
        dammy_raideboss.hp_now = new int[5];
        dammy_raideboss.hp_max = new int[5];
        dammy_raideboss.unit_id = new int[5];
        dammy_raideboss.unit_level = new short[5];
        dammy_raideboss.charcter_id = new int[5];
        dammy_raideboss.charcter_level = new short[5];
        dammy_raideboss.option_part_id = new int[5];
        dammy_raideboss.num = 3;
        dammy_raideboss.hp_now[0] = 99999999;
        dammy_raideboss.hp_max[0] = 99999999;
        dammy_raideboss.unit_id[0] = 30005101;
        dammy_raideboss.unit_level[0] = 10;
        dammy_raideboss.charcter_id[0] = 40000501;
        dammy_raideboss.charcter_level[0] = 5;
        dammy_raideboss.option_part_id[0] = 0;
        dammy_raideboss.hp_now[1] = 12345678;
        dammy_raideboss.hp_max[1] = 12345678;
        dammy_raideboss.unit_id[1] = 30000101;
        dammy_raideboss.unit_level[1] = 9;
        dammy_raideboss.charcter_id[1] = 40000101;
        dammy_raideboss.charcter_level[1] = 10;
        dammy_raideboss.option_part_id[1] = 10000001;
        dammy_raideboss.hp_now[2] = 1234;
        dammy_raideboss.hp_max[2] = 1234;
        dammy_raideboss.unit_id[2] = 30000201;
        dammy_raideboss.unit_level[2] = 3;
        dammy_raideboss.charcter_id[2] = 0;
        dammy_raideboss.charcter_level[2] = 0;
        dammy_raideboss.option_part_id[2] = 0;

        raidboss_detail = dammy_raideboss;
        //そのほか情報
        get_raid_boss_participation_R dammy_other_member = new get_raid_boss_participation_R();
        // Names start as empty strings so the unfilled slots are not null; num 5 marks the first
        // five of twenty as filled.
        dammy_other_member.num = 0;
        dammy_other_member.name = new string[20]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
        dammy_other_member.unit_id = new int[20];
        dammy_other_member.level = new short[20];
        dammy_other_member.damege = new int[20];
        dammy_other_member.battle_num = new int[20];
        dammy_other_member.break_num = new int[20];
        dammy_other_member.num = 5;
        dammy_other_member.name[0] = "是誰呢？";
        dammy_other_member.unit_id[0] = 30000101;
        dammy_other_member.level[0] = 99;
        dammy_other_member.damege[0] = 90000000;
        dammy_other_member.battle_num[0] = 99;
        dammy_other_member.break_num[0] = 99;
        dammy_other_member.name[1] = "協助者１號機";
        dammy_other_member.unit_id[1] = 30000501;
        dammy_other_member.level[1] = 20;
        dammy_other_member.damege[1] = 12345678;
        dammy_other_member.battle_num[1] = 19;
        dammy_other_member.break_num[1] = 19;
        dammy_other_member.name[2] = "協助者２號機";
        dammy_other_member.unit_id[2] = 30000601;
        dammy_other_member.level[2] = 10;
        dammy_other_member.damege[2] = 10000000;
        dammy_other_member.battle_num[2] = 9;
        dammy_other_member.break_num[2] = 9;
        dammy_other_member.name[3] = "協助者３號機";
        dammy_other_member.unit_id[3] = 30000701;
        dammy_other_member.level[3] = 5;
        dammy_other_member.damege[3] = 10000;
        dammy_other_member.battle_num[3] = 4;
        dammy_other_member.break_num[3] = 4;
        dammy_other_member.name[4] = "協助者１號機";
        dammy_other_member.unit_id[4] = 30000801;
        dammy_other_member.level[4] = 1;
        dammy_other_member.damege[4] = 1000;
        dammy_other_member.battle_num[4] = 1;
        dammy_other_member.break_num[4] = 1;
        // Both fields are assigned directly, so main receives them without any network call.
        participation = dammy_other_member;
    }
#endregion

    /// <summary>
    /// Asks the stage master for exactly one id and keeps element 0 of the reply as stage_info; an
    /// empty stage_info_master array would throw inside the callback.
    /// </summary>
    private NetworkThreadObject createLoadStageOneInfo(bool dummy = true)
    {
        return new NetworkThreadObject(
        () =>
        {
            get_master_stage_info_Q q = new get_master_stage_info_Q();
            q.num = 1;
            q.id_array = new String[]{ m_stage_loadID};
            return q;
        },
        MenuScene.m_instance.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>
        {
            //-----------------------------------------------------------------------------
            if (r == null)
            {
                return;
            }

            get_master_stage_info_R rec = (get_master_stage_info_R)r;
            stage_info = rec.stage_info_master[0];
            //-----------------------------------------------------------------------------

        }),
        MenuScene.m_instance.createErrorCall(() =>
        {

        }), dummy);
    }
    //-------------------------------------------
    /// <summary>
    /// 全ステージの状態を受け取り、該当ステージのセーブデータを設定します。
    /// </summary>
    /// <param name="dummy">バーチャル通信にするか。</param>
    private NetworkThreadObject createStageStateThread(bool dummy = true)
    {
        // Looks for the save entry whose stage_id equals stage_info.id; if none matches or the
        // reply is empty, m_save keeps its previous value. stage_info must already be set when the
        // reply is handled.
        return new NetworkThreadObject(
        () =>
        {
           

            return new load_all_stage_state_Q()
            {
                user_id = LocalSaveData.getUserID(),
            };
        },
        MenuScene.m_instance.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>
        {

            //レスポンスチェック---------------------------------------------
            if (r == null)
            {
                return;
            }

            load_all_stage_state_R rec = (load_all_stage_state_R)r;


            if (rec.num > 0 && rec.stage_save_array != null)
            {

                List<stage_save_data> datalist = new List<stage_save_data>(rec.stage_save_array);

                stage_save_data find_stage = datalist.Find((stage_save_data t) =>
                {
                    // String.Compare with no options compares culture-sensitively; a result of 0
                    // means the ids match.
                    return String.Compare(t.stage_id, stage_info.id) == 0;
                });

                if(find_stage != null)
                    m_save = find_stage;
            }

        }),
        MenuScene.m_instance.createErrorCall(() =>
        {

        }), dummy);
    }
    private NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
    {
        // Reloads the user's save data and rebuilds GlobalDatas.m_userdata from the first element
        // of save_data.
        return new NetworkThreadObject(
        () =>
        {
            //通信パラメータ作成
            load_save_data_Q q = new load_save_data_Q();
            q.user_id = LocalSaveData.getUserID();
            ValteRioDebugLogSystem.debugLog("raid boss return save data load");
            return q;
        },
        MenuScene.m_instance.createSuccessCall((GssProtocolBase r) =>
        {
            // An exception from the cast, the indexing or createDataToServer is caught and
            // discarded, so the callback returns normally.
            try
            {

                if (r == null)
                {
                    return;
                }
                load_save_data_R rec = (load_save_data_R)r;

                GlobalDatas.m_userdata.createDataToServer(rec.save_data[0]);
            }
            catch (Exception)
            {

            }
        }),
        MenuScene.m_instance.createErrorCall(() =>
        {

        }), dummy);
    }
}
