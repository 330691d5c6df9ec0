/*
 * A battle unit flagged as a raid boss: damage lowers HP without going below zero and is totalled
 * in m_damage, and its icon gets a boss marker.
 */
using ValteRio;
using ValteRio.Math;
using static BattleUnit;
using UnityEngine; 

class	RaidBossUnit : BattleUnit2
{
	public int		m_damage;

    public	RaidBossUnit( UnitManager manager, MachineParameter param, bool hit )
        : base( manager, param, hit )
    {
		// 必ず一つはセットされている前提
		if( m_blowObject == null ){ m_blowObject = BlowObject.createObject( param.m_ability1.getID() ); }
		// Each fallback tries the next ability, then the part, only while no blow object has been
		// created yet.
		if( m_blowObject == null ){ m_blowObject = BlowObject.createObject( param.m_ability2.getID() ); }
		if( m_blowObject == null ){ m_blowObject = BlowObject.createObject( param.m_ability3.getID() ); }
		if( m_blowObject == null ){ m_blowObject = BlowObject.createObject( param.m_part.getID() ); }
	}

	// 破壊させない
	public override void	unitDamage( int d )
	{
		// Only damage the HP could absorb is counted: with 30 HP, a hit of 50 adds 30 to m_damage
		// and leaves HP at 0; the upper bound on the new HP also stops a negative d from raising
		// it.
		int tmp	= Common.CLAMP( m_nowHP, 0, d );
		m_damage += tmp;
		m_nowHP	= Common.CLAMP( m_nowHP, 0, m_nowHP - d );
		return;
	}

	public override bool	isRaidBoss()
	{
		return	true;
	}

	public override void	drawIcon()
	{
        if( m_nowHP == 0 || m_state == BattleParameterUtil.UNIT_STATE_REPAIR )
        {
            return;
        }

        base.drawIcon();

        ValteRio2DManager.drawSprite( 
        		GameResourcesRoot.TEXTURE_PATH+"battle/boss.png",
        		-20,-20, 20, 20,
        		-1,
        		Matrix44.createTranslate( m_pos.x + 30 + 15, m_pos.y + 18, -1.2f ),
				1,1,1,1,
				0,0,1,1
				,false
				,false) ;
	}
}
