/*
 * Defines the scripted battle events: reinforcement conditions, the gate-break effect, and the
 * start, clear and message overlays. An EventObject holds one battle_base_param row and, through
 * the Trigger delegate picked by its reinforcement code, polls a condition each time main is
 * called; when it fires, it registers an AddUnitEvent with the EventManager. GBreakEvent plays an
 * animation and, on its first finished check, adds battle time and raises the gate-break flags on
 * BattleScene and BattleChecker. The overlay classes implement EventManager.EventObjectInterface
 * and share one EventTrigger, whose isTrigger is always true. So each overlay's getChengeMode
 * returns EVENT_STOP until that overlay's own isEnd reports completion.
 */
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using ValteRio;
using ValteRio.Math;
using UnityEngine;

//###################################################################
public class EventObject
{
    /// <summary>
    /// Source row for this event: reinforcement picks the condition, arg1/arg2 feed it, and
    /// unit_id, camp and pos_id drive the spawn.
    /// </summary>
    battle_base_param m_param;
	/// <summary>
	/// Stays null for any reinforcement code other than 1, 2 or 10; main then returns true at once
	/// without spawning.
	/// </summary>
	Trigger m_triger;
    int m_id;
    byte m_stageType;
    short addlevel;
    /// <summary>
    /// Hit points handed to AddUnitEvent; createObject always overwrites this -1 default.
    /// </summary>
    int m_hp = -1;
    //**********************************************************
    //! create
    //**********************************************************
	public static EventObject createObject( battle_base_param p , byte stage_type, short add, int hp)
    {
        // The pattern methods are bound to this instance, so each trigger reads its own object's
        // state when invoked.
        EventObject obj = new EventObject();
        obj.m_param = p;

        //reinforcement 1
        if (p.reinforcement == 1) obj.m_triger = new Trigger(obj.pattern_01);

        //reinforcement 2
        if (p.reinforcement == 2) obj.m_triger = new Trigger(obj.pattern_02);

        //reinforcement 10
        if ( p.reinforcement == 10 ) obj.m_triger = new Trigger(obj.pattern_10);

        obj.m_stageType = stage_type;
        // pos_id must parse as an int or int.Parse throws here; getGbreakText case 2 matches other
        // rows by this same parsed value.
        obj.m_id = int.Parse(p.pos_id);
        obj.addlevel = add;
        obj.m_hp = hp;
	return obj;
    }
    //**********************************************************
    //! main
    //**********************************************************
	public bool main(UnitManager uManager, EventManager eManager)
    {
        //condition null
        if (m_triger == null)
        {
            // Without a condition the event counts as finished and nothing is spawned.
            return true;
        }

        //trigger check
        if (m_triger.Invoke(m_param.arg1, m_param.arg2, uManager))
        {
            // A fired row with no unit (unit_id 0 or negative) completes the event without adding
            // anything.
            if (m_param.unit_id <= 0)
            {
                return true;
            }
            // Any exception from parsing camp or building the spawn is caught. In that case no
            // unit event is registered, but main still returns true.
            try
            {
                // The second argument is camp minus 11, so camp "12" passes 1 and camp "20" passes
                // 9.
                BattleChecker.setAddForceFlag(true, ((int.Parse(m_param.camp) - 11)));

                // The new unit is added as an enemy with a fresh EventTrigger over the same
                // managers, the stage type, the added level and the stored hp.
                eManager.setEventObject(
                    AddUnitEvent.createObject(
                    uManager,
                    UnitManager.ARMY_TYPE_ENEMY,
                    m_param,
                    EventTrigger.createObject(uManager, eManager),
                    m_stageType,
                    addlevel,
                    m_hp
                    )
               );
               }
               catch (System.Exception)
               {
              
               }

        	// Returned once the condition has fired, whether or not the spawn succeeded.
        	return true;
	    }
	    // Condition not met yet; the caller can poll again on a later frame.
	    return false;
    }
    //**********************************************************
    //! ゲートブレイクイベント判定
    //**********************************************************
	public bool isGbrealEvent()
    {
	    // camp is compared as a string, so only the exact text "20" marks a gate-break event.
	    return m_param.camp == "20";
    }
    //**********************************************************
    //! ゲートブレイク説明
    //**********************************************************
    public string getGbreakText(List<List<battle_base_param>> list)
    {
        // Non-gate-break rows and any unhandled case fall back to this same placeholder text.
        if (!isGbrealEvent()) return "無";

        //condition
        switch (m_param.reinforcement) {
            // Uses arg1 directly as the defeat count, the same threshold pattern_01 checks.
            case 1:
                return "敵人" + m_param.arg1 + "體以上撃破";
            // Finds the row whose pos_id equals arg1, the unit pattern_02 waits on, and names it.
            // It returns at the first match that has a database entry.
            case 2:
            {
                foreach (List<battle_base_param> ep in list)
                {
                    foreach (battle_base_param ebp in ep)
                    {
                        if (int.Parse(ebp.pos_id) == m_param.arg1)
                        {
                            // Ids below 30000000 are looked up in the warship table and all others
                            // in the unit table. For example, 29999999 goes to DataBaseWarShip and
                            // 30000000 to DataBaseUnit.
                            if (ebp.unit_id < 30000000)
                            {
                                DataBaseWarShip.WarShipInfo info = DataBaseWarShip.searchIDInfo(ebp.unit_id);
                                if (info != null)
                                {
                                    return info.Name + "撃破";
                                }
                            }
                            else
                            {
                                DataBaseUnit.UnitInfo info = DataBaseUnit.searchIDInfo(ebp.unit_id);
                                if (info != null)
                                {
                                    return info.Name + "撃破";
                                }

                            }
                        }
                    }
                }
            }
            // Reached when no row matches or no name is found, so the method ends with the
            // placeholder text.
            break;
            // Codes 3 to 9 have no text and return the placeholder.
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            // Built from arg1 as the time limit and arg2 as the defeat count, matching pattern_10.
            case 10:
                {
                    return m_param.arg1 + "秒以内、" + m_param.arg2 + "體撃破,"+ m_param.arg1;
                }
        }

        return "無";
    }
    //******************************************************************
    //! Trigger
    //******************************************************************
    delegate bool Trigger( int param1 , int param2 , UnitManager manager );  
    //******************************************************************
    //! pattern_01
    //******************************************************************
    bool pattern_01(int param1, int param2, UnitManager manager)
    {
        // Fires when BattleChecker's break count reaches arg1; with arg1 = 5, counts 5 and above
        // return true. param2 is ignored.
        if (BattleChecker.getBreak() >= param1) {	    	
            return true;
        }
        return false;
    }
    //******************************************************************
    //! pattern_02
    //******************************************************************
    bool pattern_02(int param1, int param2, UnitManager manager)
    {
        // param1 is the enemy unit id to watch; param2 is ignored.
        BattleUnit obj = manager.getUnitToID( UnitManager.ARMY_TYPE_ENEMY, param1 );
    	if( obj == null ){
    		// An id with no matching enemy never fires the trigger.
    		return false;
    	}
        // Fires only when the unit's state equals UNIT_STATE_DED; other states keep it waiting.
        if (obj.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED) {
            return true;
        }
        return false;
    }
    //******************************************************************
    //! pattern_10
    //******************************************************************
    bool pattern_10(int param1, int param2, UnitManager manager)
    {
        // Both conditions must hold: at least param2 breaks while getTime is at most param1. With
        // arg1 = 60 and arg2 = 10, ten breaks at time 60 fire, but ten breaks at time 61 do not.
        if (BattleChecker.getBreak() >= param2 && BattleChecker.getTime() <= param1)
        {
            return true;
        }
        return false;
    }

};//! end class EventObject

//##########################################
//! EventTrigger
//##########################################
public class EventTrigger
{
	/// <summary>
	/// Stored by createObject but not read by any method here.
	/// </summary>
	UnitManager m_unitManager;
	/// <summary>
	/// Public so overlays such as GameClearEvent can reach the EventManager through their trigger.
	/// </summary>
	public EventManager m_eventManager;
    
    //##########################################################
    //! create
    //##########################################################
	public static EventTrigger createObject(UnitManager manager, EventManager eventManager)
	{
		return new EventTrigger{
			m_unitManager = manager,
			m_eventManager = eventManager
		};
	}
    //##########################################################
    //! update
    //##########################################################
	public void update()
	{
	}
    //##########################################################
    //! event active
    //##########################################################
	public bool isTrigger()
	{
		// Unconditional, so an overlay using this trigger stays active. Its blocking state then
		// depends only on its own isEnd.
		return true;
	}

};// EventTrigger

//###########################################################################
//###########################################################################
//! GBreakEvent
//###########################################################################
public class GBreakEvent : ReinforcementEvent
{
    /// <summary>
    /// Static, so it is shared by every instance. createObject raises it and isEnd lowers it once
    /// the animation finishes.
    /// </summary>
    public static bool isGEvent = false;
    /// <summary>
    /// Guards the completion block in isEnd so the time bonus and flags are applied once.
    /// </summary>
    bool add_flag = true;
    //##########################################################
    //! create
    //##########################################################
    public static GBreakEvent createObject(UnitManager managr, ScriptManager script, string srp)
    {
        // load runs before the camera and manager fields are set, so it can rely only on m_obj and
        // the sound manager.
        GBreakEvent obj = new GBreakEvent();
        obj.load();
        isGEvent = true;

        //camera setting
        obj.m_cameraData = script.getCameraInfo(srp);
        // The camera event added next reads its offset, target and army from this same manager.
        obj.m_unitManager = managr;

        //add event
        script.addScriptEvent(srp, new ScriptManager.LabelObject.CameraEvent_Add(
            managr.m_offset, managr.m_cameraTarget, managr.m_cameraArmy, true));
        isEvent = true;

        return obj;
    }
    //##########################################################
    //! sound play
    //##########################################################
    public override void playSe()
    {
    }
    //##########################################################
    //! load
    //##########################################################
    public override void load()
    {
        // The animation is loaded from the effect path and started at sequence 0. Its end drives
        // isEnd.
        m_obj.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gb2.bytes");
        m_obj.ChangeSeq(0);

        //parameter change
        m_obj.m_pos .Set(0f, 0f, -51f);
        m_obj.m_scale.Set(1f, 1f, 1f);
        m_obj.m_speed = 1f;
        m_obj.Update();

        //sound
        if (ValteRioSceneManager.m_soundManager != null)
        {
            // The sound is played here at load, and playSe is overridden empty, so it plays once
            // per created object and only when a sound manager exists.
            ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(47));
        }
    }
    //##########################################################
    //! 終了
    //##########################################################
    public override bool isEnd()
    {
        //カメライベントに切り替え
        if (add_flag && m_obj.isEnd())
        {
            // Runs on the first isEnd call after the animation finishes. It adds 30 to
            // BattleScene's time and sets the gate-break flags on both BattleScene and
            // BattleChecker.
            isGEvent = false;
            add_flag = false;

            //時間プラス
            BattleScene.addTime(30);
            //ゲートブレークフラグ立てる
            BattleScene.setGbreakFlag(true);
            //ゲートブレークフラグ
            BattleChecker.setGbreakFlag(true);
        }
        // Completion is judged by the inherited mode reaching 4, separately from the one-shot
        // block above.
        return m_mode == 4;
    }
};

//**********************************************************
//**********************************************************
// Event Object
//**********************************************************
//! ゲームクリアイベント
//**********************************************************
public class GameClearEvent : EventManager.EventObjectInterface
{
    EventTrigger m_trigger;
    public SpriteAnimeObject m_obj = new SpriteAnimeObject();
    /// <summary>
    /// Frame countdown that exec decrements once per call; the event ends at 0.
    /// </summary>
    int m_time = 180;
    /// <summary>
    /// Ensures the clear BGM starts on the first exec only.
    /// </summary>
    bool oneshot = true;

    //*********************************************
    //! create
    //*********************************************
    public static GameClearEvent createObject(EventTrigger trigger,bool co)
    {
        GameClearEvent obj = new GameClearEvent();
        // co selects the animation: true loads youwin.bytes, false loads stageclear.bytes.
        obj.load(co);
        obj.m_trigger = trigger;
        return obj;
    }
    //*********************************************
    //! load
    //*********************************************
    public void load(bool co)
    {
        if (co)
        {
            m_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/youwin.bytes");
        }
        else
        {
            m_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/stageclear.bytes");
        }
        m_obj.ChangeSeq(0);

        //parameter change
        m_obj.m_pos.Set(0, 0, -51f);
        m_obj.m_scale.Set(1f, 1f, 1f);
        m_obj.m_speed = 1f;
        m_obj.Update();
    }
    //*********************************************
    //! 終了
    //*********************************************
    public bool isEnd()
    {
        //クリアフラグ
        BattleScene.setClearFlag(m_time == 0);
        // isEnd writes the clear flag on every call, including calls from getChengeMode, so the
        // flag tracks whether the countdown has reached 0.
        return m_time == 0;
    }
    //*********************************************
    //! 更新
    //*********************************************
    public bool isActive()
    {
        // Reports this event to the EventManager on every isActive call before answering.
        m_trigger.m_eventManager.updateEvent(this);

        return m_trigger.isTrigger();
    }
    //*********************************************
    //! 処理
    //*********************************************
    public void exec(ValteRioInput input)
    {
        // The BGM call assumes m_soundManager is set; unlike GBreakEvent.load, there is no null
        // check here.
        if (oneshot) {
            //ミッションコンプリート
            ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(9));
            oneshot = false;
        }
        // Re-anchored to the camera's y offset each frame so the overlay stays on screen as the
        // view scrolls.
        m_obj.m_pos.Set(0, ValteRioSceneManager.getCameraOffset().y, -51f);
        m_obj.Update();
        // A touch skips ahead only once the timer is at or below 120, which takes 60 calls from
        // the start value of 180; earlier touches are ignored.
        if (input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH && m_time <= 120)
        {
            m_time = 0;
        }
        //タイム
        m_time = ValteRio.Math.Common.MAX(0, m_time - 1);
    }
    //*********************************************
    //! 実行優先度
    //*********************************************
    public int getPriority()
    {
        return 100;
    }
    //*********************************************
    //! チェンジフラグ
    //*********************************************
    public byte getChengeMode()
    {
        // Returns EVENT_STOP while the countdown runs and 0 once it reaches 0.
        return ((!isEnd()) && m_trigger.isTrigger()) ? EventManager.EVENT_STOP : (byte)0;
    }
    //*********************************************
    //! 描画
    //*********************************************
    public void draw()
    {
        // Depth testing is turned off for the backdrop and animation and then restored to the
        // saved value, so later draws keep their previous depth setting.
        bool prv = ValteRio2DManager.getDepthEnable();
        ValteRio2DManager.setDepthEnable(false);
        // An untextured quad placed at the camera's y offset is drawn behind the animation.
        ValteRio2DManager.drawSprite(
               "notexture", -1f, -1f, 802f, 482f, -20f,
               Matrix44.createTranslate(0, ValteRioSceneManager.getCameraOffset().y, 0f),
               0f, 0f, 0f, 0.5f, 0f, 0f, 0f, 0f, false, false);
        m_obj.Draw();
        ValteRio2DManager.setDepthEnable(prv);
    }

    public bool isAddUnit()
    {
        // Unlike the other overlays here, this one returns true.
        return true;
    }
    public void update()
    {
        m_trigger.update();
    }
};//! end class GameClearEvent

//**********************************************************
//! ゲームスタート
//**********************************************************
public class GameStartEvent : EventManager.EventObjectInterface
{
    protected EventTrigger m_trigger;
    protected SpriteAnimeObject m_obj = new SpriteAnimeObject();
    //*********************************************
    //! create
    //*********************************************
    public static GameStartEvent createObject(EventTrigger trigger)
    {
        GameStartEvent obj = new GameStartEvent();
        obj.load();
        obj.m_trigger = trigger;
        return obj;
    }
    //*********************************************
    //! load
    //*********************************************
    public virtual void load()
    {
        // Base start animation. BattleStartEvent overrides this virtual method to load a different
        // file with the same layout.
        m_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/queststart.bytes");
        m_obj.ChangeSeq(0);

        //parameter change
        m_obj.m_pos.Set(0,0, -51f);
        m_obj.m_scale.Set(1.8f, 1.8f, 1);
        // Played at 1.5 times speed and 1.8 times scale in x and y; isEnd waits for the animation
        // itself to end.
        m_obj.m_speed = 1.5f;
        m_obj.Update();
    }
    //*********************************************
    //! 終了
    //*********************************************
    bool isSe = false;

    public bool isEnd()
    {
        // Ends when the animation finishes, not on a timer, so touch input cannot skip it.
        return m_obj.isEnd();
    }
    //*********************************************
    //! 更新
    //*********************************************
    public bool isActive()
    {
        return m_trigger.isTrigger();
    }
    //*********************************************
    //! 処理
    //*********************************************
    public void exec(ValteRioInput input)
    {
        m_obj.m_pos.Set(0, ValteRioSceneManager.getCameraOffset().y, -51f);
        if (!isSe) {
          isSe = true;
          // isSe makes the start sound play on the first exec only, again without a null check on
          // the sound manager.
          ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(32));
        }
        m_obj.Update();        
    }
    //*********************************************
    //! 実行優先度
    //*********************************************
    public int getPriority()
    {
        return 600;
    }
    //*********************************************
    //! チェンジフラグ
    //*********************************************
    public byte getChengeMode()
    {
        // Blocks other processing while the animation runs and releases it as soon as the
        // animation ends.
        return ((!isEnd()) && m_trigger.isTrigger()) ? EventManager.EVENT_STOP : (byte)0;
    }
    //*********************************************
    //! 描画
    //*********************************************
    public void draw()
    {
        bool prv = ValteRio2DManager.getDepthEnable();
        ValteRio2DManager.setDepthEnable(false);
        ValteRio2DManager.drawSprite(
               "notexture", -1f, -1f, 802f, 482f, -20f,
               Matrix44.createTranslate(0, ValteRioSceneManager.getCameraOffset().y, 0f),
               0f, 0f, 0f, 0.5f, 0f, 0f, 0f, 0f, false, false);
        m_obj.Draw();
        ValteRio2DManager.setDepthEnable(prv);
    }

    public bool isAddUnit()
    {
        return false;
    }
    public void update()
    {
        m_trigger.update();
    }
};//! end class GameStartEvent

//**********************************************************
//! バトルスタート
//**********************************************************
public class BattleStartEvent : GameStartEvent
{
    //*********************************************
    //! create
    //*********************************************
    public new static BattleStartEvent createObject(EventTrigger trigger)
    {
        // The static method is hidden with new so a BattleStartEvent is constructed; the inherited
        // load, now overridden, then loads battlestart.bytes.
        BattleStartEvent obj = new BattleStartEvent();
        obj.load();
        obj.m_trigger = trigger;
        return obj;
    }
    //*********************************************
    //! load
    //*********************************************
    public override void load()
    {
        m_obj.LoadFromFile(GameResourcesRoot.MENU_PATH+ "data/anim/battlestart.bytes");
        m_obj.ChangeSeq(0);

        //parameter change
        m_obj.m_pos.Set(0, 0, -51);
        m_obj.m_scale.Set(1.8f, 1.8f, 1);
        m_obj.m_speed = 1.5f;
        m_obj.Update();
    }
};

//**********************************************************
//! 汎用ウィンドウ
//**********************************************************
public class MessageWindow : EventManager.EventObjectInterface
{
    public EventTrigger m_trigger;
    SpriteAnimeObject m_obj = new SpriteAnimeObject();
    /// <summary>
    /// Countdown of 300 exec calls, after which the window ends.
    /// </summary>
    protected short m_time = 300;
    
    //*********************************************
    //! create
    //*********************************************
    public static MessageWindow createObject(EventTrigger trigger)
    {
        MessageWindow obj = new MessageWindow();
        obj.load();
        obj.m_trigger = trigger;
        return obj;
    }
    //*********************************************
    //! load
    //*********************************************
    public void load()
    {
    }
    //*********************************************
    //! 終了
    //*********************************************
    public bool isEnd()
    {
        return m_time == 0;
    }
    //*********************************************
    //! 更新
    //*********************************************
    public bool isActive()
    {
        return m_trigger.isTrigger();
    }
    //*********************************************
    //! 処理
    //*********************************************
    public void exec(ValteRioInput input)
    {
        // Any touch closes the window immediately; unlike GameClearEvent, there is no minimum
        // wait.
        if (input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH)
        {
            m_time = 0;
        }
        //タイム
        m_time = (short)ValteRio.Math.Common.MAX(0, m_time - 1);
    }
    //*********************************************
    //! 実行優先度
    //*********************************************
    public int getPriority()
    {
        return 900;
    }
    //*********************************************
    //! チェンジフラグ
    //*********************************************
    public byte getChengeMode()
    {
        // Blocks other processing until the countdown or a touch brings the time to 0.
        return ((!isEnd()) && m_trigger.isTrigger()) ? EventManager.EVENT_STOP : (byte)0;
    }
    //*********************************************
    //! 描画
    //*********************************************
    public void draw()
    {
        // Draws a dimming layer first, then the text panel, then the fixed text. All are offset by
        // the camera's y so they move with the view. Depth state is not changed here.
        ValteRio2DManager.drawSprite(
               "notexture", -1, -1, 856, 482, -20f,
               Matrix44.createTranslate(0, ValteRioSceneManager.getCameraOffset().y, 0f),
               0f, 0f, 0f /*z*/, 0.2f, 0f, 0f, 0f, 0f, false, false);

        ValteRio2DManager.drawSprite("notexture",
            10, 280, 846, 470, -30f,
               Matrix44.createTranslate(0, ValteRioSceneManager.getCameraOffset().y, 0f),
              0f, 0f, 1, 0.8f, 0f, 0f, 0f, 0f, false, false);

        ValteRio2DManager.drawText("text event test",
               20, 290 + ValteRioSceneManager.getCameraOffset().y, -40f, Color.white, 10, 10, TextAnchor.UpperLeft);

    }

    public bool isAddUnit()
    {
        return false;
    }
    public void update()
    {
        m_trigger.update();
    }
};//! end class MessageWindow
