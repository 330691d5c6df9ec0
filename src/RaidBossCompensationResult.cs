/*
 * Shows the reward screen after a raid boss fight ends. It keeps only the discoverer,
 * participation and MVP rewards that belong to the local user, builds a display object for each
 * kept reward, and slides them into a scrolling window. init filters the server response and lays
 * out the objects. main then runs a per-frame state machine: the full-screen ResultAnimetionObject
 * plays first, then the guide banners and cards slide in, held back by m_effect_lock and the
 * scroll helper, and last the exit buttons appear. draw and draw_frame read the same mode bytes
 * and lists as main, so what is drawn follows the step main has reached.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A MenuScene sub-scene; the manager passed in is used to replace the scene stack and to start
/// network requests.
/// </summary>
internal class RaidBossCompensationResult : MenuScene.MenuSubScene
{
	/// <summary>
	/// Only stores its arguments; all loading is done in init. init writes nulls into the reward
	/// arrays reached through raid_boss_info, so anything else holding those arrays sees the
	/// filtered rewards afterwards.
	/// </summary>
	public RaidBossCompensationResult(MenuScene manager, PrilaLio.GameConnectProt.raid_boss_end_R raid_boss_info, ResultScene.NextParam param)
	{
		this.m_manager = manager;
		this.m_param = param;
		this.m_raid_boss_info = raid_boss_info;
	}

	/// <summary>
	/// Builds every visual, then filters the rewards down to those of the current user and creates
	/// at most one display object per reward slot. All of them start off-screen at x -720 and slide
	/// in later from main. The content height of the scroll window is computed from how many
	/// objects were made.
	/// </summary>
	public override void init()
	{
		this.m_result_anim = new SpriteAnimeObject();
		this.m_result_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
		// Sequence 52 is used when m_param.m_gbreak is true, otherwise 44; the object is drawn
		// inside the scroll window by draw_frame.
		this.m_result_anim.ChangeSeq((!this.m_param.m_gbreak) ? (short)44 : (short)52);
		this.m_result_anim.m_pos.Set(0f, 15f, 10f);
		this.m_result_anim.Update();
		// Third button, at y 180. draw shows it only once a raid boss stage ID and index are saved
		// in LocalSaveData and the effects have ended; main uses it to go to that stage.
		this.m_nextButton3 = new ValteRioTouchButton();
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		spriteAnimeObject.ChangeSeq(44);
		this.m_nextButton3.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
		this.m_nextButton3.Pos.Set(630f, 180f, 0f);
		this.m_nextButton3.noTouchIndex = 44;
		this.m_nextButton3.onTouchIndex = 45;
		this.m_nextButton3.Width = 80f;
		this.m_nextButton3.Height = 80f;
		this.m_nextButton3.m_touchSe = 4;
		SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
		spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		spriteAnimeObject2.ChangeSeq(26);
		// At y 380, this button works as the skip button while the effects play. Once they end it
		// is re-skinned to sequences 2/3 and leads back to MainWindow.
		this.m_nextButton2 = new ValteRioTouchButton();
		this.m_nextButton2.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
		this.m_nextButton2.Pos.Set(630f, 380f, 0f);
		this.m_nextButton2.noTouchIndex = 26;
		this.m_nextButton2.onTouchIndex = 27;
		this.m_nextButton2.Width = 80f;
		this.m_nextButton2.Height = 80f;
		this.m_nextButton2.m_touchSe = 4;
		// The id string must parse as an integer or int.Parse throws. The second argument is the
		// integer quotient by 1000, e.g. id "12034" gives 12.
		this.m_stageInfo = new ResultObject.ResultCompensationRaidBoss(this.m_param.m_info.name, int.Parse(this.m_param.m_info.id) / 1000, int.Parse(this.m_param.m_info.id), this.m_param.m_win);
		ValteRioDebugLogSystem.debugLog("獎勵卡片査定--------------------");
		// Set when the current user is listed as an MVP.
		bool flag = false;
		// Every entry up to mvp_num is checked with no early exit. Repeated matches only null the
		// same slots again.
		for (int num = 0; num < this.m_raid_boss_info.mvp_num; num++)
		{
			if (this.m_raid_boss_info.mvp_user_id[num] == GlobalDatas.m_userdata.m_userID)
			{
				flag = true;
				ValteRioDebugLogSystem.debugLog("因為自己是MVP因此放棄發現者・参加者獎勵");
				// An MVP keeps only the MVP reward: the discoverer and participation slots are
				// dropped even if the user also qualifies for them.
				this.m_raid_boss_info.discoverer_cord[0] = null;
				this.m_raid_boss_info.participation_cord[0] = null;
			}
		}
		if (!flag)
		{
			ValteRioDebugLogSystem.debugLog("因為自己不是MVP因此放棄MVP獎勵");
			// A user who is not an MVP never sees the MVP reward, whatever the server sent.
			this.m_raid_boss_info.mvp_cord[0] = null;
		}
		// A single user ID is compared here, so only one discoverer can receive this reward.
		if (this.m_raid_boss_info.discoverer_user_id != GlobalDatas.m_userdata.m_userID)
		{
			ValteRioDebugLogSystem.debugLog("因為自己不是發現者因此放棄發現者獎勵");
			this.m_raid_boss_info.discoverer_cord[0] = null;
		}
		bool flag2 = false;
		// Stops at the first match; only membership matters.
		for (int num2 = 0; num2 < this.m_raid_boss_info.participation_num; num2++)
		{
			if (this.m_raid_boss_info.participation_user_id[num2] == GlobalDatas.m_userdata.m_userID)
			{
				flag2 = true;
				break;
			}
		}
		if (!flag2)
		{
			ValteRioDebugLogSystem.debugLog("因為自己不是参加者因此放棄参加者獎勵");
			this.m_raid_boss_info.participation_cord[0] = null;
		}
		ValteRioDebugLogSystem.debugLog("------------------------------");
		// These three checks only log what survived the filtering; the display objects are built
		// below.
		if (this.m_raid_boss_info.discoverer_cord[0] != null)
		{
			ValteRioDebugLogSystem.debugLog("顯示：發現者獎勵：" + this.m_raid_boss_info.discoverer_cord[0].card_id);
		}
		if (this.m_raid_boss_info.participation_cord[0] != null)
		{
			ValteRioDebugLogSystem.debugLog("顯示：参加者獎勵：" + this.m_raid_boss_info.participation_cord[0].card_id);
		}
		if (this.m_raid_boss_info.mvp_cord[0] != null)
		{
			ValteRioDebugLogSystem.debugLog("顯示：MVP獎勵：" + this.m_raid_boss_info.mvp_cord[0].card_id);
		}
		// A null slot or card_id 0 yields no object. The type picks the object class: 3, 1 and 2
		// also need card_id at or above 40000000, 30000000 and 20000000. Types 4, 5 and 6 to 16
		// become item objects built through PresentsObject. Any other type is shown as nothing.
		if (this.m_raid_boss_info.discoverer_cord[0] != null && this.m_raid_boss_info.discoverer_cord[0].card_id != 0)
		{
			if (this.m_raid_boss_info.discoverer_cord[0].type == 3 && this.m_raid_boss_info.discoverer_cord[0].card_id >= 40000000)
			{
				// Count is still 0 here, because init adds at most one object per list, so py is
				// 250. The extra 50 would only apply to a later entry.
				float py = (float)(250 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50));
				// Index 0 below is always the object just added, since the list was empty.
				this.m_dis_bonusCord.Add(new ResultObject.ResultCharaObject(this.m_raid_boss_info.discoverer_cord[0].card_id, false, false, false, 1, 0));
				this.m_dis_bonusCord[0].setPos(-720f, py);
				this.m_dis_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.discoverer_cord[0].type == 1 && this.m_raid_boss_info.discoverer_cord[0].card_id >= 30000000)
			{
				float py2 = (float)(250 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50));
				this.m_dis_bonusCord.Add(new ResultObject.ResultUnitObject(this.m_raid_boss_info.discoverer_cord[0].card_id, false, false, false, 1, 0));
				this.m_dis_bonusCord[0].setPos(-720f, py2);
				this.m_dis_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.discoverer_cord[0].type == 2 && this.m_raid_boss_info.discoverer_cord[0].card_id >= 20000000)
			{
				float py3 = (float)(250 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50));
				this.m_dis_bonusCord.Add(new ResultObject.ResultShipObject(this.m_raid_boss_info.discoverer_cord[0].card_id, false, false, false, 1, 0));
				this.m_dis_bonusCord[0].setPos(-720f, py3);
				this.m_dis_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.discoverer_cord[0].type == 4)
			{
				float py4 = (float)(250 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50));
				// Types 4 and above are converted to a present entry first, so their look comes
				// from PresentsObject rather than from the card ID.
				this.m_dis_bonusCord.Add(new ResultObject.ResultOpItemObject(PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(this.m_raid_boss_info.discoverer_cord[0]))));
				this.m_dis_bonusCord[0].setPos(-720f, py4);
				this.m_dis_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.discoverer_cord[0].type == 5)
			{
				float py5 = (float)(250 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50));
				this.m_dis_bonusCord.Add(new ResultObject.ResultOpItemObject(PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(this.m_raid_boss_info.discoverer_cord[0]))));
				this.m_dis_bonusCord[0].setPos(-720f, py5);
				this.m_dis_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.discoverer_cord[0].type >= 6 && this.m_raid_boss_info.discoverer_cord[0].type <= 16)
			{
				float py6 = (float)(250 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50));
				this.m_dis_bonusCord.Add(new ResultObject.ResultOpItemObject(PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(this.m_raid_boss_info.discoverer_cord[0]))));
				this.m_dis_bonusCord[0].setPos(-720f, py6);
				this.m_dis_bonusCord[0].init();
			}
		}
		// Same type rules as the discoverer block; the result goes into m_col_bonusCord.
		if (this.m_raid_boss_info.participation_cord[0] != null && this.m_raid_boss_info.participation_cord[0].card_id != 0)
		{
			if (this.m_raid_boss_info.participation_cord[0].type == 3 && this.m_raid_boss_info.participation_cord[0].card_id >= 40000000)
			{
				float py7 = (float)(250 + ((this.m_col_bonusCord.Count <= 0) ? 0 : 50));
				this.m_col_bonusCord.Add(new ResultObject.ResultCharaObject(this.m_raid_boss_info.participation_cord[0].card_id, false, false, false, 1, 0));
				this.m_col_bonusCord[0].setPos(-720f, py7);
				this.m_col_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.participation_cord[0].type == 1 && this.m_raid_boss_info.participation_cord[0].card_id >= 30000000)
			{
				float py8 = (float)(250 + ((this.m_col_bonusCord.Count <= 0) ? 0 : 50));
				this.m_col_bonusCord.Add(new ResultObject.ResultUnitObject(this.m_raid_boss_info.participation_cord[0].card_id, false, false, false, 1, 0));
				this.m_col_bonusCord[0].setPos(-720f, py8);
				this.m_col_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.participation_cord[0].type == 2 && this.m_raid_boss_info.participation_cord[0].card_id >= 20000000)
			{
				float py9 = (float)(250 + ((this.m_col_bonusCord.Count <= 0) ? 0 : 50));
				this.m_col_bonusCord.Add(new ResultObject.ResultShipObject(this.m_raid_boss_info.participation_cord[0].card_id, false, false, false, 1, 0));
				this.m_col_bonusCord[0].setPos(-720f, py9);
				this.m_col_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.participation_cord[0].type == 4)
			{
				float py10 = (float)(250 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50));
				this.m_col_bonusCord.Add(new ResultObject.ResultOpItemObject(PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(this.m_raid_boss_info.participation_cord[0]))));
				this.m_col_bonusCord[0].setPos(-720f, py10);
				this.m_col_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.participation_cord[0].type == 5)
			{
				float py11 = (float)(250 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50));
				this.m_col_bonusCord.Add(new ResultObject.ResultOpItemObject(PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(this.m_raid_boss_info.participation_cord[0]))));
				this.m_col_bonusCord[0].setPos(-720f, py11);
				this.m_col_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.participation_cord[0].type >= 6 && this.m_raid_boss_info.participation_cord[0].type <= 16)
			{
				float py12 = (float)(250 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50));
				this.m_col_bonusCord.Add(new ResultObject.ResultOpItemObject(PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(this.m_raid_boss_info.participation_cord[0]))));
				this.m_col_bonusCord[0].setPos(-720f, py12);
				this.m_col_bonusCord[0].init();
			}
		}
		// MVP objects are placed below both other groups. Each group takes 110 per object plus a
		// 50 header when it is non-empty.
		if (this.m_raid_boss_info.mvp_cord[0] != null && this.m_raid_boss_info.mvp_cord[0].card_id != 0)
		{
			if (this.m_raid_boss_info.mvp_cord[0].type == 3 && this.m_raid_boss_info.mvp_cord[0].card_id >= 40000000)
			{
				// Example: one discoverer object and no participation object gives 250 + 110 + 50
				// = 410. With both lists empty it is 250.
				float py13 = (float)(250 + this.m_dis_bonusCord.Count * 110 + this.m_col_bonusCord.Count * 110 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50) + ((this.m_col_bonusCord.Count <= 0) ? 0 : 50));
				this.m_mvp_bonusCord.Add(new ResultObject.ResultCharaObject(this.m_raid_boss_info.mvp_cord[0].card_id, false, false, false, 1, 0));
				this.m_mvp_bonusCord[0].setPos(-720f, py13);
				this.m_mvp_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.mvp_cord[0].type == 1 && this.m_raid_boss_info.mvp_cord[0].card_id >= 30000000)
			{
				float py14 = (float)(250 + this.m_dis_bonusCord.Count * 110 + this.m_col_bonusCord.Count * 110 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50) + ((this.m_col_bonusCord.Count <= 0) ? 0 : 50));
				this.m_mvp_bonusCord.Add(new ResultObject.ResultUnitObject(this.m_raid_boss_info.mvp_cord[0].card_id, false, false, false, 1, 0));
				this.m_mvp_bonusCord[0].setPos(-720f, py14);
				this.m_mvp_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.mvp_cord[0].type == 2 && this.m_raid_boss_info.mvp_cord[0].card_id >= 20000000)
			{
				float py15 = (float)(250 + this.m_dis_bonusCord.Count * 110 + this.m_col_bonusCord.Count * 110 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50) + ((this.m_col_bonusCord.Count <= 0) ? 0 : 50));
				this.m_mvp_bonusCord.Add(new ResultObject.ResultShipObject(this.m_raid_boss_info.mvp_cord[0].card_id, false, false, false, 1, 0));
				this.m_mvp_bonusCord[0].setPos(-720f, py15);
				this.m_mvp_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.mvp_cord[0].type == 4)
			{
				float py16 = (float)(250 + this.m_dis_bonusCord.Count * 110 + this.m_col_bonusCord.Count * 110 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50) + ((this.m_col_bonusCord.Count <= 0) ? 0 : 50));
				this.m_mvp_bonusCord.Add(new ResultObject.ResultOpItemObject(PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(this.m_raid_boss_info.mvp_cord[0]))));
				this.m_mvp_bonusCord[0].setPos(-720f, py16);
				this.m_mvp_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.mvp_cord[0].type == 5)
			{
				float py17 = (float)(250 + this.m_dis_bonusCord.Count * 110 + this.m_col_bonusCord.Count * 110 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50) + ((this.m_col_bonusCord.Count <= 0) ? 0 : 50));
				this.m_mvp_bonusCord.Add(new ResultObject.ResultOpItemObject(PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(this.m_raid_boss_info.mvp_cord[0]))));
				this.m_mvp_bonusCord[0].setPos(-720f, py17);
				this.m_mvp_bonusCord[0].init();
			}
			else if (this.m_raid_boss_info.mvp_cord[0].type >= 6 && this.m_raid_boss_info.mvp_cord[0].type <= 16)
			{
				float py18 = (float)(250 + this.m_dis_bonusCord.Count * 110 + this.m_col_bonusCord.Count * 110 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50) + ((this.m_col_bonusCord.Count <= 0) ? 0 : 50));
				this.m_mvp_bonusCord.Add(new ResultObject.ResultOpItemObject(PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(this.m_raid_boss_info.mvp_cord[0]))));
				this.m_mvp_bonusCord[0].setPos(-720f, py18);
				this.m_mvp_bonusCord[0].init();
			}
		}
		// Only one intro animation is played, chosen in the order MVP, discoverer, participation.
		// The card ID and rarity come from the same reward slot that produced the shown object.
		if (this.m_mvp_bonusCord.Count > 0)
		{
			int card_id = this.m_raid_boss_info.mvp_cord[0].card_id;
			int m_rarity = PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(this.m_raid_boss_info.mvp_cord[0])).m_rarity;
			// Rarity 3 or more turns on the stronger intro effect; 0 to 2 do not.
			bool m_super_effect = (m_rarity < 3) ? false : true;
			this.m_resultAnimObj = new ResultAnimetionObject(card_id, m_super_effect);
		}
		else if (this.m_dis_bonusCord.Count > 0)
		{
			int card_id2 = this.m_raid_boss_info.discoverer_cord[0].card_id;
			int m_rarity2 = PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(this.m_raid_boss_info.discoverer_cord[0])).m_rarity;
			bool m_super_effect2 = (m_rarity2 < 3) ? false : true;
			this.m_resultAnimObj = new ResultAnimetionObject(card_id2, m_super_effect2);
		}
		else if (this.m_col_bonusCord.Count > 0)
		{
			int card_id3 = this.m_raid_boss_info.participation_cord[0].card_id;
			int m_rarity3 = PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(this.m_raid_boss_info.participation_cord[0])).m_rarity;
			bool m_super_effect3 = (m_rarity3 < 3) ? false : true;
			this.m_resultAnimObj = new ResultAnimetionObject(card_id3, m_super_effect3);
		}
		// Visible area 720x480. The content height is 250 + 110 per object + 50 per non-empty
		// group. For example, a non-MVP user who is both discoverer and participant gets 250 + 220
		// + 100 = 570, which leaves 90 to scroll.
		this.m_frame.setWindowSize(720f, 480f, 720f, (float)(250 + this.m_dis_bonusCord.Count * 110 + this.m_col_bonusCord.Count * 110 + this.m_mvp_bonusCord.Count * 110 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50) + ((this.m_col_bonusCord.Count <= 0) ? 0 : 50) + ((this.m_mvp_bonusCord.Count <= 0) ? 0 : 50)));
		// The frame's contents are drawn through draw_frame; its main callback does nothing.
		this.m_frame.addObject(new ValteRioCallBackObject(new ValteRioCallBackObject.MainCallBack(this.main_frame), new ValteRioCallBackObject.DrawCallBack(this.draw_frame)));
		this.m_frame.drawBackSprite = false;
		this.m_frame.drawScrollBerHeight = false;
		this.m_frame.drawScrollBerWidth = false;
		this.m_ber.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		// m_berText starts as a copy of the title bar data, and the copy is made before either
		// sequence is set. Sequence 0 is then drawn as the bar and 52 as its text.
		this.m_berText.copy(this.m_ber);
		this.m_ber.ChangeSeq(0);
		this.m_berText.ChangeSeq(52);
		this.m_ber.m_pos.Set(0f, 0f, -1f);
		this.m_berText.m_pos.Set(0f, 0f, -1f);
		this.m_ber.Update();
		this.m_berText.Update();
		// An invisible button covering the whole 720x480 screen, centred at (360, 240) and placed
		// in front at z -10. A tap anywhere on it releases the pause between cards.
		this.m_skip_push = new ValteRioTouchButton();
		this.m_skip_push.Text = string.Empty;
		this.m_skip_push.Width = 720f;
		this.m_skip_push.Height = 480f;
		this.m_skip_push.EnableTexture = false;
		this.m_skip_push.Pos = new UnityEngine.Vector3(this.m_skip_push.Width / 2f, this.m_skip_push.Height / 2f, -10f);
		this.m_skip_push.ImageColor = new UnityEngine.Color(0f, 0f, 0f, 1f);
		// Guide banner data. draw_frame draws it with sequences 19, 21 and 20 for the three
		// groups, so sequence 11 here is only the initial state.
		this.m_guideBer.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
		this.m_guideBer.ChangeSeq(11);
	}

	/// <summary>
	/// Runs once per frame in phases. Nothing runs while a request is pending. The intro animation
	/// runs until it ends. Before the effects end, taps skip or continue them and the card sequence
	/// advances. After they end, the exit buttons are read. m_frame.main runs only on frames where
	/// no branch returned early.
	/// </summary>
	public override void main(ValteRioInput input)
	{
		// Set while the campaign state request is in flight, so the buttons cannot be pressed
		// twice; it is cleared only by the request's error callback.
		if (this.wait)
		{
			return;
		}
		if (this.m_resultAnimObj != null)
		{
			this.m_resultAnimObj.main(input);
			if (this.m_resultAnimObj.isEnd())
			{
				// Clearing the field lets draw switch from the intro animation to the reward
				// window on the next frame.
				this.m_resultAnimObj = null;
			}
			return;
		}
		if (this.m_effect_end)
		{
			// Both LocalSaveData values must differ from "-1", the marker this class writes when
			// it leaves. The null check matters because m_nextButton3 exists only after init.
			if (LocalSaveData.m_raidbossStageIndex != "-1" && LocalSaveData.m_raidbossStageID != "-1" && this.m_nextButton3 != null && this.m_nextButton3.isTouchUp(input))
			{
				ValteRioDebugLogSystem.debugLog(LocalSaveData.m_raidbossStageID + " : " + LocalSaveData.m_raidbossStageIndex);
				// The index is copied before the saved values are reset to "-1" below, because the
				// StageCheck callback runs later and must still see the stage index.
				string temp2 = LocalSaveData.m_raidbossStageIndex;
				this.m_manager.clearAddScene(new MenuScene.MenuSubScene[]
				{
					new GameStateCheck(this.m_manager, true, true, true, new GameStateCheck.localCallBack(() => new MenuScene.MenuSubScene[]
					{
						new StageCheck(this.m_manager, temp2)
					}))
				});
				// Each exit path resets both saved stage values to "-1", saves them, and switches
				// the BGM. The reset keeps this button from offering the same stage again.
				LocalSaveData.m_raidbossStageID = "-1";
				LocalSaveData.m_raidbossStageIndex = "-1";
				LocalSaveData.save_file();
				ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
				return;
			}
			// m_nextButton exists only after the effects end. It asks the server for the campaign
			// state; the scene change happens in createCampaignStateThread's success callback.
			if (this.m_nextButton != null && this.m_nextButton.isTouchUp(input))
			{
				this.wait = true;
				this.m_manager.connectStart(new NetworkThreadObject[]
				{
					this.createCampaignStateThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE)
				});
				LocalSaveData.m_raidbossStageID = "-1";
				LocalSaveData.m_raidbossStageIndex = "-1";
				LocalSaveData.save_file();
				ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
				return;
			}
			if (this.m_nextButton2.isTouchUp(input))
			{
				this.m_manager.clearAddScene(new MenuScene.MenuSubScene[]
				{
					new MainWindow(this.m_manager, false, true)
				});
				LocalSaveData.m_raidbossStageID = "-1";
				LocalSaveData.m_raidbossStageIndex = "-1";
				LocalSaveData.save_file();
				ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
				return;
			}
		}
		else if (!this.m_effect_end)
		{
			// While the effects are still playing, m_nextButton2 skips them: everything jumps to
			// its final state, and the exit buttons are built the same way as when the effects
			// finish on their own.
			if (this.m_nextButton2.isTouchUp(input))
			{
				this.effect_all_end();
				this.m_effect_end = true;
				SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
				spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
				spriteAnimeObject.ChangeSeq(16);
				this.m_nextButton = new ValteRioTouchButton();
				this.m_nextButton.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
				this.m_nextButton.Pos.Set(630f, 280f, 0f);
				this.m_nextButton.noTouchIndex = 16;
				this.m_nextButton.onTouchIndex = 17;
				this.m_nextButton.Width = 80f;
				this.m_nextButton.Height = 80f;
				this.m_nextButton.m_touchSe = 4;
				SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
				spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
				spriteAnimeObject2.ChangeSeq(2);
				// Re-skins the existing button instead of replacing it, so its position at y 380
				// is kept.
				this.m_nextButton2.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
				this.m_nextButton2.noTouchIndex = 2;
				this.m_nextButton2.onTouchIndex = 3;
				return;
			}
			// The index goes up by one and is clamped to 1, so from 0 or 1 it always ends at 1.
			// The main effect of a tap is clearing m_effect_lock, which resumes the card sequence.
			if (this.m_skip_push.isTouchUp(input))
			{
				this.m_effect_index += 1;
				if (this.m_effect_index >= 1)
				{
					this.m_effect_index = 1;
					if (this.m_effect_lock)
					{
						this.m_effect_lock = false;
					}
				}
				return;
			}
		}
		if (!this.m_effect_end)
		{
			// On the first frame the index only moves from 0 to 1, so the card sequence starts one
			// frame after the screen appears.
			if (this.m_effect_index == 0)
			{
				this.m_effect_index = 1;
				return;
			}
			if (this.m_effect_index == 1)
			{
				// A lock set by a card step holds everything, including a pending scroll, until
				// the player taps m_skip_push.
				if (this.m_effect_lock)
				{
					return;
				}
				// A scroll requested by a card step plays out before the next card step runs.
				if (this.frame_scroll_move())
				{
					return;
				}
				// The groups play strictly in order: discoverer, then participation, then MVP.
				// Each helper returns false while its group is still animating, so later groups
				// wait.
				if (!this.disCord_move())
				{
					return;
				}
				if (!this.colCord_move())
				{
					return;
				}
				if (!this.mvpCord_move())
				{
					return;
				}
				// Reached only when every group reports done. Index 2 marks a natural finish,
				// while effect_all_end sets 4.
				this.m_effect_index = 2;
				this.m_effect_end = true;
				SpriteAnimeObject spriteAnimeObject3 = new SpriteAnimeObject();
				spriteAnimeObject3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
				spriteAnimeObject3.ChangeSeq(16);
				this.m_nextButton = new ValteRioTouchButton();
				this.m_nextButton.setSpriteAnime(spriteAnimeObject3, 0f, 0f, false, false);
				this.m_nextButton.Pos.Set(630f, 280f, 0f);
				this.m_nextButton.noTouchIndex = 16;
				this.m_nextButton.onTouchIndex = 17;
				this.m_nextButton.Width = 80f;
				this.m_nextButton.Height = 80f;
				this.m_nextButton.m_touchSe = 4;
				SpriteAnimeObject spriteAnimeObject4 = new SpriteAnimeObject();
				spriteAnimeObject4.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
				spriteAnimeObject4.ChangeSeq(2);
				this.m_nextButton2.setSpriteAnime(spriteAnimeObject4, 0f, 0f, false, false);
				this.m_nextButton2.noTouchIndex = 2;
				this.m_nextButton2.onTouchIndex = 3;
			}
		}
		// Reached on idle frames after the effects end, and on the frame the effects finish.
		this.m_frame.main(input);
	}

	/// <summary>
	/// Moves every effect to its final state at once: stage totals updated, scroll at the bottom,
	/// both banners shown, and every object set to move mode 3, which the move helpers treat as
	/// finished.
	/// </summary>
	public void effect_all_end()
	{
		this.m_effect_index = 4;
		// A draw value of -1 means none was given, so the stage's own exp and capital are shown
		// instead.
		int param_1 = (this.m_param.draw_exp == -1) ? this.m_param.m_info.exp : this.m_param.draw_exp;
		int param_2 = (this.m_param.draw_capital == -1) ? this.m_param.m_info.capital : this.m_param.draw_capital;
		this.m_stageInfo.update(param_1, param_2);
		this.m_scroll_mode = 0;
		// Scrolls to the bottom of the content. Example: HeightMax 570 gives 90, and any height up
		// to 480 gives 0.
		float num = (this.m_frame.HeightMax <= 480f) ? 0f : (this.m_frame.HeightMax - 480f);
		this.m_frame.m_scroll.set(0f, num, 0f);
		this.m_guideBer_mode[0] = 2;
		this.m_guideBer_mode[1] = 2;
		for (int num2 = 0; num2 != this.m_dis_bonusCord.Count; num2++)
		{
			this.m_dis_bonusCord[num2].setMoveMode(3);
		}
		for (int num3 = 0; num3 != this.m_col_bonusCord.Count; num3++)
		{
			this.m_col_bonusCord[num3].setMoveMode(3);
		}
		for (int num4 = 0; num4 != this.m_mvp_bonusCord.Count; num4++)
		{
			this.m_mvp_bonusCord[num4].setMoveMode(3);
		}
	}

	/// <summary>
	/// Scroll state machine. Mode 1 starts a 20-frame animation of m_frame_pos.y from 0 to
	/// m_scroll_addY. Mode 2 applies the saved scroll plus the animated offset each frame, then
	/// returns to 0 when done. Returns true while a scroll is pending or running, which makes main
	/// skip the card steps.
	/// </summary>
	public bool frame_scroll_move()
	{
		if (this.m_scroll_mode == 1)
		{
			this.setAnimetionObject_pos(this.m_frame_pos, 0f, 0f, 0f, 20, 0f, this.m_scroll_addY, 0f);
			this.m_scroll_mode = 2;
			// The scroll at the start is kept so that the animated offset is added to it, not to a
			// value that is changing each frame.
			this.m_scroll_saveY = this.m_frame.m_scroll.y;
			return true;
		}
		if (this.m_scroll_mode == 2)
		{
			this.m_animManager.update();
			this.m_frame.m_scroll.set(0f, this.m_scroll_saveY + this.m_frame_pos.m_pos.y, 0f);
			// m_animManager also holds the banner slide animations. isAllEnd waits for every
			// object in it, not just this scroll.
			if (this.m_animManager.isAllEnd())
			{
				this.m_frame.m_scroll.set(0f, this.m_scroll_saveY + this.m_frame_pos.m_pos.y, 0f);
				this.m_scroll_mode = 0;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Advances the discoverer group by one step per call and returns true once the group is done
	/// or empty. The banner slides in first, then each object gets a 38-frame slide to x 0. After
	/// each object, the lock and the scroll request for the next step are set up.
	/// </summary>
	public bool disCord_move()
	{
		if (this.m_dis_bonusCord.Count == 0)
		{
			return true;
		}
		// Mode 3 on the last object means the whole group is finished.
		if (this.m_dis_bonusCord[this.m_dis_bonusCord.Count - 1].getMoveMode() == 3)
		{
			return true;
		}
		// m_effect_pos.x is animated from 0 to 720 over 20 frames. draw_frame draws the banner at
		// -720 + x, so it slides from off-screen left to 0.
		if (this.m_guideBer_mode[0] == 0)
		{
			this.m_effect_pos.m_pos.x = 0f;
			this.setAnimetionObject_pos(this.m_effect_pos, 0f, 0f, 0f, 20, 720f, 0f, 0f);
			this.m_guideBer_mode[0] = 1;
			return false;
		}
		if (this.m_guideBer_mode[0] == 1)
		{
			this.m_animManager.update();
			if (this.m_animManager.isAllEnd())
			{
				this.m_guideBer_mode[0] = 2;
			}
			return false;
		}
		// Objects before the first one still moving are skipped. Mode 0 means not started, and the
		// call returns after starting its slide.
		for (int num = 0; num != this.m_dis_bonusCord.Count; num++)
		{
			if (this.m_dis_bonusCord[num].getMoveMode() != 3)
			{
				if (this.m_dis_bonusCord[num].getMoveMode() == 0)
				{
					this.m_dis_bonusCord[num].moveset(0f, 0f, 38);
					return false;
				}
				if (!this.m_dis_bonusCord[num].move())
				{
					return false;
				}
				// Every object except the last pauses the sequence until a tap.
				if (num < this.m_dis_bonusCord.Count - 1)
				{
					this.m_effect_lock = true;
				}
				// Scrolls when the next object's bottom would pass the 480 screen height. Example:
				// next object at y 400 gives 400 + 110 = 510, so the scroll is 510 - 480 + 20 =
				// 50.
				if (num < this.m_dis_bonusCord.Count - 1 && this.m_dis_bonusCord[num + 1].getPosY() + 110f >= 480f)
				{
					this.m_scroll_mode = 1;
					this.m_scroll_addY = this.m_dis_bonusCord[num + 1].getPosY() + 110f - 480f + 20f;
				}
				this.m_dis_bonusCord[num].setMoveMode(3);
			}
		}
		// When an MVP group follows, the sequence pauses again before its banner appears.
		if (this.m_mvp_bonusCord.Count >= 1)
		{
			this.m_effect_lock = true;
		}
		// Where the following banner sits. Example: one object gives 200 + 110 + 50 = 360, and 360
		// + 55 = 415 is under 480, so no scroll is requested.
		float num2 = (float)(200 + this.m_dis_bonusCord.Count * 110 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50));
		if (this.m_guideBer_mode[1] == 0 && num2 + 55f >= 480f)
		{
			this.m_scroll_mode = 1;
			this.m_scroll_addY = num2 + 55f - 480f + 20f - this.m_frame.m_scroll.y;
		}
		return true;
	}

	/// <summary>
	/// Same steps as disCord_move, applied to the participation group. It shares banner slot 0 with
	/// the discoverer group, so if the discoverer banner already reached mode 2, this banner does
	/// not slide again.
	/// </summary>
	public bool colCord_move()
	{
		if (this.m_col_bonusCord.Count == 0)
		{
			return true;
		}
		if (this.m_col_bonusCord[this.m_col_bonusCord.Count - 1].getMoveMode() == 3)
		{
			return true;
		}
		if (this.m_guideBer_mode[0] == 0)
		{
			this.m_effect_pos.m_pos.x = 0f;
			this.setAnimetionObject_pos(this.m_effect_pos, 0f, 0f, 0f, 20, 720f, 0f, 0f);
			this.m_guideBer_mode[0] = 1;
			return false;
		}
		if (this.m_guideBer_mode[0] == 1)
		{
			this.m_animManager.update();
			if (this.m_animManager.isAllEnd())
			{
				this.m_guideBer_mode[0] = 2;
			}
			return false;
		}
		for (int num = 0; num != this.m_col_bonusCord.Count; num++)
		{
			if (this.m_col_bonusCord[num].getMoveMode() != 3)
			{
				if (this.m_col_bonusCord[num].getMoveMode() == 0)
				{
					this.m_col_bonusCord[num].moveset(0f, 0f, 38);
					return false;
				}
				if (!this.m_col_bonusCord[num].move())
				{
					return false;
				}
				if (num < this.m_col_bonusCord.Count - 1)
				{
					this.m_effect_lock = true;
				}
				if (num < this.m_col_bonusCord.Count - 1 && this.m_col_bonusCord[num + 1].getPosY() + 110f >= 480f)
				{
					this.m_scroll_mode = 1;
					this.m_scroll_addY = this.m_col_bonusCord[num + 1].getPosY() + 110f - 480f + 20f;
				}
				this.m_col_bonusCord[num].setMoveMode(3);
			}
		}
		if (this.m_mvp_bonusCord.Count >= 1)
		{
			this.m_effect_lock = true;
		}
		float num2 = (float)(200 + this.m_col_bonusCord.Count * 110 + ((this.m_col_bonusCord.Count <= 0) ? 0 : 50));
		if (this.m_guideBer_mode[1] == 0 && num2 + 55f >= 480f)
		{
			this.m_scroll_mode = 1;
			this.m_scroll_addY = num2 + 55f - 480f + 20f - this.m_frame.m_scroll.y;
		}
		return true;
	}

	/// <summary>
	/// MVP counterpart of disCord_move. It uses banner slot 1, and its done test is different: an
	/// object is marked mode 3 only when a scroll is needed for the next object. Otherwise the call
	/// returns true as soon as the current object's move reports done.
	/// </summary>
	public bool mvpCord_move()
	{
		if (this.m_mvp_bonusCord.Count == 0)
		{
			return true;
		}
		if (this.m_guideBer_mode[1] == 0)
		{
			this.m_effect_pos.m_pos.x = 0f;
			this.setAnimetionObject_pos(this.m_effect_pos, 0f, 0f, 0f, 20, 720f, 0f, 0f);
			this.m_guideBer_mode[1] = 1;
			return false;
		}
		if (this.m_guideBer_mode[1] == 1)
		{
			this.m_animManager.update();
			if (this.m_animManager.isAllEnd())
			{
				this.m_guideBer_mode[1] = 2;
				// A scroll request with an offset of 0 still runs the 20-frame scroll animation.
				// Nothing moves, so it works as a short pause after the MVP banner lands.
				this.m_scroll_mode = 1;
				this.m_scroll_addY = 0f;
			}
			return false;
		}
		for (int num = 0; num != this.m_mvp_bonusCord.Count; num++)
		{
			if (this.m_mvp_bonusCord[num].getMoveMode() != 3)
			{
				if (this.m_mvp_bonusCord[num].getMoveMode() == 0)
				{
					this.m_mvp_bonusCord[num].moveset(0f, 0f, 38);
					return false;
				}
				if (!this.m_mvp_bonusCord[num].move())
				{
					return false;
				}
				if (num < this.m_mvp_bonusCord.Count - 1 && this.m_mvp_bonusCord[num + 1].getPosY() + 110f >= 480f)
				{
					this.m_scroll_mode = 1;
					this.m_scroll_addY = this.m_mvp_bonusCord[num + 1].getPosY() + 110f - 480f + 20f - this.m_frame.m_scroll.y;
					this.m_mvp_bonusCord[num].setMoveMode(3);
					this.m_effect_lock = true;
				}
			}
		}
		return true;
	}

	public override void fiexdMain()
	{
	}

	/// <summary>
	/// While the intro animation exists, only it is drawn. After that come the background, the
	/// scroll window and whichever buttons exist.
	/// </summary>
	public override void draw()
	{
		if (this.m_resultAnimObj != null)
		{
			this.m_resultAnimObj.draw();
			return;
		}
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH+"bg/bg_quest.png", 0f, 0f, 720f, 480f, 0f, ValteRio.Math.Matrix44.identity(), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
		this.m_frame.draw();
		if (this.m_nextButton != null)
		{
			this.m_nextButton.draw();
		}
		if (this.m_nextButton2 != null)
		{
			this.m_nextButton2.draw();
		}
		// This flag latches: once set, it stays true even after main resets the saved stage
		// values.
		if (LocalSaveData.m_raidbossStageIndex != "-1" && LocalSaveData.m_raidbossStageID != "-1" && this.m_effect_end)
		{
			this.m_nextButton3_flag = true;
		}
		if (this.m_nextButton3_flag && this.m_nextButton3 != null)
		{
			this.m_nextButton3.draw();
		}
	}

	/// <summary>
	/// Clears shared sprite animation state when the scene is left.
	/// </summary>
	public override void exit()
	{
		SpriteAnimetion.clear();
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// Frame callback with no per-frame logic; it always returns 0.
	/// </summary>
	public int main_frame(ValteRioInput input)
	{
		return 0;
	}

	/// <summary>
	/// Draws the scroll window contents in order: title bar, stage totals, a black strip with the
	/// boss name, the result animation, and then the group banners and objects according to
	/// m_guideBer_mode.
	/// </summary>
	public void draw_frame(ValteRio.Math.Vector3 pos)
	{
		this.m_ber.Draw();
		this.m_berText.Draw();
		this.m_stageInfo.draw();
		// An untextured 720x30 strip at y 50, tinted black, that serves as the background for the
		// name text at y 55.
		ValteRio2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 30f, 0f, ValteRio.Math.Matrix44.createTranslate(0f, 50f, 11f), 0f, 0f, 0f, 1f, 0f, 0f, 1f, 1f, false, false);
		ValteRio2DManager.drawText(this.m_param.m_info.name, 360f, 55f, 12f, UnityEngine.Color.white, 10f, 10f, UnityEngine.TextAnchor.UpperCenter);
		// The result animation is stepped here, inside the frame's draw callback, not in main.
		this.m_result_anim.Update();
		this.m_result_anim.Draw();
		// Slot 0 shows either the discoverer banner or the participation banner, never both. When
		// discoverer objects exist, the participation objects are not drawn.
		if (this.m_dis_bonusCord.Count > 0)
		{
			if (this.m_guideBer_mode[0] != 0)
			{
				// The banner is offset by -720 + m_effect_pos.x while sliding and drawn at x 0
				// once its mode is 2. Objects are drawn only after their banner has landed.
				this.m_guideBer.drawSetSequenceAndTime(19, 0f, ValteRio.Math.Matrix44.createTranslate((this.m_guideBer_mode[0] != 2) ? (-720f + this.m_effect_pos.m_pos.x) : 0f, 200f, 0f));
			}
			if (this.m_guideBer_mode[0] == 2)
			{
				for (int num = 0; num != this.m_dis_bonusCord.Count; num++)
				{
					this.m_dis_bonusCord[num].draw();
				}
			}
		}
		else if (this.m_col_bonusCord.Count > 0)
		{
			if (this.m_guideBer_mode[0] != 0)
			{
				this.m_guideBer.drawSetSequenceAndTime(21, 0f, ValteRio.Math.Matrix44.createTranslate((this.m_guideBer_mode[0] != 2) ? (-720f + this.m_effect_pos.m_pos.x) : 0f, 200f, 0f));
			}
			if (this.m_guideBer_mode[0] == 2)
			{
				for (int num2 = 0; num2 != this.m_col_bonusCord.Count; num2++)
				{
					this.m_col_bonusCord[num2].draw();
				}
			}
		}
		if (this.m_mvp_bonusCord.Count > 0)
		{
			float num3 = 0f;
			// MVP banner y, below the other groups. Example: MVP only gives 200, and one
			// discoverer object gives 200 + 110 + 50 = 360.
			num3 = (float)(200 + this.m_dis_bonusCord.Count * 110 + this.m_col_bonusCord.Count * 110 + ((this.m_dis_bonusCord.Count <= 0) ? 0 : 50) + ((this.m_col_bonusCord.Count <= 0) ? 0 : 50));
			if (this.m_guideBer_mode[1] != 0)
			{
				this.m_guideBer.drawSetSequenceAndTime(20, 0f, ValteRio.Math.Matrix44.createTranslate((this.m_guideBer_mode[1] != 2) ? (-720f + this.m_effect_pos.m_pos.x) : 0f, num3, 0f));
			}
			if (this.m_guideBer_mode[1] == 2)
			{
				for (int num4 = 0; num4 != this.m_mvp_bonusCord.Count; num4++)
				{
					this.m_mvp_bonusCord[num4].draw();
				}
			}
		}
	}

	/// <summary>
	/// Queues a one-key, non-looping animation that moves from (px, py, pz) to (ex, ey, ez) over
	/// the given number of frames. It is linked to the TransObject, which receives each animated
	/// value. The frame count is passed straight to the key.
	/// </summary>
	private void setAnimetionObject_pos(RaidBossCompensationResult.TransObject pos, float px, float py, float pz, int frame, float ex, float ey, float ez)
	{
		ValteRioAnimetionObject valterioAnimetionObject = new ValteRioAnimetionObject(new ValteRio.Math.Vector4(px, py, pz, 1f), new ValteRio.Math.Vector4(0f, 0f, 0f, 0f), new ValteRio.Math.Vector4(1f, 1f, 1f, 1f), new ValteRio.Math.Vector4(0.5f, 0.5f, 0.5f, 1f));
		valterioAnimetionObject.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new ValteRio.Math.Vector4(ex, ey, ez, 0f)));
		valterioAnimetionObject.m_linkObject = pos;
		valterioAnimetionObject.isLoop = false;
		this.m_animManager.addObject(new ValteRioAnimObjManager.ListObject(valterioAnimetionObject, true));
		// Links the new object to its TransObject after it is added to the manager.
		this.m_animManager.linkUpdate();
	}

	/// <summary>
	/// Builds the request that reads the campaign state. On success it opens MainWindow with a raid
	/// boss WebMenu on top, using the raid boss event ID from the response. On failure it only
	/// clears wait so the buttons respond again.
	/// </summary>
	private NetworkThreadObject createCampaignStateThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_campaign_state_Q
		{
			user_id = LocalSaveData.getUserID(),
			flag = 0
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			// A null response is replaced with an empty one, so the cast and
			// GameEventObject.createObject always get an object.
			if (r == null)
			{
				r = new PrilaLio.GameConnectProt.get_campaign_state_R();
			}
			PrilaLio.GameConnectProt.get_campaign_state_R tempData = (PrilaLio.GameConnectProt.get_campaign_state_R)r;
			// The scene change is queued on ValteRioSceneManager.m_callBack rather than done
			// inside the network callback.
			ValteRioSceneManager.m_callBack.Add(new ValteRioSceneManager.CallBack(delegate()
			{
				int campaign_event_id = 0;
				GameEventObject gameEventObject = GameEventObject.createObject(tempData);
				campaign_event_id = gameEventObject.getRaidBossEventID();
				this.m_manager.clearAddScene(new MenuScene.MenuSubScene[]
				{
					new MainWindow(this.m_manager, false, true),
					new WebMenu(false, this.m_manager, NetworkConnectList.RAID_BOSS, campaign_event_id, null)
				});
			}));
		}), this.m_manager.createErrorCall(delegate
		{
			this.wait = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	private const int ___reward_block = 1;

	/// <summary>
	/// Scroll window; its content height is set in init and its scroll offset is driven by
	/// frame_scroll_move and effect_all_end.
	/// </summary>
	private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();

	private MenuScene m_manager;

	/// <summary>
	/// Discoverer reward objects. init adds at most one, and its position is set there.
	/// </summary>
	protected List<ResultObject.ResultObjectBase> m_dis_bonusCord = new List<ResultObject.ResultObjectBase>();

	/// <summary>
	/// Participation reward objects; init adds at most one.
	/// </summary>
	protected List<ResultObject.ResultObjectBase> m_col_bonusCord = new List<ResultObject.ResultObjectBase>();

	/// <summary>
	/// MVP reward objects; init adds at most one, placed below the other two groups.
	/// </summary>
	protected List<ResultObject.ResultObjectBase> m_mvp_bonusCord = new List<ResultObject.ResultObjectBase>();

	private ResultScene.NextParam m_param;

	private SpriteAnimeObject m_ber = new SpriteAnimeObject();

	private SpriteAnimeObject m_berText = new SpriteAnimeObject();

	private SpriteAnimeObject m_guideBer = new SpriteAnimeObject();

	private ResultObject.StageDrawObjectBase m_stageInfo;

	private ValteRioTouchButton m_nextButton;

	private ValteRioTouchButton m_nextButton2;

	private ValteRioTouchButton m_nextButton3;

	private bool m_nextButton3_flag;

	/// <summary>
	/// Server response. init nulls the reward slots that do not belong to the current user before
	/// building the objects.
	/// </summary>
	private PrilaLio.GameConnectProt.raid_boss_end_R m_raid_boss_info;

	protected SpriteAnimeObject m_result_anim;

	/// <summary>
	/// Receives values from a linked animation: updateAnim copies vector 0 of the animation into
	/// m_pos, which main and draw_frame read as an offset.
	/// </summary>
	public class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface
	{
		public void updateAnim(ValteRioAnimetionObject obj)
		{
			this.m_pos = obj.getValteRioVector3(0);
		}

		public ValteRio.Math.Vector3 m_pos = default(ValteRio.Math.Vector3);
	}

	/// <summary>
	/// Shared by the banner slides and the scroll animation, so isAllEnd waits for all of them.
	/// </summary>
	protected ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();

	protected ValteRioTouchButton m_skip_push = new ValteRioTouchButton();

	/// <summary>
	/// Banner slide offset; its x runs from 0 to 720.
	/// </summary>
	private RaidBossCompensationResult.TransObject m_effect_pos = new RaidBossCompensationResult.TransObject();

	/// <summary>
	/// Scroll offset; its y runs from 0 to m_scroll_addY.
	/// </summary>
	private RaidBossCompensationResult.TransObject m_frame_pos = new RaidBossCompensationResult.TransObject();

	/// <summary>
	/// Banner state: [0] for the discoverer/participation banner, [1] for the MVP banner. 0 means
	/// hidden, 1 sliding in, 2 landed, and objects are drawn only at 2.
	/// </summary>
	private byte[] m_guideBer_mode = new byte[2];

	private ResultAnimetionObject m_resultAnimObj;

	/// <summary>
	/// True while a network request started from main is pending; main ignores all input then.
	/// </summary>
	private bool wait;

	/// <summary>
	/// 0 before the sequence starts, 1 while the cards play, 2 after a natural finish, 4 after a
	/// skip.
	/// </summary>
	protected byte m_effect_index;

	/// <summary>
	/// Pause between cards, set by the move helpers and cleared only by a tap on m_skip_push.
	/// </summary>
	protected bool m_effect_lock;

	/// <summary>
	/// Once true, main reads the exit buttons instead of advancing the effects.
	/// </summary>
	protected bool m_effect_end;

	/// <summary>
	/// 0 idle, 1 scroll requested, 2 scroll animating; see frame_scroll_move.
	/// </summary>
	private byte m_scroll_mode;

	/// <summary>
	/// Scroll offset saved when a scroll animation starts.
	/// </summary>
	private float m_scroll_saveY;

	/// <summary>
	/// Distance of the next scroll, set by the move helpers; it can be 0.
	/// </summary>
	private float m_scroll_addY;

	private bool m_bonus_cord_effect_end;

	private static NetworkThreadObject.connectSetup cue;
}
