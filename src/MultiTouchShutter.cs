using UnityEngine;

/// <summary>
/// 画面を覆うシャッター. 閉じたまま待ち、指が全て離れてから開く.
/// 開き終わるまで下の画面は入力を受けない（onGuimain が true を返したら外す）
/// </summary>
public class MultiTouchShutter
{
	float m_z;
	int m_waitFrame;	// 閉じたまま待つ描画回数
	int m_openFrame;	// 開くのにかける描画回数
	int m_count;
	float m_width;
	float m_height;
	float m_x;			// 中心
	float m_y;

	/// <summary>
	/// 作成. (x,y)を中心に幅width高さheightを覆う
	/// </summary>
	public static MultiTouchShutter createObject(float z, int waitFrame, int openFrame, float width, float height, float x, float y)
	{
		MultiTouchShutter ret = new MultiTouchShutter();
		ret.m_z = z;
		ret.m_waitFrame = waitFrame;
		ret.m_openFrame = openFrame;
		ret.m_width = width;
		ret.m_height = height;
		ret.m_x = x;
		ret.m_y = y;
		return ret;
	}

	/// <summary>
	/// OnGUI から呼ぶ. 描画イベントごとに進め、開き終えたら true
	/// </summary>
	public bool onGuimain()
	{
		if (Event.current == null || Event.current.type != EventType.Repaint)
		{
			return false;
		}
		// 待ちの間は指が触れていれば数え直す
		if (m_count < m_waitFrame && (Input.touchCount > 0 || Input.GetMouseButton(0)))
		{
			m_count = 0;
			return false;
		}
		m_count++;
		return m_count >= m_waitFrame + m_openFrame;
	}

	public void draw()
	{
		// 開いた割合 0:閉 1:開
		float rate = m_count <= m_waitFrame ? 0.0f : (float)(m_count - m_waitFrame) / m_openFrame;
		float half = m_height * 0.5f * (1.0f - rate);
		float left = m_x - m_width * 0.5f;
		float right = m_x + m_width * 0.5f;
		ValteRio2DManager.drawSprite(string.Empty, left, m_y - m_height * 0.5f, right, m_y - m_height * 0.5f + half, m_z, null, 0.0f, 0.0f, 0.0f, 1.0f);
		ValteRio2DManager.drawSprite(string.Empty, left, m_y + m_height * 0.5f - half, right, m_y + m_height * 0.5f, m_z, null, 0.0f, 0.0f, 0.0f, 1.0f);
	}
}
