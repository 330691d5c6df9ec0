using System.IO;

/// <summary>
/// 端末の情報
/// </summary>
public class DeviceMemory
{
	/// <summary>
	/// suコマンドの置き場所
	/// </summary>
	static readonly string[] SU_PATH = new string[] { "/system/bin/su", "/system/xbin/su", "/sbin/su" };

	/// <summary>
	/// サーバーへ送る端末の種類 0:BlackBerry専用 1:Android専用 2:マルチ
	/// </summary>
	public static byte getTermType()
	{
		return 2;
	}

	/// <summary>
	/// suコマンドがあるか（root化された端末）
	/// </summary>
	public static bool checkAndroidSUCommand()
	{
		foreach (string path in SU_PATH)
		{
			if (File.Exists(path))
			{
				return true;
			}
		}
		return false;
	}
}
