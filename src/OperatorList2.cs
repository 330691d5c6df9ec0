/*
 * Menu sub-scene that opens the dispatcher list popup on its first frame, draws a background
 * behind it, and leaves once every popup it owns has finished.
 */
using System;
using UnityEngine;




/// <summary>
/// 派遣者リスト表示処理
/// </summary>
public class OperatorList2 : MenuScene.MenuSubScene
{
	// 生成フラグ
	private bool is_created;
	
	
	
	/// <summary>
	/// コンストラクター
	/// </summary>
	public OperatorList2 ()
	{
	}
	
	
	
	/// <summary>
	/// 初期化
	/// </summary>
	public override void init ()
	{
		restart ();
		
	}
	
	
	
	/// <summary>
	/// リスタート
	/// </summary>
	public override void restart ()
	{
		MenuScene.m_instance.on_menu = true;
		
	}
	
	
	
	/// <summary>
	/// メイン処理
	/// </summary>
	/// <param name="input">Input.</param>
	public override void main (ValteRioInput input)
	{
		// The flag ensures the popup is added only once, however many times main runs.
		if (!is_created) {
			is_created = true;
			MenuScene.m_instance.addGGeneObject (new OperatorListPopup ());
		}
		
		// 全てのポップアップの動作が終了した場合
		if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd (GetHashCode ())) {
			// Once the manager reports that all objects under this scene's hash code have ended,
			// the scene leaves through popScene(1).
			MenuScene.m_instance.popScene (1);
		}
		
	}
	
	
	
	/// <summary>
	/// 画面表示
	/// </summary>
	public override void draw ()
	{
		// The 360 by 240 region is drawn scaled by 2.
		ValteRio2DManager.drawSprite (GameResourcesRoot.MENU_PATH+"data/anim/tex/bg_norm.png"
								  , 0.0f,
		                          0.0f,
		                          360.0f,
		                          240.0f,
		                          0.0f,
		                          ValteRio.Math.Matrix44.createScale (2.0f, 2.0f, 1.0f) 
		                          * ValteRio.Math.Matrix44.createTranslate (0.0f,0.0f,0.0f),
		                          0.5f, 0.5f, 0.5f, 1.0f, 
		                          0f, 0f, 1f, 1f,
		                          false, false);
	}
}
