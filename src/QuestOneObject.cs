/*
 * Builds and runs one entry in a quest list: a tree of text and animation objects under qo_base, a
 * tap area and an optional timer drawer. createObject fills the flags and quest data, calls init
 * to link the objects, then picks the animation sequences for the lock state, the quest number
 * digits and the offer style. Each frame, main advances the animations and watches for a tap; a
 * tap plays a sound and starts the effect animation. When the effect ends, a locked quest shows a
 * popup with openText, while an open quest sets next. The caller then calls nextScene, which
 * pushes QuestDetailsScene once.
 */
using static PrilaLio.GameConnectProt;
using static Guerrilla;
using ValteRio;
using ValteRio.Math;

public class QuestOneObject
{
	public delegate void CallBack();

	/// <summary>
	/// Root of the tree, so moving it moves the whole entry.
	/// </summary>
	public ValteRio_Object QuestObject = new ValteRio_Object(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f);

	public ValteRio_TextObject qo_title = new ValteRio_TextObject(new Vector3(195f, 34f, 0f), new Vector3(1f, 1f, 1f), 0f, "關卡名稱", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(9f, 9f), UnityEngine.TextAnchor.MiddleCenter);

	public ValteRio_TextObject qo_entext = new ValteRio_TextObject(new Vector3(245f, 11f, 0f), new Vector3(1f, 1f, 1f), 0f, "EN消耗", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(9f, 9f), UnityEngine.TextAnchor.MiddleCenter);

	public ValteRio_AnimeObject qo_base = new ValteRio_AnimeObject(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 0, 1f, true);

	public ValteRio_AnimeObject qo_base_new = new ValteRio_AnimeObject(new Vector3(-60f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 6, 1f, true);

	public ValteRio_AnimeObject qo_base_clear = new ValteRio_AnimeObject(new Vector3(-25f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 5, 1f, true);

	/// <summary>
	/// Ones digit of the quest number; init makes it the parent of the tens and hundreds digits,
	/// which sit 13 and 26 units to its left.
	/// </summary>
	public ValteRio_AnimeObject qo_base_number1 = new ValteRio_AnimeObject(new Vector3(96f, 4f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 44, 1f, true);

	public ValteRio_AnimeObject qo_base_number3 = new ValteRio_AnimeObject(new Vector3(-26f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 44, 1f, true);

	public ValteRio_AnimeObject qo_base_number2 = new ValteRio_AnimeObject(new Vector3(-13f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 44, 1f, true);

	public ValteRio_AnimeObject qo_base_effect = new ValteRio_AnimeObject(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 4, 1f, true);

	/// <summary>
	/// Tap area relative to qo_base, given as a four-point polygon.
	/// </summary>
	public ValteRio_UnityTouchState qo_quest_touchState = new ValteRio_UnityTouchState(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(200f, 25f), -1, new UnityEngine.Vector2[]
	{
		new UnityEngine.Vector2(15f, 0f),
		new UnityEngine.Vector2(395f, 0f),
		new UnityEngine.Vector2(380f, 50f),
		new UnityEngine.Vector2(0f, 50f)
	});

	public bool qo_clear_flag;

	/// <summary>
	/// Set by createObject to 0 (not cleared), 3 (cleared) or 4 (hard cleared), and checked by draw
	/// and nextScene.
	/// </summary>
	public byte qo_free_flag;

	public bool qo_new_flag;

	public bool qo_number2_flag;

	public ValteRio_TextObject qo_title_bk;

	public bool qo_effect_flag;

	public bool qo_number3_flag;

	/// <summary>
	/// Blocks new taps from the moment a tap lands until its effect animation ends.
	/// </summary>
	private bool wait;

	/// <summary>
	/// Chooses what happens when the effect ends: next scene if true, unlock-condition popup if
	/// false.
	/// </summary>
	private bool open;

	private string openText = string.Empty;

	/// <summary>
	/// Set when the effect ends on an open quest or by nextSceneGo, and cleared by nextScene.
	/// </summary>
	private bool next;

	public stage_info_base_param quest;

	/// <summary>
	/// Stays null when Connect.getObject returns none or quest is null, and every use checks for
	/// that.
	/// </summary>
	private Drawer m_time;

	public bool isWait()
	{
		return this.qo_effect_flag;
	}

	/// <summary>
	/// Adds 24 units when a timer drawer is attached, and 0 otherwise.
	/// </summary>
	public float getAddOffset()
	{
		return (this.m_time == null) ? 0f : 24f;
	}

	/// <summary>
	/// Must run after quest and qo_entext.text are set, because the timer's offset depends on both.
	/// </summary>
	public void init()
	{
		this.qo_title.root = this.qo_base;
		this.qo_base.root = this.QuestObject;
		this.qo_base_new.root = this.qo_base;
		this.qo_base_clear.root = this.qo_base;
		this.qo_base_number1.root = this.qo_base;
		this.qo_base_number3.root = this.qo_base_number1;
		this.qo_base_number2.root = this.qo_base_number1;
		this.qo_base_effect.root = this.qo_base;
		this.qo_quest_touchState.root = this.qo_base;
		this.qo_entext.root = this.qo_base;
		if (this.quest != null)
		{
			// The EN text is empty for offer quests, and those get the timer at (-50, 20) instead
			// of (-5, 16).
			if (this.qo_entext.text == string.Empty)
			{
				this.m_time = Connect.getObject(this.quest.id, -50f, 20f);
			}
			else
			{
				this.m_time = Connect.getObject(this.quest.id, -5f, 16f);
			}
			if (this.m_time != null)
			{
				// Parenting the timer to the title makes it follow the title, including the offer
				// repositioning.
				this.m_time.qd_time.root = this.qo_title;
			}
		}
	}

	public void main(ValteRioInput input)
	{
		this.qo_base.main(null);
		if (this.qo_new_flag)
		{
			this.qo_base_new.main(null);
		}
		if (this.qo_clear_flag)
		{
			this.qo_base_clear.main(null);
		}
		this.qo_base_number1.main(null);
		if (this.m_time != null)
		{
			this.m_time.main();
		}
		if (this.qo_number3_flag)
		{
			this.qo_base_number3.main(null);
		}
		if (this.qo_number2_flag)
		{
			this.qo_base_number2.main(null);
		}
		if (this.qo_effect_flag)
		{
			this.qo_base_effect.main(null);
			// Resetting the effect makes the next tap replay it from the start.
			if (this.qo_base_effect.isEnd())
			{
				this.qo_effect_flag = false;
				this.wait = false;
				this.qo_base_effect.reset();
				if (!this.open)
				{
					CautionObject2Quest.createAddObject(null, new ValteRioFontSystem.ValteRioStringData[]
					{
						ValteRioFontSystem.ValteRioStringData.createObject("滿足下方的條件後、任務將被開放。\n\n", 1f, UnityEngine.Color.white),
						ValteRioFontSystem.ValteRioStringData.createObject(this.openText, 1f, UnityEngine.Color.yellow)
					});
				}
				else
				{
					this.next = true;
				}
			}
		}
		// While wait is true, taps are ignored, so a double tap cannot start a second effect.
		if (!this.wait && this.qo_quest_touchState.isTouchUp(input))
		{
			this.qo_effect_flag = true;
			this.wait = true;
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
	}

	/// <summary>
	/// Clear badge rule: with difficulty_flag 0 it is drawn for free flag 3 or 4, and with 1 only
	/// for 4. Example: a quest with flag 3 shows the badge at difficulty 0 but not at 1. Other
	/// difficulty values never show it.
	/// </summary>
	public void draw(int difficulty_flag = 0)
	{
		if (this.qo_title_bk != null)
		{
			this.qo_title_bk.draw();
		}
		this.qo_title.draw();
		this.qo_entext.draw();
		this.qo_base.draw();
		if (this.qo_new_flag)
		{
			this.qo_base_new.draw();
		}
		if (this.qo_clear_flag)
		{
			if (difficulty_flag == 1 && this.qo_free_flag == 4)
			{
				this.qo_base_clear.draw();
			}
			else if (difficulty_flag == 0 && this.qo_free_flag >= 3)
			{
				this.qo_base_clear.draw();
			}
		}
		this.qo_base_number1.draw();
		if (this.qo_number3_flag)
		{
			this.qo_base_number3.draw();
		}
		if (this.qo_number2_flag)
		{
			this.qo_base_number2.draw();
		}
		if (this.qo_effect_flag)
		{
			this.qo_base_effect.draw();
		}
		if (this.m_time != null)
		{
			this.m_time.draw();
		}
	}

	public bool isNextScene()
	{
		return this.next;
	}

	/// <summary>
	/// Skips the tap effect by forcing next before delegating.
	/// </summary>
	public bool nextSceneGo(get_quest_player_num_R p)
	{
		this.next = true;
		return this.nextScene(p);
	}

	/// <summary>
	/// Returns false unless next is set, and clears next, so each request pushes one details scene.
	/// </summary>
	public bool nextScene(get_quest_player_num_R p)
	{
		if (!this.next)
		{
			return false;
		}
		this.next = false;
		stage_save_data stage_save_data = new stage_save_data
		{
			stage_id = this.quest.id,
			stage_free_flag = (byte)((!this.qo_clear_flag) ? 2 : 3)
		};
		int num = 0;
		// Linear search for this quest's id in the response; the player count stays 0 if the id is
		// absent.
		for (int i = 0; i < p.quest.Length; i++)
		{
			if (p.quest[i] == this.quest.id)
			{
				num = p.player_num[i];
				break;
			}
		}
		MenuScene.m_instance.addSubScene(new QuestDetailsScene(MenuScene.m_instance, this.quest, this.qo_clear_flag, num, this.qo_new_flag, this.qo_free_flag == 4));
		return true;
	}

	/// <summary>
	/// Factory that sets the fields init depends on before calling it, then sets up the visuals.
	/// </summary>
	public static QuestOneObject createObject(string name, int id, bool clear, bool f, bool open, string openquest, int en, stage_info_base_param p, bool hard_clear, bool offer = false)
	{
		QuestOneObject questOneObject = new QuestOneObject();
		questOneObject.qo_new_flag = f;
		questOneObject.qo_clear_flag = clear;
		// hard_clear wins over clear: hard_clear gives 4, clear alone gives 3, and neither gives
		// 0.
		questOneObject.qo_free_flag = (byte)((!hard_clear) ? ((!clear) ? 0 : 3) : 4);
		questOneObject.open = open;
		questOneObject.openText = openquest;
		questOneObject.quest = p;
		questOneObject.qo_entext.text = ((!offer) ? ("EN消耗" + en) : string.Empty);
		questOneObject.init();
		if (!open)
		{
			// Locked quests use sequence 2, which matches the unselected locked state in
			// setSellect.
			questOneObject.qo_base.anim.ChangeSeq(2);
		}
		// Digit sequences start at 44. For id 123, the ones digit uses 47, the tens 46 and the
		// hundreds 45. For id 7, only the ones digit is shown.
		questOneObject.qo_base_number1.anim.ChangeSeq((short)(44 + id % 10));
		if (id > 9)
		{
			questOneObject.qo_number2_flag = true;
			questOneObject.qo_base_number2.anim.ChangeSeq((short)(44 + id % 100 / 10));
		}
		if (id > 99)
		{
			questOneObject.qo_number3_flag = true;
			questOneObject.qo_base_number3.anim.ChangeSeq((short)(44 + id / 100));
		}
		questOneObject.qo_title.text = name;
		// One size is used for both font axes, so the title scales evenly to fit the width.
		float stringSafeSize_Width = ValteRio2DManager.getStringSafeSize_Width(name, 10f, 260f);
		questOneObject.qo_title.font.x = stringSafeSize_Width;
		questOneObject.qo_title.font.y = stringSafeSize_Width;
		// Offer entries use base sequence 1, drop the EN text and move the title. They also add a
		// black copy one unit right and down, drawn before the title as a shadow.
		if (offer)
		{
			questOneObject.qo_base.anim.ChangeSeq(1);
			questOneObject.qo_title_bk = new ValteRio_TextObject(new Vector3(246f, 15f, 0f), new Vector3(1f, 1f, 1f), 0f, name, new UnityEngine.Color(0f, 0f, 0f, 1f), new UnityEngine.Vector2(stringSafeSize_Width, stringSafeSize_Width), UnityEngine.TextAnchor.MiddleCenter);
			questOneObject.qo_title_bk.root = questOneObject.qo_title.root;
			questOneObject.qo_title.pos.set(245f, 14f, 0f);
			questOneObject.qo_entext.text = string.Empty;
		}
		// Open, non-offer, hard-cleared quests switch the clear badge to sequence 73.
		if (open && !offer && questOneObject.qo_clear_flag && questOneObject.qo_free_flag == 4)
		{
			ValteRioDebugLogSystem.debugLog("q.qo_clear_flag :" + questOneObject.qo_clear_flag);
			ValteRioDebugLogSystem.debugLog("q.qo_free_flag :" + questOneObject.qo_free_flag);
			questOneObject.qo_base_clear.anim.ChangeSeq(73);
		}
		return questOneObject;
	}

	/// <summary>
	/// Base sequences: an open quest uses 1 when selected and 0 when not; a locked quest uses 3 and
	/// 2.
	/// </summary>
	public void setSellect(bool f)
	{
		if (f)
		{
			this.qo_base.anim.ChangeSeq((short)((!this.open) ? 3 : 1));
		}
		else
		{
			this.qo_base.anim.ChangeSeq((short)((!this.open) ? 2 : 0));
		}
	}
}
