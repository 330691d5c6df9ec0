/*
 * Draws the spinning marker shown on a selected unit. update plays a sound effect once per init
 * and moves the marker to the given point. It first shrinks the scale from 3 to 1 in steps of 0.5,
 * taking four updates, then turns it 4 degrees per update. draw renders the select texture at that
 * scale times base_scale*1.2 unless m_hide is set.
 */
using ValteRio;
using ValteRio.Math;
using UnityEngine;

class UnitSelectObject
{
    public bool m_hide = true;
    
    float dir;
    float scale = 1f;
    
    float m_x;
    float m_y;
    
	public float base_scale;
	
    public bool m_se;
    
    public UnitSelectObject()
    {
        init();
    }

    /// <summary>
    /// Calling init again restarts the shrink-in and lets the sound play on the next update.
    /// </summary>
    public void init()
    {
        this.scale = 3f;
        this.dir = 0f;
        m_se = false;
    }

    public void update(float x, float y)
    {
        if (!m_se) {
            ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(41),0);
            m_se = true;
        }

        if (this.scale > 1f)
        {
            this.scale = Common.MAX(1f, this.scale - 0.5f);
        }
        else
        {
            this.dir += 4f;
            // Subtracting 360 keeps dir in the range 0 to below 360, because it only ever rises by
            // 4.
            if (this.dir >= 360f)
            {
                this.dir -= 360f;
            }
        }

        m_x = x;
        m_y = y;
    }

    public void draw()
    {
        if(m_hide){return;}
        
        ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/select.png", -1f, -1f, 1f, 1f, 0f, Matrix44.createScale(this.base_scale * 1.2f * this.scale, this.base_scale * 1.2f * this.scale, 1f) * Matrix44.createRotationZDeg(this.dir) * Matrix44.createTranslate(m_x, m_y, 0f), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
    }
}
