/*
 * Runs the sign-in screen where a player enters a numeric user ID and a password. main is called
 * every frame and handles only one thing per frame, in priority order: an open caution dialog,
 * then the enter-button animation in mode 1, then, while no request is pending, the success
 * hand-off, an open keyboard, or button touches. When the animation ends, wordCheck validates the
 * input and the request from createLoginThread is started through the manager. The success
 * callback saves the credentials and sets next, so the following frame swaps in LoginSuccess; the
 * error callback only clears wait.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// 既存アカウントでのログイン. ユーザーIDとパスワードを入力して user_login を送り、成功したら LoginSuccess へ
/// </summary>
internal class UserLogin : MenuScene.MenuSubScene
{
	/// <summary>
	/// Owning menu scene; used to start the network request, pop back a scene and replace this
	/// scene with LoginSuccess.
	/// </summary>
	private MenuScene m_manager;

	/// <summary>
	/// Draws the frame with sequence 7 each frame; draw calls drawSetSequenceAndTime directly
	/// instead of stepping it in main.
	/// </summary>
	private SpriteAnimeObject m_anim = new SpriteAnimeObject();

	/// <summary>
	/// Enter-button animation at the enter button's position; main updates it and draw shows it
	/// only while m_mode is 1.
	/// </summary>
	private SpriteAnimeObject m_anim2 = new SpriteAnimeObject();

	private ValteRioTouchButton m_return = new ValteRioTouchButton();

	private ValteRioTouchButton m_account = new ValteRioTouchButton();

	private ValteRioTouchButton m_pass = new ValteRioTouchButton();

	private ValteRioTouchButton m_enter = new ValteRioTouchButton();

	/// <summary>
	/// Non-null while a keyboard is open; main then forwards each frame to it and ignores buttons
	/// until it reports isEnd.
	/// </summary>
	private KeyInputManager m_inputManager;

	/// <summary>
	/// Non-null while a validation message is shown; main only drives the dialog, and the dialog's
	/// close callback sets this back to null.
	/// </summary>
	private CautionObject m_caution;

	/// <summary>
	/// 0 means the screen takes input; 1 means the enter animation is playing and validation waits
	/// for its end.
	/// </summary>
	private int m_mode;

	/// <summary>
	/// True from connectStart until either callback runs; while set, every branch except the
	/// caution dialog and mode 1 is skipped.
	/// </summary>
	private bool wait;

	private bool next;

	private string account = string.Empty;

	private string password = string.Empty;

	/// <summary>
	/// Term ID read just before connecting; the request-builder delegate reads it from here.
	/// </summary>
	private string temp_termID = string.Empty;

	public UserLogin(MenuScene manager)
	{
		m_manager = manager;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override void init()
	{
		m_anim.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		m_anim.ChangeSeq(7);
		m_anim.Update();
		m_anim2.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		m_anim2.ChangeSeq(18);
		m_anim2.m_pos.Set(248f, 360f, -1f);
		m_anim2.Update();
		m_return.Width = 80f;
		m_return.Height = 80f;
		m_return.Pos.Set(670f, 420f, 0f);
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		spriteAnimeObject.ChangeSeq(16);
		m_return.setSpriteAnime(spriteAnimeObject, 0.5f, 0.5f, false, false);
		m_return.onTouchIndex = 17;
		m_return.noTouchIndex = 16;
		m_return.m_touchSe = 3;
		m_account.Width = 324f;
		m_account.Height = 36f;
		m_account.Pos.Set(194f, 130f, 0f);
		m_account.base_x = (m_account.base_y = 0f);
		m_pass.Width = 324f;
		m_pass.Height = 36f;
		m_pass.Pos.Set(194f, 203f, 0f);
		m_pass.base_x = (m_pass.base_y = 0f);
		m_enter.Width = 225f;
		m_enter.Height = 64f;
		m_enter.Pos.Set(248f, 360f, 0f);
		m_enter.base_x = (m_enter.base_y = 0f);
		m_mode = 0;
	}

	public override void main(ValteRioInput input)
	{
		if (m_caution != null)
		{
			m_caution.main(input);
		}
		else if (m_mode == 1)
		{
			// 決定ボタンのアニメーションが終わってから入力を確かめる
			m_anim2.Update();
			if (m_anim2.isEnd())
			{
				m_anim2.ChangeSeq(18);
				// Mode and sequence are reset before validating, so a failed check returns the
				// screen to plain input.
				m_mode = 0;
				if (!wordCheck())
				{
					return;
				}
				// Set before connectStart so that following frames skip input until a callback
				// clears it.
				wait = true;
				temp_termID = LocalSaveData.getTermID();
				m_manager.connectStart(createLoginThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
			}
		}
		else if (!wait)
		{
			if (next)
			{
				// Runs on the first frame after the success callback set next, passing the saved
				// user ID and the global user name.
				m_manager.clearAddScene(new LoginSuccess(m_manager, LocalSaveData.getUserID(), GlobalDatas.m_userdata.m_userName));
			}
			else if (m_inputManager != null)
			{
				m_inputManager.main();
				if (m_inputManager.isEnd())
				{
					// Dropping the manager hands control back to button handling on the next
					// frame.
					m_inputManager = null;
				}
			}
			else if (m_return.isTouchUp(input))
			{
				m_manager.popScene(1);
			}
			else if (m_account.isTouchUp(input))
			{
				// The current text seeds the NumberPad keyboard, and the callback writes the
				// edited text back into account.
				m_inputManager = new KeyInputManager(account, TouchScreenKeyboardType.NumberPad, delegate(string str)
				{
					account = str;
				});
			}
			else if (m_pass.isTouchUp(input))
			{
				m_inputManager = new KeyInputManager(password, TouchScreenKeyboardType.Default, delegate(string str)
				{
					password = str;
				});
			}
			else if (m_enter.isTouchUp(input))
			{
				// The enter button only starts the animation; validation and connection wait until
				// it finishes.
				m_mode = 1;
			}
		}
	}

	public override void draw()
	{
		ValteRio2DManager.drawSprite("Image/connect_bg", 0f, 0f, 720f, 480f, 10f, ValteRio.Math.Matrix44.identity(), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
		m_anim.drawSetSequenceAndTime(7, 0f, ValteRio.Math.Matrix44.identity());
		ValteRio2DManager.drawText(account, 195f, 150f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft, new Rect(194f, 130f, 322f, 36f));
		// The password is masked with one '*' per character and clipped to the same rectangle as
		// the m_pass field.
		ValteRio2DManager.drawText(new string('*', password.Length), 195f, 220f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft, new Rect(194f, 203f, 322f, 36f));
		m_return.draw();
		if (m_mode == 1)
		{
			m_anim2.Draw();
		}
		if (m_caution != null)
		{
			m_caution.draw();
		}
	}

	/// <summary>
	/// 入力の確認. 正しいかどうかはサーバーが決める
	/// </summary>
	private bool wordCheck()
	{
		// Checks run in order and the first failure wins; for "12a" with an empty password, only
		// the digits-only message is shown.
		string message = null;
		if (account.Length <= 0)
		{
			message = "請輸入使用者ID。";
		}
		else if (!Regex.Match(account, "^[0-9]+$").Success)
		{
			message = "使用者ID請僅輸入數字。";
		}
		else if (password.Length <= 0)
		{
			message = "請輸入密碼。";
		}
		if (message == null)
		{
			return true;
		}
		// The dialog's callback clears m_caution, which lets main resume input on the next frame.
		m_caution = CautionObject.createCheckBoxObject(message, string.Empty, delegate
		{
			m_caution = null;
		});
		return false;
	}

	/// <summary>
	/// ログイン. 成功したらIDとパスワードを端末に残す（GameTitle のログインと同じ）
	/// </summary>
	private NetworkThreadObject createLoginThread(bool dummy = true)
	{
		// Bundles three delegates: the request builder, a success callback wrapped by the manager,
		// and an error callback, plus the dummy flag.
		return new NetworkThreadObject(delegate
		{
			user_login_Q user_login_Q = new user_login_Q();
			// account has passed wordCheck, so it holds only digits when parsed.
			user_login_Q.user_id = int.Parse(account);
			user_login_Q.password = password;
			user_login_Q.term_id = temp_termID;
			user_login_Q.os_type = DeviceMemory.getTermType();
			return user_login_Q;
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			// On success, persists the ID, account text, password and login time, and mirrors the
			// ID into the global user data before setting next.
			LocalSaveData.setUserID(int.Parse(account));
			GlobalDatas.m_userdata.m_userID = LocalSaveData.getUserID();
			LocalSaveData.user_account = account;
			LocalSaveData.password = password;
			LocalSaveData.m_loginTime = DateTime.Now;
			wait = false;
			next = true;
		}), m_manager.createErrorCall(delegate
		{
			// On error only wait is cleared; account and password stay filled in, so the user can
			// press enter again.
			wait = false;
		}), dummy);
	}
}
