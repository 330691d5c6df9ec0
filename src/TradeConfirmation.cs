/*
 * Screen for one trade that shows the friend, the offered item and, where there is one, the reply
 * item, with decide, reject and return buttons. main runs a step machine: 0 moves to 2, 2 reads
 * the buttons, 10 runs a yes/no caution, and 3 reports m_update to the callback and pops the
 * scene. Each yes queues a ticket thread and then one request thread built by a CreateThread
 * delegate, whose results go through onSent or onError back to step 2 or on to step 3. While
 * m_connect is true main does nothing, so no input is taken during a request.
 */
using UnityEngine;

/// <summary>
/// 交換の確認. state 0 は新しい申請(TradeSelect で選んだ品を相手へ). 一覧から開いた時は get_trade_detail で品を読み、
/// 状態により 取消(1)、回答(7：TradeSelect で出す品を選ぶ)、成立(8)、拒否(7,8) を送る. 2 は見るだけ
/// </summary>
class TradeConfirmation : MenuScene.MenuSubScene
{
	/// <summary>
	/// 終了時呼び出しデリゲート
	/// </summary>
	/// <param name="update">交換を送った</param>
	public delegate void Callback(bool update);

	MenuScene m_manager;
	byte m_state;				// 0:新規申請 1:申請中 2:回答中 7:自分への申請 8:自分の申請への回答
	int m_controlIndex;			// 交換の管理ID(admin_id)
	string m_itemId;			// 出す品(新規申請と回答)
	FriendInfo m_friendInfo;	// 相手
	bool m_detail;				// 一覧から開いた(サーバーから品を読む)
	bool m_update = false;		// 交換を送った
	/// <summary>
	/// True from a yes until the request's callbacks run; main returns at once while it is set.
	/// </summary>
	bool m_connect = false;
	protected ValteRioInput m_input;

	/// <summary>
	/// Called once from step 3 with m_update; when null nothing is notified.
	/// </summary>
	public Callback m_callFlag = null;
	CautionObject m_caution = null;
	GuideObject m_guideObj = null;
	FriendListBaseObject m_friendObj;
	TradeConfirmationObject m_applicationObj = null;	// 申請側の品
	TradeConfirmationObject m_replyObj = null;			// 回答側の品

	/// <summary>
	/// Positions for the decide, reject and return buttons, in that index order from top to bottom.
	/// </summary>
	public Vector3[] ButtonPos = new Vector3[]{
		new Vector3 (630, 80, 0),
		new Vector3 (630, 180, 0),
		new Vector3 (630, 380, 0),
	};
	ValteRioTouchButton m_decidebutton = new ValteRioTouchButton();
	ValteRioTouchButton m_rejectbutton = new ValteRioTouchButton();
	ValteRioTouchButton m_returnbutton = new ValteRioTouchButton();

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public TradeConfirmation(MenuScene scene, byte state, int controlIndex, string item_id, FriendInfo friendInfo, bool detail)
	{
		m_manager = scene;
		m_state = state;
		m_controlIndex = controlIndex;
		m_itemId = item_id;
		m_friendInfo = friendInfo;
		m_detail = detail;
	}

	public void setCallBack(Callback call)
	{
		m_callFlag = call;
	}

	/// <summary>
	/// 一覧から開いた時は品を読む
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		// Without m_detail no request runs; a new request (state 0) builds its item from save data
		// in init instead.
		if (!m_detail)
		{
			return null;
		}
		return new NetworkThreadObject[] { createLoadDetailThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE) };
	}

	public override void init()
	{
		m_manager.test = "交換確認";
		step = 0;
		m_friendObj = FriendListBaseObject.createObject(m_friendInfo, 10);
		m_friendObj.m_pos = new Vector2(50, 50);
		if (m_state == 0)
		{
			// Only state 0 shows an item from local save data; the other states wait for
			// createLoadDetailThread to fill the items.
			m_applicationObj = createItemObject(m_itemId);
		}

		SpriteAnimeObject decideSprite = new SpriteAnimeObject();
		decideSprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		decideSprite.ChangeSeq(80);
		m_decidebutton.setSpriteAnime(decideSprite, 0, 0, false, false);
		m_decidebutton.Height = 80;
		m_decidebutton.Width = 80;
		m_decidebutton.noTouchIndex = 80;
		m_decidebutton.onTouchIndex = 81;
		m_decidebutton.Pos = ButtonPos[0];
		// 4 and 3 are the values of TouchButtonSE.MAIN_MENU and MAIN_MENU_2.
		m_decidebutton.m_touchSe = 4;
		// State 2 is view only, so decide is inactive there; draw skips inactive buttons.
		m_decidebutton.m_active = m_state != 2;

		m_rejectbutton.EnableTexture = true;
		m_rejectbutton.ImageColor = new Color(0.3f, 0.3f, 0.3f, 1);
		m_rejectbutton.Text = "拒絕";
		m_rejectbutton.Height = 80;
		m_rejectbutton.Width = 80;
		m_rejectbutton.Pos = ButtonPos[1];
		m_rejectbutton.m_touchSe = 4;
		// Reject is offered only for states 7 and 8.
		m_rejectbutton.m_active = m_state == 7 || m_state == 8;

		SpriteAnimeObject returnSprite = new SpriteAnimeObject();
		returnSprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		returnSprite.ChangeSeq(4);
		m_returnbutton.setSpriteAnime(returnSprite, 0, 0, false, false);
		m_returnbutton.Height = 80;
		m_returnbutton.Width = 80;
		m_returnbutton.noTouchIndex = 4;
		m_returnbutton.onTouchIndex = 5;
		m_returnbutton.Pos = ButtonPos[2];
		m_returnbutton.m_touchSe = 3;

		// The guide text is chosen once here from m_state; states without a case give an empty
		// string.
		m_guideObj = GuideObject.createObject(getGuideText(), 620);
		m_guideObj.m_pos.set(0, 5, 0);
	}

	string getGuideText()
	{
		switch (m_state)
		{
		case 0: return "向好友申請交換這個物品。";
		case 1: return "正在等待好友回答。可以取消申請。";
		case 2: return "正在等待好友決定。";
		case 7: return "好友申請了交換。請選擇回答的物品，或拒絕。";
		case 8: return "好友回答了交換。請決定是否成立交換。";
		}
		return string.Empty;
	}

	/// <summary>
	/// 自分の品の表示(セーブデータのどこにあるかで種類を決める)
	/// </summary>
	static TradeConfirmationObject createItemObject(string item_id)
	{
		PresentsList.PresentData data = new PresentsList.PresentData();
		// Only m_type is set on the PresentData; the item itself is identified by item_id.
		data.m_type = getItemType(item_id);
		TradeConfirmationObject obj = TradeConfirmationObject.createObject(data, item_id);
		obj.update();
		return obj;
	}

	/// <summary>
	/// 交換で送る種類(PresentData.type と同じ 1:MS 2:戦艦 3:キャラ 4:OP 5:道具)
	/// </summary>
	public static byte getItemType(string item_id)
	{
		// Checked in this order, so an ID found in unit data is type 1 whatever the later lists
		// hold; an ID in none of the four lists falls through to 5.
		if (GlobalDatas.m_userdata.searchItemIDUnitSaveData(item_id) != null) return 1;
		if (GlobalDatas.m_userdata.searchItemIDShipSaveData(item_id) != null) return 2;
		if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(item_id) != null) return 3;
		if (GlobalDatas.m_userdata.searchItemIDOpSaveData(item_id) != null) return 4;
		return 5;
	}

	public override void main(ValteRioInput input)
	{
		m_input = input;
		// Blocks guide updates and input alike while a request runs; the request callbacks clear
		// it.
		if (m_connect)
		{
			return;
		}
		if (m_guideObj != null)
		{
			m_guideObj.main();
		}
		switch (step)
		{
		case 0:
			// The first main call reads no input and moves straight to step 2.
			step = 2;
			break;
		case 2:
			if (m_input.isBackKey() || m_returnbutton.isTouchUp(m_input))
			{
				// Back key and the return button both close without sending; m_update stays false
				// unless a send succeeded.
				step = 3;
			}
			else if (m_decidebutton.isTouchUp(m_input))
			{
				decide();
			}
			else if (m_rejectbutton.isTouchUp(m_input))
			{
				// Reject always sends trade_delete, whether state 7 or 8 is shown.
				setCautionYesNo("拒絕這個交換嗎？", createDeleteThread);
			}
			break;
		case 3:
			// 呼び出し元へ知らせてから自シーンの破棄(TradeSelect は成立で2つ戻る)
			if (m_callFlag != null)
			{
				m_callFlag(m_update);
			}
			// Step 4 matches no case, so main does nothing after the pop is requested.
			step = 4;
			m_manager.popScene(1);
			break;
		case 10:
			if (m_caution != null)
			{
				m_caution.main(m_input);
			}
			break;
		}
	}

	/// <summary>
	/// 決定ボタン：状態ごとの送信
	/// </summary>
	void decide()
	{
		// State 2 has no case, and its decide button is inactive as well.
		switch (m_state)
		{
		case 0:
			setCautionYesNo("申請交換嗎？", createTradeThread);
			break;
		case 1:
			setCautionYesNo("取消交換申請嗎？", createCancelThread);
			break;
		case 7:
			// 出す品を選ぶ. 選んだら戻ってきて確認する
			TradeSelect select = new TradeSelect(m_manager, true, m_friendInfo);
			select.setCallBack(delegate(string item_id) {
				m_itemId = item_id;
				m_replyObj = createItemObject(item_id);
				setCautionYesNo("用這個物品回答交換嗎？", createReplyThread);
			});
			m_manager.addSubScene(select);
			break;
		case 8:
			setCautionYesNo("成立交換嗎？", createCompleteThread);
			break;
		}
	}

	delegate NetworkThreadObject CreateThread(bool dummy);

	/// <summary>
	/// はい：チケットを取ってから送る. いいえ：元に戻る
	/// </summary>
	void setCautionYesNo(string message, CreateThread create)
	{
		// Step 10 hands input to the caution alone; its yes and no delegates both leave this step.
		step = 10;
		m_caution = CautionObject.createYesNoObject(message, delegate() {
			m_caution = null;
			m_connect = true;
			// The ticket thread and the action thread are passed in that order; the action's
			// request reads getTicketID inside its delegate, when that delegate runs, not now.
			m_manager.connectStart(
				LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TRADE, delegate() {
					// This delegate given to the ticket thread also frees m_connect and returns to
					// step 2.
					m_connect = false;
					step = 2;
				}),
				create(NetworkSetting.IS_DUMMY_CONNECT_TRADE));
		}, delegate() {
			m_caution = null;
			step = 2;
		});
	}

	/// <summary>
	/// 送信の成功：チケットを開放して閉じる. 応答がない時は元に戻る
	/// </summary>
	void onSent(PrilaLio.GameConnect.GssProtocolBase r, byte success)
	{
		m_connect = false;
		// A null reply or success 0 keeps the stored ticket and returns to step 2 with the buttons
		// live again.
		if (r == null || success == 0)
		{
			step = 2;
			return;
		}
		// Only a successful send frees the ticket and closes the screen with m_update true.
		LocalSaveData.deleteTicketID();
		m_update = true;
		step = 3;
	}

	void onError()
	{
		// On error the ticket is dropped as well, unlike the success-0 path in onSent.
		LocalSaveData.deleteTicketID();
		m_connect = false;
		step = 2;
	}

	NetworkThreadObject createTradeThread(bool dummy)
	{
		// The request body is built inside the delegate, so friend and item values are read when
		// the thread runs it.
		return new NetworkThreadObject(delegate {
			return new PrilaLio.GameConnectProt.trade_Q() {
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				friend_id = m_friendInfo.user_id,
				type = getItemType(m_itemId),
				user_item_id = m_itemId
			};
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			PrilaLio.GameConnectProt.trade_R rr = r as PrilaLio.GameConnectProt.trade_R;
			// A reply of another type counts as failure by passing success 0; the other send
			// threads do the same.
			onSent(r, rr == null ? (byte)0 : rr.success);
		}), m_manager.createErrorCall(onError), dummy, 200, 0, false, string.Empty);
	}

	NetworkThreadObject createCancelThread(bool dummy)
	{
		// Cancel, delete and complete send only admin_id, while trade and reply also send the item
		// type and ID.
		return new NetworkThreadObject(delegate {
			return new PrilaLio.GameConnectProt.trade_cancel_Q() {
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				admin_id = m_controlIndex
			};
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			PrilaLio.GameConnectProt.trade_cancel_R rr = r as PrilaLio.GameConnectProt.trade_cancel_R;
			onSent(r, rr == null ? (byte)0 : rr.success);
		}), m_manager.createErrorCall(onError), dummy, 200, 0, false, string.Empty);
	}

	NetworkThreadObject createReplyThread(bool dummy)
	{
		return new NetworkThreadObject(delegate {
			return new PrilaLio.GameConnectProt.trade_reply_Q() {
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				admin_id = m_controlIndex,
				type = getItemType(m_itemId),
				user_item_id = m_itemId
			};
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			PrilaLio.GameConnectProt.trade_reply_R rr = r as PrilaLio.GameConnectProt.trade_reply_R;
			onSent(r, rr == null ? (byte)0 : rr.success);
		}), m_manager.createErrorCall(onError), dummy, 200, 0, false, string.Empty);
	}

	NetworkThreadObject createDeleteThread(bool dummy)
	{
		return new NetworkThreadObject(delegate {
			return new PrilaLio.GameConnectProt.trade_delete_Q() {
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				admin_id = m_controlIndex
			};
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			PrilaLio.GameConnectProt.trade_delete_R rr = r as PrilaLio.GameConnectProt.trade_delete_R;
			onSent(r, rr == null ? (byte)0 : rr.success);
		}), m_manager.createErrorCall(onError), dummy, 200, 0, false, string.Empty);
	}

	NetworkThreadObject createCompleteThread(bool dummy)
	{
		return new NetworkThreadObject(delegate {
			return new PrilaLio.GameConnectProt.trade_complete_Q() {
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				admin_id = m_controlIndex
			};
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			PrilaLio.GameConnectProt.trade_complete_R rr = r as PrilaLio.GameConnectProt.trade_complete_R;
			onSent(r, rr == null ? (byte)0 : rr.success);
		}), m_manager.createErrorCall(onError), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// 申請と回答の品を読む(回答の品は 2 と 8 だけ)
	/// </summary>
	NetworkThreadObject createLoadDetailThread(bool dummy)
	{
		return new NetworkThreadObject(delegate {
			return new PrilaLio.GameConnectProt.get_trade_detail_Q() {
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				admin_id = m_controlIndex
			};
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			PrilaLio.GameConnectProt.get_trade_detail_R rr = r as PrilaLio.GameConnectProt.get_trade_detail_R;
			// On failure neither item is created and the screen shows only the friend.
			if (rr == null || rr.success == 0) {
				return;
			}
			// Only the first entry of each code array from the reply is read.
			m_applicationObj = TradeConfirmationObject.createObject(PresentsList.PresentData.createObject(rr.application_cord[0]));
			m_applicationObj.update();
			// The reply item is read only for states 2 and 8; in state 7 it comes from TradeSelect
			// instead.
			if (m_state == 2 || m_state == 8) {
				m_replyObj = TradeConfirmationObject.createObject(PresentsList.PresentData.createObject(rr.reply_cord[0]));
				m_replyObj.update();
			}
		}), m_manager.createErrorCall(null), dummy, 200, 0, false, string.Empty);
	}

	public override void draw()
	{
		// 背景
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_trade.png", 0, 0, 720, 480, 10, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1, false, false);
		if (m_guideObj != null)
		{
			m_guideObj.draw();
		}
		// The friend object is updated inside draw, once per frame.
		m_friendObj.upDate();
		m_friendObj.draw();
		if (m_applicationObj != null)
		{
			// Application item at y 155 above the reply item at y 315, both at x 50.
			m_applicationObj.m_pos = new Vector2(50, 155);
			m_applicationObj.draw();
		}
		if (m_replyObj != null)
		{
			m_replyObj.m_pos = new Vector2(50, 315);
			m_replyObj.draw();
		}
		if (m_decidebutton.m_active)
		{
			m_decidebutton.draw();
		}
		if (m_rejectbutton.m_active)
		{
			m_rejectbutton.draw();
		}
		m_returnbutton.draw();
		if (m_caution != null)
		{
			m_caution.draw();
		}
	}

	public override bool isDrawEN()
	{
		return false;
	}

	public override bool isDrawGuide()
	{
		return false;
	}
}
