/*
 * Runtime text object that holds the text, colour, font size and anchor given to its constructor.
 * draw passes them, with the position from getPos, to ValteRio2DManager.drawText. setColor changes
 * only the colour.
 */
using UnityEngine;

//文字表示用オブジェクトクラス
public class ValteRio_TextObject : ValteRio_Object
{
    public string text = string.Empty;
    public Color color;
    public Vector2 font;
    public TextAnchor anchor;

    public ValteRio_TextObject(ValteRio.Math.Vector3 _pos,ValteRio.Math.Vector3 _scale,float _dir,string _text,Color _color,Vector2 _font,TextAnchor _anchor) 
        : base(_pos,_scale,_dir)
    {
        text = _text;
        color = _color;
        font = _font;
        anchor = _anchor;
    }

    //描画用関数
    public override void draw()
    {
        // Only the position is taken from the object; font is passed as given, without the
        // object's scale or angle.
        ValteRio.Math.Vector3 p = getPos();
        ValteRio2DManager.drawText(text, p.x,p.y,p.z, color, font.x, font.y, anchor);
    }

    //色を変更する
    public override void setColor(float r, float g, float b, float a)
    {
        color.r = r;
        color.g = g;
        color.b = b;
        color.a = a;
    }
}
