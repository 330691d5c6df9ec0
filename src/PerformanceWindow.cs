/*
 * Shows the player's achievement list and, ahead of it, two optional modal overlays: newly earned
 * achievements and a base level-up sequence. startConnect gives the menu manager a chain of
 * network threads. The base state is captured from global user data at once, the performance check
 * builds both overlays, and later request builders read those results to decide whether to fetch
 * the list, the new base state and the user info. The list is held in a static field, so it
 * persists between visits. init then sizes the scroll frame and wires shared animations and the
 * before/after base states into the overlays. main and draw give the achievement overlay priority,
 * then the level-up overlay, and only then the list and its return button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using ValteRioMath = ValteRio.Math;

/// <summary>
/// Menu sub-scene whose fields are filled partly by network success callbacks and partly by init,
/// so most of them are only ready once both have run.
/// </summary>
class PerformanceWindow : MenuScene.MenuSubScene
{
    private MenuScene m_manager;
    private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
    /// <summary>
    /// Page-title animation; frame_draw draws it inside the scroll frame along with its sequence
    /// 45.
    /// </summary>
    private SpriteAnimeObject m_ber = new SpriteAnimeObject();
    /// <summary>
    /// Copy of m_ber's loaded animation, switched to sequence 11 in init.
    /// </summary>
    private SpriteAnimeObject m_berText = new SpriteAnimeObject();
    private ValteRioTouchButton m_return = new ValteRioTouchButton();
	private GuideObject m_guide;
	/// <summary>
	/// Non-null while the new-achievement overlay is showing; main clears it once the overlay
	/// reports it has ended.
	/// </summary>
	private AchievementFrame m_achievement = null;
    /// <summary>
    /// One animation instance shared by every list row and both overlays; each user switches its
    /// sequence or draws a chosen sequence, so per-row colour changes must be undone after drawing.
    /// </summary>
    private SpriteAnimeObject objectBase = new SpriteAnimeObject();
    /// <summary>
    /// Shared "new" badge animation; main updates it once per frame and every flagged row draws it.
    /// </summary>
    private SpriteAnimeObject newAnim = new SpriteAnimeObject();
    private get_base_state_R m_baseInfo1;//今の拠点情報	
    private get_base_state_R m_baseInfo2;//出撃後の拠点情報
    /// <summary>
    /// Null unless the performance check reported a level up; main drops it when its main returns a
    /// nonzero value.
    /// </summary>
    private BaseLevelupObject m_levelUp;
    private SpriteAnimeObject baseLevelup = new SpriteAnimeObject();

    public PerformanceWindow( MenuScene manager )
    {
        m_manager = manager;
    }
    /// <summary>
    /// The order of this array matters: later request builders test m_achievement, m_levelUp and
    /// m_list, which earlier success callbacks set. createBaseInfoThread runs while the array is
    /// being built and contributes a null entry.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[] { LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE),
        this.createBaseInfoThread(NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE),
        this.createPerfomanseCheckThread(NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE),
        this.createPerfomanseListThread(NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE),
        this.createBaseInfoThread2(NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE),
        this.createLoadUserInfoThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
        NetworkThread.createDummeyThread(m_manager) };
    }

    public override bool isDrawGuide()
    {
		return false;
    }
    /// <summary>
    /// Reads m_list without a null check, so the list thread must have filled it first. It also
    /// copies the base-info fields into m_levelUp, so it has to run after the base-info callbacks
    /// for the dialog to show the new values.
    /// </summary>
    public override void init()
    {
        SpriteAnimeObject handle = new SpriteAnimeObject();
        handle.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        handle.ChangeSeq(4);
        // The return button uses sequence 4 when idle and 5 while touched, with a touch area of 80
        // by 80 at (630, 360).
        m_return.setSpriteAnime(handle, 0f, 0f);
        m_return.Pos.Set(630f, 360f, 0);
        m_return.noTouchIndex = 4;
        m_return.onTouchIndex = 5;
        m_return.Width = 80;
        m_return.Height = 80;
		m_return.m_touchSe = 3;

        m_frame.addObject(new ValteRioCallBackObject(new ValteRioCallBackObject.MainCallBack(frame_main), new ValteRioCallBackObject.DrawCallBack(frame_draw)));
        // Counts rows that reCrateList left visible, so the scroll height matches the rows
        // actually drawn.
        int hide = 0;
        for (int i = 0;i < m_list.Count;i++)
        {
            if (!m_list[i].m_hide) hide++;
        }
        // The viewport is 720 by 480 and the content height is 100 plus 42 per visible row; for
        // example, 20 visible rows give 100 + 840 = 940.
        m_frame.setWindowSize(720, 480, 720, 100 + hide * 42);
        m_frame.m_pos.set(0, 0, 0);
        m_frame.drawBackSprite = false;
        m_frame.drawScrollBerHeight = false;
        m_frame.drawScrollBerWidth = false;

        //ページ名用バーの初期化--------------------
        m_ber.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		// The copy is made before either sequence is changed, and then each object is switched to
		// its own sequence.
		m_berText.copy(m_ber);
        m_ber.ChangeSeq(0);
        m_berText.ChangeSeq(11);
        m_ber.m_pos.Set(0, 0, -1);
        m_berText.m_pos.Set(0, 0, -1);
        m_ber.Update();
        m_berText.Update();
        objectBase.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki.bytes");
        newAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki.bytes");
        newAnim.ChangeSeq(2);
        baseLevelup.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyoten_lvup.bytes");
        baseLevelup.ChangeSeq(0);
        m_guide = GuideObject.createObject("可以確認成就", 580);
        m_guide.m_pos.set(0, 60, 0);
        // Every row gets the same two animation objects, not its own copy.
        for (int i = 0; i < m_list.Count; i++)
        {
            m_list[i].m_anim = objectBase;
            m_list[i].m_newAnim = newAnim;
        }
        if (m_achievement != null)
        {
            m_achievement.m_anim = objectBase;
            // idSetPerformance has an empty body, so only the animation assignment affects the
            // overlay.
            m_achievement.idSetPerformance(m_list);
        }
        if (m_levelUp != null)
        {
            // BaseLevelupObject.init reads these two states when the dialog first runs, so they
            // must be set before m_levelUp.main is called.
            m_levelUp.m_befor = m_baseInfo1;
            m_levelUp.m_after = m_baseInfo2;
            m_levelUp.m_anim = objectBase;
            m_levelUp.m_levelup = baseLevelup;
        }
    }
    /// <summary>
    /// Hides locked entries beyond the first few and lays out the rest. Called from the list
    /// thread's success callback every time m_list is rebuilt.
    /// </summary>
    private void reCrateList()
    {        
        for (int i = 0; i < m_list.Count; i++)
        {
            // The first seven entries (indices 0 to 6) are always shown, whatever their flag.
            if (i <= 6) continue;
            // Past index 6, a locked entry stays visible only when the entry before it is
            // unlocked. For flags [.., 6 true, 7 false, 8 false], entry 7 shows and entry 8 is
            // hidden. The test uses the previous entry's flag, not whether it was hidden.
            if (!m_list[i].m_flag)
            {
                if (i>0){
                    if (!m_list[i-1].m_flag)
                    {
                        m_list[i].m_hide = true;
                    }
                }else{
                    m_list[i].m_hide = true;
                }
            }
        }
        // t counts visible rows for vertical placement, and s alternates the row shade among
        // visible rows only, so hidden rows leave no gap in either.
        int t = 0;
        short s = 0;
        for (int i = 0; i < m_list.Count; i++)
        {
			if(m_list[i].m_hide)continue;
            // Overwrites the 115 + i*42 position set at creation; visible row 3 lands at y = 100 +
            // 3*42 = 226.
            m_list[i].m_pos.set(0, 100 + t * 42, 0);
            m_list[i].index = s;
            s = (short)((s == 0) ? 1 : 0);
            t++;
        }
    }
    /// <summary>
    /// Only one layer takes input per frame: the achievement overlay, else the level-up dialog,
    /// else the list screen. The list therefore cannot scroll or exit while an overlay is open.
    /// </summary>
    public override void main( ValteRioInput input )
    {
        if (m_achievement != null)
        {
            m_achievement.main(input);
            if (m_achievement.isEnd())
            {
                m_achievement = null;
            }
        }
        else if (m_levelUp != null)
        {
            // BaseLevelupObject.main returns 1 only from its bonus phase, when that phase has no
            // frame or its frame has ended.
            if (m_levelUp.main(input) != 0)
            {
                m_levelUp = null;
            }
        }
        else
        {
			m_guide.main();

            // Updated here rather than per row because every row shares this one animation.
            newAnim.Update();
            m_frame.main(input);

            // Pops one scene and returns at once, so nothing else in this frame touches the popped
            // scene.
            if (m_return.isTouchUp(input) || input.isBackKey() == true)
            {
                // 前の画面に戻る
                m_manager.popScene(1);
                return;
			}
        }
    }
    /// <summary>
    /// Draws the background, list frame and return button every frame, then at most one overlay on
    /// top, in the same priority order as main.
    /// </summary>
    public override void draw()
    {
        ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png",
                                0,
                                0,
                                720f, 480f, 0,
                                ValteRio.Math.Matrix44.identity());

        m_frame.draw();
        m_return.draw();
        if (m_achievement != null)
        {
            m_achievement.draw();
        }
        else if (m_levelUp != null)
        {
            m_levelUp.draw();
        }
    }

    /// <summary>
    /// The list frame has no per-frame logic; scrolling is handled by the frame itself.
    /// </summary>
    private int frame_main(ValteRioInput input)
    {
        return 0;
    }
    /// <summary>
    /// Called by m_frame with the current scroll offset, which is added to each row's stored y
    /// before culling.
    /// </summary>
    private void frame_draw(ValteRioMath.Vector3 scroll)
    {
        m_ber.Draw();
        m_ber.drawSetSequenceAndTime(45, 0f, ValteRioMath.Matrix44.identity());

        m_guide.draw();

        for (int i = 0; i < m_list.Count; i++)
        {
            // A row is drawn when its on-screen y lies strictly between -42 and 480. For example,
            // a row at y 520 with scroll.y = -100 sits at 420 and is drawn, while scroll.y = -40
            // puts it at 480 and it is skipped.
            if (m_list[i].m_pos.y + scroll.y > 0 - 42 && m_list[i].m_pos.y + scroll.y < 480)
            {
                m_list[i].draw();
            }
        }
    }
    /// <summary>
    /// Static, so the last fetched list survives after this window is closed and is reused until
    /// the list thread fetches again.
    /// </summary>
    static List<PerformanceListObject> m_list = null;
    /// <summary>
    /// Runs at once while startConnect builds its array and returns no thread. It records the base
    /// state from before the connection, which also stands as the state after it until the second
    /// base-info call answers.
    /// </summary>
    private NetworkThreadObject createBaseInfoThread(bool dummy = true)
    {
		  m_baseInfo1 = new get_base_state_R();
			m_baseInfo1.base_level=GlobalDatas.m_userdata.m_colonyLevel;
			m_baseInfo1.character_storage=GlobalDatas.m_userdata.m_char_storage;
			m_baseInfo1.unit_storage=GlobalDatas.m_userdata.m_unit_storage;
			m_baseInfo1.ship_storage=GlobalDatas.m_userdata.m_ship_storage;
			m_baseInfo1.option_part_storage=GlobalDatas.m_userdata.m_op_storage;
			m_baseInfo1.friend_max=GlobalDatas.m_userdata.m_friend_max;
			m_baseInfo1.en_max=(short)GlobalDatas.m_userdata.m_maxEN;
			m_baseInfo2=m_baseInfo1;
		 return null;
    }
    /// <summary>
    /// Fetches the base state after the sortie so the level-up dialog can show before and after
    /// values. The request is built only when the check thread has produced a level-up object.
    /// </summary>
    private NetworkThreadObject createBaseInfoThread2(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            if (m_levelUp == null)
            {
                return null;
            }
            return new get_base_state_Q()
            {
                user_id = LocalSaveData.getUserID(),
            };
        }
            , m_manager.createSuccessCall((GssProtocolBase r) =>
            {
                // A null response is replaced by a fixed local result with the values below.
                if (r == null)
                {
                    r = new get_base_state_R()
                    {
                        base_level = 12,
                        en_max = 120,
                        friend_max = 12,
                        unit_storage = 35,
                        ship_storage = 12,
                        option_part_storage = 32,
                        character_storage = 21,
                    };
                }
                m_baseInfo2 = (get_base_state_R)r;
                // When the fetched base level is higher than the one captured earlier, a save-data
                // reload thread is appended to the manager's connect queue.
                if (m_baseInfo2.base_level > m_baseInfo1.base_level)
                {
                    m_manager.addConnectObject(NetworkThread.createLoadSaveDataThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE));
                }
            })
            , m_manager.createErrorCall(() =>
            {
                return;
            }), dummy);
    }
    /// <summary>
    /// Sends the ticket with the user id. The success callback builds both overlays from one
    /// response and then deletes the stored ticket id.
    /// </summary>
    private NetworkThreadObject createPerfomanseCheckThread(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            return new check_performance_Q()
            {
                user_id = LocalSaveData.getUserID(),
                ticket_id = LocalSaveData.getTicketID(),
            };
        }
            , m_manager.createSuccessCall((GssProtocolBase r) =>
            {
                if (r == null)
                {
                    // Built only when the response is null: five achievements, a level-up flag of
                    // 1 and two presents.
                    check_performance_R dummyResult = new check_performance_R()
                    {
                        capital = new int[5] { 1000, 2000, 3000, 4000, 5000 },
                        exp = new int[5] { 10, 20, 30, 40, 50 },       //増加した獲得経験値
                        name = new string[5] { "任務過關1次aaaaaaaaaaaa", "Ｇ競技場獲得1勝", "交換執行1次", "增加1人好友", "開發執行1次" },
                        num = 5,

                        level_up = 1,          //=1 レベルアップしていた場合
                        list_num = 2,
                        list_array = new present_data[2]{
                            new present_data(),
                            new present_data()
                        }
                    };
                    dummyResult.list_array[0].type = 6;
                    dummyResult.list_array[0].value = 1000;
                    dummyResult.list_array[1].type = 4;
                    dummyResult.list_array[1].card_id = 10000001;
                    r = dummyResult;
                }
                // Returns null when the response lists no achievements, which leaves the list
                // screen reachable straight away.
                m_achievement = AchievementFrame.createObject((check_performance_R)r);
                if (m_achievement != null && m_achievement.m_list != null && m_achievement.m_list.Count > 0)
                {
                    // Set only when the overlay exists and holds at least one entry.
                    MainWindow.m_loadPerformanceFlag = true;
                }
                // Built from the same response; null when level_up is 0.
                m_levelUp = BaseLevelupObject.createObject((check_performance_R)r);
                LocalSaveData.deleteTicketID();
            })
            , m_manager.createErrorCall(() =>
            {
                return;
            }), dummy) { m_bytesize = 2048 };
    }
    /// <summary>
    /// Builds the achievement list shown on the main screen. A response with no data falls back to
    /// createDummeyObjects. Either way reCrateList runs before the list is used.
    /// </summary>
    private NetworkThreadObject createPerfomanseListThread(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            // Skips the request when a cached list exists and no new achievement came in, so a
            // fresh list is fetched only on first visit or after new achievements.
            if (m_achievement == null && m_list != null)
            {
                return null;
            }
            return new get_performance_list_Q()
            {
                user_id = LocalSaveData.getUserID(),
            };
        }
            , m_manager.createSuccessCall((GssProtocolBase r) =>
            {
                if (r == null)
                {
                    m_list = PerformanceListObject.createDummeyObjects();
                    reCrateList();
                    return;
                }
                get_performance_list_R sub_r = (get_performance_list_R)r;
                m_list = PerformanceListObject.createObjects(sub_r);
                reCrateList();
            })
            , m_manager.createErrorCall(() =>
            {
                return;
            }), dummy);
    }
    /// <summary>
    /// Reloads the global user data, but only when new achievements were reported; a null response
    /// leaves the data unchanged.
    /// </summary>
    public NetworkThreadObject createLoadUserInfoThread(MenuScene manager, bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            if (m_achievement == null)
            {
                return null;
            }
            return new load_user_info_Q()
            {
                user_id = LocalSaveData.getUserID(),
            };
        }
            , manager.createSuccessCall((GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                load_user_info_R sub_r = (load_user_info_R)r;
                GlobalDatas.m_userdata.loadUserData(sub_r);
            })
            , manager.createErrorCall(() =>
            {
                return;
            }), dummy);
    }

    
    /// <summary>
    /// Modal, scrollable panel of 92-pixel rows with an OK button, used both for new achievements
    /// and for level-up rewards. The owner must set m_anim before draw, call main each frame and
    /// discard the panel once isEnd is true.
    /// </summary>
    public class AchievementFrame
    {
        /// <summary>
        /// Base row type; m_anim is overwritten by the panel's frame_draw just before each draw.
        /// </summary>
        public class DrawBaseObject
        {
            public SpriteAnimeObject m_anim;
            public ValteRioMath.Vector3 m_pos = new ValteRioMath.Vector3();
            public DrawBaseObject()
            {

            }
            public virtual void main()
            {
            }
            public virtual void draw()
            {
                if (m_anim != null)
                {
					// Draws separator sequence 6 at the row's top edge and again 92 pixels lower,
					// at its bottom edge.
					m_anim.drawSetSequenceAndTime(6, 0f, ValteRioMath.Matrix44.createTranslate(4,m_pos.y, 0));
					m_anim.drawSetSequenceAndTime(6, 0f, ValteRioMath.Matrix44.createTranslate(4,m_pos.y+92, 0));
                }
            }
        }
        public List<DrawBaseObject> m_list = new List<DrawBaseObject>();
        private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
        public ValteRioMath.Vector3 m_pos = new ValteRioMath.Vector3();
        private ValteRioTouchButton m_button = new ValteRioTouchButton();
        public SpriteAnimeObject m_anim;
        public SpriteAnimeObject m_anim2;
        public SpriteAnimeObject m_anim3;
        /// <summary>
        /// Sequence that main and draw force m_anim to; it is 3 for the achievement panel, and the
        /// level-up dialog sets 4.
        /// </summary>
        public short index = 3;
        private bool m_isEnd = false;
        public AchievementFrame()
        {
        }
        /// <summary>
        /// Builds a panel from the first ten names, with ids 1 to 10 and a random exp and capital
        /// for each row.
        /// </summary>
        public static AchievementFrame createTest()
        {
            string[] strs = new string[]{
                "任務過關1次"  ,
                "Ｇ競技場獲得1勝"  ,
                "交換執行1次"  ,
                "增加1人好友"  ,
                "開發執行1次"  ,
                "設計執行1次"  ,
                "強化執行1次"  ,
                "ＧＪ執行1次"  ,
                "任務過關2次"  ,
				"Ｇ競技場獲得2勝"  ,
				"Ｇ競技場獲得階級轉為學徒兵"  ,
                "交換執行2次"  ,
                "增加2人好友"  ,
                "開發執行2次"  ,
                "設計執行2次"  ,
                "強化執行2次"  ,
                "ＧＪ執行2次"  ,
                "ＭＳ圖鑑完成10隻"  ,
                "角色圖鑑完成10隻"  ,
                "戰艦圖鑑完成10隻"  ,
                "緊急任務執行1次"  ,
                "加入公會"  ,
                "活動排名將納入至500名"  ,
                "轉蛋轉了1次"  ,
                "重建轉蛋轉了1次"  ,
                "ＭＳ的等級達到10"  ,
                "角色的等級達到10"  ,
                "戰艦的等級達到10"  ,
                "限界突破執行5次",
             };
            AchievementFrame result = new AchievementFrame();
            for (int i = 0; i < 10; i++)
            {
                PerformanceObject obj = new PerformanceObject();
                obj.m_name = strs[i];
                obj.m_id = i + 1;
                // ABS keeps the random values non-negative before they are narrowed to short.
                obj.m_exp = (short)ValteRioMath.Common.ABS(GameParameter.getRandum(1000));
                obj.m_capital = (short)ValteRioMath.Common.ABS(GameParameter.getRandum(100000));
                obj.m_pos.set(0, i * 92, 0);
                result.m_list.Add(obj);
            }
            result.m_frame.setWindowSize(500f, 300f, 500, result.m_list.Count * 92);
            result.m_frame.drawBackSprite = false;
            result.m_frame.drawScrollBerHeight = false;
            result.m_frame.drawScrollBerWidth = false;
            result.m_frame.addObject(new ValteRioCallBackObject(
                new ValteRioCallBackObject.MainCallBack(result.frame_main),
                new ValteRioCallBackObject.DrawCallBack(result.frame_draw)));
            result.m_frame.m_pos.set(110, 50, 0);
            result.m_button.Pos.Set(360, 400, 0);
            result.m_button.Width = 200;
            result.m_button.Height = 50;
            result.m_button.Text = "OK";
            return result;
        }
        /// <summary>
        /// Returns null when num is 0. Otherwise it reads num entries from each of name, exp and
        /// capital, so those arrays must hold at least num items.
        /// </summary>
        public static AchievementFrame createObject(check_performance_R r)
        {
            if (r.num == 0) return null;
            AchievementFrame result = new AchievementFrame();
            for (int i = 0; i < r.num; i++)
            {
                PerformanceObject obj = new PerformanceObject();
                obj.m_name = r.name[i];
                obj.m_id = 0;
                obj.m_exp = r.exp[i];
                obj.m_capital = r.capital[i];
                obj.m_pos.set(0, i * 92, 0);
                result.m_list.Add(obj);
            }
            // The view is 419 by 280, and the content height is 92 per row; three achievements
            // give 276, which fits without scrolling.
            result.m_frame.setWindowSize(419f, 280f, 419, result.m_list.Count * 92);
            result.m_frame.drawBackSprite = false;
            result.m_frame.drawScrollBerHeight = false;
            result.m_frame.drawScrollBerWidth = false;
            result.m_frame.addObject(new ValteRioCallBackObject(
                new ValteRioCallBackObject.MainCallBack(result.frame_main),
                new ValteRioCallBackObject.DrawCallBack(result.frame_draw)));
            result.m_frame.m_pos.set(155, 110, 0);
            result.m_button.Pos.Set(360, 425, 0);
            result.m_button.Width = 115;
            result.m_button.Height = 45;
            result.m_button.Text = "OK";
            result.m_button.m_touchSe = 4;
            result.index = 3;
            return result;
        }
        /// <summary>
        /// Same panel layout as createObject, with each row wrapping a present; returns null for an
        /// empty list.
        /// </summary>
        public static AchievementFrame createObjectBase(List<present_data> r)
        {
            if (r.Count == 0)return null;
            AchievementFrame result = new AchievementFrame();
            for (int i = 0; i < r.Count; i++)
            {
                BaseLevelupBounsObject obj = new BaseLevelupBounsObject();
                obj.m_object = PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(r[i]));
                // Copies the raw value after creation, so rows draw with the present's own value
                // (operator index, amount and so on).
                obj.m_object.m_value = r[i].value;
                obj.m_pos.set(0, i * 92, 0);
                result.m_list.Add(obj);
            }
            result.m_frame.setWindowSize(419f, 280f, 419, result.m_list.Count * 92);
            result.m_frame.drawBackSprite = false;
            result.m_frame.drawScrollBerHeight = false;
            result.m_frame.drawScrollBerWidth = false;
            result.m_frame.addObject(new ValteRioCallBackObject(
                new ValteRioCallBackObject.MainCallBack(result.frame_main),
                new ValteRioCallBackObject.DrawCallBack(result.frame_draw)));
            result.m_frame.m_pos.set(155, 110, 0);
            result.m_button.Pos.Set(360, 422.5f, 0);
            result.m_button.Width = 114f;
            result.m_button.Height = 45;
            result.m_button.Text = "OK";
            result.m_button.m_touchSe = 4;
            result.index = 3;
            return result;
        }
        /// <summary>
        /// Keeps the ribbon on the requested sequence and advances it. It creates the two
        /// scroll-marker animations on first use, runs the scroll frame, and ends the panel on OK
        /// or the back key.
        /// </summary>
        public void main(ValteRioInput input)
        {
            //リボンのシーケンスが変更されていれば、変更しアップデート
            if (m_anim != null)
            {
                if (m_anim.GetSeqIndex() != index)
                {
                    m_anim.ChangeSeq(index);
                }
                m_anim.Update();

                //上下バーに丸の追加
                if (m_anim2 == null)
                {
                    m_anim2 = new SpriteAnimeObject();
                    m_anim2.copy(m_anim);
                    m_anim2.ChangeSeq(9);
                    m_anim2.m_pos.Set(360, 130, -1);
                    m_anim2.Update();
                }
                else
                {
                    m_anim2.Update();
                }
                if (m_anim3 == null)
                {
                    m_anim3 = new SpriteAnimeObject();
                    m_anim3.copy(m_anim);
                    m_anim3.ChangeSeq(10);
                    m_anim3.m_pos.Set(360, 370, -1);
                    m_anim3.Update();
                }
                else
                {
                    m_anim3.Update();
                }
            }

            m_frame.main(input);
            if (m_button.isTouchUp(input) || input.isBackKey() == true)
            {
                m_isEnd = true;
            }
        }
        /// <summary>
        /// Uses m_anim without a null check, so m_anim must be assigned before the first draw.
        /// </summary>
        public void draw()
        {
            if (m_anim.GetSeqIndex() != index)
            {
                m_anim.ChangeSeq(index);
                m_anim.Update();
            }
            // Clears depth across the whole 720 by 480 screen and draws a full-screen layer before
            // the panel's own sprites.
            ValteRio2DManager.clearDepth(0, 0, 720, 480, 100);
            ValteRio2DManager.drawSprite("", 0, 0, 720, 480, 1, ValteRioMath.Matrix44.identity(), 0, 0, 0, 0.5f);

            //リボンのアニメーション割り当て
            m_anim.Draw(ValteRioMath.Matrix44.createTranslate(0, 0, 0));

            m_frame.draw();

            m_anim.drawSetSequenceAndTime(5, 0, ValteRioMath.Matrix44.createTranslate(303, 400, 0));

            // The top marker shows only when the frame's scroll y is not zero. The bottom marker
            // shows only while scroll y plus the view height stays below HeightMax.
            if (m_anim2 != null && m_frame.m_scroll.y != 0)
            {
                m_anim2.Draw();
            }
            if (m_anim3 != null && m_frame.m_scroll.y + m_frame.Height < m_frame.HeightMax)
            {
                m_anim3.Draw();
            }
        }
        private int frame_main(ValteRioInput input)
        {
            return 0;
        }
        /// <summary>
        /// Culls rows whose shifted y is outside -92 to 380, inclusive, which is a row height above
        /// the 280-pixel view and about a row below it.
        /// </summary>
        private void frame_draw(ValteRioMath.Vector3 scroll)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (m_list[i].m_pos.y + scroll.y >= 0 - 92 && m_list[i].m_pos.y + scroll.y <= 380)
                {
                    // Rows take the panel's current animation at draw time, so a later change to
                    // m_anim (as the level-up dialog makes) applies to every row.
                    m_list[i].m_anim = m_anim;
                    m_list[i].draw();
                }
            }
        }
        public bool isEnd()
        {
            return m_isEnd;
        }
        public void idSetPerformance(List<PerformanceListObject> list)
        {
        }
    }
    /// <summary>
    /// Achievement row: the name with a fixed second line on the left and the base EXP and capital
    /// rewards in red on the right.
    /// </summary>
    private class PerformanceObject:AchievementFrame.DrawBaseObject
    {
        public string m_name = "Ｇ競技場獲得階級轉為學徒兵";
        public int m_id = 1;
        public int m_exp = 100;
        public int m_capital = 10000;
        public float size = 0;
        public PerformanceObject()
        {
        }
        public override void draw()
        {
			base.draw();
            // The text size is measured once and cached; a result of 0 or less is measured again
            // on the next draw.
            if (size <= 0)
            {
                size = ValteRio2DManager.getStringSafeSize_Width("\n" + m_name + "\n已經過關", 8f, 250);
            }
            ValteRio2DManager.drawText("\n" + m_name + "\n已經過關", m_pos.x + 5, m_pos.y + 20, 0, Color.black, size, 8f, TextAnchor.UpperLeft);
            ValteRio2DManager.drawText("據點EXP +" + m_exp + "\ncapital +" + m_capital, m_pos.x + 280, m_pos.y + 40, 0, Color.red, 7f, 7f, TextAnchor.UpperLeft);
            if (m_anim != null)
            {
                m_anim.drawSetSequenceAndTime(7, 0f, ValteRioMath.Matrix44.createTranslate(m_pos.x + 260, m_pos.y + 25, 0));
            }
        }
    }
    /// <summary>
    /// Reward row for the level-up bonus panel; the icon and text depend on the present type.
    /// </summary>
    private class BaseLevelupBounsObject : AchievementFrame.DrawBaseObject
    {
        public PresentsList.PresentsObject m_object = null;
        /// <summary>
        /// Indexed by m_value for operator rewards, so an operator reward's value must fall within
        /// these 19 entries; entry 0 is empty.
        /// </summary>
        private string[] operator_path = new string[]
    {
      string.Empty,
      "ope_ct_001.png",
      "ope_ct_002.png",
      "ope_ct_003.png",
      "ope_ct_004.png",
      "ope_ct_005.png",
      "ope_ct_006.png",
      "ope_ct_007.png",
      "ope_ct_008.png",
      "ope_ct_009.png",
      "ope_ct_010.png",
      "ope_ct_011.png",
      "ope_ct_012.png",
      "ope_ct_013.png",
      "ope_ct_014.png",
      "ope_ct_015.png",
      "ope_ct_016.png",
      "ope_ct_017.png",
      "ope_ct_018.png"
    };
        public BaseLevelupBounsObject()
        {
        }
        /// <summary>
        /// Draws the base separators first and skips the rest when no present object is attached.
        /// </summary>
        public override void draw()
        {
            base.draw();
            if (m_object == null)
            {
                return;
            }
            int type = m_object.getType();
            switch (type)
            {
                // Type 0 is an operator reward: the icon is picked from operator_path and the name
                // is read from the operator table at the same index.
                case 0:
                    ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH
                        + "menu"
                        + "/operator"
                        + "/"
                        + this.operator_path[m_object.m_value],
                        -44f,
                        -44f,
                        44f,
                        44f,
                        0f,
                        ValteRioMath.Matrix44.createTranslate(m_pos.x + 370, m_pos.y + 48, m_pos.z), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);

                    ValteRio2DManager.drawText("[通訊員] ", m_pos.x + 5, m_pos.y + 15, 0, Color.black, 10.0f, 10.0f, TextAnchor.UpperLeft);
                    ValteRio2DManager.drawText(DataBaseOperator.m_operatorInfo[m_object.m_value].Name, m_pos.x + 5, m_pos.y + 35, 0, Color.black, 10.0f, 10.0f, TextAnchor.UpperLeft);
                    break;
                // Types 4 and 5 draw the present's own texture and card name, each under its own
                // label.
                case 4:
                    ValteRio2DManager.drawSprite(m_object.m_texpath,
                        -44f,
                        -44f,
                        44f,
                        44f,
                        0f,
                        ValteRioMath.Matrix44.createTranslate(m_pos.x + 370, m_pos.y + 48, m_pos.z), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
                    ValteRio2DManager.drawText("[配件]", m_pos.x + 5, m_pos.y + 15, 0, Color.black, 10.0f, 10.0f, TextAnchor.UpperLeft);
                    ValteRio2DManager.drawText(m_object.m_cardName, m_pos.x + 5, m_pos.y + 35, 0, Color.black, 10.0f, 10.0f, TextAnchor.UpperLeft);
                    break;
                case 5:
                    ValteRio2DManager.drawSprite(m_object.m_texpath,
                        -44f,
                        -44f,
                        44f,
                        44f,
                        0f,
                        ValteRioMath.Matrix44.createTranslate(m_pos.x + 370, m_pos.y + 48, m_pos.z), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
                    ValteRio2DManager.drawText("[道具]", m_pos.x + 5, m_pos.y + 15, 0, Color.black, 10.0f, 10.0f, TextAnchor.UpperLeft);
                    ValteRio2DManager.drawText(m_object.m_cardName, m_pos.x + 5, m_pos.y + 35, 0, Color.black, 10.0f, 10.0f, TextAnchor.UpperLeft);
                    break;
                // Type 6 draws its texture and the amount followed by CAPITAL, with no label line;
                // any other type draws only the base row.
                case 6:
                    ValteRio2DManager.drawSprite(m_object.m_texpath,
                        -44f,
                        -44f,
                        44f,
                        44f,
                        0f,
                        ValteRioMath.Matrix44.createTranslate(m_pos.x + 370, m_pos.y + 48, m_pos.z), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
                    ValteRio2DManager.drawText(m_object.m_value + "CAPITAL", m_pos.x + 5, m_pos.y + 35, 0, Color.black, 10.0f, 10.0f, TextAnchor.UpperLeft);
                    break;
            }
        }
    }
    /// <summary>
    /// One row of the achievement list, with its rank and flags. Its position and shade index are
    /// reassigned by reCrateList after creation.
    /// </summary>
    public class PerformanceListObject
    {
        public int m_id = 0;
        public String m_name = "";
        public ValteRioMath.Vector3 m_pos = new ValteRioMath.Vector3();
        public bool m_new = false;
        public String m_rank = "";
        public bool m_flag = false;
        public SpriteAnimeObject m_anim = new SpriteAnimeObject();
        public SpriteAnimeObject m_newAnim;
        public bool m_hide = false;
		public short index = 0;//偶数番目(番号管理しているため)なら明るく 奇数なら暗く
        public PerformanceListObject()
        {

        }
        /// <summary>
        /// Builds 26 rows with a random new flag and unlocked flag and rank D, using the first 26
        /// of the 29 names.
        /// </summary>
        public static List<PerformanceListObject> createDummeyObjects()
        {
            List<PerformanceListObject> r = new List<PerformanceListObject>();
            string[] strs = new string[]{
                "任務過關1次"  ,
                "Ｇ競技場獲得1勝"  ,
                "交換執行1次"  ,
                "增加1人好友"  ,
                "開發執行1次"  ,
                "設計執行1次"  ,
                "強化執行1次"  ,
                "ＧＪ執行1次"  ,
                "任務過關2次"  ,
				"Ｇ競技場獲得2勝"  ,
				"Ｇ競技場獲得階級轉為學徒兵"  ,
                "交換執行2次"  ,
                "增加2人好友"  ,
                "開發執行2次"  ,
                "設計執行2次"  ,
                "強化執行2次"  ,
                "ＧＪ執行2次"  ,
                "ＭＳ圖鑑完成10隻"  ,
                "角色圖鑑完成10隻"  ,
                "戰艦圖鑑完成10隻"  ,
                "緊急任務執行1次"  ,
                "加入公會"  ,
                "活動排名將納入至500名"  ,
                "轉蛋轉了1次"  ,
                "重建轉蛋轉了1次"  ,
                "ＭＳ的等級達到10"  ,
                "角色的等級達到10"  ,
                "戰艦的等級達到10"  ,
                "限界突破執行5次",
             };
            int len = 26;
            for (int i = 0; i < len; i++)
            {
                PerformanceListObject obj = new PerformanceListObject();
                obj.m_name = strs[i];
                obj.m_id = i + 1;
                obj.m_new = GameParameter.getRandum(2) == 0;
                obj.m_pos.set(0, 115 + i * 42, 0);
                obj.m_rank = "D";
                obj.m_flag = GameParameter.getRandum(2) == 0;
				obj.index = (short)(i % 2);//偶数番目(番号管理しているため)なら明るく 奇数なら暗く
                r.Add(obj);
            }
            return r;
        }
        /// <summary>
        /// Reads num entries from each parallel array of the response. Flags equal to 1 become
        /// true, and the rank codes pass through strs.
        /// </summary>
        public static List<PerformanceListObject> createObjects(get_performance_list_R r)
        {
            List<PerformanceListObject> result = new List<PerformanceListObject>();
            // Maps rank codes: 0 gives an empty string, 1 to 7 give D up to SSS, and 8 gives "?";
            // any code above 8 is outside the table.
            string[] strs = new string[] { "", "D", "C", "B", "A", "S", "SS", "SSS", "?" };
            for (int i = 0; i < r.num; i++)
            {
                PerformanceListObject obj = new PerformanceListObject();
                obj.m_name = r.name[i];
                obj.m_id = i + 1;
                obj.m_new = (r.new_flag[i] == 1);
                obj.m_pos.set(0, 115 + i * 42, 0);
                // For example, rank code 3 gives "B" and 7 gives "SSS".
                obj.m_rank = strs[r.rank[i]];
                obj.m_flag = (r.flag[i] == 1);
				obj.index = (short)(i % 2);//偶数番目(番号管理しているため)なら明るく 奇数なら暗く
                result.Add(obj);
            }
            return result;
        }
        public void main()
        {
        }
        /// <summary>
        /// Hidden rows draw nothing. Locked rows draw the shared background and their text darker,
        /// and the row's index picks the light or dark background sequence.
        /// </summary>
        public void draw()
        {
            if (m_hide)
                return;

            Color col = Color.black;

            if (m_flag == false)
            {
                // Tints the shared animation to 100 out of 255 and the text to 0.25 grey for a
                // locked row.
                m_anim.color.setR(100);
                m_anim.color.setG(100);
                m_anim.color.setB(100);
                col.r = 0.25f;
                col.g = 0.25f;
                col.b = 0.25f;
            }

			m_anim.drawSetSequenceAndTime(this.index, 0f, ValteRioMath.Matrix44.createTranslate(m_pos));
            ValteRio2DManager.drawText(m_name, m_pos.x + 7, m_pos.y + 10, 0, col, 10.0f, 10.0f, TextAnchor.UpperLeft);
            ValteRio2DManager.drawText(m_rank, m_pos.x + 495, m_pos.y + 8, 0, col, 14.0f, 14.0f, TextAnchor.UpperCenter);
            if (m_new)
            {
                m_newAnim.Draw(ValteRioMath.Matrix44.createTranslate(m_pos.x + 535, m_pos.y + 5, 0));
            }

            // The animation is shared by all rows, so the tint is reset here; otherwise the next
            // unlocked row would also draw dark.
            m_anim.color.setR(255);
            m_anim.color.setG(255);
            m_anim.color.setB(255);
        }
    }
    /// <summary>
    /// Level-up dialog run as a state machine through m_main and m_draw. The phases go init, then
    /// the effect, then the stat comparison, then the reward panel. main returns 1 only when the
    /// reward phase is done or has nothing to show.
    /// </summary>
    public class BaseLevelupObject
    {
        public delegate int CallMain(ValteRioInput input);
        public delegate void CallDraw();
        public get_base_state_R m_befor;
        public get_base_state_R m_after;
        private CallMain m_main = null;
        private CallDraw m_draw = null;
        private ValteRioTouchButton m_button = new ValteRioTouchButton();
        public SpriteAnimeObject m_anim;
        public SpriteAnimeObject m_levelup;
        private AchievementFrame m_frame = null;
        List<present_data> m_presents = new List<present_data>();
        float fontsize = 10;
        public BaseLevelupObject()
        {
        }
        /// <summary>
        /// Returns null when level_up is 0. Otherwise it copies the reward list, sets up the OK
        /// button and makes init the first state.
        /// </summary>
        public static BaseLevelupObject createObject(check_performance_R r)
        {
            if (r.level_up == 0) return null;
            BaseLevelupObject result = new BaseLevelupObject();
            result.m_presents = new List<present_data>(r.list_array);

            result.m_button.Pos.Set(360, 422.5f, 0);
            result.m_button.Width = 114f;
            result.m_button.Height = 45;
            result.m_button.Text = "OK";
            result.m_button.m_touchSe = 4;
            result.m_main = new CallMain(result.init);
            return result;
        }
        /// <summary>
        /// Same setup as the overload above, built from a level-up check response.
        /// </summary>
        public static BaseLevelupObject createObject(check_base_levelup_R r)
        {
            if (r.level_up == 0) return null;
            BaseLevelupObject result = new BaseLevelupObject();

            result.m_presents = new List<present_data>(r.list_array);
            result.m_button.Pos.Set(360, 422.5f, 0);
            result.m_button.Width = 114f;
            result.m_button.Height = 45;
            result.m_button.Text = "OK";
            result.m_button.m_touchSe = 4;
            result.m_main = new CallMain(result.init);
            return result;
        }
        /// <summary>
        /// Returns 0 and does nothing when no state is set.
        /// </summary>
        public int main(ValteRioInput input)
        {
            if (m_main != null)
            {
                return m_main(input);
            }
            return 0;
        }
        /// <summary>
        /// Draws nothing until init has installed the first draw state, so the first frame after
        /// creation shows no dialog.
        /// </summary>
        public void draw()
        {
            if (m_draw != null)
            {
                m_draw();
            }
        }
        /// <summary>
        /// Runs once on the first main call. It switches to the effect phase, then adds one
        /// operator reward per operator whose required level was newly reached. m_befor and m_after
        /// must be set before this call.
        /// </summary>
        public int init(ValteRioInput input)
        {
            m_main = new CallMain(this.levelup_effect);
            m_draw = new CallDraw(this.levelup_effect_draw);
            //以前と比べて新しく開放された先輩を獲得できたら追加
            for (int i = m_befor.base_level + 1; i < m_after.base_level + 1; i++)
            {
                for (int j = 0; j < DataBaseOperator.InfoNum(); j++)
                {
                    if (DataBaseOperator.m_operatorInfo[j].Lv == i)
                    {
                        present_data data = new present_data();
                        data.type = 0;
                        data.value = j;
                        m_presents.Add(data);
                    }
                }
            }
            // A null panel here, when there are no rewards at all, makes bonus_main return 1 at
            // once.
            m_frame = AchievementFrame.createObjectBase(m_presents);
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(33));
            // Fits the headline string to 410 pixels at a base size of 10; levelup_draw then uses
            // the result.
            fontsize = ValteRio2DManager.getStringSafeSize_Width("據點等級提升到" + m_befor.base_level + ">>" + m_after.base_level + "了。", 10.0f, 410.0f);
            return 0;
        }
        /// <summary>
        /// Points the reward panel at this dialog's animation with sequence 4 every frame, then
        /// moves to the reward phase on OK or the back key.
        /// </summary>
        public int levelup_main(ValteRioInput input)
        {
            if (m_frame != null)
            {
                m_frame.m_anim = m_anim;
                m_frame.index = 4;
            }
            //ボタン押したとき獲得先輩の確認に移行
            if (m_button.isTouchUp(input) || input.isBackKey() == true)
            {
                m_main = this.bonus_main;
                m_draw = this.bouns_draw;
                return 0;
            }
            return 0;
        }
        /// <summary>
        /// Shows the level change and the before and after values of EN, friends and the four
        /// storages in two columns split at x 360 and 380.
        /// </summary>
        public void levelup_draw()
        {
            ValteRio2DManager.clearDepth(0, 0, 720, 480, 100);
            ValteRio2DManager.drawSprite("", 0, 0, 720, 480, 1, ValteRioMath.Matrix44.identity(), 0, 0, 0, 0.5f);

            m_anim.drawSetSequenceAndTime(4, 0f, ValteRioMath.Matrix44.identity());
            ValteRio2DManager.drawText("據點等級提升到" + m_befor.base_level + ">>" + m_after.base_level + "了。", 360f, 150, 0, Color.black, fontsize, fontsize, TextAnchor.MiddleCenter);
            ValteRio2DManager.drawText("任務ＥＮ", 360f, 190, 0, Color.black, 10f, 10f, TextAnchor.UpperRight);
            ValteRio2DManager.drawText(m_befor.en_max + " >> " + m_after.en_max, 380f, 190, 0, Color.black, 10f, 10f, TextAnchor.UpperLeft);
            ValteRio2DManager.drawText("好友數量", 360f, 210, 0, Color.black, 10f, 10f, TextAnchor.UpperRight);
            ValteRio2DManager.drawText(m_befor.friend_max + " >> " + m_after.friend_max, 380f, 210, 0, Color.black, 10f, 10f, TextAnchor.UpperLeft);
            ValteRio2DManager.drawText("戰艦倉庫", 360f, 230, 0, Color.black, 10f, 10f, TextAnchor.UpperRight);
            ValteRio2DManager.drawText(m_befor.ship_storage + " >> " + m_after.ship_storage, 380f, 230, 0, Color.black, 10f, 10f, TextAnchor.UpperLeft);
            ValteRio2DManager.drawText("ＭＳ倉庫", 360f, 250, 0, Color.black, 10f, 10f, TextAnchor.UpperRight);
            ValteRio2DManager.drawText(m_befor.unit_storage + " >> " + m_after.unit_storage, 380f, 250, 0, Color.black, 10f, 10f, TextAnchor.UpperLeft);
            ValteRio2DManager.drawText("角色倉庫", 360f, 270, 0, Color.black, 10f, 10f, TextAnchor.UpperRight);
            ValteRio2DManager.drawText(m_befor.character_storage + " >> " + m_after.character_storage, 380f, 270, 0, Color.black, 10f, 10f, TextAnchor.UpperLeft);
            ValteRio2DManager.drawText("配件倉庫", 360f, 290, 0, Color.black, 10f, 10f, TextAnchor.UpperRight);
            ValteRio2DManager.drawText(m_befor.option_part_storage + " >> " + m_after.option_part_storage, 380f, 290, 0, Color.black, 10f, 10f, TextAnchor.UpperLeft);

            m_anim.drawSetSequenceAndTime(5, 0, ValteRioMath.Matrix44.createTranslate(303, 400, 0));
        }
        /// <summary>
        /// Returning 1 tells the owner to drop this dialog.
        /// </summary>
        public int bonus_main(ValteRioInput input)
        {
            if (m_frame == null)
            {
                return 1;
            }
            m_frame.main(input);
            //終了したら外れる
            if (m_frame.isEnd())
            {
                return 1;
            }
            return 0;
        }
        public void bouns_draw()
        {
            if (m_frame != null)
            {
                m_frame.draw();
            }
        }
        /// <summary>
        /// Advances the level-up effect and moves on to the stat comparison only once the effect
        /// has ended and the input is in the touch state in the same frame.
        /// </summary>
        public int levelup_effect(ValteRioInput input)
        {
            m_levelup.Update();
            //エフェクトが終了してタッチしたら先輩の確認に移行
            if (m_levelup.isEnd() && input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH)
            {
                m_main = this.levelup_main;
                m_draw = this.levelup_draw;
            }
            return 0;
        }

        /// <summary>
        /// Clears depth across the whole screen so the effect draws over the list behind it.
        /// </summary>
        public void levelup_effect_draw()
        {
            ValteRio2DManager.clearDepth(0, 0, 720, 480, 100);
            m_levelup.Draw();
        }
    }
}
