using UnityEngine;

/// <summary>
/// アビリティテキストデータベース格納クラス
/// </summary>
public class DataBaseAbilityText {
	public static DataBaseAbilityText.TextInfo[] m_textInfo = null;  // 各アビリティの説明

	// 各アビリティの説明
	public class TextInfo : TextAccess.TextStructInterface {
		public string	m_sentence = null;
		public string	Sentence {get{return(m_sentence);} set{m_sentence = value;}}

		public void create(byte[] buffer, int offset, int size) {
			//異常チェック
			if(buffer == null) {
				Sentence = "錯誤";
				return;
			}
			// A slice that passes the buffer end is skipped, so Sentence stays null; a
			// null buffer instead gets a fixed placeholder text.
			if(buffer.Length < (offset + size)) {
				return;
			}

			// "UNICODE" is UTF-16 little-endian, so size counts bytes at two per character.
			Sentence = System.Text.Encoding.GetEncoding("UNICODE").GetString(buffer, offset, size);
		}
		public static object createObject() {
			return(new TextInfo());
		}
	}
	
	//------------------------------------------
	public static DataBaseAbilityText.TextInfo[] create(string path) {
		return(TextAccess.loadText<TextInfo>(path, TextInfo.createObject));
	}

	public static void create() {
	}
}
