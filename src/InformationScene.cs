using UnityEngine;

/// <summary>
/// ログイン後のお知らせ画面. まだ見ていないお知らせがあれば出し、閉じたらセーブデータを読んでホームへ
/// </summary>
class InformationScene : MenuScene.MenuSubScene
{
	/// <summary>
	/// メニューシーン
	/// </summary>
	private MenuScene m_manager;

	InfomationObject m_object = new InfomationObject();

	NetworkThreadObject m_connect;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="manager">メニューシーンマネージャ</param>
	public InformationScene(MenuScene manager)
	{
		m_manager = manager;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// お知らせの取得
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		m_connect = m_object.getServerInformation(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE);
		return new NetworkThreadObject[] { m_connect };
	}

	/// <summary>
	/// メイン処理
	/// bvy 0:お知らせの取得待ち 1:表示中 2:次の画面へ
	/// </summary>
	public override void main(ValteRioInput input)
	{
		if (bvy == 0)
		{
			if (m_connect != null && !m_connect.isEnd())
			{
				return;
			}
			// 前に見たお知らせと同じなら出さない
			m_object.init(true);
			bvy = 1;
			return;
		}
		if (bvy != 1)
		{
			return;
		}
		if (!m_object.next && !m_object.m_isEnd)
		{
			m_object.main(input);
			return;
		}
		m_manager.clearAddScene(new LoadSaveDataScene(m_manager, null));
		bvy = 2;
	}

	/// <summary>
	/// 描画
	/// </summary>
	public override void draw()
	{
		ValteRio2DManager.drawSprite("Image/connect_bg", 0, 0, 720, 480, 10, ValteRio.Math.Matrix44.identity());
		if (bvy == 1 && !m_object.next && !m_object.m_isEnd)
		{
			m_object.draw(false);
		}
	}
}
