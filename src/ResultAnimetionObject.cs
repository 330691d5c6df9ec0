/*
 * Builds the card's texture path and name from a present created for card_id. main counts frames
 * toward the end condition, and draw shows a translucent full-screen overlay, the card picture and
 * the name.
 */
using UnityEngine;

/// <summary>
/// 報酬カードの獲得演出：画面を暗くしてカード絵と名前を出す。SHOW_FRAME 経つかタップ（SKIP_FRAME 以降）で終わる。
/// 派手な演出（レアリティ3以上）は名前の下に見出しを足す
/// </summary>
public class ResultAnimetionObject
{
	const int SHOW_FRAME = 180;
	const int SKIP_FRAME = 30;

	string m_texpath;
	string m_name;
	bool m_super_effect;
	int m_frame = 0;
	bool m_end = false;

	public ResultAnimetionObject(int card_id, bool super_effect)
	{
		PresentsList.PresentsObject obj = PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(CompensationScene.createPresent(card_id)));
		m_texpath = obj.m_texpath;
		m_name = obj.m_cardName;
		m_super_effect = super_effect;
	}

	public void main(ValteRioInput input)
	{
		m_frame++;
		if (m_frame >= SHOW_FRAME || (m_frame >= SKIP_FRAME && input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP))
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
		// s = min(1, frame / 15). Frame 6 gives 0.4, so the 176-pixel card is drawn about 70
		// pixels square around (360, 200), and from frame 15 on it stays full size.
		float s = Mathf.Min(1f, m_frame / 15f);
		ValteRio2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 480f, 0f, ValteRio.Math.Matrix44.identity(), 0f, 0f, 0f, 0.8f, 0f, 0f, 1f, 1f, false, false);
		ValteRio2DManager.drawSprite(m_texpath, -88f * s, -88f * s, 88f * s, 88f * s, 0f, ValteRio.Math.Matrix44.createTranslate(360f, 200f, -1f), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
		ValteRio2DManager.drawText(m_name, 360f, 310f, -1f, Color.white, 12f, 12f, TextAnchor.UpperCenter);
		if (m_super_effect)
		{
			ValteRio2DManager.drawText("稀有獎勵！", 360f, 340f, -1f, Color.yellow, 12f, 12f, TextAnchor.UpperCenter);
		}
	}
}
