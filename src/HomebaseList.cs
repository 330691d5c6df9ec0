/*
 * Runs the home-base selection screen: lists the bases whose required level the colony has
 * reached, lets the player pick one, confirms it, and sends it to the server. main is a state
 * machine on sequence; dialog callbacks and network callbacks move it between states, so most
 * transitions happen outside main. A confirmed change goes through a ticket request and a
 * set-background request, then saves the choice locally and pops two scenes. listMain and listDraw
 * run inside a scrolling frame and share m_index, the selected row.
 */
using System.Collections.Generic;
using UnityEngine;
using ValteRio;
using ValteRio.Math;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using Vector3 = UnityEngine.Vector3;

public class HomebaseList : MenuScene.MenuSubScene
{
	private MenuScene m_manager;
	/// <summary>
	/// Row index into m_homebaseList chosen by touch; read by the confirm button, the scroll easing
	/// and the selection frame.
	/// </summary>
	private int		m_index;
	// 0:開始 2:選択中 10/20:通信 99:終了
	private int		sequence;

	private CautionObject m_caution = null;
	private GuideObject	  m_guideObj;
	/// <summary>
	/// Positions of the confirm button (top) and the return button (bottom) on the right edge.
	/// </summary>
	public Vector3[] ButtonPos = new Vector3[]{ 
		new Vector3( 630, 80, 0 ), new Vector3( 630, 380, 0 ), 
	};


	private SpriteAnimeObject[]  m_animObj = new SpriteAnimeObject[]{ new SpriteAnimeObject(), new SpriteAnimeObject() };
	private ValteRioTouchButton      m_fixedbutton		= new ValteRioTouchButton();
	private ValteRioTouchButton		 m_returnbutton		= new ValteRioTouchButton();
	private List<HomebaseData>   m_homebaseList		= new List<HomebaseData>();
	private List<ValteRioTouchButton> m_dataListButton	= new List<ValteRioTouchButton>();
	/// <summary>
	/// Row of the currently saved home base, marked with a check icon; stays -1 when the saved base
	/// is not listed.
	/// </summary>
	private int					 m_configureIndex	= -1;
	private SpriteAnimeObject	 m_select_anim		= new SpriteAnimeObject();
	private SpriteAnimeObject	 m_decision_icon_anim	= new SpriteAnimeObject();	
	private	ValteRioWindowFrame	 m_frame	=	new	ValteRioWindowFrame();

	private struct HomebaseData
	{
		public short	m_id;
		public string	m_name;
	
		public HomebaseData(short id, string name)
		{
			m_id	= id;
			m_name	= name;
		}
	};

	public HomebaseList(MenuScene scene)
	{
		m_manager = scene;
	}

	/// <summary>
	/// Entry 0 of the base table is skipped: i runs to InfoNum() - 2 and reads entry i + 1. For
	/// example, with five entries, entries 1 to 4 are checked, and each is listed only when the
	/// colony level is at least its Lv.
	/// </summary>
	public override void init()
	{
		this.sequence = 0;

		for(int i = 0; i < DataBaseHomeBase.InfoNum() - 1; ++i)
		{
			if(GlobalDatas.m_userdata.m_colonyLevel >= DataBaseHomeBase.getInfo(i + 1).Lv)
			{
				DataBaseHomeBase.HomeBaseInfo type = DataBaseHomeBase.getInfo(i + 1);
				HomebaseData listdata = new HomebaseData(type.ID,type.Name);
				m_homebaseList.Add(listdata);
			}
		}

		int colonyID = LocalSaveData.getHomebase();

		for(int i = 0; i < m_homebaseList.Count; ++i)
		{
			if(m_homebaseList[i].m_id == colonyID)
			{
				m_configureIndex = i;
			}
		}

		m_animObj[0] = new SpriteAnimeObject();
		m_animObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/page_title.bytes");
		m_animObj[0].ChangeSeq(0);
		m_animObj[0].m_scale	= new Vector3( 1.0f, 1.0f, 1.0f );
		m_animObj[0].m_pos		= new Vector3( 0.0f, 0.0f, 0.0f );
		m_animObj[0].Update();
			
		m_animObj[1] = new SpriteAnimeObject();
		m_animObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/page_title.bytes");
		m_animObj[1].ChangeSeq(40);
		m_animObj[1].m_scale	= new Vector3( 1.0f, 1.0f, 1.0f );
		m_animObj[1].m_pos		= new Vector3( 0.0f, 0.0f, 0.0f );
		m_animObj[1].Update();
			
		SpriteAnimeObject fixedbuttonAnim = new SpriteAnimeObject();
		fixedbuttonAnim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/halo.bytes");
		fixedbuttonAnim.ChangeSeq(80);
		this.m_fixedbutton.setSpriteAnime(fixedbuttonAnim, 0, 0);
		m_fixedbutton.Height	= 80;
		m_fixedbutton.Width		= 80;
		this.m_fixedbutton.noTouchIndex = 80;
		this.m_fixedbutton.onTouchIndex = 81;
		this.m_fixedbutton.Pos			= this.ButtonPos[0];
		m_fixedbutton.m_touchSe			= 4;

		SpriteAnimeObject returnbuttonAnim = new SpriteAnimeObject();
		returnbuttonAnim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/halo2.bytes");
		returnbuttonAnim.ChangeSeq(4);
		this.m_returnbutton.setSpriteAnime(returnbuttonAnim, 0, 0);
		this.m_returnbutton.Text		= "回去";
		m_returnbutton.Height			= 80;
		m_returnbutton.Width			= 80;
		this.m_returnbutton.noTouchIndex = 4;
		this.m_returnbutton.onTouchIndex = 5;
		this.m_returnbutton.Pos			= this.ButtonPos[1];
		this.m_returnbutton.m_touchSe	= 3;

		//选择框
		m_select_anim = new SpriteAnimeObject();
		m_select_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyotensel.bytes");
		m_select_anim.ChangeSeq(16);

		//决定图标
		m_decision_icon_anim = new SpriteAnimeObject();
		m_decision_icon_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyotensel.bytes");
		m_decision_icon_anim.ChangeSeq(17);

		m_guideObj	= GuideObject.createObject("變更首頁選單的背景。", 620);
		m_guideObj.m_pos.set( 0, 50, 0 );		

		// The frame calls listMain and listDraw; pageReset then sets HeightMax from the number of
		// rows.
		m_frame.addObject( new ValteRioCallBackObject(listMain, listDraw) );
		m_frame.m_pos = new ValteRio.Math.Vector3(0,0,0);
		m_frame.WidthMax = 720;
		m_frame.HeightMax = 480;
		m_frame.Width = 720;
		m_frame.Height = 480;
		m_frame.drawScrollBerWidth = false;
		m_frame.drawScrollBerHeight = false;
		m_frame.m_frameColor = new Color( 0.5f, 0.5f, 0.5f, 0 ); 
		pageReset();
		ValteRioDebugLogSystem.debugLog("m_background_id：" + GlobalDatas.m_userdata.m_background_id );
	}
	
	/// <summary>
	/// Rebuilds one 390x85 button per listed base, stacked 110 apart from y = 100. Each button's
	/// sprite sequence is the base ID minus 1. HeightMax grows by 110 per row: three rows give 480
	/// + 330 = 810.
	/// </summary>
	public void pageReset()
	{
		this.m_dataListButton.Clear();
		for(int i = 0; i < m_homebaseList.Count; ++i)
		{
			SpriteAnimeObject dataListButtonAnime = new SpriteAnimeObject();
			dataListButtonAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyotensel.bytes");
			dataListButtonAnime.ChangeSeq((short)(m_homebaseList[i].m_id - 1));
				
			ValteRioTouchButton listButton = new ValteRioTouchButton();
			listButton.setSpriteAnime(dataListButtonAnime, 0, 0);
			listButton.onTouchIndex = listButton.noTouchIndex = (short)(m_homebaseList[i].m_id - 1);
			listButton.Width = 390;
			listButton.Height = 85;
			listButton.Pos = new Vector3(90, 100 + i * 110, 0);
			listButton.m_touchSe = 1;
				
			m_dataListButton.Add(listButton);
		}
			
		this.m_frame.HeightMax = 480 + m_homebaseList.Count * 110;
	}
	
	public override void main(ValteRioInput input)
	{
		m_guideObj.main();

		// States 0 and 1 only advance, so selection input starts on the third call. State 20 waits
		// on a dialog whose callback picks the next state. States 10 and 22 close the dialog and
		// return to selection. State 21 saves the new base. State 23 leaves two scenes back. State
		// 99 waits for the network callbacks.
		switch(this.sequence)
		{
		case 0:
		{
			this.sequence = 1;
			break;
		}
		case 1:
		{
			this.sequence = 2;
			break;
		}
		case 2:
		{
			if(m_frame != null)
			{
				m_frame.main(input);
			}

			if(this.m_fixedbutton.isTouchUp(input))
			{			
				// With no selected row the tap is ignored. Picking the base already saved only
				// shows a notice that returns to selection through state 22. Any other base asks
				// for confirmation.
				if(this.m_index == -1)
				{
					return;
				}
				if(m_homebaseList[m_index].m_id == LocalSaveData.homebase_id)
				{
					this.setCautionSingle("據點已經設定完成。", 22);
				}
				else
				{
					this.setCaution("對據點設定沒有問題嗎");
				}
				this.sequence = 20;
			}
			else if(this.m_returnbutton.isTouchUp(input) || input.isBackKey())
			{
				this.sequence = 3;
			}
			break;
		}
		case 3:
		{			
			this.sequence = 4;
			break;
		}
		// Reached two calls after the return tap; pops only this scene.
		case 4:
		{
			this.m_manager.popScene(1);
			break;
		}
		case 20:
		{
			if(m_caution != null )
			{
			   m_caution.main( input ) ;
			}
			break;
		}
		// Reached from the server success callback. It stores the base ID in local save data,
		// writes the file and updates the user's background ID, then shows a notice whose OK jumps
		// to state 23.
		case 21:
		{
			this.setCautionSingle("據點設定完成。", 23);
			LocalSaveData.setHomebase((byte)m_homebaseList[m_index].m_id);
			LocalSaveData.save_file();
			GlobalDatas.m_userdata.m_background_id = m_homebaseList[m_index].m_id;
			this.sequence = 20;
			break;
		}
		case 10:
		case 22:
		{
			m_caution = null;
			this.sequence = 2;
			break;
		}
		case 23:
		{
			this.m_manager.popScene(2);
			break;
		}
		// Moves to 99 before starting the requests, so this state runs only once per confirmation.
		case 50:
		{	
			this.sequence = 99;
			this.BackgroundSetting();
			break;
		}
		default:
		{
			break;		
		}		
		}
	}

	public override void fiexdMain()
	{
     
	}

	public override void draw()
	{
		// bg_op_change
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH+"bg/bg_kyoten_op_change.png",//ファイルパス
			0,//ソー スジャンプX座標
			0,//ソースジャンプY座標
			720,//ソース幅
			480,//ソース高さ
			10,//深度
			Matrix44.createTranslate(0,0,0),//行列
			0.5f,
			0.5f,
			0.5f,
			1,
			0f,
			0,
			1,
			1,
			false,
			false);

		m_frame.draw();
		m_fixedbutton.draw();
		m_returnbutton.draw();

		if(m_caution != null)
		{
			m_caution.draw();
		}

	}

	public override void restart()
	{

	}

	public override void exit()
	{

	}

	public override bool isDrawEN()
	{
		return false;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// While a touch is held, hit-tests each row against the touch offset shifted by (150, 110);
	/// the last row hit becomes m_index, and the previous value stays if none is hit. When not
	/// touching, the scroll moves toward the selected row, with moveMax derived from the scrollable
	/// range and the row's offset (Pos.y - 100) through CLAMP, and each step bounded by 10 in
	/// either direction. A touch-up on a row then sets m_index directly.
	/// </summary>
	public int listMain( ValteRioInput input )
	{
		if( input.isTouch(0))
		{
			int tmpIndex = m_index;
			for(int i = 0; i < m_dataListButton.Count; ++i)
			{
				if(m_dataListButton[i].isTouch(input.m_touchOffset.x + 150, input.m_touchOffset.y + 110))
				{
					tmpIndex = i;
				}
			}
			m_index = tmpIndex;
		}
		else
		{
			if(m_index != -1)
			{
				float moveMax = ValteRio.Math.Common.CLAMP(m_frame.HeightMax - m_frame.Height , 0, m_dataListButton[m_index].Pos.y - 100);
				m_frame.m_scroll.set( 0, m_frame.m_scroll.y + ValteRio.Math.Common.CLAMP(10, -10, moveMax - m_frame.m_scroll.y), 0);
			}
		}

		for(int i = 0; i < m_dataListButton.Count; ++i)
		{
			if( m_dataListButton[i].isTouchUp( input ))
			{
				m_index = i;
				break;
			}
		}
		return 0;
	}

	/// <summary>
	/// The check icon is centred on its row (100 + i * 110 + 42.5), and the selection frame is
	/// placed at the top of row m_index.
	/// </summary>
	public void listDraw(ValteRio.Math.Vector3 scroll)
	{
		m_guideObj.draw();
		m_animObj[0].Draw();
		m_animObj[1].Draw(); 

		for(int i = 0; i < m_dataListButton.Count; ++i)
		{
			m_dataListButton[i].draw();
			if(m_configureIndex  == i)
			{
				m_decision_icon_anim.m_pos.Set(500, 100 + i * 110 + 85/2f, 0);
				m_decision_icon_anim.Update();
				m_decision_icon_anim.Draw();
			}
		}
		m_select_anim.m_pos.Set(90, 100 + m_index * 110, 0);
		m_select_anim.Update();
		m_select_anim.Draw();
	}

	/// <summary>
	/// Yes moves to state 50 to start the network save, and No moves to 22; both clear the dialog
	/// first.
	/// </summary>
	public void setCaution(string message)
	{
		
		m_caution = CautionObject.createYesNoObject(message,
		                                                    delegate(){ this.sequence = 50; m_caution = null; },
		                                                    delegate(){ this.sequence = 22; m_caution = null; },
		                                                    "",
		                                                    0);
	}

	/// <summary>
	/// The OK callback only sets the given state; the dialog object is cleared by states 10 and 22,
	/// and state 23 leaves the scene.
	/// </summary>
	public void setCautionSingle(string message, int jump)
	{
		m_caution = CautionObject.createCheckBoxObject(message, "ＯＫ", 
		                                               delegate(){ this.sequence = jump; }, "");
	}
	
	/// <summary>
	/// Starts two threads in order: a ticket request, whose failure callback goes to state 10, then
	/// the request that sets the background using that ticket.
	/// </summary>
	public void BackgroundSetting()
	{
		NetworkThreadObject connectTicketLoadThread =
			LocalSaveData.createGetTicketThread(
				m_manager,
				NetworkSetting.IS_DUMMY_CONNECT_CHARALIST,
				delegate() { sequence = 10;});
		
		NetworkThreadObject[] nto = new NetworkThreadObject[2];
		nto[0] = connectTicketLoadThread;
		nto[1] = createLoadBackgroundDataThread(NetworkSetting.IS_DUMMY_CONNECT_CHARALIST);
		
		m_manager.connectStart(nto);
	}
	
	private NetworkThreadObject createLoadBackgroundDataThread(bool dummy = true)
	{
		// The base ID is read when the thread is built, so the request sends it even if m_index
		// changes before the request runs.
		short ui = m_homebaseList[m_index].m_id;	
		ValteRioDebugLogSystem.debugLog("據點背景設定----------------------------------------------");
		ValteRioDebugLogSystem.debugLog("background_id：" + ui );
		ValteRioDebugLogSystem.debugLog("--------------------------------------------------------------");
		return new NetworkThreadObject(//送信やデータ処理を担当する
		                               delegate() {
			set_background_id_Q request = new set_background_id_Q(); //通信用の構造体
			request.user_id = ( int ) GlobalDatas.m_userdata.m_userID;
			request.ticket_id = LocalSaveData.getTicketID();
			request.background_id = ui;
			
			return request;
		},
			m_manager.createSuccessCall(// 通信成功
			delegate(GssProtocolBase res) {
				if(res == null) {
					return;
				};
				set_background_id_R arg_res = (set_background_id_R)res;
				LocalSaveData.deleteTicketID ();
				sequence = 21;		
			}),
			m_manager.createErrorCall(// 通信エラー
			delegate() {
				sequence = 10;
			}), dummy,200);
	}
}
