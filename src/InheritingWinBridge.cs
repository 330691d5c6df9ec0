/// <summary>
/// ブリッジウィンドウクラス
/// </summary>
using System;
using System.Collections.Generic;

public class InheritingWinBridge : MenuScene.MenuSubScene
{
    bool iscreated = false;

	//---------初期設定---------
	public InheritingWinBridge()
	{
	}

    //初級化
	public override void init()
	{
        // init and restart both set the menu's on_menu flag, so it is set again when this scene
        // becomes active after a scene above it is popped.
        MenuScene.m_instance.on_menu = true;
	}

    //戻ってきた時の初期設定
    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
    }

    //---------更新---------
    public override void main(ValteRioInput input)
    {
        // The popup is added only on the first main call. iscreated is never reset, so a restart
        // of the same instance does not add a second popup.
        if (!this.iscreated)
        {
            iscreated = true;
            MenuScene.m_instance.addGGeneObject( new InheritingPopUP());
        }
        // This check runs every frame, including the frame the popup was added. It passes this
        // bridge's own hash code, not the popup's, and pops one scene as soon as
        // MenuScene.isGGeneCodeObject reports false for that code.
        if (!MenuScene.m_instance.isGGeneCodeObject(GetHashCode()))
        {
            MenuScene.m_instance.popScene(1);
        }
    }

    //---------描画---------
    public override void draw()
    {
        // The 360x240 sprite is scaled by 2, so it covers 720x480. The translate of (0,0,0) leaves
        // it in place, and the 0.5 RGB values draw it at half brightness behind the popup.
        ValteRio2DManager.drawSprite(
            GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png",		// ファイル名
            0, 0,  // 中心座標
            360, 240,		  // 大きさ
            0,
            ValteRio.Math.Matrix44.createScale(2, 2, 1) * ValteRio.Math.Matrix44.createTranslate(0, 0, 0),
            0.5f, 0.5f, 0.5f, 1f, // R G B A
            0, 0, 1, 1,         // テクスチャの表示領域設定（値は０から１）
            false,              // 裏返るかどうか（X軸）
            false               // 裏返るかどうか（Y軸）
        );
    }
}

/// <summary>
/// Builds a sliding popup with one mail button, eleven sprites and four text slots. startConnect
/// supplies the password and security ID through its network threads. The success callback writes
/// them into text slots 1 and 3, and the mail button's callback reads them back from there.
/// </summary>
class InheritingPopUP : GGeneObjectInterface
{
    /// <summary>
    /// Created in _init. _main, _draw, the animation hooks, the mail callback and the network
    /// success callback all dereference it, so _init must run before any of them.
    /// </summary>
    GGenePopObject popup;
    /// <summary>
    /// These field initializers read the global user data when the popup is constructed, not when
    /// _init runs. The nickname is not trimmed of trailing '\0' here.
    /// </summary>
    string m_nickname = GlobalDatas.m_userdata.m_userName;
    string m_id =  GlobalDatas.m_userdata.m_userID.ToString();

    public InheritingPopUP()
	{
	}

	public override void _init()
	{
        var button = new List<GGenePopObject.PopupButton>();
        var sprites = new List<GGenePopObject.PopupSprite>();
        var texts = new List< GGenePopObject.PopTextInf>();
        var windowsSprite = new SpriteAnimeObject();
        GGenePopObject.PopupSprite s;
        GGenePopObject.PopupButton b;
        // Sequence 2 of the kidou4 animation is the button face. Frame index 2 is shown when idle
        // and 3 while touched.
        SpriteAnimeObject m = new SpriteAnimeObject();
        m.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "kidou4"));
        m.ChangeSeq(2);
        m.m_scale = new UnityEngine.Vector3(1, 1, 1);
        m.Update();

        b = new GGenePopObject.PopupButton();
        b.button.setSpriteAnime(m, 0, 0, false, false);
        b.button.Width = 90;
        b.button.Height = 40;
        b.button.Pos = new UnityEngine.Vector3(500, 370, 0);
        b.button.noTouchIndex = 2;
        b.button.onTouchIndex = 3;
        b.button.m_touchSe = 4;
        // The mailto text is built when the button is touched, not in _init. It therefore holds
        // whatever the password thread has written into popup.texts[1] and texts[3]; before the
        // response arrives, those are the empty strings set below.
        b.button.m_callback = delegate()
        {
            //お問い合わせに飛ばすリンク：感謝砲リンクと似たようなメールのリンクを飛ばす。
            string destination = string.Empty;
            // The subject is appended raw, while the body is pre-encoded text with only the four
            // dynamic values run through EscapeURL.
            string subject = "「引繼資訊的告知」";
            string body = "SD%e3%82%ac%e3%83%b3%e3%83%80%e3%83%a0GGENERATION%20FRONTIER%e3%82%88%e3%82%8a%e3%81%8a%e7%9f%a5%e3%82%89%e3%81%9b%e3%81%a7%e3%81%99%e3%80%82%0a%e3%83%a6%e3%83%bc%e3%82%b6%e3%83%bc%e7%99%bb%e9%8c%b2%e5%86%85%e5%ae%b9%e3%81%af%e4%bb%a5%e4%b8%8b%e3%81%ae%e9%80%9a%e3%82%8a%e3%81%a7%e3%81%99%e3%80%82%0a%e5%88%a5%e3%81%ae%e7%ab%af%e6%9c%ab%e3%81%a7%e5%85%a5%e3%82%8b%e9%9a%9b%e3%81%ab%e5%be%a1%e5%88%a9%e7%94%a8%e3%81%8f%e3%81%a0%e3%81%95%e3%81%84%e3%80%82%0a%0a%e3%83%8b%e3%83%83%e3%82%af%e3%83%8d%e3%83%bc%e3%83%a0%ef%bc%9a" + UnityEngine.WWW.EscapeURL(m_nickname) +
            "%0a%e3%83%91%e3%82%b9%e3%83%af%e3%83%bc%e3%83%89%ef%bc%9a" + UnityEngine.WWW.EscapeURL(popup.texts[1].text) +
            "%0a%ef%bc%a9%ef%bc%a4%ef%bc%9a" + UnityEngine.WWW.EscapeURL(m_id) +
            "%0a%e3%82%bb%e3%82%ad%e3%83%a5%e3%83%aa%e3%83%86%e3%82%a3ID%ef%bc%9a" + UnityEngine.WWW.EscapeURL(popup.texts[3].text) +
            "%0a%0a%e3%81%93%e3%82%8c%e3%82%89%e3%81%ae%e3%83%a6%e3%83%bc%e3%82%b6%e3%83%bc%e6%83%85%e5%a0%b1%e3%81%af%e3%80%81%e3%83%ad%e3%82%b0%e3%82%a4%e3%83%b3%e6%99%82%e3%81%ab%e5%bf%85%e8%a6%81%e3%81%aa%e6%83%85%e5%a0%b1%e3%81%a7%e3%81%99%e3%80%82%0a%e7%b5%b6%e5%af%be%e3%81%ab%e5%bf%98%e3%82%8c%e3%81%aa%e3%81%84%e3%82%88%e3%81%86%e3%81%ab%e3%81%8a%e9%a1%98%e3%81%84%e8%87%b4%e3%81%97%e3%81%be%e3%81%99%e3%80%82";
            // destination is empty, so the mail app opens with no recipient filled in.
            UnityEngine.Application.OpenURL("mailto:" + destination + "?subject=" + subject + "&body=" + body);
        };
        button.Add(b);
        
        //表示画像
        UnityEngine.Vector3[] SpritePos = {
													 new UnityEngine.Vector3(0, 0, 0),
													 new UnityEngine.Vector3(60,  60, 0),
													 new UnityEngine.Vector3(150,  130, 0),
													 new UnityEngine.Vector3(150,  162, 0),
													 new UnityEngine.Vector3(150,  194, 0),
													 new UnityEngine.Vector3(150,  226, 0),
													 new UnityEngine.Vector3(60,  300, 0),
                                                     new UnityEngine.Vector3(342, 130, 0),
		                                             new UnityEngine.Vector3(342, 162, 0),
		                                             new UnityEngine.Vector3(342, 194, 0),
		                                             new UnityEngine.Vector3(342, 226, 0),
												 };
		// The count of 11 must match the SpritePos array length, since each index i takes
		// SpritePos[i].
		for (int i = 0; i < 11; ++i) {
			SpriteAnimeObject obj = new SpriteAnimeObject ();			
			obj.LoadFromFile (string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "kidou4"));
			// Maps index to animation sequence. i = 0 and 1 use sequences 0 and 1, i = 2 to 6 use
			// i+3 (for example i = 4 gives 7), and i = 7 to 10 all reuse sequence 4.
			if( i < 2 ) {
				obj.ChangeSeq ((short)i);
			} else if( i >= 2 && i < 7 ) {
				obj.ChangeSeq ((short)(i+3));
			} else {
				obj.ChangeSeq (4);
			}
			obj.m_scale = new UnityEngine.Vector3 (1, 1, 1);
			obj.m_pos = SpritePos [i];
			s = new GGenePopObject.PopupSprite ();
			s.sprites = obj;
			s.isInForm = false;
			sprites.Add (s);
		}
        //テキスト
        float wideX = ValteRio2DManager.getStringSafeSize_Width(m_nickname, 14, 235);
        // The nickname slot's width comes from getStringSafeSize_Width with size 14 and 235. The
        // other slots use a fixed 14.
        texts.Add(new GGenePopObject.PopTextInf(m_nickname, new UnityEngine.Vector3(462, 145, 0), UnityEngine.Color.white, wideX, 14, UnityEngine.TextAnchor.MiddleCenter));
        // Slot order matters: index 1 is the empty password slot and index 3 the empty security ID
        // slot. The success callback and the mail callback address both by index.
        texts.Add(new GGenePopObject.PopTextInf(string.Empty, new UnityEngine.Vector3(462, 177, 0), UnityEngine.Color.white, 14, 14, UnityEngine.TextAnchor.MiddleCenter));
        texts.Add(new GGenePopObject.PopTextInf(m_id, new UnityEngine.Vector3(462, 209, 0), UnityEngine.Color.white, 14, 14, UnityEngine.TextAnchor.MiddleCenter));
        texts.Add(new GGenePopObject.PopTextInf(string.Empty, new UnityEngine.Vector3(462, 241, 0), UnityEngine.Color.white, 14, 14, UnityEngine.TextAnchor.MiddleCenter));

        // The popup slides in and out using DtoU, with 3f and no extra argument (null).
        popup = GGenePopObject.createObject(
						GGenePopObject.SLIDETYPE.DtoU,
						GGenePopObject.SLIDETYPE.DtoU,
						3f,
                        sprites,
                        button,
                        texts,
                        null
					);
        popup.init();
	}

	public override void _main(ValteRioInput input)
	{
		popup.main(input);
	}

	public override void _draw()
	{
		popup.draw();
	}

	/// <summary>
	/// The ticket thread is listed before the password thread, and the password request reads
	/// LocalSaveData.getTicketID().
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
        return new NetworkThreadObject[] {   
                    LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_INHERITING),
							createPasswordThread(NetworkSetting.IS_DUMMY_CONNECT_INHERITING)
					};
	}


    //パスワード情報の取得
    NetworkThreadObject createPasswordThread(bool dummy = true)
    {
        return new NetworkThreadObject(
                    () =>
                    {
                        // The request is built inside the lambda, so the user, terminal and ticket
                        // IDs are read when the thread builds it, not when this method is called.
                        return new PrilaLio.GameConnectProt.get_app_version_fot_android_Q{user_id = LocalSaveData.getUserID(),
                                                                                               term_id = LocalSaveData.getTermID(),
                                                                                               ticket_id = LocalSaveData.getTicketID()
                                                                                              };
                    },
                    MenuScene.m_instance.createSuccessCall(
                        (PrilaLio.GameConnect.GssProtocolBase r) =>
                        {
                            // On a null response the two slots stay empty and the ticket is kept.
                            if (r == null)
                            {
                                return ;
                            }

                            // A direct cast, so a response of any other type throws instead of
                            // being skipped.
                            PrilaLio.GameConnectProt.get_app_version_fot_android_R temp
                                = (PrilaLio.GameConnectProt.get_app_version_fot_android_R)r;
                            popup.texts[1].text = temp.password;
                            popup.texts[3].text = temp.sec_id;
                            // The ticket is deleted only after both values are stored.
                            LocalSaveData.deleteTicketID();
                        }
                    ),
                    MenuScene.m_instance.createErrorCall(() =>
                    {
                    }),
                    dummy,200,0,false
                );
    }
   

	public override void _startAnimeStartFunc()
	{
        popup.startPopUP();
		base._startAnimeStartFunc();
	}

	public override void _returnAnimeStartFunc()
	{
        // Closing the popup routes its end to this object's _returnAnimeEndFunc, while
        // _addSceneAnimeStartFunc below routes it to the base implementation.
        popup.setEndMode(() => { this._returnAnimeEndFunc(); });
		base._returnAnimeStartFunc();
	}
    public override void _addSceneAnimeStartFunc()
    {
        popup.setEndMode(() => { base._returnAnimeEndFunc(); });
        base._addSceneAnimeStartFunc();
    }
	public override bool _isInOutAnimetionEnd()
	{
        // In/out animation completion is delegated entirely to the popup.
        return popup.isInOutEnd();
	}

    public override string getGuidanceText()
    {
        return "您的引繼資訊。";
    }


	public override int getDrawState() { return 0; }
}
