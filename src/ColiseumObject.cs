/*
 * Holds the colosseum data types and the list rows that draw them. ForceInfo keeps seven slots,
 * with index 6 as the ship, plus sixteen character IDs. It fills them from local save data or from
 * one of two server responses, and setup turns them into MachineParameter objects that its getters
 * sum for attack, defense and cost. UserInfo carries a player's summary fields and a ForceInfo;
 * SimpleInfo and SimpleInfo2 draw a UserInfo as a touchable row that hands it to a callback on
 * touch release. SimpleInfo2 and rewardObject create their sprites in update, so update must run
 * before main or draw show anything.
 */
using UnityEngine;
using ValteRio;
using ValteRio.Math;
using Vector2 = ValteRio.Math.Vector2;

public class ColiseumObject
{
	public ColiseumObject()
	{
	}
	
	

	/// <summary>
	/// Slots 0–5 of m_unit, m_unit_level and m_op hold units, and slot 6 holds the ship. In
	/// m_chara, entries 0–6 are each slot's main character, 7–12 are a second character for slots
	/// 0–5, and 13–15 are three extra characters for the ship, as setup reads them.
	/// </summary>
	public class ForceInfo
	{
		public int m_offset;
		public int[] m_unit = new int[7];
		public int[] m_chara = new int[16];
		public int[] m_op = new int[7];
		public short[] m_unit_level = new short[7];
		public short[] m_chara_level = new short[16];
		
		public MachineParameter[] m_machine = new MachineParameter[7];
		/// <summary>
		/// Only the first seven entries are reset; m_chara_level 7–15 keep the array default 0
		/// until an initSeverData call sets them to 1.
		/// </summary>
		public ForceInfo()
		{
			for (int a=0; a<7; a++) {
				m_unit [a] = 0; 
				m_chara [a] = 0; 
				m_op [a] = 0; 
				m_unit_level [a] = 1;
				m_chara_level [a] = 1;
			}
		}
		/// <summary>
		/// Builds each machine straight from the locally selected force, keyed by slot index and
		/// LocalSaveData.m_selectForceOffset. The ID and level arrays are left untouched, so the
		/// getters work from m_machine alone.
		/// </summary>
		public void initSaveData()
		{
			for (int a=0; a<7; a++) {
				m_machine [a] = MachineParameter.createObject (a, LocalSaveData.m_selectForceOffset);
			}
		}
		/// <summary>
		/// Copies force 0 of a matchup response: six unit slots, then the ship into slot 6. It then
		/// remaps the response's character indices 9–14 to m_chara 7–12 and 6–8 to 13–15, so the
		/// per-unit extras and ship extras land where setup reads them. Extra character levels are
		/// fixed at 1, and setup runs last so m_machine reflects the new values.
		/// </summary>
		public void initSeverData(PrilaLio.GameConnectProt.get_matchup_force_R r)
		{
			
			for (int a=0; a<6; a++) {
				this.m_unit [a] = r.force [0].unit_id_array [a];
				this.m_unit_level [a] = r.force [0].unit_level_array [a];
				this.m_chara [a] = r.force [0].character_id_array [a];
				this.m_chara_level [a] = r.force [0].character_exp_array [a];
				this.m_op [a] = r.force [0].unit_option_part_id_array [a];
				
			}
			this.m_unit [6] = r.force [0].ship_id;
			this.m_unit_level [6] = (short)r.force [0].ship_level;
			this.m_chara [6] = r.force [0].ship_character_id_array;
			this.m_chara_level [6] = (short)r.force [0].ship_character_exp_array;
			this.m_op [6] = r.force [0].ship_option_part_id;
			this.m_chara [7] = r.force [0].character_id_array [9];
			this.m_chara [8] = r.force [0].character_id_array [10];
			this.m_chara [9] = r.force [0].character_id_array [11];
			this.m_chara [10] = r.force [0].character_id_array [12];
			this.m_chara [11] = r.force [0].character_id_array [13];
			this.m_chara [12] = r.force [0].character_id_array [14];
			this.m_chara [13] = r.force [0].character_id_array [6];
			this.m_chara [14] = r.force [0].character_id_array [7];
			this.m_chara [15] = r.force [0].character_id_array [8];
			for (int a=0; a<9; a++) {
				this.m_chara_level [7 + a] = 1;
			}
			setup ();
		}
		/// <summary>
		/// Same layout and remapping as the matchup overload, read from the flat arrays of a force
		/// response.
		/// </summary>
		public void initSeverData(PrilaLio.GameConnectProt.get_force_R r)
		{
			
			for (int a=0; a<6; a++) {
				this.m_unit [a] = r.unit_ids [a];
				this.m_unit_level [a] = r.unit_level [a];
				this.m_chara [a] = r.character_ids [a];
				this.m_chara_level [a] = r.character_level [a];
				this.m_op [a] = r.option_part_ids [a];
				
			}
			this.m_unit [6] = r.ship_id;
			this.m_unit_level [6] = r.ship_level;
			this.m_chara [6] = r.ship_character_id;
			this.m_chara_level [6] = r.ship_character_level;
			this.m_op [6] = r.ship_option_part_id;
			this.m_chara [7] = r.character_ids [9];
			this.m_chara [8] = r.character_ids [10];
			this.m_chara [9] = r.character_ids [11];
			this.m_chara [10] = r.character_ids [12];
			this.m_chara [11] = r.character_ids [13];
			this.m_chara [12] = r.character_ids [14];
			this.m_chara [13] = r.character_ids [6];
			this.m_chara [14] = r.character_ids [7];
			this.m_chara [15] = r.character_ids [8];
			for (int a=0; a<9; a++) {
				this.m_chara_level [7 + a] = 1;
			}
			setup ();
		}
		/// <summary>
		/// Rebuilds all seven machines from the arrays; slot 6 is flagged as the ship and also
		/// receives m_chara[14] and m_chara[15], while slots 0–5 get 0 for those two. Call it after
		/// any change to the arrays, since every getter below reads m_machine, not the arrays.
		/// </summary>
		public void setup()
		{
			for (int a=0; a<7; a++) {
				this.m_machine [a] = MachineParameter.createObjectNormal (this.m_unit [a], this.m_unit_level [a], a == 6, this.m_chara [a], this.m_chara_level [a], this.m_chara [a + 7], a == 6 ? this.m_chara [14] : 0, a == 6 ? this.m_chara [15] : 0, this.m_op [a], GameParameter.UNIT_TYPE.NORMAL_UNIT);
			}
		}
		/// <summary>
		/// Sums getPower over the built machines and skips null slots, so it returns 0 before setup
		/// or initSaveData has run.
		/// </summary>
		public int getAttack( )
		{
			int num=0;
			for (int a=0; a<this.m_machine.Length; a++) {
				if(this.m_machine[a]==null){
					continue;
				}
				num+=this.m_machine[a].getPower(null);
			}
			return num;
		}
		/// <summary>
		/// Slot 0 counts as the leader; returns 0 when no machine has been built there.
		/// </summary>
		public int getLeaderID()
		{
			if (this.m_machine [0] == null) {
				return 0;
			}
			return this.m_machine[0].m_unit.getID ();
		}
		public int getLeaderIconID()
		{
			if (this.m_machine [0] == null) {
				return 0;
			}
			return this.m_machine[0].m_unit.getIcon ();
		}
		/// <summary>
		/// Same null-skipping sum as getAttack, using getDefence instead.
		/// </summary>
		public int getDefense( )
		{
			int num=0;
			for (int a=0; a<this.m_machine.Length; a++) {
				if(this.m_machine[a]==null){
					continue;
				}
				num+=this.m_machine[a].getDefence(null);
			}
			return num;
		}

		/// <summary>
		/// Stops before the last slot, so the ship in slot 6 is never counted, and slots whose unit
		/// ID is 0 are skipped too. Example: units in slots 0, 1 and 3 give 3.
		/// </summary>
		public int getUnitNum()
		{
			int num=0;
			for (int a=0; a<this.m_machine.Length-1; a++) {
				if(this.m_machine[a]==null){
					continue;
				}
				if (this.m_machine [a].m_unit.getID () == 0) {
					continue;
				}
				num++;
			}
			return num;
		}
		/// <summary>
		/// Reads cost from the ship slot only.
		/// </summary>
		public int getShipCost()
		{
			if (this.m_machine [6] == null) {
				return 0;	
			}
			return this.m_machine[6].getShipCost();
		}
		/// <summary>
		/// Adds getCost of every built machine, ship included.
		/// </summary>
		public int getCost( )
		{
			int num=0;
			for (int a=0; a<this.m_machine.Length; a++) {
				if(this.m_machine[a]==null){
					continue;
				}
				num+=m_machine[a].getCost();
			}
			return num;
		}
	}
	public class UserInfo
	{
		public int m_id;
		public string m_name=string.Empty;
		public int m_class;
		public int m_win;
		public int m_attack;
		public int m_num;
		public int m_leader;
		public ForceInfo m_force=new ForceInfo();
		public int m_rank;
		public UserInfo(){
		}
		public SimpleInfo createSimpleInfo()
		{
			return new SimpleInfo (this);
		}
		/// <summary>
		/// Copies only the summary fields of a matchup entry; m_force stays a fresh ForceInfo with
		/// no machines, and m_class, m_win and m_rank stay 0.
		/// </summary>
		public static UserInfo createObject( PrilaLio.GameConnectProt.matchup_user_info p)
		{
			return new UserInfo () {
				m_id = p.user_id,
				m_name = p.name,
				m_attack = p.attack,
				m_num = p.unit_num,
				m_leader = p.leader_id,
			};
		}
	}
	/// <summary>
	/// The button, thumbnail path and name text size are set once in the constructor, so later
	/// changes to m_info.m_leader or to the length of m_name are not reflected in them.
	/// </summary>
	public class SimpleInfo
	{
		public UserInfo m_info;
		public Vector2 m_pos=new Vector2(0,0);
		private string path=string.Empty;
		private float size;
		private SpriteAnimeObject m_window;
		public delegate  void TouchCallBack(UserInfo info);
		private ValteRioTouchButton m_button=new ValteRioTouchButton();
		public SimpleInfo(UserInfo info){
			m_info = info;
			
			m_button.Width=620;
			m_button.Height=104;
			m_button.EnableText=false;
			m_button.ImageColor=new Color(0.3f,0.3f,0.3f);
			path= GameParameter.createUnitThumbnailPath (m_info.m_leader);
			// Scales the name to fit 340 pixels at base size 12; draw uses this size for both
			// axes.
			size = ValteRio2DManager.getStringSafeSize_Width (m_info.m_name, 12, 340);
		}
		public void update(){
			
			
	
			// Pos is the button centre, so adding half the width and height treats m_pos as the
			// row's top-left corner; call update again after moving m_pos.
			m_button.Pos.Set(m_pos.x+m_button.Width*0.5f,m_pos.y+m_button.Height*0.5f,0);
		}
		
		public void main(ValteRioInput input,TouchCallBack call)
		{

			// The callback fires on touch release; with a null callback the release is ignored.
			if(m_button.isTouchUp(input)){
				if(call!=null){
					call(this.m_info);
				}
				return;
			}

		}
		public bool isTouch( float x,float y)
		{
			return m_button.isTouch( x, y);
		}
		public void draw(bool match=false)
		{
			// The animation is loaded on the first draw and reused afterwards.
			if (m_window == null) {
				m_window = new SpriteAnimeObject ();
				m_window.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/gcolo.bytes");
			}
			// Sequence 26 is used as the background when match is true, and 25 otherwise.
			m_window.drawSetSequenceAndTime ((short)(match?26:25),0, Matrix44.createTranslate (m_pos.x, m_pos.y, 0));
			ValteRio2DManager.drawSprite (path, 
			                          0, 
			                          0, 
			                          88, 
			                          88, 
			                          0, 
			                          Matrix44.createTranslate (m_pos.x+15, m_pos.y+8, 0), 
			                          0.5f, 
			                          0.5f, 
			                          0.5f, 
			                          1, 
			                          0, 
			                          0, 
			                          1, 
			                          1, 
			                          false, 
			                          false);
			// Each text is drawn twice, first in black one pixel right and down, then in white,
			// which gives a drop shadow.
			ValteRio2DManager.drawText (this.m_info.m_name, 
			                        m_pos.x+131 , 
			                        m_pos.y+11, 
			                        0, 
			                        Color.black, 
			                        size, 
			                       size, 
			                        TextAnchor.UpperLeft);
			ValteRio2DManager.drawText (this.m_info.m_name, 
			                        m_pos.x+130 , 
			                        m_pos.y+10, 
			                        0, 
			                        Color.white, 
			                        size, 
			                        size, 
			                        TextAnchor.UpperLeft);
			// m_class feeds both ColosseumParam lookups: the title here and the level within that
			// title below.
			ValteRio2DManager.drawText (ColosseumParam.getClassName(this.m_info.m_class), 
			                        m_pos.x+536 , 
			                        m_pos.y+21, 
			                        0, 
			                        Color.black, 
			                        10, 
			                        10, 
			                        TextAnchor.UpperCenter);
			ValteRio2DManager.drawText (ColosseumParam.getClassName(this.m_info.m_class), 
			                        m_pos.x+535 , 
			                        m_pos.y+20, 
			                        0, 
			                        Color.white, 
			                        10, 
			                        10, 
			                        TextAnchor.UpperCenter);


			ValteRio2DManager.drawText ("Lv"+ColosseumParam.getClassLevel(this.m_info.m_class).ToString(), 
			                        m_pos.x+536 , 
			                        m_pos.y+66, 
			                        0, 
			                        Color.black, 
			                        10, 
			                        10, 
			                        TextAnchor.UpperCenter);
			ValteRio2DManager.drawText ("Lv"+ColosseumParam.getClassLevel(this.m_info.m_class).ToString(), 
			                        m_pos.x+535 , 
			                        m_pos.y+65, 
			                        0, 
			                        Color.white,
			                        10, 
			                        10, 
			                        TextAnchor.UpperCenter);
			ValteRio2DManager.drawText (this.m_info.m_num.ToString(), 
			                        m_pos.x+211 , 
			                        m_pos.y+66, 
			                        0, 
			                        Color.black, 
			                        12,
			                        12, 
			                        TextAnchor.UpperLeft);
			ValteRio2DManager.drawText (this.m_info.m_num.ToString(), 
			                        m_pos.x+210 , 
			                        m_pos.y+65, 
			                        0, 
			                        Color.white, 
			                        12, 
			                        12, 
			                        TextAnchor.UpperLeft);
			ValteRio2DManager.drawText (this.m_info.m_attack.ToString(), 
			                        m_pos.x+371 , 
			                        m_pos.y+66, 
			                        0, 
			                        Color.black, 
			                        12, 
			                        12, 
			                        TextAnchor.UpperLeft);
			ValteRio2DManager.drawText (this.m_info.m_attack.ToString(), 
			                        m_pos.x+370 , 
			                        m_pos.y+65, 
			                        0, 
			                        Color.white, 
			                        12, 
			                        12, 
			                        TextAnchor.UpperLeft);
		}
	}
	/// <summary>
	/// Ranking row whose button, rank animation and thumbnail path are built lazily on the first
	/// update; until then main, isTouch, isTouchUp and draw do nothing or return false.
	/// </summary>
	public class SimpleInfo2
	{
		public UserInfo m_info;
		public Vector2 m_pos=new Vector2(0,0);
		private string path=string.Empty;
		public delegate  void TouchCallBack(UserInfo info);

		public int m_next_rank;
		private ValteRioTouchButton m_button;
		private SpriteAnimeObject m_rank_anim;
		private bool m_isMydate;
		public SimpleInfo2(UserInfo info,bool mydata=false){
			m_info = info;
			m_isMydate = mydata;
		}
		public void update(){
			if(m_button==null){
				SpriteAnimeObject anime=new SpriteAnimeObject();
				anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo.bytes");
				anime.ChangeSeq(27);
				m_button=new ValteRioTouchButton();
				m_button.setSpriteAnime(anime,0,0);
				m_button.Width=580;
				m_button.Height=100;
				// Both touch states use sequence 27, so the button looks the same whether pressed
				// or not.
				m_button.noTouchIndex=m_button.onTouchIndex=27;
				// The button is placed at m_pos only when it is created, so moving m_pos
				// afterwards does not move it.
				m_button.Pos.Set(m_pos.x,m_pos.y,0);
				m_button.m_touchSe=4;
				m_rank_anim=new SpriteAnimeObject();
				m_rank_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo.bytes");
				m_rank_anim.ChangeSeq((short)(18));
				m_rank_anim.m_pos.Set(m_pos.x+480,m_pos.y+60,0);
				m_rank_anim.Update();
				path= GameParameter.createUnitThumbnailPath (m_info.m_leader);
			}
			
		}
		
		public void main(ValteRioInput input,TouchCallBack call)
		{
			if(m_button==null){
				return;
			}
			if( m_button.isTouchUp(input)){
				if(call!=null){
					call(m_info);
				}
				return;
			}
			
		}
		public bool isTouch( float x,float y)
		{
			if(m_button==null){
				return false;	
			}
			return m_button.isTouch(x,y);
		}
		public bool isTouchUp(ValteRioInput input)
		{
			if(m_button==null){
				return false;	
			}
			return m_button.isTouchUp(input);
		}
		public void draw()
		{
			if(m_button==null){
				return;
			}

			m_button.draw();
			
			ValteRio2DManager.drawSprite (path, 
			                          0, 
			                          0, 
			                          88, 
			                          88, 
			                          0, 
			                          Matrix44.createTranslate (m_pos.x+10, m_pos.y+6, 0), 
			                          0.5f, 
			                          0.5f, 
			                          0.5f, 
			                          1, 
			                          0, 
			                          0, 
			                          1, 
			                          1, 
			                          false, 
			                          false);
			ValteRio2DManager.drawText (this.m_info.m_name, 
			                        m_pos.x+120, 
			                        m_pos.y+15 , 
			                        0, 
			                        Color.white,
			                        12, 
			                        12, 
			                        TextAnchor.UpperLeft);
			ValteRio2DManager.drawText ( this.m_info.m_win.ToString(), 
			                        m_pos.x+240 , 
			                        m_pos.y+65, 
			                        0, 
			                        Color.yellow, 
			                        12, 
			                        12, 
			                        TextAnchor.UpperLeft);

			    // Other players' rows draw the rank animation where update placed it, with the
			    // rank centred near +565. The own-data row right-aligns the rank at +600 and moves
			    // the animation left as the number gets longer.
			    if(!m_isMydate){
					this.m_rank_anim.Draw();
					ValteRio2DManager.drawText (this.m_info.m_rank.ToString(), 
					                        m_pos.x+567 , 
					                        m_pos.y+60, 
					                        0, 
					                        Color.black, 
					                        18, 
					                        18, 
					                        TextAnchor.UpperCenter);
					ValteRio2DManager.drawText (this.m_info.m_rank.ToString(), 
					                        m_pos.x+565 , 
					                        m_pos.y+58, 
					                        0, 
					                        Color.yellow, 
					                        18, 
					                        18, 
					                        TextAnchor.UpperCenter);
				}else{
					// num becomes 6 minus the digit count, so the animation shifts 20 pixels right
					// per digit below six. Example: rank 1234 has 4 digits, num is 2 and x is
					// m_pos.x+450; a 6-digit rank gives m_pos.x+410.
					int num= m_info.m_rank.ToString().ToCharArray().Length-6;
					num=-num;
					this.m_rank_anim.m_pos.Set(m_pos.x+410+num*20,m_pos.y+60,0);
					this.m_rank_anim.Update();
					this.m_rank_anim.Draw();
					ValteRio2DManager.drawText (this.m_info.m_rank.ToString(), 
					                        m_pos.x+602 , 
					                        m_pos.y+60, 
					                        0, 
					                        Color.black, 
					                        18, 
					                        18, 
					                        TextAnchor.UpperRight);
					ValteRio2DManager.drawText (this.m_info.m_rank.ToString(), 
					                        m_pos.x+600 , 
					                        m_pos.y+58, 
					                        0, 
					                        Color.yellow, 
					                        18, 
					                        18, 
					                        TextAnchor.UpperRight);
				}
		}
	}
	/// <summary>
	/// Keeps the UserInfo and builds a ForceBrigade.ForceDrawObject from it at construction.
	/// </summary>
	public class ForceDetail
	{
		public UserInfo m_info;
		ForceBrigade.ForceDrawObject m_object;
		public ForceDetail(UserInfo info)
		{
			m_info=info;
			this.m_object=ForceBrigade.ForceDrawObject.createObject(info);
		}
	}
	/// <summary>
	/// Present entry whose thumbnail path and label are chosen from the present code in the
	/// constructor.
	/// </summary>
	public class rewardObject{
		public PresentsList.PresentData m_presentdata;
		public SpriteAnimeObject m_base;
		public Vector2 m_pos=new Vector2(0,0);
		public string m_name=string.Empty;
		public string path=string.Empty;
		public rewardObject(PresentsList.PresentData info)
		{
			m_presentdata=info;
			// Integer division by 10,000,000 takes the leading category: 30001234 gives 3, a unit,
			// so its unit thumbnail and database name are used. Categories 1–4 look up names in
			// the option part, warship, unit and character databases, 5–13 use a fixed special
			// thumbnail index and fixed label, and anything else falls back to unit thumbnail 0.
			switch (m_presentdata.m_cord_id/10000000) {
			case 1:
				path= GameParameter.createOptionPartThumbnailPath (m_presentdata.m_cord_id);
				
				this.m_name=DataBaseOptionParts.searchIDInfo(this.m_presentdata.m_cord_id).Name;
				break;
			case 2:
				path= GameParameter.createShipThumbnailPath (m_presentdata.m_cord_id);

				
				this.m_name=DataBaseWarShip.searchIDInfo(this.m_presentdata.m_cord_id).Name;
				break;
			case 3:
				path= GameParameter.createUnitThumbnailPath(m_presentdata.m_cord_id);
				this.m_name=DataBaseUnit.searchIDInfo(this.m_presentdata.m_cord_id).Name;
				break;
			case 4:
				path= GameParameter.createCharaThumbnailPath(m_presentdata.m_cord_id,false);
				this.m_name=DataBaseChara.searchIDInfo(this.m_presentdata.m_cord_id).Name;
				break;
			case 5:
				path= GameParameter.createSpecialThumbnailPath(7);
				this.m_name="ＣＡＰＩＴＡＬ";
				break;
			case 6:
				path= GameParameter.createSpecialThumbnailPath(8);
				this.m_name="資金";
				break;
			case 7:
				path= GameParameter.createSpecialThumbnailPath(2);
				this.m_name="Ｇ競技場券";
				break;
			case 8:
				path= GameParameter.createSpecialThumbnailPath(3);
				this.m_name="免費轉蛋";
				break;
			case 9:
				path= GameParameter.createSpecialThumbnailPath(0);
				this.m_name="普通轉蛋";
				break;
			case 10:
				path= GameParameter.createSpecialThumbnailPath(4);
				this.m_name="黃金轉蛋";
				break;
			case 11:
				path= GameParameter.createSpecialThumbnailPath(5);
				this.m_name="設計圖";
				break;
			case 12:
				path= GameParameter.createSpecialThumbnailPath(1);
				this.m_name="任務鑰匙";
				break;
			case 13:
				path= GameParameter.createSpecialThumbnailPath(6);
				this.m_name="重建轉蛋";
				break;
			default:
				path= GameParameter.createUnitThumbnailPath(0);
				this.m_name="虛擬";
				break;
			}
		}
		/// <summary>
		/// Loads the ticket background once, at m_pos as it stands on that first call; draw renders
		/// nothing until this has run.
		/// </summary>
		public void update()
		{
			if(this.m_base==null){
				this.m_base=new SpriteAnimeObject();
				this.m_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
				this.m_base.ChangeSeq(1);
				
				this.m_base.m_pos=new UnityEngine.Vector3(m_pos.x,m_pos.y,0);

				this.m_base.Update();
			}
		}
		public void draw()
		{
			if(this.m_base==null){
				return;
			}
			this.m_base.Draw();
			ValteRio2DManager.drawSprite (path, 
			                          0, 
			                          0, 
			                          88, 
			                          88, 
			                          0, 
			                          Matrix44.createTranslate (m_pos.x+5, m_pos.y+5, 0), 
			                          0.5f, 
			                          0.5f, 
			                          0.5f, 
			                          1, 
			                          0, 
			                          0, 
			                          1, 
			                          1, 
			                          false, 
			                          false);
			// The name and m_text are each scaled to fit 350 pixels wide at size 12, with the
			// height kept at 12, and each is drawn over a black shadow offset by two pixels.
			float size=ValteRio2DManager.getStringSafeSize_Width(m_name,12,350);
			ValteRio2DManager.drawText (this.m_name, 
			                        m_pos.x+112 , 
			                        m_pos.y+17 , 
			                        0,
			                        Color.black, 
			                        size, 
			                        12, 
			                        TextAnchor.UpperLeft);
			ValteRio2DManager.drawText (this.m_name, 
			                        m_pos.x+110 , 
			                        m_pos.y+15 , 
			                        0,
			                        Color.white, 
			                        size, 
			                        12, 
			                        TextAnchor.UpperLeft);
			float size2=ValteRio2DManager.getStringSafeSize_Width(m_presentdata.m_text,12,350);
			ValteRio2DManager.drawText (this.m_presentdata.m_text, 
			                        m_pos.x+172 , 
			                        m_pos.y+53 , 
			                        0, 
			                        Color.black, 
			                        size2, 
			                        12, 
			                        TextAnchor.UpperLeft);
			
			ValteRio2DManager.drawText (this.m_presentdata.m_text, 
			                        m_pos.x+170 , 
			                        m_pos.y+51 , 
			                        0, 
			                        Color.white, 
			                        size2, 
			                        12, 
			                        TextAnchor.UpperLeft);
		}
	}
}
