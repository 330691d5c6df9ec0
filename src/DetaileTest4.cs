/*
 * Hosts a DetaileObject4 item or option-part panel as a scene in the GGeneObjectInterface flow.
 * The constructor only stores arguments; _init builds the panel, and _restoreAnimeStartFunc
 * rebuilds it from the same arguments, dropping the old mode and any pending press. Each _main
 * runs exec and sets m_end once endCheck is true. _returnAnimeStartFunc calls exitForcing before
 * the base, and during return or scene-out, _isInOutAnimetionEnd waits for the panel to reach END.
 */
using UnityEngine;

public class DetaileTest4 : GGeneObjectInterface
{
    DetaileObject4 obj;
    UnityEngine.Vector3 pos;
    DetaileObject4.START start;
    string id;
    DetaileObject4.DATATYPE type;
    DetaileObject4.LEFT_BUTTON b1;
    DetaileObject4.CENTER_BUTTON b2;
    DetaileObject4.RIGHT_BUTTON b3;
    DetaileObject4.Callback c1;
    DetaileObject4.Callback c2;
    DetaileObject4.Callback c3;

    public DetaileTest4(UnityEngine.Vector3 _pos,
                        DetaileObject4.START _start,
                        DetaileObject4.DATATYPE _type,
                        string _id,
                        DetaileObject4.LEFT_BUTTON _b1,
                        DetaileObject4.CENTER_BUTTON _b2,
                        DetaileObject4.RIGHT_BUTTON _b3,
                        DetaileObject4.Callback _c1,
                        DetaileObject4.Callback _c2,
                        DetaileObject4.Callback _c3)
    {
        pos = _pos;
        start = _start;
        type = _type;
        id = _id;
        b1 = _b1;
        b2 = _b2;
        b3 = _b3;
        c1 = _c1;
        c2 = _c2;
        c3 = _c3;
    }

    public override bool _isInOutAnimetionEnd()
    {
        if (m_return_end_mode || m_add_scene_out_mode)
        {
            return obj.endCheck();
        }
        return base._isInOutAnimetionEnd();
    }
    public override void _init()
    {
        // id is the panel's value string. For INDEX_ITEM it must parse as an integer, or
        // createObject throws.
        obj = DetaileObject4.createObject(pos, start, type, id, b1, b2, b3, c1, c2, c3);
    }
    public override void _main(ValteRioInput input)
    {
        obj.exec(input);

        if (obj.endCheck())
        {
            m_end = true;
        }
    }
    public override void _draw()
    {
        obj.draw();
    }

    public override void _returnAnimeStartFunc()
    {
        obj.exitForcing();
        base._returnAnimeStartFunc();
    }

    public override int getDrawState()
    {
        return 16;
    }

    public override void _restoreAnimeStartFunc()
    {
        obj = DetaileObject4.createObject(pos, start, type, id, b1, b2, b3, c1, c2, c3);
        base._restoreAnimeStartFunc();
    }

    public override string getGuidanceText()
    {
        // INDEX_OP and INDEX_ITEM each have their own label. END gives an empty string.
        if (type == DetaileObject4.DATATYPE.INDEX_OP)
        {
            return "可選配件的詳細畫面。";
        }
        else if (type == DetaileObject4.DATATYPE.INDEX_ITEM)
        {
            return "道具的詳細畫面。";
        }

        return string.Empty;
    }
}
