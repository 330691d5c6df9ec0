/*
 * Shows a full-screen webview whose page messages drive the game, then closes or hands off to
 * other scenes. A constructor stores the URL and options and resets WebViewMnagaer. startConnect
 * requests stage master data and a ticket, and init opens the webview with user, terminal, ticket
 * and event parameters. main runs a per-frame state machine: LOOP passes page messages to
 * MessageChecker and reacts by closing, switching scenes, playing animations or launching an app.
 * ERROR, BACK, FADE and FADE2 pop or reopen the scene. draw shows a backdrop, error text or the
 * current animation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// webviewウィンドウ（上部にウィンドウ表示ボタン付き）
/// </summary>
class WebMenu : MenuScene.MenuSubScene
{
	public delegate void WebCloseCallBack();

    public bool test = true;

    /// <summary>
    /// 画面の状態
    /// </summary>
    protected enum eState
    {
        FADEIN,
        LOOP,
        FADE,
        ERROR,
        FADE2,
        BACK,
        ANIME_LIST,
    }
    /// <summary>
    /// FADEIN lasts one frame before LOOP. ERROR, BACK and FADE2 are entered from main, and
    /// ANIME_LIST returns to FADEIN when its queue empties.
    /// </summary>
    protected eState m_state;

    /// <summary>
    /// チュートリアルのガチャ画面の状態
    /// </summary>
    public enum _tutorial_
    {
        TUTORIAL_1,
        TUTORIAL_2,
        TUTORIAL_3,
        FINISH,
        ERROR,
        CLOSE,
    }
    protected _tutorial_ m_tutorialState;
    protected string m_openURL = string.Empty;
    protected MenuScene m_manager;
    protected bool m_test = false;
    /// <summary>
    /// A nonzero value adds an event_id parameter and enables the stage master request; a
    /// TransScene result with a return URL resets it to 0.
    /// </summary>
    protected int m_connect = 0;

    /// <summary>
    /// ウェブビューオブジェクト
    /// </summary>
    protected ValteRioWebviewObject m_object = new ValteRioWebviewObject();
    /// <summary>
    /// 電文判別オブジェクト
    /// </summary>
    protected MessageChecker m_checker = new MessageChecker();

    // ウェブビュー接続後通信用
    protected MessageChecker.Result m_resultTemp = null;
    /// <summary>
    /// Set when the app resumes from pause, so the next main re-initialises WebViewMnagaer before
    /// anything else.
    /// </summary>
    protected bool m_reload = false;
    /// <summary>
    /// Set when a message supplies a return URL. init then appends parameters with "&amp;" instead
    /// of building a fresh query, and clears the flag afterwards.
    /// </summary>
    protected bool m_returnURL = false;
    /// <summary>
    /// Only the first constructor sets it; with the others it stays null and nothing is appended.
    /// </summary>
    protected string add_str;
    /// <summary>
    /// Forces the "&amp;"-append path in init even without a return URL, so the URL given must
    /// already carry a query.
    /// </summary>
    protected bool m_andType = false;
	/// <summary>
	/// When true, the back key closes the webview and leaves via BACK; otherwise it only sends
	/// appHistoryBack to the page.
	/// </summary>
	private bool m_buttonFlag = false;
	private WebCloseCallBack m_closeCallback;
    protected List<WebviewAnimInterface> m_animetion;

    private int count = 60;
    /// <summary>
    /// 引数フィールド
    /// </summary>
    public static string url_add_param = string.Empty;

    /// <summary>
    /// The null-response branch of createStageMasterThread fills this list; a real response goes to
    /// MessageChecker.m_stageMasterList instead.
    /// </summary>
    protected List<PrilaLio.GameConnectProt.stage_info_base_param> m_stageMasterList = new List<PrilaLio.GameConnectProt.stage_info_base_param>();

    public WebMenu(bool button, MenuScene scene, string url, string add, WebCloseCallBack call = null)
    {
		m_manager = scene;
        m_openURL = url;
        add_str = add;
        m_test = false;
		m_closeCallback = call;
		m_buttonFlag = button;
        WebViewMnagaer.init();
    }

	/// <summary>
	/// A three-argument call such as new WebMenu(false, m, url) resolves here with connectType 0.
	/// The string-add and bool-test overloads have no default for their fourth argument.
	/// </summary>
	public WebMenu(bool button, MenuScene scene, string url, int connectType = 0, WebCloseCallBack call = null)
	{
		m_manager = scene;
		m_openURL = url;
		m_connect = connectType;
		m_test = false;
		m_buttonFlag = button;
		m_closeCallback = call;
		WebViewMnagaer.init();
	}

	public WebMenu(bool button, MenuScene scene, bool and, string url, WebCloseCallBack call = null)
	{
		m_manager = scene;
		m_openURL = url;
		m_andType = and;
		m_test = false;
		m_buttonFlag = button;
		m_closeCallback = call;
		WebViewMnagaer.init();
	}

    public WebMenu(bool button, MenuScene scene, string url, bool test, WebCloseCallBack call = null)
    {
        m_manager = scene;
        m_openURL = url;
        m_test = test;
		m_closeCallback = call;
		m_buttonFlag = button;
		WebViewMnagaer.init();
    }

    public override NetworkThreadObject[] startConnect()
    {
        // In test mode no requests are made, so the scene opens with no stage data or ticket.
        if (m_test)
        {
            return null;
        }
        // The stage master entry is null when m_connect is 0; both requests follow the
        // title-screen dummy flag.
        return new NetworkThreadObject[]{
                            createStageMasterThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                LocalSaveData.createGetTicketThread(
                            m_manager, 
                            NetworkSetting.IS_DUMMY_CONNECT_TITLE)
            };
    }

    public override NetworkThreadObject[] returnConnect()
    {
        return startConnect();
    }

    public override void onApplicationPause(bool flag)
    {
        if (flag == false)
        {
            m_reload = true;
        }
    }

    public override void init()
    {
        m_state = eState.FADEIN;

        if (m_test)
        {
            m_object.open(m_openURL, 0, 0, 720, 480, m_buttonFlag);
        }
        else
        {
            PrilaLio.GameConnectUrlmake url = new PrilaLio.GameConnectUrlmake();

            // The ticket is added only when LocalSaveData holds one, and event_id only for a
            // nonzero m_connect.
            if (LocalSaveData.getTicketID() != null)
            {
                url.setParame("ticket_id", LocalSaveData.getTicketID());
            }
            if (m_connect != 0)
            {
                url.setParame("event_id", m_connect.ToString());
            }
            // Example: a return URL with no "?" cannot take "&" parameters, so the flag is dropped
            // and the full-URI branch below is used.
            if (m_returnURL && !m_openURL.Contains("?"))
            {
                m_returnURL = false;
            }
            if (m_returnURL || m_andType)
            {
                string param_str = url.makeURI(string.Empty, LocalSaveData.getUserID(), LocalSaveData.getTermID());
                // makeURI is called with an empty base and its first character is removed, so the
                // parameters can follow the "&" joined on below.
                param_str = param_str.Remove(0, 1);
                if (add_str != null)
                {
                    param_str += add_str;
                }
                m_object.open(m_openURL + "&" + param_str, 0, 0, 720, 480, m_buttonFlag);
                m_returnURL = false;
            }
            else
            {
                string url_str = url.makeURI(m_openURL, LocalSaveData.getUserID(), LocalSaveData.getTermID());
                if (add_str != null)
                {
                    url_str += add_str;
                    ValteRioDebugLogSystem.debugLog(add_str);
                }
                m_object.open(url_str, 0, 0, 720, 480, m_buttonFlag);
            }
        }

        GC.Collect();

        MenuScene.m_instance.on_menu = false;
    }

    public override void main(ValteRioInput input)
    {
		// Any exception during a frame is logged and swallowed, so main simply runs again next
		// frame from the current state.
		try {
	        if (m_reload)
	        {
	            m_reload = false;
	            WebViewMnagaer.init();
	        }

	        if (input.isBackKey())
	        {
	            m_object.callJavaScript("javascript:appHistoryBack()");
	            if (m_buttonFlag)
	            {
	                m_object.close();
	                m_state = eState.BACK;
	                if (m_closeCallback != null)
	                    m_closeCallback();
	            }

	        }

	        // With no webview shown, the state machine is skipped and the scene waits for a touch
	        // release to leave.
	        if (WebViewMnagaer.isWebview() == false)
	        {
	            if (input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_UP)
	            {
	                m_manager.popScene();
	                LocalSaveData.deleteTicketID();
	            }
	            return;
	        }


	        // A webview error closes the page once, since m_isOpen is false afterwards, and
	        // switches to ERROR, where the message is drawn.
	        if (WebViewMnagaer.isError() && m_object.m_isOpen)
	        {
	            m_object.close();
	            LocalSaveData.deleteTicketID();
	            m_state = eState.ERROR;
	        }





	        switch (m_state)
	        {
	        case eState.FADEIN:
	            m_state = eState.LOOP;
	            break;
	        case eState.LOOP:
	            if (m_object.m_isOpen)
	            {
	                MessageChecker.Result r = m_checker.analysisAndRun(m_manager, WebViewMnagaer.getMessage());
	                if (r != null)
	                {
	                    if (r.m_action == MessageChecker.Action.CloseWebView)
	                    {
	                        m_object.close();
	                        // With follow-up requests the scene is not popped here; connectStart
	                        // runs them and BACK pops on a later frame.
	                        if (r.m_connectObjects != null && r.m_connectObjects.Count > 0)
	                        {
	                            m_resultTemp = r;
	                            m_manager.connectStart(m_resultTemp.m_connectObjects.ToArray());
	                            m_state = eState.BACK;
	                            if (m_closeCallback != null)
	                                m_closeCallback();
	                            return;
	                        }
	                        LocalSaveData.deleteTicketID();
	                        m_manager.popScene();
	                        m_state = eState.BACK;
	                        if (m_closeCallback != null)
	                            m_closeCallback();
	                        return;
	                    }
	                    else if (r.m_action == MessageChecker.Action.TransScene
	                                    && r.m_nextScene != null)
	                    {
	                        m_object.close();
	                        // Requests are started first and the scene change is deferred to
	                        // FADE2, which pushes m_resultTemp.m_nextScene.
	                        if (r.m_connectObjects != null && r.m_connectObjects.Count > 0)
	                        {
	                            m_resultTemp = r;
	                            m_manager.connectStart(m_resultTemp.m_connectObjects.ToArray());
	                            m_state = eState.FADE2;
	                            return;
	                        }
	                        LocalSaveData.deleteTicketID();
	                        if (r.clearAdd)
	                        {
	                            m_manager.clearAddScene(r.m_nextScene);
	                        }
	                        else
	                        {
	                            m_manager.addSubScene(r.m_nextScene);
	                        }

	                        // Stores the page to reopen later. init will append parameters to it
	                        // with "&", and m_connect 0 drops the event_id and the stage request.
	                        if (r.m_returnURL != null)
	                        {
	                            m_openURL = r.m_returnURL;
	                            m_returnURL = true;
	                            m_connect = 0;
	                        }
	                        m_state = eState.FADE2;

	                        return;
	                    }
	                    else if (r.m_action == MessageChecker.Action.Animetion
	                                    && r.m_animetion != null)
	                    {
	                        ValteRioDebugLogSystem.debugLog("anime play webview command");
	                        // The webview is hidden, not closed, so returning through FADEIN to
	                        // LOOP reuses the same page.
	                        m_object.setHide(true);
	                        m_animetion = r.m_animetion;
	                        m_state = eState.ANIME_LIST;
	                    }
	                    else if (r.m_action == MessageChecker.Action.OpenApp)
	                    {
	                        // If no app handles the scheme, the optional error URL is opened with
	                        // Application.OpenURL instead; with neither, nothing happens.
	                        if (UnitySocialPlugin.isApplcation(r.appScheme))
	                        {
	                            ValteRioDebugLogSystem.debugLog("open app " + r.appScheme);
	                            UnitySocialPlugin.openApplaction(r.appScheme);
	                        }
	                        else
	                        {
	                            if (r.errorOpenUrl != null)
	                            {
	                                ValteRioDebugLogSystem.debugLog("no open app " + r.errorOpenUrl);
	                                Application.OpenURL(r.errorOpenUrl);
	                            }
	                        }
	                    }
	                }

	                // While the page is open, LOOP returns here every frame after checking one
	                // message.
	                return;
	            }
	            break;

	        case eState.FADE:
	            LocalSaveData.deleteTicketID();
	            m_manager.popScene();
	            break;
	        case eState.ERROR:
	            if (input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP)
	            {
	                m_manager.popScene();
	                LocalSaveData.deleteTicketID();
	                return;
	            }
	            break;

	        case eState.FADE2:
	            // On the first FADE2 frame after deferred requests, the stored scene is pushed and
	            // m_resultTemp cleared. On a later frame with it null, restart calls init and
	            // reopens the webview.
	            if (m_resultTemp != null)
	            {
	                LocalSaveData.deleteTicketID();

	                if (m_resultTemp.clearAdd)
	                {
	                    m_manager.clearAddScene(m_resultTemp.m_nextScene);
	                }
	                else
	                {
	                    m_manager.addSubScene(m_resultTemp.m_nextScene);
	                }

	                if (m_resultTemp.m_returnURL != null)
	                {
	                    m_openURL = m_resultTemp.m_returnURL;
	                    m_returnURL = true;
	                    m_connect = 0;
	                }

	                m_resultTemp = null;
	                return;
	            }
	            restart();
	            break;
	        case eState.BACK:
	            LocalSaveData.deleteTicketID();
	            m_manager.popScene();
	            m_resultTemp = null;
	            m_state = eState.BACK;
	            break;


	        case eState.ANIME_LIST:
	            if (m_animetion == null)
	            {
	                m_object.setHide(false);
	                m_state = eState.FADEIN;
	                return;
	            }
	            if (m_animetion.Count == 0)
	            {
	                m_object.setHide(false);
	                m_state = eState.FADEIN;
	                return;
	            }
	            // Only the head animation runs; when it ends it is removed, and the next one
	            // starts on the following frame.
	            m_animetion[0].main(input);
	            if (m_animetion[0].isEnd())
	            {
	                m_animetion.RemoveAt(0);
	            }
	            // The back key skips every remaining animation; the empty list then unhides the
	            // webview on the next frame.
	            if (input.isBackKey())
	            {
	                m_animetion.Clear();
	            }
	            break;
	        }

		} catch (System.Exception error) {
			ValteRioDebugLogSystem.debugLog(error);
		}
    }

    public override void fiexdMain()
    {
    }

    public override void draw()
    {
        // count starts at 60 and restarts at 180 after reaching 0, so it wraps after the first 60
        // draws and then every 180.
        count--;
        if (count == 0)
        {
            count = 180;
        }

        if (m_state == eState.ANIME_LIST)
        {
            if (m_animetion == null)
            {
                return;
            }
            if (m_animetion.Count == 0)
            {
                return;
            }
            m_animetion[0].draw();
            return;
        }

        // A backdrop at layer 10 fills the 720 by 480 screen whenever the webview is closed,
        // including in ERROR and BACK.
        if (!m_object.m_isOpen)
        {
            ValteRio2DManager.drawSprite("Image/connect_bg", 0, 0, 720, 480, 10);
        }

        if (m_state == eState.ERROR)
        {
            if (m_manager.isCautionObject() == false)
            {
				// Drawn first in black one pixel right and down, then in white at (360, 240),
				// giving a shadowed caption.
				ValteRio2DManager.drawText("與伺服器通訊出現錯誤。\n請在通訊良好處、再次嘗試連線。\n點擊畫面再次進行通訊。", 361, 241, 0, Color.black, 10, 10, TextAnchor.MiddleCenter);
				ValteRio2DManager.drawText("與伺服器通訊出現錯誤。\n請在通訊良好處、再次嘗試連線。\n點擊畫面再次進行通訊。", 360, 240, 0, Color.white, 10, 10, TextAnchor.MiddleCenter);
            }
        }
    }


    public override void restart()
    {
        init();
    }
    public override void exit()
    {
        LocalSaveData.deleteTicketID();
    }
    public override bool isDrawEN()
    {
        return false;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    private NetworkThreadObject createStageMasterThread(bool dummy = true)
    {
        // No event id means no stage request, and startConnect then holds a null element in its
        // array.
        if (m_connect == 0)
        {
            return null;
        }
        return new NetworkThreadObject(() =>
        {
            return new get_all_master_stage_info_Q()
            {
                user_id = LocalSaveData.getUserID()
            };
        },
                m_manager.createSuccessCall((GssProtocolBase r) =>
                {
                    // A null response fills this instance's list with two references to one
                    // placeholder stage instead of real data.
                    if (r == null)
                    {
                        m_stageMasterList = new List<PrilaLio.GameConnectProt.stage_info_base_param> ();

                        PrilaLio.GameConnectProt.stage_info_base_param inf = new PrilaLio.GameConnectProt.stage_info_base_param();
                        inf.id = "01001";
                        inf.name = "關卡名稱";
                        inf.capital = 1000;
                        inf.exp = 100;
                        inf.en = 1;
                        inf.free_stage_id1 = "1";
                        inf.free_stage_id2 = "1";
                        inf.location = 1;

                        m_stageMasterList.Add(inf);
                        m_stageMasterList.Add(inf);

                        return;
                    }
                    get_all_master_stage_info_R result = (get_all_master_stage_info_R)r;
                    // Real data is copied into MessageChecker's static list, not into this
                    // instance's m_stageMasterList.
                    MessageChecker.m_stageMasterList = new List<PrilaLio.GameConnectProt.stage_info_base_param>(result.stage_info_master);

                }),
                m_manager.createErrorCall(() =>
                {
                }),
                dummy);
    }
}
