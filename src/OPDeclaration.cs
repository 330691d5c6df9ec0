/*
 * Keeps two static integers, both starting at zero, that any caller can read or overwrite through
 * get/set properties with no checks.
 */
using UnityEngine;

public class OPDeclaration
{
    private static int m_forceIndex = 0;
    // Static
    public static int FORCEINDEX
    {
        get { return m_forceIndex; }
        set { m_forceIndex = value; }
    }
	
    /// <summary>
    /// Static, so every caller shares this one value, and it needs no instance.
    /// </summary>
    static int m_forceOffset = 0;
    public static int FORCEOFFSET
    {
        get { return OPDeclaration.m_forceOffset; }
        set { OPDeclaration.m_forceOffset = value; }
    }	
}
