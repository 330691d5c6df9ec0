/*
 * A menu sub-scene that shows three touch buttons over a background sprite and goes back one scene
 * when the third button is released. init builds the buttons from the parallel Texts and m_poss
 * arrays, indexed by ListTopTable, and calls restart, which starts a fade-in. Each main call
 * advances the fader and ignores input until the fade ends. A release on Return stores its index
 * in m_nextIndex and starts a fade-out, and once that fade ends the stored index pops the scene.
 * draw paints the background, then the buttons, then the fader on top.
 */
using System;

using UnityEngine;



using ValteRio;
using ValteRio.Math;



internal class GashaponWindow : MenuScene.MenuSubScene
{
    private MenuScene m_manager;
    protected FadeObject m_fader;

    // リストのトップが何が選択されるのか
    public enum ListTopTable
    {
        Select = 0,
        BuyMoney,
        Return,

        Max
    }


    public string[] Texts =
    {
        "選擇轉蛋",
        "購入ＣＡＰＩＴＡＬ",
        "回去",
    };

    public UnityEngine.Vector3[] m_poss =
    {
        new UnityEngine.Vector3(110, 120),
        new UnityEngine.Vector3(310, 120),
        new UnityEngine.Vector3(110, 400),
    };

    protected SpriteAnimeObject m_obj = new SpriteAnimeObject();
    protected ValteRioTouchButton[] m_buttonObjects = new ValteRioTouchButton[(int)ListTopTable.Max];

    private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();

    /// <summary>
    /// -1 means no pending choice; any other value is a ListTopTable index waiting for the fade-out
    /// to finish before it is acted on.
    /// </summary>
    public int m_nextIndex = -1;

    public GashaponWindow( MenuScene scene )
    {
        m_manager = scene;
    }

    public override void init()
    {
        // restart runs first so m_fader exists before main or draw call into it.
        this.restart();

        ValteRio2DManager.loadTexture( GameResourcesRoot.TEXTURE_PATH + "tit_bg1.png" );
        for ( int i = 0; i < (int)ListTopTable.Max; ++i )
        {
            m_buttonObjects[i] = new ValteRioTouchButton();
            m_buttonObjects[i].Text = Texts[i];
            m_buttonObjects[i].Width = 180.0f;
            m_buttonObjects[i].Height = 100.0f;
            m_buttonObjects[i].Pos = m_poss[i];
        }

        bvy = 0;

    }

    public override void restart()
    {
        m_fader = FadeObject.createObject( FadeObject.FADE_TYPE_IN, 30, 0, 0, 0 );


        m_manager.test = "轉蛋ポンWindow畫面";

        bvy = 0;
    }

    public override void main( ValteRioInput input )
    {
        callMain( input );
    }

    public int callMain( ValteRioInput input )
    {
        m_fader.main();
        // While any fade is running, this returns before touching input, so a second tap cannot
        // start another fade or overwrite m_nextIndex.
        if ( !m_fader.isEnd() ) return 0;
        if ( m_nextIndex != -1 )
        {
            switch ( m_nextIndex )
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    {
                        m_manager.popScene( 1 );
                    }
                    break;
            }
            // Clearing the index after acting makes the pop happen once, not on every later frame.
            m_nextIndex = -1;
        }

        if ( input.isTouch( 0 ) )
        {
            for ( int i = 0; i < (int)ListTopTable.Max; ++i )
            {
                // Only the Return button is tested, so releases on the other buttons leave
                // m_nextIndex at -1.
                if ( i == (int)ListTopTable.Return &&
                    m_buttonObjects[i].isTouchUp( input ) )
                {
                    m_nextIndex = i;

                    m_fader = FadeObject.createObject( FadeObject.FADE_TYPE_OUT, 30, 0, 0, 0 );
                    break;
                }
            }
        }

        return 0;
    }

    public override void fiexdMain()
    {
    }

    public override void draw()
    {
        this.drawMain( new ValteRio.Math.Vector3( 0, 0, 0 ) );
        // The fader is drawn after the buttons so the fade covers the whole screen.
        m_fader.draw();
    }

    public void drawMain( ValteRio.Math.Vector3 scroll )
    {
        ValteRio2DManager.drawSprite( GameResourcesRoot.TEXTURE_PATH + "tit_bg1.png", -1.0f, -3.0f, 800.0f, 480.0f, 10.0f,
                                            Matrix44.createTranslate( 0, 0, 0 ), 0.5f, 0.5f, 0.5f, 1, 0, 0, 0.859375f, 1, false, false );

        for ( int i = 0; i < (int)ListTopTable.Max; ++i )
        {
            m_buttonObjects[i].draw();
        }

    }

    public override void exit()
    {
    }
}
