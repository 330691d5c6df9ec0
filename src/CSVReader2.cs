/*
 * Parses a UTF-16 little-endian comma-separated table into rows of boxed values, using one
 * conversion delegate per column. createItem must run before the getters. It replaces any earlier
 * contents, takes column names from the first line and skips blank lines. Values are then read by
 * row index and by column number or name, and the caller's type must match the converter's result.
 */
using System.Collections.Generic;

/// <summary>
/// CSVデータベース読み込み
/// ファイル形式 : UTF-16(BOM付き可)、1行目は列名、2行目以降がデータ行、区切りはカンマ
/// 配列の列は '/' 区切り
/// </summary>
public class CSVReader2 {
	public delegate object createFunc(string str);
	public delegate bool compareFunc(object a, object b);

	private List<string> m_names = new List<string>();
	private List<object[]> m_items = new List<object[]>();
	private int m_columnNum = 0;

	public static object func_int(string str) { return(int.Parse(str)); }
	public static object func_short(string str) { return(short.Parse(str)); }
	public static object func_byte(string str) { return(byte.Parse(str)); }
	public static object func_float(string str) { return(float.Parse(str, System.Globalization.CultureInfo.InvariantCulture)); }
	public static object func_string(string str) { return(str); }
	public static object func_byte_array(string str) {
		string[] s = str.Split('/');
		byte[] ret = new byte[s.Length];
		for(int i = 0; i < s.Length; ++i) {
			ret[i] = byte.Parse(s[i]);
		}
		return(ret);
	}
	public static object func_float_array(string str) {
		string[] s = str.Split('/');
		float[] ret = new float[s.Length];
		for(int i = 0; i < s.Length; ++i) {
			ret[i] = float.Parse(s[i], System.Globalization.CultureInfo.InvariantCulture);
		}
		return(ret);
	}

	/// <summary>
	/// 列ごとの変換関数で全行を読み込む
	/// </summary>
	public void createItem(byte[] data, params createFunc[] func) {
		// Skips the FF FE byte-order mark so that it does not become part of the first column
		// name.
		int start = (data.Length >= 2 && data[0] == 0xFF && data[1] == 0xFE) ? 2 : 0;
		string[] lines = System.Text.Encoding.Unicode.GetString(data, start, data.Length - start).Split('\n');
		m_names = new List<string>(lines[0].TrimEnd('\r').Split(','));
		m_items = new List<object[]>();
		m_columnNum = func.Length;
		for(int i = 1; i < lines.Length; ++i) {
			string line = lines[i].TrimEnd('\r');
			if(line.Length == 0) {
				continue;
			}
			string[] cells = line.Split(',');
			object[] item = new object[func.Length];
			for(int j = 0; j < func.Length; ++j) {
				// Only the first func.Length cells are converted. A row with fewer cells throws,
				// and a parse error from a converter propagates to the caller.
				item[j] = func[j](cells[j]);
			}
			m_items.Add(item);
		}
	}

	public T getItem<T>(int index, int column) {
		// T must match the converter's exact type, because unboxing does not convert. For example,
		// a func_byte column read as int throws.
		return((T)m_items[index][column]);
	}

	public T getItem<T>(int index, string name) {
		// An unknown name gives IndexOf -1, and the lookup then throws.
		return(getItem<T>(index, m_names.IndexOf(name)));
	}

	/// <summary>
	/// 見つからないときは-1
	/// </summary>
	public int searchItemIndex(int column, object value, compareFunc comp) {
		for(int i = 0; i < m_items.Count; ++i) {
			if(comp(m_items[i][column], value)) {
				return(i);
			}
		}
		return(-1);
	}

	public int searchItemIndex(string name, object value, compareFunc comp) {
		return(searchItemIndex(m_names.IndexOf(name), value, comp));
	}

	//列数
	public int getItemNum() {
		return(m_columnNum);
	}

	//行数
	public int getItemArrayNum() {
		return(m_items.Count);
	}
}
