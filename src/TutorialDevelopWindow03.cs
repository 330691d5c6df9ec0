/*
 * A tutorial form of the development menu window. startConnect queues a ticket fetch and then a
 * tutorial-step report for step 22. init builds the background, six menu buttons, a back button in
 * slot 6, three side buttons and a navi object with no delay. While the navi exists, main only
 * advances it; when the navi ends, a finger pointer replaces it. From then on the only input
 * checked is a touch-up on slot m_active_no. That touch-up hands a new TutorialTopWindowEnd to
 * m_manager.clearAddScene.
 */
using UnityEngine;
using System.Collections.Generic;

class TutorialDevelopWindow03 : DevelopWindow
{
    /// <summary>
    /// Non-null from init until the navi reports its end; while it is set, main does nothing else.
    /// </summary>
    TutorialNaviObject m_naviObj = null;
    /// <summary>
    /// Stays null until the navi ends, then points at (665, 400) with 315 as its third argument.
    /// </summary>
    FingerAnimObject m_finger;

    bool m_anim_end;
    /// <summary>
    /// Index into m_buttonObjects of the one button main reacts to. The value 6 selects the back
    /// button built last in init.
    /// </summary>
    byte m_active_no;

    public TutorialDevelopWindow03(MenuScene manager) : base(manager)
    {
        m_active_no = 6;
    }

    /// <summary>
    /// 通信開始データ作成
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        // The tutorial-step thread's query lambda reads LocalSaveData.getTicketID() when it is
        // built, so it is listed after the ticket fetch.
        NetworkThreadObject[] ret_array = {
          LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
        , TutorialMenuScene.createNextTutorialThread(m_manager, 22, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
        return ret_array;
    }

    public override bool isDrawGuide() { return false; }

    public override void init()
    {
        restart();
        // The background is sequence 1 of TOP.bytes, placed at the origin.
        m_back_obj = new SpriteAnimeObject();
        m_back_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
        m_back_obj.ChangeSeq(1);
        m_back_obj.m_pos = new Vector3(0.0f, 0.0f, 0.0f);


        SpriteAnimeObject sprite = new SpriteAnimeObject();
        sprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
        sprite.ChangeSeq(3);

        // Each of the six menu slots loads TOP.bytes with its own sequence: slots 0 to 4 use 8 to
        // 12, and slot 5 uses 17. The same number serves as the starting sequence and both touch
        // indices.
        for (int i = 0; i < 6; i++)
        {
            SpriteAnimeObject example = new SpriteAnimeObject();
            int button_no = 0;
            if (i == 0)
            {
                example.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
                example.ChangeSeq(8);
                button_no = 8;
            }
            else if (i == 1)
            {
                example.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
                example.ChangeSeq(9);
                button_no = 9;
            }
            else if (i == 2)
            {
                example.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
                example.ChangeSeq(10);
                button_no = 10;
            }
            else if (i == 3)
            {
                example.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
                example.ChangeSeq(11);
                button_no = 11;
            }
            else if (i == 4)
            {
                example.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
                example.ChangeSeq(12);
                button_no = 12;
            }
            else if (i == 5)
            {
                example.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
                example.ChangeSeq(17);
                button_no = 17;
            }
            m_buttonObjects[i] = new ValteRioTouchButton();
            m_buttonObjects[i].setSpriteAnime(example);
            m_buttonObjects[i].Width = 250.0f;
            m_buttonObjects[i].Height = 57;
            // Touched and untouched indices are equal, so the button looks the same when pressed.
            // For example, slot 5 shows sequence 17 in both states.
            m_buttonObjects[i].onTouchIndex = (short)button_no;
            m_buttonObjects[i].noTouchIndex = (short)button_no;
            m_buttonObjects[i].Pos = m_poss[i];
            m_buttonObjects[i].m_touchSe = ValteRioSoundObject.SystemSE.OK;
        }

        SpriteAnimeObject sprite1 = new SpriteAnimeObject();
        sprite1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        sprite1.ChangeSeq(4);

        // The back button is the one main watches. It uses halo2.bytes, showing sequence 4 when
        // idle and 5 when touched, with the BACK sound instead of OK.
        m_buttonObjects[6] = new ValteRioTouchButton();
        m_buttonObjects[6].setSpriteAnime(sprite1);
        m_buttonObjects[6].Text = Texts[6];
        m_buttonObjects[6].Width = 80;
        m_buttonObjects[6].Height = 80;
        m_buttonObjects[6].noTouchIndex = 4;
        m_buttonObjects[6].onTouchIndex = 5;
        m_buttonObjects[6].Pos = m_poss[6];
        m_buttonObjects[6].m_touchSe = ValteRioSoundObject.SystemSE.BACK;

        SpriteAnimeObject spriteD = new SpriteAnimeObject();
        // The three side buttons share x = 625 and stack downward: m_devleop at y 260, m_box at
        // 155 (260 - 105) and m_list at 55 (260 - 205).
        m_devleop.Width = 80;
        m_devleop.Height = 80;
        m_devleop.Pos.Set(625, 260.0f, 0);
        spriteD.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main.bytes");
        spriteD.ChangeSeq(10);
        m_devleop.setSpriteAnime(spriteD);
        // Unlike the other side buttons, the touched index here (10) is the starting sequence, and
        // 11 is the idle one.
        m_devleop.onTouchIndex = 10;
        m_devleop.noTouchIndex = 11;
        m_devleop.m_touchSe = ValteRioSoundObject.SystemSE.OK;

        SpriteAnimeObject spriteHB = new SpriteAnimeObject();
        m_box.Width = 80;
        m_box.Height = 80;
        m_box.Pos.Set(625, 260.0f - 105, 0);
        spriteHB.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        spriteHB.ChangeSeq(30);
        m_box.setSpriteAnime(spriteHB);
        m_box.onTouchIndex = 31;
        m_box.noTouchIndex = 30;
        m_box.m_touchSe = ValteRioSoundObject.SystemSE.OK;
        m_mode = 0;

        SpriteAnimeObject spriteList = new SpriteAnimeObject();
        m_list.Width = 80;
        m_list.Height = 80;
        m_list.Pos.Set(625, 260.0f - 205, 0);
        spriteList.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        spriteList.ChangeSeq(58);
        m_list.setSpriteAnime(spriteList);
        m_list.onTouchIndex = 59;
        m_list.noTouchIndex = 58;
        m_list.m_touchSe = ValteRioSoundObject.SystemSE.OK;

        // The wait of 0 puts the navi straight into its finished mode. The first main call
        // therefore already sees getEndCheck as true, and the finger appears that same frame. The
        // single page holds one empty string, so its length is 0.
        m_naviObj = new TutorialNaviObject(0, new List<List<ValteRioFontSystem.ValteRioStringData>>() {
            new List<ValteRioFontSystem.ValteRioStringData>() { 
                ValteRioFontSystem.ValteRioStringData.createObject(
                    string.Empty
                    , 1.0f
                    , Color.white
                )
            }
        }, false);
    }

    public override void main(ValteRioInput input)
    {
        if (m_naviObj != null)
        {
            m_naviObj.main(input);
            if (m_naviObj.getEndCheck())
            {
                m_naviObj = null;
                m_finger = new FingerAnimObject(665, 400, 315);
            }
            // Returning here skips both the finger update and the button check for every frame the
            // navi is alive, including the frame it ends.
            return;
        }
        if (m_finger != null)
        {
            m_finger.main();
        }

        if (!m_anim_end)
        {
            // Only slot m_active_no is tested; touches on the other six buttons and the side
            // buttons are not acted on in this method.
            if (m_buttonObjects[m_active_no].isTouchUp(input))
            {
                m_manager.clearAddScene(new TutorialTopWindowEnd(m_manager, 0));
            }
        }
    }

    public override void draw()
    {
        // The base window is drawn first so the navi and then the finger are layered on top of it.
        base.draw();
        if (m_naviObj != null)
        {
            m_naviObj.draw();
        }
        if (m_finger != null)
        {
            m_finger.draw();
        }
    }
}
