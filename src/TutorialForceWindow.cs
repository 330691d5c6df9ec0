/*
 * Runs a tutorial version of the force menu window in which only the first button reacts. Touching
 * it sets m_anim_end, which stops further touch checks, and starts sequence 13 of TOP.bytes at the
 * first button's position. When that animation reports its end, the scene becomes
 * TutorialForceBrigade. The finger animates every frame and is drawn over the base window.
 */
using ValteRio.Math;
class TutorialForceWindow : ForceWindow
{
	private FingerAnimObject m_finger;
    private bool m_anim_end;
	public TutorialForceWindow(MenuScene manager)
		: base(manager)
	{
		m_finger = new FingerAnimObject(200, 140, 135);
	}

	public override bool isDrawGuide()
	{
		return false;
	}
	/// <summary>
	/// Supplies a ticket request and a next-tutorial request for step 4.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
        return new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
            TutorialMenuScene.createNextTutorialThread(this.m_manager,4, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
	}
	public override void main(ValteRioInput input)
	{
		this.m_finger.main();
        if (!this.m_anim_end)
		{
            if (this.m_buttonObjects[0].isTouchUp(input))
			{
                this.m_anim_end = true;
				this.m_touch_select_anim = new SpriteAnimeObject();
                this.m_touch_select_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				this.m_touch_select_anim.ChangeSeq(13);
				this.m_touch_select_anim.m_pos.Set(this.m_poss[0].x, this.m_poss[0].y, 0f);
				return;
			}
		}
		else
		{
			if (this.m_touch_select_anim.isEnd())
			{
				this.m_manager.clearAddScene(new MenuScene.MenuSubScene[]
				{
					new TutorialForceBrigade(this.m_manager)
				});
			}
		}
	}
	public override void draw()
	{
		base.draw();
		this.m_finger.draw();
	}
}
