/*
 * Runs a menu sub-scene where the player picks one of five item categories to trade, as a
 * frame-driven state machine held in step. main forwards input to mainFunc, after a one-frame swap
 * from the delegate set in initFunc, while draw calls drawFunc and lays any open list over it.
 * Tapping a category plays a tap animation and then opens a category list. That list's callback
 * stores the chosen id and goes to step 100 for a TradeConfirmation sub-scene or, when m_branch is
 * set, to step 300, which hands the id to m_callFlag and pops. The counters on screen come from
 * the static TradeCommonData fields.
 */
using UnityEngine;
using System;
using ValteRio;

class TradeSelect : MenuScene.MenuSubScene
{
//protected variable	
	private MenuScene m_manager;
	private CallMain m_main;
	private CallMain m_draw;
	protected ValteRioInput m_input;
	/// <summary>
	/// When true, backing out skips the ListUpDateCall2 notice, and a chosen item goes to step 300
	/// (returned through m_callFlag) instead of step 100 (TradeConfirmation).
	/// </summary>
	private bool		m_branch;
	private FriendInfo	m_friendInfo;

	/// <summary>
	/// Tap animation for a touched category button; while it is non-null, mainFunc does nothing but
	/// wait for it to end, and drawFunc advances it.
	/// </summary>
	private SpriteAnimeObject m_touch_button_anim = null;
	/// <summary>
	/// 0 when no category is pending, otherwise the touched button index plus one; the matching
	/// list opens once the tap animation has finished.
	/// </summary>
	private int m_touch_button_save = 0;

	/// <summary>
	/// Item id returned by a category list; it stays "0" until a list reports an id other than
	/// "-1".
	/// </summary>
	private string m_save_item_id = "0";

	private GuideObject m_guideObj = null;
	/// <summary>
	/// While non-null, main hands all input to this list and skips the step machine.
	/// </summary>
	private ForceListObject m_forceList = null;

//flags
	public Callback				m_callFlag;
	public Callback2			m_callFlag2;
	//otherobject
	private ValteRioTouchButton 	m_returnbutton = new ValteRioTouchButton();
	public Vector3[] 			ButtonPos = new Vector3[]{new Vector3(  630, 380, 0),};
	/// <summary>
	/// Five category buttons, rebuilt in initFunc; index i maps to m_touch_button_save value i + 1.
	/// </summary>
	private ValteRioTouchButton[]	m_listbuttonObj = new ValteRioTouchButton[]{new ValteRioTouchButton(), new ValteRioTouchButton(), new ValteRioTouchButton(), new ValteRioTouchButton(), new ValteRioTouchButton()};

	SpriteAnimeObject m_base = new SpriteAnimeObject();

	SpriteAnimeObject m_page_00 = new SpriteAnimeObject();
	SpriteAnimeObject m_page_01 = new SpriteAnimeObject();

//constructor
	public TradeSelect(MenuScene scene, bool branch = false, FriendInfo friendinfo = null)
	{
		this.m_manager	= scene;
		this.m_branch	= branch;
		this.m_friendInfo	= friendinfo;
	}
//initialize
	public override void init()
	{
		initFunc();
	}
//code helper
	void initFunc()
	{
		m_manager.test	=	"交換品選擇";
		step			=	0;

		m_page_00 = new SpriteAnimeObject();
		m_page_00.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/page_title.bytes");
		m_page_00.ChangeSeq(0);
		m_page_00.m_pos		=	new Vector3(0, 0, 0);
		
		m_page_01 = new SpriteAnimeObject();
		m_page_01.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/page_title.bytes");
		m_page_01.ChangeSeq(10+16);
		m_page_01.m_pos		=	new Vector3(0, 0, 0);

		m_base	=	new SpriteAnimeObject();
		m_base.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/trade.bytes");
		m_base.ChangeSeq(14);
		m_base.m_pos		=	new Vector3(0, 0, 0);

		SpriteAnimeObject returnSprite = new SpriteAnimeObject();
		returnSprite.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/halo2.bytes");
		returnSprite.ChangeSeq(4);
		m_returnbutton.setSpriteAnime(returnSprite, 0, 0, false, false);
		m_returnbutton.Height		=	80;
		m_returnbutton.Width		=	80;
		m_returnbutton.noTouchIndex = 4;
		m_returnbutton.onTouchIndex = 5;
		m_returnbutton.Pos			=	ButtonPos[0];
		m_returnbutton.m_touchSe	=	3;


		// Buttons are 80 high but placed 72 apart, centred at y = 135, 207, 279, 351 and 423, so
		// neighbours overlap by 8 pixels; if both report a touch-up there, the else-if chain in
		// mainFunc picks the lower index.
		for(int i = 0; i < 5; i++)
		{
			m_listbuttonObj[i] = new ValteRioTouchButton();

			m_listbuttonObj[i].Width		=	505;
			m_listbuttonObj[i].Height		=	80;
			m_listbuttonObj[i].Pos			=	new Vector3(m_listbuttonObj[i].Width/2 + 55, m_listbuttonObj[i].Height/2 + 95 + 72 * i, 0);
			m_listbuttonObj[i].m_touchSe	=	4;

			// With text and texture off, these buttons draw nothing of their own and serve as
			// touch areas.
			m_listbuttonObj[i].EnableText		= false;
			m_listbuttonObj[i].EnableTexture	= false;
		}
		m_guideObj = GuideObject.createObject("請選擇要交換的物品種類。", 620);
		m_guideObj.m_pos.set(0, 55, 0);
		// The first main call only swaps in mainFunc, so the step machine starts one frame after
		// init; the guide still updates on that frame.
		m_main	=	delegate()
		{
			m_main	=	mainFunc;
		};
		m_draw	=	drawFunc;
	}
//base functions
	public override void main(ValteRioInput input)
	{
		this.m_input	= input;	//for function call
		// An open list takes all input; it is dropped once it reports its end, and nothing else
		// runs that frame.
		if(m_forceList != null){
			m_forceList.main(input);
			if(m_forceList != null && m_forceList.isEnd())
			{
				m_forceList	=	null;
			}
			return;
		}
		if(m_main != null)
		{
			if(m_guideObj != null)
			{
				m_guideObj.main();
			}
			m_main();
		}
	}
	void mainFunc()
	{
		// The animation is moved on by Update in drawFunc, not here; this only polls isEnd.
		if(m_touch_button_anim != null)
		{
			if(m_touch_button_anim.isEnd())
			{
				m_touch_button_anim	=	null;
			}
			return;
		}

		switch(step)
		{
		// Steps 0 and 1 each use up one frame before input is read at step 2.
		case 0:
			step	=	1;
			break;
		//--------------------------------------------------------------
		//通常更新
		//--------------------------------------------------------------
		//タッチ
		case 1:
			step = 2;
			break;
		case 2:
			// Back key and touches are ignored while a category is pending (m_touch_button_save
			// non-zero).
			if(m_input.isBackKey() && m_touch_button_save == 0)
			{
				if(!m_branch)
				{
					ListUpDateCall2(2);
				}
				step	=	3;
				return;
			}
			if(m_input.isTouch(0) && m_touch_button_save == 0)
			{
				// After the return button, control goes on to the pending checks below, which do
				// nothing because m_touch_button_save is still 0.
				if(m_returnbutton.isTouchUp(m_input))
				{
					//戻るボタン
					if(!m_branch)
					{
						ListUpDateCall2(2);
					}
					step	=	3;
				}
				else if(m_listbuttonObj[0].isTouchUp(m_input))
				{
					// The break leaves the switch, so the list opens on a later frame, after
					// mainFunc has waited out the tap animation placed at the button's top-left
					// corner.
					m_touch_button_save	=	1;
					m_touch_button_anim	=	new SpriteAnimeObject();
					m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/trade.bytes");
					m_touch_button_anim.ChangeSeq(23);
					m_touch_button_anim.m_pos.Set(m_listbuttonObj[0].Pos.x - (m_listbuttonObj[0].Width/2), m_listbuttonObj[0].Pos.y - (m_listbuttonObj[0].Height/2), 0);
					break;
				}

				else if(m_listbuttonObj[1].isTouchUp(m_input))
				{
					m_touch_button_save	=	2;
					m_touch_button_anim	=	new SpriteAnimeObject();
					m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/trade.bytes");
					m_touch_button_anim.ChangeSeq(23);
					m_touch_button_anim.m_pos.Set(m_listbuttonObj[1].Pos.x - (m_listbuttonObj[1].Width/2), m_listbuttonObj[1].Pos.y - (m_listbuttonObj[1].Height/2), 0);
					break;
				}
				else if(m_listbuttonObj[2].isTouchUp(m_input))
				{
					m_touch_button_save	=	3;
					m_touch_button_anim	=	new SpriteAnimeObject();
					m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/trade.bytes");
					m_touch_button_anim.ChangeSeq(23);
					m_touch_button_anim.m_pos.Set(m_listbuttonObj[2].Pos.x - (m_listbuttonObj[2].Width/2), m_listbuttonObj[2].Pos.y - (m_listbuttonObj[2].Height/2), 0);
					break;
				}
				else if(m_listbuttonObj[3].isTouchUp(m_input))
				{
					m_touch_button_save	=	4;
					m_touch_button_anim	=	new SpriteAnimeObject();
					m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/trade.bytes");
					m_touch_button_anim.ChangeSeq(23);
					m_touch_button_anim.m_pos.Set(m_listbuttonObj[3].Pos.x - (m_listbuttonObj[3].Width/2), m_listbuttonObj[3].Pos.y - (m_listbuttonObj[3].Height/2), 0);
					break;
				}
				else if(m_listbuttonObj[4].isTouchUp(m_input))
				{
					m_touch_button_save	=	5;
					m_touch_button_anim	=	new SpriteAnimeObject();
					m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/trade.bytes");
					m_touch_button_anim.ChangeSeq(23);
					m_touch_button_anim.m_pos.Set(m_listbuttonObj[4].Pos.x - (m_listbuttonObj[4].Width/2), m_listbuttonObj[4].Pos.y - (m_listbuttonObj[4].Height/2), 0);
					break;
				}
			}
			// Reached with a pending value once the tap animation has ended; each case clears the
			// value first so its list is opened once.
			if(m_touch_button_save == 1)
			{
				m_touch_button_save = 0;
				ForceListObject_overlap list = new ForceListObject_overlap(MenuScene.m_instance, 1,0,0,0,0,5,-1,-1, 0, null,true); 
				// An id of "-1" leaves step at 2 so the player can pick again; any other id is
				// stored and moves to step 300 in branch mode or 100 otherwise. m_forceList is
				// cleared in both cases.
				list.obj.setCallBack(delegate(string id)
					{
						ValteRioDebugLogSystem.debugLog("debug");
						if(id	!=	"-1")
						{
							m_save_item_id	=	id;
							
							step	=	m_branch ? 300 : 100;
						}
						m_forceList	=	null;
					});
				MenuScene.m_instance.addGGeneObject(list);
			}
			else if(m_touch_button_save == 2)
			{
				m_touch_button_save = 0;
				ForceListObject_overlap list = new ForceListObject_overlap(MenuScene.m_instance, 0,1,0,0,0,5,-1,-1, 0, null,true); 
				list.obj.setCallBack(delegate(string id)
					{
						ValteRioDebugLogSystem.debugLog("debug");
						if(id	!=	"-1")
						{
							m_save_item_id	=	id;
							
							step	=	m_branch ? 300 : 100;
						}
						m_forceList	=	null;
					});
				MenuScene.m_instance.addGGeneObject(list);
			}
			else if(m_touch_button_save == 3)
			{
				m_touch_button_save = 0;
				ForceListObject_overlap list = new ForceListObject_overlap(MenuScene.m_instance, 0,0,1,0,0,5,-1,-1, 0, null,true); 
				list.obj.setCallBack(delegate(string id)
					{
						ValteRioDebugLogSystem.debugLog("debug");
						if(id	!=	"-1")
						{
							m_save_item_id	=	id;
							
							step	=	m_branch ? 300 : 100;
						}
						m_forceList	=	null;
					});
				MenuScene.m_instance.addGGeneObject(list);
			}
			else if(m_touch_button_save == 4)
			{
				m_touch_button_save = 0;
				ForceListObject_overlap list = new ForceListObject_overlap(MenuScene.m_instance, 0,0,0,1,0,5,-1,-1, 0, null,true); 
				list.obj.setCallBack(delegate(string id)
					{
						ValteRioDebugLogSystem.debugLog("debug");
						if(id	!=	"-1")
						{
							m_save_item_id	=	id;
							
							step	=	m_branch ? 300 : 100;
						}
						m_forceList	=	null;
					});
				MenuScene.m_instance.addGGeneObject(list);}
			else if(m_touch_button_save == 5)
			{
				m_touch_button_save = 0;
				ForceListObject_overlap list = new ForceListObject_overlap(MenuScene.m_instance, 0,0,0,0,1,3,-1,-1, 0, null,true); 
				list.obj.setCallBack(delegate(string id)
					{
						ValteRioDebugLogSystem.debugLog("debug");
						if(id	!=	"-1")
						{
							m_save_item_id	=	id;
							
							step	=	m_branch ? 300 : 100;
						}
						m_forceList	=	null;
					});
				MenuScene.m_instance.addGGeneObject(list);
			}
			break;
		// Steps 3 and 4 leave one frame before popScene(1); step is set back to 2 alongside the
		// pop.
		case 3:
			step = 4;
			break;
		case 4:
			step = 2;
			m_manager.popScene(1);
			break;


		case 100:
			// The confirmation's callback runs later: true reports update type 1 through
			// ListUpDateCall2 and goes to step 200, false returns to step 2 for another pick.
			TradeConfirmation sub_win	=	new TradeConfirmation(m_manager, 0, 0, m_save_item_id, m_friendInfo, m_branch);
			sub_win.setCallBack(delegate(bool update)
				{
					if(update)
					{
						ListUpDateCall2(1);
						step = 200;
					}
					else
					{
						step = 2;
					}
				});
			m_manager.addSubScene(new MenuScene.MenuSubScene[]{sub_win});
			// Step 101 becomes 2 on the next frame; the confirmation callback can then override it
			// with 200.
			step	=	101;
			break;
		case 101:
			step	=	2;
			break;
		case 200:
			step	=	201;
			break;
		// step stays 201, so popScene(2) is issued on every later call to mainFunc.
		case 201:
			m_manager.popScene(2);
			break;

		// Branch mode: passes m_save_item_id to m_callFlag, then pops this scene on the next
		// frame.
		case 300:
			ListUpDateCall();
			step	=	301;
			break;
		case 301:
			m_manager.popScene(1);
			break;
		}
	
	}
	public override void draw()
	{
		if(m_draw != null)
		{
			m_draw();
		}
		// The list goes above the page: pending text is flushed, depth is cleared over the full
		// 720x480 screen and a full-screen sprite is drawn before the list.
		if(m_forceList	!=	null)
		{
			ValteRio2DManager.textBufferDraw();

			ValteRio2DManager.clearDepth(0, 0, 720, 480, 100);

			ValteRio2DManager.drawSprite("", 0, 0, 720, 480, 0, 0, 0, 0, 0.75f, 0, 0, 1, 1, false);
			m_forceList.draw();
		}
	}
	void drawFunc()
	{
		//背景
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH+"bg/bg_trade.png", 0, 0, 720, 480, 10, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1, false, false);
		
		// From step 100 on only the background is drawn, hiding titles, counters, buttons and
		// guide during the confirmation or branch hand-off.
		if(step >= 100)	return;
		
		m_page_00.Draw();
		m_page_01.Draw();
		
		m_base.Draw();
		
		
		// Each counter is drawn twice, first in black one pixel right and down as a shadow, then
		// in white at the base position.
		ValteRio2DManager.drawText(410 + 1, 10 + 2+1, 0, TextAnchor.UpperLeft,
		 					   ValteRioFontSystem.ValteRioStringData.createObject("申請數 ", 1.0f , Color.black),
		                       ValteRioFontSystem.ValteRioStringData.createObject(TradeCommonData.m_tradeSendNum + "／" + TradeCommonData.m_tradeSendNumMax, 1.0f, Color.black));

		// The count turns red once m_tradeSendNum reaches m_tradeSendNumMax or passes it; for
		// example 3／3 is red and 2／3 is white.
		ValteRio2DManager.drawText(410, 10 + 2, 0, TextAnchor.UpperLeft,
		                       ValteRioFontSystem.ValteRioStringData.createObject("申請數 ", 1.0f , Color.white),
		                       ValteRioFontSystem.ValteRioStringData.createObject(TradeCommonData.m_tradeSendNum + "／" + TradeCommonData.m_tradeSendNumMax, 1.0f,
		                                                                  TradeCommonData.m_tradeSendNum >= TradeCommonData.m_tradeSendNumMax ? Color.red : Color.white));
		
		ValteRio2DManager.drawText(580 + 1, 10 + 2+1, 0, TextAnchor.UpperLeft,
		                       ValteRioFontSystem.ValteRioStringData.createObject("成立數 ", 1.0f , Color.black),
		                       ValteRioFontSystem.ValteRioStringData.createObject(TradeCommonData.m_tradeNum + "／" + TradeCommonData.m_tradeNumMax, 1.0f , Color.black));
		
		// Same rule for the second counter, m_tradeNum against m_tradeNumMax.
		ValteRio2DManager.drawText(580, 10 + 2, 0, TextAnchor.UpperLeft,
		                       ValteRioFontSystem.ValteRioStringData.createObject("成立數 ", 1.0f , Color.white),
		                       ValteRioFontSystem.ValteRioStringData.createObject(TradeCommonData.m_tradeNum + "／" + TradeCommonData.m_tradeNumMax, 1.0f, 
		                                                                  TradeCommonData.m_tradeNum >= TradeCommonData.m_tradeNumMax ? Color.red : Color.white));
		
		
//button
        for( int i=0; i<5; i++ ){
            m_listbuttonObj[i].draw();
        }
        
		m_returnbutton.draw();

		if(m_touch_button_anim != null)
		{
			// This Update is what moves the tap animation on; mainFunc waits on its isEnd.
			m_touch_button_anim.Update();
			m_touch_button_anim.Draw();
		}

		if(m_guideObj != null)
		{
			m_guideObj.draw();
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
	public override bool isDrawGuide(){
		return false;
	}
	/// <summary>
	/// Returns 0 without reading its input.
	/// </summary>
	public int listMain(ValteRioInput m_input)
	{
		return 0;
	}
	public void listDraw(ValteRio.Math.Vector3 scroll)
	{
		
	}

	//event
	public void setCallBack(Callback call)
	{
		m_callFlag	=	call;
	}
	/// <summary>
	/// Does nothing when no callback is set; sends the last stored item id, which is "0" if no item
	/// was chosen.
	/// </summary>
	public void ListUpDateCall()
	{
		if(m_callFlag	!=	null)
			m_callFlag(m_save_item_id);
	}

	public void setCallBack2(Callback2 call)
	{
		m_callFlag2	=	call;
	}
	/// <summary>
	/// Type 2 is sent on backing out outside branch mode and type 1 after a confirmed trade;
	/// nothing is sent if no callback is set.
	/// </summary>
	public void ListUpDateCall2(byte type)
	{
		if(m_callFlag2	!=	null)
			m_callFlag2(type);
	}

//called function----------------------------------------------------------
	delegate void CallMain();

//evet method
	public delegate void Callback(string item_id);
	public delegate void Callback2(byte update);
}
