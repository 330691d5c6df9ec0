/*
 * Builds and plays a raid boss result screen that lists the boss discoverer and the other
 * participants as rows inside a scrolling window frame. The constructor turns the server reply
 * into rows and marks MVPs, and init loads the sprites and sizes the frame from the row counts.
 * Each main call advances a staged reveal: a band slides in, the rows move in one at a time, and
 * the frame scrolls when a later row would sit below the 480-pixel screen. The slide and the
 * scroll both run through m_animManager. A touch on the next button first finishes the reveal at
 * once, and a second touch replaces this scene with RaidBossCompensationResult.
 */
using System.Collections.Generic;
using ValteRio.Math;
using PrilaLio;

/// <summary>
/// レイドボス明細表示
/// </summary>
public class RaidBossEntrantResult : MenuScene.MenuSubScene
{
	// マネージャー
	private MenuScene m_manager = null;
	// パラメーター
	private ResultScene.NextParam m_param = null;

	// ステージ情報
	private ResultObject.StageDrawObjectBase m_stageInfo = null;
	// リストの帯
	private SpriteAnimeObject m_belt  = null;
	private SpriteAnimeObject m_belt2 = null;

	// サーバから返ってきた結果情報
	private PrilaLio.GameConnectProt.raid_boss_end_R m_raid_boss_info = null;

	////////////////////////////////////////////////////////////////
	// メンバ変数
	////////////////////////////////////////////////////////////////
	// 次の画面へボタン
	private ValteRioTouchButton m_nextButton = new ValteRioTouchButton();
	// フレーム
	private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();

	private SpriteAnimeObject m_ber     = new SpriteAnimeObject();
	private SpriteAnimeObject m_berText = new SpriteAnimeObject();

	// 貢献者情報
    private List<QuestInfoObject> m_discoverer_infoObj = new List<QuestInfoObject>();
	// 参加者情報
    private List<QuestInfoObject> m_entrant_infoObj    = new List<QuestInfoObject>();

	////////////////////////////////////////////////////////////////
	// 演出
	////////////////////////////////////////////////////////////////
	protected ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();
	/// <summary>
	/// m_effect_index is 0 before the first main call and 1 while the reveal runs. It becomes 2
	/// when the reveal ends by itself and 4 when effect_all_end cuts it short.
	/// </summary>
	protected SpriteAnimeObject m_result_anim  = null;
	protected byte m_effect_index              = 0;
	/// <summary>
	/// While set, stage 1 of main returns before scrolling or moving rows. Only a touch on the skip
	/// area clears it.
	/// </summary>
	protected bool m_effect_lock               = false;

	// 演出スキップ用のボタン
	protected ValteRioTouchButton m_skip_push      = new ValteRioTouchButton();
	// 演出終了
	protected bool m_effect_end                = false;

	/// <summary>
	/// m_effect_pos carries the band slide offset on x, and m_frame_pos carries the scroll offset
	/// on y. Each is written by TransObject.updateAnim when the shared animation manager updates.
	/// </summary>
	private TransObject m_effect_pos = new TransObject();
	private TransObject m_frame_pos  = new TransObject();

	/// <summary>
	/// Index 0 is the discoverer band and index 1 is the entrant band. Each value is 0 when hidden,
	/// 1 while sliding in and 2 when in place.
	/// </summary>
	private byte[] m_guideBer_mode     = new byte[2];

	// スクロール
	private byte  m_scroll_mode        = 0;
	/// <summary>
	/// m_scroll_saveY is the frame scroll when a scroll starts, and m_scroll_addY is the distance
	/// to add to it.
	/// </summary>
	private float m_scroll_saveY       = 0;
	private float m_scroll_addY        = 0;


	// クエストの経験値
	private int m_exp                  = 0;
	// クエストのキャピタル
	private int m_capital              = 0;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public RaidBossEntrantResult( MenuScene manager, PrilaLio.GameConnectProt.raid_boss_end_R raid_boss_info, ResultScene.NextParam param )
	{
		// マネージャー
		m_manager = manager;
		// パラメーター
		m_param   = param;

		// サーバから返ってきた結果情報
		m_raid_boss_info = raid_boss_info;

		// ユニット個人情報
		List<QuestInfoObject.baseInfo> baseInfo = new List<QuestInfoObject.baseInfo>();

		// The discoverer comes first in baseInfo, so element 0 is always the discoverer row.
		QuestInfoObject.baseInfo q = new QuestInfoObject.baseInfo();
		q.m_id           = raid_boss_info.discoverer_unit_id;
		q.m_name         = raid_boss_info.discoverer_name;
		q.m_battle_num   = raid_boss_info.discoverer_battle_num;
		q.m_break_num    = raid_boss_info.discoverer_battle_num;
		q.m_level        = raid_boss_info.discoverer_unit_level;
		q.m_damage       = raid_boss_info.discoverer_damage;
		// A row counts as MVP when its damage equals any of the first mvp_num entries of
		// mvp_damage. Equal damage values therefore mark every matching row.
		for( int i=0;i<raid_boss_info.mvp_num;i++ )
		{
			if(q.m_damage == raid_boss_info.mvp_damage[i])
			{
				q.m_mvp = true;
				break;
			}
		}
		baseInfo.Add(q);

		// Each participant is read from the same index of the parallel arrays, so every array
		// needs at least participation_num entries.
		for( int i=0;i<raid_boss_info.participation_num;i++ )
		{
			q = new QuestInfoObject.baseInfo();
			q.m_id           = raid_boss_info.participation_unit_id[i];
			q.m_name         = raid_boss_info.participation_name[i];
			q.m_battle_num   = raid_boss_info.participation_battle_num[i];
			q.m_break_num    = raid_boss_info.participation_battle_num[i];
			q.m_level        = raid_boss_info.participation_unit_level[i];
			q.m_damage       = raid_boss_info.participation_damage[i];
			for( int j=0;j<raid_boss_info.mvp_num;j++ )
			{
				if(q.m_damage == raid_boss_info.mvp_damage[j])
				{
					q.m_mvp = true;
					break;
				}
			}
			baseInfo.Add(q);
		}

		// This check always passes, because the discoverer was added unconditionally above.
		if(baseInfo.Count > 0)
		{
			QuestInfoObject q_obj = new QuestInfoObject(baseInfo[0]);
			q_obj.m_pos = new ValteRio.Math.Vector2(-810.0f, 300.0f);
			m_discoverer_infoObj.Add(q_obj);
		}
		for( int i=1;i<baseInfo.Count;i++ )
		{
			QuestInfoObject q_obj = new QuestInfoObject(baseInfo[i]);
			// With one discoverer the y value is 250 + 110 + n*110 + 50 + 50. That puts entrant 0
			// at 460 and entrant 1 at 570, while the discoverer sits at 300.
			q_obj.m_pos = new ValteRio.Math.Vector2(-810.0f, 250 + m_discoverer_infoObj.Count * 110 + m_entrant_infoObj.Count * 110 + 50 + ((m_discoverer_infoObj.Count > 0) ? (50) : (0)));

			m_entrant_infoObj.Add(q_obj);
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void init()
	{
		SpriteAnimeObject next_button = new SpriteAnimeObject();
		// halo2 is the look of the next button during the reveal. It is swapped for halo when the
		// reveal ends.
		next_button.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		next_button.ChangeSeq(26);
		m_nextButton.setSpriteAnime(next_button, 0, 0);
		m_nextButton.Pos.Set(630, 380, 0);
		m_nextButton.noTouchIndex = 26;
		m_nextButton.onTouchIndex = 27;
		m_nextButton.Width  = 80;
		m_nextButton.Height = 80;
		// タッチSE
		m_nextButton.m_touchSe = 4;

		// クエスト結果と同じ
		m_stageInfo = new ResultObject.ResultEntrantRaidBoss(m_param.m_info.name, int.Parse(m_param.m_info.id)/1000, int.Parse(m_param.m_info.id), 1, m_param.m_win);

		// フレーム情報
		m_frame.setWindowSize( 720, 480, 720, 250 + m_discoverer_infoObj.Count * 110 + m_entrant_infoObj.Count * 110 + ((m_discoverer_infoObj.Count > 0) ? (50) : (0)) + ((m_entrant_infoObj.Count > 0) ? (50) : (0)) + 20);
		// The content height set above is 250 + 110 per row + 50 for each non-empty group + 20.
		// For example, one discoverer and three entrants give 250 + 440 + 100 + 20 = 810. The
		// frame draws this content through draw_frame.
		m_frame.addObject(new ValteRioCallBackObject( main_frame, draw_frame ));
		m_frame.drawBackSprite   = false;
		m_frame.drawScrollBerHeight   = false;
		m_frame.drawScrollBerWidth = false;

		////////////////////////////////////////////////////////////////
		// リストの帯
		///////////////////////////////////////////////////////////////
		m_ber.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		// m_berText copies m_ber after loading, so both share the same animation data but show
		// different sequences.
		m_berText.copy(m_ber);
		m_ber.ChangeSeq(0);
		m_berText.ChangeSeq(13);
		m_ber.m_pos.Set(0,0,-1);
		m_berText.m_pos.Set(0,0,-1);
		m_ber.Update();
		m_berText.Update();

		////////////////////////////////////////////////////////////////
		// クエスト演出用
		////////////////////////////////////////////////////////////////
		m_skip_push = new ValteRioTouchButton();
		// The skip button has no texture and covers the whole 720x480 screen. It is centred at
		// (360, 240) at z -10.
		m_skip_push.Text         = string.Empty;
		m_skip_push.Width         = 720;
		m_skip_push.Height        = 480;
		m_skip_push.EnableTexture = false;
		m_skip_push.Pos           = new UnityEngine.Vector3( m_skip_push.Width / 2, m_skip_push.Height / 2, -10 );
		m_skip_push.ImageColor      = new UnityEngine.Color( 0f, 0f, 0f, 1.0f);

		m_result_anim = new SpriteAnimeObject();
		m_result_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
		// The sequence depends on m_param.m_gbreak: 52 when true and 44 otherwise.
		m_result_anim.ChangeSeq((short)( m_param.m_gbreak ? 52 : 44 ));
		m_result_anim.m_pos.Set(0,15,10);

		// リストの帯
		m_belt  = new SpriteAnimeObject();
		m_belt.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
		m_belt.ChangeSeq((short)13);

		// リストの帯
		m_belt2 = new SpriteAnimeObject();
		m_belt2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
		m_belt2.ChangeSeq((short)34);
	}

	/// <summary>
	/// メイン
	/// </summary>
	public override void main( ValteRioInput input )
	{
		if(m_effect_end)
		{
			// After the reveal, the next button replaces this scene with the compensation result
			// and passes the same server reply and parameters along.
			if (m_nextButton.isTouchUp(input))
			{
				m_manager.clearAddScene(new MenuScene.MenuSubScene[]{ new RaidBossCompensationResult(m_manager, m_raid_boss_info, m_param) });
				return;
			}
		}
		else if(!m_effect_end)
		{
			////////////////////////////////////////////////////////////////
			// 演出の処理
			////////////////////////////////////////////////////////////////
			if (m_nextButton.isTouchUp(input))
			{
				// Touching next during the reveal jumps straight to the final layout and swaps the
				// button sprite. It also returns without running the frame main for this call.
				effect_all_end();
				m_effect_end = true;
				SpriteAnimeObject next_button = new SpriteAnimeObject();
				next_button.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
				next_button.ChangeSeq(26);
				m_nextButton.setSpriteAnime(next_button, 0, 0);
				m_nextButton.noTouchIndex = 26;
				m_nextButton.onTouchIndex = 27;
				return;
			}
			// スキップボタン
			else if (m_skip_push.isTouchUp(input))
			{
				// リワードが出たら処理を挟む
				m_effect_index++;

				// 演出1の時にこの処理に来た場合はスキップしない
				if(m_effect_index == 1)
				{
					// The index goes from 0 to 1 here, so the touch only does the start-up step
					// that main would otherwise do.
					return;
				}
				else if(m_effect_index >= 1)
				{
					// From 1 the increment gives 2, and it is set back to 1 so the reveal keeps
					// running. The real effect of this touch is releasing m_effect_lock.
					m_effect_index = 1;
					if(m_effect_lock)
					{
						m_effect_lock  = false;
					}
				}
				return;
			}
		}

		if(!m_effect_end)
		{
			if(m_effect_index == 0)
			{
				// The first call only moves to stage 1, so the reveal starts on the following
				// call.
				m_effect_index = 1;
				return;
			}
			else if(m_effect_index == 1)
			{
				if(m_effect_lock)
				{
					return;
				}

				// スクロール移動
				if(frame_scroll_move())
				{
					return;
				}
				// 貢献者移動
				else if(!discovererObj_move())
				{
					return;
				}
				// 参加者移動
				else if(!entrantObj_move())
				{
					return;
				}
				else
				{
					// This is the natural end of the reveal, reached once both groups report done.
					// From then on the next button leaves the scene.
					m_effect_index = 2;
					m_effect_end = true;
					SpriteAnimeObject next_button = new SpriteAnimeObject();
					next_button.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
					next_button.ChangeSeq(26);
					m_nextButton.setSpriteAnime(next_button, 0, 0);
					m_nextButton.noTouchIndex = 26;
					m_nextButton.onTouchIndex = 27;
				}
			}
		}

		// This runs only on calls that did not return early, including every call after the reveal
		// ends.
		m_frame.main(input);

	}
	public void effect_all_end()
	{
		// Index 4 marks a reveal that was cut short. A draw value of -1 means the value from the
		// quest info is used instead.
		m_effect_index = 4;
		int exp     = (m_param.draw_exp     != -1) ? (m_param.draw_exp    ) : m_param.m_info.exp;
		int capital = (m_param.draw_capital != -1) ? (m_param.draw_capital) : m_param.m_info.capital;
		m_stageInfo.update(exp, capital);

		// スクロール閉める
		m_scroll_mode = 0;
		// The scroll goes to the bottom of the content plus 20. For example, HeightMax 810 gives
		// 330 and a scroll of 350, while content 480 or shorter gives 20.
		float max_pos = (m_frame.HeightMax <= 480) ? 0 : m_frame.HeightMax - 480;

		m_frame.m_scroll.set( 0, max_pos + 20, 0 );
		// Both bands are set to shown, and every row is set to move mode 3, the finished state
		// that the move methods skip.
		m_guideBer_mode[0] = 2;
		m_guideBer_mode[1] = 2;

		// まとめて反映
		for( int i=0;i<m_discoverer_infoObj.Count;i++ )
		{
			m_discoverer_infoObj[i].setMoveMode(3);
		}
		for( int i=0;i<m_entrant_infoObj.Count;i++ )
		{
			m_entrant_infoObj[i].setMoveMode(3);
		}
	}

	public bool frame_scroll_move()
	{
		if(m_scroll_mode == 1)
		{
			// 次のスクロール場所に移動
			setAnimetionObject_pos(m_frame_pos, 0, 0, 0, 20, 0, m_scroll_addY, 0);
			// スクロール移動モード
			m_scroll_mode  = 2;
			// 現在の場所を記録
			m_scroll_saveY = m_frame.m_scroll.y;
			// Mode 1 starts a 20-frame animation from 0 to m_scroll_addY and returns true so that
			// main holds the reveal.
			return true;
		}
		else if(m_scroll_mode == 2)
		{
			// スクロール移動
			m_animManager.update();
			// フレームのスクロール場所を更新
			m_frame.m_scroll.set( 0, m_scroll_saveY + m_frame_pos.m_pos.y, 0 );
			// アニメーション完了
			if(m_animManager.isAllEnd())
			{
				// フレームのスクロール場所を更新
				m_frame.m_scroll.set( 0, m_scroll_saveY + m_frame_pos.m_pos.y, 0 );
				// 何もなしに変更
				m_scroll_mode = 0;
			}
			// In mode 2 each call adds the current offset to the saved scroll. It returns true
			// until the animation manager reports that all animations have ended.
			return true;
		}
		return false;
	}
	public bool discovererObj_move()
	{
		if(m_discoverer_infoObj.Count == 0)
		{
			// The method returns true when the discoverer group is done, and false while it still
			// needs more calls.
			return true;
		}

		if(m_discoverer_infoObj[m_discoverer_infoObj.Count - 1].getMoveMode() == 3)
		{
			return true;
		}

		////////////////////////////////////////////////////////////////
		// ガイド帯
		////////////////////////////////////////////////////////////////
		// コマンド帯ネイ
		if(m_guideBer_mode[0] == 0)
		{
			// 画面の外へ持ってく
			m_effect_pos.m_pos.x = 0;
			// The band's x goes from 0 to 720 over 20 frames. draw_frame draws it at x - 720, so
			// it slides in from off the left edge to 0.
			setAnimetionObject_pos(m_effect_pos, 0, 0, 0, 20, 720, 0, 0);

			// コマンド帯ガイドイン
			m_guideBer_mode[0] = 1;
			return false;
		}
		else if(m_guideBer_mode[0] == 1)
		{
			m_animManager.update();

			// アニメーション完了
			if(m_animManager.isAllEnd())
			{
				m_guideBer_mode[0] = 2;
			}
			return false;
		}

		// ラベルの移動
		for(int i=0;i<m_discoverer_infoObj.Count;i++)
		{
			// もう移動し終えていたら飛ばす
			if(m_discoverer_infoObj[i].getMoveMode() == 3)
			{
				continue;
			}
			// ラベルの移動
			else if(m_discoverer_infoObj[i].getMoveMode() == 0)
			{
				// ラベルの移動位置を設定
				m_discoverer_infoObj[i].moveset( 0, 0, 2 );
				// Only one row is handled per call. A row in mode 0 gets its move target, and on
				// later calls move() runs until it reports arrival.
				return false;
			}
			else if(!m_discoverer_infoObj[i].move())
			{
				return false;
			}
			// 次のが画面外にあった場合 スクロールさせる
			if(i < m_discoverer_infoObj.Count - 1 && (m_discoverer_infoObj[i+1].m_pos.y + 110) >= 480)
			{
				// スクロール設定
				m_scroll_mode   = 1;
				// This is how far past the screen bottom the next row ends, plus a margin of 20.
				// For example, a next row at y 460 gives 460 + 110 - 480 + 20 = 110.
				m_scroll_addY   = (m_discoverer_infoObj[i+1].m_pos.y + 110) - 480 + 20;
				m_effect_lock   = true;
			}

			m_discoverer_infoObj[i].setMoveMode(3);
		}

		// This block runs only once, because later calls return early when the last row is in mode
		// 3.
		if(m_entrant_infoObj.Count >= 1)
		{
			// 貢献者帯
			float posy = 200 + (m_discoverer_infoObj.Count) * 110 + ((m_discoverer_infoObj.Count > 0) ? (50) : (0)) ;

			// 移動先が画面外にあった時スクロールさせる
			if(m_guideBer_mode[1] == 0 && posy + 55 >= 480)
			{
				// スクロール設定
				m_scroll_mode   = 1;
				m_scroll_addY   = posy + 55 - 480 + 20 - m_frame.m_scroll.y;
			}
			// The lock is set whenever entrants exist, so the entrant band waits for a touch on
			// the skip area.
			m_effect_lock   = true;
		}
		return true;
	}

	public bool entrantObj_move()
	{
		if(m_entrant_infoObj.Count == 0)
		{
			return true;
		}

		if(m_entrant_infoObj[m_entrant_infoObj.Count - 1].getMoveMode() == 3)
		{
			return true;
		}

		////////////////////////////////////////////////////////////////
		// ガイド帯
		////////////////////////////////////////////////////////////////
		// コマンド帯ネイ
		if(m_guideBer_mode[1] == 0)
		{
			// 画面の外へ持ってく
			m_effect_pos.m_pos.x = 0;
			// This is the same band slide as for the discoverer, reusing m_effect_pos.
			setAnimetionObject_pos(m_effect_pos, 0, 0, 0, 20, 720, 0, 0);

			// コマンド帯ガイドイン
			m_guideBer_mode[1] = 1;
			return false;
		}
		else if(m_guideBer_mode[1] == 1)
		{
			m_animManager.update();

			// アニメーション完了
			if(m_animManager.isAllEnd())
			{
				m_guideBer_mode[1] = 2;

				// スクロール設定
				if(m_discoverer_infoObj.Count >= 1)
				{
					m_scroll_mode   = 1;
					// Once the entrant band is in place, the frame scrolls down 110 if a
					// discoverer row exists.
					m_scroll_addY   = 110;
				}
			}
			return false;
		}

		// ラベルの移動
		for(int i=0;i<m_entrant_infoObj.Count;i++)
		{
			// もう移動し終えていたら飛ばす
			if(m_entrant_infoObj[i].getMoveMode() == 3)
			{
				continue;
			}
			// ラベルの移動
			else if(m_entrant_infoObj[i].getMoveMode() == 0)
			{
				// 移動先を計算
				// ラベルの移動位置を設定
				m_entrant_infoObj[i].moveset( 0, 0, 2 );
				return false;
			}
			else if(!m_entrant_infoObj[i].move())
			{
				return false;
			}
			// 次のが画面外にあった場合 スクロールさせる
			if(i < m_entrant_infoObj.Count - 1 && (m_entrant_infoObj[i+1].m_pos.y + 110) >= 480)
			{
				// スクロール設定
				m_scroll_mode   = 1;
				// The current scroll is subtracted here. For example, a next row at 570 with
				// scroll 110 gives 570 + 110 - 480 + 20 - 110 = 110.
				m_scroll_addY   = (m_entrant_infoObj[i+1].m_pos.y + 110) - 480 + 20 - m_frame.m_scroll.y;
				m_effect_lock   = true;
			}

			m_entrant_infoObj[i].setMoveMode(3);
		}

		return true;
	}

	/// <summary>
	/// No fixed-step work is done for this screen.
	/// </summary>
	public override void fiexdMain()
	{
	}

	/// <summary>
	/// 描画
	/// </summary>
	public override void draw()
	{
		// 背景
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_quest.png", 0, 0, 720, 480, 0, Matrix44.identity(), 1f, 1f, 1f, 1f);

		// The frame draws its content through draw_frame, using the scroll state set during the
		// reveal.
		m_frame.draw();

		// 右キー
		m_nextButton.draw();
	}

	/// <summary>
	/// 終了
	/// </summary>
	public override void exit()
	{
		// スプライトアニメを削除
		SpriteAnimetion.clear();
	}

	/// <summary>
	/// ガイドを描画しているか
	/// </summary>
	public override bool isDrawGuide()
	{
		// This screen never reports a guide as drawn.
		return false;
	}

	////////////////////////////////////////////////////////////////
	/// メンバメソッド
	////////////////////////////////////////////////////////////////
	public int main_frame( ValteRioInput input )
	{
		// The callback consumes no input and always returns 0.
		return 0;
	}

	public void draw_frame( Vector3 pos )
	{
		m_ber.Draw();
		m_berText.Draw();

		// ステージ情報
		m_stageInfo.draw();

		// 下の帯
		ValteRio2DManager.drawSprite(string.Empty , 0, 0, 720, 30, 0, Matrix44.createTranslate(0, 50, 11), 0, 0, 0, 1f, 0, 0);

		// クエスト名表示
	 	ValteRio2DManager.drawText(m_param.m_info.name, 360, 55,12, UnityEngine.Color.white,10,10,UnityEngine.TextAnchor.UpperCenter);

		// The result animation advances inside draw, so its speed follows the draw calls rather
		// than main.
		m_result_anim.Update();
		m_result_anim.Draw();

		// 参加プレーヤー
		m_belt2.drawSetSequenceAndTime(34, 0, Matrix44.createTranslate(0, 192,-1));
		// Rows appear only once their band is in place. Only row 0 is drawn because the discoverer
		// list holds at most one entry.
		if(m_discoverer_infoObj.Count > 0)
		{
			// 演出
			if(m_guideBer_mode[0] != 0)
			{
				// プレーヤー
				m_belt.drawSetSequenceAndTime((short)13, 0, Matrix44.createTranslate((m_guideBer_mode[0] == 2) ? (0) : ( -720 + m_effect_pos.m_pos.x), 250,-1));
			}
			if(m_guideBer_mode[0] == 2)
			{
				m_discoverer_infoObj[0].update();
				m_discoverer_infoObj[0].draw3();
			}
		}
		if(m_entrant_infoObj.Count > 0)
		{
			// 演出
			if(m_guideBer_mode[1] != 0)
			{
				// 参加者
				m_belt.drawSetSequenceAndTime((short)16, 0, Matrix44.createTranslate((m_guideBer_mode[1] == 2) ? (0) : ( -720 + m_effect_pos.m_pos.x),410,-1));
			}
			if(m_guideBer_mode[1] == 2)
			{
				// The number of entrant rows is shown next to the entrant band.
				ValteRio2DManager.drawText(m_entrant_infoObj.Count.ToString(), 100, 432, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.MiddleCenter);
				for(int i=0;i<m_entrant_infoObj.Count;i++)
				{
					m_entrant_infoObj[i].update();
					m_entrant_infoObj[i].draw3();
				}
			}
		}
	}

	////////////////////////////////////////////////////////////////
	// サブクラス
	////////////////////////////////////////////////////////////////
	public class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface
	{
		/// <summary>
		/// m_pos holds the latest value from a linked animation object.
		/// </summary>
		public Vector3 m_pos = new Vector3();
		////////////////////////////////////////////////////////////////
		// メンバメソッド
		////////////////////////////////////////////////////////////////
		// 更新
		public void updateAnim(ValteRioAnimetionObject obj)
		{
			// Position vector 0 of the animation is copied here every time the manager updates the
			// linked object.
			m_pos = obj.getValteRioVector3(0);
			return ;
		}
	}

	////////////////////////////////////////////////////////////////
	// その他
	////////////////////////////////////////////////////////////////
	private void setAnimetionObject_pos( TransObject pos, float px, float py, float pz, int frame, float ex, float ey, float ez )
	{
		// The start position comes from px, py and pz, with no rotation and a scale of 1.
		Vector4 p = new Vector4( px, py, pz, 1 );
		Vector4 r = new Vector4(  0,  0,  0, 0 );
		Vector4 s = new Vector4(  1,  1,  1, 1 );
		Vector4 c = new Vector4( 0.5f, 0.5f, 0.5f, 1 );

		ValteRioAnimetionObject animObj = new ValteRioAnimetionObject(p/*pos*/, r/*rota*/, s/*size*/, c/*color*/);
		p = new Vector4(ex, ey, ez, 0);
		// One key moves the object to (ex, ey, ez) at the given frame, and the animation does not
		// loop.
		animObj.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, p/*pos*/));
		animObj.m_linkObject = pos;
		animObj.isLoop = false;
		// Every call adds to the shared manager, whose isAllEnd waits for all added objects.
		// linkUpdate pushes the start values into the link before the first update.
		m_animManager.addObject( new ValteRioAnimObjManager.ListObject(animObj, true) );
		m_animManager.linkUpdate();
	}
}
