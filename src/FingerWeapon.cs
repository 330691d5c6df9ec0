/*
 * Makes finger attack objects. attackAdd creates one FingerWeaponObject per attack count, may load
 * a start animation for it, and gives it a setup callback that queues the fire animation later.
 * The objects are then linked and registered, and it returns 3 if any were made.
 */
using System.Collections.Generic;

class FingerWeapon : WeaponInterface
{
	public FingerWeapon()
    {
    }

    public static FingerWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
    {
        FingerWeapon fingerWeapon = new FingerWeapon();
        fingerWeapon.init(unit, data, p);
        return fingerWeapon;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        List<BattleObject> list = new List<BattleObject>();
        for (int i = 0; i < this.m_data.attackNum(); i++)
        {
            AttackObjectBase obj = null;
            obj = FingerWeaponObject.createObject(this.m_unit, this.m_data, temp, this.m_addParam);
            if (this.m_ferstAnimeNumber != 0)
            {
                // Unlike the feather weapons, the start animation is always loaded with way 0.
                obj.loadStarteAnime(GameResourcesRoot.EFFECT_PATH + "attack/" + string.Format("{0:0000}", m_ferstAnimeNumber) + "_a.bytes", this.m_unit,0);
            }
            short index_temp;
            // Captured by the callback below, so the fire animation appears at this attack
            // position's 0-based index.
            index_temp = (short)(this.m_data.getAttackPos()[i] - 1);
            // Each call copies the fire animation afresh. The bullet animation, if present, is
            // added from sequence 0, and the combined animation is queued on the unit.
            obj.setup(manager, delegate (){
					MultiSpriteAnime multiSpriteAnime = new MultiSpriteAnime();
					multiSpriteAnime.copy(this.m_data.m_fireAnim);
					if (this.m_data.m_bulletAnim != null)
					{
					    SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
					    spriteAnimeObject.copy(this.m_data.m_bulletAnim);
					    spriteAnimeObject.ChangeSeq(0);
					    multiSpriteAnime.addSpriteAnime(true, spriteAnimeObject, true);
					}
					this.m_unit.addFireAnim(multiSpriteAnime, index_temp, null, this, true, true, true);
				});
            list.Add(obj);
        }
        this.linkObjects(ref list);
        this.addObjects(manager, ref list);
        if (list.Count > 0)
        {
            return 3;
        }
        return 0;
    }
}
