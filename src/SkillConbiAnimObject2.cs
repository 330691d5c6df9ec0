/*
 * Builds and animates a vertical panel of skill bonus rows for one CharacterSkill: up to three
 * group headers, each with the bonus rows beneath it, and each bonus row showing a "+N" text. The
 * constructor first runs skillobjdammycreate to count the rows that will appear. It uses that
 * count to pick the starting y, so a short panel ends near y 360 and a long one starts at 60. It
 * then walks the same conditions again, placing each shown row 21 units below the last and
 * appending it to m_animList. Each frame main slides every listed row sideways by m_anim_offset
 * and ticks it, and draw renders them until the slide reaches 720.
 */
using UnityEngine;
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;
using Vector3 = ValteRio.Math.Vector3;

/// <summary>
/// スキルコンビネーションアニメーション
/// </summary>
public class SkillConbiAnimObject2
{
	/// <summary>
	/// One row of the panel: the animation to move, an optional text value, and the base position
	/// that main adds the slide and camera offset to.
	/// </summary>
	public class AnimObj
	{
		public ValteRio_AnimeObject m_obj = null;		//!< アニメーションオブジェクト
		/// <summary>
		/// Null for header rows; main and draw check for null before using it.
		/// </summary>
		public ValteRio_TextObject m_text = null;		//!< テキストオブジェクト
		/// <summary>
		/// Base x; main places the row at this value plus m_anim_offset, so this is the resting x
		/// once the slide reaches 0.
		/// </summary>
		public float m_pos_x = 0f;					//!< X座標
		/// <summary>
		/// Base y; main adds the camera offset's y each call, so the rows follow the camera
		/// vertically.
		/// </summary>
		public float m_pos_y = 0f;					//!< Y座標
		public float m_size_y = 0f;					//!< Y枠サイズ

		public byte type = 0;						//!< 種類

        // コンストラクタ
		public AnimObj(ValteRio_AnimeObject obj, ValteRio_TextObject text, float pos_x, float pos_y, float size_y)
		{
			m_obj = obj;
			m_text = text;
			m_pos_x = pos_x;
			m_pos_y = pos_y;
			m_size_y = size_y;
		}
	}

	public int m_animIndex = 0;									//!< アニメーション番号
	/// <summary>
	/// Horizontal slide added to every row's x. The constructor sets it to 100; main moves it 5 per
	/// call toward 0 while m_inAnim is true and toward 720 otherwise, and draw stops drawing at
	/// 720.
	/// </summary>
	private float m_anim_offset = 0f;							//!< アニメーション位置オフセット
	/// <summary>
	/// Running y cursor for the layout: the constructor sets it to the starting y, adds 21 after
	/// each row, and adds 2 more before the character and ship headers. It keeps the final cursor
	/// value afterwards.
	/// </summary>
	public float offset = 0f;

	//////////////////////////////////////////////////////////////////////
	// スキルオブジェクト
	//////////////////////////////////////////////////////////////////////
	public ValteRio_Object Skill = new ValteRio_Object(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0);
    /// <summary>
    /// Placeholder text; for each row it shows, the constructor overwrites this text with the real
    /// bonus value.
    /// </summary>
    public ValteRio_TextObject Skill_MS_S_Attack_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	/// <summary>
	/// Row animations share one animation file and differ by the index argument (19 here); the y
	/// values here are defaults that the constructor replaces for every row it lays out.
	/// </summary>
	public ValteRio_AnimeObject Skill_MS_S_Attack = new ValteRio_AnimeObject(new	Vector3	(	8	,21	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),19,1.0f,true);
	/// <summary>
	/// Header animation for the first group; x 628 sits 8 units left of the 636 used by the rows
	/// beneath each header.
	/// </summary>
	public ValteRio_AnimeObject Skill_MS = new ValteRio_AnimeObject(new	Vector3	(	628	,60	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),47,1.0f,true);
	public ValteRio_AnimeObject Skill_MS_M_Attack = new ValteRio_AnimeObject(new	Vector3	(	8	,42	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),20,1.0f,true);
	public ValteRio_TextObject Skill_MS_M_Attack_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_TextObject Skill_MS_L_Attack_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_AnimeObject Skill_MS_L_Attack = new ValteRio_AnimeObject(new	Vector3	(	8	,63	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),21,1.0f,true);
	public ValteRio_AnimeObject Skill_MS_S_TOKOU = new ValteRio_AnimeObject(new	Vector3	(	8	,84	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),26,1.0f,true);
	public ValteRio_TextObject Skill_MS_S_TOKOU_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_AnimeObject Skill_MS_M_TOKOU = new ValteRio_AnimeObject(new	Vector3	(	8	,105	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),26,1.0f,true);
	public ValteRio_TextObject Skill_MS_M_TOKOU_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_TextObject Skill_MS_L_TOKOU_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_AnimeObject Skill_MS_L_TOKOU = new ValteRio_AnimeObject(new	Vector3	(	8	,126	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),26,1.0f,true);
	public ValteRio_AnimeObject Skill_MS_Defence = new ValteRio_AnimeObject(new	Vector3	(	8	,147	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),22,1.0f,true);
	public ValteRio_TextObject Skill_MS_Defence_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_AnimeObject Skill_MS_Responce = new ValteRio_AnimeObject(new	Vector3	(	8	,168	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),23,1.0f,true);
	public ValteRio_TextObject Skill_MS_Responce_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_AnimeObject Skill_MS_Kaihi = new ValteRio_AnimeObject(new	Vector3	(	8	,189	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),25,1.0f,true);
	public ValteRio_TextObject Skill_MS_Kaihi_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_TextObject Skill_Chara_S_Attack_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_AnimeObject Skill_Chara_S_Attack = new ValteRio_AnimeObject(new	Vector3	(	8	,21	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),19,1.0f,true);
	public ValteRio_AnimeObject Skill_Chara = new ValteRio_AnimeObject(new	Vector3	(	628	,272	,	0	),new	Vector3	(	1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),48,1.0f,true);
	public ValteRio_TextObject Skill_Chara_M_Attack_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_AnimeObject Skill_Chara_M_Attack = new ValteRio_AnimeObject(new	Vector3	(	8	,42	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),20,1.0f,true);
	public ValteRio_TextObject Skill_Chara_L_Attack_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_AnimeObject Skill_Chara_L_Attack = new ValteRio_AnimeObject(new	Vector3	(	8	,63	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),21,1.0f,true);
	public ValteRio_AnimeObject Skill_Chara_Defence = new ValteRio_AnimeObject(new	Vector3	(	8	,84	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),22,1.0f,true);
	public ValteRio_TextObject Skill_Chara_Defence_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_AnimeObject Skill_Chara_Responce = new ValteRio_AnimeObject(new	Vector3	(	8	,105	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),23,1.0f,true);
	public ValteRio_TextObject Skill_Chara_Responce_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_TextObject Skill_Chara_Wake_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_AnimeObject Skill_Chara_Wake = new ValteRio_AnimeObject(new	Vector3	(	8	,126	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),24,1.0f,true);
	public ValteRio_AnimeObject Skill_Ship_Attack = new ValteRio_AnimeObject(new	Vector3	(	8	,21	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),18,1.0f,true);
	public ValteRio_AnimeObject Skill_Ship = new ValteRio_AnimeObject(new	Vector3	(	628	,420	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),49,1.0f,true);
	public ValteRio_TextObject Skill_Ship_Attack_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_AnimeObject Skill_Ship_Hit = new ValteRio_AnimeObject(new	Vector3	(	8	,42	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),46,1.0f,true);
	public ValteRio_TextObject Skill_Ship_Hit_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+9999",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	public ValteRio_AnimeObject Skill_Ship_Kaihi = new ValteRio_AnimeObject(new	Vector3	(	8	,63	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),25,1.0f,true);
	/// <summary>
	/// Its placeholder ends in '%', but the constructor replaces it with '+' and the ship value
	/// when the row is shown.
	/// </summary>
	public ValteRio_TextObject Skill_Ship_Kaihi_1 = new ValteRio_TextObject(new	Vector3	(	34	,4	,0	),
		new	Vector3	(	1	,1	,1	),
		0	,"+999%",new Color(0f,0.5f,1f,1f),new UnityEngine.Vector2(8.0f,8.0f),TextAnchor.UpperLeft);
	/// <summary>
	/// Rows to move and draw, in layout order from top to bottom; only the constructor fills it.
	/// </summary>
	public List<AnimObj> m_animList = new List<AnimObj>();		//!< アニメーションリスト
    /// <summary>
    /// m_lapel and m_lapel_head are written only by skillobjdammycreate when its count reaches its
    /// limit; the constructor here only logs them.
    /// </summary>
    public int m_lapel = 0;
    public byte m_lapel_head = 0;
    /// <summary>
    /// Number of rows counted by skillobjdammycreate; the constructor reads it to choose the start
    /// y.
    /// </summary>
    public int m_count = 0;
	/// <summary>
	/// Chooses the slide direction in main: true moves rows toward offset 0, false moves them
	/// toward 720, where draw stops.
	/// </summary>
	public bool m_inAnim = true;								//!< アニメーション管理フラグ

	// コンストラクタ
	public SkillConbiAnimObject2(CharacterSkill skill)
	{
		// リスト初期化
		m_animList.Clear();
        // m_count must be set before the start position is computed, so this call has to run
        // first. When the count returns early, m_count holds the count reached at that point.
        skillobjdammycreate(skill);
        // Debug output of the counting results; no layout depends on these calls.
        ValteRioDebugLogSystem.debugLog("m_count :" + m_count);
        ValteRioDebugLogSystem.debugLog("m_lapel :" + m_lapel);
        ValteRioDebugLogSystem.debugLog("m_lapel_head :" + m_lapel_head);
        // A panel of 14 rows or more starts at a fixed y of 60: 14 rows then run to 60 + 14*21 =
        // 354, plus any header gaps.
        if (m_count >= 14) {
            offset = 60;
        }
        else {
            // Shorter panels are bottom-aligned: with 5 rows the start is 360 - 5*21 = 255, so
            // rows sit at 255, 276, 297, 318 and 339, and the last ends at 360 before any 2-unit
            // header gaps are added.
            offset = 360 - (m_count * 21);
        }
        // Group header with no text, at x 628; it is added only when Head_Ms finds a positive
        // total across the group's bonuses.
        if (Head_Ms(skill)) {
            Skill_MS = new ValteRio_AnimeObject(new	Vector3	(628	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),47,1.0f,true);
            m_animList.Add(new AnimObj(Skill_MS,null,Skill_MS.pos.x,Skill_MS.pos.y,21.0f));
            // Each added row moves the cursor down one row height of 21, the same value passed to
            // AnimObj as m_size_y.
            offset += 21;
        }
        // Each bonus row sits at x 636, indented 8 from its header, and takes the cursor as its y.
        if (skill.combi_s_add > 0) {
            Skill_MS_S_Attack = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),19,1.0f,true);
            // The row text is the bonus with a '+' prefix; for example, a combi_s_add of 3 shows
            // "+3".
            Skill_MS_S_Attack_1.text = "+" + skill.combi_s_add.ToString();
            m_animList.Add(new AnimObj(Skill_MS_S_Attack,Skill_MS_S_Attack_1,Skill_MS_S_Attack.pos.x,Skill_MS_S_Attack.pos.y,21.0f));
            offset += 21;
        }
        if (skill.combi_m_add > 0) {
            Skill_MS_M_Attack = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),20,1.0f,true);
            Skill_MS_M_Attack_1.text = "+" + skill.combi_m_add;
            m_animList.Add(new AnimObj(Skill_MS_M_Attack,Skill_MS_M_Attack_1,Skill_MS_M_Attack.pos.x,Skill_MS_M_Attack.pos.y,21.0f));
            offset += 21;
        }
        if (skill.combi_l_add > 0) {
            Skill_MS_L_Attack = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),21,1.0f,true);
            Skill_MS_L_Attack_1.text = "+" + skill.combi_l_add;
            m_animList.Add(new AnimObj(Skill_MS_L_Attack,Skill_MS_L_Attack_1,Skill_MS_L_Attack.pos.x,Skill_MS_L_Attack.pos.y,21.0f));
            offset += 21;
        }
        // These three rows appear only in a raid boss battle, and each sums a base value and a
        // normal value; skillobjdammycreate tests the same conditions so that the count matches.
        if (BattleScene.isRaidBossBattle() && skill.sq_close+skill.sq_close_normal > 0){
            Skill_MS_S_TOKOU = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),26,1.0f,true);
            Skill_MS_S_TOKOU_1.text = "+" + (skill.sq_close + skill.sq_close_normal).ToString();
            // The y stored here is the cursor itself, which equals the object's y because the
            // object was just created at that cursor.
            m_animList.Add(new AnimObj(Skill_MS_S_TOKOU,Skill_MS_S_TOKOU_1,Skill_MS_S_TOKOU.pos.x,offset,21.0f));
            offset += 21;
        }
        if (BattleScene.isRaidBossBattle() && skill.sq_middle + skill.sq_middle_normal > 0) {
            Skill_MS_M_TOKOU = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),26,1.0f,true);
            Skill_MS_M_TOKOU_1.text = "+" + (skill.sq_middle + skill.sq_middle_normal).ToString();
            m_animList.Add(new AnimObj(Skill_MS_M_TOKOU,Skill_MS_M_TOKOU_1,Skill_MS_M_TOKOU.pos.x,offset,21.0f));
            offset += 21;
        }
        if (BattleScene.isRaidBossBattle() && skill.sq_fer + skill.sq_fer_normal > 0) {
            Skill_MS_L_TOKOU = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),26,1.0f,true);
            Skill_MS_L_TOKOU_1.text = "+" + (skill.sq_fer + skill.sq_fer_normal).ToString();
            m_animList.Add(new AnimObj(Skill_MS_L_TOKOU,Skill_MS_L_TOKOU_1,Skill_MS_L_TOKOU.pos.x,offset,21.0f));
            offset += 21;
        }
        // hp is tested as a float, and its text shows hp multiplied by 100.
        if (skill.hp > 0.0f) {
            Skill_MS_Kaihi = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),25,1.0f,true);
            Skill_MS_Kaihi_1.text = "+" + (skill.hp * 100f).ToString();
            m_animList.Add(new AnimObj(Skill_MS_Kaihi,Skill_MS_Kaihi_1,Skill_MS_Kaihi.pos.x,Skill_MS_Kaihi.pos.y,21.0f));
            offset += 21;
        }
        // The character header adds 2 extra units before itself, separating it from the group
        // above; the ship header does the same.
        if (Head_Chara(skill)) {
            offset += 2;
            Skill_Chara = new ValteRio_AnimeObject(new	Vector3	(628	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),48,1.0f,true);
            m_animList.Add(new AnimObj(Skill_Chara,null,Skill_Chara.pos.x,Skill_Chara.pos.y,21.0f));
            offset += 21;
        }
		// Ground-specific battle bonus: ground 1 uses s_battle, 2 uses g_battle, 3 uses w_battle,
		// and any other ground leaves it at 0.
		int a_battle = 0;
		switch(BattleScene.getGround())
		{
		case 1:a_battle = skill.s_battle;break;
		case 2:a_battle = skill.g_battle;break;
		case 3:a_battle = skill.w_battle;break;
		}
		// special and a_battle are added on top, and the total feeds all six character rows below;
		// for example, s_battle 2 on ground 1 with special 1 gives 3, which is added to each row's
		// sum and shown text.
		a_battle += skill.special+skill.a_battle;
		// The short-range row adds c_power, stemi_close, s_leader, s_leader_normal and both
		// all_leader values; the middle and long rows follow the same pattern with their own
		// fields, and each text repeats its condition's sum.
		if(a_battle+skill.c_power+skill.stemi_close+skill.s_leader+skill.s_leader_normal+skill.all_leader+skill.all_leader_normal > 0) {
            Skill_Chara_S_Attack = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),19,1.0f,true);
			Skill_Chara_S_Attack_1.text = "+"+(a_battle+skill.c_power+skill.stemi_close+skill.s_leader+skill.s_leader_normal+skill.all_leader+skill.all_leader_normal).ToString();
            m_animList.Add(new AnimObj(Skill_Chara_S_Attack,Skill_Chara_S_Attack_1,Skill_Chara_S_Attack.pos.x,Skill_Chara_S_Attack.pos.y,21.0f));
            offset += 21;
		}
		if(a_battle+skill.m_power+skill.stemi_middle+skill.m_leader+skill.m_leader_normal+skill.all_leader+skill.all_leader_normal > 0) {
            Skill_Chara_M_Attack = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),20,1.0f,true);
			Skill_Chara_M_Attack_1.text = "+"+(a_battle+skill.m_power+skill.stemi_middle+skill.m_leader+skill.m_leader_normal+skill.all_leader+skill.all_leader_normal).ToString();
            m_animList.Add(new AnimObj(Skill_Chara_M_Attack,Skill_Chara_M_Attack_1,Skill_Chara_M_Attack.pos.x,Skill_Chara_M_Attack.pos.y,21.0f));
            offset += 21;
		}
		if(a_battle+skill.l_power+skill.stemi_fer+skill.l_leader+skill.l_leader_normal+skill.all_leader+skill.all_leader_normal > 0) {
            Skill_Chara_L_Attack = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),21,1.0f,true);
			Skill_Chara_L_Attack_1.text = "+" + (a_battle+skill.l_power+skill.stemi_fer+skill.l_leader+skill.l_leader_normal+skill.all_leader+skill.all_leader_normal).ToString();
            m_animList.Add(new AnimObj(Skill_Chara_L_Attack,Skill_Chara_L_Attack_1,Skill_Chara_L_Attack.pos.x,Skill_Chara_L_Attack.pos.y,21.0f));
            offset += 21;
		}
		// The defence, response and wake rows each add a single field to a_battle, for both the
		// test and the text.
		if(a_battle+skill.defense > 0) {
            Skill_Chara_Defence = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),22,1.0f,true);
			Skill_Chara_Defence_1.text = "+" + (a_battle+skill.defense).ToString();
            m_animList.Add(new AnimObj(Skill_Chara_Defence,Skill_Chara_Defence_1,Skill_Chara_Defence.pos.x,Skill_Chara_Defence.pos.y,21.0f));
            offset += 21;
		}
		if(a_battle+skill.response > 0) {
            Skill_Chara_Responce = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),23,1.0f,true);
			Skill_Chara_Responce_1.text = "+" + (a_battle+skill.response).ToString();
            m_animList.Add(new AnimObj(Skill_Chara_Responce,Skill_Chara_Responce_1,Skill_Chara_Responce.pos.x,Skill_Chara_Responce.pos.y,21.0f));
            offset += 21;
		}
		if(a_battle+skill.wake > 0) {
            Skill_Chara_Wake = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),24,1.0f,true);
			Skill_Chara_Wake_1.text = "+" + (a_battle+skill.wake).ToString();
            m_animList.Add(new AnimObj(Skill_Chara_Wake,Skill_Chara_Wake_1,Skill_Chara_Wake.pos.x,Skill_Chara_Wake.pos.y,21.0f));
            offset += 21;
		}
        // The ship header follows the character header's pattern: 2 extra units, then a text-less
        // row at x 628.
        if (Head_Ship(skill)) {
            offset += 2;
            Skill_Ship = new ValteRio_AnimeObject(new	Vector3	(628	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),49,1.0f,true);
            m_animList.Add(new AnimObj(Skill_Ship,null,Skill_Ship.pos.x,Skill_Ship.pos.y,21.0f));
            offset += 21;
        }
        if (skill.ship_battle > 0) {
            Skill_Ship_Attack = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),18,1.0f,true);
            Skill_Ship_Attack_1.text = "+" + skill.ship_battle.ToString();
            m_animList.Add(new AnimObj(Skill_Ship_Attack,Skill_Ship_Attack_1,Skill_Ship_Attack.pos.x,Skill_Ship_Attack.pos.y,21.0f));
            offset += 21;
        }
        // This row and the next both test skill.ship and show the same value, so they always
        // appear together.
        if (skill.ship > 0) {
            Skill_Ship_Hit = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),46,1.0f,true);
            Skill_Ship_Hit_1.text = "+" + skill.ship.ToString();
            m_animList.Add(new AnimObj(Skill_Ship_Hit, Skill_Ship_Hit_1, Skill_Ship_Hit.pos.x, Skill_Ship_Hit.pos.y, 21.0f));
            offset += 21;
        }
        if (skill.ship > 0) {
            Skill_Ship_Kaihi = new ValteRio_AnimeObject(new	Vector3	(636	,offset,0	),new	Vector3	(1	,1	,1	),0 ,"menu/data/anim/battle.bytes",new Color(1f,1f,1f,1f),25,1.0f,true);	
            Skill_Ship_Kaihi_1.text = "+" + skill.ship.ToString();
            m_animList.Add(new AnimObj(Skill_Ship_Kaihi, Skill_Ship_Kaihi_1, Skill_Ship_Kaihi.pos.x, Skill_Ship_Kaihi.pos.y, 21.0f));
            offset += 21;
        }
        // Logs the final row count, which should equal m_count unless counting stopped early.
        ValteRioDebugLogSystem.debugLog("m_animList      " + m_animList.Count);
		// 初期オフセット位置
		m_anim_offset = 100f;
		// アニメーション管理フラグ
		m_inAnim = true;
		// Each text object gets its row animation as root, and each header gets the shared Skill
		// object. This runs after layout, so the links point at the newly placed objects; rows
		// that were not shown keep links to their field defaults.
		Skill_MS_S_Attack_1.root = Skill_MS_S_Attack;
		Skill_MS.root = Skill;
		Skill_MS_M_Attack_1.root = Skill_MS_M_Attack;
		Skill_MS_L_Attack_1.root = Skill_MS_L_Attack;
		Skill_MS_S_TOKOU_1.root = Skill_MS_S_TOKOU;
		Skill_MS_M_TOKOU_1.root = Skill_MS_M_TOKOU;
		Skill_MS_L_TOKOU_1.root = Skill_MS_L_TOKOU;
		Skill_MS_Defence_1.root = Skill_MS_Defence;
		Skill_MS_Responce_1.root = Skill_MS_Responce;
		Skill_MS_Kaihi_1.root = Skill_MS_Kaihi;
		Skill_Chara_S_Attack_1.root = Skill_Chara_S_Attack;
		Skill_Chara.root = Skill;
		Skill_Chara_M_Attack_1.root = Skill_Chara_M_Attack;
		Skill_Chara_L_Attack_1.root = Skill_Chara_L_Attack;
		Skill_Chara_Defence_1.root = Skill_Chara_Defence;
		Skill_Chara_Responce_1.root = Skill_Chara_Responce;
		Skill_Chara_Wake_1.root = Skill_Chara_Wake;
		Skill_Ship.root = Skill;
		Skill_Ship_Attack_1.root = Skill_Ship_Attack;
		Skill_Ship_Hit_1.root = Skill_Ship_Hit;
		Skill_Ship_Kaihi_1.root = Skill_Ship_Kaihi;
	}
    /// <summary>
    /// True only when more than 14 rows were added; exactly 14 returns false.
    /// </summary>
    public bool isPage()
    {
        if (m_animList.Count > 14)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Decides whether the first group's header shows by adding every first-group bonus, including
    /// the square values and the float hp, and testing the total against 0. No raid-battle check is
    /// made here.
    /// </summary>
    public bool Head_Ms(CharacterSkill skill)
    {
        if (skill.combi_s_add + skill.combi_m_add + skill.combi_l_add + skill.sq_close + skill.sq_close_normal + skill.sq_middle + skill.sq_middle_normal + skill.sq_fer + skill.sq_fer_normal + skill.hp > 0f)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns true as soon as any of six sums is positive. The three attack sums include all three
    /// ground battle fields rather than only the current ground's, and the last three each add
    /// special to a single field.
    /// </summary>
    public bool Head_Chara(CharacterSkill skill)
    {
        if (skill.c_power + skill.g_battle + skill.s_battle + skill.w_battle + skill.a_battle + skill.special + skill.stemi_close + skill.s_leader + skill.s_leader_normal + skill.all_leader + skill.all_leader_normal > 0)
        {
            return true;
        }
        if (skill.m_power + skill.g_battle + skill.s_battle + skill.w_battle + skill.a_battle + skill.special + skill.stemi_middle + skill.m_leader + skill.m_leader_normal + skill.all_leader + skill.all_leader_normal > 0)
        {
            return true;
        }
        if (skill.l_power + skill.g_battle + skill.s_battle + skill.w_battle + skill.a_battle + skill.special + skill.stemi_fer + skill.l_leader + skill.l_leader_normal + skill.all_leader + skill.all_leader_normal > 0)
        {
            return true;
        }
        if (skill.defense + skill.special > 0)
        {
            return true;
        }
        if (skill.response + skill.special > 0)
        {
            return true;
        }
        if (skill.wake + skill.special > 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// True when ship_battle or ship is positive.
    /// </summary>
    public bool Head_Ship(CharacterSkill skill)
    {
        if (skill.ship_battle > 0)
        {
            return true;
        }
        if (skill.ship > 0)
        {
            return true;
        }
        if (skill.ship > 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Counts the rows the constructor will add, testing the same conditions in the same order, and
    /// stores the total in m_count. Any change to a row condition in the constructor must be
    /// repeated here, or the start y is computed from the wrong count.
    /// </summary>
    public void skillobjdammycreate(CharacterSkill skill)
    {
        // number rises once for each row the constructor would add, header rows included.
        int number = 0;
        if (Head_Ms(skill))
        {
            number++;
        }
        if (skill.combi_s_add > 0)
        {
            number++;
        }
        if (skill.combi_m_add > 0)
        {
            number++;
        }
        if (skill.combi_l_add > 0)
        {
            number++;
        }
        if (BattleScene.isRaidBossBattle() && skill.sq_close + skill.sq_close_normal > 0)
        {
            number++;
        }
        if (BattleScene.isRaidBossBattle() && skill.sq_middle + skill.sq_middle_normal > 0)
        {
            number++;
        }
        if (BattleScene.isRaidBossBattle() && skill.sq_fer + skill.sq_fer_normal > 0)
        {
            number++;
        }
        if (skill.hp > 0.0f)
        {
            number++;
        }
        if (Head_Chara(skill))
        {
            number++;
        }
        int a_battle = 0;
        switch (BattleScene.getGround())
        {
            case 1: a_battle = skill.s_battle; break;
            case 2: a_battle = skill.g_battle; break;
            case 3: a_battle = skill.w_battle; break;
        }
        a_battle += skill.special + skill.a_battle;
        if (a_battle + skill.c_power + skill.stemi_close + skill.s_leader + skill.s_leader_normal + skill.all_leader + skill.all_leader_normal > 0)
        {
            number++;
        }
        if (a_battle + skill.m_power + skill.stemi_middle + skill.m_leader + skill.m_leader_normal + skill.all_leader + skill.all_leader_normal > 0)
        {
            number++;
        }
        if (a_battle + skill.l_power + skill.stemi_fer + skill.l_leader + skill.l_leader_normal + skill.all_leader + skill.all_leader_normal > 0)
        {
            number++;
        }
        if (a_battle + skill.defense > 0)
        {
            number++;
        }
        if (a_battle + skill.response > 0)
        {
            number++;
        }
        if (a_battle + skill.wake > 0)
        {
            number++;
            // A count above 14 after the wake row stops counting: m_lapel and m_count take the
            // count, m_lapel_head becomes 1, and the ship rows go uncounted. For example, 15 rows
            // so far gives m_count 15, which the constructor maps to start y 60.
            if (number > 14)
            {
                m_lapel = number;
                m_lapel_head = 1;
                m_count = number;
                return;
            }
        }
        if (Head_Ship(skill))
        {
            number++;
            // If the ship header brings the count to exactly 14, counting stops with m_lapel 13,
            // m_lapel_head 2 and m_count 14; the constructor still lays out every row, starting at
            // y 60.
            if (number == 14)
            {
                m_lapel = number - 1;
                m_lapel_head = 2;
                m_count = number;
                return;
            }
        }
        if (skill.ship_battle > 0)
        {
            number++;
            // From here on, a count above 14 stops with m_lapel_head 2 and with m_lapel and
            // m_count both equal to the count.
            if (number > 14)
            {
                m_lapel = number;
                m_count = number;
                m_lapel_head = 2;
                return;
            }
        }
        if (skill.ship > 0)
        {
            number++;
            if (number > 14)
            {
                m_lapel = number;
                m_count = number;
                m_lapel_head = 2;
                return;
            }
        }
        if (skill.ship > 0)
        {
            number++;
        }
        // Reached only when no limit check returned early; m_count is then the full row total.
        m_count = number;

    }
	/**
	 * メイン処理
	 */
	public void main()
	{
		// The slide moves 5 units per call, bounded by 0 and 720 through Common.CLAMP. Starting
		// from 100 it reaches 0 after 20 calls while m_inAnim is true; from 0 it takes 144 calls
		// to reach 720 once m_inAnim is false.
		if(m_inAnim)
		{
			// 画面左側から表示
			m_anim_offset = Common.CLAMP(720f,0f,m_anim_offset-5f);
		}
		else
		{
			// 画面右側に表示
			m_anim_offset = Common.CLAMP(720f,0f,m_anim_offset+5f);
		}


		// Every row is repositioned from its stored base on each call, so movement never
		// accumulates: x is the base plus the slide, and y is the camera offset's y plus the base.
		for(int i = 0; i < m_animList.Count; ++i)
		{
			// 座標をセット
			m_animList[i].m_obj.pos.set(m_animList[i].m_pos_x + m_anim_offset,ValteRioSceneManager.getCameraOffset().y + m_animList[i].m_pos_y,0f);
			// Header rows have no text object, so text is ticked only when present.
			if(m_animList[i].m_obj != null) m_animList[i].m_obj.main();
			if(m_animList[i].m_text != null) m_animList[i].m_text.main(null);
		}
	}

	/**
	 * 描画
	 */
	public void draw()
	{
		// Nothing is drawn once the slide has reached 720.
		if(m_anim_offset >= 720f) return;

		// Rows draw in list order, top of the panel first, each animation before its text.
		for(int i = 0; i < m_animList.Count; ++i)
		{
			if(m_animList[i].m_obj != null) m_animList[i].m_obj.draw();
			if(m_animList[i].m_text != null) m_animList[i].m_text.draw();
		}
	}
}
