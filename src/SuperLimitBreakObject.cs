/*
 * Drives a sliding card-selection panel with up to three tabbed lists (unit, chara, ship), each of
 * which reports a chosen base card and a material list back through callbacks. createObject builds
 * the lists, the tab buttons and the close button, and the host then calls main and draw every
 * frame. main steps m_mode through 0 (slide in), 1 (the active list takes input), 2 (slide out)
 * and 3 (finish). The shared m_offset moves the tabs, the frame and every list together. On
 * finish, m_end is set once and any saved selection is forwarded through the panel's own
 * callbacks; endMode lets the host ask for the slide-out early.
 */
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

public class SuperLimitBreakObject
{
    /// <summary>
    /// Receives the tag and id of the chosen base card; fired from mode 3 of main, only when a
    /// non-empty id was saved.
    /// </summary>
    public delegate void CB_BaseCard(int tag, string index);

    /// <summary>
    /// Receives the material card id list; fired from mode 3 only when a list has been saved.
    /// </summary>
    public delegate void CB_MaterialCard(List<string> indexlist);

    private const int SPEED = 30;

    protected MenuScene m_manager;

    private ValteRioTouchButton m_close = new ValteRioTouchButton();

    /// <summary>
    /// Public switch that the host sets; while it is false the close button is neither drawn nor
    /// touchable.
    /// </summary>
    public bool m_close_active;

    /// <summary>
    /// Per-frame slide step, one thirtieth of the start offset, so a full slide takes 30 frames.
    /// </summary>
    private Vector2 m_speed = new Vector2(0f, 0f);

    /// <summary>
    /// Slide displacement shared by every drawn part: x runs from 720 (fully out) to 0 (in place)
    /// and back, while y only shrinks during the slide-in.
    /// </summary>
    private Vector2 m_offset = new Vector2(0f, 0f);

    public ValteRio_AnimeObject LM_base = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0f, 0f, 0f), new ValteRio.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/list2.bytes", new Color(1f, 1f, 1f, 1f), 0, 1f, true);

    /// <summary>
    /// Close-button press animation; while it is non-null, main does nothing but wait for it to
    /// end, and draw plays it.
    /// </summary>
    public SpriteAnimeObject m_push_anim;

    /// <summary>
    /// Only ever set to 0 here; after the press animation, main starts the slide-out only when it
    /// is 0.
    /// </summary>
    private byte m_button_action;

    private bool m_end;

    /// <summary>
    /// Phase of main: 0 slide in, 1 list input, 2 slide out, 3 finish.
    /// </summary>
    private int m_mode;

    /// <summary>
    /// Selection captured by the list callbacks and replayed in mode 3; m_save_data stays empty and
    /// m_save_data_list stays null until some list reports a value.
    /// </summary>
    private int m_save_tag;

    private string m_save_data = string.Empty;

    private List<string> m_save_data_list;

    /// <summary>
    /// Always holds three entries after createObject, indexed by category (0 unit, 1 chara, 2
    /// ship), with null for a category that was not built. A tab's sprite sequence is even when
    /// unselected (44, 46, 48) and one less, which is odd, when selected.
    /// </summary>
    private List<ValteRioTouchButton> m_tags = new List<ValteRioTouchButton>();

    private SuperLimitBreakList_unit m_mslistobj;

    private SuperLimitBreakList_chara m_charalistobj;

    private SuperLimitBreakList_ship m_shiplistobj;

    /// <summary>
    /// Index of the list that is shown and driven; createObject sets it to the first list it
    /// builds.
    /// </summary>
    public int m_category = -1;

    private bool m_objActive;

    public CB_BaseCard m_callback;

    public CB_MaterialCard m_callback2;

    /// <summary>
    /// Called by the host to close the panel. If any list is still busy, only its detail views are
    /// forced to exit and m_mode is left as it is; otherwise the slide-out (mode 2) starts.
    /// </summary>
    public void endMode()
    {
        if (!isEndList())
        {
            endDetaileObj();
        }
        else
        {
            m_mode = 2;
        }
    }

    public bool isEnd()
    {
        return m_end;
    }

    /// <summary>
    /// True only when every list that exists reports its list ended; a list that was never built
    /// counts as ended. Tab switching and the close button are both gated on this.
    /// </summary>
    public bool isEndList()
    {
        if (m_mslistobj != null && !m_mslistobj.isListEnd())
        {
            return false;
        }
        if (m_charalistobj != null && !m_charalistobj.isListEnd())
        {
            return false;
        }
        if (m_shiplistobj != null && !m_shiplistobj.isListEnd())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Forces out any open detail view on each built list; lists that have none are skipped.
    /// </summary>
    public void endDetaileObj()
    {
        if (m_mslistobj != null && m_mslistobj.m_detaileObj != null)
        {
            m_mslistobj.m_detaileObj.exitForcing();
        }
        if (m_charalistobj != null && m_charalistobj.m_detaileObj != null)
        {
            m_charalistobj.m_detaileObj.exitForcing();
        }
        if (m_shiplistobj != null && m_shiplistobj.m_detaileObj != null)
        {
            m_shiplistobj.m_detaileObj.exitForcing();
        }
    }

    /// <summary>
    /// Builds the panel. A category of -1 builds all three lists, while 0, 1 or 2 builds only that
    /// one. Each built list gets callbacks that store its selection in this object, followed by a
    /// tab button, and each category left out gets a null tab so tab indices still match
    /// categories. The first built tab is then marked selected, the offsets get their start values
    /// and the close button is made.
    /// </summary>
    public static SuperLimitBreakObject createObject(MenuScene manager, byte cardType, int tag, int targetId, string mainCardId, List<string> selectCardList, int must_level = 0, int must_num = 0, int category = -1)
    {
        SuperLimitBreakObject superLimitBreakObject = new SuperLimitBreakObject();
        superLimitBreakObject.m_manager = manager;
        superLimitBreakObject.m_mode = 0;
        // Reset to -1 so that the first list built below claims m_category.
        superLimitBreakObject.m_category = -1;
        superLimitBreakObject.m_save_data = string.Empty;
        if (category == -1 || category == 0)
        {
            if (superLimitBreakObject.m_category == -1)
            {
                superLimitBreakObject.m_category = 0;
            }
            superLimitBreakObject.m_mslistobj = new SuperLimitBreakList_unit(manager, cardType, targetId, mainCardId, selectCardList, must_level, must_num);
            // An id of "-1" is ignored, so an earlier valid selection is kept.
            superLimitBreakObject.m_mslistobj.setCBBaseCard(delegate(int call_tag, string id)
            {
                if (id != "-1")
                {
                    superLimitBreakObject.m_save_tag = call_tag;
                    superLimitBreakObject.m_save_data = id;
                }
            });
            // A null list is ignored, keeping any earlier list.
            superLimitBreakObject.m_mslistobj.setCBMaterialCard(delegate(List<string> id_list)
            {
                if (id_list != null)
                {
                    superLimitBreakObject.m_save_data_list = id_list;
                }
            });
            superLimitBreakObject.m_mslistobj.init();
            // Unit tab: sequence 44 is its unselected look, and both touch indices use it so the
            // sprite does not change on press.
            SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
            spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            spriteAnimeObject.ChangeSeq(44);
            ValteRioTouchButton valteRioTouchButton = new ValteRioTouchButton();
            valteRioTouchButton.Width = 100f;
            valteRioTouchButton.Height = 40f;
            valteRioTouchButton.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
            valteRioTouchButton.noTouchIndex = 44;
            valteRioTouchButton.onTouchIndex = 44;
            valteRioTouchButton.Pos = new UnityEngine.Vector3(15f, 5f, 0f);
            valteRioTouchButton.m_touchSe = 1;
            superLimitBreakObject.m_tags.Add(valteRioTouchButton);
        }
        else
        {
            // Keeps each m_tags index equal to its category.
            superLimitBreakObject.m_tags.Add(null);
        }
        if (category == -1 || category == 1)
        {
            if (superLimitBreakObject.m_category == -1)
            {
                superLimitBreakObject.m_category = 1;
            }
            superLimitBreakObject.m_charalistobj = new SuperLimitBreakList_chara(manager, cardType, targetId, mainCardId, selectCardList, must_level, must_num);
            superLimitBreakObject.m_charalistobj.setCBBaseCard(delegate(int call_tag, string id)
            {
                if (id != "-1")
                {
                    superLimitBreakObject.m_save_tag = call_tag;
                    superLimitBreakObject.m_save_data = id;
                }
            });
            superLimitBreakObject.m_charalistobj.setCBMaterialCard(delegate(List<string> id_list)
            {
                if (id_list != null)
                {
                    superLimitBreakObject.m_save_data_list = id_list;
                }
            });
            superLimitBreakObject.m_charalistobj.init();
            SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
            spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            spriteAnimeObject2.ChangeSeq(46);
            ValteRioTouchButton valteRioTouchButton2 = new ValteRioTouchButton();
            valteRioTouchButton2.Width = 100f;
            valteRioTouchButton2.Height = 40f;
            valteRioTouchButton2.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
            valteRioTouchButton2.noTouchIndex = 46;
            valteRioTouchButton2.onTouchIndex = 46;
            // Starting x is 15 when chara is the only tab, otherwise 15 plus 100 per tab already
            // listed (115 when all three are built); draw later overwrites Pos from the index.
            valteRioTouchButton2.Pos = new UnityEngine.Vector3((float)(15 + ((category != 1) ? (superLimitBreakObject.m_tags.Count * 100) : 0)), 5f, 0f);
            valteRioTouchButton2.m_touchSe = 1;
            superLimitBreakObject.m_tags.Add(valteRioTouchButton2);
        }
        else
        {
            superLimitBreakObject.m_tags.Add(null);
        }
        if (category == -1 || category == 2)
        {
            if (superLimitBreakObject.m_category == -1)
            {
                superLimitBreakObject.m_category = 2;
            }
            superLimitBreakObject.m_shiplistobj = new SuperLimitBreakList_ship(manager, cardType, targetId, mainCardId, selectCardList, must_level, must_num);
            superLimitBreakObject.m_shiplistobj.setCBBaseCard(delegate(int call_tag, string id)
            {
                if (id != "-1")
                {
                    superLimitBreakObject.m_save_tag = call_tag;
                    superLimitBreakObject.m_save_data = id;
                }
            });
            superLimitBreakObject.m_shiplistobj.setCBMaterialCard(delegate(List<string> id_list)
            {
                if (id_list != null)
                {
                    superLimitBreakObject.m_save_data_list = id_list;
                }
            });
            superLimitBreakObject.m_shiplistobj.init();
            SpriteAnimeObject spriteAnimeObject3 = new SpriteAnimeObject();
            spriteAnimeObject3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            spriteAnimeObject3.ChangeSeq(48);
            ValteRioTouchButton valteRioTouchButton3 = new ValteRioTouchButton();
            valteRioTouchButton3.Width = 100f;
            valteRioTouchButton3.Height = 40f;
            valteRioTouchButton3.setSpriteAnime(spriteAnimeObject3, 0f, 0f, false, false);
            valteRioTouchButton3.noTouchIndex = 48;
            valteRioTouchButton3.onTouchIndex = 48;
            // Same rule as the chara tab: 215 when all three tabs are built.
            valteRioTouchButton3.Pos = new UnityEngine.Vector3((float)(15 + ((category != 2) ? (superLimitBreakObject.m_tags.Count * 100) : 0)), 5f, 0f);
            valteRioTouchButton3.m_touchSe = 1;
            superLimitBreakObject.m_tags.Add(valteRioTouchButton3);
        }
        else
        {
            superLimitBreakObject.m_tags.Add(null);
        }
        if (superLimitBreakObject.m_tags.Count > 0)
        {
            ValteRioDebugLogSystem.debugLog("m_tags :" + superLimitBreakObject.m_tags.Count + " :" + superLimitBreakObject.m_category);
            // Marks the active tab selected by stepping its sequence back one (for example 44 to
            // 43), then sets both touch indices to it so the look holds when pressed.
            superLimitBreakObject.m_tags[superLimitBreakObject.m_category].m_object.ChangeSeq((short)(superLimitBreakObject.m_tags[superLimitBreakObject.m_category].m_object.GetSeqIndex() - 1));
            superLimitBreakObject.m_tags[superLimitBreakObject.m_category].onTouchIndex = (superLimitBreakObject.m_tags[superLimitBreakObject.m_category].noTouchIndex = (short)superLimitBreakObject.m_tags[superLimitBreakObject.m_category].m_object.GetSeqIndex());
        }
        // Start fully slid out. The speeds give a 30-frame slide: 720 / 30 = 24 per frame across
        // and 100 / 30 ≈ 3.33 per frame down.
        superLimitBreakObject.m_offset.x = 720f;
        superLimitBreakObject.m_offset.y = 100f;
        superLimitBreakObject.m_speed.x = superLimitBreakObject.m_offset.x / 30f;
        superLimitBreakObject.m_speed.y = superLimitBreakObject.m_offset.y / 30f;
        // Each list starts at the origin, shifted by the same x offset, so it slides with the
        // frame.
        if (superLimitBreakObject.m_mslistobj != null)
        {
            superLimitBreakObject.m_mslistobj.m_pos.Set(0f, 0f, 0f);
            superLimitBreakObject.m_mslistobj.m_anim_offset.x = superLimitBreakObject.m_offset.x;
        }
        if (superLimitBreakObject.m_charalistobj != null)
        {
            superLimitBreakObject.m_charalistobj.m_pos.Set(0f, 0f, 0f);
            superLimitBreakObject.m_charalistobj.m_anim_offset.x = superLimitBreakObject.m_offset.x;
        }
        if (superLimitBreakObject.m_shiplistobj != null)
        {
            superLimitBreakObject.m_shiplistobj.m_pos.Set(0f, 0f, 0f);
            superLimitBreakObject.m_shiplistobj.m_anim_offset.x = superLimitBreakObject.m_offset.x;
        }
        // Close button at (664, 43), drawn at scale 0.75 with a 45×45 touch area; it responds only
        // once m_close_active is set.
        SpriteAnimeObject spriteAnimeObject4 = new SpriteAnimeObject();
        spriteAnimeObject4.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
        spriteAnimeObject4.ChangeSeq(0);
        spriteAnimeObject4.m_scale.Set(0.75f, 0.75f, 0.75f);
        superLimitBreakObject.m_close = new ValteRioTouchButton();
        superLimitBreakObject.m_close.setSpriteAnime(spriteAnimeObject4, 0f, 0f, false, false);
        superLimitBreakObject.m_close.noTouchIndex = 0;
        superLimitBreakObject.m_close.onTouchIndex = 0;
        superLimitBreakObject.m_close.m_touchSe = 4;
        superLimitBreakObject.m_close.Width = 45f;
        superLimitBreakObject.m_close.Height = 45f;
        superLimitBreakObject.m_close.Pos.Set(664f, 43f, 0f);
        superLimitBreakObject.m_end = false;
        return superLimitBreakObject;
    }

    /// <summary>
    /// Per-frame update. It returns at once after finishing or while the press animation plays, and
    /// mode 0 also returns before tab and close handling, so neither can act during the slide-in.
    /// Modes 1 to 3 fall through to the base animation, tab switching and the close button.
    /// </summary>
    public void main(ValteRioInput input)
    {
        if (m_end)
        {
            return;
        }
        if (m_push_anim != null)
        {
            // Once the press animation ends it is dropped and the slide-out starts.
            if (m_push_anim.isEnd() && m_button_action == 0)
            {
                m_push_anim = null;
                m_mode = 2;
            }
            return;
        }
        if (m_mode == 0)
        {
            // Moves both offsets one step toward 0 within bounds 720 and 0; after 30 frames x
            // reaches 0 and input passes to the list.
            m_offset.x = Common.CLAMP(720f, 0f, m_offset.x - m_speed.x);
            m_offset.y = Common.CLAMP(100f, 0f, m_offset.y - m_speed.y);
            if (m_mslistobj != null)
            {
                m_mslistobj.m_anim_offset.x = m_offset.x;
            }
            if (m_charalistobj != null)
            {
                m_charalistobj.m_anim_offset.x = m_offset.x;
            }
            if (m_shiplistobj != null)
            {
                m_shiplistobj.m_anim_offset.x = m_offset.x;
            }
            if (m_offset.x <= 0f)
            {
                m_mode = 1;
            }
            return;
        }
        else if (m_mode == 1)
        {
            // Only the list for m_category receives input, and when that list ends itself the
            // slide-out starts.
            switch (m_category)
            {
                case 0:
                    m_mslistobj.main(input);
                    if (m_mslistobj.m_isEnd)
                    {
                        m_mode = 2;
                    }
                    break;
                case 1:
                    m_charalistobj.main(input);
                    if (m_charalistobj.m_isEnd)
                    {
                        m_mode = 2;
                    }
                    break;
                case 2:
                    m_shiplistobj.main(input);
                    if (m_shiplistobj.m_isEnd)
                    {
                        m_mode = 2;
                    }
                    break;
            }
        }
        else if (m_mode == 2)
        {
            // The slide-out moves x back by 24 per frame, while y stays at 0.
            m_offset.x = Common.CLAMP(720f, 0f, m_offset.x + m_speed.x);
            if (m_mslistobj != null)
            {
                m_mslistobj.m_anim_offset.x = m_offset.x;
            }
            if (m_charalistobj != null)
            {
                m_charalistobj.m_anim_offset.x = m_offset.x;
            }
            if (m_shiplistobj != null)
            {
                m_shiplistobj.m_anim_offset.x = m_offset.x;
            }
            if (m_offset.x >= 720f)
            {
                m_mode = 3;
            }
        }
        else if (m_mode == 3)
        {
            // Setting m_end stops later main and draw work, so the saved selection reaches the
            // host's callbacks once. The base card and the material list are sent independently,
            // so either, both or neither may fire.
            m_end = true;
            if (m_save_data != string.Empty)
            {
                ValteRioDebugLogSystem.debugLog("★有資料");
                CBBaseCard(m_save_tag, m_save_data);
            }
            if (m_save_data_list != null)
            {
                ValteRioDebugLogSystem.debugLog("★★有資料");
                CBMaterialCard(m_save_data_list);
            }
        }
        if (LM_base != null)
        {
            LM_base.main(null);
        }
        for (int i = 0; i < m_tags.Count; i++)
        {
            // A tab switches only when no list is busy and the tab exists, was released this frame
            // and is not already active.
            if (isEndList() && m_tags[i] != null && m_tags[i].isTouchUp(input) && m_category != i)
            {
                m_category = i;
                // Deselects every tab with an odd (selected) sequence by stepping it up one, then
                // selects the new tab by stepping it down one. For example, switching from chara
                // to ship turns chara 45 into 46 and ship 48 into 47.
                for (int j = 0; j < m_tags.Count; j++)
                {
                    if (m_tags[j] != null && m_tags[j].m_object.GetSeqIndex() % 2 != 0)
                    {
                        m_tags[j].m_object.ChangeSeq((short)(m_tags[j].m_object.GetSeqIndex() + 1));
                        m_tags[j].onTouchIndex = (m_tags[j].noTouchIndex = (short)m_tags[j].m_object.GetSeqIndex());
                    }
                }
                m_tags[m_category].m_object.ChangeSeq((short)(m_tags[m_category].m_object.GetSeqIndex() - 1));
                m_tags[m_category].onTouchIndex = (m_tags[m_category].noTouchIndex = (short)m_tags[m_category].m_object.GetSeqIndex());
                // At most one tab switch per frame.
                break;
            }
        }
        // Pressing close while no list is busy starts the press animation at the button's
        // position; main waits for it to end and then slides out.
        if (m_close_active && m_close.isTouchUp(input) && isEndList())
        {
            m_push_anim = new SpriteAnimeObject();
            m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
            m_push_anim.ChangeSeq(1);
            m_push_anim.m_scale.Set(0.75f, 0.75f, 1f);
            m_push_anim.m_pos.Set(664f, 43f, 0f);
            m_button_action = 0;
        }
    }

    /// <summary>
    /// Draws nothing once finished. Tabs, frame and close button are placed from m_offset each
    /// frame, then the press animation is advanced and drawn, and the active list is drawn last.
    /// </summary>
    public void draw()
    {
        if (m_end)
        {
            return;
        }
        for (int i = 0; i < m_tags.Count; i++)
        {
            if (m_tags[i] != null)
            {
                // Tab x is 15 + 100 × index, so a lone chara or ship tab still sits in its
                // three-tab slot.
                m_tags[i].Pos.Set((float)(15 + i * 100) + m_offset.x, 5f + m_offset.y, 0f);
                m_tags[i].draw();
            }
        }
        if (LM_base != null)
        {
            LM_base.pos.set(0f + m_offset.x, 0f, 0f);
            LM_base.draw();
        }
        if (m_close_active && m_close != null)
        {
            m_close.Pos.Set(664f + m_offset.x, 43f, 0f);
            m_close.draw();
        }
        // The press animation is advanced here rather than in main, which only checks isEnd.
        if (m_push_anim != null)
        {
            m_push_anim.Update();
            m_push_anim.Draw();
        }
        switch (m_category)
        {
            case 0:
                m_mslistobj.draw();
                break;
            case 1:
                m_charalistobj.draw();
                break;
            case 2:
                m_shiplistobj.draw();
                break;
        }
    }

    /// <summary>
    /// Each setter stores one handler and replaces any earlier one; the matching CB method calls it
    /// only when it is set.
    /// </summary>
    public void setCBBaseCard(CB_BaseCard call)
    {
        m_callback = call;
    }

    public void CBBaseCard(int tag, string index)
    {
        if (m_callback != null)
        {
            m_callback(tag, index);
        }
    }

    public void setCBMaterialCard(CB_MaterialCard call)
    {
        m_callback2 = call;
    }

    public void CBMaterialCard(List<string> indexlist)
    {
        if (m_callback2 != null)
        {
            m_callback2(indexlist);
        }
    }
}
