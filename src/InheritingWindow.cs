/// <summary>
/// 引き継ぎ情報ウィンドウクラス
/// </summary>
using System;

/// <summary>
/// Full-screen subscene listing the nickname, password, user ID and security ID. The return button
/// or back key pops it, and the mail button opens a prefilled mailto. The password and security ID
/// are static, so once fetched they outlive the window, and later instances skip the network.
/// </summary>
public class InheritingWindow : MenuScene.MenuSubScene
{
    #region 変数
	/// <summary>
	/// Index 0 is the return button and index 1 the mail button; both the sprites and the touch
	/// positions use these.
	/// </summary>
	public UnityEngine.Vector3[] ButtonPos = new UnityEngine.Vector3[] { new UnityEngine.Vector3(630,  380, 0),
                                                                         new UnityEngine.Vector3(670,  320, 0),
													 };
    string m_nickname = GlobalDatas.m_userdata.m_userName;
    string m_id = GlobalDatas.m_userdata.m_userID.ToString();

    ValteRioTouchButton m_return = new ValteRioTouchButton();
    ValteRioTouchButton m_mail = new ValteRioTouchButton();
    /// <summary>
    /// Static and null until the password request succeeds, which is how startConnect and
    /// createPasswordThread tell whether to fetch again.
    /// </summary>
    public static string m_password = null;
    public static string m_seqID = null;

    private MenuScene m_manager;
    /// <summary>
    /// While true, main ignores all input. Nothing in this class sets it.
    /// </summary>
    private bool m_connect = false;
    // ゲーム内時間計測開始時間
    private long m_gameTickStart;
    SpriteAnimeObject m_inheritingAnimObj;
    SpriteAnimeObject m_touch_select_anim;	//元の動作を変えたくない場合用
    /// <summary>
    /// While set, the caution box receives all input and is drawn last. Its own close callback
    /// clears it.
    /// </summary>
    CautionObject m_caution = null;

    public InheritingWindow(MenuScene scene)
    {
        m_manager = scene;
    }

    public InheritingWindow()
    {
        m_manager = null;
    }
    #endregion

    public override bool isConnect() { return false; }
	public override bool isDrawEN() { return false; }
	public override bool isDrawGuide() { return false; }

    //初級化
	public override void init()
	{
        m_gameTickStart = 0;//ゲーム内時間計測開始時間をセットする。

        // Sequence 20 of kidou2 is the window frame. draw updates and draws it every frame.
        m_inheritingAnimObj = new SpriteAnimeObject();
        m_inheritingAnimObj.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        m_inheritingAnimObj.ChangeSeq(20);
        m_inheritingAnimObj.m_scale = new UnityEngine.Vector3(1, 1, 1);
        m_inheritingAnimObj.m_pos = new UnityEngine.Vector3(0, 0, 0);
        m_inheritingAnimObj.Update();

        // The return button uses halo2 sequence 4, with frames 4 idle and 5 touched.
        SpriteAnimeObject obj = new SpriteAnimeObject();			
        obj.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        obj.ChangeSeq (4);
        obj.m_scale = new UnityEngine.Vector3 (1, 1, 1);
        obj.m_pos = ButtonPos [0];
        obj.Update ();

		m_return.Height = 80;
		m_return.Width = 80;
        m_return.setSpriteAnime(obj, 0.0f,0.0f,
                            false,
                            false);
		m_return.noTouchIndex = 4;
		m_return.onTouchIndex = 5;
        m_return.Pos = ButtonPos[0];
		m_return.m_touchSe = 3;
        // Replaces the instance created by the field initializer before configuring it.
        m_mail = new ValteRioTouchButton();

        SpriteAnimeObject mailBt = new SpriteAnimeObject();
        mailBt.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        mailBt.ChangeSeq(23);
        mailBt.m_scale = new UnityEngine.Vector3(1, 1, 1);
        mailBt.m_pos = ButtonPos[1];
        mailBt.Update();

        // The mail sprite is anchored at 0.5,0.5, while the return sprite above uses 0,0.
        m_mail.setSpriteAnime(mailBt, 0.5f, 0.5f,
                            false,
                            false);
        m_mail.Text = string.Empty;
        m_mail.Height = 80;
        m_mail.Width = 80;
        m_mail.noTouchIndex = 23;
        m_mail.onTouchIndex = 19;
        m_mail.Pos = ButtonPos[1];
        m_mail.m_touchSe = 4;

        // Strips trailing NUL characters so they are neither drawn nor escaped into the mail; for
        // example "abc\0\0" becomes "abc".
        m_nickname = m_nickname.TrimEnd('\0');
    }

    //---------更新---------
    public override void main(ValteRioInput input)
    {
        // Priority order is connection, then caution, then return/back, then mail. A frame where
        // both buttons fire pops the scene and never opens mail.
        if (m_connect)
            return;

        if (m_caution != null)
        {
            m_caution.main(input);
            return;
        }
        if (m_return.isTouchUp(input) || input.isBackKey())
        {
            m_manager.popScene(1);
            return;
        }
        else if (m_mail.isTouchUp(input))
        {
            //お問い合わせに飛ばすリンク：感謝砲リンクと似たようなメールのリンクを飛ばす。
            string destination =string.Empty;
            string subject = "「引繼資訊的告知」";
            string body = "SD%e3%82%ac%e3%83%b3%e3%83%80%e3%83%a0GGENERATION%20FRONTIER%e3%82%88%e3%82%8a%e3%81%8a%e7%9f%a5%e3%82%89%e3%81%9b%e3%81%a7%e3%81%99%e3%80%82%0a%e3%83%a6%e3%83%bc%e3%82%b6%e3%83%bc%e7%99%bb%e9%8c%b2%e5%86%85%e5%ae%b9%e3%81%af%e4%bb%a5%e4%b8%8b%e3%81%ae%e9%80%9a%e3%82%8a%e3%81%a7%e3%81%99%e3%80%82%0a%e5%88%a5%e3%81%ae%e7%ab%af%e6%9c%ab%e3%81%a7%e5%85%a5%e3%82%8b%e9%9a%9b%e3%81%ab%e5%be%a1%e5%88%a9%e7%94%a8%e3%81%8f%e3%81%a0%e3%81%95%e3%81%84%e3%80%82%0a%0a%e3%83%8b%e3%83%83%e3%82%af%e3%83%8d%e3%83%bc%e3%83%a0%ef%bc%9a" + UnityEngine.WWW.EscapeURL(m_nickname) +
            "%0a%e3%83%91%e3%82%b9%e3%83%af%e3%83%bc%e3%83%89%ef%bc%9a" + UnityEngine.WWW.EscapeURL(InheritingWindow.m_password) +
            "%0a%ef%bc%a9%ef%bc%a4%ef%bc%9a" + UnityEngine.WWW.EscapeURL(m_id) +
            "%0a%e3%82%bb%e3%82%ad%e3%83%a5%e3%83%aa%e3%83%86%e3%82%a3ID%ef%bc%9a" + UnityEngine.WWW.EscapeURL(m_seqID)+
            "%0a%0a%e3%81%93%e3%82%8c%e3%82%89%e3%81%ae%e3%83%a6%e3%83%bc%e3%82%b6%e3%83%bc%e6%83%85%e5%a0%b1%e3%81%af%e3%80%81%e3%83%ad%e3%82%b0%e3%82%a4%e3%83%b3%e6%99%82%e3%81%ab%e5%bf%85%e8%a6%81%e3%81%aa%e6%83%85%e5%a0%b1%e3%81%a7%e3%81%99%e3%80%82%0a%e7%b5%b6%e5%af%be%e3%81%ab%e5%bf%98%e3%82%8c%e3%81%aa%e3%81%84%e3%82%88%e3%81%86%e3%81%ab%e3%81%8a%e9%a1%98%e3%81%84%e8%87%b4%e3%81%97%e3%81%be%e3%81%99%e3%80%82";
            // Reads the static password and security ID as they stand when touched.
            UnityEngine.Application.OpenURL("mailto:" + destination + "?subject=" + subject + "&body=" + body);
            return;
        }
    }

    //---------描画---------
    public override void draw()
    {
        ValteRio2DManager.drawSprite(
            GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png",		// ファイル名
            0, 0,  // 中心座標
            720,480,		  // 大きさ
            10,
            ValteRio.Math.Matrix44.createTranslate(0, 0, 0),
            0.5f, 0.5f, 0.5f, 1f, // R G B A
            0, 0, 1, 1,         // テクスチャの表示領域設定（値は０から１）
            false,              // 裏返るかどうか（X軸）
            false               // 裏返るかどうか（Y軸）
        );

        if (m_inheritingAnimObj != null)
        {
            m_inheritingAnimObj.Update();
            m_inheritingAnimObj.Draw();
        }
        // The four values are centred at x=360 and spaced 80 apart vertically: 130, 210, 290, 370.
        ValteRio2DManager.drawText(m_nickname, 360, 130, -1, UnityEngine.Color.black, 14, 14, UnityEngine.TextAnchor.MiddleCenter);
        ValteRio2DManager.drawText(InheritingWindow.m_password, 360, 210, -1, UnityEngine.Color.black, 14, 14, UnityEngine.TextAnchor.MiddleCenter);               
        ValteRio2DManager.drawText(m_id, 360, 290, -1, UnityEngine.Color.black, 14, 14, UnityEngine.TextAnchor.MiddleCenter);
        ValteRio2DManager.drawText(m_seqID, 360, 370, -1, UnityEngine.Color.black, 14, 14, UnityEngine.TextAnchor.MiddleCenter);

        m_mail.draw();
        
        if (m_return != null)
        {
            m_return.draw();
        }
        if (m_caution != null)
        {
            m_caution.draw();
        }
    }

    /// <summary>
    /// Deletes the ticket on leaving, including when no success callback has deleted it.
    /// </summary>
    public override void popFunc()
    {
        LocalSaveData.deleteTicketID();
    }

    #region ガイド文設定
    public delegate void CallBack();

    /// <summary>
    /// Shows one red line in a check-box caution. Closing it sets m_caution back to null, so main
    /// handles buttons again.
    /// </summary>
    public void setCautionSingle(string text)
    {
        ValteRioFontSystem.ValteRioStringData[] data = new ValteRioFontSystem.ValteRioStringData[] {
				GameParameter.T( text, 1, UnityEngine.Color.red)
		};
        m_caution = CautionObject.createCheckBoxObject(() => { m_caution = null; }, data);
    }
	#endregion

    /// <summary>
    /// Returns null, meaning no connection, only when both cached values exist. Otherwise it
    /// fetches the ticket first, which the password request then reads.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        //パスワードとシークエンスが取得済みの場合、繋がない。
        if (  m_password != null && m_seqID != null ) {
            return null;
        }
        return new NetworkThreadObject[] { 
                    LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_INHERITING),
							createPasswordThread(NetworkSetting.IS_DUMMY_CONNECT_INHERITING)
					};
    }

    //パスワード情報の取得
    NetworkThreadObject createPasswordThread(bool dummy = true)
    {
        //パスワードとシークエンスが取得済みの場合、繋がない。
        if (m_password != null && m_seqID != null)
        {
            return null;
        }
        return new NetworkThreadObject(
                    () =>
                    {
                        return new PrilaLio.GameConnectProt.get_app_version_fot_android_Q{user_id = LocalSaveData.getUserID(),
                                                                                               term_id = LocalSaveData.getTermID(),
                                                                                               ticket_id = LocalSaveData.getTicketID()
                                                                                              };
                    },
                    m_manager.createSuccessCall(
                        (PrilaLio.GameConnect.GssProtocolBase r) =>
                        {
                            //万が一取もできなかった場合は、そのままMenuSceneの_updateを抜ける
                            if (r == null)
                            {
                                return;
                            }
                            // A direct cast, so any other response type throws.
                            PrilaLio.GameConnectProt.get_app_version_fot_android_R temp
                                = (PrilaLio.GameConnectProt.get_app_version_fot_android_R)r;
                            //パスワード
                            m_password = temp.password;
                            //シークエンスID
                            m_seqID = temp.sec_id;
                            // The ticket is deleted only after both statics are stored.
                            LocalSaveData.deleteTicketID();
                        }
                    ),
                    m_manager.createErrorCall(() =>
                    {
                    }),
                    dummy,200,0,false
                );
    }
}
