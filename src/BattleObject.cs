/*
 * Contract for battle objects that update, draw, wait, link and report their unit.
 */
using ValteRio;

public interface BattleObject{
	void draw();
	void update();
	
	bool isEnd();
	BattleUnit getUnit();
	void setLink( BattleObject obj );
	
	bool isFirst();
	
	bool update_wait();
}
