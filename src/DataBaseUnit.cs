/*
 * Keeps unit records in one static list and moves them between a fixed-layout binary file, server
 * protocol records and a flat cache byte array. The static create() loads the file through
 * DBAccess, with UnitInfo.createObject as the factory, and then drops records whose rarity is 0
 * unless they carry the default name. Lookups, upserts and the per-user growth slots all work on
 * that same list, so every caller sees one shared table. getDataBase and setDataBase must write
 * and read the fields in the same order, because the cache stream carries no field tags.
 * developdata_reset empties the growth slots that developdata_set fills in order.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;



/// <summary>
/// Apart from the nested record type, every member here is static and works on m_unitInfoList, so
/// there is one table per process.
/// </summary>
public class DataBaseUnit {
	//--------------------------------------------------------------------
	/// <summary>
	/// ユニット情報
	/// </summary>
	public class UnitInfo : DBAccess.DataBaseStructInterface {
		public int   m_id = 0;
		public byte  m_series = 0;
		/// <summary>
		/// This default name is also the marker the static create() uses to keep rarity-0 records,
		/// so changing the literal changes which rows survive loading.
		/// </summary>
		public string m_name = "虛擬";
		public int   m_disposal = 0;
		public byte  m_rarity = 0;
		public byte  m_lasting = 0;
		/// <summary>
		/// A record built by createObjectContainer keeps this default weapon name, because nothing
		/// there assigns one.
		/// </summary>
		public string m_weaponName = "武装ダミー";
		/// <summary>
		/// Declared as short, but create fills it from a single byte, so file values only ever
		/// range from 0 to 255.
		/// </summary>
		public short m_weapon_range = 0;
		public short m_weaponCategory = 0;
		public int   m_weapon_effect = 0;
		public short m_weaponHit = 0;
		public byte  m_wake = 0;
		public int   m_hp = 0;
		public short m_weaponPower = 0;
		public short m_defense = 0;
		public short m_response = 0;
		public byte  m_speed = 0;
		public short m_cost = 0;
		public byte  m_rightness = 0;
		/// <summary>
		/// Ability1 to Ability3 come from the binary file and the cache stream; Ability4 and
		/// Ability5 are set only from the server record in createObject(r).
		/// </summary>
		public int   m_ability1 = 0;
		public int   m_ability2 = 0;
		public int   m_ability3 = 0;
		public int   m_ability4 = 0;
		public int   m_ability5 = 0;
		/// <summary>
		/// The three level/id pairs are growth slots; a slot counts as free only when both its
		/// level and its id are 0 (see developdata_set).
		/// </summary>
		public byte  m_developLv1 = 0;
		public int   m_developId1 = 0;
		public byte  m_developLv2 = 0;
		public int   m_developId2 = 0;
		public byte  m_developLv3 = 0;
		public int   m_developId3 = 0;
		public byte  m_size = 0;
		public int   m_reference_id = 0;
		public int   m_suicide_id = 0;
		public short m_crush_effect = 0;
		/// <summary>
		/// Never read from any stream: it is derived from the ID in create and createObject(r), and
		/// it stays 0 after setDataBase.
		/// </summary>
		public short m_icon = 0;

		//--------------------------------------------------------------------
		public int ID {
			get {
				return( this.m_id);
			}
			set {
				this.m_id = value;
			}
		}
		//--------------------------------------------------------------------
		public byte Series {
			get {
				return( this.m_series);
			}
			set {
				this.m_series = value;
			}
		}
		//--------------------------------------------------------------------
		public string Name {
			get {
				return( this.m_name);
			}
			set {
				this.m_name = value;
			}
		}
		//--------------------------------------------------------------------
		public int Disposal {
			get {
				return( this.m_disposal);
			}
			set {
				this.m_disposal = value;
			}
		}
		//--------------------------------------------------------------------
		public byte Rarity {
			get {
				return( this.m_rarity);
			}
			set {
				this.m_rarity = value;
			}
		}
		//--------------------------------------------------------------------
		public byte Endurance {
			// Endurance is stored in m_lasting, which createObject(r) and comp use directly, so
			// both names refer to the same value.
			get {
				return( this.m_lasting);
			}
			set {
				this.m_lasting = value;
			}
		}
		//--------------------------------------------------------------------
		public string WeaponName {
			get {
				return( this.m_weaponName);
			}
			set {
				this.m_weaponName = value;
			}
		}
		//--------------------------------------------------------------------
		public short WeaponRange {
			get {
				return( this.m_weapon_range);
			}
			set {
				this.m_weapon_range = value;
			}
		}
		//--------------------------------------------------------------------
		public short WeaponCategory {
			get {
				return( this.m_weaponCategory);
			}
			set {
				this.m_weaponCategory = value;
			}
		}
		//--------------------------------------------------------------------
		public int WeaponEffect {
			get {
				return( this.m_weapon_effect);
			}
			set {
				this.m_weapon_effect = value;
			}
		}
		//--------------------------------------------------------------------
		public short WeaponHit {
			get {
				return( this.m_weaponHit);
			}
			set {
				this.m_weaponHit = value;
			}
		}
		//--------------------------------------------------------------------
		public byte Wake {
			get {
				return( this.m_wake);
			}
			set {
				this.m_wake = value;
			}
		}
		//--------------------------------------------------------------------
		public int HP {
			get {
				return( this.m_hp);
			}
			set {
				this.m_hp = value;
			}
		}
		//--------------------------------------------------------------------
		public short WeaponPower {
			get {
				return( this.m_weaponPower);
			}
			set {
				this.m_weaponPower = value;
			}
		}
		//--------------------------------------------------------------------
		public short Defense {
			get {
				return( this.m_defense);
			}
			set {
				this.m_defense = value;
			}
		}
		//--------------------------------------------------------------------
		public short Abs {
			get {
				// Abs is stored in m_response; createObject(r) fills that field from the record's
				// response value.
				return( this.m_response);
			}
			set {
				this.m_response = value;
			}
		}
		//--------------------------------------------------------------------
		public byte Speed {
			get {
				return( this.m_speed);
			}
			set {
				this.m_speed = value;
			}
		}
		//--------------------------------------------------------------------
		public short Cost {
			get {
				return( this.m_cost);
			}
			set {
				this.m_cost = value;
			}
		}
		//--------------------------------------------------------------------
		public byte Rightness {
			get {
				return( this.m_rightness);
			}
			set {
				this.m_rightness = value;
			}
		}
		//--------------------------------------------------------------------
		public int Ability1 {
			get {
				return( this.m_ability1);
			}
			set {
				this.m_ability1 = value;
			}
		}
		//--------------------------------------------------------------------
		public int Ability2 {
			get {
				return( this.m_ability2);
			}
			set {
				this.m_ability2 = value;
			}
		}
		//--------------------------------------------------------------------
		public int Ability3 {
			get {
				return( this.m_ability3);
			}
			set {
				this.m_ability3 = value;
			}
		}
		//--------------------------------------------------------------------
		public int Ability4 {
			get {
				return( this.m_ability4);
			}
			set {
				this.m_ability4 = value;
			}
		}
		//--------------------------------------------------------------------
		public int Ability5 {
			get {
				return( this.m_ability5);
			}
			set {
				this.m_ability5 = value;
			}
		}
		//--------------------------------------------------------------------
		public byte DevlopLv1 {
			get {
				return( this.m_developLv1);
			}
			set {
				this.m_developLv1 = value;
			}
		}
		//--------------------------------------------------------------------
		public byte DevlopLv2 {
			get {
				return( this.m_developLv2);
			}
			set {
				this.m_developLv2 = value;
			}
		}
		//--------------------------------------------------------------------
		public byte DevlopLv3 {
			get {
				return( this.m_developLv3);
			}
			set {
				this.m_developLv3 = value;
			}
		}
		//--------------------------------------------------------------------
		public int DevlopId1 {
			get {
				return( this.m_developId1);
			}
			set {
				this.m_developId1 = value;
			}
		}
		//--------------------------------------------------------------------
		public int DevlopId2 {
			get {
				return( this.m_developId2);
			}
			set {
				this.m_developId2 = value;
			}
		}
		//--------------------------------------------------------------------
		public int DevlopId3 {
			get {
				return( this.m_developId3);
			}
			set {
				this.m_developId3 = value;
			}
		}
		//--------------------------------------------------------------------
		public byte Size {
			get {
				return( this.m_size);
			}
			set {
				this.m_size = value;
			}
		}
		//--------------------------------------------------------------------
		public short Icon {
			get {
				return( this.m_icon);
			}
			set {
				this.m_icon = value;
			}
		}
		//--------------------------------------------------------------------
		public int ReferenceID {
			get {
				return( this.m_reference_id);
			}
			set {
				this.m_reference_id = value;
			}
		}
		//--------------------------------------------------------------------
		public int Suicide {
			get {
				return( this.m_suicide_id);
			}
			set {
				this.m_suicide_id = value;
			}
		}
		//--------------------------------------------------------------------
		public short CrushEffect {
			get {
				return( this.m_crush_effect);
			}
			set {
				this.m_crush_effect = value;
			}
		}
		//--------------------------------------------------------------------
		public void create( byte[] buffer, int offset) {
			// ID
			this.ID = BitConverter.ToInt32( buffer, offset);
			// Each read advances offset by the width just consumed, so the order of reads fixes
			// the record layout: 182 bytes in total, from the 4-byte ID to the 2-byte crush
			// effect.
			offset += sizeof(int);

			// シリーズ番号
			this.Series = buffer[offset];
			offset += sizeof(byte);

			// 名前
			this.Name = (Encoding.Unicode.GetString( buffer, offset, 70) + "\0").TrimEnd('\0');
			offset += 35*2;

			// 廃却金
			this.Disposal = BitConverter.ToInt32( buffer, offset);
			offset += sizeof(int);

			// レアリティ
			this.Rarity = buffer[offset];
			offset += sizeof(byte);

			// 耐久力
			this.Endurance = buffer[offset];
			offset += sizeof(byte);

			// 武装名
			this.WeaponName = (Encoding.Unicode.GetString( buffer, offset, 40) + "\0").TrimEnd('\0');
			offset += 20*2;

			// 武器射程
			this.WeaponRange = buffer[offset];
			offset += sizeof(byte);
			// 武器種別
			this.WeaponCategory = buffer[offset];
			offset += sizeof(byte);
			// 武器対象効果
			this.WeaponEffect = BitConverter.ToInt32( buffer, offset);
			offset += sizeof(int);
			// 武器命中率補正
			this.WeaponHit = BitConverter.ToInt16( buffer, offset);
			offset += sizeof(short);

			// 覚醒回数
			this.Wake = buffer[offset];
			offset += sizeof(byte);

			// HP
			this.HP = BitConverter.ToInt32( buffer, offset);
			offset += sizeof(int);

			// 武器威力
			this.WeaponPower = BitConverter.ToInt16( buffer, offset);
			offset += sizeof(short);
			// 防御力
			this.Defense = BitConverter.ToInt16( buffer, offset);
			offset += sizeof(short);
			// 対人力
			this.Abs = BitConverter.ToInt16( buffer, offset);
			offset += sizeof(short);
			// 移動力
			this.Speed = buffer[offset];
			offset += sizeof(byte);

			// 配備コスト
			this.Cost = BitConverter.ToInt16( buffer, offset);
			offset += sizeof(Int16);

			// 正義ポイント
			this.Rightness = buffer[offset];
			offset += sizeof(byte);

			// 特殊能力１
			this.Ability1 = BitConverter.ToInt32( buffer, offset);
			offset += sizeof(int);
			// 特殊能力２
			this.Ability2 = BitConverter.ToInt32( buffer, offset);
			offset += sizeof(int);
			// 特殊能力３
			this.Ability3 = BitConverter.ToInt32( buffer, offset);
			offset += sizeof(int);

			// 育成価値表（武器）
			this.DevlopLv1 = buffer[offset];
			offset += sizeof(byte);
			this.DevlopId1 = BitConverter.ToInt32( buffer, offset);
			offset += sizeof(int);
			// 育成価値表（耐久力）
			this.DevlopLv2 = buffer[offset];
			offset += sizeof(byte);
			this.DevlopId2 = BitConverter.ToInt32( buffer, offset);
			offset += sizeof(int);
			// 育成価値表（特殊能力１）
			this.DevlopLv3 = buffer[offset];
			offset += sizeof(byte);
			this.DevlopId3 = BitConverter.ToInt32( buffer, offset);
			offset += sizeof(int);

			// ユニットの大きさ
			this.Size = buffer[offset];
			offset += sizeof(byte);

			// 参照ID
			this.ReferenceID = BitConverter.ToInt32( buffer, offset);
			offset += sizeof(int);

			// 自爆ダメージ
			this.Suicide = BitConverter.ToInt32( buffer, offset);
			offset += sizeof(Int32);

			// 衝突効果
			this.CrushEffect = BitConverter.ToInt16( buffer, offset);
			offset += sizeof(Int16);

			// Icon is computed, not read: for example, ID 30012345 gives 30012345 % 30000000 =
			// 12345, and 12345 / 100 = 123.
			this.Icon = (short)((this.ID % 30000000) / 100);
			// サイズを保存
			DataBaseUnit.m_byteSize = offset;

		}
		//--------------------------------------------------------------------
		/// <summary>
		/// 独自
		/// </summary>
		/// <returns></returns>
		public static object createObject() {
			// Parameterless factory handed to DBAccess.loadDataBase; it returns a record holding
			// only defaults, which create then fills.
			return new DataBaseUnit.UnitInfo();
		}
		//--------------------------------------------------------------------
		/// <summary>
		/// 強化支援追加情報
		/// </summary>
		/// <returns></returns>
		public static UnitInfo createObject( PrilaLio.GameConnectProt.unit_base_param r) {
			// Builds a record from a server record. The growth slots are left at 0 so that
			// developdata_set can fill them afterwards.
			UnitInfo unit = new UnitInfo();

			unit.m_id = r.appli_item_id;
			// Same ID-to-icon rule as in create, e.g. ID 30045600 gives icon 456.
			unit.m_icon = (short)((unit.m_id % 30000000) / 100);
			unit.m_series = r.series;

			// 名前
			unit.m_name = r.name;
			if( unit.m_name != null) {
				// Keeps only the text before the first full-width bracket, e.g. "Name［X］" becomes
				// "Name". A name without the bracket is kept whole, and a null name stays null.
				unit.m_name = unit.m_name.Split('［')[0];
			}

			// レアリティ
			unit.m_rarity = r.rarity;

			// HP
			unit.m_hp = r.hp;

			// 耐久力
			unit.m_lasting = r.lasting;

			// 武装名
			unit.m_weaponName = r.weapon_name;
			// 攻撃力
			unit.m_weaponCategory = r.weapon_category;
			unit.m_weaponHit = r.weapon_hit; 
			unit.m_weaponPower = r.weapon_power;
			unit.m_weaponCategory = r.weapon_category;
			unit.m_weapon_range = r.weapon_range;
			unit.m_weapon_effect = r.weapon_effect; 
			// 覚醒回数
			unit.m_wake = r.wake;
			// 正義ポイント
			unit.m_rightness = r.rightness;
			// 対人力
			unit.m_response = r.response;
			// 防衛力
			unit.m_defense = r.defense;
			// 移動力
			unit.m_speed = r.speed;
			// 配備コスト
			unit.m_cost = r.cost;

			// 廃却金
			unit.m_disposal = r.disposal_price;
			// 特殊能力
			unit.m_ability1 = r.ability1;
			unit.m_ability2 = r.ability2;
			unit.m_ability3 = r.ability3;
			unit.m_ability4 = r.ability4;
			unit.m_ability5 = r.ability5;
			// 大きさ
			unit.m_size = r.size;
			// 参照ID
			unit.m_reference_id = r.reference_id == 30000000 ? 0 : r.reference_id ;
			// 自爆ID
			unit.Suicide = r.suicide_id;
			// 衝突効果
			unit.CrushEffect = r.crash_effect;
			return( unit);
		}
		//--------------------------------------------------------------------
		/// <summary>
		/// ユニット格納プレハブ
		/// </summary>
		/// <returns></returns>
		public static UnitInfo createObjectContainer( int id, int hp) {
			// Builds a placeholder record with only ID, HP, defense 10 and size 4 set; every other
			// field keeps its class default, including the default name.
			UnitInfo unit = new UnitInfo();

			// ID
			unit.m_id = id;
			// HP
			unit.m_hp = hp;
			// 防衛力
			unit.m_defense = 10;
			// 大きさ
			unit.m_size = 4; // LL

			return( unit);
		}
		//--------------------------------------------------------------------
		/// <summary>
		/// 比較
		/// </summary>
		public static bool comp( UnitInfo info1, UnitInfo info2) {
			// Compares by value, field by field, and returns false at the first difference. A null
			// on either side gives false, even when both are null.
			if( info1 == null || info2 == null) {
				return( false);
			}
			// Name, WeaponName, ReferenceID, Suicide, CrushEffect and Icon take no part, so two
			// records that differ only in those fields compare as equal.
			if( info1.m_id != info2.m_id) {
				return( false);
			}
			if( info1.m_series != info2.m_series) {
				return( false);
			}
			if( info1.m_rarity != info2.m_rarity) {
				return( false);
			}
			if( info1.m_size != info2.m_size) {
				return( false);
			}
			if( info1.m_hp != info2.m_hp) {
				return( false);
			}
			if( info1.m_lasting != info2.m_lasting) {
				return( false);
			}
			if( info1.m_weapon_range != info2.m_weapon_range) {
				return( false);
			}
			if( info1.m_weaponHit != info2.m_weaponHit) {
				return( false);
			}
			if( info1.m_weaponPower != info2.m_weaponPower) {
				return( false);
			}
			if( info1.m_weapon_effect != info2.m_weapon_effect) {
				return( false);
			}
			if( info1.m_weaponCategory != info2.m_weaponCategory) {
				return( false);
			}
			if( info1.m_wake != info2.m_wake) {
				return( false);
			}
			if( info1.m_rightness != info2.m_rightness) {
				return( false);
			}
			if( info1.m_response != info2.m_response) {
				return( false);
			}
			if( info1.m_defense != info2.m_defense) {
				return( false);
			}
			if( info1.m_speed != info2.m_speed) {
				return( false);
			}
			if( info1.m_cost != info2.m_cost) {
				return( false);
			}
			if( info1.m_disposal != info2.m_disposal) {
				return( false);
			}
			if( info1.m_ability1 != info2.m_ability1) {
				return( false);
			}
			if( info1.m_ability2 != info2.m_ability2) {
				return( false);
			}
			if( info1.m_ability3 != info2.m_ability3) {
				return( false);
			}
			if( info1.m_ability4 != info2.m_ability4) {
				return( false);
			}
			if( info1.m_ability5 != info2.m_ability5) {
				return( false);
			}
			// The growth slots are compared too, so a record that has user growth data applied no
			// longer matches a freshly loaded copy of itself.
			if( info1.m_developLv1 != info2.m_developLv1) {
				return( false);
			}
			if( info1.m_developId1 != info2.m_developId1) {
				return( false);
			}
			if( info1.m_developLv2 != info2.m_developLv2) {
				return( false);
			}
			if( info1.m_developId2 != info2.m_developId2) {
				return( false);
			}
			if( info1.m_developLv3 != info2.m_developLv3) {
				return( false);
			}
			if( info1.m_developId3 != info2.m_developId3) {
				return( false);
			}
			if( info1.m_size != info2.m_size) {
				return( false);
			}
			return( true);
		}
		//--------------------------------------------------------------------
		public void debug_dump() {
		}
		//--------------------------------------------------------------------
		//--------------------------------------------------------------------
		public int getSize() { return( 0);}
		public byte[] getBytes() { return( null);}
	}

	/// <summary>
	/// The one shared table that every static method below reads and changes; it is replaced as a
	/// whole by create() and emptied in place by clear and setDataBase.
	/// </summary>
	public static List<UnitInfo> m_unitInfoList = new List<UnitInfo>();
	/// <summary>
	/// Shared fallback that searchIDInfo returns for unknown IDs, so any change a caller makes to
	/// it shows up on every later miss.
	/// </summary>
	public static UnitInfo m_dummy = new UnitInfo();
	/// <summary>
	/// Written by UnitInfo.create each time a record is parsed; it holds the end offset of the most
	/// recent record.
	/// </summary>
	public static int m_byteSize = 0;
	//--------------------------------------------------------------------
	public static UnitInfo[] create( string path) {
		// Loads a file into an array without touching m_unitInfoList, so callers can read a table
		// without replacing the shared one.
		return( DBAccess.loadDataBase<UnitInfo>( path, UnitInfo.createObject));
	}
	//--------------------------------------------------------------------
	//--------------------------------------------------------------------
	public static void create() {
		// Replaces the shared list, so earlier upserts and growth data are lost; call
		// developdata_set again after reloading.
		m_unitInfoList = DBAccess.loadDataBase<UnitInfo>( GameResourcesRoot.DATA_BASE_PATH + "unit.bytes", UnitInfo.createObject).ToList();
		//サーバとDBファイルのずれを修正（Rarity未設定のデータを除外）
		m_unitInfoList.RemoveAll((info) =>
		{
			// A record is dropped only when its rarity is 0 and its name differs from the default;
			// a rarity-0 record that still has the default name is kept.
			if (info.Rarity == 0 && info.Name != "虛擬")
				return true;

			return false;
		});
	}
	//--------------------------------------------------------------------
	//--------------------------------------------------------------------
	public static UnitInfo searchIDInfo( int id) {
		// Linear scan that returns the first record with a matching ID; if IDs repeat, later
		// duplicates are never returned here.
		UnitInfo unit = m_unitInfoList.Find( info => info.ID == id);
		if( unit != null) {
			return( unit);
		}

		// Returns m_dummy instead of null, so callers get default values rather than having to
		// handle a missing record.
		return( m_dummy);
	}
	//--------------------------------------------------------------------
	public static int InfoNum() {
		if( m_unitInfoList != null) {
			// Returns the count after the load filter, and 0 if the list reference is null.
			return( m_unitInfoList.Count);
		}

		return( 0);
	}
	//--------------------------------------------------------------------
	public static void addInfo( UnitInfo info) {
		if( m_unitInfoList != null) {
			// Upsert by ID: the first record with the same ID is replaced in place, keeping its
			// position; otherwise the new record is appended to the end.
			int findIndex = m_unitInfoList.FindIndex( i => i.ID == info.ID);

			if( findIndex == -1) {
				m_unitInfoList.Add( info);
			}
			else {
				m_unitInfoList[findIndex] = info;
			}
		}
	}
	//--------------------------------------------------------------------
	public static void clear() {
		if( m_unitInfoList != null) {
			// Empties the list in place, so anyone holding a reference to the list sees it empty;
			// GC.Collect then forces a full collection.
			m_unitInfoList.Clear();
			GC.Collect();
		}
	}
	//--------------------------------------------------------------------
	/// <summary>
	/// RAMキャッシュ用
	/// </summary>
	public static byte[] getDataBase() {
		// Serializes every record back to back with no count or header; setDataBase detects the
		// end only by reaching the buffer length.
		List<byte> buffer = new List<byte>();
		for( int i = 0; i < DataBaseUnit.m_unitInfoList.Count; i++) {
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].ID));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Series));
			// Passes the same widths (70 and 40) that create uses for its fixed text fields; the
			// same widths must be passed to loadBuffer in setDataBase.
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Name, 70));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Disposal));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Rarity));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Endurance));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].WeaponName, 40));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].WeaponRange));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].WeaponCategory));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].WeaponEffect));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].WeaponHit));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Wake));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].HP));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].WeaponPower));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Defense));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Abs));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Speed));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Cost));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Rightness));
			// Only Ability1 to Ability3 are written, and Icon is not written at all, so those
			// values do not survive a round trip through the cache.
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Ability1));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Ability2));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Ability3));
			// Each growth level is written right before its id, matching the level-then-id order
			// in create.
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].m_developLv1));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].DevlopId1));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].m_developLv2));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].DevlopId2));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].m_developLv3));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].DevlopId3));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Size));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].ReferenceID));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].Suicide));
			buffer.AddRange( CacheCommon.createBuffer( DataBaseUnit.m_unitInfoList[i].CrushEffect));
		}

		return( buffer.ToArray());
	}
	//--------------------------------------------------------------------
	/// <summary>
	/// RAMキャッシュ用
	/// </summary>
	public static void setDataBase( byte[] buffer, int offset) {
		// Clears the shared list first, so even an empty buffer leaves the table empty.
		m_unitInfoList.Clear();
		// Reads records until offset reaches the buffer end; each loadBuffer call returns the next
		// offset through its out parameter.
		while( offset < buffer.Length) {
			UnitInfo info = new UnitInfo();

			// The current field value is passed as the last argument, so its static type picks the
			// matching loadBuffer overload; the field order must match getDataBase exactly.
			info.ID				= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.ID);
			info.Series			= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Series);
			// The width argument is 70 here and 40 for WeaponName, and 0 for every numeric field.
			info.Name			= CacheCommon.loadBuffer( buffer, offset, 70, out offset, info.Name);
			info.Disposal		= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Disposal);
			info.Rarity			= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Rarity);
			info.Endurance		= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Endurance);
			info.WeaponName		= CacheCommon.loadBuffer( buffer, offset, 40, out offset, info.WeaponName);
			info.WeaponRange	= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.WeaponRange);
			info.WeaponCategory	= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.WeaponCategory);
			info.WeaponEffect	= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.WeaponEffect);
			info.WeaponHit		= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.WeaponHit);
			info.Wake			= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Wake);
			info.HP				= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.HP);
			info.WeaponPower	= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.WeaponPower);
			info.Defense		= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Defense);
			info.Abs			= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Abs);
			info.Speed			= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Speed);
			info.Cost			= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Cost);
			info.Rightness		= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Rightness);
			info.Ability1		= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Ability1);
			info.Ability2		= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Ability2);
			info.Ability3		= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Ability3);
			info.m_developLv1	= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.m_developLv1);
			info.DevlopId1		= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.DevlopId1);
			info.m_developLv2	= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.m_developLv2);
			info.DevlopId2		= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.DevlopId2);
			info.m_developLv3	= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.m_developLv3);
			info.DevlopId3		= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.DevlopId3);
			info.Size			= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Size);
			info.ReferenceID	= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.ReferenceID);
			info.Suicide		= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.Suicide);
			info.CrushEffect	= CacheCommon.loadBuffer( buffer, offset, 0, out offset, info.CrushEffect);

			// Rebuilt records keep Icon, Ability4 and Ability5 at 0 because none of them is in the
			// stream.
			DataBaseUnit.m_unitInfoList.Add( info);
		}
	}
	//--------------------------------------------------------------------
	public static void developdata_reset( int index = -1) {
		// An empty table returns at once, whatever index is passed.
		if( m_unitInfoList.Count == 0) {
			return;
		}

		// An index of -1 (the default) clears the growth slots of every record; any index from 0
		// to Count-1 clears just that record.
		if( index == -1) {
			for( int i = 0 ; i < m_unitInfoList.Count ; i++) {
				m_unitInfoList[i].m_developId1 = 0;
				m_unitInfoList[i].m_developId2 = 0;
				m_unitInfoList[i].m_developId3 = 0;
				m_unitInfoList[i].DevlopLv1 = 0;
				m_unitInfoList[i].DevlopLv2 = 0;
				m_unitInfoList[i].DevlopLv3 = 0;
			}
		}
		else if( index >= 0 && index < m_unitInfoList.Count) {
			// Any other negative index, or one past the end, falls through and changes nothing.
			m_unitInfoList[index].m_developId1 = 0;
			m_unitInfoList[index].m_developId2 = 0;
			m_unitInfoList[index].m_developId3 = 0;
			m_unitInfoList[index].DevlopLv1 = 0;
			m_unitInfoList[index].DevlopLv2 = 0;
			m_unitInfoList[index].DevlopLv3 = 0;
		}
	}
	//--------------------------------------------------------------------
	/// <summary>
	/// ユーザの育成データ登録
	/// </summary>
	public static void developdata_set( PrilaLio.GameConnectProt.develop_data data) {
		// Scans the whole list without stopping, so every record with a matching ID receives the
		// data, not just the first one.
		for( int i = 0 ; i < m_unitInfoList.Count ; i++) {
			if( data.unit_id == m_unitInfoList[ i].ID) {
				// Fills the first free slot, checked in order 1, 2, 3; a slot is free only when
				// its id and level are both 0. For example, with slot 1 taken, data with lv 5 goes
				// into slot 2.
				if( m_unitInfoList[ i].DevlopId1 == 0 && m_unitInfoList[ i].DevlopLv1 == 0) {
					m_unitInfoList[ i].DevlopId1 = data.target_id;
					m_unitInfoList[ i].DevlopLv1 = data.lv;
				}
				else
				if( m_unitInfoList[ i].DevlopId2 == 0 && m_unitInfoList[ i].DevlopLv2 == 0) {
					m_unitInfoList[ i].DevlopId2 = data.target_id;
					m_unitInfoList[ i].DevlopLv2 = data.lv;
				}
				else
				if( m_unitInfoList[ i].DevlopId3 == 0 && m_unitInfoList[ i].DevlopLv3 == 0) {
					m_unitInfoList[ i].DevlopId3 = data.target_id;
					m_unitInfoList[ i].DevlopLv3 = data.lv;
				}
			}
		}
	}
}
