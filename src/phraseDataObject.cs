/*
 * One touchable line of set-phrase text. update moves a 400x60 button to m_pos, main calls back
 * with true on release, and draw renders white text over a black shadow offset by 2.
 */
using UnityEngine;
using Vector2 = ValteRio.Math.Vector2;

/// <summary>
/// 定型文一行(CommentList2 のコメント入力枠)：タッチすると呼び出し側へ知らせる
/// </summary>
class phraseDataObject
{
	public delegate void Callback(bool touch);

	public string m_text = string.Empty;

	//枠の中の位置(文字の左上)
	public Vector2 m_pos = new Vector2();

	//当たり判定(カーソルの枠と同じ行の高さ60)
	ValteRioTouchButton m_button = new ValteRioTouchButton();

	public phraseDataObject(string text)
	{
		m_text = text;
		m_button.Width = 400;
		m_button.Height = 60;
		m_button.base_x = 0;
		m_button.base_y = 0;
		m_button.EnableText = false;
	}

	/// <summary>
	/// 位置を当たり判定へ移す
	/// </summary>
	public void update()
	{
		// Offset 15 in y from the text position. Call this after changing m_pos, or the hit box
		// stays at the old place.
		m_button.Pos = new Vector3(m_pos.x, m_pos.y - 15, 0);
	}

	public bool isTouch(float x, float y)
	{
		return m_button.isTouch(x, y);
	}

	/// <summary>
	/// 離した時に call(true)
	/// </summary>
	public void main(ValteRioInput input, Callback call)
	{
		if (m_button.isTouchUp(input))
		{
			call(true);
		}
	}

	public void draw()
	{
		ValteRio2DManager.drawText(m_text, m_pos.x + 2, m_pos.y + 2, 0.0f, new Color(0, 0, 0), 12, 12, TextAnchor.UpperLeft);
		ValteRio2DManager.drawText(m_text, m_pos.x, m_pos.y, 0.0f, new Color(1, 1, 1), 12, 12, TextAnchor.UpperLeft);
	}
}
