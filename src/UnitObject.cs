/// <summary>
/// Contract for a unit or ship record that exposes identity, rarity, level and experience, lasting
/// value, weapon figures, defence, costs, abilities and display data. Several setters return a
/// value of the field's type, and what they return is left to implementers. Other members toggle
/// the raid boss state, apply a level adjustment, or drop a link through noLink.
/// </summary>
public interface UnitObject {

	int getID();
	int setID( int id );
	string getName();
	byte getRarity();
	byte getSize();
	short getLevel();
	short setLevel( short level );
	int getNextExp();
	int setNextExp(int exp);
	int getNowExp();
	int setNowExp(int exp);
	int getHp();
	byte getLasting();
	byte setLasting( byte last );
	string getWeaponName();
	short getWeaponType();
	short getWeaponHit();
	short getWeaponPower();
	short getWeaponCategory();
	int getWeaponEffect();
	byte getRideCategory();
	byte getRightness();
	short getAbs();
	short getDefence();
	byte getSpeedCategory();
	short getCost();
	int getDisposal();
	int getAbility( int index );
	byte getNeedWake();
	bool isRaidBoss();
	bool isShip();
	short getCrashEffect();		//衝突時にかかるステータス
	short getShipCost();
	
	byte getShipDeployment();
	byte getRarityIndex();
	
	short getIcon();	//パーティ画面のアイコンで使用
	void noLink();
	
	string getSeverItemID();
	
	//レベル上限
	byte getLevelcap();

	//グラフィックID
	int getGraphicID();
	//new_flag
	byte getNewFlag();
	//new_develop_flag
	byte getNewDevelopFlag();
	//自爆時のエフェクト ID
	int getSuicideID();

	void setRaidbossState(bool flag);
	
	//レベル補正
	void setAddLevel(short add);

	int getSubNum();

	int getLeaderNum();

	int getLeaderSubSheet();
	string getItemID();
}
