/*
 * Runtime animation object that owns a SpriteAnimeObject. The constructor loads the file, sets
 * speed, sequence, colour and transform, and runs one Update. main advances the animation, and
 * draw renders it with the matrix from getMatrix. The type flag chooses between a file under
 * Resource/ and a Unity resource.
 */
using UnityEngine;

//アニメーションオブジェクトクラス
public class ValteRio_AnimeObject : ValteRio_Object
{
    public SpriteAnimeObject anim;

    public ValteRio_AnimeObject(ValteRio.Math.Vector3 _pos,ValteRio.Math.Vector3 _scale,float _dir,string _path , Color _color,int index, float speed = 1,bool type = true) 
        : base(_pos,_scale,_dir)
    {
        anim = new SpriteAnimeObject();
        // true reads Resource/ plus the path from a file; false loads the path as a Unity
        // resource.
        if (type)
        {
            anim.LoadFromFile("Resource/" + _path);
        }
        else
        {
            anim.LoadFromFileResouce(_path);
        }
        anim.m_speed = speed;
        anim.ChangeSeq((short)index);
        anim.color.set(_color.r, _color.g, _color.b, _color.a);
        anim.m_pos.Set(_pos.x, _pos.y, _pos.z);
        anim.m_scale.Set(_scale.x, _scale.y, _scale.z);
        anim.m_dir.Set(0,0,_dir);

        anim.Update();
    }

    //アニメオブジェクトをアップデート
    public override void main(ValteRioInput input = null)
    {
        anim.Update();
    }

    //アニメオブジェクトを描画
    public override void draw()
    {
        anim.Draw(getMatrix());
    }

    //色を変更する
    public override void setColor(float r, float g, float b, float a)
    {
        anim.color.set(r, g, b, a);
    }

    //アニメーションが終了しているかどうか
    public override bool isEnd()
    {
        return anim.isEnd();
    }

    //アニメーションを最初から再生開始する
    public void reset()
    {
        anim.ChangeSeq((short)anim.GetSeqIndex());
    }
}
