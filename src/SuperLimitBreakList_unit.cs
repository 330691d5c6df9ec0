/*
 * Lists the owned cards of one kind in a scrollable six-column thumbnail grid for super limit
 * break selection. The three subclasses only fix the kind tag and the detail data type. The
 * constructor copies the incoming selection, and init sets up the window frame and the decide
 * button before building the grid. main sends input either to an open detail view or to the frame,
 * which calls back into listMain and listDraw. Choosing a base card goes through a detail view
 * whose decide action reports the kind and item id. In material mode, taps toggle slots and the
 * decide button reports the slot list; m_isEnd then tells the owner to close the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// 超限界突破の一覧パネル(SuperLimitBreakObject のタブの中身). ＭＳ・角色・戦艦で並べるカードだけが違う.
/// cardType 0 は強化元 : マスターにあるカードを並べ、詳細の決定で CBBaseCard(種類, item_id).
/// cardType 1 は素材 : targetId のカードを並べ、押すたびに選ぶ/外す(must_num 枚まで). 決定ボタンで CBMaterialCard(選んだ item_id, 空きは"-1")
/// </summary>
public abstract class SuperLimitBreakList_base
{
	/// <summary>
	/// m_pos plus m_anim_offset give the panel origin. updatePos recomputes the frame and button
	/// positions from them on every main and draw.
	/// </summary>
	public Vector3 m_pos = new Vector3(0, 0, 0);
	public Vector2 m_anim_offset = new Vector2(0, 0);
	public bool m_isEnd = false;
	/// <summary>
	/// Non-null while a card's detail view is open; main and draw both branch on it.
	/// </summary>
	public DetaileObject2 m_detaileObj = null;

	protected MenuScene m_manager;
	protected int m_tag;				// 0:ＭＳ 1:角色 2:戦艦 (GameParameter.isItemStatus の種類と同じ)
	/// <summary>
	/// 0 is base-card mode. listMain treats any other value as material mode, but the decide button
	/// and the slot counter appear only for 1.
	/// </summary>
	protected byte m_cardType;
	protected int m_targetId;
	protected string m_mainCardId;
	protected int m_must_level;
	protected int m_must_num;
	/// <summary>
	/// In material mode this always holds m_must_num entries, with "-1" marking an empty slot, and
	/// selectMaterial keeps that count fixed.
	/// </summary>
	protected List<string> m_selectCardList = new List<string>();

	/// <summary>
	/// m_ids and m_thumbnailObj are parallel: index i of each refers to the same card.
	/// </summary>
	private List<string> m_ids = new List<string>();
	private List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
	private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
	private ValteRioTouchButton m_runbutton = new ValteRioTouchButton();
	private SuperLimitBreakObject.CB_BaseCard m_callback;
	private SuperLimitBreakObject.CB_MaterialCard m_callback2;

	protected SuperLimitBreakList_base(int tag, MenuScene manager, byte cardType, int targetId, string mainCardId, List<string> selectCardList, int must_level, int must_num)
	{
		m_tag = tag;
		m_manager = manager;
		m_cardType = cardType;
		m_targetId = targetId;
		m_mainCardId = mainCardId;
		m_must_level = must_level;
		m_must_num = must_num;
		// 素材は must_num 枠に揃える(空きは"-1")
		int num = cardType == 0 ? selectCardList.Count : must_num;
		for (int i = 0; i < num; i++)
		{
			m_selectCardList.Add(i < selectCardList.Count ? selectCardList[i] : "-1");
		}
	}

	protected abstract DetaileObject2.DATATYPE getDataType();

	public void setCBBaseCard(SuperLimitBreakObject.CB_BaseCard call)
	{
		m_callback = call;
	}

	public void setCBMaterialCard(SuperLimitBreakObject.CB_MaterialCard call)
	{
		m_callback2 = call;
	}

	/// <summary>
	/// 詳細が開いていなければ true
	/// </summary>
	public bool isListEnd()
	{
		return m_detaileObj == null;
	}

	public void init()
	{
		m_frame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0);
		m_frame.drawScrollBerWidth = false;
		// The frame calls listMain and listDraw, so thumbnail input and drawing happen inside the
		// scrolled area.
		m_frame.addObject(new ValteRioCallBackObject(new ValteRioCallBackObject.MainCallBack(listMain), new ValteRioCallBackObject.DrawCallBack(listDraw)));

		m_runbutton.Width = 110;
		m_runbutton.Height = 40;
		m_runbutton.EnableTexture = true;
		m_runbutton.ImageColor = new Color(0, 0, 0.5f, 0.5f);
		m_runbutton.Text = "決定";
		m_runbutton.base_x = 0;
		m_runbutton.base_y = 0;
		m_runbutton.m_touchSe = 4;

		createList();
	}

	/// <summary>
	/// 並べるカードを集めてサムネイルを作る
	/// </summary>
	private void createList()
	{
		m_ids.Clear();
		m_thumbnailObj.Clear();
		// The cast relies on the numeric tag 0/1/2 lining up with the StrengthenList.TAG values.
		StrengthenList.TAG tag = (StrengthenList.TAG)m_tag;
		foreach (string item_id in StrengthenList.getItemIds(tag))
		{
			int id = StrengthenList.getID(tag, item_id);
			short level = StrengthenList.getLevel(tag, item_id);
			byte levelcap = StrengthenList.getLevelcap(tag, item_id);
			byte rarity = StrengthenList.getRarity(tag, item_id);
			bool lockFlag = StrengthenList.isLock(tag, item_id);
			// In base mode, cards whose id has no limit break data are skipped. In material mode,
			// only cards with the target id are kept.
			if (m_cardType == 0 ? DataBaseLimitBreak.searchInfo(m_tag, id) == null : id != m_targetId)
			{
				continue;
			}
			ThumbnailObject thumb = ThumbnailObject.createObject(StrengthenList.getThumbnailPath(tag, id), m_tag == 2, 0);
			thumb.setImageSize(100, 100);
			// Six per row, 110 px apart. The 8th card (index 7) lands at column 1, row 1, so
			// (120,120).
			thumb.m_pos = new Vector2(10 + 110 * (m_ids.Count % 6), 10 + 110 * (m_ids.Count / 6));
			thumb.m_button.m_touchSe = 1;
			thumb.addLvIcon(level);
			bool status = GameParameter.isItemStatus(m_tag, item_id);
			if (status)
			{
				thumb.addStatusIcon(GameParameter.getItemStatus(m_tag, item_id));
			}
			if (lockFlag)
			{
				thumb.addMyFavoritesIcon();
			}
			if (GlobalDatas.m_userdata.forceCheck(item_id, -1))
			{
				thumb.addUseIcon();
			}
			if (m_cardType == 0)
			{
				// 強化元 : 強化元・素材に選んでいるもの、交換などに出しているものは選べない.
				// 超限界突破できない(状態3か、状態2でレベル上限に届いたもの以外)は暗くするが押せる
				if (item_id == m_mainCardId || m_selectCardList.Contains(item_id) || status)
				{
					thumb.setDim(true);
					thumb.m_button.m_active = false;
				}
				byte limitStatus = GameParameter.getLimitBreakStatus(rarity, levelcap);
				// Such a card is only dimmed and stays pressable. For example, status 2 below its
				// limit level still opens the detail view.
				if (!(limitStatus == 3 || (limitStatus == 2 && level >= GameParameter.getLimitLevel(rarity, levelcap))))
				{
					thumb.setDim(true);
				}
			}
			else
			{
				// 素材 : 強化元、ロック中、交換などに出しているもの、レベル不足は選べない. 編成中は暗くして、押しても選ばない
				thumb.addSell();
				// The selection mark reflects the slots carried in from the constructor.
				thumb.setSell(m_selectCardList.Contains(item_id));
				if (item_id == m_mainCardId || lockFlag || status || level < m_must_level)
				{
					thumb.setDim(true);
					thumb.m_button.m_active = false;
				}
				else if (GlobalDatas.m_userdata.forceCheck(item_id, -1))
				{
					thumb.setDim(true);
				}
			}
			m_ids.Add(item_id);
			m_thumbnailObj.Add(thumb);
		}
		// Rows are rounded up. 7 cards give 2 rows, and the height stays at the 360 minimum. 20
		// cards give 4 rows and a 450 height.
		int rows = (m_ids.Count + 5) / 6;
		m_frame.setWindowSize(700, 360, 700, Mathf.Max(360, rows * 110 + 10));
	}

	public void main(ValteRioInput input)
	{
		// While a detail view is open, only it gets input. The decide delegate can null it during
		// exec, so it is checked again before endCheck.
		if (m_detaileObj != null)
		{
			m_detaileObj.exec(input, false);
			if (m_detaileObj != null && m_detaileObj.endCheck())
			{
				m_detaileObj = null;
			}
			return;
		}
		updatePos();
		// The receiver gets a copy that still includes the "-1" placeholders, so later taps cannot
		// change the list it was given.
		if (m_cardType == 1 && m_runbutton.isTouchUp(input))
		{
			if (m_callback2 != null)
			{
				m_callback2(new List<string>(m_selectCardList));
			}
			m_isEnd = true;
			return;
		}
		m_frame.main(input);
	}

	private void updatePos()
	{
		float x = m_pos.x + m_anim_offset.x;
		m_frame.m_pos = new ValteRio.Math.Vector3(x + 10, m_pos.y + 60, 0);
		m_runbutton.Pos.Set(x + 590, m_pos.y + 430, 0);
	}

	private int listMain(ValteRioInput input)
	{
		for (int i = 0; i < m_thumbnailObj.Count; i++)
		{
			// Only the first touched thumbnail is handled per call.
			if (m_thumbnailObj[i].isTouchUp(input))
			{
				if (m_cardType == 0)
				{
					openDetaile(m_ids[i]);
				}
				else
				{
					selectMaterial(i);
				}
				break;
			}
		}
		return 0;
	}

	private void openDetaile(string item_id)
	{
		// Decide reports the kind and item id, then closes both the detail view and the panel. The
		// centre button forces the detail view to exit.
		m_detaileObj = DetaileObject2.createObject(new Vector3(0, 0, -5), DetaileObject2.START.SLIDE_RIGHT, getDataType(), item_id,
			DetaileObject2.UP_BUTTON.DECIDE, DetaileObject2.CENTER_BUTTON.END,
			delegate()
			{
				if (m_callback != null)
				{
					m_callback(m_tag, item_id);
				}
				m_detaileObj = null;
				m_isEnd = true;
			},
			null,
			delegate() { m_detaileObj.exitForcing(); });
	}

	/// <summary>
	/// 選んでいれば外す(後ろに"-1"を足す). 選んでいなければ空きに入れる. 編成中のカードと、空きが無い時は何もしない
	/// </summary>
	private void selectMaterial(int index)
	{
		string item_id = m_ids[index];
		if (GlobalDatas.m_userdata.forceCheck(item_id, -1))
		{
			return;
		}
		// Removing shifts later picks forward, and "-1" goes on the end to keep the size. For
		// example, ["a","b","-1"] without "a" becomes ["b","-1","-1"].
		if (m_selectCardList.Remove(item_id))
		{
			m_selectCardList.Add("-1");
			m_thumbnailObj[index].setSell(false);
			return;
		}
		// The pick goes into the first empty slot; when every slot is filled, the tap is ignored.
		int empty = m_selectCardList.IndexOf("-1");
		if (empty < 0)
		{
			return;
		}
		m_selectCardList[empty] = item_id;
		m_thumbnailObj[index].setSell(true);
	}

	private void listDraw(ValteRio.Math.Vector3 scroll)
	{
		ThumbnailObject.updateAnimetion();
		for (int i = 0; i < m_thumbnailObj.Count; i++)
		{
			// Thumbnails whose 110 px row lies outside the visible scroll range are not drawn.
			if (m_frame.drawScope(m_thumbnailObj[i].m_pos.y, m_thumbnailObj[i].m_pos.y + 110))
			{
				m_thumbnailObj[i].draw();
				m_thumbnailObj[i].drawIcon();
			}
		}
	}

	public void draw()
	{
		updatePos();
		m_frame.draw();
		if (m_cardType == 1)
		{
			// Counts the filled slots. For example, ["a","-1","-1"] with must_num 3 shows "1／3".
			int num = m_selectCardList.FindAll(id => id != "-1").Count;
			float x = m_pos.x + m_anim_offset.x;
			ValteRio2DManager.drawText(num + "／" + m_must_num, x + 560, m_pos.y + 440, 0, Color.white, 14, 14, TextAnchor.MiddleRight);
			m_runbutton.draw();
		}
		// Queued list drawing is sent before the detail view draws.
		ValteRio2DManager.sendBuffer();
		if (m_detaileObj != null)
		{
			m_detaileObj.draw(0);
		}
	}
}

/// <summary>
/// 超限界突破の一覧 : 所持ＭＳ
/// </summary>
public class SuperLimitBreakList_unit : SuperLimitBreakList_base
{
	/// <summary>
	/// With the default must_num of 0 in material mode, there are no slots, so no card can be
	/// picked.
	/// </summary>
	public SuperLimitBreakList_unit(MenuScene manager, byte cardType, int targetId, string mainCardId, List<string> selectCardList, int must_level = 0, int must_num = 0)
		: base(0, manager, cardType, targetId, mainCardId, selectCardList, must_level, must_num)
	{
	}

	/// <summary>
	/// Tag 0 pairs with mecha detail data.
	/// </summary>
	protected override DetaileObject2.DATATYPE getDataType()
	{
		return DetaileObject2.DATATYPE.MECHA;
	}
}

/// <summary>
/// 超限界突破の一覧 : 所持角色
/// </summary>
public class SuperLimitBreakList_chara : SuperLimitBreakList_base
{
	public SuperLimitBreakList_chara(MenuScene manager, byte cardType, int targetId, string mainCardId, List<string> selectCardList, int must_level = 0, int must_num = 0)
		: base(1, manager, cardType, targetId, mainCardId, selectCardList, must_level, must_num)
	{
	}

	/// <summary>
	/// Tag 1 pairs with character detail data.
	/// </summary>
	protected override DetaileObject2.DATATYPE getDataType()
	{
		return DetaileObject2.DATATYPE.CHARA;
	}
}

/// <summary>
/// 超限界突破の一覧 : 所持戦艦
/// </summary>
public class SuperLimitBreakList_ship : SuperLimitBreakList_base
{
	public SuperLimitBreakList_ship(MenuScene manager, byte cardType, int targetId, string mainCardId, List<string> selectCardList, int must_level = 0, int must_num = 0)
		: base(2, manager, cardType, targetId, mainCardId, selectCardList, must_level, must_num)
	{
	}

	/// <summary>
	/// Tag 2 pairs with ship detail data.
	/// </summary>
	protected override DetaileObject2.DATATYPE getDataType()
	{
		return DetaileObject2.DATATYPE.SHIP;
	}
}
