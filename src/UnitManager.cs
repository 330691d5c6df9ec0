/*
 * Runs the units of one battle map: it builds player, enemy and container units, keeps them in
 * several lists and moves them through input, movement, attacks, removal of dead units and drawing
 * each frame. Each unit sits in its own army list and, once placed, in m_sortUnit, which is the
 * draw order. Player and enemy units also sit in m_allUnit until update() sees them dead. The
 * vertical scroll value m_offset turns screen touches into map coordinates by adding it to the
 * touch y, and it is passed to the scene camera. The camera can instead follow one unit, chosen by
 * army and list index. The skill methods set temporary flags or bonuses on player units, and
 * skilReset clears most of them again. initialize loads the icon animation that every added unit
 * shares, so it has to run before units are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteRio;
using ValteRio.Math;

public class UnitManager
{

    /// <summary>
    /// Map size in map units. The move-order clamps keep destinations inside 0..720 by 0..960, the
    /// minimap frame is drawn at a tenth of this width (72), and m_offset starts at half the
    /// height, 480.
    /// </summary>
    public static float MAP_WIDTH_SIZE = 720.0f;
    public static float MAP_HEIGHT_SIZE = 960.0f;

    protected const float CAMERA_WIDTH = 80.0f;

    /// <summary>
    /// Touch phases kept in m_touchType between input frames. TOUCH_NONE means idle. TOUCH_DOWN
    /// means the press started on a unit, whose army and index are held in m_touchUnitArmy and
    /// m_touchUnitIndex. MAP_OFFSET_DOWN means the press started on empty map and moving the finger
    /// scrolls the view.
    /// </summary>
    private const byte TOUCH_NONE = 0;
    private const byte TOUCH_DOWN = 1;
    private const byte TOUCH_UP = 2;
    private const byte MAP_OFFSET_DOWN = 3;

    /// <summary>
    /// Army codes stored in BattleUnit.m_army. getArrys and getTargets only test for the player
    /// code, so any other value, the container code included, resolves to the enemy list there.
    /// Containers are reached only through m_containerUnits.
    /// </summary>
    public static byte ARMY_TYPE_PLAYER = 0;
    public static byte ARMY_TYPE_ENEMY = 1;
    public static byte ARMY_TYPE_CONTAINER = 2;
    public static int ARMY_MAX = 2;

    /// <summary>
    /// Player units in spawn order. addUnit sets each unit's m_index to its position in this list,
    /// and this class never removes entries, so m_index, m_touchUnitIndex and m_cameraTarget stay
    /// valid indexes into it.
    /// </summary>
    public List<BattleUnit> m_playerUnits = new List<BattleUnit>();

    public List<BattleUnit> m_enemyUnits  = new List<BattleUnit>();

    /// <summary>
    /// Containers added by addContainer. Their m_index is their position in this list. They are
    /// never in m_allUnit, so moveAction, updateAttack and updateTarget skip them, and the touch
    /// and draw code loops over this list separately.
    /// </summary>
    public List<BattleUnit> m_containerUnits = new List<BattleUnit>();

    /// <summary>
    /// Player and enemy units still in play. update() removes any unit whose state is
    /// UNIT_STATE_DED and adds it to the break counters, and continueFunc puts player units back.
    /// Movement, attacks, targeting, auto repair and most draw passes iterate this list only.
    /// </summary>
    public List<BattleUnit> m_allUnit = new List<BattleUnit>();

    /// <summary>
    /// Every unit that was placed, containers included. It is not pruned when units die. After
    /// update() and each addContainer call it is sorted so that non-raid-boss units come first in
    /// ascending y, with raid bosses at the end, and draw() renders unit sprites in that order.
    /// </summary>
    public List<BattleUnit> m_sortUnit = new List<BattleUnit>();


    /// <summary>
    /// Camera follow target, an index into getArrys(m_cameraArmy). -1 means no unit is followed and
    /// the camera uses m_offset as the user scrolled it. A map drag resets it to -1.
    /// </summary>
    public int m_cameraTarget = -1;
    public byte m_cameraArmy = ARMY_TYPE_PLAYER;

    private ObjectManager m_objManager = null;

    /// <summary>
    /// m_unitNum counts every successful addUnit and addContainer call. The two break counters
    /// count units that update() found dead, one per army. m_stopMode is set by a long press held
    /// still on empty map in keyInput. m_stopCount is that press's countdown. m_selectTemp
    /// remembers the last hovered unit so the hover highlight restarts when the hovered unit
    /// changes.
    /// </summary>
    private int m_unitNum;
    private byte m_touchType;
    private int m_touchUnitIndex;
    private byte m_touchUnitArmy;
    private int m_playerBreakNum;
    private int m_enemyBreakNum;
    public EventManager m_eventManager;
    public bool m_stopMode;
    private int m_stopCount;
    private BattleUnit m_selectTemp;

    public SpriteAnimeObject m_iconObj = new SpriteAnimeObject();
    public CSVReader2 m_attackAnimDatabase = new CSVReader2();
    private List<Vector2> m_ferstPos = new List<Vector2>();

    /// <summary>
    /// Returns the break count for the player code. Every other code returns the enemy count.
    /// </summary>
    public int getBreadNum(byte army) { return army == ARMY_TYPE_PLAYER ? m_playerBreakNum : m_enemyBreakNum; }

    /// <summary>
    /// Loads shared resources once: the battle icon animation, which every unit later points to
    /// through m_icon_obj, the attack parameter table and the first-attack animation data. It also
    /// initialises the selection marker. If the attack parameter file cannot be loaded, the method
    /// returns early, and the first-attack animation data is then not loaded either.
    /// </summary>
    public void initialize(ObjectManager manager)
    {
        m_objManager = manager;
        m_selectObject.init();
        m_iconObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
        m_iconObj.ChangeSeq(0);
        // 真アニメーションバイナリデータの生成
        byte[] data = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "attack_param2.bytes");

        if (data == null)
        {
            return;
        }

        // Each delegate parses one column of a row, in order: int, byte, float array, byte array,
        // two floats, four shorts and two bytes. The list has to match the column layout of the
        // data file exactly, or the values land in the wrong fields.
        m_attackAnimDatabase.createItem(data, new CSVReader2.createFunc[]
 {
     new CSVReader2.createFunc(CSVReader2.func_int),
     new CSVReader2.createFunc(CSVReader2.func_byte),
     new CSVReader2.createFunc(CSVReader2.func_float_array),
     new CSVReader2.createFunc(CSVReader2.func_byte_array),
     new CSVReader2.createFunc(CSVReader2.func_float),
     new CSVReader2.createFunc(CSVReader2.func_float),
     new CSVReader2.createFunc(CSVReader2.func_short),
     new CSVReader2.createFunc(CSVReader2.func_short),
     new CSVReader2.createFunc(CSVReader2.func_short),
     new CSVReader2.createFunc(CSVReader2.func_short),
     new CSVReader2.createFunc(CSVReader2.func_byte),
     new CSVReader2.createFunc(CSVReader2.func_byte)
 });

        // 先制攻撃後ステップ
        FerstAttackAnimeDB.load(GameResourcesRoot.DATA_BASE_PATH + "attack_ferst_anime_data_base.bytes");
    }

    /// <summary>
    /// getTargets returns the opposing army's list and getArrys the army's own list. Only the
    /// player code is tested, so every other code acts as the enemy side.
    /// </summary>
    public List<BattleUnit> getTargets(byte army) { return army == ARMY_TYPE_PLAYER ? m_enemyUnits : m_playerUnits; }
    public List<BattleUnit> getArrys(byte army) { return army == ARMY_TYPE_PLAYER ? m_playerUnits : m_enemyUnits; }

    /// <summary>
    /// Linear search by m_id. Here only the enemy code selects the enemy list, and every other
    /// code, the container code included, searches the player list. If two units share an id, the
    /// first in spawn order wins. Returns null when nothing matches.
    /// </summary>
    public BattleUnit getUnitToID(byte army, int id)
    {
        List<BattleUnit> units = army == ARMY_TYPE_ENEMY ? m_enemyUnits : m_playerUnits;
        foreach (var u in units)
        {
            if (u.m_id == id)
            {
                return u;
            }
        }
        return null;
    }

    /// <summary>
    /// Counts the units of the same army whose m_support points at this unit. The touch handlers
    /// only let a unit be ordered to support another when this count is 0.
    /// </summary>
    public int checkSupport(BattleUnit unit)
    {
        List<BattleUnit> u = getArrys(unit.m_army);
        int num = 0;
        for (int i = 0; i < u.Count; ++i)
        {
            if (u[i].m_support == unit)
                ++num;
        }
        return num;
    }

    /// <summary>
    /// Builds one battle unit from a machine parameter and registers it. It picks the unit class,
    /// loads the movement and break animations, converts the facing, copies the spawn settings and
    /// adds the unit to its army list, m_allUnit and m_sortUnit. It then pushes the units already
    /// placed away from the new one. Only the player and enemy codes are accepted; any other code
    /// returns without adding anything.
    /// </summary>
    public void addUnit(MachineParameter param, int id, byte arrmyID, float x, float y, bool hit, byte way, byte ai, int wait_time, int follow, byte container)
    {
        try
        {
            List<BattleUnit> list = null;
            if (arrmyID == ARMY_TYPE_PLAYER)
            {
                list = this.m_playerUnits;
            }
            else if (arrmyID == ARMY_TYPE_ENEMY)
            {
                list = this.m_enemyUnits;
            }
            if (list == null)
            {
                return;
            }

            // The unit's slot in its army list, stored in m_index. The camera and touch code later
            // use it to find the unit again.
            byte index = (byte)list.Count;
            string path = null;

            BattleUnit unit = null;
            // Raid-boss machines get the RaidBossUnit class and all other machines get
            // BattleUnit2. Both are constructed with this manager and the hit flag.
            if (param.m_unit.isRaidBoss())
            {
                unit = new RaidBossUnit(this, param, hit);
            }
            else
            {
                unit = new BattleUnit2(this, param, hit);
            }

            // Chooses the movement animation file. A graphic id other than 0 and 30000000 names
            // the file. Otherwise the unit id names it. Either way, if that file is not in the
            // archive, the fixed 30000000 file is used, so a unit always has some animation to
            // load.
            if (param.m_unit.getGraphicID() != 0 && param.m_unit.getGraphicID() != 30000000)
            {
                if (FileLoader.isFileInArchive(GameResourcesRoot.UNIT_PATH + "anim/" + param.m_unit.getGraphicID().ToString() + "_a.bytes") == true)
                {
                    path = GameResourcesRoot.UNIT_PATH + "anim/" + param.m_unit.getGraphicID().ToString() + "_a.bytes";
                }
                else
                {
                    path = GameResourcesRoot.UNIT_PATH + "anim/30000000_a.bytes";
                }
            }
            else
            {
                if (FileLoader.isFileInArchive(GameResourcesRoot.UNIT_PATH + "anim/" + param.m_unit.getID().ToString() + "_a.bytes") == true)
                {
                    path = GameResourcesRoot.UNIT_PATH + "anim/" + param.m_unit.getID().ToString() + "_a.bytes";
                }
                else
                {
                    path = GameResourcesRoot.UNIT_PATH + "anim/30000000_a.bytes";
                }
            }

            // m_temp, which the touch handlers use as the move-point destination, starts at the
            // spawn point.
            unit.m_pos = new Vector2(x, y);
            unit.m_temp.copy(unit.m_pos);

            unit.m_army = arrmyID;
            // Player units armed with a rocket or missile launcher get m_fAnimType set. Enemy
            // units never get it here.
            if (arrmyID == ARMY_TYPE_PLAYER && unit.m_weapon != null)
            {
                if (unit.m_weapon.getParam().param.type == (short)GameParameter.WEAPON_TYPE.ROCKET_LAUNCHER || unit.m_weapon.getParam().param.type == (short)GameParameter.WEAPON_TYPE.MISSILE_LAUNCHER)
                {
                    unit.m_fAnimType = true;
                }
            }

            // Converts the spawn record's facing into an animation sequence index: 0 becomes 3, 3
            // becomes 1, 6 becomes 0, 9 becomes 2, and any other value becomes 0. For example, a
            // way of 9 plays sequence 2 of the movement animation.
            unit.m_way = (byte)(((way == 0) ? 3 : (way == 3) ? 1 : (way == 6) ? 0 : (way == 9) ? 2 : 0));

            // The movement animation is created for each unit, switched to the facing sequence and
            // updated once straight away. draw_obj is pointed at it further down.
            unit.move_obj = new SpriteAnimeObject();
            unit.move_obj.LoadFromFile(path);
            unit.move_obj.ChangeSeq(unit.m_way);
            unit.move_obj.Update();

            // All units share the manager's single icon animation object rather than each getting
            // their own.
            unit.m_icon_obj = m_iconObj;

            // Break effect: the unit's crash-effect id selects the file, and the fixed 3002 effect
            // is used when that file is missing from the archive.
            unit.m_breakObj = new SpriteAnimeObject();
            if (FileLoader.isFileInArchive(GameResourcesRoot.EFFECT_PATH + "attack/" + unit.m_machine.m_unit.getCrashEffect() + "_a.bytes") != true)
            {
                unit.m_breakObj.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/" + 3002 + "_a.bytes");
            }
            else
            {
                unit.m_breakObj.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/" + unit.m_machine.m_unit.getCrashEffect() + "_a.bytes");
            }
            unit.m_breakObj.ChangeSeq(0);

            unit.draw_obj = unit.move_obj;
            unit.m_index = index;
            unit.m_id = (short)id;
            // Spawn settings copied from the record: the AI number, the wait time (counted down to
            // 0 by updateTime), the index of the unit to follow and the container drop value.
            unit.m_aiNumber = ai;
            unit.m_waitTime = (short)wait_time;
            unit.m_supportIndex = follow;
            unit.m_dropContainer = container;

            // From here the unit is visible to every per-frame loop. m_ferstpos keeps the spawn
            // position. Because the army check above lets only player or enemy through, the unit
            // also always joins m_allUnit here.
            list.Add(unit);
            if (arrmyID != ARMY_TYPE_CONTAINER)
            {
                m_allUnit.Add(unit);
            }

            m_sortUnit.Add(unit);

            unit.m_ferstpos.copy(unit.m_pos);
            m_unitNum++;

            // Moves every other live unit out of overlap with everything else, the new unit
            // included. The new unit itself stays where it was spawned.
            addSeting(unit);

            // A unit whose AI number is the raid-boss AI is also registered with the battle scene.
            if (unit.m_aiNumber == (int)GameParameter.ENEMY_AI.ENEMY_RAID_BOSS)
            {
                BattleScene.addExRaidBoss(unit);
            }
        }
        catch (Exception e)
        {
            // Any exception while building the unit is logged and swallowed. The caller gets no
            // signal, and steps already done, such as being added to the lists, are not undone.
            ValteRioDebugLogSystem.debugLog(e);
        }
    }

    /// <summary>
    /// Builds a machine parameter from a server spawn record and passes it to the main addUnit.
    /// Unit and character levels are raised by addlevel. The raid-boss type is only chosen when the
    /// record's flag is non-zero and the stage type is also non-zero. A machine with unit id 0 is
    /// dropped silently.
    /// </summary>
    public void addUnit(PrilaLio.GameConnectProt.battle_base_param p, byte army, byte stage_type, short addlevel, bool stateRaidBoss=false)
    {
		int unit_id = (int)p.unit_id;
		// addlevel may be negative. The sums are cast to short, so a record level of 10 with an
		// addlevel of 5 gives 15.
		short unit_level = (short)(p.unit_level + addlevel);
		// A unit counts as standard when its id is below 30000000. The nameplate and reincarnation
		// fields are always passed as 0 from this path.
		bool unit_standard = p.unit_id < 30000000 ? true : false;
		int character_id = (int)p.character_id;
		short character_level = (short)(p.character_level + addlevel);
		int character_nameplate_flag = 0;
		int character_reincarnation_base_id = 0;
		int character_reincarnation_unit_id = 0;
		int option_part_id = p.option_part_id;
        GameParameter.UNIT_TYPE raid_boss = p.raid_boss_flag!=0 && stage_type != 0 ? GameParameter.UNIT_TYPE.RAID_BOSS : GameParameter.UNIT_TYPE.NORMAL_UNIT;

        MachineParameter machine = MachineParameter.createObjectNormal(
            unit_id,
            unit_level,
            unit_standard,
            character_id,
            character_level,
            character_nameplate_flag,
            character_reincarnation_base_id,
            character_reincarnation_unit_id,
            option_part_id,
            raid_boss
            );
        // The raid-boss state is set only when asked for. A false value leaves whatever the
        // machine was created with.
        if (stateRaidBoss)
        {
            machine.m_unit.setRaidbossState(stateRaidBoss);
        }
		if (machine.m_unit.getID() == 0)
        {
            return;
        }
        // The record's grid position is scaled by 30 into map units, so pos_x 4 and pos_y 10 spawn
        // at (120, 300). A null pos_id becomes id 0 and a null friendly_appli_pos_id becomes
        // follow index -1. Both are parsed with int.Parse, which throws on non-numeric text. An
        // aggress of 1 or more sets the hit flag. enemy_follow_target fills the AI slot and
        // enemy_wait_time the wait slot.
        addUnit(
            machine,
            p.pos_id == null ? 0 : int.Parse(p.pos_id),
            army,
            p.pos_x * 30,
            p.pos_y * 30,
            (p.aggress >= 1) ? true : false,
            p.way,
            p.enemy_follow_target,
            p.enemy_wait_time,
            (p.friendly_appli_pos_id == null) ? -1 : int.Parse(p.friendly_appli_pos_id),
            p.container_appearance_rate
            );
    }

    /// <summary>
    /// Same conversion as the record-only overload, but with a machine the caller has already
    /// built. A null machine or record, or a unit id of 0, is logged and nothing is added. No level
    /// adjustment or raid-boss check is applied here.
    /// </summary>
    public void addUnit(MachineParameter ma, PrilaLio.GameConnectProt.battle_base_param p, byte army)
    {
        if (ma == null || p == null)
        {
            ValteRioDebugLogSystem.debugLog("no param data");
            return;
        }
        if (ma.m_unit.getID() == 0)
        {
            ValteRioDebugLogSystem.debugLog("no id");
            return;
        }

        addUnit(
            ma,
            p.pos_id == null ? 0 : int.Parse(p.pos_id),
            army,
            p.pos_x * 30,
            p.pos_y * 30,
            (p.aggress >= 1) ? true : false,
            p.way,
            p.enemy_follow_target,
            p.enemy_wait_time,
            (p.friendly_appli_pos_id == null) ? -1 : int.Parse(p.friendly_appli_pos_id),
            p.container_appearance_rate
            );

    }

    /// <summary>
    /// Forwards the per-frame update and end-of-frame update to the multi-touch input. These are
    /// its only uses in this class.
    /// </summary>
    public void multiTouchUpdate()
    {
        m_multiInput.update();
    }

    public void multiTouchEndUpdate()
    {
        m_multiInput.endUpdate();
    }

    /// <summary>
    /// Returns the first unit whose hit ellipse contains the touch point, other than es. Player and
    /// enemy units in m_allUnit are searched first, then containers. Units with 0 HP or under
    /// repair are skipped, as are dead or hidden containers. Returns null when nothing is hit.
    /// </summary>
    public BattleUnit isTouchUnit(ValteRioInput input, BattleUnit es )
    {
        for (int i = 0; i < m_allUnit.Count; ++i)
        {
            if (m_allUnit[i].m_nowHP == 0 || m_allUnit[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;
            // Touch y is in screen space, and adding m_offset turns it into map y. With a touch at
            // y 100 and an offset of 300, the test point is at map y 400. The ellipse uses the
            // unit size with x and y factors of 1 and 0.8.
            if (Geometry2D.isHitEllipse_Point(m_allUnit[i].m_pos, m_allUnit[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
            {
                if (es == m_allUnit[i]) continue;
                return m_allUnit[i];
            }
        }

        // Containers are only hit-tested when visible: m_hide is set until a container is opened.
        for (int i = 0; i < m_containerUnits.Count; ++i)
        {
            if (m_containerUnits[i].m_nowHP == 0 || m_containerUnits[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED) continue;
            if (((ContainerUnit)m_containerUnits[i]).m_hide == true) continue;

            if (Geometry2D.isHitEllipse_Point(m_containerUnits[i].m_pos, m_containerUnits[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
            {
                if (es == m_containerUnits[i]) continue;
                return m_containerUnits[i];
            }
        }
        return null;
    }
    private ValteRio.Math.Vector2 m_mapTouchBefor = new ValteRio.Math.Vector2(0f,0f);
    /// <summary>
    /// Vertical scroll position in map units. The drag and camera code keep it between 0 and 480,
    /// half the map height, which matches the 480-unit tall window the minimap frame and edge
    /// markers assume. It starts at 480.
    /// </summary>
    public float m_offset = MAP_HEIGHT_SIZE /2;
    private UnitSelectObject m_selectObject = new UnitSelectObject();
    private UnitSelectObject m_selectObject2 = new UnitSelectObject();

    /// <summary>
    /// m_multiInput tracks several fingers at once. m_firstTouch holds where a map drag began, for
    /// the long-press test.
    /// </summary>
    private ValteRioMultiTouchInput m_multiInput = new ValteRioMultiTouchInput(); ValteRio.Math.Vector2 m_firstTouch = new ValteRio.Math.Vector2(0f,0f);
    /// <summary>
    /// Main touch handler, driven by the state of finger 0. A press on a live unit records it. A
    /// press on empty map starts a scroll drag and a long-press timer. A release after a player
    /// unit press turns into an order, chosen by what is under the finger: attack an enemy or
    /// container, return to a ship, support an ally, follow with the camera, or move to a point.
    /// Releasing on a pressed enemy unit makes the camera follow it.
    /// </summary>
    public void keyInput(ValteRioInput input)
    {
        switch (input.getState(0))
        {
            case ValteRioInput.InputTouchState.INPUT_STATE_NO_TOUCH:
                m_touchType = TOUCH_NONE;
                m_selectObject.m_hide = true;
                m_selectObject2.m_hide = true;
                break;
            case ValteRioInput.InputTouchState.INPUT_STATE_TOUCH:
                if (m_touchType == TOUCH_NONE)
                {
                    // Player units are tested before enemies, so where they overlap the player
                    // unit wins the press. Units with 0 HP or under repair cannot be picked.
                    for (byte k = 0; k < 2; ++k)
                    {
                        List<BattleUnit> t = getArrys(k == 0 ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY);

                        for (int i = 0; i < t.Count; ++i)
                        {
                            if (t[i].m_nowHP == 0 || t[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;
                            if (Geometry2D.isHitEllipse_Point(t[i].m_pos, t[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                            {
                                m_touchUnitArmy = k == 0 ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY;
                                m_touchUnitIndex = i;
                                m_touchType = TOUCH_DOWN;
                                m_selectObject2.init();

                                return;
                            }
                        }
                    }
                    // An empty-map press stops camera follow and records the start point. The drag
                    // handling below measures finger movement from this point.
                    m_cameraTarget = -1;
                    m_mapTouchBefor.copy(input.getTouchPos().x, input.getTouchPos().y);
                    m_touchType = MAP_OFFSET_DOWN;
                    m_scrollPoint = 0f;

                    // Long-press countdown. It takes 60 move updates with the finger still within
                    // 10 units of the start point to enter stop mode.
                    m_stopCount = 60;
                    m_firstTouch.copy(m_mapTouchBefor);
                }
                break;
            case ValteRioInput.InputTouchState.INPUT_STATE_MOVE:
                if (m_touchType == MAP_OFFSET_DOWN)
                {
                    // Dragging down lowers the offset by the same distance and dragging up raises
                    // it, clamped to 0..480. For example, an offset of 200 and a finger move from
                    // y 300 to y 340 gives an offset of 160.
                    m_scrollPoint = ValteRio.Math.Common.MIN(m_scrollPoint + (input.getTouchPos().y - m_mapTouchBefor.y), 30f);

                    m_cameraTarget = -1;
                    m_offset = ValteRio.Math.Common.CLAMP(480f, 0, m_offset - (input.getTouchPos().y - m_mapTouchBefor.y));
                    m_mapTouchBefor.y = input.getTouchPos().y;

                    // m_stopCount is 0 or more only while the long press is still possible. Once
                    // it reaches 0, a sound plays, stop mode turns on and the touch phase is
                    // cleared, so later moves in this press no longer scroll. Moving 10 units or
                    // more from the start instead sets the count to -1, which ends the test and
                    // clears stop mode.
                    if (m_stopCount >= 0)
                    {
                        if (Vector2.lenght(new Vector2(input.getTouchPos().x, input.getTouchPos().y) - m_firstTouch) < 10f)
                        {
                            m_stopCount -= 1;
                            if (m_stopCount == 0)
                            {
                                ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
                                m_stopMode = true;
                                m_touchType = TOUCH_NONE;
                                m_selectObject.m_hide = true;
                                m_selectObject2.m_hide = true;
                            }
                        }
                        else
                        {
                            m_stopCount = -1;
                            m_stopMode = false;
                        }
                    }
                }
                else if (m_touchUnitArmy == ARMY_TYPE_PLAYER)
                {


                    // When the pressed player unit dies or starts its death animation mid-drag,
                    // the highlights are hidden and the press is abandoned, so the release does
                    // nothing.
                    if (m_playerUnits[m_touchUnitIndex].m_nowHP <= 0 || m_playerUnits[m_touchUnitIndex].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || m_playerUnits[m_touchUnitIndex].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED_ANIM)
                    {
                        m_selectObject.m_hide = true;
                        m_selectObject2.m_hide = true;

                        m_touchType = TOUCH_NONE;
                        break;
                    }

                    // While a player unit is dragged, m_selectObject2 marks that unit and
                    // m_selectObject marks whichever other unit is under the finger. The second
                    // marker is hidden when the finger is over empty map.
                    BattleUnit t = isTouchUnit(input, m_playerUnits[m_touchUnitIndex]);

                    m_selectObject2.update(m_playerUnits[m_touchUnitIndex].m_pos.x, m_playerUnits[m_touchUnitIndex].m_pos.y);
                    m_selectObject2.m_hide = false;
                    m_selectObject2.base_scale = m_playerUnits[m_touchUnitIndex].getSize();

                    // Restarting the marker animation only when the hovered unit changes keeps it
                    // running smoothly while the finger stays on one target.
                    if (m_selectTemp != t)
                    {
                        m_selectObject.init();
                    }
                    m_selectTemp = t;

                    if (t != null)
                    {
                        m_selectObject.update(t.m_pos.x, t.m_pos.y);
                        m_selectObject.m_hide = false;
                        m_selectObject.base_scale = t.getSize();
                    }
                    else
                    {
                        m_selectObject.init();
                        m_selectObject.m_hide = true;
                    }
                }
                break;
            // Release. Both markers are hidden first. Only a press that started on a unit does
            // anything, and the touch phase is cleared at the end of every path that reaches the
            // bottom of this case.
            case ValteRioInput.InputTouchState.INPUT_STATE_UP:

                m_selectObject.m_hide = true;
                m_selectObject2.m_hide = true;
                if (m_touchType == TOUCH_DOWN)
                {
                    if (m_touchUnitArmy == ARMY_TYPE_PLAYER)
                    {
                        // Units that are running away or under repair ignore orders, and the press
                        // is dropped.
                        if (m_playerUnits[m_touchUnitIndex].isRunaway() || m_playerUnits[m_touchUnitIndex].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
                        {
                            m_touchType = TOUCH_NONE;
                            break;
                        }
                        // Release targets are checked in a fixed order: enemies, then visible
                        // containers, then player units, then empty map. An enemy that overlaps a
                        // player unit therefore receives the attack order.
                        for (int i = 0; i < m_enemyUnits.Count; ++i)
                        {
                            if (m_enemyUnits[i].m_nowHP <= 0 || m_enemyUnits[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED) continue;
                            if (Geometry2D.isHitEllipse_Point(m_enemyUnits[i].m_pos, m_enemyUnits[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                            {
                                // Attack order: move toward the target with priority set, and
                                // clear any support or return-to-ship link so only one order is
                                // active.
                                m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
                                m_playerUnits[m_touchUnitIndex].m_target = m_enemyUnits[i];
                                m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                m_playerUnits[m_touchUnitIndex].m_support = null;
                                m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                m_touchType = TOUCH_NONE;
                                return;
                            }
                        }
                        for (int i = 0; i < m_containerUnits.Count; ++i)
                        {
                            if (m_containerUnits[i].m_nowHP <= 0 || m_containerUnits[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED) continue;
                            if (((ContainerUnit)m_containerUnits[i]).m_hide == true) continue;

                            if (Geometry2D.isHitEllipse_Point(m_containerUnits[i].m_pos, m_containerUnits[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                            {
                                m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
                                m_playerUnits[m_touchUnitIndex].m_target = m_containerUnits[i];
                                m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                m_playerUnits[m_touchUnitIndex].m_support = null;
                                m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                m_touchType = TOUCH_NONE;
                                return;
                            }
                        }

                        // Releasing on a player unit gives one of three orders. On the same unit,
                        // the camera follows it. On a ship, a non-ship unit is sent back to that
                        // ship. On any other ally, the pressed unit is assigned to support it.
                        // Units with 0 HP or under repair are skipped.
                        for (int i = 0; i < m_playerUnits.Count; ++i)
                        {
                            if (m_playerUnits[i].m_nowHP <= 0 || m_playerUnits[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;
                            if (Geometry2D.isHitEllipse_Point(m_playerUnits[i].m_pos, m_playerUnits[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                            {
                                if (i == m_touchUnitIndex)
                                {
                                    setCameraTarget(m_playerUnits[m_touchUnitIndex]);
                                    m_touchType = TOUCH_NONE;

                                } else if (m_playerUnits[i].isShip() && !m_playerUnits[m_touchUnitIndex].isShip())
                                {
                                	// 帰還対象のユニットが出撃中(it has a returnShip not null)じゃないか確認する

                                    bool c = false;
                                	// The return order is refused when the number of player units
                                	// already returning to some ship is at least the target ship's
                                	// getRepirUnitNum(). For example, with a capacity of 2 and two
                                	// units already holding a return ship, a third unit is not
                                	// sent. The touch phase is cleared either way.
                                	int d = 0;
                                	for ( int j=0; j < m_playerUnits.Count; j++ ){
                                		if (m_playerUnits[j].m_returnShip != null) {
                                            d++;
                                		}
                                	}
                                    if (d >= m_playerUnits[i].getRepirUnitNum()) {
                                        c = true;
                                    }
                                	if (!c) {
                                	    m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT;
                                 	    m_playerUnits[m_touchUnitIndex].m_support = null;
                                        m_playerUnits[m_touchUnitIndex].m_target = null;
                                        m_playerUnits[m_touchUnitIndex].m_returnShip = m_playerUnits[i];
                                        m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                    }
                                    m_touchType = TOUCH_NONE;
                                }
                                else if (checkSupport(m_playerUnits[m_touchUnitIndex]) == 0)
                                {
                                    // Support is only assigned when no unit currently supports the
                                    // pressed unit (checkSupport returns 0). Otherwise the release
                                    // on an ally does nothing.
                                    m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
                                    m_playerUnits[m_touchUnitIndex].m_support = m_playerUnits[i];
                                    m_playerUnits[m_touchUnitIndex].m_target = null;
                                    m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                    m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                    m_touchType = TOUCH_NONE;
                                }
                                return;
                            }
                        }

                        {
                            // Move order to empty map. x is clamped to size..720 minus size. y is
                            // clamped to size times the ellipse factor at the top and 70 units
                            // short of the map bottom at the other end. With size 20, a touch at x
                            // 5 becomes x 20 and a touch at x 710 becomes x 700.
                            float size = m_playerUnits[m_touchUnitIndex].getSize();
                            m_playerUnits[m_touchUnitIndex].m_temp.copy(
                                ValteRio.Math.Common.CLAMP(MAP_WIDTH_SIZE - size, size, input.getTouchPos().x),
                                ValteRio.Math.Common.CLAMP(MAP_HEIGHT_SIZE - 70 - (size * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM), (size * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM), input.getTouchPos().y + m_offset));
                            m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT;
                            m_playerUnits[m_touchUnitIndex].m_target = null;
                            m_playerUnits[m_touchUnitIndex].m_priorty = true;
                            m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                            m_playerUnits[m_touchUnitIndex].m_support = null;
                            m_touchType = TOUCH_NONE;
                        }
                    }
                    else
                    {
                        // An enemy press gives no order. If the finger is released still on that
                        // enemy, the camera follows it.
                        BattleUnit u = getArrys(m_touchUnitArmy)[m_touchUnitIndex];
                        if (Geometry2D.isHitEllipse_Point(u.m_pos, u.getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                        {
                            setCameraTarget(u);
                            m_touchType = TOUCH_NONE;
                        }
                    }
                }
                else
                {
                    m_touchType = TOUCH_NONE;
                }
                m_touchType = TOUCH_NONE;

                break;
        }
    }

    /// <summary>
    /// Runs each unit's own death check, first for units in m_allUnit and then for containers.
    /// draw() calls this before rendering.
    /// </summary>
    public void dedCheck()
    {
        for (int i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].dedCheck();
        }
        for (int i = 0; i < m_containerUnits.Count; ++i)
        {
            m_containerUnits[i].dedCheck();
        }
    }

    /// <summary>
    /// Advances the animation of every placed unit, including dead units and containers still in
    /// m_sortUnit.
    /// </summary>
    public void updateUnitAnimetion()
    {
        for (int i = 0; i < m_sortUnit.Count; ++i)
        {
            m_sortUnit[i].updateAnimation();
        }
    }

    /// <summary>
    /// Runs each in-play unit's update with the object manager given to initialize. Containers are
    /// not included.
    /// </summary>
    public void updateAttack()
    {
        for (int i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].update(m_objManager);
        }
    }

    /// <summary>
    /// Sets the bonus levels of all player units. -1 is the default and means "work it out per
    /// unit": the unit bonus then comes from BattleScene.getAddUnitLv and the character bonus from
    /// BattleScene.addCharaLv. Any other value is applied to every unit unchanged.
    /// </summary>
    public void setAddLevel(short unit = -1 , short chara=-1)
    {
        for (int i = 0; i < m_playerUnits.Count; i++)
        {
            if (unit != -1){
                m_playerUnits[i].m_machine.m_unit.setAddLevel(unit);
            }
            else{
                m_playerUnits[i].m_machine.m_unit.setAddLevel((short)(BattleScene.getAddUnitLv(m_playerUnits[i])));
            }
            if (chara != -1){
                m_playerUnits[i].m_machine.m_chara.add_level = chara;
            }
            else{
                m_playerUnits[i].m_machine.m_chara.add_level = (short)(BattleScene.addCharaLv(m_playerUnits[i].m_machine.m_chara));
            }
        }
    }
	/// <summary>
	/// Gives every in-play unit its auto-repair step.
	/// </summary>
	public void updateAutoRepair(){
		for( int i = 0 ; i < m_allUnit.Count ; ++i ){
			m_allUnit[i].autoRepair();
		}
	}
    /// <summary>
    /// Counts each in-play unit's wait time down by 1 per call, stopping at 0. A wait time of 3
    /// reaches 0 after three calls and stays there.
    /// </summary>
    public void updateTime()
    {
        for (int i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].m_waitTime = (short)ValteRio.Math.Common.MAX(0, m_allUnit[i].m_waitTime - 1);
        }
    }
    /// <summary>
    /// Heals every living player unit by the fraction p of its maximum HP, capped at that maximum,
    /// and adds a repair effect on each. A p of 0 or less does nothing. Dead units and units with 0
    /// HP are skipped.
    /// </summary>
    public void skillRepair(float p)
    {
        if (p <= 0f) return;
        List<BattleUnit> array = getArrys(ARMY_TYPE_PLAYER);
        for (int i = 0; i < array.Count; ++i)
        {
            if (array[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || array[i].m_nowHP <= 0) continue;

            // The heal is truncated to an int before it is added. With a maximum of 1000, current
            // HP of 900 and p of 0.2, 900 plus 200 is clamped to 1000.
            array[i].m_nowHP = ValteRio.Math.Common.CLAMP(array[i].m_machine.getHP(), 0, (array[i].m_nowHP + (int)(array[i].m_machine.getHP() * p)));

            BattleScene.getEffectObjManager().add(
                RepairEffectObject.createObject( array[i] )
                );
        }
    }
    /// <summary>
    /// Speed-up skill. Living ships first get a bonus of ship_speed, clamped to 0..4. speed_up then
    /// gives +2 speed (capped at 4) to non-ship units, spending one point per unit. Units whose own
    /// character skill has speed_up always receive it. Random other units receive the points left
    /// over. It does nothing when both values are 0 or less or the skill is null.
    /// </summary>
    public void skillSpeedUp(CharacterSkill skill)
    {
        if (skill == null) return;
        if (skill.speed_up <= 0 && skill.ship_speed <= 0) return;

        int speep = skill.speed_up;
        if (skill.ship_speed > 0)
        {
            for (int i = 0; i < m_playerUnits.Count; i++)
            {
                if (m_playerUnits[i].m_nowHP <= 0) continue;
                if (!m_playerUnits[i].isShip()) continue;
                // The ship bonus is added to the existing m_skillAddSpeed without a cap on the
                // total. A ship_speed of 6 adds 4.
                m_playerUnits[i].m_skillAddSpeed += ValteRio.Math.Common.CLAMP(4, 0, (int)skill.ship_speed);
            }
        }

        // Each pass spends one point on every non-ship unit that has its own speed-up skill, then
        // picks random distinct units from the rest for the points left. The loop stops when no
        // candidates remain or the points run out.
        while(speep > 0)
        {
            List<int> nextCharge = new List<int>();
            for (int i = 0; i < m_playerUnits.Count; i++)
            {
                if (m_playerUnits[i].m_nowHP <= 0) continue;
                if (m_playerUnits[i].isShip()) continue;
                if (m_playerUnits[i].m_machine.m_chara.getSkill().speed_up > 0)
                {
                    m_playerUnits[i].m_skillAddSpeed = ValteRio.Math.Common.CLAMP(4f, 0f, m_playerUnits[i].m_skillAddSpeed + 2f);
                    speep--;
                }
                else
                {
                    nextCharge.Add(i);
                }
            }
            if (nextCharge.Count == 0) break;

            int t = 0;
            for (int i = 0; i < speep; i++)
            {
                if (nextCharge.Count == 0)
                {
                    break;
                }
                // The picked unit is removed from the candidate list, so no unit is picked twice
                // in one pass. A roll outside the list is skipped but still counts as a spent
                // point through t.
                int r = GameParameter.getRandum(nextCharge.Count);
                if (r >= nextCharge.Count) continue;

                m_playerUnits[nextCharge[r]].m_skillAddSpeed = ValteRio.Math.Common.CLAMP(4f, 0f, m_playerUnits[nextCharge[r]].m_skillAddSpeed + 2f);
                nextCharge.RemoveAt(r);
                
                t += 1;
            }
            speep -= t;
        }
    }
    /// <summary>
    /// Clears the speed bonus of every player unit, ship bonus included.
    /// </summary>
    public void skillSpeedDown()
    {
        for (int i = 0; i < m_playerUnits.Count; i++)
        {
            m_playerUnits[i].m_skillAddSpeed = 0;
        }
    }
    /// <summary>
    /// Gives every player unit the all-range flag from BattleScene.getSkillAllRange.
    /// skillAdvantageDown sets it back to false.
    /// </summary>
    public void skillAdvantageUp()
    {
        for (int i = 0; i < m_playerUnits.Count; i++)
        {
            m_playerUnits[i].m_advantage = BattleScene.getSkillAllRange();
        }
    }
    public void skillAdvantageDown()
    {
        for (int i = 0; i < m_playerUnits.Count; i++)
        {
            m_playerUnits[i].m_advantage = false;
        }
    }
    /// <summary>
    /// Paralysis skill. Each living enemy unit that is not a raid boss, not under repair and not
    /// already paralyzed (m_palsyTime is 0) is paralyzed with a p percent chance. The unit then
    /// gets the paralysis animation, a time of 300, the pressure flag and a text popup. A p of 0
    /// does nothing.
    /// </summary>
    public void skillPalsyEnemey(int p)
    {
        if (p == 0)
        {
            return;
        }
        for (int i = 0; i < m_allUnit.Count; i++)
        {
            if (m_allUnit[i].isRaidBoss())
            {
                continue;
            }
            if (m_allUnit[i].m_nowHP <= 0)
            {
                continue;
            }
            if (m_allUnit[i].m_army == ARMY_TYPE_PLAYER)
            {
                continue;
            }
            if (m_allUnit[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
            {
                continue;
            }
            // Rolled once per unit, so with p of 25 and eight eligible enemies, about two are
            // affected on average.
            if (GameParameter.getRandum(100) < p && m_allUnit[i].m_palsyTime == 0)
            {
                m_allUnit[i].m_palsy = true;
                m_allUnit[i].createPalsyAnim();
                m_allUnit[i].m_palsyTime = 300;
                m_allUnit[i].m_pressure = true;
                BattleScene.getEffectObjManager().add(new DmageDrawObject(m_allUnit[i], "壓力", 10, 20, false));

            }
        }
    }

    /// <summary>
    /// Lucky-shot skill. If no more living player units exist than luck_shot, all of them get the
    /// flag. Otherwise luck_shot distinct living units are picked at random, each pick removed from
    /// the list. For example, with 5 living units and luck_shot 2, two different units get the
    /// flag.
    /// </summary>
    public void skillLuckyShot(CharacterSkill skill)
    {
        if (skill == null)
        {
            return;
        }
        if (skill.luck_shot <= 0)
        {
            return;
        }
        List<int> list = new List<int>();
        for (int i = 0; i < m_playerUnits.Count; i++)
        {
            if (m_playerUnits[i].m_nowHP <= 0)
            {
                continue;
            }
            list.Add(i);
        }
        if (list.Count <= skill.luck_shot)
        {
            for (int j = 0; j < list.Count; j++)
            {
                m_playerUnits[list[j]].luck_shot_mode = true;
            }
        }
        else
        {
            for (int j = 0; j < skill.luck_shot; j++)
            {
                int offset = GameParameter.getRandum(list.Count);
                if (offset >= list.Count)
                {
                    continue;
                }
                m_playerUnits[list[offset]].luck_shot_mode = true;
                list.RemoveAt(offset);
            }
        }
    }

    /// <summary>
    /// Same selection as skillLuckyShot, using three_way_nullity as the count and setting
    /// m_three_way_cancel. A null skill or a count of 0 or less does nothing.
    /// </summary>
    public void skillThreeWayCancel(CharacterSkill skill)
    {
        if (skill == null)
        {
            return;
        }
        if (skill.three_way_nullity <= 0)
        {
            return;
        }
        List<int> list = new List<int>();
        for (int i = 0; i < m_playerUnits.Count; i++)
        {
            if (m_playerUnits[i].m_nowHP <= 0)
            {
                continue;
            }
            list.Add(i);
        }
        if (list.Count <= skill.three_way_nullity)
        {
            for (int j = 0; j < list.Count; j++)
            {
                m_playerUnits[list[j]].m_three_way_cancel = true;
            }
        }
        else
        {
            for (int j = 0; j < skill.three_way_nullity; j++)
            {
                int offset = GameParameter.getRandum(list.Count);
                if (offset >= list.Count)
                {
                    continue;
                }
                m_playerUnits[list[offset]].m_three_way_cancel = true;
                list.RemoveAt(offset);
            }
        }
    }

    /// <summary>
    /// Clears the three-way cancel flag, the all-range flag, the speed bonuses and the lucky-shot
    /// flag on all player units. m_tensionMax, set by skillTensionUp, is not changed here.
    /// </summary>
    public void skilReset()
    {
        skillThreeWayCancelReset();
        skillAdvantageDown();
        skillSpeedDown();
        skillLuckyShotReset();
    }

    public void skillThreeWayCancelReset()
    {
        for (int i = 0; i < m_playerUnits.Count; i++)
        {
            m_playerUnits[i].m_three_way_cancel = false;
        }
    }
    public void skillLuckyShotReset()
    {
        for (int i = 0; i < m_playerUnits.Count; i++)
        {
            m_playerUnits[i].luck_shot_mode = false;
        }
    }
    /// <summary>
    /// Morale skill. Using the same random selection as the other count-based skills, up to
    /// `morale` living player units get m_tensionMax set to 10 * 60, which is 600.
    /// </summary>
    public void skillTensionUp(CharacterSkill skill)
    {
        if (skill == null)
        {
            return;
        }
        if (skill.morale <= 0)
        {
            return;
        }
        List<int> list = new List<int>();
        for (int i = 0; i < m_playerUnits.Count; i++)
        {
            if (m_playerUnits[i].m_nowHP <= 0)
            {
                continue;
            }
            list.Add(i);
        }
        if (list.Count <= skill.morale)
        {
            for (int j = 0; j < list.Count; j++)
            {
                m_playerUnits[list[j]].m_tensionMax = 10 * 60;
            }
        }
        else
        {
            for (int j = 0; j < skill.morale; j++)
            {
                int offset = GameParameter.getRandum(list.Count);
                if (offset >= list.Count)
                {
                    continue;
                }
                m_playerUnits[list[offset]].m_tensionMax = 10 * 60;
                list.RemoveAt(offset);
            }
        }
    }

    public float m_addAtkSpeed_item = 1f;
    public float m_downAtkSpped_item = 1f;
    public float m_addMoveSpeed_item = 0f;
    public float m_downMoveSpped_item = 0f;
    public short m_addPower_item = 0;
    public short m_addAbs_item = 0;
    public short m_addDefencei_tem = 0;

    /// <summary>
    /// Movement step. For each in-play unit that is not dead, moveUpdate computes the next position
    /// in m_move. That position is pushed out of every other collidable live unit, and the result
    /// is stored in m_pos. Units are processed in list order, so later units collide against
    /// positions already updated this frame. Containers move afterwards with no collision.
    /// </summary>
    public void moveAction()
    {
        for (int i = 0; i < m_allUnit.Count; ++i)
        {
            if (m_allUnit[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED) continue;
            m_allUnit[i].moveUpdate();

            // Units flagged noHitCheck neither get pushed out nor push others. Units with 0 HP or
            // under repair are also not obstacles.
            if (m_allUnit[i].noHitCheck) continue;

            for (int j = 0; j < m_allUnit.Count; ++j)
            {
                if (i == j) continue;

                if (m_allUnit[j].noHitCheck) continue;
                if (m_allUnit[j].m_nowHP <= 0 || m_allUnit[j].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;

                // A non-null result is a corrected position outside the other unit's ellipse. The
                // unit is told about the contact through abutmentTarget, and the corrected
                // position replaces its move. Each obstacle then tests against the already
                // corrected value, so several overlaps are resolved one after another.
                Vector2 n = Geometry2D.isHitEllipse(m_allUnit[j].m_pos, m_allUnit[i].m_move, m_allUnit[j].getSize(), m_allUnit[i].getSize(), 1f, BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM);

                if (n != null)
                {
                    m_allUnit[i].abutmentTarget(m_allUnit[j]);
                    m_allUnit[i].m_move.copy(n);
                }
            }
            m_allUnit[i].m_pos.copy(m_allUnit[i].m_move);
        }

        for (int i = 0; i < m_containerUnits.Count; ++i)
        {
            m_containerUnits[i].moveUpdate();
        }
    }

    /// <summary>
    /// Called after a unit is added. Every other non-dead unit in m_allUnit is pushed, one obstacle
    /// after another, out of the ellipses of all live units that are not under repair, the newcomer
    /// included. The newcomer is skipped as the moved unit and therefore keeps its spawn point.
    /// </summary>
    public void addSeting(BattleUnit unit )
    {
        for (int i = 0; i < m_allUnit.Count; ++i)
        {
            if (m_allUnit[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED)
                continue;

            if (m_allUnit[i] == unit )
                continue;

            Vector2 g = new Vector2(m_allUnit[i].m_pos);

            for (int j = 0; j < m_allUnit.Count; ++j)
            {
                if (i == j) continue;
                if (m_allUnit[j].m_nowHP <= 0 || m_allUnit[j].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;

                Vector2 n = Geometry2D.isHitEllipse(m_allUnit[j].m_pos, g, m_allUnit[j].getSize(), m_allUnit[i].getSize(), 1f, BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM);

                if (n != null)
                {
                    g.copy(n);
                }
            }
            m_allUnit[i].m_pos.copy(g);
        }
    }

    /// <summary>
    /// Ids pushed as strings through timeEnemyFlag_Push and parsed to ints. Duplicates are allowed
    /// and are all removed together by timeEnemyFlag_Pop.
    /// </summary>
    public System.Collections.Generic.List<int> m_enemyFlag = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Per-frame bookkeeping. Dead units are dropped from m_allUnit and counted as player or enemy
    /// breaks, each exactly once, since removal takes them out of the loop for good. m_sortUnit is
    /// then re-sorted for drawing.
    /// </summary>
    public void update()
    {
        for (int i = 0; i < m_allUnit.Count; ++i)
        {
            BattleUnit unit = m_allUnit[i];

            if (unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED)
            {
                // Stepping i back after RemoveAt makes the next iteration look at the element that
                // moved into slot i, so two dead units in a row are both removed.
                m_allUnit.RemoveAt(i);
                if (unit.m_army == ARMY_TYPE_PLAYER)
                {
                    m_playerBreakNum += 1;
                }
                else if (unit.m_army == ARMY_TYPE_ENEMY)
                {
                    m_enemyBreakNum += 1;
                }
                --i;
            }
        }

        // Non-raid-boss units come first, ordered by ascending map y, and raid bosses come last.
        // draw() renders in list order, so raid bosses are drawn after all other units.
        m_sortUnit.Sort((x, y) =>
            {
                BattleUnit x2 = (BattleUnit)x;
                BattleUnit y2 = (BattleUnit)y;
                if (x2.isRaidBoss() == true && y2.isRaidBoss() != true)
                    return 1;
                if (x2.isRaidBoss() != true && y2.isRaidBoss() == true)
                    return -1;
                if (x2.m_pos.y < y2.m_pos.y)
                    return -1;
                if (x2.m_pos.y > y2.m_pos.y)
                    return 1;
                return 1;
            });
    }

    /// <summary>
    /// Draws each in-play unit's fire line. This is separate from draw().
    /// </summary>
    public void drawLine()
    {
        for (int i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].drawFireLine();
        }
    }

    /// <summary>
    /// Draws in fixed layers so later passes appear on top. In order: the death check, the
    /// selection markers, the ground circles and their depth pass (live containers included), the
    /// lines, the sprites in sorted order, the life bars, the icons, the camera cursor, the hit
    /// markers, the repair marks and finally the level labels.
    /// </summary>
    public void draw()
    {
        int i;

        dedCheck();

        m_selectObject.draw();
        m_selectObject2.draw();

        for (i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].drawCircle();
        }

        for (i = 0; i < m_containerUnits.Count; ++i)
        {
            if (m_containerUnits[i].m_nowHP > 0)
                m_containerUnits[i].drawCircle();
        }


        for (i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].drawCircleDepth();
        }

        for (i = 0; i < m_containerUnits.Count; ++i)
        {
            if (m_containerUnits[i].m_nowHP > 0)
                m_containerUnits[i].drawCircleDepth();
        }

        for (i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].drawLine();
        }

        for (i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].drawLineAnim();
        }

        for (i = 0; i < m_sortUnit.Count; ++i)
        {
            if (m_sortUnit[i] == null) continue;
            m_sortUnit[i].draw();
        }

        for (i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].drawLife();
        }
        for (i = 0; i < m_containerUnits.Count; ++i)
        {
            m_containerUnits[i].drawLife();
        }

        for (i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].drawIcon();
        }
        for (i = 0; i < m_containerUnits.Count; ++i)
        {
            m_containerUnits[i].drawIcon();
        }
        // The cursor is drawn 40 units above the followed unit, but only when m_cameraTarget is
        // set and still within the army list.
        if (getArrys(m_cameraArmy).Count > m_cameraTarget && m_cameraTarget != -1)
        {
            BattleUnit u = getArrys(m_cameraArmy)[m_cameraTarget];
            ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/cursor.png", -16, -40, 16, 0, 0, Matrix44.createTranslate(u.m_pos.x, u.m_pos.y - 40, -2f), 1, 1, 1, 1, 0, 0, 1, 1, false, false);
        }
        for (i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].drawHitUnit();
        }
        for (i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].drawRepairMark();
        }
        for (i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].drawLv();
        }
    }

    /// <summary>
    /// Minimap at one tenth scale, placed at the camera offset. It draws a backdrop, then living
    /// player units, enemy units and visible containers, each group with its own tint values. Dead
    /// units, units with 0 HP and units under repair are left out. Finally it draws the outline of
    /// the 480-unit tall visible window.
    /// </summary>
    public void drawMiniMap()
    {
        ValteRio.Math.Matrix44 m = ValteRio.Math.Matrix44.createScale(0.1f, 0.1f, 1f);

        ValteRio.Math.Matrix44 tm = ValteRio.Math.Matrix44.createTranslate(ValteRioSceneManager.getCameraOffset().x, ValteRioSceneManager.getCameraOffset().y, -2f);

        ValteRio2DManager.drawSprite(string.Empty, 0, 0, UnitManager.MAP_WIDTH_SIZE, UnitManager.MAP_HEIGHT_SIZE + 20, 0, m * tm, 0, 0, 0, 0.5f);
        foreach (BattleUnit unit in m_playerUnits)
        {
            if (unit.m_nowHP == 0 || unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;

            ValteRio2DManager.drawSprite(string.Empty, -unit.getSize(), -unit.getSize(), unit.getSize(), unit.getSize(), 0, Matrix44.createTranslate(unit.m_pos.x, unit.m_pos.y, 0) * m * tm, 0, 0, 1f);
        }

        foreach (BattleUnit unit in m_enemyUnits)
        {
            if (unit.m_nowHP == 0 || unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;

            ValteRio2DManager.drawSprite(string.Empty, -unit.getSize(), -unit.getSize(), unit.getSize(), unit.getSize(), 0, Matrix44.createTranslate(unit.m_pos.x, unit.m_pos.y, 0) * m * tm, 1, 0, 0);
        }

        foreach (ContainerObject unit in BattleScene.getContainers())
        {
            if (!unit.isMapDraw()) continue;

            ValteRio2DManager.drawSprite(string.Empty, -unit.getDrawSize(), -unit.getDrawSize(), unit.getDrawSize(), unit.getDrawSize(), 0, Matrix44.createTranslate(unit.m_pos.x, unit.m_pos.y, 0) * m * tm, 0, 1, 0);
        }

        // The top edge of the frame is at cameraY plus a tenth of cameraY and the bottom edge at
        // cameraY plus a tenth of (cameraY + 480). With cameraY 200, the edges are at y 220 and y
        // 268, and the frame is 72 wide.
        ValteRio2DManager.drawLine(0, ValteRioSceneManager.getCameraOffset().y + ValteRioSceneManager.getCameraOffset().y * 0.1f, MAP_WIDTH_SIZE / 10, ValteRioSceneManager.getCameraOffset().y + ValteRioSceneManager.getCameraOffset().y * 0.1f, -2f, _colorG: 1f);
        ValteRio2DManager.drawLine(0, ValteRioSceneManager.getCameraOffset().y + (ValteRioSceneManager.getCameraOffset().y + 480f) * 0.1f, MAP_WIDTH_SIZE / 10, ValteRioSceneManager.getCameraOffset().y + (ValteRioSceneManager.getCameraOffset().y + 480f) * 0.1f, -2f, _colorG: 1f);
        ValteRio2DManager.drawLine(0, ValteRioSceneManager.getCameraOffset().y + ValteRioSceneManager.getCameraOffset().y * 0.1f, 0, ValteRioSceneManager.getCameraOffset().y + (ValteRioSceneManager.getCameraOffset().y + 480f) * 0.1f, -2f, _colorG: 1f, _lineSize: 2f);
        ValteRio2DManager.drawLine(MAP_WIDTH_SIZE / 10, ValteRioSceneManager.getCameraOffset().y + ValteRioSceneManager.getCameraOffset().y * 0.1f, MAP_WIDTH_SIZE / 10, ValteRioSceneManager.getCameraOffset().y + (ValteRioSceneManager.getCameraOffset().y + 480f) * 0.1f, -2f, _colorG: 1f);
    }

    /// <summary>
    /// Draws edge markers for live units that are completely outside the 480-unit tall view. A unit
    /// above the view gets a marker 16 units below the top edge, and a unit below the view gets one
    /// 16 units above the bottom edge. For example, with camera y 200, a unit at y 150 of size 30
    /// ends at 180, which is above 200, so its marker is drawn at y 216. Hidden containers get no
    /// marker.
    /// </summary>
    public void drawUnitGuide()
    {
        foreach (BattleUnit unit in m_playerUnits)
        {
            if (unit.m_nowHP == 0 || unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;

            if (unit.m_pos.y + unit.getSize() < ValteRioSceneManager.getCameraOffset().y)
            {
                ValteRio2DManager.drawSprite(string.Empty, -16, -16, 16, 16, 0, Matrix44.createTranslate(unit.m_pos.x, ValteRioSceneManager.getCameraOffset().y + 16, 0), 0, 0, 1f, 0.5f);
            }

            if (unit.m_pos.y - unit.getSize() > ValteRioSceneManager.getCameraOffset().y + 480f)
            {
                ValteRio2DManager.drawSprite(string.Empty, -16, -16, 16, 16, 0, Matrix44.createTranslate(unit.m_pos.x, ValteRioSceneManager.getCameraOffset().y + 480f - 16, 0), 0, 0, 1f, 0.5f);
            }
        }

        foreach (BattleUnit unit in m_enemyUnits)
        {
            if (unit.m_nowHP == 0 || unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;

            if (unit.m_pos.y + unit.getSize() < ValteRioSceneManager.getCameraOffset().y)
            {
                ValteRio2DManager.drawSprite(string.Empty, -16, -16, 16, 16, 0, Matrix44.createTranslate(unit.m_pos.x, ValteRioSceneManager.getCameraOffset().y + 16, 0), 1f, 0, 0, 0.5f);
            }

            if (unit.m_pos.y - unit.getSize() > ValteRioSceneManager.getCameraOffset().y + 480f)
            {
                ValteRio2DManager.drawSprite(string.Empty, -16, -16, 16, 16, 0, Matrix44.createTranslate(unit.m_pos.x, ValteRioSceneManager.getCameraOffset().y + 480f - 16, 0), 1f, 0, 0, 0.5f);
            }
        }

        foreach (ContainerUnit unit in m_containerUnits)
        {
            if (unit.m_nowHP == 0 || unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;
            if (unit.m_hide == true) continue;

            if (unit.m_pos.y + unit.getSize() < ValteRioSceneManager.getCameraOffset().y)
            {
                ValteRio2DManager.drawSprite(string.Empty, -16, -16, 16, 16, 0, Matrix44.createTranslate(unit.m_pos.x, ValteRioSceneManager.getCameraOffset().y + 16, 0), 0, 1, 0, 0.5f);
            }

            if (unit.m_pos.y - unit.getSize() > ValteRioSceneManager.getCameraOffset().y + 480f)
            {
                ValteRio2DManager.drawSprite(string.Empty, -16, -16, 16, 16, 0, Matrix44.createTranslate(unit.m_pos.x, ValteRioSceneManager.getCameraOffset().y + 480f - 16, 0), 0, 1, 0, 0.5f);
            }
        }
    }

    /// <summary>
    /// Lets each in-play unit choose or refresh its target.
    /// </summary>
    public void updateTarget()
    {
        for (int i = 0; i < m_allUnit.Count; ++i)
        {
            m_allUnit[i].updateTarget();
        }
    }

    /// <summary>
    /// Player defeat test. It returns true as soon as a dead ship is found. Otherwise it returns
    /// true only when every player unit is dead, which includes an empty list.
    /// </summary>
    public bool isArryAllDestroy()
    {
        bool result = true;
        for (int i=0;i< m_playerUnits.Count;++i )
        {
            if (m_playerUnits[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED)
            {
                if (m_playerUnits[i].isShip())   return true;
            }
            else
            {
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// True when every enemy has reached the dead state, or when there are no enemies.
    /// isEnemyAllDestroyTimeUp instead only needs every enemy's HP to be 0 or less, even while a
    /// death animation is still playing.
    /// </summary>
    public bool isEnemyAllDestroy()
    {
        for (int i = 0; i < m_enemyUnits.Count; ++i)
        {
            if (m_enemyUnits[i].m_state != BattleUnit.BattleParameterUtil.UNIT_STATE_DED) return false;
        }
        return true;
    }

    public bool isEnemyAllDestroyTimeUp()
    {
        for (int i = 0; i < m_enemyUnits.Count; ++i)
        {
            if (m_enemyUnits[i].m_nowHP > 0) return false;
        }
        return true;
    }

    /// <summary>
    /// True only if at least one raid boss exists among the enemies and every one of them is dead.
    /// With no raid boss it returns false, unlike isEnemyAllDestroy.
    /// </summary>
    public bool isRaidBossAllDestroy()
    {
        bool result = false;
        for (int i = 0; i < m_enemyUnits.Count; ++i)
        {
            if (m_enemyUnits[i].isRaidBoss())
            {
                result = true;

                if (m_enemyUnits[i].m_state != BattleUnit.BattleParameterUtil.UNIT_STATE_DED)
                    return false;
            }
        }
        if (result == false) return false;
        return true;
    }

    /// <summary>
    /// Makes the camera follow a living unit. The offset is set so the unit is 240 units below the
    /// top of the view, clamped to 0..480. A unit at y 600 gives an offset of 360, and a unit at y
    /// 100 gives 0. Dead units or units with 0 HP are ignored.
    /// </summary>
    public void setCameraTarget(BattleUnit unit)
    {
        if (unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || unit.m_nowHP <= 0)
        {
            return;
        }
        m_cameraArmy = unit.m_army;
        m_cameraTarget = unit.m_index;
        m_offset = ValteRio.Math.Common.CLAMP(480f, 0, (unit.m_pos.y - 240f));

        updateCameraTarget();
    }

    /// <summary>
    /// Moves the camera to the nearest living unit strictly below the current target (lower true)
    /// or strictly above it, searching both armies. Ties in distance go to the unit further left.
    /// The entry at the current camera index is skipped in each list. It does nothing when no unit
    /// is followed or no candidate exists.
    /// </summary>
    protected void nextCameraTargetScroll(bool lower)
    {
        if (m_cameraTarget == -1) return;

        float targetOffset = (float)(1000000);

        int target = -1;

        float targetY = getArrys(m_cameraArmy )[ m_cameraTarget ].m_pos.y;
        float xt = 1000;
        byte tr = 0;
        for ( int l=0;l< 2;++l)
        for (int i = 0; i < (l == 0 ? m_playerUnits.Count : m_enemyUnits.Count); ++i)
        {
            if ((l == 0 ? m_cameraTarget != i : true) && (l == 1 ? m_cameraTarget != i : true))
            {
                BattleUnit u = l == 0 ? m_playerUnits[i] : m_enemyUnits[i];

                if (u.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || u.m_nowHP <= 0) continue;

                float offset = lower == true ? u.m_pos.y - targetY : targetY - u.m_pos.y;

                if (offset <= 0f)
                    continue;

                if (offset < targetOffset)
                {
                    target = i;
                    targetOffset = offset;
                    xt = u.m_pos.x;
                    tr = (byte)l;
                }
                else if (offset == targetOffset)
                {
                    if (xt > u.m_pos.x)
                    {
                        xt = u.m_pos.x;
                        target = i;
                        targetOffset = offset;
                        tr = (byte)l;
                    }
                }
            }
        }
        if (target == -1) return;

        m_cameraArmy = tr == 0 ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY;
        m_cameraTarget = target;
        m_offset = ValteRio.Math.Common.CLAMP(480f, 0, (getArrys(m_cameraArmy)[m_cameraTarget].m_pos.y - 240f));

        updateCameraTarget();
    }

    /// <summary>
    /// When the followed unit has died, dropped to 0 HP or gone to repair, switches to the living
    /// unit of the same army whose y is closest to where the old target was, ties going to the
    /// smaller x. If no unit qualifies, the target becomes -1 and the offset is left unchanged. A
    /// target that is still valid returns immediately.
    /// </summary>
    protected void nextCameraTarget()
    {
        float targetY = 0;

        List<BattleUnit> units = getArrys(m_cameraArmy);
        if ( m_cameraTarget != -1 )
        if (units[m_cameraTarget].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || units[m_cameraTarget].m_nowHP <= 0 || units[m_cameraTarget].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
        {
            targetY = units[m_cameraTarget].m_pos.y;
            m_cameraTarget = -1; // 一回キャンセルしてみる
        }

        if (m_cameraTarget != -1) return;

        float targetOffset = (float)(1000000);
        int target = -1;

        float xt = 1000;
        for (int i = 0; i < units.Count; ++i)
        {
            BattleUnit u = units[i];
            if (u.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || u.m_nowHP <= 0 || u.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;

            float offset = ValteRio.Math.Common.ABS(u.m_pos.y - targetY);

            if (offset < targetOffset)
            {
                target = i;
                targetOffset = offset;
                xt = u.m_pos.x;
            }
            else if (offset == targetOffset)
            {
                if (xt > u.m_pos.x)
                {
                    xt = u.m_pos.x;
                    target = i;
                    targetOffset = offset;
                }
            }
        }

        m_cameraTarget = target;

        if (m_cameraTarget != -1)
            m_offset = ValteRio.Math.Common.CLAMP(480f, 0, (units[m_cameraTarget].m_pos.y - 240f));

    }

    protected float m_scrollPoint = 0f;
    /// <summary>
    /// Applies the camera each frame. With no target it uses the user's scroll offset. With a
    /// target it first lets nextCameraTarget replace a lost target, then scrolls only when the unit
    /// leaves the band 160..320 below the top of the view. For example, an offset of 360 with the
    /// unit at y 700 gives 340, so the offset rises by 20 to 380. With the unit at y 460, t is 100
    /// and the offset falls by 60.
    /// </summary>
    public void updateCameraTarget()
    {
        if (m_cameraTarget == -1)
        {
            ValteRioSceneManager.setCameraOffset(0f, m_offset);
            return;
        }
        nextCameraTarget();

        List<BattleUnit> u = getArrys( m_cameraArmy );
        // An index past the end of the army list drops the follow and falls back to the plain
        // scroll offset.
        if ( m_cameraTarget >= u.Count )
        {
            ValteRioSceneManager.setCameraOffset( 0f, m_offset );
            m_cameraTarget = -1;
            return;
        }
        try
        {
            float t = u[m_cameraTarget].m_pos.y - m_offset;

            if (t < 160f)
            {
                m_offset = ValteRio.Math.Common.CLAMP(480f, 0, (m_offset) + (t - 160f));
            }
            else if (t > 320f)
            {
                m_offset = ValteRio.Math.Common.CLAMP(480f, 0, (m_offset) + (t - 320f));
            }

            ValteRioSceneManager.setCameraOffset(0f, m_offset);
        }
        catch (Exception)
        { 
            
        }
    }

    public int getCameraIndex()
    {
        return m_cameraTarget;
    }

    public bool[,] m_containerMap = new bool[16, 12];

    private bool addContainerLoopMethod(bool[,] map, int x, int y, byte stage_type, bool open)
    {
        if (m_containerMap.GetLength(0) <= y || m_containerMap.GetLength(1) <= x)
            return false;

        if (m_containerMap[y, x] == false)
        {
            m_containerMap[y, x] = true;
            addContainer(x, y, stage_type, open);
            return true;
        }

        if (y > 0)
            if (!map[y - 1, x])
                if (addContainerLoopMethod(map, x, y - 1, stage_type, open))
                    return true;

        if (x > 0)
            if (!map[y, x - 1])
                if (addContainerLoopMethod(map, x - 1, y, stage_type, open))
                    return true;

        if (map.GetLength(0) > y + 1)
            if (!map[y + 1, x])
                if (addContainerLoopMethod(map, x, y + 1, stage_type, open))
                    return true;

        if (map.GetLength(1) > x + 1)
            if (!map[y, x + 1])
                if (addContainerLoopMethod(map, x + 1, y, stage_type, open))
                    return true;

        return false;
    }

    /// <summary>
    /// Public entry for placing a container at map coordinates. A container stays hidden, and so
    /// untouchable and unmarked, unless open is true.
    /// </summary>
    public void addContainerObjectMap(float x, float y, byte stage_type, bool open = false)
    {
        addContainer(x, y, stage_type, open);
    }

    public void subContainerObject(ContainerUnit unit)
    {
    }

    /// <summary>
    /// Creates one container of a random kind at (x, y). It loads its animation and the break
    /// effect for that kind, pushes it out of the existing containers, then adds it to
    /// m_containerUnits and m_sortUnit and re-sorts the draw order. Any exception drops the
    /// container silently.
    /// </summary>
    private void addContainer(float x, float y, byte stage_type, bool open)
    {
        try
        {
            MachineParameter ra = null;

            int container_id = 0;
            // Kind roll for stage type 0: below 30 gives kind 0, below 40 kind 1, below 80 kind 2,
            // below 90 kind 3 and anything else kind 4. That is 30/10/40/10/10 percent if the roll
            // covers 0..99. Other stage types give kind 0 below 45, kind 3 below 90 and kind 1
            // otherwise, so a roll of 60 gives kind 3.
            if (stage_type == 0)
            {
                int temp2 = GameParameter.getRandum(100);
                if (temp2 < 30)
                    container_id = 0;
                else if (temp2 < 40)
                    container_id = 1;
                else if (temp2 < 80)
                    container_id = 2;
                else if (temp2 < 90)
                    container_id = 3;
                else
                    container_id = 4;

            }
            else
            {
                int temp2 = GameParameter.getRandum(100);
                if (temp2 < 45)
                    container_id = 0;
                else if (temp2 < 90)
                    container_id = 3;
                else
                    container_id = 1;
            }
            // Kinds 0 and 2 build identical container parameters, as do kinds 1 and 4. Each kind
            // still keeps its own break effect below.
            switch (container_id)
            {
                case 0:
                    ra = MachineParameter.createObjectNormal(MSObject.createObject(DataBaseUnit.UnitInfo.createObjectContainer((byte)1, 5000)));
                    break;
                case 1:
                    ra = MachineParameter.createObjectNormal(MSObject.createObject(DataBaseUnit.UnitInfo.createObjectContainer((byte)2, 10000)));
                    break;
                case 2:
                    ra = MachineParameter.createObjectNormal(MSObject.createObject(DataBaseUnit.UnitInfo.createObjectContainer((byte)1, 5000)));
                    break;
                case 3:
                    ra = MachineParameter.createObjectNormal(MSObject.createObject(DataBaseUnit.UnitInfo.createObjectContainer((byte)1, 6000)));
                    break;
                case 4:
                    ra = MachineParameter.createObjectNormal(MSObject.createObject(DataBaseUnit.UnitInfo.createObjectContainer((byte)2, 10000)));
                    break;
            }

            ContainerUnit unit = new ContainerUnit(this, ra, false, container_id);

            string path = string.Empty;
            // The animation named by the container's unit id is used when present; otherwise the
            // fixed 30000101 file is used.
            if (FileLoader.isFileInArchive(GameResourcesRoot.UNIT_PATH + "anim/" + ra.m_unit.getID().ToString() + "_a.bytes") == true)
            {
                path = GameResourcesRoot.UNIT_PATH + "anim/" + ra.m_unit.getID().ToString() + "_a.bytes";
            }
            else
            {
                path = GameResourcesRoot.UNIT_PATH + "anim/" + 30000101 + "_a.bytes";
            }

            unit.m_pos = new Vector2(x, y);
            unit.m_temp.copy(unit.m_pos);

            unit.m_army = ARMY_TYPE_CONTAINER;
            unit.m_way = 0;

            unit.move_obj = new SpriteAnimeObject();
            unit.move_obj.LoadFromFile(path);
            unit.move_obj.ChangeSeq(unit.m_way);
            unit.move_obj.Update();

            unit.m_icon_obj = m_iconObj;

            unit.m_breakObj = new SpriteAnimeObject();

            switch (container_id)
            {
                case 0:
                    unit.m_breakObj.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/" + "get01" + "_a.bytes");
                    break;
                case 1:
                    unit.m_breakObj.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/" + "get02" + "_a.bytes");
                    break;
                case 2:
                    unit.m_breakObj.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/" + "get03" + "_a.bytes");
                    break;
                case 3:
                    unit.m_breakObj.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/" + "get04" + "_a.bytes");
                    break;
                case 4:
                    unit.m_breakObj.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/" + "get05" + "_a.bytes");
                    break;
            }
            unit.m_breakObj.ChangeSeq(0);

            unit.draw_obj = unit.move_obj;
            // The index is the container's slot in m_containerUnits. Id, AI, wait, follow and drop
            // fields are all zeroed for containers.
            unit.m_index = (byte)m_containerUnits.Count;
            unit.m_id = (short)0;
            unit.m_aiNumber = (byte)0;
            unit.m_waitTime = (short)0;
            unit.m_supportIndex = (int)0;
            unit.m_dropContainer = (byte)0;
            unit.m_hide = open ? false : true;

            // Repeats full passes while any push happened. In each pass the new container is
            // pushed out of every container in turn, once for each live container, and then
            // stored. t counts every push across passes.
            bool c = true;
            int t = 0;

            while (c)
            {
                // After more than 100 pushes the method returns without adding the container, so
                // crowded spots simply get no container.
                if (t > 100) return;
                c = false;
                for (int i = 0; i < m_containerUnits.Count; ++i)
                {
                    if (m_containerUnits[i].m_nowHP == 0) continue;
                    Vector2 s = new Vector2(unit.m_pos);

                    for (int j = 0; j < m_containerUnits.Count; ++j)
                    {
                        Vector2 n = Geometry2D.isHitEllipse(m_containerUnits[j].m_pos, s, m_containerUnits[j].getSize(), unit.getSize(), 1f, BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM);

                        if (n != null)
                        {
                            c = true;
                            s.copy(n);
                            t++;
                        }
                    }
                    unit.m_pos.copy(s);
                }
            }

            m_containerUnits.Add(unit);
            m_sortUnit.Add(unit);

            // Uses the same order as update(): non-raid-boss units by ascending y first, raid
            // bosses last. This puts the new container in its draw position straight away.
            this.m_sortUnit.Sort((x, y) =>
                {
                    BattleUnit x2 = (BattleUnit)x;
                    BattleUnit y2 = (BattleUnit)y;
                    if (x2.isRaidBoss() == true && y2.isRaidBoss() != true)
                        return 1;
                    if (x2.isRaidBoss() != true && y2.isRaidBoss() == true)
                        return -1;
                    if (x2.m_pos.y < y2.m_pos.y)
                        return -1;
                    if (x2.m_pos.y > y2.m_pos.y)
                        return 1;
                    return 1;
                });

            m_unitNum++;
        }
        catch (Exception)
        { }
    }

    /// <summary>
    /// True while at least one enemy flag id is stored.
    /// </summary>
    public bool isTimeCount()
    {
        if (m_enemyFlag.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes every occurrence of the id. Stepping i back keeps adjacent duplicates from being
    /// skipped.
    /// </summary>
    public void timeEnemyFlag_Pop(int id)
    {
        for (int i = 0; i < m_enemyFlag.Count; ++i)
        {
            if (m_enemyFlag[i] == id)
            {
                m_enemyFlag.RemoveAt(i);
                --i;
            }
        }
    }

    /// <summary>
    /// Parses the id with int.Parse, which throws on text that is not a number.
    /// </summary>
    public void timeEnemyFlag_Push(string id)
    {
        m_enemyFlag.Add(int.Parse(id));
    }

    public bool timeEnemyFlag_Check(int id)
    {
        for (int i = 0; i < m_enemyFlag.Count; ++i)
        {
            if (m_enemyFlag[i] == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Touch handler variant without map scrolling or long press. A press on empty map only stops
    /// camera follow. A press can pick a unit whatever its HP or repair state. A return to a ship
    /// is refused while any player unit has a return ship. Releasing on the pressed unit itself, or
    /// on a pressed enemy, gives no camera follow.
    /// </summary>
    public void keyInput_Type2(ValteRioInput input)
    {
        switch (input.getState(0))
        {
            case ValteRioInput.InputTouchState.INPUT_STATE_NO_TOUCH:
                m_touchType = TOUCH_NONE;
                m_selectObject.m_hide = true;
                m_selectObject2.m_hide = true;
                break;
            case ValteRioInput.InputTouchState.INPUT_STATE_TOUCH:
                if (m_touchType == TOUCH_NONE)
                {
                    for (byte k = 0; k < 2; ++k)
                    {
                        List<BattleUnit> t = getArrys(k == 0 ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY);

                        for (int i = 0; i < t.Count; ++i)
                        {
                            if (Geometry2D.isHitEllipse_Point(t[i].m_pos, t[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                            {
                                m_touchUnitArmy = k == 0 ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY;
                                m_touchUnitIndex = i;
                                m_touchType = TOUCH_DOWN;
                                m_selectObject2.init();

                                return;
                            }
                        }
                    }
                    m_cameraTarget = -1;
                }
                break;
            case ValteRioInput.InputTouchState.INPUT_STATE_MOVE:
                // Without a map drag phase, moves only update the hover markers, and only when the
                // last pressed unit belongs to the player.
                if (m_touchUnitArmy == ARMY_TYPE_PLAYER)
                {
                    BattleUnit t = isTouchUnit(input, m_playerUnits[m_touchUnitIndex]);

                    m_selectObject2.update(m_playerUnits[m_touchUnitIndex].m_pos.x, m_playerUnits[m_touchUnitIndex].m_pos.y);
                    m_selectObject2.m_hide = false;
                    m_selectObject2.base_scale = m_playerUnits[m_touchUnitIndex].getSize();

                    if (m_selectTemp != t)
                    {
                        m_selectObject.init();
                    }
                    m_selectTemp = t;

                    if (t != null)
                    {
                        m_selectObject.update(t.m_pos.x, t.m_pos.y);
                        m_selectObject.m_hide = false;
                        m_selectObject.base_scale = t.getSize();
                    }
                    else
                    {
                        m_selectObject.init();
                        m_selectObject.m_hide = true;
                    }
                }
                break;
            case ValteRioInput.InputTouchState.INPUT_STATE_UP:

                m_selectObject.m_hide = true;
                m_selectObject2.m_hide = true;
                if (m_touchType == TOUCH_DOWN)
                {
                    if (m_touchUnitArmy == ARMY_TYPE_PLAYER)
                    {
                        if (m_playerUnits[m_touchUnitIndex].isRunaway() == true)
                        {
                            m_touchType = TOUCH_NONE;
                            break;
                        }
                        for (int i = 0; i < m_enemyUnits.Count; ++i)
                        {
                            if (m_enemyUnits[i].m_nowHP == 0 || m_enemyUnits[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED) continue;
                            if (Geometry2D.isHitEllipse_Point(m_enemyUnits[i].m_pos, m_enemyUnits[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                            {
                                m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
                                m_playerUnits[m_touchUnitIndex].m_target = m_enemyUnits[i];
                                m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                m_playerUnits[m_touchUnitIndex].m_support = null;
                                m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                m_touchType = TOUCH_NONE;
                                return;
                            }
                        }
                        for (int i = 0; i < m_containerUnits.Count; ++i)
                        {
                            if (m_containerUnits[i].m_nowHP == 0 || m_containerUnits[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED) continue;
                            if (((ContainerUnit)m_containerUnits[i]).m_hide == true) continue;

                            if (Geometry2D.isHitEllipse_Point(m_containerUnits[i].m_pos, m_containerUnits[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                            {
                                m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
                                m_playerUnits[m_touchUnitIndex].m_target = m_containerUnits[i];
                                m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                m_playerUnits[m_touchUnitIndex].m_support = null;
                                m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                m_touchType = TOUCH_NONE;
                                return;
                            }
                        }

                        for (int i = 0; i < m_playerUnits.Count; ++i)
                        {

                            // Here dead units and units with 0 HP are skipped. Units under repair
                            // remain valid targets for return or support orders.
                            if (m_playerUnits[i].m_nowHP == 0 || m_playerUnits[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED) continue;
                            if (Geometry2D.isHitEllipse_Point(m_playerUnits[i].m_pos, m_playerUnits[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                            {
                                if (i == m_touchUnitIndex)
                                {
                                    m_touchType = TOUCH_NONE;

                                }
                                else if (m_playerUnits[i].isShip() && !m_playerUnits[m_touchUnitIndex].isShip())
                                {
                                	// 帰還対象のユニットが出撃中(it has a returnShip not null)じゃないか確認する
                                	bool flag = false;
                                	for ( int j=0; j < m_playerUnits.Count; j++ ){
                                		if (m_playerUnits[j].m_returnShip != null) {
                                			flag = true;
                                			break;
                                		}
                                	}
                                	if (!flag) {
                                	    m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT;
                                 	    m_playerUnits[m_touchUnitIndex].m_support = null;
                                        m_playerUnits[m_touchUnitIndex].m_target = null;
                                        m_playerUnits[m_touchUnitIndex].m_returnShip = m_playerUnits[i];
                                        m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                    }
                                    m_touchType = TOUCH_NONE;
                                }
                                else if (checkSupport(m_playerUnits[m_touchUnitIndex]) == 0)
                                {
                                    m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
                                    m_playerUnits[m_touchUnitIndex].m_support = m_playerUnits[i];
                                    m_playerUnits[m_touchUnitIndex].m_target = null;
                                    m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                    m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                    m_touchType = TOUCH_NONE;
                                }
                                return;
                            }
                        }

                        // Releases lower than map y 890 give no move order. Elsewhere the y clamp
                        // leaves no 70-unit margin, so the destination can reach the map bottom
                        // minus the unit's ellipse size.
                        if (input.getTouchPos().y + m_offset > 890f)
                        {

                        }
                        else
                        {
                            float size = m_playerUnits[m_touchUnitIndex].getSize();
                            m_playerUnits[m_touchUnitIndex].m_temp.copy(
                                ValteRio.Math.Common.CLAMP(MAP_WIDTH_SIZE - size, size, input.getTouchPos().x),
                                ValteRio.Math.Common.CLAMP(MAP_HEIGHT_SIZE - (size * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM), (size * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM), input.getTouchPos().y + m_offset));

                            m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT;
                            m_playerUnits[m_touchUnitIndex].m_target = null;
                            m_playerUnits[m_touchUnitIndex].m_priorty = true;
                            m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                            m_playerUnits[m_touchUnitIndex].m_support = null;
                        }
                    }

                    m_touchType = TOUCH_NONE;
                }
                else
                {
                    m_touchType = TOUCH_NONE;
                }
                m_touchType = TOUCH_NONE;

                break;
        }
    }
    /// <summary>
    /// Scroll-only handler. A press on a unit is recorded but never turns into an order or hover
    /// marker. A press on empty map starts a drag that moves the offset by the finger's vertical
    /// movement within 0..480. A release just returns to idle.
    /// </summary>
    public void keyInput_Type3(ValteRioInput input)
    {
        switch (input.getState(0))
        {
            case ValteRioInput.InputTouchState.INPUT_STATE_NO_TOUCH:
                m_touchType = TOUCH_NONE;
                break;
            case ValteRioInput.InputTouchState.INPUT_STATE_TOUCH:
                if (m_touchType == TOUCH_NONE)
                {
                    for (byte k = 0; k < 2; ++k)
                    {
                        List<BattleUnit> t = getArrys(k == 0 ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY);

                        for (int i = 0; i < t.Count; ++i)
                        {
                            if (Geometry2D.isHitEllipse_Point(t[i].m_pos, t[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                            {
                                m_touchUnitArmy = k == 0 ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY;
                                m_touchUnitIndex = i;
                                m_touchType = TOUCH_DOWN;

                                return;
                            }
                        }
                    }
                    m_cameraTarget = -1;
                    m_mapTouchBefor.copy(input.getTouchPos().x, input.getTouchPos().y);
                    m_touchType = MAP_OFFSET_DOWN;
                    m_scrollPoint = 0f;
                }
                break;
            case ValteRioInput.InputTouchState.INPUT_STATE_MOVE:
                if (m_touchType == MAP_OFFSET_DOWN)
                {
                    m_scrollPoint = ValteRio.Math.Common.MIN(m_scrollPoint + (input.getTouchPos().y - m_mapTouchBefor.y), 30f);

                    m_cameraTarget = -1;
                    m_offset = ValteRio.Math.Common.CLAMP(480f, 0, m_offset - (input.getTouchPos().y - m_mapTouchBefor.y));
                    m_mapTouchBefor.y = input.getTouchPos().y;
                }
                break;
            case ValteRioInput.InputTouchState.INPUT_STATE_UP:
                m_touchType = TOUCH_NONE;
                break;
        }
    }

    /// <summary>
    /// Handler that matches keyInput without the long-press stop mode. The press, drag, hover and
    /// release orders work the same way, including camera follow when releasing on the pressed unit
    /// or a pressed enemy. A return to a ship is refused while any player unit has a return ship.
    /// Move orders are only given above map y 880, the map height minus 80.
    /// </summary>
    public void keyInputt_Type4(ValteRioInput input)
    {
        switch (input.getState(0))
        {
            case ValteRioInput.InputTouchState.INPUT_STATE_NO_TOUCH:
                m_touchType = TOUCH_NONE;
                m_selectObject.m_hide = true;
                m_selectObject2.m_hide = true;
                break;
            case ValteRioInput.InputTouchState.INPUT_STATE_TOUCH:
                if (m_touchType == TOUCH_NONE)
                {
                    for (byte k = 0; k < 2; ++k)
                    {
                        List<BattleUnit> t = getArrys(k == 0 ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY);

                        for (int i = 0; i < t.Count; ++i)
                        {
                            if (t[i].m_nowHP == 0 || t[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;
                            if (Geometry2D.isHitEllipse_Point(t[i].m_pos, t[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                            {
                                m_touchUnitArmy = k == 0 ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY;
                                m_touchUnitIndex = i;
                                m_touchType = TOUCH_DOWN;
                                m_selectObject2.init();

                                return;
                            }
                        }
                    }
                    m_cameraTarget = -1;
                    m_mapTouchBefor.copy(input.getTouchPos().x, input.getTouchPos().y);
                    m_touchType = MAP_OFFSET_DOWN;
                    m_scrollPoint = 0f;

                    m_stopCount = 60;
                    m_firstTouch.copy(m_mapTouchBefor);
                }
                break;
            case ValteRioInput.InputTouchState.INPUT_STATE_MOVE:
                if (m_touchType == MAP_OFFSET_DOWN)
                {
                    m_scrollPoint = ValteRio.Math.Common.MIN(m_scrollPoint + (input.getTouchPos().y - m_mapTouchBefor.y), 30f);

                    m_cameraTarget = -1;
                    m_offset = ValteRio.Math.Common.CLAMP(480f, 0, m_offset - (input.getTouchPos().y - m_mapTouchBefor.y));
                    m_mapTouchBefor.y = input.getTouchPos().y;
                }
                else if (m_touchUnitArmy == ARMY_TYPE_PLAYER)
                {
                    BattleUnit t = isTouchUnit(input, m_playerUnits[m_touchUnitIndex]);

                    m_selectObject2.update(m_playerUnits[m_touchUnitIndex].m_pos.x, m_playerUnits[m_touchUnitIndex].m_pos.y);
                    m_selectObject2.m_hide = false;
                    m_selectObject2.base_scale = m_playerUnits[m_touchUnitIndex].getSize();

                    if (m_selectTemp != t)
                    {
                        m_selectObject.init();
                    }
                    m_selectTemp = t;

                    if (t != null)
                    {
                        m_selectObject.update(t.m_pos.x, t.m_pos.y);
                        m_selectObject.m_hide = false;
                        m_selectObject.base_scale = t.getSize();
                    }
                    else
                    {
                        m_selectObject.init();
                        m_selectObject.m_hide = true;
                    }
                }
                break;
            case ValteRioInput.InputTouchState.INPUT_STATE_UP:

                m_selectObject.m_hide = true;
                m_selectObject2.m_hide = true;
                if (m_touchType == TOUCH_DOWN)
                {
                    if (m_touchUnitArmy == ARMY_TYPE_PLAYER)
                    {
                        if (m_playerUnits[m_touchUnitIndex].isRunaway() == true)
                        {
                            m_touchType = TOUCH_NONE;
                            break;
                        }
                        for (int i = 0; i < m_enemyUnits.Count; ++i)
                        {
                            if (m_enemyUnits[i].m_nowHP == 0 || m_enemyUnits[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED) continue;
                            if (Geometry2D.isHitEllipse_Point(m_enemyUnits[i].m_pos, m_enemyUnits[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                            {
                                m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
                                m_playerUnits[m_touchUnitIndex].m_target = m_enemyUnits[i];
                                m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                m_playerUnits[m_touchUnitIndex].m_support = null;
                                m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                m_touchType = TOUCH_NONE;
                                return;
                            }
                        }
                        for (int i = 0; i < m_containerUnits.Count; ++i)
                        {
                            if (m_containerUnits[i].m_nowHP == 0 || m_containerUnits[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED) continue;
                            if (((ContainerUnit)m_containerUnits[i]).m_hide == true) continue;

                            if (Geometry2D.isHitEllipse_Point(m_containerUnits[i].m_pos, m_containerUnits[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                            {
                                m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
                                m_playerUnits[m_touchUnitIndex].m_target = m_containerUnits[i];
                                m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                m_playerUnits[m_touchUnitIndex].m_support = null;
                                m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                m_touchType = TOUCH_NONE;
                                return;
                            }
                        }

                        for (int i = 0; i < m_playerUnits.Count; ++i)
                        {
                            if (m_playerUnits[i].m_nowHP == 0 || m_playerUnits[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;
                            if (Geometry2D.isHitEllipse_Point(m_playerUnits[i].m_pos, m_playerUnits[i].getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                            {
                                if (i == m_touchUnitIndex)
                                {
                                    setCameraTarget(m_playerUnits[m_touchUnitIndex]);
                                    m_touchType = TOUCH_NONE;

                                }
                                else if (m_playerUnits[i].isShip() && !m_playerUnits[m_touchUnitIndex].isShip())
                                {
                                	// 帰還対象のユニットが出撃中(it has a returnShip not null)じゃないか確認する
                                	bool flag = false;
                                	for ( int j=0; j < m_playerUnits.Count; j++ ){
                                		if (m_playerUnits[j].m_returnShip != null) {
                                			flag = true;
                                			break;
                                		}
                                	}
                                	if (!flag) {
                                	    m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT;
                                 	    m_playerUnits[m_touchUnitIndex].m_support = null;
                                        m_playerUnits[m_touchUnitIndex].m_target = null;
                                        m_playerUnits[m_touchUnitIndex].m_returnShip = m_playerUnits[i];
                                        m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                    }
                                    m_touchType = TOUCH_NONE;
                                }
                                else if (checkSupport(m_playerUnits[m_touchUnitIndex]) == 0)
                                {
                                    m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
                                    m_playerUnits[m_touchUnitIndex].m_support = m_playerUnits[i];
                                    m_playerUnits[m_touchUnitIndex].m_target = null;
                                    m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                    m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                    m_touchType = TOUCH_NONE;
                                }
                                return;
                            }
                        }

                        // The 880 cutoff is the map height minus 80. Destinations are clamped
                        // without the 70-unit margin used in keyInput.
                        if (input.getTouchPos().y + m_offset > MAP_HEIGHT_SIZE - 80)
                        {

                        }
                        else
                        {
                            float size = m_playerUnits[m_touchUnitIndex].getSize();
                            m_playerUnits[m_touchUnitIndex].m_temp.copy(
                                ValteRio.Math.Common.CLAMP(MAP_WIDTH_SIZE - size, size, input.getTouchPos().x),
                                ValteRio.Math.Common.CLAMP(MAP_HEIGHT_SIZE - (size * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM), (size * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM), input.getTouchPos().y + m_offset));
                            m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT;
                            m_playerUnits[m_touchUnitIndex].m_target = null;
                            m_playerUnits[m_touchUnitIndex].m_priorty = true;
                            m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                            m_playerUnits[m_touchUnitIndex].m_support = null;
                        }
                    }
                    else
                    {
                        BattleUnit u = getArrys(m_touchUnitArmy)[m_touchUnitIndex];
                        if (Geometry2D.isHitEllipse_Point(u.m_pos, u.getSize(), 1f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset) == true)
                        {
                            setCameraTarget(u);
                            m_touchType = TOUCH_NONE;
                        }
                    }

                    m_touchType = TOUCH_NONE;
                }
                else
                {
                    m_touchType = TOUCH_NONE;
                }
                m_touchType = TOUCH_NONE;

                break;
        }
    }

    /// <summary>
    /// Restores units for a continue. Every player and enemy unit has its state reset. Player units
    /// that update() removed from m_allUnit are added back, and added to m_sortUnit if missing,
    /// with FindIndex guarding against duplicates. Enemies are only reset and not re-added.
    /// </summary>
    public void continueFunc()
    {
        for (int i = 0; i < m_playerUnits.Count; ++i)
        {
            m_playerUnits[i].resetUnitState();
            if (m_allUnit.FindIndex((u) => u == m_playerUnits[i]) < 0) m_allUnit.Add(m_playerUnits[i]);
            if (m_sortUnit.FindIndex((u) => u == m_playerUnits[i]) < 0) m_sortUnit.Add(m_playerUnits[i]);
        }

        for (int i = 0; i < m_enemyUnits.Count; ++i)
        {
            m_enemyUnits[i].resetUnitState();
        }
    }

    /// <summary>
    /// Asks each player and enemy machine to re-check its sub skills. Containers are not included.
    /// </summary>
    public void subSkillCheck()
    {
        for (int i = 0; i < this.m_playerUnits.Count; i++)
        {
            this.m_playerUnits[i].m_machine.updateSubSkillCheck();
        }
        for (int i = 0; i < this.m_enemyUnits.Count; i++)
        {
            this.m_enemyUnits[i].m_machine.updateSubSkillCheck();
        }
    }
}
