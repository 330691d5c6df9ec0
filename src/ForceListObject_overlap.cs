/*
 * Wraps a ForceListObject as an overlay layer, keeping its constructor arguments so the list can
 * be rebuilt when the layer is restored. Input and drawing pass straight to the wrapped object;
 * the layer ends when the object's isEnd is true, and a return request triggers its endMode. With
 * g_menu set, MenuScene's on_menu flag is raised on _init and cleared when the list ends. At least
 * one category flag must be 1, as obj is used without null checks.
 */
using System.Collections.Generic;
using UnityEngine;


public class ForceListObject_overlap : GGeneObjectInterface
{
	public override bool _isInOutAnimetionEnd()
	{
		bool flag = true;
		// In return or scene-out mode, the transition is finished only when the list has fully
		// slid out and ended.
		if (this.m_return_end_mode || this.m_add_scene_out_mode)
		{
			return this.obj.isEnd() == flag;
		}
		return base._isInOutAnimetionEnd();
	}

	public override void _init()
	{
		if (this.g_menu)
		{
			MenuScene.m_instance.on_menu = true;
		}
	}

	public override void _main(ValteRioInput input)
	{
		this.obj.main(input);
		if (this.obj.isEnd())
		{
			this.m_end = true;
			if (this.g_menu)
			{
				MenuScene.m_instance.on_menu = false;
			}
		}
	}

	public override void _draw()
	{
		this.obj.draw();
	}

	public override void _returnAnimeStartFunc()
	{
		// Starts the list's own closing sequence before the base return handling runs.
		this.obj.endMode();
		base._returnAnimeStartFunc();
	}

	public override int getDrawState()
	{
		return 16;
	}

	public override void _restoreAnimeStartFunc()
	{
		// Builds a new list from the stored arguments, so the category, chosen id, close flag and
		// any callback set on the old obj are not carried over.
		this.obj = ForceListObject.createObject(this.m, this.ms, this.chara, this.ship, this.op, this.item, this.calltype, this.force_offset, this.force_index, this.sub_seat_attach, this.strengthenlist);
		base._restoreAnimeStartFunc();
	}

	/// <summary>
	/// Shows a guidance line for the current category, or nothing for any other value.
	/// </summary>
	public override string getGuidanceText()
	{
		if (this.obj.m_category == 0)
		{
			return "你持有有的「機體（ＭＳ）」清單。";
		}
		if (this.obj.m_category == 1)
		{
			return "你持有有的「角色」清單。";
		}
		if (this.obj.m_category == 2)
		{
			return "你持有有的「戰艦」清單。";
		}
		if (this.obj.m_category == 3)
		{
			return "你持有有的「配件（ＯＰ）」清單。";
		}
		if (this.obj.m_category == 4)
		{
			return "你持有有的「道具」清單。";
		}
		return string.Empty;
	}

	/// <summary>
	/// Arguments are stored in fields as well as passed on, so _restoreAnimeStartFunc can repeat
	/// the same createObject call.
	/// </summary>
	public ForceListObject_overlap(MenuScene _m, byte _ms, byte _chara, byte _ship, byte _op, byte _item, int _calltype = 0, int _force_offset = -1, int _force_index = -1, byte _sub_seat_attach = 0, List<string> _strengthenlist = null, bool _g_menu = false)
	{
		this.m = _m;
		this.ms = _ms;
		this.chara = _chara;
		this.ship = _ship;
		this.op = _op;
		this.item = _item;
		this.calltype = _calltype;
		this.force_offset = _force_offset;
		this.force_index = _force_index;
		this.sub_seat_attach = _sub_seat_attach;
		this.strengthenlist = _strengthenlist;
		this.g_menu = _g_menu;
		this.obj = ForceListObject.createObject(this.m, this.ms, this.chara, this.ship, this.op, this.item, this.calltype, this.force_offset, this.force_index, this.sub_seat_attach, this.strengthenlist);
	}

	public ForceListObject obj;

	private MenuScene m;

	private byte ms;

	private byte chara;

	private byte ship;

	private byte op;

	private byte item;

	private int calltype;

	private int force_offset;

	private int force_index;

	private byte sub_seat_attach;

	private List<string> strengthenlist;

	private bool g_menu;
}
