/*
 * Creates one RaidBossCloseObject per attack count, links them and adds them to the manager.
 * attackAdd returns 3 when at least one object was created and 0 otherwise.
 */
using System.Collections.Generic;

/// <summary>討伐ボス近接（種別90）：本体の攻撃シーケンスで前方の敵をまとめてなぎ払う</summary>
public class RaidBossClose : WeaponInterface
{
	public static RaidBossClose createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		RaidBossClose obj = new RaidBossClose();
		obj.init(unit, data, p);
		return obj;
	}

	public override int attackAdd(ObjectManager manager, BattleUnit target)
	{
		List<BattleObject> list = new List<BattleObject>();
		for (int i = 0; i < m_data.attackNum(); i++)
		{
			list.Add(RaidBossCloseObject.createObject(m_unit, m_data, target, m_addParam));
		}
		linkObjects(ref list);
		addObjects(manager, ref list);
		return list.Count > 0 ? 3 : 0;
	}
}
