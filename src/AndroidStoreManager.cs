/*
 * Calls into an Android purchase plugin and the current Unity activity through AndroidJavaClass,
 * and runs the loop that sends pending purchases to the server. Instance methods wrap a plugin
 * object that init creates and getInsutance fetches. Static methods call the activity directly and
 * share state through static fields. initPurchase installs callback as the scene manager's native
 * handler, and callback clears m_wait when a result header arrives. GooglePlay_CheckObject.run
 * then takes each pending purchase, parses it with analysisPuchaseData, sends it when the amount
 * and user id are known, consumes it, resets the state and repeats until none remain.
 */
using UnityEngine;
using System;
using ValteRio;
using System.Collections.Generic;

using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

class AndroidStoreManager
{
	/// <summary>
	/// Plugin object cached by getInsutance. While it is null, every instance wrapper below returns
	/// a default instead of calling Java: false, an empty string, or true for isEnd.
	/// </summary>
	private AndroidJavaObject m_object;

	/// <summary>
	/// Static purchase state shared by callback, analysisPuchaseData and GooglePlay_CheckObject.
	/// m_wait is raised by initPurchase, purchase and consume, and it is lowered only by callback
	/// or reset.
	/// </summary>
	public static bool m_wait = false;		// 待っている判定を持続させる
	public static bool m_isPurchase = false;	// 購入する判定をもらう
	public static string m_purchaseData = string.Empty;
	public static string m_signature = string.Empty;

	/// <summary>
	/// m_money comes from the id match in analysisPuchaseData and m_userid from the numeric
	/// payload. Zero in either makes run consume the purchase without sending it to the server.
	/// </summary>
	public static int m_money = 0;
	public static int m_userid = 0;

	/// <summary>
	/// Only asks the plugin class to create its object, so m_object stays null until getInsutance
	/// succeeds; call init first, then getInsutance.
	/// </summary>
	public void init()
	{
		if( m_object == null )
		{
			AndroidJavaObject javaActivity = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ).GetStatic<AndroidJavaObject>( "currentActivity" );

			new AndroidJavaClass( "valterio.store.plugin.StoreManager" ).CallStatic( "systemCreate", new object[] { javaActivity } );
		}
	}

	//インスタンス検出
	public bool getInsutance()
	{
		// Once the object is cached, returns true at once; otherwise it fetches the object only
		// when the Java side reports isCreate, and returns false if not.
		if( m_object == null )
		{
			AndroidJavaClass obj = new AndroidJavaClass( "valterio.store.plugin.StoreManager" );
			if( obj.CallStatic<bool>( "isCreate" ) )
			{
				m_object = obj.CallStatic<AndroidJavaObject>( "getObject" );
			}else{
				return false;
			}
		}
		return true;
	}
	public bool isSupport()
	{
		if( m_object == null ) return false;
		return m_object.Get<bool>( "isSupport" );
	}

	public bool requestPurchase( string id, string dev )
	{
		if( m_object == null ) return false;
		return m_object.Call<bool>( "requestPurchase", id, dev );
	}

	public bool isSuccess()
	{
		if( m_object == null ) return false;
		return m_object.Call<bool>( "isSuccess" );
	}

	public string getReceipt()
	{
		if( m_object == null ) return string.Empty;
		return m_object.Call<string>( "getReceipt" );
	}

	public string getKey()
	{
		if( m_object == null ) return string.Empty;
		return m_object.Call<string>( "getKey" );
	}

	public void clear()
	{
		if( m_object == null ) return;
		m_object.Call<string>( "clearReceiptAndKey" );
	}

	public void exit()
	{
		if( m_object == null ) return;
		// Clearing m_object makes later calls fall back to their defaults and lets getInsutance
		// fetch the object again.
		m_object.Call( "exit" );
		m_object = null;
	}

	public bool isEnd()
	{
		if( m_object == null ) return true;
		return m_object.Call<bool>( "isEnd" );
	}

	// ----以下はプラグインでなく中で動かす処理
	public static bool is_init = false;
	// 購入できるか検査する準備
	public static void initPurchase()
	{
		// is_init keeps the callback registration and the Java purchase start from running twice;
		// systemExit clears it.
		if( !is_init )
		{
			m_wait = true;
			is_init = true;
			// callback stays installed as m_nativeCall until systemExit sets it back to null; the
			// activity is given the scene manager's game object name as its target.
			ValteRioSceneManager.getInstance().m_nativeCall = AndroidStoreManager.callback;

			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
			AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

			//コールバック先を設定する 関数名はマネージャー固定の模様
			obj_Activity.Call(
				"setPurchaseEndCallToUnityMethod",
				new object[] { ValteRioSceneManager.getInstance().gameObject.name, "nativeSendCatch" } );
			obj_Activity.Call( "initPurchaseSystem" );
		}
	}

	/// <summary>
	/// Clears everything except m_userid and is_init. run calls it after each consume so the next
	/// purchase starts from empty state.
	/// </summary>
	public static void reset()
	{
		m_wait = false;
		m_isPurchase = false;
		m_purchaseData = string.Empty;
		m_signature = string.Empty;
		m_money = 0;
	}

	public static void purchase( string productID, string dev )
	{
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		obj_Activity.Call( "onPurchase", productID, dev );
		// Callers then poll m_wait until callback reports success, cancel, error or WaitEnd.
		m_wait = true;
	}

	public static void consume( AndroidJavaObject obj )
	{
		// When the saved consume flag is off, nothing is sent and m_wait is left as it was.
		if( !LocalSaveData.m_androidPuchaseConsume ) return;

		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		obj_Activity.Call( "onConsume", obj );
		m_wait = true;
	}

	public static void systemExit()
	{
		ValteRioSceneManager.getInstance( ).m_nativeCall = null;

		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		obj_Activity.Call( "exitSystem" );
		is_init = false;
	}

	/// <summary>
	/// Returns the next pending purchase object, or null when the activity reports none, returns
	/// null or throws; a null result ends run's loop in mode 3.
	/// </summary>
	public static AndroidJavaObject getPurchaseData()
	{
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		try
		{
			if( obj_Activity.Call<bool>( "isPurchaseDataEmpty" ) )
			{
				return null;	// この手の受け取れる
			}

			AndroidJavaObject obj = obj_Activity.Call<AndroidJavaObject>( "getPurchaseData" );
			if( obj == null )
			{
				return null;
			}

			return obj;
		}
		catch( Exception )
		{
			return null;
		}
	}

	// 購入データを解析する
	public static void analysisPuchaseData( AndroidJavaObject o )
	{
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		m_purchaseData = obj_Activity.Call<string>( "getPurchaseJSON", o );
		m_signature = obj_Activity.Call<string>( "getPurchaseSignature", o );

		m_money = 0;
		// The string returned by getPurchasePrice is compared with six fixed strings to set
		// m_money. Any other value, or null, leaves m_money at 0.
		string productid = obj_Activity.Call<string>( "getPurchasePrice", o );
		if( productid != null )
		{
			char[] num = productid.ToCharArray();
			string numcode = string.Empty;
			for( int i = 0 ; i < num.Length ; i++ )
			{
				numcode += ( ( ushort )num[i] ).ToString();
			}
			if( productid == "sdggf.g.gp00110" ){ m_money = 30; }
			if( productid == "sdggf.g.gp01037" ){ m_money = 270; }
			if( productid == "sdggf.g.gp02066" ){ m_money = 520; }
			if( productid == "sdggf.g.gp03612" ){ m_money = 890; }
			if( productid == "sdggf.g.gp06199" ){ m_money = 1490; }
			if( productid == "sdggf.g.gp12799" ){ m_money = 2990; }
		}

		// The payload must parse as a decimal int. Null, empty, non-numeric or out-of-range text
		// gives 0, because int.Parse throws and the catch handles it; "12345" gives 12345 and
		// "12a" gives 0.
		productid = obj_Activity.Call<string>( "getPurchaseDeveloperPayload", o );
		try
		{
			if( productid != null )
			{
				if( productid.Length > 0 )
				{
					char[] num = productid.ToCharArray();
					string numcode = string.Empty;
					for( int i = 0 ; i < num.Length ; i++ )
					{
						numcode += ( ( ushort )num[i] ).ToString();
					}
					m_userid = int.Parse( productid );
				}
				else{ m_userid = 0; }
			}
			else{ m_userid = 0; }
		}
		catch( Exception )
		{
			m_userid = 0;
		}
	}
	/// <summary>
	/// Takes the JSON, signature and amount directly and asks the activity only for the payload
	/// read from the JSON; m_userid follows the same rules as the overload above.
	/// </summary>
	public static void analysisPuchaseData( string json, string sign, int money )
	{
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		m_purchaseData = json;
		m_signature = sign;
		m_money = money;

		string productid = obj_Activity.Call<string>( "getPurchaseDeveloperPayloadToString", json );

		try
		{
			if( productid != null )
			{
				if( productid.Length > 0 )
				{
					char[] num = productid.ToCharArray();
					string numcode = string.Empty;
					for( int i = 0 ; i < num.Length ; i++ )
					{
						numcode += ( ( ushort )num[i] ).ToString();
					}
					m_userid = int.Parse( productid );
				}
				else{ m_userid = 0; }
			}
			else{ m_userid = 0; }
		}
		catch( Exception )
		{
			m_userid = 0;
		}
	}

	/// <summary>
	/// Matches the exact header text. The data headers only store text, success, cancel and error
	/// end the wait and set m_isPurchase, WaitEnd ends the wait without touching m_isPurchase, and
	/// unknown headers are ignored.
	/// </summary>
	public static void callback( string head, string data )
	{
		if( head == "purchaseData:" ){ m_purchaseData = data; }
		else if( head == "signature:" ){ m_signature = data; }
		else if( head == "PurchaseSuccess:" )
		{
			m_wait = false;
			m_isPurchase = true;
		}
		else if( head == "PurchaseCancel:" )
		{
			m_wait = false;
			m_isPurchase = false;
		}
		else if( head == "PurchaseError:" )
		{
			m_wait = false;
			m_isPurchase = false;
		}
		else if( head == "WaitEnd:" ){ m_wait = false; }
	}

	/// <summary>
	/// State machine stepped by run: 0 starts, 1 waits for init, 2 fetches a purchase, 21 waits on
	/// the server, 22 and 23 consume and loop back to 2, 3 shuts down and 4 finishes.
	/// </summary>
	public class GooglePlay_CheckObject
	{
		private NowLoading m_loading = new NowLoading();
		/// <summary>
		/// Written by run and also by the network delegates from createMoneyThreadAndroid.
		/// </summary>
		public int m_mode;

		private bool loading;

		private AndroidJavaObject tempPurchase;

		/// <summary>
		/// ２以降は失敗時処理
		/// </summary>
		/// <returns>終了したら <c>true</c></returns>
		public bool run( MenuScene m_manager )
		{
			switch( m_mode )
			{
			case 0:
				AndroidStoreManager.initPurchase();
				m_loading.init();
				m_mode = 1;
				loading = true;
				break;
			case 1:// 購入できるかチェック
				m_loading.main();
				// Leaves the wait only after callback has cleared m_wait.
				if( !AndroidStoreManager.m_wait )
				{
					m_mode = 2;
				}
				break;
			case 2:// android 連続取得
				m_loading.main();

				tempPurchase = AndroidStoreManager.getPurchaseData();
				if( tempPurchase == null )
				{
					//失敗したぜ
					m_mode = 3;
					break;
				}
				//okならこっちになる
				AndroidStoreManager.analysisPuchaseData( tempPurchase );

				// A purchase with no matching amount or no user id is consumed without a server
				// request.
				if( AndroidStoreManager.m_purchaseData == null || AndroidStoreManager.m_signature == null
					|| 0 == AndroidStoreManager.m_money  || 0 == AndroidStoreManager.m_userid  )
				{
					m_mode = 22;//消費だけして終わる
					break;
				}


				// Mode 21 idles while the threads run; the success or error delegate in
				// createMoneyThreadAndroid moves m_mode on.
				m_manager.connectStart( new NetworkThreadObject[]
				{
					LocalSaveData.createGetTicketThread( m_manager, false, null, false, string.Empty ),
					createMoneyThreadAndroid( m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHOP ),
				});
				m_mode = 21;
				break;
			// Reached when no purchase is pending. Mode 4 falls to default on the next call, which
			// returns true, and draw skips the loading screen in mode 4.
			case 3:
				AndroidStoreManager.systemExit();
				//			系の処理で失敗したら戻る
				m_mode = 4;
				break;
			case 21:// プレイヤーデータからプレイヤー購入
				break;
			case 22:// 消費させて終わる
				m_loading.main();
				AndroidStoreManager.consume( tempPurchase );
				m_mode = 23;
				break;
			case 23:// 終わるまで待つ
				m_loading.main();
				// If consume sent nothing, m_wait is already false, so this resets at once and
				// goes back to mode 2.
				if( !AndroidStoreManager.m_wait )
				{
					// reset and dropping tempPurchase keep the next purchase from reusing this
					// one's data.
					AndroidStoreManager.reset();
					tempPurchase = null;
					m_mode = 2;
				}
				break;
			default:
				return true;
			}
			return false;
		}
		/// <summary>
		/// 描画処理 ロード画面時のみ
		/// </summary>
		public void draw()
		{
			if( loading )
			{
				if( m_mode != 4 )
				{
					m_loading.draw();
				}
			}
		}

		private NetworkThreadObject createMoneyThreadAndroid( MenuScene m_manager, bool dummy = true )
		{
			NetworkThreadObject obj = null;
			obj = new NetworkThreadObject(
				delegate()
				{
					// Built when the thread runs, so it reads the static purchase fields as they
					// are at send time.
					money_Q sgq = new money_Q();
					sgq.device = 2;
					sgq.receipt = AndroidStoreManager.m_purchaseData;
					sgq.key = AndroidStoreManager.m_signature;
					sgq.money = AndroidStoreManager.m_money;
					sgq.user_id = AndroidStoreManager.m_userid;
					sgq.ticket_id = LocalSaveData.getTicketID();

					PointWindow.setFoxSendParam( sgq.money );
					return sgq;
				},
				m_manager.createSuccessCall(
					delegate( GssProtocolBase r )
					{
						PointWindow.foxSendPriceFunc( PointWindow.getFoxSendParam() );

						// Any response, including none or a failed one, moves on to consuming; the
						// ticket id is deleted only when success is 1.
						m_mode = 22;
						if( r == null ) return;// notconnect
						money_R sgr = ( money_R )r;
						if( sgr.success != 1 ) return;// notsuccess
						LocalSaveData.deleteTicketID();

					} ),
				m_manager.createErrorCall(
					delegate()
					{
						// The delegate captures obj, which is null until the constructor returns,
						// hence the check. m_isSkip chooses consuming (22) over going back to mode
						// 2 to fetch again.
						LocalSaveData.deleteTicketID();
						// ストアリトライのへん
						if( obj != null )
						{
							if( obj.m_isSkip )
							{
								m_mode = 22;
							}else{
								m_mode = 2;
							}
						}else{
							m_mode = 2;
						}
					} ), dummy, 200, 0, false, string.Empty );
			obj.m_bytesize = 4096;
			obj.m_skipErrorNumber = new List<int>(0);
			obj.m_skipErrorNumber.Add( 3402 );
			obj.m_skipErrorNumber.Add( 3101 );
			return obj;
		}
	}
}
