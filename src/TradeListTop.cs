#define ENABLE_TRADE_LIST_UPDATE_FLICK
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// 交換首頁一覧
/// </summary>
class TradeListTop : MenuScene.MenuSubScene
{

	/// <summary>
	/// 一覧の1ページ表示数
	/// </summary>
	const int ListViweMax = 20;

	/// <summary>
	/// ページめくり：次ページへ
	/// </summary>
	const int SIDE_MODE_NEXT = 0;

	/// <summary>
	/// ページめくり：前ページへ
	/// </summary>
	const int SIDE_MODE_PREV = 1;

	/// <summary>
	/// ページめくり：位置調整
	/// </summary>
	const int SIDE_MODE_SET = 2;

	/// <summary>
	/// ページの横幅
	/// </summary>
	const int m_page_length_x = 680;

	/// <summary>
	/// ページめくり速度の除数
	/// </summary>
	const int VELOCITY_DIVPAGE = 3;

	/// <summary>
	/// ページめくりの最低速度
	/// </summary>
	const int VELOCITY_MIN = 5;

	/// <summary>
	/// フリック状態：なし
	/// </summary>
	const byte MOVE_MODE_NONE = 0;

	/// <summary>
	/// フリック状態：スライド中
	/// </summary>
	const byte MOVE_MODE_SLIDE = 1;

	/// <summary>
	/// ページめくりとみなすフリック距離
	/// </summary>
	const int SLIDE_TRI = 200;

	/// <summary>
	/// 進行中件数の表示上限
	/// </summary>
	const int MaxNum = 999;

	/// <summary>
	/// コールバック用メインデリゲート
	/// </summary>
	delegate void CallMain();

	/// <summary>
	/// シーンマネージャ
	/// </summary>
	MenuScene m_manager;

	/// <summary>
	/// フリック状態
	/// </summary>
	byte m_movemode;

	/// <summary>
	/// 前回のタッチ位置
	/// </summary>
	Vector2 m_keepInputPos;

	/// <summary>
	/// ページめくり中フラグ
	/// </summary>
	bool m_sideSlideFlag;

	/// <summary>
	/// ページめくりの種類
	/// </summary>
	int m_sideSlideMode;

	/// <summary>
	/// フリック開始位置X
	/// </summary>
	float m_sideStartPosX;

	/// <summary>
	/// 現在選択中の一覧番号
	/// </summary>
	int m_listSelectNoNow;

	/// <summary>
	/// 演出中の一覧番号
	/// </summary>
	int m_selecteffectNo;

	/// <summary>
	/// 処理の段階 (0:開始 2:一覧の操作 10/30:通信)
	/// </summary>
	int mode;

	/// <summary>
	/// 入力管理クラス
	/// </summary>
	protected ValteRioInput m_input;

	/// <summary>
	/// 交換情報のリスト
	/// </summary>
	List<TradeInfo> m_tradeInfoList = new List<TradeInfo>();

	/// <summary>
	/// 表示されている状況一覧用ベースオブジェクト
	/// </summary>
	List<TradeListBaseObject> m_list = new List<TradeListBaseObject>();

	/// <summary>
	/// 現在のページ番号
	/// </summary>
	int m_pageNumNow = 1;

	/// <summary>
	/// ページ番号マックス
	/// </summary>
	int m_pageNumMax = 1;

	/// <summary>
	/// 一覧フレーム
	/// </summary>
	ValteRioWindowFrame m_listFrame = new ValteRioWindowFrame();

	/// <summary>
	/// 0番目のボタンの演出オブジェクト
	/// </summary>
	SpriteAnimeObject m_page_00 = new SpriteAnimeObject();

	/// <summary>
	/// 1番目のボタンの演出オブジェクト
	/// </summary>
	SpriteAnimeObject m_page_01 = new SpriteAnimeObject();

	/// <summary>
	/// 案内ボタン演出オブジェクト
	/// </summary>
	SpriteAnimeObject m_page_anim;

	/// <summary>
	/// タブアニメ演出オブジェクト
	/// </summary>
	SpriteAnimeObject m_tabAnim_effect;

	/// <summary>
	/// タブ進行中演出オブジェクト
	/// </summary>
	ValteRioTouchButton m_tabAnim_progression = new ValteRioTouchButton();

	/// <summary>
	/// タブ結果演出オブジェクト
	/// </summary>
	ValteRioTouchButton m_tabAnim_result = new ValteRioTouchButton();

	/// <summary>
	/// トップボタンのオブジェクト
	/// </summary>
	ValteRioTouchButton m_topbutton = new ValteRioTouchButton();

	/// <summary>
	/// 中段ボタンのオブジェクト
	/// </summary>
	ValteRioTouchButton m_middlebutton = new ValteRioTouchButton();

	/// <summary>
	/// リターンボタンのオブジェクト
	/// </summary>
	ValteRioTouchButton m_returnbutton = new ValteRioTouchButton();

	/// <summary>
	/// 前ページボタン
	/// </summary>
	ValteRioTouchButton m_prevpagebutton = new ValteRioTouchButton();

	/// <summary>
	/// 次ページボタン
	/// </summary>
	ValteRioTouchButton m_nextpagebutton = new ValteRioTouchButton();

	/// <summary>
	/// ページ表示するかフラグ
	/// </summary>
	bool m_pageDrawFlag = false;

	/// <summary>
	/// 前ページがあるかどうか
	/// </summary>
	bool m_prevpageFlag = false;

	/// <summary>
	/// 次ページがあるかどうか
	/// </summary>
	bool m_nextpageFlag = false;

	/// <summary>
	/// ボタンの位置
	/// </summary>
	public Vector3[] ButtonPos = new Vector3[]{
		new Vector3 (630, 80, 0), 
		new Vector3 (630, 180, 0), 
		new Vector3 (630, 380, 0), 
	};

	/// <summary>
	/// ガイドオブジェクト
	/// </summary>
	GuideObject m_guideObj;

	/// <summary>
	/// コネクト管理フラグ
	/// </summary>
	bool m_connect = false;

	/// <summary>
	/// リセット管理フラグ
	/// </summary>
	bool m_reset = false;

	/// <summary>
	/// リセット許可管理フラグ
	/// </summary>
	bool m_no_reset = false;

	/// <summary>
	/// プレゼント数管理変数
	/// </summary>
	int m_present_num;

	/// <summary>
	/// 注意オブジェクト
	/// </summary>
	CautionObject m_caution = null;

	/// <summary>
	/// 終了時呼び出し管理変数
	/// </summary>
	public Callback m_callFlag = null;

	/// <summary>
	/// 終了時呼び出しデリゲート
	/// </summary>
	/// <param name="update">一覧更新フラグ</param>
	public delegate void Callback(bool update);

	/// <summary>
	/// 各処理が入ったメインデリゲート
	/// </summary>
	CallMain m_main = null;

	/// <summary>
	/// 各処理が入ったドローデリゲート
	/// </summary>
	CallMain m_draw = null;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="scene">呼出しもとのシーン(MenuSceneTrade)</param>
	public TradeListTop (MenuScene scene)
	{
		m_manager = scene;
	}
	
	/// <summary>
	/// サーバー通信設定
	/// </summary>
	/// <returns>このシーンで行われる通信</returns>
	public override NetworkThreadObject[] startConnect ()
	{
		TradeCommonData.init ();
		return(new NetworkThreadObject[] {
			NetworkThread.createTimeThread (m_manager, NetworkSetting.IS_DUMMY_CONNECT_TRADE),
			createLoadTradeNumThread (NetworkSetting.IS_DUMMY_CONNECT_TRADE),
			createBaseInfoeThread (NetworkSetting.IS_DUMMY_CONNECT_TRADE),
			createLoadTradeStateThread (NetworkSetting.IS_DUMMY_CONNECT_TRADE),
			createLoadSaveDataThread (NetworkSetting.IS_DUMMY_CONNECT_TRADE),
		});
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public override void init ()
	{
		initFunc ();
	}

	private void initFunc ()
	{
		//================================================================
		// 21-1
		m_manager.test = "交換清單！";

		//================================================================
		// エフェクト用アニメーション読み込み
		//-----------------
		// タイトルバック
		mode = 0;
		m_page_00 = new SpriteAnimeObject ();
		m_page_00.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
		m_page_00.ChangeSeq (32);
		m_page_00.m_pos = new Vector3 (0, 0, 0);

		m_page_01 = new SpriteAnimeObject ();
		m_page_01.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		m_page_01.ChangeSeq (24);
		m_page_01.m_pos = new Vector3 (0, 0, 0);

		//-----------------
		// 案内ボタン
		m_page_anim = new SpriteAnimeObject ();
		m_page_anim.LoadFromFileResouce ("FrameWork/Caution/use.bytes");
		m_page_anim.ChangeSeq (6);

		//================================================================
		// ボタンオブジェクト
		//-----------------
		// トップボタン
		SpriteAnimeObject topButtonSprite = new SpriteAnimeObject ();
		topButtonSprite.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		topButtonSprite.ChangeSeq (28);
		m_topbutton.setSpriteAnime (topButtonSprite, 0, 0);
		m_topbutton.Height = 80;
		m_topbutton.Width = 80;
		m_topbutton.noTouchIndex = 28;
		m_topbutton.onTouchIndex = 29;
		m_topbutton.Pos = ButtonPos [0];
		m_topbutton.m_touchSe = 4;

		//-----------------
		// 中段ボタン
		SpriteAnimeObject middleButtonSprite = new SpriteAnimeObject ();
		middleButtonSprite.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		middleButtonSprite.ChangeSeq (30);
		m_middlebutton.setSpriteAnime (middleButtonSprite, 0, 0);
		m_middlebutton.Text = string.Empty;
		m_middlebutton.Height = 80;
		m_middlebutton.Width = 80;
		m_middlebutton.noTouchIndex = 30;
		m_middlebutton.onTouchIndex = 31;
		m_middlebutton.Pos = ButtonPos [1];
		m_middlebutton.m_touchSe = 4;

		//-----------------
		// リターンボタン
		SpriteAnimeObject returnButtonSprite = new SpriteAnimeObject ();
		returnButtonSprite.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		returnButtonSprite.ChangeSeq (4);
		m_returnbutton.setSpriteAnime (returnButtonSprite, 0, 0);
		m_returnbutton.Height = 80;
		m_returnbutton.Width = 80;
		m_returnbutton.noTouchIndex = 4;
		m_returnbutton.onTouchIndex = 5;
		m_returnbutton.Pos = ButtonPos [2];
		m_returnbutton.m_touchSe = 3;

		//-----------------
		// 前ページボタン
		SpriteAnimeObject playerPrevButtonSprite = new SpriteAnimeObject ();
		playerPrevButtonSprite.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
		playerPrevButtonSprite.ChangeSeq (19);
		m_prevpagebutton.setSpriteAnime (playerPrevButtonSprite, 0.7f, 0.5f);
		m_prevpagebutton.Height = 120;
		m_prevpagebutton.Width = 50;
		m_prevpagebutton.noTouchIndex = 23;
		m_prevpagebutton.onTouchIndex = 23;
		m_prevpagebutton.Pos = new Vector3 (20, 300, 0);
		m_prevpagebutton.m_touchSe = 1;
		
		//-----------------
		// 次ページボタン
		SpriteAnimeObject playerNextButtonSprite = new SpriteAnimeObject ();
		playerNextButtonSprite.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
		playerNextButtonSprite.ChangeSeq (18);
		m_nextpagebutton.setSpriteAnime (playerNextButtonSprite, 0.35f, 0.5f);
		m_nextpagebutton.Height = 120;
		m_nextpagebutton.Width = 50;
		m_nextpagebutton.noTouchIndex = 22;
		m_nextpagebutton.onTouchIndex = 22;
		m_nextpagebutton.Pos = new Vector3 (600, 300, 0);
		m_nextpagebutton.m_touchSe = 1;

		//-----------------
		// 当画面のガイドの設定
		m_guideObj = GuideObject.createObject ("這是現在正進行中的交換一覽。按下詳細鍵能夠確認交換詳細內容。如果已超過期限便會移動到「交換結果」標籤。", 620);
		m_guideObj.m_pos.set (0, 5, 0);

		//================================================================
		// 一覧フレームの背景色と表示オブジェクトの設定
		m_listFrame.addObject (new ValteRioCallBackObject (listMain, listDraw));
		m_listFrame.m_pos = new ValteRio.Math.Vector3 (0, 50, 0);
		m_listFrame.WidthMax = 720;
		m_listFrame.HeightMax = 430;
		m_listFrame.Width = 720;
		m_listFrame.Height = 430;
		m_listFrame.drawScrollBerWidth = false;
		m_listFrame.drawScrollBerHeight = false;
		m_listFrame.m_frameColor = new Color (0.5f, 0.5f, 0.5f, 0f);
		pageReset (1);



		//================================================================
		// タブ演出ボタンオブジェクト
		//-----------------
		// 進行中
		SpriteAnimeObject tabAnimProSprite = new SpriteAnimeObject ();
		tabAnimProSprite.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
		tabAnimProSprite.ChangeSeq (33);
		m_tabAnim_progression.setSpriteAnime (tabAnimProSprite, 0, 0);
		m_tabAnim_progression.Height = 45;
		m_tabAnim_progression.Width = 158;
		m_tabAnim_progression.noTouchIndex = 33;
		m_tabAnim_progression.onTouchIndex = 33;
		m_tabAnim_progression.Pos.Set (0, 0, 0);
		m_tabAnim_progression.base_x = -0.04f;
		m_tabAnim_progression.m_touchSe = 4;

		//-----------------
		// ページ状態
		SpriteAnimeObject tabAnimPageSprite = new SpriteAnimeObject ();
		tabAnimPageSprite.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
		tabAnimPageSprite.ChangeSeq (36);
		m_tabAnim_result.setSpriteAnime (tabAnimPageSprite, 0, 0);
		m_tabAnim_result.Height = 45;
		m_tabAnim_result.Width = 158;
		m_tabAnim_result.noTouchIndex = 36;
		m_tabAnim_result.onTouchIndex = 36;
		m_tabAnim_result.Pos.Set (0, 0, 0);
		m_tabAnim_result.base_x = -1.07f;
		m_tabAnim_result.m_touchSe = 4;

		//================================================================
		// call main and draw
		m_main = delegate() {
			m_main = mainFunc;
		};
		m_draw = drawFunc;
	}

	/// <summary>
	/// 一覧削除してもう一度読み込む状態
	/// </summary>
	public override void restart ()
	{
		TradeCommonData.m_tab = 1;
		TradeCommonData.m_pageNum = (short)m_pageNumNow;
		m_pageDrawFlag = false;
		m_prevpageFlag = false;
		m_nextpageFlag = false;
		m_list.Clear ();
		if (!m_no_reset) {
			m_pageNumNow = 1;
			tradeStateAccess (1);
		} else {
			tradeStateAccess (1);
		}
		m_no_reset = false;
		m_tabAnim_progression.m_object.ChangeSeq (33);
		m_tabAnim_progression.noTouchIndex = m_tabAnim_progression.onTouchIndex = 33;
		m_tabAnim_result.m_object.ChangeSeq (36);
		m_tabAnim_result.noTouchIndex = m_tabAnim_result.onTouchIndex = 36;
	}
	
	/// <summary>
	/// テクスチャ削除
	/// </summary>
	public void deleteTextrue ()
	{
		for (int i = 0; i < ListViweMax; i++) {
			if (i >= m_list.Count) {
				break;
			}
			ValteRioTextureManager.deleteTexture (GameParameter.createUnitThumbnailPath (0, false));
		}
	}
	
	/// <summary>
	/// 一覧初期化
	/// </summary>
	/// <param name="reset">一覧状態管理変数</param>
	public void pageReset (byte reset = 0)
	{
		if (reset == 1) {
			m_listFrame.m_scroll.set (0, 0, 0);
		}
		m_list.Clear ();
		for (int i = 0; i < ListViweMax; i++) {
			if (i >= m_tradeInfoList.Count) {
				break;
			}
			TradeListBaseObject list_obj = new TradeListBaseObject ();
			if (m_tradeInfoList [i].m_friendInfo.user_id != GlobalDatas.m_userdata.m_userID) {
				list_obj = TradeListBaseObject.createObject (m_tradeInfoList [i].m_friendInfo, m_tradeInfoList [i].m_controlIndex, m_tradeInfoList [i].m_state, m_tradeInfoList [i].m_time);
			} else {
				list_obj = TradeListBaseObject.createObject (m_tradeInfoList [i].m_requestInfo, m_tradeInfoList [i].m_controlIndex, m_tradeInfoList [i].m_state, m_tradeInfoList [i].m_time);
			}
			list_obj.m_pos = new Vector2 (50, 45 + i * 120);
			m_list.Add (list_obj);
		}
		m_listFrame.HeightMax = 375 + m_list.Count * 120;
		m_pageNumMax = (TradeCommonData.m_dataNumMax + ListViweMax - 1) / ListViweMax;
		if (m_pageNumMax <= 0) {
			m_pageNumMax = 1;
		}
		
		m_pageDrawFlag = false;
		m_prevpageFlag = false;
		m_nextpageFlag = false;
		if (m_pageNumNow != 1) {
			m_prevpageFlag = true;
			m_pageDrawFlag = true;
		}
		if ((TradeCommonData.m_dataNumMax + ListViweMax - 1) / ListViweMax > m_pageNumNow) {
			m_nextpageFlag = true;
			m_pageDrawFlag = true;
		}
		m_listSelectNoNow = 0;
	}
	
	/// <summary>
	/// メイン呼出し
	/// </summary>
	/// <param name="input">入力管理クラス</param>
	public override void main (ValteRioInput input)
	{
		if (m_tabAnim_effect != null) {
			if (m_tabAnim_effect.isEnd ()) {
				m_tabAnim_effect = null;
				if (TradeCommonData.m_tab == 1) {
					m_pageNumNow = 1;
					m_pageNumMax = 1;
					m_pageDrawFlag = false;
					m_prevpageFlag = false;
					m_nextpageFlag = false;
					m_connect = true;
					m_manager.connectStart (new NetworkThreadObject[] {
						NetworkThread.createTimeThread (m_manager, NetworkSetting.IS_DUMMY_CONNECT_TRADE),
						createLoadTradeStateThread (NetworkSetting.IS_DUMMY_CONNECT_TRADE, 1),
						createLoadSaveDataThread (NetworkSetting.IS_DUMMY_CONNECT_TRADE),
					});
				} else {
					m_pageNumNow = 1;
					m_pageNumMax = 1;
					m_pageDrawFlag = false;
					m_prevpageFlag = false;
					m_nextpageFlag = false;
					m_connect = true;
					m_manager.connectStart (new NetworkThreadObject[] {
						NetworkThread.createTimeThread (m_manager, NetworkSetting.IS_DUMMY_CONNECT_TRADE),
						createLoadTradeStateThread (NetworkSetting.IS_DUMMY_CONNECT_TRADE, 1),
						createLoadSaveDataThread (NetworkSetting.IS_DUMMY_CONNECT_TRADE),
					});
				}
			}
			return;
		}
		if (m_connect) {
			return;
		}
		if (m_reset) {
			if (m_caution != null) {
				m_caution.main (input);
			} else {
				setCautionSingle2 ("沒有發現頁面\n1將回到首頁");
			}
			return;
		}
		m_input = input;
		if (m_main != null) {
			// ガイド処理
			if (m_guideObj != null) {
				m_guideObj.main ();
			}
			#if ENABLE_TRADE_LIST_UPDATE_FLICK
			// 一覧のフリック一覧更新
			if (touchSlideFonc ()) {
				return;
			}
			// 一覧のスライド
			if (m_sideSlideFlag) {
				sideSlideFunc ();
				return;
			}
			#endif
			m_main ();
		}
	}
	
	/// <summary>
	/// メイン処理
	/// </summary>
	void mainFunc ()
	{
		switch (mode) {
		case 0:
			mode = 1;
			break;
		case 1:
			// モード2に移行する
			mode = 2;
			break;
		case 2:
			// フレームメイン一覧処理
			m_listFrame.main (m_input);
			if (m_input.isBackKey ()) {
				mode = 3;
			} else if (m_input.isTouch (0)) {
				if (m_tabAnim_progression.isTouchUp (m_input)) {
					TradeCommonData.m_tab = 1;
					m_guideObj.setString ("這是現在正進行中的交換一覽。按下詳細鍵能夠確認交換詳細內容。如果已超過期限便會移動到「交換結果」標籤。");
					m_tabAnim_progression.m_object.ChangeSeq (33);
					m_tabAnim_progression.noTouchIndex = m_tabAnim_progression.onTouchIndex = 33;
					m_tabAnim_result.m_object.ChangeSeq (36);
					m_tabAnim_result.noTouchIndex = m_tabAnim_result.onTouchIndex = 36;
					m_tabAnim_effect = new SpriteAnimeObject ();
					m_tabAnim_effect.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
					m_tabAnim_effect.ChangeSeq (22);
					m_tabAnim_effect.m_pos.Set (0, 0, 0);
				} else if (m_tabAnim_result.isTouchUp (m_input)) {
					TradeCommonData.m_tab = 2;
					m_guideObj.setString ("這是結束後的交換一覽(無論交易是否成立)。從交易開始後保留7天。");
					m_tabAnim_result.m_object.ChangeSeq (35);
					m_tabAnim_result.noTouchIndex = m_tabAnim_result.onTouchIndex = 35;
					m_tabAnim_progression.m_object.ChangeSeq (34);
					m_tabAnim_progression.noTouchIndex = m_tabAnim_progression.onTouchIndex = 34;
					m_tabAnim_effect = new SpriteAnimeObject ();
					m_tabAnim_effect.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
					m_tabAnim_effect.ChangeSeq (22);
					m_tabAnim_effect.m_pos.Set (167, 0, 0);
				} else if (m_returnbutton.isTouchUp (m_input)) {
					mode = 3;
				} else if (m_topbutton.isTouchUp (m_input)) {
					// 申請一覧の表示
					if (TradeCommonData.m_tradeSendNum >= TradeCommonData.m_tradeSendNumMax) {
						setCautionSingle ("超過１日交換申請數量上限。\n請在明天早上以後再次進行。");
						return;
					}
					TradeList sub = new TradeList (m_manager);
					m_manager.addSubScene (sub);
				} else if (m_middlebutton.isTouchUp (m_input)) {
					// プレゼントボックスの表示
					PresentsList sub = new PresentsList (m_manager);
					m_manager.addSubScene (sub);
				} else if (m_prevpageFlag && m_prevpagebutton.isTouchUp (m_input)) {
					// 前ページへ
					prevPage ();
				} else if (m_nextpageFlag && m_nextpagebutton.isTouchUp (m_input)) {
					// 次ページへ
					nextPage ();
				}
			}
			break;
		case 3:
			// 自シーンの戻り処理
			mode = 4;
			break;
		case 4:
			mode = 2;
			// 自シーンの破棄
			m_manager.popScene (1);
			break;
		
		case 10:
			if (m_list [m_selecteffectNo].isTouchUpEnd ()) {
				if (m_list [m_selecteffectNo].m_tradeData.m_state == 3
				    || m_list [m_selecteffectNo].m_tradeData.m_state == 4
				    || m_list [m_selecteffectNo].m_tradeData.m_state == 5
				    || m_list [m_selecteffectNo].m_tradeData.m_state == 6) {
					mode = 2;
					return;
				}
				TradeConfirmation child = new TradeConfirmation (m_manager, m_list [m_selecteffectNo].m_tradeData.m_state, m_list [m_selecteffectNo].m_tradeData.m_controlIndex, "0", m_list [m_selecteffectNo].m_tradeData.m_friendInfo, true);
				child.setCallBack (delegate(bool update) {
					if(update) {
						m_no_reset = true;
					} else {
						m_no_reset = true;
					}
				});
				m_manager.addSubScene (child);
				mode = 2;
			}
			break;
		case 30:
			if (m_caution != null) {
				m_caution.main (m_input);
			}
			break;
		}
	}

	/// <summary>
	/// ドロー
	/// </summary>
	public override void draw ()
	{
		if (m_draw != null) {
			m_draw ();
		}
	}
	
	/// <summary>
	/// ドローフュンク
	/// </summary>
	void drawFunc ()
	{
		// 背景
		ValteRio2DManager.drawSprite (GameResourcesRoot.TEXTURE_PATH + "bg/bg_trade.png", 0, 0, 720, 480, 10, ValteRio.Math.Matrix44.createTranslate (0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1, false, false);
		// 演出用ボタン
		m_page_00.Draw ();
		m_page_01.Draw ();

		// お見取り数と申請数の描画
		ValteRio2DManager.drawText (411, 13, 0, TextAnchor.UpperLeft, new ValteRioFontSystem.ValteRioStringData[]{
			ValteRioFontSystem.ValteRioStringData.createObject ("申請數 ", 1, Color.black),
			ValteRioFontSystem.ValteRioStringData.createObject (TradeCommonData.m_tradeSendNum + "／" + TradeCommonData.m_tradeSendNumMax, 1, Color.black)
		});
		ValteRio2DManager.drawText (410, 12, 0, TextAnchor.UpperLeft, new ValteRioFontSystem.ValteRioStringData[]{
			ValteRioFontSystem.ValteRioStringData.createObject ("申請數 ", 1, Color.white),
			ValteRioFontSystem.ValteRioStringData.createObject (TradeCommonData.m_tradeSendNum + "／" + TradeCommonData.m_tradeSendNumMax, 1, TradeCommonData.m_tradeSendNum >= TradeCommonData.m_tradeSendNumMax ? Color.red : Color.white)
		});

		// お見取り数と成立数の描画
		ValteRio2DManager.drawText (581, 13, 0, TextAnchor.UpperLeft, new ValteRioFontSystem.ValteRioStringData[]{
			ValteRioFontSystem.ValteRioStringData.createObject ("成立數 ", 1, Color.black),
			ValteRioFontSystem.ValteRioStringData.createObject (TradeCommonData.m_tradeNum + "／" + TradeCommonData.m_tradeNumMax, 1, Color.black)
		});
		ValteRio2DManager.drawText (580, 12, 0, TextAnchor.UpperLeft, new ValteRioFontSystem.ValteRioStringData[]{
			ValteRioFontSystem.ValteRioStringData.createObject ("成立數 ", 1, Color.white),
			ValteRioFontSystem.ValteRioStringData.createObject (TradeCommonData.m_tradeNum + "／" + TradeCommonData.m_tradeNumMax, 1, TradeCommonData.m_tradeNum >= TradeCommonData.m_tradeNumMax ? Color.red : Color.white)
		});

		// ページボタンの描画
		if (m_pageDrawFlag) {
			m_prevpagebutton.m_object.color = m_prevpageFlag ? new SpriteAnimetion.Color (128, 128, 128, 255) : new SpriteAnimetion.Color (32, 32, 32, 255);
			m_nextpagebutton.m_object.color = m_nextpageFlag ? new SpriteAnimetion.Color (128, 128, 128, 255) : new SpriteAnimetion.Color (32, 32, 32, 255);
			m_prevpagebutton.draw ();
			m_nextpagebutton.draw ();
		}

		// 一覧の描画
		m_listFrame.draw ();

		// タブ制御ボタンの描画
		if (m_tabAnim_progression != null) {
			m_tabAnim_progression.draw ();
		}
		if (m_tabAnim_result != null) {
			m_tabAnim_result.draw ();
		}

		// 文字まわりのみのデプス設定
		ValteRio2DManager.setDepthEnable (false);
		// サッキング中の申請数の描画
		ValteRio2DManager.drawText (TradeCommonData.m_tradeRunNum.ToString (), 139, 17, 0, new Color (0, 0, 0), 9, 9, TextAnchor.UpperCenter);
		ValteRio2DManager.drawText (TradeCommonData.m_tradeRunNum.ToString (), 138, 16, 0, new Color (1, 1, 1), 9, 9, TextAnchor.UpperCenter);
		ValteRio2DManager.sendBuffer ();
		// 文字まわりのみのデプス設定
		ValteRio2DManager.setDepthEnable (true);

		// タブ切り替え時のエフェクトアニメーションの描画
		if (m_tabAnim_effect != null) {
			m_tabAnim_effect.Update ();
			m_tabAnim_effect.Draw ();
		}

		// トップボタン
		m_topbutton.draw ();
		if (m_present_num > 0) {
			// プレゼントボックスに何かあれば表示される
			m_middlebutton.m_active = true;
			m_middlebutton.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
			m_middlebutton.draw ();
		} else {
			m_middlebutton.m_active = false;
			m_middlebutton.m_object.color = new SpriteAnimetion.Color (64, 64, 64, 255);
			m_middlebutton.draw ();
		}
		// リターンボタン
		m_returnbutton.draw ();
		// 注意メッセージの描画
		if (m_caution != null) {
			m_caution.draw ();
		}
	}
	
	/// <summary>
	/// 終了時呼び出し
	/// </summary>
	public override void exit ()
	{
	}

	/// <summary>
	/// 前メニューシーンでの右下の描画をしない
	/// </summary>
	/// <returns>成功/失敗</returns>
	public override bool isDrawEN ()
	{
		return false;
	}
	
	/// <summary>
	/// 前メニューシーンでのガイドを今のシーンで引き受けるがしない
	/// </summary>
	/// <returns>成功/失敗</returns>
	public override bool isDrawGuide ()
	{
		return false;
	}
	
	/// <summary>
	/// 一覧のメインの演出と処理
	/// </summary>
	/// <param name="input">入力管理クラス</param>
	public int listMain (ValteRioInput input)
	{
		if (m_list.Count <= 0) {
			return 0;
		}

		if (!input.isTouch (0)) {
			// タッチしていないときはややいい感じに移動
			int num = m_listSelectNoNow % ListViweMax;
			float heightMaxIs = ValteRio.Math.Common.CLAMP (m_listFrame.HeightMax - m_listFrame.Height, 0, m_list [num].m_pos.y - 50);
			float heightInIs = ValteRio.Math.Common.CLAMP (10, -10, heightMaxIs - m_listFrame.m_scroll.y);
			m_listFrame.m_scroll.set (0, m_listFrame.m_scroll.y + heightInIs, 0);
		} else {
			// 座標から選択肢を決める
			int number = m_listSelectNoNow;
			for (int i = 0; i < m_list.Count; i++) {
				if (m_list [i].isTouch (input.m_touchOffset.x + 300, input.m_touchOffset.y + 120)) {
					number = i;
					continue;
				}
			}
			m_listSelectNoNow = number;
		}
		for (int i = 0; i < m_tradeInfoList.Count; i++) {
			if (i >= m_list.Count ()) {
				break;
			}
			byte touch = m_list [i].isTouchUp (input);
			if (touch == 1) {
				m_listSelectNoNow = i;
				break;
			} else if (touch == 2) {
				mode = 10;
				m_selecteffectNo = i;
				break;
			}
		}
		return 0;
	}

	/// <summary>
	/// 一覧の描画
	/// </summary>
	/// <param name="scroll">スクロール量</param>
	public void listDraw (ValteRio.Math.Vector3 scroll)
	{
		// ガイドの描画
		if (m_guideObj != null) {
			m_guideObj.draw (scroll.x);
		}
		for (int i = 0; i < m_list.Count; i++) {
			if (m_listFrame.drawScope (m_list [i].m_pos.y, m_list [i].m_pos.y + 95)) {
				m_list [i].upDate ();
				m_list [i].draw ();
				m_list [i].setActivityColor (false);
			}
		}
		if (m_list.Count > 0) {
			m_list [m_listSelectNoNow % ListViweMax].setActivityColor (true);
		}
		m_page_anim.m_pos.Set (155, m_listFrame.HeightMax - 120, 0);
		m_page_anim.Update ();
		m_page_anim.Draw ();
		ValteRio2DManager.drawText (m_pageNumNow + "／" + m_pageNumMax + " 頁", 311, m_listFrame.HeightMax - 120 + 16, 0, new Color (1, 1, 1), 10, 10, TextAnchor.MiddleCenter);
	}

	/// <summary>
	/// ページめくるボタンを押したとき
	/// </summary>
	/// <returns>成功/失敗</returns>
	public bool nextPage ()
	{
		++m_pageNumNow;
		if (m_pageNumNow > m_pageNumMax) {	// 次ページがすでになくて表示されなかった場合
			m_pageNumNow = m_pageNumMax;
			return false;
		}
		
		m_sideSlideFlag = true;
		m_sideSlideMode = SIDE_MODE_NEXT;
		return true;
	}
	
	/// <summary>
	/// 前ページへ戻るボタンを押したとき
	/// </summary>
	/// <returns>成功/失敗</returns>
	public bool prevPage ()
	{
		--m_pageNumNow;
		if (m_pageNumNow < 1) {	// 前ページがすでになくて表示されなかった場合
			m_pageNumNow = 1;
			return false;
		}
		
		m_sideSlideFlag = true;
		m_sideSlideMode = SIDE_MODE_PREV;
		return true;
	}
	
	/// <summary>
	/// ページめくり演出処理
	/// </summary>
	void sideSlideFunc ()
	{
		//----------------
		// 次ページへ
		if (m_sideSlideMode == SIDE_MODE_NEXT) {
			float posX = m_page_length_x - m_listFrame.m_scroll.x;
			if (posX >= 0) {
				int setPos = (int)(posX / VELOCITY_DIVPAGE);
				if (setPos < VELOCITY_MIN) {
					setPos = VELOCITY_MIN;
				}
				m_listFrame.m_scroll.x += setPos;
				m_listFrame.m_scroll.set (m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0);
			} else {
				m_listFrame.m_scroll.set (-(float)m_page_length_x, 0, 0);
				deleteTextrue ();
				tradeStateAccess (0);
				m_sideSlideMode = SIDE_MODE_SET;
				return;
			}
		}

		//----------------
		// 前ページへ
		if (m_sideSlideMode == SIDE_MODE_PREV) {
			float posX = m_page_length_x + m_listFrame.m_scroll.x;
			if (posX >= 0) {
				int setPos = (int)(posX / VELOCITY_DIVPAGE);
				if (setPos < VELOCITY_MIN) {
					setPos = VELOCITY_MIN;
				}
				m_listFrame.m_scroll.x -= setPos;
				m_listFrame.m_scroll.set (m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0);
			} else {
				m_listFrame.m_scroll.set ((float)m_page_length_x, 0, 0);
				deleteTextrue ();
				tradeStateAccess (0);
				m_sideSlideMode = SIDE_MODE_SET;
				return;
			}
		}

		//----------------
		// ページ位置調整
		if (m_sideSlideMode == SIDE_MODE_SET) {
			float posX = m_listFrame.m_scroll.x;
			if (posX < 0) {
				int setPos = (int)(-posX / VELOCITY_DIVPAGE);
				if (setPos < VELOCITY_MIN) {
					setPos = VELOCITY_MIN;
				}
				m_listFrame.m_scroll.x += setPos;
				if (m_listFrame.m_scroll.x < 0) {
					m_listFrame.m_scroll.set (m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0);
				} else {
					m_listFrame.m_scroll.set (0, m_listFrame.m_scroll.y, 0);
					m_sideSlideFlag = false;
					m_sideStartPosX = 0;
					m_keepInputPos = new Vector2 (0, 0);
					m_movemode = MOVE_MODE_NONE;
				}
			} else if (posX >= 0) {
				int setPos = (int)(posX / VELOCITY_DIVPAGE);
				if (setPos < VELOCITY_MIN) {
					setPos = VELOCITY_MIN;
				}
				m_listFrame.m_scroll.x -= setPos;
				if (m_listFrame.m_scroll.x > 0) {
					m_listFrame.m_scroll.set (m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0);
				} else {
					m_listFrame.m_scroll.set (0, m_listFrame.m_scroll.y, 0);
					m_sideSlideFlag = false;
					m_sideStartPosX = 0;
					m_keepInputPos = new Vector2 (0, 0);
					m_movemode = MOVE_MODE_NONE;
				}
			}
		}
	}
	
	/// <summary>
	/// フリック処理
	/// </summary>
	/// <returns>成功/失敗</returns>
	public bool touchSlideFonc ()
	{
		if (m_movemode != MOVE_MODE_SLIDE) {
			return false;
		}
		// 指から動いたとき
		if (m_input.getState (0) == ValteRioInput.InputTouchState.INPUT_STATE_MOVE) {
			float sabunX = m_keepInputPos.x - m_input.m_touchPos.x;
			float setPosX = m_listFrame.m_scroll.x + sabunX;
			float setPoxY = m_listFrame.m_scroll.y;
			m_listFrame.m_scroll.set (setPosX, setPoxY, 0);
			m_keepInputPos = m_input.m_touchPos;
			return true;
		} else if (m_input.getState (0) == ValteRioInput.InputTouchState.INPUT_STATE_UP) {
			// 指を離したとき
			m_sideStartPosX -= m_keepInputPos.x;
			if (m_sideStartPosX >= SLIDE_TRI) {
				if (!nextPage ()) {
					m_sideSlideMode = SIDE_MODE_SET;
					m_sideSlideFlag = true;
				}
			} else if (m_sideStartPosX <= -SLIDE_TRI) {
				if (!prevPage ()) {
					m_sideSlideMode = SIDE_MODE_SET;
					m_sideSlideFlag = true;
				}
			} else {
				m_sideSlideMode = SIDE_MODE_SET;
				m_sideSlideFlag = true;
			}
		}
		return false;
	}

	/// <summary>
	/// 注意メッセージを表示する
	/// </summary>
	/// <param name="message">注意文字列</param>
	public void setCautionSingle (string message)
	{
		mode = 30;
		m_caution = CautionObject.createCheckBoxObject (message, "ＯＫ", delegate() {
			m_caution = null;
			mode = 2;
		}, string.Empty);
	}
	
	/// <summary>
	/// 注意メッセージを新たに表示する
	/// </summary>
	/// <param name="message">注意文字列</param>
	public void setCautionSingle2 (string message)
	{
		m_caution = CautionObject.createCheckBoxObject (message, "ＯＫ", delegate() {
			m_caution = null;
			m_reset = false;
			tradeStateAccess (1);
		}, string.Empty);
	}

	/// <summary>
	/// 終了時呼び出しデリゲートのセット
	/// </summary>
	/// <param name="call">セットするデリゲート</param>
	public void setCallBack (Callback call)
	{
		m_callFlag = call;
	}
	
	/// <summary>
	/// 終了時リターンに連絡
	/// </summary>
	public void ListUpDateCall ()
	{
		if (m_callFlag != null) {
			m_callFlag (true);
		}
	}
	
	/// <summary>
	/// 交換情報のアクセス処理一括
	/// </summary>
	/// <param name="update">通信を入切するフラグ</param>
	void tradeStateAccess (byte update = 0)
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_TRADE)
		{
			m_tradeInfoList.Clear ();
			if (m_tradeInfoList.Count == 0) {
				for (int i = 0; i < 2; i++) {
					TradeInfo temp = new TradeInfo ();
					temp.m_friendInfo.user_id = 1 + i;
					temp.m_friendInfo.friend_num = 5 + i;
					temp.m_friendInfo.level = 5 + i;
					temp.m_friendInfo.name = "好友交換状況" + i + 1;
					temp.m_friendInfo.class_level = 1;
					temp.m_friendInfo.leader_id = 30000101;
					temp.m_friendInfo.trade_num = (byte)GameParameter.getRandum (10);
					temp.m_controlIndex = i + 1;
					temp.m_state = (byte)(GameParameter.getRandum (6) + 1);	
					temp.m_time = "12312359";
					temp.m_requestInfo.user_id = GameParameter.getRandum (2) == 0 ? (int)GlobalDatas.m_userdata.m_userID : temp.m_friendInfo.user_id;
					temp.m_requestInfo.friend_num = 0;
					temp.m_requestInfo.level = GlobalDatas.m_userdata.m_colonyLevel;
					temp.m_requestInfo.name = GlobalDatas.m_userdata.m_userName;
					temp.m_requestInfo.class_level = 1;
					temp.m_requestInfo.leader_id = 30000101;
					temp.m_requestInfo.trade_num = (byte)GameParameter.getRandum (10);
					if (temp.m_state == 1 && temp.m_friendInfo.user_id == temp.m_requestInfo.user_id) {
						temp.m_state = 7;
					}
					if (temp.m_state == 2 && temp.m_requestInfo.user_id == GlobalDatas.m_userdata.m_userID) {
						temp.m_state = 8;
					}

					m_tradeInfoList.Add (temp);
				}
			}
			TradeCommonData.m_tradeNum = 0;
			TradeCommonData.m_tradeNumMax = 3;
			pageReset ();
		} else {
			m_connect = true;
			m_manager.connectStart (new NetworkThreadObject[] {
				NetworkThread.createTimeThread (m_manager, NetworkSetting.IS_DUMMY_CONNECT_TRADE),
				createLoadTradeNumThread (NetworkSetting.IS_DUMMY_CONNECT_TRADE),
				createBaseInfoeThread (NetworkSetting.IS_DUMMY_CONNECT_TRADE),
				createLoadTradeStateThread (NetworkSetting.IS_DUMMY_CONNECT_TRADE, update),
				createLoadSaveDataThread (NetworkSetting.IS_DUMMY_CONNECT_TRADE),
			});
		}
	}

	/// <summary>
	/// 交換メイン情報のサーバー通信のスレッドを作成
	/// </summary>
	/// <param name="dummy">通信有無フラグ</param>
	private NetworkThreadObject createLoadTradeNumThread (bool dummy = true)
	{
		return new NetworkThreadObject (delegate {
			return new PrilaLio.GameConnectProt.get_trade_count_Q () {
				user_id = (int)GlobalDatas.m_userdata.m_userID};
		}, m_manager.createSuccessCall (delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			if (r == null) {
				return;
			}
			PrilaLio.GameConnectProt.get_trade_count_R rr = (PrilaLio.GameConnectProt.get_trade_count_R)r;
			if (rr.success == 0) {
				return;
			}
			TradeCommonData.m_tradeNum = rr.now >= rr.max ? rr.max : rr.now;
			TradeCommonData.m_tradeNumMax = rr.max;
			TradeCommonData.m_tradeSendNum = rr.send_now >= rr.send_max ? rr.send_max : rr.send_now;
			TradeCommonData.m_tradeSendNumMax = rr.send_max;
		}), m_manager.createErrorCall (delegate() {
			LocalSaveData.deleteTicketID ();
			m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}
	
	/// <summary>
	/// 交換状態情報のサーバー通信のスレッドを作成
	/// </summary>
	/// <param name="dummy">通信有無フラグ</param>
	/// <param name="reset">リストリセットフラグ</param>
	private NetworkThreadObject createLoadTradeStateThread (bool dummy = true, byte reset = 0)
	{
		return new NetworkThreadObject (delegate {
			return new PrilaLio.GameConnectProt.get_trade_state_list_Q () {
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				type = TradeCommonData.m_tab,
				page_number = (short)m_pageNumNow,
				one_num = ListViweMax
			};
		}, m_manager.createSuccessCall (delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			if (r == null) {
				return;
			}
			PrilaLio.GameConnectProt.get_trade_state_list_R rr = (PrilaLio.GameConnectProt.get_trade_state_list_R)r;
			if (rr.success == 0) {
				return;
			}
			TradeCommonData.m_dataNumMax = rr.all_num;
			if (TradeCommonData.m_tab == 1) {
				TradeCommonData.m_tradeRunNum = rr.all_num;
				if (TradeCommonData.m_tradeRunNum >= MaxNum) {
					TradeCommonData.m_tradeRunNum = MaxNum;
				}
			}
			if (m_pageNumNow != 1 && rr.num == 0) {
				m_tradeInfoList.Clear ();
				m_pageNumNow = 1;
				m_reset = true;
				return;
			}
			m_tradeInfoList.Clear ();
			for (int i = 0; i < rr.num; i++) {
				TradeInfo temp = new TradeInfo ();
				temp.m_friendInfo = FriendInfo.createObject (rr.friend_array [i]);
				temp.m_requestInfo = FriendInfo.createObject (rr.request_array [i]);
				temp.m_controlIndex = rr.admin_id_array [i];
				temp.m_state = rr.state_array [i];	
				temp.m_time = rr.time_array [i];
				if (temp.m_state == 1 && temp.m_friendInfo.user_id == GlobalDatas.m_userdata.m_userID) {
					temp.m_state = 7;
				}
				if (temp.m_state == 2 && temp.m_requestInfo.user_id == GlobalDatas.m_userdata.m_userID) {
					temp.m_state = 8;
				}
				m_tradeInfoList.Add (temp);
			}
			if (TradeCommonData.m_tab == 1) {
				m_tradeInfoList.Sort (delegate(TradeInfo info1, TradeInfo info2) {
					if (info1.m_state < info2.m_state) {
						return 1;
					} else if (info1.m_state > info2.m_state) {
						return -1;
					}
					return 0;
				});
			}
			pageReset (reset);
		}), m_manager.createErrorCall (delegate() {
			LocalSaveData.deleteTicketID ();
			m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}
	
	/// <summary>
	/// 記念品情報のサーバー通信のスレッドを作成
	/// </summary>
	/// <param name="dummy">通信有無フラグ</param>
	private NetworkThreadObject createBaseInfoeThread (bool dummy = true)
	{
		return new NetworkThreadObject (delegate {
			return new PrilaLio.GameConnectProt.get_bases_info_Q () {
				user_id = LocalSaveData.getUserID ()
			};
		}, m_manager.createSuccessCall (delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			if (r == null) {
				return;
			}
			PrilaLio.GameConnectProt.get_bases_info_R rr = (PrilaLio.GameConnectProt.get_bases_info_R)r;
			if (rr.success == 0) {
				return;
			}
			m_present_num = rr.present_flag;
		}), m_manager.createErrorCall (delegate() {
			m_connect = false;
			LocalSaveData.deleteTicketID ();
		}), dummy, 200, 0, false, string.Empty);
	}
	
	/// <summary>
	/// セーブデータ情報のサーバー通信のスレッドを作成
	/// </summary>
	/// <param name="dummy">通信有無フラグ</param>
	private NetworkThreadObject createLoadSaveDataThread (bool dummy = true)
	{
		return new NetworkThreadObject (delegate {
			return new PrilaLio.GameConnectProt.load_save_data_Q () {
				user_id = LocalSaveData.getUserID ()
			};
		}, m_manager.createSuccessCall (delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			try {
				if (r == null) {
					return;
				}
				PrilaLio.GameConnectProt.load_save_data_R rr = (PrilaLio.GameConnectProt.load_save_data_R)r;
				GlobalDatas.m_userdata.createDataToServer (rr.save_data [0]);
			} catch (Exception e) {
				e.ToString ();
			}
			LocalSaveData.deleteTicketID ();
			m_connect = false;
		}), m_manager.createErrorCall (delegate() {
			m_connect = false;
			LocalSaveData.deleteTicketID ();
		}), dummy, 200, 0, false, string.Empty);
	}
}
