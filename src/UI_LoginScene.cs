/*
 * Runs two account-setup menu screens and a keyboard helper they share. UserEntry collects a
 * nickname and a password typed twice through KeyInputManager, validates them in wordCheck once
 * the enter-button animation ends, and asks for confirmation before starting a user-entry network
 * request. Its success callback sets next, so the following main frame stores the new ID and
 * password locally and in the keychain and swaps to EntrySuccess. UserInvitation takes a numeric
 * invitation ID or a skip, then starts a ticket fetch and an invitation request, and moves to
 * InformationScene on success. Both scenes route input to m_caution while it is set, and its
 * dismiss delegates clear it to hand control back.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Registration screen driven by MenuScene through init, main each frame, draw and onGui.
/// </summary>
internal class UserEntry : MenuScene.MenuSubScene
{
	private MenuScene m_manager;

	private SpriteAnimeObject m_anim = new SpriteAnimeObject();

	private ValteRioTouchButton m_return = new ValteRioTouchButton();

	/// <summary>
	/// 0 means idle; 1 means the enter-button animation in m_anim2 is playing and validation runs
	/// when it ends.
	/// </summary>
	private int m_mode;

	/// <summary>
	/// Toggled by m_check; when true both passwords are drawn as plain text instead of asterisks.
	/// </summary>
	private bool isPassDraw;

	private ValteRioTouchButton m_check = new ValteRioTouchButton();

	private ValteRioTouchButton m_name = new ValteRioTouchButton();

	private ValteRioTouchButton m_pass1 = new ValteRioTouchButton();

	private ValteRioTouchButton m_pass2 = new ValteRioTouchButton();

	private ValteRioTouchButton m_enter = new ValteRioTouchButton();

	private SpriteAnimeObject m_anim2 = new SpriteAnimeObject();

	private KeyInputManager m_inputManager;

	/// <summary>
	/// Set from the confirmation until the request's success or error callback clears it; while
	/// true, main ignores all buttons.
	/// </summary>
	private bool wait;

	/// <summary>
	/// Set by the success callback so the next main frame performs the save and scene change
	/// outside the network callback.
	/// </summary>
	private bool next;

	/// <summary>
	/// Holds the user_id from the response, or a GameParameter.getRandum value when the response is
	/// null.
	/// </summary>
	private int m_tempID;

	private string nickname = string.Empty;

	private string password = string.Empty;

	private string password2 = string.Empty;

	/// <summary>
	/// Replaced by sec_id from the response and passed on to EntrySuccess.
	/// </summary>
	public string m_seq = "dummey-code";

	private string osType = "2";

	private CautionObject m_caution;

	/// <summary>
	/// Captured when the user confirms, and read later by the request builder in createEntryUser.
	/// </summary>
	private string temp_termID = string.Empty;

	/// <summary>
	/// While non-null, main returns at once; onGui clears it once onGuimain reports true.
	/// </summary>
	private MultiTouchShutter m_shutter;

	public UserEntry(MenuScene manager)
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
		m_anim.ChangeSeq(8);
		// Lowers m_posY by 8 on four sprites referenced by cell 109, editing the loaded header
		// data before the first Update.
		m_anim.m_player.m_anim.m_header.m_sprtPtr[m_anim.m_player.m_anim.m_header.m_cellPtr[109].m_sprtIdxList[26]].m_posY -= 8;
		m_anim.m_player.m_anim.m_header.m_sprtPtr[m_anim.m_player.m_anim.m_header.m_cellPtr[109].m_sprtIdxList[27]].m_posY -= 8;
		m_anim.m_player.m_anim.m_header.m_sprtPtr[m_anim.m_player.m_anim.m_header.m_cellPtr[109].m_sprtIdxList[28]].m_posY -= 8;
		m_anim.m_player.m_anim.m_header.m_sprtPtr[m_anim.m_player.m_anim.m_header.m_cellPtr[109].m_sprtIdxList[29]].m_posY -= 8;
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
		m_check.Width = 30f;
		m_check.Height = 30f;
		m_check.Pos.Set(190f, 318f, 0f);
		m_check.base_x = (m_check.base_y = 0f);
		m_name.Width = 324f;
		m_name.Height = 36f;
		m_name.Pos.Set(194f, 130f, 0f);
		m_name.base_x = (m_name.base_y = 0f);
		m_pass1.Width = 324f;
		m_pass1.Height = 36f;
		m_pass1.Pos.Set(194f, 203f, 0f);
		m_pass1.base_x = (m_pass1.base_y = 0f);
		m_pass2.Width = 324f;
		m_pass2.Height = 36f;
		m_pass2.Pos.Set(194f, 275f, 0f);
		m_pass2.base_x = (m_pass2.base_y = 0f);
		m_enter.Width = 225f;
		m_enter.Height = 64f;
		m_enter.Pos.Set(248f, 360f, 0f);
		m_enter.base_x = (m_enter.base_y = 0f);
		m_mode = 0;
		m_shutter = MultiTouchShutter.createObject(0f, 100, 100, 445f, 445f, 360f, 240f);
	}

	public override void main(ValteRioInput input)
	{
		if (m_caution != null)
		{
			m_caution.main(input);
		}
		else
		{
			if (m_shutter != null)
			{
				return;
			}
			// Touching enter only sets mode 1; each frame advances m_anim2, and once it ends the
			// sequence is reset to 18, the mode to 0, and validation runs.
			if (m_mode == 1)
			{
				m_anim2.Update();
				if (m_anim2.isEnd())
				{
					m_anim2.ChangeSeq(18);
					m_mode = 0;
					// On failure wordCheck has already set m_caution, so returning here leaves
					// that dialog in charge of input.
					if (!wordCheck())
					{
						return;
					}
					m_caution = CautionObject.createYesNoObject("以此使用者資訊登錄可以嗎\n（之後將無法進行變更）", delegate
					{
						// wait is set before connecting so buttons stay locked, and the term ID is
						// stored first because the request builder reads temp_termID.
						wait = true;
						temp_termID = LocalSaveData.getTermID();
						m_manager.connectStart(createEntryUser(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
						m_caution = null;
					}, delegate
					{
						m_caution = null;
					});
				}
			}
			else if (!wait)
			{
				if (next)
				{
					// Persists the ID and password locally and in the keychain before EntrySuccess
					// is built from the same LocalSaveData values.
					LocalSaveData.user_id = m_tempID;
					LocalSaveData.password = password;
					GlobalDatas.m_userdata.m_userName = nickname;
					iOSKeychainPlugin.setKeychainItem("ggene.user.id", m_tempID.ToString());
					iOSKeychainPlugin.setKeychainItem("ggene.user.password", password);
					m_manager.clearAddScene(new EntrySuccess(m_manager, LocalSaveData.user_id, GlobalDatas.m_userdata.m_userName, LocalSaveData.password, m_seq));
				}
				else if (m_inputManager != null)
				{
					// While a keyboard is open no button is polled; the manager is dropped once it
					// reports isEnd.
					m_inputManager.main();
					if (m_inputManager.isEnd())
					{
						m_inputManager = null;
					}
				}
				else if (m_return.isTouchUp(input))
				{
					m_manager.popScene(1);
				}
				else if (m_check.isTouchUp(input))
				{
					isPassDraw = !isPassDraw;
				}
				else if (m_name.isTouchUp(input))
				{
					m_inputManager = new KeyInputManager(nickname, TouchScreenKeyboardType.Default, delegate(string str)
					{
						// Length is compared after filtering, so any removed character triggers
						// the notice: "Ab1" becomes "Ab", 3 against 2.
						int length = str.Length;
						nickname = KeyInputManager.convertNickname(str);
						if (length != nickname.Length)
						{
							m_caution = CautionObject.createCheckBoxObject("無法使用文字已經刪除。\n您僅能使用中文及英文字母。\n不能使用數字及特殊字元。", string.Empty, delegate
							{
								m_caution = null;
							});
						}
					});
				}
				else if (m_pass1.isTouchUp(input))
				{
					m_inputManager = new KeyInputManager(password, TouchScreenKeyboardType.Default, delegate(string str)
					{
						// The stored password is replaced only when isFont accepts the input;
						// otherwise the previous value stays.
						if (KeyInputManager.isFont(str))
						{
							password = str;
						}
						else
						{
							m_caution = CautionObject.createCheckBoxObject("包含無法使用的文字", string.Empty, delegate
							{
								m_caution = null;
							});
						}
					});
				}
				else if (m_pass2.isTouchUp(input))
				{
					m_inputManager = new KeyInputManager(password2, TouchScreenKeyboardType.Default, delegate(string str)
					{
						if (KeyInputManager.isFont(str))
						{
							password2 = str;
						}
						else
						{
							m_caution = CautionObject.createCheckBoxObject("包含無法使用的文字", string.Empty, delegate
							{
								m_caution = null;
							});
						}
					});
				}
				else if (m_enter.isTouchUp(input))
				{
					// Starts the button animation only; validation waits until the animation ends.
					m_mode = 1;
				}
			}
		}
	}

	public override void draw()
	{
		ValteRio2DManager.drawSprite("Image/connect_bg", 0f, 0f, 720f, 480f, 10f, ValteRio.Math.Matrix44.identity(), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
		m_anim.drawSetSequenceAndTime(8, 0f, ValteRio.Math.Matrix44.identity());
		ValteRio2DManager.drawText(nickname, 195f, 150f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft, new Rect(194f, 130f, 322f, 36f));
		// The checkbox mark at (195, 315) is drawn only while passwords are visible.
		if (isPassDraw)
		{
			ValteRio2DManager.drawText(password, 195f, 220f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft, new Rect(194f, 203f, 322f, 36f));
			ValteRio2DManager.drawText(password2, 195f, 293f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft, new Rect(194f, 275f, 322f, 36f));
			m_anim.drawSetSequenceAndTime(5, 0f, ValteRio.Math.Matrix44.createTranslate(195f, 315f, -1f));
		}
		else
		{
			// One asterisk per character, so "abc12" is shown as "*****".
			string text = string.Empty;
			for (int i = 0; i < password.Length; i++)
			{
				text += "*";
			}
			ValteRio2DManager.drawText(text, 195f, 220f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft, new Rect(194f, 203f, 322f, 36f));
			text = string.Empty;
			for (int j = 0; j < password2.Length; j++)
			{
				text += "*";
			}
			ValteRio2DManager.drawText(text, 195f, 293f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft, new Rect(194f, 275f, 322f, 36f));
		}
		m_return.draw();
		if (m_mode == 1)
		{
			m_anim2.Draw();
		}
		if (m_caution != null)
		{
			m_caution.draw();
		}
		// Depth is cleared before the shutter so it is drawn over everything already on screen.
		ValteRio2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
		if (m_shutter != null)
		{
			m_shutter.draw();
		}
	}

	/// <summary>
	/// The builder delegate reads nickname, password and temp_termID when the request is made; the
	/// error callback only clears wait, leaving the typed values for another try.
	/// </summary>
	private NetworkThreadObject createEntryUser(bool dummy = true)
	{
		return new NetworkThreadObject(delegate
		{
			PrilaLio.GameConnectProt.user_entry_Q user_entry_Q = new PrilaLio.GameConnectProt.user_entry_Q();
			user_entry_Q.nick_name = nickname;
			user_entry_Q.os_type = DeviceMemory.getTermType();
			user_entry_Q.password = password;
			user_entry_Q.term_id = temp_termID;
			return user_entry_Q;
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			// A null response still completes registration, using a random ID in place of a
			// server-assigned one.
			if (r == null)
			{
				wait = false;
				next = true;
				m_tempID = GameParameter.getRandum(2147483647);
			}
			else
			{
				PrilaLio.GameConnectProt.user_entry_R user_entry_R = (PrilaLio.GameConnectProt.user_entry_R)r;
				// LocalSaveData.init is called before the new user ID is stored.
				LocalSaveData.init();
				m_tempID = user_entry_R.user_id;
				m_seq = user_entry_R.sec_id;
				LocalSaveData.setUserID(user_entry_R.user_id);
				wait = false;
				next = true;
			}
		}), m_manager.createErrorCall(delegate
		{
			wait = false;
		}), dummy);
	}

	public override void onGui()
	{
		if (m_shutter != null && m_shutter.onGuimain())
		{
			m_shutter = null;
		}
	}

	/// <summary>
	/// Checks run in a fixed order and the first failure shows its dialog and returns false: empty
	/// nickname, nickname characters, nickname over 12, empty password, under 5, over 16,
	/// letters-only or digits-only, non-ASCII-alphanumeric, and mismatch. For example "abcde" fails
	/// the mix rule and "abc12" passes.
	/// </summary>
	private bool wordCheck()
	{
		// Checked before isNickname because an empty string passes that character test.
		if (nickname.Length <= 0)
		{
			m_caution = CautionObject.createCheckBoxObject("請輸入暱稱。", string.Empty, delegate
			{
				m_caution = null;
			});
			return false;
		}
		if (!KeyInputManager.isNickname(nickname))
		{
			m_caution = CautionObject.createCheckBoxObject("暱稱中包含無法使用的文字", string.Empty, delegate
			{
				m_caution = null;
			});
			return false;
		}
		if (nickname.Length > 12)
		{
			m_caution = CautionObject.createCheckBoxObject("暱稱請輸入在１２字以內。", string.Empty, delegate
			{
				m_caution = null;
			});
			return false;
		}
		if (password.Length <= 0)
		{
			m_caution = CautionObject.createCheckBoxObject("請輸入密碼。", string.Empty, delegate
			{
				m_caution = null;
			});
			return false;
		}
		if (password.Length < 5)
		{
			m_caution = CautionObject.createCheckBoxObject("密碼、請輸入５個文字以上英數字。", string.Empty, delegate
			{
				m_caution = null;
			});
			return false;
		}
		if (password.Length > 16)
		{
			m_caution = CautionObject.createCheckBoxObject("密碼、請輸入１６文字以下英數字。", string.Empty, delegate
			{
				m_caution = null;
			});
			return false;
		}
		// A password made only of digits or only of ASCII letters is rejected, so at least one of
		// each is needed.
		if (Regex.Match(password, "^[0-9]+$").Success || Regex.Match(password, "^[a-zA-Z]+$").Success)
		{
			m_caution = CautionObject.createCheckBoxObject("密碼、請混合輸入英數字。", string.Empty, delegate
			{
				m_caution = null;
			});
			return false;
		}
		if (!Regex.Match(password, "^[a-zA-Z0-9]+$").Success)
		{
			m_caution = CautionObject.createCheckBoxObject("密碼僅可使用半形英數文字。", string.Empty, delegate
			{
				m_caution = null;
			});
			return false;
		}
		if (password != password2)
		{
			m_caution = CautionObject.createCheckBoxObject("密碼再輸入時錯誤。", string.Empty, delegate
			{
				m_caution = null;
			});
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns false when str contains any word from the list, true otherwise.
	/// </summary>
	private bool spellCheck(string str)
	{
		string[] array = new string[1] { "測試" };
		string[] array2 = array;
		foreach (string value in array2)
		{
			if (str.Contains(value))
			{
				return false;
			}
		}
		return true;
	}
}
/// <summary>
/// Wraps either the iOS6 iPad keyboard object or Unity's TouchScreenKeyboard; the caller constructs
/// it, calls main each frame until isEnd, then drops it.
/// </summary>
public class KeyInputManager
{
	public delegate void KeyCallback(string str);

	private KeyCallback m_callback;

	private bool m_isEnd;

	private TouchScreenKeyboard m_key;

	public KeyInputManager(string base_str, TouchScreenKeyboardType type, KeyCallback call)
	{
		m_callback = call;
		string str = string.Copy(base_str);
		// On the iPad path the keyboard object invokes the callback itself; main only watches for
		// it to close.
		if (iOS6iPadKeybordObject.isUse())
		{
			iOS6iPadKeybordObject.open(str, 0, delegate(string s)
			{
				if (m_callback != null)
				{
					m_callback(s);
				}
			});
		}
		else
		{
			m_key = TouchScreenKeyboard.Open(str, type);
		}
	}

	public void main()
	{
		if (iOS6iPadKeybordObject.isUse())
		{
			iOS6iPadKeybordObject.waitmain();
			if (!iOS6iPadKeybordObject.isOpen())
			{
				m_isEnd = true;
			}
		}
		else if (m_key.done)
		{
			if (m_callback != null)
			{
				m_callback(string.Copy(m_key.text));
			}
			m_isEnd = true;
		}
		else if (!m_key.active)
		{
			m_isEnd = true;
		}
	}

	public bool isEnd()
	{
		return m_isEnd;
	}

	public static bool isFont(string s)
	{
		char[] array = s.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
		}
		return true;
	}

	public static string convertNickname(string s)
	{
		// Removes every character outside ASCII letters, full-width Latin letters, the long vowel
		// mark, kana and the listed CJK ideograph ranges.
		Regex regex = new Regex("[^a-zA-Zａ-ｚＡ-Ｚーぁ-ゖァ-ヺｧ-ﾝ一-鿏豈-\ufaff㐀-䶿]");
		return regex.Replace(s, string.Empty);
	}

	public static bool isNickname(string s)
	{
		int length = s.Length;
		Regex regex = new Regex("[^a-zA-Zａ-ｚＡ-Ｚーぁ-ゖァ-ヺｧ-ﾝ一-鿏豈-\ufaff㐀-䶿]");
		// True only when filtering removes nothing, so an empty string also returns true.
		return regex.Replace(s, string.Empty).Length == length;
	}
}
/// <summary>
/// Invitation-ID screen shown after registration; it can be skipped, and it ends by marking the
/// login flag and saving.
/// </summary>
internal class UserInvitation : MenuScene.MenuSubScene
{
	private delegate void KeyInputWaitCallBack();

	private TouchScreenKeyboard m_key;

	private SpriteAnimeObject m_anim = new SpriteAnimeObject();

	private SpriteAnimeObject m_anim2 = new SpriteAnimeObject();

	private ValteRioTouchButton m_button = new ValteRioTouchButton();

	private ValteRioTouchButton m_button2 = new ValteRioTouchButton();

	private ValteRioTouchButton m_skip = new ValteRioTouchButton();

	private MenuScene m_manager;

	private bool m_wait;

	private bool next;

	/// <summary>
	/// Per-frame keyboard poll; while set, main runs only this delegate, which clears itself and
	/// m_key when the keyboard closes.
	/// </summary>
	private KeyInputWaitCallBack m_call;

	private CautionObject m_caution;

	private string m_pass = string.Empty;

	/// <summary>
	/// "0" when skipped; createInvitationThread falls back to 0 if this does not parse as an int.
	/// </summary>
	private string temp_id = "0";

	public UserInvitation(MenuScene manager)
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
		m_anim.ChangeSeq(6);
		m_anim.Update();
		m_anim2.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		m_anim2.ChangeSeq(18);
		m_anim2.m_pos.Set(248f, 311f, -1f);
		m_anim2.Update();
		m_button.Width = 225f;
		m_button.Height = 65f;
		m_button.Pos.Set(248f, 312f, 0f);
		m_button.base_x = (m_button.base_y = 0f);
		m_button2.Width = 325f;
		m_button2.Height = 38f;
		m_button2.Pos.Set(194f, 202f, 0f);
		m_button2.base_x = (m_button2.base_y = 0f);
		bvy = 0;
		m_pass = string.Empty;
		m_skip.Width = 80f;
		m_skip.Height = 80f;
		m_skip.Pos.Set(670f, 50f, 0f);
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		spriteAnimeObject.ChangeSeq(21);
		m_skip.setSpriteAnime(spriteAnimeObject, 0.5f, 0.5f, false, false);
		m_skip.onTouchIndex = 22;
		m_skip.noTouchIndex = 21;
		m_skip.m_touchSe = 3;
	}

	public override void main(ValteRioInput input)
	{
		// Gates in order: a pending request, an open keyboard, then a caution dialog; each blocks
		// everything after it.
		if (m_wait)
		{
			return;
		}
		if (m_call != null)
		{
			m_call();
			return;
		}
		if (m_caution != null)
		{
			m_caution.main(input);
			return;
		}
		// bvy 1 plays the button animation before connecting, while bvy 2, set by skip, connects
		// on the next frame without it.
		if (bvy == 1)
		{
			m_anim2.Update();
			if (m_anim2.isEnd())
			{
				m_anim2.ChangeSeq(18);
				bvy = 0;
				m_wait = true;
				// Passes a ticket-fetch thread and then the invitation thread; the ticket thread's
				// delegate also clears m_wait.
				m_manager.connectStart(LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, delegate
				{
					m_wait = false;
				}, false), createInvitationThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
			}
			return;
		}
		if (bvy == 2)
		{
			bvy = 0;
			m_wait = true;
			m_manager.connectStart(LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, delegate
			{
				m_wait = false;
			}, false), createInvitationThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
		}
		else if (next)
		{
			m_manager.clearAddScene(new InformationScene(m_manager));
			// Marks the login flag and saves once the next scene is queued.
			LocalSaveData.is_login = 1;
			LocalSaveData.save_file();
		}
		else
		{
			if (m_skip.isTouchUp(input))
			{
				bvy = 2;
				temp_id = "0";
			}
			if (m_button.isTouchUp(input))
			{
				// An empty entry and the user's own ID both show the same prompt.
				if (m_pass.Length == 0)
				{
					m_caution = CautionObject.createCheckBoxObject("請輸入招待ID", string.Empty, delegate
					{
						m_caution = null;
					});
				}
				else if (m_pass == LocalSaveData.user_id.ToString())
				{
					m_caution = CautionObject.createCheckBoxObject("請輸入招待ID", string.Empty, delegate
					{
						m_caution = null;
					});
				}
				else if (!Regex.Match(m_pass, "^[0-9]+$").Success)
				{
					m_caution = CautionObject.createCheckBoxObject("招待ID請僅輸入數字。", string.Empty, delegate
					{
						m_caution = null;
					});
				}
				else
				{
					bvy = 1;
					temp_id = m_pass;
				}
			}
			else if (m_button2.isTouchUp(input))
			{
				if (iOS6iPadKeybordObject.isUse())
				{
					iOS6iPadKeybordObject.open(m_pass, 0, delegate(string str)
					{
						m_pass = str;
					});
					m_call = delegate
					{
						iOS6iPadKeybordObject.waitmain();
						if (!iOS6iPadKeybordObject.isOpen())
						{
							m_key = null;
							m_call = null;
						}
					};
				}
				else
				{
					m_key = TouchScreenKeyboard.Open(m_pass, TouchScreenKeyboardType.NumberPad);
					m_call = delegate
					{
						if (m_key.done)
						{
							m_pass = m_key.text;
							m_key = null;
							m_call = null;
						}
						else if (!m_key.active)
						{
							m_key = null;
							m_call = null;
						}
					};
				}
			}
			else
			{
				m_anim.Update();
			}
		}
	}

	public override void draw()
	{
		ValteRio2DManager.drawSprite("Image/connect_bg", 0f, 0f, 720f, 480f, 10f, ValteRio.Math.Matrix44.identity(), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
		m_anim.Draw();
		if (bvy == 1)
		{
			m_anim2.Draw();
		}
		ValteRio2DManager.drawText("持有招待ID用戶，請進行輸入。\n現在的話可以獲得稀有道具喔！", 362f, 432f, 0f, Color.black, 12f, 12f, TextAnchor.MiddleCenter);
		ValteRio2DManager.drawText("持有招待ID用戶，請進行輸入。\n現在的話可以獲得稀有道具喔！", 360f, 430f, 0f, Color.white, 12f, 12f, TextAnchor.MiddleCenter);
		m_skip.draw();
		// Flushes the scene, then draws a zero-alpha sprite over the field with depth test off and
		// reverses depth for the ID text, restoring the setting after the second flush.
		ValteRio2DManager.sendBuffer();
		ValteRio2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
		ValteRio2DManager.setDepthEnable(false);
		ValteRio2DManager.drawSprite(string.Empty, 0f, 0f, 322f, 35f, -10f, ValteRio.Math.Matrix44.createTranslate(195f, 210f, 0f), 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, false, false);
		ValteRio2DManager.setDepthEnable(true);
		ValteRio2DManager.setDepthReverse(true);
		ValteRio2DManager.drawOneText(m_pass, 200f, 223f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft);
		ValteRio2DManager.sendBuffer();
		ValteRio2DManager.setDepthReverse(false);
		if (m_caution != null)
		{
			ValteRio2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
			m_caution.draw();
		}
	}

	public override void onGui()
	{
	}

	private NetworkThreadObject createInvitationThread(bool dummy = true)
	{
		// n is declared first so the error delegate can read n.m_isSkip.
		NetworkThreadObject n = null;
		n = new NetworkThreadObject(delegate
		{
			PrilaLio.GameConnectProt.invitation_code_Q invitation_code_Q = new PrilaLio.GameConnectProt.invitation_code_Q();
			int result = 0;
			try
			{
				result = int.Parse(temp_id);
			}
			catch (Exception)
			{
				result = 0;
			}
			invitation_code_Q.user_id = LocalSaveData.getUserID();
			invitation_code_Q.ticket_id = LocalSaveData.getTicketID();
			invitation_code_Q.invitation_id = result;
			return invitation_code_Q;
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			// The ticket ID is deleted on every success, and both branches end with next set.
			LocalSaveData.deleteTicketID();
			if (r == null)
			{
				next = true;
				m_wait = false;
			}
			else
			{
				m_wait = false;
				next = true;
			}
		}), m_manager.createErrorCall(delegate
		{
			m_wait = false;
			// Only errors flagged m_isSkip delete the ticket and show a retry dialog; dismissing
			// it resets bvy to 0.
			if (n.m_isSkip)
			{
				LocalSaveData.deleteTicketID();
				m_caution = CautionObject.createCheckBoxObject("通訊失敗。再度通信をしてください。", string.Empty, delegate
				{
					bvy = 0;
					m_caution = null;
				});
			}
		}), dummy);
		// Error numbers 3300 to 3302 are placed in the skip list for this request.
		n.m_skipErrorNumber = new List<int>();
		n.m_skipErrorNumber.Add(3300);
		n.m_skipErrorNumber.Add(3301);
		n.m_skipErrorNumber.Add(3302);
		return n;
	}
}
