/*
 * Builds the animation for an ultra limit break or fine modification, passing each object pair and
 * its ids straight to the base class. It picks a builder by the id count, then sets the loop range
 * and swaps texture names. It also loads the touch animation, and draw clears expBerAnimFlag
 * before deferring to the base.
 */
using System;
using UnityEngine;

/// <summary>
/// 超限界/微改造演出用オブジェクト
/// </summary>
public class UltraLimitBreakgAnimObject :StrengtheningAnimObject
{
	public UltraLimitBreakgAnimObject(MSObject befor, MSObject after, params int[] ids) : base(befor,after,ids)//コンストラクタ
	{

	}
	public UltraLimitBreakgAnimObject(WSObject befor, WSObject after, params int[] ids) : base(befor,after,ids)//コンストラクタ
	{

	}
	public UltraLimitBreakgAnimObject(CharaObject befor, CharaObject after, params int[] ids) : base(befor,after,ids)//コンストラクタ
	{

	}

	/// <summary>
	/// アニメーションの生成
	/// </summary>
	public override void creareAnim(int id,int[] ids)
	{
		// Only id counts from 1 to 8 have a builder; any other length leaves m_anim as it was.
		switch(ids.Length)
		{
		case 1:
			m_anim=createAnimation_01(id,ids);
			break;
		case 2:
			m_anim=createAnimation_02(id,ids);
			break;
		case 3:
			m_anim=createAnimation_03(id,ids);
			break;
		case 4:
			m_anim=createAnimation_04(id,ids);
			break;
		case 5:
			m_anim=createAnimation_05(id,ids);
			break;
		case 6:
			m_anim=createAnimation_06(id,ids);
			break;
		case 7:
			m_anim=createAnimation_07(id,ids);
			break;
		case 8:
			m_anim=createAnimation_08(id,ids);
			break;
		}
		
		// The loop covers frames 240 through 359, which is 120 frames.
		loop_start=240;//ループ開始時間
		loop_end=359;//ループ終了時間

		//ベルの描画位置
		berDrawFrame=85;
		
		// This must come after m_anim is assigned, since it rewrites each source texture handle
		// from kyouka_01.png to kyouka_02.png.
		for(int i=0;i<m_anim.m_player.m_anim.getNumSrcFile();i++)
		{
			string name=m_anim.m_player.m_anim.getUnityTextureHandle(i);
			m_anim.m_player.m_anim.setUnityTextureHandle(i,name.Replace("kyouka_01.png","kyouka_02.png"));
		}
		
		m_touchAnim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/touch.bytes");
		// Update is called once, after the scale and position are set.
		m_touchAnim.m_scale.Set(1.5f,1.5f,1.0f);
		m_touchAnim.m_pos.Set(200f,300,0f);
		m_touchAnim.Update();
		
	}

	/// <summary>
	/// 描画
	/// </summary>
	public override void draw()
	{
		// This is reset on every draw so that base.draw always sees false.
		expBerAnimFlag=false;
		base.draw();
	}
}
