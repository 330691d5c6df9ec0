/*
 * Lists the presents stored on the server as a scrolling, tap-to-select list and lets the player
 * receive or sell them. Pages are fetched by offset: startConnect clears everything and loads from
 * 0, the next-page button loads from m_loadNum, and each reply appends a page, updates the totals,
 * re-sorts and rebuilds the rows. m_seq gates input: WAIT while a request runs, CAUTION while the
 * yes/no dialog is up, and LIST otherwise. Receiving posts the chosen ids with a ticket, then
 * reloads from the first page; selling hands off to a BlockSale_present sub-scene and reloads when
 * that scene reports yes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// プレゼントBOX. サーバーに届いているプレゼントを一覧し、受け取る・売却する
/// </summary>
public class PresentsList : MenuScene.MenuSubScene
{
	/// <summary>
	/// プレゼント1件(サーバーの present_data)
	/// </summary>
	public class PresentData
	{
		/// m_type の値
		public enum type
		{
			OPERATOR = 0,
			UNIT,
			SHIP,
			CHARA,
			OPT_PARTS,
			ITEM,
			CAPITAL,
			GP,
			GC_TICKET,
			FREE_GASHA,
			NORMAL_GASHA,
			GOLD_GASHA,
			DESIGN,
			QUEST_KEY,
			REBUILD_GASHA,
			FREE_MARKET_TICKET,
			MARKET_TICKET,
		}

		public string m_id = string.Empty;		//< サーバーのプレゼントID
		public uint m_type;
		public int m_cord_id;
		public short m_lv;
		public int m_exp;
		public int m_value;
		public string m_time = string.Empty;
		public DateTime m_time_extra;			//< m_time を日時にしたもの(並び替え用)
		public string m_text = string.Empty;
		public byte m_level_cap;

		public static PresentData createObject(present_data p)
		{
			PresentData obj = new PresentData();
			obj.m_id = p.id;
			obj.m_type = p.type;
			obj.m_cord_id = p.card_id;
			obj.m_lv = p.lv;
			obj.m_exp = p.exp;
			obj.m_value = p.value;
			// Null text from the server becomes empty, so the row text and the sort never see
			// null.
			obj.m_time = p.time ?? string.Empty;
			// If parsing fails, m_time_extra is left at DateTime.MinValue.
			DateTime.TryParse(obj.m_time, out obj.m_time_extra);
			obj.m_text = p.text ?? string.Empty;
			obj.m_level_cap = p.level_cap;
			return obj;
		}

		public PresentsObject createObject()
		{
			return PresentsObject.createObject(this);
		}
	}

	/// <summary>
	/// 表示用. 名前、画像、レア度、レベル、売値をマスターから引く
	/// </summary>
	public class PresentsObject
	{
		public PresentData m_presentData;
		public string m_cardName = string.Empty;
		public string m_texpath = string.Empty;
		public int m_value;
		public byte m_rarity;
		public short m_level;
		public int m_capital;					//< 売却額(0は売れない)
		public bool m_select;

		public static PresentsObject createObject(PresentData data)
		{
			PresentsObject obj = new PresentsObject();
			obj.m_presentData = data;
			obj.m_value = data.m_value;
			obj.m_level = data.m_lv;
			int id = data.m_cord_id;
			// An unknown type leaves the name and path empty and the price at 0.
			switch ((PresentData.type)data.m_type)
			{
			case PresentData.type.OPERATOR:
				// The operator index comes from m_value, not the card id, and is padded to three
				// digits: 7 gives "007".
				obj.m_texpath = GameResourcesRoot.TEXTURE_PATH + string.Format("menu/operator/ope_ct_{0:D3}.png", data.m_value);
				obj.m_cardName = DataBaseOperator.m_operatorInfo[data.m_value].Name;
				break;
			case PresentData.type.UNIT:
				{
					// Built without saving, only to read the name, rarity and sell price.
					MSObject ms = MSObject.createObjectNoSave(id, data.m_lv, data.m_exp, GameParameter.UNIT_TYPE.NORMAL_UNIT, data.m_level_cap);
					obj.m_texpath = GameParameter.createUnitThumbnailPath(id, false);
					obj.m_cardName = ms.getName();
					obj.m_rarity = ms.getRarity();
					obj.m_capital = ms.getDisposalCapital();
				}
				break;
			case PresentData.type.SHIP:
				{
					WSObject ws = WSObject.createObjectNoSave(id, data.m_lv, data.m_exp, GameParameter.UNIT_TYPE.NORMAL_UNIT, data.m_level_cap);
					obj.m_texpath = GameParameter.createShipThumbnailPath(id, false);
					obj.m_cardName = ws.getName();
					obj.m_rarity = ws.getRarity();
					obj.m_capital = ws.getDisposalCapital();
				}
				break;
			case PresentData.type.CHARA:
				{
					CharaObject chara = CharaObject.createObjectNoSave(id, data.m_lv, data.m_level_cap);
					obj.m_texpath = GameParameter.createCharaThumbnailPath(id, false, false);
					obj.m_cardName = chara.getName();
					obj.m_rarity = chara.getRarity();
					obj.m_capital = chara.getDisposalCapital();
				}
				break;
			case PresentData.type.OPT_PARTS:
				{
					OpObject op = OpObject.createObjectNoSave(id, 0);
					obj.m_texpath = GameParameter.createOptionPartThumbnailPath(id, false);
					obj.m_cardName = op.getName();
					obj.m_capital = op.getDisposal();
				}
				break;
			case PresentData.type.ITEM:
				{
					DataBaseItem.ItemInfo item = DataBaseItem.searchIDInfo(id);
					obj.m_texpath = GameParameter.createItemThumbnailPath(id);
					obj.m_cardName = item.Name;
					// The unit price is multiplied by the count: 20 per item times 5 gives 100.
					obj.m_capital = item.DisaposalPrice * data.m_value;
				}
				break;
			// These special rewards keep m_capital at 0, so sale always skips them.
			case PresentData.type.CAPITAL:			obj.setSpecial(7, data.m_value + "CAPITAL");							break;
			case PresentData.type.GP:				obj.setSpecial(8, data.m_value + "GP");								break;
			case PresentData.type.GC_TICKET:		obj.setSpecial(2, "G競技場券" + data.m_value + "張");					break;
			case PresentData.type.FREE_GASHA:		obj.setSpecial(3, "免費轉蛋券");										break;
			case PresentData.type.NORMAL_GASHA:		obj.setSpecial(0, "普通轉蛋券");										break;
			case PresentData.type.GOLD_GASHA:		obj.setSpecial(4, "黃金轉蛋券");										break;
			case PresentData.type.DESIGN:			obj.setSpecial(5, "設計圖" + data.m_value + "張");						break;
			case PresentData.type.QUEST_KEY:		obj.setSpecial(1, "任務鑰匙" + data.m_value + "個");					break;
			case PresentData.type.REBUILD_GASHA:	obj.setSpecial(6, "重建轉蛋券");										break;
			case PresentData.type.FREE_MARKET_TICKET:	obj.setSpecial(9, "免費自由市場券" + data.m_value + "張");			break;
			case PresentData.type.MARKET_TICKET:	obj.setSpecial(10, "自由市場券" + data.m_value + "張");					break;
			}
			return obj;
		}

		void setSpecial(int tex, string name)
		{
			m_texpath = GameParameter.createSpecialThumbnailPath(tex);
			m_cardName = name;
		}

		public int getID()
		{
			return m_presentData.m_cord_id;
		}

		public int getType()
		{
			return (int)m_presentData.m_type;
		}

		public int getValue()
		{
			return m_value;
		}
	}

	//--------------------------------------

	enum SEQ
	{
		LIST,			//< 一覧の操作
		CAUTION,		//< ダイアログ表示中
		WAIT,			//< 通信待ち
	}

	const float ROW_H = 100f;

	private MenuScene m_manager;
	/// <summary>
	/// Starts in WAIT, so the empty-box text stays hidden until the first reply arrives.
	/// </summary>
	private SEQ m_seq = SEQ.WAIT;
	private int m_allNum;										//< サーバーにあるプレゼントの総数
	private int m_loadNum;										//< 取得済みの件数(次の offset)
	/// <summary>
	/// Pages are kept in fetch order; getAll flattens them, and that flattened index is the row
	/// index.
	/// </summary>
	private List<List<PresentsObject>> m_pageList = new List<List<PresentsObject>>();	//< 取得した回ごとのリスト
	private List<ThumbnailObject> m_thumbnail = new List<ThumbnailObject>();
	private byte m_sortType;									//< 0:名前順 1:レア度順
	private ValteRioWindowFrame m_frame;
	private CautionObject m_caution;
	private ValteRioTouchButton m_receiveAllButton;
	private ValteRioTouchButton m_receiveButton;
	private ValteRioTouchButton m_saleButton;
	private ValteRioTouchButton m_sortButton;
	private ValteRioTouchButton m_nextButton;
	private ValteRioTouchButton m_returnButton;

	public PresentsList(MenuScene manager)
	{
		m_manager = manager;
	}

	public override void init()
	{
		m_receiveAllButton = createButton("全部領取", 620f, 60f);
		m_receiveButton = createButton("領取", 620f, 130f);
		m_saleButton = createButton("販賣", 620f, 200f);
		m_sortButton = createButton("排序", 620f, 270f);
		m_nextButton = createButton("下一頁", 620f, 340f);
		m_returnButton = createButton("返回", 620f, 430f);
	}

	static ValteRioTouchButton createButton(string text, float x, float y)
	{
		ValteRioTouchButton b = new ValteRioTouchButton();
		b.Pos = new Vector3(x, y, 0f);
		b.Width = 160f;
		b.Height = 50f;
		b.Text = text;
		b.TextColor = Color.black;
		b.EnableTexture = true;
		b.TextureName = GameResourcesRoot.TEXTURE_PATH + "menu/button/btn_base.png";
		b.m_touchSe = 1;
		return b;
	}

	public override NetworkThreadObject[] startConnect()
	{
		// Reset, so the first request sends offset 0.
		m_pageList.Clear();
		m_loadNum = 0;
		return new NetworkThreadObject[] { createPresentListThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS) };
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override void main(ValteRioInput input)
	{
		switch (m_seq)
		{
		case SEQ.CAUTION:
			if (m_caution != null)
			{
				m_caution.main(input);
			}
			break;
		case SEQ.LIST:
			if (m_frame != null)
			{
				m_frame.main(input);
			}
			// In the else-if chain only one button is handled per frame, with return checked
			// first.
			if (m_returnButton.isTouchUp(input))
			{
				m_manager.popScene(1);
			}
			else if (m_receiveAllButton.isTouchUp(input))
			{
				receive(getList(false));
			}
			else if (m_receiveButton.isTouchUp(input))
			{
				receive(getList(true));
			}
			else if (m_saleButton.isTouchUp(input))
			{
				sale(getList(true));
			}
			else if (m_sortButton.isTouchUp(input))
			{
				// Toggles between 0 and 1, then re-sorts and rebuilds the rows.
				m_sortType = (byte)(m_sortType == 0 ? 1 : 0);
				sort();
			}
			else if (m_nextButton.isTouchUp(input) && m_loadNum < m_allNum)
			{
				m_seq = SEQ.WAIT;
				m_manager.connectStart(createPresentListThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS));
			}
			break;
		}
	}

	public override void draw()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png", 0f, 0f, 720f, 480f, 0f, ValteRio.Math.Matrix44.createTranslate(0f, 0f, 0f), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
		ValteRio2DManager.drawText("禮物箱  " + m_loadNum + "/" + m_allNum, 20f, 10f, 0f, Color.white, 12f, 12f, TextAnchor.UpperLeft);
		if (m_frame != null)
		{
			m_frame.draw();
		}
		// The message needs a reply, which leaves WAIT, and a total of zero.
		if (m_allNum == 0 && m_seq != SEQ.WAIT)
		{
			ValteRio2DManager.drawText("沒有禮物", 280f, 220f, 0f, Color.white, 12f, 12f, TextAnchor.MiddleCenter);
		}
		m_receiveAllButton.draw();
		m_receiveButton.draw();
		m_saleButton.draw();
		m_sortButton.draw();
		if (m_loadNum < m_allNum)
		{
			m_nextButton.draw();
		}
		m_returnButton.draw();
		if (m_caution != null)
		{
			m_caution.draw();
		}
	}

	//--------------------------------------
	// 一覧
	//--------------------------------------

	/// 取得した順に並べた全件
	List<PresentsObject> getAll()
	{
		List<PresentsObject> list = new List<PresentsObject>();
		foreach (List<PresentsObject> page in m_pageList)
		{
			list.AddRange(page);
		}
		return list;
	}

	/// 選択されたもの(select=false なら全件)
	List<PresentsObject> getList(bool select)
	{
		// With select true, only the rows toggled by listMain are kept.
		List<PresentsObject> list = getAll();
		if (select)
		{
			list = list.FindAll(p => p.m_select);
		}
		return list;
	}

	void sort()
	{
		if (m_sortType == 0)
		{
			SortObject.SortPresentName(m_pageList, 1);
		}
		else
		{
			SortObject.SortPresentRarity(m_pageList, 1);
		}
		// Thumbnails are rebuilt after every sort, because a row's thumbnail is matched to its
		// present by index.
		setupList();
	}

	void setupList()
	{
		List<PresentsObject> list = getAll();
		m_thumbnail.Clear();
		for (int i = 0; i < list.Count; i++)
		{
			ThumbnailObject t = ThumbnailObject.createObject(list[i].m_texpath, false, 0);
			if (list[i].m_level > 0)
			{
				t.addLvIcon(list[i].m_level);
			}
			t.setImageSize(90f, 90f);
			// Row i sits at y = 5 + 100 * i, so row 3 is at 305.
			t.m_pos = new Vector2(10f, 5f + ROW_H * i);
			m_thumbnail.Add(t);
		}
		m_frame = new ValteRioWindowFrame();
		m_frame.addObject(new ValteRioCallBackObject(listMain, listDraw));
		m_frame.m_pos = new ValteRio.Math.Vector3(10f, 40f, 0f);
		m_frame.WidthMax = 520f;
		// The scroll area is at least 430 high: 6 rows give 600, and 2 rows still give 430.
		m_frame.HeightMax = Math.Max(430f, ROW_H * list.Count);
		m_frame.Width = 520f;
		m_frame.Height = 430f;
		m_frame.drawScrollBerWidth = false;
		m_frame.drawScrollBerHeight = true;
		m_frame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
	}

	/// 行のタップで選択を切り替える
	int listMain(ValteRioInput input)
	{
		List<PresentsObject> list = getAll();
		// Bounded by both counts, in case the two lists differ in length.
		for (int i = 0; i < m_thumbnail.Count && i < list.Count; i++)
		{
			if (m_thumbnail[i].isTouchUp(input))
			{
				list[i].m_select = !list[i].m_select;
				// Returns after the first hit, so a single tap toggles at most one row.
				return 1;
			}
		}
		return 0;
	}

	void listDraw(ValteRio.Math.Vector3 scroll)
	{
		List<PresentsObject> list = getAll();
		for (int i = 0; i < m_thumbnail.Count && i < list.Count; i++)
		{
			float y = ROW_H * i;
			// Rows outside the visible part of the scroll area are skipped.
			if (!m_frame.drawScope(y, y + ROW_H))
			{
				continue;
			}
			m_thumbnail[i].draw();
			m_thumbnail[i].drawIcon();
			PresentsObject p = list[i];
			ValteRio2DManager.drawText((p.m_select ? "■ " : "□ ") + p.m_cardName, 110f, y + 10f, 0f, Color.white, 11f, 11f, TextAnchor.UpperLeft);
			ValteRio2DManager.drawText(p.m_presentData.m_text, 110f, y + 40f, 0f, Color.white, 9f, 9f, TextAnchor.UpperLeft);
			ValteRio2DManager.drawText(p.m_presentData.m_time, 110f, y + 70f, 0f, Color.gray, 9f, 9f, TextAnchor.UpperLeft);
		}
	}

	//--------------------------------------
	// 受け取り・売却
	//--------------------------------------

	void receive(List<PresentsObject> list)
	{
		// An empty list returns at once and shows no dialog.
		if (list.Count == 0)
		{
			return;
		}
		m_seq = SEQ.CAUTION;
		// On yes, the ticket, present update, user info and save data requests are passed to
		// connectStart in this order; the ticket step's callback returns the screen to LIST.
		m_caution = CautionObject.createYesNoObject("領取" + list.Count + "個禮物嗎？", () => {
			m_caution = null;
			m_seq = SEQ.WAIT;
			m_manager.connectStart(
				LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS, () => { m_seq = SEQ.LIST; }),
				createUpdatePresentThread(list, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS),
				NetworkThread.createLoadUserInfoThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS),
				NetworkThread.createLoadSaveDataThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS));
		}, () => {
			m_caution = null;
			m_seq = SEQ.LIST;
		});
	}

	/// 売れるもの(売値のあるもの)だけを BlockSale_present に渡す
	void sale(List<PresentsObject> list)
	{
		List<BlockSale_present.BlockSale_present_data> data = new List<BlockSale_present.BlockSale_present_data>();
		foreach (PresentsObject p in list)
		{
			// Only presents with a positive sell price are offered; when none qualify, nothing
			// opens.
			if (p.m_capital > 0)
			{
				data.Add(BlockSale_present.BlockSale_present_data.create(p.m_presentData.m_id, p.m_presentData.m_cord_id, p.m_level, p.m_rarity, p.m_capital, p.getType()));
			}
		}
		if (data.Count == 0)
		{
			return;
		}
		// Sorted by type so entries of the same kind sit together in the sale scene.
		data.Sort((a, b) => a.m_type.CompareTo(b.m_type));
		BlockSale_present scene = new BlockSale_present(m_manager, data);
		scene.setCallBack(yes_no => {
			// 売却画面は外れるまで毎フレーム結果を返すので、取り直しは一度だけ
			if (yes_no == 1 && m_seq != SEQ.WAIT)
			{
				m_seq = SEQ.WAIT;
				m_manager.connectStart(startConnect());
			}
		});
		m_manager.addSubScene(scene);
	}

	//--------------------------------------
	// 通信
	//--------------------------------------

	NetworkThreadObject createPresentListThread(bool dummy)
	{
		return new NetworkThreadObject(() => {
			get_present_list_Q q = new get_present_list_Q();
			q.user_id = (int)GlobalDatas.m_userdata.m_userID;
			// The offset is read when the request is built, so it is the count loaded at send
			// time.
			q.offset = m_loadNum;
			return q;
		}, m_manager.createSuccessCall((GssProtocolBase r) => {
			// Set to LIST before the result is checked, so a failed reply still unlocks the
			// screen.
			m_seq = SEQ.LIST;
			get_present_list_R res = r as get_present_list_R;
			if (res == null || res.success != 1)
			{
				return;
			}
			List<PresentsObject> page = new List<PresentsObject>();
			// Bounded by both num and the array length; a null array gives an empty page that is
			// still appended.
			for (int i = 0; i < res.num && res.present_list != null && i < res.present_list.Length; i++)
			{
				page.Add(PresentsObject.createObject(PresentData.createObject(res.present_list[i])));
			}
			m_pageList.Add(page);
			m_loadNum += page.Count;
			m_allNum = res.all_num;
			// Sets a global flag marking that presents remain on the server.
			G_Menu.isPresent = m_allNum > 0;
			sort();
		}), m_manager.createErrorCall(() => { m_seq = SEQ.LIST; }), dummy);
	}

	NetworkThreadObject createUpdatePresentThread(List<PresentsObject> list, bool dummy)
	{
		return new NetworkThreadObject(() => {
			update_present_Q q = new update_present_Q();
			q.user_id = (int)GlobalDatas.m_userdata.m_userID;
			q.ticket_id = LocalSaveData.getTicketID();
			// The count goes out as a short, and catch_array holds one server present id per
			// entry.
			q.num = (short)list.Count;
			q.make_catch_array(list.Count);
			for (int i = 0; i < list.Count; i++)
			{
				q.catch_array[i] = list[i].m_presentData.m_id;
			}
			return q;
		}, m_manager.createSuccessCall((GssProtocolBase r) => {
			update_present_R res = r as update_present_R;
			if (res == null || res.success != 1)
			{
				m_seq = SEQ.LIST;
				return;
			}
			// The ticket is deleted only after a successful update; on failure it is kept.
			LocalSaveData.deleteTicketID();
			// 受け取った分を除いた一覧を取り直す
			m_pageList.Clear();
			m_loadNum = 0;
			m_manager.addWaitConnectObject(createPresentListThread(dummy));
		}), m_manager.createErrorCall(() => { m_seq = SEQ.LIST; }), dummy);
	}
}
