/*
 * Loads a battle script from a UTF-16 CSV file and turns it into named labels, each holding a
 * queue of script events, plus a few scene settings (map image, win and lose text, game time).
 * Each frame the caller runs main for a label name, and that label runs its events in order.
 * Events that finish right away are dropped in the same frame, and the first unfinished event
 * stops the queue until a later frame. Events share their label's state: the message window slide
 * offset, which half of the screen the window uses, the camera target id and the cursor flag. draw
 * then uses that state to render the window, the portrait, the name and the front event.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ValteRio;
using ValteRio.Math;

public class ScriptManager {
	public string win_text;
	public string lose_text;
	/// <summary>
	/// Labels in file order. Lookups by name use the first match, so a later label with the same
	/// name is reached only after main removes the earlier one.
	/// </summary>
	List<LabelObject> m_label = new List<LabelObject> ();
	public string m_mapImage = string.Empty;
	/// <summary>
	/// Default used when the script has no game_time command.
	/// </summary>
	public int game_time = 120;

	/// <summary>
	/// When the file fails to load, the constructor returns early and leaves every field at its
	/// default. A malformed number in break_unit or game_time, or a command missing its argument,
	/// throws out of this constructor. Errors inside a label body are caught by createObject
	/// instead.
	/// </summary>
	public ScriptManager (string csv,bool skip = false) {
		byte[] data = FileLoader.load (csv);
		if (data == null) {
			return;
		}
		// Skips the first two bytes, the size of a UTF-16 byte-order mark, before decoding the
		// rest as little-endian UTF-16.
		string text = Encoding.Unicode.GetString (data,2,data.Length - 2);
		text = text.Replace ("\"",string.Empty);
		// Quotes are gone, so every comma, CR or LF separates tokens. A message therefore cannot
		// contain a comma.
		List<string> words = new List<string> (text.Split (new char[] { ',','\r','\n' }));
		for (int i = 0;i < words.Count;i++) {
			if (words[i].Length == 0) {
				words.RemoveAt (i);
				i--;
			} else {
				// Turns the two-character escape \n into a real newline before the comment check
				// runs.
				words[i] = words[i].Replace ("\\n","\n");
				// Any token containing // is dropped, but only that token. Tokens after it on the
				// same line are kept.
				if (words[i].Contains ("//")) {
					words.RemoveAt (i);
					i--;
				}
			}
		}

		// Tokens that match no command are consumed one at a time and ignored.
		while (words.Count != 0) {
			string command = words[0];
			words.RemoveAt (0);
			if (command == "label") {
				string name = words[0]; words.RemoveAt (0);
				List<string> body = new List<string> ();
				// If label_end never appears, this loop uses up every remaining token and no label
				// is added.
				while (words.Count != 0) {
					string str = words[0]; words.RemoveAt (0);
					if (str == "label_end") {
						LabelObject label = LabelObject.createObject (name,body,0,skip);
						// createObject returns null when the body fails to parse, and that label
						// is then left out.
						if (label != null) {
							m_label.Add (label);
						}
						break;
					}
					body.Add (str);
				}
			} else if (command == "break_unit") {
				int exid = int.Parse (words[0]);
				// Pads the id to two digits. For example, 3 gives break_unit_03, 12 gives
				// break_unit_12, and 123 stays break_unit_123.
				string name = "break_unit_" + string.Format ("{0:00}",exid);
				words.RemoveAt (0);
				List<string> body = new List<string> ();
				while (words.Count != 0) {
					string str = words[0]; words.RemoveAt (0);
					if (str == "break_unit_end") {
						LabelObject label = LabelObject.createObject (name,body,exid,skip);
						// In skip mode break_unit labels are never added, even though their body
						// was parsed.
						if (label != null && !skip) {
							label.m_target_id = exid;
							m_label.Add (label);
						}
						break;
					}
					body.Add (str);
				}
			} else if (command == "map_image") {
				m_mapImage = words[0]; words.RemoveAt (0);
			} else if (command == "win_text") {
				win_text = words[0]; words.RemoveAt (0);
			} else if (command == "lose_text") {
				lose_text = words[0]; words.RemoveAt (0);
			} else if (command == "game_time") {
				game_time = int.Parse (words[0]); words.RemoveAt (0);
			}
		}
	}

	/// <summary>
	/// Returns true while an event in the named label is still running. It returns false when the
	/// label is missing or its queue has just run out. An emptied label is removed here, so
	/// isActive then reports false and a later duplicate name becomes reachable.
	/// </summary>
	public bool main (string label,ValteRioInput input,UnitManager manager) {
		for (int i = 0;i < m_label.Count;i++) {
			if (m_label[i].m_name == label) {
				if (m_label[i].main (input,manager)) {
					return true;
				}
				if (m_label[i].isEnd ()) {
					m_label.RemoveAt (i);
				}
				return false;
			}
		}
		return false;
	}

	public void draw (string label) {
		for (int i = 0;i < m_label.Count;i++) {
			if (m_label[i].m_name == label) {
				m_label[i].draw ();
				return;
			}
		}
	}

	/// <summary>
	/// A label whose queue is empty but that main has not yet removed also reports false.
	/// </summary>
	public bool isActive (string label) {
		for (int i = 0;i < m_label.Count;i++) {
			if (m_label[i].m_name == label) {
				return !m_label[i].isEnd ();
			}
		}
		return false;
	}

	/// <summary>
	/// Returns null for an unknown label. It also returns null for a label whose body had no camera
	/// or camera_id command.
	/// </summary>
	public LabelObject.CameraData getCameraInfo (string label) {
		for (int i = 0;i < m_label.Count;i++) {
			if (m_label[i].m_name == label) {
				return m_label[i].m_cameraData;
			}
		}
		return null;
	}

	public void addScriptEvent (string label,LabelObject.ScriptEventBase ev) {
		for (int i = 0;i < m_label.Count;i++) {
			if (m_label[i].m_name == label) {
				m_label[i].addEvent (ev);
				return;
			}
		}
	}

	public bool isLabel (string label) {
		for (int i = 0;i < m_label.Count;i++) {
			if (m_label[i].m_name == label) {
				return true;
			}
		}
		return false;
	}

	public class LabelObject {
		public class CameraData {
			public int target = -1;
			public float offset;
		}
		public class ScriptEventBase {
			public byte checkType;
			public int checkUnitID = -1;

			public ScriptEventBase () { }

			public virtual bool activeCheck (UnitManager manager) {
				// A checkType of 0 or an id of -1 means the event always runs. A checkType of 1
				// runs the event only while the unit has HP above zero, and 2 only once its HP is
				// zero or below.
				if (checkType == 0 || checkUnitID == -1) {
					return true;
				}
				// Searches enemy units first, then player units. A unit found in neither counts as
				// active.
				BattleUnit check_unit = manager.getUnitToID (UnitManager.ARMY_TYPE_ENEMY, checkUnitID);
				if (check_unit == null) {
					check_unit = manager.getUnitToID (UnitManager.ARMY_TYPE_PLAYER, checkUnitID);
				}
				if (check_unit == null) {
					return true;
				}
				if (checkType == 1) {
					return check_unit.getNowHP () > 0;
				} else if (checkType == 2) {
					return check_unit.getNowHP () <= 0;
				}
				return true;
			}
			/// <summary>
			/// Returning true means the event is finished and its label drops it. Every subclass
			/// also returns true when activeCheck fails, so a skipped event is removed without
			/// doing anything.
			/// </summary>
			public virtual bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				return true;
			}
			public virtual void draw () { }
		}

		public class CameraEvent : ScriptEventBase {
			public float m_width;
			public float m_height;
			public bool m_enable;
			public int target_id = -1;

			/// <summary>
			/// Built by camera_id. m_height stays 0 here, so a negative id moves the camera offset
			/// to 0.
			/// </summary>
			public CameraEvent (int target,bool en) {
				target_id = target;
				m_enable = en;
			}
			/// <summary>
			/// Built by camera, which only uses it to seed CameraData and never queues it.
			/// </summary>
			public CameraEvent (float w,float h) {
				m_width = w;
				m_height = h;
			}

			public override bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				if (!activeCheck (manager)) {
					return true;
				}
				// Clearing the cached unit makes LabelObject.main look the unit up again by the
				// new id on its next call.
				scrip.m_targetUnit = null;
				scrip.m_target_id = target_id;
				if (manager == null) {
					return true;
				}
				// m_enable is false for the first camera_id in a label. That first one therefore
				// moves the camera only in the label named game_start.
				if (scrip.m_name == "game_start" || m_enable) {
					if (target_id > -1) {
						BattleUnit target_unit = manager.getUnitToID (UnitManager.ARMY_TYPE_ENEMY, target_id);
						if (target_unit == null) {
							target_unit = manager.getUnitToID (UnitManager.ARMY_TYPE_PLAYER, target_id);
						}
						if (target_unit != null) {
							float old = manager.m_offset;
							// Aims the camera 240 above the unit's y, passed through Common.CLAMP
							// with the bounds 480 and 0.
							manager.m_offset = ValteRio.Math.Common.CLAMP (480f, 0f, target_unit.m_pos.y - 240f);
							if (target_unit.m_pos.y > 760f) {
								scrip.window_upper = true;
							} else {
								scrip.window_upper = false;
							}
							// Queued at the end of this label's list, so the camera is restored to
							// its old offset only after the remaining events have run.
							scrip.addEvent (new CameraEvent_Add (old, -1, 0, false));
						}
					} else {
						float old = manager.m_offset;
						manager.m_offset = m_height;
						scrip.addEvent (new CameraEvent_Add (old, -1, 0, false));
						scrip.window_upper = false;
					}
				}
				return true;
			}
		}

		public class MessageOpenEvent : ScriptEventBase {
			bool one;
			int m_chara_id;

			public MessageOpenEvent (int chara_id) {
				m_chara_id = chara_id;
			}
			public override bool main (ValteRioInput input,UnitManager manager,LabelObject script) {
				if (!activeCheck (manager)) {
					return true;
				}
				// Setup runs on the first active call only. It loads the window animation, sets
				// the portrait path to bcon_<id>.png and looks up the character name.
				if (!one) {
					one = true;
					script.m_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
					script.m_anim.ChangeSeq (0);
					script.m_anim.Update ();
					script.path = GameResourcesRoot.TEXTURE_PATH + "battle/chara/bcon_" + m_chara_id + ".png";

					DataBaseChara.CharaInfo chara_info = DataBaseChara.searchIDInfo (m_chara_id);
					if (chara_info != null) {
						// An entry with ID 0 shows no name. When no entry is found, the label
						// keeps its previous name.
						if (chara_info.ID != 0) {
							script.m_charaName = chara_info.Name;
						} else {
							script.m_charaName = string.Empty;
						}
					}
					script.offset = 720f;
				}
				// Slides the window 36 per call from 720 to 0, so it finishes after 20 calls.
				script.offset = ValteRio.Math.Common.MAX (0, script.offset - 36);
				return script.offset == 0;
			}
		}

		public class MessageDrawEvent : ScriptEventBase {
			string m_message = string.Empty;

			bool isTouch;
			int counter;
			int m_num;
			int m_max;
			bool upper;

			public MessageDrawEvent (string str) {
				m_message = str;
				m_max = str.Length;
			}
			public override bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				if (!activeCheck (manager)) {
					return true;
				}
				upper = scrip.window_upper;

				// Reveals one more character every 6 calls. For example, a 30-character message is
				// fully shown after 180 calls.
				counter++;
				if (counter >= 6) {
					counter = 0;
					m_num = ValteRio.Math.Common.MIN (m_max,m_num + 1);
				}

				// A tap is a touch followed by a release. The first tap completes the text, and a
				// tap on fully shown text ends the event.
				if (input.getState (0) == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH) {
					isTouch = true;
				} else if(input.getState (0) == ValteRioInput.InputTouchState.INPUT_STATE_UP) {
					if (isTouch) {
						if (m_max <= m_num) {
							return true;
						}
						m_num = m_max;
					}
				}

				return false;
			}

			/// <summary>
			/// Draws a black copy one pixel down and right under the white text to act as a shadow.
			/// It uses y 130 for the upper window and 370 for the lower one.
			/// </summary>
			public override void draw () { 
				if (upper) {
					ValteRio2DManager.drawText (m_num,41,131,-1,TextAnchor.UpperLeft,ValteRioFontSystem.ValteRioStringData.createObject (m_message,1,Color.black));
					ValteRio2DManager.drawText (m_num,40,130,-1,TextAnchor.UpperLeft,ValteRioFontSystem.ValteRioStringData.createObject (m_message,1,Color.white));
				} else {
					ValteRio2DManager.drawText (m_num,41,371,-1,TextAnchor.UpperLeft,ValteRioFontSystem.ValteRioStringData.createObject (m_message,1,Color.black));
					ValteRio2DManager.drawText (m_num,40,370,-1,TextAnchor.UpperLeft,ValteRioFontSystem.ValteRioStringData.createObject (m_message,1,Color.white));
				}
			} 
		}

		public class MessageCloseEvent : ScriptEventBase {
			public MessageCloseEvent () { }
			public override bool main (ValteRioInput input,UnitManager manager,LabelObject script) {
				if (!activeCheck (manager)) {
					return true;
				}
				// Slides the window back 36 per call until it reaches 720, where LabelObject.draw
				// stops drawing it. From fully open that takes 20 calls.
				script.offset = ValteRio.Math.Common.MIN (720f,script.offset + 36);
				return script.offset >= 720f;
			}
		}

		public class BGMPlayEvent : ScriptEventBase {
			int m_id;
			public BGMPlayEvent (int id) {
				m_id = id;
			}

			public override bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				if (!activeCheck (manager)) {
					return true;
				}
				// Stops the current BGM before starting the new one, then finishes in the same
				// call.
				ValteRioSceneManager.m_soundManager.stopBGM ();
				ValteRioSceneManager.m_soundManager.playBGM (GameParameter.createBGMPath (m_id));
				return true;
			}
		}

		public class SEPlayEvent : ScriptEventBase {
			int m_id;
			public SEPlayEvent (int id) {
				m_id = id;
			}

			public override bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				if (!activeCheck (manager)) {
					return true;
				}
				ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (m_id),0);
				return true;
			}
		}

		public class WaitEvent : ScriptEventBase {
			public int wait_frame;
			public WaitEvent (int frame) {
				wait_frame = frame;
			}

			public override bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				if (!activeCheck (manager)) {
					return true;
				}
				// Counts calls rather than time. A value of 60 finishes on the 60th call, and 0 or
				// less finishes on the first.
				wait_frame--;
				return wait_frame <= 0;
			}
		}

		public class ExplosionEvent : ScriptEventBase {
			public int target;
			BattleUnit temp;

			public ExplosionEvent (int id) {
				target = id;
			}
			public override bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				if (!activeCheck (manager)) {
					return true;
				}
				// The lookup covers enemy units only, using the break_unit id given at parse time
				// (0 for a plain label). If no unit is found, the event finishes at once.
				if (temp == null) {
					temp = manager.getUnitToID (UnitManager.ARMY_TYPE_ENEMY, target);
					if (temp == null) {
						return true;
					}
					temp.setDedState ();
				}
				// setDedState runs once, then the event lasts until updateDedAnim reports true.
				return temp.updateDedAnim ();
			}
		}

		public class CameraEvent_Add : ScriptEventBase {
			public float m_height;
			public bool m_touch_wait = true;
			public int target_id = -1;
			public byte m_army;

			public CameraEvent_Add (float h,int id,byte army,bool wait = true) {
				m_height = h;
				target_id = id;
				m_touch_wait = wait;
				m_army = army;
			}

			public override bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				// Tested before activeCheck because activeCheck reads from manager whenever a
				// check is set.
				if (manager == null) {
					return true;
				}
				if (!activeCheck (manager)) {
					return true;
				}
				// Stops LabelObject.main from tracking a camera target. The camera return itself
				// is handed to the battle event manager, and this event finishes at once.
				scrip.m_target_id = -1;
				BattleScene.getEventManager ().setEventObject (ReturnCameraObject.createObject (manager,m_height,target_id,m_army,m_touch_wait,800));
				return true;
			}
		}

		public class CursorEvent : ScriptEventBase {
			public bool m_flag;

			public CursorEvent (bool on) {
				m_flag = on;
			}

			public override bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				if (!activeCheck (manager)) {
					return true;
				}
				// LabelObject.draw shows the cursor only while this flag is set and a target unit
				// is known.
				scrip.m_cursor = m_flag;
				return true;
			}
		}

		public class EffectDrawEvent : ScriptEventBase {
			public class EventFadeOut : BattleScene.EventEffectBaseObject {
				float count;
				float update_param = 1.0f / 60.0f;
				public Color color;

				public EventFadeOut () {

				}

				public bool main () {
					// Alpha rises by 1/60 per call, so the effect reaches full opacity after 60
					// calls.
					count += update_param;
					color.a = count;
					if (count >= 1) {
						return true;
					}
					return false;
				}

				public override void draw () {
					ValteRio2DManager.drawSprite (string.Empty, 0, 0, 720, 960, 0, Matrix44.identity (),
						color, 0, 0, 0, 0);
				}
				public override bool exit () {
					return base.exit ();
				}
			}

			EventFadeOut effect;

			int effect_type;

			public EffectDrawEvent (int type) {
				// The effect is added to the battle scene when the event is constructed, not when
				// it first runs. Type 0 leaves the color at its default.
				effect_type = type;
				effect = new EventFadeOut ();
				switch (type) {
				case 0:
					break;
				case 1:
					effect.color = new Color (0,0,0,0);
					break;
				case 2:
					effect.color = new Color (1,1,1,0);
					break;
				}
				BattleScene.addBattleEffect (effect);
			}
			public override bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				if (!activeCheck (manager)) {
					return true;
				}
				if (effect == null) {
					return true;
				}
				return effect.main ();
			}
		}

		public class ImageDrawEvent : ScriptEventBase {
			public class ImageDraw : BattleScene.EventEffectBaseObject {
				public int number;
				public string image_name = string.Empty;
				public ImageDraw () {
				}
				public override void draw () { 
					// Drawn at 720x480 and moved by the scene camera's y offset, so it stays fixed
					// on screen while the camera scrolls.
					ValteRio2DManager.drawSprite (image_name,0,0,720,480,0,ValteRio.Math.Matrix44.createTranslate (0,ValteRioSceneManager.getCameraOffset ().y,0),UnityEngine.Color.white);
				}
				public override bool exit () {
					return base.exit ();
				}
				public override int priority () {
					return 10;
				}
			}
			ImageDraw effect;
			public ImageDrawEvent (int image) {
				effect = new ImageDraw ();
				effect.number = image;
				// Pads the image number to three digits. For example, 7 gives
				// battle_image_007.png.
				effect.image_name = GameResourcesRoot.TEXTURE_PATH + "battle/image/battle_image_" + string.Format ("{0:000}",image) + ".png";
			}

			public override bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				if (!activeCheck (manager)) {
					return true;
				}
				// main returns true, so the image is added once and stays until an image_out with
				// the same number removes it.
				BattleScene.addBattleEffect (effect);
				return true;
			}
		}

		public class ImageDrawOutEvent : ScriptEventBase {
			int number;

			public ImageDrawOutEvent (int image) {
				number = image;
			}

			public override bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				if (!activeCheck (manager)) {
					return true;
				}

				List<BattleScene.EventEffectBaseObject> effectList = BattleScene.getEventEffectList ();
				for (int i = 0;i < effectList.Count;i++) {
					// Matches the exact ImageDraw type and number. The index steps back after each
					// removal so the next entry is not skipped.
					if (effectList[i].GetType () == typeof (ImageDrawEvent.ImageDraw) && ((ImageDrawEvent.ImageDraw)(effectList[i])).number == number) {
						effectList.RemoveAt (i);
						i--;
					}
				}
				return true;
			}
		}

		public class FadeOutEvent : ScriptEventBase {
			public class FadeDraw : BattleScene.EventEffectBaseObject {
				public Color color; public float time;
				public FadeDraw () { }
				public override void draw () {
					// Alpha comes from time at each draw. Cases 0 and 2 both draw black, because
					// the default color is black with its alpha overwritten here.
					color.a = this.time;
					ValteRio2DManager.drawSprite (string.Empty,0,0,720,480,-1,ValteRio.Math.Matrix44.createTranslate (0,ValteRioSceneManager.getCameraOffset ().y,0),color);
				}

				public bool main () {
					// Uses real elapsed seconds, not frames, so the fade takes about one second
					// whatever the frame rate.
					time += UnityEngine.Time.deltaTime;
					if (time > 1.0f) {
						time = 1.0f;
						return true;
					}
					return false;
				}
				public override bool exit () {
					return base.exit ();
				}
			}

			FadeDraw effect;
			bool addFlag;
			public FadeOutEvent (int image) {
				effect = new FadeDraw ();
				switch (image) {
				case 0:
					break;
				case 1:
					effect.color = UnityEngine.Color.white;
					break;
				case 2:
					effect.color = UnityEngine.Color.black;
					break;
				}
			}

			public override bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				if (!activeCheck (manager)) {
					return true;
				}
				// The flag keeps the overlay from being added again on later calls.
				if (!addFlag) {
					BattleScene.addBattleEffect (effect);
					addFlag = true;
				}

				// A touch jumps to full opacity, so the event finishes in this same call.
				if (input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH) {
					effect.time = 1;
				}

				return effect.main ();
			}
		}

		public class FadeInEvent : ScriptEventBase {
			FadeOutEvent.FadeDraw fadeEffect;
			public FadeInEvent () { }

			public override bool main (ValteRioInput input,UnitManager manager,LabelObject scrip) {
				if (!activeCheck (manager)) {
					return true;
				}
				// Takes the first FadeDraw left in the scene by an earlier fade_out. If there is
				// none, the event finishes at once.
				if (fadeEffect == null) {
					var effectList = BattleScene.getEventEffectList ();
					for (int i = 0;i < effectList.Count;i++) {
						if (effectList[i].GetType () == typeof (FadeOutEvent.FadeDraw)) {
							fadeEffect = (FadeOutEvent.FadeDraw)effectList[i];
							break;
						}
					}
				}
				if (fadeEffect == null) {
					return true;
				}
				// Runs the fade-out backwards over real time, and a touch skips to the end. At
				// zero the overlay is removed from the scene.
				fadeEffect.time -= UnityEngine.Time.deltaTime;
				if (input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH) {
					fadeEffect.time = 0;
				}
				if (fadeEffect.time <= 0) {
					fadeEffect.time = 0;
					BattleScene.getEventEffectList ().Remove (fadeEffect);
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// The event queue. Only the front entry runs or draws, and finished entries are removed
		/// from the front.
		/// </summary>
		List<ScriptEventBase> m_list = new List<ScriptEventBase> ();
		public string m_name = string.Empty; public string m_charaName = string.Empty;
		public CameraData m_cameraData;

		public SpriteAnimeObject m_anim = new SpriteAnimeObject ();
		public string path = string.Empty;
		/// <summary>
		/// The window's horizontal slide position. 720 means fully off-screen and 0 means fully
		/// open.
		/// </summary>
		public float offset = 720f;
		public int m_corsorTarget = -1;
		/// <summary>
		/// Id of the unit the window follows. -1 means no target, and main resolves it to
		/// m_targetUnit.
		/// </summary>
		public int m_target_id;
		public bool m_cursor;
		public bool window_upper;
		public BattleUnit m_targetUnit;
		public float m_cameraOffset;

		public LabelObject (string name,List<ScriptEventBase> list,CameraData camera) {
			m_name = name;
			m_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
			m_anim.ChangeSeq (0);
			m_anim.m_pos.x = offset;
			m_anim.Update ();
			m_cameraData = camera;
			m_list = list;
		}

		public void addEvent (ScriptEventBase sv) {
			m_list.Add (sv);
		}

		public bool isEnd () {
			return m_list.Count == 0;
		}

		/// <summary>
		/// Builds the event queue for one label body, consuming strs as it goes. Any exception,
		/// such as a bad number or a missing argument, makes it return null.
		/// </summary>
		public static LabelObject createObject (string name,List<string> strs,int exid,bool skip = false) {
			try {
				List<ScriptEventBase> list = new List<ScriptEventBase>();
				CameraData ob = null;
				bool first = false;

				byte enableCheck = 0;
				int check_id = -1;

				while (strs.Count > 0) {
					string str = strs[0]; strs.RemoveAt(0);
					// Resets the check for each command, so an activecheck prefix applies only to
					// the command right after it.
					enableCheck = 0;
					check_id = -1;
					// 無視チェック用
					if (str == "activecheck") {
						check_id = int.Parse (strs[0]); strs.RemoveAt (0);
						if (strs[0] == "no") {
							enableCheck = 2;
							strs.RemoveAt (0);
						} else if (strs[0] == "yes") {
							enableCheck = 1; strs.RemoveAt (0);
						}
						str = strs[0]; strs.RemoveAt (0);
					}
					if (str == "window_in") {
						// In skip mode message, explosion and cursor events are left out, but
						// their arguments are still consumed. Camera, sound, wait, fade and image
						// events are always queued.
						if (!skip) {
							list.Add (new MessageOpenEvent (int.Parse (strs[0])));
							list[list.Count - 1].checkType = enableCheck;
							list[list.Count - 1].checkUnitID = check_id;
						}
						strs.RemoveAt (0);
					} else if (str == "msg") {
						if (!skip) {
							list.Add (new MessageDrawEvent (strs[0]));
							list[list.Count - 1].checkType = enableCheck;
							list[list.Count - 1].checkUnitID = check_id;
						}
						strs.RemoveAt (0);
					} else if (str == "window_out") {
						if (!skip) {
							list.Add (new MessageCloseEvent ());
							list[list.Count - 1].checkType = enableCheck;
							list[list.Count - 1].checkUnitID = check_id;
						}
					} else if (str == "camera") {
						// Only seeds CameraData when none exists yet. No event is queued for this
						// command.
						CameraEvent t = new CameraEvent (float.Parse (strs[0]),float.Parse (strs[1]));
						if (ob == null) {
							ob = new CameraData ();
							ob.target = t.target_id;
							ob.offset = t.m_height;
						}
						strs.RemoveAt (0); strs.RemoveAt (0);
					} else if (str == "camera_id") {
						// The first camera_id in a body gets false and every later one gets true.
						CameraEvent t = new CameraEvent (int.Parse (strs[0]),first);
						first = true;
						list.Add (t);
						list[list.Count - 1].checkType = enableCheck;
						list[list.Count - 1].checkUnitID = check_id;
						if (ob == null) {
							ob = new CameraData ();
							ob.target = t.target_id;
							ob.offset = t.m_height;
						}
						strs.RemoveAt (0);
					} else if (str == "play_bgm") {
						list.Add (new BGMPlayEvent (int.Parse (strs[0])));
						list[list.Count - 1].checkType = enableCheck;
						list[list.Count - 1].checkUnitID = check_id;
						strs.RemoveAt (0);
					} else if (str == "play_se") {
						list.Add (new SEPlayEvent (int.Parse (strs[0])));
						list[list.Count - 1].checkType = enableCheck;
						list[list.Count - 1].checkUnitID = check_id;
						strs.RemoveAt (0);
					} else if (str == "wait") {
						list.Add (new WaitEvent (int.Parse (strs[0])));
						list[list.Count - 1].checkType = enableCheck;
						list[list.Count - 1].checkUnitID = check_id;
						strs.RemoveAt (0);
					} else if (str == "explosion") {
						if (!skip) {
						list.Add (new ExplosionEvent (exid));
						list[list.Count - 1].checkType = enableCheck;
						list[list.Count - 1].checkUnitID = check_id;
						}
					} 
					else if (str == "cursor_on") {
						if (!skip) {
							list.Add (new CursorEvent (true));
							list[list.Count - 1].checkType = enableCheck;
							list[list.Count - 1].checkUnitID = check_id;
						}
					} else if (str == "cursor_off") {
						if (!skip) {
							list.Add (new CursorEvent (false));
							list[list.Count - 1].checkType = enableCheck;
							list[list.Count - 1].checkUnitID = check_id;
						}
					} else if (str == "fade_in") {
						FadeInEvent t = new FadeInEvent ();
						list.Add (t);
						list[list.Count - 1].checkType = enableCheck;
						list[list.Count - 1].checkUnitID = check_id;
					} else if (str == "fade_out") {
						// The number is read but left in strs. The next pass reads it as a
						// command, matches nothing and drops it.
						FadeOutEvent t = new FadeOutEvent (int.Parse (strs[0]));
						list.Add (t);
						list[list.Count - 1].checkType = enableCheck;
						list[list.Count - 1].checkUnitID = check_id;
					} else if (str == "image_in") {
						ImageDrawEvent t = new ImageDrawEvent (int.Parse (strs[0]));
						strs.RemoveAt (0);
						list.Add (t);
						list[list.Count - 1].checkType = enableCheck;
						list[list.Count - 1].checkUnitID = check_id;
					} else if (str == "image_out") {
						ImageDrawOutEvent t = new ImageDrawOutEvent (int.Parse (strs[0]));
						strs.RemoveAt (0);
						list.Add (t);
						list[list.Count - 1].checkType = enableCheck;
						list[list.Count - 1].checkUnitID = check_id;
					}
				}
				return new LabelObject (name,list,ob);
			} catch (Exception) {
				return null;
			}

		}

		public bool main (ValteRioInput input, UnitManager manager) {
			// Moves the window animation only while it is on-screen. Upper places it at y -240,
			// otherwise at 0.
			if (offset < 720f) {
				if (window_upper) {
					m_anim.m_pos.y = -240;
				} else {
					m_anim.m_pos.y = 0;
				}
				m_anim.m_pos.x = offset;
				m_anim.Update ();
			}

			// Reads manager before any null check, so manager must not be null here. The cached
			// offset lets draw place the cursor.
			m_cameraOffset = manager.m_offset;
			if (m_targetUnit == null && m_target_id != -1) {
				m_targetUnit = manager.getUnitToID (UnitManager.ARMY_TYPE_ENEMY,m_target_id);
				if (m_targetUnit == null) {
					m_targetUnit = manager.getUnitToID (UnitManager.ARMY_TYPE_PLAYER,m_target_id);
				}
			} else if (m_targetUnit != null) {
				// A dead target is dropped, and while the target lives the window side follows it.
				// A y above 760 puts the window in the upper half.
				if (m_targetUnit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED) {
					m_target_id = -1;
					m_targetUnit = null;
				} else {
					if (m_targetUnit.m_pos.y > 760f) {
						window_upper = true;
					} else {
						window_upper = false;
					}
				}
			}

			// Finished events are always removed from the front, and i steps back so the loop
			// keeps testing index 0. Several instant events can finish in one call, and the first
			// event that is still running returns true.
			for (int i = 0;i < m_list.Count;i++) {
				if (m_list[i].main (input,manager,this)) {
					m_list.RemoveAt (0);
					i--;
				} else {
					return true;
				}
			}
			return false;
		}

		public void draw () {
			// Nothing is drawn while the window is off-screen, including the front event and the
			// cursor.
			if (offset >= 720f) {
				return;
			}
			if (m_list.Count > 0) {
				m_list[0].draw ();
			}

			if (m_cursor && m_targetUnit != null) {
				BattleUnit target = m_targetUnit;
				// Places the cursor 40 above the target and subtracts the camera offset cached in
				// main.
				ValteRio2DManager.drawSprite (GameResourcesRoot.TEXTURE_PATH + "battle/cursor.png",-16,-40,16,0,0,Matrix44.createTranslate (target.m_pos.x,target.m_pos.y - 40 - m_cameraOffset,0),1,1,1,1,0,0,1,1,false,false);
			}
			m_anim.Draw ();
			if (window_upper) {
				// The name gets the same one-pixel black shadow as messages. The portrait sits at
				// offset + 720, so it slides in with the window.
				ValteRio2DManager.drawText (m_charaName,offset + 36,96,-1,Color.black,10,10,TextAnchor.UpperLeft);
				ValteRio2DManager.drawText (m_charaName,offset + 35,95,-1,Color.white,10,10,TextAnchor.UpperLeft);
				ValteRio2DManager.drawSprite (path,-240,-240,0,0,-1,Matrix44.createTranslate (offset + 720,0 + 230,0));
			} else {
				ValteRio2DManager.drawText (m_charaName,offset + 36,336,-1,Color.black,10,10,TextAnchor.UpperLeft);
				ValteRio2DManager.drawText (m_charaName,offset + 35,335,-1,Color.white,10,10,TextAnchor.UpperLeft);
				ValteRio2DManager.drawSprite (path,-240,-240,0,0,-1,Matrix44.createTranslate (offset + 720,240 + 230,0));
			}
		}

		public CameraData getCameraData () {
			return m_cameraData;
		}
	}
}
