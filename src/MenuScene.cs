/*
 * Runs the menu as a stack of MenuSubScene objects, where only the top scene gets main, draw and
 * the other per-frame calls. Push, clear and pop calls only record a request. main applies it on a
 * later call, once no request is queued or running, no dialog is open and m_endAnimeCallback has
 * returned true. Network requests go through one queue that runs a single NetworkThreadObject at a
 * time. A scene whose startConnect or returnConnect gives requests is not inited, restarted or
 * drawn until that queue is empty. GGene objects are kept per scene, keyed by the scene's
 * GetHashCode, and a failed request drops the queue and raises a dialog that blocks the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// メニューのシーン管理. サブシーンの積み上げ、通信の順番待ち、GGeneオブジェクト、確認ダイアログを持つ.
/// シーンの変更は次のフレームの頭で、通信が終わってから反映する
/// </summary>
public partial class MenuScene : ValteRioSceneManager.ValteRioSceneInterface
{
	/// <summary>
	/// Set by the constructor, so it refers to the most recently built MenuScene.
	/// </summary>
	public static MenuScene m_instance;

	public delegate void addCallback();

	/// <summary>
	/// サブシーンの基底
	/// </summary>
	public class MenuSubScene
	{
		protected int bvy;
		protected int step;

		public MenuSubScene()
		{
		}

		public virtual void init()
		{
		}

		public virtual void main(ValteRioInput input)
		{
		}

		public virtual void draw()
		{
		}

		/// <summary>
		/// 上のシーンが外れて、また一番上になったとき
		/// </summary>
		public virtual void restart()
		{
		}

		public virtual void exit()
		{
		}

		public virtual void fiexdMain()
		{
		}

		/// <summary>
		/// 始まるときの通信. null は通信なし
		/// </summary>
		public virtual NetworkThreadObject[] startConnect()
		{
			// Null or an empty array makes applyRequest call init at once. A non-empty array puts
			// the scene in m_initWait until the queue is empty.
			return null;
		}

		/// <summary>
		/// また一番上になったときの通信
		/// </summary>
		public virtual NetworkThreadObject[] returnConnect()
		{
			// Called by applyRequest on a pop for the new top scene. A non-empty result holds off
			// its restart and drawing until the queue is empty.
			return null;
		}

		public virtual bool isDrawGuide()
		{
			return true;
		}

		public virtual bool isDrawEN()
		{
			return true;
		}

		public virtual bool isDrawFooter()
		{
			return true;
		}

		public virtual bool isGMenuAction()
		{
			// False keeps the global menu from getting input while this scene is on top.
			return true;
		}

		/// <summary>
		/// 通信中の表示を出すか
		/// </summary>
		public virtual bool isConnect()
		{
			// Checked by draw: false hides the loading indicator while this scene is on top,
			// though its requests still run.
			return true;
		}

		/// <summary>
		/// 外される直前
		/// </summary>
		public virtual void popFunc()
		{
		}

		public virtual void onGui()
		{
		}

		public virtual void onApplicationPause(bool pause)
		{
		}

		public static void setCameraOffset(float x, float y, float z)
		{
			ValteRioSceneManager.setCameraOffset(x, y, z);
		}
	}

	// --- シーン --------------------------------------//

	enum REQUEST
	{
		NONE,
		CLEAR_ADD,
		ADD,
		POP,
	}

	/// <summary>
	/// Index 0 is the bottom; the last entry is the top that gets every per-frame call.
	/// </summary>
	List<MenuSubScene> m_sceneList = new List<MenuSubScene>();
	// 次に反映する変更. 後から頼んだものが前のものを置き換える
	REQUEST m_request = REQUEST.NONE;
	/// <summary>
	/// Arguments of the pending request: scenes for CLEAR_ADD and ADD, the callback only for ADD,
	/// the count only for POP.
	/// </summary>
	MenuSubScene[] m_requestScenes;
	addCallback m_requestCallback;
	int m_requestPop;

	// --- 通信 --------------------------------------//

	object m_connectLock = new object();
	List<NetworkThreadObject> m_connectList = new List<NetworkThreadObject>();		// 順番待ち
	List<NetworkThreadObject> m_waitConnectList = new List<NetworkThreadObject>();	// 今の順番待ちが空になってから
	/// <summary>
	/// The request that has been started and has not yet reached endConnect; null when idle.
	/// </summary>
	NetworkThreadObject m_nowConnect;
	/// <summary>
	/// Set by setSuccessErrorNoCation and reset by the next endConnect that gets past its first
	/// check.
	/// </summary>
	bool m_successErrorNoCaution;
	/// <summary>
	/// Error dialog from endConnect. While set, main sends input only to it and updateConnect
	/// starts nothing.
	/// </summary>
	CautionObject m_connectCaution;
	NowLoading m_nowLoading = new NowLoading();

	// --- 他 --------------------------------------//

	public GGeneObjectManager m_ggeneObjManager = new GGeneObjectManager();
	/// <summary>
	/// A dialog opened elsewhere. It is checked before the connection dialog and takes all input
	/// ahead of it and of the scene.
	/// </summary>
	public CautionObject m_cautionObject;
	/// <summary>
	/// Turns the global menu's update and draw on; applying a CLEAR_ADD resets it to false.
	/// </summary>
	public bool on_menu;
	public string test = string.Empty;
	/// <summary>
	/// シーン変更の前の終わりのアニメ. true を返すまで毎フレーム呼び、変更を待たせる
	/// </summary>
	public Func<bool> m_endAnimeCallback;
	/// <summary>
	/// Both flags are copied into g_menu every frame by gmenuMain.
	/// </summary>
	bool m_shadow;
	bool m_backMode;

	public MenuScene()
	{
		m_instance = this;
	}

	// --- ValteRioSceneInterface --------------------------------------//

	public void init(ValteRioSceneManager.NextParamInterface param)
	{
		CautionObject.m_globalAnim.LoadFromFileResouce("FrameWork/Caution/use.bytes");
		m_nowLoading.init();
		// Only records the request; ConditionScene is pushed and inited by the first main call.
		clearAddScene(new ConditionScene());
	}

	public void main(ValteRioInput input)
	{
		MenuSubScene top = getTopScene();
		if (top != null)
		{
			// Runs the manager's removal check for the top scene's objects first, so it happens
			// even on frames where a dialog returns early.
			m_ggeneObjManager.removeCheck(false, top.GetHashCode());
		}

		// Starting the next queued request comes before the dialog checks, so the queue advances
		// even while another dialog is open.
		updateConnect();

		// An open dialog takes the input and ends the frame: no pending change is applied and the
		// scene and its objects do not run.
		if (m_cautionObject != null)
		{
			m_cautionObject.main(input);
			return;
		}
		if (m_connectCaution != null)
		{
			m_connectCaution.main(input);
			return;
		}

		// Example: popScene() then addSubScene(X) in the same frame leaves only the ADD, so
		// nothing is popped.
		if (m_request != REQUEST.NONE && !isConnecting())
		{
			// The callback is polled once per frame and dropped only after it returns true, so the
			// next change starts without it.
			if (m_endAnimeCallback == null || m_endAnimeCallback())
			{
				m_endAnimeCallback = null;
				applyRequest();
			}
		}

		// Read again because applyRequest may have changed the stack.
		top = getTopScene();
		if (top == null)
		{
			return;
		}
		// While start or return requests run, only the loading animation advances; deferred init,
		// restart and main of the top scene wait.
		if (m_sceneConnectWait && isConnecting())
		{
			m_nowLoading.main();
			return;
		}
		m_sceneConnectWait = false;
		// Deferred inits run in push order once the queue is empty. For addSubScene(A, B) where
		// only A has start requests, B is inited at push time and A here.
		foreach (MenuSubScene scene in m_initWait)
		{
			scene.init();
		}
		m_initWait.Clear();
		// Restarts only if the scene marked by the last pop is still on top; the mark is cleared
		// either way.
		if (m_restartWait == top)
		{
			top.restart();
		}
		m_restartWait = null;
		// The top scene's hash code is the key its GGene objects are stored under.
		int code = top.GetHashCode();
		// グローバルメニューの一覧を開いている間、シーンと GGeneオブジェクトには入力を渡さない
		ValteRioInput sceneInput = on_menu && g_menu.isMenuObject() ? new ValteRioInput() : input;
		// 自分のGGeneオブジェクトが上にある間、シーンには入力を渡さない
		top.main(m_ggeneObjManager.isActive(code) ? sceneInput : new ValteRioInput());
		// 通信中は GGeneオブジェクトを止める. 開始の通信を毎フレーム出し直さないように
		if (!isConnecting())
		{
			m_ggeneObjManager.main(sceneInput, code);
		}
		if (on_menu)
		{
			gmenuMain(input, top);
		}
		if (isConnecting())
		{
			// The loading animation keeps running while requests started this frame are in
			// progress.
			m_nowLoading.main();
		}
	}

	public void draw()
	{
		MenuSubScene top = getTopScene();
		// A scene waiting for its start or return requests is not drawn, so it is not drawn before
		// its init runs.
		if (top != null && !m_sceneConnectWait)
		{
			int code = top.GetHashCode();
			// Call order sets layering: scene, its objects, the global menu, then the objects'
			// after pass, with dialogs and loading over all.
			top.draw();
			m_ggeneObjManager.draw(code);
			if (on_menu)
			{
				gmenuDraw(top);
			}
			m_ggeneObjManager.draw_after(code);
		}
		if (m_cautionObject != null)
		{
			m_cautionObject.draw();
		}
		if (m_connectCaution != null)
		{
			m_connectCaution.draw();
		}
		// Drawn only when the scene-manager flag allows it and the top scene's isConnect does not
		// turn it off.
		if (isConnecting() && ValteRioSceneManager.m_loadingEnable && (top == null || top.isConnect()))
		{
			m_nowLoading.draw();
		}
	}

	public void fiexdMain()
	{
		MenuSubScene top = getTopScene();
		if (top != null)
		{
			top.fiexdMain();
		}
	}

	public void exit()
	{
		// Scenes exit top first; popFunc is not called and their GGene objects are not removed
		// here.
		for (int i = m_sceneList.Count - 1; i >= 0; i--)
		{
			m_sceneList[i].exit();
		}
		m_sceneList.Clear();
	}

	public void onGui()
	{
		MenuSubScene top = getTopScene();
		if (top != null)
		{
			top.onGui();
		}
	}

	public NetworkThreadObject[] connect(NetworkCommon.EndCallback callback)
	{
		return null;
	}

	public void onApplication(bool pause)
	{
		MenuSubScene top = getTopScene();
		if (top != null)
		{
			top.onApplicationPause(pause);
		}
	}

	// --- シーンの積み上げ --------------------------------------//

	MenuSubScene getTopScene()
	{
		return m_sceneList.Count > 0 ? m_sceneList[m_sceneList.Count - 1] : null;
	}

	/// <summary>
	/// 全て外してから積む. 先頭が一番下. null は飛ばす
	/// </summary>
	public void clearAddScene(params MenuSubScene[] scenes)
	{
		setRequest(REQUEST.CLEAR_ADD, scenes, null, 0);
	}

	/// <summary>
	/// 今のシーンの上に積む. null は飛ばす
	/// </summary>
	public void addSubScene(params MenuSubScene[] scenes)
	{
		setRequest(REQUEST.ADD, scenes, null, 0);
	}

	/// <summary>
	/// 積んだ後に onAdded を呼ぶ
	/// </summary>
	public void addSubScene(addCallback onAdded, params MenuSubScene[] scenes)
	{
		setRequest(REQUEST.ADD, scenes, onAdded, 0);
	}

	/// <summary>
	/// 上から n 個外す. 外れて一番上になったシーンは restart
	/// </summary>
	public void popScene(int n = 1)
	{
		setRequest(REQUEST.POP, null, null, n);
	}

	/// <summary>
	/// この型(FullName)のシーンをすぐに外す
	/// </summary>
	public void deleteScene(string typeFullName)
	{
		// Walks from the top down so RemoveAt does not shift entries still to be checked. Every
		// match goes without popFunc and without a restart of the new top, whether or not a change
		// is pending.
		for (int i = m_sceneList.Count - 1; i >= 0; i--)
		{
			if (m_sceneList[i].GetType().FullName == typeFullName)
			{
				removeScene(i);
			}
		}
	}

	void setRequest(REQUEST request, MenuSubScene[] scenes, addCallback call, int pop)
	{
		m_request = request;
		m_requestScenes = scenes;
		m_requestCallback = call;
		m_requestPop = pop;
	}

	void applyRequest()
	{
		REQUEST request = m_request;
		MenuSubScene[] scenes = m_requestScenes;
		addCallback call = m_requestCallback;
		int pop = m_requestPop;
		// Cleared before any scene code runs, so a popFunc, init or onAdded that asks for another
		// change keeps it for a later frame instead of losing it here.
		setRequest(REQUEST.NONE, null, null, 0);

		// Reset on every change so a value set for one scene does not carry into the next.
		ValteRioSceneManager.m_loadingEnable = true;
		if (request == REQUEST.POP)
		{
			// Stops early when the stack runs out. For a stack A, B, C, popScene(2) calls
			// C.popFunc, C.exit, B.popFunc and B.exit, leaving A on top.
			for (int i = 0; i < pop && m_sceneList.Count > 0; i++)
			{
				m_sceneList[m_sceneList.Count - 1].popFunc();
				removeScene(m_sceneList.Count - 1);
			}
			MenuSubScene top = getTopScene();
			if (top != null)
			{
				// The new top's objects leave the out mode set when it was covered, and its
				// restart waits for any return requests.
				m_ggeneObjManager.restoreMode(top.GetHashCode());
				m_restartWait = top;
				startSceneConnect(top.returnConnect());
			}
			return;
		}

		if (request == REQUEST.CLEAR_ADD)
		{
			// popFunc and exit run for every scene, top first, as in a pop.
			while (m_sceneList.Count > 0)
			{
				m_sceneList[m_sceneList.Count - 1].popFunc();
				removeScene(m_sceneList.Count - 1);
			}
			// 積み直したらグローバルメニューは消える. 出すシーンが init で on_menu を立てる
			on_menu = false;
		}
		else if (getTopScene() != null)
		{
			// 覆われるシーンの GGeneオブジェクトは退場に入り(覆われている間は動かず、戻ると restoreMode)、終わって外してよいものは外す
			int covered = getTopScene().GetHashCode();
			m_ggeneObjManager.addoutMode(covered);
			m_ggeneObjManager.removeCheck(true, covered);
		}
		// Null entries are skipped, so addSubScene(A, null, B) pushes two scenes.
		foreach (MenuSubScene scene in scenes)
		{
			if (scene == null)
			{
				continue;
			}
			// Added before startConnect runs so the scene is already on top, and objects passed to
			// addGGeneObject from its startConnect or init are keyed to it.
			m_sceneList.Add(scene);
			// 開始通信があれば、その結果を受けてから init する
			NetworkThreadObject[] objs = scene.startConnect();
			if (objs != null && objs.Length > 0)
			{
				m_initWait.Add(scene);
			}
			else
			{
				scene.init();
			}
			// Start requests of later scenes in the same call queue behind these.
			startSceneConnect(objs);
		}
		// onAdded runs after every listed scene has been pushed, even those whose init is still
		// deferred.
		if (call != null)
		{
			call();
		}
	}

	/// <summary>
	/// シーンをその GGeneオブジェクトごと外す
	/// </summary>
	void removeScene(int index)
	{
		MenuSubScene scene = m_sceneList[index];
		m_sceneList.RemoveAt(index);
		// Dropping it from m_initWait means a scene removed before its requests finish never gets
		// init.
		m_initWait.Remove(scene);
		m_ggeneObjManager.removeObjectAll(scene.GetHashCode(), false);
		scene.exit();
	}

	// --- 通信 --------------------------------------//

	bool m_sceneConnectWait = false;
	/// <summary>
	/// Scenes whose init waits for the queue to empty; filled by applyRequest, run and cleared by
	/// main.
	/// </summary>
	List<MenuSubScene> m_initWait = new List<MenuSubScene>();
	// 外れて一番上になったシーン. 復帰の通信が終わってから restart する
	MenuSubScene m_restartWait;

	bool isConnecting()
	{
		// Entries in m_waitConnectList do not count, so they hold back neither scene changes nor
		// inits until updateConnect moves them into the queue.
		lock (m_connectLock)
		{
			return m_nowConnect != null || m_connectList.Count > 0;
		}
	}

	/// <summary>
	/// シーン開始・復帰の通信. 終わるまでシーンの main は呼ばない
	/// </summary>
	void startSceneConnect(NetworkThreadObject[] objs)
	{
		// Only a non-empty array blocks the scene; null or empty queues nothing.
		if (objs != null && objs.Length > 0)
		{
			m_sceneConnectWait = true;
		}
		connectStart(objs);
	}

	public void connectStart(params NetworkThreadObject[] objs)
	{
		addConnectObject(objs);
	}

	/// <summary>
	/// 順番待ちに加える. null は飛ばす
	/// </summary>
	public void addConnectObject(params NetworkThreadObject[] objs)
	{
		if (objs == null)
		{
			return;
		}
		// The queue lists and m_nowConnect are read and written only under m_connectLock.
		lock (m_connectLock)
		{
			foreach (NetworkThreadObject obj in objs)
			{
				if (obj != null)
				{
					m_connectList.Add(obj);
				}
			}
		}
	}

	/// <summary>
	/// 今の順番待ちが全て終わってから始める
	/// </summary>
	public void addWaitConnectObject(params NetworkThreadObject[] objs)
	{
		lock (m_connectLock)
		{
			foreach (NetworkThreadObject obj in objs)
			{
				if (obj != null)
				{
					m_waitConnectList.Add(obj);
				}
			}
		}
	}

	/// <summary>
	/// 通信中でなければ次を始める. エラーの表示中は始めない
	/// </summary>
	void updateConnect()
	{
		NetworkThreadObject next = null;
		lock (m_connectLock)
		{
			// One request at a time: nothing starts while one is running or the error dialog is
			// open.
			if (m_nowConnect != null || m_connectCaution != null)
			{
				return;
			}
			// The waiting list joins the queue only when the queue is empty. With queue [A] and
			// waiting [W], A runs first, then W.
			if (m_connectList.Count == 0)
			{
				m_connectList.AddRange(m_waitConnectList);
				m_waitConnectList.Clear();
			}
			if (m_connectList.Count == 0)
			{
				return;
			}
			next = m_connectList[0];
			m_connectList.RemoveAt(0);
			m_nowConnect = next;
		}
		// Started outside the lock; a dummy request queues its result callback from inside this
		// call.
		next.start();
	}

	/// <summary>
	/// 成功時の処理を包む. 呼んだ後で次の通信へ進む
	/// </summary>
	public NetworkThreadObject.connectSuccess createSuccessCall(NetworkThreadObject.connectSuccess call)
	{
		return (r) =>
		{
			if (call != null)
			{
				call(r);
			}
			// Runs after the caller's code, so the next request starts no earlier than the next
			// updateConnect.
			endConnect(true);
		};
	}

	/// <summary>
	/// 失敗時の処理を包む. 呼んだ後で順番待ちを捨て、確認ダイアログを出す
	/// </summary>
	public NetworkThreadObject.connectError createErrorCall(addCallback call)
	{
		return () =>
		{
			if (call != null)
			{
				call();
			}
			endConnect(false);
		};
	}

	/// <summary>
	/// 今の成功処理の後、残りの順番待ちを捨てる(確認ダイアログは出さない)
	/// </summary>
	public void setSuccessErrorNoCation()
	{
		m_successErrorNoCaution = true;
	}

	void endConnect(bool success)
	{
		NetworkThreadObject obj;
		lock (m_connectLock)
		{
			obj = m_nowConnect;
			m_nowConnect = null;
			// Plain success keeps the queue. Success after setSuccessErrorNoCation drops the rest
			// of the queue with no dialog.
			if (success && !m_successErrorNoCaution)
			{
				return;
			}
			m_successErrorNoCaution = false;
			// 飛ばす指定のエラー(チケットのエラーを出さない指定も)は、呼び出し側で処理して続ける
			if (!success && obj != null && (obj.m_isSkip || obj.ticket_error_skip))
			{
				return;
			}
			// Any other failure drops every queued request; m_waitConnectList is kept.
			m_connectList.Clear();
		}
		if (success)
		{
			return;
		}
		// Read now because obj is not kept. When toTop is true, closing the dialog replaces the
		// whole stack with GameTitle.
		bool toTop = obj != null && obj.errorToTop;
		// Fixed text, followed by the request's own m_errorMessage on a new line when it has one.
		string text = "與伺服器通訊出現錯誤。";
		if (obj != null && !string.IsNullOrEmpty(obj.m_errorMessage))
		{
			text += "\n" + obj.m_errorMessage;
		}
		// While this dialog is open, main sends it all input and updateConnect starts nothing;
		// closing it lets the queue resume.
		m_connectCaution = CautionObject.createCheckBoxObject(text, string.Empty, () =>
		{
			m_connectCaution = null;
			if (toTop)
			{
				clearAddScene(new GameTitle(this));
			}
		});
	}

	// --- GGeneオブジェクト --------------------------------------//

	/// <summary>
	/// 一番上のシーンのオブジェクトとして加える
	/// </summary>
	public void addGGeneObject(GGeneObjectInterface obj)
	{
		MenuSubScene top = getTopScene();
		// With an empty stack the object is stored under code 0.
		m_ggeneObjManager.addObject(top != null ? top.GetHashCode() : 0, obj);
	}

	public bool isGGeneCodeObject(int code)
	{
		return m_ggeneObjManager.isCodeObject(code);
	}

	public bool isCautionObject()
	{
		return m_cautionObject != null || m_connectCaution != null;
	}

	// --- グローバルメニュー --------------------------------------//

	/// <summary>
	/// グローバルメニューの影を出すか
	/// </summary>
	public void setShadow(bool yn)
	{
		m_shadow = yn;
	}

	/// <summary>
	/// グローバルメニューを戻るボタンにするか
	/// </summary>
	public void setBackMode(bool yn)
	{
		m_backMode = yn;
	}

	public void setup_GMenuMainWindow()
	{
		gmenuSetupMainWindow();
	}

	// g_menu の呼び出し口. 中身はグローバルメニュー側の部分クラスで書く
	partial void gmenuMain(ValteRioInput input, MenuSubScene scene);
	partial void gmenuDraw(MenuSubScene scene);
	partial void gmenuSetupMainWindow();
}
