/// <summary>
/// Builds a UserInfo filled with random values. It chooses a ship for slot 6, then getRandum(6)+1
/// unit and character pairs whose costs are paid from a budget that starts at the ship's Cost. It
/// then builds the machines and sums their power into m_attack. Every search is bounded, so a
/// failed search leaves a zero ID in its slot.
/// </summary>
public class ColiseumDebugSystem
{
	public static ColiseumObject.UserInfo randomCreateUserInfo()
	{
		ColiseumObject.UserInfo info = new ColiseumObject.UserInfo ();
		int num;
		int num2;
		int num3;
		info.m_id = GameParameter.getRandum (9999);
		info.m_name = "名字編號"+GameParameter.getRandum (99999);
		info.m_class = (byte)GameParameter.getRandum (14);
		info.m_win = GameParameter.getRandum (99);
		num = GameParameter.getRandum (6)+1;
		num2 = 0;
		num3 = 0;
		num2 = 100;
		// At most 99 draws are tried; if none finds a warship with a nonzero ID and Rarity, list
		// entry 1 is used.
		while(true){
			--num2;	
			if(num2<=0){
				num3 = DataBaseWarShip.m_warshipInfoList [1].ID;
				break;	
			}
			int cost=(short)GameParameter.getRandum (DataBaseWarShip.m_warshipInfoList.Count-1);
			if(DataBaseWarShip.m_warshipInfoList[cost].ID!=0&&DataBaseWarShip.m_warshipInfoList[cost].Rarity!=0){
				num3 = DataBaseWarShip.m_warshipInfoList[cost].ID;		
				break;
			}
		}
		info.m_force.m_unit [6] = num3;
		info.m_force.m_unit_level [6] = 1;
		
		int cost2 = DataBaseWarShip.searchIDInfo (info.m_force.m_unit[6]).Cost;
		for (int a=0; a<num; a++) {
			num2 = 100;
			int num4 = 0;
			int n =0;
			// num2 caps the total draws at 99, and num4 counts the draws that hit a zero ID or
			// Rarity; a draw rejected for cost uses up num2 only. On failure n stays 0 and m_num
			// is not incremented.
			while(true){
				--num2;	
				if(num2<=0){
					
					break;	
				}
				if(num4 >= 100 ){
					
					break;	
				}
				int cost=(short)GameParameter.getRandum (DataBaseUnit.m_unitInfoList.Count);
				if(DataBaseUnit.m_unitInfoList[cost].ID!=0&&DataBaseUnit.m_unitInfoList[cost].Rarity!=0){
					if(DataBaseUnit.m_unitInfoList[cost].Cost>cost2){
						continue;
					}
					n = DataBaseUnit.m_unitInfoList[cost].ID;	
					cost2 -= DataBaseUnit.m_unitInfoList[cost].Cost;
					info.m_num++;
					break;
				}
				num4 ++;
			}
			info.m_force.m_unit [a] = n;
			info.m_force.m_unit_level [a] = 1;
			
			
			num4 = 0;
			num2 = 100;
			int num5=0;
			int num6 =0;
			while(true){
				--num2;	
				if(num2<=0){
					break;	
				}
				if(num5 >= 100 ){
					break;	
				}
				int cost=(short)GameParameter.getRandum (DataBaseChara.m_charaInfoList.Count);
				if(DataBaseChara.m_charaInfoList[cost].ID!=0&&DataBaseChara.m_charaInfoList[cost].Rarity!=0){
					if(DataBaseChara.m_charaInfoList[cost].Cost>cost2){
						continue;
					}
					num6 = DataBaseChara.m_charaInfoList[cost].ID;	
					cost2 -= DataBaseChara.m_charaInfoList[cost].Cost;
					break;
				}
				num5 ++;
			}
			info.m_force.m_chara [a] = num6;
			
			num5 = 0;
		}

		
		info.m_force.setup ();
		info.m_leader = info.m_force.m_unit [0];
		
		info.m_attack = 0;
		// Sums power over the nonzero slots, ship included, passing 0 for the extra characters and
		// options.
		for (int a=0; a<7; a++) {
			if(info.m_force.m_unit[a]==0){
				continue;
			}
			info.m_attack += MachineParameter.createObjectNormal(info.m_force.m_unit[a],info.m_force.m_unit_level[a],a == 6, info.m_force.m_chara[a], info.m_force.m_chara_level[a],0,0,0,0,GameParameter.UNIT_TYPE.NORMAL_UNIT).getPower(null);
		}
		return info;
	}
}
