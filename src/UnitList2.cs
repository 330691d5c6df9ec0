/*
 * Fills the base CardList2 with owned units and supplies its thumbnails and detail panel. collect
 * builds m_ids in display order, createThumbnail draws each card with level and state icons, and
 * openDetaile opens a DetaileObject3 whose decide delegate passes the item ID to decide. While
 * m_detaileObj is set, isDetaile reports true and execDetaile and drawDetaile forward to it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 所持ＭＳの一覧パネル。押すと詳細（DetaileObject3）を開き、決定でそのitem_idを返す。
/// 編成（calltype 0）で同じ部隊の別の枠にいるＭＳを選ぶと、そちらから外して移す
/// </summary>
public class UnitList2 : CardList2
{
	public DetaileObject3 m_detaileObj = null;

	public static UnitList2 create(MenuScene manager, int calltype, List<string> list, int force_offset, int force_index)
	{
		UnitList2 obj = new UnitList2();
		obj.setup(manager, calltype, list, force_offset, force_index);
		return obj;
	}

	protected override string getForceId(ForceInfo info)
	{
		// Forces name their unit slot by UnitNumber.
		return info.UnitNumber;
	}

	protected override int getStorage()
	{
		return GlobalDatas.m_userdata.m_unit_storage;
	}

	protected override void collect()
	{
		List<MSObject> list = new List<MSObject>();
		for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
		{
			// Units with id 0, or that fail isListed, are left out.
			if (GlobalDatas.m_userdata.m_units[i].id != 0 && isListed(GlobalDatas.m_userdata.m_units[i].item_id))
			{
				list.Add(MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id));
			}
		}
		// Even s_sortNo sorts down and odd sorts up, while s_sortNo / 2 picks the key: 3 gives UP
		// by attack, and 12 or more applies no key sort.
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
		// These three sorts run after the chosen key, in this order.
		SortObject.SortForce(list, (byte)SortObject.SORT.UP);
		SortObject.SortIchioshi(list, (byte)SortObject.SORT.UP);
		SortObject.SortLeader(list, (byte)SortObject.SORT.UP);
		foreach (MSObject obj in list)
		{
			// m_ids receives server item IDs in the final list order.
			m_ids.Add(obj.getSeverItemID());
		}
	}

	protected override ThumbnailObject createThumbnail(string id)
	{
		MSObject obj = MSObject.createObject(id);
		ThumbnailObject thumb = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(obj.getID(), false), false, 0);
		thumb.setImageSize(100, 100);
		thumb.addLvIcon(obj.getLevel());
		if (GlobalDatas.m_userdata.forceCheck(id, -1))
		{
			thumb.addUseIcon();
			if (GlobalDatas.m_userdata.forceSearchMachine(id, -1).isOp())
			{
				thumb.addOpIcon();
			}
		}
		if (GlobalDatas.m_userdata.forceLeaderCheck(id, 0, -1))
		{
			thumb.addLeaderIcon();
		}
		if (obj.isLock())
		{
			thumb.addMyFavoritesIcon();
		}
		// The lock state goes to setSelectable along with the thumbnail.
		setSelectable(thumb, id, obj.isLock(), 0);
		return thumb;
	}

	protected override void openDetaile(string id)
	{
		m_detaileObj = DetaileObject3.createObject(new Vector3(0, 0, -5), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MECHA, id,
			isDecide() ? DetaileObject3.UP_BUTTON.DECIDE : DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END,
			delegate()
			{
				// In force mode, a unit already at m_force_offset is removed from it before
				// decide.
				if (m_calltype == (int)CALLTYPE.FORCE && GlobalDatas.m_userdata.forceCheck(id, m_force_offset))
				{
					GlobalDatas.m_userdata.forceRemove(id, m_force_offset);
				}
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
		// The decide delegate can clear m_detaileObj during exec, so it is checked for null again.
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
