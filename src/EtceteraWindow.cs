/*
 * Builds the miscellaneous-menu sub-scene: a grid of buttons that each open another menu
 * sub-scene, an external page or an in-scene dialog. init creates one touch button per
 * ListTopTable entry, using the entry's index into the label, position and animation tables. A
 * scrolling frame calls frame_main and frame_draw; frame_main records a tapped index, waits for a
 * highlight animation to finish, then acts on it in a switch. main gives input to the first active
 * overlay (link helper, caution dialog, age-condition dialog) before the frame, and draw mirrors
 * that order. A submenu network request sets three flags that show badges over the present box,
 * collection and trade buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using ValteRio;
using ValteRio.Math;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using Vector3 = UnityEngine.Vector3;

class EtceteraWindow : MenuScene.MenuSubScene
{
	/// <summary>
	/// Each value is an index into Texts, m_poss and m_buttonObjects; Max (19) sizes the button
	/// array, and Return is the last real entry (18).
	/// </summary>
	public	enum ListTopTable{
		Invitation,
		User,
		Presentsbox,
		Tutorial,
		Collection,
		Performance,
		Base,
		Operator,
		Trade,
		Serial,
		Option,
		Recommend,
		Banafesu,
		Inheriting,
		Question,
		Rule,
		Capture,
		Debug,
		Return,
		Max
	};
	
	public string[] Texts = new string[]{
		"招待",
		"使用者資訊",
		"禮物箱",
		"遊玩方法",
		"圖鑑",
		"成就清單",
		"據點變更",
		"通訊員變更",
		"交換",
		"序號兌換",
		"選項",
		"推薦APP清單",
		"Banafesu",
		"引繼",
		"詢問",
		"攻略網站",
		"利用規約",
		"Debug",
		"回去"
	};
	/// <summary>
	/// Button layout: four columns at x 20/170/320/470 with rows 110 apart, and the last entry
	/// (Return) placed alone at (625,360).
	/// </summary>
	public Vector3[] m_poss = new Vector3[]{ 
		new Vector3( 20,  10, 0 ), new Vector3(170,  10, 0 ), new Vector3(320,  10, 0 ), new Vector3(470,  10, 0 ), 
		new Vector3( 20, 120, 0 ), new Vector3(170, 120, 0 ), new Vector3(320, 120, 0 ), new Vector3(470, 120, 0 ), 
		new Vector3( 20, 230, 0 ), new Vector3(170, 230, 0 ), new Vector3(320, 230, 0 ), new Vector3(470, 230, 0 ), 
		new Vector3( 20, 340, 0 ), new Vector3(170, 340, 0 ), new Vector3(320, 340, 0 ), new Vector3(470, 340, 0 ), 
		new Vector3( 20, 450, 0 ), new Vector3(170, 450, 0 ), new Vector3(625, 360, 0 ), 
	};
	
	protected SpriteAnimeObject m_obj = new SpriteAnimeObject();

	/// <summary>
	/// Highlight shown over a tapped button; while it is non-null, frame_main ignores input and
	/// waits for it to end.
	/// </summary>
	protected SpriteAnimeObject m_touch_select_anim;

	protected ValteRioTouchButton[]	m_buttonObjects	= new ValteRioTouchButton[(int)ListTopTable.Max];
	
	private ValteRioWindowFrame		m_frame			= new ValteRioWindowFrame();

	/// <summary>
	/// Link helper with the same lifecycle calls as a web view: open launches an app-store search
	/// through Application.OpenURL, and isend always returns true, so the next main call closes and
	/// clears it.
	/// </summary>
	private class GARRIREXAppLinkWebview
	{
		public GARRIREXAppLinkWebview()
		{
		}

		public void open(float x, float y, float width, float height)
		{
			Application.OpenURL("market://search?q=pub:Dorsatix+Inc.");
		}

		public void close()
		{
		}

		public bool isend()
		{
			return true;
		}

		public void update()
		{
		}
	}

	/// <summary>
	/// Static helper for the Banafesu button: load reads an Android path from an XML setting file,
	/// and open uses it to pick between launching an app and opening a web page.
	/// </summary>
	public class DRASANEXLinkSetting
	{
		
		public static string url_path = null;
		
		/// <summary>
		/// When url_path is set and UnitySocialPlugin.isApplcation reports it as an app, the
		/// community app opens by scheme URL; in every other case, including a missing setting
		/// file, the community web page opens.
		/// </summary>
		public static void open()
		{
			if(url_path != null)
			{
				if(UnitySocialPlugin.isApplcation(url_path)){
					UnitySocialPlugin.openApplaction("communityapp://?LaunchMode=Community&cid=9293");
				}
				else{
				    Application.OpenURL("https://community.example/community/index?id=9293");
					
				}
			}
			else{
				Application.OpenURL("https://community.example/community/index?id=9293");
			}
		}
		
		static Dictionary<string,int> idTable;

		/// <summary>
		/// Reads drasanex_setting.xml from the resource archive and copies the text of each
		/// path_android element into url_path, so the last such element wins. A missing file only
		/// logs and returns, leaving url_path as it was; any read or parse exception is logged and
		/// swallowed.
		/// </summary>
		public static void load()
		{
			
			XmlTextReader xr = null;
			try
			{
				if(FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + "drasanex_setting.xml") == false)
				{
					ValteRioDebugLogSystem.debugLog("no file xml");
					return;
				}
				byte[] url_data = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "drasanex_setting.xml");
				
				MemoryStream m = new MemoryStream(url_data);
				
				XmlReaderSettings xs = new XmlReaderSettings();
				
				xr =  (XmlTextReader)XmlReader.Create(m,xs);
				
				while (xr.Read())
				{
					if (xr.NodeType == XmlNodeType.Element)
					{
						switch(xr.LocalName)
						{
						case "path_android":
							url_path = xr.ReadString();
							ValteRioDebugLogSystem.debugLog(url_path);
							break;
						}
					}


				}
			} 
			catch (Exception ex) 
			{
				ValteRioDebugLogSystem.debugLog(ex);
			}
			
			
		}
	}

	private MenuScene			m_manager;

	/// <summary>
	/// Index of the tapped button waiting to be handled by frame_main, or -1 when none is pending.
	/// </summary>
	public int m_nextIndex = -1;
	// init と restart で 0 に戻す
	int sequence = 0;
	
	/// <summary>
	/// Non-null only between a Recommend tap and the next main call, during which main and draw
	/// skip all other work.
	/// </summary>
	private GARRIREXAppLinkWebview webview = null;

	public string com_url;

	private GGFCondition.GGFConditionAgeDraw m_cond;

	private CautionObject m_caution;

	/// <summary>
	/// Returned by isDrawGuide; cleared while the trade caution is open and set again when it is
	/// dismissed.
	/// </summary>
	private bool m_guide_onoff = true;

	/// <summary>
	/// Badge flags for the present box, collection and trade buttons, set by the submenu response
	/// or forced on in dummy-connection mode.
	/// </summary>
	bool m_new_flag_01 = false;
	bool m_new_flag_02 = false;
	bool m_new_flag_03 = false;
	private SpriteAnimeObject m_new_01 = new SpriteAnimeObject();
	private SpriteAnimeObject m_new_02 = new SpriteAnimeObject();
	private SpriteAnimeObject m_new_03 = new SpriteAnimeObject();

	public EtceteraWindow(MenuScene scene)
	{
		m_manager	= scene;
	}
	
	/// <summary>
	/// restart runs first so the link setting is loaded and the manager's text is set before
	/// buttons are built.
	/// </summary>
	public override void init()
	{
		this.restart();
		
		
		// Animation sequence per button index; Invitation and the final Return slot both hold 0,
		// and Return's sprite is replaced after the loop anyway.
		short[] sel = new short[]{ 
			0, 1, 2, 3, 
			4, 5, 6, 7, 
			12, 11, 8, 9, 
			10, 16, 17, 20, 
			18, 13, 0
		};
		for(int i = 0; i < (int)ListTopTable.Max; ++i )		
		{
			SpriteAnimeObject buttonObject = new SpriteAnimeObject();		
			buttonObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/menu.bytes");
			// Locked buttons get a different sequence: Invitation and Serial show sequence 15 when
			// LocalSaveData.m_codeOpen is false, and Trade shows 19 below colony level 5. For
			// example Trade (index 8) shows sel[8] = 12 at level 5 or above.
			if(i == (int)ListTopTable.Invitation || i == (int)ListTopTable.Serial)
			{
				if(LocalSaveData.m_codeOpen)
				{
					if(i == (int)ListTopTable.Serial)
					{
						if(LocalSaveData.m_codeOpen)
						{
							buttonObject.ChangeSeq((short)sel[i]);
						}
						else
						{
							buttonObject.ChangeSeq(15);
						}
					}
					else
					{
						buttonObject.ChangeSeq((short)sel[i]);
					}
				}
				else
				{
					buttonObject.ChangeSeq(15);
				}
			}
			else if(i == (int)ListTopTable.Trade)
			{
				if(GlobalDatas.m_userdata.m_colonyLevel < 5)
				{
					buttonObject.ChangeSeq(19);
				}
				else
				{
					buttonObject.ChangeSeq((short)sel[i]);
				}
			}
			else
			{
				buttonObject.ChangeSeq((short)sel[i]);
			}
			
			this.m_buttonObjects[i] = new ValteRioTouchButton();
			this.m_buttonObjects[i].setSpriteAnime( buttonObject , 0, 0 );
			this.m_buttonObjects[i].Text	  = Texts[i];
			this.m_buttonObjects[i].Width     = 130 ;
			this.m_buttonObjects[i].Height    = 100 ;
			this.m_buttonObjects[i].Pos		  = m_poss[i];
			this.m_buttonObjects[i].m_type    = ValteRioTouchButton.Type.Solid;
			// Both touch indices equal the button index, so a grid button shows the same frame
			// whether pressed or not.
			this.m_buttonObjects[i].noTouchIndex  = (short)i;
			this.m_buttonObjects[i].onTouchIndex  = (short)i;
			m_buttonObjects[i].m_touchSe		  = 4;
		}

		// The Return button is rebuilt on a different sheet at 80x80, with frames 4 and 5 for
		// released and pressed states.
		SpriteAnimeObject buttonObject4 = new SpriteAnimeObject();		
		buttonObject4.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		buttonObject4.ChangeSeq(4);
		
		this.m_buttonObjects[(int)ListTopTable.Return].setSpriteAnime( buttonObject4 , 0, 0 );
		this.m_buttonObjects[(int)ListTopTable.Return].Width     = 80 ;
		this.m_buttonObjects[(int)ListTopTable.Return].Height    = 80 ;
		this.m_buttonObjects[(int)ListTopTable.Return].noTouchIndex  = 4;
		this.m_buttonObjects[(int)ListTopTable.Return].onTouchIndex  = 5;
		m_buttonObjects[(int)ListTopTable.Return].m_touchSe		= 3;
		
		this.m_frame.setWindowSize( 720, 480, 720, 590);
		this.m_frame.m_frameColor = new Color( 1,1,1,0 ); 
		this.m_frame.drawScrollBerHeight = false;
		this.m_frame.drawScrollBerWidth = false;
		// The frame routes input and drawing for the grid through frame_main and frame_draw, so
		// grid buttons are handled only while no overlay is active.
		this.m_frame.addObject( new ValteRioCallBackObject(frame_main, frame_draw) );

		// Each badge uses the same sprite and sits at its button's grid position; it is drawn only
		// while its flag is set.
		this.m_new_01 = new SpriteAnimeObject();	
		this.m_new_01.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/lv_num.bytes");
		this.m_new_01.ChangeSeq(14);
		this.m_new_01.m_pos = m_poss[(int)ListTopTable.Presentsbox];

		this.m_new_02 = new SpriteAnimeObject();	
		this.m_new_02.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/lv_num.bytes");
		this.m_new_02.ChangeSeq(14);
		this.m_new_02.m_pos = m_poss[(int)ListTopTable.Collection];

		this.m_new_03 = new SpriteAnimeObject();	
		this.m_new_03.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/lv_num.bytes");
		this.m_new_03.ChangeSeq(14);
		this.m_new_03.m_pos = m_poss[(int)ListTopTable.Trade];

		sequence = 0;
	}
	
	public override void restart()
	{
		DRASANEXLinkSetting.load();
		m_manager.test= "各種選單清單。";
		sequence = 0;
	}
	
	/// <summary>
	/// Handles at most one layer per call, in priority order: pending link helper, caution dialog,
	/// age-condition dialog, then the frame and Return button. The Return button and the back key
	/// pop this scene only when no overlay is active.
	/// </summary>
	public override void main(ValteRioInput input)
	{
		if( webview != null )
		{
			if( webview.isend() )
			{
				webview.close();
				webview = null;
			}else{
				webview.update();
			}

			return ;
		}

		if( m_caution != null ){
			m_caution.main( input ) ;
			return;
		}

		if( m_cond != null){
			m_cond.main(input);
			// The condition dialog is dropped once it reports end, so input returns to the grid on
			// the next call.
			if(m_cond.end == true){
				m_cond = null;
			}
			return;
		}

		this.m_frame.main(input);
		
		if(m_buttonObjects[(int)ListTopTable.Return].isTouchUp(input) || input.isBackKey())
		{
			m_manager.popScene(1);
		}
	}
	public override void fiexdMain()
	{
	}
	/// <summary>
	/// Draw order puts the background at the back, then the grid frame and Return button, with the
	/// condition and caution dialogs on top.
	/// </summary>
	public override void draw()
	{
		if( webview != null )
		{
			return ;
		}

		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH+"bg/bg_etc.png",//ファイルパス
			0,//ソー スジャンプX座標
			0,//ソースジャンプY座標
			720,//ソース幅
			480,//ソース高さ
			10,//深度
			Matrix44.createTranslate(0,0,0),//行列
			0.5f,
			0.5f,
			0.5f,
			1f,
			0,
			0,
			1,
			1,
			false,
			false);

		m_frame.draw();

		if(m_buttonObjects[(int)ListTopTable.Return] != null)
		{
			m_buttonObjects[(int)ListTopTable.Return].draw();
		}

		if(m_cond != null){
			m_cond.draw();
		}

		if(m_caution != null)
		{
			m_caution.draw();
		}
	}
	
	public override void exit()
	{
		
	}

	/// <summary>
	/// Runs from the frame each update. After a tap, later calls return early until the highlight
	/// animation ends, and only then does the switch open the chosen target, so the highlight
	/// always plays before navigation.
	/// </summary>
	private int  frame_main( ValteRioInput input ){
		if(m_touch_select_anim != null)
		{
			if(m_touch_select_anim.isEnd())
			{
				m_touch_select_anim = null;
			}
			return 0;
		}

		if(this.m_nextIndex != -1)
		{
			switch(m_nextIndex)
			{
			case (int)ListTopTable.Invitation:
			{
				this.m_manager.addSubScene(
					new MenuScene.MenuSubScene[]{new WebMenu(false, m_manager, NetworkConnectList.INVITE, (byte)0) });
				break;      
			}
			case (int)ListTopTable.User:
			{						
				this.m_manager.addSubScene(
					new MenuScene.MenuSubScene[]{new UserWindow(m_manager)});
				break;
			}
			case (int)ListTopTable.Presentsbox:
			{
				this.m_manager.addSubScene(
					new MenuScene.MenuSubScene[]{new PresentsList(m_manager)});
				break;
			}
			case (int)ListTopTable.Tutorial:
			{
				this.m_manager.addSubScene(
					new MenuScene.MenuSubScene[]{new WebMenu(false, m_manager, NetworkConnectList.HELP, (byte)0) });
				break;
			}		
			case (int)ListTopTable.Collection:
			{
				this.m_manager.addSubScene(
					new MenuScene.MenuSubScene[]{new WebMenu(false, m_manager, NetworkConnectList.PICTURE_BOOK, (byte)0) });
				break;
			}
			case (int)ListTopTable.Performance:
			{		
				this.m_manager.addSubScene(
					new MenuScene.MenuSubScene[]{new PerformanceWindow(m_manager)});
				break;     
			}
			case (int)ListTopTable.Base: 
			{		
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] { new HomebaseListScene() });
				break;	
			}			
			case (int)ListTopTable.Operator: 
			{
				this.m_manager.addSubScene(new MenuScene.MenuSubScene[]{new OperatorList2()});
				break;
			}
			// Trade and Serial recheck their unlock conditions here, so nothing opens if the state
			// changed while the highlight played.
			case (int)ListTopTable.Trade:
			{
				if(GlobalDatas.m_userdata.m_colonyLevel >= 5)
				{
					this.m_manager.addSubScene(
					new MenuScene.MenuSubScene[]{new TradeListTop(m_manager)});
				}
				break;
			}
			case (int)ListTopTable.Serial:
			{
				if(LocalSaveData.m_codeOpen)
				{
					this.m_manager.addSubScene(
					new MenuScene.MenuSubScene[]{new SerialCodeWindow(m_manager)});
				}
				break;
			}			
			case (int)ListTopTable.Option:
			{
				m_manager.addSubScene(new MenuScene.MenuSubScene[] { new OptionNewWin() });
				break;
			}
			case (int)ListTopTable.Recommend:
			{	
				webview = new GARRIREXAppLinkWebview();
				webview.open( 0, 0, 720, 480 );
				break;
			}
			case (int)ListTopTable.Banafesu:
			{		
			
				DRASANEXLinkSetting.open();			
				
				break;
			}	
			case (int)ListTopTable.Inheriting:	
			{
				m_manager.addSubScene(
					new MenuScene.MenuSubScene[]{new InheritingWinBridge()});
				break;
			}
			case (int)ListTopTable.Question:
			{
				Application.OpenURL( "http://faq.example/contact/faq_list/567" ) ;
			
				break;
			}
			// Opens the address stored as external info entry 1 unless its text equals the literal
			// compared here; any exception from the lookup is swallowed and nothing opens.
			case (int)ListTopTable.Rule:
			{
				try{
				if(DataLoadExternal.getInfo(1).Text != "虛擬")
				{
					Application.OpenURL( DataLoadExternal.getInfo(1).Text) ;	
				}
				}catch(Exception e){}
				
				break;
			}
			// Only creates the dialog; main then gives it input until it ends.
			case (int)ListTopTable.Capture:
			{
				m_cond = GGFCondition.GGFConditionAgeDraw.createObject();

				break;
			}
			case (int)ListTopTable.Debug:
			{
				break;
			}
			}
			// Cleared after the switch so each tap acts once, including Debug, which does nothing.
			m_nextIndex = -1;
		}
		
		if(input.isTouch(0))
		{
			// The loop stops before Return (handled in main) and skips Debug plus any button whose
			// unlock condition fails, so locked buttons cannot be tapped.
			for(int i = 0; i < (int)ListTopTable.Max - 1; ++i)
			{
				if(i == (int)ListTopTable.Debug)
				{
					continue;
				}
				if((i == (int)ListTopTable.Invitation || i == (int)ListTopTable.Serial) && !LocalSaveData.m_codeOpen)
				{
					continue;
				}
				if(i == (int)ListTopTable.Trade && GlobalDatas.m_userdata.m_colonyLevel < 5)
				{
					continue;
				}
				if( this.m_buttonObjects[i].isTouchUp(input) == true )
				{
					m_touch_select_anim = new SpriteAnimeObject();		
					m_touch_select_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/menu.bytes");
					m_touch_select_anim.ChangeSeq(14);
					m_touch_select_anim.m_pos.Set(this.m_buttonObjects[i].Pos.x + 4, this.m_buttonObjects[i].Pos.y + 4, 0);

					m_nextIndex = i;
					// With zero friends a Trade tap shows a caution instead, hides the guide and
					// clears the pending index, so only the highlight plays and no trade list
					// opens.
					if(i == ((int)ListTopTable.Trade) && GlobalDatas.m_userdata.m_friend_num == 0)
					{
						m_guide_onoff	= false;
						setCautionSingle("交換僅能與好友進行。\n請先尋找好友吧。");
						m_nextIndex = -1;
					}

					if(i == ((int)ListTopTable.Debug))
					{
						m_nextIndex = -1;
						m_touch_select_anim = null;
					}
					return 0;
				}
			}
		}
		return 0;
	}
	
	private void frame_draw( ValteRio.Math.Vector3 scroll )
	{
		// Draws every grid button except Debug and Return, then the highlight and any badge whose
		// flag is set, so these overlays sit on top of the buttons.
		for(int i = 0; i < (int)ListTopTable.Max - 1; ++i)
		{
			if(i == (int)ListTopTable.Debug)
			{
				continue;
			}
			this.m_buttonObjects[i].draw();
		}
		
		if(m_touch_select_anim != null)
		{
			m_touch_select_anim.Update();
			m_touch_select_anim.Draw();
		}
	
		if(m_new_flag_01)
		{
			m_new_01.Update();
			m_new_01.Draw();
		}
		if(m_new_flag_02)
		{
			m_new_02.Update();
			m_new_02.Draw();
		}
		if(m_new_flag_03)
		{
			m_new_03.Update();
			m_new_03.Draw();
		}
	}

	
	/// <summary>
	/// The dialog's callback clears m_caution and restores the guide, which returns input to the
	/// grid in main.
	/// </summary>
	public void setCautionSingle(string message)
	{
		m_caution = CautionObject.createCheckBoxObject(message, "ＯＫ", 
			( CautionObject.Callback )(() => { m_caution = null; m_guide_onoff	= true;}), "");
	}

	public override bool isDrawGuide()
	{
		return m_guide_onoff;
	}
	
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[1]{createSubmenuThread(NetworkSetting.IS_DUMMY_CONNECT_SUBMENU) };
	}
	
	/// <summary>
	/// Repeats the start request so the badge flags are refreshed whenever this scene is returned
	/// to.
	/// </summary>
	public override NetworkThreadObject[] returnConnect()
	{
		return startConnect();
	}

	/// <summary>
	/// In dummy-connection mode, all three badges are turned on and no thread is returned.
	/// Otherwise the request carries the user ID, and each response flag equal to 1 turns its badge
	/// on; any other value turns it off.
	/// </summary>
	private NetworkThreadObject createSubmenuThread(bool dummy = true)
	{
		if(NetworkSetting.IS_DUMMY_CONNECT_SUBMENU)
		{
			m_new_flag_01 = true;
			m_new_flag_02 = true;
			m_new_flag_03 = true;
			return null;
		}

		return new NetworkThreadObject(//送信やデータ処理を担当する
		                               delegate()
		                               {	
			submenu_start_Q request = new submenu_start_Q();//通信用の構造体
			request.user_id = LocalSaveData.getUserID();
			return request;
		},          
		                               m_manager.createSuccessCall(delegate(GssProtocolBase res)
		                                                           {
			if( res == null ) return;
			
			submenu_start_R response = (submenu_start_R)res;
			if(response.present_flag == 1)
			{
				m_new_flag_01 = true;
			}
			else
			{
				m_new_flag_01 = false;
			}
			if(response.picture_book_flag == 1)
			{
				m_new_flag_02 = true;
			}
			else
			{
				m_new_flag_02 = false;
			}
			if(response.trade_flag == 1)
			{
				m_new_flag_03 = true;
			}
			else
			{
				m_new_flag_03 = false;
			}
		}),// 通信成功
		                               m_manager.createErrorCall(delegate()
		                                                         {
		}), dummy);// 通信エラー
	}

	/// <summary>
	/// Requests friend info with a one-element ID array and, on a nonzero success field, copies the
	/// first entry's friend count and limit into the user data that the Trade check reads.
	/// </summary>
	private NetworkThreadObject createLoadFriendInfoThread(bool dummy = true)
	{
		return new NetworkThreadObject( delegate(){
			get_friend_info_Q request = new get_friend_info_Q();
			request.user_id = (int)GlobalDatas.m_userdata.m_userID;
			request.num = 1;
			request.friend_id_array = new int[]{LocalSaveData.getUserID()};
			
			return request;
		},
		                               m_manager.createSuccessCall( delegate(GssProtocolBase res){
			
			if( res == null ) return;
			
			get_friend_info_R response = (get_friend_info_R)res;
			if(response.success == 0)
			{
				return;
			}
			GlobalDatas.m_userdata.m_friend_num	= response.friend_array[0].friend_num;
			GlobalDatas.m_userdata.m_friend_max	= response.friend_array[0].friend_max;
		}), 
		                               m_manager.createErrorCall( delegate(){}),dummy);
	}
}
