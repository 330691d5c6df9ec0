// Tutorial: a new player's run from the save-data load to tutorial_end_Q and the home screen, the skip, the colosseum tutorial; against the server stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("network")]
public class TutorialTests : Driver
{
	MenuScene m_manager { get { return MenuScene.m_instance; } }

	public TutorialTests()
	{
		Reply("get_tutorial_end", "b 1", "b 0");
		Reply("resource_version_check", "b 0");		// パックは落とさない
		GlobalDatas.m_userdata = new UserData();
		BindPack();
		foreach (int id in new[] { 30000102, 30009301, 30017001, 30016703, 30016602, 30016601, 30016603, 30016604, 30000301, 30000104, 30009304 })
		{
			DataBaseUnit.addInfo(new DataBaseUnit.UnitInfo { m_id = id, m_name = "MS" + id, m_rarity = 1, m_size = 1, m_hp = 1000, m_weaponPower = 500, m_defense = 100, m_weapon_range = 1, m_weapon_effect = 1,
				m_developId1 = id == 30016601 ? 30016603 : 0, m_developLv1 = id == 30016601 ? (byte)10 : (byte)0 });
		}
		DataBaseWarShip.addInfo(new DataBaseWarShip.WarShipInfo { m_id = 20003501, m_name = "S", m_rarity = 1, m_size = 1, m_hp = 3000, m_weaponPower = 20, m_defense = 1000, m_weapon_range = 1, m_weapon_effect = 1, m_deployment = 6 });
		foreach (int id in new[] { 40013402, 40013401, 40013501, 40013602, 40013601, 40014401 })
		{
			DataBaseChara.addInfo(new DataBaseChara.CharaInfo { ID = id, Name = "C" + id });
		}
	}

	[Fact]
	public void ANewPlayerGoesThroughTheTutorialToTutorialEndAndTheHomeScreen()
	{
		StarterSave();
		m_manager.clearAddScene(new LoadSaveDataScene(m_manager, null));
		List<string> scenes = Follow(() => Requests().Contains("tutorial_end"));
		Assert.Equal(new[] { "LoadSaveDataScene", "TutorialTopWindow01", "TutorialGasha", "TutorialTopWindow02", "TutorialForceBrigade",
			"TutorialTopWindow03", "TutorialStageSelect", "TutorialStageCheck", "TutorialBattleScene", "TutorialResultScene01",
			"TutorialTopWindow04", "TutorialDevelopWindow01", "TutorialStrengthenListMS", "TutorialDevelopWindow02",
			"TutorialDelelopDevelopListTop01", "TutorialDelelopDevelopList", "TutorialDelelopDevelopListTop02",
			"TutorialDevelopWindow03", "TutorialTopWindowEnd" }, scenes);
		Assert.True(Requests().Contains("save_force"));
		Assert.True(FileLoader.isFile(GameResourcesRoot.TUTORIAL_SAVE_FILE_PATH));
		Reply("get_tutorial_end", "b 1", "b 1");
		Until(() => Requests().Contains("get_top_info") && Top() == "MainWindow");
	}

	[Fact]
	public void TheSkillGaugeTappedWhenTheTutorialBattleAsksPlaysTheCutInAndTheBattleGoesOnToItsResult()
	{
		StarterSave();
		// the starter MS always hit, so the two kills that bring the reinforcements come before the time runs out
		foreach (int id in new[] { 30000102, 30016703, 30016602 }) DataBaseUnit.searchIDInfo(id).m_weaponHit = 200;
		m_manager.clearAddScene(new LoadSaveDataScene(m_manager, null));
		Follow(() => Top() == "TutorialBattleScene");
		object battle = TopScene();
		int skills = 0;
		// besides the taps, played through before them: the leading MS dragged while the finger shows it (step 1), the field
		// when asked to scroll (step 3); the gauge's finger then gets its tap
		Follow(() =>
		{
			int step = (int)battle.GetType().GetField("m_tutorial", ANY).GetValue(battle);
			skills = Math.Max(skills, (int)battle.GetType().GetField("m_skillNum", ANY).GetValue(battle));
			if ((step == 1 || step == 3) && battle.GetType().GetField("m_navi", ANY).GetValue(battle) == null)
			{
				m_player.AddLine((m_player.Frame + 1) + (step == 1 ? " drag 240 180 240 40" : " drag 600 90 600 300"));
				for (int f = 0; f < 12; f++) m_player.Step();
			}
			return Top() == "TutorialResultScene01";
		});
		Assert.Equal(1, skills);
	}

	[Fact]
	public void WithoutTheStarterUnitsTheTutorialIsEndedAtOnceAndTheHomeScreenOpens()
	{
		m_manager.clearAddScene(new LoadSaveDataScene(m_manager, null));
		Until(() => Requests().Contains("tutorial_end"));
		Reply("get_tutorial_end", "b 1", "b 1");
		Until(() => Requests().Contains("get_top_info") && Top() == "MainWindow");
	}

	[Fact]
	public void OnANewDeviceThePacksAndMastersComeBeforeTheSaveDataSoTheTutorialStarts()
	{
		StarterSave();
		DataBaseUnit.clear();
		List<string> units = new List<string> { "b 1", "i 3" };
		foreach (int id in new[] { 30000102, 30016703, 30016602 })
		{
			units.AddRange(new[] { "i " + id, "b 0", "s MS", "i 100", "b 1", "b 9", "s W", "h 1", "h 0", "i 1", "h 100", "b 0", "i 1000", "h 500", "h 100", "h 10", "b 10", "b 1", "b 0",
				"i 0", "i 0", "i 0", "i 0", "i 0", "b 1", "i 0", "i 0", "h 0" });
		}
		Reply("get_all_master_unit", units.ToArray());
		m_manager.clearAddScene(new InformationScene(m_manager));
		Until(() => Texts("歡迎來到基地！"));
		m_player.AddLine((m_player.Frame + 10) + " back");
		Until(() => Top() == "TutorialTopWindow01" || Texts("因為檢測到異常資料"));
		Assert.Equal("TutorialTopWindow01", Top());
		Assert.True(Requests().Contains("get_all_master_unit") && Requests().Contains("resource_version_check"));
	}

	[Fact]
	public void TheColosseumTutorialEndsWithTutorialEndColosseumAndTheHomeScreen()
	{
		Reply("get_tutorial_end_colosseum", "b 1", "b 0");
		m_manager.clearAddScene(new ColiseumMain(m_manager));
		List<string> scenes = Follow(() => Top() == "MainWindow");
		Assert.Equal(new[] { "ColiseumMain", "TutorialCoMain", "TutorialMatchUpList", "TutorialMatchDetaile", "TutorialCoBattleScene",
			"TutorialCoResult", "TutorialTopWindowCo" }, scenes);
		Assert.True(Requests().Contains("tutorial_end_colosseum"));
	}

	// --- the player's taps --------------------------------------//

	// Every 38 frames: the narration gets a tap, else where the finger points, a yes/no its yes,
	// a card detail its decide, the strengthen and develop results their OK, the tutorial gacha page its close message. Returns the screens passed through.
	List<string> Follow(Func<bool> done)
	{
		List<string> scenes = new List<string>();
		DateTime limit = DateTime.UtcNow.AddSeconds(60);
		while (!done())
		{
			Assert.True(DateTime.UtcNow < limit, "stopped in " + Top() + " after " + string.Join(",", scenes) + ": " + string.Join("|", Recorder.Texts));
			string at = Aim();
			if (at == null && Top() == "TutorialStrengthenListMS") at = "565 350";		// カードの詳細の決定
			if (Recorder.Texts.Contains("是") && Recorder.Texts.Contains("不是")) at = "284 432";
			if (Recorder.Texts.Exists(s => s.StartsWith("已進行"))) at = "360 432";
			if (Top() == "TutorialGasha" && WebViewMnagaer.s_open != null) m_player.AddLine((m_player.Frame + 10) + " web closeWebView");
			m_player.AddLine((m_player.Frame + 1) + " tap " + (at ?? "360 240"));
			for (int f = 0; f < 38 && !done(); f++)
			{
				if (Top() != "-" && (scenes.Count == 0 || scenes[scenes.Count - 1] != Top())) scenes.Add(Top());
				m_player.Step();
			}
		}
		return scenes;
	}

	const System.Reflection.BindingFlags ANY = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;

	object TopScene()
	{
		return typeof(MenuScene).GetMethod("getTopScene", ANY).Invoke(m_manager, null);
	}

	string Top()
	{
		object top = TopScene();
		return top == null ? "-" : top.GetType().Name;
	}

	// A little way along the top screen's finger; null while its narration runs or without a finger.
	string Aim()
	{
		object top = TopScene();
		string at = null;
		for (Type ty = top == null ? null : top.GetType(); ty != null; ty = ty.BaseType)
		{
			foreach (var f in ty.GetFields(ANY | System.Reflection.BindingFlags.DeclaredOnly))
			{
				object v = f.GetValue(top);
				if (v is TutorialNaviObject && !((TutorialNaviObject)v).getEndCheck()) return null;
				if (v is FingerAnimObject)
				{
					ValteRio.Math.Vector3 p = (ValteRio.Math.Vector3)typeof(FingerAnimObject).GetField("m_pos", ANY).GetValue(v);
					ValteRio.Math.Vector3 n = (ValteRio.Math.Vector3)typeof(FingerAnimObject).GetField("normal", ANY).GetValue(v);
					at = F(p.x - n.x * 15 + 0.3f) + " " + F(p.y - n.y * 15 + 0.7f);
				}
			}
		}
		return at;
	}

	static string F(float v)
	{
		return v.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	// The shipped save with the starter units, ship and pilots in place of its units, ships, characters and option parts.
	void StarterSave()
	{
		List<string> lines = File.ReadAllLines(Path.Combine(ShippedReplies(), "load_save_data.txt")).ToList();
		int units = lines.FindIndex(l => l.StartsWith("# units:"));
		lines.RemoveRange(units, lines.FindIndex(l => l.StartsWith("# items:")) - units);
		List<string> lists = new List<string> { "h 3" };
		foreach (int id in new[] { 30000102, 30016703, 30016602 }) lists.AddRange(Save("u" + id, id, true));
		lists.Add("h 1");
		lists.AddRange(Save("s20003501", 20003501, true));
		lists.Add("h 4");
		foreach (int id in new[] { 40013402, 40013501, 40013602, 40014401 }) lists.AddRange(Save("c" + id, id, false));
		lists.Add("h 0");
		lines.InsertRange(units, lists);
		Reply("load_save_data", lines.ToArray());
	}

	// One saved unit, ship (with develop flag) or character (without): item id, id, level 1, lasting 9, exp, level cap, new, (develop), lock, status.
	static string[] Save(string item, int id, bool develop)
	{
		List<string> l = new List<string> { "s " + item, "i " + id, "h 1", "b 9", "i 0", "b 0", "b 0" };
		if (develop) l.Add("b 0");
		l.AddRange(new[] { "b 0", "h 0" });
		return l.ToArray();
	}
}
