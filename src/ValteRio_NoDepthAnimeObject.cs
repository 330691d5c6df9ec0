/*
 * Draws the animation with depth disabled in ValteRio2DManager and then restores the earlier
 * setting. Unlike in ValteRio_ReAnimeObject, speed and type have no defaults, so all eight
 * arguments must be given.
 */
using UnityEngine;

//デプスを無視して描画するアニメーションクラス
public class ValteRio_NoDepthAnimeObject : ValteRio_AnimeObject
{
	public ValteRio_NoDepthAnimeObject(ValteRio.Math.Vector3 _pos,ValteRio.Math.Vector3 _scale,float _dir,string _path , Color _color, int index, float speed,bool type) 
        : base(_pos,_scale,_dir,_path,_color,index,speed,type)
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
