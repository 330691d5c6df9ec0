/*
 * Draws a close button. A touch released inside its 60x60 area plays sound effect 3 and switches
 * to the press animation, and the callback fires only after that animation ends. main must be
 * called every frame for the effect to advance. While the effect runs, draw shows the effect
 * frames instead of the plain button.
 */
using ValteRio;
using Vector3 = ValteRio.Math.Vector3;
using Vector2 = UnityEngine.Vector2;
using UnityEngine;

/// <summary>
/// 閉じるボタン。押すと押下エフェクトを流し、終わった時にコールバックを呼ぶ。
/// CloseButton を親に付ければ一緒に動く
/// </summary>
public class CloseButtonObject
{
	public delegate void Callback();

	public ValteRio_AnimeObject CloseButton = new ValteRio_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/close.bytes", new Color(1, 1, 1, 1), 0, 1, true);
	public ValteRio_AnimeObject CloseButton_effect = new ValteRio_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/close.bytes", new Color(1, 1, 1, 1), 1, 1, true);
	/// <summary>
	/// 60x60 の判定。CloseButton の中心に合わせる
	/// </summary>
	public ValteRio_UnityTouchState CloseButton_touch = new ValteRio_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(0, 0), -1, new Vector2[] { new Vector2(-30, -30), new Vector2(30, -30), new Vector2(30, 30), new Vector2(-30, 30) });
	public bool CloseButton_flag = false;

	private Callback m_callback = null;

	public CloseButtonObject()
	{
	}

	public static CloseButtonObject createObject(Callback call)
	{
		CloseButtonObject obj = new CloseButtonObject();
		obj.m_callback = call;
		// The effect and the touch area are parented to CloseButton, so moving CloseButton moves
		// them too.
		obj.CloseButton_effect.root = obj.CloseButton;
		obj.CloseButton_touch.root = obj.CloseButton;
		return obj;
	}

	/// <summary>
	/// 押下エフェクトの最中か（この間は他の入力を受けない）
	/// </summary>
	public bool isEffect()
	{
		return CloseButton_flag;
	}

	public void main(ValteRioInput input)
	{
		CloseButton.main(null);
		// While the effect plays, main returns before reading input, so extra taps are ignored.
		if (CloseButton_flag)
		{
			CloseButton_effect.main(null);
			if (CloseButton_effect.isEnd())
			{
				// The effect is reset and the flag cleared before the callback, so the button
				// works again if the callback keeps it.
				CloseButton_effect.reset();
				CloseButton_flag = false;
				if (m_callback != null)
				{
					m_callback();
				}
			}
			return;
		}
		if (CloseButton_touch.isTouchUp(input))
		{
			CloseButton_flag = true;
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(3));
		}
	}

	public void draw()
	{
		if (CloseButton_flag)
		{
			CloseButton_effect.draw();
		}
		else
		{
			CloseButton.draw();
		}
	}
}
