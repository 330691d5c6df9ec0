/*
 * Builds and draws one row of a friend-list screen from a FriendInfo record. createObject sets up
 * a background button, a leader thumbnail and, depending on the list tag, up to three action
 * buttons, each with its own copy of the "friend3" animation. Each frame the caller sets m_pos and
 * calls the draw variant that matches the tag used at creation. That draw method calls
 * draw_basic_inf, which runs upDate to move every part relative to m_pos. The is_*_TouchUP methods
 * then check the same buttons for input.
 */
using UnityEngine;

public class FriendListBaseObject2
{
    public FriendListBaseObject2()
    {
        this.m_thumbnailObj = new ThumbnailObject();
    }

    public static FriendListBaseObject2 createObject(FriendInfo friendata, FirendListWindows.TAG tag)
    {
        // A new row gets blank buttons from its field initializers. The next line sets all three
        // action buttons to null, so only the buttons chosen by the tag below exist afterwards.
        FriendListBaseObject2 result = new FriendListBaseObject2();
        result.m_upbutton = (result.m_dwonbutton = (result.m_midbutton = null));
        result.m_friendData = friendata;
        // A user_id of 0 skips the thumbnail load. The row then keeps the empty ThumbnailObject
        // created by the constructor, which can still be drawn.
        if (result.m_friendData.user_id != 0)
        {
            result.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(result.m_friendData.leader_id, false), false, 0);
            result.m_thumbnailObj.setImageSize(60f, 60f);
        }
        SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
        spriteAnimeObject.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
        spriteAnimeObject.ChangeSeq(3);
        result.m_base = new ValteRioTouchButton();
        result.m_base.Width = 630f;
        result.m_base.Height = 110f;
        // The background shows sequence 3 whether touched or not, so it has no visual press state.
        result.m_base.noTouchIndex = (result.m_base.onTouchIndex = 3);
        result.m_base.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
        // Only upDate sets the later position, which overwrites this z of -1 with 0.
        result.m_base.Pos = new Vector3(0f, 0f, -1f);
        result.m_base.m_touchSe = SoundPolicy.SEEnum.SE_MENU_COMMON_START_SELECT;
        SpriteAnimeObject spriteAnimeObject2 = null;
        SpriteAnimeObject spriteAnimeObject3 = null;
        SpriteAnimeObject spriteAnimeObject4 = null;
        // num holds the idle sequence of the tag's main button. It is reused below for
        // noTouchIndex, and REPLY derives its second button from num + 1.
        short num = 0;
        // The tag chooses the buttons: FREINDLIST gets up and down buttons plus newflage, REPLY
        // gets up and down buttons, and SRECHRESULT, APPLY and BLACKLIST get only the middle
        // button. Any other tag value leaves all three null.
        switch (tag)
        {
            case FirendListWindows.TAG.FREINDLIST:
                num = 48;
                // Each button loads its own SpriteAnimeObject, so a ChangeSeq on one button does
                // not change the sequence shown by another.
                spriteAnimeObject3 = new SpriteAnimeObject();
                spriteAnimeObject3.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
                spriteAnimeObject3.ChangeSeq(num);
                spriteAnimeObject4 = new SpriteAnimeObject();
                spriteAnimeObject4.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
                spriteAnimeObject4.ChangeSeq(6);
                result.newflage = new SpriteAnimeObject();
                result.newflage.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
                result.newflage.ChangeSeq(49);
                result.newflage.m_scale = new Vector3(1f, 1f, 1f);
                break;
            case FirendListWindows.TAG.REPLY:
                num = 9;
                spriteAnimeObject3 = new SpriteAnimeObject();
                spriteAnimeObject3.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
                spriteAnimeObject3.ChangeSeq(num);
                spriteAnimeObject4 = new SpriteAnimeObject();
                spriteAnimeObject4.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
                // For REPLY, num is 9, so the down button idles on sequence 10.
                spriteAnimeObject4.ChangeSeq((short)(num + 1));
                break;
            case FirendListWindows.TAG.SRECHRESULT:
                num = 8;
                spriteAnimeObject2 = new SpriteAnimeObject();
                spriteAnimeObject2.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
                spriteAnimeObject2.ChangeSeq(num);
                break;
            case FirendListWindows.TAG.APPLY:
                num = 11;
                spriteAnimeObject2 = new SpriteAnimeObject();
                spriteAnimeObject2.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
                spriteAnimeObject2.ChangeSeq(num);
                break;
            case FirendListWindows.TAG.BLACKLIST:
                num = 12;
                spriteAnimeObject2 = new SpriteAnimeObject();
                spriteAnimeObject2.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
                spriteAnimeObject2.ChangeSeq(num);
                break;
        }
        if (spriteAnimeObject2 != null)
        {
            result.m_midbutton = new ValteRioTouchButton();
            result.m_midbutton.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
            result.m_midbutton.Width = 500f;
            result.m_midbutton.Height = 40f;
            result.m_midbutton.noTouchIndex = num;
            result.m_midbutton.onTouchIndex = 17;
            result.m_midbutton.m_touchSe = SoundPolicy.SEEnum.SE_MENU_COMMON_START_SELECT;
        }
        if (spriteAnimeObject3 != null)
        {
            result.m_upbutton = new ValteRioTouchButton();
            result.m_upbutton.setSpriteAnime(spriteAnimeObject3, 0f, 0f, false, false);
            result.m_upbutton.Width = 500f;
            result.m_upbutton.Height = 40f;
            result.m_upbutton.noTouchIndex = num;
            // The touched sequence is 36 for a friend list and 17 otherwise. For REPLY the up
            // button shows 9 when idle and 17 when pressed.
            result.m_upbutton.onTouchIndex = (short)((tag == FirendListWindows.TAG.FREINDLIST) ? 36 : 17);
            result.m_upbutton.m_touchSe = SoundPolicy.SEEnum.SE_MENU_COMMON_START_SELECT;
        }
        if (spriteAnimeObject4 != null)
        {
            result.m_dwonbutton = new ValteRioTouchButton();
            result.m_dwonbutton.setSpriteAnime(spriteAnimeObject4, 0f, 0f, false, false);
            result.m_dwonbutton.Width = 500f;
            result.m_dwonbutton.Height = 40f;
            // For FREINDLIST the idle sequence is 6, matching the sequence loaded into
            // spriteAnimeObject4. For REPLY it is num + 1 = 10.
            result.m_dwonbutton.noTouchIndex = (short)((tag == FirendListWindows.TAG.FREINDLIST) ? 6 : (num + 1));
            result.m_dwonbutton.onTouchIndex = 17;
            result.m_dwonbutton.m_touchSe = SoundPolicy.SEEnum.SE_MENU_COMMON_START_SELECT;
        }
        return result;
    }

    /// <summary>
    /// upDate places every part relative to m_pos. With m_pos (100, 200), the thumbnail goes to
    /// (120, 242) and an up button to (600, 213). It must run after m_pos changes and before
    /// drawing, which draw_basic_inf does.
    /// </summary>
    public void upDate()
    {
        this.m_base.Pos = new Vector3(this.m_pos.x, this.m_pos.y, 0f);
        this.m_thumbnailObj.m_pos = new Vector2(this.m_pos.x + 20f, this.m_pos.y + 42f);
        if (this.m_upbutton != null)
        {
            this.m_upbutton.Pos = new Vector3(this.m_pos.x + 500f, this.m_pos.y + 13f, 0f);
        }
        if (this.m_midbutton != null)
        {
            this.m_midbutton.Pos = new Vector3(this.m_pos.x + 500f, this.m_pos.y + 54f, 0f);
        }
        if (this.m_dwonbutton != null)
        {
            this.m_dwonbutton.Pos = new Vector3(this.m_pos.x + 500f, this.m_pos.y + 62f, 0f);
        }
    }

    public bool is_Base_TouchUp(ValteRioInput input)
    {
        return this.m_base.isTouchUp(input);
    }

    public bool is_Base_Touch(Vector2 _pos)
    {
        return this.m_base.isTouch(_pos);
    }

    /// <summary>
    /// The three button checks below do not test for null. Each may only be called for a tag that
    /// created that button, for example the up button only for FREINDLIST or REPLY.
    /// </summary>
    public bool is_U_Button_TouchUP(ValteRioInput input)
    {
        return this.m_upbutton.isTouchUp(input);
    }

    public bool is_M_Button_TouchUP(ValteRioInput input)
    {
        return this.m_midbutton.isTouchUp(input);
    }

    public bool is_D_Button_TouchUP(ValteRioInput input)
    {
        return this.m_dwonbutton.isTouchUp(input);
    }

    /// <summary>
    /// This is the FREINDLIST draw and needs m_dwonbutton. When gj_info is 1, the down button
    /// switches to sequence 13 for both states. The GetSeqIndex check makes the switch happen once
    /// rather than every frame. The Update call refreshes the sprite right after the sequence
    /// change.
    /// </summary>
    public void draw()
    {
        this.draw_basic_inf();
        if (this.m_friendData.gj_info == 1 && this.m_dwonbutton.m_object.GetSeqIndex() != 13)
        {
            this.m_dwonbutton.m_object.ChangeSeq(13);
            this.m_dwonbutton.m_object.Update();
            this.m_dwonbutton.noTouchIndex = (this.m_dwonbutton.onTouchIndex = 13);
        }
        this.m_dwonbutton.draw();
    }

    public void draw_serchresult()
    {
        this.draw_basic_inf();
        this.m_midbutton.draw();
    }

    /// <summary>
    /// REPLY rows need both the up and the down button, since REPLY is the only other tag that
    /// creates them.
    /// </summary>
    public void draw_REPLY()
    {
        this.draw_basic_inf();
        this.m_upbutton.draw();
        this.m_dwonbutton.draw();
    }

    public void draw_APPLY()
    {
        this.draw_basic_inf();
        this.m_midbutton.draw();
    }

    public void draw_black()
    {
        this.draw_basic_inf();
        this.m_midbutton.draw();
    }

    /// <summary>
    /// Every tag-specific draw method begins here, so positions are refreshed before any part is
    /// drawn. The name is limited to a safe width of 170 at size 12, and the last-login text to 283
    /// at size 10.
    /// </summary>
    public void draw_basic_inf()
    {
        this.upDate();
        this.m_base.draw();
        this.m_thumbnailObj.draw();
        float stringSafeSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_friendData.name, 12f, 170f);
        ValteRio2DManager.drawText(this.m_friendData.name, this.m_pos.x + 112f, this.m_pos.y + 11f, 0f, Color.white, stringSafeSize_Width, 12f, TextAnchor.UpperLeft);
        ValteRio2DManager.drawText(this.m_friendData.user_id.ToString(), this.m_pos.x + 325f, this.m_pos.y + 11f, 0f, Color.white, 12f, 12f, TextAnchor.UpperLeft);
        stringSafeSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_friendData.end_login_time, 10f, 283f);
        ValteRio2DManager.drawText(this.m_friendData.end_login_time, this.m_pos.x + 205f, this.m_pos.y + 47f, 0f, Color.white, stringSafeSize_Width, 10f, TextAnchor.UpperLeft);
        // Pass 0 draws the level centred at x + 250. Pass 1 draws "friend_num/friend_max" at x +
        // 450, for example "5/20".
        for (int i = 0; i < 2; i++)
        {
            ValteRio2DManager.drawText((i == 0) ? this.m_friendData.level.ToString() : this.m_friendData.friend_num + "/" + this.m_friendData.friend_max, this.m_pos.x + 250f + (float)i * 200f, this.m_pos.y + 77f, 0f, Color.white, 12f, 12f, TextAnchor.UpperCenter);
        }
    }

    /// <summary>
    /// newflage is only created for FREINDLIST rows and is never drawn by this class.
    /// </summary>
    public SpriteAnimeObject newflage;

    public ThumbnailObject m_thumbnailObj = new ThumbnailObject();

    public FriendInfo m_friendData = new FriendInfo();

    public ValteRioTouchButton m_base = new ValteRioTouchButton();

    public ValteRioTouchButton m_upbutton = new ValteRioTouchButton();

    public ValteRioTouchButton m_dwonbutton = new ValteRioTouchButton();

    public ValteRioTouchButton m_midbutton = new ValteRioTouchButton();

    /// <summary>
    /// m_pos is the row's top-left origin. Nothing here sets it, so the owner assigns it before
    /// drawing.
    /// </summary>
    public Vector2 m_pos = default(Vector2);
}
