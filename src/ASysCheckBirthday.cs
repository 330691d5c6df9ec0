/*
 * Shows a confirmation dialog for an entered birth date, with yes and no touch buttons.
 * createObject formats the date, loads the frame (sequence 3) and the press effect (sequence 7)
 * from one resource, and places both buttons side by side at y 370. Each call to main updates the
 * frame. While no press is running it polls both buttons, stores the choice in m_touchYes and
 * starts the effect at that button. When the effect ends it sets m_animMode to 2. draw dims the
 * screen, draws the frame and text, and draws the effect only while a press is running.
 */
using UnityEngine;
using ValteRio;
using ValteRio.Math;
using ZenleVo;

/// <summary>
/// 「入力した生年月日に間違いはありませんか」
/// 子供の強制ゲームも使用するシステムメッセージです。
/// </summary>
public class ASysCheckBirthday : AgeSystemBase {
	
	protected ValteRioTouchButton m_btnNo;
	private string m_text;
	public bool m_touchYes;
	
	public static ASysCheckBirthday createObject(int y , int m,int d)
	{
		ASysCheckBirthday base_object = new ASysCheckBirthday();
		// Example: y=2005, m=3, d=7 gives "2005年03月07日" followed by two newlines, because {0:0000}
		// pads the year to four digits and {1:00} pads the month to two.
		base_object.m_text = string.Format("{0:0000}年{1:00}月{2:00}日\n\n",y,m,d);
		
		//背景
		base_object.m_mainFrame = new SpriteAnimeObject();
		base_object.m_mainFrame.LoadFromFileResouce("FrameWork/anim/kiyaku2");
		base_object.m_mainFrame.ChangeSeq(3);
		base_object.m_mainFrame.m_pos.Set(0,0,0);
		base_object.m_mainFrame.Update();
	
		//はい
		base_object.m_anim2 = new SpriteAnimeObject();
		base_object.m_anim2.LoadFromFileResouce("FrameWork/anim/kiyaku2");
		base_object.m_anim2.ChangeSeq(7);
		
		// No position is set here; main moves the effect onto whichever button was released before
		// it is ever drawn.
		base_object.m_anim2.Update();		
		
		base_object.m_button = new ValteRioTouchButton();
		base_object.m_button.Width = 90;
		base_object.m_button.Height = 40;
		base_object.m_button.base_x = 0;
		base_object.m_button.base_y = 0;
		base_object.m_button.Pos.Set(260, 370, 0);
		base_object.m_button.m_touchSe = 4;
		
		//いいえ
		base_object.m_btnNo = new ValteRioTouchButton();
		base_object.m_btnNo.Width = 90;
		base_object.m_btnNo.Height = 40;
		base_object.m_btnNo.base_x = 0;
		base_object.m_btnNo.base_y = 0;
		base_object.m_btnNo.Pos.Set(372, 370, 0);
		base_object.m_btnNo.m_touchSe = 4;
		
		return base_object;
	}
	public override void main(ValteRioInput input)
	{
		m_mainFrame.Update();
		// While the press effect runs, touches are ignored, so a second press cannot change
		// m_touchYes before m_animMode becomes 2.
		if( m_touch)
		{
			m_anim2.Update();
			if( m_anim2.isEnd() )
			{
				m_touch = false;
				m_anim2.ChangeSeq( (short)m_anim2.GetSeqIndex() );		
				// Mode 2 is set only after the effect finishes, so m_touchYes already holds its
				// final value when the mode changes.
				m_animMode = 2;				
			}
		}
		else
		{
				if(m_button.isTouchUp(input) )
				{
					m_touchYes = true;
					m_anim2.m_pos.Set( m_button.Pos.x , m_button.Pos.y , 0 );
					m_anim2.Update();
					m_touch = true;
				}
				// There is no else before this check, so if both buttons report a release in the
				// same frame, this one runs last and m_touchYes ends false.
				if( m_btnNo.isTouchUp(input) )
				{
					m_touchYes = false;
					m_anim2.m_pos.Set( m_btnNo.Pos.x, m_btnNo.Pos.y , 0 );
					m_anim2.Update();
					m_touch = true;
				}
		}
	}
	public override void draw()
	{
		// This is drawn before and outside DrawWithOffset at alpha 0.5, so the dimming layer is
		// not shifted by m_pos.
		ValteRio2DManager.drawSprite("", -1, -1, 720 + 1.0f, 480 + 1.0f, 0, 0, 0, 0, 0.5f);	
		
		PsValteRio.DrawWithOffset( m_pos , () => {
			m_mainFrame.Draw();
			ValteRio2DManager.drawText( "入力した生年月日に間違いはありませんか？", 120, 100, 0, Color.white ,9,9,TextAnchor.UpperLeft );	
			ValteRio2DManager.drawText( m_text, 360, 220, 0, Color.yellow ,11,11,TextAnchor.MiddleCenter );	
			ValteRio2DManager.drawText( "確定後の変更はできません。", 360, 280, 0, Color.red ,9,9,TextAnchor.MiddleCenter );	
		});
		
		if( m_touch)
		{
			m_anim2.Draw();		
		}
	}
}
