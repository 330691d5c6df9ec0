/*
 * Builds the character-card list for a CardList2 panel. collect gathers the owned characters that
 * pass isListed, sorts them and stores their save item IDs in m_ids. createThumbnail then builds
 * each cell with level, in-use, leader and lock icons. In the force call type, a cell is dimmed
 * and its button turned off when isSameChara finds another card in a different slot of the force
 * whose ID matches after division by 100. An open detail view lives in m_detaileObj, which
 * isDetaile, execDetaile and drawDetaile rely on until it ends or a decision clears it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 所持角色の一覧パネル。編成（calltype 0）では、同じ角色（IDの下2桁を除いて同じ）が部隊の別の枠にいれば選べない。
/// 同じカードなら、そちらから外して移す。sub_seat_attach はサブシートの枠を選んでいる時に0以外
/// </summary>
public class CharaList2 : CardList2
{
	public DetaileObject3 m_detaileObj = null;

	/// <summary>
	/// Assigned in create before setup runs, so anything setup reaches already sees it. Nonzero
	/// asks createCharaThumbnailPath for the sub-seat image variant.
	/// </summary>
	private byte m_sub_seat_attach = 0;

	public static CharaList2 create(MenuScene manager, int calltype, List<string> list, int force_offset, int force_index, byte sub_seat_attach)
	{
		CharaList2 obj = new CharaList2();
		obj.m_sub_seat_attach = sub_seat_attach;
		obj.setup(manager, calltype, list, force_offset, force_index);
		return obj;
	}

	protected override string getForceId(ForceInfo info)
	{
		return info.CharNumber;
	}

	protected override int getStorage()
	{
		return GlobalDatas.m_userdata.m_char_storage;
	}

	protected override void collect()
	{
		List<CharaObject> list = new List<CharaObject>();
		for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
		{
			if (GlobalDatas.m_userdata.m_chars[i].id != 0 && isListed(GlobalDatas.m_userdata.m_chars[i].item_id))
			{
				list.Add(CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id));
			}
		}
		// Even s_sortNo sorts DOWN and odd sorts UP, and s_sortNo / 2 picks the key. For example,
		// 5 gives 5 / 2 = 2 (defense) and 5 % 2 = 1 (UP). Values of 12 or more match no case, so
		// no key sort runs.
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
		// These three sorts run after the user-chosen key, in this fixed order and always
		// ascending. SortLeader is applied last.
		SortObject.SortForce(list, (byte)SortObject.SORT.UP);
		SortObject.SortIchioshi(list, (byte)SortObject.SORT.UP);
		SortObject.SortLeader(list, (byte)SortObject.SORT.UP);
		foreach (CharaObject obj in list)
		{
			m_ids.Add(obj.getSeverItemID());
		}
	}

	/// <summary>
	/// 同じ角色の別のカードが、部隊のこの枠以外にいるか
	/// </summary>
	public bool isSameChara(string id, int cardId)
	{
		// A negative offset means there is no force to compare against, so nothing is blocked.
		if (m_force_offset < 0)
		{
			return false;
		}
		ForceInfo[] force = GlobalDatas.m_userdata.m_force[m_force_offset];
		for (int j = 0; j < force.Length; j++)
		{
			// Skips the slot being edited, empty slots ("0") and the same card itself, so moving a
			// card that is already in the force is never blocked here.
			if (j == m_force_index || force[j].CharNumber == "0" || force[j].CharNumber == id)
			{
				continue;
			}
			CharData data = GlobalDatas.m_userdata.searchItemIDCharaSaveData(force[j].CharNumber);
			// Characters match on ID / 100. For example, 40012301 and 40012345 both give 400123,
			// so they count as the same character.
			if (data != null && data.id / 100 == cardId / 100)
			{
				return true;
			}
		}
		return false;
	}

	protected override ThumbnailObject createThumbnail(string id)
	{
		CharaObject obj = CharaObject.createObject(id);
		ThumbnailObject thumb = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(obj.getID(), false, m_sub_seat_attach != 0), false, 0);
		thumb.setImageSize(100, 100);
		thumb.addLvIcon(obj.getLevel());
		if (GlobalDatas.m_userdata.forceCheck(id, -1))
		{
			thumb.addUseIcon();
		}
		if (GlobalDatas.m_userdata.forceLeaderCheck(id, 1, -1))
		{
			thumb.addLeaderIcon();
		}
		if (obj.isLock())
		{
			thumb.addMyFavoritesIcon();
		}
		setSelectable(thumb, id, obj.isLock(), 1);
		// Only the force call type blocks duplicates. The cell stays visible but dimmed, and its
		// button no longer reacts.
		if (m_calltype == (int)CALLTYPE.FORCE && isSameChara(id, obj.getID()))
		{
			thumb.setDim(true);
			thumb.m_button.m_active = false;
		}
		return thumb;
	}

	protected override void openDetaile(string id)
	{
		m_detaileObj = DetaileObject3.createObject(new Vector3(0, 0, -5), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.CHARA, id,
			isDecide() ? DetaileObject3.UP_BUTTON.DECIDE : DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END,
			delegate()
			{
				// When the chosen card already sits in this force, it is taken out first so that
				// decide can place it in the current slot, as the class summary describes.
				if (m_calltype == (int)CALLTYPE.FORCE && GlobalDatas.m_userdata.forceCheck(id, m_force_offset))
				{
					GlobalDatas.m_userdata.forceRemove(id, m_force_offset);
				}
				// Cleared before decide, so isDetaile already reports false while decide runs.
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
		// Checked for null again because exec can run the decide callback, which sets m_detaileObj
		// to null.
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
