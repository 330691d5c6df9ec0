/*
 * Drives a popup that shows the stats of one mobile suit, ship or character, with an up button, a
 * centre button and a close button. A createObject factory calls setup, which builds the content
 * from an id string or a MachineParameter; createIcon then picks the background sequence and the
 * thumbnail. The caller runs exec and draw each frame. exec moves MODE from INIT through the
 * slide-in to FAST_MAIN, turns a touch into a press animation that fires a callback when it ends,
 * and positions everything by the shared m_basePos offset. exitForcing slides the popup out and
 * leads to MODE.END, which endCheck reports.
 */
using UnityEngine;
using System;

/// <summary>
/// ＭＳ・戦艦・角色の詳細ポップアップ。上ボタン、中央ボタン、閉じるボタンを持ち、スライドして入り、
/// タッチを待ち、スライドして出る（DetaileObject4の機体・角色版）
/// </summary>
public class DetaileObject3
{
	/// <summary>
	/// ボタンの位置（ポップアップの原点から）：上、中央
	/// </summary>
	public UnityEngine.Vector3[] ButtonPos =
	{
		new UnityEngine.Vector3(520f, 330f, 0f),
		new UnityEngine.Vector3(380f, 330f, 0f),
	};

	/// <summary>
	/// 開始動作パターン
	/// </summary>
	public enum START
	{
		/// <summary>
		/// FADE gets no slide-in animation in exec, and exitForcing sends it out upward through its
		/// default case, the same way as SLIDE_UP.
		/// </summary>
		FADE,
		SLIDE_UP,
		SLIDE_DOWN,
		SLIDE_LEFT,
		SLIDE_RIGHT,
		END,
	}

	/// <summary>
	/// INDEX_* は所持データのitem_id（見つからなければマスタID）、ID_* はマスタID、MECHA/SHIP/CHARA はitem_id、
	/// MASHINE_* と FORCE_* は MachineParameter から表示する
	/// </summary>
	public enum DATATYPE
	{
		INDEX_UNIT,
		INDEX_WARSHIP,
		INDEX_CHARA,
		ID_UNIT,
		ID_WARSHIP,
		ID_CHARA,
		MASHINE_UNIT,
		MASHINE_CHARA,
		MASHINE_SHIP,
		FORCE_MECHA,
		FORCE_SHIP,
		MECHA,
		SHIP,
		CHARA,
		END,
	}

	/// <summary>
	/// exec moves INIT to FAST_STRAT on the first frame and FAST_STRAT to FAST_MAIN when the
	/// slide-in ends. FORCING_END and PROCESS_END both wait for the slide-out and then become END.
	/// </summary>
	public enum MODE
	{
		INIT,
		FAST_STRAT,
		FAST_MAIN,
		FAST_END,
		FAST_NEXT,
		FORCING_END,
		PROCESS_END,
		END,
	}

	/// <summary>
	/// END hides the up button: isButton(0) returns false, so draw skips the button and exec
	/// ignores touches on it.
	/// </summary>
	public enum UP_BUTTON
	{
		END,
		REMOVE,
		DECIDE,
	}

	/// <summary>
	/// END hides the centre button in the same way through isButton(1). OP_REMOVE selects sequence
	/// 34 and any other value selects 35.
	/// </summary>
	public enum CENTER_BUTTON
	{
		END,
		OP_REMOVE,
		OP_SELECT,
	}

	/// <summary>
	/// Callbacks are stored in m_callbacks in the order up, centre, close, and that index is the
	/// value kept in m_button_action.
	/// </summary>
	public delegate void Callback();

	public ValteRioTouchButton m_button1 = new ValteRioTouchButton();
	/// <summary>
	/// This is the centre button, drawn at ButtonPos[1].
	/// </summary>
	public ValteRioTouchButton m_dismantlingbutton = new ValteRioTouchButton();
	public ValteRioTouchButton m_close = new ValteRioTouchButton();

	//背景
	SpriteAnimeObject m_base_anim = new SpriteAnimeObject();
	//アニメマネージャー
	ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();
	//ベース座標
	TransObject m_basePos = new TransObject();

	/// <summary>
	/// The START value is kept so that exitForcing leaves on the same side the popup slid in from.
	/// </summary>
	int m_startWork;
	public int m_mode;
	protected int m_type;
	UnityEngine.Vector3 m_pos;
	/// <summary>
	/// Byte copies of the UP_BUTTON and CENTER_BUTTON values, compared against END in isButton.
	/// </summary>
	byte m_upbutton;
	byte m_centerbutton;

	/// <summary>
	/// Always an array of three once setup has run. Individual slots may be null.
	/// </summary>
	public Callback[] m_callbacks = null;

	/// <summary>
	/// 表示する中身。MS・戦艦は m_unit、角色は m_chara。MASHINE_* と FORCE_* は m_machine の合計値を出す
	/// </summary>
	protected UnitObject m_unit = null;
	protected CharaObject m_chara = null;
	protected MachineParameter m_machine = null;
	/// <summary>
	/// Shown as " +n" after the unit name when above zero. Characters never show it.
	/// </summary>
	byte m_strengthen;
	/// <summary>
	/// Only adds a label to the unit's Lv line.
	/// </summary>
	bool m_superLimitBreak;

	/// <summary>
	/// 比較する前の状態（fluctuation*で設定。強化・超限界突破の後に増えた分を出す）
	/// </summary>
	UnitObject m_beforeUnit = null;
	CharaObject m_beforeChara = null;

	ThumbnailObject m_icon = null;

	/// <summary>
	/// 押した状態。
	/// </summary>
	public SpriteAnimeObject m_push_anim = null;
	/// <summary>
	/// 0 is up, 1 is centre and 2 is close. It is read when m_push_anim ends, then reset to 0.
	/// </summary>
	byte m_button_action;

	/// <summary>
	/// Every button gets one sequence for both its touched and untouched states, so a press shows
	/// no sprite swap; the visible feedback is m_push_anim, started in exec.
	/// </summary>
	public DetaileObject3()
	{
		m_mode = (int)MODE.INIT;

		SpriteAnimeObject sao_0 = new SpriteAnimeObject();
		sao_0.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
		sao_0.ChangeSeq(25);
		m_button1.Width = 90f;
		m_button1.Height = 40f;
		m_button1.setSpriteAnime(sao_0);
		m_button1.noTouchIndex = 25;
		m_button1.onTouchIndex = 25;
		m_button1.m_touchSe = AppMain.OBJECT_SE.TOUCH_OK;

		SpriteAnimeObject sao_1 = new SpriteAnimeObject();
		sao_1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
		sao_1.ChangeSeq(35);
		m_dismantlingbutton.Width = 90f;
		m_dismantlingbutton.Height = 40f;
		m_dismantlingbutton.setSpriteAnime(sao_1);
		m_dismantlingbutton.noTouchIndex = 35;
		m_dismantlingbutton.onTouchIndex = 35;
		m_dismantlingbutton.m_touchSe = AppMain.OBJECT_SE.TOUCH_OK;

		m_base_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
		m_base_anim.ChangeSeq(23);
		m_base_anim.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		m_base_anim.m_pos = new Vector3(0f, 0f, 0f);

		SpriteAnimeObject salo_close = new SpriteAnimeObject();
		salo_close.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
		salo_close.ChangeSeq(0);
		salo_close.m_scale.Set(0.75f, 0.75f, 0.75f);
		m_close.setSpriteAnime(salo_close);
		m_close.noTouchIndex = 0;
		m_close.onTouchIndex = 0;
		m_close.m_touchSe = AppMain.OBJECT_SE.TOUCH_OK;
		m_close.Width = 45f;
		m_close.Height = 45f;
		// exec overwrites this position every frame with the same 640,70 offset added to the popup
		// and slide position.
		m_close.Pos.Set(640f, 70f, 0f);
	}

	/// <summary>
	/// 値（item_idかID）から作る。lv、level_cap、strengthen はIDから作る時に使う
	/// </summary>
	public static DetaileObject3 createObject(UnityEngine.Vector3 pos, START start, DATATYPE type, string value, UP_BUTTON upbutton, CENTER_BUTTON centerbutton, Callback call1, Callback call2, Callback call3, byte strengthen = 0, short lv = 1, int exp = 0, byte level_cap = 0, bool super_limit_break = false)
	{
		DetaileObject3 obj = new DetaileObject3();
		obj.setup(pos, start, type, value, upbutton, centerbutton, call1, call2, call3, strengthen, lv, exp, level_cap, super_limit_break);
		return obj;
	}

	/// <summary>
	/// 編成中の機体（MachineParameter）から作る
	/// </summary>
	public static DetaileObject3 createObject(MachineParameter machine, START start, DATATYPE type, UP_BUTTON upbutton, CENTER_BUTTON centerbutton, Callback call1, Callback call2, Callback call3)
	{
		DetaileObject3 obj = new DetaileObject3();
		obj.setup(machine, start, type, upbutton, centerbutton, call1, call2, call3);
		return obj;
	}

	/// <summary>
	/// setupCommon runs first and sets the button sequences. The content objects are built next,
	/// and createIcon reads them, so it must come last.
	/// </summary>
	protected void setup(UnityEngine.Vector3 pos, START start, DATATYPE type, string value, UP_BUTTON upbutton, CENTER_BUTTON centerbutton, Callback call1, Callback call2, Callback call3, byte strengthen, short lv, int exp, byte level_cap, bool super_limit_break)
	{
		setupCommon(pos, start, type, upbutton, centerbutton, call1, call2, call3);
		m_strengthen = strengthen;
		m_superLimitBreak = super_limit_break;

		// Kinds without a case here (MASHINE_*, FORCE_* and END) leave both m_unit and m_chara
		// null, so no icon and no stat lines are drawn.
		switch (type)
		{
			// INDEX_* and the plain MECHA, SHIP and CHARA kinds share one path. A value found in
			// save data builds from the saved card; otherwise lv, exp and level_cap feed an
			// unsaved object.
			case DATATYPE.INDEX_UNIT:
			case DATATYPE.MECHA:
				// 所持データに無い値はマスタIDとして読む（int.Parseは数字でない値で例外）
				m_unit = GlobalDatas.m_userdata.searchItemIDUnitSaveData(value) != null ? MSObject.createObject(value) : MSObject.createObjectNoSave(int.Parse(value), lv, exp, GameParameter.UNIT_TYPE.NORMAL_UNIT, level_cap);
				break;
			case DATATYPE.INDEX_WARSHIP:
			case DATATYPE.SHIP:
				m_unit = GlobalDatas.m_userdata.searchItemIDShipSaveData(value) != null ? WSObject.createObject(value) : WSObject.createObjectNoSave(int.Parse(value), lv, exp, GameParameter.UNIT_TYPE.NORMAL_UNIT, level_cap);
				break;
			case DATATYPE.INDEX_CHARA:
			case DATATYPE.CHARA:
				m_chara = GlobalDatas.m_userdata.searchItemIDCharaSaveData(value) != null ? CharaObject.createObject(value) : CharaObject.createObjectNoSave(int.Parse(value), lv, level_cap);
				break;
			// ID_* kinds skip the save data lookup entirely, so value is always parsed as a master
			// id.
			case DATATYPE.ID_UNIT:
				m_unit = MSObject.createObjectNoSave(int.Parse(value), lv, exp, GameParameter.UNIT_TYPE.NORMAL_UNIT, level_cap);
				break;
			case DATATYPE.ID_WARSHIP:
				m_unit = WSObject.createObjectNoSave(int.Parse(value), lv, exp, GameParameter.UNIT_TYPE.NORMAL_UNIT, level_cap);
				break;
			case DATATYPE.ID_CHARA:
				m_chara = CharaObject.createObjectNoSave(int.Parse(value), lv, level_cap);
				break;
		}
		createIcon();
	}

	/// <summary>
	/// The position is fixed at (0, 0, -5) whatever the caller wants. Only MASHINE_CHARA takes
	/// machine.m_chara; every other type takes machine.m_unit.
	/// </summary>
	protected void setup(MachineParameter machine, START start, DATATYPE type, UP_BUTTON upbutton, CENTER_BUTTON centerbutton, Callback call1, Callback call2, Callback call3)
	{
		setupCommon(new UnityEngine.Vector3(0, 0, -5f), start, type, upbutton, centerbutton, call1, call2, call3);
		m_machine = machine;
		if (type == DATATYPE.MASHINE_CHARA)
		{
			m_chara = machine.m_chara;
		}
		else
		{
			m_unit = machine.m_unit;
		}
		createIcon();
	}

	private void setupCommon(UnityEngine.Vector3 pos, START start, DATATYPE type, UP_BUTTON upbutton, CENTER_BUTTON centerbutton, Callback call1, Callback call2, Callback call3)
	{
		m_pos = pos;
		m_startWork = (int)start;
		m_type = (int)type;
		m_upbutton = (byte)upbutton;
		m_centerbutton = (byte)centerbutton;
		// The array is built with exactly three slots, so isButton and exec can index 0 to 2
		// without a length check.
		m_callbacks = new Callback[3] { call1, call2, call3 };

		// 上ボタン：外す 29、決定 25。中央ボタン：OP外す 34、OP選択 35
		short up = (short)(upbutton == UP_BUTTON.REMOVE ? 29 : 25);
		m_button1.noTouchIndex = m_button1.onTouchIndex = up;
		m_button1.m_object.ChangeSeq(up);
		short center = (short)(centerbutton == CENTER_BUTTON.OP_REMOVE ? 34 : 35);
		m_dismantlingbutton.noTouchIndex = m_dismantlingbutton.onTouchIndex = center;
		m_dismantlingbutton.m_object.ChangeSeq(center);
	}

	/// <summary>
	/// 背景（ＭＳ 23、角色 24、戦艦 22）とカード画像
	/// </summary>
	private void createIcon()
	{
		if (m_chara != null)
		{
			m_base_anim.ChangeSeq(24);
			m_icon = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_chara.getID()));
		}
		else if (m_unit != null && m_unit.isShip())
		{
			m_base_anim.ChangeSeq(22);
			m_icon = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(m_unit.getID()), true, 1);
		}
		else if (m_unit != null)
		{
			m_icon = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_unit.getID()));
			m_icon.setImageSize(100, 100);
		}
		if (m_icon != null)
		{
			// Switches off the thumbnail's own button, so the popup takes input only through its
			// three buttons.
			m_icon.m_button.m_active = false;
		}
	}

	/// <summary>
	/// With a before object set, draw appends "（+n）" to stats that grew. Without one, each stat is
	/// compared with itself and no increase shows. MS and WS objects both land in m_beforeUnit.
	/// </summary>
	public void fluctuationMSObject(MSObject before)
	{
		m_beforeUnit = before;
	}

	public void fluctuationWSObject(WSObject before)
	{
		m_beforeUnit = before;
	}

	public void fluctuationCharaObject(CharaObject before)
	{
		m_beforeChara = before;
	}

	/// <summary>
	/// A button counts only if its callback slot is non-null and its kind isn't END. Index 0 checks
	/// the up kind and any other index the centre kind. Example: DECIDE with call1 null gives
	/// false, so that button is neither drawn nor touchable.
	/// </summary>
	private bool isButton(int index)
	{
		if (m_callbacks == null || m_callbacks[index] == null)
		{
			return false;
		}
		return index == 0 ? m_upbutton != (byte)UP_BUTTON.END : m_centerbutton != (byte)CENTER_BUTTON.END;
	}

	/// <summary>
	/// 押下アニメの最中は入力もモードも止まり、アニメが終わってから選んだ動作をする。
	/// 閉じるは3番目のコールバックがあればそれを、無ければ自分で閉じる
	/// </summary>
	public void exec(ValteRioInput input, bool tutorial = false)
	{
		// While a press animation plays, the rest of exec is skipped, including the position
		// update at the end, so the popup holds still.
		if (m_push_anim != null)
		{
			if (m_push_anim.isEnd())
			{
				if (m_button_action == 0 || m_button_action == 1)
				{
					// Actions 0 and 1 are only queued after isButton has found their callback
					// non-null, so no null check is made here.
					m_callbacks[m_button_action]();
				}
				else if (m_button_action == 2)
				{
					if (m_callbacks != null && m_callbacks[2] != null)
					{
						m_callbacks[2]();
					}
					else
					{
						// With no close callback, the popup starts its own slide-out.
						this.exitForcing();
					}
				}
				// Clearing both fields lets the next exec call reach the mode switch again.
				m_button_action = 0;
				m_push_anim = null;
			}
			return;
		}

		switch (m_mode)
		{
			case (int)MODE.INIT:
				switch (m_startWork)
				{
					// Each slide starts the offset at the given point and moves it to 0,0 over 10
					// frames. For example, SLIDE_LEFT starts 900 to the left.
					case (int)START.SLIDE_UP: this.setAnimetionObject_pos(0f, -500f, 0f, 10, 0f, 0f, 0f); break;
					case (int)START.SLIDE_DOWN: this.setAnimetionObject_pos(0f, 500f, 0f, 10, 0f, 0f, 0f); break;
					case (int)START.SLIDE_LEFT: this.setAnimetionObject_pos(-900f, 0f, 0f, 10, 0f, 0f, 0f); break;
					case (int)START.SLIDE_RIGHT: this.setAnimetionObject_pos(900f, 0f, 0f, 10, 0f, 0f, 0f); break;
				}
				m_mode = (int)MODE.FAST_STRAT;
				break;
			case (int)MODE.FAST_STRAT:
				// update moves m_basePos through its link to the animation.
				m_animManager.update();
				if (m_animManager.isAllEnd())
				{
					m_mode = (int)MODE.FAST_MAIN;
				}
				break;
			case (int)MODE.FAST_MAIN:
				// 1フレームに1つだけ：上、中央、閉じるの順
				if (isButton(0) && m_button1.isTouchUp(input))
				{
					// m_mode doesn't change here. The callback fires later, from the top of exec,
					// once the press animation ends.
					startPushAnim("data/anim/list2.bytes", 1, m_button1.Pos, 0);
				}
				else if (isButton(1) && m_dismantlingbutton.isTouchUp(input))
				{
					startPushAnim("data/anim/list2.bytes", 1, m_dismantlingbutton.Pos, 1);
				}
				else if (m_close.isTouchUp(input))
				{
					startPushAnim("data/anim/close.bytes", 1, m_close.Pos, 2);
					// The press animation is shrunk to 0.75 to match the close sprite, which the
					// constructor scaled the same way.
					m_push_anim.m_scale.Set(0.75f, 0.75f, 1.0f);
				}
				break;
			// Both end modes wait for the slide-out animation queued by exitForcing.
			case (int)MODE.FORCING_END:
			case (int)MODE.PROCESS_END:
				m_animManager.update();
				if (m_animManager.isAllEnd())
				{
					m_mode = (int)MODE.END;
				}
				break;
		}

		// ボタンはスライドする m_basePos に付いて動く
		m_base_anim.m_pos.Set(m_pos.x + m_basePos.m_pos.x, m_pos.y + m_basePos.m_pos.y, 0f);
		m_base_anim.Update();
		m_button1.Pos.Set(m_pos.x + m_basePos.m_pos.x + ButtonPos[0].x, m_pos.y + m_basePos.m_pos.y + ButtonPos[0].y, m_pos.z);
		m_dismantlingbutton.Pos.Set(m_pos.x + m_basePos.m_pos.x + ButtonPos[1].x, m_pos.y + m_basePos.m_pos.y + ButtonPos[1].y, m_pos.z);
		m_close.Pos.Set(m_pos.x + m_basePos.m_pos.x + 640f, m_pos.y + m_basePos.m_pos.y + 70f, 0.0f);
		if (m_icon != null)
		{
			// The icon sits 60,110 from the popup origin and follows the slide like the buttons
			// do.
			m_icon.m_pos.Set(m_pos.x + m_basePos.m_pos.x + 60f, m_pos.y + m_basePos.m_pos.y + 110f);
		}
	}

	/// <summary>
	/// z comes from m_pos, not from pos. Calling this again replaces any earlier press animation.
	/// </summary>
	private void startPushAnim(string path, short seq, UnityEngine.Vector3 pos, byte action)
	{
		m_push_anim = new SpriteAnimeObject();
		m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + path);
		m_push_anim.ChangeSeq(seq);
		m_push_anim.m_pos.Set(pos.x, pos.y, m_pos.z);
		m_button_action = action;
	}

	/// <summary>
	/// scrollは縦のずれ（呼び出し側は0）
	/// </summary>
	public void draw(int scroll = 0)
	{
		// Nothing is drawn until the first exec has left INIT and queued the slide-in.
		if (m_mode == (int)MODE.INIT)
		{
			return;
		}
		m_base_anim.Draw();
		if (isButton(0))
		{
			m_button1.draw();
		}
		if (isButton(1))
		{
			m_dismantlingbutton.draw();
		}
		m_close.draw();
		if (m_push_anim != null)
		{
			// The press animation advances here in draw, not in exec, so exec only sees isEnd turn
			// true if draw is also called every frame.
			m_push_anim.Update();
			m_push_anim.Draw();
		}
		if (m_icon != null)
		{
			m_icon.draw();
		}

		// The stat column starts 260,100 from the popup origin. The second line is 30 below the
		// name line and each later line is 24 further down.
		float x = m_pos.x + m_basePos.m_pos.x + 260f;
		float y = m_pos.y + m_basePos.m_pos.y + 100f + scroll;
		if (m_chara != null)
		{
			drawLine(m_chara.getName(), "", x, y);
			drawLine("Lv", m_chara.getLevel() + "／" + m_chara.getLevelcap(), x, y += 30);
			drawLine("稀有度", m_chara.getRarity().ToString(), x, y += 24);
			drawLine("COST", m_chara.getCost().ToString(), x, y += 24);
			// Only the three power values are compared with m_beforeChara; defence, reaction and
			// arousal never show an increase.
			drawLine("近／攻撃", m_chara.getPower_Close() + diff(m_chara.getPower_Close(), m_beforeChara == null ? m_chara.getPower_Close() : m_beforeChara.getPower_Close()), x, y += 24);
			drawLine("中／攻撃", m_chara.getPower_Middle() + diff(m_chara.getPower_Middle(), m_beforeChara == null ? m_chara.getPower_Middle() : m_beforeChara.getPower_Middle()), x, y += 24);
			drawLine("遠／攻撃", m_chara.getPower_Far() + diff(m_chara.getPower_Far(), m_beforeChara == null ? m_chara.getPower_Far() : m_beforeChara.getPower_Far()), x, y += 24);
			drawLine("防禦", m_chara.getDefence().ToString(), x, y += 24);
			drawLine("反應", m_chara.getAbs().ToString(), x, y += 24);
			drawLine("覺醒", m_chara.getArousal().ToString(), x, y += 24);
		}
		else if (m_unit != null)
		{
			drawLine(m_unit.getName() + (m_strengthen > 0 ? " +" + m_strengthen : ""), "", x, y);
			drawLine("Lv", m_unit.getLevel() + (m_superLimitBreak ? "（超限界突破）" : ""), x, y += 30);
			drawLine("稀有度", m_unit.getRarity().ToString(), x, y += 24);
			drawLine("COST", m_unit.getCost().ToString(), x, y += 24);
			// With a machine, the first number shows the machine total but "（+n）" still comes from
			// the bare unit values. Example: machine HP 1500 with unit HP 1200 and before HP 1000
			// shows "1500（+200）".
			int hp = m_machine != null ? m_machine.getHP() : m_unit.getHp();
			int power = m_machine != null ? m_machine.getPower(null) : m_unit.getWeaponPower();
			int defence = m_machine != null ? m_machine.getDefence(null) : m_unit.getDefence();
			drawLine("HP", hp + diff(m_unit.getHp(), m_beforeUnit == null ? m_unit.getHp() : m_beforeUnit.getHp()), x, y += 24);
			drawLine("攻撃", power + diff(m_unit.getWeaponPower(), m_beforeUnit == null ? m_unit.getWeaponPower() : m_beforeUnit.getWeaponPower()), x, y += 24);
			drawLine("防禦", defence + diff(m_unit.getDefence(), m_beforeUnit == null ? m_unit.getDefence() : m_beforeUnit.getDefence()), x, y += 24);
			drawLine("武裝", m_unit.getWeaponName(), x, y += 24);
			if (m_unit.isShip())
			{
				drawLine("搭載COST", m_unit.getShipCost().ToString(), x, y += 24);
				drawLine("出擊數", m_unit.getShipDeployment().ToString(), x, y += 24);
			}
			else if (m_machine != null && m_machine.m_chara.getID() > 0)
			{
				drawLine("角色", m_machine.m_chara.getName(), x, y += 24);
			}
		}
		ValteRio2DManager.sendBuffer();
	}

	/// <summary>
	/// Only growth is shown: now 120 and before 100 gives "（+20）". Equal or lower values give an
	/// empty string.
	/// </summary>
	private static string diff(int now, int before)
	{
		return now > before ? "（+" + (now - before) + "）" : "";
	}

	/// <summary>
	/// Each text is drawn twice, a black copy one pixel right and down under the white one. Labels
	/// are left-aligned at x and values right-aligned at x+300.
	/// </summary>
	private void drawLine(string label, string value, float x, float y)
	{
		ValteRio2DManager.drawText(label, x + 1, y + 1, 0, Color.black, 12, 12, TextAnchor.UpperLeft);
		ValteRio2DManager.drawText(label, x, y, 0, Color.white, 12, 12, TextAnchor.UpperLeft);
		ValteRio2DManager.drawText(value, x + 301, y + 1, 0, Color.black, 12, 12, TextAnchor.UpperRight);
		ValteRio2DManager.drawText(value, x + 300, y, 0, Color.white, 12, 12, TextAnchor.UpperRight);
	}

	/// <summary>
	/// 処理終了検査。
	/// </summary>
	public bool endCheck()
	{
		return m_mode == (int)MODE.END;
	}

	/// <summary>
	/// 処理を強制的に終了させる。FADEは上へ抜ける
	/// </summary>
	public void exitForcing()
	{
		// Setting FORCING_END at once stops FAST_MAIN touch handling. The offset then animates
		// from 0,0 outward, the reverse of the slide-in: SLIDE_RIGHT enters from 900 right and
		// leaves to 900 right.
		this.m_mode = (int)MODE.FORCING_END;
		switch (m_startWork)
		{
			case (int)START.SLIDE_DOWN: this.setAnimetionObject_pos(0f, 0f, 0f, 10, 0f, 500f, 0f); break;
			case (int)START.SLIDE_LEFT: this.setAnimetionObject_pos(0, 0, 0, 10, -900f, 0, 0); break;
			case (int)START.SLIDE_RIGHT: this.setAnimetionObject_pos(0f, 0f, 0f, 10, 900f, 0f, 0f); break;
			default: this.setAnimetionObject_pos(0f, 0f, 0f, 10, 0f, -500f, 0f); break;
		}
	}

	/// <summary>
	/// メニュー初期動作終了保證。
	/// </summary>
	public bool getInitMoveEnd()
	{
		// True only while in FAST_MAIN, so it turns false again as soon as an exit starts.
		return m_mode == (int)MODE.FAST_MAIN;
	}

	/// <summary>
	/// Queues one non-looping translation from (px,py,pz) to (ex,ey,ez), keyed at frame, whose
	/// result is written into m_basePos.
	/// </summary>
	private void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez)
	{
		ValteRioAnimetionObject animObj = new ValteRioAnimetionObject(new ValteRio.Math.Vector4(px, py, pz, 1.0f)
															, new ValteRio.Math.Vector4(0.0f, 0.0f, 0.0f, 0.0f)
															, new ValteRio.Math.Vector4(1.0f, 1.0f, 1.0f, 1.0f)
															, new ValteRio.Math.Vector4(0.5f, 0.5f, 0.5f, 1.0f));
		animObj.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new ValteRio.Math.Vector4(ex, ey, ez, 0f)));
		animObj.m_linkObject = m_basePos;
		animObj.isLoop = false;
		m_animManager.addObject(new ValteRioAnimObjManager.ListObject(animObj, true));
		m_animManager.linkUpdate();
	}

	/// <summary>
	/// アニメの更新を共通のずれに写す
	/// </summary>
	private class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface
	{
		public ValteRio.Math.Vector3 m_pos = new ValteRio.Math.Vector3();

		public void updateAnim(ValteRioAnimetionObject obj)
		{
			// m_pos is written only here, so between updates it keeps the last value, and the
			// popup stays where the slide stopped.
			m_pos = obj.getValteRioVector3(0);
		}
	}
}
