/*
 * Two screen objects for selling items in one batch. BlockSale2_overlap hands main, draw, exit and
 * end checks to a BlockSale2 instance built from the menu scene, a type and a list of item ids,
 * and builds a new one on init and on restore. BlockSale2_present is the confirmation screen. On
 * _init it lays out a thumbnail for each item in a scrolling frame and sums the costs. In _main, a
 * button press plays an effect and then opens a yes/no dialog. On yes, it asks for a ticket and
 * sends a disposal request. If the server reports success, it stores the capital from the server,
 * sets issell and shows a sold dialog, and endFunc passes issell to the callback given at
 * construction.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

//-------------------------------------
//
//
//-------------------------------------
/// <summary>
/// 一次販賣オブジェクト
/// </summary>
public class BlockSale2_overlap : GGeneObjectInterface
{
	/// <summary>
	/// Replaced with a new BlockSale2 in _init and _restoreAnimeStartFunc, so code holding an
	/// earlier reference keeps the old instance.
	/// </summary>
	public BlockSale2 obj;
	
	private MenuScene m;
	private int type;
	private List<string> itemid;

	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public BlockSale2_overlap(MenuScene _m, int _type, List<string> _itemid)
	{
		m = _m;
		type = _type;
		itemid = _itemid;
		obj = new BlockSale2(m, type, itemid);
	}

	//----------------------------------
	public override bool _isInOutAnimetionEnd()
	{
		bool res = true;
		
		// The two flags come from the base class; while either is set, the in/out animation counts
		// as finished only when the wrapped BlockSale2 reports isEnd, and otherwise the base rule
		// applies.
		if(this.m_return_end_mode || this.m_add_scene_out_mode)
		{
			return obj.isEnd() == res;
		}
		return base._isInOutAnimetionEnd();
	}

	//-------------------------------------
	//
    //初期化
	//-------------------------------------
	/// <summary>
	/// 起動時初期化
	/// </summary>
	public override void _init()
	{
		obj = new BlockSale2(m, type, itemid);	//★こっちじゃないとだめみたい＼(^o^)／
	}
	//-------------------------------------
	//
    //更新
	//-------------------------------------
	/// <summary>
	/// 更新処理
	/// </summary>
	public override void _main(ValteRioInput input)
	{
		// The wrapped object runs its frame first, and only then is its end state read, so m_end
		// is raised in the same frame the inner screen finishes.
		obj.main(input);
		
		if (obj.isEnd())
		{
			m_end = true;
			return;
		}
	}

	//-------------------------------------
	//
    //描画
	//-------------------------------------
	/// <summary>
	/// 描画処理
	/// </summary>
	public override void _draw()
	{
		obj.draw();
	}

	//-------------------------------------
	//
    //戻る時
	//-------------------------------------
	/// <summary>
	/// 戻るとき
	/// </summary>
	public override void _returnAnimeStartFunc()
	{	
		// The inner object is told to exit before the base return animation starts.
		obj.exit();
		base._returnAnimeStartFunc();
	}
	
	public override int getDrawState()
	{
		return 16;	//前に出すやつ
	}

	//-------------------------------------
	//
    //戻る時
	//-------------------------------------
	/// <summary>
	/// 戻るとき
	/// </summary>
	public override void _restoreAnimeStartFunc()
	{
		obj = new BlockSale2(m, type, itemid);	//★こっちじゃないとだめみたい＼(^o^)／
		base._restoreAnimeStartFunc();
	}
	
	public override string getGuidanceText()
	{
		return "一次販賣畫面";
	}
}

//-------------------------------------
//
//
//-------------------------------------
/// <summary>
/// 一次販賣プレゼントオブジェクト
/// </summary>
public class BlockSale2_present : GGeneObjectInterface
{
	//定数化。
	public Vector2 m_anim_offset = new Vector2(0f, 0f);
	
    //-------------------------------------
    //
    //
    //-------------------------------------
    /// <summary>
    /// ブロック販賣データ。
    /// </summary>
	public class BlockSale_present_data
	{
		/// <summary>
		/// m_id is what goes into the disposal request, m_card_id picks the thumbnail image, m_rare
		/// of 3 or more triggers the rare warning, and m_type picks the thumbnail kind and layout
		/// in _init.
		/// </summary>
		public string m_id;
		public int m_card_id;
		public Int16 m_level;
		public byte m_rare;
		public int m_cost;			//ブロック購入価格
		public int m_type;			//リストタブを合わせた種別

		public BlockSale_present_data()
		{

		}
		//-------------------------------------
    	//
    	//
    	//-------------------------------------
		/// <summary>
    	/// BlockSale_present_dataのインスタンスを生成する。
    	/// </summary>
		/// <returns>
		/// BlockSale_present_dataのインスタンス。
		/// </returns>
		/// <param name='card_id'>
		/// Card_identifier.
		/// </param>
		public static BlockSale_present_data create(string id, int card_id, Int16 level, byte rare, int cost, int type)
		{
			// Fills every field through an object initializer on the parameterless constructor.
			return new BlockSale_present_data(){m_id = id, m_card_id = card_id, m_level = level, m_rare = rare, m_cost = cost, m_type = type};
		}
	}

    //-------------------------------------
    //
    //
    //-------------------------------------
    /// <summary>
    /// ブロック販賣プレゼントデータ。
    /// </summary>
	private List<BlockSale_present_data> m_item_list = new List<BlockSale_present_data>();
	
	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// ビルボードオブジェクトリスト。
	/// </summary>
	private List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
	
	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// ウィンドフレームオブジェクト。
	/// </summary>
	private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
	
	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// ベースオブジェクト。
	/// </summary>
	private SpriteAnimeObject m_baseObj = new SpriteAnimeObject();
	
	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// タイトルオブジェクト。
	/// </summary>
	private SpriteAnimeObject m_title = new SpriteAnimeObject();
	
	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// 総数表示用オブジェクト。
	/// </summary>
	private SpriteAnimeObject m_storage_num = new SpriteAnimeObject();

	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// コール用オブジェクト。
	/// </summary>
	private SpriteAnimeObject m_operator = new SpriteAnimeObject();
	
	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// 確定ボタン。
	/// </summary>
	private ValteRioTouchButton m_decision_button;
	
	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// 取消ボタン。
	/// </summary>
	private ValteRioTouchButton m_cancel_button;
	
	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// レアウォーニングバー。
	/// </summary>
	private SpriteAnimeObject m_rare_bar = new SpriteAnimeObject();
	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// メッセージオブジェクト。
	/// </summary>
	private SpriteAnimeObject m_messageObj = new SpriteAnimeObject();//３Ｄのじゃないよ!!
	
	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// レアチェック。
	/// </summary>
	private byte m_rarecheck = 0;
	
	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// キャピタル。
	/// </summary>
	private int m_captal = 0;
	
	//-------------------------------------
	//
    //
	//-------------------------------------
	/// <summary>
	/// メッセージ。
	/// </summary>
	private ValteRioFontSystem.ValteRioStringData[] m_message = null;
	
	public delegate void Callback(bool yes_no);
	/// <summary> 必要コールバック簿 </summary>
	public Callback endcall;

	//-------------------------------------
	//コンストラクタ
	//-------------------------------------
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public BlockSale2_present(List<BlockSale_present_data> _itemlist, Callback _endcall)
	{
		// The caller's list is kept by reference, so changes made to it later show in the count,
		// the layout built by _init and the request.
		m_item_list = _itemlist;
		endcall = _endcall;
	}

	//-------------------------------------
	//
    //初期化
	//-------------------------------------
	/// <summary>
	/// 起動時初期化
	/// </summary>
	public override void _init()
	{
		// Both totals are reset here because _init rebuilds them from the list.
		m_rarecheck = 0;
		m_captal=0;
		// Layout cursor for the next thumbnail, moved in steps of 80.5 for most kinds and 125.5
		// for ships, with new rows 80.5 lower.
		Vector2 l_thumb_pos = new Vector2(0,0);
		//リストデータ作成。
		if(m_item_list != null)
		{
			for(int i = 0; i < m_item_list.Count; i++)
			{
				// One item with rarity 3 or higher is enough to switch on the rare warning bar and
				// the longer dialog text.
				if(m_item_list[i].m_rare >= 3)
				{
					m_rarecheck = 1;
				}
				switch(m_item_list[i].m_type)
				{
					case 1:
						// The first item always stays at (0,0); each later item moves the cursor
						// based on the previous item's type.
						if (i != 0)
						{
							// A non-ship after a ship starts a new row. Otherwise the cursor steps
							// 80.5 right until x reaches 242. Example with five units: x is 0,
							// 80.5, 161, 241.5, 322, and the sixth drops to x 0, y 80.5.
							if (m_item_list[i-1].m_type == 2)
							{
								l_thumb_pos.x = 0;
								l_thumb_pos.y += 80.5f;
							}
							else
							{
								if (l_thumb_pos.x >= 242f)
								{
									l_thumb_pos.x = 0;
									l_thumb_pos.y += 80.5f;
								}
								else
								{
									l_thumb_pos.x += 80.5f;
								}
							}
						}

						// Each thumbnail is built from the kind's path helper, sized and
						// positioned, and has its button disabled before it is added to the list
						// drawn by listDraw.
						ThumbnailObject l_thumbUnit = ThumbnailObject.createObject( GameParameter.createUnitThumbnailPath( m_item_list[i].m_card_id ) );
						l_thumbUnit.addLvIcon(m_item_list[i].m_level);
						l_thumbUnit.setImageSize( 75, 75 );
						l_thumbUnit.m_pos = new Vector3( l_thumb_pos.x, l_thumb_pos.y );
						l_thumbUnit.m_button.m_active = false;
						m_thumbnailObj.Add( l_thumbUnit );

						break;
					case 2:
						if (i != 0)
						{
							// Ships take their own rows: a ship after any non-ship starts a new
							// row. Ship steps of 125.5 give x 0, 125.5, 251, so the fourth ship
							// wraps to a new row.
							if (m_item_list[i-1].m_type != 2)
							{
								l_thumb_pos.x = 0;
								l_thumb_pos.y += 80.5f;
							}
							else
							{
								if (l_thumb_pos.x >= 242f)
								{
									l_thumb_pos.x = 0;
									l_thumb_pos.y += 80.5f;
								}
								else
								{
									l_thumb_pos.x += 125.5f;
								}
							}
						}

						ThumbnailObject l_thumbShip = ThumbnailObject.createObject( GameParameter.createShipThumbnailPath( m_item_list[i].m_card_id ) );
						l_thumbShip.addLvIcon(m_item_list[i].m_level);
						l_thumbShip.setImageSize( 120, 60 );
						// The 120 by 60 ship image is placed 7.5 lower than the row's y.
						l_thumbShip.m_pos = new Vector3( l_thumb_pos.x, l_thumb_pos.y + 7.5f );
						l_thumbShip.m_button.m_active = false;
						m_thumbnailObj.Add( l_thumbShip );
						break;
					case 3:
						if (i != 0)
						{
							if (m_item_list[i-1].m_type == 2)
							{
								l_thumb_pos.x = 0;
								l_thumb_pos.y += 80.5f;
							}
							else
							{
								if (l_thumb_pos.x >= 242f)
								{
									l_thumb_pos.x = 0;
									l_thumb_pos.y += 80.5f;
								}
								else
								{
									l_thumb_pos.x += 80.5f;
								}
							}
						}

						ThumbnailObject l_thumbChara = ThumbnailObject.createObject( GameParameter.createCharaThumbnailPath( m_item_list[i].m_card_id ) );
						l_thumbChara.addLvIcon(m_item_list[i].m_level);
						l_thumbChara.setImageSize( 75, 75 );
						l_thumbChara.m_pos = new Vector3( l_thumb_pos.x, l_thumb_pos.y );
						l_thumbChara.m_button.m_active = false;
						m_thumbnailObj.Add( l_thumbChara );
						break;
					case 4:
						if (i != 0)
						{
							if (m_item_list[i-1].m_type == 2)
							{
								l_thumb_pos.x = 0;
								l_thumb_pos.y += 80.5f;
							}
							else
							{
								if (l_thumb_pos.x >= 242f)
								{
									l_thumb_pos.x = 0;
									l_thumb_pos.y += 80.5f;
								}
								else
								{
									l_thumb_pos.x += 80.5f;
								}
							}
						}

						// Option parts, and the item and special kinds below, get no level icon,
						// unlike units, ships and characters.
						ThumbnailObject l_thumbOption = ThumbnailObject.createObject( GameParameter.createOptionPartThumbnailPath( m_item_list[i].m_card_id ) );
						l_thumbOption.setImageSize( 75, 75 );
						l_thumbOption.m_pos = new Vector3( l_thumb_pos.x, l_thumb_pos.y );
						l_thumbOption.m_button.m_active = false;
						m_thumbnailObj.Add( l_thumbOption );
						break;
					case 5:
						if (i != 0)
						{
							if (m_item_list[i-1].m_type == 2)
							{
								l_thumb_pos.x = 0;
								l_thumb_pos.y += 80.5f;
							}
							else
							{
								if (l_thumb_pos.x >= 242f)
								{
									l_thumb_pos.x = 0;
									l_thumb_pos.y += 80.5f;
								}
								else
								{
									l_thumb_pos.x += 80.5f;
								}
							}
						}

						ThumbnailObject l_thumbItem = ThumbnailObject.createObject( GameParameter.createItemThumbnailPath( m_item_list[i].m_card_id) );
						l_thumbItem.setImageSize( 75, 75 );
						l_thumbItem.m_pos = new Vector3( l_thumb_pos.x, l_thumb_pos.y );
						l_thumbItem.m_button.m_active = false;
						m_thumbnailObj.Add( l_thumbItem );
						break;
					// All these type values share the special thumbnail path and the 80.5 step;
					// types not listed in the switch, such as 7, get no thumbnail and leave the
					// cursor unchanged, but their cost is still added below.
					case 6:
					case 8:
					case 9:
					case 10:
					case 11:
					case 12:
					case 13:
					case 14:
					case 15:
					case 16:
						if (i != 0)
						{
							if (m_item_list[i-1].m_type == 2)
							{
								l_thumb_pos.x = 0;
								l_thumb_pos.y += 80.5f;
							}
							else
							{
								if (l_thumb_pos.x >= 242f)
								{
									l_thumb_pos.x = 0;
									l_thumb_pos.y += 80.5f;
								}
								else
								{
									l_thumb_pos.x += 80.5f;
								}
							}
						}

						ThumbnailObject l_thumbSpecial = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( m_item_list[i].m_card_id ) );
						l_thumbSpecial.setImageSize( 75, 75 );
						l_thumbSpecial.m_pos = new Vector3( l_thumb_pos.x, l_thumb_pos.y );
						l_thumbSpecial.m_button.m_active = false;
						m_thumbnailObj.Add( l_thumbSpecial );
						break;
				}

				// Every item's cost is added, whatever its type.
				m_captal += (int)m_item_list[i].m_cost;
			}

			// Bar text: the sale total, then the current capital, then the projected capital,
			// current plus total, passed through CLAMP with 99999999 and 0. It is set only when
			// the list is non-null; otherwise m_message stays null and _draw skips it.
			ValteRioFontSystem.ValteRioStringData[] l_message =
			{
				GameParameter.T((int)m_captal + "CAPITAL、確定進行販賣嗎？", 1, Color.white),
				GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(), 1, Color.cyan),
				GameParameter.T("CAPITAL >> ", 1, Color.white),
				GameParameter.T( ValteRio.Math.Common.CLAMP(99999999,0,(int)(GlobalDatas.m_userdata.m_capital + m_captal)).ToString(), 1, Color.red),
				GameParameter.T("CAPITAL", 1, Color.white)
			};
			
			m_message = l_message;
		}

		//フレーム表示登録とか。
		m_frame.addObject( new ValteRioCallBackObject(listMain, listDraw) );

		// Only the frame uses both parts of m_anim_offset; the other parts drawn in _draw shift by
		// its x alone.
		m_frame.m_pos = new ValteRio.Math.Vector3(247 + m_anim_offset.x, 100 + m_anim_offset.y, 0);
		m_frame.WidthMax = 435;
		// The scroll height is the bottom of the last row, or 270 if larger. Example: two rows put
		// the last y at 80.5, and 80.5 + 80.5 = 161 < 270, so HeightMax is 270 and nothing
		// scrolls.
		m_frame.HeightMax = l_thumb_pos.y + 80.5f > 270 ? l_thumb_pos.y + 80.5f : 270;
		m_frame.Width = 435;
		m_frame.Height = 270;
		m_frame.drawScrollBerWidth = false;
		m_frame.drawScrollBerHeight = true;
		// The frame colour has alpha 0.
		m_frame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0);

		//animeを全部読み込む。
		setOBJ();
	}

	//------------------------------
	private void setOBJ()
	{
		// Every part is loaded from the same list2.bytes file and told apart by sequence number;
		// each button uses one sequence for both touched and untouched states, 61 for decision and
		// 60 for cancel.
		SpriteAnimeObject l_decision = new SpriteAnimeObject();
		l_decision.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
		l_decision.ChangeSeq( 61 );
	
		m_decision_button = new ValteRioTouchButton();
		m_decision_button.setSpriteAnime( l_decision, 0, 0, false, false );
		m_decision_button.Height = 40;
		m_decision_button.Width = 90;
		m_decision_button.noTouchIndex = 61;
		m_decision_button.onTouchIndex = 61;
		m_decision_button.Pos = new Vector3( 475, 390, 0.0f );
		m_decision_button.m_touchSe = (int)LocalSaveData.USER_SE.CURSOL_ON;


		SpriteAnimeObject l_cancel = new SpriteAnimeObject();
		l_cancel.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
		l_cancel.ChangeSeq( 60 );
		
		m_cancel_button = new ValteRioTouchButton();
		m_cancel_button.setSpriteAnime( l_cancel, 0, 0, false, false );
		m_cancel_button.Height = 40;
		m_cancel_button.Width = 90;
		m_cancel_button.noTouchIndex = 60;
		m_cancel_button.onTouchIndex = 60;
		m_cancel_button.Pos = new Vector3( 578, 390, 0.0f );
		m_cancel_button.m_touchSe = (int)LocalSaveData.USER_SE.CURSOL_CANCEL;
		
		// The warning bar file is loaded only when _init found a rare item.
		if (m_rarecheck == 1)
		{
			m_rare_bar = new SpriteAnimeObject();
			m_rare_bar.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/rare2.bytes" );
			m_rare_bar.ChangeSeq( 0 );
			m_rare_bar.m_pos.Set(0, 0, 0);
		}
		
		m_messageObj = new SpriteAnimeObject();
		m_messageObj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
		m_messageObj.ChangeSeq(7);
		m_messageObj.m_pos.Set(40, 383, 0);

		m_baseObj = new SpriteAnimeObject();
		m_baseObj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
		m_baseObj.ChangeSeq(6);
		m_baseObj.m_pos.Set(0, 0, 0);
		
		m_title = new SpriteAnimeObject();
		m_title.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
		m_title.ChangeSeq(27);
		m_title.m_pos.Set(40, 55, 0);
		
		// No sequence is set here because _draw picks one per digit through
		// drawSetSequenceAndTime.
		m_storage_num = new SpriteAnimeObject();
		m_storage_num.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
	}
	
	
	//CautionObjectを使う
	private bool button_ok_flage=false;
	/// <summary>
	/// Press state: a button press sets waitanime and its own flag and plays buttoneffect, and
	/// _main acts on the press only once that effect ends. extraText replaces the guidance text
	/// while a dialog is open.
	/// </summary>
	private SpriteAnimeObject buttoneffect;
	private bool button_cancel_flage=false;
	private bool waitanime=false;
	private string extraText = string.Empty;
	
	//-------------------------------------
	//
    //更新
	//-------------------------------------
	/// <summary>
	/// 更新処理
	/// </summary>
	public override void _main(ValteRioInput input)
	{
		//確定ボタンの凸型のスクロールバー出現ばいよ！
		if( m_frame.m_scroll.y + m_frame.Height + 10 >= m_frame.HeightMax )
		{
			// Decision is enabled only when the list is scrolled to within 10 of its end. Example:
			// HeightMax 400 and Height 270 need scroll.y of at least 120; with HeightMax 270 it is
			// enabled at once.
			m_decision_button.m_active = true;
			m_decision_button.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
		}
		else
		{
			m_decision_button.m_active = false;
			m_decision_button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
		}
		// The decision press effect has finished, so the press state is cleared and the
		// confirmation dialog opens.
		if(button_ok_flage == true && buttoneffect.isEnd())
		{
			this.waitanime = false;
			this.button_ok_flage = false;
			this.buttoneffect = null;
			
			extraText = "販賣請選[是]、不販賣時請[不是]。";
			
			ValteRioFontSystem.ValteRioStringData[] l_message;
			// The rare variant puts two red warning lines before the same total and projected
			// capital lines.
			if(m_rarecheck == 1)
			{
				ValteRioFontSystem.ValteRioStringData[] l_message_rare =
				{
					GameParameter.T("※※注意※※", 1, Color.red),
					GameParameter.T("\nRARE以上的卡片選取中。", 1, Color.red),
					GameParameter.T("\n" + m_captal + "CAPITAL確定進行販賣嗎？", 1, Color.white),
					GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(), 1, Color.yellow),
					GameParameter.T("CAPITAL >> ", 1, Color.white),
					GameParameter.T( ValteRio.Math.Common.CLAMP(99999999,0,(int)(GlobalDatas.m_userdata.m_capital + m_captal)).ToString(), 1, Color.red),
					GameParameter.T("CAPITAL", 1, Color.white)
				};
				l_message = l_message_rare;
			}
			else
			{
				ValteRioFontSystem.ValteRioStringData[] l_message_default =
				{
					GameParameter.T((int)m_captal + "CAPITAL確定進行販賣嗎？", 1, Color.white),
					GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(), 1, Color.yellow),
					GameParameter.T("CAPITAL >> ", 1, Color.white),
					GameParameter.T( ValteRio.Math.Common.CLAMP(99999999,0,(int)(GlobalDatas.m_userdata.m_capital + m_captal)).ToString(), 1, Color.red),
					GameParameter.T("CAPITAL", 1, Color.white)
				};
				l_message = l_message_default;
			}
			
			// On no, only the guidance override is cleared; waitanime was already reset above, so
			// both buttons can be pressed again.
			CautionObjectYesNo.createAddObject(
				// はい
				delegate(){
					extraText = string.Empty;
					// On Yes the sale request is queued. issell is set only when the server
					// reports the sale done, and endFunc later reports that value to the caller.
					Disposel();
				},
				// いいえ
				delegate(){
					extraText = string.Empty;
				},
				l_message
			);
			// Returning here skips the frame update and the button checks for this frame.
			return;
		}
		// waitanime blocks a second press of either button while an effect is running; the effect
		// is shown at the button's position.
		if(m_decision_button.isTouchUp(input) && !waitanime)
		{
			waitanime = true;
			button_ok_flage = true;
			buttoneffect = new SpriteAnimeObject();
			buttoneffect.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
			buttoneffect.ChangeSeq(1);
			buttoneffect.m_pos = m_decision_button.Pos;
			buttoneffect.m_scale = new Vector3(1,1,1);
			buttoneffect.Update();
		}
		// When the cancel effect ends, the screen starts its return animation with no sale; issell
		// stays false.
		if(button_cancel_flage == true && buttoneffect.isEnd())
		{
			waitanime = false;
			button_cancel_flage = false;
			buttoneffect = null;
			_returnAnimeStartFunc();
			return;
		}
		if(m_cancel_button.isTouchUp(input) && !waitanime)
		{
			waitanime = true;
			button_cancel_flage = true;
			buttoneffect = new SpriteAnimeObject();
			buttoneffect.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
			buttoneffect.ChangeSeq(1);
			buttoneffect.m_pos = m_cancel_button.Pos;
			buttoneffect.m_scale = new Vector3(1,1,1);
			buttoneffect.Update();
		}
		
		
		// The frame updates last, so the scroll read at the top of the next frame includes this
		// frame's input.
		m_frame.main(input);
	}
	
	//-------------------------------------
	//
    //描画
	//-------------------------------------
	/// <summary>
	/// 描画処理
	/// </summary>
	public override void _draw()
	{
		//ベース。
		if(m_baseObj != null )
		{
			// Parts are drawn back to front: base, title, count, operator picture, list frame,
			// buttons, message bar, rare bar, then the press effect on top.
			m_baseObj.m_pos.Set( 0 + m_anim_offset.x, 0, 0 );
			m_baseObj.Update();
			m_baseObj.Draw();
		}

		//タイトル。
		if(m_title != null )
		{
			m_title.m_pos.Set( 40 + m_anim_offset.x, 55, 0 );
			m_title.Update();
			m_title.Draw();
		}
			
		//総数。
		if(m_storage_num != null )
		{
			// Digits are drawn as sequence digit + 9, after sequence 8 at x 555. Example: 27 items
			// give digits 0, 2, 7, so sequences 9, 11, 16 at x 510, 525, 540.
			m_storage_num.drawSetSequenceAndTime( 8,0,ValteRio.Math.Matrix44.createTranslate( 555 + m_anim_offset.x, 65, 0 ) );

			int num = m_item_list.Count;
			m_storage_num.drawSetSequenceAndTime( (short)(num / 100 + 9),0,ValteRio.Math.Matrix44.createTranslate( 510 + m_anim_offset.x, 65, 0 ) );
			num %= 100;
			m_storage_num.drawSetSequenceAndTime( (short)(num / 10 + 9),0,ValteRio.Math.Matrix44.createTranslate( 525 + m_anim_offset.x, 65, 0 ) );
			num %= 10;
			m_storage_num.drawSetSequenceAndTime( (short)(num + 9),0,ValteRio.Math.Matrix44.createTranslate( 540 + m_anim_offset.x, 65, 0 ) );

			// The second number is fixed at 30 and drawn the same way at x 570, 585, 600.
			int maxBox = 30;
			m_storage_num.drawSetSequenceAndTime( (short)(maxBox / 100 + 9),0,ValteRio.Math.Matrix44.createTranslate( 570 + m_anim_offset.x, 65, 0 ) );
			maxBox %= 100;
			m_storage_num.drawSetSequenceAndTime( (short)(maxBox / 10 + 9),0,ValteRio.Math.Matrix44.createTranslate( 585 + m_anim_offset.x, 65, 0 ) );
			maxBox %= 10;
			m_storage_num.drawSetSequenceAndTime( (short)(maxBox + 9),0,ValteRio.Math.Matrix44.createTranslate( 600 + m_anim_offset.x, 65, 0 ) );
		}
		
		//コール
		if(LocalSaveData.getOperator() == 19)//げむひと
		{
			// The operator picture is the same sprite scaled 1.35, and operator 19 is placed at x
			// -4.8 instead of -44.8.
			ValteRio2DManager.drawSprite( 
			                         GameParameter.createOperatorPath(LocalSaveData.getOperator()),
			                         0,-272,
			                         256,0,
			                         0,
			                         ValteRio.Math.Matrix44.createScale(1.35f,1.35f,1.0f)* ValteRio.Math.Matrix44.createTranslate(-4.8f + m_anim_offset.x,480,0),
			                         0.5f,0.5f,0.5f,1,
			                         0,0,1,1,
			                         false,false
			                         );
		}
		else
		{
			ValteRio2DManager.drawSprite( 
			                         GameParameter.createOperatorPath(LocalSaveData.getOperator()),
			                         0,-272,
			                         256,0,
			                         0,
			                         ValteRio.Math.Matrix44.createScale(1.35f,1.35f,1.0f)* ValteRio.Math.Matrix44.createTranslate(-44.8f + m_anim_offset.x,480,0),
			                         0.5f,0.5f,0.5f,1,
			                         0,0,1,1,
			                         false,false
			                         );
		}


		//リスト
		m_frame.draw();
		
		//ボタン
		if(m_decision_button != null)
		{
			m_decision_button.draw();
		}
		if(m_cancel_button != null)
		{
			m_cancel_button.draw();
		}
		
		//メッセージ
		if(m_messageObj != null)
		{
			m_messageObj.Update();
			m_messageObj.Draw();
		}
		if(m_message != null)
		{
			// The text from _init is drawn at y 390, beside the message bar placed at y 383.
			ValteRio2DManager.drawText( 60 + m_anim_offset.x,390,0,TextAnchor.UpperLeft, m_message );
		}
		
		//レアバー
		if(m_rare_bar != null)
		{
			m_rare_bar.Update();
			m_rare_bar.Draw();
		}
		
		//押下chack用
		if(buttoneffect != null)
		{
			// The effect is updated here as well, which moves it forward so _main can see isEnd.
			buttoneffect.Update();
			buttoneffect.Draw();
		}
	}
	
	public override string getGuidanceText()
	{
		// A dialog's guidance, set in _main or setCautionSingleCapital, takes priority over the
		// default text.
		if(!string.IsNullOrEmpty(extraText))
		{
			return extraText;
		}
		return "[確定]進行選擇可以一次販賣。不販賣時請[取消]。";
	}
	
	/// <summary>
	/// Set only in the success handler of the disposal request.
	/// </summary>
	private bool issell = false;

	public override void endFunc()
	{
		// The caller gets true only after the server confirmed the sale, that is on the OK of
		// the sold dialog. A cancel, also after a refused or failed sale, reports false.
		endcall(issell);
		base.endFunc();
	}

	private void Disposel()
	{
		// The ticket thread is passed ahead of the disposal thread, and the disposal setup reads
		// the ticket through LocalSaveData.getTicketID.
		MenuScene.m_instance.connectStart(
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS), 
			createDisposelThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS)
		);
		return;
	}
	
	private NetworkThreadObject createDisposelThread(bool dummy = true)
	{
		// Ids and total are collected when the thread object is made, and the setup delegate below
		// uses these values.
		List<string> ids = new List<string>();
		int capital = 0;
		
		ValteRioDebugLogSystem.debugLog("[一次販賣]----------------------");
		for(int i=0;i<m_item_list.Count;i++)
		{
			ids.Add( m_item_list[i].m_id );
			capital += m_item_list[i].m_cost;
			ValteRioDebugLogSystem.debugLog("m_id:"+m_item_list[i].m_id+" m_card:"+m_item_list[i].m_card_id+" capital:"+m_item_list[i].m_cost);
		}
		ValteRioDebugLogSystem.debugLog("合計CAPITAL:"+capital);
		ValteRioDebugLogSystem.debugLog("--------------------------------");
		return new NetworkThreadObject(
			// セットアップ
			delegate{
				PrilaLio.GameConnectProt.disposal_present_Q query
					= new PrilaLio.GameConnectProt.disposal_present_Q();
				query.user_id = (int)GlobalDatas.m_userdata.m_userID;		//☆ユーザーＩＤ
				query.ticket_id = LocalSaveData.getTicketID();				//★チケット
				query.num = (short)ids.Count;
				query.disposal_list = ids.ToArray();
				// The capital field is set to the summed item costs collected above.
				query.capital = capital;									//★通信前キャピタル

				return query;
			},
			// 成功
			MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase _r){
				// A null response or a success value other than 1 leaves capital, ticket and
				// issell untouched, so endFunc later reports false.
				if(_r == null){
					return;
				}
				
				PrilaLio.GameConnectProt.disposal_present_R res = (PrilaLio.GameConnectProt.disposal_present_R)_r;
				
			    if(res.success != 1) {
			    	return;	//成功の可能性なし
			    }

				ValteRioDebugLogSystem.debugLog("-------------------------------------");
				ValteRioDebugLogSystem.debugLog("現在CAPITAL:" + GlobalDatas.m_userdata.m_capital);
				ValteRioDebugLogSystem.debugLog("通信前CAPITAL:" + GlobalDatas.m_userdata.m_capital);
				ValteRioDebugLogSystem.debugLog("ServerCAPITAL:" + res.capital);
				ValteRioDebugLogSystem.debugLog("差額:" + (res.capital - GlobalDatas.m_userdata.m_capital));
				ValteRioDebugLogSystem.debugLog("-------------------------------------");

				// The local capital is overwritten with the server's figure, not increased by the
				// local total; the debug lines above log the difference before this step.
				GlobalDatas.m_userdata.m_capital = res.capital;

				// The ticket is deleted only after a successful sale.
				LocalSaveData.deleteTicketID();
				issell = true;
				
				//購入エフェクト出すよー
				setCautionSingleCapital();

			}),
			// 失敗
			MenuScene.m_instance.createErrorCall(delegate(){
				return;
			}),
			// ダミー生成するか
			dummy
		);
	}
	
	public void setCautionSingleCapital()
	{
		// The sold dialog shows the capital as updated from the server response.
		extraText = "請選擇[OK]。";
		ValteRioFontSystem.ValteRioStringData[] l_message_default =
		{
			GameParameter.T("已賣出。\n", 1, Color.white),
			GameParameter.T( GlobalDatas.m_userdata.m_capital.ToString(), 1, Color.red),
			GameParameter.T("CAPITAL", 1, Color.white)
		};

		CautionObjectOk.createAddObject(
			// Ok
			delegate(){
				extraText = string.Empty;
				// Pressing OK starts the return, as cancel does, but after issell has been set.
				_returnAnimeStartFunc();
			},
			l_message_default
		);
	}
	
	//--------------------------
	//リストのスクロールと描画。
	//--------------------------
	public int listMain(ValteRioInput input)
	{
		// Registered with the frame as its update callback and does nothing; scrolling is left to
		// m_frame.main.
		return 0;
	}
	
	//-------------
	//描画処理。
	//-------------
	public void listDraw( ValteRio.Math.Vector3 scroll )
	{
		for(int i = 0; i < m_thumbnailObj.Count; i++)
		{
			// Only thumbnails whose span from y to y + 70 falls within the frame's drawScope are
			// drawn, each with its icon drawn after its image.
			if( m_frame.drawScope( m_thumbnailObj[i].m_pos.y, m_thumbnailObj[i].m_pos.y + 70 ) == true )
			{

				m_thumbnailObj[i].draw();
				m_thumbnailObj[i].drawIcon();		// レベルアイコン
			}
		}
	}
}
