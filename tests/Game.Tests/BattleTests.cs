// Battle: the weapon's attack timing, the damage hub and the special gauge, through a BattleScene and its UnitManager.
using System;
using System.IO;
using System.IO.Compression;
using Xunit;

[Collection("battle")]
public class BattleTests
{
	const int PLAYER = 30000001;	// 武器の威力 20、近接武器（attack_param2 の 1）
	const int ENEMY = 30000002;	// 防御 1000、HP 1000

	static BattleTests()
	{
		// Assets/Resources の戦闘データを、ダウンロードしたパックと同じように結合する
		string res = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(res, "Assets", "Resources")))
		{
			res = Path.GetDirectoryName(res);
		}
		res = Path.Combine(res, "Assets", "Resources");
		string pack = Path.Combine(Path.GetTempPath(), "battle-tests-" + Guid.NewGuid().ToString("N") + ".cpk");
		using (ZipArchive zip = ZipFile.Open(pack, ZipArchiveMode.Create))
		{
			foreach (string dir in new[] { "database", "map" })
			{
				foreach (string f in Directory.GetFiles(Path.Combine(res, dir), "*", SearchOption.AllDirectories))
				{
					zip.CreateEntryFromFile(f, Path.GetRelativePath(res, f).Replace('\\', '/'));
				}
			}
		}
		FileLoader.addBindCpk(new[] { pack });
		DataBaseUnit.m_unitInfoList.Add(new DataBaseUnit.UnitInfo { m_id = PLAYER, m_name = "P", m_rarity = 1, m_size = 1, m_hp = 1000, m_weaponPower = 20, m_defense = 1000, m_weapon_range = 1, m_weapon_effect = 1 });
		DataBaseUnit.m_unitInfoList.Add(new DataBaseUnit.UnitInfo { m_id = ENEMY, m_name = "E", m_rarity = 1, m_size = 1, m_hp = 1000, m_weaponPower = 20, m_defense = 1000, m_weapon_range = 1, m_weapon_effect = 1 });
	}

	BattleScene m_scene;
	UnitManager m_units;
	BattleUnit m_player;
	BattleUnit m_enemy;

	/// 戦闘を一つ作り、味方と敵を一機ずつ置く
	void setup(float skillUp = 1.0f)
	{
		ValteRioSceneManager.m_soundManager = new ValteRioSoundManager();
		m_scene = new BattleScene(null, new BattleScene.NextParam() { m_skillUp = skillUp });
		m_units = BattleScene.getUnitManager();
		m_units.initialize(BattleScene.getObjectManager());
		BattleGameParam.loadDatas(BattleGameParam.LOAD_TYPE.NormalQuest);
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
			re = m_player.m_weapon.attack(objs);
			calls++;
		}
		// 攻撃位置 180 を速さぶんずつ越えた回に一度だけ出る。戻り値は移動と向きの固定
		Assert.Equal((int)Math.Ceiling(180 / speed), calls);
		Assert.Equal(3, re);
		Assert.Equal(1, objs.getObjectNum());
	}

	[Fact]
	public void HitTakesThePowerOverDefenceDamageOnce()
	{
		setup();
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
		Assert.Equal(8, m_scene.m_gauge);
		m_scene.m_gauge = 299;
		new DamageObject(m_player, m_enemy, 1f, null).attackHitAction(m_enemy);
		Assert.Equal(BattleScene.SPECIAL_GAUGE_MAX, m_scene.m_gauge);
	}

	[Fact]
	public void KillingBlowMarksTheBreakerAndAddsTheBreakBonus()
	{
		setup();
		m_enemy.m_nowHP = 10;
		new DamageObject(m_player, m_enemy, 1f, null).attackHitAction(m_enemy);
		Assert.Equal(0, m_enemy.m_nowHP);
		Assert.Same(m_player, m_enemy.m_thisBreakUnit);
		Assert.Equal(5 + 20, m_scene.m_gauge);
	}
}
