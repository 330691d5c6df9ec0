/*
 * Loads the option-part effect table from a CSV file into a static list of parameter records. Each
 * row's columns are read in a fixed order that must match the type list given to the reader, so
 * adding a field means adding it in both places, in the same position.
 */
using System.Collections.Generic;

/// <summary>
/// オプションパーツ(アビリティ)の効果データベース
/// option_part_effect.bytes(CSV) : 1行目は列名、列の並びは下のフィールドの並び
/// 先頭は何も効果のないID 0 (OpObjectは見つからないIDに先頭を使う)
/// </summary>
public class OptionPartEffect
{
	public int id;
	public byte attach;						// 1:MS 2:戦艦 3:両方
	public byte cost;
	public short ship_cost;
	public byte sub_sheet;					// 副官席
	public byte frame;						// 配置数
	public byte rightness;					// 適正
	public short power;
	public short b_plus;					// 格闘系武装の攻撃
	public short w_plus;					// 覚醒武装の攻撃
	public short m_plus;					// 実弾武装の攻撃
	public short defense;
	public short hit;
	public short response;
	public short speed;
	public float hp;						// HPの割合
	public float u_exp;						// ユニット経験値の割合
	public float c_exp;						// キャラ経験値の割合
	public int use_num;
	public float repair;
	public float b_repair;
	/// <summary>
	/// Defaults of 1 and the -1 values below only last on the built-in entry; loaded rows take
	/// whatever the file holds.
	/// </summary>
	public float d_plus = 1f;				// ダメージ倍率
	public float g_plus = 1f;				// スキルゲージ倍率
	public short act_wake;					// キャラ補正が効く覚醒値
	public short chara_c_power;
	public short chara_m_power;
	public short chara_l_power;
	public short chara_response;
	public short chara_wake;
	public short c_hit;
	public short m_hit;
	public short l_hit;
	public float act_hp;					// HPがこの割合以下で有効(0は常に)
	public bool act_skill;					// スキル発動中のみ
	public bool no_control;					// 暴走中のみ
	public bool first_runaway;
	public bool wake_no_use;
	public byte m_defense_type;
	public byte m_dummey_system;			// 攻撃を無効にする確率(%)
	public short m_shock;					// 攻撃種類ごとの軽減 100以下は%、超えると固定値
	public short m_wrestle;
	public short m_beam_wrestle;
	public short m_physics;
	public short m_damege;
	public short m_special_beam;
	public short m_special;
	public byte jammer;
	public byte shock_def;
	public byte stun;
	public byte stunTime;
	/// <summary>
	/// -1 means the fixed-value effect is absent.
	/// </summary>
	public int fixing_damage = -1;			// 固定値系は -1 が無し（BattleMath）
	public int receives_fixing_damage = -1;
	public short fixing_hit = -1;
	public short fixing_abs = -1;
	public int uniformity_damage_nullity = -1;
	public float uniformity_damage_par;
	public float multiple_damage_nullity;
	public float max_hp_multi;
	public float first_round_reduction;

	/// <summary>
	/// Starts with a single default entry, so index 0 exists before loadDataBase runs or when the
	/// file is missing.
	/// </summary>
	public static List<OptionPartEffect> m_partEffect = new List<OptionPartEffect>() { new OptionPartEffect() };

	/// <summary>
	/// ファイルが無いときは前のまま
	/// </summary>
	public static void loadDataBase()
	{
		byte[] data = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "option_part_effect.bytes");
		if(data == null) {
			return;
		}
		// Reader callbacks for byte, short, int and float columns, named short to keep the type
		// list readable.
		CSVReader2.createFunc b = CSVReader2.func_byte, s = CSVReader2.func_short, i = CSVReader2.func_int, f = CSVReader2.func_float;
		CSVReader2 csv = new CSVReader2();
		// There are 59 column types here, and the getItem calls below read columns 0 to 58 in the
		// same order; a mismatch shifts every later field.
		csv.createItem(data,
			i, b, b, s, b, b, b,							// id attach cost ship_cost sub_sheet frame rightness
			s, s, s, s, s, s, s, s,							// power b_plus w_plus m_plus defense hit response speed
			f, f, f, i, f, f, f, f,							// hp u_exp c_exp use_num repair b_repair d_plus g_plus
			s, s, s, s, s, s, s, s, s,						// act_wake chara_c/m/l_power chara_response chara_wake c/m/l_hit
			f, b, b, b, b, b, b,							// act_hp act_skill no_control first_runaway wake_no_use m_defense_type m_dummey_system
			s, s, s, s, s, s, s,							// m_shock m_wrestle m_beam_wrestle m_physics m_damege m_special_beam m_special
			b, b, b, b, i, i, s, s,							// jammer shock_def stun stunTime fixing_damage receives_fixing_damage fixing_hit fixing_abs
			i, f, f, f, f);									// uniformity_damage_nullity uniformity_damage_par multiple_damage_nullity max_hp_multi first_round_reduction
		// Built in a fresh list and assigned only at the end, so code reading m_partEffect keeps
		// the old table until every row is parsed.
		List<OptionPartEffect> list = new List<OptionPartEffect>();
		for(int r = 0; r < csv.getItemArrayNum(); ++r) {
			int c = 0;
			OptionPartEffect e = new OptionPartEffect();
			e.id = csv.getItem<int>(r, c++);
			e.attach = csv.getItem<byte>(r, c++);
			e.cost = csv.getItem<byte>(r, c++);
			e.ship_cost = csv.getItem<short>(r, c++);
			e.sub_sheet = csv.getItem<byte>(r, c++);
			e.frame = csv.getItem<byte>(r, c++);
			e.rightness = csv.getItem<byte>(r, c++);
			e.power = csv.getItem<short>(r, c++);
			e.b_plus = csv.getItem<short>(r, c++);
			e.w_plus = csv.getItem<short>(r, c++);
			e.m_plus = csv.getItem<short>(r, c++);
			e.defense = csv.getItem<short>(r, c++);
			e.hit = csv.getItem<short>(r, c++);
			e.response = csv.getItem<short>(r, c++);
			e.speed = csv.getItem<short>(r, c++);
			e.hp = csv.getItem<float>(r, c++);
			e.u_exp = csv.getItem<float>(r, c++);
			e.c_exp = csv.getItem<float>(r, c++);
			e.use_num = csv.getItem<int>(r, c++);
			e.repair = csv.getItem<float>(r, c++);
			e.b_repair = csv.getItem<float>(r, c++);
			e.d_plus = csv.getItem<float>(r, c++);
			e.g_plus = csv.getItem<float>(r, c++);
			e.act_wake = csv.getItem<short>(r, c++);
			e.chara_c_power = csv.getItem<short>(r, c++);
			e.chara_m_power = csv.getItem<short>(r, c++);
			e.chara_l_power = csv.getItem<short>(r, c++);
			e.chara_response = csv.getItem<short>(r, c++);
			e.chara_wake = csv.getItem<short>(r, c++);
			e.c_hit = csv.getItem<short>(r, c++);
			e.m_hit = csv.getItem<short>(r, c++);
			e.l_hit = csv.getItem<short>(r, c++);
			e.act_hp = csv.getItem<float>(r, c++);
			// The four flags are stored as byte columns, and any non-zero value means true.
			e.act_skill = csv.getItem<byte>(r, c++) != 0;
			e.no_control = csv.getItem<byte>(r, c++) != 0;
			e.first_runaway = csv.getItem<byte>(r, c++) != 0;
			e.wake_no_use = csv.getItem<byte>(r, c++) != 0;
			e.m_defense_type = csv.getItem<byte>(r, c++);
			e.m_dummey_system = csv.getItem<byte>(r, c++);
			e.m_shock = csv.getItem<short>(r, c++);
			e.m_wrestle = csv.getItem<short>(r, c++);
			e.m_beam_wrestle = csv.getItem<short>(r, c++);
			e.m_physics = csv.getItem<short>(r, c++);
			e.m_damege = csv.getItem<short>(r, c++);
			e.m_special_beam = csv.getItem<short>(r, c++);
			e.m_special = csv.getItem<short>(r, c++);
			e.jammer = csv.getItem<byte>(r, c++);
			e.shock_def = csv.getItem<byte>(r, c++);
			e.stun = csv.getItem<byte>(r, c++);
			e.stunTime = csv.getItem<byte>(r, c++);
			e.fixing_damage = csv.getItem<int>(r, c++);
			e.receives_fixing_damage = csv.getItem<int>(r, c++);
			e.fixing_hit = csv.getItem<short>(r, c++);
			e.fixing_abs = csv.getItem<short>(r, c++);
			e.uniformity_damage_nullity = csv.getItem<int>(r, c++);
			e.uniformity_damage_par = csv.getItem<float>(r, c++);
			e.multiple_damage_nullity = csv.getItem<float>(r, c++);
			e.max_hp_multi = csv.getItem<float>(r, c++);
			e.first_round_reduction = csv.getItem<float>(r, c++);
			list.Add(e);
		}
		// Replaces the whole list, including the built-in default, so index 0 becomes the file's
		// first data row.
		m_partEffect = list;
	}
}
