/*
 * Base for a dialog that slides from y = WINDOW_HEIGHT to 0, idles, then slides back and raises
 * m_end; subclasses supply main and draw. update runs once per frame and moves m_pos by 40 per
 * call in modes 0 and 2 before calling main. A subclass starts the exit by setting m_animMode to
 * 2.
 */
using UnityEngine;

/// <summary>
/// 年齢確認ダイアログ(ASys*)の基底. 下から出てきて、m_animMode 2 で下へ戻り、戻りきると m_end
/// </summary>
public class AgeSystemBase
{
	// 出入りの移動量
	const float MOVE_SPEED = 40.0f;

	protected SpriteAnimeObject m_mainFrame;
	protected SpriteAnimeObject m_anim2;
	protected ValteRioTouchButton m_button;
	protected bool m_touch;
	/// <summary>
	/// 0:出てくる 1:待機 2:戻る
	/// </summary>
	protected int m_animMode;
	protected ValteRio.Math.Vector3 m_pos = new ValteRio.Math.Vector3(0, ValteRioSceneManager.WINDOW_HEIGHT, 0);
	protected bool m_end;

	public virtual void main(ValteRioInput input)
	{
	}

	public virtual void draw()
	{
	}

	/// <summary>
	/// 1フレーム分. 出入りを進めてから main を呼ぶ. 出入りの間は入力を渡さない
	/// </summary>
	public void update(ValteRioInput input)
	{
		if (m_animMode == 0)
		{
			m_pos.y -= MOVE_SPEED;
			if (m_pos.y <= 0.0f)
			{
				m_pos.y = 0.0f;
				m_animMode = 1;
			}
		}
		else if (m_animMode == 2 && !m_end)
		{
			m_pos.y += MOVE_SPEED;
			if (m_pos.y >= ValteRioSceneManager.WINDOW_HEIGHT)
			{
				m_pos.y = ValteRioSceneManager.WINDOW_HEIGHT;
				m_end = true;
			}
		}

		// While the dialog is moving, main gets a new ValteRioInput instead of the real one, so
		// taps during the slide are not passed on.
		main(m_animMode == 1 ? input : new ValteRioInput());
	}

	public bool isEnd()
	{
		return m_end;
	}
}
