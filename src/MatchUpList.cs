/*
 * A menu sub-scene that lists opponents from a matchup search, counts down a remaining-time value,
 * and lets the player open an opponent's details or start a battle against the selected one. When
 * built without a TimeSpan, startConnect fetches the remaining time before the opponent list;
 * otherwise it fetches only the list. Each frame, main subtracts elapsed time and then handles
 * exactly one of these: a pending callback, an open caution dialog, or button input. Row selection
 * and scrolling run in frame_main, which the window frame calls back. Starting a battle chains
 * network requests: the opponent's force, then a fresh stored ID from LocalSaveData plus the
 * battle-start request. Its success sets m_call so the next main switches scenes, and m_index must
 * name a valid row throughout.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using ValteRio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

class MatchUpList : MenuScene.MenuSubScene
{
    /// <summary>
    /// Owning menu scene, used to push and pop sub-scenes and to start or queue network threads.
    /// </summary>
    protected MenuScene m_manager;
    // 残り時間
    protected TimeSpan m_time = new TimeSpan();
    // 対戦相手一覧
    protected List<ColiseumObject.SimpleInfo> m_list = new List<ColiseumObject.SimpleInfo>();
    // 対戦に勝ったかどうかのチェック
    protected List<bool> m_isBattleList = new List<bool>();
    // 下のウィンドウ
    protected ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
    protected ValteRioTouchButton m_return = new ValteRioTouchButton();
    protected ValteRioTouchButton m_search = new ValteRioTouchButton();
    protected ValteRioTouchButton m_battle = new ValteRioTouchButton();
    protected ValteRioTouchButton m_info = new ValteRioTouchButton();
    /// <summary>
    /// Selected row in m_list; -1 until a search returns at least one row, after which it is set to
    /// 0 and later moved by touches in frame_main.
    /// </summary>
    protected int m_index = -1;

    /// <summary>
    /// Header bar sprite pair; m_berText is copied from m_ber in init so both use the one loaded
    /// animation with different sequences.
    /// </summary>
    private SpriteAnimeObject m_ber = new SpriteAnimeObject();
    private SpriteAnimeObject m_berText = new SpriteAnimeObject();

    /// <summary>
    /// While non-null, main sends all input here and draw renders it last, on top; the dialogs'
    /// close callbacks set it back to null.
    /// </summary>
    private CautionObject m_caution = null;
    /// <summary>
    /// Set by the battle-start success callback; main runs it on its next call and skips everything
    /// else, so the scene change happens inside main.
    /// </summary>
    private CallBack m_call = null;

    public delegate void CallBack();

    /// <summary>
    /// Time of the last countdown step; main and restart subtract the wall-clock time since then
    /// from m_time and reset it to now.
    /// </summary>
    private DateTime m_startTime = new DateTime();

    /// <summary>
    /// True only through the constructor without a TimeSpan, which makes startConnect also request
    /// the remaining time from the server.
    /// </summary>
    public bool is_timeConnect = false;

    //===========================================================================================
    //! コンストラクタ
    //===========================================================================================
    public MatchUpList(MenuScene scene, TimeSpan span)
    {
        m_manager = scene;
        // The caller supplies the remaining time, so no time request is made for this instance.
        m_time = span;
        is_timeConnect = false;
        m_startTime = DateTime.Now;
    }

    //===========================================================================================
    //! コンストラクタ
    //===========================================================================================
    public MatchUpList(MenuScene scene)
    {
        m_manager = scene;
        // m_time stays a zero TimeSpan until the coliseum info response overwrites it.
        is_timeConnect = true;
        m_startTime = DateTime.Now;
    }

    //===========================================================================================
    //! 外部との通信を行うかどうかのパラメータ
    //===========================================================================================
    public override bool isConnect()
    {
        return false;
    }

    public override bool isDrawEN()
    {
        return false;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    //===========================================================================================
    //! 通信開始時にコールされる
    //===========================================================================================
    public override NetworkThreadObject[] startConnect()
    {
        // With is_timeConnect set, the info thread is listed before the matchup search so both run
        // in one connection.
        if (is_timeConnect)
        {
            return new NetworkThreadObject[] { createColiseumInfoThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM), createMatchUpThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM) };
        }
        return new NetworkThreadObject[] { createMatchUpThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM) };
    }
    //===========================================================================================
    //! シーンの初期化ルーチン
    //===========================================================================================
    public override void init()
    {
        // 戻るボタン
        SpriteAnimeObject returnButton = new SpriteAnimeObject();
        returnButton.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        returnButton.ChangeSeq(4);
        m_return.setSpriteAnime(returnButton, 0, 0, false, false);
        m_return.Pos.Set(630, 380, 0);
        m_return.noTouchIndex = 4;
        m_return.onTouchIndex = 5;
        m_return.Width = 80;
        m_return.Height = 80;
        m_return.m_touchSe = 3;

        // The search, info and battle buttons share this one loaded animation; info and battle
        // copy it and switch sequence instead of loading the file again.
        SpriteAnimeObject back = new SpriteAnimeObject();
        back.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        back.ChangeSeq(2);

        m_search.Pos.Set(630, 180, 0);
        m_search.setSpriteAnime(back, 0, 0, false, false);
        m_search.noTouchIndex = 2;
        m_search.onTouchIndex = 3;
        m_search.Width = 80;
        m_search.Height = 80;
        m_search.m_touchSe = 4;

        // マッチしたキャラクターを強さ比べでチェック
        SpriteAnimeObject battle = new SpriteAnimeObject();
        battle.copy(back);
        battle.ChangeSeq(4);
        m_battle.Pos.Set(630, 80, 0);
        m_battle.setSpriteAnime(battle, 0, 0, false, false);
        m_battle.noTouchIndex = 4;
        m_battle.onTouchIndex = 5;
        m_battle.Width = 80;
        m_battle.Height = 80;

        SpriteAnimeObject info = new SpriteAnimeObject();
        info.copy(back);
        info.ChangeSeq(6);
        m_info.Pos.Set(630, 280, 0);
        m_info.setSpriteAnime(info, 0, 0, false, false);
        m_info.noTouchIndex = 6;
        m_info.onTouchIndex = 7;
        m_info.Width = 80;
        m_info.Height = 80;
        m_info.m_touchSe = 4;

        // The frame draws no background of its own; its content and touch handling come from
        // frame_draw and frame_main.
        m_frame.drawBackSprite = false;
        m_frame.addObject(new ValteRioCallBackObject(frame_main, frame_draw));

        // フキダシを書く
        m_ber.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        // Copied before either sequence is changed, so both sprites start from the same loaded
        // data.
        m_berText.copy(m_ber);
        m_ber.ChangeSeq(0);
        m_berText.ChangeSeq(43);

        m_ber.m_pos.Set(0, 0, -1);
        m_berText.m_pos.Set(0, 0, -1);

        // One Update gives both sprites a current state before the first Draw in frame_draw.
        m_ber.Update();
        m_berText.Update();

        MenuScene.m_instance.on_menu = false;
    }

    //===========================================================================================
    //! メイン処理
    //===========================================================================================
    public override void main(ValteRioInput input)
    {
        // Runs before the early returns, so the countdown continues while a dialog or callback is
        // pending; for example 0.5 s since the last frame takes 0.5 s off m_time. The value can go
        // below zero; frame_draw clamps what it shows.
        m_time -= (DateTime.Now - m_startTime);
        m_startTime = DateTime.Now;
        // コールバックの検索
        if (m_call != null)
        {
            m_call();
            return;
        }

        if (m_caution != null)
        {
            m_caution.main(input);
            return;
        }

        // Only the first matching branch runs per frame; info and battle are ignored while the
        // list is empty, and the back key acts like the return button.
        if (m_return.isTouchUp(input) || input.isBackKey())
        {
            m_manager.popScene(1);
        }
        else if (m_search.isTouchUp(input))
        {
            // Starts a new search whose success callback clears and rebuilds m_list and resets the
            // scroll.
            m_manager.connectStart(new NetworkThreadObject[] { createMatchUpThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM) });
        }
        else if (m_list.Count > 0 && m_info.isTouchUp(input))
        {
            nextInfoWindw();
        }
        else if (m_list.Count > 0 && m_battle.isTouchUp(input))
        {
            battle_func();
        }
        else
        {
            // The frame receives input only when no button was released this frame; it is what
            // calls frame_main.
            m_frame.main(input);
        }
    }

    //===========================================================================================
    //! 描画処理
    //===========================================================================================
    public override void draw()
    {
        // Draw order: background, scrolling frame, the four buttons, then any caution dialog on
        // top.
        ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_gcolo.png", 0, 0, 720, 480, 0, ValteRio.Math.Matrix44.identity(), 1, 1, 1, 1, 0, 0, 1, 1, false, false);
        // 下のウィンドウ
        m_frame.draw();
        m_battle.draw();
        m_info.draw();
        m_search.draw();
        m_return.draw();

        // 上の部分を出力する
        if (m_caution != null)
        {
            m_caution.draw();
        }
    }

    /// <summary>
    /// Returns 1 when a row tap was handled this call and 0 otherwise. With no touch it scrolls
    /// toward the selected row; with a touch it hit-tests rows. Then it lets each row process
    /// input: tapping the selected row opens its details, and tapping another row only selects it.
    /// </summary>
    protected virtual int frame_main(ValteRioInput input)
    {
        if (m_list.Count == 0)
        {
            return 0;
        }

        if (!input.isTouch(0))
        {
            if (m_index != -1)
            {
                // Target scroll is the row's y minus 50, clamped between 0 and HeightMax - Height;
                // the step is then clamped to ±10 per call. For example, from scroll 0 toward
                // target 317 it moves 10, 20, 30 and so on, reaching the target after 32 calls.
                float y = ValteRio.Math.Common.CLAMP(m_frame.HeightMax - m_frame.Height, 0f, m_list[m_index].m_pos.y - 50f);
                m_frame.m_scroll.set(0, m_frame.m_scroll.y + ValteRio.Math.Common.CLAMP(10f, -10f, y - m_frame.m_scroll.y), 0);
            }
        }
        else
        {
            // カーソルの使用する位置を取得する
            int index = m_index;
            for (int i = 0; i < m_list.Count; i++)
            {
                // The touch offset is shifted by (300, 100) before hit-testing; if rows overlap,
                // the last matching row wins, and with no match m_index is unchanged.
                if (m_list[i].isTouch(input.m_touchOffset.x + 300, input.m_touchOffset.y + 100))
                {
                    index = i;
                }
            }
            m_index = index;
        }

        for (int i = 0; i < m_list.Count; i++)
        {
            bool touch = false;
            // The row calls this lambda when it registers a tap, which is how the loop learns
            // which row was tapped.
            m_list[i].main(input, (info) =>
            {
                touch = true;
            });

            // Returning right after the first tapped row limits row actions to one per frame.
            if (touch && m_index == i)
            {
                ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                nextInfoWindw();
                return 1;
            }
            else if (touch && m_index != i)
            {
                ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);

                m_index = i;
                return 1;
            }
        }
        return 0;
    }

    private void frame_draw(ValteRio.Math.Vector3 scroll)
    {
        m_ber.Draw();
        m_berText.Draw();

        ValteRio2DManager.drawText("券:" + GlobalDatas.m_userdata.m_coliseum, 345, 10, 0, Color.white, 11, 11, TextAnchor.UpperLeft);
        // Hours, minutes and seconds are each clamped to 0..99, and minutes and seconds are
        // zero-padded; for example 1 day 2 h 5 min 3 s shows as 26:05:03, and any negative time
        // shows as 0:00:00.
        ValteRio2DManager.drawText("剩餘時間 " + ValteRio.Math.Common.CLAMP(99, 0, (int)m_time.TotalHours) + ":" + string.Format("{0:00}", ValteRio.Math.Common.CLAMP(99, 0, m_time.Minutes)) + ":" + string.Format("{0:00}", ValteRio.Math.Common.CLAMP(99, 0, m_time.Seconds)), 710, 10, 0, Color.white, 11, 11, TextAnchor.UpperRight);

        for (int i = 0; i < m_list.Count; i++)
        {
            if (m_index == i)
            {
                // The selected row is drawn with the highlight flag set.
                m_list[i].draw(true);
            }
            else
            {
                m_list[i].draw(false);
            }
        }
    }

    void nextInfoWindw()
    {
        // Pushes the details scene with the current remaining time and the selected row's info, so
        // m_index must be valid here.
        m_manager.addSubScene(new MenuScene.MenuSubScene[] { new MatchUpUserDetaile(m_manager, m_time, m_list[m_index].m_info) });
    }
    private int m_forceOffset = 0;

    void battle_func()
    {
        // Checks run in order (storage full, cost of the selected force, no G coliseum count
        // left), and each one shows a single-button dialog and stops there.
        if (OverStorage.isAll())
        {
            m_caution = CautionObject.createCheckBoxObject(() => { m_caution = null; }, OverStorage.comment_all);
            return;
        }

        if (ForceBrigade.ErrorChecker.isCostError(LocalSaveData.m_selectForceOffset))
        {
            m_caution = CautionObject.createCheckBoxObject("搭載COST已經超過。", string.Empty, () => { m_caution = null; }, string.Empty);
            return;
        }
        if (GlobalDatas.m_userdata.m_coliseum <= 0)
        {
            m_caution = CautionObject.createCheckBoxObject("沒有G競技場券。", "OK", () => { m_caution = null; }, String.Empty);
            return;
        }

        // The confirm dialog shows the current count and that count minus one. On yes, m_caution
        // stays set, so main keeps routing input to the dialog until a later callback clears it or
        // the scene changes.
        m_caution = CautionObject.createYesNoObject(() =>
        {
            // The matchup-start thread runs first, and its success queues the remaining battle
            // requests.
            m_manager.connectStart(new NetworkThreadObject[]{
                createMatchupStartThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
                NetworkThread.createDummeyThread(m_manager)
            });
        }, () =>
        {
            m_caution = null;
        }, 
        GameParameter.T("確定要使用Ｇ競技場券戰鬥嗎？\n券數：", 1, Color.black),
        GameParameter.T(GlobalDatas.m_userdata.m_coliseum.ToString(), 1, Color.blue),
        GameParameter.T(" >> ", 1, Color.black),
        GameParameter.T((GlobalDatas.m_userdata.m_coliseum-1).ToString(), 1, Color.red));
    }

    public override void restart()
    {
        // Applies the same elapsed-time subtraction as main, bringing m_time up to date before the
        // next main call.
        m_time -= (DateTime.Now - m_startTime);
        m_startTime = DateTime.Now;
    }

    //===========================================================================================
    //! 対戦相手の検索処理
    //===========================================================================================
    private NetworkThreadObject createMatchUpThread(bool dummy = true)
    {
        // このタイミングで敵データを作成する、
        return new NetworkThreadObject(
        () =>
        {
            // The request object is built only when the thread runs, using the user ID stored at
            // that moment.
            return new search_matchup_user_Q()
            {
                user_id = LocalSaveData.getUserID(),
            };
        },
        m_manager.createSuccessCall((r) =>
        {
            // A null response fills the list with randomly generated users and places rows from
            // y=50, 105 apart.
            if (r == null)
            {
                m_list.Clear();
                m_isBattleList.Clear();
                int num = GameParameter.getRandum(10);
                for (int i = 0; i < num; i++)
                {
                    ColiseumObject.UserInfo info = ColiseumDebugSystem.randomCreateUserInfo();
                    ColiseumObject.SimpleInfo life = new ColiseumObject.SimpleInfo(info);
                    life.m_pos.copy(10, 50 + i * 105);
                    life.update();
                    m_list.Add(life);
                    m_isBattleList.Add(false);
                }
                if (num > 0)
                {
                    m_index = 0;
                }
                m_frame.m_scroll.set(0, 0, 0);
                // Content height grows 105 per row; for example, 4 rows give 380 + 4 × 105 = 800.
                m_frame.setWindowSize(720, 480, 720, 380 + num * 105);
            }
            else
            {
                // Any exception while reading the response is caught, which leaves whatever rows
                // were added before it.
                try
                {
                    search_matchup_user_R ret = (search_matchup_user_R)r;
                    m_list.Clear();
                    m_isBattleList.Clear();

                    for (int i = 0; i < ret.num; i++)
                    {
                        ColiseumObject.SimpleInfo life = new ColiseumObject.SimpleInfo(new ColiseumObject.UserInfo()
                        {
                            m_name =ret.matchup_user[i].name == null ? "ErrorName" : ret.matchup_user[i].name,
                            m_attack = ret.matchup_user[i].attack,
                            m_class = ret.matchup_user[i].level, 
                            m_id = ret.matchup_user[i].user_id, 
                            m_num =ret.matchup_user[i].unit_num, 
                            m_leader = ret.matchup_user[i].leader_id,
                            m_force = new ColiseumObject.ForceInfo(),
                        });

                        // Server rows start at y=52, the same 105 apart as the generated rows.
                        life.m_pos.copy(10, 52 + i * 105);
                        life.update();
                        m_list.Add(life);
                        m_isBattleList.Add(false);
                    }
                    if (ret.num > 0)
                    {
                        m_index = 0;
                    }
                    m_frame.m_scroll.set(0, 0, 0);
                    m_frame.setWindowSize(720, 480, 720, 380 + ret.num * 105);
                }
                catch (Exception)
                {
                }
            }
        }),
        m_manager.createErrorCall(() =>
        {
        }), dummy);
    }

    //===========================================================================================
    //! 対戦開始処理
    //! 通信に成功したらバトル画面へ移る
    //===========================================================================================
    private NetworkThreadObject createBattleStartThread(bool dummy = true)
    {
        // Builds one force from the party selected by LocalSaveData.m_selectForceOffset: slots 0–5
        // are units and slot 6 is the ship.
        return new NetworkThreadObject(() =>
        {
            matchup_start_Q queue = new matchup_start_Q();
            queue.user_id = LocalSaveData.getUserID();
            queue.matchup_user_id = m_list[m_index].m_info.m_id;       // 検索して見つかった敵のID。
            queue.ticket_id = LocalSaveData.getTicketID();
            queue.make_force(1);
            queue.force[0].leader_id = 0; // リーダーキャラクタのID。
            queue.force[0].unit_num = 0;   // 搭乗するキャラクタが何人いるか。
            queue.force[0].attack = 0;     // 攻撃力。
            // 現在パーティNoのパラメータを入力する。
            queue.force_id = GlobalDatas.m_userdata.m_force_id[LocalSaveData.m_selectForceOffset];    // マスターデータのforceID
            queue.user_force_id = GlobalDatas.m_userdata.m_force_item_id[LocalSaveData.m_selectForceOffset]; // ユーザーデータのフォースID

            // Empty slots (unit ID <= 0) are skipped, so only filled slots are counted and
            // written. For example, with slots 0, 2 and 3 filled, unit_num is 3 and the leader is
            // slot 0's unit.
            for (int i = 0; i < 6; i++)
            {
                MachineParameter param = MachineParameter.createObject(i, LocalSaveData.m_selectForceOffset);
                if (param.m_unit.getID() <= 0)
                {
                    continue;
                }

                if (queue.force[0].leader_id == 0) // リーダーIDでは空っぽのものを入力することはないので↓の通り決める。 おそらくサーバ側でも決めているから、データ来たらわかるはず。
                {
                    queue.force[0].leader_id = param.m_unit.getID();
                }
                queue.force[0].unit_ids[i] = param.m_unit.getID();
                queue.force[0].unit_level[i] = (byte)param.m_unit.getLevel();
                queue.force[0].character_ids[i] = param.m_chara.getID();
                queue.force[0].character_level[i] = (byte)param.m_chara.getLevel();
                queue.force[0].option_part_ids[i] = param.m_part.getID();
                queue.force[0].unit_num++;                          // ユニット合計数
                // Attack is the sum of every filled slot's power, and the ship's power is added
                // after the loop.
                queue.force[0].attack += param.getPower(null);
                queue.force[0].character_ids[7 + i + 2] = param.m_chara_sub1.getID();
            }
            // Ship data goes to dedicated fields, and its three sub-characters fill character_ids
            // 6 to 8.
            MachineParameter param_ship = MachineParameter.createObject(6, LocalSaveData.m_selectForceOffset); ;
            queue.force[0].ship_id = param_ship.m_unit.getID();
            queue.force[0].ship_level = (byte)param_ship.m_unit.getLevel();
            queue.force[0].ship_character_id = param_ship.m_chara.getID();
            queue.force[0].ship_character_level = (byte)param_ship.m_chara.getLevel();
            queue.force[0].ship_option_part_id = param_ship.m_part.getID();

            queue.force[0].attack += param_ship.getPower(null);
            queue.force[0].character_ids[6] = param_ship.m_chara_sub1.getID();
            queue.force[0].character_ids[7] = param_ship.m_chara_sub2.getID();
            queue.force[0].character_ids[8] = param_ship.m_chara_sub3.getID();

            return queue;
        },
        m_manager.createSuccessCall((r) =>
        {

            // The scene change is deferred to main through m_call, while the stored ID is deleted
            // immediately; the error path deletes it too.
            m_call = () =>
            {
                // 戦闘開始時のパラメータ
                BattleScene.NextParam param = new BattleScene.NextParam();
                // Replaces the current sub-scenes with the battle scene for the opponent at
                // m_index.
                m_manager.clearAddScene(new MenuScene.MenuSubScene[] { new BattleSceneType2(m_manager, m_list[m_index].m_info) });
            };

            LocalSaveData.deleteTicketID();
        }),
        m_manager.createErrorCall(() =>
        {
            LocalSaveData.deleteTicketID();

            // Closing the dialog on error returns input handling to the list.
            m_caution = null;
        }), dummy);
    }

    /// <summary>
    /// Requests the selected opponent's force by their user ID; a null response builds it locally
    /// with setup(), otherwise it is filled from the server data.
    /// </summary>
    private NetworkThreadObject createMatchupStartThread(bool dummy = true)
    {
        return new NetworkThreadObject(
        () =>
        {
            return new get_matchup_force_Q()
            {
                user_id = m_list[m_index].m_info.m_id,
            };
        },
        m_manager.createSuccessCall((r) =>
        {
            if (r == null)
            {
                m_list[m_index].m_info.m_force.setup();
            }
            else
            {
                get_matchup_force_R ret = (get_matchup_force_R)r;
                m_list[m_index].m_info.m_force.initSeverData(ret);
            }

            try
            {
                // Queues the stored-ID request before the battle-start request, because
                // createBattleStartThread reads that ID when it builds its request; any exception
                // from queuing is caught and ignored.
                m_manager.addConnectObject(new NetworkThreadObject[]{
                    LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
                    createBattleStartThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM) });
            }
            catch (Exception)
            {
                // マッチングページに行きたいときに例外が発生する・・・
            }
        }),
        m_manager.createErrorCall(() =>
        {
        }), dummy);
    }

    /// <summary>
    /// Fetches the remaining time; a null response leaves m_time unchanged, which is zero for the
    /// constructor without a TimeSpan.
    /// </summary>
    private NetworkThreadObject createColiseumInfoThread(bool dummy = true)
    {
        return new NetworkThreadObject(
        () =>
        {
            return new get_colosseum_info_Q()
            {
                user_id = LocalSaveData.getUserID(),
            };
        },
        m_manager.createSuccessCall((r) =>
        {
            if (r == null)
            {
                return;
            }
            get_colosseum_info_R ret = (get_colosseum_info_R)r;

            // The first six characters are read as HHmmss; for example "013045" becomes 1 h 30 min
            // 45 s, which replaces m_time.
            char[] taa = ret.time.ToArray();

            int hour = int.Parse(new string(taa, 0, 2));
            int minute = int.Parse(new string(taa, 2, 2));
            int sec = int.Parse(new string(taa, 4, 2));

            m_time = new TimeSpan(hour, minute, sec);
        }),
        m_manager.createErrorCall(() =>
        {
        }), dummy);
    }
}
