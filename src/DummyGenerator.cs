/// <summary>
/// Builds game-connection response objects from hardcoded values and from GlobalDatas.m_userdata.
/// The two performance methods fill fixed lists whose arrays match their count fields. The
/// base-state method copies user data, adding 5 to three of the fields. Each call allocates a new
/// response and keeps no state.
/// </summary>
internal static class DummyGenerator
{
	public static PrilaLio.GameConnect.GssProtocolBase getPerformanceList()
	{
		PrilaLio.GameConnectProt.get_performance_list_R retProt = new PrilaLio.GameConnectProt.get_performance_list_R();

		retProt.success = 1;
		retProt.num = 16;
		// Every per-entry array is sized by num, so entries line up by index, and changing num
		// resizes them all.
		retProt.name = new string[retProt.num];
		retProt.rank = new byte[retProt.num];
		retProt.flag = new byte[retProt.num];
		retProt.new_flag = new byte[retProt.num];
		retProt.capital = new int[retProt.num];
		retProt.exp = new int[retProt.num];
		retProt.appli_item_id = new int[retProt.num];
		retProt.appli_item_num = new short[retProt.num];
		retProt.info = new string[retProt.num];

		for (int i = 0; i < retProt.num; i++)
		{
			retProt.name[i] = "成就"+(i+1);
			retProt.rank[i] = (byte)(i%5);
			retProt.flag[i] = 1;
			retProt.new_flag[i] = (byte)(i%2);
			// The pattern repeats every 4 entries: i=0 and 1 give 1000, i=2 and 3 give 0.
			retProt.capital[i] = (i%4<2?1:0)*1000;
			retProt.exp[i] = (i%2)*100;
			// Only i=0 and i=8 get item 10000001.
			retProt.appli_item_id[i] = (i%8==0)?10000001:0;
			retProt.appli_item_num[i] = (short)(i*10);
			retProt.info[i] = (i%2==0)?"還有N回":"-";
		}

		// Runs after the loop, so it replaces the generated name of entry 1.
		retProt.name[1] = "機動戰士鋼彈0083 STARDUST MEMORY的任務過關5次";

		return retProt;
	}

	public static PrilaLio.GameConnectProt.check_performance_R getPerformance()
	{
		PrilaLio.GameConnectProt.check_performance_R retProt = new PrilaLio.GameConnectProt.check_performance_R();

		retProt.capital = new int[5]{0,0,3000,4000,5000};
		retProt.exp = new int[5]{10,0,0,40,50};
		retProt.name = new string[5]{"任務過關1次","Ｇ競技場獲得1勝","機動戰士鋼彈0083 STARDUST MEMORY的任務過關5次","增加好友1人","角色圖鑑登録500人"};
		// num matches the five-element arrays above, just as list_num matches list_array.
		retProt.num = 5;
		retProt.level_up = 1;
		retProt.list_num = 2;
		retProt.list_array = new PrilaLio.GameConnectProt.present_data[2]{new PrilaLio.GameConnectProt.present_data(),new PrilaLio.GameConnectProt.present_data()};
		retProt.list_array[0].type = 6;
		retProt.list_array[0].value = 1000;
		retProt.list_array[1].type = 4;
		retProt.list_array[1].card_id = 10000001;

		return retProt;
	}

	public static PrilaLio.GameConnect.GssProtocolBase getBaseState ()
	{
		// In an unchecked context, a stored value above 250 wraps when the +5 result is cast to
		// byte.
		return new PrilaLio.GameConnectProt.get_base_state_R() {
			base_level = (byte)(GlobalDatas.m_userdata.m_colonyLevel +5),
			character_storage = (byte)(GlobalDatas.m_userdata.m_char_storage +5),
			unit_storage = (byte)(GlobalDatas.m_userdata.m_unit_storage +5),
			ship_storage = GlobalDatas.m_userdata.m_ship_storage,
			option_part_storage = GlobalDatas.m_userdata.m_op_storage,
			friend_max = GlobalDatas.m_userdata.m_friend_max,
			en_max=(short)GlobalDatas.m_userdata.m_maxEN };
	}
}
