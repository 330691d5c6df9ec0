/*
 * Builds and draws a confirmation panel for one present or trade entry, showing a thumbnail, a
 * name, a second text line, a level and rarity stars. createObject stores the present data and an
 * optional saved item id, and sets up a touch button. update must run before draw: it loads the
 * base animation and uses m_presentData.m_type to fill the display fields from a unit, ship,
 * chara, option-part or item record. draw then lays everything out relative to m_pos, picking one
 * of two layouts by the same type code.
 */
using UnityEngine;

internal class TradeConfirmationObject
{
	public TradeConfirmationObject()
	{
	}

	/// <summary>
	/// Only stores data and sizes the button; nothing is loaded until update. item_id defaults to
	/// "0", which makes update build the shown object from presentData rather than from saved data.
	/// </summary>
	public static TradeConfirmationObject createObject(PresentsList.PresentData presentData, string item_id = "0")
	{
		TradeConfirmationObject tradeConfirmationObject = new TradeConfirmationObject();
		tradeConfirmationObject.m_presentData = presentData;
		tradeConfirmationObject.m_item_id = item_id;
		tradeConfirmationObject.m_button = new ValteRioTouchButton();
		tradeConfirmationObject.m_button.Width = 95f;
		tradeConfirmationObject.m_button.Height = 40f;
		// Half the size plus the offsets gives (47.5 + 20, 20 + 105) = (67.5, 125). draw
		// recomputes this each frame relative to m_pos.
		tradeConfirmationObject.m_button.Pos = new Vector3(tradeConfirmationObject.m_button.Width / 2f + 20f, tradeConfirmationObject.m_button.Height / 2f + 105f, -1f);
		// With both text and texture disabled, the button is left as a bare touch region that
		// still plays its touch sound.
		tradeConfirmationObject.m_button.EnableText = false;
		tradeConfirmationObject.m_button.EnableTexture = false;
		tradeConfirmationObject.m_button.m_touchSe = SeManager.SE.ACTIVE_SKILL;
		return tradeConfirmationObject;
	}

	public void update()
	{
		// The setup runs only while m_base is null, so the display fields are filled once. Later
		// changes to m_presentData or m_item_id have no effect unless m_base is cleared.
		if (this.m_base == null)
		{
			this.m_base = new SpriteAnimeObject();
			this.m_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
			// Type 1 uses MSObject with a unit thumbnail, 2 WSObject with a ship thumbnail, 3
			// CharaObject, and 4 OpObject. Every other value is looked up as an item. Each branch
			// also picks the base animation sequence: 10, 11 or 12.
			switch (this.m_presentData.m_type)
			{
			case 1u:
			{
				// A non-"0" item id loads the saved object. Otherwise a temporary object is made
				// through the NoSave constructor from the present's cord id and level.
				MSObject mSObject = (!(this.m_item_id != "0")) ? MSObject.createObjectNoSave(this.m_presentData.m_cord_id, this.m_presentData.m_lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0) : MSObject.createObject(this.m_item_id);
				// The thumbnail id follows the same choice: the cord id for present-built objects,
				// or the object's own id for saved ones.
				this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath((this.m_item_id == "0") ? this.m_presentData.m_cord_id : mSObject.getID(), false), false, 0);
				this.m_cardName = mSObject.getName();
				this.m_weaponName = mSObject.getWeaponName();
				this.m_level = mSObject.getLevel();
				this.m_rarity = mSObject.getRarity();
				this.m_cost = mSObject.getCost();
				this.m_explanatoryText = this.m_presentData.m_text;
				this.m_base.ChangeSeq(10);
				break;
			}
			case 2u:
			{
				WSObject wSObject = (!(this.m_item_id != "0")) ? WSObject.createObjectNoSave(this.m_presentData.m_cord_id, this.m_presentData.m_lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0) : WSObject.createObject(this.m_item_id);
				// Only the ship thumbnail is created with true and 1; draw checks getisShip to
				// choose the ship offset.
				this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath((this.m_item_id == "0") ? this.m_presentData.m_cord_id : wSObject.getID(), false), true, 1);
				this.m_cardName = wSObject.getName();
				this.m_weaponName = wSObject.getWeaponName();
				this.m_level = wSObject.getLevel();
				this.m_rarity = wSObject.getRarity();
				this.m_cost = wSObject.getCost();
				this.m_explanatoryText = this.m_presentData.m_text;
				this.m_base.ChangeSeq(10);
				break;
			}
			case 3u:
			{
				CharaObject charaObject = (!(this.m_item_id != "0")) ? CharaObject.createObjectNoSave(this.m_presentData.m_cord_id, this.m_presentData.m_lv, 0) : CharaObject.createObject(this.m_item_id);
				this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath((this.m_item_id == "0") ? this.m_presentData.m_cord_id : charaObject.getID(), false, false), false, 0);
				this.m_cardName = charaObject.getName();
				// The second text line shows the skill name, looked up by ability index in column
				// 0 of CharaSkillData.charaSkill.
				this.m_weaponName = CharaSkillData.charaSkill[(int)charaObject.getAbility(), 0];
				this.m_level = charaObject.getLevel();
				this.m_rarity = charaObject.getRarity();
				this.m_cost = charaObject.getCost();
				this.m_explanatoryText = this.m_presentData.m_text;
				this.m_base.ChangeSeq(11);
				break;
			}
			case 4u:
			{
				OpObject opObject = (!(this.m_item_id != "0")) ? OpObject.createObjectNoSave(this.m_presentData.m_cord_id, 0) : OpObject.createObject(this.m_item_id);
				this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath((this.m_item_id == "0") ? this.m_presentData.m_cord_id : opObject.getID(), false), false, 0);
				this.m_cardName = opObject.getName();
				// Level and rarity are zeroed, but m_cost is not set here and keeps its earlier
				// value. The description fills m_explanatoryText, which draw shows for types 4 and
				// 5.
				this.m_weaponName = string.Empty;
				this.m_level = 0;
				this.m_rarity = 0;
				this.m_explanatoryText = opObject.getDescription();
				this.m_base.ChangeSeq(12);
				break;
			}
			default:
			{
				// The id string goes through int.Parse, which throws for non-numeric text. The
				// result is mapped through the user's item save data to the database id used for
				// the thumbnail and info.
				if (this.m_item_id != "0")
				{
					int id = GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(this.m_item_id)).id;
					this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(id), false, 0);
					DataBaseItem.ItemInfo itemInfo = default(DataBaseItem.ItemInfo);
					itemInfo = DataBaseItem.searchIDInfo(id);
					this.m_cardName = itemInfo.Name;
					this.m_weaponName = string.Empty;
					this.m_level = 0;
					this.m_rarity = 0;
					this.m_explanatoryText = itemInfo.Description;
				}
				else
				{
					this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(this.m_presentData.m_cord_id), false, 0);
					DataBaseItem.ItemInfo itemInfo2 = default(DataBaseItem.ItemInfo);
					itemInfo2 = DataBaseItem.searchIDInfo(this.m_presentData.m_cord_id);
					this.m_cardName = itemInfo2.Name;
					this.m_weaponName = string.Empty;
					this.m_level = 0;
					this.m_rarity = 0;
					this.m_explanatoryText = itemInfo2.Description;
				}
				this.m_base.ChangeSeq(12);
				break;
			}
			}
		}
		// This sits outside the one-time block, so every update replaces m_rare_anim with a newly
		// loaded sequence-20 animation, used for the rarity stars.
		this.m_rare_anim = new SpriteAnimeObject();
		this.m_rare_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
		this.m_rare_anim.ChangeSeq(20);
		this.m_rare_anim.m_scale = new Vector3(1f, 1f, 1f);
	}

	public void draw()
	{
		// Until update has created m_base nothing is drawn, which also keeps m_rare_anim from
		// being used while it is still null.
		if (this.m_base == null)
		{
			return;
		}
		this.m_base.m_pos = new Vector3(this.m_pos.x, this.m_pos.y, 0f);
		this.m_base.Update();
		this.m_base.Draw();
		// This is the detailed layout for units, ships and charas: thumbnail, button, name, weapon
		// or skill name, level and stars.
		if (this.m_presentData.m_type == 1u || this.m_presentData.m_type == 3u || this.m_presentData.m_type == 2u)
		{
			// Ship thumbnails sit at (+14, +8) from m_pos, and all other thumbnails at (+24, +5).
			if (this.m_thumbnailObj.getisShip())
			{
				this.m_thumbnailObj.m_pos = new Vector2(this.m_pos.x + 14f, this.m_pos.y + 8f);
			}
			else
			{
				this.m_thumbnailObj.m_pos = new Vector2(this.m_pos.x + 24f, this.m_pos.y + 5f);
			}
			this.m_thumbnailObj.draw();
			// Keeps the offsets from createObject but anchors them to the current m_pos, with z 0
			// instead of -1.
			this.m_button.Pos = new Vector3(this.m_button.Width / 2f + this.m_pos.x + 20f, this.m_button.Height / 2f + this.m_pos.y + 105f, 0f);
			this.m_button.draw();
			// Each string is measured against a width limit (380 for the name, 310 for the second
			// line). It is drawn twice, first in black shifted by (+2, +2) and then in white,
			// which gives a drop shadow.
			float stringSafeSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_cardName, 12f, 380f);
			ValteRio2DManager.drawText(this.m_cardName, this.m_pos.x + 162f, this.m_pos.y + 16f, 0f, new Color(0f, 0f, 0f), stringSafeSize_Width, 12f, TextAnchor.UpperLeft);
			ValteRio2DManager.drawText(this.m_cardName, this.m_pos.x + 160f, this.m_pos.y + 14f, 0f, new Color(1f, 1f, 1f), stringSafeSize_Width, 12f, TextAnchor.UpperLeft);
			stringSafeSize_Width = ValteRio2DManager.getStringSafeSize_Width(this.m_weaponName, 12f, 310f);
			ValteRio2DManager.drawText(this.m_weaponName, this.m_pos.x + 232f, this.m_pos.y + 67f, 0f, new Color(0f, 0f, 0f), stringSafeSize_Width, 12f, TextAnchor.UpperLeft);
			ValteRio2DManager.drawText(this.m_weaponName, this.m_pos.x + 230f, this.m_pos.y + 65f, 0f, new Color(1f, 1f, 1f), stringSafeSize_Width, 12f, TextAnchor.UpperLeft);
			ValteRio2DManager.drawText(this.m_level.ToString(), this.m_pos.x + 247f, this.m_pos.y + 117f, 0f, new Color(0f, 0f, 0f), 12f, 12f, TextAnchor.UpperCenter);
			ValteRio2DManager.drawText(this.m_level.ToString(), this.m_pos.x + 245f, this.m_pos.y + 115f, 0f, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.UpperCenter);
			this.m_rare_anim.m_scale = new Vector3(1f, 1f, 1f);
			// One star is drawn per rarity point, 27 apart from x + 370. For example, rarity 3
			// puts stars at x + 370, x + 397 and x + 424, all at y + 125. Update is called once
			// for each star drawn.
			for (int i = 0; i < (int)this.m_rarity; i++)
			{
				this.m_rare_anim.m_pos = new Vector3(this.m_pos.x + 370f + (float)((double)i * 27.0), this.m_pos.y + 125f, 0f);
				this.m_rare_anim.Update();
				this.m_rare_anim.Draw();
			}
		}
		// Types 4 and 5 use the short layout: thumbnail at (+34, +25), the name, and the
		// description in the second-line slot, with no button, level or stars. Any other type code
		// draws only the base animation.
		if (this.m_presentData.m_type == 4u || this.m_presentData.m_type == 5u)
		{
			this.m_thumbnailObj.m_pos = new Vector2(this.m_pos.x + 34f, this.m_pos.y + 25f);
			this.m_thumbnailObj.draw();
			float stringSafeSize_Width2 = ValteRio2DManager.getStringSafeSize_Width(this.m_cardName, 12f, 380f);
			ValteRio2DManager.drawText(this.m_cardName, this.m_pos.x + 162f, this.m_pos.y + 16f, 0f, new Color(0f, 0f, 0f), stringSafeSize_Width2, 12f, TextAnchor.UpperLeft);
			ValteRio2DManager.drawText(this.m_cardName, this.m_pos.x + 160f, this.m_pos.y + 14f, 0f, new Color(1f, 1f, 1f), stringSafeSize_Width2, 12f, TextAnchor.UpperLeft);
			stringSafeSize_Width2 = ValteRio2DManager.getStringSafeSize_Width(this.m_explanatoryText, 12f, 310f);
			ValteRio2DManager.drawText(this.m_explanatoryText, this.m_pos.x + 232f, this.m_pos.y + 67f, 0f, new Color(0f, 0f, 0f), stringSafeSize_Width2, 12f, TextAnchor.UpperLeft);
			ValteRio2DManager.drawText(this.m_explanatoryText, this.m_pos.x + 230f, this.m_pos.y + 65f, 0f, new Color(1f, 1f, 1f), stringSafeSize_Width2, 12f, TextAnchor.UpperLeft);
		}
	}

	/// <summary>
	/// Stays null until the first update, and draw checks that to skip drawing.
	/// </summary>
	public SpriteAnimeObject m_base;

	public SpriteAnimeObject m_rare_anim;

	/// <summary>
	/// This initial instance is replaced with the type-specific thumbnail in update.
	/// </summary>
	public ThumbnailObject m_thumbnailObj = new ThumbnailObject();

	public ValteRioTouchButton m_button = new ValteRioTouchButton();

	/// <summary>
	/// Its m_type selects both the update branch and the draw layout.
	/// </summary>
	public PresentsList.PresentData m_presentData = new PresentsList.PresentData();

	public string m_cardName = string.Empty;

	public string m_weaponName = string.Empty;

	public string m_explanatoryText = string.Empty;

	public short m_level;

	/// <summary>
	/// Number of stars drawn; 0 for option parts and items.
	/// </summary>
	public byte m_rarity;

	/// <summary>
	/// Set only for types 1 to 3.
	/// </summary>
	public int m_cost;

	/// <summary>
	/// Origin that every offset in draw is added to.
	/// </summary>
	public Vector2 m_pos = new Vector2(0f, 0f);

	/// <summary>
	/// "0" means there is no saved item, so update builds the object from m_presentData instead.
	/// </summary>
	public string m_item_id = "0";
}
