/*
 * Runs the MS enhancement screen; the character screen reuses it through m_tag. The player picks a
 * base card and up to five materials through overlay lists, then pays CAPITAL to add EXP and to
 * roll for raises of the level cap. main is a state machine on bvy, and while a caution dialog is
 * open it receives all input. Confirming first fixes the result in decideResult and then sends it
 * with a ticket, or skips the send in dummy mode; only success moves on to apply, which edits the
 * local save before the animation plays. Static helpers hold the cost, EXP and cap rules that both
 * decideResult and draw use.
 */
using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// ＭＳ強化. 左の強化元に右の素材(5枠)を使い、CAPITAL を払って EXP を入れる.
/// 強化元と同じカード(限界突破モードはそれだけ)・ハロ特別カード・オプションパーツの素材は、確率でレベル上限(限界突破数)を上げる.
/// bvy : 0 開始 1 待ち 40 結果を決めて送る 99 通信待ち 50 手元に反映 51 演出
/// </summary>
public class StrengthenListMS : MenuScene.MenuSubScene
{
	/// <summary>
	/// m_materialCardId keeps this many entries, with "-1" marking an empty slot.
	/// </summary>
	public const int MATERIAL_MAX = 5;

	protected MenuScene m_manager;
	protected StrengthenList.TAG m_tag = StrengthenList.TAG.MS;
	// チュートリアルの段階 (0 はチュートリアルでない)
	protected byte m_tutorial = 0;
	// 0:限界突破(素材は強化元と同じカードだけ) 1:強化
	protected int m_mode = 0;
	// 一覧を開いていない時 true
	protected bool m_main_finger_on = true;
	/// <summary>
	/// The open overlay list; while it is set, mainButton reads no other input.
	/// </summary>
	protected StrengthenListObject m_forceList = null;
	/// <summary>
	/// Modal dialog; main sends input only to it while set, and each dialog callback clears it.
	/// </summary>
	protected CautionObject m_caution = null;

	protected ValteRioTouchButton m_basecardbutton = new ValteRioTouchButton();
	protected ValteRioTouchButton m_materialcardbutton = new ValteRioTouchButton();
	protected ValteRioTouchButton m_runbutton = new ValteRioTouchButton();
	protected ValteRioTouchButton m_choicebutton = new ValteRioTouchButton();
	protected ValteRioTouchButton m_limitbreakbutton = new ValteRioTouchButton();
	protected ValteRioTouchButton m_returnbutton = new ValteRioTouchButton();

	/// <summary>
	/// "0" means no base is chosen; most buttons stay inert until one is.
	/// </summary>
	protected string m_mainCardId = "0";
	protected List<string> m_materialCardId = new List<string>();
	protected StrengtheningAnimObject m_animObj = null;
	protected ValteRioInput m_input;

	// 今回の強化の結果 (送る前に決める)
	private int m_capital = 0;
	private int m_addExp = 0;
	private byte m_breakNum = 0;
	/// <summary>
	/// Materials captured at decision time, so the request and the local removal use the same set.
	/// </summary>
	private List<string> m_useMaterial = new List<string>();
	/// <summary>
	/// Base card state before the change, for the animation's before/after display; only the field
	/// that matches m_tag is set.
	/// </summary>
	private MSObject m_M_before;
	private CharaObject m_C_before;
	private WSObject m_W_before;

	public StrengthenListMS(MenuScene manager)
	{
		m_manager = manager;
	}

	protected bool isDummy()
	{
		return m_tag == StrengthenList.TAG.MS ? NetworkSetting.IS_DUMMY_CONNECT_UNITSTRENGTHEN : m_tag == StrengthenList.TAG.CHARA ? NetworkSetting.IS_DUMMY_CONNECT_CHARASTRENGTHEN : NetworkSetting.IS_DUMMY_CONNECT_SHIPSTRENGTHEN;
	}

	public override void init()
	{
		restart();
		// Starting at 0 delays button handling by one frame, since state 0 only moves to 1.
		bvy = 0;
		clearMaterial();
		setButton(m_basecardbutton, string.Empty, 10, 120, 147, 206);
		setButton(m_materialcardbutton, string.Empty, 195, 150, 500, 110);
		setButton(m_limitbreakbutton, "限界突破", 630, 190, 80, 80);
		setButton(m_choicebutton, "推薦素材", 630, 280, 80, 80);
		setButton(m_runbutton, "強化", 322, 375, 80, 80);
		setButton(m_returnbutton, "回去", 490, 350, 80, 80);
	}

	private void setButton(ValteRioTouchButton button, string text, float x, float y, float w, float h)
	{
		button.Width = w;
		button.Height = h;
		button.EnableTexture = true;
		// Buttons with empty text get a fully transparent image, so the card areas work as
		// invisible touch zones over what draw paints.
		button.ImageColor = new Color(0, 0, 0, text == string.Empty ? 0f : 0.5f);
		button.Text = text;
		button.Pos.Set(x, y, 0);
		button.base_x = 0;
		button.base_y = 0;
		button.m_touchSe = 4;
	}

	public override void restart()
	{
		m_manager.test = "消耗其他卡片來強化強化目標。";
	}

	private void clearMaterial()
	{
		m_materialCardId.Clear();
		for (int i = 0; i < MATERIAL_MAX; i++)
		{
			m_materialCardId.Add("-1");
		}
	}

	public List<string> getMaterial()
	{
		// Returns a new list of the filled slots only; for example, [A, -1, B, -1, -1] gives [A,
		// B].
		return m_materialCardId.FindAll(id => id != "-1");
	}

	public override void main(ValteRioInput input)
	{
		m_input = input;
		// The dialog blocks everything else, including the animation state.
		if (m_caution != null)
		{
			m_caution.main(input);
			return;
		}
		switch (bvy)
		{
		case 0:
			bvy = 1;
			break;
		case 1:
			mainButton(input);
			break;
		case 40:
			decideResult();
			// bvy is set to 99 before endSave because the dummy path inside it sets 50 at once;
			// setting 99 afterwards would overwrite that and leave the screen waiting.
			bvy = 99;
			endSave();
			break;
		case 50:
			apply();
			bvy = 51;
			break;
		case 51:
			m_animObj.main(input);
			if (m_animObj.isEnd())
			{
				m_animObj = null;
				bvy = 1;
				// The CAPITAL shown here is read after apply has taken off the cost.
				setCautionSingle(GameParameter.T("已進行強化。\n", 1f, Color.black), GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1f, Color.red), GameParameter.T("CAPITAL", 1f, Color.black));
				if (m_tutorial == 8)
				{
					m_tutorial = 9;
					m_returnbutton.m_active = true;	// チュートリアルは強化の後、戻るで TutorialDevelopWindow02 へ
				}
			}
			break;
		}
	}

	private void mainButton(ValteRioInput input)
	{
		// 一覧は閉じ終わったら離す
		if (m_forceList != null && m_forceList.isEnd())
		{
			m_forceList = null;
		}
		m_main_finger_on = m_forceList == null;
		if (m_forceList != null)
		{
			return;
		}
		// The back key is ignored in the tutorial, which can only be left through the return
		// button.
		if (m_returnbutton.isTouchUp(input) || (m_tutorial == 0 && input.isBackKey()))
		{
			if (m_tutorial != 0)
			{
				m_manager.clearAddScene(new TutorialDevelopWindow02(m_manager));
			}
			else
			{
				m_manager.popScene(1);
			}
			return;
		}
		if (m_basecardbutton.isTouchUp(input))
		{
			openList(0);
			return;
		}
		if (m_limitbreakbutton.isTouchUp(input))
		{
			// Switching mode empties the slots, because limit-break mode accepts only copies of
			// the base card.
			m_mode = m_mode == 0 ? 1 : 0;
			m_limitbreakbutton.Text = m_mode == 0 ? "限界突破" : "強化";
			clearMaterial();
			return;
		}
		// Without a base card, only return, base selection and the mode switch respond.
		if (m_mainCardId == "0")
		{
			return;
		}
		if (m_materialcardbutton.isTouchUp(input))
		{
			openList(1);
			return;
		}
		if (m_choicebutton.isTouchUp(input))
		{
			recommend();
			if (m_tutorial == 5)
			{
				m_tutorial = 6;
			}
			return;
		}
		// Running needs at least one filled slot.
		if (m_runbutton.isTouchUp(input) && getMaterial().Count > 0)
		{
			run();
		}
	}

	/// <summary>
	/// 一覧を開く. cardType 0 は強化元、1 は素材
	/// </summary>
	private void openList(byte cardType)
	{
		// These statics must be set before the overlay is built, because the list reads them when
		// it builds its entries.
		StrengthenList.m_mainCardId = m_mainCardId;
		StrengthenList.m_limitBreakId = m_mode == 0 && m_mainCardId != "0" ? StrengthenList.getID(m_tag, m_mainCardId) : 0;
		// The base list gets only the filled materials so it can dim them; the material list gets
		// all five slots, "-1" included, as its slot layout.
		List<string> select = cardType == 0 ? getMaterial() : m_materialCardId;
		StrengthenListObject_overlap overlap = new StrengthenListObject_overlap(m_manager, true, cardType, m_tag, select, m_tutorial, true);
		overlap.obj.setCBBaseCard(delegate(string id)
		{
			// A new base drops the materials chosen for the previous one.
			m_mainCardId = id;
			clearMaterial();
			if (m_tutorial == 3)
			{
				m_tutorial = 4;
			}
		});
		overlap.obj.setCBMaterialCard(delegate(List<string> list)
		{
			// The list returns its own copy with the same slot count, so the slots keep their
			// shape.
			m_materialCardId = list;
		});
		m_forceList = overlap.obj;
		MenuScene.m_instance.addGGeneObject(overlap);
	}

	/// <summary>
	/// 空いている枠を、選べる素材のレアリティ・レベルの低い順に埋める. 限界突破モードは強化元と同じカードだけ
	/// </summary>
	public void recommend()
	{
		// In limit-break mode, only cards with the base's master id are candidates; 0 turns the
		// filter off.
		int limitId = m_mode == 0 ? StrengthenList.getID(m_tag, m_mainCardId) : 0;
		// Cards already in a slot are skipped, so pressing recommend twice never adds the same
		// card twice.
		List<string> list = StrengthenList.getItemIds(m_tag).FindAll(id => isMaterial(id) && !m_materialCardId.Contains(id) && (limitId == 0 || StrengthenList.getID(m_tag, id) == limitId));
		list.Sort(delegate(string x, string y)
		{
			// Sorts by rarity and then by level, lowest first; for example, (R1, Lv5) comes before
			// (R1, Lv9), which comes before (R2, Lv1).
			int r = StrengthenList.getRarity(m_tag, x).CompareTo(StrengthenList.getRarity(m_tag, y));
			return r != 0 ? r : StrengthenList.getLevel(m_tag, x).CompareTo(StrengthenList.getLevel(m_tag, y));
		});
		for (int i = 0; i < m_materialCardId.Count && list.Count > 0; i++)
		{
			if (m_materialCardId[i] == "-1")
			{
				// Slots are filled left to right from the front of the sorted list, and filled
				// slots are kept.
				m_materialCardId[i] = list[0];
				list.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// 素材にできるか : 強化元でない、ロック・編成・交換などに出していない
	/// </summary>
	private bool isMaterial(string item_id)
	{
		return item_id != m_mainCardId && !StrengthenList.isLock(m_tag, item_id) && !GlobalDatas.m_userdata.forceCheck(item_id, -1) && !GameParameter.isItemStatus((int)m_tag, item_id);
	}

	/// <summary>
	/// CAPITAL を確かめてから確認を出す. はいで結果を決めて送る
	/// </summary>
	private void run()
	{
		// The cost depends on the base card's rarity and the number of filled slots.
		m_capital = getCapital(StrengthenList.getRarity(m_tag, m_mainCardId), getMaterial().Count);
		// The cost is checked before the dialog, so a shortfall never reaches the yes/no step.
		if (GlobalDatas.m_userdata.m_capital - m_capital < 0)
		{
			setCautionSingle(GameParameter.T("CAPITAL不足夠。", 1f, Color.black));
			return;
		}
		m_caution = CautionObject.createYesNoObject(delegate()
		{
			m_caution = null;
			// Yes moves to state 40, where the result is fixed and sent on the next main.
			bvy = 40;
			if (m_tutorial == 7)
			{
				m_tutorial = 8;
			}
		}, delegate()
		{
			m_caution = null;
		},
		GameParameter.T("已經選擇素材會消失。", 1f, Color.red),
		GameParameter.T("\n進行強化嗎？", 1f, Color.black),
		GameParameter.T("\n持有CAPITAL：", 1f, Color.black),
		GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1f, Color.blue),
		GameParameter.T(" >> ", 1f, Color.black),
		GameParameter.T((GlobalDatas.m_userdata.m_capital - m_capital).ToString(), 1f, Color.red));
	}

	private void setCautionSingle(params ValteRioFontSystem.ValteRioStringData[] text)
	{
		m_caution = CautionObject.createCheckBoxObject(delegate()
		{
			m_caution = null;
		}, text);
	}

	//----- 強化の決まり -----

	/// <summary>
	/// 強化費用 : 素材1枚ごとに、強化元のレアリティの基礎ポイント × 強化補正
	/// </summary>
	public static int getCapital(byte rarity, int num)
	{
		// The product is truncated to int before the multiplication by the count; if the point
		// were 100 and the correction 1.5, three materials would cost 3 * 150 = 450.
		return num * (int)(GameParameter.getRarityPoint(rarity) * GameParameter.getRarityCorrection_strengthen(rarity));
	}

	/// <summary>
	/// 素材1枚の EXP : オプションパーツはその EXP、ハロ特別カードは haloExp、他はレアリティの基礎ポイント
	/// </summary>
	public static int getMaterialExp(StrengthenList.TAG tag, string item_id)
	{
		// Option parts are recognised by their item_id being in the option save list, so they are
		// checked before the card lookup.
		if (GlobalDatas.m_userdata.searchItemIDOpSaveData(item_id) != null)
		{
			return OpObject.createObject(item_id).getExp();
		}
		int id = StrengthenList.getID(tag, item_id);
		byte rarity = StrengthenList.getRarity(tag, item_id);
		return GameParameter.haloCheck(id) ? GameParameter.haloExp(id, rarity) : GameParameter.getRarityPoint(rarity);
	}

	/// <summary>
	/// 素材1枚でレベル上限が上がる確率(%) : 強化元と同じカードは限界突破成功確率(type はカードの種類 0:MS 1:角色 2:戦艦)、
	/// ハロ特別カードは haloLimitBreak、オプションパーツはその限界突破値. 他は 0
	/// </summary>
	public static float getBreakProbability(StrengthenList.TAG tag, string base_item_id, string item_id)
	{
		if (GlobalDatas.m_userdata.searchItemIDOpSaveData(item_id) != null)
		{
			return OpObject.createObject(item_id).getLimitbreak();
		}
		int id = StrengthenList.getID(tag, item_id);
		// Copies of the base card use the base card's rarity, not the material's own.
		if (id == StrengthenList.getID(tag, base_item_id))
		{
			return GameParameter.getLimitBreakProbability(StrengthenList.getRarity(tag, base_item_id), (byte)tag);
		}
		return GameParameter.haloLimitBreak(id, StrengthenList.getRarity(tag, item_id));
	}

	/// <summary>
	/// EXP と上がるレベル上限を決める. レベル上限は限界突破完了(状態2)の数までしか上がらない
	/// </summary>
	private void decideResult()
	{
		m_useMaterial = getMaterial();
		m_addExp = 0;
		m_breakNum = 0;
		byte rarity = StrengthenList.getRarity(m_tag, m_mainCardId);
		byte levelcap = StrengthenList.getLevelcap(m_tag, m_mainCardId);
		int max = GameParameter.getLimitBreakMax(rarity, 0);
		foreach (string id in m_useMaterial)
		{
			m_addExp += getMaterialExp(m_tag, id);
			// The check against the rarity's maximum comes first, so once levelcap plus the raises
			// so far reaches it, no more rolls are made. For example, with levelcap 3 and a
			// maximum of 4, the first successful roll stops the rest, and later materials add only
			// EXP.
			if (levelcap + m_breakNum < max && GameParameter.getRandum(100) + 1 <= getBreakProbability(m_tag, m_mainCardId, id))
			{
				m_breakNum++;
			}
		}
		// Taken before apply changes the save, to give the animation its before state.
		m_M_before = m_tag == StrengthenList.TAG.MS ? MSObject.createObject(m_mainCardId) : null;
		m_C_before = m_tag == StrengthenList.TAG.CHARA ? CharaObject.createObject(m_mainCardId) : null;
		m_W_before = m_tag == StrengthenList.TAG.WS ? WSObject.createObject(m_mainCardId) : null;
	}

	/// <summary>
	/// 手元の保存データに反映する : 強化元のレベル上限と EXP (レベルは EXP で上がる)、素材を消す、CAPITAL を引く. そして演出
	/// </summary>
	private void apply()
	{
		if (m_tag == StrengthenList.TAG.MS)
		{
			UnitData save = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_mainCardId);
			// Only the cap is added here; the new EXP goes through setNowExp.
			save.levelcap += m_breakNum;
			MSObject.createObject(m_mainCardId).setNowExp(m_addExp);
		}
		else if (m_tag == StrengthenList.TAG.CHARA)
		{
			CharData save = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_mainCardId);
			save.levelcap += m_breakNum;
			CharaObject.createObject(m_mainCardId).setNowExp(m_addExp);
		}
		else
		{
			ShipData save = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_mainCardId);
			save.levelcap += m_breakNum;
			WSObject.createObject(m_mainCardId).setNowExp(m_addExp);
		}
		// Master ids for the animation; an option part contributes its own id.
		List<int> ids = new List<int>();
		foreach (string id in m_useMaterial)
		{
			OpData op = GlobalDatas.m_userdata.searchItemIDOpSaveData(id);
			if (op != null)
			{
				ids.Add(op.id);
				GlobalDatas.m_userdata.m_ops.Remove(op);
				continue;
			}
			ids.Add(StrengthenList.getID(m_tag, id));
			if (m_tag == StrengthenList.TAG.MS)
			{
				// Each card is unlocked before its save entry is removed from the owned list.
				GlobalDatas.m_userdata.lock_release_ms(id);
				GlobalDatas.m_userdata.m_units.Remove(GlobalDatas.m_userdata.searchItemIDUnitSaveData(id));
			}
			else if (m_tag == StrengthenList.TAG.CHARA)
			{
				GlobalDatas.m_userdata.lock_release_char(id);
				GlobalDatas.m_userdata.m_chars.Remove(GlobalDatas.m_userdata.searchItemIDCharaSaveData(id));
			}
			else
			{
				GlobalDatas.m_userdata.lock_release_ship(id);
				GlobalDatas.m_userdata.m_ships.Remove(GlobalDatas.m_userdata.searchItemIDShipSaveData(id));
			}
		}
		// Local CAPITAL goes down only here, after the server accepted the change or in dummy
		// mode.
		GlobalDatas.m_userdata.m_capital -= m_capital;
		clearMaterial();
		// 演出は素材8枚まで
		int[] anim_ids = ids.GetRange(0, Mathf.Min(ids.Count, 8)).ToArray();
		if (m_tag == StrengthenList.TAG.MS)
		{
			m_animObj = new StrengtheningAnimObject(m_M_before, MSObject.createObject(m_mainCardId), anim_ids);
		}
		else if (m_tag == StrengthenList.TAG.CHARA)
		{
			m_animObj = new StrengtheningAnimObject(m_C_before, CharaObject.createObject(m_mainCardId), anim_ids);
		}
		else
		{
			m_animObj = new StrengtheningAnimObject(m_W_before, WSObject.createObject(m_mainCardId), anim_ids);
		}
		m_animObj.m_addExp = m_addExp;
	}

	/// <summary>
	/// ダミーはそのまま反映へ. 他はチケットを取ってから強化を送る. 失敗は待ちに戻る
	/// </summary>
	private void endSave()
	{
		if (isDummy())
		{
			// Dummy mode skips the network and goes straight to applying.
			bvy = 50;
			LocalSaveData.deleteTicketID();
			return;
		}
		// The ticket thread runs alongside the send; if it fails, the screen returns to button
		// input.
		m_manager.connectStart(
			LocalSaveData.createGetTicketThread(m_manager, false, delegate()
			{
				bvy = 1;
			}),
			createStrengthenThread());
	}

	/// <summary>
	/// 強化の送信. 強化元は EXP とレベル上限を足し、その EXP で上がるレベルにした保存データで送る
	/// </summary>
	private NetworkThreadObject createStrengthenThread()
	{
		// The material list, user id and cost are copied here when the thread is created.
		string[] list = m_useMaterial.ToArray();
		int user_id = (int)GlobalDatas.m_userdata.m_userID;
		int capital = m_capital;
		return new NetworkThreadObject(
			delegate()
			{
				PrilaLio.GameConnect.GssProtocolBase q;
				if (m_tag == StrengthenList.TAG.MS)
				{
					strengthening_unit_Q qdata = new strengthening_unit_Q();
					qdata.unit_data[0] = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_mainCardId).getServerData();
					qdata.unit_data[0].unit_exp += m_addExp;
					qdata.unit_data[0].level_cap += m_breakNum;
					// The request carries the base with EXP and cap already raised, and a level
					// recomputed from the new EXP, limited by the level limit for the rarity and
					// the new cap.
					qdata.unit_data[0].unit_level = LevelExpDatabase.getLevel(qdata.unit_data[0].unit_level, qdata.unit_data[0].unit_exp, GameParameter.getLimitLevel(StrengthenList.getRarity(m_tag, m_mainCardId), qdata.unit_data[0].level_cap));
					qdata.user_id = user_id;
					qdata.ticket_id = LocalSaveData.getTicketID();
					qdata.num = list.Length;
					qdata.material_list = list;
					qdata.capital = capital;
					qdata.break_num = m_breakNum;
					q = qdata;
				}
				else if (m_tag == StrengthenList.TAG.CHARA)
				{
					strengthening_character_Q qdata = new strengthening_character_Q();
					qdata.character_data[0] = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_mainCardId).getServerData();
					qdata.character_data[0].character_exp += m_addExp;
					qdata.character_data[0].level_cap += m_breakNum;
					qdata.character_data[0].character_level = LevelExpDatabase.getLevel(qdata.character_data[0].character_level, qdata.character_data[0].character_exp, GameParameter.getLimitLevel(StrengthenList.getRarity(m_tag, m_mainCardId), qdata.character_data[0].level_cap));
					qdata.user_id = user_id;
					qdata.ticket_id = LocalSaveData.getTicketID();
					qdata.num = list.Length;
					qdata.material_list = list;
					qdata.capital = capital;
					qdata.break_num = m_breakNum;
					q = qdata;
				}
				else
				{
					strengthening_ship_Q qdata = new strengthening_ship_Q();
					qdata.ship_data[0] = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_mainCardId).getServerData();
					qdata.ship_data[0].battle_ship_exp += m_addExp;
					qdata.ship_data[0].level_cap += m_breakNum;
					qdata.ship_data[0].battle_ship_level = LevelExpDatabase.getLevel(qdata.ship_data[0].battle_ship_level, qdata.ship_data[0].battle_ship_exp, GameParameter.getLimitLevel(StrengthenList.getRarity(m_tag, m_mainCardId), qdata.ship_data[0].level_cap));
					qdata.user_id = user_id;
					qdata.ticket_id = LocalSaveData.getTicketID();
					qdata.num = list.Length;
					qdata.material_list = list;
					qdata.capital = capital;
					qdata.break_num = m_breakNum;
					q = qdata;
				}
				return q;
			},
			m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
			{
				// Any response first returns to button input; only success 1 moves on to apply, so
				// a refused request leaves local data unchanged.
				bvy = 1;
				if (r == null)
				{
					return;
				}
				// Reads the success field from whichever of the three response types came back.
				byte success = r is strengthening_unit_R ? ((strengthening_unit_R)r).success : r is strengthening_character_R ? ((strengthening_character_R)r).success : ((strengthening_ship_R)r).success;
				if (success == 1)
				{
					LocalSaveData.deleteTicketID();
					bvy = 50;
				}
			}),
			m_manager.createErrorCall(delegate()
			{
				bvy = 1;
			}), false, 200, 0, true, string.Empty);
	}


	public override void draw()
	{
		// During the animation, nothing else on the screen is drawn.
		if (m_animObj != null)
		{
			m_animObj.draw();
			return;
		}
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_kaihatsu_sekkei.png", 0, 0, 720, 480, 10f, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		drawText("持有CAPITAL：", 400, 24, TextAnchor.MiddleLeft);
		drawText(GlobalDatas.m_userdata.m_capital.ToString(), 700, 24, TextAnchor.MiddleRight);
		drawText(m_mode == 0 ? "限界突破" : "強化", 20, 90, TextAnchor.MiddleLeft);
		if (m_mainCardId == "0")
		{
			drawText("請選擇強化目標", 83, 223, TextAnchor.MiddleCenter);
		}
		else
		{
			ValteRio2DManager.drawSprite(GameParameter.getCordPath(StrengthenList.getID(m_tag, m_mainCardId)), 10, 120, 157, 326, 0f, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
			drawText("Lv." + StrengthenList.getLevel(m_tag, m_mainCardId), 20, 340, TextAnchor.MiddleLeft);
			List<string> list = getMaterial();
			drawText("CAPITAL：" + getCapital(StrengthenList.getRarity(m_tag, m_mainCardId), list.Count), 690, 449, TextAnchor.MiddleRight);
		}
		for (int i = 0; i < m_materialCardId.Count; i++)
		{
			string id = m_materialCardId[i];
			bool op = id != "-1" && GlobalDatas.m_userdata.searchItemIDOpSaveData(id) != null;
			// An empty slot shows the thumbnail for master id 0 of the current tag.
			string path = id == "-1" ? StrengthenList.getThumbnailPath(m_tag, 0) : op ? GameParameter.createOptionPartThumbnailPath(OpObject.createObject(id).getID(), false) : StrengthenList.getThumbnailPath(m_tag, StrengthenList.getID(m_tag, id));
			// Slot i is drawn from x = 200 + 100 * i, so the five slots span x 200 to 695.
			ValteRio2DManager.drawSprite(path, 200 + 100 * i, 160, 295 + 100 * i, 255, 0f, ValteRio.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		}
		m_basecardbutton.draw();
		m_materialcardbutton.draw();
		m_limitbreakbutton.draw();
		m_choicebutton.draw();
		m_runbutton.draw();
		m_returnbutton.draw();
		if (m_caution != null)
		{
			m_caution.draw();
		}
	}

	private void drawText(string text, float x, float y, TextAnchor anchor)
	{
		// Draws a black copy 2 units down and to the right first, as a shadow behind the white
		// text.
		ValteRio2DManager.drawText(text, x + 2, y + 2, 0, Color.black, 12, 12, anchor);
		ValteRio2DManager.drawText(text, x, y, 0, Color.white, 12, 12, anchor);
	}

	public override bool isDrawEN()
	{
		return false;
	}
}
