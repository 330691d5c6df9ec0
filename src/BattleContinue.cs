/*
 * Runs the in-battle continue prompt: a dimmed panel with four container counts and three buttons,
 * for continuing with GP, continuing with an item, or giving up. The owner creates it with
 * createObject, calls main and draw once per frame, and polls isEnd. main is a state machine on
 * m_mode. A button press first plays a press animation, then runs a deferred action that opens a
 * yes/no CautionObject, which takes all input while it is open. Confirming a paid continue starts
 * a network request. Its success handler moves to mode 9, which resumes the battle with extra time
 * and pushes enemies away from the player ship; an error returns to mode 2.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BattleContinue{

    private const string path = "";

    public delegate void continue_callback();

    /// <summary>
    /// GP the player holds. main compares it with USE_GP to decide whether the GP button responds,
    /// and the server reply after a continue replaces it.
    /// </summary>
    int m_nowGp;
    /// <summary>
    /// Continue items the player holds. The item button only responds while this is above zero.
    /// </summary>
    int m_itemNum;

    /// <summary>
    /// GP threshold for the GP button. It defaults to 50, and createObject may replace it from the
    /// BattleContinue data file.
    /// </summary>
    int USE_GP = 50;
    /// <summary>
    /// Passed to m_manager.continueFunc when a continue succeeds. It defaults to 30 and can be
    /// replaced from the data file.
    /// </summary>
    int m_addTime = 30;

    /// <summary>
    /// Push strength handed to BlowShipObject after a continue.
    /// </summary>
    float m_shipBrower = 40.0f;
    /// <summary>
    /// Radius within which BlowShipObject pushes enemies.
    /// </summary>
    float m_shipBrowerRange = 100.0f;

    ValteRioTouchButton m_gpButton = new ValteRioTouchButton();
    ValteRioTouchButton m_itemButton = new ValteRioTouchButton();
    ValteRioTouchButton m_noButton = new ValteRioTouchButton();

    SpriteAnimeObject m_continueAnim = new SpriteAnimeObject();
    SpriteAnimeObject m_continueAnim2 = new SpriteAnimeObject();

    SpriteAnimeObject m_containerAnim01 = new SpriteAnimeObject();
    SpriteAnimeObject m_containerAnim02 = new SpriteAnimeObject();
    SpriteAnimeObject m_containerAnim03 = new SpriteAnimeObject();
    SpriteAnimeObject m_containerAnim04 = new SpriteAnimeObject();

    /// <summary>
    /// Horizontal scroll position of m_add_text, moved by textMain.
    /// </summary>
    float m_textOffset;
    /// <summary>
    /// Text whose width textMain measures to drive m_textOffset.
    /// </summary>
    string m_add_text = string.Empty;
    /// <summary>
    /// Owner callback, run when the player confirms giving up.
    /// </summary>
    continue_callback m_callback;
    /// <summary>
    /// Counts for the four container types, in the order sc, gc, hc, hrc passed to createObject.
    /// draw_container draws them as "x" labels.
    /// </summary>
    int[] m_containerNum = new int[4];

    /// <summary>
    /// The open yes/no dialog, or null. While set, main sends input only to it and draw renders it
    /// above everything else.
    /// </summary>
    CautionObject m_caution = null;
    BattleScene m_manager;
    /// <summary>
    /// State of main: 0 and 1 pass through one frame each, 2 accepts buttons, 6 and 7 start the
    /// request, 8 waits for the network, 9 applies the continue, and 99 is finished.
    /// </summary>
    int m_mode = 0;

    /// <summary>
    /// Press animation. While it is set and not finished, main only advances it and does nothing
    /// else.
    /// </summary>
    SpriteAnimeObject m_waitAnim = new SpriteAnimeObject();
    /// <summary>
    /// Action deferred until the press animation ends. It runs once and is then cleared.
    /// </summary>
    continue_callback m_waitCall = null;

    /// <summary>
    /// Selects the continue type sent to the server: true for GP, false for item. connect_type2 and
    /// connect_type3 set it before the request is built.
    /// </summary>
    bool use_gp = true;

    /// <summary>
    /// Remaining continues. It appears in the dialog text and gates the button dimming in main.
    /// </summary>
    int m_conCount = 0;

    /// <summary>
    /// ＢＡＴＴＬＥ中の コンティニュー
    /// </summary>
    /// <param name="call"></param>
    /// <returns></returns>
    public static BattleContinue createObject(continue_callback call, BattleScene manager, int gp, int item , int sc, int gc, int hc, int hrc , int con)
    {

        BattleContinue obj = new BattleContinue();
        obj.m_containerNum[0] = sc;
        obj.m_containerNum[1] = gc;
        obj.m_containerNum[2] = hc;
        obj.m_containerNum[3] = hrc;

        obj.m_nowGp = gp;
        obj.m_itemNum = item;
        obj.m_manager = manager;
        obj.m_callback = call;
        obj.m_conCount = con;

        // Tuning values are read only when the data file is in the archive; otherwise the field
        // defaults stay.
        if (FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + "BattleContinue"))
        {
            ValteRioXmlReader.ReadData xml = ValteRioXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "BattleContinue", false);
            // Values are parsed in order. If one parse throws, the error is logged and the rest
            // are skipped, so earlier fields keep their new values and later ones keep their
            // defaults.
            try
            {
                obj.m_addTime = int.Parse(xml.getData("BattleContinue/m_addTime"));
                obj.USE_GP = int.Parse(xml.getData("BattleContinue/m_useGP"));
                obj.m_shipBrower = float.Parse(xml.getData("BattleContinue/m_shipBrower"));
                obj.m_shipBrowerRange = float.Parse(xml.getData("BattleContinue/m_shipBrowerRange"));
            }
            catch (Exception e)
            {
                ValteRioDebugLogSystem.debugLog("BattleContinue loading error\n" + e);
            }
        }

        obj.m_add_text = string.Empty;

        // init loads every sprite and lays out the buttons. It must have run before main or draw.
        obj.init();
        return obj;
    }

    public void init()
    {
        // Hit areas: GP and item buttons are 165x68 and sit side by side at y 290; the give-up
        // button is 185x60 and centred below them at y 390.
        m_gpButton.Width = m_itemButton.Width = 165;
        m_noButton.Width = 185;
        m_gpButton.Height = m_itemButton.Height = 68;
        m_noButton.Height = 60;

        m_gpButton.Pos.Set(160, 290, 0);
        m_itemButton.Pos.Set(395, 290, 0);
        m_noButton.Pos.Set(277.5f, 390, 0);

        m_continueAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle_cont.bytes");
        m_continueAnim.ChangeSeq(0);
        m_continueAnim.m_pos.Set(0.0f, -50.0f, 0.0f);
        m_continueAnim.Update();

        m_continueAnim2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
        m_continueAnim2.ChangeSeq(37);
        m_continueAnim2.m_pos.Set(130.0f, 160.0f, 0.0f);
        m_continueAnim2.Update();

        m_containerAnim01.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container01_a.bytes");
        m_containerAnim01.ChangeSeq(0);
        m_containerAnim01.m_pos.Set(240.0f, 220.0f, 0.0f);
        m_containerAnim01.m_scale.Set(0.7f, 0.7f, 0.0f);
        m_containerAnim01.Update();

        m_containerAnim02.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container02_a.bytes");
        m_containerAnim02.ChangeSeq(0);
        m_containerAnim02.m_pos.Set(320.0f, 220.0f, 0.0f);
        m_containerAnim02.m_scale.Set(0.7f, 0.7f, 0.0f);
        m_containerAnim02.Update();

        m_containerAnim03.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container03_a.bytes");
        m_containerAnim03.ChangeSeq(0);
        m_containerAnim03.m_pos.Set(400.0f, 220.0f, 0.0f);
        m_containerAnim03.m_scale.Set(0.7f, 0.7f, 0.0f);
        m_containerAnim03.Update();

        m_containerAnim04.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container04_a.bytes");
        m_containerAnim04.ChangeSeq(0);
        m_containerAnim04.m_pos.Set(480.0f, 220.0f, 0.0f);
        m_containerAnim04.m_scale.Set(0.7f, 0.7f, 0.0f);
        m_containerAnim04.Update();


        // Each button gets its own copy of battle.bytes set to one sequence. Its touched and
        // untouched indices equal that sequence, so the GP and item buttons also look the same
        // whether pressed or not.
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
        anim.ChangeSeq(31);
        m_gpButton.m_object = new SpriteAnimeObject();
        m_gpButton.setSpriteAnime(anim, 0, 0, false);
        m_gpButton.onTouchIndex = m_gpButton.noTouchIndex = 31;
        

        SpriteAnimeObject item = new SpriteAnimeObject();
        item.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
        item.ChangeSeq(36);
        m_itemButton.m_object = new SpriteAnimeObject();
        m_itemButton.setSpriteAnime(item, 0, 0, false);
        m_itemButton.onTouchIndex = m_itemButton.noTouchIndex = 36;

        SpriteAnimeObject no = new SpriteAnimeObject();
        no.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
        no.ChangeSeq(33);
        m_noButton.m_object = new SpriteAnimeObject();
        m_noButton.setSpriteAnime(no, 0, 0, false);
        // Touched and untouched both use sequence 33, the same one the sprite is loaded with.
        m_noButton.onTouchIndex = m_noButton.noTouchIndex = 33;


    }
    public void main(ValteRioInput input)
    {
        // Each frame runs at most one phase, in this order: advance the press animation, run the
        // deferred action, step the dialog, then the mode switch. Each earlier phase returns
        // before the later ones.
        if (m_waitAnim != null)
        {
            if (!m_waitAnim.isEnd())
            {
                m_waitAnim.Update();
                return;
            }
            m_waitAnim = null;
        }

        // The deferred action runs on the first frame after the animation ends. That frame
        // returns, so the dialog it creates starts receiving real input on the next call.
        if (m_waitCall != null)
        {
            m_waitCall();
            m_waitCall = null;
            return;
        }


        if (m_caution != null)
        {
            m_caution.main(input);
            return;
        }

        // Buttons are dimmed to 25% brightness when unaffordable, but only while continues remain.
        // Nothing in this class restores the colour afterwards.
        if (m_nowGp < USE_GP && m_conCount > 0)
        {
            m_gpButton.m_object.color.R = m_gpButton.m_object.color.G = m_gpButton.m_object.color.B = 0.25f;
        }
        if (m_itemNum < 1 && m_conCount > 0)
        {
            m_itemButton.m_object.color.R = m_itemButton.m_object.color.G = m_itemButton.m_object.color.B = 0.25f;
        }

        // Modes 0 and 1 each use up one call, so buttons are first checked on the third call to
        // main.
        switch (m_mode)
        {
            case 0:
                connect_type1();
                m_mode++;
                break;
            case 1:
                m_mode++;
                break;
            case 2:
                textMain();

                // The back key works like the give-up button. Both play press sequence 34 at the
                // give-up button's position.
                if (m_noButton.isTouchUp(input) || input.isBackKey() )
                {
                    
                    m_waitAnim = new SpriteAnimeObject();
                    m_waitAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
                    m_waitAnim.ChangeSeq(34);
                    m_waitAnim.m_pos = m_noButton.Pos;
                    m_waitAnim.Update();

                    // Confirming sets mode 99 and calls the owner's callback. Declining only
                    // closes the dialog and leaves mode 2, so the buttons work again.
                    m_waitCall = () =>
                    {
                        m_caution = CautionObject.createYesNoObject(
                            () =>
                            {
                                m_mode = 99;
                                m_callback();
                                m_caution = null;
                            }
                            , () =>
                            {
                                m_caution = null;
                            }
                            , new ValteRioFontSystem.ValteRioStringData[]{
                                    ValteRioFontSystem.ValteRioStringData.createObject("放棄任務回到據點。\n真的要進行變更嗎？\n",1.0f,Color.black)
                                    ,ValteRioFontSystem.ValteRioStringData.createObject("（已經回收的寶箱將無法進行獲得）",1.0f,Color.red)
                                }
                        );
                        // The new dialog is stepped once with a fresh input object right after it
                        // is created.
                        m_caution.main(new ValteRioInput());
                    };
                    

                }
                
                    // These are independent ifs. If more than one fires in the same frame, the
                    // later one's animation and action replace the earlier one's. The GP button
                    // only reacts when m_nowGp is at least USE_GP; for example, 40 GP against 50
                    // does nothing.
                    if (m_nowGp >=USE_GP && m_gpButton.isTouchUp(input))
                    {
                        
                        m_waitAnim = new SpriteAnimeObject();
                        m_waitAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
                        m_waitAnim.ChangeSeq(32);
                        m_waitAnim.m_pos = m_gpButton.Pos;
                        m_waitAnim.Update();

                        m_waitCall = () =>
                        {
                            m_caution = CautionObject.createYesNoObject(
                                () =>
                                {
                                    
                                    // Confirming moves to mode 6, and the next frame starts the GP
                                    // continue request.
                                    m_mode = 6;
                                    m_caution = null;
                                }
                                , () =>
                                {
                                    m_caution = null;
                                }
                                , new ValteRioFontSystem.ValteRioStringData[]{
                                ValteRioFontSystem.ValteRioStringData.createObject("花費５０ＧＰ繼續任務嗎？\n[繼續任務：我方機體全部復活、ＴＩＭＥ＋３０]\n現在的持有ＧＰ：",1.0f,Color.black),
                                ValteRioFontSystem.ValteRioStringData.createObject(""+GlobalDatas.m_userdata.m_money,1.0f,Color.blue),
                                ValteRioFontSystem.ValteRioStringData.createObject(" >> ", 1.0f, Color.black),
                                ValteRioFontSystem.ValteRioStringData.createObject("" + (GlobalDatas.m_userdata.m_money - 50), 1.0f, Color.red),
                                ValteRioFontSystem.ValteRioStringData.createObject("\n剩餘任務回數"+m_conCount+"回",1.0f,Color.black)
                            }
                                );
                            m_caution.main(new ValteRioInput());
                        };

                    }
                        // Only reacts with at least one item. Confirming moves to mode 7, which
                        // starts the item continue request.
                        if(m_itemNum>0 && m_itemButton.isTouchUp(input) ){
                            
                            m_waitAnim = new SpriteAnimeObject();
                            m_waitAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
                            m_waitAnim.ChangeSeq(32);
                            m_waitAnim.m_pos = m_itemButton.Pos;
                            m_waitAnim.Update();

                            m_waitCall = () =>
                            {
                                m_caution = CautionObject.createYesNoObject(
                                    () =>
                                    {
                                        m_mode = 7;
                                        m_caution = null;
                                    }
                                    , () =>
                                    {
                                        m_caution = null;
                                    }
                                    , new ValteRioFontSystem.ValteRioStringData[]{
                                ValteRioFontSystem.ValteRioStringData.createObject("使用道具繼續任務嗎？\n[繼續任務：我方機體全部復活、ＴＩＭＥ＋３０]\n現在的持有道具數：",1.0f,Color.black),
                                ValteRioFontSystem.ValteRioStringData.createObject(""+m_itemNum,1.0f,Color.blue),
                                ValteRioFontSystem.ValteRioStringData.createObject(" >> ", 1.0f, Color.black),
                                ValteRioFontSystem.ValteRioStringData.createObject("" + (m_itemNum - 1), 1.0f, Color.red),
                                ValteRioFontSystem.ValteRioStringData.createObject("\n剩餘任務回數"+m_conCount+"回",1.0f,Color.black)
                            }
                                );
                                m_caution.main(new ValteRioInput());
                            };

                        }

                break;
            // Modes 6 and 7 switch to 8 before connecting, so the request starts exactly once.
            // Mode 8 then only animates until a network callback sets mode 9 or 2.
            case 6:
                m_mode = 8;
                connect_type2();
                break;
            case 7:
                m_mode = 8;
                connect_type3();
                break;
            case 8:
                textMain();
                break;
            // Applies the continue and adds the push effect only when the player ship yields one.
            // Mode 99 is reached even when m_manager is null.
            case 9:

                if (m_manager != null)
                {
                    m_manager.continueFunc(m_addTime);

                    BlowShipObject block = BlowShipObject.createObject(m_manager.getPlayerShip(), m_shipBrower, m_shipBrowerRange);
                    if (block != null)
                    {
                        m_manager.getBattleobjectManagaer().add(block);
                    }
                }
                m_mode = 99;

                break;
            case 99:
                break;

        }


    }

    /// <summary>
    /// Advances every panel animation and scrolls m_add_text when it is wider than 720. The offset
    /// falls by 2 per call and wraps to 720 once it passes minus the width. For example, at width
    /// 800, starting from 0, it reaches -802 after 401 calls and jumps back to 720.
    /// </summary>
    void textMain()
    {

        m_continueAnim.Update();
        m_continueAnim2.Update();
        m_containerAnim01.Update();
        m_containerAnim02.Update();
        m_containerAnim03.Update();
        m_containerAnim04.Update();

        float width = ValteRio2DManager.getStringWidth(m_add_text, 10);

        if (width > 720)
        {
            m_textOffset -= 2;
            if (m_textOffset < -width)
            {
                m_textOffset = 720;
            }
        }

    }

    public void draw()
    {
        // Clears depth over the full 720x960 area, then draws a full-screen backdrop behind the
        // panel.
        ValteRio2DManager.clearDepth(0, 0, 720, 960, 100);

        ValteRio2DManager.drawSprite(
            "",
            0,
            0,
            720,
            960,
            10,
            0, 0, 0, 0.5f);

        // The draw offset is saved and replaced by only the camera's vertical offset for the panel
        // and press animation, then restored. The dialog is drawn with a zero offset and the
        // restored offset is put back again.
        ValteRio.Math.Vector3 offset_bak = new ValteRio.Math.Vector3(ValteRio2DManager.m_drawOffset);
        ValteRio2DManager.m_drawOffset.set(0, ValteRioSceneManager.getCameraOffset().y, 0);
        // In modes 6 to 9 this draws nothing, so only the backdrop, press animation and dialog
        // appear.
        switch (m_mode)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                normal_draw();
                break;
            case 3://ＮＯ　コンティニュー
                noContinue_draw();
                break;
            case 4://YESGP
                yesGp_draw();
                break;
            case 5://YESITEM
                yesItem_draw();
                break;
            case 99:
                break;
        }

        if (m_waitAnim != null)
        {
            m_waitAnim.Draw();
        }

        ValteRio2DManager.m_drawOffset.set(offset_bak.x, offset_bak.y, offset_bak.z);
        if (m_caution != null)
        {
            ValteRio.Math.Vector3 bak;
            bak = new ValteRio.Math.Vector3();
            bak.copy(ValteRio2DManager.m_drawOffset.x, ValteRio2DManager.m_drawOffset.y, ValteRio2DManager.m_drawOffset.z);

            ValteRio2DManager.m_drawOffset.set(0, 0, 0);
            m_caution.draw();
            ValteRio2DManager.m_drawOffset.set(bak.x, bak.y, bak.z);
        }
    }


    void normal_draw()
    {
        m_continueAnim.Draw();

        draw_container();

        m_gpButton.draw();
        m_itemButton.draw();

        // The thumbnail built from item id 80001125 is drawn 52x52, inset 9 px into the item
        // button. It is 25% grey when no items remain, matching the dimmed button.
        if (m_itemNum < 1)
        {
            ValteRio2DManager.drawSprite(GameParameter.createItemThumbnailPath(80001125), 0, 0, 52, 52, 0, ValteRio.Math.Matrix44.createTranslate(m_itemButton.Pos.x + 9, m_itemButton.Pos.y + 9, 0), new Color(0.25f, 0.25f, 0.25f, 1.0f));
        }
        else
        {
            ValteRio2DManager.drawSprite(GameParameter.createItemThumbnailPath(80001125), 0, 0, 52, 52, 0, ValteRio.Math.Matrix44.createTranslate(m_itemButton.Pos.x + 9, m_itemButton.Pos.y + 9, 0), new Color(1.0f, 1.0f, 1.0f, 1.0f));
        }
        m_noButton.draw();
    }

    void noContinue_draw()
    {
        m_continueAnim.Draw();
        draw_container();
    }

    void yesGp_draw()
    {
        m_continueAnim.Draw();
        draw_container();
    }

    void yesItem_draw()
    {

        m_continueAnim.Draw();
        draw_container();
    }


    void draw_container()
    {
        m_continueAnim2.Draw();

        m_containerAnim01.Draw();
        m_containerAnim02.Draw();
        m_containerAnim03.Draw();
        m_containerAnim04.Draw();

        // Each count is drawn twice: a black copy one pixel right and down, then a white copy on
        // top. The x positions follow the container sprites at 240, 320, 400 and 480, plus 30.
        ValteRio2DManager.drawText("x" + m_containerNum[0], 240 + 31, 200 + 21, 0, Color.black, 10, 10, TextAnchor.MiddleCenter);
        ValteRio2DManager.drawText("x" + m_containerNum[0], 240 + 30, 200 + 20, 0, Color.white, 10, 10, TextAnchor.MiddleCenter);

        ValteRio2DManager.drawText("x" + m_containerNum[1], 320 + 31, 200 + 21, 0, Color.black, 10, 10, TextAnchor.MiddleCenter);
        ValteRio2DManager.drawText("x" + m_containerNum[1], 320 + 30, 200 + 20, 0, Color.white, 10, 10, TextAnchor.MiddleCenter);

        ValteRio2DManager.drawText("x" + m_containerNum[2], 400 + 31, 200 + 21, 0, Color.black, 10, 10, TextAnchor.MiddleCenter);
        ValteRio2DManager.drawText("x" + m_containerNum[2], 400 + 30, 200 + 20, 0, Color.white, 10, 10, TextAnchor.MiddleCenter);

        ValteRio2DManager.drawText("x" + m_containerNum[3], 480 + 31, 200 + 21, 0, Color.black, 10, 10, TextAnchor.MiddleCenter);
        ValteRio2DManager.drawText("x" + m_containerNum[3], 480 + 30, 200 + 20, 0, Color.white, 10, 10, TextAnchor.MiddleCenter);

    }

    /// <summary>
    /// True once give-up is confirmed or a continue has been applied.
    /// </summary>
    public bool isEnd()
    {
        return m_mode == 99;
    }


    void connect_type1() /*ナニモセズマダツヅケル*/
    {

    }


    /// <summary>
    /// use_gp must be set before connecting, because the continue thread's request builder reads it
    /// when it runs. A ticket-fetch thread is queued ahead of the continue thread, and false is
    /// passed as dummy to both.
    /// </summary>
    void connect_type2() /*ＧＰヲツカッテツヅケル*/
    {
        use_gp = true;
        m_manager.m_manager.connectStart(new NetworkThreadObject[]{
            LocalSaveData.createGetTicketThread(m_manager.m_manager,false),
            createContinueThread(m_manager.m_manager,false),
        });
    }
    /// <summary>
    /// Same as connect_type2, but with use_gp false so the server receives type 2, the item
    /// continue.
    /// </summary>
    void connect_type3()
    {
        use_gp = false;
        m_manager.m_manager.connectStart(new NetworkThreadObject[]{
            LocalSaveData.createGetTicketThread(m_manager.m_manager,false),
            createContinueThread(m_manager.m_manager,false),
        });
    }


    

    /// <summary>
    /// The first delegate builds the continue request from the stage, user, ticket and use_gp. The
    /// success handler applies the reply and moves to mode 9. The error handler returns to mode 2
    /// so the buttons can be used again.
    /// </summary>
    public NetworkThreadObject createContinueThread(MenuScene manager, bool dummy = true)
    {
        return new NetworkThreadObject(
            delegate()
            {
                return new PrilaLio.GameConnectProt.continue_Q()
                {
                    stage_id = m_manager.getStageID(),
                    user_id = LocalSaveData.getUserID(),
                    //プレイを続けるタイプ　1：GP使う　2：アイテム使う
                    type = (byte)(use_gp ? 1 : 2),
                    ticket_id = LocalSaveData.getTicketID()
                    ,
                };
            },
            manager.createSuccessCall(
                delegate(PrilaLio.GameConnect.GssProtocolBase r)
                {
                    PrilaLio.GameConnectProt.continue_R _r = ((PrilaLio.GameConnectProt.continue_R)r);

                    // The stored ticket is cleared before the reply's GP replaces both the global
                    // money and m_nowGp.
                    LocalSaveData.deleteTicketID();

                    GlobalDatas.m_userdata.m_money = _r.gp;

                    m_nowGp = _r.gp;

                    // Only the global user data loses an item here; m_itemNum keeps its old value.
                    if (!use_gp)
                    {
                        GlobalDatas.m_userdata.subContinueItemNum();
                    }

                    m_mode = 9;
                }
            ),
            manager.createErrorCall(
                delegate()
                {
                    m_mode = 2;
                }
            ),
            dummy
        );
    }


    /// <summary>
    /// One-shot knockback attached to a unit. It plays an effect animation that follows the unit,
    /// and on the first update it pushes every living enemy within range r with force p, directed
    /// away from the unit. It ends when its animation ends.
    /// </summary>
    public class BlowShipObject : BattleObject
    {
        BattleUnit m_unit;
        SpriteAnimeObject m_anim;


        public BlowShipObject() { }
        public static BlowShipObject createObject(BattleUnit u, float power, float range)
        {
            if (u == null)
            {
                // Returns null without a unit, and the caller in main then adds nothing.
                return null;
            }

            BlowShipObject obj = new BlowShipObject();
            obj.m_anim = new SpriteAnimeObject();
            obj.m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/1107_a.bytes");
            obj.m_anim.ChangeSeq(0);

            obj.m_unit = u;
            obj.r = range;
            obj.p = power;

            return obj;
        }

        /// <summary>
        /// Set after the first update so the push is applied only once.
        /// </summary>
        bool flag = false;
        float r, p;

        public void draw()
        {
            m_anim.Draw();
        }
        public void update()
        {
            m_anim.m_pos.Set(m_unit.m_pos.x, m_unit.m_pos.y, -1);
            m_anim.Update();

            if (flag == false)
            {
                // Enemies with HP at or below zero are skipped. With range 100 and power 40, an
                // enemy 80 away is pushed with 40 along the normalised vector from the unit to the
                // enemy; one 120 away is untouched.
                List<BattleUnit> ary = m_unit.m_manager.getArrys(UnitManager.ARMY_TYPE_ENEMY);
                for (int i = 0; i < ary.Count; i++)
                {
                    if (ary[i].m_nowHP <= 0)
                    {
                        continue;
                    }

                    if (BattleMath.getUnitToUnitRange(m_unit, ary[i]) <= r)
                    {
                        ary[i].addMoveHitPower(p, ValteRio.Math.Vector2.normal(ary[i].m_pos - m_unit.m_pos));
                    }
                }
                flag = true;
            }
        }
        public bool isEnd()
        {
            return m_anim.isEnd();
        }
        public BattleUnit getUnit()
        {
            return m_unit;
        }
        /// <summary>
        /// The remaining interface members carry no behaviour: no link, never first, and no
        /// waiting.
        /// </summary>
        public void setLink(BattleObject obj) { }
        public bool isFirst() { return false; }

        public bool update_wait()
        {
            return false;
        }
    }

}
