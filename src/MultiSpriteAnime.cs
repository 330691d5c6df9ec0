/*
 * Plays a chain of sprite animations one after another as a single object, with this object itself
 * as the first link. Two lists are kept parallel, so each entry in multi_anime has its one_shot
 * flag at the same index, and both lists must be inserted into and removed from together. Update
 * copies this object's position, direction, scale, speed and colour into the current entry, moves
 * on when that entry ends, and forwards Update and Draw to it. After the first full pass, the
 * one-shot entries are dropped and the remaining ones loop from the start.
 */
using System;
using System.Collections.Generic;

public class MultiSpriteAnime : SpriteAnimeObject {

	/// <summary>
	/// Position in multi_anime of the animation now playing; when it reaches Count, the current
	/// pass is over.
	/// </summary>
	private int index = 0;
	/// <summary>
	/// Set after the first full pass, so that one-shot entries are removed only once.
	/// </summary>
	private bool loop_on = false;

	private List<SpriteAnimeObject> multi_anime = new List<SpriteAnimeObject>();
	/// 終わったらmulti_animeから削除するか。trueは削除
	private List<bool> one_shot = new List<bool>();
	//---------------------------------------------------------------------
	/// コンストラクタ
	//---------------------------------------------------------------------
	public MultiSpriteAnime() : base() {
		// The object's own animation is the first link, and its flag of false keeps it in the
		// chain through every loop.
		multi_anime.Add( this );
		one_shot.Add( false );
	}
	//---------------------------------------------------------------------
	/// アニメ追加
	/// back : true→リストの最初に追加
	/// one : true→終わった時に削除
	//---------------------------------------------------------------------
	public void addSpriteAnime( bool back, SpriteAnimeObject anim, bool one ) {
		if( back ) {
			multi_anime.Insert( 0, anim );
			one_shot.Insert( 0, one );
		} else {
			multi_anime.Add( anim );
			one_shot.Add( one );
		}
	}
	//---------------------------------------------------------------------
	/// 更新
	//---------------------------------------------------------------------
	public override void Update()
	{
		// 終了
		if( index >= multi_anime.Count ) return;
		
		multi_anime[index].m_pos = m_pos;
		multi_anime[index].m_dir = m_dir;
		multi_anime[index].m_scale = m_scale;
		multi_anime[index].m_speed = m_speed;

		multi_anime[index].color = color;

		// Properties are copied before the end test, so an entry that is about to end still
		// follows this object's current position and colour.
		if( multi_anime[index].isEnd() ) {
			++index;	// 次の攻撃へ
			if( index >= multi_anime.Count ) {
				// 最後に終了した攻撃以外を消す
				if( !loop_on ) {
					// Example: with [this, a one-shot, b], after b ends, a is removed and [this,
					// b] loops from index 0.
					for( int i=0; i<multi_anime.Count; i++ ) {
						if( one_shot[i] ) {
							multi_anime.RemoveAt( i );
							one_shot.RemoveAt( i );
							// Removing an item shifts the next one into slot i, so the index steps
							// back to test that slot as well.
							--i;
						}
					}
				}
				loop_on = true;
				index = 0;
			}
			
			// 最後に終了した攻撃以外を消すと、index 何も入ってない状態になる。
			if( index >= multi_anime.Count ) {
				loop_on = true;
				index = 0;
			}
		}
		
		// Calling Update on this entry would re-enter this override without end, so its own frame
		// goes to the base class instead.
		if( multi_anime[index] == this )
		{
			base.Update();
		} else {
			multi_anime[index].Update();
		}
	}
	//---------------------------------------------------------------------
	/// 描画
	//---------------------------------------------------------------------
	public override void Draw()
	{
		// 終了
		if( index >= multi_anime.Count ) return;
		
		if( multi_anime[index] == this )
		{
			base.Draw();
		} else {
			multi_anime[index].Draw();
		}
	}
	//---------------------------------------------------------------------
	/// 描画
	//---------------------------------------------------------------------
	public override void Draw(UnityEngine.Matrix4x4 mat)
	{
		// 終了
		if( index >= multi_anime.Count ) return;
		
		if( multi_anime[index] == this )
		{
			base.Draw(mat);
		} else {
			multi_anime[index].Draw(mat);
		}
	}
	//---------------------------------------------------------------------
	/// 描画
	//---------------------------------------------------------------------
	public override void Draw(ValteRio.Math.Matrix44 mat)
	{
		// 終了
		if( index >= multi_anime.Count ) return;
		
		if( multi_anime[index] == this )
		{
			base.Draw(mat);
		} else {
			multi_anime[index].Draw(mat);
		}
	}
}
