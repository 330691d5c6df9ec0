/*
 * Lays out a row of text buttons for choosing a unit command: a toggle button followed by one
 * button per COMMAND_TEXT entry, each 64 wide. Call create once with the bottom-left corner, then
 * call main each frame with the current mode and read the result with getCommandMode. draw shows
 * the command buttons only while the panel is open.
 */
using UnityEngine;

/// <summary>
/// 部隊コマンドの操作盤：左下の開閉ボタン（m_control_start_Touch）と、開いた時のコマンドボタン
/// （m_controlTouch、0自由 1前進 2待機 3自動 4後退）
/// </summary>
public class BattleControlObject
{
	public static readonly string[] COMMAND_TEXT = { "自由", "前進", "待機", "自動", "後退" };
	const float BUTTON_W = 64f;
	const float BUTTON_H = 56f;

	public ValteRioTouchButton m_control_start_Touch = new ValteRioTouchButton();
	public ValteRioTouchButton[] m_controlTouch = new ValteRioTouchButton[COMMAND_TEXT.Length];
	short m_mode = 0;
	bool m_open = false;
	Vector3 m_pos;

	public BattleControlObject()
	{
		for (int i = 0; i < m_controlTouch.Length; i++)
		{
			m_controlTouch[i] = new ValteRioTouchButton();
		}
	}

	public void create(Vector3 pos)
	{
		m_pos = pos;
		setButton(m_control_start_Touch, pos.x + BUTTON_W * 0.5f, "指揮");
		for (int i = 0; i < m_controlTouch.Length; i++)
		{
			// Button i is centred at pos.x + 64 * (i + 1.5), so command 0 sits just right of the
			// toggle at x+96 and command 4 at x+352.
			setButton(m_controlTouch[i], pos.x + BUTTON_W * (i + 1.5f), COMMAND_TEXT[i]);
			m_controlTouch[i].m_active = false;
		}
	}

	void setButton(ValteRioTouchButton button, float x, string text)
	{
		button.Pos.Set(x, m_pos.y + BUTTON_H * 0.5f, -10f);
		button.Width = BUTTON_W;
		button.Height = BUTTON_H;
		button.Text = text;
		button.EnableTexture = false;
		button.m_touchSe = 4;
	}

	/// <summary>開閉ボタンで盤を開き、コマンドを押すとそのモードにして閉じる</summary>
	public void main(ValteRioInput input, short mode)
	{
		// The caller's mode overwrites m_mode on every call, so a choice made here lasts only if
		// the caller passes getCommandMode back in on the next frame.
		m_mode = mode;
		if (m_control_start_Touch.isTouchUp(input))
		{
			setOpen(!m_open);
			return;
		}
		for (int i = 0; i < m_controlTouch.Length; i++)
		{
			if (m_controlTouch[i].isTouchUp(input))
			{
				m_mode = (short)i;
				setOpen(false);
				return;
			}
		}
	}

	void setOpen(bool open)
	{
		m_open = open;
		for (int i = 0; i < m_controlTouch.Length; i++)
		{
			m_controlTouch[i].m_active = open;
		}
	}

	public short getCommandMode()
	{
		return m_mode;
	}

	public void draw(float offY)
	{
		float old = ValteRio2DManager.m_drawOffset.y;
		ValteRio2DManager.m_drawOffset.y = offY;
		// While the panel is closed, the toggle shows the name of the current command in place of
		// its own label.
		m_control_start_Touch.Text = m_open ? "閉" : COMMAND_TEXT[m_mode];
		m_control_start_Touch.draw();
		if (m_open)
		{
			for (int i = 0; i < m_controlTouch.Length; i++)
			{
				m_controlTouch[i].TextColor = i == m_mode ? Color.yellow : Color.white;
				m_controlTouch[i].draw();
			}
		}
		ValteRio2DManager.m_drawOffset.y = old;
	}
}
