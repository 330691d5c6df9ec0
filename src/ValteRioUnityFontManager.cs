/*
 * On Awake, caches the texture and material of two GUIText fonts and passes both fonts, the first
 * font's size and textureCheckCallBack to ValteRioUnityFontObject.createInstance; the callback
 * logs, and logs again when the first font's texture differs from the cached one.
 */
using UnityEngine;

public class ValteRioUnityFontManager : MonoBehaviour
{
    public GUIText guitext;
    public Texture m_texture;
    public Material m_material;
    public GUIText guitext2;
    public Texture  m_texture2;
    public Material m_material2;

    // Use this for initialization
    void Awake ()
    {
        m_texture           = guitext.font.material.mainTexture;
        m_material          = guitext.font.material;
        m_texture2          = guitext2.font.material.mainTexture;
        m_material2         = guitext2.font.material;

        ValteRioUnityFontObject.createInstance(guitext.font, guitext.font.material.mainTexture, guitext.fontSize, textureCheckCallBack, guitext2.font, m_texture2);
    }

    public void textureCheckCallBack()
    {
        ValteRioDebugLogSystem.debugLog("font manager texture rebuild call back call.");
        // m_texture is not refreshed here, so after a change the mismatch message repeats on every
        // later call.
        if (!m_texture.Equals(guitext.font.material.mainTexture))
        {
            ValteRioDebugLogSystem.debugLog("chenge font texture reset");
        }
    }
}
