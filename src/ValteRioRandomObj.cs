/// <summary>
/// 乱数オブジェクト
/// </summary>
public class ValteRioRandomObj
{
	private System.Random m_random = new System.Random();

	/// <summary>
	/// Replaces the generator, so the same seed gives the same sequence.
	/// </summary>
	public void setSeed(int seed)
	{
		m_random = new System.Random(seed);
	}
}
