/// <summary>
/// 可変長テキストのデータベースファイル読み込み
/// ファイル形式 : 件数(int32) + 件数分の (バイト数(int32) + UTF-16テキスト)
/// </summary>
public class TextAccess {
	/// <summary>
	/// 1件分の読み込み先
	/// </summary>
	public interface TextStructInterface {
		void create(byte[] buffer, int offset, int size);
	}

	/// <summary>
	/// ファイルが無いときはnull
	/// </summary>
	public static T[] loadText<T>(string path, DBAccess.createObject func) where T : TextStructInterface {
		byte[] data = FileLoader.load(path);
		if(data == null) {
			return(null);
		}
		// The first four bytes hold the record count, read by BitConverter in the machine's byte
		// order; each record after it is a four-byte length followed by that many bytes.
		int num = System.BitConverter.ToInt32(data, 0);
		int offset = 4;
		T[] ret = new T[num];
		for(int i = 0; i < num; ++i) {
			int size = System.BitConverter.ToInt32(data, offset);
			offset += 4;
			// func builds each element and the cast fails if it returns anything but a T; create
			// gets the record's bytes at offset, then offset skips size bytes to the next length
			// field.
			ret[i] = (T)func();
			ret[i].create(data, offset, size);
			offset += size;
		}
		return(ret);
	}
}
