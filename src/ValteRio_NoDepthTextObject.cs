/*
 * Draws the text with depth disabled in ValteRio2DManager and then restores the earlier setting,
 * so objects drawn afterwards keep the caller's depth state.
 */
using UnityEngine;

//デプスを無視して描画するテキスト
public class ValteRio_NoDepthTextObject : ValteRio_TextObject
{
	public ValteRio_NoDepthTextObject(ValteRio.Math.Vector3 _pos,ValteRio.Math.Vector3 _scale,float _dir,string _text,Color _color,Vector2 _font,TextAnchor _anchor) 
        : base(_pos,_scale,_dir,_text,_color,_font,_anchor)
    {
    }

    public override void draw()
    {
        bool prev = ValteRio2DManager.getDepthEnable();
        ValteRio2DManager.setDepthEnable(false);
        base.draw();
        ValteRio2DManager.setDepthEnable(prev);
    }
}
