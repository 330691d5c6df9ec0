/*
 * Destructible container unit that stays hidden until a living player unit comes within 90 units,
 * then appears with a sound and an effect. It holds one content object chosen by a constructor
 * code. It records the unit that reports to it after its HP reached zero, and dedCheck runs the
 * content once with that unit. The content classes shown heal the breaker, heal all player units,
 * or add capital.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ValteRio;
using ValteRio.Math;
using BattleContents;
using Vector2 = ValteRio.Math.Vector2;
using BattleContents;

///<summary>
///コンテナ
///</summary>
public class ContainerUnit : BattleUnit {

    bool m_guideFlag=false;
    ContainerContentsBase m_content;
    BattleUnit m_breaker;//破壊したユニット

    public bool m_hide = true;//表示状態

    /// <summary>
    /// p selects the content: 0 heals the breaker, 1 heals all player units, 2 adds capital, and 3
    /// and 4 create skill gauge and ticket contents. Any other value leaves no content, and
    /// dedCheck then only runs the base handling.
    /// </summary>
    public ContainerUnit(UnitManager manager,MachineParameter param, bool hit,int p) : base(manager,param,hit){
        switch(p){
            case 0:
            m_content = new Contents_UnitHP();
            break;
            case 1:
            m_content = new Contents_AllUnitHP();
            break;
            case 2:
            m_content = new Contents_Capital();
            break;
            case 3:
            m_content = new Contents_SkillGauge();
            break;
            case 4:
            m_content = new Contents_Ticket();
            break;
        }
    }

    ///<summary>
    ///評価を更新
    ///</summary>
    public override void checkTarget(BattleUnit unit) {
        //評価は変わらない
        if(m_breaker==null && m_nowHP==0){
            // Only the first unit reported once HP is zero is kept as the breaker. It stays null
            // if no call arrives in that state.
            m_breaker = unit;
        }
    }

    ///<summary>
    ///コンテナかどうか
    ///</summary>
    public override bool isContainer() {
        //対象です
        return true;
    }
    ///<summary>
    ///DEDループ
    ///</summary>
    public override void dedCheck() {
        // m_guideFlag makes the content run only once, and the content is dropped after use. The
        // base death handling still runs on every call.
        if(m_nowHP==0 && !m_guideFlag){
            if(m_content!=null){
                m_content.exec(m_manager,m_breaker);
	        }
            m_content = null;
	        m_guideFlag = true;//コンテンツ起動済みと示す
        }
        base.dedCheck();
    }
    ///<summary>
    ///ダイヤグラム表示
    ///</summary>
    public override void draw() {
        // All the draw overrides return early while the container is hidden, so nothing of it is
        // drawn.
        if(m_hide) {return;}
        base.draw();
    }
    ///<summary>
    ///射線ダイヤグラム表示
    ///</summary>
	public override void drawCircle() {
        if(m_hide) {return;}
        base.drawCircle();
	}
    ///<summary>
    ///射線ダイヤグラム深度表示
    ///</summary>
    public override void drawCircleDepth() {
        if(m_hide) {return;}
        base.drawCircleDepth();
    }
    ///<summary>
    ///HPの描画
    ///</summary>
    public override void drawLife() {
        if(m_hide) {return;}
        base.drawLife();
    }
    ///<summary>
    ///アイコンの描画
    ///</summary>
    public override void drawIcon() {
        if(m_hide) {return;}
        base.drawIcon();
    }
    ///<summary>
    ///移動制御
    ///</summary>
    public override void moveUpdate() {
        // Damage flash values decay by 4 and by 1 per update, never below 0, even while hidden.
        // The base movement update is not run.
        m_damageColor = Common.MAX(0,m_damageColor-4);
	    m_damageIndex = Common.MAX(0,m_damageIndex - 1);

        //表示してる場合はなにもしない
        if(!m_hide)return;

        //近くの敵ユニットがいたら表示する
        List<BattleUnit> units = m_manager.m_playerUnits;
        // Dead, zero-HP and repairing player units are ignored. The first remaining unit within a
        // distance of 90 reveals the container, and the sound plays only if its file is in the
        // archive.
        foreach(BattleUnit unit in units) {
            if(unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || unit.m_nowHP<=0 || unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) {
                continue;
            } else {
                if(Vector2.lenght(unit.m_pos-m_pos)<=90) {
                    //現れる
                    if(FileLoader.isFileInArchive(GameParameter.createSePath(8)))
                    ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(8),0);
		            BattleScene.addBattleObject(EffectObject.createObject(GameResourcesRoot.EFFECT_PATH + "001/mfx_001_a.bytes",m_pos));
                    m_hide = false;
                    return;
                }
            }
        }
    }
}

///<summary>
///コンテナの中身
///</summary>
class ContainerContentsBase {
    ///<summary>
    ///コンテンツの実行
    ///</summary>
    public virtual void exec(UnitManager manager,BattleUnit unit) {
    }
}
///<summary>
///コンテンツ（修理アイテム）
///</summary>
class Contents_UnitHP : ContainerContentsBase {
    public Contents_UnitHP() {
    }
    ///<summary>
    ///コンテンツの実行
    ///</summary>
    public override void exec(UnitManager manager,BattleUnit unit) {
        // With no recorded breaker, nothing is healed or announced.
        if(unit==null) {
            return;
        }

        // Adds the full machine HP to the current HP and passes the sum through Common.CLAMP with
        // the max HP and 0. The guide message announces a full recovery.
        unit.m_nowHP = Common.CLAMP(unit.m_machine.getHP(),0,unit.m_nowHP+(int)(unit.m_machine.getHP()*1));
        BattleScene.addGuideMessage("寶箱破壊：獲得修復配件（個別）！ＨＰ100％回復。");

		BattleScene.getEffectObjManager().add(RepairEffectObject.createObject(unit));
    }
}
///<summary>
///コンテンツ（修理アイテム）
///</summary>
class Contents_AllUnitHP : ContainerContentsBase {
    public Contents_AllUnitHP() {
    }
    ///<summary>
    ///コンテンツの実行
    ///</summary>
    public override void exec(UnitManager manager,BattleUnit unit) {

        List<BattleUnit> units = manager.getArrys(UnitManager.ARMY_TYPE_PLAYER);
        for(int i=0;i<units.Count;i++) {
            if(units[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || units[i].m_nowHP == 0) {
                continue;
            } else {
                // Example: a unit with max HP 1000 and 700 left gets 700+500 = 1200 before
                // Common.CLAMP with its max HP. Dead and zero-HP units are skipped and get no
                // repair effect.
                units[i].m_nowHP = Common.CLAMP(units[i].m_machine.getHP(),0,units[i].m_nowHP+(int)(units[i].m_machine.getHP()*0.5f));
                BattleScene.getEffectObjManager().add(RepairEffectObject.createObject(units[i]));
            }
        }
        BattleScene.addGuideMessage("寶箱破壊：獲得修復配件（全體）！我方全機回復ＨＰ50％。");

    }
}
///<summary>
///コンテンツ（キャピタル）
///</summary>
class Contents_Capital: ContainerContentsBase {
    int cap;
    public Contents_Capital() {
        // The amount is fixed when the content is created. If GameParameter.getRandum returns 3,
        // cap is 400.
        cap = 100+100*GameParameter.getRandum(10);
    }
    ///<summary>
    ///コンテンツの実行
    ///</summary>
    public override void exec(UnitManager manager,BattleUnit unit) {
        // The unit argument is not used here. The amount goes to BattleChecker.addCapital and is
        // shown in the guide message.
        BattleChecker.addCapital(cap);
        BattleScene.addGuideMessage("寶箱破壊："+cap.ToString()+"ＣＡＰＩＴＡＬ獲得！");
    }
}
