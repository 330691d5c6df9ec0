/*
 * Describes a textured quad and draws it through ValteRio2DManager.drawSprite. createObject sets
 * the four corners from a width and height. draw passes those corners with a matrix built from the
 * inherited scale, Z rotation in degrees and position, plus the inherited RGBA color and a UV
 * rectangle.
 */
using System;
using ValteRio.Math;
using UnityEngine;

internal class ValteRioSpriteObject : ValteRioWindowObjectBase
{
    private float u1;

    private float v1;

    public UnityEngine.Vector3[] m_vector = new UnityEngine.Vector3[]
    {
        default(UnityEngine.Vector3),
        default(UnityEngine.Vector3),
        default(UnityEngine.Vector3),
        default(UnityEngine.Vector3)
    };

    /// <summary>
    /// With u1 and v1 at 0, the UV range from 0 to 1 spans the whole texture.
    /// </summary>
    private float u2 = 1f;

    private float v2 = 1f;

    public string m_textuePath = string.Empty;

    public static ValteRioSpriteObject createObject(string textpath, float width, float height)
    {
        ValteRioSpriteObject valteRioSpriteObject = new ValteRioSpriteObject();
        valteRioSpriteObject.m_textuePath = textpath;
        // Corners go origin, +x, +y, then the opposite corner. Width 4 and height 2 give (0,0),
        // (4,0), (0,2), (4,2), so the quad's local origin sits at corner 0.
        valteRioSpriteObject.m_vector[0].Set(0f, 0f, 0f);
        valteRioSpriteObject.m_vector[1].Set(width, 0f, 0f);
        valteRioSpriteObject.m_vector[2].Set(0f, height, 0f);
        valteRioSpriteObject.m_vector[3].Set(width, height, 0f);
        return valteRioSpriteObject;
    }

    public override void draw(ValteRio.Math.Vector3 scroll)
    {
        ValteRio2DManager.drawSprite(
            this.m_textuePath,
            this.m_vector[0],
            this.m_vector[1],
            this.m_vector[2],
            this.m_vector[3],
            Matrix44.createScale(this.m_scale)
            * Matrix44.createRotationZDeg(this.m_dir.z)
            * Matrix44.createTranslate(this.m_pos),
            this.m_color.r,
            this.m_color.g,
            this.m_color.b,
            this.m_color.a,
            this.u1,
            this.v1,
            this.u2,
            this.v2);
    }
}
