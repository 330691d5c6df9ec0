/// <summary>
/// Weapon that is initialised like the others but never spawns attack objects, so attackAdd always
/// returns 0, while range reports a fixed 250.
/// </summary>
class DummyWeapon : WeaponInterface
{
    public DummyWeapon()
    {
    }

    public static DummyWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
    {
        DummyWeapon dummyWeapon = new DummyWeapon();
        dummyWeapon.init(unit, data, p);
        return dummyWeapon;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        return 0;
    }

    public override float range()
    {

        return 250f;
    }
}
