/// <summary>
/// GP購入(旧名). ショップメニュー(ShopWindow)から開く. 購入の流れと確認は PointWindow2 と同じ
/// </summary>
public class PointWindow : PointWindow2
{
	public PointWindow(MenuScene scene) : base(scene)
	{
	}
}
