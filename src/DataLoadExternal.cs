/*
 * Loads text entries from the bundled external.bytes into the static m_externalInfo list and
 * returns them by list position, falling back to the shared m_dummy. Each ExternalInfo record is a
 * 2-byte ID followed by 100 bytes of UTF-16 text. create() must run before getInfo can return
 * loaded data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 外部定義データベース
/// </summary>
class DataLoadExternal
{
    public static List<ExternalInfo> m_externalInfo = new List<ExternalInfo>();
    public static ExternalInfo m_dummy = new ExternalInfo();

    public static ExternalInfo[] create(string path)
    {
        return DBAccess.loadDataBase<ExternalInfo>(path, new DBAccess.createObject(ExternalInfo.createObject));
    }

    /// <summary>
    /// 外部定義データ
    /// </summary>
	public class ExternalInfo : DBAccess.DataBaseStructInterface
    {
        short m_id;

        public short ID { get { return this.m_id; } set { this.m_id = value; } }

        string m_text = "ダミー";
        public string Text { get { return this.m_text; } set { this.m_text = value; } }

        public void create(byte[] buffer, int offset)
        {
            ID = System.BitConverter.ToInt16(buffer, offset); offset += sizeof(short);
            // 100 bytes hold at most 50 UTF-16 characters, and the trailing null padding is
            // removed, so each record spans 102 bytes.
            Text = (System.Text.Encoding.Unicode.GetString(buffer, offset, 100) + "\0").TrimEnd('\0'); offset += 100;
        }

        public int getSize()
        {
            return 0;
        }

        public byte[] getBytes()
        {
            return null;
        }

		public static object createObject()
		{
			return new ExternalInfo();
		}
    }

    public static void create()
    {
		// The list is replaced only when the load returns non-null; otherwise the previous list,
		// empty at startup, stays. The second call loads the file again to make the assignment.
		if (DBAccess.loadDataBase<ExternalInfo>(GameResourcesRoot.DATA_BASE_PATH+"external.bytes", new DBAccess.createObject(ExternalInfo.createObject)) != null)
        {
			m_externalInfo = DBAccess.loadDataBase<ExternalInfo>(GameResourcesRoot.DATA_BASE_PATH+"external.bytes", new DBAccess.createObject(ExternalInfo.createObject)).ToList();
        }
    }
    /// <summary>
    /// 指定した場所のデータを返す
    /// </summary>
	public static ExternalInfo getInfo(int index)
    {
        // index is a list position, not the ID field. A position at or past Count, or a null
        // entry, gives m_dummy, whose ID is 0 and whose text is the default.
        if (index >= m_externalInfo.Count)
        {
            return m_dummy;
        }
        ExternalInfo ret = m_externalInfo[index];
        if (ret == null) { return m_dummy; }
        return ret;
    }

    /// <summary>
    /// データ数
    /// </summary>
	public static int InfoNum()
    {
        if (m_externalInfo != null)
        {
            return m_externalInfo.Count;
        }
        return 0;
    }

    /// <summary>
    /// 内部データベースを開放
    /// </summary>
	public static void clear()
    {
        if (m_externalInfo != null)
        {
            m_externalInfo.Clear();
            System.GC.Collect();
        }
    }
}
