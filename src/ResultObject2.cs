/// <summary>
/// Holds nested plain data objects for result values: unit and character levels and item ids,
/// level-up, MVP and leader flags, experience, a friend's unit and character data taken from a
/// FriendData_Quest, and a lost op id. The nested types share no state and need no call order.
/// </summary>
public class ResultObject2
{
	//[宝玉用]ユニットと女神の情報
	public class ResultObjectBase
	{
		public short unit_lv;
		public short chara_lv;
		/// <summary>
		/// Item ids are strings that start as "0" rather than null until assigned.
		/// </summary>
		public string unit_item_id = "0";
		public string chara_item_id = "0";
		public int op_id = 0;
		public int friend_unit_id = 0;
		public int friend_chara_id = 0;
	}

	//[宝玉用]ユニットと女神の情報
	public class ResultObjectForce
	{
		public short unit_lv;
		public short chara_lv;
		public string unit_item_id = "0";
		public string chara_item_id = "0";
		public bool unit_lv_up = false;
		public bool chara_lv_up = false;
		public bool mvp = false;
		public bool leader = false;
		public int exp = 0;
		public bool tutorial = false;
		
		/// <summary>
		/// Callers may omit exp and tutorial, which then default to 0 and false.
		/// </summary>
		public ResultObjectForce(string u_id, short u_lv, string c_id, short c_lv, 
			bool u_lv_up, bool c_lv_up, bool mvp, bool leader, int exp = 0, bool tutorial=false)
		{
			unit_item_id = u_id;
			unit_lv = u_lv;
			chara_item_id = c_id;
			chara_lv = c_lv;
			unit_lv_up = u_lv_up;
			chara_lv_up = c_lv_up;
			this.mvp = mvp;
			this.leader = leader;
			this.exp = exp;
			this.tutorial = tutorial;
		}
	}

	//フレンドの情報
	public class ResultObjectFriend{
		public int unit_id;
		public short unit_lv;
		public int chara_id;
		public short chara_lv;
		public int subseat_chara_id;

		/// <summary>
		/// Copies the five value-type fields from obj at construction, so later changes to obj do
		/// not show here; a null obj throws.
		/// </summary>
		public ResultObjectFriend(FriendData_Quest obj)
		{
			unit_id = obj.m_leader_id;
			unit_lv = obj.m_leader_level;
			chara_id = obj.m_chara_id;
			chara_lv = obj.m_chara_level;
			subseat_chara_id = obj.m_subseat_chara_id;
		}
	}

	//ロストオグス計算に使用
	public class ResultObjectLostOp{
		public int op_id;
		public ResultObjectLostOp(int op_id)
		{
			this.op_id = op_id;
		}
	}
}
