/// <summary>
/// 宝箱を見つけた時の専用ガイド
/// </summary>

public class ItemGetGuide {
	private int m_mode = 0;
	private int count;
	private float m_drawOffset = 0;
	private string m_drawText = string.Empty;
	private float size = 12f;

	/// <summary>
	/// Shrinks the text size one step at a time from 12 until the string is at most 720 wide.
	/// </summary>
	public ItemGetGuide( string t ){
		m_drawText = t;
		while( ValteRio2DManager.getStringWidth( t ,size ) > 720f ){
			size -= 1f;
		}
	}

	public void main(){
		// Slides down 30 over 30 frames, holds 90 frames, slides back over 30 frames, then stays
		// in mode 3 where isEnd is true: 150 frames in all.
		switch( m_mode ){
			case 0:
				if( m_drawOffset < 30f ){
					m_drawOffset = ValteRio.Math.Common.MIN( 30f ,m_drawOffset + 1 );
				}
				if( m_drawOffset >= 30f ){
					m_mode = 1;
				}
				break;
			case 1:
				if( count < 90 ){
					count++;
				}
				if( count >= 90 ){
					m_mode = 2;
				}
				break;
			case 2:
				if( m_drawOffset > 0f ){
					m_drawOffset = ValteRio.Math.Common.MAX( 0f ,m_drawOffset - 1 );
				}
				if( m_drawOffset <= 0f ){
					m_mode = 3;
				}
				break;
			case 3:
				break;
		}
	}
	
	public void draw(){
		
		// The band and the text both use m_drawOffset plus the camera's y offset, so the guide
		// moves with the camera.
		ValteRio2DManager.drawSprite(
			string.Empty ,
			0f ,-30f,
			720f ,0f ,-10f ,ValteRio.Math.Matrix44.createTranslate( 0f ,m_drawOffset + ValteRioSceneManager.getCameraOffset().y ,0f ) ,0,0,0,0.7f ,0 ,0 ,0 ,0 ,false ,false );


		ValteRio2DManager.drawText(
			m_drawText,
			360f ,m_drawOffset + ValteRioSceneManager.getCameraOffset().y - 2f,
			-10f,
			UnityEngine.Color.white,
			size ,size,
			UnityEngine.TextAnchor.LowerCenter );
	}
	
	public bool isEnd(){
		return m_mode == 3;
	}
}
