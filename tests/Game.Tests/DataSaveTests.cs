// Data layer: the save data from a decoded load_save_data reply into UserData and its formations.
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Builds a load_save_data reply as typed text lines, encodes it with GameServer.encode, decodes it
/// with the protocol reader and loads its first save record into a new UserData placed in
/// GlobalDatas.m_userdata. Master entries for the unit, the ship and both pilots are registered
/// first. The asserts trace values from the player record, the unit list, the item list and the
/// formation blocks through to UserData and LocalSaveData.
/// </summary>
public class DataSaveTests
{
	// A decoded load_save_data reply: one unit led by a pilot with a support pilot, one ship, an item count.
	static readonly string[] SaveReply = {
		"b 1",
		"# player: id, name, bases level/exp/next, EN, capital, money, colosseum ticket, free/gold ticket, design num, guild, colosseum level/exp/win, gj, EN end time, fm tickets, background, operator id/item id, platinum",
		"i 7", "s 測試玩家", "h 3", "i 120", "i 500", "h 30", "i 5000", "i 0", "h 1", "h 2", "h 0", "h 0", "i 0", "i 1", "i 0", "i 0", "b 0", "s 2601011200", "h 0", "h 0", "h 2", "i 1", "s 0", "h 0",
		"h 2", "s 11", "i 30000101", "h 5", "b 9", "i 0", "b 0", "b 0", "b 0", "b 1", "h 0",
		       "s 0", "i 30000101", "h 1", "b 9", "i 0", "b 0", "b 0", "b 0", "b 0", "h 0",
		"h 1", "s 21", "i 20000101", "h 1", "b 9", "i 0", "b 0", "b 0", "b 0", "b 0", "h 0",
		"h 2", "s 31", "i 40000101", "h 1", "b 9", "i 0", "b 0", "b 0", "b 0", "h 0",
		       "s 32", "i 40000201", "h 1", "b 9", "i 0", "b 0", "b 0", "b 0", "h 0",
		"h 0",
		"b 1", "i 80001125", "h 3",
	};

	/// <summary>
	/// Returns one formation block of 35 lines: 6 unit strings, 15 pilot strings, 6 more strings,
	/// then the ship string with five empty ones, a byte and a closing string. "0" marks an empty
	/// entry.
	/// </summary>
	static string[] ForceReply(string unit, string chara, string ship, string support)
	{
		var l = new List<string>();
		for (int k = 0; k < 6; k++) l.Add("s " + (k == 0 ? unit : "0"));
		// With ForceReply("11", "31", "21", "32"), 11 is the first unit and 31 the first pilot, 32
		// is the tenth pilot (index 9), and 21 is the ship; the asserts find the ship in slot 6
		// and 32 in slot 7.
		for (int k = 0; k < 15; k++) l.Add("s " + (k == 0 ? chara : k == 9 ? support : "0"));
		for (int k = 0; k < 6; k++) l.Add("s 0");
		l.AddRange(new[] { "s " + ship, "s 0", "s 0", "s 0", "s 0", "s 0", "b 0", "s f" });
		return l.ToArray();
	}

	[Fact]
	public void SaveDataFromADecodedReplyFillsUserDataAndTheFormation()
	{
		DataBaseUnit.addInfo(DataBaseUnit.UnitInfo.createObject(new PrilaLio.GameConnectProt.unit_base_param { appli_item_id = 30000101, name = "測試機", rarity = 3, cost = 5 }));
		DataBaseWarShip.addInfo(DataBaseWarShip.WarShipInfo.createObject(new PrilaLio.GameConnectProt.ship_base_param { appli_item_id = 20000101, name = "測試艦", rarity = 3, cost = 30 }));
		DataBaseChara.addInfo(DataBaseChara.CharaInfo.createObject(new PrilaLio.GameConnectProt.character_base_param { appli_item_id = 40000101, name = "甲", rarity = 3, cost = 3 }));
		DataBaseChara.addInfo(DataBaseChara.CharaInfo.createObject(new PrilaLio.GameConnectProt.character_base_param { appli_item_id = 40000201, name = "乙", rarity = 3, cost = 3 }));
		var lines = new List<string>(SaveReply);
		lines.AddRange(ForceReply("11", "31", "21", "32"));
		// Three blocks in all: the filled one becomes formation 0, and the two empty ones follow.
		for (int i = 0; i < 2; i++) lines.AddRange(ForceReply("0", "0", "0", "0"));
		byte[] body = GameServer.encode(lines.ToArray());

		var reply = (PrilaLio.GameConnectProt.load_save_data_R)PrilaLio.GameConnectProt.gameConnect_load_save_data_Response(body, 4, body.Length);
		GlobalDatas.m_userdata = new UserData();
		GlobalDatas.m_userdata.createDataToServer(reply.save_data[0]);

		UserData user = GlobalDatas.m_userdata;
		Assert.Equal("測試玩家", user.m_userName);
		Assert.Equal(1, user.m_units.Count);				// the "0" entry is skipped
		Assert.Equal(1, user.m_units[0].lock_flag);
		// The count 3 comes from the trailing item entry.
		Assert.Equal(3, user.getContinueItemNum());
		Assert.Equal("11", user.m_force[0][0].UnitNumber);
		Assert.Equal("21", user.m_force[0][6].UnitNumber);
		Assert.Equal("32", user.m_force[0][7].CharNumber);	// support id 9 sits in slot 7
		Assert.Equal(2, LocalSaveData.homebase_id);
		// Formation 0, built from the filled block, passes the force check.
		Assert.False(user.isForceError(0));
	}
}
