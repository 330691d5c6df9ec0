/*
 * Holds one friend's helper data for quest selection and draws it as a 300×170 touch card. The
 * caller fills in the id and level fields. update then builds the button and thumbnails once, and
 * draw lays them out relative to m_pos. m_setting_flag and m_button both stay unset until update
 * runs, so before that draw shows nothing and isTouchUp returns false. m_obj has three slots: the
 * leader thumbnail, the character thumbnail, and an optional sub-seat thumbnail that stays null
 * unless m_subseat_chara_id is non-zero.
 */
using System;
using UnityEngine;
using ValteRio;

/// <summary>
/// クエストで使うフレンド一人分のデータと表示
/// </summary>
public class FriendData_Quest
{
    public string m_friend_name;
    public int m_friend_id;
    public int m_leader_id;
    public short m_leader_level;
    public int m_chara_id;
    public short m_chara_level;
    public int m_op_id;
    public int m_subseat_chara_id;
    public ThumbnailObject[] m_obj;
    public ValteRioTouchButton m_button;
    public SpriteAnimeObject m_sun_icon;
    public Vector2 m_pos;
    public bool m_setting_flag;
    public string m_op_name;

    public FriendData_Quest()
    {
        m_friend_name = "";
        m_friend_id = 0;
        m_leader_id = 0;
        m_leader_level = 0;
        m_chara_id = 0;
        m_chara_level = 0;
        m_op_id = 0;
        m_setting_flag = false;
        m_op_name = "";
        m_subseat_chara_id = 0;
        // The third slot starts null so draw can skip the sub-seat thumbnail when none is
        // assigned; update replaces slots 0 and 1 in every case.
        m_obj = new ThumbnailObject[] { new ThumbnailObject(), new ThumbnailObject(), null };
        m_pos = new Vector2(0, 0);
    }

    /// <summary>ボタンとサムネイルを作る（一度だけ）</summary>
    public void update()
    {
        // A non-null button marks the card as built, so calling update every frame only does work
        // the first time; ids or levels changed afterwards are not reflected in the thumbnails.
        if (m_button != null) return;

        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
        anim.ChangeSeq(33);
        m_button = new ValteRioTouchButton();
        m_button.setSpriteAnime(anim, 0, 0, false, false);
        m_button.Text = "";
        m_button.Width = 300;
        m_button.Height = 170;
        m_button.m_type = ValteRioTouchButton.Type.Solid;
        m_button.Pos.Set(0, 0, 0);
        m_button.m_touchSe = 1;
        m_button.noTouchIndex = m_button.onTouchIndex = 33;

        m_obj[0] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_leader_id, false));
        m_obj[0].addLvIcon(m_leader_level);
        // An op id of 0 means no op icon, and m_op_name keeps its previous value (empty from the
        // constructor); if the lookup returns null the icon is still added but the name is left
        // unchanged.
        if (m_op_id != 0)
        {
            m_obj[0].addOpIcon();
            DataBaseOptionParts.OptionPartsInfo info = DataBaseOptionParts.searchIDInfo(m_op_id);
            if (info != null)
            {
                m_op_name = info.Name;
            }
        }
        m_obj[0].setImageSize(100, 100);

        if (m_chara_id != 0)
        {
            m_obj[1] = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_chara_id, false, false));
            m_obj[1].addLvIcon(m_chara_level);
        }
        else
        {
            // With no character id a fixed default thumbnail is shown and no level icon is added.
            m_obj[1] = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(40000001, false, false));
        }
        m_obj[1].setImageSize(100, 100);

        // Only a non-zero sub-seat id creates the sun icon and the 64×64 third thumbnail;
        // otherwise m_sun_icon stays null and draw skips both.
        if (m_subseat_chara_id != 0)
        {
            m_sun_icon = new SpriteAnimeObject();
            m_sun_icon.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest2.bytes");
            m_sun_icon.ChangeSeq(38);
            m_sun_icon.m_scale = new Vector3(1, 1, 1);
            m_obj[2] = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_subseat_chara_id, false, false));
            m_obj[2].setImageSize(64, 64);
        }
        m_setting_flag = true;
    }

    public bool isTouchUp(ValteRioInput input)
    {
        return m_button != null && m_button.isTouchUp(input);
    }

    public void draw()
    {
        if (!m_setting_flag) return;
        if (m_button == null) return;

        m_button.Pos.Set(m_pos.x, m_pos.y, 0);
        m_button.draw();

        // A null name is replaced with an empty string so the width measurement and text call
        // always receive a string.
        if (string.IsNullOrEmpty(m_friend_name))
        {
            m_friend_name = "";
        }

        // The name width is measured at size 12 with a limit of 290, inside the 300-wide button.
        float width = ValteRio2DManager.getStringSafeSize_Width(m_friend_name, 12, 290);
        ValteRio2DManager.drawText(m_friend_name, m_pos.x + 5, m_pos.y + 5, 0, Color.white, width, 12, TextAnchor.UpperLeft);

        if (m_obj[0] != null)
        {
            // Offsets within the card: leader at (10,30), character at (120,30), sub-seat at
            // (230,66) with the sun icon at (230,46), op name at (52,142); a card at (320,415)
            // puts its character thumbnail at (440,445).
            m_obj[0].m_pos = new Vector2(m_pos.x + 10, m_pos.y + 30);
            m_obj[0].draw();
            m_obj[0].drawIcon();
        }

        if (m_obj[1] != null)
        {
            m_obj[1].m_pos = new Vector2(m_pos.x + 120, m_pos.y + 30);
            m_obj[1].draw();
            m_obj[1].drawIcon();
        }

        if (m_obj[2] != null && m_subseat_chara_id != 0)
        {
            m_obj[2].m_pos = new Vector2(m_pos.x + 230, m_pos.y + 66);
            m_obj[2].draw();
            m_obj[2].drawIcon();
        }

        if (m_sun_icon != null)
        {
            m_sun_icon.m_pos = new Vector3(m_pos.x + 230, m_pos.y + 46, 0);
            // The sun icon's animation advances only on frames where the card is drawn.
            m_sun_icon.Update();
            m_sun_icon.Draw();
        }

        width = ValteRio2DManager.getStringSafeSize_Width(m_op_name, 12, 245);
        ValteRio2DManager.drawText(m_op_name, m_pos.x + 52, m_pos.y + 142, 0, Color.white, width, 12, TextAnchor.UpperLeft);
    }
}
