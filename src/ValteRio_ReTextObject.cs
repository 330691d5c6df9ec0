/*
 * Draws the text with ValteRio2DManager's depth reversed and then restores the earlier flag, so
 * only this object's draw sees the reversal.
 */
using UnityEngine;

//デプスを反転して描画する文字オブジェクト
public class ValteRio_ReTextObject : ValteRio_TextObject
{
	public ValteRio_ReTextObject(ValteRio.Math.Vector3 _pos,ValteRio.Math.Vector3 _scale,float _dir,string _text,Color _color,Vector2 _font,TextAnchor _anchor) 
        : base(_pos,_scale,_dir,_text,_color,_font,_anchor)
    {
    }

    public override void draw()
    {
        bool prev = ValteRio2DManager.getDepthReverse();
        ValteRio2DManager.setDepthReverse(true);
        base.draw();
        ValteRio2DManager.setDepthReverse(prev);
    }
}
