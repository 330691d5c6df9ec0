/*
 * A menu sub-scene with two touch buttons over a background sprite, where releasing the second one
 * fades out and then pops back one scene. init creates the buttons from Texts and m_poss by
 * ListTopTable index and calls restart to start a fade-in. main waits for each fade to end before
 * it acts on m_nextIndex or reads touches. A Return release records the index and starts a
 * fade-out; the pop happens on the first main call after that fade ends. draw renders the
 * background, the buttons and finally the fader.
 */
using System;

using UnityEngine;



using ValteRio;
using ValteRio.Math;



internal class GuildWindow : MenuScene.MenuSubScene
{
    private MenuScene m_manager;
    protected FadeObject m_fader;

    // リストのトップが何が選択されるのか
    public enum ListTopTable
    {
        Guild = 0,
        Return,

        Max
    }


    public string[] Texts =
    {
        "公會",
        "回去",
    };

    public UnityEngine.Vector3[] m_poss =
    {
        new UnityEngine.Vector3(110, 120),
        new UnityEngine.Vector3(110, 400),
    };

    protected SpriteAnimeObject m_obj = new SpriteAnimeObject();
    protected ValteRioTouchButton[] m_buttonObjects = new ValteRioTouchButton[(int)ListTopTable.Max];

    private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();

    /// <summary>
    /// -1 means nothing is pending; otherwise it holds the ListTopTable value to run once the
    /// fade-out ends.
    /// </summary>
    public int m_nextIndex = -1;

    public GuildWindow( MenuScene scene )
    {
        m_manager = scene;
    }

    public override void init()
    {
        // Called first so m_fader is set before main and draw use it.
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


        m_manager.test = "公會Window畫面";

        bvy = 0;
    }

    public override void main( ValteRioInput input )
    {
        callMain( input );
    }

    public int callMain( ValteRioInput input )
    {
        m_fader.main();
        // Input is skipped until the current fade ends, which blocks a repeat tap from restarting
        // the fade-out.
        if ( !m_fader.isEnd() ) return 0;
        if ( m_nextIndex != -1 )
        {
            switch ( m_nextIndex )
            {
                case 0:
                    break;
                case 1:
                    {
                        m_manager.popScene( 1 );
                    }
                    break;
            }
            // Reset so the pop runs only once.
            m_nextIndex = -1;
        }

        if ( input.isTouch( 0 ) )
        {
            for ( int i = 0; i < (int)ListTopTable.Max; ++i )
            {
                // Only Return is checked; a release on the Guild button is not acted on.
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
        // Drawn last so the fade overlays the buttons.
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
