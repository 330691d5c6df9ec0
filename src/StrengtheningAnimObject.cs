/*
 * Plays the enhancement result screen. It builds one sprite animation for one to eight material
 * cards, with the card textures swapped for the real card images. main counts frames and advances
 * the animation. From loop_start on, it cycles the frame counter between loop_start and loop_end
 * and runs a touch prompt until a touch sets the end flag. draw paints the background and the
 * animation, and from berDrawFrame it also draws the enhanced card, the title, the level change,
 * any level cap increase and the added EXP. The caller sets m_addExp and the super limit break
 * flag, then calls main and draw each frame and polls isEnd.
 */
using UnityEngine;

/// <summary>
/// 強化演出. 素材のカードが強化元に吸い込まれ、強化後のレベル・レベル上限を見せる.
/// loop_start からはタッチ待ちで loop_end まで来たら loop_start に戻る. タッチで終わる
/// </summary>
public class StrengtheningAnimObject
{
	/// <summary>
	/// Stays the default empty object when the material count is outside 1–8, because creareAnim's
	/// switch has no default case.
	/// </summary>
	protected SpriteAnimeObject m_anim = new SpriteAnimeObject();
	protected SpriteAnimeObject m_touchAnim = new SpriteAnimeObject();

	// タッチ待ちのループ(フレーム)
	protected int loop_start = 120;
	protected int loop_end = 179;
	// 結果(レベル・EXP)を描き始めるフレーム
	protected int berDrawFrame = 60;
	// EXP の増えた分を描くか
	protected bool expBerAnimFlag = true;
	// 強化で増えた EXP (強化画面が入れる)
	public int m_addExp = 0;

	/// <summary>
	/// Number of main calls so far. Once it passes loop_end it is set back to loop_start, so
	/// between calls it stays within 120–179 from then on.
	/// </summary>
	protected int m_frame = 0;
	/// <summary>
	/// Set only by a touch at or after loop_start, and never cleared.
	/// </summary>
	protected bool m_end = false;
	protected bool m_superLimitBreak = false;

	protected int m_id;
	protected int[] m_ids;
	protected string m_name;
	protected short m_beforeLevel;
	protected short m_afterLevel;
	protected byte m_beforeLevelcap;
	protected byte m_afterLevelcap;

	/// <summary>
	/// ids are the material card ids in order. The id and name come from the enhanced card, and the
	/// before level and cap from the original card.
	/// </summary>
	public StrengtheningAnimObject(MSObject befor, MSObject after, params int[] ids)
	{
		setup(after.getID(), after.getName(), befor.getLevel(), after.getLevel(), befor.getLevelcap(), after.getLevelcap(), ids);
	}
	public StrengtheningAnimObject(WSObject befor, WSObject after, params int[] ids)
	{
		setup(after.getID(), after.getName(), befor.getLevel(), after.getLevel(), befor.getLevelcap(), after.getLevelcap(), ids);
	}
	public StrengtheningAnimObject(CharaObject befor, CharaObject after, params int[] ids)
	{
		setup(after.getID(), after.getName(), befor.getLevel(), after.getLevel(), befor.getLevelcap(), after.getLevelcap(), ids);
	}

	/// <summary>
	/// creareAnim is virtual and runs from here, so an override is called before any derived
	/// constructor body has run.
	/// </summary>
	private void setup(int id, string name, short beforeLevel, short afterLevel, byte beforeLevelcap, byte afterLevelcap, int[] ids)
	{
		m_id = id;
		m_ids = ids;
		m_name = name;
		m_beforeLevel = beforeLevel;
		m_afterLevel = afterLevel;
		m_beforeLevelcap = beforeLevelcap;
		m_afterLevelcap = afterLevelcap;
		creareAnim(id, ids);
	}

	/// <summary>
	/// アニメーションの生成. 素材の枚数(1～8)で作り分ける
	/// </summary>
	public virtual void creareAnim(int id, int[] ids)
	{
		// A length of 0 or above 8 matches no case and leaves m_anim unchanged.
		switch (ids.Length)
		{
		case 1: m_anim = createAnimation_01(id, ids); break;
		case 2: m_anim = createAnimation_02(id, ids); break;
		case 3: m_anim = createAnimation_03(id, ids); break;
		case 4: m_anim = createAnimation_04(id, ids); break;
		case 5: m_anim = createAnimation_05(id, ids); break;
		case 6: m_anim = createAnimation_06(id, ids); break;
		case 7: m_anim = createAnimation_07(id, ids); break;
		case 8: m_anim = createAnimation_08(id, ids); break;
		}
		// The touch prompt is loaded whatever the material count, centred horizontally near the
		// bottom.
		m_touchAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes");
		m_touchAnim.m_pos.Set(360f, 440f, 0f);
	}

	/// <summary>
	/// Each wrapper passes its own suffix as num, so the virtual creareAnim can replace the choice
	/// per count.
	/// </summary>
	protected SpriteAnimeObject createAnimation_01(int id, int[] ids) { return createAnimation(1, id, ids); }
	protected SpriteAnimeObject createAnimation_02(int id, int[] ids) { return createAnimation(2, id, ids); }
	protected SpriteAnimeObject createAnimation_03(int id, int[] ids) { return createAnimation(3, id, ids); }
	protected SpriteAnimeObject createAnimation_04(int id, int[] ids) { return createAnimation(4, id, ids); }
	protected SpriteAnimeObject createAnimation_05(int id, int[] ids) { return createAnimation(5, id, ids); }
	protected SpriteAnimeObject createAnimation_06(int id, int[] ids) { return createAnimation(6, id, ids); }
	protected SpriteAnimeObject createAnimation_07(int id, int[] ids) { return createAnimation(7, id, ids); }
	protected SpriteAnimeObject createAnimation_08(int id, int[] ids) { return createAnimation(8, id, ids); }

	/// <summary>
	/// 素材 num 枚のシーケンス(num-1)を作る. アニメの card_base.png は強化元、card_0N.png は N 枚目の素材のカード画像に差し替える
	/// </summary>
	private SpriteAnimeObject createAnimation(int num, int id, int[] ids)
	{
		SpriteAnimeObject anim = new SpriteAnimeObject();
		anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka_anim.bytes");
		// The sequence index is the count minus one, so 3 materials play sequence 2.
		anim.ChangeSeq((short)(num - 1));
		// If no player was loaded, the animation is returned without texture swaps.
		if (anim.m_player == null)
		{
			return anim;
		}
		// For each source texture, card_base.png becomes the enhanced card's image and card_0N.png
		// becomes ids[N-1]. For example, with num 3, card_01 to card_03 map to ids[0] to ids[2],
		// and higher slots keep their default art.
		for (int i = 0; i < anim.m_player.m_anim.getNumSrcFile(); i++)
		{
			string name = anim.m_player.m_anim.getUnityTextureHandle(i);
			if (name.EndsWith("card_base.png"))
			{
				anim.m_player.m_anim.setUnityTextureHandle(i, GameParameter.getCordPath(id));
			}
			for (int j = 0; j < num && j < ids.Length; j++)
			{
				if (name.EndsWith("card_0" + (j + 1) + ".png"))
				{
					anim.m_player.m_anim.setUnityTextureHandle(i, GameParameter.getCordPath(ids[j]));
				}
			}
		}
		return anim;
	}

	public void setSuperLimitBreak(bool flag)
	{
		m_superLimitBreak = flag;
	}

	public void main(ValteRioInput input)
	{
		// The counter is incremented before the checks, so the first call sees frame 1.
		m_frame++;
		m_anim.Update();
		// Before loop_start, touches are ignored and the prompt does not update.
		if (m_frame < loop_start)
		{
			return;
		}
		m_touchAnim.Update();
		// Frame 180 is set back to 120 in the same call. m_anim is not reset and keeps advancing
		// on its own.
		if (m_frame > loop_end)
		{
			m_frame = loop_start;
		}
		// A null input skips the check. Only touch index 0 in the touch state ends the screen.
		if (input != null && input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH)
		{
			m_end = true;
		}
	}

	public bool isEnd()
	{
		return m_end;
	}

	public virtual void draw()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_kaihatsu_sekkei.png", 0, 0, 720, 480, 10f, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		m_anim.Draw();
		// Before berDrawFrame (60), only the background and the animation are shown.
		if (m_frame < berDrawFrame)
		{
			return;
		}
		ValteRio2DManager.drawSprite(GameParameter.getCordPath(m_id), 285, 115, 435, 325, 2f, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		string title = m_superLimitBreak ? "超限界突破！" : "強化完成！";
		drawShadowText(title, 360, 60, 18);
		drawShadowText(m_name, 360, 100, 12);
		drawShadowText("Lv " + m_beforeLevel + " >> " + m_afterLevel, 360, 330, 14);
		// Shown only when the cap changed. For example, a cap going from 50 to 55 prints +5.
		if (m_afterLevelcap != m_beforeLevelcap)
		{
			drawShadowText("等級上限 +" + (m_afterLevelcap - m_beforeLevelcap), 360, 360, 14);
		}
		// Shown only when the enhancing screen set a positive EXP gain.
		if (expBerAnimFlag && m_addExp > 0)
		{
			drawShadowText("EXP +" + m_addExp, 360, 390, 14);
		}
		if (m_frame >= loop_start)
		{
			m_touchAnim.Draw();
		}
	}

	// 黒の影を 2px ずらして重ねる
	protected void drawShadowText(string text, float x, float y, float size)
	{
		ValteRio2DManager.drawText(text, x + 2, y + 2, 0, Color.black, size, size, TextAnchor.MiddleCenter);
		ValteRio2DManager.drawText(text, x, y, 0, Color.white, size, size, TextAnchor.MiddleCenter);
	}
}
