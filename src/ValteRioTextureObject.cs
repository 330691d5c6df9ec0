//	テクスチャのみを表示
using UnityEngine;
using ValteRio.Math;
using Vector2 = UnityEngine.Vector2;

/// <summary>
/// Draws one textured quad on every update. Path, size, UV rectangle, color and pivot are public
/// fields that callers set directly.
/// </summary>
class ValteRioTextureObject : ValteRioObjectBase
{
    //	回転角度
    public float m_dir;

    //	横
    public float m_width = 100;
    //	縦
    public float m_height = 100;

	//	画像のパス
	public string m_path = string.Empty;

	//	UV
	public Rect m_uv = new Rect( 0, 0, 1, 1 );

    //	表示色
    public Color m_color;

    //	表示中心位置
    public Vector2 m_point = new Vector2();


    //	コンストラクタ
    public ValteRioTextureObject()
    {
    }

    //	描画
    public override void update()
    {
        // The quad runs from (-m_point) to (size - m_point), so m_point acts as the pivot; for
        // example, size 100x100 with point (50,50) spans -50..50. It is placed by scale, then Z
        // rotation in degrees, then translation, all taken from the transform.
        ValteRio2DManager.drawSprite(m_path, -m_point.x, -m_point.y, m_width - m_point.x, m_height - m_point.y, 0, Matrix44.createScale( base.transform.localScale.x, base.transform.localScale.y, base.transform.localScale.z) * Matrix44.createRotationZDeg( m_dir ) * Matrix44.createTranslate( base.transform.position.x, base.transform.position.y, base.transform.position.z), m_color, m_uv.x, m_uv.y, m_uv.width, m_uv.height,false,false );
    }
}
