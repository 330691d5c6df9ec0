/*
 * Full-screen wrapper that shows one CardList2 panel over a background with a back button, plus a
 * sale button when opened with START2_FADE. The subclass constructor must set m_list before init,
 * which forwards the panel's decision to this scene's callback and sets up the buttons. Each main
 * call gives input to the back button, then the sale button, then the panel. Once the panel sets
 * m_isEnd, the scene pops itself once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一覧画面（UnitList・CharaList・WarShipList・OptionPartsList）：一覧パネルを1枚、背景と戻るボタンの上に出す。
/// パネルで決めたIDをコールバックで返してから、または戻るで、この画面を抜ける。
/// 部隊画面の一覧ボタンからは販賣ボタンも出す（押すと選ぶ印、選んでまた押すと販賣画面）
/// </summary>
public abstract class CardListScene : MenuScene.MenuSubScene
{
	/// <summary>
	/// 開き方。START_FADE は編成から、START2_FADE は部隊画面の一覧ボタンから
	/// </summary>
	public enum START
	{
		START_FADE,
		START2_FADE,
		START_END,
	}

	public delegate void Callback(string id);

	protected MenuScene m_manager;
	protected START m_start;
	protected CardList2 m_list;
	private Callback m_callId = null;
	private ValteRioTouchButton m_returnbutton = new ValteRioTouchButton();
	private ValteRioTouchButton m_salebutton = new ValteRioTouchButton();
	private int m_saleType = 0;
	private string m_guide = string.Empty;
	/// <summary>
	/// Set once popScene has been requested, so later main calls do nothing and the pop is not
	/// repeated.
	/// </summary>
	private bool m_pop = false;

	protected CardListScene(MenuScene manager, START start, string guide, DefineMenu.eMenuBlock saleType = 0)
	{
		m_manager = manager;
		m_start = start;
		m_guide = guide;
		m_saleType = (int)saleType;
	}

	public void setCallBack(Callback call)
	{
		m_callId = call;
	}

	/// <summary>
	/// 部隊画面の一覧ボタン（START2_FADE）からは閲覧と販賣、編成からは選ぶ
	/// </summary>
	protected static int getCallType(START start)
	{
		// Only START2_FADE opens the panel as view-only; the other two values both select a card
		// for a slot.
		return (int)(start == START.START2_FADE ? CardList2.CALLTYPE.VIEW : CardList2.CALLTYPE.FORCE);
	}

	public override void init()
	{
		m_manager.test = m_guide;
		m_list.setCallBack(delegate(string id)
		{
			if (m_callId != null)
			{
				m_callId(id);
			}
		});
		SpriteAnimeObject icon = new SpriteAnimeObject();
		icon.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		icon.ChangeSeq(4);
		m_returnbutton.setSpriteAnime(icon, 0f, 0f, false, false);
		m_returnbutton.Width = 80f;
		m_returnbutton.Height = 80f;
		m_returnbutton.noTouchIndex = 4;
		m_returnbutton.onTouchIndex = 5;
		m_returnbutton.Pos = new Vector3(630f, 380f, 0f);
		m_returnbutton.m_touchSe = 3;
		SpriteAnimeObject sale = new SpriteAnimeObject();
		sale.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		sale.ChangeSeq(74);
		m_salebutton.setSpriteAnime(sale, 0f, 0f, false, true);
		m_salebutton.Text = "販賣";
		m_salebutton.Width = 80f;
		m_salebutton.Height = 80f;
		m_salebutton.noTouchIndex = 74;
		m_salebutton.onTouchIndex = 75;
		m_salebutton.Pos = new Vector3(630f, 180f, 0f);
		m_salebutton.m_touchSe = (int)(GameParameter.se_type.tap_yellow);
	}

	/// <summary>
	/// 販賣ボタン：印が無ければ出す。選んだカードがあれば販賣画面（配件1個は DisposalWindow）を開き、売れたら一覧を作り直す。
	/// 何も選ばずに押すと印を消す
	/// </summary>
	private void sale()
	{
		List<string> ids = m_list.m_sellList;
		// With no marks yet, a null list switches sale mode on, while an empty list (mode on,
		// nothing picked) switches it off.
		if (ids == null || ids.Count == 0)
		{
			m_list.setSell(ids == null);
		}
		else if (m_saleType == (int)DefineMenu.eMenuBlock.SALE_OP_PARTS && ids.Count == 1)
		{
			DisposalWindow window = new DisposalWindow(m_manager, DisposalWindow.TYPE.OP, new List<OpObject> { OpObject.createObject(ids[0]) }, 0);
			window.setCallBack(delegate(short index) { m_list.setSell(false); });
			m_manager.addSubScene(window);
		}
		else
		{
			BlockSale scene = new BlockSale(m_manager, m_saleType, ids);
			scene.setCallBack(delegate(byte yes_no)
			{
				// Marks are cleared only on the confirm answer; any other answer keeps the
				// selection.
				if (yes_no == DefineMenu.BLOCK_DECISION)
				{
					m_list.setSell(false);
				}
			});
			m_manager.addSubScene(scene);
		}
	}

	public override void restart()
	{
		m_manager.test = m_guide;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override void main(ValteRioInput input)
	{
		if (m_pop)
		{
			return;
		}
		// Back and sale are handled only while no detail view or sort menu is open. Otherwise the
		// panel gets the input so it can close those first.
		if (m_list.isListEnd() && (m_returnbutton.isTouchUp(input) || input.isBackKey()))
		{
			// Back ends the scene through the panel's m_isEnd flag, so it takes the pop path below
			// without calling the callback.
			m_list.m_isEnd = true;
		}
		else if (m_start == START.START2_FADE && m_list.isListEnd() && m_salebutton.isTouchUp(input))
		{
			sale();
		}
		else
		{
			m_list.main(input);
		}
		if (m_list.m_isEnd)
		{
			m_pop = true;
			m_manager.popScene(1);
		}
	}

	public override void draw()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png", 0f, 0f, 720f, 480f, 10f, ValteRio.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		m_list.draw();
		// The back and sale buttons are hidden while the panel shows a detail view or sort menu,
		// matching when main accepts them.
		if (m_list.isListEnd())
		{
			m_returnbutton.draw();
			if (m_start == START.START2_FADE)
			{
				m_salebutton.draw();
			}
		}
	}
}

/// <summary>
/// ＭＳ一覧画面。index は編成の枠（-1 は枠なし）。bool の引数は旧画面の名残りで使わない
/// </summary>
public class UnitList : CardListScene
{
	/// <summary>
	/// flag is not used; the other arguments go straight to UnitList2.create.
	/// </summary>
	public UnitList(MenuScene manager, START start, bool flag, int index, List<string> list, int offset)
		: base(manager, start, "你持有有的「機體（ＭＳ）」清單。", DefineMenu.eMenuBlock.SALE_MS)
	{
		m_list = UnitList2.create(manager, getCallType(start), list, offset, index);
	}
}

/// <summary>
/// 角色一覧画面。sub はサブシートの枠（1 戦艦、2 機体）を選ぶ時に0以外
/// </summary>
public class CharaList : CardListScene
{
	public CharaList(MenuScene manager, START start, int index, List<string> list, bool flag, int offset, int sub = 0)
		: base(manager, start, "你持有有的「角色」清單。", DefineMenu.eMenuBlock.SALE_CHARACTER)
	{
		// sub is narrowed to a byte for CharaList2.create.
		m_list = CharaList2.create(manager, getCallType(start), list, offset, index, (byte)sub);
	}
}

/// <summary>
/// 戦艦一覧画面
/// </summary>
public class WarShipList : CardListScene
{
	public WarShipList(MenuScene manager, START start, int index, List<string> list, bool flag, int offset)
		: base(manager, start, "你持有有的「戰艦」清單。", DefineMenu.eMenuBlock.SALE_SHIP)
	{
		m_list = WarShipList2.create(manager, getCallType(start), list, offset, index);
	}
}

/// <summary>
/// オプションパーツ一覧画面
/// </summary>
public class OptionPartsList : CardListScene
{
	public OptionPartsList(MenuScene manager, START start, int index, int offset)
		: base(manager, start, "你持有有的「配件（ＯＰ）」清單。", DefineMenu.eMenuBlock.SALE_OP_PARTS)
	{
		m_list = OptionPartsList2.create(manager, getCallType(start), null, offset, index);
	}
}
