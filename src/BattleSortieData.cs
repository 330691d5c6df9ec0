/// <summary>出撃地形（ステージの location、BattleScene.getGround の値）：1空 2陸 3海（BattleMath.RightnessType の並び）</summary>
public class BattleSortieData
{
	public static class sortieType
	{
		public const byte AIR_AREA = 1;
		public const byte GROUND_AREA = 2;
		public const byte SEA_AREA = 3;
	}
}
