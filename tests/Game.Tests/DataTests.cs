// Data layer: master data from the served resource pack and from server records into the databases.
using System;
using System.IO;
using Xunit;

public class DataTests
{
	/// <summary>
	/// Climbs from the test binary's folder through its parents until one holds stubs/GameServer,
	/// then returns the pack path under it.
	/// </summary>
	static string PackPath()
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "stubs", "GameServer"))) {
			dir = Path.GetDirectoryName(dir);
		}
		return Path.Combine(dir, "stubs", "GameServer", "replies", "files", "1", "header_ggene_break.cpk");
	}

	[Fact]
	public void MasterDataLoadsFromTheServedPack()
	{
		FileLoader.addBindCpk(new[] { PackPath() });
		DataBaseHomeBase.create();
		DataLoadExternal.create();
		DataBaseOperator.create();

		Assert.Equal(3, DataBaseHomeBase.InfoNum());
		Assert.Equal("月面基地", DataBaseHomeBase.getInfo(2).Name);
		Assert.Equal(10, DataBaseHomeBase.getInfo(2).Lv);
		// Id 3 yields the shared m_dummy object, although InfoNum is 3.
		Assert.Same(DataBaseHomeBase.m_dummy, DataBaseHomeBase.getInfo(3));
		Assert.Equal("http://rule.example/", DataLoadExternal.getInfo(1).Text);
		Assert.Equal("通訊員一號", DataBaseOperator.getInfo(1).Name);
		Assert.Equal(2, DataBaseOperator.getInfo(1).m_serifList.Count);
		Assert.True(DataBaseOperator.getInfo(2).SearchCardID(0));
	}

	[Fact]
	public void ServedCharacterMasterKeepsItsFieldsThroughTheCacheButNotTheSubSkill()
	{
		byte[] body = GameServer.encode(new[] {
			"b 1", "i 1",
			"i 40000101", "b 1", "s 測試角色［甲］", "i 100", "b 3", "b 9", "h 12", "h 8", "h 4", "h 6", "h 10", "b 0", "b 3", "b 1", "b 2", "b 0", "h 5", "h 2", "b 1" });
		var reply = (PrilaLio.GameConnectProt.get_all_master_character_R)PrilaLio.GameConnectProt.gameConnect_get_all_master_character_Response(body, 4, body.Length);
		DataBaseChara.clear();
		for (int i = 0; i < reply.num; i++) {
			DataBaseChara.addInfo(DataBaseChara.CharaInfo.createObject(reply.character_master[i]));
		}
		Assert.Equal(2, DataBaseChara.searchIDInfo(40000101).SubSkill);

		// Writes the database out and reads it back. After this the bracketed part of the name is
		// gone, and SubSkill reads 0 although the decoded record had 2.
		DataBaseChara.setDataBase(DataBaseChara.getDataBase(), 0);

		DataBaseChara.CharaInfo info = DataBaseChara.searchIDInfo(40000101);
		Assert.Equal("測試角色", info.Name);
		Assert.Equal(12, info.ShortPower);
		Assert.Equal(5, info.AbilityId);
		Assert.Equal(0, info.SubSkill);
	}
}
