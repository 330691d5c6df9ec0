// Data kept on the device: account, ticket, options, selections; saved to a local file, and the ticket requests.
using System;
using System.IO;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

public class LocalSaveData
{
	public delegate void Callback();

	public enum PRESENT_SAVE_FORMAT_TYPE
	{
		NONE,
		CARD,
		STAMINA,
	}

	public enum USER_SE
	{
		CURSOL_ON,
		CURSOL_CANCEL,
	}

	/// 保存ファイル(FileWriter を通さず System.IO で読み書きする)
	public static string SAVE_FILE_PATH { get { return Path.Combine(Application.persistentDataPath, "local_save.dat"); } }

	//-----------------------------
	// アカウント
	//-----------------------------
	public static int user_id;
	public static string user_account;
	public static string password;
	public static int is_login;
	public static DateTime m_loginTime;
	/// <summary>
	/// Terminal id. Empty means it has not yet been created or loaded. init leaves it untouched, so
	/// it survives a reset.
	/// </summary>
	private static string term_id = string.Empty;
	/// <summary>
	/// Ticket for the next write request; null means none is held, which is what isTicket reports.
	/// </summary>
	private static string m_ticketID = null;
	private static DateTime m_loginCheckTime;

	//-----------------------------
	// オプション
	//-----------------------------
	public static byte mute;
	public static float bgm_volume;
	public static float se_volume;
	public static bool battleEventSkip;
	public static byte m_push_all;
	public static byte m_push_en;
	public static byte m_push_flea_market;
	public static byte m_push_friend;
	public static byte m_push_gasha_shop;
	public static byte m_push_notice;
	public static byte m_push_quest;

	//-----------------------------
	// 選択状態・その他
	//-----------------------------
	public static byte operator_id;
	public static string operator_itemid;
	public static byte homebase_id;
	public static int m_selectForceOffset;
	public static byte m_en_select;
	public static string m_raidbossStageID;
	public static string m_raidbossStageIndex;
	public static int m_tutorialGcoroEnd;
	public static string master_version;
	public static string cashMessage;
	public static bool m_codeOpen;
	public static bool m_androidPuchaseConsume;

	/// <summary>
	/// Two shared managers created when the class is first used; init does not recreate them.
	/// </summary>
	public static ValteRioCpkManager m_graphicCpkManager = new ValteRioCpkManager("Graphic");
	public static ValteRioCpkManager m_soundCpkManager = new ValteRioCpkManager("Sound");

	static LocalSaveData()
	{
		// The static constructor applies the defaults before any field is read, so a missing save
		// file still leaves usable values.
		init();
	}

	/// 端末IDを除いて初期値に戻す
	public static void init()
	{
		user_id = 0;
		user_account = string.Empty;
		password = string.Empty;
		is_login = 0;
		m_loginTime = DateTime.MinValue;
		m_ticketID = null;
		m_loginCheckTime = DateTime.MinValue;
		mute = 0;
		bgm_volume = 1f;
		se_volume = 1f;
		battleEventSkip = false;
		m_push_all = m_push_en = m_push_flea_market = m_push_friend = m_push_gasha_shop = m_push_notice = m_push_quest = 1;
		operator_id = 1;
		operator_itemid = "0";
		homebase_id = 1;
		m_selectForceOffset = 0;
		m_en_select = 0;
		// save_file never writes these raid-boss selections or cashMessage, so they hold these
		// defaults after every start.
		m_raidbossStageID = "-1";
		m_raidbossStageIndex = "-1";
		m_tutorialGcoroEnd = 0;
		master_version = "0";
		cashMessage = string.Empty;
		m_codeOpen = true;
		m_androidPuchaseConsume = true;
	}

	public static int getUserID()
	{
		return user_id;
	}

	public static void setUserID(int id)
	{
		user_id = id;
	}

	/// 端末ID(無ければ作る)
	public static string getTermID()
	{
		if (term_id == string.Empty) {
			// The "N" format gives 32 hex digits without hyphens. The id persists across runs only
			// once save_file has written it.
			term_id = Guid.NewGuid().ToString("N");
		}
		return term_id;
	}

	public static byte getOperator()
	{
		return operator_id;
	}

	public static void setOperator(byte id)
	{
		operator_id = id;
	}

	public static byte getHomebase()
	{
		return homebase_id;
	}

	public static void setHomebase(byte id)
	{
		homebase_id = id;
	}

	/// オペレーターに設定しているキャラクタか
	public static bool isOpratorCheck(string item_id)
	{
		return operator_itemid == item_id;
	}

	/// 前回のログインチェックと日付が変わっていればチェックする
	public static bool isLoginCheck(DateTime now)
	{
		// Compares calendar dates only. The initial MinValue makes the first check of a run true
		// unless a saved value was loaded.
		return now.Date != m_loginCheckTime.Date;
	}

	public static void updateLoginCheckTime(DateTime time)
	{
		m_loginCheckTime = time;
	}

	//-----------------------------
	// チケット(書き込み系の通信の前に取得し 使ったら消す)
	//-----------------------------
	public static string getTicketID()
	{
		return m_ticketID;
	}

	public static void deleteTicketID()
	{
		m_ticketID = null;
	}

	public static bool isTicket()
	{
		return m_ticketID != null;
	}

	/// <summary>
	/// Always requests a ticket. callback runs only from the error handler, when the ticket request
	/// fails.
	/// </summary>
	public static NetworkThreadObject createGetTicketThread(MenuScene manager, bool dummy, Callback callback = null, bool errorSuccess = false, string errorMessage = "")
	{
		return createTicketThread(manager, () => true, dummy, callback, errorSuccess, errorMessage);
	}

	public static NetworkThreadObject createGetTicketThread2(MenuScene manager, bool dummy)
	{
		return createTicketThread(manager, () => true, dummy, null, false, string.Empty);
	}

	/// check が false を返したときは取得しない
	public static NetworkThreadObject createGetTicketThread3(MenuScene manager, Func<bool> check, bool dummy)
	{
		return createTicketThread(manager, check, dummy, null, false, string.Empty);
	}

	private static NetworkThreadObject createTicketThread(MenuScene manager, Func<bool> check, bool dummy, Callback callback, bool errorSuccess, string errorMessage)
	{
		return new NetworkThreadObject(() => {
			// A false check yields no query object, so no ticket request is built.
			if (!check()) {
				return null;
			}
			ticket_Q q = new ticket_Q();
			q.user_id = getUserID();
			q.term_id = getTermID();
			return q;
		}, manager.createSuccessCall((GssProtocolBase r) => {
			// A null response returns without touching m_ticketID. Only success == 1 stores the
			// returned ticket; any other value leaves the previous ticket in place.
			if (r == null) {
				return;
			}
			ticket_R res = (ticket_R)r;
			if (res.success == 1) {
				m_ticketID = res.ticket_id;
			}
		}), manager.createErrorCall(() => {
			if (callback != null) {
				callback();
			}
		}), dummy, 200, 0, errorSuccess, errorMessage);
	}

	//-----------------------------
	// ファイル(無ければ初回起動)
	//-----------------------------
	public static void save_file()
	{
		// File.Create truncates any existing file. Fields are written in a fixed order that
		// load_file reads back one for one, so adding, removing or reordering a field here needs
		// the same change there. BinaryWriter.Write(string) throws on null, so every string field
		// must be non-null when saving.
		using (BinaryWriter w = new BinaryWriter(File.Create(SAVE_FILE_PATH))) {
			w.Write(user_id); w.Write(user_account); w.Write(password); w.Write(getTermID());
			// DateTime values are stored as Ticks and rebuilt with new DateTime(ticks), so their
			// Kind is not kept.
			w.Write(is_login); w.Write(m_loginTime.Ticks); w.Write(m_loginCheckTime.Ticks);
			w.Write(mute); w.Write(bgm_volume); w.Write(se_volume); w.Write(battleEventSkip);
			w.Write(m_push_all); w.Write(m_push_en); w.Write(m_push_flea_market); w.Write(m_push_friend);
			w.Write(m_push_gasha_shop); w.Write(m_push_notice); w.Write(m_push_quest);
			w.Write(operator_id); w.Write(operator_itemid); w.Write(homebase_id);
			w.Write(m_selectForceOffset); w.Write(m_en_select); w.Write(m_tutorialGcoroEnd);
			w.Write(master_version); w.Write(m_codeOpen); w.Write(m_androidPuchaseConsume);
		}
	}

	public static void load_file()
	{
		// No file means a first start, and the values set by init remain.
		if (!File.Exists(SAVE_FILE_PATH)) {
			return;
		}
		using (BinaryReader r = new BinaryReader(File.OpenRead(SAVE_FILE_PATH))) {
			// Each Read matches the type written at the same position: mute is a byte and comes
			// back with ReadByte, while the volumes were written as float and return through
			// ReadSingle. A file shorter than expected makes a read throw, leaving the remaining
			// fields at their current values.
			user_id = r.ReadInt32(); user_account = r.ReadString(); password = r.ReadString(); term_id = r.ReadString();
			is_login = r.ReadInt32(); m_loginTime = new DateTime(r.ReadInt64()); m_loginCheckTime = new DateTime(r.ReadInt64());
			mute = r.ReadByte(); bgm_volume = r.ReadSingle(); se_volume = r.ReadSingle(); battleEventSkip = r.ReadBoolean();
			m_push_all = r.ReadByte(); m_push_en = r.ReadByte(); m_push_flea_market = r.ReadByte(); m_push_friend = r.ReadByte();
			m_push_gasha_shop = r.ReadByte(); m_push_notice = r.ReadByte(); m_push_quest = r.ReadByte();
			operator_id = r.ReadByte(); operator_itemid = r.ReadString(); homebase_id = r.ReadByte();
			m_selectForceOffset = r.ReadInt32(); m_en_select = r.ReadByte(); m_tutorialGcoroEnd = r.ReadInt32();
			master_version = r.ReadString(); m_codeOpen = r.ReadBoolean(); m_androidPuchaseConsume = r.ReadBoolean();
		}
	}

	public static void delete_file()
	{
		// Only the file is removed; the fields in memory keep their values until init is called.
		if (File.Exists(SAVE_FILE_PATH)) {
			File.Delete(SAVE_FILE_PATH);
		}
	}
}
