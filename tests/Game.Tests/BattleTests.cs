// Battle: the weapon's attack timing, the damage hub, the special gauge, and battles played to their results (quest, continue, raid, colosseum) against the server stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading;
using Xunit;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Sharing the xUnit "network" collection keeps these tests from running in parallel with the
/// others in it, which matters because they replace process-wide state such as
/// GlobalDatas.m_userdata and the sound manager and start servers.
/// </summary>
[Collection("network")]
public class BattleTests
{
	const int PLAYER = 30000001;	// 武器の威力 20、近接武器（attack_param2 の 1）
	const int ENEMY = 30000002;	// 防御 1000、HP 1000
	const int HERO = 30000003;	// 威力 2000、命中 200（必ず当たる）、HP 5000
	const int SHIP = 20000001;	// 母艦、HP 3000
	const int ATTACK_EVENT_ANIM = 9001;	// effect/attack の弾のアニメ

	static BattleTests()
	{
		// Assets/Resources の戦闘データを、ダウンロードしたパックと同じように結合する
		string res = AppContext.BaseDirectory;
		// Walks up from the test binary's folder until a parent holds Assets/Resources; the run
		// depends on that folder existing somewhere above.
		while (!Directory.Exists(Path.Combine(res, "Assets", "Resources")))
		{
			res = Path.GetDirectoryName(res);
		}
		res = Path.Combine(res, "Assets", "Resources");
		// A fresh GUID in the pack name keeps concurrent or repeated runs from writing the same
		// temp file.
		string pack = Path.Combine(Path.GetTempPath(), "battle-tests-" + Guid.NewGuid().ToString("N") + ".cpk");
		using (ZipArchive zip = ZipFile.Open(pack, ZipArchiveMode.Create))
		{
			foreach (string dir in new[] { "database", "map" })
			{
				foreach (string f in Directory.GetFiles(Path.Combine(res, dir), "*", SearchOption.AllDirectories))
				{
					// Entry names are relative to Resources and use forward slashes on every OS,
					// e.g. a file under Resources/database becomes "database/...".
					zip.CreateEntryFromFile(f, Path.GetRelativePath(res, f).Replace('\\', '/'));
				}
			}
			// 戦闘の画面と機体の絵（コピーして使うので無いと動かない）の代わり
			foreach (string name in new[] { "menu/data/anim/battle.bytes", "menu/data/anim/btnum2.bytes", "unit/anim/30000000_a.bytes", "effect/attack/" + ATTACK_EVENT_ANIM + "_a.bytes" })
			{
				// Each of the four entries gets a placeholder with 64 sequences of one 10-long
				// frame; only the attack bullet's animation carries the "attack" user data.
				using (Stream st = zip.CreateEntry(name).Open())
				{
					// 攻撃の弾のアニメは最初のコマで "attack" を出す
					byte[] b = placeholderAnim(64, 10, name.StartsWith("effect/") ? "attack" : null);
					st.Write(b, 0, b.Length);
				}
			}
		}
		// Binding the pack before any test lets the battle code read the database, map and
		// placeholder animations as if downloaded.
		FileLoader.addBindCpk(new[] { pack });
		// The static constructor runs once per process, so these master entries are appended once
		// and never duplicated.
		DataBaseWarShip.m_warshipInfoList.Add(new DataBaseWarShip.WarShipInfo { m_id = SHIP, m_name = "S", m_rarity = 1, m_size = 1, m_hp = 3000, m_weaponPower = 20, m_defense = 1000, m_weapon_range = 1, m_weapon_effect = 1, m_deployment = 6 });
		DataBaseUnit.m_unitInfoList.Add(new DataBaseUnit.UnitInfo { m_id = PLAYER, m_name = "P", m_rarity = 1, m_size = 1, m_hp = 1000, m_weaponPower = 20, m_defense = 1000, m_weapon_range = 1, m_weapon_effect = 1 });
		DataBaseUnit.m_unitInfoList.Add(new DataBaseUnit.UnitInfo { m_id = HERO, m_name = "H", m_rarity = 1, m_size = 1, m_hp = 5000, m_weaponPower = 2000, m_weaponHit = 200, m_defense = 1000, m_weapon_range = 1, m_weapon_effect = 1 });
		DataBaseUnit.m_unitInfoList.Add(new DataBaseUnit.UnitInfo { m_id = ENEMY, m_name = "E", m_rarity = 1, m_size = 1, m_hp = 1000, m_weaponPower = 20, m_defense = 1000, m_weapon_range = 1, m_weapon_effect = 1 });
	}

	BattleScene m_scene;
	UnitManager m_units;
	BattleUnit m_player;
	BattleUnit m_enemy;

	/// 戦闘を一つ作り、味方と敵を一機ずつ置く
	void setup(float skillUp = 1.0f)
	{
		// A new sound manager for every battle, since the scene's code reads it through the static
		// field.
		ValteRioSceneManager.m_soundManager = new ValteRioSoundManager();
		// skillUp scales the gauge gain: 1.5 turns a hit's 5 into 8 in the scaling test.
		m_scene = new BattleScene(null, new BattleScene.NextParam() { m_skillUp = skillUp });
		m_units = BattleScene.getUnitManager();
		m_units.initialize(BattleScene.getObjectManager());
		BattleGameParam.loadDatas(BattleGameParam.LOAD_TYPE.NormalQuest);
		// The player unit sits at (300, 500) and the enemy at (300, 440), 60 apart, so each is in
		// range of the other.
		m_units.addUnit(MachineParameter.createObjectNormal(PLAYER, 1, false, 0, 0, -1, -1, -1, 0), 1, UnitManager.ARMY_TYPE_PLAYER, 300, 500, false, 0, 0, 0, -1, 0);
		m_units.addUnit(MachineParameter.createObjectNormal(ENEMY, 1, false, 0, 0, -1, -1, -1, 0), 1, UnitManager.ARMY_TYPE_ENEMY, 300, 440, false, 6, 0, 0, -1, 0);
		m_player = m_units.getUnitToID(UnitManager.ARMY_TYPE_PLAYER, 1);
		m_enemy = m_units.getUnitToID(UnitManager.ARMY_TYPE_ENEMY, 1);
	}

	[Fact]
	public void CloseWeaponFiresWhenItsAttackTimePassesAndLocksTheUnit()
	{
		setup();
		m_player.m_target = m_enemy;
		ObjectManager objs = new ObjectManager();
		float speed = m_player.getAttackSpeed();
		int calls = 0;
		int re = 0;
		while (re == 0 && calls < 10000)
		{
			// attack returns 0 on every call before the weapon fires; the 10000 cap stops the loop
			// if it never does.
			re = m_player.m_weapon.attack(objs);
			calls++;
		}
		// 攻撃位置 180 を速さぶんずつ越えた回に一度だけ出る。戻り値は移動と向きの固定
		Assert.Equal((int)Math.Ceiling(180 / speed), calls);
		Assert.Equal(3, re);
		Assert.Equal(1, objs.getObjectNum());
	}

	/// 攻撃時間 frames（攻撃位置はすべて 1）で、弾が最初のコマで "attack" を出す種別 type の武器を味方に持たせる
	BattleAnimetionData weapon(byte type, params int[] frames)
	{
		BattleAnimetionData data = new BattleAnimetionData();
		data.param.type = type;
		data.param.hit_num = 1;
		data.param.bullet_effect = ATTACK_EVENT_ANIM;
		foreach (int f in frames)
		{
			data.param.frame.Add(f);
			data.param.attack_pos.Add(1);
		}
		// frame and attack_pos are filled in step, one attack_pos per frame, so both lists have
		// the same length when load runs.
		data.load();
		m_player.m_target = m_enemy;
		m_enemy.m_pressure = true;	// 必ず当たる
		return data;
	}

	/// 武器の攻撃時間が来るまで attack を呼び、出た攻撃オブジェクトを frames フレーム動かす
	void fire(WeaponInterface w, int frames)
	{
		ObjectManager objs = new ObjectManager();
		// Calls attack until the first attack object appears, then updates only that manager, so
		// frames counts updates after firing.
		for (int i = 0; i < 10000 && objs.getObjectNum() == 0; i++)
		{
			w.attack(objs);
		}
		for (int i = 0; i < frames; i++)
		{
			objs.update();
		}
	}

	[Fact]
	public void FunnelWhoseBulletOpensOnAnAttackEventStrikesTheTarget()
	{
		setup();
		// One update is enough because the bullet raises its attack event on its first cell.
		fire(FunnelWeapon.createObject(weapon(6, 180), m_player, null, false), 1);
		// 最初のコマのイベントで当たり、ヒット演出がダメージを与える
		Assert.Contains(1000 - m_enemy.m_nowHP, new[] { 30, 39 });
	}

	[Fact]
	public void AreaAttackSharesItsDamageAmongItsAttackTimes()
	{
		setup();
		fire(AreaCloseWeapon.createObject(weapon(26, 90, 180), m_player, null), 2);
		// 攻撃時間が 2 つなので一撃は 30（会心 39）の半分
		Assert.Contains(1000 - m_enemy.m_nowHP, new[] { 15, 19 });
	}

	[Fact]
	public void HitTakesThePowerOverDefenceDamageOnce()
	{
		setup();
		// A single DamageObject is used twice below to show that it deals its damage only on the
		// first hit.
		DamageObject d = new DamageObject(m_player, m_enemy, 1f, null);
		d.attackHitAction(m_enemy);
		int lost = 1000 - m_enemy.m_nowHP;
		// 20 / 1000 × 1500 = 30、会心なら ×1.3
		Assert.Contains(lost, new[] { 30, 39 });
		d.attackHitAction(m_enemy);
		Assert.Equal(1000 - lost, m_enemy.m_nowHP);
	}

	[Fact]
	public void GaugeGrowsFivePerHitOnePerMissOnePerHitTakenTwoPerDodge()
	{
		setup();
		// Each hit or miss uses a new DamageObject so every call adds its own gain: 5, +1, +1, +2
		// gives 5, 6, 7, 9.
		new DamageObject(m_player, m_enemy, 1f, null).attackHitAction(m_enemy);
		Assert.Equal(5, m_scene.m_gauge);
		new DamageObject(m_player, m_enemy, 1f, null).attackMissAction(m_enemy);
		Assert.Equal(6, m_scene.m_gauge);
		new DamageObject(m_enemy, m_player, 1f, null).attackHitAction(m_player);
		Assert.Equal(7, m_scene.m_gauge);
		new DamageObject(m_enemy, m_player, 1f, null).attackMissAction(m_player);
		Assert.Equal(9, m_scene.m_gauge);
	}

	[Fact]
	public void GaugeGainIsScaledRoundedUpAndCappedAt300()
	{
		setup(1.5f);
		new DamageObject(m_player, m_enemy, 1f, null).attackHitAction(m_enemy);
		// 5 × 1.5 = 7.5 is rounded up to 8.
		Assert.Equal(8, m_scene.m_gauge);
		m_scene.m_gauge = 299;
		// 299 + 8 = 307 is capped at SPECIAL_GAUGE_MAX.
		new DamageObject(m_player, m_enemy, 1f, null).attackHitAction(m_enemy);
		Assert.Equal(BattleScene.SPECIAL_GAUGE_MAX, m_scene.m_gauge);
	}

	[Fact]
	public void KillingBlowMarksTheBreakerAndAddsTheBreakBonus()
	{
		setup();
		m_enemy.m_nowHP = 10;
		// 10 HP against a 30 or 39 hit ends at 0, not below, and the 5 for the hit plus the 20
		// break bonus reach the gauge.
		new DamageObject(m_player, m_enemy, 1f, null).attackHitAction(m_enemy);
		Assert.Equal(0, m_enemy.m_nowHP);
		Assert.Same(m_player, m_enemy.m_thisBreakUnit);
		Assert.Equal(5 + 20, m_scene.m_gauge);
	}

	[Fact]
	public void TheContinuePromptReadsItsSettingsWithoutAnError()
	{
		setup();
		user();
		// Only log lines written after this count are checked, so logs of earlier tests are
		// ignored.
		int logs = UnityEngine.Recorder.Logs.Count;
		Assert.NotNull(m_scene.createContinue(delegate { }));
		// database/BattleContinue の設定がすべて読める（XML の誤りも値の欠けも記録されない）
		Assert.DoesNotContain(UnityEngine.Recorder.Logs.GetRange(logs, UnityEngine.Recorder.Logs.Count - logs), l => l.Contains("Xml") || l.Contains("BattleContinue"));
	}

	/// 1枚絵・1コマ（長さ duration）で止まるシーケンスを seqs 本持つアニメ（SpriteAnimetion の形式）。
	/// user があればシーケンス 0 の 0 コマ目にそのユーザーデータを持つ
	static byte[] placeholderAnim(int seqs, int duration, string user = null)
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter w = new BinaryWriter(ms);
		// Section offsets follow from the writes below: the 14 header ints take 56 bytes, so with
		// seqs 64 the sections start at 56, 120, 132, 164, 176, 184 and 244, and frames = 244 + 16
		// × 64 = 1268.
		int file = 56, rect = file + 64, sprt = rect + 12, cell = sprt + 32, list = cell + 12, frame = list + 8, seq = frame + 60, frames = seq + 16 * seqs;
		// The last header value, frames + 4, points past the zero int written after the sequence
		// records, where the user data block begins.
		foreach (int n in new[] { 1, 1, 1, 1, 1, seqs, user == null ? 0 : 1, file, rect, sprt, cell, frame, seq, frames + 4 }) w.Write(n);
		w.Write(new byte[64]);
		w.Write(0); w.Write(0L);
		// 4 + 12 + 12 + 4 = 32 bytes, the gap between sprt and cell.
		w.Write(0); w.Write(new byte[12]); w.Write(0f); w.Write(1f); w.Write(1f); w.Write(-1);
		// These five ints, 20 bytes, fill the 12-byte cell and 8-byte list sections together.
		w.Write(1); w.Write(list); w.Write(list + 4); w.Write(0); w.Write(-1);
		w.Write(0); w.Write(duration);
		// With the two ints above, the 13 floats make the 60-byte frame section.
		foreach (float f in new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 1 }) w.Write(f);
		for (int i = 0; i < seqs; i++)
		{
			// Each record is 4 + 1 + 1 + 2 + 4 + 4 = 16 bytes, matching the 16 × seqs reserved for
			// sequences.
			w.Write(duration); w.Write((byte)1); w.Write((byte)0); w.Write((short)1); w.Write(1); w.Write(frames);
		}
		w.Write(0);
		if (user != null)
		{
			w.Write(0); w.Write(0);
			// The string is ASCII, zero-padded to 64 bytes; CopyTo throws for a name longer than
			// 64 bytes.
			byte[] str = new byte[64];
			System.Text.Encoding.ASCII.GetBytes(user).CopyTo(str, 0);
			w.Write(str);
		}
		return ms.ToArray();
	}

	/// <summary>
	/// Set by play for the tests to check: the user's capital change over the whole battle and the
	/// request names the server saw.
	/// </summary>
	int m_capitalGain;
	List<string> m_requests;

	/// 戦闘をサーバー（replies は名前と返答の組）付きで done まで進め、一番上の場面を返す。開始の情報パネルを閉じ、
	/// 出たコンティニューは断る（同じ所を続けて押すと「不要」と確認の「是」に当たる）。
	/// コンティニュー用アイテムがある間は、出たコンティニューでアイテムを押し、確認の「是」を押す
	MenuScene.MenuSubScene play(Func<MenuScene, BattleScene> create, Func<MenuScene.MenuSubScene, bool> done, params string[] replies)
	{
		string dir = Path.Combine(Path.GetTempPath(), "battle-quest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		File.WriteAllLines(Path.Combine(dir, "ticket.txt"), new[] { "b 1", "s ticket-0001" });
		// success, 報酬 1 件、サブ 0 件、資金 500
		File.WriteAllLines(Path.Combine(dir, "quest_end.txt"), new[] { "b 1", "b 1", "s 0", "b 1", "i 30000002", "h 1", "i 0", "i 1", "s 0", "s 報酬", "b 0", "b 0", "i 500" });
		// replies come in name/content pairs written as name.txt; an unpaired last element is
		// ignored.
		for (int i = 0; i + 1 < replies.Length; i += 2)
		{
			File.WriteAllText(Path.Combine(dir, replies[i] + ".txt"), replies[i + 1]);
		}
		int port = Driver.FreePort();
		GameServer server = new GameServer(port, dir);
		server.start();
		NetworkSetting net = new UnityEngine.GameObject("NetworkSetting").AddComponent<NetworkSetting>();
		net.serverURL = "http://127.0.0.1:" + port;
		// Awake is called by hand because no player loop runs here.
		net.Awake();
		try
		{
			// Marks the test thread as the main thread, the one that runs the queued callbacks
			// below.
			ValteRioSceneManager.mainThread = Thread.CurrentThread;
			// The font object is made only once per process and reused by later battles.
			if (ValteRioUnityFontObject.getInstance() == null)
			{
				UnityEngine.Font font = new UnityEngine.Font("Font"), font2 = new UnityEngine.Font("Font2");
				ValteRioUnityFontObject.createInstance(font, font.material.mainTexture, 32, null, font2, font2.material.mainTexture);
			}
			CautionObject.m_globalAnim.LoadFromFileResouce("FrameWork/Caution/use.bytes");
			// カメラが用意する描画（戦闘の popFunc が戻す）
			ValteRio2DManager.init();
			ValteRioSceneManager.m_soundManager = new ValteRioSoundManager();
			MenuScene manager = new MenuScene();
			BattleScene scene = create(manager);
			manager.clearAddScene(scene);
			ValteRioInput input = new ValteRioInput();
			int capital = GlobalDatas.m_userdata.m_capital;
			// The menu's private scene list is read by reflection so the loop can test the topmost
			// scene.
			List<MenuScene.MenuSubScene> scenes = (List<MenuScene.MenuSubScene>)get(manager, "m_sceneList");
			int shown = -1;
			for (int i = 0; i < 20000 && !(scenes.Count > 0 && done(scenes[scenes.Count - 1])); i++)
			{
				bool offered = get(scene, "m_continue") != null;
				bool item = offered && GlobalDatas.m_userdata.getContinueItemNum() > 0;
				// shown holds the iteration at which an item-paid continue first appeared and
				// drops back to -1 once none is offered.
				shown = !item ? -1 : shown < 0 ? i : shown;
				// With an item, presses come 20 and 80 iterations after the offer and release on
				// the next; otherwise at 60 and, while a continue is shown, on every multiple of
				// 40. E.g. an offer first seen at 100 with an item is pressed at 120 and released
				// at 121.
				int tap = item ? (i - shown == 20 || i - shown == 80 ? 0 : i - shown == 21 || i - shown == 81 ? 1 : -1)
					: i == 60 || (offered && i % 40 == 0) ? 0 : i == 61 || (offered && i % 40 == 1) ? 1 : -1;
				// The first item press lands at (395, 290), inside the first 50 iterations; later
				// presses land at (284, 432).
				input.m_touchPos = item && i - shown < 50 ? new UnityEngine.Vector2(395, 290) : new UnityEngine.Vector2(284, 432);
				input.m_state = tap == 0 ? ValteRioInput.InputTouchState.INPUT_STATE_TOUCH
					: tap == 1 ? ValteRioInput.InputTouchState.INPUT_STATE_UP : ValteRioInput.InputTouchState.INPUT_STATE_NO_TOUCH;
				manager.main(input);
				ValteRioSceneManager.CallBack[] calls;
				lock (ValteRioSceneManager.m_callBack)
				{
					// Callbacks are copied and cleared under the lock and run after it is
					// released, so one that queues another is run on the next iteration.
					calls = ValteRioSceneManager.m_callBack.ToArray();
					ValteRioSceneManager.m_callBack.Clear();
				}
				foreach (ValteRioSceneManager.CallBack call in calls) call();
				// The sleep gives the server thread time to answer between frames.
				Thread.Sleep(1);
			}
			// Measured from the start of the battle.
			m_capitalGain = GlobalDatas.m_userdata.m_capital - capital;
			// The server thread appends to Requests, so the copy is taken under its lock.
			lock (server.Requests)
			{
				m_requests = new List<string>(server.Requests);
			}
			return scenes[scenes.Count - 1];
		}
		finally
		{
			// Runs whether the battle finished or threw: the connection setting is turned off and
			// Awake rerun before the server stops and the reply folder is removed.
			net.isConnect = false;
			net.Awake();
			server.stop();
			Directory.Delete(dir, true);
		}
	}

	/// 継承元も含めた非公開メンバーの値
	static object get(object o, string name)
	{
		// DeclaredOnly at each level is how private members of base classes are found, since a
		// lookup on the derived type does not return them; a field is tried before a property.
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			System.Reflection.BindingFlags f = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;
			System.Reflection.FieldInfo field = t.GetField(name, f);
			if (field != null) return field.GetValue(o);
			System.Reflection.PropertyInfo prop = t.GetProperty(name, f);
			if (prop != null) return prop.GetValue(o);
		}
		throw new MissingMemberException(o.GetType().Name, name);
	}

	/// 利用者：部隊 0 番に HERO、6 番に母艦
	static void user(int continueItems = 0)
	{
		GlobalDatas.m_userdata = new UserData();
		GlobalDatas.m_userdata.m_force_item_id.Add("10");
		GlobalDatas.m_userdata.m_force_id.Add(0);
		// The slots take the item ids "200" and "100", the user_item_id values of the unit and
		// ship added below.
		GlobalDatas.m_userdata.m_force[0][0].UnitNumber = "200";
		GlobalDatas.m_userdata.m_force[0][6].UnitNumber = "100";
		GlobalDatas.m_userdata.m_units.Add(UnitData.createObject(new unit_save_data() { user_item_id = "200", unit_id = HERO, unit_level = 1 }));
		GlobalDatas.m_userdata.m_ships.Add(ShipData.createObject(new battle_ship_save_data() { user_item_id = "100", battle_ship_id = SHIP, battle_ship_level = 1 }));
		if (continueItems > 0)
		{
			// This item is what getContinueItemNum counts: the continue test sees it drop from 1
			// to 0.
			GlobalDatas.m_userdata.m_items.Add(ItemData.createObject(80001125, continueItems));
		}
	}

	/// 母艦と助っ人 1 機対敵 1 機のクエストを、開始の情報パネルを閉じて最後まで進め、結果を quest_end で送る
	ResultScene2.NextParam playQuest(int friend, int enemy, bool raid = false, int continueItems = 0)
	{
		user(continueItems);
		BattleScene.NextParam p = new BattleScene.NextParam();
		p.type = raid ? BattleScene.NextParam.BATTLE_STAGE_TYPE.Raid_Boss : BattleScene.NextParam.BATTLE_STAGE_TYPE.Normal_Stage;
		if (raid)
		{
			// 討伐ボスはサーバーの残り HP 1000 で出る
			p.m_battleIndex = 1;
			p.m_raidBossID = "5";
			p.m_raidbossInfo.Add(new QuestInfoObject.baseInfo() { m_level = 1, m_hp_now = 1000 });
		}
		p.m_stage = new stage_info_base_param() { id = "01001", name = "T", capital = 100, exp = 50 };
		p.m_friend = new FriendData_Quest() { m_leader_id = friend, m_leader_level = 1, m_friend_id = 7 };
		p.m_battleInfo.Add(new List<battle_base_param>() { new battle_base_param() { pos_id = "1", camp = "0", pos_x = 10, pos_y = 24 } });
		p.m_battleInfo.Add(new List<battle_base_param>() { new battle_base_param() { pos_id = "8", camp = "2", pos_x = 10, pos_y = 20 } });
		p.m_battleInfo.Add(new List<battle_base_param>() { new battle_base_param() { pos_id = "1", camp = "10", pos_x = 10, pos_y = 12, way = 6, unit_id = enemy, unit_level = 1, raid_boss_flag = (byte)(raid ? 1 : 0) } });
		p.m_present.Add(new present_data() { card_id = 30000002 });
		int capital = GlobalDatas.m_userdata.m_capital;
		// The battle is over once the capital changes, that is, after the quest_end reply has been
		// applied.
		MenuScene.MenuSubScene result = play(m => new BattleScene(m, p), s => GlobalDatas.m_userdata.m_capital != capital);
		return (ResultScene2.NextParam)get(result, "m_param");
	}

	[Fact]
	public void QuestWonIsSentAsClearedAndTheServersCapitalIsPaid()
	{
		LevelExpDatabase.createDataBase();	// level_exp.bytes : Lv2 は 40、Lv3 は 120 EXP
		// 詳細の get_friend_leader が残した助っ人。戦闘を抜けたら次の開始で取り直す
		QuestDetailsObject.m_friendList = new List<FriendData_Quest>() { new FriendData_Quest() };
		ResultScene2.NextParam r = playQuest(HERO, ENEMY);
		Assert.Equal(500, m_capitalGain);
		Assert.Equal(1, r.m_win);
		Assert.Equal(1, r.m_request.clear);
		Assert.Equal("01001", r.m_request.stage_id);
		Assert.Equal(500, r.m_info.capital);
		// 出撃した自分のカードは Lv1 の母艦だけ : MVP でステージの 50 EXP の 1.5 倍
		Assert.Equal(75, r.m_request.update_ship_array[0].battle_ship_exp);
		Assert.Equal(2, r.m_request.update_ship_array[0].battle_ship_level);
		Assert.True(r.m_force[0].unit_lv_up);
		Assert.Null(QuestDetailsObject.m_friendList);
	}

	[Fact]
	public void QuestLostIsSentUnclearedWithNoExp()
	{
		ResultScene2.NextParam r = playQuest(PLAYER, HERO);
		Assert.Equal(500, m_capitalGain);
		Assert.Equal(3, r.m_win);
		Assert.Equal(0, r.m_request.clear);
		Assert.Equal(0, r.m_info.exp);
		// With no item, every continue is declined, so no continue request is sent.
		Assert.DoesNotContain("continue", m_requests);
	}

	[Fact]
	public void AContinuePaidWithTheItemIsSentAndSpendsTheItem()
	{
		ResultScene2.NextParam r = playQuest(PLAYER, HERO, false, 1);
		// GP 0 なのでアイテムで続け、アイテムの無い 2 度目は断って負け
		Assert.Equal(new[] { "ticket", "continue", "ticket", "quest_end" }, m_requests);
		Assert.Equal(0, GlobalDatas.m_userdata.getContinueItemNum());
		Assert.Equal(3, r.m_win);
	}

	[Fact]
	public void RaidBossLostCountsNoExpOnItsResult()
	{
		ResultScene2.NextParam r = playQuest(PLAYER, HERO, true);
		// 結果の数え上げを最後まで
		for (int i = 0; i < 200; i++)
		{
			// Empty input lets the result screen finish counting before draw_capital and draw_exp
			// are read.
			MenuScene.m_instance.main(new ValteRioInput());
		}
		Assert.Equal(0, r.m_win);
		Assert.Equal(r.m_info.capital, r.draw_capital);
		Assert.Equal(0, r.draw_exp);
	}

	[Fact]
	public void RaidBossBeatenReportsTheDamageDoneAndPaysTheSpreadCapital()
	{
		ResultScene2.NextParam r = playQuest(HERO, ENEMY, true);
		Assert.Equal(1, r.m_requestRaidBoss.clear);
		// The reported damage equals the boss's 1000 HP left on the server.
		Assert.Equal(1000, r.m_requestRaidBoss.damage[0]);
		Assert.Equal("5", r.m_requestRaidBoss.raid_boss_id);
		// 資金は送った値（ステージの 100 を ±20%）
		Assert.InRange(m_capitalGain, 80, 120);
	}

	[Fact]
	public void ColosseumWonWithNoUnitLostIsSentAsPerfectAndShowsTheServedPoints()
	{
		user();
		ColiseumObject.UserInfo rival = new ColiseumObject.UserInfo() { m_id = 100009, m_name = "R" };
		rival.m_force.m_unit[0] = ENEMY;
		rival.m_force.m_unit_level[0] = 1;
		// The battle is over once the top scene is a ColisenumResult whose private connect flag is
		// set.
		MenuScene.MenuSubScene result = play(m => new BattleSceneType2(m, rival), s => s is ColisenumResult && (bool)get(s, "connect"),
			// クラスポイント 120（+20）
			"matchup_result", "b 1\nb 1\nb 0\nh 120\nh 20\ni 80\ni 300\nb 0\n",
			"get_colosseum_info", "b 1\ni 2\nh 0\ns 0\nb 1\ni 30000002\nh 1\ni 0\ni 1\ns\ns\nb 0\ns 013005\n");
		Assert.Equal(3, ((ColisenumResult.NextParam)get(result, "m_tempParam")).m_win);
		Assert.Equal(new[] { "ticket", "matchup_result" }, m_requests.GetRange(0, 2));
		Assert.Equal(120, get(result, "m_point"));
	}
}
