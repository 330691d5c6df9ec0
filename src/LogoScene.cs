/*
 * Shows a fixed sequence of logos one after another, each fading in, holding and fading out over
 * set frame counts, then replaces itself with the title scene. Only the current logo receives main
 * and draw. When a logo ends, its exit runs before the next logo's init, so textures are released
 * and loaded in turn.
 */
using System.Collections.Generic;

/// <summary>
/// ロゴ画面. ロゴを順にフェードイン、表示、フェードアウトし、全て終わるとタイトルへ
/// </summary>
public class LogoScene : MenuScene.MenuSubScene
{
	/// <summary>
	/// ロゴ一枚. 継承先は init で setingState を呼んでから base.init、draw は alpha で描く
	/// </summary>
	public class LogoObjectBase
	{
		protected float alpha;

		string m_tex;
		int m_fadeIn;
		int m_hold;
		int m_fadeOut;
		bool m_load;	// 開始時にテクスチャを読む
		bool m_release;	// 終了時にテクスチャを捨てる
		bool m_skip;	// タップで飛ばせる
		int m_count;
		bool m_end;

		public LogoObjectBase()
		{
		}

		/// <summary>
		/// テクスチャとフレーム数(フェードイン、表示、フェードアウト)を決める
		/// </summary>
		protected void setingState(string tex, int fadeIn, int hold, int fadeOut, bool load, bool release, bool skip)
		{
			m_tex = tex;
			m_fadeIn = fadeIn;
			m_hold = hold;
			m_fadeOut = fadeOut;
			m_load = load;
			m_release = release;
			m_skip = skip;
		}

		/// <summary>
		/// Resets the timeline so a logo can run again, and loads the texture only when asked to.
		/// </summary>
		public virtual void init()
		{
			m_count = 0;
			m_end = false;
			alpha = 0.0f;
			if (m_load)
			{
				ValteRioTextureManager.loadResouce(m_tex);
			}
		}

		public void main(ValteRioInput input)
		{
			if (m_end)
			{
				return;
			}
			// A skippable logo ends on the first released tap without fading out.
			if (m_skip && input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP)
			{
				m_end = true;
				return;
			}

			m_count++;
			// Example with 30/60/30 frames: frames 1 to 30 give count/30, 31 to 90 give 1, 91 to
			// 119 fall from 29/30 to 1/30, and frame 120 sets 0 and ends. A zero fade-in or
			// fade-out length never enters its branch, so neither division runs with zero.
			if (m_count <= m_fadeIn)
			{
				alpha = (float)m_count / m_fadeIn;
			}
			else if (m_count <= m_fadeIn + m_hold)
			{
				alpha = 1.0f;
			}
			else if (m_count < m_fadeIn + m_hold + m_fadeOut)
			{
				alpha = 1.0f - (float)(m_count - m_fadeIn - m_hold) / m_fadeOut;
			}
			else
			{
				alpha = 0.0f;
				m_end = true;
			}
		}

		public virtual void draw()
		{
		}

		public void exit()
		{
			// Deletes only what is currently loaded, so a logo whose texture is not loaded is left
			// alone.
			if (m_release && ValteRioTextureManager.isLoad(m_tex))
			{
				ValteRioTextureManager.deleteTexture(m_tex);
			}
		}

		public bool isEnd()
		{
			return m_end;
		}
	}

	MenuScene m_manager;
	List<LogoObjectBase> m_logos = new List<LogoObjectBase>();
	int m_index;

	public LogoScene(MenuScene manager)
	{
		m_manager = manager;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override bool isDrawEN()
	{
		return false;
	}

	public override void init()
	{
		// 開発会社、販売会社、モビモン、cri、権利元の順
		m_logos.Add(new EldaviaLogo());
		m_logos.Add(new GARRIREXLogo());
		m_logos.Add(new MobimonLogo());
		m_logos.Add(new CriLogo());
		m_logos.Add(new JALRIVIALogo());
		m_index = 0;
		// Only the first logo is initialised here; each later one starts in main when the previous
		// one ends.
		m_logos[0].init();
	}

	public override void main(ValteRioInput input)
	{
		if (m_index >= m_logos.Count)
		{
			// The switch happens one frame after the last logo ends, because that frame only
			// advanced m_index.
			m_manager.clearAddScene(new GameTitle(m_manager));
			return;
		}

		m_logos[m_index].main(input);
		if (m_logos[m_index].isEnd())
		{
			m_logos[m_index].exit();
			m_index++;
			if (m_index < m_logos.Count)
			{
				m_logos[m_index].init();
			}
		}
	}

	public override void draw()
	{
		// 黒の背景
		ValteRio2DManager.drawSprite(string.Empty, 0, 0, ValteRioSceneManager.WINDOW_WIDTH, ValteRioSceneManager.WINDOW_HEIGHT, 10, ValteRio.Math.Matrix44.identity(), 0, 0, 0, 1, 0, 0, 1, 1, false, false);
		if (m_index < m_logos.Count)
		{
			m_logos[m_index].draw();
		}
	}
}
