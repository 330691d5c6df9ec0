/*
 * Wraps one text-entry session. It uses iOS6iPadKeybordObject when isUse is true and a Unity
 * TouchScreenKeyboard otherwise. The constructor opens the keyboard, and the owner then polls main
 * until isEnd returns true. Static helpers strip input down to allowed name characters or digits.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class KeyInputManager_friend {
    public delegate void KeyCallback(string str);

    private KeyInputManager_friend.KeyCallback m_callback;

    private bool m_isEnd;

    private TouchScreenKeyboard m_key;

    public KeyInputManager_friend(string base_str, TouchScreenKeyboardType type, KeyInputManager_friend.KeyCallback call)
    {
        this.m_callback = call;
        string str = string.Copy(base_str);
        if (iOS6iPadKeybordObject.isUse())
        {
            // On this path the text reaches the callback through this delegate, so main only waits
            // for the object to close.
            iOS6iPadKeybordObject.open(str, 0, new GameParameter.SetCallback<string>(delegate(string iStr)
            {
                if (this.m_callback != null)
                {
                    this.m_callback(iStr);
                }
            }));
        }
        else
        {
            this.m_key = TouchScreenKeyboard.Open(str, type);
        }
    }

    public void main()
    {
        if (iOS6iPadKeybordObject.isUse())
        {
            iOS6iPadKeybordObject.waitmain();
            if (!iOS6iPadKeybordObject.isOpen())
            {
                this.m_isEnd = true;
            }
        }
        else if (this.m_key.done)
        {
            if (this.m_callback != null)
            {
                this.m_callback(string.Copy(this.m_key.text));
            }
            this.m_isEnd = true;
        }
        else if (!this.m_key.active)
        {
            this.m_isEnd = true;
        }
    }

    public bool isEnd()
    {
        return this.m_isEnd;
    }

    public static bool isFont(string s)
    {
        char[] array = s.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
        }
        return true;
    }

    public static string convertFriendName(string s)
    {
        // Removes every character outside the listed Latin, full-width, kana and CJK ranges, so
        // "Ab1!" becomes "Ab".
        Regex regex = new Regex("[^a-zA-Zａ-ｚＡ-Ｚーぁ-ゖァ-ヺｧ-ﾝ一-鿏豈-\uFAFF㐀-䶿]");
        return regex.Replace(s, string.Empty);
    }

    public static string convertFriendId(string s)
    {
        // Keeps only digits, so "12-34a" becomes "1234".
        Regex regex = new Regex("[^0-9]");
        return regex.Replace(s, string.Empty);
    }

    public void close()
    {
        if (iOS6iPadKeybordObject.isUse())
        {
            iOS6iPadKeybordObject.close();
        }
        else
        {
            this.m_key.active = false;
        }
        this.m_isEnd = true;
    }
}
