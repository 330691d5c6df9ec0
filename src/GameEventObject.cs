/*
 * Wraps one campaign-state response and answers which events are running. The response holds
 * parallel arrays: event_type[i] gives the kind of entry i and event_id[i] gives its ID, and num
 * says how many entries count. Each query uses find to get the first entry matching any of its
 * kinds, then returns either a presence flag or that entry's ID.
 */
using static PrilaLio.GameConnectProt;

/// <summary>
/// 開催中のイベント(get_campaign_state_R)を読む. レイドボス・クエストイベント・ゲリラ・Ｇ競技場
/// </summary>
public class GameEventObject
{
	/// <summary>
	/// event_type の値. 0-2 はキャンペーン、3 からはイベントの種類
	/// </summary>
	public enum EVENT_TYPE
	{
		GP = 0,				// GP 減算
		RITUAL = 1,			// 崇華の儀式
		DROP_UP = 2,		// ドロップアップCP
		RAID_BOSS = 3,		// レイドボス
		BONUS_RAID_BOSS = 4,	// ボーナスレイドボス
		GUERRILLA_RAID = 5,	// ゲリラレイドボス
		EX_RAID_BOSS = 6,	// EXレイドボス(出現の確認がいる)
		QUEST = 7,			// クエストイベント
		GUERRILLA_QUEST = 8,	// ゲリラクエスト
		G_COLOSSEUM = 9,	// Ｇ競技場イベント
	}

	/// <summary>
	/// Starts as an empty response, so an object built from a null or array-less reply finds
	/// nothing and reports ID 0.
	/// </summary>
	get_campaign_state_R m_state = new get_campaign_state_R();

	/// <summary>
	/// 返答から作る. 配列の無い(空の)返答はイベント無し
	/// </summary>
	public static GameEventObject createObject(get_campaign_state_R state)
	{
		GameEventObject obj = new GameEventObject();
		if (state != null && state.event_type != null)
		{
			obj.m_state = state;
		}
		return obj;
	}

	// 種類の一つ目の番号. なければ -1
	int find(params EVENT_TYPE[] types)
	{
		if (m_state.event_type == null)
		{
			return -1;
		}
		// Stops at num or the array length, whichever is smaller. With types {7, 3} and num 2,
		// isRaidBoss returns true from index 1.
		for (int i = 0; i < m_state.num && i < m_state.event_type.Length; i++)
		{
			foreach (EVENT_TYPE type in types)
			{
				if (m_state.event_type[i] == (byte)type)
				{
					return i;
				}
			}
		}
		return -1;
	}

	int getEventID(params EVENT_TYPE[] types)
	{
		int i = find(types);
		// Returns 0 both when no entry matches and when the ID array is missing.
		return i < 0 || m_state.event_id == null ? 0 : m_state.event_id[i];
	}

	public bool isRaidBoss()
	{
		return find(EVENT_TYPE.RAID_BOSS, EVENT_TYPE.BONUS_RAID_BOSS, EVENT_TYPE.GUERRILLA_RAID) >= 0;
	}

	public bool isBonusRaidBoss()
	{
		return find(EVENT_TYPE.BONUS_RAID_BOSS) >= 0;
	}

	public bool isGuerrillaRaid()
	{
		return find(EVENT_TYPE.GUERRILLA_RAID) >= 0;
	}

	/// <summary>
	/// raid_boss_flag. 0:開催中 1:回収済み 2:討伐済み
	/// </summary>
	public int getRaidoBossState()
	{
		return m_state.raid_boss_flag;
	}

	public int getRaidBossEventID()
	{
		return getEventID(EVENT_TYPE.RAID_BOSS, EVENT_TYPE.BONUS_RAID_BOSS, EVENT_TYPE.GUERRILLA_RAID);
	}

	public bool isExRaidBossCheck()
	{
		return find(EVENT_TYPE.EX_RAID_BOSS) >= 0;
	}

	public bool isQuestEvent()
	{
		return find(EVENT_TYPE.QUEST) >= 0;
	}

	public int getQuestEventID()
	{
		return getEventID(EVENT_TYPE.QUEST);
	}

	public bool isGuerrillaQuest()
	{
		return find(EVENT_TYPE.GUERRILLA_QUEST) >= 0;
	}

	public bool isGColoEvent()
	{
		return find(EVENT_TYPE.G_COLOSSEUM) >= 0;
	}

	public int getGColoEventID()
	{
		return getEventID(EVENT_TYPE.G_COLOSSEUM);
	}
}
