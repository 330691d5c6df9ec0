/*
 * Draws a dark band with one line of text and scrolls the text left when it is wider than the
 * band's inner area. main must run each frame to move the scroll. draw shifts the text by m_scroll
 * inside a clip rectangle set in 10 on each side.
 */
using UnityEngine;
using ValteRio.Math;

/// <summary>
/// 画面上部の案内文の帯。幅に収まらない文は右から左へ流す。m_posは帯の左上
/// </summary>
public class GuideObject
{
	// 1フレームに流す量
	private const float SCROLL_SPEED = 1.0f;
	// 流し始めるまで・流し終えてからの待ち（フレーム）
	private const int WAIT_TIME = 60;
	private const float TEXT_SIZE = 12.0f;
	private const float HEIGHT = 30.0f;

	public ValteRio.Math.Vector3 m_pos = new ValteRio.Math.Vector3(0, 0, 0);

	private string m_text = string.Empty;
	private float m_width;
	private float m_textWidth;
	private float m_scroll;
	private int m_wait;

	public GuideObject()
	{
	}

	public static GuideObject createObject(string text, float width)
	{
		GuideObject obj = new GuideObject();
		obj.m_width = width;
		obj.setString(text);
		return obj;
	}

	/// <summary>
	/// 文を差し替えて先頭から出し直す
	/// </summary>
	public void setString(string text)
	{
		m_text = text;
		m_textWidth = ValteRio2DManager.getStringWidth(text, TEXT_SIZE);
		m_scroll = 0;
		m_wait = WAIT_TIME;
	}

	/// <summary>
	/// 流す。端まで流したら待ってから先頭に戻す
	/// </summary>
	public void main()
	{
		// The inner width is m_width minus 20; text that fits never moves.
		if (m_textWidth <= m_width - 20)
		{
			return;
		}
		if (m_wait > 0)
		{
			m_wait--;
			// A wait that ends with the text scrolled means the end was reached, so the text jumps
			// back and waits again. For width 300 and text 400 wide: wait 60, scroll 120 frames,
			// wait 60, reset, repeat.
			if (m_wait == 0 && m_scroll > 0)
			{
				m_scroll = 0;
				m_wait = WAIT_TIME;
			}
			return;
		}
		m_scroll += SCROLL_SPEED;
		if (m_scroll >= m_textWidth - (m_width - 20))
		{
			m_wait = WAIT_TIME;
		}
	}

	public void draw()
	{
		draw(0);
	}

	/// <summary>
	/// scrollXはリストの横スクロール量（帯ごとずらす）
	/// </summary>
	public void draw(float scrollX)
	{
		float x = m_pos.x - scrollX;
		float y = m_pos.y;
		ValteRio2DManager.drawSprite(string.Empty, x, y, x + m_width, y + HEIGHT, m_pos.z, Matrix44.identity(), 0, 0, 0, 0.6f);
		Rect clip = new Rect(x + 10, y, m_width - 20, HEIGHT);
		// The black copy, one pixel right and down, sits under the white text as a shadow.
		ValteRio2DManager.drawText(m_text, x + 11 - m_scroll, y + HEIGHT * 0.5f + 1, m_pos.z, Color.black, TEXT_SIZE, TEXT_SIZE, TextAnchor.MiddleLeft, clip);
		ValteRio2DManager.drawText(m_text, x + 10 - m_scroll, y + HEIGHT * 0.5f, m_pos.z, Color.white, TEXT_SIZE, TEXT_SIZE, TextAnchor.MiddleLeft, clip);
	}
}
