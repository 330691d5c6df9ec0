/*
 * Runs a menu popup for managing friends. It has five tabs (friend list, search form, incoming
 * requests, outgoing requests, blacklist) and a search-results view. SetupObj rebuilds the popup's
 * sprites and buttons for the current m_tag. Network threads started through MenuScene.m_instance
 * fill m_friendInfoList and clear m_connect when their chain ends. _main ignores input while
 * m_connect is set, and rebuilds the row objects in m_list from that data once is_reset_mlist is
 * raised. Changing actions fetch a ticket first, re-check the target on the server, send the
 * change and delete the ticket; startConnect must run before _init so the popup gets built.
 */
using PrilaLio.GameConnect;
using System;
using System.Collections.Generic;
using System.Linq;
using static PrilaLio.GameConnectProt;
using UnityEngine;

/// <summary>
/// Button indices in popup.buttons depend on position. Indices 0 to 4 are the tabs from Set_Tag,
/// and 5 onward are the controls of the current tab. The hard-coded indices in _main therefore
/// depend on the order in which SetupObj and its helpers add buttons.
/// </summary>
public class FirendListWindows : GGeneObjectInterface
{
    /// <summary>
    /// The first five values double as tab button indices, so (int)m_tag is compared with the loop
    /// index in Set_Tag and _main. SRECHRESULT has no tab of its own and is reached only through
    /// the three search methods.
    /// </summary>
    public enum TAG
    {
        FREINDLIST,
        SRECH,
        REPLY,
        APPLY,
        BLACKLIST,
        SRECHRESULT,

    }

    /// <summary>
    /// Lifecycle of the window: INI until startConnect hands out the first requests, SETUP until
    /// _init builds the popup, and SETUPFINISH once SetupObj has run. _main handles no input before
    /// SETUPFINISH.
    /// </summary>
    enum STATE
    {
        INI,
        SETUP,
        RESETUP,
        SETUPFINISH,
    }


    GGenePopObject popup;



    /// <summary>
    /// Scratch objects reused while the popup is built. Each one is replaced with a new instance
    /// before it is filled, so entries already added to the lists are not changed by the next step.
    /// </summary>
    SpriteAnimeObject tempsb = new SpriteAnimeObject();

    GGenePopObject.PopupSprite temppopupsprite = new GGenePopObject.PopupSprite();

    GGenePopObject.PopupButton tempbutton = new GGenePopObject.PopupButton();

    /// <summary>
    /// New lists are created on every SetupObj call and handed to popup.buttons, popup.sprites and
    /// popup.texts, so their insertion order sets the indices that _main and draw use.
    /// </summary>
    List<GGenePopObject.PopupButton> ButtonObj;

    List<GGenePopObject.PopupSprite> SpriteObj;
    List<GGenePopObject.PopTextInf> TextObj;
    GGenePopObject.PopTextInf temptextinf;

    /// <summary>
    /// Users shown by the current tab, as filled by the latest response handler. reset_Mlist turns
    /// each entry into one row object in m_list.
    /// </summary>
    List<FriendInfo> m_friendInfoList = new List<FriendInfo>();
    List<FriendListBaseObject2> m_list = new List<FriendListBaseObject2>();
    /// <summary>
    /// Current friends and pending outgoing requests gathered during a search, so that reset_Mlist
    /// can remove them from the search results.
    /// </summary>
    List<FriendInfo> m_exclusion_friendInfoList = new List<FriendInfo>();

    /// <summary>
    /// Parallel lists taken from the friend-list response: the comment at index n belongs to the ID
    /// at index n. createLoadFriendInfoThread relies on this when it pairs them.
    /// </summary>
    List<int> m_friend_id_list = new List<int>();
    List<int> m_friend_comment_list = new List<int>();

    /// <summary>
    /// When not empty, getGuidanceText shows this instead of the tab's default help. It is set
    /// whenever a dialog opens and cleared by dialog callbacks such as ExtensionOpen.
    /// </summary>
    string extraText = string.Empty;


    /// <summary>
    /// True while a request chain is running. While it is set, _main returns early and _init will
    /// not build the popup. Handlers clear it when their chain ends, or in the error callbacks.
    /// </summary>
    bool m_connect;
    /// <summary>
    /// Raised when the rows must be rebuilt from m_friendInfoList. _main acts on it only after
    /// m_connect has been cleared, so the rows are built from the finished response.
    /// </summary>
    bool is_reset_mlist = false;

    KeyInputManager_friend m_keyInputManager = null;

    byte m_notice_num = 0;
    int m_listSelectNoNow = 0;

    /// <summary>
    /// User ID reported back by the profile popup opened from a row. userinf_callback reads it and
    /// then sets it back to 0.
    /// </summary>
    int changedID = 0;
    string myboard_url = string.Empty;

    /// <summary>
    /// A value of 1, copied from the friend-info response, lets draw show the extra sprite at index
    /// 8 on the friend-list tab.
    /// </summary>
    byte myboard_have_update;

    bool iswebview;

    /// <summary>
    /// Builds the five tab buttons, the five-sprite friend counter and the heading sprite. A tab's
    /// sequence is i*2+37 when it is selected and i*2+38 otherwise. Example: with m_tag = REPLY
    /// (2), tab 2 gets 41, tab 0 gets 38 and tab 3 gets 44.
    /// </summary>
    void Set_Tag()
    {
        for (int i = 0; i < 5; i++)
        {


            short seq = (short)((i == (int)m_tag) ? (i * 2 + 37) : (i * 2 + 38));
            // Search results have no tab, so no index matches m_tag. The search tab (i = 1) is
            // still drawn with its selected sequence 39, while staying tappable so the user can
            // return to the search form.
            if (m_tag == TAG.SRECHRESULT && i == 1)
            {
                seq = 39;
            }
            tempsb = new SpriteAnimeObject();
            // Every sprite in this window loads from the same friend3 animation file under
            // MENU_PATH and differs only in the sequence chosen with ChangeSeq.
            tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
            tempsb.m_scale = new Vector3(1f, 1f, 1f);
            tempsb.ChangeSeq(seq);

            tempbutton = new GGenePopObject.PopupButton();
            tempbutton.button.setSpriteAnime(tempsb, 0, 0, false, false);
            tempbutton.button.Width = 100;
            tempbutton.button.Height = 40;
            // Tabs are 100 units wide and placed 100 apart starting at x = 15, so tab 4 sits at x
            // = 415.
            tempbutton.button.Pos = new Vector3((i * 100) + 15, 2, 0);
            tempbutton.button.noTouchIndex = tempbutton.button.onTouchIndex = seq;
            tempbutton.button.m_touchSe = 4;
            tempbutton.isInForm = false;

            // The current tab is made inactive so that tapping it again does nothing. In
            // SRECHRESULT no index matches, so all five tabs stay tappable.
            if (i == (int)m_tag)
            {
                tempbutton.button.m_active = false;
            }
            else
            {
                tempbutton.button.m_active = true;
            }
            ButtonObj.Add(tempbutton);
        }

        // Counts are padded to two digits, and each digit d is shown as sequence d+20. Example:
        // friend_num 7 gives "07", so slots 0 and 1 show sequences 20 and 27. Slot 2 is the fixed
        // sequence 19 between the two counts.
        string buf = string.Format("{0:00}", (int)GlobalDatas.m_userdata.m_friend_num);
        string buf2 = string.Format("{0:00}", (int)GlobalDatas.m_userdata.m_friend_max);
        for (int i = 0; i < 5; i++)
        {
            tempsb = new SpriteAnimeObject();
            tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
            if (i == 2)
            {
                tempsb.ChangeSeq(19);
            }
            else if (i < 2)
            {
                tempsb.ChangeSeq(short.Parse((int.Parse(buf[i].ToString()) + 20).ToString()));
            }
            else
            {
                // Slots 3 and 4 read characters 0 and 1 of the padded maximum, hence the i - 3
                // offset.
                tempsb.ChangeSeq(short.Parse((int.Parse(buf2[i - 3].ToString()) + 20).ToString()));
            }
            tempsb.m_scale = new Vector3(1f, 1f, 1f);
            // Slots sit 11 units apart from x = 510. They land at sprite indices 1 to 5 because
            // SetupObj adds the base sprite first, and _main refreshes the same indices every
            // frame.
            tempsb.m_pos = new Vector3(510 + i * 11, 65, 0);

            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempsb;
            temppopupsprite.isInForm = false;
            SpriteObj.Add(temppopupsprite);
        }

        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
        // Heading sprite, which ends up at sprite index 6. The search form and the search results
        // share sequence 31.
        switch (m_tag)
        {
            case TAG.FREINDLIST:
                tempsb.ChangeSeq(30);
                break;
            case TAG.SRECH:
            case TAG.SRECHRESULT:
                tempsb.ChangeSeq(31);
                break;
            case TAG.REPLY:
                tempsb.ChangeSeq(32);
                break;
            case TAG.APPLY:
                tempsb.ChangeSeq(33);
                break;
            case TAG.BLACKLIST:
                tempsb.ChangeSeq(34);
                break;
        }
        tempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempsb.m_pos = new Vector3(40, 55, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempsb;
        temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);
    }

    /// <summary>
    /// Adds the friend-list tab's own controls: the send-to-all button, which becomes buttons[5], a
    /// sprite at index 7, and the player's GJ point total as right-aligned yellow text.
    /// </summary>
    void Set_FreindList()
    {
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
        tempsb.ChangeSeq(15);

        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.setSpriteAnime(tempsb, 0, 0, false, false);
        tempbutton.button.Width = 95;
        tempbutton.button.Height = 40;
        tempbutton.button.Pos = new Vector3(260, 385 + 5, 0);
        tempbutton.button.m_touchSe = 4;
        tempbutton.isInForm = false;
        // Sequence 15 is shown at rest and 18 while touched. The button starts inactive and grey;
        // _main enables it on each frame when m_list has at least one row.
        tempbutton.button.noTouchIndex = 15;
        tempbutton.button.onTouchIndex = 18;
        tempbutton.button.m_active = false;
        tempbutton.button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
        ButtonObj.Add(tempbutton);

        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
        tempsb.ChangeSeq(4);
        tempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempsb.m_pos = new Vector3(60, 396, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempsb;
        temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);

        // GJ points are read once here. The text changes only when SetupObj runs again.
        temptextinf = new GGenePopObject.PopTextInf(GlobalDatas.m_userdata.m_gj_point.ToString(), new Vector3(205, 414, 0), Color.yellow, 14, 14, TextAnchor.MiddleRight, false);
        TextObj.Add(temptextinf);
    }

    /// <summary>
    /// Adds the search form. Two text-only buttons become buttons[5] (name field) and buttons[6]
    /// (ID field). Three sprite buttons become buttons[7] to [9], which _main maps to name search,
    /// ID search and level search.
    /// </summary>
    void Set_Serch()
    {
        //検索エリア
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
        tempsb.ChangeSeq(5);
        tempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempsb.m_pos = new Vector3(80, 120, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempsb;
        temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);

        //文字入力エリア
        for (int k = 0; k < 2; k++)
        {
            tempbutton = new GGenePopObject.PopupButton();
            tempbutton.button.Text = string.Empty;
            tempbutton.button.Height = 37;
            tempbutton.button.Width = 286;
            tempbutton.button.isTextClamp2 = true;
            // Positions are given as centres: Width/2 + 213 = 356 across, and 37/2 (18 with
            // integer division) + 138 + k*85 down, which puts the two fields at y = 156 and y =
            // 241.
            tempbutton.button.Pos = new Vector3(tempbutton.button.Width / 2 + 213, tempbutton.button.Height / 2 + 138 + (k * 85), 0);
            tempbutton.button.TextColor = new UnityEngine.Color(0, 0, 0, 1f);
            tempbutton.button.EnableTexture = false;
            tempbutton.button.EnableText = true;
            tempbutton.button.m_anchor = TextAnchor.MiddleCenter;
            tempbutton.button.m_touchSe = 4;
            tempbutton.isInForm = false;
            // No callback is attached. _main polls isTouchUp on these buttons and opens a
            // KeyInputManager_friend for the tapped field instead.
            tempbutton.button.m_callback = null;
            ButtonObj.Add(tempbutton);
        }

        //ボタン
        for (int k = 0; k < 3; k++)
        {
            tempsb = new SpriteAnimeObject();
            tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
            tempsb.ChangeSeq(7);

            tempbutton = new GGenePopObject.PopupButton();
            tempbutton.button.setSpriteAnime(tempsb, 0, 0, false, false);
            tempbutton.button.Width = 115;
            tempbutton.button.Height = 35;
            // The three buttons are stacked 85 apart at y = 138, 223 and 308, level with the two
            // input rows plus one row below them.
            tempbutton.button.Pos = new Vector3(515, (k * 85) + 138, 0);
            tempbutton.button.m_touchSe = 4;
            tempbutton.isInForm = false;
            tempbutton.button.noTouchIndex = 7;
            tempbutton.button.onTouchIndex = 17;
            ButtonObj.Add(tempbutton);
        }
    }

    void Set_Reply()
    {
    }

    void Set_Apply()
    {
    }

    void Set_Blacklist()
    {    
    }



    /// <summary>
    /// Current tab or view. Every build step, load handler and touch handler branches on it.
    /// </summary>
    TAG m_tag;
    STATE view_state;
    /// <summary>
    /// Records which kind of search _main last started.
    /// </summary>
    SERCHTYPE m_serchtype;

    /// <summary>
    /// A new window opens on the friend-list tab, in the INI state, with no request running.
    /// </summary>
    public FirendListWindows()
    {
        m_tag = TAG.FREINDLIST;
        view_state = STATE.INI;
        m_connect = false;
    }

    /// <summary>
    /// Builds the popup only after startConnect has moved the state to SETUP and no request is
    /// running. Otherwise it sets the inherited m_init_flag, which makes _startAnimeStartFunc skip
    /// and _isInOutAnimetionEnd report false.
    /// </summary>
    public override void _init()
    {
        if (view_state == STATE.SETUP && !m_connect)
        {
            // The popup slides in left to right and out right to left. It must exist before
            // reset_Mlist and SetupObj run, because both read popup.m_listFrame.
            popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.LtoR, GGenePopObject.SLIDETYPE.RtoL, 1.5f);
            reset_Mlist();
            SetupObj();
        }
        else
        {
            m_init_flag = true;
            return;
        }
    }

    /// <summary>
    /// Rebuilds the row objects in m_list from m_friendInfoList and resizes the scroll frame to fit
    /// them. Search results are filtered first. Clears is_reset_mlist when done.
    /// </summary>
    void reset_Mlist()
    {
        m_list.Clear();

        if (m_tag == TAG.SRECHRESULT)
        {
            // Each exclusion entry removes at most one result: the first whose user ID matches
            // that entry or the player's own ID. The inner loop breaks after a removal.
            for (int i = 0; i < m_exclusion_friendInfoList.Count; i++)
            {
                for (int ii = 0; ii < m_friendInfoList.Count; ii++)
                {
                    if (m_exclusion_friendInfoList[i].user_id == m_friendInfoList[ii].user_id || LocalSaveData.getUserID() == m_friendInfoList[ii].user_id)
                    {
                        m_friendInfoList.RemoveAt(ii);
                        break;
                    }
                }
            }

            // If no result is left, a dialog says no user was found. Confirming it clears the
            // data, returns to the search tab and rebuilds the form.
            if (m_friendInfoList.Count == 0)
            {
                extraText = "請選擇[OK]。";
                CautionObjectOk.createAddObject(() =>
                    {
                        extraText = string.Empty;
                        m_tag = TAG.SRECH;
                        m_list.Clear();
                        m_friendInfoList.Clear();
                        is_reset_mlist = true;
                        SetupObj();
                    },
                    ValteRioFontSystem.ValteRioStringData.createObject("沒有該使用者", 1, Color.white)
                    );
            }
        }

        for (int i = 0; i < m_friendInfoList.Count; i++)
        {
            FriendListBaseObject2 buf = new FriendListBaseObject2();
            buf = FriendListBaseObject2.createObject(m_friendInfoList[i], m_tag);
            // Rows are 115 units tall with a 5-unit top margin. Row i = 2 starts at y = 235, and
            // three rows give a frame HeightMax of 5 + 3*115 = 350.
            buf.m_pos = new Vector2(5, (i * 115) + 5);
            buf.upDate();
            m_list.Add(buf);
        }

        // The search form has no list frame, because adjust_Frame returns null for it.
        if (popup.m_listFrame != null)
        {
            popup.m_listFrame.HeightMax = 5 + m_list.Count * 115;
        }

        is_reset_mlist = false;
    }

    /// <summary>
    /// Handles input once per frame. Nothing is processed while a request runs, before setup has
    /// finished or while the popup is sliding. After that come pending row rebuilds, then the
    /// keyboard if open, then the send-to-all button, tab changes, search controls and the counter
    /// refresh, before popup.main.
    /// </summary>
    public override void _main(ValteRioInput input)
    {
        // Triggers the base class end-of-animation step as soon as the popup's slide is over.
        if (_isInOutAnimetionEnd())
        {
            _startAnimeEndFunc();
        }

        // This check comes before the rebuild below. So rows for a new request are built only
        // after its handler has cleared m_connect.
        if (m_connect || view_state != STATE.SETUPFINISH) return;

        if (!popup.isInOutEnd()) return;

        if (is_reset_mlist)
        {
            if (!m_connect) reset_Mlist();
        }

        // While the on-screen keyboard is open it takes the whole frame, so no other control
        // reacts. The manager is dropped once it reports that it has ended.
        if (m_keyInputManager != null)
        {
            m_keyInputManager.main();

            if (m_keyInputManager.isEnd())
            {
                m_keyInputManager = null;
            }
            return;
        }

        // Only the friend-list tab has a send-to-all button at index 5. It is greyed out and
        // disabled while there are no rows.
        if (m_tag == TAG.FREINDLIST)
        {
            if (m_list.Count == 0)
            {
                popup.buttons[5].button.m_active = false;
                popup.buttons[5].button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
            }
            else
            {
                popup.buttons[5].button.m_active = true;
                popup.buttons[5].button.m_object.color = new SpriteAnimetion.Color(255, 255, 255, 255);
            }
            // Choosing Yes in the confirmation calls allGJ_Access; the No callback is null.
            if (popup.buttons[5].button.isTouchUp(input))
            {
                extraText = "送給全員ＧＪ。今日已ＧＪ的好友無法給予ＧＪ。";
                CautionObjectYesNo.createAddObject(allGJ_Access
                    , null
                    , ValteRioFontSystem.ValteRioStringData.createObject("送給全員ＧＪ嗎？", 1, Color.white)
                    );
                return;
            }
        }

        // Tabs are buttons 0 to 4. Selecting another tab sets m_tag first so the load handlers
        // branch correctly. It then starts that tab's request (the search tab has none), empties
        // the data and rows, and rebuilds the popup. The rows appear once the request clears
        // m_connect.
        for (int i = 0; i < 5; i++)
        {
            if (popup.buttons[i].button.isTouchUp(input))
            {
                // Tapping the active tab is ignored. In SRECHRESULT no tab matches, so every tab
                // leaves the results view.
                if (i == (int)m_tag) return;

                m_tag = (TAG)i;
                switch (m_tag)
                {
                    case TAG.FREINDLIST: friendList_Access(); break;
                    case TAG.SRECH: break;
                    case TAG.REPLY: noticeList_Access(); break;
                    case TAG.APPLY: requestList_Access(); break;
                    case TAG.BLACKLIST: blackListl_Access(); break;
                }
                m_list.Clear();
                m_friendInfoList.Clear();
                is_reset_mlist = true;
                SetupObj();

                return;
            }
        }

        // Controls on the search form: 5 and 6 open the keyboard for the name and ID fields, 7
        // searches by name, 8 by ID and 9 by level.
        if (m_tag == TAG.SRECH)
        {
            if (popup.buttons[5].button.isTouchUp(input))
            {
                m_keyInputManager = new KeyInputManager_friend(popup.buttons[5].button.Text, TouchScreenKeyboardType.Default,
                    (string str) =>
                    {
                        // The length before filtering shows whether convertFriendName dropped
                        // characters, and a warning is shown if it did. A second warning follows
                        // if the result is longer than 12 characters and gets cut.
                        int strInt = str.Length;
                        popup.buttons[5].button.Text = KeyInputManager_friend.convertFriendName(str);
                        if (strInt != popup.buttons[5].button.Text.Length)
                        {
                            extraText = "請選擇[OK]。";
                            CautionObjectOk.createAddObject(ExtensionOpen,
                                ValteRioFontSystem.ValteRioStringData.createObject("無法使用文字已經刪除。\n您可使用文字及英文字母、數字。", 1, Color.white)
                                );
                        }
                        if (popup.buttons[5].button.Text.Length > 12)
                        {
                            // Remove(12) keeps the first 12 characters and drops the rest.
                            popup.buttons[5].button.Text = popup.buttons[5].button.Text.Remove(12);
                            extraText = "請選擇[OK]。";
                            CautionObjectOk.createAddObject(ExtensionOpen,
                                ValteRioFontSystem.ValteRioStringData.createObject("１２字數超過的部分已經刪除。\n暱稱請輸入在１２字以內。", 1, Color.white)
                                );
                        }
                    }
                );
                return;
            }
            else if (popup.buttons[6].button.isTouchUp(input))
            {
                m_keyInputManager = new KeyInputManager_friend(popup.buttons[6].button.Text, TouchScreenKeyboardType.Default,
                    (string str) =>
                    {
                        int strInt = str.Length;
                        // For the ID field, a dropped character ends the callback after one
                        // warning. The 10-digit limit is checked only when nothing was removed.
                        popup.buttons[6].button.Text = KeyInputManager_friend.convertFriendId(str);
                        if (strInt != popup.buttons[6].button.Text.Length)
                        {
                            extraText = "請選擇[OK]。";
                            CautionObjectOk.createAddObject(ExtensionOpen,
                                ValteRioFontSystem.ValteRioStringData.createObject("無法使用文字已經刪除。\nID請輸入半形數字喔。", 1, Color.white)
                                );
                            return;
                        }
                        if (popup.buttons[6].button.Text.Length > 10)
                        {
                            popup.buttons[6].button.Text = popup.buttons[6].button.Text.Remove(10);
                            extraText = "請選擇[OK]。";
                            CautionObjectOk.createAddObject(ExtensionOpen,
                                ValteRioFontSystem.ValteRioStringData.createObject("１０位數以上部分已經刪除。\nID請輸入在１０位數以內喔。", 1, Color.white)
                                );
                            return;
                        }
                    }
                );
            }
            else if (popup.buttons[7].button.isTouchUp(input))
            {
                // An empty name field falls back to the level search instead of a name search.
                if (popup.buttons[5].button.Text == string.Empty)
                {
                    // The shared search state in FriendNewList is reset before every search
                    // started from this form.
                    FriendNewList.isOnSrech = false;
                    FriendNewList.name_input = FriendNewList.id_input = string.Empty;
                    m_serchtype = SERCHTYPE.BYLV;
                    m_list.Clear();
                    searchLevelAccess();
                    return;
                }

                FriendNewList.isOnSrech = false;
                FriendNewList.name_input = FriendNewList.id_input = string.Empty;
                m_serchtype = SERCHTYPE.BYNAME;
                m_list.Clear();
                searchNameAccess(popup.buttons[5].button.Text);
            }
            else if (popup.buttons[8].button.isTouchUp(input))
            {
                // The non-empty check comes first, so long.Parse never receives an empty string.
                // Values above int.MaxValue (2147483647) are refused before int.Parse:
                // "3000000000" is rejected, while "2147483647" goes on to searchIdAccess.
                if ((popup.buttons[6].button.Text).Count() >= 1 && 2147483647L < long.Parse(popup.buttons[6].button.Text))
                {
                    CautionObjectOk.createAddObject(ExtensionOpen,
                        ValteRioFontSystem.ValteRioStringData.createObject("這個ID無法使用。", 1, Color.white)
                        );
                    return;
                }
                else if (popup.buttons[6].button.Text == string.Empty)
                {
                    FriendNewList.isOnSrech = false;
                    FriendNewList.name_input = FriendNewList.id_input = string.Empty;
                    m_serchtype = SERCHTYPE.BYLV;
                    m_list.Clear();
                    searchLevelAccess();
                    return;
                }

                FriendNewList.isOnSrech = false;
                FriendNewList.name_input = FriendNewList.id_input = string.Empty;
                m_serchtype = SERCHTYPE.BYID;
                m_list.Clear();
                searchIdAccess(int.Parse(popup.buttons[6].button.Text));

                return;
            }
            else if (popup.buttons[9].button.isTouchUp(input))
            {
                // Button 9 always runs the level search and ignores both fields.
                FriendNewList.isOnSrech = false;
                FriendNewList.name_input = FriendNewList.id_input = string.Empty;
                m_serchtype = SERCHTYPE.BYLV;
                m_list.Clear();
                searchLevelAccess();
                return;
            }
        }


        // The counter is refreshed every frame from GlobalDatas, so a change such as an accepted
        // request shows at once. Sprite indices 1 to 5 match the order built in Set_Tag.
        string buf = string.Format("{0:00}", (int)GlobalDatas.m_userdata.m_friend_num);
        string buf2 = string.Format("{0:00}", (int)GlobalDatas.m_userdata.m_friend_max);
        for (int i = 0; i < 5; i++)
        {
            if (i == 2)
            {
                popup.sprites[i + 1].sprites.ChangeSeq(19);
            }
            else if (i < 2)
            {
                popup.sprites[i + 1].sprites.ChangeSeq(short.Parse((int.Parse(buf[i].ToString()) + 20).ToString()));
            }
            else
            {
                popup.sprites[i + 1].sprites.ChangeSeq(short.Parse((int.Parse(buf2[i - 3].ToString()) + 20).ToString()));
            }
            popup.sprites[i].sprites.Update();
        }

        // popup.main runs last and is reached only on frames where no tap above returned early.
        popup.main(input);
    }

    /// <summary>
    /// Handles a change reported by the profile popup. On the list tabs it reloads that tab's data
    /// and rebuilds the popup. In search results it only greys out the request button on the
    /// matching row, leaving the list as it is. On the search form no request starts, but the lists
    /// are still cleared and the popup rebuilt.
    /// </summary>
    public void userinf_callback()
    {
        switch (m_tag)
        {
            case TAG.FREINDLIST: friendList_Access(); break;
            case TAG.REPLY: noticeList_Access(); break;
            case TAG.APPLY: requestList_Access(); break;
            case TAG.BLACKLIST: blackListl_Access(); break;
            case TAG.SRECHRESULT: 
                // changedID was set by the profile popup's callback just before this call.
                foreach (FriendListBaseObject2 buf in m_list)
                {
                    if (buf.m_friendData.user_id == changedID)
                    {
                        buf.m_midbutton.m_active = false;
                        buf.m_midbutton.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                        break;
                    }
                }
                changedID = 0;
                return;
        }
        m_list.Clear();
        m_friendInfoList.Clear();
        is_reset_mlist = true;
        changedID = 0;
        SetupObj();
    }


    /// <summary>
    /// Draws the popup. On the friend-list tab it also draws an extra sprite at index 8, when the
    /// board has an update and the popup holds more than eight sprites.
    /// </summary>
    public override void draw()
    {
        popup.draw();

        if (m_tag == TAG.FREINDLIST && myboard_have_update == 1 && popup.sprites.Count > 8)
        {
            popup.sprites[8].sprites.Draw();
        }
    }


    /// <summary>
    /// Skipped when _init put off building, since popup would not exist yet.
    /// </summary>
    public override void _startAnimeStartFunc()
    {
        if (m_init_flag) return;

        popup.startPopUP();
        base._startAnimeStartFunc();

        return;
    }

    /// <summary>
    /// Closes any open keyboard first so it does not stay open after the window. Then lets the
    /// popup slide out, and finishes the return when the slide ends.
    /// </summary>
    public override void _returnAnimeStartFunc()
    {
        if (m_keyInputManager != null)
        {
            m_keyInputManager.close();
            m_keyInputManager = null;
        }

        popup.setEndMode(() => { _returnAnimeEndFunc(); });
        base._returnAnimeStartFunc();

        return;
    }

    /// <summary>
    /// The window leaves the same way when another scene is added: the popup slides out and the
    /// add-scene step finishes when the slide ends.
    /// </summary>
    public override void _addSceneAnimeStartFunc()
    {
        popup.setEndMode(() => { _addSceneAnimeEndFunc(); });
        base._addSceneAnimeStartFunc();
    }

    /// <summary>
    /// Reports false until the popup has been built, so _main does not run the end step for a popup
    /// that does not exist.
    /// </summary>
    public override bool _isInOutAnimetionEnd()
    {
        if (m_init_flag) return false;

        return popup.isInOutEnd();
    }

    /// <summary>
    /// A pending dialog message takes priority. Otherwise the help text is chosen by the current
    /// tab or view.
    /// </summary>
    public override string getGuidanceText()
    {
        if (extraText != string.Empty) return extraText;
        else
        {
            switch (m_tag)
            {
                case TAG.FREINDLIST: return "好友的清單。ＧＪ來跟大家做個好朋友吧。100ＧＪ可以換一張設計圖！";
                case TAG.SRECH: return "輸入「暱稱」或是「ID」以進行[搜尋]。也可以不輸入進行搜尋。";
                case TAG.REPLY: return "對您申請好友的使用者一覽。[同意]或是[拒絕]。";
                case TAG.APPLY: return "您在申請好友的使用者一覽。[申請取消]選擇的話、就可以取消申請。";
                case TAG.BLACKLIST: return "已經登録黑名單使用者清單。登錄黑名單的話將從好友刪除並無法搜尋。解除時請[解除]。";
                case TAG.SRECHRESULT: return "選擇[好友申請]、對該使用者進行好友申請吧。";
                default: return string.Empty;
            }
        }
    }

    public override void endFunc()
    {
        base.endFunc();
    }

    /// <summary>
    /// Hands the first loads to the caller only once. The first call moves INI to SETUP, which
    /// _init requires, and later calls return null. The friend list, incoming requests and user
    /// info are requested together.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        if (view_state != STATE.INI) return null;
        view_state = STATE.SETUP;

        return new NetworkThreadObject[]
        {
            createLoadFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
            createNoticeFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
            NetworkThread.createLoadUserInfoThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
        };
    }

    /// <summary>
    /// Each list loader sets m_connect before starting its request, so _main stays idle until the
    /// handler clears it.
    /// </summary>
    void friendList_Access()
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            createLoadFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
        });
    }

    void noticeList_Access()
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            createNoticeFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
        });
    }

    void requestList_Access()
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            createRequestFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
        });
    }

    void blackListl_Access()
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            createBlackFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
        });
    }

    /// <summary>
    /// Accepting runs as a chain: a ticket is fetched, the incoming request is re-checked with
    /// button value 0, then both users' capacity is checked and the admission is sent. The ticket
    /// thread is also given a callback that clears m_connect.
    /// </summary>
    void permission_Access(int friendID)
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, () => { m_connect = false; }, false, string.Empty),
            createNoticeFriendCheckThread(friendID, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, 0),
        });
    }

    /// <summary>
    /// Same chain as accepting, but with button value 1, which leads to the reject request instead
    /// of the capacity check.
    /// </summary>
    void denial_Access(int friendID)
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
            createNoticeFriendCheckThread(friendID, NetworkSetting.IS_DUMMY_CONNECT_FRIEND,1),
        });
    }

    /// <summary>
    /// Sends GJ to every user in m_friendInfoList; firendID 0 selects that mode in
    /// createGJFriendListThread.
    /// </summary>
    void allGJ_Access()
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, () => { m_connect = false; }, false, string.Empty),
            createGJFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND,0),
        });
    }

    /// <summary>
    /// Cancels an outgoing request after a ticket is fetched and the server confirms the request
    /// still exists.
    /// </summary>
    void requestCancel_Access(int friendID)
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
            createRequestFriendCheckThread(friendID, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
        });
    }

    /// <summary>
    /// Removes a user from the blacklist after a ticket is fetched and the server confirms the user
    /// is still on it.
    /// </summary>
    void blackListlCancel_Access(int friendID)
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
            createBlackFriendCheckThread(friendID, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
        });
    }

    /// <summary>
    /// Sends a friend request to a search result after fetching a ticket. On success the request
    /// handler greys out that row's button.
    /// </summary>
    void friendRequestAccess(int id)
    {
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, () => { m_connect = false; }, false, string.Empty),
            createLoadSearchfriendRequestThread(id, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
        });
    }

    /// <summary>
    /// The request object is built inside a lambda, so the ticket ID and player ID are read when
    /// NetworkThreadObject invokes it, not when this method runs.
    /// </summary>
    NetworkThreadObject createLoadSearchfriendRequestThread(int id, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.friend_application_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    ticket_id = LocalSaveData.getTicketID(),
                    friend_id = id,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) => {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.friend_application_R resData = (PrilaLio.GameConnectProt.friend_application_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                // After success the ticket is deleted. The matching row's middle button is
                // disabled, so the same user cannot be asked again from this list, and a dialog
                // names the user.
                LocalSaveData.deleteTicketID();

                m_connect = false;
                extraText = "請選擇[OK]。";
                foreach (FriendListBaseObject2 buf in m_list)
                {
                    if (buf.m_friendData.user_id == id)
                    {
                        buf.m_midbutton.m_active = false;
                        buf.m_midbutton.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                        CautionObjectOk.createAddObject(ExtensionOpen
                            , ValteRioFontSystem.ValteRioStringData.createObject(buf.m_friendData.name, 1, Color.yellow)
                            , ValteRioFontSystem.ValteRioStringData.createObject("用戶\n已經申請好友。", 1, Color.white)
                            );
                        return;
                    }
                }
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// Confirms that friendID is still among the incoming requests before acting. button chooses
    /// the next step: 0 chains the capacity check in createLoadFriendInfo2, and any other value
    /// chains the reject. If the request is gone, the ticket is deleted and the chain ends without
    /// a dialog.
    /// </summary>
    NetworkThreadObject createNoticeFriendCheckThread(int friendID, bool dummy = true, byte button = 0)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.get_friend_info_list_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.get_friend_info_list_R resData = (PrilaLio.GameConnectProt.get_friend_info_list_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                for (int i = 0; i < resData.num; i++)
                {
                    if (friendID == resData.friend_info_array[i].user_id)
                    {
                        if (button == 0) MenuScene.m_instance.addConnectObject(new NetworkThreadObject[] { createLoadFriendInfo2(friendID, dummy), });
                        else MenuScene.m_instance.addConnectObject(new NetworkThreadObject[] { createDenialFriendListThread(friendID, dummy) });
                        return;
                    }
                }
                LocalSaveData.deleteTicketID();
                m_connect = false;
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// The exclusion list is cleared when the thread is created, not when the answer arrives, so
    /// each search starts from an empty list. The response's IDs and comments go into the parallel
    /// lists, and the detail request is chained.
    /// </summary>
    NetworkThreadObject createLoadFriendListThread(bool dummy = true)
    {
        m_exclusion_friendInfoList.Clear();
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.get_friend_list_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.get_friend_list_R resData = (PrilaLio.GameConnectProt.get_friend_list_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                m_friend_id_list.Clear();
                m_friend_comment_list.Clear();
                // The two arrays are read in step for resData.num entries, which keeps each
                // comment at the same index as its ID.
                for (int i = 0; i < resData.num; i++)
                {
                    m_friend_id_list.Add(resData.friend_array[i]);
                    m_friend_comment_list.Add(resData.comment_array[i]);
                }
                // The detail request receives the same dummy flag, so the whole chain uses one
                // connection mode.
                MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
                {
                    createLoadFriendInfoThread(dummy),
                });
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    m_connect = false;
                }
            ), dummy, 200, 0, true);
    }

    /// <summary>
    /// Requests details for every ID in m_friend_id_list. On the friend-list tab the results
    /// replace m_friendInfoList. After a search they are added to the exclusion list instead, and
    /// the pending-request load is chained to end the search chain.
    /// </summary>
    NetworkThreadObject createLoadFriendInfoThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.get_friend_info_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    num = (short)m_friend_id_list.Count,
                    friend_id_array = m_friend_id_list.ToArray(),
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.get_friend_info_R resData = (PrilaLio.GameConnectProt.get_friend_info_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                if (m_tag == TAG.FREINDLIST)
                {
                    m_friendInfoList.Clear();
                    // Each returned entry is paired with its comment by finding its ID in
                    // m_friend_id_list, so the response order does not matter. Entries whose ID is
                    // not in the list are skipped.
                    for (int i = 0; i < resData.num; i++)
                    {
                        for (int ii = 0; ii < m_friend_id_list.Count; ii++)
                        {
                            if (m_friend_id_list[ii] == resData.friend_array[i].user_id)
                            {
                                FriendInfo buf = FriendInfo.createObject(resData.friend_array[i]);
                                buf.comment_info = (byte)m_friend_comment_list[ii];
                                m_friendInfoList.Add(buf);
                                break;
                            }
                        }
                    }

                    myboard_url = resData.board_url;
                    myboard_have_update = resData.has_board_update;
                    // The friend count shown by the counter is taken from the number of returned
                    // entries, cast to a byte.
                    GlobalDatas.m_userdata.m_friend_num = (byte)resData.num;
                    // The first load's popup is built before this chained answer, so the rows are rebuilt here.
                    is_reset_mlist = true;
                    m_connect = false;
                }
                else if (m_tag == TAG.SRECHRESULT)
                {
                    for (int i = 0; i < resData.num; i++)
                    {
                        FriendInfo buf = FriendInfo.createObject(resData.friend_array[i]);
                        m_exclusion_friendInfoList.Add(buf);
                    }
                    // In the search case this chained request, not this handler, clears m_connect.
                    MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
                    {
                        createRequestFriendListThread(dummy),
                    });
                }
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// Loads incoming friend requests, with their times, into m_friendInfoList and stores their
    /// count in m_notice_num.
    /// </summary>
    NetworkThreadObject createNoticeFriendListThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.get_friend_info_list_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.get_friend_info_list_R resData = (PrilaLio.GameConnectProt.get_friend_info_list_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                m_friendInfoList.Clear();
                for (int i = 0; i < resData.num; i++)
                {
                    FriendInfo buf = FriendInfo.createObject(resData.friend_info_array[i]);
                    buf.time = resData.time_array[i];
                    m_friendInfoList.Add(buf);
                }
                m_notice_num = (byte)resData.num;
                m_connect = false;
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// firendID 0 sends GJ to everyone in m_friendInfoList; any other value sends it to that one
    /// user. The ID list is collected when the thread is created, so later changes to
    /// m_friendInfoList do not alter the request.
    /// </summary>
    NetworkThreadObject createGJFriendListThread(bool dummy = true, int firendID = 0)
    {

        List<int> idx = new List<int>();

        if (firendID == 0)
        {
            for (int i = 0; i < m_friendInfoList.Count; i++)
            {
                idx.Add(m_friendInfoList[i].user_id);
            }
        }
        else idx.Add(firendID);

        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.gj_trans_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    ticket_id = LocalSaveData.getTicketID(),
                    num = (short)idx.Count,
                    friend_id_array = idx.ToArray(),
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.gj_trans_R resData = (PrilaLio.GameConnectProt.gj_trans_R)r;

                if (resData.success == 0)
                {
                    return;
                }
                LocalSaveData.deleteTicketID();
                m_connect = false;
                extraText = "請選擇[OK]。";
                // In the send-to-all case every entry in m_friendInfoList is marked as having
                // received GJ today. Otherwise only the matching row is marked and named in the
                // dialog.
                if (firendID == 0)
                {
                    foreach (FriendInfo buf in m_friendInfoList)
                    {
                        buf.gj_info = 1;
                    }
                    CautionObjectOk.createAddObject(ExtensionOpen,
                        ValteRioFontSystem.ValteRioStringData.createObject("已送給全員ＧＪ。", 1, Color.white)
                        );
                }
                else
                {
                    for (int i = 0; i < m_list.Count; i++)
                    {
                        if (m_list[i].m_friendData.user_id == firendID)
                        {
                            m_list[i].m_friendData.gj_info = 1;
                            CautionObjectOk.createAddObject(ExtensionOpen,
                                ValteRioFontSystem.ValteRioStringData.createObject(m_list[i].m_friendData.name.Trim(), 1, Color.yellow)
                                , ValteRioFontSystem.ValteRioStringData.createObject("已送給用戶\nＧＪ。", 1, Color.white)
                                );
                            return;
                        }
                    }
                }
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    // Any error is reported as the daily GJ allowance being used up, and the
                    // ticket is deleted.
                    extraText = "請選擇[OK]。";
                    CautionObjectOk.createAddObject(ExtensionOpen,
                        ValteRioFontSystem.ValteRioStringData.createObject("本日送出的ＧＪ已完畢。\n（０４：００將進行重置）", 1, Color.white)
                        );
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            )
            , dummy, 200, 100);
    }

    /// <summary>
    /// GJ for a single user: fetch a ticket, confirm the user is still a friend, then send.
    /// </summary>
    void gj_Access(int friendID)
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
            createLoadFriendCheckThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND,friendID),
        });
    }

    /// <summary>
    /// Re-reads the friend list and chains the single-user GJ send only if friendID is still in it.
    /// </summary>
    NetworkThreadObject createLoadFriendCheckThread(bool dummy = true, int friendID = 0)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.get_friend_list_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.get_friend_list_R resData = (PrilaLio.GameConnectProt.get_friend_list_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                for (int i = 0; i < resData.num; i++)
                {
                    if (resData.friend_array[i] == friendID)
                    {
                        MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
                        {
                            createGJFriendListThread(dummy,friendID)
                        });
                        return;
                    }
                }
                // If the user is no longer a friend, the ticket is deleted. m_connect is cleared
                // only when the dialog is confirmed, so input stays blocked until then.
                LocalSaveData.deleteTicketID();
                CautionObjectOk.createAddObject(() => m_connect = false,
                    ValteRioFontSystem.ValteRioStringData.createObject("沒有發現好友。", 1, Color.white)
                    );
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy, 200, 0, true);
    }

    /// <summary>
    /// Before accepting, checks both users' friend capacity by requesting details for the player
    /// and for friendID in one call.
    /// </summary>
    NetworkThreadObject createLoadFriendInfo2(int friendID, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.get_friend_info_Q()
                {
                    user_id = LocalSaveData.getUserID(),
                    friend_id_array = new int[2] { LocalSaveData.getUserID(), friendID },
                    num = 2
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                // The whole response handling sits in a try block, and its catch does nothing.
                try
                {
                    if (r == null)
                    {
                        return;
                    }
                    PrilaLio.GameConnectProt.get_friend_info_R resData = (PrilaLio.GameConnectProt.get_friend_info_R)r;

                    if (resData.friend_array.Length == 0)
                    {
                        return;
                    }

                    // Finds which entry belongs to the player by comparing IDs; both indices start
                    // at 0. Example: with the player at index 1 and the other user at index 0,
                    // yourData is 1 and notYourData is 0.
                    int yourData = 0;
                    int notYourData = 0;
                    for (int i = 0; i < resData.num; i++)
                    {
                        if (LocalSaveData.getUserID() == resData.friend_array[i].user_id)
                        {
                            yourData = i;
                        }
                        else
                        {
                            notYourData = i;
                        }
                    }

                    extraText = "請選擇[OK]。";
                    // If either user is at capacity the chain stops; for example, friend_num 30
                    // with friend_max 30 counts as full. The ticket is deleted, and m_connect and
                    // extraText are cleared once the dialog is confirmed.
                    if (resData.friend_array[yourData].friend_num >= resData.friend_array[yourData].friend_max)
                    {
                        LocalSaveData.deleteTicketID();
                        CautionObjectOk.createAddObject(() => { m_connect = false; extraText = string.Empty; }
                        , ValteRioFontSystem.ValteRioStringData.createObject("好友登錄數已滿、無法再增加好友。", 1, Color.white)
                        );
                        return;
                    }


                    if (resData.friend_array[notYourData].friend_num >= resData.friend_array[notYourData].friend_max)
                    {
                        LocalSaveData.deleteTicketID();
                        CautionObjectOk.createAddObject(() => { m_connect = false; extraText = string.Empty; }
                        ,
                            ValteRioFontSystem.ValteRioStringData.createObject("好友登錄數已滿、無法再增加好友", 1, Color.white)
                        );
                        return;
                    }

                    // Both users have room, so the admission request is chained.
                    MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
                    {
                        createPermissionFriendListThread(friendID, dummy),
                    });
                }
                catch (Exception)
                {

                }
            }),
            MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// Sends the admission for friendID using the current ticket. On success it updates the local
    /// friend count and the cached friend lists, then shows a dialog.
    /// </summary>
    NetworkThreadObject createPermissionFriendListThread(int friendID, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.friend_admission_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    ticket_id = LocalSaveData.getTicketID(),
                    friend_id = friendID,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.friend_admission_R resData = (PrilaLio.GameConnectProt.friend_admission_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合
                    return;
                }

                LocalSaveData.deleteTicketID();

                m_connect = false;

                // The local friend count goes up by one but never past friend_max: 29 of 30
                // becomes 30, and 30 of 30 stays 30.
                GlobalDatas.m_userdata.m_friend_num++;
                if (GlobalDatas.m_userdata.m_friend_num >= GlobalDatas.m_userdata.m_friend_max)
                {
                    GlobalDatas.m_userdata.m_friend_num = GlobalDatas.m_userdata.m_friend_max;
                }

                //フレンド一覧リセット
                if (FriendSelect.m_friendList != null)
                {
                    // The friend lists cached in the static fields of FriendSelect and
                    // QuestDetailsObject are emptied and set to null after a new friend is added.
                    FriendSelect.m_friendList.Clear();
                    FriendSelect.m_friendList = null;
                }
                //フレンド一覧リセット
                if (QuestDetailsObject.m_friendList != null)
                {
                    QuestDetailsObject.m_friendList.Clear();
                    QuestDetailsObject.m_friendList = null;
                }

                // The result dialog appears only if a row with that ID is still in m_list.
                // Confirming it reloads the incoming requests and rebuilds the popup.
                foreach (FriendListBaseObject2 buf in m_list)
                {
                    if (buf.m_friendData.user_id == friendID)
                    {
                        CautionObjectOk.createAddObject(() =>
                        {
                            extraText = string.Empty;
                            noticeList_Access();
                            m_list.Clear();
                            m_friendInfoList.Clear();
                            is_reset_mlist = true;
                            SetupObj();
                        }
                        , ValteRioFontSystem.ValteRioStringData.createObject(buf.m_friendData.name, 1, Color.yellow)
                        , ValteRioFontSystem.ValteRioStringData.createObject("用戶\n好友申請已經認可。", 1, Color.white)
                        );
                        return;
                    }
                }
            }),
            MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }


    /// <summary>
    /// Confirms that friendID is still among the player's outgoing requests before cancelling. If
    /// it is not, the chain ends with a dialog saying the request may already have been accepted or
    /// rejected.
    /// </summary>
    NetworkThreadObject createRequestFriendCheckThread(int freindID, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.get_friend_application_list_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.get_friend_application_list_R resData = (PrilaLio.GameConnectProt.get_friend_application_list_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                for (int i = 0; i < resData.num; i++)
                {
                    if (freindID == resData.friend_application_array[i].user_id)
                        {
                            MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
                            {
                            createRequestCancelFriendListThread(freindID, dummy),
                            });
                            return;
                        }
                }
                LocalSaveData.deleteTicketID();
                CautionObjectOk.createAddObject(null,
                    ValteRioFontSystem.ValteRioStringData.createObject("沒有發現好友。\n有可能已經被許可・或是拒絕。", 1, Color.white)
                    );
                m_connect = false;
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// Sends the rejection. Confirming the result dialog reloads the incoming-request list and
    /// rebuilds the popup.
    /// </summary>
    NetworkThreadObject createDenialFriendListThread(int friendID, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.friend_reject_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    ticket_id = LocalSaveData.getTicketID(),
                    friend_id = friendID,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.friend_reject_R resData = (PrilaLio.GameConnectProt.friend_reject_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                extraText = "請選擇[OK]。";
                LocalSaveData.deleteTicketID();
                m_connect = false;
                foreach (FriendListBaseObject2 buf in m_list)
                {
                    if (buf.m_friendData.user_id == friendID)
                    {
                        CautionObjectOk.createAddObject(
                            () => {
                                extraText = string.Empty;
                                noticeList_Access();
                                m_list.Clear();
                                m_friendInfoList.Clear();
                                is_reset_mlist = true;
                                SetupObj();
                            }
                            , ValteRioFontSystem.ValteRioStringData.createObject(buf.m_friendData.name, 1, Color.yellow)
                            , ValteRioFontSystem.ValteRioStringData.createObject("用戶\n好友申請已經拒絕。", 1, Color.white)
                            );
                        return;
                    }
                }
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// Cancels an outgoing request. Confirming the result dialog reloads the outgoing list and
    /// rebuilds the popup.
    /// </summary>
    NetworkThreadObject createRequestCancelFriendListThread(int friendID, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.friend_application_cancel_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    ticket_id = LocalSaveData.getTicketID(),
                    cancel_user_id = friendID,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.friend_application_cancel_R resData = (PrilaLio.GameConnectProt.friend_application_cancel_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合
                }

                LocalSaveData.deleteTicketID();

                m_connect = false;
                extraText = "請選擇[OK]。";
                foreach (FriendListBaseObject2 buf in m_list)
                {
                    if (buf.m_friendData.user_id == friendID)
                    {
                        CautionObjectOk.createAddObject(
                            () => {
                                extraText = string.Empty;
                                requestList_Access();
                                m_list.Clear();
                                m_friendInfoList.Clear();
                                is_reset_mlist = true;
                                SetupObj();
                            }
                            , ValteRioFontSystem.ValteRioStringData.createObject(buf.m_friendData.name, 1, Color.yellow)
                            , ValteRioFontSystem.ValteRioStringData.createObject("用戶的\n好友取消申請", 1, Color.white)
                            );
                        return;
                    }
                }
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// Loads the blacklist into m_friendInfoList for the blacklist tab.
    /// </summary>
    NetworkThreadObject createBlackFriendListThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.get_blacklist_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.get_blacklist_R resData = (PrilaLio.GameConnectProt.get_blacklist_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                m_friendInfoList.Clear();
                for (int i = 0; i < resData.num; i++)
                {
                    FriendInfo buf = FriendInfo.createObject(resData.blacklist_array[i]);
                    m_friendInfoList.Add(buf);
                }
                m_connect = false;
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// Loads the player's outgoing requests. On the outgoing tab they replace m_friendInfoList.
    /// After a search they join the exclusion list, and the ticket fetched for the search is
    /// deleted. In both cases m_connect is cleared, which lets _main rebuild the rows.
    /// </summary>
    NetworkThreadObject createRequestFriendListThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.get_friend_application_list_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.get_friend_application_list_R resData = (PrilaLio.GameConnectProt.get_friend_application_list_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                if (m_tag == TAG.APPLY)
                {
                    m_friendInfoList.Clear();
                    for (int i = 0; i < resData.num; i++)
                    {
                        FriendInfo buf = FriendInfo.createObject(resData.friend_application_array[i]);
                        buf.time = resData.time_array[i];
                        m_friendInfoList.Add(buf);
                    }
                }
                else if (m_tag == TAG.SRECHRESULT)
                {
                    LocalSaveData.deleteTicketID();
                    for (int i = 0; i < resData.num; i++)
                    {
                        FriendInfo buf = FriendInfo.createObject(resData.friend_application_array[i]);
                        buf.time = resData.time_array[i];
                        m_exclusion_friendInfoList.Add(buf);
                    }
                }
                m_connect = false;
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// Confirms that freindID is still on the blacklist before chaining the removal. If not, the
    /// ticket is deleted and a dialog reports that the user was not found.
    /// </summary>
    NetworkThreadObject createBlackFriendCheckThread(int freindID, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.get_blacklist_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.get_blacklist_R resData = (PrilaLio.GameConnectProt.get_blacklist_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                for (int i = 0; i < resData.num; i++)
                {
                    if (freindID == resData.blacklist_array[i].user_id)
                        {
                            MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
                             {
                            createBlackCancelFriendListThread(freindID, dummy),
                             });
                            return;
                        }
                }
                LocalSaveData.deleteTicketID();
                CautionObjectOk.createAddObject(null,
                    ValteRioFontSystem.ValteRioStringData.createObject("沒有發現好友。", 1, Color.white)
                    );
                m_connect = false;
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// Removes friendID from the blacklist. Confirming the result dialog reloads the blacklist and
    /// rebuilds the popup.
    /// </summary>
    NetworkThreadObject createBlackCancelFriendListThread(int friendID, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.blacklist_cancel_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    ticket_id = LocalSaveData.getTicketID(),
                    cancel_user_id = friendID,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.blacklist_cancel_R resData = (PrilaLio.GameConnectProt.blacklist_cancel_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合
                    return;
                }

                LocalSaveData.deleteTicketID();

                m_connect = false;
                extraText = "請選擇[OK]。";
                foreach (FriendListBaseObject2 buf in m_list)
                {
                    if (buf.m_friendData.user_id == friendID)
                    {
                        CautionObjectOk.createAddObject(
                            () => {
                                extraText = string.Empty;
                                blackListl_Access();
                                m_list.Clear();
                                m_friendInfoList.Clear();
                                is_reset_mlist = true;
                                SetupObj();
                            }
                            , ValteRioFontSystem.ValteRioStringData.createObject(buf.m_friendData.name, 1, Color.yellow)
                            , ValteRioFontSystem.ValteRioStringData.createObject("用戶\n從黑名單中刪除。", 1, Color.white)
                            );
                        return;
                    }
                }
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// Searches users by name and puts the matches in m_friendInfoList. It then chains the
    /// friend-list load, whose follow-up requests collect friends and pending requests for
    /// filtering.
    /// </summary>
    NetworkThreadObject createLoadSearchListNameThread(string name, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.search_friend_name_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    name = name,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.search_friend_name_R resData = (PrilaLio.GameConnectProt.search_friend_name_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                m_friendInfoList.Clear();
                for (int i = 0; i < resData.num; i++)
                {
                    FriendInfo buf = FriendInfo.createObject(resData.friend_array[i]);
                    m_friendInfoList.Add(buf);
                }
                MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
                {
                    createLoadFriendListThread(dummy),
                });
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// Looks up a single ID through the friend-info request, with a list holding just that ID.
    /// </summary>
    NetworkThreadObject createLoadSearchListIdThread(int id, bool dummy = true)
    {
        List<int> ids = new List<int>();
        ids.Add(id);
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.get_friend_info_Q()
                {
                    num = (short)ids.Count(),
                    friend_id_array = ids.ToArray(),

                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.get_friend_info_R resData = (PrilaLio.GameConnectProt.get_friend_info_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                m_friendInfoList.Clear();
                for (int i = 0; i < resData.num; i++)
                {
                    // Compares against the player's own ID from GlobalDatas, so searching for your
                    // own ID produces no row.
                    if (resData.friend_array[i].user_id != GlobalDatas.m_userdata.m_userID)
                    {
                        FriendInfo buf = FriendInfo.createObject(resData.friend_array[i]);
                        m_friendInfoList.Add(buf);
                    }
                }
                MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
                {
                    createLoadFriendListThread(dummy),
                });
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// Fetches users chosen by the server's level search and chains the same friend-list filtering
    /// as the other searches.
    /// </summary>
    NetworkThreadObject createLoadSearchListLevelThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.search_friend_level_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                };
            },
            MenuScene.m_instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.search_friend_level_R resData = (PrilaLio.GameConnectProt.search_friend_level_R)r;

                if (resData.success == 0)
                {//ユーザー情報が不足している場合

                    return;
                }

                m_friendInfoList.Clear();
                for (int i = 0; i < resData.num; i++)
                {
                    FriendInfo buf = FriendInfo.createObject(resData.friend_array[i]);
                    m_friendInfoList.Add(buf);
                }
                MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
                {
                    createLoadFriendListThread(dummy),
                });
            })
            , MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy);
    }

    /// <summary>
    /// Builds the scroll frame whose callbacks run list_callMain and list_drawMain. It is 640 by
    /// 305 at (40, 90), and 20 shorter on the friend-list tab to leave room for the bottom bar. The
    /// search form gets no frame, and callers check for null.
    /// </summary>
    ValteRioWindowFrame adjust_Frame()
    {
        ValteRioWindowFrame buf = new ValteRioWindowFrame();
        buf.addObject(
            new ValteRioCallBackObject(
                list_callMain,
                list_drawMain
                ));
        buf.m_pos = new ValteRio.Math.Vector3(40, 90, 0f);//位置調整
        buf.WidthMax = 640f;
        buf.Width = 640f;
        buf.HeightMax = 305;
        buf.Height = 305;
        buf.drawScrollBerWidth = false;
        buf.drawScrollBerHeight = true;
        buf.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
        switch (m_tag)
        {
            case TAG.FREINDLIST:
                buf.Height = 305 - 20;
                buf.HeightMax = 305 - 20;
                break;
            case TAG.SRECH:
                return null;
        }
        return buf;
    }

    /// <summary>
    /// Handles taps on rows. Row-specific buttons are checked first and return at once, so the same
    /// tap does not also open the profile popup; a tap on the row itself opens UserWinPopup. Every
    /// path returns 0.
    /// </summary>
    public int list_callMain(ValteRioInput input)
    {
        for (int i = 0; i < m_list.Count; i++)
        {
            // Every dialog built here starts with the user's name in yellow, and the chosen action
            // appends its own question in white.
            ValteRioFontSystem.ValteRioStringData[] str = new ValteRioFontSystem.ValteRioStringData[]
            {
                ValteRioFontSystem.ValteRioStringData.createObject(m_list[i].m_friendData.name, 1, Color.yellow)
            };
            switch (m_tag)
            {

                case TAG.FREINDLIST:

                    // The up button opens the friend's board in a WebMenu and clears its update
                    // flag. When the menu closes, the scene is replaced with a new FriendNewList.
                    if (m_list[i].is_U_Button_TouchUP(input))
                    {
                        m_list[i].m_friendData.has_board_update = 0;
                        MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] { new WebMenu(true, MenuScene.m_instance, true, m_list[i].m_friendData.board_url,
                            () => { MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new FriendNewList() }); }
                            ) });
                        return 0;
                    }
                    else if (m_list[i].is_D_Button_TouchUP(input))
                    {
                        // A friend who already received GJ today (gj_info 1) is ignored, with no
                        // dialog.
                        if (m_list[i].m_friendData.gj_info == 1) return 0;
                        extraText = "送出ＧＪ請選[是]、不送出請選[不是]。";
                        str = new List<ValteRioFontSystem.ValteRioStringData>(str)
                        {
                            ValteRioFontSystem.ValteRioStringData.createObject("用戶\n送出ＧＪ嗎？", 1, Color.white),
                        }.ToArray();
                        // The Yes callback reads m_list[i] when it runs. Because the method
                        // returns right after, i still holds this row's index.
                        CautionObjectYesNo.createAddObject(
                            () => gj_Access(m_list[i].m_friendData.user_id),
                            () => { extraText = string.Empty; },
                            str
                        );
                        return 0;
                    }
                    break;

                case TAG.SRECHRESULT:

                    // In search results only the middle button acts; it sends a friend request
                    // after a Yes/No dialog.
                    if (m_list[i].is_M_Button_TouchUP(input))
                    {
                        extraText = "好友申請請選擇[是]、不申請請選[不是]。";
                        str = new List<ValteRioFontSystem.ValteRioStringData>(str)
                        {
                            ValteRioFontSystem.ValteRioStringData.createObject("用戶\n好友申請嗎？", 1, Color.white),
                        }.ToArray();
                        CautionObjectYesNo.createAddObject(
                            () => friendRequestAccess(m_list[i].m_friendData.user_id),
                            () => { extraText = string.Empty; },
                             str
                        );
                        return 0;
                    }
                    break;

                case TAG.REPLY:

                    // For incoming requests the up button accepts and the down button rejects,
                    // each after a Yes/No dialog.
                    if (m_list[i].is_U_Button_TouchUP(input))
                    {
                        extraText = "同意請選[是]、現在不同意請[不是]。";
                        str = new List<ValteRioFontSystem.ValteRioStringData>(str)
                        {
                            ValteRioFontSystem.ValteRioStringData.createObject("用戶\n好友申請認可嗎？", 1, Color.white),
                        }.ToArray();
                        CautionObjectYesNo.createAddObject(
                            () => permission_Access(m_list[i].m_friendData.user_id),
                            () => { extraText = string.Empty; },
                            str
                        );
                        return 0;
                    }
                    else if (m_list[i].is_D_Button_TouchUP(input))
                    {
                        extraText = "拒絕時請選[是]、不拒絕時請[不是]。";
                        str = new List<ValteRioFontSystem.ValteRioStringData>(str)
                        {
                            ValteRioFontSystem.ValteRioStringData.createObject("用戶\n好友申請拒絕嗎？", 1, Color.white),
                        }.ToArray();
                        CautionObjectYesNo.createAddObject(
                            () => denial_Access(m_list[i].m_friendData.user_id),
                            () => { extraText = string.Empty; },
                            str
                        );
                        return 0;
                    }
                    break;

                case TAG.APPLY:

                    // For outgoing requests the middle button cancels the request after
                    // confirmation.
                    if (m_list[i].is_M_Button_TouchUP(input))
                    {
                        extraText = "好友申請取消請選擇[是]、取消時請選[不是]。";
                        str = new List<ValteRioFontSystem.ValteRioStringData>(str)
                        {
                            ValteRioFontSystem.ValteRioStringData.createObject("用戶的\n好友申請取消嗎？", 1, Color.white),
                        }.ToArray();
                        CautionObjectYesNo.createAddObject(
                            () => requestCancel_Access(m_list[i].m_friendData.user_id),
                            () => { extraText = string.Empty; },
                            str
                        );
                        return 0;
                    }
                    break;

                case TAG.BLACKLIST:

                    // On the blacklist the middle button removes the user from the blacklist after
                    // confirmation.
                    if (m_list[i].is_M_Button_TouchUP(input))
                    {
                        extraText = "已經登録黑名單使用者清單。登錄黑名單的話將從好友刪除並無法搜尋。解除時請[解除]。";
                        str = new List<ValteRioFontSystem.ValteRioStringData>(str)
                        {
                            ValteRioFontSystem.ValteRioStringData.createObject("用戶\n從黑名單中解除嗎？", 1, Color.white),
                        }.ToArray();
                        CautionObjectYesNo.createAddObject(
                            () => blackListlCancel_Access(m_list[i].m_friendData.user_id),
                            () => { extraText = string.Empty; },
                            str
                        );
                        return 0;
                    }
                    break;

            }

            // The profile popup reports a positive user ID when that user changed, which goes
            // through userinf_callback, and -1 to close this window as well.
            if (m_list[i].is_Base_TouchUp(input))
            {
                MenuScene.m_instance.addGGeneObject(new UserWinPopup(m_list[i].m_friendData, m_tag,
                    GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE.LtoR, 1.5f, changedid =>
                {
                    if (changedid> 0)
                    {
                        changedID = changedid;
                        userinf_callback();
                    }
                    if (changedid == -1)
                    {
                        _returnAnimeEndFunc();
                    }
                }
                ));
                return 0;
            }
        }
        return 0;
    }

    /// <summary>
    /// Draws only the rows whose band overlaps the visible part of the frame, using the draw method
    /// that matches the current view.
    /// </summary>
    public void list_drawMain(ValteRio.Math.Vector3 scroll)
    {
        foreach (FriendListBaseObject2 buf in m_list)
        {
            // drawScope receives the row's top and bottom edges, for example 120 and 235 for the
            // second row.
            if (popup.m_listFrame.drawScope(buf.m_pos.y, buf.m_pos.y + 115))
            {
                switch (m_tag)
                {

                    case TAG.FREINDLIST:
                        buf.draw();
                        break;

                    case TAG.SRECHRESULT:
                        buf.draw_serchresult();
                        break;

                    case TAG.APPLY:
                        buf.draw_APPLY();
                        break;

                    case TAG.REPLY:
                        // The accept button is disabled when either the player or the requester is
                        // at capacity, for example when the player is at 30 of 30. It is enabled
                        // again on a later frame once both are below their limits.
                        if (GlobalDatas.m_userdata.m_friend_num >= GlobalDatas.m_userdata.m_friend_max
                            || buf.m_friendData.friend_num >= buf.m_friendData.friend_max)
                        {
                            buf.m_upbutton.m_active = false;
                            buf.m_upbutton.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                        }
                        else
                        {
                            buf.m_upbutton.m_active = true;
                            buf.m_upbutton.m_object.color = new SpriteAnimetion.Color(255, 255, 255, 255);
                        }
                        buf.draw_REPLY();
                        break;

                    case TAG.BLACKLIST:
                        buf.draw_black();
                        break;
                }
            }
        }
    }

    #region 中略系

    /// <summary>
    /// Rebuilds the whole popup for m_tag in this order: list frame, base sprite at index 0, tabs
    /// and counter, then the tab's own controls. It then hands the lists to popup and calls
    /// popup.init. Rows are built later by reset_Mlist; only the frame height is set here, from the
    /// current m_list.
    /// </summary>
    void SetupObj()
    {
        // The list frame is replaced first, so the HeightMax update below and later calls to
        // reset_Mlist see the frame for the new tab. On the search form it is null.
        popup.m_listFrame = adjust_Frame();

        ButtonObj = new List<GGenePopObject.PopupButton>();

        SpriteObj = new List<GGenePopObject.PopupSprite>();

        TextObj = new List<GGenePopObject.PopTextInf>();

        //ベース
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
        tempsb.ChangeSeq(0);
        tempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempsb.m_pos = new Vector3(0, 0, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempsb;
        temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);

        // Set_Tag must run before the tab's own controls, so that tabs take button indices 0 to 4
        // and the counter takes sprite indices 1 to 5.
        Set_Tag();

        switch (m_tag)
        {

            case TAG.FREINDLIST:
                Set_FreindList();
                break;

            case TAG.SRECH:
                Set_Serch();
                break;

            case TAG.REPLY:
                Set_Reply();
                break;

            case TAG.APPLY:
                Set_Apply();
                break;

            case TAG.BLACKLIST:
                Set_Blacklist();
                break;
        }

        popup.sprites = SpriteObj;
        popup.buttons = ButtonObj;
        popup.texts = TextObj;

        //急増対策
        if (m_list != null)
        {
            if (popup.m_listFrame != null)
            {
                popup.m_listFrame.HeightMax = 5 + m_list.Count * 115;
            }
        }

        popup.init();
        // From here on _main processes input for the window.
        view_state = STATE.SETUPFINISH;
    }
    #endregion

    #region List0

    #endregion

    #region List 1
    /// <summary>
    /// Kinds of search that _main can start from the search form.
    /// </summary>
    enum SERCHTYPE
    {
        BYNAME,
        BYID,
        BYLV,
    }
    /// <summary>
    /// Starts the ticket and name-search chain, then switches to the results view and rebuilds the
    /// popup. m_tag must be SRECHRESULT by the time the chained friend-info and request-list
    /// answers arrive, because their handlers branch on it.
    /// </summary>
    void searchNameAccess(string name)
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, () => { m_connect = false; }, false, string.Empty),
            createLoadSearchListNameThread(name,NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
        });

        // The view switches right after the requests start; rows are built once the chain clears
        // m_connect.
        m_tag = TAG.SRECHRESULT;
        is_reset_mlist = true;
        SetupObj();
    }

    /// <summary>
    /// Same flow as the name search, with a single-ID lookup as the first request.
    /// </summary>
    void searchIdAccess(int id)
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, () => { m_connect = false; }, false, string.Empty),
            createLoadSearchListIdThread(id, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
        });

        m_tag = TAG.SRECHRESULT;
        is_reset_mlist = true;
        SetupObj();
    }

    /// <summary>
    /// Same flow as the name search, with the level search as the first request; both empty fields
    /// lead here.
    /// </summary>
    void searchLevelAccess()
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, () => { m_connect = false; }, false, string.Empty),
            createLoadSearchListLevelThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
        });

        m_tag = TAG.SRECHRESULT;
        is_reset_mlist = true;
        SetupObj();
    }

    #endregion

    #region Callback
    /// <summary>
    /// Confirmation callback that sends GJ to every friend.
    /// </summary>
    void ExtensionYes() { allGJ_Access(); }
    /// <summary>
    /// Applies the same filtering as the name keyboard callback in _main. It warns when
    /// convertFriendName removed characters, and trims the name to 12 characters with a second
    /// warning.
    /// </summary>
    void ExtensionInput(string str)
    {
        int strInt = str.Length;
        popup.buttons[5].button.Text = KeyInputManager_friend.convertFriendName(str);
        if (strInt != popup.buttons[5].button.Text.Length)
        {
            extraText = "請選擇[OK]。";
            CautionObjectOk.createAddObject(ExtensionOpen,
                ValteRioFontSystem.ValteRioStringData.createObject("無法使用文字已經刪除。\n您可使用文字及英文字母、數字。", 1, Color.white)
                );
        }
        if (popup.buttons[5].button.Text.Length > 12)
        {
            popup.buttons[5].button.Text = popup.buttons[5].button.Text.Remove(12);
            extraText = "請選擇[OK]。";
            CautionObjectOk.createAddObject(ExtensionOpen,
                ValteRioFontSystem.ValteRioStringData.createObject("１２字數超過的部分已經刪除。\n暱稱請輸入在１２字以內。", 1, Color.white)
                );
        }
    }
    /// <summary>
    /// Applies the same rules as the ID keyboard callback in _main. A removal warning ends it
    /// early; otherwise anything past 10 digits is cut and a warning is shown.
    /// </summary>
    void ExtensionInput6(string str)
    {
        int strInt = str.Length;
        popup.buttons[6].button.Text = KeyInputManager_friend.convertFriendId(str);
        if (strInt != popup.buttons[6].button.Text.Length)
        {
            extraText = "請選擇[OK]。";
            CautionObjectOk.createAddObject(ExtensionOpen,
                ValteRioFontSystem.ValteRioStringData.createObject("無法使用文字已經刪除。\nID請輸入半形數字喔。", 1, Color.white)
                );
            return;
        }
        if (popup.buttons[6].button.Text.Length > 10)
        {
            popup.buttons[6].button.Text = popup.buttons[6].button.Text.Remove(10);
            extraText = "請選擇[OK]。";
            CautionObjectOk.createAddObject(ExtensionOpen,
                ValteRioFontSystem.ValteRioStringData.createObject("１０位數以上部分已經刪除。\nID請輸入在１０位數以內喔。", 1, Color.white)
                );
            return;
        }
    }
    /// <summary>
    /// Used as the OK callback of many dialogs, so the guidance text returns to the tab's default.
    /// </summary>
    void ExtensionOpen() { extraText = string.Empty; }
    #endregion
}
