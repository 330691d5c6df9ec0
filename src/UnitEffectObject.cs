/*
 * Plays an effect animation on a battle unit after an optional delay counted in update calls. The
 * effect is kept at the unit's drawn position on each update, and nothing is drawn during the
 * delay.
 */
using UnityEngine;

public class UnitEffectObject : BattleObject
{
	BattleUnit m_target;
	SpriteAnimeObject m_anim ;
	
	int m_wait = 0;
	
	int count = 160;
	
	public UnitEffectObject(BattleUnit unit, SpriteAnimeObject anim, int wait = 0)
	{
		m_target = unit;
		m_wait = wait;
	
		m_anim = anim;
	}
	
	public void draw()
	{
		if(m_wait > 0)
		{
			return;
		}
		
		m_anim.Draw();
	}
	
	public void update()
	{
		if(m_wait > 0)
		{
			m_wait --;
			return;
		}
		
		m_anim.m_pos.x = m_target.draw_obj.m_pos.x;
		m_anim.m_pos.y = m_target.draw_obj.m_pos.y;
		// Slightly lower z than the unit's sprite, so the two are not at the same depth.
		m_anim.m_pos.z = m_target.draw_obj.m_pos.z - 0.1f;
		m_anim.Update();
	}
	
	public bool isEnd() {
		return m_anim.isEnd();
	}
	
	public BattleUnit getUnit()
	{
		return null;
	}
	
	public void setLink(BattleObject obj)
	{	
	}
	public void linkHitEffect()
	{		
	}
	public bool isFirst()
	{
		return false;
	}
	public bool update_wait()
	{
		return false;
	}
	
}
