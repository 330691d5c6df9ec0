// Stand-in for the game's web view wrappers over the platform web view (WebViewMnagaer, ValteRioWebviewObject): it opens
// nothing; it records the pages asked for and hands the game the page messages the player feeds (its "web" lines).
using System.Collections.Generic;

public static class WebViewMnagaer
{
	static readonly Queue<string> s_messages = new Queue<string>();
	static readonly object s_lock = new object();
	public static readonly List<string> Urls = new List<string>();	// pages opened, in order
	public static ValteRioWebviewObject s_open;	// the view now open, null when none

	public static void init()
	{
	}

	public static bool isWebview()
	{
		return true;
	}

	public static bool isError()
	{
		return false;
	}

	/// <summary>The next message from the page, null when none.</summary>
	public static string getMessage()
	{
		lock (s_lock)
		{
			return s_messages.Count > 0 ? s_messages.Dequeue() : null;
		}
	}

	public static void hideView(bool hide)
	{
		if (s_open != null)
		{
			s_open.setHide(hide);
		}
	}

	/// <summary>The page sends message; false when no view is open to take it.</summary>
	public static bool post(string message)
	{
		lock (s_lock)
		{
			if (s_open == null)
			{
				return false;
			}
			s_messages.Enqueue(message);
			return true;
		}
	}
}

public class ValteRioWebviewObject
{
	public bool m_isOpen;

	public void open(string url, int x, int y, int w, int h, bool button)
	{
		m_isOpen = true;
		WebViewMnagaer.s_open = this;
		WebViewMnagaer.Urls.Add(url);
	}

	public void close()
	{
		m_isOpen = false;
		if (WebViewMnagaer.s_open == this)
		{
			WebViewMnagaer.s_open = null;
		}
	}

	public void setHide(bool hide)
	{
	}

	public void callJavaScript(string script)
	{
	}
}
