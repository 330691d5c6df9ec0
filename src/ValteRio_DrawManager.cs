/// <summary>
/// GGeneオブジェクトの描画状態(getDrawState の値)
/// </summary>
public class ValteRio_DrawManager
{
	public enum DRAW_STATE
	{
		CARD_LIST = 16,		// カード一覧
	}
}
