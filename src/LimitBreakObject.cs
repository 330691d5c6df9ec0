/*
 * Plays a skill cut-in built from one animation file: background, text and effect layers, plus a
 * portrait for each id placed along a baked path. The constructor samples the character track once
 * into per-frame matrices and colours that all portraits share, and it staggers each id's start.
 * main counts down each id's wait, then steps its frame index, and draw renders the portraits from
 * the baked tables between the background and text layers. isEnd turns true once every index has
 * stepped past the last baked frame, so main must run each frame for the cut-in to finish.
 */
using System;
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;
using UnityEngine;

public class LimitBreakObject
{
	private byte m_mode;

	private SpriteAnimeObject m_anim = new SpriteAnimeObject();

	public List<string> m_comments = new List<string>();

	private int count;

	public int addCount;

	/// <summary>
	/// Common parent for the background, the text layer and the first depth sprite, so moving it
	/// moves those together; the second depth sprite and the effect chain from them.
	/// </summary>
	public ValteRio_Object SKillCombiAnime = new ValteRio_Object(new ValteRio.Math.Vector3(0f, 0f, 0f), new ValteRio.Math.Vector3(1f, 1f, 1f), 0f);

	public ValteRio_ReAnimeObject SkillAnimBG;

	public ValteRio_ReAnimeObject SkillAnimChara;

	public ValteRio_AnimeObject SkillAnimText;

	public ValteRio_AnimeObject SkillAnimEffect;

	private int[] chara_list;

	private bool m_se = true;

	private bool one_se = true;

	public int offset = 1120;

	public ValteRio_Sprite DepthTexture1 = new ValteRio_Sprite(new ValteRio.Math.Vector3(360f, 170f, -1f), new ValteRio.Math.Vector3(1f, 1f, 1f), 12f, "nopath", 800f, 250f, new Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(400f, 150f), new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(1f, 1f), true);

	public ValteRio_Sprite DepthTexture2 = new ValteRio_Sprite(new ValteRio.Math.Vector3(24f, 137f, -1f), new ValteRio.Math.Vector3(1f, 1f, 1f), 344f, "nopath", 800f, 280f, new Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(400f, 150f), new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(1f, 1f), true);

	/// <summary>
	/// One entry per sampled frame of the character track, shared by every portrait; charaColor is
	/// filled in step with it.
	/// </summary>
	private List<Matrix44> charaMatrix = new List<Matrix44>();

	private List<Color> charaColor = new List<Color>();

	/// <summary>
	/// waitCount and animIndexs hold one entry per id, in the order of the ids array.
	/// </summary>
	private List<float> waitCount = new List<float>();

	private List<int> animIndexs = new List<int>();

	private List<ValteRio_AnimeObject> m_ber = new List<ValteRio_AnimeObject>();

	private List<ValteRio_TextObject> m_skillText = new List<ValteRio_TextObject>();

	public LimitBreakObject(int[] ids, string[] skills)
	{
		try
		{
			SkillAnimBG = new ValteRio_ReAnimeObject(new ValteRio.Math.Vector3(0f, 0f, 10f), new ValteRio.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/skill.bytes", new Color(1f, 1f, 1f, 1f), 0, 1f);
			SkillAnimChara = new ValteRio_ReAnimeObject(new ValteRio.Math.Vector3(0f, 0f, 10f), new ValteRio.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/skill.bytes", new Color(1f, 1f, 1f, 1f), 1, 1f);
			SkillAnimText = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0f, 0f, 0f), new ValteRio.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/skill.bytes", new Color(1f, 1f, 1f, 1f), 2, 1f);
			SkillAnimEffect = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0f, 0f, 0f), new ValteRio.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/skill.bytes", new Color(1f, 1f, 1f, 1f), 4, 1f);
			DepthTexture1.root = SKillCombiAnime;
			DepthTexture2.root = DepthTexture1;
			SkillAnimBG.root = SKillCombiAnime;
			SkillAnimText.root = SKillCombiAnime;
			SkillAnimEffect.root = SkillAnimText;
			// The frame on which the track reports its end is still recorded before the break, so
			// the tables include the final pose.
			while (true)
			{
				charaMatrix.Add(Common.UnityToValteRioVal(SkillAnimChara.anim.getEndPos()));
				charaColor.Add(new Color(SkillAnimChara.anim.getEndColor().r, SkillAnimChara.anim.getEndColor().g, SkillAnimChara.anim.getEndColor().b, SkillAnimChara.anim.getEndColor().a));
				if (SkillAnimChara.anim.isEnd())
				{
					break;
				}
				SkillAnimChara.anim.Update();
				SkillAnimChara.anim.updateEndMatrixAndColor();
			}
			for (int i = 0; i < ids.Length; i++)
			{
				// Staggers the portraits: the id at index 2 waits 48 calls to main before its
				// index starts to move.
				waitCount.Add(24 * i);
				animIndexs.Add(0);
				m_ber.Add(new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0f, 0f, 0f), new ValteRio.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/skill.bytes", new Color(1f, 1f, 1f, 1f), 3, 1f));
				// Bar i starts at x 720, one 21-unit row below the previous one; main slides it
				// left once its wait is over.
				m_ber[i].pos.set(720f, i * 21, 0f);
				// skills needs at least as many entries as ids, since it is indexed by the same i.
				m_skillText.Add(new ValteRio_TextObject(new ValteRio.Math.Vector3(245f, 2f, 0f), new ValteRio.Math.Vector3(1f, 1f, 1f), 0f, skills[i], Color.white, new UnityEngine.Vector2(8f, 8f), TextAnchor.UpperRight));
				m_skillText[i].root = m_ber[i];
			}
			chara_list = ids;
		}
		catch (Exception)
		{
		}
	}

	public void main()
	{
		SkillAnimBG.main();
		SkillAnimText.main();
		SkillAnimEffect.main();
		addCount++;
		// one_se makes the opening sound play only on the first call to main.
		if (one_se)
		{
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(59));
			one_se = false;
		}
		for (int i = 0; i < m_ber.Count; i++)
		{
			if (waitCount[i] <= 0f)
			{
				// Moves 15 units per frame and clamps to 470..720, so from 720 the bar stops after
				// 17 frames (720 - 17*15 = 465, clamped to 470).
				m_ber[i].pos.x = Common.CLAMP(720f, 470f, m_ber[i].pos.x - 15f);
				m_ber[i].main();
			}
		}
		for (int i = 0; i < chara_list.Length; i++)
		{
			if (waitCount[i] <= 0f)
			{
				// The index stops at charaMatrix.Count, one past the last frame; draw skips that
				// value and isEnd waits for it.
				animIndexs[i] = Common.CLAMP(charaMatrix.Count, 0, animIndexs[i] + 1);
				continue;
			}
			waitCount[i]--;
			// Plays when a wait reaches zero; an id whose wait starts at zero (index 0) never
			// takes this path, so the sound plays only for later ids.
			if (waitCount[i] == 0f)
			{
				ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(58));
			}
		}
	}

	public void draw(float zoffset)
	{
		// The global y and z draw offsets are saved here and restored at the end, so drawing after
		// this object sees its own values again.
		float m_drawOffset = ValteRio2DManager.m_drawOffset.y;
		ValteRio2DManager.m_drawOffset.y = ValteRioSceneManager.getCameraOffset().y;
		ValteRio2DManager.clearDepth(0f, 0f, 720f, 480f);
		float m_drawOffset2 = ValteRio2DManager.m_drawOffset.z;
		ValteRio2DManager.m_drawOffset.z = zoffset;
		DepthTexture1.draw();
		DepthTexture2.draw();
		SkillAnimBG.draw();
		// Depth order is reversed only for the portraits and put back right after the loop.
		bool depthReverse = ValteRio2DManager.getDepthReverse();
		ValteRio2DManager.setDepthReverse(true);
		for (int i = 0; i < chara_list.Length; i++)
		{
			if (!(waitCount[i] > 0f) && animIndexs[i] < charaMatrix.Count)
			{
				float num = 1f;
				// In the second half of the track the portrait shrinks by up to 30 percent on a
				// square curve: with 40 frames, index 30 gives 1 - 0.3*100/400 = 0.925.
				if (animIndexs[i] >= charaMatrix.Count / 2)
				{
					num -= 0.3f * (float)((animIndexs[i] - charaMatrix.Count / 2) * (animIndexs[i] - charaMatrix.Count / 2)) / (float)(charaMatrix.Count / 2 * (charaMatrix.Count / 2));
				}
				ValteRio2DManager.drawSprite(GameParameter.createConversationPath(chara_list[i]), (0f - 280f) * num, (0f - 280f) * num, 280f * num, 280f * num, 0f, charaMatrix[animIndexs[i]], charaColor[animIndexs[i]].r, charaColor[animIndexs[i]].g, charaColor[animIndexs[i]].b, charaColor[animIndexs[i]].a, 0f, 0f, 1f, 1f);
			}
		}
		ValteRio2DManager.setDepthReverse(depthReverse);
		SkillAnimText.draw();
		SkillAnimEffect.draw();
		ValteRio2DManager.m_drawOffset.z = m_drawOffset2;
		ValteRio2DManager.m_drawOffset.y = m_drawOffset;
	}

	/// <summary>
	/// With no ids the loop never runs and the cut-in counts as ended at once.
	/// </summary>
	public bool isEnd()
	{
		for (int i = 0; i < animIndexs.Count; i++)
		{
			if (animIndexs[i] < charaMatrix.Count)
			{
				return false;
			}
		}
		return true;
	}

	public void exit()
	{
	}
}
