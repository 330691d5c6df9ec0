/*
 * Builds and drives three menu-screen pieces. The first is an operator portrait that slides and
 * fades in, with a timed speech bubble that shows a random line from that operator's list, a fixed
 * notice, or the time left until mission EN fully recovers. The second is a present box that drops
 * into place and plays an opening animation when tapped. The third is a sub-scene that adds a home
 * base popup and pops itself once every object has ended. Each object is made by create() and then
 * has main() and draw() called every frame. endMode(), reset() and isEndCheck() run the exit and
 * re-entry transitions through the flags of its animation objects. Bubble content reads shared
 * state from GlobalDatas.m_userdata, LocalSaveData and DataBaseOperator.
 */
using System;


using UnityEngine;
using Vector3 = ValteRio.Math.Vector3;
using Matrix44 = ValteRio.Math.Matrix44;

/// <summary>
/// オペレーター吹き出しオブジェクト.
/// </summary>
public class BaseTopOperatorObject
{
    //--------------------.
    private const int SERIF_TIME = 300;
    /// <summary>
    /// Frames the bubble stays visible: restart and touchStart set it to SERIF_TIME, draw
    /// decrements it once per call, and the bubble and its text are drawn only while it is above
    /// zero.
    /// </summary>
    private int m_serif_time = 0;

    /// <summary>
    /// Selects the bubble content in draw: 0 means nothing has been chosen yet, 1 is the EN
    /// recovery message, 98 and 99 are fixed notices, and any other value indexes the operator's
    /// line list at m_isSerif - 2.
    /// </summary>
    private byte m_isSerif = 0;
    private bool m_isSerif_flag = false;

    //切り替えアニメーション.
    private bool isEnd = false;

    //移動のアニメ.
    private ValteRio_AnimeObject MoveBase = null;
    /// <summary>
    /// Moves MoveBase.pos from x -720 to 0 across keys 0 to 30; draw adds that x to the portrait
    /// position, so the portrait slides in from the left.
    /// </summary>
    private ValteRio_TransAnimeObject MoveBaseAnim = null;

    //透明度の.
    private ValteRio_AnimeObject AlphaBase = null;
    /// <summary>
    /// Moves AlphaBase.pos.x from 0 to 1; draw uses that x as the alpha of the portrait, the bubble
    /// and every text piece, so they fade in together.
    /// </summary>
    private ValteRio_TransAnimeObject AlphaBaseAnim = null;

    /// <summary>
    /// Touch area over the portrait that main uses to pick a new line on tap-up.
    /// </summary>
    private ValteRioTouchButton m_ope_touch = new ValteRioTouchButton();

    //吹き出し本体.
    private SpriteAnimeObject m_serif_base = new SpriteAnimeObject();

    /// <summary>
    /// 生成.
    /// </summary>
    public static BaseTopOperatorObject create()
    {
        BaseTopOperatorObject ret = new BaseTopOperatorObject();

        //吹き出し本体作る.
        ret.m_serif_base = new SpriteAnimeObject();
        ret.m_serif_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main2.bytes");
        // Sequence 15 of the loaded animation is the bubble frame drawn behind the text.
        ret.m_serif_base.ChangeSeq(15);

        //オペレータータッチ用のテキスト.
        ret.m_ope_touch = new ValteRioTouchButton();
        // No sprite is passed, so the button only acts as a 250 by 260 hit area placed at (240,
        // 100).
        ret.m_ope_touch.setSpriteAnime(null, 0, 0, false, true);
        ret.m_ope_touch.Width = 250;
        ret.m_ope_touch.Height = 260;
        ret.m_ope_touch.Pos = new UnityEngine.Vector3(240, 100, 0);
        ret.m_ope_touch.m_touchSe = 1;

        //移動のアニメーション(IN用).
        ret.MoveBase = new ValteRio_AnimeObject(new Vector3(-720, 480, 0), new Vector3(1, 1, 1), 0, string.Empty, new Color(1, 1, 1, 1), 0, 1, true);
        ret.MoveBaseAnim = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1f, ret.MoveBase
            , 0, new float[] { 0, 30 }, new UnityEngine.Vector3[] { new UnityEngine.Vector3(-720, 480, 0), new UnityEngine.Vector3(0, 480, 0) });

        //透明度のアニメーション(IN用).
        ret.AlphaBase = new ValteRio_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, string.Empty, new Color(1, 1, 1, 1), 0, 1, true);
        ret.AlphaBaseAnim = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1f, ret.AlphaBase
            , 0, new float[] { 0, 30 }, new UnityEngine.Vector3[] { new UnityEngine.Vector3(0, 0, 0), new UnityEngine.Vector3(1, 0, 0) });

        return ret;
    }

    /// <summary>
    /// スタート時の動き.
    /// </summary>
    public void restart()
    {
        // The random roll is shifted up by 1, so the value 1 selects the EN message and values
        // from 2 upward select entries m_isSerif - 2 in the operator's list.
        m_isSerif = (byte)(GameParameter.getRandum(DataBaseOperator.getInfo(LocalSaveData.operator_id).m_serifList.Count + 1) + 1);

        // The missing EN times 3 is the number of minutes draw shows. When it is 0, EN is already
        // full and the recovery message has nothing to say, so the first list line is used
        // instead.
        if (m_isSerif == 1 && (int)(GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3 == 0)
        {
            m_isSerif = 2;
        }

        // A result of exactly 11 is lowered by a second roll plus 1, which moves it onto a smaller
        // value.
        if (m_isSerif == 11)
            m_isSerif -= (byte)(GameParameter.getRandum(5) + 1);

        // Starting the countdown makes draw show the bubble for SERIF_TIME (300) draw calls.
        m_serif_time = SERIF_TIME;
        m_isSerif_flag = true;
    }

    /// <summary>
    /// Same selection as restart without the remapping of 11. main calls it when the portrait is
    /// tapped after the intro.
    /// </summary>
    public void touchStart()
    {
        m_isSerif = (byte)(GameParameter.getRandum(DataBaseOperator.getInfo(LocalSaveData.operator_id).m_serifList.Count + 1) + 1);

        if (m_isSerif == 1 && (int)(GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3 == 0)
        {
            m_isSerif = 2;
        }

        m_serif_time = SERIF_TIME;
        m_isSerif_flag = true;
    }


    /// <summary>
    /// main処理.
    /// </summary>
    /// <param name="input">The input.</param>
    public void main(ValteRioInput input)
    {
        // Both animations advance every frame. Tap input is only checked once either one reports
        // that it has ended.
        MoveBaseAnim.update();
        AlphaBaseAnim.update();

        //入りが終わった.
        if (MoveBaseAnim.isEnd() == true || AlphaBaseAnim.isEnd() == true)
        {
            MoveBaseAnim.mode = (int)ValteRio_Animetion.PlayType.Revers;
            MoveBaseAnim.mode = (int)ValteRio_Animetion.PlayType.Revers;

            // Once endMode has set isEnd, taps are ignored so no new line starts while the
            // portrait is leaving.
            if (isEnd == false)
            {
                if (m_ope_touch.isTouchUp(input) == true)
                {
                    touchStart();
                }
            }
        }
    }

    /// <summary>
    /// 抜ける用の設定.
    /// </summary>
    public void endMode()
    {
        // Both animations switch to reverse and have end cleared so they play back: the portrait
        // slides out to -720 and fades to 0. isEndCheck then waits for both to finish.
        MoveBaseAnim.mode = (int)ValteRio_Animetion.PlayType.Revers;
        MoveBaseAnim.end = false;

        AlphaBaseAnim.mode = (int)ValteRio_Animetion.PlayType.Revers;
        AlphaBaseAnim.end = false;

        isEnd = true;
    }

    /// <summary>
    /// 描画.
    /// </summary>
    public void draw()
    {
        // The countdown only runs after a line has been chosen. It is clamped at 0 so the bubble
        // stays hidden afterwards.
        if (m_isSerif != 0)
        {
            m_serif_time--;
            if (m_serif_time < 0)
            {
                m_serif_time = 0;
                m_isSerif_flag = false;
            }
        }

        int index = LocalSaveData.getOperator();

        // Operator 19 uses base x 231.2 instead of 191.2, which shifts it 40 units right. Both
        // cases scale by 1.35 and add the slide offset.
        if (index == 19)
        {
            ValteRio2DManager.drawSprite(GameParameter.createOperatorPath(19), 0, -132 - 140, 256, 0, 0,
                                     Matrix44.createScale(1.35f, 1.35f, 1f)
                                   * Matrix44.createTranslate(231.2f + MoveBase.pos.x, 480, 0),
                                     0.5f, 0.5f, 0.5f, AlphaBase.pos.x, 0, 0, 1, 1, false, false);
        }
        else
        {
            ValteRio2DManager.drawSprite(GameParameter.createOperatorPath(LocalSaveData.getOperator()), 0, -132 - 140, 256, 0, 0,
                                     Matrix44.createScale(1.35f, 1.35f, 1f)
                                   * Matrix44.createTranslate(191.2f + MoveBase.pos.x, 480, 0),
                                     0.5f, 0.5f, 0.5f, AlphaBase.pos.x, 0, 0, 1, 1, false, false);
        }

        if (m_serif_time > 0)
        {
            m_serif_base.m_pos.Set(0, 0, 0);
            m_serif_base.color.set(1f, 1f, 1f, AlphaBase.pos.x);
            m_serif_base.Update();
            m_serif_base.Draw();

            if (m_isSerif == 1)
            {
                int mh = 0, mm = 0;
                // Missing EN times 3, truncated to whole minutes. For example, maxEN 80 and
                // LoaclPoint 35 give 45 * 3 = 135.
                int enmax = (int)(GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3;

                // From 60 up the value is split into hours and minutes, so 135 gives mh 2, mm 15
                // and the text "02時間15分". Below 60 only minutes are shown, for example "45分".
                if (enmax >= 60)
                {
                    mh = (int)((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3f) / 60;
                    mm = (int)((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3f) - 60 * mh;

                    ValteRio2DManager.drawText(338, 270, 0, TextAnchor.UpperCenter, new ValteRioFontSystem.ValteRioStringData[] {
                        ValteRioFontSystem.ValteRioStringData.createObject("任務ＥＮ的全部回復為止\n約", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x)),
                        ValteRioFontSystem.ValteRioStringData.createObject(String.Format("{0:00}", mh) + "時間" + String.Format("{0:00}", mm) + "分", 1.1f, new Color(1, 0, 0, AlphaBase.pos.x)),
                        ValteRioFontSystem.ValteRioStringData.createObject("。", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x))});
                }
                else
                {
                    ValteRio2DManager.drawText(338, 270, 0, TextAnchor.UpperCenter, new ValteRioFontSystem.ValteRioStringData[] {
                        ValteRioFontSystem.ValteRioStringData.createObject("任務ＥＮ的全部回復為止\n約", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x)),
                        ValteRioFontSystem.ValteRioStringData.createObject(String.Format("{0:00}", enmax) + "分", 1.1f, new Color(1, 0, 0, AlphaBase.pos.x)),
                        ValteRioFontSystem.ValteRioStringData.createObject("。", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x))});
                }
            }
            else
            {   //テキスト.
                string text = string.Empty;

                // This branch does not handle 1, so 0 is raised to 2 to keep the list index
                // m_isSerif - 2 from going negative.
                if (m_isSerif <= 1)
                    m_isSerif = 2;

                // In-range values take their line from the list. Out-of-range values are checked
                // against the two fixed notices next.
                if (m_isSerif - 2 < DataBaseOperator.getInfo(LocalSaveData.operator_id).m_serifList.Count)
                {
                    text = DataBaseOperator.getInfo(LocalSaveData.operator_id).m_serifList[m_isSerif - 2];
                }
                //98.
                else if (m_isSerif == 98)
                {
                    text = "有新的競標喔";
                }
                //99.
                else if (m_isSerif == 99)
                {
                    text = "在自由市場的販售品已經賣出囉";
                }
                else if (DataBaseOperator.getInfo(LocalSaveData.operator_id).m_serifList.Count != 0)
                {
                    m_isSerif = 2;
                    text = DataBaseOperator.getInfo(LocalSaveData.operator_id).m_serifList[m_isSerif - 2];
                }
                else
                {
                    // With an empty list the EN message is shown instead. Storing 1 makes later
                    // frames use the EN branch above, and text stays empty, so the plain draw
                    // below shows nothing.
                    m_isSerif = 1;
                    int mh = 0, mm = 0;
                    int enmax = (int)(GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3;

                    if (enmax >= 60)
                    {
                        mh = (int)((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3f) / 60;
                        mm = (int)((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3f) - 60 * mh;

                        ValteRio2DManager.drawText(338, 270, 0, TextAnchor.MiddleCenter, new ValteRioFontSystem.ValteRioStringData[] {
                            ValteRioFontSystem.ValteRioStringData.createObject("任務ＥＮ的全部回復為止\n約", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x)),
                            ValteRioFontSystem.ValteRioStringData.createObject(String.Format("{0:00}", mh) + "時間" + String.Format("{0:00}", mm) + "分", 1.1f, new Color(1, 0, 0, AlphaBase.pos.x)),
                            ValteRioFontSystem.ValteRioStringData.createObject("。", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x))});
                    }
                    else
                    {
                        ValteRio2DManager.drawText(338, 270, 0, TextAnchor.MiddleCenter, new ValteRioFontSystem.ValteRioStringData[] {
                            ValteRioFontSystem.ValteRioStringData.createObject("任務ＥＮ的全部回復為止\n約", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x)),
                            ValteRioFontSystem.ValteRioStringData.createObject(String.Format("{0:00}", enmax) + "分", 1.2f, new Color(1, 0, 0, AlphaBase.pos.x)),
                            ValteRioFontSystem.ValteRioStringData.createObject("。", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x))});
                    }
                }

                if (text.Split('\n').Length == 1)
                {
                    // Each line-count case asks for a font size that fits the text within width
                    // 460, starting from size 10, and draws it centred under (338, 270).
                    float size = ValteRio2DManager.getStringSafeSize_Width(text, 10, 460);
                    ValteRio2DManager.drawText(text, 338, 270, 0, new Color(1, 1, 1, AlphaBase.pos.x), size, 10, TextAnchor.UpperCenter);
                }
                else if (text.Split('\n').Length == 2)
                {
                    float size = ValteRio2DManager.getStringSafeSize_Width(text, 10, 460);
                    ValteRio2DManager.drawText(text, 338, 270, 0, new Color(1, 1, 1, AlphaBase.pos.x), size, 10, TextAnchor.UpperCenter);
                }
                else
                {
                    float size = ValteRio2DManager.getStringSafeSize_Width(text, 10, 460);

                    ValteRio2DManager.drawText(text, 338, 270, 0, new Color(1, 1, 1, AlphaBase.pos.x), size, 10, TextAnchor.UpperCenter);
                }
            }
        }
    }

    /// <summary>
    /// リセット.
    /// </summary>
    public void reset()
    {
        // Restores forward playback and clears end so the slide and fade-in replay from the start,
        // and clears isEnd so taps are accepted again.
        isEnd = false;

        MoveBaseAnim.mode = (int)ValteRio_Animetion.PlayType.Normal;
        MoveBaseAnim.end = false;
        AlphaBaseAnim.mode = (int)ValteRio_Animetion.PlayType.Normal;
        AlphaBaseAnim.end = false;
    }

    /// <summary>
    /// 切り替え終了.
    /// </summary>
    /// <returns></returns>
    public bool isEndCheck()
    {
        // This returns true only after endMode has run and both reversed animations have reported
        // end.
        if (isEnd == false)
        {
            return false;
        }

        if (MoveBaseAnim.end == false || AlphaBaseAnim.end == false)
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// ハローボックスオブジェクト.
/// </summary>
public class HaloBoxObject
{
    //--------------------.

    //移動のアニメ.
    private ValteRio_AnimeObject MoveBase = null;
    /// <summary>
    /// Moves MoveBase.pos from x 0 to 720. draw copies that position into the global draw offset,
    /// so the box is pushed right as the animation advances.
    /// </summary>
    private ValteRio_TransAnimeObject MoveBaseAnim = null;

    protected ValteRioTouchButton m_presentBox;
    /// <summary>
    /// Box state: 1 is dropping, 2 is waiting for a tap, and 3 is opening.
    /// </summary>
    private byte m_present_control = 0;

    /// <summary>
    /// 生成.
    /// </summary>
    public static HaloBoxObject create()
    {
        HaloBoxObject ret = new HaloBoxObject();

        SpriteAnimeObject prBox = new SpriteAnimeObject();
        prBox.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/box.bytes");
        prBox.ChangeSeq(0);

        ret.m_presentBox = new ValteRioTouchButton();
        ret.m_presentBox.setSpriteAnime(prBox, 0, 0, false, false);
        // The same frame index is used whether or not the box is touched, so a touch does not
        // change its look.
        ret.m_presentBox.onTouchIndex = ret.m_presentBox.noTouchIndex = 0;
        ret.m_presentBox.Width = ret.m_presentBox.Height = 120f;
        ret.m_presentBox.base_x = 0.5f;
        ret.m_presentBox.base_y = 1;
        ret.m_presentBox.Pos.Set(530, 0, -100);
        // The starting y of 0 is where the drop in main begins. main resets x to 560 on its first
        // step.
        ret.m_presentBox.m_touchSe = 37;

        ret.m_present_control = 1;

        //移動のアニメーション(IN用).
        ret.MoveBase = new ValteRio_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, string.Empty, new Color(1, 1, 1, 1), 0, 1, true);
        ret.MoveBaseAnim = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1f, ret.MoveBase
            , 0, new float[] { 0, 30 }, new UnityEngine.Vector3[] { new UnityEngine.Vector3(0, 0, 0), new UnityEngine.Vector3(720, 0, 0) });
        // Marking the animation as already ended lets main start the drop at once without a
        // slide-in. Because mode is Normal, isEndCheck also returns true right after create.
        ret.MoveBaseAnim.end = true;

        return ret;
    }


    /// <summary>
    /// main処理.
    /// </summary>
    /// <param name="input">The input.</param>
    public void main(ValteRioInput input)
    {
        MoveBaseAnim.update();

        //入りが終わった.
        if (MoveBaseAnim.isEnd() == true)
        {
            if (m_presentBox != null)
            {
                if (m_present_control == 1)
                {
                    // The box moves 10 units per frame. From y 0 it first passes 230 on the 24th
                    // frame (y 240), is then clamped to 230, and switches to the landed sequence
                    // 1.
                    m_presentBox.Pos.Set(560, m_presentBox.Pos.y + 10, -100);
                    if (m_presentBox.Pos.y > 230)
                    {
                        m_presentBox.Pos.Set(560, 230, -100);
                        m_presentBox.m_object.ChangeSeq(1);
                        m_presentBox.m_object.Update();
                        m_present_control = 2;
                    }
                }
                else if (m_present_control == 2)
                {
                    // A tap-up starts opening sequence 2. isEnd and isWait then follow that
                    // sequence until it finishes.
                    if (m_presentBox.isTouchUp(input) == true)
                    {
                        m_presentBox.m_object.ChangeSeq(2);
                        m_presentBox.m_object.Update();
                        m_present_control = 3;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 描画.
    /// </summary>
    public void draw()
    {
        // The draw offset is global to all 2D drawing, so it is saved here and restored at the
        // end, leaving other objects unshifted.
        Vector3 tmpPos = new Vector3(ValteRio2DManager.m_drawOffset);

        //広い画面居補正している.
        if (m_present_control != 3)
        {
            // The slide offset applies only until the box is opened. In state 3 the box is drawn
            // without the slide offset.
            ValteRio2DManager.m_drawOffset = MoveBase.pos;
        }

        //プレゼント箱を表示する.
        if (m_presentBox != null)
        {
            // Sprites already queued are flushed first, so turning depth testing off affects only
            // the box.
            ValteRio2DManager.sendBuffer();
            ValteRio2DManager.setDepthEnable(false);
            m_presentBox.draw();
            ValteRio2DManager.setDepthEnable(true);
        }

        ValteRio2DManager.m_drawOffset = tmpPos;
    }

    /// <summary>
    /// ボックスを開けた.
    /// </summary>
    public bool isEnd()
    {
        // True once the box has been tapped and its opening sequence has finished. isWait covers
        // the time that sequence is still playing.
        if (m_present_control == 3 && m_presentBox.m_object.isEnd() == true)
        {
            return true;
        }

        return false;
    }

    public bool isWait()
    {
        if (m_present_control == 3 && m_presentBox.m_object.isEnd() == false)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 抜ける用の設定.
    /// </summary>
    public void endMode()
    {
        // Playing forward slides the box out to x 720. reset plays the same animation in reverse
        // to bring it back.
        MoveBaseAnim.mode = (int)ValteRio_Animetion.PlayType.Normal;
        MoveBaseAnim.end = false; ;
    }

    /// <summary>
    /// 切り替え終了.
    /// </summary>
    /// <returns></returns>
    public bool isEndCheck()
    {
        bool flg = true;

        // Finished means forward playback has completed, which is the state endMode produces.
        if (MoveBaseAnim.mode == (int)ValteRio_Animetion.PlayType.Normal
            && MoveBaseAnim.end == flg)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// リセット.
    /// </summary>
    public void reset()
    {
        MoveBaseAnim.mode = (int)ValteRio_Animetion.PlayType.Revers;
        MoveBaseAnim.end = false;
    }
}


/// <summary>
/// ホームベース選択UI.
/// </summary>
public class HomebaseListScene : MenuScene.MenuSubScene
{
    /// <summary>
    /// Makes sure the popup is added only once, on the first main call.
    /// </summary>
    bool iscreated = false;

    /// <summary>
    /// Init this instance.
    /// </summary>
    public override void init()
    {
        MenuScene.m_instance.on_menu = true;
    }

    /// <summary>
    /// Restart this instance.
    /// </summary>
    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
    }

    /// <summary>
    /// Main the specified input.
    /// </summary>
    /// <param name="input">Input.</param>
    public override void main(ValteRioInput input)
    {
        //ホームベース選択UI.
        if (iscreated == false)
        {
            iscreated = true;
            // The popup is added on the first frame rather than in init. The scene pops itself
            // once the object manager reports that every object tied to this scene's hash code has
            // ended.
            MenuScene.m_instance.addGGeneObject(new HomebasePopUP());
        }

        //オブジェクトが全て終わったら.
        if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode()) == true)
            MenuScene.m_instance.popScene(1);
    }

    /// <summary>
    /// Draw this instance.
    /// </summary>
    public override void draw()
    {
        // The saved home base image is drawn every frame at double scale, anchored at its centre,
        // at the origin.
        Matrix44 tmpMat = Matrix44.createScale(2, 2, 1);
        ValteRio2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()), 0, 0, 360, 240, 0
                        , tmpMat * Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1, false, false);
    }
}
