/// <summary>
/// MenuScene のグローバルメニュー側(g_menu). on_menu の間、一番上のシーンの後で動かして描く
/// </summary>
public partial class MenuScene
{
	public G_Menu g_menu = new G_Menu();

	partial void gmenuMain(ValteRioInput input, MenuSubScene scene)
	{
		g_menu.m_scene = scene;
		g_menu.m_backMode = m_backMode;
		g_menu.m_shadow = m_shadow;
		// シーンか、その GGene オブジェクトが止めている間はメニューに入力を渡さない
		bool action = scene.isGMenuAction() && m_ggeneObjManager.isGMenuAction(scene.GetHashCode());
		g_menu.main(action ? input : new ValteRioInput());
	}

	partial void gmenuDraw(MenuSubScene scene)
	{
		g_menu.m_scene = scene;
		g_menu.draw();
	}

	partial void gmenuSetupMainWindow()
	{
		// 呼んだ基地トップが G_Menu の基地トップ. 上に画面を積んだまま init されても(G_Menu.jump など)それを基地トップにしない
		g_menu.m_scene = m_sceneList.FindLast(s => s is MainWindow);
		g_menu.setup_mainwindow();
	}
}
