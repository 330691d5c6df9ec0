/*
 * Runs the age checks, which depend only on user dialogs and a small save file written through the
 * 3Des file helpers. FristCheck runs birthday entry once, when no save file exists, and quits the
 * application if the user declines. GGFConditionAgeDraw shows the agreement and then the stored or
 * server-side birthday. PaymentCheck gets the birthday from the file, the server or entry, and
 * asks for guardian consent when the user is a minor. BirthdayInput is the shared entry flow, and
 * the static connect flag is true while a register or fetch request is running.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// 利用規約と年齢の確認. 初回起動の確認、規約と生年月日の閲覧、購入前の確認.
/// 決めるのは利用者の入力だけで、確認を飛ばす道は無い
/// </summary>
public class GGFCondition
{
	/// <summary>
	/// 確認の通信中
	/// </summary>
	public static bool connect = false;

	/// <summary>
	/// この歳未満は未成年(購入に親権者の同意が要る)
	/// </summary>
	const int ADULT_AGE = 20;

	/// <summary>
	/// 確認の結果(生年月日)の保存先
	/// </summary>
	static string SAVE_FILE_PATH
	{
		get { return Path.Combine(Application.persistentDataPath, "condition_save.dat"); }
	}

	public delegate void BirthdayCallback(bool found, int year, int month, int day);

	/// <summary>
	/// 確認の結果を保存してあるか
	/// </summary>
	public static bool isSaveFile()
	{
		return FileLoader.isFile(SAVE_FILE_PATH);
	}

	/// <summary>
	/// The record is 6 bytes: the year as a 4-byte int at offset 0, then the month and day as one
	/// byte each. Without a save file, all outputs stay 0 and false is returned.
	/// </summary>
	static bool loadBirthday(out int year, out int month, out int day)
	{
		year = month = day = 0;
		if (!isSaveFile())
		{
			return false;
		}
		byte[] buf = FileLoader.loadFile3Des(SAVE_FILE_PATH);
		year = BitConverter.ToInt32(buf, 0);
		month = buf[4];
		day = buf[5];
		return true;
	}

	/// <summary>
	/// Writes the same 6-byte layout that loadBirthday reads; month and day are cast to byte.
	/// </summary>
	static void saveBirthday(int year, int month, int day)
	{
		byte[] buf = new byte[6];
		BitConverter.GetBytes(year).CopyTo(buf, 0);
		buf[4] = (byte)month;
		buf[5] = (byte)day;
		FileWriter.fileWriter3Des(buf, SAVE_FILE_PATH);
	}

	/// <summary>
	/// 入力された年月日を読む. 年4桁・月日2桁の実在する日付で、未来でなければ true
	/// </summary>
	static bool parseBirthday(string year, string month, string day, out int y, out int m, out int d)
	{
		y = m = d = 0;
		DateTime date;
		if (!DateTime.TryParseExact(year + "/" + month + "/" + day, "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) || date > DateTime.Today)
		{
			return false;
		}
		y = date.Year;
		m = date.Month;
		d = date.Day;
		return true;
	}

	public static bool isMinor(int year, int month, int day)
	{
		DateTime today = DateTime.Today;
		// Age is the difference in years, minus one if this year's birthday has not come yet.
		// Example: a year difference of 20, birth month 5 and today in month 3 give 19, which
		// counts as a minor.
		int age = today.Year - year;
		if (today.Month < month || (today.Month == month && today.Day < day))
		{
			age--;
		}
		return age < ADULT_AGE;
	}

	/// <summary>
	/// 生年月日をサーバーへ登録する(ログイン済みのときだけ)
	/// </summary>
	static void registerBirthday(int year, int month, int day)
	{
		// Without a user ID nothing is sent, but the birthday has already been saved locally by
		// BirthdayInput.
		if (LocalSaveData.getUserID() == 0)
		{
			return;
		}
		MenuScene m = MenuScene.m_instance;
		bool dummy = NetworkSetting.IS_DUMMY_CONNECT_SUBMENU;
		// Eight digits, with the year padded to 4 and month and day to 2; this is the layout
		// fetchBirthday splits at offsets 0, 4 and 6.
		string code = string.Format("{0:0000}{1:00}{2:00}", year, month, day);
		connect = true;
		// A ticket is fetched first, then the request is sent, and the ticket is deleted on
		// success. connect is cleared on both success and error.
		m.connectStart(LocalSaveData.createGetTicketThread(m, dummy), new NetworkThreadObject(() =>
		{
			return new PrilaLio.GameConnectProt.birth_day_Q
			{
				user_id = LocalSaveData.getUserID(),
				ticket_id = LocalSaveData.getTicketID(),
				code = code
			};
		},
		m.createSuccessCall((r) =>
		{
			LocalSaveData.deleteTicketID();
			connect = false;
		}),
		m.createErrorCall(() =>
		{
			connect = false;
		}),
		dummy));
	}

	/// <summary>
	/// サーバーに登録された生年月日を取る. 見つかれば保存もする. 通信の失敗は見つからないのと同じ
	/// </summary>
	static void fetchBirthday(BirthdayCallback call)
	{
		MenuScene m = MenuScene.m_instance;
		bool dummy = NetworkSetting.IS_DUMMY_CONNECT_SUBMENU;
		connect = true;
		m.connectStart(LocalSaveData.createGetTicketThread(m, dummy), new NetworkThreadObject(() =>
		{
			return new PrilaLio.GameConnectProt.get_birth_day_Q
			{
				user_id = LocalSaveData.getUserID(),
				ticket_id = LocalSaveData.getTicketID()
			};
		},
		m.createSuccessCall((r) =>
		{
			LocalSaveData.deleteTicketID();
			connect = false;
			int y = 0, mo = 0, d = 0;
			// "0" は未登録
			string code = r == null ? null : ((PrilaLio.GameConnectProt.get_birth_day_R)r).code;
			// A code that is not 8 characters long, or not a valid date up to today, counts as not
			// found, so the short unregistered value is rejected.
			bool found = code != null && code.Length == 8 && parseBirthday(code.Substring(0, 4), code.Substring(4, 2), code.Substring(6, 2), out y, out mo, out d);
			if (found)
			{
				saveBirthday(y, mo, d);
			}
			call(found, y, mo, d);
		}),
		m.createErrorCall(() =>
		{
			connect = false;
			// An error reports not found, so each caller falls back to its no-birthday path.
			call(false, 0, 0, 0);
		}),
		dummy));
	}

	/// <summary>
	/// 生年月日の入力: 入力 → (誤りなら説明 → 入力) → 確認 → (いいえなら入力). 決まると保存して登録する
	/// </summary>
	class BirthdayInput
	{
		/// <summary>
		/// Starts on the entry dialog; as each dialog ends, m_obj is swapped for the check dialog
		/// or the error dialog.
		/// </summary>
		AgeSystemBase m_obj = ASysInputBirthday.createObject();
		public int year, month, day;
		public bool end;
		public bool refused;	// 入力を閉じた

		public void main(ValteRioInput input)
		{
			if (end)
			{
				return;
			}
			m_obj.update(input);
			if (!m_obj.isEnd())
			{
				return;
			}

			ASysInputBirthday inp = m_obj as ASysInputBirthday;
			ASysCheckBirthday check = m_obj as ASysCheckBirthday;
			if (inp != null)
			{
				// Closing the entry dialog without yes ends the flow as refused, and no birthday
				// is saved.
				if (!inp.m_touchYes)
				{
					refused = true;
					end = true;
				}
				else if (parseBirthday(inp.m_year, inp.m_month, inp.m_day, out year, out month, out day))
				{
					m_obj = ASysCheckBirthday.createObject(year, month, day);
				}
				else
				{
					m_obj = ASysInputError.createObject();
				}
			}
			else if (check != null && check.m_touchYes)
			{
				saveBirthday(year, month, day);
				registerBirthday(year, month, day);
				end = true;
			}
			else
			{
				// Reached when the error dialog ends or the check is answered no: entry starts
				// over with a fresh dialog.
				m_obj = ASysInputBirthday.createObject();
			}
		}

		public void draw()
		{
			if (!end)
			{
				m_obj.draw();
			}
		}

		public void onGUI()
		{
			// Only the entry dialog is forwarded onGUI calls.
			ASysInputBirthday inp = m_obj as ASysInputBirthday;
			if (inp != null)
			{
				inp.onGUI();
			}
		}
	}

	/// <summary>
	/// 初回起動の確認. 生年月日を入力して確定するまで終わらない. 入力を断るとゲームを終える
	/// </summary>
	public class FristCheck
	{
		public bool end;
		BirthdayInput m_input;

		public static FristCheck createObject()
		{
			FristCheck ret = new FristCheck();
			// 前回までに確認が済んでいる
			if (isSaveFile())
			{
				// Any existing save file is enough to skip the check, whatever it contains.
				ret.end = true;
			}
			else
			{
				ret.m_input = new BirthdayInput();
			}
			return ret;
		}

		public void main(ValteRioInput input)
		{
			if (end || m_input == null)
			{
				return;
			}
			m_input.main(input);
			if (!m_input.end)
			{
				return;
			}
			if (m_input.refused)
			{
				m_input = null;
				// Declining birthday entry quits the application, and end is never set in that
				// case.
				Application.Quit();
				return;
			}
			end = true;
		}

		public void draw()
		{
			if (m_input != null)
			{
				m_input.draw();
			}
		}
	}

	/// <summary>
	/// 規約と生年月日の閲覧(その他メニュー). 規約はダイアログが WebMenu を積む
	/// </summary>
	public class GGFConditionAgeDraw
	{
		public bool end;
		AgeSystemBase m_obj;	// null は生年月日の取得待ち

		public static GGFConditionAgeDraw createObject()
		{
			GGFConditionAgeDraw ret = new GGFConditionAgeDraw();
			ret.m_obj = ASysShowAgreement.createObject();
			return ret;
		}

		public void main(ValteRioInput input)
		{
			if (end || m_obj == null)
			{
				return;
			}
			m_obj.update(input);
			if (!m_obj.isEnd())
			{
				return;
			}
			ASysShowAgreement agreement = m_obj as ASysShowAgreement;
			// Only a yes on the agreement dialog moves on to the birthday; any other ending,
			// including the end of the birthday dialog, ends the view.
			if (agreement != null && agreement.m_touchYes)
			{
				showBirthday();
				return;
			}
			end = true;
		}

		void showBirthday()
		{
			int y, m, d;
			if (loadBirthday(out y, out m, out d))
			{
				m_obj = ASysShowBirthday.createObject(y, m, d, false);
			}
			else if (LocalSaveData.getUserID() == 0)
			{
				// Not logged in and nothing stored: the dialog gets true as its last argument, the
				// same as after a failed fetch.
				m_obj = ASysShowBirthday.createObject(0, 0, 0, true);
			}
			else
			{
				// m_obj stays null while the request runs, which pauses main and draw until the
				// callback sets the dialog.
				m_obj = null;
				fetchBirthday((found, y2, m2, d2) =>
				{
					m_obj = ASysShowBirthday.createObject(y2, m2, d2, !found);
				});
			}
		}

		public void draw()
		{
			if (!end && m_obj != null)
			{
				m_obj.draw();
			}
		}
	}

	/// <summary>
	/// 購入前の確認. 生年月日が分からなければ入力させ、未成年なら親権者の同意を確かめる.
	/// 終わると onExit(購入してよいか)
	/// </summary>
	public class PaymentCheck : GGeneObjectInterface
	{
		public delegate void ExitCallback(bool ok);
		public ExitCallback onExit;

		BirthdayInput m_input;
		AgeSystemBase m_parent;	// 親権者の同意
		bool m_wait;			// 生年月日の取得待ち
		bool m_finish;
		bool m_ok;

		public static PaymentCheck createObject()
		{
			return new PaymentCheck();
		}

		public override void _init()
		{
			// The birthday comes from the local file first, then from the server when logged in,
			// then from manual entry; a failed fetch also falls back to entry.
			int y, m, d;
			if (loadBirthday(out y, out m, out d))
			{
				checkAge(y, m, d);
			}
			else if (LocalSaveData.getUserID() != 0)
			{
				m_wait = true;
				fetchBirthday((found, y2, m2, d2) =>
				{
					m_wait = false;
					if (found)
					{
						checkAge(y2, m2, d2);
					}
					else
					{
						m_input = new BirthdayInput();
					}
				});
			}
			else
			{
				m_input = new BirthdayInput();
			}
		}

		void checkAge(int y, int m, int d)
		{
			// Minors get the guardian consent dialog; adults are approved at once.
			if (isMinor(y, m, d))
			{
				m_parent = ASysCheckParent.createObject();
			}
			else
			{
				m_ok = true;
				m_finish = true;
			}
		}

		public override void _main(ValteRioInput input)
		{
			if (m_wait)
			{
				return;
			}
			// Once a result is known the object ends, and endFunc passes m_ok to onExit.
			if (m_finish)
			{
				m_end = true;
				return;
			}
			if (m_input != null)
			{
				m_input.main(input);
				if (m_input.end)
				{
					BirthdayInput b = m_input;
					m_input = null;
					if (b.refused)
					{
						// A refused entry finishes with m_ok still false, so the purchase is not
						// approved.
						m_finish = true;
					}
					else
					{
						checkAge(b.year, b.month, b.day);
					}
				}
			}
			else if (m_parent != null)
			{
				m_parent.update(input);
				if (m_parent.isEnd())
				{
					// The guardian dialog's yes becomes the result.
					m_ok = ((ASysCheckParent)m_parent).m_touchYes;
					m_parent = null;
					m_finish = true;
				}
			}
		}

		public override void _draw()
		{
			if (m_input != null)
			{
				m_input.draw();
			}
			if (m_parent != null)
			{
				m_parent.draw();
			}
		}

		/// <summary>
		/// ダイアログが自分で暗くするので影は要らない
		/// </summary>
		public override int getDrawState()
		{
			return (int)DRAW_CALL_TYPE.NO_ACTIVE_DRAW;
		}

		public override void endFunc()
		{
			if (onExit != null)
			{
				onExit(m_ok);
			}
		}

		public void onGUI()
		{
			if (m_input != null)
			{
				m_input.onGUI();
			}
		}
	}
}
