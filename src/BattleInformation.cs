/*
 * Shows the battle's win, lose and trigger conditions on a panel that slides in from the left,
 * waits for a tap, then slides back out. EventManager drives it through exec and draw, and
 * getChengeMode reports EVENT_STOP until it finishes. m_anim_move tracks the phases: 0 slides in,
 * 1 waits for a tap, 2 slides out, and SPEED marks the end. When an ActiveSkillConbiObject is
 * attached, the panel rests further left, keeps that object paused until slide-out completes, and
 * steps it every exec. A two-digit remaining break time is drawn when the trigger is not "無".
 */
using UnityEngine;

/// <summary>
/// ＢＡＴＴＬＥの下側から出てくる　勝敗条件
/// </summary>
public class BattleInformation : EventManager.EventObjectInterface
{
    /// <summary>
    /// Serves as the final value of m_anim_move, which isEnd compares against.
    /// </summary>
    private const int SPEED = 10;

    string m_win = string.Empty;
    string m_lose = string.Empty;
    string m_trigger = string.Empty;

    bool m_isEnd;
    bool touch;
    bool m_isGBreak;
    /// <summary>
    /// Slide phase: 0, 1, 2 or SPEED.
    /// </summary>
    byte m_anim_move;

    /// <summary>
    /// 敵を倒してもクリアじゃないなら
    /// </summary>
    /// <param name="win">敵を倒してもクリアにならないときに表示する文字列</param>
    /// <param name="lose">負けちゃう文字列</param>
    public static BattleInformation createObject(string win, string lose, string trigger)
    {
        BattleInformation obj = new BattleInformation();
        obj.load();
        obj.m_win = win;
        obj.m_lose = lose;
        // Any trigger other than "無" enables the break-time display. The trigger is split on
        // commas: the first part is shown, and the second, if present, becomes m_breakTime. A bad
        // number leaves m_breakTime at 0; for example, "X,45" shows "X" with break time 45.
        obj.isbreak = trigger != "無";
        string[] array = trigger.Split(',');
        obj.m_trigger = array[0];
        if (array.Length > 1)
        {
            try
            {
                obj.m_breakTime = int.Parse(array[1]);
            }
            catch (System.Exception)
            {
            }
        }

        obj.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
        obj.m_anim.m_pos.Set(100, 100, -20);
        obj.m_anim.ChangeSeq(0);
        obj.m_anim.Update();

        obj.m_anim_breakTime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
        obj.m_anim_breakTime.m_pos.Set(100, 100, -20);
        obj.m_anim_breakTime.ChangeSeq(3);
        obj.m_anim_breakTime.Update();


        obj.m_touch.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes");
        obj.m_touch.m_scale.Set(2, 2, 1);
        obj.m_touch.m_pos.Set(200, 380, 0);
        obj.m_touch.ChangeSeq(0);
        obj.m_touch.Update();

        // Starts hidden 550 px to the left, in slide-in phase 0.
        obj.m_anim_end = false;
        obj.m_anim_offset = -550;
        obj.m_skillconbi = null;
        obj.m_anim_move = 0;

        return obj;
    }

    SpriteAnimeObject m_anim = new SpriteAnimeObject();
    SpriteAnimeObject m_anim_breakTime = new SpriteAnimeObject();
    string m_endTime = "00";

    public void setGBkreak(bool flag)
    {
        m_isGBreak = flag;
    }

    /// <summary>
    /// Runs from -1 to 1 and drives the tap hint's alpha in exec.
    /// </summary>
    float m_color = -1;
    SpriteAnimeObject m_touch = new SpriteAnimeObject();

    /// <summary>
    /// Accepted only after a slide has finished and before the end state. Passing 2 while a skill
    /// object is attached clears its m_inAnim2.
    /// </summary>
    public void setAnimMove(byte move)
    {
        if (m_anim_end && m_anim_move != SPEED)
        {
            m_anim_move = move;
            m_anim_end = false;

            if (m_skillconbi != null && m_anim_move == 2)
            {
                m_skillconbi.m_inAnim2 = false;
            }
        }
    }
    public void reset()
    {
        m_isEnd = false;

        m_color = -1;
        touch = false;
        m_waitMode = true;


        // Remaining time is m_breakTime minus BattleChecker.getTime(), clamped to 0..99 and
        // zero-padded. For example, 45 minus 12 gives "33", and a negative result gives "00". The
        // digits are kept for draw.
        m_endTime = string.Format("{0:00}",ValteRio.Math.Common.CLAMP(99,0,m_breakTime - BattleChecker.getTime()));
        m_array = m_endTime.ToCharArray();

        resetEnd();
    }



    bool isbreak = false;


    int m_breakTime;

    bool m_waitMode;

    public void load()
    {

    }


    char[] m_array;

    public bool isEnd()
    {
        return m_anim_move == SPEED ? true : false;
    }

    public bool isActive()
    {
        return true;
    }

    bool m_anim_end = false;
    float m_anim_offset = 0;

    ActiveSkillConbiObject m_skillconbi = null;

    public void exec(ValteRioInput input)
    {
        if (input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH)
        {
            touch = true;
        }

        // Closing needs a touch seen at some point, phase 1 with the slide finished, and then a
        // release in this frame. Together these move to slide-out.
        if (m_anim_end && input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP && touch && m_anim_move == 1)
        {
            m_anim_move = 2;
        }


        // Alpha is the square of m_color times 255, so the hint is opaque at -1, invisible at 0
        // and opaque again at 1. Stepping 0.015 gives a cycle of about 134 frames.
        m_touch.color.setA((byte)(m_color * m_color * 255));
        m_anim.Update();
        m_touch.Update();

        m_color += 0.015f;
        if (m_color >= 1)
        {
            m_color = -1;
        }



        // With a skill object, the panel moves 37 per frame between -550 and -180. Without one, it
        // moves 55 per frame between -550 and 0. Either way, sliding in or out takes 10 frames.
        if (m_skillconbi != null)
        {
            //スクロール中はこの中
            if (m_anim_move == 0)
            {
                m_anim_offset = ValteRio.Math.Common.CLAMP(-180, -550, m_anim_offset + 37);

                if (m_anim_offset >= -180)
                {
                    m_anim_end = true;
                    m_anim_move = 1;
                }
            }
            else
                if (m_anim_move == 2)
                {
                    m_anim_offset = ValteRio.Math.Common.CLAMP(-180, -550, m_anim_offset - 37);

                    if (m_anim_offset <= -550)
                    {
                        m_anim_end = true;
                        m_anim_move = SPEED;
                        // Only completed slide-out releases the skill object's pause.
                        m_skillconbi.m_pause = false;
                    }
                }
                else
                    if (m_anim_move == 1)
                    {
                        m_anim_offset = -180;
                        m_anim_end = true;
                        m_anim_move = 1;
                    }


            m_skillconbi.main();
        }
        else
        {
            if (m_anim_move == 0)
            {
                m_anim_offset = ValteRio.Math.Common.CLAMP(0, -550, m_anim_offset + 55);

                if (m_anim_offset >= 0)
                {
                    m_anim_end = true;
                    m_anim_move = 1;
                }
            }
            else
                if (m_anim_move == 2)
                {
                    m_anim_offset = ValteRio.Math.Common.CLAMP(0, -550, m_anim_offset - 55);
                    if (m_anim_offset <= -550)
                    {
                        m_anim_end = true;
                        m_anim_move = SPEED;
                    }
                }
                else
                    if (m_anim_move == 1)
                    {
                        m_anim_offset = 0;
                        m_anim_end = true;
                        m_anim_move = 1;
                    }
        }
    }

    public int getPriority()
    {
        return 700;
    }
    public byte getChengeMode()
    {
        // Reports EVENT_STOP until the panel has fully slid out.
        return !isEnd() ? EventManager.EVENT_STOP : (byte)0;
    }

    public void draw()
    {
        if (m_isEnd)
        {
            return;
        }

        bool depth = ValteRio2DManager.getDepthEnable();
        // Depth testing is off while the panel draws and is restored to its previous state at the
        // end.
        ValteRio2DManager.setDepthEnable(false);
        ValteRio2DManager.drawSprite(
            "",
            0,
            0,
            720,
            960,
            0,
            0, 0, 0, 0.5f);

        if (m_waitMode)
        {
            // The break-time digits appear only when the trigger enables them and setGBkreak has
            // not set the flag.
            if (isbreak && m_isGBreak == false)
            {
                m_anim.Draw(ValteRio.Math.Matrix44.createTranslate(0 + m_anim_offset, 0 + ValteRioSceneManager.getCameraOffset().y, 0));

                m_anim_breakTime.Draw(ValteRio.Math.Matrix44.createScale(0.9f, 1, 1) * ValteRio.Math.Matrix44.createTranslate(35 + m_anim_offset, 00 + ValteRioSceneManager.getCameraOffset().y, 0));
                for (int i = 0; i < m_array.Length; i++)
                {
                    // Each digit character becomes sequence 4 plus its value, since '0' is 48; for
                    // example, '3' draws sequence 7. Digits are spaced 40 px apart.
                    m_anim_breakTime.drawSetSequenceAndTime((short)(4 + (short)m_array[i] - 48), 0, ValteRio.Math.Matrix44.createTranslate((450 + 5) + i * 40 + m_anim_offset, (300 + 5) + ValteRioSceneManager.getCameraOffset().y, 0));
                }
            }
            else
            {
                m_anim.Draw(ValteRio.Math.Matrix44.createTranslate(0 + m_anim_offset, 0 + ValteRioSceneManager.getCameraOffset().y, 0));
            }

            ValteRio2DManager.drawText(m_win, 361 + m_anim_offset, 135 + ValteRioSceneManager.getCameraOffset().y, 0, Color.black, 12, 12, TextAnchor.MiddleCenter);
            ValteRio2DManager.drawText(m_win, 360 + m_anim_offset, 136 + ValteRioSceneManager.getCameraOffset().y, 0, Color.white, 12, 12, TextAnchor.MiddleCenter);

            ValteRio2DManager.drawText(m_lose, 361 + m_anim_offset, 205 + ValteRioSceneManager.getCameraOffset().y, 0, Color.black, 12, 12, TextAnchor.MiddleCenter);
            ValteRio2DManager.drawText(m_lose, 360 + m_anim_offset, 206 + ValteRioSceneManager.getCameraOffset().y, 0, Color.white, 12, 12, TextAnchor.MiddleCenter);

            ValteRio2DManager.drawText(m_trigger, 360 + m_anim_offset, 278 + ValteRioSceneManager.getCameraOffset().y, 0, Color.black, 12, 12, TextAnchor.MiddleCenter);
            ValteRio2DManager.drawText(m_trigger, 360 + m_anim_offset, 279 + ValteRioSceneManager.getCameraOffset().y, 0, Color.white, 12, 12, TextAnchor.MiddleCenter);



            if (m_anim_move == 1)
            {
                m_touch.Draw(ValteRio.Math.Matrix44.createScale(1.5f, 1.5f, 1f) * ValteRio.Math.Matrix44.createTranslate(200, 380 + ValteRioSceneManager.getCameraOffset().y, 0));
            }
        }
        else
        {
            // Outside wait mode, the texts and tap hint appear only after the panel animation has
            // finished.
            m_anim.Draw(ValteRio.Math.Matrix44.createTranslate(0 + m_anim_offset, 0 + ValteRioSceneManager.getCameraOffset().y, 0));

            if (m_anim.isEnd())
            {
                ValteRio2DManager.drawText(m_win, 361 + m_anim_offset, 135 + ValteRioSceneManager.getCameraOffset().y, 0, Color.black, 12, 12, TextAnchor.MiddleCenter);
                ValteRio2DManager.drawText(m_win, 360 + m_anim_offset, 136 + ValteRioSceneManager.getCameraOffset().y, 0, Color.white, 12, 12, TextAnchor.MiddleCenter);

                ValteRio2DManager.drawText(m_lose, 361 + m_anim_offset, 205 + ValteRioSceneManager.getCameraOffset().y, 0, Color.black, 12, 12, TextAnchor.MiddleCenter);
                ValteRio2DManager.drawText(m_lose, 360 + m_anim_offset, 206 + ValteRioSceneManager.getCameraOffset().y, 0, Color.white, 12, 12, TextAnchor.MiddleCenter);

                ValteRio2DManager.drawText(m_trigger, 360 + m_anim_offset, 278 + ValteRioSceneManager.getCameraOffset().y, 0, Color.black, 12, 12, TextAnchor.MiddleCenter);
                ValteRio2DManager.drawText(m_trigger, 360 + m_anim_offset, 279 + ValteRioSceneManager.getCameraOffset().y, 0, Color.white, 12, 12, TextAnchor.MiddleCenter);

                
                if (m_anim_move == 1)
                {
                    m_touch.Draw(ValteRio.Math.Matrix44.createScale(1.5f, 1.5f, 1f) * ValteRio.Math.Matrix44.createTranslate(200, 380 + ValteRioSceneManager.getCameraOffset().y, 0));
                }

            }
        }

        ValteRio2DManager.setDepthEnable(depth);
    }

    public bool isAddUnit()
    {
        return false;
    }


    public bool isEndAnim()
    {
        return m_anim.isEnd();
    }

    public void update()
    {
    }

    /// <summary>
    /// Ignored unless the object is mid-animation. Otherwise it pauses the object, marks m_inAnim2
    /// and restarts the slide-in from hidden.
    /// </summary>
    public void setSkillConbiDrawObj(ActiveSkillConbiObject obj)
    {
        if (obj == null || obj.m_inAnim == false)
        {
            return;
        }

        m_skillconbi = obj;
        m_skillconbi.m_inAnim2 = true;
        m_skillconbi.m_pause = true;
        m_anim_offset = -550;
        m_anim_move = 0;
        m_anim_end = false;
    }

    /// <summary>
    /// Restarts the slide-in from hidden and detaches any skill object.
    /// </summary>
    public void resetEnd()
    {
        m_anim_end = false;
        m_anim_offset = -550;
        m_skillconbi = null;
        m_anim_move = 0;
    }
}
