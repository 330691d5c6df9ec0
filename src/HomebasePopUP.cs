/*
 * Shows a slide-in popup where the player picks a home base background from the bases their colony
 * level has unlocked, then saves the choice locally and sends it to the server. _init loads the
 * fixed sprites and the confirm button and builds the unlocked list. pageReset then adds one
 * button per base after the confirm button, so button i stands for list entry i-1. list_callMain
 * turns a tap inside the scrolling frame into m_index, list_drawMain marks the saved and selected
 * entries, and onclick asks for confirmation before saving and sending the change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HomebasePopUP : GGeneObjectInterface {
	/// <summary>
	/// One selectable base: its database ID, which also picks its button's animation sequence, and
	/// its name.
	/// </summary>
	private struct HomebaseData {
		public short m_id;
		public string m_name;
		public HomebaseData(short id, string name) {
			m_id = id;
			m_name = name;
		}
	}
	private GGenePopObject popup;
	private List<GGenePopObject.PopupButton> ButtonObj;
	private List<GGenePopObject.PopupSprite> SpriteObj;
	private List<GGenePopObject.PopTextInf> TextObj;

	private GGenePopObject.PopTextInf temptextinf;
	private GGenePopObject.PopupSprite temppopupsprite = new GGenePopObject.PopupSprite();
	private SpriteAnimeObject tempsb = new SpriteAnimeObject();
	private GGenePopObject.PopupButton tempbutton = new GGenePopObject.PopupButton();  // ボタン情報

	private bool m_connect;
	private List<HomebaseData> m_homebaseList = new List<HomebaseData>();
	/// <summary>
	/// m_index is the committed selection as a button index, where 0 means nothing is chosen
	/// because button 0 is the confirm button; temp_index holds the button pressed during the
	/// current touch.
	/// </summary>
	private int m_index, temp_index;
	/// <summary>
	/// Index in m_homebaseList of the base currently saved locally, or -1 when none of the listed
	/// bases matches.
	/// </summary>
	private int m_configureIndex = -1;
	private bool istouching;
	private float temp_scrol_y;
	private static MenuScene.addCallback awb;
	public HomebasePopUP() {
	}
	public override void _init() {
		popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE.LtoR, 1.5f);
		ButtonObj = new List<GGenePopObject.PopupButton>();
		SpriteObj = new List<GGenePopObject.PopupSprite>();
		TextObj = new List<GGenePopObject.PopTextInf>();

		// ベース背景
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "kyotensel2"));
		tempsb.ChangeSeq(0);
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.m_pos = new Vector3(0.0f, 0.0f, 0.0f);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);

		// ベース見出し
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "kyotensel2"));
		tempsb.ChangeSeq(1);
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.m_pos = new Vector3(40.0f, 50.0f, 0.0f);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);

		// 重複防止背景
		tempsb = new SpriteAnimeObject();
		// Sprite order matters: list_drawMain uses sprites[2] as the marker on the saved base and
		// sprites[3] as the overlay on the selected one, so inserting a sprite before these shifts
		// both.
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "kyotensel2"));
		tempsb.ChangeSeq(7);
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = true;
		SpriteObj.Add(temppopupsprite);

		// 重複防止文字
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "kyotensel2"));
		tempsb.ChangeSeq(6);
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = true;
		SpriteObj.Add(temppopupsprite);

		// 決定ボタン
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "kyotensel2"));
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.ChangeSeq(4);

		// Added first, so the confirm button is always buttons[0]; the list loops start at 1 to
		// skip it.
		tempbutton = new GGenePopObject.PopupButton();
		tempbutton.button.setSpriteAnime(tempsb, 0.0f, 0.0f, false, false);
		tempbutton.button.Width = 90.0f;
		tempbutton.button.Height = 40.0f;
		tempbutton.button.Pos = new Vector3 (580.0f, 388.0f, 0.0f);
		tempbutton.button.noTouchIndex = 4;
		tempbutton.button.onTouchIndex = 5;
		tempbutton.button.m_touchSe = 4;
		tempbutton.isInForm = false;
		tempbutton.button.m_callback = onclick;
		ButtonObj.Add(tempbutton);

		int level = GlobalDatas.m_userdata.m_colonyLevel;
		// Database entry 0 is skipped: with InfoNum() of 4 the loop reads entries 1, 2 and 3,
		// keeping each whose Lv is at most the colony level.
		for (int i=0; i<DataBaseHomeBase.InfoNum()-1; ++i) {
			if(level >= DataBaseHomeBase.getInfo(i+1).Lv) {
				var infoData = DataBaseHomeBase.getInfo(i+1);
				var data = new HomebaseData(infoData.ID, infoData.Name);
				m_homebaseList.Add(data);
			}
		}
		int configureID = (int)LocalSaveData.getHomebase();
		// If several entries share the saved ID, the last one wins.
		for(int i = 0; i < m_homebaseList.Count; ++i) {
			if (m_homebaseList[i].m_id == configureID) {
				m_configureIndex = i;
			}
		}

		// The frame must be assigned before pageReset, which reads popup.m_listFrame to set its
		// scrollable height.
		ValteRioWindowFrame frame = popup.m_listFrame = new ValteRioWindowFrame();
		frame.addObject(new ValteRioCallBackObject(list_callMain, list_drawMain));
		frame.m_pos = new ValteRio.Math.Vector3(40.0f, 100.0f, 0);

		frame.WidthMax = 640;
		frame.Width = 640;
		frame.HeightMax = 280;
		frame.Height = 280;
		frame.drawScrollBerWidth = false;
		frame.drawScrollBerHeight = true;
		frame.m_frameColor = new Color(0.5f,0.5f,0.5f,0);

		// This runs before popup.buttons is set, but it adds to the same ButtonObj list that
		// popup.buttons then refers to.
		pageReset();

		popup.sprites = SpriteObj;
		popup.buttons = ButtonObj;
		popup.texts = TextObj;
		popup.init();
	}
	public override void _main(ValteRioInput input) {
		popup.main(input);
	}

	public void pageReset() {
		for(int i = 0; i < m_homebaseList.Count; ++i) {
			tempsb = new SpriteAnimeObject();
			tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "kyotensel2"));
			// The sequence is the base ID plus 7, so base ID 1 uses sequence 8; the same index
			// serves as pressed and unpressed, so the image does not change on touch.
			tempsb.ChangeSeq((short)(m_homebaseList[i].m_id + 7));

			tempbutton = new GGenePopObject.PopupButton();
			tempbutton.button.setSpriteAnime(tempsb, 0.0f, 0.0f, false, false);
			tempbutton.button.noTouchIndex = tempbutton.button.onTouchIndex = (short)(m_homebaseList[i].m_id + 7);
			tempbutton.button.Width = 310.0f;
			tempbutton.button.Height = 70.0f;
			// Even positions go in the left column at x 5 and odd ones at x 325, with rows 80
			// apart; position 3 lands at x 325, y 90.
			tempbutton.button.Pos = new Vector3 ((float)(i % 2 == 0 ? 5.0f : 325.0f), 10.0f + (float)(Math.Floor(i / 2.0) * 80), 0.0f);
			tempbutton.button.m_touchSe = 1;
			tempbutton.isInForm = true;
			ButtonObj.Add(tempbutton);
		}

		// One row per two bases, rounded up: 3 bases give 2 rows, so a height of 160.
		popup.m_listFrame.HeightMax = (int)(Math.Ceiling((float)m_homebaseList.Count / 2.0f) * 80 );
	}

	public override void draw() {
		popup.draw();
	}

	public override void _startAnimeStartFunc() {
		popup.startPopUP();
		base._startAnimeStartFunc();
	}

	public override void _returnAnimeStartFunc() {
		// When the closing animation ends, the popup calls _returnAnimeEndFunc; the add-scene path
		// below passes null, so it gets no end callback.
		popup.setEndMode(() => {
			_returnAnimeEndFunc();
		});
		base._returnAnimeStartFunc();
	}

	public override void _addSceneAnimeStartFunc() {
		popup.setEndMode(null);
		base._addSceneAnimeStartFunc();
	}

	public override bool _isInOutAnimetionEnd() {
		return popup.isInOutEnd();
	}

	/// <summary>
	/// Guidance shown while a caution dialog is open; the dialogs' callbacks reset it to empty so
	/// the default text returns.
	/// </summary>
	private string extratext = String.Empty;
	public override string getGuidanceText() {
		if(!String.IsNullOrEmpty(extratext)) {
			return extratext;
		}
		return "將進行據點TOP的背景的變更。希望變更背景請選擇[確定]。";
	}

	public override void endFunc() {
		base.endFunc();
	}
		
	/// <summary>
	/// Counts a touch as a selection only if it starts on a list button inside the frame and the
	/// list has not scrolled by release. A drag changes m_scroll.y from the value saved at press,
	/// which resets temp_index and leaves m_index unchanged. Always returns 0.
	/// </summary>
	public int list_callMain(ValteRioInput input) {
		if( !input.isTouch (0)) {
			istouching = false;
			if (popup.m_listFrame.m_scroll.y != temp_scrol_y) {
				temp_index = 0;
			}
			if(temp_index != 0) {
				m_index = temp_index;
			}
			temp_index = 0;
			temp_scrol_y = 0f;
		} else {
			// istouching stops the search after the first hit and ignores further hits until the
			// touch ends, so a press is recorded once, at its start position.
			for (int i=1; i < popup.buttons.Count; i++) {
				if( popup.buttons[i].button.isTouch( input.getTouchPos() ) && !istouching	&& popup.m_listFrame.isArea(input)) {
					temp_index = i;
					temp_scrol_y = popup.m_listFrame.m_scroll.y;
					istouching = true;
				}
			}
		}

		return 0;
	}

	public void list_drawMain(ValteRio.Math.Vector3 scroll) {
		for (int i = 1; i < popup.buttons.Count; i++) {
			// Only buttons whose 70-pixel band falls inside the visible scope are drawn.
			if(popup.m_listFrame.drawScope(popup.buttons[i].button.Pos.y, popup.buttons[i].button.Pos.y + 70.0f)) {
				popup.buttons[i].button.draw();
				// Button i stands for list entry i-1, so this marks the saved base, 187 to the
				// right of its button.
				if(m_configureIndex == i - 1) {
					popup.sprites[2].sprites.m_pos.Set(popup.buttons[i].button.Pos.x + 187.0f, popup.buttons[i].button.Pos.y, 0.0f);
					popup.sprites[2].sprites.Update();
					popup.sprites[2].sprites.Draw ();
				}
			}
		}

		// The selection overlay is drawn after all buttons, so it sits on top.
		if(m_index > 0) {
			popup.sprites[3].sprites.m_pos.Set(popup.buttons[m_index].button.Pos.x , popup.buttons[m_index].button.Pos.y, 0.0f);
			popup.sprites[3].sprites.Update();
			popup.sprites[3].sprites.Draw ();
		}
	}

	private void onclick() {
		// Nothing happens until a base has been selected.
		if (m_index <= 0) {
			return;
		}
		// Marks a touch as in progress, so list_callMain takes no new selection until the finger
		// is lifted.
		istouching = true;
		// Choosing the base that is already saved only shows a notice.
		if(m_homebaseList[m_index - 1].m_id == LocalSaveData.homebase_id) {
			extratext = "請選擇[OK]。";
			CautionObjectOk.createAddObject(() => {
				extratext = String.Empty;
			}, ValteRioFontSystem.ValteRioStringData.createObject("這個據點已經設定完成。", 1, Color.white));
			return;
		}
		extratext = "變更據點請選擇[是]、不變更請選擇[不是]。";
		// On yes the choice is written to local save data and user data, then a ticket request and
		// the background request go to connectStart as one batch, ticket first; on no only the
		// guidance text is cleared.
		CautionObjectYesNo.createAddObject(() => {
			m_configureIndex = m_index -1;
			LocalSaveData.setHomebase((byte)m_homebaseList[m_index -1].m_id);
			LocalSaveData.save_file();
			GlobalDatas.m_userdata.m_background_id = m_homebaseList[m_index -1].m_id;
			MenuScene.m_instance.connectStart(new NetworkThreadObject[] {
				LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST),
				createLoadBackgroundDataThread(m_homebaseList[m_index -1].m_id, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST)
			});
		}, () => {
			extratext = String.Empty;
		}, ValteRioFontSystem.ValteRioStringData.createObject("這個據點將進行變更", 1, Color.white));
	}

	/// <summary>
	/// Creates the load background data thread.
	/// </summary>
	/// <returns>The load background data thread.</returns>
	/// <param name="id">Identifier.</param>
	/// <param name="dummy">If set to <c>true</c> dummy.</param>
	private NetworkThreadObject createLoadBackgroundDataThread(short id, bool dummy = true) {
		ValteRioDebugLogSystem.debugLog("據點背景設定----------------------------------------------");
		ValteRioDebugLogSystem.debugLog("background_id：" + id);
		ValteRioDebugLogSystem.debugLog("--------------------------------------------------------------");
		// The request builder reads the ticket ID when it runs, not when this thread object is
		// created.
		return new NetworkThreadObject(() => {
			return new PrilaLio.GameConnectProt.set_background_id_Q() {
				user_id = (int)(GlobalDatas.m_userdata.m_userID),
				ticket_id = LocalSaveData.getTicketID(),
				background_id = id
			};
		}, MenuScene.m_instance.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) => {
			// A null response is ignored; otherwise the ticket is discarded and, once the player
			// confirms the notice, the popup starts closing. The error callback does nothing here.
			if (r == null) {
				return;
			}
			PrilaLio.GameConnectProt.set_background_id_R recv = (PrilaLio.GameConnectProt.set_background_id_R) r;
			LocalSaveData.deleteTicketID ();
			extratext = "請選擇[OK]。";
			CautionObjectOk.createAddObject(() => {
				extratext = String.Empty;
				_returnAnimeStartFunc();
			}, ValteRioFontSystem.ValteRioStringData.createObject("據點設定完成。", 1, Color.white));
		}), MenuScene.m_instance.createErrorCall(() => {
		}), dummy);
	}


}
