/*
 * Fills a CardList2 with the IDs of owned items, as strings, and supplies the item thumbnails and
 * the detail window. collect filters and sorts the items. openDetaile builds a DetaileObject4
 * whose decision callback calls decide with the item ID when isDecide allows it, and execDetaile
 * drops the window once it ends.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 所持道具の一覧パネル（個数が1以上のもの）。押すと詳細（DetaileObject4）を開き、決定でその道具IDを返す。
/// トレード（calltype 3）は交換できる道具だけ、超限界突破（calltype 5）は超限界突破の道具だけを並べる
/// </summary>
public class ItemList2 : CardList2
{
	/// <summary>
	/// 超限界突破で使える道具（ItemList.SuperLimitBreakItem_id と同じ）
	/// </summary>
	private static int[] SUPER_LIMIT_BREAK_ITEM = new int[] { 80001132, 80001133, 80001134, 80001135 };

	public DetaileObject4 m_detaileObj = null;

	public static ItemList2 create(MenuScene manager, int calltype)
	{
		ItemList2 obj = new ItemList2();
		obj.m_sortMenuOn = false;
		obj.setup(manager, calltype, null, -1, -1);
		return obj;
	}

	/// <summary>
	/// itemlist[index] を今選んでいる道具として印を付け、「外す」で0を返せるようにする
	/// </summary>
	public void setUpItemSetting(List<int> itemlist, int index)
	{
		// index must lie within itemlist; the ID is stored as a string to match the entries in
		// m_ids.
		m_currentId = itemlist[index].ToString();
		createList();
	}

	protected override string getForceId(ForceInfo info)
	{
		return "0";
	}

	protected override int getStorage()
	{
		return 0;
	}

	protected override void collect()
	{
		List<ItemData> list = new List<ItemData>();
		foreach (ItemData item in GlobalDatas.m_userdata.m_items)
		{
			// Items with a zero or negative count are left out, whatever the call type.
			if (item.m_num <= 0)
			{
				continue;
			}
			if (m_calltype == (int)CALLTYPE.TRADE_ITEM && DataBaseItem.searchIDInfo(item.id).trade_flag == 0)
			{
				continue;
			}
			// When the call type is SELECT, only the four listed item IDs pass.
			if (m_calltype == (int)CALLTYPE.SELECT && System.Array.IndexOf(SUPER_LIMIT_BREAK_ITEM, item.id) < 0)
			{
				continue;
			}
			list.Add(item);
		}
		SortObject.SortId(list, (byte)SortObject.SORT.DOWN);
		foreach (ItemData item in list)
		{
			m_ids.Add(item.id.ToString());
		}
	}

	protected override ThumbnailObject createThumbnail(string id)
	{
		ThumbnailObject thumb = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(int.Parse(id)), false, 0);
		thumb.setImageSize(100, 100);
		thumb.addNumIcon(GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(id)).m_num);
		return thumb;
	}

	protected override void openDetaile(string id)
	{
		m_detaileObj = DetaileObject4.createObject(new Vector3(0, 0, -5), DetaileObject4.START.SLIDE_RIGHT, DetaileObject4.DATATYPE.INDEX_ITEM, id,
			DetaileObject4.LEFT_BUTTON.END, DetaileObject4.CENTER_BUTTON.END, isDecide() ? DetaileObject4.RIGHT_BUTTON.DECISION : DetaileObject4.RIGHT_BUTTON.END,
			null, null,
			isDecide() ? (DetaileObject4.Callback)delegate()
			{
				m_detaileObj = null;
				decide(id);
			} : null);
	}

	protected override bool isDetaile()
	{
		return m_detaileObj != null;
	}

	protected override void execDetaile(ValteRioInput input)
	{
		m_detaileObj.exec(input);
		// The decision callback can set m_detaileObj to null during exec, so it is checked again
		// before endCheck.
		if (m_detaileObj != null && m_detaileObj.endCheck())
		{
			m_detaileObj = null;
		}
	}

	protected override void drawDetaile()
	{
		m_detaileObj.draw();
	}
}
