/*
 * Shows a confirmation screen for selling a batch of presents in one server request. init lays out
 * one thumbnail per item in a scrollable frame, grouped by item type, and totals the items' cost;
 * the frame's callbacks listMain and listDraw handle the decision and cancel buttons. Control
 * moves through the subseq field: 0 lets the list take input, 20 runs a dialog, 30 starts the sale
 * request, 40 shows the result and 41 reports success and leaves. While a button-press animation
 * plays, main does nothing else, and the end of that animation decides between asking for
 * confirmation and cancelling. The owner learns the outcome through the Callback: 1 after a
 * completed sale, 0 on cancel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BlockSale_present : MenuScene.MenuSubScene
{
	/// <summary>
	/// Called through callset with 1 after a completed sale and with 0 when the player cancels.
	/// </summary>
	public delegate void Callback(byte yes_no);

	/// <summary>
	/// One row of the sale: m_type picks the thumbnail group and path builder in init, m_cost adds
	/// to the total, m_id is what the sale request sends, and an m_rare of 3 or more triggers the
	/// rare warning.
	/// </summary>
	public class BlockSale_present_data
	{
		public string m_id;

		public int m_card_id;

		public short m_level;

		public byte m_rare;

		public int m_cost;

		public int m_type;

		public static BlockSale_present.BlockSale_present_data create(string id, int card_id, short level, byte rare, int cost, int type)
		{
			return new BlockSale_present.BlockSale_present_data
			{
				m_id = id, 
				m_card_id = card_id, 
				m_level = level, 
				m_rare = rare, 
				m_cost = cost, 
				m_type = type
			};
		}
	}

	/// <summary>
	/// Scene stack owner, used to pop this sub-scene and to run the network threads.
	/// </summary>
	private MenuScene m_manager;

	/// <summary>
	/// Replaced by the constructor argument; init skips the layout loop and the summary message
	/// when it is null.
	/// </summary>
	private List<BlockSale_present.BlockSale_present_data> m_item_list = new List<BlockSale_present.BlockSale_present_data>();

	private List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();

	/// <summary>
	/// Sum of m_cost over all items, rebuilt by init and shown in every confirmation message.
	/// </summary>
	private int m_captal;

	/// <summary>
	/// 1 when any item has m_rare of 3 or higher, else 0; it picks the warning dialog and whether
	/// the rare bar is loaded.
	/// </summary>
	private byte m_rarecheck;

	private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();

	private SpriteAnimeObject m_operator = new SpriteAnimeObject();

	private SpriteAnimeObject m_rare_bar = new SpriteAnimeObject();

	private SpriteAnimeObject m_messageObj = new SpriteAnimeObject();

	/// <summary>
	/// Summary text drawn by draw; it stays null when the item list is null.
	/// </summary>
	private ValteRioFontSystem.ValteRioStringData[] m_message;

	/// <summary>
	/// Open dialog; while it is set, main feeds input to it instead of the frame, and the dialog's
	/// own callbacks clear it.
	/// </summary>
	private CautionObject m_caution;

	private ValteRioTouchButton m_decision_button;

	private ValteRioTouchButton m_cancel_button;

	/// <summary>
	/// Press effect for a button; while it is non-null, main waits for it to end before acting.
	/// </summary>
	private SpriteAnimeObject m_push_anim;

	/// <summary>
	/// Which button started m_push_anim: 1 for decision, 2 for cancel.
	/// </summary>
	private byte m_push_no;

	/// <summary>
	/// Screen step read by main and listMain; it starts at 0, the interactive list.
	/// </summary>
	private int subseq;

	public BlockSale_present.Callback m_call;

	public BlockSale_present(MenuScene scene, List<BlockSale_present.BlockSale_present_data> itemlist)
	{
		this.m_manager = scene;
		this.m_item_list = itemlist;
		// The total stays 0 until init sums the costs.
		this.m_captal = 0;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// Builds everything draw and main use, so it must run before them: the thumbnails, the totals,
	/// the frame size and the buttons placed relative to it.
	/// </summary>
	public override void init()
	{
		this.m_rarecheck = 0;
		this.m_captal = 0;
		// groupType is 99 for all special types.
		int groupType = 0;
		// groupTop is the y offset of the current type group inside the frame; 95 leaves room
		// above the first group, and it grows each time m_type changes.
		int groupTop = 0;
		// indexInGroup counts items in the current group and sets their column and row.
		int indexInGroup = 0;
		// Items per group: slots 0 to 4 for types 1 to 5 and slot 5 for the special types; after
		// the loop these give the row count.
		int[] groupCounts = new int[6];
		if (this.m_item_list != null)
		{
			for (int i = 0; i < this.m_item_list.Count; i++)
			{
				// A single item at rare 3 or higher is enough to flag the whole batch.
				if ((int)this.m_item_list[i].m_rare >= 3)
				{
					this.m_rarecheck = 1;
				}
				switch (this.m_item_list[i].m_type)
				{
				case 1:
					// Unit thumbnails are placed 4 per row at 110-pixel steps from the list index
					// i, and this case never moves groupTop past an earlier group.
					if (groupType == 0)
					{
						groupType = this.m_item_list[i].m_type;
						groupCounts[0] = 0;
						indexInGroup = 0;
						groupTop = 95;
					}
					ThumbnailObject unitThumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(this.m_item_list[i].m_card_id, false), false, 0);
					unitThumbnail.addLvIcon(this.m_item_list[i].m_level);
					unitThumbnail.setImageSize(100f, 100f);
					unitThumbnail.m_pos = new Vector2((float)(10 + 110 * (i % 4)), (float)(10 + 110 * (i / 4) + groupTop));
					unitThumbnail.m_button.m_active = false;
					groupCounts[0]++;
					indexInGroup++;
					this.m_thumbnailObj.Add(unitThumbnail);
					break;
				case 2:
					if (groupType == 0)
					{
						groupType = this.m_item_list[i].m_type;
						groupCounts[1] = 0;
						indexInGroup = 0;
						groupTop = 95;
					}
					// On a type change, groupTop moves past the rows the previous group used: 10 +
					// 110 per row after the first + 110, or 120 when that group was empty.
					// Example: 5 units then a ship give (5-1)/4 = 1, so groupTop goes from 95 to
					// 95 + 230 = 325.
					if (groupType != this.m_item_list[i].m_type)
					{
						groupType = this.m_item_list[i].m_type;
						groupTop += ((indexInGroup - 1 < 0) ? 120 : (10 + 110 * ((indexInGroup - 1) / 4) + 110));
						groupCounts[1] = 0;
						indexInGroup = 0;
					}
					ThumbnailObject shipThumbnail = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(this.m_item_list[i].m_card_id, false), false, 0);
					shipThumbnail.addLvIcon(this.m_item_list[i].m_level);
					shipThumbnail.setImageSize(200f, 100f);
					// Ships are 200 wide, so they sit two per row at 210-pixel steps; the third
					// ship (index 2) lands at x 10, y 120 + groupTop.
					shipThumbnail.m_pos = new Vector2((float)(10 + 210 * (indexInGroup % 2)), (float)(10 + 110 * (indexInGroup / 2) + groupTop));
					shipThumbnail.m_button.m_active = false;
					groupCounts[1]++;
					indexInGroup++;
					this.m_thumbnailObj.Add(shipThumbnail);
					break;
				case 3:
					if (groupType == 0)
					{
						groupType = this.m_item_list[i].m_type;
						groupCounts[2] = 0;
						indexInGroup = 0;
						groupTop = 95;
					}
					if (groupType != this.m_item_list[i].m_type)
					{
						// A preceding ship group holds two per row, so its rows are counted with
						// /2: three ships add 10 + 110*1 + 110 = 230.
						if (groupType == 2)
						{
							groupTop += ((indexInGroup - 1 < 0) ? 120 : (10 + 110 * ((indexInGroup - 1) / 2) + 110));
						}
						else
						{
							groupTop += ((indexInGroup - 1 < 0) ? 120 : (10 + 110 * ((indexInGroup - 1) / 4) + 110));
						}
						groupType = this.m_item_list[i].m_type;
						groupCounts[2] = 0;
						indexInGroup = 0;
					}
					ThumbnailObject charaThumbnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(this.m_item_list[i].m_card_id, false, false), false, 0);
					charaThumbnail.addLvIcon(this.m_item_list[i].m_level);
					charaThumbnail.setImageSize(100f, 100f);
					charaThumbnail.m_pos = new Vector2((float)(10 + 110 * (indexInGroup % 4)), (float)(10 + 110 * (indexInGroup / 4) + groupTop));
					charaThumbnail.m_button.m_active = false;
					groupCounts[2]++;
					indexInGroup++;
					this.m_thumbnailObj.Add(charaThumbnail);
					break;
				case 4:
					if (groupType == 0)
					{
						groupType = this.m_item_list[i].m_type;
						groupCounts[3] = 0;
						indexInGroup = 0;
						groupTop = 95;
					}
					if (groupType != this.m_item_list[i].m_type)
					{
						if (groupType == 2)
						{
							groupTop += ((indexInGroup - 1 < 0) ? 120 : (10 + 110 * ((indexInGroup - 1) / 2) + 110));
						}
						else
						{
							groupTop += ((indexInGroup - 1 < 0) ? 120 : (10 + 110 * ((indexInGroup - 1) / 4) + 110));
						}
						groupType = this.m_item_list[i].m_type;
						groupCounts[3] = 0;
						indexInGroup = 0;
					}
					// Option parts and items get no level icon, unlike units, ships and
					// characters.
					ThumbnailObject optionThumbnail = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(this.m_item_list[i].m_card_id, false), false, 0);
					optionThumbnail.setImageSize(100f, 100f);
					optionThumbnail.m_pos = new Vector2((float)(10 + 110 * (indexInGroup % 4)), (float)(10 + 110 * (indexInGroup / 4) + groupTop));
					optionThumbnail.m_button.m_active = false;
					groupCounts[3]++;
					indexInGroup++;
					this.m_thumbnailObj.Add(optionThumbnail);
					break;
				case 5:
					if (groupType == 0)
					{
						groupType = this.m_item_list[i].m_type;
						groupCounts[4] = 0;
						indexInGroup = 0;
						groupTop = 95;
					}
					if (groupType != this.m_item_list[i].m_type)
					{
						if (groupType == 2)
						{
							groupTop += ((indexInGroup - 1 < 0) ? 120 : (10 + 110 * ((indexInGroup - 1) / 2) + 110));
						}
						else
						{
							groupTop += ((indexInGroup - 1 < 0) ? 120 : (10 + 110 * ((indexInGroup - 1) / 4) + 110));
						}
						groupType = this.m_item_list[i].m_type;
						groupCounts[4] = 0;
						indexInGroup = 0;
					}
					ThumbnailObject itemThumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(this.m_item_list[i].m_card_id), false, 0);
					itemThumbnail.setImageSize(100f, 100f);
					itemThumbnail.m_pos = new Vector2((float)(10 + 110 * (indexInGroup % 4)), (float)(10 + 110 * (indexInGroup / 4) + groupTop));
					itemThumbnail.m_button.m_active = false;
					groupCounts[4]++;
					indexInGroup++;
					this.m_thumbnailObj.Add(itemThumbnail);
					break;
				case 6:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
					// Types 6 and 8 to 16 share one group; type 7 and any unlisted type match no
					// case and get no thumbnail.
					if (groupType == 0)
					{
						groupType = 99;
						groupCounts[5] = 0;
						indexInGroup = 0;
						groupTop = 95;
					}
					if (groupType != 99)
					{
						if (groupType == 2)
						{
							groupTop += ((indexInGroup - 1 < 0) ? 120 : (10 + 110 * ((indexInGroup - 1) / 2) + 110));
						}
						else
						{
							groupTop += ((indexInGroup - 1 < 0) ? 120 : (10 + 110 * ((indexInGroup - 1) / 4) + 110));
						}
						groupType = 99;
						groupCounts[5] = 0;
						indexInGroup = 0;
					}
					ThumbnailObject specialThumbnail = ThumbnailObject.createObject(GameParameter.createSpecialThumbnailPath(this.m_item_list[i].m_card_id), false, 0);
					specialThumbnail.setImageSize(100f, 100f);
					specialThumbnail.m_pos = new Vector2((float)(10 + 110 * (indexInGroup % 4)), (float)(10 + 110 * (indexInGroup / 4) + groupTop));
					specialThumbnail.m_button.m_active = false;
					groupCounts[5]++;
					indexInGroup++;
					this.m_thumbnailObj.Add(specialThumbnail);
					break;
				}
				// Cost is added for every item, including those with no thumbnail, so the total
				// can cover items that are not shown.
				this.m_captal += this.m_item_list[i].m_cost;
			}
			// Summary shows the total, the item count, the current capital and the projected
			// capital; the projection (current plus m_captal) goes through Common.CLAMP with
			// 99999999 and 0 for display only and does not change the stored balance.
			ValteRioFontSystem.ValteRioStringData[] message = new ValteRioFontSystem.ValteRioStringData[]
			{
				GameParameter.T("共" + this.m_captal + "CAPITAL、", 1f, Color.black),
				GameParameter.T("\n以下" + this.m_item_list.Count, 1f, Color.black),
				GameParameter.T("張確定進行販賣嗎？", 1f, Color.black),
				GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(), 1f, Color.blue),
				GameParameter.T("CAPITAL >> ", 1f, Color.black),
				GameParameter.T(ValteRio.Math.Common.CLAMP(99999999, 0, GlobalDatas.m_userdata.m_capital + this.m_captal).ToString(), 1f, Color.red),
				GameParameter.T("CAPITAL", 1f, Color.black)
			};
			this.m_message = message;
		}
		int num4 = 0;
		int num5 = 0;
		// Rows per group are ceil(n/2) for ships (slot 1) and ceil(n/4) otherwise, so 5 characters
		// give 2 rows; num5 counts the non-empty groups.
		for (int i = 0; i < groupCounts.Length; i++)
		{
			if (groupCounts[i] > 0)
			{
				if (i != 1)
				{
					if (Mathf.CeilToInt((float)groupCounts[i] / 4f) == 0)
					{
						num4++;
					}
					else
					{
						num4 += Mathf.CeilToInt((float)groupCounts[i] / 4f);
					}
				}
				else if (Mathf.CeilToInt((float)groupCounts[i] / 2f) == 0)
				{
					num4++;
				}
				else
				{
					num4 += Mathf.CeilToInt((float)groupCounts[i] / 2f);
				}
				num5++;
			}
		}
		ValteRioDebugLogSystem.debugLog("列：" + num4);
		this.m_frame.addObject(new ValteRioCallBackObject(new ValteRioCallBackObject.MainCallBack(this.listMain), new ValteRioCallBackObject.DrawCallBack(this.listDraw)));
		this.m_frame.m_pos = new ValteRio.Math.Vector3(200f, 30f, 0f);
		this.m_frame.WidthMax = 460f;
		// The scroll height stays at the 420 visible height unless the rows need more. Example: 3
		// rows in 2 groups give 330+10+100+95+30 = 565 > 420, so HeightMax becomes
		// 330+10+100+95+20 = 555.
		this.m_frame.HeightMax = ((110 * num4 + 10 + 100 + 95 + num4 * 10 > 420) ? (110 * num4 + 10 + 100 + 95 + num5 * 10) : 420);
		this.m_frame.Width = 460f;
		this.m_frame.Height = 420f;
		this.m_frame.drawScrollBerWidth = false;
		this.m_frame.drawScrollBerHeight = true;
		this.m_frame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		ValteRioDebugLogSystem.debugLog("m_frame.HeightMax :" + this.m_frame.HeightMax);
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		// Every button and overlay sprite here loads the same animation file; the sequence number
		// picks the image: 2 decision, 3 cancel, 0 rare bar, 1 message panel, 4 press effect.
		spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
		spriteAnimeObject.ChangeSeq(2);
		this.m_decision_button = new ValteRioTouchButton();
		this.m_decision_button.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
		this.m_decision_button.Height = 40f;
		this.m_decision_button.Width = 110f;
		this.m_decision_button.noTouchIndex = 2;
		this.m_decision_button.onTouchIndex = 2;
		// Buttons sit 80 above the bottom of the scrollable content, so the player scrolls to the
		// end to reach them; listMain places m_push_anim at these same points.
		this.m_decision_button.Pos = new Vector3(80f, this.m_frame.HeightMax - 80f, 0f);
		this.m_decision_button.m_touchSe = 4;
		SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
		spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
		spriteAnimeObject2.ChangeSeq(3);
		this.m_cancel_button = new ValteRioTouchButton();
		this.m_cancel_button.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
		this.m_cancel_button.Height = 40f;
		this.m_cancel_button.Width = 110f;
		this.m_cancel_button.noTouchIndex = 3;
		this.m_cancel_button.onTouchIndex = 3;
		this.m_cancel_button.Pos = new Vector3(280f, this.m_frame.HeightMax - 80f, 0f);
		this.m_cancel_button.m_touchSe = 3;
		// Without the flag, the object created by the field initializer stays in place and is not
		// loaded here.
		if (this.m_rarecheck == 1)
		{
			this.m_rare_bar = new SpriteAnimeObject();
			this.m_rare_bar.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
			this.m_rare_bar.ChangeSeq(0);
			this.m_rare_bar.m_pos.Set(0f, 0f, 0f);
		}
		this.m_messageObj = new SpriteAnimeObject();
		this.m_messageObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
		this.m_messageObj.ChangeSeq(1);
		this.m_messageObj.m_pos.Set(124f, 40f, 0f);
	}

	public override void main(ValteRioInput input)
	{
		// While a press animation plays, main returns early, so neither the dialog nor the frame
		// gets input until it ends.
		if (this.m_push_anim != null)
		{
			if (this.m_push_anim.isEnd())
			{
				this.m_push_anim = null;
				// Decision leads to step 20 and a yes/no dialog; the rare variant opens with two
				// red warning lines.
				if (this.m_push_no == 1)
				{
					this.subseq = 20;
					string bakumatu;
					if (this.m_rarecheck == 1)
					{
						bakumatu = string.Empty;
						ValteRioFontSystem.ValteRioStringData[] message = new ValteRioFontSystem.ValteRioStringData[]
						{
							GameParameter.T("※※注意※※", 1f, Color.red),
							GameParameter.T("\nRARE以上的卡片選取中。", 1f, Color.red),
							GameParameter.T("\n" + this.m_captal + "CAPITAL確定進行販賣嗎？", 1f, Color.black),
							GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(), 1f, Color.blue),
							GameParameter.T("CAPITAL >> ", 1f, Color.black),
							GameParameter.T(ValteRio.Math.Common.CLAMP(99999999, 0, GlobalDatas.m_userdata.m_capital + this.m_captal).ToString(), 1f, Color.red),
							GameParameter.T("CAPITAL", 1f, Color.black)
						};
						this.setCaution_sell(message, bakumatu);
					}
					else
					{
						bakumatu = string.Empty;
						ValteRioFontSystem.ValteRioStringData[] message = new ValteRioFontSystem.ValteRioStringData[]
						{
							GameParameter.T(this.m_captal + "CAPITAL確定進行販賣嗎？", 1f, Color.black),
							GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(), 1f, Color.blue),
							GameParameter.T("CAPITAL >> ", 1f, Color.black),
							GameParameter.T(ValteRio.Math.Common.CLAMP(99999999, 0, GlobalDatas.m_userdata.m_capital + this.m_captal).ToString(), 1f, Color.red),
							GameParameter.T("CAPITAL", 1f, Color.black)
						};
						this.setCaution_sell(message, bakumatu);
					}
				}
				else if (this.m_push_no == 2)
				{
					// Cancel reports 0 and pops the scene without contacting the server.
					this.callset(0);
					this.m_manager.popScene(1);
				}
			}
			return;
		}
		switch (this.subseq)
		{
		case 20:
			if (this.m_caution != null)
			{
				this.m_caution.main(input);
			}
			break;
		// Step 30 is set by the dialog's yes; 99 parks main while the requests run, and only the
		// network callbacks move it on.
		case 30:
			this.subseq = 99;
			this.Disposel();
			break;
		// Step 40 is set by a successful sale; the result dialog's button then sets 41.
		case 40:
			ValteRioDebugLogSystem.debugLog("後始末");
			this.setCautionSingleCapital();
			this.subseq = 20;
			break;
		case 41:
			this.callset(1);
			this.m_manager.popScene(1);
			break;
		}
		// The frame, and through it listMain, gets input only while no dialog is open.
		if (this.m_caution == null)
		{
			this.m_frame.main(input);
		}
	}

	public override void draw()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_kyouka.png", 0f, 0f, 720f, 480f, 1f, ValteRio.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		// Operator id 19 is drawn with an x translation of -4.8; every other operator uses -44.8.
		if (LocalSaveData.getOperator() == 19)
		{
			ValteRio2DManager.drawSprite(GameParameter.createOperatorPath(LocalSaveData.getOperator()), 0f, -272f, 256f, 0f, 0f, ValteRio.Math.Matrix44.createScale(1.35f, 1.35f, 1f) * ValteRio.Math.Matrix44.createTranslate(-4.8f, 480f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		}
		else
		{
			ValteRio2DManager.drawSprite(GameParameter.createOperatorPath(LocalSaveData.getOperator()), 0f, -272f, 256f, 0f, 0f, ValteRio.Math.Matrix44.createScale(1.35f, 1.35f, 1f) * ValteRio.Math.Matrix44.createTranslate(-44.8f, 480f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		}
		this.m_frame.draw();
		if (this.m_messageObj != null)
		{
			this.m_messageObj.Update();
			this.m_messageObj.Draw();
		}
		if (this.m_message != null)
		{
			ValteRio2DManager.drawText(364f, 50f, 0f, TextAnchor.UpperCenter, this.m_message);
		}
		if (this.m_rare_bar != null)
		{
			this.m_rare_bar.Update();
			this.m_rare_bar.Draw();
		}
		if (this.m_caution != null)
		{
			this.m_caution.draw();
		}
	}

	/// <summary>
	/// Frame callback that ignores input unless subseq is 0, so both buttons are dead while a
	/// dialog or a request is in progress. Cancel is tested first and wins if both report a
	/// touch-up in the same frame.
	/// </summary>
	public int listMain(ValteRioInput input)
	{
		if (this.subseq != 0)
		{
			return 0;
		}
		if (this.m_cancel_button.isTouchUp(input))
		{
			// A second touch during the animation only changes m_push_no; the running animation is
			// not restarted.
			if (this.m_push_anim == null)
			{
				this.m_push_anim = new SpriteAnimeObject();
				this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
				this.m_push_anim.ChangeSeq(4);
				this.m_push_anim.m_pos.Set(280f, this.m_frame.HeightMax - 80f, 0f);
			}
			this.m_push_no = 2;
		}
		else if (this.m_decision_button.isTouchUp(input))
		{
			if (this.m_push_anim == null)
			{
				this.m_push_anim = new SpriteAnimeObject();
				this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
				this.m_push_anim.ChangeSeq(4);
				this.m_push_anim.m_pos.Set(80f, this.m_frame.HeightMax - 80f, 0f);
			}
			this.m_push_no = 1;
		}
		return 0;
	}

	public void listDraw(ValteRio.Math.Vector3 scroll)
	{
		for (int i = 0; i < this.m_thumbnailObj.Count; i++)
		{
			// A thumbnail is drawn only when drawScope accepts the range from its y to y + 80.
			if (this.m_frame.drawScope(this.m_thumbnailObj[i].m_pos.y, this.m_thumbnailObj[i].m_pos.y + 80f))
			{
				this.m_thumbnailObj[i].draw();
				this.m_thumbnailObj[i].drawIcon();
			}
		}
		if (this.m_decision_button != null)
		{
			this.m_decision_button.draw();
		}
		if (this.m_cancel_button != null)
		{
			this.m_cancel_button.draw();
		}
		// Drawn inside the frame, so the press effect scrolls with the buttons.
		if (this.m_push_anim != null)
		{
			this.m_push_anim.Update();
			this.m_push_anim.Draw();
		}
	}

	/// <summary>
	/// Yes clears the dialog and sets step 30, so the next main call starts the sale; No returns to
	/// step 0 and the list.
	/// </summary>
	public void setCaution_sell(ValteRioFontSystem.ValteRioStringData[] message, string capital = "")
	{
		this.m_caution = CautionObject.createYesNoObject(delegate
		{
			this.m_caution = null;
			this.subseq = 30;
		}, delegate
		{
			this.subseq = 0;
			this.m_caution = null;
		}, message);
	}

	/// <summary>
	/// Shows the balance from m_userdata, which the success handler has already overwritten with
	/// the server's value.
	/// </summary>
	public void setCautionSingleCapital()
	{
		ValteRioFontSystem.ValteRioStringData[] message = new ValteRioFontSystem.ValteRioStringData[]
		{
			GameParameter.T("已賣出。\n", 1f, Color.black),
			GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1f, Color.red),
			GameParameter.T("CAPITAL", 1f, Color.black)
		};
		// Its single button sets step 41, where main reports success and pops the scene.
		this.m_caution = CautionObject.createCheckBoxObject(delegate
		{
			this.subseq = 41;
		}, message);
	}

	public void setCallBack(BlockSale_present.Callback call)
	{
		this.m_call = call;
	}

	public void callset(byte yes_no)
	{
		// With no callback set, the outcome is not reported to anyone.
		if (this.m_call != null)
		{
			this.m_call(yes_no);
		}
	}

	/// <summary>
	/// Sends the ticket request and the sale request together as one batch; the ticket request's
	/// callback returns the screen to step 0.
	/// </summary>
	private void Disposel()
	{
		this.m_manager.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS, delegate
			{
				this.subseq = 0;
			}, false, string.Empty),
			this.createDisposelThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS)
		});
	}

	/// <summary>
	/// The ids and the cost total are collected now from m_item_list and captured by the request
	/// delegate; the ticket id is read later, inside that delegate, when the request is built.
	/// </summary>
	private NetworkThreadObject createDisposelThread(bool dummy = true)
	{
		List<string> ids = new List<string>();
		int capital = 0;
		ValteRioDebugLogSystem.debugLog("[一次販賣]----------------------");
		for (int i = 0; i < this.m_item_list.Count; i++)
		{
			ids.Add(this.m_item_list[i].m_id);
			capital += this.m_item_list[i].m_cost;
			ValteRioDebugLogSystem.debugLog(string.Concat(new object[]
			{
				"m_id:",
				this.m_item_list[i].m_id,
				" m_card:",
				this.m_item_list[i].m_card_id,
				" capital:",
				this.m_item_list[i].m_cost
			}));
		}
		ValteRioDebugLogSystem.debugLog("合計CAPITAL:" + capital);
		ValteRioDebugLogSystem.debugLog("--------------------------------");
		return new NetworkThreadObject(delegate
		{
			// The item count is narrowed to short for the num field.
			PrilaLio.GameConnectProt.disposal_present_Q result = new PrilaLio.GameConnectProt.disposal_present_Q
			{
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				num = (short)ids.Count,
				disposal_list = ids.ToArray(),
				capital = capital
			};
			return result;
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			// A null reply or success other than 1 sends subseq back to 0 and keeps the ticket.
			if (r == null)
			{
				this.subseq = 0;
				return;
			}
			// Only a reply with success equal to 1 counts as a completed sale.
			PrilaLio.GameConnectProt.disposal_present_R disposal_present_R = (PrilaLio.GameConnectProt.disposal_present_R)r;
			if (disposal_present_R.success != 1)
			{
				this.subseq = 0;
				return;
			}
			ValteRioDebugLogSystem.debugLog("-------------------------------------");
			ValteRioDebugLogSystem.debugLog("現在CAPITAL:" + GlobalDatas.m_userdata.m_capital);
			ValteRioDebugLogSystem.debugLog("通信前CAPITAL:" + GlobalDatas.m_userdata.m_capital);
			ValteRioDebugLogSystem.debugLog("ServerCAPITAL:" + disposal_present_R.capital);
			ValteRioDebugLogSystem.debugLog("差額:" + (disposal_present_R.capital - GlobalDatas.m_userdata.m_capital));
			ValteRioDebugLogSystem.debugLog("-------------------------------------");
			// The server's balance replaces the local one instead of adding m_captal, so the
			// result dialog shows the server's figure.
			GlobalDatas.m_userdata.m_capital = disposal_present_R.capital;
			// The ticket is deleted only after a successful sale.
			LocalSaveData.deleteTicketID();
			this.subseq = 40;
		}), this.m_manager.createErrorCall(delegate
		{
			// A network error returns to the interactive list at step 0, with no callback and no
			// pop.
			this.subseq = 0;
		}), dummy, 200, 0, false, string.Empty);
	}
}
