/*
 * Runs the formation screen for one of the player's forces. _init roots every sprite and touch
 * area under Force_1, copies all forces as a baseline and calls setup, which rebuilds slots,
 * totals and skills from GlobalDatas; every edit ends in setup again. _main only raises flags for
 * tabs and buttons, and _updateNomralAnime acts once that press effect has finished. Slot touches
 * open a list overlay whose callback writes the chosen id into the force. Confirming validates the
 * force, saves through a chain of network threads when something changed, then slides the screen
 * out.
 */
using System.Collections.Generic;
using UnityEngine;
using ValteRio;
using Vector3 = ValteRio.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

/// <summary>
/// 部隊編成画面（ForceBrigade が積む）。3部隊のタブ、戦艦の枠（艦長とサブパイロット3人）、隊員6機の枠、
/// 自動編成・解除・決定のボタンと、編成の技能を出す。枠を押すと一覧（ForceListObject_overlap）、長押しで詳細。
/// 決定は、今の部隊に誤りがあれば注意を出して残り、無ければ変わった部隊を保存（save_force_Q）してから閉じる
/// </summary>
public class ForceEidt : GGeneObjectInterface
{
	private const string ANIM = "menu/data/anim/hensei2.bytes";

	/// <summary>
	/// 隊員の枠の位置（Force_1 から）
	/// </summary>
	private static float[,] UNIT_POS = { { 300, 70 }, { 510, 70 }, { 300, 170 }, { 510, 170 }, { 300, 270 }, { 510, 270 } };

	// ボタンの判定：140x40 の左右がとがった形（AutoForceObject と同じ）
	private static Vector2[] BUTTON_SHAPE = { new Vector2(10, 0), new Vector2(130, 0), new Vector2(140, 20), new Vector2(130, 40), new Vector2(10, 40), new Vector2(0, 20) };
	/// <summary>
	/// Each tab is a 110 x 40 rectangle. In every touch area here, the Vector2 before the shape is
	/// half of the shape's width and height.
	/// </summary>
	private static Vector2[] TAB_SHAPE = { new Vector2(0, 0), new Vector2(110, 0), new Vector2(110, 40), new Vector2(0, 40) };

	public ValteRio_Object Force_1 = new ValteRio_Object(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0);
	public ValteRio_AnimeObject force_base = new ValteRio_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 0, 1, true);
	public ValteRio_AnimeObject force_state_01_on = new ValteRio_AnimeObject(new Vector3(20, 10, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 1, 1, true);
	public ValteRio_AnimeObject force_state_02_on = new ValteRio_AnimeObject(new Vector3(140, 10, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 2, 1, true);
	public ValteRio_AnimeObject force_state_03_on = new ValteRio_AnimeObject(new Vector3(260, 10, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 3, 1, true);
	/// <summary>
	/// One effect is shared by all three tabs; _main re-roots it onto whichever tab was just
	/// pressed.
	/// </summary>
	public ValteRio_AnimeObject force_state_01_effect = new ValteRio_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 7, 1, true);
	public ValteRio_UnityTouchState force_state_01_touch = new ValteRio_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(55, 20), -1, TAB_SHAPE);
	public ValteRio_UnityTouchState force_state_02_touch = new ValteRio_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(55, 20), -1, TAB_SHAPE);
	public ValteRio_UnityTouchState force_state_03_touch = new ValteRio_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(55, 20), -1, TAB_SHAPE);
	public ValteRio_AnimeObject force_leader = new ValteRio_AnimeObject(new Vector3(300, 50, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 8, 1, true);
	// 自動・決定はチュートリアルの指(TutorialForceBrigade: 628,410 と 360,410)の先を中心に
	public ValteRio_AnimeObject force_auto = new ValteRio_AnimeObject(new Vector3(558, 390, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 9, 1, true);
	public ValteRio_AnimeObject force_clear = new ValteRio_AnimeObject(new Vector3(148, 390, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 10, 1, true);
	public ValteRio_AnimeObject force_enter = new ValteRio_AnimeObject(new Vector3(290, 390, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 11, 1, true);
	/// <summary>
	/// The three press effects use the same sequence, each rooted on its own button.
	/// </summary>
	public ValteRio_AnimeObject force_autoEffect = new ValteRio_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 47, 1, true);
	public ValteRio_AnimeObject force_clearEffect = new ValteRio_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 47, 1, true);
	public ValteRio_AnimeObject force_enterEffect = new ValteRio_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 47, 1, true);
	public ValteRio_UnityTouchState force_autoTouch = new ValteRio_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(70, 20), -1, BUTTON_SHAPE);
	public ValteRio_UnityTouchState force_clearTouch = new ValteRio_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(70, 20), -1, BUTTON_SHAPE);
	public ValteRio_UnityTouchState force_enterTouch = new ValteRio_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(70, 20), -1, BUTTON_SHAPE);
	/// <summary>
	/// _main sets these on release, and _updateNomralAnime clears them once the press effect has
	/// played.
	/// </summary>
	public bool force_autoTouchFlag = false;
	public bool force_clearTouchFlag = false;
	public bool force_enterTouchFlag = false;
	public ValteRio_AnimeObject force_skill = new ValteRio_AnimeObject(new Vector3(20, 280, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 12, 1, true);
	public ValteRio_AnimeObject force_ship_select = new ValteRio_AnimeObject(new Vector3(20, 70, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 13, 1, true);
	public ValteRio_AnimeObject force_over = new ValteRio_AnimeObject(new Vector3(20, 240, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 14, 1, true);
	public ValteRio_AnimeObject down_mark = new ValteRio_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/lv_num2.bytes", new Color(1, 1, 1, 1), 20, 1, true);
	public ValteRio_TransAnimeObject force_Anime;

	// 戦艦の枠
	public ValteRio_Sprite ShipTexture = new ValteRio_Sprite(new Vector3(20, 70, 0), new Vector3(1, 1, 1), 0, "tex/tip/ship/wst_0.png", 176, 88, new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1), true);
	public ValteRio_Sprite ShipCharaTexture = new ValteRio_Sprite(new Vector3(20, 165, 0), new Vector3(1, 1, 1), 0, "tex/tip/chara/ct_0.png", 60, 60, new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1), true);
	public ValteRio_Sprite ShipOpTexture = new ValteRio_Sprite(new Vector3(200, 70, 0), new Vector3(1, 1, 1), 0, "tex/tip/op/op_0.png", 60, 60, new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1), true);
	/// <summary>
	/// The sub-pilot sprites and their touch areas are only created in _init.
	/// </summary>
	public ValteRio_Sprite[] SubCharaTexture = new ValteRio_Sprite[3];
	public ValteRio_UnityTouchState ShipTextureTouch = new ValteRio_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(88, 44), -1, new Vector2[] { new Vector2(0, 0), new Vector2(176, 0), new Vector2(176, 88), new Vector2(0, 88) });
	public ValteRio_UnityTouchState ShipCharaTouch = new ValteRio_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(30, 30), -1, new Vector2[] { new Vector2(0, 0), new Vector2(60, 0), new Vector2(60, 60), new Vector2(0, 60) });
	public ValteRio_UnityTouchState ShipOpTouch = new ValteRio_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(30, 30), -1, new Vector2[] { new Vector2(0, 0), new Vector2(60, 0), new Vector2(60, 60), new Vector2(0, 60) });
	public ValteRio_UnityTouchState[] SubCharaTouch = new ValteRio_UnityTouchState[3];
	public ForceUnitObject.SubOpIcon icon = new ForceUnitObject.SubOpIcon();
	public ThumbnailLevelObject ms_lv;
	public ThumbnailLevelObject cahra_lv;
	public ThumbnailLevelObject sub_chara_lv1;
	public ThumbnailLevelObject sub_chara_lv2;
	public ThumbnailLevelObject sub_chara_lv3;
	public MachineParameter ship;
	/// <summary>
	/// ng_loc marks a ship unsuited to the terrain; over_flag marks a total cost above the ship's
	/// capacity.
	/// </summary>
	public bool ng_loc;
	public bool over_flag;

	public ForceUnitObject[] m_units = new ForceUnitObject[6];

	/// <summary>
	/// The force being shown; a tab press changes it only after the tab effect ends.
	/// </summary>
	protected int m_offset;
	protected bool m_drawOnly;
	protected bool m_save;
	protected bool m_normal;
	protected byte m_location;
	/// <summary>
	/// Only passed on to ForceBulider.
	/// </summary>
	protected int[] m_boss;

	private ForceBrigade.SkillStatusDrawer m_skill = new ForceBrigade.SkillStatusDrawer(null);
	private int m_cost;
	private int m_shipCost;
	private int m_attack;
	private int m_defence;
	/// <summary>
	/// The tab waiting for its effect to finish, or -1 when none is.
	/// </summary>
	private int m_nextTab = -1;
	/// <summary>
	/// True while the save chain runs; _main takes no input during that time.
	/// </summary>
	private bool m_connect = false;

	/// <summary>
	/// 開いた時の3部隊16枠（決定で変わったかを見る）
	/// </summary>
	private List<ForceInfo[]> m_before = new List<ForceInfo[]>();

	/// <summary>
	/// offset は開く部隊、drawOnly は見るだけ、save は決定で保存するか、normal は ForceBrigade の normal、
	/// location は地形（適性の無い機体に印）、boss は自動編成に渡す
	/// </summary>
	public ForceEidt(int offset, bool drawOnly, bool save, bool normal, int location, int[] boss)
	{
		m_offset = offset;
		m_drawOnly = drawOnly;
		m_save = save;
		m_normal = normal;
		// Narrowed to a byte for the terrain checks; values above 255 wrap.
		m_location = (byte)location;
		m_boss = boss;
	}

	public override void _init()
	{
		force_base.root = Force_1;
		force_state_01_on.root = Force_1;
		force_state_02_on.root = Force_1;
		force_state_03_on.root = Force_1;
		// Touch areas hang off the sprites they cover, so they move with them during the slide.
		force_state_01_touch.root = force_state_01_on;
		force_state_02_touch.root = force_state_02_on;
		force_state_03_touch.root = force_state_03_on;
		force_leader.root = Force_1;
		force_auto.root = Force_1;
		force_clear.root = Force_1;
		force_enter.root = Force_1;
		force_autoEffect.root = force_auto;
		force_clearEffect.root = force_clear;
		force_enterEffect.root = force_enter;
		force_autoTouch.root = force_auto;
		force_clearTouch.root = force_clear;
		force_enterTouch.root = force_enter;
		force_skill.root = Force_1;
		force_ship_select.root = Force_1;
		force_over.root = Force_1;
		ShipTexture.root = Force_1;
		ShipCharaTexture.root = Force_1;
		ShipOpTexture.root = Force_1;
		ShipTextureTouch.root = ShipTexture;
		ShipCharaTouch.root = ShipCharaTexture;
		ShipOpTouch.root = ShipOpTexture;
		// The unsuitable-terrain mark sits on the ship thumbnail.
		down_mark.root = ShipTexture;
		icon.init();
		icon.sub_icon.root = ShipOpTexture;
		for (int i = 0; i < 3; i++)
		{
			SubCharaTexture[i] = new ValteRio_Sprite(new Vector3(90 + 55 * i, 175, 0), new Vector3(1, 1, 1), 0, "tex/tip/chara/ct_0.png", 48, 48, new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1), true);
			SubCharaTexture[i].root = Force_1;
			SubCharaTouch[i] = new ValteRio_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(24, 24), -1, new Vector2[] { new Vector2(0, 0), new Vector2(48, 0), new Vector2(48, 48), new Vector2(0, 48) });
			SubCharaTouch[i].root = SubCharaTexture[i];
		}
		for (int i = 0; i < 6; i++)
		{
			m_units[i] = new ForceUnitObject();
			m_units[i].init();
			m_units[i].setRoot(Force_1);
			// UNIT_POS lays the six slots out in two columns at x 300 and 510 and three rows 100
			// apart, relative to Force_1.
			m_units[i].ForceUnit.pos.set(UNIT_POS[i, 0], UNIT_POS[i, 1], 0);
		}
		// Force_1 を右の画面外から 20 フレームで入れる（mode 0 で入り、1 で出る）
		force_Anime = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1f, Force_1, 0, new float[] { 0, 20 }, new UnityEngine.Vector3[] { new UnityEngine.Vector3(720, 0, 0), new UnityEngine.Vector3(0, 0, 0) });

		// The baseline is taken before setup and copied field by field, so later edits to
		// GlobalDatas do not change it; isChange compares against it.
		m_before.Clear();
		foreach (ForceInfo[] force in GlobalDatas.m_userdata.m_force)
		{
			ForceInfo[] copy = new ForceInfo[force.Length];
			for (int i = 0; i < force.Length; i++)
			{
				copy[i] = new ForceInfo();
				copy[i].UnitNumber = force[i].UnitNumber;
				copy[i].CharNumber = force[i].CharNumber;
				copy[i].OpNumber = force[i].OpNumber;
			}
			m_before.Add(copy);
		}
		// setup runs last because it needs the unit slots and sub-pilot sprites built above.
		setup(true);
	}

	/// <summary>
	/// 今の部隊の保存データから全部の枠を作り直す。reset はサブの枠の表示を最初に戻す
	/// </summary>
	public void setup(bool reset)
	{
		LocalSaveData.m_selectForceOffset = m_offset;
		// Slot 6 of the force is the ship, so its MachineParameter also supplies the deployment,
		// leader count and sub seats used for the rest of the screen.
		ship = MachineParameter.createObject(6, m_offset);

		MachineParameter[] machine = new MachineParameter[7];
		m_cost = 0;
		m_attack = 0;
		m_defence = 0;
		for (int i = 0; i < 6; i++)
		{
			// 戦艦の隊長席（getLeaderNum）にはサブシートが付く
			bool sub = ship.m_unit.getLeaderNum() > i && ship.m_unit.getLeaderSubSheet() > 0;
			// Example: a leader number of 2 with a sub sheet gives slots 0 and 1 a sub seat and
			// the leader mark; slot 0 gets the mark even when the number is 0.
			m_units[i].setup(sub, m_offset, i, reset, m_location);
			m_units[i].setLeader(i == 0 || i < ship.m_unit.getLeaderNum());
			machine[i] = m_units[i].machine;
			// Cost counts all six slots, including those past the ship's deployment, while attack
			// and defence count only slots whose isUnit() is 1.
			m_cost += m_units[i].getCost();
			if (m_units[i].isUnit() == 1)
			{
				m_attack += m_units[i].getPower();
				m_defence += m_units[i].getDefence();
			}
		}
		machine[6] = ship;
		m_cost += ship.getCost();
		m_shipCost = ship.getShipCost();
		if (ship.isUnit())
		{
			m_attack += ship.getPower(null);
			m_defence += ship.getDefence(null);
		}
		// Example: a cost of 520 against a capacity of 500 sets the flag, which turns the COST
		// line red and shows force_over.
		over_flag = m_cost > m_shipCost;

		ShipTexture.path = GameParameter.createShipThumbnailPath(ship.m_unit.getID(), true);
		ShipCharaTexture.path = GameParameter.createCharaThumbnailPath(ship.m_chara.getID(), true, false);
		ShipOpTexture.path = GameParameter.createOptionPartThumbnailPath(ship.m_part.getID(), true);
		icon.setOpMode();
		CharaObject[] subs = { ship.m_chara_sub1, ship.m_chara_sub2, ship.m_chara_sub3 };
		ThumbnailLevelObject[] subLv = new ThumbnailLevelObject[3];
		for (int i = 0; i < 3; i++)
		{
			SubCharaTexture[i].path = GameParameter.createCharaThumbnailPath(subs[i] == null ? 0 : subs[i].getID(), true, true);
			// A sub seat that is empty or has id 0 gets no level badge, and _draw skips null
			// badges.
			subLv[i] = (subs[i] != null && subs[i].getID() > 0) ? createLevel(subs[i].getLevel(), SubCharaTexture[i]) : null;
		}
		sub_chara_lv1 = subLv[0];
		sub_chara_lv2 = subLv[1];
		sub_chara_lv3 = subLv[2];
		ms_lv = ship.isUnit() ? createLevel(ship.m_unit.getLevel(), ShipTexture) : null;
		cahra_lv = ship.isChara() ? createLevel(ship.m_chara.getLevel(), ShipCharaTexture) : null;
		// Terrain fit is judged here for the ship only; unit slots receive the location through
		// their own setup.
		ng_loc = ship.isUnit() && BattleMath.isRightness(ship, m_location) == 0;

		// Index 6 of the machine array holds the ship, after the six unit slots.
		m_skill = new ForceBrigade.SkillStatusDrawer(machine);
	}

	private static ThumbnailLevelObject createLevel(short lv, ValteRio_Object root)
	{
		ThumbnailLevelObject obj = ThumbnailLevelObject.createObject(lv);
		// Places the badge at 30,42 inside the thumbnail it is rooted on.
		obj.ThumbnailLevel.pos.x = 30f;
		obj.ThumbnailLevel.pos.y = 42f;
		obj.ThumbnailLevel.root = root;
		return obj;
	}

	/// <summary>
	/// 戦艦の枠の1つ（index 6 は戦艦と艦長、13～15 はサブパイロット）を一覧から選ばせる
	/// </summary>
	private void openList(byte ms, byte chara, byte op, int index, byte sub, ForceListObject.Callback set)
	{
		ForceListObject_overlap obj = new ForceListObject_overlap(MenuScene.m_instance, 0, chara, ms, op, 0, 0, m_offset, index, sub, null, false);
		obj.obj.setCallBack(delegate(string id)
		{
			// An id of "-1" leaves the force unchanged, but setup always runs so the screen shows
			// any change made inside the list.
			if (id != "-1")
			{
				set(id);
			}
			setup(false);
		});
		ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		MenuScene.m_instance.addGGeneObject(obj);
	}

	private void openDetaile(MachineParameter machine, DetaileObject3.DATATYPE type)
	{
		MenuScene.m_instance.addGGeneObject(new DetaileTest3(machine, DetaileObject3.START.SLIDE_RIGHT, type, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
		ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
	}

	public override void _main(ValteRioInput input)
	{
		// Animations keep advancing in view-only mode and while saving, before input is cut off
		// below.
		force_base.main(null);
		force_state_01_on.main(null);
		force_state_02_on.main(null);
		force_state_03_on.main(null);
		force_leader.main(null);
		force_auto.main(null);
		force_clear.main(null);
		force_enter.main(null);
		force_skill.main(null);
		// The select prompt animates only while no ship is set, as in _draw.
		if (!ship.isUnit())
		{
			force_ship_select.main(null);
		}
		if (over_flag)
		{
			force_over.main(null);
		}
		if (ng_loc)
		{
			down_mark.main(null);
		}
		icon.main(null);
		if (m_drawOnly || m_connect)
		{
			return;
		}

		// タブ：別の部隊に切り替える
		ValteRio_UnityTouchState[] tabs = { force_state_01_touch, force_state_02_touch, force_state_03_touch };
		// The loop is also bounded by the number of forces, so tabs without a force do nothing,
		// and the current tab never reacts.
		for (int i = 0; i < tabs.Length && i < GlobalDatas.m_userdata.m_force.Count; i++)
		{
			if (i != m_offset && tabs[i].isTouchUp(input))
			{
				m_nextTab = i;
				force_state_01_effect.root = i == 0 ? force_state_01_on : i == 1 ? force_state_02_on : force_state_03_on;
				ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
				// Tabs and buttons return at once, so the slots below receive no input in that
				// frame.
				return;
			}
		}

		if (force_autoTouch.isTouchUp(input))
		{
			force_autoTouchFlag = true;
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
			return;
		}
		if (force_clearTouch.isTouchUp(input))
		{
			force_clearTouchFlag = true;
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
			return;
		}
		if (force_enterTouch.isTouchUp(input))
		{
			force_enterTouchFlag = true;
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
			return;
		}

		// 戦艦：長押しで詳細、押すと一覧
		if (ship.isUnit() && ShipTextureTouch.isLongTouch(input))
		{
			openDetaile(ship, DetaileObject3.DATATYPE.MASHINE_SHIP);
			// An empty input replaces the real one so that the same long press is not also read as
			// a release that opens the list.
			input = new ValteRioInput();
		}
		// This also works with no ship set, which is how the first ship gets chosen.
		if (ShipTextureTouch.isTouchUp(input))
		{
			openList(1, 0, 0, 6, 0, delegate(string id)
			{
				GlobalDatas.m_userdata.m_force[m_offset][6].UnitNumber = id;
			});
		}
		if (ship.isUnit())
		{
			// Pilot details need a seated pilot, but the pilot and part lists open even on empty
			// seats.
			if (ship.isChara() && ShipCharaTouch.isLongTouch(input))
			{
				openDetaile(ship, DetaileObject3.DATATYPE.MASHINE_CHARA);
				input = new ValteRioInput();
			}
			if (ShipCharaTouch.isTouchUp(input))
			{
				openList(0, 1, 0, 6, 0, delegate(string id)
				{
					GlobalDatas.m_userdata.m_force[m_offset][6].CharNumber = id;
				});
			}
			if (ShipOpTouch.isTouchUp(input))
			{
				openList(0, 0, 1, 6, 0, delegate(string id)
				{
					GlobalDatas.m_userdata.m_force[m_offset][6].OpNumber = id;
				});
			}
			// サブパイロットは戦艦のサブシートの数だけ
			for (int i = 0; i < 3 && i < ship.getSubSheetNum(); i++)
			{
				// slot is declared inside the loop so each callback captures its own index from 13
				// to 15; capturing i would give every callback the value i has after the loop.
				int slot = 13 + i;
				if (SubCharaTouch[i].isTouchUp(input))
				{
					openList(0, 1, 0, slot, 1, delegate(string id)
					{
						GlobalDatas.m_userdata.m_force[m_offset][slot].CharNumber = id;
					});
				}
			}
		}

		// 隊員：出撃数の枠だけ
		for (int i = 0; i < 6 && i < ship.getDeployment(); i++)
		{
			// Unit slots get setup as their refresh callback; the other four callbacks do nothing.
			m_units[i].main(input, delegate(bool flag) { setup(flag); }, delegate(DetaileObject3 obj) { }, delegate(DetaileObject4 obj) { }, delegate() { }, delegate(ForceListObject obj) { });
		}
	}

	public override bool _isNormalAnime()
	{
		// True while a button or tab press effect is still pending.
		return force_autoTouchFlag || force_clearTouchFlag || force_enterTouchFlag || m_nextTab != -1;
	}

	/// <summary>
	/// 押下エフェクトが終わってから、それぞれの動作をする
	/// </summary>
	public override void _updateNomralAnime()
	{
		if (m_nextTab != -1)
		{
			force_state_01_effect.main(null);
			if (force_state_01_effect.isEnd())
			{
				// Effects are reset after they end so they play from the start on the next press.
				force_state_01_effect.reset();
				m_offset = m_nextTab;
				m_nextTab = -1;
				// setup(true) also resets the sub-slot display for the newly shown force.
				setup(true);
			}
		}
		if (force_autoTouchFlag)
		{
			force_autoEffect.main(null);
			if (force_autoEffect.isEnd())
			{
				force_autoEffect.reset();
				force_autoTouchFlag = false;
				MenuScene.m_instance.addGGeneObject(new AutoForceObject(delegate(int id)
				{
					// id is the policy picked in AutoForceObject, and -1 does nothing. A new
					// builder is made each time, so its lists start empty.
					if (id != -1)
					{
						ForceBulider bulider = new ForceBulider();
						bulider.init();
						bulider.createForce((byte)id, m_location, m_boss, m_offset);
						setup(true);
						System.GC.Collect();
					}
				}));
			}
		}
		if (force_clearTouchFlag)
		{
			force_clearEffect.main(null);
			if (force_clearEffect.isEnd())
			{
				force_clearEffect.reset();
				force_clearTouchFlag = false;
				// Empties the shown force and rebuilds the screen from it.
				GlobalDatas.m_userdata.forceAllRemove(m_offset);
				setup(true);
			}
		}
		if (force_enterTouchFlag)
		{
			force_enterEffect.main(null);
			if (force_enterEffect.isEnd())
			{
				force_enterEffect.reset();
				force_enterTouchFlag = false;
				// enterFunc either stays open on an error, starts the save chain, or closes
				// directly.
				enterFunc();
			}
		}
	}

	/// <summary>
	/// 決定。今の部隊に誤りがあれば注意を出して残る。保存する時は変わった部隊があれば
	/// チケット→save_force_Q（3部隊まとめて）→（部隊IDが無ければ load_force_Q）の後で閉じる
	/// </summary>
	public void enterFunc()
	{
		// Only the shown force is checked here.
		if (ForceBrigade.ErrorChecker.isError(m_offset))
		{
			CautionObjectOk.createAddObject(null, new ValteRioFontSystem.ValteRioStringData[]
			{
				ValteRioFontSystem.ValteRioStringData.createObject(getErrorText(m_offset), 1f, Color.white)
			});
			return;
		}
		if (!m_save || !isChange())
		{
			_returnAnimeStartFunc();
			return;
		}
		// With this flag set, the ticket and save threads are built in that mode and the reload
		// thread is left out.
		bool dummy = NetworkSetting.IS_DUMMY_CONNECT_BRIGADE;
		List<NetworkThreadObject> thread = new List<NetworkThreadObject>();
		// The ticket is fetched first and deleted only on success.
		thread.Add(LocalSaveData.createGetTicketThread(MenuScene.m_instance, dummy));
		thread.Add(ForceBrigade.createSaveForceThread(dummy, 0));
		// ダミー通信では読み直す相手がいない
		if (!dummy && !isForceID())
		{
			// When some force lacks an ID, a load thread follows the save.
			thread.Add(ForceBrigade.createLoadForce(dummy));
		}
		// The last thread does no work of its own. Its success handler clears the ticket,
		// re-enables input and closes the screen; its error handler only re-enables input, so the
		// screen stays open.
		thread.Add(new NetworkThreadObject(() =>
		{
			return null;
		}, MenuScene.m_instance.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>
		{
			LocalSaveData.deleteTicketID();
			m_connect = false;
			_returnAnimeStartFunc();
		}), MenuScene.m_instance.createErrorCall(() =>
		{
			m_connect = false;
		}), true, 0));
		// Set before the threads start so that _main ignores touches during the save.
		m_connect = true;
		MenuScene.m_instance.connectStart(thread.ToArray());
	}

	/// <summary>
	/// 誤りの文：COST・覺醒（ErrorChecker.getErrorString）、機体の無い角色、それ以外は隊長機が空
	/// </summary>
	public static string getErrorText(int offset)
	{
		// Cost and newtype text comes first, followed by the line for a pilot with no unit.
		string text = ForceBrigade.ErrorChecker.getErrorString(offset);
		if (ForceBrigade.ErrorChecker.isNoMSError(offset))
		{
			text += ForceBrigade.ErrorChecker.getNoMSErrorString() + "\n";
		}
		// If neither check produced any text, the fallback reports an empty leader unit.
		if (text == string.Empty)
		{
			text = "隊長機沒有進行編隊設定。\n";
		}
		return text;
	}

	/// <summary>
	/// 開いた時から変わった枠があるか（ForceBrigade と同じく、部隊IDの無い部隊も保存する）
	/// </summary>
	public bool isChange()
	{
		// Forces without IDs always count as changed, so they are saved even when untouched.
		if (!isForceID())
		{
			return true;
		}
		for (int troop = 0; troop < m_before.Count; troop++)
		{
			for (int i = 0; i < m_before[troop].Length; i++)
			{
				// A non-zero result from ForceInfo.check means the slot differs from the baseline.
				if (ForceInfo.check(ref m_before[troop][i], ref GlobalDatas.m_userdata.m_force[troop][i]) != 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private static bool isForceID()
	{
		for (int i = 0; i < GlobalDatas.m_userdata.m_force_item_id.Count; i++)
		{
			// A single force with an empty item id or a zero id is enough to return false.
			if (GlobalDatas.m_userdata.m_force_item_id[i] == "" || GlobalDatas.m_userdata.m_force_id[i] == 0)
			{
				return false;
			}
		}
		return true;
	}

	public override void _draw()
	{
		force_base.draw();
		// Only the tab of the shown force is highlighted.
		if (m_offset == 0) force_state_01_on.draw();
		if (m_offset == 1) force_state_02_on.draw();
		if (m_offset == 2) force_state_03_on.draw();
		if (m_nextTab != -1)
		{
			force_state_01_effect.draw();
		}
		force_leader.draw();

		ShipTexture.draw();
		// A ship that is set shows its pilot, part, icon and as many sub seats as it has; with no
		// ship, the select prompt is shown instead.
		if (ship.isUnit())
		{
			ShipCharaTexture.draw();
			ShipOpTexture.draw();
			icon.draw();
			for (int i = 0; i < 3 && i < ship.getSubSheetNum(); i++)
			{
				SubCharaTexture[i].draw();
			}
		}
		else
		{
			force_ship_select.draw();
		}
		if (ms_lv != null) ms_lv.draw();
		if (cahra_lv != null) cahra_lv.draw();
		if (sub_chara_lv1 != null) sub_chara_lv1.draw();
		if (sub_chara_lv2 != null) sub_chara_lv2.draw();
		if (sub_chara_lv3 != null) sub_chara_lv3.draw();
		if (ng_loc)
		{
			down_mark.draw();
		}

		// Only deployed slots are drawn, matching the slots that _main gives input to.
		for (int i = 0; i < 6 && i < ship.getDeployment(); i++)
		{
			m_units[i].draw();
		}

		// COST／搭載COST、攻撃、防禦（影を先に）
		Vector3 pos = Force_1.getPos();
		// These values come from fields set by setup, so they change only when setup runs.
		drawValue("COST", m_cost + "／" + m_shipCost, pos.x + 20, pos.y + 235, over_flag ? Color.red : Color.white);
		drawValue("攻撃", m_attack.ToString(), pos.x + 20, pos.y + 255, Color.white);
		drawValue("防禦", m_defence.ToString(), pos.x + 150, pos.y + 255, Color.white);
		if (over_flag)
		{
			force_over.draw();
		}
		force_skill.draw();
		// The 2D buffer is flushed before the skill list is drawn.
		ValteRio2DManager.sendBuffer();
		m_skill.draw(pos.x + 20, pos.y + 280);

		// View-only mode hides the three buttons and their effects.
		if (!m_drawOnly)
		{
			force_auto.draw();
			force_clear.draw();
			force_enter.draw();
			if (force_autoTouchFlag) force_autoEffect.draw();
			if (force_clearTouchFlag) force_clearEffect.draw();
			if (force_enterTouchFlag) force_enterEffect.draw();
		}
	}

	private static void drawValue(string label, string value, float x, float y, Color color)
	{
		// Each text is drawn twice: first in black one pixel down and right as a shadow, then in
		// colour. Labels anchor left at x and values right at x + 120, so the numbers line up.
		ValteRio2DManager.drawText(label, x + 1, y + 1, 0, Color.black, 12, 12, TextAnchor.UpperLeft);
		ValteRio2DManager.drawText(label, x, y, 0, Color.white, 12, 12, TextAnchor.UpperLeft);
		ValteRio2DManager.drawText(value, x + 121, y + 1, 0, Color.black, 12, 12, TextAnchor.UpperRight);
		ValteRio2DManager.drawText(value, x + 120, y, 0, color, 12, 12, TextAnchor.UpperRight);
	}

	public override bool _isInOutAnimetionEnd()
	{
		// Done when the slide in or out has finished.
		return force_Anime.isEnd();
	}

	public override void _inOutAnimetion()
	{
		force_Anime.update();
	}

	public override void _addSceneAnimeStartFunc()
	{
		base._addSceneAnimeStartFunc();
		// Clearing end restarts the transition; when another screen is placed on top, this one
		// slides out.
		force_Anime.end = false;
		force_Anime.mode = 1;
	}

	public override void _restoreAnimeStartFunc()
	{
		base._restoreAnimeStartFunc();
		force_Anime.end = false;
		force_Anime.mode = 0;
		// The screen is rebuilt on return because screens opened on top, such as details or lists,
		// may have changed the force.
		setup(false);
	}

	public override void _returnAnimeStartFunc()
	{
		base._returnAnimeStartFunc();
		force_Anime.end = false;
		// Closing uses the same slide out as being covered.
		force_Anime.mode = 1;
	}

	public override void _startAnimeStartFunc()
	{
		base._startAnimeStartFunc();
		force_Anime.end = false;
		force_Anime.mode = 0;
	}

	public override int getDrawState()
	{
		return (int)DRAW_CALL_TYPE.NO_ACTIVE_DRAW;
	}

	public override string getGuidanceText()
	{
		return "可以進行部隊編隊。點擊枠可以選擇、長按可以確認詳細。";
	}
}
