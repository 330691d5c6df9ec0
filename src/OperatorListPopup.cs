/*
 * Shows a popup where the player picks an operator from a horizontal row of touch buttons inside a
 * list frame, then confirms the change with the server. _init creates the sliding popup, and
 * setObj builds its sprites, confirm button and two text lines. setframe fills m_operatorList and
 * m_dataListButton in step, so index i in one list matches index i in the other. Each frame the
 * list frame calls list_callMain to update m_index and list_drawMain to draw the row. Confirming
 * runs onclick, a yes/no dialog, then requests that each fetch a ticket first; on success, local
 * save and user data are updated and an OK dialog closes the popup.
 */
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using UnityEngine;

public class OperatorListPopup : GGeneObjectInterface
{
	/// <summary>
	/// One list entry: the id sent to the server and the name shown in the header texts. An id of
	/// 999 marks the placeholder slot that setframe adds when the saved operator item is not found
	/// in the user's character save data.
	/// </summary>
	private struct OperatorListData
	{
		public short m_id;

		public string m_name;

		public int m_cardId;

		public OperatorListData(short id, string name, int cardId = 0)
		{
			m_id = id;
			m_name = name;
			m_cardId = cardId;
		}
	}

	private GGenePopObject popup;

	private global::System.Collections.Generic.List<GGenePopObject.PopupButton> ButtonObj;

	/// <summary>
	/// Order matters: list_callMain, list_drawMain and setframe reach the selection cursor by
	/// position as entry 5, the sixth sprite added in setObj.
	/// </summary>
	private global::System.Collections.Generic.List<GGenePopObject.PopupSprite> SpriteObj;

	private global::System.Collections.Generic.List<GGenePopObject.PopTextInf> TextObj;

	/// <summary>
	/// Builder scratch objects for setObj; each is replaced by a new instance before being filled,
	/// so the list entries never share one object.
	/// </summary>
	private SpriteAnimeObject tempsb = new SpriteAnimeObject();

	private GGenePopObject.PopupSprite temppopupsprite = new GGenePopObject.PopupSprite();

	private GGenePopObject.PopupButton tempbutton = new GGenePopObject.PopupButton();

	/// <summary>
	/// Kept parallel to m_dataListButton: entry i here describes button i there.
	/// </summary>
	private global::System.Collections.Generic.List<OperatorListData> m_operatorList = new global::System.Collections.Generic.List<OperatorListData>();

	private global::System.Collections.Generic.List<ValteRioTouchButton> m_dataListButton = new global::System.Collections.Generic.List<ValteRioTouchButton>();

	/// <summary>
	/// Touch area of 120x75 at (65,280), checked only while the first slot is the special slot and
	/// is selected; it is not part of m_dataListButton and is not drawn here.
	/// </summary>
	private ValteRioTouchButton m_listbutton = new ValteRioTouchButton();

	/// <summary>
	/// Set by setframe when the user owns a card that matches any operator; while set, list entry 0
	/// is the current-operator or placeholder slot rather than an ordinary choice.
	/// </summary>
	private bool m_secret;

	/// <summary>
	/// Non-null while the sequence 7 animation plays after m_listbutton is tapped; while it is set,
	/// _main stops passing input to the popup.
	/// </summary>
	private SpriteAnimeObject m_listanim;

	/// <summary>
	/// Selected position in both lists, starting at 0; list_callMain changes it only on a button
	/// release.
	/// </summary>
	private int m_index;

	/// <summary>
	/// Position in m_operatorList of the saved operator; it stays -1 when no entry matches.
	/// </summary>
	private int m_configureIndex = -1;

	/// <summary>
	/// When not empty, it replaces the default guidance text while a dialog from this popup is
	/// open.
	/// </summary>
	private string extratext = string.Empty;

	public override void _init()
	{
		popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE.LtoR, 1.5f);
		// setObj fills the popup created on the line above, so this order is required.
		setObj();
	}

	public override void _main(ValteRioInput input)
	{
		if (m_listanim != null)
		{
			// The field is cleared before the next object is added, so ForceListObject_overlap is
			// added only once when the animation ends.
			if (m_listanim.isEnd())
			{
				m_listanim = null;
				ForceListObject_overlap gGeneObject = new ForceListObject_overlap(MenuScene.m_instance, 0, 1, 0, 0, 0, 1);
				MenuScene.m_instance.addGGeneObject(gGeneObject);
			}
		}
		else
		{
			popup.main(input);
		}
	}

	public override void draw()
	{
		popup.draw();
		if (m_operatorList.Count != 0)
		{
			// An entry with a null name leaves both texts as they were.
			if (m_operatorList[m_index].m_name == null)
			{
				return;
			}
			float stringSafeSize_Width = ValteRio2DManager.getStringSafeSize_Width(m_operatorList[m_index].m_name, 10f, 300f);
			// Texts 0 and 1 hold the same string, black at x 384 and white at x 386, and share one
			// width so the two layers line up.
			popup.texts[0].text = ((m_index != -1) ? m_operatorList[m_index].m_name : "???");
			popup.texts[1].text = ((m_index != -1) ? m_operatorList[m_index].m_name : "???");
			popup.texts[0].sx = stringSafeSize_Width;
			popup.texts[1].sx = stringSafeSize_Width;
		}
		else
		{
			// With an empty list, the header shows the name of operator info 1.
			DataBaseOperator.OperatorInfo info = DataBaseOperator.getInfo(1);
			float stringSafeSize_Width2 = ValteRio2DManager.getStringSafeSize_Width(info.Name, 10f, 300f);
			popup.texts[0].text = info.Name;
			popup.texts[1].text = info.Name;
			popup.texts[0].sx = stringSafeSize_Width2;
			popup.texts[1].sx = stringSafeSize_Width2;
		}
	}

	public override void _startAnimeStartFunc()
	{
		popup.startPopUP();
		base._startAnimeStartFunc();
	}

	public override void _returnAnimeStartFunc()
	{
		// The callback makes _returnAnimeEndFunc run when the popup's slide-out finishes.
		popup.setEndMode(delegate
		{
			_returnAnimeEndFunc();
		});
		base._returnAnimeStartFunc();
	}

	public override void _addSceneAnimeStartFunc()
	{
		// Unlike _returnAnimeStartFunc, this ends the popup with no completion callback.
		popup.setEndMode();
		base._addSceneAnimeStartFunc();
	}

	public override bool _isInOutAnimetionEnd()
	{
		return popup.isInOutEnd();
	}

	public override string getGuidanceText()
	{
		if (!string.IsNullOrEmpty(extratext))
		{
			return extratext;
		}
		return "將進行顯示在據點首頁的通訊員的變更。希望變更通訊員請選擇[確定]。";
	}

	public override void endFunc()
	{
		base.endFunc();
	}

	public override int getDrawState()
	{
		return 0;
	}

	/// <summary>
	/// Every sprite comes from the charasel2 animation file with a different sequence: entries 0 to
	/// 5 use sequences 0, 2, 1, 9 plus operator_id, 8 and 5. Only entry 5, the cursor, is inside
	/// the list frame. The confirm button shows sequence 3 when idle and 4 when touched, and calls
	/// onclick.
	/// </summary>
	private void setObj()
	{
		ButtonObj = new global::System.Collections.Generic.List<GGenePopObject.PopupButton>();
		SpriteObj = new global::System.Collections.Generic.List<GGenePopObject.PopupSprite>();
		TextObj = new global::System.Collections.Generic.List<GGenePopObject.PopTextInf>();
		// The frame is 480x330 at (210,60) with scrollbars hidden and a fully transparent frame
		// colour. setframe later replaces WidthMax so the frame fits all buttons.
		popup.m_listFrame = new ValteRioWindowFrame();
		popup.m_listFrame.addObject(new ValteRioCallBackObject(list_callMain, list_drawMain));
		popup.m_listFrame.m_pos = new ValteRio.Math.Vector3(210f, 60f, 0f);
		popup.m_listFrame.WidthMax = 480f;
		popup.m_listFrame.HeightMax = 330f;
		popup.m_listFrame.Width = 480f;
		popup.m_listFrame.Height = 330f;
		popup.m_listFrame.drawScrollBerWidth = false;
		popup.m_listFrame.drawScrollBerHeight = false;
		popup.m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
		tempsb.ChangeSeq(0);
		tempsb.m_scale = new Vector3(1f, 1f, 1f);
		tempsb.m_pos = new Vector3(0f, 0f, 0f);
		tempsb.Update();
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
		tempsb.ChangeSeq(2);
		tempsb.m_scale = new Vector3(1f, 1f, 1f);
		tempsb.m_pos = new Vector3(40f, 20f, 0f);
		tempsb.Update();
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
		tempsb.ChangeSeq(1);
		tempsb.m_scale = new Vector3(1f, 1f, 1f);
		tempsb.m_pos = new Vector3(240f, 20f, 0f);
		tempsb.Update();
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
		// Matches the sequence setframe gives the current operator's button; for example,
		// operator_id 2 gives sequence 11.
		tempsb.ChangeSeq((short)(9 + LocalSaveData.operator_id));
		tempsb.m_scale = new Vector3(1f, 1f, 1f);
		tempsb.m_pos = new Vector3(60f, 70f, 0f);
		tempsb.Update();
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
		tempsb.ChangeSeq(8);
		tempsb.m_scale = new Vector3(1f, 1f, 1f);
		tempsb.m_pos = new Vector3(60f, 70f, 0f);
		tempsb.Update();
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
		tempsb.ChangeSeq(5);
		tempsb.m_scale = new Vector3(1f, 1f, 1f);
		tempsb.m_pos = new Vector3(5f, 10f, 0f);
		tempsb.Update();
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = true;
		SpriteObj.Add(temppopupsprite);
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
		tempsb.ChangeSeq(3);
		tempbutton = new GGenePopObject.PopupButton();
		tempbutton.button.setSpriteAnime(tempsb);
		tempbutton.button.Width = 90f;
		tempbutton.button.Height = 40f;
		tempbutton.button.Pos = new Vector3(550f, 388f, 0f);
		tempbutton.button.noTouchIndex = 3;
		tempbutton.button.onTouchIndex = 4;
		tempbutton.button.m_touchSe = 4;
		tempbutton.isInForm = false;
		tempbutton.button.m_callback = onclick;
		ButtonObj.Add(tempbutton);
		// Must follow the addition of the cursor sprite above, because setframe changes the
		// sequence of SpriteObj[5].
		setframe();
		TextObj.Add(new GGenePopObject.PopTextInf(string.Empty, new Vector3(384f, 40f, 0f), new Color(0f, 0f, 0f), 10f, 10f, TextAnchor.MiddleCenter));
		TextObj.Add(new GGenePopObject.PopTextInf(string.Empty, new Vector3(386f, 40f, 0f), new Color(1f, 1f, 1f), 10f, 10f, TextAnchor.MiddleCenter));
		m_listbutton.EnableTexture = true;
		m_listbutton.Height = 75f;
		m_listbutton.Width = 120f;
		m_listbutton.Pos = new Vector3(65f, 280f, 0f);
		m_listbutton.m_touchSe = 4;
		popup.sprites = SpriteObj;
		popup.buttons = ButtonObj;
		popup.texts = TextObj;
		// The three lists are handed to the popup before init, so init sees the complete content.
		popup.init();
	}

	/// <summary>
	/// Always returns 0. Tapping m_listbutton on the selected special slot starts the sequence 7
	/// animation at (5,245) and leaves the selection unchanged. Otherwise, the first button
	/// released this frame becomes m_index, and the cursor uses sequence 6 on the special slot and
	/// 5 elsewhere.
	/// </summary>
	public int list_callMain(ValteRioInput input)
	{
		if (m_secret && m_index == 0 && m_listbutton.isTouchUp(input))
		{
			m_listanim = new SpriteAnimeObject();
			m_listanim.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
			m_listanim.ChangeSeq(7);
			m_listanim.m_pos.Set(5f, 245f, 0f);
		}
		else
		{
			for (int i = 0; i < m_dataListButton.Count; i++)
			{
				if (m_dataListButton[i].isTouchUp(input))
				{
					m_index = i;
					break;
				}
			}
			for (int j = 0; j < m_dataListButton.Count; j++)
			{
				if (m_dataListButton[j].isTouchUp(input))
				{
					m_index = j;
					break;
				}
			}
			if (m_secret && m_index == 0)
			{
				// The sequence is changed only when it differs, so a running cursor animation is
				// not restarted every frame.
				if (popup.sprites[5].sprites.GetSeqIndex() != 6)
				{
					popup.sprites[5].sprites.ChangeSeq(6);
				}
			}
			else if (popup.sprites[5].sprites.GetSeqIndex() != 5)
			{
				popup.sprites[5].sprites.ChangeSeq(5);
			}
		}
		return 0;
	}

	public void list_drawMain(ValteRio.Math.Vector3 scroll)
	{
		for (int i = 0; i < m_dataListButton.Count; i++)
		{
			m_dataListButton[i].draw();
		}
		// The cursor x follows the button layout from setframe: for example, m_index 2 gives 5 +
		// 130 * 2 = 265.
		if (popup.sprites[5].sprites.m_pos.x != (float)(5 + 130 * m_index))
		{
			popup.sprites[5].sprites.m_pos.Set(5 + 130 * m_index, 10f, 0f);
		}
		popup.sprites[5].sprites.Update();
		// With no buttons, the cursor is updated but not drawn.
		if (m_dataListButton.Count != 0)
		{
			popup.sprites[5].sprites.Draw();
		}
		if (m_listanim != null)
		{
			m_listanim.Update();
			m_listanim.Draw();
		}
	}

	/// <summary>
	/// Rebuilds both lists from scratch, so buttons never pile up if it runs again. With owned
	/// operator cards, slot 0 at (5,10) is either the placeholder (sequence 9) or the current
	/// operator (sequence 9 plus operator_id).
	/// </summary>
	private void setframe()
	{
		m_operatorList.Clear();
		m_dataListButton.Clear();
		if (getLoacalCharactorData())
		{
			short seq = 0;
			if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(LocalSaveData.operator_itemid) == null)
			{
				OperatorListData item = new OperatorListData(999, "前往角色清單");
				m_operatorList.Add(item);
				seq = 9;
			}
			else
			{
				DataBaseOperator.OperatorInfo info = DataBaseOperator.getInfo(LocalSaveData.operator_id);
				OperatorListData item2 = new OperatorListData(info.ID, info.Name);
				m_operatorList.Add(item2);
				seq = (short)(9 + LocalSaveData.operator_id);
			}
			SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
			spriteAnimeObject.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
			spriteAnimeObject.ChangeSeq(seq);
			ValteRioTouchButton valteRioTouchButton = new ValteRioTouchButton();
			valteRioTouchButton.setSpriteAnime(spriteAnimeObject);
			valteRioTouchButton.onTouchIndex = (valteRioTouchButton.noTouchIndex = seq);
			valteRioTouchButton.Width = 120f;
			valteRioTouchButton.Height = 310f;
			valteRioTouchButton.Pos = new Vector3(5f, 10f, 0f);
			valteRioTouchButton.m_touchSe = 1;
			m_dataListButton.Add(valteRioTouchButton);
			m_secret = true;
		}
		// Covers operator ids 1 to InfoNum()-1 as i+1. An operator is listed when the colony level
		// reaches its Lv, SearchCardID(0) is true, and it is not the current operator. For
		// example, InfoNum() 4 tests ids 1, 2 and 3 with sequences 10, 11 and 12.
		for (int i = 0; i < DataBaseOperator.InfoNum() - 1; i++)
		{
			if (GlobalDatas.m_userdata.m_colonyLevel >= DataBaseOperator.getInfo(i + 1).Lv && DataBaseOperator.getInfo(i + 1).SearchCardID(0) && i + 1 != LocalSaveData.operator_id)
			{
				DataBaseOperator.OperatorInfo info2 = DataBaseOperator.getInfo(i + 1);
				OperatorListData item3 = new OperatorListData(info2.ID, info2.Name);
				m_operatorList.Add(item3);
				SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
				spriteAnimeObject2.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
				short seq2 = (short)(10 + i);
				spriteAnimeObject2.ChangeSeq(seq2);
				ValteRioTouchButton valteRioTouchButton2 = new ValteRioTouchButton();
				valteRioTouchButton2.setSpriteAnime(spriteAnimeObject2);
				valteRioTouchButton2.onTouchIndex = (valteRioTouchButton2.noTouchIndex = seq2);
				valteRioTouchButton2.Width = 120f;
				valteRioTouchButton2.Height = 310f;
				// Uses the button count before adding, so buttons sit 130 apart: the third button
				// gets x = 5 + 130 * 2 = 265.
				valteRioTouchButton2.Pos = new Vector3(5 + 130 * m_dataListButton.Count, 10f, 0f);
				valteRioTouchButton2.m_touchSe = 1;
				m_dataListButton.Add(valteRioTouchButton2);
			}
		}
		// Fits the scroll width to the row; for example, three buttons give 5 + 3 * 130 = 395.
		popup.m_listFrame.WidthMax = 5 + m_dataListButton.Count * 130;
		for (int j = 0; j < m_operatorList.Count; j++)
		{
			// The first match wins; with no match, m_configureIndex keeps its earlier value.
			if (m_operatorList[j].m_id == LocalSaveData.getOperator())
			{
				m_configureIndex = j;
				break;
			}
		}
		// Sets the cursor's starting look using the same rule as list_callMain.
		if (m_secret && m_index == 0)
		{
			SpriteObj[5].sprites.ChangeSeq(6);
		}
		else
		{
			SpriteObj[5].sprites.ChangeSeq(5);
		}
	}

	/// <summary>
	/// Returns true as soon as any operator info's SearchCardID accepts the id of any user
	/// character. It returns false when either list is empty.
	/// </summary>
	public bool getLoacalCharactorData()
	{
		for (int i = 0; i < DataBaseOperator.m_operatorInfo.Count; i++)
		{
			for (int j = 0; j < GlobalDatas.m_userdata.m_chars.Count; j++)
			{
				if (DataBaseOperator.m_operatorInfo[i].SearchCardID(GlobalDatas.m_userdata.m_chars[j].id))
				{
					return true;
				}
			}
		}
		return false;
	}

	private void onclick()
	{
		// Gives no dialog with no selection, an empty list, or the placeholder slot selected.
		if (m_index == -1 || m_operatorList.Count == 0 || (m_operatorList[m_index].m_id == 999 && m_secret))
		{
			return;
		}
		extratext = "變更通訊員請選擇[是]、不變更請選擇[不是]。";
		CautionObjectYesNo.createAddObject(delegate
		{
			// If the saved operator item still exists, the lock request runs first and calls
			// OperatorSetting on success; otherwise the operator is set directly.
			if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(LocalSaveData.operator_itemid) != null)
			{
				lock_Communicate();
			}
			else
			{
				OperatorSetting();
			}
		}, delegate
		{
			// Choosing no only clears the guidance override; a yes keeps it until the OK dialog
			// sets new text.
			extratext = string.Empty;
		}, ValteRioFontSystem.ValteRioStringData.createObject("這個通訊員將進行變更", 1f, Color.white));
	}

	public void lock_Communicate()
	{
		// The ticket thread is passed before the lock thread, and the lock request reads
		// getTicketID inside its lambda, when the request is built.
		MenuScene.m_instance.connectStart(LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST), createLockThread(NetworkSetting.IS_DUMMY_CONNECT_CHARALIST));
	}

	/// <summary>
	/// Builds a one-element lock request for the saved operator item: its item id, the card id from
	/// CharaObject, and flag 0, with num taken from the list count, which is 1.
	/// </summary>
	private NetworkThreadObject createLockThread(bool dummy = true)
	{
		global::System.Collections.Generic.List<string> itemids = new global::System.Collections.Generic.List<string>();
		global::System.Collections.Generic.List<int> appliids = new global::System.Collections.Generic.List<int>();
		global::System.Collections.Generic.List<byte> lock_flags = new global::System.Collections.Generic.List<byte>();
		itemids.Add(LocalSaveData.operator_itemid.ToString());
		CharaObject charaObject = CharaObject.createObject(LocalSaveData.operator_itemid);
		appliids.Add(charaObject.getID());
		lock_flags.Add(0);
		ValteRioDebugLogSystem.debugLog("鎖定資訊：item_id = " + itemids[0] + "   card_id：" + appliids[0] + "   lock_flag：" + lock_flags[0]);
		return new NetworkThreadObject(() => new save_character_lock_flag_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			ticket_id = LocalSaveData.getTicketID(),
			num = (byte)itemids.Count,
			user_item_id_array = itemids.ToArray(),
			appli_item_id_array = appliids.ToArray(),
			flag_array = lock_flags.ToArray()
		}, MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
		{
			if (r != null)
			{
				save_character_lock_flag_R save_character_lock_flag_R = (save_character_lock_flag_R)r;
				// Only success 1 goes on; the ticket is deleted before OperatorSetting, which
				// fetches a new ticket for its own request. Any other result, and the error
				// callback, do nothing.
				if (save_character_lock_flag_R.success == 1)
				{
					LocalSaveData.deleteTicketID();
					OperatorSetting();
				}
			}
		}), MenuScene.m_instance.createErrorCall(delegate
		{
		}), dummy);
	}

	public void OperatorSetting()
	{
		MenuScene.m_instance.connectStart(LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST), createLoadOperatorDataThread(NetworkSetting.IS_DUMMY_CONNECT_CHARALIST));
	}

	private NetworkThreadObject createLoadOperatorDataThread(bool dummy = true)
	{
		// Captured now, so the request sends the id selected when this thread was created;
		// operator_item_id is always "0".
		int m_id = m_operatorList[m_index].m_id;
		string empty = string.Empty;
		empty = "0";
		ValteRioDebugLogSystem.debugLog("通訊員設定----------------------------------------------");
		ValteRioDebugLogSystem.debugLog("operator_id：" + m_id);
		ValteRioDebugLogSystem.debugLog("operator_item_id:" + empty);
		ValteRioDebugLogSystem.debugLog("--------------------------------------------------------------");
		return new NetworkThreadObject(() => new set_operator_id_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			ticket_id = LocalSaveData.getTicketID(),
			operator_id = m_id,
			operator_item_id = empty
		}, MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
		{
			if (r != null)
			{
				_ = (set_operator_id_R)r;
				LocalSaveData.deleteTicketID();
				// Unlocks the previously saved operator character locally before the saved item id
				// is reset to "0".
				if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(LocalSaveData.operator_itemid) != null)
				{
					CharaObject charaObject = CharaObject.createObject(LocalSaveData.operator_itemid);
					charaObject.setLock(0);
				}
				// Reads m_operatorList[m_index] again when the response arrives, then writes the
				// result to the local save file and the global user data.
				LocalSaveData.setOperator((byte)m_operatorList[m_index].m_id);
				LocalSaveData.operator_itemid = "0";
				LocalSaveData.save_file();
				GlobalDatas.m_userdata.m_operator_id = m_operatorList[m_index].m_id;
				GlobalDatas.m_userdata.m_operator_item_id = "0";
				extratext = "請選擇[OK]。";
				// Closing the OK dialog clears the guidance override and starts the popup's
				// slide-out.
				CautionObjectOk.createAddObject(delegate
				{
					extratext = string.Empty;
					_returnAnimeStartFunc();
				}, ValteRioFontSystem.ValteRioStringData.createObject("通訊員已經變更。", 1f, Color.white));
			}
		}), MenuScene.m_instance.createErrorCall(delegate
		{
		}), dummy);
	}
}
