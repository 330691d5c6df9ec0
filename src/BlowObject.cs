/*
 * Area effect tied to a unit. It charges while enemies are inside its area, then plays an
 * animation, and when the animation ends it knocks back, and may damage, every enemy in range. Its
 * parameters come from a CSV table loaded once by loadDatabase and read by createObject(int).
 * update is meant to run each frame, and draw renders only while the effect is active.
 */
using UnityEngine;
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;
using Vector2 = ValteRio.Math.Vector2;
//障害物クラス
public class BlowObject {

    float m_area;      //影響エリア　攻撃範囲
    float m_frame;     //発生時間
    float m_dmage;    //ダメージ
    float m_power;    //衝撃
    float m_time;      //経過時間
    bool m_active;     //動いているか
    SpriteAnimeObject m_anim;

    /// <summary>
    /// Shared by every instance. It stays null until loadDatabase finds the file, and
    /// createObject(int) returns null while it is null.
    /// </summary>
    static CSVReader2 ms_database = null;

    //障害物を作る前に障害物データを開いておく
    public static BlowObject createObject(float r,float f,float d,float p,SpriteAnimeObject anim) {
      return new BlowObject(){m_area=r,m_frame=f,m_dmage=d,m_power=p,m_anim=anim};
    }
    public static BlowObject createObject(int id) {
        if(id<=0)return null;

        if(ms_database == null) {
            ValteRioDebugLogSystem.debugLog("no db");
            return null;
        }

        // Column 0 holds the ID. Columns 1 to 5 hold area, frame count, damage, power and the
        // animation file number, matching the reader functions in loadDatabase.
        int index = ms_database.searchItemIndex(0,id,(a,b)=>{return (int)a==(int)b;});
        if(index>0) {
            SpriteAnimeObject obj = new SpriteAnimeObject();
            // The file number is padded to four digits, so 12 becomes "0012_a.bytes".
            obj.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "attack/"+string.Format("{0:0000}",(int)ms_database.getItem<int>(index,5))+"_a.bytes");
            obj.ChangeSeq(0);
            return createObject(ms_database.getItem<float>(index,1),ms_database.getItem<int>(index,2),ms_database.getItem<float>(index,3),ms_database.getItem<float>(index,4),obj);
        }
        return null;
    }
    public static void loadDatabase(string path) {
        if(!FileLoader.isFileInArchive(path))return;//ファイルがない

        ms_database = new CSVReader2();
        byte[] data = FileLoader.load(path);
        ms_database.createItem(data,new CSVReader2.createFunc[]{
            CSVReader2.func_int
            ,CSVReader2.func_float
            ,CSVReader2.func_int
            ,CSVReader2.func_float
            ,CSVReader2.func_float
            ,CSVReader2.func_int});
    }
    public static void deleteDatabase() {
        if(ms_database!=null) {
            ms_database = null;//もうなくなちゃった
        }
    }
    public bool isActive() {
        //稼働
        return m_active;
    }
    public void update(BattleUnit unit) {
        // A unit at zero HP stops the effect at once, without resetting m_time.
        if(unit.m_nowHP<=0) {
            m_active = false;
            return;
        }
        // While idle, m_time counts only the updates in which at least one live, non-repairing
        // enemy is within m_area. Once it reaches m_frame, it resets to 0 and the effect
        // activates.
        if(!m_active) {
            //待機中
            if(m_time>=m_frame) {
                m_time = 0;
                m_active = true;
            } else {
                //範囲の敵がいるか探す
                List<BattleUnit> Units = BattleScene.getUnitManager().getTargets(unit.m_army);
                for(int i=0;i<Units.Count;i++) {
                    //死んでるて修理中だったら考えない
                    if(Units[i].m_nowHP<=0 || Units[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)continue;
                    if(BattleMath.getUnitToUnitRange(unit,Units[i])>m_area)continue;

                    m_time++;
                    break;
                }
            }
        } else {
            m_anim.Update();
            // Effects are applied once, when the animation finishes. The sequence is rewound so
            // the next activation starts from its beginning.
            if(m_anim.isEnd()) {
                m_active = false;
                m_anim.ChangeSeq(0);//最初に戻しておく

                //範囲の敵がいるか探す
                List<BattleUnit> Units = BattleScene.getUnitManager().getTargets(unit.m_army);
                // Each live, non-repairing enemy within m_area is pushed with m_power along the
                // direction from this unit to it. Damage is dealt only when m_dmage is positive
                // and BattleMath.isHit succeeds, so a target that is missed is still pushed.
                for(int i=0;i<Units.Count;i++) {
                    //死んでるて修理中だったら考えない
                    if(Units[i].m_nowHP<=0 || Units[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)continue;
                    if(BattleMath.getUnitToUnitRange(unit,Units[i])>m_area)continue;

                    //吹き飛ばす
                    Units[i].addMoveHitPower(m_power,Vector2.normal(Units[i].m_pos - unit.m_pos));
                    if(m_dmage>0){
                        //ダメージ
                        bool skillAll = BattleScene.getSkillAllRange();
                        if(BattleMath.isHit(unit,Units[i],1,0,0)) {
                            DamageObject obj = new DamageObject(unit,Units[i],m_dmage,null,false);
                            obj.attackHitAction(Units[i], 0);
                        }
                    }
                }
            }
        }
    }
    public void draw(BattleUnit unit) {
        if(m_active) {
            m_anim.Draw(Matrix44.createTranslate(unit.m_pos.x,unit.m_pos.y,-1));
        }
    }
}
