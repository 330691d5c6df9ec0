/*
 * Wraps a SuperLimitBreakObject as a scene object and keeps every construction argument so the
 * panel can be rebuilt from scratch when the scene is restored. Per-frame calls go straight to the
 * panel, and the wrapper marks itself ended once the panel reports isEnd. When g_menu is set,
 * MenuScene's on_menu flag is raised in _init and cleared at that same point.
 */
using System.Collections.Generic;

public class SuperLimitBreakObject_overlap : GGeneObjectInterface
{
    public SuperLimitBreakObject obj;

    private MenuScene manager;

    private byte cardType;

    private int tag;

    private int targetId;

    private string mainCardId;

    private List<string> selectCardList;

    private int must_level;

    private int must_num;

    private int category;

    private bool g_menu;

    /// <summary>
    /// Unlike createObject, category defaults to 0 here, so only the unit list is built unless a
    /// caller passes -1.
    /// </summary>
    public SuperLimitBreakObject_overlap(MenuScene _manager, byte _cardType, int _tag, int _targetId, string _mainCardId, List<string> _selectCardList, int _must_level = 0, int _must_num = 0, int _category = 0, bool _g_menu = false)
    {
        manager = _manager;
        cardType = _cardType;
        tag = _tag;
        targetId = _targetId;
        mainCardId = _mainCardId;
        selectCardList = _selectCardList;
        must_level = _must_level;
        must_num = _must_num;
        category = _category;
        g_menu = _g_menu;
        obj = SuperLimitBreakObject.createObject(manager, cardType, tag, targetId, mainCardId, selectCardList, must_level, must_num, category);
    }

    /// <summary>
    /// During a return or add-scene-out transition, the transition counts as done only once the
    /// panel has finished its slide-out and callbacks; otherwise the base rule applies.
    /// </summary>
    public override bool _isInOutAnimetionEnd()
    {
        bool result = true;
        if (m_return_end_mode || m_add_scene_out_mode)
        {
            return obj.isEnd() == result;
        }
        return base._isInOutAnimetionEnd();
    }

    public override void _init()
    {
        if (g_menu)
        {
            MenuScene.m_instance.on_menu = true;
        }
    }

    public override void _main(ValteRioInput input)
    {
        obj.main(input);
        if (!obj.isEnd())
        {
            return;
        }
        m_end = true;
        if (g_menu)
        {
            MenuScene.m_instance.on_menu = false;
        }
    }

    public override void _draw()
    {
        obj.draw();
    }

    /// <summary>
    /// Asks the panel to close before the base return starts; if a list is busy, only its detail
    /// view is forced shut.
    /// </summary>
    public override void _returnAnimeStartFunc()
    {
        obj.endMode();
        base._returnAnimeStartFunc();
    }

    public override int getDrawState()
    {
        return 16;
    }

    /// <summary>
    /// Replaces the finished panel with a new one built from the stored arguments, since a panel
    /// with m_end set no longer updates or draws.
    /// </summary>
    public override void _restoreAnimeStartFunc()
    {
        obj = SuperLimitBreakObject.createObject(manager, cardType, tag, targetId, mainCardId, selectCardList, must_level, must_num, category);
        base._restoreAnimeStartFunc();
    }

    /// <summary>
    /// Guidance follows the active list: tag 0 gives the text for any of the three lists, tag 1
    /// only for chara and tag 2 only for ship; every other combination returns an empty string.
    /// </summary>
    public override string getGuidanceText()
    {
        if (tag == 0)
        {
            ValteRioDebugLogSystem.debugLog("tag :" + tag + " obj.m_category:" + obj.m_category);
            if (obj.m_category == 0)
            {
                return "你持有的「ＭＳ」清單。";
            }
            if (obj.m_category == 1)
            {
                return "你持有的「角色」清單。";
            }
            if (obj.m_category == 2)
            {
                return "你持有的「戰艦」清單。";
            }
        }
        else if (tag == 1)
        {
            if (obj.m_category == 1)
            {
                return "你持有的「角色」清單。";
            }
        }
        else if (tag == 2 && obj.m_category == 2)
        {
            return "你持有的「戰艦」清單。";
        }
        return string.Empty;
    }
}
