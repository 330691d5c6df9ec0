/*
 * Runs a four-tab friend screen (friends, incoming notices, sent requests, blacklist) inside a
 * MenuScene. Each tab's list is loaded from the game server, or from generated dummy data, into
 * m_friendInfoList and shown twenty rows per page in a scrolling window frame. Each frame, main
 * waits for any tab-press animation or running connection to finish, handles horizontal page
 * slides, and then invokes m_main. m_main is the step machine in mainFunc, which moves between
 * list input, a row-removal animation, caution dialogs and reloads. Network callbacks write the
 * list, clear m_connect and set m_step, so the frame loop and those callbacks share most state.
 * Row actions chain requests: fetch a ticket, check that the selected user is still on the
 * server's list, send the action, and on success animate the row away.
 */
using ValteRio;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

internal class FriendList2 : MenuScene.MenuSubScene
{
	/// <summary>
	/// Parameterless hook type for m_main and m_draw. Reassigning m_main changes what main runs on
	/// the next frame.
	/// </summary>
	private delegate void CallMain();

	/// <summary>
	/// Names the values of m_tag. The code compares m_tag with the literals 0 to 3 rather than with
	/// these names.
	/// </summary>
	private enum TAG
	{
		FRIEND_LIST,
		NOTICE_LIST,
		SITUATION_LIST,
		BLACK_LIST
	}

	/// <summary>
	/// Receives the animated position. ValteRioAnimetionObject calls updateAnim and its vector slot 0
	/// is copied into m_pos.
	/// </summary>
	public class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface
	{
		public ValteRio.Math.Vector3 m_pos = default(ValteRio.Math.Vector3);

		public void updateAnim(ValteRioAnimetionObject obj)
		{
			this.m_pos = obj.getValteRioVector3(0);
		}
	}

	/// <summary>
	/// Owning scene. It is used to start and chain connections, push sub-scenes such as SearchList
	/// and CommentList2, and pop this screen on return.
	/// </summary>
	private MenuScene m_manager;

	private const int ListViweMax = 20;

	/// <summary>
	/// Active tab, 0 to 3 as in TAG. It selects which list is loaded, which action buttons are
	/// live, which halo sprites are drawn and how rows are drawn.
	/// </summary>
	private int m_tag;

	// 0:開始 2:一覧の操作 10/20/30:通信 99:終了
	private int m_step;

	/// <summary>
	/// touchSlideFonc does nothing unless this equals 1. sideSlideFunc sets it back to 0 when a
	/// slide settles.
	/// </summary>
	private byte m_movemode;

	/// <summary>
	/// Last touch position seen during a drag. The gap between it and the current touch is added to
	/// the frame's horizontal scroll.
	/// </summary>
	private Vector2 m_keepInputPos;

	/// <summary>
	/// While true, main runs sideSlideFunc instead of the step machine, so list and button input is
	/// frozen for the length of a page slide.
	/// </summary>
	private bool m_sideSlideFlag;

	/// <summary>
	/// 0 slides out toward the next page, 1 slides out toward the previous page, and 2 eases
	/// horizontal scroll back to 0.
	/// </summary>
	private int m_sideSlideMode;

	/// <summary>
	/// On release, touchSlideFonc subtracts the last touch x from this to get the swipe distance.
	/// </summary>
	private float m_sideStartPosX;

	/// <summary>
	/// Every entry of the active tab across all pages. Rows refer into it by absolute index.
	/// </summary>
	private List<FriendInfo> m_friendInfoList = new List<FriendInfo>();

	/// <summary>
	/// Row objects for the current page only. It holds at most 20, or 21 for a moment while step 10
	/// appends a row during a removal.
	/// </summary>
	private List<FriendListBaseObject> m_list = new List<FriendListBaseObject>();

	/// <summary>
	/// Absolute index in m_friendInfoList of the first row on the page. It moves in steps of 20.
	/// </summary>
	private int m_listStartNum;

	/// <summary>
	/// Page start before the latest page turn. deleteTextrue uses it to bound its loop.
	/// </summary>
	private int m_listStartNumPrev;

	/// <summary>
	/// Selected entry as an absolute index into m_friendInfoList. Because pages start at multiples
	/// of 20, the value % 20 is the row slot in m_list. Example: page 3 (start 40), third row gives
	/// 42, slot 2.
	/// </summary>
	private int m_listSelectNoNow;

	/// <summary>
	/// Pages are numbered from 1. pageReset keeps m_pageNumMax at least 1 even when the list is
	/// empty.
	/// </summary>
	private int m_pageNumNow = 1;

	private int m_pageNumMax = 1;

	/// <summary>
	/// Position of the row being removed. The row below it animates into this spot.
	/// </summary>
	private Vector2 m_savepos = new Vector2(0f, 0f);

	/// <summary>
	/// Scroll window that hosts listMain and listDraw as callbacks. Its m_scroll.x carries page
	/// slides and its m_scroll.y carries vertical scrolling.
	/// </summary>
	private ValteRioWindowFrame m_listFrame = new ValteRioWindowFrame();

	/// <summary>
	/// Filled together with m_friend_comment_list from the get_friend_list response. The two lists
	/// share indices, so entry j of each belongs to the same friend.
	/// </summary>
	private List<int> m_friend_id_list = new List<int>();

	private List<int> m_friend_comment_list = new List<int>();

	/// <summary>
	/// Halo sprites for the top, middle, lower and return buttons. The buttons are built on these
	/// same objects, so a ChangeSeq here changes the button's look.
	/// </summary>
	private SpriteAnimeObject[] m_buttonAnimObj = new SpriteAnimeObject[]
	{
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject()
	};

	/// <summary>
	/// Sprite drawn beside the m_gj_point number at the top right of the screen.
	/// </summary>
	private SpriteAnimeObject m_gj_anim = new SpriteAnimeObject();

	/// <summary>
	/// Tab buttons. Index i switches m_tag to i.
	/// </summary>
	private ValteRioTouchButton[] m_button = new ValteRioTouchButton[]
	{
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton()
	};

	/// <summary>
	/// The meaning of the top, middle and lower buttons depends on m_tag. On tab 0, top opens
	/// SearchList, middle sends to all friends and lower opens a link setting window. On tab 1, top
	/// accepts and middle rejects. On tabs 2 and 3, top cancels the selected entry.
	/// </summary>
	private ValteRioTouchButton m_topbutton = new ValteRioTouchButton();

	private ValteRioTouchButton m_middlebutton = new ValteRioTouchButton();

	private ValteRioTouchButton m_lowerbutton = new ValteRioTouchButton();

	private ValteRioTouchButton m_returnbutton = new ValteRioTouchButton();

	/// <summary>
	/// The page arrows react only while pageReset has set m_prevpageFlag or m_nextpageFlag.
	/// </summary>
	private ValteRioTouchButton m_prevpagebutton = new ValteRioTouchButton();

	private ValteRioTouchButton m_nextpagebutton = new ValteRioTouchButton();

	/// <summary>
	/// Screen positions of the four halo buttons, top to bottom, in m_buttonAnimObj order.
	/// </summary>
	public Vector3[] ButtonPos = new Vector3[]
	{
		new Vector3(630f, 80f, 0f),
		new Vector3(630f, 180f, 0f),
		new Vector3(630f, 280f, 0f),
		new Vector3(630f, 380f, 0f)
	};

	/// <summary>
	/// Input for the current frame. main stores it so that mainFunc and touchSlideFonc, which take
	/// no parameters, can read it.
	/// </summary>
	protected ValteRioInput m_input;

	/// <summary>
	/// Number of incoming notices, set from the notice list response. drawFunc switches the badge
	/// sequence when it is 0 and prints it bounded to 0 to 99.
	/// </summary>
	private byte m_notice_num;

	private SpriteAnimeObject m_notice_base = new SpriteAnimeObject();

	/// <summary>
	/// Set when a tab is pressed. While non-null, main only polls it for its end and skips all
	/// other logic. drawFunc advances it.
	/// </summary>
	protected SpriteAnimeObject m_touch_button_anim;

	/// <summary>
	/// Set by pageReset. m_pageDrawFlag is true when either arrow can be used, and drawFunc draws
	/// both arrows only then.
	/// </summary>
	private bool m_pageDrawFlag;

	private bool m_prevpageFlag;

	private bool m_nextpageFlag;

	private GuideObject m_guideObj;

	/// <summary>
	/// Dialog on screen, or null. Step 30 feeds it input and draw renders it on top. Its callbacks
	/// choose the next step.
	/// </summary>
	private CautionObject m_caution;

	private SpriteAnimeObject m_page_anim;

	/// <summary>
	/// Runs the row-removal slides. Steps 10 and 20 wait on isAllEnd before they go on.
	/// </summary>
	private ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();

	/// <summary>
	/// 1 means accept and 2 means reject on tab 1. Step 20 uses it to pick the result message and
	/// then sets it back to 0.
	/// </summary>
	private byte m_perm_denia_flag;

	/// <summary>
	/// Receives the animated position of the row that slides off screen.
	/// </summary>
	private FriendList2.TransObject m_basePos = new FriendList2.TransObject();

	/// <summary>
	/// One receiver per row slot plus one extra. The 21st entry is the target of the row that step
	/// 10 appends at index 20.
	/// </summary>
	private FriendList2.TransObject[] m_subPos = new FriendList2.TransObject[]
	{
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject(),
		new FriendList2.TransObject()
	};

	/// <summary>
	/// True while a request chain runs. main returns early, so neither input nor steps advance.
	/// Every success and error path shown clears it, except the null or success == 0 early returns.
	/// </summary>
	private bool m_connect;

	/// <summary>
	/// Set in initFunc to a delegate that only swaps itself for mainFunc. The step machine
	/// therefore starts one frame after the first main call.
	/// </summary>
	private FriendList2.CallMain m_main;

	private FriendList2.CallMain m_draw;

	public FriendList2(MenuScene scene)
	{
		this.m_manager = scene;
	}

	/// <summary>
	/// In dummy mode no thread is made and the notice count is fixed at 5. Otherwise it loads the
	/// friend list (which chains a friend info load), the notice list and user info.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		{
			this.m_notice_num = 5;
			return null;
		}
		return new NetworkThreadObject[]
		{
			this.createLoadFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
			this.createNoticeFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
			NetworkThread.createLoadUserInfoThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		};
	}

	public override void init()
	{
		this.initFunc();
	}

	/// <summary>
	/// Drops the current rows and reloads through startAccess, which fetches the friend list.
	/// </summary>
	public override void restart()
	{
		this.m_list.Clear();
		this.startAccess();
	}

	/// <summary>
	/// Builds every sprite and button, connects the list frame to listMain and listDraw, lays out
	/// an empty page, and installs the delegates. The halo sequences set here match tab 0, the tab
	/// that m_tag starts on.
	/// </summary>
	private void initFunc()
	{
		EtceteraWindow.DRASANEXLinkSetting.load();
		this.m_manager.test = "禮物清單！";
		this.m_step = 0;
		this.m_buttonAnimObj[0] = new SpriteAnimeObject();
		this.m_buttonAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		this.m_buttonAnimObj[0].ChangeSeq(42);
		this.m_buttonAnimObj[0].m_scale = new Vector3(1f, 1f, 1f);
		this.m_buttonAnimObj[0].m_pos = this.ButtonPos[0];
		this.m_buttonAnimObj[0].Update();
		this.m_buttonAnimObj[1] = new SpriteAnimeObject();
		this.m_buttonAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		this.m_buttonAnimObj[1].ChangeSeq(44);
		this.m_buttonAnimObj[1].m_scale = new Vector3(1f, 1f, 1f);
		this.m_buttonAnimObj[1].m_pos = this.ButtonPos[1];
		this.m_buttonAnimObj[1].Update();
		this.m_buttonAnimObj[2] = new SpriteAnimeObject();
		this.m_buttonAnimObj[2].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		this.m_buttonAnimObj[2].ChangeSeq(20);
		this.m_buttonAnimObj[2].m_scale = new Vector3(1f, 1f, 1f);
		this.m_buttonAnimObj[2].m_pos = this.ButtonPos[2];
		this.m_buttonAnimObj[2].Update();
		this.m_buttonAnimObj[3] = new SpriteAnimeObject();
		this.m_buttonAnimObj[3].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		this.m_buttonAnimObj[3].ChangeSeq(4);
		this.m_buttonAnimObj[3].m_scale = new Vector3(1f, 1f, 1f);
		this.m_buttonAnimObj[3].m_pos = this.ButtonPos[3];
		this.m_buttonAnimObj[3].Update();
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
		spriteAnimeObject.ChangeSeq(13);
		this.m_button[0].setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
		this.m_button[0].Height = 65f;
		this.m_button[0].Width = 155f;
		// Both locals refer to the same button, so the chained assignment gives it the same
		// sequence index for untouched and touched states.
		ValteRioTouchButton noTouchButton0 = this.m_button[0];
		ValteRioTouchButton onTouchButton0 = this.m_button[0];
		int num = 13;
		short noTouchIndex = (short)num;
		onTouchButton0.onTouchIndex = (short)num;
		noTouchButton0.noTouchIndex = noTouchIndex;
		this.m_button[0].Pos = new Vector3(0f, 0f, 0f);
		this.m_button[0].m_touchSe = 4;
		SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
		spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
		spriteAnimeObject2.ChangeSeq(14);
		this.m_button[1].setSpriteAnime(spriteAnimeObject2, -1.02f, 0f, false, false);
		this.m_button[1].Height = 65f;
		this.m_button[1].Width = 155f;
		ValteRioTouchButton noTouchButton1 = this.m_button[1];
		ValteRioTouchButton onTouchButton1 = this.m_button[1];
		num = 14;
		noTouchIndex = (short)num;
		onTouchButton1.onTouchIndex = (short)num;
		noTouchButton1.noTouchIndex = noTouchIndex;
		this.m_button[1].Pos = new Vector3(0f, 0f, 0f);
		this.m_button[1].m_touchSe = 4;
		SpriteAnimeObject spriteAnimeObject3 = new SpriteAnimeObject();
		spriteAnimeObject3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
		spriteAnimeObject3.ChangeSeq(15);
		this.m_button[2].setSpriteAnime(spriteAnimeObject3, -2.02f, 0f, false, false);
		this.m_button[2].Height = 65f;
		this.m_button[2].Width = 155f;
		ValteRioTouchButton noTouchButton2 = this.m_button[2];
		ValteRioTouchButton onTouchButton2 = this.m_button[2];
		num = 15;
		noTouchIndex = (short)num;
		onTouchButton2.onTouchIndex = (short)num;
		noTouchButton2.noTouchIndex = noTouchIndex;
		this.m_button[2].Pos = new Vector3(0f, 0f, 0f);
		this.m_button[2].m_touchSe = 4;
		SpriteAnimeObject spriteAnimeObject4 = new SpriteAnimeObject();
		spriteAnimeObject4.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
		spriteAnimeObject4.ChangeSeq(16);
		this.m_button[3].setSpriteAnime(spriteAnimeObject4, -3.02f, 0f, false, false);
		this.m_button[3].Height = 65f;
		this.m_button[3].Width = 155f;
		ValteRioTouchButton noTouchButton3 = this.m_button[3];
		ValteRioTouchButton onTouchButton3 = this.m_button[3];
		num = 16;
		noTouchIndex = (short)num;
		onTouchButton3.onTouchIndex = (short)num;
		noTouchButton3.noTouchIndex = noTouchIndex;
		this.m_button[3].Pos = new Vector3(0f, 0f, 0f);
		this.m_button[3].m_touchSe = 4;
		// Runs after all four tab buttons exist, because it rewrites each button's m_object
		// sequence for the current tab.
		this.setButtonColor();
		this.m_topbutton.Text = string.Empty;
		this.m_topbutton.Height = 80f;
		this.m_topbutton.Width = 80f;
		// The button shares m_buttonAnimObj[0]. When mainFunc later changes that object's sequence
		// along with the button's indices, the button is reskinned for the new tab.
		this.m_topbutton.setSpriteAnime(this.m_buttonAnimObj[0], 0f, 0f, false, true);
		this.m_topbutton.noTouchIndex = 42;
		this.m_topbutton.onTouchIndex = 43;
		this.m_topbutton.Pos = this.ButtonPos[0];
		this.m_topbutton.m_touchSe = 4;
		this.m_middlebutton.Text = string.Empty;
		this.m_middlebutton.Height = 80f;
		this.m_middlebutton.Width = 80f;
		this.m_middlebutton.setSpriteAnime(this.m_buttonAnimObj[1], 0f, 0f, false, true);
		this.m_middlebutton.noTouchIndex = 44;
		this.m_middlebutton.onTouchIndex = 45;
		this.m_middlebutton.Pos = this.ButtonPos[1];
		this.m_middlebutton.m_touchSe = 4;
		this.m_lowerbutton.Text = string.Empty;
		this.m_lowerbutton.Height = 80f;
		this.m_lowerbutton.Width = 80f;
		this.m_lowerbutton.setSpriteAnime(this.m_buttonAnimObj[2], 0f, 0f, false, true);
		this.m_lowerbutton.noTouchIndex = 20;
		this.m_lowerbutton.onTouchIndex = 21;
		this.m_lowerbutton.Pos = this.ButtonPos[2];
		this.m_lowerbutton.m_touchSe = 4;
		this.m_returnbutton.Text = "回去";
		this.m_returnbutton.Height = 80f;
		this.m_returnbutton.Width = 80f;
		this.m_returnbutton.setSpriteAnime(this.m_buttonAnimObj[3], 0f, 0f, false, true);
		this.m_returnbutton.noTouchIndex = 4;
		this.m_returnbutton.onTouchIndex = 5;
		this.m_returnbutton.Pos = this.ButtonPos[3];
		this.m_returnbutton.m_touchSe = 3;
		SpriteAnimeObject spriteAnimeObject5 = new SpriteAnimeObject();
		spriteAnimeObject5.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
		spriteAnimeObject5.ChangeSeq(23);
		this.m_prevpagebutton.setSpriteAnime(spriteAnimeObject5, 0.7f, 0.5f, false, false);
		this.m_prevpagebutton.Height = 120f;
		this.m_prevpagebutton.Width = 50f;
		ValteRioTouchButton noTouchPrevButton = this.m_prevpagebutton;
		ValteRioTouchButton onTouchPrevButton = this.m_prevpagebutton;
		num = 23;
		noTouchIndex = (short)num;
		onTouchPrevButton.onTouchIndex = (short)num;
		noTouchPrevButton.noTouchIndex = noTouchIndex;
		this.m_prevpagebutton.Pos = new Vector3(20f, 300f, 0f);
		this.m_prevpagebutton.m_touchSe = 1;
		SpriteAnimeObject spriteAnimeObject6 = new SpriteAnimeObject();
		spriteAnimeObject6.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
		spriteAnimeObject6.ChangeSeq(22);
		this.m_nextpagebutton.setSpriteAnime(spriteAnimeObject6, 0.35f, 0.5f, false, false);
		this.m_nextpagebutton.Height = 120f;
		this.m_nextpagebutton.Width = 50f;
		ValteRioTouchButton noTouchNextButton = this.m_nextpagebutton;
		ValteRioTouchButton onTouchNextButton = this.m_nextpagebutton;
		num = 22;
		noTouchIndex = (short)num;
		onTouchNextButton.onTouchIndex = (short)num;
		noTouchNextButton.noTouchIndex = noTouchIndex;
		this.m_nextpagebutton.Pos = new Vector3(600f, 300f, 0f);
		this.m_nextpagebutton.m_touchSe = 1;
		// Page indicator sprite. listDraw positions and draws it under the last row together with
		// the page text.
		this.m_page_anim = new SpriteAnimeObject();
		this.m_page_anim.LoadFromFileResouce("FrameWork/Caution/use.bytes");
		this.m_page_anim.ChangeSeq(6);
		this.m_gj_anim = new SpriteAnimeObject();
		this.m_gj_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
		this.m_gj_anim.ChangeSeq(26);
		this.m_gj_anim.m_pos.Set(0f, 0f, 0f);
		this.m_notice_base = new SpriteAnimeObject();
		this.m_notice_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
		this.m_notice_base.ChangeSeq(27);
		this.m_notice_base.m_pos.Set(240f, 35f, 0f);
		// Guide text for tab 0. mainFunc restores the same text when the user returns to tab 0.
		this.m_guideObj = GuideObject.createObject("這是朋友一覽表。使用GJ及評論功能互相聯絡吧。每100GJ便能獲得1張設計圖！", 620f);
		this.m_guideObj.m_pos.set(0f, 5f, 0f);
		// From here the frame calls listMain with input from its main and calls listDraw with the
		// scroll offset from its draw.
		this.m_listFrame.addObject(new ValteRioCallBackObject(new ValteRioCallBackObject.MainCallBack(this.listMain), new ValteRioCallBackObject.DrawCallBack(this.listDraw)));
		this.m_listFrame.m_pos = new ValteRio.Math.Vector3(0f, 70f, 0f);
		this.m_listFrame.WidthMax = 720f;
		this.m_listFrame.HeightMax = 410f;
		this.m_listFrame.Width = 720f;
		this.m_listFrame.Height = 480f;
		this.m_listFrame.drawScrollBerWidth = false;
		this.m_listFrame.drawScrollBerHeight = false;
		// Alpha 0, so the frame body is not tinted.
		this.m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		// The list is still empty, so this gives page 1 of 1, no rows and no arrows.
		this.pageReset(true);
		this.m_main = new FriendList2.CallMain(delegate
		{
			this.m_main = new FriendList2.CallMain(this.mainFunc);
		});
		this.m_draw = new FriendList2.CallMain(this.drawFunc);
	}

	/// <summary>
	/// Resets each tab button to its normal sequence 13 + i, then switches the active tab's button
	/// to sequence 9 + tag. Example: tag 2 leaves the buttons on 13, 14, 11, 16. Both touch states
	/// get the same index, so only the active tab looks different.
	/// </summary>
	public void setButtonColor()
	{
		for (int i = 0; i < 4; i++)
		{
			this.m_button[i].m_object.ChangeSeq((short)(13 + i));
			this.m_button[i].m_object.Update();
			this.m_button[i].noTouchIndex = (this.m_button[i].onTouchIndex = (short)(13 + i));
		}
		if (this.m_tag == 0)
		{
			this.m_button[0].m_object.ChangeSeq(9);
			this.m_button[0].m_object.Update();
			this.m_button[0].noTouchIndex = (this.m_button[0].onTouchIndex = 9);
		}
		if (this.m_tag == 1)
		{
			this.m_button[1].m_object.ChangeSeq(10);
			this.m_button[1].m_object.Update();
			this.m_button[1].noTouchIndex = (this.m_button[1].onTouchIndex = 10);
		}
		if (this.m_tag == 2)
		{
			this.m_button[2].m_object.ChangeSeq(11);
			this.m_button[2].m_object.Update();
			this.m_button[2].noTouchIndex = (this.m_button[2].onTouchIndex = 11);
		}
		if (this.m_tag == 3)
		{
			this.m_button[3].m_object.ChangeSeq(12);
			this.m_button[3].m_object.Update();
			this.m_button[3].noTouchIndex = (this.m_button[3].onTouchIndex = 12);
		}
	}

	/// <summary>
	/// Runs at most 20 times and stops once i + m_listStartNumPrev reaches the current row count.
	/// sideSlideFunc calls it just before pageReset rebuilds the rows.
	/// </summary>
	public void deleteTextrue()
	{
		for (int i = 0; i < 20; i++)
		{
			if (i + this.m_listStartNumPrev >= this.m_list.Count)
			{
				break;
			}
			ValteRioTextureManager.deleteTexture(GameParameter.createUnitThumbnailPath(0, false));
		}
	}

	/// <summary>
	/// Rebuilds m_list from m_friendInfoList, starting at m_listStartNum, with up to 20 rows spaced
	/// 110 px apart from y = 50. It then recomputes page count, arrow flags and action-button
	/// states for the current tab. With reset it also returns to page 1 and to the top of the
	/// scroll.
	/// </summary>
	public void pageReset(bool reset = false)
	{
		if (reset)
		{
			this.m_listStartNum = 0;
			this.m_pageNumNow = 1;
			this.m_listFrame.m_scroll.y = 0f;
		}
		this.m_list.Clear();
		for (int i = 0; i < 20; i++)
		{
			if (i + this.m_listStartNum >= this.m_friendInfoList.Count)
			{
				break;
			}
			FriendListBaseObject friendListBaseObject = new FriendListBaseObject();
			friendListBaseObject = FriendListBaseObject.createObject(this.m_friendInfoList[i + this.m_listStartNum], (byte)this.m_tag);
			friendListBaseObject.m_pos = new Vector2(50f, (float)(50 + i * 110));
			friendListBaseObject.upDate();
			this.m_list.Add(friendListBaseObject);
		}
		// Scroll height grows with the rows. Example: 5 rows gives 380 + 550 = 930.
		this.m_listFrame.HeightMax = (float)(380 + this.m_list.Count * 110);
		// Ceiling division. Example: 45 entries gives (45 + 19) / 20 = 3 pages, and page 3 (start
		// 40) has 5 rows.
		this.m_pageNumMax = (this.m_friendInfoList.Count + 20 - 1) / 20;
		if (this.m_pageNumMax <= 0)
		{
			this.m_pageNumMax = 1;
		}
		this.m_pageDrawFlag = false;
		this.m_prevpageFlag = false;
		this.m_nextpageFlag = false;
		if (this.m_pageNumNow != 1)
		{
			this.m_prevpageFlag = true;
			this.m_pageDrawFlag = true;
		}
		// The next arrow is live only when entries exist beyond this page. Example: 40 entries on
		// page 2 (start 20) gives 40 > 40, which is false.
		if (this.m_friendInfoList.Count > this.m_listStartNum + 20)
		{
			this.m_nextpageFlag = true;
			this.m_pageDrawFlag = true;
		}
		// The selection goes back to absolute index 0 whenever the page is rebuilt.
		this.m_listSelectNoNow = 0;
		// Disabled buttons are tinted 64 and live ones 128. On tab 0 the top button stays live
		// even with no rows, because it opens search.
		if (this.m_tag == 0)
		{
			this.m_topbutton.m_active = true;
			this.m_topbutton.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
			if (this.m_list.Count == 0)
			{
				this.m_middlebutton.m_active = false;
				this.m_middlebutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
			}
			else
			{
				this.m_middlebutton.m_active = true;
				this.m_middlebutton.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
			}
		}
		else if (this.m_tag == 1)
		{
			if (this.m_list.Count == 0)
			{
				this.m_topbutton.m_active = false;
				this.m_topbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
				this.m_middlebutton.m_active = false;
				this.m_middlebutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
			}
			else
			{
				this.m_topbutton.m_active = true;
				this.m_topbutton.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
				this.m_middlebutton.m_active = true;
				this.m_middlebutton.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
			}
		}
		else if (this.m_tag == 2)
		{
			if (this.m_list.Count == 0)
			{
				this.m_topbutton.m_active = false;
				this.m_topbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
			}
			else
			{
				this.m_topbutton.m_active = true;
				this.m_topbutton.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
			}
		}
		else if (this.m_tag == 3)
		{
			if (this.m_list.Count == 0)
			{
				this.m_topbutton.m_active = false;
				this.m_topbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
			}
			else
			{
				this.m_topbutton.m_active = true;
				this.m_topbutton.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
			}
		}
	}

	/// <summary>
	/// Gating order each frame: the tab-press animation, then a running connection, then the guide
	/// text, then a drag in progress (touchSlideFonc returns true while moving), then an active
	/// page slide. Only after all of these does the step machine run.
	/// </summary>
	public override void main(ValteRioInput input)
	{
		this.m_input = input;
		if (this.m_touch_button_anim != null)
		{
			if (this.m_touch_button_anim.isEnd())
			{
				this.m_touch_button_anim = null;
			}
			return;
		}
		if (this.m_connect)
		{
			return;
		}
		if (this.m_main != null)
		{
			this.m_guideObj.main();
			if (this.touchSlideFonc())
			{
				return;
			}
			if (this.m_sideSlideFlag)
			{
				this.sideSlideFunc();
				return;
			}
			this.m_main.Invoke();
		}
	}

	/// <summary>
	/// Step machine that main calls when nothing blocks it. After the switch it updates the halo
	/// sprites, except where a case returns early.
	/// </summary>
	private void mainFunc()
	{
		switch (this.m_step)
		{
		// Waits one frame, then builds the page in case 1.
		case 0:
			this.m_step = 1;
			break;
		// Load callbacks set step 1 once new data is in m_friendInfoList, which shows the fresh
		// list from page 1.
		case 1:
			this.pageReset(true);
			this.m_step = 2;
			break;
		// The list frame gets input first, so listMain can change the selection before any button
		// reads it. Buttons are then checked in the order below, and at most one acts per frame.
		case 2:
			this.m_listFrame.main(this.m_input);
			if (this.m_returnbutton.isTouchUp(this.m_input) || this.m_input.isBackKey())
			{
				this.m_step = 3;
			}
			else if (this.m_button[0].isTouchUp(this.m_input))
			{
				// Pressing the tab that is already active does nothing. Otherwise the tab's guide
				// text and halos are set, the rows are cleared, a load starts, and the press
				// animation blocks main until it ends.
				if (this.m_tag != 0)
				{
					this.m_guideObj.setString("這是朋友一覽表。使用GJ及評論功能互相聯絡吧。每100GJ便能獲得1張設計圖！");
					this.m_tag = 0;
					this.m_buttonAnimObj[0].ChangeSeq(42);
					this.m_buttonAnimObj[0].Update();
					this.m_topbutton.noTouchIndex = 42;
					this.m_topbutton.onTouchIndex = 43;
					this.m_buttonAnimObj[1].ChangeSeq(44);
					this.m_buttonAnimObj[1].Update();
					this.m_middlebutton.noTouchIndex = 44;
					this.m_middlebutton.onTouchIndex = 45;
					this.setButtonColor();
					this.m_list.Clear();
					this.startAccess();
					this.m_touch_button_anim = new SpriteAnimeObject();
					this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
					this.m_touch_button_anim.ChangeSeq(31);
					// The press effect is placed over the chosen tab. Tabs sit about 155 px apart,
					// so the offsets are 0, 155, 310 and 468.
					this.m_touch_button_anim.m_pos.Set(this.m_button[0].Pos.x, this.m_button[0].Pos.y, 0f);
				}
			}
			else if (this.m_button[1].isTouchUp(this.m_input))
			{
				if (this.m_tag != 1)
				{
					this.m_guideObj.setString("可確認來自其他使用者的朋友申請。");
					this.m_tag = 1;
					this.m_buttonAnimObj[0].ChangeSeq(54);
					this.m_buttonAnimObj[0].Update();
					this.m_topbutton.noTouchIndex = 54;
					this.m_topbutton.onTouchIndex = 55;
					this.m_buttonAnimObj[1].ChangeSeq(56);
					this.m_buttonAnimObj[1].Update();
					this.m_middlebutton.noTouchIndex = 56;
					this.m_middlebutton.onTouchIndex = 57;
					this.setButtonColor();
					this.m_list.Clear();
					this.noticeList_Access();
					this.m_touch_button_anim = new SpriteAnimeObject();
					this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
					this.m_touch_button_anim.ChangeSeq(31);
					this.m_touch_button_anim.m_pos.Set(this.m_button[0].Pos.x + 155f, this.m_button[0].Pos.y, 0f);
				}
			}
			else if (this.m_button[2].isTouchUp(this.m_input))
			{
				if (this.m_tag != 2)
				{
					// Only the top halo changes here. drawFunc draws the middle halo only on tabs
					// 0 and 1.
					this.m_guideObj.setString("可確認申請朋友後的狀況。亦可取消申請。");
					this.m_tag = 2;
					this.m_buttonAnimObj[0].ChangeSeq(58);
					this.m_buttonAnimObj[0].Update();
					this.m_topbutton.noTouchIndex = 58;
					this.m_topbutton.onTouchIndex = 59;
					this.setButtonColor();
					this.m_list.Clear();
					this.requestList_Access();
					this.m_touch_button_anim = new SpriteAnimeObject();
					this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
					this.m_touch_button_anim.ChangeSeq(31);
					this.m_touch_button_anim.m_pos.Set(this.m_button[0].Pos.x + 310f, this.m_button[0].Pos.y, 0f);
				}
			}
			else if (this.m_button[3].isTouchUp(this.m_input))
			{
				if (this.m_tag != 3)
				{
					this.m_guideObj.setString("這是登錄至黑名單的使用者一覽表。登錄至黑名單後便會被剔除在朋友之外，無法進行搜尋。");
					this.m_tag = 3;
					this.m_buttonAnimObj[0].ChangeSeq(60);
					this.m_buttonAnimObj[0].Update();
					this.m_topbutton.noTouchIndex = 60;
					this.m_topbutton.onTouchIndex = 61;
					this.setButtonColor();
					this.m_list.Clear();
					this.blackListl_Access();
					this.m_touch_button_anim = new SpriteAnimeObject();
					this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
					this.m_touch_button_anim.ChangeSeq(31);
					this.m_touch_button_anim.m_pos.Set(this.m_button[0].Pos.x + 468f, this.m_button[0].Pos.y, 0f);
				}
			}
			else if (this.m_topbutton.isTouchUp(this.m_input))
			{
				if (this.m_tag == 0)
				{
					// The result flag passed to the search callback is ignored, so returning from
					// search does not reload this list.
					SearchList searchList = new SearchList(this.m_manager);
					searchList.setCallBack(delegate(bool update)
					{
					});
					this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
					{
						searchList
					});
				}
				else if (this.m_tag == 1)
				{
					if (this.m_list.Count == 0)
					{
						// A break here leaves the switch without doing anything, so an empty tab
						// ignores the action button.
						break;
					}
					// The row starts sliding to x = -900 over 10 frames, and its spot is saved for
					// the row below. The accept chain then starts. main does not run step 10 until
					// a callback clears m_connect, so the slide plays only after the chain
					// finishes.
					this.m_perm_denia_flag = 1;
					int num2 = this.m_listSelectNoNow % 20;
					this.setAnimetionObject_pos(this.m_list[num2].m_pos.x, this.m_list[num2].m_pos.y, 0f, 10, -900f, this.m_list[num2].m_pos.y, 0f);
					this.m_savepos = this.m_list[num2].m_pos;
					this.m_step = 10;
					this.permission_Access();
				}
				else if (this.m_tag == 2)
				{
					if (this.m_list.Count == 0)
					{
						break;
					}
					int num3 = this.m_listSelectNoNow % 20;
					this.setAnimetionObject_pos(this.m_list[num3].m_pos.x, this.m_list[num3].m_pos.y, 0f, 10, -900f, this.m_list[num3].m_pos.y, 0f);
					this.m_savepos = this.m_list[num3].m_pos;
					this.m_step = 10;
					this.requestCancel_Access();
				}
				else if (this.m_tag == 3)
				{
					if (this.m_list.Count == 0)
					{
						break;
					}
					int num4 = this.m_listSelectNoNow % 20;
					this.setAnimetionObject_pos(this.m_list[num4].m_pos.x, this.m_list[num4].m_pos.y, 0f, 10, -900f, this.m_list[num4].m_pos.y, 0f);
					this.m_savepos = this.m_list[num4].m_pos;
					this.m_step = 10;
					this.blackListlCancel_Access();
				}
			}
			else if (this.m_middlebutton.isTouchUp(this.m_input))
			{
				// On tab 0 the middle button first asks for confirmation. Yes sets step 31 and No
				// returns to 2.
				if (this.m_list.Count == 0)
				{
					break;
				}
				if (this.m_tag == 0)
				{
					this.m_step = 30;
					this.setCautionSingle("送給全員ＧＪ嗎？", 31);
				}
				else if (this.m_tag == 1)
				{
					if (this.m_list.Count == 0)
					{
						break;
					}
					this.m_perm_denia_flag = 2;
					int num5 = this.m_listSelectNoNow % 20;
					this.setAnimetionObject_pos(this.m_list[num5].m_pos.x, this.m_list[num5].m_pos.y, 0f, 10, -900f, this.m_list[num5].m_pos.y, 0f);
					this.m_savepos = this.m_list[num5].m_pos;
					this.m_step = 10;
					this.denial_Access();
				}
			}
			else if (this.m_lowerbutton.isTouchUp(this.m_input))
			{
				if (this.m_tag == 0)
				{
					// return skips the halo updates at the end of mainFunc for this frame.
					EtceteraWindow.DRASANEXLinkSetting.open();
					return;
				}
			}
			else
			{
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
			break;
		// Steps 3 and 4 each take one frame. The step goes back to 2 before the scene is popped.
		case 3:
			this.m_step = 4;
			break;
		case 4:
			this.m_step = 2;
			this.m_manager.popScene(1);
			break;
		// Each frame the slid-off row follows m_basePos. When that slide ends, every row below the
		// selection gets a 10-frame slide. The first moves into m_savepos and each other moves to
		// the current spot of the row above it, which closes the gap by one slot.
		case 10:
			this.m_animManager.update();
			this.m_list[this.m_listSelectNoNow % 20].m_pos = new Vector2(this.m_basePos.m_pos.x, this.m_basePos.m_pos.y);
			if (this.m_animManager.isAllEnd())
			{
				for (int i = 0; i < this.m_list.Count; i++)
				{
					if (i > this.m_listSelectNoNow % 20)
					{
						if (i == this.m_listSelectNoNow % 20 + 1)
						{
							this.setAnimetionObject_subpos(i, this.m_list[i].m_pos.x, this.m_list[i].m_pos.y, 0f, 10, this.m_savepos.x, this.m_savepos.y, 0f);
						}
						else
						{
							this.setAnimetionObject_subpos(i, this.m_list[i].m_pos.x, this.m_list[i].m_pos.y, 0f, 10, this.m_list[i - 1].m_pos.x, this.m_list[i - 1].m_pos.y, 0f);
						}
					}
				}
				// Only the last page can hold fewer than 20 rows. On any other page m_list is
				// full, so the appended row lands at index 20 and uses m_subPos[20].
				if (this.m_pageNumNow != this.m_pageNumMax)
				{
					FriendListBaseObject friendListBaseObject = new FriendListBaseObject();
					friendListBaseObject = FriendListBaseObject.createObject(this.m_friendInfoList[this.m_listSelectNoNow + 1], (byte)this.m_tag);
					friendListBaseObject.m_pos = new Vector2(50f, (float)(45 + (this.m_listSelectNoNow % 20 + 1) * 120));
					friendListBaseObject.upDate();
					this.m_list.Add(friendListBaseObject);
					this.setAnimetionObject_subpos(20, this.m_list[20].m_pos.x, this.m_list[20].m_pos.y, 0f, 10, this.m_savepos.x, this.m_savepos.y, 0f);
				}
				this.m_step = 20;
			}
			break;
		// Moves the rows below the selection along their animated positions. Once done, it deletes
		// the entry from the data, rebuilds the page, and fits the selection to the shortened
		// page.
		case 20:
			this.m_animManager.update();
			if (this.m_friendInfoList.Count == 0)
			{
				return;
			}
			if (this.m_listSelectNoNow > this.m_friendInfoList.Count)
			{
				return;
			}
			for (int j = 0; j < this.m_list.Count; j++)
			{
				if (j > this.m_listSelectNoNow % 20)
				{
					this.m_list[j].m_pos = new Vector2(this.m_subPos[j].m_pos.x, this.m_subPos[j].m_pos.y);
				}
			}
			if (this.m_animManager.isAllEnd())
			{
				int num = this.m_listSelectNoNow % 20;
				// RemoveAt takes the absolute index, while num keeps the page slot so the
				// selection can stay on the same slot after the rebuild.
				this.m_friendInfoList.RemoveAt(this.m_listSelectNoNow);
				this.pageReset(false);
				if (num > this.m_list.Count - 1)
				{
					this.m_listSelectNoNow = this.m_list.Count - 1;
				}
				else
				{
					this.m_listSelectNoNow = num;
				}
				// If the page is now empty and lies one past the last page, it steps back a page.
				// Example: 41 entries, page 3 holds one row. After removal, 40 entries give 2
				// pages, page 3 equals 2 + 1, so it returns to page 2 with start 20.
				if (this.m_list.Count - 1 < 0)
				{
					if (this.m_pageNumNow > 1 && this.m_pageNumNow == this.m_pageNumMax + 1)
					{
						this.m_pageNumNow--;
						this.m_listStartNum -= 20;
						this.pageReset(false);
					}
					this.m_listSelectNoNow = 0;
				}
				// Tabs 1 to 3 show a result dialog whose OK reloads the same tab (steps 41 to 43).
				// Tab 0 goes straight back to list input.
				if (this.m_tag == 1)
				{
					if (this.m_perm_denia_flag == 1)
					{
						this.setCautionSingle2("好友申請進行許可。", 1);
					}
					else
					{
						this.setCautionSingle2("好友申請進行取消。\n（此訊息不會傳達給對方）", 1);
					}
					this.m_perm_denia_flag = 0;
					this.m_step = 30;
				}
				else if (this.m_tag == 2)
				{
					this.setCautionSingle2("取消申請", 2);
					this.m_step = 30;
				}
				else if (this.m_tag == 3)
				{
					this.setCautionSingle2("從黑名單中刪除", 3);
					this.m_step = 30;
				}
				else
				{
					this.m_step = 2;
				}
			}
			break;
		// The dialog's own callbacks move the step on. Until then this case only forwards input.
		case 30:
			if (this.m_caution != null)
			{
				this.m_caution.main(this.m_input);
			}
			break;
		// 99 has no case, so the machine idles. In online mode the send's success and error
		// callbacks both set step 30.
		case 31:
			this.allGJ_Access();
			this.m_step = 99;
			break;
		case 32:
			this.m_step = 2;
			break;
		// Steps 41 to 43 are reached from the OK button of a result dialog. They clear the rows
		// and reload the current tab, and the load callback then sets step 1.
		case 41:
			this.m_list.Clear();
			this.noticeList_Access();
			this.m_step = 2;
			break;
		case 42:
			this.m_list.Clear();
			this.requestList_Access();
			this.m_step = 2;
			break;
		case 43:
			this.m_list.Clear();
			this.blackListl_Access();
			this.m_step = 2;
			break;
		}
		SpriteAnimeObject[] buttonAnimObj = this.m_buttonAnimObj;
		for (int k = 0; k < buttonAnimObj.Length; k++)
		{
			SpriteAnimeObject spriteAnimeObject = buttonAnimObj[k];
			if (spriteAnimeObject != null)
			{
				spriteAnimeObject.Update();
			}
		}
	}

	/// <summary>
	/// The dialog is drawn after the screen so that it lies on top.
	/// </summary>
	public override void draw()
	{
		if (this.m_draw != null)
		{
			this.m_draw.Invoke();
			if (this.m_caution != null)
			{
				this.m_caution.draw();
			}
		}
	}

	/// <summary>
	/// Draw order sets layering: background, point counter, tabs, page arrows, list frame, halos,
	/// badge and counts, and the press effect last.
	/// </summary>
	private void drawFunc()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_trade.png", 0f, 0f, 720f, 480f, 10f, ValteRio.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		this.m_gj_anim.Draw();
		ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_gj_point.ToString(), 685f, 10f, 0f, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.UpperCenter);
		for (int i = 0; i < 4; i++)
		{
			if (this.m_button[i] != null)
			{
				this.m_button[i].draw();
			}
		}
		if (this.m_pageDrawFlag)
		{
			// An arrow that cannot be used is tinted 32, so the two are drawn as a pair with one
			// dimmed.
			this.m_prevpagebutton.m_object.color = ((!this.m_prevpageFlag) ? new SpriteAnimetion.Color(32f, 32f, 32f, 255f) : new SpriteAnimetion.Color(128f, 128f, 128f, 255f));
			this.m_nextpagebutton.m_object.color = ((!this.m_nextpageFlag) ? new SpriteAnimetion.Color(32f, 32f, 32f, 255f) : new SpriteAnimetion.Color(128f, 128f, 128f, 255f));
			this.m_prevpagebutton.draw();
			this.m_nextpagebutton.draw();
		}
		this.m_listFrame.draw();
		this.m_buttonAnimObj[0].Draw();
		// Halos are drawn only for the action buttons each tab uses: middle on tabs 0 and 1, lower
		// on tab 0. Top and return are drawn on every tab.
		if (this.m_tag == 0 || this.m_tag == 1)
		{
			this.m_buttonAnimObj[1].Draw();
		}
		if (this.m_tag == 0)
		{
			this.m_buttonAnimObj[2].Draw();
		}
		this.m_buttonAnimObj[3].Draw();
		if (this.m_notice_num == 0)
		{
			this.m_notice_base.ChangeSeq(28);
			this.m_notice_base.Update();
		}
		else
		{
			this.m_notice_base.ChangeSeq(27);
			this.m_notice_base.Update();
		}
		this.m_notice_base.Draw();
		ValteRio2DManager.drawText(string.Concat(new object[]
		{
			GlobalDatas.m_userdata.m_friend_num,
			"/",
			GlobalDatas.m_userdata.m_friend_max
		}), 100f, 37f, 0f, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.UpperCenter);
		// Notice count, bounded by CLAMP between 0 and 99 before printing.
		ValteRio2DManager.drawText(ValteRio.Math.Common.CLAMP(99, 0, (int)this.m_notice_num).ToString(), 263f, 37f, 0f, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.UpperCenter);
		if (this.m_touch_button_anim != null)
		{
			// The press effect advances here in draw. main only polls isEnd and clears the field.
			this.m_touch_button_anim.Update();
			this.m_touch_button_anim.Draw();
		}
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
	/// List-frame callback. It returns 0 in every case. It drives vertical scrolling, selection and
	/// row actions, then refreshes the action buttons.
	/// </summary>
	public int listMain(ValteRioInput input)
	{
		if (this.m_list.Count <= 0)
		{
			return 0;
		}
		if (!input.isTouch(0))
		{
			// With no touch, the scroll eases toward the selected row, at most 10 px a frame. The
			// target is the row's y - 50, bounded to 0 .. HeightMax - Height. Example: a row at y
			// 490 with scroll 0 gives target 440, reached in 44 frames.
			int num = this.m_listSelectNoNow % 20;
			float num2 = ValteRio.Math.Common.CLAMP(this.m_listFrame.HeightMax - this.m_listFrame.Height, 0f, this.m_list[num].m_pos.y - 50f);
			this.m_listFrame.m_scroll.set(0f, this.m_listFrame.m_scroll.y + ValteRio.Math.Common.CLAMP(10f, -10f, num2 - this.m_listFrame.m_scroll.y), 0f);
		}
		else
		{
			// While touching, the last row whose hit test passes becomes the selection, stored as
			// an absolute index.
			int num3 = this.m_listSelectNoNow;
			for (int i = 0; i < this.m_list.Count; i++)
			{
				if (this.m_list[i].isTouch(input.m_touchOffset.x + 300f, input.m_touchOffset.y + 120f))
				{
					num3 = i + this.m_listStartNum;
				}
			}
			this.m_listSelectNoNow = num3;
		}
		// The loop is bounded by both the data count and the row count. j is a page slot, and j +
		// m_listStartNum is its absolute index.
		for (int j = 0; j < this.m_friendInfoList.Count; j++)
		{
			if (j >= this.m_list.Count<FriendListBaseObject>())
			{
				break;
			}
			// Outside tab 0, the row that is already selected is skipped, so tapping it again does
			// nothing.
			if (this.m_tag == 0 || this.m_listSelectNoNow != j + this.m_listStartNum)
			{
				byte b = this.m_list[j].isTouchUp(input);
				if (b == 1)
				{
					this.m_listSelectNoNow = j + this.m_listStartNum;
					break;
				}
				// Result 2 opens the comment view, and only on tab 0. On other tabs it just stops
				// the loop. The comment view's callback rebuilds page 1 when it reports an update.
				if (b == 2)
				{
					if (this.m_tag != 0)
					{
						break;
					}
					this.m_listSelectNoNow = j + this.m_listStartNum;
					// Since m_listStartNum is a multiple of 20, m_listSelectNoNow % 20 here equals
					// j.
					CommentList2 commentList = new CommentList2(this.m_manager, this.m_list[this.m_listSelectNoNow % 20].m_friendData);
					commentList.setCallBack(delegate(bool update)
					{
						if (update)
						{
							this.pageReset(true);
						}
					});
					this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
					{
						commentList
					});
					break;
				}
			}
		}
		// Runs every frame so the buttons follow selection and counts. On tab 1, accept is dimmed
		// when there are no rows, when the user's own friend count has reached its maximum, or
		// when the selected requester's count has.
		if (this.m_tag == 0)
		{
			this.m_topbutton.m_active = true;
			this.m_topbutton.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
			if (this.m_list.Count == 0)
			{
				this.m_middlebutton.m_active = false;
				this.m_middlebutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
			}
			else
			{
				this.m_middlebutton.m_active = true;
				this.m_middlebutton.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
			}
		}
		if (this.m_tag == 1)
		{
			if (this.m_list.Count == 0)
			{
				this.m_topbutton.m_active = false;
				this.m_topbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
			}
			else if (GlobalDatas.m_userdata.m_friend_num >= GlobalDatas.m_userdata.m_friend_max)
			{
				this.m_topbutton.m_active = false;
				this.m_topbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
			}
			else if (this.m_list[this.m_listSelectNoNow % 20].m_friendData.friend_num >= this.m_list[this.m_listSelectNoNow % 20].m_friendData.friend_max)
			{
				this.m_topbutton.m_active = false;
				this.m_topbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
			}
			else
			{
				this.m_topbutton.m_active = true;
				this.m_topbutton.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
			}
		}
		return 0;
	}

	/// <summary>
	/// The guide text gets scroll.x so it slides with a page turn. Rows are drawn only when their
	/// span y to y + 95 is inside the frame. Tabs 1 and 2 share draw_notice.
	/// </summary>
	public void listDraw(ValteRio.Math.Vector3 scroll)
	{
		this.m_guideObj.draw(scroll.x);
		for (int i = 0; i < this.m_list.Count; i++)
		{
			if (this.m_listFrame.drawScope(this.m_list[i].m_pos.y, this.m_list[i].m_pos.y + 95f))
			{
				if (this.m_tag == 0)
				{
					this.m_list[i].draw();
				}
				if (this.m_tag == 1)
				{
					this.m_list[i].draw_notice();
				}
				if (this.m_tag == 2)
				{
					this.m_list[i].draw_notice();
				}
				if (this.m_tag == 3)
				{
					this.m_list[i].draw_black();
				}
				// Every drawn row is marked inactive after drawing, then the selected row is
				// marked active. The highlight therefore shows on the next frame's draw.
				this.m_list[i].setActivityColor(false);
			}
		}
		if (this.m_list.Count > 0)
		{
			this.m_list[this.m_listSelectNoNow % 20].setActivityColor(true);
		}
		// The page indicator sits 130 px above the scroll height when rows exist. Example: 5 rows
		// gives HeightMax 930 and y 800. An empty list gives 380 + 110 - 160 = 330.
		float num = 0f;
		if (this.m_list.Count > 0)
		{
			num = this.m_listFrame.HeightMax - 130f;
		}
		else
		{
			num = this.m_listFrame.HeightMax + 110f - 160f;
		}
		this.m_page_anim.m_pos.Set(155f, num, 0f);
		this.m_page_anim.Update();
		this.m_page_anim.Draw();
		ValteRio2DManager.drawText(string.Concat(new object[]
		{
			this.m_pageNumNow,
			"／",
			this.m_pageNumMax,
			" 頁"
		}), 311f, num + 16f, 0f, new Color(1f, 1f, 1f), 10f, 10f, TextAnchor.MiddleCenter);
	}

	/// <summary>
	/// Makes a one-shot animation from (px, py, pz) with one key at frame frame toward (ex, ey,
	/// ez), linked to m_basePos. Each m_animManager update writes the current position into
	/// m_basePos through updateAnim.
	/// </summary>
	private void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez)
	{
		ValteRioAnimetionObject valteRioAnimetionObject = new ValteRioAnimetionObject(new ValteRio.Math.Vector4(px, py, pz, 1f), new ValteRio.Math.Vector4(0f, 0f, 0f, 0f), new ValteRio.Math.Vector4(1f, 1f, 1f, 1f), new ValteRio.Math.Vector4(0.5f, 0.5f, 0.5f, 1f));
		valteRioAnimetionObject.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new ValteRio.Math.Vector4(ex, ey, ez, 0f)));
		valteRioAnimetionObject.m_linkObject = this.m_basePos;
		valteRioAnimetionObject.isLoop = false;
		this.m_animManager.addObject(new ValteRioAnimObjManager.ListObject(valteRioAnimetionObject, true));
		this.m_animManager.linkUpdate();
	}

	/// <summary>
	/// Same as setAnimetionObject_pos, but it writes into m_subPos[index]. index must be 0 to 20.
	/// </summary>
	private void setAnimetionObject_subpos(int index, float px, float py, float pz, int frame, float ex, float ey, float ez)
	{
		ValteRioAnimetionObject valteRioAnimetionObject = new ValteRioAnimetionObject(new ValteRio.Math.Vector4(px, py, pz, 1f), new ValteRio.Math.Vector4(0f, 0f, 0f, 0f), new ValteRio.Math.Vector4(1f, 1f, 1f, 1f), new ValteRio.Math.Vector4(0.5f, 0.5f, 0.5f, 1f));
		valteRioAnimetionObject.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new ValteRio.Math.Vector4(ex, ey, ez, 0f)));
		valteRioAnimetionObject.m_linkObject = this.m_subPos[index];
		valteRioAnimetionObject.isLoop = false;
		this.m_animManager.addObject(new ValteRioAnimObjManager.ListObject(valteRioAnimetionObject, true));
		this.m_animManager.linkUpdate();
	}

	/// <summary>
	/// Returns false without sliding when already on the last page, with the page number clamped
	/// back. Otherwise it moves the start forward by 20 and starts slide mode 0. pageReset runs
	/// only when the slide reaches its far point.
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
		this.m_listStartNum += 20;
		this.m_sideSlideFlag = true;
		this.m_sideSlideMode = 0;
		return true;
	}

	/// <summary>
	/// Mirrors nextPage. At page 1 it returns false and stays put. Otherwise it moves the start
	/// back by 20 and starts slide mode 1.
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
		this.m_listStartNum -= 20;
		this.m_sideSlideFlag = true;
		this.m_sideSlideMode = 1;
		return true;
	}

	/// <summary>
	/// Phases 0 and 1 push horizontal scroll toward ±580, moving one third of the remaining
	/// distance each frame with at least 5 px. Example from 0: +193 (387 left), then +129, then
	/// +86, and so on. Once past 580 the scroll jumps to the opposite side, the new page is built,
	/// and phase 2 eases it back to 0.
	/// </summary>
	private void sideSlideFunc()
	{
		if (this.m_sideSlideMode == 0 || this.m_sideSlideMode == 1)
		{
			float num = (this.m_sideSlideMode == 0) ? (580f - this.m_listFrame.m_scroll.x) : (580f + this.m_listFrame.m_scroll.x);
			if (num >= 0f)
			{
				int num2 = (int)(num / 3f);
				if (num2 < 5)
				{
					num2 = 5;
				}
				this.m_listFrame.m_scroll.x = ((this.m_sideSlideMode == 0) ? (this.m_listFrame.m_scroll.x + (float)num2) : (this.m_listFrame.m_scroll.x - (float)num2));
				this.m_listFrame.m_scroll.set(this.m_listFrame.m_scroll.x, this.m_listFrame.m_scroll.y, 0f);
			}
			else
			{
				// The jump to the opposite side makes the new page enter from the side opposite to
				// where the old one left. Next uses -580 and previous uses +580.
				this.m_listFrame.m_scroll.set((float)((this.m_sideSlideMode == 0) ? (-580) : 580), 0f, 0f);
				this.deleteTextrue();
				this.pageReset(false);
				this.m_sideSlideMode = 2;
			}
		}
		if (this.m_sideSlideMode == 2)
		{
			// Phase 2 moves scroll.x toward 0 by a third of its size, at least 5 px, and snaps to
			// 0 when it would cross. Example: -580 becomes -387, -258, -172, and so on. At 0 it
			// clears all slide and drag state.
			float num3 = this.m_listFrame.m_scroll.x;
			if (num3 < 0f)
			{
				int num4 = (int)(-num3 / 3f);
				if (num4 < 5)
				{
					num4 = 5;
				}
				this.m_listFrame.m_scroll.x = this.m_listFrame.m_scroll.x + (float)num4;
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
			}
			else if (num3 >= 0f)
			{
				int num5 = (int)(num3 / 3f);
				if (num5 < 5)
				{
					num5 = 5;
				}
				this.m_listFrame.m_scroll.x = this.m_listFrame.m_scroll.x - (float)num5;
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
	/// Returns true only for a move frame, which makes main skip everything else that frame. On
	/// release it decides on a page turn and returns false, so main goes on to sideSlideFunc in the
	/// same frame.
	/// </summary>
	public bool touchSlideFonc()
	{
		if (this.m_movemode != 1)
		{
			return false;
		}
		if (this.m_input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_MOVE)
		{
			// A finger moving left gives a positive delta and raises scroll.x, the same direction
			// that a next-page slide uses.
			float num = this.m_keepInputPos.x - this.m_input.m_touchPos.x;
			float num2 = this.m_listFrame.m_scroll.x + num;
			float y = this.m_listFrame.m_scroll.y;
			this.m_listFrame.m_scroll.set(num2, y, 0f);
			this.m_keepInputPos = this.m_input.m_touchPos;
			return true;
		}
		if (this.m_input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP)
		{
			// Start x minus last x. Example: start 500, release at 250 gives 250, which is at
			// least 200, so next page. A swipe shorter than 200 either way, or a page turn that
			// fails at either end, eases back to 0.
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
		return false;
	}

	/// <summary>
	/// Yes sets step mode and No returns to list input. Both drop the dialog so that draw stops
	/// rendering it.
	/// </summary>
	public void setCautionSingle(string message, int mode)
	{
		this.m_caution = CautionObject.createYesNoObject(message, delegate
		{
			this.m_step = mode;
			this.m_caution = null;
		}, delegate
		{
			this.m_step = 2;
			this.m_caution = null;
		}, string.Empty, 0);
	}

	/// <summary>
	/// OK maps update_type 1, 2 and 3 to reload steps 41, 42 and 43 for the matching tab. Any other
	/// value goes to step 32, back to the list.
	/// </summary>
	public void setCautionSingle2(string message, byte update_type = 0)
	{
		this.m_caution = CautionObject.createCheckBoxObject(message, "ＯＫ", delegate
		{
			if (update_type == 1)
			{
				this.m_step = 41;
			}
			else if (update_type == 2)
			{
				this.m_step = 42;
			}
			else if (update_type == 3)
			{
				this.m_step = 43;
			}
			else
			{
				this.m_step = 32;
			}
		}, string.Empty);
	}

	/// <summary>
	/// Loads the friend tab. Dummy mode makes 21 entries, one more than a page, and shows them at
	/// once. Otherwise it blocks input and starts the friend list request, whose callback chains
	/// the detail load.
	/// </summary>
	private void startAccess()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		{
			this.m_friendInfoList.Clear();
			if (this.m_friendInfoList.Count == 0)
			{
				for (int i = 0; i < 21; i++)
				{
					FriendInfo friendInfo = new FriendInfo();
					friendInfo.user_id = 1 + i;
					friendInfo.friend_num = 5 + i;
					friendInfo.friend_max = 10 + i;
					friendInfo.level = 5 + i;
					friendInfo.name = "好友" + i + 1;
					friendInfo.class_level = 1;
					friendInfo.leader_id = 30000101 + GameParameter.getRandum(10) * 100;
					friendInfo.comment_info = (byte)(GameParameter.getRandum(3) + 1);
					this.m_friendInfoList.Add(friendInfo);
				}
			}
			this.pageReset(true);
		}
		else
		{
			this.m_connect = true;
			this.m_manager.connectStart(new NetworkThreadObject[]
			{
				this.createLoadFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
			});
		}
	}

	/// <summary>
	/// Fetches the friend ids and their comment values. On success it fills the two parallel lists
	/// and queues the detail load, so the details are requested only after the ids are known. On
	/// error it clears m_connect.
	/// </summary>
	private NetworkThreadObject createLoadFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_list_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_friend_list_R get_friend_list_R = (PrilaLio.GameConnectProt.get_friend_list_R)r;
			if (get_friend_list_R.success == 0)
			{
				return;
			}
			this.m_friend_id_list.Clear();
			this.m_friend_comment_list.Clear();
			for (int i = 0; i < get_friend_list_R.num; i++)
			{
				this.m_friend_id_list.Add(get_friend_list_R.friend_array[i]);
				this.m_friend_comment_list.Add((int)get_friend_list_R.comment_array[i]);
			}
			this.m_manager.addConnectObject(new NetworkThreadObject[]
			{
				this.createLoadFriendInfoThread(dummy)
			});
		}), this.m_manager.createErrorCall(delegate
		{
			this.m_connect = false;
		}), dummy, 200, 0, true, string.Empty);
	}

	/// <summary>
	/// Built inside the friend-list callback after m_friend_id_list is filled, and asks for details
	/// of those ids.
	/// </summary>
	private NetworkThreadObject createLoadFriendInfoThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_info_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			num = (short)this.m_friend_id_list.Count,
			friend_id_array = this.m_friend_id_list.ToArray()
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_friend_info_R get_friend_info_R = (PrilaLio.GameConnectProt.get_friend_info_R)r;
			if (get_friend_info_R.success == 0)
			{
				return;
			}
			// Rebuilds the data in response order. Each record gets the comment value stored at
			// the same index as its id, and records whose id is not in m_friend_id_list are
			// dropped.
			this.m_friendInfoList.Clear();
			for (int i = 0; i < get_friend_info_R.num; i++)
			{
				for (int j = 0; j < this.m_friend_id_list.Count; j++)
				{
					if (this.m_friend_id_list[j] == get_friend_info_R.friend_array[i].user_id)
					{
						FriendInfo friendInfo = FriendInfo.createObject(get_friend_info_R.friend_array[i]);
						friendInfo.comment_info = (byte)this.m_friend_comment_list[j];
						this.m_friendInfoList.Add(friendInfo);
						break;
					}
				}
			}
			// The stored friend count is taken from the response count, cast to byte. Step 1 then
			// rebuilds the page.
			GlobalDatas.m_userdata.m_friend_num = (byte)get_friend_info_R.num;
			this.m_connect = false;
			this.m_step = 1;
		}), this.m_manager.createErrorCall(delegate
		{
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Gets a ticket and sends to all friends in one connection batch. In dummy mode it only sets
	/// step 1 and clears m_connect.
	/// </summary>
	private void allGJ_Access()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		{
			this.m_step = 1;
			this.m_connect = false;
		}
		else
		{
			this.m_connect = true;
			this.m_manager.connectStart(new NetworkThreadObject[]
			{
				LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate
				{
					this.m_connect = false;
				}, false, string.Empty),
				this.createGJFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
			});
		}
	}

	/// <summary>
	/// The recipient ids are copied into idx now, so later changes to m_friendInfoList do not alter
	/// the request.
	/// </summary>
	private NetworkThreadObject createGJFriendListThread(bool dummy = true)
	{
		List<int> idx = new List<int>();
		for (int i = 0; i < this.m_friendInfoList.Count; i++)
		{
			idx.Add(this.m_friendInfoList[i].user_id);
		}
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.gj_trans_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			ticket_id = LocalSaveData.getTicketID(),
			num = (short)idx.Count,
			friend_id_array = idx.ToArray()
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.gj_trans_R gj_trans_R = (PrilaLio.GameConnectProt.gj_trans_R)r;
			if (gj_trans_R.success == 0)
			{
				return;
			}
			// Success drops the used ticket and shows a message whose OK (type 0) leads through
			// step 32 back to list input.
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
			this.setCautionSingle2("ＧＪ已經送出。", 0);
			this.m_step = 30;
		}), this.m_manager.createErrorCall(delegate
		{
			// On error it shows the daily-limit message instead, with the same path back to the
			// list, and drops the ticket.
			this.setCautionSingle2("本日ＧＪ送出已經結束。\n（０４：００重置）", 0);
			this.m_step = 30;
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 100, false, string.Empty);
	}

	/// <summary>
	/// Loads the notice tab. Dummy mode makes 25 entries, which is two pages.
	/// </summary>
	private void noticeList_Access()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		{
			this.m_friendInfoList.Clear();
			if (this.m_friendInfoList.Count == 0)
			{
				for (int i = 0; i < 25; i++)
				{
					FriendInfo friendInfo = new FriendInfo();
					friendInfo.user_id = 1 + i;
					friendInfo.friend_num = 1 + i;
					friendInfo.friend_max = 10 + i;
					friendInfo.level = 1 + i;
					friendInfo.name = "好友通知" + i + 1;
					friendInfo.class_level = 1;
					friendInfo.time = "09262359";
					this.m_friendInfoList.Add(friendInfo);
				}
			}
			this.pageReset(true);
		}
		else
		{
			this.m_connect = true;
			this.m_manager.connectStart(new NetworkThreadObject[]
			{
				this.createNoticeFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
			});
		}
	}

	private NetworkThreadObject createNoticeFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_info_list_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_friend_info_list_R get_friend_info_list_R = (PrilaLio.GameConnectProt.get_friend_info_list_R)r;
			if (get_friend_info_list_R.success == 0)
			{
				return;
			}
			// Each entry gets its time from time_array at the same index. The notice badge count
			// is set from the response count.
			this.m_friendInfoList.Clear();
			for (int i = 0; i < get_friend_info_list_R.num; i++)
			{
				FriendInfo friendInfo = FriendInfo.createObject(get_friend_info_list_R.friend_info_array[i]);
				friendInfo.time = get_friend_info_list_R.time_array[i];
				this.m_friendInfoList.Add(friendInfo);
			}
			this.m_notice_num = (byte)get_friend_info_list_R.num;
			this.m_connect = false;
			this.m_step = 1;
		}), this.m_manager.createErrorCall(delegate
		{
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Gets a ticket, then re-checks the notice list with button 0, which leads to the capacity
	/// check and then accept. In dummy mode no request is made, so step 10 runs the removal
	/// animation at once.
	/// </summary>
	private void permission_Access()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		{
		}
		else
		{
			this.m_connect = true;
			this.m_manager.connectStart(new NetworkThreadObject[]
			{
				LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate
				{
					this.m_connect = false;
				}, false, string.Empty),
				this.createNoticeFriendCheckThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND, 0)
			});
		}
	}

	/// <summary>
	/// Sends the accept for the user in the selected row, read from m_list when the request is
	/// built.
	/// </summary>
	private NetworkThreadObject createPermissionFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.friend_admission_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			ticket_id = LocalSaveData.getTicketID(),
			friend_id = this.m_list[this.m_listSelectNoNow % 20].m_friendData.user_id
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.friend_admission_R friend_admission_R = (PrilaLio.GameConnectProt.friend_admission_R)r;
			if (friend_admission_R.success == 0)
			{
				return;
			}
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
			this.m_step = 10;
			// Raises the local friend count, capped at the maximum, and drops FriendSelect's
			// static list. Step 10 lets the removal animation play.
			GlobalDatas.m_userdata.m_friend_num += 1;
			if (GlobalDatas.m_userdata.m_friend_num >= GlobalDatas.m_userdata.m_friend_max)
			{
				GlobalDatas.m_userdata.m_friend_num = GlobalDatas.m_userdata.m_friend_max;
			}
			if (FriendSelect.m_friendList != null)
			{
				FriendSelect.m_friendList.Clear();
				FriendSelect.m_friendList = null;
			}
		}), this.m_manager.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Same chain as accept, but the check runs with button 1 and leads to the reject request. This
	/// ticket request has no error callback of its own.
	/// </summary>
	private void denial_Access()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		{
		}
		else
		{
			this.m_connect = true;
			this.m_manager.connectStart(new NetworkThreadObject[]
			{
				LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, null, false, string.Empty),
				this.createNoticeFriendCheckThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND, 1)
			});
		}
	}

	/// <summary>
	/// Sends the reject for the selected row's user. On success, step 10 lets the row slide away.
	/// </summary>
	private NetworkThreadObject createDenialFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.friend_reject_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			ticket_id = LocalSaveData.getTicketID(),
			friend_id = this.m_list[this.m_listSelectNoNow % 20].m_friendData.user_id
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.friend_reject_R friend_reject_R = (PrilaLio.GameConnectProt.friend_reject_R)r;
			if (friend_reject_R.success == 0)
			{
				return;
			}
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
			this.m_step = 10;
		}), this.m_manager.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Loads the sent-request tab. Dummy mode makes 4 entries.
	/// </summary>
	private void requestList_Access()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		{
			this.m_friendInfoList.Clear();
			if (this.m_friendInfoList.Count == 0)
			{
				for (int i = 0; i < 4; i++)
				{
					FriendInfo friendInfo = new FriendInfo();
					friendInfo.user_id = 1 + i;
					friendInfo.friend_num = 5 + i;
					friendInfo.friend_max = 10 + i;
					friendInfo.level = 5 + i;
					friendInfo.name = "好友申請" + i + 1;
					friendInfo.class_level = 1;
					friendInfo.time = "09262359";
					this.m_friendInfoList.Add(friendInfo);
				}
			}
			this.pageReset(true);
		}
		else
		{
			this.m_connect = true;
			this.m_manager.connectStart(new NetworkThreadObject[]
			{
				this.createRequestFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
			});
		}
	}

	private NetworkThreadObject createRequestFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_application_list_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_friend_application_list_R get_friend_application_list_R = (PrilaLio.GameConnectProt.get_friend_application_list_R)r;
			if (get_friend_application_list_R.success == 0)
			{
				return;
			}
			this.m_friendInfoList.Clear();
			for (int i = 0; i < get_friend_application_list_R.num; i++)
			{
				FriendInfo friendInfo = FriendInfo.createObject(get_friend_application_list_R.friend_application_array[i]);
				friendInfo.time = get_friend_application_list_R.time_array[i];
				this.m_friendInfoList.Add(friendInfo);
			}
			this.m_connect = false;
			this.m_step = 1;
		}), this.m_manager.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Gets a ticket, re-checks the sent-request list, then cancels the selected request.
	/// </summary>
	private void requestCancel_Access()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		{
		}
		else
		{
			this.m_connect = true;
			this.m_manager.connectStart(new NetworkThreadObject[]
			{
				LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, null, false, string.Empty),
				this.createRequestFriendCheckThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
			});
		}
	}

	/// <summary>
	/// Unlike the other action threads, the success callback here checks only for a non-null
	/// response. Its error path returns to list input at step 2.
	/// </summary>
	private NetworkThreadObject createRequestCancelFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.friend_application_cancel_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			ticket_id = LocalSaveData.getTicketID(),
			cancel_user_id = this.m_list[this.m_listSelectNoNow % 20].m_friendData.user_id
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
			this.m_step = 10;
		}), this.m_manager.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
			this.m_step = 2;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Loads the blacklist tab. Dummy mode makes 6 entries.
	/// </summary>
	private void blackListl_Access()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		{
			this.m_friendInfoList.Clear();
			if (this.m_friendInfoList.Count == 0)
			{
				for (int i = 0; i < 6; i++)
				{
					FriendInfo friendInfo = new FriendInfo();
					friendInfo.user_id = 1 + i;
					friendInfo.friend_num = 5 + i;
					friendInfo.friend_max = 10 + i;
					friendInfo.level = 5 + i;
					friendInfo.name = "黑名單" + i + 1;
					friendInfo.class_level = 1;
					friendInfo.time = "09262359";
					this.m_friendInfoList.Add(friendInfo);
				}
			}
			this.pageReset(true);
		}
		else
		{
			this.m_connect = true;
			this.m_manager.connectStart(new NetworkThreadObject[]
			{
				this.createBlackFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
			});
		}
	}

	private NetworkThreadObject createBlackFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_blacklist_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_blacklist_R get_blacklist_R = (PrilaLio.GameConnectProt.get_blacklist_R)r;
			if (get_blacklist_R.success == 0)
			{
				return;
			}
			this.m_friendInfoList.Clear();
			for (int i = 0; i < get_blacklist_R.num; i++)
			{
				FriendInfo item = FriendInfo.createObject(get_blacklist_R.blacklist_array[i]);
				this.m_friendInfoList.Add(item);
			}
			this.m_connect = false;
			this.m_step = 1;
		}), this.m_manager.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Gets a ticket, re-checks the blacklist, then removes the selected user from it.
	/// </summary>
	private void blackListlCancel_Access()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		{
		}
		else
		{
			this.m_connect = true;
			this.m_manager.connectStart(new NetworkThreadObject[]
			{
				LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, null, false, string.Empty),
				this.createBlackFriendCheckThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
			});
		}
	}

	private NetworkThreadObject createBlackCancelFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.blacklist_cancel_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			ticket_id = LocalSaveData.getTicketID(),
			cancel_user_id = this.m_list[this.m_listSelectNoNow % 20].m_friendData.user_id
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.blacklist_cancel_R blacklist_cancel_R = (PrilaLio.GameConnectProt.blacklist_cancel_R)r;
			if (blacklist_cancel_R.success == 0)
			{
				return;
			}
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
			this.m_step = 10;
		}), this.m_manager.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Re-fetches the notice list and looks for the selected row's user. If found, it chains the
	/// next request by button (0 leads to the capacity check, any other value to reject) and
	/// returns. If not found, it drops the ticket and shows a message whose OK reloads the notice
	/// tab.
	/// </summary>
	private NetworkThreadObject createNoticeFriendCheckThread(bool dummy = true, byte button = 0)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_info_list_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_friend_info_list_R get_friend_info_list_R = (PrilaLio.GameConnectProt.get_friend_info_list_R)r;
			if (get_friend_info_list_R.success == 0)
			{
				return;
			}
			for (int i = 0; i < get_friend_info_list_R.num; i++)
			{
				if (this.m_list[this.m_listSelectNoNow % 20].m_friendData.user_id == get_friend_info_list_R.friend_info_array[i].user_id)
				{
					if (button == 0)
					{
						this.m_manager.addConnectObject(new NetworkThreadObject[]
						{
							this.createLoadFriendInfo2(dummy)
						});
					}
					else
					{
						this.m_manager.addConnectObject(new NetworkThreadObject[]
						{
							this.createDenialFriendListThread(dummy)
						});
					}
					return;
				}
			}
			LocalSaveData.deleteTicketID();
			this.setCautionSingle2("沒有發現好友。\n有可能是已經被取消", 1);
			this.m_connect = false;
			this.m_step = 30;
		}), this.m_manager.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Requests records for the current user and the selected user (num = 2) to check both friend
	/// counts before accepting.
	/// </summary>
	private NetworkThreadObject createLoadFriendInfo2(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_info_Q
		{
			user_id = LocalSaveData.getUserID(),
			friend_id_array = new int[]
			{
				LocalSaveData.getUserID(),
				this.m_list[this.m_listSelectNoNow % 20].m_friendData.user_id
			},
			num = 2
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			try
			{
				if (r == null)
				{
					return;
				}
				PrilaLio.GameConnectProt.get_friend_info_R get_friend_info_R = (PrilaLio.GameConnectProt.get_friend_info_R)r;
				if (get_friend_info_R.friend_array.Length == 0)
				{
				}
				else
				{
					// The record matching the local user id becomes num and the other becomes
					// num2. Both start at 0, so a missing record reads index 0.
					int num = 0;
					int num2 = 0;
					for (int i = 0; i < (int)get_friend_info_R.num; i++)
					{
						if (LocalSaveData.getUserID() == get_friend_info_R.friend_array[i].user_id)
						{
							num = i;
						}
						else
						{
							num2 = i;
						}
					}
					// Stops with a message if the user's own list is full, then if the requester's
					// list is full. Both messages reload the notice tab on OK. Only when both have
					// room is the accept chained.
					if (get_friend_info_R.friend_array[num].friend_num >= get_friend_info_R.friend_array[num].friend_max)
					{
						LocalSaveData.deleteTicketID();
						this.setCautionSingle2("好友登錄數已滿、無法再增加好友", 1);
						this.m_connect = false;
						this.m_step = 30;
					}
					else if (get_friend_info_R.friend_array[num2].friend_num >= get_friend_info_R.friend_array[num2].friend_max)
					{
						LocalSaveData.deleteTicketID();
						this.setCautionSingle2("對象的好友數已經達到上限、無法進行申請", 1);
						this.m_connect = false;
						this.m_step = 30;
					}
					else
					{
						this.m_manager.addConnectObject(new NetworkThreadObject[]
						{
							this.createPermissionFriendListThread(dummy)
						});
					}
				}
			}
			catch (Exception)
			{
			}
		}), this.m_manager.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
			this.m_step = 2;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Re-fetches the sent-request list. If the selected user is still there, it chains the cancel.
	/// If not, it shows a message whose OK reloads the request tab.
	/// </summary>
	private NetworkThreadObject createRequestFriendCheckThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_application_list_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_friend_application_list_R get_friend_application_list_R = (PrilaLio.GameConnectProt.get_friend_application_list_R)r;
			if (get_friend_application_list_R.success == 0)
			{
				return;
			}
			for (int i = 0; i < get_friend_application_list_R.num; i++)
			{
				if (this.m_list[this.m_listSelectNoNow % 20].m_friendData.user_id == get_friend_application_list_R.friend_application_array[i].user_id)
				{
					this.m_manager.addConnectObject(new NetworkThreadObject[]
					{
						this.createRequestCancelFriendListThread(dummy)
					});
					return;
				}
			}
			LocalSaveData.deleteTicketID();
			this.setCautionSingle2("沒有發現好友。\n有可能已經被許可・或是拒絕。", 2);
			this.m_connect = false;
			this.m_step = 30;
		}), this.m_manager.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Re-fetches the blacklist. If the selected user is still there, it chains the removal. If
	/// not, it shows a message whose OK reloads the blacklist tab.
	/// </summary>
	private NetworkThreadObject createBlackFriendCheckThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_blacklist_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_blacklist_R get_blacklist_R = (PrilaLio.GameConnectProt.get_blacklist_R)r;
			if (get_blacklist_R.success == 0)
			{
				return;
			}
			for (int i = 0; i < get_blacklist_R.num; i++)
			{
				if (this.m_list[this.m_listSelectNoNow % 20].m_friendData.user_id == get_blacklist_R.blacklist_array[i].user_id)
				{
					this.m_manager.addConnectObject(new NetworkThreadObject[]
					{
						this.createBlackCancelFriendListThread(dummy)
					});
					return;
				}
			}
			LocalSaveData.deleteTicketID();
			this.setCautionSingle2("沒有發現好友。", 3);
			this.m_connect = false;
			this.m_step = 30;
		}), this.m_manager.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}
}
