// Shop: buying GP behind the age check, the server's accounting flag and the store; EN recovery; sales; the presents box.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static PrilaLio.GameConnectProt;

[Collection("network")]
public class ShopTests : Driver
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. The fresh
	/// UserData keeps money, items, units and capital from leaking between tests through the
	/// statics. User id 100001 is the one the encoded money request below expects.
	/// </summary>
	public ShopTests()
	{
		BindPack();
		LocalSaveData.user_id = 100001;
		GlobalDatas.m_userdata = new UserData();
	}

	[Fact]
	public void APackRefusedAtTheParentCheckAsksTheServerNothing()
	{
		// A recent birth date brings up the parent dialog, and the tap at (440, 390) refuses it.
		// Waiting for get_birth_day and then 60 steps lets the dialog slide in before that tap.
		Reply("get_birth_day", "s 20150101");
		BuyFirstPack();
		Until(() => Requests().Contains("get_birth_day"));
		Steps(60);
		Tap(440, 390);
		Steps(60);
		// No is_accounting request proves the purchase stopped on the client, before the server's
		// flag was asked.
		Assert.DoesNotContain("is_accounting", Requests());
		// the GP page again, with the parent dialog closed
		Assert.Contains("關於消保法", Recorder.Texts);
		Assert.DoesNotContain(Recorder.Texts, t => t.StartsWith("未成年"));
	}

	[Fact]
	public void APurchaseTheServerDoesNotAllowStopsAtIsAccounting()
	{
		Reply("get_birth_day", "s 19800101");
		BuyFirstPack();
		Until(() => Seen("現在無法購買GP。"));
		Steps(60);
		// After the refusal, neither the login check nor money may follow.
		Assert.DoesNotContain("user_login_check", Requests());
		Assert.DoesNotContain("money", Requests());
	}

	[Fact]
	public void TheStoreCompletesNoPurchaseSoNoMoneyIsSent()
	{
		Reply("get_birth_day", "s 19800101");
		// With "b 1" the server allows the purchase, so the flow reaches the store.
		Reply("is_accounting", "b 1");
		BuyFirstPack();
		// With no PayNextPurchase queued the store finishes nothing, and the test waits for the
		// user-info reload. The 60 extra steps give a late money request time to show up before
		// the asserts.
		Until(() => Requests().Contains("load_user_info"));
		Steps(60);
		Assert.DoesNotContain("money", Requests());
		Assert.Equal(0, GlobalDatas.m_userdata.m_money);
		// the GP page again
		Assert.Contains("關於消保法", Recorder.Texts);
	}

	[Fact]
	public void APurchasePaidByTheTestIsSentWithItsReceiptAndConsumed()
	{
		Reply("get_birth_day", "s 19800101");
		Reply("is_accounting", "b 1");
		// This queues one completed store purchase whose receipt names the pack's product and
		// whose signature is "sig". It must come before the tap so the store answers with it.
		AndroidStore.PayNextPurchase("{\"productId\":\"sdggf.g.gp00110\"}", "sig");
		BuyFirstPack();
		Until(() => Requests().Contains("money"));
		// OwnedCount falling back to 0 shows the game consumed the purchase after reporting it.
		Until(() => AndroidStore.OwnedCount == 0);
		// the request as the game's encoder writes it: the pack's price, the store's receipt and signature
		money_Q q = new money_Q { user_id = 100001, ticket_id = "ticket-0001", money = 30, device = 2, receipt = "{\"productId\":\"sdggf.g.gp00110\"}", key = "sig" };
		byte[] body = new byte[256];
		// makeRequest fills the 256-byte buffer and returns the encoded length. Resizing to that
		// length lets Assert.Equal compare exactly the bytes sent.
		Array.Resize(ref body, q.makeRequest(body, 0, body.Length));
		// Holding this lock keeps Requests and Bodies in step, since an index found in one is read
		// from the other.
		lock (m_server.Requests)
		{
			Assert.Equal(body, m_server.Bodies[m_server.Requests.IndexOf("money")]);
		}
	}

	[Fact]
	public void TheConsumerLawLinkOpensTheAgreementPage()
	{
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new PointWindow2(m));
		Steps(90);
		// The count taken before the tap makes Urls[pages] the page this tap opens.
		int pages = WebViewMnagaer.Urls.Count;
		Tap(615, 398);
		Until(() => WebViewMnagaer.Urls.Count > pages);
		Assert.EndsWith("/wv/regulation/?os_type=2&p=settlement", WebViewMnagaer.Urls[pages]);
		// the page closed, one back closes the GP page
		Script(0, "web closeWebView", "back");
		Until(() => !Texts("關於消保法"));
	}

	[Fact]
	public void AnENItemIsUsedAndFillsEN()
	{
		UserData u = GlobalDatas.m_userdata;
		// Two EN items with EN at 3 of 50: using one leaves 1 item and EN at 50.
		u.m_items.Add(ItemData.createObject((int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST_MANUAL, 2));
		u.m_maxEN = 50;
		u.LoaclPoint = 3;
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new ShopWindow(m));
		Steps(10);
		// EnShortage2 goes on top of the already pushed ShopWindow. The 60 steps let it appear
		// before its use button is tapped.
		m.addGGeneObject(new EnShortage2(m));
		Steps(60);
		Tap(585, 373);
		Until(() => u.searchItemIDItemSaveData((int)GlobalDefine.ITEM_ID.ENERGY_3_MIN_QUEST_MANUAL).m_num == 1);
		Assert.Contains("use_item_one", Requests());
		Assert.Equal(u.m_maxEN, u.LoaclPoint);
	}

	[Fact]
	public void TwoMsPickedInTheForceWindowsMsListAreSoldUpToTheCapitalLimitAndTheSquadsOneIsLeft()
	{
		// Price 500 per MS, so selling two is worth 1000.
		DataBaseUnit.addInfo(DataBaseUnit.UnitInfo.createObject(new unit_base_param { appli_item_id = 30000101, name = "機", rarity = 1, disposal_price = 500 }));
		UserData u = GlobalDatas.m_userdata;
		for (int i = 1; i <= 3; i++)
		{
			u.m_units.Add(UnitData.createObject(30000101, 1, 0, i.ToString(), 0, 0, 0));
		}
		u.m_unit_storage = 30;
		// 99999800 + 1000 would be 100000800, so the credit stops at the 99999999 limit, a gain of
		// 199.
		u.m_capital = 99999800;
		// Unit "1" leads squad 0, so the tap on it picks nothing. Only units 2 and 3 are sold,
		// taking the count from 3／30 to 1／30.
		u.m_force[0][0].UnitNumber = "1";
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new ForceWindow(m));
		Steps(20);
		// ＭＳ清單, 販賣 (the marks), the squad's leader (not picked) and two cards, 販賣, 決定, yes, OK
		Tap(470, 105);
		Until(() => Texts("3／30"));
		Tap(660, 210);
		Tap(72, 152);
		Tap(182, 152);
		Tap(292, 152);
		Tap(660, 210);
		Until(() => Texts("共1000CAPITAL、以下2張ＭＳ"));
		Steps(40);
		Tap(335, 390);
		Until(() => Texts("1000CAPITAL、以下2張ＭＳ確定進行販賣嗎？99999800CAPITAL >> 99999999CAPITAL"));
		Steps(20);
		Tap(284, 432);
		Until(() => Texts("已賣出。99999999CAPITAL"));
		Steps(20);
		Tap(350, 425);
		Until(() => Texts("1／30"));
		Assert.Contains("disposal_unit", Requests());
		Assert.Equal(99999999, u.m_capital);
		Assert.Single(u.m_units);
	}

	[Fact]
	public void AnMsSaleTheServerRefusesCanBeDecidedAgain()
	{
		DataBaseUnit.addInfo(DataBaseUnit.UnitInfo.createObject(new unit_base_param { appli_item_id = 30000101, name = "機", rarity = 1, disposal_price = 500 }));
		UserData u = GlobalDatas.m_userdata;
		u.m_units.Add(UnitData.createObject(30000101, 1, 0, "1", 0, 0, 0));
		u.m_unit_storage = 30;
		u.m_capital = 1000;
		// "b 0" makes the server refuse the sale, so unit and capital must stay as set.
		Reply("disposal_unit", "b 0");
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new ForceWindow(m));
		Steps(20);
		// ＭＳ清單, 販賣, the card, 販賣, 決定, yes: refused; 決定 again asks again
		Tap(470, 105);
		Until(() => Texts("1／30"));
		Tap(660, 210);
		Tap(72, 152);
		Tap(660, 210);
		Until(() => Texts("共500CAPITAL"));
		Steps(40);
		Tap(335, 390);
		Until(() => Texts("500CAPITAL、以下1張ＭＳ確定進行販賣嗎？"));
		Steps(20);
		Tap(284, 432);
		Until(() => Requests().Contains("disposal_unit"));
		Steps(60);
		// A second 決定 after the refusal must bring back the same confirmation.
		Tap(335, 390);
		Until(() => Texts("500CAPITAL、以下1張ＭＳ確定進行販賣嗎？"));
		Assert.Single(u.m_units);
		Assert.Equal(1000, u.m_capital);
	}

	[Fact]
	public void APresentIsReceivedAndTheBoxFetchedAgain()
	{
		Reply("get_present_list", "b 1", "h 1", "s p-1", "b 6", "i 90000101", "h 0", "i 0", "i 500", "s 2014/01/01 00:00:00", "s 登入獎勵", "b 0", "i 1");
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new PresentsList(m));
		Until(() => Seen("□ 500CAPITAL"));
		Tap(620, 60);
		Steps(20);
		Tap(284, 432);
		Until(() => Requests().Contains("update_present"));
		// Two fetches: the one when the box opens and the one after update_present.
		Until(() => Requests().FindAll(r => r == "get_present_list").Count == 2);
	}

	[Fact]
	public void APresentSoldIsCreditedAsTheServerSaysAndTheBoxFetchedOnce()
	{
		DataBaseUnit.addInfo(DataBaseUnit.UnitInfo.createObject(new unit_base_param { appli_item_id = 30000001, name = "訓練機", rarity = 1, disposal_price = 100 }));
		Reply("get_present_list", "b 1", "h 1", "s p-2", "b 1", "i 30000001", "h 1", "i 0", "i 1", "s 2025/01/01 12:00:00", "s 任務報酬", "b 0", "i 1");
		Reply("disposal_present", "b 1", "i 99999999");
		// 99999950 + 100 passes the limit, so both the dialog and the server's reply give
		// 99999999.
		GlobalDatas.m_userdata.m_capital = 99999950;
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new PresentsList(m));
		Until(() => Seen("□ 訓練機"));
		// the card's row, 販賣, 決定, yes on the total capped at the limit
		Tap(50, 80);
		Until(() => Seen("■ 訓練機"));
		Tap(620, 200);
		Until(() => Seen("共100CAPITAL"));
		Steps(40);
		Tap(290, 375);
		Until(() => Seen("100CAPITAL確定進行販賣嗎？99999950CAPITAL >> 99999999CAPITAL"));
		Steps(20);
		Tap(270, 420);
		Until(() => Seen("已賣出。99999999CAPITAL"));
		Steps(20);
		Tap(350, 425);
		Until(() => Requests().FindAll(r => r == "get_present_list").Count == 2);
		// These 60 steps give a third get_present_list time to appear, so the next assert checks
		// the box was fetched only once after the sale.
		Steps(60);
		Assert.Equal(2, Requests().FindAll(r => r == "get_present_list").Count);
		Assert.Equal(99999999, GlobalDatas.m_userdata.m_capital);
	}

	[Fact]
	public void APresentSaleTheServerRefusesCanBeDecidedAgain()
	{
		DataBaseUnit.addInfo(DataBaseUnit.UnitInfo.createObject(new unit_base_param { appli_item_id = 30000001, name = "訓練機", rarity = 1, disposal_price = 100 }));
		Reply("get_present_list", "b 1", "h 1", "s p-2", "b 1", "i 30000001", "h 1", "i 0", "i 1", "s 2025/01/01 12:00:00", "s 任務報酬", "b 0", "i 1");
		// The refusal also reports 0, and capital stays 1000.
		Reply("disposal_present", "b 0", "i 0");
		GlobalDatas.m_userdata.m_capital = 1000;
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new PresentsList(m));
		Until(() => Seen("□ 訓練機"));
		// the card's row, 販賣, 決定, yes: refused; 決定 again asks again
		Tap(50, 80);
		Until(() => Seen("■ 訓練機"));
		Tap(620, 200);
		Until(() => Seen("共100CAPITAL"));
		Steps(40);
		Tap(290, 375);
		Until(() => Texts("100CAPITAL確定進行販賣嗎？"));
		Steps(20);
		Tap(270, 420);
		Until(() => Requests().Contains("disposal_present"));
		Steps(60);
		Tap(290, 375);
		Until(() => Texts("100CAPITAL確定進行販賣嗎？"));
		Assert.Equal(1000, GlobalDatas.m_userdata.m_capital);
	}

	[Fact]
	public void APresentSaleTheServerRefusesIsNotReportedSoldOnCancel()
	{
		Reply("disposal_present", "b 0", "i 0");
		// Null until BlockSale2_present calls back, so the wait below ends only on that callback.
		bool? sold = null;
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new ShopWindow(m));
		Steps(10);
		List<BlockSale2_present.BlockSale_present_data> list = new List<BlockSale2_present.BlockSale_present_data> { BlockSale2_present.BlockSale_present_data.create("p-2", 30000001, 1, 1, 100, 1) };
		m.addGGeneObject(new BlockSale2_present(list, r => sold = r));
		Steps(60);
		// 確定, yes: refused; then 取消
		Tap(475, 390);
		Until(() => Seen("100CAPITAL確定進行販賣嗎？"));
		Steps(20);
		Tap(290, 323);
		Until(() => Requests().Contains("disposal_present"));
		Steps(60);
		Tap(578, 390);
		Until(() => sold != null);
		// After a refused sale and 取消, the callback must report false, not sold.
		Assert.False(sold);
	}

	// --- helpers --------------------------------------//

	// The GP page, wait for its store check, then a tap on the first pack
	void BuyFirstPack()
	{
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new PointWindow2(m));
		Steps(90);
		// Callers register their replies before this, since the age check starts from this tap.
		Tap(120, 150);
	}
}
