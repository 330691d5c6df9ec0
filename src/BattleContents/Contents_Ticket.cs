/*
 * When run, this container content grants a fixed count of one ticket through BattleChecker and
 * posts a guide message showing that count.
 */
using UnityEngine;

namespace BattleContents {
	// コンテナの統合プログラム
	class Contents_Ticket : ContainerContentsBase {
		private int num;
		public Contents_Ticket() : base() {
			num = 1;
		}
		//---------------------------------
		// ガチャチケット1個(共通配布)
		//---------------------------------
		public override void exec(UnitManager manager, BattleUnit unit) {
			BattleChecker.addTicket(num);
			BattleScene.addGuideMessage("寶箱破壊：獲得" + num.ToString() + "張轉蛋券！");
		}
	}
}
