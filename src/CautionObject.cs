/*
 * Modal dialogs built on a shared sprite template. CautionObject shows one or two touch buttons
 * and slides them in by stepping m_base 40 units per main() call toward 0. It then waits for a
 * touch or the back key, plays a press effect in m_anim2, slides back out and calls the chosen
 * callback once before reporting isEnd. Every factory copies the static m_globalAnim, so that
 * template must be loaded before any factory runs. CautionObjectOk is a single-OK notice driven by
 * the GGeneObjectInterface hooks and calls its callback from endFunc. MaintenanceCautionObject
 * draws a full-screen image with buttons that call their callbacks directly and never reports an
 * end.
 */
using System;

using ValteRio.Math;

/// <summary>
/// The caller is expected to call main() and draw() each frame and poll isEnd() to know when the
/// chosen callback has run.
/// </summary>
public class CautionObject
{
	//yesnoobject
	public Callback[] m_callbacks;
	public ValteRioFontSystem.ValteRioStringData[] Text;
	public ValteRioTouchButton[] m_buttons;
	public Vector3 m_pos;
	/// <summary>
	/// Starting scale passed to the animation objects built by createTransAnim and createScaleAnim.
	/// </summary>
	public Vector3 m_scale = new Vector3(1.0f, 1.0f, 1.0f);
	private Matrix44 m_endMat = Matrix44.identity();
	/// <summary>
	/// m_anim draws the dialog panel (sequence 1 or 9); m_anim2 is the press effect, advanced only
	/// while m_mode is 1.
	/// </summary>
	private SpriteAnimeObject m_anim = new SpriteAnimeObject();
	private SpriteAnimeObject m_anim2 = new SpriteAnimeObject();

	//移動制御
	byte m_moveType;
	/// <summary>
	/// Distance from the resting position; 0 means fully in place, 220 (moveType 0) or 300
	/// (moveType 1) means fully out.
	/// </summary>
	float m_base;
	/// <summary>
	/// Set only after the selected callback has been called.
	/// </summary>
	protected bool m_end;
	/// <summary>
	/// False while sliding in and waiting for input, true while sliding out.
	/// </summary>
	bool m_endProcess;
	/// <summary>
	/// Index of the selected button, used to pick the entry in m_callbacks.
	/// </summary>
	int enter;
    /// <summary>
    /// When true, the button loop skips every index above 0; set only by the tutorial factories.
    /// </summary>
    bool no_touch;
    /// <summary>
    /// 1 while the press effect plays; main() does nothing else in that state.
    /// </summary>
    int m_mode;
    /// <summary>
    /// Chooses between two sprite sequence sets (panel 1 / effect 7 when 0, panel 9 / effect 12
    /// otherwise); only the string overload of createYesNoObject assigns it.
    /// </summary>
    byte m_drawType;

	public delegate void Callback();

	public CautionObject()
	{
	}

	/// <summary>
	/// Shared template; each factory copies it into its own SpriteAnimeObject instances instead of
	/// using it directly.
	/// </summary>
	public static SpriteAnimeObject m_globalAnim = new SpriteAnimeObject();

	/// <summary>
	/// Puts the dialog at the fully-out offset for moveType 0; positions here carry no camera
	/// offset, which main() adds on its first call. createYesNoObject2 overrides this for moveType
	/// 1.
	/// </summary>
	public virtual void init()
	{
		m_base = 220.0f;
		m_endProcess = false;

		for (int i = 0; i < m_buttons.Length; i++)
		{
			m_buttons[i].Pos.y = 146.0f + 249.0f +m_base;
		}
	}

	/// <summary>
	/// Empty; still called by updateAnim and by every factory after init.
	/// </summary>
	public void update()
	{
	}

	/// <summary>
	/// Installed as the update callback of the animation objects built below; the anim argument is
	/// not read.
	/// </summary>
	public void updateAnim(ValteRioAnimetionObject anim)
	{
		this.update();
	}

	/// <summary>
	/// Per-frame state machine with three phases: press effect (m_mode 1), entry and input
	/// (m_endProcess false), exit and callback (m_endProcess true).
	/// </summary>
	public virtual void main(ValteRioInput input)
	{
        // While the press effect runs, input and sliding are paused; when the effect ends the exit
        // phase starts on the next call.
        if (m_mode == 1)
        {
            m_anim2.Update();
            if (m_anim2.isEnd())
            {
                m_mode = 0;
                m_endProcess = true;
            }
            return;
        }

		if (!m_endProcess)
		{	//通常中
			if (m_moveType == 0)
			{
                if (m_base > 0.0f)
                {
                    // m_base equals exactly 220 only on the first call after init, so the sound
                    // plays once per appearance.
                    if (m_base == 220.0f && ValteRioSceneManager.m_soundManager != null)
                    {
                        ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(2), 0);
                    }
					// From 220 the offset goes 180, 140, 100, 60, 20, then 20 - 40 = -20 is
					// clamped to 0, so the slide takes six calls.
					m_base -= 40.0f;
					if (m_base < 0.0f)
					{
						m_base = 0.0f;
					}

					for (int i = 0; i < m_buttons.Length; i++)
					{
                        m_buttons[i].Pos.y = 146.0f + 249.0f + m_base + ValteRioSceneManager.getCameraOffset().y;
					}

					// Input is ignored for every call that moves the buttons, including the one
					// that reaches 0; touches are read from the next call on.
					return;
				}

				m_base = 0.0f;

				for (int i = 0; i < m_buttons.Length; i++)
				{
                    m_buttons[i].Pos.y = 146.0f + 249.0f + m_base + ValteRioSceneManager.getCameraOffset().y;
				}

				for (int i = 0; i < m_buttons.Length; i++)
				{
                    // In tutorial dialogs only button 0 is hit-tested, but the back key check
                    // below still runs at i = 0.
                    if (i > 0 && no_touch)
                    {
                        continue;
                    }
                    m_buttons[i].Pos.y = 146.0f + 249.0f + m_base;
                    if (m_buttons.Length > 1)
                    {
                        // Two-button case: a touch on button 1 or the back key selects index 1
                        // whatever i is. With the back key, i = 0 already sets enter = 1 and
                        // m_mode = 1, and continue skips the check below.
                        if ((i == 1 && m_buttons[1].isTouchUp(input)) || input.isBackKey())
                        {
                            if (m_drawType == 0)
                            {
                                m_anim2.ChangeSeq(7);
                            }
                            else
                            {
                                m_anim2.ChangeSeq((int)12);
                            }
                            m_buttons[i].Pos.y = 146.0f + 249.0f + m_base + ValteRioSceneManager.getCameraOffset().y;
                            // The effect is placed on the button one unit nearer in z so it draws
                            // in front of it.
                            m_anim2.m_pos.Set(m_buttons[i].Pos.x, m_buttons[i].Pos.y, m_buttons[i].Pos.z - 1);
                            m_anim2.Update();
                            enter = 1;
                            m_mode = 1;
                            continue;
                        }
                    }

					// Reached for button 0 of a two-button dialog and for the only button of a
					// single-button dialog, where the back key also selects it.
					if (m_buttons[i].isTouchUp(input) || input.isBackKey())
					{
                        if (m_drawType == 0)
                        {
                            m_anim2.ChangeSeq(7);
                        }
                        else
                        {
                            m_anim2.ChangeSeq((int)12);
                        }
                        m_buttons[i].Pos.y = 146.0f + 249.0f + m_base + ValteRioSceneManager.getCameraOffset().y;
                        m_anim2.m_pos.Set(m_buttons[i].Pos.x, m_buttons[i].Pos.y, m_buttons[i].Pos.z - 1);
                        m_anim2.Update();
                        enter = i;
                        m_mode = 1;
					}
                    // Runs for every processed button, so its drawn position always includes the
                    // current camera offset.
                    m_buttons[i].Pos.y = 146.0f + 249.0f + m_base + ValteRioSceneManager.getCameraOffset().y;
				}
			}
			else
			{	//下から
				// Same entry slide for the other layout: 300 goes 260 … 20 then clamps to 0, eight
				// calls, with the sound on the first.
				if (m_base > 0.0f)
				{
                    if (m_base == 300.0f && ValteRioSceneManager.m_soundManager != null)
                    {
                        ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(2), 0);
                    }
					m_base -= 40.0f;
					if (m_base < 0.0f)
					{
						m_base = 0.0f;
					}

					for (int i = 0; i < m_buttons.Length; i++)
					{
                        // Here the offset is subtracted, so at m_base 300 a button sits at 145 -
                        // 300 = -155 before the camera offset.
                        m_buttons[i].Pos.y = 145.0f - m_base + ValteRioSceneManager.getCameraOffset().y;
					}

					return;
				}

				m_base = 0.0f;

				for (int i = 0; i < m_buttons.Length; i++)
				{
                    m_buttons[i].Pos.y = 145.0f - m_base + ValteRioSceneManager.getCameraOffset().y;
				}

				for (int i = 0; i < m_buttons.Length; i++)
				{
                    if (i > 0 && no_touch)
                    {
                        continue;
                    }
					// Hit-test position without camera offset, as in the other layout.
					m_buttons[i].Pos.y = 145.0f - m_base;
                    if (m_buttons.Length > 1)
                    {
                        if ((i == 1 && m_buttons[1].isTouchUp(input)) || input.isBackKey())
                        {
                            if (m_drawType == 0)
                            {
                                m_anim2.ChangeSeq(7);
                            }
                            else
                            {
                                m_anim2.ChangeSeq((int)12);
                            }
                            m_buttons[i].Pos.y = 145.0f - m_base + ValteRioSceneManager.getCameraOffset().y;
                            m_anim2.m_pos.Set(m_buttons[i].Pos.x, m_buttons[i].Pos.y, m_buttons[i].Pos.z - 1);
                            m_anim2.Update();
                            enter = 1;
                            m_mode = 1;
                            continue;
                        }
                    }

					// In this layout the back key is read only by the two-button check above, so a
					// single-button dialog here responds only to touch.
					if (m_buttons[i].isTouchUp(input))
					{
                        if (m_drawType == 0)
                        {
                            m_anim2.ChangeSeq(7);
                        }
                        else
                        {
                            m_anim2.ChangeSeq((int)12);
                        }
                        m_buttons[i].Pos.y = 145.0f - m_base + ValteRioSceneManager.getCameraOffset().y;
                        m_anim2.m_pos.Set(m_buttons[i].Pos.x, m_buttons[i].Pos.y, m_buttons[i].Pos.z - 1);
                        m_anim2.Update();
                        enter = i;
                        m_mode = 1;
					}
                    m_buttons[i].Pos.y = 145.0f - m_base + ValteRioSceneManager.getCameraOffset().y;
				}
			}
		}
		else
		{	//強制終了中
			// Exit slide mirrors the entry: 0, 40 … 200, then 240 clamps to 220 after six calls;
			// the callback waits until the dialog is fully out.
			if (m_moveType == 0)
			{
				if (m_base < 220.0f)
				{
					m_base += 40.0f;
					if (m_base > 220.0f)
					{
						m_base = 220.0f;
					}
					
					for (int i = 0; i < m_buttons.Length; i++)
					{
                        m_buttons[i].Pos.y = 146.0f + 249.0f + m_base + ValteRioSceneManager.getCameraOffset().y;
					}

					return;
				}

				// m_end becomes true only when the selected callback is non-null; nulling it keeps
				// later calls from invoking it again.
				if (m_callbacks[enter] != null)
				{
					m_callbacks[enter]();
					m_callbacks[enter] = null;
					m_end = true;
				}	
			}
			else
			{	//下から
				// Exit slide for the other layout, stopping at 300 after eight calls.
				if (m_base < 300.0f)
				{
					m_base += 40.0f;
					if (m_base > 300.0f)
					{
						m_base = 300.0f;
					}

					for (int i = 0; i < m_buttons.Length; i++)
					{
                        m_buttons[i].Pos.y = 145.0f - m_base + ValteRioSceneManager.getCameraOffset().y;
					}

					return;
				}

				if (m_callbacks[enter] != null)
				{
					m_callbacks[enter]();
					m_callbacks[enter] = null;
					m_end = true;
				}	
			}
		}
	}

	/// <summary>
	/// Overridden by MaintenanceCautionObject to always return false.
	/// </summary>
	public virtual bool isEnd()
	{
		return m_end;
	}



	/// <summary>
	/// Drawing order: pending text, depth clear, full-screen backing sprite, panel, message text,
	/// buttons, then the press effect on top.
	/// </summary>
	public virtual void draw()
	{
        ValteRio2DManager.textBufferDraw();
        ValteRio2DManager.clearDepth(0, 0, 720, 960, 500);
        if (!m_end)
        {
            // A 720x480 sprite placed at the camera offset is drawn only until m_end is set.
            ValteRio2DManager.drawSprite(string.Empty, 0, 0, 720, 480, 0, Matrix44.createTranslate(0, ValteRioSceneManager.getCameraOffset().y, 0), 0, 0, 0, 0.5f, 0, 0, 0, 0, false, false);
        }
		// The panel is drawn only if the copied template produced a player.
		if (m_anim.m_player != null)
		{
            if (m_drawType == 0)
            {
                if (m_moveType == 0)
                {
                    // The panel uses the same m_base as the buttons (260 + m_base here, -20 -
                    // m_base below), so panel and buttons slide together.
                    m_anim.drawSetSequenceAndTime((short)1, 0, Matrix44.createTranslate(0.0f, 146.0f + 114.0f + m_base + ValteRioSceneManager.getCameraOffset().y, 0.0f));
                }
                else
                {
                    m_anim.drawSetSequenceAndTime((short)1, 0, Matrix44.createTranslate(0.0f, -20.0f - m_base + ValteRioSceneManager.getCameraOffset().y, 0.0f));
                }
            }
            else
            {
                if (m_moveType == 0)
                {
                    m_anim.drawSetSequenceAndTime((short)9, 0, Matrix44.createTranslate(0.0f, 146.0f + 114.0f + m_base + ValteRioSceneManager.getCameraOffset().y, 0.0f));
                }
                else
                {
                    m_anim.drawSetSequenceAndTime((short)9, 0, Matrix44.createTranslate(0.0f, -20.0f - m_base + ValteRioSceneManager.getCameraOffset().y, 0.0f));
                }
            }
		}
		if (Text != null)
		{
			//テキスト
            for (int i = 0; i < Text.Length; i++)
            {
                if (Text[i] == null)
                {
                    continue;
                }

                // Recolours the string data in place: black becomes white and blue becomes yellow.
                // Factories create black text, so it appears white, and the change stays on the
                // caller's objects.
                if (Text[i].color == UnityEngine.Color.black)
                {
                    Text[i].color = UnityEngine.Color.white;
                }

                if (Text[i].color == UnityEngine.Color.blue)
                {
                    Text[i].color = UnityEngine.Color.yellow;
                }
            }
            if (m_moveType == 0)
            {
                // Text is centred at x 360 and moves with m_base like the panel.
                ValteRio2DManager.drawText(360f, 280.0f + m_base + ValteRioSceneManager.getCameraOffset().y, 0, UnityEngine.TextAnchor.UpperCenter, Text);
            }
            else
            {
                int len = Text.Length;
                // The top edge rises 10 units per string; with three strings at rest it is 60 - 30
                // = 30 plus the camera offset.
                ValteRio2DManager.drawText(360f, 60 - len * 10 - m_base + ValteRioSceneManager.getCameraOffset().y, 0, UnityEngine.TextAnchor.UpperCenter, Text);
            }
		}
        foreach (ValteRioTouchButton button in m_buttons)
        {
            button.draw();
        }
        if (m_mode == 1)
        {
            // The press effect is only visible while m_mode is 1, matching the phase where main()
            // advances it.
            m_anim2.Draw();
        }
	}

	/// <summary>
	/// Builds an animation starting from m_pos and m_scale with one translation key per entry of
	/// key, paired with pos[i]; pos must be at least as long as key.
	/// </summary>
	public ValteRioAnimetionObject createTransAnim(float[] key, Vector3[] pos)
	{
		ValteRioAnimetionObject anim = new ValteRioAnimetionObject(new Vector4(m_pos.x, m_pos.y, m_pos.z, 1.0f), new Vector4(0, 0, 0, 0), new Vector4(m_scale.x, m_scale.y, m_scale.z, 1.0f), new Vector4(0.5f, 0.5f, 0.5f, 1.0f));

		for (int i = 0; i < key.Length; i++)
		{
			anim.addTransAnim(new ValteRioAnimetionObject.KeyState(key[i], new Vector4(pos[i].x, pos[i].y, pos[i].z, 1.0f)));
		}

		anim.setUpdateCallBack(updateAnim);

		return anim;
	}

	/// <summary>
	/// Same as createTransAnim but adds scale keys from scale[i].
	/// </summary>
	public ValteRioAnimetionObject createScaleAnim(float[] key, Vector3[] scale)
	{
		ValteRioAnimetionObject anim = new ValteRioAnimetionObject(new Vector4(m_pos.x, m_pos.y, m_pos.z, 1.0f), new Vector4(0, 0, 0, 0), new Vector4(m_scale.x, m_scale.y, m_scale.z, 1.0f), new Vector4(0.5f, 0.5f, 0.5f, 1.0f));

		for (int i = 0; i < key.Length; i++)
		{
			anim.addScaleAnim(new ValteRioAnimetionObject.KeyState(key[i], new Vector4(scale[i].x, scale[i].y, scale[i].z, 1.0f)));
		}

		anim.setUpdateCallBack(updateAnim);

		return anim;
	}

	/// <summary>
	/// Two-button dialog from one message string and an optional caption. type 0 gives 132-wide
	/// buttons at x 218 and 370 with sequences 2 and 3; other values give 190-wide buttons at x 160
	/// and 370 with sequences 10 and 11. Callback 0 answers button 0 and callback 1 answers button
	/// 1.
	/// </summary>
	public static CautionObject createYesNoObject(string text, Callback yes, Callback no, string capital = "", byte type = 0)
	{
		CautionObject cautionObj = new CautionObject();
        cautionObj.m_anim.copy(CautionObject.m_globalAnim);
        cautionObj.m_anim2.copy(CautionObject.m_globalAnim);
		cautionObj.m_pos.set(ValteRioSceneManager.WINDOW_WIDTH * 0.5f, ValteRioSceneManager.WINDOW_HEIGHT * 0.5f, -10);

		// Both entries start black, which draw() turns white.
		cautionObj.Text = new ValteRioFontSystem.ValteRioStringData[2] { ValteRioFontSystem.ValteRioStringData.createObject(text, 1.0f, UnityEngine.Color.black), ValteRioFontSystem.ValteRioStringData.createObject(capital, 1.0f, UnityEngine.Color.black) };

		cautionObj.m_callbacks = new Callback[2];
		cautionObj.m_callbacks[0] = yes;
		cautionObj.m_callbacks[1] = no;

		cautionObj.m_buttons = new ValteRioTouchButton[2];

        cautionObj.m_buttons[0] = new ValteRioTouchButton();
		cautionObj.m_buttons[0].Text = "是";
		// The two buttons get different touch sound ids.
		cautionObj.m_buttons[0].m_touchSe = 4;
        cautionObj.m_buttons[1] = new ValteRioTouchButton();
        cautionObj.m_buttons[1].Text = "不是";
        cautionObj.m_buttons[1].m_touchSe = 3;

        if (type == 0)
        {
            cautionObj.m_buttons[0].Pos.Set(218, 70, -1);
            cautionObj.m_buttons[1].Pos.Set(370, 70, -1);
            cautionObj.m_buttons[0].Width = 132;
            cautionObj.m_buttons[1].Width = 132;
            cautionObj.m_buttons[0].Height = 74;
            cautionObj.m_buttons[1].Height = 74;
        }
        else
        {
            cautionObj.m_buttons[0].Pos.Set(160, 70, -1);
            cautionObj.m_buttons[1].Pos.Set(370, 70, -1);
            cautionObj.m_buttons[0].Width = 190;
            cautionObj.m_buttons[1].Width = 190;
            cautionObj.m_buttons[0].Height = 74;
            cautionObj.m_buttons[1].Height = 74;
        }
        cautionObj.m_buttons[0].m_type = ValteRioTouchButton.Type.Solid;
        cautionObj.m_buttons[1].m_type = ValteRioTouchButton.Type.Solid;
        var yesanim = new SpriteAnimeObject();
        yesanim.copy(m_globalAnim);
        if (type == 0)
        {
            yesanim.ChangeSeq(2);
            cautionObj.m_buttons[0].noTouchIndex = 2;
            cautionObj.m_buttons[0].onTouchIndex = 2;
        }
        else
        {
            yesanim.ChangeSeq(10);
            cautionObj.m_buttons[0].noTouchIndex = 10;
            cautionObj.m_buttons[0].onTouchIndex = 10;
        }
        // Each button gets its own copy of the template, switched to its sequence and advanced
        // once before it is attached.
        yesanim.Update();
        
        cautionObj.m_buttons[0].setSpriteAnime(yesanim,0,0);
        var noanim = new SpriteAnimeObject();
        noanim.copy(m_globalAnim);
        if (type == 0)
        {
            noanim.ChangeSeq(3);
            cautionObj.m_buttons[1].noTouchIndex = 3;
            cautionObj.m_buttons[1].onTouchIndex = 3;
        }
        else
        {
            noanim.ChangeSeq(11);
            cautionObj.m_buttons[1].noTouchIndex = 11;
            cautionObj.m_buttons[1].onTouchIndex = 11;
        }
        noanim.Update();
		cautionObj.m_buttons[1].setSpriteAnime(noanim,0,0);

		// init() sets the 220 starting offset; the button positions set above are kept for x, and
		// only y is overwritten.
		cautionObj.init();
        cautionObj.update();

        // Assigned after init(), which does not read it; main() and draw() read it on later calls.
        cautionObj.m_drawType = type;

		return cautionObj;
	}
    /// <summary>
    /// Same dialog with no_touch set, so only button 0 accepts touches; the back key still selects
    /// index 1.
    /// </summary>
    public static CautionObject createYesNoObjectTutorial(string text, Callback yes, Callback no, string capital = "", byte type = 0)
    {
        CautionObject cautionObj = CautionObject.createYesNoObject(text, yes, no, capital, type);
        cautionObj.no_touch = true;
        return cautionObj;
    }
	/// <summary>
	/// Single-button dialog with a caller-given label, yellow image, black label text and sequence
	/// 4, centred at x 294. Its only callback is at index 0, picked by a touch or the back key.
	/// </summary>
	public static CautionObject createCheckBoxObject(string text, string button, Callback ok, string capital = "")
	{
		CautionObject cautionObj = new CautionObject();
		cautionObj.m_anim.copy(m_globalAnim);
        cautionObj.m_anim2.copy(CautionObject.m_globalAnim);
        cautionObj.m_pos.set(ValteRioSceneManager.WINDOW_WIDTH * 0.5f, ValteRioSceneManager.WINDOW_HEIGHT * 0.5f, -10);

		cautionObj.Text = new ValteRioFontSystem.ValteRioStringData[2] { ValteRioFontSystem.ValteRioStringData.createObject(text, 1.0f, UnityEngine.Color.black), ValteRioFontSystem.ValteRioStringData.createObject(capital, 1.0f, UnityEngine.Color.black) };

		cautionObj.m_buttons = new ValteRioTouchButton[1];
        cautionObj.m_buttons[0] = new ValteRioTouchButton();

		cautionObj.m_callbacks = new Callback[1];
		cautionObj.m_callbacks[0] = ok;

		cautionObj.m_buttons[0].Text = button;
		cautionObj.m_buttons[0].m_touchSe = 4;
		cautionObj.m_buttons[0].Pos.Set(294,70, -1);
		cautionObj.m_buttons[0].Width = 132;
		cautionObj.m_buttons[0].Height = 74;
		cautionObj.m_buttons[0].ImageColor = UnityEngine.Color.yellow;
		cautionObj.m_buttons[0].TextColor = UnityEngine.Color.black;
        cautionObj.m_buttons[0].m_type = ValteRioTouchButton.Type.Solid;
		SpriteAnimeObject anim = new SpriteAnimeObject();
		anim.copy(m_globalAnim);
		anim.ChangeSeq(4);
		anim.Update();
        
		cautionObj.m_buttons[0].setSpriteAnime(anim, 0, 0);

        cautionObj.m_buttons[0].noTouchIndex = 4;
        cautionObj.m_buttons[0].onTouchIndex = 4;

		cautionObj.init();
        cautionObj.update();

		return cautionObj;
	}

	/// <summary>
	/// Overload taking prepared string data; Text holds the caller's array itself, so draw()
	/// recolours those objects.
	/// </summary>
	public static CautionObject createYesNoObject(Callback yes, Callback no, params ValteRioFontSystem.ValteRioStringData[] text)
	{
		CautionObject cautionObj = new CautionObject();
		cautionObj.m_anim.copy(m_globalAnim);
        cautionObj.m_anim2.copy(CautionObject.m_globalAnim);
        cautionObj.m_pos.set(ValteRioSceneManager.WINDOW_WIDTH * 0.5f, ValteRioSceneManager.WINDOW_HEIGHT * 0.5f, -10);

		cautionObj.Text = text;

		cautionObj.m_callbacks = new Callback[2];
		cautionObj.m_callbacks[0] = yes;
		cautionObj.m_callbacks[1] = no;

		cautionObj.m_buttons = new ValteRioTouchButton[2];

        cautionObj.m_buttons[0] = new ValteRioTouchButton();
        cautionObj.m_buttons[1] = new ValteRioTouchButton();

        cautionObj.m_buttons[0].Text = "是";
        cautionObj.m_buttons[0].m_touchSe = 4;

        cautionObj.m_buttons[1].Text = "不是";
        cautionObj.m_buttons[1].m_touchSe = 3;

        cautionObj.m_buttons[0].Pos.Set(218, 70, -1);
		cautionObj.m_buttons[1].Pos.Set(370, 70, -1);
		cautionObj.m_buttons[0].Width = 132;
		cautionObj.m_buttons[1].Width = 132;
		cautionObj.m_buttons[0].Height = 74;
		cautionObj.m_buttons[1].Height = 74;
        cautionObj.m_buttons[0].m_type = ValteRioTouchButton.Type.Solid;
        cautionObj.m_buttons[1].m_type = ValteRioTouchButton.Type.Solid;
        var yesanim = new SpriteAnimeObject();
		yesanim.copy(m_globalAnim);
		yesanim.ChangeSeq(2);
		yesanim.Update();
        
        cautionObj.m_buttons[0].setSpriteAnime(yesanim, 0, 0);
        cautionObj.m_buttons[0].noTouchIndex = 2;
        cautionObj.m_buttons[0].onTouchIndex = 2;
        var noanim = new SpriteAnimeObject();
		noanim.copy(m_globalAnim);
		noanim.ChangeSeq(3);
		noanim.Update();
        
		cautionObj.m_buttons[1].setSpriteAnime(noanim,0,0);
        cautionObj.m_buttons[1].noTouchIndex = 3;
        cautionObj.m_buttons[1].onTouchIndex = 3;

		cautionObj.init();
        cautionObj.update();

		return cautionObj;
	}
    /// <summary>
    /// Tutorial variant of the string-data overload, with the same button 0 and back key behaviour.
    /// </summary>
    public static CautionObject createYesNoObjectTutorial(Callback yes, Callback no, params ValteRioFontSystem.ValteRioStringData[] text)
    {
        CautionObject cautionObj = CautionObject.createYesNoObject(yes, no, text);
        cautionObj.no_touch = true;
        return cautionObj;
    }
	/// <summary>
	/// Single-button dialog like the one above but with an empty label and caller-supplied string
	/// data.
	/// </summary>
	public static CautionObject createCheckBoxObject(Callback ok, params ValteRioFontSystem.ValteRioStringData[] text)
	{
		CautionObject cautionObj = new CautionObject();
		cautionObj.m_anim.copy(m_globalAnim);
        cautionObj.m_anim2.copy(CautionObject.m_globalAnim);
        cautionObj.m_pos.set(ValteRioSceneManager.WINDOW_WIDTH * 0.5f, ValteRioSceneManager.WINDOW_HEIGHT * 0.5f, -10);

		cautionObj.Text = text;

		cautionObj.m_buttons = new ValteRioTouchButton[1];

        cautionObj.m_buttons[0] = new ValteRioTouchButton();

		cautionObj.m_callbacks = new Callback[1];
		cautionObj.m_callbacks[0] = ok;

		cautionObj.m_buttons[0].Text = string.Empty;
		cautionObj.m_buttons[0].m_touchSe = 4;
		cautionObj.m_buttons[0].Pos.Set(294,70, -1);
		cautionObj.m_buttons[0].Width = 132;
		cautionObj.m_buttons[0].Height =74;
		cautionObj.m_buttons[0].ImageColor = UnityEngine.Color.yellow;
		cautionObj.m_buttons[0].TextColor = UnityEngine.Color.black;
        cautionObj.m_buttons[0].m_type = ValteRioTouchButton.Type.Solid;
		SpriteAnimeObject anim = new SpriteAnimeObject();
		anim.copy(m_globalAnim);
		anim.ChangeSeq(4);
		anim.Update();

		cautionObj.m_buttons[0].setSpriteAnime(anim, 0, 0);

        cautionObj.m_buttons[0].noTouchIndex = 4;
        cautionObj.m_buttons[0].onTouchIndex = 4;

		cautionObj.init();
        cautionObj.update();

		return cautionObj;
	}
    /// <summary>
    /// Same buttons as the fixed yes/no overload, but moveType chooses the layout. m_drawType stays
    /// 0.
    /// </summary>
    public static CautionObject createYesNoObject2(Callback yes, Callback no, byte moveType = 0,params ValteRioFontSystem.ValteRioStringData[] text)
    {
        CautionObject cautionObj = new CautionObject();
        cautionObj.m_moveType = moveType;
        cautionObj.m_anim.copy(m_globalAnim);
        cautionObj.m_anim2.copy(CautionObject.m_globalAnim);
        cautionObj.m_pos.set(ValteRioSceneManager.WINDOW_WIDTH * 0.5f, ValteRioSceneManager.WINDOW_HEIGHT * 0.5f, -10);

        cautionObj.Text = text;

        cautionObj.m_callbacks = new Callback[2];
        cautionObj.m_callbacks[0] = yes;
        cautionObj.m_callbacks[1] = no;

        cautionObj.m_buttons = new ValteRioTouchButton[2];

        cautionObj.m_buttons[0] = new ValteRioTouchButton();
        cautionObj.m_buttons[1] = new ValteRioTouchButton();

        cautionObj.m_buttons[0].Text = "是";
        cautionObj.m_buttons[0].m_touchSe = 4;

        cautionObj.m_buttons[1].Text = "不是";
        cautionObj.m_buttons[1].m_touchSe = 3;

        cautionObj.m_buttons[0].Pos.Set(218, 70, -1);
        cautionObj.m_buttons[1].Pos.Set(370, 70, -1);
        cautionObj.m_buttons[0].Width = 132;
        cautionObj.m_buttons[1].Width = 132;
        cautionObj.m_buttons[0].Height = 74;
        cautionObj.m_buttons[1].Height = 74;
        cautionObj.m_buttons[0].m_type = ValteRioTouchButton.Type.Solid;
        cautionObj.m_buttons[1].m_type = ValteRioTouchButton.Type.Solid;
        var yesanim = new SpriteAnimeObject();
        yesanim.copy(m_globalAnim);
        yesanim.ChangeSeq(2);
        yesanim.Update();
        
        cautionObj.m_buttons[0].setSpriteAnime(yesanim, 0, 0);
        cautionObj.m_buttons[0].noTouchIndex = 2;
        cautionObj.m_buttons[0].onTouchIndex = 2;
        var noanim = new SpriteAnimeObject();
        noanim.copy(m_globalAnim);
        noanim.ChangeSeq(3);
        noanim.Update();
        
        cautionObj.m_buttons[1].setSpriteAnime(noanim, 0, 0);
        cautionObj.m_buttons[1].noTouchIndex = 3;
        cautionObj.m_buttons[1].onTouchIndex = 3;

        cautionObj.init();
        cautionObj.update();

        // init() always starts at 220, so moveType 1 restarts the slide from 300, which also lets
        // the entry sound check at 300 match.
        if (cautionObj.m_moveType == 1)
        {
            cautionObj.m_base = 300.0f;
            cautionObj.m_endProcess = false;

            for (int i = 0; i < cautionObj.m_buttons.Length; i++)
            {
                cautionObj.m_buttons[i].Pos.y = 145.0f - cautionObj.m_base;
            }
        }

        return cautionObj;
    }
}
/// <summary>
/// Single-button notice run through GGeneObjectInterface hooks. The in/out animation moves the
/// root, a touch on OK plays an effect, the effect's end starts the return animation, and endFunc
/// calls the callback.
/// </summary>
public class CautionObjectOk : GGeneObjectInterface
{
	/// <summary>
	/// Root of the display tree, starting at y 480; m_anim moves it to 0 and every child follows
	/// through the root links set in _init.
	/// </summary>
	public ValteRio_Object QuestOpenCaution = new ValteRio_Object(new ValteRio.Math.Vector3(0, 480, 0), new ValteRio.Math.Vector3(1.0f, 1.0f, 1), 0);
	/// <summary>
	/// Three layers from the same asset, told apart by indices 0, 3 and 4.
	/// </summary>
	public ValteRio_AnimeObject m_base = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1.0f, 1.0f, 1), 0, "FrameWork/anim/caution", new UnityEngine.Color(1, 1, 1, 1), 0, 1, false);
	public ValteRio_AnimeObject m_ok = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(320, 304, 0), new ValteRio.Math.Vector3(1.0f, 1.0f, 1), 0, "FrameWork/anim/caution", new UnityEngine.Color(1, 1, 1, 1), 3, 1, false);
	public ValteRio_AnimeObject m_effect = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1.0f, 1.0f, 1), 0, "FrameWork/anim/caution", new UnityEngine.Color(1, 1, 1, 1), 4, 1, false);
	/// <summary>
	/// Hit area of a 90x38 rectangle parented to the OK button, so it moves with it.
	/// </summary>
	public ValteRio_UnityTouchState m_touch = new ValteRio_UnityTouchState(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1.0f, 1.0f, 1), 0, new UnityEngine.Vector2(45, 19), -1, new UnityEngine.Vector2[]{
			new UnityEngine.Vector2(0,0),
			new UnityEngine.Vector2(90,0),
			new UnityEngine.Vector2(90,38),
			new UnityEngine.Vector2(0,38),
		});

	ValteRio_TransAnimeObject m_anim;
	CallBack m_call;
	ValteRioFontSystem.ValteRioStringData[] m_text;

	/// <summary>
	/// True from the OK touch until the touch effect finishes.
	/// </summary>
	bool touchflag = false;
    private float text_size = 1.0f;
    private float height_offset = 0.0f;

	public delegate void CallBack();
	/// <summary>
	/// m_text must be assigned before this runs; both factories set it at construction.
	/// </summary>
	public override void _init()
	{
        m_base.root = QuestOpenCaution;
        m_ok.root = m_base;
        m_effect.root = m_ok;
        m_touch.root = m_ok;
        // Translation from y 480 to 0 between keys 0 and 10, applied to QuestOpenCaution.
        m_anim = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1.0f, QuestOpenCaution, 0, new float[] { 0, 10.0f },
			new UnityEngine.Vector3[] { new UnityEngine.Vector3(0, 480, 0), new UnityEngine.Vector3(0, 0, 0) });

        string str = string.Empty;
        for (int i = 0; i < m_text.Length; i++)
        {
            str += m_text[i].str;
        }
        // The width fit is computed on all strings joined. Each string's size is that result
        // divided by 10, so a fitted size of 8 gives 0.8.
        text_size = ValteRio2DManager.getStringSafeSize_Width(str, 10.0f, 400.0f);
        for (int i = 0; i < m_text.Length; i++)
        {
            m_text[i].size = text_size * (1/10.0f);
        }
        // Half the text height, subtracted in _draw so the block is centred on y 240.
        height_offset = ValteRio2DManager.getStringHeight(str, text_size) * 0.5f;

        m_is_gmenu_on = false;

        ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(2), 0);
	}
	/// <summary>
	/// The callback runs here, not at touch time, so it fires after the object has finished its own
	/// hooks.
	/// </summary>
	public override void endFunc()
	{
		if (m_call != null)
		{
			m_call();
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
	/// <summary>
	/// Keeps the object in its normal-animation state while the touch effect plays.
	/// </summary>
	public override bool _isNormalAnime()
	{
		return touchflag;
	}
	public override void _updateNomralAnime()
	{
		if (touchflag)
		{
			// When the effect ends it is reset for reuse, touchflag is cleared and the return
			// animation begins.
			m_effect.main();
			if (m_effect.isEnd())
			{
				m_effect.reset();
				touchflag = false;
				_returnAnimeStartFunc();
			}
		}
	}
	/// <summary>
	/// Touches are read every call, so touching again while the effect plays sets touchflag again
	/// and replays the sound.
	/// </summary>
	public override void _main(ValteRioInput input)
	{
		m_base.main();
		m_ok.main();
		if (m_touch.isTouchUp(input))
		{
			touchflag = true;
            ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
	}
	public override void _draw()
	{
        // The old draw offset is copied into a new vector so it can be put back after drawing with
        // the camera offset.
        ValteRio.Math.Vector3 pos = new ValteRio.Math.Vector3(ValteRio2DManager.m_drawOffset);
        ValteRio2DManager.m_drawOffset.set(0, ValteRioSceneManager.getCameraOffset().y, 0);
		m_base.draw();
		int len = m_text.Length;
        // Text position adds the root's position, so it slides with the panel.
        ValteRio2DManager.drawText(360 + QuestOpenCaution.pos.x, 240 - height_offset + QuestOpenCaution.pos.y, 0, UnityEngine.TextAnchor.UpperCenter, m_text);
		m_ok.draw();

        if (touchflag)
        {
            m_effect.draw();
        }
        ValteRio2DManager.m_drawOffset = pos;
	}
	/// <summary>
	/// Clears end and sets mode 1 on m_anim so it runs again before base handling.
	/// </summary>
	public override void _returnAnimeStartFunc()
	{
		m_anim.end = false;
		m_anim.mode = 1;
		base._returnAnimeStartFunc();
	}
	/// <summary>
	/// Always reports upper priority over the menu.
	/// </summary>
	public override bool _isGMenuUpperPriority()
	{
		return true;
	}
	/// <summary>
	/// Construction is deferred: the delegate is queued on the scene manager, and the object is
	/// added to the menu scene when that list is run.
	/// </summary>
	public static void createAddObject(CallBack call, params ValteRioFontSystem.ValteRioStringData[] text)
	{
		ValteRioSceneManager.m_callBack.Add(delegate()
		{
			CautionObjectOk topmost = new CautionObjectOk();
			topmost.m_call = call;
			topmost.m_text = text;
			MenuScene.m_instance.addGGeneObject(topmost);
		});
	}
    /// <summary>
    /// Builds the object without adding it; the caller must add it to a scene.
    /// </summary>
    public static CautionObjectOk createObject(CallBack call, params ValteRioFontSystem.ValteRioStringData[] text)
    {
        return new CautionObjectOk() {  m_call = call,m_text = text
	    };
    }
}
/// <summary>
/// Maintenance screen that bypasses the slide and phase logic of CautionObject: buttons call their
/// callbacks immediately and isEnd never becomes true.
/// </summary>
public class MaintenanceCautionObject : CautionObject
{
	string m_str;
	string m_url;

	ValteRioTouchButton m_yes;
	ValteRioTouchButton m_no;
	ValteRioTouchButton m_urlb;

	Callback m_yesCallback;
	Callback m_noCallback;
	Callback m_urlCallback;

	/// <summary>
	/// A separate field from the base class's private m_anim; both button templates copy it.
	/// </summary>
	SpriteAnimeObject m_anim = new SpriteAnimeObject();

	bool wait;
	bool end;

	Callback call;

    /// <summary>
    /// Each button is created only when its flag is true. Both are 360x50 at x 290, yes at y 362
    /// and no at y 285.
    /// </summary>
    public void init(bool yes, bool no, bool url, string text, string urlcommand)
    {
		m_url = urlcommand;
		m_str = text;

		// Copies the shared template once; each button then copies this instance and switches it
		// to its own sequence.
		m_anim.copy(CautionObject.m_globalAnim);

		if (yes)
		{
			m_yes = new ValteRioTouchButton();

			SpriteAnimeObject anim = new SpriteAnimeObject();
			anim.copy(m_anim);
			anim.ChangeSeq(2);
			m_yes.setSpriteAnime(anim, 0, 0);
			m_yes.noTouchIndex = 2;
			m_yes.onTouchIndex = 2;

			m_yes.m_touchSe = 4;

			m_yes.Width = 360;
			m_yes.Height = 50;
            m_yes.Pos.Set(290, 362, 0);
		}

		if (no)
		{
			m_no = new ValteRioTouchButton();

			SpriteAnimeObject anim = new SpriteAnimeObject();
			anim.copy(m_anim);
			anim.ChangeSeq(3);
			m_no.setSpriteAnime(anim, 0, 0);
			m_no.noTouchIndex = 3;
			m_no.onTouchIndex = 3;

			m_no.m_touchSe = 3;

			m_no.Width = 360;
			m_no.Height = 50;
            m_no.Pos.Set(290, 285, 0);
		}
    }

	/// <summary>
	/// No slide and no press effect: a touch up on a button calls its callback straight away. Yes
	/// is checked before no, and the callbacks are not cleared, so later touches call them again.
	/// </summary>
	public override void main(ValteRioInput input)
    {
		if (m_yes != null && m_yes.isTouchUp(input))
		{
			m_yesCallback();
			return;
		}

		if (m_no != null && m_no.isTouchUp(input))
		{
			m_noCallback();
			return;
		}
    }

	/// <summary>
	/// Because this never returns true, the owner has to remove the screen itself, for example from
	/// a callback.
	/// </summary>
	public override bool isEnd()
	{
		return false;
	}

	public override void draw()
	{
		// Uses sendBuffer and a depth clear at 100, unlike the base draw.
		ValteRio2DManager.sendBuffer();
		ValteRio2DManager.clearDepth(0, 0, 720, 960, 100);

        Vector3 pos = ValteRio2DManager.m_drawOffset;
		
		// Draws in camera space and restores the saved offset at the end.
		ValteRio2DManager.m_drawOffset.set(0, ValteRioSceneManager.getCameraOffset().y, 0);

		ValteRio2DManager.drawSprite("Image/maintenance", 0, 0, 720, 480, 10, Matrix44.identity(), 1, 1, 1, 1, 0, 0, 1, 1);

		// The same string is drawn black one unit lower-right, then white on top, giving a shadow,
		// both anchored to the lower right corner.
		ValteRio2DManager.drawText(m_str, 719, 479, 0, UnityEngine.Color.black, 10, 10, UnityEngine.TextAnchor.LowerRight);
		ValteRio2DManager.drawText(m_str, 718, 478, 0, UnityEngine.Color.white, 10, 10, UnityEngine.TextAnchor.LowerRight);
		if (m_yes != null)
		{
			m_yes.draw();
		}
		if (m_no != null)
		{
			m_no.draw();
		}
		ValteRio2DManager.m_drawOffset = pos;
	}

    /// <summary>
    /// Creates and configures the screen in one call. Both buttons are always requested, and the
    /// URL string is stored with its callback.
    /// </summary>
    public static MaintenanceCautionObject createObject(string str, string url, Callback yes, Callback no, Callback curl)
    {
		MaintenanceCautionObject obj = new MaintenanceCautionObject();
		obj.init(true, true, url != null, str, url);
		obj.m_yesCallback = yes;
		obj.m_noCallback = no;
		obj.m_urlCallback = curl;

		return obj;
	}
}
