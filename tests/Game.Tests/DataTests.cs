// Data layer: master data from the served resource pack and from server records into the databases.
using System;
using System.IO;
using Xunit;

public class DataTests
{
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
		Assert.Same(DataBaseHomeBase.m_dummy, DataBaseHomeBase.getInfo(3));
		Assert.Equal("http://rule.example/", DataLoadExternal.getInfo(1).Text);
		Assert.Equal("通訊員一號", DataBaseOperator.getInfo(1).Name);
		Assert.Equal(2, DataBaseOperator.getInfo(1).m_serifList.Count);
		Assert.True(DataBaseOperator.getInfo(2).SearchCardID(0));
	}

	[Fact]
	public void ServedCharacterMasterKeepsItsFieldsThroughTheCacheButNotTheSubSkill()
	{
		DataBaseChara.clear();
		DataBaseChara.addInfo(DataBaseChara.CharaInfo.createObject(new PrilaLio.GameConnectProt.character_base_param {
			appli_item_id = 40000101, name = "測試角色［甲］", rarity = 3, short_power = 12, subskill = 2, sub_cost = 1 }));

		DataBaseChara.setDataBase(DataBaseChara.getDataBase(), 0);

		DataBaseChara.CharaInfo info = DataBaseChara.searchIDInfo(40000101);
		Assert.Equal("測試角色", info.Name);
		Assert.Equal(12, info.ShortPower);
		Assert.Equal(0, info.SubSkill);
	}
}
