/*
 * The constructor keeps only the player's characters whose card id matches some operator and shows
 * their item ids in a select list. Choosing an entry unlocks the previous operator character if it
 * still exists. It then stores the new operator id and item id in both local save data and user
 * data, saves the file, and locks the new character.
 */
using System.Collections.Generic;

/// <summary>
/// 通訊員にできる角色の一覧画面（OperatorList の「角色清單へ」から）。
/// 持っている角色のうち、通訊員のカードIDに当たるものだけを並べ、決めた角色をその通訊員として設定する
/// </summary>
public class SecretOperatorList : CardListScene
{
	public SecretOperatorList(MenuScene manager)
		: base(manager, START.START_FADE, "可以將持有的角色設定為通訊員。")
	{
		List<string> list = new List<string>();
		foreach (CharData data in GlobalDatas.m_userdata.m_chars)
		{
			if (searchOperator(data.id) != null)
			{
				list.Add(data.item_id);
			}
		}
		m_list = CharaList2.create(manager, (int)CardList2.CALLTYPE.SELECT, list, -1, -1, 0);
		setCallBack(delegate(string id)
		{
			// OperatorList の設定と同じく、前の角色のロックを外してから新しい角色を設定してロックする
			if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(LocalSaveData.operator_itemid) != null)
			{
				CharaObject.createObject(LocalSaveData.operator_itemid).setLock(0);
			}
			DataBaseOperator.OperatorInfo info = searchOperator(GlobalDatas.m_userdata.searchItemIDCharaSaveData(id).id);
			LocalSaveData.setOperator((byte)info.ID);
			LocalSaveData.operator_itemid = id;
			LocalSaveData.save_file();
			GlobalDatas.m_userdata.m_operator_id = info.ID;
			GlobalDatas.m_userdata.m_operator_item_id = id;
			CharaObject.createObject(id).setLock(1);
		});
	}

	/// <summary>
	/// カードIDが当たる通訊員（無ければ null）
	/// </summary>
	private static DataBaseOperator.OperatorInfo searchOperator(int cardId)
	{
		// Find returns the first operator whose SearchCardID accepts the id, or null when none
		// does.
		return DataBaseOperator.m_operatorInfo.Find(info => info.SearchCardID(cardId));
	}
}
