/*
 * Two scene wrappers host a DetaileObject3 detail panel inside the GGeneObjectInterface scene
 * flow. Each stores its creation arguments, builds the panel and forwards main and draw to it. A
 * wrapper sets m_end once the panel's endCheck is true. On return it forces the panel's exit
 * before the base return starts, and on restore it rebuilds a fresh panel from the stored
 * arguments, which resets the panel's state. DetaileTest3 builds from a MachineParameter;
 * DetaileTest3_ID builds from a value string plus strengthen and level data, and can pass a
 * previous object to the panel.
 */
using UnityEngine;

public class DetaileTest3 : GGeneObjectInterface
{
    DetaileObject3 obj;
    MachineParameter mp;
    DetaileObject3.START start;
    DetaileObject3.DATATYPE type;
    DetaileObject3.UP_BUTTON b1;
    DetaileObject3.CENTER_BUTTON b2;
    DetaileObject3.Callback c1;
    DetaileObject3.Callback c2;
    DetaileObject3.Callback c3;

    public DetaileTest3(MachineParameter _mp,
                            DetaileObject3.START _start,
                            DetaileObject3.DATATYPE _type,
                            DetaileObject3.UP_BUTTON _b1,
                            DetaileObject3.CENTER_BUTTON _b2,
                            DetaileObject3.Callback _c1,
                            DetaileObject3.Callback _c2,
                            DetaileObject3.Callback _c3)
    {
        mp = _mp;
        start = _start;
        type = _type;
        b1 = _b1;
        b2 = _b2;
        c1 = _c1;
        c2 = _c2;
        c3 = _c3;
    }

    /// <summary>
    /// During a return or scene-out transition, the transition counts as finished only when the
    /// panel reaches END. Otherwise the base class decides.
    /// </summary>
    public override bool _isInOutAnimetionEnd()
    {
        if (m_return_end_mode || m_add_scene_out_mode)
        {
            return obj.endCheck();
        }
        return base._isInOutAnimetionEnd();
    }
    /// <summary>
    /// obj stays null until _init runs, and the other overrides use it without a null check.
    /// </summary>
    public override void _init()
    {
        obj = DetaileObject3.createObject(mp, start, type, b1, b2, c1, c2, c3);
    }
    public override void _main(ValteRioInput input)
    {
        // Once the panel reports END, m_end is set in the same frame, right after exec.
        obj.exec(input);
        
        if (obj.endCheck())
        {
            m_end = true;
        }
    }
    public override void _draw()
    {
        obj.draw();
    }

    /// <summary>
    /// Starts the panel's forced slide-out before the base return begins. _isInOutAnimetionEnd then
    /// waits for that slide-out to reach END.
    /// </summary>
    public override void _returnAnimeStartFunc()
    {
        obj.exitForcing();
        base._returnAnimeStartFunc();
    }

    public override int getDrawState()
    {
        return 16;
    }

    public override void _restoreAnimeStartFunc()
    {
        // The new panel starts again at INIT with its slide-in; nothing from the previous panel
        // carries over.
        obj = DetaileObject3.createObject(mp, start, type, b1, b2, c1, c2, c3);
        base._restoreAnimeStartFunc();
    }

    /// <summary>
    /// Each group of three data kinds (unit, character, warship) maps to one label. Any other kind
    /// gives an empty string.
    /// </summary>
    public override string getGuidanceText()
    {
        if (type == DetaileObject3.DATATYPE.INDEX_UNIT
            || type == DetaileObject3.DATATYPE.ID_UNIT
            || type == DetaileObject3.DATATYPE.MASHINE_UNIT)
        {
            return "MS的詳細畫面。";
        }
        else if (type == DetaileObject3.DATATYPE.INDEX_CHARA
                 || type == DetaileObject3.DATATYPE.ID_CHARA
                 || type == DetaileObject3.DATATYPE.MASHINE_CHARA)
        {
            return "角色的詳細畫面。";
        }
        else if (type == DetaileObject3.DATATYPE.INDEX_WARSHIP
                 || type == DetaileObject3.DATATYPE.ID_WARSHIP
                 || type == DetaileObject3.DATATYPE.MASHINE_SHIP)
        {
            return "戰艦的詳細畫面。";
        }

        return string.Empty;
    }
}

/// <summary>
/// Unlike DetaileTest3, the panel is built in the constructor, so setBeforeObj calls work before
/// _init, and _init builds one only if obj is null.
/// </summary>
public class DetaileTest3_ID : GGeneObjectInterface
{
    public DetaileObject3 obj;
    UnityEngine.Vector3 pos;
    DetaileObject3.START start;
    DetaileObject3.DATATYPE type;
    string value;
    DetaileObject3.UP_BUTTON b1;
    DetaileObject3.CENTER_BUTTON b2;
    DetaileObject3.Callback c1;
    DetaileObject3.Callback c2;
    DetaileObject3.Callback c3;
    byte strengthen;
    short lv;
    int exp;
    byte level_cap;
    bool super_limit_break;
    bool close;

    MSObject beforeObjMS = null;
    CharaObject beforeObjChara = null;
    WSObject beforeObjWS = null;

    public DetaileTest3_ID(UnityEngine.Vector3 _pos,
                        DetaileObject3.START _start,
                        DetaileObject3.DATATYPE _type,
                        string _value,
                        DetaileObject3.UP_BUTTON _b1,
                        DetaileObject3.CENTER_BUTTON _b2,
                        DetaileObject3.Callback _c1,
                        DetaileObject3.Callback _c2,
                        DetaileObject3.Callback _c3,
                        byte _strengthen = 0,
                        short _lv = 1,
                        int _exp = 0,
                        byte _level_cap = 0,
                        bool _super_limit_break = false,
                        bool _close = true)
    {
        pos = _pos;
        start = _start;
        type = _type;
        value = _value;
        b1 = _b1;
        b2 = _b2;
        c1 = _c1;
        c2 = _c2;
        c3 = _c3;
        strengthen = _strengthen;
        lv = _lv;
        exp = _exp;
        level_cap = _level_cap;
        super_limit_break = _super_limit_break;
        close = _close;

        obj = DetaileObject3.createObject(pos, start, type, value, b1, b2, c1, c2, c3, strengthen, lv, exp, level_cap, super_limit_break);
    }
    
    /// <summary>
    /// Each setBeforeObj method stores the previous object and passes it straight to the panel's
    /// matching fluctuation method.
    /// </summary>
    public void setBeforeObjMS(MSObject before)
    {
        beforeObjMS = before;
        obj.fluctuationMSObject(beforeObjMS);
    }

    public void setBeforeObjChara(CharaObject before)
    {
        beforeObjChara = before;
        obj.fluctuationCharaObject(beforeObjChara);
    }

    public void setBeforeObjWS(WSObject before)
    {
        beforeObjWS = before;
        obj.fluctuationWSObject(beforeObjWS);
    }

    public override bool _isInOutAnimetionEnd()
    {
        if (m_return_end_mode || m_add_scene_out_mode)
        {
            return obj.endCheck();
        }
        return base._isInOutAnimetionEnd();
    }
    public override void _init()
    {
        if (obj == null)
        {
            obj = DetaileObject3.createObject(pos, start, type, value, b1, b2, c1, c2, c3, strengthen, lv, exp, level_cap, super_limit_break);
        }
    }
    public override void _main(ValteRioInput input)
    {
        // With close set to false, the close button is switched off before every exec. This also
        // covers panels rebuilt by _restoreAnimeStartFunc.
        if (close == false)
        {
            if (obj.m_close != null)
            {
                obj.m_close.m_active = false;
            }
        }
        

        obj.exec(input);

        if (obj.endCheck())
        {
            m_end = true;
        }
    }
    public override void _draw()
    {
        obj.draw();
    }

    public override void _returnAnimeStartFunc()
    {
        obj.exitForcing();
        base._returnAnimeStartFunc();
    }

    public override int getDrawState()
    {
        return 16;
    }

    public override void _restoreAnimeStartFunc()
    {
        // Rebuilding from the stored arguments gives a panel in its starting state.
        obj = DetaileObject3.createObject(pos, start, type, value, b1, b2, c1, c2, c3, strengthen, lv, exp, level_cap, super_limit_break);
        base._restoreAnimeStartFunc();
    }

    public override NetworkThreadObject[] endConnect()
    {
        return base.endConnect();
    }

    public override string getGuidanceText()
    {
        if (type == DetaileObject3.DATATYPE.INDEX_UNIT
            || type == DetaileObject3.DATATYPE.ID_UNIT
            || type == DetaileObject3.DATATYPE.MASHINE_UNIT)
        {
            return "MS的詳細畫面。";
        }
        else if (type == DetaileObject3.DATATYPE.INDEX_CHARA
                 || type == DetaileObject3.DATATYPE.ID_CHARA
                 || type == DetaileObject3.DATATYPE.MASHINE_CHARA)
        {
            return "角色的詳細畫面。";
        }
        else if (type == DetaileObject3.DATATYPE.INDEX_WARSHIP
                 || type == DetaileObject3.DATATYPE.ID_WARSHIP
                 || type == DetaileObject3.DATATYPE.MASHINE_SHIP)
        {
            return "戰艦的詳細畫面。";
        }

        return string.Empty;
    }
}
