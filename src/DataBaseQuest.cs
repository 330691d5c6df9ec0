/*
 * Keeps two static lists, stage definitions and per-stage save records, that the setters replace
 * from arrays and that getDataBase/setDataBase and getSaveData/setSaveData turn into byte buffers
 * and rebuild from them. Each writer and reader pair must agree on field order and widths, since
 * the reader advances one offset through the buffer. Getters hand out the live lists, so callers
 * see the in-place rebuilds of setDataBase and setSaveData but not the fresh lists made by the
 * setters or clear.
 */
using System.Collections.Generic;
using System.Linq;

public class DataBaseQuest
{

	private static List<PrilaLio.GameConnectProt.stage_info_base_param> m_params = new List<PrilaLio.GameConnectProt.stage_info_base_param>();

	private static List<PrilaLio.GameConnectProt.stage_save_data> m_saves = new List<PrilaLio.GameConnectProt.stage_save_data>();

	public static List<PrilaLio.GameConnectProt.stage_info_base_param> getStageList ()
	{
		return m_params;
	}

	public static List<PrilaLio.GameConnectProt.stage_save_data> getStageSaveData ()
	{
		return m_saves;
	}

	public static void setStageList ( params PrilaLio.GameConnectProt.stage_info_base_param[] stages )
	{
		// Copies the passed elements into a new list; called with no arguments it leaves the list
		// empty.
		m_params = new List<PrilaLio.GameConnectProt.stage_info_base_param>( stages );
	}

	public static void setSaveList ( params PrilaLio.GameConnectProt.stage_save_data[] saves )
	{
		m_saves = new List<PrilaLio.GameConnectProt.stage_save_data>( saves );
	}

	// データベースの削除
	public static void clear()
	{
		// This replaces both lists with new empty ones, so the getters return empty lists
		// and setDataBase and setSaveData can reload them.
		m_params = new List<PrilaLio.GameConnectProt.stage_info_base_param>();
		m_saves = new List<PrilaLio.GameConnectProt.stage_save_data>();
	}

	public static byte[] getDataBase ()
	{
		List<byte> buffer = new List<byte> ();
		for ( int i = 0; i < m_params.Count; i++ ) {
			buffer.AddRange( CacheCommon.createBuffer( m_params[i].id, 10 ) );
			buffer.AddRange( CacheCommon.createBuffer( m_params[i].name, 40 ) );
			// A constant int 0 fills the third slot of each record; setDataBase reads and discards
			// it so the fields after it stay aligned.
			buffer.AddRange( CacheCommon.createBuffer( 0 ) );
			buffer.AddRange( CacheCommon.createBuffer( m_params[i].free_stage_id1, 10 ) );
			buffer.AddRange( CacheCommon.createBuffer( m_params[i].free_stage_id2, 10 ) );
			buffer.AddRange( CacheCommon.createBuffer( m_params[i].en ) );
			buffer.AddRange( CacheCommon.createBuffer( m_params[i].location ) );
			buffer.AddRange( CacheCommon.createBuffer( m_params[i].exp ) );
			buffer.AddRange( CacheCommon.createBuffer( m_params[i].capital ) );
		}
		return buffer.ToArray ();
	}

	public static void setDataBase ( byte[] buffer, int offset )
	{
		// Clears the existing list in place instead of replacing it, so a list obtained earlier
		// from getStageList is emptied and refilled.
		m_params.Clear();	// 初期化
		while ( offset < buffer.Length )
		{
			PrilaLio.GameConnectProt.stage_info_base_param info = new PrilaLio.GameConnectProt.stage_info_base_param();
			info.id = CacheCommon.loadBuffer( buffer, offset, 10, out offset, info.id );
			info.name = CacheCommon.loadBuffer( buffer, offset, 40, out offset, info.name );
			CacheCommon.loadBuffer( buffer, offset, -1, out offset, 0 );
			info.free_stage_id1 = CacheCommon.loadBuffer( buffer, offset, 10, out offset, info.free_stage_id1 );
			info.free_stage_id2 = CacheCommon.loadBuffer( buffer, offset, 10, out offset, info.free_stage_id2 );
			info.en = CacheCommon.loadBuffer( buffer, offset, -1, out offset, info.en );
			info.location = CacheCommon.loadBuffer( buffer, offset, -1, out offset, info.location );
			info.exp = CacheCommon.loadBuffer( buffer, offset, -1, out offset, info.exp );
			info.capital = CacheCommon.loadBuffer( buffer, offset, -1, out offset, info.capital );
			m_params.Add( info );
		}
	}

	public static byte[] getSaveData ()
	{
		List<byte> buffer = new List<byte> ();
		// Each save record is the stage ID at width 10 followed by the free flag, the order
		// setSaveData reads.
		for ( int i = 0; i < m_saves.Count; i++ ) {
			buffer.AddRange( CacheCommon.createBuffer( m_saves[i].stage_id, 10 ) );
			buffer.AddRange( CacheCommon.createBuffer( m_saves[i].stage_free_flag ) );
		}
		return buffer.ToArray ();
	}

	public static void setSaveData ( byte[] buffer, int offset )
	{
		m_saves.Clear();	// 初期化
		// Loops until the offset reaches the buffer end; an offset at or past the buffer length
		// leaves m_saves empty.
		while ( offset < buffer.Length )
		{
			PrilaLio.GameConnectProt.stage_save_data info = new PrilaLio.GameConnectProt.stage_save_data();
			info.stage_id = CacheCommon.loadBuffer( buffer, offset, 10, out offset, info.stage_id );
			info.stage_free_flag = CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.stage_free_flag );
			m_saves.Add( info );
		}
	}
}
