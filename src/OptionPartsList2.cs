/*
 * Fills a CardList2 with the player's owned option parts and supplies the base list's hooks: the
 * force-slot key, the storage size, thumbnails, and the detail view. Tapping a part opens a
 * DetaileObject4. While a decide choice is offered, its decision button calls decide with that
 * part's server item id. When this list was opened for a force slot, the part is first removed
 * from any other slot of the same force that holds it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 所持オプションパーツの一覧パネル。押すと詳細（DetaileObject4）を開き、決定でそのitem_idを返す。
/// 編成（calltype 0）で同じ部隊の別の枠に付いているパーツを選ぶと、そちらから外して移す
/// </summary>
public class OptionPartsList2 : CardList2
{
	public DetaileObject4 m_detaileObj = null;

	public static OptionPartsList2 create(MenuScene manager, int calltype, List<string> list, int force_offset, int force_index)
	{
		OptionPartsList2 obj = new OptionPartsList2();
		obj.m_sortMenuOn = false;
		obj.setup(manager, calltype, list, force_offset, force_index);
		return obj;
	}

	protected override string getForceId(ForceInfo info)
	{
		return info.OpNumber;
	}

	protected override int getStorage()
	{
		return GlobalDatas.m_userdata.m_op_storage;
	}

	protected override void collect()
	{
		List<OpObject> list = new List<OpObject>();
		for (int i = 0; i < GlobalDatas.m_userdata.m_ops.Count; i++)
		{
			// Entries with id 0 are skipped, and isListed filters by the item ids the list was
			// created with.
			if (GlobalDatas.m_userdata.m_ops[i].id != 0 && isListed(GlobalDatas.m_userdata.m_ops[i].item_id))
			{
				list.Add(OpObject.createObject(GlobalDatas.m_userdata.m_ops[i].item_id));
			}
		}
		// The force sort runs after the standard sort, so its order is applied last.
		SortObject.SortStandard(list, (byte)SortObject.SORT.UP);
		SortObject.SortForce(list, (byte)SortObject.SORT.UP);
		foreach (OpObject obj in list)
		{
			m_ids.Add(obj.getSeverItemID());
		}
	}

	protected override ThumbnailObject createThumbnail(string id)
	{
		OpObject obj = OpObject.createObject(id);
		ThumbnailObject thumb = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(obj.getID(), false), false, 0);
		thumb.setImageSize(100, 100);
		// An offset of -1 checks every force slot, and any use adds the in-use icon.
		if (GlobalDatas.m_userdata.forceCheck(id, -1))
		{
			thumb.addUseIcon();
		}
		setSelectable(thumb, id, false, 3);
		return thumb;
	}

	protected override void openDetaile(string id)
	{
		m_detaileObj = DetaileObject4.createObject(new Vector3(0, 0, -5), DetaileObject4.START.SLIDE_RIGHT, DetaileObject4.DATATYPE.INDEX_OP, id,
			DetaileObject4.LEFT_BUTTON.END, DetaileObject4.CENTER_BUTTON.END, isDecide() ? DetaileObject4.RIGHT_BUTTON.DECISION : DetaileObject4.RIGHT_BUTTON.END,
			null, null,
			isDecide() ? (DetaileObject4.Callback)delegate()
			{
				// Only in force mode: if the part already sits in this force at m_force_offset, it
				// is removed there first, so one part is not set in two slots.
				if (m_calltype == (int)CALLTYPE.FORCE && GlobalDatas.m_userdata.forceCheck(id, m_force_offset))
				{
					GlobalDatas.m_userdata.forceRemove(id, m_force_offset);
				}
				// Cleared before decide, so the base list sees the detail as closed during the
				// decision.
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
		// exec can run the decision callback, which sets m_detaileObj to null, so it is checked
		// again before endCheck.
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
