/// <summary>
/// Runs a tutorial step on the auto-formation window. Navigator text 15 plays first and takes all
/// input until it ends. After that the finger animates and only button 0 is watched; touching it
/// starts selection sequence 14 at the button's position, one unit forward in z. When that
/// animation ends, the scene is replaced by TutorialForceBrigade02. draw hides the finger while the
/// navigator shows and afterwards draws the finger with depth testing off.
/// </summary>
class TutorialAutoForce:AutoForceWindow
{
	private FingerAnimObject m_finger;
	private TutorialNaviObject m_navi;
	public TutorialAutoForce(MenuScene manager):base(manager, null)
	{
		m_finger = new FingerAnimObject(175, 165, 135);
		m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{
			15
		}), false);
	}
	/// <summary>
	/// Supplies a ticket request and a next-tutorial request for step 6, both following the
	/// dummy-connection setting.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
            TutorialMenuScene.createNextTutorialThread(this.m_manager,6, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
	}
	public override void main(ValteRioInput input)
	{
		if (!this.m_navi.getEndCheck())
		{
			this.m_navi.main(input);
			return;
		}
		this.m_finger.main();
		if (this.m_guide != null)
		{
			this.m_guide.main();
		}
		if (this.m_select != null)
		{
			this.m_select.Update();
			if (this.m_select.isEnd())
			{
				this.m_manager.clearAddScene(new MenuScene.MenuSubScene[]
				{
					new TutorialForceBrigade02(this.m_manager)
				});
			}
		}
		else
		{
			if (this.m_button[0].isTouchUp(input))
			{
				this.m_select = new SpriteAnimeObject();
                this.m_select.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
				this.m_select.ChangeSeq(14);
				this.m_select.m_pos.Set(this.m_button[0].Pos.x, this.m_button[0].Pos.y, this.m_button[0].Pos.z - 1f);
				this.m_select.Update();
			}
		}
	}
	public override void draw()
	{
		base.draw();
        ValteRio2DManager.sendBuffer();
		if (this.m_navi.getEndCheck())
		{
			ValteRio2DManager.setDepthEnable(false);
			this.m_finger.draw();
			ValteRio2DManager.setDepthEnable(true);
			return;
		}
        ValteRio2DManager.sendBuffer();
        m_navi.draw();
	}
}
