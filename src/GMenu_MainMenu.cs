/*
 * Builds the eight global-menu buttons on a two-column grid and reports which one was released
 * this frame. draw adds an EVENT label to each button whose event is active in the shared
 * eventInfo.
 */
using UnityEngine;
using Vector3 = ValteRio.Math.Vector3;

/// <summary>
/// グローバルメニューの一覧(右下のメニューボタンで開く). 基地・任務・編隊・開發・轉蛋・Ｇ競技場・商店・其他
/// </summary>
public class GMenu_MainMenu
{
	public enum BUTTON
	{
		BASE,
		QUEST,
		FORCE,
		DEVELOP,
		GASHA,
		GCOLO,
		SHOP,
		ETC,
		MAX,
	}

	/// <summary>
	/// The names are indexed by BUTTON, so their order must match the enum.
	/// </summary>
	static readonly string[] NAMES = { "基地", "任務", "部隊編隊", "開發", "轉蛋", "Ｇ競技場", "商店", "其他" };

	/// <summary>
	/// 基地トップで取ったイベントの状態. イベント中のボタンに印を出す
	/// </summary>
	public static GameEventObject eventInfo;

	ValteRioTouchButton[] m_buttons = new ValteRioTouchButton[(int)BUTTON.MAX];

	public GMenu_MainMenu()
	{
		// 2列4段. 左上から順に
		for (int i = 0; i < m_buttons.Length; i++)
		{
			m_buttons[i] = new ValteRioTouchButton();
			m_buttons[i].Text = NAMES[i];
			// i=5 gives x = 400 + 160 = 560 and y = 90 + 2*70 = 230. Buttons sit at z -20 and the
			// backdrop at -19.
			m_buttons[i].Pos.Set(400 + (i % 2) * 160, 90 + (i / 2) * 70, -20);
			m_buttons[i].Width = 150;
			m_buttons[i].Height = 60;
			m_buttons[i].base_x = 0;
			m_buttons[i].base_y = 0;
			m_buttons[i].m_touchSe = 4;
		}
	}

	/// <summary>
	/// 押されたボタン. なければ MAX
	/// </summary>
	public BUTTON main(ValteRioInput input)
	{
		for (int i = 0; i < m_buttons.Length; i++)
		{
			if (m_buttons[i].isTouchUp(input))
			{
				// When several buttons report a release, the first one in enum order wins.
				return (BUTTON)i;
			}
		}
		return BUTTON.MAX;
	}

	public void draw()
	{
		ValteRio2DManager.drawSprite(string.Empty, 390, 80, 330, 290, -19, 0, 0, 0, 0.75f, 0, 0, 1, 1);
		for (int i = 0; i < m_buttons.Length; i++)
		{
			m_buttons[i].draw();
			if (isEvent((BUTTON)i))
			{
				// Right-aligned near the button's right edge, 145 of its 150 width.
				ValteRio2DManager.drawText("EVENT", m_buttons[i].Pos.x + 145, m_buttons[i].Pos.y + 5, -21, Color.yellow, 8, 8, TextAnchor.UpperRight);
			}
		}
	}

	static bool isEvent(BUTTON button)
	{
		if (eventInfo == null)
		{
			return false;
		}
		switch (button)
		{
		// Only the quest and arena buttons can show the label, and none do while eventInfo is
		// null.
		case BUTTON.QUEST:
			return eventInfo.isQuestEvent() || eventInfo.isGuerrillaQuest();
		case BUTTON.GCOLO:
			return eventInfo.isGColoEvent();
		}
		return false;
	}
}
