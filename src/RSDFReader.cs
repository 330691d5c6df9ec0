/*
 * Compares the server's list of resource version strings with the versions the manager reports for
 * the device. One of the two loaders fills the server list. getLoadList then returns the server
 * versions the device lacks, and it also stores the device versions the server lacks, which
 * getDeleteList returns. getDeleteList is only current after getLoadList has run.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// リソースのバージョン一覧を読み、落とすパックと消すパックを決める
/// </summary>
public class RSDFReader
{
	List<string> m_versionList = new List<string>();	// サーバーにあるバージョン
	List<string> m_deleteList = new List<string>();		// 端末にあってサーバーに無いバージョン

	/// <summary>
	/// サーバーのバージョンファイル（1行1バージョン）を読む. 読めなければ一覧は空
	/// </summary>
	public void readRSDFToServer(string url)
	{
		m_versionList.Clear();
		string text;
		try
		{
			text = Encoding.UTF8.GetString(ValteRioCpkManager.ValteRioCpkLoader.loadBytes(url));
		}
		catch (Exception e)
		{
			ValteRioDebugLogSystem.debugLogWarning(e);
			return;
		}
		foreach (string line in text.Split('\n'))
		{
			// Each line is trimmed, which also removes a trailing '\r' from CRLF text, and blank
			// or whitespace-only lines are skipped.
			if (line.Trim().Length > 0)
			{
				m_versionList.Add(line.Trim());
			}
		}
	}

	/// <summary>
	/// サーバーが返したバージョン一覧を使う
	/// </summary>
	public void readRSDFToServer(ValteRioCpkManager manager, string[] versionList)
	{
		m_versionList.Clear();
		foreach (string version in versionList)
		{
			if (version != null)
			{
				m_versionList.Add(version);
			}
		}
	}

	/// <summary>
	/// 落とすパックのバージョン（サーバーにあって端末に無いもの）.
	/// 同時に、端末にあってサーバーに無いものを消す一覧に入れる
	/// </summary>
	public List<string> getLoadList(ValteRioCpkManager manager)
	{
		List<string> device = manager.getVersionList();
		m_deleteList = device.FindAll(v => !m_versionList.Contains(v));
		return m_versionList.FindAll(v => !device.Contains(v));
	}

	public List<string> getDeleteList()
	{
		return m_deleteList;
	}
}
