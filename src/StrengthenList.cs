/*
 * Full-screen card picker for enhancement: it wraps a StrengthenList2 panel, forwards its choice
 * to the caller's callbacks, and pops itself once the panel ends or back is pressed with no detail
 * open. Two tab buttons, active only for the material list, ask the panel to swap between cards
 * and option parts. Static helpers read owned MS, character or ship data by TAG, with WS as the
 * fallback for any other tag. The statics m_mainCardId and m_limitBreakId are set by the
 * enhancement screen before a list is built and are read by StrengthenList2 when it builds its
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 強化のカード選択(全画面版). 一覧は StrengthenList2 で、決めたらコールバックして閉じる.
/// ＭＳ・角色・戦艦の所持カードを読む関数と、強化画面が一覧に渡す強化元・限界突破の相手も持つ
/// </summary>
public class StrengthenList : MenuScene.MenuSubScene
{
	/// <summary>
	/// The values are also cast to int and byte and passed to GameParameter as the item kind, so
	/// their order matters.
	/// </summary>
	public enum TAG
	{
		MS = 0,
		CHARA,
		WS,
	}

	// 強化元の item_id. 素材の一覧では選べない
	public static string m_mainCardId = "0";
	// 0 以外なら素材はこのIDのカードだけ(限界突破)
	public static int m_limitBreakId = 0;

	protected MenuScene m_manager;
	protected byte m_tutorial;
	// 0:限界突破 1:強化. 強化では素材に同じカードでなくてもよい
	protected int m_mode = 0;
	// カードとオプションパーツの切り替え(素材の時だけ)
	protected ValteRioTouchButton m_sortbutton1 = new ValteRioTouchButton();
	protected ValteRioTouchButton m_sortbutton2 = new ValteRioTouchButton();
	protected StrengthenList2 m_list;

	private bool m_selectable;
	private byte m_cardType;
	private TAG m_tag;
	private List<string> m_selectCardList;
	/// <summary>
	/// Starts at -1 so the first main always runs the mode check below.
	/// </summary>
	private int m_listMode = -1;
	private StrengthenListObject.CB_BaseCard m_callback;
	private StrengthenListObject.CB_MaterialCard m_callback2;

	public StrengthenList(MenuScene manager, bool selectable, byte cardType, TAG tag, List<string> selectCardList, byte tutorial = 0)
	{
		m_manager = manager;
		m_selectable = selectable;
		m_cardType = cardType;
		m_tag = tag;
		m_selectCardList = selectCardList;
		m_tutorial = tutorial;
	}

	public void setCBBaseCard(StrengthenListObject.CB_BaseCard call)
	{
		m_callback = call;
	}

	public void setCBMaterialCard(StrengthenListObject.CB_MaterialCard call)
	{
		m_callback2 = call;
	}

	public override void init()
	{
		m_list = new StrengthenList2(m_manager, m_selectable, m_cardType, m_tag, m_selectCardList, m_tutorial);
		// The wrappers read m_callback when they fire, so setCBBaseCard still takes effect if it
		// is called after init.
		m_list.setCBBaseCard(delegate(string id)
		{
			if (m_callback != null)
			{
				m_callback(id);
			}
		});
		m_list.setCBMaterialCard(delegate(List<string> list)
		{
			if (m_callback2 != null)
			{
				m_callback2(list);
			}
		});
		m_list.init();

		string[] texts = { "卡片", "可選配件" };
		ValteRioTouchButton[] buttons = { m_sortbutton1, m_sortbutton2 };
		// The loop count matches the two entries of texts and buttons.
		for (int i = 0; i < 2; i++)
		{
			buttons[i].Width = 100;
			buttons[i].Height = 40;
			buttons[i].EnableTexture = true;
			buttons[i].ImageColor = new Color(0, 0, 0, 0.5f);
			buttons[i].Text = texts[i];
			buttons[i].Pos.Set(15 + i * 100, 5, 0);
			buttons[i].base_x = 0;
			buttons[i].base_y = 0;
			buttons[i].m_touchSe = 1;
			// The tabs only respond in the material list.
			buttons[i].m_active = m_cardType == 1;
		}
	}

	public override void main(ValteRioInput input)
	{
		// 強化では限界突破の相手で絞らない
		if (m_listMode != m_mode)
		{
			m_listMode = m_mode;
			if (m_mode == 1 && m_limitBreakId != 0)
			{
				m_limitBreakId = 0;
				// The list is rebuilt so that the cleared filter shows every card again.
				m_list.createList();
			}
		}
		// Tab taps are read only while no detail view is open; the flag is consumed by
		// StrengthenList2.main on its next call.
		if (m_list.isListEnd() && (m_sortbutton1.isTouchUp(input) || m_sortbutton2.isTouchUp(input)))
		{
			m_list.m_change_list_flag = true;
		}
		m_list.main(input);
		// Back closes the picker only when no detail view is open, so back during a detail view is
		// left to the detail view.
		if (m_list.m_isEnd || (m_list.isListEnd() && input.isBackKey()))
		{
			m_manager.popScene(1);
		}
	}

	public override void draw()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_list.png", 0, 0, 720, 480, 10, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1.0f, 0, 0, 1, 1);
		m_sortbutton1.draw();
		m_sortbutton2.draw();
		m_list.draw();
	}

	public override bool isDrawEN()
	{
		return false;
	}

	//----- 所持カードの読み出し (種類ごと) -----

	public static List<string> getItemIds(TAG tag)
	{
		UserData user = GlobalDatas.m_userdata;
		switch (tag)
		{
			// Entries whose id is 0 are skipped, and only item_ids are returned.
			case TAG.MS: return user.m_units.FindAll(d => d.id != 0).ConvertAll(d => d.item_id);
			case TAG.CHARA: return user.m_chars.FindAll(d => d.id != 0).ConvertAll(d => d.item_id);
		}
		return user.m_ships.FindAll(d => d.id != 0).ConvertAll(d => d.item_id);
	}

	public static int getID(TAG tag, string item_id)
	{
		switch (tag)
		{
			// Each helper builds a fresh object from the item_id on every call, so sorting or
			// filtering long lists calls these many times.
			case TAG.MS: return MSObject.createObject(item_id).getID();
			case TAG.CHARA: return CharaObject.createObject(item_id).getID();
		}
		return WSObject.createObject(item_id).getID();
	}

	public static short getLevel(TAG tag, string item_id)
	{
		switch (tag)
		{
			case TAG.MS: return MSObject.createObject(item_id).getLevel();
			case TAG.CHARA: return CharaObject.createObject(item_id).getLevel();
		}
		return WSObject.createObject(item_id).getLevel();
	}

	public static byte getLevelcap(TAG tag, string item_id)
	{
		switch (tag)
		{
			case TAG.MS: return MSObject.createObject(item_id).getLevelcap();
			case TAG.CHARA: return CharaObject.createObject(item_id).getLevelcap();
		}
		return WSObject.createObject(item_id).getLevelcap();
	}

	public static byte getRarity(TAG tag, string item_id)
	{
		switch (tag)
		{
			case TAG.MS: return MSObject.createObject(item_id).getRarity();
			case TAG.CHARA: return CharaObject.createObject(item_id).getRarity();
		}
		return WSObject.createObject(item_id).getRarity();
	}

	public static bool isLock(TAG tag, string item_id)
	{
		switch (tag)
		{
			case TAG.MS: return MSObject.createObject(item_id).isLock();
			case TAG.CHARA: return CharaObject.createObject(item_id).isLock();
		}
		return WSObject.createObject(item_id).isLock();
	}

	public static string getThumbnailPath(TAG tag, int id)
	{
		switch (tag)
		{
			case TAG.MS: return GameParameter.createUnitThumbnailPath(id, false);
			case TAG.CHARA: return GameParameter.createCharaThumbnailPath(id, false, false);
		}
		// Any tag other than MS or CHARA falls back to the ship thumbnail.
		return GameParameter.createShipThumbnailPath(id, false);
	}
}
