/*
 * Static keyboard interface: isUse and isOpen report the hold_state and wait_state flags, which
 * start false, while open takes the initial text, a type and a SetCallback<string>.
 */
using UnityEngine;

public class iOS6iPadKeybordObject {

    static bool hold_state = false;
    static GameParameter.SetCallback<string> callback;
    static bool wait_state = false;

    public static bool isUse()
    {
        return hold_state;
    }

    public static void open(string text,int type, GameParameter.SetCallback<string> seter)
    {
    }

    static bool one_check = false;
    public static void waitmain()
    {
    }

    public static bool isOpen()
    {
        return wait_state;
    }

    public static void close()
    {
    }
}
