/*
 * Drives the colosseum menu sub-scene. It asks the server for colosseum info and campaign state,
 * turns the replies into a win count, a countdown, a next-reward line and an optional event
 * banner, draws them, and routes taps to other scenes. The first network step depends on the
 * static m_tutorialCheck: a tutorial-end check either flags the tutorial, which main then opens,
 * or queues the info and campaign requests. Reply callbacks store results in fields (m_temp,
 * m_isEvent, m_eventID). restart copies m_temp into the display fields and resets the countdown
 * clock, while main runs the countdown on wall-clock time each frame.
 */
using ValteRio;
using UnityEngine;
using ValteRio.Math;
using System;
using System.Linq;
using static PresentsList;
using static PrilaLio.GameConnectProt;
using static NetworkSetting;
using PrilaLio.GameConnect;
using static GlobalDatas;

internal class ColiseumMain : MenuScene.MenuSubScene
{
	public delegate void CallBack();

	protected MenuScene m_manager;

	protected ValteRioTouchButton m_return = new ValteRioTouchButton();

	protected ValteRioTouchButton m_search = new ValteRioTouchButton();

	protected ValteRioTouchButton m_event = new ValteRioTouchButton();

	protected SpriteAnimeObject m_event_tap;

	/// <summary>
	/// Remaining countdown. restart sets it from the server's time string, and main reduces it by
	/// the real time that has passed.
	/// </summary>
	protected TimeSpan m_time = new TimeSpan(0, 0, 0);

	/// <summary>
	/// Wall-clock mark of the last countdown update. restart and each counting frame of main reset
	/// it, so every tick subtracts only the time since the previous one.
	/// </summary>
	protected DateTime m_startTime;

	protected int m_winNum;

	protected int m_bonus;

	protected string m_bonusName = string.Empty;

	protected bool m_isEvent;

	protected int m_eventID;

	protected int m_rank;

	/// <summary>
	/// Last colosseum info reply from createColiseumInfoThread. Its values reach m_winNum, m_bonus,
	/// m_bonusName and m_time only when restart runs.
	/// </summary>
	private get_colosseum_info_R m_temp;

	/// <summary>
	/// Set when the server reports the tutorial unfinished. main then replaces this scene with
	/// TutorialCoMain, and draw skips all drawing.
	/// </summary>
	private bool m_tutorial;

	private SpriteAnimeObject m_useful = new SpriteAnimeObject();

	/// <summary>
	/// Text size for the bonus line. It stays 10 unless restart measures the bonus string and
	/// scales it.
	/// </summary>
	public float fontsize = 10f;

	protected string path = string.Empty;

	protected ColiseumObject.ForceInfo m_info = new ColiseumObject.ForceInfo();

	/// <summary>
	/// While true, main ignores input and draw shows nothing. The network callbacks clear it on
	/// success and on error.
	/// </summary>
	protected bool m_wait;

	/// <summary>
	/// Static, so it carries across instances. Once a tutorial-end reply has a nonzero flag, it is
	/// cleared, and later entries go straight to the info and campaign requests.
	/// </summary>
	public static bool m_tutorialCheck = true;

	public ColiseumMain(MenuScene scene)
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

	/// <summary>
	/// While the tutorial check is pending, only the check thread goes out, paired with a dummy
	/// thread; that check queues the real requests itself. Otherwise info and campaign state are
	/// requested directly.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		if (m_tutorialCheck)
		{
			return new NetworkThreadObject[2]
			{
				createTutrialEndCheckThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
				NetworkThread.createDummeyThread(m_manager)
			};
		}
		return new NetworkThreadObject[2]
		{
			createColiseumInfoThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			createCampaignStateThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)
		};
	}

	/// <summary>
	/// Both branches request the same two threads and differ only in order, so returning to this
	/// scene always refreshes info and campaign state.
	/// </summary>
	public override NetworkThreadObject[] returnConnect()
	{
		if (m_tutorialCheck)
		{
			return new NetworkThreadObject[2]
			{
				createCampaignStateThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
				createColiseumInfoThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)
			};
		}
		return new NetworkThreadObject[2]
		{
			createColiseumInfoThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			createCampaignStateThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)
		};
	}

	public override void init()
	{
		restart();
	}

	/// <summary>
	/// Loads the button animations, then rebuilds the display state from m_info and m_temp. Call it
	/// after the info reply has arrived if the values should be current.
	/// </summary>
	public override void restart()
	{
		m_useful.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo.bytes");
		SpriteAnimeObject returnAnime = new SpriteAnimeObject();
		returnAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		returnAnime.ChangeSeq(4);
		m_return.setSpriteAnime(returnAnime);
		m_return.Pos.Set(630f, 380f, 0f);
		m_return.noTouchIndex = 4;
		m_return.onTouchIndex = 5;
		m_return.Width = 80f;
		m_return.Height = 80f;
		m_return.m_touchSe = 3;
		SpriteAnimeObject searchAnime = new SpriteAnimeObject();
		searchAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		searchAnime.ChangeSeq(0);
		m_search.Pos.Set(630f, 80f, 0f);
		m_search.setSpriteAnime(searchAnime);
		m_search.noTouchIndex = 0;
		m_search.onTouchIndex = 1;
		m_search.Width = 80f;
		m_search.Height = 80f;
		m_search.m_touchSe = 4;
		SpriteAnimeObject eventAnime = new SpriteAnimeObject();
		eventAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo.bytes");
		eventAnime.ChangeSeq(31);
		eventAnime.m_scale.Set(0.974f, 0.974f, 0.974f);
		m_event.setSpriteAnime(eventAnime);
		m_event.Width = 615f;
		m_event.Height = 92f;
		m_event.Text = "活動Banner";
		m_event.Pos.Set(0f, 370f, 0f);
		m_event.m_touchSe = 4;
		// Both touch states use sequence 31, so the banner looks the same when pressed.
		m_event.noTouchIndex = (m_event.onTouchIndex = 31);
		m_info.initSaveData();
		// Thumbnail of the leader unit taken from the saved force data, drawn at the left of the
		// screen.
		path = GameParameter.createUnitThumbnailPath(m_info.getLeaderID(), false);
		if (m_temp != null)
		{
			get_colosseum_info_R info = m_temp;
			m_winNum = info.win;
			m_bonus = info.next_win;
			// An empty next_item array sets a fixed fallback name instead of a card name. Only the
			// first item's card name is used.
			if (info.next_item.Length > 0)
			{
				m_bonusName = PresentData.createObject(info.next_item[0]).createObject().m_cardName;
			}
			else
			{
				m_bonusName = "無";
			}
			// The time string is read as three two-digit fields from its first six characters, so
			// it needs at least six digit characters. For example, "013005" gives a TimeSpan of 1
			// h 30 min 5 s.
			char[] timeChars = info.time.ToArray();
			int hours = int.Parse(new string(timeChars, 0, 2));
			int minutes = int.Parse(new string(timeChars, 2, 2));
			int seconds = int.Parse(new string(timeChars, 4, 2));
			m_time = new TimeSpan(hours, minutes, seconds);
		}
		// Starts the countdown clock here, so time spent before restart is not subtracted.
		m_startTime = DateTime.Now;
		// With no bonus pending, the bonus line is neither measured nor drawn.
		if (m_bonus > 0)
		{
			fontsize = ValteRio2DManager.getStringSafeSize_Width("還有" + m_bonus + "勝利【" + m_bonusName + "】獲得！");
			fontsize *= 0.1f;
		}
	}

	/// <summary>
	/// Per-frame logic. The tutorial flag comes first, then a running banner tap animation, and
	/// only after both are ruled out come the countdown and button input.
	/// </summary>
	public override void main(ValteRioInput input)
	{
		if (m_wait)
		{
			return;
		}
		if (m_tutorial)
		{
			m_manager.clearAddScene(new TutorialCoMain(m_manager));
		}
		else if (m_event_tap != null)
		{
			// Input is ignored until the tap animation finishes. Only then does the web menu open
			// with the campaign's event ID.
			if (m_event_tap.isEnd())
			{
				m_event_tap = null;
				m_manager.addSubScene(new WebMenu(false, m_manager, NetworkConnectList.G_COLOSSEUM, m_eventID));
			}
		}
		else
		{
			// The countdown is paused while the tap animation plays. Since m_startTime is not
			// reset then, the paused span is subtracted on the next counting frame, so no time is
			// lost.
			m_time -= DateTime.Now - m_startTime;
			m_startTime = DateTime.Now;
			// The return button and the device back key both leave the scene.
			if (m_return.isTouchUp(input) || input.isBackKey())
			{
				m_manager.popScene();
			}
			else if (m_search.isTouchUp(input))
			{
				// The remaining time goes to the match-up list as it stands at the moment of the
				// tap.
				m_manager.addSubScene(new MatchUpList(m_manager, m_time));
			}
			else if (m_isEvent && m_event.isTouchUp(input))
			{
				// The tap animation uses sequence 33 at the banner's position and scale. While it
				// exists, main blocks other input.
				m_event_tap = new SpriteAnimeObject();
				m_event_tap.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo.bytes");
				m_event_tap.ChangeSeq(33);
				m_event_tap.m_scale.Set(0.974f, 0.974f, 0.974f);
				m_event_tap.m_pos.Set(m_event.Pos.x, m_event.Pos.y, m_event.Pos.z);
			}
		}
	}

	public override void draw()
	{
		if (!m_wait && !m_tutorial)
		{
			ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_gcolo.png", 0f, 0f, 720f, 480f);
			m_useful.drawSetSequenceAndTime(11, 0f, Matrix44.createScale(0.975f, 0.975f, 1f));
			m_useful.drawSetSequenceAndTime(20, 0f, Matrix44.createTranslate(0f, 90f, 0f));
			m_useful.drawSetSequenceAndTime(22, 0f, Matrix44.createTranslate(0f, 145f, 0f));
			m_useful.drawSetSequenceAndTime(28, 0f, Matrix44.createTranslate(-5f, 250f, 0f));
			ValteRio2DManager.drawSprite(path, 0f, 0f, 88f, 88f, 0f, Matrix44.createTranslate(8f, 148f, 0f));
			ValteRio2DManager.drawText(ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level), 123f, 104f, 0f, Color.white, 10f, 10f);
			ValteRio2DManager.drawText(ColosseumParam.getClassLevel(GlobalDatas.m_userdata.m_colosseum_level).ToString(), 273f, 104f, 0f, Color.white, 10f, 10f);
			ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_coliseum + "張", 530f, 105f, 0f, Color.white, 14f, 14f);
			ValteRio2DManager.drawText(m_info.getUnitNum().ToString(), 280f, 172f, 0f, Color.white, 14f, 14f, TextAnchor.MiddleLeft);
			ValteRio2DManager.drawText(m_info.getAttack().ToString(), 490f, 172f, 0f, Color.white, 14f, 14f, TextAnchor.MiddleLeft);
			ValteRio2DManager.drawText(m_info.getDefense().ToString(), 490f, 218f, 0f, Color.white, 14f, 14f, TextAnchor.MiddleLeft);
			// Sequences 0 to 9 are drawn as digits matching their number. A zero win count draws
			// sequence 29 instead.
			if (m_winNum == 0)
			{
				m_useful.drawSetSequenceAndTime(29, 0f, Matrix44.createTranslate(180f, 270f, 0f));
			}
			else if (m_winNum < 10)
			{
				m_useful.drawSetSequenceAndTime((short)m_winNum, 0f, Matrix44.createTranslate(180f, 270f, 0f));
			}
			else
			{
				// The count is passed through Common.MIN with 99, then split into tens and ones.
				// For example, 27 draws sequence 2 at x 180 and sequence 7 at x 210.
				int win = Common.MIN(99, m_winNum);
				m_useful.drawSetSequenceAndTime((short)(win / 10), 0f, Matrix44.createTranslate(180f, 270f, 0f));
				m_useful.drawSetSequenceAndTime((short)(win % 10), 0f, Matrix44.createTranslate(210f, 270f, 0f));
			}
			// Each digit character becomes a sequence index by subtracting '0' (48). For example,
			// 5 minutes formats as "05" and draws sequences 0 and 5. Sequence 10 is drawn between
			// the groups.
			if (m_time.TotalSeconds > 0.0)
			{
				string hourText = Common.MAX(0, m_time.Hours).ToString();
				string minText = $"{Common.MAX(0, m_time.Minutes):00}";
				string secText = $"{Common.MAX(0, m_time.Seconds):00}";
				m_useful.drawSetSequenceAndTime((short)(hourText.ToCharArray()[0] - 48), 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(400f, 270f, 0f));
				m_useful.drawSetSequenceAndTime(10, 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(425f, 270f, 0f));
				m_useful.drawSetSequenceAndTime((short)(minText.ToCharArray()[0] - 48), 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(450f, 270f, 0f));
				m_useful.drawSetSequenceAndTime((short)(minText.ToCharArray()[1] - 48), 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(475f, 270f, 0f));
				m_useful.drawSetSequenceAndTime(10, 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(500f, 270f, 0f));
				m_useful.drawSetSequenceAndTime((short)(secText.ToCharArray()[0] - 48), 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(525f, 270f, 0f));
				m_useful.drawSetSequenceAndTime((short)(secText.ToCharArray()[1] - 48), 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(550f, 270f, 0f));
			}
			else
			{
				// When the countdown has run out or gone negative, every digit slot shows sequence
				// 29 in place of a number.
				m_useful.drawSetSequenceAndTime(29, 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(400f, 270f, 0f));
				m_useful.drawSetSequenceAndTime(10, 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(425f, 270f, 0f));
				m_useful.drawSetSequenceAndTime(29, 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(450f, 270f, 0f));
				m_useful.drawSetSequenceAndTime(29, 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(475f, 270f, 0f));
				m_useful.drawSetSequenceAndTime(10, 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(500f, 270f, 0f));
				m_useful.drawSetSequenceAndTime(29, 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(525f, 270f, 0f));
				m_useful.drawSetSequenceAndTime(29, 0f, Matrix44.createScale(0.9f, 0.9f, 1f) * Matrix44.createTranslate(550f, 270f, 0f));
			}
			// Five pieces in alternating colours are drawn from one left-anchored point, all at
			// the size measured in restart.
			if (m_bonus > 0)
			{
				ValteRioFontSystem.ValteRioStringData[] sArray = new ValteRioFontSystem.ValteRioStringData[5]
				{
					ValteRioFontSystem.ValteRioStringData.createObject("還有", fontsize, Color.white),
					ValteRioFontSystem.ValteRioStringData.createObject(m_bonus + "勝", fontsize, Color.yellow),
					ValteRioFontSystem.ValteRioStringData.createObject("獲得", fontsize, Color.white),
					ValteRioFontSystem.ValteRioStringData.createObject("【" + m_bonusName + "】", fontsize, Color.yellow),
					ValteRioFontSystem.ValteRioStringData.createObject("！", fontsize, Color.white)
				};
				ValteRio2DManager.drawText(70f, 330f, -1f, TextAnchor.MiddleLeft, sArray);
			}
			// The banner and its tap animation appear only when the campaign reply reports an
			// event. The tap animation advances here in draw, while main polls it for its end.
			if (m_isEvent)
			{
				m_event.draw();
				if (m_event_tap != null)
				{
					m_event_tap.Update();
					m_event_tap.Draw();
				}
			}
			m_search.draw();
			m_return.draw();
		}
	}

	/// <summary>
	/// Requests colosseum info for the saved user ID. Success stores a non-null reply in m_temp for
	/// restart to apply. Both success and error clear m_wait.
	/// </summary>
	private NetworkThreadObject createColiseumInfoThread(bool dummy = true)
	{
		return new NetworkThreadObject(delegate
		{
			return new get_colosseum_info_Q
			{
				user_id = LocalSaveData.getUserID()
			};
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r)
		{
			m_wait = false;
			if (r != null)
			{
				get_colosseum_info_R temp = (get_colosseum_info_R)r;
				m_temp = temp;
			}
		}), m_manager.createErrorCall(delegate
		{
			m_wait = false;
			return;
		}), dummy, 200, 0);
	}

	private NetworkThreadObject createTutrialEndCheckThread(bool dummy = true)
	{
		// If local save data already marks the tutorial as finished, no request is sent. The info
		// and campaign threads are queued instead, and the delegate returns null.
		return new NetworkThreadObject(delegate
		{
			if (LocalSaveData.m_tutorialGcoroEnd == 1)
			{
				m_manager.addConnectObject(createColiseumInfoThread(dummy), createCampaignStateThread(dummy));
				return null;
			}
			return new get_tutorial_end_colosseum_Q
			{
				user_id = LocalSaveData.getUserID()
			};
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r)
		{
			if (r != null)
			{
				get_tutorial_end_colosseum_R endCheck = (get_tutorial_end_colosseum_R)r;
				// A zero flag means the tutorial is still to be played. m_wait is cleared so main
				// can act on m_tutorial.
				if (endCheck.flag == 0)
				{
					m_wait = false;
					m_tutorial = true;
				}
				else
				{
					// A nonzero flag schedules saving the finished mark locally through the scene
					// manager's callback list, so later entries skip the server check. The static
					// flag is also cleared, and the real requests are queued.
					ValteRioSceneManager.m_callBack.Add(new ValteRioSceneManager.CallBack(delegate
					{
						LocalSaveData.m_tutorialGcoroEnd = 1;
						LocalSaveData.save_file();
					}));
					m_tutorialCheck = false;
					m_manager.addConnectObject(createColiseumInfoThread(dummy), createCampaignStateThread(dummy));
				}
			}
			else
			{
				m_wait = false;
			}
		}), m_manager.createErrorCall(delegate
		{
			m_wait = false;
			return;
		}), dummy, 200, 0);
	}

	private NetworkThreadObject createCampaignStateThread(bool dummy = true)
	{
		return new NetworkThreadObject(delegate
		{
			get_campaign_state_Q query = new get_campaign_state_Q();
			query.user_id = LocalSaveData.getUserID();
			query.flag = 0;
			return query;
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r)
		{
			// A null reply is replaced with an empty one, so the event flag and ID are still reset
			// from a fresh object. An error leaves them unchanged.
			if (r == null)
			{
				get_campaign_state_R empty = new get_campaign_state_R();
				r = empty;
			}
			get_campaign_state_R campaignState = (get_campaign_state_R)r;
			GameEventObject gameEventObject = GameEventObject.createObject(campaignState);
			m_isEvent = gameEventObject.isGColoEvent();
			m_eventID = gameEventObject.getGColoEventID();
		}), m_manager.createErrorCall(delegate
		{
			return;
		}), dummy, 200, 0);
	}
}
