/*
 * Holds game-wide static tables and helpers: rarity and limit-break rules, resource paths for
 * sounds, cards, thumbnails and icons, display strings for packed attribute digits, item-status
 * lookups over GlobalDatas.m_userdata, and a xorshift random source. Most members are pure
 * functions of their arguments. The shared state is the random generators, the sound database with
 * m_soundText, and the two XML-backed attribute lists. createSoundDB must run before createBGMPath
 * or checkSoundText can remap ids or set m_soundText, and AttributeSetting.init and
 * WeaponRangeSetting.init must run before their lookups return anything but -1 or null.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using UnityEngine;

using ValteRio.Math;
using ValteRio;
public class GameParameter
{
    public static int GAME_VERSION = 1;
    // ボタンを押した時の効果音 (createSePath に渡す番号)
    public enum se_type
    {
        /// <summary>
        /// Each value is the file number that createSePath pads to three digits, so tap_black (3)
        /// loads Sound/se/SE003_hca.hca.
        /// </summary>
        tap_white = 1,
        tap_black = 3,
        tap_yellow = 4,
    }
    // 固定の効果音 (createSePath に渡す番号)
    public enum SoundSEFix
    {
        /// <summary>
        /// Through createSePath this becomes Sound/se/SE047_hca.hca.
        /// </summary>
        reinforcement = 47,
    }

    /// <summary>
    /// Generator behind getRandum, seeded once from Environment.TickCount when the class is first
    /// initialised; init does not reseed it.
    /// </summary>
    private static System.Random rnd = new Xorshift128(System.Environment.TickCount);

    public static void init()
    {
        // Only m_rand is reseeded here; rnd, which getRandum draws from, keeps the seed it got at
        // class initialisation.
        m_rand.setSeed(System.Environment.TickCount);
    }
    
    #region
    /// <summary>
    /// Expects at least ten characters in yyMMddHHmm order and rebuilds them as 20yy/MM/dd HH:mm:00
    /// before parsing. Shorter input throws IndexOutOfRangeException, and characters after the
    /// tenth are ignored.
    /// </summary>
    public static System.DateTime createTime(string str)
    {
        System.DateTime data;

        char[] tmp = new char[19];
        char[] ss = str.ToCharArray();

        // The century is fixed at 20, so only years 2000 to 2099 can come out of this method.
        tmp[0] = '2';
        tmp[1] = '0';
        tmp[2] = ss[0];
        tmp[3] = ss[1];
        tmp[4] = '/';
        tmp[5] = ss[2];
        tmp[6] = ss[3];
        tmp[7] = '/';
        tmp[8] = ss[4];
        tmp[9] = ss[5];
        tmp[10] = ' ';
        tmp[11] = ss[6];
        tmp[12] = ss[7];
        tmp[13] = ':';
        tmp[14] = ss[8];
        tmp[15] = ss[9];
        tmp[16] = ':';
        // Seconds are always zero because the input carries none.
        tmp[17] = '0';
        tmp[18] = '0';
        
        // DateTime.Parse reads the text with the current culture, so a string that culture cannot
        // read as year/month/day throws FormatException.
        data = DateTime.Parse(new string(tmp));

        return data;
    }
    #endregion
    
    //--------------------------------------------------
    // rand
    //--------------------------------------------------
    #region
    private static ValteRioRandomObj m_rand = new ValteRioRandomObj();
    
    /// <summary>
    /// Returns a value from rnd, not from m_rand. An i of 0 returns 0 so that the modulo below
    /// never divides by zero.
    /// </summary>
    public static int getRandum(int i)
    {
        if (i == 0)
        {
            return 0;
        }
        // Xorshift128.Next can return a negative value because its right shifts are arithmetic,
        // and % keeps the dividend's sign. Next() = -7 with i = 5 gives -2 before Common.ABS is
        // applied.
        return Common.ABS(rnd.Next() % i);
    }
    #endregion

    //--------------------------------------------------宇宙 地上 水中　空中
    // enumUIの設定
    //--------------------------------------------------
    public static string[] RightnessString = new string[] { "宇宙", "地上", "水中", "空中" };
    /// <summary>
    /// getWeaponRangeNames indexes this array with single decimal digits. Index 0 is the
    /// placeholder "-", and a digit of 7 or more is past the seven entries.
    /// </summary>
    public static string[] BattleTypeString = new string[] { "-", "近距離", "中距離", "遠距離", "[襲擊Boss]近距離", "[襲擊Boss]中距離", "[襲擊Boss]遠距離" };
    /// <summary>
    /// getAttributeNames indexes this array with single decimal digits. Index 0 is "-", and a digit
    /// of 8 or 9 is past the eight entries.
    /// </summary>
    public static string[] WeaponCategoryString = new string[] { "-", "電撃", "格鬥", "光束格鬥", "實體彈", "光束", "特殊光束", "特殊" };
    public static string[] TensionString = new string[] { "普通", "冷靜", "強氣", "激情", "ＡＩ", "狂氣" };
    /// <summary>
    /// Nineteen entries, valid indices 0 to 18.
    /// </summary>
    public static string[] ClassStr = new string[] { "民間人", "二等兵", "一等兵", "上等兵", "伍長", "軍曹", "曹長", "准尉", "少尉", "中尉", "大尉", "少佐", "中佐", "大佐", "准將", "少將", "中將", "大將", "元帥"};

    #region
    /// <summary>
    /// Inserts a comma every three digits from the right, so 1234567 becomes "1,234,567". Values
    /// whose text is three characters or fewer come back unchanged.
    /// </summary>
    public static string MoneyValueConvert(int value){
		string outStr = string.Empty;
		string tempStr = string.Empty;

		// The test is on the length of the decimal text, so 999 stays "999" and 1000 becomes
		// "1,000".
		if (value.ToString().Length > 3) {
			int cnt = 0;
			// Walks the digits right to left and builds the result reversed. cnt counts the digits
			// already copied, and after every third one a comma is appended. Tracing 1234567 gives
			// tempStr = "765,432,1".
			for (int i = value.ToString().Length - 1; i >= 0; i--) {
				tempStr += value.ToString()[i];

				// The break runs before the comma test, so no comma follows the leftmost digit.
				// 123456 builds "654,321", not "654,321,", and reverses to "123,456".
				if (i == 0) {
					break;
				}
				if ((cnt + 1) % 3 == 0) {
					tempStr += ",";
				}

				cnt++;
			}

			// Reverses tempStr back into reading order.
			for (int i = tempStr.Length - 1; i >= 0; i--) {
				outStr += tempStr[i];
			}
		} else {
			outStr = value.ToString();
		}
		return outStr;
	}
    #endregion

    ////--------------------------------------------------
    ////コロニー必要経験値
    ////--------------------------------------------------
    #region
    public static int[] colonyNextExp = {              0,     0,   500,  1000,  1500,  2000,  3000,  4000,  5000,
                                                    6000,  7000,  8000,  9000, 10000, 11000, 12000, 13000, 14000,
                                                  15000, 16000, 17000, 18000, 19000, 20000, 21000, 22000, 23000,
                                                  24000, 25000, 26000, 27000, 30000, 33000, 36000, 40000, 45000,
                                                  50000, 60000, 70000, 80000, 90000,110000,130000,150000,170000,
                                                 190000,210000,230000,250000,270000,300000,
                                                  0};

    public static int[] colosseumNextExp = new int[2];
    #endregion

    ////--------------------------------------------------
    ////獲得最大レベル
    ////--------------------------------------------------
    #region getLimitLevel
    public static short getLimitLevel(byte rarity, byte limitbreakNum = 0)
    {
        // The cap is the rarity's base level (20, 25, 30, 35, 40, 45 or 50 for rarity 1 to 7) plus
        // limitbreakNum, clamped at base plus that stage's getLimitBreakMax. Stages 0 to 2 use the
        // normal break cap and stages 3 to 4 the super cap. For rarity 3, 8 breaks is stage 1 and
        // gives 38, 12 breaks is stage 3 and gives 42, and 30 breaks gives 55.
        byte status = getLimitBreakStatus(rarity, limitbreakNum);
        if (rarity == 1)
        {
            // Rarity 1 with 3 breaks is stage 1, giving 20 + 3 = 23. With exactly 5 breaks it is
            // stage 2, giving 25.
            if (status <= 2) { return limitbreakNum > 5 ? (short)(25) : (short)(20 + limitbreakNum); }
            return limitbreakNum > 20 ? (short)(40) : (short)(20 + limitbreakNum);
        }
        else if (rarity == 2)
        {
            if (status <= 2) { return limitbreakNum > 5 ? (short)(30) : (short)(25 + limitbreakNum); }
            return limitbreakNum > 20 ? (short)(45) : (short)(25 + limitbreakNum);
        }
        else if (rarity == 3)
        {
            if (status <= 2) { return limitbreakNum > 10 ? (short)(40) : (short)(30 + limitbreakNum); }
            return limitbreakNum > 25 ? (short)(55) : (short)(30 + limitbreakNum);
        }
        else if (rarity == 4)
        {
            if (status <= 2) { return limitbreakNum > 10 ? (short)(45) : (short)(35 + limitbreakNum); }
            return limitbreakNum > 25 ? (short)(60) : (short)(35 + limitbreakNum);
        }
        else if (rarity == 5)
        {
            if (status <= 2) { return limitbreakNum > 15 ? (short)(55) : (short)(40 + limitbreakNum); }
            return limitbreakNum > 30 ? (short)(70) : (short)(40 + limitbreakNum);
        }
        else if (rarity == 6)
        {
            if (status <= 2) { return limitbreakNum > 15 ? (short)(60) : (short)(45 + limitbreakNum); }
            return limitbreakNum > 30 ? (short)(75) : (short)(45 + limitbreakNum);
        }
        else if (rarity == 7)
        {
            if (status <= 2) { return limitbreakNum > 20 ? (short)(70) : (short)(50 + limitbreakNum); }
            return limitbreakNum > 35 ? (short)(85) : (short)(50 + limitbreakNum);
        }
        // Any rarity outside 1 to 7 yields a level cap of 0.
        return 0;
    }
    #endregion


    ////--------------------------------------------------
    ////限界突破必要数
    ////--------------------------------------------------
    #region getLimitBreakNum
    public static byte getLimitBreakMax(byte rarity, byte limitbreakNum = 0)
    {
        // Returns the normal cap while the count is in stages 0 to 2 and the super cap once it
        // reaches stage 3 or 4, so the result jumps for the same rarity. Rarity 5 gives 15 for up
        // to 15 breaks and 30 from 16 on. Passing 0 always yields the normal cap, and
        // getBattleEffectSpeed_SLBBonus relies on that.
        byte status = getLimitBreakStatus(rarity, limitbreakNum);
        if (rarity == 1)
        {
            if (status <= 2) { return (byte)(5); }
            return (byte)(20);
        }
        else if (rarity == 2)
        {
            if (status <= 2) { return (byte)(5); }
            return (byte)(20);
        }
        else if (rarity == 3)
        {
            if (status <= 2) { return (byte)(10); }
            return (byte)(25);
        }
        else if (rarity == 4)
        {
            if (status <= 2) { return (byte)(10); }
            return (byte)(25);
        }
        else if (rarity == 5)
        {
            if (status <= 2) { return (byte)(15); }
            return (byte)(30);
        }
        else if (rarity == 6)
        {
            if (status <= 2) { return (byte)(15); }
            return (byte)(30);
        }
        else if (rarity == 7)
        {
            if (status <= 2) { return (byte)(20); }
            return (byte)(35);
        }
        // An unknown rarity returns 0.
        return 0;
    }
    #endregion

    ////--------------------------------------------------
    ////基礎レアリティポイント
    ////--------------------------------------------------
    #region getRarityPoint
    public static short getRarityPoint(byte rarity)
    {
        // Fixed base points for rarity 1 to 7. Any other value falls through to 0.
        if (rarity == 1)
        {
            return 200;
        }
        else if (rarity == 2)
        {
            return 400;
        }
        else if (rarity == 3)
        {
            return 1000;
        }
        else if (rarity == 4)
        {
            return 2500;
        }
        else if (rarity == 5)
        {
            return 5000;
        }
        else if (rarity == 6)
        {
            return 7000;
        }
        else if (rarity == 7)
        {
            return 10000;
        }
        return 0;
    }
    #endregion
    ////--------------------------------------------------
    ////強化補正
    ////--------------------------------------------------
    #region getRarityCorrection_strengthen
    public static float getRarityCorrection_strengthen(byte rarity)
    {
        // Rises by 0.2 per rarity step, from 1.0 at rarity 1 to 2.2 at rarity 7. An unknown rarity
        // returns 0, so any product with it is 0.
        if (rarity == 1)
        {
            return 1.0f;
        }
        else if (rarity == 2)
        {
            return 1.2f;
        }
        else if (rarity == 3)
        {
            return 1.4f;
        }
        else if (rarity == 4)
        {
            return 1.6f;
        }
        else if (rarity == 5)
        {
            return 1.8f;
        }
        else if (rarity == 6)
        {
            return 2.0f;
        }
        else if (rarity == 7)
        {
            return 2.2f;
        }
        return 0;
    }
    #endregion

    ////--------------------------------------------------
    ////開発補正
    ////--------------------------------------------------
    #region getRarityCorrection_develop
    public static float getRarityCorrection_develop(byte rarity)
    {
        // The steps are uneven: +0.5, +1.0, +1.5, +1.5, +1.5 and +1.0 between rarities 1 and 7. An
        // unknown rarity returns 0.
        if (rarity == 1)
        {
            return 1.0f;
        }
        else if (rarity == 2)
        {
            return 1.5f;
        }
        else if (rarity == 3)
        {
            return 2.5f;
        }
        else if (rarity == 4)
        {
            return 4.0f;
        }
        else if (rarity == 5)
        {
            return 5.5f;
        }
        else if (rarity == 6)
        {
            return 7.0f;
        }
        else if (rarity == 7)
        {
            return 8.0f;
        }
        return 0;
    }
    #endregion

    ////--------------------------------------------------
    ////開発補正２
    ////--------------------------------------------------
    #region getRarityCorrection_develop2
    public static float getRarityCorrection_develop2(byte rarity)
    {
        // Every rarity from 1 to 7 returns the same 1.2. Only an out-of-range rarity differs,
        // returning 0.
        if (rarity == 1)
        {
            return 1.2f;
        }
        else if (rarity == 2)
        {
            return 1.2f;
        }
        else if (rarity == 3)
        {
            return 1.2f;
        }
        else if (rarity == 4)
        {
            return 1.2f;
        }
        else if (rarity == 5)
        {
            return 1.2f;
        }
        else if (rarity == 6)
        {
            return 1.2f;
        }
        else if (rarity == 7)
        {
            return 1.2f;
        }
        return 0;
    }
    #endregion
    ////--------------------------------------------------
    ////処分補正
    ////--------------------------------------------------
    #region getRarityCorrection_disposal
    public static float getRarityCorrection_disposal(byte rarity)
    {
        // Returns 1, 2, 6, 9, 12, 15 or 19 for rarity 1 to 7, and 0 otherwise.
        if (rarity == 1)
        {
            return 1.0f;
        }
        else if (rarity == 2)
        {
            return 2.0f;
        }
        else if (rarity == 3)
        {
            return 6.0f;
        }
        else if (rarity == 4)
        {
            return 9.0f;
        }
        else if (rarity == 5)
        {
            return 12.0f;
        }
        else if (rarity == 6)
        {
            return 15.0f;
        }
        else if (rarity == 7)
        {
            return 19.0f;
        }
        return 0;
    }
    #endregion
    
    ////--------------------------------------------------
    ////限界突破成功確率
    ////--------------------------------------------------
    #region getLimitBreakProbability
    public static float getLimitBreakProbability(byte rarity, byte type)
    {
        // type 0 selects the lower value. Type 1 and every other type get the higher one, because
        // both arms of the inner ternary are equal. From rarity 4 up both values are 100, and an
        // unknown rarity returns 0.
        if (rarity == 1)
        {
            return type == 0 ? 40.0f : (type == 1 ? 80.0f : 80.0f);
        }
        else if (rarity == 2)
        {
            return type == 0 ? 60.0f : (type == 1 ? 90.0f : 90.0f);
        }
        else if (rarity == 3)
        {
            return type == 0 ? 80.0f : (type == 1 ? 100.0f : 100.0f);
        }
        else if (rarity == 4)
        {
            return type == 0 ? 100.0f : (type == 1 ? 100.0f : 100.0f);
        }
        else if (rarity == 5)
        {
            return type == 0 ? 100.0f : (type == 1 ? 100.0f : 100.0f);
        }
        else if (rarity == 6)
        {
            return type == 0 ? 100.0f : (type == 1 ? 100.0f : 100.0f);
        }
        else if (rarity == 7)
        {
            return type == 0 ? 100.0f : (type == 1 ? 100.0f : 100.0f);
        }
        return 0;
    }
    #endregion

    ////--------------------------------------------------
    ////Halo特別カード判定
    ////--------------------------------------------------
    #region haloCheck
    public static bool haloCheck(int id)
    {
        //Halo特別カード40031501 - 40031599
        if (id > 40031500 && id < 40031600)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region haloExp
    public static int haloExp(int id, byte rarity)
    {
        // Returns 0 for a non-Halo id and for a rarity outside 1 to 7. Rarities 5 to 7 all return
        // 6000.
        if (haloCheck(id))
        {
            if (rarity == 1)
            {
                return 250;
            }
            else if (rarity == 2)
            {
                return 500;
            }
            else if (rarity == 3)
            {
                return 1500;
            }
            else if (rarity == 4)
            {
                return 3000;
            }
            else if (rarity == 5)
            {
                return 6000;
            }
            else if (rarity == 6)
            {
                return 6000;
            }
            else if (rarity == 7)
            {
                return 6000;
            }
        }
        return 0;
    }
    #endregion

    #region haloLimitBreak
    public static float haloLimitBreak(int id, byte rarity)
    {
        // Uses the same gating as haloExp: 0 unless haloCheck passes and rarity is 1 to 7. From
        // rarity 4 up the value is 100.
        if (haloCheck(id))
        {
            if (rarity == 1)
            {
                return 30.0f;
            }
            else if (rarity == 2)
            {
                return 60.0f;
            }
            else if (rarity == 3)
            {
                return 90.0f;
            }
            else if (rarity == 4)
            {
                return 100.0f;
            }
            else if (rarity == 5)
            {
                return 100.0f;
            }
            else if (rarity == 6)
            {
                return 100.0f;
            }
            else if (rarity == 7)
            {
                return 100.0f;
            }
        }
        return 0;
    }
    #endregion
    #region specialCardCheck
    /// <summary>
    /// The bounds are exclusive, so 40044700 and 40044800 themselves return false.
    /// </summary>
    public static bool specialCardCheck(int id)
    {
        //特別カード40044701 - 40044799
        if (id > 40044700 && id < 40044800)
        {
            return true;
        }
        return false;
    }
    #endregion
    #region getLimitBreakStatus

    #region コメント
    /*
    限界突破状態
    0 限界突破なし
    1 限界突破前
    2 限界突破完了
    3 超限界突破中
    4 超限界突破完了
    */
    #endregion

    public static byte getLimitBreakStatus(byte rarity, byte limitbreakNum)
    {
        // Starts at stage 0, which is also the answer for any rarity outside 1 to 7. Each rarity
        // has a normal cap N and a super cap S (5/20, 5/20, 10/25, 10/25, 15/30, 15/30, 20/35). 0
        // breaks is stage 0, 1 to N-1 is stage 1, N is stage 2, S is stage 4, and any other count
        // above N is stage 3, including counts beyond S. For rarity 3: 9 gives 1, 10 gives 2, 24
        // gives 3, 25 gives 4, 26 gives 3.
        byte status = 0;
        if (rarity == 1)
        {
            // The equality tests come before the < and > tests, so N and S are caught before the
            // range checks.
            if (limitbreakNum == 0)
            {
                status = 0;
            }
            else if (limitbreakNum == 5)
            {
                status = 2;
            }
            else if (limitbreakNum == 20)
            {
                status = 4;
            }
            else if (limitbreakNum < 5)
            {
                status = 1;
            }
            else if (limitbreakNum > 5)
            {
                status = 3;
            }
        }
        // This is a fresh if, not an else-if. Rarity 1 cannot match it or any later branch, so the
        // rarity-1 result stands.
        if (rarity == 2)
        {
            if (limitbreakNum == 0)
            {
                status = 0;
            }
            else if (limitbreakNum == 5)
            {
                status = 2;
            }
            else if (limitbreakNum == 20)
            {
                status = 4;
            }
            else if (limitbreakNum < 5)
            {
                status = 1;
            }
            else if (limitbreakNum > 5)
            {
                status = 3;
            }
        }
        else if (rarity == 3)
        {
            if (limitbreakNum == 0)
            {
                status = 0;
            }
            else if (limitbreakNum == 10)
            {
                status = 2;
            }
            else if (limitbreakNum == 25)
            {
                status = 4;
            }
            else if (limitbreakNum < 10)
            {
                status = 1;
            }
            else if (limitbreakNum > 10)
            {
                status = 3;
            }
        }
        else if (rarity == 4)
        {
            if (limitbreakNum == 0)
            {
                status = 0;
            }
            else if (limitbreakNum == 10)
            {
                status = 2;
            }
            else if (limitbreakNum == 25)
            {
                status = 4;
            }
            else if (limitbreakNum < 10)
            {
                status = 1;
            }
            else if (limitbreakNum > 10)
            {
                status = 3;
            }
        }
        else if (rarity == 5)
        {
            if (limitbreakNum == 0)
            {
                status = 0;
            }
            else if (limitbreakNum == 15)
            {
                status = 2;
            }
            else if (limitbreakNum == 30)
            {
                status = 4;
            }
            else if (limitbreakNum < 15)
            {
                status = 1;
            }
            else if (limitbreakNum > 15)
            {
                status = 3;
            }
        }
        else if (rarity == 6)
        {
            if (limitbreakNum == 0)
            {
                status = 0;
            }
            else if (limitbreakNum == 15)
            {
                status = 2;
            }
            else if (limitbreakNum == 30)
            {
                status = 4;
            }
            else if (limitbreakNum < 15)
            {
                status = 1;
            }
            else if (limitbreakNum > 15)
            {
                status = 3;
            }
        }
        else if (rarity == 7)
        {
            if (limitbreakNum == 0)
            {
                status = 0;
            }
            else if (limitbreakNum == 20)
            {
                status = 2;
            }
            else if (limitbreakNum == 35)
            {
                status = 4;
            }
            else if (limitbreakNum < 20)
            {
                status = 1;
            }
            else if (limitbreakNum > 20)
            {
                status = 3;
            }
        }

        return status;
    }

    /// <summary>
    /// True for stages 3 and 4, which means any break count strictly above the rarity's normal cap.
    /// </summary>
    public static bool isSuperLimitBreak(byte rarity, byte limitbreakNum)
    {
        byte status = getLimitBreakStatus(rarity, limitbreakNum);

        if (status == 3 || status == 4)
            return true;

        return false;
    }

    public static float getBattleEffectSpeed_SLBBonus(byte rarity, byte limitbreakNum, short level)
    {
        // Outside super limit break the multiplier is 1.0. Inside it, a count equal to
        // getLimitBreakMax gives a flat 1.25; at stage 3 or 4 that is the super cap. Otherwise the
        // bonus is 1% per level above the normal-stage level cap.
        if (isSuperLimitBreak(rarity, limitbreakNum))
        {
            if (limitbreakNum == getLimitBreakMax(rarity, limitbreakNum))
            {
                return 1.25f;
            }

            // getLimitBreakMax(rarity, 0) is the normal cap, and getLimitLevel at that count is
            // base plus normal cap. For rarity 3 the cap is 40, so level 45 gives 1 + 5/100 =
            // 1.05. The subtraction is integer and the division float, so a level below the cap
            // yields less than 1.
            return 1.0f + ((level - getLimitLevel(rarity, getLimitBreakMax(rarity, 0))) / 100.0f);
        }

        return 1.0f;
    }

    public static float getBattleEffectSpeed_SLBBonus(MachineParameter p)
    {
        // Passes getLevelcap() as the limit-break count and getLevel() as the level.
        return getBattleEffectSpeed_SLBBonus(p.m_unit.getRarity(), p.m_unit.getLevelcap(), p.m_unit.getLevel());
    }

    #endregion
    


    ////--------------------------------------------------
    ////リソーステクチャパス返す処理
    ////--------------------------------------------------
    #region createSePath　SEパス
    public static string createSePath(int id)
    {
        // A non-positive id returns null rather than a path.
        if (id <= 0)
        {
            return null;
        }
        // Pads to at least three digits: 4 gives Sound/se/SE004_hca.hca and 1234 gives SE1234.
        return "Sound/se/SE" + string.Format("{0:000}", id) + "_hca.hca";
    }

    /// <summary>
    /// Sets m_soundText from column 2 of the first row whose column 0 equals id. If createSoundDB
    /// has not loaded a database or no row matches, m_soundText keeps whatever an earlier lookup
    /// left there.
    /// </summary>
    public static void checkSoundText(int id){
        if (s_soundDatabase != null) {
            // The comparer unboxes both arguments as int, matching the int parser createSoundDB
            // registers for column 0. A negative index means no row matched.
            int index = s_soundDatabase.searchItemIndex(0, id, delegate(object o1, object o2){
                int a1 = (int)o1;
                int a2 = (int)o2;
                return a1 == a2;
            } );

            if (index >= 0) {
                m_soundText = s_soundDatabase.getItem<string>(index, 2);
            }
        }

    }

    /// <summary>
    /// Stays null until createSoundDB succeeds. Both createBGMPath and checkSoundText skip the
    /// lookup while it is null.
    /// </summary>
    private static CSVReader2 s_soundDatabase = null;

    public static void createSoundDB(){
        // If the file fails to load, the method returns early and leaves any previously built
        // database in place.
        byte [] data = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "soundDatabase.bytes");

        if (data == null) {
            return;
        }

        s_soundDatabase = new CSVReader2();
        // Builds three columns parsed as int, int and string: the lookup key, the BGM file number
        // that createBGMPath substitutes, and the text copied into m_soundText.
        s_soundDatabase.createItem(data, CSVReader2.func_int,CSVReader2.func_int,CSVReader2.func_string);
    }

    /// <summary>
    /// createBGMPath and checkSoundText write this field on a database match. Otherwise it keeps
    /// its last value.
    /// </summary>
    public static string m_soundText = string.Empty;

    /// <summary>
    /// On a database match, the file number comes from column 1 and m_soundText from column 2.
    /// Without a database or a match, id is used as the file number, so an unmapped 5 gives
    /// Sound/bgm/BGM05_hca.hca.
    /// </summary>
    public static string createBGMPath(int id)
    {     
        if (s_soundDatabase != null) {
            int index = s_soundDatabase.searchItemIndex(0, id, delegate(object o1, object o2){
                int a1 = (int)o1;
                int a2 = (int)o2;
                return a1 == a2;
            } );

            ValteRioDebugLogSystem.debugLog("index = " + index);
            if( index >= 0){
                // The key and the file number are separate columns, so the requested id and the
                // loaded file number can differ.
                id = s_soundDatabase.getItem <int>(index,1);
                m_soundText = s_soundDatabase.getItem<string>(index,2);///テキスト
                ValteRioDebugLogSystem.debugLog("match data :" + s_soundDatabase.getItem <int>(index,1) + " text : " + s_soundDatabase.getItem <string>(index,2) + "  " + id);
            }
        }



        // Padding is at least two digits here, not the three used by createSePath; 123 formats as
        // BGM123.
        return "Sound/bgm/BGM" + string.Format("{0:00}", id) + "_hca.hca";
    }

    #endregion
    #region createThumbnailPath カードパス
    ////--------------------------------------------------
    ////カードパス
    ////--------------------------------------------------
    public static string getCordPath(int id)
    {
        // Id ranges are tested from the top down with strict >, so a boundary such as 40000000
        // falls into the next lower band and gets a unit card. Unit, chara and ship ids map
        // straight to a card image path. Item, option-part and special ids get a card texture
        // built from their thumbnail by createThumbnailToCard, and the return value is that
        // texture's name (thumbnail path + "_card"). Ids at or below 10000000 return an empty
        // string, as does the 70000001 to 80000000 band.
        if (id > 90000000)
        {
            // Every id above 90000000 shares special thumbnail 7.
            createThumbnailToCard(createSpecialThumbnailPath(7));
            return createItemAndOpCardPath(createSpecialThumbnailPath(7));
        }
        else if (id > 80000000)
        {
            createThumbnailToCard(createItemThumbnailPath(id));
            return createItemAndOpCardPath(createItemThumbnailPath(id));
        }
        else if (id > 70000000)
        {
            return "";
        }
        else if (id > 60000000)
        {
            switch (id)
            {
                // Only these four ids in the 6xxxxxxx band have art. Any other id there, such as
                // 60000002, falls to the default case and returns an empty string.
                case 60000001:
                    createThumbnailToCard(createSpecialThumbnailPath(3));
                    return createItemAndOpCardPath(createSpecialThumbnailPath(3));
                case 60000003:
                    createThumbnailToCard(createSpecialThumbnailPath(4));
                    return createItemAndOpCardPath(createSpecialThumbnailPath(4));
                case 60000004:
                    createThumbnailToCard(createSpecialThumbnailPath(6));
                    return createItemAndOpCardPath(createSpecialThumbnailPath(6));
                case 60000005:
                    createThumbnailToCard(createSpecialThumbnailPath(9));
                    return createItemAndOpCardPath(createSpecialThumbnailPath(9));
                default:
                    return "";
            }
        }
        else if (id > 50000000)
        {
            // Each 10000-wide band picks one special thumbnail. Ids 50000001 to 50009999 and
            // 50060000 up to 60000000 return an empty string.
            if (id >= 50010000 && id < 50020000)
            {
                createThumbnailToCard(createSpecialThumbnailPath(2));
                return createItemAndOpCardPath(createSpecialThumbnailPath(2));
            }
            else if (id >= 50020000 && id < 50030000)
            {
                createThumbnailToCard(createSpecialThumbnailPath(1));
                return createItemAndOpCardPath(createSpecialThumbnailPath(1));
            }
            else if (id >= 50030000 && id < 50040000)
            {
                createThumbnailToCard(createSpecialThumbnailPath(5));
                return createItemAndOpCardPath(createSpecialThumbnailPath(5));
            }
            else if (id >= 50040000 && id < 50050000)
            {
                createThumbnailToCard(createSpecialThumbnailPath(9));
                return createItemAndOpCardPath(createSpecialThumbnailPath(9));
            }
            else if (id >= 50050000 && id < 50060000)
            {
                createThumbnailToCard(createSpecialThumbnailPath(10));
                return createItemAndOpCardPath(createSpecialThumbnailPath(10));
            }
            return "";
        }
        else if (id > 40000000)
        {
            return createCharaCardPath(id);
        }
        else if (id > 30000000)
        {
            return createUnitCardPath(id);
        }
        else if (id > 20000000)
        {
            return createShipCardPath(id);
        }
        else if (id > 10000000)
        {
            createThumbnailToCard(createOptionPartThumbnailPath(id));
            return createItemAndOpCardPath(createOptionPartThumbnailPath(id));
        }
        else
        {
            return "";
        }
    }
    #endregion

    ////--------------------------------------------------
    ////サムネイルパス
    ////--------------------------------------------------
    public static string getThumbnailPath(int id)
    {
        // Uses the same id ranges and special-thumbnail choices as getCordPath, but returns the
        // thumbnail path itself and creates no texture. When a range changes in one method, the
        // other must change with it.
        if (id > 90000000)
        {
            return createSpecialThumbnailPath(7);
        }
        else if (id > 80000000)
        {
            return createItemThumbnailPath(id);
        }
        else if (id > 70000000)
        {
            return "";
        }
        else if (id > 60000000)
        {
            switch (id)
            {
                case 60000001:
                    return createSpecialThumbnailPath(3);
                case 60000003:
                    return createSpecialThumbnailPath(4);
                case 60000004:
                    return createSpecialThumbnailPath(6);
                case 60000005:
                    return createSpecialThumbnailPath(9);
                default:
                    return "";
            }
        }
        else if (id > 50000000)
        {
            if (id >= 50010000 && id < 50020000)
            {
                return createSpecialThumbnailPath(2);
            }
            else if (id >= 50020000 && id < 50030000)
            {
                return createSpecialThumbnailPath(1);
            }
            else if (id >= 50030000 && id < 50040000)
            {
                return createSpecialThumbnailPath(5);
            }
            else if (id >= 50040000 && id < 50050000)
            {
                return createSpecialThumbnailPath(9);
            }
            else if (id >= 50050000 && id < 50060000)
            {
                return createSpecialThumbnailPath(10);
            }
            return "";
        }
        else if (id > 40000000)
        {
            return createCharaThumbnailPath(id);
        }
        else if (id > 30000000)
        {
            return createUnitThumbnailPath(id);
        }
        else if (id > 20000000)
        {
            return createShipThumbnailPath(id);
        }
        else if (id > 10000000)
        {
            return createOptionPartThumbnailPath(id);
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Nothing is done when the card texture for this name is already loaded. Otherwise the card texture
    /// is registered under name + "_card". Creating it requires the main thread, so a call from any
    /// other thread queues the work on ValteRioSceneManager.m_callBack instead.
    /// </summary>
    public static void createThumbnailToCard(string name)
    {
        // createItemAndOpCardPath(name) is the texture key, so the same name always maps to the
        // same card texture.
        if (!ValteRioTextureManager.isLoad(createItemAndOpCardPath(name)))
        {
            if (Thread.CurrentThread == ValteRioSceneManager.mainThread)
            {
                ValteRioTextureManager.createTextureAndWritingTexture(
                    createItemAndOpCardPath(name), name, 300, 440, 106, 176);
            }
            else
            {
                // The loaded check above runs at call time. The queued delegate does not repeat
                // it, and it recomputes the key from the captured name when it runs.
                ValteRioSceneManager.m_callBack.Add(delegate()
                {
                    ValteRioTextureManager.createTextureAndWritingTexture(
                        createItemAndOpCardPath(name), name, 300, 440, 106, 176);
                });
            }
        }
    }

    //ユニットカードパス
    public static string createUnitCardPath(int id)
    {
        // The raw id goes into the file name without padding, so 30000001 gives
        // card/unit/msl_30000001.png under TEXTURE_PATH.
        string path = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + id + ".png";
        return path;
    }

    //キャラカードパス
    public static string createCharaCardPath(int id)
    {
        string path = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + id + ".png";
        return path;
    }

    //艦カードパス
    public static string createShipCardPath(int id)
    {
        string path = GameResourcesRoot.TEXTURE_PATH + "card/ship/wsl_" + id + ".png";
        return path;
    }

    #region createThumbnailPath サムネイルパス
    //ユニットサムネイルパス
    public static string createUnitThumbnailPath(int id, bool edit = false)
    {
        // In edit mode, id 0 is replaced by image 3 (mst_3.png). Without edit, id 0 produces
        // mst_0.png.
        if (edit && id == 0)
        {
            return GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + 3 + ".png";
        }
        string path = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + id + ".png";
        return path;
    }
    //キャラサムネイルパス
    public static string createCharaThumbnailPath(int id, bool edit = false, bool sub = false)
    {
        // With edit set, id 0 picks ct_3 when sub is false and ct_4 when sub is true. Setting sub
        // without edit has no effect, and id 0 then yields ct_0.
        if (id == 0)
        {
            if (edit && !sub)
            {
                return GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + 3 + ".png";
            }
            else if (edit && sub)
            {
                return GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + 4 + ".png";
            }
        }
        string path = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + id + ".png";
        return path;
    }

    //艦サムネイルパス
    public static string createShipThumbnailPath(int id, bool edit = false)
    {
        // Uses the same id-0 edit substitution as the unit thumbnail, with wst_3.
        if (edit && id == 0)
        {
            return GameResourcesRoot.TEXTURE_PATH + "tip/ship/wst_" + 3 + ".png";
        }
        string path = GameResourcesRoot.TEXTURE_PATH + "tip/ship/wst_" + id + ".png";
        return path;
    }

    //オプションパーツサムネイルパス
    public static string createOptionPartThumbnailPath(int id, bool edit = false)
    {
        // Uses the same id-0 edit substitution, with op_3.
        if (edit && id == 0)
        {
            return GameResourcesRoot.TEXTURE_PATH + "tip/op/op_" + 3 + ".png";
        }
        string path = GameResourcesRoot.TEXTURE_PATH + "tip/op/op_" + id + ".png";
        return path;
    }

    public static string createItemThumbnailPath(int id)
    {
        string path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + id + ".png";
        return path;
    }

    public static string createSpecialThumbnailPath(int id)
    {
        // Pads to two digits: 7 gives tip/special/item_07.png and 10 gives item_10.png.
        string path = GameResourcesRoot.TEXTURE_PATH + "tip/special/item_" + string.Format("{0:00}.png", id);
        return path;
    }

    #endregion

    #region createThumbnailPath チーム,フォース,メニュー
    //コマ用アイコンパス
    public static string createComaTipPath(int id)
    {
        // Character ids above 40000000 always use catin image bcat_0. The same image is the
        // fallback for every failed icon lookup and for ids at or below 20000000.
        if (id > 40000000)
        {//キャラ
            return GameResourcesRoot.TEXTURE_PATH + "battle/catin/bcat_0.png";
        }
        else if (id > 30000000)
        {//ユニット

            int unitid = id;
            // Builds a unit object from the id only to read getGraphicID(). unitid keeps the
            // original id in case id is replaced below.
            MSObject obj = MSObject.createObjectNoSave(id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT);

            // Switches to the graphic id only if it is positive and its icon exists in the
            // archive. Otherwise id stays the unit id.
            if (obj.getGraphicID() > 0 && FileLoader.isFileInArchive(GameResourcesRoot.TEXTURE_PATH + "icon/icon_" + obj.getGraphicID() + ".png"))
            {
                id = obj.getGraphicID();
            }

            // The fallback order is the graphic-id icon, then the unit's own icon, then bcat_0.
            if (!FileLoader.isFileInArchive(GameResourcesRoot.TEXTURE_PATH + "icon/icon_" + id + ".png"))
            {
                if (unitid != id)
                {
                    if (!FileLoader.isFileInArchive(GameResourcesRoot.TEXTURE_PATH + "icon/icon_" + unitid + ".png"))
                    {
                        return GameResourcesRoot.TEXTURE_PATH + "battle/catin/bcat_0.png";
                    }
                    return GameResourcesRoot.TEXTURE_PATH + "icon/icon_" + unitid + ".png";
                }
                return GameResourcesRoot.TEXTURE_PATH + "battle/catin/bcat_0.png";
            }

            return GameResourcesRoot.TEXTURE_PATH + "icon/icon_" + id + ".png";
        }
        else if (id > 20000000)
        {//艦
            int shipid = id;
            // Ships follow the same order as units: graphic-id icon, own-id icon, then bcat_0.
            WSObject obj = WSObject.createObjectNoSave(id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT);

            if (obj.getGraphicID() > 0 && FileLoader.isFileInArchive(GameResourcesRoot.TEXTURE_PATH + "icon/icon_" + obj.getGraphicID() + ".png"))
            {
                id = obj.getGraphicID();
            }

            if (!FileLoader.isFileInArchive(GameResourcesRoot.TEXTURE_PATH + "icon/icon_" + id + ".png"))
            {
                if (shipid != id)
                {
                    if (!FileLoader.isFileInArchive(GameResourcesRoot.TEXTURE_PATH + "icon/icon_" + shipid + ".png"))
                    {
                        return GameResourcesRoot.TEXTURE_PATH + "battle/catin/bcat_0.png";
                    }
                    return GameResourcesRoot.TEXTURE_PATH + "icon/icon_" + shipid + ".png";
                }
                return GameResourcesRoot.TEXTURE_PATH + "battle/catin/bcat_0.png";
            }

            return GameResourcesRoot.TEXTURE_PATH + "icon/icon_" + id + ".png";
        }
        return GameResourcesRoot.TEXTURE_PATH + "battle/catin/bcat_0.png";
    }


    public static string createItemAndOpCardPath(string path)
    {
        // The suffix turns a thumbnail path into the name under which createThumbnailToCard checks
        // and registers the card texture. getCordPath returns this same string.
        return path + "_card";
    }

    ////--------------------------------------------------
    ////コマーシャルパス
    ////--------------------------------------------------
    public static string createCatinPath(int id)
    {
        // The id is not padded, so 0 gives battle/catin/bcat_0.png, the image that
        // createComaTipPath falls back to.
        string path = GameResourcesRoot.TEXTURE_PATH + "battle/catin/bcat_" + id + ".png";
        return path;
    }

    ////--------------------------------------------------
    ////会話パス
    ////--------------------------------------------------
    public static string createConversationPath(int id)
    {
        string path = GameResourcesRoot.TEXTURE_PATH + "battle/chara/bcon_" + id + ".png";
        return path;
    }

    ////--------------------------------------------------
    ////オペレーター用パス
    ////--------------------------------------------------
    public static string createOperatorPath(int index)
    {
        // Pads to three digits: 19 gives menu/operator/ope_019.png.
        string path = GameResourcesRoot.TEXTURE_PATH + "menu/operator/ope_" + string.Format("{0:000}.png", index);
        return path;
    }

    ////--------------------------------------------------
    ////ホーム用パス
    ////--------------------------------------------------
    public static string createHomeBasePath(int index)
    {
        // Uses the same three-digit padding as createOperatorPath, under top/.
        string path = GameResourcesRoot.TEXTURE_PATH + "top/top_" + string.Format("{0:000}.png", index);
        return path;
    }

    ////--------------------------------------------------
    ////戦闘用パス
    ////--------------------------------------------------
    #region createBattle
    #region　自機

    public static string createBattleUnitShipPath(int id)
    {
        // Animation data is a .bytes file under UNIT_PATH rather than TEXTURE_PATH: id 5 gives
        // anim/5_a.bytes.
        string path = GameResourcesRoot.UNIT_PATH + "anim/" + id + "_a.bytes";
        return path;
    }

    #endregion
    #endregion
    #endregion

    #region フォントシステムを略す

    /// <summary>
    /// Shorthand for ValteRioFontSystem.ValteRioStringData.createObject.
    /// </summary>
    public static ValteRioFontSystem.ValteRioStringData T(string s, float size, UnityEngine.Color c)
    {
        return ValteRioFontSystem.ValteRioStringData.createObject(s, size, c);
    }

    #endregion

    public static System.DateTime getTimeNow()
    {
        // Both time helpers here read the clock from GlobalDatas.m_userdata.
        return GlobalDatas.m_userdata.getTimeNow();
    }

    /// <summary>
    /// Produces yyyy/MM/dd HH:mm with no seconds. Month, day, hour and minute are zero-padded to
    /// two digits, with the hour on the 24-hour clock; the year is written as-is.
    /// </summary>
    public static string getTimeNow_string() {
        string str;
        string year;
        string month;
        string day;
        string hour;
        string minute;

        str = string.Empty;
        System.DateTime dt = getTimeNow();

        year = dt.Year.ToString();
        month = string.Format("{0:00}", dt.Month);
        day = string.Format("{0:00}", dt.Day);
        hour = string.Format("{0:00}", dt.Hour);
        minute = string.Format("{0:00}", dt.Minute);

        str = year + "/" + month + "/" + day + " " + hour + ":" + minute;

        return str;
    }
    
    #region アイテムステータス
    public static bool isItemStatus(int type, string itemid)
    {
        // type selects the list: 0 for units, 1 for chars, 2 for ships, 3 for ops; any other type
        // returns false. Every entry whose m_item_id equals itemid is checked, and the first one
        // whose status passes isCheck returns true. A duplicate id with a failing status does not
        // stop the search.
        switch (type)
        {
            case 0:
                for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
                {
                    if (GlobalDatas.m_userdata.m_units[i].m_item_id == itemid)
                    {
                        if (isCheck(GlobalDatas.m_userdata.m_units[i].status))
                        {
                            return true;
                        }
                    }
                }
                break;
            case 1:
                for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
                {
                    if (GlobalDatas.m_userdata.m_chars[i].m_item_id == itemid)
                    {
                        if (isCheck(GlobalDatas.m_userdata.m_chars[i].status))
                        {
                            return true;
                        }
                    }
                }
                break;
            case 2:
                for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
                {
                    if (GlobalDatas.m_userdata.m_ships[i].m_item_id == itemid)
                    {
                        if (isCheck(GlobalDatas.m_userdata.m_ships[i].status))
                        {
                            return true;
                        }
                    }
                }
                break;
            case 3:
                for (int i = 0; i < GlobalDatas.m_userdata.m_ops.Count; i++)
                {
                    if (GlobalDatas.m_userdata.m_ops[i].m_item_id == itemid)
                    {
                        if (isCheck(GlobalDatas.m_userdata.m_ops[i].status))
                        {
                            return true;
                        }
                    }
                }
                break;
        }
        return false;
    }

    public static bool isCheck(short status)
    {
        // 4, 11, 31 and 32 are ItemStatus.TRADE_REQUEST, TRADE_REPLIED, FM_SELLING and FM_BIDDING.
        // Every other code fails, including 33 FM_SOLD and 34 FM_BIDDED.
        if (status == 4 || status == 11 || status == 31 || status == 32)
        {
            return true;
        }
        return false;
    }

    public static short getItemStatus(int type, string itemid)
    {
        // Returns the status of the first entry whose m_item_id matches, using the same
        // type-to-list mapping as isItemStatus. An unknown type or a missing id returns 0, the
        // same value as ItemStatus.USED, so the result alone cannot tell "not found" from USED.
        switch (type)
        {
            case 0:
                for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
                {
                    if (GlobalDatas.m_userdata.m_units[i].m_item_id == itemid)
                    {
                        return GlobalDatas.m_userdata.m_units[i].status;
                    }
                }
                break;
            case 1:
                for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
                {
                    if (GlobalDatas.m_userdata.m_chars[i].m_item_id == itemid)
                    {
                        return GlobalDatas.m_userdata.m_chars[i].status;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
                {

                    if (GlobalDatas.m_userdata.m_ships[i].m_item_id == itemid)
                    {
                        return GlobalDatas.m_userdata.m_ships[i].status;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < GlobalDatas.m_userdata.m_ops.Count; i++)
                {
                    if (GlobalDatas.m_userdata.m_ops[i].m_item_id == itemid)
                    {
                        return GlobalDatas.m_userdata.m_ops[i].status;
                    }
                }
                break;
        }
        return 0;
    }
    #endregion
    /// <summary>
    /// 立ち絵の位置を変えるオペレーター(BlockSale と同じ 19)
    /// </summary>
    public enum sOperator
    {
        LaraMeitler = 19,
    }

    #region RequestStatus

    /// <summary>
    /// These are the numeric codes stored in the short status fields read by isCheck and
    /// getItemStatus. Values 12 to 30 are unassigned.
    /// </summary>
    public enum ItemStatus
    {
        USED = 0,
        ACTIVE = 1,
        KILLED = 2,
        COLLABO_OFFERED = 3,
        TRADE_REQUEST = 4,
        TRADE_COMPLETION = 5,
        REBUILD_USED = 6,
        USED_DEVELOP = 7,
        USED_DESIGN = 8,
        USED_STRENGTHENING = 9,
        DISPOSAL = 10,
        TRADE_REPLIED = 11,
        //フリーマーケット用
        FM_SELLING = 31,
        FM_BIDDING = 32,
        FM_SOLD = 33,
        FM_BIDDED = 34,
    }


    #endregion

    #region デリゲートなどの初期化

    /// <summary>
    /// Generic void callbacks taking one, two or three values.
    /// </summary>
    public delegate void SetCallback<T>(T val) ;
    public delegate void SetCallback<T, T2>(T val, T2 val2) ;
    public delegate void SetCallback<T, T2, T3>(T val, T2 val2, T3 val3) ;

    #endregion

    #region 切り出し

    #region Xorshift128

    /// <summary>
    /// A System.Random subclass whose Next overloads run a xorshift generator on four int words.
    /// NextDouble, NextBytes and other members not overridden here still use the base Random state.
    /// </summary>
    private class Xorshift128 : System.Random
    {

        private int w;
        private int x; 
        private int y; 
        private int z; 

        /// <summary>
        /// DateTime.Now.Ticks is truncated to its low 32 bits for the seed.
        /// </summary>
        public Xorshift128()
            : this((int)System.DateTime.Now.Ticks)
        {

        }

        public Xorshift128(int seed)
        {
            w = seed;
            // C# masks an int shift count to its low five bits, so the left shift is by (16 +
            // seed) & 31, and the arithmetic >> 16 then sign-extends. For seed = 1 this gives x =
            // 2, y = 3 and z = 1.
            x = (seed << (16 + seed)) >> 16;
            y = w + x;
            z = x ^ y;
        }

        public override int Next()
        {
            // One xorshift step: t mixes the oldest word, the words shift x <- y <- z <- w, and
            // the new w combines w with t. All shifts are on signed int, so >> is arithmetic and
            // the result can be negative.
            int t = x ^ (x << 11);
            x = y;
            y = z;
            z = w;
            return w = (w ^ (w >> 19)) ^ (t ^ (t >> 8));
        }
        public override int Next(int minValue, int maxValue)
        {
            // The >> 1 keeps the value away from int.MinValue, which Math.Abs would reject.
            // Math.Abs then makes it non-negative, and % maps it into [0, maxValue - minValue)
            // before the offset is added. Equal bounds divide by zero.
            return Math.Abs(Next() >> 1) % (maxValue - minValue) + minValue;
        }
        public override int Next(int maxValue)
        {
            // Delegates to Next(0, maxValue), so a maxValue of 0 divides by zero.
            return Next(0, maxValue);
        }
    }

    #endregion
    #region 属性設定

    public enum UNIT_TYPE
    {
        /// <summary>
        /// createComaTipPath passes NORMAL_UNIT when it builds its temporary unit and ship objects.
        /// </summary>
        NORMAL_UNIT = 0,//通常ユニット
        RAID_BOSS = 1,//討伐ボスユニット
        RARE_RAID_BOSS = 2,//レア討伐ボスユニット
    }

    public enum WEAPON_TYPE
    {
        ROCKET_LAUNCHER = 16,//ロケットランチャー
        MISSILE_LAUNCHER = 17,//ミサイルランチャー
    }

    public enum ENEMY_AI
    {
        ENEMY_RAID_BOSS = 90,//レイドボス
    }

    /// <summary>
    /// Loads weapon-attribute entries from weapon_attribute.xml into a static list and answers
    /// lookups by linear search over it. Every lookup misses until init has loaded the file.
    /// </summary>
    public class AttributeSetting {
        #region AttributeSetting

        protected struct Info
        {
            /// <summary>
            /// Equals the loop index that produced the entry, so ids run from 0 to 99 with gaps
            /// where reading failed.
            /// </summary>
            public int id;
            public int num;
            /// <summary>
            /// A comma-split name list; getBaseAttributeName returns its element 0.
            /// </summary>
            public string[] names;
        }

        /// <summary>
        /// Shared by all callers and rebuilt by init.
        /// </summary>
        protected static List<Info> m_list = new List<Info>();

        public static void init()
        {
            // A missing file returns before Clear, so calling init again without the file keeps
            // the earlier entries.
            if (!FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + "weapon_attribute.xml"))
            {
                return;
            }

            m_list.Clear();
            ValteRioXmlReader.ReadData data = ValteRioXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "weapon_attribute.xml", false);
            // Probes ids 0 to 99. Any id whose num or name read or parse throws is logged and
            // skipped, leaving a gap, and ids above 99 are never read.
            for (int i = 0; i < 100; i++)
            {
                Info info;
                info = new Info();
                try
                {
                    info.id = i;
                    info.num = int.Parse(data.getData("WA/ID" + i + "/num"));
                    info.names = data.getData("WA/ID" + i + "/name").Split(new char[1] { ',' });
                    m_list.Add(info);
                }
                catch (System.Exception e)
                {
                    ValteRioDebugLogSystem.debugLog(e);
                }
            }
        }

        /// <summary>
        /// Returns -1 for an id absent from the list, including before init.
        /// </summary>
        public static int getAttributeNum(byte attribute)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (attribute == m_list[i].id)
                {
                    return m_list[i].num;
                }
            }
            return -1;
        }

        public static string[] getAttributeNames(byte attribute)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (attribute == m_list[i].id)
                {
                    return m_list[i].names;
                }
            }
            return null;
        }

        /// <summary>
        /// Takes a short but can only match ids 0 to 99. Returns null when the id is absent.
        /// </summary>
        public static string getBaseAttributeName(short attribute)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (attribute == m_list[i].id)
                {
                    return m_list[i].names[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Drops the last decimal digit for values of 10 or more, so 23 gives 2 and 234 gives 23.
        /// Values 0 to 9 come back unchanged.
        /// </summary>
        public static byte getBaseAttribute(short attribute)
        {
            if (attribute >= 10)
            {
                return (byte)(attribute / 10);
            }
            return (byte)attribute;
        }
        #endregion
    }

    #region　武器レンジー

    /// <summary>
    /// Uses the same loading and lookup scheme as AttributeSetting, but reads weapon_range.xml
    /// under the WR/ root into its own separate list.
    /// </summary>
    public class WeaponRangeSetting
    {

        protected struct Info
        {
            public int id;
            public int num;
            public string[] names;
        }

        protected static List<Info> m_list = new List<Info>();

        public static void init()
        {
            // Unlike AttributeSetting.init, a missing file is logged before returning. The old
            // list is still kept.
            if (!FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + "weapon_range.xml"))
            {
                ValteRioDebugLogSystem.debugLog("nofile : " + GameResourcesRoot.DATA_BASE_PATH + "weapon_range.xml");
                return;
            }

            m_list.Clear();
            ValteRioXmlReader.ReadData data = ValteRioXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "weapon_range.xml", false);
            for (int i = 0; i < 100; i++)
            {
                Info info;
                info = new Info();
                try
                {
                    info.id = i;
                    info.num = int.Parse(data.getData("WR/ID" + i + "/num"));
                    info.names = data.getData("WR/ID" + i + "/name").Split(new char[1] { ',' });
                    m_list.Add(info);
                }
                catch (System.Exception e)
                {
                    ValteRioDebugLogSystem.debugLog(e);
                }
            }
        }

        /// <summary>
        /// Returns -1 when the id is absent or init has not loaded the file.
        /// </summary>
        public static int getAttributeNum(byte attribute)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (attribute == m_list[i].id)
                {
                    return m_list[i].num;
                }
            }
            return -1;
        }

        public static string[] getAttributeNames(short attribute)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (attribute == m_list[i].id)
                {
                    return m_list[i].names;
                }
            }

            return null;
        }

        public static string getBaseAttributeName(short attribute)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (attribute == m_list[i].id)
                {
                    return m_list[i].names[0];
                }
            }
            return null;
        }

        public static byte getBaseAttribute(short attribute)
        {
            if (attribute >= 10)
            {
                return (byte)(attribute / 10);
            }
            return (byte)attribute;
        }

        /// <summary>
        /// Splits a packed value into its decimal digits, most significant first: 123 gives {1, 2,
        /// 3}, 45 gives {4, 5}, 7 gives {7}. A value of 1000 or more keeps extra digits in the
        /// first element, so 1234 gives {12, 3, 4}.
        /// </summary>
        public static byte[] getAttributeArray(int type)
        {
            byte[] arr = null;
            if (type >= 100)
            {
                arr = new byte[]{
								(byte)(type / 100),
								(byte)(type % 100 / 10),
								(byte)(type % 10)
							};
            }
            else if (type >= 10)
            {
                arr = new byte[]{
								(byte)(type / 10),
								(byte)(type % 10)	
							};
            }
            else
            {
                arr = new byte[]{
								(byte)type
							};
            }

            return arr;
        }
    }

    #endregion

    public static string getWeaponRangeNames(short attribute)
    {
        // Treats attribute as up to three packed digits and joins the BattleTypeString entry for
        // each digit with a full-width slash. For example, 123 gives 近距離／中距離／遠距離 and 20 gives
        // 中距離／-. Each digit indexes the seven-entry array directly, so a digit of 7 to 9 throws
        // IndexOutOfRangeException.
        System.Text.StringBuilder chr = new System.Text.StringBuilder();
        short atb = attribute;
        if (attribute >= 100)
        {
            chr.Append(BattleTypeString[atb / 100]);
            chr.Append("／");
            // Each %= strips the digit just used, leaving the lower digits for the next index.
            atb %= 100;
            chr.Append(BattleTypeString[atb / 10]);
            chr.Append("／");
            atb %= 10;
            chr.Append(BattleTypeString[atb]);
        }
        else if (attribute >= 10)
        {
            chr.Append(BattleTypeString[atb / 10]);
            chr.Append("／");
            atb %= 10;
            chr.Append(BattleTypeString[atb]);
        }
        else
        {
            chr.Append(BattleTypeString[attribute]);
        }
        return chr.ToString();
    }

    public static string getAttributeNames(short attribute)
    {
        // Splits digits the same way, against the eight-entry WeaponCategoryString. 45 gives
        // 實體彈／光束, and a digit of 8 or 9 throws IndexOutOfRangeException.
        System.Text.StringBuilder chr = new System.Text.StringBuilder();
        short atb = attribute;
        if (attribute >= 100)
        {
            chr.Append(WeaponCategoryString[atb / 100]);
            chr.Append("／");
            atb %= 100;
            chr.Append(WeaponCategoryString[atb / 10]);
            chr.Append("／");
            atb %= 10;
            chr.Append(WeaponCategoryString[atb]);
        }
        else if (attribute >= 10)
        {
            chr.Append(WeaponCategoryString[atb / 10]);
            chr.Append("／");
            atb %= 10;
            chr.Append(WeaponCategoryString[atb]);
        }
        else
        {
            chr.Append(WeaponCategoryString[attribute]);
        }
        return chr.ToString();
    }
    #endregion
    #endregion
}
