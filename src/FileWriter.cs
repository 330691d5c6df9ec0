/*
 * Encrypts bytes with the same triple-DES key, IV and padding that FileLoader.loadFile3Des uses,
 * then writes them to a path.
 */
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// 端末への暗号化ファイル書き込み（形式はFileLoader.loadFile3Desと同じ）
/// </summary>
public class FileWriter
{
	/// <summary>
	/// データを暗号化してファイルへ書く（既存のファイルは置き換え）
	/// </summary>
	public static void fileWriter3Des(byte[] data, string path)
	{
		byte[] buf;
		using (TripleDES des = TripleDES.Create())
		{
			des.Key = FileLoader.DES_KEY;
			buf = des.EncryptCbc(data, FileLoader.DES_IV, PaddingMode.PKCS7);
		}
		// Creates any missing parent folders; GetFullPath lets a bare file name resolve against
		// the working directory.
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
		File.WriteAllBytes(path, buf);
	}
}
