/// <summary>
/// フレンド一覧：スクロールオブジェクト渡す用
/// </summary>
using System;
using UnityEngine;
using static PrilaLio.GameConnectProt;


class FriendListBaseObject
{
    /// <summary>
    /// Sequence index into the card animation, chosen by createObject from the tag.
    /// setActivityColor both restores this value and subtracts from it, so changing these numbers
    /// also moves the highlighted sequence.
    /// </summary>
    public int sequence_no = 0;//通常背景の表示切り分け

    //プロフィール画像---------------------------------------------
    public ThumbnailObject m_thumbnailObj = new ThumbnailObject();//プロフィール
    //--------------------------------------------------------------
    //通常背景-----
    public ValteRioTouchButton m_base = new ValteRioTouchButton();

    //メール
    public SpriteAnimeObject m_mail = new SpriteAnimeObject();

    //フレンド情報------
    public FriendInfo m_friendData = new FriendInfo();

    //---------------------------------
    public Vector2 m_pos = new Vector2();

    //----------------アクティビティ-------
    private byte m_friend_trade = 0;//フレンドは申請中か対戦中かトレードOKか
    /// <summary>
    /// Holds the last value passed to setActivityColor. isTouchUp reads it to report 2 instead of 1
    /// on a touch-up.
    /// </summary>
    private bool m_activity = false;//アクテビティ

    /// <summary>
    /// フレンドカード作成
    /// </summary>
    /// <returns></returns>
    public static FriendListBaseObject createObject(FriendInfo friendata,byte tag)
    {
        // Builds a card from scratch. The thumbnail, background button and mail sprite each
        // replace the instances made by the field initializers, so a card is usable only after
        // this factory has run.
        FriendListBaseObject back = new FriendListBaseObject();

        // Stored by reference, not copied, so every draw method reads whatever the FriendInfo
        // fields hold at the moment of drawing.
        back.m_friendData = friendata;

        //プロフィール画像
        if (friendata.user_id != 0)
            back.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(back.m_friendData.leader_id, false), false, 0);//プロフィール画像

        // Cleared here; only tag 10 below sets it to 1. setActivityColor reads it to choose
        // between the two highlight offsets.
        back.m_friend_trade = 0;
        
        //画像(後でタグで種類区別させる)
        SpriteAnimeObject src = new SpriteAnimeObject();

        // Tags 0 and 5 give sequence 5, tags 1 and 2 give 6 and tag 3 gives 7, all from
        // friend.bytes. Tag 10 gives sequence 3 from trade.bytes and marks the card as trade. Any
        // other tag loads no file into src and leaves sequence_no at 0.
        if (tag == 0)
        {
            src.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");//フレンドデータ
            back.sequence_no = 5;
        }

        if (tag == 1)
        {
            src.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");//フレンドデータ
            back.sequence_no = 6;
        }

        if (tag == 2)
        {
            src.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");//フレンドデータ
            back.sequence_no = 6;
        }

        if (tag == 3)
        {
            src.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");//フレンドデータ
            back.sequence_no = 7;
        }

        if (tag == 5)
        {
            src.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");//フレンドデータ
            back.sequence_no = 5;
        }

        if (tag == 10)
        {
            src.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");//フレンドデータ
            back.sequence_no = 3;
            back.m_friend_trade = 1;
        }


        
        //共通--------------------
        src.ChangeSeq((short)back.sequence_no);
        
        // The button hit area is 500 by 95. The same size is assumed by the fixed text offsets in
        // the draw methods, which reach x+492.
        back.m_base = new ValteRioTouchButton();
        back.m_base.Width = 500f;
        back.m_base.Height = 95f;
        back.m_base.setSpriteAnime(src, 0, 0, false, false);
        back.m_base.Pos = new Vector3(0, 0, -1f);
        back.m_base.m_touchSe = 1;

        // The mail icon always uses sequence 25 of friend.bytes, whatever the tag, so it does not
        // follow the card's background sequence.
        back.m_mail = new SpriteAnimeObject();
        back.m_mail.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");//フレンドデータ
        back.m_mail.ChangeSeq(25);
        
        return back;
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void upDate()
    {
        //背景
        m_thumbnailObj.m_pos = new Vector2(m_pos.x + 5f, m_pos.y + 5f);
        // Sets z to 0 here, but every draw method sets the base back to z -1 before drawing. The
        // position set last before a draw is the one that counts.
        m_base.Pos = new Vector3(m_pos.x, m_pos.y, 0);

        //メール
        m_mail.m_pos = new Vector3(m_pos.x+438f, m_pos.y + 65f, 0);
        // Only upDate advances the mail animation, so the icon stays frozen unless upDate is
        // called each frame.
        m_mail.Update();
    }

    /// <summary>
    /// タッチアップ検出
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public byte isTouchUp(ValteRioInput input) 
    {
        // Returns 0 when the base button reports no touch-up, 1 for a touch-up on an inactive card
        // and 2 for a touch-up on an active one.
        byte back = 0;

        if (m_base.isTouchUp(input))
        {
            if (m_activity == true)
                back = 2;
            else
                back = 1;
        }

        return back;
    }

    /// <summary>
    /// タッチ検出
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public bool isTouch(float x, float y)
    {
        // Hit-tests only the background button, so the thumbnail and the mail icon add no touch
        // area of their own.
        return m_base.isTouch( x, y);
    }

    /// <summary>
    /// アクティビティカラーに
    /// </summary>
    public void setActivityColor(bool activity)
    {
        //----------------------------初期化---------
        m_base.m_object.ChangeSeq((short)sequence_no);
        // Resets the sprite to the base sequence and pins both the idle and pressed indices to it.
        // Without this, calling the method with false after true would leave the highlighted
        // sequence showing.
        m_base.m_object.Update();
        m_base.noTouchIndex = m_base.onTouchIndex = (short)sequence_no;
        //-------------------------------------------

        //アクテビティ中
        if (activity)
        {
            // The highlight sits at a fixed offset below the base sequence. A normal card
            // subtracts 4: tag 0 goes from 5 to 1, tag 1 from 6 to 2, tag 3 from 7 to 3. A trade
            // card subtracts 2: tag 10 goes from 3 to 1.
            if (m_friend_trade == 0)
            {
                m_base.m_object.ChangeSeq((short)(sequence_no-4));
                m_base.m_object.Update();
                m_base.noTouchIndex = m_base.onTouchIndex = (short)(sequence_no - 4);
            }
            else
            {
                m_base.m_object.ChangeSeq((short)(sequence_no - 2));
                m_base.m_object.Update();
                m_base.noTouchIndex = m_base.onTouchIndex = (short)(sequence_no - 2);
            }
        }
        
        // Saved after the sprite change so that isTouchUp reports the same state that is now
        // shown.
        m_activity = activity;
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="input"></param>
    public void main(ValteRioInput input)
    {
    }

    /// <summary>
    /// 描画
    /// </summary>
    public void draw()
    {
        //背景
        m_base.Pos = new Vector3(m_pos.x, m_pos.y, -1f);
        // Draws the background first so the thumbnail and text land on top of it.
        m_base.draw();
        
        //プロフィール画像
        m_thumbnailObj.m_pos = new Vector2(m_pos.x+18f, m_pos.y + 5f);
        // Places the thumbnail at x+18, overriding the x+5 set in upDate, because draw runs after
        // upDate.
        m_thumbnailObj.draw();

        //プレイヤー名
        float width = ValteRio2DManager.getStringSafeSize_Width(m_friendData.name, 12, 385);
        // Each text item is drawn twice, in black at a small offset and then in white at the base
        // point, which gives a drop shadow. The name is limited to the width returned for a 385
        // maximum.
        ValteRio2DManager.drawText(m_friendData.name, m_pos.x + 112, m_pos.y + 14, 0.0f, new Color(0, 0, 0), width, 12,TextAnchor.UpperLeft);
        ValteRio2DManager.drawText(m_friendData.name, m_pos.x + 110, m_pos.y + 12, 0.0f, new Color(1, 1, 1), width, 12, TextAnchor.UpperLeft);

        //ログイン
        ValteRio2DManager.drawText(m_friendData.end_login_time, m_pos.x + 492, m_pos.y + 35, 0.0f, new Color(0, 0, 0), 10, 10,TextAnchor.UpperRight);
        // Shows the relative last-login label that FriendInfo.createObject prepared, right-aligned
        // near the card's right edge.
        ValteRio2DManager.drawText(m_friendData.end_login_time, m_pos.x + 490, m_pos.y + 34, 0.0f, new Color(1, 1, 1), 10, 10, TextAnchor.UpperRight);
        
        //レベル/絆
        for (int i = 0; i < 2; i++)
        {
            // The first pass draws the level. The second pass draws friend_num/friend_max 107
            // units to the right, so with friend_num 30 and friend_max 100 it shows "30/100".
            ValteRio2DManager.drawText((i == 0) ? m_friendData.level.ToString() : m_friendData.friend_num + "/" + m_friendData.friend_max, m_pos.x + 200+i*107, m_pos.y + 67, 0.0f, new Color(0, 0, 0), 12, 12, TextAnchor.UpperCenter);
            ValteRio2DManager.drawText((i == 0) ? m_friendData.level.ToString() : m_friendData.friend_num + "/" + m_friendData.friend_max, m_pos.x + 198 + i * 107, m_pos.y + 65, 0.0f, new Color(1, 1, 1), 12, 12, TextAnchor.UpperCenter);
        }
    }


    /// <summary>
    /// 描画(サーチ用)
    /// </summary>
    public void draw_search()
    {
        //背景
        m_base.Pos = new Vector3(m_pos.x, m_pos.y, -1f);
        // draw_search draws the same layout as draw.
        m_base.draw();

        //プロフィール画像
        m_thumbnailObj.m_pos = new Vector2(m_pos.x + 18f, m_pos.y + 5f);
        m_thumbnailObj.draw();

        //プレイヤー名
        float width = ValteRio2DManager.getStringSafeSize_Width(m_friendData.name, 12, 385);
        ValteRio2DManager.drawText(m_friendData.name, m_pos.x + 112, m_pos.y + 14, 0.0f, new Color(0, 0, 0), width, 12, TextAnchor.UpperLeft);
        ValteRio2DManager.drawText(m_friendData.name, m_pos.x + 110, m_pos.y + 12, 0.0f, new Color(1, 1, 1), width, 12, TextAnchor.UpperLeft);

        //ログイン
        ValteRio2DManager.drawText(m_friendData.end_login_time, m_pos.x + 492, m_pos.y + 35, 0.0f, new Color(0, 0, 0), 10, 10, TextAnchor.UpperRight);
        ValteRio2DManager.drawText(m_friendData.end_login_time, m_pos.x + 490, m_pos.y + 34, 0.0f, new Color(1, 1, 1), 10, 10, TextAnchor.UpperRight);
        
        //レベル/絆
        for (int i = 0; i < 2; i++)
        {
            ValteRio2DManager.drawText((i == 0) ? m_friendData.level.ToString() : m_friendData.friend_num + "/" + m_friendData.friend_max, m_pos.x + 200 + i * 107, m_pos.y + 67, 0.0f, new Color(0, 0, 0), 12, 12, TextAnchor.UpperCenter);
            ValteRio2DManager.drawText((i == 0) ? m_friendData.level.ToString() : m_friendData.friend_num + "/" + m_friendData.friend_max, m_pos.x + 198 + i * 107, m_pos.y + 65, 0.0f, new Color(1, 1, 1), 12, 12, TextAnchor.UpperCenter);
        }
    }


    /// <summary>
    /// 描画(お知らせ用)
    /// </summary>
    public void draw_notice()
    {
        //背景
        m_base.Pos = new Vector3(m_pos.x, m_pos.y, -1f);
        // draw_notice draws the same layout and adds a month/day taken from m_friendData.time.
        m_base.draw();

        //プロフィール画像
        m_thumbnailObj.m_pos = new Vector2(m_pos.x + 18f, m_pos.y + 5f);
        m_thumbnailObj.draw();

        //プレイヤー名
        if (m_friendData.name != null)
        {
            // Only this variant skips the name when it is null.
            float width = ValteRio2DManager.getStringSafeSize_Width(m_friendData.name, 12, 385);
            ValteRio2DManager.drawText(m_friendData.name, m_pos.x + 112, m_pos.y + 14, 0.0f, new Color(0, 0, 0), width, 12, TextAnchor.UpperLeft);
            ValteRio2DManager.drawText(m_friendData.name, m_pos.x + 110, m_pos.y + 12, 0.0f, new Color(1, 1, 1), width, 12, TextAnchor.UpperLeft);
        }

        //ログイン
        ValteRio2DManager.drawText(m_friendData.end_login_time, m_pos.x + 492, m_pos.y + 35, 0.0f, new Color(0, 0, 0), 10, 10, TextAnchor.UpperRight);
        ValteRio2DManager.drawText(m_friendData.end_login_time, m_pos.x + 490, m_pos.y + 34, 0.0f, new Color(1, 1, 1), 10, 10, TextAnchor.UpperRight);
        
        //レベル/絆
        for (int i = 0; i < 2; i++)
        {
            ValteRio2DManager.drawText((i == 0) ? m_friendData.level.ToString() : m_friendData.friend_num + "/" + m_friendData.friend_max, m_pos.x + 200 + i * 107, m_pos.y + 67, 0.0f, new Color(0, 0, 0), 12, 12, TextAnchor.UpperCenter);
            ValteRio2DManager.drawText((i == 0) ? m_friendData.level.ToString() : m_friendData.friend_num + "/" + m_friendData.friend_max, m_pos.x + 198 + i * 107, m_pos.y + 65, 0.0f, new Color(1, 1, 1), 12, 12, TextAnchor.UpperCenter);
        }

        //ログイン時間格納用
        string login = string.Empty;

        // Keeps only the characters '0' through '9' from time. Index 4 and the indices after it
        // are then read directly, so time must contain at least eight digits. For example,
        // "1234-56-78" reduces to "12345678", which gives month "56" and day "78".
        char check;
        string time = m_friendData.time;

        for (int i = 0; i < time.Length; i++)
        {
            check = time[i];

            if (0 <= check.CompareTo('0') && check.CompareTo('9') <= 0)
            {
                login += char.ToString(check);
            }
        }

        string month = login[4].ToString() + login[5].ToString();
        string day = login[6].ToString() + login[7].ToString();

        // The month/day is drawn with the same shadow pattern at x+450, near the right end of the
        // row.
        ValteRio2DManager.drawText(month + "/" + day, m_pos.x + 452, m_pos.y + 67, 0.0f, new Color(0, 0, 0), 12, 12, TextAnchor.UpperCenter);
        ValteRio2DManager.drawText(month + "/" + day, m_pos.x + 450, m_pos.y + 65, 0.0f, new Color(1, 1, 1), 12, 12, TextAnchor.UpperCenter);


    }

        /// <summary>
    /// 描画(ブラックリスト用)
    /// </summary>
    public void draw_black()
    {
        //背景
        m_base.Pos = new Vector3(m_pos.x, m_pos.y, -1f);
        // draw_black draws the same layout as draw, with no extra elements.
        m_base.draw();

        //プロフィール画像
        m_thumbnailObj.m_pos = new Vector2(m_pos.x + 18f, m_pos.y + 5f);
        m_thumbnailObj.draw();

        //プレイヤー名
        float width = ValteRio2DManager.getStringSafeSize_Width(m_friendData.name, 12, 385);
        ValteRio2DManager.drawText(m_friendData.name, m_pos.x + 112, m_pos.y + 14, 0.0f, new Color(0, 0, 0), width, 12, TextAnchor.UpperLeft);
        ValteRio2DManager.drawText(m_friendData.name, m_pos.x + 110, m_pos.y + 12, 0.0f, new Color(1, 1, 1), width, 12, TextAnchor.UpperLeft);

        //ログイン
        ValteRio2DManager.drawText(m_friendData.end_login_time, m_pos.x + 492, m_pos.y + 35, 0.0f, new Color(0, 0, 0), 10, 10, TextAnchor.UpperRight);
        ValteRio2DManager.drawText(m_friendData.end_login_time, m_pos.x + 490, m_pos.y + 34, 0.0f, new Color(1, 1, 1), 10, 10, TextAnchor.UpperRight);
        
        //レベル/絆
        for (int i = 0; i < 2; i++)
        {
            ValteRio2DManager.drawText((i == 0) ? m_friendData.level.ToString() : m_friendData.friend_num + "/" + m_friendData.friend_max, m_pos.x + 200 + i * 107, m_pos.y + 67, 0.0f, new Color(0, 0, 0), 12, 12, TextAnchor.UpperCenter);
            ValteRio2DManager.drawText((i == 0) ? m_friendData.level.ToString() : m_friendData.friend_num + "/" + m_friendData.friend_max, m_pos.x + 198 + i * 107, m_pos.y + 65, 0.0f, new Color(1, 1, 1), 12, 12, TextAnchor.UpperCenter);
        }


    }


    //トレード情報にアクセスしたときの描画
    public void draw_trade()
    {
        //背景
        m_base.Pos = new Vector3(m_pos.x, m_pos.y, -1f);
        // draw_trade draws the same layout as draw; any trade styling comes only from the
        // trade.bytes sequence chosen at creation.
        m_base.draw();

        //プロフィール画像
        m_thumbnailObj.m_pos = new Vector2(m_pos.x + 18f, m_pos.y + 5f);
        m_thumbnailObj.draw();

        //プレイヤー名
        float width = ValteRio2DManager.getStringSafeSize_Width(m_friendData.name, 12, 385);
        ValteRio2DManager.drawText(m_friendData.name, m_pos.x + 112, m_pos.y + 14, 0.0f, new Color(0, 0, 0), width, 12, TextAnchor.UpperLeft);
        ValteRio2DManager.drawText(m_friendData.name, m_pos.x + 110, m_pos.y + 12, 0.0f, new Color(1, 1, 1), width, 12, TextAnchor.UpperLeft);

        //ログイン
        ValteRio2DManager.drawText(m_friendData.end_login_time, m_pos.x + 492, m_pos.y + 35, 0.0f, new Color(0, 0, 0), 10, 10, TextAnchor.UpperRight);
        ValteRio2DManager.drawText(m_friendData.end_login_time, m_pos.x + 490, m_pos.y + 34, 0.0f, new Color(1, 1, 1), 10, 10, TextAnchor.UpperRight);
        
        //レベル/絆
        for (int i = 0; i < 2; i++)
        {
            ValteRio2DManager.drawText((i == 0) ? m_friendData.level.ToString() : m_friendData.friend_num + "/" + m_friendData.friend_max, m_pos.x + 200 + i * 107, m_pos.y + 67, 0.0f, new Color(0, 0, 0), 12, 12, TextAnchor.UpperCenter);
            ValteRio2DManager.drawText((i == 0) ? m_friendData.level.ToString() : m_friendData.friend_num + "/" + m_friendData.friend_max, m_pos.x + 198 + i * 107, m_pos.y + 65, 0.0f, new Color(1, 1, 1), 12, 12, TextAnchor.UpperCenter);
        }


    }



}

/// <summary>
/// フレンド情報表示用クラス
/// </summary>
public class FriendInfo
{
    public int user_id;           // ユーザID
    public string name;           // ユーザ名
    public int level;             // ユーザレベル
    public int class_level;       // クラスレベル
    public int friend_num;        // 絆ポイント
    public int friend_max;        // 絆ポイント上限
    public int leader_id;         // リーダーユニットID
    /// <summary>
    /// Set from login_time.ToString() when a time is present, and otherwise empty.
    /// </summary>
    public string login;          // 最終ログイン日時（一覧画面）
    public byte has_board_update; // 掲示板更新有無 0:無し 1:有り
    public string board_url;      // 掲示板URL
    public byte gj_info;          // 戦闘結果情報 0:なし 1:勝ち戦 2:負け戦
    /// <summary>
    /// createObject does not copy this from the server data; it sets it to empty. draw_notice needs
    /// it to hold at least eight digits.
    /// </summary>
    public string time;           // 絆リクエスト日時
    public byte trade_num;        // ステータス 0:通常 1:トレード申請中 2:トレード交渉中
    public byte comment_info;     // メールお知らせ 0:なし 1:あり
    /// <summary>
    /// Falls back to DateTime.Now when no time string was received.
    /// </summary>
    public DateTime login_time;   // 時間
    /// <summary>
    /// A relative label built by createObject and drawn by every card variant. It stays empty when
    /// no time is known.
    /// </summary>
    public string end_login_time = "";//表示用テキスト

    /// <summary> 
    /// コンストラクタ
    /// </summary>
    public FriendInfo()
    {
    }
    /// <summary>
    /// フレンドオブジェクト作成
    /// </summary>
    /// <returns></returns>
    public static FriendInfo createObject(friend_info d)
    {
        // Copies the profile fields from the server record one by one. time, trade_num and
        // comment_info are not taken from d and are set to defaults.
        FriendInfo f = new FriendInfo();

        f.user_id = d.user_id;
        f.name = d.name;
        f.level = d.level;
        f.class_level = d.class_level;
        f.friend_num = d.friend_num;
        f.friend_max = d.friend_max;
        f.leader_id = d.leader_id;
        f.has_board_update = d.has_board_update;
        f.board_url = d.board_url;
        f.gj_info = d.gj_info;

        f.time = "";
        f.trade_num = 0;
        f.comment_info = 0;


        // Treats both null and empty as missing. The method logs this, uses the current time and
        // leaves both text fields empty, so the card shows no login label.
        if (d.login_time == null || d.login_time == "")
        {
            ValteRioDebugLogSystem.debugLog("time no data");
            f.login_time = DateTime.Now;
            f.login = string.Empty;
            f.end_login_time = string.Empty;
        }
        else
        {
            // GameParameter.createTime turns the server's time string into a DateTime.
            f.login_time = GameParameter.createTime(d.login_time);//時間文字列型から、時間型に変換

            f.login = f.login_time.ToString();

            // The elapsed time is measured against the user data's clock, getTimeDate, rather than
            // against DateTime.Now.
            TimeSpan a = GlobalDatas.m_userdata.getTimeDate() - f.login_time;


            // More than 30 days (for example 45.2) gives the fixed over-a-month label. Anything up
            // to and including exactly 1.0 day gives the today label.
            if (a.TotalDays >30)
            {
                f.end_login_time = "１個月前以上";
            }
            else if (a.TotalDays<=1)
            {
                f.end_login_time = "今日";
            }
            else
            {
                
                // Values between those bounds are truncated and the suffix is added. For example,
                // 12.7 days gives "12" and 1.5 days gives "1", while exactly 30.0 days still falls
                // here and gives "30".
                f.end_login_time = ((int)a.TotalDays).ToString() + "日前";
            }
        }

        return f;

    }
}
