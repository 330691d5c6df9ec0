/*
 * Fills force offset automatically. It empties the force and gathers every free unit, ship and
 * pilot id, then sorts each list best first for the chosen policy. It puts the top ship in slot 6
 * and fills the ship's deployment slots with the first units that pass the cost and newtype
 * checks, seating a pilot where one fits; finally it pilots the ship. Chosen ids are removed from
 * the lists, so no card is used twice in one build. createForce only appends to the lists, so init
 * must clear them before each build.
 */
using System.Collections.Generic;

/// <summary>
/// 自動編成。方針 type（0 推薦、1 攻擊、2 HP、3 等級、4 速度、5 防禦。AutoForceObject の番号）の高い順に、
/// 戦艦、隊員（出撃数まで）、パイロット、艦長を部隊 offset に入れる。他の部隊にいるカードと交換・フリマ中のカードは使わない。
/// 地形 location に適性の無い機体は後に回す。COST超過・覺醒不足になる組み合わせは ForceBrigade.ErrorChecker で見て入れない。
/// boss は並びに使わない
/// </summary>
public class ForceBulider
{
	private List<string> m_units = new List<string>();
	private List<string> m_ships = new List<string>();
	private List<string> m_charas = new List<string>();

	public ForceBulider()
	{
	}

	public void init()
	{
		m_units.Clear();
		m_ships.Clear();
		m_charas.Clear();
	}

	public void createForce(byte type, byte location, int[] boss, int offset)
	{
		GlobalDatas.m_userdata.forceAllRemove(offset);
		ForceInfo[] force = GlobalDatas.m_userdata.m_force[offset];

		foreach (UnitData data in GlobalDatas.m_userdata.m_units)
		{
			// The second argument to isFree selects the item kind that GameParameter.isItemStatus
			// checks: 0 for units, 2 for ships and 1 for pilots.
			if (isFree(data.item_id, 0)) m_units.Add(data.item_id);
		}
		foreach (ShipData data in GlobalDatas.m_userdata.m_ships)
		{
			if (isFree(data.item_id, 2)) m_ships.Add(data.item_id);
		}
		foreach (CharData data in GlobalDatas.m_userdata.m_chars)
		{
			if (isFree(data.item_id, 1)) m_charas.Add(data.item_id);
		}
		m_units.Sort((x, y) => compare(MSObject.createObject(x), MSObject.createObject(y), type, location));
		m_ships.Sort((x, y) => compare(WSObject.createObject(x), WSObject.createObject(y), type, location));
		m_charas.Sort((x, y) => getScore(CharaObject.createObject(y), type).CompareTo(getScore(CharaObject.createObject(x), type)));

		if (m_ships.Count == 0)
		{
			return;
		}
		force[6].UnitNumber = m_ships[0];
		// Deployment is read after the ship is placed, because the ship decides how many unit
		// slots are filled.
		int deployment = MachineParameter.createObject(6, offset).getDeployment();

		for (int i = 0; i < deployment; i++)
		{
			for (int u = 0; u < m_units.Count; u++)
			{
				// Each remaining unit is tried in order. setPilot runs first, so a pilot is seated
				// whenever one fits, and the newtype check on the bare unit is reached only when
				// none does. A unit that fails is taken back out, and a slot that no unit fits
				// stays "0".
				force[i].UnitNumber = m_units[u];
				// パイロットが入るか、パイロット無しでも覺醒が足りる（覺醒の要らない機体）なら決まり
				if (!ForceBrigade.ErrorChecker.isCostError(offset) && (setPilot(offset, i) || !ForceBrigade.ErrorChecker.isNewtypeError(offset)))
				{
					m_units.RemoveAt(u);
					break;
				}
				force[i].UnitNumber = "0";
			}
		}
		setPilot(offset, 6);
	}

	/// <summary>
	/// 枠 index に、COST超過・覺醒不足にならず、同じ角色が部隊にいない一番上のパイロットを入れる
	/// </summary>
	private bool setPilot(int offset, int index)
	{
		ForceInfo[] force = GlobalDatas.m_userdata.m_force[offset];
		for (int c = 0; c < m_charas.Count; c++)
		{
			// A pilot is skipped when its character, looked up by save-data id, is already in the
			// force, so two cards of the same character are never seated together.
			if (GlobalDatas.m_userdata.forceCheck_chara(GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_charas[c]).id, offset))
			{
				continue;
			}
			force[index].CharNumber = m_charas[c];
			if (!ForceBrigade.ErrorChecker.isCostError(offset) && !ForceBrigade.ErrorChecker.isNewtypeError(offset))
			{
				m_charas.RemoveAt(c);
				return true;
			}
		}
		// On failure the slot is cleared so the last pilot tried does not stay seated.
		force[index].CharNumber = "0";
		return false;
	}

	/// <summary>
	/// 他の部隊にいない、交換・フリマ中でないカード
	/// </summary>
	private static bool isFree(string id, int statusType)
	{
		return !GlobalDatas.m_userdata.forceCheck(id, -1) && !GameParameter.isItemStatus(statusType, id);
	}

	/// <summary>
	/// 地形に適性のある方が先、次に方針の値の高い方が先
	/// </summary>
	private static int compare(UnitObject x, UnitObject y, byte type, byte location)
	{
		bool okX = BattleMath.isRightness(x.getRightness(), location) != 0;
		bool okY = BattleMath.isRightness(y.getRightness(), location) != 0;
		if (okX != okY)
		{
			return okX ? -1 : 1;
		}
		// y is compared with x to sort in descending order: with policy 2, HP 500 sorts before HP
		// 300.
		return getScore(y, type).CompareTo(getScore(x, type));
	}

	private static int getScore(UnitObject obj, byte type)
	{
		switch (type)
		{
			case 1: return obj.getWeaponPower();
			case 2: return obj.getHp();
			case 3: return obj.getLevel();
			case 4: return obj.getSpeedCategory();
			case 5: return obj.getDefence();
		}
		// Policy 0, and any value outside 1 to 5, scores weapon power plus defence plus getAbs.
		return obj.getWeaponPower() + obj.getDefence() + obj.getAbs();
	}

	private static int getScore(CharaObject obj, byte type)
	{
		switch (type)
		{
			case 3: return obj.getLevel();
			case 4: return obj.getAbs();
			case 5: return obj.getDefence();
		}
		// Policies 1 and 2, and any value other than 3 to 5, fall through to the sum of close,
		// middle and far power.
		return obj.getPower_Close() + obj.getPower_Middle() + obj.getPower_Far();
	}
}
