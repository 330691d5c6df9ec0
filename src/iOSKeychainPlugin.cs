/*
 * Static keychain interface keyed by an identifier string; the set and delete calls do nothing and
 * get returns null.
 */
using UnityEngine;

class iOSKeychainPlugin
{
    public static void setKeychainItem(string identifier, string data)
    {
    }

    public static void deleteKeychainItem(string identifier)
    {
    }

    public static string getKeychainItem(string identifier)
    {
        return null;
    }
}
