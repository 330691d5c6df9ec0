/*
 * Shows a newly registered account's name, password, user ID and seq value on the connect
 * background, plus a confirmation overlay before moving on. init rebuilds the local save data from
 * the constructor values and clears stored push data. main runs a small state machine on bvy: 0
 * waits for the next button, 1 shows the overlay with yes and no buttons, 2 plays the touch
 * animation and then replaces the scene stack with UserInvitation, and 3 plays it and returns to
 * 0. draw always renders the account details and adds the overlay layers once bvy is 1 or more.
 */
using UnityEngine;
using System;

/// <summary>
/// ユーザー情報の入力確認画面の情報を表示するためのメニュー
/// </summary>
class EntrySuccess : MenuScene.MenuSubScene
{
	// 制御用
	int m_userID;				//[mikan]
	SpriteAnimeObject m_anim = new SpriteAnimeObject();//[mikan]

	SpriteAnimeObject m_anim2 = new SpriteAnimeObject();//[mikan]

	ValteRioTouchButton m_next = new ValteRioTouchButton();	//[mikan]

	string m_name = string.Empty;
	string m_pass = string.Empty;
	string m_seq = string.Empty;

	ValteRioTouchButton m_button = new ValteRioTouchButton();	//[mikan]
	ValteRioTouchButton m_mail = new ValteRioTouchButton();	//[mikan]


	SpriteAnimeObject m_sprite = new SpriteAnimeObject();//[mikan]
	
	SpriteAnimeObject m_sprite_touch = new SpriteAnimeObject();//[mikan]

	ValteRioTouchButton m_yes = new ValteRioTouchButton();	//[mikan]
	ValteRioTouchButton m_no = new ValteRioTouchButton();	//[mikan]

	MenuScene m_manager;

	public EntrySuccess(
		MenuScene manager,
		int id,
		string name,
		string pass,
		string seq)
	{
		m_manager = manager;
		// The ID is kept as an int and only turned into text in draw; the name, password and seq
		// strings are drawn exactly as given.
		m_userID = id;

		m_name = name;
		m_pass = pass;
		m_seq = seq;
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
		m_anim.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");	//[mikan]
		// Sequence 12 is updated every frame in main and drawn underneath the four text lines.
		m_anim.ChangeSeq(12);	//[mikan]
		m_anim.Update();	//[mikan]


		//[mikan]
		m_anim2.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		m_anim2.ChangeSeq(19);
		m_anim2.m_pos.Set(232.0f, 378.0f, -1.0f);
		m_anim2.Update();

		//[mikan]
		m_next.Width = 80.0f;
		m_next.Height = 80.0f;
		m_next.Pos.Set(670.0f, 420.0f, 0.0f);
		SpriteAnimeObject anim = new SpriteAnimeObject();
		anim.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		anim.ChangeSeq(14);
		m_next.setSpriteAnime(anim,0.5f,0.5f);
		// When pressed the button sprite shows sequence 15, otherwise 14.
		m_next.onTouchIndex = 15;
		m_next.noTouchIndex = 14;
		m_next.m_touchSe = 1;

		//[mikan]
		m_sprite.LoadFromFileResouce("FrameWork/anim/kidou3.bytes");
		m_sprite.ChangeSeq(0);//[mikan]
		m_sprite.Update();


		m_sprite_touch.LoadFromFileResouce("FrameWork/anim/kidou3.bytes");
		m_sprite_touch.ChangeSeq(2);//[mikan]
		m_sprite_touch.Update();


		m_button.Width = 260.0f;
		m_button.Height = 82.0f;
		m_button.Pos.Set(230.0f, 375.0f, 0.0f);
		m_button.base_x = m_button.base_y = 0.0f;
		m_yes.Width = m_no.Width = 130.0f;
		m_yes.Height = m_no.Height = 58.0f;
		// These positions match the ones given to m_sprite_touch in main, so the touch animation
		// plays over the button that was pressed.
		m_yes.Pos.Set(183.0f, 340.0f, 0.0f);
		m_no.Pos.Set(406.0f, 340.0f, 0.0f);
		m_no.base_x = m_yes.base_x = 0.0f;
		m_no.base_y = m_yes.base_y = 0.0f;


		//[mikan]User入力ミスが発生したとき

		m_mail = new ValteRioTouchButton();
		SpriteAnimeObject m_miss_anim = new SpriteAnimeObject();
		m_miss_anim.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		m_miss_anim.ChangeSeq(23);
		m_miss_anim.m_scale = new Vector3(1.0f,1.0f,1.0f);
		m_miss_anim.m_pos = new Vector3(670, 320, 0);
		m_miss_anim.Update();
		m_mail.setSpriteAnime(m_miss_anim,0.5f,0.5f);
		m_mail.Text = string.Empty;
		m_mail.Height = 80.0f;
		m_mail.Width = 80.0f;
		m_mail.noTouchIndex = 23;
		m_mail.onTouchIndex = 19;
		m_mail.Pos = new Vector3(670,320,0);
		m_mail.m_touchSe = 4;


		// Starting at 0 keeps the overlay hidden until the next button is released.
		bvy = 0;


		// ローカル保存を初期化して消す
		// / Initializes the local storage erased

		LocalSaveData.init();
		// The new account values are written after init resets the save data and before
		// delete_file runs.
		LocalSaveData.user_id = m_userID;
		LocalSaveData.user_account = m_name;
		LocalSaveData.password = m_pass;
		LocalSaveData.delete_file();

		// サーバからのプッシュ情報保存を初期化して消す
		PushSaveData.clear();
		// ConditionScene clears the same flag when its check finishes.
		GGFCondition.connect = false;
		
	}

	/// <summary>
	/// メイン処理
	/// </summary>
	/// <param name="input"></param>
	public override void main(ValteRioInput input)
	{
		// Updated in every state, so the background animation keeps running while the overlay is
		// open.
		m_anim.Update();	//[mikan]

		if (bvy == 1)
		{
			m_sprite.Update();

			// Both buttons are tested in the same frame; if both report a release, the no branch
			// runs second and bvy ends at 3.
			if (m_yes.isTouchUp(input))
			{
				bvy = 2;
				// Sequence 2 is set again on each press so that isEnd in state 2 refers to this
				// playback.
				m_sprite_touch.ChangeSeq(2);	//[mikan]
				m_sprite_touch.m_pos.Set(183.0f, 340.0f, 0.0f);
				m_sprite_touch.Update();

			}

			if (m_no.isTouchUp(input))
			{
				m_sprite_touch.ChangeSeq(2);	//[mikan]
				m_sprite_touch.m_pos.Set(406.0f, 340.0f, 0.0f);
				m_sprite_touch.Update();
				bvy = 3;
			}

		}
		else if (bvy == 2)
		{
			// 遷移

			m_sprite_touch.Update();//[mikan]

			// The scene only changes once the press animation has finished, so its feedback is
			// seen in full.
			if (m_sprite_touch.isEnd())
			{
				m_manager.clearAddScene(new UserInvitation(m_manager));
			}

		}
		else if (bvy == 3)
		{
			// アニメーション更新
			m_sprite_touch.Update();//[mikan]

			// 確認画面を閉じる処理
			if (m_sprite_touch.isEnd())
			{
				// Returning to 0 hides the overlay, because draw only shows it when bvy is at
				// least 1.
				bvy = 0;
			}
		}
		else
		{
			// 遷移用のボタンの処理
			if (m_next.isTouchUp(input))
			{
				bvy = 1;
			}
		}
	}

	/// <summary>
	/// 描画
	/// </summary>
	public override void draw()
	{
		//少なからず[mikan]

		ValteRio2DManager.drawSprite("Image/connect_bg", 0, 0, 720, 480, 10, ValteRio.Math.Matrix44.identity());//[mikan]入力完了

		m_anim.Draw();	//[mikan]e000とe001

		m_next.draw();	//[mikan]完了

		ValteRio2DManager.drawText(m_name, 360, 130, -1.0f, Color.black, 14.0f, 14.0f, TextAnchor.MiddleCenter);	//[mikan]名前
		ValteRio2DManager.drawText(m_pass, 360, 210, -1.0f, Color.black, 14.0f, 14.0f, TextAnchor.MiddleCenter);	//[mikan]パスワード

		ValteRio2DManager.drawText(m_userID.ToString(), 360, 290, -1.0f, Color.black, 14.0f, 14.0f, TextAnchor.MiddleCenter);	//[mikan]ID

		ValteRio2DManager.drawText(m_seq, 360, 370, -1.0f, Color.black, 14.0f, 14.0f, TextAnchor.MiddleCenter);	//[mikan]安全コード

		// States 1 to 3 all show the overlay, so it stays visible while the press animation plays.
		if (bvy >= 1)
		{// pass

			// Flushing the queued sprites and clearing depth over the full 720 by 480 area at 100
			// comes before the overlay sprite and text are drawn.
			ValteRio2DManager.sendBuffer();
			ValteRio2DManager.clearDepth(0.0f, 0.0f, 720.0f, 480.0f, 100.0f);

			m_sprite.Draw();

			// The notice is built from five segments, with the second and fourth in red and the
			// rest in white.
			ValteRio2DManager.drawText(70, 150, 0, TextAnchor.UpperLeft,
				ValteRioFontSystem.ValteRioStringData.createObject("●ID/密碼/安全ID、在客戶端機種變更時\n", 1.0f, Color.white),
				ValteRioFontSystem.ValteRioStringData.createObject("請務必進行資料引繼，", 1.0f, Color.red),
				ValteRioFontSystem.ValteRioStringData.createObject("方能保障您的權益。\n●回報客服相關問題時，可能是\n　必需的", 1.0f, Color.white),
				ValteRioFontSystem.ValteRioStringData.createObject("請務必將重要資訊等", 1.0f, Color.red),
				ValteRioFontSystem.ValteRioStringData.createObject("確實的記錄起來喔。\n\n●使用者資訊不明確的狀況下如果進行詢問\n　將可能無法回答。\n", 1.0f, Color.white)
				);
		}
		// The press animation is drawn only in states 2 and 3.
		if (bvy == 2 || bvy == 3)
		{
			m_sprite_touch.Draw();
		}


	}
}
