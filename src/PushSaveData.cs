// Push notification settings handed to the device's push service; kept in a local file.
using System.IO;
using UnityEngine;

/// <summary>
/// The seven flags are static, so they are shared by the whole process; the setters only change
/// memory, and nothing reaches the file until save() is called.
/// </summary>
public class PushSaveData
{
	public static string SAVE_FILE_PATH { get { return Path.Combine(Application.persistentDataPath, "push_save.dat"); } }

	private static bool m_push, m_friend, m_quest, m_shop, m_status, m_market, m_info;

	public static void setPush(bool flag)	{ m_push = flag; }
	public static void setFriend(bool flag)	{ m_friend = flag; }
	public static void setQuest(bool flag)	{ m_quest = flag; }
	public static void setShop(bool flag)	{ m_shop = flag; }
	public static void setStatus(bool flag)	{ m_status = flag; }
	public static void setMarket(bool flag)	{ m_market = flag; }
	public static void setInfo(bool flag)	{ m_info = flag; }

	public static void save()
	{
		// File.Create replaces any earlier file. BinaryWriter writes each bool as one byte in this
		// fixed order, so a reader has to take them back in the same order.
		using (BinaryWriter w = new BinaryWriter(File.Create(SAVE_FILE_PATH))) {
			w.Write(m_push); w.Write(m_friend); w.Write(m_quest); w.Write(m_shop);
			w.Write(m_status); w.Write(m_market); w.Write(m_info);
		}
	}

	/// 設定を消す
	public static void clear()
	{
		// Resets the flags in memory and deletes the file, so nothing saved earlier is left on
		// disk.
		m_push = m_friend = m_quest = m_shop = m_status = m_market = m_info = false;
		if (File.Exists(SAVE_FILE_PATH)) {
			File.Delete(SAVE_FILE_PATH);
		}
	}
}
