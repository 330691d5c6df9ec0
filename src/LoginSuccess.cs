/*
 * Shows the logged-in player's name and ID over a background animation, with a next button that
 * moves the menu on. The owning MenuScene calls startConnect to load user info, then init, then
 * main and draw each frame. init replaces the ID and name given to the constructor with the saved
 * ID and the loaded user name, so what is drawn comes from those sources.
 */
using UnityEngine;
using ValteRio;
using ValteRio.Math;

/// <summary>
/// ログインしましたシーン。
/// </summary>
class LoginSuccess : MenuScene.MenuSubScene
{
	// MenuSceneのポインタ。
	MenuScene m_manager = null;

	// マイユープレイヤーID。
	int m_userID = 0;

	// アニメーション。
	SpriteAnimeObject m_anim = new SpriteAnimeObject();

	// 次へ。
	ValteRioTouchButton m_next = new ValteRioTouchButton();

	// プレイヤー名。
	string m_name = string.Empty;

	// ボタン。
	ValteRioTouchButton m_button = new ValteRioTouchButton();

	/// <summary>
	/// MenuSceneのポインタをセット。
	/// </summary>
	/// <param name="manager"></param>
	public LoginSuccess( MenuScene manager, int id, string name )
	{
		// These values are overwritten in init by LocalSaveData and GlobalDatas.
		m_manager = manager;
		m_userID = id;
		m_name   = name;
	}

	/// <summary>
	/// ガイドの有無
	/// </summary>
	/// <returns></returns>
	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// 通信開始。
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		// 情報ロード。
		return new NetworkThreadObject[]{ NetworkThread.createLoadUserInfoThread( m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE ) };
	}

    /// <summary>
    /// 初期化処理
    /// </summary>
    public override void init()
    {
        // Sequence 13 of this animation file is the scene's backdrop. The next button below uses
        // sequences 14 and 15 of the same file for its untouched and touched states.
        m_anim.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        m_anim.ChangeSeq(13);
        m_anim.Update();

        // 次へ。
        m_next.Width = 80;
        m_next.Height = 80;
        m_next.Pos.Set(670, 420, 0);
        SpriteAnimeObject next_button_anim = new SpriteAnimeObject();
        next_button_anim.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        next_button_anim.ChangeSeq(14);
        m_next.setSpriteAnime(next_button_anim, 0.5f, 0.5f, false, false);
        m_next.onTouchIndex = 15;
        m_next.noTouchIndex = 14;
        m_next.m_touchSe = 1;

        // ボタン。
        m_button.Width = 260f;
        m_button.Height = 82f;
        m_button.Pos.Set(230f, 375f, 0f);
        m_button.base_x = m_button.base_y = 0;

        m_userID = LocalSaveData.getUserID();
        m_name = GlobalDatas.m_userdata.m_userName;
        // The ID read just above is written back to the local save file, and pending push data is
        // cleared.
        LocalSaveData.save_file();
        PushSaveData.clear();

        // 引き継ぎボタンが押されていたら、ここで初期化しておく。
        GGFCondition.connect = false;

    }

	/// <summary>
	/// メイン処理
	/// </summary>
	public override void main(ValteRioInput input)
	{
		m_anim.Update();

		if( m_next.isTouchUp( input ) )
		{
			// On a touch released over the next button, the sub-scene list is cleared and replaced
			// by a single InformationScene built on the same manager.
			m_manager.clearAddScene(new MenuScene.MenuSubScene[]{ new InformationScene( m_manager ) }); 
		}
	}

	/// <summary>
	/// 描画処理
	/// </summary>
	public override void draw()
	{
        ValteRio2DManager.drawSprite("Image/connect_bg", 0f, 0f, 720f, 480f, 10f, Matrix44.identity(), 1, 1, 1, 1, 0, 0, 1, 1, false, false);
        m_anim.Draw();
        m_next.draw();

        // Name and ID share the centre x of 360 on the 720-wide screen and are drawn 77 pixels
        // apart vertically.
        ValteRio2DManager.drawText(m_name, 360, 210, -1, Color.black, 14, 14, TextAnchor.MiddleCenter);
        ValteRio2DManager.drawText(m_userID.ToString(), 360, 287, -1, Color.black, 14, 14, TextAnchor.MiddleCenter);
	}
}
