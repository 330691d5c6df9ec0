/*
 * Shows a number of up to three digits between a leading and a trailing symbol, sliding in from
 * the right while fading in, holding, then fading out. init() builds the digit list and starts the
 * sequence. main() advances the mode from 1 through 3 and back to 0, and draw() shows nothing in
 * mode 0.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ValteRio.Math;

public class AddtTimeObject
{
    public float m_offset = 0;

    private byte m_colorA = 0;

    private int m_mode = 0;
    
    private int m_count = 0;

    private SpriteAnimeObject m_anim = new SpriteAnimeObject();

    private List<int> m_indexs = new List<int>();

    public UnityEngine.Vector3 m_pos = new UnityEngine.Vector3();

    public AddtTimeObject()
    {
    }

    public void init(int time)
    {
        m_indexs.Clear();
        m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/btnum2.bytes");
        m_anim.ChangeSeq(0);
        m_anim.Update();

        if (time == 0)
        {
            m_colorA = 0;
            m_mode = 0;
            m_count = 0;
        }
        else
        {
            // The digits are hundreds, tens and units, and each digit doubles as the animation
            // sequence that draws it; for 45 the list is 0, 4, 5.
            m_indexs.Add(time == 0 ? 0 : time / 100);
            m_indexs.Add(time == 0 ? 0 : (time % 100) / 10);
            m_indexs.Add(time == 0 ? 0 : (time % 100) % 10);
            
            // Only leading zeros are dropped, so 45 becomes 4, 5, while 100 keeps 1, 0, 0.
            for (int i = 0; i < m_indexs.Count; i++)
            {
                if (m_indexs[i] == 0)
                {
                    m_indexs.RemoveAt(i);
                    i--;
                }
                else
                {
                    break;
                }
            }

            m_offset = 60;
            m_mode = 1;
        }
    }

    public void main()
    {
        if (m_mode == 0)
        {
            return;
        }

        if (m_mode == 1)
        {
            if (m_offset > 0)
            {
                m_offset = ValteRio.Math.Common.MAX(0, m_offset - 2);
            }

            if(m_colorA < 255)
            {
                m_colorA = (byte)ValteRio.Math.Common.MIN(255, m_colorA + 4);
            }

            // Both must finish: the slide of 60 by 2 takes 30 frames, but the fade-in by 4 takes
            // 64, so the fade decides.
            if (m_colorA >= 255 && m_offset <= 0)
            {
                m_mode = 2;
                m_count = 60;
            }
        }
        else if (m_mode == 2)
        {
            m_count = (byte)ValteRio.Math.Common.MAX(0, m_count - 1);

            if (m_count <= 0)
            {
                m_mode = 3;
            }
        }
        else if (m_mode == 3)
        {
            // Fading out by 5 from 255 takes 51 frames before mode 0 stops drawing.
            m_colorA = (byte)ValteRio.Math.Common.MAX(0, m_colorA - 5);

            if (m_colorA <= 0)
            {
                m_mode = 0;
            }
        }

        m_anim.color.A = m_colorA;
    }

    public void draw()
    {
        if(m_mode == 0)
        {
            return;
        }

        m_anim.drawSetSequenceAndTime(11, 0.0f, Matrix44.createTranslate(570 + m_offset, 462 + ValteRioSceneManager.getCameraOffset().y, -10));
        for (int i = 0; i < m_indexs.Count; i ++)
        {
            m_anim.drawSetSequenceAndTime((short)m_indexs[i], 0.0f, Matrix44.createTranslate(585 + (i * 15) + m_offset, 462 + ValteRioSceneManager.getCameraOffset().y, -10));
        }

        // Sequence 11 sits at 570 before the digits and sequence 12 after them; with two digits at
        // 585 and 600, it lands at 615.
        m_anim.drawSetSequenceAndTime(12, 0.0f, Matrix44.createTranslate(585 + (m_indexs.Count * 15) + m_offset, 462 + ValteRioSceneManager.getCameraOffset().y, -10));
    }
}
