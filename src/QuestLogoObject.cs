/*
 * One selectable quest logo button, made of a red toggle base, a lit overlay shown only while
 * selected, a scaled logo sprite and a hexagonal touch area, all parented to QuestLogo.
 * createObject takes a quest id, keeps its thousands group and picks the logo texture from it.
 * main reports a touch release by returning 1 and playing a sound, but leaves changing the
 * selection to the owning list.
 */
using ValteRio;
using ValteRio.Math;

public class QuestLogoObject
{


    public bool ql_select_flag = false;

    /// <summary>
    /// Holds the id divided by 1000, not the full quest id; QuestLogoList.indexSearch compares
    /// against this value.
    /// </summary>
    public int m_id;

    public ValteRio_Object QuestLogo = new ValteRio_Object(
        new Vector3(200, 200, 0),
        new Vector3(1, 1, 1),
        0
    );

    public ValteRio_AnimeObject ql_base = new ValteRio_AnimeObject(
        new Vector3(0, 0, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        (int)Anime.TOGGLE_138_RED_OFF,
        1.0f, true);

    public ValteRio_AnimeObject ql_base_sellect = new ValteRio_AnimeObject(
        new Vector3(0, 0, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        (int)Anime.TOGGLE_138_RED_ON,
        1.0f, true);

    /// <summary>
    /// The default path is replaced in createObject. The sprite is scaled to 0.35 of its 216x96
    /// size.
    /// </summary>
    public ValteRio_Sprite ql_logo = new ValteRio_Sprite(new Vector3(48, 28, 0), new Vector3(0.35f, 0.35f, 1),
                                                                            0, "tex/logo/logo_01.png", 216.0f, 96.0f, new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), new UnityEngine.Vector2(108, 48), new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(1, 1.0f), true);
    public ValteRio_UnityTouchState ql_touch_state = new ValteRio_UnityTouchState(
            new Vector3(0, 0
                , 0)
            ,
        new Vector3(1, 1, 1), 0,
        new UnityEngine.Vector2(50, 30),
        -1,
        new UnityEngine.Vector2(12, 0),
        new UnityEngine.Vector2(85, 0),
        new UnityEngine.Vector2(98, 30),
        new UnityEngine.Vector2(85, 58),
        new UnityEngine.Vector2(12, 58),
        new UnityEngine.Vector2(0, 30)
    );

    public QuestLogoObject()
    {
    }
    public void init()
    {
        // Overlay, logo and touch area sit under ql_base, so setPos on QuestLogo moves all of them
        // together.
        ql_base.root = QuestLogo;

        ql_base_sellect.root = ql_base;
        ql_logo.root = ql_base;
        ql_touch_state.root = ql_base;
    }
    public int main(ValteRioInput input)
    {
        ql_base.main(null);
        if (ql_select_flag == true)
        {
            ql_base_sellect.main(null);
        }
        // Returns 1 on touch release; selection is changed by the caller through setSelect.
        if (ql_touch_state.isTouchUp(input) == true)
        {
            ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
            return 1;
        }
        return 0;
    }
    public void draw()
    {
        // The selected overlay is drawn over the base, and the logo is drawn on top of both.
        ql_base.draw();
        if (ql_select_flag == true)
        {
            ql_base_sellect.draw();
        }
        ql_logo.draw();
    }

    public void setSelect(bool f)
    {
        ql_select_flag = f;
    }

    public bool getSellect()
    {
        return ql_select_flag;
    }

    public static QuestLogoObject createObject(int id)
    {
        QuestLogoObject q = new QuestLogoObject();
        // The group number is zero-padded to two digits for the file name; for example, id 3005
        // gives "logo_03.png" and 12005 gives "logo_12.png".
        q.m_id = id / 1000;
        string file = string.Format("{0:00}", (id / 1000));
        q.ql_logo.path = GameResourcesRoot.TEXTURE_PATH + "logo/logo_" + file + ".png";

        q.init();

        return q;
    }

    public void setPos(float x, float y)
    {
        QuestLogo.pos.set(x, y, 0.0f);
    }
}
