/*
 * A full-screen tutorial dialogue: an optional delay, a slide-in, touch-driven typewriter pages,
 * then a slide-out. m_mode holds the phase: 0 is slide-in, 1 is text, 2 is slide-out and 9 is
 * finished. Three TransObjects linked to one animation manager carry the operator image offset,
 * the balloon alpha and the backdrop value, and draw reads their m_pos.x. Owners call main and
 * draw every frame and drop the object once getEndCheck is true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValteRio;
using ValteRio.Math;
using Vector3 = UnityEngine.Vector3;
using Vector4 = ValteRio.Math.Vector4;

class TutorialNaviObject
{
    /// <summary>
    /// Serves as the slide length in frames and as the sequence number passed to m_anim.ChangeSeq.
    /// </summary>
    public const int FRAME = 15;
    /// <summary>
    /// Frames per revealed character. For example, a 20-character page takes 20 × 6 = 120 frames to
    /// type out.
    /// </summary>
    public const int FONT_SPEED = 6;
    
    /// <summary>
    /// An invisible 720×480 button covering the screen. It both completes a page and advances to
    /// the next.
    /// </summary>
    public ValteRioTouchButton m_push;
    public byte m_text_no;

    byte m_mode;
    SpriteAnimeObject m_anim = new SpriteAnimeObject();
    ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();
    /// <summary>
    /// x runs from -600 to 0 (or -200 when m_left is set) and sets the operator image's horizontal
    /// offset.
    /// </summary>
    TransObject m_movePos = new TransObject();
    /// <summary>
    /// x runs from 0 to 1 and becomes the balloon sprite's alpha.
    /// </summary>
    TransObject m_movePos2 = new TransObject();
    /// <summary>
    /// x runs from 0 to 8 and is passed to the backdrop draw as x × 0.1, so it peaks at 0.8.
    /// </summary>
    TransObject m_movePos3 = new TransObject();

    int m_wait;
    public List<List<ValteRioFontSystem.ValteRioStringData>> m_text;

    public bool m_noAlpha;
    /// <summary>
    /// Characters per page, found by summing the str lengths of that page's segments.
    /// </summary>
    private int[] m_strLength;

    /// <summary>
    /// True once the current page is fully shown; the next touch-up then moves to the next page.
    /// </summary>
    private bool m_touch_next;
    private int m_draw_count;
    private int m_frame_count;
    /// <summary>
    /// Optional per-page flag. A true entry raises the balloon and text by 200; pages past the
    /// list's end use the normal position.
    /// </summary>
    private List<bool> m_upperflag;
    private bool m_left;
    /// <summary>
    /// This constructor waits 60 frames before the slide-in; m_mode keeps its default of 0.
    /// </summary>
    public TutorialNaviObject(List<List<ValteRioFontSystem.ValteRioStringData>> text, bool left = false)
    {
        m_wait = 60;
        m_text = text;
        m_left = left;

        init();
    }
    public TutorialNaviObject(int wait, List<List<ValteRioFontSystem.ValteRioStringData>> text, bool left = false)
    {
        m_wait = wait;
        // With no wait the mode starts at 9, so getEndCheck is true from the start and no slide-in
        // or text phase is awaited.
        if (wait == 0)
        {
            m_mode = 9;
        }
        else
        {
            m_mode = 0;
        }
        m_left = left;
        m_text = text;

        init();
    }
    public TutorialNaviObject(List<List<ValteRioFontSystem.ValteRioStringData>> text, List<bool> upper, bool left = false)
    {
        m_text = text;
        m_left = left;
        m_upperflag = upper;

        init();
    }
    void init()
    {
        m_push = new ValteRioTouchButton();
        m_push.Text = string.Empty;
        m_push.Width = 720;
        m_push.Height = 480;
        m_push.EnableTexture = false;
        // The button is centred at (360, 240) on the 720×480 screen; draw sets the same position
        // again each frame.
        m_push.Pos = new Vector3(m_push.Width / 2, m_push.Height / 2, -10);
        m_push.ImageColor = new Color(0, 0, 0, 1);
        
        m_text_no = 0;
        // Each call adds one animation to m_animManager. The slide-in phase in main waits until
        // isAllEnd reports all of them done.
        if (m_left) { 
            setAnimetionObject_pos(m_movePos, -720 + 120, 0, 0, FRAME, -200, 0, 0);
        }else{
            setAnimetionObject_pos(m_movePos, -720 + 120, 0, 0, FRAME, 0, 0, 0);
        }
        setAnimetionObject_pos(m_movePos2, 0, 0, 0, FRAME, 1, 0, 0);
        setAnimetionObject_pos(m_movePos3, 0, 0, 0, FRAME, 8, 0, 0);

        m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main2.bytes");
        m_anim.ChangeSeq(FRAME);

        // An empty page has length 0. In main it is marked complete on the first FONT_SPEED tick,
        // when m_draw_count becomes 1.
        m_strLength = new int[m_text.Count];
        for (int index = 0; index < m_text.Count; index++)
        {
            m_strLength[index] = 0;
            for (int i = 0; i < m_text[index].Count; i++)
            {
                m_strLength[index] += m_text[index][i].str.Length;
            }
        }

    }
    public void main(ValteRioInput input)
    {
        // The frame in which the countdown reaches 0 still returns, so the slide-in starts on the
        // next frame. The clamp keeps m_wait at exactly 0, which draw tests for.
        if (m_wait >= 1)
        {
            m_wait--;
            if (m_wait <= 0)
            {
                m_wait = 0;
            }
            return;
        }

        // When all animations end, mode 0 becomes 1 (text) and mode 2 becomes 9 (finished).
        if (m_mode == 0 || m_mode == 2)
        {
            m_animManager.update();
            if (m_animManager.isAllEnd())
            {
                m_mode = (m_mode == 0 ? (byte)1 : (byte)9);
            }
            return;
        }

        if (!m_touch_next)
        {
            m_frame_count++;
            // A touch while typing reveals the whole page at once instead of moving to the next
            // one.
            if (m_push.isTouchUp(input))
            {
                m_draw_count = m_strLength[m_text_no];
                m_touch_next = true;
            }
            else
            {
                if (m_frame_count >= FONT_SPEED)
                {
                    m_frame_count = 0;
                    m_draw_count++;
                    if (m_draw_count >= m_strLength[m_text_no])
                    {
                        m_touch_next = true;
                    }
                }
            }

        }

        else if (m_push.isTouchUp(input))
        {
            // Moving past the last page sets mode 2 and queues reversed animations: the operator
            // slides back to -600, alpha goes 1 to 0, and the backdrop goes 8 to 0.
            m_text_no++;
            m_draw_count = 0;
            m_frame_count = 0;
            m_touch_next = false;
            if (m_text_no >= m_text.Count)
            {
                // m_text_no is a byte. After this clamp it equals m_text.Count, so draw's Count >
                // m_text_no test stops drawing text during the slide-out.
                m_text_no = (byte)m_text.Count;
                m_mode = 2;
                if (m_left)
                {
                    setAnimetionObject_pos(m_movePos, -200, 0, 0, FRAME, -(720 - 120), 0, 0);
                }
                else
                {
                    setAnimetionObject_pos(m_movePos, 0, 0, 0, FRAME, -(720 - 120), 0, 0);
                }
                setAnimetionObject_pos(m_movePos2, 1, 0, 0, FRAME, 0, 0, 0);
                setAnimetionObject_pos(m_movePos3, 8, 0, 0, FRAME, 0, 0, 0);

            }
        }

    }
    public void draw()
    {
        // Nothing is drawn while the start delay is running.
        if (m_wait != 0)
        {
            return;
        }

        // Queued 2D drawing is flushed and depth is cleared over the full screen before the
        // overlay is drawn.
        ValteRio2DManager.sendBuffer();
        ValteRio2DManager.clearDepth(0, 0, 720, 480, 500);

        // Setting the public m_noAlpha skips the dimming backdrop.
        if (!m_noAlpha)
        {
            ValteRio2DManager.drawSprite(string.Empty, 0, 0, 720, 480, 0, Matrix44.createTranslate(0, 0, -10), 0, 0, 0, m_movePos3.m_pos.x * 0.1f, 0, 0, 1, 1, false, false);
        }

        // The operator image is scaled 1.35 and placed at x = 191.2 plus the slide offset. At the
        // start offset of -600 that is -408.8, off the left edge.
        ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "menu/operator/ope_001.png", 0, -272, 256, 0, -10, Matrix44.createScale(1.35f, 1.35f, 1) * Matrix44.createTranslate(191.2f + m_movePos.m_pos.x, 480, 0), 1.0f / 2, 1.0f / 2, 1.0f / 2, 1, 0, 0, 1, 1, false, false);
        m_push.Pos = new Vector3(m_push.Width / 2, m_push.Height / 2, -10);
        m_push.draw();

        m_anim.m_pos.Set(0,0,-10);

        if (m_upperflag != null && m_text_no < m_upperflag.Count)
        {
            if (m_upperflag[m_text_no])
            {
                m_anim.m_pos.Set(0, -200, -10);
            }
            else
            {
                m_anim.m_pos.Set(0, 0, -10);
            }
        }

        // The balloon alpha follows the second animation, so it fades in and out with the slide.
        m_anim.color.set(1, 1, 1, m_movePos2.m_pos.x);
        m_anim.Update();
        m_anim.Draw();
        if (m_text.Count > m_text_no)
        {
            // m_draw_count limits how many characters appear. The y is 270 plus the balloon's y,
            // so raised pages draw text at 70.
            ValteRio2DManager.drawText(m_draw_count, text_lleft, 270 + m_anim.m_pos.y, -10, TextAnchor.UpperLeft, m_text[m_text_no].ToArray());
        }
    }

    public byte getTextNoNow()
    {
        return m_text_no;
    }
    /// <summary>
    /// True only in mode 9, which is reached after the slide-out or set at once by a zero wait.
    /// </summary>
    public bool getEndCheck()
    {
        if (m_mode == 9)
        {
            return true;
        }
        return false;
    }
    const float text_lleft = 95;

    /// <summary>
    /// The animation calls updateAnim, which copies its first vector into m_pos; the navi reads
    /// only x from it.
    /// </summary>
    private class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface
    {
        public ValteRio.Math.Vector3 m_pos = new ValteRio.Math.Vector3();

        public void updateAnim(ValteRioAnimetionObject obj)
        {
            m_pos = obj.getValteRioVector3(0);
        }
    }
    /// <summary>
    /// Builds a non-looping animation that starts at (px, py, pz) with one key at `frame` moving to
    /// (ex, ey, ez). It links the animation to obj and adds it to the shared manager.
    /// </summary>
    void setAnimetionObject_pos(TransObject obj, float px, float py, float pz, int frame, float ex, float ey, float ez)
    {
        ValteRioAnimetionObject anim = new ValteRioAnimetionObject(
                new Vector4(px, py, pz, 1)
                , new Vector4(0, 0, 0, 0)
                , new Vector4(1, 1, 1, 1)
                , new Vector4(0.5f, 0.5f, 0.5f, 1)
            );
        anim.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new Vector4(ex, ey, ez, 0)));
        anim.m_linkObject = obj;
        anim.isLoop = false;
        m_animManager.addObject(new ValteRioAnimObjManager.ListObject(anim, true));
        //リンクアップデート
        m_animManager.linkUpdate();
    }
}
