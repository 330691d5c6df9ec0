/*
 * PlacementData holds one placement record. PlacmentManager keeps a list of these and returns the
 * records whose camp byte equals a given Camp value.
 */
using System.Collections.Generic;

class PlacementData
{
    public int id;
    public byte camp;
    public byte pattern;
    public short param1;
    public short param2;
    public byte x;
    public byte y;
    public int unit_id;
    public byte unit_level;
    public int op_id;
    public int chara_id;
    public byte chara_level;
}

class PlacmentManager
{
    /// <summary>
    /// PLAYER_SHIP to FRIEND_UNIT are 0 to 2, and ENEMY_01 to ENEMY_10 are 10 to 19.
    /// </summary>
    public enum Camp
    {
        PLAYER_SHIP = 0,
        PLAYER_UNIT,
        FRIEND_UNIT,
        ENEMY_01 = 10,
        ENEMY_02,
        ENEMY_03,
        ENEMY_04,
        ENEMY_05,
        ENEMY_06,
        ENEMY_07,
        ENEMY_08,
        ENEMY_09,
        ENEMY_10
    }
    List<PlacementData> m_list = new List<PlacementData>();

    public PlacementData[] getPlayerShipArray(PlacmentManager.Camp c)
    {
        List<PlacementData> tmp = new List<PlacementData>();
        // Matches whatever camp is passed, not only PLAYER_SHIP, and returns a new array that is
        // empty when nothing matches.
        foreach (PlacementData p in m_list)
        {
            if (p.camp == (int)c)
            {
                tmp.Add(p);
            }
        }

        return tmp.ToArray();
    } 
}
