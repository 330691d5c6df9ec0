/*
 * Wraps a touch button that shows a sprite animation, and drives that button from public fields
 * once per update. Callers request work by setting flags. pathImageload swaps the button texture
 * to ImagePath, and load reads the animation at path from Unity Resources or from the archive,
 * reporting the outcome in status. On every other update, the fields and the object's transform
 * are copied into the button, touch input is checked and the button is drawn, optionally with a
 * marker at one entry of the current sequence.
 */
using System;
using System.Collections.Generic;

class SpriteAnimObject :ValteRioObjectBase{
	
	/// <summary>
	/// Normal sequence index; it is compared with the button's noTouchIndex, so that ChangeSeq is
	/// called only when the value changes.
	/// </summary>
	public int 	sequence	= new int ();
	public int 	touchSequence	= new int ();
	public bool		changeSequence  = new bool ();
	public bool 	anim	= new bool ();
	public int		anim_num	= new int ();
	public bool		load	= new bool();


	public bool		isResource	= new bool ();
	/// <summary>
	/// Animation path read when load is set; isResource decides whether it is looked up in
	/// Resources or in the archive.
	/// </summary>
	public string	path		= "no";

	public bool 	drawTouchSprite		= new bool ();
	public string			status	= "normal";
	
	public float	Width	= 100;
	public float	Height	= 100;

	public float	base_x = new float ();
	public float	base_y = new float ();
	
	public UnityEngine.Color	ImageColor	= UnityEngine.Color.white;
	private string				bufPath		= System.String.Empty;
	public string				ImagePath	= System.String.Empty;
	public bool					pathImageload = new bool();
	protected ValteRioTouchButton m_button	= new ValteRioTouchButton();
	
	public bool		isTouch	= true;
	public bool		isDrawSpriteAnim	= true;
	public float	animSpeed = 1.0f;
	
	/// 攻撃範囲の表示
	public float time = new float ();
	/// <summary>
	/// Entry of the current sequence's info array that gets the marker when seq_draw is set; it is
	/// checked against seq_num before use.
	/// </summary>
	public int seq_index = new int ();
	public bool	seq_draw = new bool ();
	public int seq_num = new int ();

	public SpriteAnimObject() : base()
	{
	}
	//---------------------------------------------------------------------
	/// ValteRioObjectBaseで使用
	//---------------------------------------------------------------------
	public override void update(){
		// Any exception thrown while loading or drawing is caught and discarded at the end, so a
		// failure simply ends this update.
		try{
			if( pathImageload == true ){
				// Clearing the flag makes the texture change happen once per request.
				pathImageload = false;
				bufPath = ImagePath;
				m_button.TextureName = bufPath;
			}
			if( load == true ){
				// The flag is cleared before the existence checks, so a failed load is not retried
				// until the caller sets it again; nothing is drawn on a load update.
				load = false;
				if( isResource ){
					// This asset is loaded only to check that it exists; the actual read happens
					// in LoadFromFileResouce below.
					UnityEngine.TextAsset wkAsset = (UnityEngine.TextAsset)UnityEngine.Resources.Load(path);

					if( wkAsset == null ){
						status = "load error no file";
						return;
					}
				}else{
					if( FileLoader.isFileInArchive( path ) == false ){
						status = "load error no file";
						return;
					}
				}
				// A new animation object replaces any earlier one, so a reload discards the
				// previous animation and its state.
				m_button.m_object = new SpriteAnimeObject();
				if( isResource )
					m_button.m_object.LoadFromFileResouce( path );
				else
					m_button.m_object.LoadFromFile( path );

				m_button.isSpriteAnime = true;
				m_button.m_object.ChangeSeq( 0 );
				// anim_num records how many sequences the loaded file holds.
				anim_num = m_button.m_object.GetNumSeq();
				status = "success load end";

				// The file's user data strings are only written to the debug log.
				System.Collections.Generic.List<string> datas = m_button.m_object.getUserDatas();
				if( datas != null )
				{
					for(int i = 0 ; i < datas.Count ; ++i )
					{
						ValteRioDebugLogSystem.debugLog(datas[i]);
					}
				}
			}else{

				m_button.Width = Width;
				m_button.Height = Height;
				// The button takes the transform position with z lowered by 1.
				m_button.Pos.Set(transform.position.x , transform.position.y , transform.position.z -1);
				m_button.ImageColor = ImageColor;
				m_button.EnableText = false;
				m_button.EnableTexture = drawTouchSprite;
				m_button.base_x = base_x;
				m_button.base_y = base_y;
				// ChangeSeq is skipped while sequence matches what the button last recorded, so it
				// is not called again on every update.
				if( m_button.noTouchIndex != (short)sequence && m_button.m_object != null )
				{
					m_button.m_object.ChangeSeq((short)sequence);
				}
				if( m_button.m_object != null )
				{
					m_button.m_object.m_speed = animSpeed;
					m_button.m_object.m_scale.Set(transform.localScale.x
					                              ,transform.localScale.y
					                              ,transform.localScale.z);
					// time keeps the largest total time the player has reported, and it never
					// decreases.
					if( time < m_button.m_object.m_player.m_totalTime ){
						time = m_button.m_object.m_player.m_totalTime;
					}
					
					seq_num = m_button.m_object.m_player.getSeqInfoNow().Length;
					
				}
				// Stored after the comparison above, so the next update can detect a change.
				m_button.noTouchIndex = (short)sequence;
				
				m_button.onTouchIndex = (short)touchSequence;
				
				m_button.isSpriteAnime = true;

				// Touch release is tested only when isTouch is set; drawing happens either way.
				if( isTouch )
					m_button.isTouchUp(ValteRioSceneManager.m_input);
				m_button.draw();
				if( m_button.m_object != null ){
					// The marker needs seq_draw, a non-empty info array for the current sequence,
					// and a seq_index below the count read in this update.
					if( seq_draw && m_button.m_object.m_player.getSeqInfoNow().Length > 0 && seq_index < seq_num  ){
						ValteRio2DManager.clearDepth(0 , 0 , 720 , 480 , 100);
						// Three squares with half-sizes 4, 3 and 2 are drawn at the same point,
						// each with different colour arguments, offset from the transform by the
						// chosen entry's m_posX and m_posY.
						ValteRio2DManager.drawSprite(System.String.Empty , -4.0f  ,  -4.0f  , 4.0f  ,  4.0f  , 0 , ValteRio.Math.Matrix44.createTranslate(transform.position.x + m_button.m_object.m_player.getSeqInfoNow()[seq_index].m_posX , transform.position.y + m_button.m_object.m_player.getSeqInfoNow()[seq_index].m_posY ,transform.position.z -1), 0 , 0 , 1.0f  , 1.0f   , 0 , 0,0,0, false ,false);
						ValteRio2DManager.drawSprite(System.String.Empty , -3.0f  ,  -3.0f  , 3.0f  ,  3.0f  , 0 , ValteRio.Math.Matrix44.createTranslate(transform.position.x + m_button.m_object.m_player.getSeqInfoNow()[seq_index].m_posX , transform.position.y + m_button.m_object.m_player.getSeqInfoNow()[seq_index].m_posY ,transform.position.z -1), 0 , 1 , 0, 1.0f, 0.0f, 0 ,0,0, false ,false);
						ValteRio2DManager.drawSprite(System.String.Empty , -2.0f  ,  -2.0f  , 2.0f  ,  2.0f  , 0 , ValteRio.Math.Matrix44.createTranslate(transform.position.x + m_button.m_object.m_player.getSeqInfoNow()[seq_index].m_posX , transform.position.y + m_button.m_object.m_player.getSeqInfoNow()[seq_index].m_posY ,transform.position.z -1), 1 , 0 , 0 , 1.0f  , 0.0f , 0,0,0, false ,false);
					}
				} 
			}
		}
		catch(System.Exception)
		{
		}
	}
}
