/*
 * Holds the resource path prefixes, the locations of locally saved files and the version strings.
 * Each save path is a property that joins Unity's persistentDataPath with a fixed file name every
 * time it is read.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// リソースのルートパスとバージョン定数
/// </summary>
public class GameResourcesRoot
{
	////////////////////////////////////////////////////////////////////////
	// アーカイブ内のパス（末尾は"/"、後ろにファイル名を繋げて使う）
	////////////////////////////////////////////////////////////////////////
	public const string MENU_PATH			= "menu/";					// メニュー（data/anim/～）
	public const string TEXTURE_PATH		= "texture/";				// 画像（bg/～, card/～, tip/～）
	public const string UNIT_PATH			= "unit/";					// ユニット
	public const string EFFECT_PATH			= "effect/";				// エフェクト（attack/～）
	public const string MAP_PATH			= "map/";					// バトルマップ
	public const string DATA_BASE_PATH		= "database/";				// マスタデータ（*.bytes）

	////////////////////////////////////////////////////////////////////////
	// 端末に保存する暗号化ファイル（FileLoader.loadFile3Des / FileWriter.fileWriter3Des）
	////////////////////////////////////////////////////////////////////////
	public static string STAGE_SAVE_FILE_PATH		{ get { return Path.Combine(Application.persistentDataPath, "stage_save.dat"); } }
	public static string TUTORIAL_SAVE_FILE_PATH	{ get { return Path.Combine(Application.persistentDataPath, "tutorial_save.dat"); } }
	public static string INFO_SAVE_FILE_PATH		{ get { return Path.Combine(Application.persistentDataPath, "info_save.dat"); } }

	////////////////////////////////////////////////////////////////////////
	// バージョン
	////////////////////////////////////////////////////////////////////////
	public const string GAME_VERSION		= "1.0.0";					// サーバーへ送るAPPバージョン
	/// <summary>
	/// Defined from GAME_VERSION, so a change to GAME_VERSION carries over to the debug display.
	/// </summary>
	public const string DEBUG_GAME_VERSION	= GAME_VERSION;				// タイトルのデバッグ表示用
	/// <summary>
	/// Set once when the class is first used, from the last write time of the file this type's
	/// assembly was loaded from, as year/month/day hour:minute in local time.
	/// </summary>
	public static readonly string GAME_CREATE_TIME = File.GetLastWriteTime(typeof(GameResourcesRoot).Assembly.Location).ToString("yyyy/MM/dd HH:mm");	// APP作成日時（ビルド日時）
}
