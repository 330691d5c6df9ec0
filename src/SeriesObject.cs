/*
 * Shows one page of a stage-select menu: a logo on the left and a vertical, scrollable column of
 * stage buttons, with up/down arrow buttons and optional guerrilla drawers under some stages.
 * addStage fills four parallel lists (button, stage info, save data, guerrilla drawer) index by
 * index. update places everything from m_scroll and the base x, main turns touch input into
 * scrolling, selection and a callback, and draw renders the page using the positions from the last
 * update. Pages are chained through next/befor and drawn 720 units apart with their animations
 * frozen. The unlock and select animations play over the selected button; while the unlock
 * animation runs, input is ignored.
 */
using System.Collections.Generic;
using ValteRio.Math;

internal class SeriesObject {
    /// <summary>
    /// Index i here matches index i in m_stages, m_save and m_guerrilla, because addStage appends
    /// to all four together.
    /// </summary>
    private List<ValteRioTouchButton> m_buttons = new List<ValteRioTouchButton>();

    public List<PrilaLio.GameConnectProt.stage_info_base_param> m_stages =
        new List<PrilaLio.GameConnectProt.stage_info_base_param>();

    private List<PrilaLio.GameConnectProt.stage_save_data> m_save =
        new List<PrilaLio.GameConnectProt.stage_save_data>();
    
    /// <summary>
    /// May hold null entries; each non-null drawer adds 35 units of extra gap below its button.
    /// </summary>
    public List<Guerrilla.Drawer> m_guerrilla = new List<Guerrilla.Drawer>();
    public int m_logoNumber;

    /// <summary>
    /// Placeholder path; init rebuilds it from the logo number.
    /// </summary>
    private string m_logoPath = GameResourcesRoot.TEXTURE_PATH + "quest/quest_" + "01" + ".png";

    private ValteRioTouchButton m_scrollUp = new ValteRioTouchButton();
    private ValteRioTouchButton m_scrollDown = new ValteRioTouchButton();

    /// <summary>
    /// Vertical offset of the whole column, zero or negative; a value of -65 × n puts button n at y
    /// 100 when no drawers sit above it.
    /// </summary>
    private float m_scroll;

    /// <summary>
    /// Index of the highlighted stage; it is also used as the index for the unlock and select
    /// animations and for the callback.
    /// </summary>
    public int m_selectNumber;

    /// <summary>
    /// Left x of this page as given to the last update call; touch tests and drawing are offset
    /// from it.
    /// </summary>
    public float m_basePos;

    /// <summary>
    /// True from a touch-down until the touch stops reporting MOVE, which marks an ongoing drag.
    /// </summary>
    private bool m_lockOn;

    /// <summary>
    /// Last drag point used to compute the per-frame scroll delta.
    /// </summary>
    private Vector2 tempPos = new Vector2(0, 0);

    /// <summary>
    /// Neighbouring pages, drawn at +720 (next) and -720 (befor) from this page.
    /// </summary>
    public SeriesObject next;

    public SeriesObject befor;

    //常時表示物
    public SpriteAnimeObject m_newAnim;

    public SpriteAnimeObject m_selectAnim;

    public SpriteAnimeObject m_freeAnim;

    public SpriteAnimeObject m_addLevel = new SpriteAnimeObject();

    /// <summary>
    /// Makes the unlock sound play only once per freeStage call.
    /// </summary>
    private bool m_oneSe;

    /// <summary>
    /// Number of non-null drawers, used only to widen the drag clamp range.
    /// </summary>
    private int gueerillaCount;

    /// <summary>
    /// Multiplier applied to the EN value shown on unlocked stages; the result is floored.
    /// </summary>
    public float m_campaignEN = 1.0f;

    public SeriesObject() {
    }

    /// <summary>
    /// Both arrow buttons load quest.bytes and use one fixed sequence (9 for down, 8 for up) for
    /// both touch states, so they look the same when pressed. logo 3 gives quest_03.png.
    /// </summary>
    public void init(int logo) {
        m_scrollUp.Width = m_scrollDown.Width = 250;
        m_scrollUp.Height = m_scrollDown.Height = 50;

        m_scrollDown.ImageColor.a = m_scrollUp.ImageColor.a = 0.5f;

        m_logoNumber = logo;
        m_logoPath = GameResourcesRoot.TEXTURE_PATH + "quest/quest_" + string.Format("{0:00}", logo) + ".png";

        //スクロールボタン設定
        SpriteAnimeObject sao = new SpriteAnimeObject();
        sao.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
        sao.ChangeSeq(9);
        m_scrollDown.setSpriteAnime(sao, 0.5f, 0.5f);
        m_scrollDown.noTouchIndex = 9;
        m_scrollDown.onTouchIndex = 9;

        SpriteAnimeObject sao2 = new SpriteAnimeObject();
        sao2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
        sao2.ChangeSeq(8);
        m_scrollUp.setSpriteAnime(sao2, 0.5f, 0.5f);
        m_scrollUp.noTouchIndex = 8;
        m_scrollUp.onTouchIndex = 8;

        m_addLevel.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest2.bytes");
        m_addLevel.ChangeSeq(7);
    }

    /// <summary>
    /// Snaps m_scroll straight to the target for the current selection, without the easing done in
    /// main. Example: selection 3 with a drawer at index 1 gives 3 × -65 - 35 = -230.
    /// </summary>
    public void fixUpdate() {
        float tempF = 0;
        for (int i = 0; i < m_buttons.Count && i < m_selectNumber; i++) {
            if (m_guerrilla[i] != null) {
                tempF += 35.0f;
            }
        }
        m_scroll = Common.MAX(0, m_selectNumber) * -65 - tempF;
    }

    /// <summary>
    /// Must run before draw or main each frame, because both read the button positions set here.
    /// </summary>
    public void update(float x) {
        m_basePos = x;
        m_scrollUp.Pos.Set(x + 300 + 140, 80, 0);
        m_scrollDown.Pos.Set(x + 300 + 140, 420, 0);
        float temp = 0;
        for (int i = 0; i < m_buttons.Count; i++) {
            // Each button sits 65 below the previous one, plus 35 for every drawer above it.
            // Example: scroll -230, i = 3, one drawer above gives -230 + 100 + 195 + 35 = 100, so
            // the selected row lands at y 100.
            m_buttons[i].Pos.Set(x + 300, m_scroll + 100 + i * 65 + temp, 110);
            
            if (m_guerrilla[i] != null) {
                m_guerrilla[i].x = m_buttons[i].Pos.x + 80;
                m_guerrilla[i].y = m_buttons[i].Pos.y + 58;
                temp += 35.0f;
            }
            
            // Selected rows use sequence 1 (unlocked) or 37 (locked), and others use 0 or 36. The
            // index check calls ChangeSeq only when the sequence actually differs.
            if (i == m_selectNumber) {
                if (m_save[i].stage_free_flag > 0) {
                    if (m_buttons[i].m_object.GetSeqIndex() != 1)
                        m_buttons[i].m_object.ChangeSeq(1);
                } else {
                    if (m_buttons[i].m_object.GetSeqIndex() != 37)
                        m_buttons[i].m_object.ChangeSeq(37);
                }
            }
            else {
                if (m_save[i].stage_free_flag > 0) {
                    if (m_buttons[i].m_object.GetSeqIndex() != 0)
                        m_buttons[i].m_object.ChangeSeq(0);
                } else {
                    if (m_buttons[i].m_object.GetSeqIndex() != 36)
                        m_buttons[i].m_object.ChangeSeq(36);
                }
            }
        }
        for (int i = 0; i < m_guerrilla.Count; i++) {
            if (m_guerrilla[i] == null) {
                continue;
            }
            m_guerrilla[i].main();
        }
    }

    /// <summary>
    /// Advances the animations and handles one frame of touch input. Callback receives the stage
    /// info when the already-selected button is tapped again.
    /// </summary>
    public void main(ValteRioInput input, CallBack callback) {
        if (m_newAnim != null)
            m_newAnim.Update();

        // While the unlock animation exists, this returns early, so no scrolling, selection or
        // callback happens until it ends and is cleared.
        if (m_freeAnim != null) {
            m_freeAnim.Update();
            // From 30 units of play time on, the selected stage's save is marked unlocked, which
            // changes its look in update and draw for the rest of the animation.
            if (m_freeAnim.m_player.m_totalTime >= 30) {
                m_save[m_selectNumber].stage_free_flag = 1;
                if (!m_oneSe) {
                    ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(36));
                    m_oneSe = true;
                }
            }
            if (m_freeAnim.isEnd()) {
                m_freeAnim = null;
            }
            return;
        }

        if (m_selectAnim != null) {
            m_selectAnim.Update();
            if (m_selectAnim.isEnd()) {
                m_selectAnim = null;
            }
        }

        // During a drag, m_scroll follows the finger directly. Any other state ends the drag.
        if (m_lockOn) {
            if (input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_MOVE) {
                float gapX = input.getTouchPos().x - tempPos.x;
                float gapY = input.getTouchPos().y - tempPos.y;
                // Only moves that are more vertical than horizontal scroll and reset tempPos.
                // After a sideways move the gap keeps growing from the last vertical point.
                if (Common.ABS(gapX) < Common.ABS(gapY)) {
                    // Argument order is (upper, lower, value). Example: 5 buttons with 2 drawers
                    // clamp the scroll to between 0 and 4 × -65 - 70 = -330.
                    m_scroll = Common.CLAMP(0, (Common.MAX(0, m_buttons.Count - 1) * -65 - gueerillaCount * 35),
                        m_scroll + input.getTouchPos().y - tempPos.y);
                    tempPos.copy(input.getTouchPos().x, input.getTouchPos().y);
                }

                // While dragging, selection becomes the first button that isTouch accepts for the
                // fixed point (base + 440, 120), near where the selected row rests at y 100.
                for (int i = 0; i < m_buttons.Count; i++) {
                    if (m_buttons[i].isTouch(m_basePos + 300 + 140, 120)) {
                        m_selectNumber = i;
                        break;
                    }
                }
            }
            else {
                m_lockOn = false;
            }
        }
        else if (input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH) {
            m_lockOn = true;
            tempPos.copy(input.getTouchPos().x, input.getTouchPos().y);
        }
        else {
            // When idle, eases toward the target from fixUpdate by at most 10 per frame. Example:
            // target -230 from -200 gives a difference of -30, clamped to -10, so the scroll
            // becomes -210.
            float tempF = 0;
            for (int i = 0; i < m_selectNumber; i++) {
                if (m_guerrilla[i] != null) {
                    tempF += 35.0f;
                }
            }
            m_scroll += Common.CLAMP(10, -10, Common.MAX(0, m_selectNumber) * -65 - tempF - m_scroll);
        }

        // Arrows move the selection by one and play sound 1 only when not already at the first or
        // last stage.
        if (m_scrollUp.isTouchUp(input)) {
            if (0 < m_selectNumber) {
                m_selectNumber = Common.MAX(0, m_selectNumber - 1);
                ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
            }
        }
        else if (m_scrollDown.isTouchUp(input)) {
            if (m_buttons.Count - 1 > m_selectNumber) {
                m_selectNumber = Common.MIN(m_buttons.Count - 1, m_selectNumber + 1);
                ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
            }
        }
        else {
            // Tapping the selected button fires the callback, and tapping another one only selects
            // it. Either way the loop stops at the first hit.
            for (int i = 0; i < m_buttons.Count; i++) {
                if (i == m_selectNumber && m_buttons[i].isTouchUp(input)) {
                    if (callback != null) {
                        callback.Invoke(m_stages[m_selectNumber]);
                    }

                    return;
                }
                else if (m_buttons[i].isTouchUp(input)) {
                    m_selectNumber = i;
                    ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Passing false sets every button and arrow animation speed to 0, which is how neighbour pages
    /// are drawn frozen.
    /// </summary>
    public void draw(bool update) {
        ValteRio2DManager.textBufferDraw();

        //ロゴ
        ValteRio2DManager.drawSprite(m_logoPath, 0, 0, 280, 380, 0, Matrix44.createTranslate(m_basePos, 60, 0));


        // After a depth clear of the whole 720×480 page at 500, the strips above y 90 and below y
        // 420 are cleared again with -50.
        ValteRio2DManager.clearDepth(m_basePos, 0, m_basePos + 720, 480, 500);
        ValteRio2DManager.clearDepth(m_basePos, 0, m_basePos + 720, 90, -50);
        ValteRio2DManager.clearDepth(m_basePos, 420, m_basePos + 720, 480, -50);

        //クエスト矩形
        for (int i = 0; i < m_buttons.Count; i++) {
            if (!update) {
                m_buttons[i].m_object.m_speed = 0;
            }
            else {
                m_buttons[i].m_object.m_speed = 1;
            }
        }

        for (int i = 0; i < m_buttons.Count; i++) {
            // On top of each button come a location icon (sequence 4, 5 or 6 for ground, aqua or
            // sky), a lock mark (7) for locked stages, and the EN badge.
            m_buttons[i].draw();

            //場所別に竜
            if (m_stages[i].location == (int) GameManager.BATTLE_FIELD_TYPE.GROUND)
                m_buttons[i].m_object.drawSetSequenceAndTime(4, 0, Matrix44.createTranslate(m_buttons[i].Pos.x + 100,
                    m_buttons[i].Pos.y + 4,
                    -1));
            else if (m_stages[i].location == (int) GameManager.BATTLE_FIELD_TYPE.AQUA)
                m_buttons[i].m_object.drawSetSequenceAndTime(5, 0, Matrix44.createTranslate(m_buttons[i].Pos.x + 100,
                    m_buttons[i].Pos.y + 4,
                    -1));
            else if (m_stages[i].location == (int) GameManager.BATTLE_FIELD_TYPE.SKY)
                m_buttons[i].m_object.drawSetSequenceAndTime(6, 0, Matrix44.createTranslate(m_buttons[i].Pos.x + 100,
                    m_buttons[i].Pos.y + 4,
                    -1));

            //フリーマーク
            if (m_save[i].stage_free_flag > 0) {
            }
            else
                m_buttons[i].m_object.drawSetSequenceAndTime(7, 0, Matrix44.createTranslate(m_buttons[i].Pos.x + 200,
                    m_buttons[i].Pos.y + 2,
                    -1));

            // Flags 0 and 1 both show the new marker; only values above 1 hide it.
            if (m_save[i].stage_free_flag <= 1)
                m_newAnim.Draw(Matrix44.createTranslate(m_buttons[i].Pos.x + 153, m_buttons[i].Pos.y + 4, -1));

            // EN of 48 or more uses quest2 sequence en - 41, for example 50 → 9, with the upper
            // limit taken from the button's own sequence count. Lower EN uses quest sequence 55 +
            // en - 8, or - 4 from 33 on, for example 20 → 67 and 35 → 86, with anything below 55
            // raised to 55.
            if (m_stages[i].en - 8 >= 40)
                m_addLevel.drawSetSequenceAndTime(
                    (short) Common.CLAMP(m_buttons[i].m_object.GetNumSeq() - 1, 7, m_stages[i].en - 41), 0,
                    Matrix44.createTranslate(m_buttons[i].Pos.x + 280, m_buttons[i].Pos.y + 10, -1));
            else
                m_buttons[i].m_object.drawSetSequenceAndTime(
                    (short) Common.CLAMP(m_buttons[i].m_object.GetNumSeq() - 1, 55,
                        55 + m_stages[i].en - (m_stages[i].en >= 33 ? 4 : 8)), 0,
                    Matrix44.createTranslate(m_buttons[i].Pos.x + 280, m_buttons[i].Pos.y + 10, -1));
        }

        //文字
        for (int i = 0; i < m_buttons.Count; i++) {
            // Each label is drawn twice: black offset by 2 at depth -1, then white at depth -2,
            // which gives a drop shadow.
            ValteRio2DManager.drawText("任務" + (i + 1), m_buttons[i].Pos.x + 5, m_buttons[i].Pos.y + 7, -1, UnityEngine.Color.black, 9,
                9, UnityEngine.TextAnchor.UpperLeft);
            ValteRio2DManager.drawText("任務" + (i + 1), m_buttons[i].Pos.x + 3, m_buttons[i].Pos.y + 5, -2, UnityEngine.Color.white, 9,
                9, UnityEngine.TextAnchor.UpperLeft);


            // EN is shown only for unlocked stages. Example: en 15 with m_campaignEN 0.5 shows "EN
            // 7".
            if (m_save[i].stage_free_flag > 0) {
                ValteRio2DManager.drawText("EN " + Common.FLOOR(m_stages[i].en * m_campaignEN),
                    m_buttons[i].Pos.x + m_buttons[i].Width - 6, m_buttons[i].Pos.y + 7, -1, UnityEngine.Color.black, 9, 9,
                    UnityEngine.TextAnchor.UpperRight);
                ValteRio2DManager.drawText("EN " + Common.FLOOR(m_stages[i].en * m_campaignEN),
                    m_buttons[i].Pos.x + m_buttons[i].Width - 8, m_buttons[i].Pos.y + 5, -2, UnityEngine.Color.white, 9, 9,
                    UnityEngine.TextAnchor.UpperRight);
            }
            else {
            }

            // m_textScale was fitted in addStage so the name fits inside the button width.
            ValteRio2DManager.drawText(m_stages[i].name, m_buttons[i].Pos.x + 2 + m_buttons[i].Width * 0.5f,
                m_buttons[i].Pos.y + 36, -1, UnityEngine.Color.black, m_buttons[i].m_textScale.x, m_buttons[i].m_textScale.y,
                UnityEngine.TextAnchor.UpperCenter);
            ValteRio2DManager.drawText(m_stages[i].name, m_buttons[i].Pos.x + m_buttons[i].Width * 0.5f,
                m_buttons[i].Pos.y + 34, -2, UnityEngine.Color.white, m_buttons[i].m_textScale.x, m_buttons[i].m_textScale.y,
                UnityEngine.TextAnchor.UpperCenter);
        }

        //ゲリラ
        for (int i = 0; i < m_guerrilla.Count; i++) {
            if (m_guerrilla[i] == null) {
                continue;
            }
            m_guerrilla[i].draw();
        }

        // Text queued so far is flushed before the locked-stage overlay (sequence 53), so the
        // overlay is drawn after the labels.
        ValteRio2DManager.textBufferDraw();
        for (int i = 0; i < m_buttons.Count; i++) {
            if (m_save[i].stage_free_flag <= 0)
                m_buttons[i].m_object.drawSetSequenceAndTime(53, 0, Matrix44.createTranslate(m_buttons[i].Pos.x,
                    m_buttons[i].Pos.y, -2));
        }
        
        // Both overlay animations are drawn with depth testing off, at the selected button, so
        // neither is hidden by the button layers.
        if (m_freeAnim != null && m_freeAnim.m_player != null) {
            ValteRio2DManager.setDepthEnable(false);
            m_freeAnim.Draw(Matrix44.createTranslate(m_buttons[m_selectNumber].Pos.x, m_buttons[m_selectNumber].Pos.y, -3));
            ValteRio2DManager.setDepthEnable(true);
        }

        if (m_selectAnim != null) {
            ValteRio2DManager.setDepthEnable(false);
            m_selectAnim.Draw(Matrix44.createTranslate(m_buttons[m_selectNumber].Pos.x, m_buttons[m_selectNumber].Pos.y, -3));
            ValteRio2DManager.setDepthEnable(true);
        }

        if (!update) {
            m_scrollUp.m_object.m_speed = 0;
            m_scrollDown.m_object.m_speed = 0;
        }
        else {
            m_scrollUp.m_object.m_speed = 1;
            m_scrollDown.m_object.m_speed = 1;
        }

        ValteRio2DManager.clearDepth(m_basePos, 0, m_basePos + 720, 480, 500);
        //スクロールボタン
        if (m_selectNumber != 0)
            m_scrollUp.draw();
        // Each arrow is hidden at its end of the list.
        if (m_selectNumber != m_buttons.Count - 1)
            m_scrollDown.draw();
    }


    /// <summary>
    /// Lays out the next page one 720-wide page to the right of this one.
    /// </summary>
    public void nextUpdate() {
        if (next != null) {
            next.update(m_basePos + 720);
        }
    }

    public void nextDraw() {
        if (next != null) {
            next.draw(false);
        }
    }

    /// <summary>
    /// Lays out the previous page one 720-wide page to the left of this one.
    /// </summary>
    public void befoerUpdate() {
        if (befor != null) {
            befor.update(m_basePos - 720);
        }
    }

    public void beforDraw() {
        if (befor != null) {
            befor.draw(false);
        }
    }

    //追加
    public void addStage(PrilaLio.GameConnectProt.stage_info_base_param info,
        PrilaLio.GameConnectProt.stage_save_data save,
        Guerrilla.Drawer drawer) {
        // The four appends keep the lists the same length, which every indexed loop in this class
        // relies on.
        m_stages.Add(info);
        m_save.Add(save);
        m_guerrilla.Add(drawer); //要素は常に増えるが中身がnullの可能性あり
        if (drawer != null) {
            gueerillaCount++;
        }

        // One shared new-marker animation (sequence 3) is created with the first stage and drawn
        // at every row that needs it.
        if (m_newAnim == null) {
            m_newAnim = new SpriteAnimeObject();
            m_newAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
            m_newAnim.ChangeSeq(3);
        }

        ValteRioTouchButton temp = new ValteRioTouchButton();
        temp.Width = 275;
        temp.Height = 55;
        temp.m_type = ValteRioTouchButton.Type.Solid;
        temp.EnableText = false;
        SpriteAnimeObject sao = new SpriteAnimeObject();
        sao.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
        sao.ChangeSeq(0);
        sao.m_speed = 1;
        temp.setSpriteAnime(sao, 0, 0);
        temp.noTouchIndex = 0;
        temp.onTouchIndex = 0;
        // Text width is sized from the stage name at size 9 to fit the 275 width, and the height
        // stays at 9.
        temp.m_textScale = new Vector2(ValteRio2DManager.getStringSafeSize_Width(info.name, 9, temp.Width), 9);
        m_buttons.Add(temp);
    }

    /// <summary>
    /// Starts the unlock animation (sequence 54) for the selected stage. main then blocks input and
    /// sets the flag and sound at play time 30. Poll isEndFreeAnim to know when it has finished.
    /// </summary>
    public void freeStage() {
        SpriteAnimeObject sao = new SpriteAnimeObject();
        sao.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
        sao.ChangeSeq(54);
        sao.Update();
        m_freeAnim = sao;
        m_oneSe = false;

        // Logs whether the loaded animation header is null.
        ValteRioDebugLogSystem.debugLog("m_freeAnim.m_player.m_anim.m_header : " + (m_freeAnim.m_player.m_anim.m_header == null));
    }

    public bool isEndFreeAnim() {
        return m_freeAnim == null;
    }

    /// <summary>
    /// Starts the select animation (sequence 80). Unlike the unlock one, it does not block input.
    /// Poll isEndSelectAnim to know when it has finished.
    /// </summary>
    public void selectStage() {
        m_selectAnim = new SpriteAnimeObject();
        m_selectAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
        m_selectAnim.ChangeSeq(80);

    }

    public bool isEndSelectAnim() {
        return m_selectAnim == null;
    }

    /// <summary>
    /// Signature of the handler main calls with the chosen stage's info.
    /// </summary>
    public delegate void CallBack(PrilaLio.GameConnectProt.stage_info_base_param info);
}
