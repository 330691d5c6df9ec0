/*
 * Fetches the notice list, shows unseen notices, then picks the next scene from the sound and
 * graphic packs found on the device. main moves bvy through waiting, showing and done. Once the
 * notice object reports next or m_isEnd, the device packs are gathered into one loader for
 * LoadSaveDataScene. If none are found, DownLoadScene follows.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// ログイン後のお知らせ画面. まだ見ていないお知らせがあれば出し、閉じたらセーブデータを読んでホームへ.
/// 端末に落としてあるパックは、その時に結合し直してマスタデータを作る（パックの無い端末は先に落とす. 新しいパックはホームが落とす）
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
			// A null connection counts as finished, so the notices are set up at once.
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
		// Sound packs go into the loader before graphic packs.
		List<ValteRioCpkManager.ValteRioCpkLoader.CpkLoaderObject> list = new List<ValteRioCpkManager.ValteRioCpkLoader.CpkLoaderObject>();
		addDeviceList(list, LocalSaveData.m_soundCpkManager);
		addDeviceList(list, LocalSaveData.m_graphicCpkManager);
		// 端末にパックが無ければ（新しい端末）先に落とす（チュートリアルはホームより前にパックを使う）
		m_manager.clearAddScene(list.Count > 0 ? new LoadSaveDataScene(m_manager, new ValteRioCpkManager.ValteRioCpkLoader(list.ToArray())) : (MenuScene.MenuSubScene)new DownLoadScene(m_manager));
		// Setting bvy to 2 stops main from replacing the scene again on later frames.
		bvy = 2;
	}

	/// <summary>
	/// 端末にあるパック（ローダーは落とさずに登録だけする）
	/// </summary>
	static void addDeviceList(List<ValteRioCpkManager.ValteRioCpkLoader.CpkLoaderObject> list, ValteRioCpkManager manager)
	{
		foreach (string version in manager.getVersionList())
		{
			// Only versions whose pack file exists at the full path are added; missing ones are
			// skipped.
			if (File.Exists(manager.getCpkFullPath(version)))
			{
				list.Add(new ValteRioCpkManager.ValteRioCpkLoader.CpkLoaderObject(string.Empty, string.Empty, manager.getCpkFullPath(version), version, manager.createCpkName(version), manager.addCpk_Version));
			}
		}
	}

	/// <summary>
	/// 描画
	/// </summary>
	public override void draw()
	{
		ValteRio2DManager.drawSprite("Image/connect_bg", 0, 0, 720, 480, 10, ValteRio.Math.Matrix44.identity());
		// Notices are drawn only while showing, the same condition main uses to give them input.
		if (bvy == 1 && !m_object.next && !m_object.m_isEnd)
		{
			m_object.draw(false);
		}
	}
}
