/*
 * Adds nothing to DetaileObject3 except its own type. The two static createObject methods hide the
 * base factories with new and run the same protected setup on a DetaileObject2 instance. exec,
 * draw and endCheck behave exactly as in the base class.
 */
using UnityEngine;

/// <summary>
/// 旧画面（MenuSubScene）用のＭＳ・戦艦・角色の詳細ポップアップ。中身は DetaileObject3 と同じで、
/// 呼び出し側が exec(input, tutorial) と draw(0) で回す
/// </summary>
public class DetaileObject2 : DetaileObject3
{
	public DetaileObject2()
	{
	}

	/// <summary>
	/// Because these factories hide the base ones rather than override them, the class named at the
	/// call site decides which factory runs.
	/// </summary>
	public static new DetaileObject2 createObject(UnityEngine.Vector3 pos, START start, DATATYPE type, string value, UP_BUTTON upbutton, CENTER_BUTTON centerbutton, Callback call1, Callback call2, Callback call3, byte strengthen = 0, short lv = 1, int exp = 0, byte level_cap = 0, bool super_limit_break = false)
	{
		DetaileObject2 obj = new DetaileObject2();
		obj.setup(pos, start, type, value, upbutton, centerbutton, call1, call2, call3, strengthen, lv, exp, level_cap, super_limit_break);
		return obj;
	}

	public static new DetaileObject2 createObject(MachineParameter machine, START start, DATATYPE type, UP_BUTTON upbutton, CENTER_BUTTON centerbutton, Callback call1, Callback call2, Callback call3)
	{
		DetaileObject2 obj = new DetaileObject2();
		obj.setup(machine, start, type, upbutton, centerbutton, call1, call2, call3);
		return obj;
	}
}
