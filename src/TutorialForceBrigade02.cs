/*
 * Runs a tutorial version of the formation screen. While it is being constructed it writes a fixed
 * set of units, a ship and characters into force 0, found by id in the user's inventory. Navigator
 * texts 16 to 21 then play and take all input. After that, only the return button is watched, and
 * touching it replaces the scene with TutorialForceWindow02. The three search helpers do the id
 * lookups and report "-1" when nothing matches; the slot assignment is the same as the callback in
 * TutorialForceBrigade.
 */
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using System;
using ValteRio.Math;
class TutorialForceBrigade02:ForceBrigade
{
	private FingerAnimObject m_finger;
	private TutorialNaviObject m_navi;
	public TutorialForceBrigade02(MenuScene manager):base(manager,false,0)
	{
        m_finger = new FingerAnimObject(668,420, 315);
        // Runs before the navigator is built. An exception from a lookup or a force index is
        // logged and construction continues, and slots written before the throw keep their values.
        try
        {
            string unitStr = null;
            // Tries three ids in order and keeps the first owned unit; if none is owned, slot 0
            // gets "-1".
            unitStr = this.searchUnit(30000102);
            if (unitStr == "-1")
            {
                unitStr = this.searchUnit(30009301);
            }
            if (unitStr == "-1")
            {
                unitStr = this.searchUnit(30017001);
            }
            GlobalDatas.m_userdata.m_force[0][0].UnitNumber = unitStr;
            GlobalDatas.m_userdata.m_force[0][1].UnitNumber = this.searchUnit(30016703);
            GlobalDatas.m_userdata.m_force[0][2].UnitNumber = this.searchUnit(30016602);
            // The explicit null arrives as a null des, so no ship is excluded.
            GlobalDatas.m_userdata.m_force[0][6].UnitNumber = this.searchShip(20003501,null);
            GlobalDatas.m_userdata.m_force[0][0].CharNumber = this.searchChara(40013402);
            // Both character fallbacks use a second id only when the first returns "-1".
            if(GlobalDatas.m_userdata.m_force[0][0].CharNumber == "-1")
            {
                GlobalDatas.m_userdata.m_force[0][0].CharNumber = this.searchChara(40013401);
            }
            GlobalDatas.m_userdata.m_force[0][1].CharNumber = this.searchChara(40013501);
            GlobalDatas.m_userdata.m_force[0][2].CharNumber = this.searchChara(40013602);
            if (GlobalDatas.m_userdata.m_force[0][2].CharNumber == "-1")
            {
                GlobalDatas.m_userdata.m_force[0][2].CharNumber = this.searchChara(40013601);
            }
            GlobalDatas.m_userdata.m_force[0][6].CharNumber = this.searchChara(40014401);
        }
        catch (Exception ex)
        {
            ValteRioDebugLogSystem.debugLogWarning(ex);
        }
		m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{
			16,
			17,
            18,
            19,
            20,
            21,
		}), false);
	}
    /// <summary>
    /// Returns the item_id of the first owned unit with a matching id whose item_id is not listed
    /// in des, or "-1". An empty or null des excludes nothing.
    /// </summary>
    public string searchUnit(int id, params string[] des)
    {
        for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
        {
            if (GlobalDatas.m_userdata.m_units[i].id == id)
            {
                bool flg = false;
                if (des != null)
                {
                    for (int j = 0; j < des.Length; j++)
                    {
                        if (des[j] == GlobalDatas.m_userdata.m_units[i].item_id)
                        {
                            flg = true;
                            break;
                        }
                    }
                }
                if (flg)
                {
                    continue;
                }
                return GlobalDatas.m_userdata.m_units[i].item_id;
            }
        }
        return "-1";
    }
    /// <summary>
    /// Same search as searchUnit, run over m_ships.
    /// </summary>
    public string searchShip(int id, params string[] des)
    {
        for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
        {
            if (GlobalDatas.m_userdata.m_ships[i].id == id)
            {
                bool flg = false;
                if (des != null)
                {
                    for (int j = 0; j < des.Length; j++)
                    {
                        if (des[j] == GlobalDatas.m_userdata.m_ships[i].item_id)
                        {
                            flg = true;
                            break;
                        }
                    }
                }
                if (flg)
                {
                    continue;
                }
                return GlobalDatas.m_userdata.m_ships[i].item_id;
            }
        }
        return "-1";
    }
    public override bool isDrawGuide()
    {
        return false;
    }
    /// <summary>
    /// Same search as searchUnit, run over m_chars.
    /// </summary>
    public string searchChara(int id, params string[] des)
    {
        for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
        {
            if (GlobalDatas.m_userdata.m_chars[i].id == id)
            {
                bool flg = false;
                if (des != null)
                {
                    for (int j = 0; j < des.Length; j++)
                    {
                        if (des[j] == GlobalDatas.m_userdata.m_chars[i].item_id)
                        {
                            flg = true;
                            break;
                        }
                    }
                }
                if (flg)
                {
                    continue;
                }
                return GlobalDatas.m_userdata.m_chars[i].item_id;
            }
        }
        return "-1";
    }
	/// <summary>
	/// Supplies a ticket request and a next-tutorial request for step 7.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
            TutorialMenuScene.createNextTutorialThread(this.m_manager,7, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
	}
	/// <summary>
	/// The stored input and the base screen's m_main handler run every frame, even while the
	/// navigator is up; the frame scroll is then set back to zero each time.
	/// </summary>
	public override void main(ValteRioInput input)
	{
		this.m_input = input;
		if (this.m_main != null)
		{
			this.m_main();
			this.m_frame.m_scroll.set(0f, 0f, 0f);
		}
		if (!this.m_navi.getEndCheck())
		{
			this.m_navi.main(input);
			return;
		}
		this.m_finger.main();
		// Only the return button is checked; other touches on the base screen are not handled
		// here.
		if (this.m_return.isTouchUp(input))
		{
			this.m_manager.clearAddScene(new MenuScene.MenuSubScene[]
			{
				new TutorialForceWindow02(this.m_manager)
			});
		}
	}
	/// <summary>
	/// Draws the finger once the navigator has ended; until then, the buffer is flushed and the
	/// navigator is drawn on top of the base screen.
	/// </summary>
	public override void draw()
	{
		base.draw();
		if (this.m_navi.getEndCheck())
		{
			this.m_finger.draw();
			return;
		}
        ValteRio2DManager.sendBuffer();
        m_navi.draw();
	}
	public override NetworkThreadObject[] returnConnect()
	{
		return null;
	}
}
