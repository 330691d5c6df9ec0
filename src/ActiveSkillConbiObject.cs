/*
 * Shows a sliding column of skill rows for a chosen set of battle units, with a title sprite, and
 * reports when the column has slid away. The constructor turns each selected unit's character ID
 * and skill name into a row. main() moves the shared horizontal offset according to the m_inAnim,
 * m_inAnim2 and m_pause flags, which are set from outside. draw() renders every row and the title
 * at that offset, and isEnd() turns true once m_inAnim is cleared and the offset reaches 720.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ValteRio.Math;

/// <summary>
/// 能動スキルの組み合わせ
/// </summary>
public class ActiveSkillConbiObject
{
    /// <summary>
    /// 移動速度
    /// </summary>
    private const int SPEED = 10;

    /// <summary>
    /// 表示スキル１つのサイズ
    /// </summary>
    private const int SIZE = 38;

    /// <summary>
    /// 登録されるオブジェクト
    /// </summary>
    private SpriteAnimeObject m_window = new SpriteAnimeObject();

    /// <summary>
    /// 表示位置
    /// </summary>
    private float m_anim_offset = 0;

    /// <summary>
    /// タイトル
    /// </summary>
    private SpriteAnimeObject m_title = new SpriteAnimeObject();

    /// <summary>
    /// 止まっている時のタイトル
    /// </summary>
    private SpriteAnimeObject m_title2 = new SpriteAnimeObject();

    public bool m_pause = false;

    private class SkillObject
    {
        public int m_id = 0;

        public string m_skill_name = String.Empty;

        public void draw(SpriteAnimeObject anim, float x, float y)
        {
            // Only IDs strictly between 40000000 and 50000000 draw anything, so a row whose lookup
            // failed keeps ID 0 and stays invisible.
            if (this.m_id > 40000000 && this.m_id < 50000000 &&
                anim != null && anim.m_player != null)
            {
                // The window frame sits just right of the 38-pixel thumbnail; SIZE / 2 is integer
                // division, giving 19, so the frame is 15 below the row top.
                anim.drawSetSequenceAndTime(1, 0.0f, Matrix44.createTranslate(x + SIZE, y + (SIZE / 2) - 4, 0.0f));

                ValteRio2DManager.drawSprite(GameParameter.createCharaThumbnailPath(m_id),
                                        0, 0, SIZE, SIZE,
                                        0,
                                        Matrix44.createTranslate(x, y, 0),
                                        0.5f, 0.5f, 0.5f,
                                        1,
                                        0, 0, 1, 1);

                float size = ValteRio2DManager.getStringSafeSize_Width(m_skill_name, 11, 285);
                ValteRio2DManager.drawText(m_skill_name, x + SIZE + 5, y + (SIZE / 2) - 3, 0,
                                       new Color(1, 1, 1), size, 11, TextAnchor.UpperLeft);
            }
        }
    }

    private List<SkillObject> m_list = new List<SkillObject>();

    public bool m_inAnim = true;

    public bool m_inAnim2 = true;

    public bool m_start = true;

    public ActiveSkillConbiObject(List<BattleUnit> units, List<int> select)
    {
        m_window.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
        m_window.ChangeSeq(1);

        m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
        m_title.ChangeSeq(44);

        m_title2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
        m_title2.ChangeSeq(2);

        // Each entry of select is an index into units, so rows follow the order of select rather
        // than the order of units.
        for (int i = 0; i < select.Count; i++)
        {
            SkillObject o = new SkillObject();
            // A failed lookup is logged and the row is still added with its defaults, which keeps
            // row positions aligned with select.
            try
            {
                o.m_id = units[select[i]].m_machine.m_chara.getID();
                o.m_skill_name = CharaSkillData.charaSkill[(int)units[select[i]].m_machine.m_chara.getSkill().id, 0];
            }
            catch (Exception e)
            {
                ValteRioDebugLogSystem.debugLog(e);
            }
            m_list.Add(o);
        }

        // The offset starts at 0, so the first main() call with these flags and m_pause unset
        // clamps it straight to 682.
        m_inAnim = true;
        m_inAnim2 = false;
        m_start = true;
    }

    public bool isEnd()
    {
        if (!m_inAnim)
        {
            if (m_anim_offset >= 720)
            {
                ValteRioDebugLogSystem.debugLog("技能組合結束");
                return true;
            }
            return false;
        }
        return false;
    }

    public void main()
    {
        if (!m_inAnim2)//スキル名の描画
        {
            if(m_inAnim)
            {
                // Still paused after the rows were shown (m_inAnim2 cleared), it moves right 33.5 per
                // frame from 385 back to 682 in about nine frames; otherwise it drifts back toward 682
                // by 5 per frame.
                if (m_pause && m_anim_offset < 682)
                {
                    m_anim_offset = ValteRio.Math.Common.CLAMP(682, 385, m_anim_offset + SPEED * 3.35f);
                }
                else
                {
                    m_anim_offset = ValteRio.Math.Common.CLAMP(720, 682, m_anim_offset - (SPEED / 2.0f));
                }
            }
            else
            {
                // Once m_inAnim is cleared, the column moves right 5 per frame; from 682 it takes
                // 8 frames to reach 720, where isEnd() turns true and draw() stops.
                m_anim_offset = ValteRio.Math.Common.CLAMP(720, 682, m_anim_offset + (SPEED / 2.0f));
            }
        }
        else
        {
            // While m_inAnim2 is set, the column slides left 33.5 per frame and covers 682 down to
            // its stop at 385 in 9 frames.
            m_anim_offset = ValteRio.Math.Common.CLAMP(720, 385, m_anim_offset - SPEED * 3.35f);
        }
    }

    public void draw()
    {
        if (m_anim_offset >= 720)
        {
            return;
        }

        for (int i = 0; i < m_list.Count; i++)
        {
            // Rows stack upward: row 0 is 326 below the camera offset and row 8 is 22 below it,
            // one SIZE of 38 apart.
            m_list[i].draw(m_window, m_anim_offset, ValteRioSceneManager.getCameraOffset().y + 22 + ((8 - i) * SIZE));
        }

        // Unpaused, the title follows the column 52 to its left; paused, a second title replaces
        // it at a fixed x of 380.
        if (!m_pause)
        {
            m_title.m_pos.Set(m_anim_offset - 52, ValteRioSceneManager.getCameraOffset().y + 60 + 304 + 4, 0);
            m_title.Update();
            m_title.Draw();
        }
        else
        {
            m_title2.m_pos.Set(380, ValteRioSceneManager.getCameraOffset().y + 60 + 304 + 10, 0);
            m_title2.Update();
            m_title2.Draw();
        }
    }
}
