/*
 * Holds a lazily created singleton; createInstance makes it once and later calls return without
 * change.
 */
using UnityEngine;

// リモートプッシュ
public class NetworkPushManager {
    private static NetworkPushManager g_instance = null;
    
    public static void createInstance()
    {
        if (g_instance != null)
            return;

        g_instance = new NetworkPushManager();
    }
}
