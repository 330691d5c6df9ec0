/*
 * Shows a detail panel for one item or option part, with up to three action buttons and a close
 * button, driven each frame by exec and then draw. createObject builds the panel, resolves the id
 * and thumbnail from a value string, and picks button sprites from the chosen button kinds. A
 * button is updated, drawn and touchable only when its callback slot is non-null. exec steps a
 * mode state machine: a slide animation moves the shared offset m_basePos in, touches start a push
 * animation, and the stored action runs once that animation ends. A slide-out or exitForcing then
 * leads to MODE.END, which endCheck reports.
 */
using UnityEngine;
using System;

public class DetaileObject4 
{
    /// <summary>
    /// Offsets of the left, center and right buttons from the panel origin. Index 0..2 matches
    /// m_button1..3 and m_callbacks[0..2], and exec adds m_pos and m_basePos to these every frame.
    /// </summary>
    public UnityEngine.Vector3[] ButtonPos =
    {
        new UnityEngine.Vector3(140f, 273f, 0f),
        new UnityEngine.Vector3(380f, 273f, 0f),
        new UnityEngine.Vector3(480f, 273f, 0f)
    };

    /// <summary>
    /// 開始動作パターン
    /// </summary>
    public enum START
    {
        /// <summary>
        /// フェイド想定。
        /// (今は何もない)
        /// </summary>
        FADE,
        /// <summary>
        /// 下から出てくる。
        /// </summary>
        SLIDE_UP,
        /// <summary>
        /// 上から出てくる。
        /// </summary>
        SLIDE_DOWN,
        /// <summary>
        /// 左から出てくる。
        /// </summary>
        SLIDE_LEFT,
        /// <summary>
        /// 右から出てくる。
        /// </summary>
        SLIDE_RIGHT,
        /// <summary>
        /// 開始動作パターン。
        /// </summary>
        END,
    }

    /// <summary>
    /// Kind of value given to createObject. INDEX_ITEM parses the value as an item id, and INDEX_OP
    /// resolves it as an option part. Any other value leaves m_id at 0 and creates no icon.
    /// </summary>
    public enum DATATYPE
    {
        INDEX_ITEM,
        INDEX_OP,
        END,
    }

    /// <summary>
    /// States stepped by exec. INIT starts the slide-in and FAST_STRAT waits for it to finish.
    /// FAST_MAIN reads touches. FAST_END starts the slide-out and moves to PROCESS_END, while
    /// exitForcing moves to FORCING_END. Both of those wait for the animations before END.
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
    /// Stored as a byte in m_leftbutton. USE keeps the left button sprite, and END makes exec skip
    /// the left callback even when one is set.
    /// </summary>
    public enum LEFT_BUTTON
    {
        USE,
        END,
    }

    public enum CENTER_BUTTON
    {
       SALE,
       END,
    }

    /// <summary>
    /// In setAnimButton, each value other than END gives the right button its own sprite sequence.
    /// RECEIVE, by way of sequence 33, also makes draw show an item count of 1.
    /// </summary>
    public enum RIGHT_BUTTON
    {
        ALL_SALE,
        SALE,
        DECISION,
        RECEIVE,
        END,
    }

    /// <summary>
    /// Buttons 1 to 3 pair with callbacks 0 to 2 and with ButtonPos entries 0 to 2. m_close has no
    /// callback slot; a press on it leads to exitForcing.
    /// </summary>
    public ValteRioTouchButton m_button1 = new ValteRioTouchButton();
    public ValteRioTouchButton m_button2 = new ValteRioTouchButton();
    public ValteRioTouchButton m_button3 = new ValteRioTouchButton();
    public ValteRioTouchButton m_close = new ValteRioTouchButton();

    //背景
    SpriteAnimeObject m_base_anim = new SpriteAnimeObject();
    //アニメマネージャー
    ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();
    //ベース座標
    TransObject m_basePos = new TransObject();
    
    /// <summary>
    /// START value as an int. It picks both the slide-in starting offset and the matching slide-out
    /// target.
    /// </summary>
    int m_startWork;
    /// <summary>
    /// Holds a MODE value as an int. It is public, so outside code can read it or move the panel to
    /// another state.
    /// </summary>
    public int m_mode;
    /// <summary>
    /// DATATYPE as an int. The constructor default of 1 (INDEX_OP) is always replaced by
    /// createObject.
    /// </summary>
    int m_type;
    /// <summary>
    /// Raw value from the caller. For INDEX_ITEM it must be an integer string; for INDEX_OP it may
    /// be a save-data key or an integer id.
    /// </summary>
    string m_value;
    /// <summary>
    /// Resolved numeric id. 0 selects the placeholder thumbnail, and for items it means no text is
    /// drawn.
    /// </summary>
    int m_id;
    /// <summary>
    /// Panel origin given to createObject. It is added to every button, icon and text position,
    /// together with m_basePos.
    /// </summary>
    UnityEngine.Vector3 m_pos;
    /// <summary>
    /// Button kinds are kept as bytes and compared with the enum values cast to int.
    /// </summary>
    byte m_leftbutton;
    byte m_centerbutton;
    byte m_rightbutton;
    /// <summary>
    /// Set only for INDEX_OP. draw reads its cost, name and description from it.
    /// </summary>
    OpObject m_opobj = null;
    ThumbnailObject m_icon = null;

    /// <summary>
    /// Three slots filled by createObject. A null slot hides its button, skips its update and
    /// ignores its touches.
    /// </summary>
    public Callback[] m_callbacks = null;

    public delegate void Callback();
    /// <summary>
    /// 押した状態。
    /// </summary>
    public SpriteAnimeObject m_push_anim = null;
    /// <summary>
    /// 押したあとの動作。
    /// </summary>
    byte m_button_action;
    /// <summary>
    /// コンストラクター。
    /// </summary>
    public DetaileObject4()
    {
        // Defaults for a panel built by the constructor alone. It starts in INIT, so draw shows
        // nothing until exec has run once.
        m_type = 1;
        m_value = "0";
        m_mode = (int)MODE.INIT;

        //何かしら初期化して、ゲームを落とさないようにしておく。
        SpriteAnimeObject sao_0 = new SpriteAnimeObject();
        // All three buttons and the background load the same animation file and differ only by
        // sequence index. noTouchIndex equals onTouchIndex, so a press does not change the sprite.
        sao_0.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
        sao_0.ChangeSeq(28);
        //ボタン1
        m_button1.Width = 90f;
        m_button1.Height = 40f;
        m_button1.setSpriteAnime(sao_0);
        m_button1.noTouchIndex = 28;
        m_button1.onTouchIndex = 28;
        // m_pos is still the zero vector at this point. exec recomputes every button position each
        // frame with m_pos included.
        m_button1.Pos = new UnityEngine.Vector3(m_basePos.m_pos.x + this.ButtonPos[0].x, m_basePos.m_pos.y + this.ButtonPos[0].y, m_pos.z);
        m_button1.m_touchSe = AppMain.OBJECT_SE.TOUCH_OK;

        //ボタン2
        SpriteAnimeObject sao_1 = new SpriteAnimeObject();
        sao_1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
        sao_1.ChangeSeq(30);

        m_button2.Width = 90f;
        m_button2.Height = 40f;
        m_button2.setSpriteAnime(sao_1);
        m_button2.noTouchIndex = 30;
        m_button2.onTouchIndex = 30;
        m_button2.Pos = new UnityEngine.Vector3(m_basePos.m_pos.x + this.ButtonPos[1].x, m_basePos.m_pos.y + this.ButtonPos[1].y, m_pos.z);
        m_button2.m_touchSe = AppMain.OBJECT_SE.TOUCH_OK;

        //ボタン3
        SpriteAnimeObject sao_2 = new SpriteAnimeObject();
        sao_2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
        sao_2.ChangeSeq(31);

        m_button3.Width = 90f;
        m_button3.Height = 40f;
        m_button3.setSpriteAnime(sao_2);
        m_button3.noTouchIndex = 31;
        m_button3.onTouchIndex = 31;
        m_button3.Pos = new UnityEngine.Vector3(m_basePos.m_pos.x + this.ButtonPos[2].x, m_basePos.m_pos.y + this.ButtonPos[2].y, m_pos.z);
        m_button3.m_touchSe = AppMain.OBJECT_SE.TOUCH_OK;

        // The background starts on sequence 26. createObject keeps it for items and switches to 27
        // for option parts.
        m_base_anim = new SpriteAnimeObject();
        m_base_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
        m_base_anim.ChangeSeq(26);
        m_base_anim.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        m_base_anim.m_pos = new Vector3(0f, 0f, 0f);

        // The close sprite is scaled to 0.75, and the push animation for close uses the same
        // scale.
        SpriteAnimeObject salo_close = new SpriteAnimeObject();
        salo_close.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
        salo_close.ChangeSeq(0);
        salo_close.m_scale.Set(0.75f, 0.75f, 0.75f);

        m_close = new ValteRioTouchButton();
        m_close.setSpriteAnime(salo_close);
        m_close.noTouchIndex = 0;
        m_close.onTouchIndex = 0;
        m_close.m_touchSe = AppMain.OBJECT_SE.TOUCH_OK;
        m_close.Width = 45f;
        m_close.Height = 45f;
        // Fixed offset for the close button. exec adds m_pos and m_basePos to the same 568,126
        // each frame.
        m_close.Pos.Set(568f, 126f, 0f);
    }

    /// <summary>
    /// ユーザーが触る機能を用意する。
    /// </summary>
    /// <param name="upbutton">ユーザーが設定する左ボタン。</param>
    /// <param name="centerbutton">ユーザーが設定する中央ボタン。</param>
    /// <param name="rightbutton">ユーザーが設定する右ボタン。</param>
    public static DetaileObject4 createObject(UnityEngine.Vector3 pos, START start, DATATYPE type, string value, LEFT_BUTTON upbutton, CENTER_BUTTON centerbutton, RIGHT_BUTTON rightbutton, Callback call1, Callback call2, Callback call3)
    {
        // Builds and configures a panel. Example: INDEX_ITEM with value "15" gives m_id 15 and
        // that item's thumbnail, while "0" gives the placeholder unit thumbnail. int.Parse throws
        // FormatException when a numeric value is expected and the string is not an integer.
        DetaileObject4 obj = new DetaileObject4();
        obj.m_pos = pos;
        obj.m_startWork = (int)start;
        obj.m_type = (int)type;
        obj.m_value = value;
        obj.m_id = 0;
        obj.m_leftbutton = (byte)upbutton;
        obj.m_centerbutton = (byte)centerbutton;
        obj.m_rightbutton = (byte)rightbutton;
        obj.m_opobj = null;

        // The value is first tried as a save-data key. On a hit, the saved id and a saved option
        // object are used. Otherwise the value must parse as an integer, and an option object is
        // built from that id without save data.
        if (obj.m_type == (int)DATATYPE.INDEX_OP)
        {
            if (GlobalDatas.m_userdata.searchItemIDOpSaveData(obj.m_value) != null)
            {
                obj.m_id = GlobalDatas.m_userdata.searchItemIDOpSaveData(obj.m_value).id;
                obj.m_opobj = OpObject.createObject(obj.m_value);
            }
            else
            {
                obj.m_id = int.Parse(obj.m_value);
                obj.m_opobj = OpObject.createObjectNoSave(obj.m_id);
            }


            // Id 0 falls back to the unit thumbnail for index 0 instead of an option-part
            // thumbnail.
            if (obj.m_id == 0)
            {
                obj.m_icon = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0));
            }
            else
            {
                obj.m_icon = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(obj.m_id));
            }
            // The thumbnail's own button is switched off so it takes no touches, and the image is
            // sized 80 by 80.
            obj.m_icon.m_button.m_active = false;
            obj.m_icon.setImageSize(80, 80);

            obj.m_base_anim.ChangeSeq(27);
        }
        else if (obj.m_type == (int)DATATYPE.INDEX_ITEM)
        {
            obj.m_id = int.Parse(obj.m_value);
            if (obj.m_id == 0)
            {
                obj.m_icon = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0));
            }
            else
            {
                obj.m_icon = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(obj.m_id));
            }
            obj.m_icon.m_button.m_active = false;
            obj.m_icon.setImageSize(80, 80);

            obj.m_base_anim.ChangeSeq(26);
        }

        // Slots follow button order: call1 for left, call2 for center and call3 for right. Passing
        // null hides that button.
        obj.m_callbacks = new Callback[3]{
            call1,
            call2,
            call3
        };
        
        // Must come after m_callbacks is set, because setAnimButton only restyles buttons whose
        // callback is non-null.
        obj.setAnimButton();

        return obj;
    }

    /// <summary>
    /// Maps each button kind to a sprite sequence and shows it at once. Only slots with a callback
    /// change. A right kind of END keeps the sequence the constructor set (31).
    /// </summary>
    public void setAnimButton()
    {
        if (m_callbacks != null && m_callbacks[0] != null)
        {
            if (m_leftbutton == (int)LEFT_BUTTON.USE)
            {
                //ボタン1の見た目
                m_button1.noTouchIndex = 28;
                m_button1.onTouchIndex = 28;
                m_button1.m_object.ChangeSeq(m_button1.noTouchIndex);
            }
        }

        if (m_callbacks != null && m_callbacks[1] != null)
        {
            if (m_centerbutton == (int)CENTER_BUTTON.SALE)
            {
                //ボタン2の見た目
                m_button2.noTouchIndex = 30;
                m_button2.onTouchIndex = 30;
                m_button2.m_object.ChangeSeq(m_button2.noTouchIndex);
            }
        }

        if (m_callbacks != null && m_callbacks[2] != null)
        {
            // Right button: ALL_SALE uses 31, SALE 30, DECISION 25 and RECEIVE 33. draw checks for
            // 33 to decide the shown count.
            if (m_rightbutton == (int)RIGHT_BUTTON.ALL_SALE)
            {
                //ボタン3の見た目
                m_button3.noTouchIndex = 31;
                m_button3.onTouchIndex = 31;
                m_button3.m_object.ChangeSeq(m_button3.noTouchIndex);
            }
            else if (m_rightbutton == (int)RIGHT_BUTTON.SALE)
            {
                //ボタン3の見た目
                m_button3.noTouchIndex = 30;
                m_button3.onTouchIndex = 30;
                m_button3.m_object.ChangeSeq(m_button3.noTouchIndex);
            }
            else if (m_rightbutton == (int)RIGHT_BUTTON.DECISION)
            {
                //ボタン3の見た目
                m_button3.noTouchIndex = 25;
                m_button3.onTouchIndex = 25;
                m_button3.m_object.ChangeSeq(m_button3.noTouchIndex);
            }
            else if (m_rightbutton == (int)RIGHT_BUTTON.RECEIVE)
            {
                //ボタン3の見た目
                m_button3.noTouchIndex = 33;
                m_button3.onTouchIndex = 33;
                m_button3.m_object.ChangeSeq(m_button3.noTouchIndex);
            }
        }
    }

    /// <summary>
    /// Runs one frame. When a press animation is pending, this call only waits for it, runs the
    /// stored action once it ends, and returns early. In that case the mode machine, touch checks
    /// and repositioning are all skipped for the frame.
    /// </summary>
    public void exec(ValteRioInput input, bool tutorial = false)
    {
        // m_push_anim is advanced only in draw, so it can only reach its end while the panel is
        // being drawn.
        if (m_push_anim != null)
        {
            if (m_push_anim.isEnd())
            {
                // m_button_action holds 0 to 2 for the three buttons and 3 for close. It is reset
                // to 0 after the action runs.
                if (m_button_action == 0)
                {
                    if (m_callbacks != null && m_callbacks[0] != null)
                    {
                        //メニュー指定の動作ではない場合のみ実行する。
                        if (m_leftbutton != (int)LEFT_BUTTON.END)
                        {
                            //すぐに選択処理にいく
                            m_callbacks[0]();
                        }
                    }
                    m_button_action = 0;
                }
                else if (m_button_action == 1)
                {
                    if (m_callbacks != null && m_callbacks[1] != null)
                    {
                        //メニュー指定の動作ではない場合のみ実行する。
                        if (m_centerbutton != (int)CENTER_BUTTON.END)
                        {
                            //すぐに選択処理にいく
                            m_callbacks[1]();
                        }
                    }
                    m_button_action = 0;
                }
                else if (m_button_action == 2)
                {
                    if (m_callbacks != null && m_callbacks[2] != null)
                    {
                        //メニュー指定の動作ではない場合のみ実行する。
                        if (m_rightbutton != (int)RIGHT_BUTTON.END)
                        {
                            //すぐに選択処理にいく
                            m_callbacks[2]();
                        }
                    }
                    m_button_action = 0;
                }
                else if (m_button_action == 3)
                {
                    //強制終了
                    this.exitForcing();
                    m_button_action = 0;
                }

                // Clearing the push animation lets the next exec read input again. After
                // exitForcing the mode is FORCING_END, so no further presses are taken.
                m_push_anim = null;
            }
            return;
        }

        switch (m_mode)
        {
            //0
            case (int)MODE.INIT:
                {
                    //開始動作
                    switch (m_startWork)
                    {
                        // FADE adds no animation, so m_basePos stays at its zero default.
                        case (int)START.FADE:
                            {
                            }
                            break;
                        // Adds a 10-frame animation on m_basePos that starts at (0,-500,0) with
                        // its key at (0,0,0). The other slide directions differ only in the start
                        // offset.
                        case (int)START.SLIDE_UP:
                            {
                                //0f, -500f, 0f, 10, 0f, 0f, 0f
                                this.setAnimetionObject_pos(0f, -500f, 0f, 10, 0f, 0f, 0f);
                            }
                            break;
                        case (int)START.SLIDE_DOWN:
                            {
                                //0f, 500f, 0f, 10, 0f, 0f, 0f
                                this.setAnimetionObject_pos(0f, 500f, 0f, 10, 0f, 0f, 0f);
                            }
                            break;
                        case (int)START.SLIDE_LEFT:
                            {
                                //-900f, 0f, 0f, 10, 0f, 0f, 0f
                                this.setAnimetionObject_pos(-900f, 0f, 0f, 10, 0f, 0f, 0f);
                            }
                            break;
                        case (int)START.SLIDE_RIGHT:
                            {
                                //900f, 0f, 0f, 10, 0f, 0f, 0f
                                this.setAnimetionObject_pos(900, 0f, 0f, 10, 0f, 0f, 0f);
                            }
                            break;
                    }
                    // INIT lasts a single exec call, whatever the start kind.
                    m_mode = (int)MODE.FAST_STRAT;
                }
                break;
            //1
            case (int)MODE.FAST_STRAT:
                {
                    // The animation manager is updated only in the waiting modes (FAST_STRAT,
                    // FORCING_END, PROCESS_END), so m_basePos moves only during those.
                    m_animManager.update();
                    if (m_animManager.isAllEnd())
                    {
                        m_mode = (int)MODE.FAST_MAIN;
                    }
                }
                break;
            //2
            case (int)MODE.FAST_MAIN:
                {
                    // At most one touch is taken per frame, checked in the order left, center,
                    // right, then close. A press does not call back at once: it starts a push
                    // animation and records the action for exec to run after that animation ends.
                    if (m_callbacks != null && m_callbacks[0] != null && m_button1.isTouchUp(input))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_pos.Set(140f, 273f, m_pos.z);
                        m_button_action = (byte)0;
                    }
                    else if (m_callbacks != null && m_callbacks[1] != null && m_button2.isTouchUp(input))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_pos.Set(380f, 273f, m_pos.z);
                        m_button_action = (byte)1;
                    }
                    else if (m_callbacks != null && m_callbacks[2] != null && m_button3.isTouchUp(input))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_pos.Set(480f, 273f, m_pos.z);
                        m_button_action = (byte)2;
                    }
                    else if (m_close != null && m_close.isTouchUp(input))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_scale.Set(0.75f, 0.75f, 1.0f);
                        m_push_anim.m_pos.Set(568f, 126f, 0);
                        m_button_action = (byte)3;
                    }
                }
                break;
            //3
            case (int)MODE.FAST_END:
                {
                    //終了動作
                    switch (m_startWork)
                    {
                        // The slide-out mirrors the slide-in. It starts at (0,0,0) and keys to the
                        // offset the panel entered from, so it leaves the way it came. Then the
                        // mode moves straight to PROCESS_END to wait.
                        case (int)START.FADE:
                            {
                            }
                            break;
                        case (int)START.SLIDE_UP:
                            {
                                //0f, 0f, 0f, 10, 0f, -500f, 0f,
                                this.setAnimetionObject_pos(0f, 0f, 0f, 10, 0f, -500f, 0f);
                            }
                            break;
                        case (int)START.SLIDE_DOWN:
                            {
                                //0f, 0f, 0f, 10, 0f, 500f, 0f,
                                this.setAnimetionObject_pos(0f, 0f, 0f, 10, 0f, 500f, 0f);
                            }
                            break;
                        case (int)START.SLIDE_LEFT:
                            {
                                //0f, 0f, 0f, 10, -900f, 0f, 0f
                                this.setAnimetionObject_pos(0, 0, 0, 10, -900f, 0, 0);
                            }
                            break;
                        case (int)START.SLIDE_RIGHT:
                            {
                                //0f, 0f, 0f, 10, 900f, 0f, 0f,
                                this.setAnimetionObject_pos(0f, 0f, 0f, 10, 900f, 0f, 0f);
                            }
                            break;
                    }
                    m_mode = (int)MODE.PROCESS_END;
                }
                break;
            //5
            case (int)MODE.FORCING_END:
                {
                    m_animManager.update();
                    if (m_animManager.isAllEnd())
                    {
                        m_mode = (int)MODE.END;
                    }
                }
                break;
            //6
            case (int)MODE.PROCESS_END:
                {
                    m_animManager.update();
                    if (m_animManager.isAllEnd())
                    {
                        m_mode = (int)MODE.END;
                    }
                }
                break;
        }

        // Each frame that is not blocked by a press animation, parts are placed at m_pos +
        // m_basePos + a fixed offset. Example: m_pos (0,0), m_basePos (0,-500) at the start of a
        // slide-in and button 1 offset (140,273) give (140,-227).
        if (m_base_anim != null)
        {
            m_base_anim.m_pos.Set(m_basePos.m_pos.x, m_basePos.m_pos.y, 0f);
            m_base_anim.Update();
        }

        // Buttons whose callback is null are neither moved nor updated. draw skips the same
        // buttons.
        if (m_button1 != null && m_callbacks != null && m_callbacks[0] != null)
        {
            m_button1.Pos.Set(m_pos.x + m_basePos.m_pos.x + this.ButtonPos[0].x
                              , m_pos.y + m_basePos.m_pos.y + this.ButtonPos[0].y
                              , m_pos.z);
            m_button1.m_object.Update();
        }
        if (m_button2 != null && m_callbacks != null && m_callbacks[1] != null)
        {
            m_button2.Pos.Set(m_pos.x + m_basePos.m_pos.x + this.ButtonPos[1].x
                              , m_pos.y + m_basePos.m_pos.y + this.ButtonPos[1].y
                              , m_pos.z);
            m_button2.m_object.Update();
        }
        if (m_button3 != null && m_callbacks != null && m_callbacks[2] != null)
        {
            m_button3.Pos.Set(m_pos.x + m_basePos.m_pos.x + this.ButtonPos[2].x
                              , m_pos.y + m_basePos.m_pos.y + this.ButtonPos[2].y
                              , m_pos.z);
            m_button3.m_object.Update();
        }

        if (m_close != null)
        {
            // The close button keeps z at 0 instead of taking m_pos.z.
            m_close.Pos.Set(m_pos.x + m_basePos.m_pos.x + 568f, m_pos.y + m_basePos.m_pos.y + 126f, 0.0f);
            m_close.m_object.Update();
        }

        if (m_icon != null)
        {
            // The icon sits 145,175 from the moving origin and follows the slide like the buttons.
            m_icon.m_pos.Set(m_pos.x + m_basePos.m_pos.x + 145f, m_pos.y + m_basePos.m_pos.y + 175f);
        }
    }

    /// <summary>
    /// Draws in layer order: background, buttons, close, press animation, icon, then texts. Nothing
    /// is drawn while the mode is INIT.
    /// </summary>
    public void draw()
    {
        if (m_mode == (int)MODE.INIT)
        {
            return;
        }

        if (m_base_anim != null)
        {
            m_base_anim.Draw();
        }

        if (m_button1 != null && m_callbacks != null && m_callbacks[0] != null)
        {
            m_button1.draw();
        }
        if (m_button2 != null && m_callbacks != null && m_callbacks[1] != null)
        {
            m_button2.draw();
        }
        if (m_button3 != null && m_callbacks != null && m_callbacks[2] != null)
        {
            m_button3.draw();
        }
        if (m_close != null)
        {
            m_close.draw();
        }

        // Advancing the press animation here is what lets exec see it end.
        if (m_push_anim != null)
        {
            m_push_anim.Update();
            m_push_anim.Draw();
        }

        if (m_icon != null)
        {
            m_icon.draw();
            m_icon.drawIcon();
        }

        // Option parts show their cost, name and description from m_opobj. Items show their name
        // with a count and their description from DataBaseItem.
        if (m_type == (int)DATATYPE.INDEX_OP)
        {
            if (m_opobj != null)
            {
                // Every text is drawn twice: black first, offset by 1 or 2 pixels, then white at
                // the base position, which gives a shadow. The cost is right-aligned at x 220.
                ValteRio2DManager.drawText(m_opobj.getCost().ToString(), m_pos.x + m_basePos.m_pos.x + 221, m_pos.y + m_basePos.m_pos.y + 262, 0, new Color(0, 0, 0), 8, 8, TextAnchor.UpperRight);
                ValteRio2DManager.drawText(m_opobj.getCost().ToString(), m_pos.x + m_basePos.m_pos.x + 220, m_pos.y + m_basePos.m_pos.y + 261, 0, new Color(1, 1, 1), 8, 8, TextAnchor.UpperRight);

                // The width is measured for size 10 within a limit of 340 (540 - 200) and passed
                // on to drawText as the text width.
                float fsizex = ValteRio2DManager.getStringSafeSize_Width(m_opobj.getName(), 10, 540 - 200);
                ValteRio2DManager.drawText(m_opobj.getName(), m_pos.x + m_basePos.m_pos.x + 252, m_pos.y + m_basePos.m_pos.y + 177, 0, new Color(0, 0, 0), fsizex, 10, TextAnchor.UpperLeft);
                ValteRio2DManager.drawText(m_opobj.getName(), m_pos.x + m_basePos.m_pos.x + 250, m_pos.y + m_basePos.m_pos.y + 175, 0, new Color(1, 1, 1), fsizex, 10, TextAnchor.UpperLeft);
                fsizex = ValteRio2DManager.getStringSafeSize_Width(m_opobj.getDescription(), 9, 540 - 200);
                ValteRio2DManager.drawText(m_opobj.getDescription(), m_pos.x + m_basePos.m_pos.x + 251, m_pos.y + m_basePos.m_pos.y + 211, 0, new Color(0, 0, 0), fsizex, 9, TextAnchor.UpperLeft);
                ValteRio2DManager.drawText(m_opobj.getDescription(), m_pos.x + m_basePos.m_pos.x + 250, m_pos.y + m_basePos.m_pos.y + 210, 0, new Color(1, 1, 1), fsizex, 9, TextAnchor.UpperLeft);
            }
        }
        else
        {
            // Items with id 0, or with no entry in the save data, draw no text, only the icon.
            if (m_id != 0)
            {
                ItemData item_data = GlobalDatas.m_userdata.searchItemIDItemSaveData(m_id);
                
                if (item_data != null)
                {
                    // When the right button shows sequence 33, used for RECEIVE, the count shown
                    // is forced to 1. Only the displayed count changes; the item data from the
                    // save lookup is left as is.
                    var num = item_data.m_num;
                    if (m_button3.m_object.GetSeqIndex() == 33)
                    {
                        num = 1;
                    }

                    // Builds a line of the form "name × 3" for a count of 3.
                    float fsizex = ValteRio2DManager.getStringSafeSize_Width(DataBaseItem.searchIDInfo(m_id).name + " × " + num.ToString(), 10, 540 - 200);
                    ValteRio2DManager.drawText(DataBaseItem.searchIDInfo(m_id).name + " × " + num.ToString(), m_pos.x + m_basePos.m_pos.x + 252, m_pos.y + m_basePos.m_pos.y + 177, 0, new Color(0, 0, 0), fsizex, 10, TextAnchor.UpperLeft);
                    ValteRio2DManager.drawText(DataBaseItem.searchIDInfo(m_id).name + " × " + num.ToString(), m_pos.x + m_basePos.m_pos.x + 250, m_pos.y + m_basePos.m_pos.y + 175, 0, new Color(1, 1, 1), fsizex, 10, TextAnchor.UpperLeft);
                    fsizex = ValteRio2DManager.getStringSafeSize_Width(DataBaseItem.searchIDInfo(m_id).description, 9, 540 - 200);
                    ValteRio2DManager.drawText(DataBaseItem.searchIDInfo(m_id).description, m_pos.x + m_basePos.m_pos.x + 251, m_pos.y + m_basePos.m_pos.y + 211, 0, new Color(0, 0, 0), fsizex, 9, TextAnchor.UpperLeft);
                    ValteRio2DManager.drawText(DataBaseItem.searchIDInfo(m_id).description, m_pos.x + m_basePos.m_pos.x + 250, m_pos.y + m_basePos.m_pos.y + 210, 0, new Color(1, 1, 1), fsizex, 9, TextAnchor.UpperLeft);
                }
            }
        }
    }

    /// <summary>
    /// 処理終了検査。
    /// </summary>
    public bool endCheck()
    {
        // Becomes true only after a slide-out or forced exit has finished and the mode is END.
        if (m_mode == (int)MODE.END)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 処理を強制的に終了させる。
    /// 本体をやめる時に使ったりする。
    /// </summary>
    public void exitForcing()
    {
        // Can be called in any mode: it jumps straight to FORCING_END and adds a slide-out toward
        // the start offset. FADE and any other value take the default branch and slide toward
        // (0,-500) like SLIDE_UP.
        this.m_mode = (int)MODE.FORCING_END;

        switch (m_startWork)
        {
            case (int)START.SLIDE_UP:
                {
                    this.setAnimetionObject_pos(0f, 0f, 0f, 10, 0f, -500f, 0f);
                }
                break;
            case (int)START.SLIDE_DOWN:
                {
                    this.setAnimetionObject_pos(0f, 0f, 0f, 10, 0f, 500f, 0f);
                }
                break;
            case (int)START.SLIDE_LEFT:
                {
                    this.setAnimetionObject_pos(0, 0, 0, 10, -900f, 0, 0);
                }
                break;
            case (int)START.SLIDE_RIGHT:
                {
                    this.setAnimetionObject_pos(0f, 0f, 0f, 10, 900f, 0f, 0f);
                }
                break;
            default:
                {
                    this.setAnimetionObject_pos(0f, 0f, 0f, 10, 0f, -500f, 0f);
                }
                break;
        }
    }

    /// <summary>
    /// メニュー初期動作終了保證。
    /// </summary>
    public bool getInitMoveEnd()
    {
        // True only while in FAST_MAIN. It turns false again once an exit begins.
        if (m_mode == (int)MODE.FAST_MAIN)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// アニメ初期設定。
    /// </summary>
    /// <param name="px"></param>
    /// <param name="py"></param>
    /// <param name="pz"></param>
    /// <param name="frame"></param>
    /// <param name="ex"></param>
    /// <param name="ey"></param>
    /// <param name="ez"></param>
    private void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez)
    {
        // Builds a non-looping animation from (px,py,pz) with a single translation key (ex,ey,ez)
        // at the given frame. The other three vectors are the fixed values it is constructed with.
        ValteRioAnimetionObject animObj = new ValteRioAnimetionObject(new ValteRio.Math.Vector4(px, py, pz, 1.0f)
                                                            , new ValteRio.Math.Vector4(0.0f, 0.0f, 0.0f, 0.0f)
                                                            , new ValteRio.Math.Vector4(1.0f, 1.0f, 1.0f, 1.0f)
                                                            , new ValteRio.Math.Vector4(0.5f, 0.5f, 0.5f, 1.0f));
        animObj.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new ValteRio.Math.Vector4(ex, ey, ez, 0f)));
        // Linking to m_basePos makes each animation update write its position there through
        // updateAnim. This is how one animation moves every part of the panel.
        animObj.m_linkObject = m_basePos;
        animObj.isLoop = false;

        m_animManager.addObject(new ValteRioAnimObjManager.ListObject(animObj, true));
        m_animManager.linkUpdate();
    }

    /// <summary>
    /// Link target for the slide animations. updateAnim copies the animation's vector at index 0
    /// into m_pos, which exec and draw read as the shared offset.
    /// </summary>
    private class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface
    {
        /// <summary>
        /// 3次元ベクトル。
        /// </summary>
        public ValteRio.Math.Vector3 m_pos = new ValteRio.Math.Vector3();

        /// <summary>
        /// 更新。
        /// </summary>
        /// <param name="obj"></param>
        public void updateAnim(ValteRioAnimetionObject obj)
        {
            //3次元ベクトル更新。
            m_pos = obj.getValteRioVector3(0);
        }
    }
}
