/*
 * Buffers action records per log type in memory and appends them to one text file per type on
 * demand. setLog only fills the buffer; nothing reaches disk until save_file is called for that
 * type.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 端末に残す行動の記録(開発・設計・売却・使用). setLog で種類ごとに溜め、save_file でその種類のファイル(persistentDataPath/log_種類.txt)に足す.
/// 1行は "ID,レベル,行動,時刻"
/// </summary>
public class LogManager
{
	public enum TYPE
	{
		MS = 0,
		SHIP,
		OP,
		ITEM,
	}

	// カードの行動 (0 は売却、1 は開発)
	public enum ACTION
	{
		DESIGN = 2,
	}

	// アイテムの行動 (6 は EN 回復)
	public enum ITEM_LOG
	{
		OPERATION = 7,
	}

	private static Dictionary<TYPE, List<string>> m_logs = new Dictionary<TYPE, List<string>>();

	public static void setLog(TYPE type, int id, int level, int action, string time)
	{
		if (!m_logs.ContainsKey(type))
		{
			// Each type's list is created the first time that type is logged.
			m_logs[type] = new List<string>();
		}
		m_logs[type].Add(id + "," + level + "," + action + "," + time);
	}

	public static void setLog(TYPE type, int id, int level, ACTION action, string time)
	{
		setLog(type, id, level, (int)action, time);
	}

	public static string getPath(TYPE type)
	{
		// The enum name becomes part of the file name; for example, TYPE.SHIP gives log_SHIP.txt.
		return Path.Combine(Application.persistentDataPath, "log_" + type + ".txt");
	}

	/// <summary>
	/// 溜めた分をファイルに足して空にする
	/// </summary>
	public static void save_file(TYPE type)
	{
		if (!m_logs.ContainsKey(type) || m_logs[type].Count == 0)
		{
			return;
		}
		File.AppendAllLines(getPath(type), m_logs[type]);
		// The buffer is cleared only after the append returns, so if the append throws, the
		// records stay buffered for the next call.
		m_logs[type].Clear();
	}
}
