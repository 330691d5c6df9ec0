
/// <summary>
/// Groups camp identifiers: player ship, player unit and friend unit take 0 to 2, the ten enemy
/// forces take 10 to 19, and GENERATION_BREAK is 20.
/// </summary>
static class EventParmater
{
	public enum CAMP_TYPE
	{
		PLAYER_SHIP = 0 ,
		PLAYER_UNIT = 1 ,
		FRIEND_UNIT = 2 ,
		
		ENEMY_FORCE_00 = 10 ,
		ENEMY_FORCE_01 ,
		ENEMY_FORCE_02 ,
		ENEMY_FORCE_03 ,
		ENEMY_FORCE_04 ,
		ENEMY_FORCE_05 ,
		ENEMY_FORCE_06 ,
		ENEMY_FORCE_07 ,
		ENEMY_FORCE_08 ,
		ENEMY_FORCE_09 ,

		GENERATION_BREAK = 20,
	}

}
