/*
 * Shows floating text above a battle unit. It rises 30 pixels over the first 20 frames and fades
 * out over the next 20. update advances a frame counter, and isEnd reports true from frame 40 on.
 * The position is fixed when the object is made, so the text doesn't follow a unit that moves.
 */
using UnityEngine;

/// <summary>ユニットの上に浮かび上がって消える文字（ダメージ値・MISS・状態）</summary>
public class DmageDrawObject : BattleObject
{
	const int DRAW_TIME = 40;

	string m_text;
	float m_size;		// 文字サイズ（10が標準）
	bool m_critical;
	int m_time = 0;
	float m_x;
	float m_y;

	public DmageDrawObject(BattleUnit unit, string text, int size, int offsetY, bool critical)
	{
		m_text = text;
		m_size = size;
		m_critical = critical;
		m_x = unit.m_pos.x;
		// The text starts above the unit by its size plus offsetY.
		m_y = unit.m_pos.y - unit.getSize() - offsetY;
	}

	public void update()
	{
		m_time++;
	}

	/// <summary>最初の半分で30px浮き、残りで消えていく</summary>
	public void draw()
	{
		float t = Mathf.Min(1f, m_time / (DRAW_TIME * 0.5f));
		// Example: at m_time 30, alpha is 1 - (30 - 20) / 20 = 0.5. Before frame 20 it stays at 1.
		float a = m_time < DRAW_TIME / 2 ? 1f : 1f - (m_time - DRAW_TIME / 2) / (DRAW_TIME * 0.5f);
		Color c = m_critical ? new Color(1f, 0.9f, 0.2f, a) : new Color(1f, 1f, 1f, a);
		ValteRio2DManager.drawText(m_text, m_x, m_y - 30f * t, -2f, c, m_size, m_size, TextAnchor.MiddleCenter);
	}

	public bool isEnd()
	{
		return m_time >= DRAW_TIME;
	}

	public BattleUnit getUnit()
	{
		return null;
	}

	public void setLink(BattleObject obj)
	{
	}

	public bool isFirst()
	{
		return false;
	}

	public bool update_wait()
	{
		return false;
	}
}
