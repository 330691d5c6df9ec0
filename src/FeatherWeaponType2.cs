/// <summary>
/// Feather weapon that behaves like FeatherWeaponType1, but its factory sets the size passed to
/// each object to 60 wide and 90 high instead of 90 by 40.
/// </summary>
class FeatherWeaponType2 : FeatherWeaponType1
{
    public FeatherWeaponType2()
    {
    }

    public static FeatherWeaponType2 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
    {
        FeatherWeaponType2 featherWeaponType = new FeatherWeaponType2();
        featherWeaponType.initNoFerstAnime(unit, data, p);
        featherWeaponType.m_ferstAnimeNumber = data.param.fire_effect;
        featherWeaponType.width = 60f;
        featherWeaponType.height = 90f;
        return featherWeaponType;
    }
}
