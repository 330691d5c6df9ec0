/*
 * Plays sprite animations: it loads an animation description and its textures, moves a playhead
 * through sequences and frames by elapsed time, fires per-sequence user-data strings as callbacks
 * and sound cues, and draws each frame's sprites with parent transforms and colors multiplied down
 * the hierarchy. A Load method must run first, then ChangeSeq or RestartSeq to set the loop
 * target, the user-data range and the active flag; after that, Tick advances time each update and
 * Draw renders. Tick, Draw, getSeqInfoNow and createMatrixAndColor all read the shared m_seqIdx
 * and m_frameIdx to pick the current frame. fullBuild bakes every frame's transformed sprite
 * corners into m_anim.m_buildData, and once that exists Draw draws those stored quads instead of
 * walking the hierarchy.
 */
using UnityEngine;
using System.Collections.Generic;
using static SpriteAnimetion;
using ValteRio;
using System.IO;
using Color = SpriteAnimetion.Color;
using TextureAtlas = ValteRioTextureManager.TextureAtlas;

public class SpriteAnimePlayer
{
    /// <summary>
    /// Texture info per source-file index, the same index as rect.m_srcId; drawing multiplies rect
    /// coordinates by its px/py, and a null entry leaves the coordinates unscaled.
    /// </summary>
    public TextureAtlas.TextureInfo[] m_tex;
    public delegate void userFuncCallback(string str);
    public Animetion m_anim;

    // current state
    protected bool m_active;
    /// <summary>
    /// Index of the playing sequence, changed by ChangeSeq or when a JUMP-type sequence finishes
    /// its passes in Tick.
    /// </summary>
    protected short m_seqIdx;
    /// <summary>
    /// Position within the current sequence's m_frameIdxList, not an index into the animation's
    /// global frame table.
    /// </summary>
    protected short m_frameIdx;
    /// <summary>
    /// Completed passes, compared in Tick with the m_loopNum target loaded from seq.m_loopCount;
    /// with a target of 2 a STOP sequence ends on its second pass, and with 0 it ends after the
    /// first.
    /// </summary>
    protected short m_loopCount;
    protected short m_loopNum;
    /// <summary>
    /// Time spent in the current frame, compared against frame.m_duration to step frames.
    /// </summary>
    public float m_time;
    /// <summary>
    /// Time since the sequence started, wrapped by m_totalFrame; tickUserData compares user-data
    /// stamps against it.
    /// </summary>
    public float m_totalTime;
    /// <summary>
    /// The user-data entries of the current sequence are the range [m_userDataHead,
    /// m_userDataTail), with m_userDataIdx the next to fire; head is -1 when the sequence has none.
    /// Tail is the first match plus the match count, so the range holds only when a sequence's
    /// entries sit next to each other.
    /// </summary>
    protected short m_userDataIdx;
    protected short m_userDataHead;
    protected short m_userDataTail;

    protected Vector3 m_trans;
    protected Vector3 m_rotate;
    protected Vector3 m_scale;
    /// <summary>
    /// Written by Draw, DrawSprite and createMatrixAndColor; Draw stores the frame-level matrix
    /// here, not a per-sprite one.
    /// </summary>
    public Matrix4x4 m_matrix;
    /// <summary>
    /// After a draw, this holds the final color of the last sprite processed.
    /// </summary>
    public Color m_color;
    protected bool m_fixed;
    public userFuncCallback m_func;
    /// <summary>
    /// Set when a sequence that is neither STOP nor JUMP wraps to its first frame; RestartSeq
    /// clears it and checkAnimEnd reads it.
    /// </summary>
    public bool m_isLoopOne;
    /// <summary>
    /// When true, checkAnimEnd ignores wraps and reports an end only once playback went inactive.
    /// </summary>
    public bool m_noOneLoopEnd;
    /// <summary>
    /// Cell slot skipped during drawing and baking; the default -1 matches no slot.
    /// </summary>
    public int m_deleteSeqIndex = -1;
    /// <summary>
    /// When true, each fired user-data string is also passed to playSe.
    /// </summary>
    public bool m_isSe =true;

    public static float par_255_1 = 1.0f / 255.0f;       // Reciprocal of 255.
    /// <summary>
    /// Rotation axis for every sprite angle, so rotations stay in the XY plane.
    /// </summary>
    private static Vector3 m_angleBase = new Vector3(0, 0, 1);

    /**
     * Constructor
     */
    public SpriteAnimePlayer()
    {
        // Starts inactive, with an identity matrix and opaque white; Tick does nothing until
        // RestartSeq or ChangeSeq sets m_active.
        m_active = false;
        m_seqIdx = 0;
        m_frameIdx = 0;
        m_loopCount = 0;
        m_loopNum = 0;
        m_time = 0;
        m_totalTime = 0;
        m_trans = new Vector3();
        m_rotate = new Vector3();
        m_scale = new Vector3(1, 1, 1);
        m_matrix = Matrix4x4.identity;
        m_color = new Color(1, 1, 1, 1);
        m_fixed = false;
    }

    /**
     * Load an animation file.
     */
    public void LoadFromFile(string filename)
    {
        // The previous animation is replaced before loading; if loading reports failure, m_tex is
        // left as it was.
        m_anim = new Animetion();

        if (m_anim.LoadFromFile(filename))
        {
            // One slot per source file, indexed the same way as rect.m_srcId.
            m_tex = new TextureAtlas.TextureInfo[m_anim.getNumSrcFile()];

            string dir = string.Empty;
            // Texture names resolve relative to the animation file's directory.
            dir = System.IO.Path.GetDirectoryName(filename)+"/";

            for (int i = 0; i < m_anim.getNumSrcFile(); i++)
            {

                {
                    // get texture from ValteRio texture-manager.
                    string texname = dir + m_anim.getSrcFileName(i);
                    // The texture is loaded before its info is read, and the same path string is
                    // stored as the handle Draw later passes to drawSprite.
                    ValteRio2DManager.loadTexture(texname);
                    m_tex[i] = ValteRioTextureManager.getTextureInfo(texname);
                    m_anim.setUnityTextureHandle(i, texname);
                }
            }
        }
    }

    /**
    * Load an animation file.
    */
    public void LoadFromFileResouce(string filename)
    {
        m_anim = new Animetion();

        if (m_anim.LoadFromFileResouce(filename))
        {
            m_tex = new TextureAtlas.TextureInfo[m_anim.getNumSrcFile()];

            // The directory is everything before the last '/', so "anim/chara/a" gives
            // "anim/chara/"; with no slash, or one only at index 0, dir stays empty and bare names
            // are used.
            int last = filename.LastIndexOf("/");
            string dir = string.Empty;
            if (last > 0)
            {
                dir = filename.Substring(0, last) + "/";
            }

            for (int i = 0; i < m_anim.getNumSrcFile(); i++)
            {

                {
                    // get texture from ValteRio texture-manager.
                    string texname = dir + m_anim.getSrcFileNameOnly(i);
                    ValteRio2DManager.loadTextureResouce(texname);
                    m_tex[i] = ValteRioTextureManager.getTextureInfo(texname);
                    m_anim.setUnityTextureHandle(i,texname);
                }
            }
        }
    }

    /**
     * Load an animation file from buffer.
     */
    public void LoadFromBuffer(byte[] buffer)
    {
        m_anim = new Animetion();
        m_anim.LoadFromBuffer(buffer);

        // Only empty slots are allocated and no textures are loaded, so every entry stays null and
        // drawing uses rect coordinates unscaled.
        m_tex = new TextureAtlas.TextureInfo[m_anim.getNumSrcFile()];
    }

    public void loadFormBufferTexture(string filename)
    {

    }

    /**
     * Get the total time of the animation.
     */
    public float getframeTime()
    {
        // Returns m_totalFrame, the same length Tick wraps m_totalTime against.
        OSeqInfo seq = m_anim.getSeq(m_seqIdx);
        return seq.m_totalFrame;
    }

    /**
     * Get the animation loop flag.
     */
    public bool isLoopAnime()
    {
        OSeqInfo seq = m_anim.getSeq(m_seqIdx);
        return seq.m_loopType == SpriteAnimetion.O_SEQ_LOOPTYPE_LOOP;
    }

    /**
     * Step and update animation state.
     */
    public void Tick(float time)
    {
        // seq and frame are read before the active check, so an animation must be loaded and the
        // indices valid even while paused.
        OSeqInfo seq = m_anim.getSeq(m_seqIdx);
        OFrameInfo frame = m_anim.getFrame(seq.m_frameIdxList[m_frameIdx]);

        if (m_active)
        {
            m_totalTime += time;
            m_time += time;
            // Wraps by one length per call; with length 60, a total of 58 plus a step of 5 becomes
            // 3.
            if (m_totalTime >= seq.m_totalFrame)
            {
                m_totalTime -= seq.m_totalFrame;
            
            }

            // The loop lets one large step cross several frames; with 4-unit frames and m_time 10
            // it advances two frames and leaves 2.
            while (m_time >= frame.m_duration)
            {
               
                // move to next frame
                m_time -= frame.m_duration;
                m_frameIdx++;
                if (m_frameIdx >= seq.m_numFrame)
                {
                    // STOP: after the target pass count, clamp to the last frame, set both times
                    // to their end values and deactivate. The early return skips tickUserData for
                    // this call.
                    if (seq.m_loopType == SpriteAnimetion.O_SEQ_LOOPTYPE_STOP)
                    {
                        m_loopCount++;
                        if (m_loopCount >= m_loopNum)
                        {
                            m_frameIdx = (short)(seq.m_numFrame - 1);
                            m_time = frame.m_duration;
                            m_totalTime = seq.m_totalFrame;
                            m_active = false;
                            return;
                        }
                        m_frameIdx = 0;
                    }
                    else if (seq.m_loopType == SpriteAnimetion.O_SEQ_LOOPTYPE_JUMP)
                    {
                        // JUMP: after the target pass count, switch to seq.m_jumpIdx, load its
                        // loop target and rebuild the user-data range as RestartSeq does; m_time
                        // and m_totalTime carry over rather than reset.
                        m_loopCount++;
                        if (m_loopCount >= m_loopNum)
                        {
                            m_loopCount = 0;
                            m_frameIdx = 0;
                            m_seqIdx = seq.m_jumpIdx;
                            m_loopNum = seq.m_loopCount;

                            short head = -1;
                            short num = 0;
                            for (short i = 0; i < m_anim.getNumUserData(); i++)
                            {
                                OUserData userData = m_anim.getUserData(i);
                                if (userData.m_seq == m_seqIdx)
                                {
                                    if (head == -1)
                                    {
                                        head = i;
                                    }
                                    num++;
                                }
                            }
                            m_userDataHead = head;
                            m_userDataTail = (short)(head + num);
                            m_userDataIdx = m_userDataHead;
                            // seq and frame are reloaded so the remaining loop uses the new
                            // sequence's frame list and durations.
                            seq = m_anim.getSeq(m_seqIdx);
                            frame = m_anim.getFrame(seq.m_frameIdxList[m_frameIdx]);
                        }
                        else
                        {
                            m_frameIdx = 0;
                        }
                    }
                    else
                    {
                        // Any other loop type wraps to frame 0 and rewinds the user-data index, so
                        // that sequence's cues fire again on every pass.
                        m_frameIdx = 0;
                        m_userDataIdx = m_userDataHead;
                        m_isLoopOne = true;
                    }
                }
                // Refreshes frame after the index change so the next while check uses the new
                // frame's duration.
                frame = m_anim.getFrame(seq.m_frameIdxList[m_frameIdx]);
            }
        }

        // Runs even when inactive, checking entries against the unchanged m_totalTime.
        tickUserData(m_totalTime);
    }

    /// <summary>
    /// Returns the current cell's sprite infos in cell order, including sprites that drawing skips
    /// for having no rect or matching m_deleteSeqIndex.
    /// </summary>
    public OSpriteInfo[] getSeqInfoNow()
    {
        OSeqInfo seq = m_anim.getSeq(m_seqIdx);
        OFrameInfo frame = m_anim.getFrame(seq.m_frameIdxList[m_frameIdx]);
        OCellInfo cell = m_anim.getCell(frame.m_cellIdx);

        List<OSpriteInfo> vec = new List<OSpriteInfo>();

        for (int i = 0; i < cell.m_numSprt; i++)
        {
            vec.Add(m_anim.getSprite(cell.m_sprtIdxList[i]));
        }

        return vec.ToArray();
    }
    /**
     * Perform drawing according to the current animation state.
     */
    public void Draw(Matrix4x4 mtx, Color col)
    {
        OSeqInfo seq = m_anim.getSeq(m_seqIdx);

        // With baked data, the stored quads are drawn with mtx as the transform, their colors
        // multiplied by col and their rect coordinates scaled by the texture's px/py. Skips,
        // parent transforms and frame alpha were settled when fullBuild ran, and m_matrix and
        // m_color are not updated.
        if (m_anim.m_buildData != null)
        {
            FullBuildAnimetionData.FrameData frmData = m_anim.m_buildData.m_frame[m_seqIdx][m_frameIdx];

            for (int i = 0; i < frmData.datas.Count;i++ )
            {
				TextureAtlas.TextureInfo tex = m_tex[frmData.datas[i].idx];
                ValteRio2DManager.drawSprite(m_anim.getUnityTextureHandle(frmData.datas[i].idx),
                   frmData.datas[i].vec[0],frmData.datas[i].vec[1],frmData.datas[i].vec[2],
                   frmData.datas[i].vec[3], mtx, frmData.datas[i].cr * col.R, frmData.datas[i].cg * col.G,
                   frmData.datas[i].cb * col.B, frmData.datas[i].ca * col.A,
                   frmData.datas[i].u0 * (tex != null ?tex.px : 1.0f), frmData.datas[i].v0 * (tex != null ? tex.py : 1.0f),
                   frmData.datas[i].u1 * (tex != null ? tex.px : 1.0f), frmData.datas[i].v1 * (tex != null ? tex.py : 1.0f));
            }
            return;
        }

        OFrameInfo frame = m_anim.getFrame(seq.m_frameIdxList[m_frameIdx]);
        OCellInfo cell = m_anim.getCell(frame.m_cellIdx);

        // create the matrix
        Matrix4x4 seqMtx = Matrix4x4.identity;
        // Multiplying by an identity mtx would give the same result, so that case just takes the
        // frame matrix.
        if (!mtx.isIdentity)
        {
            seqMtx = mtx * frame.m_mtx;
        }
        else
        {
            seqMtx = frame.m_mtx;
        }

        // draw sprites
        for (int i = 0; i < cell.m_numSprt; i++)
        {
            float rtl,rtr,rtt,rtb;
            OSpriteInfo sprt = (OSpriteInfo)m_anim.getSprite(cell.m_sprtIdxList[i]);
            // Sprites without a rect, or in the m_deleteSeqIndex slot, draw nothing.
            if (sprt.m_rectIdx == -1 || i == m_deleteSeqIndex)
            {
                // noImage
                continue;
            }
            ORectInfo rect = m_anim.getRect(sprt.m_rectIdx);

            // process parent sprite.
            int parent = cell.m_parentList[i];
            Matrix4x4 sprtMtx = Matrix4x4.identity;
            Color sprtcolor = new Color(1, 1, 1, 1);
            Vector3 pos = new Vector3();
            Vector3 scale = new Vector3();
            // Climbs the parent chain, putting each ancestor's TRS on the left, so the result is
            // root through immediate parent; colors multiply the same way. The climb stops at -1
            // or if the chain returns to this sprite. Parent positions use z 0.
            while (parent != -1 && parent != i)
            {
                OSpriteInfo parentSprt = m_anim.getSprite(cell.m_sprtIdxList[parent]);

                pos.Set(parentSprt.m_posX, parentSprt.m_posY, 0);
                scale.Set(parentSprt.m_scaleX, parentSprt.m_scaleY, 1);
                if (sprtMtx.isIdentity)
                {
                    sprtMtx.SetTRS(pos, Quaternion.AngleAxis(ValteRio.Math.Common.GET_DEGREE(-parentSprt.m_angle), m_angleBase), scale);
                }
                else
                {
                    sprtMtx = (Matrix4x4.TRS(pos, Quaternion.AngleAxis(ValteRio.Math.Common.GET_DEGREE(-parentSprt.m_angle), m_angleBase), scale)) * sprtMtx;
                }

                sprtcolor.set(sprtcolor.R * parentSprt.m_color.R, sprtcolor.G * parentSprt.m_color.G,
                    sprtcolor.B * parentSprt.m_color.B, sprtcolor.A * parentSprt.m_color.A);

                parent = cell.m_parentList[parent];
            }

            if (!seqMtx.isIdentity)
            {
                sprtMtx = seqMtx * sprtMtx;
            }
            // The caller's color and the frame alpha are multiplied in after the parents.
            sprtcolor.set(sprtcolor.R * col.R, sprtcolor.G * col.G,
                    sprtcolor.B * col.B, sprtcolor.A * col.A * frame.m_alpha);

            // Fully transparent results are skipped unless getAddEnable reports true.
            if (sprtcolor.A == 0 && !ValteRio2DManager.getAddEnable())
            {
                continue;
            }
            // A sprite whose own alpha is 0 is skipped in every case.
            if (sprt.m_color.A == 0)
            {
                continue;
            }

            TextureAtlas.TextureInfo tex = m_tex[rect.m_srcId];

            // Rect edges become texture coordinates; flip bit 1 swaps left and right, and bit 2
            // swaps top and bottom, so an m_flip of 3 mirrors both axes without moving the quad.
            rtl = rect.m_left * (tex ==null ? 1 : tex.px);
            rtr = rect.m_right * (tex == null ? 1 : tex.px);
            rtt = rect.m_top * (tex == null ? 1 : tex.py);
            rtb = rect.m_bottom * (tex == null ? 1 : tex.py);

            if ((sprt.m_flip & 1) != 0)
            {
                float temp = rtl;
                rtl = rtr;
                rtr = temp;
            }

            if ((sprt.m_flip & 2) != 0)
            {
                float temp = rtt;
                rtt = rtb;
                rtb = temp;
            }

            Matrix4x4 sMtx = Matrix4x4.identity;

            // The sprite's own position uses z 1, unlike its parents.
            pos.Set(sprt.m_posX, sprt.m_posY, 1);
            scale.Set(sprt.m_scaleX, sprt.m_scaleY, 1);
            sMtx.SetTRS(pos, Quaternion.AngleAxis(ValteRio.Math.Common.GET_DEGREE(-sprt.m_angle), m_angleBase), scale);
            if (!sprtMtx.isIdentity)
            {
                sMtx = sprtMtx * sMtx;
            }

            // The quad runs from -origin to -origin plus the rect size, so the origin point sits
            // at the sprite's position; an origin of (8,16) with a 32x32 rect gives corners
            // (-8,-16) and (24,16).
            ValteRio2DManager.drawSprite(m_anim.getUnityTextureHandle(rect.m_srcId),
                (float)(-sprt.m_orgX),
                (float)(-sprt.m_orgY),
                (float)(-sprt.m_orgX + (rect.m_right - rect.m_left)),
                (float)(-sprt.m_orgY + (rect.m_bottom - rect.m_top)),
				       sMtx[3, 2], sMtx, (sprt.m_color.R * sprtcolor.R),
                (sprt.m_color.G * sprtcolor.G), (sprt.m_color.B * sprtcolor.B), (sprt.m_color.A * sprtcolor.A), 
                rtl, rtt, rtr, rtb);

            // m_matrix gets the frame-level seqMtx, not sMtx, and m_color the color of the sprite
            // just drawn.
            m_matrix = seqMtx;
            m_color.R = sprt.m_color.R * sprtcolor.R;
            m_color.G = sprt.m_color.G * sprtcolor.G;
            m_color.B = sprt.m_color.B * sprtcolor.B;
            m_color.A = sprt.m_color.A * sprtcolor.A;
        }
    }

    /**
    * Perform drawing according to the current animation state.
    */
    void DrawSprite(Matrix4x4 mtx, Color col, OSpriteInfo sprt, ORectInfo rect)
    {
        // Draws a single sprite with only the caller's matrix and color: no parent chain, frame
        // alpha or skip checks. Here m_matrix receives the sprite's full matrix.
        string tex = m_anim.getUnityTextureHandle(rect.m_srcId);
        TextureAtlas.TextureInfo texInfo = m_tex[rect.m_srcId];

        float rtl = rect.m_left * (texInfo == null ? 1 : texInfo.px);
        float rtr = rect.m_right * (texInfo == null ? 1 : texInfo.px);
        float rtt = rect.m_top * (texInfo == null ? 1 : texInfo.py);
        float rtb = rect.m_bottom * (texInfo == null ? 1 : texInfo.py);

        if ((sprt.m_flip & 1) != 0)
        {
            float temp = rtl;
            rtl = rtr;
            rtr = temp;
        }

        if ((sprt.m_flip & 2) != 0)
        {
            float temp = rtt;
            rtt = rtb;
            rtb = temp;
        }

        Matrix4x4 sMtx = Matrix4x4.identity;
        sMtx.SetTRS(new Vector3(sprt.m_posX, sprt.m_posY, 1), Quaternion.AngleAxis(ValteRio.Math.Common.GET_DEGREE(-sprt.m_angle), m_angleBase), 
            new Vector3(sprt.m_scaleX, sprt.m_scaleY, 1));

        if (!mtx.isIdentity)
        {
            sMtx = mtx * sMtx;
        }
        ValteRio2DManager.drawSprite(tex, (float)(-sprt.m_orgX), (float)(-sprt.m_orgY), (float)(-sprt.m_orgX) 
            + (float)((rect.m_right - rect.m_left)), (float)(-sprt.m_orgY) + (float)((rect.m_bottom - rect.m_top)),
            sMtx[3, 2], sMtx, sprt.m_color.R * col.R, (sprt.m_color.G * col.G),
            (sprt.m_color.B * col.B), (sprt.m_color.A * col.A), rtl, rtt, rtr, rtb);
        m_matrix = sMtx;
        m_color.R = sprt.m_color.R * col.R;
        m_color.G = sprt.m_color.G * col.G;
        m_color.B = sprt.m_color.B * col.B;
        m_color.A = sprt.m_color.A * col.A;
    }


    /**
     * Get the number of sequence data.
     */
    public int GetNumSeq()
    {
        return m_anim.getNumSeq();
    }

    /**
     * Change sequence data to play next.
     */
    public void ChangeSeq(short seq)
    {
        // Indices at or above the sequence count are ignored; any accepted index, even the current
        // one, restarts from frame 0.
        if (seq < m_anim.getNumSeq())
        {
            m_seqIdx = seq;
            RestartSeq();
        }
    }

    /**
     * Get the sequence-number that are playing now.
     */
    public int GetSeqIndex()
    {
        return m_seqIdx;
    }

    /**
     * Rewind current sequence.
     */
    public void RestartSeq()
    {
        // Rewinds the frame, times, pass count and wrap flag, then finds this sequence's user-data
        // range.
        OSeqInfo seq = m_anim.getSeq(m_seqIdx);

        // reset time
        m_frameIdx = 0;
        m_totalTime = 0;
        m_time = 0;
        m_loopNum = seq.m_loopCount;
        m_loopCount = 0;

        m_isLoopOne = false;

        // search user data
        short head = -1;
        short num = 0;
        // The range is the first matching entry plus the number of matches, with head -1 when none
        // match.
        for (short i = 0; i < m_anim.getNumUserData(); i++)
        {
            OUserData userData = m_anim.getUserData(i);
            if (userData.m_seq == m_seqIdx)
            {
                if (head == -1)
                {
                    head = i;
                }
                num++;
            }
        }

        m_userDataHead = head;
        m_userDataTail = (short)(head + num);
        m_userDataIdx = m_userDataHead;

        // Only sequences with m_totalFrame above 1 become active; otherwise Tick never advances,
        // and checkAnimEnd reports true at once unless a wrap was recorded.
        if (seq.m_totalFrame > 1)  // 全アニメ化の都合上 frame 1 の場合動けない
        {
            m_active = true;
        }
        else
        {
            m_active = false;
        }
    }

    /// <summary>
    /// Fires, in order, each entry from m_userDataIdx whose m_frame is at or below time, stopping
    /// at the tail, at the first entry not yet due, or when getUserData yields null. With stamps 0,
    /// 10 and 20 at time 15, two fire and the index rests on the third.
    /// </summary>
    private void tickUserData(float time)
    {
        if (m_userDataIdx == -1)
        {
            return;
        }
        OUserData userData = m_anim.getUserData(m_userDataIdx);
        if (userData == null)
        {
            return;
        }
        while (m_userDataIdx < m_userDataTail && userData.m_frame <= time)
        {
            // Trailing NUL characters are stripped from the fixed char array before use.
            string str = new string(userData.m_str).TrimEnd('\0');

            if (m_isSe) playSe(str);//se check

            if (m_func != null)
            {
                m_func(str);
            }
            m_userDataIdx++;
            userData = m_anim.getUserData(m_userDataIdx);
            if (userData == null)
            {

                break;
            }
        }
    }

    public void playSe(string str)
    {
        // The marker is removed and the rest is converted to an int, so "se:play=C12" requests
        // sound 12; a remainder that is not a whole number makes Convert.ToInt32 throw
        // FormatException.
        if (str.Contains("se:play=C"))
        {
            string seFileNameNum = str.Replace("se:play=C", string.Empty);
            ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(System.Convert.ToInt32(seFileNameNum)),0);

            // play se (SampleHelper)
        }
        else
        {
        }
    }

    /*
     *アニメーションの終了チェック
     * ***/

    public bool checkAnimEnd()
    {
        // If no wrap was recorded or m_noOneLoopEnd is set, the end is reported once playback is
        // inactive (STOP finished or a single-frame sequence); otherwise any recorded wrap counts
        // as the end.
        if (!m_isLoopOne || m_noOneLoopEnd)
        {
            return !m_active;
        }

        return m_isLoopOne;
    }


    /// <summary>
    /// Bakes once per loaded animation; it returns early when none is loaded or data already
    /// exists.
    /// </summary>
    public void fullBuild()
    {
        if (m_anim == null)
        {
            return;
        }

        if (m_anim.m_buildData != null)
        {
            return;
        }

        // m_frame is indexed [sequence][frame position], matching the m_seqIdx and m_frameIdx
        // lookup in Draw.
        m_anim.m_buildData = new FullBuildAnimetionData();

        for (int i = 0; i < m_anim.getNumSeq();i++ )
        {
            OSeqInfo seq = m_anim.getSeq(i);
            m_anim.m_buildData.m_frame.Add(new List<FullBuildAnimetionData.FrameData>());
            for (int j = 0; j < seq.m_numFrame; j++)
            {
                // Each frame gets a data list even when all its sprites are skipped; such frames
                // then draw nothing.
                m_anim.m_buildData.m_frame[i].Add(new FullBuildAnimetionData.FrameData());
                OFrameInfo frame = m_anim.getFrame(seq.m_frameIdxList[j]);
                OCellInfo cell = m_anim.getCell(frame.m_cellIdx);

                // create the matrix
                Matrix4x4 seqMtx = frame.m_mtx;

                // draw sprites
                Matrix4x4 seqMtx2 = Matrix4x4.identity;
                float rtl, rtr, rtt, rtb;
                Vector3 pos = Vector3.zero;
                Vector3 scale = Vector3.zero;
                for (int k = 0; k < cell.m_numSprt; k++)
                {
                    OSpriteInfo sprt = (OSpriteInfo)m_anim.getSprite(cell.m_sprtIdxList[k]);
                    // m_deleteSeqIndex and the alpha checks are applied at bake time, so changing
                    // them later does not affect baked drawing.
                    if (sprt.m_rectIdx == -1 || k == m_deleteSeqIndex)
                    {
                        // noImage
                        continue;
                    }
                    ORectInfo rect = m_anim.getRect(sprt.m_rectIdx);

                    // process parent sprite.
                    int parent = cell.m_parentList[k];
                    Matrix4x4 sprtMtx = Matrix4x4.identity;
                    Color sprtcolor = new Color(1, 1, 1, 1);
                    Vector3 pos2 = new Vector3();
                    Vector3 scale2 = new Vector3();
                    while (parent != -1 && parent != k)
                    {
                        OSpriteInfo parentSprt = m_anim.getSprite(cell.m_sprtIdxList[parent]);

                        pos2.Set(parentSprt.m_posX, parentSprt.m_posY, 0);
                        scale2.Set(parentSprt.m_scaleX, parentSprt.m_scaleY, 1);
                        if (sprtMtx.isIdentity)
                        {
                            sprtMtx.SetTRS(pos2, Quaternion.AngleAxis(ValteRio.Math.Common.GET_DEGREE(-parentSprt.m_angle), m_angleBase), scale2);
                        }
                        else
                        {
                            sprtMtx = (Matrix4x4.TRS(pos2, Quaternion.AngleAxis(ValteRio.Math.Common.GET_DEGREE(-parentSprt.m_angle), m_angleBase), scale2)) * sprtMtx;
                        }

                        sprtcolor.set(sprtcolor.R * parentSprt.m_color.R, sprtcolor.G * parentSprt.m_color.G,
                            sprtcolor.B * parentSprt.m_color.B, sprtcolor.A * parentSprt.m_color.A);

                        parent = cell.m_parentList[parent];
                    }

                    if (!seqMtx.isIdentity)
                    {
                        sprtMtx = seqMtx * sprtMtx;
                    }
                    // Only frame alpha joins the parent colors here; the caller's color is
                    // multiplied in by Draw.
                    sprtcolor.set(sprtcolor.R, sprtcolor.G, sprtcolor.B, sprtcolor.A * frame.m_alpha);

                    if (sprtcolor.A == 0 && !ValteRio2DManager.getAddEnable())
                    {
                        continue;
                    }
                    if (sprt.m_color.A == 0)
                    {
                        continue;
                    }

                    // With a null texture the rect coordinates stay unscaled; Draw multiplies them
                    // by px/py when drawing.
                    TextureAtlas.TextureInfo tex = null;

                    rtl = rect.m_left * (tex == null ? 1 : tex.px);
                    rtr = rect.m_right * (tex == null ? 1 : tex.px);
                    rtt = rect.m_top * (tex == null ? 1 : tex.py);
                    rtb = rect.m_bottom * (tex == null ? 1 : tex.py);

                    if ((sprt.m_flip & 1) != 0)
                    {
                        float temp = rtl;
                        rtl = rtr;
                        rtr = temp;
                    }

                    if ((sprt.m_flip & 2) != 0)
                    {
                        float temp = rtt;
                        rtt = rtb;
                        rtb = temp;
                    }

                    pos.Set(sprt.m_posX, sprt.m_posY, 1);
                    scale.Set(sprt.m_scaleX, sprt.m_scaleY, 1);
                    seqMtx2.SetTRS(pos, Quaternion.AngleAxis(ValteRio.Math.Common.GET_DEGREE(-sprt.m_angle), m_angleBase), scale);
                    if (!sprtMtx.isIdentity)
                    {
                        seqMtx2 = sprtMtx * seqMtx2;
                    }

                    // Corners are origin, plus width, plus height, and plus both, each with z 1
                    // and transformed by the full sprite matrix.
                    Vector3 v1 = seqMtx2.MultiplyPoint(new Vector3((float)(-sprt.m_orgX), (float)(-sprt.m_orgY), 1));
                    Vector3 v2 = seqMtx2.MultiplyPoint(new Vector3((float)(-sprt.m_orgX + (rect.m_right - rect.m_left)), (float)(-sprt.m_orgY), 1));
                    Vector3 v3 = seqMtx2.MultiplyPoint(new Vector3((float)(-sprt.m_orgX), (float)(-sprt.m_orgY + (rect.m_bottom - rect.m_top)), 1));
                    Vector3 v4 = seqMtx2.MultiplyPoint(new Vector3((float)(-sprt.m_orgX + (rect.m_right - rect.m_left)), (float)(-sprt.m_orgY + (rect.m_bottom - rect.m_top)), 1));


                    m_anim.m_buildData.m_frame[i][j].datas.Add(new FullBuildAnimetionData.CellData(
                        v1,v2,v3,v4,
                        (sprt.m_color.R * sprtcolor.R),
                        (sprt.m_color.G * sprtcolor.G), (sprt.m_color.B * sprtcolor.B), (sprt.m_color.A * sprtcolor.A),
                        rtl, rtt, rtr, rtb,(short)rect.m_srcId));
                }
            }
        }
    }

    /// <summary>
    /// Returns null if nothing is loaded; otherwise every user-data string of all sequences, in
    /// table order, with trailing NULs removed.
    /// </summary>
    public List<string> getUserDatas()
    {
        if (m_anim == null)
        {
            return null;
        }

        List<string> vec = new List<string>();
        
        for (int i = 0; i < m_anim.getNumUserData(); i++)
        {
            vec.Add(new string(m_anim.getUserData(i).m_str).TrimEnd('\0'));
        }

        return vec;
    }


    /// <summary>
    /// Repeats Draw's traversal without drawing, leaving m_matrix as the frame matrix combined with
    /// mtx and m_color as the color of the last sprite passing the checks. When no sprite passes,
    /// both keep their previous values.
    /// </summary>
    public void createMatrixAndColor(Matrix4x4 mtx, Color col)
    {
        OSeqInfo seq = m_anim.getSeq(m_seqIdx);
        OFrameInfo frame = m_anim.getFrame(seq.m_frameIdxList[m_frameIdx]);
        OCellInfo cell = m_anim.getCell(frame.m_cellIdx);

        // create the matrix
        Matrix4x4 seqMtx = Matrix4x4.identity;

        Matrix4x4 seqMtx2 = Matrix4x4.identity;
        float rtl, rtr, rtt, rtb;
        Vector3 pos = Vector3.zero;
        Vector3 scale = Vector3.zero;

        if (!mtx.isIdentity)
        {
            seqMtx = mtx * frame.m_mtx;
        }
        else
        {
            seqMtx = frame.m_mtx;
        }

        // draw sprites
        for (int i = 0; i < cell.m_numSprt; i++)
        {
            OSpriteInfo sprt = (OSpriteInfo)m_anim.getSprite(cell.m_sprtIdxList[i]);
            if (sprt.m_rectIdx == -1 || i == m_deleteSeqIndex)
            {
                // noImage
                continue;
            }
            ORectInfo rect = m_anim.getRect(sprt.m_rectIdx);

            // process parent sprite.
            int parent = cell.m_parentList[i];
            Matrix4x4 sprtMtx = Matrix4x4.identity;
            Color sprtcolor = new Color(1, 1, 1, 1);
            Vector3 pos2 = new Vector3();
            Vector3 scale2 = new Vector3();
            while (parent != -1 && parent != i)
            {
                OSpriteInfo parentSprt = m_anim.getSprite(cell.m_sprtIdxList[parent]);

                pos2.Set(parentSprt.m_posX, parentSprt.m_posY, 0);
                scale2.Set(parentSprt.m_scaleX, parentSprt.m_scaleY, 1);
                if (sprtMtx.isIdentity)
                {
                    sprtMtx.SetTRS(pos2, Quaternion.AngleAxis(ValteRio.Math.Common.GET_DEGREE(-parentSprt.m_angle), m_angleBase), scale2);
                }
                else
                {
                    sprtMtx = (Matrix4x4.TRS(pos2, Quaternion.AngleAxis(ValteRio.Math.Common.GET_DEGREE(-parentSprt.m_angle), m_angleBase), scale2)) * sprtMtx;
                }

                sprtcolor.set(sprtcolor.R * parentSprt.m_color.R, sprtcolor.G * parentSprt.m_color.G,
                    sprtcolor.B * parentSprt.m_color.B, sprtcolor.A * parentSprt.m_color.A);

                parent = cell.m_parentList[parent];
            }

            if (!seqMtx.isIdentity)
            {
                sprtMtx = seqMtx * sprtMtx;
            }
            sprtcolor.set(sprtcolor.R * col.R, sprtcolor.G * col.G,
                    sprtcolor.B * col.B, sprtcolor.A * col.A * frame.m_alpha);

            if (sprtcolor.A == 0 && !ValteRio2DManager.getAddEnable())
            {
                continue;
            }
            if (sprt.m_color.A == 0)
            {
                continue;
            }

            // A null texture entry leaves the edges unscaled, as in Draw.
            TextureAtlas.TextureInfo tex = m_tex[rect.m_srcId];

            rtl = rect.m_left * (tex == null ? 1 : tex.px);
            rtr = rect.m_right * (tex == null ? 1 : tex.px);
            rtt = rect.m_top * (tex == null ? 1 : tex.py);
            rtb = rect.m_bottom * (tex == null ? 1 : tex.py);

            if ((sprt.m_flip & 1) != 0)
            {
                float temp = rtl;
                rtl = rtr;
                rtr = temp;
            }

            if ((sprt.m_flip & 2) != 0)
            {
                float temp = rtt;
                rtt = rtb;
                rtb = temp;
            }

            pos.Set(sprt.m_posX, sprt.m_posY, 1);
            scale.Set(sprt.m_scaleX, sprt.m_scaleY, 1);
            seqMtx2.SetTRS(pos, Quaternion.AngleAxis(ValteRio.Math.Common.GET_DEGREE(-sprt.m_angle), m_angleBase), scale);
            if (!sprtMtx.isIdentity)
            {
                seqMtx2 = sprtMtx * seqMtx2;
            }

            m_matrix = seqMtx;
            m_color.R = sprt.m_color.R * sprtcolor.R;
            m_color.G = sprt.m_color.G * sprtcolor.G;
            m_color.B = sprt.m_color.B * sprtcolor.B;
            m_color.A = sprt.m_color.A * sprtcolor.A;
        }
    }
}
