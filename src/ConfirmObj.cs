/*
 * A confirmation popup that lays out a grid of thumbnails for a list of item IDs inside a
 * scrolling window frame, with yes and no buttons under it. create builds the thumbnails, buttons
 * and frame, then starts a slide-in. main runs once per frame and steps a mode machine: slide in,
 * shown, slide out, finished. draw paints a backdrop and the header animation, then the frame,
 * which calls back into listMain and listDraw. m_basePos holds the animated offset, and every
 * position here adds it; the caller polls getEndCheck for the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConfirmObj{

    /// <summary>
    /// 0 is sliding in, 1 is shown and accepting input, 2 is sliding out, and 3 means the slide-out
    /// has finished.
    /// </summary>
    private byte m_mode = 0;
	private Vector3 m_pos;
	/// <summary>
	/// Press-feedback animation; it stays non-null while playing, and main resolves the pending
	/// choice when it ends.
	/// </summary>
	public SpriteAnimeObject m_anim_02 = null;

	public ValteRioTouchButton m_yes = new ValteRioTouchButton ();
	public ValteRioTouchButton m_no = new ValteRioTouchButton ();
	public SpriteAnimeObject m_anim_01 = new SpriteAnimeObject ();

	private ValteRioWindowFrame m_frame = new ValteRioWindowFrame ();
	private ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager ();
	private TransObject m_basePos = new TransObject ();
	private List<string> m_data_list = new List<string> ();
	/// <summary>
	/// Which button was chosen: 0 none, 1 yes, 2 no or back.
	/// </summary>
	private byte m_push_no = 0;
	/// <summary>
	/// 0, 1 and 2 choose the save-data lookup in ThumbnailObj.create; 2 also switches the grid to
	/// four wide columns.
	/// </summary>
	private int m_data_type = 0;
	/// <summary>
	/// Result read by getEndCheck: 0 still running, 1 confirmed, 2 cancelled.
	/// </summary>
	private byte m_end_flag = 0;
	public class ThumbnailObj{
		public Vector3 m_pos;
		private int m_card_id;
		private int m_level;
		private string m_item_id = string.Empty;
		private Color m_color = new Color(1f, 1f, 1f);
		public ThumbnailObj(){
		}

		/// <summary>
		/// For types 0 to 2 the item ID is looked up in save data; if nothing is found, card ID and
		/// level stay 0 and the level colour stays white. Limit-break status 0 gives black, 1 or 3
		/// yellow, 2 or 4 red, and any other value leaves white. use_item_id is read only when
		/// data_type is none of 0, 1 or 2.
		/// </summary>
		public static ThumbnailObj create(Vector3 pos, string item_id, int data_type, int use_item_id = 0){
			ThumbnailObj rv = new ThumbnailObj();
			rv.m_pos = pos;
			rv.m_item_id = item_id;
			if( data_type == 0 ){
				UnitData data = GlobalDatas.m_userdata.searchItemIDUnitSaveData(rv.m_item_id);
				if( data != null ){
					rv.m_card_id = data.id;
					rv.m_level = data.level;

					MSObject obj = MSObject.createObject(rv.m_item_id);
					byte limit_status = GameParameter.getLimitBreakStatus(obj.getRarity(), obj.getLevelcap());
					if( limit_status == 0 ){
						rv.m_color = new Color(0f, 0f, 0f);
					}else if(limit_status == 1 || limit_status == 3){
						rv.m_color = new Color(1f, 1f, 0f);
					}else if(limit_status == 2 || limit_status == 4){
						rv.m_color = new Color(1f, 0f, 0f);
					}
				}
			}else
			if( data_type == 1 ){
				CharData data = GlobalDatas.m_userdata.searchItemIDCharaSaveData(rv.m_item_id);
				if( data != null ){
					rv.m_card_id = data.id;
					rv.m_level = data.level;

					CharaObject obj = CharaObject.createObject(rv.m_item_id);
					byte limit_status = GameParameter.getLimitBreakStatus(obj.getRarity(), obj.getLevelcap());
					if( limit_status == 0 ){
						rv.m_color = new Color(0f, 0f, 0f);
					}else if(limit_status == 1 || limit_status == 3){
						rv.m_color = new Color(1f, 1f, 0f);
					}else if(limit_status == 2 || limit_status == 4){
						rv.m_color = new Color(1f, 0f, 0f);
					}
				}
			}else
			if( data_type == 2 ){
				ShipData data = GlobalDatas.m_userdata.searchItemIDShipSaveData(rv.m_item_id);
				if( data != null ){
					rv.m_card_id = data.id;
					rv.m_level = data.level;

					WSObject obj = WSObject.createObject(rv.m_item_id);
					byte limit_status = GameParameter.getLimitBreakStatus(obj.getRarity(), obj.getLevelcap());
					if( limit_status == 0 ){
						rv.m_color = new Color(0f, 0f, 0f);
					}else if(limit_status == 1 || limit_status == 3){
						rv.m_color = new Color(1f, 1f, 0f);
					}else if(limit_status == 2 || limit_status == 4){
						rv.m_color = new Color(1f, 0f, 0f);
					}
				}
			}else if( use_item_id != 0 ){
				rv.m_card_id = use_item_id;
			}

			return rv;
		}

		/// <summary>
		/// The card ID range picks the thumbnail path and width; ships are drawn 128 wide instead
		/// of 64.
		/// </summary>
		public void draw(float offsetY = 0){
			bool is_ship = false;
			int size_x = 64;
			string thumbnail_path = GameParameter.createUnitThumbnailPath(0, false);
			// Ranges are tested from the highest down, so each ID takes its first match; an ID of
			// 20000000 or less keeps the default path built from 0.
			if( m_card_id > 80000000 ){
				//アイテム
				thumbnail_path = GameParameter.createItemThumbnailPath(m_card_id);
			}else if( m_card_id > 40000000 ){
				//キャラ
				thumbnail_path = GameParameter.createCharaThumbnailPath(m_card_id, false, false);
			}else if( m_card_id > 30000000 ){
				//ユニット
				thumbnail_path = GameParameter.createUnitThumbnailPath(m_card_id, false);
			}else if( m_card_id > 20000000 ){
				//艦船
				is_ship = true;
				thumbnail_path = GameParameter.createShipThumbnailPath(m_card_id, false);
			}
			if( is_ship ){
				size_x *= 2;
			}

			ValteRio2DManager.drawSprite(
					thumbnail_path,
					0f, 0f, size_x, 64f, 0f,
					ValteRio.Math.Matrix44.createTranslate(m_pos.x, m_pos.y + offsetY, m_pos.z),
					0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false
					);

			// Only IDs below 50000000 get a level label, so the item range above 80000000 never
			// shows one; the label is centred under the sprite, 74 below its top.
			if( m_card_id < 50000000 ) {
				ValteRio2DManager.drawText("Lv."+m_level.ToString(),
					               !is_ship ? (m_pos.x + 32f) : (m_pos.x + 64f),
				                   (m_pos.y + 64 + 10f) + offsetY,
				                   0f,
				                   m_color,
				                   8f, 8f,
				                   TextAnchor.UpperCenter
				                   );
			}
		}
	}
	private List<ThumbnailObj> m_thumbnailObjList = new List<ThumbnailObj>();

	/// <summary>
	/// Receives the animated position through updateAnim; it is the one offset shared by main, draw
	/// and listDraw.
	/// </summary>
	private class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface{
		public ValteRio.Math.Vector3 m_pos = new ValteRio.Math.Vector3();

		public TransObject(){
		}

		public void updateAnim(ValteRioAnimetionObject obj){
			m_pos = obj.getValteRioVector3(0);
		}
	};

	/// <summary>
	/// Builds a non-looping translation from (px, py, pz) moving by the key value (ex, ey, ez) over
	/// the given frame count, linked to m_basePos so each manager update writes the current offset
	/// there.
	/// </summary>
	public void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez ){
		ValteRioAnimetionObject obj = new ValteRioAnimetionObject(new ValteRio.Math.Vector4(px, py, pz, 1f),
		                                                  new ValteRio.Math.Vector4(0f, 0f, 0f, 0f),
		                                                  new ValteRio.Math.Vector4(1f, 1f, 1f, 1f),
		                                                  new ValteRio.Math.Vector4(0.5f, 0.5f, 0.5f, 1f));
		obj.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new ValteRio.Math.Vector4(ex, ey, ez, 0f)));
		obj.m_linkObject = m_basePos;

		obj.isLoop = false;
		m_animManager.addObject(new ValteRioAnimObjManager.ListObject(obj, true));

		m_animManager.linkUpdate();
	}

	/// <summary>
	/// The caller's list is copied, so later changes to datalist do not affect the popup.
	/// </summary>
	public static ConfirmObj create(
			Vector3 pos, List<string> datalist, int data_type, int use_item_id = 0
		){

		ConfirmObj rv = new ConfirmObj();
		rv.m_mode = 0;
		rv.m_push_no = 0;
		rv.m_data_type = data_type;
		rv.m_pos = pos;
		rv.m_data_list.Clear();
		for( int i=0; i<datalist.Count; ++i ){
			rv.m_data_list.Add(datalist[i]);
		}
		for( int i=0; i<rv.m_data_list.Count; ++i ){
			// Grid slots are 80 apart, seven per row, or 140 apart, four per row for ships, with
			// rows 100 apart from y 10; for example index 9 of type 0 lands at (160, 110).
			if( rv.m_data_type != 2 ){
				rv.m_thumbnailObjList.Add(ThumbnailObj.create(
						new Vector3( 80 * (i%7), 10 + 100 * (i/7), 0 ),
						rv.m_data_list[i], rv.m_data_type, 0));
			}else{
				rv.m_thumbnailObjList.Add(ThumbnailObj.create(
						new Vector3( 140 * (i%4), 10 + 100 * (i/4), 0 ),
						rv.m_data_list[i], rv.m_data_type, 0));
			}
		}
		// The extra item takes the next free slot and is built with data_type -1, so only its ID
		// is set and draw picks the path from that ID.
		if( use_item_id != 0 ){
			int item_index = rv.m_thumbnailObjList.Count;
			if( rv.m_data_type != 2 ){
				rv.m_thumbnailObjList.Add(ThumbnailObj.create(
						new Vector3( 80 * (item_index%7), 10 + 100 * (item_index/7), 0 ),
						"0", -1, use_item_id));
			}else{
				rv.m_thumbnailObjList.Add(ThumbnailObj.create(
						new Vector3( 140 * (item_index%4), 10 + 100 * (item_index/4), 0 ),
						"0", -1, use_item_id));
			}
		}


		SpriteAnimeObject yes_anim = new SpriteAnimeObject();
		yes_anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/kyouka.bytes");
		yes_anim.ChangeSeq(18);
		rv.m_yes.setSpriteAnime(yes_anim, 0f, 0f, false, false);
		rv.m_yes.Width = 130;
		rv.m_yes.Height = 50;
		rv.m_yes.m_textScale.copy(1f, 1f);
		rv.m_yes.Pos.Set(rv.m_pos.x, rv.m_pos.y, 0f);
		rv.m_yes.m_touchSe = (int)SoundParameter.OTHER.SYSTEM.DECIDE;
		rv.m_yes.noTouchIndex = 18;
		rv.m_yes.onTouchIndex = 18;

		SpriteAnimeObject no_anim = new SpriteAnimeObject();
		no_anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/kyouka.bytes");
		no_anim.ChangeSeq(19);
		rv.m_no.setSpriteAnime(no_anim, 0f, 0f, false, false);
		rv.m_no.Width = 130;
		rv.m_no.Height = 50;
		rv.m_no.m_textScale.copy(1f, 1f);
		rv.m_no.Pos.Set(rv.m_pos.x, rv.m_pos.y, 0f);
		rv.m_no.m_touchSe = (int)SoundParameter.OTHER.SYSTEM.DECIDE;
		rv.m_no.noTouchIndex = 19;
		rv.m_no.onTouchIndex = 19;

		rv.m_anim_01 = new SpriteAnimeObject();
		rv.m_anim_01.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/kyouka.bytes");
		rv.m_anim_01.ChangeSeq(16);
		rv.m_anim_01.m_pos.Set(rv.m_pos.x, rv.m_pos.y, rv.m_pos.z);

		// Content height is 10 plus 100 per row plus 60 for the buttons, but never below the fixed
		// visible height of 390; for example 9 entries of type 0 give 2 rows and 270, so 390 is
		// used, while 30 entries give 5 rows and 570, which scrolls.
		int data_count = rv.m_data_list.Count;
		if( use_item_id != 0 ){
			data_count += 1;
		}
		int disp_lines = 0;
		if( rv.m_data_type != 2 ){
			disp_lines = Mathf.CeilToInt( data_count / 7f );
		}else{
			disp_lines = Mathf.CeilToInt( data_count / 4f );
		}

		rv.m_frame.addObject(new ValteRioCallBackObject(rv.listMain, rv.listDraw));
		// The frame starts 500 below the resting position, and the slide-in below moves m_basePos
		// over 10 frames.
		rv.m_frame.m_pos = new ValteRio.Math.Vector3(0, -500, 0);
		rv.m_frame.WidthMax = 555;
		rv.m_frame.HeightMax = ( 10+100*disp_lines+60 ) > 390 ? ( 10+100*disp_lines+60 ) : 390;
		rv.m_frame.Width = 555;
		rv.m_frame.Height = 390;
		rv.m_frame.drawScrollBerWidth = false;
		rv.m_frame.drawScrollBerHeight = true;
		rv.m_frame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0);

		rv.setAnimetionObject_pos(0, -500, 0, 10, 0, 0, 0);

		return rv;
	}

	public byte getEndCheck(){
		return m_end_flag;
	}

	/// <summary>
	/// Returns to the shown mode and clears the result, so the popup can be used again after a
	/// confirm.
	/// </summary>
	public void ReStart(){
		m_end_flag = 0;
		m_mode = 1;
	}

	/// <summary>
	/// Forces the cancel path: once the slide-out finishes, main reports 2.
	/// </summary>
	public void EndStart(){
		setAnimetionObject_pos(0, 0, 0, 10, 0, -500, 0);
		m_mode = 2;
		m_push_no = 2;
		m_end_flag = 0;
	}

	public void main(ValteRioInput input){
		// A choice takes effect only after its press animation ends: cancel starts the slide-out,
		// while confirm reports 1 at once and leaves the popup in the shown mode.
		if( m_anim_02 != null ){
			if( m_anim_02.isEnd() ){
				m_anim_02 = null;
				if( m_push_no == 2 ){
					setAnimetionObject_pos(0, 0, 0, 10, 0, -500, 0);
					m_mode = 2;
				}else{
					m_end_flag = 1;
					m_mode = 1;
				}
			}
		}

		switch( m_mode ){
		case 0:	//出現する
			m_animManager.update();
			if( m_animManager.isAllEnd() ){
				m_mode = 1;
			}
			break;
		case 1:	//表示中
			m_frame.main(input);
			break;
		case 2:	//格納
			m_animManager.update();
			if( m_animManager.isAllEnd() ){
				m_mode = 3;
				// After the slide-out, push 1 reports 1 and push 2 reports 2; any other value
				// reports 0, even though the mode is 3.
				if( m_push_no == 1 ){
					m_end_flag = 1;
				}else
				if( m_push_no == 2 ){
					m_end_flag = 2;
				}else{
					m_end_flag = 0;
				}
			}
			break;
		default:
			break;
		}

		// The frame follows the base position plus the animated offset, shifted by 90 and 50.
		if( m_frame != null ){
			m_frame.m_pos = new ValteRio.Math.Vector3(m_pos.x + m_basePos.m_pos.x + 90,
			                                             m_pos.y + m_basePos.m_pos.y + 50,
			                                      0);
		}
	}

	public void draw(){
		// A 720 by 480 rectangle drawn with no texture path and an alpha argument of 0.25, so it
		// tints the whole screen behind the popup.
		ValteRio2DManager.drawSprite(
				string.Empty, 0, 0, 720, 480, 0,
				ValteRio.Math.Matrix44.createTranslate(0, 0, m_pos.z), 
				0, 0, 0, 0.25f, 0, 0, 1, 1, false, false
				);
		if( m_anim_01 != null ){
			m_anim_01.m_pos.Set(m_pos.x + m_basePos.m_pos.x, m_pos.y + m_basePos.m_pos.y, m_pos.z + m_basePos.m_pos.z);
			m_anim_01.Update();
			m_anim_01.Draw();
		}
		m_frame.draw();
	}

	/// <summary>
	/// Input is ignored while sliding in. No or back is tested before yes, so both in one frame
	/// count as a cancel. The feedback animation is created only once, but a later press still
	/// overwrites m_push_no.
	/// </summary>
	public int listMain(ValteRioInput input){
		if( m_mode == 0 ){
			return 0;
		}
		if( m_no.isTouchUp(input) || input.isBackKey() ){
			ValteRioDebugLogSystem.debugLog("取消");
			if( m_anim_02 == null ){
				m_anim_02 = new SpriteAnimeObject();
				m_anim_02.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/kyouka.bytes");
				m_anim_02.ChangeSeq(17);
				m_anim_02.m_pos.Set( 310, m_frame.HeightMax - 60, 0 );
			}
			m_push_no = 2;
			return 0;
		}
		if( m_yes.isTouchUp(input) ){
			ValteRioDebugLogSystem.debugLog("確定");
			if( m_anim_02 == null ){
				m_anim_02 = new SpriteAnimeObject();
				m_anim_02.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/kyouka.bytes");
				m_anim_02.ChangeSeq(17);
				m_anim_02.m_pos.Set( 110, m_frame.HeightMax - 60, 0 );
			}
			m_push_no = 1;
			return 0;
		}

		return 0;
	}
	
	/// <summary>
	/// Each thumbnail is drawn only when the frame reports its 0 to 80 vertical band as in view.
	/// The buttons sit 60 above the bottom of the content, at x 110 and 310, the same spots where
	/// the feedback animation is placed.
	/// </summary>
	public void listDraw(ValteRio.Math.Vector3 scroll){
		for(int i=0; i<m_thumbnailObjList.Count; ++i){
			if( m_frame.drawScope(m_thumbnailObjList[i].m_pos.y, m_thumbnailObjList[i].m_pos.y + 80) ){
				m_thumbnailObjList[i].draw(m_basePos.m_pos.y);
			}
		}

		m_yes.Pos.Set( m_pos.x + m_basePos.m_pos.x + 110, m_pos.y + m_basePos.m_pos.y + ( m_frame.HeightMax - 60 ), 0 );
		m_yes.draw();
		m_no.Pos.Set( m_pos.x + m_basePos.m_pos.x + 310, m_pos.y + m_basePos.m_pos.y + ( m_frame.HeightMax - 60 ), 0 );
		m_no.draw();
		if( m_anim_02 != null ){
			m_anim_02.Update();
			m_anim_02.Draw();
		}
	}
}
