/*
 * Animates a popup made of sprites, texts, buttons and an optional window frame: it slides them
 * onto the screen, holds them still while it takes input, then slides them off. createObject
 * stores the parts, and init must run before startPopUP because it records three points for each
 * part: a start point offset by one window size, the resting point (its current position) and an
 * exit point. Each call to draw moves the slide one step and then renders every part not flagged
 * isInForm, while main passes touches on only while the popup is resting. setEndMode begins the
 * slide-out, after which the stored callback runs and isEnd returns true.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GGenePopObject{

	/// <summary>
	/// Each direction picks an offset of one window width or height, which init applies with
	/// opposite signs for entry and exit: UtoD starts at -WINDOW_HEIGHT when sliding in but ends at
	/// +WINDOW_HEIGHT when sliding out. NOthing gives a zero offset and makes that slide finish on
	/// the next draw.
	/// </summary>
	public enum SLIDETYPE{
		NOthing,
		UtoD,
		DtoU,
		LtoR,
		RtoL
	}
	/// <summary>
	/// Stays INIT until startPopUP, then runs SLIDEIN, WAIT, SLIDEOUT and END through slideIn,
	/// setEndMode and slideOut.
	/// </summary>
	private enum STATE{
		INIT,
		SLIDEIN,
		WAIT,
		SLIDEOUT,
		END,
	}

	private	SLIDETYPE start_slide_type;
	private	SLIDETYPE end_slide_type;
	private float move_speed;
	/// <summary>
	/// Interpolation fraction for the current slide, growing from 0 toward 1 and reset on every
	/// state change.
	/// </summary>
	private float time_count;

	/// <summary>
	/// Each array is indexed the same way as its list and built by init, so a list must not grow
	/// after init.
	/// </summary>
	private PosInf[] sprit_pos;
	private	PosInf[] text_pos;
	private PosInf[] button_pos;

	private PosInf frame_pos;

	private STATE state;

	public delegate void CALLBACK();

	private CALLBACK callback;

	public List<PopupSprite>	sprites;
	public List<PopupButton>	buttons;
	public List<PopTextInf>		texts;


	public class PopTextInf {
		public string text;
		public Vector3 pos;
		public Color color;
		public float sx;
		public float sy;
		public TextAnchor textanchor;
		public bool isInForm;

		public PopTextInf(string _text, Vector3 _pos, Color _color, float _sx, float _sy, TextAnchor _textanchor, bool _Form=false){
			text = _text;
			pos = _pos;
			color = _color;
			sx = _sx;
			sy = _sy;
			textanchor = _textanchor;
			isInForm = _Form;
		}
	}

	/// <summary>
	/// PointS is the offset start, PointO the resting position and PointE the exit position.
	/// </summary>
	private class PosInf{
		public Vector3 PointS;
		public Vector3 PointO;
		public Vector3 PointE;

		public PosInf(Vector3 s, Vector3 o, Vector3 e){
			PointS = s;
			PointO = o;
			PointE = e;
		}
	}

	public class PopupSprite{
		public SpriteAnimeObject sprites;
		public bool isInForm;

		public PopupSprite(){
			sprites = new SpriteAnimeObject();
			isInForm = false;
		}
	}
	public class PopupButton{
		public ValteRioTouchButton button;
		public bool isInForm;
		public PopupButton(){
			button = new ValteRioTouchButton();
			isInForm = false;
		}
	}
	public ValteRioWindowFrame m_listFrame = null;



	public GGenePopObject(){}

	
	/// <summary>
	/// The speed is clamped to the range 0.1 to 5, and a slide lasts about 1/move_speed seconds:
	/// 2.0 gives about 0.5 s, and 10 is clamped to 5, giving about 0.2 s.
	/// </summary>
	public static GGenePopObject createObject(SLIDETYPE _startType, SLIDETYPE _endType, float _moveSpeed, List<PopupSprite> _sprites=null, List<PopupButton> _buttons=null, List<PopTextInf> _texts=null, ValteRioWindowFrame _frame=null){
		return new GGenePopObject(){
			start_slide_type = _startType,
			end_slide_type = _endType,
			move_speed = Mathf.Clamp(_moveSpeed, 0.1f, 5.0f),
			sprites = _sprites,
			buttons = _buttons,
			texts = _texts,
			m_listFrame = _frame
		};
	}

	public void init(){

		Vector3 new_pos = new Vector3(0,0,0);
		switch(start_slide_type){
		case SLIDETYPE.UtoD:
			new_pos = new Vector3(0,-ValteRioSceneManager.WINDOW_HEIGHT,0);			break;
		case SLIDETYPE.DtoU:
			new_pos = new Vector3(0, ValteRioSceneManager.WINDOW_HEIGHT,0);			break;
		case SLIDETYPE.LtoR:
			new_pos = new Vector3(-ValteRioSceneManager.WINDOW_WIDTH,0,0);			break;
		case SLIDETYPE.RtoL:
			new_pos = new Vector3( ValteRioSceneManager.WINDOW_WIDTH,0,0);			break;
		default:
			new_pos = new Vector3(0,0,0);			break;

		}

		Vector3 next_pos = new Vector3(0,0,0);
		switch(end_slide_type){
		case SLIDETYPE.UtoD:
			next_pos = new Vector3(0, ValteRioSceneManager.WINDOW_HEIGHT,0);		break;
		case SLIDETYPE.DtoU:
			next_pos = new Vector3(0,-ValteRioSceneManager.WINDOW_HEIGHT,0);		break;
		case SLIDETYPE.LtoR:
			next_pos = new Vector3( ValteRioSceneManager.WINDOW_WIDTH,0,0);			break;
		case SLIDETYPE.RtoL:
			next_pos = new Vector3(-ValteRioSceneManager.WINDOW_WIDTH,0,0);			break;
		default:
			next_pos = new Vector3(0,0,0);			break;
	
		}

		// The resting point is whatever position the part has now, so positions must be set before
		// init.
		if(sprites!=null){
			sprit_pos = new PosInf[sprites.Count];
			for(int i=0; i<sprites.Count; i++){
				sprit_pos[i] = new PosInf(sprites[i].sprites.m_pos+new_pos, sprites[i].sprites.m_pos, sprites[i].sprites.m_pos+next_pos);
			}
		}
		if(texts!=null){
			text_pos = new PosInf[texts.Count];
			for(int i=0; i<texts.Count; i++){
				text_pos[i] = new PosInf(texts[i].pos + new_pos, texts[i].pos, texts[i].pos+next_pos);
			}
		}
		if(buttons!=null){
			button_pos = new PosInf[buttons.Count];
			for(int i=0; i<buttons.Count; i++){
				button_pos[i] = new PosInf(buttons[i].button.Pos + new_pos, buttons[i].button.Pos, buttons[i].button.Pos+next_pos);
			}
		}
		if(m_listFrame != null){
			// The frame's position is copied field by field from its own vector type into a
			// UnityEngine Vector3.
			frame_pos = new PosInf(new Vector3(m_listFrame.m_pos.x, m_listFrame.m_pos.y, m_listFrame.m_pos.z) + new_pos
			                     , new Vector3(m_listFrame.m_pos.x, m_listFrame.m_pos.y, m_listFrame.m_pos.z)
			                     , new Vector3(m_listFrame.m_pos.x, m_listFrame.m_pos.y, m_listFrame.m_pos.z) + next_pos);
		}
		time_count = 0;

	
	}

	/// <summary>
	/// Only changes state, and parts stay where they are until the first draw in SLIDEIN moves them
	/// onto the path from start to rest.
	/// </summary>
	public void startPopUP(){
		state = STATE.SLIDEIN;
		time_count = 0;
	}

	/// <summary>
	/// A null argument clears any earlier callback, so nothing runs when the slide ends.
	/// </summary>
	public void setEndMode(CALLBACK _callback=null){
		callback = _callback;
		state = STATE.SLIDEOUT;
		time_count = 0;
	}

	/// <summary>
	/// Input is ignored except in WAIT, and buttons flagged isInForm never fire their callback.
	/// </summary>
	public virtual void main(ValteRioInput input){
		if(state != STATE.WAIT){
			return;
		}
		if(buttons != null){
			foreach(PopupButton inf in buttons){
				if(inf.button.isTouchUp(input) && !inf.isInForm && inf.button.m_callback != null){
					inf.button.m_callback();
				}
			}
		}
		if(m_listFrame != null){
			m_listFrame.main(input);
		}
	}

	/// <summary>
	/// Positions are advanced before anything is drawn, so each frame shows the newest step.
	/// </summary>
	public virtual void draw(){
		switch(state){
		case STATE.SLIDEIN:
			slideIn();
			break;
		case STATE.SLIDEOUT:
			slideOut();
			break;
		default:
			break;
		}
		if(sprites!=null){
			foreach(PopupSprite inf in sprites){
				if(!inf.isInForm){
					inf.sprites.Update();
					inf.sprites.Draw();
				}
			}
		}
		if(texts!=null){
			foreach(PopTextInf inf in texts){
				if(!inf.isInForm){
					ValteRio2DManager.drawText(inf.text, inf.pos.x, inf.pos.y, inf.pos.z, inf.color, inf.sx, inf.sy, inf.textanchor);
				}
			}
		}
		if(buttons!=null){
			foreach(PopupButton inf in buttons){
				if(!inf.isInForm){
					inf.button.draw();
				}
			}
		}
		if(m_listFrame != null){
			m_listFrame.draw();
		}
	}

	public bool isInOutEnd(){
		return (state == STATE.WAIT);
	}

	public virtual bool isEnd(){
		return (state == STATE.END);
	}



	private void slideIn(){
		// The loop body returns after one step, so this while works as an if and moves things once
		// per draw call. At 60 fps and speed 1, time_count rises by about 0.0167 per call, and
		// Vector3.Lerp clamps the last overshoot to 1.
		while(time_count < 1.0f && start_slide_type != SLIDETYPE.NOthing){
			time_count += Time.deltaTime * move_speed;
			
			if(sprites!=null){
				for(int i=0; i<sprites.Count; i++){
					if(!sprites[i].isInForm){
						sprites[i].sprites.m_pos = Vector3.Lerp( sprit_pos[i].PointS, sprit_pos[i].PointO, time_count );
						sprites[i].sprites.Update();
					}
				}
			}
			if(texts!=null){
				for(int i=0; i<texts.Count; i++){
					if(!texts[i].isInForm){
						texts[i].pos = Vector3.Lerp(text_pos[i].PointS, text_pos[i].PointO, time_count);
					}
				}
			}
			if(buttons!=null){
				for(int i=0; i<buttons.Count; i++){
					if(!buttons[i].isInForm){
						buttons[i].button.Pos = Vector3.Lerp(button_pos[i].PointS, button_pos[i].PointO, time_count);
					}
				}
			}
			if(m_listFrame!=null){
				Vector3 point = Vector3.Lerp(frame_pos.PointS, frame_pos.PointO, time_count);
				m_listFrame.m_pos = new ValteRio.Math.Vector3(point.x,point.y,point.z);
			}

			// WAIT is entered only on the call after time_count reaches 1, or at once for NOthing.
			return;
		}
		state = STATE.WAIT;
		time_count = 0;

	}
	
	private void slideOut(){
		// Mirrors slideIn, moving each part from its resting point to its exit point.
		while(time_count < 1.0f && end_slide_type != SLIDETYPE.NOthing){
			time_count += Time.deltaTime * move_speed;
			if(sprites!=null){
				for(int i=0; i<sprites.Count; i++){
					if(!sprites[i].isInForm){
						sprites[i].sprites.m_pos = Vector3.Lerp( sprit_pos[i].PointO,  sprit_pos[i].PointE, time_count );
						sprites[i].sprites.Update();
					}
				}
			}
			if(texts!=null){
				for(int i=0; i<texts.Count; i++){
					if(!texts[i].isInForm){
						texts[i].pos = Vector3.Lerp( text_pos[i].PointO, text_pos[i].PointE, time_count);
					}
				}
			}
			if(buttons!=null){
				for(int i=0; i<buttons.Count; i++){
					if(!buttons[i].isInForm){
						buttons[i].button.Pos = Vector3.Lerp(button_pos[i].PointO, button_pos[i].PointE, time_count);
					}
				}
			}
			if(m_listFrame!=null){
				Vector3 point = Vector3.Lerp(frame_pos.PointO, frame_pos.PointE, time_count);
				m_listFrame.m_pos = new ValteRio.Math.Vector3(point.x,point.y,point.z);
			}
			return;
		}
		// END is set before the callback, so the callback already sees isEnd return true.
		state = STATE.END;
		time_count = 0;
		if(callback!=null){
			callback();
		}
		
	}
}
