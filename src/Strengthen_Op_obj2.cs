/*
 * Builds and draws one row of an option-part strengthening list: a menu background animation, a
 * 100x100 thumbnail and, for a real part, its name, description, cost icon and cost, plus a touch
 * button. update() replaces the row's contents and position. Passing null shows the thumbnail for
 * ID 0 with no text or button. draw() lays everything out from m_pos, and isInput() reports a
 * touch release on the button.
 */
using UnityEngine;

class Strengthen_Op_obj2
{
	int m_now_num;
	int m_use_num;
	
	SpriteAnimeObject m_menu_anim = new SpriteAnimeObject();
	ThumbnailObject m_thum        = new ThumbnailObject();
	ValteRioTouchButton m_pull        = new ValteRioTouchButton();
	OpObject m_op                 = new OpObject();
	SpriteAnimeObject m_cost_anim = new SpriteAnimeObject();
	 
	Vector2 m_pos                 = new Vector2(0.0f, 0.0f);

	public Strengthen_Op_obj2()
	{
		m_menu_anim = new SpriteAnimeObject();		
		m_menu_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
		m_menu_anim.ChangeSeq(3);
		
		m_menu_anim.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		m_menu_anim.m_pos   = new Vector3(0.0f, 0.0f, 0.0f);
		m_menu_anim.Update();
		
		m_cost_anim  = new SpriteAnimeObject();
		m_cost_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
		m_cost_anim.ChangeSeq(10);
	}
	
	public void update( OpObject obj, Vector2 pos )
	{
		if ( obj == null )
		{
			// The empty row clears m_op and m_pull, so draw() skips the text and button and
			// isInput() returns false.
			m_thum = ThumbnailObject.createObject( GameParameter.createOptionPartThumbnailPath( 0, false ), false, 0 ); 
			m_thum.setImageSize( 100, 100 );
			
			m_now_num = 0;
			m_use_num = 0;
			
			m_op  = null;
			m_pos = pos;
			m_pull = null;
		}
		else
		{
			m_thum = ThumbnailObject.createObject( GameParameter.createOptionPartThumbnailPath( obj.getID(), false ), false, 0 ); 
			m_thum.setImageSize( 100, 100 );
			
			// A new OpObject is built from the part's server item ID rather than keeping the
			// passed object.
			m_op = OpObject.createObject( obj.getSeverItemID() );
			m_now_num = 0;
			m_use_num = 0;
			
			m_pos = pos;
			
			// Gives an invisible 50x50 hit area: no text and texture disabled.
			m_pull = new ValteRioTouchButton();
			m_pull.Text = string.Empty;
			m_pull.Height = 50;
			m_pull.Width  = 50;
			m_pull.EnableTexture = false;
			m_pull.m_touchSe = 1;
		}
	}
	
	public void main( ValteRioInput input )
	{
	}
	
	public bool isInput( ValteRioInput input  )
	{
		if ( m_pull == null )
		{
			return false;
		}
		
		if ( m_pull.isTouchUp( input))
		{
			return true;
		}
		
		return false;
	}

	public void draw()
	{
		m_menu_anim.m_pos = new Vector3( m_pos.x, m_pos.y, 0.0f );		
		m_menu_anim.Update();
		m_menu_anim.Draw();
		
		m_thum.m_pos = new Vector2( m_pos.x + 5, m_pos.y + 5);
		m_thum.draw();
		
		if ( m_op != null )
		{
			// Name and description widths are measured with caps of 290 and 255 before drawing.
			float st_len = ValteRio2DManager.getStringSafeSize_Width( m_op.getName(), 12.0f, 290 );
			ValteRio2DManager.drawText( m_op.getName(), m_pos.x + 110, m_pos.y + 10, 0.0f, new Color( 0, 0, 0 ) , st_len, 12.0f, TextAnchor.UpperLeft);
			st_len = ValteRio2DManager.getStringSafeSize_Width( DataBaseOptionParts.searchIDInfo( m_op.getID() ).Description, 12.0f, 255 );
			ValteRio2DManager.drawText( DataBaseOptionParts.searchIDInfo( m_op.getID() ).Description, m_pos.x + 110, m_pos.y + 50, 0.0f, new Color( 0, 0, 0 ) , st_len, 10.0f, TextAnchor.UpperLeft);
			
			m_cost_anim.drawSetSequenceAndTime( 10, 0, ValteRio.Math.Matrix44.createTranslate( m_pos.x + 110 + 302, m_pos.y + 47, 0 ));
			// The cost is drawn black one pixel down-right, then white on top, giving a drop
			// shadow.
			ValteRio2DManager.drawText( m_op.getCost().ToString(), m_pos.x + 110 + 339 + 1, m_pos.y + 81 + 1, 0.0f, new Color(0, 0, 0) , 12.0f, 12.0f, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText( m_op.getCost().ToString(), m_pos.x + 110 + 339, m_pos.y + 81, 0.0f, new Color(1, 1, 1) , 12.0f, 12.0f, TextAnchor.MiddleCenter);
		}
		
		if ( m_pull != null )
		{
			// Pos is the button's centre, so half the size is added: with m_pos (0,0) the centre
			// is (460,75) and the top-left is (435,50).
			m_pull.Pos   = new Vector3( m_pull.Width/2 + m_pos.x + 435, m_pull.Height/2 + m_pos.y + 50, 0);
			m_pull.draw();
		}
	}
}
