/*
 * Shows a notice that minors need a guardian's consent to buy, with two touch buttons and back-key
 * handling. It follows the same pattern as the birth-date check: the frame is sequence 4 and the
 * press effect is sequence 8. A press records m_touchYes, moves the effect to the pressed button,
 * and sets m_animMode to 2 once the effect ends. The back key instead pushes a WebMenu sub-scene
 * for NetworkConnectList.REGULATION onto MenuScene.m_instance. The dim layer and notice text are
 * drawn each frame, and the effect is drawn only while a press is running.
 */
using ValteRio;
using ValteRio.Math;
using ZenleVo;
using UnityEngine;

/// <summary>
/// 「未成年の方が仮想通貨又はコンテンツを購入する場合には、親権者の同意が必要です。
/// ※ないようがわからないかたは、おうちのひとにがめんをみせてください。」
/// 子供の強制ゲームも使用するシステムメッセージです。
/// </summary>
public class ASysCheckParent : AgeSystemBase {
	
	protected ValteRioTouchButton m_btnNo;
	
	public bool m_touchYes;
	
	public static ASysCheckParent createObject()
	{
		ASysCheckParent base_object = new ASysCheckParent();
		
		//背景
		base_object.m_mainFrame = new SpriteAnimeObject();
		base_object.m_mainFrame.LoadFromFileResouce("FrameWork/anim/kiyaku2");
		base_object.m_mainFrame.ChangeSeq(4);		
		base_object.m_mainFrame.m_pos.Set(0,0,0);
		base_object.m_mainFrame.Update();
	
		//次へ
		base_object.m_anim2 = new SpriteAnimeObject();
		base_object.m_anim2.LoadFromFileResouce("FrameWork/anim/kiyaku2");
		base_object.m_anim2.ChangeSeq(8);		
		base_object.m_anim2.m_pos.Set( 215 , 304 ,0);
		base_object.m_anim2.Update();
		
		//次へ
		base_object.m_button = new ValteRioTouchButton();
		// These buttons are 140 wide, which is wider than the 90 used in the birth-date dialog.
		// The "next" button sits at x 210 and the other at x 372.
		base_object.m_button.Width = 140;
		base_object.m_button.Height = 40;
		base_object.m_button.base_x = 0;
		base_object.m_button.base_y = 0;
		base_object.m_button.Pos.Set(210, 370, 0);
		base_object.m_button.m_touchSe = 4;
				
		//いいえ
		base_object.m_btnNo = new ValteRioTouchButton();
		base_object.m_btnNo.Width = 140;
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
		if( m_touch)
		{
			m_anim2.Update();
			if( m_anim2.isEnd() )
			{
				m_touch = false;
				m_anim2.ChangeSeq( (short)m_anim2.GetSeqIndex() );		
				// m_touchYes was set together with m_touch at press time, so it is already settled
				// by the time the mode switches to 2.
				m_animMode = 2;				
			}
		}
		else
		{
				if(m_button.isTouchUp(input) )
				{
					m_anim2.m_pos.Set( m_button.Pos.x , m_button.Pos.y , 0 );
					m_anim2.Update();
					m_touchYes = true;
					m_touch = true;
				}
				
				// This is not chained with else to the check above, so a release on both in one
				// frame leaves m_touchYes false.
				if( m_btnNo.isTouchUp(input) )
				{
					m_anim2.m_pos.Set( m_btnNo.Pos.x, m_btnNo.Pos.y , 0 );
					m_anim2.Update();
					m_touchYes = false;
					m_touch = true;
				}
				
				// The back key is polled only when no press effect is running. It leaves m_touch,
				// m_touchYes and m_animMode unchanged, so this dialog stays open beneath the
				// pushed WebMenu.
				if( input.isBackKey() )
				{
					//戻る
					MenuScene.m_instance.addSubScene( new WebMenu(false ,MenuScene.m_instance , 
						NetworkConnectList.REGULATION , true , null));
				}
		}
	}
	public override void draw()
	{
		// Dims the whole screen at alpha 0.5 outside the m_pos offset. Only the frame and the
		// notice text move with m_pos.
		ValteRio2DManager.drawSprite("", -1, -1, 720 + 1.0f, 480 + 1.0f, 0, 0, 0, 0, 0.5f);	
		
		PsValteRio.DrawWithOffset( m_pos , () => {
			m_mainFrame.Draw();
			ValteRio2DManager.drawText( "未成年の方が仮想通貨又はコンテンツ\nを購入する場合には、親権者の同意が\n必要です。\n\n※ないようがわからないかたは、おうち\nのひとにがめんをみせてください。", 190, 100, 0, Color.white ,9,9,TextAnchor.UpperLeft );	
		});
		
		if( m_touch)
		{
			m_anim2.Draw();		
		}
	}
	
}
