/*
 * Shows a panel that slides in with six selectable buttons and a close button, and reports which
 * button was picked. _init parents every sprite and touch area under AutoForce, plays a sound and
 * builds the slide track. _inOutAnimetion and _isInOutAnimetionEnd advance and test that slide,
 * and _main reads taps. _updateNomralAnime plays the tapped button's effect while _isNormalAnime
 * is true. When an effect ends the panel stores an index and a message and starts its return
 * slide, and endFunc then passes the index to the constructor's callback and, for a real choice,
 * shows the message.
 */
using ValteRio;
using Vector3 = ValteRio.Math.Vector3;
using UnityEngine;
using System;
public class AutoForceObject:GGeneObjectInterface
{
			/// <summary>
			/// Receives the stored index: 0 to 5 for a chosen button, or -1 when the panel closed
			/// without a choice.
			/// </summary>
			public delegate void setup (int id);
			/// <summary>
			/// Root of the whole panel; af_anime moves this object, so everything parented under it
			/// moves too.
			/// </summary>
			public ValteRio_Object AutoForce = new ValteRio_Object (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0);
			public ValteRio_AnimeObject af_base = new ValteRio_AnimeObject (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 30, 1, true);
			/// <summary>
			/// The six button sprites form two columns at x 190 and 380 and rows at y 130, 200 and
			/// 270 (01/02, 03/04, 05/06). All six share the sixth argument 46 and differ only in
			/// position.
			/// </summary>
			public ValteRio_AnimeObject af_button_03 = new ValteRio_AnimeObject (new Vector3 (190, 200, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 46, 1, true);
			public ValteRio_AnimeObject af_button_05 = new ValteRio_AnimeObject (new Vector3 (190, 270, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 46, 1, true);
			public ValteRio_AnimeObject af_button_04 = new ValteRio_AnimeObject (new Vector3 (380, 200, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 46, 1, true);
			public ValteRio_AnimeObject af_button_06 = new ValteRio_AnimeObject (new Vector3 (380, 270, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 46, 1, true);
			public ValteRio_AnimeObject af_title = new ValteRio_AnimeObject (new Vector3 (165, 85, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 33, 1, true);
			public ValteRio_AnimeObject af_button_01 = new ValteRio_AnimeObject (new Vector3 (190, 130, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 46, 1, true);
			public ValteRio_AnimeObject af_button_02 = new ValteRio_AnimeObject (new Vector3 (380, 130, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 46, 1, true);
			/// <summary>
			/// Text positions are offsets from their parent button, and each text uses its own
			/// value from 34 (01) to 39 (06).
			/// </summary>
			public ValteRio_AnimeObject af_button_01_text = new ValteRio_AnimeObject (new Vector3 (35, 10, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 34, 1, true);
			public ValteRio_AnimeObject af_button_05_text = new ValteRio_AnimeObject (new Vector3 (30, 10, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 38, 1, true);
			public ValteRio_AnimeObject af_button_04_text = new ValteRio_AnimeObject (new Vector3 (25, 10, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 37, 1, true);
			public ValteRio_AnimeObject af_button_03_text = new ValteRio_AnimeObject (new Vector3 (35, 10, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 36, 1, true);
			public ValteRio_AnimeObject af_button_02_text = new ValteRio_AnimeObject (new Vector3 (30, 10, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 35, 1, true);
			public ValteRio_AnimeObject af_button_06_text = new ValteRio_AnimeObject (new Vector3 (30, 10, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 39, 1, true);
			/// <summary>
			/// Effects sit at their button's origin and share value 47; each is drawn and advanced
			/// only while its button's flag is set.
			/// </summary>
			public ValteRio_AnimeObject af_button_05_effect = new ValteRio_AnimeObject (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 47, 1, true);
			public ValteRio_AnimeObject af_button_06_effect = new ValteRio_AnimeObject (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 47, 1, true);
			public ValteRio_AnimeObject af_button_03_effect = new ValteRio_AnimeObject (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 47, 1, true);
			public ValteRio_AnimeObject af_button_02_effect = new ValteRio_AnimeObject (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 47, 1, true);
			public ValteRio_AnimeObject af_button_01_effect = new ValteRio_AnimeObject (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 47, 1, true);
			public ValteRio_AnimeObject af_button_04_effect = new ValteRio_AnimeObject (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0, "menu/data/anim/hensei2.bytes", new Color (1, 1, 1, 1), 47, 1, true);
			/// <summary>
			/// Each touch area is a six-point outline spanning 0..140 by 0..40, with pointed left
			/// and right ends at y 20; (70, 20) is the middle of that span. Only isTouchUp is
			/// called on these areas; they are never updated or drawn here.
			/// </summary>
			public ValteRio_UnityTouchState af_button_02_touch = new ValteRio_UnityTouchState (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0, new Vector2 (70, 20), -1, new Vector2[] { new Vector2 (10, 0), new Vector2 (130, 0), new Vector2 (140, 20), new Vector2 (130, 40), new Vector2 (10, 40), new Vector2 (0, 20) });
			public ValteRio_UnityTouchState af_button_01_touch = new ValteRio_UnityTouchState (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0, new Vector2 (70, 20), -1, new Vector2[] { new Vector2 (10, 0), new Vector2 (130, 0), new Vector2 (140, 20), new Vector2 (130, 40), new Vector2 (10, 40), new Vector2 (0, 20) });
			public ValteRio_UnityTouchState af_button_06_touch = new ValteRio_UnityTouchState (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0, new Vector2 (70, 20), -1, new Vector2[] { new Vector2 (10, 0), new Vector2 (130, 0), new Vector2 (140, 20), new Vector2 (130, 40), new Vector2 (10, 40), new Vector2 (0, 20) });
			public ValteRio_UnityTouchState af_button_05_touch = new ValteRio_UnityTouchState (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0, new Vector2 (70, 20), -1, new Vector2[] { new Vector2 (10, 0), new Vector2 (130, 0), new Vector2 (140, 20), new Vector2 (130, 40), new Vector2 (10, 40), new Vector2 (0, 20) });
			public ValteRio_UnityTouchState af_button_04_touch = new ValteRio_UnityTouchState (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0, new Vector2 (70, 20), -1, new Vector2[] { new Vector2 (10, 0), new Vector2 (130, 0), new Vector2 (140, 20), new Vector2 (130, 40), new Vector2 (10, 40), new Vector2 (0, 20) });
			public ValteRio_UnityTouchState af_button_03_touch = new ValteRio_UnityTouchState (new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), 0, new Vector2 (70, 20), -1, new Vector2[] { new Vector2 (10, 0), new Vector2 (130, 0), new Vector2 (140, 20), new Vector2 (130, 40), new Vector2 (10, 40), new Vector2 (0, 20) });
			/// <summary>
			/// A flag is set by a tap in _main and cleared in _updateNomralAnime when that button's
			/// effect finishes.
			/// </summary>
			public bool af_button_01_flag=false;
			public bool af_button_03_flag=false;
			public bool af_button_05_flag=false;
			public bool af_button_02_flag=false;
			public bool af_button_04_flag=false;
			public bool af_button_06_flag=false;
			/// <summary>
			/// Assigned in _init, so the slide methods below need _init to have run first or they
			/// dereference null.
			/// </summary>
			public ValteRio_TransAnimeObject af_anime;
			CloseButtonObject close;
			protected setup callback=null;
			/// <summary>
			/// Message for endFunc, empty until a button's effect finishes.
			/// </summary>
			protected string endtext = string.Empty;
			/// <summary>
			/// Stays -1 unless a button's effect completes, which marks the close-button path.
			/// </summary>
			protected int index=-1;

	/// <summary>
	/// Only stores the callback; parenting and animation setup wait for _init. A null s makes
	/// endFunc do nothing.
	/// </summary>
	public AutoForceObject (setup s)
	{
			this.callback = s;
	}

	public override void  endFunc ()
	{
			// With no callback, the confirmation message is skipped as well.
			if (this.callback != null) {
					this.callback (this.index);
					// A close through the close button leaves index at -1, so only a real choice
					// shows endtext.
					if (this.index != -1) {
							CautionObjectOk.createAddObject (null, new ValteRioFontSystem.ValteRioStringData[] { ValteRioFontSystem.ValteRioStringData.createObject (this.endtext, 1f, UnityEngine.Color.white) });
					}
					
			}

			
	}

	public override void  _init ()
	{
		
					
			// Parent chain: AutoForce, then af_base, then the buttons and title, then each
			// button's text, effect and touch area, so positions add up along the chain.
			this.af_base.root = AutoForce;
			this.af_button_03.root = af_base;
			this.af_button_05.root = af_base;
			this.af_button_04.root = af_base;
			this.af_button_06.root = af_base;
			this.af_title.root = af_base;
			this.af_button_01.root = af_base;
			this.af_button_02.root = af_base;
			this.af_button_01_text.root = af_button_01;
			this.af_button_05_text.root = af_button_05;
			this.af_button_04_text.root = af_button_04;
			this.af_button_03_text.root = af_button_03;
			this.af_button_02_text.root = af_button_02;
			this.af_button_06_text.root = af_button_06;
			this.af_button_05_effect.root = af_button_05;
			this.af_button_06_effect.root = af_button_06;
			this.af_button_03_effect.root = af_button_03;
			this.af_button_02_effect.root = af_button_02;
			this.af_button_01_effect.root = af_button_01;
			this.af_button_04_effect.root = af_button_04;
			this.af_button_02_touch.root = af_button_02;
			this.af_button_01_touch.root = af_button_01;
			this.af_button_06_touch.root = af_button_06;
			this.af_button_05_touch.root = af_button_05;
			this.af_button_04_touch.root = af_button_04;
			this.af_button_03_touch.root = af_button_03;
			// Sound 1 plays on opening; taps use sound 4.
			ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (1));
			// Two keys at 0 and 20 take AutoForce's offset from (+720, 0, 0) to the origin, so the
			// panel enters from the right.
			this.af_anime = new ValteRio_TransAnimeObject (ValteRio_Animetion.PlayType.Normal, 1f, this.AutoForce, 0, new float[]{0,20}, new UnityEngine.Vector3[]{ new UnityEngine.Vector3 (+720, 0, 0),  new UnityEngine.Vector3 (0, 0, 0)});
			
			// The close button starts the return slide directly and leaves index and endtext
			// unchanged.
			close = CloseButtonObject.createObject (delegate {
					_returnAnimeStartFunc ();
			});
			// Parented to AutoForce so it slides with the panel, at (547, 70) and 0.75 scale.
			close.CloseButton.root = AutoForce;
			close.CloseButton.pos.set (+547, 70, 0);
			close.CloseButton.scale.set (0.75f, 0.75f, 0);
	}

	public override bool _isNormalAnime ()
	{
			bool tmp = true;
			// Because tmp is true, the trailing comparison leaves the last flag as it is, so the
			// result is true while any of the six flags is set; for example, only
			// af_button_03_flag true gives true.
			return this.af_button_01_flag || this.af_button_02_flag || this.af_button_03_flag || this.af_button_04_flag || this.af_button_05_flag || this.af_button_06_flag == tmp;
	}

	public override void  _main (ValteRioInput input)
	{
			// Sprites get null input here; the effects are advanced separately in
			// _updateNomralAnime.
			this.af_base.main (null);
			this.af_button_03.main (null);
			this.af_button_05.main (null);
			this.af_button_04.main (null);
			this.af_button_06.main (null);
			this.af_title.main (null);
			this.af_button_01.main (null);
			this.af_button_02.main (null);
			this.af_button_01_text.main (null);
			this.af_button_05_text.main (null);
			this.af_button_04_text.main (null);
			this.af_button_03_text.main (null);
			this.af_button_02_text.main (null);
			this.af_button_06_text.main (null);
			close.main (input);
			// While the close button's effect is running, no button taps are registered.
			if (close.isEffect ()) {
					return;
			}
			// Each area is tested on its own, so more than one flag can be set over time.
			if (this.af_button_02_touch.isTouchUp (input)) {
					this.af_button_02_flag = true;
					ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (4));
			}
			if (this.af_button_01_touch.isTouchUp (input)) {
					this.af_button_01_flag = true;
					ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (4));
			}
			if (this.af_button_06_touch.isTouchUp (input)) {
					this.af_button_06_flag = true;
					ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (4));
			}
			if (this.af_button_05_touch.isTouchUp (input)) {
					this.af_button_05_flag = true;
					ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (4));
			}
			if (this.af_button_04_touch.isTouchUp (input)) {
					this.af_button_04_flag = true;
					ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (4));
			}
			if (this.af_button_03_touch.isTouchUp (input)) {
					this.af_button_03_flag = true;
					ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (4));
			}
			
	}

	public override void  _draw ()
	{
			this.af_base.draw ();
			this.af_button_03.draw ();
			this.af_button_05.draw ();
			this.af_button_04.draw ();
			this.af_button_06.draw ();
			this.af_title.draw ();
			this.af_button_01.draw ();
			this.af_button_02.draw ();
			this.af_button_01_text.draw ();
			this.af_button_05_text.draw ();
			this.af_button_04_text.draw ();
			this.af_button_03_text.draw ();
			this.af_button_02_text.draw ();
			this.af_button_06_text.draw ();
			// Effects are drawn after the texts so they appear on top, and the close button is
			// drawn last of all.
			if (this.af_button_05_flag) {
					this.af_button_05_effect.draw ();
			}
			if (this.af_button_06_flag) {
					this.af_button_06_effect.draw ();
			}
			if (this.af_button_03_flag) {
					this.af_button_03_effect.draw ();
			}
			if (this.af_button_02_flag) {
					this.af_button_02_effect.draw ();
			}
			if (this.af_button_01_flag) {
					this.af_button_01_effect.draw ();
			}
			if (this.af_button_04_flag) {
					this.af_button_04_effect.draw ();
			}
			close.draw ();
	}

	public override void  _updateNomralAnime ()
	{
			// Checks run in the order 05, 06, 03, 02, 01, 04. If two effects end in the same call,
			// both start the return slide, and the later one wins; with 05 and 01, index ends at 0
			// with 01's message. reset lets an effect play again on the next tap.
			if (this.af_button_05_flag) {
					this.af_button_05_effect.main (null);
					if (this.af_button_05_effect.isEnd ()) {
							this.af_button_05_effect.reset ();
							this.af_button_05_flag = false;
							// Button mapping is 01→0, 02→1, 03→2, 04→3, 05→4, 06→5.
							this.index = 4;
							_returnAnimeStartFunc ();
							endtext = "速度重視\n已經自動編隊。";
					}
			}
			if (this.af_button_06_flag) {
					this.af_button_06_effect.main (null);
					if (this.af_button_06_effect.isEnd ()) {
							this.af_button_06_effect.reset ();
							this.af_button_06_flag = false;
							this.index = 5;
							_returnAnimeStartFunc ();
							endtext = "防禦重視\n已經自動編隊。";
					}
			}
			if (this.af_button_03_flag) {
					this.af_button_03_effect.main (null);
					if (this.af_button_03_effect.isEnd ()) {
							this.af_button_03_effect.reset ();
							this.af_button_03_flag = false;
							this.index = 2;
							_returnAnimeStartFunc ();
							endtext = "ＨＰ重視\n已經自動編隊。";
					}
			}
			if (this.af_button_02_flag) {
					this.af_button_02_effect.main (null);
					if (this.af_button_02_effect.isEnd ()) {
							this.af_button_02_effect.reset ();
							this.af_button_02_flag = false;
							this.index = 1;
							_returnAnimeStartFunc ();
							endtext = "攻擊重視\n已經自動編隊。";
					}
			}
			if (this.af_button_01_flag) {
					this.af_button_01_effect.main (null);
					if (this.af_button_01_effect.isEnd ()) {
							this.af_button_01_effect.reset ();
							this.af_button_01_flag = false;
							this.index = 0;
							_returnAnimeStartFunc ();
							endtext = "推薦\n已經自動編隊。";
					}
			}
			if (this.af_button_04_flag) {
					this.af_button_04_effect.main (null);
					if (this.af_button_04_effect.isEnd ()) {
							this.af_button_04_effect.reset ();
							this.af_button_04_flag = false;
							this.index = 3;
							_returnAnimeStartFunc ();
							endtext = "等級重視\n已經自動編隊。";
					}
			}
	}

	public override bool _isInOutAnimetionEnd ()
	{
			bool tmp = true;
			// Done once the slide track reports its end.
			return this.af_anime.isEnd () == tmp;
	}

	public override void  _inOutAnimetion ()
	{
			this.af_anime.update ();
	}

	public override void  _addSceneAnimeStartFunc ()
	{
			base._addSceneAnimeStartFunc ();
			// Each start method calls the base version first, then clears end so the track runs
			// again. Add and return use mode 1, while start and restore use mode 0.
			this.af_anime.end = false;
			this.af_anime.mode = 1;
	}

	public override void  _restoreAnimeStartFunc ()
	{
			base._restoreAnimeStartFunc ();
			this.af_anime.end = false;
			this.af_anime.mode = 0;
	}

	public override void  _returnAnimeStartFunc ()
	{
			base._returnAnimeStartFunc ();
			this.af_anime.end = false;
			this.af_anime.mode = 1;
	}

	public override void  _startAnimeStartFunc ()
	{
			base._startAnimeStartFunc ();
			this.af_anime.end = false;
			this.af_anime.mode = 0;
	}

	public override int getDrawState ()
	{
			// Returns a fixed value whatever the panel's state.
			return 16;
	}
	
	/// <summary>
	/// Returns a fixed guidance string for this panel.
	/// </summary>
	public override string getGuidanceText() {
		return "請遵從已經指定的條件、進行自動編隊。";
	}
}
