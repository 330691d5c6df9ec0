/*
 * Shows a confirmation screen for selling a list of owned items of one kind (MS units, characters,
 * ships or option parts, chosen by the type passed in), and then sells them through a server
 * request before updating local user data. init builds the thumbnails inside a scrolling frame,
 * adds up the sale total in m_captal and builds the message. main then drives the step value
 * m_seq. A button press plays a short animation, the decision button opens a yes/no caution, and
 * yes starts the ticket and disposal requests. A success reply makes main credit capital, remove
 * the items from the owned lists and show a result box; confirming that box reports back through
 * m_call and pops the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValteRio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Sub-scene pushed onto a MenuScene; it keeps its own step value in m_seq and gives control back
/// through popScene when it finishes.
/// </summary>
public class BlockSale : MenuScene.MenuSubScene {
	private MenuScene m_manager;

	/// <summary>
	/// callset passes 0 here when the user cancels, and DefineMenu.BLOCK_DECISION after a completed
	/// sale.
	/// </summary>
	public delegate void Callback(byte yes_no);

	/// <summary>
	/// IDs of the items being sold. init, every disposal request builder and the BLOCK_SUCCESS step
	/// each re-create objects from this list, so it must not change while the dialog is open, or
	/// the capital sent and the capital credited could differ.
	/// </summary>
	private List<string> m_itemids = new List<string>();

	/// <summary>
	/// Sum of each item's disposal capital, built in init and shown in the messages; for example,
	/// three items worth 100, 250 and 50 give 400.
	/// </summary>
	private int m_captal = 0;

	private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();

	private List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();

	private SpriteAnimeObject m_operator = new SpriteAnimeObject();

	private SpriteAnimeObject m_rare_bar = new SpriteAnimeObject();

	/// <summary>
	/// Set to DefineGame.TRUE in init when any MS, character or ship has rarity 3 or more. It
	/// selects the warning version of the yes/no caution and causes m_rare_bar to be loaded.
	/// </summary>
	private byte m_rarecheck = 0;

	private ValteRioFontSystem.ValteRioStringData[] m_message;

	/// <summary>
	/// Active modal box. While it is non-null, main feeds no input to the frame and draw paints the
	/// box after everything else.
	/// </summary>
	private CautionObject m_caution;

	private int m_type = 0;

	private ValteRioTouchButton m_decision_button;

	private ValteRioTouchButton m_cancel_button;

	/// <summary>
	/// Button-press animation. While it is non-null, main only waits for it to end, and then
	/// m_push_no decides what happens.
	/// </summary>
	private SpriteAnimeObject m_push_anim;

	private byte m_push_no = 0;

	/// <summary>
	/// Step value for main: 0 lets listMain take button presses, BLOCK_CAUTION feeds input to
	/// m_caution, BLOCK_SALE starts the requests, 99 idles until a network callback changes it,
	/// BLOCK_SUCCESS applies the sale locally, and BLOCK_SUCCESS_2 reports and closes.
	/// </summary>
	private int m_seq = 0;

	private SpriteAnimeObject m_messageObj = new SpriteAnimeObject();

	public Callback m_call = null;

	public BlockSale(MenuScene scene, int type ,List<string> itemid)
	{
		m_manager = scene;
		m_type = type;
		m_itemids = itemid;
		m_captal = 0;
	}

	public override bool isDrawGuide(){
		return	false;
	}

	public override void init(){
		// The rarity flag and the running total start from zero before the per-type loop adds to
		// them.
		m_rarecheck = 0;
		m_captal  =0;
		// Each case creates an object per ID, adds its disposal capital, checks rarity, builds a
		// thumbnail with its button turned off, and sets the text of m_message.
		switch (m_type)
		{
		    case (int)DefineMenu.eMenuBlock.SALE_MS:
				
					if(m_itemids != null){
						for (int i = 0; i < m_itemids.Count; i++) {
							MSObject tmpMS = MSObject.createObject(m_itemids[i]);
							
							// Rarity 3 or above marks the whole sale as rare; one such item is
							// enough.
							if(tmpMS.getRarity()>=3){
								m_rarecheck = DefineGame.TRUE;
							}
							
							m_captal += tmpMS.getDisposalCapital();
							
							ThumbnailObject tmpThumbnailObject = ThumbnailObject.createObject(
								GameParameter.createUnitThumbnailPath(tmpMS.getID(),false)
								);
							
							tmpThumbnailObject.addLvIcon(tmpMS.getLevel());
							tmpThumbnailObject.addWeaponRangeIcon(tmpMS.getWeaponType());
							tmpThumbnailObject.setImageSize(100.0f,100.0f);
							// Rows of four at 110-pixel steps, pushed down by an extra 95. For i =
							// 5: column 5%4 = 1 and row 5/4 = 1, giving (120, 215).
							tmpThumbnailObject.m_pos = new Vector3(10+110*(i%4),
							                                       10+(110*(i/4))+95,
							                                       0);
							tmpThumbnailObject.m_button.m_active = false;
							m_thumbnailObj.Add(tmpThumbnailObject);
						}

					}

					// Lines: sale total, item count, question, current capital in blue, and in red
					// the balance after the sale, computed as current capital plus m_captal and
					// run through CLAMP with 99999999 and 0.
					ValteRioFontSystem.ValteRioStringData[] tmpMessageMS = {
						GameParameter.T("共"+m_captal+"CAPITAL、", 1,Color.black),
						GameParameter.T("\n以下"+m_itemids.Count , 1,Color.black),
						GameParameter.T("張ＭＳ確定進行販賣嗎？" , 1,Color.black),
						GameParameter.T("\n"+GlobalDatas.m_userdata.m_capital.ToString(), 1,Color.blue),
						GameParameter.T("CAPITAL >> ", 1,Color.black),
						GameParameter.T(ValteRio.Math.Common.CLAMP(99999999, 0,GlobalDatas.m_userdata.m_capital+m_captal).ToString(), 1,Color.red),
						GameParameter.T("CAPITAL",1,Color.black),
					};
					m_message = tmpMessageMS;
			break;
				
			// Characters follow the MS pattern, but their thumbnails get only a level icon.
			case (int)DefineMenu.eMenuBlock.SALE_CHARACTER:

					for (int i = 0; i < m_itemids.Count; i++) {
						CharaObject tmpChar = CharaObject.createObject(m_itemids[i]);
						
						if(tmpChar.getRarity()>=3){
							m_rarecheck = DefineGame.TRUE;
						}
						
						m_captal += tmpChar.getDisposalCapital();
						
						ThumbnailObject tmpThumbnailObject = ThumbnailObject.createObject(
							GameParameter.createCharaThumbnailPath(tmpChar.getID(),false ,false)
							);
						
						tmpThumbnailObject.addLvIcon(tmpChar.getLevel());
						tmpThumbnailObject.setImageSize(100.0f,100.0f);
						tmpThumbnailObject.m_pos = new Vector3(10+110*(i%4),
						                                       10+(110*(i/4))+95,
						                                       0);
						tmpThumbnailObject.m_button.m_active = false;
						m_thumbnailObj.Add(tmpThumbnailObject);
					}

					ValteRioFontSystem.ValteRioStringData[] tmpMessageCh = {
						GameParameter.T("共"+m_captal+"CAPITAL、", 1,Color.black),
						GameParameter.T("\n以下"+m_itemids.Count , 1,Color.black),
						GameParameter.T("張角色確定進行販賣嗎？" , 1,Color.black),
						GameParameter.T("\n"+GlobalDatas.m_userdata.m_capital.ToString(), 1,Color.blue),
						GameParameter.T("CAPITAL >> ", 1,Color.black),
						GameParameter.T(ValteRio.Math.Common.CLAMP(99999999, 0,GlobalDatas.m_userdata.m_capital+m_captal).ToString(), 1,Color.red),
						GameParameter.T("CAPITAL",1,Color.black),
					};
					m_message = tmpMessageCh;
			break;
			// Ships use wide 200x100 thumbnails two per row at 210-pixel steps. For i = 3: column
			// 1 and row 1, giving (220, 215).
			case (int)DefineMenu.eMenuBlock.SALE_SHIP:

					if(m_itemids != null){
						for (int i = 0; i < m_itemids.Count; i++) {
							WSObject tmpShip = WSObject.createObject(m_itemids[i]);
							
							if(tmpShip.getRarity()>=3){
								m_rarecheck = DefineGame.TRUE;
							}
							
							m_captal += tmpShip.getDisposalCapital();
							
							ThumbnailObject tmpThumbnailObject = ThumbnailObject.createObject(
								GameParameter.createShipThumbnailPath(tmpShip.getID(),false)
								);
							
							tmpThumbnailObject.addLvIcon(tmpShip.getLevel());
							tmpThumbnailObject.addWeaponRangeIcon(tmpShip.getWeaponType());
							tmpThumbnailObject.setImageSize(200.0f,100.0f);
							tmpThumbnailObject.m_pos = new Vector3(10+210*(i%2),
							                                       10+(110*(i/2))+95,
							                                       0);
							tmpThumbnailObject.m_button.m_active = false;
							m_thumbnailObj.Add(tmpThumbnailObject);
						}
					}

					ValteRioFontSystem.ValteRioStringData[] tmpMessageShip = {
						GameParameter.T("共"+m_captal+"CAPITAL、", 1,Color.black),
						GameParameter.T("\n以下"+m_itemids.Count , 1,Color.black),
						GameParameter.T("張戰艦確定進行販賣嗎？" , 1,Color.black),
						GameParameter.T("\n"+GlobalDatas.m_userdata.m_capital.ToString(), 1,Color.blue),
						GameParameter.T("CAPITAL >> ", 1,Color.black),
						GameParameter.T(ValteRio.Math.Common.CLAMP(99999999, 0,GlobalDatas.m_userdata.m_capital+m_captal).ToString(), 1,Color.red),
						GameParameter.T("CAPITAL",1,Color.black),
					};
					m_message = tmpMessageShip;
				
			break;
			// Option parts take their value from getDisposal, never set m_rarecheck and get no
			// icons.
			case (int)DefineMenu.eMenuBlock.SALE_OP_PARTS:

					for (int i = 0; i < m_itemids.Count; i++) {
						OpObject tmpOpObject = OpObject.createObject(m_itemids[i]);
							
						m_captal += tmpOpObject.getDisposal();
						
						ThumbnailObject tmpThumbnailObject = ThumbnailObject.createObject(
							GameParameter.createOptionPartThumbnailPath(tmpOpObject.getID(),false)
							);
						
						tmpThumbnailObject.setImageSize(100.0f,100.0f);
						tmpThumbnailObject.m_pos = new Vector3(10+110*(i%4),
						                                       10+(110*(i/4))+95,
						                                       0);
						tmpThumbnailObject.m_button.m_active = false;
						m_thumbnailObj.Add(tmpThumbnailObject);
					}
					
					ValteRioFontSystem.ValteRioStringData[] tmpMessageHagure  = {
						GameParameter.T("共"+m_captal+"CAPITAL、", 1,Color.black),
						GameParameter.T("\n以下"+m_itemids.Count , 1,Color.black),
						GameParameter.T("個配件確定進行販賣嗎？" , 1,Color.black),
						GameParameter.T("\n"+GlobalDatas.m_userdata.m_capital.ToString(), 1,Color.blue),
						GameParameter.T("CAPITAL >> ", 1,Color.black),
						GameParameter.T(ValteRio.Math.Common.CLAMP(99999999, 0,GlobalDatas.m_userdata.m_capital+m_captal).ToString(), 1,Color.red),
						GameParameter.T("CAPITAL",1,Color.black),
					};
					m_message = tmpMessageHagure;
				
			break;
			
		}
			
		// Row count for the frame. Nine non-ship items give ceil(9/4.0) = 3; three ships give
		// ceil(3/2.0) = 2.
		int cnt = m_type!=(int)DefineMenu.eMenuBlock.SALE_SHIP?
			Mathf.CeilToInt(m_thumbnailObj.Count/4.0f):
			Mathf.CeilToInt(m_thumbnailObj.Count/2.0f);

		// listMain and listDraw are handed to the frame together, so the thumbnails and both
		// buttons sit in the frame's scrolled content.
		m_frame.addObject(new ValteRioCallBackObject(listMain,listDraw));
		m_frame.m_pos = new ValteRio.Math.Vector3(200, 30, 0);
		m_frame.WidthMax  = 460;
		// Content height is 110 per row plus 205, never less than 420. Three rows give 535; one
		// row gives 315, so 420 is used.
		m_frame.HeightMax = 110*cnt+10+100+95 > 420 ? 110*cnt+10+100+95 : 420;

		m_frame.Width = 460;
		// The visible area stays 460x420, so content taller than 420 scrolls, and only the
		// vertical scroll bar is drawn.
		m_frame.Height = 420;
		m_frame.drawScrollBerWidth = false;
		m_frame.drawScrollBerHeight = true;

		m_frame.m_frameColor = new Color(0.5f,0.5f,0.5f,0.0f);
		ValteRioDebugLogSystem.debugLog("m_frame.HeightMax :"+m_frame.HeightMax);
		
		//ButtonObject作成
        SpriteAnimeObject tmpSAO = new SpriteAnimeObject();
        // Both buttons, the rare bar, the message banner and the press animation load this same
        // animation file and differ only by sequence index.
        tmpSAO.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
        tmpSAO.ChangeSeq(2);
        
        m_decision_button = new ValteRioTouchButton();
		m_decision_button.setSpriteAnime(tmpSAO,0,0,false,false);
        m_decision_button.Height = 40;
        m_decision_button.Width = 110;
        m_decision_button.noTouchIndex = 2;
        m_decision_button.onTouchIndex = 2;
        // The buttons sit 80 above the bottom of the content and scroll with the list; with
        // HeightMax 535 they are at y 455.
        m_decision_button.Pos =new Vector3(80,m_frame.HeightMax-80,0);
        m_decision_button.m_touchSe = 4;
		
		//ButtonObject作成
        tmpSAO = new SpriteAnimeObject();
        tmpSAO.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
        tmpSAO.ChangeSeq(3);

		m_cancel_button = new ValteRioTouchButton();
		m_cancel_button.setSpriteAnime(tmpSAO,0,0,false,false);
        m_cancel_button.Height = 40;
        m_cancel_button.Width = 110;
        m_cancel_button.noTouchIndex = 3;
        m_cancel_button.onTouchIndex = 3;
        m_cancel_button.Pos =new Vector3(280,m_frame.HeightMax-80,0);
        m_cancel_button.m_touchSe = 3;

        // The bar is only replaced when the sale is rare. Otherwise the field keeps the object
        // from its initializer, which draw still updates and draws.
        if(m_rarecheck == DefineGame.TRUE){
	        var rare_bar = new SpriteAnimeObject();
	        rare_bar.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
	        rare_bar.ChangeSeq(0);
	        rare_bar.m_pos.Set(0, 0, 0);
	        this.m_rare_bar = rare_bar;
        }

	    this.m_messageObj = new SpriteAnimeObject();
		this.m_messageObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
	    this.m_messageObj.ChangeSeq(1);
	    this.m_messageObj.m_pos.Set(124.0f, 40.0f, 0.0f);

	}
	
	public override void main(ValteRioInput input)
	{
		
		//演出中は通常処理を行わない
		if(m_push_anim != null){
			if(m_push_anim.isEnd()){
				m_push_anim = null;
				if(m_push_no == DefineMenu.BLOCK_DECISION ){
					
					// Moving to BLOCK_CAUTION means the next frames send input to the yes/no box
					// built below instead of to the list.
					m_seq = DefineMenu.BLOCK_CAUTION;
					
					string messageStr = string.Empty;
					
					// Picks the same per-type question text that init used.
					if(m_type == (int)DefineMenu.eMenuBlock.SALE_MS){
						messageStr = "張ＭＳ確定進行販賣嗎？";
					}else if(m_type == (int)DefineMenu.eMenuBlock.SALE_CHARACTER){
						messageStr = "張角色確定進行販賣嗎？";
					}else if(m_type == (int)DefineMenu.eMenuBlock.SALE_SHIP){
						messageStr = "張戰艦確定進行販賣嗎？";
					}else if(m_type == (int)DefineMenu.eMenuBlock.SALE_OP_PARTS){
						messageStr = "個配件確定進行販賣嗎？";
					}
					
					// A rare sale adds two red warning lines before the total. Otherwise the lines
					// match init's message apart from its opening word.
					if(m_rarecheck == DefineGame.TRUE){
						ValteRioFontSystem.ValteRioStringData[] tmpMessageMS  = {
							GameParameter.T("※※注意※※", 1,Color.red),
							GameParameter.T("\nRARE以上的卡片選取中。", 1,Color.red),
							GameParameter.T("\n"+m_captal+"CAPITAL、" , 1,Color.black),
							GameParameter.T("\n以下"+m_itemids.Count , 1,Color.black),
							GameParameter.T(messageStr , 1,Color.black),
							GameParameter.T("\n"+GlobalDatas.m_userdata.m_capital.ToString() , 1,Color.blue),
							GameParameter.T("CAPITAL >> ", 1,Color.black),
							GameParameter.T(ValteRio.Math.Common.CLAMP(99999999, 0,GlobalDatas.m_userdata.m_capital+m_captal).ToString(), 1,Color.red),
							GameParameter.T("CAPITAL",1,Color.black),
						};
						setCaution_sell(tmpMessageMS);
						
					}else{
						
						ValteRioFontSystem.ValteRioStringData[] tmpMessageMS  = {
							GameParameter.T(m_captal+"CAPITAL、" , 1,Color.black),
							GameParameter.T("\n以下"+m_itemids.Count , 1,Color.black),
							GameParameter.T(messageStr , 1,Color.black),
							GameParameter.T("\n"+GlobalDatas.m_userdata.m_capital.ToString(), 1,Color.blue),
							GameParameter.T("CAPITAL >> ", 1,Color.black),
							GameParameter.T(ValteRio.Math.Common.CLAMP(99999999, 0,GlobalDatas.m_userdata.m_capital+m_captal).ToString(), 1,Color.red),
							GameParameter.T("CAPITAL",1,Color.black),
						};
						setCaution_sell(tmpMessageMS);
					}
					
				}else if(m_push_no == DefineMenu.BLOCK_CANCEL){
					// Cancel reports 0 to the caller and closes the scene without sending any
					// request.
					callset(0);
					close();
				}
			}
			return;
		}
		
		switch (m_seq)
		{
			//フレーム移動
			case(0):
				break;
			// Input goes only to the caution box; its yes and no delegates move m_seq on.
			case(DefineMenu.BLOCK_CAUTION):
				if(m_caution != null){
					m_caution.main(input);
				}
				break;
			
			// Starts the ticket and disposal threads, then sets 99 so they are started only once.
			// The network callbacks later move m_seq away from 99.
			case (DefineMenu.BLOCK_SALE):
		
					if(m_type == (int)DefineMenu.eMenuBlock.SALE_MS){
						DisposelMS();
						m_seq = 99;
					}else if(m_type == (int)DefineMenu.eMenuBlock.SALE_CHARACTER){
						DisposelChara();
						m_seq = 99;
					}else if(m_type == (int)DefineMenu.eMenuBlock.SALE_SHIP){
						DisposelWS();
						m_seq = 99;
					}else if(m_type == (int)DefineMenu.eMenuBlock.SALE_OP_PARTS){
						DisposelOP();
						m_seq = 99;
					}

				break;
			
			// Reached only after the server returns SUCCESS. For each ID, this adds the item's
			// capital, runs the balance through CLAMP after every addition, turns the lock off,
			// releases the lock record and removes the save data from the owned list. For example,
			// a balance of 1000 and two items worth 300 each end at 1600.
			case (DefineMenu.BLOCK_SUCCESS):
				//1受信成功時：角色と連動して所有capital追加
				if(m_type == (int)DefineMenu.eMenuBlock.SALE_MS){
					for (int i = 0; i < m_itemids.Count; i++) {
						MSObject tmpMS = MSObject.createObject(m_itemids[i]);
						
						GlobalDatas.m_userdata.m_capital += tmpMS.getDisposalCapital();
						GlobalDatas.m_userdata.m_capital = ValteRio.Math.Common.CLAMP(99999999, 0,GlobalDatas.m_userdata.m_capital);

						tmpMS.setLock((int)DefineMenu.eMenuMSEdit.EDIT_LOCK_OFF);

						GlobalDatas.m_userdata.lock_release_ms(m_itemids[i]);

						GlobalDatas.m_userdata.m_units.Remove(tmpMS.getSaveData());
					}
				}else if(m_type == (int)DefineMenu.eMenuBlock.SALE_CHARACTER){
					for (int i = 0; i < m_itemids.Count; i++) {
						CharaObject tmpChar = CharaObject.createObject(m_itemids[i]);
						
						GlobalDatas.m_userdata.m_capital += tmpChar.getDisposalCapital();
						GlobalDatas.m_userdata.m_capital = ValteRio.Math.Common.CLAMP(99999999, 0,GlobalDatas.m_userdata.m_capital);
						
						tmpChar.setLock((int)DefineMenu.eMenuMSEdit.EDIT_LOCK_OFF);
						GlobalDatas.m_userdata.lock_release_char(m_itemids[i]);
						
						GlobalDatas.m_userdata.m_chars.Remove(tmpChar.getSaveData());
					}
				}else if(m_type == (int)DefineMenu.eMenuBlock.SALE_SHIP){
					for (int i = 0; i < m_itemids.Count; i++) {
						WSObject tmpShip = WSObject.createObject(m_itemids[i]);
						
						GlobalDatas.m_userdata.m_capital += tmpShip.getDisposalCapital();
						GlobalDatas.m_userdata.m_capital = ValteRio.Math.Common.CLAMP(99999999, 0,GlobalDatas.m_userdata.m_capital);
						
						tmpShip.setLock((int)DefineMenu.eMenuMSEdit.EDIT_LOCK_OFF);
						GlobalDatas.m_userdata.lock_release_ship(m_itemids[i]);

						GlobalDatas.m_userdata.m_ships.Remove(tmpShip.getSaveData());
					}

				}else if(m_type == (int)DefineMenu.eMenuBlock.SALE_OP_PARTS){
					for (int i = 0; i < m_itemids.Count; i++) {
						OpObject tmpOP = OpObject.createObject(m_itemids[i]);
						GlobalDatas.m_userdata.m_capital += tmpOP.getDisposal();
						GlobalDatas.m_userdata.m_capital = ValteRio.Math.Common.CLAMP(99999999, 0,GlobalDatas.m_userdata.m_capital);
						GlobalDatas.m_userdata.m_ops.Remove(tmpOP.getSaveData());
						
					}
				}
				
				// The result box shows the new balance. Switching to BLOCK_CAUTION sends input to
				// the box and stops this step from running a second time.
				setCautionSingleCapital();
				m_seq = DefineMenu.BLOCK_CAUTION;
			break;
			
			// Reached after the result box is confirmed: tells the caller the sale finished, then
			// closes.
			case (DefineMenu.BLOCK_SUCCESS_2):
				callset(DefineMenu.BLOCK_DECISION);
				close();
			break;
		    
			case (99):
				
			break;
		}
		
		// The frame, and with it listMain, gets input only when no caution is open, so list
		// buttons cannot be pressed under a modal box.
		if(m_caution == null){
			m_frame.main(input);
		}
	}
	
	/// <summary>
	/// Paint order: background, operator portrait, frame with list and buttons, banner, message
	/// text, rare bar, and the caution box last so it is drawn over the rest.
	/// </summary>
	public override void draw(){
		//背景描画
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_kyouka.png",0,0,720,480,1.0f,
                                 ValteRio.Math.Matrix44.createTranslate(0,0,0),0.5f,0.5f,0.5f,1.0f,0,0,1f,1f,false,false);
		
		// Operator 19 is drawn at an x offset of -4.8 rather than -44.8; both use the same 1.35
		// scale.
		if(LocalSaveData.getOperator() == 19){
			ValteRio2DManager.drawSprite(GameParameter.createOperatorPath(LocalSaveData.getOperator()),0,-272,256,0,0,
			                         ValteRio.Math.Matrix44.createScale(1.35f,1.35f,1.0f)*ValteRio.Math.Matrix44.createTranslate(-4.8f,480,0),
			                         0.5f,0.5f,0.5f,1.0f,0,0,1f,1f,false,false);
		}else{
			ValteRio2DManager.drawSprite(GameParameter.createOperatorPath(LocalSaveData.getOperator()),0,-272,256,0,0,
			                         ValteRio.Math.Matrix44.createScale(1.35f,1.35f,1.0f)*ValteRio.Math.Matrix44.createTranslate(-44.8f,480,0),
			                         0.5f,0.5f,0.5f,1.0f,0,0,1f,1f,false,false);
		}

		m_frame.draw();

		if (m_messageObj != null)
		{
			this.m_messageObj.Update();
			this.m_messageObj.Draw();
		}

		if(m_message != null){
			// The confirmation text is anchored upper-centre at x 364, y 50.
			ValteRio2DManager.drawText(360+4,50,0,TextAnchor.UpperCenter ,m_message);
		}

		if (m_rare_bar != null)
		{
			m_rare_bar.Update();
			m_rare_bar.Draw();
		}

		if(m_caution != null){
			m_caution.draw();
		}
	}
	
	/// <summary>
	/// Returns 0 on every path and acts only while m_seq is 0. Cancel is checked first, so if both
	/// buttons report touch-up in the same frame, cancel wins.
	/// </summary>
	public int listMain(ValteRioInput input){
		
		if(m_seq != 0){
			return 0;
		}
		
		if(m_cancel_button.isTouchUp(input))
		{
			if(m_push_anim == null){
				
				m_push_anim = new SpriteAnimeObject();
				m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
				// The press animation is placed at the pressed button's position, and listDraw
				// draws it after the buttons so it appears over them.
				m_push_anim.ChangeSeq(4);
				m_push_anim.m_pos.Set(m_cancel_button.Pos.x, m_cancel_button.Pos.y, 0.0f);
			}
			m_push_no = DefineMenu.BLOCK_CANCEL;
			return 0;
		}
		if(m_decision_button.isTouchUp(input)){
			
			if(m_push_anim == null){
				m_push_anim = new SpriteAnimeObject();
				m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
				m_push_anim.ChangeSeq(4);
				m_push_anim.m_pos.Set(m_decision_button.Pos.x, m_decision_button.Pos.y, 0.0f);
			}
			m_push_no = DefineMenu.BLOCK_DECISION;
			return 0;
		}
		
		return 0;
	}
	
	public void listDraw(ValteRio.Math.Vector3 scroll)
	{
		for (int i = 0; i < m_thumbnailObj.Count; i++) {
			// Only thumbnails whose span from y to y+80 passes the frame's drawScope test are
			// drawn.
			if(m_frame.drawScope(m_thumbnailObj[i].m_pos.y, m_thumbnailObj[i].m_pos.y+80)){
				m_thumbnailObj[i].draw();
				m_thumbnailObj[i].drawIcon();
			}
		}
	
		if(m_decision_button != null){
			m_decision_button.draw();
		}
		
		if(m_cancel_button != null){
			m_cancel_button.draw();
		}

		if(m_push_anim != null){
			m_push_anim.Update();
			m_push_anim.Draw();
		}
	}
	
	/// <summary>
	/// Yes clears the box and moves to BLOCK_SALE, so main starts the requests next frame; no
	/// returns to BLOCK_MAIN and clears the box.
	/// </summary>
	public void setCaution_sell(ValteRioFontSystem.ValteRioStringData[] message,string capital = "")
	{
		m_caution  = CautionObject.createYesNoObject(
			
			delegate() { 
				m_caution = null;
				m_seq = DefineMenu.BLOCK_SALE; 
			},
			delegate() { 
				m_seq = DefineMenu.BLOCK_MAIN; 
				m_caution = null;
			},
			message);
		
	}
	
	/// <summary>
	/// Result box with a single confirm action. Its delegate moves to BLOCK_SUCCESS_2 but leaves
	/// m_caution set, so frame input stays blocked until the scene closes.
	/// </summary>
	public void setCautionSingleCapital()
	{
		ValteRioFontSystem.ValteRioStringData[] tmpMessageMS  = {
			GameParameter.T("已賣出。\n" , 1,Color.black),
			GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString() , 1,Color.red),
			GameParameter.T("CAPITAL",1,Color.black),
		};
		
		m_caution = CautionObject.createCheckBoxObject(delegate() { m_seq = DefineMenu.BLOCK_SUCCESS_2; },
													   tmpMessageMS);
	}

	// 閉じる. 重ねて出す BlockSale2 はシーンを外さない
	protected virtual void close(){
		m_manager.popScene(1);
	}

	public void setCallBack(Callback call){
		m_call = call;
	}
	
	/// <summary>
	/// Forwards the result to m_call if a callback was registered; without one, the result is
	/// dropped.
	/// </summary>
	public void callset(byte yes_no){
		
		if(m_call != null){
			m_call(yes_no);
		}
	}
	
	/// <summary>
	/// Passes the ticket thread and the disposal thread to one connectStart, ticket first. If the
	/// ticket thread fails, its delegate returns m_seq to BLOCK_MAIN.
	/// </summary>
	private void DisposelMS()
	{
		m_manager.connectStart(new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_UNITLIST, 
				delegate()
				{
					m_seq = DefineMenu.BLOCK_MAIN;
				},
				false
			),
			createDisposelThread_MS(NetworkSetting.IS_DUMMY_CONNECT_UNITLIST),
		});
	}
	
	/// <summary>
	/// The ID copy and capital total are fixed now, but the request object is built inside a
	/// delegate. The ticket ID is therefore read only when that delegate runs, after the ticket
	/// thread listed before it has had its turn.
	/// </summary>
	private NetworkThreadObject createDisposelThread_MS(bool dummy = true)
	{
		List<string> tmpList = new List<string>();
		int capital = 0;
		for (int i = 0; i < m_itemids.Count; i++) {
			tmpList.Add(m_itemids[i]);
			MSObject tmpMS = MSObject.createObject(m_itemids[i]);
			capital += tmpMS.getDisposalCapital();
		}
		
		ValteRioDebugLogSystem.debugLog("capital :"+capital);
		
		return new NetworkThreadObject(
			delegate() {
			return new disposal_unit_Q(){
				user_id=(int)GlobalDatas.m_userdata.m_userID, 
				ticket_id=LocalSaveData.getTicketID(),
				num=(short)tmpList.Count,
				disposal_list=tmpList.ToArray(),
				capital = capital
			};
		}
			, m_manager.createSuccessCall(
				delegate(GssProtocolBase r) {
				// m_seq is reset to BLOCK_MAIN first, so a null reply or a non-success status
				// leaves the screen at the main step. Only SUCCESS deletes the stored ticket and
				// moves to BLOCK_SUCCESS.
				m_seq = DefineMenu.BLOCK_MAIN;
				if(r == null){
					return;
				}
				disposal_unit_R tmpResult = (disposal_unit_R)r;
				if(tmpResult.success ==  (int)SUCCESS_STATUS.SUCCESS){
					//破棄成功
					
					LocalSaveData.deleteTicketID();
					
					m_seq = DefineMenu.BLOCK_SUCCESS;
				}
			}
			)
			,
			m_manager.createErrorCall(
				delegate() {
				// On error, the screen returns to the main step and nothing is changed locally.
				m_seq = DefineMenu.BLOCK_MAIN;
			}
			)
			,dummy, 200);
	}

	/// <summary>
	/// Same two-thread pattern as DisposelMS, using the character-list dummy setting.
	/// </summary>
	private void DisposelChara()
	{
		m_manager.connectStart(new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_CHARALIST, 
				delegate()
				{
					m_seq = DefineMenu.BLOCK_MAIN;
				},
				false
				),
			createDisposelThread_CH(NetworkSetting.IS_DUMMY_CONNECT_CHARALIST),
		});
	}
	
	/// <summary>
	/// Same as the MS builder, but summing CharaObject capital and sending disposal_character_Q.
	/// </summary>
	private NetworkThreadObject createDisposelThread_CH(bool dummy = true)
	{
		List<string> tmpList = new List<string>();
		int capital = 0;
		for (int i = 0; i < m_itemids.Count; i++) {
			tmpList.Add(m_itemids[i]);
			CharaObject tmpCH = CharaObject.createObject(m_itemids[i]);
			capital += tmpCH.getDisposalCapital();
		}
		
		ValteRioDebugLogSystem.debugLog("capital :"+capital);
		
		return new NetworkThreadObject(
			delegate() {
			return new disposal_character_Q(){
				user_id = (int)GlobalDatas.m_userdata.m_userID, 
				ticket_id=LocalSaveData.getTicketID(),
				num = (short)tmpList.Count,
				disposal_list = tmpList.ToArray(),
				capital = capital
			};
		}
			, m_manager.createSuccessCall(
				delegate(GssProtocolBase r) {
				m_seq = DefineMenu.BLOCK_MAIN;
				if(r == null){
					return;
				}
				disposal_character_R tmpResult = (disposal_character_R)r;
				if(tmpResult.success ==  (int)SUCCESS_STATUS.SUCCESS){
					//キャラ破棄成功
					
					LocalSaveData.deleteTicketID();
					
					m_seq = DefineMenu.BLOCK_SUCCESS;
				}
			}
			)
			,
			m_manager.createErrorCall(
				delegate() {
				m_seq = DefineMenu.BLOCK_MAIN;
			}
			)
			,dummy, 200);
	}

	/// <summary>
	/// Same two-thread pattern, using the ship-list dummy setting.
	/// </summary>
	private void DisposelWS()
	{
		m_manager.connectStart(new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST, 
				delegate()
				{
					m_seq = DefineMenu.BLOCK_MAIN;
				},
				false
				),
			createDisposelThread_WS(NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST),
		});
	}
	
	/// <summary>
	/// Same as the MS builder, but for ships; user_id comes from LocalSaveData.user_id here.
	/// </summary>
	private NetworkThreadObject createDisposelThread_WS(bool dummy = true)
	{
		List<string> tmpList = new List<string>();
		int capital = 0;
		for (int i = 0; i < m_itemids.Count; i++) {
			tmpList.Add(m_itemids[i]);
			WSObject tmpCH = WSObject.createObject(m_itemids[i]);
			capital += tmpCH.getDisposalCapital();
		}
		
		ValteRioDebugLogSystem.debugLog("capital :"+capital);
		
		return new NetworkThreadObject(
			delegate() {
			return new disposal_ship_Q(){
				user_id=LocalSaveData.user_id, 
				ticket_id=LocalSaveData.getTicketID(),
				num=(short)tmpList.Count,
				disposal_list=tmpList.ToArray(),
				capital = capital
			};
		}
			, m_manager.createSuccessCall(
				delegate(GssProtocolBase r) {
				m_seq = DefineMenu.BLOCK_MAIN;
				if(r == null){
					return;
				}
				disposal_ship_R tmpResult = (disposal_ship_R)r;
				if(tmpResult.success ==  (int)SUCCESS_STATUS.SUCCESS){
					//破棄成功
					
					LocalSaveData.deleteTicketID();
					
					m_seq = DefineMenu.BLOCK_SUCCESS;
				}
			}
			)
			,
			m_manager.createErrorCall(
				delegate() {
				m_seq = DefineMenu.BLOCK_MAIN;
			}
			)
			,dummy, 200);
	}

	/// <summary>
	/// Same two-thread pattern, using the option-item-list dummy setting.
	/// </summary>
	private void DisposelOP()
	{
		m_manager.connectStart(new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST, 
				delegate()
				{
					m_seq = DefineMenu.BLOCK_MAIN;
				},
				false
				),
			createDisposelThread_OP(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
		});
	}
	
	/// <summary>
	/// Same as the MS builder, but summing OpObject.getDisposal and sending disposal_option_part_Q.
	/// </summary>
	private NetworkThreadObject createDisposelThread_OP(bool dummy = true)
	{
		List<string> tmpList = new List<string>();
		int capital = 0;
		for (int i = 0; i < m_itemids.Count; i++) {
			tmpList.Add(m_itemids[i]);
			OpObject tmpOP = OpObject.createObject(m_itemids[i]);
			capital += tmpOP.getDisposal();
		}
		
		ValteRioDebugLogSystem.debugLog("capital :"+capital);
		
		return new NetworkThreadObject(
			delegate() {
			return new disposal_option_part_Q(){
				user_id = (int)GlobalDatas.m_userdata.m_userID, 
				ticket_id=LocalSaveData.getTicketID(),
				num = (short)tmpList.Count,
				disposal_list = tmpList.ToArray(),
				capital = capital
			};
		}
			, m_manager.createSuccessCall(
				delegate(GssProtocolBase r) {
				m_seq = DefineMenu.BLOCK_MAIN;
				if(r == null){
					return;
				}
				disposal_option_part_R tmpResult = (disposal_option_part_R)r;
				if(tmpResult.success ==  (int)SUCCESS_STATUS.SUCCESS){
					//配件破棄成功
					
					LocalSaveData.deleteTicketID();
					
					m_seq = DefineMenu.BLOCK_SUCCESS;
				}
			}
			)
			,
			m_manager.createErrorCall(
				delegate() {
				m_seq = DefineMenu.BLOCK_MAIN;
			}
			)
			,dummy, 200);
	}
}
