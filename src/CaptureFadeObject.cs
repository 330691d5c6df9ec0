/*
 * Captures the screen once, then plays it back as an overlay that zooms and fades out. initCapture
 * frees any earlier capture and stores the new texture in a static field before calling back.
 * createObject registers that texture under capture_path and copies m_baseMaterial, which must be
 * set first. main counts m_time down by one per call, and draw renders until it reaches 0.
 */
using UnityEngine;
using ValteRio;
using ValteRio.Math;

/// <summary>
/// キャプチャ後のてくすちゃ
/// </summary>
public class CaptureFadeObject {
	
	private static Texture2D m_captureTextue = null;
	public static Material m_baseMaterial = null;
	public Material m_useMaterial = null;
	public float m_time = 60.0f;
	private float m_base = 1.0f / 60.0f;
	
	///　叩く
	public static void initCapture( Callback back)
	{
		if( m_captureTextue != null )
		{
			ValteRioTextureManager.deleteTexture( capture_path );
			m_captureTextue = null;
		}
		
		ValteRioSceneManager.getInstance().screenCapture( (tex)=>{
			m_captureTextue = tex;
			if( back != null )
				back();
		});
	}
	
	public static string capture_path = "capture_tex"; 	
	public static CaptureFadeObject createObject()
	{
		CaptureFadeObject obj = new CaptureFadeObject();
		if( m_captureTextue == null )
		{
			// With no capture, m_time starts at 0, so isEnd is true at once and draw does nothing.
			obj.m_time = 0;
		}
		else
		{
			ValteRioTextureManager.addTextureMap( capture_path , m_captureTextue );
		}
		obj.m_useMaterial = new Material( m_baseMaterial );
		obj.m_useMaterial.mainTexture = m_captureTextue;
		return obj;
	}
	public bool isEnd()
	{
		return m_time == 0;
	}
	
	public void main()
	{
		if( m_time == 0 )
			return;
		
		m_time = Common.MAX( 0 , m_time - 1 );
	} 
	
	public void draw()
	{
		if( isEnd() )
			return;
		
		// Example: m_time 60 gives scale 1 and alpha 1. m_time 30 gives scale 1.125 and alpha 0.5.
		// The quad spans ±360 by ±240, and the translate recenters it at (360, 240) plus the
		// camera's y offset.
		ValteRio2DManager.drawSprite( m_useMaterial , 
			-360 , -240 , 360, 240 , 0 ,
			Matrix44.createScale( 1 + (1.0f - m_time * m_base) * 0.25f,
						 1 + (1.0f - m_time * m_base) * 0.25f , 1  )
						 * Matrix44.createTranslate( 360 , 
						 240 + ValteRioSceneManager.getCameraOffset().y, 0 ), 
			1, 1, 1, m_time * m_base , 
			0,0,1,1
		);				
	}
	
	/// <summary>
	/// キャプチャーコールバック
	/// </summary>
	public delegate void Callback();
}
