/*
 * Moves the battle camera to a unit behind a full-screen fade. Each exec call advances a small
 * state machine. The overlay fades in, then the camera target and height are set and other objects
 * are hidden. The overlay then fades out, and the event optionally waits for a touch before
 * ending. While running, getChengeMode returns EVENT_STOP, so EventManager runs no lower-priority
 * event in the same frame.
 */
using System;
using UnityEngine;

internal class CameraSetEvent : EventManager.EventObjectInterface {
    protected float m_height;
    protected int m_target;
    protected int m_mode;
    protected UnitManager m_unitManager;
    protected int m_priorty;
    protected byte m_army;
    protected SpriteAnimeObject m_obj = new SpriteAnimeObject();
    /// <summary>
    /// Starts at 0.5, so fading in at 0.025 per exec takes 20 calls to reach 1.
    /// </summary>
    protected float m_alpha = 0.5f;
    protected bool m_touch_wait = true;

    public CameraSetEvent() {
    }

    /// <summary>
    /// Priority defaults to 800. When wait is false, or skip-event mode is on, the event ends right
    /// after the fade-out.
    /// </summary>
    public static CameraSetEvent createObject(UnitManager managr, float h, int target, byte army, bool wait = true, int pri = 800) {
        CameraSetEvent cse = new CameraSetEvent();
        cse.load();
        cse.m_height = h;
        cse.m_target = target;
        cse.m_unitManager = managr;
        cse.m_touch_wait = wait;
        cse.m_priorty = pri;
        cse.m_army = army;
        return cse;
    }

    public void load() {
        m_obj.LoadFromFileResouce("FrameWork/anim/touch.bytes");
        m_obj.ChangeSeq(0);
        m_obj.m_pos.Set(200f, 350f, 0f);
        m_obj.m_scale.Set(1.5f, 1.5f, 0f);
        m_obj.Update();
    }

    public bool isEnd() {
        // No case handles mode 4, so once ended exec does nothing.
        return m_mode == 4;
    }

    public bool isActive() {
        return true;
    }

    public virtual void exec(ValteRioInput input) {
        switch (m_mode) {
            case 0:
                m_alpha = ValteRio.Math.Common.MIN(1f, m_alpha + 0.025f);
                if (m_alpha >= 1f) {
                    m_mode = 1;
                }
                break;
            case 1:
                m_unitManager.m_cameraTarget = m_target;
                m_unitManager.m_cameraArmy = m_army;
                // Clamps the requested height using 480 and 0 as bounds before applying it as the
                // camera offset.
                m_unitManager.m_offset = ValteRio.Math.Common.CLAMP(480f, 0f, m_height);
                // The camera changes in mode 1, while the overlay is fully opaque, so the jump is
                // hidden.
                m_unitManager.updateCameraTarget();
                m_mode = 2;
                BattleScene.setObjectHide(true);
                break;
            case 2:
                // Fading from 1 to 0 at 0.025 per exec takes 40 calls.
                m_alpha = ValteRio.Math.Common.MAX(0f, m_alpha - 0.025f);
                if (m_alpha <= 0f) {
                    if (m_touch_wait && !BattleScene.isSkipEventMode()) {
                        m_mode = 3;
                    } else {
                        m_mode = 4;
                    }
                }
                break;
            case 3:
                // Follows the camera's vertical offset so the touch prompt stays at the same
                // screen position.
                m_obj.m_pos.Set(200f, 300f + ValteRioSceneManager.getCameraOffset().y, -1f);
                m_obj.Update();
                if (input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH) {
                    m_mode = 4;
                }
                break;
        }
    }

    public int getPriority() {
        return m_priorty;
    }

    public byte getChengeMode() {
        return (!isEnd()) ? (byte)EventManager.EVENT_STOP : (byte)EventManager.EVENT_NONE;
    }

    /// <summary>
    /// Draws even after the event ends, as long as EventManager still holds it. The previous depth
    /// setting is saved and restored around the overlay.
    /// </summary>
    public void draw() {
        bool beforEnable = ValteRio2DManager.getDepthEnable();
        ValteRio2DManager.setDepthEnable(false);
        // Overlay spans -1 to 802 horizontally and -1 to 482 vertically, is shifted by the
        // camera's y offset and uses m_alpha as opacity.
        ValteRio2DManager.drawSprite(string.Empty, -1f, -1f, 802f, 482f, -20f, ValteRio.Math.Matrix44.createTranslate(0f, ValteRioSceneManager.getCameraOffset().y, 0f), 0f, 0f, 0f, m_alpha, 0f, 0f, 0f, 0f, false, false);
        if (m_mode == 3) {
            m_obj.Draw();
        }
        ValteRio2DManager.setDepthEnable(beforEnable);
    }

    public bool isAddUnit() {
        return false;
    }

    public void update() {
    }
}
