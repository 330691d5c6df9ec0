/*
 * Builds the fleet-formation menu. Each force is one ship slot plus six unit slots, and their
 * unit, pilot and option-part item IDs live in GlobalDatas.m_userdata.m_force, with entries 7-12
 * holding unit sub-pilots and 13-15 the ship's sub-pilots. ForceDrawObject loads seven
 * MachineParameters and wraps them in ForceUnitObject and ForceShipObject cards for layout, taps
 * and drawing. A tap goes through createDetaileObject into a detail or list sub-scene, and that
 * sub-scene's callbacks write the chosen IDs back. ErrorChecker validates a stored force,
 * SkillStatusDrawer turns pilot skills into text, and the scene builds its save and load network
 * threads from the stored forces.
 */
using System;
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using PrilaLio;
using UnityEngine;

/// <summary>
/// The scene's own main and draw only host an edit object and paint a background. The formation
/// logic sits in the nested types, and the public ones (ForceDrawObject, ErrorChecker,
/// SkillStatusDrawer) can be used from outside the scene.
/// </summary>
class ForceBrigade : MenuScene.MenuSubScene
{
    /// <summary>
    /// Callback shapes used by createDetaileObject. CallBack2 receives a caution popup to show, or
    /// null right after a removal. CallBack3 receives the slot id (0-6) and the tap code that
    /// opened the detail.
    /// </summary>
    public delegate void CallBack();
    public delegate void CallBack2( CautionObject caution);
    public delegate void CallBack3(int id, int temp);

    /// <summary>
    /// One unit-slot card. It holds unit, pilot and sub-pilot thumbnails plus a frame animation and
    /// a leader-marker animation, all placed relative to m_pos. init must run before update, main
    /// or draw, because those methods dereference the thumbnails that init creates.
    /// </summary>
    class ForceUnitObject
    {
        /// <summary>
        /// Anchor of the card, set each frame by ForceDrawObject.update. Every child position in
        /// update is an offset from it.
        /// </summary>
        public ValteRio.Math.Vector3 m_pos = new ValteRio.Math.Vector3();
        /// <summary>
        /// The machine this card shows, shared with the owning ForceDrawObject's m_machine array
        /// rather than loaded separately.
        /// </summary>
        public MachineParameter m_param;
        ThumbnailObject m_unit;
        ThumbnailObject m_chara;
        ThumbnailObject m_chara_sub;
        SpriteAnimeObject m_anim = new SpriteAnimeObject();
        SpriteAnimeObject m_leader = new SpriteAnimeObject();
        /// <summary>
        /// Set by ForceDrawObject.update for slots below the ship's leader count and always for
        /// slot 0. When true, draw adds the leader marker.
        /// </summary>
        public bool leader;
        /// <summary>
        /// True when the ship's leader settings give this slot a sub-pilot position even though the
        /// machine itself reports no sub sheet. update, main and draw check the same pair of
        /// conditions.
        /// </summary>
        bool m_sub_sheet;
        string[] typeStr = new string[4] {
            "","近","中","遠"
        };
        /// <summary>
        /// Gate for advancing the leader animation. update consumes it and main re-arms it only on
        /// frames with no tap.
        /// </summary>
        bool update_anim = true;


        public ForceUnitObject()
        {
        }

        /// <summary>
        /// The sheet argument comes from ForceDrawObject and says whether leader rules grant a
        /// sub-pilot slot. Every thumbnail is created here even for empty IDs, so the later methods
        /// never see null thumbnails.
        /// </summary>
        public void init(MachineParameter param,bool sheet )
        {
            m_param = param;
            int charid = 0;
            int charsubid = 0;
            // The unit thumbnail falls back to unit ID 1 when the slot has a pilot but no unit;
            // otherwise it uses the unit ID, which is 0 for an empty slot. Example: unit 0 with
            // pilot 1234 uses the ID 1 path.
            m_unit = ThumbnailObject.createObject(m_param.m_unit.getID() == 0 && m_param.m_chara.getID()>0 ? GameParameter.createUnitThumbnailPath(1) : GameParameter.createUnitThumbnailPath(m_param.m_unit.getID()),false);
            // Chooses the pilot thumbnail ID. It uses the assigned pilot if there is one.
            // Otherwise, if a unit is present, it uses 1 when the unit's getNeedWake is above 0
            // and the fixed ID 40000001 otherwise; with neither, it stays 0. Example: a unit with
            // need-wake 0 and no pilot shows 40000001.
            if (m_param.m_chara.getID() != 0)
            {
                charid = m_param.m_chara.getID();
            }
            else
                if (m_param.m_unit.getID() != 0)
                {
                    if (m_param.m_unit.getNeedWake() > 0)
                    {
                        charid = 1;
                    }
                    else
                    {
                        charid = 40000001;
                    }
                    
                }
            // The sub-pilot ID stays 0 when unset, yet its thumbnail is still built. It is only
            // positioned, polled and drawn when the sheet conditions hold.
            if (m_param.m_chara_sub1.getID() != 0)
            {
                charsubid = m_param.m_chara_sub1.getID();
            }
            m_chara = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(charid),false);
            m_chara_sub = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(charsubid),false);
            // The sub-pilot thumbnail is shrunk to 48x48 so it fits beside the full-size pilot
            // thumbnail at the +205 offset used in update.
            m_chara_sub.setImageSize(48, 48);

            // All three thumbnails get the same touch sound value.
            m_chara.m_button.m_touchSe = 4;
            m_chara_sub.m_button.m_touchSe = 4;
            m_unit.m_button.m_touchSe = 4;

            // The option icon appears only when an option part is equipped. The level icons below
            // are added only for nonzero IDs, so an empty slot shows no level badge.
            if (m_param.isOp())
            {
                m_unit.addOpIcon();
            }
            if (m_param.m_unit.getID() > 0)
            {
                m_unit.addLvIcon(m_param.m_unit.getLevel());
            }
            if (m_param.m_chara.getID() > 0) 
            { 
                m_chara.addLvIcon(m_param.m_chara.getLevel());
            }

            // The frame and the leader marker load the same animation file and differ only in
            // sequence: 3 for the frame, 5 for the marker.
            m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
            m_anim.ChangeSeq(3);

            m_leader.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
            m_leader.ChangeSeq(5);
            m_sub_sheet = sheet;
        }

        /// <summary>
        /// Recomputes child positions from m_pos every call. The unit sits at +10, the pilot at
        /// +105 and the sub-pilot at +205, all 44 above m_pos.y; the frame is 50 above.
        /// </summary>
        public void update()
        {
            m_unit.m_pos.Set(m_pos.x + 10,m_pos.y - 44);
            m_chara.m_pos.Set(m_pos.x + 105, m_pos.y - 44);
            m_anim.m_pos.Set(m_pos.x, m_pos.y - 50, 0);
            
            // The sub-pilot is positioned only when the machine has a sub sheet or the leader
            // grant applies. This is the same test main and draw use, so an unshown thumbnail is
            // never tapped.
            if (m_param.getSubSheetNum() > 0 || m_sub_sheet)
            {
                m_chara_sub.m_pos.Set(m_pos.x + 205, m_pos.y - 44);
            }

            // The frame animation advances on every call, whether the call comes from main or from
            // ForceDrawObject.update.
            m_anim.Update();
            // The leader marker advances only while update_anim is set, and the flag is cleared
            // here. main sets it again only after a frame with no tap, so after a tap frame, or a
            // bare update call, the marker holds for one update.
            if (update_anim)
            {
                update_anim = false;
                m_leader.Update();
            }
        }

        /// <summary>
        /// Calls update first so hit tests use this frame's positions, then tests taps in a fixed
        /// priority. It returns 1 for the unit, 2 for the pilot, 3 for the sub-pilot and 0 for
        /// none. These codes are the temp argument of createDetaileObject.
        /// </summary>
        public int main(ValteRioInput input)
        {
            update();
            if (m_unit.isTouchUp(input))
            {
                return 1;
            }
            if (m_chara.isTouchUp(input))
            {
                return 2;
            }
            // The sub-pilot is tested only when it is visible, so a hidden thumbnail at a stale
            // position cannot produce code 3.
            if (m_param.getSubSheetNum() > 0 || m_sub_sheet)
            {
                if (m_chara_sub.isTouchUp(input))
                {
                    return 3;
                }
            }
            // Reached only when nothing was tapped. Re-arming the flag here lets the next update
            // advance the leader marker.
            update_anim = true;
            return 0;
        }

        /// <summary>
        /// Draw order is frame, optional leader marker, unit and pilot thumbnails with their icons,
        /// sub-pilot if visible, then the cost. Later items paint over earlier ones.
        /// </summary>
        public void draw()
        {
            m_anim.Draw();
            if (leader)
            {
                // The leader marker is placed 58 above m_pos.y, 8 above the frame's anchor, using
                // a translation matrix rather than its own m_pos.
                m_leader.Draw(Matrix44.createTranslate(m_pos.x, m_pos.y-58, 0));
            }

            m_unit.draw();m_unit.drawIcon();
            m_chara.draw();
            m_chara.drawIcon();

            if (m_param.getSubSheetNum() > 0 || m_sub_sheet)
            {
                m_chara_sub.draw();
                m_chara_sub.drawIcon();
            }
            // The cost is drawn twice: black one pixel right and down, then white. This gives a
            // drop shadow; the same pattern repeats in the other draw methods.
            ValteRio2DManager.drawText(m_param.getCost().ToString(), m_pos.x + 204 + 28, m_pos.y + 31, 0, Color.black, 12, 12, TextAnchor.MiddleCenter);
            ValteRio2DManager.drawText(m_param.getCost().ToString(), m_pos.x + 204 + 27, m_pos.y + 30, 0, Color.white, 12, 12, TextAnchor.MiddleCenter);
        }

        /// <summary>
        /// Adds the terrain icon to the unit thumbnail only when BattleMath.isRightness returns 0
        /// for this machine and location byte. Any other result leaves the thumbnail as it is.
        /// </summary>
        public void updateLocation( byte loaction)
        {
            if (BattleMath.isRightness(m_param, loaction) == 0)
            {
                m_unit.addTerrainIcon();
            }
        }
    }

    /// <summary>
    /// Ship card. It holds the ship thumbnail, the main pilot, up to three sub-pilots, the name,
    /// the cost and the occupied-versus-deployable count. Like the unit card, it needs init before
    /// update, main or draw.
    /// </summary>
    class ForceShipObject
    {
        public ValteRio.Math.Vector3 m_pos = new ValteRio.Math.Vector3();
        public MachineParameter m_param;
        ThumbnailObject m_unit;
        ThumbnailObject m_chara;
        /// <summary>
        /// Holds 0 to 3 entries, built in order so that entry i belongs to m_chara_sub(i+1) of the
        /// machine.
        /// </summary>
        List<ThumbnailObject> m_sub_chara = new List<ThumbnailObject>();

        SpriteAnimeObject m_anim = new SpriteAnimeObject();

        /// <summary>
        /// Number of occupied unit slots. ForceDrawObject.createObject fills it by counting units
        /// with nonzero IDs.
        /// </summary>
        public int m_num;

        string[] typeStr = new string[4]{
            "","近","中","遠"
        };
        public ForceShipObject()
        {
        }

        /// <summary>
        /// The ship thumbnail is created with the second argument true, unlike the pilot
        /// thumbnails.
        /// </summary>
        public void init(MachineParameter param)
        {
            m_param = param;
            int charid = 0;
            m_unit = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(m_param.m_unit.getID()), true);
            charid = m_param.m_chara.getID();
            // When there is a ship but no pilot, the fixed ID 40000001 is shown. Otherwise the
            // pilot ID is used, which is 0 when both are empty.
            if (m_param.m_chara.getID() == 0 && m_param.m_unit.getID() != 0)
            {
                m_chara = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(40000001),false);
            }
            else
            {
                m_chara = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(charid),false);
            }
            m_chara.m_button.m_touchSe = 4;
            m_unit.m_button.m_touchSe = 4;

            // Sub-pilot thumbnails are added for getSubSheetNum above 0, 1 and 2 respectively.
            // Example: a sheet count of 2 adds sub1 and sub2, and sub3 is never loaded.
            if (param.getSubSheetNum() > 0) m_sub_chara.Add(ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_param.m_chara_sub1.getID()),false));
            if (param.getSubSheetNum() > 1) m_sub_chara.Add(ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_param.m_chara_sub2.getID()),false));
            if (param.getSubSheetNum() > 2) m_sub_chara.Add(ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_param.m_chara_sub3.getID()),false));

            if (m_param.isOp())
            {
                m_unit.addOpIcon();
            }
            if (m_param.m_unit.getID() > 0)
            {
                m_unit.addLvIcon(m_param.m_unit.getLevel());
            }
            if (m_param.m_chara.getID() > 0)
            {
                m_chara.addLvIcon(m_param.m_chara.getLevel());
            }

            // The sub-pilots are sized 46x46, slightly smaller than the unit card's 48, so three
            // fit side by side 48 apart.
            for(int i=0;i<m_sub_chara.Count;i++)
            {
                m_sub_chara[i].setImageSize(46,46);
            }

            // The ship frame uses sequence 0 of the shared menu animation file.
            m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
            m_anim.ChangeSeq(0);
        }

        /// <summary>
        /// The ship sits at +20 and the pilot at +200, both 40 below m_pos.y. The frame animation
        /// is anchored at m_pos itself.
        /// </summary>
        public void update()
        {
            m_unit.m_pos.Set(m_pos.x + 20, m_pos.y + 40);
            m_chara.m_pos.Set(m_pos.x + 200, m_pos.y + 40);
            m_anim.m_pos.Set(m_pos.x, m_pos.y, 0);
            m_anim.Update();

            // Sub-pilots are centred on x+342, 48 apart. One sits at 342; two sit at 318 and 366;
            // three sit at 294, 342 and 390. With zero, no branch runs.
            if (m_sub_chara.Count == 1)
            {
                m_sub_chara[0].m_pos.Set(m_pos.x + 342, m_pos.y + 40);
            }
            if (m_sub_chara.Count == 2)
            {
                m_sub_chara[0].m_pos.Set(m_pos.x + 342-24, m_pos.y + 40);
                m_sub_chara[1].m_pos.Set(m_pos.x + 342+24, m_pos.y + 40);
            }
            if (m_sub_chara.Count == 3)
            {
                m_sub_chara[0].m_pos.Set(m_pos.x + 342-48, m_pos.y + 40);
                m_sub_chara[1].m_pos.Set(m_pos.x + 342, m_pos.y + 40);
                m_sub_chara[2].m_pos.Set(m_pos.x + 342+48, m_pos.y + 40);
            }
        }

        /// <summary>
        /// Returns 1 for the ship, 2 for its pilot and 3+i for sub-pilot i, so at most 5. These
        /// values select the temp branches 3-5 of createDetaileObject for id 6, which map to
        /// entries 13-15.
        /// </summary>
        public int main(ValteRioInput input)
        {
            update();
            if (m_unit.isTouchUp(input))
            {
                return 1;
            }
            if (m_chara.isTouchUp(input))
            {
                return 2;
            }
            // The first tapped sub-pilot in list order wins, and only existing entries are tested.
            for (int i = 0; i < m_sub_chara.Count; i++)
            {
                if (m_sub_chara[i].isTouchUp(input))
                {
                    return 3 + i;
                }
            }

            return 0;
        }

        /// <summary>
        /// The frame is drawn first, then the thumbnails and the sub-pilots in list order, then the
        /// text fields.
        /// </summary>
        public void draw()
        {
            m_anim.Draw();
            m_unit.draw(); m_unit.drawIcon();
            m_chara.draw(); m_chara.drawIcon();
            for (int i = 0; i < m_sub_chara.Count; i++)
            {
                m_sub_chara[i].draw(); m_sub_chara[i].drawIcon();
            }
            // The ship name is drawn only for a real ship, because getName is only called when the
            // unit ID is above 0.
            if (m_param.m_unit.getID() > 0)
            {
                ValteRio2DManager.drawText(m_param.m_unit.getName(), m_pos.x + 301, m_pos.y + 11, 0, Color.black, 12, 12, TextAnchor.UpperCenter);
                ValteRio2DManager.drawText(m_param.m_unit.getName(), m_pos.x + 300, m_pos.y + 10, 0, Color.white, 12, 12, TextAnchor.UpperCenter);
            }
            ValteRio2DManager.drawText("" + m_param.getCost(), m_pos.x + 366, m_pos.y + 116, 0, Color.black, 12, 12, TextAnchor.MiddleCenter);
            ValteRio2DManager.drawText("" + m_param.getCost(), m_pos.x + 365, m_pos.y + 115, 0, Color.white, 12, 12, TextAnchor.MiddleCenter);
            // m_num is right-anchored at x+476 and the deployment count is left-anchored at x+493.
            // The two numbers therefore sit on either side of a gap, reading as occupied against
            // deployable.
            ValteRio2DManager.drawText(m_num.ToString(), m_pos.x + 477, m_pos.y + 97, 0, Color.black, 12, 12, TextAnchor.MiddleRight);
            ValteRio2DManager.drawText(m_num.ToString(), m_pos.x + 476, m_pos.y + 96, 0, Color.white, 12, 12, TextAnchor.MiddleRight);
            ValteRio2DManager.drawText(m_param.getDeployment().ToString(), m_pos.x + 494, m_pos.y + 97, 0, Color.black, 12, 12, TextAnchor.MiddleLeft);
            ValteRio2DManager.drawText(m_param.getDeployment().ToString(), m_pos.x + 493, m_pos.y + 96, 0, Color.white, 12, 12, TextAnchor.MiddleLeft);
        }

        /// <summary>
        /// Same terrain rule as the unit card: the icon is added only when isRightness returns 0.
        /// </summary>
        public void updateLocation(byte loaction)
        {
            if (BattleMath.isRightness(m_param, loaction) == 0)
            {
                m_unit.addTerrainIcon();
            }
        }
    }

    /// <summary>
    /// Two-line caption helper. It holds the two strings that draw places around a given point.
    /// </summary>
    class DrawObject
    {
        public string text1 = "";
        public string text2 = "";
        public DrawObject()
        {
        }

        /// <summary>
        /// Draws two sprite bands, one above and one below pos, spanning 145 either side
        /// horizontally. text1 is then bottom-anchored one pixel above pos and text2 top-anchored
        /// one pixel below, so the text straddles the seam.
        /// </summary>
        public void draw(ValteRio.Math.Vector3 pos)
        {
            ValteRio2DManager.drawSprite("no", -145, -30, 145, 0, 1, Matrix44.createTranslate(pos), 0, 0, 0, 1, 0, 0, 0, 0, false, false);
            ValteRio2DManager.drawSprite("no", -145, 0, 145, 30, 1f, Matrix44.createTranslate(pos), 0.5f, 0.5f, 0.5f, 1, 0, 0, 0, 0, false, false);
            ValteRio2DManager.drawText(text1, pos.x, pos.y - 1, pos.z, Color.white, 9, 9, TextAnchor.LowerCenter);
            ValteRio2DManager.drawText(text2, pos.x, pos.y + 1, pos.z, Color.white, 9, 9, TextAnchor.UpperCenter);
        }
    }

    /// <summary>
    /// Snapshot of one force. Costs, attack, defense and m_num are computed only inside
    /// createObject, so a ForceDrawObject must be rebuilt after the stored force changes for its
    /// totals to follow.
    /// </summary>
    public class ForceDrawObject
    {
        /// <summary>
        /// Six unit cards; the index equals the slot number 0-5 used in m_force and in
        /// createDetaileObject.
        /// </summary>
        ForceUnitObject[] m_units = new ForceUnitObject[6];
        ForceShipObject m_ship = new ForceShipObject();
        /// <summary>
        /// m_allCost sums getCost over all seven machines, including empty ones. m_shipCost is the
        /// ship's getShipCost, and draw turns the total red when it exceeds this value.
        /// </summary>
        public int m_allCost = 0;
        public int m_shipCost = 0;
        /// <summary>
        /// Entries 0-5 are the unit slots and entry 6 is the ship. The cards receive these same
        /// instances, so m_machine[6] and m_ship.m_param are one object.
        /// </summary>
        public MachineParameter[] m_machine = new MachineParameter[7];
        /// <summary>
        /// Summed only over slots whose unit ID is above 0, with the ship included.
        /// </summary>
        int m_attack = 0;
        int m_defense = 0;
        public ValteRio.Math.Vector2 m_pos = new ValteRio.Math.Vector2(0, 0);
        SpriteAnimeObject m_anim = new SpriteAnimeObject();
        /// <summary>
        /// Over-cost marker. createObject(location, offset) copies m_anim into it and switches it
        /// to sequence 13, and draw shows it only when m_allCost exceeds m_shipCost.
        /// </summary>
        SpriteAnimeObject m_anim2 = new SpriteAnimeObject();
        /// <summary>
        /// Index into GlobalDatas.m_userdata.m_force. Every callback built by createDetaileObject
        /// writes into this force.
        /// </summary>
        public int m_forceOffset = 0;
        /// <summary>
        /// When false, draw prints "???" instead of the defense total; the coliseum overload sets
        /// it false.
        /// </summary>
        public bool m_drawDefense = true;
        /// <summary>
        /// Private, so instances come only from the createObject factories, which perform the
        /// required init order.
        /// </summary>
        private ForceDrawObject()
        {
        }

        /// <summary>
        /// 新規にオブジェクトを作成
        /// </summary>
        /// <param name="location">地形効果</param>
        /// <returns>オブジェクト</returns>
        public static ForceDrawObject createObject(byte location, int offset)
        {
            // The flow is: load the seven machines from the stored force, build and init the unit
            // cards, build the ship card, lay everything out, then finish the totals.
            ForceDrawObject obj = new ForceDrawObject();

            obj.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
            obj.m_anim.ChangeSeq(0);

            obj.m_anim2.copy(obj.m_anim);
            obj.m_anim2.ChangeSeq(13);

            // Each machine is rebuilt from the stored IDs at this offset, in the 0-5 units, 6 ship
            // layout.
            for (int i = 0; i < 7; i++)
            {
                obj.m_machine[i] = MachineParameter.createObject(i, offset);
            }

            obj.m_attack = 0;
            obj.m_defense = 0;

            for (int i = 0; i < 6; i++)
            {
                obj.m_units[i] = new ForceUnitObject();
                // A slot gets a granted sub-pilot position when its index is below the ship's
                // leader count and the ship's leader sub-sheet value is above 0. Example:
                // leaderNum 2 and sub-sheet 1 grant slots 0 and 1 only.
                obj.m_units[i].init(obj.m_machine[i], obj.m_machine[6].m_unit.getLeaderNum() > i && obj.m_machine[6].m_unit.getLeaderSubSheet() > 0);

                // Cost is added for every slot, empty or not. Attack and defense are added only
                // when a unit occupies the slot, and getPower receives a null BattleUnit.
                obj.m_allCost += obj.m_units[i].m_param.getCost();

                if (obj.m_units[i].m_param.m_unit.getID() > 0)
                {
                    obj.m_attack += obj.m_units[i].m_param.getPower((BattleUnit)null);
                    obj.m_defense += obj.m_units[i].m_param.getDefence(null);
                }
                // Terrain icons are applied per card right after init, because init creates the
                // thumbnail that receives the icon.
                obj.m_units[i].updateLocation(location);

            }
            // The ship card must exist before update, because update reads m_ship.m_param for the
            // leader count and positions m_ship.
            obj.m_ship = new ForceShipObject();
            obj.m_ship.init(obj.m_machine[6]);
            obj.m_ship.updateLocation(location);
            // Lays out the cards once so the first draw already has positions, before any main
            // call has run.
            obj.update();

            obj.m_shipCost = obj.m_ship.m_param.getShipCost();
            obj.m_allCost += obj.m_ship.m_param.getCost();
            if (obj.m_ship.m_param.m_unit.getID() > 0)
            {
                obj.m_attack += obj.m_ship.m_param.getPower((BattleUnit)null);
                obj.m_defense += obj.m_ship.m_param.getDefence(null);
            }
            // m_num counts occupied unit slots across all six, not just those within the
            // deployment count.
            for (int i = 0; i < 6; i++)
            {
                if (obj.m_units[i].m_param.m_unit.getID() > 0)
                {
                    obj.m_ship.m_num++;
                }
            }
            // Stored last because only the later callbacks read it. Example: offset 1 makes every
            // edit write m_force[1].
            obj.m_forceOffset = offset;
            return obj;
        }

        /// <summary>
        /// Builds a read-only view of another player's force from coliseum user info. The machines
        /// come directly from info.m_force, no terrain icons are added, defense is hidden, and
        /// m_forceOffset keeps its default of 0.
        /// </summary>
        public static ForceDrawObject createObject(ColiseumObject.UserInfo info)
        {
            ForceDrawObject obj = new ForceDrawObject();

            obj.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
            obj.m_anim.fullBuild();
            obj.m_anim.ChangeSeq(0);

            // Hides this player's defense total; draw prints "???" instead.
            obj.m_drawDefense = false;

            // The machine instances are taken by reference from info rather than rebuilt from
            // stored IDs.
            for (int i = 0; i < 7; i++)
            {
                obj.m_machine[i] = info.m_force.m_machine[i];
            }

            obj.m_attack = 0;
            obj.m_defense = 0;

            for (int i = 0; i < 6; i++)
            {
                obj.m_units[i] = new ForceUnitObject();
                obj.m_units[i].init(obj.m_machine[i], obj.m_machine[6].m_unit.getLeaderNum() > i && obj.m_machine[6].m_unit.getLeaderSubSheet() > 0);

                obj.m_allCost += obj.m_units[i].m_param.getCost();

                if (obj.m_units[i].m_param.m_unit.getID() > 0)
                {
                    obj.m_attack += obj.m_units[i].m_param.getPower((BattleUnit)null);
                    obj.m_defense += obj.m_units[i].m_param.getDefence(null);
                }
            }
            obj.m_ship = new ForceShipObject();
            obj.m_ship.init(obj.m_machine[6]);
            obj.update();

            obj.m_shipCost = obj.m_ship.m_param.getShipCost();
            obj.m_allCost += obj.m_ship.m_param.getCost();
            if (obj.m_ship.m_param.m_unit.getID() > 0)
            {
                obj.m_attack += obj.m_ship.m_param.getPower((BattleUnit)null);
                obj.m_defense += obj.m_ship.m_param.getDefence(null);
            }
            for (int i = 0; i < 6; i++)
            {
                if (obj.m_units[i].m_param.m_unit.getID() > 0)
                {
                    obj.m_ship.m_num++;
                }
            }

            return obj;
        }


        /// <summary>
        /// Acts on one tap code for one slot. id is 0-5 for units or 6 for the ship, and temp is
        /// the card's main result. For a filled target it returns a DetaileObject2 whose callbacks
        /// edit m_force[m_forceOffset]. For an empty target it pushes a list sub-scene and returns
        /// null. A temp of 0 does nothing and returns null.
        /// </summary>
        public DetaileObject2 createDetaileObject(int id, int temp, MenuScene manager, CallBack back, CallBack2 setup, CallBack3 reset = null)
        {
            // Unit slots: temp 1 is the unit, 2 the pilot and 3 the sub-pilot, stored at entry
            // id+7.
            if (id != 6)
            {
                if (temp == 1)
                {
                    if (m_units[id].m_param.m_unit.getID() > 0)
                    {
                        // Arguments after the enums are, in order, the remove callback, the centre
                        // (option) callback and the close callback. The centre button offers
                        // removal when an option is equipped and selection otherwise.
                        DetaileObject2 detaile = DetaileObject2.createObject(m_units[id].m_param,
                                                                    DetaileObject2.START.FADE,
                                                                    DetaileObject2.DATATYPE.MASHINE_UNIT,
                                                                    DetaileObject2.UP_BUTTON.REMOVE,
                                                                    m_units[id].m_param.isOp() ? DetaileObject2.CENTER_BUTTON.OP_REMOVE : DetaileObject2.CENTER_BUTTON.OP_SELECT,
                                                                    () =>
                                                                    {
                                                                        // Removing a unit clears its unit ID, its option and
                                                                        // its sub-pilot entry id+7, but keeps the main pilot
                                                                        // entry. setup(null) then tells the caller to
                                                                        // refresh before back closes the detail.
                                                                        GlobalDatas.m_userdata.m_force[m_forceOffset][id].UnitNumber = "0";
                                                                        GlobalDatas.m_userdata.m_force[m_forceOffset][id].OpNumber = "0";
                                                                        GlobalDatas.m_userdata.m_force[m_forceOffset][id + 7].CharNumber = "0";
                                                                        setup(null);
                                                                        back();
                                                                    },
                                                                    () =>
                                                                    {
                                                                        // The centre button, when an option is equipped,
                                                                        // removes it and may then drop the sub-pilot.
                                                                        if (m_units[id].m_param.isOp())
                                                                        {
                                                                            GlobalDatas.m_userdata.m_force[m_forceOffset][id].OpNumber = "0";
                                                                            // The machine is rebuilt from the updated data. If
                                                                            // it now has no sub sheet and id is at least
                                                                            // leaderSubSheet times leaderNum, entry id+7 is
                                                                            // cleared. Example: sub-sheet 1 and leaderNum 2 keep
                                                                            // sub-pilots on slots 0-1; a sub-sheet of 0 gives
                                                                            // product 0 and clears for every slot.
                                                                            if (MachineParameter.createObject(id, m_forceOffset).getSubSheetNum() <= 0)
                                                                            {
                                                                                if (id >= m_machine[6].m_unit.getLeaderSubSheet() * m_machine[6].m_unit.getLeaderNum())
                                                                                {
                                                                                    GlobalDatas.m_userdata.m_force[m_forceOffset][id + 7].CharNumber = "0";
                                                                                }
                                                                            }
                                                                            // A confirmation popup goes through setup. reset, if
                                                                            // supplied, then receives the same id and temp so
                                                                            // the caller can rebuild its view.
                                                                            setup(CautionObject.createCheckBoxObject(() => { }, ValteRioFontSystem.ValteRioStringData.createObject("可選擇配件已經移除。", 1.0f, Color.black)));
                                                                            if (reset != null)
                                                                            {
                                                                                reset(id, temp);
                                                                            }
                                                                        }
                                                                        else if (GlobalDatas.m_userdata.m_ops.Count > 0)
                                                                        {
                                                                            // Opened only when the player owns at least one
                                                                            // option part. The picker's callback writes the
                                                                            // chosen option's item ID into the slot.
                                                                            OptionPartsList opList = new OptionPartsList(manager, OptionPartsList.START.START_FADE, id, m_forceOffset);
                                                                            opList.setCallBack((string index) =>
                                                                            {
                                                                                GlobalDatas.m_userdata.m_force[m_forceOffset][id].OpNumber = index;
                                                                                // After equipping, the sub-pilot is cleared when the
                                                                                // machine has no sub sheet, the ship's rarity is
                                                                                // below 6 and id is at least leaderNum. Example:
                                                                                // rarity 5 and leaderNum 1 clear entries for slots
                                                                                // 1-5; rarity 6 keeps them all.
                                                                                if (MachineParameter.createObject(id, m_forceOffset).getSubSheetNum() <= 0)
                                                                                {
                                                                                    if (m_machine[6].m_unit.getRarity() < 6 && m_machine[6].m_unit.getLeaderNum() <= id)
                                                                                    {
                                                                                        GlobalDatas.m_userdata.m_force[m_forceOffset][id + 7].CharNumber = "0";
                                                                                    }
                                                                                }
                                                                                // Two-part popup: the equipped option's name in red
                                                                                // on its own line, then the fixed confirmation text
                                                                                // in black.
                                                                                setup(CautionObject.createCheckBoxObject(() => { },
                                                                                             ValteRioFontSystem.ValteRioStringData.createObject(OpObject.createObject(index).getName() + "\n", 1.0f, Color.red),
                                                                                             ValteRioFontSystem.ValteRioStringData.createObject("已經裝備。", 1.0f, Color.black)));
                                                                                if (reset != null)
                                                                                {
                                                                                    reset(id, temp);
                                                                                }
                                                                            });
                                                                            manager.addSubScene(opList);
                                                                        }
                                                                    },
                                                                    () => { back(); });
                        // With no option parts owned, the dismantling button is greyed out and
                        // made inactive so it cannot be pressed.
                        if(GlobalDatas.m_userdata.m_ops.Count==0)
                        {
                            detaile.m_dismantlingbutton.m_object.color.set(64,64,64,255);
                            detaile.m_dismantlingbutton.m_active = false;
                        }
                        return detaile;
                    }
                    else
                    {
                        // Empty unit slot: a unit picker is pushed onto the manager, and its
                        // callback stores the chosen item ID. The method returns null because no
                        // detail exists yet.
                        UnitList unitList = new UnitList(manager, UnitList.START.START_FADE, false, id, null,m_forceOffset);
                        unitList.setCallBack((string index) =>
                        {
                            GlobalDatas.m_userdata.m_force[m_forceOffset][id].UnitNumber = index;
                        });
                        manager.addSubScene(unitList);
                    }
                }
                else if (temp == 2)
                {
                    // The pilot detail's remove callback clears only this slot's CharNumber. Its
                    // centre callback is null.
                    if (m_units[id].m_param.m_chara.getID() > 0)
                    {
                        return DetaileObject2.createObject(m_units[id].m_param,
                                                                    DetaileObject2.START.FADE,
                                                                    DetaileObject2.DATATYPE.MASHINE_CHARA,
                                                                    DetaileObject2.UP_BUTTON.REMOVE,
                                                                    DetaileObject2.CENTER_BUTTON.OP_REMOVE,
                                                                    () =>
                                                                    {
                                                                        GlobalDatas.m_userdata.m_force[m_forceOffset][id].CharNumber = "0";
                                                                        setup(null);
                                                                        back();
                                                                    },
                                                                    null,
                                                                    () => { back(); }
                                                                    );
                    }
                    else
                    {
                        // Empty pilot slot: a pilot picker writes the chosen ID into this slot's
                        // CharNumber.
                        CharaList unitList = new CharaList(manager, CharaList.START.START_FADE, id, null,true, m_forceOffset);
                        unitList.setCallBack((string index) =>
                        {
                            GlobalDatas.m_userdata.m_force[m_forceOffset][id].CharNumber = index;
                        });
                        manager.addSubScene(unitList);
                    }
                }
                else if (temp == 3)
                {
                    // The sub-pilot detail is built from the machine at entry id+7, and removal
                    // clears that entry.
                    if (m_units[id].m_param.m_chara_sub1.getID() > 0)
                    {
                        return DetaileObject2.createObject(MachineParameter.createObject(id + 7,m_forceOffset),
                                                                    DetaileObject2.START.FADE,
                                                                    DetaileObject2.DATATYPE.MASHINE_CHARA,
                                                                    DetaileObject2.UP_BUTTON.REMOVE,
                                                                    DetaileObject2.CENTER_BUTTON.OP_REMOVE,
                                                                    () =>
                                                                    {
                                                                        GlobalDatas.m_userdata.m_force[m_forceOffset][id + 7].CharNumber = "0";
                                                                        setup(null);
                                                                        back();
                                                                    },
                                                                    null,
                                                                    () => { back(); }
                                                                    );
                    }
                    else
                    {
                        // The same picker as for pilots, but it writes into entry id+7 and passes
                        // 2 as its extra last argument, where the ship's sub-pilot pickers pass 1.
                        CharaList unitList = new CharaList(manager, CharaList.START.START_FADE, id, null, true, m_forceOffset,2);
                        unitList.setCallBack((string index) =>
                        {
                            GlobalDatas.m_userdata.m_force[m_forceOffset][id + 7].CharNumber = index;
                        });
                        manager.addSubScene(unitList);
                    }
                }
            }
            else
            {
                // Ship slot: temp 1 is the ship, 2 its pilot, and 3-5 its sub-pilots at entries
                // 13-15.
                if (temp == 1)
                {
                    if (m_ship.m_param.m_unit.getID() > 0)
                    {
                        DetaileObject2 deta = DetaileObject2.createObject(m_ship.m_param,
                                                                    DetaileObject2.START.FADE,
                                                                    DetaileObject2.DATATYPE.MASHINE_SHIP,
                                                                    DetaileObject2.UP_BUTTON.REMOVE,
                                                                    m_ship.m_param.isOp() ? DetaileObject2.CENTER_BUTTON.OP_REMOVE : DetaileObject2.CENTER_BUTTON.OP_SELECT,
                                                                    () =>
                                                                    {
                                                                        // Removing the ship clears the ship and its option,
                                                                        // then every unit slot's unit, pilot and option. It
                                                                        // then clears CharNumber on every entry of the force
                                                                        // array, so all sub-pilot entries and the ship pilot
                                                                        // go too. Example: a 16-entry array loses all 16
                                                                        // pilots.
                                                                        GlobalDatas.m_userdata.m_force[m_forceOffset][6].UnitNumber = "0";
                                                                        GlobalDatas.m_userdata.m_force[m_forceOffset][6].OpNumber = "0";
                                                                        for (int i = 0; i < 6; i++)
                                                                        {
                                                                            GlobalDatas.m_userdata.m_force[m_forceOffset][i].UnitNumber = "0";
                                                                            GlobalDatas.m_userdata.m_force[m_forceOffset][i].CharNumber = "0";
                                                                            GlobalDatas.m_userdata.m_force[m_forceOffset][i].OpNumber = "0";
                                                                        }
                                                                        for (int i = 0; i < GlobalDatas.m_userdata.m_force[m_forceOffset].Length; i++)
                                                                        {
                                                                            GlobalDatas.m_userdata.m_force[m_forceOffset][i].CharNumber = "0";
                                                                        }
                                                                        setup(null);
                                                                        back();
                                                                    },
                                                                    () =>
                                                                    {
                                                                        // Unlike the unit branch, ship option removal and
                                                                        // equipping never touch any sub-pilot entry.
                                                                        if (m_ship.m_param.isOp())
                                                                        {
                                                                            GlobalDatas.m_userdata.m_force[m_forceOffset][6].OpNumber = "0";
                                                                            setup(CautionObject.createCheckBoxObject(() => { }, ValteRioFontSystem.ValteRioStringData.createObject("可選擇配件已經移除。", 1.0f, Color.black)));
                                                                            if (reset != null)
                                                                            {
                                                                                reset(id, temp);
                                                                            }
                                                                        }
                                                                        else if (GlobalDatas.m_userdata.m_ops.Count > 0)
                                                                        {
                                                                            // The picker receives slot 6, and its callback
                                                                            // writes the chosen option into entry 6.
                                                                            OptionPartsList opList = new OptionPartsList(manager, OptionPartsList.START.START_FADE, 6, m_forceOffset);
                                                                            opList.setCallBack((string index) =>
                                                                            {
                                                                                GlobalDatas.m_userdata.m_force[m_forceOffset][6].OpNumber = index;
                                                                                setup(CautionObject.createCheckBoxObject(() => { },
                                                                                             ValteRioFontSystem.ValteRioStringData.createObject(OpObject.createObject(index).getName() + "\n", 1.0f, Color.red),
                                                                                             ValteRioFontSystem.ValteRioStringData.createObject("已經裝備。", 1.0f, Color.black)));
                                                                                if (reset != null)
                                                                                {
                                                                                    reset(id, temp);
                                                                                }
                                                                            });
                                                                            manager.addSubScene(opList);
                                                                        }
                                                                    },
                                                                    () => { back(); }
                                                                    );
                        // Same greying as the unit branch when no option parts are owned.
                        if (GlobalDatas.m_userdata.m_ops.Count == 0)
                        {
                            deta.m_dismantlingbutton.m_object.color.set(64, 64, 64, 255);
                            deta.m_dismantlingbutton.m_active = false;
                        }
                        return deta;
                    }
                    else
                    {
                        // Empty ship slot: the ship picker is created with slot -1, and its
                        // callback stores the chosen ship in entry 6.
                        WarShipList unitList = new WarShipList(manager, WarShipList.START.START_FADE, -1, null, true, m_forceOffset);
                        unitList.setCallBack((string index) =>
                        {
                            GlobalDatas.m_userdata.m_force[m_forceOffset][6].UnitNumber = index;
                        });
                        manager.addSubScene(unitList);
                    }
                }
                else if (temp == 2)
                {
                    // The ship pilot detail's remove callback clears entry 6's CharNumber only.
                    if (m_ship.m_param.m_chara.getID() > 0)
                    {
                        return DetaileObject2.createObject(m_ship.m_param,
                                                                    DetaileObject2.START.FADE,
                                                                    DetaileObject2.DATATYPE.MASHINE_CHARA,
                                                                    DetaileObject2.UP_BUTTON.REMOVE,
                                                                    m_ship.m_param.isOp() ? DetaileObject2.CENTER_BUTTON.OP_REMOVE : DetaileObject2.CENTER_BUTTON.OP_SELECT,
                                                                    () =>
                                                                    {
                                                                        GlobalDatas.m_userdata.m_force[m_forceOffset][6].CharNumber = "0";
                                                                        setup(null);
                                                                        back();
                                                                    },
                                                                    null,
                                                                    () => { back(); }
                                                                    );
                    }
                    else
                    {
                        CharaList unitList = new CharaList(manager, CharaList.START.START_FADE, 6, null, true, m_forceOffset);
                        unitList.setCallBack((string index) =>
                        {
                            GlobalDatas.m_userdata.m_force[m_forceOffset][6].CharNumber = index;
                        });
                        manager.addSubScene(unitList);
                    }
                }
                else if (temp == 3)
                {
                    // Ship sub-pilot codes 3, 4 and 5 map to entries 13, 14 and 15. These are
                    // written as id+7, id+7+1 and id+7+2 with id equal to 6.
                    if (m_ship.m_param.m_chara_sub1.getID() > 0)
                    {
                        return DetaileObject2.createObject(MachineParameter.createObject(id + 7,m_forceOffset),
                                                                    DetaileObject2.START.FADE,
                                                                    DetaileObject2.DATATYPE.MASHINE_CHARA,
                                                                    DetaileObject2.UP_BUTTON.REMOVE,
                                                                    m_ship.m_param.isOp() ? DetaileObject2.CENTER_BUTTON.OP_REMOVE : DetaileObject2.CENTER_BUTTON.OP_SELECT,
                                                                    () =>
                                                                    {
                                                                        GlobalDatas.m_userdata.m_force[m_forceOffset][13].CharNumber = "0";
                                                                        setup(null);
                                                                        back();
                                                                    },
                                                                    null,
                                                                    () => { back(); }
                                                                    );
                    }
                    else
                    {
                        CharaList unitList = new CharaList(manager, CharaList.START.START_FADE, 6, null, true, m_forceOffset,1);
                        unitList.setCallBack((string index) =>
                        {
                            GlobalDatas.m_userdata.m_force[m_forceOffset][13].CharNumber = index;
                        });
                        manager.addSubScene(unitList);
                    }
                }
                else if (temp == 4)
                {
                    if (m_ship.m_param.m_chara_sub2.getID() > 0)
                    {
                        return DetaileObject2.createObject(MachineParameter.createObject(id + 7 + 1, m_forceOffset),
                                                                    DetaileObject2.START.FADE,
                                                                    DetaileObject2.DATATYPE.MASHINE_CHARA,
                                                                    DetaileObject2.UP_BUTTON.REMOVE,
                                                                    m_ship.m_param.isOp() ? DetaileObject2.CENTER_BUTTON.OP_REMOVE : DetaileObject2.CENTER_BUTTON.OP_SELECT,
                                                                    () =>
                                                                    {
                                                                        GlobalDatas.m_userdata.m_force[m_forceOffset][14].CharNumber = "0";
                                                                        setup(null);
                                                                        back();
                                                                    },
                                                                    null,
                                                                    () => { back(); }
                                                                    );
                    }
                    else
                    {
                        CharaList unitList = new CharaList(manager, CharaList.START.START_FADE, 6, null, true, m_forceOffset,1);
                        unitList.setCallBack((string index) =>
                        {
                            GlobalDatas.m_userdata.m_force[m_forceOffset][14].CharNumber = index;
                        });
                        manager.addSubScene(unitList);
                    }
                }
                else if (temp == 5)
                {
                    if (m_ship.m_param.m_chara_sub3.getID() > 0)
                    {
                        return DetaileObject2.createObject(MachineParameter.createObject(id + 7 + 2, m_forceOffset),
                                                                    DetaileObject2.START.FADE,
                                                                    DetaileObject2.DATATYPE.MASHINE_CHARA,
                                                                    DetaileObject2.UP_BUTTON.REMOVE,
                                                                    m_ship.m_param.isOp() ? DetaileObject2.CENTER_BUTTON.OP_REMOVE : DetaileObject2.CENTER_BUTTON.OP_SELECT,
                                                                    () =>
                                                                    {
                                                                        GlobalDatas.m_userdata.m_force[m_forceOffset][15].CharNumber = "0";
                                                                        setup(null);
                                                                        back();
                                                                    },
                                                                    null,
                                                                    () => { back(); }
                                                                    );
                    }
                    else
                    {
                        CharaList unitList = new CharaList(manager, CharaList.START.START_FADE, 6, null, true, m_forceOffset,1);
                        unitList.setCallBack((string index) =>
                        {
                            GlobalDatas.m_userdata.m_force[m_forceOffset][15].CharNumber = index;
                        });
                        manager.addSubScene(unitList);
                    }
                }
            }
            // Reached for temp 0, for codes with no branch, and after any list sub-scene has been
            // pushed.
            return null;
        }

        /// <summary>
        /// Polls the deployable unit cards in slot order, then the ship. It returns the first
        /// detail produced; if none, it returns null.
        /// </summary>
        public DetaileObject2 main(ValteRioInput input, MenuScene manager, CallBack back, CallBack2 setup, CallBack3 reset = null)
        {
            int select = 0;
            // Only slots below both 6 and the ship's deployment count are polled, which matches
            // the cards draw shows.
            for (int i = 0; i < 6 && i < m_ship.m_param.getDeployment(); i++)
            {
                select = m_units[i].main(input);
                DetaileObject2 temp = createDetaileObject(i, select, manager, back, setup, reset: reset);
                if (temp != null)
                {
                    return temp;
                }
            }
            // The ship card is always polled, after the units, so a unit tap that opens a detail
            // returns before the ship is tested.
            select = m_ship.main(input);
            DetaileObject2 temp1 = createDetaileObject(6, select, manager, back, setup, reset: reset);
            if (temp1 != null)
            {
                return temp1;
            }
            return null;
        }

        /// <summary>
        /// Sets leader flags and positions, then advances every card's animations. It never clears
        /// a leader flag, so flags set earlier stay set.
        /// </summary>
        public void update()
        {
            // Slots below the ship's leader count get the marker, and slot 0 always gets it, even
            // with a leader count of 0.
            for (int i = 0; i < m_ship.m_param.m_unit.getLeaderNum(); i++)
            {
                m_units[i].leader = true;
            }
            m_units[0].leader = true;
            // Two-column grid: columns at x and x+285, rows at y+295, y+400 and y+505. The ship
            // card sits above them at (x+5, y).
            m_units[0].m_pos.set(m_pos.x, m_pos.y + 295, 0);
            m_units[1].m_pos.set(m_pos.x + 285, m_pos.y + 295, 0);
            m_units[2].m_pos.set(m_pos.x, m_pos.y + 400, 0);
            m_units[3].m_pos.set(m_pos.x + 285, m_pos.y + 400, 0);
            m_units[4].m_pos.set(m_pos.x, m_pos.y + 505, 0);
            m_units[5].m_pos.set(m_pos.x + 285, m_pos.y + 505, 0);
            m_ship.m_pos.set(m_pos.x + 5, m_pos.y, 0);
            m_anim2.m_pos.Set(m_pos.x + 488, m_pos.y + 168, 1);
            m_anim2.Update();
            // All six cards are updated, including those beyond the deployment count that draw
            // skips.
            foreach (var unit in m_units)
            {
                unit.update();
            }
            m_ship.update();
        }


        /// <summary>
        /// Draws only the deployable unit cards, then the ship card, then the summary numbers.
        /// </summary>
        public void draw()
        {
            // The deployment count comes from m_machine[6], the same object the ship card holds.
            for (int i = 0; i < m_machine[6].getDeployment(); i++)
            {
                m_units[i].draw();
            }
            
            m_ship.draw();

            m_anim.drawSetSequenceAndTime(2, 0, Matrix44.createTranslate(m_pos.x + 4, m_pos.y + 147, 0));
            ValteRio2DManager.drawText("" + m_allCost, m_pos.x + 474, m_pos.y + 158, 0, Color.black, 14, 14, TextAnchor.UpperRight);
            // The total cost turns red when it exceeds the ship's cost capacity. Example: 75
            // against 70 is red; 70 against 70 stays white.
            ValteRio2DManager.drawText("" + m_allCost, m_pos.x + 473, m_pos.y + 157, 0, m_allCost > m_shipCost ? Color.red : Color.white, 14, 14, TextAnchor.UpperRight);

            ValteRio2DManager.drawText("" + m_shipCost, m_pos.x + 491, m_pos.y + 158, 0, Color.black, 14, 14, TextAnchor.UpperLeft);
            ValteRio2DManager.drawText("" + m_shipCost, m_pos.x + 490, m_pos.y + 157, 0, Color.white, 14, 14, TextAnchor.UpperLeft);

            ValteRio2DManager.drawText("" + m_attack, m_pos.x + 201, m_pos.y + 197, 0, Color.black, 14, 14, TextAnchor.UpperCenter);
            ValteRio2DManager.drawText("" + m_attack, m_pos.x + 200, m_pos.y + 196, 0, Color.white, 14, 14, TextAnchor.UpperCenter);

            // Shows the defense total, or "???" for views built from coliseum data.
            ValteRio2DManager.drawText(m_drawDefense ? "" + m_defense : "???", m_pos.x + 471, m_pos.y + 197, 0, Color.black, 14, 14, TextAnchor.UpperCenter);
            ValteRio2DManager.drawText(m_drawDefense ? "" + m_defense : "???", m_pos.x + 470, m_pos.y + 196, 0, Color.white, 14, 14, TextAnchor.UpperCenter);

            ValteRio2DManager.sendBuffer();

            // The over-cost marker follows the same test as the red total.
            if (m_allCost > m_shipCost)
            {
                m_anim2.Draw();
            }

        }

        /// <summary>
        /// Deployable slot count of the ship machine.
        /// </summary>
        public int getDeployment()
        {
            return m_machine[6].getDeployment();
        }
    }

    /// <summary>
    /// Stateless checks on the force stored at an offset. Each check re-reads GlobalDatas, so the
    /// results follow the latest edits.
    /// </summary>
    public class ErrorChecker
    {
        public ErrorChecker()
        {

        }

        /// <summary>
        /// Cost check: it fails when there is no ship, or when the summed getCost of all seven
        /// machines exceeds the ship's getShipCost.
        /// </summary>
        public static bool isCostError(int offset)
        {
            // The ship's item ID is parsed as a long. "0" reports an error at once; a non-numeric
            // string makes long.Parse throw.
            if (long.Parse(GlobalDatas.m_userdata.m_force[offset][6].UnitNumber) <= 0)
            {
                return true;
            }
            MachineParameter[] machine = new MachineParameter[7];
            for (int i = 0; i < 7; i++)
            {
                machine[i] = MachineParameter.createObject(i,offset);
            }
            // Costs are summed into a short over every machine, empty ones included. Example: six
            // units at 10 plus a ship at 15 give 75, which is an error against a capacity of 70.
            short cost = 0;
            foreach (MachineParameter tempCost in machine)
            {
                cost += tempCost.getCost();
            }
            if (cost > machine[6].getShipCost())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Chooses the message only by whether a ship is set. It does not check the cost itself, so
        /// it assumes isCostError already returned true.
        /// </summary>
        public static string getCostString(int offset=0)
        {
            if (long.Parse(GlobalDatas.m_userdata.m_force[offset][6].UnitNumber) <= 0)
            {
                return "戰艦沒有進行編隊設定。";
            }
            return "搭載COST已經超過。";
        }

        /// <summary>
        /// Wake check: it fails when any of the seven machines needs more wake than it has.
        /// </summary>
        public static bool isNewtypeError(int offset)
        {
            MachineParameter[] machine = new MachineParameter[7];
            for (int i = 0; i < 7; i++)
            {
                machine[i] = MachineParameter.createObject(i, offset);
            }
            for (int i = 0; i < 7; i++)
            {
                // updateSubSkill gets the whole set of seven before each comparison, so wake
                // contributed by other members is counted.
                machine[i].updateSubSkill(machine);

                MachineParameter temp = machine[i];
                if (temp.m_unit.getNeedWake() > temp.getWake())
                {
                    return true;
                }
            }

            return false;
        }

        public static string getNewtypeString()
        {
            return "有角色覺醒値不足夠的組合。";
        }

        /// <summary>
        /// Flags a pilot entry with no unit. Only entries 0-6 are checked, so sub-pilot entries
        /// 7-15 never trigger it.
        /// </summary>
        public static bool isNoMSError(int offset=0)
        {
            // An offset of -1 scans every stored force and stops at the first match.
            if (offset == -1)
            {
                for (int m = 0; m < GlobalDatas.m_userdata.m_force.Count; m++)
                {
                    for (int i = 0; i < 7; i++)
                    {
                        if (GlobalDatas.m_userdata.m_force[m][i].UnitNumber == "0" && GlobalDatas.m_userdata.m_force[m][i].CharNumber != "0")
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < 7; i++)
                {
                    if (GlobalDatas.m_userdata.m_force[offset][i].UnitNumber == "0" && GlobalDatas.m_userdata.m_force[offset][i].CharNumber != "0")
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static string getNoMSErrorString()
        {
            return "ＭＳ因為沒有進行編隊設定、有無法出擊的角色。";
        }

        /// <summary>
        /// Returns at the first failing check: cost, wake, pilot without unit, missing ship, then
        /// empty slot 0.
        /// </summary>
        public static bool isError(int offset)
        {
            if (isCostError(offset))
            {
                return true;
            }

            if (isNewtypeError(offset))
            {
                return true;
            }

            if (isNoMSError(offset))
            {
                return true;
            }

            // The ship-empty check is skipped for an offset of -1.
            if (offset >= 0 && GlobalDatas.m_userdata.m_force[offset][6].UnitNumber == "0")
            {
                return true;
            }

            // An offset of -1 requires slot 0 to be filled in every force; otherwise only the
            // given force is checked.
            if (offset == -1)
            {
                for (int i = 0; i < GlobalDatas.m_userdata.m_force.Count; i++)
                {
                    if (GlobalDatas.m_userdata.m_force[i][0].UnitNumber == "0")
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (GlobalDatas.m_userdata.m_force[offset][0].UnitNumber == "0")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects only the cost and wake messages, each followed by a newline. It returns an
        /// empty string when neither applies, even when isError would still fail on other checks.
        /// </summary>
        public static string getErrorString(int offset)
        {
            string text = "";
            if (isCostError(offset))
            {
                text += getCostString(offset) + "\n";
            }

            if (isNewtypeError(offset))
            {
                text += getNewtypeString()+"\n";
            }
            return text;
        }
    }
    
    
    /// <summary>
    /// Computes the force's combined pilot skills once, in the constructor, into m_skillText; draw
    /// only paints the result.
    /// </summary>
    public class SkillStatusDrawer
    {
        SpriteAnimeObject m_anim = new SpriteAnimeObject();
        List<string> m_skillLv = new List<string>();
        List<string> m_skills = new List<string>();
        string m_skillText = "";
        /// <summary>
        /// Accepts any number of machines, or null. A null argument, as in the scene's field
        /// initializers, loads the animation and leaves the text empty.
        /// </summary>
        public SkillStatusDrawer(params MachineParameter[] chara)
        {
            // The leader count comes from the last entry flagged as a ship; it stays 0 if none is.
            int setleader = 0;
            if (chara != null)
            {
                for (int i = 0; i < chara.Length; i++)
                {
                    if (chara[i].isShip())
                    {
                        setleader = chara[i].m_unit.getLeaderNum();
                    }
                }
            }
            m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
            m_anim.ChangeSeq(7);
            m_anim.Update();

            m_skillText = "";

            // Each pilot's skill is added into this accumulator through the CharacterSkill
            // addition operator.
            CharacterSkill comboSkill = new CharacterSkill();
            if (chara == null)
            {
                return;
            }
            byte s_count = 0;
            byte m_count = 0;
            byte l_count = 0;

            // Counts range attributes over the unit machines. Index 6 is skipped as the ship
            // position, and null or empty entries are skipped as well. Every attribute entry is
            // counted, so one unit can raise several counts.
            for(int i=0;i<chara.Length;i++)
            {
                if (i == 6)
                {
                    continue;
                }
                if (chara[i] == null)
                {
                    continue;
                }
                if (chara[i].m_unit.getID() == 0)
                {
                    continue;
                }

                // Attribute values 1, 2 and 3 feed s_count, m_count and l_count respectively; any
                // other value is ignored.
                byte[] attrs = GameParameter.WeaponRangeSetting.getAttributeArray(chara[i].m_unit.getWeaponType());
                for (int range = 0; range < attrs.Length; range++)
                {
                    if (attrs[range] == 1) s_count++;
                    if (attrs[range] == 2) m_count++;
                    if (attrs[range] == 3) l_count++;
                }
            }

            ValteRioDebugLogSystem.debugLog("s "+s_count+"\nm "+m_count+"\nl "+l_count+"\n");

            // Walks every entry with a pilot, the ship's included, and adjusts that pilot's skill
            // object before adding it.
            for (int i = 0; i < chara.Length; i++)
            {
                if (chara[i] == null)
                {
                    continue;
                }
                if (chara[i].m_chara.getID() <= 0)
                {
                    continue;
                }
                CharaObject charaObj = chara[i].m_chara;
                CharacterSkill temp = charaObj.getSkill();

                // Only pilots on ship entries keep ship_support_add.
                if (!chara[i].isShip())
                {
                    temp.ship_support_add = 0;
                }

                // Combination values apply from a count of 3: add + multi × (count − 3). Example:
                // s_count 5, add 10 and multi 2 give 14.
                if (s_count >= 3)
                {
                    temp.combi_s_all = (short)(temp.combi_s_add + temp.combi_s_multi * (s_count - 3));
                }
                if (m_count >= 3)
                {
                    temp.combi_m_all = (short)(temp.combi_m_add + temp.combi_m_multi * (m_count - 3));
                }
                if (l_count >= 3)
                {
                    temp.combi_l_all = (short)(temp.combi_l_add + temp.combi_l_multi * (l_count - 3));
                }


                if (s_count >= 3)
                {
                    temp.combi_def_s_all = (short)(temp.combi_def_s_add + temp.combi_def_s_multi * (s_count - 3));
                }
                if (m_count >= 3)
                {
                    temp.combi_def_m_all = (short)(temp.combi_def_m_add + temp.combi_def_m_multi * (m_count - 3));
                }
                if (l_count >= 3)
                {
                    temp.combi_def_l_all = (short)(temp.combi_def_l_add + temp.combi_def_l_multi * (l_count - 3));
                }


                // Slot 0 and slots below the leader count use the leader percentages; others use
                // the normal ones. Each bonus is max(1, Convert.ToInt32(power × percent × 0.01)).
                // Example: power 150 at 4% gives 6; power 20 at 2% gives 0.4, which rounds to 0
                // and is raised to 1.
                if (i == 0 || i < setleader)
                {
                    if (temp.s_leader + temp.all_leader > 0)
                    {
                        temp.add_sl_power = Common.MAX(1, Convert.ToInt32(charaObj.getPower_Close() * ((temp.s_leader + temp.all_leader) * 0.01f)));
                    }
                    if (temp.m_leader + temp.all_leader > 0)
                    {
                        temp.add_ml_power = Common.MAX(1, Convert.ToInt32(charaObj.getPower_Middle() * ((temp.m_leader + temp.all_leader) * 0.01f)));
                    }
                    if (temp.l_leader + temp.all_leader > 0)
                    {
                        temp.add_ll_power = Common.MAX(1, Convert.ToInt32(charaObj.getPower_Far() * ((temp.l_leader + temp.all_leader) * 0.01f)));
                    }
                }
                else
                {
                    if (temp.s_leader_normal + temp.all_leader_normal > 0)
                    {
                        temp.add_sl_power = Common.MAX(1, Convert.ToInt32(charaObj.getPower_Close() * ((temp.s_leader_normal + temp.all_leader_normal) * 0.01f)));
                    }
                    if (temp.m_leader_normal + temp.all_leader_normal > 0)
                    {
                        temp.add_ml_power = Common.MAX(1, Convert.ToInt32(charaObj.getPower_Middle() * ((temp.m_leader_normal + temp.all_leader_normal) * 0.01f)));
                    }
                    if (temp.l_leader_normal + temp.all_leader_normal > 0)
                    {
                        temp.add_ll_power = Common.MAX(1, Convert.ToInt32(charaObj.getPower_Far() * ((temp.l_leader_normal + temp.all_leader_normal) * 0.01f)));
                    }
                    ValteRioDebugLogSystem.debugLog("i = " + i + "隊長＋技能\n" + temp.add_sl_power + " " + charaObj.getPower_Close() + " " + charaObj.getPower_Close() * ((temp.s_leader_normal + temp.all_leader_normal) * 0.01f) +
                                                                                          "\n" + temp.add_ml_power + " " + charaObj.getPower_Middle() + " " + charaObj.getPower_Middle() * ((temp.m_leader_normal + temp.all_leader_normal) * 0.01f) +
                                                                                          "\n" + temp.add_ll_power + " " + charaObj.getPower_Far() + " " + charaObj.getPower_Far() * ((temp.l_leader_normal + temp.all_leader_normal) * 0.01f));
                }


                // Adding happens after all per-pilot adjustments, so the accumulator receives the
                // adjusted values.
                comboSkill += temp;
            }

            // Combination totals are zeroed when a count is below 3. Pilots' values are only
            // recomputed at 3 or more, so without this, untouched per-pilot values could still sum
            // to a nonzero total.
            if (s_count < 3)
            {
                comboSkill.combi_s_all = 0;
            }
            if (m_count < 3)
            {
                comboSkill.combi_m_all = 0;
            }
            if (l_count < 3)
            {
                comboSkill.combi_l_all = 0;
            }

            if (s_count < 3)
            {
                comboSkill.combi_def_s_all = 0;
            }
            if (m_count < 3)
            {
                comboSkill.combi_def_m_all = 0;
            }
            if (l_count < 3)
            {
                comboSkill.combi_def_l_all = 0;
            }



            // Each positive stat appends a label to m_skillLv and a line to m_skills, in this
            // fixed order. Only m_skills reaches the displayed text.
            if (comboSkill.c_critical > 0)
            {
                string temp = "Critical";
                m_skillLv.Add(temp);
                temp = "Critical發生率＋" + comboSkill.c_critical + "％";
                m_skills.Add(temp);
            }

            if (comboSkill.c_power > 0)
            {
                string temp = "近／攻撃";
                m_skillLv.Add(temp);
                temp = "角色近／攻撃＋" + comboSkill.c_power;
                m_skills.Add(temp);
            }

            if (comboSkill.m_power > 0)
            {
                string temp = "中／攻撃";
                m_skillLv.Add(temp);
                temp = "角色中／攻撃＋" + comboSkill.m_power;
                m_skills.Add(temp);
            }

            if (comboSkill.l_power > 0)
            {
                string temp = "遠／攻撃";
                m_skillLv.Add(temp);
                temp = "角色遠／攻撃＋" + comboSkill.l_power;
                m_skills.Add(temp);
            }

            if (comboSkill.defense > 0)
            {
                string temp = "防禦";
                m_skillLv.Add(temp);
                temp = "角色防禦＋" + comboSkill.defense;
                m_skills.Add(temp);
            }

            if (comboSkill.response > 0)
            {
                string temp = "反應";
                m_skillLv.Add(temp);
                temp = "角色反應＋" + comboSkill.response;
                m_skills.Add(temp);
            }

            if (comboSkill.wake > 0)
            {
                string temp = "覺醒";
                m_skillLv.Add(temp);
                temp = "角色覺醒＋" + comboSkill.wake;
                m_skills.Add(temp);
            }

            if (comboSkill.wake_attack > 0)
            {
                string temp = "覺醒";
                m_skillLv.Add(temp);
                temp = "覺醒値需要ＭＳ攻撃＋" + comboSkill.wake_attack;
                m_skills.Add(temp);
            }

            if (comboSkill.hp > 0)
            {
                string temp = "ＨＰ回復";
                m_skillLv.Add(temp);
                // hp is stored as a fraction and shown as a rounded percent. Example: 0.25 shows
                // as 25.
                temp = "ＨＰ" + (Math.Round(comboSkill.hp * 100f)) + "％回復";
                m_skills.Add(temp);
            }

            if (comboSkill.ship > 0)
            {
                string temp = "操艦";
                m_skillLv.Add(temp);
                temp = "戰艦命中／迴避率＋" + comboSkill.ship + "％";
                m_skills.Add(temp);
            }

            if (comboSkill.ship_speed > 0)
            {
                string temp = "操艦";
                m_skillLv.Add(temp);
                // The speed value is passed through Common.CLAMP with bounds 4 and 0 before
                // display; the morale, speed_up and battle_time lines below use the same pattern
                // with their own bounds.
                temp = "戰艦速度＋" + Common.CLAMP(4, 0, comboSkill.ship_speed);
                m_skills.Add(temp);
            }

            if (comboSkill.morale > 0)
            {
                string temp = "士氣";
                m_skillLv.Add(temp);
                temp = "機體"+Common.CLAMP(8, 0, comboSkill.morale) + "體超強氣";
                m_skills.Add(temp);
            }


            if (comboSkill.speed_up > 0)
            {
                string temp = "加速";
                m_skillLv.Add(temp);
                temp = "ＭＳ" + Common.CLAMP(8, 0, comboSkill.speed_up) + "體速度＋２";
                m_skills.Add(temp);
            }

            if (comboSkill.g_battle > 0)
            {
                string temp = "地上戰";
                m_skillLv.Add(temp);
                temp = "角色全部攻擊＋" + comboSkill.g_battle + " ※地上限定";
                m_skills.Add(temp);
            }

            if (comboSkill.s_battle > 0)
            {
                string temp = "宇宙戰";
                m_skillLv.Add(temp);
                temp = "角色全部攻擊＋" + comboSkill.s_battle + " ※宇宙限定";
                m_skills.Add(temp);
            }

            if (comboSkill.w_battle > 0)
            {
                string temp = "水中戰";
                m_skillLv.Add(temp);
                temp = "角色全部攻擊＋" + comboSkill.w_battle + " ※水中限定";
                m_skills.Add(temp);
            }

            if (comboSkill.a_battle > 0)
            {
                string temp = "整體";
                m_skillLv.Add(temp);
                temp = "角色全部攻擊＋" + comboSkill.a_battle + "";
                m_skills.Add(temp);
            }

            if (comboSkill.special > 0)
            {
                string temp = "特別";
                m_skillLv.Add(temp);
                temp = "角色全部能力＋" + comboSkill.special;
                m_skills.Add(temp);
            }

            if (comboSkill.stemi_close > 0)
            {
                string temp = "近／捨身";
                m_skillLv.Add(temp);
                temp = "角色近／攻撃＋" + comboSkill.stemi_close;
                m_skills.Add(temp);
            }

            if (comboSkill.stemi_middle > 0)
            {
                string temp = "中／捨身";
                m_skillLv.Add(temp);
                temp = "角色中／攻撃＋" + comboSkill.stemi_middle;
                m_skills.Add(temp);
            }

            if (comboSkill.stemi_fer > 0)
            {
                string temp = "遠／捨身";
                m_skillLv.Add(temp);
                temp = "角色遠／攻撃＋" + comboSkill.stemi_fer;
                m_skills.Add(temp);
            }

            if (comboSkill.ship_battle > 0)
            {
                string temp = "艦砲射撃";
                m_skillLv.Add(temp);
                temp = "戰艦攻撃＋" + comboSkill.ship_battle;
                m_skills.Add(temp);
            }

            if (comboSkill.long_battle > 0)
            {
                string temp = "徹底抗戰";
                m_skillLv.Add(temp);
                temp = "技能組合時間＋" + comboSkill.long_battle + "秒";
                m_skills.Add(temp);
            }

            // The defense-down lines trigger on any nonzero value and print its absolute value
            // after a minus sign. A stored −5 therefore shows as a reduction of 5.
            if (comboSkill.cc_defence != 0)
            {
                string temp = "近距離防禦力低下";
                m_skillLv.Add(temp);
                temp = "近距離角色防禦力ー" + Common.ABS(comboSkill.cc_defence);
                m_skills.Add(temp);
            }

            if (comboSkill.cm_defence != 0)
            {
                string temp = "中距離防禦力低下";
                m_skillLv.Add(temp);
                temp = "中距離角色防禦力ー" + Common.ABS(comboSkill.cm_defence);
                m_skills.Add(temp);
            }

            if (comboSkill.cf_defence != 0)
            {
                string temp = "遠距離距離防禦力低下";
                m_skillLv.Add(temp);
                temp = "遠距離角色防禦力ー" + Common.ABS(comboSkill.cf_defence);
                m_skills.Add(temp);
            }

            if (comboSkill.battle_time > 0)
            {
                string temp = "戰鬥時間延長";
                m_skillLv.Add(temp);
                temp = "戰鬥時間＋" + Common.CLAMP(4, 0, comboSkill.battle_time) + "秒";
                m_skills.Add(temp);
            }

            // From here on, labels are empty strings. Since labels are never drawn, this does not
            // change the output.
            if (comboSkill.sq_close > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "Ｓ機體（特効附加）攻撃上升＋" + comboSkill.sq_close + " （通常＋" + comboSkill.sq_close_normal + "）";
                m_skills.Add(temp);
            }
            if (comboSkill.sq_middle > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "Ｍ機體（特効附加）攻撃上升＋" + comboSkill.sq_middle + " （通常＋" + comboSkill.sq_middle_normal + "）";
                m_skills.Add(temp);
            }
            if (comboSkill.sq_fer > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "Ｌ機體（特効附加）攻撃上升＋" + comboSkill.sq_fer + " （通常＋" + comboSkill.sq_fer_normal + "）";
                m_skills.Add(temp);
            }

            if (comboSkill.def_shock > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "「衝撃波」" + comboSkill.def_shock + "％進行突破";
                m_skills.Add(temp);
            }

            if (comboSkill.s_boost > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "Ｓ機體Ｌｖ＋" + comboSkill.s_boost;
                m_skills.Add(temp);
            }

            if (comboSkill.m_boost > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "Ｍ機體Ｌｖ＋" + comboSkill.m_boost;
                m_skills.Add(temp);
            }

            if (comboSkill.l_boost > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "Ｌ機體Ｌｖ＋" + comboSkill.l_boost;
                m_skills.Add(temp);
            }

            if (comboSkill.full_boost > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "機體Ｌｖ＋" + comboSkill.full_boost;
                m_skills.Add(temp);
            }

            if (comboSkill.chara_boost > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "角色Ｌｖ＋" + comboSkill.chara_boost_normal + " 限界Ｌｖ時＋" + comboSkill.chara_boost;
                m_skills.Add(temp);
            }

            if (comboSkill.add_sl_power > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "近／隊長 近／攻撃 ＋" + comboSkill.add_sl_power;
                m_skills.Add(temp);
            }

            if (comboSkill.add_ml_power > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "中／隊長 中／攻撃 ＋" + comboSkill.add_ml_power;
                m_skills.Add(temp);
            }

            if (comboSkill.add_ll_power > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "遠／隊長 遠／攻撃 ＋" + comboSkill.add_ll_power;
                m_skills.Add(temp);
            }

            if (comboSkill.shot_hit_add > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "實體彈／光束命中率＋" + comboSkill.shot_hit_add;
                m_skills.Add(temp);
            }

            if (comboSkill.shot_cli_add > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "實體彈／光束Critical＋" + comboSkill.shot_cli_add;
                m_skills.Add(temp);
            }

            if (comboSkill.combi_s_all > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "Ｓ／連攜攻撃 近距離ＭＳ攻撃＋" + comboSkill.combi_s_all;
                m_skills.Add(temp);
            }

            if (comboSkill.combi_m_all > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "Ｍ／連攜攻撃 中距離ＭＳ攻撃＋" + comboSkill.combi_m_all;
                m_skills.Add(temp);
            }

            if (comboSkill.combi_l_all > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "Ｌ／連攜攻撃 遠距離ＭＳ攻撃＋" + comboSkill.combi_l_all;
                m_skills.Add(temp);
            }

            if (comboSkill.combi_def_s_all > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "Ｓ／連攜防禦 近距離ＭＳ防禦 和反應＋" + comboSkill.combi_def_s_all;
                m_skills.Add(temp);
            }

            if (comboSkill.combi_def_m_all > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "Ｍ／連攜防禦 中距離ＭＳ防禦 和反應＋" + comboSkill.combi_def_m_all;
                m_skills.Add(temp);
            }

            if (comboSkill.combi_def_l_all > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "Ｌ／連攜防禦 遠距離ＭＳ防禦 和反應＋" + comboSkill.combi_def_l_all;
                m_skills.Add(temp);
            }

            if (comboSkill.ship_support_add > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "戰艦/支援攻撃 ＭＳ攻撃＋" + comboSkill.ship_support_add;
                m_skills.Add(temp);
            }

            ValteRioDebugLogSystem.debugLog("temp.three_way "+comboSkill.three_way);
            // three_way is a damage factor; above 1 it is shown as the rounded gain. Example: 1.2
            // shows as 20%.
            if (comboSkill.three_way > 1.0f)
            {
                ValteRioDebugLogSystem.debugLog("data: \n" + ((comboSkill.three_way - 1f) * 100) + "\n" + Math.Floor((comboSkill.three_way - 1f) * 100) + "\n" + ((comboSkill.three_way) * 100 - 100) + "\n" + Math.Floor(((comboSkill.three_way) * 100 - 100)));
                string temp = "";
                m_skillLv.Add(temp);
                temp = "互克有利的情況 給予傷害＋" + Math.Round((comboSkill.three_way - 1f) * 100) + "％";
                ValteRioDebugLogSystem.debugLog(temp);
                m_skills.Add(temp);
            }

            if (comboSkill.three_way_dis > 1.0f)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "互克不利的情況 接受傷害＋" + Math.Round((comboSkill.three_way_dis - 1f) * 100) + "％";
                m_skills.Add(temp);
            }

            if (comboSkill.three_way_nullity > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "互克不利的情況接受傷害與\n\u3000命中率増加調整無效化 " + comboSkill.three_way_nullity + "體";
                m_skills.Add(temp);
            }

            if (comboSkill.allRange > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "根據全距離對應「Ｓ、Ｍ、Ｌ」互剋建立優勢的\n\u3000發動率" + comboSkill.allRange + "％";
                m_skills.Add(temp);
            }
            if (comboSkill.pressure > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                // pressure is cast to int for display, which truncates any fraction.
                temp = (int)comboSkill.pressure + "％確定對ＢＯＳＳ以外敵人５秒內無法行動、\n\u3000期間命中率１００％";
                m_skills.Add(temp);
            }
            if (comboSkill.close_assist_hit > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "格鬥／光束格鬥命中率＋" + comboSkill.close_assist_hit + "％";
                m_skills.Add(temp);
            }
            if (comboSkill.close_assist_critical > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "格鬥／光束格鬥Critical發生率＋" + comboSkill.close_assist_critical + "％";
                m_skills.Add(temp);
            }
            if (comboSkill.feeling_hit > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "特殊光束在必要覺醒４０以上命中率＋" + comboSkill.feeling_hit + "％";
                m_skills.Add(temp);
            }
            if (comboSkill.feeling_critical > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "特殊光束在必要覺醒４０以上\n\u3000Critical發生率＋" + comboSkill.feeling_critical + "％";
                m_skills.Add(temp);
            }
            if (comboSkill.luck > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "撃破判定攻撃受到時" + comboSkill.luck + "％機率\n\u3000敵攻撃失誤";
                m_skills.Add(temp);
            }
            if (comboSkill.luck_shot > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "攻撃失誤場合、命中率６０％進行再判定、再判定時\n\u3000Critical發生率＋１０％\u3000對象機體" + comboSkill.luck_shot + "體";
                m_skills.Add(temp);
            }
            if (comboSkill.enormous > 0)
            {
                string temp = "";
                m_skillLv.Add(temp);
                temp = "覺醒２９以下角色全部攻擊力、防禦、反應＋" + comboSkill.enormous;
                m_skills.Add(temp);
            }



            // Every line ends with a newline, including the last one.
            for (int i = 0; i < m_skills.Count; i++)
            {
                m_skillText += m_skills[i] + "\n";
            }
        }

        /// <summary>
        /// Paints the panel animation at (x, y) and the skill text 20 right and 40 down from it.
        /// </summary>
        public void draw(float x,float y)
        {
            m_anim.Draw(Matrix44.createTranslate(x, y, 0));
            ValteRio2DManager.drawText(m_skillText, x + 20, y + 40, 1, Color.white, 10, 10, TextAnchor.UpperLeft);
        }
    }
    /// <summary>
    /// Owning menu scene. It receives popScene, addSubScene and the network connection.
    /// </summary>
    protected MenuScene m_manager;


    protected ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
    protected ValteRioTouchButton m_return = new ValteRioTouchButton();
    protected ValteRioTouchButton m_auto = new ValteRioTouchButton();
    protected SpriteAnimeObject m_ber = new SpriteAnimeObject();
    protected SpriteAnimeObject m_berText = new SpriteAnimeObject();
    protected ValteRioTouchButton m_exchenge = new ValteRioTouchButton();

    /// <summary>
    /// Six touch buttons held by the scene.
    /// </summary>
    protected ValteRioTouchButton[] m_buttons = new ValteRioTouchButton[6];

    /// <summary>
    /// When true, endSave only pops the scene and never saves.
    /// </summary>
    protected bool drawOnly;
    protected ValteRioInput m_input;
    protected delegate void CallMain();
    /// <summary>
    /// Per-frame hooks. createEndCall's success handler replaces m_main with a closure that pops
    /// the scene and then clears itself.
    /// </summary>
    protected CallMain m_main;
    protected CallMain m_draw;

    /// <summary>
    /// Three force views, one per stored force.
    /// </summary>
    protected ForceDrawObject m_forceObject;

    protected ForceDrawObject m_forceObject2;

    protected ForceDrawObject m_forceObject3;

    /// <summary>
    /// Starts at -1 and is set to -1 again in the constructor.
    /// </summary>
    protected int m_friend_chara = -1;
    protected DetaileObject2 m_detaile;
    protected GuideObject m_guide;
    protected byte m_location;

    bool m_connectError;
    CautionObject m_caution;
    protected bool m_beforCostError;

    protected int m_forceOffset;

    ValteRioTouchButton m_leftScroll;
    ValteRioTouchButton m_rightScroll;
    float drawer_offset;
    int drawer_mode;
    bool m_settingMode;

    /// <summary>
    /// Built with null, so they hold an empty skill text.
    /// </summary>
    protected SkillStatusDrawer m_skillDrawer = new ForceBrigade.SkillStatusDrawer(null);
    protected SkillStatusDrawer m_skillDrawer2 = new ForceBrigade.SkillStatusDrawer(null);
    protected SkillStatusDrawer m_skillDrawer3 = new ForceBrigade.SkillStatusDrawer(null);

    /// <summary>
    /// Three arrays of seven null ForceInfo references.
    /// </summary>
    protected List<ForceInfo[]> m_tempForce = new List<ForceInfo[]>()
    {
        new ForceInfo[7],
        new ForceInfo[7],
        new ForceInfo[7]
    };

    /// <summary>
    /// One 16-entry snapshot per troop, matching entries 0-15 of the stored layout. endSave
    /// compares it with the live force to decide which troops to save.
    /// </summary>
    List<ForceInfo[]> befoerForce = new List<ForceInfo[]>()
    {
        new ForceInfo[] { new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo() ,
                          new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo() ,
                          new ForceInfo(), new ForceInfo()
        },
        new ForceInfo[] { new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(),
                          new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo() ,
                          new ForceInfo(), new ForceInfo()
        },
        new ForceInfo[] { new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(),
                          new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo(), new ForceInfo() ,
                          new ForceInfo(), new ForceInfo()
        }
    };

    /// <summary>
    /// Ensures main registers the edit object only on its first call.
    /// </summary>
    private bool one_create = true;

    /// <summary>
    /// One error flag per force.
    /// </summary>
    private bool[] isForceError = new bool[3];

    /// <summary>
    /// draw is stored as drawOnly, location as the terrain byte, offset as the force index, and
    /// normal as m_settingMode.
    /// </summary>
    public ForceBrigade(MenuScene scene, bool draw, byte location,bool normal=false,int offset=0)
    {
        m_manager = scene;
        drawOnly = draw;
        m_location = location;
        m_leftScroll = new ValteRioTouchButton();
        m_rightScroll = new ValteRioTouchButton();

        m_friend_chara = -1;

        m_forceOffset = offset;

        m_settingMode = normal;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override bool isDrawEN()
    {
        return false;
    }


    /// <summary>
    /// Both init and restart mark the menu as active.
    /// </summary>
    public override void init()
    {
        MenuScene.m_instance.on_menu = true;
    }

    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
    }

    public override void exit()
    {
    }

    void setup()
    {
    }

    /// <summary>
    /// On the first call it registers a ForceEidt for the currently selected force. On every call
    /// it pops one scene once the menu no longer reports an object for this scene's hash code.
    /// </summary>
    public override void main(ValteRioInput input)
    {
        if (one_create)
        {
            one_create = false;
            MenuScene.m_instance.addGGeneObject(new ForceEidt(LocalSaveData.m_selectForceOffset, false, true, false, 0, null));
        }
        if (!MenuScene.m_instance.isGGeneCodeObject(GetHashCode()))
        {
            MenuScene.m_instance.popScene(1);
        }
    }

    /// <summary>
    /// Draws the home-base image at a scale of 2 as the scene background.
    /// </summary>
    public override void draw()
    {
        ValteRio2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()), 0f, 0f, 360, 240, 0, Matrix44.createScale(2, 2, 1) * Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1, false, false);
    }

    /// <summary>
    /// Saves only what changed and then leaves. In draw-only mode, or when nothing differs, it pops
    /// the scene at once. Otherwise it queues network threads that end by popping the scene.
    /// </summary>
    void endSave()
    {
        if (drawOnly)
        {
            m_manager.popScene(1);
        }
        else
        {
            bool save = false;
            bool[]  TroopSave = new bool[3] { false,false,false};
            // A troop is marked dirty at its first entry that differs from the snapshot, or when
            // its force item ID is empty or its force ID is 0. The break leaves only the inner
            // loop, so later troops are still checked.
            for (int troop=0;troop< befoerForce.Count;troop++)
            {
                for (int i = 0; i < befoerForce[troop].Length; i++)
                {
                    ValteRioDebugLogSystem.debugLog("i = " + i + "s = " + troop + "befoerForce[s] =" + befoerForce[troop].Length +"\nGlobalDatas.m_userdata.m_force_item_id[s] = "+ GlobalDatas.m_userdata.m_force_item_id.Count+"\nGlobalDatas.m_userdata.m_force[s] = "+ GlobalDatas.m_userdata.m_force[troop].Length);
                    if (ForceInfo.check(ref befoerForce[troop][i], ref GlobalDatas.m_userdata.m_force[troop][i]) != 0 || GlobalDatas.m_userdata.m_force_item_id[troop] == "" || GlobalDatas.m_userdata.m_force_id[troop] == 0)
                    {
                        save = true;
                        TroopSave[troop] = true;
                        break;
                    }
                }
            }
            if (save)
            {
                List<NetworkThreadObject> thread = new List<NetworkThreadObject>();

                // A ticket is fetched before the save thread is queued, and the save thread sends
                // all three forces at once.
                if(TroopSave[0]|| TroopSave[1]|| TroopSave[2])
                {
                    thread.Add(LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM));
                    thread.Add(createSaveForceThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM, 0));
                }
                bool errorData = false;
                // If any troop still lacks a force item ID or force ID, a load thread is appended
                // after the save to refresh those lists from the server.
                for(int i=0;i< GlobalDatas.m_userdata.m_force_item_id.Count;i++)
                {
                    ValteRioDebugLogSystem.debugLog("Item : " + GlobalDatas.m_userdata.m_force_item_id[i]+"\nindex : "+ GlobalDatas.m_userdata.m_force_id[i]);
                    if (GlobalDatas.m_userdata.m_force_item_id[i] == ""||GlobalDatas.m_userdata.m_force_id[i] == 0)
                    {
                        errorData = true;
                        break;
                    }
                }
                if (errorData)
                {
                    thread.Add(createLoadForce(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM));
                }
                // The end call is queued last, so its success handler runs after every earlier
                // thread.
                thread.Add(createEndCall());
                m_manager.connectStart(thread.ToArray());
            }
            else
            {
                m_manager.popScene(1);
            }
        }
    }

    /// <summary>
    /// Lets ForceBulider write an automatic formation into the current force, then calls setup and
    /// forces a garbage collection.
    /// </summary>
    void autoSetup(byte type, byte location, int[] boss)
    {
        ForceBulider bulider = new ForceBulider();
        bulider.init();
        bulider.createForce(type, location, boss, m_forceOffset);

        setup();
        System.GC.Collect();
    }

    /// <summary>
    /// Request for the save call. It always packs all three forces from m_force, whatever offset is
    /// passed, and its success and error handlers do nothing.
    /// </summary>
    internal static NetworkThreadObject createSaveForceThread(bool dummy = true,int offset=0)
    {
        return new NetworkThreadObject(() =>
        {
            save_force_Q send = new save_force_Q();
            send.user_id = LocalSaveData.getUserID();
            send.ticket_id = LocalSaveData.getTicketID();
            // Room for three forces is allocated and num is set to match.
            send.make_force(3);
            send.num = 3;
            for(int i = 0;i<3;i++)
            {
                // 部隊index
                send.force[i].force_index = (byte)(i+1);
                // 部隊のアイテムID
                send.force[i].force_id = GlobalDatas.m_userdata.m_force_item_id[i];
                // メンバー6機分
                for (int j = 0; j < 6; j++)
                {
                    send.force[i].unit_user_item_ids[j] = GlobalDatas.m_userdata.m_force[i][j].UnitNumber;
                    send.force[i].character_user_item_ids[j] = GlobalDatas.m_userdata.m_force[i][j].CharNumber;
                    send.force[i].option_part_user_item_ids[j] = GlobalDatas.m_userdata.m_force[i][j].OpNumber;
                }
                // 戦艦分
                send.force[i].ship_user_item_id = GlobalDatas.m_userdata.m_force[i][6].UnitNumber;
                send.force[i].ship_character_user_item_id = GlobalDatas.m_userdata.m_force[i][6].CharNumber;
                send.force[i].ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force[i][6].OpNumber;
                // 隊長機パラメータ取得
                MachineParameter para = MachineParameter.createObject(0, i);
                // Leader data comes from slot 0 of each force, using the server item IDs of its
                // unit, pilot and part.
                send.force[i].leader_id = para.m_unit.getSeverItemID();
                send.force[i].leader_character_id = para.m_chara.getSeverItemID();
                send.force[i].leader_option_part = para.m_part.getSeverItemID();
                // 戦艦のサブパイロットを格納
                send.force[i].character_user_item_ids[6] = GlobalDatas.m_userdata.m_force[i][13].CharNumber;
                send.force[i].character_user_item_ids[7] = GlobalDatas.m_userdata.m_force[i][14].CharNumber;
                send.force[i].character_user_item_ids[8] = GlobalDatas.m_userdata.m_force[i][15].CharNumber;
                // 隊員機体のサブパイロットを格納
                for(int member=0;member<6;member++)
                {
                    // Pilot array layout: 0-5 unit pilots, 6-8 ship sub-pilots from entries 13-15,
                    // and 9-14 unit sub-pilots from entries 7-12. createLoadForce inverts this.
                    send.force[i].character_user_item_ids[9 + member] = GlobalDatas.m_userdata.m_force[i][7 + member].CharNumber;
                }
            }
            return send;
        }, MenuScene.m_instance.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>
         {
         }), MenuScene.m_instance.createErrorCall(() =>
         {
         }), dummy: dummy);
    }

    /// <summary>
    /// Request for the load call. On success, the response replaces the force ID lists and every
    /// stored entry of each returned force.
    /// </summary>
    internal static NetworkThreadObject createLoadForce(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            load_force_Q send = new load_force_Q();
            send.user_id = LocalSaveData.getUserID();
            return send;
        }, MenuScene.m_instance.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>
         {
             // The force count comes from the response, and m_force must already hold at least
             // that many troops, each with 16 entries.
             load_force_R recv = (load_force_R)r;
             int force_num_recv = recv.force.Length;

            // 部隊番号とか
            GlobalDatas.m_userdata.m_force_id.Clear();
             // The ID lists are cleared and refilled in response order, so index i again lines up
             // with m_force[i].
             GlobalDatas.m_userdata.m_force_item_id.Clear();
             for (int i = 0; i < force_num_recv; i++)
             {
                 GlobalDatas.m_userdata.m_force_id.Add(recv.force[i].force_index);
                 GlobalDatas.m_userdata.m_force_item_id.Add(recv.force[i].force_id);
                 ValteRioDebugLogSystem.debugLog("force_id : "+recv.force[i].force_id);
                 ValteRioDebugLogSystem.debugLog("force_index : " + recv.force[i].force_index);
                // 機体情報
                for (int j = 0; j < 6; j++)
                 {
                     // Server item IDs are resolved against the player's owned items. Anything not
                     // found is stored as "0", which empties that slot.
                     UnitData unit = GlobalDatas.m_userdata.searchItemIDUnitSaveData(recv.force[i].unit_user_item_ids[j]);
                     CharData chara = GlobalDatas.m_userdata.searchItemIDCharaSaveData(recv.force[i].character_user_item_ids[j]);
                     OpData option = GlobalDatas.m_userdata.searchItemIDOpSaveData(recv.force[i].option_part_user_item_ids[j]);

                     GlobalDatas.m_userdata.m_force[i][j].UnitNumber = (unit == null) ? "0" : unit.item_id;
                     GlobalDatas.m_userdata.m_force[i][j].CharNumber = (chara == null) ? "0" : chara.item_id;
                     GlobalDatas.m_userdata.m_force[i][j].OpNumber = (option == null) ? "0" : option.item_id;
                 }

                 // Maps entry 7+j back to the packed pilot index 7+menberindex[j]. Example: j=0
                 // reads index 9 into entry 7, j=5 reads index 14 into entry 12, and j=6 to 8 read
                 // indexes 6 to 8 into entries 13 to 15.
                 int[] menberindex = { 2,3,4,5,6,7,  -1, 0,1 };
                for (int j = 0; j < 9; j++)
                {
                    CharData chara = GlobalDatas.m_userdata.searchItemIDCharaSaveData(recv.force[i].character_user_item_ids[7 + menberindex[j]]);
                    GlobalDatas.m_userdata.m_force[i][7 + j].CharNumber = (chara == null) ? "0" : chara.item_id;
                }
            }
            // 戦艦情報
            for (int i = 0; i < force_num_recv; i++)
             {
                 // Ship data is filled in a second pass over the same forces into entry 6.
                 ShipData unit = GlobalDatas.m_userdata.searchItemIDShipSaveData(recv.force[i].ship_user_item_id);
                 CharData chara = GlobalDatas.m_userdata.searchItemIDCharaSaveData(recv.force[i].ship_character_user_item_id);
                 OpData option = GlobalDatas.m_userdata.searchItemIDOpSaveData(recv.force[i].ship_option_part_user_item_id);
                 GlobalDatas.m_userdata.m_force[i][6].UnitNumber = (unit == null) ? "0" : unit.item_id;
                 GlobalDatas.m_userdata.m_force[i][6].CharNumber = (chara == null) ? "0" : chara.item_id;
                 GlobalDatas.m_userdata.m_force[i][6].OpNumber = (option == null) ? "0" : option.item_id;
             }

         }), MenuScene.m_instance.createErrorCall(() =>
         {
         }), dummy: dummy);
    }


    /// <summary>
    /// A final thread with no request body. On success it deletes the ticket and hands m_main a
    /// one-shot closure that pops the scene.
    /// </summary>
    NetworkThreadObject createEndCall()
    {
        return new NetworkThreadObject(() =>
        {
            return null;
        }, m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>
        {
            // The ticket fetched before saving is discarded once the whole chain succeeds.
            LocalSaveData.deleteTicketID(); 
            m_main = () =>
            {
                m_manager.popScene(1);
                m_main = null;
            };
        }), m_manager.createErrorCall(() =>
        {
        }), true, 0);
    }
}
