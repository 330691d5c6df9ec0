/*
 * Holds the tutorial dialogue as a table ordered by position and hands callers the entries they
 * ask for by index. Each entry is a list of text segments, and TEXT builds each segment with its
 * own color, so one line of dialogue can mix plain white text with highlighted words.
 * createTutorialText rebuilds the whole table on every call and then copies out the requested
 * entries in the order the ids were given. The two highlight colors are read from
 * TutorialMenuScene's static fields at the start of each call, so the table itself keeps no state
 * between calls.
 */
using System.Collections.Generic;
using static ValteRioFontSystem;
using UnityEngine;

/// <summary>
/// Has no fields and only static methods, so callers use it without creating an instance, and no
/// state carries over from one call to the next.
/// </summary>
internal class TutorialTextDataBase
{
	/// <summary>
	/// Wraps ValteRioStringData.createObject with a fixed 0.9f as its second argument for every
	/// tutorial piece, so all tutorial text shares that setting; changing it here changes every
	/// line at once.
	/// </summary>
	public static ValteRioStringData TEXT(string s, Color c)
	{
		// s and c are passed on exactly as received, so which color each segment gets is decided
		// entirely by the calls in createTutorialText.
		return ValteRioStringData.createObject(s, 0.9f, c);
	}

	/// <summary>
	/// Returns one inner list per id, in the same order as ids; each id is a zero-based position in
	/// the table built below. For example, createTutorialText(1, 2) yields the welcome line
	/// followed by the guide's self-introduction, and createTutorialText(4) yields one entry of
	/// three segments: white text, 「轉蛋」 in textColor2, then white text. Calling it with no
	/// arguments returns an empty list. Passing a null array explicitly throws when ids.Length is
	/// read.
	/// </summary>
	public static List<List<ValteRioStringData>> createTutorialText(params int[] ids)
	{
		// Starts as null and is assigned before the loop, so the method never returns null; it
		// only throws or returns a list.
		List<List<ValteRioStringData>> list = null;
		// White is the default for plain dialogue. Most segments in the table use it, including
		// one quoted label, 「Ｇ選單」, that is not highlighted.
		Color white = Color.white;
		// Color is a struct, so this local is a copy taken when the call starts. A later change to
		// TutorialMenuScene.m_textColor1 affects only the next call, not lists already returned.
		// In the table it marks items and rules such as 轉蛋券, ＧＰ, 搭載上限 and the half-strength
		// terrain warning.
		Color textColor = TutorialMenuScene.m_textColor1;
		// Also copied once per call. In the table it mostly marks quoted on-screen labels the
		// player is told to tap, such as 「編成」, 「任務出擊」 and 「強化」, and a few other key phrases.
		Color textColor2 = TutorialMenuScene.m_textColor2;
		// The table is positional: entry i answers id i, and nothing else maps ids to lines.
		// Entries whose only text is 秘密 sit at positions 0, 11, 12 and 13 and once more near the
		// end. They still take up their slots, which is why the first welcome line is id 1.
		// Removing or inserting any entry shifts every later id and changes what existing callers
		// display without any error, so appending at the end is the only edit that leaves current
		// ids pointing at the same text. Every call allocates a new table and new segment objects
		// for all entries, even when only one id is requested.
		List<List<ValteRioStringData>> list2 = new List<List<ValteRioStringData>>
		{
			new List<ValteRioStringData> { TEXT("秘密", white) },
			new List<ValteRioStringData>
			{
				TEXT("歡迎來到\n鋼彈 G世紀 新天地！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("我是為您解說遊戲規則的\n諾爾．安達莎。\n請多多指教。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("這裡是鋼彈世界，您必須完成指派任務，\n培養各種機動戰士及駕駛員，並以組成最強隊伍為目標。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("接下來，就先從完成機動戰士(MS)入手的任務開始，\n請先點選下方的", white),
				TEXT("「轉蛋」", textColor2),
				TEXT("圖示。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("恭喜完成任務！\n似乎抽到了不錯的MS呢！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("只要持有足夠的", white),
				TEXT("轉蛋券", textColor),
				TEXT("或使用", white),
				TEXT("ＧＰ（付費貨幣）", textColor),
				TEXT("便能進行轉蛋。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("請善加利用轉蛋徵召新MS及角色，\n有助於您完成指派任務。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("出任務前，請先將MS及角色編制一組小隊。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("現在，就請實際操作編制一組新隊伍。\n請先點選左下方的", white),
				TEXT("「編成」", textColor2),
				TEXT("圖示。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("優秀的部隊編制，能夠在任務及\nG競技場（對戰）中戰鬥中獲得勝利。", white)
			},
			new List<ValteRioStringData> { TEXT("秘密", white) },
			new List<ValteRioStringData> { TEXT("秘密", white) },
			new List<ValteRioStringData> { TEXT("秘密", white) },
			new List<ValteRioStringData>
			{
				TEXT("請點選空出的位置\n就可以手動組編隊伍，\n接下來，試試更輕鬆的", white),
				TEXT("「自動編成」", textColor2),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("自動編隊可以依據您的喜好調整局部設定，\n現在請先試用", white),
				TEXT("自動", textColor2),
				TEXT("完成隊伍編制。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("部隊編制完畢。\n", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("此外，請務必留意戰艦的", white),
				TEXT("搭載上限", textColor),
				TEXT("，\n範圍許可內，可自由編制隊伍。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("如要編制擅長的部隊模式，\n", white),
				TEXT("只要點選空白位置就能從選單中挑選。", textColor),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("編隊時請注意，\n戰鬥中，即使MS沒有駕駛員也能出擊，\n", white),
				TEXT("但如果只派出駕駛員卻無MS是不允許出任務的。", textColor)
			},
			new List<ValteRioStringData>
			{
				TEXT("另外，當任務地形和MS的地形適應性不合時，\n雖然仍可出擊，", white),
				TEXT("但MS的戰鬥能力會因此減半", textColor),
				TEXT("，\n請多加留意。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("接下來，", white),
				TEXT("為了確認艦隊", textColor2),
				TEXT("\n請選擇", white),
				TEXT("「決定」", textColor2),
				TEXT("回到據點吧。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("現在要為您解說「任務」。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("每項任務中，參與鋼彈系列中的名場面，\n盡情享受戰鬥，並迎接勝利的喜悅吧！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("每次出擊任務時都會", white),
				TEXT("消耗EN", textColor),
				TEXT("。\n減少的EN會隨時間回復。此外，\n也能使用道具", white),
				TEXT("「回復任務EN」", textColor2),
				TEXT("進行回復。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("了解後，就實際出擊一次任務吧。\n請點選畫面右下方的", white),
				TEXT("「任務出擊」", textColor2),
				TEXT("圖示。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("從這裡選擇要出擊的系列或任務。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("請選擇模擬實戰的關卡。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("在這邊可以請求好友進行協助、\n最多可以選擇四個道具上戰場。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("另外、選擇", white),
				TEXT("「團隊資訊」", textColor2),
				TEXT("的地方後\n可以進行編隊確認及變更。\n※新手引導中暫時無法進行此動作。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("那麼，緊接著", white),
				TEXT("開始任務", textColor2),
				TEXT("吧。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("將敵人全部擊破的話、任務就可以過關", textColor2),
				TEXT("、\n但如果是自軍", white),
				TEXT("母艦被擊破", textColor),
				TEXT("或是", white),
				TEXT("時間超過", textColor2),
				TEXT("的話\n任務就會失敗，請特別注意喔。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("觸發任務條件時，便會啟動「世代爆發」，\n出現更強大的敵人。\n此時危險性提高，建議您提升部隊等級後，再進行挑戰。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("終於要開始戰鬥了！\n請努力打倒敵人！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("首先請您", white),
				TEXT("移動", textColor2),
				TEXT("MS。\n點選MS出現圓圈後，\n按住MS並拖曳到敵方的圓圈上。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("連線後，MS會自動朝敵方移動。\n", white),
				TEXT("當進入MS的射程範圍時，便會自動開始", white),
				TEXT("攻擊。", textColor2)
			},
			new List<ValteRioStringData>
			{
				TEXT("目前的MS射程為近距離，\n所以只要靠近敵方便會", white),
				TEXT("自動開始攻擊", textColor2),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("朝沒有任何敵人占據的地方拖曳時，\nMS便會朝該地點移動。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("拖曳到我方的MS上，便會跟隨該MS\n開始攻擊相同敵人。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("戰鬥中受損的MS可拖曳到母艦進行修復，\n但一次只能", white),
				TEXT("修理", textColor2),
				TEXT("一台MS。\n修復完畢後，便會自動出擊。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("接著，請您試著任意移動機體。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("遇上前方敵人", white),
				TEXT("增援", textColor),
				TEXT("！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("敵人的總數不會只有一開始出現的數量，\n也會有中途出現的敵人，\n因此戰鬥直到最後一刻，都不能大意。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("仔細注意，會發現在敵方增援中\n有一架", white),
				TEXT("帶有「超」標誌的MS", textColor),
				TEXT("！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("擊破此敵機的MS\n會成為", white),
				TEXT("「超強氣」", textColor2),
				TEXT("狀態，在一定時間內", white),
				TEXT("攻擊速度會倍增", textColor2),
				TEXT("，\n可多加利用！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("此外在無任何MS的地方點選滑動，\n便能捲動戰場畫面。\n馬上操作看看吧！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("做得好！\n操作上看起來也相當熟練！\n最後，就讓我教您", white),
				TEXT("技能組合", textColor2),
				TEXT("吧！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("所謂技能組合，是將角色技能所增加的數值，\n在一定時間內反映在全部角色上的\n招牌", white),
				TEXT("必殺技", textColor2),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("右下方的技能表，進入任務開始戰鬥後，\n便會逐漸開始累積。\n", white),
				TEXT("到達MAX，便可點選發動技能", textColor2),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("這次已經先累積好技能表了\n", white),
				TEXT("請點選", textColor2),
				TEXT("並操作看看。", white)
			},
			new List<ValteRioStringData> { TEXT("再來，將增援的敵機一一擊落吧！", white) },
			new List<ValteRioStringData>
			{
				TEXT("您似乎陷入苦戰呢…。\n雖然仍未滿足勝利條件，\n這回就特別將勝利送給您！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("確認敵軍已全滅！\n恭喜完成任務！真是了不起！！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("雖然這次並沒出現，\n但在戰場上可能會有", white),
				TEXT("隱藏寶物存在", textColor2),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("因為寶箱中可能藏有卡牌或是CAPITAL\n請務必在任務結束前點選寶箱\n獲得所有的獎勵吧！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("平安完成任務後，便會進入結算畫面。\n可拿到", white),
				TEXT("ＣＡＰＩＴＡＬ", textColor2),
				TEXT("且全員可獲得", white),
				TEXT("ＥＸＰ", textColor2),
				TEXT("、\n還有過關的", white),
				TEXT("卡片獎勵", textColor2),
				TEXT("喔。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("也會贈送GJ點數\n給一起出擊的朋友，作為支援獎勵。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("接著就回到據點吧。\n請選擇畫面右下方的", white),
				TEXT("「據點ＴＯＰ」", textColor2),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("在此處會授予", white),
				TEXT("報酬卡", textColor2),
				TEXT("。\n當報酬較多時，只要上下移動畫面\n便能捲到下方查看。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("確認完後\n請按下右下方的", white),
				TEXT("「據點ＴＯＰ」", textColor2),
				TEXT("圖示。", white)
			},
			new List<ValteRioStringData> { TEXT("快到教學尾聲了，\n請打起精神來。", white) },
			new List<ValteRioStringData>
			{
				TEXT("接著就學強化吧。\n請先點選右下方的", white),
				TEXT("「強化」", textColor2),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("此處可以進行各種開發、強化、設計。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("『MS／戰艦\u3000開發』\n", textColor2),
				TEXT("當MS／戰艦到達一定等級時\n開發不同武裝並進行變更。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("『MS\u3000設計』\n", textColor2),
				TEXT("將2種不同的MS合成，\n並產生新卡片。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("『MS／戰艦／角色\u3000強化』\n", textColor2),
				TEXT("將其他MS／戰艦／角色消耗在強化目標上，使強化目標升級。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("這次就先用剛得到的卡片，\n試著強化MS吧。\n請選擇", white),
				TEXT("「MS 強化」", textColor2),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("請選擇左側的", white),
				TEXT("「MS強化」", textColor2),
				TEXT("欄位\n並從MS清單中選擇強化目標。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("接下來，右側置放強化素材，\n也可利用為簡便的", white),
				TEXT("「推薦素材」", textColor2),
				TEXT("指令，\n這次就先試試看推薦素材指令吧！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("自動放置在素材欄位。\n點選素材欄位也能進入清單內，\n改以手動選擇素材。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("強化準備已經完成了\n請按下", white),
				TEXT("「強化」", textColor2),
				TEXT("指令開始執行強化。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("恭喜您。\n等級提升了！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("這種強化方式比從任務中獲得EXP\n可以更快提升等級。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("此外，使用相同的MS卡進行強化時，\n也有機會突破", white),
				TEXT("等級上限的最大值", textColor2),
				TEXT("，\n試請務必嘗試看看。", white)
			},
			new List<ValteRioStringData> { TEXT("接著，回到開發選單。", white) },
			new List<ValteRioStringData>
			{
				TEXT("最後，由我簡單說明據點的功能。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("據點有等級之分，只要提升等級\n便能", white),
				TEXT("增加任務EN及朋友數量的上限", textColor2),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("只要執行戰績任務及G競技場(對戰)\n便能逐漸提升據點等級。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("使用G競技場(對戰)時需要入場券\n剛剛已從任務中獲得了入場券\n因此隨時都可入場。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("以上，教學告一段落。\n特別準備完成教學任務的紀念道具送你。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("那麼，我將會在G競技場等您大駕光臨！\n辛苦了！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("歡迎來到G競技場！\n我已等候您多時了。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("在G競技場中，能夠和其他小隊的對戰。\n盡情享受對戰的樂趣！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("依據您獲得的勝利次數，將可得到\n相對應的獎品或據點的EXP\n請務必積極參與對戰吧！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("現在就立刻搜尋對戰對手吧！\n請點選右上方的", white),
				TEXT("「搜尋對戰對手」", textColor2),
				TEXT("圖示。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("似乎搜尋到一些對戰目標呢。\n那麼試著和最上方的對手對戰看看吧。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("請點選右側的", white),
				TEXT("「詳細確認」", textColor2),
				TEXT("圖示。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("可以上下移動畫面確認對戰對手的編組。\n確認完之後，請點選右上方的", white),
				TEXT("「對戰」", textColor2),
				TEXT("圖示\n開始進行戰鬥。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("戰鬥中的操作和一般任務相同。\n這次我方上場的小隊，\n請先派上我已為您準備好的成員。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("那麼請加油喔！\n期待您的戰果。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("對戰時間結束…。\n這一回合特別將勝利歸於您！\n辛苦了！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("恭喜您獲勝！\n", white),
				TEXT("在G競技場中獲得勝利，可以獲得據點EXP及獎品\n連勝時可以獲得更好的獎品。", textColor)
			},
			new List<ValteRioStringData>
			{
				TEXT("勝利不僅能得到稱號，\n更能獲得獎品，\n請盡量活用G競技場。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("請回到據點吧。", white)
			},
			new List<ValteRioStringData> { TEXT("秘密", white) },
			new List<ValteRioStringData>
			{
				TEXT("辛苦您了。\n以上，G競技場(對戰)的教學告一段落。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("接著來學", white),
				TEXT("「MS開發」", textColor2),
				TEXT("吧。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("當MS及戰艦達到一定等級時，\n可以變更為其他武裝攻擊方式。\n這就是", white),
				TEXT("「MS開發」「戰艦開發」", textColor2),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("因為這次已", white),
				TEXT("特別贈送您\n已提升好等級的MS", textColor),
				TEXT("了\n請使用這架MS練習", white),
				TEXT("「MS開發」", textColor2),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("清單上會顯示可開發的MS。\n請選擇左邊已完成等級的MS。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("從這裡可以決定MS的開發路線。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("要執行開發\n必須讓", white),
				TEXT("MS提升至一定等級", textColor),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("從畫面中選擇想開發的武裝攻擊方式\n並選擇", white),
				TEXT("「執行開發」", textColor2),
				TEXT("開始進行。\n請練習看看。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("開發後，雖然等級會回到一級\n但是能將MS變更為想要的武裝攻擊方式\n也有可能變成更高級的稀有卡。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("如果稀有度變高了，不只基礎數值會上升\n最大等級也會跟著提高，建議您多加利用此功能。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("為了開發順利，盡量強化MS\n或執行任務獲取EXP提升等級吧！", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("另外，被編入小隊內的MS無法投入開發，\n須多加留意。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("以上，請回到據點。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("畫面左下方有可以", white),
				TEXT("對全體發出指令", textColor2),
				TEXT("的按鈕。\n以選擇或長壓的方式、可以改變指示方針喔。\n", white),
				TEXT("※新手教學中暫時無法使用。", textColor)
			},
			new List<ValteRioStringData>
			{
				TEXT("畫面的右上方位置的功能是", white),
				TEXT("「Ｇ選單」", white),
				TEXT("。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("選擇G選單的話、據點的畫面會被隱藏\n並將看到其他的功能選單項目。", white)
			},
			new List<ValteRioStringData>
			{
				TEXT("商城等其他功能\n都會存在於G選單中、之後請嘗試點選看看吧。", white)
			}
		};
		// A new outer list is made for each call. It holds references to the inner lists of list2,
		// not copies of them. Those inner lists are new on every call, so results from separate
		// calls never share entries.
		list = new List<List<ValteRioStringData>>();
		// Walks ids from first to last, so the returned order matches the argument order exactly.
		// createTutorialText(5, 4) gives the congratulation line before the gacha instruction.
		// Nothing is sorted or deduplicated.
		for (int i = 0; i < ids.Length; i++)
		{
			// The List indexer checks bounds, so an id that is negative or at or beyond
			// list2.Count throws ArgumentOutOfRangeException and no partial list is returned. A
			// repeated id adds the same inner list object again. Within one result, changing one
			// occurrence therefore changes the other as well.
			list.Add(list2[ids[i]]);
		}
		// The result's Count always equals ids.Length, since exactly one entry is added per id or
		// the method throws before reaching this line.
		return list;
	}
}
