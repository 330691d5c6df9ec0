#!/usr/bin/env python3
# Builds the resource pack the server stand-in serves (replies/files/1/header_ggene_break.cpk, a zip read by FileLoader):
# the master data that LoadSaveDataScene loads after the download, a few records each, in the loaders' formats.
import struct, zipfile, os

def fixed(text, size):                      # UTF-16 name padded with NULs to a fixed byte width
    b = text.encode('utf-16-le')[:size]
    return b + b'\0' * (size - len(b))

def records(recs):                          # DBAccess: record count, then the fixed-size records
    return struct.pack('<i', len(recs)) + b''.join(recs)

def csv(lines):                             # CSVReader2: UTF-16 with BOM, first line holds the column names
    return b'\xff\xfe' + '\n'.join(lines).encode('utf-16-le')

EFFECT_COLUMNS = 'id,attach,cost,ship_cost,sub_sheet,frame,rightness,power,b_plus,w_plus,m_plus,defense,hit,response,speed,hp,u_exp,c_exp,use_num,repair,b_repair,d_plus,g_plus,act_wake,chara_c_power,chara_m_power,chara_l_power,chara_response,chara_wake,c_hit,m_hit,l_hit,act_hp,act_skill,no_control,first_runaway,wake_no_use,m_defense_type,m_dummey_system,m_shock,m_wrestle,m_beam_wrestle,m_physics,m_damege,m_special_beam,m_special,jammer,shock_def,stun,stunTime,fixing_damage,receives_fixing_damage,fixing_hit,fixing_abs,uniformity_damage_nullity,uniformity_damage_par,multiple_damage_nullity,max_hp_multi,first_round_reduction'.split(',')

def effect(id, **v):                        # one option_part_effect row: no effect except the given columns
    v.setdefault('d_plus', 1); v.setdefault('g_plus', 1)
    for c in ('fixing_damage', 'receives_fixing_damage', 'fixing_hit', 'fixing_abs', 'uniformity_damage_nullity'): v.setdefault(c, -1)   # -1: 無し（BattleMath）
    return ','.join(str(id if c == 'id' else v.get(c, 0)) for c in EFFECT_COLUMNS)

files = {
    'database/homebase.bytes': records([struct.pack('<h', i) + fixed(n, 30) + struct.pack('<h', lv)
        for i, n, lv in [(0, '虛擬', 0), (1, '宇宙港', 1), (2, '月面基地', 10)]]),
    'database/external.bytes': records([struct.pack('<h', i) + fixed(t, 100)
        for i, t in [(0, '虛擬'), (1, 'http://rule.example/')]]),
    'database/operator.bytes': csv([
        'ID,Name,Lv,CardID,Serif',
        '0,虛擬,0,0,',
        '1,通訊員一號,1,0,歡迎回來。/今天也請多指教。',
        '2,通訊員二號,10,0,準備出擊吧。']),
    'database/sub_skill.bytes': csv([
        'id,name,type,speed,critical,repair,repair_num,break_repair_num,chara_awake,chara_close_attack,chara_middle_attack,chara_far_attack,chara_abs,chara_def,update_id,update_chara',
        '0,無,0,0,0,0,0,0,0,0,0,0,0,0,0,0',
        '1,機動強化,1,2,0,0,0,0,0,0,0,0,0,0,4,40000101',
        '2,修理支援,2,0,0,20,1,1,0,0,0,0,0,0,0,0',
        '3,近戰指導,0,0,0,0,0,0,0,5,0,0,0,0,0,0',
        '4,機動強化＋,1,4,0,0,0,0,0,0,0,0,0,0,0,0']),
    'database/option_part_effect.bytes': csv([
        'id,attach,cost,ship_cost,sub_sheet,frame,rightness,power,b_plus,w_plus,m_plus,defense,hit,response,speed,hp,u_exp,c_exp,use_num,repair,b_repair,d_plus,g_plus,act_wake,chara_c_power,chara_m_power,chara_l_power,chara_response,chara_wake,c_hit,m_hit,l_hit,act_hp,act_skill,no_control,first_runaway,wake_no_use,m_defense_type,m_dummey_system,m_shock,m_wrestle,m_beam_wrestle,m_physics,m_damege,m_special_beam,m_special,jammer,shock_def,stun,stunTime,fixing_damage,receives_fixing_damage,fixing_hit,fixing_abs,uniformity_damage_nullity,uniformity_damage_par,multiple_damage_nullity,max_hp_multi,first_round_reduction',
        effect(0),
        effect(230000001, attach=1, cost=1, power=10),
        effect(230000002, attach=3, defense=15, hp=0.1)]),
    # シリーズ名 (QuestSelectObject: "SL/ID" + ステージ番号 / 1000)
    'database/SeriesList.xml': '<SL><ID1>第一章</ID1></SL>'.encode('utf-8'),
    'database/soundDatabase.bytes': csv([
        'id,file,text',
        '1,1,標題',
        '2,1,基地']),
}

# 強化演出のアニメ (StrengtheningAnimObject が読む): touch.bytes と同じ作りで絵だけ kyouka_01.png (同じ長さ)
res = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', '..', 'Assets', 'Resources', 'FrameWork', 'anim', 'touch.bytes')
files['menu/data/anim/kyouka_anim.bytes'] = open(res, 'rb').read().replace(b'touch_tex.png', b'kyouka_01.png')

# 戦闘の表とステージスクリプト: Assets/Resources の database/ と map/ をそのまま入れる
base = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', '..', 'Assets', 'Resources')
for d in ('database', 'map'):
    for root, _, names in os.walk(os.path.join(base, d)):
        for n in sorted(names):
            path = os.path.join(root, n)
            files[os.path.relpath(path, base).replace(os.sep, '/')] = open(path, 'rb').read()

def anim(seqs, duration, tex, w=1, h=1):    # SpriteAnimetion: 1枚絵（w×h）・1コマで止まるシーケンスを seqs 本
    file, rect = 56, 120
    sprt, cell = rect + 12, rect + 44
    lst, frame = cell + 12, cell + 20
    seq = frame + 60
    frames = seq + 16 * seqs
    b = struct.pack('<14i', 1, 1, 1, 1, 1, seqs, 0, file, rect, sprt, cell, frame, seq, frames + 4)
    b += tex.encode('ascii').ljust(64, b'\0')
    b += struct.pack('<i4h', 0, 0, 0, w, h) + struct.pack('<i6h3f4B', 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 255, 255, 255, 255)
    b += struct.pack('<5i', 1, lst, lst + 4, 0, -1) + struct.pack('<2i13f', 0, duration, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 1)
    b += struct.pack('<iBBhii', duration, 1, 0, 1, 1, frames) * seqs + struct.pack('<i', 0)
    return b

# 戦闘画面の部品と機体の絵（コピーや発射位置で読むので、無いと戦闘が始まらない）、報酬カードの飾り（ResultObjectBase がコピーする）
for name in ('menu/data/anim/battle.bytes', 'menu/data/anim/btnum2.bytes', 'unit/anim/30000000_a.bytes', 'menu/data/anim/ticket.bytes'):
    files[name] = anim(64, 10, os.path.basename(name).replace('.bytes', '.png'))

# 商店の選択 (ShopWindow2: 0-4 番、押した演出 16 番)、対戦相手一覧のボタンと見出し (MatchUpList が写す: halo 2-7 番、page_title 0・43 番; 報酬画面の見出し page_title 52 番、競技場の結果のボタン halo 0-1・12-15 番)、GP購入ページ (PointWindow2, GPWriter: 0-22 番)、一括売却 (BlockSale: 0-4 番)、サムネイルのレベル (ThumbnailLevelObject: 0-10 番)、販賣のボタン (ItemList・部隊の一覧: halo 74-75・94 番)、
# 結果画面の見出し (quest: 0-81 番)、結果・報酬・続行などのボタン (halo2: 2-59 番)、続行の見出し (battle_cont: 0 番)、成就清單 (PerformanceWindow: jisseki 0-10 番)、
# 技能組合の演出 (LimitBreakObject が "Resource/" を付けて読む: 0-4 番、1 番のコマを焼き込む)
for name, seqs in (('menu/data/anim/shopsele.bytes', 17), ('menu/data/anim/halo.bytes', 95), ('menu/data/anim/page_title.bytes', 53), ('menu/data/anim/shop2.bytes', 23), ('menu/data/anim/rare.bytes', 5), ('menu/data/anim/lv_num2.bytes', 11),
        ('menu/data/anim/quest.bytes', 82), ('menu/data/anim/halo2.bytes', 60), ('menu/data/anim/battle_cont.bytes', 1), ('menu/data/anim/jisseki.bytes', 11), ('Resource/menu/data/anim/skill.bytes', 5)):
    files[name] = anim(seqs, 10, os.path.basename(name).replace('.bytes', '.png'))

# 成就の一覧と達成の知らせ (PerformanceWindow2: jisseki2 0-15 番。タブ 7-10 番は Width/Height の無いボタンで絵の大きさが当たり判定になるので、タブの大きさ 100×45)
files['menu/data/anim/jisseki2.bytes'] = anim(16, 10, 'jisseki2.png', 100, 45)

out = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'replies', 'files', '1', 'header_ggene_break.cpk')
os.makedirs(os.path.dirname(out), exist_ok=True)
with zipfile.ZipFile(out, 'w', zipfile.ZIP_DEFLATED) as z:
    for name, data in files.items():
        z.writestr(zipfile.ZipInfo(name, (2020, 1, 1, 0, 0, 0)), data)
