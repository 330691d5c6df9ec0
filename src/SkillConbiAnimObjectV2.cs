/*
 * Builds and animates a paged battle panel that lists a CharacterSkill's bonuses as icon-and-text
 * rows. The constructor gathers positive values into up to three sections, each headed by a row
 * with an empty value, and stores them as pages of LIST_ROW rows. Each frame the caller runs main,
 * which reads touches on the button and advances the slide or fade state in m_animType, and then
 * draw, which renders the current page at the shared offset and alpha. finish starts the fade-out,
 * and the callback fires once isClosed turns true.
 */
using System.Collections.Generic;
using System.Linq;
using ValteRio;
using ValteRio.Math;
using TeltaVex;
using UnityEngine;
using System;
using ZenleVo;

/// <summary>
/// combi_s_all + c_battle + s_battle
/// </summary>
public class SkillConbiAnimObjectV2
{
	private enum AnimType
	{
		NONE,
		ENTER,
		SWAP_OUT,
		SWAP_IN,
		EXIT,
		CLOSED,
	}

	/// <summary>
	/// One display row: m_type is the sequence shown from battle.bytes, and an empty m_value marks
	/// a section header that gets no text.
	/// </summary>
	private class SkillEffectInfo
	{
		public int m_type;
		public string m_value;
		public SkillEffectInfo(int type, string value = "")
		{
			m_type = type;
			m_value = value;
		}
	}

	private const int TYPE_ATK       = 18;
	private const int TYPE_S_ATK     = 19;
	private const int TYPE_M_ATK     = 20;
	private const int TYPE_L_ATK     = 21;
	private const int TYPE_DEF       = 22;
	private const int TYPE_RES       = 23;
	private const int TYPE_WAKE      = 24;
	private const int TYPE_AVOID     = 25;
	private const int TYPE_RECOV     = 26;
	private const int TYPE_HIT       = 46;
	private const int TYPE_UNIT      = 47; //ユニット共通欄
	private const int TYPE_CHARA     = 48; //キャラ限定
	private const int TYPE_SHIP      = 49; //艦アクティブ
	private const int LIST_ROW       = 14; //リスト1ページの表示件数
	
	private SpriteAnimeObject m_window = new SpriteAnimeObject();
	private SpriteAnimeObject m_button = new SpriteAnimeObject();
	private SpriteAnimeObject m_arrow = null;
	private List<SkillEffectInfo> m_info = new List<SkillEffectInfo>();
	private float m_anim_offset = 0;
	private byte m_alpha = 255;
	private bool m_isTouched = false;
	private bool m_hasNext = false;
	private int m_current = 0;
	private AnimType m_animType = AnimType.NONE;

	public SkillConbiAnimObjectV2(CharacterSkill skill)
	{
		// 表示部分
		m_window.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
		// Set once here; draw later reuses this single object for every row by switching it to
		// each row's m_type.
		m_window.ChangeSeq(TYPE_S_ATK);
		
		m_button.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
		m_button.m_pos.Set(682, 439, 0);
		m_button.ChangeSeq(43);
		
		// スキル情報表示部分
		List<SkillEffectInfo> listBefore = new List<SkillEffectInfo>();
		List<SkillEffectInfo> list = new List<SkillEffectInfo>();
		int tmp;
		bool flg_on = false;
		
		// ユニット共通欄準備

		// コンビ対空（艦スキルも含む）
		if ((tmp = skill.ship_support_add + skill.combi_s_all) > 0)
		{
			listBefore.Add(new SkillEffectInfo(TYPE_S_ATK, "+" + tmp));
		}
		
		// コンビ対地（艦スキルも含む）
		if ((tmp = skill.ship_support_add + skill.combi_m_all) > 0)
		{
			listBefore.Add(new SkillEffectInfo(TYPE_M_ATK, "+" + tmp));
		}
		
		// コンビ対潜（艦スキルも含む）
		if ((tmp = skill.ship_support_add + skill.combi_l_all) > 0)
		{
			listBefore.Add(new SkillEffectInfo(TYPE_L_ATK, "+" + tmp));
		}
		
		// コンビ防御力
		if ((tmp = skill.combi_def_s_all + skill.combi_def_m_add + skill.combi_def_l_all) > 0)
		{
			listBefore.Add(new SkillEffectInfo(TYPE_DEF, "+" + tmp));
		}
		
		// コンビHP回復
		if ((tmp = (int)System.Math.Round(100f * skill.hp)) > 0)
		{
			listBefore.Add(new SkillEffectInfo(TYPE_RECOV, "+" + tmp + "％"));
		}
		
		// 有効なデータがあったらリストに登録
		if (listBefore.Count != 0)
		{
			list.Add(new SkillEffectInfo(TYPE_UNIT));
			list.AddRange(listBefore);
			listBefore.Clear();
		}


		// キャラ限定欄準備
		int i = skill.a_battle + skill.special;
		switch (BattleScene.getGround())
		{
		case BattleSortieData.sortieType.SEA_AREA:
			i += skill.s_battle;
			break;
		case BattleSortieData.sortieType.GROUND_AREA:
			i += skill.g_battle;
			break;
		case BattleSortieData.sortieType.AIR_AREA:
			i += skill.w_battle;
			break;
		}

		// 対空攻撃力
		if ((tmp = i + skill.add_sl_power + skill.stemi_close + skill.c_power) > 0)
		{
			listBefore.Add(new SkillEffectInfo(TYPE_S_ATK, "+" + tmp));
		}
		
		// 対地攻撃力
		if ((tmp = i + skill.add_ml_power + skill.stemi_middle + skill.m_power) > 0)
		{
			listBefore.Add(new SkillEffectInfo(TYPE_M_ATK, "+" + tmp));
		}
		
		// 対潜攻撃力
		if ((tmp = i + skill.add_ll_power + skill.stemi_fer + skill.l_power) > 0)
		{
			listBefore.Add(new SkillEffectInfo(TYPE_L_ATK, "+" + tmp));
		}
		
		// 防御力
		if ((tmp = skill.defense + skill.special + skill.cc_defence + skill.cm_defence + skill.cf_defence) > 0)
		{
			listBefore.Add(new SkillEffectInfo(TYPE_DEF, "+" + tmp));
		}
		
		// 耐爆
		if ((tmp = skill.response + skill.special) > 0)
		{
			listBefore.Add(new SkillEffectInfo(TYPE_RES, "+" + tmp));
		}
		
		// 対撃沈
		if ((tmp = skill.wake + skill.special) > 0)
		{
			listBefore.Add(new SkillEffectInfo(TYPE_WAKE, "+" + tmp));
		}
		
		// 有効なデータがあったらリストに登録
		if (listBefore.Count != 0)
		{
			list.Add(new SkillEffectInfo(TYPE_CHARA));
			list.AddRange(listBefore);
			
			// [ユニット共通欄]を一行でも表示していたら二度はいらないから
			if (list.Count > LIST_ROW)
			{
				list.Insert(LIST_ROW, new SkillEffectInfo(TYPE_CHARA));
				flg_on = true;
			}
			listBefore.Clear();
		}

		// 艦アクティブ部分
		// 対戦時
		// 有効なデータがあったらリストに登録
		if ((tmp = skill.ship_battle) > 0)
		{
			listBefore.Add(new SkillEffectInfo(TYPE_ATK, "+" + tmp));
		}
		
		// 出撃時
		// 有効なデータがあったらリストに登録
		if ((tmp = skill.ship) > 0)
		{
			listBefore.Add(new SkillEffectInfo(TYPE_HIT, "+" + tmp + "％"));
			listBefore.Add(new SkillEffectInfo(TYPE_AVOID, "+" + tmp + "％"));
		}
		
		// 有効なデータがあったらリストに登録
		if (listBefore.Count != 0)
		{
			list.Add(new SkillEffectInfo(TYPE_SHIP));
			list.AddRange(listBefore);
			
			// [ユニット共通欄]、[キャラ限定]のどちらも表示していない場合
			if (!flg_on && list.Count > LIST_ROW)
			{
				list.Insert(LIST_ROW, new SkillEffectInfo(TYPE_SHIP));
			}
		}
		
		// ページ数分ループ
		for (int j=0; j<list.Count/LIST_ROW+1; j++)
		{
			// Reverseして登録（下の処理でページ送りするときにリバースさせとく）
			m_info.AddRange(list.Skip(j*LIST_ROW).Take(LIST_ROW).Reverse());
		}
		
		// ページ送りあるかどうか判定
		m_hasNext = (m_info.Count > LIST_ROW);
		
		// Only pages 0 and 1 are reachable, because main flips m_current with 1 - m_current.
		if (m_hasNext)
		{
			// 矢印部分
			m_arrow = new SpriteAnimeObject();
			m_arrow.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
			m_arrow.m_pos.Set(682, 404, 0);
			m_arrow.ChangeSeq(44);
		}
		
		// The panel starts 80 units to the right, and ENTER slides it in by 5 per main call, which
		// takes 16 calls.
		m_anim_offset = 80f;
		m_animType = AnimType.ENTER;
	}
	
	public bool isClosed
	{
		get
		{
			return m_animType == AnimType.CLOSED;
		}
	}
	
	public void main(
		ValteRioInput input
	)
	{
		// Touch is read only when paging exists and no animation runs, so a press during a slide
		// or fade is ignored.
		if (m_hasNext && m_animType == AnimType.NONE)
		{
			switch (input.getState(0))
			{
			case ValteRioInput.InputTouchState.INPUT_STATE_TOUCH:
				// A press counts as on the button when it lies within 34 units of the button's
				// position, compared as squared distances so no square root is taken.
				m_isTouched = ((input.getTouchPos() - new UnityEngine.Vector2(682f, 439f)).sqrMagnitude < 34f*34f);
				break;
			case ValteRioInput.InputTouchState.INPUT_STATE_UP:
				if (m_isTouched)
				{
					swap();
				}
				m_isTouched = false;
				break;
			}
		}
		
		switch (m_animType)
		{
		case AnimType.NONE:
			break;
		
		case AnimType.ENTER:
			m_anim_offset -= 5;
			if (m_anim_offset <= 0)
			{
				m_anim_offset = 0;
				m_animType = AnimType.NONE;
			}
			
			break;
		
		case AnimType.EXIT:
			m_alpha -= 15;
			// m_alpha is a byte, and 255 is 17 steps of 15, so it lands on exactly 0 and the
			// callback runs once.
			if (m_alpha <= 0)
			{
				m_alpha = 0;
				m_animType = AnimType.CLOSED;
				m_onClosed();
			}
			
			break;
		
		// Slide out by 10 per call up to 80, swap the page and arrow sequence while the panel is
		// off to the side, then slide back in with SWAP_IN.
		case AnimType.SWAP_OUT:
			m_anim_offset += 10;
			if (m_anim_offset >= 80)
			{
				m_anim_offset = 80;
				m_animType = AnimType.SWAP_IN;
				m_current = 1 - m_current;
				m_arrow.ChangeSeq((short)(44+m_current));
			}
			
			break;
		
		case AnimType.SWAP_IN:
			m_anim_offset -= 10;
			if (m_anim_offset <= 0)
			{
				m_anim_offset = 0;
				m_animType = AnimType.NONE;
			}
			
			break;
		}
	}
	
	public void draw()
	{
		if (m_arrow != null)
		{
			m_arrow.m_pos.y = ValteRioSceneManager.getCameraOffset().y + 404;
			m_arrow.Update();
		}
		
		m_button.m_pos.y = ValteRioSceneManager.getCameraOffset().y + 439;
		m_button.Update();
		
		if (m_anim_offset >= 720)
		{
			return;
		}
		
		m_info.Skip(m_current*LIST_ROW).Take(LIST_ROW).ForEach((v, idx)=>{
			bool isEmpty = (v.m_value.Length == 0);
			// Header rows have an empty value and are drawn 5 units further left than value rows.
			float x = 645 + m_anim_offset + ((isEmpty)? -5 : 0);
			float y = ValteRioSceneManager.getCameraOffset().y + 340 - idx*TYPE_L_ATK;
			
			m_window.color.A = m_alpha / 255f;
			m_window.drawSetSequenceAndTime((short)v.m_type, 0f, Matrix44.createTranslate(x, y, 0f));
			
			if (!isEmpty)
			{
				UnityEngine.Color color = new UnityEngine.Color(0, 1, 1, m_alpha / 255f);
				float fontSizeX = ValteRio2DManager.getStringSafeSize_Width(v.m_value, 8f, 34f);
				ValteRio2DManager.drawText(v.m_value, x + 34, y + 4, 0f, color, fontSizeX, 8f, TextAnchor.UpperLeft);
			}
		});

		
		if (m_arrow != null)
		{
			m_arrow.Draw();
		}
		
		m_button.color.A = m_alpha / 255f;
		m_button.Draw();
	}
		
	public void finish(Action callbackOnClosed)
	{
		m_animType = AnimType.EXIT;
		// The callback is stored here and runs from main once the fade reaches zero.
		m_onClosed = callbackOnClosed;
	}
	
	private void swap()
	{
		m_animType = AnimType.SWAP_OUT;
	}
	
	/// <summary>
	/// Starts as a no-op so a finished fade never calls a null delegate.
	/// </summary>
	private Action m_onClosed = () => {};
}
