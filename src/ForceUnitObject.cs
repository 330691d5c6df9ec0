/*
 * Builds and drives one slot of a force-editing menu: a tree of sprites, animations, a cost text
 * and touch areas, filled from the MachineParameter stored at
 * GlobalDatas.m_userdata.m_force[offset][index]. The expected order is init once to wire the
 * parent tree, setRoot to hang it under a parent, either setup overload to load the machine and
 * choose textures, level badges and flags, then main and draw each frame. main turns long touches
 * into detail views and touch-ups into selection lists. The list callbacks write the picked id
 * back into m_force and then run clear and call(false). A flick on the sub texture swaps two image
 * paths and toggles subTouch, which setup and draw also read.
 */
using System;
using UnityEngine;
using ValteRio;
using ValteRio.Math;
using Vector3 = ValteRio.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

public class ForceUnitObject
{ 
	/// <summary>
	/// Set by setup and read by main, draw and every getter, so none of them can run before a setup
	/// call.
	/// </summary>
	public MachineParameter machine;
	public bool leader;
	/// <summary>
	/// Row and column into GlobalDatas.m_userdata.m_force kept by setup; the list callbacks write
	/// through them, and m_index + 7 addresses a second entry in the same row.
	/// </summary>
	private int m_offset;
	private int m_index;

    
	/// <summary>
	/// Top of the display tree; setRoot attaches it to a parent, and every other visual hangs below
	/// it through UnitInfo.
	/// </summary>
	public ValteRio_Object ForceUnit = new ValteRio_Object (new Vector3 (0.0f, 0.0f, 0.0f), new Vector3 (1f, 1f, 1f), 0.0f);
	public ValteRio_AnimeObject UnitOp = new ValteRio_AnimeObject (new Vector3 (122f, -19f, 0f), new Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/hensei2.bytes", new UnityEngine.Color (1f, 1f, 1f, 1f), 6, 1f, true);
	public ValteRio_AnimeObject UnitInfo = new ValteRio_AnimeObject (new Vector3 (0f, 0f, 0f), new Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/hensei2.bytes", new UnityEngine.Color (1f, 1f, 1f, 1f), 5, 1f, true);
	/// <summary>
	/// The text is replaced by getCost() in both setup overloads.
	/// </summary>
	public ValteRio_TextObject UnitCost = new ValteRio_TextObject (new Vector3 (107f, 71f, 0f), new Vector3 (1f, 1f, 1f), 0f, "999", new UnityEngine.Color (1f, 1f, 1f, 1f), new UnityEngine.Vector2 (10f, 10f), TextAnchor.MiddleRight);
	/// <summary>
	/// SubTexture2 and SubTexture form a pair whose paths swap on each flick; which one holds the
	/// option part and which the sub character depends on subTouch.
	/// </summary>
	public ValteRio_Sprite SubTexture2 = new ValteRio_Sprite (new Vector3 (140f, -11f, 0f), new Vector3 (1f, 1f, 1f), 0f, "tex/tip/chara/ct_0.png", 60f, 60f, new UnityEngine.Color (1f, 1f, 1f, 1f), new UnityEngine.Vector2 (0, 0), new UnityEngine.Vector2 (0, 0), new UnityEngine.Vector2 (1f, 1f), true);
	public ValteRio_Sprite CharaTexture = new ValteRio_Sprite (new Vector3 (60f, 0f, 0f), new Vector3 (1f, 1f, 1f), 0f, "tex/tip/chara/ct_0.png", 60f, 60f, new UnityEngine.Color (1f, 1f, 1f, 1f), new UnityEngine.Vector2 (0, 0), new UnityEngine.Vector2 (0, 0), new UnityEngine.Vector2 (1f, 1f), true);
	public ValteRio_Sprite UnitTexture = new ValteRio_Sprite (new Vector3 (0f, 0f, 0f), new Vector3 (1f, 1f, 1f), 0f, "tex/tip/unit/mst_0.png", 60f, 60f, new UnityEngine.Color (1f, 1f, 1f, 1f), new UnityEngine.Vector2 (0, 0), new UnityEngine.Vector2 (0, 0), new UnityEngine.Vector2 (1f, 1f), true);
	public ValteRio_AnimeObject UnitLeader = new ValteRio_AnimeObject (new Vector3 (70f, -17f, 0f), new Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/hensei2.bytes", new UnityEngine.Color (1f, 1f, 1f, 1f), 4, 1f, true);
	public ValteRio_Sprite SubTexture = new ValteRio_Sprite (new Vector3 (124f, 12f, 0f), new Vector3 (1f, 1f, 1f), 0f, "tex/tip/chara/ct_0.png", 60f, 60f, new UnityEngine.Color (1f, 1f, 1f, 1f), new UnityEngine.Vector2 (0, 0), new UnityEngine.Vector2 (0, 0), new UnityEngine.Vector2 (1f, 1f), true);
	/// <summary>
	/// The outline is the square from (0,0) to (60,60), the same size as the 60 by 60 sprite that
	/// init roots each touch area to.
	/// </summary>
	public ValteRio_UnityTouchState UnitTextureTouch = new ValteRio_UnityTouchState (new Vector3 (0f, 0f, 0f), new Vector3 (1f, 1f, 1f), 0f, new UnityEngine.Vector2 (30f, 30f), -1 ,new Vector2[]{ new Vector2 (0f, 0f), new Vector2 (60f, 0f), new Vector2 (60f, 60f), new Vector2 (0f, 60f) });
	public ValteRio_UnityTouchState SubTextureTouch = new ValteRio_UnityTouchState (new Vector3 (0f, 0f, 0f), new Vector3 (1f, 1f, 1f), 0f, new UnityEngine.Vector2 (30f, 30f), -1, new Vector2[]{ new Vector2 (0f, 0f), new Vector2 (60f, 0f), new Vector2 (60f, 60f), new Vector2 (0f, 60f) });
	public ValteRio_UnityTouchState CharaTextureTouch = new ValteRio_UnityTouchState (new Vector3 (0f, 0f, 0f), new Vector3 (1f, 1f, 1f), 0f, new UnityEngine.Vector2 (30f, 30f), -1, new Vector2[]{ new Vector2 (0f, 0f), new Vector2 (60f, 0f), new Vector2 (60f, 60f), new Vector2 (0f, 60f) });
	/// <summary>
	/// Animated each frame but drawn only for units that have sub sheets or subCharaFlag.
	/// </summary>
	public SubOpIcon icon = new SubOpIcon ();
	/// <summary>
	/// Animated and drawn only while ng_loc is true.
	/// </summary>
	public ValteRio_AnimeObject down_mark = new ValteRio_AnimeObject (new Vector3 (0f, 0f, 0f), new Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/lv_num2.bytes", new UnityEngine.Color (1f, 1f, 1f, 1f), 20, 1f, true);
	/// <summary>
	/// False means SubTexture shows the option part, true means it shows the sub character; flicks
	/// toggle it, and setup forces it false on reset or when there is no sub slot, otherwise
	/// keeping it across setup calls.
	/// </summary>
	public bool subTouch;
	/// <summary>
	/// Comes from setup's sub argument; together with getSubSheetNum() &gt; 0 it enables flicking,
	/// SubTexture2 and the icon.
	/// </summary>
	public bool subCharaFlag;

                
	/// <summary>
	/// Level badges built by setup and left null when that piece is absent, which is why main and
	/// draw test each one; sub_chara_lv is drawn only while subTouch is true.
	/// </summary>
	public ThumbnailLevelObject ms_lv;
	public ThumbnailLevelObject cahra_lv;
	public ThumbnailLevelObject sub_chara_lv;


	/// <summary>
	/// Set by setup when BattleMath.isRightness returns 0 for the machine's rightness and the
	/// location argument.
	/// </summary>
	public bool ng_loc;


	/// <summary>
	/// A small animation that the outer init hangs under SubTexture; setOpMode switches it to
	/// sequence 45 when subTouch turns true, and setSubMode to sequence 44 when it turns false.
	/// </summary>
	public class SubOpIcon
	{
		public ValteRio_Object sub_icon = new ValteRio_Object (new Vector3 (0f, 0f, 0f), new Vector3 (1f, 1f, 1f), 0f);
		public ValteRio_AnimeObject anim = new ValteRio_AnimeObject (new Vector3 (40f, 20f, 0f), new Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/lv_num2.bytes", new UnityEngine.Color (1f, 1f, 1f, 1f), 45, 1f, true);

		public SubOpIcon ()
		{


		}

		public void init ()
		{
		
			// Must run before main or draw so the animation is placed relative to sub_icon.
			anim.root = sub_icon;

		
		}

		public void main (ValteRioInput input)
		{
		
			anim.main ();

		
		}

		public void draw ()
		{

	
			anim.draw (); 
	
		}

		public void setOpMode ()
		{
			anim.anim.ChangeSeq (45);
		}

		public void setSubMode ()
		{
			anim.anim.ChangeSeq (44);
		}
	}



	/// <summary>
	/// Every visual ends under ForceUnit through UnitInfo, while the touch areas and down_mark hang
	/// under the sprite they cover, so moving ForceUnit moves the whole slot together.
	/// </summary>
	public void init ()
	{
		UnitInfo.root = ForceUnit;
		UnitOp.root = UnitInfo;
		UnitCost.root = UnitInfo;
		SubTexture2.root = UnitInfo;
		CharaTexture.root = UnitInfo;
		UnitTexture.root = UnitInfo;
		UnitLeader.root = UnitInfo;
		SubTexture.root = UnitInfo;
		UnitTextureTouch.root = UnitTexture;
		SubTextureTouch.root = SubTexture;
		CharaTextureTouch.root = CharaTexture;
		down_mark.root = UnitTexture;

		icon.init ();
		// Set after icon.init so the chain is SubTexture, sub_icon, anim.
		icon.sub_icon.root = SubTexture;
		
	}

	/// <summary>
	/// main calls it with false after a selection list closes, right after clear.
	/// </summary>
	public delegate void SetupCallback (bool flag);

	public delegate void SetDetaile3 (DetaileObject3 obj);

	public delegate void SetDetaile4 (DetaileObject4 obj);

	public delegate void DetaileClear ();

	public delegate void SetForceListObject (ForceListObject obj);

	/// <summary>
	/// Runs the animations and level badges, then the unit, sub and chara touch areas in that
	/// order, then the icon. A handled long touch replaces input with a new ValteRioInput, so the
	/// touch-up and flick checks later in this call test that fresh object instead of the touch
	/// just used.
	/// </summary>
	public virtual void main (ValteRioInput input, SetupCallback call, SetDetaile3 set3, SetDetaile4 set4, DetaileClear clear, SetForceListObject listset)
	{


		UnitOp.main ();

		UnitInfo.main ();

		if (ng_loc) {
			down_mark.main ();
		}


		if (leader) {

			UnitLeader.main ();
		}

       




		// The badges are run without input.
		if (ms_lv != null) {
			ms_lv.main (null);
		}
		if (cahra_lv != null) {
			cahra_lv.main (null);
		}
		if (sub_chara_lv != null) {
			sub_chara_lv.main (null);
		}


		// Opens the unit detail view only when the machine is a unit; the input is replaced only
		// in that case.
		if (UnitTextureTouch.isLongTouch (input)) {

			if (machine.isUnit ()) {
				DetaileTest3 dobj3 = new DetaileTest3 (machine, DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_UNIT, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null);
		   
				MenuScene.m_instance.addGGeneObject (dobj3);

				ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);
				input = new ValteRioInput ();
			}
		}


		// The list's callback runs later, when a choice is made; an id of "-1" leaves the data
		// unchanged, but clear and call(false) still run.
		if (UnitTextureTouch.isTouchUp (input)) {

			ForceListObject_overlap obj = new ForceListObject_overlap (MenuScene.m_instance, 1, 0, 0, 0, 0, 0, m_offset, m_index, 0, null, false);
			obj.obj.setCallBack (delegate(string id) { 

				if (id != "-1") {
					// Choosing a different unit resets OpNumber to "0", while picking the same id
					// again keeps it; with UnitNumber "12", picking "12" keeps the op and picking
					// "15" clears it.
					if (GlobalDatas.m_userdata.m_force [m_offset] [m_index].UnitNumber != id) {
						GlobalDatas.m_userdata.m_force [m_offset] [m_index].OpNumber = "0";
					}
					GlobalDatas.m_userdata.m_force [m_offset] [m_index].UnitNumber = id;
		             
				}
                 
				clear ();
				call (false);
				return;

			}
			);


			ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (4), 0);
			MenuScene.m_instance.addGGeneObject (obj);

		}


		// The sub slot reacts only for units.
		if (machine.isUnit ()) {


			// Flicking is allowed only when there are sub sheets or subCharaFlag is set.
			if (machine.getSubSheetNum () > 0 || subCharaFlag) {

				if (SubTextureTouch.isFlick (input)) {
					// Swapping the paths changes which image each sprite shows without rebuilding
					// them, and the icon sequence follows the new subTouch.
					subTouch = !subTouch;

					string bkpath = SubTexture.path;

					SubTexture.path = SubTexture2.path;

					SubTexture2.path = bkpath;

					if (subTouch) {
						icon.setOpMode ();
					} else {
						icon.setSubMode ();
					}

					ValteRioDebugLogSystem.debugLog ("Flick!");
					ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);

				}


			}


			// With subTouch false and an op present, this opens the op detail for the slot's
			// OpNumber; otherwise, when the sub character id is above 0, it opens a character
			// detail built from entry m_index + 7. The input is replaced even when neither view
			// opens.
			if (SubTextureTouch.isLongTouch (input)) {
		       
			              
				if (!subTouch && machine.isOp ()) {
					DetaileTest4 dobj4 = new DetaileTest4 (new UnityEngine.Vector3 (0f, 0f, 0f), DetaileObject4.START.SLIDE_RIGHT, DetaileObject4.DATATYPE.INDEX_OP, GlobalDatas.m_userdata.m_force [m_offset] [m_index].OpNumber, DetaileObject4.LEFT_BUTTON.END, DetaileObject4.CENTER_BUTTON.END, DetaileObject4.RIGHT_BUTTON.END, null, null, null);
				   
					MenuScene.m_instance.addGGeneObject (dobj4);

					ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);
				} else if (machine.m_chara_sub1.getID () > 0) {
				            
					DetaileTest3 dobj3 = new DetaileTest3 (MachineParameter.createObject (m_index + 7, m_offset), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null);
				   
					MenuScene.m_instance.addGGeneObject (dobj3);
				   
					ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);
				          
				}

				input = new ValteRioInput ();

			}


			if (SubTextureTouch.isTouchUp (input)) {

				// With subTouch false the list edits OpNumber of this entry; with it true, it
				// edits CharNumber of entry m_index + 7, so for m_index 2 the write goes to entry
				// 9.
				if (!subTouch) {
				          
					ForceListObject_overlap obj = new ForceListObject_overlap (MenuScene.m_instance, 0, 0, 0, 1, 0, 0, m_offset, m_index, 0, null, false);
					obj.obj.setCallBack (delegate(string id) { 
				
						ValteRioDebugLogSystem.debugLog ("debug");
				
						if (id != "-1") {
							GlobalDatas.m_userdata.m_force [m_offset] [m_index].OpNumber = id;
				
						}
				
						clear ();
						call (false);

						return;

					}
				);
				          
					MenuScene.m_instance.addGGeneObject (obj);

					ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (4), 0);
				          
				} else {
					ForceListObject_overlap obj = new ForceListObject_overlap (MenuScene.m_instance, 0, 1, 0, 0, 0, 0, m_offset, m_index + 7, 2, null, false);
					obj.obj.setCallBack (delegate(string id) { 
				
						ValteRioDebugLogSystem.debugLog ("debug");
				
						if (id != "-1") {
							GlobalDatas.m_userdata.m_force [m_offset] [m_index + 7].CharNumber = id;
						}
						
						clear ();
						call (false);

						return;
					}
				);
				          
					MenuScene.m_instance.addGGeneObject (obj);
				          
					ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (4), 0);
				}
				           
			}
		}



		// Opens the character detail only when the machine has a character.
		if (CharaTextureTouch.isLongTouch (input)) {
			if (machine.isChara ()) {
				DetaileTest3 dobj3 = new DetaileTest3 (machine, DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null);
				MenuScene.m_instance.addGGeneObject (dobj3);

				ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);
				input = new ValteRioInput ();
			}
		}

		// Edits CharNumber of this entry, not of the m_index + 7 entry used by the sub slot.
		if (CharaTextureTouch.isTouchUp (input)) {

			ForceListObject_overlap obj = new ForceListObject_overlap (MenuScene.m_instance, 0, 1, 0, 0, 0, 0, m_offset, m_index, 0, null, false);
			obj.obj.setCallBack (delegate(string id) { 

				if (id != "-1") {
					GlobalDatas.m_userdata.m_force [m_offset] [m_index].CharNumber = id;
				}
				clear ();
				call (false);
				return;
			}
			);

			MenuScene.m_instance.addGGeneObject (obj);

			ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (4), 0);

		}




		// The icon is run without input.
		icon.main (null);

	}

	/// <summary>
	/// SubTexture is drawn only for units, and SubTexture2 and the icon further need sub sheets or
	/// subCharaFlag, matching the flick check in main.
	/// </summary>
	public void draw ()
	{
		UnitOp.draw (); 

		UnitInfo.draw (); 
	
		UnitCost.draw (); 

		CharaTexture.draw (); 

		UnitTexture.draw (); 

		if (machine.isUnit ()) {

			if (machine.getSubSheetNum () > 0 || subCharaFlag) {
			

				SubTexture2.draw (); 

			}
			SubTexture.draw (); 

			if (machine.getSubSheetNum () > 0 || subCharaFlag) {
				icon.draw ();
			}
		}
		if (leader) {

			UnitLeader.draw ();
		}


		if (ng_loc) {
			down_mark.draw ();
		}


		if (ms_lv != null) {
			ms_lv.draw ();
		}
		if (cahra_lv != null) {
			cahra_lv.draw ();
		}
		if (sub_chara_lv != null && subTouch) {
			sub_chara_lv.draw ();

		}
	}

	/// <summary>
	/// Only ForceUnit is re-parented; everything else follows through the tree wired by init.
	/// </summary>
	public void setRoot (ValteRio_Object root)
	{
		ForceUnit.root = root;
	}

	/// <summary>
	/// Builds the machine from stored data and first corrects that data: a unit id of 0 clears the
	/// m_index + 7 character and OpNumber, and a missing sub slot clears the m_index + 7 character.
	/// The machine is created again after each write so it is built from the edited entries.
	/// </summary>
	public void setup (bool sub, int offset, int index, bool reset = false, byte location = 0)
	{
		machine = MachineParameter.createObject (index, offset);
		m_offset = offset;
		m_index = index;
		subCharaFlag = sub;

		if (machine.m_unit.getID () == 0) {
			GlobalDatas.m_userdata.m_force [m_offset] [m_index + 7].CharNumber = "0";
			GlobalDatas.m_userdata.m_force [m_offset] [m_index].OpNumber = "0";

			machine = MachineParameter.createObject (index, offset);
		}

		if (machine.getSubSheetNum () <= 0 && !subCharaFlag) {
			GlobalDatas.m_userdata.m_force [m_offset] [m_index + 7].CharNumber = "0";

			machine = MachineParameter.createObject (index, offset);
		}


		// Paths start from the machine's own ids before the overrides below.
		UnitCost.text = getCost ().ToString ();
		CharaTexture.path = GameParameter.createCharaThumbnailPath (machine.m_chara.getID (), true, false);
		UnitTexture.path = GameParameter.createUnitThumbnailPath (machine.m_unit.getID (), true);


		// A unit that needs wake, has no character and whose wake is below the need shows
		// character thumbnail 1; with need 3, wake 1 and character 0 the path uses id 1.
		if (machine.m_unit.getNeedWake () > 0 && machine.m_chara.getID () == 0 && machine.getWake(null) < machine.m_unit.getNeedWake ()) {
			CharaTexture.path = GameParameter.createCharaThumbnailPath (1, true, false);

		}



		// A character with no unit shows unit thumbnail 1 instead of 0.
		if (machine.m_unit.getID () == 0 && machine.m_chara.getID () > 0) {
			UnitTexture.path = GameParameter.createUnitThumbnailPath (1, true);

		}

		if (machine.getSubSheetNum () <= 0 && !subCharaFlag) {
			subTouch = false;
		}


		if (reset) {
			subTouch = false;
		}


		// SubTexture shows the sub character and SubTexture2 the part when subTouch is true,
		// reversed otherwise; a null sub character uses id 0.
		if (subTouch) {
			SubTexture2.path = GameParameter.createOptionPartThumbnailPath (machine.m_part.getID (), true);

			if (machine.m_chara_sub1 != null) {
				SubTexture.path = GameParameter.createCharaThumbnailPath (machine.m_chara_sub1.getID (), true, true);
			} else {
				SubTexture.path = GameParameter.createCharaThumbnailPath (0, true, true);
			}
			icon.setOpMode ();
		} else {
			SubTexture.path = GameParameter.createOptionPartThumbnailPath (machine.m_part.getID (), true);
			if (machine.m_chara_sub1 != null) {
				SubTexture2.path = GameParameter.createCharaThumbnailPath (machine.m_chara_sub1.getID (), true, true);
			} else {
				SubTexture2.path = GameParameter.createCharaThumbnailPath (0, true, true);
			}
	

			icon.setSubMode ();
		}

		// Each badge sits at (30, 42) relative to the texture it is rooted to.
		if (machine.isUnit ()) {
			ms_lv = ThumbnailLevelObject.createObject (machine.m_unit.getLevel ());
			ms_lv.ThumbnailLevel.pos.x = 30f;
			ms_lv.ThumbnailLevel.pos.y = 42f;
			ms_lv.ThumbnailLevel.root = UnitTexture;
		} else {
			ms_lv = null;
		}

		if (machine.isChara ()) {
			cahra_lv = ThumbnailLevelObject.createObject (machine.m_chara.getLevel ());
			cahra_lv.ThumbnailLevel.pos.x = 30f;
			cahra_lv.ThumbnailLevel.pos.y = 42f;
			cahra_lv.ThumbnailLevel.root = CharaTexture;
		} else {
			cahra_lv = null;
		}


		if (machine.m_chara_sub1.getID () > 0) {
			sub_chara_lv = ThumbnailLevelObject.createObject (machine.m_chara_sub1.getLevel ());
			sub_chara_lv.ThumbnailLevel.pos.x = 30f;
			sub_chara_lv.ThumbnailLevel.pos.y = 42f;
			sub_chara_lv.ThumbnailLevel.root = SubTexture;
		} else {
			sub_chara_lv = null;
		}


		// ng_loc is true exactly when isRightness returns 0.
		ng_loc = BattleMath.isRightness ((int)machine.getRightness (), location) == 0 ? true : false;
	}

	/// <summary>
	/// Same display steps as the other overload, but uses the given machine and writes nothing into
	/// m_force.
	/// </summary>
	public void setup (MachineParameter p, bool sub,int offset, int index, bool reset = false, byte location = 0)
	{
		machine = p;
		m_offset = offset;
		m_index = index;
		subCharaFlag = sub;

		UnitCost.text = getCost ().ToString ();
		CharaTexture.path = GameParameter.createCharaThumbnailPath (machine.m_chara.getID (), true, false);
		UnitTexture.path = GameParameter.createUnitThumbnailPath (machine.m_unit.getID (), true);


		if (machine.m_unit.getNeedWake () > 0 && machine.m_chara.getID () == 0 && machine.getWake(null) < machine.m_unit.getNeedWake ()) {
			CharaTexture.path = GameParameter.createCharaThumbnailPath (1, true, false);

		}



		if (machine.m_unit.getID () == 0 && machine.m_chara.getID () > 0) {
			UnitTexture.path = GameParameter.createUnitThumbnailPath (1, true);

		}

		if (machine.getSubSheetNum () <= 0 && !subCharaFlag) {
			subTouch = false;
		}


		if (reset) {
			subTouch = false;
		}


		if (subTouch) {
			SubTexture2.path = GameParameter.createOptionPartThumbnailPath (machine.m_part.getID (), true);
			if (machine.m_chara_sub1 != null) {
				SubTexture.path = GameParameter.createCharaThumbnailPath (machine.m_chara_sub1.getID (), true, true);
			} else {
				SubTexture.path = GameParameter.createCharaThumbnailPath (0, true, true);
			}
			
			icon.setOpMode ();
		} else {
			SubTexture.path = GameParameter.createOptionPartThumbnailPath (machine.m_part.getID (), true);
			if (machine.m_chara_sub1 != null) {
				SubTexture2.path = GameParameter.createCharaThumbnailPath (machine.m_chara_sub1.getID (), true, true);
			} else {
				SubTexture2.path = GameParameter.createCharaThumbnailPath (0, true, true);
			}

		
			icon.setSubMode ();
		}

		if (machine.isUnit ()) {
			ms_lv = ThumbnailLevelObject.createObject (machine.m_unit.getLevel ());
			ms_lv.ThumbnailLevel.pos.x = 30f;
			ms_lv.ThumbnailLevel.pos.y = 42f;
			ms_lv.ThumbnailLevel.root = UnitTexture;
		} else {
			ms_lv = null;
		}

		if (machine.isChara ()) {
			cahra_lv = ThumbnailLevelObject.createObject (machine.m_chara.getLevel ());
			cahra_lv.ThumbnailLevel.pos.x = 30f;
			cahra_lv.ThumbnailLevel.pos.y = 42f;
			cahra_lv.ThumbnailLevel.root = CharaTexture;
		} else {
			cahra_lv = null;
		}

		if (machine.m_chara_sub1.getID () > 0) {
			sub_chara_lv = ThumbnailLevelObject.createObject (machine.m_chara_sub1.getLevel ());
			sub_chara_lv.ThumbnailLevel.pos.x = 30f;
			sub_chara_lv.ThumbnailLevel.pos.y = 42f;
			sub_chara_lv.ThumbnailLevel.root = SubTexture;
		} else {
			sub_chara_lv = null;
		}

		ng_loc = BattleMath.isRightness ((int)machine.getRightness (), location) == 0 ? true : false;
	}

	public int getCost ()
	{
		return machine.getCost ();
	}

	/// <summary>
	/// Returns 1 or 0 instead of a bool.
	/// </summary>
	public int isUnit ()
	{
		return machine.isUnit () ? 1 : 0;
	}

	public void setLeader (bool f)
	{
		leader = f;
	}


	public int getPower ()
	{
		// The cast selects the getPower overload that takes a BattleUnit.
		return machine.getPower ((BattleUnit)null);
	}

	public int getDefence ()
	{
		return machine.getDefence (null);
	}
 
}
