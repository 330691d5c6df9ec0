/*
 * A map treasure container stays hidden until a living, non-repairing player unit comes within 90
 * units. It can then be collected by touch or by auto-get, or it expires once its spin angle
 * passes 360. loadDB fills the static Setting shared by every instance from container.xml or from
 * built-in defaults, so it must run before createObject, main or the getters; deleteDB clears it.
 * Each frame, main moves the object through the m_draw and m_skip flags, and draw renders a
 * pulsing ring, a depth-masked ring driven by m_angle, the chest animation and an off-screen
 * arrow.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Vector2 = ValteRio.Math.Vector2;
using Matrix44 = ValteRio.Math.Matrix44;

using BattleContents;
//----------------------------------------------------------------------
// ■ ContainerObject
//
// マップにある財宝箱(コンテナ）
//
//
//----------------------------------------------------------------------
public class ContainerObject {
	/// <summary>
	/// The per-type arrays are indexed by (int)TYPE, so each real type gets one slot and MAX serves
	/// only as the count.
	/// </summary>
	private class Setting {
		public string[] s_name = new string[(int)TYPE.MAX];
		public string[] s_text = new string[(int)TYPE.MAX];
		public float[] s_range = new float[(int)TYPE.MAX];
		
		public float s_touch = 45.0f;	// タッチの判定範囲
		/// <summary>
		/// Degrees added to m_angle on each main call. loadDB overwrites this initializer on both
		/// of its paths.
		/// </summary>
		public float m_addTime = 1.2f;	// 回せ回せ財宝箱
	}
	
	public enum TYPE {
		SILVER = 0,
		GOLD,
		HARO,
		HARORAINBOW,
		MAX
	}
	
	
	public int id;	// コンテナの種類
	
	public TYPE m_type;
	public Vector2 m_pos = new Vector2 (0, 0);
	private BattleScene m_manager;
	private SpriteAnimeObject m_anim;
	private SpriteAnimeObject m_anim2;	// 矢印
	// 初期の表示（これよりっ先は、エフェクトマネージャーから)
	public bool m_draw;
	/// <summary>
	/// Set once the container has been collected or its angle has run out. It stops both main and
	/// draw, and nothing here clears it again.
	/// </summary>
	private bool m_skip;
	
	/// <summary>
	/// Starts at 0 and grows by m_addTime on each main call. It ends the lifetime at 360 and is
	/// also passed to the masking circle in draw.
	/// </summary>
	private float m_angle;
	private float effect_scale = 1.0f;
	private float effect_alpha = 1.0f;
	
	
	//----------------------------------------------------------------------
	// Settingで常駐するもの
	//----------------------------------------------------------------------
	private static Setting m_setting = null;
	public static void loadDB () {
		m_setting = new Setting ();
		
		// Without container.xml in the archive, built-in values are used. The fallback speed of
		// 0.3 lets the container spin for roughly 1200 main calls before passing 360.
		if (!FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + "container.xml")) {
			m_setting.s_name [0] = "銀寶箱";
			m_setting.s_name [1] = "金寶箱";
			m_setting.s_name [2] = "哈羅寶箱";
			m_setting.s_name [3] = "哈羅（彩虹）寶箱";

			m_setting.s_text [0] = "CAPITAL＋１０％";
			m_setting.s_text [1] = "獎勵道具＋１個／稀有獎勵上升";
			m_setting.s_text [2] = "獎勵道具＋２個／稀有獎勵上升";
			m_setting.s_text [3] = "特別獎勵＋１個";

			// 範囲が広くなくても近づいたら取得。
			m_setting.s_range [0] = 180.0f;
			m_setting.s_range [1] = 180.0f;
			m_setting.s_range [2] = 180.0f;
			m_setting.s_range [3] = 180.0f;
			
			m_setting.s_touch = 45.0f;
			m_setting.m_addTime = 0.3f;
		}
		else {
			// Keys follow CO/<TYPE>/name, text and range, plus CO/TOUCH and CO/COUNTUP.
			// float.Parse throws if a numeric entry is not a number, which leaves m_setting only
			// partly filled.
			ValteRioXmlReader.ReadData xml = ValteRioXmlReader.loadGetDataList (GameResourcesRoot.DATA_BASE_PATH + "container.xml", false);
			xml.debugDump ();
			
			m_setting.s_name [0] =
				xml.getData ("CO/SILVER/name");
			m_setting.s_name [1] =
				xml.getData ("CO/GOLD/name");
			m_setting.s_name [2] =
				xml.getData ("CO/HARO/name");
			m_setting.s_name [3] =
				xml.getData ("CO/HARORAINBOW/name");
			
			m_setting.s_text [0] =
				xml.getData ("CO/SILVER/text");
			m_setting.s_text [1] =
				xml.getData ("CO/GOLD/text");
			m_setting.s_text [2] =
				xml.getData ("CO/HARO/text");
			m_setting.s_text [3] =
				xml.getData ("CO/HARORAINBOW/text");
			
			m_setting.s_range [0] =
				float.Parse (xml.getData ("CO/SILVER/range"));
			m_setting.s_range [1] =
				float.Parse (xml.getData ("CO/GOLD/range"));
			m_setting.s_range [2] =
				float.Parse (xml.getData ("CO/HARO/range"));
			m_setting.s_range [3] =
				float.Parse (xml.getData ("CO/HARORAINBOW/range"));
			
			m_setting.s_touch = float.Parse (xml.getData ("CO/TOUCH"));
			
			m_setting.m_addTime = float.Parse (xml.getData ("CO/COUNTUP"));
		}
	}
	
	public static void deleteDB () {
		m_setting = null;
	}
	
	
	//----------------------------------------------------------------------
	// 初期化
	//----------------------------------------------------------------------
	public static ContainerObject createObject (BattleScene manager, int _id, TYPE type, float x, float y) {
		// The new object starts with m_draw and m_skip both false, so it is hidden but still
		// active.
		ContainerObject self = new ContainerObject ();
		
		self.m_manager = manager;
		
		self.m_pos.copy (x, y);
		self.m_type = type;
		self.m_anim = new SpriteAnimeObject ();
		self.m_anim2 = new SpriteAnimeObject ();
		
		self.id = _id;
		
		////////宝箱////////
		switch (type) {
			// Every type loads the same chest animation, so only names, texts and ranges differ by
			// type.
			case TYPE.SILVER:
				self.m_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container06_a.bytes");
				break;
			case TYPE.GOLD:
				self.m_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container06_a.bytes");
				break;
			case TYPE.HARO:
				self.m_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container06_a.bytes");
				break;
			case TYPE.HARORAINBOW:
				self.m_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container06_a.bytes");
				break;
		}
		self.m_anim.ChangeSeq (0);
		// The chest sprite is placed 10 units lower in y than m_pos, while the arrow uses m_pos
		// itself.
		self.m_anim.m_pos.Set (x, y - 10.0f, 0.0f);
		self.m_anim.Update ();
		
		
		// 矢印
		self.m_anim2.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
		// Sequence 35 is only the starting arrow; draw switches between 35 and 38 depending on
		// which side of the view the container lies.
		self.m_anim2.ChangeSeq (35);
		self.m_anim2.m_pos.Set (x, y, 0.0f);
		self.m_anim2.Update ();
		
		return self;
	}
	
	public void main (ValteRioInput input) {
		// 出現していない
		if (m_skip) {
			return;
		}
		
		// 出現させる
		if (!m_draw) {
			// Only player units are checked, and dead, zero-HP and repairing ones are skipped. The
			// 90-unit radius is fixed here and is separate from s_range.
			List<BattleUnit> units = BattleScene.getUnitManager ().m_playerUnits;
			foreach (BattleUnit unit in units) {
				if (unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED ||
					unit.m_nowHP <= 0 ||
					unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) {
					continue;
				}
				
				if (Vector2.lenght (unit.m_pos - m_pos) <= 90.0f) {
					// The sound plays only if its file is in the archive, but the effect and
					// m_draw are set either way.
					if (FileLoader.isFileInArchive (GameParameter.createSePath (8))) {
						ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (8), 0);
					}
					BattleScene.getObjectManager ().add (EffectObject.createObject (GameResourcesRoot.EFFECT_PATH + "001/mfx_001_a.bytes", m_pos));
					m_draw = true;
					// Returning here means touch and auto-get are first considered on the next
					// call.
					return;
				}
			}
			return;
		}
		
		// タッチで取得
		if (input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH) {
			// The touch position is in screen space, so the camera offset is added before
			// comparing it with the world position m_pos.
			Vector2 pos = new Vector2 (input.m_touchPos.x + ValteRioSceneManager.getCameraOffset ().x, input.m_touchPos.y + ValteRioSceneManager.getCameraOffset ().y);
			if (Vector2.lenght (pos - m_pos) <= m_setting.s_touch) {
				BattleScene.addGuideMessage (getName () + " 已經獲得。");
				// The chest animation is handed over with its y moved back into screen space by
				// subtracting the camera offset. m_skip then stops this object while BattleScene
				// handles the pickup.
				m_manager.addGetContainer (this, ContainerAnimeObject.createObject (m_anim, new UnityEngine.Vector2 (m_anim.m_pos.x, m_anim.m_pos.y - ValteRioSceneManager.getCameraOffset ().y), m_type));
				m_skip = true;
				return;
			}
		} else if (BattleScene.isAutoGet()) {
			BattleScene.addGuideMessage (getName () + " 已經獲得。");
			m_manager.addGetContainer (this, ContainerAnimeObject.createObject (m_anim, new UnityEngine.Vector2 (m_anim.m_pos.x, m_anim.m_pos.y - ValteRioSceneManager.getCameraOffset ().y), m_type));
			m_skip = true;
			return;
		}
		
		// 回せ回せ財宝箱
		m_angle += m_setting.m_addTime;
		// With m_addTime at 1.2, m_angle passes 360 after about 301 calls, because 300 × 1.2 = 360
		// is not yet greater. The container then vanishes uncollected.
		if (m_angle > 360.0f) {
			m_skip = true;
			return;
		}
		
		// エフェクトアップダウン
		effect_alpha -= 0.01f;
		effect_scale += 0.04f;
		if (effect_alpha <= 0.0f) {
			effect_scale = 1.0f;
			effect_alpha = 1.0f;
		}
		
		m_anim.Update ();
		m_anim2.Update ();
	}
	
	//----------------------------------------------------------------------
	// 描画
	//----------------------------------------------------------------------
	public void draw () {
		if (m_skip) {
			return;
		}
		// Nothing is drawn until a player unit has revealed the container.
		if (!m_draw) {
			return;
		}
		
		// The ring colour comes from entry 2 of ARMY_COLOR. Its alpha is used only by the still
		// ring, while the pulsing ring uses effect_alpha.
		BattleUnit.UnitColor col = BattleUnit.BattleParameterUtil.ARMY_COLOR [2];
		
		///////////////////////////////////////////////////////////////////////
		// 外周
		///////////////////////////////////////////////////////////////////////
		ValteRio2DManager.setDepthEnable (false);
		// The pulsing ring is drawn with depth disabled, ahead of the masking passes.
		ValteRio2DManager.drawSprite (GameResourcesRoot.TEXTURE_PATH + "battle/round.png",
			-30, -30 * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM,
			+30, 30 * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM,
			0.8f,
			Matrix44.createScale (effect_scale, effect_scale, 0f) * Matrix44.createTranslate (m_pos.x, m_pos.y, 1),
			col.r, col.g, col.b, effect_alpha, 0, 0, 1, 1, false, false);
		ValteRio2DManager.setDepthEnable (true);
		
		////////
		// マスク描画
		ValteRio2DManager.clearDepth (-30 + m_pos.x, -30 + m_pos.y, 30 + m_pos.x, 30 + m_pos.y, 100);
		ValteRio2DManager.drawCircle (string.Empty,
			new Color (0f, 0f, 0f, 0f),
			Matrix44.createScale (30, 30, 50) * Matrix44.createTranslate (m_pos.x, m_pos.y, 0),
			m_angle
			);
		ValteRio2DManager.setDepthEnable (true);
		////////
		
		ValteRio2DManager.drawSprite (GameResourcesRoot.TEXTURE_PATH + "battle/round.png",
			-30, -30 * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM,
			+30, 30 * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM,
			0.8f,
			Matrix44.createTranslate (m_pos.x, m_pos.y, 0),
			col.r, col.g, col.b, col.a, 0, 0, 1, 1, false, false);
		
		// クリア
		ValteRio2DManager.clearDepth (-30 + m_pos.x, -30 + m_pos.y, 30 + m_pos.x, 30 + m_pos.y, 100);
		// The same clear and circle are repeated before the red middle sprite, which is drawn with
		// the depth comparison reversed.
		ValteRio2DManager.drawCircle (string.Empty,
			new Color (0f, 0f, 0f, 0f),
			Matrix44.createScale (30, 30, 50) * Matrix44.createTranslate (m_pos.x, m_pos.y, 0),
			m_angle
			);
		
		////////
		// 中間
		ValteRio2DManager.setDepthReverse (true);
		ValteRio2DManager.drawSprite (GameResourcesRoot.TEXTURE_PATH + "battle/round.png",
			-30, -30 * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM,
			+30, 30 * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM,
			0.8f,
			Matrix44.createTranslate (m_pos.x, m_pos.y, 60),
			1.0f, 0, 0, 1.0f, 0, 0, 1, 1, false, false);
		ValteRio2DManager.setDepthReverse (false);
		
		// Depth is cleared once more, so the chest animation is drawn over a cleared area.
		ValteRio2DManager.clearDepth (-30 + m_pos.x, -30 + m_pos.y, 30 + m_pos.x, 30 + m_pos.y, 100);
		
		////////
		m_anim.Draw ();
		
		// If m_pos.y is less than the camera offset y, the arrow uses sequence 38 pinned at that
		// edge. If it is greater than the offset plus 480, the arrow uses 35 at offset plus 480.
		// In between, no arrow is drawn, and ChangeSeq is called only when the sequence differs.
		if (m_pos.y < ValteRioSceneManager.getCameraOffset ().y) {
			if (m_anim2.GetSeqIndex () != 38) {
				m_anim2.ChangeSeq (38);
			}
			m_anim2.Draw (Matrix44.createTranslate (m_pos.x, (ValteRioSceneManager.getCameraOffset ().y), 0));
		} else if (m_pos.y > ValteRioSceneManager.getCameraOffset ().y + 480) {
			if (m_anim2.GetSeqIndex () != 35) {
				m_anim2.ChangeSeq (35);
			}
			m_anim2.Draw (Matrix44.createTranslate (m_pos.x, (ValteRioSceneManager.getCameraOffset ().y + 480), 0));
		}
	}
	
	public string getText () {
		// Indexing by (int)m_type needs loadDB to have run, and a type of TYPE.MAX would be out of
		// range.
		return m_setting.s_text [(int)m_type];
	}
	public string getName () {
		return m_setting.s_name [(int)m_type];
	}
	public float getRange () {
		return m_setting.s_range [(int)m_type];
	}
	public bool isMapDraw () {
		// True only between the container appearing and its pickup or expiry.
		return m_draw && !m_skip;
	}
	
	public float getDrawSize () {
		// Matches the ±30 half-size of the ring sprites drawn in draw.
		return 30;
	}
}
