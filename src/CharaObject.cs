/// <summary>
/// キャラクターカード マスター情報とユーザーの保存データをまとめる
/// 保存データが無いもの(NoSave)は getSeverItemID が "0"
/// </summary>
public class CharaObject
{
	private int m_id = 0;
	private short m_level = 1;
	private int m_exp = 0;
	private byte m_levelcap = 0;
	public short add_level = 0;		// 戦闘中のレベル補正

	private CharData m_save;
	/// <summary>
	/// Starts as the dummy entry so the getters work before any setID; every setID replaces it.
	/// </summary>
	private DataBaseChara.CharaInfo m_info = DataBaseChara.m_dummy;

	/// <summary>
	/// ユーザーの所持データから作る 見つからないときはID 0
	/// </summary>
	public static CharaObject createObject(string item_id)
	{
		CharaObject obj = new CharaObject();
		obj.m_save = GlobalDatas.m_userdata.searchItemIDCharaSaveData(item_id);
		// Without save data the object keeps ID 0, level 1 and a null m_save. As a result
		// getSeverItemID returns "0", getLasting returns 9 and isLock returns false.
		if(obj.m_save == null) {
			obj.setID(0);
			return(obj);
		}
		obj.setID(obj.m_save.id);
		obj.m_level = obj.m_save.level;
		obj.m_exp = obj.m_save.exp;
		obj.m_levelcap = obj.m_save.levelcap;
		return(obj);
	}

	/// <summary>
	/// m_save stays null, so setLevelcap, setNowExp and setLock change only this object and never
	/// the save data.
	/// </summary>
	public static CharaObject createObjectNoSave(int id, short level, byte levelcap)
	{
		CharaObject obj = new CharaObject();
		obj.setID(id);
		obj.m_level = level;
		obj.m_levelcap = levelcap;
		return(obj);
	}

	public int getID() { return(m_id); }
	public int setID(int id)
	{
		// The master info is looked up again on every ID change, so the getters always follow the
		// current m_id.
		m_info = DataBaseChara.searchIDInfo(id);
		m_id = id;
		return(m_id);
	}
	public string getName() { return(m_info.Name); }
	public byte getRarity() { return(m_info.Rarity); }
	public short getLevel() { return(m_level); }
	public byte getLevelcap() { return(m_levelcap); }
	public void setLevelcap(byte levelcap)
	{
		m_levelcap = levelcap;
		if(m_save != null) {
			m_save.levelcap = levelcap;
		}
	}
	/// <summary>
	/// EXP を足す. 次のレベルの EXP に届いたらレベルも上げる (レベル上限まで)
	/// </summary>
	public int setNowExp(int exp)
	{
		m_exp += exp;
		// The level is recomputed from the current level and the new total EXP. It is capped by
		// getLimitLevel for this rarity and levelcap, and the rarity comes from m_info, so setID
		// must have run first.
		m_level = LevelExpDatabase.getLevel(m_level, m_exp, GameParameter.getLimitLevel(getRarity(), m_levelcap));
		if(m_save != null) {
			m_save.exp = m_exp;
			m_save.level = m_level;
		}
		return(m_exp);
	}
	public byte getLasting()
	{
		if(m_save == null) {
			return(9);
		}
		return(m_save.lasting);
	}
	public short getPower_Close() { return(m_info.ShortPower); }
	public short getPower_Middle() { return(m_info.MiddlePower); }
	public short getPower_Far() { return(m_info.LongPower); }

	//武装の射程 1:近 2:中 3:遠 に合う射撃補正
	public short getPower(short type)
	{
		// Any type other than 1, 2 or 3 gives 0.
		switch(type) {
			case 1: return(getPower_Close());
			case 2: return(getPower_Middle());
			case 3: return(getPower_Far());
		}
		return(0);
	}
	public short getAbs() { return(m_info.Abs); }
	public short getDefence() { return(m_info.Defense); }
	public byte getArousal() { return(m_info.Arousal); }
	public byte getCost() { return(m_info.Cost); }
	public int getDisposalCapital() { return(m_info.Disposal); }

	//固有スキル
	public short getAbility() { return(m_info.AbilityId); }
	public CharacterSkill getSkill() { return(CharacterSkill.searchSkill(m_info.AbilityId)); }

	//サブスキル
	public short getSubAbility() { return(m_info.SubSkill); }
	public byte getSubCost() { return(m_info.SubCost); }

	public void noLink() { }
	public string getSeverItemID()
	{
		if(m_save == null) {
			return("0");
		}
		return(m_save.item_id);
	}
	public CharData getSaveData() { return(m_save); }
	public bool isLock()
	{
		// Only a lock_flag of exactly 1 counts as locked; any other value reads as unlocked.
		return(m_save != null && m_save.lock_flag == 1);
	}
	/// <summary>
	/// Calling it with no argument unlocks the card. With no save data the call does nothing.
	/// </summary>
	public void setLock(int flag = 0)
	{
		if(m_save != null) {
			m_save.lock_flag = (byte)flag;
		}
	}
}
