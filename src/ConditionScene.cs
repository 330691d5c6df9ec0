using UnityEngine;

/// <summary>
/// フレームワークのコンディション画面に対応するクラスです.
/// / Class that corresponds to the condition screen of the framework.
/// </summary>
public class ConditionScene : MenuScene.MenuSubScene
{
	//	[mikan]は画像サイズを手動で調整したところです
	//	[sex]はプログラム側が関与しているところです

	private GGFCondition.FristCheck con;
	/// Constructor.

	public ConditionScene()
	{
	}
	/// <summary>
	/// 初期化をおこないます.
	/// / Perform the initialization.
	/// </summary>
	public override void init()
	{
		// GGFConditionを生成する
		// Generate GGFCondition

		con = GGFCondition.FristCheck.createObject();

		// 画面表示範囲を設定する.
		// / Set the display range.
		ValteRioSceneManager.updateViewRect_Normal();
		// フレームワークの画面全体のDraw描画処理スイッチをオンにします.
		// / Turn ON the framework of the whole draw drawn processing switch.
		ValteRioSceneManager.frameDraw = true;
	}

	/// <summary>
	/// 画面のメイン処理.
	/// / Main processing screen
	/// </summary>
	/// <param name="input">入力情報 / The input information</param>
	public override void main(ValteRioInput input)
	{
		// A null check here covers both the finished check and a failed createObject; either way
		// the screen is replaced by the logo scene on the next frame.
		if (con == null)
		{
			MenuScene.m_instance.clearAddScene(new LogoScene(MenuScene.m_instance));

			return;
		}

		con.main(input);

		// Clearing con hands control to the null branch above on the following frame, so the scene
		// switch happens one frame after the check ends.
		if (con.end)
		{
			GGFCondition.connect = false;
			con = null;
		}
	}

	/// <summary>
	/// 描画.
	/// / Drawing
	/// </summary>
	public override void draw()
	{
		//少なからず[mikan]

		if (con == null)
		{
			// Nothing is drawn once the check has ended, so the frame before the logo scene
			// appears stays blank.
			return;
		}
		
		ValteRio2DManager.drawSprite("Image/connect_bg", 0, 0, 720, 480, 10, ValteRio.Math.Matrix44.identity());
		
		if (con != null)
		{
			con.draw();
		}
		
	}
}
