/*
 * Slides a window horizontally. enter or exit installs an animation step in m_ioAnim, and update
 * runs that step once per call, clearing it when it reports completion. draw shifts the shared 2D
 * draw offset by the current slide, calls the stored drawer, then assigns the saved base back.
 */
using System;

using ValteRio;
using ValteRio.Math;

/**
 * アニメの制御が可能なウィンドウクラス
 */
public class MovingWindow
{
    /**
     * アニメの長さ [flame]
     */
    private const int ANIM_LENGTH = 30;

    /// <summary>
    /// 処理実行のためのアクション
    /// </summary>
    private Func<bool> m_ioAnim;

    /// <summary>
    /// ウィンドウが閉じているか
    /// </summary>
    private bool m_closed = false;

    private Action m_drawer = () => { };
    private Vector2 m_animOffset = new Vector2( 0, 0 );

    /**
     * 毎更新処理
     */
    public bool update()
    {
        // m_ioAnim is cleared after finishing, so update returns true only on the call that
        // completes the animation.
        if (null != m_ioAnim && m_ioAnim())
        {
            m_ioAnim = null;

            return true;
        }

        return false;
    }

    /**
     * アニメの有無
     */
    public bool isAnimated()
    {
        return null != m_ioAnim;
    }

    public bool isClosed()
    {
        return this.m_closed;
    }

    /**
     * ウィンドウのエンター
     */
    public void enter( Action drawer )
    {
        this.m_closed = false;

        this.m_animOffset.copy( 720f, 0 );

        this.m_drawer = drawer;

        this.m_ioAnim = this.animEnter;
    }

    /**
     * ウィンドウのイグジット
     */
    public void exit()
    {
        this.m_closed = false;

        this.m_ioAnim = this.animExit;
    }

    /**
     * 描画
     */
    public void draw()
    {
        Vector3 basePos = ValteRio2DManager.m_drawOffset;

        ValteRio2DManager.m_drawOffset.copy( basePos.x + this.m_animOffset.x, basePos.y + this.m_animOffset.y, 0 );

        this.m_drawer();

        ValteRio2DManager.m_drawOffset = basePos;
    }

    private bool animEnter()
    {
        //移動式
        m_animOffset.x = ( m_animOffset.x + 180 ) * 0.95f + -180;

        if (m_animOffset.x < 0)
        {
            m_animOffset.x = 0;

            return true;
        }

        return false;
    }

    private bool animExit()
    {
        //移動式
        m_animOffset.x = ( m_animOffset.x + 180 ) * 1.05f + -180;

        if (m_animOffset.x > 720f)
        {
            m_animOffset.x = 720f;

            this.m_closed = true;

            return true;
        }

        return false;
    }
}
