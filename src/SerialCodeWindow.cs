/*
 * Runs a menu sub-screen where the player enters a 16-character serial code, sends it, and then
 * sees what it granted. main handles input in a fixed order: a running confirm animation, an open
 * request, a caution dialog and the on-screen keyboard each block everything after them, and only
 * then do the field, send and return buttons react. When the confirm animation ends,
 * serialCodeAccess builds the result locally if NetworkSetting.IS_DUMMY_CONNECT_SERIAL is set, and
 * otherwise starts a ticket request and a serial request. Both paths fill m_presentObj,
 * m_getItemAnimObj and m_infomationObj and set m_screenMode to 1, which draw, frame_draw and the
 * return button read to show the result. Return then puts everything back to input mode.
 */
using UnityEngine;

using ValteRio.Math;
using Vector3 = UnityEngine.Vector3;

public class SerialCodeWindow : MenuScene.MenuSubScene
{
    private MenuScene m_manager;
	
	/// <summary>
	/// Position of the return button, shared by its halo sprite and its touch area so the two stay
	/// aligned.
	/// </summary>
	public Vector3[] ButtonPos = {new Vector3(630,380,0),};

	private ValteRioTouchButton m_return = new ValteRioTouchButton();
    private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
	/// <summary>
	/// Tap area over the code field; tapping it opens the keyboard in main, and its text stays
	/// empty because draw writes the spaced code itself.
	/// </summary>
	private ValteRioTouchButton m_code_input1 = new ValteRioTouchButton();
	/// <summary>
	/// Invisible hit area for send: text and texture are both off, so m_transmissionAnimObj
	/// provides what the player sees.
	/// </summary>
	private ValteRioTouchButton m_transmission = new ValteRioTouchButton();
	
	/// <summary>
	/// Scrolling description box for the granted item; it is created only on the result screen and
	/// set to null again on reset.
	/// </summary>
	infomationTextObj m_infomationObj;
	/// <summary>
	/// 0 shows the input screen and 1 shows the result screen; draw, main and frame_draw all branch
	/// on it.
	/// </summary>
	byte m_screenMode = 0;
	// 0:入力に戻る 2:チケットの後 100:結果の表示
	int mode = 0;
	/// <summary>
	/// True while the network request is open; main returns at once while it is set, so no input is
	/// handled until a success or error callback clears it.
	/// </summary>
	bool m_connect = false;

    private SpriteAnimeObject[] m_animObj = {new SpriteAnimeObject(),new SpriteAnimeObject()};
	private GuideObject m_guideObj;
	private CautionObject m_caution;
    /// <summary>
    /// Send graphic: main keeps it on sequence 0 while the code has 16 characters and on sequence 1
    /// otherwise.
    /// </summary>
    private SpriteAnimeObject m_transmissionAnimObj;
    /// <summary>
    /// Result animation, created when the confirm animation ends and drawn only while m_screenMode
    /// is not 0.
    /// </summary>
    private SpriteAnimeObject m_successAnimObj;
    /// <summary>
    /// Confirm animation played over the send button; while it exists, main does nothing but wait
    /// for it to end.
    /// </summary>
    private SpriteAnimeObject m_touch_select_anim;
	/// <summary>
	/// Code actually sent or matched, copied from m_serialcode1 just before use so later edits to
	/// the field cannot change it.
	/// </summary>
	private string m_serialcode = "";
	/// <summary>
	/// Code being edited; the keyboard callback is the only place that writes it, and it is kept to
	/// at most 16 characters.
	/// </summary>
	private string m_serialcode1 = "";
	private string m_serialcode2 = "";
	private string m_serialcode3 = "";
	private string m_serialcode4 = "";
	/// <summary>
	/// Item animation for result types that do not show a card; when it is null, frame_draw draws a
	/// card image.
	/// </summary>
	private serialGetItemObject m_getItemAnimObj;
	private KeyInputManager_serial m_keyInputManager;
	private PresentsList.PresentData m_presentObj;
    
    public delegate void CallBack();
	
    public SerialCodeWindow(MenuScene scene)
    {
        m_manager = scene;
    }
    public SerialCodeWindow()
    {
        m_manager = null;
    }
    public override bool isConnect() { return false; }

	public override bool isDrawEN(){return false;}
	public override bool isDrawGuide(){return false;}

	/// <summary>
	/// Loads the title animations, sets out the field, send and return buttons, and registers
	/// frame_main and frame_draw as the frame's callbacks, so it must run before main or draw.
	/// </summary>
	public override void init()
	{
		mode = 0;
		
        m_animObj[0] = new SpriteAnimeObject();
        m_animObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_animObj[0].ChangeSeq((int)0);
        m_animObj[0].m_scale = new Vector3(1,1,1);
        m_animObj[0].m_pos = new Vector3(0,0,0);
        m_animObj[0].Update();
		
        m_animObj[1] = new SpriteAnimeObject();
        m_animObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_animObj[1].ChangeSeq((int)54);
        m_animObj[1].m_scale = new Vector3(1,1,1);
        m_animObj[1].m_pos = new Vector3(0,0,0);
        m_animObj[1].Update();
		
		m_transmissionAnimObj = new SpriteAnimeObject();
		m_transmissionAnimObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/serial.bytes");
		m_transmissionAnimObj.ChangeSeq(1);
		m_transmissionAnimObj.m_scale = new Vector3(1,1,1);
		m_transmissionAnimObj.m_pos = new Vector3(0,0,0);
		m_transmissionAnimObj.Update ();
		
		//1P入力欄
		m_code_input1.Text 			= "";
		m_code_input1.Height		= 68;
		m_code_input1.Width		    = 500;
		m_code_input1.isTextClamp2 = true;
		// Centres the field: 500/2 + 90 = 340 across, 68/2 + 150 = 184 down, which lines up with
		// the x of 340 that draw uses for the code text.
		m_code_input1.Pos = new Vector3(m_code_input1.Width/2 + 90,m_code_input1.Height/2 + 150, 0);
		m_code_input1.TextColor = new Color(0,0,0,1);
		m_code_input1.EnableText 	= true;
		m_code_input1.EnableTexture = false;
		m_code_input1.m_anchor		= TextAnchor.MiddleCenter;
		m_code_input1.m_touchSe     = 4;
		
		//送信
		m_transmission.Text 			= "";
		m_transmission.Height		= 65;
		m_transmission.Width		    = 160;
		m_transmission.Pos = new Vector3(m_transmission.Width/2 + 255,m_transmission.Height/2 + 248, 0);
		m_transmission.ImageColor = new Color(0.5f,0.5f,0.5f,0);
		m_transmission.EnableText 	= false;
		m_transmission.EnableTexture = false;
		m_transmission.m_touchSe     = 4;
		
		SpriteAnimeObject buttonanim = new SpriteAnimeObject();
		buttonanim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        buttonanim.ChangeSeq((int)4);
        buttonanim.m_scale = new Vector3(1,1,1);
        buttonanim.m_pos = ButtonPos[0];
        buttonanim.Update();
		
		m_return.Height = 80;
        m_return.Width = 80;
        // The return button takes its look from the halo sprite, and its sequence is switched
        // between 4/5 (input mode) and 30/31 (result mode) later on.
        m_return.setSpriteAnime(buttonanim, 0, 0);
        m_return.noTouchIndex = 4;
        m_return.onTouchIndex = 5;
        m_return.Pos = ButtonPos[0];
        m_return.m_touchSe = 3;
		
		// Full-screen frame; its HeightMax is raised to 800 for card results so the taller content
		// can scroll.
		m_frame.setWindowSize(720,480.0f,720,480.0f);
        m_frame.m_pos.set(0,180,0);
        m_frame.m_frameColor = new Color(1, 1, 1, 0);
        m_frame.addObject(new ValteRioCallBackObject(frame_main, frame_draw));
		
		m_guideObj = GuideObject.createObject("輸入１６位數禮物ＩＤ。", 620);
		m_guideObj.m_pos.set(0,55,0);
	}
	
	/// <summary>
	/// Draws back to front: background, the caution text, titles and guide, then either the input
	/// widgets or the result animation, then the frame, the info box, the return button, and the
	/// caution dialog last so it sits on top.
	/// </summary>
	public override void draw()
	{
		if(m_frame != null)
		{
			//背景の描画
			ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH +"bg/bg_etc.png",
				0,
				0,
				720.0f,
				480.0f,
				10.0f,
				Matrix44.createTranslate(0, 0, 0),
				0.5f,
				0.5f,
				0.5f,
				1.0f,
				0,
				0,
				1.0f,
				1.0f,
                false,
                false
			);
			
			
			if(m_screenMode == 0)
			{
				// Shown only on the input screen.
				string text = "※注意※\n10次輸入錯誤的話、6小時內將無法再次輸入喔。\n2(數字二)跟Z(英文)之類的､請注意不要輸入錯誤喔。\n另外、也要小心競價等不要產生不愉快喔。";
				
				// Drawn twice, first in black at (7,360) and then in white at (5,358), so the
				// black copy shows as a 2-pixel shadow.
				ValteRio2DManager.drawText(text,
											7.0f,
											360.0f,
											1.0f,
											new Color(0,0,0),
											10.9f,
											10.9f,
											TextAnchor.UpperLeft
											);
				
				ValteRio2DManager.drawText(text,
											5.0f,
											358.0f,
											1.0f,
											new Color(1,1,1),
											10.9f,
											10.9f,
											TextAnchor.UpperLeft
											);
			}
			
			//共通項目の表示
			if(m_animObj[0] != null)
			{
				m_animObj[0].Draw();
			}
			if(m_animObj[1] != null)
			{
				m_animObj[1].Draw();
			}
			m_guideObj.draw();
			
			if(m_screenMode == 0)
			{
				//必要コード入力欄
				if(m_transmissionAnimObj != null)
				{
					m_transmissionAnimObj.Draw();
				}
				//中央値To入力文字列
				string text = m_serialcode1;
				// Puts a space after every four characters as they are typed, e.g.
				// "ABCDEFGHIJKLMNOP" becomes "ABCD EFGH IJKL MNOP", and 10 characters "ABCDEFGHIJ"
				// become "ABCD EFGH IJ". Each Insert index counts the spaces already added, which
				// is why it is 9 and not 8.
				if(m_serialcode1.Length == 16)
				{
					text = text.Insert(4," ");
					text = text.Insert(9," ");
					text = text.Insert(14," ");
					
				}else if(m_serialcode1.Length > 12)
				{
					text = text.Insert(4," ");
					text = text.Insert(9," ");
					text = text.Insert(14," ");
				}else if(m_serialcode1.Length > 8)
				{
					text = text.Insert(4," ");
					text = text.Insert(9," ");
				}else if(m_serialcode1.Length > 4)
				{
					text = text.Insert(4," ");
				}
					
				ValteRio2DManager.drawText(
					text,
					340,
					166,
					0,
                    Color.black,
                    20,
					20,
					TextAnchor.UpperCenter
				);
				
				//確認アニメーション
				if(m_touch_select_anim != null)
				{
					// The confirm animation is advanced here in draw as well as drawn; main only
					// checks whether it has ended.
					m_touch_select_anim.Update();
					m_touch_select_anim.Draw();
				}
			}else
			{
				if(m_successAnimObj != null)
				{
					m_successAnimObj.Update();
					m_successAnimObj.Draw();
				}
			}
		
			m_frame.draw();
			if(m_infomationObj != null)
			{
				// The info box is given the outer frame's scroll so it moves with the frame's
				// content.
				m_infomationObj.draw(m_frame.m_scroll);
			}
			
			
			//戻るボタンの表示
			if(m_return != null)
			{
				m_return.draw();
			}
			if(m_caution != null)
			{
				m_caution.draw();
			}
		}	
	}
	/// <summary>
	/// Opens a single-line caution dialog, red when color is non-zero and black otherwise. Its
	/// close callback sets m_caution back to null, which lets main handle input again. A second
	/// call replaces any dialog already open.
	/// </summary>
	public void setCautionSingle(string text,byte color = 0)
	{
		ValteRioFontSystem.ValteRioStringData[] singleText = new ValteRioFontSystem.ValteRioStringData[1]{GameParameter.T(text, 1,color == 0?Color.black:Color.red)};
		m_caution = CautionObject.createCheckBoxObject(()=>{m_caution = null;}
		,singleText
		);
	}

    /// <summary>
    /// Only one handler runs per frame. Each blocking state returns early, so buttons never react
    /// while an animation, request, dialog or keyboard is active.
    /// </summary>
    public override void main(ValteRioInput input)
    {
		m_guideObj.main();

		if(m_touch_select_anim != null)
		{
			// When the confirm animation ends, the result animation is prepared and the code is
			// sent. It is created first so that it is ready once m_screenMode turns to 1.
			if(m_touch_select_anim.isEnd())
			{
				m_touch_select_anim = null;
				
				m_successAnimObj = new SpriteAnimeObject();
				m_successAnimObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/serial.bytes");
				m_successAnimObj.ChangeSeq((int)7);
				m_successAnimObj.m_scale = new Vector3(1,1,1);
				m_successAnimObj.m_pos = new Vector3(0,0,0);
				m_successAnimObj.Update();

				serialCodeAccess();
			}
			return;
		}
		
		if(m_connect)
		{return;}
		
		if(m_caution != null)
		{
			m_caution.main(input);
			return;
		}
		
		if(m_frame != null)
		{
			// While the keyboard is open it takes all input; it is dropped once it reports it has
			// ended.
			if(m_keyInputManager != null)
			{
				m_keyInputManager.main();
				if(m_keyInputManager.isEnd())
				{
					m_keyInputManager = null;
				}
				return;
			}
			
			if(m_screenMode == 0)
			{
				if(m_code_input1.isTouchUp(input))
				{
					// The callback cleans the typed text with convertSerialCode. If that changed
					// the length, characters were removed and a caution is shown. Anything past 16
					// characters is then cut off, e.g. 18 characters become the first 16.
					m_keyInputManager = new KeyInputManager_serial(m_serialcode1,TouchScreenKeyboardType.Default,(string str)=>{
						int strlength = str.Length;
						m_serialcode1 = KeyInputManager_serial.convertSerialCode(str);
						// If both cautions fire, the second call replaces the first dialog, so
						// only the 16-character message stays visible.
						if(strlength != m_serialcode1.Length)setCautionSingle("無法使用文字已經刪除。\n僅可使用半形英數文字。");
						if(m_serialcode1.Length > 16){
							m_serialcode1 = m_serialcode1.Remove(16);
							setCautionSingle("１６位數超過的部分已經刪除。");
				}
					});
					return;
				}else if(m_serialcode1.Length == 16)
				{
					if(m_transmission.isTouchUp(input))//送信
					{
						m_touch_select_anim = new SpriteAnimeObject();
						m_touch_select_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/serial.bytes");
						m_touch_select_anim.ChangeSeq((int)2);
						// Places the confirm animation at the send button's top-left corner, moved
						// up 2 pixels.
						m_touch_select_anim.m_pos.Set(
							m_transmission.Pos.x - m_transmission.Width/2,
							m_transmission.Pos.y - m_transmission.Height/2 - 2
							
							,0
						);
						return;
					}
				}
			}
			
			// The back key does the same as the return button: on the input screen it leaves this
			// scene, and on the result screen it resets to a blank input screen.
			if(m_return.isTouchUp(input) || input.isBackKey())
			{
				if(m_screenMode == 0)
				{
					m_manager.popScene(1);
				}else
				{
					//最初期化
					mode = 0;
					m_screenMode = 0;
					m_serialcode = "";
					m_serialcode1 = "";
					m_serialcode2 = "";
					m_serialcode3 = "";
					m_serialcode4 = "";
					m_guideObj.setString("輸入１６位數禮物ＩＤ。");
					// Setting HeightMax back to the visible height and the scroll back to 0
					// removes the scrolling that card results had turned on.
					m_frame.HeightMax = m_frame.Height;
					m_frame.m_scroll.set(0,0,0);
					
					m_presentObj = null;
					
					m_getItemAnimObj = null;
					m_successAnimObj = null;
					
					m_return.m_object.ChangeSeq((int)4);
					m_return.noTouchIndex = 4;
					m_return.onTouchIndex = 5;
					m_return.m_object.Update();
					
					m_infomationObj = null;
				}
				return;
			}
			
			// Keeps the send graphic's sequence in step with whether the code is complete,
			// switching only when it differs so the animation is not restarted every frame.
			if(m_serialcode1.Length == 16)
			{
				if(m_transmissionAnimObj.GetSeqIndex() == 1)
				{
					m_transmissionAnimObj.ChangeSeq(0);
					m_transmissionAnimObj.Update();
				}
			}else
			{
				if(m_transmissionAnimObj.GetSeqIndex() == 0)
				{
					m_transmissionAnimObj.ChangeSeq(1);
					m_transmissionAnimObj.Update();
				}
			}
			
			// Touches inside the info box scroll that box; all other touches go to the outer
			// frame.
			if(m_infomationObj != null && m_infomationObj.m_frame_info.isArea(input))
			{
				m_infomationObj.main(input);
			}else
			{
				m_frame.main(input);
			}
		}
    }
	
	/// <summary>
	/// Called once the confirm animation ends. With NetworkSetting.IS_DUMMY_CONNECT_SERIAL set, it
	/// matches the code against fixed 16-character strings and builds the result on the spot.
	/// Otherwise it starts the network requests and returns, leaving the callbacks to finish the
	/// job.
	/// </summary>
	void serialCodeAccess()
	{
		if(NetworkSetting.IS_DUMMY_CONNECT_SERIAL)
		{
			mode = 100;
			m_screenMode = 1;
			m_serialcode = m_serialcode1;
			
			string infomationText = "";
			// A code that matches none of the strings keeps a new PresentData with default fields,
			// no item animation and the default text.
			m_presentObj = new PresentsList.PresentData();
			if(m_serialcode == "0100000000000000")
			{
				m_presentObj.m_cord_id = 30000101;
				m_presentObj.m_type = 1;
				// Types 1 to 3 show a card image through frame_draw and get a taller, scrollable
				// frame. The other types use an item animation with no scrolling.
				m_frame.HeightMax = 800;
				infomationText = "週刊ファミ通２０１２年１２月１０號\nＧ世紀○○周年記念促銷\n" +
					"※ああああああああああああああああああああ\n" +
					"※ああああああああああああああああああああ\n" +
					"※ああああああああああああああああああああ\n" +
					"※ああああああああああああああああああああ";
			}else
			if(m_serialcode == "0200000000000000")
			{
				m_presentObj.m_cord_id = 40000101;
				m_presentObj.m_type = 3;
				m_frame.HeightMax = 800;
			}else
			if(m_serialcode == "0300000000000000")
			{
				m_presentObj.m_cord_id = 20000101;
				m_presentObj.m_type = 2;
				m_frame.HeightMax = 800;
			}else
			if(m_serialcode == "0400000000000000")
			{
				m_presentObj.m_cord_id = 10000001;
				m_presentObj.m_type = 4;
				m_presentObj.m_value = 1;
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
			}else
			if(m_serialcode == "0500000000000000")
			{
				m_presentObj.m_cord_id = 80000101;
				m_presentObj.m_type = 5;
				m_presentObj.m_value = 1;
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
				infomationText = "週刊ファミ通２０１２年１２月１０號\nＧ世紀○○周年記念促銷\n" +
					"※ああああああああああああああああああああ\n" +
					"※ああああああああああああああああああああ\n" +
					"※ああああああああああああああああああああ\n" +
					"※ああああああああああああああああああああ";
			}else
			if(m_serialcode == "0600000000000000")
			{
				m_presentObj.m_cord_id = 90000101;
				// The switch checks the id that was just set, so 90000101 always gives a value of
				// 1000.
				switch(m_presentObj.m_cord_id)
				{
					case 90000101:			m_presentObj.m_value = 1000;		break;
					case 90000102:			m_presentObj.m_value = 2000;		break;
					case 90000103:			m_presentObj.m_value = 3000;		break;
					case 90000104:			m_presentObj.m_value = 4000;		break;
					case 90000105:			m_presentObj.m_value = 5000;		break;
					case 90000106:			m_presentObj.m_value = 6000;		break;
					case 90000107:			m_presentObj.m_value = 8000;		break;
					case 90000109:			m_presentObj.m_value = 9000;		break;
					case 90000110:			m_presentObj.m_value = 10000;		break;
					case 90000111:			m_presentObj.m_value = 15000;		break;
					case 90000112:			m_presentObj.m_value = 20000;		break;
					case 90000113:			m_presentObj.m_value = 25000;		break;
					case 90000114:			m_presentObj.m_value = 30000;		break;
					case 90000115:			m_presentObj.m_value = 35000;		break;
					case 90000116:			m_presentObj.m_value = 40000;		break;
					case 90000117:			m_presentObj.m_value = 45000;		break;
					case 90000118:			m_presentObj.m_value = 50000;		break;
					case 90000119:			m_presentObj.m_value = 55000;		break;
					case 90000120:			m_presentObj.m_value = 60000;		break;
					case 90000121:			m_presentObj.m_value = 65000;		break;
					case 90000122:			m_presentObj.m_value = 70000;		break;
					case 90000123:			m_presentObj.m_value = 75000;		break;
					case 90000124:			m_presentObj.m_value = 80000;		break;
					case 90000125:			m_presentObj.m_value = 85000;		break;
					case 90000126:			m_presentObj.m_value = 90000;		break;
					case 90000127:			m_presentObj.m_value = 95000;		break;
					case 90000128:			m_presentObj.m_value = 100000;	break;
					default :				m_presentObj.m_value = 0;			break;
				}
				m_presentObj.m_type = 6;
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
			}else
			if(m_serialcode == "0700000000000000")
			{
				m_presentObj.m_cord_id = 0;
				m_presentObj.m_type = 7;
				m_presentObj.m_value = 0;
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
			}else
			if(m_serialcode == "0800000000000000")
			{
				m_presentObj.m_cord_id = 50010001;
				m_presentObj.m_type = 8;
				m_presentObj.m_value = 1;
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
			}else
			if(m_serialcode == "0900000000000000")
			{
				m_presentObj.m_cord_id = 60000001;
				m_presentObj.m_type = 9;
				m_presentObj.m_value = 1;
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
			}else
			if(m_serialcode == "1000000000000000")
			{
				m_presentObj.m_cord_id = 0;
				m_presentObj.m_type = 10;
				m_presentObj.m_value = 0;
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
			}else
			if(m_serialcode == "1100000000000000")
			{
				m_presentObj.m_cord_id = 60000003;
				m_presentObj.m_type = 11;
				m_presentObj.m_value = 1;
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
			}else
			if(m_serialcode == "1200000000000000")
			{
				m_presentObj.m_cord_id = 50030001;
				m_presentObj.m_type = 12;
				m_presentObj.m_value = 1;
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
			}else
			if(m_serialcode == "1300000000000000")
			{
				m_presentObj.m_cord_id = 50020001;
				m_presentObj.m_type = 13;
				m_presentObj.m_value = 1;
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
			}else
			if(m_serialcode == "1400000000000000")
			{
				m_presentObj.m_cord_id = 60000004;
				m_presentObj.m_type = 14;
				m_presentObj.m_value = 1;
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
			}else
			if(m_serialcode == "1500000000000000")
			{
				m_presentObj.m_cord_id = 50030001;
				m_presentObj.m_type = 15;
				m_presentObj.m_value = 1;
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
			}else
			if(m_serialcode == "1600000000000000")
			{
				m_presentObj.m_cord_id = 50030001;
				m_presentObj.m_type = 16;
				m_presentObj.m_value = 1;
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
			}
			
			
			if(m_getItemAnimObj == null)
			{
				// With no item animation, the info box sits at y 660, below the 440-high card.
				// With an animation it sits at y 350.
				m_infomationObj = infomationTextObj.create(new Vector3(110,660));
			}else
			{
				m_infomationObj = infomationTextObj.create(new Vector3(110,350));
			}
			if(infomationText == "" || infomationText.Length == 0)
			{
				m_infomationObj.m_text = "週刊ファミ通２０１２年１２月１０號\nＧ世紀○○周年記念促銷\n※ああああああああああああああああああああ";
			}else
			{
				m_infomationObj.m_text = infomationText;
			}
			
			if(m_infomationObj.m_text.Length > 0)
			{
				System.Collections.Generic.List<string> temp = new System.Collections.Generic.List<string>(m_infomationObj.m_text.Split(new char[] { ',', '\n' }));
				// The box's scroll height comes from the number of parts between commas and line
				// breaks. For example, 5 lines give 5*28 = 140, while 3 or fewer keep the minimum
				// of 85. The default text has 3 lines, so it gets 85.
				m_infomationObj.m_frame_info.HeightMax = temp.Count > 3 ? temp.Count*28 : 85;
				ValteRioDebugLogSystem.debugLog("temp.Count :" + temp.Count);
			}
			
			
			m_guideObj.setString("將送至禮物箱");
			// Switches the return button to sequences 30/31 for the result screen; the reset in
			// main switches it back to 4/5.
			m_return.m_object.ChangeSeq((int)30);
			m_return.noTouchIndex = 30;
			m_return.onTouchIndex = 31;
			m_return.m_object.Update();
			
			return;
		}
		
		// Set before the requests start so main stops taking input until one of the callbacks
		// clears it.
		m_connect = true;
		// The ticket request is listed before the serial request, and the serial request reads the
		// ticket ID from LocalSaveData when it builds its message.
		m_manager.connectStart(new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(
				m_manager,
				NetworkSetting.IS_DUMMY_CONNECT_SERIAL,
				()=>{
					m_connect = false;
					// The ticket callback only clears m_connect and sets mode; it does not change
					// the screen.
					mode = 2;
				},false,
				
				""
			),
			createSerialCodeThread(NetworkSetting.IS_DUMMY_CONNECT_SERIAL)
		});
	}
	
	/// <summary>
	/// Builds the serial-code request. The code is fixed into m_serialcode now, the ticket and user
	/// IDs are read when the request is built, and the callbacks fill in the result screen.
	/// </summary>
	NetworkThreadObject createSerialCodeThread(bool dummy = true)
    {
		m_serialcode = m_serialcode1;
	
        return new NetworkThreadObject(
        //リクエスト
        () =>
        {
            PrilaLio.GameConnectProt.serial_code_Q request = new PrilaLio.GameConnectProt.serial_code_Q();
			
			request.ticket_id = LocalSaveData.getTicketID();
            request.user_id = (int)GlobalDatas.m_userdata.m_userID;
            request.code = m_serialcode;
            
            return request;
        },
        //成功時の処理
        m_manager.createSuccessCall((r) =>
        {
			// A null response leaves m_connect set.
			if (r == null)
            {
                return;
            }
			
            PrilaLio.GameConnectProt.serial_code_R response = (PrilaLio.GameConnectProt.serial_code_R)r;
			
			// The ticket ID is removed on both success and error, so every attempt needs a new
			// ticket.
			LocalSaveData.deleteTicketID();
			
			// Only the first returned item is used. If there are no items, a type 1 present with
			// card 30000101 is built so the result screen still has something to show.
			if(response.num >= 1 && response.get_items[0] != null)
			{
				//返却データが存在する場合
				m_presentObj = PresentsList.PresentData.createObject(response.get_items[0]);
			}else
			{
				//万が一返却データが存在しない場合はダミーデータを挿入
				PrilaLio.GameConnectProt.present_data data = new PrilaLio.GameConnectProt.present_data();
				data.card_id = 30000101;
				data.type = 1;
				m_presentObj = PresentsList.PresentData.createObject(data);
			}
			
			//その種類に合わせてアニメオブジェクトを取得
			if(m_presentObj.m_type == 1 || m_presentObj.m_type == 3 || m_presentObj.m_type == 2)
			{
				m_frame.HeightMax = 800;
			}else
			{
				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(
					85,
					0
				);
				m_frame.HeightMax = m_frame.Height;
			}
			
			//説明文の生成
			if(m_getItemAnimObj == null)
			{
				m_infomationObj = infomationTextObj.create(new Vector3(110,660));
			}else
			{
				m_infomationObj = infomationTextObj.create(new Vector3(110,350));
			}
			
			if(response.text != null && response.text.Length > 0)
			{
				m_infomationObj.m_text = response.text;
			}else
			{
				// If the server sends no text, this fixed string is shown so the box is never
				// empty.
				m_infomationObj.m_text = "虛擬";
			}
			
			if(m_infomationObj.m_text.Length > 0)
			{
				System.Collections.Generic.List<string> temp = new System.Collections.Generic.List<string>(m_infomationObj.m_text.Split(new char[] { ',', '\n' }));
				m_infomationObj.m_frame_info.HeightMax = temp.Count > 3 ? temp.Count*28 : 85;
				ValteRioDebugLogSystem.debugLog("temp.Count :" + temp.Count);
			}
			
			
			m_guideObj.setString("將送至禮物箱");
			m_return.m_object.ChangeSeq((int)30);
			m_return.noTouchIndex = 30;
			m_return.onTouchIndex = 31;
			m_return.m_object.Update();
			
			// The screen mode changes only after all result objects are built, so draw never
			// reaches a result screen with missing objects.
			mode = 100;
			m_screenMode = 1;
			m_connect = false;
		}),
		//失敗時の処理
		m_manager.createErrorCall(() => 
		{
			// On error the screen stays on input and m_connect is cleared, so the player can send
			// again; the keyboard still holds the same code.
			LocalSaveData.deleteTicketID();
			m_connect = false;
			mode = 0;
		}
		),
		dummy)
		{
		
		};
		
    }
    public override void onGui() { }
	
	/// <summary>
	/// Frame callback; every mode leads to returning 0.
	/// </summary>
	int frame_main(ValteRioInput input)
	{
		switch(mode){
			case 0://元の処理に戻る
				break;
			case 100://確定前の説明表示
				break;
		}
		return 0;
	}
	/// <summary>
	/// Frame content callback: it draws nothing on the input screen, and on the result screen it
	/// draws either a card image or the item animation.
	/// </summary>
	void frame_draw(ValteRio.Math.Vector3 scroll)
	{
		if(m_screenMode == 0)
		{
		}else
		{
			if(m_getItemAnimObj == null)
			{
				// The card image is chosen by id range. Above 40000000 uses the character path,
				// above 30000000 the unit path, and anything else the ship path. For example,
				// 40000101 gives character, 30000101 gives unit and 20000101 gives ship.
				if(m_presentObj.m_cord_id > 40000000)
				{
					ValteRio2DManager.drawSprite(GameParameter.createCharaCardPath(m_presentObj.m_cord_id),
						0,
						0,
						300.0f,
						440.0f,
						0,
						Matrix44.createTranslate(210, 0, 0),
						0.5f,
						0.5f,
						0.5f,
						1.0f,
						0,
						0,
						1.0f,
						1.0f,
                        false,
                        false
					);	
				}else
				if(m_presentObj.m_cord_id > 30000000)
				{
					ValteRio2DManager.drawSprite(GameParameter.createUnitCardPath(m_presentObj.m_cord_id),
						0,
						0,
						300.0f,
						440.0f,
						0,
						Matrix44.createTranslate(210, 0, 0),
						0.5f,
						0.5f,
						0.5f,
						1.0f,
						0,
						0,
						1.0f,
						1.0f,
                        false,
                        false
					);	
				
				}else
				{
					ValteRio2DManager.drawSprite(GameParameter.createShipCardPath(m_presentObj.m_cord_id),
						0,
						0,
						300.0f,
						440.0f,
						0,
						Matrix44.createTranslate(210, 0, 0),
						0.5f,
						0.5f,
						0.5f,
						1.0f,
						0,
						0,
						1.0f,
						1.0f,
                        false,
                        false
					);	
				}
			}else
			{
				if(m_getItemAnimObj != null)
				{
					// The item animation is advanced inside the draw callback, so it only moves
					// while the frame is being drawn.
					m_getItemAnimObj.update();
					m_getItemAnimObj.draw();
				}
			}
		}
	}

	/// <summary>
	/// Description box for the result screen: a background animation and a small frame with its own
	/// vertical scroll bar that holds the text.
	/// </summary>
	public class infomationTextObj
	{
		public string m_text = "";
		public SpriteAnimeObject m_informationAnimObj;
		public ValteRioWindowFrame m_frame_info = new ValteRioWindowFrame();
		public Vector3 m_pos = new Vector3(0,0,0);
		
		public infomationTextObj()
		{
		}

		/// <summary>
		/// Builds the 500×110 frame and the sequence 6 background at the same position. The text
		/// frame's content callbacks are this object's own methods.
		/// </summary>
		public static infomationTextObj create(Vector3 pos)
		{
			infomationTextObj obj = new infomationTextObj();
			
			obj.m_pos = pos;
			
			//説明文ウィンドウフレーム
			obj.m_frame_info.setWindowSize(500.0f,110,500.0f,110);
			obj.m_frame_info.m_pos.set(obj.m_pos.x,obj.m_pos.y,obj.m_pos.z);
			obj.m_frame_info.m_frameColor = new Color(1, 1, 1, 0);
			obj.m_frame_info.drawScrollBerHeight = true;
			obj.m_frame_info.drawScrollBerWidth = false;
			obj.m_frame_info.addObject(new ValteRioCallBackObject(obj.frame_info_main, obj.frame_info_draw));
			
			//テキストエリアアニメの取得
			obj.m_informationAnimObj = new SpriteAnimeObject();
			obj.m_informationAnimObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/serial.bytes");
			obj.m_informationAnimObj.ChangeSeq((int)6);
			obj.m_informationAnimObj.m_scale = new Vector3(1,1,1);
			obj.m_informationAnimObj.m_pos = new Vector3(obj.m_pos.x,obj.m_pos.y,obj.m_pos.z);
			obj.m_informationAnimObj.Update();
			
			return obj;
		}
		
		public void main(ValteRioInput input)
		{
			m_frame_info.main(input);
		}
		
		/// <summary>
		/// Takes away the outer frame's vertical scroll so the box moves with the page. The text
		/// frame sits 5 pixels below its background.
		/// </summary>
		public void draw(ValteRio.Math.Vector3 scroll)
		{
			m_informationAnimObj.m_pos.Set(m_pos.x,m_pos.y - scroll.y,m_pos.z);
			m_informationAnimObj.Update();
			m_informationAnimObj.Draw();
			
			m_frame_info.m_pos.set(m_pos.x,m_pos.y - scroll.y + 5,m_pos.z);
			m_frame_info.draw();
		}
		
		public int frame_info_main(ValteRioInput input)
		{
			return 0;
		}
		
		public void frame_info_draw(ValteRio.Math.Vector3 scroll)
		{
			// Works out a width scale so the text fits within 445 pixels at a base size of 12; the
			// height stays at 12.
			float scale = ValteRio2DManager.getStringSafeSize_Width(m_text, 12.0f, 445.0f);
			
			ValteRio2DManager.drawText(m_text,
									30,
									10,
									0,
                                    Color.black,
                                    scale,
									12f,
									TextAnchor.UpperLeft
									);
		}
	}
}
