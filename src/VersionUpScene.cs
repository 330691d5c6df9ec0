/*
 * Shows a full-screen notice over the connect background and quits the application when a touch is
 * released or the back key is pressed.
 */
using UnityEngine;

/// <summary>
/// 新しいバージョンのお知らせ. この版では先へ進めないので、タッチでアプリを終える
/// </summary>
class VersionUpScene : MenuScene.MenuSubScene
{
	MenuScene m_manager;

	public VersionUpScene(MenuScene manager)
	{
		m_manager = manager;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override void main(ValteRioInput input)
	{
		if (input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP || input.isBackKey())
		{
			Application.Quit();
		}
	}

	public override void draw()
	{
		ValteRio2DManager.drawSprite("Image/connect_bg", 0, 0, 720, 480, 10, ValteRio.Math.Matrix44.identity());
		// Drawn one pixel right and down in black before the white copy, giving the text a shadow.
		ValteRio2DManager.drawText("有新版本可進行更新。\n請更新應用程式後再次啟動。\n點擊畫面後結束遊戲。", 361, 241, 0.0f, Color.black, 10, 10, TextAnchor.MiddleCenter);
		ValteRio2DManager.drawText("有新版本可進行更新。\n請更新應用程式後再次啟動。\n點擊畫面後結束遊戲。", 360, 240, 0.0f, Color.white, 10, 10, TextAnchor.MiddleCenter);
	}
}
