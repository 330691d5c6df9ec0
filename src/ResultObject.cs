/*
 * Builds the rows of a quest result screen: banner panels that show earned currency, experience
 * and a running capital total, and sliding cards for units, ships, characters, option parts, a
 * helping friend and received items. The panel types share a base that lazily loads the quest
 * animation and scrolls a wide terrain strip back and forth by one pixel per draw. The card types
 * share a base whose init must run before draw, since it loads the ticket animation that the
 * level-up, lost and MVP sequences are copied from. A caller positions a card with setPos, starts
 * its slide with moveset, and calls move each frame until it returns true. Each draw then adds the
 * animated horizontal offset to every element it draws.
 */
using ValteRio;
using ValteRio.Math;
using System;
using UnityEngine;
public class ResultObject
{
	/// <summary>
	/// Base for the banner panels. Subclasses call base.draw first, because that call creates
	/// m_useful, which they use right after it.
	/// </summary>
	public class StageDrawObjectBase
	{
		/// <summary>
		/// Quest animation created on the first base draw and used by subclasses to draw labelled
		/// sequences.
		/// </summary>
		protected SpriteAnimeObject m_useful;

		/// <summary>
		/// Created only by the event-ended branch of ResultRaidBoss.draw.
		/// </summary>
		protected SpriteAnimeObject m_failure;

		/// <summary>
		/// Scroll offset of the terrain strip. It moves between 0 and 720 in steps of 1 per draw.
		/// </summary>
		protected float m_imageAnim;

		/// <summary>
		/// Scroll direction. False means the offset grows, true means it shrinks. It starts false,
		/// so the strip first scrolls left.
		/// </summary>
		protected bool m_left;

		protected float m_x;

		protected float m_y;

		protected string tipPath = string.Empty;

		protected string text = string.Empty;

		protected int logo;

		protected int cyg;

		protected int cyh;

		/// <summary>
		/// Capital total saved on the last draw where notUpdate was false. It is shown instead of a
		/// fresh sum while notUpdate is true.
		/// </summary>
		protected int m_capital_upDate;

		/// <summary>
		/// When true, the capital readout stops recomputing and keeps the last saved total.
		/// </summary>
		protected bool notUpdate;

		/// <summary>
		/// Only name, logo and loc are kept. A loc of 1 picks terrain_04, and any other value picks
		/// terrain_05 as the strip texture.
		/// </summary>
		public StageDrawObjectBase(int id, string t, byte loc, int logo, string name)
		{
			this.text = name;
			this.logo = logo;
			if (loc == 1)
			{
				this.tipPath = "terrain_04.png";
			}
			else
			{
				this.tipPath = "terrain_05.png";
			}
		}

		public void setPos(float x, float y)
		{
			this.m_x = x;
			this.m_y = y;
		}

		/// <summary>
		/// Overwrites the two values that subclasses draw: exp goes into cyg and capital into cyh.
		/// </summary>
		public void update(int exp, int capital)
		{
			this.cyg = exp;
			this.cyh = capital;
		}

		public void setnotupdate(bool bl)
		{
			this.notUpdate = bl;
		}

		/// <summary>
		/// Advances the ping-pong scroll and draws the terrain strip. The animation is loaded only
		/// once, on the first call.
		/// </summary>
		public virtual void draw()
		{
			if (this.m_useful == null)
			{
				this.m_useful = new SpriteAnimeObject();
				this.m_useful.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
				this.m_useful.ChangeSeq(0);
			}
			// The offset bounces between 0 and 720. From 0 it takes 720 draws to reach 720 and
			// flip m_left, then 720 more to return to 0.
			if (this.m_left)
			{
				this.m_imageAnim = Common.MAX(0f, this.m_imageAnim - 1f);
				if (this.m_imageAnim <= 0f)
				{
					this.m_left = false;
				}
			}
			else
			{
				this.m_imageAnim = Common.MIN(720f, this.m_imageAnim + 1f);
				if (this.m_imageAnim >= 720f)
				{
					this.m_left = true;
				}
			}
			// The strip is 1440 wide and is shifted left by the offset. The visible part slides
			// across half its width and back.
			ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "quest/" + this.tipPath, 0f, 0f, 1440f, 136f, 0f, Matrix44.createTranslate(-this.m_imageAnim, 55f, 0f), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
		}
	}

	/// <summary>
	/// Panel for a normal quest settlement. It shows the currency and experience earned plus the
	/// player's capital after adding them.
	/// </summary>
	public class ResultStageObject : ResultObject.StageDrawObjectBase
	{
		private byte m_state;

		private int m_itemID;

		private bool m_bonus;

		private string m_addExpText = string.Empty;

		private int m_minus_cap;

		/// <summary>
		/// cyg and cyh are set directly from exp and cap. The text argument passed to the base is
		/// not stored.
		/// </summary>
		public ResultStageObject(string name, int logo, int id, int exp, int cap, byte state, byte loc, int item = 0, bool bonus = false, int minus_cap = 0) : base(id, "任務精算", loc, logo, name)
		{
			this.cyg = exp;
			this.cyh = cap;
			this.m_minus_cap = minus_cap;
			this.m_state = state;
			this.m_itemID = item;
			this.m_bonus = bonus;
			// Only these six item IDs add a suffix to the experience figure. Any other value,
			// including the default 0, leaves the suffix empty.
			switch (item)
			{
			case 80000601:
				this.m_addExpText = " (1.5倍 機體)";
				break;
			case 80000602:
				this.m_addExpText = " (2.0倍 機體)";
				break;
			case 80000603:
				this.m_addExpText = " (3.0倍 機體)";
				break;
			case 80000701:
				this.m_addExpText = " (1.5倍 角色)";
				break;
			case 80000702:
				this.m_addExpText = " (2.0倍 角色)";
				break;
			case 80000703:
				this.m_addExpText = " (3.0倍 角色)";
				break;
			}
		}

		public override void draw()
		{
			base.draw();
			// A bonus result uses sequences 48 and 49 in place of 18 and 19 for the two labels.
			// The numbers are drawn 360 apart beside them.
			this.m_useful.drawSetSequenceAndTime((short)((!this.m_bonus) ? 18 : 48), 0f, Matrix44.createTranslate(0f, 15f, -1f));
			ValteRio2DManager.drawText(this.cyh.ToString(), this.m_x + 180f, this.m_y + 2f + 240f, 0f, Color.white, 10f, 10f, TextAnchor.UpperCenter);
			this.m_useful.drawSetSequenceAndTime((short)((!this.m_bonus) ? 19 : 49), 0f, Matrix44.createTranslate(0f, 15f, -1f));
			ValteRio2DManager.drawText(this.cyg.ToString() + this.m_addExpText, this.m_x + 180f + 360f, this.m_y + 2f + 240f, 0f, Color.white, 10f, 10f, TextAnchor.UpperCenter);
			this.m_useful.drawSetSequenceAndTime(23, 0f, Matrix44.createTranslate(0f, 0f, 0f));
			// The total shown is the capital before the quest, floored at 0, plus cyh, capped at
			// 99999999. Example: before 99999990 and cyh 20 gives a sum of 100000010, so the total
			// is forced to 99999999. Before -5 and cyh 30 shows 30.
			int num = this.cyh;
			int num2 = GlobalDatas.m_userdata.m_capital_before;
			if (num2 < 0)
			{
				num2 = 0;
			}
			if (num2 + num >= 99999999)
			{
				num2 = 99999999;
				num = 0;
			}
			// The total is saved only while updating is on. Once notUpdate is set, the saved value
			// is shown even if cyh or the global capital changes. If no updating draw has happened
			// yet, the saved value is still its default 0.
			if (!this.notUpdate)
			{
				this.m_capital_upDate = num2 + num;
			}
			// The black copy is drawn 1 px right and down from the white copy, which gives the
			// number a drop shadow.
			ValteRio2DManager.drawText((!this.notUpdate) ? (num2 + num).ToString() : this.m_capital_upDate.ToString(), 709f, 25f, 1f, Color.black, 12f, 12f, TextAnchor.MiddleRight);
			ValteRio2DManager.drawText((!this.notUpdate) ? (num2 + num).ToString() : this.m_capital_upDate.ToString(), 708f, 24f, 1f, Color.white, 12f, 12f, TextAnchor.MiddleRight);
		}
	}

	/// <summary>
	/// Clear-reward panel. Unlike the settlement panels, it shows the live global capital, not a
	/// computed before-plus-earned total.
	/// </summary>
	public class ResultCompensation : ResultObject.StageDrawObjectBase
	{
		public ResultCompensation(string name, int logo, int id, byte loc) : base(id, "任務過關獎勵", loc, logo, name)
		{
		}

		public override void draw()
		{
			base.draw();
			this.m_useful.drawSetSequenceAndTime(23, 0f, Matrix44.createTranslate(0f, 0f, 0f));
			ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 709f, 25f, 1f, Color.black, 12f, 12f, TextAnchor.MiddleRight);
			ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 708f, 24f, 1f, Color.white, 12f, 12f, TextAnchor.MiddleRight);
		}
	}

	/// <summary>
	/// Settlement panel for an emergency quest. It can show a gift-box notice or an event-ended
	/// view in place of the earnings rows.
	/// </summary>
	public class ResultRaidBoss : ResultObject.StageDrawObjectBase
	{
		private int m_exp;

		private int m_capital;

		private byte m_state;

		private int m_itemID;

		private bool m_bonus;

		private string m_addExpText = string.Empty;

		private int m_minus_cap;

		/// <summary>
		/// When non-zero, draw skips the base panel and shows the event-ended view instead.
		/// </summary>
		private byte m_event_end;

		public ResultRaidBoss(string name, int logo, int id, int exp, int cap, byte state, byte loc, int item = 0, bool bonus = false, int minus_cap = 0, byte event_end = 0) : base(id, "緊急任務精算", loc, logo, name)
		{
			this.cyg = exp;
			this.cyh = cap;
			this.m_minus_cap = minus_cap;
			this.m_state = state;
			this.m_itemID = item;
			this.m_bonus = bonus;
			this.m_event_end = event_end;
			// A state of 1 always clears the event-ended flag, so such a result draws the normal
			// earnings view.
			if (this.m_event_end == 1 && state == 1)
			{
				this.m_event_end = 0;
			}
			switch (item)
			{
			case 80000601:
				this.m_addExpText = " (1.5倍 機體)";
				break;
			case 80000602:
				this.m_addExpText = " (2.0倍 機體)";
				break;
			case 80000603:
				this.m_addExpText = " (3.0倍 機體)";
				break;
			case 80000701:
				this.m_addExpText = " (1.5倍 角色)";
				break;
			case 80000702:
				this.m_addExpText = " (2.0倍 角色)";
				break;
			case 80000703:
				this.m_addExpText = " (3.0倍 角色)";
				break;
			}
		}

		public override void draw()
		{
			// The normal branch needs base.draw to create m_useful. The other branch creates it
			// itself, because base.draw is not called there.
			if (this.m_event_end == 0)
			{
				base.draw();
				float num = 0f;
				// State 4 draws a band with the gift-box notice at y 192 and sets num to 50. This
				// pushes the label sprites and numbers 50 px further down.
				if (this.m_state == 4)
				{
					ValteRio2DManager.drawSprite(string.Empty, this.m_x, this.m_y, this.m_x + 720f, this.m_y + 50f, 0f, Matrix44.createTranslate(0f, 192f, 0f), 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, false, false);
					ValteRio2DManager.drawText("獎勵品已經送至禮物箱", this.m_x + 362f, this.m_y + 219f, 0f, Color.black, 12f, 12f, TextAnchor.MiddleCenter);
					ValteRio2DManager.drawText("獎勵品已經送至禮物箱", this.m_x + 360f, this.m_y + 217f, 0f, Color.yellow, 12f, 12f, TextAnchor.MiddleCenter);
					num = 50f;
				}
				this.m_useful.drawSetSequenceAndTime((short)((!this.m_bonus) ? 18 : 48), 0f, Matrix44.createTranslate(0f, 15f + num, -1f));
				ValteRio2DManager.drawText(this.cyh.ToString(), this.m_x + 180f, this.m_y + 2f + 240f + num, 0f, Color.white, 10f, 10f, TextAnchor.UpperCenter);
				this.m_useful.drawSetSequenceAndTime((short)((!this.m_bonus) ? 19 : 49), 0f, Matrix44.createTranslate(0f, 15f + num, -1f));
				ValteRio2DManager.drawText(this.cyg.ToString() + this.m_addExpText, this.m_x + 180f + 360f, this.m_y + 2f + 240f + num, 0f, Color.white, 10f, 10f, TextAnchor.UpperCenter);
			}
			else
			{
				// Here the shared animation starts on sequence 23, not 0. This is the only place
				// in the document that loads it that way.
				if (this.m_useful == null)
				{
					this.m_useful = new SpriteAnimeObject();
					this.m_useful.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
					this.m_useful.ChangeSeq(23);
				}
				if (this.m_failure == null)
				{
					this.m_failure = new SpriteAnimeObject();
					this.m_failure.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
					this.m_failure.ChangeSeq(35);
				}
				// This is the same ping-pong scroll as the base draw, repeated because base.draw
				// is skipped in this branch.
				if (this.m_left)
				{
					this.m_imageAnim = Common.MAX(0f, this.m_imageAnim - 1f);
					if (this.m_imageAnim <= 0f)
					{
						this.m_left = false;
					}
				}
				else
				{
					this.m_imageAnim = Common.MIN(720f, this.m_imageAnim + 1f);
					if (this.m_imageAnim >= 720f)
					{
						this.m_left = true;
					}
				}
				ValteRio2DManager.drawSprite(string.Empty, this.m_x, this.m_y, this.m_x + 720f, this.m_y + 50f, 0f, Matrix44.createTranslate(0f, 50f, 0f), 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, false, false);
				ValteRio2DManager.drawText("活動已經結束", this.m_x + 362f, this.m_y + 50f + 27f, 0f, Color.black, 12f, 12f, TextAnchor.MiddleCenter);
				ValteRio2DManager.drawText("活動已經結束", this.m_x + 360f, this.m_y + 50f + 25f, 0f, Color.white, 12f, 12f, TextAnchor.MiddleCenter);
				// The event-ended strip always uses terrain_04 at y 100, whatever loc chose in the
				// constructor.
				ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "quest/terrain_04.png", 0f, 0f, 1440f, 136f, 0f, Matrix44.createTranslate(-this.m_imageAnim, 100f, 0f), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
			}
			// Both branches end with the capital readout. It uses the same floor, cap and
			// notUpdate caching as ResultStageObject.
			this.m_useful.drawSetSequenceAndTime(23, 0f, Matrix44.createTranslate(0f, 0f, -1f));
			int num2 = this.cyh;
			int num3 = GlobalDatas.m_userdata.m_capital_before;
			if (num3 < 0)
			{
				num3 = 0;
			}
			if (num3 + num2 >= 99999999)
			{
				num3 = 99999999;
				num2 = 0;
			}
			if (!this.notUpdate)
			{
				this.m_capital_upDate = num3 + num2;
			}
			ValteRio2DManager.drawText((!this.notUpdate) ? (num3 + num2).ToString() : this.m_capital_upDate.ToString(), 709f, 25f, 1f, Color.black, 12f, 12f, TextAnchor.MiddleRight);
			ValteRio2DManager.drawText((!this.notUpdate) ? (num3 + num2).ToString() : this.m_capital_upDate.ToString(), 708f, 24f, 1f, Color.white, 12f, 12f, TextAnchor.MiddleRight);
		}
	}

	public class ResultEntrantRaidBoss : ResultObject.StageDrawObjectBase
	{
		private byte m_state;

		public ResultEntrantRaidBoss(string name, int logo, int id, byte state, byte loc) : base(id, "緊急任務精算", loc, logo, name)
		{
			this.m_state = state;
		}

		/// <summary>
		/// Shows the live global capital, the same way as ResultCompensation.
		/// </summary>
		public override void draw()
		{
			base.draw();
			this.m_useful.drawSetSequenceAndTime(23, 0f, Matrix44.createTranslate(0f, 0f, 0f));
			ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 709f, 25f, 1f, Color.black, 12f, 12f, TextAnchor.MiddleRight);
			ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 708f, 24f, 1f, Color.white, 12f, 12f, TextAnchor.MiddleRight);
		}
	}

	public class ResultCompensationRaidBoss : ResultObject.StageDrawObjectBase
	{
		public ResultCompensationRaidBoss(string name, int logo, int id, byte loc) : base(id, "緊急任務過關獎勵", loc, logo, name)
		{
		}

		public override void draw()
		{
			base.draw();
			this.m_useful.drawSetSequenceAndTime(23, 0f, Matrix44.createTranslate(0f, 0f, 0f));
			ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 709f, 25f, 1f, Color.black, 12f, 12f, TextAnchor.MiddleRight);
			ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 708f, 24f, 1f, Color.white, 12f, 12f, TextAnchor.MiddleRight);
		}
	}

	/// <summary>
	/// Base for the sliding cards. The subclass constructor sets the display fields, init loads the
	/// animations, and moveset plus move drive a one-shot slide whose offset every draw adds to x.
	/// </summary>
	public class ResultObjectBase
	{
		/// <summary>
		/// Receives the animated vector each animation update, so draw code can read the current
		/// slide offset from m_pos.
		/// </summary>
		public class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface
		{
			public ValteRio.Math.Vector3 m_pos = default(ValteRio.Math.Vector3);

			/// <summary>
			/// Copies vector 0 of the linked animation object into m_pos on each update.
			/// </summary>
			public void updateAnim(ValteRioAnimetionObject obj)
			{
				this.m_pos = obj.getValteRioVector3(0);
			}
		}

		protected float m_x;

		protected float m_y;

		protected bool m_lost;

		protected bool m_levelup;

		protected bool m_mvp;

		/// <summary>
		/// Copied from the wrapped object's getLasting by the unit, ship and character cards.
		/// Nothing else in this document reads it.
		/// </summary>
		protected byte m_lasting;

		protected bool m_isOp;

		protected bool m_isWS;

		protected int m_level;

		protected int m_next;

		protected string m_name = string.Empty;

		protected string m_weapon_name = string.Empty;

		protected SpriteAnimeObject m_anim = new SpriteAnimeObject();

		protected SpriteAnimeObject m_levelupAnim = new SpriteAnimeObject();

		protected SpriteAnimeObject m_lostAnim = new SpriteAnimeObject();

		protected SpriteAnimeObject m_mvpAnim = new SpriteAnimeObject();

		/// <summary>
		/// Created only when the weapon type and category are both 10 or more. When it is null, the
		/// single-weapon text layout is used.
		/// </summary>
		protected SpriteAnimeObject m_multweapon;

		protected ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();

		protected ResultObject.ResultObjectBase.TransObject m_effect_pos = new ResultObject.ResultObjectBase.TransObject();

		/// <summary>
		/// 0 is idle, 1 is sliding, and 2 is finished. Draw treats 3 as a pinned state with the
		/// offset fixed at 820.
		/// </summary>
		protected byte m_move_mode;

		protected byte m_play_se_no;

		protected bool m_play_se_flag;

		/// <summary>
		/// Must run before the first draw, because m_anim has no data until it does. The three
		/// extra animations are copies of the ticket animation, moved to sequences 10, 29 and 8.
		/// </summary>
		public void init()
		{
			this.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
			this.m_levelupAnim.copy(this.m_anim);
			this.m_levelupAnim.ChangeSeq(10);
			this.m_lostAnim.copy(this.m_anim);
			this.m_lostAnim.ChangeSeq(29);
			this.m_mvpAnim.copy(this.m_anim);
			this.m_mvpAnim.ChangeSeq(8);
			this.m_move_mode = 0;
			this.m_play_se_flag = false;
		}

		/// <summary>
		/// Also moves the card background animation, so subclasses that override this must still
		/// call the base.
		/// </summary>
		public virtual void setPos(float x, float y)
		{
			this.m_x = x;
			this.m_y = y;
			this.m_anim.m_pos.Set(x, y, 0f);
		}

		public float getPosY()
		{
			return this.m_y;
		}

		public byte getMoveMode()
		{
			return this.m_move_mode;
		}

		public void setMoveMode(byte mode)
		{
			this.m_move_mode = mode;
		}

		/// <summary>
		/// Queues a slide that starts at (x, y) and has one key at frame 20 with an x of 820. This
		/// puts the card into mode 1. A level-up card always plays sound 33, whatever play_se_no
		/// says.
		/// </summary>
		public void moveset(float x, float y, byte play_se_no = 0)
		{
			this.setAnimetionObject_pos(x, y, 0f, 20, 820f, 0f, 0f);
			this.m_move_mode = 1;
			this.m_play_se_flag = false;
			this.m_play_se_no = play_se_no;
			if (this.m_levelup)
			{
				this.m_play_se_no = 33;
			}
		}

		/// <summary>
		/// Returns false while idle or still sliding, and true only on calls after the slide has
		/// finished. The frame on which all animations end sets mode 2 but still returns false.
		/// </summary>
		public bool move()
		{
			if (this.m_move_mode == 0)
			{
				return false;
			}
			if (this.m_move_mode == 2)
			{
				return true;
			}
			this.m_animManager.update();
			if (this.m_animManager.isAllEnd())
			{
				this.m_move_mode = 2;
			}
			// The sound plays once per moveset, on the first move call in mode 1. A sound number
			// of 0 plays nothing but still sets the flag.
			if (!this.m_play_se_flag)
			{
				if (this.m_play_se_no != 0)
				{
					ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(this.m_play_se_no), 0);
				}
				this.m_play_se_flag = true;
			}
			return false;
		}

		/// <summary>
		/// Builds a non-looping animation object linked to m_effect_pos and adds it to the manager.
		/// linkUpdate is then called so the linked position reflects the new object right away.
		/// </summary>
		private void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez)
		{
			ValteRioAnimetionObject valteRioAnimetionObject = new ValteRioAnimetionObject(new ValteRio.Math.Vector4(px, py, pz, 1f), new ValteRio.Math.Vector4(0f, 0f, 0f, 0f), new ValteRio.Math.Vector4(1f, 1f, 1f, 1f), new ValteRio.Math.Vector4(0.5f, 0.5f, 0.5f, 1f));
			valteRioAnimetionObject.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new ValteRio.Math.Vector4(ex, ey, ez, 0f)));
			valteRioAnimetionObject.m_linkObject = this.m_effect_pos;
			valteRioAnimetionObject.isLoop = false;
			this.m_animManager.addObject(new ValteRioAnimObjManager.ListObject(valteRioAnimetionObject, true));
			this.m_animManager.linkUpdate();
		}

		public bool isWS()
		{
			return this.m_isWS;
		}

		/// <summary>
		/// Mode 3 pins the offset at 820 before drawing. Other modes use whatever the last
		/// animation update wrote.
		/// </summary>
		public virtual void draw()
		{
			if (this.m_move_mode == 3)
			{
				this.m_effect_pos.m_pos.set(820f, 0f, 0f);
			}
			this.m_anim.Draw(Matrix44.createTranslate(this.m_x + this.m_effect_pos.m_pos.x, this.m_y, 0f));
		}
	}

	/// <summary>
	/// Card for a unit. It shows a thumbnail, its level or level change, its weapon name and its
	/// own name.
	/// </summary>
	public class ResultUnitObject : ResultObject.ResultObjectBase
	{
		private MSObject m_object;

		private string path = string.Empty;

		private float m_nameSize = 10f;

		private float m_weaponNameSize = 10f;

		/// <summary>
		/// level goes to the object factory. next is the number of levels gained: with level 12 and
		/// next 3, m_next is 12 and m_level is 9, so a level-up card reads "Lv 9 &gt;&gt; 12".
		/// </summary>
		public ResultUnitObject(int id, bool levelup, bool lost, bool mvp, int level = 1, int next = 0)
		{
			this.m_object = MSObject.createObjectNoSave(id, (short)level, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
			this.path = GameParameter.createUnitThumbnailPath(id, false);
			this.m_levelup = levelup;
			this.m_lost = lost;
			this.m_mvp = mvp;
			this.m_next = (int)this.m_object.getLevel();
			this.m_level = (int)(this.m_object.getLevel() - next);
			this.m_name = this.m_object.getName();
			this.m_isWS = false;
			this.m_isOp = false;
			this.m_lasting = this.m_object.getLasting();
			// The font size drops in steps of 0.1 from 10 until the name measures 375 or less at
			// that size. The weapon name loop does the same against 315.
			while ((float)ValteRio2DManager.getStringWidth(this.m_name, this.m_nameSize) > 375f)
			{
				this.m_nameSize -= 0.1f;
			}
			while ((float)ValteRio2DManager.getStringWidth(this.m_object.getWeaponName(), this.m_weaponNameSize) > 315f)
			{
				this.m_weaponNameSize -= 0.1f;
			}
			this.m_weapon_name = this.m_object.getWeaponName();
			// Multi-weapon units keep only the text before the first comma. For example, "A,B"
			// becomes "A", while a name with no comma stays whole.
			if (this.m_object.getWeaponType() >= 10 && this.m_object.getWeaponCategory() >= 10)
			{
				if (this.m_weapon_name.Split(new char[]
				{
					','
				}).Length >= 2)
				{
					this.m_weapon_name = this.m_weapon_name.Split(new char[]
					{
						','
					})[0];
				}
				this.m_multweapon = new SpriteAnimeObject();
				this.m_multweapon.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori.bytes");
				this.m_multweapon.ChangeSeq(33);
			}
		}

		public override void draw()
		{
			// The background switches to sequence 5 once. Later draws leave the sequence alone so
			// it keeps animating.
			if (this.m_anim.GetSeqIndex() != 5)
			{
				this.m_anim.ChangeSeq(5);
				this.m_anim.Update();
			}
			base.draw();
			ValteRio2DManager.drawSprite(this.path, 0f, 0f, 88f, 88f, 0f, Matrix44.createTranslate(this.m_x + 10f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
			// A level-up shows the old and new level in larger text, with the level-up animation
			// 190 px to the right. Otherwise only the current level is shown.
			if (this.m_levelup)
			{
				ValteRio2DManager.drawText(this.m_x + 120f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f, TextAnchor.UpperLeft, new ValteRioFontSystem.ValteRioStringData[]
				{
					ValteRioFontSystem.ValteRioStringData.createObject(string.Concat(new object[]
					{
						"Lv ",
						this.m_level,
						" >> ",
						this.m_next
					}), 1.2f, Color.black)
				});
				this.m_levelupAnim.Update();
				this.m_levelupAnim.Draw(Matrix44.createTranslate(this.m_x + 310f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f));
			}
			else
			{
				ValteRio2DManager.drawText("Lv " + this.m_level, this.m_x + 120f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f, Color.black, 10f, 10f, TextAnchor.UpperLeft);
			}
			float stringSize_Width = 0f;
			// With the multi-weapon marker, the weapon text starts 20 px further right and its
			// width limit drops from 320 to 300.
			if (this.m_multweapon != null)
			{
				stringSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_weapon_name, 10f, 300f);
				this.m_multweapon.m_pos = new UnityEngine.Vector3(this.m_x + 190f + this.m_effect_pos.m_pos.x, this.m_y + 83f, 0f);
				this.m_multweapon.Update();
				this.m_multweapon.Draw();
				ValteRio2DManager.drawText(this.m_weapon_name, this.m_x + 200f + this.m_effect_pos.m_pos.x, this.m_y + 83f, 0f, Color.black, stringSize_Width, 10f, TextAnchor.MiddleLeft);
			}
			else
			{
				stringSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_weapon_name, 10f, 320f);
				ValteRio2DManager.drawText(this.m_weapon_name, this.m_x + 180f + this.m_effect_pos.m_pos.x, this.m_y + 83f, 0f, Color.black, stringSize_Width, 10f, TextAnchor.MiddleLeft);
			}
			stringSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_name, 10f, 380f);
			ValteRio2DManager.drawText(this.m_name, this.m_x + 120f + this.m_effect_pos.m_pos.x, this.m_y + 50f, 0f, Color.black, stringSize_Width, 10f, TextAnchor.MiddleLeft);
		}
	}

	/// <summary>
	/// Ship version of the unit card. It uses a 176-wide thumbnail, so its text columns sit 90 px
	/// further right.
	/// </summary>
	public class ResultShipObject : ResultObject.ResultObjectBase
	{
		private WSObject m_object;

		private string path = string.Empty;

		private float m_nameSize = 10f;

		private float m_weaponNameSize = 10f;

		public ResultShipObject(int id, bool levelup, bool lost, bool mvp, int level = 1, int next = 0)
		{
			this.m_object = WSObject.createObjectNoSave(id, (short)level, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
			this.path = GameParameter.createShipThumbnailPath(id, false);
			this.m_levelup = levelup;
			this.m_lost = lost;
			this.m_mvp = mvp;
			this.m_next = (int)this.m_object.getLevel();
			this.m_level = (int)(this.m_object.getLevel() - next);
			this.m_name = this.m_object.getName();
			this.m_isWS = true;
			this.m_isOp = false;
			this.m_lasting = this.m_object.getLasting();
			while ((float)ValteRio2DManager.getStringWidth(this.m_name, this.m_nameSize) > 375f)
			{
				this.m_nameSize -= 0.1f;
			}
			while ((float)ValteRio2DManager.getStringWidth(this.m_object.getWeaponName(), this.m_weaponNameSize) > 315f)
			{
				this.m_weaponNameSize -= 0.1f;
			}
			this.m_weapon_name = this.m_object.getWeaponName();
			if (this.m_object.getWeaponType() >= 10 && this.m_object.getWeaponCategory() >= 10)
			{
				if (this.m_weapon_name.Split(new char[]
				{
					','
				}).Length >= 2)
				{
					this.m_weapon_name = this.m_weapon_name.Split(new char[]
					{
						','
					})[0];
				}
				this.m_multweapon = new SpriteAnimeObject();
				this.m_multweapon.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori.bytes");
				this.m_multweapon.ChangeSeq(33);
			}
		}

		/// <summary>
		/// Shifts the card 88 px left, half the thumbnail width, relative to the position the
		/// caller passes.
		/// </summary>
		public override void setPos(float x, float y)
		{
			base.setPos(x - 88f, y);
		}

		public override void draw()
		{
			// Ships use background sequence 3.
			if (this.m_anim.GetSeqIndex() != 3)
			{
				this.m_anim.ChangeSeq(3);
				this.m_anim.Update();
			}
			base.draw();
			ValteRio2DManager.drawSprite(this.path, 0f, 0f, 176f, 88f, 0f, Matrix44.createTranslate(this.m_x + 10f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
			if (this.m_levelup)
			{
				ValteRio2DManager.drawText(this.m_x + 210f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f, TextAnchor.UpperLeft, new ValteRioFontSystem.ValteRioStringData[]
				{
					ValteRioFontSystem.ValteRioStringData.createObject(string.Concat(new object[]
					{
						"Lv ",
						this.m_level,
						" >> ",
						this.m_next
					}), 1.2f, Color.black)
				});
				this.m_levelupAnim.Update();
				this.m_levelupAnim.Draw(Matrix44.createTranslate(this.m_x + 410f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f));
			}
			else
			{
				ValteRio2DManager.drawText("Lv " + this.m_level, this.m_x + 210f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f, Color.black, 10f, 10f, TextAnchor.UpperLeft);
			}
			float stringSize_Width = 0f;
			if (this.m_multweapon != null)
			{
				stringSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_weapon_name, 10f, 300f);
				this.m_multweapon.m_pos = new UnityEngine.Vector3(this.m_x + 280f + this.m_effect_pos.m_pos.x, this.m_y + 83f, 0f);
				this.m_multweapon.Update();
				this.m_multweapon.Draw();
				ValteRio2DManager.drawText(this.m_weapon_name, this.m_x + 290f + this.m_effect_pos.m_pos.x, this.m_y + 83f, 0f, Color.black, stringSize_Width, 10f, TextAnchor.MiddleLeft);
			}
			else
			{
				stringSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_weapon_name, 10f, 320f);
				ValteRio2DManager.drawText(this.m_weapon_name, this.m_x + 270f + this.m_effect_pos.m_pos.x, this.m_y + 83f, 0f, Color.black, stringSize_Width, 10f, TextAnchor.MiddleLeft);
			}
			stringSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_name, 10f, 380f);
			ValteRio2DManager.drawText(this.m_name, this.m_x + 210f + this.m_effect_pos.m_pos.x, this.m_y + 50f, 0f, Color.black, stringSize_Width, 10f, TextAnchor.MiddleLeft);
		}
	}

	/// <summary>
	/// Character card. It draws the level and name but no weapon line.
	/// </summary>
	public class ResultCharaObject : ResultObject.ResultObjectBase
	{
		private CharaObject m_object;

		private string path = string.Empty;

		private float m_nameSize = 10f;

		public ResultCharaObject(int id, bool levelup, bool lost, bool mvp, int level = 1, int next = 0)
		{
			this.m_object = CharaObject.createObjectNoSave(id, (short)level, 0);
			this.path = GameParameter.createCharaThumbnailPath(id, false, false);
			this.m_levelup = levelup;
			this.m_lost = lost;
			this.m_mvp = mvp;
			this.m_next = next;
			// m_next ends up as the object's level and m_level as that level minus next, the same
			// as in the unit card.
			this.m_next = (int)this.m_object.getLevel();
			this.m_level = (int)(this.m_object.getLevel() - next);
			this.m_isWS = false;
			this.m_isOp = false;
			this.m_lasting = this.m_object.getLasting();
			this.m_name = this.m_object.getName();
		}

		public override void draw()
		{
			if (this.m_anim.GetSeqIndex() != 23)
			{
				this.m_anim.ChangeSeq(23);
				this.m_anim.Update();
			}
			base.draw();
			ValteRio2DManager.drawSprite(this.path, 0f, 0f, 88f, 88f, 0f, Matrix44.createTranslate(this.m_x + 10f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
			if (this.m_levelup)
			{
				ValteRio2DManager.drawText(this.m_x + 120f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f, TextAnchor.UpperLeft, new ValteRioFontSystem.ValteRioStringData[]
				{
					ValteRioFontSystem.ValteRioStringData.createObject(string.Concat(new object[]
					{
						"Lv ",
						this.m_level,
						" >> ",
						this.m_next
					}), 1.2f, Color.black)
				});
				this.m_levelupAnim.Update();
				this.m_levelupAnim.Draw(Matrix44.createTranslate(this.m_x + 310f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f));
			}
			else
			{
				ValteRio2DManager.drawText("Lv " + this.m_level, this.m_x + 120f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f, Color.black, 10f, 10f, TextAnchor.UpperLeft);
			}
			float stringSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_name, 10f, 380f);
			ValteRio2DManager.drawText(this.m_name, this.m_x + 120f + this.m_effect_pos.m_pos.x, this.m_y + 50f, 0f, Color.black, stringSize_Width, 10f, TextAnchor.MiddleLeft);
		}
	}

	/// <summary>
	/// Option part card. m_level is never set, so no level is drawn, only the thumbnail and name on
	/// sequence 22.
	/// </summary>
	public class ResultOptionPartObject : ResultObject.ResultObjectBase
	{
		private OpObject m_object;

		private string path = string.Empty;

		public ResultOptionPartObject(int id, bool levelup, bool lost, bool mvp, short next = 0)
		{
			this.m_object = OpObject.createObjectNoSave(id, 1);
			this.path = GameParameter.createOptionPartThumbnailPath(id, false);
			this.m_levelup = levelup;
			this.m_lost = lost;
			this.m_mvp = mvp;
			this.m_next = (int)next;
			this.m_name = this.m_object.getName();
			this.m_isWS = false;
			this.m_isOp = true;
		}

		public override void draw()
		{
			if (this.m_anim.GetSeqIndex() != 22)
			{
				this.m_anim.ChangeSeq(22);
				this.m_anim.Update();
			}
			base.draw();
			ValteRio2DManager.drawSprite(this.path, 0f, 0f, 88f, 88f, 0f, Matrix44.createTranslate(this.m_x + 5f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
			float stringSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_name, 10f, 380f);
			ValteRio2DManager.drawText(this.m_name, this.m_x + 120f + this.m_effect_pos.m_pos.x, this.m_y + 50f, 0f, Color.black, stringSize_Width, 10f, TextAnchor.MiddleLeft);
		}
	}

	public class ResultFriendObject : ResultObject.ResultObjectBase
	{
		public FriendData_Quest m_friend;

		private string path = string.Empty;

		private float m_nameSize = 10f;

		/// <summary>
		/// Only the leader thumbnail path and the friend's name are taken from the friend data.
		/// </summary>
		public ResultFriendObject(FriendData_Quest friend)
		{
			this.path = GameParameter.createUnitThumbnailPath(friend.m_leader_id, false);
			this.m_isWS = false;
			this.m_isOp = false;
			this.m_name = friend.m_friend_name;
		}

		public override void draw()
		{
			if (this.m_anim.GetSeqIndex() != 23)
			{
				this.m_anim.ChangeSeq(23);
				this.m_anim.Update();
			}
			base.draw();
			ValteRio2DManager.drawSprite(this.path, 0f, 0f, 88f, 88f, 0f, Matrix44.createTranslate(this.m_x + 10f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
			// The width returned for the name is stored in m_nameSize and passed as the text size
			// argument. A fixed two-line message is drawn under the name.
			this.m_nameSize = ValteRio2DManager.getStringSafeSize_Width(this.m_name, 10f, 380f);
			ValteRio2DManager.drawText(this.m_name, this.m_x + 120f + this.m_effect_pos.m_pos.x, this.m_y + 10f, 0f, Color.black, this.m_nameSize, 10f, TextAnchor.UpperLeft);
			ValteRio2DManager.drawText("做為援護酬勞\n５ ＧＪ點數已經發送。", this.m_x + 120f + this.m_effect_pos.m_pos.x, this.m_y + 40f, 0f, Color.black, 10f, 10f, TextAnchor.UpperLeft);
		}
	}

	/// <summary>
	/// Card for a received item. It draws the present's texture and name.
	/// </summary>
	public class ResultOpItemObject : ResultObject.ResultObjectBase
	{
		private string path = string.Empty;

		public ResultOpItemObject(PresentsList.PresentsObject present)
		{
			this.path = present.m_texpath;
			this.m_levelup = false;
			this.m_lost = false;
			this.m_mvp = false;
			this.m_next = 0;
			this.m_name = present.m_cardName;
			this.m_isWS = false;
			this.m_isOp = true;
			// For ID 60000001 with a value above 1, the displayed name is rebuilt to include the
			// count. A value of 1 keeps the present's own card name.
			if (present.getID() == 60000001 && present.getValue() > 1)
			{
				this.m_name = "免費轉蛋券" + present.getValue() + "張";
			}
		}

		public override void draw()
		{
			if (this.m_anim.GetSeqIndex() != 23)
			{
				this.m_anim.ChangeSeq(23);
				this.m_anim.Update();
			}
			base.draw();
			ValteRio2DManager.drawSprite(this.path, 0f, 0f, 88f, 88f, 0f, Matrix44.createTranslate(this.m_x + 5f + this.m_effect_pos.m_pos.x, this.m_y + 8f, 0f), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
			float stringSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_name, 10f, 380f);
			ValteRio2DManager.drawText(this.m_name, this.m_x + 120f + this.m_effect_pos.m_pos.x, this.m_y + 50f, 0f, Color.black, stringSize_Width, 10f, TextAnchor.MiddleLeft);
		}
	}
}
