/*
 * Builds and runs a slide-in card list panel for a strengthening menu, and hands the chosen cards
 * back through callbacks. createObject sets up a StrengthenList2 child, one or two category tabs
 * and a close button. main() then steps a state machine each frame: slide in, forward input to the
 * child list, slide out, then deliver the saved selections. draw() places every element by the
 * current slide offset. StrengthenListObject_overlap wraps the panel as a scene object: it drives
 * main/draw, reports when the panel has finished, and rebuilds it on restore.
 */
using System;
using System.Collections.Generic;

using ValteRio;
using ValteRio.Math;

using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;


/// <summary>
/// One instance serves one list session; once m_end is set, main and draw do nothing, so a new
/// session needs a new instance from createObject.
/// </summary>
public class StrengthenListObject
{
    /// <summary>
    /// Number of frames the slide takes: offsets are divided by this to get a per-frame step.
    /// </summary>
    private const int SPEED = 30;

    // 文字画像
    private ValteRioTouchButton m_close = new ValteRioTouchButton();

    // 表示座標
    public ValteRio_AnimeObject LM_base = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1, 1, 1), 0.0f, "menu/data/anim/list2.bytes", new Color(1, 1, 1, 1), 0, 1.0f, true);


    // 操作ボタン
    private List<ValteRioTouchButton> m_tags = new List<ValteRioTouchButton>();
    /// <summary>
    /// Index into m_tags of the selected tab; createObject always leaves it at 0, and main and draw
    /// only route to the child list for 0 and 1.
    /// </summary>
    public int m_category = -1;
    // 移動速度
    private Vector2 m_speed = new Vector2(0, 0);
    /// <summary>
    /// Current slide offset added to every drawn position; x runs from 720 (off screen) to 0 (fully
    /// shown).
    /// </summary>
    private Vector2 m_offset = new Vector2(0, 0);

    // 管理者参照
    protected MenuScene m_manager;

    /// <summary>
    /// Enables drawing and touch of the close button; createObject does not set it, so it stays
    /// false unless the owner turns it on.
    /// </summary>
    public bool m_close_active;

    public SpriteAnimeObject m_push_anim;
    /// <summary>
    /// Kept at 0 whenever the close press animation starts, which lets main switch to slide-out
    /// once that animation ends.
    /// </summary>
    private byte m_button_action;

    private bool m_end;

    /// <summary>
    /// State machine value: 0 slide in, 1 list active, 2 slide out, 3 deliver results and finish.
    /// </summary>
    public int m_mode;

    /// <summary>
    /// Last base card id reported by the child list; empty means none, and only a non-empty value
    /// is forwarded in mode 3.
    /// </summary>
    private string m_save_data = string.Empty;
    /// <summary>
    /// Material id list from the child list; stays null until the child reports a non-null list.
    /// </summary>
    private List<string> m_save_data_list;

    private int m_card_type;

    public StrengthenList2 m_mslistobj;

    private byte m_tutorial;

    private bool m_objActive;

    /// <summary>
    /// Owner callback for the base card; CBBaseCard skips it when unset.
    /// </summary>
    public CB_BaseCard m_callback;

    public CB_MaterialCard m_callback2;
    public delegate void CB_BaseCard(string index);
    public delegate void CB_MaterialCard(List<string> indexlist);

    /// <summary>
    /// Starts the slide-out (mode 2) only once the child list says it has finished; otherwise it
    /// calls endDetaileObj and leaves the mode unchanged.
    /// </summary>
    public void endMode()
    {
        if (isEndList() == false)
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
    /// True when there is no child list, or when the child reports its list has ended.
    /// </summary>
    public bool isEndList()
    {
        if (m_mslistobj != null)
        {
            if (m_mslistobj.isListEnd() == false) return false;
        }

        return true;
    }

    public void endDetaileObj()
    {
    }

	/// <summary>
	/// Creates a ready-to-run panel in mode 0, starting off screen at offset (720, 100).
	/// </summary>
	public static StrengthenListObject createObject(MenuScene manager, bool selectable, byte cardType, StrengthenList.TAG tag, 
        List<string> selectCardList, byte tutorial = 0)
    {
        StrengthenListObject StrengthenListObject = new StrengthenListObject();
        
        // 親シーンデータの格納
        StrengthenListObject.m_manager = manager;
        
        // 表示モードに移行
        StrengthenListObject.m_mode = 0;

		// The category is reset to -1 and then forced to 0 just below, so the panel always opens
		// on the first tab.
		StrengthenListObject.m_category = -1;
        StrengthenListObject.m_save_data = string.Empty;
        StrengthenListObject.m_card_type = cardType;
        StrengthenListObject.m_tutorial = tutorial;

		if(StrengthenListObject.m_category == -1)
			StrengthenListObject.m_category = 0;

		StrengthenListObject.m_mslistobj = new StrengthenList2(manager, selectable, cardType, tag, selectCardList, tutorial);
        // Only a real id is kept; "-1" is ignored, so an earlier valid choice survives a later
        // "-1" report.
        StrengthenListObject.m_mslistobj.setCBBaseCard((string id) =>
        {
            if (id != "-1")
            {
                StrengthenListObject.m_save_data = id;
            }
        });
		StrengthenListObject.m_mslistobj.setCBMaterialCard((List<string> id_list) =>
        {
            if (id_list != null)
            {
                StrengthenListObject.m_save_data_list = id_list;
            }
        });
        // init runs after both callbacks are attached, so any selection the child reports from
        // then on is recorded.
        StrengthenListObject.m_mslistobj.init();
		
		// Picks the first tab's animation sequence from the tag: MS 44, CHARA 46, WS 48; any other
		// tag keeps 0.
		short motion = 0;
        if (tag == StrengthenList.TAG.MS) motion = 44;
        if (tag == StrengthenList.TAG.CHARA) motion = 46;
		if (tag == StrengthenList.TAG.WS) motion = 48;
		
		// アニメーション作成
		SpriteAnimeObject tabAnime = new SpriteAnimeObject();
        tabAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		tabAnime.ChangeSeq(motion);

		// 画面上に表示する際の位置とOnTouch時のアニメNoを設定
		ValteRioTouchButton tab = new ValteRioTouchButton();
		tab.Width = 100;
		tab.Height = 40;
        tab.setSpriteAnime(tabAnime);
		// Using the same sequence for touched and untouched means the look is changed only by the
		// selection code.
		tab.noTouchIndex = tab.onTouchIndex = motion;
		tab.Pos = new Vector3(15, 5, 0);

        // タッチした際のＳＥ
        tab.m_touchSe = 1;
        
        // 表示情報のリストに登録
		StrengthenListObject.m_tags.Add(tab);

		// Every tag except CHARA gets a second tab with sequence 50. It is placed one tab width
		// (100) to the right: 15 + 1 * 100 = 115.
		if(tag != StrengthenList.TAG.CHARA)
		{
			{
				SpriteAnimeObject tabAnime1 = new SpriteAnimeObject();
				tabAnime1.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
				tabAnime1.ChangeSeq(50);

				ValteRioTouchButton tab1 = new ValteRioTouchButton();
				tab1.Width = 100;
				tab1.Height = 40;
				tab1.setSpriteAnime(tabAnime1);
				tab1.noTouchIndex = tab1.onTouchIndex = 50;
				tab1.Pos = new Vector3(15 + StrengthenListObject.m_tags.Count * 100, 5, 0);
				tab1.m_touchSe = 1;
				StrengthenListObject.m_tags.Add(tab1);
			}
		}

		// Marks the selected tab by stepping its sequence down by one. For example, an MS tab 44
		// becomes 43, so selected tabs end up on odd sequences and unselected ones on even.
		if(StrengthenListObject.m_tags.Count > 0)
		{
			ValteRioDebugLogSystem.debugLog("m_tags :" + StrengthenListObject.m_tags.Count + " :" + StrengthenListObject.m_category);
			StrengthenListObject.m_tags[StrengthenListObject.m_category].m_object.ChangeSeq((short)(StrengthenListObject.m_tags[StrengthenListObject.m_category].m_object.GetSeqIndex() - 1));
			StrengthenListObject.m_tags[StrengthenListObject.m_category].onTouchIndex = StrengthenListObject.m_tags[StrengthenListObject.m_category].noTouchIndex = (short)StrengthenListObject.m_tags[StrengthenListObject.m_category].m_object.GetSeqIndex();
		}

        // 移動速度を決めましょう
		StrengthenListObject.m_offset.x = 720;
		// With SPEED 30 the steps are 720 / 30 = 24 pixels per frame in x and 100 / 30 ≈ 3.33 in
		// y, so the slide-in finishes in 30 frames.
		StrengthenListObject.m_offset.y = 100;
		StrengthenListObject.m_speed.x = StrengthenListObject.m_offset.x / SPEED;
		StrengthenListObject.m_speed.y = StrengthenListObject.m_offset.y / SPEED;

		// The child list takes the same x offset so it slides together with this panel.
		if(StrengthenListObject.m_mslistobj != null)
		{
			StrengthenListObject.m_mslistobj.m_pos.Set(0, 0, 0);
			StrengthenListObject.m_mslistobj.m_anim_offset.x = StrengthenListObject.m_offset.x;
		}

		// 閉じるボタン作成
		SpriteAnimeObject m_close_anime = new SpriteAnimeObject();
		m_close_anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
		m_close_anime.ChangeSeq(0);
		m_close_anime.m_scale.Set(0.75f, 0.75f, 0.75f);
		//	タッチ、及び表示用のクラスに登録
		StrengthenListObject.m_close = new ValteRioTouchButton();
		StrengthenListObject.m_close.setSpriteAnime(m_close_anime);
		StrengthenListObject.m_close.noTouchIndex = 0;
		StrengthenListObject.m_close.onTouchIndex = 0;
		StrengthenListObject.m_close.m_touchSe = 4;
		StrengthenListObject.m_close.Width = 45;
		StrengthenListObject.m_close.Height = 45;
		// x = 720 - 46 - 10 = 664; draw and the press animation reuse this value so the button
		// stays put.
		StrengthenListObject.m_close.Pos.Set(720 - 46 - 10, 43, 0);


		// In tutorial mode the close button is made inactive.
		if (tutorial != 0)
		{
			StrengthenListObject.m_close.m_active = false;
		}
		
		StrengthenListObject.m_end = false;
		
		return StrengthenListObject;
    }

    /// <summary>
    /// Per-frame update; run it before draw so the offsets drawn are the ones just computed.
    /// </summary>
    public void main(ValteRioInput input)
    {
        if (m_end == true)
            return;

        // While the close press animation plays, the rest of the update is skipped. Once it ends,
        // the slide-out starts.
        if (m_push_anim != null)
        {
            if (m_push_anim.isEnd() == true && m_button_action == 0)
            {
                m_push_anim = null;
                m_mode = 2;
            }

            return;
        }

        if (m_mode == 0)
        {
            // Each frame the offsets move toward 0 and are clamped to 0..720 and 0..100. For
            // example, 720 → 696 → … → 0 after 30 steps, when mode advances to 1.
            m_offset.x = Common.CLAMP(720, 0, m_offset.x - m_speed.x);
            m_offset.y = Common.CLAMP(100, 0, m_offset.y - m_speed.y);

			if(m_mslistobj != null)
			{
				m_mslistobj.m_anim_offset.x = m_offset.x;
			}

		    if (m_offset.x <= 0)
                m_mode++;

		    return;
        }
        else if (m_mode == 1)
        {
			// Input reaches the child list only for categories 0 and 1. When the child sets
			// m_isEnd, the panel moves on to slide-out.
			switch(m_category)
			{
				case 0:
                    m_mslistobj.main(input);
					if(m_mslistobj.m_isEnd) 
						m_mode++;
					break;
				
				case 1:
                    m_mslistobj.main(input);
					if(m_mslistobj.m_isEnd) 
						m_mode++;
					break;
				
			}
			
		}
        else if (m_mode == 2)
        {
            // Only x slides back out; y stays at 0, so the panel leaves sideways.
            m_offset.x = Common.CLAMP(720, 0, m_offset.x + m_speed.x);
            
			if(m_mslistobj != null)
				m_mslistobj.m_anim_offset.x = m_offset.x;
			
			
			if (m_offset.x >= 720)
				m_mode++;
		}
        else if (m_mode == 3)
        {
            // m_end is set before the callbacks run, so this block runs once. Each non-empty
            // result is then passed to the owner.
            m_end = true;

            //登録したメインシーン内部ユニットIDをメインシーンに返す
            if (m_save_data != string.Empty)
            {
                ValteRioDebugLogSystem.debugLog("★有資料");
                CBBaseCard(m_save_data);
            }

            if (m_save_data_list != null)
            {
                ValteRioDebugLogSystem.debugLog("★★有資料");
                CBMaterialCard(m_save_data_list);
            }
        }

		// The tab and close checks below run in every mode that reaches here, including the slide
		// frames.
		if (LM_base != null)
		LM_base.main(null);

		for(int i=0; i<m_tags.Count; i++){
			// カテゴリ切替
			if(isEndList() && m_tags[i] != null && m_card_type == 1 && m_tutorial == 0 && m_tags[i].isTouchUp(input) && m_category != i) {
				m_category = i;
				// Marks the child list so it changes list for the new category.
				m_mslistobj.m_change_list_flag=true;

                for (int j = 0; j < m_tags.Count; j++)
                {
                    if (m_tags[j] != null)
                    {
                        // Every tab on an odd (selected) sequence is moved up to the next even
                        // one, which clears the old selection. The new tab is then stepped down by
                        // one below.
                        if (m_tags[j].m_object.GetSeqIndex() % 2 != 0)
                        {
                            m_tags[j].m_object.ChangeSeq((short)(m_tags[j].m_object.GetSeqIndex() + 1));
                            m_tags[j].onTouchIndex = m_tags[j].noTouchIndex = (short)m_tags[j].m_object.GetSeqIndex();
                        }
                    }
                }

				m_tags[m_category].m_object.ChangeSeq((short)(m_tags[m_category].m_object.GetSeqIndex() - 1));
				m_tags[m_category].onTouchIndex = m_tags[m_category].noTouchIndex = (short)m_tags[m_category].m_object.GetSeqIndex();
				// At most one tab switch is handled per frame.
				break;
			}
		}

        // The close button counts only when enabled and after the child list has ended. Pressing
        // it starts a press animation at the button's spot, and main waits for it before sliding
        // out.
        if(m_close_active == true && m_close.isTouchUp(input) && isEndList() == true)
        {
            m_push_anim = new SpriteAnimeObject();
            m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
            m_push_anim.ChangeSeq(1);
            m_push_anim.m_scale.Set(0.75f,0.75f,1);
			m_push_anim.m_pos.Set(720-46-10,43,0);
            m_button_action = 0;
        }
    }

    /// <summary>
    /// Draws nothing after the session ends. Positions are recalculated here each frame from the
    /// offset, so no element keeps a stale position.
    /// </summary>
    public void draw()
    {
        if (m_end == true)
            return;

		for(int i = 0 ; i < m_tags.Count ; ++i)
		{
			if (m_tags[i] != null)
			{
				// The tabs follow both offsets, so they also drop in from y = 105 to 5 during
				// slide-in.
				m_tags[i].Pos.Set(15+i*100 + m_offset.x, 5 + m_offset.y, 0);
				m_tags[i].draw();
			}
		}

		if (LM_base != null)
		{
			LM_base.pos.set(0+m_offset.x, 0, 0);
			LM_base.draw();
		}

		if(m_close_active == true){
			if (m_close != null)
			{
				m_close.Pos.Set(720-46-10 + m_offset.x, 43, 0);
				m_close.draw();
			}
		}

        // The press animation is updated here in draw, not in main. So main only sees it end if
        // draw keeps being called.
        if(m_push_anim != null)
        {
            m_push_anim.Update();
            m_push_anim.Draw();
        }
		
		// Like main, only categories 0 and 1 draw the child list.
		switch(m_category)
		{
			case 0:
				m_mslistobj.draw();
				break;
			
			case 1:
				m_mslistobj.draw();
				break;

			case 5:
				break;
				
		}
    }

    public void setCBBaseCard(CB_BaseCard call)
    {
        m_callback = call;
    }

    /// <summary>
    /// Passes the base card id to the owner's callback, if one is set.
    /// </summary>
    public void CBBaseCard(string index)
    {
        if (m_callback != null)
            m_callback(index);
    }

    public void setCBMaterialCard(CB_MaterialCard call)
    {
        m_callback2 = call;
    }

    /// <summary>
    /// Passes the material id list to the owner's callback, if one is set.
    /// </summary>
    public void CBMaterialCard(List<string> indexlist)
    {
        if (m_callback2 != null)
            m_callback2(indexlist);
    }
	
}

/// <summary>
/// 強化リスト表示オブジェクト
/// </summary>
public class StrengthenListObject_overlap : GGeneObjectInterface
{
	public StrengthenListObject obj;

    private MenuScene manager;
    private bool selectable;
    private byte cardType;
    private StrengthenList.TAG tag;
    private List<string> selectCardList;
    private byte tutorial;
    private bool g_menu;
	/// <summary>
	/// Keeps every creation argument so that _restoreAnimeStartFunc can build a fresh panel with
	/// the same settings.
	/// </summary>
	public StrengthenListObject_overlap(MenuScene _manager, bool _selectable, byte _cardType, StrengthenList.TAG _tag, List<string> _selectCardList,
        byte _tutorial = 0, bool _g_menu = false)
	{
        manager = _manager;
        selectable = _selectable;
        cardType = _cardType;
        tag = _tag;
        selectCardList = _selectCardList;
        tutorial = _tutorial;
        g_menu = _g_menu;
        obj = StrengthenListObject.createObject(manager, selectable, cardType, tag, selectCardList, tutorial);
	}
	
	/// <summary>
	/// During the return or scene-out modes, the exit counts as finished only once the panel has
	/// ended; otherwise the base class decides.
	/// </summary>
	public override bool _isInOutAnimetionEnd()
	{
		bool ret = true;
		
		if(m_return_end_mode == true || m_add_scene_out_mode == true) {
            return obj.isEnd() == ret;
        }
		
		return base._isInOutAnimetionEnd();
	}

    /// <summary>
    /// When g_menu is set, it raises the menu scene's on_menu flag; _main clears the flag once the
    /// panel ends.
    /// </summary>
    public override void _init()
    {
        if (g_menu)
        {
            MenuScene.m_instance.on_menu = true;
        }
    }

    /// <summary>
    /// Runs the panel each frame and marks this object ended on the first frame the panel reports
    /// it has finished.
    /// </summary>
    public override void _main(ValteRioInput input)
	{
		obj.main(input);
		
		//終了判定
		if(obj.isEnd()== false){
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
	/// Asks the panel to slide out before the base return animation starts; see endMode for when
	/// that is skipped.
	/// </summary>
	public override void _returnAnimeStartFunc()
	{
		obj.endMode();
		base._returnAnimeStartFunc();
	}

    public override int getDrawState()
    {
        return (int)ValteRio_DrawManager.DRAW_STATE.CARD_LIST;
    }

    /// <summary>
    /// Replaces the finished panel with a new one from the stored arguments, since an ended panel
    /// no longer updates or draws.
    /// </summary>
    public override void _restoreAnimeStartFunc()
    {
        obj = StrengthenListObject.createObject(manager, selectable, cardType, tag, selectCardList, tutorial);
        base._restoreAnimeStartFunc();
    }

    /// <summary>
    /// The guidance text depends on both the tag and the selected tab. Pairs with no text, such as
    /// CHARA with category 1, return an empty string.
    /// </summary>
    public override string getGuidanceText()
    {
        if (this.tag == StrengthenList.TAG.MS)
        {
            if (this.obj.m_category == 0)
            {
                return "你持有有的「機體（ＭＳ）」清單。";
            }
            else if (this.obj.m_category == 1)
            {
                return "你持有有的「可選配件（ＯＰ）」清單。";
            }
        }
        else if (this.tag == StrengthenList.TAG.CHARA)
        {
            if (this.obj.m_category == 0)
            {
                return "你持有有的「角色」清單。";
            }
        }
        else if (this.tag == StrengthenList.TAG.WS)
        {
            if (this.obj.m_category == 0)
            {
                return "你持有有的「戰艦」清單。";
            }
            else if (this.obj.m_category == 1)
            {
                return "你持有有的「可選配件（ＯＰ）」清單。";
            }
        }

        return string.Empty;
    }
}
