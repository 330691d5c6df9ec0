// Friends, trade, operator and home base: the screens against the game-server stand-in and its shipped replies.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("network")]
public class SocialTests : Driver
{
	readonly List<DataBaseOperator.OperatorInfo> m_operators = DataBaseOperator.m_operatorInfo;
	readonly List<DataBaseHomeBase.HomeBaseInfo> m_homebases = DataBaseHomeBase.m_homebaseInfo;
	readonly List<DataBaseUnit.UnitInfo> m_unitMaster = DataBaseUnit.m_unitInfoList;

	public SocialTests()
	{
		m_tapFrames = 4;
		Step();
		// the screens are pushed as the menus would push them, for a known player
		LocalSaveData.init();
		LocalSaveData.user_id = 100001;
		GlobalDatas.m_userdata = new UserData();
		GlobalDatas.m_userdata.m_userID = 100001;
		// the home has loaded the masters before these screens (the save data's level check reads them)
		DataBaseUnit.clear();
		DataBaseWarShip.m_warshipInfoList.Clear();
		DataBaseChara.clear();
		MenuScene manager = MenuScene.m_instance;
		manager.connectStart(NetworkThread.createloadMasterUnitThread(manager, false), NetworkThread.createloadMasterShipThread(manager, false),
			NetworkThread.createloadMasterCharacterThread(manager, false));
		Until(() => DataBaseChara.InfoNum() > 0);
	}

	public override void Dispose()
	{
		DataBaseOperator.m_operatorInfo = m_operators;
		DataBaseHomeBase.m_homebaseInfo = m_homebases;
		DataBaseUnit.m_unitInfoList = m_unitMaster;
		base.Dispose();
	}

	[Fact]
	public void AFriendFoundByNameIsSentARequest()
	{
		Open(new FriendNewList());
		Tap(165, 22);
		m_player.AddLine(m_player.Frame + " text 新朋友");
		Tap(356, 156);
		Tap(572, 155);
		Until(() => Texts("100003"));
		Tap(560, 169);
		Yes();
		Until(() => Texts("已經申請好友"));
		Assert.True(Requests().Contains("search_friend_name"));
		Assert.True(Requests().Contains("friend_application"));
	}

	[Fact]
	public void AFriendsRowOpensTheProfileWhichBlacklistsThem()
	{
		// the rows come from the list's chained get_friend_info, after the window is built
		Open(new FriendNewList());
		Until(() => Texts("戰友"));
		Tap(150, 150);
		Until(() => Texts("Lv12"));
		// the blacklist button takes taps once the popup has slid in and its information request is answered
		for (int i = 0; !Texts("登録請選擇[是]"); i++)
		{
			Assert.True(i < 30);
			Frames(10);
			Tap(310, 20);
		}
		Yes();
		Until(() => Texts("已經登錄黑名單"));
		Assert.True(Texts("Lv12") && Texts("5 / 30"));
		Assert.True(Requests().Contains("blacklist_entry"));
	}

	[Theory]
	[InlineData(29, true)]
	[InlineData(30, false)]
	public void ARequestIsAdmittedUnlessTheFriendListIsFull(int friends, bool admitted)
	{
		// the player and the one asking, as the server answers before the admission
		Reply("get_friend_info", "b 1", "h 2",
			"i 100001", "s 新兵", "h 5", "i 1", "b " + friends, "b 30", "i 30000101", "s", "b 0", "s", "b 0",
			"i 100004", "s 申請者", "h 8", "i 1", "b 3", "b 30", "i 30000101", "s", "b 0", "s", "b 0",
			"b 0", "s");
		Open(new FriendNewList());
		Tap(265, 22);
		Until(() => Texts("申請者"));
		Tap(560, 128);
		Yes();
		Until(() => Texts(admitted ? "好友申請已經認可" : "好友登錄數已滿"));
		Assert.Equal(admitted, Requests().Contains("friend_admission"));
	}

	[Fact]
	public void ARequestIsAdmittedAfterAnotherHasComeInAheadOfIt()
	{
		Open(new FriendNewList());
		Tap(265, 22);
		Until(() => Texts("申請者"));
		// while the list is shown, a second request (100005) comes in ahead of the shown one (100004)
		Reply("get_friend_info_list", "b 1", "h 2",
			"i 100005", "s 後來者", "h 3", "i 1", "b 1", "b 30", "i 30000101", "s", "b 0", "s", "b 0",
			"i 100004", "s 申請者", "h 8", "i 1", "b 3", "b 30", "i 30000101", "s", "b 0", "s", "b 0",
			"s 260101130000", "s 260101120000");
		Tap(560, 128);
		Yes();
		Until(() => Texts("好友申請已經認可"));
		Assert.True(Requests().Contains("friend_admission"));
	}

	[Fact]
	public void RequestsOnTheSecondSearchPageTakeTheirOwnRowsOff()
	{
		// 23 found by level, 候補01 to 候補23 (200001 to 200023): page 2 holds 候補21 to 候補23
		Search(23);
		Tap(600, 300);
		Until(() => Texts("候補21"));
		// page 2's last row 候補23 chosen and requested (the caution's yes)
		Frames(30);
		Tap(300, 390);
		Frames(40);
		Tap(630, 100);
		Frames(30);
		Tap(218, 395);
		Until(() => !Texts("候補23"));
		// the request button again as soon as the row is gone: the row above it, 候補22, is the one chosen now
		Tap(630, 100);
		Frames(30);
		Tap(218, 395);
		Until(() => Requests().FindAll(r => r == "friend_application").Count == 2);
		Frames(60);
		Assert.Equal(new[] { Application(200023), Application(200022) }, Bodies("friend_application"));
		Assert.True(Texts("候補21") && !Texts("候補22"));
		// page 1 keeps its rows
		Tap(20, 300);
		Frames(60);
		Assert.True(Texts("候補01") && Texts("候補02"));
	}

	[Fact]
	public void ARequestGoesToTheChosenRowWhileItsTicketIsSlow()
	{
		Search(3);
		Tap(630, 100);
		Frames(30);
		// the caution's yes; the server holds the ticket until the chosen row 候補01 has slid out and been taken off
		lock (m_server.Requests)
		{
			Tap(218, 395);
			Frames(60);
		}
		Until(() => Requests().Contains("friend_application"));
		Assert.Equal(Application(200001), Bodies("friend_application")[0]);
	}

	[Fact]
	public void AnAnsweredTradeIsConfirmed()
	{
		// the served trade: the friend answered the player's request (state 2 seen from the asking side)
		Open(new TradeListTop(MenuScene.m_instance));
		Until(() => Texts("收到回答"));
		Tap(100, 115);
		Tap(100, 115);
		Until(() => Texts("請決定是否成立交換"));
		Tap(670, 120);
		Until(() => Texts("成立交換嗎"));
		Frames(20);
		Tap(284, 432);	// the caution's yes, once it has slid in
		Until(() => Requests().Contains("trade_complete") && Texts("收到回答"));
	}

	[Fact]
	public void AFinishedTradeTappedLeavesTheListAnswering()
	{
		// the served trade, finished (state 3: 交換成立)
		string[] list = File.ReadAllLines(Path.Combine(m_replies, "get_trade_state_list.txt"));
		list[Array.IndexOf(list, "b 2")] = "b 3";
		Reply("get_trade_state_list", list);
		Open(new TradeListTop(MenuScene.m_instance));
		Until(() => Texts("交換成立"));
		Tap(100, 115);
		Tap(100, 115);
		Frames(30);
		// the result tab still answers; the finished trade opens nothing
		Tap(245, 22);
		Until(() => Texts("這是結束後的交換一覽"));
		Assert.False(Requests().Contains("get_trade_detail"));
	}

	[Fact]
	public void AnOwnedMsIsOfferedToAFriend()
	{
		DataBaseUnit.m_unitInfoList = new List<DataBaseUnit.UnitInfo>();
		DataBaseUnit.addInfo(DataBaseUnit.UnitInfo.createObject(new PrilaLio.GameConnectProt.unit_base_param { appli_item_id = 30000101, name = "ＭＳ甲", rarity = 1, cost = 10 }));
		GlobalDatas.m_userdata.m_units.Add(new UnitData { item_id = "101", id = 30000101, level = 1 });
		// as TradeList pushes it for the chosen friend: the MS row, the first card, its decide, then the confirmation's decide
		Open(new TradeSelect(MenuScene.m_instance, false, new FriendInfo { user_id = 100002, name = "戰友" }));
		Tap(300, 130);
		Frames(40);
		Tap(60, 150);
		Frames(30);
		Tap(565, 350);
		Until(() => Texts("向好友申請交換這個物品"));
		Frames(20);
		Tap(630, 80);
		Frames(20);
		Tap(284, 432);
		Until(() => Requests().Contains("trade"));
	}

	[Fact]
	public void ANewTradeIsRefusedAtTheDailyLimit()
	{
		Reply("get_trade_count", "b 1", "b 0", "b 3", "b 3", "b 3");
		Open(new TradeListTop(MenuScene.m_instance));
		Tap(670, 120);
		Until(() => Texts("超過１日交換申請數量上限"));
		Frames(30);
		Assert.False(Requests().Contains("get_friend_list"));
	}

	[Fact]
	public void AnOperatorOpenAtTheColonyLevelIsChosenAndSent()
	{
		DataBaseOperator.m_operatorInfo = new List<DataBaseOperator.OperatorInfo>
		{
			new DataBaseOperator.OperatorInfo { ID = 0, Lv = 1 },
			new DataBaseOperator.OperatorInfo { ID = 1, Name = "通訊員甲", Lv = 10, m_cardIdList = { 0 } },
			new DataBaseOperator.OperatorInfo { ID = 2, Name = "通訊員乙", Lv = 1, m_cardIdList = { 0 } },
		};
		GlobalDatas.m_userdata.m_colonyLevel = 5;
		LocalSaveData.operator_id = 0;
		Open(new OperatorList2());
		Until(() => Texts("通訊員乙"));
		Tap(230, 100);
		Tap(595, 408);
		Yes();
		Until(() => Texts("通訊員已經變更"));
		Assert.True(Requests().Contains("set_operator_id"));
		Assert.Equal(2, LocalSaveData.getOperator());
	}

	[Fact]
	public void AHomeBaseIsChosenAndSent()
	{
		DataBaseHomeBase.m_homebaseInfo = new List<DataBaseHomeBase.HomeBaseInfo>
		{
			new DataBaseHomeBase.HomeBaseInfo { ID = 0, Lv = 1 },
			new DataBaseHomeBase.HomeBaseInfo { ID = 1, Name = "基地一", Lv = 1 },
			new DataBaseHomeBase.HomeBaseInfo { ID = 2, Name = "基地二", Lv = 1 },
		};
		GlobalDatas.m_userdata.m_colonyLevel = 5;
		LocalSaveData.setHomebase(1);
		Open(new HomebaseListScene());
		Frames(60);
		Tap(520, 145);
		Tap(625, 408);
		Yes();
		Until(() => Texts("據點設定完成"));
		Assert.True(Requests().Contains("set_background_id"));
		Assert.Equal(2, LocalSaveData.getHomebase());
	}

	// --- helpers --------------------------------------//

	void Open(MenuScene.MenuSubScene scene)
	{
		MenuScene.m_instance.clearAddScene(scene);
		Frames(5);
		Until(() => !Texts("讀取中"));
		Frames(30);
	}

	// the friend search by level, which finds n, with its caution closed
	void Search(int n)
	{
		Found(n);
		Open(new SearchList(MenuScene.m_instance));
		Tap(630, 180);
		Until(() => Texts(n + "件"));
		Frames(30);
		Tap(294, 395);	// the caution's OK
		Frames(30);
	}

	// search_friend_level finds 候補01 … (200001 …)
	void Found(int n)
	{
		List<string> lines = new List<string> { "b 1", "h " + n };
		for (int i = 1; i <= n; i++)
		{
			lines.AddRange(new[] { "i " + (200000 + i), "s 候補" + i.ToString("00"), "h 10", "i 1", "b 2", "b 30", "i 30000101", "s", "b 0", "s", "b 0" });
		}
		Reply("search_friend_level", lines.ToArray());
	}

	// the friend request to id as the game's encoder writes it
	static byte[] Application(int id)
	{
		PrilaLio.GameConnectProt.friend_application_Q q = new PrilaLio.GameConnectProt.friend_application_Q { user_id = 100001, ticket_id = "ticket-0001", friend_id = id };
		byte[] body = new byte[256];
		Array.Resize(ref body, q.makeRequest(body, 0, body.Length));
		return body;
	}

	List<byte[]> Bodies(string name)
	{
		List<byte[]> bodies = new List<byte[]>();
		lock (m_server.Requests)
		{
			for (int i = 0; i < m_server.Requests.Count; i++)
			{
				if (m_server.Requests[i] == name)
				{
					bodies.Add(m_server.Bodies[i]);
				}
			}
		}
		return bodies;
	}

	// the yes of the popup dialog, once it has slid in
	void Yes()
	{
		Frames(30);
		Tap(280, 315);
	}

	new static bool Texts(string part)
	{
		return Recorder.Texts.Exists(t => t.Contains(part));
	}
}
