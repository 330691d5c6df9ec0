/*
 * Shows a dialog with two polygon touch areas, one for the terms of use and one for the stored
 * birth date, plus a close button. All of them share the press-effect flow used by the other age
 * dialogs. Presses are tested in an else-if chain, so at most one is handled per frame. A terms
 * press sets m_toAgreement; once m_end is set, main opens a WebMenu for REGULATION_GMENU instead
 * of reading input. A birthday press sets m_touchYes. Close swaps in a separate close animation,
 * and the back key sets m_animMode to 2 at once without any effect.
 */
using System;
using ZenleVo;
using ValteRio;
using ValteRio.Math;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

/// <summary>
/// 「利用規約と誕生日閲覧用」
/// 子供の強制ゲームも使用するシステムメッセージです。
/// 下記の二つはネットワーク通信するので表示の間に時間がかかかるのに注意
/// ・利用規約
/// ・生年月日
/// </summary>
public class ASysShowAgreement : AgeSystemBase {
	
	//　生年月日とか
	protected ValteRio_UnityTouchState m_btnShowBirthday;
	//　利用規約
	protected ValteRio_UnityTouchState m_btnShowAgreement;
	//　閉じる
	protected ValteRioTouchButton m_btnClose;
	/// <summary>
	/// Set only by the birthday area. Closing, the back key and the terms area leave it at its
	/// previous value, which starts false.
	/// </summary>
	public bool m_touchYes;
	
	/// <summary>
	/// Read together with m_end at the top of main to decide whether to open the terms web page
	/// instead of handling input.
	/// </summary>
	public bool m_toAgreement = false;
	
	public static ASysShowAgreement createObject()
	{
		ASysShowAgreement base_object = new ASysShowAgreement();
		
		
		//背景
		base_object.m_mainFrame = new SpriteAnimeObject();		
		base_object.m_mainFrame.LoadFromFileResouce("FrameWork/anim/kiyaku2");
		base_object.m_mainFrame.ChangeSeq(5);		
		base_object.m_mainFrame.m_pos.Set(0,0,0);
		base_object.m_mainFrame.Update();
	
		//次へ
		base_object.m_anim2 = new SpriteAnimeObject();
		base_object.m_anim2.LoadFromFileResouce("FrameWork/anim/kiyaku2");
		base_object.m_anim2.ChangeSeq(10);		
		base_object.m_anim2.Update();
		
		ValteRio.Math.Vector3 pos = new ValteRio.Math.Vector3(237f,147f,0f);
		ValteRio.Math.Vector3 scale = new ValteRio.Math.Vector3(1f,1f,1f);
		Vector2 base_touch_pos = new Vector2(60f,25f);
		// Both touch areas share scale, base_touch_pos and this six-point outline. Only pos
		// differs: y 147 for the terms area and y 247 for the birthday area.
		Vector2[] pos_list = new Vector2[]{	
			new Vector2(10f,0f),
			new Vector2(250f,0f),
			new Vector2(250f,36f),
			new Vector2(240f,54f),
			new Vector2(0f,54f),
			new Vector2(0f,18f)}
			;
		//　利用規約閲覧ボタン
		base_object.m_btnShowAgreement = new  ValteRio_UnityTouchState(pos , scale , 0 , base_touch_pos , 4 , pos_list );
		
		//生年月日確認ボタン
		pos = new ValteRio.Math.Vector3(237f,247f,0f);
		base_object.m_btnShowBirthday = new  ValteRio_UnityTouchState(pos , scale , 0 , base_touch_pos , 4 , pos_list )
			;
		
		SpriteAnimeObject anime = new SpriteAnimeObject();
		anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
		anime.ChangeSeq(0);	
		base_object.m_btnClose = new ValteRioTouchButton();
		base_object.m_btnClose.setSpriteAnime(anime ,0,0,false,false);
		base_object.m_btnClose.Width = base_object.m_btnClose.Height = 58;
		// Both indices get the sequence the close anime was just set to, so the touched and
		// untouched states use the same sequence.
		base_object.m_btnClose.onTouchIndex = base_object.m_btnClose.noTouchIndex = (short)anime.GetSeqIndex();
		base_object.m_btnClose.Pos.Set(560, 65, 0);
		base_object.m_btnClose.m_touchSe = 4;
		
		
		return base_object;
	}
	
	public override void main(ValteRioInput input)
	{
		m_mainFrame.Update();
		// Once m_end is set after a terms press, every call to main takes this branch and adds a
		// WebMenu, and none of the touch handling below runs.
		if (m_end && m_toAgreement)
		{
			MenuScene.m_instance.addSubScene( new WebMenu(false,MenuScene.m_instance , 
				 NetworkConnectList.REGULATION_GMENU, true , null));
		}
		else
		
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
				if( m_btnShowAgreement.isTouchUp(input) )
				{
					// The effect is placed at the touch area's own pos, for example (237, 147) for
					// the terms area.
					ValteRio.Math.Vector3 touche_pos = m_btnShowAgreement.pos;
					
					m_anim2.m_pos.Set( touche_pos.x , touche_pos.y  , 0 );
					m_anim2.Update();
					m_touch = true;
					
					// Set together with m_touch, so the terms page is opened only after the effect
					// has finished and m_end has been set.
					m_toAgreement = true; 
					
					// The sound is played by hand because these buttons are touch states, not
					// ValteRioTouchButton, and have no m_touchSe of their own.
					if( ValteRioSceneManager.m_soundManager != null )
					ValteRioSceneManager.m_soundManager.playSe( GameParameter.createSePath(4) , 0 );
				}
				else
				if( m_btnShowBirthday.isTouchUp(input) )
				{
					ValteRio.Math.Vector3 touche_pos = m_btnShowBirthday.pos;
					m_anim2.m_pos.Set( touche_pos.x , touche_pos.y , 0 );
					m_anim2.Update();
					m_touch = true;
					m_touchYes = true;
					if( ValteRioSceneManager.m_soundManager != null )
					ValteRioSceneManager.m_soundManager.playSe( GameParameter.createSePath(4) , 0 );
				}
				else
				if( m_btnClose.isTouchUp(input) )
				{
					// Close replaces m_anim2 with a freshly loaded close animation at sequence 1.
					// The shared m_touch and isEnd path above then waits on that animation, and
					// the kiyaku2 effect is not loaded back here.
					m_anim2 = new SpriteAnimeObject();
					m_anim2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
					m_anim2.m_pos = m_btnClose.Pos;
					m_anim2.ChangeSeq(1);	
					
					// Unlike the touch areas, this press plays no sound here. m_btnClose is a
					// ValteRioTouchButton with m_touchSe set to 4.
					m_touch = true;
				}
				else
				if( input.isBackKey() )
				{
					//戻る
					m_animMode = 2;
				}
		}
	}
	public override void draw()
	{
		ValteRio2DManager.drawSprite("", -1, -1, 720 + 1.0f, 480 + 1.0f, 0, 0, 0, 0, 0.5f);	
		
		PsValteRio.DrawWithOffset( m_pos , () => {
			m_mainFrame.Draw();
			// The close button is drawn inside the offset block, so it moves with m_pos, while the
			// press effect below is drawn at absolute positions.
			m_btnClose.draw();
		});
		
		if( m_touch)
		{
			m_anim2.Draw();		
		}
	}
}
