/*
 * The flags form a state machine that is polled across main calls. connect_flag queues one batch
 * of network threads. nowLoading_flag holds main and draw still until a callback clears it. next
 * and isError choose between moving on and waiting for a tap to retry. The network callbacks write
 * these flags, and main reads them on later frames. After the save data loads, main ticks
 * DownLoadScene until its completion delegate sets m_download to null, then asks once for tutorial
 * state before replacing the scene stack.
 */
using System;


using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

using ValteRio;
using ValteRio.Math;

/// <summary>
/// Start-up scene: fetch save data, show a tap-to-retry message on failure, then let DownLoadScene
/// finish before opening MainWindow (TutorialTopWindow01 while get_tutorial_end says the tutorial is not done).
/// </summary>
class LoadSaveDataScene : MenuScene.MenuSubScene
{

    private bool isError;
    private bool next;
    private bool connect_flag;
    private bool nowLoading_flag;
    private bool m_tutorialCheck;   //get_tutorial_end を聞いたか
    private bool m_tutorial;        //チュートリアルが終わっていない

    
    private ValteRioCpkManager.ValteRioCpkLoader m_loaderInfo;
    private DownLoadScene m_download;
    
    private MenuScene m_manager;
    
    public LoadSaveDataScene( MenuScene manager, ValteRioCpkManager.ValteRioCpkLoader loader )
    {
        m_manager = manager;
        m_loaderInfo = loader;

    }
    public override bool isDrawGuide()        //二択画面が無効なケース
    {
        return false;
    }

    public override void init()
    {
        ValteRioSceneManager.setCameraOffset( 0.0f, 0.0f, -100.0f );

        LocalSaveData.deleteTicketID();

        connect_flag = true;
        nowLoading_flag = true;


        // With no loader, m_download stays null, so after the save data loads main goes straight
        // to the tutorial query.
        if ( m_loaderInfo != null )
        {
            // The completion delegate first binds the graphic and sound archive lists, then builds
            // the databases. Setting m_download to null at the end is what lets main move past the
            // download step.
            m_download = new DownLoadScene( 
                delegate
                {
                    FileLoader.addBindCpk( LocalSaveData.m_graphicCpkManager.getCpkMountList() );
                    ValteRioSceneManager.m_soundManager.addCpk( LocalSaveData.m_soundCpkManager.getCpkMountList() );


                    DataBaseAbilityText.create();
                    DataBaseOperator.create();
                    SkillDatabase.createDataBase();
                    CharacterSubSkill.createDataBase();
                    CharacterGrowthTypeDatabase.createDataBase();
                    LevelExpDatabase.createDataBase();

                    DataBaseHomeBase.create();

                    GameParameter.createSoundDB();
                    DataLoadExternal.create();

                    RaidBossStatusDatabase.createDatabase();
                    SpecialWordDataBase.createDatabase(); 

                    OptionPartEffect.loadDataBase();

               
                    m_download = null;
                }
                 );
            m_download.init( m_loaderInfo );
        }
    }
    
    
    public override void main( ValteRioInput input )
    {
  
        if ( connect_flag )
        {
            m_manager.connectStart( new NetworkThreadObject[]
{
    // 保存データの異常チェック(UserData)はマスターのレアリティを見るので、MainWindow と同じく先にマスターを読む
    NetworkThread.createloadMasterUnitThread( m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE ),
    NetworkThread.createloadMasterShipThread( m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE ),
    NetworkThread.createloadMasterCharacterThread( m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE ),
    this.createLoadSaveDataThread( NetworkSetting.IS_DUMMY_CONNECT_TITLE )});
            // Cleared so the batch is queued only once; a tap on the error screen sets it again
            // for a retry.
            connect_flag = false;
            nowLoading_flag = true;

            return;

        }

        // A request is in flight; its success or error callback clears this flag.
        if ( nowLoading_flag )
        {
            return;
        }

        if ( !isError && next )
        {
            if ( m_download != null )
            {
                m_download.main( input );
            }
            else if ( !m_tutorialCheck )
            {
                m_tutorialCheck = true;
                nowLoading_flag = true;
                // nowLoading_flag is raised so main and draw wait for the reply before this branch
                // runs again.
                m_manager.connectStart( createGetTutorialEndThread( NetworkSetting.IS_DUMMY_CONNECT_TITLE ) );
            }
            else
            {
                // Replaces the scene stack with one window: the tutorial start while m_tutorial is
                // true, otherwise MainWindow.
                m_manager.clearAddScene( new MenuScene.MenuSubScene[] { m_tutorial ? (MenuScene.MenuSubScene)new TutorialTopWindow01( m_manager, 0 ) : new MainWindow( m_manager, false, false ) } );
            }
        }
        else
        {


            // Error state: a touch reruns the whole batch, including the master loads, from the
            // next main call.
            if ( input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH )
            {
                connect_flag = true;

            }

        }
    }

    public override void fiexdMain()
    {

    }

    public override void draw()
    {
        // The background is always drawn; while loading, it is the only thing drawn.
        ValteRio2DManager.drawSprite( "Image/connect_bg", 0, 0, 720, 480, 10, Matrix44.identity(), 1, 1, 1, 1, 0, 0, 1, 1, false, false );

        if ( nowLoading_flag )
        {
            return;
        }

        if ( !isError && next )
        {
            if ( m_download != null )
            {

                m_download.draw();
            }
            return;
        }

        // The same text is drawn twice, black at one pixel right and down, then white, so the
        // white text has a dark shadow.
        ValteRio2DManager.drawText( "跟伺服器通訊發生錯誤。\n請在通訊良好處、再次嘗試看看。\n點擊畫面後即可再次進行通訊",
            361, 241, 0.0f, UnityEngine.Color.black, 10, 10, UnityEngine.TextAnchor.MiddleCenter );


        ValteRio2DManager.drawText( "跟伺服器通訊發生錯誤。\n請在通訊良好處、再次嘗試看看。\n點擊畫面後即可再次進行通訊",
            360, 240, 0.0f, UnityEngine.Color.white, 10, 10, UnityEngine.TextAnchor.MiddleCenter );
    }
    public override void restart()
    {

    }

    public override void exit()
    {
        // Only forwarded while the download is still running, since completion nulls m_download.
        if ( m_download != null )
        {
            m_download.exit();
        }

    }

    public override bool isDrawEN()
    {
        return false;
    }

    /// <summary>
    /// Returns null; this scene queues its threads itself through connectStart in main.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        return null;
    }


    private NetworkThreadObject createLoadSaveDataThread( bool dummy = true )
    {
        int delay = 200;
        return new NetworkThreadObject(
            //渡すデータ
            delegate
            {
                PrilaLio.GameConnectProt.load_save_data_Q item = new PrilaLio.GameConnectProt.load_save_data_Q();
                item.user_id = LocalSaveData.getUserID();
                return item;
            },

            //成功処理、失敗処理を
            m_manager.createSuccessCall( delegate( PrilaLio.GameConnect.GssProtocolBase _r )
            {
                try
                {
                    

                    // A null response (dummy mode) goes on with the save data as it is.
                    if (_r == null)
                    {
                        next = true;
                        nowLoading_flag = false;
                        return;
                    }

                    PrilaLio.GameConnectProt.load_save_data_R r = (PrilaLio.GameConnectProt.load_save_data_R)_r;

                    // Only the first element is read. An empty or missing save_data throws here
                    // and ends in the catch, which shows the retry screen.
                    GlobalDatas.m_userdata.createDataToServer( r.save_data[0] );

                    next = true;
                    nowLoading_flag = false;
                    isError = false;
                }
                catch (Exception)
                {
                    //エラーが出てきたな
                    isError = true;
                    nowLoading_flag = false;
                }
            }
              ),

            m_manager.createErrorCall( delegate
            {
                // Clearing next sends main to the retry branch instead of the download or tutorial
                // steps.
                next = false;
                isError = true;
                nowLoading_flag = false;


            }
            ),
            dummy,
            delay,
            0,
            false, string.Empty );
    }

    /// <summary>
    /// チュートリアルが終わっているか. flag 0 は終わっていない（ダミーの返事は終わっている扱い）
    /// </summary>
    private NetworkThreadObject createGetTutorialEndThread( bool dummy = true )
    {
        return new NetworkThreadObject(
            delegate
            {
                return new PrilaLio.GameConnectProt.get_tutorial_end_Q { user_id = LocalSaveData.getUserID() };
            },
            m_manager.createSuccessCall( delegate( PrilaLio.GameConnect.GssProtocolBase r )
            {
                // Any flag value other than 0 counts as tutorial finished.
                m_tutorial = r != null && ((PrilaLio.GameConnectProt.get_tutorial_end_R)r).flag == 0;
                nowLoading_flag = false;
            } ),
            m_manager.createErrorCall( delegate
            {
                // Resetting this means that after a retry tap reloads the save data, main asks for
                // tutorial state again.
                m_tutorialCheck = false;
                next = false;
                isError = true;
                nowLoading_flag = false;
            } ),
            dummy, 200, 0, false, string.Empty );
    }

    public override void onApplicationPause (bool flag)
	{
		// The pause state is passed on only while a download scene exists.
		if(m_download!=null)
			m_download.onApplicationPause(flag);
	}

}
