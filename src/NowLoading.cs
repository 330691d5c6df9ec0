/*
 * Counts frames in main and, in draw, dims the whole 720x480 screen with half-transparent black
 * and centres a loading label whose trailing dots change with that count; init resets the count to
 * zero.
 */
using UnityEngine;

/// <summary>
/// 処理待ちの間、画面を暗くして「讀取中」を表示する
/// </summary>
public class NowLoading
{
	private int m_time = 0;					// 経過フレーム

	/// <summary>
	/// 初期化
	/// </summary>
	public void init()
	{
		m_time = 0;
	}

	/// <summary>
	/// 更新（点の数を進める）
	/// </summary>
	public void main()
	{
		m_time++;
	}

	/// <summary>
	/// 描画：画面全体を半透明の黒で覆い、中央に文字を出す（点は20フレームごとに増えて3個で戻る）
	/// </summary>
	public void draw()
	{
		ValteRio2DManager.textBufferDraw();
		ValteRio2DManager.clearDepth(0, 0, 720, 480, 100);
		ValteRio2DManager.drawSprite(string.Empty, 0, 0, 720, 480, 0, ValteRio.Math.Matrix44.createTranslate(0, ValteRioSceneManager.getCameraOffset().y, 0), 0, 0, 0, 0.5f);
		// (m_time / 20) % 4 gives 0 to 3 dots: frame 45 gives 2, and frame 80 wraps back to none.
		// The sprite and the label both shift by the camera's vertical offset.
		ValteRio2DManager.drawText("讀取中" + new string('.', (m_time / 20) % 4), 360, 240 + ValteRioSceneManager.getCameraOffset().y, 0, Color.white, 12, 12, TextAnchor.MiddleCenter);
	}
}
