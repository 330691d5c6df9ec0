/// <summary>
/// Rod attack that draws nothing and resolves only when fireAnimCallBack gets a string containing
/// "attack": a living target that is hit gets an effect object carrying the damage, otherwise the
/// miss action runs, and in both cases the object ends.
/// </summary>
internal class RodWeaponObject : AttackObjectBase
{
	private BattleUnit m_target;

	private DamageObject m_damageObject;

	public static RodWeaponObject createObject(ObjectManager manager, BattleUnit unit, BattleAnimetionData data, BattleUnit target, WeaponInterface.AddParam p)
	{
		return new RodWeaponObject
		{
			m_manager = manager,
			m_unit = unit,
			m_target = target,
			m_data = data,
			m_damageObject = new DamageObject(unit, target, data.m_damagePar, p)
		};
	}

	public void fireAnimCallBack(string str)
	{
		if (str.Contains("attack"))
		{
			if (m_target.m_nowHP > 0 && isHit(m_target, 1f, m_damageObject.m_addParam))
			{
				if (m_data != null)
				{
					m_manager.add(EffectObject.createObject(m_data, m_target.m_pos, m_target, m_damageObject));
				}
			}
			else
			{
				m_damageObject.attackMissAction(m_target);
			}
			m_end = true;
		}
	}
}
