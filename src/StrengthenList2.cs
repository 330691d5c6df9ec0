/*
 * Lists the owned cards of one tag as a grid of thumbnails inside a scrolling frame, six to a row.
 * In base mode (cardType 0), a tap opens a detail view whose decide button returns the item_id. In
 * material mode (cardType 1), taps toggle entries in a fixed-size slot list, and the decide button
 * returns a copy of it. createList rebuilds the ids and thumbnails in the same order, so an index
 * in m_ids matches an index in m_thumbnailObj. While a detail view is open, main runs only that
 * view.
 */
using System.Collections.Generic;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// 強化の一覧パネル(StrengthenListObject の中身). tag の所持カードを並べる.
/// cardType 0 は強化元 : 押すと詳細を開き、決定(selectable の時)で CBBaseCard(item_id).
/// cardType 1 は素材 : 押すたびに選ぶ/外す(selectCardList の枠数まで). 決定ボタンで CBMaterialCard(選んだ item_id, 空きは"-1").
/// 素材ではタブの切り替え(m_change_list_flag)でオプションパーツの一覧と入れ替わる
/// </summary>
public class StrengthenList2
{
	public Vector3 m_pos = new Vector3(0, 0, 0);
	public Vector2 m_anim_offset = new Vector2(0, 0);
	public bool m_isEnd = false;
	// 立てるとカードとオプションパーツの一覧を入れ替える
	public bool m_change_list_flag = false;
	/// <summary>
	/// Non-null while a detail view is open; main then sends all input to it.
	/// </summary>
	public DetaileObject3 m_detaileObj3 = null;

	private MenuScene m_manager;
	private bool m_selectable;
	private byte m_cardType;
	private StrengthenList.TAG m_tag;
	private byte m_tutorial;
	/// <summary>
	/// True while the option-part list is shown; each m_change_list_flag toggles it.
	/// </summary>
	private bool m_op = false;
	/// <summary>
	/// Copied from the caller in the constructor, so the caller's list is untouched until the
	/// callback hands back a copy.
	/// </summary>
	private List<string> m_selectCardList = new List<string>();
	private List<string> m_ids = new List<string>();
	private List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
	private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
	private ValteRioTouchButton m_runbutton = new ValteRioTouchButton();
	private StrengthenListObject.CB_BaseCard m_callback;
	private StrengthenListObject.CB_MaterialCard m_callback2;

	public StrengthenList2(MenuScene manager, bool selectable, byte cardType, StrengthenList.TAG tag, List<string> selectCardList, byte tutorial = 0)
	{
		m_manager = manager;
		m_selectable = selectable;
		m_cardType = cardType;
		m_tag = tag;
		m_tutorial = tutorial;
		if (selectCardList != null)
		{
			m_selectCardList.AddRange(selectCardList);
		}
	}

	public void setCBBaseCard(StrengthenListObject.CB_BaseCard call)
	{
		m_callback = call;
	}

	public void setCBMaterialCard(StrengthenListObject.CB_MaterialCard call)
	{
		m_callback2 = call;
	}

	/// <summary>
	/// 詳細が開いていなければ true
	/// </summary>
	public bool isListEnd()
	{
		return m_detaileObj3 == null;
	}

	public void init()
	{
		m_frame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0);
		m_frame.drawScrollBerWidth = false;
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
	public void createList()
	{
		m_ids.Clear();
		// Both lists are cleared together to keep their indices paired.
		m_thumbnailObj.Clear();
		if (m_op)
		{
			foreach (OpData data in GlobalDatas.m_userdata.m_ops)
			{
				if (data.id == 0)
				{
					continue;
				}
				ThumbnailObject thumb = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(data.id, false), false, 0);
				// Option parts are never shown as locked, and their status uses kind 3.
				addThumbnail(thumb, data.item_id, false, GameParameter.isItemStatus(3, data.item_id));
			}
		}
		else
		{
			foreach (string item_id in StrengthenList.getItemIds(m_tag))
			{
				int id = StrengthenList.getID(m_tag, item_id);
				// 素材の限界突破モードは強化元と同じカードだけ
				if (m_cardType == 1 && StrengthenList.m_limitBreakId != 0 && id != StrengthenList.m_limitBreakId)
				{
					continue;
				}
				ThumbnailObject thumb = ThumbnailObject.createObject(StrengthenList.getThumbnailPath(m_tag, id), m_tag == StrengthenList.TAG.WS, 0);
				thumb.addLvIcon(StrengthenList.getLevel(m_tag, item_id));
				if (GlobalDatas.m_userdata.forceCheck(item_id, -1))
				{
					thumb.addUseIcon();
				}
				addThumbnail(thumb, item_id, StrengthenList.isLock(m_tag, item_id), GameParameter.isItemStatus((int)m_tag, item_id));
				// チュートリアルでは決まった強化元だけ選べる
				if (m_tutorial != 0 && m_cardType == 0 && id != TutorialStrengthenListMS.m_base_card_id)
				{
					thumb.setDim(true);
					thumb.m_button.m_active = false;
				}
			}
		}
		// Rounds up to whole rows of six: 13 items give (13 + 5) / 6 = 3 rows, for 3 * 110 + 10 =
		// 340, raised to the 350 minimum; 20 items give 4 rows and 450.
		int rows = (m_ids.Count + 5) / 6;
		m_frame.setWindowSize(700, 350, 700, Mathf.Max(350, rows * 110 + 10));
	}

	/// <summary>
	/// 強化元では素材に選んだもの、素材では強化元・ロック中のもの、どちらも交換などに出しているものは選べない.
	/// 素材で編成中のものは暗くして、押しても選ばない
	/// </summary>
	private void addThumbnail(ThumbnailObject thumb, string item_id, bool lockFlag, bool status)
	{
		thumb.setImageSize(100, 100);
		// The position comes from the count before this item is added; for example, item 7 goes to
		// column 1, row 1, at (120, 120).
		thumb.m_pos = new Vector2(10 + 110 * (m_ids.Count % 6), 10 + 110 * (m_ids.Count / 6));
		thumb.m_button.m_touchSe = 1;
		if (lockFlag)
		{
			thumb.addMyFavoritesIcon();
		}
		if (status)
		{
			// Uses kind 3 for option parts, the same kind createList checked.
			thumb.addStatusIcon(GameParameter.getItemStatus(m_op ? 3 : (int)m_tag, item_id));
		}
		bool block = status;
		if (m_cardType == 0)
		{
			block = block || m_selectCardList.Contains(item_id);
		}
		else
		{
			thumb.addSell();
			// The selected mark starts from the slot list, so rebuilding keeps earlier choices
			// visible.
			thumb.setSell(m_selectCardList.Contains(item_id));
			block = block || lockFlag || item_id == StrengthenList.m_mainCardId;
			if (GlobalDatas.m_userdata.forceCheck(item_id, -1))
			{
				// Only dimmed, not disabled: the tap still arrives, and selectMaterial refuses it.
				thumb.setDim(true);
			}
		}
		if (block)
		{
			thumb.setDim(true);
			// A blocked thumbnail is dimmed and its button is turned off, so listMain never sees a
			// tap on it.
			thumb.m_button.m_active = false;
		}
		m_ids.Add(item_id);
		m_thumbnailObj.Add(thumb);
	}

	public void main(ValteRioInput input)
	{
		if (m_change_list_flag)
		{
			m_change_list_flag = false;
			m_op = !m_op;
			// Rebuilding with the flag flipped swaps to the other list, and the slot list carries
			// over.
			createList();
		}
		if (m_detaileObj3 != null)
		{
			m_detaileObj3.exec(input);
			// Checked for null again because the view's callbacks can clear m_detaileObj3 during
			// exec.
			if (m_detaileObj3 != null && m_detaileObj3.endCheck())
			{
				m_detaileObj3 = null;
			}
			return;
		}
		updatePos();
		if (m_cardType == 1 && m_runbutton.isTouchUp(input))
		{
			if (m_callback2 != null)
			{
				// Hands over a copy that still contains the "-1" slots, so the receiver keeps the
				// slot count.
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
		// The frame and the decide button follow m_pos plus the animation offset; draw calls this
		// too, so they stay placed even on frames when main returns early.
		m_frame.m_pos = new ValteRio.Math.Vector3(x + 10, m_pos.y + 70, 0);
		m_runbutton.Pos.Set(x + 590, m_pos.y + 430, 0);
	}

	private int listMain(ValteRioInput input)
	{
		for (int i = 0; i < m_thumbnailObj.Count; i++)
		{
			// Only the first thumbnail released this frame is handled.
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
		// Any tag other than MS or CHARA opens as a ship.
		DetaileObject3.DATATYPE type = m_tag == StrengthenList.TAG.MS ? DetaileObject3.DATATYPE.MECHA : m_tag == StrengthenList.TAG.CHARA ? DetaileObject3.DATATYPE.CHARA : DetaileObject3.DATATYPE.SHIP;
		m_detaileObj3 = DetaileObject3.createObject(new Vector3(0, 0, -5), DetaileObject3.START.SLIDE_RIGHT, type, item_id,
			m_selectable ? DetaileObject3.UP_BUTTON.DECIDE : DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END,
			delegate()
			{
				if (m_callback != null)
				{
					m_callback(item_id);
				}
				m_detaileObj3 = null;
				m_isEnd = true;
			},
			null,
			delegate() { m_detaileObj3.exitForcing(); });
	}

	/// <summary>
	/// 選んでいれば外す(後ろに"-1"を足す). 選んでいなければ空きに入れる. 編成中のものと、空きが無い時は何もしない
	/// </summary>
	private void selectMaterial(int index)
	{
		string item_id = m_ids[index];
		if (GlobalDatas.m_userdata.forceCheck(item_id, -1))
		{
			return;
		}
		// For example, removing A from [A, B, -1] and adding "-1" gives [B, -1, -1], so the count
		// stays 3 and the filled entries move to the front.
		if (m_selectCardList.Remove(item_id))
		{
			m_selectCardList.Add("-1");
			m_thumbnailObj[index].setSell(false);
			return;
		}
		int empty = m_selectCardList.IndexOf("-1");
		// With no free slot the tap does nothing, so the list never grows beyond the caller's slot
		// count.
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
			// Only thumbnails whose 110-high cell is in the frame's visible range are drawn.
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
			// Counts only the filled slots against the total, for example "2／5".
			int num = m_selectCardList.FindAll(id => id != "-1").Count;
			ValteRio2DManager.drawText(num + "／" + m_selectCardList.Count, m_pos.x + m_anim_offset.x + 560, m_pos.y + 440, 0, Color.white, 14, 14, TextAnchor.MiddleRight);
			m_runbutton.draw();
		}
		// Flushes the list before the detail view is drawn over it.
		ValteRio2DManager.sendBuffer();
		if (m_detaileObj3 != null)
		{
			m_detaileObj3.draw(0);
		}
	}
}
