/*
 * Runs the HUD and big menu buttons of the base top screen as a per-frame state machine. init
 * parents every sprite, text and touch area to one of three roots and builds their slide-in
 * animations. main refreshes the figures from GlobalDatas, rotates the comment bar, plays the
 * slides until all three finish, and then accepts one button release. That release starts the
 * button's touch effect; when the effect ends, the chosen NEXT is stored and setEndMode plays the
 * slides out, after which isEnd turns true. init must run before main, draw or isEnd, because it
 * creates the three slide animations.
 */
using UnityEngine;
using Vector3 = ValteRio.Math.Vector3;

/// <summary>
/// 基地トップのグローバルメニュー. 上に基地レベル・GP・資金・EN、下にチケットとコメント、
/// 転蛋・Ｇ競技場・編隊・開發・任務の大きいボタン. ボタンを押すと演出の後に退場して終了モードになる
/// </summary>
public class GMenu_MainWindow
{
	/// <summary>
	/// 押されたボタン(終了後の行き先)
	/// </summary>
	public enum NEXT
	{
		NONE,
		GASHA,
		GCOLO,
		FORCE,
		DEVELOP,
		QUEST,
	}

	const string ANIM_PATH = "menu/data/anim/gmenu.bytes";

	//コメントバーに流す文字列
	static string[] s_comments = new string[0];

	//登場・退場の親
	public ValteRio_Object mw_gpRoot = new ValteRio_Object(new Vector3(0, -100, 0), new Vector3(1, 1, 1), 0);
	public ValteRio_Object mw_baseRoot = new ValteRio_Object(new Vector3(200, 0, 0), new Vector3(1, 1, 1), 0);
	public ValteRio_Object mw_lowerRoot = new ValteRio_Object(new Vector3(0, 150, 0), new Vector3(1, 1, 1), 0);

	//登場・退場アニメ
	public ValteRio_TransAnimeObject mw_gpAnime;
	public ValteRio_TransAnimeObject mw_baseAnime;
	public ValteRio_TransAnimeObject mw_lowerAnime;

	//上段
	public ValteRio_AnimeObject mw_BaseLv01 = createAnime(10, 8, 0);
	public ValteRio_AnimeObject mainWindow_BaseLv02 = createAnime(10, 8, 1);
	public ValteRio_AnimeObject mw_GP_CAP = createAnime(190, 8, 2);
	public ValteRio_AnimeObject mainWindow_Gauge = createAnime(500, 8, 3);
	public ValteRio_AnimeObject mw_EN = createAnime(540, 30, 4);
	public ValteRio_AnimeObject mw_SpeedInfo = createAnime(500, 50, 5);

	//下段
	public ValteRio_AnimeObject mainWindow_Tiket = createAnime(10, 320, 6);
	public ValteRio_AnimeObject mw_CommentBase = createAnime(190, 335, 7);
	public ValteRio_AnimeObject mw_CommentBer = createAnime(190, 335, 8);
	public ValteRio_AnimeObject mw_MenuOpen = createAnime(625, 395, 9);
	public ValteRio_AnimeObject mw_MenuClose = createAnime(625, 395, 10);

	//ボタン(任務・編成・開発・轉蛋はチュートリアルの指(TutorialTopWindow01-04)の先を中心に)
	public ValteRio_AnimeObject mw_Quest = createAnime(610, 320, 11);
	public ValteRio_AnimeObject mw_Force = createAnime(180, 380, 12);
	public ValteRio_AnimeObject mw_Develop = createAnime(460, 380, 13);
	public ValteRio_AnimeObject mw_Gasha = createAnime(316, 391, 14);
	public ValteRio_AnimeObject mw_Gcolo = createAnime(100, 395, 15);

	//押した時の演出
	public ValteRio_AnimeObject mw_questTouchEffect = createAnime(0, 0, 16);
	/// <summary>
	/// Quest, force and develop share effect clip 16; gasha and arena use clip 17.
	/// </summary>
	public ValteRio_AnimeObject mw_ForceTouchEffect = createAnime(0, 0, 16);
	public ValteRio_AnimeObject mw_DevelopTouchEffect = createAnime(0, 0, 16);
	public ValteRio_AnimeObject mw_gashaTouchEffect = createAnime(0, 0, 17);
	public ValteRio_AnimeObject mw_GcoloTouchEffect = createAnime(0, 0, 17);

	/// <summary>
	/// Touch areas match each button's size: 80 by 80 for quest, force and develop, and 88 by 58
	/// for gasha and arena.
	/// </summary>
	public ValteRio_UnityTouchState mw_questTouch = createTouch(80, 80);
	public ValteRio_UnityTouchState mw_ForceTouch = createTouch(80, 80);
	public ValteRio_UnityTouchState mw_DevelopTouch = createTouch(80, 80);
	public ValteRio_UnityTouchState mw_GashaTouch = createTouch(88, 58);
	public ValteRio_UnityTouchState mw_GcoloTouch = createTouch(88, 58);

	public bool mw_questTouchFlag;
	public bool mw_ForceTouchFlag;
	public bool mw_DevelopTouchFlag;
	public bool mw_GashaTouchFlag;
	public bool mw_GcoloTouchFlag;
	public bool mw_MenuOpenFlag;
	public bool mw_MenuCloseFlag;

	//文字
	public ValteRio_TextObject mw_lvtext = createText(80, 20, 12, TextAnchor.MiddleLeft);
	public ValteRio_TextObject mw_gp = createText(300, 20, 12, TextAnchor.MiddleRight);
	public ValteRio_TextObject mw_capital = createText(300, 42, 12, TextAnchor.MiddleRight);
	public ValteRio_TextObject mw_questENText_BG = createText(621, 21, 12, TextAnchor.MiddleCenter);
	public ValteRio_TextObject mw_questENText = createText(620, 20, 12, TextAnchor.MiddleCenter);
	public ValteRio_TextObject mw_FreeTiket = createText(60, 340, 10, TextAnchor.MiddleRight);
	public ValteRio_TextObject mw_GoldTiket = createText(120, 340, 10, TextAnchor.MiddleRight);
	public ValteRio_TextObject mw_PraTiket = createText(180, 340, 10, TextAnchor.MiddleRight);
	public ValteRio_TextObject mw_gcoloNum = createText(60, 370, 10, TextAnchor.MiddleRight);
	public ValteRio_TextObject mw_comment = createText(355, 357, 12, TextAnchor.MiddleCenter);

	//登場・退場中
	public bool inoutWait;
	//押した演出中(ほかのボタンを押せない)
	public bool waitAnime;
	public bool m_endMode;
	/// <summary>
	/// Stays NONE until a touch effect finishes, and is set just before setEndMode.
	/// </summary>
	public NEXT m_next = NEXT.NONE;

	//ボタンで画面を移るか(チュートリアルは自分で移る)
	protected bool m_isJump;
	/// <summary>
	/// m_commentNo indexes s_comments, and m_commentTime counts frames toward the next switch.
	/// </summary>
	int m_commentNo;
	int m_commentTime;

	public GMenu_MainWindow(bool jump)
	{
		// m_isJump is only stored here and reported by isJump.
		m_isJump = jump;
	}

	static ValteRio_AnimeObject createAnime(float x, float y, int index)
	{
		return new ValteRio_AnimeObject(new Vector3(x, y, 0), new Vector3(1, 1, 1), 0, ANIM_PATH, new Color(1f, 1f, 1f, 1f), index, 1, true);
	}

	static ValteRio_UnityTouchState createTouch(float w, float h)
	{
		// A w by h rectangle with its first corner at the root's origin and its centre at half
		// size; for example, 88 by 58 gives a centre of (44, 29).
		return new ValteRio_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(w * 0.5f, h * 0.5f), 4,
			new Vector2(0, 0), new Vector2(w, 0), new Vector2(w, h), new Vector2(0, h));
	}

	static ValteRio_TextObject createText(float x, float y, float size, TextAnchor anchor)
	{
		return new ValteRio_TextObject(new Vector3(x, y, 0), new Vector3(1, 1, 1), 0, string.Empty, Color.white, new Vector2(size, size), anchor);
	}

	/// <summary>
	/// コメントバーの文字列. null は飛ばす
	/// </summary>
	public static void setComments(string[] comments)
	{
		// A null array is replaced by an empty one, so mainComment can rely on Length.
		s_comments = comments != null ? comments : new string[0];
	}

	/// <summary>
	/// サーバー時間の取得(EN の回復計算の基準)
	/// </summary>
	public static NetworkThreadObject createTimeThread(bool dummy)
	{
		return NetworkThread.createTimeThread(MenuScene.m_instance, dummy);
	}

	public void init()
	{
		// Top-bar items hang under mw_gpRoot, the quest, force and develop buttons under
		// mw_baseRoot, and the lower bar with gasha and arena under mw_lowerRoot, so each group
		// moves with its own slide.
		mw_BaseLv01.root = mainWindow_BaseLv02.root = mw_GP_CAP.root = mw_lvtext.root = mw_gp.root = mw_capital.root = mw_gpRoot;
		mainWindow_Gauge.root = mw_EN.root = mw_SpeedInfo.root = mw_questENText.root = mw_questENText_BG.root = mw_gpRoot;
		mw_Quest.root = mw_Force.root = mw_Develop.root = mw_baseRoot;
		mainWindow_Tiket.root = mw_CommentBase.root = mw_CommentBer.root = mw_MenuOpen.root = mw_MenuClose.root = mw_lowerRoot;
		mw_Gasha.root = mw_Gcolo.root = mw_lowerRoot;
		mw_FreeTiket.root = mw_GoldTiket.root = mw_PraTiket.root = mw_gcoloNum.root = mw_comment.root = mw_lowerRoot;
		// Touch areas and effects are children of their button sprite, so they follow it during
		// the slides.
		mw_questTouch.root = mw_questTouchEffect.root = mw_Quest;
		mw_ForceTouch.root = mw_ForceTouchEffect.root = mw_Force;
		mw_DevelopTouch.root = mw_DevelopTouchEffect.root = mw_Develop;
		mw_GashaTouch.root = mw_gashaTouchEffect.root = mw_Gasha;
		mw_GcoloTouch.root = mw_GcoloTouchEffect.root = mw_Gcolo;
		// 30フレームで画面の外から所定の位置へ. 退場は mode 1 で逆に再生
		mw_gpAnime = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1.0f, mw_gpRoot, 0, new float[] { 0, 30 },
			new UnityEngine.Vector3[] { new UnityEngine.Vector3(0, -100, 0), new UnityEngine.Vector3(0, 0, 0) });
		mw_baseAnime = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1.0f, mw_baseRoot, 0, new float[] { 0, 30 },
			new UnityEngine.Vector3[] { new UnityEngine.Vector3(200, 0, 0), new UnityEngine.Vector3(0, 0, 0) });
		mw_lowerAnime = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1.0f, mw_lowerRoot, 0, new float[] { 0, 30 },
			new UnityEngine.Vector3[] { new UnityEngine.Vector3(0, 150, 0), new UnityEngine.Vector3(0, 0, 0) });
		// Starting with inoutWait true blocks touches until the slide-in ends. init also clears
		// any earlier end state, so the window can be started again.
		inoutWait = true;
		waitAnime = false;
		m_endMode = false;
		m_next = NEXT.NONE;
		m_commentNo = 0;
		m_commentTime = 0;
	}

	public virtual void main(ValteRioInput input)
	{
		// The values are re-read every frame, so changes to the user data show up without any
		// refresh call.
		mw_lvtext.text = GlobalDatas.m_userdata.m_colonyLevel.ToString();
		mw_gp.text = GlobalDatas.m_userdata.m_money.ToString();
		mw_capital.text = GlobalDatas.m_userdata.m_capital.ToString();
		mw_gcoloNum.text = GlobalDatas.m_userdata.m_coliseum.ToString();
		mw_FreeTiket.text = GlobalDatas.m_userdata.m_free_ticket.ToString();
		mw_GoldTiket.text = GlobalDatas.m_userdata.m_gold_ticket.ToString();
		mw_PraTiket.text = GlobalDatas.m_userdata.platinum_ticket.ToString();
		mw_questENText.text = ((int)GlobalDatas.m_userdata.LoaclPoint).ToString() + "/" + GlobalDatas.m_userdata.m_maxEN.ToString();
		mw_questENText_BG.text = mw_questENText.text;
		mainComment();

		if (inoutWait)
		{
			mw_gpAnime.update();
			mw_baseAnime.update();
			mw_lowerAnime.update();
			// Input opens only once all three slides are done.
			if (mw_gpAnime.isEnd() && mw_baseAnime.isEnd() && mw_lowerAnime.isEnd())
			{
				inoutWait = false;
			}
		}
		if (mw_MenuOpenFlag)
		{
			mw_MenuOpen.main(null);
		}
		if (mw_MenuCloseFlag)
		{
			mw_MenuClose.main(null);
		}
		mainWindow_Tiket.main(null);
		mw_Gasha.main(null);
		mw_Gcolo.main(null);
		mw_Force.main(null);
		mw_Develop.main(null);
		mw_CommentBer.main(null);
		mw_Quest.main(null);
		mw_BaseLv01.main(null);
		mw_GP_CAP.main(null);
		mainWindow_Gauge.main(null);
		mainWindow_BaseLv02.main(null);
		mw_EN.main(null);
		// EN ゲージの長さは EN の割合
		mw_EN.scale.x = GlobalDatas.m_backupdata.LoaclPoint / GlobalDatas.m_backupdata.m_maxEN;
		mw_CommentBase.main(null);
		mw_SpeedInfo.main(null);

		// 押した演出が終わったら退場
		if (mainTouchEffect(mw_questTouchEffect, ref mw_questTouchFlag, NEXT.QUEST)
			|| mainTouchEffect(mw_ForceTouchEffect, ref mw_ForceTouchFlag, NEXT.FORCE)
			|| mainTouchEffect(mw_DevelopTouchEffect, ref mw_DevelopTouchFlag, NEXT.DEVELOP)
			|| mainTouchEffect(mw_gashaTouchEffect, ref mw_GashaTouchFlag, NEXT.GASHA)
			|| mainTouchEffect(mw_GcoloTouchEffect, ref mw_GcoloTouchFlag, NEXT.GCOLO))
		{
			// Reached whenever an effect flag is set; the || chain stops at the first one. Only
			// one release is taken per frame, and waitAnime then blocks further releases, so two
			// flags are never set together.
			return;
		}
		// 登場中・演出中・終了後は押せない
		if (waitAnime || inoutWait || m_endMode)
		{
			return;
		}
		// Where touch areas overlap, the priority is quest, force, develop, gasha, then arena.
		if (mw_questTouch.isTouchUp(input))
		{
			mw_questTouchFlag = true;
		}
		else if (mw_ForceTouch.isTouchUp(input))
		{
			mw_ForceTouchFlag = true;
		}
		else if (mw_DevelopTouch.isTouchUp(input))
		{
			mw_DevelopTouchFlag = true;
		}
		else if (mw_GashaTouch.isTouchUp(input))
		{
			mw_GashaTouchFlag = true;
		}
		else if (mw_GcoloTouch.isTouchUp(input))
		{
			mw_GcoloTouchFlag = true;
		}
		else
		{
			return;
		}
		// waitAnime blocks further touches until mainTouchEffect clears it.
		waitAnime = true;
		ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
	}

	bool mainTouchEffect(ValteRio_AnimeObject effect, ref bool flag, NEXT next)
	{
		if (!flag)
		{
			return false;
		}
		// The effect is advanced one frame. When it ends, it is reset for next time, the choice is
		// stored in m_next and the exit slide starts.
		effect.main(null);
		if (effect.isEnd())
		{
			flag = false;
			effect.reset();
			waitAnime = false;
			m_next = next;
			setEndMode();
		}
		// Returns true on every frame the effect is flagged, including the frame it ends.
		return true;
	}

	// 3秒ごとに次のコメントへ
	void mainComment()
	{
		if (s_comments.Length == 0)
		{
			mw_comment.text = string.Empty;
			return;
		}
		// Each comment shows for 180 frames. With 2 comments, the index is 0, becomes 1 after 180
		// frames, and becomes 2 % 2 = 0 after 360.
		if (++m_commentTime >= 180)
		{
			m_commentTime = 0;
			m_commentNo++;
		}
		// The modulo also keeps the index in range when setComments installs a shorter array.
		m_commentNo %= s_comments.Length;
		mw_comment.text = s_comments[m_commentNo] != null ? s_comments[m_commentNo] : string.Empty;
	}

	public void draw()
	{
		mw_BaseLv01.draw();
		mainWindow_BaseLv02.draw();
		mw_GP_CAP.draw();
		mainWindow_Gauge.draw();
		mw_EN.draw();
		mw_SpeedInfo.draw();
		mainWindow_Tiket.draw();
		mw_CommentBase.draw();
		mw_CommentBer.draw();
		mw_Quest.draw();
		mw_Force.draw();
		mw_Develop.draw();
		mw_Gasha.draw();
		mw_Gcolo.draw();
		if (mw_MenuOpenFlag)
		{
			mw_MenuOpen.draw();
		}
		if (mw_MenuCloseFlag)
		{
			mw_MenuClose.draw();
		}
		drawTouchEffect(mw_questTouchEffect, mw_questTouchFlag);
		drawTouchEffect(mw_ForceTouchEffect, mw_ForceTouchFlag);
		drawTouchEffect(mw_DevelopTouchEffect, mw_DevelopTouchFlag);
		drawTouchEffect(mw_gashaTouchEffect, mw_GashaTouchFlag);
		drawTouchEffect(mw_GcoloTouchEffect, mw_GcoloTouchFlag);

		// The black copy is drawn first and offset by one pixel, giving the EN text a shadow.
		mw_questENText_BG.setColor(0, 0, 0, 1);
		mw_questENText_BG.draw();
		mw_questENText.draw();
		mw_lvtext.draw();
		mw_gp.draw();
		mw_capital.draw();
		mw_FreeTiket.draw();
		mw_GoldTiket.draw();
		mw_PraTiket.draw();
		mw_gcoloNum.draw();
		mw_comment.draw();
	}

	static void drawTouchEffect(ValteRio_AnimeObject effect, bool flag)
	{
		if (flag)
		{
			effect.draw();
		}
	}

	/// <summary>
	/// setEndMode の後、退場アニメが全て終わったら true
	/// </summary>
	public virtual bool isEnd()
	{
		// m_endMode is needed because the same animations also report ended after the slide-in.
		return m_endMode && mw_gpAnime.isEnd() && mw_baseAnime.isEnd() && mw_lowerAnime.isEnd();
	}

	public bool isEndMode()
	{
		return m_endMode;
	}

	/// <summary>
	/// 3つのアニメを mode 1 (退場) にして最初から
	/// </summary>
	public virtual void setEndMode()
	{
		// inoutWait is set again so that main keeps updating the animations while they play out;
		// m_endMode keeps touches blocked afterward.
		inoutWait = true;
		m_endMode = true;
		mw_gpAnime.mode = mw_baseAnime.mode = mw_lowerAnime.mode = 1;
		mw_gpAnime.end = mw_baseAnime.end = mw_lowerAnime.end = false;
	}

	/// <summary>
	/// 押したボタンで画面を移るか
	/// </summary>
	public bool isJump()
	{
		return m_isJump;
	}
}
