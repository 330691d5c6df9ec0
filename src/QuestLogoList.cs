/*
 * Shows a horizontally scrollable row of quest logo toggles in a ValteRioWindowFrame, with at most
 * one selected, plus an EN_GP_Drawer placed beside the row. createObject builds one logo per id
 * and calls init, which sizes the frame and selects the first logo. Touches choose a logo through
 * frame_main, and callers set or read the choice by index with setSelect and getSellectIndex.
 */
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;

public class QuestLogoList
{
    List<QuestLogoObject> list = new List<QuestLogoObject>();

    public Vector3 pos = new Vector3(0, -100, 0);

    ValteRioWindowFrame frame;
    QuestDetailsObject.EN_GP_Drawer en_drawer = null;

    public QuestLogoList()
    {

    }
    public int indexSearch(string id)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // m_id already stores id / 1000, so ids with the same thousands group match; for
            // example, "12005" and "12001" both match m_id 12. Returns -1 when nothing matches.
            if (list[i].m_id == int.Parse(id) / 1000)
            {
                return i;
            }
        }

        return -1;
    }

    public void setSelect(int index)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].setSelect(false);
        }

        // index must be valid, so a -1 from indexSearch must not be passed. The scroll centers the
        // logo: a logo at x 425 in a 455-wide frame gives 425 - 227.5 = 197.5, then clamped to the
        // scroll range.
        list[index].setSelect(true);
        frame.m_scroll.x = Common.CLAMP(frame.WidthMax - frame.Width, 0,
            list[index].QuestLogo.pos.x - frame.Width * 0.5f);
    }

    public void init()
    {
        frame = new ValteRioWindowFrame();
        // Content width allows 107 per logo, while logos are placed 105 apart starting at x 5.
        frame.setWindowSize(455, 70, list.Count * 107, 70);
        frame.drawBackSprite = false;
        frame.drawScrollBerHeight = false;
        frame.drawScrollBerWidth = false;
        frame.addObject(new ValteRioCallBackObject(frame_main, frame_draw));

        if (list.Count > 0)
            list[0].setSelect(true);

        frame.m_pos = pos;
        en_drawer = new QuestDetailsObject.EN_GP_Drawer();

        en_drawer.init();
        en_drawer.EN_GP.pos.set(470f, -50f, 0f);
    }
    public void main(ValteRioInput input)
    {
        frame.m_pos = pos;
        // The drawer follows pos each frame, so the position set in init is replaced on the first
        // main call.
        en_drawer.EN_GP.pos.set(470f + pos.x, 3f + pos.y, 0f);
        en_drawer.main(input);
        frame.main(input);
    }
    public void draw()
    {
        frame.draw();
        en_drawer.draw();
    }
    int frame_main(ValteRioInput input)
    {
        float pos = input.getTouchPos().x - frame.m_scroll.x;
        // A touch whose x minus the horizontal scroll exceeds 550 is dropped, so no logo reacts to
        // it.
        if (pos > 550)
        {
            input = new ValteRioInput();
        }

        for (int i = 0; i < list.Count; i++)
        {
            // The first logo that reports a touch becomes the only selected one, and later logos
            // are not updated this frame.
            if (list[i].main(input) == 1)
            {
                for (int j = 0; j < list.Count; j++)
                {
                    list[j].setSelect(false);
                }

                list[i].setSelect(true);
                return 0;
            }
        }

        return 0;
    }
    void frame_draw(Vector3 scroll)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].draw();
        }


    }

    public static QuestLogoList createObject(params int[] ids)
    {
        QuestLogoList q = new QuestLogoList();

        for (int i = 0; i < ids.Length; i++)
        {
            q.list.Add(QuestLogoObject.createObject(ids[i]));
            q.list[q.list.Count - 1].setPos(5 + i * 105, 5);
        }

        q.init();

        return q;
    }

    public int getSellectIndex()
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].getSellect() == true)
            {
                return i;
            }
        }
        return -1;
    }
}
