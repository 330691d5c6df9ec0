/*
 * Builds two scrollable menu windows for a raid boss screen: one lists bosses with thumbnails, HP
 * and an elapsed-time readout, and one lists participants under a count header. Each window owns a
 * ValteRioWindowFrame and hands it a main/draw callback pair that forwards to every row in its
 * list. Each row links its parts to its own root node through .root assignments made in init, so
 * moving that root moves the whole row. Each window recomputes its frame position from node.root
 * on every main call, so node.root must be set before the first main.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ValteRio;
using ValteRio.Math;
using Vector3 = ValteRio.Math.Vector3;

/// <summary>
/// レイドイベント情報表示ウィンドウ
/// </summary>
public class RaidBossInfoWindow
{
    /// <summary>
    /// Anchor for the window; init places the frame from this node's own pos, while main uses the
    /// position of its root instead.
    /// </summary>
    public ValteRio_Object node = new ValteRio_Object(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.0f);
    private ValteRioWindowFrame frame = new ValteRioWindowFrame();
    private List<RaidBossInfomationObject> list = new List<RaidBossInfomationObject>();
    public RaidBossInfoWindow()
    {
    }

    /// <summary>
    /// Builds one row per QuestInfoObject, stacking rows 100 units apart from y 20 at x -60; three
    /// entries put the rows at y 20, 120 and 220. Every row shares the same span delegate for its
    /// time readout, and an empty list gives a window with no rows.
    /// </summary>
    public static RaidBossInfoWindow createObject(List<QuestInfoObject> info , RaidBossInfomationObject.gettimeCall span)
    {
        RaidBossInfoWindow window = new RaidBossInfoWindow();
        int i = 20;
        for (int index=0;index<info.Count;index++)
        {
            window.list.Add(RaidBossInfomationObject.createObject(info[index].m_name, info[index].m_hp_now, info[index].m_hp_max, info[index].m_info.m_id,info[index].m_info.chara_id, info[index].m_level , span));
            window.list[index].RaidBossInfoObject.pos.set(-60.0f, i, 0.0f);
            i+=100;
        }

        // init must follow the loop because the frame's scroll height is sized from list.Count.
        window.init();
        return window;
    }

    public void init()
    {
        //レイドイベントウィンドウ
        frame.drawScrollBerHeight = true;
        frame.drawBackSprite = false;
        frame.drawScrollBerWidth = false;
        // Content height is 10 plus 100 per row, so three rows give 310 against a visible height
        // of 180, which the vertical scroll bar covers.
        frame.setWindowSize(590.0f, 180.0f, 590.0f , 10 + (list.Count)  * 100);
        frame.addObject(new ValteRioCallBackObject(frame_main, frame_draw));
        // The frame sits 50 right and 150 up from the node; main reapplies the same offset from
        // node.root's position.
        frame.m_pos.set(node.pos.x + 50.0f, node.pos.y + 150.0f, 0.0f);
    }

    //------------------------------------------------------------------------
    public void main(ValteRioInput input)
    {
        // node.root is dereferenced with no null check, so callers must parent the node before the
        // first call.
        Vector3 getp= node.root.getPos();
        frame.m_pos.set(getp.x + 50.0f, getp.y + 150.0f, 0.0f);
        frame.main(input);
    }

    //------------------------------------------------------------------------
    public void draw()
    {
        frame.draw();
    }

    //------------------------------------------------------------------------
    private int frame_main(ValteRioInput input)
    {//ウィンドウメイン
        // Each row's main passes null, not this input, on to its animated parts.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].main(input);
        }
        return 0;
    }

    //------------------------------------------------------------------------
    private void frame_draw(Vector3 s)
    {//ウィンドウ描画
        for (int i = 0; i < list.Count; i++)
        {
            list[i].draw();
        }
    }

}
/// <summary>
/// レイドイベント情報
/// </summary>
public class RaidBossInfomationObject{
    //敵ユニットレベル
    ThumbnailLevelObject  mslv;
    /// <summary>
    /// Both level badges are built from the same lv argument in createObject.
    /// </summary>
    ThumbnailLevelObject charalv;
    /// <summary>
    /// Supplies the TimeSpan shown by draw_time; when it is null no time is drawn.
    /// </summary>
    gettimeCall call;

    public ValteRio_Object RaidBossInfoObject = new ValteRio_Object(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.0f);
    public ValteRio_TextObject boss_name = new ValteRio_TextObject(new Vector3(130f, 10.29081f, 0f), new Vector3(1f, 1f, 1f), 0f, "boss name", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(10f, 10f), TextAnchor.MiddleCenter);
    public ValteRio_TextObject boss_hp = new ValteRio_TextObject(new Vector3(167.3222f, 38.14319f, 0f), new Vector3(1f, 1f, 1f), 0f, "999999999/999999999", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(8f, 8f), TextAnchor.MiddleCenter);
    public ValteRio_AnimeObject boss_base = new ValteRio_AnimeObject(new Vector3(128f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest_info.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), (short)25, 1f, true);
    public ValteRio_AnimeObject boss_status = new ValteRio_AnimeObject(new Vector3(318f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest_info.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), (short)27, 1f, true);
    public ValteRio_AnimeObject boss_icon = new ValteRio_AnimeObject(new Vector3(128f, -12f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest_info.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), (short)26, 1f, true);
    public ValteRio_AnimeObject boss_right = new ValteRio_AnimeObject(new Vector3(318f, 50f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest_info.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), (short)28, 1f, true);
    public ValteRio_AnimeObject boss_text= new ValteRio_AnimeObject(new Vector3(350f, 58f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest_info.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), (short)29, 1f, true);
    /// <summary>
    /// Width and x of this sprite are overwritten in createObject depending on the unit id.
    /// </summary>
    public ValteRio_Sprite boss_unit = new ValteRio_Sprite(new Vector3(65f, 20f, 0f), new Vector3(1f, 1f, 1f), 0f, "nopath", 60.0f, 60.0f, new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(1f, 1f), true);
    public ValteRio_Sprite boss_chara = new ValteRio_Sprite(new Vector3(125f, 20f, 0f), new Vector3(1f, 1f, 1f), 0f, "nopath", 60f, 60f, new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(1f, 1f), true);

    /// <summary>
    /// Used only to stamp digit and separator sequences for the time readout; init loads it from
    /// the same quest_info file the anime objects use.
    /// </summary>
    SpriteAnimeObject anim = new SpriteAnimeObject();

    public delegate TimeSpan gettimeCall();


    //キャラが有効か
    bool c_flag = true;
    
    //（ボス名，HP現在値，HP最大値，所持ユニットID，所持キャラID,ボスレベル，フェーズ開始のタイムスパン）
    public static RaidBossInfomationObject createObject(string name , int hp , int maxhp , int unit , int chara , int lv , gettimeCall s)
    {
        // Text and thumbnails are filled before init because init reads boss_unit.width and links
        // mslv and charalv, which are still null until the lines below run.
        RaidBossInfomationObject scene = new RaidBossInfomationObject();
        scene.boss_name.text = name;
        scene.boss_hp.text = hp + "/" + maxhp;

        // Ids at or above 30000000 use the unit thumbnail at width 60 and x 64; lower ids use the
        // ship thumbnail at width 120 and x 4. The width chosen here later sets the unit level
        // badge's x.
        if (unit >= 30000000)
        {
            scene.boss_unit.path = GameParameter.createUnitThumbnailPath(unit, false);
            scene.boss_unit.width = 60.0f;
            scene.boss_unit.pos.x = 64.0f;
        }
        else
        {
            scene.boss_unit.path = GameParameter.createShipThumbnailPath(unit, false);
            scene.boss_unit.width = 120.0f;
            scene.boss_unit.pos.x = 4.0f;
        }

        scene.boss_chara.path = GameParameter.createCharaThumbnailPath(chara,false,false);
        scene.mslv = ThumbnailLevelObject.createObject(lv);
        scene.charalv = ThumbnailLevelObject.createObject(lv);

        // A character id of 0 hides the character thumbnail and its level badge in draw.
        scene.c_flag = chara != 0;
        scene.call = s;
        scene.init();

        return scene;
    }

    /// <summary>
    /// Links every part to its parent and places the level badges; createObject runs it once, after
    /// the thumbnails and level objects exist.
    /// </summary>
    public void init()
    {
        //親子関係をつける
        boss_name.root    = boss_status;
        boss_hp.root      = boss_status;
        // The base, status, icon, right and text panels hang off RaidBossInfoObject, so setting
        // that node's pos in the window moves the whole row; name and HP text follow the status
        // panel, and both thumbnails follow the base.
        boss_base.root    = RaidBossInfoObject; 
        boss_status.root  = RaidBossInfoObject;
        boss_icon.root    = RaidBossInfoObject; 
        boss_right.root   = RaidBossInfoObject;
        boss_text.root    = RaidBossInfoObject;
        boss_unit.root    = boss_base;
        boss_chara.root   = boss_base;
        // Each level badge follows its own thumbnail sprite.
        mslv.ThumbnailLevel.root = boss_unit;
        charalv.ThumbnailLevel.root = boss_chara;

        //レベルの配置
        mslv.ThumbnailLevel.pos.x = boss_unit.width * 0.5f;
        // The unit badge sits at half the thumbnail width, 30 for a 60-wide unit or 60 for a
        // 120-wide ship; the character badge uses a fixed 30 because its sprite is always 60 wide.
        charalv.ThumbnailLevel.pos.x = 30.0f;
        mslv.ThumbnailLevel.pos.y = 42.0f;
        charalv.ThumbnailLevel.pos.y = 42.0f;

        // Sequence 0 is selected and stepped once here; draw_number later picks a sequence
        // explicitly for each glyph.
        anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest_info.bytes");
        //通常状態
        anim.ChangeSeq(0);
        //アニメーション更新
        anim.Update();




        // The font width is recomputed from the name text with 250 passed as the width bound; the
        // height is left unchanged.
        boss_name.font.x = ValteRio2DManager.getStringSafeSize_Width(boss_name.text, boss_name.font.x, 250.0f);
        boss_name.font.y = boss_name.font.y;

    }

    /// <summary>
    /// Input is not used; each animated panel is stepped with null.
    /// </summary>
    public void main(ValteRioInput input)
    {
        boss_base.main(null);
        boss_status.main(null);
        boss_icon.main(null);
        boss_right.main(null);
        boss_text.main(null);
    }

    /// <summary>
    /// The character thumbnail and its badge are drawn only when c_flag is set; the unit thumbnail,
    /// its level badge and the time readout are drawn every time.
    /// </summary>
    public void draw()
    {
        boss_name.draw();
        boss_hp.draw();
        boss_base.draw();
        boss_status.draw();
        boss_icon.draw();
        boss_right.draw();
        boss_text.draw();
        boss_unit.draw();

        if (c_flag)//キャラ情報
        {
            boss_chara.draw();
            charalv.draw();
        }
        mslv.draw();
        draw_time();
    }



    /// <summary>
    ///経過時間の描画
    /// </summary>
    private void draw_time()
    {
        // Rows created without a delegate show no time.
        if(call == null)
            return;

        // The delegate is called on every draw, so the readout reflects the current span each
        // time.
        TimeSpan ti = call();
        // Seconds, minutes and hours are split into tens and ones digits; TimeSpan components run
        // 0-59 and 0-23, so whole days do not appear in the readout.
        Int16 second_1 = (Int16)(ti.Seconds % 10);
        Int16 second_10 = (Int16)(ti.Seconds % 100 / 10);
        Int16 min_1 = (Int16)(ti.Minutes % 10);
        Int16 min_10 = (Int16)(ti.Minutes % 100 / 10);
        Int16 h_1 = (Int16)(ti.Hours % 10);
        Int16 h_10 = (Int16)(ti.Hours % 100 / 10);
        float x = 120;

        // The hours tens digit is drawn only when nonzero, which shifts every later glyph 10 units
        // right. Example: 1:05:09 draws 1 at x 120, a separator at 130, 0 and 5 at 140 and 150, a
        // separator at 160, and 0 and 9 at 170 and 180.
        if (h_10 != 0)
        {
            draw_number(h_10, x , 10);
            x += 10;
        }
        draw_number(h_1, x , 10 );
        x += 10;
        // Value 10 becomes sequence 40 in draw_number and is drawn at y 12, 2 units lower than the
        // digits, as the separator.
        draw_number(10  , x , 12);
        x += 10;
        draw_number(min_10, x , 10 );
        x += 10;
        draw_number(min_1, x , 10 );
        x += 10;
        draw_number(10  , x  ,12);
        x += 10;
        draw_number(second_10, x , 10 );
        x += 10;
        draw_number(second_1, x , 10 );
        x += 10;
    }

    /// <summary>
    ///　数字アニメーションを座標を指定して再生
    /// </summary>
    private void draw_number( int p , float x , float y)
    {
        // Digit p selects sequence p + 30, placed relative to boss_right's current position so the
        // readout follows the row.
        anim.drawSetSequenceAndTime((Int16)(p + 30), 0.0f, Matrix44.createTranslate(boss_right.getPos() + new Vector3(x, y, 0.0f)));
    }
}


/// <summary>
/// 参加者情報
/// </summary>
public class RaidBoss_ParticipationObject
{
    //---------------------------------------------------------------------------------
    public ValteRio_Object ParticipationPlayerInfo = new ValteRio_Object(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.0f);

    public ValteRio_TextObject id       = new ValteRio_TextObject(new Vector3(440, 14, 0), new Vector3(1f, 1f, 1f), 0f, "00000000", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(10f, 10f), TextAnchor.MiddleRight);
    public ValteRio_TextObject a_num    = new ValteRio_TextObject(new Vector3(82, 39, 0), new Vector3(1f, 1f, 1f), 0f, "9999", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(8f, 8f), TextAnchor.MiddleLeft);
    public ValteRio_TextObject b_num    = new ValteRio_TextObject(new Vector3(308.1137f, 39, 0), new Vector3(1f, 1f, 1f), 0f, "9999", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(8f, 8f), TextAnchor.MiddleLeft);
    public ValteRio_TextObject name     = new ValteRio_TextObject(new Vector3(275, 14, 0), new Vector3(1f, 1f, 1f), 0f, "使用者名稱", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(10f, 10f), TextAnchor.MiddleRight);
    public ValteRio_AnimeObject m_base  = new ValteRio_AnimeObject(new Vector3(0f, 0f, 0.0f), new Vector3(0.8f, 0.8f, 1f), 0.0f, "menu/data/anim/quest_info.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), (short)7, 1f, true);
    public ValteRio_AnimeObject user_base    = new ValteRio_AnimeObject(new Vector3(75, 10, 0.0f), new Vector3(1f, 1f, 1f), 0.0f, "menu/data/anim/quest_info.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), (short)8, 1f, true);
    public ValteRio_Sprite unit = new ValteRio_Sprite(new Vector3(-66f, -5f, 0f), new Vector3(1f, 1f, 1f), 0f, "nopath", 60, 60, new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(1f, 1f), true);
    //---------------------------------------------------------------------------------

    public void init()
    {
        //親子関係をつける
        id.root     = user_base;
        a_num.root  = user_base;
        b_num.root  = user_base;
        name.root = user_base;
        // m_base and user_base hang off the row root; the texts and the unit sprite follow
        // user_base.
        m_base.root = ParticipationPlayerInfo;
        user_base.root = ParticipationPlayerInfo;
        unit.root = user_base;  
    }

    /// <summary>
    /// Only the two animated panels are stepped, with null input.
    /// </summary>
    public void main(ValteRioInput input)
    {
        m_base.main(null);
        user_base.main(null);
     
    }


    public void draw()
    {
        id.draw();
        a_num.draw();
        b_num.draw();
        name.draw();
        m_base.draw();
        user_base.draw();
        unit.draw();
    }

    /// <summary>
    /// Argument b goes to b_num and a goes to a_num. Calling init before the texts are set is
    /// harmless because init only sets parent links.
    /// </summary>
    public static RaidBoss_ParticipationObject createObject(int id,string name , int b , int a , int unitID)
    {
        RaidBoss_ParticipationObject scene = new RaidBoss_ParticipationObject();
        scene.init();
        scene.id.text = id.ToString();
        scene.name.text = name;
        scene.a_num.text = a.ToString();
        scene.b_num.text = b.ToString();

        //ユニットID
        scene.unit.path = GameParameter.createUnitThumbnailPath(unitID);
        
        return scene;
    }  
   
}


/// <summary>
/// 参加者情報ウィンドウ
/// </summary>
public class RaidBoss_ParticipationWindow
{
    public ValteRio_Object node = new ValteRio_Object(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.0f);
    private ValteRioWindowFrame frame = new ValteRioWindowFrame();
    //ステータス情報オブジェクト群
    List<RaidBoss_ParticipationObject> list = new List<RaidBoss_ParticipationObject>();
    SpriteAnimeObject anim = new SpriteAnimeObject();

    public RaidBoss_ParticipationWindow()
    {
    }

    /// <summary>
    /// Rows are added in the order given, then init sizes the frame from their count.
    /// </summary>
    public static RaidBoss_ParticipationWindow createObject(params RaidBoss_ParticipationObject[] p)
    {
        RaidBoss_ParticipationWindow window = new RaidBoss_ParticipationWindow();
        window.list.AddRange(p);

        window.init();
        
        return window;
    }

    public void init()
    {
        //フレーム
        frame.drawScrollBerHeight = true;
        frame.drawBackSprite = false;
        frame.drawScrollBerWidth = false;
        // getHeight returns 30 for the header plus 80 per row, so four rows give 350.
        frame.setWindowSize(570.0f, 180.0f, 570.0f , getHeight());
        frame.addObject(new ValteRioCallBackObject(frame_main, frame_draw));
        // This window's anim draws the header sequences and the count digits in frame_draw.
        anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest_info.bytes");
        //通常状態
        anim.ChangeSeq(0);
        //アニメーション更新
        anim.Update();
        // The offset is 70 right and 150 up, 20 further right than the boss window; main reapplies
        // it from node.root.
        frame.m_pos.set(node.pos.x + 70.0f, node.pos.y + 150.0f, 0.0f);
    }

    //------------------------------------------------------------------------
    public void main(ValteRioInput input)
    {
        // node.root must be assigned before the first call.
        Vector3 getp = node.root.getPos();
        frame.m_pos.set(getp.x + 70.0f, getp.y + 150.0f, 0.0f);
        frame.main(input);
    }

    //------------------------------------------------------------------------
    public void draw()
    {
        frame.draw();
    }

    //------------------------------------------------------------------------
    private int frame_main(ValteRioInput input)
    {//ウィンドウメイン

        for (int i = 0; i < list.Count; i++)
        {
            list[i].main(input);
        }
        return 0;
    }
    private float getHeight()
    {//スクロール高さ取得
        float h = 0;
        h += 30.0f;
        for (int i = 0; i < list.Count; i++)
        {
            h += 80.0f;
        }
        return h;
    }

    //------------------------------------------------------------------------
    private void frame_draw(Vector3 s)
    {//ウィンドウ描画
        // Header sequence 11 goes at the top with the row count beside it at x 80, then rows
        // follow from y 30 in 80-unit steps. Row y is rewritten on every draw, so any y set
        // elsewhere is replaced; x is left as it is.
        float new_y = 0;
        draw_anim(11, 0,new_y);
        //エリア配置数を描画
        drawNumbers(list.Count, 80, new_y + 2);

        new_y += 30.0f;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].ParticipationPlayerInfo.pos.y = new_y;
            list[i].draw();
            new_y += 80.0f;
        }
    }

    /// <summary>
    /// Collects decimal digits least significant first as sequence index digit + 12, then draws
    /// them in reverse. Example: 305 gives [17, 12, 15], drawn as 15, 12, 17 for 3, 0, 5. Zero
    /// gives the single index 12, and a negative number yields no digits.
    /// </summary>
    public void drawNumbers(int number , float x , float y)
    {//数字描画
        System.Collections.Generic.List<Int16> number_art = new System.Collections.Generic.List<Int16>();
        int count = 1;
        if (number == 0)
        {
            number_art.Add(12);
        }
        else
        {
            while (true)
            {
                if (number < count)
                    break;

                int putNum = (number % (count * 10)) / count;
                number_art.Add((Int16)(putNum + 12));

                count *= 10;
            }
        }

        int cou = 0;

        // Sequence 23 opens at x, digits follow 12 apart from x + 10, then 22 comes after the last
        // digit and 24 comes 18 units later. One digit at x 80 gives 23 at 80, the digit at 90, 22
        // at 102 and 24 at 120.
        draw_anim(23, x, y);
        cou += 10;
        for (int i = number_art.Count - 1; i >= 0; i--)
        {
            draw_anim((Int16)number_art[i], x + cou, y);
            cou += 12;
        }
        draw_anim(22, x + cou, y);
        cou += 18;
        draw_anim(24, x + cou, y);
        cou += 10;
    }



    // 指定したアニメーション番号を指定座標に描画する
    private void draw_anim(Int16 index , float x , float y)
    {
        // The position is passed as a bare translation, with no node offset added.
        anim.drawSetSequenceAndTime((Int16)index, 0.0f, Matrix44.createTranslate(x, y, 0.0f));
    }
 }
