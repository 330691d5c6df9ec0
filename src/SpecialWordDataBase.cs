/*
 * Keeps a singleton list of words read from Language/SpecialWord.bytes and returns them by
 * position. createDatabase must run before getWord returns anything other than an empty string,
 * and deleteDatbase drops the instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 特殊値データベース
/// </summary>
class SpecialWordDataBase
{
    /// <summary>
    /// 特殊値コレクション
    /// </summary>
    public List<string> word = new List<string>();

	/// <summary>
	/// シングルトン用インスタンス
	/// </summary>
	static private SpecialWordDataBase m_instance = null;

	/// <summary>
	/// データベース作成
	/// </summary>
    public static void createDatabase()
    {
        string path = "Language/SpecialWord.bytes";

        m_instance = new SpecialWordDataBase();
        try
        {
            // The file is decoded as UTF-16 and split on newlines. The loop starts at 1, so the
            // first line is skipped, and only lines containing a comma contribute, each adding its
            // first field as the next word.
            string[] list = System.Text.Encoding.Unicode.GetString(FileLoader.loadResourcesFile(path)).Split('\n');
            m_instance.word = new List<string>();
            for (int i = 1; i < list.Length; i++)
            {
                string[] split = list[i].Split(',');
                if (split.Length < 2)
                {
                    continue;
                }
                m_instance.word.Add(split[0]);
            }
        }
        catch (System.Exception e)
        {
            // On failure the error is logged and the instance stays in place, holding whatever
            // words were added before the failure.
            ValteRioDebugLogSystem.debugLog(e);
        }
    }

	/// <summary>
	/// データベース削除
	/// </summary>
    public static void deleteDatbase()
    {
        m_instance = null;
    }

	/// <summary>
	/// 指定した場所の特殊値を返す
	/// </summary>
	/// <param name="index">配置場所</param>
	public static string getWord(int index)
    {
		if (m_instance == null) { return string.Empty; }
		if(m_instance.word.Count > index)
        {
            return m_instance.word[index];
        }
        return string.Empty;
    }
}
