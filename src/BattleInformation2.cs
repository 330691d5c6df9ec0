/*
 * Shows a battle-conditions panel with win, lose and trigger text, an optional countdown of
 * remaining break time, and up to two touch buttons, and lets the player dismiss it or swap to a
 * skill-combination view. createObject builds it, reset re-arms it, exec runs each frame on input,
 * and draw renders it. Both exec and draw read move_base and move_button, whose x positions are
 * driven by two slide animations. endMode and changeMode restart those slides, and exec later
 * checks their end flags through endModeEnd and changeModeEnd to finish the step. The event
 * manager keeps the panel up through getChengeMode until isEnd reports true.
 */
using UnityEngine;

public class BattleInformation2 : EventManager.EventObjectInterface
{
	
	
	/// <summary>
	/// Value reset stores in m_mode once the panel has been shown before. exec checks button
	/// presses only when m_mode equals it, and draw shows buttons only when m_mode is above 1.
	/// </summary>
	private const int SPEED = 10;
	private bool m_isEnd = false;
    
    /// <summary>
    /// Set on any touch-down in exec and cleared by reset, so a release only dismisses the panel if
    /// a press was seen after the last reset.
    /// </summary>
    private bool touch = false;
	/// <summary>
	/// Only pos.x of these two objects is read: draw adds move_base.pos.x to the panel, text and
	/// timer, and move_button.pos.x to the buttons.
	/// </summary>
	public ValteRio_AnimeObject move_base = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0.0f, 0.0f, 0.0f), new ValteRio.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, string.Empty, new Color(1.0f, 1.0f, 1.0f, 1.0f), 0, 1.0f, true);
    public ValteRio_AnimeObject move_button = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0.0f, 0.0f, 0.0f), new ValteRio.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, string.Empty, new Color(1.0f, 1.0f, 1.0f, 1.0f), 0, 1.0f, true);
    /// <summary>
    /// Slide animations built in createObject over keys 0 and 30: the base goes from x -720 to 0
    /// and the buttons from 720 to 0. Setting mode and clearing end restarts one, and its isEnd
    /// tells exec when it has finished.
    /// </summary>
    public ValteRio_TransAnimeObject move_base_anim;
	public ValteRio_TransAnimeObject move_button_anim;
	
	/// <summary>
	/// Non-null while a button press animation plays; exec ignores further input until it ends,
	/// then acts on m_button_mode.
	/// </summary>
	private SpriteAnimeObject	m_push_anim = null;
	private ValteRioTouchButton m_botton_1 = null;
	private ValteRioTouchButton m_botton_2 = null;
	
	SpriteAnimeObject m_anim = new SpriteAnimeObject();
	SpriteAnimeObject m_touch = new SpriteAnimeObject();
	
	private SkillConbiObject2 m_skillConbiObj = null;
	
	string m_win = string.Empty;
	string m_lose = string.Empty;
	string m_trigger = string.Empty;
	
	int m_breakTime = 0;
	bool isbreak = false;
	/// <summary>
	/// Runs from -1 up by 0.015 per exec and wraps back to -1 at 1; its square scales the touch
	/// prompt's alpha.
	/// </summary>
	float m_color = -1;
	
	/// <summary>
	/// m_waitMode becomes true only in reset, which also fills m_array with the digits of
	/// m_endTime, so the timer branch of draw never sees m_array null.
	/// </summary>
	bool m_waitMode = false;
	char[] m_array;
	SpriteAnimeObject m_anim_breakTime = new SpriteAnimeObject();
	
	string m_endTime = "00";

	bool m_anim_end = false;
	float m_anim_offset = 0;
	bool m_isGBreak = false;
	byte m_anim_move = 0;
	
	/// <summary>
	/// Stays 0 until the player taps the panel away, then becomes 1; reset turns any nonzero value
	/// into SPEED.
	/// </summary>
	int	m_mode = 0;
	/// <summary>
	/// Set to 0 by a press on button 1 and to 1 by a press on button 2; read when m_push_anim
	/// finishes.
	/// </summary>
	int	m_button_mode = 0;
	
	bool m_end_mode = false;
	
	bool m_change_mode = false;
	
	public void setGBkreak(bool flag)
	{
		m_isGBreak = flag;	
	}

	/// <summary>
	/// Builds the panel and its animations. The trigger string is split on commas: the first part
	/// is the trigger text and the second, if present, the break time compared with
	/// BattleChecker.getTime. For example "X,30" gives trigger text "X" and m_breakTime 30.
	/// </summary>
	public static BattleInformation2 createObject(string win, string lose, string trigger)
	{
		BattleInformation2 units = new BattleInformation2();
		units.load();
		
		units.m_win = win;
		units.m_lose = lose;
		
		// Tested on the whole trigger string before splitting, so only an exact match with this
		// marker turns the countdown off.
		units.isbreak = trigger != "無";
		
		string[] nor = trigger.Split(',');
		units.m_trigger = nor[0];
		
		// A second part that is not an integer is swallowed and leaves m_breakTime at 0.
		if(nor.Length > 1)
		{
			try
			{
				units.m_breakTime = int.Parse(nor[1]);
			}
			catch(System.Exception){}
		}
		
		units.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
		units.m_anim.m_pos = new Vector3(100,100, -20f);
		
		units.m_anim.ChangeSeq(0);
		units.m_anim.Update();
		
		units.m_anim_breakTime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
		units.m_anim_breakTime.m_pos = new Vector3(100,100, -20f);
		
		units.m_anim_breakTime.ChangeSeq(3);
		units.m_anim_breakTime.Update();
		
		units.m_touch.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes");
		units.m_touch.m_scale = new Vector3(2, 2, 1);
		units.m_touch.m_pos = new Vector3(200,380);
		
		units.m_touch.ChangeSeq(0);
		units.m_touch.Update();
			
	
		units.m_anim_end = false;
		
		units.m_anim_offset = -720.0f;
		
		units.m_anim_move = 0;
		
		
		
		units.move_base_anim = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1.0f, units.move_base, 
											0, new float[] {0.0f, 30.0f}, 
											new Vector3[] {new Vector3(-720.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f)});
		units.move_base_anim.update();
			
		units.move_button_anim = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1.0f, units.move_button, 
											0, new float[] {0.0f, 30.0f}, 
											new Vector3[] {new Vector3(720.0f,0.0f,0.0f), new Vector3(0.0f, 0.0f, 0.0f)});
		units.move_button_anim.update();
		
		
		
		SpriteAnimeObject button1 = new SpriteAnimeObject();
		button1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
		button1.ChangeSeq(1);
		
		units.m_botton_1 = new ValteRioTouchButton();
		units.m_botton_1.Width = 100.0f;
        units.m_botton_1.Height = 30.0f;
		units.m_botton_1.setSpriteAnime(button1, 0.0f, 0.0f, false, false);
		units.m_botton_1.noTouchIndex = 1;
		units.m_botton_1.onTouchIndex = 1;
		units.m_botton_1.Pos = new Vector3(610.0f, 440.0f, 0.0f);
		units.m_botton_1.m_touchSe = 1;
		
		// Button 2 starts on sequence 14; changeModeEnd replaces it with a fresh button on
		// sequence 15 while the skill view is active and back on 14 when the panel returns.
		SpriteAnimeObject button2 = new SpriteAnimeObject();
		button2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
		button2.ChangeSeq(14);
		
		units.m_botton_2 = new ValteRioTouchButton();
		units.m_botton_2.Width = 100.0f;
        units.m_botton_2.Height = 60.0f;
		units.m_botton_2.setSpriteAnime(button2, 0.0f, 0.0f, false, false);
		units.m_botton_2.noTouchIndex = 14;
		units.m_botton_2.onTouchIndex = 14;
		units.m_botton_2.Pos = new Vector3(570.0f, 0.0f, 0.0f);
		units.m_botton_2.m_touchSe = 1;
		
		
		
		
		return units;
	}
		
	/// <summary>
	/// Re-arms the panel for another showing. m_endTime is built from m_breakTime minus
	/// BattleChecker.getTime through CLAMP and formatted with two digits, so 5 becomes "05".
	/// </summary>
	public void reset()
	{
		m_isEnd = false;
		
		m_color = -1;
		touch = false;
		
		
		
		m_waitMode = true;
		
		
		
		m_endTime = string.Format("{0:00}", ValteRio.Math.Common.CLAMP((int)(99), 0, m_breakTime - BattleChecker.getTime()));
		m_array = m_endTime.ToCharArray();
		
		
		resetEnd();
		
		// Only a panel that was shown and dismissed before gets m_mode SPEED, which enables the
		// buttons. Both slides restart in mode 0, and button 2 is rebuilt on sequence 14 in case
		// the skill view left it on 15.
		if(m_mode > 0)
		{
			m_mode = SPEED;
			
			move_base_anim.mode = 0;
			move_base_anim.end = false;
			
			move_button_anim.mode = 0;
			move_button_anim.end = false;
			
			m_end_mode = false;
			
			m_change_mode = false;
			
			
			
			SpriteAnimeObject button2 = new SpriteAnimeObject();
			button2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
			button2.ChangeSeq(14);
			
			m_botton_2 = new ValteRioTouchButton();
			m_botton_2.Width = 100.0f;
	        m_botton_2.Height = 60.0f;
			m_botton_2.setSpriteAnime(button2, 0.0f, 0.0f, false, false);
			m_botton_2.noTouchIndex = 14;
			m_botton_2.onTouchIndex = 14;
			m_botton_2.Pos = new Vector3(570.0f, 0.0f, 0.0f);
			m_botton_2.m_touchSe = 1;
		}
	}
		
	public void load()
	{
		
	}
	
	/// <summary>
	/// Has a side effect: when the skill view has finished its end mode the skill object is
	/// dropped, so only a later setSkillViewer can show it again.
	/// </summary>
	public bool isEnd()
	{
		if(m_skillConbiObj != null && m_skillConbiObj.endModeEnd())
		{
			m_skillConbiObj = null;
			return true;	
		}
		
		return endModeEnd();
	}
	
	public bool isActive()
	{
		return true;
	}
	
	/// <summary>
	/// Per-frame step. Slides always advance, and after endMode nothing else runs. A playing press
	/// animation blocks the rest of the frame. While the skill view is active it receives the
	/// input, and the buttons are checked only once its own isInput allows.
	/// </summary>
	public void exec(ValteRioInput input)
	{
		if(input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH)
		{
			touch = true;
		}
		
		move_base_anim.update();
		move_button_anim.update();
			
		
		if(m_end_mode)
		{
			return ;
		}
		
		changeModeEnd();
		
		if(m_push_anim != null)
		{
			if(m_push_anim.isEnd())
			{
				m_push_anim = null;
				
				// Button 1 closes whichever view is showing: the skill view ends and the buttons
				// slide out, or the panel itself ends.
				if(m_button_mode == 0)
				{
					if(m_skillConbiObj != null && m_skillConbiObj.m_active)
					{
						m_skillConbiObj.endMode();
						move_button_anim.mode = 1;
						move_button_anim.end = false;
					}
					else
					{
						endMode();
					}
				}
				// Button 2 toggles views. From the panel, the panel slides out and changeModeEnd
				// later activates the skill view; from the skill view, that view is asked to
				// change back.
				if(m_button_mode == 1)
				{
					if(m_skillConbiObj != null && !m_skillConbiObj.m_active)
					{
						changeMode();
					}
					else if(m_skillConbiObj != null && m_skillConbiObj.m_active)
					{
						m_skillConbiObj.changeMode();

						move_button_anim.mode = 1;
						move_button_anim.end = false;
					}
				}
			}
			return ;
		}
		
		if(m_skillConbiObj != null && m_skillConbiObj.m_active)
		{
			m_skillConbiObj.main(input);
			if(m_skillConbiObj.isInput())
			{
				if(m_mode > 1 && m_botton_1.isTouchUp(input))
				{
					m_push_anim = new SpriteAnimeObject();
					m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
					m_push_anim.ChangeSeq(2);
					m_push_anim.m_pos = new Vector3(610.0f, 445.0f, 0.0f);
					
					m_button_mode = 0;
				}	
				if(m_skillConbiObj != null && m_mode > 1 && m_botton_2.isTouchUp(input))
				{
					m_push_anim = new SpriteAnimeObject();
					m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
					m_push_anim.ChangeSeq(16);
					m_push_anim.m_pos = new Vector3(570.0f, 0.0f, 0.0f);
					
					m_button_mode = 1;
				}
			}
			return ;
		}
		// Input reaches the panel only after the base slide has finished, so taps during the
		// slide-in are ignored.
		if(move_base_anim.isEnd())
		{
			// The first showing ends on a touch release, provided a touch-down was seen since
			// reset; m_mode becomes 1 so a later reset switches to button mode.
			if(input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP && touch)
			{
				if(m_mode == 0 && move_base_anim.isEnd())
				{
					m_mode = 1;
					endMode();
				}
			}
			// Buttons react only when both slides have ended.
			if(m_mode == SPEED && isInput())
			{
				if(m_mode > 1 && m_botton_1.isTouchUp(input))
				{
					m_push_anim = new SpriteAnimeObject();
					m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
					m_push_anim.ChangeSeq(2);
					m_push_anim.m_pos = new Vector3(610.0f, 445.0f, 0.0f);
					
					m_button_mode = 0;
				}	
				
				if(m_skillConbiObj != null && m_mode > 1 && m_botton_2.isTouchUp(input))
				{
					m_push_anim = new SpriteAnimeObject();
					m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
					m_push_anim.ChangeSeq(16);
					m_push_anim.m_pos = new Vector3(570.0f, 0.0f, 0.0f);
					
					m_button_mode = 1;
				}	
				
			}
		}
		
		
		// Alpha is m_color squared times 255: -1 gives 255, -0.5 gives 63 and 0 gives 0, so the
		// prompt fades out and back in about every 134 frames.
		m_touch.color.setA((byte)(m_color * m_color * 255));
		
		m_anim.Update();
		m_touch.Update();
		m_color += 0.015f;
		if(m_color >= 1.0f)
			m_color = -1;
	}
	
	public int getPriority()
	{
		return 700;
	}
	
	/// <summary>
	/// Returns EventManager.EVENT_STOP until isEnd is true, then 0. Because isEnd may drop the
	/// skill object, each call can change state.
	/// </summary>
	public byte getChengeMode()
	{
		if(isEnd())
		{
			return 0;
		}
		return EventManager.EVENT_STOP;
	}
	
	/// <summary>
	/// Draws nothing once m_isEnd is set. Depth testing is switched off for the overlay, panel and
	/// text, and restored before the skill view and buttons draw. All panel parts add
	/// move_base.pos.x and the camera's y offset, so they slide together and follow the camera.
	/// </summary>
	public void draw()
	{
		if(m_isEnd)
		{
			return ;
		}
		
		bool depth = ValteRio2DManager.getDepthEnable();
		ValteRio2DManager.setDepthEnable(false);
		
		ValteRio2DManager.drawSprite(string.Empty, 0, 0, 720, 960, 0.0f, 0, 0, 0, 0.5f, 0, 0, 0, 0, false);
		
		
		if(m_waitMode)
		{
			
			// The countdown shows only when a break trigger exists and setGBkreak has not set
			// m_isGBreak.
			if(isbreak && !m_isGBreak)
			{
				m_anim.Draw(ValteRio.Math.Matrix44.createTranslate(0.0f + move_base.pos.x, 0.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f));

				m_anim_breakTime.Draw(ValteRio.Math.Matrix44.createScale(0.9f, 1.0f, 1.0f) * ValteRio.Math.Matrix44.createTranslate(35f + move_base.pos.x, 0.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f));
				for(int i = 0;i < m_array.Length;i++)
				{
					// Each character's code minus 48 picks a digit sequence starting at 4, so '0'
					// draws sequence 4 and '7' draws sequence 11. Digits are placed 40 units apart
					// from x 455.
					m_anim_breakTime.drawSetSequenceAndTime((short)(4 + (short)m_array[i] - (short)48), 0.0f, 
						ValteRio.Math.Matrix44.createTranslate(455 + 40 * i + move_base.pos.x, 315 + ValteRioSceneManager.getCameraOffset().y, 0.0f));
				}
			}
			else
			{
				m_anim.Draw(ValteRio.Math.Matrix44.createTranslate(0.0f + move_base.pos.x, 0.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f));
			}
						
			// Each text is drawn in black one unit offset, then in white, giving a drop shadow.
			ValteRio2DManager.drawText(m_win,361f + move_base.pos.x,	150.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f, Color.black, 12.0f, 12.0f, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText(m_win,360f + move_base.pos.x,	151.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f,	Color.white, 12.0f, 12.0f, TextAnchor.MiddleCenter);
			
			ValteRio2DManager.drawText(m_lose, 361f + move_base.pos.x, 220.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f, Color.black, 12.0f, 12.0f, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText(m_lose, 360f + move_base.pos.x, 221.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f, Color.white, 12.0f, 12.0f, TextAnchor.MiddleCenter);
			
			ValteRio2DManager.drawText(m_trigger, 360f + move_base.pos.x, 293.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f, Color.black, 12.0f, 12.0f, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText(m_trigger, 360f + move_base.pos.x, 294.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f, Color.white, 12.0f, 12.0f, TextAnchor.MiddleCenter);
			
			if(m_mode == 0 && move_base_anim.isEnd())
			{
				m_touch.Draw(ValteRio.Math.Matrix44.createScale(1.5f, 1.50f, 1.0f) * ValteRio.Math.Matrix44.createTranslate(200.0f + move_base.pos.x, 380.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f));
			}
		}
		else
		{
			m_anim.Draw(ValteRio.Math.Matrix44.createTranslate(0.0f + move_base.pos.x, 0.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f));
		
			ValteRio2DManager.drawText(m_win, 361f + move_base.pos.x, 150.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f, Color.black, 12.0f, 12.0f, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText(m_win, 360f + move_base.pos.x, 151.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f, Color.white, 12.0f, 12.0f, TextAnchor.MiddleCenter);
			
			ValteRio2DManager.drawText(m_lose, 361f + move_base.pos.x, 220.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f, Color.black, 12.0f, 12.0f, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText(m_lose, 360f + move_base.pos.x, 221.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f, Color.white, 12.0f, 12.0f, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText(m_trigger, 360f + move_base.pos.x, 293.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f, Color.black, 12.0f, 12.0f, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText(m_trigger, 360f + move_base.pos.x, 294.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f, Color.white, 12.0f, 12.0f, TextAnchor.MiddleCenter);
		
			if(m_mode == 0 && move_base_anim.isEnd())
			{
				m_touch.Draw(ValteRio.Math.Matrix44.createScale(1.5f, 1.50f, 1.0f) * ValteRio.Math.Matrix44.createTranslate(200.0f + move_base.pos.x, 380.0f + ValteRioSceneManager.getCameraOffset().y, 0.0f));
			}
		}
		ValteRio2DManager.setDepthEnable(depth);
		
		if(m_skillConbiObj != null && m_skillConbiObj.m_active)
		{
			m_skillConbiObj.draw();
		}
		
		
		// Buttons are placed against the camera y alone, so the shared draw offset is swapped for
		// that and restored afterwards. Skipping the restore would shift every later draw.
		ValteRio.Math.Vector3 bk = new ValteRio.Math.Vector3(ValteRio2DManager.m_drawOffset);
		ValteRio2DManager.m_drawOffset.set(0, ValteRioSceneManager.getCameraOffset().y, 0);
		
		
		if(m_mode > 1 && m_botton_1 != null)
		{
			m_botton_1.Pos.Set(610.0f + move_button.pos.x, 445.0f, 0.0f);
			m_botton_1.draw();
		}
		
		if(m_skillConbiObj != null && m_mode > 1 && m_botton_2 != null)
		{
			m_botton_2.Pos.Set(570.0f + move_button.pos.x, 0.0f, 0.0f);
			m_botton_2.draw();
		}
			
		// The press animation advances here in draw, not in exec, so exec's isEnd check relies on
		// draw running each frame.
		if(m_push_anim != null)
		{
			m_push_anim.Update();
			m_push_anim.Draw();
		}
		
		ValteRio2DManager.m_drawOffset.set(bk.x, bk.y, bk.z);
	}
	
	public bool isAddUnit()
	{
		return false;
	}
	
	public bool isEndAnim()
	{
		return m_anim.isEnd();
	}
	
	public void update()
	{
	}
	
	
	public void setSkillConbiDrawObj(ActiveSkillConbiObject obj)
	{
		if(obj != null && obj.m_inAnim)
		{
			m_anim_offset = -720.0f;
			m_anim_move = 0;
			m_anim_end = false;
		}
	}
	
	public void resetEnd()
	{
		m_anim_end = false;
		
		m_anim_offset = -720.0f;
		
		m_anim_move = 0;
	}
	
	/// <summary>
	/// True only when both slides have finished.
	/// </summary>
	public bool isInput()
	{
		if(move_base_anim.isEnd() && move_button_anim.isEnd())
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Starts both slides in mode 1 and marks end mode. exec then stops handling input, and
	/// endModeEnd reports true once the base slide finishes; the button slide is not waited for.
	/// </summary>
	public void endMode()
	{
		move_base_anim.mode = 1;
		move_base_anim.end = false;
		
		move_button_anim.mode = 1;
		move_button_anim.end = false;
		
		m_end_mode = true;
	}
	
	
	public bool endModeEnd()
	{
		if(m_end_mode && move_base_anim.isEnd())
		{
			return true;
		}
		return false;
	}
	
	public void setSkillViewer(CharacterSkill units)
	{
		if(units != null)
		{
			m_skillConbiObj = new SkillConbiObject2(units);
		}
	}
	
	/// <summary>
	/// Like endMode, but marks a view change, and changeModeEnd waits for both slides.
	/// </summary>
	public void changeMode()
	{
		move_base_anim.mode = 1;
		move_base_anim.end = false;
		
		move_button_anim.mode = 1;
		move_button_anim.end = false;
		
		m_change_mode = true;
	}
	
	
	/// <summary>
	/// Called by every exec before input is read. In the first case the panel has finished sliding
	/// away: the skill view is activated and slides in with mode 0, the buttons slide back, and
	/// button 2 is rebuilt on sequence 15.
	/// </summary>
	public bool changeModeEnd()
	{
		if(m_change_mode && move_base_anim.isEnd() && move_button_anim.isEnd())
		{
			m_skillConbiObj.m_active = true;
			m_change_mode = false;
			
			m_skillConbiObj.move_anim.mode = 0;
			m_skillConbiObj.move_anim.end = false;
			
			move_button_anim.mode = 0;
			move_button_anim.end = false;
			
			ValteRioDebugLogSystem.debugLog("畫面切換結束！！！");
			
			SpriteAnimeObject button2 = new SpriteAnimeObject();
			button2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
			button2.ChangeSeq(15);
			
			m_botton_2 = new ValteRioTouchButton();
			m_botton_2.Width = 100.0f;
	        m_botton_2.Height = 60.0f;
			m_botton_2.setSpriteAnime(button2, 0.0f, 0.0f, false, false);
			m_botton_2.noTouchIndex = 15;
			m_botton_2.onTouchIndex = 15;
			m_botton_2.Pos = new Vector3(570.0f, 0.0f, 0.0f);
			m_botton_2.m_touchSe = 1;
	
	
			return true;	
		}
		// In the second case the skill view has finished changing back: the panel slides in and
		// button 2 returns to sequence 14. Either case returns true.
		if(m_skillConbiObj != null && m_skillConbiObj.changeModeEnd())
		{
			move_base_anim.mode = 0;
			move_base_anim.end = false;
			
			move_button_anim.mode = 0;
			move_button_anim.end = false;
			
			SpriteAnimeObject button2 = new SpriteAnimeObject();
			button2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
			button2.ChangeSeq(14);
			
			m_botton_2 = new ValteRioTouchButton();
			m_botton_2.Width = 100.0f;
	        m_botton_2.Height = 60.0f;
			m_botton_2.setSpriteAnime(button2, 0.0f, 0.0f, false, false);
			m_botton_2.noTouchIndex = 14;
			m_botton_2.onTouchIndex = 14;
			m_botton_2.Pos = new Vector3(570.0f, 0.0f, 0.0f);
			m_botton_2.m_touchSe = 1;
			
			return true;	
		}
		return false;
	}
		
}
