/*
 * Wraps one SpriteAnimePlayer and adds a position, a z rotation, a scale, a playback speed and a
 * tint to it. Update advances the player by m_speed and rebuilds m_mat, and the parameterless Draw
 * uses that stored matrix, so Update must run before Draw within a frame. Most forwarding methods
 * return quietly or give a default (0, true, null, false) when no player has been loaded.
 */
using System;
using System.Collections.Generic;
using ValteRio.Math;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// スプライトアニメーションエンジン使用するオブジェクト
/// </summary>
public class SpriteAnimeObject
{
    /// <summary>
    /// Stays null until LoadFromFile finds the file, or until LoadFromFileResouce, LoadFromBuffer
    /// or copy runs.
    /// </summary>
    public SpriteAnimePlayer m_player;
    /// <summary>
    /// Passed to Tick on each Update, so 2.0 advances the animation twice as fast per frame.
    /// </summary>
    public float m_speed = 1.0f;
    public Vector3 m_pos;
    public Vector3 m_dir;
    public Vector3 m_scale = new Vector3(1.0f, 1.0f, 1.0f);
    //行列設定変数
    private Matrix4x4 m_mat = Matrix4x4.identity;
    /// <summary>
    /// This tint goes to every Draw overload and to updateEndMatrixAndColor.
    /// </summary>
    public SpriteAnimetion.Color color = new SpriteAnimetion.Color(0.5f, 0.5f, 0.5f, 1.0f);

    public SpriteAnimeObject()
    {
        m_speed = 1.0f;
    }

    //--------------------

    /// <summary>
    /// アニメーションデータのみコピー
    /// </summary>
    /// <param name="obj"></param>
    public void copy(SpriteAnimeObject obj)
    {
        if (obj == null) return;

        // Makes a fresh player that shares obj's animation and texture references; obj's sequence,
        // time and speed are not carried over, and the speed is reset to 1.
        m_speed = 1.0f;

        m_player = new SpriteAnimePlayer();
        m_player.m_anim = obj.m_player.m_anim;
        m_player.m_tex = obj.m_player.m_tex;
    }


    //毎フレームの処理
    public virtual void Update()
    {
        if (m_player == null) return;

        // Only m_dir.z is used, converted by Common.GET_DEGREE and applied as a rotation about the
        // z axis; m_dir.x and m_dir.y have no effect.
        m_player.Tick(m_speed);

        m_mat.SetTRS(m_pos,
            Quaternion.AngleAxis(Common.GET_DEGREE(m_dir.z), new Vector3(0, 0, 1)),
            m_scale);
    }

    //描画処理

    public virtual void Draw()
    {
        if (m_player == null) return;

        m_player.Draw(m_mat, color);
    }

    /// <summary>
    /// Both matrix overloads draw with the caller's matrix and ignore m_pos, m_dir, m_scale and
    /// m_mat; the Matrix44 form is converted with Common.ValteRioToUnityVal first.
    /// </summary>
    public virtual void Draw(UnityEngine.Matrix4x4 mat)
    {
        if (m_player == null) return;

        m_player.Draw(mat, color);
    }

    public virtual void Draw(Matrix44 mat)
    {
        if (m_player == null) return;

        m_player.Draw(Common.ValteRioToUnityVal(mat), color);
    }

    //アニメーションファイル（FLAHS用）読み込み関数

    public void LoadFromFile(string path)
    {
        // If the path is not in the archive, any player already loaded is kept unchanged.
        if (!FileLoader.isFileInArchive(path))
        {
            return;
        }
        m_player = new SpriteAnimePlayer();
        m_player.LoadFromFile(path);
    }
    //アニメ―ションデータ(リソースファイル対応)

    public void LoadFromFileResouce(string path)
    {
        // Unlike LoadFromFile, this and LoadFromBuffer always replace the current player before
        // loading.
        m_player = new SpriteAnimePlayer();
        m_player.LoadFromFileResouce(path);
    }


    //アニメーションファイル（json用）読み込み関数

    public void LoadFromBuffer(byte[] buffer)
    {
        m_player = new SpriteAnimePlayer();
        m_player.LoadFromBuffer(buffer);
    }


    //アニメーションテクスチャの初期化関数

    public void setupResouce(string path)
    {
        // Does nothing until a player exists, so it must follow one of the load methods.
        if (m_player == null) return;
        m_player.loadFormBufferTexture(path);
    }

    //アニメシーケンスの総数を取得

    public int GetNumSeq()
    {
        if (m_player == null)
        {
            return 0;
        }
        return m_player.GetNumSeq();
    }

    //現在のアニメシーケンスIDを取得

    public int GetSeqIndex()
    {
        if (m_player == null)
        {
            return 0;
        }
        return m_player.GetSeqIndex();
    }

    //アニメシーケンスの再生

    public void ChangeSeq(short seq)
    {
        if (m_player != null)
        {
            m_player.ChangeSeq(seq);
        }
    }


    //アニメーションが終わっているか
    public bool isEnd()
    {
        if (m_player == null)
        {
            // With no player the animation counts as finished, so code waiting on isEnd does not
            // stall.
            return true;
        }

        return m_player.checkAnimEnd();
    }

    //se
    public void setSeFlag(bool flag)
    {
        if (m_player == null)
        {
            return;
        }

        m_player.m_isSe = flag;
    }

    //コールバック設定
    public void setUserDataCallback(SpriteAnimePlayer.userFuncCallback call)
    {
        // Unlike the methods above, this needs a loaded m_player, as do getframeTime, isLoopAnime,
        // getEndPos and getEndColor.
        m_player.m_func = call;
    }

    /// <summary>
    /// 指定のモーションを一時的に再生して再生の形を戻す（描画タイミング注意）
    /// </summary>
    /// <param name="seq"></param>
    /// <param name="time"></param>
    /// <param name="mat"></param>
    public void drawSetSequenceAndTime(short seq, float time, Matrix44 mat)
    {
        if (m_player == null) return;

        // The current sequence and m_totalTime are saved, the requested sequence is drawn at the
        // given time, and then the saved state is restored by switching back and ticking by the
        // saved total. For example, while at sequence 2 with a total of 1.5, drawing sequence 5 at
        // 0.3 ends with ChangeSeq(2) and Tick(1.5).
        short nowSeq = (short)m_player.GetSeqIndex();
        float nowTime = m_player.m_totalTime;

        m_player.ChangeSeq(seq);
        m_player.Tick(time);
        m_player.Draw(Common.ValteRioToUnityVal(mat), color);
        m_player.ChangeSeq(nowSeq);
        m_player.Tick(nowTime);
    }

    /// <summary>
    /// アニメーションを超哨戒初期化する
    /// </summary>
    public void fullBuild()
    {
        if (m_player == null) return;

        m_player.fullBuild();
    }

    public List<string> getUserDatas()
    {
        if (m_player == null)
        {
            return null;
        }

        return m_player.getUserDatas();
    }

    public bool isUserDataString(string str)
    {
        if (m_player == null)
            return false;

        List<string> strs = m_player.getUserDatas();

        // This is a substring test, so asking for "end" also matches an entry such as
        // "attack_end".
        for (int i = 0; i < strs.Count; i++)
        {
            if (strs[i].Contains(str))
            {
                return true;
            }
        }

        return false;
    }

    public float getframeTime()
    {
        return m_player.getframeTime();
    }

    public bool isLoopAnime()
    {
        return m_player.isLoopAnime();
    }

    public Matrix4x4 getEndPos()
    {
        return m_player.m_matrix;
    }

    public UnityEngine.Color getEndColor()
    {
        return new UnityEngine.Color(m_player.m_color.R, m_player.m_color.G, m_player.m_color.B, m_player.m_color.A);
    }

    public void updateEndMatrixAndColor()
    {
        if (m_player == null) return;

        // Uses the matrix from the most recent Update together with the current tint.
        m_player.createMatrixAndColor(m_mat, color);
    }
}
