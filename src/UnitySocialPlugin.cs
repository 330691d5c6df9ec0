/*
 * Shares text through Android intents and asks the activity about other installed applications.
 * The three post methods are identical. Each rejects a null string, makes sure the cached
 * UnityPlayer class and current activity exist, then starts a plain-text SEND intent carrying the
 * string. isApplcation and openApplaction instead fetch the activity on every call and return
 * false when the Java call throws.
 */
using UnityEngine;

public class UnitySocialPlugin{

    /// <summary>
    /// Filled on the first init call together with currentActivity, so a null value here means both
    /// are still unset.
    /// </summary>
    private static AndroidJavaObject unityPlayer = null;

    public static void init()
    {
        if (unityPlayer == null)
        {
            unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");   // unityActivity
        }
    }

    private static AndroidJavaObject currentActivity;
    

    /// <summary>
    /// Only null counts as an error; an empty string is still posted.
    /// </summary>
    public static bool messageError(string str) {
        if (str == null)
            return true;
        return false;
    }

    public static void postFaceBook(string str)
    {
        if (messageError(str))
            return;

        // Must run before currentActivity is used, since that field stays null until init fills
        // it.
        init();

        AndroidJavaObject intent = new AndroidJavaObject(
                "android.content.Intent",
                "android.intent.action.SEND");

        // putExtra and setType return the Intent itself on the Java side, which is why they are
        // called with an AndroidJavaObject return type.
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", str);
        intent.Call<AndroidJavaObject>("setType", "text/plain");
        currentActivity.Call("startActivity", intent);

        // Releases the Java reference once the activity has been started.
        intent.Dispose();
    }

    public static void postTwitter(string str)
    {
        if (messageError(str))
            return;

        init();

        AndroidJavaObject intent = new AndroidJavaObject(
                "android.content.Intent",
                "android.intent.action.SEND");

        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", str);
        intent.Call<AndroidJavaObject>("setType", "text/plain");
        currentActivity.Call("startActivity", intent);

        intent.Dispose();
    }

    public static void postLine(string str)
    {
        if (messageError(str))
            return;

        init();

        AndroidJavaObject intent = new AndroidJavaObject(
                "android.content.Intent",
                "android.intent.action.SEND");
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", str);
        intent.Call<AndroidJavaObject>("setType", "text/plain");
        currentActivity.Call("startActivity", intent);
        intent.Dispose();
    }

    public static bool isApplcation(string scheme) {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); // unityAPI
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); // unityActivity

            // Returns the activity's answer for the scheme; any exception, such as the method
            // being absent on the activity, becomes false.
            return jo.Call<bool>("isApplcation", scheme);
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    public static bool openApplaction(string scheme)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); // unityAPI
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); // unityActivity

            // A Java exception yields false, the same result as the activity reporting failure.
            return jo.Call<bool>("openApplacation", scheme);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
}
