using UnityEngine;
using System;

class ImportantScene : MenuScene.MenuSubScene
{

	/// <summary>
	/// メニューシーン
	/// </summary>
	private MenuScene m_manager;


	bool m_wait = true;

	InfomationObject m_object = new InfomationObject();

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="manager">メニューシーンマネージャ</param>
	public ImportantScene(MenuScene manager)
	{
		m_manager = manager;


	}

	/// <summary>
	/// [sex]ガイドを描画するか
	/// </summary>
	/// <returns></returns>
	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// 接続する時間
	/// </summary>
	/// <returns></returns>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[] { m_object.getServerInformation(m_manager ,NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
	}


	/// <summary>
	/// 初期化
	/// </summary>
	public override void init()
	{
		m_object.init(false);
	}

	/// <summary>
	/// メイン処理
	/// </summary>
	/// <param name="input"></param>
	public override void main(ValteRioInput input)
	{
		if (m_object.next)
		{
			// If next is already set, the title is shown without running the notice's own input
			// handling.
			m_manager.clearAddScene(new GameTitle(m_manager));
			return;
		}

		m_object.main(input);

		if (m_object.m_isEnd)
		{
			m_manager.clearAddScene(new GameTitle(m_manager));
		}
	}


	/// <summary>
	/// 描画
	/// </summary>
	public override void draw()
	{
		if (m_object.next)
		{
			return;
		}
		//少なからず[mikan] title差し替え
		ValteRio2DManager.drawSprite("Image/connect_bg", 0, 0, 720, 480, 10, ValteRio.Math.Matrix44.identity());

		m_object.draw(false);

	}
}
