/*
 * Base for scrolling card grids. setup stores the caller's context, builds the scroll frame and
 * buttons, and calls createList, which has the subclass collect ids and then lays thumbnails out
 * in a grid. Each main call sends input to one layer only, in this order: an open detail view, the
 * sort menu, the sort or remove button, then the frame. The frame's listMain either toggles a sale
 * mark or opens a detail view. decide passes an id to the callback and sets m_isEnd, which the
 * owner reads along with m_pos and m_anim_offset.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一覧パネル（UnitList2・CharaList2・WarShipList2・OptionPartsList2・ItemList2）の共通部分：
/// サムネイルの格子をスクロールし、押したカードの詳細を開き、決めたIDをコールバックで返す。
/// ForceListObject が m_pos と m_anim_offset で位置を決め、m_isEnd で閉じる
/// </summary>
public abstract class CardList2
{
	public delegate void Callback(string id);

	/// <summary>
	/// 呼び出し元の種類。0 編成、1 閲覧だけ、2 設計の素材、3 トレード（道具）、5 トレード・超限界突破
	/// </summary>
	public enum CALLTYPE
	{
		FORCE		= 0,
		VIEW		= 1,
		DESIGN		= 2,
		TRADE_ITEM	= 3,
		SELECT		= 5,
	}

	// 12種類の並び順の名前（SortMenuObject2 の HOME 画面用と同じ並び。偶数は高い順、奇数は低い順）
	protected static string[] m_sortname = new string[]
	{
		"等級高到低順序",
		"等級低到高順序",
		"攻撃力高到低順序",
		"攻撃力低到高順序",
		"防禦力高到低順序",
		"防禦力低到高順序",
		"迴避高到低順序",
		"迴避低到高順序",
		"稀有度高到低順序",
		"稀有度低到高順序",
		"COST高到低順序",
		"COST低到高順序"
	};

	// 前回選んだ並び順（一覧を開き直しても残す）
	protected static int s_sortNo = 0;

	public Vector3 m_pos = new Vector3(0, 0, 0);
	public Vector2 m_anim_offset = new Vector2(0, 0);
	public bool m_isEnd = false;

	protected MenuScene m_manager;
	protected int m_calltype;
	/// <summary>
	/// Force slot coordinates. setup reads the slot's current id only when both are non-negative.
	/// </summary>
	protected int m_force_offset = -1;
	protected int m_force_index = -1;
	/// <summary>
	/// null でなければこのIDのカードだけを並べる
	/// </summary>
	protected List<string> m_limitList = null;
	/// <summary>
	/// 今の枠に入っているID。"0"でなければ「外す」ボタンを出し、押すと"0"を返す
	/// </summary>
	protected string m_currentId = "0";
	/// <summary>
	/// 並べたカードのID（サムネイルと同じ順）
	/// </summary>
	protected List<string> m_ids = new List<string>();
	protected List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
	/// <summary>
	/// m_columns and m_cell place thumbnail i at (10 + 110*(i%6), 10 + 110*(i/6)). For example, i =
	/// 7 lands at (120, 120).
	/// </summary>
	protected int m_columns = 6;
	protected Vector2 m_cell = new Vector2(110, 110);
	protected bool m_sortMenuOn = true;
	/// <summary>
	/// 販賣に選んだID。null でなければ、押したカードは詳細を開かずに印を付け外しする
	/// </summary>
	public List<string> m_sellList = null;

	private Callback m_callId = null;
	private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
	private ValteRioTouchButton m_sortbutton = new ValteRioTouchButton();
	private ValteRioTouchButton m_removebutton = new ValteRioTouchButton();
	private SortMenuObject2 m_sortMenu = null;

	protected CardList2()
	{
	}

	/// <summary>
	/// create の共通処理
	/// </summary>
	protected void setup(MenuScene manager, int calltype, List<string> list, int force_offset, int force_index)
	{
		m_manager = manager;
		m_calltype = calltype;
		m_limitList = list;
		m_force_offset = force_offset;
		m_force_index = force_index;

		m_frame.setWindowSize(700, 370, 700, 370);
		m_frame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0);
		m_frame.drawScrollBerWidth = false;
		m_frame.addObject(new ValteRioCallBackObject(new ValteRioCallBackObject.MainCallBack(listMain), new ValteRioCallBackObject.DrawCallBack(listDraw)));

		m_sortbutton.Width = 220;
		m_sortbutton.Height = 36;
		m_sortbutton.EnableTexture = true;
		m_sortbutton.ImageColor = new Color(0, 0, 0, 0.5f);
		m_sortbutton.m_touchSe = 4;

		m_removebutton.Width = 120;
		m_removebutton.Height = 36;
		m_removebutton.EnableTexture = true;
		m_removebutton.ImageColor = new Color(0.5f, 0, 0, 0.5f);
		m_removebutton.Text = "解除";
		m_removebutton.m_textScale = new ValteRio.Math.Vector2(1.4f, 1.4f);
		m_removebutton.m_touchSe = 4;

		if (force_offset >= 0 && force_index >= 0)
		{
			// The slot's current id is read before createList so that the matching thumbnail can
			// be marked.
			m_currentId = getForceId(GlobalDatas.m_userdata.m_force[force_offset][force_index]);
		}
		createList();
	}

	public void setCallBack(Callback call)
	{
		m_callId = call;
	}

	/// <summary>
	/// 詳細や並び替えが開いていなければ true（ForceListObject はこの時だけタブを切り替える）
	/// </summary>
	public bool isListEnd()
	{
		return !isDetaile() && m_sortMenu == null;
	}

	/// <summary>
	/// カードを決めた：コールバックしてパネルを終える
	/// </summary>
	protected void decide(string id)
	{
		if (m_callId != null)
		{
			m_callId(id);
		}
		m_isEnd = true;
	}

	/// <summary>
	/// 一覧を作り直す（並べるIDを集め、並び替え、サムネイルを作る）
	/// </summary>
	protected void createList()
	{
		m_ids.Clear();
		// Both lists are rebuilt together so that m_ids[i] and m_thumbnailObj[i] stay aligned;
		// listMain relies on that shared index.
		m_thumbnailObj.Clear();
		collect();
		ThumbnailObject.setAnimetionTime();
		for (int i = 0; i < m_ids.Count; i++)
		{
			ThumbnailObject thumb = createThumbnail(m_ids[i]);
			thumb.m_pos = new Vector2(10 + m_cell.x * (i % m_columns), 10 + m_cell.y * (i / m_columns));
			thumb.m_button.m_touchSe = 1;
			// The current slot's card reuses the sale mark as a highlight. In sale mode, the next
			// block overwrites it from m_sellList.
			if (m_ids[i] == m_currentId)
			{
				thumb.setSell(true);
			}
			if (m_sellList != null)
			{
				thumb.addSell();
				thumb.setSell(m_sellList.Contains(m_ids[i]));
			}
			m_thumbnailObj.Add(thumb);
		}
		// Ceiling division: 13 ids in 6 columns give 3 rows, so the scroll height is max(370,
		// 3*110+10) = 370. 25 ids give 5 rows and a height of 560.
		int rows = (m_ids.Count + m_columns - 1) / m_columns;
		m_frame.setWindowSize(700, 370, 700, Mathf.Max(370, rows * m_cell.y + 10));
	}

	/// <summary>
	/// 販賣に選ぶ印を出す（on）か消して、一覧を作り直す
	/// </summary>
	public void setSell(bool on)
	{
		// Switching sale mode on always starts with an empty list, so earlier marks are dropped.
		m_sellList = on ? new List<string>() : null;
		createList();
	}

	public void main(ValteRioInput input)
	{
		if (isDetaile())
		{
			execDetaile(input);
			return;
		}
		if (m_sortMenu != null)
		{
			m_sortMenu.main(input);
			if (m_sortMenu.isEnd())
			{
				m_sortMenu = null;
			}
			return;
		}
		updatePos();
		if (m_sortMenuOn && m_sortbutton.isTouchUp(input))
		{
			// The chosen order is stored in the static s_sortNo, so it carries over to the next
			// list opened, and the list is rebuilt to apply it.
			m_sortMenu = SortMenuObject2.createCheckBoxObject(s_sortNo, delegate(int no)
			{
				s_sortNo = no;
				createList();
			}, 0);
			return;
		}
		// Remove returns "0" through decide. It is offered only when the slot holds a card and the
		// list is not view-only.
		if (m_currentId != "0" && m_calltype != (int)CALLTYPE.VIEW && m_removebutton.isTouchUp(input))
		{
			decide("0");
			return;
		}
		m_frame.main(input);
	}

	private void updatePos()
	{
		float x = m_pos.x + m_anim_offset.x;
		m_frame.m_pos = new ValteRio.Math.Vector3(x + 10, m_pos.y + 100, 0);
		m_sortbutton.Pos.Set(x + 580, m_pos.y + 75, 0);
		m_removebutton.Pos.Set(x + 80, m_pos.y + 75, 0);
	}

	private int listMain(ValteRioInput input)
	{
		for (int i = 0; i < m_thumbnailObj.Count; i++)
		{
			if (m_thumbnailObj[i].isTouchUp(input))
			{
				if (m_sellList != null)
				{
					// Remove returns false when the id was not marked, so a tap marks an unmarked
					// card and unmarks a marked one.
					bool sell = !m_sellList.Remove(m_ids[i]);
					if (sell)
					{
						m_sellList.Add(m_ids[i]);
					}
					m_thumbnailObj[i].setSell(sell);
				}
				else
				{
					openDetaile(m_ids[i]);
				}
				break;
			}
		}
		return 0;
	}

	private void listDraw(ValteRio.Math.Vector3 scroll)
	{
		ThumbnailObject.updateAnimetion();
		for (int i = 0; i < m_thumbnailObj.Count; i++)
		{
			// Only thumbnails whose row overlaps the frame's visible range are drawn.
			if (m_frame.drawScope(m_thumbnailObj[i].m_pos.y, m_thumbnailObj[i].m_pos.y + m_cell.y))
			{
				m_thumbnailObj[i].draw();
				m_thumbnailObj[i].drawIcon();
			}
		}
	}

	public void draw()
	{
		updatePos();
		float x = m_pos.x + m_anim_offset.x;
		m_frame.draw();
		if (m_sortMenuOn)
		{
			m_sortbutton.Text = m_sortname[s_sortNo];
			m_sortbutton.draw();
		}
		if (m_currentId != "0" && m_calltype != (int)CALLTYPE.VIEW)
		{
			m_removebutton.draw();
		}
		int storage = getStorage();
		// With a storage limit the count reads like "40／50" and turns red once the count reaches
		// the limit. Without a limit, only the count is shown.
		string num = storage > 0 ? m_ids.Count + "／" + storage : m_ids.Count.ToString();
		// The text is drawn twice, one pixel apart, to give it a black shadow.
		ValteRio2DManager.drawText(num, x + 451, m_pos.y + 76, 0, Color.black, 14, 14, TextAnchor.MiddleRight);
		ValteRio2DManager.drawText(num, x + 450, m_pos.y + 75, 0, (storage > 0 && m_ids.Count >= storage) ? Color.red : Color.white, 14, 14, TextAnchor.MiddleRight);
		ValteRio2DManager.sendBuffer();
		if (isDetaile())
		{
			drawDetaile();
		}
		if (m_sortMenu != null)
		{
			m_sortMenu.draw();
		}
	}

	/// <summary>
	/// このパネルが扱う枠の値（UnitNumber など）
	/// </summary>
	protected abstract string getForceId(ForceInfo info);
	/// <summary>
	/// 並べるカードのIDを m_ids に集めて並べる
	/// </summary>
	protected abstract void collect();
	protected abstract ThumbnailObject createThumbnail(string id);
	protected abstract int getStorage();
	protected abstract void openDetaile(string id);
	protected abstract bool isDetaile();
	protected abstract void execDetaile(ValteRioInput input);
	protected abstract void drawDetaile();

	/// <summary>
	/// 設計の素材・トレード・販賣では、編成中、ロック中、交換・フリマ中のカードは選べない。
	/// 編成では交換・フリマ中だけ選べない
	/// </summary>
	protected void setSelectable(ThumbnailObject thumb, string id, bool lockFlag, int statusType)
	{
		bool status = GameParameter.isItemStatus(statusType, id);
		bool block = status;
		// In design, select and sale modes, a card is also blocked if it is locked or
		// forceCheck(id, -1) returns true, in addition to the status check.
		if (m_calltype == (int)CALLTYPE.DESIGN || m_calltype == (int)CALLTYPE.SELECT || m_sellList != null)
		{
			block = block || lockFlag || GlobalDatas.m_userdata.forceCheck(id, -1);
		}
		if (status)
		{
			thumb.addStatusIcon(GameParameter.getItemStatus(statusType, id));
		}
		// Blocked cards are dimmed and made untouchable, except in plain view mode, where every
		// card stays tappable so its details can be opened.
		if (block && (m_calltype != (int)CALLTYPE.VIEW || m_sellList != null))
		{
			thumb.setDim(true);
			thumb.m_button.m_active = false;
		}
	}

	/// <summary>
	/// m_limitList があればそのIDだけにする
	/// </summary>
	protected bool isListed(string id)
	{
		return m_limitList == null || m_limitList.Contains(id);
	}

	/// <summary>
	/// 詳細の決定で選べる時（閲覧だけでない時）
	/// </summary>
	protected bool isDecide()
	{
		return m_calltype != (int)CALLTYPE.VIEW;
	}
}
