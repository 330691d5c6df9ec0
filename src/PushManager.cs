/*
 * Schedules and cancels local notifications by calling methods on the Android activity, and keeps
 * a singleton created once by createInstance. getDeviceToken returns null while no instance
 * exists.
 */
using UnityEngine;

// ローカルプッシュ
public class PushManager
{
    byte[] m_deviceToken;

    private static PushManager g_instance = null;
    
    public static void createInstance()
    {
        if (g_instance != null)
            return;

        g_instance = new PushManager();
    }

    public static void update()
    {
        if (g_instance == null)
            return;
    }

    public static byte[] getDeviceToken()
    {
        if (g_instance == null)
            return null;

        return g_instance.m_deviceToken;
    }

    public static void pushLocal(string text, System.DateTime pushTime)
    {
        // The delay runs from now to pushTime, so a past time gives a negative value; 90.7 seconds
        // ahead becomes 90 after the cast to long below.
        System.TimeSpan time = pushTime - System.DateTime.Now;
        ValteRioDebugLogSystem.debugLog(",temp.TotalSeconds = " + time.TotalSeconds);

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");   // unityAPI
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");      // unityActivity
        // Passes a fixed string, the message text and the delay in whole seconds to the activity.
        jo.Call("sendNotificationLocalAlarm", "G’wFlFR", text, (long)time.TotalSeconds);
    }

    public static void deletePushObjects()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");   // unityAPI
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");      // unityActivity
        jo.Call("canselNotificationLocalAll");
    }
}
