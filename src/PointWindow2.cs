/*
 * Runs a six-pack in-game currency shop on Android. init builds the product table and starts the
 * store plugin. Each frame, main first settles any store purchase left unconsumed, through the
 * main4Android state machine, before the nested PointWindowObj window takes taps. A tap passes a
 * payment check and then a chain of server requests, and ends in a store purchase. The purchase is
 * reported to the server with its receipt and signature and then consumed. m_mode, m_selectedItem,
 * m_money and the AndroidStoreManager statics are shared between this frame loop and the network
 * callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Threading;
using TeltaVex;

//購入
public class PointWindow2 : MenuScene.MenuSubScene
{
	MenuScene m_manager;
	PointWindowObj m_window;
	List<Product> m_list;
	
	/// <summary>
	/// Set to true when a store purchase starts and cleared in state 4 once the store stops
	/// waiting.
	/// </summary>
	bool m_wait;
	
	/// <summary>
	/// Holds the player's GP total as this class knows it; the player-info and money callbacks
	/// overwrite it or add to it.
	/// </summary>
	int m_money;
	
	bool m_requestStartPayment;
	bool m_requestToGoAgreement;
	

	/// <summary>
	/// Holds one shop entry: m_price is the GP amount it grants, and m_code is the store product id
	/// passed to AndroidStoreManager.purchase.
	/// </summary>
	class Product
	{
		public int m_price;
		public string m_code;
	}
		
	public PointWindow2(MenuScene scene)
	{
		m_manager = scene;
	}
	
	public override bool isConnect()
	{
		return false;
	}
	public override bool isDrawEN()
	{
		return false;
	}
	public override bool isDrawGuide()
	{
		return false;
	}

	bool m_objInitialized;
	/// <summary>
	/// Holds one flag per product, matched to m_list by index; while a flag is true, tapping that
	/// pack shows a wait dialog instead of buying.
	/// </summary>
	public bool[] m_waitProduct = Enumerable.Repeat(false, 6).ToArray();
	
	/// <summary>
	/// Stays -1 until a pack button is tapped; the money request and startPayment index m_list with
	/// it, so they must only run after a tap.
	/// </summary>
	int m_selectedItem = -1;

	//--------------------------------------------
	// Android 専用
	//--------------------------------------------
	AndroidJavaObject tempPurchase;
	int tempMode = 0;
	#region android
	NowLoading m_loading = new NowLoading ();
	/// <summary>
	/// Holds the main4Android state; the network success and error callbacks also write it to move
	/// the flow on.
	/// </summary>
	private int m_mode
	{
		get { return  tempMode; }
		set { tempMode = value; }
	}
	#endregion


	int debug_key_code = 4;
	
	public override void init()
	{
		#region android
		m_mode = 0;
		int[]    prices = {   30,   270,   520,   890,  1490,  2990};
		string[] codes  = {"sdggf.g.gp00110", "sdggf.g.gp01037", "sdggf.g.gp02066", "sdggf.g.gp03612", "sdggf.g.gp06199", "sdggf.g.gp12799"};	
		// Pairs prices and codes by position, so both arrays must stay the same length and order;
		// for example, entry 1 grants 270 GP under the second code.
		m_list = Enumerable.ToList (TeltaVexExtension.Zip (prices, codes, (p, code) => new Product () { m_price = p, m_code = code }));
			
		AndroidStoreManager.initPurchase ();
		m_loading.init ();
		// Clears m_objInitialized, so the first main call creates the window object.
		restart();
		#endregion
	}
	
	static int c_priceTemp = 0;
	public static void setFoxSendParam(int p)
	{
		c_priceTemp = p;
	}
	public static int getFoxSendParam()
	{
		return c_priceTemp;
	}
	/// <summary>
	/// Builds an event name and amount from the GP value, with unmatched values giving amount 0,
	/// then runs that work on the main thread.
	/// </summary>
	public static void foxSendPriceFunc(int p)
	{
		Action send = ()=>{
		string event_name = null;
			int event_amount =0;
			switch(p)
			{
			case 350:
				event_name = "350_gp";
				event_amount = 350;		break;
			case 600:
				event_name = "600_gp";
				event_amount = 600;		break;
			case 1000:
				event_name = "1000_gp";
				event_amount = 1000;		break;
			case 2000:
				event_name = "2000_gp";
				event_amount = 2000;		break;
			case 3000:
				event_name = "3000_gp";
				event_amount = 3000;		break;
			}
			if(event_amount > 0)
			{
			}
		};

		// Off the main thread, the work is queued on ValteRioSceneManager.m_callBack and the
		// caller spins in one-tick sleeps until the main thread runs it and clears wait. If the
		// main loop never drains the queue, the caller blocks forever.
		if(!ValteRioSceneManager.mainThread.Equals(System.Threading.Thread.CurrentThread) )
		{
			ValteRioDebugLogSystem.debugLog("call no main Thread");
			bool wait = true;
			ValteRioSceneManager.m_callBack.Add (()=>{
				send();
				wait = false;
				return;
			});
			
			while(wait)
			{
				Thread.Sleep(TimeSpan.FromTicks(1));
			}
		}
		else
		{
			send();
		}
	}
	
	
	public override void main(ValteRioInput input)
	{		
		// startPayment is deferred to this frame loop: the last request in startBuy's chain only
		// sets the flag, and the store purchase is started here.
		if(m_requestStartPayment)
		{
			startPayment ();
			m_requestStartPayment = false;
			return;
		}
		
		// While the store state machine is busy, which is any state but 3 (and the frames where
		// state 6 issues a consume or state 7 finishes), the rest of main is skipped, so the shop
		// window is neither built nor closed.
		if (main4Android())
			return;
		if(m_requestToGoAgreement)
		{
			WebMenu web = new WebMenu(false, MenuScene.m_instance, NetworkConnectList.SETTLEMENT, true, null);
			MenuScene.m_instance.addSubScene(web);
			m_requestToGoAgreement=false;
		}
		MenuScene current = MenuScene.m_instance;
		if(!m_objInitialized)
		{
			m_objInitialized = true;
			m_window = PointWindowObj.createObject(this);
			current.addGGeneObject(m_window);
		}
		
		// Pops this sub scene once every object registered under this hash code has ended, which
		// for the window means its closing animation is done.
		if(MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode()))
		{
			m_manager.popScene(1);
		}
	}


	/// <summary>
	/// Returns true to hold the frame. State 0 becomes 1, and 1 waits for the store plugin to
	/// initialize. State 2 checks for a leftover purchase: an incomplete one goes to 22/23 to be
	/// consumed, a complete one is sent to the server (21), and none means idle (3). State 4 waits
	/// for a new purchase to report it (5), and states 6 and 7 consume it and return to 3.
	/// </summary>
	private bool main4Android ()
	{
		switch (m_mode) {
		case  0: // Init
			m_mode = 1;
			return true;
		
		case  1: // It's processing
			// Just rendering..
			m_loading.main ();
			if (!AndroidStoreManager.m_wait) {
				Debug.Log ("@Q@: Wait Done!");
				m_mode = 2;
			}
			return true;
	
		case  2: // Startup
	
			m_loading.main ();
			Debug.Log ("@Q@: WTF!");
			tempPurchase = AndroidStoreManager.getPurchaseData ();
			{	
				if (tempPurchase != null) {
					Debug.Log ("@Q@: Something!");

					AndroidStoreManager.analysisPuchaseData (tempPurchase);
					// A purchase missing its data, signature, amount or user id can't be reported,
					// so it is consumed without crediting.
					if (AndroidStoreManager.m_purchaseData == null ||
					    AndroidStoreManager.m_signature == null || 
						AndroidStoreManager.m_money == 0 ||
						AndroidStoreManager.m_userid == 0) {
						Debug.Log ("@Q@: 22 ???");
						m_mode = 22;
						return true;
					}

					Debug.Log ("@Q@: connectQ!");
					m_manager.connectStart (
							LocalSaveData.createGetTicketThread2(m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHOP),
							createMoneyThreadAndroid(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
							createPlayerInfoThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP));
				
					// State 21 only waits; createMoneyThreadAndroid's callbacks move it to 22 to
					// consume or back to 2 to check again.
					m_mode = 21;
				} else {
					m_mode = 3;
					
				}
			}
			return true;
		
		case 21:
			return true;

		case 22:
			m_loading.main ();
			AndroidStoreManager.consume (tempPurchase);
			m_mode = 23;
			return true;
	
		case 23:
			m_loading.main ();
			if (!AndroidStoreManager.m_wait) {
				AndroidStoreManager.reset ();
				tempPurchase = null;
				// Returns to state 2 rather than 3, so every leftover purchase is settled one at a
				// time before the shop opens.
				m_mode = 2;
			}
			return true;
	
		case 3:
			break;

		case 4:
			m_loading.main ();
			if (!AndroidStoreManager.m_wait) {
				m_wait = false;
				if (AndroidStoreManager.m_isPurchase) {
					// Passes the stored data and signature back through analysisPuchaseData so the
					// store manager's amount and user id fields are filled in before the money
					// request reads them.
					AndroidStoreManager.analysisPuchaseData (AndroidStoreManager.m_purchaseData,
				                                   AndroidStoreManager.m_signature, 0);
					m_manager.connectStart (LocalSaveData.createGetTicketThread2(m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHOP),
					                        createMoneyThread (NetworkSetting.IS_DUMMY_CONNECT_SHOP),
					                        createPlayerInfoThread (NetworkSetting.IS_DUMMY_CONNECT_SHOP));
					AndroidStoreManager.m_isPurchase = false;
					m_mode = 5;
				} else {
					m_mode = 3;
				}


			}
			return true;

		case 5:
			// Waits for createMoneyThread's callbacks: success sets 6 to consume, and error sets 3
			// without consuming, so state 2 can find the purchase on a later visit.
			return true;

		// Unlike the waiting states, this falls through to return false, so the shop window also
		// runs on the frame the consume is issued.
		case 6:
			AndroidStoreManager.consume (AndroidStoreManager.getPurchaseData ());
			m_mode = 7;
			break;

		case 7:
			m_loading.main ();
			if (!AndroidStoreManager.m_wait) {
				AndroidStoreManager.reset ();
				m_mode = 3;
			} else {
				return true;
			}
			break;

		}
		return false;
	}
	

	public override void draw()
	{
		string bgPath = GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png";
		// Fills the whole 720 by 480 screen with the background texture, using full texture
		// coordinates and white tint.
		ValteRio2DManager.drawSprite(bgPath, 0,0,720f, 480, 0, 1,1,1,1,
		                         0f,0f,1f,1f);
	}

	public override void restart()
	{
		MenuScene.m_instance.on_menu = true;
		m_objInitialized = false;
	}
	
	public override void popFunc()
	{
		// Drops any ticket id still stored and shuts the store plugin down as the scene is popped.
		LocalSaveData.deleteTicketID();
		AndroidStoreManager.systemExit ();
	}
	
	void startBuy()
	{
		// The requests run in the order given. The payment check can show the "GP can't be bought
		// now" dialog, and only the final nextThread success asks main to start the store
		// purchase.
		m_manager.connectStart(
			createCheckPaymentThread (NetworkSetting.IS_DUMMY_CONNECT_SHOP),
			LocalSaveData.createGetTicketThread2(m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHOP),
			createLoginCheckThread (NetworkSetting.IS_DUMMY_CONNECT_SHOP),
			createPlayerInfoThread (NetworkSetting.IS_DUMMY_CONNECT_SHOP),
			nextThread (true)
			);
	}
		
	
	void endSave()
	{
		// The dummy path credits the selected price locally and shows the result. The other path
		// refreshes the ticket, sends the money request and reloads player info, and then
		// createEndCall saves and shows the dialog.
		if(NetworkSetting.IS_DUMMY_CONNECT_SHOP)
		{
			m_money = GlobalDatas.m_userdata.m_money + m_list[m_selectedItem].m_price;
			GlobalDatas.m_userdata.m_money = m_money;
			m_window.openDialog("已經購買GP。\n持有GP " + GameParameter.MoneyValueConvert(m_money), "ＯＫ");
		}
		else
		{
			m_manager.connectStart(
				LocalSaveData.createGetTicketThread2(m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHOP),
				createMoneyThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
				createPlayerInfoThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
				createEndCall()
				);
			
		}
	}
	
	
	
	NetworkThreadObject createMoneyThread(bool dummy = true)
	{
		// The request body is built when the request runs, not when it is created, so it reads the
		// store fields and the ticket id at that moment.
		NetworkThreadObject obj = new NetworkThreadObject(
			()=>{
			PrilaLio.GameConnectProt.money_Q q = new PrilaLio.GameConnectProt.money_Q();
			q.user_id = (int)GlobalDatas.m_userdata.m_userID;
			q.receipt = "dummy receipt " + System.DateTime.Now;
			q.device = 1;
			q.money = m_list[m_selectedItem].m_price;

			q.device = 2;
			q.receipt = AndroidStoreManager.m_purchaseData;
			q.key = AndroidStoreManager.m_signature;
			q.user_id = AndroidStoreManager.m_userid;
			q.ticket_id = LocalSaveData.getTicketID();
			PointWindow.setFoxSendParam(q.money);
			return q;
		},
			m_manager.createSuccessCall(
			r=>{
				PointWindow.foxSendPriceFunc(PointWindow.getFoxSendParam());
				// Any success, even an empty or failed response, moves on to consuming the
				// purchase in state 6, and the ticket is spent.
				m_mode = 6;
				
				LocalSaveData.deleteTicketID();
				if(r == null)
				{
					if(dummy)
					{
						GlobalDatas.m_userdata.m_money += m_list[m_selectedItem].m_price;
					}
					return;
				}
				PrilaLio.GameConnectProt.money_R res = (PrilaLio.GameConnectProt.money_R)r;
				if(res.success != 1)
				{
					return;
				}
			}),
			m_manager.createErrorCall(
			()=>
			{
				LocalSaveData.deleteTicketID();
				// On error the purchase stays unconsumed and the flow returns to idle.
				m_mode = 3;
				}
			),
			dummy
			,200
			);
		obj.m_bytesize = 4096;
		obj.m_bytesize = 9186;
		return obj;
	}
	
	
	NetworkThreadObject createPlayerInfoThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			()=>{
			PrilaLio.GameConnectProt.load_user_info_Q q = new PrilaLio.GameConnectProt.load_user_info_Q();
			q.user_id = (int)GlobalDatas.m_userdata.m_userID;
			return q;
		},
			m_manager.createSuccessCall(
			r=>{
				if(r == null)
				{
					return;
				}
				PrilaLio.GameConnectProt.load_user_info_R res = (PrilaLio.GameConnectProt.load_user_info_R)r;
				if(res.success != 1)
				{
					return;
				}
				else
				{
					// Only the first info entry is read; success 1 is required before the total is
					// copied to both m_money and the shared user data.
					m_money = res.info[0].money;
					//上書きは一応消さないでおく
					GlobalDatas.m_userdata.m_money = m_money;
				}
			}),
			m_manager.createErrorCall(
			()=>{
			}
			),
			dummy
			,200
			);
	}
	
	NetworkThreadObject createEndCall()
	{
		// The request callback returns null, so this entry exists only for its success callback at
		// the end of a chain. The save exception is logged and swallowed, so the dialog still
		// shows.
		NetworkThreadObject obj = new NetworkThreadObject(()=>{return null;},
			m_manager.createSuccessCall(
			r=>{
			LocalSaveData.deleteTicketID();
				
				try
				{
					GlobalDatas.saveFunc();
				}
				catch(System.Exception)
				{
					ValteRioDebugLogSystem.debugLog("SaveError!");
				}
				GlobalDatas.m_userdata.m_money = m_money;
				m_window.openDialog("已經購買GP。\n持有GP " + GameParameter.MoneyValueConvert(m_money), "ＯＫ");
			}),
			m_manager.createErrorCall(
			()=>
			{
			}
			),
			true
			,0
			);
		return obj;
	}


	#region android

	NetworkThreadObject createMoneyThreadAndroid(bool dummy = true)
	{
		NetworkThreadObject obj = null;
		// obj is declared first, so the error callback can read the same object's m_isSkip flag.
		obj = new NetworkThreadObject(()=>{
			PrilaLio.GameConnectProt.money_Q q = new PrilaLio.GameConnectProt.money_Q();
			q.device = 2;
			q.receipt = AndroidStoreManager.m_purchaseData;
			q.key = AndroidStoreManager.m_signature;
			q.money = AndroidStoreManager.m_money;
			q.user_id = AndroidStoreManager.m_userid;
			q.ticket_id = LocalSaveData.getTicketID();
			PointWindow.setFoxSendParam(q.money);
			return q;
		},
			m_manager.createSuccessCall(
			r=>{
				PointWindow.foxSendPriceFunc(PointWindow.getFoxSendParam());
				// Success always moves to state 22, so a leftover purchase is consumed once the
				// server answers. Only a response with success 1 adds the store amount to m_money
				// and deletes the ticket.
				m_mode = 22;
				if(r == null)
				{
					return;
				}
				PrilaLio.GameConnectProt.money_R res = (PrilaLio.GameConnectProt.money_R)r;
				if(res.success != 1)
				{
					return;
				}
				else
				{
					m_money += AndroidStoreManager.m_money;
					LocalSaveData.deleteTicketID();
				}
			}),
			m_manager.createErrorCall(
			()=>{
				LocalSaveData.deleteTicketID();
				if (obj != null) {
					// A skipped error, whose numbers are listed in m_skipErrorNumber, also
					// consumes the purchase. Any other error goes back to state 2, which reads the
					// purchase data again and retries.
					if (obj.m_isSkip) {
						m_mode = 22;
					} else {
						m_mode = 2;
					}
				} else {
					m_mode = 2;
				}
			}),
			dummy
			,200
			);
		obj.m_bytesize = 4096;
		obj.m_skipErrorNumber = new List<int>() { 3402, 3101 };
		return obj;
	}

	#endregion


	NetworkThreadObject createLoginCheckThread(bool dummy = true)
	{
		// The term id is read once, when the request object is created, while the other fields are
		// read when it runs.
		string termIDTemp = LocalSaveData.getTermID();
		return new NetworkThreadObject(
			()=>{
			return new PrilaLio.GameConnectProt.user_login_check_Q()
			{
				user_id = LocalSaveData.getUserID()
				, os_type = DeviceMemory.getTermType()
				, term_id = termIDTemp
				, ticket_id = LocalSaveData.getTicketID()
			};
		},
			m_manager.createSuccessCall(
			(r)=>{
			LocalSaveData.deleteTicketID();
			}),
			m_manager.createErrorCall(()=>
			{
			}),
			dummy
			,200
			);
	}
	
	
	NetworkThreadObject createCheckPaymentThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			()=>{
			return new PrilaLio.GameConnectProt.is_accounting_Q
			{
				os_type = DeviceMemory.getTermType()
				, user_id = LocalSaveData.user_id
			};
		},
			m_manager.createSuccessCall(
			r=>{
				if(r == null)
				{
					return;
				}
				PrilaLio.GameConnectProt.is_accounting_R res = (PrilaLio.GameConnectProt.is_accounting_R)r;
				// A flag of 1 allows buying. Any other value marks the error as handled without
				// the usual caution and shows the "can't buy GP now" dialog.
				if(res.flag == 1)
				{
					is_payment = true;
				}
				else
				{
					is_payment = false;
					m_manager.setSuccessErrorNoCation();
					m_window.openDialog("現在無法購買GP。", string.Empty);
				}
			}),
			m_manager.createErrorCall(
			()=>{
			}),
			dummy
			,200
			);
	}
	
	
	NetworkThreadObject nextThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			()=>{
			PrilaLio.GameConnectProt.user_login_check_Q q = new PrilaLio.GameConnectProt.user_login_check_Q();
			return q;
		},
			m_manager.createSuccessCall(
			r=>{
				// Only raises a flag; main picks it up on a later frame and calls startPayment
				// there, off the network callback.
				m_requestStartPayment = true;
			}),
			m_manager.createErrorCall(
			()=>{
			}),
			dummy
			,200
			);
	}
	bool is_payment = false;
	float time_dump= 0.0f;
	
	/// <summary>
	/// Refuses the purchase if it would push the total past 999,990: with 998,000 held, the 2,990
	/// pack gives 1,000,990 and is refused. Otherwise it starts the store purchase under the
	/// player's user id and moves to state 4.
	/// </summary>
	void startPayment()
	{
		//調査
		if(999990 < GlobalDatas.m_userdata.m_money + m_list[m_selectedItem].m_price)
		{
			m_window.openDialog("持有最大GP 999,990 已經超過\n無法再進行購買。", "ＯＫ");
		}
		else
		{
			#region android
			AndroidStoreManager.purchase(m_list[m_selectedItem].m_code, LocalSaveData.user_id.ToString());
			#endregion
			m_mode = 4;
			m_wait = true;
		}
	}
	
	#region additional code
	
	/// <summary>
	/// Draws the shop window and turns taps into purchase starts. It plays a touch animation on the
	/// tapped pack, then runs the age and payment check, and calls back into its owner's startBuy.
	/// </summary>
	class PointWindowObj : GGeneObjectInterface
	{
		PointWindow2 m_owner;
		
		List<SpriteAnimeObject> m_fixedObj = new List<SpriteAnimeObject>();
		
		SpriteAnimeObject m_touch = new SpriteAnimeObject();
		
		List<ValteRioTouchButton> m_buttons;
		
		ValteRioTouchButton m_link = new ValteRioTouchButton();
		GPWriter m_gpObj = new GPWriter();
		MovingWindow m_window = new MovingWindow();
		
		GGFCondition.PaymentCheck m_checkAgeObj;
		CautionObject m_caution;
		bool m_isShowTouch;
	
		public static PointWindowObj createObject(PointWindow2 owner)
		{
			return new PointWindowObj()
			{
				m_owner = owner
			};
		}
		public override void _init()
		{			
			m_touch.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop2.bytes");
			m_touch.ChangeSeq(10);
			
			SpriteAnimeObject back = new SpriteAnimeObject();
			back.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop2.bytes");
			back.ChangeSeq (0);
			m_fixedObj.Add (back);
			
			SpriteAnimeObject buyTitle = new SpriteAnimeObject();
			buyTitle.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop2.bytes");
			buyTitle.m_pos.Set(  32, 68, 0);
			buyTitle.ChangeSeq(11);
			m_fixedObj.Add (buyTitle);
			
			for (int i=0; i<6; i++) {
				// Lays packs out in two columns of three: i / 3 picks the column and i % 3 the
				// row, so i = 4 sits at x = 35 + 330 = 365 and y = 110 + 100 = 210.
				float x = 35 + i / 3 * 330;
				float y = 110 + i % 3 * 100;
				SpriteAnimeObject base1 = new SpriteAnimeObject ();
				base1.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/shop2.bytes");
				base1.m_pos.Set(x,y,0);
				base1.ChangeSeq (1);
				m_fixedObj.Add (base1);
			}
			
			m_fixedObj.ForEach((v)=>{v.Update ();});
			
			
			
			m_buttons = Enumerable.Range (0, 6).Select (i => {
				float x = 35 + i / 3 * 330;
				float y = 110 + i % 3 * 100;
				SpriteAnimeObject zero = new SpriteAnimeObject();
				zero.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop2.bytes");
				zero.ChangeSeq ((short)(2 + i));
				ValteRioTouchButton temp = new ValteRioTouchButton ();
				temp.setSpriteAnime (zero,0,0,false, false);
				// Both touch states show the same sequence, so the button looks the same while
				// pressed.
				temp.onTouchIndex = temp.noTouchIndex = (short)zero.GetSeqIndex();
				temp.Width = 320;
				temp.Height = 90f;
				temp.Pos.Set(x,y,0);
				temp.m_touchSe = 4;
				return temp;}).ToList ();
			
			m_link.Text = "關於消保法";
			m_link.EnableTexture = false;
			m_link.EnableText = true;
			m_link.Width = ValteRio2DManager.getStringWidth(m_link.Text, 8);
			m_link.Height = 20;
			m_link.Pos.Set(  600, 390, 0);
			m_link.m_textScale.copy(0.8f, 0.8f);
			m_link.TextColor = Color.yellow;
			
			// drawWindow is handed to the moving window, which calls it while opening, showing and
			// closing.
			m_window.enter(drawWindow);
			
			m_gpObj.init ();
		}
		
		public override void _main(ValteRioInput input)
		{
			m_gpObj.update ();
			if(m_window.isAnimated())
			{
				m_window.update();
				// While the window slides, an empty input replaces the real one, so no button or
				// back key reacts.
				input = new ValteRioInput();
			}
			
			if(m_isShowTouch)
			{
				m_touch.Update();
				
				if(m_touch.isEnd())
				{
					m_isShowTouch = false;
					// m_selectedItem was set on the tap that started this animation, so it is a
					// valid index here.
					if(m_owner.m_waitProduct[m_owner.m_selectedItem])
					{
						openDialog("因為等待認證、無法購買。", string.Empty);
						return;
					}
					m_checkAgeObj = GGFCondition.PaymentCheck.createObject ();
					m_checkAgeObj.onExit = (ok)=>{
						if(ok)
						{
							m_owner.startBuy();
						}
						// The flag is cleared whether or not the check passed. A successful
						// startBuy sets it again later from its network chain.
						m_owner.m_requestStartPayment = false;
						m_checkAgeObj = null;
					};
					
					MenuScene.m_instance.addGGeneObject (m_checkAgeObj);
				}
			}
			else
			{
				m_fixedObj.ForEach((v)=>{v.Update ();});
				
				int touched = -1;
				m_buttons.ForEach ((btn, idx) => {
					if (btn.isTouchUp (input)) { touched = idx;}
				});
				
				// 關於消保法 lies over the last pack's button: a tap on it opens the page and buys nothing
				if (m_link.isTouchUp (input)) {
					m_owner.m_requestToGoAgreement = true;
					touched = -1;
				}
				if (touched >= 0) {
					m_owner.m_selectedItem = touched;
					m_isShowTouch = true;
					// Restarts the touch animation at the tapped button, offset by 3 and 5 pixels;
					// the purchase check runs only after it ends.
					m_touch.m_player.RestartSeq ();
					var buttonPos = m_buttons [touched].Pos;
					m_touch.m_pos.Set(buttonPos.x+3,buttonPos.y + 5,0);
					m_touch.Update();
				}
				if (m_caution != null) {
					// While a dialog is open it gets the input, and the back key is not checked.
					m_caution.main (input);return;
				}
				if(input.isBackKey())
				{
					close();
				}
			}
		}
		
		public override void draw ()
		{
			m_window.draw ();
			if (m_caution != null) m_caution.draw ();
		}
		
		void drawWindow()
		{			
			m_fixedObj.ForEach((v)=>{v.Draw();});
			m_gpObj.draw ();
			m_link.draw ();
			
			
			for (int i=0; i<6; i++) {
				// Picks the pack icon by price, so entry 1 loads "gp_270.png". The icon is drawn
				// 15 and 10 pixels inside its button and is 299.5 by 71.5 in size.
				string itemPath = GameResourcesRoot.TEXTURE_PATH + "tip/gp/gp_" + m_owner.m_list[i].m_price + ".png";
				
				float f =  (float)(50 + i / 3 * 330);
				float f2 = (float)(120 + i % 3 * 100);
				ValteRio2DManager.drawSprite(itemPath, f , f2, f + 299.5f, f2 + 71.5f, 0, 1, 1, 1, 1, 0f, 0, 1, 1, false);
			}
			
			if(m_isShowTouch)
			{
				m_touch.Draw();
			}
		}
		
		
		public override void _addSceneAnimeStartFunc()
		{
			base._addSceneAnimeStartFunc();
			
			// Closes the window when another scene starts its entry animation, so isEnd lets the
			// owner pop.
			close();
		}
		public override void returnFunc()
		{
			base.returnFunc ();
			
			close();
		}
		public override string getGuidanceText ()
		{
			return "GP是GGENERATION FRONTIER專用的通貨。需要GP來購買道具。";
		}
		public override int getDrawState ()
		{
			return 0;
		}
		
		public override bool isEnd ()
		{
			// Reports the end only after the closing animation is finished, which is what the
			// owner's isAllEnd check waits for.
			return m_window.isClosed ();
		}
		
		public void openDialog(string text, string btn = "")
		{
			// Only one dialog exists at a time: a new one replaces m_caution, and closing it
			// clears the field, so _main handles taps again.
			m_caution = CautionObject.createCheckBoxObject (text, btn,
							() => {m_caution = null;});
		}
		
		public void openYesNoDialog(string text, CautionObject.Callback onYes)
		{
			// Both choices clear the dialog first, and Yes then runs onYes.
			m_caution = CautionObject.createYesNoObject(text, () => {m_caution = null;onYes();}, () => {m_caution = null;});
		}
			
		
		public void onGUI()
		{
			// Forwards GUI events to the payment check only while it is open; onExit clears it.
			if(m_checkAgeObj != null)
			{
				m_checkAgeObj.onGUI ();
			}
		}
		
		void close()
		{
			m_window.exit();
		}
	}
	
	#endregion
}
