/*
 * Drives native text fields on the Android activity. Each static method gets the current activity
 * through UnityPlayer, calls a Java method on it by name and swallows any exception. openEditText
 * first converts its rectangle from the fixed design resolution to screen pixels. It returns a
 * running count, which closeEditText lowers again.
 */
using UnityEngine;

class EditText{
    public static int openEditText(int x, int y, int width, int height, float size, string hint)
    {
        // dx and dy are screen-to-design ratios; if WINDOW_WIDTH were 720 on a 1440-pixel-wide
        // screen, dx is 2 and x = 100 becomes 200.
        float dx = (float)Screen.width / (float)ValteRioSceneManager.WINDOW_WIDTH;
        float dy = (float)Screen.height / (float)ValteRioSceneManager.WINDOW_HEIGHT;

        x = (int)(x * dx);
        y = (int)((float)y * dy);
        width = (int)(width * dx);
        height = (int)(height * dx);

        // The touch offsets move the origin inward; subtracting them twice from the size trims the
        // same margin from both sides.
        x += (int)ValteRioSceneManager.offset_touchx;
        y += (int)ValteRioSceneManager.offset_touchy;

        width -= (int)(ValteRioSceneManager.offset_touchx * 2);
        height -= (int)(ValteRioSceneManager.offset_touchy * 2);

        // count rises before the Java call, so the returned value advances even when the call
        // throws.
        count++;
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            // オーナーアクテビティの取得
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("createEditText", x, y, width, height, size, hint);
        }
        catch (System.Exception ex) { }
        return count;
    }

    static int count = 0;
    public static void closeEditText(int id)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("closeEditText", id);
        } catch (System.Exception ex){}
        // The count falls after the call whether or not it succeeded.
        count--;
    }



    public static void setEditTextPassword(int id , bool f) {
        try {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("setEditTextSeting", id , f );
        }
        catch (System.Exception ex) { }
    }

    public static string getEditTextString(int id)
    {
        // Stays null when the Java call throws, so callers must handle a null result.
        string ret = null;

        try {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            ret = jo.Call<string>("getEditTextString", id);

        } catch (System.Exception ex) { }

        return ret;
    }
}
