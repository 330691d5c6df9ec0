/*
 * Builds the owned-ship panel on top of CardList2. collect gathers the item ids of listed ships,
 * sorts them and appends them to m_ids. createThumbnail draws each cell with level, in-use and
 * favorite icons. openDetaile opens a DetaileObject3 whose decide button hands the id to decide.
 * execDetaile and drawDetaile dereference m_detaileObj, so they hold only while isDetaile is true.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 所持戦艦の一覧パネル（横長のサムネイルを3列）。押すと詳細を開き、決定でそのitem_idを返す
/// </summary>
public class WarShipList2 : CardList2
{
	/// <summary>
	/// Open detail panel, or null. It is cleared when the panel ends or its decide callback runs,
	/// and isDetaile reads only this field.
	/// </summary>
	public DetaileObject3 m_detaileObj = null;

	public static WarShipList2 create(MenuScene manager, int calltype, List<string> list, int force_offset, int force_index)
	{
		WarShipList2 obj = new WarShipList2();
		// Three columns of 225x110 cells, set before setup so they are already in place when it
		// runs.
		obj.m_columns = 3;
		obj.m_cell = new Vector2(225, 110);
		obj.setup(manager, calltype, list, force_offset, force_index);
		return obj;
	}

	protected override string getForceId(ForceInfo info)
	{
		return info.UnitNumber;
	}

	protected override int getStorage()
	{
		return GlobalDatas.m_userdata.m_ship_storage;
	}

	protected override void collect()
	{
		List<WSObject> list = new List<WSObject>();
		for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
		{
			// Slots with id 0 are skipped, as are ships that isListed rejects.
			if (GlobalDatas.m_userdata.m_ships[i].id != 0 && isListed(GlobalDatas.m_userdata.m_ships[i].item_id))
			{
				list.Add(WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id));
			}
		}
		// s_sortNo packs key and direction: even values sort down, odd values sort up, and
		// s_sortNo / 2 picks the key. For example, 5 gives key 2 (defense) sorted up. Any key past
		// 5 skips the key sort.
		byte ud = (byte)(s_sortNo % 2 == 0 ? SortObject.SORT.DOWN : SortObject.SORT.UP);
		switch (s_sortNo / 2)
		{
			case 0: SortObject.SortLv(list, ud); break;
			case 1: SortObject.SortAttack(list, ud); break;
			case 2: SortObject.SortDefense(list, ud); break;
			case 3: SortObject.SortAbs(list, ud); break;
			case 4: SortObject.SortRarity(list, ud); break;
			case 5: SortObject.SortCost(list, ud); break;
		}
		// These run after the chosen key sort, with SortIchioshi applied last.
		SortObject.SortForce(list, (byte)SortObject.SORT.UP);
		SortObject.SortIchioshi(list, (byte)SortObject.SORT.UP);
		foreach (WSObject obj in list)
		{
			// Ids are appended in the final sorted order; m_ids is not cleared here.
			m_ids.Add(obj.getSeverItemID());
		}
	}

	protected override ThumbnailObject createThumbnail(string id)
	{
		WSObject obj = WSObject.createObject(id);
		ThumbnailObject thumb = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(obj.getID(), false), true, 0);
		thumb.setImageSize(200, 100);
		thumb.addLvIcon(obj.getLevel());
		// A true forceCheck(id, -1) adds the in-use icon.
		if (GlobalDatas.m_userdata.forceCheck(id, -1))
		{
			thumb.addUseIcon();
		}
		if (obj.isLock())
		{
			thumb.addMyFavoritesIcon();
		}
		setSelectable(thumb, id, obj.isLock(), 2);
		return thumb;
	}

	protected override void openDetaile(string id)
	{
		// The up button is DECIDE only when isDecide is true. Its callback nulls m_detaileObj
		// before decide(id), so the panel already counts as closed when decide runs.
		m_detaileObj = DetaileObject3.createObject(new Vector3(0, 0, -5), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.SHIP, id,
			isDecide() ? DetaileObject3.UP_BUTTON.DECIDE : DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END,
			delegate()
			{
				m_detaileObj = null;
				decide(id);
			},
			null, null);
	}

	protected override bool isDetaile()
	{
		return m_detaileObj != null;
	}

	protected override void execDetaile(ValteRioInput input)
	{
		m_detaileObj.exec(input);
		// Rechecked for null because exec may run the decide callback, which clears m_detaileObj.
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
