/*
 * A timed battle effect that plays a sound once, then draws a sprite at a target unit with a
 * vertical offset that shrinks to zero, and finally flags itself finished. createObject binds the
 * unit, and update steps a mode counter while counting down m_animTime. draw reads that same
 * m_animTime to place the sprite, so the two methods share the timer.
 */
using ValteRio;
using ValteRio.Math;
internal class TensionDown : BattleObject {
    private BattleUnit m_target;
    private bool m_end;
    public int m_mode;
    private float m_beferOffset;
    private int m_befoerTarget;
    private float m_animTime;
    public TensionDown() {
    }
    public static TensionDown createObject(BattleUnit unit) {
        TensionDown obj = new TensionDown();
        obj.m_end = false;
        obj.m_target = unit;
        return obj;
    }
    public bool isEnd() {
        return m_end;
    }
    public bool isActive() {
        return !m_end;
    }
    public void update() {
        if (m_end) {
            return;
        }
        // A fresh object ends on its 63rd call: call 1 sets the timer to 60, call 2 plays the
        // sound, calls 3 to 62 count down to 0, and call 63 sets m_end.
        switch (m_mode) {
        case 0:
            m_animTime = 60f;
            m_mode = 1;
            break;
        case 1:
            ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(29), 0);
            m_mode = 2;
            break;
        case 2:
            m_animTime = ValteRio.Math.Common.MAX(0f, m_animTime - 1f);
            if (m_animTime <= 0f) {
                m_mode = 3;
            }
            break;
        case 3:
            m_end = true;
            m_mode = 4;
            break;
        }
    }
    public void draw() {
        // Nothing is drawn while the unit is repairing or at zero HP.
        if (m_target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR || m_target.m_nowHP <= 0) {
            return;
        }
        bool depthEnable = ValteRio2DManager.getDepthEnable();
        // Depth testing is turned off for this sprite and the caller's setting is restored after
        // it.
        ValteRio2DManager.setDepthEnable(false);
        ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/tention2.png", -37f, -16f, 37f, 16f, 0f, ValteRio.Math.Matrix44.createTranslate(m_target.m_pos.x, m_target.m_pos.y - m_animTime, 0f), 1f, 1f, 1f, 1f, 0f, 0f, 0.578125f, 1f, false, false);
        ValteRio2DManager.setDepthEnable(depthEnable);
    }
    public BattleUnit getUnit() {
        return null;
    }
    public virtual void setLink(BattleObject obj) {
    }
    public virtual void linkHitEffect() {
    }
    public bool isFirst() {
        return false;
    }
    public bool update_wait() {
        return false;
    }
}
