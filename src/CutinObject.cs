/*
 * Plays a short attack cut-in over one battle unit. exec steps through modes 0 to 6. Mode 0 saves
 * the camera and centres it on the unit, followed by a sound and a 60-step rising marker. A second
 * sound starts the cut-in animation, which runs until it finishes or the player touches. The saved
 * camera offset and target are then restored. getChengeMode always returns EVENT_STOP, so
 * lower-priority events are held back every frame it runs.
 */
using System;
using UnityEngine;

internal class CutinObject : EventManager.EventObjectInterface {
    private BattleUnit m_target;
    private bool m_end;
    public int m_mode;
    private float m_beferOffset;
    private int m_befoerTarget;
    private float m_animTime;
    private SpriteAnimeObject m_anim = new SpriteAnimeObject();
    public SpriteAnimeObject m_obj = new SpriteAnimeObject();
    private string m_path = string.Empty;

    public CutinObject() {
    }

    public void loadSpriteAnim() {
        m_obj.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3049_a.bytes");
        m_obj.m_pos.Set(0f, 0f, 0f);
        m_obj.m_scale.Set(1f, 1f, 1f);
        m_obj.ChangeSeq(0);
        m_obj.Update();
    }

    public void exit() {
        m_anim = null;
    }

    /// <summary>
    /// Builds the card texture path from the unit's ID under either "ship/wsl_" or "unit/msl_",
    /// depending on isShip, and loads that texture up front.
    /// </summary>
    public static CutinObject createObject(BattleUnit unit) {
        CutinObject co = new CutinObject();
        co.loadSpriteAnim();
        co.m_obj.m_pos.Set(unit.m_pos.x, unit.m_pos.y, 0f);
        co.m_obj.m_scale.Set(1f, 1f, 1f);
        co.m_obj.ChangeSeq(0);
        co.m_obj.Update();
        co.m_end = false;
        string path = unit.m_machine.m_unit.isShip() ? "ship/wsl_" + unit.m_machine.m_unit.getID() + ".png" : "unit/msl_" + unit.m_machine.m_unit.getID() + ".png";
        co.m_path = path;
        ValteRioTextureManager.load(GameResourcesRoot.TEXTURE_PATH + "card/" + co.m_path);
        co.m_target = unit;
        return co;
    }

    public bool isEnd() {
        return m_end;
    }

    public bool isActive() {
        return !m_end;
    }

    public void exec(ValteRioInput input) {
        if (m_end) {
            return;
        }
        switch (m_mode) {
            case 0:
                m_beferOffset = m_target.m_manager.m_offset;
                // Centres the camera on the unit: a unit at y 400 gives an offset of 160, clamped
                // with 480 and 0 as bounds.
                m_target.m_manager.m_offset = ValteRio.Math.Common.CLAMP(480f, 0f, m_target.m_pos.y - 240f);
                m_befoerTarget = m_target.m_manager.m_cameraTarget;
                // Target -1 makes updateCameraTarget use the raw offset rather than following a
                // unit.
                m_target.m_manager.m_cameraTarget = -1;
                m_target.m_manager.updateCameraTarget();
                m_animTime = 60f;
                m_mode = 1;
            break;
            case 1:
                ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(28), 0);
                m_mode = 2;
            break;
            case 2:
                // Counts 60 exec calls down to 0; draw uses this count to raise the marker.
                m_animTime = ValteRio.Math.Common.MAX(0f, m_animTime - 1f);
                if (m_animTime <= 0f) {
                    m_mode = 3;
                }
            break;
            case 3:
                ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(27), 0);
                m_mode = 4;
            break;
            case 4:
                m_obj.m_pos = new Vector3(m_target.m_pos.x, m_target.m_pos.y, 0f);
                m_obj.Update();
                // A touch skips the rest of the animation.
                if (m_obj.isEnd() || input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH) {
                    m_mode = 5;
                }
            break;
            case 5:
                // Restores the values saved in mode 0; skipping mode 0 would restore zeros.
                m_target.m_manager.m_offset = m_beferOffset;
                m_target.m_manager.m_cameraTarget = m_befoerTarget;
                m_target.m_manager.updateCameraTarget();
                m_end = true;
                m_mode = 6;
            break;
        }
    }

    public int getPriority() {
        return 600;
    }

    public byte getChengeMode() {
        return EventManager.EVENT_STOP;
    }

    public void draw() {
        bool beforEnable = ValteRio2DManager.getDepthEnable();
        ValteRio2DManager.setDepthEnable(false);
        if (m_mode < 3) {
            // Marker rises from the unit's y by 60 - m_animTime: 0 at the start and 60 when the
            // countdown ends. It samples 74/128 of the texture width.
            ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/tention1.png", -37f, -16f, 37f, 16f, 0f, ValteRio.Math.Matrix44.createTranslate(m_target.m_pos.x, m_target.m_pos.y - (60f - m_animTime), 0f), 1f, 1f, 1f, 1f, 0f, 0f, 74f / 128f, 1f, false, false);
        } else {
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
