/// <summary>
/// 編成の1枠分 ユーザーアイテムIDを持つ "0"は空き
/// </summary>
public class ForceInfo {
	public string UnitNumber = "0";
	public string CharNumber = "0";
	public string OpNumber = "0";

	/// <summary>
	/// 同じなら0 違うとき1
	/// </summary>
	public static int check(ref ForceInfo info1, ref ForceInfo info2) {
		if(info1.UnitNumber != info2.UnitNumber || info1.CharNumber != info2.CharNumber || info1.OpNumber != info2.OpNumber) {
			return(1);
		}
		return(0);
	}
}
