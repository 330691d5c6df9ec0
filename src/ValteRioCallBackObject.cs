/*
 * Lets callers supply behaviour through delegates instead of subclassing a window object.
 * touchMain hands the input to the main callback and returns its result. draw hands the scroll
 * offset to the draw callback.
 */
using ValteRio.Math;

internal class ValteRioCallBackObject : ValteRioWindowObjectBase
{
    public ValteRioCallBackObject.MainCallBack m_main;

    public ValteRioCallBackObject.DrawCallBack m_draw;

    public ValteRioCallBackObject(ValteRioCallBackObject.MainCallBack main, ValteRioCallBackObject.DrawCallBack draw)
    {
        this.m_main = main;
        this.m_draw = draw;
    }

    public override int touchMain(ValteRioInput input)
    {
        if (this.m_main != null)
        {
            return this.m_main(input);
        }
        // Without a main callback, touch handling returns 0.
        return 0;
    }

    public override void draw(Vector3 scroll)
    {
        if (this.m_draw != null)
        {
            this.m_draw(scroll);
        }
    }

    public delegate void DrawCallBack(Vector3 scroll);

    public delegate int MainCallBack(ValteRioInput input);
}
