/*
 * Runs a horizontal three-slot banner carousel: a tap on the centre banner picks a slot, and a
 * sideways swipe slides the banners by one slot width. create sets up the touch area and calls
 * reset, which reads which slots are available, picks a layout mode and places the sprites. Each
 * frame the caller uses main for input and main2 to advance a running slide, then draw. Input is
 * accepted only while bannerMove is 0; main2 returns it to 0 when a slide ends. reset reads the
 * saved slot LocalSaveData.m_selectForceOffset and main2 writes it back after every finished
 * slide.
 */
using System.Collections.Generic;
using UnityEngine;

internal class FlickObject
{
    public int m_sizeX = 160;
    public int m_sizeY = 64;
    /// <summary>
    /// Number of main2 steps a slide is split into; each step moves the sprites bannerMoveMax /
    /// m_speed pixels.
    /// </summary>
    public int m_speed = 15;
    public Vector3 m_pos = new Vector3(0f, 0f, 0f);
    public int bannerIndex;
    /// <summary>
    /// 0 means idle, 1 means a slide to the right (finger moved right), 2 means a slide to the
    /// left; main handles input only at 0.
    /// </summary>
    private byte bannerMove;
    /// <summary>
    /// Distance covered so far in the running slide; compared against bannerMoveMax to decide when
    /// the slide ends.
    /// </summary>
    private float bannerMoveAdd;
    private float bannerMoveMax;
    /// <summary>
    /// True while a drag has started and its start x is held in lastTouchX, so that a swipe can be
    /// measured from it.
    /// </summary>
    private bool fasetTouch;
    private float lastTouchX;
    public ValteRioTouchButton m_bannerTouch = new ValteRioTouchButton();
    /// <summary>
    /// One sprite per slot; sprite i is created with sequence 4 + i, so its sequence index minus 4
    /// gives a slot number.
    /// </summary>
    private List<SpriteAnimeObject> m_bannerAnimObj = new List<SpriteAnimeObject>();
    /// <summary>
    /// Sprites in display order left, centre, right; the entries are the same objects as in
    /// m_bannerAnimObj, not copies.
    /// </summary>
    private List<SpriteAnimeObject> m_bannerAnimObj_temp = new List<SpriteAnimeObject>();
    private float currentX;
    /// <summary>
    /// Per slot, 1 when the slot is available and 0 otherwise; filled by reset.
    /// </summary>
    private byte[] flagList = new byte[3];
    /// <summary>
    /// Sequence offsets for layout type 1, one row per parity of count: row 0 gives sequences 5,4,5
    /// (slot 0 in the centre) and row 1 gives 4,5,4 (slot 1 in the centre).
    /// </summary>
    private short[,] testList = new short[,] 
    {   
        { 1, 0, 1 }, 
        { 0, 1, 0 }
    };
    /// <summary>
    /// Same as testList for layout type 2: row 0 gives 6,4,6 and row 1 gives 4,6,4, so slot 0 and
    /// slot 2 alternate in the centre.
    /// </summary>
    private short[,] testList2 = new short[,] { 
        { 2, 0, 2 }, 
        { 0, 2, 0 } 
    };
    private byte bannerMove_save;
    private int m_group_num;
    /// <summary>
    /// Layout mode set by reset: 10 when all three slots are available, 1 for slots 0 and 1, 2 for
    /// slots 0 and 2, and 0 otherwise.
    /// </summary>
    private int type;
    /// <summary>
    /// Only its parity matters. It is flipped at the end of each slide and wraps from 9 to 0, which
    /// keeps the alternation because 10 is even.
    /// </summary>
    private long count;
    private int m_selectNo;

    public int getSelect()
    {
        return this.m_selectNo;
    }

    /// <summary>
    /// Returns 0 when idle, 1 during a right slide, and 11 for any other nonzero bannerMove.
    /// </summary>
    public byte getDirection()
    {
        return bannerMove == 0 ? (byte)0 : (bannerMove == 1 ? (byte)1 : (byte)11);
    }
    public bool idEnd()
    {
        return bannerMove == 0 ? true : false;
    }
    /// <summary>
    /// Stores the position and size, configures the touch button and then builds the carousel
    /// through reset.
    /// </summary>
    public void create(Vector3 pos, int sX, int sY)
    {
        bannerIndex = 0;
        m_pos = pos;
        m_sizeX = sX;
        m_sizeY = sY;
        // The button shows sequence 20 in both its touched and untouched states, so pressing it
        // does not change its look.
        SpriteAnimeObject obj = new SpriteAnimeObject();
        obj.LoadFromFile(GameResourcesRoot.MENU_PATH + @"data/anim/quest.bytes");
        obj.ChangeSeq(20);

        m_bannerTouch.Width = m_sizeX;
        m_bannerTouch.Height = m_sizeY;
        m_bannerTouch.m_textScale.copy(1f, 1f);
        m_bannerTouch.Pos.Set(pos.x, pos.y, 0);
        m_bannerTouch.m_touchSe = 4;
        m_bannerTouch.base_x = 0;
        m_bannerTouch.base_y = 0;
        m_bannerTouch.noTouchIndex = 20;
        m_bannerTouch.onTouchIndex = 20;
        m_bannerTouch.setSpriteAnime(obj, 0f, 0f, false, false);
        // Must come after Width and Height are set, because reset derives the sprite offsets from
        // them.
        reset();
    }
    public void reset()
    {
        // Clears both lists so that repeated calls rebuild the carousel instead of appending to
        // it.
        this.m_group_num = 0;
        this.m_bannerAnimObj.Clear();
        this.m_bannerAnimObj_temp.Clear();
        int i;
        for (i = 0; i < 3; i++)
        {
            this.flagList[i] = 0;
            // A slot counts as available when isForceError returns false for its index.
            if (!GlobalDatas.m_userdata.isForceError(i))
            {
                this.flagList[i] = 1;
                this.m_group_num++;
            }
            SpriteAnimeObject sprite = new SpriteAnimeObject();
            sprite.LoadFromFile(GameResourcesRoot.MENU_PATH + @"data/anim/quest2.bytes");
            sprite.ChangeSeq((short)(4 + i));
            this.m_bannerAnimObj.Add(sprite);
        }
        // Offsets from the slot's corner to where the sprite is drawn. With Width 160 and Height
        // 64 this gives orgX 122 and orgY 44; for m_pos (0,0) and size 160x64 the slots land at x
        // -118, 42 and 202, y 12. m_sizeX / 2 is integer division.
        float orgX = 42 + this.m_bannerTouch.Width / 2f;
        float orgY = 12 + this.m_bannerTouch.Height / 2f;
        this.m_bannerAnimObj[0].ChangeSeq(4);
        this.m_bannerAnimObj[1].ChangeSeq(5);
        this.m_bannerAnimObj[2].ChangeSeq(6);
        this.m_bannerAnimObj_temp.Add(this.m_bannerAnimObj[0]);
        this.m_bannerAnimObj_temp.Add(this.m_bannerAnimObj[1]);
        this.m_bannerAnimObj_temp.Add(this.m_bannerAnimObj[2]);
        this.m_bannerAnimObj_temp[0].m_pos = new Vector3(this.m_pos.x - this.m_sizeX - this.m_sizeX / 2 + orgX, this.m_pos.y - this.m_sizeY / 2 + orgY, 0);
        this.m_bannerAnimObj_temp[1].m_pos = new Vector3(this.m_pos.x - this.m_sizeX / 2 + orgX, this.m_pos.y - this.m_sizeY / 2 + orgY, 0);
        this.m_bannerAnimObj_temp[2].m_pos = new Vector3(this.m_pos.x + this.m_sizeX - this.m_sizeX / 2 + orgX, this.m_pos.y - this.m_sizeY / 2 + orgY, 0);
        if (this.flagList[0] == 1 && this.flagList[1] == 1 && this.flagList[2] == 1)
        {
            this.type = 10;
        }
        else if (this.flagList[0] == 1 && this.flagList[1] == 1 || this.flagList[0] == 1 && this.flagList[2] == 1)
        {
            if (this.flagList[0] == 1 && this.flagList[1] == 1)
            {
                this.type = 1;
            }
            if (this.flagList[0] == 1 && this.flagList[2] == 1)
            {
                this.type = 2;
            }
        }
        else
        {
            // Every sprite shows sequence 4. The two side sprites are parked at y 1000, so only
            // the centre sprite is placed in view.
            this.type = 0;
            this.m_bannerAnimObj[0].ChangeSeq(4);
            this.m_bannerAnimObj[1].ChangeSeq(4);
            this.m_bannerAnimObj[2].ChangeSeq(4);
            this.m_bannerAnimObj_temp.Add(this.m_bannerAnimObj[0]);
            this.m_bannerAnimObj_temp.Add(this.m_bannerAnimObj[1]);
            this.m_bannerAnimObj_temp.Add(this.m_bannerAnimObj[2]);
            this.m_bannerAnimObj_temp[0].m_pos = new Vector3(0f, 1000f, 0);
            this.m_bannerAnimObj_temp[1].m_pos = new Vector3(this.m_pos.x - this.m_sizeX / 2 + orgX, this.m_pos.y - this.m_sizeY / 2 + orgY, 0);
            this.m_bannerAnimObj_temp[2].m_pos = new Vector3(0f, 1000f, 0);
        }
        // When any slot is available, the mode-specific setup runs here and the three slot
        // positions are set again.
        if (this.m_group_num > 0)
        {
            if (this.type == 10)
            {
                // The saved slot becomes the centre and its neighbours wrap around. With saved
                // slot 0: left is sprite 2, centre 0, right 1. The saved value must be 0 to 2, or
                // the list index fails.
                bannerIndex = LocalSaveData.m_selectForceOffset;
                this.m_bannerAnimObj_temp[0] = this.m_bannerAnimObj[(this.bannerIndex - 1 < 0) ? (this.m_bannerAnimObj.Count - 1) : (this.bannerIndex - 1)];
                this.m_bannerAnimObj_temp[1] = this.m_bannerAnimObj[this.bannerIndex];
                this.m_bannerAnimObj_temp[2] = this.m_bannerAnimObj[(this.bannerIndex + 1 > this.m_bannerAnimObj.Count - 1) ? 0 : (this.bannerIndex + 1)];
            }
            else if (this.type == 1)
            {
                // A saved slot of 0 puts slot 0 in the centre (row 0). Any other saved value
                // selects row 1, which puts the second available slot in the centre.
                if (LocalSaveData.m_selectForceOffset == 0)
                {
                    count = 0L;
                }
                else
                {
                    count = 1L;
                }
                // In this mode the sprites stay in place and only their sequences change, so the
                // centre sprite's sequence tells which slot is shown.
                this.m_bannerAnimObj[0].ChangeSeq((short)(4 + this.testList[count % 2, 0]));
                this.m_bannerAnimObj[1].ChangeSeq((short)(4 + this.testList[count % 2, 1]));
                this.m_bannerAnimObj[2].ChangeSeq((short)(4 + this.testList[count % 2, 2]));
            }
            else if (this.type == 2)
            {
                if (LocalSaveData.m_selectForceOffset == 0)
                {
                    count = 0L;
                }
                else
                {
                    count = 1L;
                }
                this.m_bannerAnimObj[0].ChangeSeq((short)(4 + this.testList2[count % 2, 0]));
                this.m_bannerAnimObj[1].ChangeSeq((short)(4 + this.testList2[count % 2, 1]));
                this.m_bannerAnimObj[2].ChangeSeq((short)(4 + this.testList2[count % 2, 2]));
            }
            this.m_bannerAnimObj_temp[0].m_pos = new Vector3(this.m_pos.x - this.m_sizeX - this.m_sizeX / 2 + orgX, this.m_pos.y - this.m_sizeY / 2 + orgY, 0);
            this.m_bannerAnimObj_temp[1].m_pos = new Vector3(this.m_pos.x - this.m_sizeX / 2 + orgX, this.m_pos.y - this.m_sizeY / 2 + orgY, 0);
            this.m_bannerAnimObj_temp[2].m_pos = new Vector3(this.m_pos.x + this.m_sizeX - this.m_sizeX / 2 + orgX, this.m_pos.y - this.m_sizeY / 2 + orgY, 0);
        }
    }
    /// <summary>
    /// Returns true on the frame a touch is released on the button while idle. flag false disables
    /// input for that frame.
    /// </summary>
    public bool main(ValteRioInput input, bool flag)
    {
        if (!flag)
        {
            return false;
        }
        if (this.bannerMove == 0)
        {
            if (this.m_bannerTouch.isTouchUp(input))
            {
                if (this.m_bannerAnimObj_temp.Count > 1 && this.m_bannerAnimObj_temp[1] != null)
                {
                    ValteRioDebugLogSystem.debugLog("出撃編隊編號：" + (this.m_bannerAnimObj_temp[1].GetSeqIndex() - 4));
                    // The centre sprite's sequence minus 4 is the chosen slot, read later through
                    // getSelect.
                    m_selectNo = this.m_bannerAnimObj_temp[1].GetSeqIndex() - 4;
                }
                return true;
            }
            // Swipes are tracked only when more than one slot is available, and also while a drag
            // that began on the button continues off it.
            if (this.m_group_num > 1)
            {
                if (this.m_bannerTouch.isTouch(input.getTouchPos()))
                {
                    this.onTouchcheck(input);
                }
                else if (this.fasetTouch)
                {
                    this.onTouchcheck(input);
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Advances a running slide by one step and returns 1 only on the step that finishes it. A
    /// slide takes roughly m_speed calls; the last call snaps the sprites into their slot positions
    /// instead of shifting them.
    /// </summary>
    public int main2()
    {
        if (this.bannerMove != 0)
        {
            if (this.bannerMove == 1)
            {
                // With m_sizeX 160 and m_speed 15, each step adds about 10.67 pixels until the
                // total reaches 160.
                this.bannerMoveAdd += this.bannerMoveMax / (float)this.m_speed;
                if (this.bannerMoveAdd < this.bannerMoveMax)
                {
                    for (int i = 0; i < this.m_bannerAnimObj_temp.Count; i++)
                    {
                        this.m_bannerAnimObj_temp[i].m_pos.x += this.bannerMoveMax / (float)this.m_speed;
                    }
                }
                else
                {
                    // Flipping the parity swaps the two slots for types 1 and 2, whichever way the
                    // swipe went.
                    this.count += 1L;
                    if (this.count >= 10L)
                    {
                        this.count = 0L;
                    }
                    // A right slide brings the left neighbour to the centre; index 0 wraps to 2.
                    this.bannerIndex--;
                    if (bannerIndex < 0)
                    {
                        bannerIndex = this.m_bannerAnimObj.Count - 1;
                    }
                    this.bannerMove = 0;
                    this.bannerMoveAdd = 0f;
                    this.bannerMoveMax = 0f;
                    this.currentX = 0f;
                    this.lastTouchX = 0f;
                    float orgX = 42 + this.m_bannerTouch.Width / 2f;
                    float orgY = 12 + this.m_bannerTouch.Height / 2f;
                    // Rebuilds the left, centre and right order around the new index, then saves
                    // the centre slot so reset restores it.
                    if (this.type == 10)
                    {
                        this.m_bannerAnimObj_temp[0] = this.m_bannerAnimObj[(this.bannerIndex - 1 < 0) ? (this.m_bannerAnimObj.Count - 1) : (this.bannerIndex - 1)];
                        this.m_bannerAnimObj_temp[1] = this.m_bannerAnimObj[this.bannerIndex];
                        this.m_bannerAnimObj_temp[2] = this.m_bannerAnimObj[(this.bannerIndex + 1 > this.m_bannerAnimObj.Count - 1) ? 0 : (this.bannerIndex + 1)];
                        LocalSaveData.m_selectForceOffset = this.m_bannerAnimObj_temp[1].GetSeqIndex() - 4;
                    }
                    else if (this.type == 1)
                    {
                        // For types 1 and 2 the centre slot comes from the parity of count, not
                        // from bannerIndex, which is only held within 0 to 1 here.
                        if (this.bannerIndex > 1)
                        {
                            this.bannerIndex = 1;
                        }
                        this.m_bannerAnimObj[0].ChangeSeq((short)(4 + this.testList[count % 2, 0]));
                        this.m_bannerAnimObj[1].ChangeSeq((short)(4 + this.testList[count % 2, 1]));
                        this.m_bannerAnimObj[2].ChangeSeq((short)(4 + this.testList[count % 2, 2]));
                        // The centre entry is m_bannerAnimObj[1], whose sequence was just changed,
                        // so this saves the slot that is now shown.
                        LocalSaveData.m_selectForceOffset = this.m_bannerAnimObj_temp[1].GetSeqIndex() - 4;
                    }
                    else if (this.type == 2)
                    {
                        if (this.bannerIndex > 1)
                        {
                            this.bannerIndex = 1;
                        }
                        this.m_bannerAnimObj[0].ChangeSeq((short)(4 + this.testList2[count % 2, 0]));
                        this.m_bannerAnimObj[1].ChangeSeq((short)(4 + this.testList2[count % 2, 1]));
                        this.m_bannerAnimObj[2].ChangeSeq((short)(4 + this.testList2[count % 2, 2]));
                        LocalSaveData.m_selectForceOffset = this.m_bannerAnimObj_temp[1].GetSeqIndex() - 4;
                    }
                    this.m_bannerAnimObj_temp[0].m_pos = new Vector3(this.m_pos.x - this.m_sizeX - this.m_sizeX/2 + orgX, this.m_pos.y - this.m_sizeY / 2 + orgY, 0);
                    this.m_bannerAnimObj_temp[1].m_pos = new Vector3(this.m_pos.x - this.m_sizeX / 2 + orgX, this.m_pos.y - this.m_sizeY / 2 + orgY, 0);
                    this.m_bannerAnimObj_temp[2].m_pos = new Vector3(this.m_pos.x + this.m_sizeX - this.m_sizeX / 2 + orgX, this.m_pos.y - this.m_sizeY / 2 + orgY, 0);
                    // The slot positions are reapplied above, which removes any drift left by the
                    // per-step float shifts.
                    return 1;
                }
            }
            else if (this.bannerMove == 2)
            {
                this.bannerMoveAdd += this.bannerMoveMax / (float)this.m_speed;
                if (this.bannerMoveAdd < this.bannerMoveMax)
                {
                    for (int k = 0; k < this.m_bannerAnimObj_temp.Count; k++)
                    {
                        this.m_bannerAnimObj_temp[k].m_pos.x -= this.bannerMoveMax / (float)this.m_speed;
                    }
                }
                else
                {
                    this.count += 1L;
                    if (this.count >= 10L)
                    {
                        this.count = 0L;
                    }
                    // A left slide brings the right neighbour to the centre; index 2 wraps to 0.
                    this.bannerIndex++;
                    if (bannerIndex > this.m_bannerAnimObj.Count - 1)
                    {
                        bannerIndex = 0;
                        LocalSaveData.m_selectForceOffset = bannerIndex;
                    }
                    this.bannerMove = 0;
                    this.bannerMoveAdd = 0f;
                    this.bannerMoveMax = 0f;
                    this.currentX = 0f;
                    this.lastTouchX = 0f;
                    float orgX = 42 + this.m_bannerTouch.Width / 2f;
                    float orgY = 12 + this.m_bannerTouch.Height / 2f;
                    if (this.type == 10)
                    {
                        this.m_bannerAnimObj_temp[0] = this.m_bannerAnimObj[(this.bannerIndex - 1 < 0) ? (this.m_bannerAnimObj.Count - 1) : (this.bannerIndex - 1)];
                        this.m_bannerAnimObj_temp[1] = this.m_bannerAnimObj[this.bannerIndex];
                        this.m_bannerAnimObj_temp[2] = this.m_bannerAnimObj[(this.bannerIndex + 1 > this.m_bannerAnimObj.Count - 1) ? 0 : (this.bannerIndex + 1)];
                        LocalSaveData.m_selectForceOffset = this.m_bannerAnimObj_temp[1].GetSeqIndex() - 4;
                    }
                    else if (this.type == 1)
                    {
                        if (this.bannerIndex > 1)
                        {
                            this.bannerIndex = 0;
                        }
                        this.m_bannerAnimObj[0].ChangeSeq((short)(4 + this.testList[count % 2, 0]));
                        this.m_bannerAnimObj[1].ChangeSeq((short)(4 + this.testList[count % 2, 1]));
                        this.m_bannerAnimObj[2].ChangeSeq((short)(4 + this.testList[count % 2, 2]));
                        LocalSaveData.m_selectForceOffset = this.m_bannerAnimObj_temp[1].GetSeqIndex() - 4;
                    }
                    else if (this.type == 2)
                    {
                        if (this.bannerIndex > 1)
                        {
                            this.bannerIndex = 0;
                        }
                        this.m_bannerAnimObj[0].ChangeSeq((short)(4 + this.testList2[count % 2, 0]));
                        this.m_bannerAnimObj[1].ChangeSeq((short)(4 + this.testList2[count % 2, 1]));
                        this.m_bannerAnimObj[2].ChangeSeq((short)(4 + this.testList2[count % 2, 2]));
                        LocalSaveData.m_selectForceOffset = this.m_bannerAnimObj_temp[1].GetSeqIndex() - 4;
                    }
                    this.m_bannerAnimObj_temp[0].m_pos = new Vector3(this.m_pos.x - this.m_sizeX - this.m_sizeX / 2 + orgX, this.m_pos.y - this.m_sizeY / 2 + orgY, 0);
                    this.m_bannerAnimObj_temp[1].m_pos = new Vector3(this.m_pos.x - this.m_sizeX / 2 + orgX, this.m_pos.y - this.m_sizeY / 2 + orgY, 0);
                    this.m_bannerAnimObj_temp[2].m_pos = new Vector3(this.m_pos.x + this.m_sizeX - this.m_sizeX / 2 + orgX, this.m_pos.y - this.m_sizeY / 2 + orgY, 0);
                    return 1;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Turns touch states into a slide start by comparing the current x with the drag start. A move
    /// of more than 20 pixels starts a slide. It returns false in every case.
    /// </summary>
    public bool onTouchcheck(ValteRioInput input)
    {
        switch (input.getState(0))
        {
            // A fresh press records the start x.
            case ValteRioInput.InputTouchState.INPUT_STATE_TOUCH:
                this.lastTouchX = input.getTouchPos().x;
                this.fasetTouch = true;
                break;

            case ValteRioInput.InputTouchState.INPUT_STATE_UP:
                if (this.fasetTouch)
                {
                    this.currentX = input.getTouchPos().x;
                    // Example: a drag starting at x 100 and released at 125 gives -25, which
                    // starts a right slide. A release at 115 gives -15 and starts nothing.
                    if ((this.lastTouchX - this.currentX) < -20f)
                    {
                        this.lastTouchX = this.currentX;
                        this.fasetTouch = false;
                        this.bannerMove = 1;
                        this.bannerMoveMax = this.m_sizeX;
                    }
                    else if ((this.lastTouchX - this.currentX) > 20f)
                    {
                        this.lastTouchX = this.currentX;
                        this.fasetTouch = false;
                        this.bannerMove = 2;
                        this.bannerMoveMax = this.m_sizeX;
                    }
                }
                break;

            case ValteRioInput.InputTouchState.INPUT_STATE_MOVE:
                // While the finger moves outside the button's horizontal span, a slide can start
                // before release. Inside the span, the first move only records the start point.
                if ((input.getTouchPos().x < this.m_bannerTouch.Pos.x) || (input.getTouchPos().x > (this.m_bannerTouch.Pos.x + this.m_bannerTouch.Width)))
                {
                    this.currentX = input.getTouchPos().x;
                    if ((this.lastTouchX - this.currentX) < -20f)
                    {
                        this.lastTouchX = this.currentX;
                        this.fasetTouch = false;
                        this.bannerMove = 1;
                        this.bannerMoveMax = this.m_sizeX;
                    }
                    else if ((this.lastTouchX - this.currentX) > 20f)
                    {
                        this.lastTouchX = this.currentX;
                        this.fasetTouch = false;
                        this.bannerMove = 2;
                        this.bannerMoveMax = this.m_sizeX;
                    }
                }
                else if (!this.fasetTouch)
                {
                    this.lastTouchX = input.getTouchPos().x;
                    this.fasetTouch = true;
                }
                break;
        }
        return false;
    }
    /// <summary>
    /// bf switches the value passed to clearDepth between -500 and 500.
    /// </summary>
    public void draw(bool bf = false)
    {
        if (m_bannerTouch != null)
        {
            this.m_bannerTouch.draw();
        }
        float x = this.m_bannerTouch.Width / 2f;
        float y = this.m_bannerTouch.Height / 2f;
        // The first region spans two slot widths to the left of the centre slot's left edge, and
        // the second spans two slot widths to the right of its right edge.
        ValteRio2DManager.clearDepth(this.m_pos.x - this.m_sizeX / 2 - this.m_sizeX * 2 + x, this.m_pos.y - this.m_sizeY / 2 - 10 + y, this.m_pos.x - this.m_sizeX / 2 + x, this.m_pos.y - this.m_sizeY / 2 + this.m_sizeY - 10 + y, (!bf) ? -500 : 500);
        ValteRio2DManager.clearDepth(this.m_pos.x + this.m_sizeX / 2 + x, this.m_pos.y - this.m_sizeY / 2 - 10 + y, this.m_pos.x + this.m_sizeX / 2 + this.m_sizeX * 2 + x, this.m_pos.y - this.m_sizeY / 2 + this.m_sizeY - 10 + y, (!bf) ? -500 : 500);
        // Every displayed sprite advances its animation once per draw call, so the animation speed
        // follows the draw rate.
        for (int i = 0; i < this.m_bannerAnimObj_temp.Count; i++)
        {
            this.m_bannerAnimObj_temp[i].Update();
            this.m_bannerAnimObj_temp[i].Draw();
        }
    }
    /// <summary>
    /// True only when the touch point is on the button and the touch state is a press or a move.
    /// </summary>
    public bool isArea(ValteRioInput input)
    {
        bool flag = false;
        if (m_bannerTouch.isTouch(input.getTouchPos()))
        {
            switch (input.getState(0))
            {
                case ValteRioInput.InputTouchState.INPUT_STATE_TOUCH:
                    flag = true;
                    break;

                case ValteRioInput.InputTouchState.INPUT_STATE_MOVE:
                    flag = true;
                    break;
            }
        }
        return flag;
    }
}
