/*
 * Builds a vertically scrolling list of quest entries inside a ValteRioWindowFrame and routes
 * input and drawing to them through frame callbacks. setup or createObject fills the list and then
 * calls init, which creates the frame, so main and draw need one of them first. While any entry is
 * waiting or has a pending scene change, the frame receives an empty input, blocking further
 * touches. Callers poll isWaitInput and isNextScene, pass the server result to nextScene, and can
 * scroll to a quest with setQuestOffset.
 */
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;
using static PrilaLio.GameConnectProt;


public class QuestList
{
    List<QuestOneObject> list = new List<QuestOneObject>();

    List<stage_info_base_param> m_param;
    public Vector3 pos = new Vector3(720, 90, 0);

    ValteRioWindowFrame frame;
    /// <summary>
    /// Content height used by init. It is computed in setup; createObject leaves it at 0.
    /// </summary>
    float m_height;

    public QuestList()
    {
    }
    public void init()
    {
        frame = new ValteRioWindowFrame();
        // The visible area is 470x380 and the content height is m_height. The vertical scroll bar
        // is drawn only when HeightMax differs from Height.
        frame.setWindowSize(470, 380, 470, m_height);
        frame.drawBackSprite = false;
        frame.drawScrollBerWidth = false;
        frame.drawScrollBerHeight = (frame.HeightMax == frame.Height) ? false : true;
        frame.addObject(new ValteRioCallBackObject(frame_main, frame_draw));
        frame.m_pos = pos;
    }
    public void main(ValteRioInput input)
    {
        frame.m_pos = pos;

        // Input is blocked while any entry waits or is about to change scene, so a second quest
        // cannot be started meanwhile.
        bool flag = false;

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isWait() == true)
            {
                flag = true;
                break;
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isNextScene() == true)
            {
                flag = true;
                break;
            }
        }

        frame.main((flag == true) ? new ValteRioInput() : input);
    }
    public void draw()
    {
        frame.draw();
    }
    int frame_main(ValteRioInput input)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].main(input);
        }

        return 0;
    }
    void frame_draw(Vector3 scroll)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].draw(0);
        }
    }

    public bool isWaitInput()
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isWait() == true)
            {
                return true;
            }
        }
        return false;
    }

    public bool isNextScene()
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isNextScene() == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only the first entry with a pending scene change receives p.
    /// </summary>
    public void nextScene(get_quest_player_num_R p)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isNextScene() == true)
            {
                list[i].nextScene(p);
                break;
            }
        }
    }

    public void setup(stage_info_base_param[] param, bool[] clear, bool[] news, bool[] open, string[] str, bool[] hard_clear)
    {
        m_param = new List<stage_info_base_param>();
        list.Clear();
        float pos_h = 0;



        for (int i = 0; i < param.Length; i++)
        {
            // The quest id string must parse as an int, and its last three digits become the
            // number shown; for example, "12005" gives 5. Every array must be at least as long as
            // param.
            list.Add(QuestOneObject.createObject(
                param[i].name,
                int.Parse(param[i].id) % 1000,
                clear[i],
                news[i],
                open[i],
                str[i], param[i].en,
                param[i]
                , hard_clear[i]
                , false
            ));
            list[list.Count - 1].QuestObject.pos.x += 60;
            list[list.Count - 1].QuestObject.pos.y += pos_h;

            // Rows stack by 60 plus each entry's extra offset. For example, offsets 0, 20 and 0
            // give y = 0, 60 and 140, with pos_h ending at 200 and m_height at 260.
            pos_h += 60 + list[list.Count - 1].getAddOffset();
        }

        m_height = pos_h + 60;

        init();
    }

    public static QuestList createObject(stage_info_base_param[] param, bool[] clear, bool[] news, bool[] open, string[] str, bool[] hard_clear)
    {
        QuestList q = new QuestList();
        q.m_param = new List<stage_info_base_param>();
        for (int i = 0; i < param.Length; i++)
        {
            q.list.Add(QuestOneObject.createObject(
                param[i].name,
                int.Parse(param[i].id) % 1000,
                clear[i],
                news[i],
                open[i],
                str[i], param[i].en,
                param[i]
                , hard_clear[i]
                , false
            ));
            // This path spaces rows by a fixed 40 with no extra offsets and shifts them 65 to the
            // right.
            q.list[q.list.Count - 1].QuestObject.pos.x += 65;
            q.list[q.list.Count - 1].QuestObject.pos.y += i * 40;
        }
        q.init();

        return q;
    }

    public static QuestList createObject()
    {

        // Sample data: twenty entries with ids "99000" to "99019", which % 1000 turns into 0 to
        // 19. All are cleared and open, not new or hard-cleared, and their str values are null.
        stage_info_base_param[] param = new stage_info_base_param[]{
				new stage_info_base_param(), new stage_info_base_param(), new stage_info_base_param(),
				new stage_info_base_param(), new stage_info_base_param(), new stage_info_base_param(),
                new stage_info_base_param(), new stage_info_base_param(), new stage_info_base_param(),
				new stage_info_base_param(), new stage_info_base_param(), new stage_info_base_param(),
				new stage_info_base_param(), new stage_info_base_param(), new stage_info_base_param(),
				new stage_info_base_param(), new stage_info_base_param(), new stage_info_base_param(),
				new stage_info_base_param(), new stage_info_base_param(),
			};

        for (int i = 0; i < param.Length; i++)
        {
            param[i].name = "關卡名：" + i;
            param[i].id = "990" + string.Format("{0:00}", i);
        }

        int max = param.Length;
        bool[] clear = new bool[max];
        bool[] news = new bool[max];
        bool[] open = new bool[max];
        string[] str = new string[max];
        bool[] hard = new bool[max];

        for (int i = 0; i < max; i++)
        {
            clear[i] = true;
            news[i] = false;
            open[i] = true;
            hard[i] = false;
        }

        return createObject(param, clear, news, open, str, hard);
    }


    public QuestOneObject getQuestInfo(string id)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].quest.id == id)
                return list[i];
        }
        return null;
    }

    /// <summary>
    /// Adds up the heights of the rows above the matching quest, using the same 60-plus-offset rule
    /// as setup. If the id is not found, the sum covers every row.
    /// </summary>
    public void setQuestOffset(string id)
    {
        float pos = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].quest.id == id)
                break;

            pos += 60 + list[i].getAddOffset();
        }
        // The scroll is passed through Common.CLAMP with 0 and HeightMax - Height as bounds, so it
        // stays within the scrollable range.
        frame.m_scroll.y = Common.CLAMP(frame.HeightMax - frame.Height, 0, pos);
    }

}
