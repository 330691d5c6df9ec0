/*
 * Shows one received present as a row with a background animation, a thumbnail, a name and a
 * description. createObject stores the present data and nothing else. On its first call, update
 * loads the background and picks a thumbnail and texts according to m_type. draw then renders them
 * at m_pos with shadowed text. draw does nothing until update has run, and a type outside 4 to 16
 * shows only the background.
 */
using UnityEngine;

class serialGetItemObject
{
	/// <summary>
	/// Stays null until the first update, so it also marks whether the row has been built.
	/// </summary>
	public SpriteAnimeObject	m_base	= null;
	public ThumbnailObject		m_thumbnailObj = new ThumbnailObject();
	/// <summary>
	/// createObject replaces this default with the caller's data.
	/// </summary>
	public PresentsList.PresentData m_presentData		= new PresentsList.PresentData();
	public string				m_cardName		= string.Empty;
	public string				m_explanatoryText = string.Empty;

	/// <summary>
	/// Top-left origin that every drawn part is offset from.
	/// </summary>
	public Vector2				m_pos = new Vector2(0.0f,0.0f);
	
	public serialGetItemObject()
	{
	}
		
	static public serialGetItemObject createObject(PresentsList.PresentData presentData)
	{
		serialGetItemObject obj = new serialGetItemObject();
		obj.m_presentData = presentData;
		
		return(obj);
	}
	
	public void update()
	{
		// Loading happens only once, so changes to m_presentData after the first update are not
		// shown.
		if( m_base == null )
		{
			m_base = new SpriteAnimeObject();
			m_base.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/serial.bytes" );
			m_base.ChangeSeq(5);
			
			// For type 4, the name and description come from an OpObject created for m_cord_id,
			// and the thumbnail path is built from the same id.
			if( m_presentData.m_type == 4 ) 
			{
				OpObject tempObj = OpObject.createObjectNoSave( m_presentData.m_cord_id , 0 );
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createOptionPartThumbnailPath( m_presentData.m_cord_id, false ), false);
				m_thumbnailObj.setImageSize(100.0f,100.0f);
				m_cardName = tempObj.getName();
				m_explanatoryText = tempObj.getDescription();
			}
			else if( m_presentData.m_type == 5 )
			{
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createItemThumbnailPath( m_presentData.m_cord_id ), false );
				m_thumbnailObj.setImageSize(100.0f,100.0f);
				
				DataBaseItem.ItemInfo itemInfo = new DataBaseItem.ItemInfo();
				// The ItemInfo allocated on the line above is discarded in favor of the lookup
				// result for m_cord_id.
				itemInfo = DataBaseItem.searchIDInfo( m_presentData.m_cord_id );
				m_cardName = itemInfo.Name;
				m_explanatoryText = itemInfo.Description;
			}
			else if( m_presentData.m_type == 6 )
			{
				// From type 6 upward, the thumbnail uses a fixed special index instead of
				// m_cord_id. Quantities from m_value are built into the name.
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 7 ), false );
				m_thumbnailObj.setImageSize(100.0f,100.0f);
				
				// A present with m_value 500 is named "500CAPITAL".
				m_cardName = m_presentData.m_value + "CAPITAL";
				m_explanatoryText = "強化、開發需要使用遊戲幣ＣＡＰＩＴＡＬ";
			}
			else if( m_presentData.m_type == 7 )
			{
					//GP
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 8 ), false );
				m_thumbnailObj.setImageSize(100.0f,100.0f);
				
				m_cardName = "GP";
				// The description is empty for this type and for type 10, so draw renders an empty
				// string for it.
				m_explanatoryText = string.Empty;
			}
			else if( m_presentData.m_type == 8 )
			{
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 2 ), false );
				m_thumbnailObj.setImageSize(100.0f,100.0f);
				
				// A present with m_value 3 is named "G競技場券3張".
				m_cardName = "G競技場券" + m_presentData.m_value + "張";
				m_explanatoryText = "1張可使用1次、可以在Ｇ競技場進行戰鬥";
			}
			else if( m_presentData.m_type == 9 )
			{
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 3 ), false );
				m_thumbnailObj.setImageSize(100.0f,100.0f);
				
				m_cardName = "免費轉蛋券";
				m_explanatoryText = "可進行免費轉蛋的券";
			}
			else if( m_presentData.m_type == 10 )
			{
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 0 ), false );
				m_thumbnailObj.setImageSize(100.0f,100.0f);
				
				m_cardName = "普通轉蛋券";
				m_explanatoryText = string.Empty;
			}
			else if( m_presentData.m_type == 11 )
			{
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 4 ), false );
				m_thumbnailObj.setImageSize(100.0f,100.0f);
				
				m_cardName = "黃金轉蛋券";
				m_explanatoryText = "比免費轉蛋券價值高的轉蛋券";
			}
			else if( m_presentData.m_type == 12 )
			{
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 5 ), false );
				m_thumbnailObj.setImageSize(100.0f,100.0f);
				
				m_cardName = "設計圖" + m_presentData.m_value + "張";
				m_explanatoryText = "實行設計時必須的道具";
			}
			else if( m_presentData.m_type == 13 )
			{
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 1 ), false );
				m_thumbnailObj.setImageSize(100.0f,100.0f);
				
				m_cardName = "任務鑰匙" + m_presentData.m_value + "個";
				m_explanatoryText = "收集一定數量即可開啟新任務";
			}
			else if( m_presentData.m_type == 14 )
			{
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 6 ), false );
				m_thumbnailObj.setImageSize(100.0f,100.0f);
				
				m_cardName = "重建轉蛋券";
				m_explanatoryText = "可進行重建轉蛋的券";
			}
			else if( m_presentData.m_type == 15 )
			{
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 9 ), false );
				m_thumbnailObj.setImageSize(100.0f,100.0f);
				
				m_cardName = "免費自由市場券" + m_presentData.m_value + "張";
				// Types 15 and 16 share the same description and differ only in thumbnail and
				// name.
				m_explanatoryText = "可在自由市場使用的票券";
			}
			else if( m_presentData.m_type == 16 )
			{
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 10 ), false );
				m_thumbnailObj.setImageSize(100.0f,100.0f);
				
				m_cardName = "自由市場券" + m_presentData.m_value + "張";
				m_explanatoryText = "可在自由市場使用的票券";
			}
		}
	}
	
	public void draw()
	{
		if( m_base == null )
		{	
			return;
		}
		// The animation advances once per draw call, so its speed follows how often draw is
		// called.
		m_base.m_pos = new Vector3( m_pos.x , m_pos.y , 0 );
		m_base.Update();
		m_base.Draw();

		// This list must match the types handled in update. Any other type would otherwise draw an
		// unset default thumbnail and empty texts.
		if( m_presentData.m_type == 4 || 
			m_presentData.m_type == 5 || 
			m_presentData.m_type == 6 || 
			m_presentData.m_type == 7 || 
			m_presentData.m_type == 8 || 
			m_presentData.m_type == 9 || 
			m_presentData.m_type == 10 || 
			m_presentData.m_type == 11 || 
			m_presentData.m_type == 12 || 
			m_presentData.m_type == 13 || 
			m_presentData.m_type == 14 ||
			m_presentData.m_type == 15 ||
			m_presentData.m_type == 16 )
		{	
			// The thumbnail sits 34 right and 25 down from the row origin.
			m_thumbnailObj.m_pos = new Vector2( m_pos.x  +34.0f,	m_pos.y+25.0f );;
				m_thumbnailObj.draw();
			
			// The width is computed once and reused by both text passes, so the shadow and the
			// front text lay out alike.
			float fStrW = ValteRio2DManager.getStringSafeSize_Width( m_cardName , 12 , 380 );
			// The black copy is drawn 2 units right and down from the white one that follows.
			// Drawing white second keeps it on top, which gives a drop shadow.
			ValteRio2DManager.drawText( m_cardName ,
									m_pos.x + 162 , 
									m_pos.y + 16 , 
									0 ,
									new Color(0.0f,0.0f,0.0f) ,
									fStrW,
									12,
									TextAnchor.UpperLeft);
									
			ValteRio2DManager.drawText( m_cardName ,
									m_pos.x + 160 , 
									m_pos.y + 14 , 
									0 ,
									new Color(1.0f,1.0f,1.0f) ,
									fStrW,
									12,
									TextAnchor.UpperLeft);
			
			// The description gets 310 as its width argument instead of the 380 used for the name.
			// It is drawn further right and lower, at offset 230 by 65.
			fStrW = ValteRio2DManager.getStringSafeSize_Width( m_explanatoryText , 12 , 310 );
			ValteRio2DManager.drawText( m_explanatoryText ,
									m_pos.x + 232 , 
									m_pos.y + 67 , 
									0 ,
									new Color(0.0f,0.0f,0.0f) ,
									fStrW,
									12,
									TextAnchor.UpperLeft);
									
			ValteRio2DManager.drawText( m_explanatoryText ,
									m_pos.x + 230 , 
									m_pos.y + 65 , 
									0 ,
									new Color(1.0f,1.0f,1.0f) ,
									fStrW,
									12,
									TextAnchor.UpperLeft);
		}
	}
	
}
