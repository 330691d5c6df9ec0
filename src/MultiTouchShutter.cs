/*
 * A covering bar that stays full for m_wait GUI passes, then shrinks toward its centre line over
 * m_open passes. onGuimain counts the passes.
 */
using UnityEngine;

/// <summary>
/// 画面を覆うシャッター。GUIパスを数え、待ち時間の後に開き、開き切ったら終わる。
/// 存在する間、呼び出し側は入力を受けない（前の画面からの重なったタッチを捨てる）。
/// </summary>
public class MultiTouchShutter
{
	private float m_z;
	private int m_wait;
	private int m_open;
	private int m_count;
	private float m_width;
	private float m_height;
	private float m_x;
	private float m_y;

	/// 深度z、待ちGUIパス数、開くGUIパス数、覆う幅と高さ、中心位置
	public static MultiTouchShutter createObject(float z, int wait, int open, float width, float height, float x, float y)
	{
		MultiTouchShutter obj = new MultiTouchShutter();
		obj.m_z = z;
		obj.m_wait = wait;
		obj.m_open = open;
		obj.m_width = width;
		obj.m_height = height;
		obj.m_x = x;
		obj.m_y = y;
		return obj;
	}

	/// GUIパスごとに呼ぶ。開き切ったらtrue
	public bool onGuimain()
	{
		m_count++;
		return m_count >= m_wait + m_open;
	}

	public void draw()
	{
		float rate = 1f;
		if (m_count > m_wait && m_open > 0)
		{
			// With wait 10 and open 20, count 20 gives rate 0.5 and half the height. Count 30
			// gives 0, and onGuimain returns true. Open 0 keeps it full.
			rate = 1f - (float)(m_count - m_wait) / (float)m_open;
		}
		float h = m_height * 0.5f * Mathf.Clamp01(rate);
		ValteRio2DManager.drawSprite(string.Empty, m_x - m_width * 0.5f, m_y - h, m_x + m_width * 0.5f, m_y + h, m_z, 0f, 0f, 0f, 1f);
	}
}
