using System;
using UnityEngine;

/// <summary>
/// デバッグログ出力（Unityのコンソールへ流す）
/// </summary>
public class ValteRioDebugLogSystem
{
	/// <summary>
	/// 通常ログ（文字列・例外のどちらも受ける）
	/// </summary>
	public static void debugLog(object obj)
	{
		Debug.Log(obj);
	}

	/// <summary>
	/// 警告ログ
	/// </summary>
	public static void debugLogWarning(object obj)
	{
		Debug.LogWarning(obj);
	}

	/// <summary>
	/// エラーログ
	/// </summary>
	public static void debugLogError(object obj)
	{
		Debug.LogError(obj);
	}
}
