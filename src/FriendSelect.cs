/*
 * Shows the quest-screen list of friends' leaders and hands the one the player picks to a
 * registered callback. startConnect either fills the static m_friendList with 80 local entries in
 * dummy mode or returns a network thread whose success handler builds the list from the server
 * response. init creates the buttons and a scrolling frame sized from the list count, so the list
 * must exist before init runs. The frame routes input to listMain and drawing to listDraw. Cards
 * are built lazily when they scroll into view, and a touch copies the chosen entry, passes the
 * copy to the callback and pops the scene. m_connect pauses input and card drawing while a request
 * is running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValteRio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using PrilaLio;

/// <summary>
/// クエストの、ボスミッションに渡す為のフレンド表示。
/// 自分以外のユーザーのプロフィールは見れないようにする
/// </summary>
class FriendSelect : MenuScene.MenuSubScene
{
    ValteRioTouchButton m_search = new ValteRioTouchButton();
    ValteRioTouchButton m_return = new ValteRioTouchButton();

    ValteRioWindowFrame m_listFrame = new ValteRioWindowFrame();

    /// <summary>
    /// Index into m_friendList of the touched card, read by selectCall.
    /// </summary>
    private int m_select;

    SpriteAnimeObject[] m_animObj = 
    {
        new SpriteAnimeObject(),
        new SpriteAnimeObject()
    };

    /// <summary>
    /// True while a friend-leader request is in flight; main ignores input and listDraw skips the
    /// cards until the success or error handler clears it.
    /// </summary>
    bool m_connect;

    MenuScene m_manager;

    public FriendSelect(MenuScene manager)
    {
        m_manager = manager;
    }

    /// <summary>フレンドリスト</summary>
    public static List<FriendData_Quest> m_friendList = null;

    /// <summary>
    /// オペレーターを非表示にさせるか
    /// </summary>
    public override bool isDrawEN()
    {
        return false;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    /// <summary>フレンドリーダー取得の通信スレッドを作る</summary>
    public override NetworkThreadObject[] startConnect()
    {
        // Dummy mode builds 80 local entries and returns null, so no network thread is queued.
        if (NetworkSetting.IS_DUMMY_CONNECT_QUEST)
        {
            if (m_friendList != null)
            {
                m_friendList.Clear();
            }
            m_friendList = new List<FriendData_Quest>();

            for (int i = 0; i < 80; ++i)
            {
                FriendData_Quest a = new FriendData_Quest();
                a.m_friend_id = 1 + i;
                a.m_friend_name = "１２３４５６７８９０１２３４５６７８９０１２３４５６７８９０" + i + 1;
                a.m_leader_id = 30000001 + (GameParameter.getRandum(20) + 1) * 100;
                a.m_leader_level = (short)(GameParameter.getRandum(20) + 1);
                a.m_chara_id = 40000001 + (GameParameter.getRandum(10) + 1) * 100;
                a.m_chara_level = (short)(GameParameter.getRandum(20) + 1);
                // Two-column grid: x is 10 + (i%2)*310 and y is 55 + (i/2)*180, so i = 5 lands at
                // (320, 415).
                a.m_pos = new Vector2(10 + (i % 2) * (300 + 10), 55 + (i / 2) * (170 + 10));

                // update below still sees a null button, so it rebuilds slots 0 and 1 with its own
                // sizes and offsets and fills m_op_name from the random op id.
                a.m_obj[0] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(a.m_leader_id, false));
                a.m_op_id = 10000000 + GameParameter.getRandum(5);
                a.m_obj[0].addLvIcon(a.m_leader_level);
                if (a.m_op_id != 10000000)
                {
                    a.m_obj[0].addOpIcon();
                }

                a.m_obj[0].m_pos = new Vector2(a.m_pos.x + 33, a.m_pos.y + 30);
                a.m_obj[0].setImageSize(100, 100);

                a.m_obj[1] = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(a.m_chara_id, false, false));

                a.m_obj[1].addLvIcon(a.m_chara_level);
                a.m_obj[1].m_pos = new Vector2(a.m_pos.x + 33 + 133, a.m_pos.y + 30);
                a.m_obj[1].setImageSize(100, 100);
                a.m_setting_flag = true;
                a.update();
                m_friendList.Add(a);
            }
            return null;
        }

        // createFriendLeaderThread returns null when a list already exists, so this array can hold
        // a single null entry.
        return new NetworkThreadObject[]  
        {
            createFriendLeaderThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
        };
    }

    /// <summary>初期化（シーンに入ったら読み込む）
    /// </summary>
    public override void init()
    {
        m_animObj[0] = new SpriteAnimeObject();
        m_animObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_animObj[0].ChangeSeq(0);
        m_animObj[0].m_scale = new Vector3(1, 1, 1);
        m_animObj[0].m_pos = new Vector3(0, 0, 0);
        m_animObj[0].Update();

        m_animObj[1] = new SpriteAnimeObject();
        m_animObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_animObj[1].ChangeSeq(16);
        m_animObj[1].m_scale = new Vector3(1, 1, 1);
        m_animObj[1].m_pos = new Vector3(0, 0, 0);
        m_animObj[1].Update();

        SpriteAnimeObject b = new SpriteAnimeObject();
        b.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        b.ChangeSeq(22);
        m_search.setSpriteAnime(b, 0, 0, false, false);
        m_search.Pos.Set(630, 280, 0);
        m_search.noTouchIndex = 22;
        m_search.onTouchIndex = 23;
        m_search.Width = 80;
        m_search.Height = 80;
        m_search.m_touchSe = 1;

        SpriteAnimeObject a = new SpriteAnimeObject();
        a.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        a.ChangeSeq(4);
        m_return.setSpriteAnime(a, 0, 0, false, false);
        m_return.Pos.Set(630, 380, 0);
        m_return.noTouchIndex = 4;
        m_return.onTouchIndex = 5;
        m_return.Width = 80;
        m_return.Height = 80;
        m_return.m_touchSe = 4;

        // The row count rounds up because an odd last friend still takes a row: 5 friends give 3
        // rows and a scroll height of 55 + 540 = 595. This line throws if m_friendList is null.
        int row_num = Mathf.CeilToInt(m_friendList.Count / 2.0f);

        // The frame calls listMain for input and listDraw for drawing, so the header and cards
        // scroll with it.
        m_listFrame.addObject(new ValteRioCallBackObject(listMain, listDraw));
        m_listFrame.m_pos = new ValteRio.Math.Vector3(0, 0, 0);
        m_listFrame.WidthMax = 720;
        m_listFrame.HeightMax = 55 + (180 * row_num);
        m_listFrame.Width = 720;
        m_listFrame.Height = 480;
        m_listFrame.drawScrollBerWidth = false;
        m_listFrame.drawScrollBerHeight = false;
        m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0);

        // Content shorter than the 480-pixel view is padded to the view height; 2 friends give
        // 235, which is raised to 480.
        if (m_listFrame.HeightMax < m_listFrame.Height)
        {
            m_listFrame.HeightMax = m_listFrame.Height;
        }
    }

    /// <summary>
    /// 更新(システムで管理されている関数)
    /// </summary>
    public override void main(ValteRioInput input)
    {
        if (m_connect) return;

        // The return button or the device back key leaves the scene, and only otherwise does the
        // list receive input, so one press cannot both go back and select a card.
        if (m_return.isTouchUp(input) || input.isBackKey())
        {
            m_manager.popScene(1);
        }
        else
        {
            m_listFrame.main(input);
        }

        foreach (SpriteAnimeObject i in m_animObj)
        {
            if (i != null) i.Update();
        }
    }

    /// <summary>
    /// 描画(システムで管理されている関数)
    /// </summary>
    public override void draw()
    {
        ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_quest.png", 0, 0, 720, 480, 10, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1, false, false);

        m_listFrame.draw();

        m_return.draw();
    }

    // <summary>項目をタッチしたらコールする</summary>
    public int listMain(ValteRioInput input)
    {
        // Only the first card that reports a touch-up is taken; the scene is popped right after
        // the callback, and the return value is always 0.
        for (int i = 0; i < m_friendList.Count; ++i)
        {
            if (m_friendList[i].isTouchUp(input))
            {
                m_select = i;
                selectCall();
                m_manager.popScene(1);
                return 0;
            }
        }
        return 0;
    }

    /// <summary>項目を描画したらコールする</summary>
    public void listDraw(ValteRio.Math.Vector3 scroll)
    {
        foreach (SpriteAnimeObject i in m_animObj)
        {
            if (i != null) i.Draw();
        }

        // The count is drawn twice, black offset by 2 pixels under white, giving a drop shadow.
        ValteRio2DManager.drawText("好友 " + GlobalDatas.m_userdata.m_friend_num + "/" + GlobalDatas.m_userdata.m_friend_max, 522, 12, 0, Color.black, 12, 12, TextAnchor.UpperLeft);
        ValteRio2DManager.drawText("好友 " + GlobalDatas.m_userdata.m_friend_num + "/" + GlobalDatas.m_userdata.m_friend_max, 520, 10, 0, Color.white, 12, 12, TextAnchor.UpperLeft);

        // While connecting only the title sprites and the count are drawn.
        if (m_connect) return;

        for (int i = 0; i < m_friendList.Count; ++i)
        {
            // Only cards for which drawScope accepts the band from m_pos.y to m_pos.y + 180 are
            // built and drawn, so update first runs when a card reaches that range.
            if (m_listFrame.drawScope(m_friendList[i].m_pos.y, m_friendList[i].m_pos.y + 180))
            {
                m_friendList[i].update();
                m_friendList[i].draw();
            }
        }
    }

    public delegate void Callback(FriendData_Quest frienddata);
    public Callback m_callId;
    public void setCallBack(Callback call)
    {
        m_callId = call;
    }
    /// <summary>
    /// Static id of a friend to pin to the top of the fetched list; 0 turns pinning off.
    /// </summary>
    public static int m_useFriendID = 0;//使いたいフレンドID

    public void selectCall()
    {
        if (m_callId != null)
        {
            // The callback receives a fresh object with the data fields copied, so update gives it
            // its own button and thumbnails and the list entry is left untouched; m_pos is not
            // copied and stays (0,0). Nothing happens if no callback was set.
            FriendData_Quest friend_data = new FriendData_Quest(); ;
            friend_data.m_friend_id = m_friendList[m_select].m_friend_id;
            friend_data.m_leader_id = m_friendList[m_select].m_leader_id;
            friend_data.m_leader_level = m_friendList[m_select].m_leader_level;
            friend_data.m_chara_id = m_friendList[m_select].m_chara_id;
            friend_data.m_chara_level = m_friendList[m_select].m_chara_level;
            friend_data.m_op_id = m_friendList[m_select].m_op_id;
            friend_data.m_friend_name = m_friendList[m_select].m_friend_name;
            friend_data.m_subseat_chara_id = m_friendList[m_select].m_subseat_chara_id; 

            friend_data.update();
            m_callId(friend_data);
        }
    }
    #region Connect
    /// <summary>得たネットワークの情報を処理するには関数にする</summary>
    private void connectStart()
    {
        // Dummy mode refills the existing list with 6 local entries; Clear requires m_friendList
        // to be non-null here.
        if (NetworkSetting.IS_DUMMY_CONNECT_QUEST)
        {
            m_friendList.Clear();

            for (int i = 0; i < 6; ++i)
            {
                FriendData_Quest a = new FriendData_Quest();
                a.m_friend_id = 1 + i;
                a.m_friend_name = "好友①②③④⑤⑥⑦⑧⑨⑩" + i + 1;
                a.m_leader_id = 30000001 + (GameParameter.getRandum(20) + 1) * 100;
                a.m_leader_level = (short)(GameParameter.getRandum(20) + 1);
                a.m_chara_id = 40000001 + (GameParameter.getRandum(10) + 1) * 100;
                a.m_chara_level = (short)(GameParameter.getRandum(20) + 1);
                a.m_pos = new Vector2(10 + (i % 2) * (300 + 10), 55 + (i / 2) * (170 + 10));

                a.m_obj[0] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(a.m_leader_id,false));
                a.m_op_id = 10000000 + GameParameter.getRandum(5);
                a.m_obj[0].addLvIcon(a.m_leader_level);
                if (a.m_op_id != 10000000)
                {
                    a.m_obj[0].addOpIcon();
                }

                a.m_obj[0].m_pos = new Vector2(a.m_pos.x + 33, a.m_pos.y + 30);
                a.m_obj[0].setImageSize(100, 100);

                a.m_obj[1] = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(a.m_chara_id, false, false));

                a.m_obj[1].addLvIcon(a.m_chara_level);
                a.m_obj[1].m_pos = new Vector2(a.m_pos.x + 166, a.m_pos.y + 30);
                a.m_obj[1].setImageSize(100, 100);
                a.m_setting_flag = true;
                a.update();
                m_friendList.Add(a);
            }

            return;
        }

        // Set before the thread is handed to the manager so input and card drawing pause until the
        // success or error handler clears it.
        m_connect = true;
        m_manager.connectStart(new NetworkThreadObject[]  
        {
            createFriendLeaderThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
        });
    }

    /// <summary>
    /// Orders entries by ascending friend id, using the difference of the two ids.
    /// </summary>
    static System.Comparison<FriendData_Quest> s_compareFriendId = delegate(FriendData_Quest a, FriendData_Quest b)
    {
        return a.m_friend_id - b.m_friend_id;
    };

    NetworkThreadObject createFriendLeaderThread(bool dummy = true)
    {
        // Returns null once a list exists, so the server is asked only while m_friendList is null.
        if (m_friendList != null) return null;

        NetworkThreadObject dikiritoObject = new NetworkThreadObject(
            delegate
        {
            return new get_friend_leader_Q()
            {
                user_id = LocalSaveData.getUserID(),
            };
        },
                m_manager.createSuccessCall(
    (GssProtocolBase r) =>
    {
        // A null response or a result other than SUCCESS returns early and leaves the existing
        // list in place.
        if (r == null) 
        {
            return;
        }

        get_friend_leader_R mr = (get_friend_leader_R)r;

        if (mr.success != (int)Defines.FRIEND_LEADER_RESULT.SUCCESS)
        {
            return;
        }

        if (m_friendList != null)
        {
            m_friendList.Clear();
        }
        m_friendList = new List<FriendData_Quest>();

        FriendData_Quest friend_use = null;

        ValteRioDebugLogSystem.debugLog("好友隊長取得------------------------------");

        // The response arrays are parallel and indexed by i; slots whose friend id is 0 are
        // skipped.
        for (int i = 0; i < mr.friend_id.Length; ++i)
        {
            if(mr.friend_id[i] == 0) 
            {
                continue;   
            }
            FriendData_Quest a = new FriendData_Quest();
            a.m_friend_id = mr.friend_id[i];
            a.m_leader_id = mr.unit_id_array[i];
            a.m_leader_level = mr.unit_level_array[i];
            a.m_op_id = mr.unit_op_array[i];
            a.m_chara_id = mr.character_id_array[i];
            a.m_chara_level = mr.character_level_array[i];
            a.m_friend_name = mr.friend_name[i];
            a.m_subseat_chara_id = mr.sub_character_id_array[i];

            ValteRioDebugLogSystem.debugLog("\n");
            ValteRioDebugLogSystem.debugLog("m_friend_name :"+a.m_friend_name);
            ValteRioDebugLogSystem.debugLog("m_friend_id :" + a.m_friend_id);
            ValteRioDebugLogSystem.debugLog("m_leader_id :" + a.m_leader_id);
            ValteRioDebugLogSystem.debugLog("m_leader_level :" + a.m_leader_level);
            ValteRioDebugLogSystem.debugLog("m_op_id :" + a.m_op_id);
            ValteRioDebugLogSystem.debugLog("m_chara_id :" + a.m_chara_id);
            ValteRioDebugLogSystem.debugLog("m_chara_level :" + a.m_chara_level);
            ValteRioDebugLogSystem.debugLog("m_subseat_chara_id :" + a.m_subseat_chara_id);

            // The friend matching m_useFriendID is kept out of the sort and inserted at index 0
            // afterwards; if none matches, the list is only sorted.
            if (FriendSelect.m_useFriendID != 0 && FriendSelect.m_useFriendID == a.m_friend_id)
            {
                friend_use = a;
            }
            else
            {
                m_friendList.Add(a);
            }
        }

        ValteRioDebugLogSystem.debugLog("--------------------------------------------------");

        m_friendList.Sort(s_compareFriendId);
        if (FriendSelect.m_useFriendID != 0)
        {
            if(friend_use != null)
            {
                m_friendList.Insert(0, friend_use);
            }
        }

        // Positions follow the final order, so a pinned friend takes the top-left cell.
        for (int i = 0; i < m_friendList.Count; ++i)
        {
            m_friendList[i].m_pos = new Vector2(10 + (i % 2) * (300 + 10), 55 + (i / 2) * (170 + 10));
        }
        m_connect = false;
    }),

    m_manager.createErrorCall(
    () =>
    {
        // An error only clears m_connect, leaving the list as it was.
        m_connect = false;
    }),
    
    dummy, 200,0,false);
        return dikiritoObject;
    }
    #endregion  
}
