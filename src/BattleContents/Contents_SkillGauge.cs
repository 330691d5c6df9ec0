/*
 * Adds a random fraction of the special gauge maximum to the battle gauge, with per set once in
 * the constructor, then posts a guide message.
 */
using UnityEngine;

namespace BattleContents {
	// コンテナの統合プログラム
	class Contents_SkillGauge : ContainerContentsBase {
		private float per;
		public Contents_SkillGauge() : base() {
			// per is 0.5 plus a tenth of getRandum(6). If that call returns 2, per is 0.7 and exec
			// adds 0.7 × SPECIAL_GAUGE_MAX, truncated to short.
			per = 0.5f + 0.1f * GameParameter.getRandum(6);
		}
		//---------------------------------
		// 戦闘メモリゲージ+?%
		//---------------------------------
		public override void exec(UnitManager manager, BattleUnit unit) {
			BattleScene.addGauge((short)(BattleScene.SPECIAL_GAUGE_MAX * per));
			BattleScene.addGuideMessage("寶箱破壊：戰鬥記憶獲得！技能組合値將上升。");
		}
	}
}
