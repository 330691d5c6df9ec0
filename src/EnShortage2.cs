/*
 * Shows a guidance panel for when quest EN is too low, lets the player pick one of two EN recovery
 * items, and either opens the shop or uses the chosen item. _init counts the held items, works out
 * the starting selection, binds three slide and fade tweens, and sets the projected full-recovery
 * time. _main handles thumbnail touches and the confirm button. The confirm effect has to finish
 * before anything happens; after that the code either pushes the shop sub-scene or starts a
 * network chain. m_connect carries the flow: 1 while waiting, 2 once the chain succeeds so the use
 * is applied locally, and 10 so endFunc fires the owner's callback.
 */
using System.Collections.Generic;
using UnityEngine;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// ガイダンスオブジェクト
/// </summary>
class EnShortage2 : GGeneObjectInterface
{
	//連続アニメーション
	public ValteRio_TransAnimeObject qd_leftAnime;
	/// <summary>
	/// With qd_leftAnime, these tween the pos of one target over frames 0 to 30. _init binds them
	/// to energy_0, operatorobj and window_alpha, and _inOutAnimetion advances all three together.
	/// </summary>
	public ValteRio_TransAnimeObject qd_startAnime;
	public ValteRio_TransAnimeObject qd_infoAnime;

	//オブジェクトライブラリ
	public delegate void Callback(bool use);

	//親
	public ValteRio_Object Energy = new ValteRio_Object(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1, 1, 1), 0);//親


	//アニメーションオブジェクト
	public ValteRio_AnimeObject window = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(50.0f, 50.0f, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "menu/data/anim/energy.bytes", new Color(1f, 1f, 1f, 1f), 6, 1, true);//背景
	/// <summary>
	/// Parent of most panel parts. Its pos.x is tweened from 720 to 240, and _draw offsets both
	/// thumbnails by energy_0.pos.x - 240 so they slide with it.
	/// </summary>
	public ValteRio_AnimeObject energy_0 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(240, 150, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "menu/data/anim/energy.bytes", new Color(1f, 1f, 1f, 1f), 0, 1, true);//ボタンベース
	public ValteRio_AnimeObject energy_sitazi_1 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(180, 45, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "menu/data/anim/energy.bytes", new Color(1f, 1f, 1f, 1f), 1, 1, true);//下地
	public ValteRio_AnimeObject energy_sitazi_0 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(50, 45, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "menu/data/anim/energy.bytes", new Color(1f, 1f, 1f, 1f), 1, 1, true);//下地
	public ValteRio_TextObject window_text = new ValteRio_TextObject(new ValteRio.Math.Vector3(285, 40, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "あ", new Color(1f, 1f, 1f, 1f), new Vector2(10, 10), TextAnchor.MiddleCenter);//確認文

	public ValteRio_AnimeObject energy_en_num_0 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(72, 85, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "menu/data/anim/energy.bytes", new Color(1f, 1f, 1f, 1f), 7, 1, true);//アイテムアイコン
	public ValteRio_AnimeObject energy_en_num_1 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(204, 85, -10), new ValteRio.Math.Vector3(1, 1, 1), 0, "menu/data/anim/energy.bytes", new Color(1f, 1f, 1f, 1f), 7, 1, true);//アイテムアイコン
	/// <summary>
	/// The text index is one higher than the slot index: energy_en_text_1 shows the first item's
	/// count and pairs with the _0 objects, and energy_en_text_2 pairs with the _1 objects.
	/// </summary>
	public ValteRio_TextObject energy_en_text_1 = new ValteRio_TextObject(new ValteRio.Math.Vector3(94, 97, -10), new ValteRio.Math.Vector3(1, 1, 1), 0, "×999", new Color(1f, 1f, 1f, 1f), new Vector2(8, 8), TextAnchor.MiddleCenter);
	public ValteRio_TextObject energy_en_text_2 = new ValteRio_TextObject(new ValteRio.Math.Vector3(226, 97, -10), new ValteRio.Math.Vector3(1, 1, 1), 0, "×999", new Color(1f, 1f, 1f, 1f), new Vector2(8, 8), TextAnchor.MiddleCenter);

	public ValteRio_TextObject energy_select_item_name = new ValteRio_TextObject(new ValteRio.Math.Vector3(165, 150, -10), new ValteRio.Math.Vector3(1, 1, 1), 0, "任務EN回復(自己専用)", new Color(1f, 1f, 1f, 1f), new Vector2(10, 10), TextAnchor.MiddleCenter);


	/// <summary>
	/// The initial text is replaced on every _draw with the formatted m_time.
	/// </summary>
	public ValteRio_TextObject energy_time_text_2 = new ValteRio_TextObject(new ValteRio.Math.Vector3(145, 230, -10), new ValteRio.Math.Vector3(1, 1, 1), 0, "12/31 23:59 全部回復", new Color(1f, 1f, 1f, 1f), new Vector2(10, 10), TextAnchor.MiddleCenter);
	public ValteRio_TextObject energy_time_text_1 = new ValteRio_TextObject(new ValteRio.Math.Vector3(145, 200, -10), new ValteRio.Math.Vector3(1, 1, 1), 0, "ＥＮ每３分鐘回復１點", new Color(1f, 1f, 1f, 1f), new Vector2(10, 10), TextAnchor.MiddleCenter);//説明
	public ValteRio_AnimeObject energy_button_en = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(263, 190, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "menu/data/anim/energy.bytes", new Color(1f, 1f, 1f, 1f), 3, 1, true);//ボタン
	public ValteRio_AnimeObject energy_button_shop = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(263, 190, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "menu/data/anim/energy.bytes", new Color(1f, 1f, 1f, 1f), 4, 1, true);//ボタン
	/// <summary>
	/// Glow bases: only the one for the selected slot is drawn, and neither is drawn when
	/// m_select_no is 2.
	/// </summary>
	public ValteRio_AnimeObject energy_light_1 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(180, 45, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "menu/data/anim/energy.bytes", new Color(1f, 1f, 1f, 1f), 2, 1, true);//発光ベース
	public ValteRio_AnimeObject energy_light_0 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(50, 45, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "menu/data/anim/energy.bytes", new Color(1f, 1f, 1f, 1f), 2, 1, true);//発光ベース

	//操作キャラ
	public ValteRio_AnimeObject operatorobj = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, string.Empty, new Color(1f, 1f, 1f, 1f), 0, 1, true);

	/// <summary>
	/// Never drawn. qd_infoAnime moves its pos.x from 0 to 1, and _draw reads that value as the
	/// alpha of window and window_text.
	/// </summary>
	public ValteRio_AnimeObject window_alpha = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, string.Empty, new Color(1f, 1f, 1f, 1f), 0, 1, true);//ガイダンス

	/// <summary>
	/// Replaced by ThumbnailObject.createObject in _init, so these initial instances are not the
	/// ones drawn.
	/// </summary>
	ThumbnailObject m_thumbnail = new ThumbnailObject();
	ThumbnailObject m_thumbnail2 = new ThumbnailObject();
	ValteRioTouchButton m_select = new ValteRioTouchButton();

	/// <summary>
	/// Held totals of ENERGY_3_MIN_QUEST_MANUAL (m_item_num) and ENERGY_3_MIN_QUEST (m_item_num2).
	/// Both are counted once in _init and not refreshed after a use.
	/// </summary>
	int m_item_num;
	int m_item_num2;

	MenuScene m_manager;

	/// <summary>
	/// Confirm effect. While it is non-null, _main waits for it to end, then acts on
	/// m_touch_button_save: 1 opens the shop, 2 starts the item-use connection.
	/// </summary>
	SpriteAnimeObject m_touch_button_anim = null;//決定演出
	int m_touch_button_save = 0;//決定演出判定

	/// <summary>
	/// 0 idle, 1 waiting for the connection, 2 connection done and the use not yet applied, 10 use
	/// applied (endFunc then calls the callback).
	/// </summary>
	byte m_connect = 0;
	/// <summary>
	/// 0 selects the first item, 1 the second, and 2 means neither item is held.
	/// </summary>
	byte m_select_no = 0;

	/// <summary>
	/// Projected time when EN is fully recovered; computed in _init.
	/// </summary>
	System.DateTime m_time = new System.DateTime();

	//ライブラリにコールバック
	public Callback m_useCall = null;

	public EnShortage2(MenuScene manager)
	{
		m_manager = manager;
	}

	static int design_no = 0;

	/// <summary>
	/// The only startup request is a time sync, created with the title connection flag.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			NetworkThread.createTimeThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
		};
	}
	/// <summary>
	/// 初期化
	/// </summary>
	public override void _init()
	{
		// Starts from the last saved choice; the steps below correct it against what is actually
		// held.
		m_select_no = LocalSaveData.m_en_select;

		m_item_num = 0;
		m_item_num2 = 0;

		// Sums every matching entry, so several stacks of the same id add up.
		for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++)
		{
			if (GlobalDatas.m_userdata.m_items[i].id == (int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST_MANUAL)
			{
				//指定のアイテムが見つかった
				m_item_num += GlobalDatas.m_userdata.m_items[i].m_num;
			}
		}

		for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++)
		{
			if (GlobalDatas.m_userdata.m_items[i].id == (int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST)
			{
				//指定のアイテムが見つかった
				m_item_num2 += GlobalDatas.m_userdata.m_items[i].m_num;
			}
		}

		//EN設定
		energy_en_text_1.text = "×" + m_item_num;
		energy_en_text_2.text = "×" + m_item_num2;

		//選択
		m_select.Width = 165.0f;
		m_select.Height = 67.0f;
		// Pos is the rectangle's centre: (82.5 + 503, 33.5 + 340) = (585.5, 373.5). The touch area
		// therefore spans x 503 to 668 and y 340 to 407, the same corner where the confirm effect
		// is placed.
		m_select.Pos.Set((m_select.Width / 2) + 503.0f, (m_select.Height / 2) + 340.0f, 0);
		m_select.EnableText = false;
		m_select.EnableTexture = false;
		m_select.m_touchSe = 4;

		//アイテム画像
		m_thumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath((int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST_MANUAL), false);
		m_thumbnail.m_pos = new Vector2(308.0f, 207.0f);
		m_thumbnail.setImageSize(55, 55);
		m_thumbnail.m_button.m_touchSe = 1;
		m_thumbnail2 = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath((int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST), false);
		m_thumbnail2.m_pos = new Vector2(440.0f, 207.0f);
		m_thumbnail2.setImageSize(55, 55);
		m_thumbnail2.m_button.m_touchSe = 1;

		//アニメーション
		qd_leftAnime = new ValteRio_TransAnimeObject(
								ValteRio_Animetion.PlayType.Normal,
								1,
								energy_0,
								0,
								new float[]{
										0.0f,
										30
								},
								new Vector3[]{
										new Vector3(720.0f, 150.0f, 0.0f),
										new Vector3(240.0f, 150.0f, 0.0f)
								}
								);

		// Slides the operator sprite in from x = -720 to 0; _draw adds operatorobj.pos.x to the
		// sprite's translation.
		qd_startAnime = new ValteRio_TransAnimeObject(
								ValteRio_Animetion.PlayType.Normal,
								1,
								operatorobj,
								0,
								new float[]{
										0.0f,
										30
								},
								new Vector3[]{
										new Vector3(-720.0f, 0.0f, 0.0f),
										new Vector3(0.0f, 0.0f, 0.0f)
								}
								);

		// Tweens x from 0 to 1, which serves as the fade-in alpha for the window and its text.
		qd_infoAnime = new ValteRio_TransAnimeObject(
								ValteRio_Animetion.PlayType.Normal,
								1,
								window_alpha,
								0,
								new float[]{
										0.0f,
										30
								},
								new Vector3[]{
										new Vector3(0.0f, 0.0f, 0.0f),
										new Vector3(1.0f, 0.0f, 0.0f)
								}
								);

		//親
		window.root = Energy;
		// Panel parts hang under energy_0 so they follow its slide, and window_text hangs under
		// window.
		energy_0.root = Energy;
		energy_sitazi_1.root = energy_0;
		energy_sitazi_0.root = energy_0;
		window_text.root = window;
		energy_en_num_0.root = energy_0;
		energy_en_num_1.root = energy_0;
		energy_en_text_1.root = energy_0;
		energy_en_text_2.root = energy_0;
		energy_select_item_name.root = energy_0;
		energy_time_text_2.root = energy_0;
		energy_time_text_1.root = energy_0;
		energy_button_en.root = energy_0;
		energy_button_shop.root = energy_0;
		energy_light_0.root = energy_0;
		energy_light_1.root = energy_0;

		// Runs one update at speed 0 so each target takes its current-frame pose before the first
		// draw, then restores speed 1 so _inOutAnimetion moves them.
		qd_leftAnime.speed = 0.0f;
		qd_startAnime.speed = 0.0f;
		qd_infoAnime.speed = 0.0f;
		qd_leftAnime.update();
		qd_startAnime.update();
		qd_infoAnime.update();
		qd_leftAnime.speed = 1.0f;
		qd_startAnime.speed = 1.0f;
		qd_infoAnime.speed = 1.0f;

		// The prompt depends only on whether any item of either kind is held.
		if (m_item_num + m_item_num2 >= 1)
		{
			window_text.text = "進行任務所需EN不足。\n使用EN回復道具嗎？";
		}
		else
		{
			window_text.text = "進行任務所需EN不足。\n前往商店嗎？";
		}

		// Moves a saved choice off an item that isn't held. For example, saved 0 with m_item_num 0
		// and m_item_num2 3 becomes 1. If both counts are 0, the next check forces 2.
		if (m_select_no == 0 && m_item_num == 0)
		{
			m_select_no = 1;
		}
		else if (m_select_no == 1 && m_item_num2 == 0)
		{
			m_select_no = 0;
		}

		if (m_item_num == 0 && m_item_num2 == 0)
		{
			m_select_no = 2;
		}

		// In the selected slot the thumbnail is undimmed, its button is inactive and its parts are
		// tinted 0.5. The other slot is dimmed, active and tinted 0.25. _main repeats the same
		// block when the selection changes.
		if (m_select_no == 0)
		{
			m_thumbnail.setDim(false);
			m_thumbnail.m_button.m_active = false;
			m_thumbnail2.setDim(true);
			m_thumbnail2.m_button.m_active = true;

			energy_sitazi_0.setColor(0.5f, 0.5f, 0.5f, 1);
			energy_en_num_0.setColor(0.5f, 0.5f, 0.5f, 1);
			energy_en_text_1.setColor(0.5f, 0.5f, 0.5f, 1);

			energy_sitazi_1.setColor(0.25f, 0.25f, 0.25f, 1);
			energy_en_num_1.setColor(0.25f, 0.25f, 0.25f, 1);
			energy_en_text_2.setColor(0.25f, 0.25f, 0.25f, 1);
		}
		else if (m_select_no == 1)
		{
			m_thumbnail.setDim(true);
			m_thumbnail.m_button.m_active = true;
			m_thumbnail2.setDim(false);
			m_thumbnail2.m_button.m_active = false;

			energy_sitazi_1.setColor(0.5f, 0.5f, 0.5f, 1);
			energy_en_num_1.setColor(0.5f, 0.5f, 0.5f, 1);
			energy_en_text_2.setColor(0.5f, 0.5f, 0.5f, 1);

			energy_sitazi_0.setColor(0.25f, 0.25f, 0.25f, 1);
			energy_en_num_0.setColor(0.25f, 0.25f, 0.25f, 1);
			energy_en_text_1.setColor(0.25f, 0.25f, 0.25f, 1);
		}
		else
		{
			m_thumbnail.setDim(true);
			m_thumbnail.m_button.m_active = true;
			m_thumbnail2.setDim(true);
			m_thumbnail2.m_button.m_active = true;

			energy_sitazi_1.setColor(0.25f, 0.25f, 0.25f, 1);
			energy_en_num_1.setColor(0.25f, 0.25f, 0.25f, 1);
			energy_en_text_2.setColor(0.25f, 0.25f, 0.25f, 1);

			energy_sitazi_0.setColor(0.25f, 0.25f, 0.25f, 1);
			energy_en_num_0.setColor(0.25f, 0.25f, 0.25f, 1);
			energy_en_text_1.setColor(0.25f, 0.25f, 0.25f, 1);
		}

		// Adds 3 minutes for each missing EN point. For example, a max of 50 and a current value
		// of 10 gives now plus 120 minutes.
		m_time = System.DateTime.Now.AddMinutes((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3.0f);
	}


	/// <summary>
	/// メイン
	/// </summary>
	public override void _main(ValteRioInput input)
	{
		//決定演出
		if (m_touch_button_anim != null)
		{
			// The chosen action starts only after the confirm effect ends. That effect is advanced
			// in _draw, not here.
			if (m_touch_button_anim.isEnd())
			{
				m_touch_button_anim = null;
				if (m_touch_button_save == 1)
				{
					m_manager.addSubScene(new MenuScene.MenuSubScene[]{
						new WebMenu(false,m_manager,NetworkConnectList.SHOP ,0)
					});
				}
				else
				{
					m_connect = 1;
					connectStart();
				}
				m_touch_button_save = 0;
			}
		}
		else
		{
			// While the connection runs, _main returns before handling input or advancing
			// animations.
			if (m_connect == 1)
			{
				return;
			}

			// m_connect becomes 2 either from createEndCall's success or directly from
			// connectStart when the quest connection flag is set.
			if (m_connect == 2)
			{
				int id = 0;

				if (m_select_no == 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData((int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST_MANUAL).m_num > 0)
				{
					GlobalDatas.m_userdata.searchItemIDItemSaveData((int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST_MANUAL).m_num--;
					id = (int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST_MANUAL;
				}
				else if (m_select_no == 1 && GlobalDatas.m_userdata.searchItemIDItemSaveData((int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST).m_num > 0)
				{
					GlobalDatas.m_userdata.searchItemIDItemSaveData((int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST).m_num--;
					id = (int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST;
				}
				// EN is set to max whichever branch ran above.
				GlobalDatas.m_userdata.LoaclPoint = GlobalDatas.m_userdata.m_maxEN;

				// Saves the choice so the next _init can start from it.
				LocalSaveData.m_en_select = m_select_no;
				LocalSaveData.save_file();

				ValteRioDebugLogSystem.debugLog("已使用種類：" + LocalSaveData.m_en_select);
                // Marks the use as complete; endFunc reads this to decide whether to call
                // m_useCall.
                m_connect = 10;

				_returnAnimeStartFunc();
				return;
			}
			// A thumbnail touch counts only if that item is held. Touching the already-selected
			// slot just returns. Either way the return skips the anime main() calls below for this
			// frame.
			if (m_item_num > 0 && m_thumbnail.isTouchUp(input))
			{
				if (m_select_no == 1)
				{
					m_select_no = 0;
					m_thumbnail.setDim(false);
					m_thumbnail.m_button.m_active = false;
					m_thumbnail2.setDim(true);
					m_thumbnail2.m_button.m_active = true;

					energy_sitazi_0.setColor(0.5f, 0.5f, 0.5f, 1);
					energy_en_num_0.setColor(0.5f, 0.5f, 0.5f, 1);
					energy_en_text_1.setColor(0.5f, 0.5f, 0.5f, 1);

					energy_sitazi_1.setColor(0.25f, 0.25f, 0.25f, 1);
					energy_en_num_1.setColor(0.25f, 0.25f, 0.25f, 1);
					energy_en_text_2.setColor(0.25f, 0.25f, 0.25f, 1);
				}
				return;
			}
			else if (m_item_num2 > 0 && m_thumbnail2.isTouchUp(input))
			{
				if (m_select_no == 0)
				{
					m_select_no = 1;
					m_thumbnail.setDim(true);
					m_thumbnail.m_button.m_active = true;
					m_thumbnail2.setDim(false);
					m_thumbnail2.m_button.m_active = false;

					energy_sitazi_1.setColor(0.5f, 0.5f, 0.5f, 1);
					energy_en_num_1.setColor(0.5f, 0.5f, 0.5f, 1);
					energy_en_text_2.setColor(0.5f, 0.5f, 0.5f, 1);

					energy_sitazi_0.setColor(0.25f, 0.25f, 0.25f, 1);
					energy_en_num_0.setColor(0.25f, 0.25f, 0.25f, 1);
					energy_en_text_1.setColor(0.25f, 0.25f, 0.25f, 1);
				}
				return;
			}
			else if (m_select.isTouchUp(input))
			{
				//決定
				if (m_item_num == 0 && m_item_num2 == 0)
				{
					m_touch_button_save = 1;
					m_touch_button_anim = new SpriteAnimeObject();
					m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/energy.bytes");
					m_touch_button_anim.ChangeSeq(5);
					// Placed at (503, 340), the top-left corner of the m_select touch area.
					m_touch_button_anim.m_pos.Set(503.0f, 340.0f, 0);
					return;
				}
				else if ((m_select_no == 0 && m_item_num >= 1) || (m_select_no == 1 && m_item_num2 >= 1))
				{
					m_touch_button_save = 2;
					m_touch_button_anim = new SpriteAnimeObject();
					m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/energy.bytes");
					m_touch_button_anim.ChangeSeq(5);
					m_touch_button_anim.m_pos.Set(503.0f, 340.0f, 0);
					return;
				}
				else
				{
					ValteRioDebugLogSystem.debugLog("ＥＮ不足");
				}
			}

			//更新
			window.main();
			energy_0.main();
			energy_sitazi_1.main();
			energy_sitazi_0.main();
			energy_en_num_0.main();
			energy_en_num_1.main();
			energy_button_en.main();
			energy_button_shop.main();
			energy_light_0.main();
			energy_light_1.main();
		}
	}

	/// <summary>
	/// 描画
	/// </summary>
	public override void _draw()
	{
		//黒板
		window.setColor(1f, 1f, 1f, window_alpha.pos.x);
		window.draw();

		//右ボタンベース
		energy_0.draw();

		//下地
		energy_sitazi_1.draw();
		energy_sitazi_0.draw();

		// Recomputed every frame from m_select_no; 2 blanks the name.
		if (m_select_no == 0)
		{
			energy_select_item_name.text = "任務EN回復";
		}
		else if(m_select_no == 1)
		{
			energy_select_item_name.text = "任務EN回復(自己専用)";
		}
		else
		{
			energy_select_item_name.text = string.Empty;
		}

		// Offset by energy_0's distance from its resting x of 240. At the start of the slide-in
		// energy_0.pos.x is 720, so this thumbnail is drawn at 788 and settles at 308.
		m_thumbnail.m_pos.Set(308.0f + (energy_0.pos.x - 240), 207.0f);
		m_thumbnail.draw();

		m_thumbnail2.m_pos.Set(440.0f + (energy_0.pos.x - 240), 207.0f);
		m_thumbnail2.draw();

		//黒板テキスト
		window_text.setColor(1f, 1f, 1f, window_alpha.pos.x);
		window_text.draw();

		//アイテムアイコン
		energy_en_num_0.draw();
		energy_en_num_1.draw();
		energy_en_text_1.draw();
		energy_en_text_2.draw();

		//表示説明
		energy_select_item_name.draw();

		//時間
		energy_time_text_2.draw();

		//説明
		energy_time_text_1.draw();

		//ボタン
		if (m_item_num + m_item_num2 > 0)
		{
			energy_button_en.draw();
		}
		else
		{
			energy_button_shop.draw();
		}

		//発光ベース
		if (m_select_no == 0)
		{
			energy_light_0.draw();
		}
		else if (m_select_no == 1)
		{
			energy_light_1.draw();
		}

		//自然回復時間代入
		energy_time_text_2.text = string.Format("{0:00}", m_time.Month) + "/" + string.Format("{0:00}", m_time.Day) + " " + string.Format("{0:00}", m_time.Hour) + ":" + string.Format("{0:00}", m_time.Minute) + " 全部回復";

		// The confirm effect advances here once per draw, and _main polls its isEnd.
		if (m_touch_button_anim != null)
		{
			m_touch_button_anim.Update();
			m_touch_button_anim.Draw();
		}

		//操作キャラクター
		ValteRio2DManager.drawSprite(GameParameter.createOperatorPath(LocalSaveData.getOperator()),
		0, -272,
		256.0f, 0.0f, 0.0f,
		ValteRio.Math.Matrix44.createScale(1.35f, 1.35f, 1.0f) * ValteRio.Math.Matrix44.createTranslate(operatorobj.pos.x + -54.8f,
				480, 0), 0.5f, 0.5f, 0.5f, 1f,
		0, 0, 1, 1.0f, false, false);
	}
	/// <summary>
	/// Stores the owner's callback. useCall passes true and is reached only from endFunc when
	/// m_connect is 10.
	/// </summary>
	public void setCallBack(Callback call)
	{
		m_useCall = call;
	}

	public void useCall()
	{
		if (m_useCall != null)
			m_useCall(true);
	}
	//アニメーション
	public override void _inOutAnimetion()
	{
		//時間進行
		qd_leftAnime.update();
		// All three tweens advance on every in/out frame, whichever transition is running.
		qd_startAnime.update();
		qd_infoAnime.update();
	}
	//アニメーション終了
	public override bool _isInOutAnimetionEnd()
	{
		// The transition ends only when all three tweens report isEnd.
		if (!qd_infoAnime.isEnd())
		{
			return false;
		}

		if (!qd_leftAnime.isEnd() ||
			!qd_startAnime.isEnd())
		{
			return false;
		}
		return true;
	}
	//開始アニメーション設定
	public override void _addSceneAnimeStartFunc()
	{
		//アニメーション移行
		ValteRio_TransAnimeObject[] anime_list = {
			qd_infoAnime,
			qd_leftAnime,
			qd_startAnime,
		};

		foreach (ValteRio_TransAnimeObject anime in anime_list)
		{
			// The add and return setups set mode 1 and restore sets mode 0. Clearing end lets each
			// tween run again.
			anime.mode = 1;
			anime.end = false;
		}


		// The tweens are configured before the base transition logic runs.
		base._addSceneAnimeStartFunc();
	}


	//元
	public override void _restoreAnimeStartFunc()
	{
		//アニメーション移行
		ValteRio_TransAnimeObject[] anime_list = {
			qd_infoAnime,
			qd_leftAnime,
			qd_startAnime,
		};

		foreach (ValteRio_TransAnimeObject anime in anime_list)
		{
			anime.mode = 0;
			anime.end = false;
		}

		base._restoreAnimeStartFunc();
	}

	//終了アニメーション設定
	public override void _returnAnimeStartFunc()
	{
		//アニメーション移行
		ValteRio_TransAnimeObject[] anime_list = {
			qd_infoAnime,
			qd_leftAnime,
			qd_startAnime,
		};

		foreach (ValteRio_TransAnimeObject anime in anime_list)
		{
			anime.mode = 1;
			anime.end = false;
		}

		base._returnAnimeStartFunc();
	}


	//外部からガイダンスのテキストを取得するもの
	public override string getGuidanceText()
	{
		return
			"任務EN不足夠的情況之下，任務將無法進行。";
	}


	//終了時に呼ばれる
	public override void endFunc()
	{
		// The log line runs on every exit, but the callback fires only when the item use was
		// applied.
		ValteRioDebugLogSystem.debugLog("已使用");
		if(m_connect == 10)
			useCall();
	}

	private void connectStart()
	{
		// When the quest connection flag is set, no requests are made, and the next _main applies
		// the use directly.
		if (NetworkSetting.IS_DUMMY_CONNECT_QUEST)
		{
			m_connect = 2;
			return;
		}
		else
		{
			// Order: ticket, item load, time, item use, user info. The item-use success queues
			// createEndCall, which sets m_connect to 2. Each thread is built here, so it reads
			// m_select_no and the item counts as they are at this moment.
			m_manager.connectStart(new NetworkThreadObject[]
			{
				LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_QUEST),
				createItemLoadThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
				NetworkThread.createTimeThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_QUEST),
				createItemUseThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
                NetworkThread.createLoadUserInfoThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			});
		}
	}

	//アイテム
	private NetworkThreadObject createItemLoadThread(bool dummy = true)
	{
		// Holds at most one id, and none when the selected item isn't held; num sends this count.
		List<string> ids = new List<string>();

		if (m_select_no == 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData((int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST_MANUAL).m_num > 0)
		{
			ids.Add("" + (int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST_MANUAL + "");
		}
		else if(m_select_no == 1 && GlobalDatas.m_userdata.searchItemIDItemSaveData((int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST).m_num > 0)
		{
			ids.Add("" + (int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST + "");
		}

		return new NetworkThreadObject(() =>
			{
				return new load_item_list_Q()
				{
					user_id = LocalSaveData.getUserID(),
					num = (short)ids.Count,
					user_item_ids = ids.ToArray()
				};
			},
				m_manager.createSuccessCall((GssProtocolBase r) =>
				{
					// A null or unsuccessful response returns without changing any state.
					if (r == null)
					{
						return;
					}

					load_item_list_R res = (load_item_list_R)r;

					if (res.success != 1)
						return;

				}),
				m_manager.createErrorCall(() =>
				{
					// On error the panel returns to idle and the selection reverts to the saved
					// choice. The tints and dimming are not reapplied here.
					m_connect = 0;
					m_select_no = LocalSaveData.m_en_select;
				}),
				dummy
			);
	}

	private NetworkThreadObject createItemUseThread(bool dummy = true)
	{
		// Stays 0 when the selected item isn't held, and that 0 is sent as item_id.
		int use_item = 0;

		if (m_select_no == 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData((int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST_MANUAL).m_num > 0)
		{
			use_item = (int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST_MANUAL;
		}
		else if (m_select_no == 1 && GlobalDatas.m_userdata.searchItemIDItemSaveData((int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST).m_num > 0)
		{
			use_item = (int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST;
		}

		return new NetworkThreadObject(() =>
			{
				return new use_item_one_Q()
				{
					user_id = LocalSaveData.getUserID(),
					ticket_id = LocalSaveData.getTicketID(),
					now_en = GlobalDatas.m_userdata.UpdateActionEn,
					item_id = use_item
				};

			},

				m_manager.createSuccessCall((GssProtocolBase r) =>
				{
					if (r == null)
					{
						return;
					}

					use_item_one_R res = (use_item_one_R)r;

                    // Only a successful use appends createEndCall to the manager's connect queue.
                    if (res.success != 1)
                    {
                        return;
                    }

					//状態を変更し、最後のコールを制作する
					m_manager.addConnectObject(
							new NetworkThreadObject[]
							{
								createEndCall()
							}
						);
				}),
				m_manager.createErrorCall(() =>
				{
					// On error the ticket is discarded, the panel returns to idle and the saved
					// selection is restored.
					LocalSaveData.deleteTicketID();
					m_connect = 0;
					m_select_no = LocalSaveData.m_en_select;
				}),
				dummy
			);
	}

	private NetworkThreadObject createPlayerInfoThread(bool dummy = true)
	{
		return new NetworkThreadObject(() =>
			{
				return new load_user_info_Q()
				{
					user_id = (int)GlobalDatas.m_userdata.m_userID
				};

			},

				m_manager.createSuccessCall((GssProtocolBase r) =>
				{
					if (r == null)
					{
						return;
					}

					load_user_info_R res = (load_user_info_R)r;

                    if (res.success != 1)
                    {
                        return;
                    }

                    // Takes action_en from the first entry of res.info.
                    GlobalDatas.m_userdata.LoaclPoint = (int)res.info[0].action_en;

					//状態を変更し、最後のコールを制作する
					m_manager.addConnectObject(
							new NetworkThreadObject[]
							{
								createEndCall()
							}
						);
				}),
				m_manager.createErrorCall(() =>
				{
					m_connect = 0;
					m_select_no = LocalSaveData.m_en_select;
				}),
				dummy
			);
	}

	/// <summary>
	/// Final step of the chain. Its request returns null, and its success deletes the ticket and
	/// saves globals. Any exception from saveFunc is caught and dropped, so m_connect still becomes
	/// 2 and the next _main applies the use.
	/// </summary>
	private NetworkThreadObject createEndCall()
	{
		return new NetworkThreadObject(() =>
		{
			return null;
		},

			m_manager.createSuccessCall((GssProtocolBase r) =>
			{
				LocalSaveData.deleteTicketID();
				try
				{
					GlobalDatas.saveFunc();
				}
				catch (System.Exception)
				{
				}
				m_connect = 2;
			}),
			m_manager.createErrorCall(() =>
			{
			}),
			true, 0
		);
	}
}
