/*
 * Shows an input-error dialog with a single OK button. createObject loads frame sequence 2, the OK
 * animation (sequence 7) and a 90x40 touch region at (315,370). Each frame main updates the frame;
 * a touch-up on the button starts the animation, and when it ends m_animMode becomes 2. draw dims
 * the screen and renders the message and a worked example of the expected format.
 */
using UnityEngine;
using ZenleVo;
using PsState;


//入力エラー
public class ASysInputError : AgeSystemBase {

	public static ASysInputError createObject()
	{
		ASysInputError ret = new ASysInputError();
		
		ret.m_mainFrame = new SpriteAnimeObject();
		ret.m_mainFrame.LoadFromFileResouce("FrameWork/anim/kiyaku2");
		ret.m_mainFrame.ChangeSeq(2);
		ret.m_mainFrame.m_pos.Set(0,0,0);
		ret.m_mainFrame.Update();
		
		ret.m_anim2 = new SpriteAnimeObject();
		ret.m_anim2.LoadFromFileResouce("FrameWork/anim/kiyaku2");
		ret.m_anim2.ChangeSeq(7);
		ret.m_anim2.m_pos.Set( 315, 370, 0 );
		ret.m_anim2.Update();
		
		ret.m_button = new ValteRioTouchButton();
		ret.m_button.Width = 90;
		ret.m_button.Height = 40;
		ret.m_button.base_x = 0;
		ret.m_button.base_y = 0;
		ret.m_button.Pos.Set( 315, 370, 0 );
		ret.m_button.m_touchSe = (int)MySound.SOUNDID.BUTTON;

		return ret;
	}
	
	public override void main(ValteRioInput input)
	{
		m_mainFrame.Update();

		// While the animation runs, the button is not checked, so repeated taps cannot restart it.
		if ( m_touch == true )
		{
			m_anim2.Update();
			if ( m_anim2.isEnd() == true )
			{
				m_touch = false;
				m_animMode = 2;
			}
		}
		else
		if ( m_button.isTouchUp(input) == true )
		{
			m_touch = true;
		}
	}
	
	public override void draw()
	{
        //黒画面
        ValteRio2DManager.drawSprite(string.Empty, -1f, -1f, 721f, 481f, 0, 0, 0, 0, 0.5f);

		PsValteRio.DrawWithOffset( m_pos, delegate() {
			m_mainFrame.Draw();
			
			ValteRio2DManager.drawText("入力した内容に誤りがあります。\n"
			                   +"生年月日を年月日の順に続けて入力\n"
			                 +"してください。"
			                   ,190, 100, 0, UnityEngine.Color.white, 9, 9, UnityEngine.TextAnchor.UpperLeft);

			ValteRio2DManager.drawText("例)1988年2月8日生まれの場合\n"
			                       +"   [1988]年[02]月[08]日\n\n"
			                       ,360, 220, 0, UnityEngine.Color.yellow, 9, 9, UnityEngine.TextAnchor.MiddleCenter);

			ValteRio2DManager.drawText("と入力してください。"
			                   ,190, 270, 0, UnityEngine.Color.white, 9, 9, UnityEngine.TextAnchor.UpperLeft);

		});
		
		// Unlike the frame and the text, this is drawn outside DrawWithOffset, so m_pos does not
		// shift it.
		if ( m_touch == true )
		{
			m_anim2.Draw();
		}
	}
}
