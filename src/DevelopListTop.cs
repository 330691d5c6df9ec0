/*
 * Shows the player's mobile suits (tab 0) and warships (tab 1) that have development entries, as a
 * paged, sortable grid of thumbnails; tapping one opens a DevelopList scene. startConnect reloads
 * the development master data, which IDAdjustment and the MSObject/WSObject develop getters then
 * read. initFunc builds both lists with createList, sorts them with SortManager, and builds the
 * visible page with pageReset. Each frame, main checks in order: a running tab-switch animation,
 * the sort picker, a touch drag, a page slide, and finally the mainFunc state machine. m_listFrame
 * calls listMain and listDraw, so all list input and drawing is offset by the frame's scroll.
 */
using PrilaLio;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Menu sub-scene whose m_tag (0 units, 1 ships) decides which list, page size, grid layout and
/// thumbnail path every paging and drawing method uses.
/// </summary>
public class DevelopListTop : MenuScene.MenuSubScene
{
	private const int PAGEMAX_MS = 50;

	private const int PAGEMAX_WS = 20;

	protected int m_startWork;

	protected SpriteAnimeObject m_main_anim = new SpriteAnimeObject();

	protected MenuScene m_manager;

	/// <summary>
	/// Set only by pageReset. m_pageDrawFlag shows both arrows when either direction is possible,
	/// and the two direction flags gate the arrow taps in mainFunc.
	/// </summary>
	private bool m_pageDrawFlag;

	private bool m_prevpageFlag;

	private bool m_nextpageFlag;

	/// <summary>
	/// Shared by the return button and its sprite in initFunc, so both sit at the same point.
	/// </summary>
	public Vector3[] ButtonPos = new Vector3[]
	{
		new Vector3(630f, 380f, 0f)
	};

	protected ValteRioTouchButton m_msbutton = new ValteRioTouchButton();

	protected ValteRioTouchButton m_wsbutton = new ValteRioTouchButton();

	protected ValteRioTouchButton m_returnbutton = new ValteRioTouchButton();

	/// <summary>
	/// Index into m_sortname and the SortManager switch, in the range 0 to 11; set from the
	/// picker's chosen index in listMain.
	/// </summary>
	protected byte m_sortNo = 0;

	protected byte m_tag = 0;

	private ValteRioTouchButton m_prevpagebutton = new ValteRioTouchButton();

	private ValteRioTouchButton m_nextpagebutton = new ValteRioTouchButton();

	protected ValteRioTouchButton m_sortbutton1 = new ValteRioTouchButton();

	protected ValteRioTouchButton m_sortbutton2 = new ValteRioTouchButton();

	/// <summary>
	/// Position i is the label shown for m_sortNo == i. Each adjacent pair uses one SortObject
	/// method, with direction flag 1 for the even case and 0 for the odd case.
	/// </summary>
	protected string[] m_sortname = new string[]
	{
		"等級高到低順序",
		"等級低到高順序",
		"攻撃力高到低順序",
		"攻撃力低到高順序",
		"防禦力高到低順序",
		"防禦力低到高順序",
		"迴避高到低順序",
		"迴避低到高順序",
		"稀有度高到低順序",
		"稀有度低到高順序",
		"COST高到低順序",
		"COST低到高順序"
	};

	/// <summary>
	/// Items per page. tagChange sets it to 50 for units and 20 for ships; the initial 50 matches
	/// the initial tag 0.
	/// </summary>
	protected int ListViweMax = 50;

	/// <summary>
	/// Absolute index into the current list of the last tapped thumbnail. The DevelopList callbacks
	/// read it later, after that scene closes.
	/// </summary>
	protected int m_listSelectNoNow = 0;

	/// <summary>
	/// Index in the current list of the first item on the visible page. It always moves in steps of
	/// ListViweMax.
	/// </summary>
	protected int m_listStartNum = 0;

	/// <summary>
	/// Start index of the page being left, kept so deleteTextrue frees that page's thumbnail
	/// textures after m_listStartNum has already moved.
	/// </summary>
	protected int m_listStartNumPrev = 0;

	/// <summary>
	/// One-based page number, kept between 1 and m_pageNumMax by nextPage and prevPage.
	/// </summary>
	private int m_pageNumNow = 1;

	private int m_pageNumMax = 1;

	/// <summary>
	/// One entry per grid slot on the current page, including inactive placeholder slots past the
	/// end of the list; rebuilt by pageReset.
	/// </summary>
	protected List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();

	/// <summary>
	/// Count of list items with at least one development slot whose required level the item has
	/// already reached; shown as the header number in listDraw.
	/// </summary>
	private int m_develop_num_ms = 0;

	private int m_develop_num_ws = 0;

	protected List<MSObject> m_unitList = new List<MSObject>();

	protected List<WSObject> m_shipList = new List<WSObject>();

	/// <summary>
	/// Scrolling frame that hosts the list. Its vertical scroll pans the grid, and its horizontal
	/// scroll is moved directly to animate page changes.
	/// </summary>
	protected ValteRioWindowFrame m_listFrame = new ValteRioWindowFrame();

	/// <summary>
	/// Called each frame by main. It starts as a one-shot delegate that swaps in mainFunc.
	/// </summary>
	private DevelopListTop.CallMain m_main;

	private DevelopListTop.CallMain m_draw;

	/// <summary>
	/// touchSlideFonc does nothing unless this is 1. sideSlideFunc resets it to 0 when a slide
	/// finishes.
	/// </summary>
	private byte m_movemode = 0;

	private Vector2 m_keepInputPos;

	/// <summary>
	/// While true, main runs sideSlideFunc every frame instead of m_main.
	/// </summary>
	private bool m_sideSlideFlag;

	/// <summary>
	/// 0 slides toward the next page, 1 toward the previous page, and 2 eases the scroll back to x
	/// = 0.
	/// </summary>
	private int m_sideSlideMode = 0;

	private float m_sideStartPosX = 0f;

	/// <summary>
	/// The sort picker. While it is non-null, it receives all input and is drawn on top, until it
	/// reports isEnd.
	/// </summary>
	private SelectWindowObject m_selectWindowObj;

	/// <summary>
	/// Tab-switch animation. While it exists, main blocks all other input, and the tab flips only
	/// once it ends.
	/// </summary>
	private SpriteAnimeObject m_touch_button_anim;

	protected ValteRioInput m_input;

	protected GuideObject m_guideObj;

	private SpriteAnimeObject m_page_anim;

	/// <summary>
	/// Optional listener, stored by setCBListUpDate and invoked by GBUpdate.
	/// </summary>
	public DevelopListTop.CB_ListUpdate m_GBupdate;

	public DevelopListTop(MenuScene scene, DevelopListTop.START startwork)
	{
		// The START value is stored as an int.
		this.m_manager = scene;
		this.m_startWork = (int)startwork;
	}

	/// <summary>
	/// Supplies a single network job that reloads the development master data.
	/// NetworkSetting.IS_DUMMY_CONNECT_DEVELOP chooses its dummy mode.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			this.createLoadMasterDataThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP)
		};
	}

	/// <summary>
	/// True only for ids strictly inside 20000000–30000000 or 30000000–40000000, the same two
	/// ranges createLoadMasterDataThread uses to send rows to the warship and unit tables. The
	/// bounds themselves, including 30000000, return false.
	/// </summary>
	private bool IDAdjustment(int id)
	{
		return id > 30000000 && id < 40000000 || (id > 20000000 && id < 30000000);
	}

	public override void init()
	{
		this.initFunc();
	}

	/// <summary>
	/// Order matters: the lists must exist before the page count is computed, and SortManager ends
	/// in pageReset, which fills m_thumbnailObj for the first page.
	/// </summary>
	private void initFunc()
	{
		this.m_manager.test = "開發畫面TOP";
		this.bvy = 0;
		this.createList();
		// Ceiling division. For example, 120 units at 50 per page gives (120 + 49) / 50 = 3 pages.
		// An empty list gives 0, which is raised to 1 so the counter never shows page 1 of 0.
		this.m_pageNumMax = (this.m_unitList.Count + this.ListViweMax - 1) / this.ListViweMax;
		if (this.m_pageNumMax <= 0)
		{
			this.m_pageNumMax = 1;
		}
		this.SortManager();
		this.m_main_anim = new SpriteAnimeObject();
		this.m_main_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
		this.m_main_anim.ChangeSeq(10);
		this.m_main_anim.m_scale = new Vector3(1f, 1f, 1f);
		this.m_main_anim.m_pos = new Vector3(0f, 0f, 0f);
		this.m_main_anim.Update();
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		// Each button gets its own SpriteAnimeObject from the same file, so changing one button's
		// sequence or colour does not affect the others.
		spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
		spriteAnimeObject.ChangeSeq(1);
		spriteAnimeObject.m_scale = new Vector3(1f, 1f, 1f);
		spriteAnimeObject.Update();
		this.m_msbutton.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
		// With both indices equal, the button keeps the same frame whether or not it is touched.
		this.m_msbutton.noTouchIndex = (this.m_msbutton.onTouchIndex = 1);
		this.m_msbutton.Width = 160f;
		this.m_msbutton.Height = 50f;
		this.m_msbutton.Pos = new Vector3(0f, 0f, 0f);
		this.m_msbutton.m_touchSe = 1;
		SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
		spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
		spriteAnimeObject2.ChangeSeq(2);
		spriteAnimeObject2.m_scale = new Vector3(1f, 1f, 1f);
		spriteAnimeObject2.Update();
		this.m_wsbutton.setSpriteAnime(spriteAnimeObject2, -1.02f, 0f, false, false);
		this.m_wsbutton.noTouchIndex = (this.m_wsbutton.onTouchIndex = 2);
		this.m_wsbutton.Width = 160f;
		this.m_wsbutton.Height = 50f;
		this.m_wsbutton.Pos = new Vector3(0f, 0f, 0f);
		this.m_wsbutton.m_touchSe = 1;
		SpriteAnimeObject spriteAnimeObject3 = new SpriteAnimeObject();
		spriteAnimeObject3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
		spriteAnimeObject3.ChangeSeq(6);
		this.m_prevpagebutton.setSpriteAnime(spriteAnimeObject3, 0.7f, 0.5f, false, false);
		this.m_prevpagebutton.ImageColor = new Color(0f, 0f, 0f, 0f);
		this.m_prevpagebutton.Height = 120f;
		this.m_prevpagebutton.Width = 50f;
		this.m_prevpagebutton.noTouchIndex = 6;
		this.m_prevpagebutton.onTouchIndex = 6;
		this.m_prevpagebutton.Pos = new Vector3(40f, 350f, 0f);
		this.m_prevpagebutton.m_touchSe = 1;
		SpriteAnimeObject spriteAnimeObject4 = new SpriteAnimeObject();
		spriteAnimeObject4.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
		spriteAnimeObject4.ChangeSeq(5);
		this.m_nextpagebutton.setSpriteAnime(spriteAnimeObject4, 0.35f, 0.5f, false, false);
		this.m_nextpagebutton.ImageColor = new Color(0f, 0f, 0f, 0f);
		this.m_nextpagebutton.Height = 120f;
		this.m_nextpagebutton.Width = 50f;
		this.m_nextpagebutton.noTouchIndex = 5;
		this.m_nextpagebutton.onTouchIndex = 5;
		this.m_nextpagebutton.Pos = new Vector3(580f, 350f, 0f);
		this.m_nextpagebutton.m_touchSe = 1;
		SpriteAnimeObject spriteAnimeObject5 = new SpriteAnimeObject();
		spriteAnimeObject5.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		spriteAnimeObject5.ChangeSeq(4);
		spriteAnimeObject5.m_scale = new Vector3(1f, 1f, 1f);
		spriteAnimeObject5.m_pos = this.ButtonPos[0];
		spriteAnimeObject5.Update();
		this.m_returnbutton.Height = 80f;
		this.m_returnbutton.Width = 80f;
		this.m_returnbutton.setSpriteAnime(spriteAnimeObject5, 0f, 0f, false, false);
		this.m_returnbutton.noTouchIndex = 4;
		this.m_returnbutton.onTouchIndex = 5;
		this.m_returnbutton.Pos = this.ButtonPos[0];
		this.m_returnbutton.m_touchSe = 3;
		// Grid rows for five units per row, rounded up and capped at 10. For example, storage 23
		// gives 5 rows, so HeightMax becomes 110 * 5 + 330 = 880.
		int num = Mathf.CeilToInt((float)GlobalDatas.m_userdata.m_unit_storage / 5f);
		if (num > 10)
		{
			num = 10;
		}
		// Through this callback object the frame calls listMain for input and listDraw (with its
		// scroll) for drawing, so all list content lives inside the scrolled area.
		this.m_listFrame.addObject(new ValteRioCallBackObject(new ValteRioCallBackObject.MainCallBack(this.listMain), new ValteRioCallBackObject.DrawCallBack(this.listDraw)));
		this.m_listFrame.m_pos = new ValteRio.Math.Vector3(0f, 0f, 0f);
		this.m_listFrame.WidthMax = 720f;
		this.m_listFrame.HeightMax = 110 * num + 330;
		this.m_listFrame.Width = 720f;
		this.m_listFrame.Height = 480f;
		this.m_listFrame.drawScrollBerWidth = false;
		this.m_listFrame.drawScrollBerHeight = false;
		this.m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		SpriteAnimeObject spriteAnimeObject6 = new SpriteAnimeObject();
		spriteAnimeObject6.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
		spriteAnimeObject6.ChangeSeq(4);
		this.m_sortbutton1.setSpriteAnime(spriteAnimeObject6, 0f, 0f, false, false);
		this.m_sortbutton1.noTouchIndex = 4;
		this.m_sortbutton1.onTouchIndex = 4;
		this.m_sortbutton1.ImageColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		this.m_sortbutton1.Width = 310f;
		this.m_sortbutton1.Height = 45f;
		this.m_sortbutton1.Pos = new Vector3(160f, 100f, 0f);
		this.m_sortbutton1.m_type = ValteRioTouchButton.Type.Solid;
		this.m_sortbutton1.m_touchSe = 4;
		SpriteAnimeObject spriteAnimeObject7 = new SpriteAnimeObject();
		spriteAnimeObject7.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
		spriteAnimeObject7.ChangeSeq(4);
		this.m_sortbutton2.setSpriteAnime(spriteAnimeObject7, 0f, 0f, false, false);
		this.m_sortbutton2.noTouchIndex = 4;
		this.m_sortbutton2.onTouchIndex = 4;
		this.m_sortbutton2.ImageColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		this.m_sortbutton2.Width = 310f;
		this.m_sortbutton2.Height = 45f;
		// Puts the second sort button just below the last row. Rows start at y = 160 with a 110
		// pitch, so 5 rows place it at y = 720.
		this.m_sortbutton2.Pos = new Vector3(160f, (float)(110 * num + 110 + 50 + 10), 0f);
		this.m_sortbutton2.m_type = ValteRioTouchButton.Type.Solid;
		this.m_sortbutton2.m_touchSe = 4;
		this.m_sortNo = 0;
		this.m_guideObj = GuideObject.createObject("顯示可武裝開發的MS清單。", 620f);
		this.m_guideObj.m_pos.set(0f, 50f, 1f);
		this.m_page_anim = new SpriteAnimeObject();
		this.m_page_anim.LoadFromFileResouce("FrameWork/Caution/use.bytes");
		this.m_page_anim.ChangeSeq(6);
		// On the first main call, this delegate only replaces itself with mainFunc, so input
		// handling starts on the following frame.
		this.m_main = delegate
		{
			this.m_main = new DevelopListTop.CallMain(this.mainFunc);
		};
		this.m_draw = new DevelopListTop.CallMain(this.drawFunc);
	}

	/// <summary>
	/// Rebuilds both lists from the user data. It skips empty entries (id 0) and keeps an item only
	/// if at least one of its three development slots has an id in range and a nonzero required
	/// level. It then recounts the items that can develop now.
	/// </summary>
	public void createList()
	{
		this.m_unitList.Clear();
		for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count<UnitData>(); i++)
		{
			if (GlobalDatas.m_userdata.m_units[i].id != 0)
			{
				MSObject mSObject = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id);
				if ((this.IDAdjustment(mSObject.getDevelopID(0)) && mSObject.getDevelopLevel(0) != 0) || (this.IDAdjustment(mSObject.getDevelopID(1)) && mSObject.getDevelopLevel(1) != 0) || (this.IDAdjustment(mSObject.getDevelopID(2)) && mSObject.getDevelopLevel(2) != 0))
				{
					this.m_unitList.Add(mSObject);
				}
			}
		}
		this.m_develop_num_ms = 0;
		for (int j = 0; j < this.m_unitList.Count; j++)
		{
			for (int k = 0; k < 3; k++)
			{
				// The break counts each unit at most once, even when several of its slots qualify.
				if (this.IDAdjustment(this.m_unitList[j].getDevelopID(k)) && this.m_unitList[j].getLevel() >= this.m_unitList[j].getDevelopLevel(k))
				{
					this.m_develop_num_ms++;
					break;
				}
			}
		}
		this.m_shipList.Clear();
		for (int l = 0; l < GlobalDatas.m_userdata.m_ships.Count<ShipData>(); l++)
		{
			if (GlobalDatas.m_userdata.m_ships[l].id != 0)
			{
				WSObject wSObject = WSObject.createObject(GlobalDatas.m_userdata.m_ships[l].item_id);
				if ((this.IDAdjustment(wSObject.getDevelopID(0)) && wSObject.getDevelopLevel(0) != 0) || (this.IDAdjustment(wSObject.getDevelopID(1)) && wSObject.getDevelopLevel(1) != 0) || (this.IDAdjustment(wSObject.getDevelopID(2)) && wSObject.getDevelopLevel(2) != 0))
				{
					this.m_shipList.Add(wSObject);
				}
			}
		}
		this.m_develop_num_ws = 0;
		for (int m = 0; m < this.m_shipList.Count; m++)
		{
			for (int n = 0; n < 3; n++)
			{
				if (this.IDAdjustment(this.m_shipList[m].getDevelopID(n)) && this.m_shipList[m].getLevel() >= this.m_shipList[m].getDevelopLevel(n))
				{
					this.m_develop_num_ws++;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Resets the scene to page 1 of the current tab. This follows a tab flip or a development
	/// result, because in both cases the list contents or page size have changed.
	/// </summary>
	public void tagChange()
	{
		this.m_listStartNum = 0;
		this.m_listStartNumPrev = 0;
		this.ListViweMax = ((this.m_tag == 0) ? 50 : 20);
		this.m_pageNumNow = 1;
		this.m_pageDrawFlag = false;
		this.m_prevpageFlag = false;
		this.m_nextpageFlag = false;
		// Rough row count at 5 columns for units or 2 for ships, capped at 10. SortManager →
		// pageReset below recomputes HeightMax and the button position from the real slot count.
		int num = Mathf.CeilToInt((float)GlobalDatas.m_userdata.m_unit_storage / ((this.m_tag == 0) ? 5f : 2f));
		if (num > 10)
		{
			num = 10;
		}
		this.m_listFrame.HeightMax = 110 * num + 330;
		this.m_sortbutton2.Pos = new Vector3(160f, (float)(110 * num + 110 + 50 + 10), 0f);
		this.m_sortbutton2.m_object.Update();
		// Same ceiling division as initFunc, applied to whichever list the tab selects, with the
		// same clamp to at least one page.
		this.m_pageNumMax = ((this.m_tag == 0) ? ((this.m_unitList.Count + this.ListViweMax - 1) / this.ListViweMax) : ((this.m_shipList.Count + this.ListViweMax - 1) / this.ListViweMax));
		if (this.m_pageNumMax <= 0)
		{
			this.m_pageNumMax = 1;
		}
		this.SortManager();
		// Returns the frame to its origin so the new tab does not open mid-scroll or mid-slide.
		this.m_listFrame.m_scroll.x = 0f;
		this.m_listFrame.m_scroll.y = 0f;
	}

	/// <summary>
	/// Frees the thumbnail textures of the page that starts at m_listStartNumPrev, in the current
	/// tab's list, and stops at the end of the list. main calls it before changing m_tag, so the
	/// paths are built for the tab being left.
	/// </summary>
	public void deleteTextrue()
	{
		for (int i = 0; i < this.ListViweMax; i++)
		{
			if (this.m_tag == 0)
			{
				if (i + this.m_listStartNumPrev >= this.m_unitList.Count)
				{
					break;
				}
				ValteRioTextureManager.deleteTexture(GameParameter.createUnitThumbnailPath(this.m_unitList[i + this.m_listStartNumPrev].getID(), false));
			}
			else
			{
				if (i + this.m_listStartNumPrev >= this.m_shipList.Count)
				{
					break;
				}
				ValteRioTextureManager.deleteTexture(GameParameter.createShipThumbnailPath(this.m_shipList[i + this.m_listStartNumPrev].getID(), false));
			}
		}
	}

	/// <summary>
	/// Rebuilds the grid for the current page. The number of slots follows storage capacity, not
	/// list length, so slots past the end of the list become inactive placeholders with the id-0
	/// thumbnail. For example, with unit storage 60 and 50 per page, page 2 (start 50) gets 10
	/// slots.
	/// </summary>
	public void pageReset()
	{
		this.m_thumbnailObj.Clear();
		ThumbnailObject.setAnimetionTime();
		if (this.m_tag == 0)
		{
			for (int i = 0; i < GlobalDatas.m_userdata.m_unit_storage; i++)
			{
				if (this.ListViweMax <= i)
				{
					break;
				}
				if (this.m_listStartNum != 0)
				{
					if (GlobalDatas.m_userdata.m_unit_storage - this.m_listStartNum <= i)
					{
						break;
					}
				}
				ThumbnailObject thumbnailObject;
				if (i + this.m_listStartNum >= this.m_unitList.Count)
				{
					thumbnailObject = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, false), false, 0);
					thumbnailObject.setImageSize(100f, 100f);
					// Unit grid has five columns: x = 40 + 110·column and y = 160 + 110·row. Slot
					// 7 is at (260, 270).
					thumbnailObject.m_pos = new Vector3((float)(40 + 110 * (i % 5)), (float)(110 + 110 * (i / 5) + 50), 0f);
					thumbnailObject.m_button.m_active = false;
				}
				else
				{
					thumbnailObject = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(this.m_unitList[i + this.m_listStartNum].getID(), false), false, 0);
					thumbnailObject.setImageSize(100f, 100f);
					thumbnailObject.m_pos = new Vector3((float)(40 + 110 * (i % 5)), (float)(110 + 110 * (i / 5) + 50), 0f);
					thumbnailObject.m_button.m_touchSe = 1;
					thumbnailObject.addLvIcon(this.m_unitList[i + this.m_listStartNum].getLevel());
					if (GlobalDatas.m_userdata.forceCheck(this.m_unitList[i + this.m_listStartNum].getSeverItemID(), -1))
					{
						thumbnailObject.addUseIcon();
					}
					// Dimming order: every thumbnail starts dimmed, is undimmed if some slot's
					// required level is met, then is dimmed again if forceCheck holds, if it is
					// locked, or if it has an item status. Any of those three overrides
					// developability.
					thumbnailObject.setDim(true);
					for (int j = 0; j < 3; j++)
					{
						if (this.IDAdjustment(this.m_unitList[i + this.m_listStartNum].getDevelopID(j)) && this.m_unitList[i + this.m_listStartNum].getLevel() >= this.m_unitList[i + this.m_listStartNum].getDevelopLevel(j))
						{
							thumbnailObject.addDevelopIcon();
							thumbnailObject.setDim(false);
							break;
						}
					}
					if (GlobalDatas.m_userdata.forceCheck(this.m_unitList[i + this.m_listStartNum].getSeverItemID(), -1))
					{
						thumbnailObject.setDim(true);
					}
					if (this.m_unitList[i + this.m_listStartNum].isLock())
					{
						thumbnailObject.addMyFavoritesIcon();
						thumbnailObject.setDim(true);
					}
					if (GameParameter.isItemStatus(0, this.m_unitList[i + this.m_listStartNum].getSeverItemID()))
					{
						thumbnailObject.addStatusIcon(GameParameter.getItemStatus(0, this.m_unitList[i + this.m_listStartNum].getSeverItemID()));
						thumbnailObject.setDim(true);
					}
				}
				this.m_thumbnailObj.Add(thumbnailObject);
			}
			// Recomputes the frame height and lower sort button from the number of slots actually
			// built, capped at 10 rows.
			int num = Mathf.CeilToInt((float)this.m_thumbnailObj.Count / 5f);
			if (num > 10)
			{
				num = 10;
			}
			this.m_listFrame.HeightMax = 110 * num + 330;
			this.m_sortbutton2.Pos = new Vector3(160f, (float)(110 * num + 110 + 50 + 10), 0f);
		}
		else
		{
			for (int k = 0; k < GlobalDatas.m_userdata.m_ship_storage; k++)
			{
				if (this.ListViweMax <= k)
				{
					break;
				}
				if (this.m_listStartNum != 0)
				{
					if (GlobalDatas.m_userdata.m_ship_storage - this.m_listStartNum <= k)
					{
						break;
					}
				}
				ThumbnailObject thumbnailObject;
				if (k + this.m_listStartNum >= this.m_shipList.Count)
				{
					thumbnailObject = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0, false), true, 0);
					thumbnailObject.setImageSize(100f, 100f);
					// Ship grid has two columns 210 apart, starting at x = 100, with the same row
					// pitch as units.
					thumbnailObject.m_pos = new Vector3((float)(100 + 210 * (k % 2)), (float)(110 + 110 * (k / 2) + 50), 0f);
					thumbnailObject.m_button.m_active = false;
				}
				else
				{
					thumbnailObject = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(this.m_shipList[k + this.m_listStartNum].getID(), false), true, 0);
					thumbnailObject.setImageSize(100f, 100f);
					thumbnailObject.m_pos = new Vector3((float)(100 + 210 * (k % 2)), (float)(110 + 110 * (k / 2) + 50), 0f);
					thumbnailObject.m_button.m_touchSe = 1;
					thumbnailObject.addLvIcon(this.m_shipList[k + this.m_listStartNum].getLevel());
					if (GlobalDatas.m_userdata.forceCheck(this.m_shipList[k + this.m_listStartNum].getSeverItemID(), -1))
					{
						thumbnailObject.addUseIcon();
					}
					thumbnailObject.setDim(true);
					for (int l = 0; l < 3; l++)
					{
						if (this.IDAdjustment(this.m_shipList[k + this.m_listStartNum].getDevelopID(l)) && this.m_shipList[k + this.m_listStartNum].getLevel() >= this.m_shipList[k + this.m_listStartNum].getDevelopLevel(l))
						{
							thumbnailObject.addDevelopIcon();
							thumbnailObject.setDim(false);
						}
					}
					if (GlobalDatas.m_userdata.forceCheck(this.m_shipList[k + this.m_listStartNum].getSeverItemID(), -1))
					{
						thumbnailObject.setDim(true);
					}
					if (this.m_shipList[k + this.m_listStartNum].isLock())
					{
						thumbnailObject.addMyFavoritesIcon();
						thumbnailObject.setDim(true);
					}
					if (GameParameter.isItemStatus(2, this.m_shipList[k + this.m_listStartNum].getSeverItemID()))
					{
						thumbnailObject.addStatusIcon(GameParameter.getItemStatus(2, this.m_shipList[k + this.m_listStartNum].getSeverItemID()));
						thumbnailObject.setDim(true);
					}
				}
				this.m_thumbnailObj.Add(thumbnailObject);
			}
			int num2 = Mathf.CeilToInt((float)this.m_thumbnailObj.Count / 2f);
			if (num2 > 10)
			{
				num2 = 10;
			}
			this.m_listFrame.HeightMax = 110 * num2 + 330;
			this.m_sortbutton2.Pos = new Vector3(160f, (float)(110 * num2 + 110 + 50 + 10), 0f);
		}
		this.m_pageDrawFlag = false;
		this.m_prevpageFlag = false;
		this.m_nextpageFlag = false;
		// A previous page exists on any page other than 1. A next page exists when items remain
		// past this page. For example, 120 units on page 3 (start 100) gives 120 > 150 false, so
		// there is no next page.
		if (this.m_pageNumNow != 1)
		{
			this.m_prevpageFlag = true;
			this.m_pageDrawFlag = true;
		}
		if (((this.m_tag == 0) ? this.m_unitList.Count : this.m_shipList.Count) > this.m_listStartNum + this.ListViweMax)
		{
			this.m_nextpageFlag = true;
			this.m_pageDrawFlag = true;
		}
	}

	/// <summary>
	/// Only one input consumer runs per frame, in priority order: the tab animation, the sort
	/// picker, a touch drag, an automatic slide, then m_main. Each one that acts returns early.
	/// </summary>
	public override void main(ValteRioInput input)
	{
		this.m_input = input;
		if (this.m_touch_button_anim != null)
		{
			// When the tab animation ends, the old tab's textures are freed while m_tag still
			// names it. Then the tag flips, the guide text changes, and tagChange rebuilds paging
			// for the new tab.
			if (this.m_touch_button_anim.isEnd())
			{
				this.m_touch_button_anim = null;
				if (this.m_tag == 1)
				{
					this.deleteTextrue();
					this.m_tag = 0;
					this.m_guideObj.setString("顯示可武裝開發的MS清單。");
					this.tagChange();
				}
				else
				{
					this.deleteTextrue();
					this.m_tag = 1;
					this.m_guideObj.setString("顯示可武裝開發的戰艦清單。");
					this.tagChange();
				}
			}
			return;
		}
		if (this.m_main != null)
		{
			this.m_guideObj.main();
			if (this.m_selectWindowObj != null)
			{
				this.m_selectWindowObj.main(input);
				if (this.m_selectWindowObj.isEnd())
				{
					this.m_selectWindowObj = null;
				}
				return;
			}
			if (this.touchSlideFonc())
			{
				return;
			}
			if (this.m_sideSlideFlag)
			{
				this.sideSlideFunc();
				return;
			}
			this.m_main();
		}
	}

	/// <summary>
	/// bvy steps through a small state sequence. States 0 and 1 each wait one frame, state 2
	/// handles input, state 3 waits one more frame, and state 4 pops this scene and resets to 0.
	/// </summary>
	private void mainFunc()
	{
		switch (this.bvy)
		{
		case 0:
			this.bvy = 1;
			break;
		case 1:
			this.bvy = 2;
			break;
		case 2:
		{
			if (this.m_msbutton.isTouchUp(this.m_input))
			{
				// Tapping the tab that is already active does nothing special; control falls
				// through to m_listFrame.main below.
				if (this.m_tag == 1)
				{
					this.m_touch_button_anim = new SpriteAnimeObject();
					this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
					this.m_touch_button_anim.ChangeSeq(12);
					this.m_touch_button_anim.m_pos.Set(0f, 0f, 0f);
					return;
				}
			}
			else if (this.m_wsbutton.isTouchUp(this.m_input))
			{
				if (this.m_tag == 0)
				{
					this.m_touch_button_anim = new SpriteAnimeObject();
					this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
					this.m_touch_button_anim.ChangeSeq(12);
					// Offset places the highlight animation over the warship tab instead of the
					// unit tab.
					this.m_touch_button_anim.m_pos.Set(164f, 0f, 0f);
					return;
				}
			}
			else
			{
				// The return button and the device back key both start the exit sequence through
				// state 3.
				if (this.m_returnbutton.isTouchUp(this.m_input) || this.m_input.isBackKey())
				{
					this.bvy = 3;
					return;
				}
				// Arrow taps count only when pageReset enabled that direction.
				if (this.m_prevpageFlag && this.m_prevpagebutton.isTouchUp(this.m_input))
				{
					this.prevPage();
					return;
				}
				if (this.m_nextpageFlag && this.m_nextpagebutton.isTouchUp(this.m_input))
				{
					this.nextPage();
					return;
				}
			}
			this.m_listFrame.main(this.m_input);
			break;
		}
		case 3:
			this.bvy = 4;
			break;
		case 4:
			this.m_manager.popScene(1);
			this.bvy = 0;
			break;
		}
		// The header animation advances every frame, whatever state bvy is in.
		this.m_main_anim.Update();
	}

	public override void fiexdMain()
	{
	}

	public override void draw()
	{
		if (this.m_draw != null)
		{
			this.m_draw();
		}
	}

	/// <summary>
	/// Draw order sets layering: background, then the scrolled list (via listDraw), page arrows,
	/// return button, and finally the sort picker on top.
	/// </summary>
	private void drawFunc()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_kaihatsu_sekkei.png", 0f, 0f, 720f, 480f, 10f, ValteRio.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		this.m_listFrame.draw();
		if (this.m_pageDrawFlag)
		{
			// Enabled arrows are drawn at mid grey and disabled ones near black. Both are drawn
			// whenever either direction is available.
			this.m_prevpagebutton.m_object.color = (this.m_prevpageFlag ? new SpriteAnimetion.Color(128f, 128f, 128f, 255f) : new SpriteAnimetion.Color(32f, 32f, 32f, 255f));
			this.m_nextpagebutton.m_object.color = (this.m_nextpageFlag ? new SpriteAnimetion.Color(128f, 128f, 128f, 255f) : new SpriteAnimetion.Color(32f, 32f, 32f, 255f));
			this.m_prevpagebutton.draw();
			this.m_nextpagebutton.draw();
		}
		this.m_returnbutton.draw();
		if (this.m_selectWindowObj != null)
		{
			this.m_selectWindowObj.draw();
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
	/// Called by m_listFrame with the frame's input. A tap on either sort button opens a checkbox
	/// picker preset to m_sortNo; choosing an entry stores its index and re-sorts, which rebuilds
	/// the page.
	/// </summary>
	public int listMain(ValteRioInput m_input)
	{
		if (this.m_sortbutton1.isTouchUp(m_input) || this.m_sortbutton2.isTouchUp(m_input))
		{
			this.m_selectWindowObj = SelectWindowObject.createCheckBoxObject(this.m_sortNo, delegate
			{
				this.m_sortNo = (byte)this.m_selectWindowObj.m_index;
				this.SortManager();
			}, this.m_sortname);
		}
		else
		{
			for (int i = 0; i < this.m_thumbnailObj.Count; i++)
			{
				if (this.m_thumbnailObj[i].isTouchUp(m_input))
				{
					if (i >= ((this.m_tag == 0) ? this.m_unitList.Count<MSObject>() : this.m_shipList.Count<WSObject>()))
					{
						break;
					}
					// Converts the slot index into an absolute list index by adding the page
					// start.
					this.m_listSelectNoNow = i + this.m_listStartNum;
					if (this.m_tag == 0)
					{
						DevelopList developList = new DevelopList(this.m_manager, DevelopList.START.FADE, this.m_tag, this.m_unitList[this.m_listSelectNoNow], null);
						// After development, both lists are rebuilt and the view returns to page
						// 1. In dummy-connect mode, the tapped entry is removed first.
						developList.setCallback(delegate(bool devlop)
						{
							if (devlop)
							{
								if (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP)
								{
									this.m_unitList.RemoveAt(this.m_listSelectNoNow);
								}
								this.createList();
								this.tagChange();
							}
						});
						this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
						{
							developList
						});
					}
					else
					{
						DevelopList developList2 = new DevelopList(this.m_manager, DevelopList.START.FADE, this.m_tag, null, this.m_shipList[this.m_listSelectNoNow]);
						developList2.setCallback(delegate(bool devlop)
						{
							if (devlop)
							{
								if (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP)
								{
									this.m_shipList.RemoveAt(this.m_listSelectNoNow);
								}
								this.createList();
								this.tagChange();
							}
						});
						this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
						{
							developList2
						});
					}
				}
			}
		}
		// Always returns 0.
		return 0;
	}

	/// <summary>
	/// Every header element is shifted by −scroll.x, so the header slides sideways with the page
	/// during page changes.
	/// </summary>
	public void listDraw(ValteRio.Math.Vector3 scroll)
	{
		// Each text is drawn twice: first black, offset 2 px right and down, then white, giving a
		// drop shadow.
		ValteRio2DManager.drawText("開發可能數:", 520f - scroll.x + 2f, 26f, 10f, new Color(0f, 0f, 0f), 12f, 12f, TextAnchor.MiddleLeft);
		ValteRio2DManager.drawText("開發可能數:", 520f - scroll.x, 24f, 10f, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.MiddleLeft);
		if (this.m_tag == 0)
		{
			ValteRio2DManager.drawText(this.m_develop_num_ms.ToString(), 685f - scroll.x + 2f, 26f, 10f, new Color(0f, 0f, 0f), 12f, 12f, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText(this.m_develop_num_ms.ToString(), 685f - scroll.x, 24f, 10f, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.MiddleCenter);
		}
		else
		{
			ValteRio2DManager.drawText(this.m_develop_num_ws.ToString(), 685f - scroll.x + 2f, 26f, 10f, new Color(0f, 0f, 0f), 12f, 12f, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText(this.m_develop_num_ws.ToString(), 685f - scroll.x, 24f, 10f, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.MiddleCenter);
		}
		this.m_main_anim.m_pos = new Vector3(0f - scroll.x, 0f, 0f);
		this.m_main_anim.Update();
		this.m_main_anim.Draw();
		this.m_msbutton.Pos = new Vector3(0f - scroll.x, 0f, 0f);
		// The active tab's button is drawn brighter than the inactive one.
		this.m_msbutton.m_object.color = ((this.m_tag == 0) ? new SpriteAnimetion.Color(128f, 128f, 128f, 255f) : new SpriteAnimetion.Color(64f, 64f, 64f, 255f));
		this.m_msbutton.draw();
		this.m_wsbutton.Pos = new Vector3(0f - scroll.x, 0f, 0f);
		this.m_wsbutton.m_object.color = ((this.m_tag == 1) ? new SpriteAnimetion.Color(128f, 128f, 128f, 255f) : new SpriteAnimetion.Color(64f, 64f, 64f, 255f));
		this.m_wsbutton.draw();
		if (this.m_touch_button_anim != null)
		{
			this.m_touch_button_anim.Update();
			this.m_touch_button_anim.Draw();
		}
		this.m_guideObj.draw(scroll.x);
		this.m_sortbutton1.draw();
		this.m_sortbutton2.draw();
		// One width is computed from the current label and reused for the labels on both sort
		// buttons.
		float stringSafeSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_sortname[(int)this.m_sortNo], 14f, 270f);
		ValteRio2DManager.drawText(this.m_sortname[(int)this.m_sortNo], this.m_sortbutton1.Pos.x + 135f, this.m_sortbutton1.Pos.y + 10f, 0f, new Color(0f, 0f, 0f), stringSafeSize_Width, 14f, TextAnchor.UpperCenter);
		ValteRio2DManager.drawText(this.m_sortname[(int)this.m_sortNo], this.m_sortbutton2.Pos.x + 135f, this.m_sortbutton2.Pos.y + 10f, 0f, new Color(0f, 0f, 0f), stringSafeSize_Width, 14f, TextAnchor.UpperCenter);
		// Advances the shared thumbnail animation once per draw, before any thumbnail is drawn.
		ThumbnailObject.updateAnimetion();
		for (int i = 0; i < this.m_thumbnailObj.Count; i++)
		{
			// Skips thumbnails whose 100 px tall cell falls outside the frame's visible vertical
			// range.
			if (this.m_listFrame.drawScope(this.m_thumbnailObj[i].m_pos.y, this.m_thumbnailObj[i].m_pos.y + 100f))
			{
				this.m_thumbnailObj[i].draw();
				this.m_thumbnailObj[i].drawIcon();
			}
		}
		// The page counter sits 50 px above the bottom of the frame, so it follows HeightMax as
		// the row count changes.
		this.m_page_anim.m_pos.Set(155f, this.m_listFrame.HeightMax - 50f, 0f);
		this.m_page_anim.Update();
		this.m_page_anim.Draw();
		ValteRio2DManager.drawText(string.Concat(new object[]
		{
			this.m_pageNumNow,
			"／",
			this.m_pageNumMax,
			" 頁"
		}), 306f, this.m_listFrame.HeightMax - 50f + 16f, 0f, new Color(1f, 1f, 1f), 10f, 10f, TextAnchor.MiddleCenter);
	}

	/// <summary>
	/// Sorts the current tab's list in place by m_sortNo, then rebuilds the page. An empty list
	/// skips sorting, and any m_sortNo above 11 leaves the order unchanged; pageReset runs in every
	/// case.
	/// </summary>
	public void SortManager()
	{
		if (this.m_tag == 0)
		{
			if (this.m_unitList.Count == 0)
			{
				this.pageReset();
				return;
			}
			switch (this.m_sortNo)
			{
			case 0:
				SortObject.SortLv(this.m_unitList, 1);
				break;
			case 1:
				SortObject.SortLv(this.m_unitList, 0);
				break;
			case 2:
				SortObject.SortAttack(this.m_unitList, 1);
				break;
			case 3:
				SortObject.SortAttack(this.m_unitList, 0);
				break;
			case 4:
				SortObject.SortDefense(this.m_unitList, 1);
				break;
			case 5:
				SortObject.SortDefense(this.m_unitList, 0);
				break;
			case 6:
				SortObject.SortAbs(this.m_unitList, 1);
				break;
			case 7:
				SortObject.SortAbs(this.m_unitList, 0);
				break;
			case 8:
				SortObject.SortRarity(this.m_unitList, 1);
				break;
			case 9:
				SortObject.SortRarity(this.m_unitList, 0);
				break;
			case 10:
				SortObject.SortCost(this.m_unitList, 1);
				break;
			case 11:
				SortObject.SortCost(this.m_unitList, 0);
				break;
			}
			this.pageReset();
			return;
		}
		else
		{
			if (this.m_shipList.Count == 0)
			{
				this.pageReset();
				return;
			}
			switch (this.m_sortNo)
			{
			case 0:
				SortObject.SortLv(this.m_shipList, 1);
				break;
			case 1:
				SortObject.SortLv(this.m_shipList, 0);
				break;
			case 2:
				SortObject.SortAttack(this.m_shipList, 1);
				break;
			case 3:
				SortObject.SortAttack(this.m_shipList, 0);
				break;
			case 4:
				SortObject.SortDefense(this.m_shipList, 1);
				break;
			case 5:
				SortObject.SortDefense(this.m_shipList, 0);
				break;
			case 6:
				SortObject.SortAbs(this.m_shipList, 1);
				break;
			case 7:
				SortObject.SortAbs(this.m_shipList, 0);
				break;
			case 8:
				SortObject.SortRarity(this.m_shipList, 1);
				break;
			case 9:
				SortObject.SortRarity(this.m_shipList, 0);
				break;
			case 10:
				SortObject.SortCost(this.m_shipList, 1);
				break;
			case 11:
				SortObject.SortCost(this.m_shipList, 0);
				break;
			}
			this.pageReset();
			return;
		}
	}

	public void setCBListUpDate(DevelopListTop.CB_ListUpdate call)
	{
		this.m_GBupdate = call;
	}

	/// <summary>
	/// Does nothing when no listener has been set.
	/// </summary>
	public void GBUpdate(short index)
	{
		if (this.m_GBupdate != null)
		{
			this.m_GBupdate(index);
		}
	}

	/// <summary>
	/// Moves one page forward and starts slide mode 0. On the last page, the number is restored and
	/// false is returned, with the start index unchanged. For example, page 3 of 3 goes to 4, is
	/// clamped back to 3, and returns false.
	/// </summary>
	public bool nextPage()
	{
		this.m_pageNumNow++;
		if (this.m_pageNumNow > this.m_pageNumMax)
		{
			this.m_pageNumNow = this.m_pageNumMax;
			return false;
		}
		this.m_listStartNumPrev = this.m_listStartNum;
		this.m_listStartNum += this.ListViweMax;
		this.m_sideSlideFlag = true;
		this.m_sideSlideMode = 0;
		return true;
	}

	/// <summary>
	/// Mirror of nextPage. It steps back one page and starts slide mode 1; on page 1, it clamps and
	/// returns false.
	/// </summary>
	public bool prevPage()
	{
		this.m_pageNumNow--;
		if (this.m_pageNumNow < 1)
		{
			this.m_pageNumNow = 1;
			return false;
		}
		this.m_listStartNumPrev = this.m_listStartNum;
		this.m_listStartNum -= this.ListViweMax;
		this.m_sideSlideFlag = true;
		this.m_sideSlideMode = 1;
		return true;
	}

	/// <summary>
	/// Animates a page change through the frame's horizontal scroll. Each step is a third of the
	/// remaining distance, truncated, and at least 5 so the motion always finishes. From 0, mode 0
	/// moves 226, then 151, and so on until x passes 680. It then jumps to −680, swaps in the new
	/// page's thumbnails, and eases back to 0.
	/// </summary>
	private void sideSlideFunc()
	{
		if (this.m_sideSlideMode == 0)
		{
			float num = 680f - this.m_listFrame.m_scroll.x;
			if (num >= 0f)
			{
				int num2 = (int)(num / 3f);
				if (num2 < 5)
				{
					num2 = 5;
				}
				this.m_listFrame.m_scroll.x = this.m_listFrame.m_scroll.x + (float)num2;
				this.m_listFrame.m_scroll.set(this.m_listFrame.m_scroll.x, this.m_listFrame.m_scroll.y, 0f);
			}
			else
			{
				// The content swap happens while the list is fully off screen. Old textures are
				// freed before the new page is built.
				this.m_listFrame.m_scroll.set(-680f, 0f, 0f);
				this.deleteTextrue();
				this.pageReset();
				this.m_sideSlideMode = 2;
			}
		}
		// These checks are separate ifs, so on the frame a mode switches to 2, the first return
		// step runs immediately.
		if (this.m_sideSlideMode == 1)
		{
			float num3 = 680f + this.m_listFrame.m_scroll.x;
			if (num3 >= 0f)
			{
				int num4 = (int)(num3 / 3f);
				if (num4 < 5)
				{
					num4 = 5;
				}
				this.m_listFrame.m_scroll.x = this.m_listFrame.m_scroll.x - (float)num4;
				this.m_listFrame.m_scroll.set(this.m_listFrame.m_scroll.x, this.m_listFrame.m_scroll.y, 0f);
			}
			else
			{
				this.m_listFrame.m_scroll.set(680f, 0f, 0f);
				this.deleteTextrue();
				this.pageReset();
				this.m_sideSlideMode = 2;
			}
		}
		if (this.m_sideSlideMode == 2)
		{
			float x = this.m_listFrame.m_scroll.x;
			if (x < 0f)
			{
				int num5 = (int)(-x / 3f);
				if (num5 < 5)
				{
					num5 = 5;
				}
				this.m_listFrame.m_scroll.x = this.m_listFrame.m_scroll.x + (float)num5;
				// Until x reaches 0 the slide continues. On arrival, all drag and slide state is
				// cleared so the next gesture starts fresh.
				if (this.m_listFrame.m_scroll.x < 0f)
				{
					this.m_listFrame.m_scroll.set(this.m_listFrame.m_scroll.x, this.m_listFrame.m_scroll.y, 0f);
					return;
				}
				this.m_listFrame.m_scroll.set(0f, this.m_listFrame.m_scroll.y, 0f);
				this.m_sideSlideFlag = false;
				this.m_sideStartPosX = 0f;
				this.m_keepInputPos = new Vector2(0f, 0f);
				this.m_movemode = 0;
				return;
			}
			else if (x >= 0f)
			{
				int num6 = (int)(x / 3f);
				if (num6 < 5)
				{
					num6 = 5;
				}
				this.m_listFrame.m_scroll.x = this.m_listFrame.m_scroll.x - (float)num6;
				if (this.m_listFrame.m_scroll.x > 0f)
				{
					this.m_listFrame.m_scroll.set(this.m_listFrame.m_scroll.x, this.m_listFrame.m_scroll.y, 0f);
					return;
				}
				this.m_listFrame.m_scroll.set(0f, this.m_listFrame.m_scroll.y, 0f);
				this.m_sideSlideFlag = false;
				this.m_sideStartPosX = 0f;
				this.m_keepInputPos = new Vector2(0f, 0f);
				this.m_movemode = 0;
			}
		}
	}

	/// <summary>
	/// Handles a sideways drag on the list. While the finger moves, the scroll follows the finger's
	/// delta and the method returns true, so main skips everything else. On release, the swipe
	/// distance decides whether to turn the page.
	/// </summary>
	public bool touchSlideFonc()
	{
		if (this.m_movemode != 1)
		{
			return false;
		}
		if (this.m_input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_MOVE)
		{
			float num = this.m_keepInputPos.x - this.m_input.m_touchPos.x;
			float num2 = this.m_listFrame.m_scroll.x + num;
			float y = this.m_listFrame.m_scroll.y;
			this.m_listFrame.m_scroll.set(num2, y, 0f);
			this.m_keepInputPos = this.m_input.m_touchPos;
			return true;
		}
		if (this.m_input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP)
		{
			// A swipe of 200 px or more pages forward, and −200 px or less pages back. A shorter
			// swipe, or one at the first or last page, eases back to the current page through mode
			// 2.
			this.m_sideStartPosX -= this.m_keepInputPos.x;
			if (this.m_sideStartPosX >= 200f)
			{
				if (!this.nextPage())
				{
					this.m_sideSlideMode = 2;
					this.m_sideSlideFlag = true;
				}
			}
			else if (this.m_sideStartPosX <= -200f)
			{
				if (!this.prevPage())
				{
					this.m_sideSlideMode = 2;
					this.m_sideSlideFlag = true;
				}
			}
			else
			{
				this.m_sideSlideMode = 2;
				this.m_sideSlideFlag = true;
			}
		}
		// Returns false on release, so main continues the same frame, where the slide flag set
		// here is handled immediately.
		return false;
	}

	/// <summary>
	/// The setup delegate builds the develop master-data request. On success, both development
	/// tables are cleared, and each row is sent to the unit or warship table by its unit_id range.
	/// A null response is ignored, and the error callback does nothing.
	/// </summary>
	private NetworkThreadObject createLoadMasterDataThread(bool dummy = true)
	{
		return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate
		{
			GameConnectProt.get_all_master_develop_Q result = new GameConnectProt.get_all_master_develop_Q();
			return result;
		}), this.m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate(GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			GameConnectProt.get_all_master_develop_R get_all_master_develop_R = (GameConnectProt.get_all_master_develop_R)r;
			ValteRioDebugLogSystem.debugLog("----------------------------------------------------------");
			ValteRioDebugLogSystem.debugLog("【開發主資料讀取】");
			ValteRioDebugLogSystem.debugLog("temp.num :" + get_all_master_develop_R.num);
			ValteRioDebugLogSystem.debugLog("----------------------------------------------------------");
			DataBaseUnit.developdata_reset(-1);
			DataBaseWarShip.developdata_reset(-1);
			// Rows whose unit_id is in neither range are dropped.
			for (int i = 0; i < get_all_master_develop_R.master.Length; i++)
			{
				if (get_all_master_develop_R.master[i].unit_id > 30000000 && get_all_master_develop_R.master[i].unit_id < 40000000)
				{
					DataBaseUnit.developdata_set(get_all_master_develop_R.master[i]);
				}
				else if (get_all_master_develop_R.master[i].unit_id > 20000000 && get_all_master_develop_R.master[i].unit_id < 30000000)
				{
					DataBaseWarShip.developdata_set(get_all_master_develop_R.master[i]);
				}
			}
		})), this.m_manager.createErrorCall(new MenuScene.addCallback(delegate
		{
		})), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Signature of the optional listener that GBUpdate calls with an index.
	/// </summary>
	public delegate void CB_ListUpdate(short index);

	/// <summary>
	/// Parameterless type used for the swappable m_main and m_draw delegates.
	/// </summary>
	private delegate void CallMain();

	/// <summary>
	/// Values 0 to 11 line up by position with m_sortname and the SortManager cases, and MAX equals
	/// their count.
	/// </summary>
	private enum SORT
	{
		UP_Level,
		DOWN_Level,
		UP_ATK,
		DOWN_ATK,
		UP_DEF,
		DOWN_DEF,
		UP_ABS,
		DOWN_ABS,
		UP_RARE,
		DOWN_RARE,
		UP_COST,
		DOWN_COST,
		MAX
	}

	/// <summary>
	/// The constructor stores the chosen value as an int in m_startWork.
	/// </summary>
	public enum START
	{
		FADE,
		END
	}
}
