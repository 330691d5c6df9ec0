/*
 * Runs a menu options sub-scene: init builds sprites and touch buttons, main routes each frame's
 * input, and a scrolling window frame calls back listMain and listDraw for its content. The
 * inherited bvy value picks the page: 0 turns into 1 on the first listMain call, 1 is the sound,
 * mute and battle-skip page, and 11 is the push-notification page. Tapping the push row plays a
 * transition that listDraw advances and main polls. When it ends, main enters page 11 and
 * snapshots the seven push flags. Back on page 11 restores that snapshot, while the settings
 * button saves files and notification preferences.
 */
using System;
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;



public class OptionWindow : MenuScene.MenuSubScene
{
	/// <summary>
	/// Owning menu scene; main calls its popScene(1) when the screen is left from page 1.
	/// </summary>
	private MenuScene m_manager;

	/// <summary>
	/// Page base animation; it uses sequence 0 on page 1 and sequence 7 on page 11.
	/// </summary>
	private SpriteAnimeObject		m_base					= new SpriteAnimeObject();

	/// <summary>
	/// Transition animation started by tapping the push row. While it is non-null, main ignores all
	/// other input and only checks isEnd. listDraw, not main, calls its Update, so it progresses
	/// only while the frame draws.
	/// </summary>
	private SpriteAnimeObject		m_pushSettingAnim		= null;

	/// <summary>
	/// Centres of the return button (index 0) and the settings button (index 1), used for both the
	/// sprite and the hit area.
	/// </summary>
	public Vector3[] ButtonPos = new Vector3[]
	{
		new Vector3(630f, 380f, 0f),
		new Vector3(630f, 80f, 0f)
	};

	/// <summary>
	/// listDraw shows these only when the sound manager volume is exactly 0 (sequence 3, min) or
	/// exactly 1 (sequence 4, max).
	/// </summary>
	private SpriteAnimeObject		m_bgm_min_anim			= new SpriteAnimeObject();
	private SpriteAnimeObject		m_bgm_max_anim			= new SpriteAnimeObject();
	private SpriteAnimeObject		m_se_min_anim			= new SpriteAnimeObject();
	private SpriteAnimeObject		m_se_max_anim			= new SpriteAnimeObject();

	/// <summary>
	/// Set to 1 while the SE slider is dragged. On release, listMain plays one sound effect and
	/// clears it, so the new SE volume is heard once per drag.
	/// </summary>
	private byte					m_se_onlyonce			= 0;
	/// <summary>
	/// Touch-priority latches for page 1. A press inside a volume bar sets the volume latch and
	/// locks vertical scrolling. Any other press sets the scroll latch, so sliding onto a bar later
	/// does not grab a slider. Both clear on release.
	/// </summary>
	private byte					m_priority_volume		= 0;
	private byte					m_priority_scroll		= 0;
	private float					m_scroll_y				= 0f;

	/// <summary>
	/// Scrolling viewport that hosts listMain and listDraw through a callback object.
	/// </summary>
	private ValteRioWindowFrame			m_frame					= new ValteRioWindowFrame();

	/// <summary>
	/// Two title animations drawn first in listDraw; index 1 switches between sequence 23 on page 1
	/// and sequence 67 on page 11.
	/// </summary>
	private SpriteAnimeObject[]		m_windowAnimObj			= new SpriteAnimeObject[] { new SpriteAnimeObject(), new SpriteAnimeObject() };


	private ValteRioTouchButton			m_returnbutton			= new ValteRioTouchButton();
	private ValteRioTouchButton			m_settingbutton			= new ValteRioTouchButton();
	private ValteRioTouchButton			m_pushSettingButton		= new ValteRioTouchButton();
	private ValteRioTouchButton			m_volumeButton_on		= new ValteRioTouchButton();
	private ValteRioTouchButton			m_volumeButton_off		= new ValteRioTouchButton();
	/// <summary>
	/// The bars are hit areas with alpha 0 that listDraw never draws; they only capture slider
	/// drags, and the knob buttons are what appear.
	/// </summary>
	private ValteRioTouchButton			m_volumeBgmBar			= new ValteRioTouchButton();
	private ValteRioTouchButton			m_volumeBgmButton		= new ValteRioTouchButton();
	private ValteRioTouchButton			m_volumeSeBar			= new ValteRioTouchButton();
	private ValteRioTouchButton			m_volumeSeButton		= new ValteRioTouchButton();
	/// <summary>
	/// Only the skip button matching the current battleEventSkip state is drawn and accepts taps.
	/// </summary>
	private ValteRioTouchButton			m_skipButton_on			= new ValteRioTouchButton();
	private ValteRioTouchButton			m_skipButton_off		= new ValteRioTouchButton();

	/// <summary>
	/// Fourteen on/off buttons. Index k (0..6) is active when setting k is 0, and index k+7 when it
	/// is nonzero; both indices toggle the same setting.
	/// </summary>
	private List<ValteRioTouchButton>	m_push_on_off_list		= new List<ValteRioTouchButton>();
	/// <summary>
	/// Seven push values captured on entering page 11, in the order all, notice, quest, en, flea
	/// market, friend, gasha shop. Leaving by back writes them back to LocalSaveData.
	/// </summary>
	private List<byte>				m_push_on_off_flag		= new List<byte>();

	/// <summary>
	/// Modal confirmation dialog. While it is set, main forwards input only to it, and draw paints
	/// it last.
	/// </summary>
	private CautionObject			m_caution				= null;

	/// <summary>
	/// Input stored by main each frame. listMain reads this field rather than its own parameter, so
	/// main must store it before m_frame.main triggers the callback.
	/// </summary>
	protected ValteRioInput m_input;

	public OptionWindow (MenuScene scene)
	{
		this.m_manager = scene;
	}
	
	/// <summary>
	/// Must run before main and draw. It builds every sprite and button, syncs the sound manager
	/// with the saved volumes, and registers the list callbacks on the frame.
	/// </summary>
	public override void init ()
	{
		this.m_manager.test	= string.Empty;

		// Starts on step 0, so the first listMain call moves to page 1.
		this.bvy = 0;
		// 背景初期化
		this.m_windowAnimObj[0] = new SpriteAnimeObject();
		this.m_windowAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");

		// Both title layers load the same file and differ only in sequence.
		this.m_windowAnimObj[0].ChangeSeq(0);
		this.m_windowAnimObj[0].m_scale = new Vector3(1f, 1f, 1f);
		this.m_windowAnimObj[0].m_pos = new Vector3(0f, 0f, 0f);
		this.m_windowAnimObj[0].Update();

		// 背景２初期化
		this.m_windowAnimObj[1] = new SpriteAnimeObject();
		this.m_windowAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");

		this.m_windowAnimObj[1].ChangeSeq(23);
		this.m_windowAnimObj[1].m_scale = new Vector3(1f, 1f, 1f);
		this.m_windowAnimObj[1].m_pos = new Vector3(0f, 0f, 0f);
		this.m_windowAnimObj[1].Update();


		// ベース初期化
		this.m_base = new SpriteAnimeObject();
		this.m_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/option.bytes");

		this.m_base.ChangeSeq((short)0);

		this.m_bgm_min_anim = new SpriteAnimeObject();
		this.m_bgm_min_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/option.bytes");

		this.m_bgm_min_anim.ChangeSeq((short)3);
		// Min/max markers sit at fixed points beside each slider row, BGM at y about 270 and SE at
		// y about 346.
		this.m_bgm_min_anim.m_pos = new Vector3(145f, 270f, 0f);
		this.m_bgm_min_anim.Update();

		this.m_bgm_max_anim = new SpriteAnimeObject();
		this.m_bgm_max_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/option.bytes");

		this.m_bgm_max_anim.ChangeSeq((short)4);
		this.m_bgm_max_anim.m_pos = new Vector3(532f, 271f, 0f);
		this.m_bgm_max_anim.Update();

		this.m_se_min_anim = new SpriteAnimeObject();
		this.m_se_min_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/option.bytes");

		this.m_se_min_anim.ChangeSeq((short)3);
		this.m_se_min_anim.m_pos = new Vector3(145f, 346f, 0f);
		this.m_se_min_anim.Update();

		this.m_se_max_anim = new SpriteAnimeObject();
		this.m_se_max_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/option.bytes");

		this.m_se_max_anim.ChangeSeq((short)4);
		this.m_se_max_anim.m_pos = new Vector3(532f, 347f, 0f);
		this.m_se_max_anim.Update();


		// 戻るボタン初期化
		SpriteAnimeObject	_returnbutton_anim		= new SpriteAnimeObject();
		_returnbutton_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");

		_returnbutton_anim.ChangeSeq((short)4);
		_returnbutton_anim.m_pos = this.ButtonPos[0];
		// Sprite and hit area share ButtonPos[0]; the return and settings buttons both use 80x80
		// hit boxes.
		this.m_returnbutton.setSpriteAnime(_returnbutton_anim, 0f, 0f, false, false);
		this.m_returnbutton.Height = 80f;
		this.m_returnbutton.Width = 80f;
		this.m_returnbutton.noTouchIndex = 4;
		this.m_returnbutton.onTouchIndex = 5;
		this.m_returnbutton.Pos = this.ButtonPos[0];
		this.m_returnbutton.m_touchSe = 3;


		// 設定ボタン初期化
		SpriteAnimeObject	_settingbutton_anim		= new SpriteAnimeObject();
		_settingbutton_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");

		_settingbutton_anim.ChangeSeq((short)54);
		_settingbutton_anim.m_pos = this.ButtonPos[1];
		this.m_settingbutton.setSpriteAnime(_settingbutton_anim, 0f, 0f, false, false);
		this.m_settingbutton.Height = 80f;
		this.m_settingbutton.Width = 80f;
		this.m_settingbutton.noTouchIndex = 54;
		this.m_settingbutton.onTouchIndex = 55;
		this.m_settingbutton.Pos = this.ButtonPos[1];
		this.m_settingbutton.m_touchSe = 3;


		// onボタン初期化
		SpriteAnimeObject	_volumeButton_on_anim	= new SpriteAnimeObject();
		_volumeButton_on_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/option.bytes");

		_volumeButton_on_anim.ChangeSeq((short)1);
		this.m_volumeButton_on.setSpriteAnime(_volumeButton_on_anim, 0f, 0f, false, false);
		this.m_volumeButton_on.noTouchIndex = 1;
		this.m_volumeButton_on.onTouchIndex = 1;
		this.m_volumeButton_on.Height = 45f;
		this.m_volumeButton_on.Width = 80f;
		this.m_volumeButton_on.Pos = new Vector3(320f, 157f, 0f);
		this.m_volumeButton_on.m_touchSe = 4;


		// offボタン初期化
		SpriteAnimeObject	_volumeButton_off_anim	= new SpriteAnimeObject();
		_volumeButton_off_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/option.bytes");

		_volumeButton_off_anim.ChangeSeq((short)2);
		this.m_volumeButton_off.setSpriteAnime(_volumeButton_off_anim, 0f, 0f, false, false);
		this.m_volumeButton_off.noTouchIndex = 1;
		this.m_volumeButton_off.onTouchIndex = 1;
		this.m_volumeButton_off.Height = 45f;
		this.m_volumeButton_off.Width = 80f;
		// The two-argument Vector3 leaves z at 0, the same as the three-argument form used
		// elsewhere.
		this.m_volumeButton_off.Pos = new Vector3(430f, 157f);


		// BGMバー初期化
		this.m_volumeBgmBar.Text = string.Empty;

		// The BGM bar is a 405x60 box with no sprite.
		this.m_volumeBgmBar.Height = 60f;
		this.m_volumeBgmBar.Width = 405f;
		this.m_volumeBgmBar.ImageColor = new Color(0f, 0.3f, 0.3f, 0f);
		// The Width/2 and Height/2 terms turn the left/top edge into the stored centre, (347.5,
		// 254), so the bar spans x 145..550 and y 224..284. The SE bar below is centred at y 332,
		// spanning 302..362.
		this.m_volumeBgmBar.Pos = new Vector3(this.m_volumeBgmBar.Width / 2f + 145f, this.m_volumeBgmBar.Height / 2f + 147f + 77f, 0f);


		// BGMボタン初期化
		SpriteAnimeObject	_volumeBgmButton = new SpriteAnimeObject();
		_volumeBgmButton.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/option.bytes");

		_volumeBgmButton.ChangeSeq((short)5);
		this.m_volumeBgmButton.setSpriteAnime(_volumeBgmButton, 0f, 0f, false, false);
		this.m_volumeBgmButton.Height = 40f;
		this.m_volumeBgmButton.Width = 20f;
		// The knob starts at x 150, the zero end. When a sound manager exists, the code below
		// moves it to the saved volume.
		this.m_volumeBgmButton.Pos = new Vector3(150f, 239f, 0f);


		// SEバー初期化
		this.m_volumeSeBar.Text = string.Empty;

		this.m_volumeSeBar.Height = 60f;
		this.m_volumeSeBar.Width = 405f;
		this.m_volumeSeBar.ImageColor = new Color(0f, 0.3f, 0.3f, 0f);
		this.m_volumeSeBar.Pos = new Vector3(this.m_volumeSeBar.Width / 2f + 145f, this.m_volumeSeBar.Height / 2f + 225f + 77f, 0f);


		// SEボタン初期化
		SpriteAnimeObject	_volumeSeButton = new SpriteAnimeObject();
		_volumeSeButton.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/option.bytes");

		_volumeSeButton.ChangeSeq((short)5);
		this.m_volumeSeButton.setSpriteAnime(_volumeSeButton, 0f, 0f, false, false);
		this.m_volumeSeButton.Height = 40f;
		this.m_volumeSeButton.Width = 20f;
		this.m_volumeSeButton.Pos = new Vector3(150f, 315f);


		// バトルスキップ―objオンボタン初期化
		SpriteAnimeObject	_skipButton_on_anim	= new SpriteAnimeObject();
		_skipButton_on_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/option.bytes");

		_skipButton_on_anim.ChangeSeq((short)1);
		this.m_skipButton_on.setSpriteAnime(_skipButton_on_anim, 0f, 0f, false, false);
		this.m_skipButton_on.noTouchIndex = 1;
		this.m_skipButton_on.onTouchIndex = 1;
		this.m_skipButton_on.Height = 45f;
		this.m_skipButton_on.Width = 80f;
		this.m_skipButton_on.Pos = new Vector3(320f, 387f, 0f);
		this.m_skipButton_on.m_touchSe = 4;


		// バトルスキップ―objオフボタン初期化
		SpriteAnimeObject	_skipButton_off_anim	= new SpriteAnimeObject();
		_skipButton_off_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/option.bytes");

		_skipButton_off_anim.ChangeSeq((short)2);
		this.m_skipButton_off.setSpriteAnime(_skipButton_off_anim, 0f, 0f, false, false);
		this.m_skipButton_off.noTouchIndex = 2;
		this.m_skipButton_off.onTouchIndex = 2;
		this.m_skipButton_off.Height = 45f;
		this.m_skipButton_off.Width = 80f;
		this.m_skipButton_off.Pos = new Vector3(430f, 387f);
		this.m_skipButton_off.m_touchSe = 4;


		// プッシュ設定ボタン初期化
		this.m_pushSettingButton.Height = 64f;
		this.m_pushSettingButton.Width = 540f;
		// The centre is (296, 102), so the hit box's top-left corner is (26, 70), the same point
		// the transition animation is placed at in listMain.
		this.m_pushSettingButton.Pos = new Vector3(this.m_pushSettingButton.Width / 2f + 26f, this.m_pushSettingButton.Height / 2f + 70f);
		this.m_pushSettingButton.m_touchSe = 4;


		// プッシュ設定OnOffボタン初期化
		for (int i = 0; i < 14; ++i)
		{
			// Two columns are built. i 0..6 goes at x 427 with sequence 8, and i 7..13 at x 499
			// with sequence 9. Rows are 64 apart starting at y 73, so i = 9 lands at (499, 201).
			ValteRioTouchButton			_push_on_off			= new ValteRioTouchButton();

			SpriteAnimeObject	_push_on_off_anim	= new SpriteAnimeObject();
			_push_on_off_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/option.bytes");

			_push_on_off_anim.ChangeSeq((short)(i > 6 ? 9 : 8));
			_push_on_off.setSpriteAnime(_push_on_off_anim, 0f, 0f, false, false);
			_push_on_off.noTouchIndex = 9;
			_push_on_off.onTouchIndex = 9;
			_push_on_off.Height = 34f;
			_push_on_off.Width = 56f;
			_push_on_off.Pos = new Vector3(i > 6 ? 499 : 427, 73 + i % 7 * 64);
			_push_on_off.m_touchSe = 4;

			this.m_push_on_off_list.Add(_push_on_off);
		}


		// ボリューム設定自体には変更を加えないサウンド管理クラスにセットされたボリューム値と、設定ファイルに保存されたボリューム値を一致させる
		if (ValteRioSceneManager.m_soundManager != null)
		{
			// ミュートが解除されている時
			if (LocalSaveData.mute == 0)
			{
				// Unmuted, the manager gets the saved volumes. Muted, it gets 0 while the saved
				// values stay intact.
				ValteRioSceneManager.m_soundManager.BgmVolume = LocalSaveData.bgm_volume;
				ValteRioSceneManager.m_soundManager.SeVolume = LocalSaveData.se_volume;
			}
			// ミュート
			else
			{
				ValteRioSceneManager.m_soundManager.BgmVolume = 0f;
				ValteRioSceneManager.m_soundManager.SeVolume = 0f;
			}

			// This inverts the slider formula in listMain, x = 150 + volume * 385: 0.5 gives 342.5
			// and 1.0 gives 535, the clamp limit. The knob follows the saved volume even when
			// muted. Without a sound manager, the knobs stay at x 150.
			this.m_volumeBgmButton.Pos.x = 150f + LocalSaveData.bgm_volume * 385f;
			this.m_volumeSeButton.Pos.x = 150f + LocalSaveData.se_volume * 385f;
		}


		// The frame calls listMain from its main and listDraw from its draw.
		this.m_frame.addObject(new ValteRioCallBackObject(new ValteRioCallBackObject.MainCallBack(this.listMain), new ValteRioCallBackObject.DrawCallBack(this.listDraw)));

		this.m_frame.m_pos = new ValteRio.Math.Vector3(0f, 0f, 0f);
		// On page 1, HeightMax equals the 480 height. Page 11 raises HeightMax to 520 and resets
		// the scroll, and leaving it restores 480.
		this.m_frame.WidthMax = 720f;
		this.m_frame.HeightMax = 480f;
		this.m_frame.Width = 720f;
		this.m_frame.Height = 480f;

		this.m_frame.drawScrollBerWidth = false;
		this.m_frame.drawScrollBerHeight = false;

		this.m_frame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
	}

	/// <summary>
	/// The order of checks matters. The transition blocks everything, then the dialog, then
	/// back/return, then settings. m_frame.main runs last and is skipped by each early return.
	/// </summary>
	public override void main (ValteRioInput input)
	{
		this.m_input = input;

		if (this.m_pushSettingAnim != null)
		{
			if (this.m_pushSettingAnim.isEnd())
			{
				// Clearing the reference ends the blocking, and page 11 setup follows.
				this.m_pushSettingAnim = null;

				// 背景タイトル
				this.m_windowAnimObj[1].ChangeSeq(67);

				// プッシュ設定ベース
				this.m_base.ChangeSeq((short)7);

				// Scroll is reset to the top on each entry to page 11.
				this.m_frame.HeightMax = 520f;
				this.m_frame.m_scroll.@set(0f, 0f, 0f);
				this.bvy = 11;

				// The snapshot is rebuilt on every entry, so the list is cleared before the seven
				// adds.
				this.m_push_on_off_flag.Clear();

				// プッシュ設定OnOffボタン
				for (int i = 0; i < this.m_push_on_off_list.Count; ++i)
				{
					// All 14 buttons are deactivated, then exactly one of each pair is activated.
					// For example, m_push_quest 1 activates index 9, and 0 activates index 2.
					this.m_push_on_off_list[i].m_active = false;
				}

				// (プッシュ設定) すべて
				{
					this.m_push_on_off_list[LocalSaveData.m_push_all == 0 ? 0 : 7].m_active = true;
					this.m_push_on_off_flag.Add(LocalSaveData.m_push_all);
				}
				// (プッシュ設定) サービスからのお知らせ
				{
					this.m_push_on_off_list[LocalSaveData.m_push_notice == 0 ? 1 : 8].m_active = true;
					this.m_push_on_off_flag.Add(LocalSaveData.m_push_notice);
				}
				// (プッシュ設定) クエスト
				{
					this.m_push_on_off_list[LocalSaveData.m_push_quest == 0 ? 2 : 9].m_active = true;
					this.m_push_on_off_flag.Add(LocalSaveData.m_push_quest);
				}
				// (プッシュ設定) 鍛錬場
				{
					this.m_push_on_off_list[LocalSaveData.m_push_en == 0 ? 3 : 10].m_active = true;
					this.m_push_on_off_flag.Add(LocalSaveData.m_push_en);
				}
				// (プッシュ設定) 連結
				{
					this.m_push_on_off_list[LocalSaveData.m_push_flea_market == 0 ? 4 : 11].m_active = true;
					this.m_push_on_off_flag.Add(LocalSaveData.m_push_flea_market);
				}
				// (プッシュ設定) フレンド
				{
					this.m_push_on_off_list[LocalSaveData.m_push_friend == 0 ? 5 : 12].m_active = true;
					this.m_push_on_off_flag.Add(LocalSaveData.m_push_friend);
				}
				// (プッシュ設定) ガチャ商店
				{
					this.m_push_on_off_list[LocalSaveData.m_push_gasha_shop == 0 ? 6 : 13].m_active = true;
					this.m_push_on_off_flag.Add(LocalSaveData.m_push_gasha_shop);
				}

			}
			// Returning here skips m_frame.main, so listMain does not run during the transition.
			return;
		}

		if (this.m_caution != null)
		{
			this.m_caution.main(this.m_input);
			return;
		}

		// The hardware back key and the return button share this path.
		if (this.m_input.isBackKey() || this.m_returnbutton.isTouchUp(this.m_input))
		{
			// Leaving page 11 this way restores LocalSaveData from the entry snapshot and writes
			// no file, discarding toggles made on the page. It then falls through to m_frame.main.
			if (this.bvy == 11)
			{
				// 背景タイトル
				this.m_windowAnimObj[1].ChangeSeq(23);

				// プッシュ設定ベース
				this.m_base.ChangeSeq((short)0);

				this.m_frame.HeightMax = 480f;
				this.m_frame.m_scroll.@set(0f, 0f, 0f);
				this.bvy = 1;

				LocalSaveData.m_push_all = this.m_push_on_off_flag[0];
				LocalSaveData.m_push_notice = this.m_push_on_off_flag[1];
				LocalSaveData.m_push_quest = this.m_push_on_off_flag[2];
				LocalSaveData.m_push_en = this.m_push_on_off_flag[3];
				LocalSaveData.m_push_flea_market = this.m_push_on_off_flag[4];
				LocalSaveData.m_push_friend = this.m_push_on_off_flag[5];
				LocalSaveData.m_push_gasha_shop = this.m_push_on_off_flag[6];
			}
			else
			{
				// Leaving from page 1 saves LocalSaveData (volumes, mute, skip and push values) to
				// file, then pops this scene.
				LocalSaveData.save_file();
				this.m_manager.popScene(1);
				return;
			}
		}
		else if (this.bvy == 11 & this.m_settingbutton.isTouchUp(this.m_input))
		{
			// 設定を保存
			LocalSaveData.save_file();

			ValteRioDebugLogSystem.debugLog("LocalSaveData.m_push_all:" + LocalSaveData.m_push_all);
			ValteRioDebugLogSystem.debugLog("LocalSaveData.m_push_friend:" + LocalSaveData.m_push_friend);
			ValteRioDebugLogSystem.debugLog("LocalSaveData.m_push_quest:" + LocalSaveData.m_push_quest);
			ValteRioDebugLogSystem.debugLog("LocalSaveData.m_push_gasha_shop:" + LocalSaveData.m_push_gasha_shop);
			ValteRioDebugLogSystem.debugLog("LocalSaveData.m_push_en:" + LocalSaveData.m_push_en);
			ValteRioDebugLogSystem.debugLog("LocalSaveData.m_push_flea_market:" + LocalSaveData.m_push_flea_market);
			ValteRioDebugLogSystem.debugLog("LocalSaveData.m_push_notice:" + LocalSaveData.m_push_notice);

			// 通知設定を保存
			PushSaveData.setPush(LocalSaveData.m_push_all == 1);
			// Each category is on only when both its own flag and m_push_all equal 1. For example,
			// all 0 with friend 1 sends false; any value other than 1 counts as off.
			PushSaveData.setFriend(LocalSaveData.m_push_friend == 1 && LocalSaveData.m_push_all == 1);
			PushSaveData.setQuest(LocalSaveData.m_push_quest == 1 && LocalSaveData.m_push_all == 1);
			PushSaveData.setShop(LocalSaveData.m_push_gasha_shop == 1 && LocalSaveData.m_push_all == 1);
			PushSaveData.setStatus(LocalSaveData.m_push_en == 1 && LocalSaveData.m_push_all == 1);
			PushSaveData.setMarket(LocalSaveData.m_push_flea_market == 1 && LocalSaveData.m_push_all == 1);
			PushSaveData.setInfo(LocalSaveData.m_push_notice == 1 && LocalSaveData.m_push_all == 1);
			PushSaveData.save();

			// 背景タイトル
			this.m_windowAnimObj[1].ChangeSeq(23);

			// プッシュ設定ベース
			this.m_base.ChangeSeq((short)0);

			this.m_frame.HeightMax = 480f;
			this.m_frame.m_scroll.@set(0f, 0f, 0f);
			// Returns to page 1 like back does, but LocalSaveData keeps the toggled values that
			// were just saved.
			this.bvy = 1;

			// The dialog's OK callback clears m_caution, which lets main resume normal input.
			m_caution = CautionObject.createCheckBoxObject("通知設定已經儲存", "ＯＫ", delegate ()
			{
				this.m_caution = null;
			}, string.Empty);
		}

		// The frame runs after the checks above, even in a frame where the page just changed.
		if (this.m_frame != null)
		{
			this.m_frame.main(input);
		}
	}

	private void mainFunc ()
	{
	}

	public override void fiexdMain ()
	{
	}

	/// <summary>
	/// Draw order: background, then the frame (and through it listDraw), the return button, the
	/// settings button on page 11 only, and the dialog on top.
	/// </summary>
	public override void draw ()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png", 0f, 0f, 720f, 480f, 1f, Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);

		if (this.m_frame != null)
		{
			this.m_frame.draw();
		}
		if (this.m_returnbutton != null)
		{
			this.m_returnbutton.draw();
		}
		if (this.bvy == 11 && this.m_settingbutton != null)
		{
			this.m_settingbutton.draw();
		}
		if (this.m_caution != null)
		{
			this.m_caution.draw();
		}
	}

	public override void restart ()
	{
	}

	public override void exit ()
	{
	}

	public override bool isDrawEN ()
	{
		return false;
	}

	public override bool isDrawGuide ()
	{
		return false;
	}

	/// <summary>
	/// Called by m_frame and returns 0 in every case. It reads m_input, not its input argument.
	/// </summary>
	public int listMain (ValteRioInput input)
	{
		switch (this.bvy)
		{
			case 0:
				this.bvy = 1;
				break;
			case 1:
				// All page-1 control handling happens while touch 0 is down; the release branch
				// resets the latches.
				if (this.m_input.isTouch(0))
				{
					// スクロールの優先度が0
					if (this.m_priority_scroll == 0)
					{
						// ボタン内
						if (this.m_volumeBgmBar.isTouch(this.m_input.getTouchPos()) || this.m_volumeSeBar.isTouch(this.m_input.getTouchPos()))
						{
							// ボリュームの優先度が0
							if (this.m_priority_volume == 0)
							{
								// Vertical scroll is locked only on the first frame the volume
								// latch is taken.
								this.m_frame.scroll_lock_y(true);
							}

							// The latch holds for the rest of the press even if the finger leaves
							// the bar.
							this.m_priority_volume = 1;
						}
					}

					// ボリュームの優先度が0
					if (this.m_priority_volume == 0)
					{
						// A press that began outside both bars keeps the scroll latch, so the bars
						// ignore it until release.
						this.m_priority_scroll = 1;
					}

					// The else-if chain lets at most one control act per frame. A new transition
					// starts only if none is running.
					if (this.m_pushSettingButton.isTouchUp(this.m_input))
					{
						if (this.m_pushSettingAnim == null)
						{
							SpriteAnimeObject _pushSettingAnim = new SpriteAnimeObject();
							_pushSettingAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/option.bytes");

							_pushSettingAnim.ChangeSeq((short)6);
							_pushSettingAnim.m_pos = new Vector3(26f, 70f);

							this.m_pushSettingAnim = _pushSettingAnim;
						}
					}
					else if (this.m_volumeButton_on.isTouchUp(this.m_input))
					{
						// Unmuting restores the saved volumes to the manager. Muting below only
						// zeroes the manager, so bgm_volume and se_volume come back on unmute.
						LocalSaveData.mute = 0;

						// ボリューム設定自体には変更を加えないサウンド管理クラスにセットされたボリューム値と、設定ファイルに保存されたボリューム値を一致させる
						if (ValteRioSceneManager.m_soundManager != null)
						{
							ValteRioSceneManager.m_soundManager.BgmVolume = LocalSaveData.bgm_volume;
							ValteRioSceneManager.m_soundManager.SeVolume = LocalSaveData.se_volume;
						}
					}
					else if (this.m_volumeButton_off.isTouchUp(this.m_input))
					{
						LocalSaveData.mute = 1;

						// ボリューム設定自体には変更を加えないサウンド管理クラスにセットされたボリューム値と、設定ファイルに保存されたボリューム値を一致させる
						if (ValteRioSceneManager.m_soundManager != null)
						{
							ValteRioSceneManager.m_soundManager.BgmVolume = 0f;
							ValteRioSceneManager.m_soundManager.SeVolume = 0f;
						}
					}
					else if (this.m_priority_volume == 1 && this.m_volumeBgmBar.isTouch(this.m_input.getTouchPos()))
					{
						// The knob takes the touch point, then y is pinned to the bar row and x is
						// clamped to 150..535 (150 + 385).
						this.m_volumeBgmButton.Pos = (Vector3)this.m_input.getTouchPos();

						this.m_volumeBgmButton.Pos.y = 239f;
						if (this.m_volumeBgmButton.Pos.x < 150f)
						{
							this.m_volumeBgmButton.Pos.x = 150f;
						}
						if (this.m_volumeBgmButton.Pos.x > 535f)
						{
							this.m_volumeBgmButton.Pos.x = 535f;
						}

						if (ValteRioSceneManager.m_soundManager != null)
						{
							// ミュートが解除されている時
							if (LocalSaveData.mute == 0)
							{
								// The volume is floor((x - 150) / 385 * 100 + 0.5) / 100, rounded
								// to two decimals. For example, x 342.5 gives 0.5 and x 535 gives
								// 1.0. While muted, only the saved value changes, so the manager
								// stays at 0.
								ValteRioSceneManager.m_soundManager.BgmVolume = (float)(Math.Floor((this.m_volumeBgmButton.Pos.x - 150f) / 385f * 100f + 0.5) * 0.01);
							}
							// The saved value is written only inside the sound-manager check.
							// Without a manager, dragging moves only the knob.
							LocalSaveData.bgm_volume = (float)(Math.Floor((this.m_volumeBgmButton.Pos.x - 150f) / 385f * 100f + 0.5) * 0.01);
						}
					}
					else if (this.m_priority_volume == 1 && this.m_volumeSeBar.isTouch(this.m_input.getTouchPos()))
					{
						this.m_volumeSeButton.Pos = (Vector3)this.m_input.getTouchPos();

						this.m_volumeSeButton.Pos.y = 315f;
						if (this.m_volumeSeButton.Pos.x < 150f)
						{
							this.m_volumeSeButton.Pos.x = 150f;
						}
						if (this.m_volumeSeButton.Pos.x > 535f)
						{
							this.m_volumeSeButton.Pos.x = 535f;
						}

						if (ValteRioSceneManager.m_soundManager != null)
						{
							// ミュートが解除されている時
							if (LocalSaveData.mute == 0)
							{
								ValteRioSceneManager.m_soundManager.SeVolume = (float)(Math.Floor((this.m_volumeSeButton.Pos.x - 150f) / 385f * 100f + 0.5) * 0.01);
							}
							LocalSaveData.se_volume = (float)(Math.Floor((this.m_volumeSeButton.Pos.x - 150f) / 385f * 100f + 0.5) * 0.01);
						}

						// Marks that the SE slider moved, so release plays one sample.
						this.m_se_onlyonce = 1;
					}
					else if (!LocalSaveData.battleEventSkip && this.m_skipButton_on.isTouchUp(this.m_input))
					{
						// Each skip button reacts only when it is the one drawn for the current
						// state.
						LocalSaveData.battleEventSkip = true;
					}
					else if (LocalSaveData.battleEventSkip && this.m_skipButton_off.isTouchUp(this.m_input))
					{
						LocalSaveData.battleEventSkip = false;
					}
				}
				else if (!this.m_input.isTouch(0))
				{
					// On release, sound effect 1 plays at the new SE volume if the SE slider was
					// dragged during this press.
					if (this.m_se_onlyonce == 1)
					{
						if (ValteRioSceneManager.m_soundManager != null)
						{
							ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
						}
						this.m_se_onlyonce = 0;
					}

					// Release clears both latches and unlocks vertical scroll for the next press.
					this.m_priority_scroll = 0;
					this.m_priority_volume = 0;
					this.m_frame.scroll_lock_y(false);
				}
				break;
			// Each pair (k, k+7) toggles LocalSaveData directly and swaps which of the two is
			// active, leaving the snapshot in m_push_on_off_flag untouched. The == 0 test turns
			// any nonzero value into 0.
			case 11:
				// (プッシュ設定) すべて
				if (this.m_push_on_off_list[0].isTouchUp(this.m_input) || this.m_push_on_off_list[7].isTouchUp(this.m_input))
				{
					// プッシュ設定OnOffをOnにする
					if (LocalSaveData.m_push_all == 0)
					{
						LocalSaveData.m_push_all = 1;
						this.m_push_on_off_list[0].m_active = false;
						this.m_push_on_off_list[7].m_active = true;
					}
					// プッシュ設定OnOffをOffにする
					else
					{
						LocalSaveData.m_push_all = 0;
						this.m_push_on_off_list[0].m_active = true;
						this.m_push_on_off_list[7].m_active = false;
					}
				}
				// (プッシュ設定) お知らせ
				else if (this.m_push_on_off_list[1].isTouchUp(this.m_input) || this.m_push_on_off_list[8].isTouchUp(this.m_input))
				{
					// プッシュ設定OnOffをOnにする
					if (LocalSaveData.m_push_notice == 0)
					{
						LocalSaveData.m_push_notice = 1;
						this.m_push_on_off_list[1].m_active = false;
						this.m_push_on_off_list[8].m_active = true;
					}
					// プッシュ設定OnOffをOffにする
					else
					{
						LocalSaveData.m_push_notice = 0;
						this.m_push_on_off_list[1].m_active = true;
						this.m_push_on_off_list[8].m_active = false;
					}
				}
				// (プッシュ設定) クエスト
				else if (this.m_push_on_off_list[2].isTouchUp(this.m_input) || this.m_push_on_off_list[9].isTouchUp(this.m_input))
				{
					// プッシュ設定OnOffをOnにする
					if (LocalSaveData.m_push_quest == 0)
					{
						LocalSaveData.m_push_quest = 1;
						this.m_push_on_off_list[2].m_active = false;
						this.m_push_on_off_list[9].m_active = true;
					}
					// プッシュ設定OnOffをOffにする
					else
					{
						LocalSaveData.m_push_quest = 0;
						this.m_push_on_off_list[2].m_active = true;
						this.m_push_on_off_list[9].m_active = false;
					}
				}
				// (プッシュ設定) 鍛錬場
				else if (this.m_push_on_off_list[3].isTouchUp(this.m_input) || this.m_push_on_off_list[10].isTouchUp(this.m_input))
				{
					// プッシュ設定OnOffをOnにする
					if (LocalSaveData.m_push_en == 0)
					{
						LocalSaveData.m_push_en = 1;
						this.m_push_on_off_list[3].m_active = false;
						this.m_push_on_off_list[10].m_active = true;
					}
					// プッシュ設定OnOffをOffにする
					else
					{
						LocalSaveData.m_push_en = 0;
						this.m_push_on_off_list[3].m_active = true;
						this.m_push_on_off_list[10].m_active = false;
					}
				}
				// (プッシュ設定) 連結
				else if (this.m_push_on_off_list[4].isTouchUp(this.m_input) || this.m_push_on_off_list[11].isTouchUp(this.m_input))
				{
					// プッシュ設定OnOffをOnにする
					if (LocalSaveData.m_push_flea_market == 0)
					{
						LocalSaveData.m_push_flea_market = 1;
						this.m_push_on_off_list[4].m_active = false;
						this.m_push_on_off_list[11].m_active = true;
					}
					// プッシュ設定OnOffをOffにする
					else
					{
						LocalSaveData.m_push_flea_market = 0;
						this.m_push_on_off_list[4].m_active = true;
						this.m_push_on_off_list[11].m_active = false;
					}
				}
				// (プッシュ設定) フレンド
				else if (this.m_push_on_off_list[5].isTouchUp(this.m_input) || this.m_push_on_off_list[12].isTouchUp(this.m_input))
				{
					// プッシュ設定OnOffをOnにする
					if (LocalSaveData.m_push_friend == 0)
					{
						LocalSaveData.m_push_friend = 1;
						this.m_push_on_off_list[5].m_active = false;
						this.m_push_on_off_list[12].m_active = true;
					}
					// プッシュ設定OnOffをOffにする
					else
					{
						LocalSaveData.m_push_friend = 0;
						this.m_push_on_off_list[5].m_active = true;
						this.m_push_on_off_list[12].m_active = false;
					}
				}
				// (プッシュ設定) ガチャ商店
				else if (this.m_push_on_off_list[6].isTouchUp(this.m_input) || this.m_push_on_off_list[13].isTouchUp(this.m_input))
				{
					// プッシュ設定OnOffをOnにする
					if (LocalSaveData.m_push_gasha_shop == 0)
					{
						LocalSaveData.m_push_gasha_shop = 1;
						this.m_push_on_off_list[6].m_active = false;
						this.m_push_on_off_list[13].m_active = true;
					}
					// プッシュ設定OnOffをOffにする
					else
					{
						LocalSaveData.m_push_gasha_shop = 0;
						this.m_push_on_off_list[6].m_active = true;
						this.m_push_on_off_list[13].m_active = false;
					}
				}
				break;
		}

		// The title animations advance here, so they animate only when the frame runs listMain.
		for (int j = 0; j < this.m_windowAnimObj.Length; j++)
		{
			SpriteAnimeObject spriteAnimeObject = this.m_windowAnimObj[j];
			if (spriteAnimeObject != null)
			{
				spriteAnimeObject.Update();
			}
		}
		return 0;
	}

	/// <summary>
	/// Draws the content inside the frame; the scroll argument is not read here.
	/// </summary>
	public void listDraw (ValteRio.Math.Vector3 scroll)
	{
		for (int i = 0; i < this.m_windowAnimObj.Length; i++)
		{
			SpriteAnimeObject spriteAnimeObject = this.m_windowAnimObj[i];
			if (spriteAnimeObject != null)
			{
				spriteAnimeObject.Draw();
			}
		}

		this.m_base.Draw();

		// Page 1 draws its controls; page 11 draws only the active on/off buttons.
		if (this.bvy != 11)
		{
			if (this.m_pushSettingAnim != null)
			{
				// The transition advances here in draw while main polls isEnd. Main's early return
				// therefore does not stop it.
				this.m_pushSettingAnim.Update();
				this.m_pushSettingAnim.Draw();
			}

			// The button shown is the one that would change the state: "on" while muted and "off"
			// while unmuted.
			if (LocalSaveData.mute == 1)
			{
				this.m_volumeButton_on.draw();
			}
			if (LocalSaveData.mute == 0)
			{
				this.m_volumeButton_off.draw();
			}

			// The comparisons are exact, so markers show only at 0 or 1. While muted, both manager
			// volumes are 0, so both min markers show.
			if (ValteRioSceneManager.m_soundManager.BgmVolume == 0f)
			{
				this.m_bgm_min_anim.Draw();
			}
			if (ValteRioSceneManager.m_soundManager.BgmVolume == 1f)
			{
				this.m_bgm_max_anim.Draw();
			}

			if (ValteRioSceneManager.m_soundManager.SeVolume == 0f)
			{
				this.m_se_min_anim.Draw();
			}
			if (ValteRioSceneManager.m_soundManager.SeVolume == 1f)
			{
				this.m_se_max_anim.Draw();
			}

			if (!LocalSaveData.battleEventSkip)
			{
				this.m_skipButton_on.draw();
			}
			if (LocalSaveData.battleEventSkip)
			{
				this.m_skipButton_off.draw();
			}

			this.m_volumeBgmButton.draw();
			this.m_volumeSeButton.draw();
		}
		else
		{
			for (int j = 0; j < this.m_push_on_off_list.Count; j++)
			{
				if (this.m_push_on_off_list[j].m_active)
				{
					this.m_push_on_off_list[j].draw();
				}
			}
		}
	}
}
