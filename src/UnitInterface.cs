/// <summary>
/// Read-only contract for a unit's battle figures: identity, level, hit points, defence,
/// absorption, speed, size, attack values, cost, army and type flags.
/// </summary>
public interface UnitInterface {
	string getName();
	int getID();
	short getLevel();
	short getHP();
	short getNowHP();
	short getDefence();
	short getAbs();
	float getMoveSpeed();
	float getSize();
	bool isShip();
	float getServiceAria();
	short getServiceTime();
	short getPower();
	float getHit();
	float getAttackArea();
	byte getType();
	float getAddObjSpeed();
	short getAddAttackSpeed();
	short getAddAttackWait();
	bool isSupport();
	byte getArmy();
	short getCost();
}
