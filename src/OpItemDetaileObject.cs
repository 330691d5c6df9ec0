/*
 * Builds a detail panel for one item, one option part, or a whole option-part list, and works out
 * the sell total in m_capital. Each frame the caller runs exec to catch a button release,
 * isTouchUpEnd to play the press animation and fire the callback once it ends, and draw to render.
 * m_id above 0 decides whether a thumbnail, name and count are shown. Items get their data through
 * update; option parts take it from the matching OpObject found at creation.
 */
using System.Collections.Generic;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// アイテム・オプションパーツの詳細パネル. サムネイル、名前、説明、所持数、売値と、決定ボタン(あれば)を出す.
/// 売る時の金額は m_capital (1個なら1個分、一覧なら全部の分)
/// </summary>
public class OpItemDetaileObject
{
	public enum DetaileType
	{
		ITEM_LIST = 0,		// アイテム一覧(全部)
		ITEM_DETAILE,		// アイテム1個
		OP_LIST,			// オプションパーツ一覧(全部)
		OP_DETAILE,			// オプションパーツ1個
	}

	// 一覧画面の種類 (出す説明が変わる)
	public enum detailType
	{
		SELL = 0,			// 所持アイテム(売却)
		RAID,				// 交戦記録
		TOWER,				// タワー
		OPERATION,			// 作戦指示書
	}

	public delegate void Callback();

	public Vector3 m_pos = new Vector3(0, 0, 0);
	public int m_capital = 0;
	public ItemData m_itemData = null;
	public OpObject m_opobj = null;

	private DetaileType m_type = DetaileType.ITEM_LIST;
	private List<OpObject> m_oplist = null;
	private int m_id = -1;
	/// <summary>
	/// Count shown as the owned quantity and used as the multiplier for list prices.
	/// </summary>
	private short m_num = 0;
	/// <summary>
	/// Compared only against detailType.SELL in draw to decide whether the price is shown.
	/// </summary>
	private byte m_kind = 0;
	private ThumbnailObject m_thumbnail = null;
	private ValteRioTouchButton m_button = null;
	private SpriteAnimeObject m_push_anim = null;
	private Callback m_callback = null;

	public OpItemDetaileObject()
	{
	}

	/// <summary>
	/// アイテム. button は item.bytes のボタンのシーケンス(0 はボタンなし)
	/// </summary>
	public static OpItemDetaileObject createObject(DetaileType type, int id, ItemData itemData, int button, Callback call = null)
	{
		OpItemDetaileObject obj = new OpItemDetaileObject();
		obj.m_type = type;
		obj.m_itemData = itemData;
		// The callback is stored even when button is 0, but with no button exec never starts the
		// press animation, so it is never called.
		obj.setButton(button, call);
		if (itemData != null)
		{
			// Always passes SELL, so item panels always show their price.
			obj.update(itemData.id.ToString(), (short)itemData.m_num, (byte)detailType.SELL);
		}
		return obj;
	}

	/// <summary>
	/// オプションパーツ. item_id の1個 (OP_LIST は "-1" で全部)
	/// </summary>
	public static OpItemDetaileObject createObject(DetaileType type, string item_id, List<OpObject> list, int button, Callback call = null)
	{
		OpItemDetaileObject obj = new OpItemDetaileObject();
		obj.m_type = type;
		obj.m_oplist = list;
		obj.setButton(button, call);
		obj.m_capital = 0;
		// OP_LIST sums the sell price of every part; other types keep the part whose server item
		// id matches, and if two parts match, the last one wins.
		foreach (OpObject op in list)
		{
			if (type == DetaileType.OP_LIST)
			{
				obj.m_capital += op.getDisposal();
			}
			else if (op.getSeverItemID() == item_id)
			{
				obj.m_opobj = op;
				obj.m_capital = op.getDisposal();
			}
		}
		// For OP_LIST no part is picked, so m_id stays -1: only the frame, the total price and the
		// button are drawn.
		if (obj.m_opobj != null)
		{
			obj.m_id = obj.m_opobj.getID();
			obj.m_num = 1;
			obj.m_thumbnail = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(obj.m_id, false), false, 0);
			obj.m_thumbnail.setImageSize(100, 100);
		}
		return obj;
	}

	private void setButton(int button, Callback call)
	{
		m_callback = call;
		if (button == 0)
		{
			return;
		}
		SpriteAnimeObject anim = new SpriteAnimeObject();
		anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
		anim.ChangeSeq((short)button);
		m_button = new ValteRioTouchButton();
		m_button.setSpriteAnime(anim, 0f, 0f, false, false);
		m_button.Width = 100;
		m_button.Height = 50;
		// The button looks the same touched and untouched; exec plays sequence button + 1 as the
		// press animation.
		m_button.noTouchIndex = m_button.onTouchIndex = (short)button;
		m_button.base_x = 0;
		m_button.base_y = 0;
		m_button.m_touchSe = 4;
	}

	/// <summary>
	/// 出すアイテムを変える. id "-1" は何も出さない
	/// </summary>
	public void update(string id, short num, byte kind)
	{
		// The id must be numeric, or int.Parse throws.
		m_id = int.Parse(id);
		m_num = num;
		m_kind = kind;
		m_thumbnail = null;
		// 売値 : 1個ならその分、一覧なら所持数の分
		int price = m_id > 0 ? DataBaseItem.searchIDInfo(m_id).DisaposalPrice : 0;
		// With a sell price of 50 and num 3, ITEM_DETAILE shows 50 and the other types show 150.
		m_capital = m_type == DetaileType.ITEM_DETAILE ? price : price * num;
		if (m_id > 0)
		{
			m_thumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(m_id), false, 0);
			m_thumbnail.setImageSize(100, 100);
		}
		if (m_button != null)
		{
			// The button is disabled while nothing is shown, for example after update with "-1".
			m_button.m_active = m_id > 0;
		}
	}

	/// <summary>
	/// ボタンを押した後の動きを進め、その最中は 1. 動きが終わったらコールバックを呼んで 0
	/// </summary>
	public int isTouchUpEnd()
	{
		// Returns 1 only while the press animation is still running, so the caller can hold other
		// input until it finishes.
		if (m_push_anim == null)
		{
			return 0;
		}
		m_push_anim.Update();
		if (!m_push_anim.isEnd())
		{
			return 1;
		}
		// Cleared before the callback runs, so the callback can start a new press or replace this
		// panel.
		m_push_anim = null;
		if (m_callback != null)
		{
			m_callback();
		}
		return 0;
	}

	public void exec(ValteRioInput input)
	{
		// 押した動きの間は受けない
		if (m_push_anim != null || m_button == null)
		{
			return;
		}
		// The button sits 420,55 from the panel corner; draw sets the same position again so a
		// moved panel stays in line.
		m_button.Pos.Set(m_pos.x + 420, m_pos.y + 55, 0);
		if (m_button.isTouchUp(input))
		{
			m_push_anim = new SpriteAnimeObject();
			m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
			m_push_anim.ChangeSeq((short)(m_button.noTouchIndex + 1));
			m_push_anim.m_pos.Set(m_pos.x + 420, m_pos.y + 55, 0);
		}
	}

	/// <summary>
	/// frame が true なら下地も描く
	/// </summary>
	public void draw(bool frame)
	{
		if (frame)
		{
			// The backing rectangle is 540 by 110 and drawn black at half alpha.
			ValteRio2DManager.drawSprite(string.Empty, m_pos.x, m_pos.y, m_pos.x + 540, m_pos.y + 110, 1f, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0f, 0f, 0f, 0.5f, 0f, 0f, 1f, 1f, false, false);
		}
		if (m_thumbnail != null)
		{
			m_thumbnail.m_pos.Set(m_pos.x + 5, m_pos.y + 5);
			m_thumbnail.draw();
		}
		if (m_id > 0)
		{
			string name;
			string text;
			if (m_opobj != null)
			{
				name = m_opobj.getName();
				text = m_opobj.getDescription();
			}
			else
			{
				DataBaseItem.ItemInfo info = DataBaseItem.searchIDInfo(m_id);
				name = info.Name;
				text = info.Description;
			}
			// Both name and description are fitted to 300 pixels wide, at 12 and 10 pixel heights.
			float size = ValteRio2DManager.getStringSafeSize_Width(name, 12, 300);
			ValteRio2DManager.drawText(name, m_pos.x + 110, m_pos.y + 10, 0, Color.white, size, 12, TextAnchor.UpperLeft);
			size = ValteRio2DManager.getStringSafeSize_Width(text, 10, 300);
			ValteRio2DManager.drawText(text, m_pos.x + 110, m_pos.y + 35, 0, Color.white, size, 10, TextAnchor.UpperLeft);
			ValteRio2DManager.drawText("持有數：" + m_num, m_pos.x + 110, m_pos.y + 85, 0, Color.white, 10, 10, TextAnchor.UpperLeft);
		}
		// 売る時は売値
		if (m_kind == (byte)detailType.SELL && (m_id > 0 || m_type == DetaileType.OP_LIST))
		{
			ValteRio2DManager.drawText(m_capital + "CAPITAL", m_pos.x + 530, m_pos.y + 85, 0, Color.yellow, 10, 10, TextAnchor.UpperRight);
		}
		if (m_button != null)
		{
			m_button.Pos.Set(m_pos.x + 420, m_pos.y + 55, 0);
			m_button.draw();
		}
		if (m_push_anim != null)
		{
			m_push_anim.Draw();
		}
	}
}
