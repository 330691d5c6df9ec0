/*
 * Runs the shop's top menu as a MenuScene sub-scene. init builds four touch buttons and two title
 * animations. main forwards input to callMain unless a touch effect is still playing. callMain
 * turns a button release or the back key into m_nextIndex, and acts on it at the start of a later
 * call by pushing a sub-scene or popping this one. A selection therefore takes effect no sooner
 * than the next call, and for buttons other than Return the touch effect also blocks it until the
 * effect ends.
 */
using System;
using UnityEngine;
using ValteRio;
using ValteRio.Math;
using Vector3 = UnityEngine.Vector3;

/**
 * ショップメインメニュー
 */
class ShopWindow : MenuScene.MenuSubScene
{
    private MenuScene m_manager;

    private SpriteAnimeObject m_touch_button_anim;

    /// <summary>
    /// init replaces both entries; drawMain skips any that are null.
    /// </summary>
    private SpriteAnimeObject[] m_titleAnimObj = new SpriteAnimeObject[]{ new SpriteAnimeObject(), new SpriteAnimeObject() };

    // ボタンオブジェクト
    protected ValteRioTouchButton[] m_buttonObjects = new ValteRioTouchButton[ListTopTable.Max.GetHashCode()];

    // ボタンの座標
    public Vector3[] m_poss = { new Vector3( 80f, 85f, 0.0f ), new Vector3( 80f, 205f, 0.0f ), new Vector3( 80f, 325f, 0.0f ), new Vector3( 625f, 360f, 0.0f ) };

    // 表示するテキスト
    public String[] Texts = { "GP購入", "道具購入", "交換所", "回去" };

    // 次のシーンへの遷移番号
    public int m_nextIndex = -1;

    /// <summary>
    /// Entry order indexes m_buttonObjects, m_poss and Texts, and matches the case values in
    /// callMain; GetHashCode on this int-based enum returns the underlying value, so Max gives the
    /// button count of 4.
    /// </summary>
    public enum ListTopTable {
        BuyMoney,
        BuyItem,
        Exchange,
        Return,
        Max
    }

    //--------------------------------------
    //コンストラクタ
    public ShopWindow( MenuScene scene){
        m_manager = scene;
    }

    //--------------------------------------
    //初期化
    public override void init()
    {
        // restart sets the manager's message text and resets bvy without touching the buttons, so
        // calling it before they are built works.
        restart();
        
        // ボタン作成
        for( int i = 0; i < ListTopTable.Max.GetHashCode(); i++ ){
                     m_buttonObjects[i] = new ValteRioTouchButton();
            m_buttonObjects[i].Text = Texts[i];
            // These are the defaults for the three list buttons; the Return button overrides them
            // to 80 by 80 below.
            m_buttonObjects[i].Width = 460; 
            m_buttonObjects[i].Height = 88; 
            m_buttonObjects[i].Pos = m_poss[i];
            m_buttonObjects[i].m_touchSe = TouchButtonSE.MAIN_MENU;
        }
        
        // 買う
        SpriteAnimeObject anim1 = new SpriteAnimeObject();
        anim1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop.bytes");
        anim1.ChangeSeq( 0 );
        // Each button loads its own animation object from the file and selects its own sequence
        // rather than sharing one.
        m_buttonObjects[(int)ListTopTable.BuyMoney].setSpriteAnime(anim1, 0,0,false,false);
        m_buttonObjects[(int)ListTopTable.BuyMoney].noTouchIndex = (short)ListTopTable.BuyMoney;
        m_buttonObjects[(int)ListTopTable.BuyMoney].onTouchIndex = (short)ListTopTable.BuyMoney;
        
        // 道具
        SpriteAnimeObject anim2 = new SpriteAnimeObject();
        anim2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop.bytes");
        anim2.ChangeSeq( 1 );
        m_buttonObjects[(int)ListTopTable.BuyItem].setSpriteAnime(anim2, 0,0,false,false);
        m_buttonObjects[(int)ListTopTable.BuyItem].noTouchIndex = (short)ListTopTable.BuyItem;
        m_buttonObjects[(int)ListTopTable.BuyItem].onTouchIndex = (short)ListTopTable.BuyItem;

        // 交換所
        SpriteAnimeObject anim3 = new SpriteAnimeObject();
        anim3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop.bytes");
        anim3.ChangeSeq( 11 );
        m_buttonObjects[(int)ListTopTable.Exchange].setSpriteAnime(anim3, 0,0,false,false);
        // Exchange uses sequence 11 and touch indices of 1, not its enum value of 2.
        m_buttonObjects[(int)ListTopTable.Exchange].noTouchIndex = 1;
        m_buttonObjects[(int)ListTopTable.Exchange].onTouchIndex = 1;
               
        // 戻る
        SpriteAnimeObject anim4 = new SpriteAnimeObject();
        anim4.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        anim4.ChangeSeq( 4 );
        m_buttonObjects[(int)ListTopTable.Return].setSpriteAnime(anim4, 0,0,false,false);
        m_buttonObjects[(int)ListTopTable.Return].Width = 80f;
        m_buttonObjects[(int)ListTopTable.Return].Height = 80f;
        // Return alone gets different untouched and touched indices, along with its own touch
        // sound.
        m_buttonObjects[(int)ListTopTable.Return].noTouchIndex = 4;
        m_buttonObjects[(int)ListTopTable.Return].onTouchIndex = 5;
        m_buttonObjects[(int)ListTopTable.Return].m_touchSe = TouchButtonSE.MAIN_MENU_2;

        m_titleAnimObj[0] = new SpriteAnimeObject();
        m_titleAnimObj[0].LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes" );
        m_titleAnimObj[0].ChangeSeq( 0 );
        m_titleAnimObj[0].m_scale = new Vector3( 1, 1, 1 );
        m_titleAnimObj[0].m_pos = new Vector3( 0, 0, 0 );
        // One Update after setup prepares the title before the first draw.
        m_titleAnimObj[0].Update();

        m_titleAnimObj[1] = new SpriteAnimeObject();
        m_titleAnimObj[1].LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes" );
        m_titleAnimObj[1].ChangeSeq( 55 );
        m_titleAnimObj[1].m_scale = new Vector3( 1, 1, 1 );
        m_titleAnimObj[1].m_pos = new Vector3( 0, 0, 0 );
        m_titleAnimObj[1].Update();

        bvy = 0;
    }

    //--------------------------------------
    //再初期化
    public override void restart()
    {
        // This runs on every restart, so the message is reset each time restart is called.
        m_manager.test = "要購買道具、需要持有ＧＰ。";

        //ここからのサブメニューからの戻り時の状態がある場合*下には書かない

        bvy = 0;
    }

    //--------------------------------------
    //メイン
    public override void main(ValteRioInput input)
    {
    	
    	// While a touch effect exists, input is ignored; once the effect reports its end it is
    	// dropped, and callMain resumes on the following call.
    	if( m_touch_button_anim != null ){
			if( m_touch_button_anim.isEnd() ){
				m_touch_button_anim = null;
			}
			return;
	    }
    	
    	/* ----------------------------------------------------------- */
        callMain( input );
        /* ----------------------------------------------------------- */
    }

    //--------------------------------------
    //実際のメイン
    public int callMain( ValteRioInput input )
    {
        //移動チェック
        if (m_nextIndex != -1)
        {
            // This acts on a choice recorded by an earlier call; resetting to -1 afterwards keeps
            // the same scene from being pushed again on later calls.
            switch (m_nextIndex)
            {
                case 0:
                    // ＧＰ購入
                    m_manager.addSubScene( new PointWindow( m_manager ) );
                    break;
                case 1:
                    // アイテム購入
                    m_manager.addSubScene( new WebMenu(false, m_manager, NetworkConnectList.SHOP, 0, (WebMenu.WebCloseCallBack)null));
                    break;
                case 2:
                    // 交換所
                    m_manager.addSubScene( new WebMenu(false, m_manager, NetworkConnectList.EXCHANGE, 0, (WebMenu.WebCloseCallBack)null));
                    break;
                case 3:
                    // 回去
                    m_manager.popScene(1);
                    break;
                default:
                    break;
            }
            m_nextIndex = -1;
        }

        // The back key is checked before touches and only records Return; the pop happens at the
        // start of the next callMain.
        if (input.isBackKey())
        {
            m_nextIndex = (int)ListTopTable.Return;
            return 0;
        }

        // Only the first button reporting a touch-up is taken, because break stops the scan.
        if (input.isTouch(0))
        {
            for (int i = 0; i < ListTopTable.Max.GetHashCode(); i++)
            {
                if (m_buttonObjects[i].isTouchUp(input))
                {
                    m_nextIndex = i;
                    // Return gets no touch effect, so main does not block and the pop comes on the
                    // very next call.
                    if( i != (int)ListTopTable.Return ){
                    	m_touch_button_anim = new SpriteAnimeObject();
				        m_touch_button_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/shop.bytes" );
				        m_touch_button_anim.ChangeSeq( 9 );
				        // The effect sits at the chosen button's position with z set to -10.
				        m_touch_button_anim.m_pos.Set( m_buttonObjects[i].Pos.x, m_buttonObjects[i].Pos.y, -10 );
			        }
                    break;
                }
            }
        }
        return 0;
    }
    
    //--------------------------------------
    //固定値メイン
    public override void fiexdMain(){
    }
    
    //--------------------------------------
    //描画
    public override void draw()
    {
        drawMain( new ValteRio.Math.Vector3( 0, 0, 0 ) );
    }

    public void drawMain( ValteRio.Math.Vector3 scroll )
    {
        ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png", 0, 0, 720f, 480f,
                                     10f,
                                     /* Matrix44 world, */
                                     Matrix44.createTranslate(0, 0, 0),
                                     0.5f, 0.5f, 0.5f, 1.0f,
                                     /* float u0, float v0, float u1, float v1 */
                                     0, 0, 1, 1, false, false);

        // ボタン描画
        for( int i = 0; i < ListTopTable.Max.GetHashCode(); i++ ){
            m_buttonObjects[i].draw();
        }
        
        if( m_titleAnimObj[0] != null ){
            // Titles advance once per draw call, not per main call.
            m_titleAnimObj[0].Update();
            m_titleAnimObj[0].Draw();
        }
        if( m_titleAnimObj[1] != null ){
            m_titleAnimObj[1].Update();
            m_titleAnimObj[1].Draw();
        }
        
        if( m_touch_button_anim != null ){
	        // The effect is advanced only here, so the isEnd check in main depends on draw
	        // continuing to run.
	        m_touch_button_anim.Update();
			m_touch_button_anim.Draw();
	    }
	    
    }

    //--------------------------------------
    //閉じる
    public override void exit()
    {
    }
}
