/*
 * Shows the player's achievements in two tabs, pending and cleared, and after the list slides in
 * it pops up a window for achievements just cleared, followed by a base level-up summary and
 * reward list when the base level changed. startConnect hands the menu a chain of network steps.
 * The current user data is copied as the before state, and the performance check fills
 * m_clearedData and m_levelUp. The list call splits entries into m_pList by tab, and a later
 * base-state call replaces the after state. main adds one PerformanceWindowObj, which snapshots
 * m_pList when it initializes and, once its slide-in ends, adds a PopupWindow over the shared
 * ClearedData if any items were cleared. The scene pops itself when the menu's object manager
 * reports that its objects have ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using UnityEngine;
using ValteRio.Math;
using Vector3 = ValteRio.Math.Vector3;

/// <summary>
/// Menu sub-scene that owns the data both windows read: m_pList per tab and m_clearedData, which
/// are filled by the network callbacks built in startConnect.
/// </summary>
public class PerformanceWindow2 : MenuScene.MenuSubScene
{
    /// <summary>
    /// Values index m_pList, m_tabs, m_lists and m_items, and MAX is the length of each of those
    /// arrays.
    /// </summary>
    protected enum TAB
    {
        MAIN_LIST = 0,
        CLEARED_LIST,
        MAX
    }
    /// <summary>
    /// One achievement row, used by both the tab lists and the popup; reward fields left at zero
    /// are not drawn.
    /// </summary>
    public class PerformanceItem
    {
        public string m_name;
        public int m_id = 0;
        public string m_progress;
        public int m_rewardExp = 0;
        public int m_rewardCap = 0;

        public string m_rewardItemName;
        public int m_rewardItemId;
        public int m_rewardItemNum = 0;
    }

    /// <summary>
    /// Newly cleared achievements plus the base state before and after, shared by the scene's
    /// network callbacks and the PopupWindow.
    /// </summary>
    public class ClearedData
    {
        public List<PerformanceItem> m_items;

        /// <summary>
        /// m_befrInfo and m_aftrInfo start as the same object, so comparing their base_level gives
        /// no change until the second base-state response replaces m_aftrInfo.
        /// </summary>
        public get_base_state_R m_befrInfo;
        public get_base_state_R m_aftrInfo;

        public List<PresentsList.PresentsObject> m_list;
        public present_data[] m_rewardSrc;

        /// <summary>
        /// m_list is always created here, even when nothing was cleared, so the list and user-info
        /// queries, which check m_list for null, only run after this has been called.
        /// </summary>
        public void setup(check_performance_R r) {
            m_list = new List<PresentsList.PresentsObject>();
            // When the check returned no entries, m_items stays null; the scene then leaves
            // m_levelUp false and no popup is created.
            if (r.num == 0) {
                return;
            }

            m_items = new List<PerformanceItem>();
            for (int i = 0; i < r.num; i++) {
                PerformanceItem item = new PerformanceItem();
                item.m_name = r.name[i];
                item.m_id = 0;
                item.m_rewardExp = r.exp[i];
                item.m_rewardCap = r.capital[i];
                // Item rewards are placeholders here and are filled in later by
                // PopupWindow.updateRewards, matched by name against the cleared tab list.
                item.m_rewardItemId = -1;
                item.m_rewardItemNum = 0;

                m_items.Add(item);
            }

            // The raw reward entries are kept and only turned into PresentsObjects by
            // setupRewords, which runs only when the base level changed.
            m_rewardSrc = r.list_array;

        }

        /// <summary>
        /// Appends one PresentsObject per server reward entry to m_list; any operator entries added
        /// by initRewardList come after these.
        /// </summary>
        public void setupRewords() {
            if (m_rewardSrc == null) {
                return;
            }

            foreach (var presentedData in m_rewardSrc) {
                var presentData = PresentsList.PresentData.createObject(presentedData);
                var presentsObject = PresentsList.PresentsObject.createObject(presentData);
                m_list.Add(presentsObject);
            }
        }
    }

    /// <summary>
    /// Popup stepped through m_phase: 0 slides in, 1 shows the cleared list, 2 branches, 3 closes;
    /// with a level change it goes 4 level-up animation, 5 stat summary, 6 reward list, 7 slide
    /// out, 8 close.
    /// </summary>
    public class PopupWindow : GGeneObjectInterface
    {
        /// <summary>
        /// Per-frame step that returns true when it finishes; _main then clears it and advances
        /// m_phase by one.
        /// </summary>
        private delegate bool Animator();

        /// <summary>
        /// Frame count shared by the slide animations and the overlay fade.
        /// </summary>
        private const int ANIM_LENGTH = 20;

        private enum FadeState
        {
            NONE = 0,
            IN,
            OUT,
        }

        private SpriteAnimeObject m_frame;
        private SpriteAnimeObject m_btnAnim;
        private SpriteAnimeObject m_compAnim;
        private SpriteAnimeObject m_line;
        private SpriteAnimeObject m_baseLevelUp;

        /// <summary>
        /// Starts at IN so the dark overlay fades in together with the entering slide.
        /// </summary>
        private FadeState m_fade = FadeState.IN;
        private Animator m_ioAnim;

        /// <summary>
        /// Horizontal offset applied to the frame, button and list windows; 0 is the resting
        /// position and 700 is fully off to the side.
        /// </summary>
        private ValteRio.Math.Vector2 m_animOffset = new ValteRio.Math.Vector2(0,0);

        private ValteRioTouchButton m_button;
        private ValteRioWindowFrame m_wndClear;
        private ValteRioWindowFrame m_wndLevelUp;
        
        private ClearedData m_data;
        private bool m_closed;
        private int m_phase;
        private int m_animTimer;

        private PopupWindow(ClearedData data) {
            m_data = data;
            m_phase = 0;

            m_animTimer = 0;
            // Starts at 400, which animEnter overwrites on its first frame, setting the offset to
            // 665.
            m_animOffset.copy(400f, 0f);

            m_is_gmenu_on = false;
        }

        /// <summary>
        /// Loads the frame, OK button and list sprites, sizes the cleared-list window to its
        /// content and, when the base level changed, prepares the level-up animation and reward
        /// window before starting the entering slide.
        /// </summary>
        public override void _init() {
            m_frame = new SpriteAnimeObject();
            m_frame.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            m_frame.ChangeSeq(11);
            
            m_button = new ValteRioTouchButton();
            
            var anim = new SpriteAnimeObject();
            anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            anim.ChangeSeq(14);

            m_button = new ValteRioTouchButton();
            m_button.setSpriteAnime(anim);
            // The same sequence index is used touched and untouched, so the button does not change
            // appearance on touch.
            m_button.noTouchIndex = m_button.onTouchIndex = (short)anim.GetSeqIndex();
            m_button.Width = 88;
            m_button.Height = 40;
            m_button.Pos.Set(316, 310, 0);
            m_button.m_touchSe = 4;

            m_compAnim = new SpriteAnimeObject();
            m_compAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            m_compAnim.ChangeSeq(4);

            m_line = new SpriteAnimeObject();
            m_line.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            
            m_wndClear = new ValteRioWindowFrame();
            m_wndClear.addObject(new ValteRioCallBackObject(noact, drawClear));
            m_wndClear.WidthMax = m_wndClear.Width = 430;

            // Mirrors the row layout in drawClear: 104 per item plus 22 per shown reward line;
            // e.g. two items, one with EXP and capital, give 208 + 44 = 252.
            int height = m_data.m_items.Count * 104;
            height += m_data.m_items.Count(v => v.m_rewardItemNum > 0) * 22;
            height += m_data.m_items.Count(v => v.m_rewardCap > 0) * 22;
            height += m_data.m_items.Count(v => v.m_rewardExp > 0) * 22;

            m_wndClear.HeightMax = height;
            // The visible height is 180, so in the example above (252) the vertical scrollbar is
            // shown.
            m_wndClear.Height = 180;

            m_wndClear.drawScrollBerHeight = m_wndClear.HeightMax > m_wndClear.Height;
            m_wndClear.drawScrollBerWidth = false;

            m_wndClear.m_frameColor.a = 0f;
            m_wndClear.m_pos.set(144f, 130f, 0);


            // m_aftrInfo holds the before state until the second base-state call answers, so
            // without that answer no level-up is shown.
            if (m_data.m_befrInfo.base_level != m_data.m_aftrInfo.base_level) {
                m_baseLevelUp = new SpriteAnimeObject();
                m_baseLevelUp.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyoten_lvup.bytes");
                m_baseLevelUp.ChangeSeq(0);

                // Must run before the window is sized, because the height below is derived from
                // the completed m_list.
                initRewardList();

                m_wndLevelUp = new ValteRioWindowFrame();
                m_wndLevelUp.addObject(new ValteRioCallBackObject(noact, drawLevelUpReward));
                m_wndLevelUp.WidthMax = m_wndLevelUp.Width = 430;
                // 84 per reward entry; e.g. three rewards give 252, which is more than 180, so it
                // scrolls.
                height = m_data.m_list.Count * 84;
                m_wndLevelUp.HeightMax = height;
                m_wndLevelUp.Height = 180;
                m_wndLevelUp.drawScrollBerHeight = m_wndLevelUp.HeightMax > m_wndLevelUp.Height;
                m_wndLevelUp.drawScrollBerWidth = false;
                m_wndLevelUp.m_frameColor.a = 0f;

                m_wndLevelUp.m_pos.set(144f, 130f, 0);
            }

            // The first _main frames run this slide, and its completion moves m_phase from 0 to 1.
            m_ioAnim = animEnter;
        }

        /// <summary>
        /// Builds the level-up reward list: the server rewards first, then every operator whose Lv
        /// lies in the levels just gained.
        /// </summary>
        private void initRewardList() {
            m_data.setupRewords();

            // Walks levels from before + 1 to after inclusive; e.g. before 3, after 5 checks
            // levels 4 and 5 against every operator's Lv.
            for (int pt = m_data.m_befrInfo.base_level + 1; pt < m_data.m_aftrInfo.base_level + 1; pt++) {
                for (int i = 0; i < DataBaseOperator.InfoNum(); i++) {
                    if (DataBaseOperator.m_operatorInfo[i].Lv == pt) {
                        var data = new present_data();

                        data.type = (byte)PresentsList.PresentData.type.OPERATOR;
                        // The operator's table index is stored in m_value, and drawLevelUpReward
                        // uses it to pick the icon and name.
                        data.value = i;

                        var presentData = PresentsList.PresentData.createObject(data);
                        var presentsObject = PresentsList.PresentsObject.createObject(presentData);
                        presentsObject.m_value = data.value;
                        m_data.m_list.Add(presentsObject);
                    }
                }
            }
        }

        /// <summary>
        /// Callback for the window frames' update slot, which has nothing to do here.
        /// </summary>
        private static int noact(ValteRioInput input) { return 0; }


        /// <summary>
        /// Runs the pending animation first and, when it ends, advances m_phase, so each touch or
        /// slide moves the state machine by exactly one step.
        /// </summary>
        public override void _main(ValteRioInput input) {
            bool justAnimated = false;
            if (m_ioAnim != null) {
                if (m_ioAnim()) {
                    m_ioAnim = null;
                    m_phase++;
                    justAnimated = true;
                }
                // While any animation runs, the phase code gets an empty input, so touches during
                // slides or the button effect are ignored.
                input = new ValteRioInput();
            }

            switch (m_phase) {
                case 0:
                    break;

                // Phase 1 waits for OK; the button effect becomes the animation, and its end moves
                // to phase 2.
                case 1:
                    if (justAnimated) {
                        m_fade = FadeState.NONE;
                    }

                    m_wndClear.main(input);

                    if (m_button.isTouchUp(input)) {
                        showTouchEffect();
                    }
                    break;

                // Reached in the same frame the button effect ends; with a level change it jumps
                // to 4 with a sound, otherwise it starts the exit slide, whose end leads to phase
                // 3.
                case 2:
                    if (m_data.m_aftrInfo.base_level != m_data.m_befrInfo.base_level) {
                        m_phase += 2;
                        ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(33), 0);
                    } else {
                        m_ioAnim = animExit;
                        m_fade = FadeState.OUT;
                    }
                    break;

                case 3:
                    m_closed = true;
                    break;

                // Waits for the level-up sequence to finish and for a touch, then switches the
                // frame sequence for the summary page.
                case 4:
                    m_baseLevelUp.Update();
                    if (m_baseLevelUp.isEnd() && input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH) {
                        m_phase++;
                        m_frame.ChangeSeq(12);
                    }
                    break;

                case 5:
                    if (m_button.isTouchUp(input)) {
                        showTouchEffect();
                    }
                    break;

                case 6:
                    m_wndLevelUp.main(input);

                    if (m_button.isTouchUp(input)) {
                        showTouchEffect();
                    }
                    break;

                // Phase 7 is entered when the button effect from phase 6 ends, so justAnimated is
                // true on its first frame and the exit slide starts exactly once.
                case 7:
                    if (justAnimated) {
                        m_ioAnim = animExit;
                        m_fade = FadeState.OUT;
                    }
                    break;

                case 8:
                    m_closed = true;
                    break;
            }

            // Repositions every part from the shared offset each frame; the level-up window exists
            // only when the base level changed.
            m_frame.m_pos.Set(m_animOffset.x, m_animOffset.y, 0);
            m_button.Pos.Set(m_animOffset.x + 316f, m_animOffset.y + 310f, 0);
            m_wndClear.m_pos.set(m_animOffset.x + 144f, m_animOffset.y + 130f, 0);
            if (m_wndLevelUp != null) {
                m_wndLevelUp.m_pos.set(m_animOffset.x + 144f, m_animOffset.y + 130f, 0);
            }

            m_frame.Update();
            m_button.m_object.Update();
        }

        /// <summary>
        /// Replaces any previous effect sprite and makes its playback the active animation, so the
        /// phase advances only once the sequence ends.
        /// </summary>
        private void showTouchEffect() {
            m_btnAnim = new SpriteAnimeObject();
            m_btnAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            m_btnAnim.ChangeSeq(15);
            // Uses the resting button position, which is correct because the offset is 0 in the
            // phases where OK is accepted.
            m_btnAnim.m_pos.Set(316f, 310f, 0f);

            m_ioAnim = animButton;
        }

        private bool animButton() {
            m_btnAnim.Update();
            return m_btnAnim.isEnd();
        }

        /// <summary>
        /// Slides the popup in over ANIM_LENGTH frames; e.g. at frame 10 the offset is (1 - 0.5) *
        /// 700 = 350, and at frame 20 it snaps to 0 and resets the timer.
        /// </summary>
        private bool animEnter() {
            m_animTimer++;

            if (m_animTimer == ANIM_LENGTH) {
                m_animOffset.copy(0f, 0f);
                m_animTimer = 0;
                return true;
            }

            m_animOffset.x = (1f - m_animTimer / (float)ANIM_LENGTH) * 700;
            return false;
        }

        /// <summary>
        /// Mirror of animEnter, moving from 0 to 700; at frame 20 it snaps to 700 and resets the
        /// timer for later use.
        /// </summary>
        private bool animExit() {
            m_animTimer++;

            if (m_animTimer == ANIM_LENGTH) {
                m_animOffset.copy(700f, 0f);
                m_animTimer = 0;
                return true;
            }

            m_animOffset.x = (m_animTimer / (float)ANIM_LENGTH) * 700;
            return false;
        }


        /// <summary>
        /// Draws a full-screen overlay at 0.75 alpha, scaled by the fade progress; e.g. fading in
        /// at frame 10 gives 0.375.
        /// </summary>
        public override void _draw() {
            Color col = new Color(0f, 0f, 0f, 0.75f);
            if (m_fade == FadeState.IN) {
                col.a *= (m_animTimer / (float)ANIM_LENGTH);
            } else if (m_fade == FadeState.OUT) {
                col.a *= (1f - (m_animTimer / (float)ANIM_LENGTH));
            }
            ValteRio2DManager.drawSprite("", 0, 0, 720, 480, 0, Matrix44.identity(), col);
            
            m_frame.Draw();

            // Phases up to 4 show the cleared list (under the level-up animation in phase 4),
            // phase 5 shows the stat summary, and later phases show the reward window.
            if (m_phase <= 4) {
                m_wndClear.draw();
            } else if (m_phase <= 5) {
                drawLevelUp();
            } else {
                m_wndLevelUp.draw();
            }

            m_button.draw();

            if (m_btnAnim != null) {
                m_btnAnim.Draw();
            }
            
            if (m_phase == 4) {
                m_baseLevelUp.Draw();
            }
        }

        /// <summary>
        /// Draws each cleared item: the name, a completion mark, a divider and a reward header in
        /// the first 82 pixels, then one 22-pixel line per reward and 22 pixels of spacing.
        /// </summary>
        private void drawClear(Vector3 scroll) {
            int shift = 0;

            foreach (var item in m_data.m_items) {
                float sw = ValteRio2DManager.getStringSafeSize_Width(item.m_name, 8f, 400);
                ValteRio2DManager.drawText(item.m_name, 10, shift + 30, 0, TextColorA, sw, 8f);

                // Reuses the sprite's current playback time, so the completion mark is drawn at
                // whatever point its animation has reached.
                float m_time = m_compAnim.m_player.m_time;
                m_compAnim.drawSetSequenceAndTime(4, m_time, Matrix44.createTranslate(new Vector3(10, shift + 4, 0)));
                m_line.drawSetSequenceAndTime(13, 0f, Matrix44.createTranslate(new Vector3(10, shift + 48, 0)));

                ValteRio2DManager.drawText("獎勵", 24, shift + 60, 0, TextColorB);
                shift += 82;

                if (item.m_rewardExp > 0) {
                    ValteRio2DManager.drawText("・據點EXP ＋ " + item.m_rewardExp, 24, shift, 0, TextColorB);
                    shift += 22;
                }
                if (item.m_rewardCap > 0) {
                    ValteRio2DManager.drawText("・CAPITAL ＋ " + item.m_rewardCap, 24, shift, 0, TextColorB);
                    shift += 22;
                }
                if (item.m_rewardItemNum > 0) {
                    var str = string.Format("・{0} × {1}", item.m_rewardItemName, item.m_rewardItemNum);
                    ValteRio2DManager.drawText(str, 24, shift, 0, TextColorB);
                    shift += 22;
                }

                // The trailing 22 makes each item 104 plus 22 per reward line, which matches the
                // height computed in _init.
                shift += 22;
            }
        }

        /// <summary>
        /// Draws the base level change and six stat rows, each with its before and after value,
        /// following the popup offset.
        /// </summary>
        private void drawLevelUp() {
            var text = string.Format("據點等級提升{0}>>{1}！", m_data.m_befrInfo.base_level, m_data.m_aftrInfo.base_level);
            ValteRio2DManager.drawText(text, m_animOffset.x + 360, m_animOffset.y + 140, 0, TextColorA,
                                   8f, 8f, TextAnchor.UpperCenter);

            var names = new string[] { "任務EN", "好友數量", "戰艦倉庫", "MS倉庫", "角色倉庫", "配件倉庫" };
            // Flat array of before/after pairs in the same order as names; row i reads entries i *
            // 2 and i * 2 + 1.
            int[] params_befr_aftr = new int[] {
				m_data.m_befrInfo.en_max, m_data.m_aftrInfo.en_max,
				m_data.m_befrInfo.friend_max, m_data.m_aftrInfo.friend_max,
				m_data.m_befrInfo.ship_storage, m_data.m_aftrInfo.ship_storage,
				m_data.m_befrInfo.unit_storage, m_data.m_aftrInfo.unit_storage,
				m_data.m_befrInfo.character_storage, m_data.m_aftrInfo.character_storage,
				m_data.m_befrInfo.option_part_storage, m_data.m_aftrInfo.option_part_storage,
			};

            for (int i = 0; i < names.Length; i++) {
                float x = m_animOffset.x;
                float y = m_animOffset.y + 170 + (i * 22);
                ValteRio2DManager.drawText(names[i], x + 345, y, 0, TextColorB, 8f, 8f, TextAnchor.UpperRight);
                int befr = params_befr_aftr[i * 2], aftr = params_befr_aftr[i * 2 + 1];
                ValteRio2DManager.drawText("" + befr, x + 400, y, 0, TextColorB, 10f, 8f, TextAnchor.UpperRight);
                ValteRio2DManager.drawText(">>", x + 424, y, 0, TextColorB, 8f, 8f, TextAnchor.UpperRight);
                // Values that changed are drawn in yellow.
                Color c = befr != aftr ? Color.yellow : TextColorB;
                ValteRio2DManager.drawText("" + aftr, x + 458, y, 0, c, 10f, 8f, TextAnchor.UpperRight);
            }
        }

        /// <summary>
        /// Draws one 82-pixel row per reward, with icon, type header and body chosen by present
        /// type.
        /// </summary>
        private void drawLevelUpReward(Vector3 scroll) {
            for (int i = 0; i < m_data.m_list.Count; i++) {
                PresentsList.PresentsObject item = m_data.m_list[i];

                string icon = string.Empty;
                string header = string.Empty;
                string body = string.Empty;

                // Types not listed here keep empty strings, so their row draws only a blank icon
                // path and empty text.
                switch (item.getType()) {
                    case (int)PresentsList.PresentData.type.OPERATOR: {
                            icon = GameResourcesRoot.TEXTURE_PATH + string.Format("menu/operator/ope_ct_{0:D3}.png", item.m_value);
                            header = "[通訊員]";
                            body = DataBaseOperator.m_operatorInfo[item.m_value].Name;
                        }
                        break;
                    case (int)PresentsList.PresentData.type.OPT_PARTS: {
                            icon = item.m_texpath;
                            header = "[配件]";
                            body = item.m_cardName;
                        }
                        break;
                    case (int)PresentsList.PresentData.type.ITEM: {
                            icon = item.m_texpath;
                            header = "[道具]";
                            body = item.m_cardName;
                        }
                        break;
                    case (int)PresentsList.PresentData.type.CAPITAL: {
                            icon = item.m_texpath;
                            header = "";
                            body = string.Format("CAPITAL ＋ {0}", item.m_value);
                        }
                        break;
                }

                // Rows are placed 82 apart while the window height uses 84 per entry, so the
                // scroll range ends slightly past the last row.
                int shift = i * 82;

                // アイコン
                ValteRio2DManager.drawSprite(icon, -32, -32, 32, 32, 0, Matrix44.createTranslate(70, shift + 40, 0));

                // ヘッダー
                ValteRio2DManager.drawText(header, 105, shift + 20, 0, TextColorB);

                // ボディ
                ValteRio2DManager.drawText(body, 115, shift + 45, 0, TextColorB);

                // A divider goes under every row except the last.
                if (i != m_data.m_list.Count - 1) {
                    m_line.drawSetSequenceAndTime(13, 0f, Matrix44.createTranslate(new Vector3(10, shift + 80, 0)));
                }
            }
        }

        public override bool isEnd() {
            return m_closed;
        }

        public override bool _isGMenuUpperPriority() {
            return false;
        }

        public override int getDrawState() {
            return 0;
        }
        
        /// <summary>
        /// Guidance follows the phase: the cleared list, then the level-up pages, then the reward
        /// list.
        /// </summary>
        public override string getGuidanceText() {
            if (m_phase <= 3) {
                return "成就獎勵已經獲得。請選擇[OK]。";
            } else if (m_phase <= 5) {
                return "請選擇[OK]。";
            } else {
                return "已經獲得據點LvUP的獎勵。請選擇[OK]。";
            }
        }

        /// <summary>
        /// Copies the reward item fields onto each cleared item from the first tab item with the
        /// same name; cleared items with no match keep id -1 and count 0.
        /// </summary>
        private void updateRewards(PerformanceItem[] items) {
            foreach (var src in m_data.m_items) {
                foreach (var item in items) {
                    if (item.m_name.Equals(src.m_name)) {
                        src.m_rewardItemId = item.m_rewardItemId;
                        src.m_rewardItemName = item.m_rewardItemName;
                        src.m_rewardItemNum = item.m_rewardItemNum;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the popup and fills the item rewards before the menu calls _init, which needs
        /// m_rewardItemNum for its height.
        /// </summary>
        public static PopupWindow createObject(ClearedData data, PerformanceItem[] items) {
            var obj = new PopupWindow(data);
            obj.updateRewards(items);
            return obj;
        }
    }


    /// <summary>
    /// Main achievement window: it slides in, shows one of two tab lists, and after the slide-in
    /// adds the popup for cleared achievements.
    /// </summary>
    private class PerformanceWindowObj : GGeneObjectInterface
    {
        private enum State
        {
            NONE =0,
            IN,
            OUT,
        }

        private PerformanceWindow2 m_owner;

        protected ValteRioTouchButton[] m_tabs;
        protected TAB m_activeTab = TAB.MAIN_LIST;
        protected ValteRioWindowFrame[] m_lists;
        protected SpriteAnimeObject m_base;
        protected SpriteAnimeObject m_row;
        protected SpriteAnimeObject m_label;
        protected SpriteAnimeObject m_complete;

        /// <summary>
        /// Per-tab arrays snapshotted from the owner's m_pList in initTabs; later changes to
        /// m_pList are not seen.
        /// </summary>
        protected PerformanceItem[][] m_items;

        /// <summary>
        /// Ensures the popup is considered only once, on the first frame after the entering slide.
        /// </summary>
        private bool m_initialized;
        private int m_animTimer;
        private State m_animState = State.IN;
        private ValteRio.Math.Vector2 m_animOffset = new ValteRio.Math.Vector2(0, 0);
        /// <summary>
        /// The tabs drop 50 pixels vertically in addition to the horizontal slide.
        /// </summary>
        private ValteRio.Math.Vector2 m_tabOffset = new ValteRio.Math.Vector2(0, 0);

        private PerformanceWindowObj(PerformanceWindow2 owner) {
            m_animTimer = 0;
            m_animOffset.copy(400f, 0f);
            m_tabOffset.copy(0f, 50f);
            m_owner = owner;
        }

        /// <summary>
        /// Creates one tab button, item array and scrolling list per TAB, then marks the starting
        /// tab active.
        /// </summary>
        private void initTabs() {
            m_tabs = new ValteRioTouchButton[(int)TAB.MAX];
            m_lists = new ValteRioWindowFrame[(int)TAB.MAX];
            m_items = new PerformanceItem[(int)TAB.MAX][];

            // タブとメインリストセットアップ
            {
                for (int i = 0; i < m_tabs.Length; i++) {
                    m_tabs[i] = new ValteRioTouchButton();

					SpriteAnimeObject anim = new SpriteAnimeObject();
					anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
                    // Tab i uses sequence 8 + 2i, so MAIN_LIST uses 8 and CLEARED_LIST uses 10;
                    // changeTabActive steps these down by one for the active look.
                    short seq = (short)(8 + i * 2);
                    anim.ChangeSeq(seq);

                    m_tabs[i].setSpriteAnime(anim);
                    m_tabs[i].noTouchIndex = m_tabs[i].onTouchIndex = seq;
                    m_tabs[i].m_touchSe = 1;

                    m_items[i] = getItems((TAB)i);
                    m_lists[i] = new ValteRioWindowFrame();
                    m_lists[i].addObject(new ValteRioCallBackObject(mainList, drawList));

                    m_lists[i].Width = m_lists[i].WidthMax = 650;
                    // 90 pixels per row against a visible height of 275, so four or more rows
                    // (360) show the scrollbar.
                    m_lists[i].HeightMax = m_items[i].Length * 90;
                    m_lists[i].Height = 275;

                    m_lists[i].drawScrollBerWidth = false;
                    m_lists[i].drawScrollBerHeight = m_lists[i].HeightMax > m_lists[i].Height;
                    m_lists[i].m_frameColor.a = 0f;
                    m_lists[i].m_pos.set(30, 110, 0);
                }
            }

            // Only the starting tab is changed here; the other tab keeps its inactive sequence.
            changeTabActive(m_tabs[(int)m_activeTab], true);
        }

        public override void _init() {
            m_base = new SpriteAnimeObject();
            m_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            m_base.ChangeSeq(0);

            m_label = new SpriteAnimeObject();
            m_label.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            m_label.m_pos.Set(32f, 58f, 0);
            m_label.ChangeSeq(5);

            m_row = new SpriteAnimeObject();
            m_row.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");

            m_complete = new SpriteAnimeObject();
            m_complete.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            m_complete.ChangeSeq(4);

            initTabs();
        }

        /// <summary>
        /// Runs the slide, then on the first settled frame adds the popup, then handles tab touches
        /// and updates the active list.
        /// </summary>
        public override void _main(ValteRioInput input) {
			if (animation()) {
				// While sliding in or out, touches are dropped so tabs and the list cannot react
				// mid-animation.
				input = new ValteRioInput();
			}

            // Waits for State.NONE after the IN slide and adds the popup only when the performance
            // check produced cleared items.
            if (!m_initialized && m_animState == State.NONE) {
                if (m_owner.m_clearedData.m_items != null) {
                    var clearWind = PopupWindow.createObject(m_owner.m_clearedData, getItems(TAB.CLEARED_LIST));
                    MenuScene.m_instance.addGGeneObject(clearWind);
                }
                m_initialized = true;
            }
            // 上 / タブ / リスト
            {
                for (int i = 0; i < m_tabs.Length; i++) {
                    ValteRioTouchButton tab = m_tabs[i];
                    float x, y;
                    x = 15 + (i * 100);
                    y = 5;

                    tab.Pos.Set(m_animOffset.x + m_tabOffset.x + x, m_animOffset.y + m_tabOffset.y + y, 0);
                    // Deactivates the old tab before activating the touched one; touching the
                    // active tab runs both steps on the same button, which leaves it unchanged.
                    if (tab.isTouchUp(input)) {
                        changeTabActive(m_tabs[(int)m_activeTab], false);
                        m_activeTab = (TAB)i;
                        changeTabActive(tab, true);
                    }
                }
            }
            m_base.m_pos.Set(m_animOffset.x, m_animOffset.y, 0);
            m_base.Update();
            m_label.m_pos.Set(m_animOffset.x + 32f, m_animOffset.y + 58f, 0);
            // Label sequence 5 or 6 follows the active tab.
            m_label.ChangeSeq((short)((int)m_activeTab + 5));
            m_label.Update();
            if (m_activeTab == TAB.CLEARED_LIST) {
                m_complete.Update();
            }

            var list = m_lists[(int)m_activeTab];
            list.m_pos.set(m_animOffset.x + 30, m_animOffset.y + 110, 0);
            list.main(input);
        }

        /// <summary>
        /// Returns true every frame it is sliding, including the frame it snaps into place. Over 30
        /// frames; e.g. at frame 15 the IN slide gives x 350 and tab y 25.
        /// </summary>
        private bool animation() {
            switch (m_animState) {
                case State.IN:
                    m_animTimer++;
                    if (m_animTimer < 30) {
                        float rat = 1f - (m_animTimer / 30f);
                        m_animOffset.x = rat * 700;
                        m_tabOffset.y = rat * 50;
                    } else {
                        m_animTimer = 0;
                        m_animOffset.copy(0, 0);
                        m_tabOffset.copy(0, 0);
                        m_animState = State.NONE;
                    }
                    return true;

                case State.OUT:
                    m_animTimer++;
                    if (m_animTimer < 30) {
                        float rat = (m_animTimer / 30f);
                        m_animOffset.x = rat * 700;
                        m_tabOffset.y = rat * 50;
                    } else {
                        m_animTimer = 0;
                        m_animOffset.copy(700, 0);
                        m_tabOffset.copy(0, 50);
                        m_animState = State.NONE;
                    }
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Tabs are drawn before the base so the base layer covers their lower part.
        /// </summary>
        public override void draw() {
            foreach (var tab in m_tabs) {
                tab.draw();
            }
            m_base.Draw();
            m_label.Draw();
            m_lists[(int)m_activeTab].draw();
        }

        /// <summary>
        /// Draws the active tab's rows, or a centred message naming the empty tab.
        /// </summary>
        private void drawList(Vector3 scroll) {
			PerformanceItem[] items = m_items[(int)m_activeTab];

            if (items.Length == 0) {
                string str = string.Empty;
                switch (m_activeTab) {
                    case TAB.MAIN_LIST:     str = "現在沒有未達成的成就。"; break;
                    case TAB.CLEARED_LIST:  str = "現在沒有已達成的成就。"; break;
                }

                ValteRio2DManager.drawText(str, 325, 4, 0, TextColorA, 10f, 10f, TextAnchor.UpperCenter);
                return;
			}
            // First visible row from the list offset; e.g. a difference of 180 between m_pos.y and
            // scroll.y gives row 2.
            int sIndex = (int)(m_lists[(int)m_activeTab].m_pos.y - scroll.y) / 90;

            // At most four rows from sIndex are drawn, which covers the 275-pixel view at 90
            // pixels per row.
            for (int j = sIndex + 4, i = sIndex; i < j && i < items.Length; i++) {
                var item = items[i];
                
                int max = i * 90;
                var rowPos = new Vector3(0, max, 0);
                rowPos.set(10, max, 0);
                m_row.drawSetSequenceAndTime(3, 0f, Matrix44.createTranslate(rowPos));

                float sw = ValteRio2DManager.getStringSafeSize_Width(item.m_name, 8f, 400);
                ValteRio2DManager.drawText(item.m_name, 40, max + 16, 0, TextColorA, sw, 8f);

                if (m_activeTab == TAB.MAIN_LIST) {
                    ValteRio2DManager.drawText(item.m_progress, 530, max + 16, 0, TextColorB, 8f, 8f, TextAnchor.UpperCenter);
                } else {
                    // Cleared rows draw the completion mark at the sprite's total time, while
                    // pending rows show the progress text instead.
                    float m_time = m_complete.m_player.m_totalTime;
                    m_complete.drawSetSequenceAndTime(4, m_time, Matrix44.createTranslate(new Vector3(484, max + 14, 0)));
                }

                ValteRio2DManager.drawText("獎勵", 64, max + 52, 0, TextColorA);

                // Rewards are laid out left to right from x 118, each shown entry moving the next
                // one 164 pixels right.
                int rs = 118;
                // Pending and cleared lists show EXP and capital for any non-zero value, whereas
                // the popup shows only positive ones.
                if (item.m_rewardExp != 0) {
                    ValteRio2DManager.drawText("據點EXP " + item.m_rewardExp, rs, max + 52, 0, TextColorB);
                    rs += 164;
                }

                if (item.m_rewardCap != 0) {
                    ValteRio2DManager.drawText("CAPITAL " + item.m_rewardCap, rs, max + 52, 0, TextColorB);
                    rs += 164;
                }

                if (item.m_rewardItemNum > 0) {
                    var text = string.Format("{0} × {1}", item.m_rewardItemName, item.m_rewardItemNum);
                    sw = ValteRio2DManager.getStringSafeSize_Width(text, 8f, 160);
                    ValteRio2DManager.drawText(text, rs, max + 52, 0, TextColorB, sw);
                }
            }
        }

        /// <summary>
        /// Callback for the list frames' update slot, which has nothing to do here.
        /// </summary>
        private static int mainList(ValteRioInput input) { return 0; }

        /// <summary>
        /// Starts the sliding-out animation before the base handling; _isInOutAnimetionEnd reports
        /// the end once animation() sets NONE.
        /// </summary>
        public override void returnFunc() {
            m_animState = State.OUT;
            base.returnFunc();
        }

        public override bool _isInOutAnimetionEnd() {
            return (m_animState == State.NONE);
        }

        public override int getDrawState() {
            return 0;
        }

        public override string getGuidanceText() {
            return "可以確認未達成的成就與已經達成的成就";
        }

        /// <summary>
        /// Returns a copy of the owner's list for the tab, or an empty array when the list call did
        /// not run or did not answer.
        /// </summary>
        private PerformanceItem[] getItems(TAB type) {
            return m_owner.m_pList[(int)type] == null ? new PerformanceItem[0] : m_owner.m_pList[(int)type].ToArray();
        }

        /// <summary>
        /// Activating moves the tab's sequence back by one and deactivating moves it forward by
        /// one, so calls must alternate per tab to stay on the two intended sequences.
        /// </summary>
        private static void changeTabActive(ValteRioTouchButton tab, bool activate) {
            SpriteAnimeObject anim = tab.m_object;
            short seq = (short)(anim.GetSeqIndex() + (activate ? -1 : 1));
            anim.ChangeSeq(seq);
            tab.onTouchIndex = tab.noTouchIndex = seq;
        }

        public static PerformanceWindowObj createObject(PerformanceWindow2 owner) {
            return new PerformanceWindowObj(owner);
        }
    }

    /// <summary>
    /// One list per TAB, left null until the performance list response arrives.
    /// </summary>
    protected List<PerformanceItem>[] m_pList = new List<PerformanceItem>[(int)TAB.MAX];

    protected bool m_objInitialized = false;

    /// <summary>
    /// Set by the performance check when cleared items exist, and gates the second base-state call.
    /// </summary>
    protected bool m_levelUp;
    protected ClearedData m_clearedData;

    private static readonly Color TextColorA = new Color(1, 0.5f, 0.05f, 1f);
    private static readonly Color TextColorB = Color.white;

    /// <summary>
    /// Rank letters indexed by the list response's rank value, shown as progress when no info text
    /// is given.
    /// </summary>
    private static readonly string[] RankName = {
        string.Empty, "D", "C", "B", "A", "S", "SS", "SSS", "?"
    };

    public PerformanceWindow2() {
        m_clearedData = new ClearedData();
    }

    /// <summary>
    /// Steps are listed in dependency order: ticket, base state before, performance check, list,
    /// base state after, user info, then a dummy thread.
    /// </summary>
    public override NetworkThreadObject[] startConnect() {
        MenuScene manager = MenuScene.m_instance;
        bool dummy = NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE;
        return new NetworkThreadObject[] {
            LocalSaveData.createGetTicketThread(manager, dummy),
            createBaseInfoThread(dummy),
            createPerformanceCheckThread(dummy),
            createPerformanceListThread(dummy),
            createBaseInfoThread2(dummy),
            createLoadUserInfoThread(manager, dummy),
            NetworkThread.createDummeyThread(manager)
        };
    }

    public override void init() {
        restart();
    }

    /// <summary>
    /// Adds the main window exactly once, then pops the scene once the manager reports every object
    /// registered under this scene's hash code as ended.
    /// </summary>
    public override void main(ValteRioInput input) {
        MenuScene manager = MenuScene.m_instance;

        if (!m_objInitialized) {
            m_objInitialized = true;

            PerformanceWindowObj cardPresenterObj = PerformanceWindowObj.createObject(this);
            MenuScene.m_instance.addGGeneObject(cardPresenterObj);
        }

        if (manager.m_ggeneObjManager.isAllEnd(GetHashCode())) {
            manager.popScene();
        }
    }

    public override void draw() {
        string path = GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png";
        ValteRio2DManager.drawSprite(path, 0, 0, 720, 480, 0);

        base.draw();
    }

    /// <summary>
    /// Keeps the menu flag on whenever the scene starts or resumes.
    /// </summary>
    public override void restart() {
        MenuScene manager = MenuScene.m_instance;
        manager.on_menu = true;
    }

    /// <summary>
    /// Makes no call. It copies the current user data as the "before" state, which also stands as
    /// the "after" state until the second base-state call answers, while startConnect builds the
    /// array, and the null entry takes no slot as a thread.
    /// </summary>
    private NetworkThreadObject createBaseInfoThread(bool dummy = true) {
        CodeAssist.unused(dummy);

        var r = new PrilaLio.GameConnectProt.get_base_state_R();
        r.base_level = GlobalDatas.m_userdata.m_colonyLevel;
        r.character_storage = GlobalDatas.m_userdata.m_char_storage;
        r.unit_storage = GlobalDatas.m_userdata.m_unit_storage;
        r.ship_storage = GlobalDatas.m_userdata.m_ship_storage;
        r.option_part_storage = GlobalDatas.m_userdata.m_op_storage;
        r.friend_max = GlobalDatas.m_userdata.m_friend_max;
        r.en_max = (short)GlobalDatas.m_userdata.m_maxEN;

        m_clearedData.m_befrInfo = r;
        m_clearedData.m_aftrInfo = r;

        return null;
    }

    /// <summary>
    /// Fetches the base state after rewards and, when the level went up, queues a reload of save
    /// data.
    /// </summary>
    private NetworkThreadObject createBaseInfoThread2(bool dummy = true) {
        MenuScene manager = MenuScene.m_instance;

        return new NetworkThreadObject(
            () => {
                // Skipped when nothing was cleared.
                if (!m_levelUp) {
                    return null;
                }
                var query = new PrilaLio.GameConnectProt.get_base_state_Q();
                query.user_id = LocalSaveData.getUserID();
                return query;
            },
            manager.createSuccessCall(
                (PrilaLio.GameConnect.GssProtocolBase r) => {
                    // A null response is replaced with generated dummy base state so the cast
                    // below has data.
                    if (r == null) {
                        r = DummyGenerator.getBaseState();
                    }
                    var res = (PrilaLio.GameConnectProt.get_base_state_R)r;
                    m_clearedData.m_aftrInfo = res;

                    // Only a strict increase queues the save data reload, whereas the popup shows
                    // its level-up pages on any difference.
                    if (m_clearedData.m_aftrInfo.base_level > m_clearedData.m_befrInfo.base_level) {
                        manager.addConnectObject(
                            NetworkThread.createLoadSaveDataThread(manager, NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE)
                        );
                    }
                }
            ),
            manager.createErrorCall(
                () => {
                    return;
                }
            ),
            dummy
        );
    }

    /// <summary>
    /// Sends the ticket obtained earlier, turns the cleared entries into m_clearedData and then
    /// deletes the local ticket.
    /// </summary>
    private NetworkThreadObject createPerformanceCheckThread(bool dummy = true) {
        MenuScene manager = MenuScene.m_instance;

        var obj = new NetworkThreadObject(
            () => {
                var query = new PrilaLio.GameConnectProt.check_performance_Q();
                query.user_id = LocalSaveData.getUserID();
                query.ticket_id = LocalSaveData.getTicketID();
                return query;
            },
            manager.createSuccessCall(
                (PrilaLio.GameConnect.GssProtocolBase r) => {
                    if (r == null) {
                        r = DummyGenerator.getPerformance();
                    }
                    var res = (PrilaLio.GameConnectProt.check_performance_R)r;
                    m_clearedData.setup(res);
                    // A non-empty check means achievements were cleared, which enables the second
                    // base-state call.
                    m_levelUp = m_clearedData.m_items != null;
                    LocalSaveData.deleteTicketID();
                }
            ),
            manager.createErrorCall(
                () => {
                    return;
                }
            ),
            dummy
        );
        // Larger response buffer for this call than the default.
        obj.m_bytesize = 2048;
        return obj;
    }

    /// <summary>
    /// Builds both tab lists from one response, each entry's flag deciding its tab.
    /// </summary>
    private NetworkThreadObject createPerformanceListThread(bool dummy = true) {
        MenuScene manager = MenuScene.m_instance;

        return new NetworkThreadObject(
            () => {
                // Skipped until the performance check has run setup, since only setup creates
                // m_list.
                if (m_clearedData.m_list == null) {
                    return null;
                }
                var query = new PrilaLio.GameConnectProt.get_performance_list_Q();
                query.user_id = LocalSaveData.getUserID();
                return query;
            },
            manager.createSuccessCall(
                (PrilaLio.GameConnect.GssProtocolBase r) => {
                    if (r == null) {
                        r = DummyGenerator.getPerformanceList();
                    }
                    var res = (PrilaLio.GameConnectProt.get_performance_list_R)r;
                    m_pList[(int)TAB.MAIN_LIST] = new List<PerformanceItem>();
                    m_pList[(int)TAB.CLEARED_LIST] = new List<PerformanceItem>();
                    for (int i = 0; i < res.num; i++) {
                        var item = new PerformanceItem();
                        item.m_name = res.name[i];
                        // List items are numbered from 1, while items in the cleared popup keep id
                        // 0.
                        item.m_id = i + 1;
                        item.m_progress = res.info[i] == null ? RankName[(int)res.rank[i]] : res.info[i];
                        item.m_rewardCap = res.capital[i];
                        item.m_rewardExp = res.exp[i];
                        item.m_rewardItemNum = res.appli_item_num[i];

                        var id = res.appli_item_id[i];
                        item.m_rewardItemId = id;

                        if (item.m_rewardItemNum > 0) {
                            // Every item reward gets the same fixed display name, whatever its
                            // item id.
                            item.m_rewardItemName = "任務鑰匙";
                        }

                        // The first seven entries always appear in one tab; from index 7 on, an
                        // uncleared entry is shown only when the entry before it is cleared. E.g.
                        // flags 1, 0, 0 at indices 7 to 9 put 7 in cleared, 8 in pending, and drop
                        // 9.
                        if (i < 7) {
                            if (res.flag[i] == 1) {
                                m_pList[(int)TAB.CLEARED_LIST].Add(item);
                            } else {
                                m_pList[(int)TAB.MAIN_LIST].Add(item);
                            }
                        } else {
                            if (res.flag[i] == 1) {
                                m_pList[(int)TAB.CLEARED_LIST].Add(item);
                            } else if (res.flag[i - 1] == 1) {
                                m_pList[(int)TAB.MAIN_LIST].Add(item);
                            }
                        }
                    }
                }
            ),
            manager.createErrorCall(
                () => {
                    return;
                }
            ),
            dummy
        );
    }

    /// <summary>
    /// Reloads the user data after rewards and runs only once setup has created m_list.
    /// </summary>
    public NetworkThreadObject createLoadUserInfoThread(MenuScene manager, bool dummy) {
        return new NetworkThreadObject(
            () => {
                if (m_clearedData.m_list == null) {
                    return null;
                }
                var query = new PrilaLio.GameConnectProt.load_user_info_Q();
                query.user_id = LocalSaveData.getUserID();
                return query;
            },
            manager.createSuccessCall(
                (PrilaLio.GameConnect.GssProtocolBase r) => {
                    // Unlike the other calls there is no dummy fallback, so a null response leaves
                    // the user data as it was.
                    if (r == null) {
                        return;
                    }
                    var res = (PrilaLio.GameConnectProt.load_user_info_R)r;
                    GlobalDatas.m_userdata.loadUserData(res);
                }
            ),
            manager.createErrorCall(
                () => {
                    return;
                }
            ),
            dummy
        );
    }
}
