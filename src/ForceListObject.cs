/*
 * Runs a sliding force list menu with up to five tabbed lists: units, characters, warships, option
 * parts and items. createObject builds only the lists whose flag is 1, gives each a tab button and
 * a callback, and picks the first enabled list as the active category. Each frame main runs a
 * small state machine in m_mode: 0 slides everything in from the right, 1 forwards input to the
 * active list, 2 slides out, and 3 ends and reports the last chosen id through Callback. draw
 * places tabs, background, close button and the active list from the shared m_offset, so both
 * methods must be called every frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ForceListObject
{
	private const int SPEED = 30;

	/// <summary>
	/// Menu scene that is passed to every list's create call.
	/// </summary>
	protected MenuScene m_manager;

	/// <summary>
	/// Close button, built in createObject at (664, 43) with scale 0.75 and a 45 by 45 touch area;
	/// draw shifts it by m_offset.x.
	/// </summary>
	private ValteRioTouchButton m_close = new ValteRioTouchButton();

	/// <summary>
	/// Defaults to false, so the close button is neither drawn nor handled until the caller sets
	/// this.
	/// </summary>
	public bool m_close_active;

	/// <summary>
	/// Press animation of the close button; while it is non-null, main only waits for it to finish
	/// and then starts the slide-out.
	/// </summary>
	public SpriteAnimeObject m_push_anim;

	private byte m_button_action;

	/// <summary>
	/// Set in mode 3; once true, both main and draw return at once.
	/// </summary>
	private bool m_end;

	private int m_mode;

	/// <summary>
	/// Per-frame slide step, set to m_offset / 30: 720 / 30 = 24 on x and 100 / 30 ≈ 3.33 on y, so
	/// a full slide takes 30 frames.
	/// </summary>
	private Vector2 m_speed = new Vector2(0f, 0f);

	/// <summary>
	/// Current slide displacement, starting at (720, 100) off-screen and reaching 0 when fully
	/// shown; x is also pushed into each list's m_anim_offset.
	/// </summary>
	private Vector2 m_offset = new Vector2(0f, 0f);

	/// <summary>
	/// Last id reported by any list, other than "-1"; an empty value means nothing is passed to
	/// Call at the end.
	/// </summary>
	private string m_save_data = string.Empty;

	private List<string> m_save_data_list;

	private UnitList2 m_mslistobj;

	private CharaList2 m_charalistobj;

	private WarShipList2 m_shiplistobj;

	private OptionPartsList2 m_oplistobj;

	private ItemList2 m_itemlistobj;

	public ValteRio_AnimeObject LM_base = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0f, 0f, 0f), new ValteRio.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/list2.bytes", new Color(1f, 1f, 1f, 1f), 0, 1f, true);

	/// <summary>
	/// Always holds five slots in category order (0 units to 4 items), with null for disabled
	/// categories, so a category number is also a tag index.
	/// </summary>
	private List<ValteRioTouchButton> m_tags = new List<ValteRioTouchButton>();

	/// <summary>
	/// Index of the shown list and selected tab; stays -1 only if no flag was 1.
	/// </summary>
	public int m_category = -1;

	private bool m_objActive;

	public ForceListObject.Callback m_callId;

	/// <summary>
	/// Asks the menu to close: while any list still reports it is not at list level, only their
	/// detail views are forced to exit, so a caller may need to call this again before the
	/// slide-out (mode 2) starts.
	/// </summary>
	public void endMode()
	{
		if (!this.isEndList())
		{
			this.endDetaileObj();
		}
		else
		{
			this.m_mode = 2;
		}
	}

	public bool isEnd()
	{
		return this.m_end;
	}

	/// <summary>
	/// A list that was never created counts as ended, so this is true when every existing list
	/// reports isListEnd.
	/// </summary>
	public bool isEndList()
	{
		return (this.m_mslistobj == null || this.m_mslistobj.isListEnd()) && (this.m_charalistobj == null || this.m_charalistobj.isListEnd()) && (this.m_shiplistobj == null || this.m_shiplistobj.isListEnd()) && (this.m_oplistobj == null || this.m_oplistobj.isListEnd()) && (this.m_itemlistobj == null || this.m_itemlistobj.isListEnd());
	}

	public void endDetaileObj()
	{
		if (this.m_mslistobj != null && this.m_mslistobj.m_detaileObj != null)
		{
			this.m_mslistobj.m_detaileObj.exitForcing();
		}
		if (this.m_charalistobj != null && this.m_charalistobj.m_detaileObj != null)
		{
			this.m_charalistobj.m_detaileObj.exitForcing();
		}
		if (this.m_shiplistobj != null && this.m_shiplistobj.m_detaileObj != null)
		{
			this.m_shiplistobj.m_detaileObj.exitForcing();
		}
		if (this.m_oplistobj != null && this.m_oplistobj.m_detaileObj != null)
		{
			this.m_oplistobj.m_detaileObj.exitForcing();
		}
		if (this.m_itemlistobj != null && this.m_itemlistobj.m_detaileObj != null)
		{
			this.m_itemlistobj.m_detaileObj.exitForcing();
		}
	}

	/// <summary>
	/// Passes the items to the item list only if that list exists and the array is non-empty;
	/// otherwise the call does nothing.
	/// </summary>
	public void setUpItemList(int[] itemlist, int index)
	{
		if (this.m_itemlistobj is ItemList2 && itemlist.Length > 0)
		{
			this.m_itemlistobj.setUpItemSetting(itemlist.ToList<int>(), index);
		}
	}

	/// <summary>
	/// Each of ms, chara, ship, op and item enables its category only when equal to 1. Returns null
	/// when all five are 0. calltype, force_offset, force_index, sub_seat_attach and strengthenlist
	/// are forwarded to the list constructors; the item list receives only calltype.
	/// </summary>
	public static ForceListObject createObject(MenuScene manager, byte ms, byte chara, byte ship, byte op, byte item, int calltype = 0, int force_offset = -1, int force_index = -1, byte sub_seat_attach = 0, List<string> strengthenlist = null)
	{
		ForceListObject forceListObject = new ForceListObject();
		forceListObject.m_manager = manager;
		forceListObject.m_mode = 0;
		forceListObject.m_category = -1;
		forceListObject.m_save_data = string.Empty;
		// The first enabled flag in this order fixes the starting category, because m_category is
		// only set while still -1.
		if (ms == 1)
		{
			if (forceListObject.m_category == -1)
			{
				forceListObject.m_category = 0;
			}
			forceListObject.m_mslistobj = UnitList2.create(forceListObject.m_manager, calltype, strengthenlist, force_offset, force_index);
			// Every list shares one callback that stores the chosen id; "-1" is ignored, so an
			// earlier choice is kept.
			forceListObject.m_mslistobj.setCallBack(delegate(string id)
			{
				if (id != "-1")
				{
					forceListObject.m_save_data = id;
				}
			});
			SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
			spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			// Unselected tab sequences are even (44, 46, 48, 50, 52); the selected look is the
			// preceding odd sequence.
			spriteAnimeObject.ChangeSeq(44);
			ValteRioTouchButton valterioTouchButton = new ValteRioTouchButton();
			valterioTouchButton.Width = 100f;
			valterioTouchButton.Height = 40f;
			valterioTouchButton.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
			valterioTouchButton.noTouchIndex = 44;
			valterioTouchButton.onTouchIndex = 44;
			valterioTouchButton.Pos = new Vector3(15f, 5f, 0f);
			valterioTouchButton.m_touchSe = 1;
			forceListObject.m_tags.Add(valterioTouchButton);
		}
		else
		{
			forceListObject.m_tags.Add(null);
		}
		if (chara == 1)
		{
			if (forceListObject.m_category == -1)
			{
				forceListObject.m_category = 1;
			}
			forceListObject.m_charalistobj = CharaList2.create(forceListObject.m_manager, calltype, null, force_offset, force_index, sub_seat_attach);
			forceListObject.m_charalistobj.setCallBack(delegate(string id)
			{
				if (id != "-1")
				{
					forceListObject.m_save_data = id;
				}
			});
			SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
			spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			spriteAnimeObject2.ChangeSeq(46);
			ValteRioTouchButton valterioTouchButton2 = new ValteRioTouchButton();
			valterioTouchButton2.Width = 100f;
			valterioTouchButton2.Height = 40f;
			valterioTouchButton2.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
			valterioTouchButton2.noTouchIndex = 46;
			valterioTouchButton2.onTouchIndex = 46;
			// m_tags.Count includes null placeholders, so each tab lands at 15 + 100 × category,
			// e.g. characters at x = 115, matching the layout draw uses.
			valterioTouchButton2.Pos = new Vector3((float)(15 + forceListObject.m_tags.Count * 100), 5f, 0f);
			valterioTouchButton2.m_touchSe = 1;
			forceListObject.m_tags.Add(valterioTouchButton2);
		}
		else
		{
			forceListObject.m_tags.Add(null);
		}
		if (ship == 1)
		{
			if (forceListObject.m_category == -1)
			{
				forceListObject.m_category = 2;
			}
			forceListObject.m_shiplistobj = WarShipList2.create(forceListObject.m_manager, calltype, null, force_offset, force_index);
			forceListObject.m_shiplistobj.setCallBack(delegate(string id)
			{
				if (id != "-1")
				{
					forceListObject.m_save_data = id;
				}
			});
			SpriteAnimeObject spriteAnimeObject3 = new SpriteAnimeObject();
			spriteAnimeObject3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			spriteAnimeObject3.ChangeSeq(48);
			ValteRioTouchButton valterioTouchButton3 = new ValteRioTouchButton();
			valterioTouchButton3.Width = 100f;
			valterioTouchButton3.Height = 40f;
			valterioTouchButton3.setSpriteAnime(spriteAnimeObject3, 0f, 0f, false, false);
			valterioTouchButton3.noTouchIndex = 48;
			valterioTouchButton3.onTouchIndex = 48;
			valterioTouchButton3.Pos = new Vector3((float)(15 + forceListObject.m_tags.Count * 100), 5f, 0f);
			valterioTouchButton3.m_touchSe = 1;
			forceListObject.m_tags.Add(valterioTouchButton3);
		}
		else
		{
			forceListObject.m_tags.Add(null);
		}
		if (op == 1)
		{
			if (forceListObject.m_category == -1)
			{
				forceListObject.m_category = 3;
			}
			forceListObject.m_oplistobj = OptionPartsList2.create(forceListObject.m_manager, calltype, null, force_offset, force_index);
			forceListObject.m_oplistobj.setCallBack(delegate(string id)
			{
				if (id != "-1")
				{
					forceListObject.m_save_data = id;
				}
			});
			SpriteAnimeObject spriteAnimeObject4 = new SpriteAnimeObject();
			spriteAnimeObject4.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			spriteAnimeObject4.ChangeSeq(50);
			ValteRioTouchButton valterioTouchButton4 = new ValteRioTouchButton();
			valterioTouchButton4.Width = 100f;
			valterioTouchButton4.Height = 40f;
			valterioTouchButton4.setSpriteAnime(spriteAnimeObject4, 0f, 0f, false, false);
			valterioTouchButton4.noTouchIndex = 50;
			valterioTouchButton4.onTouchIndex = 50;
			valterioTouchButton4.Pos = new Vector3((float)(15 + forceListObject.m_tags.Count * 100), 5f, 0f);
			valterioTouchButton4.m_touchSe = 1;
			forceListObject.m_tags.Add(valterioTouchButton4);
		}
		else
		{
			forceListObject.m_tags.Add(null);
		}
		if (item == 1)
		{
			if (forceListObject.m_category == -1)
			{
				forceListObject.m_category = 4;
			}
			forceListObject.m_itemlistobj = ItemList2.create(forceListObject.m_manager, calltype);
			forceListObject.m_itemlistobj.setCallBack(delegate(string id)
			{
				if (id != "-1")
				{
					forceListObject.m_save_data = id;
				}
			});
			SpriteAnimeObject spriteAnimeObject5 = new SpriteAnimeObject();
			spriteAnimeObject5.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			spriteAnimeObject5.ChangeSeq(52);
			ValteRioTouchButton valterioTouchButton5 = new ValteRioTouchButton();
			valterioTouchButton5.Width = 100f;
			valterioTouchButton5.Height = 40f;
			valterioTouchButton5.setSpriteAnime(spriteAnimeObject5, 0f, 0f, false, false);
			valterioTouchButton5.noTouchIndex = 52;
			valterioTouchButton5.onTouchIndex = 52;
			valterioTouchButton5.Pos = new Vector3((float)(15 + forceListObject.m_tags.Count * 100), 5f, 0f);
			valterioTouchButton5.m_touchSe = 1;
			forceListObject.m_tags.Add(valterioTouchButton5);
		}
		else
		{
			forceListObject.m_tags.Add(null);
		}
		if (ms == 0 && chara == 0 && ship == 0 && op == 0 && item == 0)
		{
			return null;
		}
		if (forceListObject.m_tags.Count > 0)
		{
			ValteRioDebugLogSystem.debugLog(string.Concat(new object[]
			{
				"m_tags :",
				forceListObject.m_tags.Count,
				" :",
				forceListObject.m_category
			}));
			// Marks the starting tab as selected by stepping its sequence back one, e.g. units 44
			// to 43, and makes both touch indices use it.
			forceListObject.m_tags[forceListObject.m_category].m_object.ChangeSeq((short)(forceListObject.m_tags[forceListObject.m_category].m_object.GetSeqIndex() - 1));
			forceListObject.m_tags[forceListObject.m_category].onTouchIndex = (forceListObject.m_tags[forceListObject.m_category].noTouchIndex = (short)forceListObject.m_tags[forceListObject.m_category].m_object.GetSeqIndex());
		}
		else
		{
			return null;
		}
		// Starts fully off-screen: 720 to the right and 100 down; mode 0 brings both to 0.
		forceListObject.m_offset.x = 720f;
		forceListObject.m_offset.y = 100f;
		forceListObject.m_speed.x = forceListObject.m_offset.x / 30f;
		forceListObject.m_speed.y = forceListObject.m_offset.y / 30f;
		if (forceListObject.m_mslistobj != null)
		{
			// Lists stay at the origin and move only through m_anim_offset.x, which follows
			// m_offset.x.
			forceListObject.m_mslistobj.m_pos.Set(0f, 0f, 0f);
			forceListObject.m_mslistobj.m_anim_offset.x = forceListObject.m_offset.x;
		}
		if (forceListObject.m_charalistobj != null)
		{
			forceListObject.m_charalistobj.m_pos.Set(0f, 0f, 0f);
			forceListObject.m_charalistobj.m_anim_offset.x = forceListObject.m_offset.x;
		}
		if (forceListObject.m_shiplistobj != null)
		{
			forceListObject.m_shiplistobj.m_pos.Set(0f, 0f, 0f);
			forceListObject.m_shiplistobj.m_anim_offset.x = forceListObject.m_offset.x;
		}
		if (forceListObject.m_oplistobj != null)
		{
			forceListObject.m_oplistobj.m_pos.Set(0f, 0f, 0f);
			forceListObject.m_oplistobj.m_anim_offset.x = forceListObject.m_offset.x;
		}
		if (forceListObject.m_itemlistobj != null)
		{
			forceListObject.m_itemlistobj.m_pos.Set(0f, 0f, 0f);
			forceListObject.m_itemlistobj.m_anim_offset.x = forceListObject.m_offset.x;
		}
		SpriteAnimeObject spriteAnimeObject6 = new SpriteAnimeObject();
		spriteAnimeObject6.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
		spriteAnimeObject6.ChangeSeq(0);
		spriteAnimeObject6.m_scale.Set(0.75f, 0.75f, 0.75f);
		forceListObject.m_close = new ValteRioTouchButton();
		forceListObject.m_close.setSpriteAnime(spriteAnimeObject6, 0f, 0f, false, false);
		forceListObject.m_close.noTouchIndex = 0;
		forceListObject.m_close.onTouchIndex = 0;
		forceListObject.m_close.m_touchSe = 4;
		forceListObject.m_close.Width = 45f;
		forceListObject.m_close.Height = 45f;
		forceListObject.m_close.Pos.Set(664f, 43f, 0f);
		forceListObject.m_end = false;
		return forceListObject;
	}

	/// <summary>
	/// Call once per frame before draw. Mode changes take effect on the next call, except that mode
	/// 3 also runs the tab and close handling below in the same frame.
	/// </summary>
	public void main(ValteRioInput input)
	{
		if (this.m_end)
		{
			return;
		}
		if (this.m_push_anim != null)
		{
			// m_button_action stays 0 here, so the slide-out starts as soon as the close press
			// animation finishes.
			if (this.m_push_anim.isEnd() && this.m_button_action == 0)
			{
				this.m_push_anim = null;
				this.m_mode = 2;
			}
		}
		else
		{
			if (this.m_mode == 0)
			{
				// Slide-in: 720 − 24 × 30 reaches 0 after 30 frames, then mode 1 begins; the y
				// offset reaches 0 at about the same time.
				this.m_offset.x = ValteRio.Math.Common.CLAMP(720f, 0f, this.m_offset.x - this.m_speed.x);
				this.m_offset.y = ValteRio.Math.Common.CLAMP(100f, 0f, this.m_offset.y - this.m_speed.y);
				if (this.m_mslistobj != null)
				{
					this.m_mslistobj.m_anim_offset.x = this.m_offset.x;
				}
				if (this.m_charalistobj != null)
				{
					this.m_charalistobj.m_anim_offset.x = this.m_offset.x;
				}
				if (this.m_shiplistobj != null)
				{
					this.m_shiplistobj.m_anim_offset.x = this.m_offset.x;
				}
				if (this.m_oplistobj != null)
				{
					this.m_oplistobj.m_anim_offset.x = this.m_offset.x;
				}
				if (this.m_itemlistobj != null)
				{
					this.m_itemlistobj.m_anim_offset.x = this.m_offset.x;
				}
				if (this.m_offset.x <= 0f)
				{
					this.m_mode = 1;
				}
				// Returning here keeps tabs and the close button from reacting while the menu
				// slides in.
				return;
			}
			else if (this.m_mode == 1)
			{
				// Only the active list receives input; when it reports m_isEnd, the whole menu
				// slides out.
				switch (this.m_category)
				{
				case 0:
					this.m_mslistobj.main(input);
					if (this.m_mslistobj.m_isEnd)
					{
						this.m_mode = 2;
					}
					break;
				case 1:
					this.m_charalistobj.main(input);
					if (this.m_charalistobj.m_isEnd)
					{
						this.m_mode = 2;
					}
					break;
				case 2:
					this.m_shiplistobj.main(input);
					if (this.m_shiplistobj.m_isEnd)
					{
						this.m_mode = 2;
					}
					break;
				case 3:
					this.m_oplistobj.main(input);
					if (this.m_oplistobj.m_isEnd)
					{
						this.m_mode = 2;
					}
					break;
				case 4:
					this.m_itemlistobj.main(input);
					if (this.m_itemlistobj.m_isEnd)
					{
						this.m_mode = 2;
					}
					break;
				}
			}
			else if (this.m_mode == 2)
			{
				// Slide-out moves only x, so tabs slide right at their final height; after 30
				// frames x reaches 720 and mode 3 ends the menu.
				this.m_offset.x = ValteRio.Math.Common.CLAMP(720f, 0f, this.m_offset.x + this.m_speed.x);
				if (this.m_mslistobj != null)
				{
					this.m_mslistobj.m_anim_offset.x = this.m_offset.x;
				}
				if (this.m_charalistobj != null)
				{
					this.m_charalistobj.m_anim_offset.x = this.m_offset.x;
				}
				if (this.m_shiplistobj != null)
				{
					this.m_shiplistobj.m_anim_offset.x = this.m_offset.x;
				}
				if (this.m_oplistobj != null)
				{
					this.m_oplistobj.m_anim_offset.x = this.m_offset.x;
				}
				if (this.m_itemlistobj != null)
				{
					this.m_itemlistobj.m_anim_offset.x = this.m_offset.x;
				}
				if (this.m_offset.x >= 720f)
				{
					this.m_mode = 3;
				}
			}
			else if (this.m_mode == 3)
			{
				this.m_end = true;
				// The callback fires once, after the menu has fully slid out, and only if a list
				// reported an id.
				if (this.m_save_data != string.Empty)
				{
					ValteRioDebugLogSystem.debugLog("★有資料");
					this.Call(this.m_save_data);
				}
			}
			if (this.LM_base != null)
			{
				this.LM_base.main(null);
			}
			// Tabs can only be switched while every list is at list level, not in a detail view.
			if (this.isEndList())
			{
				for (int i = 0; i < this.m_tags.Count; i++)
				{
					// Touching the already selected tab does nothing; the first other tab touched
					// wins and the loop breaks.
					if (this.m_tags[i] != null && this.m_tags[i].isTouchUp(input) && this.m_category != i)
					{
						this.m_category = i;
						for (int j = 0; j < this.m_tags.Count; j++)
						{
							// Unselects every tab by moving odd sequences up to even, e.g. 43 to
							// 44, then selects the new one by stepping it down, e.g. 46 to 45.
							if (this.m_tags[j] != null && this.m_tags[j].m_object.GetSeqIndex() % 2 != 0)
							{
								this.m_tags[j].m_object.ChangeSeq((short)(this.m_tags[j].m_object.GetSeqIndex() + 1));
								this.m_tags[j].onTouchIndex = (this.m_tags[j].noTouchIndex = (short)this.m_tags[j].m_object.GetSeqIndex());
							}
						}
						this.m_tags[this.m_category].m_object.ChangeSeq((short)(this.m_tags[this.m_category].m_object.GetSeqIndex() - 1));
						this.m_tags[this.m_category].onTouchIndex = (this.m_tags[this.m_category].noTouchIndex = (short)this.m_tags[this.m_category].m_object.GetSeqIndex());
						break;
					}
				}
			}
			// Closing is ignored while a detail view is open; the press animation plays at the
			// close button's resting spot (664, 43).
			if (this.m_close_active && this.m_close.isTouchUp(input) && this.isEndList())
			{
				this.m_push_anim = new SpriteAnimeObject();
				this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
				this.m_push_anim.ChangeSeq(1);
				this.m_push_anim.m_scale.Set(0.75f, 0.75f, 1f);
				this.m_push_anim.m_pos.Set(664f, 43f, 0f);
				this.m_button_action = 0;
			}
		}
	}

	/// <summary>
	/// Positions are recomputed here every frame from m_offset, so the tabs, background and close
	/// button move with the slide.
	/// </summary>
	public void draw()
	{
		if (this.m_end)
		{
			return;
		}
		for (int i = 0; i < this.m_tags.Count; i++)
		{
			if (this.m_tags[i] != null)
			{
				this.m_tags[i].Pos.Set(15f + (float)i * 100f + this.m_offset.x, 5f + this.m_offset.y, 0f);
				this.m_tags[i].draw();
			}
		}
		if (this.LM_base != null)
		{
			this.LM_base.pos.set(0f + this.m_offset.x, 0f, 0f);
			this.LM_base.draw();
		}
		if (this.m_close_active && this.m_close != null)
		{
			this.m_close.Pos.Set(664f + this.m_offset.x, 43f, 0f);
			this.m_close.draw();
		}
		// The press animation is advanced here, not in main, so main sees it end only if draw runs
		// each frame.
		if (this.m_push_anim != null)
		{
			this.m_push_anim.Update();
			this.m_push_anim.Draw();
		}
		// Only the active list is drawn; -1 draws none.
		switch (this.m_category)
		{
		case 0:
			this.m_mslistobj.draw();
			break;
		case 1:
			this.m_charalistobj.draw();
			break;
		case 2:
			this.m_shiplistobj.draw();
			break;
		case 3:
			this.m_oplistobj.draw();
			break;
		case 4:
			this.m_itemlistobj.draw();
			break;
		case 5:
			break;
		}
	}

	public void setCallBack(ForceListObject.Callback call)
	{
		this.m_callId = call;
	}

	/// <summary>
	/// Does nothing when no callback has been set.
	/// </summary>
	public void Call(string id)
	{
		if (this.m_callId != null)
		{
			this.m_callId(id);
		}
	}

	public delegate void Callback(string id);
}
