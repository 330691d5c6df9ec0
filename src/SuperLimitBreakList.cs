/*
 * Shows a paged thumbnail grid of the player's owned MS, character or ship cards and lets the user
 * pick from it, in one of two modes set by the card type. Type 0 picks one base card through a
 * detail window. Any other type toggles material cards into a fixed number of slots. createList
 * fills one of three lists from GlobalDatas, SortManager orders that list and calls pageReset, and
 * pageReset rebuilds the thumbnails for the page starting at m_listStartNum and sets the paging
 * flags. Each frame, main gives input first to an open sort window, then to a drag or page-slide
 * animation, then to the m_main state machine, and finally enables the run button only when the
 * slots differ from the ones passed in. init must run before main or draw, because it creates the
 * guide object and assigns m_main and m_draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 超限界突破一覧.
/// </summary>
public class SuperLimitBreakList : MenuScene.MenuSubScene  {
	/// <summary>
	/// Index 0 is the run button position and index 1 the return button position; initFunc assigns
	/// them.
	/// </summary>
	public Vector3[]			ButtonPos = {new Vector3(630f, 180f, 0f), new Vector3(630f, 380f, 0f)};

	// ================================================================================
	// 定数宣言.
	// ================================================================================
	private const int			PAGEMAX_MS = 50;
	/// <summary>
	/// PAGEMAX_WS is the page size for ship lists, which are laid out two per row. PAGEMAX_MS
	/// serves both MS and character pages, and is also reused as a fixed 50-pixel vertical offset
	/// in the thumbnail and sort-button layout.
	/// </summary>
	private const int			PAGEMAX_WS = 20;
	
	// ---------------------------------------------
	// コールバック関数.
	// ---------------------------------------------
	/** 基底クラスのコールバック */
	public delegate void		CB_BaseCard( int tag, string id );
	/** 素材クラスのコールバック */
	public delegate void		CB_MaterialCard( List<string> idlist );


	/// <summary>
	/// Signature shared by m_main and m_draw, which are swapped at runtime.
	/// </summary>
	private delegate void		CallMain();
	
	// ソートステートのenum.
	private enum SORT : int
	{
		MS = 0,
		CHARA,
		SHIP,

		MAX,
	};
	
	/// <summary>
	/// Values index m_sortname2 and are stored in m_sortNo2. SortManager maps UP_Level to
	/// SortObject.SORT.DOWN and DOWN_Level to SORT.UP.
	/// </summary>
	private enum SORT2 : int
	{
		UP_Level = 0,
		DOWN_Level,

		MAX,
	};

	/// <summary>
	/// Values are cast to and from m_sortNo, so their order must match m_sortname. They must also
	/// match the kind numbers 0, 1 and 2 passed to DataBaseLimitBreak.searchInfo and read by
	/// listDraw.
	/// </summary>
	public enum TAG : int
	{
		MS = 0,
		CHARA,
		WS,
	};
	
	private MenuScene				m_manager;
	/// <summary>
	/// True when either page arrow is enabled; drawFunc draws both arrows only in that case.
	/// </summary>
	private bool					m_pageDrawFlag;
	private bool					m_prevpageFlag;
	private bool					m_nextpageFlag;
	
	/// <summary>
	/// In base mode this selects the list kind, and listMain casts it to TAG. m_sortNo2 selects the
	/// level order in material mode.
	/// </summary>
	private byte					m_sortNo;
	private byte					m_sortNo2;
	private TAG						m_tag;
	/// <summary>
	/// Holds the kind given to the constructor, while m_tag follows the user's later choices in the
	/// sort window.
	/// </summary>
	private TAG						m_basetag;
	/// <summary>
	/// 0 means base-card selection; the code treats any other value as material selection.
	/// </summary>
	private byte					m_cardType;
	
	private int						Seq;					// メインの段階 (10 は詳細)
	/// <summary>
	/// Absolute index into the current list of the last touched thumbnail; the detail-window
	/// callbacks read it at the moment they run.
	/// </summary>
	private int						m_listSelectNoNow;
	/// <summary>
	/// List index of the first thumbnail on the current page, always a multiple of ListViweMax.
	/// m_listStartNumPrev keeps the previous page's start so deleteTextrue can free that page's
	/// textures.
	/// </summary>
	private int						m_listStartNum;
	private int						m_listStartNumPrev;
	
	// ---------------------------------------------
	// 追加.
	// ---------------------------------------------
	private int						m_targetId;
	/// <summary>
	/// Minimum level a material card needs; m_must_num is both the number of material slots and the
	/// cap on how many can be filled.
	/// </summary>
	private int						m_must_level;
	private int						m_must_num;
	/// <summary>
	/// init sets this to a one-shot delegate that replaces itself with mainFunc, so mainFunc first
	/// runs on the second frame after init.
	/// </summary>
	private	CallMain				m_main;
	private	CallMain				m_draw;
	
	/// <summary>
	/// touchSlideFonc acts only while this is 1, and sideSlideFunc resets it to 0 when a slide
	/// finishes.
	/// </summary>
	private byte					m_movemode;
	/// <summary>
	/// Last touch position, used to compute the per-frame drag delta in touchSlideFonc.
	/// </summary>
	private Vector2					m_keepInputPos;
	
	/// <summary>
	/// While true, main runs sideSlideFunc instead of the state machine.
	/// </summary>
	private bool					m_sideSlideFlag;
	/// <summary>
	/// 0 slides toward the next page, 1 toward the previous page, and 2 returns the frame to the
	/// centre.
	/// </summary>
	private int						m_sideSlideMode;
	/// <summary>
	/// On release, the last touch x is subtracted from this value. A result of 200 or more turns to
	/// the next page; -200 or less turns to the previous page.
	/// </summary>
	private float					m_sideStartPosX;
	
	/// <summary>
	/// Sort selection window. While it is non-null it takes all input in main, and drawFunc draws
	/// it on top.
	/// </summary>
	private SelectWindowObject		m_selectWindowObj;
	/// <summary>
	/// m_sortname is indexed by m_sortNo in base mode, and m_sortname2 by m_sortNo2 in material
	/// mode.
	/// </summary>
	private string[]				m_sortname		= {"ＭＳ清單", "角色清單", "戰艦清單"};
	private string[]				m_sortname2		= {"等級高到低順序", "等級低到高順序"};
	private int						ListViweMax		= PAGEMAX_MS;
	/// <summary>
	/// Page numbers are 1-based; m_pageNumMax is kept at 1 or more.
	/// </summary>
	private int						m_pageNumNow	= 1;
	private int						m_pageNumMax	= 1;
	
	/// <summary>
	/// Server item id of the base card. checkSelectCard treats it as already taken, and material
	/// mode greys it out and ignores taps on it.
	/// </summary>
	private string					m_mainCardId 		= "0";
	/// <summary>
	/// Fixed-length slots of server item ids, where "-1" marks an empty slot. m_comparisonList is
	/// the initial snapshot that main compares against each frame.
	/// </summary>
	private List<string>			m_selectCardList 	= new List<string>();
	private List<string>			m_comparisonList 	= new List<string>();

	/// <summary>
	/// The larger of the list count and the storage capacity; used only to size the frame height in
	/// initFunc.
	/// </summary>
	private int						m_storage;

	/// <summary>
	/// Latest input, stored by main for mainFunc and touchSlideFonc.
	/// </summary>
	protected ValteRioInput				m_input;
	
	private GuideObject				m_guideObj;
	
	private ValteRioTouchButton			m_runbutton		= new ValteRioTouchButton();
	private ValteRioTouchButton			m_returnbutton	= new ValteRioTouchButton();
	
	private ValteRioTouchButton			m_prevpagebutton= new ValteRioTouchButton();
	private ValteRioTouchButton			m_nextpagebutton= new ValteRioTouchButton();
	
	public  ValteRioTouchButton			m_sortbutton1	= new ValteRioTouchButton();
	public  ValteRioTouchButton			m_sortbutton2	= new ValteRioTouchButton();
	
	/// <summary>
	/// Detail window shown while Seq is 10. drawFunc hides the background once the window's opening
	/// move ends.
	/// </summary>
	private DetaileObject2			m_detaileObj;
	
	private SpriteAnimeObject		m_page_anim;
	
	/** リストサムネイル */
	private List<ThumbnailObject>	m_thumbnailObj	= new List<ThumbnailObject>();
	
	/** ＭＳリスト */
	private List <MSObject> 		m_unitList = new List<MSObject>();
	/** 角色リスト */
	private List<CharaObject>		m_charaList = new List<CharaObject>();
	/** 戦艦リスト */
	private List<WSObject>			m_shipList = new List<WSObject>();
	
	/// <summary>
	/// Element 0 is the title bar and element 1 the heading image, whose sequence listDraw picks
	/// from the mode and kind.
	/// </summary>
	private SpriteAnimeObject[]		m_listAnimObj = {new SpriteAnimeObject(), new SpriteAnimeObject()};
	
	/// <summary>
	/// Scrolling frame whose callbacks are listMain and listDraw.
	/// </summary>
	private ValteRioWindowFrame			m_listFrame		= new ValteRioWindowFrame();

	/** 基底関数コールバック. */
	public  CB_BaseCard				m_callback;
	/** 素材カードコールバック. */
	public  CB_MaterialCard			m_callback2;

	/// <summary>
	/// Copies selectCardList into both slot lists. In base mode the slot count is
	/// selectCardList.Count. In material mode it is must_num, so selectCardList must hold at least
	/// must_num entries or the indexer throws. Example: must_num 3 with {"12","-1","-1"} gives
	/// three slots, one of them filled.
	/// </summary>
	public SuperLimitBreakList( MenuScene manager, byte cardType, TAG tag, int targetId, string mainCardId, List<string> selectCardList, int must_level = 0, int must_num = 0 )
	{
		m_manager			= manager;
		m_cardType			= cardType;
		m_tag				= tag;
		m_basetag			= tag;
		m_targetId			= targetId;

		m_must_level		= must_level;
		m_must_num			= must_num;

		// Starts at the given kind, so the sort window preselects it.
		m_sortNo			= (byte)m_tag;
		// Material mode starts from the static SuperLimitBreak.m_material_sort, which listMain
		// writes back on each change. Base mode always starts at UP_Level.
		m_sortNo2			= (cardType==0)? (byte)0: SuperLimitBreak.m_material_sort;

		m_mainCardId		= mainCardId;
		if( m_cardType == 0 )
		{
			// cleanSelectCard sizes both lists with "-1" entries, which the loop then overwrites
			// slot by slot.
			cleanSelectCard( selectCardList.Count );
			for( int i=0 ; i<m_selectCardList.Count ; i++ )
			{
				m_selectCardList[i]		= selectCardList[i];
				m_comparisonList[i]		= selectCardList[i];
			}
		}else{
			cleanSelectCard( m_must_num );
			for( int i=0 ; i<m_selectCardList.Count ; i++ )
			{
				m_selectCardList[i]		= selectCardList[i];
				m_comparisonList[i]		= selectCardList[i];
			}
		}

		// Ships use 20 per page; the other kinds use 50.
		if( m_tag == TAG.WS )
		{
			ListViweMax		= PAGEMAX_WS;
		}
		else
		{
			ListViweMax		= PAGEMAX_MS;
		}
	}
	
	/** リストを作る */
	public void createList()
	{
		// 所属中のＭＳリストを取得.
		if( m_tag == TAG.MS )
		{
			// Appends owned cards of the current kind to its list without clearing it first;
			// tagChange does the clearing. Entries with id 0 are skipped, and nothing is added
			// while the kind's limit-break info list is empty. Base mode keeps only cards that
			// searchInfo finds. Material mode keeps only cards whose master ID equals m_targetId.
			int cntMs = GlobalDatas.m_userdata.m_units.Count();
			for( int i=0 ; i<cntMs ; i++ )
			{
				if( m_cardType == 0 )
				{
					if( GlobalDatas.m_userdata.m_units[i].id != 0 &&
						DataBaseLimitBreak.m_limitBreakInfoListMS.Count != 0 )
					{
						MSObject wsObj = MSObject.createObject( GlobalDatas.m_userdata.m_units[i].item_id );
						if( DataBaseLimitBreak.searchInfo( (int)m_tag, wsObj.getID() ) == null )
						{
							continue;
						}
						m_unitList.Add( wsObj );
					}
				}
				else if( m_cardType == 1 )
				{
					if( GlobalDatas.m_userdata.m_units[i].id != 0 &&
						DataBaseLimitBreak.m_limitBreakInfoListMS.Count != 0 )
					{
						MSObject wsObj = MSObject.createObject( GlobalDatas.m_userdata.m_units[i].item_id );
						if( m_targetId == wsObj.getID() )
						{
							m_unitList.Add( wsObj );
						}
					}
				}
			}
			
			// Ceiling division: 0 cards gives 0, which is raised to 1, and 51 MS at 50 per page
			// gives (51+49)/50 = 2 pages.
			m_pageNumMax = (m_unitList.Count + ListViweMax-1) / ListViweMax;
			if( m_pageNumMax <= 0 ) m_pageNumMax = 1;

		}
		else if( m_tag == TAG.CHARA )
		{
			int cntChara = GlobalDatas.m_userdata.m_chars.Count();
			// 所属中の角色リストを取得.
			for( int i=0 ; i<cntChara ; i++ )
			{
				if( m_cardType == 0 )
				{
					if( GlobalDatas.m_userdata.m_chars[i].id != 0 && DataBaseLimitBreak.m_limitBreakInfoListCHAR.Count != 0 )
					{
						CharaObject charObj = CharaObject.createObject( GlobalDatas.m_userdata.m_chars[i].item_id );
						if( DataBaseLimitBreak.searchInfo( (int)m_tag, charObj.getID() ) == null )
						{
							continue;
						}
						m_charaList.Add( charObj );
					}
				}
				else if( m_cardType == 1 )
				{
					if( GlobalDatas.m_userdata.m_chars[i].id != 0 && DataBaseLimitBreak.m_limitBreakInfoListCHAR.Count != 0 )
					{
						CharaObject charObj = CharaObject.createObject( GlobalDatas.m_userdata.m_chars[i].item_id );
						if( m_targetId == charObj.getID() )
						{
							m_charaList.Add( charObj );
						}
					}
				}
			}

			m_pageNumMax = (m_charaList.Count + ListViweMax-1) / ListViweMax;
			if( m_pageNumMax <= 0 ) m_pageNumMax = 1;

		}
		else if( m_tag == TAG.WS )
		{
			int cntWS = GlobalDatas.m_userdata.m_ships.Count();
			// 所属中の戦艦リストを取得.
			for( int i=0 ; i<cntWS ; i++ )
			{
				if( m_cardType == 0 )
				{
					if( GlobalDatas.m_userdata.m_ships[i].id != 0 && DataBaseLimitBreak.m_limitBreakInfoListSHIP.Count != 0 )
					{
						WSObject shipObj = WSObject.createObject( GlobalDatas.m_userdata.m_ships[i].item_id );
						if( DataBaseLimitBreak.searchInfo( (int)m_tag, shipObj.getID() ) == null )
						{
							continue;
						}
						m_shipList.Add( shipObj );
					}
				}
				else if( m_cardType == 1 )
				{
					if( GlobalDatas.m_userdata.m_ships[i].id != 0 && DataBaseLimitBreak.m_limitBreakInfoListSHIP.Count != 0 )
					{
						WSObject shipObj = WSObject.createObject( GlobalDatas.m_userdata.m_ships[i].item_id );
						if( m_targetId == shipObj.getID() )
						{
							m_shipList.Add( shipObj );
						}
					}
				}
			}
			
			m_pageNumMax = (m_shipList.Count + ListViweMax-1) / ListViweMax;
			if( m_pageNumMax <= 0 ) m_pageNumMax = 1;
		}
		
		for( int i=0 ; i<GlobalDatas.m_userdata.m_ops.Count() ; i++ )
		{
			if( GlobalDatas.m_userdata.m_ops[i].id != 0 )
			{
				OpObject opObj = OpObject.createObject( GlobalDatas.m_userdata.m_ops[i].item_id );
			}
		}
	}
	
	public override void init()
	{
		initFunc();
	}
	
	/** 初期化 */
	private void initFunc()
	{
		m_manager.test			= "強化畫面";
		// Resets the step so mainFunc starts at 0.
		Seq						= 0;
		
		// createList must come before SortManager, which sorts the lists and then calls pageReset
		// to build the thumbnails.
		createList();
		SortManager();
		
		// 登録中のＭＳの全件数を表示.
		m_listAnimObj[0] = new SpriteAnimeObject();
		m_listAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		m_listAnimObj[0].ChangeSeq(0);
		m_listAnimObj[0].m_scale			= new Vector3( 1.0f, 1.0f, 1.0f );
		m_listAnimObj[0].m_pos				= new Vector3( 0.0f, 0.0f, 0.0f );
		m_listAnimObj[0].Update();
		
		// 画像.
		m_listAnimObj[1] = new SpriteAnimeObject();
		m_listAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		// Initial sequence only; listDraw replaces it every frame.
		m_listAnimObj[1].ChangeSeq( 31 );
		m_listAnimObj[1].m_scale			= new Vector3( 1.0f, 1.0f, 1.0f );
		m_listAnimObj[1].m_pos				= new Vector3( 0.0f, 0.0f, 0.0f );
		m_listAnimObj[1].Update();
		
		// ページめくりの矢印.
		SpriteAnimeObject iconPrev		= new SpriteAnimeObject();
		iconPrev.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
		iconPrev.ChangeSeq(6);
		m_prevpagebutton.setSpriteAnime( iconPrev, 0.7f, 0.5f, false, false );
		m_prevpagebutton.ImageColor	= new Color( 0.0f, 0.0f, 0.0f, 0.0f );
		m_prevpagebutton.Height		= 120f;
		m_prevpagebutton.Width		= 50f;
		// Equal normal and touched indices keep the arrow's frame unchanged when pressed.
		m_prevpagebutton.noTouchIndex	= 6;
		m_prevpagebutton.onTouchIndex	= 6;
		m_prevpagebutton.Pos		= new Vector3( 40f, 350f, 0 );
		m_prevpagebutton.m_touchSe	= 1;
		
		SpriteAnimeObject iconNext		= new SpriteAnimeObject();
		iconNext.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
		iconNext.ChangeSeq(5);
		m_nextpagebutton.setSpriteAnime( iconNext, 0.35f, 0.5f, false, false );
		m_nextpagebutton.ImageColor	= new Color( 0.0f, 0.0f, 0.0f, 0.0f );
		m_nextpagebutton.Height		= 120f;
		m_nextpagebutton.Width		= 50f;
		m_nextpagebutton.noTouchIndex	= 5;
		m_nextpagebutton.onTouchIndex	= 5;
		m_nextpagebutton.Pos		= new Vector3( 580, 350f, 0 );
		m_nextpagebutton.m_touchSe	= 1;
		
		// 実行ボタン
		SpriteAnimeObject iconRun		= new SpriteAnimeObject();
		iconRun.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		iconRun.ChangeSeq(80);
		m_runbutton.setSpriteAnime( iconRun, 0f, 0f, false, false );
		m_runbutton.Height			= 80f;
		m_runbutton.Width			= 80f;
		m_runbutton.noTouchIndex	= 80;
		// Touching swaps frame 80 to 81. The button starts grey (64) and inactive until main sees
		// the slots change.
		m_runbutton.onTouchIndex	= 81;
		m_runbutton.Pos				= ButtonPos[0];
		m_runbutton.m_touchSe		= 4;
		m_runbutton.m_object.color	= new SpriteAnimetion.Color( (byte)64, (byte)64, (byte)64, (byte)255 );
		m_runbutton.m_active		= false;
		
		// 戻るボタン
		SpriteAnimeObject iconReturn	= new SpriteAnimeObject();
		iconReturn.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		iconReturn.ChangeSeq(4);
		m_returnbutton.setSpriteAnime( iconReturn, 0f, 0f, false, false );
		m_returnbutton.Height		= 80f;
		m_returnbutton.Width			= 80f;
		m_returnbutton.noTouchIndex	= 4;
		m_returnbutton.onTouchIndex	= 5;
		m_returnbutton.Pos			= ButtonPos[1];
		m_returnbutton.m_touchSe	= 3;
		
		// ソートボタン
		SpriteAnimeObject iconSort1	= new SpriteAnimeObject();
		iconSort1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
		iconSort1.ChangeSeq(4);
		m_sortbutton1.setSpriteAnime( iconSort1, 0f, 0f, false, false );
		m_sortbutton1.noTouchIndex	= 4;
		m_sortbutton1.onTouchIndex	= 4;
		m_sortbutton1.ImageColor	= new Color( 0.5f, 0.5f, 0.5f, 0 );
		m_sortbutton1.Width			= 310.0f;
		m_sortbutton1.Height		= 45.0f;
		// Both sort buttons sit at x 160. sortbutton1 stays at the top, while sortbutton2's y is
		// recomputed below from the row count.
		m_sortbutton1.Pos			= new Vector3( 320*(1f/2f), 100, 0 );
		m_sortbutton1.m_type		= ValteRioTouchButton.Type.Solid;
		m_sortbutton1.m_touchSe		= 4;
		
		// ソートボタン
		SpriteAnimeObject iconSort2	= new SpriteAnimeObject();
		iconSort2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
		iconSort2.ChangeSeq(4);
		m_sortbutton2.setSpriteAnime( iconSort2, 0f, 0f, false, false );
		m_sortbutton2.noTouchIndex	= 4;
		m_sortbutton2.onTouchIndex	= 4;
		m_sortbutton2.ImageColor	= new Color( 0.5f, 0.5f, 0.5f, 0 );
		m_sortbutton2.Width			= 310.0f;
		m_sortbutton2.Height		= 45.0f;
		m_sortbutton2.Pos			= new Vector3( 320*(1f/2f), 1230f, 0 );
		m_sortbutton2.m_type		= ValteRioTouchButton.Type.Solid;
		m_sortbutton2.m_touchSe		= 4;
		
		
		// Guide text depends on mode and kind; tagChange repeats the same choice.
		if( m_cardType == 0 )
		{
			if( m_tag == TAG.MS )
			{
				m_guideObj = GuideObject.createObject("請選擇希望超限界突破ＭＳ。", 620f );
			}
			if( m_tag == TAG.CHARA )
			{
				m_guideObj = GuideObject.createObject("請選擇希望超限界突破角色。", 620f );
			}
			if( m_tag == TAG.WS )
			{
				m_guideObj = GuideObject.createObject("請選擇希望超限界突破戰艦。", 620f );
			}
		}
		else
		{
			if( m_tag == TAG.MS )
			{
				m_guideObj = GuideObject.createObject("針對超限界突破使用素材ＭＳ。※已使用ＭＳ將會消失，編輯中的ＭＳ無法設為對象。", 620f );
			}
			if( m_tag == TAG.CHARA )
			{
				m_guideObj = GuideObject.createObject("針對超限界突破使用素材角色。※已使用角色將會消失，編輯中的角色無法設為對象。", 620f );
			}
			if( m_tag == TAG.WS )
			{
				m_guideObj = GuideObject.createObject("針對超限界突破使用素材戰艦。※已使用戰艦將會消失，編輯中的戰艦無法設為對象。", 620f );
			}
		}
		m_guideObj.m_pos.set( 0, 50, 0 );
		
		// ページめくりの枠.
		m_page_anim = new SpriteAnimeObject();
		m_page_anim.LoadFromFileResouce( "FrameWork/Caution/use.bytes" );
		m_page_anim.ChangeSeq(6);
		
		// リスト.
		m_listFrame.addObject( new ValteRioCallBackObject( new ValteRioCallBackObject.MainCallBack( listMain ),
													   new ValteRioCallBackObject.DrawCallBack( listDraw )) );
		// The visible area is 720 by 480; HeightMax is overwritten below from the row count.
		m_listFrame.m_pos				= new ValteRio.Math.Vector3( 0, 0, 0 );
		m_listFrame.WidthMax			= 720;
		m_listFrame.HeightMax			= 1430;
		m_listFrame.Width				= 720;
		m_listFrame.Height				= 480;
		m_listFrame.drawScrollBerWidth	= false;
		m_listFrame.drawScrollBerHeight	= false;
		m_listFrame.m_frameColor		= new Color(0.5f, 0.5f, 0.5f, 0);
		
		// Rows are five per line for MS and characters and two for ships, capped at 10 to match
		// one page. Example: MS storage 120 gives ceil(24) = 24, capped to 10, so HeightMax is
		// 110*10+330 = 1430. Ship storage 15 gives 8 rows and 1210.
		int yNum		= 0;
		if( m_tag == TAG.MS )
		{
			m_storage	= m_unitList.Count > GlobalDatas.m_userdata.m_unit_storage ? m_unitList.Count : GlobalDatas.m_userdata.m_unit_storage;
			yNum		= Mathf.CeilToInt(m_storage/5f);
			if( yNum > 10 ) yNum = 10;
		}
		else if( m_tag == TAG.CHARA )
		{
			m_storage	= m_charaList.Count > GlobalDatas.m_userdata.m_char_storage ? m_charaList.Count : GlobalDatas.m_userdata.m_char_storage;
			yNum		= Mathf.CeilToInt(m_storage/5f);
			if( yNum > 10 ) yNum = 10;
		}
		else if( m_tag == TAG.WS )
		{
			m_storage	= m_shipList.Count > GlobalDatas.m_userdata.m_ship_storage ? m_shipList.Count : GlobalDatas.m_userdata.m_ship_storage;
			yNum		= Mathf.CeilToInt(m_storage/2f);
			if( yNum > 10 ) yNum = 10;
		}
		m_listFrame.HeightMax	= 110 * yNum + 330;
		// The lower sort button's y is 110*yNum + 170, for example 1270 for 10 rows.
		m_sortbutton2.Pos		= new Vector3( 320*(1f/2f), 110 * yNum + 110 + PAGEMAX_MS + 10 , 0 );
		
		// See m_main: the first frame only swaps in mainFunc.
		m_main				= delegate() { m_main = mainFunc; };
		m_draw				= drawFunc;
	}
	
	/** 入力などによって一覧を並び替える */
	public void tagChange()
	{
		// Textures must be freed before the lists are cleared, because deleteTextrue reads list
		// entries starting at m_listStartNumPrev.
		deleteTextrue();
		
		// createList appends, so all three lists are emptied first.
		m_unitList.Clear();
		m_charaList.Clear();
		m_shipList.Clear();
		
		createList();
		
		// Switching kind always returns to the first page.
		m_listSelectNoNow				= 0;
		m_listStartNum					= 0;
		m_listStartNumPrev				= 0;
		
		// createList computed m_pageNumMax with the previous page size; the lines below recompute
		// it with the new one.
		ListViweMax		= (m_tag==TAG.MS)? PAGEMAX_MS: (m_tag==TAG.CHARA)? PAGEMAX_MS: (m_tag==TAG.WS)? PAGEMAX_WS: PAGEMAX_MS;
		
		m_pageNumNow		= 1;
		m_pageDrawFlag		= false;
		m_prevpageFlag		= false;
		m_nextpageFlag		= false;
		m_pageNumMax		= (m_unitList.Count + ListViweMax-1) / ListViweMax;
		
		if( m_tag == TAG.MS )
		{
			m_pageNumMax = (m_unitList.Count + ListViweMax-1) / ListViweMax;
		}
		else if( m_tag == TAG.CHARA )
		{
			m_pageNumMax = (m_charaList.Count + ListViweMax-1) / ListViweMax;
		}
		else if( m_tag == TAG.WS )
		{
			m_pageNumMax = (m_shipList.Count + ListViweMax-1) / ListViweMax;
		}
		
		if( m_pageNumMax <= 0 ) m_pageNumMax = 1;
		
		// ソートをかける.
		SortManager();
		
		// Returns the frame to its top-left scroll position.
		m_listFrame.m_scroll.x = 0.0f;
		m_listFrame.m_scroll.y = 0.0f;
		
		// The guide is recreated so its text matches the new kind.
		if( m_cardType == 0 )
		{
			if( m_tag == TAG.MS )
			{
				m_guideObj = GuideObject.createObject("請選擇希望超限界突破ＭＳ。", 620f );
			}
			if( m_tag == TAG.CHARA )
			{
				m_guideObj = GuideObject.createObject("請選擇希望超限界突破角色。", 620f );
			}
			if( m_tag == TAG.WS )
			{
				m_guideObj = GuideObject.createObject("請選擇希望超限界突破戰艦。", 620f );
			}
		}
		else
		{
			if( m_tag == TAG.MS )
			{
				m_guideObj = GuideObject.createObject("針對超限界突破使用素材ＭＳ。※已使用ＭＳ將會消失，編輯中的ＭＳ無法設為對象。", 620f );
			}
			if( m_tag == TAG.CHARA )
			{
				m_guideObj = GuideObject.createObject("針對超限界突破使用素材角色。※已使用角色將會消失，編輯中的角色無法設為對象。", 620f );
			}
			if( m_tag == TAG.WS )
			{
				m_guideObj = GuideObject.createObject("針對超限界突破使用素材戰艦。※已使用戰艦將會消失，編輯中的戰艦無法設為對象。", 620f );
			}
		}
		m_guideObj.m_pos.set( 0, 50, 0 );
	}
	
	/** テクスチャーの削除 */
	public void deleteTextrue()
	{
		// Frees the thumbnail textures of the page that started at m_listStartNumPrev, stopping at
		// the list's end. Example: 60 MS with a previous start of 50 frees indices 50 to 59.
		for ( int i = 0 ; i < ListViweMax ; ++i )
		{
			if( m_tag == TAG.MS )
			{
				if( i + m_listStartNumPrev >= m_unitList.Count )
				{
					break;
				}
				ValteRioTextureManager.deleteTexture( GameParameter.createUnitThumbnailPath( m_unitList[i+m_listStartNumPrev].getID(), false ) );
			}
			else if( m_tag == TAG.CHARA )
			{
				if( i + m_listStartNumPrev >= m_charaList.Count )
				{
					break;
				}
				ValteRioTextureManager.deleteTexture( GameParameter.createCharaThumbnailPath( m_charaList[i+m_listStartNumPrev].getID(), false, false ) );
			}
			else if( m_tag == TAG.WS )
			{
				if( i + m_listStartNumPrev >= m_shipList.Count )
				{
					break;
				}
				ValteRioTextureManager.deleteTexture( GameParameter.createShipThumbnailPath( m_shipList[i+m_listStartNumPrev].getID(), false ) );
			}
		}
	}
	
	/** ページをリセット */
	public void pageReset()
	{
		// Thumbnails are rebuilt from scratch on each call.
		m_thumbnailObj.Clear();
		
		ThumbnailObject.setAnimetionTime();
		
		if( m_tag == TAG.MS )
		{
			// Builds one slot per storage place, up to ListViweMax. Slots past the list's end get
			// an inactive empty image, so the grid shows free capacity. On later pages the loop
			// also stops once storage minus start is reached; for example, storage 70 with start
			// 50 gives 20 slots.
			for( int i=0 ; i<GlobalDatas.m_userdata.m_unit_storage ; i++ )
			{
				// 上限に達したら終わり.
				if( ListViweMax <= i )					break;
				if( m_listStartNum != 0 && GlobalDatas.m_userdata.m_unit_storage-m_listStartNum <= i )	break;					// 残りページが配置数よりへったらブレーク.
				
				ThumbnailObject thumb	= new ThumbnailObject();
				// Empty slot: the id-0 image with the button disabled.
				if( m_unitList.Count == 0 || i+m_listStartNum >= m_unitList.Count )
				{
					thumb = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath( 0, false ), false, 0);
					
					// Five per row, 110 px apart. Example: i = 7 gives x = 40+220 = 260 and y =
					// 110+110+50 = 270.
					thumb.m_pos = new Vector3( 40+110*(i%5), 110+110*(i/5) + PAGEMAX_MS, 0 );
					thumb.setImageSize(100, 100);
					thumb.m_button.m_active				= false;
				}
				else
				{
					thumb = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath( m_unitList[i+m_listStartNum].getID(), false ), false, 0);
					
					thumb.m_pos = new Vector3( 40+110*(i%5), 110+110*(i/5) + PAGEMAX_MS, 0 );
					thumb.setImageSize(100, 100);
					thumb.m_button.m_touchSe			= 1;
					
					thumb.addLvIcon( m_unitList[i+m_listStartNum].getLevel() );
					
					// A card in a force gets the use icon, plus the op icon when its machine is an
					// op. In material mode it is dimmed but stays active, and listMain's own
					// forceCheck then ignores the tap.
					if( GlobalDatas.m_userdata.forceCheck( m_unitList[i+m_listStartNum].getSeverItemID(), -1 ) )
					{
						if( m_cardType == 1 )
						{
							thumb.setDim(true);
							thumb.m_button.m_active				= true;
						}
						
						thumb.addUseIcon();
						
						if( GlobalDatas.m_userdata.forceSearchMachine( m_unitList[i+m_listStartNum].getSeverItemID(), -1 ).isOp()==true)
						{
							thumb.addOpIcon();
						}
					}
					// Kind 0 is passed for MS; the character branch passes 1.
					if( GlobalDatas.m_userdata.forceLeaderCheck(m_unitList[i + m_listStartNum].getSeverItemID(), 0, -1))
					{
						thumb.addLeaderIcon();
					}
					
					// In base mode, selected or status-flagged cards are dimmed and disabled.
					// Cards failing the limit-break condition below are only dimmed and can still
					// be tapped.
					if( m_cardType == 0 )
					{
						if( checkSelectCard( m_unitList[i+m_listStartNum].getSeverItemID() ) == true )
						{
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						
						if( m_unitList[i+m_listStartNum].isLock() == true)
						{
							thumb.addMyFavoritesIcon();
						}
						
						if( GameParameter.isItemStatus( 0, m_unitList[i+m_listStartNum].getSeverItemID() ) == true )
						{
							thumb.addStatusIcon( GameParameter.getItemStatus( 0, m_unitList[i+m_listStartNum].getSeverItemID() ));
							
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						
						// Shown normally when the limit-break status is 3, or when it is 2 and the
						// level has reached getLimitLevel for that rarity and level cap; otherwise
						// the thumbnail is dimmed.
						if( GameParameter.getLimitBreakStatus( m_unitList[i+m_listStartNum].getRarity(), m_unitList[i+m_listStartNum].getLevelcap() ) == 3 ||
							(GameParameter.getLimitBreakStatus( m_unitList[i+m_listStartNum].getRarity(), m_unitList[i+m_listStartNum].getLevelcap() ) == 2 && m_unitList[i+m_listStartNum].getLevel() >= GameParameter.getLimitLevel(m_unitList[i+m_listStartNum].getRarity(), m_unitList[i+m_listStartNum].getLevelcap()) ))
						{
						}
						else
						{
							thumb.setDim(true);
						}
					}
					else
					{
						// In material mode the base card is disabled. addSell adds the marker that
						// setSell toggles, and it is switched on here for cards already in a slot.
						if( m_mainCardId == m_unitList[i+m_listStartNum].getSeverItemID() )
						{
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						thumb.addSell();
						if( checkSelectCard_material( m_unitList[i+m_listStartNum].getSeverItemID() ) == true )
						{
							thumb.setSell(true);
						}
						if( m_unitList[i+m_listStartNum].isLock() == true)
						{
							thumb.addMyFavoritesIcon();
							
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						if( GameParameter.isItemStatus( 0, m_unitList[i+m_listStartNum].getSeverItemID() ) == true )
						{
							thumb.addStatusIcon( GameParameter.getItemStatus( 0, m_unitList[i+m_listStartNum].getSeverItemID() ));
							
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						// Example: with m_must_level 40, a level-35 card is dimmed and disabled.
						if( m_unitList[i+m_listStartNum].getLevel() < m_must_level )
						{
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
					}
					
				}
				
				m_thumbnailObj.Add( thumb );
			}
			//============================
			//サムネイル初期化
			//============================
			int yNum		= Mathf.CeilToInt(m_thumbnailObj.Count / 5f);
			if( yNum > 10 ) yNum = 10;
			m_listFrame.HeightMax	= 110 * yNum + 330;
			m_sortbutton2.Pos		= new Vector3( 320*(1f/2f), 110 * yNum + 110 + PAGEMAX_MS + 10 , 0 );
		}
		else if( m_tag == TAG.CHARA )
		{
			// Same as the MS branch, with these differences: no op icon is added; in base mode
			// haloCheck and specialCardCheck also dim the card; the operator mark comes from
			// LocalSaveData.
			for( int i=0 ; i<GlobalDatas.m_userdata.m_char_storage ; i++ )
			{
				// 上限にに達したら終わり.
				if( ListViweMax <= i )					break;
				if( m_listStartNum != 0 && GlobalDatas.m_userdata.m_char_storage-m_listStartNum <= i )	break;					// 残りページが配置数よりへったらブレーク.
				
				ThumbnailObject thumb	= new ThumbnailObject();
				if( m_charaList.Count == 0 || i+m_listStartNum >= m_charaList.Count )
				{
					// Empty character slots use the same id-0 unit thumbnail as the MS branch.
					thumb = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath( 0, false ), false, 0);
					
					thumb.m_pos = new Vector3( 40+110*(i%5), 110+110*(i/5) + PAGEMAX_MS, 0 );
					thumb.setImageSize(100, 100);
					thumb.m_button.m_active				= false;
				}
				else
				{
					thumb = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath( m_charaList[i+m_listStartNum].getID(), false, false ), false, 0);
					
					thumb.m_pos = new Vector3( 40+110*(i%5), 110+110*(i/5) + PAGEMAX_MS, 0 );
					thumb.setImageSize(100, 100);
					thumb.m_button.m_touchSe			= 1;
					
					thumb.addLvIcon( m_charaList[i+m_listStartNum].getLevel() );
					
					if( GlobalDatas.m_userdata.forceCheck( m_charaList[i+m_listStartNum].getSeverItemID(), -1 ) )
					{
						if( m_cardType == 1 )
						{
							thumb.setDim(true);
							thumb.m_button.m_active				= true;
						}
						thumb.addUseIcon();
					}
					if( GlobalDatas.m_userdata.forceLeaderCheck(m_charaList[i + m_listStartNum].getSeverItemID(), 1, -1))
					{
						thumb.addLeaderIcon();
					}
					
					if( m_cardType == 0 )
					{
						if( checkSelectCard( m_charaList[i+m_listStartNum].getSeverItemID() ) == true )
						{
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						
						// haloCheck and specialCardCheck only dim; the button stays active.
						if( GameParameter.haloCheck( m_charaList[i+m_listStartNum].getID() ) == true )
						{
							thumb.setDim(true);
						}
						
						if( GameParameter.specialCardCheck( m_charaList[i+m_listStartNum].getID() ) == true )
						{
							thumb.setDim(true);
						}
						
						if( m_charaList[i+m_listStartNum].isLock() == true)
						{
							thumb.addMyFavoritesIcon();
						}
						
						if( LocalSaveData.isOpratorCheck( m_charaList[i+m_listStartNum].getSeverItemID() )==true )
						{
							thumb.addOperator();
						}
						
						if( GameParameter.isItemStatus( 1, m_charaList[i+m_listStartNum].getSeverItemID() ) == true )
						{
							thumb.addStatusIcon( GameParameter.getItemStatus( 1, m_charaList[i+m_listStartNum].getSeverItemID() ));
							
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						
						if( GameParameter.getLimitBreakStatus( m_charaList[i+m_listStartNum].getRarity(), m_charaList[i+m_listStartNum].getLevelcap() ) == 3 ||
							(GameParameter.getLimitBreakStatus( m_charaList[i+m_listStartNum].getRarity(), m_charaList[i+m_listStartNum].getLevelcap() ) == 2 && m_charaList[i+m_listStartNum].getLevel() >= GameParameter.getLimitLevel(m_charaList[i+m_listStartNum].getRarity(), m_charaList[i+m_listStartNum].getLevelcap()) ))
						{
						}
						else
						{
							thumb.setDim(true);
						}
					}
					else
					{
						if( m_mainCardId == m_charaList[i+m_listStartNum].getSeverItemID() )
						{
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						thumb.addSell();
						if( checkSelectCard_material( m_charaList[i+m_listStartNum].getSeverItemID() ) == true )
						{
							thumb.setSell(true);
						}
						if( m_charaList[i+m_listStartNum].isLock() == true)
						{
							thumb.addMyFavoritesIcon();
							
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						// In material mode a card marked as operator is also disabled.
						if( LocalSaveData.isOpratorCheck( m_charaList[i+m_listStartNum].getSeverItemID() )==true )
						{
							thumb.addOperator();
							
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						if( GameParameter.isItemStatus( 1, m_charaList[i+m_listStartNum].getSeverItemID() ) == true )
						{
							thumb.addStatusIcon( GameParameter.getItemStatus( 1, m_charaList[i+m_listStartNum].getSeverItemID() ));
							
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						if( m_charaList[i+m_listStartNum].getLevel() < m_must_level )
						{
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
					}
				}
				
				m_thumbnailObj.Add( thumb );
			}
			//============================
			//サムネイル初期化
			//============================
			int yNum		= Mathf.CeilToInt(m_thumbnailObj.Count / 5f);
			if( yNum > 10 ) yNum = 10;
			m_listFrame.HeightMax	= 110 * yNum + 330;
			m_sortbutton2.Pos		= new Vector3( 320*(1f/2f), 110 * yNum + 110 + PAGEMAX_MS + 10 , 0 );
		}
		else if( m_tag == TAG.WS )
		{
			// Ship branch: two per row with 20 per page, thumbnails created with the second flag
			// set to true, and no leader icon.
			for( int i=0 ; i<GlobalDatas.m_userdata.m_ship_storage ; i++ )
			{
				// 上限にに達したら終わり.
				if( ListViweMax <= i )					break;
				if( m_listStartNum != 0 && GlobalDatas.m_userdata.m_ship_storage-m_listStartNum <= i )	break;					// 残りページが配置数よりへったらブレーク.
				
				ThumbnailObject thumb	= new ThumbnailObject();
				if( m_shipList.Count == 0 || i+m_listStartNum >= m_shipList.Count )
				{
					thumb = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath( 0, false ), true, 0);
					
					// Example: i = 3 gives x = 100+210 = 310 and y = 110+110+50 = 270.
					thumb.m_pos = new Vector3( 100+210*(i%2), 110+110*(i/2) + PAGEMAX_MS, 0 );
					thumb.setImageSize(100, 100);
					thumb.m_button.m_active				= false;
				}
				else
				{
					thumb = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath( m_shipList[i+m_listStartNum].getID(), false ), true, 0);
					
					thumb.m_pos = new Vector3( 100+210*(i%2), 110+110*(i/2) + PAGEMAX_MS, 0 );
					thumb.setImageSize(100, 100);
					thumb.m_button.m_touchSe			= 1;
					
					thumb.addLvIcon( m_shipList[i+m_listStartNum].getLevel() );
					
					if( GlobalDatas.m_userdata.forceCheck( m_shipList[i+m_listStartNum].getSeverItemID(), -1 ) )
					{
						if( m_cardType == 1 )
						{
							thumb.setDim(true);
							thumb.m_button.m_active				= true;
						}
						
						thumb.addUseIcon();
						
						if( GlobalDatas.m_userdata.forceSearchMachine( m_shipList[i+m_listStartNum].getSeverItemID(), -1 ).isOp()==true)
						{
							thumb.addOpIcon();
						}
					}
					
					if( m_cardType == 0 )
					{
						if( checkSelectCard( m_shipList[i+m_listStartNum].getSeverItemID() ) == true )
						{
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						
						if( m_shipList[i+m_listStartNum].isLock() == true)
						{
							thumb.addMyFavoritesIcon();
						}
						
						if( GameParameter.isItemStatus( 2, m_shipList[i+m_listStartNum].getSeverItemID() ) == true )
						{
							thumb.addStatusIcon( GameParameter.getItemStatus( 2, m_shipList[i+m_listStartNum].getSeverItemID() ));
							
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						
						if( GameParameter.getLimitBreakStatus( m_shipList[i+m_listStartNum].getRarity(), m_shipList[i+m_listStartNum].getLevelcap() ) == 3 ||
							(GameParameter.getLimitBreakStatus( m_shipList[i+m_listStartNum].getRarity(), m_shipList[i+m_listStartNum].getLevelcap() ) == 2 && m_shipList[i+m_listStartNum].getLevel() >= GameParameter.getLimitLevel(m_shipList[i+m_listStartNum].getRarity(), m_shipList[i+m_listStartNum].getLevelcap()) ))
						{
						}
						else
						{
							thumb.setDim(true);
						}
					}
					else
					{
						if( m_mainCardId == m_shipList[i+m_listStartNum].getSeverItemID() )
						{
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						thumb.addSell();
						if( checkSelectCard_material( m_shipList[i+m_listStartNum].getSeverItemID() ) == true )
						{
							thumb.setSell(true);
						}
						if( m_shipList[i+m_listStartNum].isLock() == true)
						{
							thumb.addMyFavoritesIcon();
							
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						if( GameParameter.isItemStatus( 2, m_shipList[i+m_listStartNum].getSeverItemID() ) == true )
						{
							thumb.addStatusIcon( GameParameter.getItemStatus( 2, m_shipList[i+m_listStartNum].getSeverItemID() ));
							
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
						if( m_shipList[i+m_listStartNum].getLevel() < m_must_level )
						{
							thumb.setDim(true);
							thumb.m_button.m_active				= false;
						}
					}
				}
				
				m_thumbnailObj.Add( thumb );
			}
			//============================
			//サムネイル初期化
			//============================
			int yNum		= Mathf.CeilToInt(m_thumbnailObj.Count / 2f);
			if( yNum > 10 ) yNum = 10;
			m_listFrame.HeightMax	= 110 * yNum + 330;
			m_sortbutton2.Pos		= new Vector3( 320*(1f/2f), 110 * yNum + 110 + PAGEMAX_MS + 10 , 0 );
		}
		
		// フラグ操作.
		m_pageDrawFlag		= false;
		m_prevpageFlag		= false;
		m_nextpageFlag		= false;
		if( m_pageNumNow != 1 )
		{
			m_prevpageFlag		= true;
			m_pageDrawFlag		= true;
		}
		if( ((m_tag == TAG.MS)?m_unitList.Count:(m_tag == TAG.CHARA)?m_charaList.Count:(m_tag == TAG.WS)?m_shipList.Count:0) > m_listStartNum + ListViweMax )
		{
			m_nextpageFlag		= true;
			m_pageDrawFlag		= true;
		}
	}
	
	public override void main( ValteRioInput input )
	{
		m_input = input;
		
		// Nothing runs until init assigns m_main.
		if( m_main != null )
		{
			m_guideObj.main();
			
			// The sort window is modal: it gets the input, is dropped once isEnd reports true, and
			// the frame ends there.
			if( m_selectWindowObj != null )
			{
				m_selectWindowObj.main(input);
				
				if( m_selectWindowObj.isEnd() == true )
				{
					m_selectWindowObj = null;
				}
				return;
			}
			// ページのタッチ処理.
			if( touchSlideFonc( m_listFrame ) == true )
			{
				// touchSlideFonc returns true only for a drag move, which then consumes the frame.
				return;
			}
			
			// スライド周りの処理.
			if( m_sideSlideFlag == true )
			{
				// While a page slide is animating, the state machine and button checks pause.
				sideSlideFunc( m_listFrame );
				return;
			}

			m_main();
			
			// 実行ボタン処理
			List<string>		list1	= new List<string>();
			List<string>		list2	= new List<string>();
			for( int i=0 ; i<m_selectCardList.Count ; i++ )
			{
				list1.Add( m_selectCardList[i] );
			}
			for( int i=0 ; i<m_comparisonList.Count ; i++ )
			{
				list2.Add( m_comparisonList[i] );
			}
			
			list1.Sort(delegate(string x, string y) {
				if (long.Parse(x) > long.Parse(y)) return -1;
				else if (long.Parse(x) < long.Parse(y)) return 1;
				else return 0;
			});
			
			list2.Sort(delegate(string x, string y) {
				if (long.Parse(x) > long.Parse(y)) return -1;
				else if (long.Parse(x) < long.Parse(y)) return 1;
				else return 0;
			});
			
			// If the slots match the initial snapshot, the run button is grey (64) and inactive;
			// otherwise it is lighter (128) and active. drawFunc shows it only in material mode.
			if( list1.SequenceEqual( list2 ) )
			{
				m_runbutton.m_object.color	= new SpriteAnimetion.Color( (byte)64, (byte)64, (byte)64, (byte)255 );
				m_runbutton.m_active		= false;
			}
			else
			{
				m_runbutton.m_object.color	= new SpriteAnimetion.Color( (byte)128, (byte)128, (byte)128, (byte)255 );
				m_runbutton.m_active		= true;
			}
		}
	}

	/// <summary>
	/// Steps 0 and 1 each advance after one frame. Step 2 waits for buttons and list taps. Step 3
	/// waits one frame, then step 4 pops the scene. Step 10 runs the detail window.
	/// </summary>
	private void mainFunc()
	{
		// メインの更新中.
		switch ( Seq )
		{
		case 0:
			Seq++;
			break;
		case 1:
			Seq++;
			break;
		// The run button acts only in material mode: it hands the slots to CBMaterialCard and then
		// leaves through step 3.
		case 2:
			// 実行ボタン.
			if( m_runbutton.isTouchUp( m_input ) == true )
			{
				if( m_cardType == 1 )
				{
					CBMaterialCard(m_selectCardList);
					Seq = 3;
				}
			}
			// もどるボタンを押すと抜ける.
			else if( m_returnbutton.isTouchUp( m_input ) == true || m_input.isBackKey() == true )
			{
				Seq = 3;
				return;
			}
			// 前ページボタン.
			else if( m_prevpageFlag==true && m_prevpagebutton.isTouchUp( m_input ) == true )
			{
				// Both arrows start a page slide, and the return skips the list frame's input for
				// that frame.
				prevPage();
				return;
			}
			// 次ページボタン.
			else if( m_nextpageFlag==true && m_nextpagebutton.isTouchUp( m_input ) == true )
			{
				nextPage();
				return;
			}
			
			// Passes input to the frame, which calls listMain.
			m_listFrame.main(m_input);
			break;
		case 3:
			Seq++;
			break;
		case 4:
			// Resets Seq after popping.
			m_manager.popScene( 1 );
			Seq = 0;
			break;
		// Stays idle while no detail window exists, and returns to step 2 when the window reports
		// its end.
		case 10: //詳細画面
			if(m_detaileObj == null)
			{
				break;
			}
			m_detaileObj.exec(m_input, false);
			if(m_detaileObj.endCheck() == true)
			{
				Seq = 2;
				m_detaileObj = null;
			}
			break;
		}
		
		// アニメ更新.
		foreach( SpriteAnimeObject anim in m_listAnimObj )
		{
			if( anim != null )
			{
				anim.Update();
			}
		}
	}
	
	public override void fiexdMain()
	{
	}
	
	public override void draw()
	{
		if( m_draw != null )
		{
			m_draw();
		}
	}
	
	/// <summary>
	/// The background, list and buttons are hidden once the detail window's opening move ends. The
	/// detail window and the sort window are drawn last so they sit on top.
	/// </summary>
	private void drawFunc()
	{
		bool	detailFlag	= true;
		if( m_detaileObj != null )
		{
			if(m_detaileObj.getInitMoveEnd() == true )
			{
				detailFlag = false;
			}
		}
		
		if(detailFlag)
		{
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_kyouka.png", 0.0f, 0.0f, 720f, 480f, 0f, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false );
		
		// Text is drawn twice, in black offset by 2 px and then in white, for a shadow. The count
		// reads like "2／3" with m_must_num 3.
		if( m_cardType == 1 )
		{
			ValteRio2DManager.drawText("選擇數", 582f, 92f, 0f, new Color( 0.0f, 0.0f, 0.0f), 15.0f, 15.0f, TextAnchor.UpperLeft);
			ValteRio2DManager.drawText("選擇數", 580f, 90f, 0f, new Color( 1.0f, 1.0f, 1.0f), 15.0f, 15.0f, TextAnchor.UpperLeft);
			ValteRio2DManager.drawText(getSelectCardNum() + "／" + m_must_num, 610f, 130f, 0f, new Color( 1.0f, 1.0f, 1.0f), 15.0f, 15.0f, TextAnchor.UpperLeft);
		}
		m_listFrame.draw();

		if( m_pageDrawFlag == true )
		{
			// Arrows are drawn at 128 grey when enabled and at 32 when disabled.
			m_prevpagebutton.m_object.color	= (m_prevpageFlag)? new SpriteAnimetion.Color( (byte)128, (byte)128, (byte)128, (byte)255 ): new SpriteAnimetion.Color( (byte)32, (byte)32, (byte)32, (byte)255 );
			m_nextpagebutton.m_object.color	= (m_nextpageFlag)? new SpriteAnimetion.Color( (byte)128, (byte)128, (byte)128, (byte)255 ): new SpriteAnimetion.Color( (byte)32, (byte)32, (byte)32, (byte)255 );
			
			m_prevpagebutton.draw();
			m_nextpagebutton.draw();
		}
		
		if( m_runbutton != null && m_cardType == 1 )
		{
			m_runbutton.draw();
		}
		if( m_returnbutton != null )
		{
			m_returnbutton.draw();
		}
		}
		
		// 下画面描画
		if( m_detaileObj != null )
		{
			m_detaileObj.draw(0);
		}
		
		// ソートウィンドウの描画
		if( m_selectWindowObj != null )
		{
			m_selectWindowObj.draw();
		}
	}

	public override void restart(){}
	public override void exit(){}
	public override bool isDrawEN(){ return false; }
	public override bool isDrawGuide(){ return false; }
	
	/** リストメイン */
	public int listMain( ValteRioInput input )
	{
		// Either sort button opens a selection window. In base mode it lists the kinds, and a
		// change triggers tagChange, which rebuilds everything. In material mode it lists level
		// orders, stores the choice in SuperLimitBreak.m_material_sort, and re-sorts.
		if( m_sortbutton1.isTouchUp(input) == true ||
			m_sortbutton2.isTouchUp(input) == true )
		{
			if( m_cardType == 0 )
			{
			m_selectWindowObj = SelectWindowObject.createCheckBoxObject( m_sortNo, delegate()
			{
				if( m_sortNo != (byte)m_selectWindowObj.m_index )
				{
					m_sortNo				= (byte)m_selectWindowObj.m_index;
					m_sortbutton1.Text		= m_sortname[m_sortNo];
					m_sortbutton2.Text		= m_sortname[m_sortNo];
					// m_sortNo is cast straight to TAG, so m_sortname must follow TAG's order.
					m_tag					= (TAG)m_sortNo;
					ValteRioDebugLogSystem.debugLog("m_tag :" + m_tag);
					tagChange();
				}
			}, m_sortname);
			}
			else
			{
			m_selectWindowObj = SelectWindowObject.createCheckBoxObject( m_sortNo2, delegate()
			{
				if( m_sortNo2 != (byte)m_selectWindowObj.m_index )
				{
					m_sortNo2				= (byte)m_selectWindowObj.m_index;
					SuperLimitBreak.m_material_sort = m_sortNo2;
					m_sortbutton1.Text		= m_sortname2[m_sortNo2];
					m_sortbutton2.Text		= m_sortname2[m_sortNo2];
					SortManager();
				}
			}, m_sortname2);
			}
		}
		else
		{
			// サムネイルをタッチしたか.
			for( int i = 0 ; i < m_thumbnailObj.Count ; ++i )
			{
				// i is the position on the page. A touched slot whose index is not below the list
				// count ends the scan.
				if( m_thumbnailObj[i].isTouchUp( input ) == true )		// オブジェクトが存在しているか.
				{
					if( i >= (int)((m_tag==TAG.MS)?m_unitList.Count():(m_tag==TAG.CHARA)?m_charaList.Count():m_shipList.Count()) )
					{
						break;
					}
					
					// Converts the page position to an absolute list index.
					m_listSelectNoNow				= i+m_listStartNum;
					if( m_cardType == 0 )
					{
						// In base mode, a tap on the base card or a card already in a slot is
						// ignored.
						if( checkSelectCard( (m_tag==TAG.MS)?m_unitList[m_listSelectNoNow].getSeverItemID():(m_tag==TAG.CHARA)?m_charaList[m_listSelectNoNow].getSeverItemID():m_shipList[m_listSelectNoNow].getSeverItemID() ) )
						{
							break;
						}
						
						// An MS or ship that is in a force opens the detail window with force
						// data; every other card opens a plain detail by server item id. The
						// decide delegate reads m_listSelectNoNow when it runs, passes the kind
						// and id to CBBaseCard, then pops the scene.
						bool	forceDetail	= false;
						if( m_tag == TAG.MS || m_tag == TAG.WS )
						{
							if( GlobalDatas.m_userdata.forceCheck( (m_tag==TAG.MS)? m_unitList[m_listSelectNoNow].getSeverItemID():m_shipList[m_listSelectNoNow].getSeverItemID(), -1 ) )
							{
								m_detaileObj = DetaileObject2.createObject( GlobalDatas.m_userdata.forceSearchMachine( (m_tag==TAG.MS)? m_unitList[m_listSelectNoNow].getSeverItemID():m_shipList[m_listSelectNoNow].getSeverItemID(), -1 ),
									DetaileObject2.START.SLIDE_RIGHT, (m_tag==TAG.MS)? DetaileObject2.DATATYPE.FORCE_MECHA : DetaileObject2.DATATYPE.FORCE_SHIP,
									DetaileObject2.UP_BUTTON.DECIDE, DetaileObject2.CENTER_BUTTON.END,
									delegate()
									{
										// 選択したＭＳを詳細へ渡す.
										CBBaseCard( (int)m_tag, (m_tag==TAG.MS)?m_unitList[m_listSelectNoNow].getSeverItemID():m_shipList[m_listSelectNoNow].getSeverItemID() );
										m_manager.popScene( 1 );
									},
									null,
									delegate() { m_detaileObj.exitForcing();  });
								forceDetail = true;
							}
						}
						if( forceDetail == false )
						{
						m_detaileObj = DetaileObject2.createObject( new Vector3(0,0,-5), DetaileObject2.START.SLIDE_RIGHT, (m_tag==TAG.MS)? DetaileObject2.DATATYPE.MECHA : (m_tag==TAG.CHARA)? DetaileObject2.DATATYPE.CHARA : DetaileObject2.DATATYPE.SHIP,
							                                                     (m_tag==TAG.MS)?m_unitList[m_listSelectNoNow].getSeverItemID():(m_tag==TAG.CHARA)?m_charaList[m_listSelectNoNow].getSeverItemID():m_shipList[m_listSelectNoNow].getSeverItemID(),
							                                                     DetaileObject2.UP_BUTTON.DECIDE, DetaileObject2.CENTER_BUTTON.END,
							                                                     delegate()
							   	{
									// 選択した角色を詳細へ渡す.
									CBBaseCard( (int)m_tag, (m_tag==TAG.MS)?m_unitList[m_listSelectNoNow].getSeverItemID():(m_tag==TAG.CHARA)?m_charaList[m_listSelectNoNow].getSeverItemID():m_shipList[m_listSelectNoNow].getSeverItemID() );
							        m_manager.popScene( 1 );
							   	},
								null,
							    delegate() { m_detaileObj.exitForcing();  });
						}
						// Step 10 hands input to the detail window.
						Seq = 10;
						break;
					}
					else
					{
						// In material mode, taps on the base card or on a card in a force are
						// ignored. A card already in a slot is toggled off; otherwise it is added
						// if a slot is free.
						if( m_mainCardId == ((m_tag==TAG.MS)?m_unitList[m_listSelectNoNow].getSeverItemID():(m_tag==TAG.CHARA)?m_charaList[m_listSelectNoNow].getSeverItemID():m_shipList[m_listSelectNoNow].getSeverItemID() ) )
						{
							break;
						}
						string						id	= ((m_tag==TAG.MS)?m_unitList[m_listSelectNoNow].getSeverItemID():(m_tag==TAG.CHARA)?m_charaList[m_listSelectNoNow].getSeverItemID():m_shipList[m_listSelectNoNow].getSeverItemID() );
						if( GlobalDatas.m_userdata.forceCheck( id, -1 ) == true )
						{
							break;
						}
						if( checkSelectCard_material( (m_tag==TAG.MS)?m_unitList[m_listSelectNoNow].getSeverItemID():(m_tag==TAG.CHARA)?m_charaList[m_listSelectNoNow].getSeverItemID():m_shipList[m_listSelectNoNow].getSeverItemID() ) == true )
						{
							m_thumbnailObj[i].setSell(false);
							deleteSelectCard( (m_tag==TAG.MS)?m_unitList[m_listSelectNoNow].getSeverItemID():(m_tag==TAG.CHARA)?m_charaList[m_listSelectNoNow].getSeverItemID():m_shipList[m_listSelectNoNow].getSeverItemID() );
						}
						else
						{
							// Example: with m_must_num 3 and three slots filled, further picks are
							// ignored.
							if( getMaterialCardNum() >= m_must_num )
							{
								break;
							}
							m_thumbnailObj[i].setSell(true);
							addSelectCard( (m_tag==TAG.MS)?m_unitList[m_listSelectNoNow].getSeverItemID():(m_tag==TAG.CHARA)?m_charaList[m_listSelectNoNow].getSeverItemID():m_shipList[m_listSelectNoNow].getSeverItemID() );
							break;
						}
					}
				}
			}
		}
		
		// Always returns 0.
		return 0;
	}
	
	/** リストの描画 */
	public void listDraw( ValteRio.Math.Vector3 scroll )
	{
		// タイトルバー.
		m_guideObj.draw( scroll.x );
		
		// Picks the heading sequence from mode and kind; the last fallback covers a tag outside 0
		// to 2.
		int					num = 0;
		if( m_cardType == 0 )
		{
			num = ((int)m_tag==0)?31:((int)m_tag==1)?35:38;
		}
		else
		{
			num = ((int)m_tag==0)?32:((int)m_tag==1)?36:((int)m_tag==2)?39:33;
		}
		
		// 画像.
		m_listAnimObj[0].m_pos		= new Vector3( 0f - scroll.x, 0, 0 );
		m_listAnimObj[0].Update();
		m_listAnimObj[0].Draw();
		
		// 画像.
		m_listAnimObj[1].m_pos		= new Vector3( 0f - scroll.x, 0, 0 );
		m_listAnimObj[1].ChangeSeq( (short)num );
		m_listAnimObj[1].Update();
		m_listAnimObj[1].Draw();
		
		// 保持資金
		ValteRio2DManager.drawText("持有CAPITAL：", 402f - scroll.x, 24f + 2f, 0, new Color( 0.0f, 0.0f, 0.0f), 12.0f, 12.0f, TextAnchor.MiddleLeft);
		ValteRio2DManager.drawText("持有CAPITAL：", 400f - scroll.x, 24f, 0, new Color( 1.0f, 1.0f, 1.0f), 12.0f, 12.0f, TextAnchor.MiddleLeft);
		ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 702f - scroll.x, 24f + 2f, 0, new Color(0.0f, 0.0f, 0.0f), 12.0f, 12.0f, TextAnchor.MiddleRight);
		ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 700f - scroll.x, 24f, 0, new Color(1.0f, 1.0f, 1.0f), 12.0f, 12.0f, TextAnchor.MiddleRight);
		
		// ページ切り替えの数値
		int nownum = ((int)m_tag==0)?m_unitList.Count:((int)m_tag==1)?m_charaList.Count:((int)m_tag==2)?m_shipList.Count:0;
		int maxnum = ((int)m_tag==0)?GlobalDatas.m_userdata.m_unit_storage:((int)m_tag==1)?GlobalDatas.m_userdata.m_char_storage:((int)m_tag==2)?GlobalDatas.m_userdata.m_ship_storage:GlobalDatas.m_userdata.m_op_storage;
		Color			ptnmaxcolor	= (nownum>=maxnum)? new Color(1.0f, 0.0f, 0.0f): Color.white;
		
		// The y position is derived from HeightMax so the text follows the bottom of the grid.
		ValteRio2DManager.drawText(nownum + "／" + maxnum, 272f,			m_listFrame.HeightMax-100f	+ 21f, 10, new Color(0.0f,0.0f,0.0f), 12.0f, 12.0f, TextAnchor.MiddleLeft);
		ValteRio2DManager.drawText(nownum + "／" + maxnum, 270f,			m_listFrame.HeightMax-100f	+ 19f, 10, ptnmaxcolor, 12.0f, 12.0f, TextAnchor.MiddleLeft);
		
		// ソートボタン.
		m_sortbutton1.draw();
		m_sortbutton2.draw();
		if( m_cardType == 0 )
		{
			// The label width is fitted to 270 px and centred 135 px right of each button's
			// position.
			float s					= ValteRio2DManager.getStringSafeSize_Width(m_sortname[m_sortNo], 14, 270);
			ValteRio2DManager.drawText(m_sortname[m_sortNo], m_sortbutton1.Pos.x + 135f, m_sortbutton1.Pos.y + 10, 0, new Color(0.0f,0.0f,0.0f), s, 14.0f, TextAnchor.UpperCenter);
			ValteRio2DManager.drawText(m_sortname[m_sortNo], m_sortbutton2.Pos.x + 135f, m_sortbutton2.Pos.y + 10, 0, new Color(0.0f,0.0f,0.0f), s, 14.0f, TextAnchor.UpperCenter);
		}
		else
		{
			float s					= ValteRio2DManager.getStringSafeSize_Width(m_sortname2[m_sortNo2], 14, 270);
			ValteRio2DManager.drawText(m_sortname2[m_sortNo2], m_sortbutton1.Pos.x + 135f, m_sortbutton1.Pos.y + 10, 0, new Color(0.0f,0.0f,0.0f), s, 14.0f, TextAnchor.UpperCenter);
			ValteRio2DManager.drawText(m_sortname2[m_sortNo2], m_sortbutton2.Pos.x + 135f, m_sortbutton2.Pos.y + 10, 0, new Color(0.0f,0.0f,0.0f), s, 14.0f, TextAnchor.UpperCenter);
		}
		
		// サムネイル更新.
		ThumbnailObject.updateAnimetion();
		
		// Only thumbnails whose 100 px height falls inside the frame's visible scope are drawn.
		for( int i = 0 ; i < m_thumbnailObj.Count ; ++i )
		{
			if( m_listFrame.drawScope( m_thumbnailObj[i].m_pos.y, m_thumbnailObj[i].m_pos.y + 100 ) == true )
			{
				m_thumbnailObj[i].draw();
				m_thumbnailObj[i].drawIcon();
			}
		}
		
		// ページ数の描画.
		m_page_anim.m_pos.Set( 320-165, m_listFrame.HeightMax-50, 0 );
		m_page_anim.Update();
		m_page_anim.Draw();
		
		// ページ数　／ 最大ページ数
		ValteRio2DManager.drawText(m_pageNumNow+"／"+m_pageNumMax+" 頁", 320-14, m_listFrame.HeightMax-50+16, 0, new Color(1.0f, 1.0f, 1.0f), 10.0f, 10.0f, TextAnchor.MiddleCenter);
	}
	
	/** ソートをかけます */
	public void SortManager()
	{
		// An empty list skips sorting, but pageReset still runs so the empty slots and flags are
		// rebuilt. Otherwise the level sort runs first, then SortForce, SortIchioshi and
		// SortLeader in that order.
		if( m_tag == TAG.MS )
		{
			if( m_unitList.Count == 0 )
			{
				pageReset();
				return;
			}
			switch ( (SORT2) m_sortNo2 )
			{
			case SORT2.UP_Level:
				SortObject.SortLv( m_unitList, (byte) SortObject.SORT.DOWN );
				break;
			case SORT2.DOWN_Level:
				SortObject.SortLv( m_unitList, (byte) SortObject.SORT.UP );
				break;
			}
			SortObject.SortForce( m_unitList, (byte)SortObject.SORT.UP );
			SortObject.SortIchioshi( m_unitList, (byte)SortObject.SORT.UP );
			SortObject.SortLeader(m_unitList, (byte)SortObject.SORT.UP);
			pageReset();
		}
		else if( m_tag == TAG.CHARA )
		{
			if( m_charaList.Count == 0 )
			{
				pageReset();
				return;
			}
			switch ( (SORT2) m_sortNo2 )
			{
			case SORT2.UP_Level:
				SortObject.SortLv( m_charaList, (byte) SortObject.SORT.DOWN );
				break;
			case SORT2.DOWN_Level:
				SortObject.SortLv( m_charaList, (byte) SortObject.SORT.UP );
				break;
			}
			SortObject.SortForce( m_charaList, (byte)SortObject.SORT.UP );
			SortObject.SortIchioshi( m_charaList, (byte)SortObject.SORT.UP );
			SortObject.SortLeader(m_charaList, (byte)SortObject.SORT.UP);
			pageReset();
		}
		else if( m_tag == TAG.WS )
		{
			if( m_shipList.Count == 0 )
			{
				pageReset();
				return;
			}
			switch ( (SORT2) m_sortNo2 )
			{
			case SORT2.UP_Level:
				SortObject.SortLv( m_shipList, (byte) SortObject.SORT.DOWN );
				break;
			case SORT2.DOWN_Level:
				SortObject.SortLv( m_shipList, (byte) SortObject.SORT.UP );
				break;
			}
			// The ship branch does not call SortLeader.
			SortObject.SortForce( m_shipList, (byte)SortObject.SORT.UP );
			SortObject.SortIchioshi( m_shipList, (byte)SortObject.SORT.UP );
			pageReset();
		}
	}
	
	/************************************
	 * コールバック関数.
	 ************************************/
	public void setCBBaseCard( CB_BaseCard call )
	{
		m_callback	= call;
	}
	
	/// <summary>
	/// Does nothing when no callback has been set; CBMaterialCard behaves the same way.
	/// </summary>
	public void CBBaseCard( int tag, string id )
	{
		if( m_callback != null )
		{
			m_callback( tag, id );
		}
	}
	
	public void setCBMaterialCard( CB_MaterialCard call )
	{
		m_callback2	= call;
	}
	
	public void CBMaterialCard( List<string> idlist )
	{
		if( m_callback2 != null )
		{
			m_callback2( idlist );
		}
	}
	
	/* 選択済みカードをスルーするか判定 */
	public bool checkSelectCard( string index )
	{
		// Base mode: true for the base card or any id in a slot.
		if( m_mainCardId == index )
		{
			return true;
		}
		for( int i=0 ; i<m_selectCardList.Count ; i++ )
		{
			if( m_selectCardList[i] == index )
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Material mode: only slot contents count; the base card is not included.
	/// </summary>
	public bool checkSelectCard_material( string index )
	{
		for( int i=0 ; i<m_selectCardList.Count ; i++ )
		{
			if( m_selectCardList[i] == index )
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Removes the first match and appends "-1", so filled ids shift left and the length stays the
	/// same. Example: {"5","8","-1"} minus "5" gives {"8","-1","-1"}. listMain calls it only for
	/// ids already in a slot.
	/// </summary>
	public void deleteSelectCard( string index )
	{
		m_selectCardList.Remove( index );
		m_selectCardList.Add( "-1" );
	}
	/// <summary>
	/// Fills the first "-1" slot; does nothing when every slot is filled.
	/// </summary>
	public void addSelectCard( string index )
	{
		for( int i=0 ; i<m_selectCardList.Count ; i++ )
		{
			if( m_selectCardList[i] == "-1" )
			{
				m_selectCardList[i]	= index;
				break;
			}
		}
	}
	
	/// <summary>
	/// Counts the slots that are not "-1"; getMaterialCardNum counts the same way.
	/// </summary>
	public byte getSelectCardNum()
	{
		byte			num	= 0;
		for( int i=0 ; i<m_selectCardList.Count ; i++ )
		{
			if( m_selectCardList[i] != "-1" )
			{
				num++;
			}
		}
		return num;
	}

	/* 素材で使うカードの枚数 */
	public byte getMaterialCardNum()
	{
		byte			num	= 0;
		for( int i=0 ; i<m_selectCardList.Count ; i++ )
		{
			if( m_selectCardList[i] != "-1" )
			{
				num++;
			}
		}
		return num;
	}
	/// <summary>
	/// Resets both lists to num empty "-1" slots.
	/// </summary>
	public void cleanSelectCard( int num )
	{
		m_selectCardList.Clear();
		m_comparisonList.Clear();
		for( int i=0 ; i<num ; i++ )
		{
			m_selectCardList.Add("-1");
			m_comparisonList.Add("-1");
		}
	}

	/// <summary>
	/// At the last page it restores the page number and returns false without moving. Otherwise it
	/// saves the old start, advances by one page size and starts slide mode 0. Example: page 1 of 3
	/// at start 0 becomes page 2 at start 50.
	/// </summary>
	public bool nextPage()
	{
		// ページを動かす.
		m_pageNumNow ++;
		if( m_pageNumNow > m_pageNumMax )
		{
			m_pageNumNow = m_pageNumMax;
			
			return false;
		}
		m_listStartNumPrev				= m_listStartNum;
		m_listStartNum					+= ListViweMax;
		
		// スライドへ移行.
		m_sideSlideFlag					= true;
		m_sideSlideMode					= 0;
		
		return true;
	}
	
	/// <summary>
	/// Mirror of nextPage: it clamps at page 1, and otherwise steps the start back one page and
	/// starts slide mode 1.
	/// </summary>
	public bool prevPage()
	{
		// ページを動かす.
		m_pageNumNow --;
		if( m_pageNumNow < 1 )
		{
			m_pageNumNow = 1;
			
			return false;
		}
		m_listStartNumPrev				= m_listStartNum;
		m_listStartNum					-= ListViweMax;
		
		// スライドへ移行.
		m_sideSlideFlag					= true;
		m_sideSlideMode					= 1;
		
		return true;
	}
	
	/// <summary>
	/// Each frame the scroll moves a third of the remaining distance, at least 5 px. Example in
	/// mode 0 from x 0: +226 to 226, then +151 to 377, and so on. Once x passes 680 it jumps to
	/// -680, frees the old page's textures, builds the new page and switches to mode 2. Because the
	/// checks are separate ifs, mode 2 also runs in that same call.
	/// </summary>
	private void sideSlideFunc( ValteRioWindowFrame frame )
	{
		if( m_sideSlideMode==0 )
		{
			float		diff	= 680f - frame.m_scroll.x;
			if( diff >= 0f )
			{
				int		move	= (int)(diff / 3f);
				if( move < 5 ) move = 5;
				frame.m_scroll.x += (float)move;
				frame.m_scroll.set( frame.m_scroll.x, frame.m_scroll.y, 0 );
			}
			else
			{
				frame.m_scroll.set( -680f, 0, 0 );
				
				// テクスチャの削除.
				deleteTextrue();
				
				// リストを作る.
				pageReset();
				
				m_sideSlideMode		= 2;
			}
		}
		// Mirror of mode 0: it scrolls toward -680, then jumps to +680 before rebuilding.
		if( m_sideSlideMode==1 )
		{
			float		diff	= 680f + frame.m_scroll.x;
			if( diff >= 0f )
			{
				int		move	= (int)(diff / 3f);
				if( move < 5 ) move = 5;
				frame.m_scroll.x -= (float)move;
				frame.m_scroll.set( frame.m_scroll.x, frame.m_scroll.y, 0 );
			}
			else
			{
				frame.m_scroll.set( 680f, 0, 0 );
				
				// テクスチャの削除.
				deleteTextrue();
				
				// リストを作る.
				pageReset();
				
				m_sideSlideMode		= 2;
			}
		}
		// Eases x back to 0 from either side with the same one-third and 5 px rule. On reaching 0
		// it clears the slide flag and the drag state.
		if( m_sideSlideMode==2 )
		{
			float		diff	= frame.m_scroll.x;
			if( diff < 0f )
			{
				int		move	= (int)(-diff / 3f);
				if( move < 5 ) move = 5;
				frame.m_scroll.x += (float)move;
				if( frame.m_scroll.x < 0f )
				{
					frame.m_scroll.set( frame.m_scroll.x, frame.m_scroll.y, 0 );
				}
				else
				{
					frame.m_scroll.set( 0, frame.m_scroll.y, 0 );
					
					m_sideSlideFlag		= false;
					m_sideStartPosX		= 0;
					
					m_keepInputPos		= new Vector2(0, 0);
					m_movemode			= 0;
				}
			}
			else if(diff >= 0f)
			{
				int		move	= (int)(diff / 3f);
				if( move < 5 ) move = 5;
				frame.m_scroll.x -= (float)move;
				if( frame.m_scroll.x > 0f )
				{
					frame.m_scroll.set( frame.m_scroll.x, frame.m_scroll.y, 0 );
				}
				else
				{
					frame.m_scroll.set( 0, frame.m_scroll.y, 0 );
					
					m_sideSlideFlag		= false;
					m_sideStartPosX		= 0;
					
					m_keepInputPos		= new Vector2(0, 0);
					m_movemode			= 0;
				}
			}
		}
	}
	
	/* タッチ処理 */
	public bool touchSlideFonc( ValteRioWindowFrame frame )
	{
		// On a move it scrolls by the finger's horizontal delta and returns true so main does
		// nothing else. On release it decides on a page turn; if the turn fails or the drag was
		// under 200 px, it snaps back through mode 2. A release returns false, so the state
		// machine still runs that frame.
		if( m_movemode != 1 )
		{
			return false;
		}
		
		// 入力が押された.
		if( this.m_input.getState( 0 ) == ValteRioInput.InputTouchState.INPUT_STATE_MOVE )
		{
			// 入力量.
			float			diffPosX		= (m_keepInputPos.x - m_input.m_touchPos.x);
			
			// スクロールを加算.
			float								scrollNowPosX		= frame.m_scroll.x;
			float								scrollNowPosY		= frame.m_scroll.y;
			frame.m_scroll.set( scrollNowPosX + diffPosX, scrollNowPosY, 0 );
			
			// 入力保持.
			m_keepInputPos						= m_input.m_touchPos;
			
			return true;
		}
		else if( this.m_input.getState( 0 ) == ValteRioInput.InputTouchState.INPUT_STATE_UP )
		{
			m_sideStartPosX						-= (m_keepInputPos.x);
			if( m_sideStartPosX >= 200 )
			{
				if( nextPage() == false )
				{
					m_sideSlideMode = 2;
					m_sideSlideFlag	= true;
				}
			}
			else if( m_sideStartPosX <= -200 )
			{
				if( prevPage() == false )
				{
					m_sideSlideMode = 2;
					m_sideSlideFlag	= true;
				}
			}
			else
			{
				m_sideSlideMode		= 2;
				m_sideSlideFlag		= true;
			}
		}
		
		return false;
	}
}
