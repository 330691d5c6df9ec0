/// <summary>
/// Yes/No popup. Like CautionObjectOk it slides down from y 480 to 0 and fits its text; the pressed
/// button's callback runs once the exit animation ends. Either callback may be null.
/// </summary>
public class CautionObjectYesNo : GGeneObjectInterface
{
	/// <summary>
	/// QuestOpenCaution is the root that _init hangs every other part from, so moving it with
	/// m_anim moves the whole popup.
	/// </summary>
	public ValteRio_Object QuestOpenCaution = new ValteRio_Object(new ValteRio.Math.Vector3(0, 480, 0), new ValteRio.Math.Vector3(1.0f, 1.0f, 1), 0);
	public ValteRio_AnimeObject m_base = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1.0f, 1.0f, 1), 0, "FrameWork/anim/caution", new UnityEngine.Color(1, 1, 1, 1), 0, 1, false);
	public ValteRio_AnimeObject m_yes = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(245, 304, 0), new ValteRio.Math.Vector3(1.0f, 1.0f, 1), 0, "FrameWork/anim/caution", new UnityEngine.Color(1, 1, 1, 1), 1, 1, false);
	public ValteRio_AnimeObject m_no = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(395, 304, 0), new ValteRio.Math.Vector3(1.0f, 1.0f, 1), 0, "FrameWork/anim/caution", new UnityEngine.Color(1, 1, 1, 1), 2, 1, false);
	public ValteRio_AnimeObject m_effect = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1.0f, 1.0f, 1), 0, "FrameWork/anim/caution", new UnityEngine.Color(1, 1, 1, 1), 4, 1, false);
	/// <summary>
	/// Each touch area is a 90 by 38 box, attached to its button graphic in _init.
	/// </summary>
	public ValteRio_UnityTouchState m_yesTouch = createTouch();
	public ValteRio_UnityTouchState m_noTouch = createTouch();

	ValteRio_TransAnimeObject m_anim;
	CallBack m_yesCall;
	CallBack m_noCall;
	ValteRioFontSystem.ValteRioStringData[] m_text;

	// 押されたボタン. 0:なし 1:はい 2:いいえ
	byte m_select = 0;
	bool touchflag = false;
	private float text_size = 1.0f;
	private float height_offset = 0.0f;

	public delegate void CallBack();

	static ValteRio_UnityTouchState createTouch()
	{
		return new ValteRio_UnityTouchState(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1.0f, 1.0f, 1), 0, new UnityEngine.Vector2(45, 19), -1, new UnityEngine.Vector2[]{
			new UnityEngine.Vector2(0,0),
			new UnityEngine.Vector2(90,0),
			new UnityEngine.Vector2(90,38),
			new UnityEngine.Vector2(0,38),
		});
	}

	public override void _init()
	{
		m_base.root = QuestOpenCaution;
		m_yes.root = m_base;
		m_no.root = m_base;
		m_yesTouch.root = m_yes;
		m_noTouch.root = m_no;
		// Moves the root from y 480 to 0 across the keys 0 and 10. _returnAnimeStartFunc replays
		// this in reverse.
		m_anim = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1.0f, QuestOpenCaution, 0, new float[] { 0, 10.0f },
			new UnityEngine.Vector3[] { new UnityEngine.Vector3(0, 480, 0), new UnityEngine.Vector3(0, 0, 0) });

		// 全ての文字列をつないだ長さで 400px に収まる大きさを決める(基準 10)
		string str = string.Empty;
		for (int i = 0; i < m_text.Length; i++)
		{
			str += m_text[i].str;
		}
		// One size for all strings keeps them at the same scale. Each string's size is the fitted
		// size divided by the base 10, so a fit of 8 gives 0.8.
		text_size = ValteRio2DManager.getStringSafeSize_Width(str, 10.0f, 400.0f);
		for (int i = 0; i < m_text.Length; i++)
		{
			m_text[i].size = text_size * (1 / 10.0f);
		}
		// Half the text height; _draw uses it to centre the text block vertically around y 240.
		height_offset = ValteRio2DManager.getStringHeight(str, text_size) * 0.5f;

		m_is_gmenu_on = false;

		ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(2), 0);
	}
	public override void endFunc()
	{
		// m_select is 1 only after a yes press. A value of 0 (nothing pressed) also leads to the
		// no callback.
		CallBack call = m_select == 1 ? m_yesCall : m_noCall;
		if (call != null)
		{
			call();
		}
	}
	public override void _inOutAnimetion()
	{
		m_anim.update();
	}
	public override bool _isInOutAnimetionEnd()
	{
		return m_anim.isEnd();
	}
	public override bool _isNormalAnime()
	{
		return touchflag;
	}
	/// <summary>
	/// Runs while the press effect plays. When the effect ends, it is reset and the exit animation
	/// starts.
	/// </summary>
	public override void _updateNomralAnime()
	{
		if (touchflag)
		{
			m_effect.main();
			if (m_effect.isEnd())
			{
				m_effect.reset();
				touchflag = false;
				_returnAnimeStartFunc();
			}
		}
	}
	public override void _main(ValteRioInput input)
	{
		m_base.main();
		m_yes.main();
		m_no.main();
		// 押すと演出だけ始める. コールバックは退場後の endFunc で
		if (m_yesTouch.isTouchUp(input))
		{
			// Yes is checked first, so if both buttons report a touch-up in the same frame, yes
			// wins.
			m_select = 1;
			m_effect.root = m_yes;
			touchflag = true;
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
		else if (m_noTouch.isTouchUp(input))
		{
			m_select = 2;
			m_effect.root = m_no;
			touchflag = true;
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(3), 0);
		}
	}
	public override void _draw()
	{
		// The draw offset is saved, replaced with the camera's vertical offset, and restored at
		// the end so that other objects draw unaffected.
		ValteRio.Math.Vector3 pos = new ValteRio.Math.Vector3(ValteRio2DManager.m_drawOffset);
		ValteRio2DManager.m_drawOffset.set(0, ValteRioSceneManager.getCameraOffset().y, 0);
		m_base.draw();
		// The text is centred horizontally at 360 and starts height_offset above 240. Both are
		// shifted by the root position so the text moves with the popup.
		ValteRio2DManager.drawText(360 + QuestOpenCaution.pos.x, 240 - height_offset + QuestOpenCaution.pos.y, 0, UnityEngine.TextAnchor.UpperCenter, m_text);
		m_yes.draw();
		m_no.draw();
		if (touchflag)
		{
			m_effect.draw();
		}
		ValteRio2DManager.m_drawOffset = pos;
	}
	/// <summary>
	/// mode 1 で登場アニメを逆に再生する(y 0 から 480)
	/// </summary>
	public override void _returnAnimeStartFunc()
	{
		// Clearing end makes isEnd report false again until the reverse run finishes.
		m_anim.end = false;
		m_anim.mode = 1;
		base._returnAnimeStartFunc();
	}
	public override bool _isGMenuUpperPriority()
	{
		return true;
	}
	/// <summary>
	/// 次のフレームの頭で今のシーンに加える
	/// </summary>
	public static void createAddObject(CallBack yes, CallBack no, params ValteRioFontSystem.ValteRioStringData[] text)
	{
		// The callbacks and text are set before the object is added, so _init can size the text.
		ValteRioSceneManager.m_callBack.Add(delegate()
		{
			CautionObjectYesNo topmost = new CautionObjectYesNo();
			topmost.m_yesCall = yes;
			topmost.m_noCall = no;
			topmost.m_text = text;
			MenuScene.m_instance.addGGeneObject(topmost);
		});
	}
}
