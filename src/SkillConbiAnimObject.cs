/*
 * Side panel listing a character's skill bonuses as rows of an icon and digits. The constructor
 * builds one row for each positive bonus in fixed order, storing the number as characters. main
 * slides the panel's x toward 640 while m_inAnim is set and back toward 720 otherwise. draw stacks
 * rows upward from the camera offset and shows nothing at 720 or beyond, so clearing m_inAnim
 * slides the panel out and hides it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class SkillConbiAnimObject
{
	private class SkillObject
	{
		/// <summary>
		/// Sequence of the window animation used as the row's icon.
		/// </summary>
		public short m_anim_index = 19;

		public char[] param = new char[1]
		{
			'0'
		};

		public bool intger;

		public SkillObject()
		{
		}

		public void main()
		{
		}

		/// <summary>
		/// Lays out a row: icon at (x, y), text sequence 11 at x+25, digits 10 apart from x+36,
		/// then sequence 12 two units after the last digit for non-integer rows; "15" puts digits
		/// at x+36 and x+46 and the suffix at x+58.
		/// </summary>
		public void draw(SpriteAnimeObject anim, SpriteAnimeObject text, float x, float y)
		{
			anim.drawSetSequenceAndTime(m_anim_index, 0f, ValteRio.Math.Matrix44.createTranslate(x, y, 0f));
			text.drawSetSequenceAndTime(11, 0f, ValteRio.Math.Matrix44.createTranslate(25f + x, y + 5f, -1f));
			for (int i = 0; i < param.Length; i++)
			{
				// Subtracting 48 turns a digit character into sequence 0 to 9.
				text.drawSetSequenceAndTime((short)((short)param[i] - 48), 0f, ValteRio.Math.Matrix44.createTranslate(36f + x + (float)(i * 10), y + 5f, -1f));
			}
			if (!intger)
			{
				text.drawSetSequenceAndTime(12, 0f, ValteRio.Math.Matrix44.createTranslate(36 + param.Length * 10 + 2 + x, y + 5f, -1f));
			}
		}
	}

	private SpriteAnimeObject m_window;

	private SpriteAnimeObject m_text;

	private List<SkillObject> m_list;

	private float m_anim_offset;

	public bool m_inAnim;

	public SkillConbiAnimObject(CharacterSkill skill)
	{
		m_window = new SpriteAnimeObject();
		m_text = new SpriteAnimeObject();
		m_list = new List<SkillObject>();
		m_inAnim = true;
		m_window.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
		m_window.ChangeSeq(19);
		m_text.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/skillnum.bytes");
		m_text.ChangeSeq(0);
		if (skill.ship > 0)
		{
			SkillObject skillObject = new SkillObject();
			skillObject.param = skill.ship.ToString().ToArray();
			skillObject.m_anim_index = 26;
			skillObject.intger = false;
			m_list.Add(skillObject);
		}
		if (skill.hp > 0f)
		{
			SkillObject skillObject2 = new SkillObject();
			// hp is a fraction shown as a whole percent: 0.15 becomes "15".
			skillObject2.param = ((int)Math.Round(100f * skill.hp)).ToString().ToArray();
			skillObject2.m_anim_index = 25;
			skillObject2.intger = false;
			m_list.Add(skillObject2);
		}
		// special adds to this, the response and defense rows and each power row, and a positive
		// special alone makes those rows appear.
		if (skill.wake > 0 || skill.special > 0)
		{
			SkillObject skillObject3 = new SkillObject();
			skillObject3.param = (skill.special + skill.wake).ToString().ToArray();
			skillObject3.m_anim_index = 24;
			skillObject3.intger = true;
			m_list.Add(skillObject3);
		}
		if (skill.response > 0 || skill.special > 0)
		{
			SkillObject skillObject4 = new SkillObject();
			skillObject4.param = (skill.special + skill.response).ToString().ToArray();
			skillObject4.m_anim_index = 23;
			skillObject4.intger = true;
			m_list.Add(skillObject4);
		}
		if (skill.defense > 0 || skill.special > 0)
		{
			SkillObject skillObject5 = new SkillObject();
			skillObject5.param = (skill.special + skill.defense).ToString().ToArray();
			skillObject5.m_anim_index = 22;
			skillObject5.intger = true;
			m_list.Add(skillObject5);
		}
		int num = 0;
		// Only grounds 1, 2 and 3 add a ground bonus; any other value adds nothing.
		switch (BattleScene.getGround())
		{
		case 1:
			num = skill.s_battle;
			break;
		case 2:
			num = skill.g_battle;
			break;
		case 3:
			num = skill.w_battle;
			break;
		}
		num += skill.special + skill.a_battle;
		if (skill.l_power + num + skill.stemi_fer + skill.add_ll_power > 0)
		{
			SkillObject skillObject6 = new SkillObject();
			skillObject6.param = (skill.l_power + num + skill.stemi_fer + skill.add_ll_power).ToString().ToArray();
			skillObject6.m_anim_index = 21;
			skillObject6.intger = true;
			m_list.Add(skillObject6);
		}
		if (skill.m_power + num + skill.stemi_middle + skill.add_ml_power > 0)
		{
			SkillObject skillObject7 = new SkillObject();
			skillObject7.param = (skill.m_power + num + skill.stemi_middle + skill.add_ml_power).ToString().ToArray();
			skillObject7.m_anim_index = 20;
			skillObject7.intger = true;
			m_list.Add(skillObject7);
		}
		if (skill.c_power + num + skill.stemi_close + skill.add_sl_power > 0)
		{
			SkillObject skillObject8 = new SkillObject();
			skillObject8.param = (skill.c_power + num + skill.stemi_close + skill.add_sl_power).ToString().ToArray();
			skillObject8.m_anim_index = 19;
			skillObject8.intger = true;
			m_list.Add(skillObject8);
		}
		if (skill.c_critical > 0)
		{
			SkillObject skillObject9 = new SkillObject();
			skillObject9.param = skill.c_critical.ToString().ToArray();
			skillObject9.m_anim_index = 18;
			skillObject9.intger = false;
			m_list.Add(skillObject9);
		}
		// Starts past 720: the first main clamps it to 720, and it reaches 640 after 17 calls,
		// staying hidden until the second.
		m_anim_offset = 730f;
		m_inAnim = true;
	}

	public void main()
	{
		if (m_inAnim)
		{
			m_anim_offset = ValteRio.Math.Common.CLAMP(720f, 640f, m_anim_offset - 5f);
		}
		else
		{
			m_anim_offset = ValteRio.Math.Common.CLAMP(720f, 640f, m_anim_offset + 5f);
		}
	}

	public void draw()
	{
		if (!(m_anim_offset >= 720f))
		{
			for (int i = 0; i < m_list.Count; i++)
			{
				// Row i sits 25 units above row i-1, with the first row at the camera's y offset
				// plus 370.
				m_list[i].draw(m_window, m_text, m_anim_offset, ValteRioSceneManager.getCameraOffset().y + 370f - (float)(i * 25));
			}
		}
	}
}
