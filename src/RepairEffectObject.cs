/// <summary>
/// Repair animation that follows a target unit: update moves it to the unit's position at depth -1
/// and advances it, and draw shows it only while the unit is alive and not in repair state. It ends
/// when the animation ends, never waits, and is never drawn in the first pass.
/// </summary>
internal class RepairEffectObject : BattleObject
{
	public BattleUnit m_target;

	protected SpriteAnimeObject m_anim = new SpriteAnimeObject();

	public bool isFirst()
	{
		return false;
	}

	public static RepairEffectObject createObject(BattleUnit target)
	{
		RepairEffectObject repairEffectObject = new RepairEffectObject();
		repairEffectObject.m_anim = new SpriteAnimeObject();
		repairEffectObject.m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3021_a.bytes");
		repairEffectObject.m_anim.ChangeSeq(0);
		repairEffectObject.m_anim.m_scale.Set(1f, 1f, 1f);
		repairEffectObject.m_target = target;
		return repairEffectObject;
	}

	public void draw()
	{
		if (m_target.m_state != BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR && m_target.m_nowHP > 0)
		{
			m_anim.Draw();
		}
	}

	public void update()
	{
		if (m_target != null)
		{
			m_anim.m_pos.Set(m_target.m_pos.x, m_target.m_pos.y, -1f);
		}
		m_anim.Update();
	}

	public bool isEnd()
	{
		return m_anim.isEnd();
	}

	public BattleUnit getUnit()
	{
		return null;
	}

	public virtual void setLink(BattleObject obj)
	{
	}

	public virtual void linkHitEffect()
	{
	}

	public bool update_wait()
	{
		return false;
	}
}
