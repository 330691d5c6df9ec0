/*
 * Shows a menu sub-scene for one friend: a scrolling list of comment entries, three action buttons
 * (blacklist, remove friend, send GJ), a return button, and a phrase picker. main runs an integer
 * state machine in which the list state 2 reads the buttons, a yes/no dialog moves the state to an
 * action code, and action codes start server requests through m_manager.connectStart. Each request
 * is a ticket thread followed by a protocol thread. The callbacks of the protocol thread release
 * the ticket, clear m_connect and set the next state, and state 4 pops the scene. While m_connect
 * is set or a button animation plays, main updates only the guide. The list and phrase frames call
 * back into listMain/listDraw and commentMain/commentDraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValteRio;
using ValteRio.Math;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using Vector3 = UnityEngine.Vector3;
using Vector2 = ValteRio.Math.Vector2;
using Color = UnityEngine.Color;
using PelderixProt = PrilaLio.GameConnectProt;

 /// <summary>
 /// コメントリスト
 /// </summary>
internal class CommentList2 : MenuScene.MenuSubScene
{
    delegate void CallMain();
    /// <summary>
    /// Has two roles: it is the bound passed to getRandum for the dummy comment count, and the
    /// value 10 that main handles as the confirmation-dialog state. Changing it moves the dialog
    /// state away from case 10.
    /// </summary>
    const int ListViweMax = 10;
    /// <summary>
    /// Screen positions of the four halo buttons: index 0 top, 1 middle, 2 lower, 3 return.
    /// initFunc gives the same entry to each sprite and its touch button so the image and hit area
    /// line up.
    /// </summary>
    public Vector3[]	ButtonPos = { new Vector3(630, 80, 0), new Vector3(630, 180, 0), new Vector3(630, 280, 0), new Vector3(630, 380, 0)};

    MenuScene m_manager;
    CallMain  m_main;
    CallMain  m_draw;
    /// <summary>
    /// Other states: 1 sets the list height, 3 then 4 leave the scene, 20/21/22 start blacklist,
    /// friend removal and GJ, and 23 returns from an OK dialog to 2.
    /// </summary>
    int m_main_state;		// 0:開始 2:一覧の操作 10:確認 99:通信中
    FriendInfo m_friendInfo = new FriendInfo();
    List<CommentObject> m_commentList = new List<CommentObject>();
    GuideObject m_guideObj;
    CautionObject m_caution;
    /// <summary>
    /// True while a request is running. main returns right after updating the guide, so no input is
    /// read until a network callback clears it.
    /// </summary>
    bool m_connect;
    /// <summary>
    /// While set, main ignores input until its animation ends and then clears it. Meanwhile draw
    /// updates and draws it every frame.
    /// </summary>
    protected SpriteAnimeObject m_touch_button_anim;

    SpriteAnimeObject m_page_00 = new SpriteAnimeObject();			// ページ
    SpriteAnimeObject m_page_01 = new SpriteAnimeObject();			// ページ
    ValteRioWindowFrame m_listFrame = new ValteRioWindowFrame();			// リストフレーム
    ValteRioWindowFrame m_commentFrame = new ValteRioWindowFrame();			// コメント入力リストフレーム
    SpriteAnimeObject[]	m_buttonAnimObj = { new SpriteAnimeObject(), new SpriteAnimeObject(), new SpriteAnimeObject(), new SpriteAnimeObject() };
    ValteRioTouchButton		m_topbutton		= new ValteRioTouchButton();
    ValteRioTouchButton		m_middlebutton	= new ValteRioTouchButton();
    ValteRioTouchButton		m_lowerbutton	= new ValteRioTouchButton();
    ValteRioTouchButton		m_returnbutton	= new ValteRioTouchButton();		// 戻る
    ValteRioTouchButton     m_commentbutton	= new ValteRioTouchButton();		// コメントボタン
    SpriteAnimeObject m_window = new SpriteAnimeObject();
    SpriteAnimeObject m_cursor = new SpriteAnimeObject();
    SpriteAnimeObject m_scroll_up = new SpriteAnimeObject();
    SpriteAnimeObject m_scroll_down = new SpriteAnimeObject();

	List<phraseDataObject> m_phraseList = new List<phraseDataObject>();
	/// <summary>
	/// Selected phrase in m_phraseList. commentMain treats -1 as no selection; the field starts at
	/// 0, so the first phrase begins selected.
	/// </summary>
	int m_index;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CommentList2(MenuScene scene, FriendInfo friendinfo) {
        // The friend passed in replaces the instance from the field initializer, and every request
        // below targets its user_id.
        m_manager = scene;
		m_friendInfo = friendinfo;
    }
    
    /// <summary>
    /// 初期化
    /// </summary>
    public override void init() { 
        initFunc();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    void initFunc() {

        m_manager.test = "禮物清單！";
        // Starting at 0 makes main pass through state 1, which sizes the list, before reaching the
        // list state 2.
        m_main_state = 0;

        m_page_00 = new SpriteAnimeObject();
        m_page_00.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_page_00.ChangeSeq(0);
        m_page_00.m_pos = new Vector3(0.0f, 0.0f, 0.0f);

        m_page_01 = new SpriteAnimeObject();
        m_page_01.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        // Both page sprites load the same animation file and differ only in sequence, 0 and 23.
        m_page_01.ChangeSeq(23);
        m_page_01.m_pos = new Vector3(0.0f, 0.0f, 0.0f);

		// Each halo sprite starts on the sequence that its touch button below uses as
		// noTouchIndex, so the idle image matches before the first touch.
		m_buttonAnimObj[0] = new SpriteAnimeObject();
		m_buttonAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		m_buttonAnimObj[0].ChangeSeq(46);
		m_buttonAnimObj[0].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		m_buttonAnimObj[0].m_pos = ButtonPos[0];
		m_buttonAnimObj[0].Update();

		m_buttonAnimObj[1] = new SpriteAnimeObject();
		m_buttonAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		m_buttonAnimObj[1].ChangeSeq(48);
		m_buttonAnimObj[1].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		m_buttonAnimObj[1].m_pos = ButtonPos[1];
		m_buttonAnimObj[1].Update();

		m_buttonAnimObj[2] = new SpriteAnimeObject();
		m_buttonAnimObj[2].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		m_buttonAnimObj[2].ChangeSeq(12);
		m_buttonAnimObj[2].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		m_buttonAnimObj[2].m_pos = ButtonPos[2];
		m_buttonAnimObj[2].Update();

		// 戻るボタン
		m_buttonAnimObj[3] = new SpriteAnimeObject();
		m_buttonAnimObj[3].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		m_buttonAnimObj[3].ChangeSeq(4);
		m_buttonAnimObj[3].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		m_buttonAnimObj[3].m_pos = ButtonPos[3];
		m_buttonAnimObj[3].Update();

		// タッチボタン
		m_topbutton.Text = string.Empty;
		m_topbutton.Height = 80;
		m_topbutton.Width = 80;
		m_topbutton.setSpriteAnime(m_buttonAnimObj[0], 0, 0, false, true);
		m_topbutton.noTouchIndex = 46;
		m_topbutton.onTouchIndex = 47;
		m_topbutton.Pos = ButtonPos[0];
		m_topbutton.m_touchSe = 4;

		// タッチボタン
		m_middlebutton.Text = string.Empty;
		m_middlebutton.Height = 80;
		m_middlebutton.Width = 80;
		m_middlebutton.setSpriteAnime(m_buttonAnimObj[1], 0, 0, false, true);
		m_middlebutton.noTouchIndex = 48;
		m_middlebutton.onTouchIndex = 49;
		m_middlebutton.Pos = ButtonPos[1];
		m_middlebutton.m_touchSe = 4;

		// タッチボタン
		m_lowerbutton.Text = string.Empty;
		m_lowerbutton.Height = 80;
		m_lowerbutton.Width = 80;
		m_lowerbutton.setSpriteAnime(m_buttonAnimObj[2], 0, 0, false, true);
		m_lowerbutton.noTouchIndex = 12;
		m_lowerbutton.onTouchIndex = 13;
		m_lowerbutton.Pos = ButtonPos[2];
		m_lowerbutton.m_touchSe = 4;

		// もどるボタン
		m_returnbutton.Text = string.Empty;
		m_returnbutton.Height = 80;
		m_returnbutton.Width = 80;
		m_returnbutton.setSpriteAnime(m_buttonAnimObj[3], 0, 0, false, true);
		m_returnbutton.noTouchIndex = 4;
		m_returnbutton.onTouchIndex = 5;
		m_returnbutton.Pos = ButtonPos[3];
		// The return button plays sound effect 3, unlike the action buttons.
		m_returnbutton.m_touchSe = 3;

        SpriteAnimeObject wButton;

        wButton = new SpriteAnimeObject();
        wButton.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
        wButton.ChangeSeq(19);
        m_commentbutton.setSpriteAnime(wButton, 0, 0, false, false);
        m_commentbutton.Height = 40;
        m_commentbutton.Width = 240;
        // Both indices are 19, so the button shows no pressed look. commentMain sets it to 19
        // again before sending a phrase.
        m_commentbutton.noTouchIndex = m_commentbutton.onTouchIndex = 19;
        m_commentbutton.Pos = new Vector3(197, 88, 0);
        m_commentbutton.m_touchSe = 4;

        m_guideObj = GuideObject.createObject("進行好友設定。", 620);
        m_guideObj.m_pos.set(0.0f, 48.0f, 0.0f);

        // The frame calls listMain and listDraw, so the comment entries appear through
        // m_listFrame.draw() in draw.
        m_listFrame.addObject(new ValteRioCallBackObject(new ValteRioCallBackObject.MainCallBack(listMain),
                                                            new ValteRioCallBackObject.DrawCallBack(listDraw)));
        m_listFrame.m_pos = new ValteRio.Math.Vector3(0, 140, 0);
        m_listFrame.WidthMax = 720;
        // HeightMax starts at the visible height. main state 1 and pageReset raise it to 160 per
        // comment to allow scrolling.
        m_listFrame.HeightMax = 340;
        m_listFrame.Width = 720;
        m_listFrame.Height = 340;
        m_listFrame.drawScrollBerWidth = false;
        m_listFrame.drawScrollBerHeight = false;
        m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0);


		m_window.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
		m_window.ChangeSeq(17);
		m_window.m_pos = new Vector3(100, 135, 0);
		m_cursor.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
		m_cursor.ChangeSeq(18);
		m_cursor.m_pos = new Vector3(125, 196, 0);
		m_scroll_up.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
		m_scroll_up.ChangeSeq(29);
		m_scroll_up.m_pos = new Vector3(320, 140, 0);
		m_scroll_up.Update();
		m_scroll_down.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
		m_scroll_down.ChangeSeq(30);
		m_scroll_down.m_pos = new Vector3(320, 468, 0);
		m_scroll_down.Update();


		// The phrase picker frame: commentMain handles touches and auto-scrolling, and commentDraw
		// draws the cursor and the phrases.
		m_commentFrame = new ValteRioWindowFrame();
		m_commentFrame.addObject(new ValteRioCallBackObject(new ValteRioCallBackObject.MainCallBack(commentMain),
															new ValteRioCallBackObject.DrawCallBack(commentDraw)));
		m_commentFrame.m_pos = new ValteRio.Math.Vector3(100, 145, 0);
		m_commentFrame.WidthMax = 420;
		m_commentFrame.HeightMax = 325;
		m_commentFrame.Width = 420;
		m_commentFrame.Height = 325;
		m_commentFrame.drawScrollBerWidth = false;
        m_commentFrame.drawScrollBerHeight = false;
        m_commentFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0);
    }

    public void pageReset() {
        // One comment entry takes 160 units of scroll height; for example, 3 comments give a
        // HeightMax of 480 against a visible height of 340.
        m_listFrame.HeightMax = m_commentList.Count * 160;
    }

    /// <summary>
    /// 進行
    /// </summary>
    /// <param name="input">インプットデータ</param>
    public override void main(ValteRioInput input) {

        // The guide keeps animating even while the checks below block input.
        m_guideObj.main();

		// アニメボタン再生中は操作を受け付けられない
		if (m_touch_button_anim != null)
		{
			if (m_touch_button_anim.isEnd())
			{
				m_touch_button_anim = null;
			}
			return;
		}

		if (m_connect) {

            return;
        }

        switch (m_main_state) {

            case 0:
            m_main_state++;
            // Falls through, so state 0 sizes the list and updates the sprites on the same frame.
            goto case 1;

            case 1:
            m_main_state++;
            // The height is set from whatever m_commentList holds when this state is reached, so
            // entries added later need pageReset.
            m_listFrame.HeightMax = m_commentList.Count * 160;
            goto default;

            case 2:
            m_listFrame.main(input);
            // The back key counts the same as the return button. State 3 advances to 4 on the next
            // frame, and 4 pops the scene.
            if (m_returnbutton.isTouchUp(input) || input.isBackKey()) {
				m_main_state = 3;
            } else if (m_topbutton.isTouchUp   (input)) {
                setCautionSingle("登錄至黑名單嗎？", 20);
                // ListViweMax equals 10, the dialog state. Choosing yes moves the state to the
                // mode given here (20, 21 or 22), and choosing no returns it to 2.
                m_main_state = ListViweMax;
            } else if (m_middlebutton.isTouchUp(input)) {
                setCautionSingle("解除好友嗎？", 21);
                m_main_state = ListViweMax;
            } else if (m_lowerbutton.isTouchUp (input)) {
                setCautionSingle("送出ＧＪ嗎？", 22);
                m_main_state = ListViweMax;
            }

            goto default;

            case 3:
            m_main_state++;
            goto default;

            case 4:
            // The state is reset to 2 before popping, so re-entering this object starts from the
            // list state rather than 4.
            m_main_state = 2;
            m_manager.popScene(1);
            goto default;

		case 10:
            // The dialog callbacks set the state and then null m_caution, so by the next frame
            // this case is no longer reached.
            if (m_caution != null) {
                m_caution.main(input);
            }
            goto default;

        case 15:
            goto default;

        case 20:
            blacklist_Access();
			// 99 has no case of its own. Only the default sprite updates run until a network
			// callback sets the next state.
			m_main_state = 99;	//通信中
            goto default;

        case 21:
            friendCancel_Access();
			m_main_state = 99;	//通信中
            goto default;

        case 22:
            gj_Access();
			m_main_state = 99;	//通信中
            goto default;

        case 23:
            // Reached from the OK dialog that setCautionSingle(message) builds, and returns to the
            // list.
            m_main_state = 2;
            goto default;

        // Every case jumps here, so the halo sprites and the window animate on each frame that is
        // not blocked above.
        default:
			foreach (var obj in m_buttonAnimObj) {
				if (obj != null) {
					obj.Update();
				}
			}
            m_window.Update();
            break;

        }
    }

    /// <summary>
    /// 描画
    /// </summary>
    public override void draw() {
		
		// The full-screen 720x480 background is drawn at half brightness (RGB 0.5, alpha 1).
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_trade.png",
		                         0.0f, 0.0f, 720, 480, 10,
		                         Matrix44.createTranslate(0, 0, 0),
		                         0.5f, 0.5f, 0.5f, 1.0f, 0, 0, 1, 1, false, false);
		
		m_page_00.Draw();
		m_page_01.Draw();
		m_guideObj.draw();
		m_listFrame.draw();
		m_buttonAnimObj[0].Draw();
		m_buttonAnimObj[1].Draw();
		m_buttonAnimObj[2].Draw();
		m_buttonAnimObj[3].Draw();

		// 各ボタンのアニメ表示
		if (m_touch_button_anim != null)
		{
			m_touch_button_anim.Update();
			m_touch_button_anim.Draw();
		}
		// The dialog is drawn after everything else in this method.
		if (m_caution != null) {
            m_caution.draw();
        }
    }

    /// <summary>
    /// バックグラウンド復帰
    /// </summary>
    public override void restart() {
    }

    /// <summary>
    /// 終了
    /// </summary>
    public override void exit() {
    }

    /// <summary>
    /// 英語フォント表示を行うか
    /// </summary>
    /// <returns>true:表示する / false:表示しない</returns>
    public override bool isDrawEN() {
        return false;
    }

    /// <summary>
    /// ガイドを描画するかどうか
    /// </summary>
    public override bool isDrawGuide() {
        return false;
    }

    public int listMain(ValteRioInput input) {
        // The list reads no input; the frame callback always returns 0.
        return 0;
    }
    public void listDraw(ValteRio.Math.Vector3 scroll) {
		for (var i = 0; i < m_commentList.Count; i++) {
			// Skips entries whose 120-unit span lies outside the frame's visible range; for
			// example, an entry at y 330 is drawn only when the range 330 to 450 is in scope.
			if (!m_listFrame.drawScope(m_commentList[i].m_pos.y, m_commentList[i].m_pos.y + 120)) {
				continue;
			}
			m_commentList[i].updete();
			m_commentList[i].draw();
		}
    }

	public int commentMain(ValteRioInput input) {

		// When no touch is held, the phrase frame scrolls toward the selected phrase by at most 10
		// units per frame.
		if (!input.isTouch(0)) {
			if (m_index != -1) {
				// Target is the phrase's y minus 10, limited to 0 through HeightMax minus Height.
				// With 8 dummy phrases, HeightMax 805 and Height 325 allow up to 480; phrase 3 at
				// y 200 gives 190, which takes 19 frames from scroll 0.
				var vm_Scroll = ValteRio.Math.Common.CLAMP(m_commentFrame.HeightMax - m_commentFrame.Height, 0.0f, m_phraseList[m_index].m_pos.y - 10);
				m_commentFrame.m_scroll.set(0, m_commentFrame.m_scroll.y + ValteRio.Math.Common.CLAMP(10, -10, vm_Scroll - m_commentFrame.m_scroll.y), 0);
			}
		} else {
			// On a touched frame the touch point is offset by (300, 145) and tested against every
			// phrase. If several phrases match, the last one wins; if none match, the selection is
			// kept.
			var select = m_index;
			for (var i = 0; i < m_phraseList.Count; i++) {
				if (!m_phraseList[i].isTouch(input.m_touchOffset.x + 300, input.m_touchOffset.y + 145)) {
					continue;
				}
				select = i;
			}
			m_index = select;
		}

		for (var i = 0; i < m_phraseList.Count; i++) {
			var isTouch = false;
			// The phrase calls this callback when it reports a touch, and the flag lets the code
			// below act on the phrase that was touched.
			m_phraseList[i].main( input, (bool bl) => {
				isTouch = true;
			} );
			// A touch on the phrase that is already selected sends it: sound 4 plays, m_connect
			// blocks main, and the state becomes 99.
			if (isTouch && m_index == i) {
				m_commentbutton.m_object.ChangeSeq(19);
				m_commentbutton.noTouchIndex = m_commentbutton.onTouchIndex = 19;
				m_commentbutton.m_object.Update();
				ValteRioSceneManager.m_soundManager.playSe( GameParameter.createSePath(4), 0 );
                m_connect = true;
                phraseTrans_Access();
				m_main_state = 99;	//通信中
				return 0;
			}		

			// A touch on a different phrase only selects it, with sound 1; a second touch then
			// sends it.
			if (isTouch && m_index != i) {
				ValteRioSceneManager.m_soundManager.playSe( GameParameter.createSePath(1), 0 );
				m_index = i;
				return 0;
			}
        }
		return 0;
	}

	public void commentDraw(ValteRio.Math.Vector3 scroll) {
		for (var i = 0; i < m_phraseList.Count; i++) {
			if(m_index == i){
				// 選択フレーム
				m_cursor.m_pos = new Vector3(25, (5 + i * 60 ) , 0);
				m_cursor.Update();
				m_cursor.Draw();
			}
			m_phraseList[i].draw();
		} 
	}

    public void setCautionSingle(string message, int mode) {

        // Both buttons clear m_caution, which ends the dialog's updates in main state 10 and its
        // drawing in draw.
        m_caution = CautionObject.createYesNoObject(message,
            delegate() {
                m_main_state = mode;
                m_caution = null;
            },
            delegate() {
                m_main_state = 2;
                m_caution = null;
            },
            string.Empty, 
            (byte)0);
    }

    public void setCautionSingle(string message) {
        // OK moves to state 23, which returns to the list.
        m_caution = CautionObject.createCheckBoxObject( message, "ＯＫ",
            delegate () {
                m_main_state = 23;
                m_caution = null;
            }, 
            string.Empty );
    }

    public void setCautionSingle2(string message, byte update_type = 0) {
        // OK moves to state 4, which pops the scene. m_caution is not cleared here, so the dialog
        // stays drawn until the pop.
        m_caution = CautionObject.createCheckBoxObject( message, "ＯＫ",
            delegate () {
                m_main_state = 4;
			}, 
            string.Empty );
    }

    /// <summary>
    /// Used to tell the caller that its list needs refreshing; ListUpDateCall passes true.
    /// </summary>
    public delegate void Callback(bool update);
    public Callback m_callFlag;

    public void setCallBack(Callback call) {
        m_callFlag = call;
    }
    /// <summary>
    /// Called after a successful blacklist or friend removal. Nothing happens if no callback was
    /// set.
    /// </summary>
    public void ListUpDateCall() {
        if (m_callFlag != null) {
            m_callFlag(true);
        }
    }

    /// <summary>
    /// DBよりコメントデータを呼ぶ
    /// </summary>
	private void startAccess() {
		// The threads run as a chain: ticket first, then the phrase list, then the comment list.
		m_connect = true;
		m_manager.connectStart(
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND), 
			createLoadPhraseListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND), 
			createLoadCommentThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		);
	}
	/// <summary>
	/// DBよりコメントデータを呼ぶ
	/// </summary>
    private NetworkThreadObject createLoadCommentThread(bool dummy = true) {
        // In dummy mode the list is filled at the moment the thread object is built, before
        // connectStart runs, and the flags are reset to the list state immediately.
        if(dummy) {
            m_commentList.Clear();

            if(m_commentList.Count == 0) {
                FriendInfo fInfo = new FriendInfo();
                fInfo.user_id = (int)GlobalDatas.m_userdata.m_userID;
                fInfo.name = GlobalDatas.m_userdata.m_userName;
                fInfo.friend_num = 000;
                fInfo.class_level = 000;
                fInfo.level = 001;
                
                // getRandum(ListViweMax) is evaluated again on every iteration, so the loop bound
                // changes between checks.
                for( int i = 0; i < GameParameter.getRandum( ListViweMax ); i++) {
					// When getRandum(3) returns 0 the entry shows the local user; otherwise it
					// shows the friend.
					CommentObject comment = CommentObject.createObject(GameParameter.getRandum(3) == 0 ? fInfo : m_friendInfo, "09062359", "測試");
					// Entries are spaced 160 units apart starting at y 10; for example, i = 2
					// gives y 330.
					comment.setPos(new UnityEngine.Vector2(0, ListViweMax + (i * 160)));
                    m_commentList.Add(comment);
                }
            }



            LocalSaveData.deleteTicketID();
        m_connect = false;
        m_main_state = 2;
        }
		return new NetworkThreadObject(
			delegate () {
				// The request delegate returns null, so this thread builds no request of its own.
				return null;
            },
            m_manager.createSuccessCall(
				delegate (GssProtocolBase r) {
					if (r == null) {
						return;
					}
					// チケットを開放
					LocalSaveData.deleteTicketID();
					m_connect = false;
					// State 1 makes main recompute the list height from the loaded comments.
					m_main_state = 1;
                }
            ),
            m_manager.createErrorCall(
				delegate () {
					// チケットを開放
					LocalSaveData.deleteTicketID();
					m_connect = false;
					// エラーが起こったらフレンドメニューに戻る
					m_main_state = 4;
                }
            ), dummy, 200, 0, false
        );
    }
	private void blacklist_Access() {
		// In dummy mode no request is made; the caller in main has already set state 99.
		if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND) {
			return;
		}
		m_connect = true;
		m_manager.connectStart(
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate () {
				m_connect = false;
				m_main_state = 4;
			}),
			createBlackListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		);
	}
    private NetworkThreadObject createBlackListThread(bool dummy = true) {
		return new NetworkThreadObject(
			delegate () {
				// 送るデータ
				var req = new PelderixProt.blacklist_entry_Q();
				// The request carries the local user id, the current ticket and the friend to
				// blacklist.
				req.user_id = (int)GlobalDatas.m_userdata.m_userID;
				req.ticket_id = LocalSaveData.getTicketID();
				req.entry_user_id = m_friendInfo.user_id;
				return req;
			},
			m_manager.createSuccessCall(
				delegate (GssProtocolBase r) {
					if (r == null) {
						return;
					}
					var result = r as PelderixProt.blacklist_entry_R;
					// A success value of 0 releases the ticket and leaves through state 4 without
					// touching the friend cache.
					if (result.success == 0) {
						LocalSaveData.deleteTicketID();
						m_connect = false;
						m_main_state = 4;
						return;
					}
					// チケットを開放
					LocalSaveData.deleteTicketID();
					m_connect = false;
					// 一覧を更新
					ListUpDateCall();
					// State 3 leads on to state 4, so the scene closes after a successful
					// blacklist.
					m_main_state = 3;
					// フレンド一覧取得リストから削除
					if (FriendSelect.m_friendList != null) {
						if (FriendSelect.m_useFriendID != 0 && m_friendInfo.user_id == FriendSelect.m_useFriendID) {
							FriendSelect.m_useFriendID = 0;
						}
						FriendSelect.m_friendList.Clear();
						FriendSelect.m_friendList = null;
					}
				}
			),
			m_manager.createErrorCall(
				delegate () {
					// チケットを開放
					LocalSaveData.deleteTicketID();
					m_connect = false;
					// エラーが起こったらフレンドメニューに戻る
					m_main_state = 4;
				}
			), dummy, 200, 0, false
		);
    }
	/// <summary>
	/// Same flow as blacklist_Access, but its protocol thread removes the friendship.
	/// </summary>
	private void friendCancel_Access() {
		if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND) {
			return;
		}
		m_connect = true;
		m_manager.connectStart(
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate () {
				m_connect = false;
				m_main_state = 4;
			}),
			createFriendCancelThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		);
	}
    private NetworkThreadObject createFriendCancelThread(bool dummy = true) {
		return new NetworkThreadObject(
			delegate () {				
				// 送るデータ
				var req = new PelderixProt.friend_delete_Q();
				req.user_id = (int)GlobalDatas.m_userdata.m_userID;
				req.ticket_id = LocalSaveData.getTicketID();
				// The friend to remove is m_friendInfo; the success path below mirrors the
				// blacklist one.
				req.cancel_user_id = m_friendInfo.user_id;
				return req;
			},
			m_manager.createSuccessCall(
				delegate (GssProtocolBase r) {
					if (r == null) {
						return;
					}
					var result = r as PelderixProt.friend_delete_R;
					if (result.success == 0) {
						LocalSaveData.deleteTicketID();
						m_connect = false;
						m_main_state = 4;
						return;
					}
					// チケットを開放
					LocalSaveData.deleteTicketID();
					m_connect = false;
					// 一覧を更新
					ListUpDateCall();
					m_main_state = 3;
					// フレンド一覧取得リストから削除
					if (FriendSelect.m_friendList != null) {
						if (FriendSelect.m_useFriendID != 0 && m_friendInfo.user_id == FriendSelect.m_useFriendID) {
							FriendSelect.m_useFriendID = 0;
						}
						FriendSelect.m_friendList.Clear();
						FriendSelect.m_friendList = null;
					}
				}
			),
			m_manager.createErrorCall(
				delegate () {
					// チケットを開放
					LocalSaveData.deleteTicketID();
					m_connect = false;
					// エラーが起こったらフレンドメニューに戻る
					m_main_state = 4;
				}
			), dummy, 200, 0, false
		);
    }

	/// <summary>
	/// DBよりフレンド関係チェック（GJボタンから呼ぶ・万が一に備え）
	/// </summary>
	private void gj_Access() {
		// GJ sending has two steps: first the friend list is checked, and only if this friend is
		// in it is the GJ thread added.
		if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND) {
			return;
		}
		m_connect = true;
		m_manager.connectStart(
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND), 
			createLoadFriendCheckThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		);
	}
	/// <summary>
	/// DBよりGJ送る
	/// </summary>
    private NetworkThreadObject createGJFriendListThread(bool dummy = true) {
        // The id list is built once when the thread object is created; num = 1 matches its single
        // element.
        var vm_userID = new List<int>();
        vm_userID.Add(m_friendInfo.user_id);               
        return new NetworkThreadObject(
            delegate () {
                // 送るデータ
                var req = new PelderixProt.gj_trans_Q();
                req.user_id = (int)GlobalDatas.m_userdata.m_userID;
				req.ticket_id = LocalSaveData.getTicketID();
                req.num = 1;
				req.friend_id_array = vm_userID.ToArray();
                return req;
            },
            m_manager.createSuccessCall(
                delegate (GssProtocolBase r) {
                    if (r == null) {
						return;
					}
                    var result = r as PelderixProt.gj_trans_R;
                    if (result.success == 0) {
						LocalSaveData.deleteTicketID();
						m_connect = false;
						m_main_state = 4;
						return;
					}
					// チケットを開放
					LocalSaveData.deleteTicketID();
					m_connect = false;
					// 終了
					setCautionSingle("ＧＪ已經送出。");
					m_main_state = ListViweMax;
                }
            ),
            m_manager.createErrorCall(
                delegate () {
                    // エラー
					setCautionSingle("本日ＧＪ送出已經結束。");
					m_main_state = ListViweMax;
					// チケットを開放
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ), dummy, 200, 0, false
        );        
    }

    /// <summary>
    /// 定型文リストを取得
    /// </summary>
    void phraseList_Access() {
        // Leaves through state 4 if getting the ticket fails.
        m_manager.connectStart(
        LocalSaveData.createGetTicketThread( m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate () {
                    m_connect = false;
                    m_main_state = 4;
                 }
            ), 
            createLoadPhraseListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
         );
    }
    
    /// <summary>
	/// 定型文リスト取得
	/// </summary>
    private NetworkThreadObject createLoadPhraseListThread(bool dummy = true) {
        if(dummy) {
            m_phraseList.Clear();
            // Dummy mode fills eight sample phrases at the moment the thread object is built.
            string [] _testPhrase = {
                "( ノ゜ω゜)早安",
                "( ノ゜ω゜)午安",
                "( ノ゜ω゜)晚安",
                "(*´ω｀)ノ要睡囉",
                "感謝——(*´・ω・`)—你喔♪",
                "(゜∀゜)總算來了",
                "⊂⌒~⊃;-ω-)⊃ 。ｏ０(熱阿)",
                "{{{{（*・＿・*）}}}} 有夠冷",
            };
            for(int i = 0; i < _testPhrase.Length; i++) {
                phraseDataObject pObj = new phraseDataObject( _testPhrase[i] );
                // Phrases are spaced 60 units apart from y 20; for example, index 3 is at y 200.
                pObj.m_pos = new Vector2( 10, 20 + i * 60);
                pObj.update();
                m_phraseList.Add( pObj );
            }
            // Adds 60 per phrase to the visible height: 325 + 8 * 60 = 805, which gives a scroll
            // range of 480.
            m_commentFrame.HeightMax = m_commentFrame.Height + m_phraseList.Count * 60;
        }
        return new NetworkThreadObject(
            delegate () {
                return null;
            },
            m_manager.createSuccessCall(
                delegate (GssProtocolBase r) {
                    // A non-null response changes no state here.
                    if (r == null) {
						return;
					}
                }
            ),
            m_manager.createErrorCall(
                delegate () {
                    // チケットを開放
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                    // エラーが起こったらフレンドメニューに戻る
                    m_main_state = 4;
                }
            ), dummy, 200, 0, false
        );
    }

    /// <summary>
	/// 定型文送信
	/// </summary>
    void phraseTrans_Access() {

        // In dummy mode nothing is sent: m_connect and the ticket are cleared here, and the state
        // is left as the caller in commentMain set it.
        if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND) {
            m_connect = false;
			LocalSaveData.deleteTicketID();
            return;
        }

        m_manager.connectStart(
            LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate () {
                m_connect = false;
                m_main_state = 4;
            }), 
            createPhraseTransThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
        );
    }

    /// <summary>
    /// 定型文送信
    /// </summary>
    private NetworkThreadObject createPhraseTransThread(bool dummy = true) {
        return new NetworkThreadObject(
            delegate () {
                // The request delegate returns null, so this thread builds no request data.
                return null;
            },
            m_manager.createSuccessCall(
                delegate (GssProtocolBase r) {
                    if (r == null) {
                        return;
                    }
                    // チケットを開放
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                    // After a successful send, control returns to the list state.
                    m_main_state = 2;
                }
            ),
            m_manager.createErrorCall(
                delegate () {
                    // チケットを開放
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                    // エラーが起こったらフレンドメニューに戻る
                    m_main_state = 4;
                }
            ), dummy, 200, 0, false
        );
    }


	/// <summary>
	/// DBよりフレンド関係チェック
	/// </summary>
	private NetworkThreadObject createLoadFriendCheckThread(bool dummy = true) {
        // The friend-list request carries only the local user id, not the ticket.
        return new NetworkThreadObject(
            delegate () {
                var req = new PelderixProt.get_friend_list_Q();
                req.user_id = (int)GlobalDatas.m_userdata.m_userID;
                return req;
            },
			m_manager.createSuccessCall(
                delegate (GssProtocolBase r) {
                    if (r == null) {
						return;
					}
                    var result = r as PelderixProt.get_friend_list_R;
                    if (result.success == 0) {
						LocalSaveData.deleteTicketID();
						m_connect = false;
						m_main_state = 4;
						return;
					}
                    // Searches the first result.num entries for this friend. On a match the GJ
                    // thread is added to the running connection and the ticket is kept for it.
                    for (var i = 0; i < result.num; i++) {
                        if (result.friend_array[i] == m_friendInfo.user_id) {
							m_manager.addConnectObject(createGJFriendListThread(dummy));
							return;
                        }
                    }
					//失敗（フレンドに登録されていない場合）
					LocalSaveData.deleteTicketID();
					// When the friend is not found, the OK dialog leads to state 4, which closes
					// the scene.
					setCautionSingle2("沒有發現好友。",0);
					m_connect = false;
					m_main_state = ListViweMax;
                }
            ), 
            m_manager.createErrorCall(
                delegate () {
                    // チケットを開放
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                    // エラーが起こったらフレンドメニューに戻る
                    m_main_state = 4;
                }
			), dummy, 200, 0, true
        );        
    }
}
