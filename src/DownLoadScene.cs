/*
 * Downloads resource packs with a ValteRioCpkLoader in one of two roles, set by the constructor
 * used. Built with an EndCallback, it waits for init to start a loader, shows progress, retries on
 * touch after an error and calls the callback once the loader ends. Built with a MenuScene,
 * startConnect sends a resource version check. On success it collects the sound and graphic packs
 * to download, deletes the packs the readers mark for removal, and replaces the scene with
 * LoadSaveDataScene, passing it a loader or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// リソースパックのダウンロード.
/// LoadSaveDataScene の中では init(loader) で始め、全て落とし終えたら callback を呼ぶ.
/// シーンとして積まれた時はリソースのバージョンを確かめ、落とすパックをセーブデータ読み込みに渡す
/// </summary>
class DownLoadScene : MenuScene.MenuSubScene
{
	public delegate void EndCallback();

	MenuScene m_manager;
	EndCallback m_callback;
	ValteRioCpkManager.ValteRioCpkLoader m_loader;
	bool m_end;

	public DownLoadScene(MenuScene manager)
	{
		m_manager = manager;
	}

	public DownLoadScene(EndCallback callback)
	{
		m_callback = callback;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// ダウンロード開始
	/// </summary>
	public void init(ValteRioCpkManager.ValteRioCpkLoader loader)
	{
		m_loader = loader;
		m_loader.start();
	}

	public override NetworkThreadObject[] startConnect()
	{
		// Only the instance built with a MenuScene connects. The callback-built one gets no
		// network thread.
		if (m_manager == null)
		{
			return null;
		}
		return new NetworkThreadObject[] { createResourceVersionThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
	}

	public override void main(ValteRioInput input)
	{
		// main does nothing before init has set a loader or after the end was handled, so
		// m_callback runs at most once.
		if (m_loader == null || m_end)
		{
			return;
		}
		if (m_loader.isError())
		{
			// 失敗したパックからタッチでやり直す
			if (input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH)
			{
				m_loader.start();
			}
			return;
		}
		if (m_loader.isEnd())
		{
			// m_end is set before the callback runs, so later frames return at the guard above.
			m_end = true;
			m_callback();
		}
	}

	public override void draw()
	{
		if (m_manager != null)
		{
			ValteRio2DManager.drawSprite("Image/connect_bg", 0, 0, 720, 480, 10, ValteRio.Math.Matrix44.identity());
		}
		if (m_loader == null)
		{
			return;
		}
		if (m_loader.isError())
		{
			ValteRio2DManager.drawText("資源下載失敗。\n點擊畫面後即可再次下載", 360, 240, 0.0f, Color.white, 10, 10, TextAnchor.MiddleCenter);
			return;
		}
		// 進み具合のバー
		float rate = m_loader.getProgress();
		// The dark track spans 160 to 560. The white fill is 400 * rate wide, so rate 0.25 ends at
		// 260.
		ValteRio2DManager.drawSprite(string.Empty, 160, 300, 560, 316, 5, null, 0.0f, 0.0f, 0.0f, 0.5f);
		ValteRio2DManager.drawSprite(string.Empty, 160, 300, 160 + 400 * rate, 316, 4, null, 1.0f, 1.0f, 1.0f, 1.0f);
		// Counts the pack in progress: with 2 of 5 loaded it shows 3/5, capped at 5 once all are
		// done.
		int now = Math.Min(m_loader.getLoadCount() + 1, m_loader.getCount());
		ValteRio2DManager.drawText("資源下載中　" + now + "/" + m_loader.getCount() + "　" + (int)(rate * 100) + "%", 360, 270, 0.0f, Color.white, 10, 10, TextAnchor.MiddleCenter);
	}

	/// <summary>
	/// リソースのバージョン確認. 落とすパックがあればセーブデータ読み込みと一緒に落とす
	/// </summary>
	NetworkThreadObject createResourceVersionThread(bool dummy)
	{
		NetworkThreadObject n = new NetworkThreadObject(() => new resource_version_check_Q {
			current_version = "000000"
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r) {
			List<ValteRioCpkManager.ValteRioCpkLoader.CpkLoaderObject> list = new List<ValteRioCpkManager.ValteRioCpkLoader.CpkLoaderObject>();
			resource_version_check_R res = (resource_version_check_R)r;
			// A null response, or num of zero, skips both readers and leaves the list empty, so
			// LoadSaveDataScene gets a null loader.
			if (res != null && res.num > 0) {
				NetworkConnectList.resource_base_path = res.url_list;
				RSDFReader reader = new RSDFReader();
				// Sound packs are checked against a version file fetched from the new base path.
				// Graphic packs are checked against version_list from the response.
				reader.readRSDFToServer(NetworkConnectList.createSoundVersionFileUrl());
				addLoadList(list, reader, LocalSaveData.m_soundCpkManager, NetworkConnectList.createDownLoadSoundCpkUrlPath, NetworkConnectList.createDownLoadSoundCpkUrlPathDir);
				reader = new RSDFReader();
				reader.readRSDFToServer(LocalSaveData.m_graphicCpkManager, res.version_list);
				addLoadList(list, reader, LocalSaveData.m_graphicCpkManager, NetworkConnectList.createDownLoadCpkUrlPath, NetworkConnectList.createDownLoadCpkUrlPathDir);
			}
			m_manager.clearAddScene(new LoadSaveDataScene(m_manager, list.Count > 0 ? new ValteRioCpkManager.ValteRioCpkLoader(list.ToArray()) : null));
		}), m_manager.createErrorCall(null), dummy);
		// The error call is created with null and errorToTop is set on the thread object.
		n.errorToTop = true;
		return n;
	}

	static void addLoadList(List<ValteRioCpkManager.ValteRioCpkLoader.CpkLoaderObject> list, RSDFReader reader, ValteRioCpkManager manager, Func<string, string> url, Func<string, string> urlDir)
	{
		foreach (string version in reader.getLoadList(manager))
		{
			// Each version to load becomes one entry carrying its download URL, directory URL,
			// local path, version, name and manager.addCpk_Version as a delegate.
			list.Add(new ValteRioCpkManager.ValteRioCpkLoader.CpkLoaderObject(url(version), urlDir(version), manager.getCpkFullPath(version), version, manager.createCpkName(version), manager.addCpk_Version));
		}
		// Deletion happens while the list is built, before any download starts.
		manager.deleteCpk(reader.getDeleteList());
	}
}
