/*
 * Draws the animation with ValteRio2DManager's depth reversed, then restores the earlier setting.
 * speed and type default to 1 and true, as in the base class.
 */
using UnityEngine;

//デプスの向きを反対にしたアニメーションクラス
public class ValteRio_ReAnimeObject : ValteRio_AnimeObject
{
	public ValteRio_ReAnimeObject(ValteRio.Math.Vector3 _pos,ValteRio.Math.Vector3 _scale,float _dir,string _path , Color _color, int index, float speed = 1,bool type = true) 
        : base(_pos,_scale,_dir,_path,_color,index,speed,type)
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
