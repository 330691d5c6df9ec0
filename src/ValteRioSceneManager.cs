/*
 * Drives the game from Unity's callbacks on the camera's object: Awake sets up input, sound, 2D
 * drawing and the first scene, and each Update first runs callbacks queued from other threads,
 * then input, objects, the current scene and touch effects. The screen is mapped onto a fixed 720
 * by 480 layout with its aspect ratio kept, and the camera's orthographic projection shows that
 * layout from a settable top-left corner. Screen capture callbacks queued during a frame are
 * handed out after the next render.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// カメラに付けるシーン管理. Unityから呼ばれ、入力、シーン、描画、別スレッドからの処理を回す
/// </summary>
public class ValteRioSceneManager : MonoBehaviour
{
	/// <summary>
	/// シーンの共通の呼び出し口
	/// </summary>
	public interface ValteRioSceneInterface
	{
		void init(NextParamInterface param);
		void main(ValteRioInput input);
		void draw();
		void fiexdMain();
		void exit();
		void onGui();
		NetworkThreadObject[] connect(NetworkCommon.EndCallback callback);
		void onApplication(bool b);
	}

	/// <summary>
	/// シーンへ渡す引数の目印
	/// </summary>
	public interface NextParamInterface
	{
	}

	public delegate void CallBack();
	public delegate void NativeCallBack(string head, string data);
	public delegate void CaptureCallBack(Texture2D tex);

	/// <summary>
	/// 別スレッドから足せるリスト. Add はロックする
	/// </summary>
	public class CallBackList : List<CallBack>
	{
		/// <summary>
		/// Locks the list itself, the same object Update locks while draining it.
		/// </summary>
		public new void Add(CallBack call)
		{
			lock (this)
			{
				base.Add(call);
			}
		}
	}

	/// <summary>
	/// タッチした所に出すエフェクト
	/// </summary>
	public static class TouchEffect
	{
		static List<SpriteAnimeObject> m_list = new List<SpriteAnimeObject>();

		public static void addEffect(float x, float y)
		{
			SpriteAnimeObject anim = new SpriteAnimeObject();
			anim.LoadFromFileResouce("FrameWork/anim/touch.bytes");
			anim.ChangeSeq(1);
			anim.m_pos.Set(x, y, -50);
			m_list.Add(anim);
		}

		public static void update()
		{
			for (int i = 0; i < m_list.Count; i++)
			{
				m_list[i].Update();
				if (m_list[i].isEnd())
				{
					// Stepping i back after removal keeps the next effect from being skipped.
					m_list.RemoveAt(i);
					i--;
				}
			}
		}

		public static void draw()
		{
			foreach (SpriteAnimeObject anim in m_list)
			{
				anim.Draw();
			}
		}
	}

	// レイアウトの大きさ
	public const int WINDOW_WIDTH = 720;
	public const int WINDOW_HEIGHT = 480;

	// 画面からレイアウトへの換算(レイアウト = (画面 - offset) * par)
	public static float x_par = 1.0f;
	public static float y_par = 1.0f;
	public static float offset_touchx = 0.0f;
	public static float offset_touchy = 0.0f;

	public static ValteRioInput m_input;
	public static ValteRioSoundManager m_soundManager;
	/// <summary>
	/// 別スレッドからメインスレッドへ頼む処理. Update の頭で全て呼んで空にする
	/// </summary>
	public static CallBackList m_callBack = new CallBackList();
	public static Thread mainThread;
	/// <summary>
	/// 通信中の表示をするか
	/// </summary>
	public static bool m_loadingEnable = true;
	/// <summary>
	/// シーンの描画をするか
	/// </summary>
	public static bool frameDraw = true;

	static ValteRioSceneManager m_instance;
	static Vector3 m_cameraOffset = new Vector3(0, 0, -100);

	public NativeCallBack m_nativeCall;

	ValteRioSceneInterface m_scene;
	Camera m_camera;
	List<CaptureCallBack> m_capture = new List<CaptureCallBack>();

	void Awake()
	{
		m_instance = this;
		mainThread = Thread.CurrentThread;
		m_camera = GetComponent<Camera>();
		// Needs m_instance and m_camera set above, because setCameraOffset only updates the
		// projection when both exist.
		updateViewRect_Normal();

		m_input = new ValteRioInput();
		m_soundManager = new ValteRioSoundManager();
		ValteRio2DManager.init();

		m_scene = new MenuScene();
		m_scene.init(null);
	}

	void Update()
	{
		CallBack[] calls;
		lock (m_callBack)
		{
			// Copying then clearing under the lock lets the callbacks run unlocked; any callbacks
			// they add run next frame.
			calls = m_callBack.ToArray();
			m_callBack.Clear();
		}
		foreach (CallBack call in calls)
		{
			call();
		}

		m_input.update();
		ValteRioObjectManager.main(m_input);
		m_scene.main(m_input);
		TouchEffect.update();
		if (frameDraw)
		{
			m_scene.draw();
		}
		// Effects are still drawn when frameDraw turns scene drawing off.
		TouchEffect.draw();
		m_input.endUpdate();
	}

	void FixedUpdate()
	{
		m_scene.fiexdMain();
	}

	void OnPostRender()
	{
		ValteRio2DManager.OnPostRender();
		foreach (CaptureCallBack call in m_capture)
		{
			call(new Texture2D(Screen.width, Screen.height));
		}
		// Each queued callback fires once, after one render.
		m_capture.Clear();
	}

	void OnGUI()
	{
		m_scene.onGui();
	}

	void OnApplicationPause(bool pause)
	{
		m_scene.onApplication(pause);
	}

	/// <summary>
	/// ネイティブから "頭:データ" の形で届く
	/// </summary>
	void nativeSendCatch(string message)
	{
		if (m_nativeCall == null)
		{
			return;
		}
		int index = message.IndexOf(':');
		// For "abc:xyz" head is "abc:" with the colon and data is "xyz"; with no colon, index is
		// -1, head is empty and data is the whole message.
		m_nativeCall(message.Substring(0, index + 1), message.Substring(index + 1));
	}

	public static ValteRioSceneManager getInstance()
	{
		return m_instance;
	}

	public static Camera getCameraObject()
	{
		return m_instance.m_camera;
	}

	/// <summary>
	/// 画面の写しを次の描画の後で渡す
	/// </summary>
	public void screenCapture(CaptureCallBack call)
	{
		m_capture.Add(call);
	}

	/// <summary>
	/// レイアウトを画面の真ん中に縦横比を保って収める換算を作り、カメラを戻す
	/// </summary>
	public static void updateViewRect_Normal()
	{
		// For a 1440 by 1080 screen, scale is min(2, 2.25) = 2, offsets are 0 and 60, and x_par =
		// y_par = 0.5, so screen y 60 maps to layout y 0.
		float scale = Mathf.Min((float)Screen.width / WINDOW_WIDTH, (float)Screen.height / WINDOW_HEIGHT);
		offset_touchx = (Screen.width - WINDOW_WIDTH * scale) * 0.5f;
		offset_touchy = (Screen.height - WINDOW_HEIGHT * scale) * 0.5f;
		x_par = 1.0f / scale;
		y_par = 1.0f / scale;
		setCameraOffset(0, 0, -100);
	}

	public static void setCameraOffset(float x, float y)
	{
		setCameraOffset(x, y, m_cameraOffset.z);
	}

	/// <summary>
	/// カメラが写すレイアウトの左上(z は手前の端)
	/// </summary>
	public static void setCameraOffset(float x, float y, float z)
	{
		m_cameraOffset = new Vector3(x, y, z);
		if (m_instance != null && m_instance.m_camera != null)
		{
			// Bottom is y + 480 and top is y, so layout y grows downward; the near plane is z and
			// the far plane 1000.
			m_instance.m_camera.projectionMatrix = Matrix4x4.Ortho(x, x + WINDOW_WIDTH, y + WINDOW_HEIGHT, y, z, 1000);
		}
	}

	public static Vector3 getCameraOffset()
	{
		return m_cameraOffset;
	}
}
