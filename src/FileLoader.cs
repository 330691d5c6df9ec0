/*
 * Reads bytes from three places: zip resource packs merged into one name-to-entry index,
 * triple-DES files on the device, and TextAssets under Resources. The pack index is static, shared
 * and guarded by m_lock. isFileInArchive and load find nothing until addBindCpk has opened at
 * least one pack.
 */
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// ファイル読み込み：リソースパック内のファイル、端末の暗号化保存ファイル、Resources内のファイル
/// </summary>
public class FileLoader
{
	/// <summary>
	/// 保存ファイルの暗号形式：3DES（CBC、PKCS7パディング）、ファイル全体を暗号化。FileWriterと共通
	/// </summary>
	internal static readonly byte[] DES_KEY	= System.Text.Encoding.ASCII.GetBytes("ValteRio-SaveFile-3DES!!");
	/// <summary>
	/// FileWriter uses the same key and IV. TripleDES takes a 16- or 24-byte key and an 8-byte IV,
	/// and changing either leaves files written with the old pair unreadable.
	/// </summary>
	internal static readonly byte[] DES_IV	= System.Text.Encoding.ASCII.GetBytes("ValteRio");

	private static Dictionary<string, ZipArchive>		m_archives	= new Dictionary<string, ZipArchive>();		// 結合中のパック（パス→アーカイブ）
	private static Dictionary<string, ZipArchiveEntry>	m_entryMap	= new Dictionary<string, ZipArchiveEntry>();	// ファイル名→パック内のエントリ
	private static object								m_lock		= new object();

	/// <summary>
	/// リソースパック（zip）を結合する。同じ名前のファイルは後から結合したパックが優先。
	/// 結合済みのパスは開き直すので、更新されたパックも読める
	/// </summary>
	public static void addBindCpk(IEnumerable<string> paths)
	{
		lock (m_lock)
		{
			foreach (string path in paths)
			{
				ZipArchive old = null;
				// A path that is bound again is disposed and reopened, and a path whose file is
				// gone is simply dropped.
				if (m_archives.TryGetValue(path, out old))
				{
					old.Dispose();
					m_archives.Remove(path);
				}
				if (!File.Exists(path))
				{
					continue;
				}
				m_archives.Add(path, ZipFile.OpenRead(path));
			}
			// Entries of a disposed archive can no longer be read, so the whole index is rebuilt
			// from every open pack; for a name found in several packs, the pack enumerated last
			// wins.
			m_entryMap.Clear();
			foreach (ZipArchive zip in m_archives.Values)
			{
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					m_entryMap[entry.FullName] = entry;
				}
			}
		}
	}

	/// <summary>
	/// パック内にファイルがあるか
	/// </summary>
	public static bool isFileInArchive(string name)
	{
		lock (m_lock)
		{
			return name != null && m_entryMap.ContainsKey(name);
		}
	}

	/// <summary>
	/// パック内のファイルを読む。無ければnull
	/// </summary>
	public static byte[] load(string name)
	{
		lock (m_lock)
		{
			ZipArchiveEntry entry = null;
			if (name == null || !m_entryMap.TryGetValue(name, out entry))
			{
				return null;
			}
			// The entry is read out in full while the lock is held, so no stream into the shared
			// archive outlives it.
			using (Stream s = entry.Open())
			using (MemoryStream ms = new MemoryStream())
			{
				s.CopyTo(ms);
				return ms.ToArray();
			}
		}
	}

	/// <summary>
	/// 端末にファイルがあるか
	/// </summary>
	public static bool isFile(string path)
	{
		return File.Exists(path);
	}

	/// <summary>
	/// 端末の暗号化ファイルを読んで復号する
	/// </summary>
	public static byte[] loadFile3Des(string path)
	{
		// A missing file, or a key or padding that does not match, throws instead of returning
		// null.
		byte[] buf = File.ReadAllBytes(path);
		using (TripleDES des = TripleDES.Create())
		{
			des.Key = DES_KEY;
			return des.DecryptCbc(buf, DES_IV, PaddingMode.PKCS7);
		}
	}

	/// <summary>
	/// Resources内のファイルをバイト列で読む（拡張子は外して探す）。無ければnull
	/// </summary>
	public static byte[] loadResourcesFile(string path)
	{
		// ChangeExtension with null strips the extension, as Resources.Load expects:
		// "data/a.bytes" becomes "data/a".
		TextAsset asset = (TextAsset)Resources.Load(Path.ChangeExtension(path, null), typeof(TextAsset));
		return asset == null ? null : asset.bytes;
	}
}
