// Develop, design, strengthen, super limit break, items: the screens driven frame by frame against the game-server stand-in.
using System;
using UnityEngine;
using Xunit;
using static PrilaLio.GameConnectProt;

[Collection("network")]
public class DevelopTests : Driver
{
	const int MS_A = 30000101;	// レアリティ1、Lv5 で MS_B に開発
	const int MS_B = 30000201;	// レアリティ2 : 開発費 400 × 1.5 = 600
	const int MS_C = 30000301;	// レアリティ4 : 限界突破 100%、強化費 2500 × 1.6 = 4000、限界突破完了は上限10
	const int MS_D = 30000401;	// MS_C の超限界突破の素材
	const int STORAGE = 80000201;	// ＭＳ所持数 +5
	/// <summary>
	/// Read on each use, so it is whatever MenuScene instance the booted player holds at that
	/// moment.
	/// </summary>
	MenuScene m_manager { get { return MenuScene.m_instance; } }

	public DevelopTests()
	{
		// Each Tap plays 40 frames instead of Driver's 2, so every screen gets 40 frames to answer
		// a tap before the next one.
		m_tapFrames = 40;
		// Every ticket request is answered with ticket-1, the id later expected inside the
		// design_unit request body.
		Reply("ticket", "b 1", "s ticket-1");
		DataBaseUnit.m_unitInfoList.Clear();
		DataBaseUnit.addInfo(new DataBaseUnit.UnitInfo { m_id = MS_A, m_name = "A", m_rarity = 1, m_developId1 = MS_B, m_developLv1 = 5 });
		DataBaseUnit.addInfo(new DataBaseUnit.UnitInfo { m_id = MS_B, m_name = "B", m_rarity = 2 });
		DataBaseUnit.addInfo(new DataBaseUnit.UnitInfo { m_id = MS_C, m_name = "C", m_rarity = 4 });
		DataBaseUnit.addInfo(new DataBaseUnit.UnitInfo { m_id = MS_D, m_name = "D", m_rarity = 1 });
		DataBaseItem.addInfo(new DataBaseItem.ItemInfo { ID = STORAGE, Name = "MS擴張", DisaposalPrice = 100 });
		// 強化演出のアニメは配られるパックにある
		BindPack();
		GlobalDatas.m_userdata = new UserData();
		GlobalDatas.m_userdata.m_capital = 1000;
		for (int i = 0; i < 3; i++)
		{
			// Three formations, with item ids force0 to force2 and ids 0 to 2.
			GlobalDatas.m_userdata.m_force_item_id.Add("force" + i);
			GlobalDatas.m_userdata.m_force_id.Add((byte)i);
		}
	}

	[Fact]
	public void AUnitIsDevelopedIntoItsTargetAndTheCapitalIsSpent()
	{
		UnitData unit = AddUnit("u1", MS_A, 10);
		// Success byte 1, followed by the new unit record u9 of MS_B, which takes the place of u1
		// in the unit list.
		Reply("develop_unit", "b 1", "s u9", "i " + MS_B, "h 1", "b 9", "i 0", "b 0", "b 1", "b 0", "b 0", "h 0");
		Open(new DevelopList(m_manager, DevelopList.START.FADE, 0, MSObject.createObject("u1"), null));
		Tap(670, 120);
		Tap(284, 432);
		Until(() => GlobalDatas.m_userdata.searchItemIDUnitSaveData("u9") != null);
		Assert.DoesNotContain(unit, GlobalDatas.m_userdata.m_units);
		Assert.Equal(MS_B, GlobalDatas.m_userdata.searchItemIDUnitSaveData("u9").id);
		// 1000 less the 600 develop cost leaves 400. The refusal test below sets 599, one short of
		// that cost.
		Assert.Equal(400, GlobalDatas.m_userdata.m_capital);
	}

	[Fact]
	public void TwoUnitsAreDesignedIntoTheRecipeUnitWithABlueprint()
	{
		AddUnit("u1", MS_A, 10);
		AddUnit("u4", MS_D, 1);
		GlobalDatas.m_userdata.m_design_num = 2;
		// The served design master holds a single recipe 5, MS_A plus MS_D giving MS_C, the same
		// as the local entry added below.
		Reply("get_all_master_design", "b 1", "i 1", "i 5", "i " + MS_A, "i " + MS_D, "i " + MS_C, "b 1", "b 1", "b 1");
		// MenuScene は init の後で startConnect の通信をするので、組み合わせを探す init の時にマスターがもう要る
		DataBaseDesign.clear();
		DataBaseDesign.addInfo(new DataBaseDesign.DesignInfo { m_id = 5, m_unit_id_1 = MS_A, m_unit_id_2 = MS_D, m_design_unit_id = MS_C });
		Reply("design_unit", "b 1", "s u9", "i " + MS_C, "h 1", "b 9", "i 0", "b 0", "b 1", "b 0", "b 0", "h 0");
		Open(new DesignList(m_manager, DesignList.START.FADE));
		// Thirty frames for the candidate list before its first entry is tapped.
		Frames(30);
		Tap(630, 280);		// 候補の組み合わせ、実行、確認のはい
		Tap(670, 120);
		Tap(284, 432);
		Until(() => GlobalDatas.m_userdata.searchItemIDUnitSaveData("u9") != null);
		Assert.Null(GlobalDatas.m_userdata.searchItemIDUnitSaveData("u1"));
		Assert.Null(GlobalDatas.m_userdata.searchItemIDUnitSaveData("u4"));
		// Both materials and one of the two blueprints are spent, so m_design_num drops from 2 to
		// 1.
		Assert.Equal(1, GlobalDatas.m_userdata.m_design_num);
	}

	[Fact]
	public void AFirstMaterialPickedAgainIsDesignedWithItsOwnRecipe()
	{
		AddUnit("u1", MS_A, 10);
		AddUnit("u2", MS_B, 10);
		AddUnit("u4", MS_D, 1);
		GlobalDatas.m_userdata.m_design_num = 2;
		// Two recipes share MS_D: recipe 5 pairs it with MS_A for MS_C, and recipe 6 pairs it with
		// MS_B for MS_A. Swapping the first material therefore changes the recipe.
		Reply("get_all_master_design", "b 1", "i 2", "i 5", "i " + MS_A, "i " + MS_D, "i " + MS_C, "b 1", "b 1", "b 1",
			"i 6", "i " + MS_B, "i " + MS_D, "i " + MS_A, "b 1", "b 1", "b 1");
		DataBaseDesign.clear();
		DataBaseDesign.addInfo(new DataBaseDesign.DesignInfo { m_id = 5, m_unit_id_1 = MS_A, m_unit_id_2 = MS_D, m_design_unit_id = MS_C });
		DataBaseDesign.addInfo(new DataBaseDesign.DesignInfo { m_id = 6, m_unit_id_1 = MS_B, m_unit_id_2 = MS_D, m_design_unit_id = MS_A });
		Open(new DesignList(m_manager, DesignList.START.FADE));
		Frames(30);
		Tap(630, 280);		// 候補 u1 + u4 (レシピ 5)、素材1 を u2 に選び直して決定、実行、確認のはい
		Tap(100, 262);
		Tap(72, 152);
		Tap(566, 352);
		Tap(670, 120);
		Tap(284, 432);
		Until(() => Requests().Contains("design_unit"));
		// 送るのは u2 + u4 のレシピ 6 とその完成機
		design_unit_Q q = new design_unit_Q { ticket_id = "ticket-1", design_num = 1, material_list = new[] { "u2", "u4" }, completion_id = MS_A, design_id = 6 };
		// The expected body comes from the same serializer: it is written into a 256-byte buffer,
		// then cut to the length makeRequest returns.
		byte[] body = new byte[256];
		Array.Resize(ref body, q.makeRequest(body, 0, body.Length));
		// The server adds requests from its own thread, so the list is read under its lock. The
		// body compared is the one of the first design_unit request.
		lock (m_server.Requests)
		{
			Assert.Equal(body, m_server.Bodies[m_server.Requests.IndexOf("design_unit")]);
		}
	}

	// サーバーが success 0 で断った後も画面は止まらず、もう一度実行すると確認が出る
	[Theory]
	[InlineData("develop_unit", "進行開發嗎")]
	[InlineData("design_unit", "進行設計的素材積體將會消失")]
	[InlineData("strengthening_unit", "進行強化嗎")]
	[InlineData("super_limit_break", "進行超限界突破嗎")]
	public void ARunTheServerRefusesCanBeRunAgain(string request, string question)
	{
		// Each branch serves a refusal with success 0 for the request and stores in run the taps
		// that start the action and bring up its confirmation.
		Action run;
		if (request == "develop_unit")
		{
			AddUnit("u1", MS_A, 10);
			Reply(request, "b 0", "s u9", "i " + MS_B, "h 1", "b 9", "i 0", "b 0", "b 1", "b 0", "b 0", "h 0");
			Open(new DevelopList(m_manager, DevelopList.START.FADE, 0, MSObject.createObject("u1"), null));
			run = () => Tap(670, 120);
		}
		else if (request == "design_unit")
		{
			AddUnit("u1", MS_A, 10);
			AddUnit("u4", MS_D, 1);
			GlobalDatas.m_userdata.m_design_num = 2;
			Reply("get_all_master_design", "b 1", "i 1", "i 5", "i " + MS_A, "i " + MS_D, "i " + MS_C, "b 1", "b 1", "b 1");
			DataBaseDesign.clear();
			DataBaseDesign.addInfo(new DataBaseDesign.DesignInfo { m_id = 5, m_unit_id_1 = MS_A, m_unit_id_2 = MS_D, m_design_unit_id = MS_C });
			Reply(request, "b 0", "s u9", "i " + MS_C, "h 1", "b 9", "i 0", "b 0", "b 1", "b 0", "b 0", "h 0");
			Open(new DesignList(m_manager, DesignList.START.FADE));
			Frames(30);
			Tap(630, 280);
			run = () => Tap(670, 120);
		}
		else if (request == "strengthening_unit")
		{
			LevelExpDatabase.createDataBase();
			AddUnit("u1", MS_C, 35);
			AddUnit("u2", MS_C, 1);
			GlobalDatas.m_userdata.m_capital = 5000;
			// The refusal for strengthen is the success byte alone.
			Reply(request, "b 0");
			Open(new StrengthenListMS(m_manager));
			Tap(83, 223);
			Tap(70, 130);
			Tap(565, 350);
			Tap(670, 320);
			run = () => Tap(362, 415);
		}
		else
		{
			AddUnit("u1", MS_C, 45).levelcap = 10;
			AddUnit("u3", MS_D, 1);
			GlobalDatas.m_userdata.m_capital = 5000;
			Reply("get_all_master_super_limit_break", "b 1", "i 1", "i 7", "i " + MS_C, "i 3000", "h 0", "b 6",
				"i " + MS_D, "i 0", "i 0", "i 0", "i 0", "i 0", "b 1", "b 0", "b 0", "b 0", "b 0", "b 0", "b 1", "b 0", "b 0", "b 0", "b 0", "b 0");
			Reply(request, "b 0", "b 0");
			Open(new SuperLimitBreak(m_manager));
			Tap(531, 198);
			Tap(70, 120);
			Tap(565, 350);
			run = () => { Tap(634, 80); Tap(200, 380); };
		}
		// The capital before the refused run; it must be the same at the end.
		int capital = GlobalDatas.m_userdata.m_capital;
		run();
		Tap(284, 432);
		Until(() => Requests().Contains(request));
		// Sixty frames let the refusal reach the screen before run is played a second time.
		Frames(60);
		run();
		Assert.Contains(Recorder.Texts, t => t.Replace("\n", "").Contains(question));
		Assert.Equal(capital, GlobalDatas.m_userdata.m_capital);
	}

	[Theory]
	[InlineData("force", "因為現在正在進行部隊編隊、無法進行開發。")]
	[InlineData("trade", "因為現在正在進行交換、無法進行開發")]
	[InlineData("lock", "因為現在已登錄鎖定、無法進行開發。")]
	[InlineData("level", "進行開發的等級不足夠。")]
	[InlineData("capital", "CAPITAL不足夠。")]
	public void ADevelopIsRefusedInForceInTradeLockedUnderLevelOrShortOfCapital(string why, string message)
	{
		// Level 3 is below MS_A's developLv1 of 5, so only the level case is under the limit.
		UnitData unit = AddUnit("u1", MS_A, (short)(why == "level" ? 3 : 10));
		if (why == "force") GlobalDatas.m_userdata.m_force[0][0].UnitNumber = "u1";
		if (why == "trade") unit.status = 4;
		if (why == "lock") unit.lock_flag = 1;
		if (why == "capital") GlobalDatas.m_userdata.m_capital = 599;
		// Whatever the cause, the unit object, its id and the capital must come out unchanged.
		int capital = GlobalDatas.m_userdata.m_capital;
		Open(new DevelopList(m_manager, DevelopList.START.FADE, 0, MSObject.createObject("u1"), null));
		Tap(670, 120);
		Assert.Contains(Recorder.Texts, t => t.Replace("\n", "").Contains(message));
		Assert.Same(unit, GlobalDatas.m_userdata.searchItemIDUnitSaveData("u1"));
		Assert.Equal(MS_A, unit.id);
		Assert.Equal(capital, GlobalDatas.m_userdata.m_capital);
	}

	[Fact]
	public void AStrengthenSpendsTheSameCardForExpAndALevelCapBreakAndTheLevelRisesUpToTheNewCap()
	{
		LevelExpDatabase.createDataBase();	// level_exp.bytes : Lv36 は 25200、Lv37 は 26640 EXP
		UnitData baseUnit = AddUnit("u1", MS_C, 35);
		// Starting from 25000, the strengthen adds 2500 and reaches 27500.
		baseUnit.exp = 25000;
		AddUnit("u2", MS_C, 1);
		GlobalDatas.m_userdata.m_capital = 5000;
		Open(new StrengthenListMS(m_manager));
		Tap(83, 223);		// 強化元 : 一覧の最初のカード、詳細の決定
		Tap(70, 130);
		Tap(565, 350);
		Tap(670, 320);		// 推薦素材は同じカードの u2
		Tap(362, 415);
		Tap(284, 432);
		Until(() => Recorder.Texts.Exists(t => t.StartsWith("Lv 35 >> ")));
		// 27500 EXP は Lv37 に届くが、レベル上限はレアリティ4 の 35 + 限界突破 1 = 36
		Assert.Contains("Lv 35 >> 36", Recorder.Texts);
		Assert.Null(GlobalDatas.m_userdata.searchItemIDUnitSaveData("u2"));
		Assert.Equal(27500, baseUnit.exp);
		Assert.Equal(1, baseUnit.levelcap);
		// The strengthen took 4000 of the 5000 capital.
		Assert.Equal(1000, GlobalDatas.m_userdata.m_capital);
	}

	[Fact]
	public void ASuperLimitBreakAddsTheServedLevelsToTheCapAndSpendsItsMaterials()
	{
		// Level 45 with levelcap 10 lets the run go ahead.
		UnitData baseUnit = SuperLimitBreak(45);
		// The served up_level of 2 raises levelcap from 10 to 12.
		Until(() => baseUnit.levelcap == 12);
		Assert.Null(GlobalDatas.m_userdata.searchItemIDUnitSaveData("u3"));
		// 5000 less 3000, the same figure as the i 3000 in the master record.
		Assert.Equal(2000, GlobalDatas.m_userdata.m_capital);
	}

	// 限界突破完了(10)のレアリティ4のカードを選んで実行する. レベル上限は 35 + 10 = 45 で、届いていなければ実行ボタンが効かない.
	// 素材は自動で入る. サーバーは up_level 2 を返す
	UnitData SuperLimitBreak(short level)
	{
		UnitData baseUnit = AddUnit("u1", MS_C, level);
		baseUnit.levelcap = 10;
		AddUnit("u3", MS_D, 1);
		GlobalDatas.m_userdata.m_capital = 5000;
		// One super limit break record for MS_C, with its i 3000 and MS_D among the material ids.
		Reply("get_all_master_super_limit_break", "b 1", "i 1", "i 7", "i " + MS_C, "i 3000", "h 0", "b 6",
			"i " + MS_D, "i 0", "i 0", "i 0", "i 0", "i 0", "b 1", "b 0", "b 0", "b 0", "b 0", "b 0", "b 1", "b 0", "b 0", "b 0", "b 0", "b 0");
		// Success 1, then up_level 2.
		Reply("super_limit_break", "b 1", "b 2");
		Open(new SuperLimitBreak(m_manager));
		Tap(531, 198);		// 強化元 : 一覧の最初のカード、詳細の決定
		Tap(70, 120);
		Tap(565, 350);
		Tap(634, 80);		// 実行、素材の確認、最後の確認
		Tap(200, 380);
		Tap(284, 432);
		return baseUnit;
	}

	[Fact]
	public void AnItemIsSoldForItsDisposalPrice()
	{
		// Holds three of STORAGE, so selling one at DisposalPrice 100 takes capital from 1000 to
		// 1100 and the count to 2. No disposal_item reply is written here, so the server answers
		// from its copy of the shipped replies.
		ItemData item = ItemData.createObject(STORAGE, 3);
		GlobalDatas.m_userdata.m_items.Add(item);
		Open(new DisposalWindow(m_manager, DisposalWindow.TYPE.ITEM, item, 0));
		Tap(284, 432);
		Until(() => GlobalDatas.m_userdata.m_capital == 1100);
		Assert.Equal(2, item.m_num);
	}

	[Fact]
	public void AnItemSaleTheServerRefusesClosesTheWindowAndKeepsTheItem()
	{
		ItemData item = ItemData.createObject(STORAGE, 3);
		GlobalDatas.m_userdata.m_items.Add(item);
		Reply("disposal_item", "b 0");
		Open(new ItemList(m_manager, ItemList.START.START_FADE));
		// The sale window is pushed on top of the item list, so closing it goes back to that list.
		m_manager.addSubScene(new DisposalWindow(m_manager, DisposalWindow.TYPE.ITEM, item, 0));
		Frames(20);
		Tap(284, 432);
		Until(() => Requests().Contains("disposal_item"));
		// Sixty frames for the refusal to close the window and lay out the list again.
		Frames(60);
		// 道具清單に戻る
		Assert.Contains("3／999", Recorder.Texts);
		Assert.Equal(3, item.m_num);
		Assert.Equal(1000, GlobalDatas.m_userdata.m_capital);
	}

	[Fact]
	public void AStorageItemIsUsedAndTheStorageReloaded()
	{
		GlobalDatas.m_userdata.m_items.Add(ItemData.createObject(STORAGE, 1));
		Reply("get_time", "s 2401021030");
		// Using the item reloads the storage and the user info from these replies. The 35 in the
		// get_storage_info reply is the value m_unit_storage ends with.
		Reply("get_storage_info", "b 1", "h 35", "h 3", "h 30", "h 30");
		Reply("load_user_info", "b 1", "i 1", "s 玩家", "h 1", "i 0", "i 1000", "h 40", "i 1000", "i 0", "h 0", "h 0", "h 0", "h 0",
			"i 0", "i 1", "i 0", "i 0", "b 0", "s 2401021030", "h 0", "h 0", "h 0", "i 0", "s 0", "h 0");
		Open(new ItemList(m_manager, ItemList.START.START_FADE));
		Tap(520, 170);		// 詳細の使用ボタン、確認のはい
		Tap(284, 432);
		Until(() => Recorder.Texts.Exists(t => t.StartsWith("MS清單數量已經進行擴張")));
		Assert.Equal(35, GlobalDatas.m_userdata.m_unit_storage);
	}

	// --- helpers --------------------------------------//

	UnitData AddUnit(string item, int id, short level)
	{
		// Creates a card with the given master id, level and server item id, and appends it to the
		// shared unit list.
		UnitData unit = UnitData.createObject(id, level, 0, item, 0, 0, 0);
		GlobalDatas.m_userdata.m_units.Add(unit);
		return unit;
	}

	/// <summary>
	/// Replaces the menu scenes with scene and plays ten frames. It then steps until no laid-out
	/// text starts with 讀取中, and plays ten frames more.
	/// </summary>
	void Open(MenuScene.MenuSubScene scene)
	{
		m_manager.clearAddScene(scene);
		Frames(10);
		Until(() => !Recorder.Texts.Exists(t => t.StartsWith("讀取中")));	// startConnect の通信の終わり
		Frames(10);
	}
}
