/*
 * Plays a hit animation at a point and applies damage through the DamageObject when the animation
 * raises user-data events, or once when it ends if no event landed. createObject hooks
 * animCallback into the sprite's callback. update drives the sprite each frame; on the last frame
 * it fires the fallback hit and then sets m_end, after which update and draw do nothing.
 */
using ValteRio.Math;

/// <summary>
/// ヒット演出：位置にヒットアニメを出し、"damage"/"attack" のイベントでダメージを与える。
/// イベントの無いアニメは終わった時に一度与える。ダメージの無い演出（宝箱など）にも使う
/// </summary>
public class EffectObject : BattleObject
{
	SpriteAnimeObject m_anim;
	BattleAnimetionData m_data;
	BattleUnit m_target;
	DamageObject m_damage;
	int m_hitCount = 0;
	bool m_end = false;

	public static EffectObject createObject(BattleAnimetionData data, Vector2 pos, BattleUnit target, DamageObject damage)
	{
		EffectObject obj = new EffectObject();
		obj.m_data = data;
		obj.m_target = target;
		obj.m_damage = damage;
		// Without a hit animation m_anim stays null, so the first update ends the effect at once
		// and delivers its single hit.
		if (data.m_hitAnim != null && data.m_hitAnim.m_player != null)
		{
			obj.m_anim = new SpriteAnimeObject();
			obj.m_anim.copy(data.m_hitAnim);
			obj.m_anim.ChangeSeq(0);
			obj.m_anim.m_pos.Set(pos.x, pos.y, -5f);
			obj.m_anim.setUserDataCallback(new SpriteAnimePlayer.userFuncCallback(obj.animCallback));
		}
		return obj;
	}

	/// <summary>
	/// No callback is registered and m_damage stays null, so the end-of-animation hit in update
	/// returns without effect.
	/// </summary>
	public static EffectObject createObject(string path, Vector2 pos)
	{
		EffectObject obj = new EffectObject();
		obj.m_anim = new SpriteAnimeObject();
		obj.m_anim.LoadFromFile(path);
		obj.m_anim.ChangeSeq(0);
		obj.m_anim.m_pos.Set(pos.x, pos.y, -5f);
		return obj;
	}

	/// <summary>一つ目のイベントで当てる。連続ヒットのダメージは以降のイベントでも当てる</summary>
	void animCallback(string str)
	{
		if (m_damage == null)
		{
			return;
		}
		// A custom hit callback receives every event string without the damage/attack filter, and
		// each one counts toward m_hitCount.
		if (m_damage.temp_hitcallBack != null)
		{
			m_hitCount++;
			m_damage.temp_hitcallBack(str);
			return;
		}
		if (!str.Contains("damage") && !str.Contains("attack"))
		{
			return;
		}
		if (m_hitCount > 0)
		{
			if (!m_damage.m_mulitHit)
			{
				return;
			}
			m_damage.m_end = false;
		}
		m_damage.attackHitAction(m_target, m_hitCount);
		// Knockback happens only on the first hit, and only if that hit left the target alive; it
		// pushes along the unit vector from attacker to target.
		if (m_hitCount == 0 && m_data.param.nock_back > 0 && m_target.isAlive())
		{
			m_target.addMoveHitPower(m_data.param.nock_back, Vector2.normal(m_target.m_pos - m_damage.m_attack.m_pos));
		}
		m_hitCount++;
	}

	public void update()
	{
		if (m_end)
		{
			return;
		}
		if (m_anim != null)
		{
			m_anim.Update();
			if (!m_anim.isEnd())
			{
				return;
			}
		}
		if (m_hitCount == 0)
		{
			animCallback("damage");
		}
		m_end = true;
	}

	public void draw()
	{
		if (m_anim != null && !m_end)
		{
			m_anim.Draw();
		}
	}

	public bool isEnd()
	{
		return m_end;
	}

	public BattleUnit getUnit()
	{
		return null;
	}

	public void setLink(BattleObject obj)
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
