/*
 * Shows a menu sub-scene with six formation-policy buttons and a return button. init builds every
 * sprite and button. main waits for a touch, plays a selection animation over the touched button,
 * and defers the work to a stored closure. When that animation ends, the closure reports the
 * choice through the constructor's callback and pops the scene. While the animation plays, all
 * other input is ignored.
 */
using System.Collections.Generic;
using ValteRio.Math;
using UnityEngine;

internal class AutoForceWindow : MenuScene.MenuSubScene
{
    /// <summary>
    /// Receives the touched button's label and a type code chosen in main's switch, which is not
    /// always equal to the button index.
    /// </summary>
    public delegate void Callback(string str, byte type);

    protected delegate void Callback2();

    private string[] TEXT = {
        "推薦",
        "等級重視",
        "攻撃重視",
        "速度重視",
        "ＨＰ重視",
        "防禦重視"
    };

    protected List<ValteRioTouchButton> m_button = new List<ValteRioTouchButton>();

    protected List<Callback> m_calls = new List<Callback>();

    protected SpriteAnimeObject m_ber = new SpriteAnimeObject();

    protected Callback m_callback;

    /// <summary>
    /// Deferred action built in main when a button is touched; it is set together with m_select and
    /// cleared when m_select's animation ends.
    /// </summary>
    protected Callback2 m_callback2;

    protected SpriteAnimeObject m_berText = new SpriteAnimeObject();

    protected GuideObject m_guide;

    protected MenuScene m_manager;

    protected ValteRioTouchButton m_return = new ValteRioTouchButton();

    /// <summary>
    /// Non-null only while the selection animation plays; main uses it as the flag that blocks
    /// further input.
    /// </summary>
    protected SpriteAnimeObject m_select;

    public AutoForceWindow(MenuScene manager, Callback callback)
    {
        m_manager = manager;
        m_callback = callback;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override void init()
    {
        // Builds one button per TEXT entry, so the loop count must match TEXT's length and the
        // sequence switch below.
        for (int i = 0; i < 6; i++)
        {
            var spriteAnimeObject = new SpriteAnimeObject();
            spriteAnimeObject.LoadFromFile(
                GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
            switch (i)
            {
                case 0:
                    spriteAnimeObject.ChangeSeq(6);
                    break;
                case 1:
                    spriteAnimeObject.ChangeSeq(8);
                    break;
                case 2:
                    spriteAnimeObject.ChangeSeq(9);
                    break;
                case 3:
                    spriteAnimeObject.ChangeSeq(10);
                    break;
                case 4:
                    spriteAnimeObject.ChangeSeq(11);
                    break;
                case 5:
                    spriteAnimeObject.ChangeSeq(12);
                    break;
            }
            ValteRioTouchButton valterioTouchButton = new ValteRioTouchButton
            {
                Width = 235f,
                Height = 90f,
                TextColor = Color.black,
                Text = TEXT[i]
            };
            // Lays out two columns 300 apart and rows 100 apart: i=1 gives (350,120), i=2 gives
            // (50,220) and i=5 gives (350,320).
            valterioTouchButton.Pos.Set(
                50 + (i%2)*300,
                120 + (i == 0 ? 0 : (i/2)*100),
                0f);
            valterioTouchButton.setSpriteAnime(spriteAnimeObject);
            valterioTouchButton.noTouchIndex = 6;
            valterioTouchButton.onTouchIndex = 6;
            m_button.Add(valterioTouchButton);
        }
        m_guide = GuideObject.createObject("自動部隊編成。請選擇您想要的編隊方針。", 610f);
        m_guide.m_pos.set(0f, 60f, 0f);
        m_return.Width = 80f;
        m_return.Height = 80f;
        m_return.Pos.Set(630f, 380f, 0f);
        var spriteAnimeObject2 = new SpriteAnimeObject();
        spriteAnimeObject2.LoadFromFile(
            GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        spriteAnimeObject2.ChangeSeq(4);
        m_return.setSpriteAnime(spriteAnimeObject2);
        m_return.onTouchIndex = 5;
        m_return.noTouchIndex = 4;
        m_return.m_touchSe = 3;
        m_ber.LoadFromFile(
            GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        // Copies the loaded page-title data so both objects start from it, then each switches to
        // its own sequence.
        m_berText.copy(m_ber);
        m_ber.ChangeSeq(0);
        m_berText.ChangeSeq(17);
        m_ber.m_pos.Set(0f, 0f, -1f);
        m_berText.m_pos.Set(0f, 0f, -1f);
        // These two are updated only here and never in main, so they keep the state set in init.
        m_ber.Update();
        m_berText.Update();
    }

    public override void main(ValteRioInput input)
    {
        if (m_guide != null)
            m_guide.main();
        if (m_select != null)
        {
            m_select.Update();
            if (m_select.isEnd())
            {
                // Runs the deferred choice only after the animation finishes, so the callback and
                // the scene pop happen after the player has seen the highlight.
                m_callback2();
                m_callback2 = null;
                m_select = null;
            }
        }
        else
        {
            for (int i = 0; i < m_button.Count; i++)
            {
                if (!m_button[i].isTouchUp(input))
                    continue;
                // The lambda captures the loop variable i; the return below ends the loop, so i
                // still holds the touched index when the lambda runs later. Touching button 3, for
                // example, sends its label with type 4.
                m_callback2 = () =>
                {
                    if (m_callback != null)
                    {
                        switch (i)
                        {
                            default:
                                m_callback("推薦", 0);
                                break;
                            case 0:
                                m_callback("推薦", 0);
                                break;
                            case 1:
                                m_callback("等級重視", 1);
                                break;
                            case 2:
                                m_callback("攻撃重視", 2);
                                break;
                            case 3:
                                m_callback("速度重視", 4);
                                break;
                            case 4:
                                m_callback("ＨＰ重視", 5);
                                break;
                            case 5:
                                m_callback("防禦重視", 3);
                                break;
                        }
                    }
                    // Pops the scene even when no callback was given, so a choice always closes
                    // the window.
                    m_manager.popScene(1);
                };
                m_select = new SpriteAnimeObject();
                m_select.LoadFromFile(
                    GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
                m_select.ChangeSeq(14);
                // Places the highlight at the touched button's x and y with z one less than the
                // button's.
                m_select.m_pos.Set(
                    m_button[i].Pos.x,
                    m_button[i].Pos.y,
                    m_button[i].Pos.z -
                    1f);
                m_select.Update();
                ValteRioSceneManager.m_soundManager.playSe(
                    GameParameter.createSePath(4));
                return;
            }
            // Only checked when no button was touched this frame and no selection is pending, so
            // back cannot cancel a choice already made.
            if (m_return.isTouchUp(input) || input.isBackKey())
                m_manager.popScene(1);
        }
    }

    public override void draw()
    {
        ValteRio2DManager.drawSprite(
            GameResourcesRoot.TEXTURE_PATH + "bg/bg_hensei.png",
            0f,
            0f,
            720f,
            480f,
            0f,
            Matrix44.identity(),
            1f,
            1f,
            1f,
            1f,
            0f,
            0f,
            1f,
            1f,
            false,
            false);
	    if (m_guide != null)
            m_guide.draw();
        m_ber.Draw();
        m_berText.Draw();
        m_return.draw();
        foreach (ValteRioTouchButton touch in m_button)
            touch.draw();
	    // Drawn last, after the buttons, while a selection is pending.
	    if (m_select != null)
            m_select.Draw();
    }
}
