/*
 * Plays a card development sequence. For FLASH_FRAME frames the old card is covered by a white
 * overlay whose alpha rises. Then, over APPEAR_FRAME frames, the new card fades in while the
 * overlay fades out. main counts frames and, once both phases are done, ends on a touch. draw
 * works out both phases from that same counter. Subclasses replace drawBefore to change what is
 * shown before the flash.
 */
using UnityEngine;

/// <summary>
/// 開発演出. 元のカードが白く光って消え、開発先のカードが現れる. 出きった後のタッチで終わる
/// </summary>
public class DevelopAnimObject
{
	// 元のカードが白くなるまで、開発先が出るまでのフレーム
	protected const int FLASH_FRAME = 40;
	protected const int APPEAR_FRAME = 40;

	protected string m_beforePath;
	protected string m_afterPath;
	protected int m_count = 0;
	protected bool m_end = false;
	protected string m_text = "開發完成！";

	public DevelopAnimObject(int oldId, int newId)
	{
		m_beforePath = GameParameter.getCordPath(oldId);
		m_afterPath = GameParameter.getCordPath(newId);
	}

	public void main(ValteRioInput input)
	{
		// Touches are ignored until count reaches 80 (40 + 40). The counter stops there, so draw
		// keeps showing the finished card.
		if (m_count < FLASH_FRAME + APPEAR_FRAME)
		{
			m_count++;
			return;
		}
		// 出きった後にタッチで終わる
		if (input != null && input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH)
		{
			m_end = true;
		}
	}

	public bool isEnd()
	{
		return m_end;
	}

	public void draw()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_kaihatsu_sekkei.png", 0, 0, 720, 480, 10f, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		if (m_count < FLASH_FRAME)
		{
			// 元のカード. 白の重ねが濃くなる
			float rate = (float)m_count / FLASH_FRAME;
			drawBefore(rate);
			ValteRio2DManager.drawSprite(string.Empty, 285, 135, 435, 345, 1f, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 1f, 1f, 1f, rate, 0f, 0f, 1f, 1f, false, false);
		}
		else
		{
			// 開発先のカード. 白が抜けていく
			float rate = (float)(m_count - FLASH_FRAME) / APPEAR_FRAME;
			drawCard(m_afterPath, rate);
			ValteRio2DManager.drawSprite(string.Empty, 285, 135, 435, 345, 1f, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 1f, 1f, 1f, 1f - rate, 0f, 0f, 1f, 1f, false, false);
		}
		// The completion text appears only after both phases are done, at the same time touches
		// start to count.
		if (m_count >= FLASH_FRAME + APPEAR_FRAME)
		{
			ValteRio2DManager.drawText(m_text, 362, 402, 0, Color.black, 16, 16, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText(m_text, 360, 400, 0, Color.white, 16, 16, TextAnchor.MiddleCenter);
		}
	}

	// 光る前のカード
	protected virtual void drawBefore(float rate)
	{
		drawCard(m_beforePath, 1f);
	}

	// 画面中央から x だけずらして 150x210 で描く
	protected void drawCard(string path, float alpha, float x = 0)
	{
		ValteRio2DManager.drawSprite(path, 285, 135, 435, 345, 2f, ValteRio.Math.Matrix44.createTranslate(x, 0, 0), 0.5f, 0.5f, 0.5f, alpha, 0f, 0f, 1f, 1f, false, false);
	}
}
