/*
 * Shows a character's skill bonuses as text in a window panel that slides in from the left. The
 * constructor turns a CharacterSkill into text lines through skillSetup, joins them into m_text,
 * sizes the ValteRioWindowFrame with frame_main and frame_draw as its callbacks, then builds
 * move_anim over m_base. Each tick, main advances move_anim, m_base and the frame, and draw
 * renders m_base and then the frame. endMode and changeMode replay the slide in reverse, and
 * endModeEnd and changeModeEnd report when that reverse slide has finished.
 */
using System.Collections.Generic;

public class SkillConbiObject2
{
    public bool m_isEnd = false;
    public bool m_end_mode = false;
    public bool m_change_mode = false;
    /// <summary>
    /// Cleared by changeModeEnd once the reverse slide for a mode change completes.
    /// </summary>
    public bool m_active;

    public ValteRio_TransAnimeObject move_anim;
    public ValteRio_AnimeObject move = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "", new UnityEngine.Color(1, 1, 1, 1), 0, 1, true);
    List<string> m_skill = new List<string>();
    string m_text = string.Empty;
    /// <summary>
    /// Given to move_anim; draw also uses its x position to place the text frame.
    /// </summary>
    ValteRio_AnimeObject m_base = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1, 1, 1), 0,
                        "menu/data/anim/jouken2.bytes", new UnityEngine.Color(1, 1, 1, 1), 17, 1, true);
    ValteRioWindowFrame frame = new ValteRioWindowFrame();

    public SkillConbiObject2(CharacterSkill units)
    {
        // skillSetup returns null for a null argument, and the loop below reads Count, so units
        // must not be null.
        m_skill = skillSetup(units);

        m_text = string.Empty;
        // Every line, including the last, ends with a newline.
        for (int i = 0; i < m_skill.Count; i++)
        {
            m_text = m_text + m_skill[i] + "\n";
        }

        // The last size argument grows by 20 per line above a floor of 270, so 20 lines give 400
        // and 10 lines stay at 270. Two-line skills count twice here because each row is a
        // separate entry.
        frame.setWindowSize(475, 270, 475, ValteRio.Math.Common.MAX(270, m_skill.Count * 20));
        // The frame calls frame_draw with its scroll vector, which is how the text gets drawn.
        frame.addObject(new ValteRioCallBackObject(new ValteRioCallBackObject.MainCallBack(frame_main), new ValteRioCallBackObject.DrawCallBack(frame_draw)));
        frame.m_pos.set(120, 120, 0);
        frame.drawScrollBerHeight = false;
        frame.drawScrollBerWidth = false;
        frame.drawBackSprite = false;

        // Key times 0 and 30 take the x position from -720 to 0 in Normal play, which is the
        // slide-in.
        move_anim = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1, m_base, 0,
            new float[] { 0, 30 }, new UnityEngine.Vector3[] { 
                new UnityEngine.Vector3(-720, 0, 0), new UnityEngine.Vector3(0, 0, 0)
            });
        move_anim.update();
        
    }

    public void endMode()
    {
        // Reverse play with end cleared runs the same keys back from 0 to -720. m_end_mode lets
        // endModeEnd tell this finish apart from the end of the slide-in.
        move_anim.mode = (int)ValteRio_Animetion.PlayType.Revers; ;
        move_anim.end = false;
        m_end_mode = true;

    }
    public bool endModeEnd()
    {

        // m_end_mode is never cleared, so this keeps returning true once the reverse slide has
        // ended.
        if (m_end_mode && move_anim.isEnd()) return true;
        return false;
    }

    public bool isInput()
    {
        // True whenever move_anim reports ended: after the slide-in, and again after any reverse
        // slide.
        if (move_anim.isEnd()) return true;
        return false;
    }

    public bool isEnd() { return m_isEnd; }

    public void main(ValteRioInput input)
    {
        move_anim.update();
        // m_base gets null input; only the frame receives the caller's input.
        m_base.main(null);
        frame.main(input);
    }
    // 表示
    public void draw()
    {
        // Saves the global draw offset and sets it to the camera's y alone. It is restored at the
        // end so later drawing keeps the old offset.
        ValteRio.Math.Vector3 tempOffset = new ValteRio.Math.Vector3(ValteRio2DManager.m_drawOffset);
        ValteRio2DManager.m_drawOffset.set(0, ValteRioSceneManager.getCameraOffset().y, 0);
        m_base.draw();
        // Keeps the frame 120 units right of m_base's current x so it moves with the slide; m_base
        // at -720 puts the frame at -600.
        frame.m_pos.set(120 + m_base.pos.x, 120, 0);
        frame.draw();
        ValteRio2DManager.m_drawOffset.set(tempOffset.x, tempOffset.y, tempOffset.z);
    }

    public int frame_main(ValteRioInput input)
    {
        // Always returns 0.
        return 0;
    }

    public void frame_draw(ValteRio.Math.Vector3 scroll)
    {
        // The y position starts at 125, subtracts both the scroll argument and frame.m_scroll.y,
        // then adds the camera's y offset. With no scroll and no offset the text sits at y 125.
        ValteRio2DManager.drawText(
            m_text,
            0,
            ((125 - scroll.y) + ValteRioSceneManager.getCameraOffset().y-frame.m_scroll.y),
            1, UnityEngine.Color.white, 9, 9, UnityEngine.TextAnchor.UpperLeft);
    }

    //---------------------------------[]----------------------------------
    //
    //　機能：次のプログラムへ
    //
    //　メモ：なし
    //
    //---------------------------------[]----------------------------------
    public void changeMode()
    {
        // The same reverse slide as endMode, but flagged through m_change_mode so that
        // changeModeEnd can reset state.
        move_anim.mode = (int)ValteRio_Animetion.PlayType.Revers;
        move_anim.end = false;
        m_change_mode = true;
    }

    //---------------------------------[]----------------------------------
    //
    //　機能：末端モードストップ確認
    //
    //　メモ：なし
    //
    //---------------------------------[]----------------------------------
    public bool changeModeEnd()
    {
        // Unlike endModeEnd, this clears m_change_mode and m_active, so it returns true only once
        // per changeMode.
        if (m_change_mode && move_anim.isEnd()) 
        {
            m_active = false;
            m_change_mode = false;
            ValteRioDebugLogSystem.debugLog("畫面切換結束！！！");
            return true;
        }

        return false;
    }

    /// <summary>
    /// データ化して、テープ配列で戻り値を返す
    /// </summary>
    /// <param name="chara">解析したいデータ</param>
    /// <returns></returns>
    List<string> skillSetup(CharacterSkill chara)
    {
        // A null argument returns null, not an empty list.
        if (chara == null) return null;

        List<string> skillView = new List<string>();

        CharacterSkill temp = new CharacterSkill();

        temp = chara;

        // Each check that passes adds its line in the fixed order of these checks. Most test for a
        // value above 0, so zero or negative values add nothing; the defence reductions and
        // multipliers further down use other thresholds.
        if (temp.c_critical > 0)
        {
            string ctr_text = "Critical";
            ctr_text = "Critical發生機率＋" + temp.c_critical + "％";
            skillView.Add(ctr_text);
        }

        if (temp.c_power > 0)
        {
            string attack_text = "近／攻擊";
            attack_text = "角色的近／攻擊＋" + temp.c_power;
            skillView.Add(attack_text);
        }

        if (temp.m_power > 0)
        {
            string attack_text = "中／攻擊";
            attack_text = "角色的中／攻擊＋" + temp.m_power;
            skillView.Add(attack_text);
        }

        if (temp.l_power > 0)
        {
            string attack_text = "遠／攻擊";
            attack_text = "角色的遠／攻擊＋" + temp.l_power;
            skillView.Add(attack_text);
        }

        if (temp.defense > 0)
        {
            string def_text = "防禦";
            def_text = "角色的防禦＋" + temp.defense;
            skillView.Add(def_text);

        }

        if (temp.response > 0)
        {
            string res_text = "反應";
            res_text = "角色的反應＋" + temp.response;
            skillView.Add(res_text);
        }

        if (temp.wake > 0)
        {
            string wake_text = "覺醒";
            wake_text = "角色的覺醒＋" + temp.wake;
            skillView.Add(wake_text);
        }

        if (temp.wake_attack>0)
        {
            string wake_text = "覺醒";
            wake_text = "覺醒値需要ＭＳ的攻擊＋" + temp.wake_attack;
            skillView.Add(wake_text);
        }

        if (temp.hp > 0)
        {
            string hp_text = "ＨＰ回復";
            // hp is a fraction shown as a rounded percent. 0.3 gives 30, and 0.125 gives 12
            // because Math.Round sends halves to the even neighbour.
            hp_text = "ＨＰ" + (int)System.Math.Round(100*temp.hp) + "％回復";
            skillView.Add(hp_text);
        }

        if (temp.ship > 0)
        {
            string ship_text = "操艦";
            ship_text = "戰艦的命中／迴避率＋" + temp.ship + "％";
            skillView.Add(ship_text);
        }

        if (temp.ship_speed > 0)
        {
            string ship_text = "操艦";
            // The value is cast to int first, dropping fractions, and then passed to CLAMP with 4
            // and 0.
            ship_text = "戰艦的速度＋" + ValteRio.Math.Common.CLAMP(4, 0, (int)temp.ship_speed);
            skillView.Add(ship_text);
        }

        if (temp.morale > 0)
        {
            string mora_text = "士氣";

            // Uses the same truncate-then-CLAMP pattern with 8 and 0; speed_up below does the
            // same, and battle_time uses 4.
            mora_text = "機體" + ValteRio.Math.Common.CLAMP(8, 0, (int)temp.morale) + "隻超強氣";
            skillView.Add(mora_text);
        }

        if (temp.speed_up > 0)
        {
            string def_text = "加速";
            def_text = "ＭＳ" + ValteRio.Math.Common.CLAMP(8, 0, (int)temp.speed_up) + "隻速度＋２";
            skillView.Add(def_text);

        }

        if (temp.g_battle > 0)
        {
            string info_text = "地上戰";
            info_text = "角色的全部攻擊＋" + temp.g_battle + " ※地上限定";
            skillView.Add(info_text);
        }


        if (temp.s_battle > 0)
        {
            string info_text = "宇宙戰";
            info_text = "角色的全部攻擊＋" + temp.s_battle + " ※宇宙限定";
            skillView.Add(info_text);
        }


        if (temp.w_battle > 0)
        {
            string info_text = "水中戰";
            info_text = "角色的全部攻擊＋" + temp.w_battle + " ※水中限定";
            skillView.Add(info_text);
        }


        if (temp.a_battle > 0)
        {
            string info_text = "整體";
            info_text = "角色的全部攻擊＋" + temp.a_battle + "";
            skillView.Add(info_text);
        }


        if (temp.special > 0)
        {
            string info_text = "特別";
            info_text = "角色的全部能力＋" + temp.special;
            skillView.Add(info_text);
        }

        if (temp.stemi_close > 0)
        {
            string limit_text = "近／捨身";
            limit_text = "角色的近／攻擊＋" + temp.stemi_close;
            skillView.Add(limit_text);
        }

        if (temp.stemi_middle > 0)
        {
            string limit_text = "中／捨身";
            limit_text = "角色的中／攻擊＋" + temp.stemi_middle;
            skillView.Add(limit_text);
        }

        if (temp.stemi_fer > 0)
        {
            string limit_text = "遠／捨身";
            limit_text = "角色的遠／攻擊＋" + temp.stemi_fer;
            skillView.Add(limit_text);
        }

        if (temp.ship_battle > 0)
        {
            string info_text = "艦砲射撃";
            info_text = "戰艦的攻擊＋" + temp.ship_battle;
            skillView.Add(info_text);
        }

        if (temp.long_battle > 0)
        {
            string info_text = "徹底抗戰";
            info_text = "技能組合時間＋" + temp.long_battle + "秒";
            skillView.Add(info_text);
        }

        // Defence reductions test != 0 and show the absolute value after the dash, so -5 and 5
        // both display as 5.
        if (temp.cc_defence != 0)
        {
            string limit_text = "近距離的防禦力低下";
            limit_text = "近距離角色的防禦力ー" + ValteRio.Math.Common.ABS( (int)temp.cc_defence);
            skillView.Add(limit_text);
        }


        if (temp.cm_defence != 0)
        {
            string limit_text = "中距離的防禦力低下";
            limit_text = "中距離角色的防禦力ー" + ValteRio.Math.Common.ABS( (int)temp.cm_defence);
            skillView.Add(limit_text);
        }


        if (temp.cf_defence != 0)
        {
            string limit_text = "遠距離距離的防禦力低下";
            limit_text = "遠距離角色的防禦力ー" + ValteRio.Math.Common.ABS( (int)temp.cf_defence);
            skillView.Add(limit_text);
        }

        if (temp.battle_time > 0)
        {
            string info_text = "戰鬥時間延長";
            info_text = "戰鬥時間＋" + ValteRio.Math.Common.CLAMP(4, 0, (int)temp.battle_time) + "秒";
            skillView.Add(info_text);
        }

        if (temp.sq_close > 0)
        {
            string info_text = string.Empty;
            // The line shows both the special and the normal bonus, but only sq_close decides
            // whether it appears; the M and L lines below work the same way.
            info_text = "Ｓ機體（付特效）攻擊上升＋" + temp.sq_close + " （一般＋" + temp.sq_close_normal + "）";
            skillView.Add(info_text);
        }
        
        if (temp.sq_middle > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｍ機體（付特效）攻擊上升＋" + temp.sq_middle + " （一般＋" + temp.sq_middle_normal + "）";
            skillView.Add(info_text);
        }
        
        if (temp.sq_fer > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｌ機體（付特效）攻擊上升＋" + temp.sq_fer + " （一般＋" + temp.sq_fer_normal + "）";
            skillView.Add(info_text);
        }

        if (temp.def_shock > 0)
        {
            string info_text = string.Empty;
            info_text = "「衝撃波」" + temp.def_shock + "％進行突破";
            skillView.Add(info_text);
        }

        if (temp.s_boost > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｓ機體的Ｌｖ＋" + temp.s_boost;
            skillView.Add(info_text);
        }

        if (temp.m_boost > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｍ機體的Ｌｖ＋" + temp.m_boost;
            skillView.Add(info_text);
        }

        if (temp.l_boost > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｌ機體的Ｌｖ＋" + temp.l_boost;
            skillView.Add(info_text);
        }

        if (temp.full_boost > 0)
        {
            string info_text = string.Empty;
            info_text = "機體的Ｌｖ＋" + temp.full_boost;
            skillView.Add(info_text);
        }

        if (temp.chara_boost > 0)
        {
            string info_text = string.Empty;
            // Only chara_boost gates this line; chara_boost_normal is shown first and chara_boost
            // second.
            info_text = "角色Ｌｖ＋" + temp.chara_boost_normal + " 限界Ｌｖ時＋" + temp.chara_boost;
            skillView.Add(info_text);
        }

        if (temp.add_sl_power > 0)
        {
            string info_text = string.Empty;
            info_text = "近／隊長 近／攻擊 ＋" + temp.add_sl_power;
            skillView.Add(info_text);

        }

        if (temp.add_ml_power > 0)
        {
            string info_text = string.Empty;
            info_text = "中／隊長 中／攻擊 ＋" + temp.add_ml_power;
            skillView.Add(info_text);

        }

        if (temp.add_ll_power > 0)
        {
            string info_text = string.Empty;
            info_text = "遠／隊長 遠／攻擊 ＋" + temp.add_ll_power;
            skillView.Add(info_text);

        }

        if (temp.shot_hit_add > 0)
        {
            string info_text = string.Empty;
            info_text = "實體彈／光束的命中率＋" + temp.shot_hit_add;
            skillView.Add(info_text);

        }

        if (temp.shot_cli_add > 0)
        {
            string info_text = string.Empty;
            info_text = "實體彈／光束的Critical＋" + temp.shot_cli_add;
            skillView.Add(info_text);

        }

        if (temp.combi_s_all > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｓ／連携攻擊 近距離ＭＳ的攻擊＋" + temp.combi_s_all;
            skillView.Add(info_text);

        }

        if (temp.combi_m_all > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｍ／連携攻擊 中距離ＭＳ的攻擊＋" + temp.combi_m_all;
            skillView.Add(info_text);

        }

        if (temp.combi_l_all > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｌ／連携攻擊 遠距離ＭＳ的攻擊＋" + temp.combi_l_all;
            skillView.Add(info_text);

        }
        
        if (temp.combi_def_s_all > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｓ／連携防禦 近距離ＭＳ的防禦跟反應＋" + temp.combi_def_s_all;
            skillView.Add(info_text);

        }

        if (temp.combi_def_m_all > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｍ／連携防禦 中距離ＭＳ的防禦跟反應＋" + temp.combi_def_m_all;
            skillView.Add(info_text);

        }

        if (temp.combi_def_l_all > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｌ／連携防禦 遠距離ＭＳ的防禦跟反應＋" + temp.combi_def_l_all;
            skillView.Add(info_text);

        }

        if (temp.ship_support_add > 0)
        {
            string info_text = string.Empty;
            info_text = "戰艦/支援攻擊 ＭＳ的攻擊＋" + temp.ship_support_add;
            skillView.Add(info_text);

        }

        // Logs the raw three_way value on every call, whether or not its line is added.
        ValteRioDebugLogSystem.debugLog("temp.three_way " + temp.three_way);
        // three_way and three_way_dis are multipliers. Only values above 1 add a line, shown as
        // the rounded percent above 1, so 1.25 shows 25.
        if (temp.three_way > 1)
        {

            // Logs the same percent computed two ways, each shown raw and floored.
            ValteRioDebugLogSystem.debugLog("data: \n" + ((temp.three_way - 1) * 100) +
                "\n" + System.Math.Floor((temp.three_way - 1) * 100) + 
                "\n" + (temp.three_way * 100 - 100) +
                "\n" + System.Math.Floor(temp.three_way * 100 - 100));
            string info_text = string.Empty;
            info_text = "互剋有利的情況 給予傷害＋" + System.Math.Round((temp.three_way - 1) * 100) + "％";
            ValteRioDebugLogSystem.debugLog(info_text);
            skillView.Add(info_text);

        }

        if (temp.three_way_dis > 1)
        {
            string info_text = string.Empty;
            info_text = "互剋不利的情況 接受傷害＋" + System.Math.Round((temp.three_way_dis - 1) * 100) + "％";
            skillView.Add(info_text);

        }

        // Some skills add two entries, and the second starts with a full-width space so it reads
        // as a continuation.
        if (temp.three_way_nullity > 0)
        {
            string info_text = string.Empty;
            info_text = "互剋不利的情況的接受傷害跟";
            skillView.Add(info_text);

            info_text = "　命中率的増加調整無效化 " + temp.three_way_nullity + "隻";
            skillView.Add(info_text);

        }

        if (temp.allRange > 0)
        {
            string info_text = string.Empty;
            info_text = "全部距離對應根據「Ｓ、Ｍ、Ｌ」建立互剋優勢";
            skillView.Add(info_text);

            info_text = "　發動率" + temp.allRange + "％";
            skillView.Add(info_text);

        }

        if (temp.pressure > 0)
        {
            string info_text = string.Empty;
            // pressure is truncated to int for display.
            info_text = (int)temp.pressure + "％的機率下ＢＯＳＳ以外敵人５秒間無法行動、";
            skillView.Add(info_text);

            info_text = "　期間命中率１００％";
            skillView.Add(info_text);

        }

        if (temp.close_assist_hit > 0)
        {
            string info_text = string.Empty;
            info_text = "格鬥／光束格鬥的命中率＋" + temp.close_assist_hit + "％";
            skillView.Add(info_text);

        }

        if (temp.close_assist_critical > 0)
        {
            string info_text = string.Empty;
            info_text = "格鬥／光束格鬥Critical發生機率＋" + temp.close_assist_critical + "％";
            skillView.Add(info_text);

        }

        if (temp.feeling_hit > 0)
        {
            string info_text = string.Empty;
            info_text = "特殊光束為必要覺醒４０以上的命中率＋" + temp.feeling_hit + "％";
            skillView.Add(info_text);

        }

        if (temp.feeling_critical > 0)
        {
            string info_text = string.Empty;
            info_text = "特殊光束為必要覺醒４０以上的";
            skillView.Add(info_text);

            info_text = "　Critical發生機率＋" + temp.feeling_critical + "％";
            skillView.Add(info_text);

        }

        if (temp.luck > 0)
        {
            string info_text = string.Empty;
            info_text = "受到擊破判定攻擊時" + temp.luck + "％的機率下";
            skillView.Add(info_text);

            info_text = "　敵的攻擊失誤";
            skillView.Add(info_text);

        }

        if (temp.luck_shot > 0)
        {
            string info_text = string.Empty;
            info_text = "攻擊失誤時、命中率６０％進行再判定、再判定時";
            skillView.Add(info_text);

            info_text = "　Critical發生機率＋１０％　對象機體" + temp.luck_shot + "體";
            skillView.Add(info_text);

        }

        if (temp.enormous > 0)
        {
            string info_text = string.Empty;
            info_text = "覺醒２９以下的角色的全部攻擊力、防禦、反應＋" + temp.enormous;
            skillView.Add(info_text);

        }

        if (temp.fixing_damage_nullity_s > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｓ機體對敵人的固定傷害效果在低機率時無效化";
            skillView.Add(info_text);

        }

        // These multipliers are shown as a truncated percent, so 1.5 gives 50 and 1.259 gives 25.
        // The text has its own newline, so it shows as two rows while counting as one entry.
        if (temp.fixing_damage_par_s > 1)
        {
            string info_text = string.Empty;
            info_text = "Ｓ機體對只能造成固定傷害的敵人\n給予傷害" + (int)((temp.fixing_damage_par_s - 1) * 100) + "％UP";
            skillView.Add(info_text);

        }

        if (temp.fixing_damage_nullity_m > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｍ機體對敵人的固定傷害効果在低機率時無效化";
            skillView.Add(info_text);

        }

        if (temp.fixing_damage_par_m > 1)
        {
            string info_text = string.Empty;
            info_text = "Ｍ機體對只能造成固定傷害的敵人\n給予傷害" + (int)((temp.fixing_damage_par_m - 1) * 100) + "％UP";
            skillView.Add(info_text);

        }

        if (temp.fixing_damage_nullity_l > 0)
        {
            string info_text = string.Empty;
            info_text = "Ｌ機體對敵人的固定傷害効果在低機率時無效化";
            skillView.Add(info_text);

        }

        if (temp.fixing_damage_par_l > 1)
        {
            string info_text = string.Empty;
            info_text = "ＬＭ機體對只能造成固定傷害的敵人\n給予傷害" + (int)((temp.fixing_damage_par_l - 1) * 100) + "％UP";
            skillView.Add(info_text);

        }

        // When no skill qualifies the list is empty, which gives empty text and the 270 minimum
        // height.
        return skillView;
    }
}
