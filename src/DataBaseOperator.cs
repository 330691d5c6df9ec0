/*
 * Loads the operator table from a CSV resource into a static list and serves entries by row
 * position. create parses the five columns of each row and splits the card id column and the line
 * column on '/'. The list is replaced only when the file loads. getInfo falls back to one shared
 * dummy entry for indexes at or past the end.
 */
using System.Collections.Generic;

/// <summary>
/// オペレーターデータベース格納クラス
/// operator.bytes(CSV) : ID, 名前, 解放基地レベル, 対応キャラカードID('/'区切り 0は誰でも), セリフ('/'区切り)
/// 行の並びがそのままインデックス(オペレーターID)になる
/// </summary>
public class DataBaseOperator {
	public class OperatorInfo {
		private short m_id = 0;
		public short ID {get{return(m_id);} set{m_id = value;}}

		private string m_name = "ダミー";
		public string Name {get{return(m_name);} set{m_name = value;}}

		private short m_lv = 0;
		public short Lv {get{return(m_lv);} set{m_lv = value;}}

		public List<int> m_cardIdList = new List<int>();
		public List<string> m_serifList = new List<string>();

		//対応するキャラカードIDか
		public bool SearchCardID(int id) {
			// This is plain list membership: a 0 read from the column is stored like any other id
			// and matches only a lookup for 0.
			return(m_cardIdList.Contains(id));
		}
	}

	public static List<OperatorInfo> m_operatorInfo = new List<OperatorInfo>();

	public static OperatorInfo m_dummy = new OperatorInfo();

	/// <summary>
	/// ファイルが無いときは前のまま
	/// </summary>
	public static void create() {
		// A null load leaves the previous m_operatorInfo in place.
		byte[] data = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "operator.bytes");
		if(data == null) {
			return;
		}
		CSVReader2 csv = new CSVReader2();
		csv.createItem(data, CSVReader2.func_short, CSVReader2.func_string, CSVReader2.func_short, CSVReader2.func_string, CSVReader2.func_string);
		// A new list is assigned instead of clearing the old one, so a reload never appends to
		// earlier rows.
		m_operatorInfo = new List<OperatorInfo>();
		for(int i = 0; i < csv.getItemArrayNum(); ++i) {
			OperatorInfo info = new OperatorInfo();
			info.ID = csv.getItem<short>(i, 0);
			info.Name = csv.getItem<string>(i, 1);
			info.Lv = csv.getItem<short>(i, 2);
			foreach(string card in csv.getItem<string>(i, 3).Split('/')) {
				// int.Parse throws on a non-numeric or empty piece, such as one left by a trailing
				// '/'. m_operatorInfo then keeps only the rows added before that row.
				info.m_cardIdList.Add(int.Parse(card));
			}
			foreach(string serif in csv.getItem<string>(i, 4).Split('/')) {
				// Empty pieces are dropped, so "a//b" gives two lines and an empty column gives
				// none.
				if(serif.Length > 0) {
					info.m_serifList.Add(serif);
				}
			}
			m_operatorInfo.Add(info);
		}
	}

	public static OperatorInfo getInfo(int index) {
		//引数の値がリストの数を超えてるとき
		if(index >= m_operatorInfo.Count) {
			return(m_dummy);
		}
		return(m_operatorInfo[index]);
	}

	public static int InfoNum() {
		return(m_operatorInfo.Count);
	}
}
