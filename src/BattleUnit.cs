/*
 * Runs one combatant of a real-time battle. update, moveUpdate and updateAnimation are per-frame
 * entry points: update handles status timers, docking, repair and attacking, moveUpdate writes the
 * wanted next position to m_move, and updateAnimation plus the draw methods render the unit. The
 * nested UnitAISystem works only through the unit's public fields, choosing m_target or m_support
 * in updateTarget and a movement action in update. The four mitigation methods spend option-slot
 * charges to reduce damage, unitDamage applies it, and dedCheck turns zero HP into a scripted
 * break wait or a break animation ending in DED. move_obj, m_breakObj and m_icon_obj are never
 * assigned here, so they must be set before animating or drawing.
 */
using System;
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;

/// <summary>
/// A unit constructed with a null manager or parameter keeps every field at its default, and almost
/// every method dereferences m_machine, m_manager or m_weapon, so both constructor arguments are
/// needed for a working unit.
/// </summary>
public class BattleUnit
{
   /// <summary>
   /// RGBA components in the 0..1 range, passed straight to the sprite and line draw calls as color
   /// and alpha.
   /// </summary>
   public class UnitColor
   {
       public float r, g, b, a;
       public UnitColor(float _r, float _g, float _b, float _a) { r=_r; g=_g; b=_b; a=_a; }
   }

   /// <summary>
   /// One running fire animation together with the weapon that started it. m_fireAnims holds these
   /// packs, and m_fireAnimIndexs holds, at the same position, the index of the body sprite part
   /// that anchors the animation, so both lists must always be added to and removed from together.
   /// </summary>
   protected class SpriteAnimeFirePack
   {
       public SpriteAnimeObject anim = null;
       public WeaponInterface weapon = null;
       public bool nomove = false;
       public bool noway = false;
   }

   /// <summary>
   /// Tables shared by every unit; the fields are plain static members, so assigning one changes
   /// behaviour for all units at once.
   /// </summary>
   public static class BattleParameterUtil
   {
       /// <summary>
       /// Values stored in m_state. dedCheck moves a unit at zero HP to DED_ANIM (break animation)
       /// or BREAK_WAIT (scripted break), and DED_ANIM becomes DED once m_breakObj ends; REPAIR
       /// marks a unit docked in a ship's m_repair list.
       /// </summary>
       public static byte UNIT_STATE_NONE = 0;
       public static byte UNIT_STATE_MOVE_POINT = 1;
       public static byte UNIT_STATE_MOVE_ENEMY = 2;
       public static byte UNIT_STATE_BATTLE = 3;
       public static byte UNIT_STATE_DED = 4;
       public static byte UNIT_STATE_RETURN = 5;
       public static byte UNIT_STATE_REPAIR = 6;
       public static byte UNIT_STATE_DED_ANIM = 7;
       public static byte UNIT_STATE_BREAK_WAIT = 8;

       /// <summary>
       /// Compared against GameParameter.WeaponRangeSetting.getBaseAttribute results;
       /// UnitAISystem.update also accepts each value plus 3 as the same category, so 4, 5 and 6
       /// behave like 1, 2 and 3.
       /// </summary>
       public static byte UNIT_BATTLE_TYPE_CLOSE = 1;
       public static byte UNIT_BATTLE_TYPE_MIDDLE = 2;
       public static byte UNIT_BATTLE_TYPE_FAR = 3;

       /// <summary>
       /// Vertical scale of a unit's footprint: the ground ring is drawn getSize() wide and 0.8 of
       /// that high, and every y clamp uses the same factor, so a unit of size 20 keeps 16 units of
       /// margin from the top and bottom map edges.
       /// </summary>
       public static float UNIT_ELLIPSE_PARAM = 0.8f;

       /// <summary>
       /// Indexed by m_army; drawCircle and drawLine swap in entry 3 for the unit whose m_id is 8,
       /// and drawCircle uses entry 4 for a player unit in runaway mode.
       /// </summary>
       public static UnitColor[] ARMY_COLOR = new UnitColor[]
       {
           new UnitColor(0f,0f,1f,1f),
           new UnitColor(1f,0f,0f,1f),
           new UnitColor(0f,1f,0f,1f),
           new UnitColor(0f,1f,1f,1f),
           new UnitColor(1f,1f,0f,1f)
       };

       /// <summary>
       /// Only three entries, read by drawLineAnim with m_army as the index, so an army value above
       /// 2 would go out of range there; the alpha below 1 makes the dashed lines translucent.
       /// </summary>
       public static UnitColor[] ARMY_LINE_COLOR = new UnitColor[]
       {
           new UnitColor(0.125f,0.125f,1f,0.75f),
           new UnitColor(1f,0f,0f,0.5f),
           new UnitColor(0f,1f,0f,0.5f)
       };

       /// <summary>
       /// Used twice: pointerAnimTime wraps to 0 when it reaches this value, and drawLineAnim
       /// spaces its dashes by the same amount, so over one 60-frame cycle each dash slides forward
       /// exactly one spacing and the pattern loops without a jump.
       /// </summary>
       public static float POINTER_ANIM_TIME_MAX = 60f;
       public static float POINTER_SPACE_LENGHT = 100f;
   }

   /// <summary>
   /// Per-unit decision maker. updateTarget, reached through BattleUnit.updateTarget, decides whom
   /// to fight or follow; update, reached from moveUpdate when the unit has a target, picks a
   /// movement action and turns it into the next position in m_unit.m_move.
   /// </summary>
   public class UnitAISystem
   {
       /// <summary>
       /// Stand-still action: updateMove copies the current position into m_move.
       /// </summary>
       public const byte NONE = 255;

       /// <summary>
       /// Movement actions 0..7, each expressed relative to the unit-to-target direction in
       /// updateMove; the contiguous range lets middleUpdate pick one at random with getRandum(8).
       /// </summary>
       public const byte MOVE_CLOSE = 0;
       public const byte MOVE_OUT = 1;
       public const byte MOVE_LEFT = 2;
       public const byte MOVE_RIGHT = 3;
       public const byte MOVE_CHASE_LEFT = 4;
       public const byte MOVE_CHASE_RIGHT = 5;
       public const byte MOVE_AVERT_LEFT = 6;
       public const byte MOVE_AVERT_RIGHT = 7;

       /// <summary>
       /// Same values as MOVE_AVERT_LEFT and MOVE_AVERT_RIGHT, so assigning either name gives
       /// identical movement in updateMove.
       /// </summary>
       public const byte ACTION_MOVE_AVERT_LEFT = 6;
       public const byte ACTION_MOVE_AVERT_RIGHT = 7;

       /// <summary>
       /// m_action is the current movement action; m_movePoint counts frames until farUpdate or
       /// middleUpdate may pick a new one; m_beforTargetID remembers the last target's m_id so a
       /// change of target can reset that count.
       /// </summary>
       protected byte m_action = NONE;
       protected float m_movePoint = 0;
       protected short m_beforTargetID = -1;
       protected BattleUnit m_unit;
       public bool runawayMode = false; // 暴走モード建立フラグ
       public bool runawayMode2 = false; // 暴走モード2 建立フラグ
       /// <summary>
       /// When not -1, updateTarget counts this down once per call while the unit's m_waitTime is 0
       /// or less, and each time it reaches 0 it is set back to 3 and a 10 percent roll may start
       /// runaway mode; -1 disables the check entirely.
       /// </summary>
       protected int runawayCount = -1; // 暴走チェックのアレ

       /// <summary>
       /// Arms the runaway countdown at 3 if any of the four option slots reports isRunaway;
       /// otherwise runawayCount stays -1. Reads m_unit.m_machine, which is why BattleUnit assigns
       /// m_machine before creating the AI.
       /// </summary>
       public UnitAISystem(BattleUnit unit)
       {
           m_unit = unit;
           if (m_unit.m_machine.m_part.isRunaway())
               runawayCount = 3;
           if (m_unit.m_machine.m_ability1.isRunaway())
               runawayCount = 3;
           if (m_unit.m_machine.m_ability2.isRunaway())
               runawayCount = 3;
           if (m_unit.m_machine.m_ability3.isRunaway())
               runawayCount = 3;
       }

       /// <summary>
       /// Turns m_action into this frame's target position. With normal the unit vector toward the
       /// target, say (1,0): MOVE_OUT gives (-1,0), MOVE_LEFT (0,-1), MOVE_RIGHT (0,1),
       /// MOVE_CHASE_LEFT normalises (1,-1) to about (0.71,-0.71), a diagonal toward the target,
       /// and MOVE_AVERT_LEFT normalises (-1,-1), a diagonal away from it. These side steps move at
       /// 70 percent of getMoveSpeed.
       /// </summary>
       protected virtual void updateMove(BattleUnit temp)
       {
           // While a fire animation holds m_noMove, m_move is left untouched rather than reset, so
           // whatever value it already held stays in place.
           if (m_unit.m_noMove) return;

           Vector2 direction = new Vector2(0, 0);
           Vector2 dir2 = new Vector2(0, 0);
           Vector2 dir = temp.m_pos - m_unit.m_pos;
           float lenght = Vector2.lenght(dir);
           Vector2 normal = Vector2.normal(dir);

            switch (m_action)
            {
                case NONE:
                    {
                        // Standing still is expressed by asking to move to the current position.
                        m_unit.m_move.copy(m_unit.m_pos);
                        return;
                    }
                // Full speed straight at the target, but never farther than the remaining centre
                // distance: with speed 8 and 5 units to go the step is 5, ending on the target's
                // centre instead of passing it.
                case MOVE_CLOSE: lenght = Common.MIN(m_unit.getMoveSpeed(), lenght); m_unit.m_move.copy(m_unit.m_pos.x + normal.x * lenght, m_unit.m_pos.y + normal.y * lenght); return;
                case MOVE_OUT: direction.copy(-normal.x, -normal.y); break;
                case MOVE_LEFT: direction.copy(normal.y, -normal.x); break;
                case MOVE_RIGHT: direction.copy(-normal.y, normal.x); break;
                case MOVE_CHASE_LEFT: dir2.copy(normal.y + normal.x, -normal.x + normal.y); direction = Vector2.normal(dir2); break;
                case MOVE_CHASE_RIGHT: dir2.copy(-normal.y + normal.x, normal.x + normal.y); direction = Vector2.normal(dir2); break;
                case MOVE_AVERT_LEFT: dir2.copy(normal.y - normal.x, -normal.x - normal.y); direction = Vector2.normal(dir2); break;
                case MOVE_AVERT_RIGHT: dir2.copy(-normal.y - normal.x, normal.x - normal.y); direction = Vector2.normal(dir2); break;
             }

            // A getMoveSpeed of 10 gives a 7-unit step along direction. An action value the switch
            // does not handle leaves direction at (0,0), so the unit stays where it is.
            float speed = m_unit.getMoveSpeed() * 0.7f;
            m_unit.m_move.copy(m_unit.m_pos.x + direction.x * speed, m_unit.m_pos.y + direction.y * speed);
        }

       /// <summary>
       /// Runs once per frame for a unit with a target. A new target (different m_id) clears
       /// m_movePoint so an action is chosen at once; m_movePoint then drops by 1 each frame down
       /// to 0, facing is updated, the range category picks closeUpdate or farUpdate to set
       /// m_action, and updateMove always writes m_move last.
       /// </summary>
       public virtual void update()
       {
           // getTarget follows support links, so a supporting unit manoeuvres against the target
           // of the unit it supports.
           BattleUnit temp = m_unit.getTarget();
           if (temp == null)
           {
               m_unit.m_move.copy(m_unit.m_pos);
               return;
           }
           if (temp.m_id != m_beforTargetID)
           {
               m_beforTargetID = temp.m_id;
               m_movePoint = 0;
           }

           m_movePoint = Common.MAX(0, m_movePoint - 1);

           updateWay(temp);

           // Forces the movement sprite as the drawn sprite on every AI frame, replacing any other
           // sprite that was assigned to draw_obj.
           m_unit.draw_obj = m_unit.move_obj;

           // The category comes from the unit's weapon type, except that weapon data type 22 is
           // treated as category 3; m_weapon must be non-null here.
           short attrib =  GameParameter.WeaponRangeSetting.getBaseAttribute(m_unit.getType());
           if (m_unit.m_weapon.getParam().param.type == 22)
           {
               attrib = 3;
           }

           // Categories 1 and 4 close in; 2 and 5, and 0, 3 and 6, all use farUpdate. Any other
           // value leaves m_action as it was, though updateMove still runs.
           if (attrib == BattleParameterUtil.UNIT_BATTLE_TYPE_CLOSE || attrib == (BattleParameterUtil.UNIT_BATTLE_TYPE_CLOSE+3))
           {
               closeUpdate(temp);
           }
           else if (attrib == BattleParameterUtil.UNIT_BATTLE_TYPE_MIDDLE || attrib == (BattleParameterUtil.UNIT_BATTLE_TYPE_MIDDLE+3))
           {
               farUpdate(temp);
           }
           else if (attrib == 0 || attrib == BattleParameterUtil.UNIT_BATTLE_TYPE_FAR || attrib == (BattleParameterUtil.UNIT_BATTLE_TYPE_FAR+3))
           {
               
               farUpdate(temp);

           }

           updateMove(temp);
       }

       /// <summary>
       /// Picks the body sprite sequence from the direction to the target. Weapon data type 90, or
       /// a body sprite with at most two sequences, only chooses between DirParam.DOWN and sequence
       /// 1 by the sign of y; otherwise the dominant axis wins, so normal (0.6,0.8) gives DOWN and
       /// (-0.9,0.4) gives LEFT. A change sets chenge so updateAnimation switches sequence once.
       /// </summary>
       private void updateWay(BattleUnit temp)
       {
           // Facing is frozen while a fire animation holds m_noWay.
           if (m_unit.m_noWay) return;

           Vector2 dir = temp.m_pos - m_unit.m_pos;
           Vector2 normal = Vector2.normal(dir);
           byte way = 0;

           bool warm_up = false;
           if (m_unit.m_weapon != null)
           {
               if (m_unit.m_weapon.getParam().param.type == 90)
               {
                   warm_up = true;
                   way = (byte)(normal.y >= 0 ? (byte)BattleGameParam.DirParam.DOWN : 1);
               }
           }

           if (!warm_up)
           { 
               if (m_unit.draw_obj.GetNumSeq() <= 2)
               {
                   way = (byte)(normal.y >= 0 ? (byte)BattleGameParam.DirParam.DOWN : 1);
               }
               else if (Common.ABS(normal.x) > Common.ABS(normal.y))
               {
                   way = (byte)(normal.x >= 0 ? (byte)BattleGameParam.DirParam.RIGHT : (byte)BattleGameParam.DirParam.LEFT);
               }
               else
               {
                   way = (byte)(normal.y >= 0 ? (byte)BattleGameParam.DirParam.DOWN : (byte)BattleGameParam.DirParam.UP);
               }
           }
           if (way != m_unit.m_way)
           {
               m_unit.m_way = way;
               m_unit.chenge = true;
           }
       }

       /// <summary>
       /// Melee behaviour, re-evaluated every frame because it never sets m_movePoint. When the gap
       /// between the two footprints is 2 or less (centres 46 apart with sizes 20 and 25 leave a
       /// gap of 1) the unit stops; otherwise it runs straight at the target.
       /// </summary>
       protected void closeUpdate(BattleUnit temp)
       {
           if (m_movePoint != 0) return;

           Vector2 dir = temp.m_pos - m_unit.m_pos;
           float lenght = Vector2.lenght(dir);

           if (lenght - (temp.getSize() + m_unit.getSize()) <= 2)
           {
               m_action = NONE;
               return;
           }

           float weaponSize = (m_unit.getAttackArea() + temp.getSize() + m_unit.getSize()) * 0.25f;

           if (lenght <= weaponSize * 1.0f)
           {
               m_action = MOVE_CLOSE;
           }
           else
           {
               m_action = MOVE_CLOSE;
           }
       }

       /// <summary>
       /// Chooses a mid-range action from distance bands of weaponSize, a quarter of attack area
       /// plus both sizes; area 120 with sizes 20 and 20 gives 40. The branches are tested in order
       /// and the first match wins: 100 or more chases diagonally, 60 or less sidesteps away, and
       /// anything else picks one of the eight actions at random. The choice is then held for 30
       /// frames.
       /// </summary>
       protected void middleUpdate(BattleUnit temp)
       {
           if (m_movePoint != 0) return;

           Vector2 dir = temp.m_pos - m_unit.m_pos;
           float lenght = Vector2.lenght(dir);

           float weaponSize = (m_unit.getAttackArea() + temp.getSize() + m_unit.getSize()) * 0.25f;

           if (lenght >= weaponSize * 2.5f)
           {
               m_action = GameParameter.getRandum(2) == 0 ? (byte)MOVE_CHASE_LEFT : (byte)MOVE_CHASE_RIGHT;
           }
           else if (lenght >= weaponSize * 4.0f)
           {
               m_action = MOVE_CLOSE;
           }
           else if (lenght <= weaponSize * 1.5f)
           {
               m_action = GameParameter.getRandum(2) == 0 ? (byte)ACTION_MOVE_AVERT_LEFT : (byte)ACTION_MOVE_AVERT_RIGHT;
           
           }
           else if (lenght <= weaponSize * 0.5f)
           {
               m_action = GameParameter.getRandum(2) == 0 ? (byte)ACTION_MOVE_AVERT_LEFT : (byte)ACTION_MOVE_AVERT_RIGHT;
           }
           else
           {
               // getRandum's result is used directly as the action code; 0..7 map to the move
               // actions, and a value outside that range would make updateMove stand still.
               m_action = (byte)GameParameter.getRandum(8);
           }

           // Locks the choice: update subtracts 1 per frame, so the next re-evaluation comes 30
           // frames later.
           m_movePoint = 30;
       }

       /// <summary>
       /// Ranged behaviour: with weaponSize 40, a distance of 140 or more picks a random chasing
       /// diagonal, under 120 a random retreating diagonal, and from 120 up to 140 the previous
       /// action is kept, though the 30-frame lock is still restarted.
       /// </summary>
       protected void farUpdate(BattleUnit temp)
       {
           if (m_movePoint != 0) return;

           Vector2 dir = temp.m_pos - m_unit.m_pos;
           float lenght = Vector2.lenght(dir);

           float weaponSize = (m_unit.getAttackArea() + temp.getSize() + m_unit.getSize()) * 0.25f;

           if (lenght >= weaponSize * 3.5f)
           {
               m_action = GameParameter.getRandum(2) == 0 ? (byte)MOVE_CHASE_LEFT : (byte)MOVE_CHASE_RIGHT;
           }
           else if (lenght < weaponSize * 3.0f)
           {
               m_action =  GameParameter.getRandum(2) == 0 ? (byte)ACTION_MOVE_AVERT_LEFT : (byte)ACTION_MOVE_AVERT_RIGHT;
           
           }

           m_movePoint = 30;
       }

       /// <summary>
       /// Decides what the unit fights or follows. It latches runaway mode 2, runs the runaway
       /// roll, lifts the detection radius once m_waitTime is spent, keeps a valid support link,
       /// keeps an existing target for non-default AI while it is alive and in range or
       /// prioritised, and otherwise hands off to a runaway search or the think method selected by
       /// m_aiNumber.
       /// </summary>
       public void updateTarget()
       {
           if (m_unit.m_nowHP <= 0 || m_unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
           {
               return;
           }

           // Latches only: nothing in this class sets runawayMode2 back to false.
           if (m_unit.m_machine.m_ability1.isRanawayMode2() || m_unit.m_machine.m_ability2.isRanawayMode2() || m_unit.m_machine.m_ability3.isRanawayMode2() || m_unit.m_machine.m_part.isRanawayMode2())
           {
               runawayMode2 = true;
           }
           
           // 暴走モードイツモ検査
           if (runawayMode == false && runawayMode2 == false && runawayCount != -1 && m_unit.m_waitTime <= 0)
           {
                // Every third qualifying call rolls: count 3 goes to 2, then 1, then 0, which
                // resets it to 3 and tries getRandum(100) < 10.
                runawayCount--;
                if (runawayCount == 0)
                {
                    runawayCount = 3;
                    if (GameParameter.getRandum(100) < 10)
                    {
                        // Takes the live candidate other than this unit with the highest getWake;
                        // target_wake starts at 0 and the comparison is strict, so a candidate
                        // with 0 or less is never chosen and ties keep the earlier list entry.
                        // Without such a unit, runaway mode does not start.
                        List<BattleUnit> list = m_unit.m_manager.getTargets(m_unit.m_army);
                        BattleUnit target = null;
                        short target_wake = 0;
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (list[i] == m_unit) continue;
                            if (list[i].m_nowHP == 0 || list[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || list[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;
                            if (list[i].m_machine.getWake(list[i]) > target_wake)
                            {
                                target = list[i];
                                target_wake = list[i].m_machine.getWake(list[i]);
                            }
                        }
                        if (target != null)
                        {
                            m_unit.m_target = target;
                            runawayMode = true;
                            // All four slot IDs are compared with fixed IDs without stopping, so
                            // when several match, the last matching slot in this order decides
                            // which effect file is loaded.
                            int[] obs = new int[]{ m_unit.m_machine.m_ability1.getID(), m_unit.m_machine.m_ability2.getID(),m_unit.m_machine.m_ability3.getID(), m_unit.m_machine.m_part.getID()};
                            int sei_rity = 0;
                            string attack_effect_id = null;
                            for (int i = 0; i < obs.Length; i++)
                            {
                                if (obs[i] == 10000065)
                                {
                                    attack_effect_id = "3027";
                                }
                                if (obs[i] == 10000066)
                                    attack_effect_id = "3032";
                                if (obs[i] == 10000140)
                                    attack_effect_id = "3032";
                                if (obs[i] == 10000141)
                                    attack_effect_id = "3043";
                            }
                            if (attack_effect_id != null)
                            {
                                // Stored in m_runStartAnime, which updateAnimation advances and
                                // discards once it ends, and which draw shows in place of
                                // m_superAnim while it plays.
                                SpriteAnimeObject temp = new SpriteAnimeObject();
                                temp.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/" + attack_effect_id + "_a.bytes");
                                temp.ChangeSeq(0);
                                m_unit.m_runStartAnime = temp;
                            }
                            BattleScene.addGuideMessage(m_unit.m_machine.m_unit.getName() + "已暴走");
                            // Returning here skips all other targeting for this call; the new
                            // target stands until a later call.
                            return;
                        }
                    }
                }
            }
            // m_appreciation acts as a detection radius: while it is positive, enemies in
            // normalThink only accept units within it and the other think methods wait for a unit
            // to come inside it; -1 removes the limit. The constructor starts it at the attack
            // area, and this clears it once the unit's wait time has run out.
            if (m_unit.m_waitTime <= 0)
            {
                m_unit.m_appreciation = -1;
            }
           
           // A unit following a live, non-docked support partner does no targeting of its own; a
           // partner that is down or docked is dropped and targeting continues.
           if(m_unit.m_support != null)
           {
               if(m_unit.m_support.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR || m_unit.m_support.m_nowHP <= 0)
               {
                   m_unit.m_support = null;
               }
               else
               {
                   return;
               }
           }

           // Non-default AI keeps its target unless it is dying, dead, docked or at 0 HP, or is
           // beyond attack range while m_priorty is false; in those cases the target is cleared
           // and a new one is searched below.
           if (m_unit.m_aiNumber != 0)
           {
               BattleUnit target = m_unit.getTarget();
               if (target != null)
               {
                   if(target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED_ANIM ||target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || target.m_nowHP <= 0 || target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
                   {
                       m_unit.m_priorty = false;
                       m_unit.m_target = null;
                   }
                   else if (Vector2.lenght(target.m_pos - m_unit.m_pos) > m_unit.getAttackArea() && m_unit.m_priorty == false)
                   {
                       m_unit.m_target = null;
                   }
                   else
                   {
                       return;
                   }
               }
           }
  
           // Both runaway modes take precedence over m_aiNumber, and mode 2 wins if both are set.
           if (runawayMode2)
           {
               runawayThink2();
               return;
           }
           if (runawayMode)
           {
               runawayThink();
               return;
           }

               // Unlisted AI numbers fall through to normalThink below; 9 and 90 to 94 clear every
               // link, leaving the unit with nothing to attack or follow.
               switch (m_unit.m_aiNumber)
               {
                   case 0:
                       normalThink();
                       return;
                   case 1:
                       shipTargetThink();
                       return;
                   case 2:
                       friendtargetThink();
                       return;
                   case 3:
                       hpHighTargteThink();
                       return;
                   case 4:
                       hpLowTargteThink();
                       return;
                   case 5:
                       closeTargetThink();
                       return;
                   case 6:
                       middleTargetThink();
                       return;
                   case 7:
                       longTargetThink();
                       return;
                   case 8:
                       unitIDTargetThink();
                       return;
                   case 9: // no attack
                   case 90: // no attack
                   case 91: // no attack
                   case 92: // no attack
                   case 93: // no attack
                   case 94: // no attack
                       {
                           m_unit.m_target = null;
                           m_unit.m_support = null;
                           m_unit.m_priorty = false;
                           return;
                       }
               }

               normalThink();
               return;
               
       }
       // Default thinks
       protected void normalThink()
       {
           BattleUnit temp = m_unit.getTarget();
           if (temp != null)
           {
               if (temp.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || temp.m_nowHP <= 0 || temp.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
               {
                   m_unit.m_priorty = false;
                   m_unit.m_target = null;
               }
               else if (m_unit.m_priorty == true)
               {
                   return;
               }

               if (BattleScene.getCommandMode() == 3 && m_unit.m_army == UnitManager.ARMY_TYPE_PLAYER)
               {
                   return;
               }

           }

           // A unit heading to a point never searches here, even without a target; with a return
           // ship it aims its waypoint m_temp at the ship instead.
           if (m_unit.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT)
           {
               if (m_unit.m_returnShip != null)
               {
                   m_unit.m_temp.copy(m_unit.m_returnShip.m_pos);
               }
               return;
           }

           // normal logic
           float weaponRange = m_unit.m_army == UnitManager.ARMY_TYPE_ENEMY ? m_unit.m_appreciation : m_unit.getAttackArea();
           // Distance a candidate must beat: the current target's centre distance, or 0 when there
           // is no target, in which case the first candidate in range is taken.
           float lenght = temp != null ? Vector2.lenght(m_unit.m_pos - temp.m_pos) : 0;

           short select = -1;

           List<BattleUnit> list = m_unit.m_manager.getTargets(m_unit.m_army);
           for (int i = 0; i < list.Count; i++)
           {
               if (list[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED_ANIM || list[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || list[i].m_nowHP <= 0 || list[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
               {
                   continue;
               }
               Vector2 dir = m_unit.m_pos - list[i].m_pos;
               // Gap between the two footprints; it is negative when they overlap.
               float l = Vector2.lenght(dir) - (list[i].getSize() + m_unit.getSize());

               // Each accepted candidate narrows both weaponRange and lenght to its own gap, so
               // later ones must be strictly closer. With range 100 and gaps 80, 50 and 90 in list
               // order, 80 is taken, then 50, and 90 fails.
               if (weaponRange > l || weaponRange < 0)
               {
                   if (lenght == 0 || l < lenght)
                   {
                       weaponRange = lenght = l;
                       select = (short)i;
                       // Finding any candidate lifts the detection radius.
                       m_unit.m_appreciation = -1;
                   }
               }
           }

           // A found candidate replaces the target and sets MOVE_ENEMY; with none, a dead target
           // has already been cleared above and the unit is left without one.
           if (select != -1)
           {
               m_unit.m_target = list[select];
               m_unit.m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;

           }
       }

       /// <summary>
       /// Prefers the first ship in list order. A live current target is always kept. While
       /// scanning, any live unit within the detection radius lifts it, but the scan stops at the
       /// first ship, which is taken only if the radius is already -1 at that point. With radius
       /// 200, a unit 150 away listed before the ship lifts it and the ship is chosen; the same
       /// unit listed after the ship is never reached and normalThink decides instead.
       /// </summary>
       protected void shipTargetThink()
       {
           BattleUnit temp = m_unit.getTarget();
           if (temp != null)
           {
               if (temp.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || temp.m_nowHP <= 0 || temp.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
               {
                   m_unit.m_target = null;
               }
               else 
               {

                   return;
               }
           }
           if (m_unit.m_waitTime <= 0)
           {
               m_unit.m_appreciation = -1;
           }
           float weaponRange = m_unit.m_army == UnitManager.ARMY_TYPE_ENEMY ? m_unit.m_appreciation : m_unit.getAttackArea();

           short select = -1;
           
           List<BattleUnit> list = m_unit.m_manager.getTargets(m_unit.m_army);
           for (int i = 0; i < list.Count; i++)
           {
               if (list[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED_ANIM || list[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || list[i].m_nowHP <= 0 || list[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
               {
                   continue;
               }
               if (Vector2.lenght(m_unit.m_pos - list[i].m_pos) <= m_unit.m_appreciation)
               {
                       m_unit.m_appreciation = -1;
               }
               if (list[i].isShip())
               {
                   if (m_unit.m_appreciation == -1)
                   {
                       select = (short)i;
                       m_unit.m_appreciation = -1;
                   }
                   break;
               }
           }

           if (select != -1)
           {
               m_unit.m_target = list[select];
               m_unit.m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;

           }
           else
           {
               normalThink();
           }

       }

       /// <summary>
       /// Targets the unit with ID 10 in the opposite army (the player army when this unit is an
       /// enemy, otherwise the enemy army), falling back to normalThink when that unit is missing
       /// or down. It is taken once the detection radius is gone or that unit is within the radius;
       /// otherwise the current target is left as it is.
       /// </summary>
       protected void friendtargetThink()
       {
           BattleUnit pleyerFlag = m_unit.m_manager.getUnitToID(m_unit.m_army == UnitManager.ARMY_TYPE_ENEMY ? UnitManager.ARMY_TYPE_PLAYER : UnitManager.ARMY_TYPE_ENEMY, 10);
           if (pleyerFlag == null)
           {
               normalThink();
               return;
           }

            List<BattleUnit> listTargets = m_unit.m_manager.getTargets(m_unit.m_army);
            // Any live unit inside the radius lifts it; the loop stops at the first one since one
            // is enough.
            if (m_unit.m_appreciation != -1)
            {
                for (int i = 0; i < listTargets.Count; i++)
                {
                    if (listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED_ANIM || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || listTargets[i].m_nowHP <= 0 || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
                    {
                        continue;
                    }
                    if (Vector2.lenght(m_unit.m_pos - listTargets[i].m_pos) <= m_unit.m_appreciation)
                    {
                        m_unit.m_appreciation = -1;
                        break;
                    }
                }
            }

            // Only the state of that unit is checked here, not its HP.
            if (pleyerFlag.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED_ANIM || pleyerFlag.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || pleyerFlag.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
            {
                normalThink();
            }
            else if ( m_unit.m_appreciation == -1 || Vector2.lenght(m_unit.m_pos - pleyerFlag.m_pos) <= m_unit.m_appreciation)
            {
                m_unit.m_target = pleyerFlag;
            }
       }

       /// <summary>
       /// Targets the live non-ship unit with the most HP, ties going to the earlier entry, and
       /// falls back to the last ship seen when no non-ship unit is alive. While no live unit has
       /// come within the detection radius, the target is cleared instead, so the unit waits.
       /// </summary>
       protected void hpHighTargteThink()
       {
           List<BattleUnit> listTargets = m_unit.m_manager.getTargets(m_unit.m_army);

           BattleUnit biggestEnemy = null;
           BattleUnit ship = null;
           for (int i = 0; i < listTargets.Count; i++)
           {
               if (listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED_ANIM || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || listTargets[i].m_nowHP <= 0 || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
               {
                   continue;
               }
               if (Vector2.lenght(m_unit.m_pos - listTargets[i].m_pos) <= m_unit.m_appreciation)
               {
                       m_unit.m_appreciation = -1;
               }
               if (listTargets[i].isShip())
               {
                   ship = listTargets[i];
               }
               else if (biggestEnemy == null)
               {
                   biggestEnemy = listTargets[i];
               }
               else if (biggestEnemy.m_nowHP < listTargets[i].m_nowHP)
               {
                   biggestEnemy = listTargets[i];
               }
           }
           if(m_unit.m_appreciation != -1)
           {
               m_unit.m_target = null;
           }
           else
           {
               m_unit.m_target = biggestEnemy;
               if (m_unit.m_target == null)
               {
                   m_unit.m_target = ship;
               }
           }
       }

       /// <summary>
       /// Mirror of hpHighTargteThink picking the lowest HP: with non-ship units at 300, 120 and
       /// 120 HP the first 120 wins because the comparison is strict.
       /// </summary>
       protected void hpLowTargteThink()
       {
           List<BattleUnit> listTargets = m_unit.m_manager.getTargets(m_unit.m_army);

           BattleUnit smallEnemy = null;
           BattleUnit ship = null;
           for (int i = 0; i < listTargets.Count; i++)
           {
               if (listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED_ANIM || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || listTargets[i].m_nowHP <= 0 || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
               {
                   continue;
               }
               if (Vector2.lenght(m_unit.m_pos - listTargets[i].m_pos) <= m_unit.m_appreciation)
               {
                       m_unit.m_appreciation = -1;
                   }
               if (listTargets[i].isShip())
               {
                   ship = listTargets[i];
               }
               else if (smallEnemy == null)
               {
                   smallEnemy = listTargets[i];
               }
               else if (smallEnemy.m_nowHP > listTargets[i].m_nowHP)
               {
                   smallEnemy = listTargets[i];
               }
           }

           if (m_unit.m_appreciation != -1)
           {
               m_unit.m_target = null;
           }
           else
           {
               m_unit.m_target = smallEnemy;
               if (m_unit.m_target == null)
               {
                   m_unit.m_target = ship;
                       }
           }
       }

       /// <summary>
       /// Considers only live units whose own weapon type is the close category. The comparison
       /// replaces the pick when a new candidate is farther away, so the result is the farthest
       /// such unit. The radius check runs before the type filter, so a unit of any type can lift
       /// it; while the radius is unmet the target is cleared, and when no unit qualifies
       /// normalThink decides.
       /// </summary>
       protected void closeTargetThink()
       {
           List<BattleUnit> listTargets = m_unit.m_manager.getTargets(m_unit.m_army);

           BattleUnit closeEnemy = null;
           for (int i = 0; i < listTargets.Count; i++)
           {
               if (listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED_ANIM || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || listTargets[i].m_nowHP <= 0 || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
               {
                   continue;
               }

               if (Vector2.lenght(m_unit.m_pos - listTargets[i].m_pos) <= m_unit.m_appreciation)
               {
                       m_unit.m_appreciation = -1;
                   }

               if (listTargets[i].m_machine.m_unit.getWeaponType() != BattleParameterUtil.UNIT_BATTLE_TYPE_CLOSE)
                   continue;

               if (closeEnemy == null)
               {
                   closeEnemy = listTargets[i];
               }
               else if (Vector2.lenght(closeEnemy.m_pos - m_unit.m_pos) <
                        Vector2.lenght(listTargets[i].m_pos - m_unit.m_pos))
               {
                   closeEnemy = listTargets[i];
               }
           }
           if (m_unit.m_appreciation != -1)
           {
               m_unit.m_target = null;
           }
           else
           {
               m_unit.m_target = closeEnemy;
               if (m_unit.m_target == null)
               {
                   normalThink();
               }
           }
       }

       /// <summary>
       /// Same selection as closeTargetThink for units whose weapon type is the middle category,
       /// again keeping the farthest.
       /// </summary>
       protected void middleTargetThink()
       {
           List<BattleUnit> listTargets = m_unit.m_manager.getTargets(m_unit.m_army);

           BattleUnit middleEnemy = null;
           for (int i = 0; i < listTargets.Count; i++)
           {
               if (listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED_ANIM || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || listTargets[i].m_nowHP <= 0 || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
               {
                   continue;
               }
               if (Vector2.lenght(m_unit.m_pos - listTargets[i].m_pos) <= m_unit.m_appreciation)
               {
                       m_unit.m_appreciation = -1;
                   }
               if (listTargets[i].m_machine.m_unit.getWeaponType() != BattleParameterUtil.UNIT_BATTLE_TYPE_MIDDLE)
                   continue;

               if (middleEnemy == null)
               {
                   middleEnemy = listTargets[i];
               }
               else if (Vector2.lenght(middleEnemy.m_pos - m_unit.m_pos) <
                                           Vector2.lenght(listTargets[i].m_pos - m_unit.m_pos) )
               {
                   middleEnemy = listTargets[i];
               }
           }
           if (m_unit.m_appreciation != -1)
           {
               m_unit.m_target = null;
           }
           else
           {

               m_unit.m_target = middleEnemy;
               if (m_unit.m_target == null)
               {
                   normalThink();
               }
           }
       }

       /// <summary>
       /// Same selection as closeTargetThink for units whose weapon type is the far category.
       /// </summary>
       protected void longTargetThink()
       {
           List<BattleUnit> listTargets = m_unit.m_manager.getTargets(m_unit.m_army);

           BattleUnit longEnemy = null;
           for (int i = 0; i < listTargets.Count; i++)
           {
               if (listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED_ANIM || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || listTargets[i].m_nowHP <= 0 || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
               {
                   continue;
               }
               if (Vector2.lenght(m_unit.m_pos - listTargets[i].m_pos) <= m_unit.m_appreciation)
               {
                       m_unit.m_appreciation = -1;
                   }
               if (listTargets[i].m_machine.m_unit.getWeaponType() != BattleParameterUtil.UNIT_BATTLE_TYPE_FAR)
                   continue;

               if (longEnemy == null)
               {
                   longEnemy = listTargets[i];
               }
               else if (Vector2.lenght(longEnemy.m_pos - m_unit.m_pos) <
                                           Vector2.lenght(listTargets[i].m_pos - m_unit.m_pos))
               {
                   longEnemy = listTargets[i];
               }
           }
           if (m_unit.m_appreciation != -1)
           {
               m_unit.m_target = null;
           }
           else
           {
               m_unit.m_target = longEnemy;
               if (m_unit.m_target == null)
               {
                   normalThink();
               }
           }
       }

       /// <summary>
       /// Follows a friendly unit instead of attacking directly: after the usual radius check it
       /// looks up the unit of its own army with ID m_supportIndex and sets m_support, so getTarget
       /// then returns that unit's target. Finding itself, no unit, or a unit at 0 HP or docked
       /// sends it to normalThink.
       /// </summary>
       protected void unitIDTargetThink()
       {
           if (m_unit.m_appreciation != -1)
           {

               List<BattleUnit> listTargets = m_unit.m_manager.getTargets(m_unit.m_army);
               for (int i = 0; i < listTargets.Count; i++)
               {
                   if (listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED_ANIM || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || listTargets[i].m_nowHP <= 0 || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
                   {
                       continue;
                   }

                   if (Vector2.lenght(m_unit.m_pos - listTargets[i].m_pos) <= m_unit.m_appreciation)
                   {
                           m_unit.m_appreciation = -1;
                       }
               }
           }

           BattleUnit lost = m_unit.m_manager.getUnitToID(m_unit.m_army, m_unit.m_supportIndex);
           if (lost == m_unit)
           {
                normalThink();
                return;
           }

           if (lost == null)
           {
               normalThink();
               return;
           }
           if (lost.m_nowHP <= 0 || lost.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
           {
               normalThink();
               return;
           }

           m_unit.m_support = lost;
       }

       /// <summary>
       /// Runaway search for the strongest unit: the highest getWake wins and equal wake goes to
       /// the nearer one. A at wake 5 and distance 100, then B at wake 5 and 60, gives B, and a
       /// later C at wake 0 is ignored. With no candidate, runaway mode ends here.
       /// </summary>
       protected void runawayThink()
       {
           List<BattleUnit> listTargets = m_unit.m_manager.getTargets(m_unit.m_army);

           BattleUnit temp = null;

           short max_wake = 0;
           float min_length = 999999;
           for (int i = 0; i < listTargets.Count; i++)
           {
               if (listTargets[i].m_nowHP == 0 || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;

               float temp_length = Vector2.lenght(m_unit.m_pos - listTargets[i].m_pos);
               if (listTargets[i].m_machine.getWake(listTargets[i]) == max_wake && temp_length < min_length)
               {
                   temp = listTargets[i];
                   max_wake = listTargets[i].m_machine.getWake(listTargets[i]);
                   min_length = temp_length;
               }
               if (listTargets[i].m_machine.getWake(listTargets[i]) > max_wake)
               {
                   temp = listTargets[i];
                   max_wake = listTargets[i].m_machine.getWake(listTargets[i]);
                   min_length = temp_length;
               }
           }
           if (temp != null)
           {
               m_unit.m_target = temp;
               runawayMode = true;
           }
           else
           {
               m_unit.m_target = null;
               runawayMode = false;
           }
       }

       /// <summary>
       /// Runaway mode 2 attacks whichever live unit is nearest; units 999999 or more away are
       /// ignored. runawayMode2 itself stays set.
       /// </summary>
       protected void runawayThink2()
       {
           List<BattleUnit> listTargets = m_unit.m_manager.getTargets(m_unit.m_army);

           BattleUnit temp = null;
           float min_length = 999999;
           for (int i = 0; i < listTargets.Count; i++)
           {
               if (listTargets[i].m_nowHP == 0 || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || listTargets[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;

               float temp_length = Vector2.lenght(m_unit.m_pos - listTargets[i].m_pos);
               if (temp_length < min_length)
               {
                   temp = listTargets[i];
                   min_length = temp_length;
               }
           }
           if (temp != null)
           {
               m_unit.m_target = temp;
           }
           else
           {
               m_unit.m_target = null;
           }
       }
   }


   /// <summary>
   /// Rotation in degrees for single-sequence fire sprites, indexed by the body sprite's current
   /// sequence: fire_dirs for four-direction bodies, fire_dirs2 for bodies with two or fewer
   /// sequences, so the body's sequence index must stay within these arrays.
   /// </summary>
   public static float[] fire_dirs = new float[] { 180f, 90f, 270f, 0f };
   public static float[] fire_dirs2 = new float[] { 180f, 0f };
   /// <summary>
   /// Knockback decay: power is multiplied by 0.8 each frame and dropped to 0 once at or below 0.1.
   /// A hit of 10 goes 8, 6.4, 5.12 and so on, reaching the limit on the 21st frame.
   /// </summary>
   private static float HIT_POWER_SUB = 0.8f;
   private static float HIT_POWER_SUB_LIMIT = 0.1f;

   /// <summary>
   /// Per-frame draw offsets indexed by m_damageIndex, which damegeFunc lowers by 1 each frame;
   /// entry 0 is zero so an index of 0 draws unshifted, and the index must stay within the 22
   /// entries.
   /// </summary>
   public static float[] damageOffsetx = new float[]{0, 1, -7, 6, 0, -3, 0, -6, 2, -1, 4, 2, -8, 4, -7, -7, -6, -4, 0, -6, 1, -8};
   public static float[] damageOffsety = new float[]{0, 5, -8, 2,  2, 4, 5, 4, -7, -7, -2,-6,  6, 3,  2,  0, -7, -1, -2, 1, -5, -3};

   /// <summary>
   /// Current map position.
   /// </summary>
   public Vector2 m_pos;
   /// <summary>
   /// Waypoint walked to in MOVE_POINT state and by player command modes 1 and 4.
   /// </summary>
   public Vector2 m_temp = new Vector2(0,0);

    /// <summary>
    /// move_obj is the movement sprite; draw_obj is the sprite actually drawn, whose sequence and
    /// parts also anchor fire animations.
    /// </summary>
    public SpriteAnimeObject move_obj;
    public SpriteAnimeObject draw_obj;

    public SpriteAnimeObject m_icon_obj;

    public SpriteAnimeObject m_breakObj;
    public SpriteAnimeObject m_damageAnim;
    public SpriteAnimeObject m_superAnim;

    /// <summary>
    /// Sequence index for the facing direction; chenge asks updateAnimation to apply it once.
    /// </summary>
    public byte m_way = 0;
    public bool chenge = false;
   public byte m_army;
   public byte m_index;

   public byte m_state = BattleParameterUtil.UNIT_STATE_NONE;
   public short m_id;
   /// <summary>
   /// When true, normalThink keeps the current target and command mode 2 no longer halts a player
   /// unit.
   /// </summary>
   public bool m_priorty = false;

   public UnitManager m_manager;
   public UnitAISystem m_ai;

   public short m_service = 0;
   public int m_nowHP = 0;
   public MachineParameter m_machine;
   public WeaponInterface m_weapon;
   public short m_breakNum = 1;

   /// <summary>
   /// Next position wanted for this frame, written by moveUpdate and the AI and clamped to the map
   /// there; this class never copies it into m_pos.
   /// </summary>
   public Vector2 m_move = new Vector2(0, 0);

   /// <summary>
   /// Detection radius, see UnitAISystem.updateTarget; -1 means unlimited.
   /// </summary>
   public float m_appreciation = -1;
   public BattleUnit m_returnShip = null;
   public BattleUnit m_target = null;
   public BattleUnit m_support = null;

   /// <summary>
   /// Shows the hit marker, and on defeat lets m_thisBreakUnit gain 600 frames of tension and a
   /// cut-in.
   /// </summary>
   public bool m_hitFlag = false;
   
   /// <summary>
   /// Frames of tension left, counted down by tensionMaxFunc; non-zero raises attack speed by half.
   /// </summary>
   public int m_tensionMax = 0;
   
   /// <summary>
   /// Set from the bits returned by weapon attacks and released when the last fire animation ends;
   /// while set they freeze position and facing.
   /// </summary>
   protected bool m_noMove = false;
   protected bool m_noWay = false;

   /// <summary>
   /// Skill glow ramp between -8 and 8, see skillcombFunc.
   /// </summary>
   private float m_colorAdd = 0;

   public float m_damageColor = 0;
   public int m_damageIndex = 0;
   /// <summary>
   /// Starts at 3 and is never changed in this class; while above 0 the detection radius is not
   /// lifted and the runaway roll does not run.
   /// </summary>
   public short m_waitTime = 3;
   /// <summary>
   /// Units docked on this ship for repair.
   /// </summary>
   public List<BattleUnit> m_repair = new List<BattleUnit>();

   /// <summary>
   /// Remaining uses of the four option slots for damage mitigation. A positive count is spent per
   /// effective use and stops at 0, which disables the slot; -1 stays -1 because the decrement is
   /// floored at -1, so it never runs out.
   /// </summary>
   public int m_useAbilityNum1 = -1;
   public int m_useAbilityNum2 = -1;
   public int m_useAbilityNum3 = -1;
   public int m_useAbilityNum4 = -1;

   /// <summary>
   /// Position a defeated player unit respawns at in resetUnitState.
   /// </summary>
   public Vector2 m_ferstpos = new Vector2(0,0);

   private float pointerAnimTime = 0;

   /// <summary>
   /// Minimum frames a docked unit stays aboard, set to 60 on docking.
   /// </summary>
   public short repairTime = 0;

   protected List<SpriteAnimeFirePack> m_fireAnims = new List<SpriteAnimeFirePack>();
   protected List<short> m_fireAnimIndexs = new List<short>();

   /// <summary>
   /// Which effect m_superAnim holds: 0 none, 1 the tension effect, 2 the effect for runaway or an
   /// active HP ability.
   /// </summary>
   public byte addStateAnimeNumber = 0;
   public bool no_drawUnit = false;
   public Vector2 m_drawOffset = new Vector2(0,0);
   /// <summary>
   /// Selects the think method in updateTarget; checkTarget and abutmentTarget act only for 0,
   /// isAttack refuses for 255, and 90 skips the 890 y cap in moveUpdate.
   /// </summary>
   public byte m_aiNumber = 0;

   public BattleUnit m_thisBreakUnit = null;

   public bool m_palsy = false;
   public short m_palsyTime = 0;

    /// <summary>
    /// Own-army unit ID that unitIDTargetThink follows; -1 means none.
    /// </summary>
    public int m_supportIndex = -1;

   public bool skipDrawUnit = false; // ターゲット死亡後、アニメーション破棄まで非表示。updateAnimationスキップにする
   public bool dedAnimPlay = false;

   public SpriteAnimeObject m_runStartAnime;

   public bool noHitCheck = false;
   public float m_skillAddSpeed = 0;

   /// <summary>
   /// Knockback strength and direction; moveUpdate offsets m_move by their product while the
   /// strength decays.
   /// </summary>
   public float m_moveHitPower = 0;
   public Vector2 m_movePowerVec = new Vector2(0,0);

    public BlowObject m_blowObject = null;

   public int sub_skill_num_1 = 0;
   public int sub_skill_num_2 = 0;
   public int sub_skill_num_3 = 0;

   /// <summary>
   /// Units with this set stand still, move only under knockback, and attack from moveActionFunc
   /// instead of the normal path.
   /// </summary>
   public bool m_fAnimType = false;

   public bool m_advantage = false;
   public bool m_pressure = false;
   public bool m_three_way_cancel = false;
   public bool luck_shot_mode = false;
   public byte m_dropContainer = 0;
   /// <summary>
   /// Order matters: m_machine must be set before UnitAISystem reads it, m_manager before
   /// createWeapon reads its animation database, and m_weapon before getAttackArea, which seeds the
   /// detection radius.
   /// </summary>
   public BattleUnit(UnitManager manager, MachineParameter param, bool hit)
   {
       if (manager == null)
       {
           return;
       }

       if (param == null)
       {
           return;
       }

       m_machine = param;
       m_manager = manager;
       m_ai = new UnitAISystem(this);

       m_weapon = createWeapon(param.m_unit.getWeaponEffect(), m_manager, null);
       m_appreciation = getAttackArea();
       m_nowHP = m_machine.getHP();

       m_hitFlag = hit;

       // Each slot's charge count starts from its use number.
       m_useAbilityNum1 = m_machine.m_ability1.getUseNum();
       m_useAbilityNum2 = m_machine.m_ability2.getUseNum();
       m_useAbilityNum3 = m_machine.m_ability3.getUseNum();
       m_useAbilityNum4 = m_machine.m_part.getUseNum();

       // Checks slots in the order ability1, ability2, ability3, part; the first ID that yields a
       // blow object wins and later slots are not consulted.
       if (m_blowObject == null)
           m_blowObject = BlowObject.createObject(m_machine.m_ability1.getID());

       if (m_blowObject == null)
           m_blowObject = BlowObject.createObject(m_machine.m_ability2.getID());

       if (m_blowObject == null)
           m_blowObject = BlowObject.createObject(m_machine.m_ability3.getID());

       if (m_blowObject == null)
           m_blowObject = BlowObject.createObject(m_machine.m_part.getID());

       // A missing sub skill leaves its count at 0.
       if (m_machine.sub1_skill != null)
       {
           sub_skill_num_1 = m_machine.sub1_skill.break_repair_num;
           ValteRioDebugLogSystem.debugLog("sub skill1 repair num = " + m_machine.sub1_skill.break_repair_num);
       }
       if (m_machine.sub2_skill != null)
       {
           sub_skill_num_2 = m_machine.sub2_skill.break_repair_num;
           ValteRioDebugLogSystem.debugLog("sub skill2 repair num = " + m_machine.sub2_skill.break_repair_num);
       }
       if (m_machine.sub3_skill != null)
       {
           sub_skill_num_3 = m_machine.sub3_skill.break_repair_num;
           ValteRioDebugLogSystem.debugLog("sub skill3 repair num = " + m_machine.sub3_skill.break_repair_num);
       }

   }
   /// <summary>
   /// Size code 0 gets no effect and codes 1 to 3 each load their own file; an existing
   /// m_damageAnim is kept.
   /// </summary>
   public void createPalsyAnim()
   {
       if (m_damageAnim == null)
       {
           switch (m_machine.m_unit.getSize())
           {
               case 0: break;
               case 1: m_damageAnim = new SpriteAnimeObject(); m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3017_a.bytes"); m_damageAnim.ChangeSeq(0); break;
               case 2: m_damageAnim = new SpriteAnimeObject(); m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3018_a.bytes"); m_damageAnim.ChangeSeq(0); break;
               case 3: m_damageAnim = new SpriteAnimeObject(); m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3019_a.bytes"); m_damageAnim.ChangeSeq(0); break;
           }
       }
   }

   /// <summary>
   /// Loads animation data for effectid from the manager's database and builds the weapon class
   /// matching its type; a null p is replaced by a default AddParam. Types 8, 9 and 10 all build
   /// LargeBeamWeapon and 7 builds HammerWeapon, which the casts in drawFireLine, largeBeamDraw and
   /// hummerDraw rely on; unknown types get DummyWeapon.
   /// </summary>
   public WeaponInterface createWeapon(int effectid, UnitManager manager, WeaponInterface.AddParam p)
   {
       BattleAnimetionData data = new BattleAnimetionData();

       if (p == null)
       {
           p = new WeaponInterface.AddParam();
       }

       data.param.createCsvReader(m_manager.m_attackAnimDatabase, effectid);
       data.load();

       switch (data.param.type)
       {
           case 1: return CloseWeapon.createObject(data, this, p, false);
           case 2: return WeaponTester.createObject(data, this, p);
           case 3: return WideWeaponType1.createObject(data, this, p);
           case 4: return WideWeaponType2.createObject(data, this, p);
           case 5: return WideWeaponType3.createObject(data, this, p);
           case 6: return FunnelWeapon.createObject(data, this, p, false);
           case 7: return HammerWeapon.createObject(data, this, p);
           case 8: return LargeBeamWeapon.createObject(data, this, p);
           case 9: return LargeBeamWeapon.createObject(data, this, p);
           case 10: return LargeBeamWeapon.createObject(data, this, p);
           case 11: return AllRangeWeapon.createObject(data, this, p);
           case 12: return RodWeapon.createObject(data, this, p);
           case 13: return LandingWideWeapon.createObject(data, this, p);
           case 14: return LandingWideWeapon2.createObject(data, this, p);
           case 15: return LandingWideWeapon3.createObject(data, this, p);
           case 16: return FeatherWeaponType1.createObject(data, this, p);
           case 17: return FeatherWeaponType2.createObject(data, this, p);
           case 22: return FingerWeapon.createObject(data, this, p);
           case 26: return AreaCloseWeapon.createObject(data, this, p);
           case 27: return SphereBulletWeapon.createObject(data, this, p);
           case 28: return FunnelWeapon.createObject(data, this, p, true);
           case 29: return LandingWideWeaponType2.createObject(data, this, p);
           case 30: return LandingWideWeaponType22.createObject(data, this, p);
           case 31: return LandingWideWeaponType23.createObject(data, this, p);
           case 32: return RandomHitRifle.createObject(data, this, p, false);
           case 33: return RandomHitRifle.createObject(data, this, p, true);
           case 34: return CloseWeapon.createObject(data, this, p, true);
           case 35: return AssaultWeapon.createObject(data, this, p); 
           case 36: return LandingWideWeaponType24.createObject(data, this, p); 
           case 37: return LandingWideWeaponType25.createObject(data, this, p); 
           case 38: return LandingWideWeaponType26.createObject(data, this, p); 
                    
           case 90: return RaidBossClose.createObject(data, this, p);
           case 99: return RaidBossAnimWeapon.createObject(data, this, p);
               
           default: return DummyWeapon.createObject(data, this, p);
           

       }
   }

    /// <summary>
    /// Subclasses override these; the base unit is neither.
    /// </summary>
    public virtual bool isContainer()
    {
        return false;
    }
    public virtual bool isRaidBoss()
    {
        return false;
    }

   /// <summary>
   /// Starts knockback. A weapon of data type 22 ignores it unless a fire animation holds m_noWay
   /// or m_noMove. Each option slot then gets a chance: if its getShockDef beats getRandum(100) the
   /// hit is cancelled with a message, and an active skill's shock defence can cancel it too.
   /// Otherwise pow and vec replace any knockback already running rather than adding to it.
   /// </summary>
   public void addMoveHitPower(float pow, Vector2 vec)
   {
       
       if (m_weapon.getParam().param.type == 22 && m_noWay == false && m_noMove == false)
           return;
   
       OpObject[] objs = new OpObject[] { m_machine.m_ability1, m_machine.m_ability2, m_machine.m_ability3, m_machine.m_part };
       for (int i = 0; i < objs.Length; i++)
       {
           if (objs[i].getShockDef() > GameParameter.getRandum(100))
           {
               BattleScene.getEffectObjManager().add(new DmageDrawObject(this, "衝撃波無效", 10, 0, false));
               return;
           }
       }

       if (BattleScene.isSkill() && BattleScene.getDefShock() > GameParameter.getRandum(100))
       {
           BattleScene.getEffectObjManager().add(new DmageDrawObject(this, "衝撃波無效", 10, 0, false));
           return;

       }

       m_moveHitPower = pow;
       m_movePowerVec = vec;
   }

   /// <summary>
   /// If the break animation carries "vanish" user data, the body stays visible until that callback
   /// fires; otherwise it is hidden at once. dedAnimPlay makes updateAnimation and draw run
   /// m_breakObj.
   /// </summary>
   public void setDedState()
   {
       m_damageAnim = null;
       if(m_breakObj.isUserDataString("vanish"))
        m_breakObj.setUserDataCallback(
            (str) =>
        {
            if (str == "vanish")
            {
                skipDrawUnit = true;
            }
        });
        else
        skipDrawUnit = true;

       dedAnimPlay = true;
   }

   /// <summary>
   /// Same completion step as dedCheck's DED_ANIM branch; every call after the animation has ended
   /// repeats BattleChecker.addBreak and the cut-in, so it is meant to be called only until it
   /// first returns true.
   /// </summary>
   public bool updateDedAnim()
   {
        if (m_breakObj.isEnd())
        {
            if (m_army == UnitManager.ARMY_TYPE_ENEMY)
            {
                BattleChecker.addBreak();
            }
            m_state = BattleParameterUtil.UNIT_STATE_DED;

            if (m_thisBreakUnit != null)
            {
                if (m_hitFlag)
                {
                    m_thisBreakUnit.m_tensionMax = 600;
                    BattleScene.getEventManager().setEventObject(CutinObject.createObject(m_thisBreakUnit));
                }
            }

        }
       return m_breakObj.isEnd();
   }

 /// <summary>
 /// Handles defeat. DED and BREAK_WAIT are final here. DED_ANIM keeps stats zeroed and, when
 /// m_breakObj ends, moves to DED, counts enemy breaks and gives m_thisBreakUnit a cut-in if
 /// m_hitFlag is set. The first call at 0 HP or less picks a scripted break when the script has a
 /// matching label, or the normal break animation otherwise.
 /// </summary>
 public virtual void dedCheck()
 {
     if (m_state == BattleParameterUtil.UNIT_STATE_DED || m_state == BattleParameterUtil.UNIT_STATE_BREAK_WAIT)
     {
         return;
     }
     if (m_state == BattleParameterUtil.UNIT_STATE_DED_ANIM)
     {
         m_nowHP = 0;
         m_colorAdd = 0;
         m_damageColor = 0;
         m_damageIndex = 0;
         // Units docked on this ship are destroyed with it.
         for (int i = 0; i < m_repair.Count; i++)
         {
             m_repair[i].m_nowHP = 0;
             m_repair[i].m_state = BattleParameterUtil.UNIT_STATE_DED;
         }
         if (m_breakObj.isEnd())
         {
             if (m_army == UnitManager.ARMY_TYPE_ENEMY)
             {
                 BattleChecker.addBreak();
             }
             m_state = BattleParameterUtil.UNIT_STATE_DED;

             if (m_thisBreakUnit != null)
             {
                 if (m_hitFlag)
                 {
                     m_thisBreakUnit.m_tensionMax = 600;
                     BattleScene.getEventManager().setEventObject(CutinObject.createObject(m_thisBreakUnit));
                 }
             }

         }
         return;
     }

     if (m_nowHP <= 0)
     {
        // A defeated unit's fire animations are dropped so they stop drawing and holding.
        m_fireAnims.Clear();
       m_fireAnimIndexs.Clear();
        m_returnShip = null;
        m_superAnim = null;
        m_tensionMax = 0;
        for (int i = 0; i < m_repair.Count; i++)
        {
            m_repair[i].m_nowHP = 0;
            m_repair[i].m_state = BattleParameterUtil.UNIT_STATE_DED;
        }

        

        // The label is "break_unit_" plus m_id padded to two digits: m_id 7 gives "break_unit_07",
        // 123 gives "break_unit_123".
        if (BattleScene.getScriptManager() != null && BattleScene.getScriptManager().isLabel("break_unit_" + string.Format("{0:00}", m_id)))
        {
            m_state = BattleParameterUtil.UNIT_STATE_BREAK_WAIT;
            m_colorAdd = 0;
            m_damageColor = 0;
            m_nowHP = 0;
            m_damageIndex = 0;

            // Lets the manager refresh targets now that this unit is out of the fight.
            m_manager.updateTarget();

            switch (m_machine.m_unit.getSize())
            {
                case 0: break;
                case 1: m_damageAnim = new SpriteAnimeObject(); m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3017_a.bytes"); m_damageAnim.ChangeSeq(0); break;
                case 2: m_damageAnim = new SpriteAnimeObject(); m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3018_a.bytes"); m_damageAnim.ChangeSeq(0); break;
                case 3: m_damageAnim = new SpriteAnimeObject(); m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3019_a.bytes"); m_damageAnim.ChangeSeq(0); break;
            
            }

            m_palsy = false;
            
            // Queued in order: camera move, the labelled script, then camera return; the trailing
            // numbers are passed to the events unchanged.
            BattleScene.getEventManager().setEventObject(
                CameraSetEvent.createObject( m_manager, m_pos.y - 240, -1, 0, false, 2200));

            BattleScene.getEventManager().setEventObject(
                ScriptEventObject.createObject(BattleScene.getScriptManager(), "break_unit_" + string.Format("{0:00}", m_id),
                                               m_manager, 2100));

            BattleScene.getEventManager().setEventObject(
                ReturnCameraObject.createObject(m_manager, m_manager.m_offset, m_manager.m_cameraTarget, m_manager.m_cameraArmy, true, 700));
        }
        else
        {

            // Normal defeat: start the break animation, refresh targets and post a message that
            // differs by army.
            m_state = BattleParameterUtil.UNIT_STATE_DED_ANIM;
            m_colorAdd = 0;
            m_damageColor = 0;
            m_nowHP = 0;
            m_damageIndex = 0;

            setDedState();

            m_manager.updateTarget();

           if (m_army == UnitManager.ARMY_TYPE_PLAYER)
           {
               BattleScene.addGuideMessage(m_machine.m_unit.getName() + "已被擊破。");
           }
            else if (m_army == UnitManager.ARMY_TYPE_ENEMY)
            {
                BattleScene.addGuideMessage(m_machine.m_unit.getName() + "已擊破。");
            }
        }
     }
 }

 /// <summary>
 /// Per-frame sprite update. The body sequence changes only when chenge was set, and the body,
 /// break and damage sprites sit at m_pos with y minus 15 plus the damage offset, at z -0.5. A
 /// weapon of data type 99 holds the body at speed 0. Fire animations advance through
 /// updateFireAnim, the runaway start effect is dropped once it ends, and m_superAnim follows the
 /// body slightly in front.
 /// </summary>
 public virtual void updateAnimation()
 {
            if (chenge)
            {
                draw_obj.ChangeSeq(m_way);
                chenge = false;
            }

            draw_obj.m_pos.x = m_pos.x + damageOffsetx[m_damageIndex];
            draw_obj.m_pos.y = m_pos.y - 15 + damageOffsety[m_damageIndex];
            draw_obj.m_pos.z = -0.5f;

            draw_obj.m_scale.x = drawSize();
            draw_obj.m_scale.y = drawSize();
            draw_obj.m_scale.z = 1f;
            if (m_weapon != null)
            {
                if (m_weapon.getParam().param.type != 99)
                {
                    draw_obj.m_speed = 1;
                }
                else
                {
                    draw_obj.m_speed = 0;
                }
            }
            else
            {
                draw_obj.m_speed = 1;
            }
            draw_obj.Update();

            if (dedAnimPlay)
            {
                m_breakObj.m_pos.x = m_pos.x + damageOffsetx[m_damageIndex];
                m_breakObj.m_pos.y = m_pos.y - 15 + damageOffsety[m_damageIndex];
                m_breakObj.m_pos.z = -0.5f;

                m_breakObj.m_scale.x = drawSize();
                m_breakObj.m_scale.y = drawSize();
                m_breakObj.m_scale.z = 1f;
                m_breakObj.m_speed = 1;
                m_breakObj.Update();
            }

            updateFireAnim();


            if (m_damageAnim != null)
            {
                m_damageAnim.m_pos.x = m_pos.x + damageOffsetx[m_damageIndex];
                m_damageAnim.m_pos.y = m_pos.y - 15 + damageOffsety[m_damageIndex];
                m_damageAnim.m_pos.z = -0.5f;

                m_damageAnim.m_scale.x = 1;
                m_damageAnim.m_scale.y = 1;
                m_damageAnim.m_scale.z = 1;
                m_damageAnim.m_speed = 1;
                if (m_palsy == true)
                {
                    m_damageAnim.setSeFlag(false);
                }
                m_damageAnim.Update();

            }

            if(m_runStartAnime != null)
            {
                if(m_runStartAnime.isEnd())
                {
                    m_runStartAnime = null;
                }
                else
                {

                m_runStartAnime.m_pos.x = draw_obj.m_pos.x;
                m_runStartAnime.m_pos.y = draw_obj.m_pos.y;
                m_runStartAnime.m_pos.z = draw_obj.m_pos.z - 0.1f;

                m_runStartAnime.Update();
                }
            }

            if (m_superAnim != null)
            {
                m_superAnim.m_pos.x = draw_obj.m_pos.x;
                m_superAnim.m_pos.y = draw_obj.m_pos.y;
                m_superAnim.m_pos.z = draw_obj.m_pos.z - 0.1f;

                m_superAnim.Update();
            }
       }

       /// <summary>
       /// Computes m_move for this frame. Down or docked units skip it, paralysed ones stay put,
       /// and weapon type 99 returns without writing. Knockback above 0.1 overrides all else.
       /// Otherwise a player unit halted by command mode 2 keeps m_move as it was; a unit with a
       /// target is moved by the AI, one with a support partner walks to it, and a waypoint or
       /// player command mode 1 or 4 walks toward m_temp. Finally m_move is clamped inside the map.
       /// </summary>
       public virtual void moveUpdate()
       {
           if (m_nowHP <= 0 || m_state == BattleParameterUtil.UNIT_STATE_REPAIR)
           {
               return;
           }
           if (m_palsy == true)
           {
               m_move.copy(m_pos);
               return;
           }

            if (m_weapon != null)
            {
                if (m_weapon.getParam().param.type == 99)
                {
                    return;
                }
            }

            // The pointer timer runs only while a guide line is shown, so dashes animate only
            // then.
            if ((m_target == null && m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT) || m_support != null || (getTarget() != null))
            {
                pointerAnimTime++;
                if (pointerAnimTime >= BattleUnit.BattleParameterUtil.POINTER_ANIM_TIME_MAX)
                {
                    pointerAnimTime = 0;
                }
            }

            // Units with m_fAnimType never walk; m_move starts at the current position.
            if (m_fAnimType == true)
            {
                m_move.copy(m_pos);

            }
         if (m_moveHitPower > 0)
         {
             m_moveHitPower *= HIT_POWER_SUB;

             if (m_moveHitPower <= HIT_POWER_SUB_LIMIT)
             {
                 m_moveHitPower = 0;
             }
             else
             {
                // Power 10 decays to 8 this frame, so with vec (1,0) m_move lands 8 units right of
                // m_pos.
                m_move.x = m_pos.x + m_movePowerVec.x * m_moveHitPower;
                m_move.y = m_pos.y + m_movePowerVec.y * m_moveHitPower;
             }

         }

           // Clamped here with the same bounds as at the end of the method, then returns.
           if (m_fAnimType == true)
           {
               m_move.x = Common.CLAMP(UnitManager.MAP_WIDTH_SIZE - getSize(), getSize(), m_move.x);
               m_move.y = Common.CLAMP(UnitManager.MAP_HEIGHT_SIZE - getSize() * BattleParameterUtil.UNIT_ELLIPSE_PARAM, getSize() * BattleParameterUtil.UNIT_ELLIPSE_PARAM, m_move.y);
               if (m_move.y + getSize() * BattleParameterUtil.UNIT_ELLIPSE_PARAM  > 890f)
               {
                   m_move.y = 890f - getSize() * BattleParameterUtil.UNIT_ELLIPSE_PARAM;
               }

               return;
           }


           // Only a unit not being knocked back chooses its own movement.
           if (m_moveHitPower <= 0)
           {
                if (m_priorty == false &&
                    BattleScene.getCommandMode() == 2 &&
                    m_army == UnitManager.ARMY_TYPE_PLAYER &&
                    m_ai.runawayMode == false)
                {
                    return;
                }

               if (getTarget() == null)
               {
                   if (m_support != null)
                   {
                       Vector2 dirsupport = m_support.m_pos - m_pos;

                       float lenghtsupport = Vector2.lenght(dirsupport) - (getSize() + m_support.getSize());

                       // Stops once the footprint gap to the partner is 50 or less, returning to
                       // state NONE.
                       if (lenghtsupport <= 50)
                       {
                           draw_obj = move_obj;
                           m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_NONE;
                           m_move.copy(m_pos);
                           return;
                       }

                       Vector2 normalsupport = Vector2.normal(dirsupport);
                       byte waysupport = 0;

                       if (Common.ABS(normalsupport.x) > Common.ABS(normalsupport.y))
                       {
                           waysupport = (byte)(normalsupport.x >= 0 ? (byte)BattleGameParam.DirParam.RIGHT : (byte)BattleGameParam.DirParam.LEFT);
                       }
                       else
                       {
                           waysupport = (byte)(normalsupport.y >= 0 ? (byte)BattleGameParam.DirParam.DOWN : (byte)BattleGameParam.DirParam.UP);
                       }
                       if (waysupport != m_way && m_noWay == false)
                       {
                           m_way = waysupport;
                           chenge = true;
                       }

                       // Step is the move speed capped by the current gap: speed 12 with a gap of
                       // 60 moves 12.
                       lenghtsupport = Common.MIN(getMoveSpeed(), lenghtsupport);

                       if (m_noMove == true)
                       {
                           m_move.copy(m_pos);
                       }
                       else
                       {
                           m_move.copy(m_pos.x + normalsupport.x * lenghtsupport, m_pos.y + normalsupport.y * lenghtsupport);
                       }

                       return;
                   }

                   //AIが暴走してたらマップ外にでないように異動を制限かける。
                   if (m_ai.runawayMode == true)
                   {
                       m_move.copy(m_pos);
                   }
                   else if ((m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT) ||
                            (m_army == UnitManager.ARMY_TYPE_PLAYER && BattleScene.getCommandMode() == 1)
                            || (m_army == UnitManager.ARMY_TYPE_PLAYER && BattleScene.getCommandMode() == 4))
                   {
                       // When not already heading to a point, player command modes 1 and 4 place
                       // the waypoint straight up or down from the current x, at y -1 or 961.
                       if (m_state != BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT)
                       {
                           if (m_army == UnitManager.ARMY_TYPE_PLAYER && BattleScene.getCommandMode() == 1)
                           {
                               m_temp.copy(m_pos.x, -1);
                           }
                           else if (m_army == UnitManager.ARMY_TYPE_PLAYER && BattleScene.getCommandMode() == 4)
                           {
                               m_temp.copy(m_pos.x, 961f);
                           }
                       }

                       Vector2 tempDir = m_temp - m_pos;
                       float lenght = Vector2.lenght(tempDir);
                       // Arrival within 0.001 ends the move: priority is cleared, state returns to
                       // NONE and chenge forces a sequence refresh.
                       if (lenght <= 1 * 0.001f)
                       {
                           chenge = true;
                           m_priorty = false;
                           draw_obj = move_obj;
                           m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_NONE;
                           m_move.copy(m_pos);

                           return;
                       }

                       Vector2 normal = Vector2.normal(tempDir);
                       byte way = 0;

                       if (Common.ABS(normal.x) > Common.ABS(normal.y))
                       {
                           way = (byte)(normal.x >= 0 ? (byte)BattleGameParam.DirParam.RIGHT : (byte)BattleGameParam.DirParam.LEFT);
                       }
                       else
                       {
                           way = (byte)(normal.y >= 0 ? (byte)BattleGameParam.DirParam.DOWN : (byte)BattleGameParam.DirParam.UP);
                       }
                       if (way != m_way && m_noWay == false)
                       {
                           m_way = way;
                           chenge = true;
                       }

                       // Capped by the remaining distance so the unit lands exactly on the
                       // waypoint.
                       lenght = Common.MIN(getMoveSpeed(), lenght);

                       if (m_noMove == true)
                       {
                           m_move.copy(m_pos);
                       }
                       else
                       {
                           m_move.copy(m_pos.x + normal.x * lenght, m_pos.y + normal.y * lenght);
                       }
                   }
                   else
                   {
                       //ダンマリ
                       m_move.copy(m_pos);
                   }
                   
               }
               else
               {
                   // The AI moves only units that have a target.
                   m_ai.update();
               }

           }
           // Keeps the footprint inside the map: x within getSize() of each side and y within 0.8
           // times getSize() of each edge.
           m_move.x = Common.CLAMP(UnitManager.MAP_WIDTH_SIZE - getSize(), getSize(), m_move.x);
           m_move.y = Common.CLAMP(UnitManager.MAP_HEIGHT_SIZE - getSize()*BattleParameterUtil.UNIT_ELLIPSE_PARAM, getSize() * BattleParameterUtil.UNIT_ELLIPSE_PARAM, m_move.y);
           if (m_aiNumber == 90)
           {
               return;
           }
           // Extra cap on y: with size 20, m_move.y may be at most 890 - 16 = 874. AI number 90 is
           // exempt.
           if(m_move.y + getSize() * BattleParameterUtil.UNIT_ELLIPSE_PARAM > 890f)
           {
               m_move.y = 890f - getSize() * BattleParameterUtil.UNIT_ELLIPSE_PARAM;
           }
       }

   /// <summary>
   /// Returns the target, following support links, so a supporting unit reports its partner's
   /// target. Supporting itself, or a partner that supports this unit back, clears m_support and
   /// returns null.
   /// </summary>
   public BattleUnit getTarget()
   {
       if (m_support != null)
       {
           if (m_support == this)
           {
               m_support = null;
               return null;
           }

           if (m_support.m_support == this)
           {
               m_support = null;
               return null;
           }

           return m_support.getTarget();
       }

       return m_target;
   }

   /// <summary>
   /// Drops a target at exactly 0 HP, together with priority, before the AI decides.
   /// </summary>
   public virtual void updateTarget()
   {
       if (m_target != null && m_target.getNowHP() == 0)
       {
           m_target = null;
           m_priorty = false;
       }
       m_ai.updateTarget();
   }

   protected virtual void repairCallFunc() { }
   /// <summary>
   /// Docks with the return ship once the footprint gap, floored at 0, is 10 or less: state REPAIR,
   /// a 60-frame minimum stay, and the ship's m_repair list takes the unit. Returning true ends
   /// this frame's update. Paralysed or already docked units do not dock.
   /// </summary>
   protected virtual bool returnShip()
   {
       if (m_returnShip != null && m_palsy == false && m_state != BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           Vector2 dir = m_pos - m_returnShip.m_pos;
           float lenght = Common.MAX(0, Vector2.lenght(dir) - getSize() - m_returnShip.getSize());
           if (lenght <= 10)
           {
               BattleScene.addGuideMessage(m_machine.m_unit.getName() + "回歸母艦。ＨＰ回復進行。");
               m_state = BattleParameterUtil.UNIT_STATE_REPAIR;
               repairTime = 60;
               m_returnShip.m_repair.Add(this);
               repairCallFunc();
               m_manager.updateTarget();
               return true;
           }
       }
       return false;
   }

   /// <summary>
   /// Ships only. Each frame each docked unit gains a fraction of its max HP set by rarity, scaled
   /// by the ship's repair speed and truncated: 5000 HP at rarity 1 and speed 1 gains 5, and at
   /// rarity 2 also 5 (5.8 truncated). A rarity outside 1..7 keeps factor 1, a full heal in one
   /// frame. A unit relaunches once full and its repairTime has reached 0.
   /// </summary>
   protected virtual void repairFunc()
   {
       if (isShip() == false)
       {
           return;
       }
       for (int i = 0; i < m_repair.Count; i++ )
       {

           float addhp = 1;
           switch (m_repair[i].m_machine.m_unit.getRarity())
           {
               case 1: addhp = 0.001f; break;
               case 2: addhp = 0.00116f; break;
                case 3: addhp = 0.00133f; break;
                case 4: addhp = 0.0015f; break;
                case 5: addhp = 0.0016f; break;
                case 6: addhp = 0.0018f; break;
                case 7: addhp = 0.002f; break;
           }
           addhp *= m_machine.getAddUnit_RepirSpeed();
           m_repair[i].m_nowHP = Common.MIN(m_repair[i].m_machine.m_unit.getHp(), m_repair[i].m_nowHP + (int)(m_repair[i].m_machine.m_unit.getHp() * addhp));

           m_repair[i].repairTime = (short)Common.MAX(0, m_repair[i].repairTime - 1);
           if (m_repair[i].m_nowHP >= m_repair[i].m_machine.m_unit.getHp() && m_repair[i].repairTime == 0)
           {
                m_repair[i].m_pos.copy(m_pos);
                // The relaunch point is the ship's position moved along -y by both sizes times
                // 0.8, just clear of the ship's footprint.
                m_repair[i].m_pos += new Vector2(0, -1) * ((m_repair[i].m_machine.m_unit.getSize() + getSize()) * BattleParameterUtil.UNIT_ELLIPSE_PARAM);

               m_repair[i].m_returnShip = null;
               m_repair[i].m_state = BattleParameterUtil.UNIT_STATE_NONE;
               m_repair[i].m_priorty = false;
                m_repair[i].skipDrawUnit = false;
                m_repair[i].no_drawUnit = false;
                m_repair[i].dedAnimPlay = false;

               m_manager.updateTarget();

               BattleScene.addGuideMessage(m_repair[i].m_machine.m_unit.getName() + "從母艦出擊。回歸戰線。");

               // Removing and stepping i back keeps the loop on the next unit.
               m_repair.RemoveAt(i);
               i--;
           }
       }
   }
   /// <summary>
   /// Counts paralysis down once per frame; at 0 it ends and clears the damage effect and the
   /// pressure flag.
   /// </summary>
   protected virtual void palsyFunc()
   {
       if (m_palsy == true)
       {
           m_palsyTime--;
           if (m_palsyTime <= 0)
           {
               m_palsyTime = 0;
               m_palsy = false;
               m_damageAnim = null;
               m_pressure = false;
           }
       }
   }
   protected virtual bool isActive()
   {
       if (m_nowHP <= 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           return false;
       }

       return true;
   }
   /// <summary>
   /// Hit feedback fades: the red tint falls by 4 per frame and the offset index by 1, so an index
   /// of 21 shifts the sprite for 21 frames.
   /// </summary>
   protected virtual void damegeFunc()
   {
       m_damageColor = Common.MAX(0, m_damageColor - 4);
       m_damageIndex = Common.MAX(0, m_damageIndex - 1);
   }

    protected virtual void blowFunc()
    {
        if (m_blowObject != null)
        {
            m_blowObject.update(this);
        }
    }

   /// <summary>
   /// By C# precedence the first test is (tension above 0 and not runaway) or runaway mode 2. That
   /// branch loads the tension effect (ship or non-ship file) if missing and counts tension down,
   /// removing that effect and posting TensionDown at 0. Runaway mode 1 or an active HP ability
   /// instead shows the other effect, calling setOPEffect whenever it is created, while still
   /// counting tension down. Otherwise any effect is cleared.
   /// </summary>
   protected virtual void tensionMaxFunc()
   {
       if (m_tensionMax > 0 && m_ai.runawayMode == false || m_ai.runawayMode2)
       {

            if (m_superAnim == null)
            {
                m_superAnim = new SpriteAnimeObject();

                if (m_machine.isShip())
                {
                    m_superAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3023_a.bytes");
                }
                else
                {
                    m_superAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3022_a.bytes");
                }
                m_superAnim.ChangeSeq(0);

                addStateAnimeNumber = 1;
            }
            m_tensionMax = Common.MAX(0, m_tensionMax - 1);
            if (m_tensionMax <= 0)
            {
                if (addStateAnimeNumber == 1)
                {
                    m_superAnim = null;
                    addStateAnimeNumber = 0;
                }
                BattleScene.getEffectObjManager().add(TensionDown.createObject(this));
            }
        }
       else if(m_ai.runawayMode || isDrawActHp() || m_ai.runawayMode2)
       {
           if (m_tensionMax > 0)
           {

               m_tensionMax = Common.MAX(0, m_tensionMax - 1);
               if (m_tensionMax <= 0)
               {
                   BattleScene.getEffectObjManager().add(TensionDown.createObject(this));
               }
           }



            if (m_superAnim == null || addStateAnimeNumber != 2)
            {
                setOPEffect();


                m_superAnim = new SpriteAnimeObject();
                m_superAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3026_a.bytes");
                m_superAnim.ChangeSeq(0);
                addStateAnimeNumber = 2;
            }
       }
       else
       {
            addStateAnimeNumber = 0;
            m_superAnim = null;
       }
   }
   /// <summary>
   /// Player units pulse during a skill: m_colorAdd climbs 0.2 per frame to 8, jumps to -8 and
   /// climbs again, an 80-frame cycle. draw squares it, so the added tint runs from 128 down to 0
   /// and back to 128.
   /// </summary>
   protected virtual void skillcombFunc()
   {
       if (BattleScene.isSkill() == true && m_army == UnitManager.ARMY_TYPE_PLAYER)
       {
           m_colorAdd = Common.MIN(8, m_colorAdd + 0.2f);

           if (m_colorAdd >= 8)
           {
               m_colorAdd = -8;
           }
       }
       else
       {
           m_colorAdd = 0;
       }
   }
   /// <summary>
   /// Blocks all action for AI number 255, paralysis and knockback, and for weapon data types 8 and
   /// 35 while a fire animation holds movement or facing. m_weapon must be non-null.
   /// </summary>
   protected virtual bool isAttack()
   {
       if (m_aiNumber == 255)
       {
           return false;
       }

       if (m_palsy == true)
       {
           return false;
       }

       if (m_moveHitPower > 0f)
       {
           return false;
       }

        if ((m_weapon.getParam().param.type == 8 && m_noWay == true ) ||( m_weapon.getParam().param.type == 8 && m_noMove == true))
        {
            return false;
        }

        if ((m_weapon.getParam().param.type == 35 && m_noWay == true) || (m_weapon.getParam().param.type == 35 && m_noMove == true))
        {
            return false;
        }

        return true;
   }

   /// <summary>
   /// For m_fAnimType units this returns true, so the normal attack path never runs. In MOVE_POINT
   /// with no hold active, attack is called until it returns non-zero; bit 1 of that result then
   /// holds position and bit 2 facing.
   /// </summary>
   protected virtual bool moveActionFunc(ObjectManager manager)
   {
       if (m_fAnimType == true)
       {
           if (m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT && m_noWay == false && m_noMove == false)
           {
               int re = 0;
               while (true)
               {
                   re = m_weapon.attack(manager);
                   if (re != 0)
                   {
                       break;
                   }

               }

               if ((re & 1) == 1)
               {
                   m_noMove = true;
               }
               if ((re & 2) == 2)
               {
                   m_noWay = true;
               }
           }
           return true;
       }
       return false;
   }
    /// <summary>
    /// A weapon of data type 99 only plays its own update and keeps no target.
    /// </summary>
    protected virtual bool animetionOnlyWeapon()
    {
        if (m_weapon != null)
        {
            if (m_weapon.getParam().param.type == 99)
            {
                m_weapon.update();

                m_target = null;
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// A player unit in command mode 2 without priority or runaway does not attack.
    /// </summary>
    protected virtual bool stopAttackMode()
    {
        if (m_priorty == false && BattleScene.getCommandMode() == 2
            && m_army == UnitManager.ARMY_TYPE_PLAYER && m_ai.runawayMode == false)
        {
            return true;
        }

        return false;
    }

   /// <summary>
   /// Gap between footprints, floored at 0.
   /// </summary>
   protected virtual float getTargetLength(BattleUnit target)
    {
        return Common.MAX(0, Vector2.lenght(m_pos - target.m_pos) - (getSize() + target.getSize()));
    }

    protected virtual void checkSupport()
   {
       if (m_support != null)
       {
           if (m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED_ANIM || m_support.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED)
           {
               m_support = null;
           }
       }
   }

   /// <summary>
   /// In range (a gap below the attack area, or always for data types 8 and 9) the unit enters
   /// BATTLE and fires; bit 1 of the result sets m_noMove and bit 2 m_noWay, so 3 sets both. These
   /// stay until the fire animations finish.
   /// </summary>
   protected virtual bool attackFunc(BattleUnit target, ObjectManager manager)
    {
        if (m_weapon != null)
        {
            float x = (m_weapon.getParam().param.type == 8 || m_weapon.getParam().param.type == 9) ? 99999 : getAttackArea();
            if (getTargetLength(target) < x)
            {
                m_state = BattleParameterUtil.UNIT_STATE_BATTLE;

                int re = m_weapon.attack(manager);
                if ((re & 1) == 1)
                {
                    m_noMove = true;
                }
                if ((re & 2) == 2)
                {
                    m_noWay = true;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Out of range: the weapon still updates and state becomes MOVE_ENEMY.
    /// </summary>
    protected virtual void noAttackFunc()
    {
        if (m_weapon != null)
        {
            m_weapon.update();
        }
        m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
    }

    public bool isAlive()
    {

        if (m_state == BattleParameterUtil.UNIT_STATE_DED || m_nowHP == 0 || m_state == BattleParameterUtil.UNIT_STATE_REPAIR)
            return false;
        return true;
    }

   /// <summary>
   /// Per-frame logic. Inactive units stop at once; then paralysis, docking (which ends the frame),
   /// ship repair, damage fade, blow object, tension and skill tint run. Attacking follows only if
   /// isAttack allows it and no special weapon path or command stop takes over: with a target the
   /// unit fires when in range and chases otherwise.
   /// </summary>
   public virtual void update(ObjectManager manager)
   {
       
           if (isActive() == false)
           {
               return;
           }

           palsyFunc();

           if (returnShip() == true)
           {
               return;
           }

           repairFunc();

           damegeFunc();

            blowFunc();

           tensionMaxFunc();

           skillcombFunc();

           if (isAttack() == false)
           {
               return;
           }

           if (moveActionFunc(manager) == true)
           {
               return;
           }

            if (animetionOnlyWeapon() == true)
            {
                return;
            }

           if (stopAttackMode() == true)
           {
               return;
           }

           BattleUnit target = getTarget();
           if (target == null)
           {
               return;
           }
           // Only a target that is both at 0 HP and docked is dropped here.
           if (target.m_nowHP <= 0 && target.m_state == BattleParameterUtil.UNIT_STATE_REPAIR)
           {
               m_target = null;
               checkSupport();
               return;
           }

           if (attackFunc(target, manager) == false)
           {
               noAttackFunc();
               return;
           }
           checkSupport();
   }
   


   /// <summary>
   /// Ground ring getSize() wide and 0.8 as tall, in army color with the overrides for m_id 8 and
   /// runaway player units.
   /// </summary>
   public virtual void drawCircle()
   {
       if (m_nowHP == 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           return;
       }

       UnitColor teamColor = BattleParameterUtil.ARMY_COLOR[(int)m_army];
       if (m_id == 8)
       {
           teamColor = BattleParameterUtil.ARMY_COLOR[3];
       }
       if (m_ai.runawayMode && m_army == UnitManager.ARMY_TYPE_PLAYER)
       {
           teamColor = BattleParameterUtil.ARMY_COLOR[4];
       }

        ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/round.png",
         -getSize(), -getSize() * BattleParameterUtil.UNIT_ELLIPSE_PARAM, getSize(), getSize() * BattleParameterUtil.UNIT_ELLIPSE_PARAM, 0.8f,
         Matrix44.createTranslate(m_pos.x, m_pos.y, 0),
         teamColor.r, teamColor.g, teamColor.b,
         teamColor.a, 0, 0, 1, 1, false, false);

   }

   /// <summary>
   /// Fully transparent color, scaled to the size horizontally and 0.75 of it vertically, at z 0.4.
   /// </summary>
   public virtual void drawCircleDepth()
   {
       if (m_nowHP == 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           return;
       }

        ValteRio2DManager.drawTest("no",new UnityEngine.Color(0,0,0,0),Matrix44.createScale(getSize(), getSize() * 0.75f, 1)
            * Matrix44.createTranslate(m_pos.x, m_pos.y, 0.4f));
    }



   /// <summary>
   /// For beam weapons with no fire hold active, draws the aiming line.
   /// </summary>
   public virtual void drawFireLine()
   {
       if (m_nowHP == 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           return;
       }

       if (m_weapon.getParam().param.type == 8 || m_weapon.getParam().param.type == 9 || m_weapon.getParam().param.type == 10)
       {
           if (m_noWay == false && m_noMove == false)
           {
               ((LargeBeamWeapon)m_weapon).fireLineDraw();
           }
       }
   }
   
   /// <summary>
   /// Straight guide line, first match wins: the waypoint when heading to a point without a target,
   /// then the support partner, then the target through getTarget.
   /// </summary>
   public void drawLine()
   {
       if (m_nowHP == 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           return;
       }

       UnitColor teamColor = BattleParameterUtil.ARMY_COLOR[(int)m_army];
       if (m_id == 8)
       {
           teamColor = BattleParameterUtil.ARMY_COLOR[3];
       }
       if (m_target == null && m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT)
       {
           if (m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT)
           {
               ValteRio2DManager.drawLine(m_pos.x, m_pos.y, m_temp.x, m_temp.y, 0.5f, 5, teamColor.r, teamColor.g, teamColor.b, 0.2f);
           }
       }
       else if(m_support != null)
       {
           BattleUnit support = m_support;
               ValteRio2DManager.drawLine(m_pos.x, m_pos.y, support.m_pos.x, support.m_pos.y, 0.5f, 5, teamColor.r, teamColor.g, teamColor.b, 0.2f);
       }
       else if (getTarget() != null)
       {
           BattleUnit target = getTarget();
           ValteRio2DManager.drawLine(m_pos.x, m_pos.y, target.m_pos.x, target.m_pos.y, 0.5f, 5, teamColor.r, teamColor.g, teamColor.b, 0.2f);
       }
   }
   /// <summary>
   /// Dashed version of drawLine with the same priority: sprites every 60 units along the line,
   /// starting pointerAnimTime units from the unit, so a length of 150 at time 20 places dashes at
   /// 20, 80 and 140.
   /// </summary>
   public void drawLineAnim()
   {
       if (m_nowHP == 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           return;
       }

       UnitColor teamColor = BattleParameterUtil.ARMY_LINE_COLOR[(int)m_army];
       if (m_id == 8)
       {
           teamColor = BattleParameterUtil.ARMY_COLOR[3];
       }
       if ((m_target == null && m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT))
       {
           if (m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_POINT)
           {
               Vector2 normal = Vector2.normal(m_temp - m_pos);

               float mdx = m_pos.x - m_temp.x;
               float mdy = m_pos.y - m_temp.y;

               float rad = 0.0f;

               if (mdx == 0.0f && mdy == 0.0f)
               {
                   rad = 0.0f;
               }
               else
               {
                   // -atan2(dx, dy) turns the dash, whose long side lies on y, to follow the line;
                   // coincident points use 0.
                   rad = (float)-System.Math.Atan2((double)mdx, (double)mdy);
               }

               float lenght = Vector2.lenght(m_temp - m_pos);

               for (float i = pointerAnimTime; i < lenght; i += BattleParameterUtil.POINTER_ANIM_TIME_MAX)
               {
                    ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/scanningline.png",                        
                                             -2.5f
                                             , -7.5f
                                             ,2.5f
                                             , 7.5f
                                             , 0.5f,
                                             Matrix44.createRotationZ(rad) *
                                             Matrix44.createTranslate(m_pos.x + normal.x * i, m_pos.y + normal.y * i, 0),
                                             teamColor.r, teamColor.g, teamColor.b, teamColor.a, 0, 0, 1, 1, false, false);
               }
           }
       }
       else if (m_support != null)
       {
           BattleUnit support = m_support;

           Vector2 normal = Vector2.normal(support.m_pos - m_pos);

           float mdx = m_pos.x - support.m_pos.x;
           float mdy = m_pos.y - support.m_pos.y;

           float rad = 0.0f;

           if (mdx == 0.0f && mdy == 0.0f)
           {
               rad = 0.0f;
           }
           else
           {
               rad = (float)-System.Math.Atan2((double)mdx, (double)mdy);
           }

           float lenght = Vector2.lenght(support.m_pos - m_pos);

           for (float i = pointerAnimTime; i < lenght; i += BattleParameterUtil.POINTER_ANIM_TIME_MAX)
           {
               ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/scanningline.png", 
                   -2.5f
                   , -7.5f
                   ,2.5f
                   , 7.5f
                   , 0.5f,
                   Matrix44.createRotationZ(rad) *
                   Matrix44.createTranslate(m_pos.x + normal.x * i, m_pos.y + normal.y * i, 0),
                   teamColor.r, teamColor.g, teamColor.b, teamColor.a, 0, 0, 1, 1, false, false);
           }
       }

          else if (getTarget() != null)
       {
           BattleUnit targettt = getTarget();

           Vector2 normal = Vector2.normal(targettt.m_pos - m_pos);

           float mdx = m_pos.x - targettt.m_pos.x;
           float mdy = m_pos.y - targettt.m_pos.y;

           float rad = 0.0f;

           if (mdx == 0.0f && mdy == 0.0f)
           {
               rad = 0.0f;
           }
           else
           {
               rad = (float)-System.Math.Atan2((double)mdx, (double)mdy);
           }
           float lenght = Vector2.lenght(targettt.m_pos - m_pos);

               for (float i = pointerAnimTime; i < lenght; i += BattleParameterUtil.POINTER_ANIM_TIME_MAX)
                {
                    ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/scanningline.png",
                                            -2.5f
                                            , -7.5f
                                            ,2.5f
                                            , 7.5f
                                           , 0.5f,
                                            Matrix44.createRotationZ(rad) *
                                            Matrix44.createTranslate(m_pos.x + normal.x * i, m_pos.y + normal.y * i, 0),
                                            teamColor.r, teamColor.g, teamColor.b, teamColor.a, 0, 0, 1, 1, false, false);
               }

       }
   }
   /// <summary>
   /// Draws beam fire animations (data types 8 to 10) at their anchor part on the body, rotated by
   /// the beam's fire direction. The positive offsetz pass takes anchors with bit 2 of m_flip set
   /// and the other pass those without, so each is drawn in one pass.
   /// </summary>
   public virtual void largeBeamDraw(float offsetz)
   {
       for (int i = 0; i < m_fireAnims.Count; i++)
       {
           SpriteAnimetion.OSpriteInfo info = getbulletPos(m_fireAnimIndexs[i]);
           
           if (offsetz > 0)
           {
               if ((info.m_flip & 2) != 2)
               {
                   continue;
               }
           }
           else
           {
               if ((info.m_flip & 2) != 0)
               {
                   continue;
               }
           }


           if (m_fireAnims[i].weapon.m_data.param.type == 8 || m_fireAnims[i].weapon.m_data.param.type == 9 || m_fireAnims[i].weapon.m_data.param.type == 10)
           {
               m_fireAnims[i].anim.Draw(Matrix44.createRotationZ(((LargeBeamWeapon)m_fireAnims[i].weapon).getFireDir()) * Matrix44.createTranslate(info.m_posX + draw_obj.m_pos.x, info.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
           }

       }
   }
   /// <summary>
   /// Draws type 11 fire animations that have more than one sequence, unrotated, split between
   /// passes by the anchor's flip bit 2.
   /// </summary>
   public virtual void allwayDraw(float offsetz)
   {
       for (int i = 0; i < m_fireAnims.Count; i++)
       {

           SpriteAnimetion.OSpriteInfo info = getbulletPos(m_fireAnimIndexs[i]);
           if (offsetz > 0)
           {
               if ((info.m_flip & 2) != 2)
               {
                   continue;
               }
           }
           else
           {
               if ((info.m_flip & 2) == 2)
               {
                   continue;
               }
           }

            if (m_fireAnims[i].weapon.getParam().param.type == 11 && m_fireAnims[i].anim.GetNumSeq() > 1)
            {
                m_fireAnims[i].anim.Draw(Matrix44.createTranslate(info.m_posX + draw_obj.m_pos.x, info.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
            }
       }
   }
   /// <summary>
   /// Draws non-beam fire animations. Multi-sequence ones already face the right way;
   /// single-sequence ones are rotated by fire_dirs2 or fire_dirs using the body's sequence index.
   /// </summary>
   public virtual void commonDraw(float offsetz)
   {
       for (int i = 0; i < m_fireAnims.Count; i++)
       {
           if (m_fireAnims[i].weapon.m_data.param.type == 8 || m_fireAnims[i].weapon.m_data.param.type == 9 || m_fireAnims[i].weapon.m_data.param.type == 10)
           {
               continue;
           }
           SpriteAnimetion.OSpriteInfo info = getbulletPos(m_fireAnimIndexs[i]);
           if (offsetz > 0)
           {
               if ((info.m_flip & 2) != 2)
               {
                   continue;
               }
           }
           else
           {
               if ((info.m_flip & 2) == 2)
               {
                   continue;
               }
           }

           if (m_fireAnims[i].anim.GetNumSeq() > 1)
           {
               m_fireAnims[i].anim.Draw(Matrix44.createTranslate(info.m_posX + draw_obj.m_pos.x, info.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
           }
           else if (  draw_obj.GetNumSeq() <= 2)
           {
               m_fireAnims[i].anim.Draw(Matrix44.createRotationZDeg(fire_dirs2[draw_obj.GetSeqIndex()]) * 
                   Matrix44.createTranslate(info.m_posX + draw_obj.m_pos.x, info.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
           }
           else
           {
               m_fireAnims[i].anim.Draw( Matrix44.createRotationZDeg(fire_dirs[draw_obj.GetSeqIndex()])* 
                   Matrix44.createTranslate(info.m_posX + draw_obj.m_pos.x, info.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
           }
       }
   }
   /// <summary>
   /// A hammer weapon draws its first layer on the negative pass and its normal layer on the
   /// positive pass.
   /// </summary>
   public virtual void hummerDraw(float offsetz)
   {
       if (m_weapon != null && m_weapon.getParam().param.type == 7 && m_nowHP>0)
       {
           if (offsetz < 0)
           {
               ((HammerWeapon)m_weapon).drawFirst();
           }
           else
           {
               ((HammerWeapon)m_weapon).drawNormal();
           }
       }
   }

   /// <summary>
   /// Draw order: hammer and the positive fire pass with depth off, the body with additive tint,
   /// the break animation, the negative fire pass and hammer with depth off, then the damage,
   /// runaway or tension effects and the blow object. Docked units draw nothing.
   /// </summary>
   public virtual void draw()
   {
       if (m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           return;
       }

       ValteRio2DManager.setDepthEnable(false);
       hummerDraw(1);

       if(BattleScene.getObjectHide() == false)
       {
           for (int i = 0; i < m_fireAnims.Count; i++)
           {
               largeBeamDraw(1);
               allwayDraw(1);
               commonDraw(1);
           }
       }
       ValteRio2DManager.setDepthEnable(true);
       if (skipDrawUnit == false && no_drawUnit == false)
       {
           // Red is the damage tint plus the skill tint, clamped to 0..128; green and blue take
           // the skill tint alone, m_colorAdd squared times 2, which is 128 at plus or minus 8.
           byte r = (byte)(Common.CLAMP(128, 0, m_damageColor + m_colorAdd * m_colorAdd * 2));
           draw_obj.color.setR(r);
           draw_obj.color.setG((byte)(m_colorAdd * m_colorAdd * 2));
           draw_obj.color.setB((byte)(m_colorAdd * m_colorAdd * 2));
           ValteRio2DManager.setAddEnable(true);
           draw_obj.Draw(Matrix44.createTranslate(draw_obj.m_pos.x + m_drawOffset.x, draw_obj.m_pos.y + m_drawOffset.y, draw_obj.m_pos.z));
           ValteRio2DManager.setAddEnable(false);
       }
       if (dedAnimPlay)
       {
           m_breakObj.Draw(Matrix44.createTranslate(draw_obj.m_pos.x + m_drawOffset.x, draw_obj.m_pos.y + m_drawOffset.y, draw_obj.m_pos.z));
       }

       if (BattleScene.getObjectHide() == false)
       {
           ValteRio2DManager.setDepthEnable(false);
           largeBeamDraw(-1);
           allwayDraw(-1);
           commonDraw(-1);

       }
       hummerDraw(-1);

       // Overlays only for units above 0 HP; the runaway start effect hides m_superAnim while it
       // plays.
       if (m_nowHP == 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {

       }
       else
       {
            if (m_damageAnim != null)
            {
                m_damageAnim.Draw();
            }

            if (m_runStartAnime != null)
            {
                m_runStartAnime.Draw();
            }
            else if (m_superAnim != null)
            {
                m_superAnim.Draw();
            }

            if (m_blowObject != null)
            {
                m_blowObject.draw(this);
            }
        }

       ValteRio2DManager.setDepthEnable(true);

   }
   /// <summary>
   /// White bar 45 wide, green 43 wide inside, and red drawn from the right for lost HP: at 750 of
   /// 1000 the lost fraction is 0.25, so red runs from x+18.25 to x+29.
   /// </summary>
   public virtual void drawLife()
   {
       if (m_nowHP == 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           return;
       }

       ValteRio2DManager.drawLine(m_pos.x - 15, m_pos.y + 25, m_pos.x + 30, m_pos.y + 25, -1f, 10, 1, 1, 1, 1);
       ValteRio2DManager.drawLine(m_pos.x - 14, m_pos.y + 25, m_pos.x + 29, m_pos.y + 25, -1.1f, 8, 0, 1, 0, 1);

       float lenghtAdjust = 1 - (float)((float)m_nowHP / (float)m_machine.getHP());
       ValteRio2DManager.drawLine(m_pos.x + 29 - lenghtAdjust * 43, m_pos.y + 25, m_pos.x + 29, m_pos.y + 25, -1.2f, 8, 1, 0, 0, 1);
   }
   /// <summary>
   /// Icon sequence is 13 plus the range attribute capped at 4, so 13..17, or 17 for battle type 0;
   /// raid boss beams and m_advantage force 17. Status icons for three-way cancel, luck shot and
   /// skill speed are drawn with depth off, then the previous depth setting is restored.
   /// </summary>
   public virtual void drawIcon()
   {
       if (m_nowHP == 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           return;
       }

       short addrange;

       if (GameParameter.WeaponRangeSetting.getBaseAttribute(m_machine.getBattleType()) >= 4)
       {
           addrange = 4;
       }
       else
       {
           addrange = (short)GameParameter.WeaponRangeSetting.getBaseAttribute(m_machine.getBattleType());
       }

       if ((m_weapon.getParam().param.type == 8 && isRaidBoss() == true)
            || (m_weapon.getParam().param.type == 9 && isRaidBoss() == true)
            || (m_weapon.getParam().param.type == 10 && isRaidBoss() == true)
           || m_advantage == true
           )
       {
           addrange = 4;
       }

       m_icon_obj.drawSetSequenceAndTime((short)(m_machine.getBattleType() == 0 ? 17 : 13 + addrange), 0, Matrix44.createTranslate(m_pos.x -30, m_pos.y + 18, -1.2f));
       if (BattleScene.getBattleAnim() != null)
       {
           bool depth = ValteRio2DManager.getDepthEnable();
           ValteRio2DManager.setDepthEnable(false);

           if (m_three_way_cancel == true)
               BattleScene.getBattleAnim().drawSetSequenceAndTime(40, 0, Matrix44.createTranslate(m_pos.x -30, m_pos.y + 30, 0));
           if(luck_shot_mode == true)
                BattleScene.getBattleAnim().drawSetSequenceAndTime(41, 0, Matrix44.createTranslate(m_pos.x -15, m_pos.y + 30, 0));
           if (m_skillAddSpeed > 0)
               BattleScene.getBattleAnim().drawSetSequenceAndTime(39, 0, Matrix44.createTranslate(m_pos.x, m_pos.y + 30, 0));
            
           ValteRio2DManager.setDepthEnable(depth);
       }
   }
   public virtual void drawLv()
   {
       if (m_nowHP == 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           return;
       }

        ValteRio2DManager.drawText("Lv" + m_machine.m_unit.getLevel(), m_pos.x - 14, m_pos.y + 19, -1.2f, UnityEngine.Color.white, 7, 7, UnityEngine.TextAnchor.LowerLeft);
   }
   public void drawHitUnit()
   {
       if (m_nowHP == 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           return;
       }
       // Marker placed half the size to the right and up (y minus half the size) from the body.
       if (m_hitFlag)
       {
           ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/ex.png",  -20, -20, 20, 20, -1f, Matrix44.createTranslate(draw_obj.m_pos.x + getSize() * 0.5f, draw_obj.m_pos.y - getSize() * 0.5f, draw_obj.m_pos.z), 1, 1, 1, 1, 0, 0, 1, 1, false, false);
       }
   }
   /// <summary>
   /// True if any option slot reports an active HP condition.
   /// </summary>
   public bool isDrawActHp()
   {
       if (m_machine.m_ability1.isActHp(this) == true)
       {
           return true;
       }
       if (m_machine.m_ability2.isActHp(this) == true)
       {
           return true;
       }
       if (m_machine.m_ability3.isActHp(this) == true)
       {
           return true;
       }
       if (m_machine.m_part.isActHp(this) == true)
       {
           return true;
       }

       return false;
   }

    /// <summary>
    /// Loads the effect into m_runStartAnime for slots with an active HP condition and one of the
    /// listed IDs; a later slot replaces an earlier one's effect.
    /// </summary>
    public void setOPEffect()
    {
        OpObject[] objs = new OpObject[] { m_machine.m_ability1, m_machine.m_ability2, m_machine.m_ability3, m_machine.m_part };
        for (int i = 0; i < objs.Length; i++)
        {
            if (objs[i].isActHp(this) == true)
            {
                if (objs[i].getID() == 10000063 || objs[i].getID() == 10000151)
                {
                    SpriteAnimeObject temp = new SpriteAnimeObject();
                    temp.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3031_a.bytes");
                    temp.ChangeSeq(0);
                    m_runStartAnime = temp;
                }
                
            }
        }
    }
    /// <summary>
    /// Ships with docked units show a maintenance mark.
    /// </summary>
    public void drawRepairMark()
    {
        if (m_nowHP == 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
        {
            return;
        }

        if (m_repair.Count> 0)
        {
            ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/maintenance.png",  -20, -20, 20, 20, -1f, Matrix44.createTranslate(draw_obj.m_pos.x , draw_obj.m_pos.y, draw_obj.m_pos.z), 1, 1, 1, 1, 0, 0, 1, 1, false, false);
        }
    }
    /// <summary>
    /// Hit-reaction targeting for default AI: a unit from another army becomes the target when
    /// there is none, or when it has less HP than the current one (current 500, new 300 switches).
    /// Prioritised units keep theirs; a unit that is down or docked runs dedCheck instead.
    /// </summary>
    public virtual void checkTarget(BattleUnit unit)
   {
       if (m_aiNumber != 0)
       {
           return;
       }

       if (m_nowHP <= 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           dedCheck();
           return;
       }
       if (m_priorty == true)
       {
           return;
       }
       if (unit.m_army == m_army)
       {
           return;
       }
       if (m_target == null)
       {
           m_target = unit;
           m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
       }
       else
       {
           BattleUnit targeter = m_target;
           if (targeter.m_nowHP > unit.m_nowHP)
           {
               m_target = unit;
               m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;

           }
       }

   }

   /// <summary>
   /// Forced retarget for default-AI player units: priority and support are cleared and unit
   /// becomes the target.
   /// </summary>
   public virtual void abutmentTarget(BattleUnit unit)
   {
       if (m_aiNumber != 0)
       {
           return;
       }

        if (m_army != UnitManager.ARMY_TYPE_PLAYER)
        {
            return;
        }

       if (m_nowHP <= 0 || m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
       {
           dedCheck();
           return;
       }
       if (unit.m_army == m_army)
       {
           return;
       }

       m_priorty = false;
       m_support = null;
       m_target = unit;
       m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
   }

   /// <summary>
   /// Footprint and draw sizes come from tables indexed by the size code.
   /// </summary>
   public float getSize()
   {
       return BattleParams.UnitSize[m_machine.m_unit.getSize()];
   }
   public float drawSize()
   {
       return BattleParams.UnitDrawSize[m_machine.m_unit.getSize()];
   }
   public bool isShip()
   {
       return m_machine.m_unit.isShip();
   }
   public short getType()
   {
       return m_machine.m_unit.getWeaponType();
   }
   public bool isSupport()
   {
       return m_support == null ? false : true;
   }

   public int getNowHP()
   {

       return m_nowHP;
   }

    public byte getArmy()
    {
        return m_army;
    }


   /// <summary>
   /// Sum of skill bonus, machine speed, army item modifier, terrain modifier and rarity bonus,
   /// clamped to 0..45. A rightness result of 2 adds the SPEED terrain parameter, 0 adds the
   /// D_SPEED one, anything else nothing. Player units add m_addMoveSpeed_item and enemies
   /// m_downMoveSpped_item.
   /// </summary>
   public virtual float getMoveSpeed()
   {
       float add_s_speed = 0;

       if (BattleMath.isRightness(m_machine, BattleScene.getGround()) == 2)
       {
           add_s_speed = BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.SPEED) * MachineParameter.MOVE_SPEED_COEFFICIENT;
       }
       if (BattleMath.isRightness(m_machine, BattleScene.getGround()) == 0)
       {
           add_s_speed = BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.D_SPEED) * MachineParameter.MOVE_SPEED_COEFFICIENT;
       }

       float add_sp2_speed = 0;
       if (m_army == UnitManager.ARMY_TYPE_PLAYER)
       {
           add_sp2_speed = m_manager.m_addMoveSpeed_item;
       }
       else if (m_army == UnitManager.ARMY_TYPE_ENEMY)
       {
           add_sp2_speed = m_manager.m_downMoveSpped_item;
       }

       float testSpeed = m_skillAddSpeed * MachineParameter.MOVE_SPEED_COEFFICIENT + m_machine.getSpeed(this) + add_sp2_speed + add_s_speed + BattleGameParam.RarityParam.getAddMoveSpeed(m_machine.m_unit.getWeaponType(), m_machine.m_unit.getRarity()) * MachineParameter.MOVE_SPEED_COEFFICIENT;
       return Common.CLAMP(45f, 0, testSpeed);
   }
   /// <summary>
   /// Weapon range scaled by rarity; units that need wake add half their wake, so range 100,
   /// multiplier 1.2 and wake 40 give 120 + 20 = 140.
   /// </summary>
   public virtual float getAttackArea()
   {
       if (m_machine.m_unit.getNeedWake() > 0)
       {
           return m_weapon.range() * BattleGameParam.RarityParam.getMltRange(m_machine.m_unit.getWeaponType(), m_machine.m_unit.getRarity()) + m_machine.getWake(this) * 0.5f;
       }
       else
       {
           return m_weapon.range() * BattleGameParam.RarityParam.getMltRange(m_machine.m_unit.getWeaponType(), m_machine.m_unit.getRarity());
       }
   }
   /// <summary>
   /// Product of the rarity multiplier and the army's item factor (scaled by a bonus), times 1.5
   /// during tension. Data types 16 to 25 give 0 while a fire hold is active, and an army that is
   /// neither player nor enemy keeps factor 0, so its result is 0.
   /// </summary>
   public virtual float getAttackSpeed()
   {
       if (m_weapon != null)
       {
           if (m_weapon.getParam().param.type >= 16 && m_weapon.getParam().param.type <= 25)
           {
               if (m_noWay == true || m_noMove == true)
               {
                   return 0;
               }
           }
       }
        
       float add_sp2_speed = 0;
       if (m_army == UnitManager.ARMY_TYPE_PLAYER)
       {
           add_sp2_speed = m_manager.m_addAtkSpeed_item;
       }
       else if (m_army == UnitManager.ARMY_TYPE_ENEMY)
       {
           add_sp2_speed = m_manager.m_downAtkSpped_item;
       }
       add_sp2_speed *= GameParameter.getBattleEffectSpeed_SLBBonus(m_machine);

       if (m_tensionMax != 0)
       {
           return 1.0f * BattleGameParam.RarityParam.getMltAttackSpeed(m_machine.m_unit.getWeaponType(), m_machine.m_unit.getRarity()) * 1.5f * add_sp2_speed;
       }
       else
       {
           return 1.0f * BattleGameParam.RarityParam.getMltAttackSpeed(m_machine.m_unit.getWeaponType(), m_machine.m_unit.getRarity()) * add_sp2_speed;
       }
   }
   public float getAddObjSpeed()
   {
       return 0;
   }

   public short getAddAttackSpeed()
   {
       return 0;
   }
   public short getAddAttackWait()
   {

       return 0;
   }
   /// <summary>
   /// One docking slot plus any bonus from the machine.
   /// </summary>
   public int getRepirUnitNum()
   {

       return 1 + m_machine.getAddUnit_RepirNum();

   }
   /// <summary>
   /// Passes damage through option slots with defense type 1, in the order ability1, ability2,
   /// ability3, part, returning as soon as it reaches 0. A slot spends a charge only when it
   /// changes the value: count 2 with 100 reduced to 60 leaves 1; at 0 the slot stops working, and
   /// -1 is unlimited. The Field, Shield and Armor variants do the same for types 2, 3 and 4.
   /// </summary>
   public int mitigationBarrier(int power, byte type)
   {
       if (power == 0)
       {
           return 0;
       }

       if (m_useAbilityNum1 != 0)
       {

           if (m_machine.m_ability1.getDefenseType() == 1)
           {
               int temp = power;
               power = m_machine.m_ability1.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum1 = Common.MAX(-1, m_useAbilityNum1 - 1);
               }
           }
       }
       if (power == 0)
       {
           return 0;
       }
       if (m_useAbilityNum2 != 0)
       {
           if (m_machine.m_ability2.getDefenseType() == 1)
           {
               int temp = power;
               power = m_machine.m_ability2.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum2 = Common.MAX(-1, m_useAbilityNum2 - 1);
               }
           }
       }
       if (power == 0)
       {
           return 0;
       }
       if (m_useAbilityNum3 != 0)
       {
           if (m_machine.m_ability3.getDefenseType() == 1)
           {
               int temp = power;
               power = m_machine.m_ability3.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum3 = Common.MAX(-1, m_useAbilityNum3 - 1);
               }
           }
       }
       if (power == 0)
       {
           return 0;
       }
       if (m_useAbilityNum4 != 0)
       {
           if (m_machine.m_part.getDefenseType() == 1)
           {
               int temp = power;
               power = m_machine.m_part.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum4 = Common.MAX(-1, m_useAbilityNum4 - 1);
               }
           }
       }
       return power;
   }
   /// <summary>
   /// Defense type 2 variant of mitigationBarrier.
   /// </summary>
   public int mitigationField(int power, byte type)
   {
       if (power == 0)
       {
           return 0;
       }
       if (m_useAbilityNum1 != 0)
       {
           if (m_machine.m_ability1.getDefenseType() == 2)
           {
               int temp = power;
               power = m_machine.m_ability1.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum1 = Common.MAX(-1, m_useAbilityNum1 - 1);
               }
           }
       }
       if (power == 0)
       {
           return 0;
       }

       if (m_useAbilityNum2 != 0)
       {
           if (m_machine.m_ability2.getDefenseType() == 2)
           {
               int temp = power;
               power = m_machine.m_ability2.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum2 = Common.MAX(-1, m_useAbilityNum2 - 1);
               }
           }
       }
       if (power == 0)
       {
           return 0;
       }

        if (m_useAbilityNum3 != 0)
        {
            if (m_machine.m_ability3.getDefenseType() == 2)
            {
                int temp = power;
                power = m_machine.m_ability3.mitigation(power, type, m_machine.getWake(null));
                if (temp != power)
                {
                    m_useAbilityNum3 = Common.MAX(-1, m_useAbilityNum3 - 1);
                }
            }
        }
       if (power == 0)
       {
           return 0;
       }
        if (m_useAbilityNum4 != 0)
        {
            if (m_machine.m_part.getDefenseType() == 2)
            {
                int temp = power;
                power = m_machine.m_part.mitigation(power, type, m_machine.getWake(null));
                if (temp != power)
                {
                    m_useAbilityNum4 = Common.MAX(-1, m_useAbilityNum4 - 1);
                }
            }
        }
       return power;
   }
   /// <summary>
   /// Defense type 3 variant of mitigationBarrier.
   /// </summary>
   public int mitigationShield(int power, byte type)
   {
       if (power == 0)
       {
           return 0;
       }

       if (m_useAbilityNum1 != 0)
       {
           if (m_machine.m_ability1.getDefenseType() == 3)
           {
               int temp = power;
               power = m_machine.m_ability1.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum1 = Common.MAX(-1, m_useAbilityNum1 - 1);
               }
           }
       }
       if (power == 0)
       {
           return 0;
       }
       if (m_useAbilityNum2 != 0)
       {
           if (m_machine.m_ability2.getDefenseType() == 3)
           {
               int temp = power;
               power = m_machine.m_ability2.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum2 = Common.MAX(-1, m_useAbilityNum2 - 1);
               }
           }
       }
       if (power == 0)
       {
           return 0;
       }
       if (m_useAbilityNum3 != 0)
       {
           if (m_machine.m_ability3.getDefenseType() == 3)
           {
               int temp = power;
               power = m_machine.m_ability3.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum3 = Common.MAX(-1, m_useAbilityNum3 - 1);
               }
           }
       }
       if (power == 0)
       {
           return 0;
       }
       if (m_useAbilityNum4 != 0)
       {
           if (m_machine.m_part.getDefenseType() == 3)
           {
               int temp = power;
               power = m_machine.m_part.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum4 = Common.MAX(-1, m_useAbilityNum4 - 1);
               }
           }
       }
       return power;
   }
   /// <summary>
   /// Defense type 4 variant of mitigationBarrier.
   /// </summary>
   public int mitigationArmor(int power, byte type)
   {
       if (power == 0)
       {
           return 0;
       }

       if (m_useAbilityNum1 != 0)
       {
           if (m_machine.m_ability1.getDefenseType() == 4)
           {
               int temp = power;
               power = m_machine.m_ability1.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum1 = Common.MAX(-1, m_useAbilityNum1 - 1);
               }
           }
       }
       if (power == 0)
       {
           return 0;
       }
       if (m_useAbilityNum2 != 0)
       {
           if (m_machine.m_ability2.getDefenseType() == 4)
           {
               int temp = power;
               power = m_machine.m_ability2.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum2 = Common.MAX(-1, m_useAbilityNum2 - 1);
               }
           }
       }
       if (power == 0)
       {
           return 0;
       }
       if (m_useAbilityNum3 != 0)
       {
           if (m_machine.m_ability3.getDefenseType() == 4)
           {
               int temp = power;
               power = m_machine.m_ability3.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum3 = Common.MAX(-1, m_useAbilityNum3 - 1);
               }
           }
       }
       if (power == 0)
       {
           return 0;
       }
       if (m_useAbilityNum4 != 0)
       {
           if (m_machine.m_part.getDefenseType() == 4)
           {
               int temp = power;
               power = m_machine.m_part.mitigation(power, type, m_machine.getWake(null));
               if (temp != power)
               {
                   m_useAbilityNum4 = Common.MAX(-1, m_useAbilityNum4 - 1);
               }
           }
       }

       return power;
   }

   /// <summary>
   /// Each slot carrying this ID adds 2 percent of max HP, clamped: two such slots at 1000 max HP
   /// add 40. Units at 0 HP get nothing.
   /// </summary>
   public void autoRepair()
   {
       if (m_nowHP <= 0)
       {
           return;
       }

        if (m_machine.m_ability1.getID() == 10000040)
        {
            m_nowHP = Common.CLAMP(m_machine.getHP(), 0, m_nowHP + (int)(m_machine.getHP() * 0.02f));
        }
        if (m_machine.m_ability2.getID() == 10000040)
        {
            m_nowHP = Common.CLAMP(m_machine.getHP(), 0, m_nowHP + (int)(m_machine.getHP() * 0.02f));
        }
        if (m_machine.m_ability3.getID() == 10000040)
        {
            m_nowHP = Common.CLAMP(m_machine.getHP(), 0, m_nowHP + (int)(m_machine.getHP() * 0.02f));
        }
        if (m_machine.m_part.getID() == 10000040)
        {
            m_nowHP = Common.CLAMP(m_machine.getHP(), 0, m_nowHP + (int)(m_machine.getHP() * 0.02f));
        }

   }
   /// <summary>
   /// With an invalidating slot, a 50 percent roll nullifies weapons of units whose weapon category
   /// is 6 and whose wake need is at least 40.
   /// </summary>
   public bool isInvalidWeapon(BattleUnit temp)
   {
       if (m_machine.m_part.isInvalidWakeWeapon() || m_machine.m_ability1.isInvalidWakeWeapon() || m_machine.m_ability2.isInvalidWakeWeapon() || m_machine.m_ability3.isInvalidWakeWeapon())
       {
           if (temp.m_machine.m_unit.getWeaponCategory() == 6
               && temp.m_machine.m_unit.getNeedWake() >= 40
               && 50 > GameParameter.getRandum(100))
           {
               return true;
           }
       }

       return false;
   }
   public bool isRunaway()
   {
       return m_ai.runawayMode;
   }

   /// <summary>
   /// Sprite info for part index of the body's current frame; an empty frame or an out-of-range
   /// index gives a default OSpriteInfo.
   /// </summary>
   public SpriteAnimetion.OSpriteInfo getbulletPos(short index)
   {
       SpriteAnimetion.OSpriteInfo[] temp = draw_obj.m_player.getSeqInfoNow();
       if (temp.Length > 0)
       {


           if (index < temp.Length)
           {
               return temp[index];
           }
       }
       SpriteAnimetion.OSpriteInfo otemp = new SpriteAnimetion.OSpriteInfo();
       return otemp;
   }
   /// <summary>
   /// Starts a fire animation on a copy of anim, so the source can be reused. The copy takes the
   /// body's sequence when it has several, else sequence 0, and its anchor index and pack are
   /// appended to the parallel lists. A null anim or player adds nothing.
   /// </summary>
   public void addFireAnim(SpriteAnimeObject anim, short index, SpriteAnimePlayer.userFuncCallback call, WeaponInterface w, bool move, bool way, bool no_one = false)
   {
       if (anim == null)
       {
           return;
       }

       if (anim.m_player == null)
       {
           return;
       }

       SpriteAnimeObject temp = new SpriteAnimeObject();
       temp.copy(anim);
       if (call != null)
       {
           temp.setUserDataCallback(call);
       }
       if (temp.GetNumSeq() > 1)
       {
           temp.ChangeSeq((short)draw_obj.GetSeqIndex());
       }
       else
       {
           temp.ChangeSeq(0);
       }
       temp.m_player.m_noOneLoopEnd = no_one;

       SpriteAnimeFirePack pack = new SpriteAnimeFirePack();

       pack.anim = temp;
       pack.weapon = w;
       pack.nomove = move;
       pack.noway = way;
           m_fireAnims.Add(pack);
       m_fireAnimIndexs.Add(index);

   }
    /// <summary>
    /// Same as the overload above, but anim itself is changed and stored, so the caller and this
    /// unit share that instance.
    /// </summary>
    public void addFireAnim(MultiSpriteAnime anim, short index, SpriteAnimePlayer.userFuncCallback call, WeaponInterface w, bool move, bool way, bool no_one = false)
    {
        if (anim == null)
        {
            return;
        }

        if (anim.m_player == null)
        {
            return;
        }

        if (call != null)
        {
            anim.setUserDataCallback(call);
        }
        if (anim.GetNumSeq() > 1)
        {
            anim.ChangeSeq((short)draw_obj.GetSeqIndex());
        }
        else
        {
            anim.ChangeSeq(0);
        }
        anim.m_player.m_noOneLoopEnd = no_one;

        SpriteAnimeFirePack pack = new SpriteAnimeFirePack();

        pack.anim = anim;
        pack.weapon = w;
        pack.nomove = move;
        pack.noway = way;
        m_fireAnims.Add(pack);
        m_fireAnimIndexs.Add(index);

    }
    /// <summary>
    /// Advances fire animations and removes ended ones from both lists together; once the last one
    /// is gone the movement and facing holds are released.
    /// </summary>
    public void updateFireAnim()
   {
       if (m_fireAnims.Count > 0)
       {
           for (int i = 0; i < m_fireAnims.Count; i++)
           {
               m_fireAnims[i].anim.Update();
               if (m_fireAnims[i].anim.isEnd())
               {
                   m_fireAnims.RemoveAt(i);
                   m_fireAnimIndexs.RemoveAt(i);
                   i--;

               }
           }
           if (m_fireAnims.Count == 0)
           {
               m_noWay = false;
               m_noMove = false;
           }
       }
   }

    /// <summary>
    /// Drops all fire animations and releases the holds at once.
    /// </summary>
    public void clearFireAnime()
    {
        m_fireAnims.Clear();
        m_fireAnimIndexs.Clear();
        m_noWay = false;
        m_noMove = false;

    }

   /// <summary>
   /// HP drops by d with a floor of 0 and a ceiling of the current HP, so a negative d does not
   /// heal: 100 HP and d 150 gives 0. Enemy damage is reported as the full d, not the HP actually
   /// lost.
   /// </summary>
   public virtual void unitDamage(int d)
   {
       m_nowHP = Common.CLAMP(m_nowHP, 0, m_nowHP + -d);

       if (m_army == UnitManager.ARMY_TYPE_ENEMY)
       {
           BattleChecker.addDamage(d);
       }
   }
   public virtual BattleAnimetionData getAttackDB()
   {
       if (m_weapon == null)
       {
           return null;
       }
       return m_weapon.getParam();
   }

   /// <summary>
   /// True when point lies outside the same bounds moveUpdate clamps to, without the 890 cap.
   /// </summary>
   public bool moveErrorCheck( Vector2 point, float unitSize)
   {
    if ( point.x > UnitManager.MAP_WIDTH_SIZE-unitSize )
        /* 右端にブチ当たったら */
        return true;
    else if ( point.x < 0+unitSize )
        /* 左端にブチ当たったら */
        return true;
    else if ( point.y > (UnitManager.MAP_HEIGHT_SIZE-unitSize*BattleParameterUtil.UNIT_ELLIPSE_PARAM) )
        /* 上端にブチ当たったら */
        return true;
    else if ( point.y < 0+unitSize*BattleParameterUtil.UNIT_ELLIPSE_PARAM )
        /* 下端にブチ当たったら */
        return true;

    return false;
   }
   
   /// <summary>
   /// If moving p by move would bring it closer to t than s1 + s2, the move is shortened to end
   /// exactly at that distance. With p (0,0), t (30,0), a radii sum of 20 and move (20,0), p+move-t
   /// is (-10,0) of length 10, so the result is (30,0) + (-1,0)*20 - (0,0) = (10,0).
   /// </summary>
   public Vector2 reCreateMove(Vector2 p, Vector2 t, Vector2 move, float s1, float s2)
   {
       if (Vector2.lenght(p + move - t) < s1 + s2)
       {
           return t + Vector2.normal(p + move - t) * (s1 + s2) - p;
       }
       return move;
   }
#region 射線とすり抜け終点座標計算
   /// <summary>
   /// When t lies behind the normal (negative dot product), firepos is put through a translate by
   /// -t, a scale of -1 on each axis where n is non-zero, and a translate by t; the offset from
   /// getTargetInsideMove is then added to it.
   /// </summary>
   public Vector2 getNextMovePos(Vector3 n, Vector2 p, Vector2 t, float width, float dir)
   {
       Vector3 firepos = new Vector3(p.x, p.y, 0);
       // 裏表調べ
       if (Vector2.dotProduct(new Vector2(n.x, n.y), t - p) < 0)
       {
           var a = new Vector3(n.x == 0 ? 1 : -1, n.y == 0 ? 1 : -1, 1);
           firepos *= Matrix44.createTranslate(-t.x, -t.y, 0) * Matrix44.createScale(a) * Matrix44.createTranslate(t.x, t.y, 0);
       }


       // 当たりっぱなし防止。同じ角度に動いて行っても当たらないように
       Vector2 direction = getTargetInsideMove(n, new Vector2(firepos.x, firepos.y), t, dir, width);
       return new Vector2(firepos.x + direction.x, firepos.y + direction.y);

   }

   /// <summary>
   /// プレイヤーが、射線に入っているかどうかを調べ、“動作後にターゲットの外に移動するための移動ベクトル”を返す
   /// </summary>
   /// <param name="normal">射線の角度</param>
   /// <param name="firepos">射線の根元位置</param>
   /// <param name="target">ターゲット位置</param>
   /// <param name="firedir">射線の角度の半分</param>
   /// <param name="width">射線の太さ</param>
   /// <returns>移動ベクトル。移動不要なら(0,0)</returns>
   public Vector2 getTargetInsideMove(Vector3 normal, Vector2 firepos, Vector2 target, float firedir, float width)
   {
       // Already within the half-angle: no offset.
       float z1 = getAngleOfFire(normal, firepos, target);

       if (z1 <= Common.GET_RADIAN(firedir))
       {
           return new Vector2(0,0);
       }

       // Reached only when z1 exceeds the half-angle, so MIN yields the half-angle and n is the
       // normal turned by that angle toward the target's side; a target behind that turned edge
       // gives no offset.
       float lenght = Common.MIN(z1, Common.GET_RADIAN(firedir)) * getLineToPointLeftRight(normal, firepos, target);
       var n = normal*Matrix44.createRotationZ(lenght);
       var lineToPointVec = target - firepos;
       float dot_pro = Vector2.dotProduct(new Vector2(n.x, n.y), lineToPointVec);
       if (dot_pro < 0)
       {
           // 通り過ぎてないか調べ
           return new Vector2(0, 0);
       }
       // Foot of the perpendicular from target onto the turned edge line; if target is farther
       // than width from it, the vector from foot to target is returned.
       lineToPointVec.x = n.x * dot_pro + firepos.x;
       lineToPointVec.y = n.y * dot_pro +  firepos.y;
       if (Vector2.lenght(lineToPointVec - target) > width)
       {
           // 垂線の足の先が当たり判定の半径を飛び出しているか
           Vector2 temp = target - lineToPointVec;
           return temp;
       }

       return new Vector2(0, 0);
   }
   /// <summary>
   /// 射線の根元からターゲットまでの角度を返す
   /// </summary>
   /// <param name="normal">射線の角度</param>
   /// <param name="firepos">射線の根元</param>
   /// <param name="target">ターゲット位置</param>
   /// <returns>角度（ラジアン）</returns>
   public float getAngleOfFire(Vector3 normal, Vector2 firepos, Vector2 target)
   {
       // Angle between the fire normal and the unit vector toward target.
       return Vector3.CompAngle(normal, Vector3.normal(new Vector3(target.x - firepos.x, target.y - firepos.y, 0)));
   }
   /// <summary>
   /// 射線の根元からターゲットまでを基準に、射線の向きが左に向いているか、右に向いているか
   /// </summary>
   /// <param name="normal">射線の角度</param>
   /// <param name="firepos">射線の根元</param>
   /// <param name="target">ターゲット位置</param>
   /// <returns>-なら左、+なら右に当たってますよ</returns>
   public float getLineToPointLeftRight(Vector3 normal, Vector2 firepos, Vector2 target)
   {
       Vector2 firenormal = new Vector2(normal.x, normal.y);
       Vector2 toTarget = Vector2.normal(target - firepos);
       // The sign of the 2D cross product picks the side; exactly 0 counts as +1.
       float dot_pro = Vector2.crossProduct(firenormal, toTarget);
       if (dot_pro < 0)
       {
           return -1;
       }
       return 1;

   }
#endregion

   /// <summary>
   /// Same geometry as getTargetInsideMove turned into a hit test: within the half-angle is a hit,
   /// behind the turned edge is a miss, and otherwise it hits when the perpendicular distance is at
   /// most width plus target_size.
   /// </summary>
   public bool isInsideTarget(Vector3 normal, Vector2 firepos, Vector2 target, float firedir, float width, float target_size)
   {
               float z1 = getAngleOfFire(normal, firepos, target);

           if (z1 <= Common.GET_RADIAN(firedir))
           {
               return true;
           }

           float lenght = Common.MIN(z1, Common.GET_RADIAN(firedir)) * getLineToPointLeftRight(normal, firepos, target);
           var n = normal*Matrix44.createRotationZ(lenght);
           var lineToPointVec = target - firepos;
           float dot_pro = Vector2.dotProduct(new Vector2(n.x, n.y), lineToPointVec);
           if (dot_pro < 0)
           {
               return false;
           }
           lineToPointVec.x = n.x * dot_pro + firepos.x;
           lineToPointVec.y = n.y * dot_pro +  firepos.y;

           if (Vector2.lenght(lineToPointVec - target) <= width + target_size)
           {
               return true;
           }

           return false;
   }

   /// <summary>
   /// These change the holds only when no fire animation is running, so they cannot override holds
   /// set by an active attack.
   /// </summary>
   public void noWayReset() { if (m_fireAnims.Count == 0)m_noWay = false; }
   public void noMoveReset() { if (m_fireAnims.Count == 0)m_noMove = false; }
   public void noWaySet() { if (m_fireAnims.Count == 0)m_noWay = true; }
   public void noMoveSet() { if (m_fireAnims.Count == 0)m_noMove = true; }
   public bool isNoWay() {  return m_noWay; }
   public bool isNoMove() {  return m_noMove; }

    /// <summary>
    /// Restores a unit between rounds. Enemies at exactly 0 HP are left alone. Player units are
    /// refilled: a defeated one returns to m_ferstpos with its target cleared and an appear effect,
    /// a living one gets a repair effect, and both regain full HP, charges, cleared holds, state
    /// NONE, visibility and a rewound break animation. Every unit handled loses its ship, support,
    /// fire animations, damage feedback and runaway mode.
    /// </summary>
    public void resetUnitState()
    {
        if (m_army == UnitManager.ARMY_TYPE_ENEMY && m_nowHP == 0)
        {
            return;
        }
        if(m_army == UnitManager.ARMY_TYPE_PLAYER)
        {
            if (m_nowHP <= 0)
            {
                m_target = null;
                m_tensionMax = 0;
                m_temp.copy(m_pos);
                m_priorty = false;

                m_pos.copy(m_ferstpos);
                BattleScene.getObjectManager().add(AddUnitEffect.createObject(this));
            }
            else
            {
                BattleScene.getObjectManager().add(RepairEffectObject.createObject(this));
            }
            m_nowHP = m_machine.m_unit.getHp();
            m_moveHitPower = 0;
            m_movePowerVec.copy(0,0);

            m_noWay = false;
            m_noMove = false;
            m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_NONE;

            m_palsy = false;
            m_palsyTime = 0;

            m_useAbilityNum1 = m_machine.m_ability1.getUseNum();
            m_useAbilityNum2 = m_machine.m_ability2.getUseNum();
            m_useAbilityNum3 = m_machine.m_ability3.getUseNum();
            m_useAbilityNum4 = m_machine.m_part.getUseNum();

            draw_obj = move_obj;

            skipDrawUnit = false;
            no_drawUnit = false;
            dedAnimPlay = false;

            m_breakObj.ChangeSeq(0);

        }

        m_returnShip = null;
        // A new list drops any docked units from this ship without changing their own state here.
        m_repair = new List<BattleUnit>();
        m_support = null;
        m_supportIndex = -1;
        m_fireAnimIndexs.Clear();
        m_fireAnims.Clear();
        m_drawOffset.copy(0, 0);
        m_damageIndex = 0;
        m_damageColor = 0;
        m_damageAnim = null;
        m_superAnim = null;
        m_ai.runawayMode = false;

    }

   /// <summary>
   /// Delegates to the weapon's nextReset with true.
   /// </summary>
   public virtual void weaponReset()
   {
       m_weapon.nextReset(true);
   }

   /// <summary>
   /// With use_check, a slot whose charge count is 0 is replaced by a blank OpObject; -1 counts as
   /// available.
   /// </summary>
   public virtual OpObject[] getOpObjects(bool use_check = false)
   {
       OpObject noopobject = OpObject.createObjectNoSave(0, 0);
       if (use_check == true)
       {
           return new OpObject[] {((m_useAbilityNum1 == 0) ? noopobject : m_machine.m_ability1),
                                  ((m_useAbilityNum2 == 0) ? noopobject : m_machine.m_ability2), 
                                  ((m_useAbilityNum3 == 0) ? noopobject : m_machine.m_ability3), 
                                  ((m_useAbilityNum4 == 0) ? noopobject : m_machine.m_part)};
       }
       else
       {
           return new OpObject[] {m_machine.m_ability1, 
                                  m_machine.m_ability2, 
                                  m_machine.m_ability3, 
                                  m_machine.m_part};
       }
   }
}
