/*
 * Lets the player search other users by name, by numeric ID or by a level query, page through the
 * results twenty at a time, and send a friend request to the selected user. MenuScene drives it:
 * startConnect counts existing friends and pending applications, init builds the widgets, and main
 * and draw run every frame through the m_main and m_draw delegates. mainFunc is a state machine on
 * m_state. Each search chains network threads through m_manager that fill m_friendInfoList, drop
 * existing friends, pending applications and the player, then rebuild the visible page with
 * pageReset. Sending a request slides the chosen row out, closes the gap with animations linked to
 * TransObject targets, and removes that entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using UnityEngine;

/// <summary>
/// A menu sub-scene with no work of its own outside the init, main, draw and startConnect calls
/// made by its MenuScene.
/// </summary>
internal class SearchList : MenuScene.MenuSubScene
{
    /// <summary>
    /// Last touch position seen during a horizontal drag. touchSlideFonc measures each move against
    /// it, and sideSlideFunc resets it to zero when a slide settles.
    /// </summary>
    private UnityEngine.Vector2 m_keepInputPos;
    /// <summary>
    /// Horizontal drag handling in touchSlideFonc runs only while this is 1. sideSlideFunc sets it
    /// back to 0 when a slide settles.
    /// </summary>
    private byte m_movemode;
    /// <summary>
    /// While true, main runs sideSlideFunc instead of mainFunc, so no list or button input is
    /// handled until the page slide has settled.
    /// </summary>
    private bool m_sideSlideFlag;
    /// <summary>
    /// touchSlideFonc subtracts the release x from this value and turns the page when the result
    /// reaches plus or minus 200.
    /// </summary>
    private float m_sideStartPosX;
    /// <summary>
    /// 0 pushes scroll x up to 580 for the next page, 1 pushes it down to -580 for the previous
    /// page, and 2 eases it back to 0.
    /// </summary>
    private int m_sideSlideMode;
    /// <summary>
    /// Index in m_friendInfoList of the first row on the current page. nextPage, prevPage and the
    /// page fix-up in state 20 move it in steps of 20.
    /// </summary>
    private int m_listStartNum;
    /// <summary>
    /// Start index before the last page turn; deleteTextrue reads it.
    /// </summary>
    private int m_listStartNumPrev;
    /// <summary>
    /// Selected entry as an absolute index into m_friendInfoList, not a row number; its row in
    /// m_list is this value modulo 20. Example: with m_listStartNum 40, selecting the third row
    /// stores 42, and m_list[42 % 20] is m_list[2].
    /// </summary>
    private int m_listSelectNoNow;
    // 0:開始 2:一覧の操作 10/20/30:通信
    private int m_state;
    /// <summary>
    /// Owning scene. It provides connectStart, addConnectObject, the success and error call
    /// wrappers and popScene.
    /// </summary>
    private MenuScene m_manager;
    /// <summary>
    /// Button press animation. While it is set, main only waits for it to end, and drawFunc
    /// advances and draws it.
    /// </summary>
    protected SpriteAnimeObject m_touch_button_anim;
    /// <summary>
    /// Existing friends plus pending applications, filled by the startConnect chain. It rises by
    /// one after each sent request, capped at m_userdata.m_friend_max, and decides whether the
    /// request button is usable.
    /// </summary>
    private int m_friend_all_num;
    /// <summary>
    /// Draw entry point called by draw; initFunc sets it to drawFunc.
    /// </summary>
    private SearchList.CallMain m_draw;
    /// <summary>
    /// True while a search chain runs. main returns at once, so no input is read until an error
    /// callback or createEndCall2 clears it.
    /// </summary>
    private bool m_connect;
    /// <summary>
    /// On-screen keyboard session. While it is set, main only pumps it and drops it when it reports
    /// its end; its callback writes back into the input fields.
    /// </summary>
    private KeyInputManager_friend m_keyInputManager;
    /// <summary>
    /// Per-frame logic entry point. initFunc first stores a delegate that only replaces itself with
    /// mainFunc, so mainFunc first runs on the second call of main.
    /// </summary>
    private SearchList.CallMain m_main;
    /// <summary>
    /// Input of the current frame. main stores it so mainFunc, touchSlideFonc and the dialog can
    /// read it.
    /// </summary>
    protected ValteRioInput m_input;
    /// <summary>
    /// Whether drawFunc shows the page arrows. pageReset sets it when either direction is open.
    /// </summary>
    private bool m_pageDrawFlag;
    /// <summary>
    /// pageReset sets this when the page is not page 1. mainFunc only accepts the previous-page
    /// button while it is true.
    /// </summary>
    private bool m_prevpageFlag;
    /// <summary>
    /// pageReset sets this when entries exist past the current page.
    /// </summary>
    private bool m_nextpageFlag;
    /// <summary>
    /// Rows per page. The paging code uses the literal 20 with this same meaning.
    /// </summary>
    private const int ListViweMax = 20;
    private string m_caution_text = string.Empty;
    /// <summary>
    /// Scrolling frame that hosts the result rows. It calls listMain and listDraw, and its m_scroll
    /// is the offset changed by auto-scroll, drags and page slides.
    /// </summary>
    private ValteRioWindowFrame m_listFrame = new ValteRioWindowFrame();
    /// <summary>
    /// Guide line drawn inside the list frame. Its text changes when the friend limit is reached.
    /// </summary>
    private GuideObject m_guideObj;
    /// <summary>
    /// True while the guide shows the friend-limit text, so setString runs once per change and not
    /// every frame.
    /// </summary>
    private bool m_guideUpdate;
    /// <summary>
    /// Last search kind, using the SearchType numbering: 1 name, 2 ID, 3 level.
    /// </summary>
    private int m_searchType;
    /// <summary>
    /// Current dialog, created by setCaution or setCautionSingle. State 30 feeds it input, and
    /// drawFunc draws it above everything else.
    /// </summary>
    private CautionObject m_caution;
    /// <summary>
    /// Optional listener that ListUpDateCall invokes with true.
    /// </summary>
    public SearchList.Callback m_callFlag;
    /// <summary>
    /// Anchor positions for the right-hand buttons. The request button uses index 0, the level
    /// search button index 1 and the return button index 3.
    /// </summary>
    public UnityEngine.Vector3[] ButtonPos = new UnityEngine.Vector3[]
    {
        new UnityEngine.Vector3(630f, 80f, 0f),
        new UnityEngine.Vector3(630f, 180f, 0f),
        new UnityEngine.Vector3(630f, 280f, 0f),
        new UnityEngine.Vector3(630f, 380f, 0f)
    };
    /// <summary>
    /// Full current result set across all pages. pageReset builds rows from a 20-entry window of
    /// it.
    /// </summary>
    private List<FriendInfo> m_friendInfoList = new List<FriendInfo>();
    /// <summary>
    /// Row objects for the visible page only: at most 20, with a 21st added for a moment by state
    /// 10.
    /// </summary>
    private List<FriendListBaseObject> m_list = new List<FriendListBaseObject>();
    /// <summary>
    /// Users to drop from search results: existing friends, pending applications and the player.
    /// The chain that ends in createEndCall2 gathers them.
    /// </summary>
    private List<FriendInfo> m_exclusion_friendInfoList = new List<FriendInfo>();
    /// <summary>
    /// 1-based page number. m_pageNumMax is at least 1 even with no results.
    /// </summary>
    private int m_pageNumNow = 1;
    private int m_pageNumMax = 1;
    /// <summary>
    /// Position the requested row had before it slid out. State 10 moves the row after it to this
    /// position.
    /// </summary>
    private UnityEngine.Vector2 m_savepos = new UnityEngine.Vector2(0f, 0f);
    private SpriteAnimeObject m_base = new SpriteAnimeObject();
    private ValteRioTouchButton m_name = new ValteRioTouchButton();
    private ValteRioTouchButton m_name_input = new ValteRioTouchButton();
    private ValteRioTouchButton m_id = new ValteRioTouchButton();
    private ValteRioTouchButton m_id_input = new ValteRioTouchButton();
    private ValteRioTouchButton m_topbutton = new ValteRioTouchButton();
    private ValteRioTouchButton m_middlebutton = new ValteRioTouchButton();
    private ValteRioTouchButton m_returnbutton = new ValteRioTouchButton();
    private ValteRioTouchButton m_prevpagebutton = new ValteRioTouchButton();
    private ValteRioTouchButton m_nextpagebutton = new ValteRioTouchButton();
    /// <summary>
    /// Runs the row slide animations. States 10 and 20 update it and wait for isAllEnd.
    /// </summary>
    private ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();
    /// <summary>
    /// Link target for the selected row's slide-out animation. State 10 copies its m_pos onto that
    /// row each frame.
    /// </summary>
    private SearchList.TransObject m_basePos = new SearchList.TransObject();
    /// <summary>
    /// Link targets for row moves, one per row slot: 20 page rows, plus index 20 for the extra row
    /// added in state 10.
    /// </summary>
    private SearchList.TransObject[] m_subPos = new SearchList.TransObject[]
    {
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject(),
        new SearchList.TransObject()
    };
    public static SearchList.CallBack keyCall = null;
    /// <summary>
    /// Only stores the owning scene; the widgets are built in init.
    /// </summary>
    public SearchList(MenuScene scene)
    {
        this.m_manager = scene;
    }
    /// <summary>
    /// Runs before the scene opens. It counts current friends and then, chained from that, pending
    /// applications into m_friend_all_num.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[]
        {
            this.createLoadFriendListThread2(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
        };
    }
    public override void init()
    {
        this.initFunc();
    }
    /// <summary>
    /// Builds every widget and puts the scene in state 0. The name and ID labels are invisible
    /// touch areas (no texture, zero-alpha colour) laid along the top: label 0 to 100, name field
    /// 105 to 375, ID label 378 to 478, ID field 480 to 607. Example: the name field's centre x is
    /// 270 / 2 + 105 = 240.
    /// </summary>
    private void initFunc()
    {
        this.m_manager.test = "禮物清單！";
        this.m_state = 0;
        this.m_base = new SpriteAnimeObject();
        this.m_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
        this.m_base.ChangeSeq(21);
        this.m_base.m_pos = new UnityEngine.Vector3(0f, 0f, 0f);
        this.m_name.Height = 55f;
        this.m_name.Width = 100f;
        this.m_name.Pos = new UnityEngine.Vector3(this.m_name.Width / 2f, this.m_name.Height / 2f + 5f, 0f);
        this.m_name.ImageColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0f);
        this.m_name.EnableText = false;
        this.m_name.EnableTexture = false;
        this.m_name.m_touchSe = 4;
        this.m_name_input.Text = string.Empty;
        this.m_name_input.Height = 55f;
        this.m_name_input.Width = 270f;
        this.m_name_input.isTextClamp2 = true;
        this.m_name_input.Pos = new UnityEngine.Vector3(this.m_name_input.Width / 2f + 105f, this.m_name_input.Height / 2f + 5f, 0f);
        this.m_name_input.TextColor = new UnityEngine.Color(0f, 0f, 0f, 1f);
        this.m_name_input.EnableTexture = false;
        this.m_name_input.EnableText = true;
        this.m_name_input.m_anchor = TextAnchor.MiddleCenter;
        this.m_name_input.m_touchSe = 4;
        this.m_id.Height = 55f;
        this.m_id.Width = 100f;
        this.m_id.Pos = new UnityEngine.Vector3(this.m_id.Width / 2f + 378f, this.m_id.Height / 2f + 5f, 0f);
        this.m_id.ImageColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0f);
        this.m_id.EnableText = false;
        this.m_id.EnableTexture = false;
        this.m_id.m_touchSe = 4;
        this.m_id_input.Text = string.Empty;
        this.m_id_input.Height = 55f;
        this.m_id_input.Width = 127f;
        this.m_id_input.isTextClamp = true;
        this.m_id_input.Pos = new UnityEngine.Vector3(this.m_id_input.Width / 2f + 480f, this.m_id_input.Height / 2f + 5f, 0f);
        this.m_id_input.TextColor = new UnityEngine.Color(0f, 0f, 0f, 1f);
        this.m_id_input.EnableTexture = false;
        this.m_id_input.EnableText = true;
        this.m_id_input.m_anchor = TextAnchor.MiddleCenter;
        this.m_id_input.m_touchSe = 4;
        SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
        spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        spriteAnimeObject.ChangeSeq(14);
        spriteAnimeObject.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        spriteAnimeObject.m_pos = this.ButtonPos[0];
        spriteAnimeObject.Update();
        this.m_topbutton.Text = string.Empty;
        this.m_topbutton.Height = 80f;
        this.m_topbutton.Width = 80f;
        this.m_topbutton.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
        this.m_topbutton.noTouchIndex = 14;
        this.m_topbutton.onTouchIndex = 15;
        this.m_topbutton.Pos = this.ButtonPos[0];
        this.m_topbutton.m_touchSe = 4;
        // The request button starts inactive and dimmed. The end of mainFunc enables it once there
        // are rows and the friend limit is not reached.
        this.m_topbutton.m_active = false;
        this.m_topbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
        SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
        spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        spriteAnimeObject2.ChangeSeq(50);
        spriteAnimeObject2.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        spriteAnimeObject2.m_pos = this.ButtonPos[0];
        spriteAnimeObject2.Update();
        this.m_middlebutton.Text = string.Empty;
        this.m_middlebutton.Height = 80f;
        this.m_middlebutton.Width = 80f;
        this.m_middlebutton.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
        this.m_middlebutton.noTouchIndex = 50;
        this.m_middlebutton.onTouchIndex = 51;
        this.m_middlebutton.Pos = this.ButtonPos[1];
        this.m_middlebutton.m_touchSe = 4;
        SpriteAnimeObject spriteAnimeObject3 = new SpriteAnimeObject();
        spriteAnimeObject3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        spriteAnimeObject3.ChangeSeq(4);
        spriteAnimeObject3.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        spriteAnimeObject3.m_pos = this.ButtonPos[3];
        spriteAnimeObject3.Update();
        this.m_returnbutton.Text = string.Empty;
        this.m_returnbutton.Height = 80f;
        this.m_returnbutton.Width = 80f;
        this.m_returnbutton.setSpriteAnime(spriteAnimeObject3, 0f, 0f, false, false);
        this.m_returnbutton.noTouchIndex = 4;
        this.m_returnbutton.onTouchIndex = 5;
        this.m_returnbutton.Pos = this.ButtonPos[3];
        this.m_returnbutton.m_touchSe = 3;
        SpriteAnimeObject spriteAnimeObject4 = new SpriteAnimeObject();
        spriteAnimeObject4.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
        spriteAnimeObject4.ChangeSeq(23);
        // The page arrows sit at the left and right edges. drawFunc shows them only while
        // m_pageDrawFlag is set.
        this.m_prevpagebutton.setSpriteAnime(spriteAnimeObject4, 0.7f, 0.5f, false, false);
        this.m_prevpagebutton.Height = 120f;
        this.m_prevpagebutton.Width = 50f;
        this.m_prevpagebutton.noTouchIndex = 23;
        this.m_prevpagebutton.onTouchIndex = 23;
        this.m_prevpagebutton.Pos = new UnityEngine.Vector3(20f, 300f, 0f);
        this.m_prevpagebutton.m_touchSe = 1;
        SpriteAnimeObject spriteAnimeObject5 = new SpriteAnimeObject();
        spriteAnimeObject5.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
        spriteAnimeObject5.ChangeSeq(22);
        this.m_nextpagebutton.setSpriteAnime(spriteAnimeObject5, 0.35f, 0.5f, false, false);
        this.m_nextpagebutton.Height = 120f;
        this.m_nextpagebutton.Width = 50f;
        this.m_nextpagebutton.noTouchIndex = 22;
        this.m_nextpagebutton.onTouchIndex = 22;
        this.m_nextpagebutton.Pos = new UnityEngine.Vector3(600f, 300f, 0f);
        this.m_nextpagebutton.m_touchSe = 1;
        this.m_guideObj = GuideObject.createObject("申請朋友。", 620f);
        this.m_guideObj.m_pos.set(0f, 5f, 0f);
        // The frame calls listMain and listDraw for its content, so row hit tests and drawing
        // happen in the frame's scrolled space.
        this.m_listFrame.addObject(new ValteRioCallBackObject(new ValteRioCallBackObject.MainCallBack(this.listMain), new ValteRioCallBackObject.DrawCallBack(this.listDraw)));
        this.m_listFrame.m_pos = new ValteRio.Math.Vector3(0f, 65f, 0f);
        this.m_listFrame.WidthMax = 720f;
        this.m_listFrame.HeightMax = 430f;
        this.m_listFrame.Width = 720f;
        this.m_listFrame.Height = 430f;
        this.m_listFrame.drawScrollBerWidth = false;
        this.m_listFrame.drawScrollBerHeight = false;
        this.m_listFrame.m_frameColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0f);
        // Deferred start: the first main call only swaps in mainFunc, which gives one idle frame
        // after init.
        this.m_main = delegate
        {
            this.m_main = new SearchList.CallMain(this.mainFunc);
        };
        this.m_draw = new SearchList.CallMain(this.drawFunc);
    }
    /// <summary>
    /// Runs one thumbnail delete per step while the step plus m_listStartNumPrev stays below
    /// m_list.Count, at most 20 times. sideSlideFunc calls it just before rebuilding the page.
    /// </summary>
    public void deleteTextrue()
    {
        for (int i = 0; i < 20; i++)
        {
            if (i + this.m_listStartNumPrev >= this.m_list.Count)
            {
                break;
            }
            ValteRioTextureManager.deleteTexture(GameParameter.createUnitThumbnailPath(0, false));
        }
    }
    /// <summary>
    /// Rebuilds m_list from the 20-entry window that starts at m_listStartNum, then recomputes
    /// paging. Rows stack at y = 55 + i * 110, and the scroll height is 415 + rows * 110. Example:
    /// 45 results give (45 + 19) / 20 = 3 pages. On page 3 the start is 40, 5 rows are built and
    /// HeightMax is 965; the previous arrow is on and the next arrow is off, since 45 is not above
    /// 60. Passing reset=true also returns to page 1 and scroll y 0.
    /// </summary>
    public void pageReset(bool reset = false)
    {
        if (reset)
        {
            this.m_listStartNum = 0;
            this.m_pageNumNow = 1;
            this.m_listFrame.m_scroll.y = 0f;
        }
        this.m_list.Clear();
        for (int i = 0; i < 20; i++)
        {
            if (i + this.m_listStartNum >= this.m_friendInfoList.Count)
            {
                break;
            }
            FriendListBaseObject friendListBaseObject = new FriendListBaseObject();
            friendListBaseObject = FriendListBaseObject.createObject(this.m_friendInfoList[i + this.m_listStartNum], 5);
            friendListBaseObject.m_pos = new UnityEngine.Vector2(50f, (float)(55 + i * 110));
            friendListBaseObject.upDate();
            this.m_list.Add(friendListBaseObject);
        }
        this.m_listFrame.HeightMax = 415 + this.m_list.Count * 110;
        // Ceiling division. With no results it gives 0, which the next check raises to 1.
        this.m_pageNumMax = (this.m_friendInfoList.Count + 20 - 1) / 20;
        if (this.m_pageNumMax <= 0)
        {
            this.m_pageNumMax = 1;
        }
        this.m_pageDrawFlag = false;
        this.m_prevpageFlag = false;
        this.m_nextpageFlag = false;
        if (this.m_pageNumNow != 1)
        {
            this.m_prevpageFlag = true;
            this.m_pageDrawFlag = true;
        }
        if (this.m_friendInfoList.Count > this.m_listStartNum + 20)
        {
            this.m_nextpageFlag = true;
            this.m_pageDrawFlag = true;
        }
        // The selection returns to the page's first row whenever the page is rebuilt. Callers that
        // need to keep the selection save it before calling this.
        this.m_listSelectNoNow = this.m_listStartNum;
    }
    /// <summary>
    /// Input gating runs in a fixed priority each frame. A playing button animation, then a running
    /// search, then an open keyboard each take the whole frame. Only after these does the frame
    /// reach drags, page slides and mainFunc, in that order.
    /// </summary>
    public override void main(ValteRioInput input)
    {
        if (this.m_touch_button_anim != null)
        {
            if (this.m_touch_button_anim.isEnd())
            {
                this.m_touch_button_anim = null;
            }
            return;
        }
        if (this.m_connect)
        {
            return;
        }
        if (this.m_keyInputManager != null)
        {
            this.m_keyInputManager.main();
            if (this.m_keyInputManager.isEnd())
            {
                this.m_keyInputManager = null;
            }
            return;
        }
        // Stored before touchSlideFonc, because that method reads this field rather than the
        // parameter.
        this.m_input = input;
        if (this.m_main != null)
        {
            this.m_guideObj.main();
            if (this.touchSlideFonc())
            {
                return;
            }
            if (this.m_sideSlideFlag)
            {
                this.sideSlideFunc();
                return;
            }
            this.m_main();
        }
    }
    /// <summary>
    /// States 0 and 1 are one-frame warm-ups before list control in state 2; 3 and 4 likewise delay
    /// the pop back to the previous scene. States 10 and 20 animate a row out after a request, 30
    /// hands the frame to the dialog, 31 returns to 2 after OK, and 40 starts a request after the
    /// dialog's yes. Every path that does not return early ends in the request-button refresh below
    /// the switch.
    /// </summary>
    private void mainFunc()
    {
        switch (this.m_state)
        {
            case 0:
                this.m_state = 1;
                break;
            case 1:
                this.m_state = 2;
                break;
            case 2:
                // The frame processes scroll and row selection before any button check, so a touch
                // can change the selection in the same frame as a button press.
                this.m_listFrame.main(this.m_input);
                if (this.m_returnbutton.isTouchUp(this.m_input) || this.m_input.isBackKey())
                {
                    this.m_state = 3;
                }
                else if (this.m_name.isTouchUp(this.m_input))
                {
                    // The press animation blocks main until it ends, but the search itself starts
                    // in this same frame.
                    this.m_touch_button_anim = new SpriteAnimeObject();
                    this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
                    this.m_touch_button_anim.ChangeSeq(33);
                    this.m_touch_button_anim.m_pos.Set(0f, 0f, 0f);
                    // An empty name falls back to the level search.
                    if (this.m_name_input.Text == string.Empty)
                    {
                        this.m_searchType = 3;
                        this.m_list.Clear();
                        this.searchLevelAccess();
                        return;
                    }
                    this.m_searchType = 1;
                    this.m_list.Clear();
                    this.searchNameAccess();
                }
                else if (this.m_id.isTouchUp(this.m_input))
                {
                    // The ID must fit an int before createLoadSearchListIdThread parses it with
                    // int.Parse. For example, 3000000000 is above 2147483647, so a caution is
                    // shown and no search starts.
                    if (this.m_id_input.Text.Count<char>() >= 1)
                    {
                        long inputId = long.Parse(this.m_id_input.Text);
                        if (2147483647L < inputId)
                        {
                            this.m_state = 30;
                            this.setCautionSingle("此ＩＤ不存在。", string.Empty);
                            return;
                        }
                    }
                    this.m_touch_button_anim = new SpriteAnimeObject();
                    this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
                    this.m_touch_button_anim.ChangeSeq(34);
                    this.m_touch_button_anim.m_pos.Set(0f, 0f, 0f);
                    // An empty ID also falls back to the level search.
                    if (this.m_id_input.Text == string.Empty)
                    {
                        this.m_searchType = 3;
                        this.m_list.Clear();
                        this.searchLevelAccess();
                        return;
                    }
                    this.m_searchType = 2;
                    this.m_list.Clear();
                    this.searchIdAccess();
                }
                else if (this.m_name_input.isTouchUp(this.m_input))
                {
                    // The callback runs when the keyboard finishes. Both checks can fire, and the
                    // second setCautionSingle replaces the first dialog, so only the length notice
                    // is left. Example: a 15-character name with no characters removed keeps its
                    // first 12 and shows the length caution.
                    this.m_keyInputManager = new KeyInputManager_friend(this.m_name_input.Text, TouchScreenKeyboardType.Default, delegate(string str)
                    {
                        int length = str.Length;
                        this.m_name_input.Text = KeyInputManager_friend.convertFriendName(str);
                        if (length != this.m_name_input.Text.Length)
                        {
                            this.m_state = 30;
                            this.setCautionSingle("無法使用文字已經刪除。\n您可使用文字及英數。", string.Empty);
                        }
                        if (this.m_name_input.Text.Length > 12)
                        {
                            this.m_name_input.Text = this.m_name_input.Text.Remove(12);
                            this.m_state = 30;
                            this.setCautionSingle("１２字數超過的部分已經刪除。\n暱稱請輸入在１２字以內。", string.Empty);
                        }
                    });
                    return;
                }
                else
                {
                    if (this.m_id_input.isTouchUp(this.m_input))
                    {
                        // Unlike the name callback, removing a character returns early, so the
                        // 10-digit cut only happens when no character was removed.
                        this.m_keyInputManager = new KeyInputManager_friend(this.m_id_input.Text, TouchScreenKeyboardType.Default, delegate(string str)
                        {
                            KeyInputManager.isFont(str);
                            int length = str.Length;
                            this.m_id_input.Text = KeyInputManager_friend.convertFriendId(str);
                            if (length != this.m_id_input.Text.Length)
                            {
                                this.m_state = 30;
                                this.setCautionSingle("無法使用文字已經刪除。\nID請請輸入半形數字。", string.Empty);
                                return;
                            }
                            if (this.m_id_input.Text.Length > 10)
                            {
                                this.m_id_input.Text = this.m_id_input.Text.Remove(10);
                                this.m_state = 30;
                                this.setCautionSingle("１０位數以上部分已經刪除。\nID請輸入在１０位數以內喔。", string.Empty);
                                return;
                            }
                        });
                        return;
                    }
                    if (this.m_topbutton.isTouchUp(this.m_input))
                    {
                        // With no rows there is nothing to request. Returning here also skips the
                        // button refresh at the end of this frame.
                        if (this.m_list.Count == 0)
                        {
                            return;
                        }
                        // The dialog sets state 40 on yes and state 2 on no.
                        this.m_state = 30;
                        this.setCaution("向這個使用者申請好友嗎？", 40, 2);
                    }
                    else if (this.m_middlebutton.isTouchUp(this.m_input))
                    {
                        // The middle button runs the level search and ignores both input fields.
                        this.m_searchType = 3;
                        this.m_list.Clear();
                        this.searchLevelAccess();
                    }
                    else if (this.m_prevpageFlag && this.m_prevpagebutton.isTouchUp(this.m_input))
                    {
                        this.prevPage();
                    }
                    else if (this.m_nextpageFlag && this.m_nextpagebutton.isTouchUp(this.m_input))
                    {
                        this.nextPage();
                    }
                }
                break;
            case 3:
                this.m_state = 4;
                break;
            case 4:
                // Leaves this sub-scene through the manager.
                this.m_manager.popScene(1);
                break;
            // The selected row follows m_basePos while it slides to x -900. When that animation
            // ends, each row below it is queued to move up one slot: the first to m_savepos, and
            // each later row to the position of the row above it.
            case 10:
                this.m_animManager.update();
                this.m_list[this.m_listSelectNoNow % 20].m_pos = new UnityEngine.Vector2(this.m_basePos.m_pos.x, this.m_basePos.m_pos.y);
                if (!this.m_animManager.isAllEnd())
                {
                    break;
                }
                for (int i = 0; i < this.m_list.Count; i++)
                {
                    if (i > this.m_listSelectNoNow % 20)
                    {
                        if (i == this.m_listSelectNoNow % 20 + 1)
                        {
                            this.setAnimetionObject_subpos(i, this.m_list[i].m_pos.x, this.m_list[i].m_pos.y, 0f, 10, this.m_savepos.x, this.m_savepos.y, 0f);
                        }
                        else
                        {
                            this.setAnimetionObject_subpos(i, this.m_list[i].m_pos.x, this.m_list[i].m_pos.y, 0f, 10, this.m_list[i - 1].m_pos.x, this.m_list[i - 1].m_pos.y, 0f);
                        }
                    }
                }
                // On any page but the last, a 21st row is built below the page and also queued to
                // slide to m_savepos. It lands at index 20 because a non-last page holds exactly
                // 20 rows, and m_subPos has a slot 20 for it.
                if (this.m_pageNumNow != this.m_pageNumMax)
                {
                    FriendListBaseObject friendListBaseObject = new FriendListBaseObject();
                    friendListBaseObject = FriendListBaseObject.createObject(this.m_friendInfoList[this.m_listSelectNoNow + 1], 5);
                    friendListBaseObject.m_pos = new UnityEngine.Vector2(50f, (float)(45 + (this.m_listSelectNoNow % 20 + 1) * 120));
                    friendListBaseObject.upDate();
                    this.m_list.Add(friendListBaseObject);
                    this.setAnimetionObject_subpos(20, this.m_list[20].m_pos.x, this.m_list[20].m_pos.y, 0f, 10, this.m_savepos.x, this.m_savepos.y, 0f);
                }
                this.m_state = 20;
                break;
            // Copies the animated slot positions onto the rows below the selection each frame
            // until every animation ends. The two early returns keep the state at 20 while the
            // result list is empty or the selection is past its end.
            case 20:
                this.m_animManager.update();
                if (this.m_friendInfoList.Count == 0)
                {
                    return;
                }
                if (this.m_listSelectNoNow > this.m_friendInfoList.Count)
                {
                    return;
                }
                for (int j = 0; j < this.m_list.Count; j++)
                {
                    if (j > this.m_listSelectNoNow % 20)
                    {
                        this.m_list[j].m_pos = new UnityEngine.Vector2(this.m_subPos[j].m_pos.x, this.m_subPos[j].m_pos.y);
                    }
                }
                if (!this.m_animManager.isAllEnd())
                {
                    break;
                }
                // The row index is taken before pageReset, because pageReset resets the selection
                // to the page's first row.
                int listSelectNoNow = this.m_listSelectNoNow % 20;
                // The entry is removed and the page rebuilt only now; the temporary 21st row goes
                // away with the old m_list.
                this.m_friendInfoList.RemoveAt(this.m_listSelectNoNow);
                this.pageReset(false);
                // The selection keeps its row if that row still exists, otherwise it moves to the
                // last row. Example: with 21 results on page 2 (start 20), removing entry 20
                // leaves 20 results, page 2 gets no rows, and m_pageNumMax becomes 1. Since 2
                // equals 1 + 1, the code steps back to page 1 with start 0 and selects entry 0.
                if (listSelectNoNow > this.m_list.Count - 1)
                {
                    this.m_listSelectNoNow = this.m_listStartNum + this.m_list.Count - 1;
                }
                else
                {
                    this.m_listSelectNoNow = this.m_listStartNum + listSelectNoNow;
                }
                if (this.m_list.Count - 1 < 0)
                {
                    if (this.m_pageNumNow > 1 && this.m_pageNumNow == this.m_pageNumMax + 1)
                    {
                        this.m_pageNumNow--;
                        this.m_listStartNum -= 20;
                        this.pageReset(false);
                    }
                    this.m_listSelectNoNow = this.m_listStartNum;
                }
                this.m_state = 2;
                break;
            case 30:
                // While the dialog is open, only it reads input, and its buttons move the state
                // on.
                this.m_caution.main(this.m_input);
                break;
            case 31:
                this.m_state = 2;
                break;
            // Entered from the dialog's yes. It starts the selected row sliding to x -900 over 10
            // frames, saves where the row was, and sends the request while states 10 and 20
            // animate.
            case 40:
            {
                int selectIndex = this.m_listSelectNoNow % 20;
                this.setAnimetionObject_pos(this.m_list[selectIndex].m_pos.x, this.m_list[selectIndex].m_pos.y, 0f, 10, -900f, this.m_list[selectIndex].m_pos.y, 0f);
                this.m_savepos = this.m_list[selectIndex].m_pos;
                this.m_state = 10;
                this.friendRequestAccess();
                break;
            }
        }
        // Request-button refresh. The button is disabled and dimmed when the page is empty;
        // otherwise it is enabled, then disabled again when the friend count is at m_friend_max,
        // with the guide text switched once through m_guideUpdate.
        if (this.m_list.Count == 0)
        {
            this.m_topbutton.m_active = false;
            this.m_topbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
        }
        else
        {
            this.m_topbutton.m_active = true;
            this.m_topbutton.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
            if (this.m_friend_all_num >= GlobalDatas.m_userdata.m_friend_max)
            {
                if (this.m_topbutton.m_active)
                {
                    this.m_topbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
                    this.m_topbutton.m_active = false;
                    if (!this.m_guideUpdate)
                    {
                        this.m_guideUpdate = true;
                        this.m_guideObj.setString("現在的朋友數量已經全滿了，無法再申請朋友。");
                    }
                }
            }
            else if (!this.m_topbutton.m_active)
            {
                this.m_topbutton.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_topbutton.m_active = true;
                if (this.m_guideUpdate)
                {
                    this.m_guideUpdate = false;
                    this.m_guideObj.setString("申請朋友。");
                }
            }
        }
    }
    public override void draw()
    {
        if (this.m_draw != null)
        {
            this.m_draw();
        }
    }
    /// <summary>
    /// Draws back to front: background, base sprite, page arrows, the list frame with its rows, the
    /// search fields and buttons, the press animation and, last, the dialog.
    /// </summary>
    private void drawFunc()
    {
        ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_trade.png", 0f, 0f, 720f, 480f, 10f, ValteRio.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
        this.m_base.Draw();
        if (this.m_pageDrawFlag)
        {
            // A disabled arrow is dimmed to 32 rather than hidden, so both arrows show whenever
            // either direction is open.
            this.m_prevpagebutton.m_object.color = (this.m_prevpageFlag ? new SpriteAnimetion.Color(128f, 128f, 128f, 255f) : new SpriteAnimetion.Color(32f, 32f, 32f, 255f));
            this.m_nextpagebutton.m_object.color = (this.m_nextpageFlag ? new SpriteAnimetion.Color(128f, 128f, 128f, 255f) : new SpriteAnimetion.Color(32f, 32f, 32f, 255f));
            this.m_prevpagebutton.draw();
            this.m_nextpagebutton.draw();
        }
        this.m_listFrame.draw();
        this.m_name.draw();
        this.m_name_input.draw();
        this.m_id.draw();
        this.m_id_input.draw();
        this.m_topbutton.draw();
        this.m_middlebutton.draw();
        this.m_returnbutton.draw();
        if (this.m_touch_button_anim != null)
        {
            // The press animation advances only here in draw; main just polls isEnd.
            this.m_touch_button_anim.Update();
            this.m_touch_button_anim.Draw();
        }
        if (this.m_caution != null)
        {
            this.m_caution.draw();
        }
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
    public override void onGui()
    {
    }
    /// <summary>
    /// Called by m_listFrame each frame in state 2. While touching, it hit-tests every row and the
    /// last row under the touch wins; when not touching, it eases the scroll toward the selected
    /// row. It returns 0 in every case.
    /// </summary>
    public int listMain(ValteRioInput input)
    {
        if (this.m_list.Count <= 0)
        {
            return 0;
        }
        if (input.isTouch(0))
        {
            int selectNo = this.m_listSelectNoNow;
            for (int i = 0; i < this.m_list.Count; i++)
            {
                if (this.m_list[i].isTouch(input.m_touchOffset.x + 300f, input.m_touchOffset.y + 180f))
                {
                    selectNo = i + this.m_listStartNum;
                }
            }
            this.m_listSelectNoNow = selectNo;
        }
        else
        {
            int selectIndex = this.m_listSelectNoNow % 20;
            // The target is the selected row's y minus 80, kept between 0 and the maximum scroll,
            // and the scroll moves at most 10 per frame toward it. Example: a full page has
            // HeightMax 2615, so the maximum scroll is 2185; row 5 sits at 605, which gives target
            // 525, reached in 10-pixel steps.
            float targetScroll = ValteRio.Math.Common.CLAMP(this.m_listFrame.HeightMax - this.m_listFrame.Height, 0f, this.m_list[selectIndex].m_pos.y - 80f);
            this.m_listFrame.m_scroll.set(0f, this.m_listFrame.m_scroll.y + ValteRio.Math.Common.CLAMP(10f, -10f, targetScroll - this.m_listFrame.m_scroll.y), 0f);
        }
        // Releasing on a row selects it, and the return values 1 and 2 from isTouchUp are handled
        // the same. The row that is already selected is skipped.
        for (int j = 0; j < this.m_friendInfoList.Count; j++)
        {
            if (j >= this.m_list.Count<FriendListBaseObject>())
            {
                break;
            }
            if (this.m_listSelectNoNow != j + this.m_listStartNum)
            {
                byte touchResult = this.m_list[j].isTouchUp(input);
                if (touchResult == 1)
                {
                    this.m_listSelectNoNow = j + this.m_listStartNum;
                    break;
                }
                if (touchResult == 2)
                {
                    this.m_listSelectNoNow = j + this.m_listStartNum;
                    break;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Draws only the rows inside the visible band (top to top + 95), resetting their highlight,
    /// then highlights the selected row. Finding that row by modulo 20 relies on the selection
    /// being on the current page.
    /// </summary>
    public void listDraw(ValteRio.Math.Vector3 scroll)
    {
        this.m_guideObj.draw(scroll.x);
        for (int i = 0; i < this.m_list.Count; i++)
        {
            if (this.m_listFrame.drawScope(this.m_list[i].m_pos.y, this.m_list[i].m_pos.y + 95f))
            {
                this.m_list[i].draw_search();
                this.m_list[i].setActivityColor(false);
            }
        }
        if (this.m_list.Count > 0)
        {
            this.m_list[this.m_listSelectNoNow % 20].setActivityColor(true);
        }
    }
    /// <summary>
    /// Queues a one-key move from (px, py, pz) to (ex, ey, ez) over frame frames, written into
    /// m_basePos; the move does not loop.
    /// </summary>
    private void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez)
    {
        ValteRioAnimetionObject valteRioAnimetionObject = new ValteRioAnimetionObject(new ValteRio.Math.Vector4(px, py, pz, 1f), new ValteRio.Math.Vector4(0f, 0f, 0f, 0f), new ValteRio.Math.Vector4(1f, 1f, 1f, 1f), new ValteRio.Math.Vector4(0.5f, 0.5f, 0.5f, 1f));
        valteRioAnimetionObject.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new ValteRio.Math.Vector4(ex, ey, ez, 0f)));
        valteRioAnimetionObject.m_linkObject = this.m_basePos;
        valteRioAnimetionObject.isLoop = false;
        this.m_animManager.addObject(new ValteRioAnimObjManager.ListObject(valteRioAnimetionObject, true));
        this.m_animManager.linkUpdate();
    }
    /// <summary>
    /// Same as setAnimetionObject_pos but writes into m_subPos[index], so index must be 0 to 20.
    /// </summary>
    private void setAnimetionObject_subpos(int index, float px, float py, float pz, int frame, float ex, float ey, float ez)
    {
        ValteRioAnimetionObject valteRioAnimetionObject = new ValteRioAnimetionObject(new ValteRio.Math.Vector4(px, py, pz, 1f), new ValteRio.Math.Vector4(0f, 0f, 0f, 0f), new ValteRio.Math.Vector4(1f, 1f, 1f, 1f), new ValteRio.Math.Vector4(0.5f, 0.5f, 0.5f, 1f));
        valteRioAnimetionObject.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new ValteRio.Math.Vector4(ex, ey, ez, 0f)));
        valteRioAnimetionObject.m_linkObject = this.m_subPos[index];
        valteRioAnimetionObject.isLoop = false;
        this.m_animManager.addObject(new ValteRioAnimObjManager.ListObject(valteRioAnimetionObject, true));
        this.m_animManager.linkUpdate();
    }
    /// <summary>
    /// Moves the page counter and start index forward and starts the slide. The visible rows change
    /// only when sideSlideFunc calls pageReset partway through the slide. On the last page it
    /// returns false and leaves the page unchanged.
    /// </summary>
    public bool nextPage()
    {
        this.m_pageNumNow++;
        if (this.m_pageNumNow > this.m_pageNumMax)
        {
            this.m_pageNumNow = this.m_pageNumMax;
            return false;
        }
        this.m_listStartNumPrev = this.m_listStartNum;
        this.m_listStartNum += 20;
        this.m_sideSlideFlag = true;
        this.m_sideSlideMode = 0;
        return true;
    }
    /// <summary>
    /// Mirror of nextPage; it returns false on page 1.
    /// </summary>
    public bool prevPage()
    {
        this.m_pageNumNow--;
        if (this.m_pageNumNow < 1)
        {
            this.m_pageNumNow = 1;
            return false;
        }
        this.m_listStartNumPrev = this.m_listStartNum;
        this.m_listStartNum -= 20;
        this.m_sideSlideFlag = true;
        this.m_sideSlideMode = 1;
        return true;
    }
    /// <summary>
    /// Each frame moves scroll x by a third of the remaining distance, at least 5. Mode 0 pushes
    /// toward 580; once past it, the scroll jumps to -580, the page is rebuilt, and mode 2 brings
    /// it back to 0 from the other side. Example from 0: steps of 193, 129 and 86 give 193, 322 and
    /// 408. Mode 1 mirrors this toward -580 and re-enters at 580.
    /// </summary>
    private void sideSlideFunc()
    {
        if (this.m_sideSlideMode == 0)
        {
            float distance = 580f - this.m_listFrame.m_scroll.x;
            if (distance >= 0f)
            {
                int step = (int)(distance / 3f);
                if (step < 5)
                {
                    step = 5;
                }
                this.m_listFrame.m_scroll.x = this.m_listFrame.m_scroll.x + (float)step;
                this.m_listFrame.m_scroll.set(this.m_listFrame.m_scroll.x, this.m_listFrame.m_scroll.y, 0f);
            }
            else
            {
                this.m_listFrame.m_scroll.set(-580f, 0f, 0f);
                this.deleteTextrue();
                this.pageReset(false);
                // The mode blocks are not chained with else, so mode 2 also runs in this same
                // frame.
                this.m_sideSlideMode = 2;
            }
        }
        if (this.m_sideSlideMode == 1)
        {
            float distance = 580f + this.m_listFrame.m_scroll.x;
            if (distance >= 0f)
            {
                int step = (int)(distance / 3f);
                if (step < 5)
                {
                    step = 5;
                }
                this.m_listFrame.m_scroll.x = this.m_listFrame.m_scroll.x - (float)step;
                this.m_listFrame.m_scroll.set(this.m_listFrame.m_scroll.x, this.m_listFrame.m_scroll.y, 0f);
            }
            else
            {
                this.m_listFrame.m_scroll.set(580f, 0f, 0f);
                this.deleteTextrue();
                this.pageReset(false);
                this.m_sideSlideMode = 2;
            }
        }
        // On reaching 0 the slide ends and the drag state is cleared, which returns control to
        // mainFunc.
        if (this.m_sideSlideMode == 2)
        {
            float scrollX = this.m_listFrame.m_scroll.x;
            if (scrollX < 0f)
            {
                int step = (int)(-scrollX / 3f);
                if (step < 5)
                {
                    step = 5;
                }
                this.m_listFrame.m_scroll.x = this.m_listFrame.m_scroll.x + (float)step;
                if (this.m_listFrame.m_scroll.x < 0f)
                {
                    this.m_listFrame.m_scroll.set(this.m_listFrame.m_scroll.x, this.m_listFrame.m_scroll.y, 0f);
                }
                else
                {
                    this.m_listFrame.m_scroll.set(0f, this.m_listFrame.m_scroll.y, 0f);
                    this.m_sideSlideFlag = false;
                    this.m_sideStartPosX = 0f;
                    this.m_keepInputPos = new UnityEngine.Vector2(0f, 0f);
                    this.m_movemode = 0;
                }
            }
            else if (scrollX >= 0f)
            {
                int step = (int)(scrollX / 3f);
                if (step < 5)
                {
                    step = 5;
                }
                this.m_listFrame.m_scroll.x = this.m_listFrame.m_scroll.x - (float)step;
                if (this.m_listFrame.m_scroll.x > 0f)
                {
                    this.m_listFrame.m_scroll.set(this.m_listFrame.m_scroll.x, this.m_listFrame.m_scroll.y, 0f);
                }
                else
                {
                    this.m_listFrame.m_scroll.set(0f, this.m_listFrame.m_scroll.y, 0f);
                    this.m_sideSlideFlag = false;
                    this.m_sideStartPosX = 0f;
                    this.m_keepInputPos = new UnityEngine.Vector2(0f, 0f);
                    this.m_movemode = 0;
                }
            }
        }
    }
    /// <summary>
    /// Active only while m_movemode is 1. A move follows the finger by adding the x change to the
    /// scroll and returns true, so main skips the rest of the frame. On release, a result of at
    /// least 200 turns to the next page and at most -200 to the previous one; anything else, or a
    /// refused turn, eases back with mode 2. Example: a stored 400 minus a release x of 150 gives
    /// 250, so the next page opens.
    /// </summary>
    public bool touchSlideFonc()
    {
        if (this.m_movemode != 1)
        {
            return false;
        }
        if (this.m_input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_MOVE)
        {
            float moveX = this.m_keepInputPos.x - this.m_input.m_touchPos.x;
            float x = this.m_listFrame.m_scroll.x + moveX;
            float y = this.m_listFrame.m_scroll.y;
            this.m_listFrame.m_scroll.set(x, y, 0f);
            this.m_keepInputPos = this.m_input.m_touchPos;
            return true;
        }
        if (this.m_input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP)
        {
            this.m_sideStartPosX -= this.m_keepInputPos.x;
            if (this.m_sideStartPosX >= 200f)
            {
                if (!this.nextPage())
                {
                    this.m_sideSlideMode = 2;
                    this.m_sideSlideFlag = true;
                }
            }
            else if (this.m_sideStartPosX <= -200f)
            {
                if (!this.prevPage())
                {
                    this.m_sideSlideMode = 2;
                    this.m_sideSlideFlag = true;
                }
            }
            else
            {
                this.m_sideSlideMode = 2;
                this.m_sideSlideFlag = true;
            }
        }
        // Release also returns false, so mainFunc still runs in that frame.
        return false;
    }
    public void setCallBack(SearchList.Callback call)
    {
        this.m_callFlag = call;
    }
    public void ListUpDateCall()
    {
        if (this.m_callFlag != null)
        {
            this.m_callFlag(true);
        }
    }
    /// <summary>
    /// The yes and no callbacks store the given state numbers, so mainFunc acts on the dialog's
    /// result on a later frame. The request button passes 40 and 2.
    /// </summary>
    public void setCaution(string message, byte yes, byte no)
    {
        this.m_caution = CautionObject.createYesNoObject(message, delegate
        {
            this.m_state = yes;
        }, delegate
        {
            this.m_state = no;
        }, string.Empty, 0);
        this.m_caution.update();
    }
    /// <summary>
    /// OK sets state 31, which returns to state 2 on the next frame. The caller sets state 30 so
    /// the dialog receives input.
    /// </summary>
    public void setCautionSingle(string message, string capital = "")
    {
        this.m_caution = CautionObject.createCheckBoxObject(message, "ＯＫ", delegate
        {
            this.m_state = 31;
        }, capital);
    }
    /// <summary>
    /// With the dummy connection it fills three fixed entries and shows page 1 without any network
    /// call. Otherwise it marks a search as running and starts a ticket request followed by the
    /// name query; the success callbacks add the rest of the chain.
    /// </summary>
    private void searchNameAccess()
    {
        if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
        {
            this.m_friendInfoList.Clear();
            if (this.m_friendInfoList.Count == 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    FriendInfo friendInfo = new FriendInfo();
                    friendInfo.user_id = 1 + i;
                    friendInfo.friend_num = 5 + i;
                    friendInfo.friend_num = 10 + i;
                    friendInfo.level = 5 + i;
                    friendInfo.name = "名字搜尋好友" + (i + 1);
                    friendInfo.class_level = 1;
                    this.m_friendInfoList.Add(friendInfo);
                }
            }
            this.pageReset(true);
            return;
        }
        this.m_connect = true;
        this.m_manager.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate
            {
                this.m_connect = false;
                this.m_state = 2;
            }, false, string.Empty),
            this.createLoadSearchListNameThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
        });
    }
    private NetworkThreadObject createLoadSearchListNameThread(bool dummy = true)
    {
        // The request is built inside a lambda, so it reads the name field when the thread builds
        // the request.
        return new NetworkThreadObject(() => new search_friend_name_Q
        {
            user_id = (int)GlobalDatas.m_userdata.m_userID,
            name = this.m_name_input.Text
        }, this.m_manager.createSuccessCall(delegate (GssProtocolBase r)
        {
            if (r == null)
            {
                return;
            }
            search_friend_name_R search_friend_name_R = (search_friend_name_R)r;
            if (search_friend_name_R.success == 0)
            {
                return;
            }
            // Results replace the list only on success. Next the friend list is fetched so that
            // known users can be removed.
            this.m_friendInfoList.Clear();
            for (int i = 0; i < (int)search_friend_name_R.num; i++)
            {
                FriendInfo friendInfo = FriendInfo.createObject(search_friend_name_R.friend_array[i]);
                this.m_friendInfoList.Add(friendInfo);
            }
            this.m_manager.addConnectObject(new NetworkThreadObject[]
            {
                this.createExclusionListThread(dummy)
            });
        }), this.m_manager.createErrorCall(delegate
        {
            // Any error drops the ticket, unblocks main and returns to list control.
            LocalSaveData.deleteTicketID();
            this.m_connect = false;
            this.m_state = 2;
        }), dummy, 200, 0, false, string.Empty);
    }
    /// <summary>
    /// Dummy mode returns one fixed entry.
    /// </summary>
    private void searchIdAccess()
    {
        if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
        {
            this.m_friendInfoList.Clear();
            if (this.m_friendInfoList.Count == 0)
            {
                for (int i = 0; i < 1; i++)
                {
                    FriendInfo friendInfo = new FriendInfo();
                    friendInfo.user_id = 1 + i;
                    friendInfo.friend_num = 5 + i;
                    friendInfo.level = 5 + i;
                    friendInfo.name = "ID搜尋好友" + (i + 1);
                    friendInfo.class_level = 1;
                    this.m_friendInfoList.Add(friendInfo);
                }
            }
            this.pageReset(true);
            return;
        }
        this.m_connect = true;
        this.m_manager.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate
            {
                this.m_connect = false;
                this.m_state = 2;
            }, false, string.Empty),
            this.createLoadSearchListIdThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
        });
    }
    private NetworkThreadObject createLoadSearchListIdThread(bool dummy = true)
    {
        List<int> ids = new List<int>();
        // Parsed when the thread is created; mainFunc already checked the text against the int
        // range.
        ids.Add(int.Parse(this.m_id_input.Text));
        return new NetworkThreadObject(() => new get_friend_info_Q
        {
            num = (short)ids.Count,
            friend_id_array = ids.ToArray()
        }, this.m_manager.createSuccessCall(delegate (GssProtocolBase r)
        {
            if (r == null)
            {
                return;
            }
            get_friend_info_R get_friend_info_R = (get_friend_info_R)r;
            if (get_friend_info_R.success == 0)
            {
                return;
            }
            this.m_friendInfoList.Clear();
            for (int i = 0; i < (int)get_friend_info_R.num; i++)
            {
                // The player's own ID is left out of ID results.
                if (get_friend_info_R.friend_array[i].user_id != GlobalDatas.m_userdata.m_userID)
                {
                    FriendInfo friendInfo = FriendInfo.createObject(get_friend_info_R.friend_array[i]);
                    this.m_friendInfoList.Add(friendInfo);
                }
            }
            this.m_manager.addConnectObject(new NetworkThreadObject[]
            {
                this.createExclusionListThread(dummy)
            });
        }), this.m_manager.createErrorCall(delegate
        {
            LocalSaveData.deleteTicketID();
            this.m_connect = false;
            this.m_state = 2;
        }), dummy, 200, 0, false, string.Empty);
    }
    /// <summary>
    /// Dummy mode yields 25 entries, which pageReset splits into a page of 20 and a page of 5.
    /// </summary>
    private void searchLevelAccess()
    {
        if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
        {
            this.m_friendInfoList.Clear();
            if (this.m_friendInfoList.Count == 0)
            {
                for (int i = 0; i < 25; i++)
                {
                    FriendInfo friendInfo = new FriendInfo();
                    friendInfo.user_id = 1 + i;
                    friendInfo.friend_num = 5 + i;
                    friendInfo.level = 5 + i;
                    friendInfo.name = "等級搜尋好友" + (i + 1);
                    friendInfo.class_level = 1;
                    this.m_friendInfoList.Add(friendInfo);
                }
            }
            this.pageReset(true);
            return;
        }
        this.m_connect = true;
        this.m_manager.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate
            {
                this.m_connect = false;
                this.m_state = 2;
            }, false, string.Empty),
            this.createLoadSearchListLevelThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
        });
    }
    private NetworkThreadObject createLoadSearchListLevelThread(bool dummy = true)
    {
        return new NetworkThreadObject(() => new search_friend_level_Q
        {
            user_id = (int)GlobalDatas.m_userdata.m_userID
        }, this.m_manager.createSuccessCall(delegate (GssProtocolBase r)
        {
            if (r == null)
            {
                return;
            }
            search_friend_level_R search_friend_level_R = (search_friend_level_R)r;
            if (search_friend_level_R.success == 0)
            {
                return;
            }
            this.m_friendInfoList.Clear();
            for (int i = 0; i < (int)search_friend_level_R.num; i++)
            {
                FriendInfo friendInfo = FriendInfo.createObject(search_friend_level_R.friend_array[i]);
                this.m_friendInfoList.Add(friendInfo);
            }
            this.m_manager.addConnectObject(new NetworkThreadObject[]
            {
                this.createExclusionListThread(dummy)
            });
        }), this.m_manager.createErrorCall(delegate
        {
            LocalSaveData.deleteTicketID();
            this.m_connect = false;
            this.m_state = 2;
        }), dummy, 200, 0, false, string.Empty);
    }
    /// <summary>
    /// Sends the request with a ticket, then runs createEndCall. m_connect is not set, so mainFunc
    /// keeps running states 10 and 20 during the request. In dummy mode nothing is sent and the
    /// friend count is not raised.
    /// </summary>
    private void friendRequestAccess()
    {
        if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
        {
            return;
        }
        this.m_manager.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate
            {
                this.m_connect = false;
                this.m_state = 2;
            }, false, string.Empty),
            this.createLoadSearchfriendRequestThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
            this.createEndCall()
        });
    }
    private NetworkThreadObject createLoadSearchfriendRequestThread(bool dummy = true)
    {
        // The row is read now: it slides out and is removed while the ticket is fetched.
        int friendId = this.m_list[this.m_listSelectNoNow % 20].m_friendData.user_id;
        return new NetworkThreadObject(() => new friend_application_Q
        {
            user_id = (int)GlobalDatas.m_userdata.m_userID,
            ticket_id = LocalSaveData.getTicketID(),
            friend_id = friendId
        }, this.m_manager.createSuccessCall(delegate (GssProtocolBase r)
        {
            if (r == null)
            {
                return;
            }
            friend_application_R friend_application_R = (friend_application_R)r;
            if (friend_application_R.success == 0)
            {
                return;
            }
        }), this.m_manager.createErrorCall(delegate
        {
            LocalSaveData.deleteTicketID();
            this.m_connect = false;
            this.m_state = 2;
        }), dummy, 200, 0, false, string.Empty);
    }
    /// <summary>
    /// Last step of the request chain. It drops the ticket, saves with any exception ignored, and
    /// counts the new application, capped at the friend limit so that the request button turns off
    /// at the limit.
    /// </summary>
    private NetworkThreadObject createEndCall()
    {
        return new NetworkThreadObject(() => null, this.m_manager.createSuccessCall(delegate (GssProtocolBase r)
        {
            LocalSaveData.deleteTicketID();
            try
            {
                GlobalDatas.saveFunc();
            }
            catch (Exception)
            {
            }
            this.m_friend_all_num++;
            if (this.m_friend_all_num >= GlobalDatas.m_userdata.m_friend_max)
            {
                this.m_friend_all_num = GlobalDatas.m_userdata.m_friend_max;
            }
        }), this.m_manager.createErrorCall(delegate
        {
        }), true, 0, 0, false, string.Empty);
    }
    /// <summary>
    /// Clears the exclusion list when the thread is created, then fetches the player's friend IDs
    /// and chains a detail lookup for them.
    /// </summary>
    private NetworkThreadObject createExclusionListThread(bool dummy = true)
    {
        this.m_exclusion_friendInfoList.Clear();
        return new NetworkThreadObject(() => new get_friend_list_Q
        {
            user_id = (int)GlobalDatas.m_userdata.m_userID
        }, this.m_manager.createSuccessCall(delegate (GssProtocolBase r)
        {
            if (r == null)
            {
                return;
            }
            get_friend_list_R get_friend_list_R = (get_friend_list_R)r;
            if (get_friend_list_R.success == 0)
            {
                return;
            }
            this.m_manager.addConnectObject(new NetworkThreadObject[]
            {
                this.createLoadFriendInfoThread(dummy, get_friend_list_R.friend_array)
            });
        }), this.m_manager.createErrorCall(delegate
        {
            LocalSaveData.deleteTicketID();
            this.m_connect = false;
            this.m_state = 2;
        }), dummy, 200, 0, false, string.Empty);
    }
    /// <summary>
    /// Copies the ID array when the thread is created and asks for those users' details. Each user
    /// is added to the exclusion list before the application list request is chained.
    /// </summary>
    private NetworkThreadObject createLoadFriendInfoThread(bool dummy = true, int[] datalist = null)
    {
        List<int> idx = new List<int>();
        for (int i = 0; i < datalist.Length; i++)
        {
            idx.Add(datalist[i]);
        }
        return new NetworkThreadObject(() => new get_friend_info_Q
        {
            user_id = (int)GlobalDatas.m_userdata.m_userID,
            num = (short)idx.Count,
            friend_id_array = idx.ToArray()
        }, this.m_manager.createSuccessCall(delegate (GssProtocolBase r)
        {
            if (r == null)
            {
                return;
            }
            get_friend_info_R get_friend_info_R = (get_friend_info_R)r;
            if (get_friend_info_R.success == 0)
            {
                return;
            }
            for (int j = 0; j < (int)get_friend_info_R.num; j++)
            {
                FriendInfo item = FriendInfo.createObject(get_friend_info_R.friend_array[j]);
                this.m_exclusion_friendInfoList.Add(item);
            }
            this.m_manager.addConnectObject(new NetworkThreadObject[]
            {
                this.createRequestFriendListThread(dummy)
            });
        }), this.m_manager.createErrorCall(delegate
        {
            LocalSaveData.deleteTicketID();
            this.m_connect = false;
            this.m_state = 2;
        }), dummy, 200, 0, false, string.Empty);
    }
    /// <summary>
    /// Adds each pending application, with its time from the parallel time_array, to the exclusion
    /// list, then chains createEndCall2.
    /// </summary>
    private NetworkThreadObject createRequestFriendListThread(bool dummy = true)
    {
        return new NetworkThreadObject(() => new get_friend_application_list_Q
        {
            user_id = (int)GlobalDatas.m_userdata.m_userID
        }, this.m_manager.createSuccessCall(delegate (GssProtocolBase r)
        {
            if (r == null)
            {
                return;
            }
            get_friend_application_list_R get_friend_application_list_R = (get_friend_application_list_R)r;
            if (get_friend_application_list_R.success == 0)
            {
                return;
            }
            for (int i = 0; i < (int)get_friend_application_list_R.num; i++)
            {
                FriendInfo friendInfo = FriendInfo.createObject(get_friend_application_list_R.friend_application_array[i]);
                friendInfo.time = get_friend_application_list_R.time_array[i];
                this.m_exclusion_friendInfoList.Add(friendInfo);
            }
            this.m_manager.addConnectObject(new NetworkThreadObject[]
            {
                this.createEndCall2()
            });
        }), this.m_manager.createErrorCall(delegate
        {
            LocalSaveData.deleteTicketID();
            this.m_connect = false;
            this.m_state = 2;
        }), dummy, 200, 0, false, string.Empty);
    }
    /// <summary>
    /// Final step of every networked search. It adds the player to the exclusion list, removes
    /// matching IDs from the results, shows page 1, unblocks main and opens a result-count dialog
    /// in state 30. For each exclusion entry only the first matching result is removed.
    /// </summary>
    private NetworkThreadObject createEndCall2()
    {
        return new NetworkThreadObject(() => null, this.m_manager.createSuccessCall(delegate (GssProtocolBase r)
        {
            LocalSaveData.deleteTicketID();
            try
            {
                GlobalDatas.saveFunc();
            }
            catch (Exception)
            {
            }
            // Built from the saved user data so the player's own entry is removed like the others.
            friend_info friend_info = new friend_info();
            friend_info.name = GlobalDatas.m_userdata.m_userName;
            friend_info.user_id = LocalSaveData.getUserID();
            friend_info.level = GlobalDatas.m_userdata.m_colonyLevel;
            friend_info.class_level = GlobalDatas.m_userdata.m_colosseum_level;
            FriendInfo item = FriendInfo.createObject(friend_info);
            this.m_exclusion_friendInfoList.Add(item);
            for (int j = 0; j < this.m_exclusion_friendInfoList.Count; j++)
            {
                for (int k = 0; k < this.m_friendInfoList.Count; k++)
                {
                    if (this.m_exclusion_friendInfoList[j].user_id == this.m_friendInfoList[k].user_id)
                    {
                        this.m_friendInfoList.RemoveAt(k);
                        break;
                    }
                }
            }
            this.pageReset(true);
            this.m_connect = false;
            // The count reported is the number of results left after the exclusions.
            this.setCautionSingle(this.m_friendInfoList.Count + "件見つかりました。", string.Empty);
            this.m_state = 30;
        }), this.m_manager.createErrorCall(delegate
        {
        }), true, 0, 0, false, string.Empty);
    }
    /// <summary>
    /// Startup count. It adds the number of friends, then chains the pending application request.
    /// Example: 8 friends and 2 pending applications leave m_friend_all_num at 10.
    /// </summary>
    private NetworkThreadObject createLoadFriendListThread2(bool dummy = true)
    {
        return new NetworkThreadObject(() => new get_friend_list_Q
        {
            user_id = (int)GlobalDatas.m_userdata.m_userID
        }, this.m_manager.createSuccessCall(delegate (GssProtocolBase r)
        {
            if (r == null)
            {
                return;
            }
            get_friend_list_R get_friend_list_R = (get_friend_list_R)r;
            if (get_friend_list_R.success == 0)
            {
                return;
            }
            this.m_friend_all_num += (int)get_friend_list_R.num;
            this.m_manager.addConnectObject(new NetworkThreadObject[]
            {
                this.createRequestFriendListThread2(dummy)
            });
        }), this.m_manager.createErrorCall(delegate
        {
            LocalSaveData.deleteTicketID();
            this.m_connect = false;
            this.m_state = 2;
        }), dummy, 200, 0, false, string.Empty);
    }
    /// <summary>
    /// Adds the pending applications to the count and drops the ticket, which ends the startup
    /// chain.
    /// </summary>
    private NetworkThreadObject createRequestFriendListThread2(bool dummy = true)
    {
        return new NetworkThreadObject(() => new get_friend_application_list_Q
        {
            user_id = (int)GlobalDatas.m_userdata.m_userID
        }, this.m_manager.createSuccessCall(delegate (GssProtocolBase r)
        {
            if (r == null)
            {
                return;
            }
            get_friend_application_list_R get_friend_application_list_R = (get_friend_application_list_R)r;
            if (get_friend_application_list_R.success == 0)
            {
                return;
            }
            this.m_friend_all_num += (int)get_friend_application_list_R.num;
            LocalSaveData.deleteTicketID();
        }), this.m_manager.createErrorCall(delegate
        {
            LocalSaveData.deleteTicketID();
            this.m_connect = false;
            this.m_state = 2;
        }), dummy, 200, 0, false, string.Empty);
    }
    /// <summary>
    /// Receives animation output. The manager writes the animated position into m_pos, and states
    /// 10 and 20 copy it onto rows.
    /// </summary>
    public class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface
    {
        public ValteRio.Math.Vector3 m_pos = default(ValteRio.Math.Vector3);
        public TransObject()
        {
        }
        /// <summary>
        /// Takes vector 0 of the animation's current values as the position.
        /// </summary>
        public void updateAnim(ValteRioAnimetionObject obj)
        {
            this.m_pos = obj.getValteRioVector3(0);
        }
    }
    public delegate void CallBack();
    private delegate void CallMain();
    public delegate void Callback(bool update);
    /// <summary>
    /// Names for the m_searchType values set in mainFunc.
    /// </summary>
    private enum SearchType
    {
        No = 0,
        Name = 1,
        ID = 2,
        Level = 3
    }
}
