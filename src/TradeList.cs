/*
 * Shows the friend list in pages of up to 20 rows so the player can pick a trade partner, then
 * opens a TradeSelect sub-scene for the chosen friend. The list is loaded by a chain of three
 * network requests, or filled with dummy data. Each frame, main ignores input while m_connect is
 * set. Otherwise touchSlideFonc or sideSlideFunc take over during horizontal page slides, and the
 * step machine in mainFunc runs the rest, keyed by bvy. draw renders the background, counters and
 * page buttons, then the list frame, whose callbacks listMain and listDraw handle the rows.
 * pageReset rebuilds the visible rows from m_friendInfoList whenever the data, page or start index
 * changes.
 */
using System.Collections.Generic;
using System.Linq;
using ValteRio;
using ValteRio.Math;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Vector4 = ValteRio.Math.Vector4;
using Color = UnityEngine.Color;
internal class TradeList : MenuScene.MenuSubScene
{
    /// <summary>
    /// Rows per page; also reused as the step number of mainFunc's second removal-animation stage
    /// (case ListViweMax).
    /// </summary>
    private const int ListViweMax = 20;
    private MenuScene m_manager;
    /// <summary>
    /// Full friend list from the server or dummy data; each page is a window into it starting at
    /// m_listStartNum.
    /// </summary>
    private List<FriendInfo> m_friendInfoList = new List<FriendInfo>();
    /// <summary>
    /// Row objects for the current page only, rebuilt by pageReset; entry i shows friend i +
    /// m_listStartNum.
    /// </summary>
    private List<FriendListBaseObject> m_list = new List<FriendListBaseObject>();
    private int m_pageNumNow = 1;
    private int m_pageNumMax = 1;
    /// <summary>
    /// Only 0 is stored here; touchSlideFonc handles drags only while it holds 1.
    /// </summary>
    private byte m_movemode = 0;
    private Vector2 m_savepos = new Vector2(0, 0);
    private Vector2 m_keepInputPos = new Vector2(0, 0);
    private bool m_sideSlideFlag = false;
    private int m_sideSlideMode = 0;
    private float m_sideStartPosX = 0;
    /// <summary>
    /// Index into m_friendInfoList of the page's first row: 0, 20, 40 and so on, changed by 20 in
    /// nextPage and prevPage.
    /// </summary>
    private int m_listStartNum = 0;
    /// <summary>
    /// Start index of the page being left, read by deleteTextrue while a slide swaps pages.
    /// </summary>
    private int m_listStartNumPrev = 0;
    /// <summary>
    /// Selected friend; listMain stores an index into m_friendInfoList while pageReset and the
    /// removal step store a row index, so readers take it modulo ListViweMax, e.g. 45 on the page
    /// starting at 40 gives row 5.
    /// </summary>
    private int m_listSelectNoNow = 0;
    /// <summary>
    /// While true, main returns at once; set by startAccess and cleared by the last step of the
    /// network chain or by the dummy path.
    /// </summary>
    private bool m_connect = false;
    /// <summary>
    /// Whether the friend-info response returns to page 1; startAccess stores its argument here so
    /// it reaches pageReset after the asynchronous load.
    /// </summary>
    private bool m_pageResetOnLoad = true;

    private delegate void CallMain();
    /// <summary>
    /// Per-frame step run by main; initFunc first stores a lambda that only swaps in mainFunc, so
    /// mainFunc starts on the second frame.
    /// </summary>
    private CallMain m_main = null;
    private CallMain m_draw = null;
    protected ValteRioInput m_input = null;
    private ValteRioWindowFrame m_listFrame = new ValteRioWindowFrame();
    private bool m_pageDrawFlag = false;
    private bool m_prevpageFlag = false;
    private bool m_nextpageFlag = false;
    private SpriteAnimeObject m_page_anim = null;
    private GuideObject m_guideObj = null;

    private ValteRioTouchButton m_topbutton = new ValteRioTouchButton();
    private ValteRioTouchButton m_returnbutton = new ValteRioTouchButton();
    private SpriteAnimeObject m_page_00 = new SpriteAnimeObject();
    private SpriteAnimeObject m_page_01 = new SpriteAnimeObject();
    private ValteRioTouchButton m_prevpagebutton = new ValteRioTouchButton();
    private ValteRioTouchButton m_nextpagebutton = new ValteRioTouchButton();

    private List<int> m_friend_id_list = new List<int>();

    /// <summary>
    /// Positions of the top (trade) button and the return button, in that order.
    /// </summary>
    public Vector3[] ButtonPos = new Vector3[]
    {
        new Vector3(630,80 , 0),
        new Vector3(630,380 , 0),
    };
    /// <summary>
    /// Runs the row animations of mainFunc's removal steps; its objects write into m_basePos and
    /// m_subPos.
    /// </summary>
    ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();
    TransObject m_basePos = new TransObject();
    /// <summary>
    /// Holds 21 entries, one per row plus one, so index ListViweMax fits the extra row that case 10
    /// appends.
    /// </summary>
    TransObject[] m_subPos = new TransObject[]
    {
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject(),
        new TransObject()
    };
    /// <summary>
    /// Caution state: 0 not yet shown, 1 panel waiting for its button, 2 button animation playing,
    /// 3 acknowledged; draw shows the panel only for 1 and 2.
    /// </summary>
    private byte m_cautionFlag = 0;
    private SpriteAnimeObject m_cautionObj = null;
    private ValteRioTouchButton m_cautionButton = new ValteRioTouchButton();
    private SpriteAnimeObject m_touch_caution_anim = null;

    public delegate void Callback(bool update);
    /// <summary>
    /// Invoked with true by ListUpDateCall, which runs when the scene is left or when TradeSelect
    /// reports update 1.
    /// </summary>
    public Callback m_callFlag = null;

    public TradeList(MenuScene scene)
    {
        m_manager = scene;
    }

    /// <summary>
    /// In dummy mode this fills 50 fake friends, rebuilds page 1 and returns null so no request
    /// runs. Otherwise it returns the first step of the load chain for the caller to run, leaving
    /// m_connect false.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        if(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
        {
            // The list was just cleared, so the Count check below always passes and the loop
            // always runs.
            m_friendInfoList.Clear();
	        if( m_friendInfoList.Count == 0 )
	        {
		        for( int i = 0 ; i < 50 ; i++ )
		        {
			        FriendInfo test  = new FriendInfo();
			        test.user_id     = 1 + i;
			        test.friend_num  = 5 +i;
                    test.friend_max  = 10 + i;
                    test.level       = 5 + i;
			        test.name        = "好友" + i+1;
			        test.class_level = 1;
					test.trade_num   = 2;

			        m_friendInfoList.Add(test);
		        }
	        }

            m_connect = false;
            pageReset(true);

            return null;
        }

		// Dummy mode is off on this path, so the thread is built with dummy false.
		return new NetworkThreadObject[]
		{
			createLoadFriendListThread( NetworkSetting.IS_DUMMY_CONNECT_FRIEND )
		};
    }

    public override void init()
    {
        initFunc();
    }

    /// <summary>
    /// Builds all sprites and buttons, resets the step counter and caution state, attaches listMain
    /// and listDraw to the list frame, and shows page 1.
    /// </summary>
    private void initFunc()
    {
        m_manager.test = "交換清單！";

        // Step counter for mainFunc; steps 0 and 1 each pass one frame before step 2 handles
        // input.
        bvy = 0;

        m_page_00 = new SpriteAnimeObject();
        m_page_00.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_page_00.ChangeSeq(0);
        m_page_00.m_pos = new Vector3(0, 0, 0);

        m_page_01 = new SpriteAnimeObject();
        m_page_01.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        // Both title sprites come from the same file and draw at the origin; they differ only in
        // sequence.
        m_page_01.ChangeSeq(25);
        m_page_01.m_pos = new Vector3(0, 0, 0);

        m_page_anim = new SpriteAnimeObject();
        m_page_anim.LoadFromFileResouce("FrameWork/Caution/use.bytes");
        m_page_anim.ChangeSeq(6);

        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.MENU_PATH+"data/anim/halo.bytes");
        anim.ChangeSeq(32);
        m_topbutton.setSpriteAnime(anim, 0.0f, 0.0f, false, false);
        m_topbutton.Height = 80;
        m_topbutton.Width = 80;
        m_topbutton.noTouchIndex = 32;
        m_topbutton.onTouchIndex = 33;
        m_topbutton.Pos = ButtonPos[0];
        m_topbutton.m_touchSe = 4;

        SpriteAnimeObject anim2 = new SpriteAnimeObject();
        anim2.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/halo2.bytes");
        anim2.ChangeSeq(4);
        m_returnbutton.setSpriteAnime(anim2, 0.0f, 0.0f, false, false);
        m_returnbutton.Height = 80;
        m_returnbutton.Width = 80;
        m_returnbutton.noTouchIndex = 4;
        m_returnbutton.onTouchIndex = 5;
        m_returnbutton.Pos = ButtonPos[1];
        m_returnbutton.m_touchSe = 3;

        SpriteAnimeObject anim4 = new SpriteAnimeObject();
        anim4.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/trade.bytes");
        anim4.ChangeSeq(19);
        // The page buttons are drawn and tested only when pageReset has set the matching flags.
        m_prevpagebutton.setSpriteAnime(anim4, 0.7f, 0.5f, false, false);
        m_prevpagebutton.Height = 120;
        m_prevpagebutton.Width = 50;
        m_prevpagebutton.noTouchIndex = 23;
        m_prevpagebutton.onTouchIndex = 23;
        m_prevpagebutton.Pos = new Vector3(20, 300, 0);
        m_prevpagebutton.m_touchSe = 1;

        SpriteAnimeObject anim5 = new SpriteAnimeObject();
        anim5.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
        anim5.ChangeSeq(18);
        m_nextpagebutton.setSpriteAnime(anim5, 0.35f, 0.5f, false, false);
        m_nextpagebutton.Height = 120;
        m_nextpagebutton.Width = 50;
        m_nextpagebutton.noTouchIndex = 22;
        m_nextpagebutton.onTouchIndex = 22;
        m_nextpagebutton.Pos = new Vector3(600, 300, 0);
        m_nextpagebutton.m_touchSe = 1;

        // Reset on every init, so the caution panel appears again before the first selection after
        // each init.
        m_cautionFlag = 0;
        m_cautionObj = new SpriteAnimeObject();
        m_cautionObj.LoadFromFileResouce("FrameWork/anim/kidou3.bytes");
        m_cautionObj.ChangeSeq(1);
        m_cautionObj.m_scale = new Vector3(1, 1, 1);
        m_cautionObj.m_pos = new Vector3(0, 0, 0);
        m_cautionObj.Update();
        m_cautionButton = new ValteRioTouchButton();
        // With no sprite, the caution button is only a 130 by 60 touch area over the panel art
        // from m_cautionObj; step 999 plays the pressed animation at the same point.
        m_cautionButton.setSpriteAnime(null, 0, 0, false, false);
        m_cautionButton.Height = 60;
        m_cautionButton.Width = 130;
        m_cautionButton.noTouchIndex = 0;
        m_cautionButton.onTouchIndex = 0;
        m_cautionButton.Pos = new Vector3(295, 340, 0);
        m_cautionButton.m_touchSe = 4;

        m_guideObj = GuideObject.createObject("請選擇交易對象。", 620f);
        m_guideObj.m_pos.set(0 , 5 , 0);

        // The frame calls listMain for input and listDraw with its scroll for drawing; row
        // positions are in frame coordinates.
        m_listFrame.addObject(new ValteRioCallBackObject(listMain , listDraw));
        m_listFrame.m_pos = new ValteRio.Math.Vector3(0 , 50 , 0);
        m_listFrame.WidthMax = 720;
        // HeightMax is replaced by pageReset from the row count; listMain subtracts the 430 view
        // height from it.
        m_listFrame.HeightMax = 430;
        m_listFrame.Width = 720;
        m_listFrame.Height = 430;
        m_listFrame.drawScrollBerWidth = false;
        m_listFrame.drawScrollBerHeight = false;
        // Alpha 0, so the frame border is transparent.
        m_listFrame.m_frameColor = new Color(0.5f , 0.5f , 0.5f , 0f);
        // Builds page 1 from the current contents of m_friendInfoList.
        pageReset(true);

        // Defers mainFunc by one frame: the first call only swaps itself out.
        m_main = () =>
        {
            m_main = mainFunc;
        };
        m_draw = drawFunc;
    }

    /// <summary>
    /// Frees thumbnail textures after a page slide; the loop stops once i + m_listStartNumPrev
    /// reaches m_list.Count, so it runs at most ListViweMax times.
    /// </summary>
    public void deleteTextrue()
    {
        // 交易リストで使用するチャアイコンテクスチャすべて削除
        for (int i = 0; i < ListViweMax; i++)
        {
            if ((i + m_listStartNumPrev) >= m_list.Count)
            {
                break;
            }
            ValteRioTextureManager.deleteTexture( GameParameter.createUnitThumbnailPath(0) );
        }
    }

    /// <summary>
    /// Rebuilds the rows, page count and page-button flags for the window starting at
    /// m_listStartNum. With reset, it first returns to page 1 and scrolls to the top.
    /// </summary>
    public void pageReset(bool reset = false)
    {
        if (reset == true)
        {
            m_listStartNum = 0;
            m_pageNumNow = 1;
            m_listFrame.m_scroll.y = 0;
        }


        // Old rows are dropped before rebuilding, so m_list never mixes pages.
        m_list.Clear();
        for (int i = 0; i < ListViweMax; i++)
        {
            // Stops at the end of the data, so the last page can have fewer rows.
            if ((i + m_listStartNum) >= m_friendInfoList.Count)
            {
                break;
            }

            FriendListBaseObject obj = new FriendListBaseObject();
            // The object from the line above is replaced by createObject; 5 is passed through as
            // given.
            obj = FriendListBaseObject.createObject(m_friendInfoList[i + m_listStartNum], 5);
            // Rows are 120 apart starting at y 45, so row 19 sits at 2325.
            obj.m_pos = new Vector2(50, 45 + i *120);
            obj.upDate();
            m_list.Add(obj);
        }
        // Scroll height leaves 375 below the last row start for the page indicator that listDraw
        // draws at HeightMax - 120; 10 rows give 375 + 1200 = 1575.
        m_listFrame.HeightMax = 375 + (m_list.Count * 120);


        // Ceiling division: 50 friends give (50 + 19) / 20 = 3 pages and 40 give 2; an empty list
        // gives 0, raised to 1 below so it shows page 1 of 1.
        m_pageNumMax = (m_friendInfoList.Count + ListViweMax - 1) / ListViweMax;
        if (m_pageNumMax <= 0)
        {
            m_pageNumMax = 1;
        }

        m_pageDrawFlag = false;
        m_prevpageFlag = false;
        m_nextpageFlag = false;
        // Previous is offered on any page after the first; next only when friends remain past this
        // page, e.g. with 50 friends and start 40, 50 > 60 fails, so next is off.
        if (m_pageNumNow != 1)
        {
            m_prevpageFlag = true;
            m_pageDrawFlag = true;
        }
        if (m_friendInfoList.Count > (m_listStartNum + ListViweMax))
        {
            m_nextpageFlag = true;
            m_pageDrawFlag = true;
        }

        // Selection returns to the top row after every rebuild, including plain page changes.
        m_listSelectNoNow = 0;
    }

    /// <summary>
    /// Stores the input for the helpers, then gives priority to drags, then to running slides, then
    /// to the step machine.
    /// </summary>
    public override void main(ValteRioInput input)
    {
        m_input = input;

        // Input is ignored while the network chain runs.
        if (m_connect == true)
        {
            return;
        }

        // m_main stays null until initFunc runs, so nothing here runs before init.
        if (m_main != null)
        {
            if (m_guideObj != null)
            {
                m_guideObj.main();
            }

            // タッチでページ移動する処理
            if (touchSlideFonc())
            {
                // A drag consumed this frame's input, so neither the slide nor the step machine
                // runs.
                return;
            }

            // ページスライド処理
            if(m_sideSlideFlag == true)
            {
                // While a page slide runs, mainFunc is skipped, so buttons ignore taps until the
                // slide ends.
                sideSlideFunc();
                return ;
            }

            m_main();
        }
    }

    /// <summary>
    /// Steps 0 and 1 wait one frame each, 2 takes input, 3 and 4 leave the scene, 10 and
    /// ListViweMax animate the removal of the selected row, and 999 runs the caution panel.
    /// </summary>
    private void mainFunc()
    {
        switch (bvy)
        {
            case 0:
                {
                    bvy = 1;
                }
                break;
            case 1:
                {
                    bvy = 2;
                }
                break;
            case 2:
                {
                    // The frame runs listMain here, so selection and auto-scroll update before the
                    // buttons are checked.
                    m_listFrame.main(m_input);
                    if (m_input.isBackKey() == true)
                    {
                        // The back key and the return button both report an update to the caller,
                        // then leave through steps 3 and 4.
                        ListUpDateCall();
                        bvy = 3;
                        break;
                    }
                    if (m_input.isTouch(0))
                    {
                        if (m_returnbutton.isTouchUp(m_input))
                        {
                            ListUpDateCall();
                            bvy = 3;
                            break;
                        }
                        if (m_topbutton.isTouchUp(m_input))
                        {
                            // With no rows there is no friend to pass; return leaves mainFunc
                            // without checking the page buttons.
                            if (m_list.Count == 0)
                            {
                                return;
                            }

                            // The first trade tap after init shows the caution panel instead; step
                            // 999 opens TradeSelect once the panel is acknowledged.
                            if (m_cautionFlag == 0)
                            {
                                m_cautionFlag = 1;
                                bvy = 999;
                                break;
                            }

                            // The row is found by taking the selection modulo ListViweMax, since
                            // the selection may hold an index into the whole list.
                            TradeSelect obj = new TradeSelect(m_manager , false , m_list[m_listSelectNoNow % ListViweMax].m_friendData);
                            // TradeSelect reports 1 to pass an update on to this scene's caller,
                            // and 2 to reload the friend list and return to page 1.
                            obj.setCallBack2((byte update) =>
                            {
                                if (update == 1)
                                {
                                    ListUpDateCall();
                                }
                                if (update == 2)
                                {
                                    startAccess(true);
                                }
                            });
                            m_manager.addSubScene(obj);
                            break;
                        }
                        // At most one page change per frame; next is checked only when previous
                        // was not taken.
                        if (m_prevpageFlag == true && m_prevpagebutton.isTouchUp(m_input))
                        {
                            prevPage();
                        }
                        else if (m_nextpageFlag == true && m_nextpagebutton.isTouchUp(m_input))
                        {
                            nextPage();
                        }
                    }

                }
                break;
            case 3:
                {
                    // One frame pause before popScene.
                    bvy = 4;
                }
                break;
            case 4:
                {
                    // Reset to 2 before popping, so a later run of this object resumes at input
                    // handling.
                    bvy = 2;
                    m_manager.popScene();
                }
                break;

            case 10:
                {
                    // 取引申請したユーザーを抜く場合
                    m_animManager.update();
                    // The selected row follows m_basePos, which setAnimetionObject_pos animates.
                    m_list[m_listSelectNoNow % ListViweMax].m_pos = new Vector2(m_basePos.m_pos.x, m_basePos.m_pos.y);
                    if (m_animManager.isAllEnd() == true)
                    {
                        // Once that finishes, each row below the selection slides up to the place
                        // of the row above it over 10 frames, the first one to m_savepos; rows
                        // above the selection stay put.
                        for (int i = 0; i < m_list.Count; i++)
                        {
                            if (i <= m_listSelectNoNow % ListViweMax)
                            {
                                continue;
                            }

                            if (i == m_listSelectNoNow % ListViweMax + 1)
                            {
                                this.setAnimetionObject_subpos(i, m_list[i].m_pos.x, m_list[i].m_pos.y, 0f, 10, m_savepos.x, m_savepos.y, 0f);
                            }
                            else
                            {
                                this.setAnimetionObject_subpos(i, m_list[i].m_pos.x, m_list[i].m_pos.y, 0f, 10, m_list[i - 1].m_pos.x, m_list[i - 1].m_pos.y, 0f);
                            }
                        }

                        // On every page but the last, the friend after the selection is appended
                        // as an extra row at index ListViweMax and animated to m_savepos as well.
                        if (m_pageNumNow != m_pageNumMax)
                        {
                            FriendListBaseObject obj = new FriendListBaseObject();
                            obj = FriendListBaseObject.createObject(m_friendInfoList[m_listSelectNoNow + 1], 5);
                            obj.m_pos = new Vector2(50, 45 + (m_listSelectNoNow % ListViweMax + 1) * 120);
                            obj.upDate();
                            m_list.Add(obj);
                            this.setAnimetionObject_subpos(ListViweMax, m_list[ListViweMax].m_pos.x, m_list[ListViweMax].m_pos.y, 0f, 10, m_savepos.x, m_savepos.y, 0f);
                        }

                        // The next step waits for these slides.
                        bvy = ListViweMax;
                    }
                }
                break;
            case ListViweMax:
                {
                    // 取引申請したユーザーを抜く場合
                    m_animManager.update();
                    for (int i = 0; i < m_list.Count; i++)
                    {
                        if (i <= m_listSelectNoNow % ListViweMax)
                        {
                            continue;
                        }

                        // Rows below the selection copy their animated positions from m_subPos
                        // each frame.
                        m_list[i].m_pos = new Vector2(m_subPos[i].m_pos.x, m_subPos[i].m_pos.y);
                    }
                    if (m_animManager.isAllEnd() == true)
                    {
                        int selpos = m_listSelectNoNow % ListViweMax;

                        // The friend is removed from the full list and the current page is rebuilt
                        // without resetting, so the following friends shift up by one.
                        m_friendInfoList.RemoveAt(m_listSelectNoNow);
                        pageReset();

                        // Keeps the selection on the same row, or on the new last row if the page
                        // shrank, e.g. removing row 4 of five leaves rows 0 to 3 and selects row
                        // 3.
                        if (selpos > (m_list.Count - 1))
                        {
                            m_listSelectNoNow = m_list.Count - 1;
                        }
                        else
                        {
                            m_listSelectNoNow = selpos;
                        }

                        // Handles an emptied page: with 41 friends on page 3 (start 40), removing
                        // the one left gives 40 friends, pageReset yields 2 pages and no rows, and
                        // since 3 == 2 + 1 it steps back to page 2 starting at 20.
                        if (m_list.Count - 1 < 0)
                        {								// 前ページを表示する
                            if (m_pageNumNow > 1 &&
                                m_pageNumNow == (m_pageNumMax + 1))
                            {
                                m_pageNumNow--;
                                m_listStartNum -= ListViweMax;
                                pageReset();
                            }

                            m_listSelectNoNow = 0;
                        }
                        bvy = 2;
                    }
                }
                break;
            case 999:
                {
                    // The panel waits for a tap on its button, then plays the pressed animation.
                    if (m_cautionFlag == 1)
                    {
                        if (m_cautionButton.isTouchUp(m_input))
                        {
                            m_touch_caution_anim = new SpriteAnimeObject();
                            m_touch_caution_anim.LoadFromFileResouce("FrameWork/anim/kidou3.bytes");
                            m_touch_caution_anim.ChangeSeq(2);
                            m_touch_caution_anim.m_pos = new Vector3(295, 340, 0);
                            m_cautionFlag = 2;
                        }
                    }
                    else if (m_cautionFlag == 2)
                    {
                        if (m_touch_caution_anim != null)
                        {
                            // When the animation ends, the caution is marked done and input
                            // handling resumes at step 2. TradeSelect then opens for the selected
                            // row with the same callback as in step 2.
                            if (m_touch_caution_anim.isEnd())
                            {
                                m_cautionFlag = 3;
                                bvy = 2;

                                TradeSelect obj = new TradeSelect(m_manager, false, m_list[m_listSelectNoNow % ListViweMax].m_friendData);
                                obj.setCallBack2((byte update) =>
                                                 {
                                                     if (update == 1)
                                                     {
                                                         ListUpDateCall();
                                                     }
                                                     if (update == 2)
                                                     {
                                                         startAccess(true);
                                                     }
                                                 });
                                m_manager.addSubScene(obj);
                            }
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The caution panel and its text draw after drawFunc, so they cover the list while the flag is
    /// 1 or 2.
    /// </summary>
    public override void draw()
    {
        if (m_draw != null)
        {
            m_draw();

            if(m_cautionFlag != 0 && m_cautionFlag != 3)
            {
                m_cautionObj.Update();
                m_cautionObj.Draw();

                m_cautionButton.draw();

                if (m_touch_caution_anim != null)
                {

                    m_touch_caution_anim.Update();
                    m_touch_caution_anim.Draw();

                }
                // Fixed caution text drawn in white at (70, 140).
                ValteRio2DManager.drawText
                (
                    "●遊戲内的道具之類的進行實體金錢買賣\n"+
                    "等相關行為、將被認定違反使用者條約。\n"+
                    "●為了調查此類行為、將會被短暫限定使用\n"+
                    "並有可能進行處置。\n"+
                    "●為了防止爭端、價值物品與其他服務相關資料之類的\n"+
                    "、「ＧＧＥＮＥＲＡＴＩＯＮ ＦＲＯＮＴＩＥＲ」\n"+
                    "外部的交換等行為是被禁止的。 "
                    , 70, 140
                    , 0
                    , new Color(1, 1, 1)
                    , 11, 11
                    , TextAnchor.UpperLeft
                );
            }
        }
    }

    /// <summary>
    /// Draws the background, titles, counters and page buttons, then the list frame (which calls
    /// listDraw) with the two main buttons on top.
    /// </summary>
    private void drawFunc()
    {
        ValteRio2DManager.drawSprite( GameResourcesRoot.TEXTURE_PATH+"bg/bg_trade.png" , 0 , 0 , 720 , 480 , 10 , Matrix44.createTranslate(0 , 0 , 0) ,0.5f ,0.5f ,0.5f ,1.0f , 0 , 0 , 1 , 1 , false , false );
        m_page_00.Draw();
        m_page_01.Draw();

        // Each counter is drawn twice, black one pixel right and down and then white, giving a
        // shadow. The count turns red once it reaches its maximum, e.g. 5／5.
        ValteRio2DManager.drawText(411, 13, 0, TextAnchor.UpperLeft,
        ValteRioFontSystem.ValteRioStringData.createObject("申請數 ", 1, Color.black),
        ValteRioFontSystem.ValteRioStringData.createObject(TradeCommonData.m_tradeSendNum + "／" +  TradeCommonData.m_tradeSendNumMax, 1, Color.black)
        );
        ValteRio2DManager.drawText(410, 12, 0, TextAnchor.UpperLeft,
        ValteRioFontSystem.ValteRioStringData.createObject("申請數 ", 1, Color.white),
        ValteRioFontSystem.ValteRioStringData.createObject(TradeCommonData.m_tradeSendNum + "／" + TradeCommonData.m_tradeSendNumMax, 1, TradeCommonData.m_tradeSendNum >= TradeCommonData.m_tradeSendNumMax ? Color.red : Color.white)
        );

        ValteRio2DManager.drawText(581, 13, 0, TextAnchor.UpperLeft,
        ValteRioFontSystem.ValteRioStringData.createObject("成立數 ", 1, Color.black),
        ValteRioFontSystem.ValteRioStringData.createObject(TradeCommonData.m_tradeNum + "／" + TradeCommonData.m_tradeNumMax, 1, Color.black)
        );
        ValteRio2DManager.drawText(580, 12, 0, TextAnchor.UpperLeft,
        ValteRioFontSystem.ValteRioStringData.createObject("成立數 ", 1, Color.white),
        ValteRioFontSystem.ValteRioStringData.createObject(TradeCommonData.m_tradeNum + "／" + TradeCommonData.m_tradeNumMax, 1, TradeCommonData.m_tradeNum >= TradeCommonData.m_tradeNumMax ? Color.red : Color.white)
        );

        // Page buttons show only when at least one direction exists; an unavailable direction is
        // dimmed to 32 instead of 128.
        if (m_pageDrawFlag == true)
        {
            m_prevpagebutton.m_object.color = m_prevpageFlag == true ? new SpriteAnimetion.Color(128 , 128 , 128 , 255) : new SpriteAnimetion.Color(32 , 32 , 32 , 255);
            m_nextpagebutton.m_object.color = m_nextpageFlag == true ? new SpriteAnimetion.Color(128 , 128 , 128 , 255) : new SpriteAnimetion.Color(32 , 32 , 32 , 255);
            m_prevpagebutton.draw();
            m_nextpagebutton.draw();
        }
        m_listFrame.draw();
        m_topbutton.draw();
        m_returnbutton.draw();
    }

    public override void restart()
    {
    }

    public override void exit()
    {
    }

    public override bool isDrawEN()
    {
        return false;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    /// <summary>
    /// Called by the list frame from step 2; always returns 0.
    /// </summary>
    public int listMain(ValteRioInput input)
    {
        if (m_list.Count <= 0)
        {
            return 0;
        }

        if (!input.isTouch(0))
        {
            // While untouched, the frame scroll moves each frame toward a limit clamped from its
            // overflow HeightMax - Height, zero and the selected row's y minus 50, with a step
            // clamped using 10 and -10.
            int head = m_listSelectNoNow % ListViweMax;

            float scrollLimit = Common.CLAMP(m_listFrame.HeightMax - m_listFrame.Height, 0 , m_list[head].m_pos.y - 50);
            m_listFrame.m_scroll.set(0.0f, m_listFrame.m_scroll.y + Common.CLAMP(10.0f, -10.0f, scrollLimit - m_listFrame.m_scroll.y), 0.0f);
        }
        // ボタンが押されていたら
        else
        {
            // While touched, the last row whose base area contains the offset touch point sets the
            // selection to its index in the full list; with no hit the selection is kept.
            int sel = m_listSelectNoNow;
            for (int i = 0; i < m_list.Count; i++)
            {
                if (m_list[i].m_base.isTouch(input.m_touchOffset.x + 300, input.m_touchOffset.y + 120))
                {
                    sel = i + m_listStartNum;
                }
            }
            m_listSelectNoNow = sel;
        }

        // The loop is bounded by m_list.Count, since rows exist only for the current page; the
        // first row reporting touch-up 1 sets the selection.
        for (int i = 0; i < m_friendInfoList.Count; i++)
        {
	        // 充分なユーザー分
            if (i >= m_list.Count())
            {
                break;
            }
            byte touchFlag = m_list[i].isTouchUp(input);

	        if( touchFlag == 1 )
	        {
                m_listSelectNoNow = i + m_listStartNum;
                break;
	        }
        }

        return 0;
    }

    /// <summary>
    /// Draws with the frame's scroll; only rows whose 95-pixel band passes drawScope are drawn.
    /// </summary>
    public void listDraw(ValteRio.Math.Vector3 scroll)
    {
        if (m_guideObj != null)
        {
            m_guideObj.draw(scroll.x);
        }

        for (int i = 0; i < m_list.Count; i++)
        {
            if (m_listFrame.drawScope(m_list[i].m_pos.y, m_list[i].m_pos.y + 95))
            {
    	        m_list[ i ].draw_trade();
                // Each drawn row is reset to inactive, and the selected row is set active after
                // the loop.
                m_list[i].setActivityColor(false);
            }
        }

        if (m_list.Count > 0)
        {
            m_list[m_listSelectNoNow % ListViweMax].setActivityColor(true);
        }

        // The page indicator sits 120 above HeightMax, below the last row: with 10 rows it is at
        // 1455, while the last row starts at 1125.
        m_page_anim.m_pos.Set(155, m_listFrame.HeightMax - 120, 0);
        m_page_anim.Update();
        m_page_anim.Draw();
        ValteRio2DManager.drawText(m_pageNumNow + "／" + m_pageNumMax + " 頁", 311, m_listFrame.HeightMax - 120 + 16, 0, new Color(1, 1, 1), 10, 10, TextAnchor.MiddleCenter);
    }

    /// <summary>
    /// Queues a non-looping move from (px, py, pz) to (ex, ey, ez) keyed at frame and written into
    /// m_basePos through TransObject; linkUpdate is called right after adding.
    /// </summary>
    private void setAnimetionObject_pos(float px, float py, float pz,
        int frame, float ex, float ey, float ez)
    {
        ValteRioAnimetionObject anim = new ValteRioAnimetionObject(
            new Vector4(px, py, pz, 1.0f),
            new Vector4(0, 0, 0, 0),
            new Vector4(1, 1, 1, 1),
            new Vector4(0.5f, 0.5f, 0.5f, 1));
        anim.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new Vector4(ex, ey, ez, 0f)));

        anim.m_linkObject = m_basePos;
        anim.isLoop = false;

        m_animManager.addObject(new ValteRioAnimObjManager.ListObject(anim, true));
        m_animManager.linkUpdate();
    }

    /// <summary>
    /// Link target: the animation calls updateAnim, which copies its vector 0 into m_pos for the
    /// list code to read.
    /// </summary>
    public class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface
    {
        public ValteRio.Math.Vector3 m_pos = new ValteRio.Math.Vector3();
        public void updateAnim(ValteRioAnimetionObject obj)
        {
            m_pos = obj.getValteRioVector3(0);
        }
    };

    /// <summary>
    /// Same as setAnimetionObject_pos, but writes into m_subPos[index], so index must be 0 to
    /// ListViweMax.
    /// </summary>
    private void setAnimetionObject_subpos(int index, float px, float py, float pz,
        int frame, float ex, float ey, float ez)
    {
        ValteRioAnimetionObject anim = new ValteRioAnimetionObject(
            new Vector4(px, py, pz, 1.0f),
            new Vector4(0, 0, 0, 0),
            new Vector4(1, 1, 1, 1),
            new Vector4(0.5f, 0.5f, 0.5f, 1));
        anim.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new Vector4(ex, ey, ez, 0f)));

        anim.m_linkObject = m_subPos[index];
        anim.isLoop = false;

        m_animManager.addObject(new ValteRioAnimObjManager.ListObject(anim, true));
        m_animManager.linkUpdate();
    }

    /// <summary>
    /// Advances m_pageNumNow at once, while sideSlideFunc rebuilds the rows later. On the last page
    /// it clamps back and returns false: page 3 of 3 becomes 4, then 3 again.
    /// </summary>
    public bool nextPage()
    {
        m_pageNumNow++;
        if (m_pageNumNow > m_pageNumMax)
        {
            m_pageNumNow = m_pageNumMax;
            return (false);
        }
        // The old start is kept for deleteTextrue.
        m_listStartNumPrev = m_listStartNum;
        m_listStartNum += ListViweMax;

        m_sideSlideFlag = true;		// スライドON
        m_sideSlideMode = 0;		// Next
        return (true);
    }

    /// <summary>
    /// Mirror of nextPage; on page 1 it returns false without moving.
    /// </summary>
    public bool prevPage()
    {
        m_pageNumNow--;
        if (m_pageNumNow < 1)
        {
            m_pageNumNow = 1;
            return (false);
        }
        m_listStartNumPrev = m_listStartNum;
        m_listStartNum -= ListViweMax;

        m_sideSlideFlag = true;		// スライドON
        m_sideSlideMode = 1;		// Prev
        return (true);
    }

    /// <summary>
    /// Runs each frame while m_sideSlideFlag is set. Mode 0 pushes scroll x toward 680 and mode 1
    /// toward -680, by a third of the remaining distance and at least 5: from 0 the steps are 226,
    /// 151, 101 and so on. Past the end, the scroll jumps to the opposite side and the page
    /// rebuilds. Mode 2 then brings x back to 0 and clears the flag.
    /// </summary>
    private void sideSlideFunc()
    {
        if (m_sideSlideMode == 0)
        {
            // Next

            float q = 680 - m_listFrame.m_scroll.x;
            if (q >= 0)
            {
                int addpos = (int)(q / 3);
                if (addpos < 5)
                {
                    addpos = 5;
                }

                m_listFrame.m_scroll.x += addpos;
                // Writes x back through set with z 0.
                m_listFrame.m_scroll.set(m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0);	// 値反映
            }
            else
            {
                // These are separate ifs, so mode 2 starts in the same call.
                m_listFrame.m_scroll.set(-680, 0, 0);
                this.deleteTextrue();	// テクスチャを削除
                pageReset();
                m_sideSlideMode = 2;
            }
        }

        if (m_sideSlideMode == 1)
        {
            // Prev
            float q = 680 + m_listFrame.m_scroll.x;
            if (q >= 0)
            {
                int addpos = (int)(q / 3);
                if (addpos < 5)
                {
                    addpos = 5;
                }

                m_listFrame.m_scroll.x -= addpos;
                m_listFrame.m_scroll.set(m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0);	// 値反映
            }
            else
            {
                m_listFrame.m_scroll.set(680, 0, 0);
                this.deleteTextrue();	// テクスチャを削除
                pageReset();
                m_sideSlideMode = 2;
            }
        }

        // Moves x toward 0 by a third of the distance, at least 5, then snaps to 0 and clears the
        // slide and drag state.
        if (m_sideSlideMode == 2)
        {
            // 正しい位置に戻る
            float q = m_listFrame.m_scroll.x;
            if (q < 0)
            {
                int addpos = (int)((-q) / 3);
                if (addpos < 5)
                {
                    addpos = 5;
                }

                m_listFrame.m_scroll.x += addpos;
                if (m_listFrame.m_scroll.x < 0)
                {
                    m_listFrame.m_scroll.set(m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0);	// 値反映
                }
                else
                {
                    m_listFrame.m_scroll.set(0, m_listFrame.m_scroll.y, 0);	// 値反映

                    m_sideSlideFlag = false;
                    m_sideStartPosX = 0;
                    m_keepInputPos = new Vector2(0, 0);
                    m_movemode = 0;
                }
            }
            else
                if (q >= 0)
                {
                    int addpos = (int)(q / 3);
                    if (addpos < 5)
                    {
                        addpos = 5;
                    }

                    m_listFrame.m_scroll.x -= addpos;
                    if (m_listFrame.m_scroll.x > 0)
                    {
                        m_listFrame.m_scroll.set(m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0);	// 値反映
                    }
                    else
                    {
                        m_listFrame.m_scroll.set(0, m_listFrame.m_scroll.y, 0);	// 値反映

                        m_sideSlideFlag = false;
                        m_sideStartPosX = 0;
                        m_keepInputPos = new Vector2(0, 0);
                        m_movemode = 0;
                    }
                }
        }
    }

    /// <summary>
    /// Acts only when m_movemode is 1. A move drags the frame by the touch's x change and returns
    /// true to consume the frame. A release picks next, previous or a snap back. Returns false in
    /// every other case, including on release.
    /// </summary>
    public bool touchSlideFonc()
    {
        if (m_movemode == 1)
        {
            if (m_input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_MOVE)
            {
                // Moving the finger left increases scroll x: from 300 to 280 adds 20.
                float slide = m_keepInputPos.x - m_input.m_touchPos.x;

                float xx = m_listFrame.m_scroll.x + slide;
                float yy = m_listFrame.m_scroll.y;
                m_listFrame.m_scroll.set(xx, yy, 0); //値反映

                m_keepInputPos = m_input.m_touchPos;
                return (true);
            }
            else
                if (m_input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP)
                {
                    // m_sideStartPosX minus the last touch x decides the page. With 500 stored and
                    // 250 last, the result 250 reaches 200, so nextPage runs, and -200 or below
                    // goes back. In between, or when no page exists that way, mode 2 returns the
                    // frame to 0.
                    m_sideStartPosX -= m_keepInputPos.x;
                    if (m_sideStartPosX >= 200)
                    {
                        bool q = nextPage();
                        if (q == false)
                        {
                            m_sideSlideMode = 2;
                            m_sideSlideFlag = true;
                        }
                    }
                    else
                        if (m_sideStartPosX <= -200)
                        {
                            bool q = prevPage();
                            if (q == false)
                            {
                                m_sideSlideMode = 2;
                                m_sideSlideFlag = true;
                            }
                        }
                        else
                        {
                            m_sideSlideMode = 2;
                            m_sideSlideFlag = true;
                        }
                }
        }
        return (false);
    }

    /// <summary>
    /// Stores the callback that ListUpDateCall invokes.
    /// </summary>
    public void setCallBack(Callback call)
    {
        m_callFlag = call;
    }

    /// <summary>
    /// Calls the stored callback with true, and does nothing when none is set.
    /// </summary>
    public void ListUpDateCall()
    {
        if (m_callFlag != null)
        {
            m_callFlag(true);
        }
    }

    /// <summary>
    /// Dummy mode replaces the list with 4 fake friends and rebuilds at once. Otherwise it blocks
    /// input with m_connect and starts the chain, passing update to pageReset through
    /// m_pageResetOnLoad.
    /// </summary>
    private void startAccess(bool update = false)
    {
        if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
        {
            m_friendInfoList.Clear();
	        if( m_friendInfoList.Count == 0 )
	        {
		        for( int i = 0 ; i < 4 ; i++ )
		        {
			        FriendInfo test  = new FriendInfo();
			        test.user_id     = 1 + i;
			        test.friend_num  = 5 +i;
                    test.friend_max  = 10 + i;
                    test.level       = 5 + i;
			        test.name        = "好友" + i+1;
			        test.class_level = 1;
					test.trade_num   = 2;

			        m_friendInfoList.Add(test);
		        }
	        }

            m_connect = false;
            // update true returns to page 1; false keeps the current start index.
            pageReset(update);

            return ;
        }
		m_connect = true;
		m_pageResetOnLoad = update;

		m_manager.connectStart( new NetworkThreadObject[]
		{
			createLoadFriendListThread( NetworkSetting.IS_DUMMY_CONNECT_FRIEND )
		});
    }

    /// <summary>
    /// First of three chained requests: friend ids, then their info, then trade counts. Each
    /// success handler queues the next with addConnectObject. A null response or success 0 returns
    /// without queuing, so the later steps don't run and m_connect is not cleared. The error
    /// handlers are empty.
    /// </summary>
    private NetworkThreadObject createLoadFriendListThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () => { return new PrilaLio.GameConnectProt.get_friend_list_Q() 
            { user_id = (int)GlobalDatas.m_userdata.m_userID }; },
            m_manager.createSuccessCall
            (
            (PrilaLio.GameConnect.GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }

                var data = (PrilaLio.GameConnectProt.get_friend_list_R)r;
                if( data.success == 0 )
		        {
			        return;
		        }

                // The id list is replaced, not appended to.
                m_friend_id_list.Clear();
                for (int i = 0; i < data.num; i++)
                {
                    m_friend_id_list.Add(data.friend_array[i]);
                }

                m_manager.addConnectObject(createLoadFriendInfoThread(dummy));
            }
            ),
            m_manager.createErrorCall(() =>
            {
            }),
            dummy
        );
    }

    /// <summary>
    /// Reads m_friend_id_list when the request is built, after the previous step filled it; the
    /// count is cast to short.
    /// </summary>
    private NetworkThreadObject createLoadFriendInfoThread( bool dummy = true )
    {
        return new NetworkThreadObject(
            () => { return new PrilaLio.GameConnectProt.get_friend_info_Q()
            {
                user_id = (int)GlobalDatas.m_userdata.m_userID,
                num = (short)m_friend_id_list.Count,
                friend_id_array = m_friend_id_list.ToArray()
            }; },
            m_manager.createSuccessCall
            (
            (PrilaLio.GameConnect.GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }

                var data = (PrilaLio.GameConnectProt.get_friend_info_R)r;
                if (data.success == 0 )
		        {
			        return;
		        }

                // The full list is replaced by the response, in response order.
                m_friendInfoList.Clear();
		        for ( int i = 0 ; i < data.num ; i++ )
		        {
                    FriendInfo info = FriendInfo.createObject(data.friend_array[i]);
                    m_friendInfoList.Add( info );
		        }
                // Rows are rebuilt before the trade counts load, so they are ready while the last
                // request runs.
                pageReset(m_pageResetOnLoad);
                m_manager.addConnectObject(createLoadTradeNumThread(dummy));
            }
            ),
            m_manager.createErrorCall(() =>
            {
            }),
            dummy
        );
    }

    /// <summary>
    /// Last step: stores the trade count and maximum for drawFunc's counter, deletes the saved
    /// ticket id, and clears m_connect here only.
    /// </summary>
    private NetworkThreadObject createLoadTradeNumThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () => { return new PrilaLio.GameConnectProt.get_trade_count_Q()
            {
                user_id = (int)GlobalDatas.m_userdata.m_userID
            }; },
            m_manager.createSuccessCall
            (
            (PrilaLio.GameConnect.GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }

                var data = (PrilaLio.GameConnectProt.get_trade_count_R)r;
                if (data.success == 0 )
		        {
			        return;
		        }
                TradeCommonData.m_tradeNum = data.now;
                TradeCommonData.m_tradeNumMax = data.max;
                LocalSaveData.deleteTicketID();

                m_connect = false;
            }
            ),
            m_manager.createErrorCall(() =>
            {
            }),
            dummy
        );
    }
}
