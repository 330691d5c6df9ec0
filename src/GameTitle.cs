/*
 * Runs the title screen and decides where a player goes next. init loads the title texture, prompt
 * and button animations, initialises the sound manager, applies the saved volumes or mute and
 * starts the BGM. main is a state machine on bvy: 0 pulses a prompt and, on a touch release, sends
 * a terminal ID check; its callbacks move to 1 (two-button menu), 4 (InformationScene) or 6 (login
 * with held credentials). States 2 and 3 play a press animation and then open UserEntry or
 * UserLogin. While a caution dialog exists it takes all input and is drawn last.
 */
using UnityEngine;
using System;
using static PrilaLio.GameConnectProt;
using PrilaLio.GameConnect;
/// <summary>
/// ゲームタイトル画面のメニュー
/// </summary>
class GameTitle : MenuScene.MenuSubScene
{
	// --- メンバ変数　--------------------------------------// 

	MenuScene m_manager; // 画面遷移用クラス
	string m_tempAccount;
	string m_tempPassword;

	/// <summary>
	/// Counts down 30 frames in state 0 before the prompt animates and touches are read.
	/// </summary>
	int		wait_time = 30;// 簡易ウェイトタイマ

	/// <summary>
	/// Runs from -1 to 1, and the prompt alpha is 255 times color squared, so it fades out and back
	/// in; at 0.5 the alpha is 63.75, cast to 63.
	/// </summary>
	float color = -1; // 表示用カラー

	CautionObject m_cauton;

	// フレームワークのサンプルがベースなので、
	// シーケンス番号で管理しています。

	SpriteAnimeObject m_anim = new SpriteAnimeObject();//[mikan]
	SpriteAnimeObject m_anim2 = new SpriteAnimeObject();//[mikan]

	SpriteAnimeObject m_anim3 = new SpriteAnimeObject();//[mikan]
	ValteRioTouchButton m_button1 = new ValteRioTouchButton();//[mikan]
	ValteRioTouchButton m_button2 = new ValteRioTouchButton();//[mikan]


	// 端末ID
	string term_id = string.Empty;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="manager"></param>
	public GameTitle(MenuScene manager)
	{
		m_manager = manager;
	}

	/// <summary>
	/// [sex]ガイドを描画するか
	/// </summary>
	/// <returns></returns>
	public override bool isDrawGuide()
	{
		return false;
	}


	/// <summary>
	/// 初期化
	/// </summary>
	public override void init()
	{
		ValteRioTextureManager.loadResouce("Image/title");
		//タイトル画面用
		m_anim.LoadFromFileResouce("FrameWork/anim/touch.bytes");
		m_anim.ChangeSeq(0);//[mikan]
		m_anim.m_pos.Set(200.0f, 350.0f, 0.0f);
		m_anim.m_scale.Set(1.5f, 1.5f, 0.0f);
		m_anim.Update();

		m_anim2.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		m_anim2.ChangeSeq(0);
		m_anim2.Update();


		m_anim3.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		m_anim3.ChangeSeq(11);
		m_anim3.Update();

		// Both buttons are 400 by 80 at y 270 and 370, the same places where draw puts sequences 9
		// and 10 and where m_anim3 is moved on a press.
		m_button1.Width = m_button2.Width = 400.0f;
		m_button1.Height = m_button2.Height = 80.0f;
		m_button1.Pos.Set(160, 270, 0);
		m_button2.Pos.Set(160, 370, 0);
		m_button1.base_x = m_button2.base_x = 0.0f;
		m_button1.base_y = m_button2.base_y = 0.0f;

		// フレームワークのサウンドマネージャの初期化
		ValteRioSceneManager.m_soundManager.init(true, LocalSaveData.m_soundCpkManager.getCpkMountList());
		// Loading happens after the sound manager init, and the volumes are then read from the
		// loaded data; a non-zero mute sets both volumes to 0.
		LocalSaveData.load_file();
		if (ValteRioSceneManager.m_soundManager != null)
		{				
			if(LocalSaveData.mute == 0){
			ValteRioSceneManager.m_soundManager.BgmVolume = LocalSaveData.bgm_volume;
			ValteRioSceneManager.m_soundManager.SeVolume = LocalSaveData.se_volume;
			}else{
			ValteRioSceneManager.m_soundManager.BgmVolume = 0f;
			ValteRioSceneManager.m_soundManager.SeVolume = 0f;
			}
		}
		
		// 音楽はサンプル曲を読み込む
		ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(1));
	}

	/// <summary>
	/// メイン処理
	/// </summary>
	/// <param name="input">実風力</param>
	public override void main(ValteRioInput input)
	{
		// 確認ダイアログ用
		if (m_cauton != null)
		{
			m_cauton.main(input);
			// While the dialog is open, none of the state logic below runs.
			return;
		}

		// 表示用カラー
		if (bvy == 0)
		{
			// Starting from -1 and adding 0.02, color reaches 1 after about 100 frames and wraps
			// back to -1.
			color += 0.02f;
			if (color >= 1.0f)
			{
				color = -1.0f;
			}

			// 待ちタイマ
			if (wait_time > 0)
			{
				wait_time--;
				// color keeps advancing during the wait, even though the prompt is not yet
				// updated.
				return;
			}
			//[mikan]
			m_anim.Update();
			m_anim.color.setA((byte)((255.0f) * (color * color)));

			// ゲーム終了処理
			// / Exit the game process
			if (input.isBackKey())
			{
				// The yes action clears the dialog and quits the application; the no action only
				// clears it.
				m_cauton = CautionObject.createYesNoObject("確定結束遊戲嗎？",
					() => {
				m_cauton = null;
				Application.Quit();
				},
					() => {
				m_cauton = null; },
				string.Empty
				);
			}


			// term_id is read before the thread is built because its request lambda uses this
			// field; -1 matches no branch, so main idles until a callback sets bvy.
			if (input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP)
			{
				term_id = LocalSaveData.getTermID();
				m_manager.connectStart(createTermEntry(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
				bvy = -1;
			}
		}
		else if (bvy == 1)
		{
			if (input.isBackKey())
			{
				m_cauton = CautionObject.createYesNoObject("確定結束遊戲嗎？",
					() =>
					{
						m_cauton = null;
						Application.Quit();
					},
					() =>
					{
						m_cauton = null;
					},
					string.Empty
					);
			}
			else
			{

				// Only one button is handled per frame, and the first button takes priority.
				if (m_button1.isTouchUp(input))
				{
					m_anim3.m_pos.Set(160, 270, -1);
					m_anim3.Update();
					bvy = 2;
				}
				else if (m_button2.isTouchUp(input))
				{
					m_anim3.m_pos.Set(160, 370, -1);
					m_anim3.Update();
					bvy = 3;
				}
			}
		}
		else if (bvy == 2)
		{
			m_anim3.Update();
			if (m_anim3.isEnd())
			{
				// タイトル画面の移動
				// / Title screen moves
				m_manager.addSubScene(new UserEntry(m_manager),
				                      GGFCondition.isSaveFile() ? new WebMenu(false, m_manager, NetworkConnectList.REGULATION) : null);
				// Resetting to sequence 11 lets the next press replay the animation, and bvy
				// returns to 1 so the menu is shown again.
				m_anim3.ChangeSeq(11);
				bvy = 1;
			}
		}
		else if (bvy == 3)
		{
			m_anim3.Update();
			if (m_anim3.isEnd())
			{
				// タイトル画面の移動
				// / Title screen moves
				m_manager.addSubScene(new UserLogin(m_manager),
				                      GGFCondition.isSaveFile() ? new WebMenu(false, m_manager, NetworkConnectList.REGULATION) : null);
				m_anim3.ChangeSeq(11);
				bvy = 1;
			}
		}
		else if (bvy == 4)
		{
			// States 4 and 5 alternate, so clearAddScene is called on every other frame while this
			// scene keeps running.
			m_manager.clearAddScene(new InformationScene(m_manager));

			bvy = 5;
		}
		else if (bvy == 5)
		{
			// 滞留できないのでもう一周する
			bvy = 4;
		}
		else if (bvy == 6)
		{
			// Login runs only when both held values are set; otherwise the menu is shown.
			if (m_tempAccount != null && m_tempPassword != null)
			{
				m_manager.connectStart(createLoginThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
			}
			else
			{
				bvy = 1;
			}
		}
		else if (bvy == 7)
		{
			// Removes both stored keychain items and then goes back to the menu.
			iOSKeychainPlugin.deleteKeychainItem("ggene.user.id");
			iOSKeychainPlugin.deleteKeychainItem("ggene.user.password");

			bvy = 1;//[mikan]

		}
	}

	/// <summary>
	/// 描画
	/// </summary>
	public override void draw()
	{
		ValteRio2DManager.drawSprite("Image/title", 0, 0, 1024, 1024, 10, ValteRio.Math.Matrix44.createTranslate(0.0f, 0.0f, 0.0f));	//[mikan]入力完了
		// ロゴ

		if (bvy == 0)
		{
			m_anim.Draw();
		}
		else if (bvy >= 1 && bvy <= 3)
		{
			// Draws a sprite with no resource name at depth 9, reaching 10 pixels past each edge
			// of the 720 by 480 area, before the buttons are drawn.
			ValteRio2DManager.drawSprite(string.Empty, -10, -10, 730, 490, 9, ValteRio.Math.Matrix44.identity(), 0.0f, 0.0f, 0.0f, 0.5f, 0, 0, 1, 1, false, false);
			// Both button graphics are drawn at time 0 of their sequences, so they do not animate.
			m_anim2.drawSetSequenceAndTime(9, 0.0f, ValteRio.Math.Matrix44.createTranslate(160.0f, 270.0f, 0.0f));
			m_anim2.drawSetSequenceAndTime(10, 0.0f, ValteRio.Math.Matrix44.createTranslate(160.0f, 370.0f, 0.0f));
			// m_anim3 is drawn only in the press states 2 and 3.
			if (bvy > 1)
			{
				m_anim3.Draw();
			}
		}

		// 確認ダイアログ描画
		if (m_cauton != null)
		{
			m_cauton.draw();
		}
	}

	/// <summary>
	/// ネットワークスレッド作成
	/// </summary>
	/// <returns>ネットワークスレッド</returns>
	NetworkThreadObject createTermEntry(bool dummy = true)
	{
		return new NetworkThreadObject(() =>
		{
			// 端末ID情報の送信
			PrilaLio.GameConnectProt.term_id_check_Q info = new PrilaLio.GameConnectProt.term_id_check_Q();
			info.term_id = term_id;
			info.os_type = DeviceMemory.getTermType();
			return info;
		},
		m_manager.createSuccessCall((r) =>
		{
			//通信が失敗したとき
			if (r == null)
			{
		
				// 最初と同じになる
				bvy = 1;
			}
			else
			{
				term_id_check_R tmp = (term_id_check_R)r;
				// A user_id of 0 means the terminal has no user and moves on to login; any other
				// value is stored in LocalSaveData and GlobalDatas, and the scene then moves to 4.
				if (tmp.user_id == 0)
				{
					// ユーザー情報がないので飛ばす
					bvy = 6;
				}
				else
				{
					// ユーザー情報があるので飛ばす
					LocalSaveData.user_id = tmp.user_id;
					GlobalDatas.m_userdata.m_userID = tmp.user_id;

					bvy = 4;
				}
			}
		}),
		m_manager.createErrorCall(() =>
		{
			// On error, state 0 brings back the prompt so the player can touch again.
			bvy = 0;

		}),
		dummy: dummy
		);
	}


	/// <summary>
	/// ネットワークスレッド作成
	/// </summary>
	/// <returns>ネットワークスレッド</returns>
	NetworkThreadObject createLoginThread(bool dummy = true)
	{
		// The terminal ID is read once, when the thread is created, and captured for the request.
		string termIDTemp = LocalSaveData.getTermID();

		return new NetworkThreadObject(() =>
		{
			user_login_Q tmpq = new user_login_Q();
			tmpq.os_type = DeviceMemory.getTermType();

			tmpq.password = m_tempPassword;
			// m_tempAccount is sent as the numeric user ID, so it must parse as an int.
			tmpq.user_id = int.Parse(m_tempAccount);
			tmpq.term_id = termIDTemp;
			tmpq.os_type = DeviceMemory.getTermType();
			return tmpq;
		},
		m_manager.createSuccessCall((r) =>
		{

			if (r == null)
			{
				bvy = 1;
			}
			else
			{
				user_login_R tmp = (user_login_R)r;

				bvy = 4;

				// After a successful login the account becomes the user ID, and the credentials
				// and login time are kept in LocalSaveData.
				LocalSaveData.setUserID(int.Parse(m_tempAccount));
				GlobalDatas.m_userdata.m_userID = LocalSaveData.getUserID();

				// 個人情報を常にローカルに保存しているのでここに記述
				// / Since it is always stored locally personal information described here

				LocalSaveData.user_account = m_tempAccount;
				LocalSaveData.password = m_tempPassword;
				LocalSaveData.m_loginTime = System.DateTime.Now;
			}
		}),
		m_manager.createErrorCall(() =>
		{
			// 古いアカウントでログインのために、削除したアカウントでアプリを立ち上げた時の処理
			// / To login with the old account, and the processing of the time you started the application with the account you have deleted
			bvy = 7;

		}),
		dummy: dummy
		);
	}
}
