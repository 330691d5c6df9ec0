/*
 * Base for battle weapons. init binds the unit, animation data and AddParam. attack advances the
 * animation by the unit's attack speed and, when attack positions are due, calls the subclass's
 * attackAdd, playing the fire sound when it reports lock bits. Subclasses use getFireInfo,
 * linkObjects, addObjects and fireLockMask to build, link and register shots and compute the
 * returned bits. nextWeapon and nextReset let a holder detect a finished loop and rewind the
 * timing.
 */
using System.Collections.Generic;
using ValteRio.Math;

/// <summary>武器の基底：攻撃アニメの時間を進め、攻撃位置が来たら attackAdd で攻撃オブジェクトを出す</summary>
public abstract class WeaponInterface
{
	/// <summary>武器に足す設定（射程種別・属性・最低距離）。0は本体の武器の値を使う</summary>
	public class AddParam
	{
		public short lenType = 0;
		public byte element = 0;
		public float minLen = 0;
	}

	public BattleAnimetionData m_data;
	public BattleUnit m_unit;
	public AddParam m_addParam;
	public int m_ferstAnimeNumber = 0;	// 攻撃開始時のエフェクト番号（0は無し）

	/// <summary>初期化。開始エフェクトは機体とキャラから FerstAttackAnimeDB で引く</summary>
	public void init(BattleUnit unit, BattleAnimetionData data, AddParam p)
	{
		initNoFerstAnime(unit, data, p);
		// Runs after initNoFerstAnime, which zeroes the number, so this lookup gives the final
		// value.
		m_ferstAnimeNumber = FerstAttackAnimeDB.getAnimeID(unit.m_machine.m_unit.getID(), unit.m_machine.m_chara.getID());
	}

	public void initNoFerstAnime(BattleUnit unit, BattleAnimetionData data, AddParam p)
	{
		m_unit = unit;
		m_data = data;
		// A null p becomes a default AddParam, so m_addParam is not null after either init.
		m_addParam = p == null ? new AddParam() : p;
		m_ferstAnimeNumber = 0;
	}

	public BattleAnimetionData getParam()
	{
		return m_data;
	}

	/// <summary>
	/// 攻撃速度ぶん時間を進め、攻撃位置を過ぎたら攻撃する。
	/// 戻り値 bit1:移動ロック bit2:向きロック（0は攻撃なし）
	/// </summary>
	public int attack(ObjectManager manager)
	{
		m_data.update(m_unit.getAttackSpeed());
		// With no attack positions due in this step, nothing is spawned and no sound plays.
		if (m_data.attackNum() == 0)
		{
			return 0;
		}
		int re = attackAdd(manager, m_unit.getTarget());
		// The sound needs both nonzero lock bits and a positive fire_se; a subclass returning 0
		// stays silent even if it spawned objects.
		if (re != 0 && m_data.param.fire_se > 0)
		{
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(m_data.param.fire_se), 0);
		}
		return re;
	}

	public virtual int attackAdd(ObjectManager manager, BattleUnit target)
	{
		return 0;
	}

	/// <summary>射程外の間は攻撃せず、始まった攻撃ループの時間だけ進める</summary>
	public virtual void update()
	{
		// A time of 0 means no loop in progress, so an idle weapon stays idle.
		if (m_data.getNowTime() > 0)
		{
			m_data.update(m_unit.getAttackSpeed());
		}
	}

	public virtual float range()
	{
		return m_data.param.range;
	}

	/// <summary>攻撃ループが一周したか（武器の持ち替えの合図）</summary>
	public bool nextWeapon()
	{
		return m_data.m_oneLoopEnd;
	}

	public void nextReset(bool time)
	{
		m_data.reset(time);
	}

	/// <summary>同時に出たオブジェクト同士をつなぐ（一つが当たると他も終わる）</summary>
	public void linkObjects(ref List<BattleObject> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			for (int j = 0; j < list.Count; j++)
			{
				if (i != j)
				{
					// Every object links to every other one: n objects make n*(n-1) links, for
					// example 3 make 6.
					list[i].setLink(list[j]);
				}
			}
		}
	}

	public void addObjects(ObjectManager manager, ref List<BattleObject> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			manager.add(list[i]);
		}
	}

	/// <summary>ユニットの縁から縁までの距離</summary>
	public float unitToUnitLength(BattleUnit u1, BattleUnit u2)
	{
		// Subtracts both sizes from the center distance and clamps at 0. Centers 100 apart with
		// sizes 30 and 20 give 50; overlapping units give 0.
		return Common.MAX(0, Vector2.lenght(u1.m_pos - u2.m_pos) - (u1.getSize() + u2.getSize()));
	}

	/// <summary>発射アニメがあればそれが終わるまで移動・向きを固定する（3）。無ければ固定しない（0）</summary>
	protected int fireLockMask(int num)
	{
		return (num > 0 && m_data.m_fireAnim != null && m_data.m_fireAnim.m_player != null) ? 3 : 0;
	}

	/// <summary>攻撃位置（1始まり）の発射点</summary>
	protected SpriteAnimetion.OSpriteInfo getFireInfo(int i)
	{
		// Attack positions are 1-based, so position 1 maps to bullet point 0.
		return m_unit.getbulletPos((short)(m_data.getAttackPos()[i] - 1));
	}
}
