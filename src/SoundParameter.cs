/// <summary>
/// 効果音の番号(GameParameter.createSePath に渡す). 4 が決定音
/// </summary>
public class SoundParameter
{
	public class OTHER
	{
		public enum SYSTEM
		{
			DECIDE = 4,
		}
	}
}
