/// <summary>
/// 固定長レコードのデータベースファイル読み込み
/// ファイル形式 : レコード数(int32) + 同じ長さのレコードの並び
/// </summary>
public class DBAccess {
	/// <summary>
	/// 1レコード分の読み込み先
	/// </summary>
	public interface DataBaseStructInterface {
		void create(byte[] buffer, int offset);
		int getSize();
		byte[] getBytes();
	}

	public delegate object createObject();

	/// <summary>
	/// ファイルが無いときはnull
	/// 1レコードの長さは (ファイル長 - 4) / レコード数
	/// </summary>
	public static T[] loadDataBase<T>(string path, createObject func) where T : DataBaseStructInterface {
		// Returns null when FileLoader returns nothing.
		byte[] data = FileLoader.load(path);
		if(data == null) {
			return(null);
		}
		// The first 4 bytes hold the record count, read by BitConverter in the machine's byte
		// order.
		int num = System.BitConverter.ToInt32(data, 0);
		T[] ret = new T[num];
		if(num <= 0) {
			return(ret);
		}
		// Every record gets an equal share of the remaining bytes. For example, 404 bytes with 10
		// records gives a size of 40, and integer division drops any leftover bytes.
		int size = (data.Length - 4) / num;
		for(int i = 0; i < num; ++i) {
			// func must return an object of type T, or the cast throws.
			ret[i] = (T)func();
			ret[i].create(data, 4 + size * i);
		}
		return(ret);
	}
}
