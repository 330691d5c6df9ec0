/*
 * Shows either the stored birth date or a notice that none was entered, followed by the consent
 * rule for minors, with a single button to dismiss it. createObject builds m_text once, choosing
 * the text by noage. The frame is sequence 6 and the press effect is sequence 7. In main, a
 * release on the button plays the effect at the button, and when the effect ends m_animMode is set
 * to 2. There is no yes/no result and no back-key handling.
 */
using ZenleVo;
using ValteRio;
using ValteRio.Math;
using UnityEngine;

/// <summary>
/// 生年月日確認用
/// 子供の強制ゲームも使用するシステムメッセージです。
/// </summary>
public class ASysShowBirthday : AgeSystemBase {
	
	private string m_text = string.Empty;
	
	
	public static ASysShowBirthday createObject(int y , int m,int d , bool noage )
	{
		ASysShowBirthday base_object = new ASysShowBirthday();
		
		//背景
		base_object.m_mainFrame = new SpriteAnimeObject();
		base_object.m_mainFrame.LoadFromFileResouce("FrameWork/anim/kiyaku2");
		base_object.m_mainFrame.ChangeSeq(6);
		base_object.m_mainFrame.m_pos.Set(0,0,0);
		base_object.m_mainFrame.Update();
	
		//次へ
		base_object.m_anim2 = new SpriteAnimeObject();
		base_object.m_anim2.LoadFromFileResouce("FrameWork/anim/kiyaku2");
		base_object.m_anim2.ChangeSeq(7);
		base_object.m_anim2.m_pos.Set( 215 , 304 ,0);
		base_object.m_anim2.Update();
		
		//次へ
		base_object.m_button = new ValteRioTouchButton();
		base_object.m_button.Width = 90;
		base_object.m_button.Height = 40;
		base_object.m_button.base_x = 0;
		base_object.m_button.base_y = 0;
		base_object.m_button.Pos.Set(315, 370, 0);
		base_object.m_button.m_touchSe = 4;
		
		// When noage is true, y, m and d are ignored and the date line is left as blank spaces.
		if( noage )
		{
			base_object.m_text = "生年月日が入力されていません。\n\n\n" +
					"  \n\n\n" +
					"未成年の方が仮想通貨又はコンテンツ\nを購入する場合には、親権者の同意確\n認画面が表示されます。";
		}
		else
		{
			// Example: y=1999, m=12, d=1 puts "1999年12月01日" after full-width spaces that indent
			// it. The consent notice follows after three newlines.
			base_object.m_text = "入力された生年月日は\n\n\n　　　　　" +
					 string.Format("{0:0000}年{1:00}月{2:00}日",y,m,d) +
					"  \n\n\n未成年の方が仮想通貨又はコンテンツ\nを購入する場合には、親権者の同意確\n認画面が表示されます。"
					;
		}
			
		return base_object;
	}
	
	public override void main(ValteRioInput input)
	{
		m_mainFrame.Update();
		if( m_touch)
		{
			m_anim2.Update();
			if( m_anim2.isEnd() )
			{
				m_touch = false;
				m_anim2.ChangeSeq( (short)m_anim2.GetSeqIndex() );		
				m_animMode = 2;				
			}
		}
		else
		{
			// This is the only input polled. The back key is not handled in this dialog.
			if(m_button.isTouchUp(input) )
			{
				m_anim2.m_pos.Set( m_button.Pos.x , m_button.Pos.y , 0 );
				m_anim2.Update();
				m_touch = true;
				
			}
		}
	}
	public override void draw()
	{
		ValteRio2DManager.drawSprite("", -1, -1, 720 + 1.0f, 480 + 1.0f, 0, 0, 0, 0, 0.5f);	
		
		PsValteRio.DrawWithOffset( m_pos , () => {
			m_mainFrame.Draw();
			ValteRio2DManager.drawText( m_text, 190, 100, 0, Color.white ,9,9,TextAnchor.UpperLeft);	
		});
		
		if( m_touch)
		{
			m_anim2.Draw();		
		}
	}
}
