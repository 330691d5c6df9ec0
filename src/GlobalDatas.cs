/*
 * Holds two static UserData records that the rest of the program shares: the live m_userdata and
 * m_backupdata. Debug_SaveDataClear replaces both with newly constructed records, so any reference
 * taken earlier still points at the old objects.
 */
using System.Diagnostics;
using UnityEngine;
using static PrilaLio.GameConnectProt;
using System.Timers;
using System.Threading;
using Debug = System.Diagnostics.Debug;

public class GlobalDatas {
	public static UserData m_userdata = new UserData();
	public static UserData m_backupdata = new UserData();
	protected static Thread m_thread = null;
	public static bool m_dummySend = false;
	public static void saveStart(NetworkCommon.EndCallback callback = null) {
	}
	public static void loadStart() {
	}
	public static bool isProcessEnd(){
		return true;
	}
	public static void waitProcess(){
	}
	public static void saveFunc() {
	}
	public static void loadFunc() {
	}
	public static void recover(){
	}
	
	public static void Debug_SaveDataClear(){
		m_userdata = new UserData();
		m_backupdata = new UserData();
	}
}
