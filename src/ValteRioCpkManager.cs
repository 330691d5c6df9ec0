// The pack manager: the resource packs (.cpk archives in the game) are zip archives here, read through System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading;
using UnityEngine;

/// <summary>
/// 端末に落としたリソースパックの管理（種類ごと：Graphic / Sound）
/// パックの一覧（名前・サイズ・バージョン）を種類のフォルダの一覧ファイルに保存する
/// </summary>
public class ValteRioCpkManager
{
	/// <summary>
	/// The list file sits in each kind's folder and holds one pack per line as name, size and
	/// version separated by tabs.
	/// </summary>
	const string LIST_FILE_NAME = "cpk_list.txt";

	/// <summary>
	/// 端末にあるパック１つ
	/// </summary>
	class CpkInfo
	{
		public string name;
		public int size;
		public string version;
	}

	/// <summary>
	/// Folder name under the persistent data path, and also the prefix of every pack file name
	/// built by createCpkName.
	/// </summary>
	private string m_kind;
	private List<CpkInfo> m_list = null;
	private string m_listDir = null;	// m_list を読んだフォルダ
	/// <summary>
	/// Guards the cached list and the list file; the loader calls its end callback on its own
	/// download thread, not the main thread.
	/// </summary>
	private object m_lock = new object();

	public ValteRioCpkManager(string kind)
	{
		m_kind = kind;
	}

	/// <summary>
	/// 保存先フォルダ（使う時に読む）
	/// </summary>
	private string getDirectory()
	{
		string dir = Path.Combine(Application.persistentDataPath, m_kind);
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>
	/// 一覧ファイルを読む（保存先が変わらない間は読み直さない）
	/// </summary>
	private List<CpkInfo> getList()
	{
		// The cache is reused only while the persistent data path gives the same folder; otherwise
		// the list is read again from the new folder.
		if (m_list != null && m_listDir == getDirectory())
		{
			return m_list;
		}
		m_list = new List<CpkInfo>();
		m_listDir = getDirectory();
		string path = Path.Combine(m_listDir, LIST_FILE_NAME);
		if (File.Exists(path))
		{
			foreach (string line in File.ReadAllLines(path))
			{
				string[] cols = line.Split('\t');
				// Lines that do not split into exactly three tab-separated columns are skipped; a
				// non-numeric size makes int.Parse throw.
				if (cols.Length == 3)
				{
					m_list.Add(new CpkInfo() { name = cols[0], size = int.Parse(cols[1]), version = cols[2] });
				}
			}
		}
		return m_list;
	}

	private void saveList()
	{
		List<string> lines = new List<string>();
		foreach (CpkInfo info in getList())
		{
			lines.Add(info.name + "\t" + info.size + "\t" + info.version);
		}
		File.WriteAllLines(Path.Combine(getDirectory(), LIST_FILE_NAME), lines);
	}

	/// <summary>
	/// バージョンからパックのファイル名を作る
	/// </summary>
	public string createCpkName(string version)
	{
		// For example kind Sound and version 12 give Sound_12.cpk.
		return m_kind + "_" + version + ".cpk";
	}

	/// <summary>
	/// バージョンからパックの保存先を作る
	/// </summary>
	public string getCpkFullPath(string version)
	{
		return Path.Combine(getDirectory(), createCpkName(version));
	}

	/// <summary>
	/// 落とし終えたパックを一覧に登録する（同じバージョンは置き換え）
	/// </summary>
	public void addCpk_Version(string name, int size, string version)
	{
		lock (m_lock)
		{
			// Dropping any entry with the same version first keeps one entry per version for
			// registrations made here.
			getList().RemoveAll(info => info.version == version);
			getList().Add(new CpkInfo() { name = name, size = size, version = version });
			saveList();
		}
	}

	/// <summary>
	/// 端末にあるパックのバージョン一覧
	/// </summary>
	public List<string> getVersionList()
	{
		lock (m_lock)
		{
			return getList().ConvertAll(info => info.version);
		}
	}

	/// <summary>
	/// 指定バージョンのパックを消す
	/// </summary>
	public void deleteCpk(List<string> versionList)
	{
		lock (m_lock)
		{
			foreach (string version in versionList)
			{
				// The file removed is the one named from the version, while list entries are
				// matched by version alone.
				string path = getCpkFullPath(version);
				if (File.Exists(path))
				{
					File.Delete(path);
				}
				getList().RemoveAll(info => info.version == version);
			}
			saveList();
		}
	}

	/// <summary>
	/// 結合するパックのパス一覧（バージョンの古い順。後のパックが優先される）
	/// </summary>
	public List<string> getCpkMountList()
	{
		lock (m_lock)
		{
			List<CpkInfo> list = new List<CpkInfo>(getList());
			// Versions are compared as ordinal text, not as numbers; the copy above leaves the
			// cached list and the list file in their own order.
			list.Sort((a, b) => string.CompareOrdinal(a.version, b.version));
			List<string> mountList = new List<string>();
			foreach (CpkInfo info in list)
			{
				// Uses the name stored in the list, and entries whose file is no longer on disk
				// are left out of the result.
				string path = Path.Combine(getDirectory(), info.name);
				if (File.Exists(path))
				{
					mountList.Add(path);
				}
			}
			return mountList;
		}
	}

	/// <summary>
	/// パックのダウンロード（別スレッドで順に落とし、終わったものから登録する）
	/// </summary>
	public class ValteRioCpkLoader
	{
		public delegate void LoadEndCallback(string name, int size, string version);

		/// <summary>
		/// 落とすパック１つ
		/// </summary>
		public class CpkLoaderObject
		{
			public string m_url;		// パックのURL
			public string m_urlDir;		// パックのフォルダのURL（zipはパック１つに全部入るので読まない）
			public string m_fullPath;	// 保存先
			public string m_version;
			public string m_name;		// 保存するファイル名
			public LoadEndCallback m_callback;

			public CpkLoaderObject(string url, string urlDir, string fullPath, string version, string name, LoadEndCallback callback)
			{
				m_url = url;
				m_urlDir = urlDir;
				m_fullPath = fullPath;
				m_version = version;
				m_name = name;
				m_callback = callback;
			}
		}

		private static HttpClient s_client = new HttpClient();

		private CpkLoaderObject[] m_list;
		private Thread m_thread = null;
		private int m_index = 0;			// 落としているパック
		private long m_loadSize = 0;		// 落としているパックの読んだバイト数
		private long m_totalSize = 0;		// 落としているパックのバイト数（不明なら0）
		private bool m_end = false;
		private bool m_error = false;

		public ValteRioCpkLoader(CpkLoaderObject[] list)
		{
			m_list = list;
		}

		/// <summary>
		/// ダウンロード開始（エラー後に呼ぶと失敗したパックからやり直す）
		/// </summary>
		public void start()
		{
			// Clears the error flag before the new thread runs; m_index is kept, so a retry skips
			// packs already finished.
			m_error = false;
			m_thread = new Thread(run);
			m_thread.IsBackground = true;
			m_thread.Start();
		}

		private void run()
		{
			try
			{
				for (; m_index < m_list.Length; m_index++)
				{
					load(m_list[m_index]);
				}
				m_end = true;
			}
			catch (Exception e)
			{
				ValteRioDebugLogSystem.debugLogWarning(e);
				// The exception ends the loop with m_index still on the failed pack, and m_end
				// stays false.
				m_error = true;
			}
		}

		/// <summary>
		/// パック１つを落として、zipとして開けることを確かめてから登録する
		/// 端末に既にあるパック（保存先はバージョンごと）は落とさずに登録だけする
		/// </summary>
		private void load(CpkLoaderObject obj)
		{
			m_loadSize = 0;
			m_totalSize = 0;
			// A file already at the version's path counts as loaded and is only reported with its
			// size on disk.
			if (File.Exists(obj.m_fullPath))
			{
				obj.m_callback(obj.m_name, (int)new FileInfo(obj.m_fullPath).Length, obj.m_version);
				return;
			}
			Uri uri = createUri(obj.m_url);
			// Data goes to a side file first, so a download cut short leaves no file at the final
			// path for the existence check above to accept.
			string tmpPath = obj.m_fullPath + ".tmp";
			// ResponseHeadersRead returns once headers arrive so the body can be streamed and
			// counted; .Result blocks this worker thread.
			using (HttpResponseMessage res = s_client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead).Result)
			{
				res.EnsureSuccessStatusCode();
				// A missing Content-Length leaves the total at 0, which getProgress treats as no
				// progress within this pack.
				m_totalSize = res.Content.Headers.ContentLength ?? 0;
				using (Stream src = res.Content.ReadAsStreamAsync().Result)
				using (FileStream dst = File.Create(tmpPath))
				{
					byte[] buf = new byte[8192];
					int n;
					while ((n = src.Read(buf, 0, buf.Length)) > 0)
					{
						dst.Write(buf, 0, n);
						m_loadSize += n;
					}
				}
			}
			// Opening and disposing the archive checks that it reads as a zip; a bad file throws
			// here and the pack is not registered.
			using (ZipArchive zip = ZipFile.OpenRead(tmpPath))
			{
			}
			File.Move(tmpPath, obj.m_fullPath, true);
			// Reports the byte count read from the network, cast to int.
			obj.m_callback(obj.m_name, (int)m_loadSize, obj.m_version);
		}

		/// <summary>
		/// URLがサーバー名を持たなければ、ゲームサーバーのアドレスから辿る
		/// </summary>
		public static Uri createUri(string url)
		{
			// A relative url is resolved against the game server base address; an absolute url
			// replaces it.
			return new Uri(new Uri(PrilaLio.GameConnectDef.Base_URL), url);
		}

		/// <summary>
		/// サーバーのファイルを読む（バージョンファイルなど）
		/// </summary>
		public static byte[] loadBytes(string url)
		{
			return s_client.GetByteArrayAsync(createUri(url)).Result;
		}

		public bool isEnd()
		{
			return m_end;
		}

		public bool isError()
		{
			return m_error;
		}

		/// <summary>
		/// 落とすパックの数
		/// </summary>
		public int getCount()
		{
			return m_list.Length;
		}

		/// <summary>
		/// 落とし終えたパックの数
		/// </summary>
		public int getLoadCount()
		{
			// Counts finished packs, since m_index advances only after a pack completes.
			return m_index;
		}

		/// <summary>
		/// 全体の進み具合（0～1）
		/// </summary>
		public float getProgress()
		{
			if (m_list.Length == 0 || m_end)
			{
				return 1f;
			}
			// For example 4 packs, m_index 1 and half of the current pack read give (1 + 0.5) / 4
			// = 0.375.
			float now = m_totalSize > 0 ? (float)m_loadSize / m_totalSize : 0f;
			return (m_index + now) / m_list.Length;
		}
	}
}
