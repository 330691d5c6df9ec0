/*
 * Shows a slide-in quest information panel with three tabs: rewards, raid boss info and
 * participation. createObject fills it from a reward id list, participant data and boss data, and
 * _init must run afterwards to link every part into one transform tree under QuestRemuneration.
 * qr_anime moves that root between x 720 and 0 for the in-out animation. Each frame, _main
 * advances the tab parts and checks touches. Touching an unselected tab plays its effect, and only
 * when that effect ends do the three title flags switch, which decides the title and content
 * window that are updated and drawn. The close button calls returnFunc.
 */
using System.Collections.Generic;
using System.Linq;
using ValteRio.Math;
using static PrilaLio.GameConnectProt;
using ValteRio;

public class QuestInfomationObject : GGeneObjectInterface
{
    /// <summary>
    /// Set by createObject only when boss data is given. It gates drawing and touching of the boss
    /// tab, and r_window is created only in that case.
    /// </summary>
    private bool boss_flag;
    /// <summary>
    /// Set by createObject only when participation data is given. It gates the play tab, and
    /// p_window is created only in that case.
    /// </summary>
    private bool play_flag;
    /// <summary>
    /// These flags record which tab is showing. _main sets exactly one of the three to true when a
    /// tab effect finishes, and the remuneration tab starts selected.
    /// </summary>
    public bool qr_play_title_flag;
    public bool qr_boss_title_flag;
    /// <summary>
    /// Built in _init to move QuestRemuneration from x 720 at frame 0 to x 0 at frame 20. The
    /// scene-animation hooks below choose its mode.
    /// </summary>
    public ValteRio_TransAnimeObject qr_anime;
    /// <summary>
    /// Root of the whole panel. Every animation part, both windows and the close button hang under
    /// it, so moving it moves everything.
    /// </summary>
    public ValteRio_Object QuestRemuneration = new ValteRio_Object(
            new Vector3(0, 0, 0)
            ,
            new Vector3(1, 1, 1), 0
    );
    public bool qr_remuneration_title_flag = true;
    public ValteRio_AnimeObject qr_base = new ValteRio_AnimeObject(
        new Vector3(0, 0, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest_info.bytes",
        new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f),
        (int)Anime.I_INFO_BACK,
        1.0f, true);

    public ValteRio_AnimeObject qr_remuneration = new ValteRio_AnimeObject(
        new Vector3(560, 112, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest_info.bytes",
        new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f),
        (int)Anime.I_INFO_REMUNERATION,
        1.0f, true);

    public ValteRio_AnimeObject qr_boss_title = new ValteRio_AnimeObject(
        new Vector3(60, 112, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest_info.bytes",
        new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f),
        (int)Anime.I_INFO_BOSS_T,
        1.0f, true);

    public ValteRio_AnimeObject qr_play_title = new ValteRio_AnimeObject(
        new Vector3(60, 112, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest_info.bytes",
        new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f),
        (int)Anime.I_INFO_PLAY_T,
        1.0f, true);

    public ValteRio_AnimeObject qr_play = new ValteRio_AnimeObject(
        new Vector3(360, 112, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest_info.bytes",
        new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f),
        (int)Anime.I_INFO_PLAY,
        1.0f, true);

    public ValteRio_AnimeObject qr_remuneration_title = new ValteRio_AnimeObject(
        new Vector3(60, 112, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest_info.bytes",
        new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f),
        (int)Anime.I_INFO_REMUNERATION_T,
        1.0f, true);

    public ValteRio_AnimeObject qr_remuneration_TextAnime = new ValteRio_AnimeObject(
        new Vector3(360, 322, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest_info.bytes",
        new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f),
        (int)Anime.REMUNERATION_EFFECT_CONC,
        1.0f, true);

    public ValteRio_AnimeObject qr_boss = new ValteRio_AnimeObject(
        new Vector3(460, 112, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest_info.bytes",
        new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f),
        (int)Anime.I_INFO_BOSS,
        1.0f, true);

    /// <summary>
    /// Holds one thumbnail sprite per reward id, filled in createObject. The sprites are drawn only
    /// while the remuneration tab is selected.
    /// </summary>
    public List<ValteRio_Sprite> qr_remuneration_item = new List<ValteRio_Sprite> { };

    /// <summary>
    /// isEnd returns true only when this is false and qr_anime is in mode 0.
    /// </summary>
    private bool waitAnime = true;


    /// <summary>
    /// Hexagonal hit areas; _init places each under its tab (play, remuneration, boss). All three
    /// share the same six outline points and the same center.
    /// </summary>
    public ValteRio_UnityTouchState play_button_touch = new ValteRio_UnityTouchState(
            new Vector3(0, 0
                , 0)
            ,
            new Vector3(1, 1, 1), 0,
        new UnityEngine.Vector2(45, 20),
        -1,
        new UnityEngine.Vector2(10f, 0f),
        new UnityEngine.Vector2(80f, 0f),
        new UnityEngine.Vector2(90f, 20f),
        new UnityEngine.Vector2(80f, 38f),
        new UnityEngine.Vector2(10f, 38f),
        new UnityEngine.Vector2(0f, 20f)
    );
    public ValteRio_UnityTouchState rem_button_touch = new ValteRio_UnityTouchState(
            new Vector3(0, 0
                , 0)
            ,
            new Vector3(1, 1, 1), 0,
        new UnityEngine.Vector2(45, 20),
        -1,
        new UnityEngine.Vector2(10f, 0f),
        new UnityEngine.Vector2(80f, 0f),
        new UnityEngine.Vector2(90f, 20f),
        new UnityEngine.Vector2(80f, 38f),
        new UnityEngine.Vector2(10f, 38f),
        new UnityEngine.Vector2(0f, 20f)
    );

    public ValteRio_UnityTouchState boss_button_touch = new ValteRio_UnityTouchState(
            new Vector3(0, 0
                , 0)
            ,
            new Vector3(1, 1, 1), 0,
        new UnityEngine.Vector2(45, 20),
        -1,
        new UnityEngine.Vector2(10f, 0f),
        new UnityEngine.Vector2(80f, 0f),
        new UnityEngine.Vector2(90f, 20f),
        new UnityEngine.Vector2(80f, 38f),
        new UnityEngine.Vector2(10f, 38f),
        new UnityEngine.Vector2(0f, 20f)
    );

    /// <summary>
    /// Tab effects, each parented to its tab in _init. An effect runs from the tab touch until
    /// isEnd, then is reset.
    /// </summary>
    public ValteRio_AnimeObject play_effect = new ValteRio_AnimeObject(
        new Vector3(0, 0, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest_info.bytes",
        new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f),
        (int)Anime.I_INFO_NULL,
        1.0f, true);
    public ValteRio_AnimeObject GameObject = new ValteRio_AnimeObject(
        new Vector3(0, 0, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest_info.bytes",
        new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f),
        (int)Anime.I_INFO_NULL,
        1.0f, true);
    public ValteRio_AnimeObject rem_effect = new ValteRio_AnimeObject(
        new Vector3(0, 0, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest_info.bytes",
        new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f),
        (int)Anime.I_INFO_NULL,
        1.0f, true);
    public ValteRio_AnimeObject boss_effect = new ValteRio_AnimeObject(
        new Vector3(0, 0, 0)
        ,
        new Vector3(1, 1, 1),
        0,
        "menu/data/anim/quest_info.bytes",
        new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f),
        (int)Anime.I_INFO_NULL,
        1.0f, true);
    private RaidBoss_ParticipationWindow p_window;
    private RaidBossInfoWindow r_window;

    /// <summary>
    /// True while the matching tab effect runs. _main advances the effect and _draw shows it until
    /// it ends.
    /// </summary>
    private bool play_effect_flag = false;
    private bool rem_effect_flag = false;
    private bool boss_effect_flag = false;

    private CloseButtonObject close;

    public QuestInfomationObject()
    { }
    public override void _init()
    {
        // Two keyframes, at frames 0 and 20, with positions (720,0,0) and (0,0,0). They drive the
        // horizontal slide of QuestRemuneration.
        qr_anime = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal,
            1,
            QuestRemuneration,
            0,
            new float[] { 0, 20 },
            new UnityEngine.Vector3[] { new UnityEngine.Vector3(720, 0, 0), new UnityEngine.Vector3(0, 0, 0) });
        // Tab parts sit under qr_base, and touch areas and effects sit under their own tab, so all
        // their positions are relative to the parent.
        qr_base.root = QuestRemuneration;
        qr_remuneration.root = qr_base;
        qr_boss_title.root = qr_base;
        qr_play_title.root = qr_base;
        qr_play.root = qr_base;
        qr_remuneration_title.root = qr_base;
        
        qr_boss.root = qr_base;

        play_button_touch.root = qr_play;
        boss_button_touch.root = qr_boss;
        rem_button_touch.root = qr_remuneration;

        play_effect.root = qr_play;
        boss_effect.root = qr_boss;
        rem_effect.root = qr_remuneration;


        qr_remuneration_TextAnime.root = qr_base;



        // Reward sprites are added in createObject, so _init must run after it for them to follow
        // qr_base.
        for (int i = 0; i < qr_remuneration_item.Count; i++)
        {
            qr_remuneration_item[i].root = qr_base;
        }

        // One update at speed 0 lets qr_anime act on QuestRemuneration before the first
        // _inOutAnimetion call. Speed is then restored to 1 for later updates.
        qr_anime.speed = 0;
        qr_anime.update();
        qr_anime.speed = 1;

        // p_window is already attached in createObject; this repeats the link when participation
        // data exists. r_window keeps the root set in createObject.
        if (p_window != null)
        {
            p_window.node.root = QuestRemuneration;
        }
        // The close button's callback leaves the panel through returnFunc. The button is scaled to
        // 0.75 and placed at (650,100) relative to the panel root.
        close = CloseButtonObject.createObject(
            delegate ()
            {
                this.returnFunc();
            }
           );
        close.CloseButton.root = QuestRemuneration;
        close.CloseButton.pos.set(650, 100 , 0);
        close.CloseButton.scale.set(0.75f, 0.75f, 0);
    }
    public override void _inOutAnimetion()
    {
        qr_anime.update();
    }
    public override bool _isInOutAnimetionEnd()
    {
        return qr_anime.isEnd();
    }

    public override void _main(ValteRioInput input)
    {
        // When an effect ends it is reset and its tab becomes the only selected one. Title flags
        // change only here, so a tab switch waits for the whole effect to finish.
        if (play_effect_flag)
        {
            play_effect.main(null);
            if (play_effect.isEnd())
            {
                play_effect.reset();
                play_effect_flag = false;
                qr_play_title_flag = true;
                qr_boss_title_flag = false;
                qr_remuneration_title_flag = false;
            }
        }
        if (boss_effect_flag)
        {
            boss_effect.main(null);
            if (boss_effect.isEnd())
            {
                boss_effect.reset();
                boss_effect_flag = false;
                qr_play_title_flag = false;
                qr_boss_title_flag = true;
                qr_remuneration_title_flag = false;
            }
        }
        if (rem_effect_flag)
        {
            rem_effect.main(null);
            if (rem_effect.isEnd())
            {
                rem_effect.reset();
                rem_effect_flag = false;
                qr_play_title_flag = false;
                qr_boss_title_flag = false;
                qr_remuneration_title_flag = true;
            }
        }
        qr_base.main(null);
        qr_remuneration.main(null);
        close.main(input);
        // While the close button runs its effect, input is swapped for an empty one, so tabs and
        // windows handled below ignore that touch.
        if (close.isEffect())
        {
            input = new ValteRioInput();
        }
        // A selected tab updates its title and window; an unselected one only listens for a touch,
        // so touching the current tab again does nothing. The boss tab listens only when boss_flag
        // is set.
        if (qr_boss_title_flag)
        {
            qr_boss_title.main(null);
            r_window.main(input);
        }
        else if (boss_flag == true && boss_button_touch.isTouchUp(input))
        {
            boss_effect_flag = true;
            ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }
        // The same pattern applies to the play tab, which accepts touches only when participation
        // data exists.
        if (qr_play_title_flag)
        {
            qr_play_title.main(null);
            p_window.main(input);
        }
        else if (play_flag == true && play_button_touch.isTouchUp(input))
        {
            play_effect_flag = true;
            ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }
        qr_play.main(null);
        // The remuneration tab has no data flag and always accepts a touch while unselected.
        if (qr_remuneration_title_flag)
        {
            qr_remuneration_title.main(null);
            qr_remuneration_TextAnime.main(null);
        }
        else if (rem_button_touch.isTouchUp(input))
        {
            rem_effect_flag = true;
            ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }
        qr_boss.main(null);
    }
    public override void _draw()
    {
        // Draw order sets layering: base and tabs first, then running effects, then the selected
        // tab's title and content, and the close button after everything.
        qr_base.draw();
        qr_remuneration.draw();
        // The boss and play tabs are drawn only when createObject received their data.
        if (boss_flag == true)
        {
            qr_boss.draw();
        }
        if (play_flag == true)
        {
            qr_play.draw();
        }
        
        if (rem_effect_flag)
        {
            rem_effect.draw();
        }
        if (play_effect_flag)
        {
            play_effect.draw();
        }
        if (boss_effect_flag)
        {
            boss_effect.draw();
        }
        if (qr_boss_title_flag)
        {
            qr_boss_title.draw();
            r_window.draw();
        }
        if (qr_play_title_flag)
        {
            qr_play_title.draw();
            p_window.draw();
        }
        if (qr_remuneration_title_flag)
        {
            qr_remuneration_title.draw();
            for (int i = 0; i < qr_remuneration_item.Count; i++)
            {
                qr_remuneration_item[i].draw();
            }
            qr_remuneration_TextAnime.draw();
        }
        close.draw();
    }
    /// <summary>
    /// 巻き戻しのアニメーション開始を行う。
    /// （オーバーライド大歓迎）
    /// </summary>
    public override void _restoreAnimeStartFunc()
    {
        base._restoreAnimeStartFunc();

        // Clearing end makes _isInOutAnimetionEnd report false until qr_anime finishes again.
        // Restore uses mode 0, while add and return use mode 1.
        qr_anime.end = false;
        qr_anime.mode = 0;
    }

    public override void _addSceneAnimeStartFunc()
    {
        qr_anime.end = false;
        qr_anime.mode = 1;

        base._addSceneAnimeStartFunc();
    }

    public override void _returnAnimeStartFunc()
    {
        qr_anime.end = false;
        qr_anime.mode = 1;

        base._returnAnimeStartFunc();
    }

    /// <summary>
    /// True only when waitAnime is false and qr_anime was last started in restore mode 0.
    /// </summary>
    public bool isEnd()
    {
        return !waitAnime && qr_anime.mode == 0;
    }
    public static QuestInfomationObject createObject(int[] rem, get_raid_boss_participation_R info, List<QuestInfoObject >bossinfo, List<FriendData_Quest> guest, RaidBossInfomationObject.gettimeCall span)
    {
        QuestInfomationObject i = (new QuestInfomationObject());
        // With null info, play_flag stays false and p_window is never created.
        if (info == null)
        {
            i.play_flag = false;
        }
        else
        {
            i.play_flag = true;
            List<RaidBoss_ParticipationObject> buf = new List<RaidBoss_ParticipationObject>();
            // Each of info.num participants gets an id. It is the local user id when the name
            // equals the logged-in user name, otherwise the id of the first guest with that name,
            // and 0 if no guest matches. guest is enumerated only for names that differ from the
            // user's, so it must be non-null then.
            for (int j = 0; j < info.num; j++)
            {
                int id = 0;
                ValteRioDebugLogSystem.debugLog(info.name[j] + " == " + GlobalDatas.m_userdata.m_userName);
                if (info.name[j] == GlobalDatas.m_userdata.m_userName)
                {
                    id = LocalSaveData.getUserID();
                }
                else {
                    foreach (FriendData_Quest buf3 in guest)
                    {
                        if (buf3.m_friend_name == info.name[j])
                        {
                            id = buf3.m_friend_id;
                            break;
                        }
                    }
                }
                buf.Add(RaidBoss_ParticipationObject.createObject(id, info.name[j], info.break_num[j], info.battle_num[j], info.unit_id[j]));
            }
            ValteRioDebugLogSystem.debugLog("add p_window");
            // The window is built from the collected participants in info order and attached to
            // the panel root.
            i.p_window = RaidBoss_ParticipationWindow.createObject(buf.ToArray());
            i.p_window.node.root = i.QuestRemuneration;
        }
        if (bossinfo == null)
        {
            i.boss_flag = false;
        }
        else
        {
            i.boss_flag = true;
            // The boss window gets the boss list and the span callback and is attached to the
            // panel root.
            i.r_window = (RaidBossInfoWindow.createObject(bossinfo, span));
            i.r_window.node.root = i.QuestRemuneration;
        }
        float pos_y = 64;
        int pos_ex = 0;
        // Ids strictly between 20000000 and 30000000 get a 128-wide thumbnail instead of 64 and
        // push later items 64 further right. Example: for ids [normal, in range, normal], x
        // positions are 45, 115 and 45+140+64=249.
        for (int j = 0; j < rem.Length; j++)
        {

            bool two = false;
            if (rem[j] > 20000000 && rem[j] < 30000000)
            {
                two = true;
            }

            if (two == true)
            {

                pos_y = 128;
            }
            else
            {
                pos_y = 64;
            }

            i.qr_remuneration_item.Add(
                (new ValteRio_Sprite(new Vector3(45 + (j) * 70 + pos_ex, 180, 0), new Vector3(1, 1, 1), 0,
                    GameParameter.getThumbnailPath(rem[j]), pos_y, 64, new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(1, 1.0f), false
                )));

            if (two == true)
            {
                pos_ex = pos_ex + 64;
            }

        }
        return i;
    }
    /// <summary>
    /// Returns the guidance line for the selected tab, checking remuneration, boss and play in that
    /// order. It returns null when no title flag is set.
    /// </summary>
    public override string getGuidanceText()
    {
        if (qr_remuneration_title_flag == true)
        {
            return ("這個任務的過關獎勵。");
        }
        else if (qr_boss_title_flag == true)
        {
            return ("這個任務中登場的魔王資訊。");
        }
        else if (qr_play_title_flag == true)
        {
            return ("緊急任務的参加資訊。");
        }
        return (null);
    }
}
