/*
 * Shows the result screen after a coliseum match. It reports the outcome to the server, collects
 * class points, experience, rewards, lost items and base level changes, and lays them out in a
 * scrolling frame with buttons to leave, fight again, send a GJ or send a friend request.
 * startConnect records the levels from before the match and returns the request chain, whose
 * success callbacks fill the result fields; init turns those fields into drawable objects and
 * sizes the frame. Until the coliseum info callback sets connect, main and draw only handle the
 * caution dialog. After that, a pending base levelup popup takes over input, and otherwise the
 * frame and buttons run, with a countdown that ticks every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;
using System.Linq;
using Vector3 = ValteRio.Math.Vector3;

public class ColisenumResult : MenuScene.MenuSubScene {
	public delegate void CallBack();

	/// <summary>
	/// Input handed over by the match screen: the outcome code, the opponent, and the items lost in
	/// the match.
	/// </summary>
	public class NextParam
	{
		/// <summary>
		/// Value 3 is also handled: it gets the same title sequence as a win, score header 24 and
		/// the extra class-point line in frame_draw. Value 2 gets title sequence 14 in init, but
		/// frame_draw draws no title for it.
		/// </summary>
		public byte m_win;	//0がまけ1がかち 2が降参
		public ColiseumObject.UserInfo m_info;
		/// <summary>
		/// Lost item objects built by the caller; init calls init on each, and frame_draw places
		/// them under their own header below the bonus line.
		/// </summary>
		public List<ResultObject.ResultObjectBase> m_lost = new List<ResultObject.ResultObjectBase>();
		/// <summary>
		/// Numeric ID strings of lost items; createResultThread sorts this list in place into
		/// descending numeric order before sending it.
		/// </summary>
		public List<string> lost_op = new List<string>();
	}
	
	protected MenuScene m_manager;
	
	protected ValteRioTouchButton m_top = new ValteRioTouchButton();
	protected ValteRioTouchButton m_gj = new ValteRioTouchButton();
	protected ValteRioTouchButton m_friend = new ValteRioTouchButton();
	protected ValteRioTouchButton m_next = new ValteRioTouchButton();
	
	/// <summary>
	/// Win count from the coliseum info response; frame_draw shows 0 with sequence 29 and caps it
	/// at two digits.
	/// </summary>
	protected int m_winNum;
	/// <summary>
	/// Wins still needed for the next bonus; the bonus line is drawn and sized only when this is
	/// positive.
	/// </summary>
	protected int m_bonus;
	protected bool m_isEvent;
	/// <summary>
	/// The next four fields come from the match result response; m_next_exp equal to 0 makes
	/// frame_draw show the class max text instead of the remaining points.
	/// </summary>
	protected int m_point;
	protected int m_perfect;
	protected int m_exp;
	protected int m_next_exp;
	protected int m_next_colony;
	
	/// <summary>
	/// Three hours until init replaces it with the server time; main then subtracts the real time
	/// that passed between frames.
	/// </summary>
	protected System.TimeSpan m_time = new System.TimeSpan(3,0,0);
	protected string m_bonusName = string.Empty;
	
	protected CautionObject m_caution;
	
	protected ColisenumResult.NextParam m_tempParam;
	
	private const int BASE_LV_MAX = 50;
	
	protected ColiseumObject.SimpleInfo m_matchup;
	
	/// <summary>
	/// Both flags start true, so the GJ and friend buttons stay active unless the result response
	/// clears them.
	/// </summary>
	private bool m_gjEnable = true;
	private bool m_friendEnable = true;
	
	/// <summary>
	/// Time of the last countdown step; main resets it each frame so every frame's elapsed time is
	/// subtracted once.
	/// </summary>
	protected System.DateTime m_startTime;
	
	/// <summary>
	/// Set once the result request has completed, including with an empty response, so the retry in
	/// error_call does not send the outcome a second time.
	/// </summary>
	protected bool resultConnect;
	
	/// <summary>
	/// Set by the coliseum info callback; main and draw show only the caution dialog while this is
	/// false.
	/// </summary>
	protected bool connect;
	
	/// <summary>
	/// Base state before the match, copied from user data when startConnect builds its chain; the
	/// levelup popup shows it against m_baseInfo2.
	/// </summary>
	private PrilaLio.GameConnectProt.get_base_state_R m_baseInfo1;
	
	private PrilaLio.GameConnectProt.get_base_state_R m_baseInfo2;
	
	private PrilaLio.GameConnectProt.matchup_result_R result;
	
	private PerformanceWindow.BaseLevelupObject m_levelUp;
	
	/// <summary>
	/// Levelup check response; createBaseInfoThread2 reads it to decide whether to request the new
	/// base state, and init builds the popup from it.
	/// </summary>
	private PrilaLio.GameConnectProt.check_base_levelup_R m_temp;
	
	private PrilaLio.GameConnectProt.get_colosseum_info_R m_temp2;
	
	/// <summary>
	/// Class and base levels taken at the start of startConnect; frame_draw shows a levelup badge
	/// when the current user data value is higher.
	/// </summary>
	public int m_tempClassLevel;
	
	public int m_tempBaseLevel;

	protected ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
	private List<PerformanceWindow.PerformanceListObject> m_list = new List<PerformanceWindow.PerformanceListObject>();
	
	/// <summary>
	/// Reward objects built in init from the result response, listed after the lost items.
	/// </summary>
	private List<ResultObject.ResultObjectBase> m_present = new List<ResultObject.ResultObjectBase>();
	
	/// <summary>
	/// Index into the user's force tables that the result request reads its force from.
	/// </summary>
	private int m_forceOffset;
	
	private float fontsize = 10.0f;
	
	private SpriteAnimeObject objectBase = new SpriteAnimeObject();
	
	private SpriteAnimeObject baseLevelup = new SpriteAnimeObject();
	
	/// <summary>
	/// Sprite set used for the section headers of the lost and reward lists.
	/// </summary>
	private SpriteAnimeObject m_lost = new SpriteAnimeObject();
	
	/// <summary>
	/// Sprite set whose sequences provide the panels, the digits and the separators drawn in
	/// frame_draw.
	/// </summary>
	protected SpriteAnimeObject m_useful = new SpriteAnimeObject();
	
	protected SpriteAnimeObject m_title = new SpriteAnimeObject();
	protected SpriteAnimeObject m_levelup = new SpriteAnimeObject();
	
	protected SpriteAnimeObject m_baselebelup = new SpriteAnimeObject();

	public ColisenumResult(MenuScene scene,NextParam p)
	{
		m_manager = scene;
		
		m_tempParam = p;
	}
	public override bool isConnect ()
	{
		return false;
	}
	public override bool isDrawEN ()
	{
		return false;
	}

	public override bool isDrawGuide ()
	{
		return false;
	}
	
	/// <summary>
	/// The callbacks of these requests store their responses in fields that init reads later.
	/// </summary>
	public override NetworkThreadObject[] startConnect ()
	{
		// These levels are taken before any request runs, so frame_draw can tell whether the match
		// raised them.
		m_tempClassLevel = GlobalDatas.m_userdata.m_colosseum_level;
		
		m_tempBaseLevel = GlobalDatas.m_userdata.m_colonyLevel;
		
		// A ticket is fetched before each request that reads the ticket ID, and each success
		// callback deletes it. The levelup check comes before createBaseInfoThread2 because that
		// request reads m_temp.
		return new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_COLISENUM,error_call),
			createResultThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			//カードの状態をとってくる。
			createBaseInfoThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			//Levelupフラグを返す
			createBaseLevelupCheckThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			//完了後 levelupがあれば
			createBaseInfoThread2(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			//なければ最新情報をとる
			
			createColiseumInfoThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			NetworkThread.createLoadSaveDataThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
		};
	}

	public override void init ()
	{
		m_useful.LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/gcolo.bytes");
		m_title.LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/gcolo.bytes");
		m_levelup.LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/gcolo.bytes");
		
		m_baselebelup.LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/gcolo.bytes");
	
		// Outcomes 1 and 3 get title sequence 13; any other value gets 14.
		m_title.ChangeSeq(m_tempParam.m_win == 1 || m_tempParam.m_win == 3 ? (short)13 : (short)14);
		
		m_title.Update();
		
		m_levelup.ChangeSeq(15);
		
		m_levelup.Update();
		
		m_baselebelup.ChangeSeq(16);
		
		m_baselebelup.Update();
		
		SpriteAnimeObject o = new SpriteAnimeObject();
		o.LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/halo2.bytes");
		o.ChangeSeq((short)2);
		
		m_top.setSpriteAnime(o);
		m_top.Pos.Set(630.0f,380.0f,0);
		m_top.noTouchIndex = 2;
		m_top.onTouchIndex = 3;
		m_top.Width = 80;
		m_top.Height = 80;
		m_top.m_touchSe = 4;
		
		SpriteAnimeObject o2 = new SpriteAnimeObject();
		o2.LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/halo.bytes");
		o2.ChangeSeq((short)12);
		
		m_gj.Pos.Set(630,180,0);
		m_gj.setSpriteAnime(o2);
		m_gj.noTouchIndex = 12;
		m_gj.onTouchIndex = 13;
		m_gj.Width = 80;
		m_gj.Height = 80;
		m_gj.m_touchSe = 4;
		
		SpriteAnimeObject o3 = new SpriteAnimeObject();
		o3.copy(o2);
		o3.ChangeSeq((short)14);
		
		m_friend.Pos.Set(630,280,0);
		m_friend.setSpriteAnime(o3);
		m_friend.noTouchIndex = 14;
		m_friend.onTouchIndex = 15;
		m_friend.Width = 80;
		m_friend.Height = 80;
		m_friend.m_touchSe = 4;
		
		SpriteAnimeObject o4 = new SpriteAnimeObject();
		o4.LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/halo.bytes");
		o4.ChangeSeq((short)0);
		
		m_next.Pos.Set(630.0f,80.0f,0);
		m_next.setSpriteAnime(o4);
		m_next.noTouchIndex = 0;
		m_next.onTouchIndex = 1;
		m_next.Width = 80;
		m_next.Height = 80;
		m_next.m_touchSe = 4;
		
		// Opponent summary card, drawn near the top of the frame.
		m_matchup = m_tempParam.m_info.createSimpleInfo();
		
		m_matchup.m_pos.copy(5.0f,115.0f);
		
		m_matchup.update();
		
		m_lost.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
		
		MenuScene.MenuSubScene.setCameraOffset(0.0f,0.0f,-100.0f);
		
		m_frame.drawBackSprite = false;
		
		for(int i=0;i < m_tempParam.m_lost.Count;i++)
		{
			m_tempParam.m_lost[i].init();
		}
		
		// Each returned item is sorted by its card_id range; IDs outside the three ranges become
		// option or present items.
		if(result != null)
		{
			if(result.item_array != null)
			{
				
				for(int i=0;i < result.item_array.Length;i++)
				{
					ResultObject.ResultObjectBase o5 = null;
					
					// For example, card_id 41234567 lies in 40000000 up to but not including
					// 50000000 and becomes a character object.
					if(result.item_array[i].card_id >= 40000000 && result.item_array[i].card_id < 50000000)
					{
						//chara
						o5 = new ResultObject.ResultCharaObject(result.item_array[i].card_id,false,false,false);
						
					}else if(result.item_array[i].card_id >= 30000000 && result.item_array[i].card_id < 40000000)
					{
						//unit
						o5 = new ResultObject.ResultUnitObject(result.item_array[i].card_id,false,false,false);
						
					}else if(result.item_array[i].card_id >= 20000000 && result.item_array[i].card_id < 30000000)
					{
						//ship
						o5 = new ResultObject.ResultShipObject(result.item_array[i].card_id,false,false,false);
						
					}else
					{
						o5 = new ResultObject.ResultOpItemObject(PresentsList.PresentsObject.createObject(
						PresentsList.PresentData.createObject(result.item_array[i])));
					}
					
					
					
					// Rewards are stacked 110 units apart starting at 540; frame_draw moves them
					// again on every frame.
					float y =540 + m_present.Count * 110;
					
					o5.setPos(5,y);
					
					o5.init();	
					
					m_present.Add(o5);
				}
			}
		}
		
		// Builds the popup from the levelup check response; when no object is built, main skips
		// straight to the result frame.
		m_levelUp = PerformanceWindow.BaseLevelupObject.createObject(m_temp);
		
		if(m_levelUp != null)
		{

			objectBase.LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/jisseki.bytes");
			baseLevelup.LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/kyoten_lvup.bytes");
			
			
			baseLevelup.ChangeSeq((short)0);
			
			m_levelUp.m_befor = m_baseInfo1;
			
			m_levelUp.m_after = m_baseInfo2;
			
			m_levelUp.m_anim = objectBase;
			
			m_levelUp.m_levelup = baseLevelup;
		}
		
		// Coliseum info is used only if its response arrived; otherwise m_time keeps its
		// three-hour default.
		if(m_temp2 != null)
		{
			PrilaLio.GameConnectProt.get_colosseum_info_R r = m_temp2;
			
			// Remaining wins and the bonus name: the first entry of next_item, or a fixed
			// placeholder text when the list is empty.
			m_winNum = r.win;
			//　残りの勝利
			m_bonus = r.next_win;
			//　残りの勝利に与えるeventIndex
			if(r.next_item.Length > 0)
			{
				m_bonusName = PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(r.next_item[0])).m_cardName;
			}else
			{
				m_bonusName = "無";
			}
			
			// The time string is read as six digits, hhmmss; for example "012345" gives 1 hour, 23
			// minutes and 45 seconds. Fewer than six characters, or characters that are not
			// digits, make this throw.
			char[] c = r.time.ToArray();
			
			int hour =int.Parse (new string(c,0,2)); 
			int min = int.Parse (new string(c,2,2));
			int sec = int.Parse (new string(c,4,2));
			
			m_time = new System.TimeSpan(hour,min,sec);
			
			// The countdown starts from the moment this response is applied.
			m_startTime = System.DateTime.Now;
		}
		
		if(m_bonus > 0)
		{
			// Measures the bonus text at size 10 against a width of 550, so long bonus names
			// shrink the line.
			fontsize = ValteRio2DManager.getStringSafeSize_Width("還有" + m_bonus + "勝利【" + m_bonusName + "】獲得！"
				,10,550);
			// Turns the size into the scale used by ValteRioStringData, where 1 matches size 10; for
			// example, 8 becomes 0.8.
			fontsize *= 0.1f;
		}
		
		// The content height grows with both lists. For example, 2 rewards and 1 lost item give
		// 500+60+220+60+110 = 950.
		m_frame.setWindowSize(720,480,
			720,500 + (m_present.Count > 0 ? 60 : 0) + m_present.Count * 110 + 
			(m_tempParam.m_lost.Count > 0 ? 60 : 0) + m_tempParam.m_lost.Count * 110);
		
		// frame_main and frame_draw are run inside the frame, so everything they draw scrolls with
		// it.
		m_frame.addObject(new ValteRioCallBackObject(frame_main,frame_draw));
		
		
		// Buttons the response disabled are greyed out now, and main greys them again while they
		// stay idle.
		if(!m_friendEnable)
		{
			m_friend.m_object.color.set(64,64,64,255);
		}
		
		if(!m_gjEnable)
		{
			m_gj.m_object.color.set(64,64,64,255);
		}
	}
	
	public override void main (ValteRioInput input)
	{
		// Before the coliseum info arrives, only the retry dialog can take input.
		if(!connect)
		{
			if(m_caution != null)
			{
				m_caution.main(input);
			}
			return;
		}
		
		// The levelup popup takes all input until its main returns a nonzero value, which
		// dismisses it for good.
		if(m_levelUp != null)
		{
			if(m_levelUp.main(input) != 0)
			{
				m_levelUp = null;
			}
			return;
		}
		
		m_frame.main(input);
		
		// Counts down by real elapsed time. For example, if 0.5 s passed since m_startTime, m_time
		// drops by 0.5 s.
		m_time -= System.DateTime.Now - m_startTime;
		
		m_startTime = System.DateTime.Now;
		
		if(m_caution != null)
		{
			m_caution.main(input);
		}else
		{
			// Buttons are checked in order, and a caution dialog blocks all of them. Next only
			// works while the user has at least one coliseum ticket, and it passes the remaining
			// m_time on to the match list.
			if(m_top.isTouchUp(input))
			{
				m_manager.clearAddScene(new MainWindow(m_manager,false,false));
				ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
			}else if(GlobalDatas.m_userdata.m_coliseum > 0 && m_next.isTouchUp(input))
			{
				//連戦
				m_manager.clearAddScene(new MainWindow(m_manager,false,false),
					new ColiseumMain(m_manager),new MatchUpList(m_manager,m_time));
				ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
			}else if(m_gjEnable && m_gj.isTouchUp(input))
			{
				// Sends a GJ at once, without asking first; the response callback shows the
				// result.
				m_manager.connectStart(LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
					createGJThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM));
				m_caution = null;
			}else if(m_friendEnable &&  m_friend.isTouchUp(input))
			{
				// Asks for confirmation first; Yes starts the request and No only closes the
				// dialog.
				m_caution = CautionObject.createYesNoObject(m_matchup.m_info.m_name + "確定申請好友嗎？",
					()=>{
						m_manager.connectStart(LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
							createFriendThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM));
						m_caution = null;
					},
					()=>{
						m_caution = null;
					});
			}else
			{
				if(!m_friendEnable)
				{
					m_friend.m_object.color.set(64,64,64,255);
				}
				
				if(!m_gjEnable)
				{
					m_gj.m_object.color.set(64,64,64,255);
				}
			}
		}
	}
	
	public override void draw ()
	{
		// The background is drawn on every frame, including while the screen is still connecting.
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH +  "bg/bg_gcolo.png", 0, 0, 720, 480,
			0, Matrix44.identity(), 1, 1, 1, 1, 0, 0, 1, 1);
			
		if(!connect)
		{
			if(m_caution != null)
			{
				m_caution.draw();
			}
			return;
		}
		
		m_frame.draw();

		m_top.draw();
		m_next.draw();
		m_gj.draw();
		m_friend.draw();
		
		// The title and badge animations advance here, once per drawn frame.
		m_title.Update();
		m_baselebelup.Update();
		m_levelup.Update();
		
		if(m_caution != null)
		{
			m_caution.draw();
		}
		
		// The levelup popup is drawn last so it covers the frame and the buttons.
		if(m_levelUp != null)
		{
			m_levelUp.draw();
		}
		
	}
	
	protected int frame_main(ValteRioInput input)
	{
		return 0;
	}
	
	protected void frame_draw(Vector3 scroll)
	{
		if(m_tempParam.m_win == 1 || m_tempParam.m_win == 3)
		{
			m_title.Draw();
		}else if(m_tempParam.m_win == 0)
		{
			m_title.Draw();
		}
		
		m_useful.drawSetSequenceAndTime(21,0,Matrix44.createTranslate(0,75,0));
	
		m_matchup.draw(false);
		
		m_useful.drawSetSequenceAndTime(20,0,Matrix44.createTranslate(5,225,0));
		
		ValteRio2DManager.drawText(ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level),126,239,0,
				Color.white,10,10,TextAnchor.UpperCenter);
		
		ValteRio2DManager.drawText(ColosseumParam.getClassLevel(GlobalDatas.m_userdata.m_colosseum_level).ToString(),276,239,0,
				Color.white,10,10,TextAnchor.UpperCenter);
		
		ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_coliseum + "張",530,240,0,Color.white,14,14,
			TextAnchor.UpperCenter);

		// Shows the class levelup badge when the class level rose since startConnect.
		if(m_tempClassLevel < GlobalDatas.m_userdata.m_colosseum_level)
		{
			m_levelup.Draw(Matrix44.createTranslate(180,215,0));
		}
		
		
		// Outcome 3 uses score header 24 and adds the m_perfect line below it; any other outcome
		// uses 23.
		m_useful.drawSetSequenceAndTime( (short)(m_tempParam.m_win == 3 ? 24 : 23)
			,0,Matrix44.createTranslate(5,290,0));
		
		if(m_tempParam.m_win == 3)
		{
			//優勝戦
			ValteRio2DManager.drawText(m_perfect.ToString(),260,330,0,Color.white,10,10,TextAnchor.UpperLeft);
		}
		
		ValteRio2DManager.drawText(m_point.ToString(),260,300,0,Color.white,10,10,TextAnchor.UpperLeft);
		
		ValteRio2DManager.drawText(m_exp.ToString(),500,300,0,Color.white,10,10,TextAnchor.UpperLeft);
		if(m_next_exp == 0)
		{
			ValteRio2DManager.drawText(30,367,0,TextAnchor.UpperLeft,
				ValteRioFontSystem.ValteRioStringData.createObject("階級等級MAX！",1,Color.white));
		}else
		{
			ValteRio2DManager.drawText(30,367,0,TextAnchor.UpperLeft,
				ValteRioFontSystem.ValteRioStringData.createObject("還有",1,Color.white),
				ValteRioFontSystem.ValteRioStringData.createObject(m_next_exp.ToString(),1,Color.yellow),
				ValteRioFontSystem.ValteRioStringData.createObject("pt階級UP!",1,Color.white));
		}
		
		// Remaining base experience is the next threshold minus the current experience; for
		// example, 1200 and 950 show 250.
		if(GlobalDatas.m_userdata.m_colonyNextExp == 0)
		{
			ValteRio2DManager.drawText(340,367,0,TextAnchor.UpperLeft,
				ValteRioFontSystem.ValteRioStringData.createObject("據點等級MAX！",1,Color.white));
		}else
		{
			ValteRio2DManager.drawText(340,367,0,TextAnchor.UpperLeft,
				ValteRioFontSystem.ValteRioStringData.createObject("還有",0.8f,Color.white),
				ValteRioFontSystem.ValteRioStringData.createObject((GlobalDatas.m_userdata.m_colonyNextExp - GlobalDatas.m_userdata.m_colonyExp).ToString(),0.8f,Color.yellow),
				ValteRioFontSystem.ValteRioStringData.createObject("EXP據點LEVEL UP!!",0.8f,Color.white));
		}
		
		if(m_tempBaseLevel < GlobalDatas.m_userdata.m_colonyLevel)
		{
			m_baselebelup.Draw(Matrix44.createTranslate(400,330,0));
		}
		
		m_useful.drawSetSequenceAndTime(28,0,Matrix44.createTranslate(-5,405,0));
		
		// Win count digits: sequence 29 for zero, one digit below 10, and otherwise tens and units
		// of the value capped at 99. For example, 123 is drawn as 9 and 9.
		if(m_winNum == 0)
		{
			m_useful.drawSetSequenceAndTime(29,0,Matrix44.createTranslate(180,425,0));
		}else
		{
			if(m_winNum < 10)
			{
				
				m_useful.drawSetSequenceAndTime((short)m_winNum,0,Matrix44.createTranslate(180,425,0));
			}else
			{
				short n = (short)Common.MIN(99,m_winNum);
				
				m_useful.drawSetSequenceAndTime((short)(n/10),0,Matrix44.createTranslate(180,425,0));
				
				m_useful.drawSetSequenceAndTime((short)(n%10),0,Matrix44.createTranslate(210,425,0));
			}
		}
		
		// The timer is drawn as h:mm:ss from digit sequences, with sequence 10 between the parts;
		// once time runs out, sequence 29 fills every digit position.
		if(m_time.TotalSeconds > 0)
		{
			string hour = Common.MAX(0,m_time.Hours).ToString();
			
			string minute =string.Format("{0:00}",Common.MAX(0,m_time.Minutes));
			
			string second = string.Format("{0:00}",Common.MAX(0,m_time.Seconds));
			
			// Only the first character of the hour string is drawn. For example, 2:05:09 draws 2,
			// 0, 5, 0, 9.
			m_useful.drawSetSequenceAndTime((short)(hour.ToCharArray()[0] - '0'),0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(400,425,0));
			m_useful.drawSetSequenceAndTime(10,0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(425,425,0));
			m_useful.drawSetSequenceAndTime((short)(minute.ToCharArray()[0] - '0'),0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(450,425,0));
			m_useful.drawSetSequenceAndTime((short)(minute.ToCharArray()[1] - '0'),0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(475,425,0));
			m_useful.drawSetSequenceAndTime(10,0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(500,425,0));
			m_useful.drawSetSequenceAndTime((short)(second.ToCharArray()[0] - '0'),0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(525,425,0));
			m_useful.drawSetSequenceAndTime((short)(second.ToCharArray()[1] - '0'),0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(550,425,0));
		}else
		{
			m_useful.drawSetSequenceAndTime(29,0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(400,425,0));
			m_useful.drawSetSequenceAndTime(10,0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(425,425,0));
			m_useful.drawSetSequenceAndTime(29,0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(450,425,0));
			m_useful.drawSetSequenceAndTime(29,0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(475,425,0));
			m_useful.drawSetSequenceAndTime(10,0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(500,425,0));
			m_useful.drawSetSequenceAndTime(29,0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(525,425,0));
			m_useful.drawSetSequenceAndTime(29,0,Matrix44.createScale(0.9f,0.9f,1) *Matrix44.createTranslate(550,425,0));
		}
		
		if(m_bonus > 0)
		{
			
			ValteRio2DManager.drawText(70,485,1,TextAnchor.MiddleLeft,
				ValteRioFontSystem.ValteRioStringData.createObject("還有",fontsize,Color.white),
				ValteRioFontSystem.ValteRioStringData.createObject(m_bonus + "勝",fontsize,Color.yellow),
				ValteRioFontSystem.ValteRioStringData.createObject("獲得",fontsize,Color.white),
				ValteRioFontSystem.ValteRioStringData.createObject("【" + m_bonusName + "】",fontsize,Color.yellow),
				ValteRioFontSystem.ValteRioStringData.createObject("！",fontsize,Color.white)
				);
		}
		
		// The lost items start at 510, below the bonus line. Each header adds 50 and each entry
		// adds 110, and the rewards follow after the lost items.
		float y = 510;
		if(m_tempParam.m_lost.Count > 0)
		{
			m_lost.drawSetSequenceAndTime(27,0,Matrix44.createTranslate(0,y,0));
			y += 50;
			for(int i=0;i < m_tempParam.m_lost.Count;i++)
			{
				m_tempParam.m_lost[i].setPos(50,y);
				
				m_tempParam.m_lost[i].draw();
				
				y += 110;
			}
		}
		
		if(m_present.Count >= 1)
		{
			m_lost.drawSetSequenceAndTime(18,0,Matrix44.createTranslate(0,y,0));
			y += 50;
			for(int i=0;i < m_present.Count;i++)
			{
				// Entries whose isWS returns true are drawn at x 93 instead of 5.
				m_present[i].setPos(m_present[i].isWS() ? 93f : 5f,y);
				
				m_present[i].draw();
				
				y += 110;
			}
		}
	}
	
	/// <summary>
	/// Offers a retry of the remaining requests, or a return to the main window.
	/// </summary>
	private void error_call()
	{
		m_caution = CautionObject.createYesNoObject( "再次嘗試連線嗎？\n選擇不是將回到首頁。",
			()=>{
				m_caution = null;
				
				// The retry resends the outcome only if its earlier request never completed, and
				// it always fetches the coliseum info again so that connect can be set.
				m_manager.connectStart(LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_COLISENUM,error_call),
					resultConnect ? null : createResultThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
					createColiseumInfoThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)
					);
			},
			()=>{
				m_manager.clearAddScene(new MainWindow(m_manager,false,false));
			});
	}
	
	/// <summary>
	/// Builds the request that reports the outcome, the opponent, the lost items and the player's
	/// force.
	/// </summary>
	private NetworkThreadObject createResultThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			//送るデータ
			()=>{
				PrilaLio.GameConnectProt.matchup_result_Q q = new PrilaLio.GameConnectProt.matchup_result_Q();
				q.result = m_tempParam.m_win;
				q.ticket_id = LocalSaveData.getTicketID();
				q.matchup_user_id = m_tempParam.m_info.m_id;
				q.user_id = LocalSaveData.getUserID();
				
				List<MachineParameter> l = new List<MachineParameter>();
				
				for(int i=0;i < 7;i++)
				{
					MachineParameter p = MachineParameter.createObject(i,m_forceOffset);
					l.Add(p);
				}
				//この部隊を定義した後にしか使えない。
				
				m_tempParam.lost_op.Sort((string p1,string p2)=>{
					// Compares the IDs as numbers, in descending order; for example, "5" and "12"
					// end up as "12", "5". IDs that are not numeric make the parse throw.
					if(long.Parse(p1) > long.Parse(p2))
					{
						return -1;
					}else if (long.Parse(p1) < long.Parse(p2))
					{
						return 1;
					}
					
					return 0;
				});
				// The count is cast to a byte, so this relies on fewer than 256 lost items.
				q.lost_item_num = (byte)m_tempParam.lost_op.Count;
				if(q.lost_item_num > 0)
				{
					q.make_lost_item_id(q.lost_item_num);
					for(int i=0;i < q.lost_item_num;i++)
					{
						q.lost_item_id[i] = m_tempParam.lost_op[i];
					}
				}
				
				q.make_force(1);
				
				q.force[0].force_id = GlobalDatas.m_userdata.m_force_item_id[m_forceOffset];
				q.force[0].force_index = GlobalDatas.m_userdata.m_force_id[m_forceOffset];
				
				// Slots 0 to 5 of the force table fill the six unit, character and part entries.
				for(int i=0;i < 6 ;i++)
				{
					
					q.force[0].unit_user_item_ids[i] = GlobalDatas.m_userdata.m_force[m_forceOffset][i].UnitNumber;
					q.force[0].character_user_item_ids[i] = GlobalDatas.m_userdata.m_force[m_forceOffset][i].CharNumber;
					q.force[0].option_part_user_item_ids[i] = GlobalDatas.m_userdata.m_force[m_forceOffset][i].OpNumber;
				}
				
				// Slot 6 supplies the ship and its character and part.
				q.force[0].ship_user_item_id = GlobalDatas.m_userdata.m_force[m_forceOffset][6].UnitNumber;
				q.force[0].ship_character_user_item_id = GlobalDatas.m_userdata.m_force[m_forceOffset][6].CharNumber;
				q.force[0].ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force[m_forceOffset][6].OpNumber;
				
				// The leader is taken from the entry at index 0 of the same force.
				MachineParameter leader = MachineParameter.createObject(0,m_forceOffset);
				//自分は自部隊のリーダー
				q.force[0].leader_id = leader.m_unit.getSeverItemID();
				q.force[0].leader_character_id = leader.m_chara.getSeverItemID();
				q.force[0].leader_option_part = leader.m_part.getSeverItemID();
			
				// Character entries 6 to 8 come from slots 13 to 15, and entries 9 to 14 come from
				// slots 7 to 12.
				q.force[0].character_user_item_ids[6] = GlobalDatas.m_userdata.m_force[m_forceOffset][13].CharNumber;
				q.force[0].character_user_item_ids[7] = GlobalDatas.m_userdata.m_force[m_forceOffset][14].CharNumber;
				q.force[0].character_user_item_ids[8] = GlobalDatas.m_userdata.m_force[m_forceOffset][15].CharNumber;
				
				q.force[0].character_user_item_ids[9] = GlobalDatas.m_userdata.m_force[m_forceOffset][7].CharNumber;
				q.force[0].character_user_item_ids[10] = GlobalDatas.m_userdata.m_force[m_forceOffset][8].CharNumber;
				q.force[0].character_user_item_ids[11] = GlobalDatas.m_userdata.m_force[m_forceOffset][9].CharNumber;
				q.force[0].character_user_item_ids[12] = GlobalDatas.m_userdata.m_force[m_forceOffset][10].CharNumber;
				q.force[0].character_user_item_ids[13] = GlobalDatas.m_userdata.m_force[m_forceOffset][11].CharNumber;
				q.force[0].character_user_item_ids[14] = GlobalDatas.m_userdata.m_force[m_forceOffset][12].CharNumber;
				
				return q;
			},m_manager.createSuccessCall((r)=>
				{
					// An empty response still marks the result as done, but leaves the result
					// fields at zero and the reward list empty.
					if(r == null)
					{
						resultConnect = true;
						return;
					}
					
					PrilaLio.GameConnectProt.matchup_result_R s = (PrilaLio.GameConnectProt.matchup_result_R)r;
					
					// Stores the points and experience for frame_draw; the two flags decide
					// whether the GJ and friend buttons stay active.
					m_point = s.class_point;
					m_perfect = s.class_point_add;
					m_exp = s.base_exp;
					m_next_exp = s.class_next_point;
					m_next_colony = 999;
					
					//フレンド申請残数
					m_friendEnable = s.friend_flag == 1;
					
					//GJ渡し残数
					m_gjEnable = s.gj_flag == 1 ? true : false;
					
					LocalSaveData.deleteTicketID();
					
					result = s;
					
					// Setting resultConnect last keeps a retry from resending once the ticket is
					// used.
					resultConnect = true;
				}),
			
			m_manager.createErrorCall(()=>{
					error_call();
				}),
			dummy,
			200,0,true)
			{errorToTop = true};
		//trueの場合 エラーが発生した時普通の結果を返す。
		//そのためエラー後の処理は必ず成功後の処理になる。
	}
	
	private NetworkThreadObject createColiseumInfoThread(bool dummy = true)
	{
		return new NetworkThreadObject(()=>{
			
			PrilaLio.GameConnectProt.get_colosseum_info_Q q = new PrilaLio.GameConnectProt.get_colosseum_info_Q();
			q.user_id = LocalSaveData.getUserID();
			return q;
		},m_manager.createSuccessCall((r)=>
				{
					// Both paths set connect, so the screen opens even when the response is empty.
					if(r == null)
					{
						connect = true;
						return;
					}
					
					m_temp2 = (PrilaLio.GameConnectProt.get_colosseum_info_R)r;
					
					connect = true;
				}),
			
			m_manager.createErrorCall(()=>{
				error_call();
			}),
			dummy,
			200,0,false);
	}
	
	private NetworkThreadObject createGJThread(bool dummy = true)
	{
		// The opponent ID is captured when the thread is created, not when it is sent.
		List<int> idx = new List<int>();
		idx.Add(m_matchup.m_info.m_id);
		return new NetworkThreadObject(
			//送るデータ
			()=>{
				PrilaLio.GameConnectProt.gj_trans_Q q = new PrilaLio.GameConnectProt.gj_trans_Q();
				q.user_id = (int)GlobalDatas.m_userdata.m_userID;
				q.ticket_id = LocalSaveData.getTicketID();
				q.num = (short)idx.Count;
				q.friend_id_array = idx.ToArray();
				return q;
			},m_manager.createSuccessCall((r)=>
				{
					if(r == null)
					{
						return;
					}
					PrilaLio.GameConnectProt.gj_trans_R s = (PrilaLio.GameConnectProt.gj_trans_R)r;
					
					LocalSaveData.deleteTicketID();
					
					// A response with success 0 ends silently, with no dialog.
					if(s.success == 0)
					{
						return;
					}
					
					m_caution = CautionObject.createCheckBoxObject("給予對方GJ了！",string.Empty,()=>{m_caution = null;});
					//結果を受ける 
					
				}),
			
			m_manager.createErrorCall(()=>{
					
				}),
			dummy,
			200,0,false);
	}
	
	private NetworkThreadObject createFriendThread(bool dummy = true)
	{
			return new NetworkThreadObject(
			//送るデータ
			()=>{
				// Sends a friend request to the opponent shown in the result card; a success shows
				// the opponent's name in the confirmation dialog.
				PrilaLio.GameConnectProt.friend_application_Q q = new PrilaLio.GameConnectProt.friend_application_Q();
				q.user_id = (int)GlobalDatas.m_userdata.m_userID;
				q.ticket_id = LocalSaveData.getTicketID();
				q.friend_id = m_matchup.m_info.m_id;
				return q;
			},m_manager.createSuccessCall((r)=>
				{
					if(r == null)
					{
						return;
					}
					PrilaLio.GameConnectProt.friend_application_R s = (PrilaLio.GameConnectProt.friend_application_R)r;
					LocalSaveData.deleteTicketID();
					
					if(s.success == 0)
					{
						return;
					}
					
					m_caution = CautionObject.createCheckBoxObject(()=>{m_caution = null;},
						ValteRioFontSystem.ValteRioStringData.createObject(m_matchup.m_info.m_name,1,Color.blue),
						ValteRioFontSystem.ValteRioStringData.createObject("已經申請好友。",1,Color.black));
					//結果を受ける
					
				}),
			
			m_manager.createErrorCall(()=>{
					
				}),
			dummy,
			200,0,false);
	}
	
	private NetworkThreadObject createBaseInfoThread(bool dummy = true)
	{
		// Fills the before-state from user data right away, while startConnect builds its array,
		// and returns no thread object for this slot.
		m_baseInfo1 = new PrilaLio.GameConnectProt.get_base_state_R();
		
		m_baseInfo1.base_level = GlobalDatas.m_userdata.m_colonyLevel;
		m_baseInfo1.character_storage = GlobalDatas.m_userdata.m_char_storage;
		m_baseInfo1.unit_storage = GlobalDatas.m_userdata.m_unit_storage;
		m_baseInfo1.ship_storage = GlobalDatas.m_userdata.m_ship_storage;
		m_baseInfo1.option_part_storage = GlobalDatas.m_userdata.m_op_storage;
		m_baseInfo1.friend_max = GlobalDatas.m_userdata.m_friend_max;
		m_baseInfo1.en_max = (short)GlobalDatas.m_userdata.m_maxEN;
		
		return null;
	}
	
	private NetworkThreadObject createBaseInfoThread2(bool dummy = true)
	{
		return new NetworkThreadObject(()=>{
			
			// Builds no request when a levelup check response exists and reports no levelup.
			if(m_temp != null && m_temp.level_up == 0)
			{
				return null;
			}
			
			PrilaLio.GameConnectProt.get_base_state_Q q = new PrilaLio.GameConnectProt.get_base_state_Q();
			
			q.user_id = LocalSaveData.getUserID();
			
			return q;
		},m_manager.createSuccessCall((r)=>
				{
					// An empty response is replaced with a fixed set of base values, so
					// m_baseInfo2 is never left null after this callback.
					if(r == null)
					{
						r = new PrilaLio.GameConnectProt.get_base_state_R(){
							base_level = 4,en_max = 120,friend_max = 12,unit_storage = 35,
							ship_storage = 12,option_part_storage = 32,character_storage = 21
						};
					}
					m_baseInfo2 = (PrilaLio.GameConnectProt.get_base_state_R)r;
				}),
			
			m_manager.createErrorCall(()=>{
					
				}),
			dummy,
			200,0,false);
	}
	
	private NetworkThreadObject createBaseLevelupCheckThread(bool dummy = true)
	{
		return new NetworkThreadObject(()=>{
			
			PrilaLio.GameConnectProt.check_base_levelup_Q q = new PrilaLio.GameConnectProt.check_base_levelup_Q();
			q.user_id = LocalSaveData.getUserID();
			q.ticket_id = LocalSaveData.getTicketID();
			return q;
		},m_manager.createSuccessCall((r)=>
				{
					// An empty response is replaced with a fixed levelup result holding two
					// entries; these values then drive the popup in init.
					if(r == null)
					{
						PrilaLio.GameConnectProt.check_base_levelup_R a = new PrilaLio.GameConnectProt.check_base_levelup_R();
						a.level_up = 1;
						a.list_num = 2;
						a.list_array = new PrilaLio.GameConnectProt.present_data[]{
									new PrilaLio.GameConnectProt.present_data(),
									new PrilaLio.GameConnectProt.present_data()
								};
						a.list_array[0].type = 6;
						a.list_array[0].value = 1000;
						a.list_array[1].type = 4;
						a.list_array[1].card_id = 10000001;
						r = a;
					}
					
					// Deletes the ticket after the check, and the ticket thread listed before
					// createBaseInfoThread2 fetches a new one.
					m_temp = (PrilaLio.GameConnectProt.check_base_levelup_R)r;
					LocalSaveData.deleteTicketID();
				}),
			
			m_manager.createErrorCall(()=>{
					
				}),
			dummy,
			200,0,false);
	}
}
