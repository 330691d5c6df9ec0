/// <summary>
/// Builds and draws one entry card for raid boss screens. Each of the four constructors fills a
/// different set of fields from a server response or a baseInfo, and each of draw, draw2, draw3 and
/// draw4 reads fields that only one constructor sets: HP for the detail response, battle and break
/// counts for participation, m_info for baseInfo, and class and break count for relief. update must
/// run before any draw method shows anything, because it lazily creates the m_base background
/// sprite. moveset queues a 20-frame translation whose animated vector lands in m_effect_pos, move
/// advances it each frame and plays an optional sound once, and draw3 offsets every element by that
/// vector's x.
/// </summary>
public class QuestInfoObject {
    public string m_name = string.Empty;
    public ValteRio.Math.Vector2 m_pos = new ValteRio.Math.Vector2(0f, 0f);
    /// <summary>
    /// Filled by the detail and baseInfo constructors; draw3 reads its name, MVP flag and battle
    /// count rather than the top-level fields.
    /// </summary>
    public QuestInfoObject.baseInfo m_info = new QuestInfoObject.baseInfo();
    /// <summary>
    /// Background sprite, null until update creates it; every draw method does nothing while it is
    /// null.
    /// </summary>
    private SpriteAnimeObject m_base;
    public int m_hp_now;
    public int m_hp_max;
    private ThumbnailObject m_thumbnail;
    public short m_level;
    /// <summary>
    /// Set only by the detail constructor, when charcter_id is nonzero; its presence picks sequence
    /// 25 in update and shifts the text right in draw.
    /// </summary>
    private ThumbnailObject m_thumbnail2;
	
    /// <summary>
    /// True only when the detail constructor takes its else branch, and the other constructors
    /// always leave it false. It picks the thumbnail width used for layout: 176 when true, 88
    /// otherwise.
    /// </summary>
    private bool m_ship;
    private int m_damage;
    private int m_battle_num;
    public int m_break_num;
    private bool m_mvp;
    private SpriteAnimeObject m_mvp_anim;
	
    private short m_force_num;
    private int m_colosseum_level;
    private int m_attack;
    /// <summary>
    /// 0 leaves move idle, moveset sets 1 while the animation runs, move sets 2 once it has ended,
    /// and draw3 treats 3 as pinned at the end offset.
    /// </summary>
    protected byte m_move_mode;
    /// <summary>
    /// Sound index that move plays; 0 means none, and m_play_se_falg limits it to one play per
    /// moveset.
    /// </summary>
    protected byte m_play_se_no;
    protected bool m_play_se_falg;
    protected ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();
    /// <summary>
    /// Receives the animated translation through the link made in setAnimetionObject_pos; draw3
    /// adds its x to every horizontal position.
    /// </summary>
    protected QuestInfoObject.TransObject m_effect_pos = new QuestInfoObject.TransObject();

    /// <summary>
    /// Reads entry no from the detail response and keeps HP both in the top-level fields that draw
    /// uses and in m_info. An id whose integer quotient by 10000000 is 3 (for example 31234567 /
    /// 10000000 = 3) gets a unit thumbnail and a unit name; any other id is looked up as a ship.
    /// </summary>
    public QuestInfoObject(int no, PrilaLio.GameConnectProt.get_raid_boss_detail_R data) {
        m_hp_now = data.hp_now[no];
        m_hp_max = data.hp_max[no];
        m_info.m_hp_now = data.hp_now[no];
        m_info.m_hp_max = data.hp_max[no];
        m_info.m_level = data.unit_level[no];
        m_info.m_id = data.unit_id[no];
        m_info.chara_id = data.charcter_id[no];
        m_info.chara_lv = data.charcter_level[no];
        if (data.unit_id[no] / 10000000 == 3) {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(data.unit_id[no], false), false, 0);
            m_thumbnail.addLvIcon(data.unit_level[no]);
            m_level = data.unit_level[no];
            m_ship = false;
            m_name = DataBaseUnit.searchIDInfo(data.unit_id[no]).Name;
            // The extra icon is added only for a nonzero option part when raid_boss_type is 0.
            if (data.option_part_id[no] != 0 && data.raid_boss_type == 0) {
                m_thumbnail.addOpIcon();
            }
        } else {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(data.unit_id[no], false), true, 0);
            m_thumbnail.addLvIcon(data.unit_level[no]);
            m_ship = true;
            m_name = DataBaseWarShip.searchIDInfo(data.unit_id[no]).Name;
            m_level = data.unit_level[no];
            if (data.option_part_id[no] != 0 && data.raid_boss_type == 0) {
                m_thumbnail.addOpIcon();
            }
        }
        // A zero charcter_id leaves no second thumbnail, which update and draw both check for.
        if (data.charcter_id[no] != 0) {
            m_thumbnail2 = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(data.charcter_id[no], false, false), false, 0);
            m_thumbnail2.addLvIcon(data.charcter_level[no]);
        } else {
            m_thumbnail2 = null;
        }
    }

    /// <summary>
    /// Stores the name and counts that draw2 reads. Ids outside the quotient-3 range get the
    /// thumbnail path built for id 0 and no level icon, and m_ship stays false in both branches, so
    /// the layout always uses the 88 width.
    /// </summary>
    public QuestInfoObject(int no, PrilaLio.GameConnectProt.get_raid_boss_participation_R data) {
        m_damage = data.damege[no];
        m_name = data.name[no];
        m_battle_num = data.battle_num[no];
        m_break_num = data.break_num[no];
        if (data.unit_id[no] / 10000000 == 3) {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(data.unit_id[no], false), false, 0);
            m_thumbnail.addLvIcon(data.level[no]);
            m_ship = false;
        } else {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, false), false, 0);
            m_ship = false;
        }
    }

    /// <summary>
    /// Copies baseInfo into m_info field by field, leaving out both HP values. The thumbnail
    /// follows the same id rule as the participation constructor.
    /// </summary>
    public QuestInfoObject(QuestInfoObject.baseInfo info) {
        m_info.m_id = info.m_id;
        m_info.m_level = info.m_level;
        m_info.m_damage = info.m_damage;
        m_info.m_name = info.m_name;
        m_info.m_battle_num = info.m_battle_num;
        m_info.m_break_num = info.m_break_num;
        m_info.m_mvp = info.m_mvp;
        m_info.chara_id = info.chara_id;
        m_info.chara_lv = info.chara_lv;
        if (m_info.m_id / 10000000 == 3) {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_info.m_id, false), false, 0);
            m_thumbnail.addLvIcon(m_info.m_level);
            m_ship = false;
        } else {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, false), false, 0);
            m_ship = false;
        }
    }

    /// <summary>
    /// Stores the name, class level and break count that draw4 reads; the thumbnail follows the
    /// same id rule as the participation constructor.
    /// </summary>
    public QuestInfoObject(int no, PrilaLio.GameConnectProt.relief_request_R data) {
        m_name = data.name[no];
        m_force_num = data.force_num[no];
        m_colosseum_level = data.colosseum_level[no];
        m_attack = data.attack[no];
        m_break_num = data.break_num[no];
        if (data.unit_id[no] / 10000000 == 3) {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(data.unit_id[no], false), false, 0);
            m_thumbnail.addLvIcon(data.level[no]);
            m_ship = false;
        } else {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, false), false, 0);
            m_ship = false;
        }
    }

    public void update() {
        // Does its work only once, since m_base stays set afterwards; with no thumbnail the
        // background is never created and nothing draws. The sequence is 26 for a ship thumbnail,
        // 25 when a character thumbnail exists, otherwise 24. m_base.Update is called once here,
        // and of the draw methods only draw3 calls it again.
        if ((this.m_base == null) && (this.m_thumbnail != null)) {
            this.m_base = new SpriteAnimeObject();
            this.m_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
            this.m_base.m_pos = new UnityEngine.Vector3(this.m_pos.x, this.m_pos.y, 0f);
            if (m_thumbnail.getisShip()) {
                m_base.ChangeSeq(26);
            } else if (this.m_thumbnail2 != null) {
                this.m_base.ChangeSeq(25);
            } else {
                this.m_base.ChangeSeq(24);
            }
            this.m_base.Update();
        }
    }

    public void main(ValteRioInput input, QuestInfoObject.TouchCallBack call) {
    }

    public void draw() {
        if (this.m_base != null) {
            this.m_base.Draw();
            int a = 0;
            int b = 0;
            if (this.m_thumbnail != null) {
                // a is passed as the width limit for the name: 385 for a unit thumbnail or 300 for
                // a ship, less 85 when a character thumbnail follows.
                a = this.m_thumbnail.getisShip() ? 300 : 385;
                this.m_thumbnail.m_pos = new UnityEngine.Vector2(this.m_pos.x + 6f, this.m_pos.y + 6f);
                this.m_thumbnail.draw();
                this.m_thumbnail.drawIcon();
                // b is the text x offset: 6 margin plus thumbnail width plus a 10 gap, so 104 for
                // a unit and 192 for a ship.
                b = 6 + (m_ship ? 176 : 88) + 10;
            }
            if (this.m_thumbnail2 != null) {
                a -= 85;                
                // The character thumbnail sits right after the first one, and its 88 width pushes
                // b to 192 for a unit or 280 for a ship.
                this.m_thumbnail2.m_pos = new UnityEngine.Vector2(this.m_pos.x + 6f + (m_ship ? 176 : 88), this.m_pos.y + 6f);
                this.m_thumbnail2.draw();
                this.m_thumbnail2.drawIcon();
                b = 6 + (m_ship ? 176 : 88) + 88 + 10;
            }
            float width = ValteRio2DManager.getStringSafeSize_Width(m_name, 12f, a);
            ValteRio2DManager.drawText(m_name, this.m_pos.x + (float)b, this.m_pos.y + 16f, 0f, UnityEngine.Color.white, width, 12f, UnityEngine.TextAnchor.UpperLeft);
            ValteRio2DManager.drawText("HP:", this.m_pos.x + (float)b, this.m_pos.y + 50f, 0f, UnityEngine.Color.white, 12f, 12f, UnityEngine.TextAnchor.UpperLeft);
            // The current HP is right-aligned and the slash left-aligned at the same x of b + 160,
            // so they meet there; the max starts 20 further right.
            ValteRio2DManager.drawText(this.m_hp_now.ToString(), this.m_pos.x + (float)b + 160f, this.m_pos.y + 50f, 0f, UnityEngine.Color.white, 12f, 12f, UnityEngine.TextAnchor.UpperRight);
            ValteRio2DManager.drawText("/", this.m_pos.x + (float)b + 160f, this.m_pos.y + 50f, 0f, UnityEngine.Color.white, 12f, 12f, UnityEngine.TextAnchor.UpperLeft);
            ValteRio2DManager.drawText(this.m_hp_max.ToString(), this.m_pos.x + (float)b + 180f, this.m_pos.y + 50f, 0f, UnityEngine.Color.white, 12f, 12f, UnityEngine.TextAnchor.UpperLeft);
        }
    }

    public void draw2() {
        if (this.m_base != null) {
            this.m_base.Draw();
            int a = 0;
            if (this.m_thumbnail != null) {
                this.m_thumbnail.m_pos = new UnityEngine.Vector2(this.m_pos.x + 6f, this.m_pos.y + 6f);
                this.m_thumbnail.draw();
                this.m_thumbnail.drawIcon();
                a = 6 + (m_ship ? 176 : 88) + 10;
            }
            // Unlike draw, the name sits 10 past a and gets a fixed width of 12 instead of a
            // computed one.
            ValteRio2DManager.drawText(m_name, this.m_pos.x + (float)a + 10f, this.m_pos.y + 16f, 0f, UnityEngine.Color.white, 12f, 12f, UnityEngine.TextAnchor.UpperLeft);
			//戦闘数 ("Numero di battaglie")
            ValteRio2DManager.drawText("戰鬥數: " + m_battle_num.ToString(), this.m_pos.x + (float)a, this.m_pos.y + 45f, 0f, UnityEngine.Color.white, 12f, 12f, UnityEngine.TextAnchor.UpperLeft);
			//撃倒数 ("Nemici sconfitti")
            ValteRio2DManager.drawText("擊倒敵: " + m_break_num.ToString(), this.m_pos.x + (float)a + 245f, this.m_pos.y + 45f, 0f, UnityEngine.Color.white, 12f, 12f, UnityEngine.TextAnchor.UpperLeft);
        }
    }

    public void draw3() {
        if (this.m_base != null) {
            // Mode 3 pins the offset at 820, the keyframe value that moveset uses, whatever state
            // the animation is in.
            if (this.m_move_mode == 3) {
                this.m_effect_pos.m_pos.@set(820f, 0f, 0f);
            }
            // Unlike the other draw methods, draw3 repositions and updates m_base on every call,
            // so the background follows the offset.
            this.m_base.m_pos.Set(this.m_pos.x + this.m_effect_pos.m_pos.x, this.m_pos.y, 0f);
            this.m_base.Update();
            this.m_base.Draw();
            int a = 0;
            if (this.m_thumbnail != null) {
                this.m_thumbnail.m_pos = new UnityEngine.Vector2(this.m_pos.x + 6f + this.m_effect_pos.m_pos.x, this.m_pos.y + 6f);
                this.m_thumbnail.draw();
                this.m_thumbnail.drawIcon();
                a = 6 + (m_ship ? 176 : 88) + 10;
            }
            ValteRio2DManager.drawText(m_info.m_name, this.m_pos.x + (float)a + 10f + this.m_effect_pos.m_pos.x, this.m_pos.y + 16f, 0f, UnityEngine.Color.white, 12f, 12f, UnityEngine.TextAnchor.UpperLeft);
            if (m_info.m_mvp) {
                // The MVP sprite is built on the first draw3 call that sees m_mvp; both branches
                // then position it at a + 400 past the card's x, update it and draw it.
                if (m_mvp_anim == null) {
                    m_mvp_anim = new SpriteAnimeObject();
                    m_mvp_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
                    m_mvp_anim.ChangeSeq(8);
                    m_mvp_anim.m_pos = new UnityEngine.Vector3(this.m_pos.x + (float)a + 400f + this.m_effect_pos.m_pos.x, this.m_pos.y + 10f, 0f);
                    m_mvp_anim.Update();
                    m_mvp_anim.Draw();
                } else {
                    m_mvp_anim.m_pos = new UnityEngine.Vector3(this.m_pos.x + (float)a + 400f + this.m_effect_pos.m_pos.x, this.m_pos.y + 10f, 0f);
                    m_mvp_anim.Update();
                    m_mvp_anim.Draw();
                }
            }
			//戦闘数 ("Numero di battaglie")
            ValteRio2DManager.drawText("戰鬥數: " + m_info.m_battle_num.ToString(), this.m_pos.x + (float)a + this.m_effect_pos.m_pos.x, this.m_pos.y + 45f, 0f, UnityEngine.Color.white, 12f, 12f, UnityEngine.TextAnchor.UpperLeft);
        }
    }

    public void draw4() {
        if (this.m_base != null) {
            this.m_base.Draw();
            int a = 0;
            if (this.m_thumbnail != null) {
                this.m_thumbnail.m_pos = new UnityEngine.Vector2(this.m_pos.x + 6f, this.m_pos.y + 6f);
                this.m_thumbnail.draw();
                this.m_thumbnail.drawIcon();
                a = 6 + (m_ship ? 176 : 88) + 10;
            }
            ValteRio2DManager.drawText(m_name, this.m_pos.x + (float)a + 10f, this.m_pos.y + 16f, 0f, UnityEngine.Color.white, 12f, 12f, UnityEngine.TextAnchor.UpperLeft);
			//階級 ("Classe")
            ValteRio2DManager.drawText("階級: " + ColosseumParam.getClassName(m_colosseum_level), this.m_pos.x + (float)a, this.m_pos.y + 45f, 0f, UnityEngine.Color.white, 12f, 12f, UnityEngine.TextAnchor.UpperLeft);
			//撃倒数 ("Nemici sconfitti")
            ValteRio2DManager.drawText("擊倒數: " + m_break_num.ToString(), this.m_pos.x + (float)a + 245f, this.m_pos.y + 45f, 0f, UnityEngine.Color.white, 12f, 12f, UnityEngine.TextAnchor.UpperLeft);
        }
    }

    public byte getMoveMode() {
        return this.m_move_mode;
    }

    public void setMoveMode(byte mode) {
        this.m_move_mode = mode;
    }

    /// <summary>
    /// Queues a translation that starts at (x, y, 0) with a keyframe of (820, 0, 0) at frame 20
    /// (0x14). It then sets mode 1 for move and clears the sound flag so the chosen sound plays
    /// once again.
    /// </summary>
    public void moveset(float x, float y, byte play_se_no = 0) {
        this.setAnimetionObject_pos(x, y, 0f, 0x14, 820f, 0f, 0f);
        this.m_move_mode = 1;
        this.m_play_se_falg = false;
        this.m_play_se_no = play_se_no;
    }

    /// <summary>
    /// Call once per frame after moveset. Returns true only in mode 2: on the call that sees the
    /// animation end it sets mode 2 but still returns false, so callers see completion one call
    /// later. Mode 0 returns false without updating anything.
    /// </summary>
    public bool move() {
        if (this.m_move_mode == 0) {
            return false;
        } else if (this.m_move_mode == 2) {
            return true;
        } else {
            this.m_animManager.update();
            if (this.m_animManager.isAllEnd()) {
                this.m_move_mode = 2;
            }
            // The sound starts on the first call after moveset, not when the animation ends.
            if (!this.m_play_se_falg) {
                if (this.m_play_se_no != 0) {
                    ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath((int) this.m_play_se_no), 0);
                }
                this.m_play_se_falg = true;
            }
            return false;
        }
    }

    private void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez) {
        ValteRioAnimetionObject obj = new ValteRioAnimetionObject(new ValteRio.Math.Vector4(px, py, pz, 1f), new ValteRio.Math.Vector4(0f, 0f, 0f, 0f), new ValteRio.Math.Vector4(1f, 1f, 1f, 1f), new ValteRio.Math.Vector4(0.5f, 0.5f, 0.5f, 1f));
        obj.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new ValteRio.Math.Vector4(ex, ey, ez, 0f)));
        // This link feeds the animated vector into TransObject.updateAnim and so into the offset
        // that draw3 applies.
        obj.m_linkObject = this.m_effect_pos;
        obj.isLoop = false;
        this.m_animManager.addObject(new ValteRioAnimObjManager.ListObject(obj, true));
        this.m_animManager.linkUpdate();
    }

    /// <summary>
    /// Plain data holder; the baseInfo constructor copies from one, and draw3 reads that copy.
    /// </summary>
    public class baseInfo {
        public int m_id;
        public short m_level;
        public int m_hp_now;
        public int m_hp_max;
        public int m_damage;
        public int m_battle_num;
        public int m_break_num;
        public bool m_mvp;
        public int chara_id;
        public int chara_lv;
        public string m_name = string.Empty;
    }

    public class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface {
        public ValteRio.Math.Vector3 m_pos = default(ValteRio.Math.Vector3);
        /// <summary>
        /// Interface callback that stores the vector the animation object reports at index 0; draw3
        /// reads its x through m_effect_pos.
        /// </summary>
        public void updateAnim(ValteRioAnimetionObject obj) {
            this.m_pos = obj.getValteRioVector3(0);
        }
    }

    public delegate void TouchCallBack(bool bl);
}
