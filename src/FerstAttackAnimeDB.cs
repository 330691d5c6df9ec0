/// <summary>
/// ユニットごとの初撃の関連設定
/// </summary>
public class FerstAttackAnimeDB
{
	private static CSVReader2 csv = null;
	
	//----------------------------------------------------------------------
	/// <summary>
	/// DBの読み込み
	/// </summary>
	public static void load (string path) {
		// The table loads only once. Later calls keep the first table, even if that load found no
		// file and left it empty.
		if (csv != null) {
			return;
		}
		
		csv = new CSVReader2 ();
		
		byte[] fd = FileLoader.load (path);
		if (fd == null) {
			return;
		}
		
		csv.createItem (fd, new CSVReader2.createFunc[] {
			new CSVReader2.createFunc(CSVReader2.func_int),	// MSID
			new CSVReader2.createFunc(CSVReader2.func_int),	// CharaID
			new CSVReader2.createFunc(CSVReader2.func_int),	//　E1ID
			new CSVReader2.createFunc(CSVReader2.func_int), // E2ID
			new CSVReader2.createFunc(CSVReader2.func_int) 	// 効果音
		});
	}
	
	//----------------------------------------------------------------------
	/// <summary>
	/// DBの削除
	/// </summary>
	public static void clear () {
		if (csv != null) {
			csv = null;
		}
	}
	
	//----------------------------------------------------------------------
	/// <summary>
	/// エフェクトを取得
	/// </summary>
	public static int getAnimeID (int unitID, int charaID) {
		// Returns 0 when nothing is loaded or when no row has an MSID equal to unitID.
		if (csv == null) {
			return 0;
		}
		
		int idx = csv.searchItemIndex ("MSID", unitID, delegate (object a, object b) {
			return (int)a == (int)b;
		});
		
		if (idx == -1) {
			return 0;
		}
		
		// 百の位のみ使用する
		if (charaID != 0) {
			charaID /= 100;
		}
		
		int chid = csv.getItem<int> (idx, "CharaID");
		if (chid != 0) {
			chid /= 100;
		}
		if (chid == charaID) {
			return csv.getItem< int> (idx, "EffectID1");
		}
		else {
			return csv.getItem< int> (idx, "EffectID2");
		}
	}
}
