/*
 * Runs an item inventory sub-screen: it shows the user's held items as a grid of thumbnails, a
 * detail panel for the selected item, and sort, sell, sell-all, remove and back buttons. The START
 * mode given to the constructor decides which items are listed or dimmed, which buttons are drawn
 * and what choosing an item does. init builds the list through listUpdate, SortManager and
 * pageReset, then creates the animations, buttons, detail panel and scrolling frame. Each frame,
 * main advances a state machine held in m_update and draw renders the screen. Caution dialogs and
 * the network chain started by endSave move the screen on by writing the next state into m_update.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;
using System.Linq;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Runs as a sub-scene on the MenuScene stack. States 4 and 99 remove it with popScene(1), and the
/// sell windows it opens are pushed onto the same manager.
/// </summary>
public class ItemList : MenuScene.MenuSubScene
{
    //サブクラス
    public enum START
    {
        /// <summary>
        /// The enum values are used as modes. START_FADE shows the sell buttons and a use
        /// confirmation. START2_FADE and START4_FADE pass the chosen item back for quest and tower
        /// use. START3_FADE picks a tradable item. START5_FADE lists only SuperLimitBreakItem_id
        /// items.
        /// </summary>
        START_FADE = 0,   // フェードのはじめ
        START2_FADE,
        START3_FADE,
        START4_FADE,
        START5_FADE,
        START_END,         // フェードの終わり
    };

    /// <summary>
    /// Holds the START mode as an int. init, pageReset, main, draw and frame_main compare it
    /// against the enum values to choose their behaviour.
    /// </summary>
    private int m_startWork;

    private MenuScene m_manager;   // 親のシーン管理
    /// <summary>
    /// Starts at 0 because the field has no initializer. The sort button toggles it between 0 and
    /// 1, and sameType_Sort flips the sign of every comparison when it is 1.
    /// </summary>
    private byte m_sort_flag;//0消費の少ない順,1消費の多い順
    private int m_item_max_num;

    /// <summary>
    /// The item ID the caller passes in as currently set. When it is 0 the remove button is
    /// inactive and greyed, and pressing remove resets it to 0.
    /// </summary>
    private int m_useItemId;

    // アイテム保存データ
    int m_index = 0;
    // メインの段階
    int m_update = 0;

    /// <summary>
    /// Created once in initFunc and refreshed through update(id, num, kind) whenever the selection
    /// changes. main skips the whole frame while isTouchUpEnd reports a nonzero value.
    /// </summary>
    OpItemDetaileObject m_opItemDetaileObj = null;

    delegate void CallMain();
    CallMain m_main = null;

    CallMain m_draw = null;

    /// <summary>
    /// Snapshot of LoaclPoint taken in createUseItemThread before the use request, so the result
    /// message can show the value before and after as "before &gt;&gt; after".
    /// </summary>
    float localpoint;

    /// <summary>
    /// The one active dialog. main forwards input to it only in state 20, but draw draws it
    /// whenever it is non-null.
    /// </summary>
    CautionObject m_caution = null;
    GuideObject m_guideObj = null;

    /// <summary>
    /// Page indicator sprite, loaded in initFunc and drawn by frame_draw next to the page number
    /// text.
    /// </summary>
    private SpriteAnimeObject m_page_anim;

    /// <summary>
    /// Button positions stacked at x 630 in steps of 100. Index 2 is shared by sell-all and remove,
    /// which never draw together: sell-all draws only in START_FADE, remove only in START2, START4
    /// and START5.
    /// </summary>
    public Vector3[] ButtonPos = {
                              new Vector3(630,  80f, 0),
                              new Vector3(630, 180f, 0),
                              new Vector3(630, 280f, 0),
                              new Vector3(630, 380f, 0),
    };

    // アニメオブジェクト
    private SpriteAnimeObject[] m_listAnimObj = new SpriteAnimeObject[]{
                                                                          new SpriteAnimeObject(),
                                                                          new SpriteAnimeObject()
    };

    // アニメオブジェクト
    private SpriteAnimeObject[] m_buttonAnimObj = new SpriteAnimeObject[]{
                                                                            new SpriteAnimeObject(),
                                                                            new SpriteAnimeObject(),
                                                                            new SpriteAnimeObject(),
                                                                            new SpriteAnimeObject(),
                                                                            new SpriteAnimeObject(),
    };

    // ボタン
    private ValteRioTouchButton m_sortbutton     = new ValteRioTouchButton();

    /// <summary>
    /// The sell buttons use m_buttonAnimObj[1] and [2] as their sprites. draw recolours and draws
    /// those same objects directly instead of calling draw on the buttons.
    /// </summary>
    private ValteRioTouchButton m_disposalbutton = new ValteRioTouchButton();
    private ValteRioTouchButton m_alldisposalbutton = new ValteRioTouchButton();
    /// <summary>
    /// Set every frame in state 2, and again on each thumbnail touch, from whether the selected
    /// item is held. draw uses them to show the sell buttons lit or greyed.
    /// </summary>
    private bool m_disposal = true;
    private bool m_alldisposal = true;

    /// <summary>
    /// Remove button. It only does something useful when m_useItemId is nonzero, and it reports "0"
    /// to the caller through UseCall.
    /// </summary>
    private ValteRioTouchButton m_hazusubutton    = new ValteRioTouchButton();

    private ValteRioTouchButton m_returnbutton    = new ValteRioTouchButton();

    /// <summary>
    /// Replaced in initFunc with the cursor animation loaded from kyouka.bytes.
    /// </summary>
    private SpriteAnimeObject m_cord_anim = new SpriteAnimeObject();

    /// <summary>
    /// Filtered view of GlobalDatas.m_userdata.m_items, rebuilt by listUpdate and then sorted.
    /// m_index points into it, and thumbnail i shows entry i.
    /// </summary>
    List<ItemData> m_itemList = new List<ItemData>();

    /// <summary>
    /// Shown as "now／max 頁" in frame_draw. Nothing in this class changes it from 1.
    /// </summary>
    int m_pageNumNow = 1;

    int m_pageNumMax = 1;

    /// <summary>
    /// Rebuilt by pageReset with one cell per entry of m_userdata.m_items, not per filtered entry.
    /// Cells beyond m_itemList.Count are empty, inactive panels.
    /// </summary>
    private List<ThumbnailObject>  m_thumbnailObj      = new List<ThumbnailObject>();

    /// <summary>
    /// Scrolling window. Its callback object runs frame_main for input and frame_draw for drawing
    /// the thumbnails inside it.
    /// </summary>
    private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();

    /// <summary>
    /// In START2_FADE, pageReset and frame_main dim every thumbnail whose ID is not in this array,
    /// whatever its count.
    /// </summary>
    public static int[] QuestItem_id = new int[]{
                                                  80000601,//ジブリアン
                                                  80000602,//ドロシー
                                                  80000603,//ハローブレイヴス
                                                  80000701,//ジブリアン
                                                  80000702,//ドロシー
                                                  80000703,//ハローブレイヴス
                                                  80000801,//さくら
                                                  80000901,//BRC定期券
                                                  80000902,//BR定期券
                                                  80000903,//BRC定期券 + BR定期券
    };

    /// <summary>
    /// Same rule as QuestItem_id, applied in START4_FADE.
    /// </summary>
    public static int[] RaidBossItem_id = new int[]{
                                                      80000601,//ジブリアン
                                                      80000602,//ドロシー
                                                      80000603,//ハローブレイヴス
                                                      80000701,//ジブリアン
                                                      80000702,//ドロシー
                                                      80000703,//ハローブレイヴス
                                                      80000801,//さくら
                                                      80000901,//BRC定期券
                                                      80000902,//BR定期券
                                                      80000903,//BRC定期券 + BR定期券
    };

    /// <summary>
    /// In START5_FADE, listUpdate keeps only items whose ID is in this array.
    /// </summary>
    public static int[] SuperLimitBreakItem_id = new int[]{
                                                            80001132,//超限界突破 ブレイヴス  
                                                            80001133,//超限界突破 ゴッドハーブ(ジブリアン、さくら限定)  
                                                            80001134,//超限界突破 キングヌーベル(ドロシー限定)  
                                                            80001135,//超限界突破 流浪の将（日鼓三傑限定）  
    };

    public static int[] ContinueItem_id = new int[]{
                                                     80001125,//スタミナ回復 タワー用
    };


    /// <summary>
    /// Receives the chosen item's ID as a decimal string, or "0" when the remove button clears the
    /// selection.
    /// </summary>
    public delegate void Callback(string id);
    public Callback m_callId = null;
    /// <summary>
    /// Replaces any callback set before; only one receiver is kept.
    /// </summary>
    public void setCallBack(Callback call)
    {
        m_callId = call;
    }
    /// <summary>
    /// Does nothing when no callback has been set, so modes that pass items back need setCallBack
    /// to be called before the user picks one.
    /// </summary>
    public void UseCall(string id)
    {
        if (m_callId != null)
        {
            m_callId(id);
        }
    }

    /// <summary>
    /// Only stores its arguments; no list, sprite or button is created until init runs. A useItemId
    /// of 0 means there is nothing to remove.
    /// </summary>
    public ItemList(MenuScene scene, START startwork,int useItemId=0)
    {
        m_manager = scene;
        m_startWork = (int)startwork;
        m_useItemId = useItemId;
    }

    // 初期化
    public override void init()
    {
        initFunc();
    }

    /// <summary>
    /// Order matters here. listUpdate fills m_itemList and runs pageReset before the detail panel
    /// exists, so pageReset skips its panel refresh. That is why the panel is created from
    /// m_itemList[0] and updated explicitly further down.
    /// </summary>
    private void initFunc()
    {     
        // Restarts the state machine so main steps through states 0 and 1 before accepting input
        // in state 2.
        m_update = 0;

        listUpdate();

        // 一覧
        {
            {
                // Two layers from page_title.bytes, sequences 0 and 22, both at the origin. draw
                // draws them in index order, so the second layer ends up on top.
                m_listAnimObj[0] = new SpriteAnimeObject();
                m_listAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
                m_listAnimObj[0].ChangeSeq(0);
                m_listAnimObj[0].m_scale = new Vector3(1f, 1f, 1f);
                m_listAnimObj[0].m_pos = new Vector3(0f, 0f, 0f);
                m_listAnimObj[0].Update();
            }
            {
                m_listAnimObj[1] = new SpriteAnimeObject();
                m_listAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
                m_listAnimObj[1].ChangeSeq(22);
                m_listAnimObj[1].m_scale = new Vector3(1f, 1f, 1f);
                m_listAnimObj[1].m_pos = new Vector3(0f, 0f, 0f);
                m_listAnimObj[1].Update();
            }

            // ボタンせいせい
            {
                // ソートアニメオブジェクト
                m_buttonAnimObj[0] = new SpriteAnimeObject();
                // Each button sprite loads its animation file and starts on its idle sequence,
                // placed at the matching ButtonPos entry.
                m_buttonAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
                m_buttonAnimObj[0].ChangeSeq(76);
                m_buttonAnimObj[0].m_scale = new Vector3(1f, 1f, 1f);
                m_buttonAnimObj[0].m_pos = ButtonPos[0];
                m_buttonAnimObj[0].Update();
            }

            {
                // 売却アニメオブジェクト
                m_buttonAnimObj[1] = new SpriteAnimeObject();
                m_buttonAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
                m_buttonAnimObj[1].ChangeSeq(74);
                m_buttonAnimObj[1].m_scale = new Vector3(1f, 1f, 1f);
                m_buttonAnimObj[1].m_pos = ButtonPos[1];
                m_buttonAnimObj[1].Update();
            }
            {
                // 全部売却アニメオブジェクト
                m_buttonAnimObj[2] = new SpriteAnimeObject();
                m_buttonAnimObj[2].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
                m_buttonAnimObj[2].ChangeSeq(78);
                m_buttonAnimObj[2].m_scale = new Vector3(1f, 1f, 1f);
                m_buttonAnimObj[2].m_pos = ButtonPos[2];
                m_buttonAnimObj[2].Update();
            }

            {
                // 戻るアニメオブジェクト
                m_buttonAnimObj[3] = new SpriteAnimeObject();
                m_buttonAnimObj[3].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
                m_buttonAnimObj[3].ChangeSeq(4);
                m_buttonAnimObj[3].m_scale = new Vector3(1f, 1f, 1f);
                m_buttonAnimObj[3].m_pos = ButtonPos[3];
                m_buttonAnimObj[3].Update();
            }

            //外す
            {
                // アニメオブジェクト
                m_buttonAnimObj[4] = new SpriteAnimeObject();
                m_buttonAnimObj[4].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
                m_buttonAnimObj[4].ChangeSeq(94);
                m_buttonAnimObj[4].m_scale = new Vector3(1f, 1f, 1f);
                m_buttonAnimObj[4].m_pos = ButtonPos[2];
                m_buttonAnimObj[4].Update();
            }


            // The sort button gets its own animation object. main replaces it each time the sort
            // order toggles, switching between halo.bytes sequence 76 and halo2.bytes sequence 24.
            SpriteAnimeObject buttonObject = new SpriteAnimeObject();
            buttonObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
            buttonObject.ChangeSeq(76);

            // ボタン設定
            m_sortbutton.Text = "升順\n分類";
            m_sortbutton.Height = 80f;
            m_sortbutton.Width = 80f;
            m_sortbutton.setSpriteAnime(buttonObject, 0f, 0f, false, false);
            // Sequence indices come in pairs, idle n and pressed n+1: 76/77 for sort, 74/75 for
            // sell, 78/79 for sell-all, 94/95 for remove and 4/5 for back.
            m_sortbutton.noTouchIndex = 76;
            m_sortbutton.onTouchIndex = 77;
            m_sortbutton.Pos = ButtonPos[0];
            m_sortbutton.m_touchSe = (int)(GameParameter.se_type.tap_yellow);


            // ボタン設定
            m_disposalbutton.Text = "販賣";
            m_disposalbutton.Height = 80f;
            m_disposalbutton.Width = 80f;
            m_disposalbutton.setSpriteAnime(m_buttonAnimObj[1], 0f, 0f, false, true);//strong_noInit
            m_disposalbutton.noTouchIndex = 74;
            m_disposalbutton.onTouchIndex = 75;
            m_disposalbutton.Pos = ButtonPos[1];
            m_disposalbutton.m_touchSe = (int)(GameParameter.se_type.tap_yellow);

            // ボタン設定
            m_alldisposalbutton.Text = "全部販賣";
            m_alldisposalbutton.Height = 80f;
            m_alldisposalbutton.Width = 80f;
            m_alldisposalbutton.setSpriteAnime(m_buttonAnimObj[2], 0f, 0f, false, true);//strong_noInit
            m_alldisposalbutton.noTouchIndex = 78;
            m_alldisposalbutton.onTouchIndex = 79;
            m_alldisposalbutton.Pos = ButtonPos[2];
            m_alldisposalbutton.m_touchSe = (int)(GameParameter.se_type.tap_yellow);

            //外す
            m_hazusubutton.Text = "移除";
            m_hazusubutton.Height = 80f;
            m_hazusubutton.Width = 80f;
            m_hazusubutton.setSpriteAnime(m_buttonAnimObj[4], 0f, 0f, false, true);
            m_hazusubutton.noTouchIndex = 94;
            m_hazusubutton.onTouchIndex = 95;
            m_hazusubutton.Pos = ButtonPos[2];
            m_hazusubutton.m_touchSe = (int)(GameParameter.se_type.tap_yellow);

            // With no item set, remove starts inactive and dark grey. In modes 2, 4 and 5, draw
            // re-evaluates this every frame.
            if (m_useItemId == 0)
            {
                m_hazusubutton.m_active = false;
                m_buttonAnimObj[4].color = new SpriteAnimetion.Color(64, 64, 64);
            }

            // ボタン設定
            m_returnbutton.Text = "回去";
            m_returnbutton.Height = 80f;
            m_returnbutton.Width = 80f;
            m_returnbutton.setSpriteAnime(m_buttonAnimObj[3], 0f, 0f, false, true);
            m_returnbutton.noTouchIndex = 4;
            m_returnbutton.onTouchIndex = 5;
            m_returnbutton.Pos = ButtonPos[3];
            // The back button uses the tap_black sound; every other button uses tap_yellow.
            m_returnbutton.m_touchSe = (int)(GameParameter.se_type.tap_black);

            //カーソル
            m_cord_anim = new SpriteAnimeObject();
            // Cursor sprite. frame_draw positions it from the frame's HeightMax every frame.
            m_cord_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
            m_cord_anim.ChangeSeq(7);
        }

        // アイテム詳細
        {
            // データがある場合
            if (m_itemList.Count != 0)
            {
                // アイテム詳細オブジェクトを設定
                m_opItemDetaileObj = OpItemDetaileObject.createObject(OpItemDetaileObject.DetaileType.ITEM_LIST, m_itemList[0].id, m_itemList[0], m_startWork == (int)ItemList.START.START_FADE ? 5 : 7, () =>
                {
                    // Runs when the detail panel's action fires. It always reads
                    // m_itemList[m_index], the current selection, not the item the panel was
                    // created with. Every branch opens a caution and moves to state 20, or hands
                    // the ID back and moves to state 99.
                    if (m_startWork == (int)ItemList.START.START_FADE)
                    {
                        // Items with a count of zero or below only get an OK dialog. Its button
                        // sets state 2 and the user goes back to the list.
                        if (m_itemList[m_index].m_num <= 0)
                        {
                            setCautionSingle("沒有持有。", 2);
                            m_update = 20;
                        }
                        else if (m_itemList[m_index].id == 80000101 || m_itemList[m_index].id == 80000102)
                        {
                            // IDs 80000101 and 80000102 are refused when LoaclPoint has already
                            // reached m_maxEN. For example, with m_maxEN 100 and LoaclPoint 100
                            // the item is refused; with LoaclPoint 60 the confirmation is shown.
                            if (GlobalDatas.m_userdata.m_maxEN <= GlobalDatas.m_userdata.LoaclPoint)
                            {
                                setCautionSingle("因為任務ＥＮ是最大値故無法使用。", 2);
                                m_update = 20;
                            }
                            else
                            {
                                // Yes/No confirmation: Yes sets state 21, which starts endSave,
                                // and No sets state 22, which goes back to the list.
                                setCaution("使用後將消失，沒有問題嗎");
                                m_update = 20;
                            }
                        }
                        else
                        {
                            setCaution("使用後將消失，沒有問題嗎");
                            m_update = 20;
                        }
                    }
                    else if (m_startWork == (int)ItemList.START.START2_FADE || m_startWork == (int)ItemList.START.START4_FADE || m_startWork == (int)ItemList.START.START5_FADE)//4はタワー用、5は超限界突破
                    {
                        // In quest, tower and super-limit-break modes, a held item's ID goes
                        // straight to the caller, and state 99 pops this screen on the next frame.
                        if (m_itemList[m_index].m_num <= 0)
                        {
                            setCautionSingle("沒有持有。", 2);
                            m_update = 20;
                        }
                        else
                        {
                            UseCall(m_itemList[m_index].id.ToString());
                            m_update = 99;
                        }
                    }
                    else if (m_startWork == (int)ItemList.START.START3_FADE)
                    {
                        // Trade mode checks the master data's trade_flag first, so an untradable
                        // item is refused even if it is held.
                        if (DataBaseItem.searchIDInfo(m_itemList[m_index].id).trade_flag == 0)
                        {
                            setCautionSingle("交換不可道具。", 2);
                            m_update = 20;
                        }
                        else
                        {
                            if (m_itemList[m_index].m_num <= 0)
                            {
                                setCautionSingle("沒有持有。", 2);
                                m_update = 20;
                            }
                            else
                            {
                                UseCall(m_itemList[m_index].id.ToString());
                                m_update = 99;
                            }
                        }
                    }
                });

                m_opItemDetaileObj.m_pos = new Vector3(50.0f, 90.0f, 0f);

                // Maps the mode to the panel kind. START3_FADE and START5_FADE both fall through
                // to OPERATION. pageReset and frame_main repeat this same mapping.
                byte kind = 0;
                if (m_startWork == (int)ItemList.START.START_FADE)
                {
                    kind = (byte)OpItemDetaileObject.detailType.SELL;
                }
                else if (m_startWork == (int)ItemList.START.START2_FADE)
                {
                    kind = (byte)OpItemDetaileObject.detailType.RAID;
                }
                else if (m_startWork == (int)ItemList.START.START4_FADE)
                {
                    kind = (byte)OpItemDetaileObject.detailType.TOWER;
                }
                else
                {
                    kind = (byte)OpItemDetaileObject.detailType.OPERATION;
                }
                // Refreshes the panel for m_index, which listUpdate has just reset to 0, so the
                // first sorted item is shown.
                m_opItemDetaileObj.update(m_itemList[m_index].id.ToString(), (short)m_itemList[m_index].m_num, kind);
            }
            // データがない場合
            else
            {
                // Empty list: the panel is built from a placeholder item with id 0 and no action
                // callback, then shown with the "-1" ID.
                ItemData itemData = new ItemData();
                itemData.id = 0;
                itemData.m_num = 0;

                // アイテム詳細オブジェクトを設定
                m_opItemDetaileObj = OpItemDetaileObject.createObject(OpItemDetaileObject.DetaileType.ITEM_LIST, 0, itemData, 0, null);

                m_opItemDetaileObj.m_pos = new Vector3(50.0f, 90.0f, 0f);
                m_opItemDetaileObj.update("-1", 0, 0);
            }
        }

        //ガイド
        if (m_startWork == (int)ItemList.START.START_FADE)
        {
            // Each of the five modes assigns a guide text here. main and draw use m_guideObj
            // without a null check.
            m_guideObj = GuideObject.createObject("這是您所擁有的道具清單。售出之後就能換成CAPITAL了。", 550);
        }
        if (m_startWork == (int)ItemList.START.START2_FADE)
        {
            m_guideObj = GuideObject.createObject("請選擇要在任務中使用的道具。", 550);
        }
        if (m_startWork == (int)ItemList.START.START3_FADE)
        {
            m_guideObj = GuideObject.createObject("請選擇1張要交易的道具。。", 550);
        }
        if (m_startWork == (int)ItemList.START.START4_FADE)
        {
            m_guideObj = GuideObject.createObject("請選擇要在任務中使用的道具。", 550);
        }
        if (m_startWork == (int)ItemList.START.START5_FADE)
        {
            m_guideObj = GuideObject.createObject("請選擇超限界突破使用道具。", 550);
        }
        m_guideObj.m_pos.set(0f, 50f, 0f);

        //ページ切りかえ
        m_page_anim = new SpriteAnimeObject();
        // Loaded from the resources path with LoadFromFileResouce rather than from
        // GameResourcesRoot.MENU_PATH like the other sprites.
        m_page_anim.LoadFromFileResouce("FrameWork/Caution/use.bytes");
        m_page_anim.ChangeSeq(6);

        //フレーム
        {
            m_frame.setWindowSize(720f, 270f, 720f, 650f);
            m_frame.m_pos = new ValteRio.Math.Vector3(0f, 210f, 0f);
            // An alpha of 0 hides the frame's own border; only the content drawn by frame_draw is
            // visible.
            m_frame.m_frameColor = new Color(1f, 1f, 1f, 0f);
            m_frame.addObject(new ValteRioCallBackObject(frame_main, frame_draw));
        }      

        // On opening in sell mode, if OverStorage reports too many items a dialog is shown and the
        // state becomes 20. Dismissing it sets state 0, which restarts the normal flow.
        if (m_startWork == (int)ItemList.START.START_FADE)
        {
            overlistcheck(0);
        }
    }

    /// <summary>
    /// Rebuilds the filtered list and resets the selection to the first entry. Entries with m_num
    /// equal to 0 are dropped; any other count, including a negative one, is kept. For example,
    /// counts A 3, B 0, C 1 give the list [A, C] before sorting.
    /// </summary>
    public void listUpdate()
    {
        //並び替え用
        m_index = 0;

        //リスト初期化
        m_itemList.Clear();
        for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count(); i++)
        {
            if (GlobalDatas.m_userdata.m_items[i].m_num != 0)
            {

                if (m_startWork == (int)ItemList.START.START5_FADE){
                    bool con = false;
                    // Linear scan over SuperLimitBreakItem_id. con stays true once any element
                    // matches.
                    for (int j = 0; j < SuperLimitBreakItem_id.Length; j++ ){
                        if (GlobalDatas.m_userdata.m_items[i].id == SuperLimitBreakItem_id[j]){
                            con = true;
                        }
                    }

                    if (con){
                        m_itemList.Add(GlobalDatas.m_userdata.m_items[i]);
                    }
                }
                else{
                    // リストへ追加
                    m_itemList.Add(GlobalDatas.m_userdata.m_items[i]);
                }
            }
        }

        // Sorting also runs pageReset, so the thumbnails always match the new order.
        SortManager();
    }

    /// <summary>
    /// Discards and recreates every thumbnail, resets m_index to 0 and refreshes the detail panel.
    /// </summary>
    public void pageReset()
    {
        //並び替え用
        m_index = 0;

        m_thumbnailObj.Clear();

        //リストの数　＋　パネル
        for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++)
        {
            ThumbnailObject thumbnailObj = null;
            // 追加パネル
            if (m_itemList.Count <= i)
            {
                thumbnailObj = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(0), false, 0);
                // Five columns 110 units apart, starting at x 40. For example, i = 7 gives column
                // 2, row 1, so the cell sits at (260, 110).
                thumbnailObj.m_pos = new Vector3((110 * (i % 5) + 40), (110 * (i / 5)), 0);
                thumbnailObj.m_button.m_touchSe = (int)(GameParameter.se_type.tap_white);
                thumbnailObj.m_button.m_active = false;
                thumbnailObj.setImageSize(100, 100);

                // サムネイル作成
                m_thumbnailObj.Add(thumbnailObj);
            }
            else
            {
                thumbnailObj = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(m_itemList[i].id), false, 0);
                thumbnailObj.m_pos = new Vector3((110 * (i % 5) + 40), (110 * (i / 5)), 0);
                thumbnailObj.m_button.m_touchSe = (int)(GameParameter.se_type.tap_white);
                thumbnailObj.addNumIcon(m_itemList[i].m_num);
                // Dimmed by default and undimmed only when the item is held. The mode blocks below
                // can then override this.
                thumbnailObj.setDim(true);
                if (m_itemList[i].m_num > 0)
                {
                    thumbnailObj.setDim(false);
                }

                // In quest mode this replaces the count rule. Every item is dimmed unless its ID
                // is in QuestItem_id, even if it is held.
                if (m_startWork == (int)ItemList.START.START2_FADE)
                {
                    thumbnailObj.setDim(true);
                    for (int j = 0; j < QuestItem_id.Length; j++)
                    {
                        if (m_itemList[i].id == QuestItem_id[j])
                        {
                            thumbnailObj.setDim(false);
                            break;
                        }
                    }
                }

                if (m_startWork == (int)ItemList.START.START4_FADE)
                {
                    thumbnailObj.setDim(true);
                    for (int j = 0; j < RaidBossItem_id.Length; j++)
                    {
                        if (m_itemList[i].id == RaidBossItem_id[j])
                        {
                            thumbnailObj.setDim(false);
                            break;
                        }
                    }
                }
                // 交換用
                if (m_startWork == (int)ItemList.START.START3_FADE)
                {
                    // Trade mode only adds dimming for untradable items; held tradable items keep
                    // the count-based result.
                    if (DataBaseItem.searchIDInfo(m_itemList[i].id).trade_flag == 0)
                    {
                        thumbnailObj.setDim(true);
                    }
                }
                //サムネイル作成
                thumbnailObj.setImageSize(100, 100);
                m_thumbnailObj.Add(thumbnailObj);
            }
        }

        // 選んだアイテムの更新
        {
            // Shows the item at m_index (0 after the reset) if it exists and is held; otherwise
            // the panel shows the "-1" placeholder.
            if (m_itemList.Count != 0 && m_itemList.Count > m_index && m_itemList[m_index].m_num > 0)
            {
                if (m_opItemDetaileObj != null)
                {
                    byte kind = 0;
                    if (m_startWork == (int)ItemList.START.START_FADE)
                    {
                        kind = (byte)OpItemDetaileObject.detailType.SELL;
                    }
                    else if (m_startWork == (int)ItemList.START.START2_FADE)
                    {
                        kind = (byte)OpItemDetaileObject.detailType.RAID;
                    }
                    else if (m_startWork == (int)ItemList.START.START4_FADE)
                    {
                        kind = (byte)OpItemDetaileObject.detailType.TOWER;
                    }
                    else
                    {
                        kind = (byte)OpItemDetaileObject.detailType.OPERATION;
                    }
                    m_opItemDetaileObj.update(m_itemList[m_index].id.ToString(), (short)m_itemList[m_index].m_num, kind);
                }
            }
            else
            {
                if (m_opItemDetaileObj != null)
                {
                    byte kind = 0;
                    if (m_startWork == (int)ItemList.START.START_FADE)
                    {
                        kind = (byte)OpItemDetaileObject.detailType.SELL;
                    }
                    else if (m_startWork == (int)ItemList.START.START2_FADE)
                    {
                        kind = (byte)OpItemDetaileObject.detailType.RAID;
                    }
                    else if (m_startWork == (int)ItemList.START.START4_FADE)
                    {
                        kind = (byte)OpItemDetaileObject.detailType.TOWER;
                    }
                    else
                    {
                        kind = (byte)OpItemDetaileObject.detailType.OPERATION;
                    }
                    m_opItemDetaileObj.update("-1", 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Called every frame. The guide always runs first, then the state in m_update decides what
    /// else happens. Animation updates at the end are skipped by any early return.
    /// </summary>
    public override void main(ValteRioInput input)
    {
        //ガイド
        m_guideObj.main();

        // 下の情報が動いていたら、抜ける
        if (m_opItemDetaileObj.isTouchUpEnd() != 0)
        {
            return;
        }

        // States 0 and 1 each last one frame before state 2, the interactive state. States 3 and 4
        // handle exit, 20 to 23 handle dialogs and item use, and 99 pops after a callback. State
        // 100 matches no case, so the machine idles while network threads run.
        switch (m_update)
        {
            // はじめ
            case 0:
                {
                    {
                        m_update = 1;
                    }
                }

                break;
            //開始
            case 1:
                {
                    ++m_update;
                }
                break;

            case 2:
                {      
                    //売却するか
                    m_disposal      = false;
                    m_alldisposal   = false;
                    // Recomputed every frame from the current selection, overwriting what
                    // frame_main set. Quest, tower and super-limit-break modes force both flags
                    // off.
                    if (m_itemList != null && m_itemList.Count != 0 && m_itemList[m_index].m_num>0)
                    {
                        m_disposal = true;
                        m_alldisposal = true;

                        if (m_startWork == (int)ItemList.START.START2_FADE || m_startWork == (int)ItemList.START.START4_FADE || m_startWork == (int)ItemList.START.START5_FADE)
                        {
                            m_disposal = false;
                            m_alldisposal = false;
                        }
                    }

                        // The frame runs first so a thumbnail touched this frame updates m_index
                        // before the buttons below read it.
                        m_frame.main(input);

                        // Toggles the order, swaps the button sprite to match, then re-sorts.
                        // SortManager rebuilds the thumbnails and resets the selection to the
                        // first item. The return skips the remaining button checks for this frame.
                        if (m_sortbutton.isTouchUp(input))//ソートボタン
                        {
                            if (m_sort_flag == (byte)0)
                            {
                                m_sort_flag = (byte)1;
                                // ボタンせいせい
                                {
                                    // アニメオブジェクト
                                    SpriteAnimeObject buttonObject = new SpriteAnimeObject();
                                    buttonObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
                                    buttonObject.ChangeSeq(24);

                                    // ボタン設定
                                    m_sortbutton.setSpriteAnime(buttonObject, 0f, 0f, false, false);
                                    m_sortbutton.noTouchIndex = 24;
                                    m_sortbutton.onTouchIndex = 25;
                                    m_sortbutton.m_object.Update();
                                }
                                SortManager();
                            }
                            else
                            {
                                m_sort_flag = (byte)0;
                                // ボタンせいせい
                                {
                                    // アニメオブジェクト
                                    SpriteAnimeObject buttonObject = new SpriteAnimeObject();
                                    buttonObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
                                    buttonObject.ChangeSeq(76);

                                    // ボタン設定
                                    m_sortbutton.setSpriteAnime(buttonObject, 0f, 0f, false, false);
                                    m_sortbutton.noTouchIndex = 76;
                                    m_sortbutton.onTouchIndex = 77;
                                    m_sortbutton.m_object.Update();
                                }
                                SortManager();
                            }

                            return;
                        }

                        //売却
                        if (m_disposal)
                        {
                            // Each break below leaves only the switch, so the animations still
                            // update. Only sell mode with a non-empty list gets past these checks.
                            if (m_disposalbutton.isTouchUp(input))
                            {
                                if (m_itemList.Count == 0)
                                {
                                    break;
                                }

                                if (m_startWork == (int)ItemList.START.START2_FADE)
                                {
                                    break;
                                }

                                if (m_startWork == (int)ItemList.START.START3_FADE)
                                {
                                    break;
                                }

                                if (m_startWork == (int)ItemList.START.START4_FADE)
                                {
                                    break;
                                }
                                if (m_startWork == (int)ItemList.START.START5_FADE)
                                {
                                    break;
                                }
                                // Opens a sell window for the selected item as a new sub-scene,
                                // passing 0 as its last argument. Every callback branch ends in
                                // listUpdate, which rebuilds the list and puts the selection back
                                // on the first entry.
                                DisposalWindow callWindow = new DisposalWindow(m_manager, DisposalWindow.TYPE.ITEM, m_itemList[m_index], 0);

                                callWindow.setCallBack(delegate(short index)
                                {
                                    if (index == -1)
                                    {
                                        listUpdate();
                                    }
                                    else if (m_itemList[m_index].m_num < 0)
                                    {
                                        --m_index;
                                        if (m_index < 0)
                                        {
                                            m_index = 0;
                                        }
                                        listUpdate();
                                    }
                                    else
                                    {
                                        listUpdate();
                                    }
                                });

                                m_manager.addSubScene(new MenuScene.MenuSubScene[] { callWindow });

                                return;
                            }
                        }

                        //売却
                        if (m_alldisposal)
                        {
                            if (m_alldisposalbutton.isTouchUp(input))
                            {
                                if (m_itemList.Count == 0)
                                {
                                    break;
                                }

                                if (m_startWork == (int)ItemList.START.START2_FADE)
                                {
                                    break;
                                }

                                if (m_startWork == (int)ItemList.START.START3_FADE)
                                {
                                    break;
                                }

                                if (m_startWork == (int)ItemList.START.START4_FADE)
                                {
                                    break;
                                }
                                if (m_startWork == (int)ItemList.START.START5_FADE)
                                {
                                    break;
                                }
                                // Sell-all passes -1 as the last argument. Its callback refreshes
                                // the list only when it reports -1.
                                DisposalWindow callWindow = new DisposalWindow(m_manager, DisposalWindow.TYPE.ITEM, m_itemList[m_index], -1);

                                callWindow.setCallBack(delegate(short index)
                                {
                                    if (index == -1)
                                    {
                                        listUpdate();
                                    }
                                });

                                m_manager.addSubScene(new MenuScene.MenuSubScene[] { callWindow });

                                return;
                            }
                        }

                        //外す
                        if (m_hazusubutton.isTouchUp(input))
                        {
                            // Tells the caller the item slot is cleared, zeroes m_useItemId so
                            // draw greys the button, and starts the exit states.
                            UseCall("0");
                            m_useItemId = 0;
                            m_update = 3;
                            return;
                        }


                        //抜ける
                        if (m_returnbutton.isTouchUp(input)||input.isBackKey())
                        {
                            m_update = 3;
                            return;
                        }
                        
                        // アイテムの詳細
                        if (m_opItemDetaileObj != null)
                        {
                            // The detail panel gets input last; its action can fire the callback
                            // set up in initFunc.
                            m_opItemDetaileObj.exec(input);
                        }

                    break;
                }
            case 3:
                {
                    //後処理
                    m_update = 4;
                    // In sell mode, storage overflow is checked again on exit. If a dialog appears
                    // the state becomes 20, and dismissing it sets state 4. Otherwise the state
                    // stays 4 and the screen pops next frame.
                    if (m_startWork == (int)ItemList.START.START_FADE)
                    {
                        overlistcheck(4);
                    }
                }
                break;
            //抜ける
            case 4:
                {
                    //後処理
                    m_manager.popScene(1);
                }
                break;
            // While a dialog is open only it receives input; its buttons write the next state into
            // m_update.
            case 20:
                {
                    if (m_caution != null)
                    {
                        m_caution.main(input);
                    }
                }
                break;
            case 21:
                {
                    // State 100 is set before the network chain starts, so main does nothing until
                    // a success or error callback sets 20, 23 or 2.
                    m_update = 100;
                    endSave();
                }
                break;
            case 22:
                {
                    m_update = 2;
                }
                break;
            // Runs after a use succeeds: it logs the current item ID with the current time, saves
            // the log, and rebuilds the list and thumbnails from the updated user data before
            // returning to state 2.
            case 23:
                {
                    LogManager.setLog(LogManager.TYPE.ITEM, m_itemList[m_index].id, 0, (int)LogManager.ITEM_LOG.OPERATION, GameParameter.getTimeNow_string()); 

                    LogManager.save_file(LogManager.TYPE.ITEM);

                    listUpdate();
                    pageReset();

                    m_update = 2;
                }
                break;
            case 99:
                //リターン
                m_manager.popScene(1);
                break;
   
        }

        // アニメオブジェクト
		foreach (SpriteAnimeObject anim in m_listAnimObj)
        {
			if (anim != null)
            {
                anim.Update();
			}
		}

        
        // Advances every button animation each frame, including ones drawn only in some modes, so
        // their sequences stay in step.
        foreach (SpriteAnimeObject anim in m_buttonAnimObj)
        {
            if (anim != null)
            {
                anim.Update();
            }
        }
    }

    // タッチできない場合はこっちから
    public override void fiexdMain()
    {
    }

    /// <summary>
    /// Draws back to front: background, titles, guide, held CAPITAL, the frame with its thumbnails,
    /// buttons, detail panel, and the dialog last so it sits on top.
    /// </summary>
    public override void draw()
    {
        // 背景表示
        ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_list.png",
            0f, 0f, 720, 480, 10f, Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f,
            0f, 0f, 1f, 1f);

        m_listAnimObj[0].Draw();
        m_listAnimObj[1].Draw();

        m_guideObj.draw();

        // Each text is drawn twice, first in black offset by 2 units as a shadow, then in white.
        ValteRio2DManager.drawText("持有CAPITAL：", 400 + 2, 480 - 454, 0.0f, new Color(0f, 0f, 0f, 1f), 12, 12, TextAnchor.MiddleLeft);
        ValteRio2DManager.drawText("持有CAPITAL：", 400, 480 - 456, 0.0f, new Color(1f, 1f, 1f, 1f), 12, 12, TextAnchor.MiddleLeft);
        ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 720 - 18, 480 - 454, 0.0f, new Color(0f, 0f, 0f, 1f), 12, 12, TextAnchor.MiddleRight);
        ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 720 - 20, 480 - 456, 0.0f, new Color(1f, 1f, 1f, 1f), 12, 12, TextAnchor.MiddleRight);

        m_frame.draw();

        //ソートボタン
        if (m_startWork == (int)ItemList.START.START_FADE)
        {
            // The sort button is drawn only in sell mode; in other modes it is hidden but its
            // touch is still checked in main.
            m_sortbutton.draw();
        }

        
        // 売却ボタン
        if (m_startWork == (int)ItemList.START.START_FADE)
        {
            // The sell buttons draw their animation objects directly, with white for enabled and
            // dark grey (64) for disabled, only in sell mode.
            if (m_disposal)
            {
                m_buttonAnimObj[1].color = new SpriteAnimetion.Color(255, 255, 255);
                m_buttonAnimObj[1].Draw();
            }
            if (!m_disposal)
            {
                m_buttonAnimObj[1].color = new SpriteAnimetion.Color(64, 64, 64);
                m_buttonAnimObj[1].Draw();
            }
        }
        // 全部売るボタン
        if (m_startWork == (int)ItemList.START.START_FADE)
        {
            if (m_alldisposal)
            {
                m_buttonAnimObj[2].color = new SpriteAnimetion.Color(255, 255, 255);
                m_buttonAnimObj[2].Draw();
            }
            if (!m_alldisposal)
            {
                m_buttonAnimObj[2].color = new SpriteAnimetion.Color(64, 64, 64);
                m_buttonAnimObj[2].Draw();
            }
        }


        //外す
        if (m_startWork == (int)ItemList.START.START2_FADE
            || m_startWork == (int)ItemList.START.START4_FADE
            || m_startWork == (int)ItemList.START.START5_FADE)
        {
            // The remove button's active state and colour are recomputed every frame from
            // m_useItemId, so clearing it in main greys the button on the next draw.
            if (m_useItemId == 0)
            {
                //外すボタン
                m_hazusubutton.m_active = false;
                m_buttonAnimObj[4].color = new SpriteAnimetion.Color(64, 64, 64);
            }
            else
            {
                //外すボタン
                m_hazusubutton.m_active = true;
                m_buttonAnimObj[4].color = new SpriteAnimetion.Color(255, 255, 255);
            }
            m_buttonAnimObj[4].Draw();
        }
        //戻るボタン
        m_buttonAnimObj[3].Draw();


        // アイテム詳細描画
        if (m_opItemDetaileObj != null)
        {
            m_opItemDetaileObj.draw(true);
        }

        //注意書
        if (m_caution != null)
        {
            m_caution.draw();
        }
    }

    public override void restart()
    {
    }

    public override void exit()
    {
    }

    //ＥＮＣチェック
    public override bool isDrawEN()
    {
        return false;
    }

    //ガイドチェック
    public override bool isDrawGuide()
    {
        return false;
    }

    // メインで計算されるフレーム
    private int frame_main(ValteRioInput input)
    {
        // Handles touches on the thumbnails inside the frame. The first touched thumbnail becomes
        // the selection, refreshing the detail panel, the sell flags and that thumbnail's dimming;
        // the loop stops there. It always returns 0.
        for (int i = 0; i < m_thumbnailObj.Count; i++)
        {
            if (m_thumbnailObj[i].isTouchUp(input))
            {
                m_index = i;

                {
                    // アイテム詳細
                    byte kind = 0;
                    if (m_startWork == (int)ItemList.START.START_FADE)
                    {
                        kind = (byte)OpItemDetaileObject.detailType.SELL;//売却モード
                    }
                    else if (m_startWork == (int)ItemList.START.START2_FADE)
                    {
                        kind = (byte)OpItemDetaileObject.detailType.RAID;//交戦記録
                    }
                    else if (m_startWork == (int)ItemList.START.START4_FADE)
                    {
                        kind = (byte)OpItemDetaileObject.detailType.TOWER;//タワー
                    }
                    else
                    {
                        kind = (byte)OpItemDetaileObject.detailType.OPERATION;//作戦指示書モード
                    }
                    m_opItemDetaileObj.update(m_itemList[m_index].id.ToString(), (short)m_itemList[m_index].m_num, kind);
                    //売却ボタン
                    m_disposal = false;
                    m_alldisposal = false;
                    
                    // Applies the same dimming rules as pageReset, but only to the touched
                    // thumbnail.
                    m_thumbnailObj[i].setDim(true);

                    if (m_itemList[m_index].m_num > 0)
                    {
                        m_disposal = true;
                        m_alldisposal = true;
                        m_thumbnailObj[i].setDim(false);
                    }

                    if (m_startWork == (int)ItemList.START.START2_FADE)
                    {
                        m_thumbnailObj[i].setDim(true);
                        for (int j = 0; j < QuestItem_id.Length; j++)
                        {
                            if (m_itemList[i].id == QuestItem_id[j])
                            {
                                m_thumbnailObj[i].setDim(false);
                                break;
                            }
                        }
                    }

                    // 交換用
                    if (m_startWork == (int)ItemList.START.START3_FADE)
                    {
                        if (DataBaseItem.searchIDInfo(m_itemList[m_index].id).trade_flag == 0)
                        {
                            m_thumbnailObj[i].setDim(true);
                            // This break leaves the thumbnail loop straight away, skipping the
                            // rest of the block; the modes are exclusive, so nothing else would
                            // have applied.
                            break;
                        }
                    }

                    if (m_startWork == (int)ItemList.START.START4_FADE)
                    {
                        m_thumbnailObj[i].setDim(true);
                        for (int j = 0; j < RaidBossItem_id.Length; j++)
                        {
                            if (m_itemList[i].id == RaidBossItem_id[j])
                            {
                                m_thumbnailObj[i].setDim(false);
                                break;
                            }
                        }
                    }

                    break;
                }

            }
        }

        return 0;
    }

    // 描画で計算されるフレーム
    private void frame_draw(ValteRio.Math.Vector3 scroll)
    {
        // Draws every thumbnail and its count icon, then the total count against capacity, the
        // cursor and the page indicator, all placed relative to the frame height.
        for (int i = 0; i < m_thumbnailObj.Count; i++)
        {
            m_thumbnailObj[i].draw();

            m_thumbnailObj[i].drawIcon();
        }
        // Total of held counts over the filtered list. Capacity is the number of item entries
        // times 99 plus 900: for example, 10 entries give 10 * 99 + 900 = 1890, and the text turns
        // red once the total reaches it.
        int total = 0;
        for (int i = 0; i < m_itemList.Count; i++)
        {
            total += m_itemList[i].m_num;
        }
        ValteRio2DManager.drawText(total.ToString()+"／"+(GlobalDatas.m_userdata.m_items.Count*99+900).ToString(), 270 + 2, m_frame.HeightMax - 100.0f + 21, 0.0f, new Color(0f, 0f, 0f, 1f), 12, 12, TextAnchor.MiddleLeft);
        ValteRio2DManager.drawText(total.ToString() + "／" + (GlobalDatas.m_userdata.m_items.Count * 99 + 900).ToString(), 270, m_frame.HeightMax - 100.0f + 19, 0.0f, (total >= (GlobalDatas.m_userdata.m_items.Count * 99 + 900) )?new Color(1f, 0f, 0f, 1f):new Color(1f, 1f, 1f, 1f), 12, 12, TextAnchor.MiddleLeft);

        m_cord_anim.m_pos.Set(240f, m_frame.HeightMax - 100f, 0);
        m_cord_anim.Update();
        m_cord_anim.Draw();

        // The page sprite and its text use z -1; the cursor and count text use 0.
        m_page_anim.m_pos.Set(155f, m_frame.HeightMax - 75f+25f, -1);
        m_page_anim.Update();
        m_page_anim.Draw();

        ValteRio2DManager.drawText(m_pageNumNow + "／" + m_pageNumMax + " 頁", 155 + 156, m_frame.HeightMax - 75.0f + 25f + 16, -1, new Color(1f, 1f, 1f, 1f), 10, 10, TextAnchor.MiddleCenter);
    }




    /// <summary>
    /// ソート
    /// </summary>
    public void SortManager()
    {
        // Sorting reorders m_itemList, and thumbnails are matched to it by index, so they must be
        // rebuilt after every sort.
        sameType_Sort();

        pageReset();
    }

    /// <summary>
    /// ID別
    /// </summary>
    public void sameType_Sort()
    {
        // First pass orders by ID alone, ascending when m_sort_flag is 0 and descending when it is
        // 1.
        m_itemList.Sort(delegate(ItemData x, ItemData y)
        {
            ItemData card1 = (ItemData)x;
            ItemData card2 = (ItemData)y;

            if (card1.id < card2.id)
            {
                return (m_sort_flag == (byte)0) ? -1 : 1;
            }
            else if (card1.id > card2.id)
            {
                return (m_sort_flag == (byte)0) ? 1 : -1;
            }


            return 0;
        });

        //所持数順
        m_itemList.Sort(delegate(ItemData x, ItemData y)
        {
            // Orders by held count, with ID as the tie-breaker, in the direction m_sort_flag sets.
            // For example, with (id 5, num 2), (id 3, num 2) and (id 9, num 1), flag 0 gives 9, 3,
            // 5 and flag 1 gives 5, 3, 9.
            ItemData card1 = (ItemData)x;
            ItemData card2 = (ItemData)y;

            if (card1.m_num < card2.m_num)
            {
                return (m_sort_flag == (byte)0) ? -1 : 1;
            }
            else if (card1.m_num > card2.m_num)
            {
                return (m_sort_flag == (byte)0) ? 1 : -1;
            }

            if (card1.m_num == card2.m_num)
            {
                if (card1.id < card2.id)
                {
                    return (m_sort_flag == (byte)0) ? -1 : 1;
                }
                else if (card1.id > card2.id)
                {
                    return (m_sort_flag == (byte)0) ? 1 : -1;
                }
            }


            return 0;
        });
    }
    /// <summary>
    /// Yes moves to state 21, which runs endSave; No moves to state 22, which goes back to the
    /// list. update is called at once so the dialog is laid out before it is first drawn.
    /// </summary>
    public void setCaution(string message)
    {
        m_caution = CautionObject.createYesNoObject(
        message,
        () =>
        {
            {
                m_update = 21;
            }
        },
        () =>
        {
            m_update = 22;
        });

        m_caution.update();
    }
    /// <summary>
    /// Rich-text OK dialog; pressing it sets m_update to mode. The post-use result message uses
    /// this one with mode 23.
    /// </summary>
    public void setCautionSingle(ValteRioFontSystem.ValteRioStringData[] message, int mode)
    {
        m_caution = CautionObject.createCheckBoxObject(() =>
        {
            {
                m_update = mode;
            }
        }, message);
    }
    /// <summary>
    /// Plain-text OK dialog with an "OK" button; pressing it sets m_update to mode.
    /// </summary>
    public void setCautionSingle(string message, int mode)
    {
        m_caution = CautionObject.createCheckBoxObject(message, "OK", () =>
        {
            {
                m_update = mode;
            }
        });
    }
    /// <summary>
    /// If OverStorage reports overflow, shows its list message and moves to state 20. Dismissing it
    /// sets next_mode and clears m_caution. Without overflow, neither the state nor the dialog
    /// changes.
    /// </summary>
    public void overlistcheck(int next_mode)
    {
        if (OverStorage.isItem())
        {
            m_caution = CautionObject.createCheckBoxObject(() =>
            {
                m_update = next_mode;
                m_caution = null;
            }
                , OverStorage.comment_over_list);

            m_update = 20;
        }
    }
    private void endSave()
    {
        // When the dummy flag is set, no request is sent; the screen goes straight to the result
        // dialog, and its OK leads to state 23.
        if (NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST)
        {
            setCautionSingle("道具已使用。", 23);
            m_update = 20;
        }
        else
        {
            // Queues the connection threads in this order: ticket, time, item, master item, item
            // use, user info. The item-use success queues a storage load, whose success queues a
            // save-data load, so the chain grows as each step succeeds.
            m_manager.connectStart(new NetworkThreadObject[]{
                LocalSaveData.createGetTicketThread(m_manager,
                                                    NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
                NetworkThread.createTimeThread(m_manager,
                                                    NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
                createLoadItemThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
                createLoadMasterItemThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
                createUseItemThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
                NetworkThread.createLoadUserInfoThread(m_manager,
                                                  NetworkSetting.IS_DUMMY_CONNECT_QUEST)
            });
        }
    }
    /// <summary>
    /// Requests the current state of the selected item only. The response entries are passed with
    /// the local copies, by ref, to ItemData.comparing.
    /// </summary>
    private NetworkThreadObject createLoadItemThread(bool dummy = true)
    {
        List<string> ids = new List<string>();
        // The ID is read when the thread is created, so the request uses the item that was
        // selected when endSave ran.
        ids.Add(m_itemList[m_index].id.ToString());

        return new NetworkThreadObject(
        () =>
        {
            return new load_item_list_Q
            {
                user_id = (int)GlobalDatas.m_userdata.m_userID,
                num = (short)ids.Count,
                user_item_ids = ids.ToArray()
            };
        },
        m_manager.createSuccessCall(
        (r) =>
        {
            if (r == null)
            {
                return;
            }

            var prot = (load_item_list_R)r;
            for (int i = 0; i < prot.num; i++)
            {
                ItemData Idata = ItemData.createObject(prot.item_array[i]);
                ItemData Ldata = GlobalDatas.m_userdata.searchItemIDItemSaveData(Idata.id);
                if (!ItemData.comparing(ref Ldata, ref Idata))
                {
                }
            }
        }),
        m_manager.createErrorCall(
        () =>
        {
            // On failure the screen returns to the interactive state.
            m_update = 2;
        })
        ,
        dummy
        );
    }
    /// <summary>
    /// Requests master data for the selected item ID only and passes each returned entry, with the
    /// local entry found by the same ID, to ItemInfo.comp.
    /// </summary>
    private NetworkThreadObject createLoadMasterItemThread(bool dummy = true)
    {
        List<int> ids = new List<int>();
        ids.Add(m_itemList[m_index].id);

        return new NetworkThreadObject(
        () =>
        {
            return new get_master_item_Q
            {
                num = (short)ids.Count,
                id_array = ids.ToArray()
            };
        },
        m_manager.createSuccessCall(
        (r) =>
        {
            if (r == null)
            {
                return;
            }

            var prot = (get_master_item_R)r;
            for (int i = 0; i < prot.num; i++)
            {
                DataBaseItem.ItemInfo Idata = DataBaseItem.ItemInfo.createObject(prot.item_master[i]);
                DataBaseItem.ItemInfo Ldata = DataBaseItem.searchIDInfo(Idata.ID);
                if (!DataBaseItem.ItemInfo.comp(Ldata, Idata))
                {
                }
            }
        }),
        m_manager.createErrorCall(
        () =>
        {
            m_update = 2;
        })
        ,
        dummy
        );
    }
    private NetworkThreadObject createUseItemThread(bool dummy = true)
    {
        // Only for IDs 80000101 and 80000102, the current LoaclPoint is saved before the request
        // so the result dialog can show the old and new values.
        if (m_itemList[m_index].id == 80000101 || m_itemList[m_index].id == 80000102)
        {
            localpoint = GlobalDatas.m_userdata.LoaclPoint;
        }

        return new NetworkThreadObject(
        () =>
        {
            // The request is built when the thread runs. It uses the ticket fetched by the ticket
            // thread queued ahead of it in endSave and the current action EN.
            return new use_item_one_Q
            {
                user_id = LocalSaveData.getUserID(),
                ticket_id = LocalSaveData.getTicketID(),
                now_en = GlobalDatas.m_userdata.UpdateActionEn,
                item_id = m_itemList[m_index].id
            };
        },
        m_manager.createSuccessCall(
        (r) =>
        {
            if (r == null)
            {
                return;
            }

            var prot = (use_item_one_R)r;

            // A successful use queues the storage load next; the response body is not read here.
            m_manager.addConnectObject(new NetworkThreadObject[]
            {
                createLoadStorage(dummy)
            });
        }),
        m_manager.createErrorCall(
        () =>
        {
            // On failure the ticket is deleted before returning to state 2.
            LocalSaveData.deleteTicketID();
            m_update = 2;
        })
        ,
        dummy
        );
    }
    /// <summary>
    /// Copies the four storage capacities from the response into the user data, then queues the
    /// save-data load. The result dialog compares against these values.
    /// </summary>
    private NetworkThreadObject createLoadStorage(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new get_storage_info_Q
                {
                    user_id = LocalSaveData.getUserID()
                };
            },
        m_manager.createSuccessCall(
        (r) =>
        {
            try
            {
                if (r == null)
                {
                    return;
                }

                var prot = (get_storage_info_R)r;
                GlobalDatas.m_userdata.m_unit_storage = prot.unit_storage;
                GlobalDatas.m_userdata.m_ship_storage = prot.ship_storage;
                GlobalDatas.m_userdata.m_char_storage = prot.character_storage;
                GlobalDatas.m_userdata.m_op_storage = prot.option_part_storage;

                m_manager.addConnectObject(new NetworkThreadObject[]
                {
                    createLoadSaveDataThread(dummy)
                });
            }
            catch (System.Exception)
            {
            }
        }),
        m_manager.createErrorCall(
        () =>
        {
            m_update = 2;
        })
        ,
        dummy
        );
    }
    /// <summary>
    /// Rebuilds the user data from the first save-data entry and always deletes the ticket
    /// afterwards, even if that step throws. It then builds the result message for the item pair
    /// matched and shows it with state 23 on OK.
    /// </summary>
    private NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new load_save_data_Q
                {
                    user_id = LocalSaveData.getUserID()
                };
            },
        m_manager.createSuccessCall(
        (r) =>
        {
            try
            {
                if (r == null)
                {
                    return;
                }

                var prot = (load_save_data_R)r;
                GlobalDatas.m_userdata.createDataToServer(prot.save_data[0]);
            }
            catch (System.Exception)
            {
            }

            LocalSaveData.deleteTicketID();
            ValteRioFontSystem.ValteRioStringData[] aftermessage = null;
            // EN items show the EN saved before use against the EN now, both out of m_maxEN.
            if (m_itemList[m_index].id == 80000101 || m_itemList[m_index].id == 80000102)
            {
                aftermessage = new ValteRioFontSystem.ValteRioStringData[]{
                    GameParameter.T("EN回復已使用。\n", 1f, Color.black),
                    GameParameter.T("\n" + ((int)localpoint) + "/ " + GlobalDatas.m_userdata.m_maxEN + " >> ", 1f, Color.black),
                    GameParameter.T(((int)GlobalDatas.m_userdata.LoaclPoint) + "/ " + GlobalDatas.m_userdata.m_maxEN + "\n", 1f, Color.blue)
                };
            }
            else if (m_itemList[m_index].id == 80000201 || m_itemList[m_index].id == 80000202)
            {
                // Expansion items derive the old capacity by subtracting the amount the item adds.
                // For example, 80000201 adds 5, so a unit storage of 105 shows "100 >> 105"; its
                // pair adds 2.
                int num = m_itemList[m_index].id == 80000201 ? 5 : 2;
                aftermessage = new ValteRioFontSystem.ValteRioStringData[]{
                    GameParameter.T("MS清單數量已經進行擴張。\n", 1f, Color.black),
                    GameParameter.T("\n" + (GlobalDatas.m_userdata.m_unit_storage - num) + " >> ", 1f, Color.black),
                    GameParameter.T( GlobalDatas.m_userdata.m_unit_storage.ToString(), 1f, Color.blue)
                };
            }
            else if (m_itemList[m_index].id == 80000301 || m_itemList[m_index].id == 80000302)
            {
                int num = m_itemList[m_index].id == 80000301 ? 5 : 2;
                aftermessage = new ValteRioFontSystem.ValteRioStringData[]{
                    GameParameter.T("角色清單數量已經進行擴張。\n", 1f, Color.black),
                    GameParameter.T("\n" + (GlobalDatas.m_userdata.m_char_storage - num) + " >> ", 1f, Color.black),
                    GameParameter.T(GlobalDatas.m_userdata.m_char_storage.ToString(), 1f, Color.blue)
                };
            }
            else if (m_itemList[m_index].id == 80000401 || m_itemList[m_index].id == 80000402)
            {
                int num = m_itemList[m_index].id == 80000401 ? 2 : 1;
                aftermessage = new ValteRioFontSystem.ValteRioStringData[]{
                    GameParameter.T("戰艦清單數量已經進行擴張。\n", 1f, Color.black),
                    GameParameter.T("\n" + (GlobalDatas.m_userdata.m_ship_storage - num) + " >> ", 1f, Color.black),
                    GameParameter.T(GlobalDatas.m_userdata.m_ship_storage.ToString(), 1f, Color.blue)
                };
            }
            else if (m_itemList[m_index].id == 80000501 || m_itemList[m_index].id == 80000502)
            {
                int num = m_itemList[m_index].id == 80000501 ? 5 : 2;
                aftermessage = new ValteRioFontSystem.ValteRioStringData[]{
                    GameParameter.T("可選配件清單數量已經進行擴張。\n", 1f, Color.black),
                    GameParameter.T("\n" + (GlobalDatas.m_userdata.m_op_storage - num) + " >> ", 1f, Color.black),
                    GameParameter.T( GlobalDatas.m_userdata.m_op_storage.ToString(), 1f, Color.blue)
                };
            }
            // The OK button sets state 23, which logs the use and refreshes the list.
            setCautionSingle(aftermessage, 23);
            m_update = 20;
        }),
        m_manager.createErrorCall(
        () =>
        {
            m_update = 2;
        })
        ,
        dummy
        );
    }
}
