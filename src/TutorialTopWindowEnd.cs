/*
 * Runs the final tutorial step on the main menu screen. A navigation text sequence plays first,
 * and a finger animation is shown on one text page. When the text ends, the main window starts its
 * exit animation. Once that animation finishes, the scene sends a request chain that gets a
 * ticket, saves the formation, gets another ticket and reports the tutorial end. Only the
 * tutorial-end success sets m_toMain, and on a later frame that swaps in LoadSaveDataScene. The
 * wait flag stops the chain from being sent again while a request is in flight, and a failed
 * tutorial-end request clears it so the next frame resends.
 */
using System;
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;
using UnityEngine;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

class TutorialTopWindowEnd : MenuScene.MenuSubScene
{
    FingerAnimObject m_finger;
    TutorialNaviObject m_navi;

    private GMenu_T menu;
    private GMenu_MainWindow_T window;

    /// <summary>
    /// Set when the end request chain is sent; cleared only by the tutorial-end error callback.
    /// </summary>
    private bool wait = false;

    /// <summary>
    /// Set only by the tutorial-end success callback and read in main to leave for
    /// LoadSaveDataScene.
    /// </summary>
    private bool m_toMain;
    private bool isticket;
    /// <summary>
    /// Ensures that window.setEndMode runs only on the first frame after the navigation ends.
    /// </summary>
    private bool one = true;
		
	public TutorialTopWindowEnd(MenuScene manager, int unit_id)
	{
        m_finger = new FingerAnimObject(
            670,
            40,
            225
            );

        m_navi = new TutorialNaviObject(
            TutorialTextDataBase.createTutorialText(new int[] {
                75,76,77,78,109,110,111,79,
                80
            }),
            false
            );
	}

    public override NetworkThreadObject[] startConnect()
    {
        // Runs when the scene starts and fetches a ticket before the tutorial-progress thread is
        // created with step 23.
        return new NetworkThreadObject[] {
            LocalSaveData.createGetTicketThread(
                MenuScene.m_instance,
                NetworkSetting.IS_DUMMY_CONNECT_TITLE
            ),
            TutorialMenuScene.createNextTutorialThread(
            MenuScene.m_instance,
            23,
            NetworkSetting.IS_DUMMY_CONNECT_TITLE)
        };
    }
    public override void init()
    {
        menu = new GMenu_T();
        menu.init();
        
        window = new GMenu_MainWindow_T();
        window.init();

        // Runs one update of the menu and the window, each with a fresh input, before the scene's
        // first frame.
        menu.main(new ValteRioInput());
        window.main(new ValteRioInput());

        MenuScene.m_instance.on_menu = false;

    }

    public override void main(ValteRioInput input)
    {
        if (!m_navi.getEndCheck())
        {
            m_navi.main(input);
            // The finger animation advances only while the navigation shows text number 4; draw
            // uses the same test.
            if (m_navi.getTextNoNow() == 4)
            {
                m_finger.main();
            }
        }
        else
        {
            if (one)
            {
                window.setEndMode();
                one = false;
            }
        }
        // The menu and the window are updated on every frame, both while the navigation runs and
        // after it ends.
        menu.main(input);
        window.main(input);

        //ナビが終わるまで待つ
        if (!m_navi.getEndCheck())
            return;

        // The window reports an end only after setEndMode has run and all three of its animations
        // have finished.
        if (!window.isEnd())
            return;
        ValteRioDebugLogSystem.debugLogWarning("end mode");
        if (m_toMain)
        {
            ValteRioDebugLogSystem.debugLogWarning("end mode3");
            MenuScene.m_instance.clearAddScene(new LoadSaveDataScene(MenuScene.m_instance, null));
        }
        else
        {
            // Stops the request chain from being sent again on every frame while it is still
            // pending.
            if (wait)
                return;
            ValteRioDebugLogSystem.debugLogWarning("end mode 2");
            wait = true;
            //チュートリアル終了送信
            MenuScene.m_instance.connectStart(new NetworkThreadObject[] {
                LocalSaveData.createGetTicketThread(
                MenuScene.m_instance,
                NetworkSetting.IS_DUMMY_CONNECT_TITLE
            ),
                createSaveForceThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
 		LocalSaveData.createGetTicketThread(
                MenuScene.m_instance,
                NetworkSetting.IS_DUMMY_CONNECT_TITLE
            ),
                createTutorialEndThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE)
            });
        }


        return;
    }
    public override void draw()
    {

        // The home base background is drawn at double scale first, and the window and menu are
        // drawn over it.
        ValteRio2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()),
                                                0, 0, 360, 240,
                                                0,
                                                Matrix44.createScale(2.0f, 2.0f, 1.0f) * Matrix44.createTranslate(0, 0, 0),
                                                0.5f, 0.5f, 0.5f, 1.0f,
                                                0, 0,
                                               1, 1, false, false);

        window.draw();
        menu.draw();

        if (m_navi.getEndCheck())
        {

        }
        else
        {
            // While the navigation is active, the 2D buffer is flushed before the navigation and
            // finger are drawn; both branches set m_noAlpha to true.
            ValteRio2DManager.sendBuffer();
            if (m_navi.getTextNoNow() == 4)
            {
                m_navi.m_noAlpha = true;
            }
            else
            {
                m_navi.m_noAlpha = true;
            }

            m_navi.draw();
            if (m_navi.getTextNoNow() == 4)
            {
                m_finger.draw();
            }
        }

        
    }
    public override NetworkThreadObject[] returnConnect()
    {
        return null;
    }

    private NetworkThreadObject createTutorialEndThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(() => {
                return new PrilaLio.GameConnectProt.tutorial_end_Q()
                {
                    user_id = LocalSaveData.getUserID(),
                    ticket_id = LocalSaveData.getTicketID(),
                    flag = 1
                };
            }),
            MenuScene.m_instance.createSuccessCall(r => {
                // Clears the stored ticket and sets m_toMain, which lets main leave for
                // LoadSaveDataScene on a later frame.
                LocalSaveData.deleteTicketID();
                m_toMain = true;
                return;
            }),
            MenuScene.m_instance.createErrorCall(() => { wait = false; }),
            dummy,
            200,
            0,
            false,
            string.Empty

        ){
            ticket_error_skip = true
        };
    }

    public stage_info_base_param getTutorialStageInfo()
    {
        // Builds new fixed stage data on each call; no server or save data is read.
        stage_info_base_param data = new stage_info_base_param();
        data.id = "01001";
        data.name = "新手任務";
        data.capital = 0;
        data.exp = 0;
        data.en = 1;
        data.free_stage_id1 = "1";
        data.free_stage_id2 = "1";
        data.location = 1;
        return data;
    }

    public List<present_data> getTutorialResultItem()
    {
        // Builds one fixed item list on each call.
        List<present_data> data = new List<present_data>();
        {
            present_data item = new present_data();
            item.type = 1;
            item.lv = 1;
            item.text = "test";
            item.value = 1;
            item.time = "3";
            item.id = "0";
            item.card_id = 30000301;
            data.Add(item);
        }

        return data;

    }

    private NetworkThreadObject createSaveForceThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(() =>
            {
                save_force_Q parameter = new save_force_Q();
                parameter.user_id = LocalSaveData.getUserID();
                parameter.ticket_id = LocalSaveData.getTicketID();
                parameter.make_force(3);
                parameter.num = 3;
                // Picks the source formation: 0 by default, 1 if formation 1's first slot is not
                // "0", and 2 if formation 2's first slot is not "0", with 2 taking priority. For
                // example, if formation 1's first slot is "12" and formation 2's is "0", then i is
                // 1.
                int i = 0;
                if (GlobalDatas.m_userdata.m_force[1][0].UnitNumber != "0")
                {
                    i = 1;
                }
                if (GlobalDatas.m_userdata.m_force[2][0].UnitNumber != "0")
                {
                    i = 2;
                }
                {
                    //部隊数分
                    for (int n = 0; n < 3; n++)
                    {
                        // All three entries copy units, characters and options from the same
                        // formation i; only force_index (1, 2, 3) and force_id differ between
                        // them.
                        parameter.force[n].force_index = (byte)(n + 1);
                        parameter.force[n].force_id = GlobalDatas.m_userdata.m_force_item_id[n];
                        //キャラクターをセット
                        for (int f = 0; f < 6; f++)
                        {
                            parameter.force[n].unit_user_item_ids[f] = GlobalDatas.m_userdata.m_force[i][f].UnitNumber;
                            parameter.force[n].character_user_item_ids[f] = GlobalDatas.m_userdata.m_force[i][f].CharNumber;
                            parameter.force[n].option_part_user_item_ids[f] = GlobalDatas.m_userdata.m_force[i][f].OpNumber;
                        }
                        // Slot 6 of the chosen formation holds the ship's unit, character and
                        // option IDs.
                        parameter.force[n].ship_user_item_id = GlobalDatas.m_userdata.m_force[i][6].UnitNumber;
                        parameter.force[n].ship_character_user_item_id = GlobalDatas.m_userdata.m_force[i][6].CharNumber;
                        parameter.force[n].ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force[i][6].OpNumber;
                        //リーダー機体情報ID作成
                        MachineParameter leader_m = MachineParameter.createObject(0, i);
                        parameter.force[n].leader_id = leader_m.m_unit.getSeverItemID();
                        parameter.force[n].leader_character_id = leader_m.m_chara.getSeverItemID();
                        parameter.force[n].leader_option_part = leader_m.m_part.getSeverItemID();
                    }
                }

                return parameter;

            }),
            MenuScene.m_instance.createSuccessCall(r =>
            {
                byte[] data = new byte[5]; ;
                // The user ID bytes go at the start of a 5-byte buffer and byte 4 is set to 1; the
                // buffer is then written to the tutorial save path through fileWriter3Des.
                byte[] s = BitConverter.GetBytes(LocalSaveData.getUserID());
                Array.Copy(s, 0, data, 0, s.Length);
                data[4] = (byte)1;
                FileWriter.fileWriter3Des(data, GameResourcesRoot.TUTORIAL_SAVE_FILE_PATH);
            }),
            MenuScene.m_instance.createErrorCall(() =>
            {

            }),
            dummy,
            200,
            0,
            false,
            string.Empty
            )
        {
            ticket_error_skip = true
        };
    }




#region class

    class GMenu_T : G_Menu
    {
        public GMenu_T()
            : base()
        {

        }
        public override void main(ValteRioInput input)
        {
            // Passes a fresh ValteRioInput to the base class instead of the caller's input, so
            // player input never reaches the base menu during this scene.
            base.main(new ValteRioInput());
        }
    }
    class GMenu_MainWindow_T : GMenu_MainWindow
    {
        public GMenu_MainWindow_T() : base(false) { }

        /// <summary>
        /// Checks the end flags directly, and only after setEndMode has set m_endMode.
        /// </summary>
        public override bool isEnd() 
        {
            if (m_endMode)
            {

                if (mw_gpAnime.end && mw_baseAnime.end && mw_lowerAnime.end)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Sets all three animations to mode 1 with their end flags cleared, and sets inoutWait so
        /// that main updates them.
        /// </summary>
        public override void setEndMode()
        {
            inoutWait = true;
            m_endMode = true;

            mw_gpAnime.mode
            = mw_baseAnime.mode
            = mw_lowerAnime.mode
            = 1;

            mw_gpAnime.end
            = mw_baseAnime.end
            = mw_lowerAnime.end
            = false;
        }
        //--------------------------------------


        public override void main(ValteRioInput input)
        {
            bool is_open = true;
            //ステータスの更新

            mw_lvtext.text = GlobalDatas.m_userdata.m_colonyLevel.ToString();
            mw_gp.text = GlobalDatas.m_userdata.m_money.ToString();
            mw_capital.text = GlobalDatas.m_userdata.m_capital.ToString();
            mw_gcoloNum.text = GlobalDatas.m_userdata.m_coliseum.ToString();
            mw_FreeTiket.text = GlobalDatas.m_userdata.m_free_ticket.ToString();
            mw_GoldTiket.text = GlobalDatas.m_userdata.m_gold_ticket.ToString();
            mw_PraTiket.text = GlobalDatas.m_userdata.platinum_ticket.ToString();
            // The int cast drops any fractional part, so a fractional point value of 7.8 with a
            // maximum of 20 shows as "7/20".
            mw_questENText.text = ((int)GlobalDatas.m_userdata.LoaclPoint).ToString() + "/" + GlobalDatas.m_userdata.m_maxEN.ToString();
            mw_questENText_BG.text = mw_questENText.text;


            //アニメチェック
            if (inoutWait)
            {
                // The three animations are updated only while inoutWait is set, and inoutWait is
                // cleared once all three report isEnd.
                mw_gpAnime.update();
                mw_baseAnime.update();
                mw_lowerAnime.update();

                //end os animation check code

                if (mw_gpAnime.isEnd()
                     && mw_baseAnime.isEnd()
                     && mw_lowerAnime.isEnd())
                {
                    inoutWait = false;
                }
            }
            else
            {
            }

            //menu
            if (mw_MenuOpenFlag)
            {
                mw_MenuOpen.main(null);
            }
            if (mw_MenuCloseFlag)
            {
                mw_MenuClose.main(null);
            }
            mainWindow_Tiket.main(null);
            mw_Gasha.main(null);
            mw_Gcolo.main(null);
            mw_Force.main(null);
            mw_Develop.main(null);
            mw_CommentBer.main(null);
            mw_Quest.main(null);
            mw_BaseLv01.main(null);
            mw_GP_CAP.main(null);
            mainWindow_Gauge.main(null);
            mainWindow_BaseLv02.main(null);
            mw_EN.main(null);
            // The gauge scale comes from m_backupdata, while the text above reads m_userdata.
            mw_EN.scale.x = GlobalDatas.m_backupdata.LoaclPoint / GlobalDatas.m_backupdata.m_maxEN;
            mw_CommentBase.main(null);
            mw_SpeedInfo.main(null);

        }

    }

# endregion

}
