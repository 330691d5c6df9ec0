/*
 * Holds ship master data as WarShipInfo records in one static list, m_warshipInfoList, which every
 * lookup and edit in the class reads or changes. Records arrive in three ways. create() hands
 * DBAccess.loadDataBase a WarShipInfo factory for the bundled warship.bytes and then drops the
 * rows that checkLine rejects. createObject builds a record from a server ship_base_param, and
 * addInfo inserts or replaces single records by ID. setDataBase rebuilds the list from a cache
 * buffer in the field order getDataBase writes, an order that differs from the bundled file layout
 * parsed by WarShipInfo.create. Lookups by ID fall back to a shared dummy record, and
 * developdata_reset and developdata_set edit the three development slots in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DataBaseWarShip
{
	/// <summary>
	/// One ship row. The public m_ fields are written directly by createObject(ship_base_param), by
	/// setDataBase and by the development-slot methods, while create(byte[], int) goes through the
	/// properties; both paths reach the same storage.
	/// </summary>
	public class WarShipInfo : DBAccess.DataBaseStructInterface
	{
		public int m_id;									// ID
		public byte m_series;								// シリーズ番号 1:艦娘 2:特殊個体
		/// <summary>
		/// checkLine keeps a rarity 0 row only while its name is still exactly this default, and
		/// the shared dummy returned by searchIDInfo also carries it.
		/// </summary>
		public string m_name = "虛擬";						// 名前
		public int m_disposal = 0;							// 破棄シルバー
		public byte m_rarity;								// レアリティ 1:★ 2:★★ 3:★★★ 4:★★★★ 5:★★★★★ 6:★★★★★★
		public byte m_lasting;								// 耐久値
		public string m_weaponName = "武装ダミー";			// 武装名称
		/// <summary>
		/// This field and m_weaponCategory are shorts, but create(byte[], int) reads each from a
		/// single byte, so values from the bundled file fall in 0 to 255.
		/// </summary>
		public short m_weapon_range;						// 射程
		public short m_weaponCategory;						// 武装タイプ
		public int m_weapon_effect;							// 武器エフェクト
		public short m_weaponHit;							// 命中補正
		public byte m_wake;									// 対空値
		public int m_hp;									// HP  
		public short m_weaponPower;							// 火力
		public short m_defense;								// 装甲 
		public short m_response;							// 回避 
		public byte m_speed;								// 機関速力
		public short m_cost;								// COST
		public byte m_deployment;							// 配置
		public byte m_rightness;							// 正式
		public int m_ability1;								// 固有スキル１
		public int m_ability2;								// 固有スキル２
		public int m_ability3;								// 固有スキル３
		public byte m_developLv1;							// 最高開発Lv１
		public int m_developId1;							// 改造ID1
		public byte m_developLv2;							// 最高開発Lv２
		public int m_developId2;							// 改造ID2
		public byte m_developLv3;							// 最高開発Lv３
		public int m_developId3;							// 改造ID3
		public byte m_size;									// 艦のサイズ
		public int m_reference_id;							// 参照元ID
		public int m_suicide_id;							// 自爆アビリティーID
		public short m_crush_effect;						// 轟沈エフェクトID
		/// <summary>
		/// The bundled file does not hold this value: create(byte[], int) and createObject derive
		/// it from the ID. setDataBase restores the cached value.
		/// </summary>
		public short m_icon;								// 艦アイコンID
		/// <summary>
		/// This field and the two below are filled only by createObject(ship_base_param).
		/// create(byte[], int) and setDataBase leave them 0, and getDataBase does not write them.
		/// </summary>
		public byte m_sub_chara_num;						// 副官出撃数(1つ目)
		public byte m_leader_num;							// 出撃枠数
		public byte m_enable_leader_sub_seat;				// 副官搭乗の可否
		
		public WarShipInfo()
		{
			
		}
		
		public int ID	{	get{ return this.m_id;		}set{ this.m_id = value; }	}
		public byte Series	{	get{ return this.m_series;		}set{ this.m_series = value; }	}
		public string Name	{	get{ return this.m_name;		}set{ this.m_name = value; }	}
		public int Disposal	{	get{ return this.m_disposal;		}set{ this.m_disposal = value; }	}
		public byte Rarity	{	get{ return this.m_rarity;		}set{ this.m_rarity = value; }	}
		public byte Endurance	{	get{ return this.m_lasting;		}set{ this.m_lasting = value; }	}
		public string WeaponName	{	get{ return this.m_weaponName;		}set{ this.m_weaponName = value; }	}
		public short WeaponRange	{	get{ return this.m_weapon_range;		}set{ this.m_weapon_range = value; }	}
		public short WeaponCategory	{	get{ return this.m_weaponCategory;		}set{ this.m_weaponCategory = value; }	}
		public int WeaponEffect	{	get{ return this.m_weapon_effect;		}set{ this.m_weapon_effect = value; }	}
		public short WeaponHit	{	get{ return this.m_weaponHit;		}set{ this.m_weaponHit = value; }	}
		public byte Wake	{	get{ return this.m_wake;		}set{ this.m_wake = value; }	}
		public int HP	{	get{ return this.m_hp;		}set{ this.m_hp = value; }	}
		public short WeaponPower	{	get{ return this.m_weaponPower;		}set{ this.m_weaponPower = value; }	}
		public short Defense	{	get{ return this.m_defense;		}set{ this.m_defense = value; }	}
		public short Abs	{	get{ return this.m_response;		}set{ this.m_response = value; }	}
		public byte Speed	{	get{ return this.m_speed;		}set{ this.m_speed = value; }	}
		public short Cost	{	get{ return this.m_cost;		}set{ this.m_cost = value; }	}
		public byte Deployment	{	get{ return this.m_deployment;		}set{ this.m_deployment = value; }	}
		public byte Rightness	{	get{ return this.m_rightness;		}set{ this.m_rightness = value; }	}
		public int Ability1	{	get{ return this.m_ability1;		}set{ this.m_ability1 = value; }	}
		public int Ability2	{	get{ return this.m_ability2;		}set{ this.m_ability2 = value; }	}
		public int Ability3	{	get{ return this.m_ability3;		}set{ this.m_ability3 = value; }	}
		public byte DevlopLv1	{	get{ return this.m_developLv1;		}set{ this.m_developLv1 = value; }	}
		public byte DevlopLv2	{	get{ return this.m_developLv2;		}set{ this.m_developLv2 = value; }	}
		public byte DevlopLv3	{	get{ return this.m_developLv3;		}set{ this.m_developLv3 = value; }	}
		public int DevlopId1	{	get{ return this.m_developId1;		}set{ this.m_developId1 = value; }	}
		public int DevlopId2	{	get{ return this.m_developId2;		}set{ this.m_developId2 = value; }	}
		public int DevlopId3	{	get{ return this.m_developId3;		}set{ this.m_developId3 = value; }	}
		public byte Size	{	get{ return this.m_size;		}set{ this.m_size = value; }	}
		public short Icon { get { return this.m_icon; } set { this.m_icon = value; } }
		public int ReferenceID { get { return this.m_reference_id; } set { this.m_reference_id = value; } }
		public int Suicide { get { return this.m_suicide_id; } set { this.m_suicide_id = value; } }
		public short CrushEffect { get { return this.m_crush_effect; } set { this.m_crush_effect = value; } }
		/// <summary>
		/// Read-only, and only createObject sets the backing field, so records from the bundled
		/// file or the cache report 0.
		/// </summary>
		public byte LeaderNum { get { return this.m_leader_num; } }
		
		/// <summary>
		/// Parses one record of the bundled file starting at offset. Fields are read in a fixed
		/// order with BitConverter, which uses the machine's byte order, and each step advances
		/// offset by that field's width, so a record spans 153 bytes. The buffer must hold at least
		/// offset + 153 bytes. Inserting or reordering a read shifts every later field.
		/// </summary>
		public void create(byte[] buffer, int offset)
		{
			ID = System.BitConverter.ToInt32(buffer, offset); offset += sizeof(int);
			Series = buffer[offset]; offset += sizeof(byte);
			// 40 bytes of UTF-16 give up to 20 characters, and TrimEnd strips the null padding
			// together with the appended null. For example, a 6-character name followed by 28 zero
			// bytes comes back as those 6 characters.
			Name = (System.Text.Encoding.Unicode.GetString(buffer, offset, 40)+"\0").TrimEnd('\0'); offset += 40;
			Disposal = System.BitConverter.ToInt32(buffer, offset); offset += sizeof(int);
			Rarity = buffer[offset]; offset += sizeof(byte);
			Endurance = buffer[offset]; offset += sizeof(byte);
			WeaponName = (System.Text.Encoding.Unicode.GetString(buffer, offset, 40)+"\0").TrimEnd('\0'); offset += 40;
			WeaponRange = buffer[offset]; offset += sizeof(byte);
			WeaponCategory = buffer[offset]; offset += sizeof(byte);
			WeaponEffect = System.BitConverter.ToInt32(buffer, offset); offset += sizeof(int);
			WeaponHit = System.BitConverter.ToInt16(buffer, offset); offset += sizeof(short);
			Wake = buffer[offset]; offset += sizeof(byte);
			HP = System.BitConverter.ToInt32(buffer, offset); offset += sizeof(int);
			WeaponPower = System.BitConverter.ToInt16(buffer, offset); offset += sizeof(short);
			Defense = System.BitConverter.ToInt16(buffer, offset); offset += sizeof(short);
			Abs = System.BitConverter.ToInt16(buffer, offset); offset += sizeof(short);
			Speed = buffer[offset]; offset += sizeof(byte);
			Cost = System.BitConverter.ToInt16(buffer, offset); offset += sizeof(short);
			Deployment = buffer[offset]; offset += sizeof(byte);
			Rightness = buffer[offset]; offset += sizeof(byte);
			Ability1 = System.BitConverter.ToInt32(buffer, offset); offset += sizeof(int);
			Ability2 = System.BitConverter.ToInt32(buffer, offset); offset += sizeof(int);
			Ability3 = System.BitConverter.ToInt32(buffer, offset); offset += sizeof(int);
			DevlopLv1 = buffer[offset]; offset += sizeof(byte);
			DevlopId1 = System.BitConverter.ToInt32(buffer, offset); offset += sizeof(int);
			DevlopLv2 = buffer[offset]; offset += sizeof(byte);
			DevlopId2 = System.BitConverter.ToInt32(buffer, offset); offset += sizeof(int);
			DevlopLv3 = buffer[offset]; offset += sizeof(byte);
			DevlopId3 = System.BitConverter.ToInt32(buffer, offset); offset += sizeof(int);
			Size = buffer[offset]; offset += sizeof(byte);
			ReferenceID = System.BitConverter.ToInt32(buffer, offset); offset += sizeof(int);
			Suicide = System.BitConverter.ToInt32(buffer, offset); offset += sizeof(int);
			CrushEffect = System.BitConverter.ToInt16(buffer, offset); offset += sizeof(short);
			// The value is derived from the ID, not read. For example, ID 20012345 gives 12345 /
			// 100 = 123, and ID 1234567 gives 12345.
			this.Icon = (short)((this.ID % 20000000) / 100);

			// Stores the end position, start offset + 153, in the outer class's static field, so
			// it reflects only the most recently parsed record.
			m_byteSize = offset;
		}

		/// <summary>
		/// Parameterless factory that both create overloads of the outer class wrap in a
		/// DBAccess.createObject delegate.
		/// </summary>
		public	static object  createObject()
		{
			return new WarShipInfo();
		}

		/// <summary>
		/// Builds a record from a server ship_base_param by copying fields one to one, with four
		/// changes: the icon is derived from the ID, the name is cut at its first full-width
		/// bracket, deployment 0 becomes 4, and reference_id 20000000 becomes 0. The record is
		/// returned and not added to m_warshipInfoList.
		/// </summary>
		public static WarShipInfo createObject(PrilaLio.GameConnectProt.ship_base_param r)
		{
			WarShipInfo t_info = new WarShipInfo();

			//appli_item_id
			t_info.m_id = r.appli_item_id;
						
			//m_icon
			t_info.m_icon = (short)((t_info.m_id % 20000000) / 100);

			//series
			t_info.m_series = r.series;

			//name
			t_info.m_name = r.name;
			// A null server name stays null and replaces the default name. Otherwise only the text
			// before the first '［' is kept, so "Name［X］" becomes "Name", and a name without the
			// bracket is kept whole.
			if(t_info.m_name != null)
			{
				t_info.m_name = t_info.m_name.Split('［')[0];
			}
			
			//rarity
			t_info.m_rarity = r.rarity;

			//hp
			t_info.m_hp = r.hp;

			//lasting
			t_info.m_lasting = r.lasting;

			//weapon_name
			t_info.m_weaponName = r.weapon_name;


			//weapon_category
			t_info.m_weaponCategory = r.weapon_category;

			//weapon_hit
			t_info.m_weaponHit = r.weapon_hit;

			//weapon_power
			t_info.m_weaponPower = r.weapon_power;

			//weapon_category
			t_info.m_weaponCategory = r.weapon_category;

			//weapon_range
			t_info.m_weapon_range = r.weapon_range;

			//weapon_effect
			t_info.m_weapon_effect = r.weapon_effect;

			//wake
			t_info.m_wake = r.wake;

			//rightness
			t_info.m_rightness = r.rightness;

			//response
			t_info.m_response = r.response;

			//defense
			t_info.m_defense = r.defense;

			//speed
			t_info.m_speed = r.speed;

			//cost
			t_info.m_cost = r.cost;

			//deployment
			if(r.deployment == 0)
			{
				// A deployment of 0 from the server is stored as 4, so records built here never
				// hold 0 in this field.
				t_info.Deployment = 4;
			}
			else
			{
				t_info.m_deployment = r.deployment;
			}

			//disposal
			t_info.m_disposal = r.disposal_price;

			//ability1
			t_info.m_ability1 = r.ability1;

			//ability2
			t_info.m_ability2 = r.ability2;

			//ability3
			t_info.m_ability3 = r.ability3;

			//develop_lv1
			t_info.m_developLv1 = r.develop_lv1;

			//develop_id1
			t_info.m_developId1 = r.develop_id1;

			//develop_lv2
			t_info.m_developLv2 = r.develop_lv2;

			//develop_id2
			t_info.m_developId2 = r.develop_id2;

			//develop_lv3
			t_info.m_developLv3 = r.develop_lv3;

			//develop_id3
			t_info.m_developId3 = r.develop_id3;

			//size
			t_info.m_size = r.size;

			//reference_id
			if(r.reference_id == 20000000)
			{
				// Only the value 20000000 is turned into 0; every other reference_id is copied
				// unchanged.
				t_info.ReferenceID = 0;
			}
			else
			{
				t_info.ReferenceID = r.reference_id;
			}

			//suicide_id
			t_info.Suicide = r.suicide_id;

			//crush_effect
			t_info.CrushEffect = r.crash_effect;

			//subcrew_num
			t_info.m_sub_chara_num = r.subcrew_num;
			//leader_num
			t_info.m_leader_num = r.leader_num;
			//leader_sub_seat
			t_info.m_enable_leader_sub_seat = r.leader_sub_seat;

			return t_info;
		}

		/// <summary>
		/// Compares field by field and returns false at the first difference. m_name, m_weaponName,
		/// m_weapon_effect, m_reference_id, m_suicide_id, m_crush_effect and m_icon are not
		/// compared, so records that differ only in those count as equal. Neither argument may be
		/// null.
		/// </summary>
		public static bool comp(WarShipInfo info1,WarShipInfo info2)
		{
			if(info1.m_id !=	info2.m_id )				{ return false; }
			if(info1.m_series !=	info2.m_series )			{ return false; }
			if(info1.m_rarity !=	info2.m_rarity )			{ return false; }
			if(info1.m_size !=	info2.m_size )				{ return false; }
			if(info1.m_hp !=	info2.m_hp )				{ return false; }
			if(info1.m_lasting !=	info2.m_lasting )			{ return false; }
			if(info1.m_weapon_range !=	info2.m_weapon_range )		{ return false; }
			if(info1.m_weaponHit !=	info2.m_weaponHit )		{ return false; }
			if(info1.m_weaponPower !=	info2.m_weaponPower )		{ return false; }
			if(info1.m_weaponCategory !=	info2.m_weaponCategory )	{ return false; }
			if(info1.m_wake !=	info2.m_wake )				{ return false; }
			if(info1.m_rightness !=	info2.m_rightness )			{ return false; }
			if(info1.m_response != info2.m_response )			{ return false; }
			if(info1.m_defense !=	info2.m_defense )			{ return false; }
			if(info1.m_speed !=	info2.m_speed )				{ return false; }
			if(info1.m_cost !=	info2.m_cost )				{ return false; }
			if(info1.m_deployment !=	info2.m_deployment )		{ return false; }
			if(info1.m_disposal !=	info2.m_disposal )			{ return false; }
			if(info1.m_ability1 !=	info2.m_ability1 )			{ return false; }
			if(info1.m_ability2 !=	info2.m_ability2 )			{ return false; }
			if(info1.m_ability3 !=	info2.m_ability3 )			{ return false; }
			if(info1.m_developLv1 !=	info2.m_developLv1 )		{ return false; }
			if(info1.m_developId1 !=	info2.m_developId1 )		{ return false; }
			if(info1.m_developLv2 !=	info2.m_developLv2 )		{ return false; }
			if(info1.m_developId2 !=	info2.m_developId2 )		{ return false; }
			if(info1.m_developLv3 !=	info2.m_developLv3 )		{ return false; }
			if(info1.m_developId3 !=	info2.m_developId3 )		{ return false; }
			if(info1.m_size !=	info2.m_size )				{ return false; }
			if(info1.m_sub_chara_num !=	info2.m_sub_chara_num )		{ return false; }
			if(info1.m_leader_num !=	info2.m_leader_num )		{ return false; }
			if(info1.m_enable_leader_sub_seat !=	info2.m_enable_leader_sub_seat )		{ return false; }
			return true;
		}

		public void debug_dump()
		{
		}

		public int getSize()
		{
			return 0;
		}

		public byte[] getBytes()
		{
			return null;
		}
		
	}
	
    //< collection >
    // databaseからとった情報をfileからロードしたmap情報を取得して
    // 再度　構造体化していく
	public static List<WarShipInfo> 	m_warshipInfoList = new List<WarShipInfo>();

    // dummy情報データ
	private static DataBaseWarShip.WarShipInfo m_dummy = new DataBaseWarShip.WarShipInfo(); 

	/// <summary>
	/// Every WarShipInfo.create call overwrites this with the end offset of the record it just
	/// parsed; the value is shared by all instances.
	/// </summary>
	public static int						m_byteSize;

	//====================================================
	// 艦種
	//====================================================
	public enum Type
	{
		/// <summary>
		/// Max is 3, the number of members before it.
		/// </summary>
		Close = 0,
		Middle,
		Far,
		Max
	}

	/// <summary>
	/// Loads the file at path through DBAccess and returns its records without the checkLine filter
	/// and without touching m_warshipInfoList.
	/// </summary>
	public	static	WarShipInfo[]		create(string path)
	{
		return DBAccess.loadDataBase<WarShipInfo>(path, new DBAccess.createObject(WarShipInfo.createObject));
	}

	public static void create()
	{
		// Replaces the list wholesale with the contents of the bundled warship.bytes, so earlier
		// addInfo or setDataBase results are discarded.
		m_warshipInfoList = DBAccess.loadDataBase<WarShipInfo>(GameResourcesRoot.DATA_BASE_PATH+"warship.bytes", new DBAccess.createObject(WarShipInfo.createObject)).ToList();
		// The filter runs right after loading, so InfoNum and the lookups never see rows that
		// checkLine rejects.
		m_warshipInfoList.RemoveAll(checkLine);
	}

	/// <summary>
	/// Returns true, meaning remove, for a rarity 0 row whose name differs from the default name. A
	/// rarity 0 row that still holds the default name is kept, as is any row with rarity 1 or more.
	/// </summary>
	private static bool checkLine(WarShipInfo info)
	{
		if (info.Rarity == 0 && info.Name != "虛擬") { return true; }
		else { return false; }
	}

	/// <summary>
	/// Never returns null. A missing ID yields the shared m_dummy, whose ID is 0 and whose other
	/// fields hold the defaults, so a caller that modifies the result changes what every later miss
	/// returns.
	/// </summary>
	public static WarShipInfo	searchIDInfo(int id)
	{
		WarShipInfo ret = FindWarShipInfoValue(m_warshipInfoList, id);
		if (ret != null) { return ret; }
		return DataBaseWarShip.m_dummy;
	}

	/// <summary>
	/// Scans the list in order and returns the first entry with the ID, or null when none matches.
	/// If IDs are duplicated, the later entries are never found.
	/// </summary>
	public static WarShipInfo FindWarShipInfoValue(List<WarShipInfo> InfoList ,int id)
	{
		return InfoList.Find(info => info.ID == id);
	}

	public	static	int	InfoNum()
	{
		// A null list counts as empty.
		if (m_warshipInfoList != null) { return m_warshipInfoList.Count; }
		return 0;
	}

	/// <summary>
	/// Inserts info, or replaces the first entry with the same ID, so a call never adds a duplicate
	/// ID. Nothing happens if the list is null.
	/// </summary>
	public static void addInfo(WarShipInfo info)
	{
		if (m_warshipInfoList != null)
		{
			int index = m_warshipInfoList.FindIndex(i => i.ID == info.ID);
			if (index == -1)
			{
				m_warshipInfoList.Add(info);
			}
			else
			{
				m_warshipInfoList[index] = info;
			}
		}
	}

	///
	///初期化
	///
	public	static	void		clear()
	{
		// Clear keeps the same list object, so later addInfo or setDataBase calls still work
		// without calling create() again.
		if (m_warshipInfoList != null)
		{
			m_warshipInfoList.Clear();
			// Forces a full garbage collection right after the records are released.
			System.GC.Collect();
		}
	}

	/// <summary>
	/// Serialises every entry into one byte array, field by field through CacheCommon.createBuffer,
	/// with the two names passed a length of 40. This order, which includes the icon, differs from
	/// the bundled file layout and is the order setDataBase reads back, so any change must be made
	/// in both methods.
	/// </summary>
	public static byte[] getDataBase()
	{
		List<byte> ret = new List<byte>();

		for (int i = 0; i < m_warshipInfoList.Count; i++)
		{
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_id));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_icon));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_series));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_name, 40));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_rarity));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_hp));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_lasting));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_weaponName, 40));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_weaponCategory));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_weaponHit));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_weaponPower));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_weaponCategory));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_weapon_range));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_weapon_effect));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_wake));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_rightness));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_response));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_defense));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_speed));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_cost));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_deployment));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_disposal));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_ability1));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_ability2));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_ability3));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_developLv1));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_developId1));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_developLv2));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_developId2));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_developLv3));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_developId3));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].m_size));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].ReferenceID));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].Suicide));
			ret.AddRange(CacheCommon.createBuffer(m_warshipInfoList[i].CrushEffect));
		}
		
		return ret.ToArray();
	}
	
	/// <summary>
	/// Rebuilds the list from a buffer produced by getDataBase, starting at offset. Each loadBuffer
	/// call moves offset past its field through the out parameter and takes the current field value
	/// as its last argument. Reading continues until offset reaches the end of the buffer, so the
	/// bytes after offset must be whole records in getDataBase order.
	/// </summary>
	public static void setDataBase(byte[] buffer, int offset)
	{
		// The old entries are dropped first, so an empty remainder leaves the list empty.
		m_warshipInfoList.Clear();
		while (offset < buffer.Length)
		{
			// Each pass creates a new record; fields outside the cache format keep their defaults.
			WarShipInfo ret = new WarShipInfo();
			
			ret.m_id = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_id);
			ret.m_icon = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_icon);
			ret.m_series = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_series);
			ret.m_name = CacheCommon.loadBuffer(buffer, offset, 40, out offset, ret.m_name);
			ret.m_rarity = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_rarity);
			ret.m_hp = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_hp);
			ret.m_lasting = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_lasting);
			ret.m_weaponName = CacheCommon.loadBuffer(buffer, offset, 40, out offset, ret.m_weaponName);
			ret.m_weaponCategory = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_weaponCategory);
			ret.m_weaponHit = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_weaponHit);
			ret.m_weaponPower = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_weaponPower);
			ret.m_weaponCategory = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_weaponCategory);
			ret.m_weapon_range = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_weapon_range);
			ret.m_weapon_effect = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_weapon_effect);
			ret.m_wake = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_wake);
			ret.m_rightness = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_rightness);
			ret.m_response = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_response);
			ret.m_defense = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_defense);
			ret.m_speed = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_speed);
			ret.m_cost = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_cost);
			ret.m_deployment = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_deployment);
			ret.m_disposal = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_disposal);
			ret.m_ability1 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_ability1);
			ret.m_ability2 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_ability2);
			ret.m_ability3 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_ability3);
			ret.m_developLv1 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_developLv1);
			ret.m_developId1 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_developId1);
			ret.m_developLv2 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_developLv2);
			ret.m_developId2 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_developId2);
			ret.m_developLv3 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_developLv3);
			ret.m_developId3 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_developId3);
			ret.m_size = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.m_size);
			ret.ReferenceID= CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.ReferenceID );
			ret.Suicide = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.Suicide);
			ret.CrushEffect = CacheCommon.loadBuffer(buffer, offset, -1, out offset, ret.CrushEffect);

			m_warshipInfoList.Add(ret);
		}
	}
	
	/// <summary>
	/// 副官パラメータ開放
	/// </summary>
	public static void developdata_reset(int index = -1)
	{
		// Resets the three development slots to id 0 and level 0. Index -1 resets every entry, an
		// index from 0 to Count-1 resets that list position (not an ID), and any other index does
		// nothing. An empty list returns at once.
		if (m_warshipInfoList.Count == 0) { return; }

		if (index == -1)
		{
			for (int i = 0; i < m_warshipInfoList.Count; i++)
			{
				m_warshipInfoList[i].m_developId1 = 0;
				m_warshipInfoList[i].m_developId2 = 0;
				m_warshipInfoList[i].m_developId3 = 0;
				m_warshipInfoList[i].DevlopLv1 = 0;
				m_warshipInfoList[i].DevlopLv2 = 0;
				m_warshipInfoList[i].DevlopLv3 = 0;
			}
		}
		else if (index >= 0 && index < m_warshipInfoList.Count)
		{
			m_warshipInfoList[index].m_developId1 = 0;
			m_warshipInfoList[index].m_developId2 = 0;
			m_warshipInfoList[index].m_developId3 = 0;
			m_warshipInfoList[index].DevlopLv1 = 0;
			m_warshipInfoList[index].DevlopLv2 = 0;
			m_warshipInfoList[index].DevlopLv3 = 0;
		}
	}

	/// <summary>
	///副官パラメータ設定
	/// </summary>
	public	static void developdata_set(PrilaLio.GameConnectProt.develop_data data)
	{
		//人物のデータに情報を代入
		for (int i = 0; i < m_warshipInfoList.Count; i++)
		{
			// Every entry whose ID equals data.unit_id is updated, not only the first. The data
			// goes into the first slot whose id and level are both 0, checked in the order 1, 2,
			// 3, so with slot 1 filled a call fills slot 2. A slot with id 0 but a non-zero level
			// counts as taken, and when all three slots are taken the data is dropped.
			if (data.unit_id == m_warshipInfoList[i].ID)
			{
				//ID1がどっちも0
				if (m_warshipInfoList[i].DevlopId1 == 0
					&& m_warshipInfoList[i].DevlopLv1 == 0)
				{
					m_warshipInfoList[i].DevlopId1 = data.target_id;
					m_warshipInfoList[i].DevlopLv1 = data.lv;
				}
				//ID2がどっちも0
				else if (m_warshipInfoList[i].DevlopId2 == 0
					&& m_warshipInfoList[i].DevlopLv2 == 0)
				{
					m_warshipInfoList[i].DevlopId2 = data.target_id;
					m_warshipInfoList[i].DevlopLv2 = data.lv;
				}
				//ID3がどっちも0
				else if (m_warshipInfoList[i].DevlopId3 == 0
					&& m_warshipInfoList[i].DevlopLv3 == 0)
				{
					m_warshipInfoList[i].DevlopId3 = data.target_id;
					m_warshipInfoList[i].DevlopLv3 = data.lv;
				}
			}
		}
	}
}
