/*
 * Draws its string at the inherited position through ValteRio2DManager.drawOneText, using the
 * inherited color, x and y scale, and its own text anchor.
 */
using ValteRio.Math;
using System;
using UnityEngine;

internal class ValteRioTextObject : ValteRioWindowObjectBase
{
    public TextAnchor m_anchor;

    public string m_text = string.Empty;

    public override void draw(ValteRio.Math.Vector3 scroll)
    {
        ValteRio2DManager.drawOneText(this.m_text, this.m_pos.x, this.m_pos.y, this.m_pos.z, this.m_color, this.m_scale.x, this.m_scale.y, this.m_anchor);
    }
}
