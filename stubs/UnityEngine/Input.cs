// Stand-in for the Unity engine: Input (mouse and keys; no touches), Event and TouchScreenKeyboard answer what the player feeds them.
// The player calls Input.NextFrame() at the start of each frame, then sets the frame's state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape = 27 }
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, Repaint = 7, Layout = 8 }
	public enum TouchScreenKeyboardType { Default, NumberPad }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly bool[] s_button = new bool[3];
		static readonly bool[] s_buttonPrev = new bool[3];
		static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
		static readonly List<Touch> s_touches = new List<Touch>();

		// Screen position in pixels, origin bottom-left, as Unity gives it.
		public static Vector3 mousePosition { get; set; }

		// Feed: called by the player at the start of each frame.
		public static void NextFrame()
		{
			Array.Copy(s_button, s_buttonPrev, s_button.Length);
			s_keysDown.Clear();
		}
		public static void SetMouseButton(int button, bool pressed) { s_button[button] = pressed; }
		public static void PressKey(KeyCode key) { s_keysDown.Add(key); }

		public static bool GetMouseButton(int button) { return s_button[button]; }
		public static bool GetMouseButtonDown(int button) { return s_button[button] && !s_buttonPrev[button]; }
		public static bool GetMouseButtonUp(int button) { return !s_button[button] && s_buttonPrev[button]; }
		public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }

		public static int touchCount { get { return s_touches.Count; } }
		public static Touch GetTouch(int index) { return s_touches[index]; }
	}

	// The current OnGUI event; the player sets it before calling OnGUI.
	public class Event
	{
		public EventType type;
		public static Event current { get; set; } = new Event { type = EventType.Layout };
	}

	public class TouchScreenKeyboard
	{
		// Text the player typed for the next keyboard to return.
		public static string typedText;

		public string text;
		public bool done;
		public bool active;

		static TouchScreenKeyboard s_open;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) { return Open(text, keyboardType, true, false, false, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			s_open = new TouchScreenKeyboard { text = text ?? "", active = true };
			if (typedText != null) Type(typedText);
			return s_open;
		}

		// Feed: the user types text and presses done on the open keyboard (or the next one opened).
		public static void Type(string s)
		{
			if (s_open == null || s_open.done)
			{
				typedText = s;
				return;
			}
			typedText = null;
			s_open.text = s;
			s_open.done = true;
			s_open.active = false;
		}
	}
}
