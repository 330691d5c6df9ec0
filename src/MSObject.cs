/// <summary>
/// ユニット(MS)カード マスター情報とユーザーの保存データをまとめる
/// 保存データが無いもの(NoSave)は getSeverItemID が "0"
/// </summary>
public class MSObject : UnitObject
{
	/// <summary>
	/// Unit ID. setID also refreshes m_info from the master data, while the info-based createObject
	/// sets both directly.
	/// </summary>
	public int m_id = 0;
	private short m_level = 1;
	private short m_addLevel = 0;
	private int m_exp = 0;
	private int m_nextExp = 0;
	private byte m_lasting = 9;
	private byte m_levelcap = 0;
	/// <summary>
	/// createObjectNoSave sets this from the type: any type other than NORMAL_UNIT marks a raid
	/// boss.
	/// </summary>
	private bool m_raidboss = false;
	private GameParameter.UNIT_TYPE m_type = GameParameter.UNIT_TYPE.NORMAL_UNIT;

	/// <summary>
	/// The user's saved record, or null for units made without one. The level, EXP, level cap and
	/// lock setters write through to it, so their changes reach the user's data.
	/// </summary>
	private UnitData m_save;
	/// <summary>
	/// Starts as the shared dummy so the getters work before setID runs.
	/// </summary>
	private DataBaseUnit.UnitInfo m_info = DataBaseUnit.m_dummy;

	/// <summary>
	/// ユーザーの所持データから作る 見つからないときはID 0
	/// </summary>
	public static MSObject createObject(string item_id)
	{
		MSObject obj = new MSObject();
		// Values are copied out of the save record; later changes go through setters that also
		// update m_save.
		obj.m_save = GlobalDatas.m_userdata.searchItemIDUnitSaveData(item_id);
		if(obj.m_save == null) {
			// An unknown item id still yields an object, with ID 0 and no save data, so
			// getSeverItemID returns "0".
			obj.setID(0);
			return(obj);
		}
		obj.setID(obj.m_save.id);
		obj.m_level = obj.m_save.level;
		obj.m_exp = obj.m_save.exp;
		obj.m_lasting = obj.m_save.lasting;
		obj.m_levelcap = obj.m_save.levelcap;
		return(obj);
	}

	/// <summary>
	/// マスターに無いユニット(コンテナ等)の情報から作る
	/// </summary>
	public static MSObject createObject(DataBaseUnit.UnitInfo info)
	{
		MSObject obj = new MSObject();
		// setID is not called, so the info is used as given instead of being looked up by ID.
		obj.m_info = info;
		obj.m_id = info.ID;
		return(obj);
	}

	public static MSObject createObjectNoSave(int id, short level, int exp = 0, GameParameter.UNIT_TYPE type = GameParameter.UNIT_TYPE.NORMAL_UNIT, byte levelcap = 0)
	{
		MSObject obj = new MSObject();
		obj.setID(id);
		obj.m_level = level;
		obj.m_exp = exp;
		obj.m_type = type;
		obj.m_levelcap = levelcap;
		obj.m_raidboss = type != GameParameter.UNIT_TYPE.NORMAL_UNIT;
		return(obj);
	}

	public int getID() { return(m_id); }
	public int setID(int id)
	{
		m_info = DataBaseUnit.searchIDInfo(id);
		m_id = id;
		return(m_id);
	}
	public string getName() { return(m_info.Name); }
	public byte getRarity() { return(m_info.Rarity); }
	public byte getSize() { return(m_info.Size); }
	public short getLevel() { return(m_level); }
	public short setLevel(short level)
	{
		m_level = level;
		if(m_save != null) {
			m_save.level = level;
		}
		return(m_level);
	}
	/// <summary>
	/// Read from the level table on every call; m_nextExp is not consulted.
	/// </summary>
	public int getNextExp() { return(LevelExpDatabase.getNextExp(m_level)); }
	public int setNextExp(int exp) { m_nextExp = exp; return(m_nextExp); }
	public int getNowExp() { return(m_exp); }
	/// <summary>
	/// EXP を足す. 次のレベルの EXP に届いたらレベルも上げる (レベル上限まで)
	/// </summary>
	public int setNowExp(int exp)
	{
		// Adds to the current total instead of replacing it.
		m_exp += exp;
		if(m_save != null) {
			m_save.exp = m_exp;
		}
		// The level limit comes from rarity and level cap. For example, at level 5 with a total
		// that reaches the EXP listed for level 6 but not for 7, and a limit of 10, the level
		// becomes 6.
		setLevel(LevelExpDatabase.getLevel(m_level, m_exp, GameParameter.getLimitLevel(getRarity(), m_levelcap)));
		return(m_exp);
	}
	public int getHp() { return(m_info.HP); }
	public byte getLasting() { return(m_lasting); }
	public byte setLasting(byte last) { m_lasting = last; return(m_lasting); }
	public string getWeaponName() { return(m_info.WeaponName); }
	public short getWeaponType() { return(m_info.WeaponRange); }
	public short getWeaponHit() { return(m_info.WeaponHit); }
	public short getWeaponPower() { return(m_info.WeaponPower); }
	public short getWeaponCategory() { return(m_info.WeaponCategory); }
	public int getWeaponEffect() { return(m_info.WeaponEffect); }
	public byte getRideCategory() { return(0); }
	public byte getRightness() { return(m_info.Rightness); }
	public short getAbs() { return(m_info.Abs); }
	public short getDefence() { return(m_info.Defense); }
	public byte getSpeedCategory() { return(m_info.Speed); }
	public short getCost() { return(m_info.Cost); }
	public int getDisposal() { return(m_info.Disposal); }

	//固有アビリティ 0～4
	public int getAbility(int index)
	{
		// Indexes outside 0 to 4 return 0.
		switch(index) {
			case 0: return(m_info.Ability1);
			case 1: return(m_info.Ability2);
			case 2: return(m_info.Ability3);
			case 3: return(m_info.Ability4);
			case 4: return(m_info.Ability5);
		}
		return(0);
	}
	public byte getNeedWake() { return(m_info.Wake); }
	public bool isRaidBoss() { return(m_raidboss); }
	public bool isShip() { return(false); }
	public short getCrashEffect() { return(m_info.CrushEffect); }
	public short getShipCost() { return(0); }
	public byte getShipDeployment() { return(0); }
	public byte getRarityIndex() { return(m_info.Rarity); }
	public short getIcon() { return(m_info.Icon); }
	public void noLink() { }
	public string getSeverItemID()
	{
		// Objects without save data report "0" as their server item id, and getItemID returns the
		// same value.
		if(m_save == null) {
			return("0");
		}
		return(m_save.item_id);
	}
	public byte getLevelcap() { return(m_levelcap); }
	public void setLevelcap(byte levelcap)
	{
		m_levelcap = levelcap;
		if(m_save != null) {
			m_save.levelcap = levelcap;
		}
	}
	public int getGraphicID() { return(m_info.ReferenceID); }
	public byte getNewFlag()
	{
		if(m_save == null) {
			return(0);
		}
		return(m_save.new_flag);
	}
	public byte getNewDevelopFlag()
	{
		if(m_save == null) {
			return(0);
		}
		return(m_save.develop_flag);
	}
	public int getSuicideID() { return(m_info.Suicide); }
	public void setRaidbossState(bool flag) { m_raidboss = flag; }
	public void setAddLevel(short add) { m_addLevel = add; }
	public int getSubNum() { return(0); }
	public int getLeaderNum() { return(0); }
	public int getLeaderSubSheet() { return(0); }
	public string getItemID() { return(getSeverItemID()); }

	public UnitData getSaveData() { return(m_save); }

	public bool isLock()
	{
		// True only with save data whose lock_flag is exactly 1.
		return(m_save != null && m_save.lock_flag == 1);
	}
	/// <summary>
	/// The default 0 clears the lock; without save data nothing changes.
	/// </summary>
	public void setLock(int flag = 0)
	{
		if(m_save != null) {
			m_save.lock_flag = (byte)flag;
		}
	}

	//開発先 0～2
	public int getDevelopID(int index)
	{
		// Indexes outside 0 to 2 return 0 here and in getDevelopLevel.
		switch(index) {
			case 0: return(m_info.DevlopId1);
			case 1: return(m_info.DevlopId2);
			case 2: return(m_info.DevlopId3);
		}
		return(0);
	}
	public byte getDevelopLevel(int index)
	{
		switch(index) {
			case 0: return(m_info.DevlopLv1);
			case 1: return(m_info.DevlopLv2);
			case 2: return(m_info.DevlopLv3);
		}
		return(0);
	}
	/// <summary>
	/// 開発費 開発先のレアリティの基礎ポイント × 開発補正
	/// </summary>
	public int getDevelopCapital(int index)
	{
		byte rarity = DataBaseUnit.searchIDInfo(getDevelopID(index)).Rarity;
		// The int cast truncates the product; for example, 100 × 1.5 gives 150 and 99 × 1.25 =
		// 123.75 gives 123.
		return((int)(GameParameter.getRarityPoint(rarity) * GameParameter.getRarityCorrection_develop(rarity)));
	}
	public int getDisposalCapital() { return(m_info.Disposal); }
}
