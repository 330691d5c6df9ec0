/*
 * Runs the title screen. init loads the title texture and a touch animation, sets up sound from
 * the mount list and saved volume settings, and starts background music. main waits 30 frames,
 * then pulses the animation's alpha every frame. draw renders the title image, the animation and
 * two shadowed debug lines.
 */
using UnityEngine;
using System;

using ValteRio;
using ValteRio.Math;


/// <summary>
/// ゲーム開始の選択ウィンドウ的な
/// </summary>
class TitleWindowScene : MenuScene.MenuSubScene
{
	/// <summary>
	/// メニューポインタ
	/// </summary>
	MenuScene m_manager = null;

    /// <summary>
    /// Number of frames during which main returns before updating the animation; the colour phase
    /// still advances during the wait.
    /// </summary>
    int wait_time = 30;

	const float COLOR_SPEED = 0.02f;
	/// <summary>
	/// Fade phase that runs from -1 up to 1 and then wraps back. The alpha is its square, so the
	/// animation is opaque at both ends and transparent at 0.
	/// </summary>
	float color = -1;
	SpriteAnimeObject m_anim = new SpriteAnimeObject();

    public TitleWindowScene(MenuScene manager)
    {
        m_manager = manager;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    /// <summary>
    /// 初期化処理。
    /// </summary>
    public override void init()
    {
        ValteRioTextureManager.loadResouce("Image/title");

        m_anim.LoadFromFileResouce("FrameWork/anim/touch.bytes");
        m_anim.ChangeSeq(0);

        m_anim.m_pos.Set(200, 350, 0);
        m_anim.m_scale.Set(1.5f, 1.5f, 0);
        m_anim.Update();

		//サウンドオブジェクトのセットアップ。
        ValteRioSceneManager.m_soundManager.init(true, LocalSaveData.m_soundCpkManager.getCpkMountList());


        // BGMを読み込む
        LocalSaveData.load_file();
        if ( ValteRioSceneManager.m_soundManager != null )
		{
			// When mute is nonzero, both volumes are forced to 0 instead of using the saved
			// levels.
			if(LocalSaveData.mute == 0)
			{
				ValteRioSceneManager.m_soundManager.BgmVolume = LocalSaveData.bgm_volume;
				ValteRioSceneManager.m_soundManager.SeVolume  = LocalSaveData.se_volume;
			}
			else
			{
				ValteRioSceneManager.m_soundManager.BgmVolume = 0;
				ValteRioSceneManager.m_soundManager.SeVolume  = 0;
			}
		}
		//BGM再生。
        ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(1));
    }

    /// <summary>
    /// 更新
    /// </summary>
	public override void main(ValteRioInput input)
	{
		color += COLOR_SPEED;
		if(color >= 1.0f)
		{
			color = -1.0f;
		}

        if (wait_time > 0)
        {
            wait_time--;
            return;
        }

		m_anim.Update();
        // For example, a color of -1 gives alpha 255, 0.5 gives 63 and 0 gives 0. Stepping by
        // 0.02, one fade out and back takes about 100 frames.
        m_anim.color.setA((byte)(255 * (color * color)));

        if (input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP)
        {
        }
    }

    /// <summary>
    /// Ｂｇ描画。
    /// </summary>
    public override void draw()
    {
        ValteRio.Math.Matrix44 mat = ValteRio.Math.Matrix44.createTranslate(0, 0, 0);
        ValteRio2DManager.drawSprite("Image/title", 0, 0, 1024, 1024, 10, mat, 1, 1, 1, 1, 0, 0, 1, 1, false, false);

		m_anim.Draw();

		//デバッグ情報表示
		ValteRio2DManager.drawText("應用程式版本(Debug):" + GameResourcesRoot.DEBUG_GAME_VERSION, 719, 2, 0,
                                                 Color.black, 10, 10, TextAnchor.UpperRight);
		// The white copy is drawn one pixel left and up after the black one, so the black shows
		// through as a shadow. Swapping the order would hide the white text under the black.
		ValteRio2DManager.drawText("應用程式版本(Debug):" + GameResourcesRoot.DEBUG_GAME_VERSION, 718, 1, 0,
                                                 Color.white, 10, 10, TextAnchor.UpperRight);

		ValteRio2DManager.drawText("APP作成日時:" + GameResourcesRoot.GAME_CREATE_TIME, 719, 21, 0,
                                                 Color.black, 10, 10, TextAnchor.UpperRight);
		ValteRio2DManager.drawText("APP作成日時:" + GameResourcesRoot.GAME_CREATE_TIME, 718, 20, 0,
                                                 Color.white, 10, 10, TextAnchor.UpperRight);
    }
}
