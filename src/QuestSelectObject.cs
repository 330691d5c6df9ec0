/*
 * Turns stage master data and save records into a quest-selection screen with three parts: a logo
 * carousel, a quest list and an image strip. setupStageInfo reduces the records to a state per
 * stage id, and init groups those stages into series by id/1000, sorts them and builds the three
 * views and their slide animations. The static m_data read by setupList comes from loadDataBase,
 * so that load has to happen first whenever a stage ends up CLOSE. Each frame main runs the in/out
 * slides, swaps the list when the logo selection changes and empties input while anything moves.
 * setEndMode, restart and isEnd drive the wrapper's exit and return animations.
 */
using System;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using ValteRio.Math;
using Vector3 = ValteRio.Math.Vector3;
using UnityVector3 = UnityEngine.Vector3;
using Threading = System.Threading;
using static Guerrilla;

public class QuestSelectObject
{
	/// <summary>
	/// Animation target; main copies this node's position onto the logo view every frame, and the
	/// list and image nodes below work the same way.
	/// </summary>
	public ValteRio_Object logo_Node = new ValteRio_Object(new Vector3(0, -100, 0), new Vector3(1, 1, 1), 0);
	public ValteRio_Object list_Node = new ValteRio_Object(new Vector3(720, 0, 0), new Vector3(1, 1, 1), 0);
	public ValteRio_Object image_Node = new ValteRio_Object(new Vector3(500, 0, 0), new Vector3(1, 1, 1), 0);
	protected QuestLogoList logo;
	protected QuestList list;
	protected QuestImageList image;
	public ValteRio_TransAnimeObject logo_Anime;
	public ValteRio_TransAnimeObject list_Anime;
	public ValteRio_TransAnimeObject list_AnimeHigh;
	public ValteRio_TransAnimeObject image_Anime;
	/// <summary>
	/// List-switch phase: 0 idle, 1 while list_AnimeHigh slides the list out, 2 after the list is
	/// rebuilt and slides back; reaching 3 resets it to 0.
	/// </summary>
	protected byte listAnimetion;
	protected Threading.Thread thread;
	protected bool end = false;
	protected static ValteRioXmlReader.ReadData m_data = null;
	/// <summary>
	/// Stays -1 until init syncs it with the logo selection.
	/// </summary>
	protected int select_index = -1;
	/// <summary>
	/// One group per series, each sorted by numeric id; groups are sorted by their first id, so
	/// group index equals logo index.
	/// </summary>
	private List<List<StagePack>> param = new List<List<StagePack>>();
	/// <summary>
	/// Stage id and state pairs produced by setupStageInfo.
	/// </summary>
	private List<StageKey> m_state = new List<StageKey>();
	protected stage_info_base_param[] m_param;
	protected stage_save_data[] m_save;
	protected string m_stage;
	/// <summary>
	/// After setupStageInfo, holds the ids that no stage names as free_stage_id1 or free_stage_id2.
	/// </summary>
	protected List<string> freeIdList = new List<string>();
	/// <summary>
	/// Starts true so the intro slide plays and input stays blocked until it ends.
	/// </summary>
	protected bool waitAnime = true;
	public get_quest_player_num_R player_data;

	protected float alpha;

	public void init()
	{
		// Cleared so that calling init again does not duplicate groups.
		param.Clear();
		
		setupStageInfo(m_param, m_save);

		for(int i=0; i<m_state.Count; i++)
		{
			string p = m_state[i].param;

			// Looks up the unfiltered m_param, so the filters from setupStageInfo are applied
			// again here, because m_state can hold ids that were added as unlock targets.
			stage_info_base_param q = serachObject (m_param, p);

			if(q == null || int.Parse(q.id) >= 99000 || (q.type == 3 && (Guerrilla.Connect.isGuerrilla == false || Guerrilla.Connect.getObject(q.id, 0, 0) == null)))
				continue;

			// Series key: for example id "12034" gives 12, and all ids from 12000 to 12999 share
			// one group.
			int key = int.Parse(q.id) / 1000;
			bool isSetUp = true;
			int SIDindex = -1;

			for(int j=0; j<param.Count; j++)
			{
				if(param[j].Count <= 0)
					continue;

				if(int.Parse(param[j][0].param.id)/1000 == key)
				{
					SIDindex = j;
					isSetUp = false;
					break;
				}
			}

			if(isSetUp)
			{
				param.Add(new List<StagePack>());
				SIDindex = param.Count-1;
			}

			// A new group gets its first pack right away, so every group has an element 0 for the
			// sorts below.
			param[SIDindex].Add(new StagePack(m_state[i].state,q));
		}

		for(int i=0; i<param.Count; i++)
		{
			param[i].Sort
			(
				delegate(StagePack p1, StagePack p2)
				{
					// Compares numbers, not strings, so "9001" comes before "10001".
					int p1_order = int.Parse(p1.param.id);
					int p2_order = int.Parse(p2.param.id);
					if(p1_order == p2_order)
						return 0;
					else
						return p1_order > p2_order ? 1 : -1;
				}
			);
		}

		param.Sort
		(
			delegate(List<StagePack> p1, List<StagePack> p2)
			{
				int p1_order = int.Parse(p1[0].param.id);
				int p2_order = int.Parse(p2[0].param.id);				
				if(p1_order == p2_order)
					return 0;
				else
					return p1_order > p2_order ? 1 : -1;
			}
		);
		
		// setupList needs list to exist and fills it with the first series, which matches the
		// logo's starting index.
		list = QuestList.createObject();
		setupList(0);

		List<int> logoList = new List<int>();
		// The first id of each group is passed to the logo and image views, so their indexes line
		// up with param.
		for(int i=0; i<param.Count; i++) logoList.Add( int.Parse(param[i][0].param.id) );
		logo = QuestLogoList.createObject(logoList.ToArray ());
		image = QuestImageList.createObject(logoList.ToArray ());
		// Keyframes run from time 0 to 30. The logo moves from y -100 to 0, the list from x 720 to
		// 240 and the image from x -500 to 0. list_AnimeHigh takes the list back out to 720 in
		// half that time.
		logo_Anime = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1, logo_Node, 0, new float[] { 0, 30 }, new UnityVector3[] { new UnityVector3(0, -100, 0), new UnityVector3(0, 0, 0) });
		list_Anime = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1, list_Node, 0, new float[] { 0, 30 }, new UnityVector3[] { new UnityVector3(720, 90, 0), new UnityVector3(240, 90, 0) });
		list_AnimeHigh = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1, list_Node, 0, new float[] { 0, 15 }, new UnityVector3[] { new UnityVector3(240, 90, 0), new UnityVector3(720, 90, 0) });
		image_Anime = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1, image_Node, 0, new float[] { 0, 30 }, new UnityVector3[] { new UnityVector3(-500, 0, 0), new UnityVector3(0, 0, 0) });

		// Syncing here keeps main from seeing a selection change on its first frame and starting a
		// list switch.
		select_index = logo.getSellectIndex();
	}
	
	// 指定の「シリーズ」に移動する
	public void setQuest(string stage_id)
	{
		if(stage_id == null)
			return;
		
		// ちょっと無理矢理だけど仕方がない
		if(stage_id == "63000")
		{
			// For this id only the series is found. The list is rebuilt and the logo and image
			// move, but the stage is not checked against the group and the list is not scrolled.
			int list_num = logo.indexSearch(stage_id);
			if(list_num == -1)
				return;
			setupList(list_num);
			logo.setSelect(list_num);
			image.setIndex(list_num);
		}
		else
		{
			// Here the id must belong to the found group; then the list is also scrolled to that
			// stage.
			int list_num = logo.indexSearch(stage_id);
			if(list_num == -1)
				return;
			for(int i=0; i<param[list_num].Count; i++)
			{
				if(param[list_num][i].param.id == stage_id)
				{
					setupList(list_num);
					logo.setSelect(list_num);
					image.setIndex(list_num);
					list.setQuestOffset(stage_id);
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Moves to the series that holds go_stage_id and returns what nextSceneGo reports for that
	/// quest entry. It returns false when the id is null, its series is not found, the id is not in
	/// the group or the list has no entry for it.
	/// </summary>
	public bool goToQuest(string go_stage_id)
	{
		if(go_stage_id == null)
			return false;

		int list_num = logo.indexSearch(go_stage_id);
		if(list_num == -1)
			return false;

		for(int i=0; i<param[list_num].Count; i++)
		{
			if(param[list_num][i].param.id != go_stage_id)
				continue;

			setupList(list_num);
			logo.setSelect(list_num);
			image.setIndex(list_num);
			image.setIndexUpdateAll();
			// Syncing select_index keeps the next main call from starting a list-switch animation.
			select_index = logo.getSellectIndex();
			QuestOneObject goObject = list.getQuestInfo(go_stage_id);

			if(goObject == null)
			{
				ValteRioDebugLogSystem.debugLog("t == null");
				go_stage_id = null;
				return false;
			}
			
			list.setQuestOffset(go_stage_id);
			return goObject.nextSceneGo(player_data);
		}

		return false;
	}

	/// <summary>
	/// Per-frame update. Whenever the screen must not react, input is replaced by an empty
	/// ValteRioInput.
	/// </summary>
	public virtual void main(ValteRioInput input)
	{
		Drawer.TimeUpdate();
		ValteRioInput i = input;
		if (waitAnime)
		{
			// While any of the three in/out slides is unfinished, all three advance and input is
			// replaced.
			if(!logo_Anime.isEnd() || !list_Anime.isEnd() || !image_Anime.isEnd())
			{
				logo_Anime.update();
				list_Anime.update();
				image_Anime.update();
				i = new ValteRioInput();
			}
			else
			{
				// When all three finish, their modes flip and end flags reset, so the next run
				// plays the other way. isEnd depends on this flip: after a FORWARD run the modes
				// become BACKWARD.
				waitAnime = false;
				logo_Anime.mode = list_Anime.mode = image_Anime.mode = (image_Anime.mode == ValteRio_Animetion.PlayMode.FORWARD ? ValteRio_Animetion.PlayMode.BACKWARD : ValteRio_Animetion.PlayMode.FORWARD);
				logo_Anime.end = list_Anime.end = image_Anime.end = false;
			}
		}
		
		if(listAnimetion != 0)
		{
			// Each time list_AnimeHigh finishes, its direction flips and the phase advances. Out,
			// then back in, then idle.
			if(list_AnimeHigh.isEnd())
			{
				list_AnimeHigh.mode = (list_AnimeHigh.mode == ValteRio_Animetion.PlayMode.FORWARD ? ValteRio_Animetion.PlayMode.BACKWARD : ValteRio_Animetion.PlayMode.FORWARD);
				list_AnimeHigh.end = false;
				listAnimetion++;
				
				// The list is rebuilt while it sits off screen at x 720, between the out and in
				// halves.
				if(listAnimetion == 2)
					setupList(select_index);
				if(listAnimetion >= 3)
					listAnimetion = 0;
			}
			else
				list_AnimeHigh.update();
		}
		
		// Positions are copied after the animations update, so the views show this frame's motion.
		logo.pos.set(logo_Node.pos.x, logo_Node.pos.y, logo_Node.pos.z);
		list.pos.set(list_Node.pos.x, list_Node.pos.y, list_Node.pos.z);
		image.pos.set(image_Node.pos.x, image_Node.pos.y, image_Node.pos.z);
		
		if(image.isScroll() || listAnimetion != 0 || list.isWaitInput() || list.isNextScene())
			i = new ValteRioInput();

		if(list.isNextScene())
		{
			waitAnime = true;

			if(list.isNextScene())
			{
				// The callback keeps driving main with empty input and returns true once waitAnime
				// turns false, meaning the in/out slides have finished.
				list.nextScene(player_data);
				MenuScene.m_instance.m_endAnimeCallback = delegate()
				{
					this.main(new ValteRioInput());
					
					if(!waitAnime)
						return true;
					else
						return false;
				};
				
				// Returns before the views' main calls, so no input is handled on the frame the
				// next scene starts.
				return;
			}
		}
		
		// The user changed the logo selection: the image follows at once, and the list rebuild
		// waits for the middle of the switch animation.
		if(select_index != logo.getSellectIndex())
		{
			image.setIndex(logo.getSellectIndex());
			select_index = logo.getSellectIndex();
			listAnimetion = 1;
		}

		logo.main(i);
		list.main(i);
		image.main(i);
	}
	
	public void draw()
	{
		image.draw();
		logo.draw();
		list.draw();
	}
	
	/// <summary>
	/// Builds parallel arrays, one entry per stage in group index, from each stage's state. NONE
	/// and OPEN give fade and lock. ACTIVE gives fade only. CLOSE gives neither. CLEAR adds boss,
	/// and HARDCLEAR adds boss and recommend.
	/// </summary>
	public void setupList(int index)
	{
		List<stage_info_base_param> _paramResult = new List<stage_info_base_param>();
		
		List<bool> _isFadeResult = new List<bool>();
		List<bool> _isLockResult = new List<bool>();
		List<bool> _isNewResult = new List<bool>();
		List<bool> _isRecommendResult = new List<bool>();
		List<string> _messageResult = new List<string>();
		List<bool> _isBossResult = new List<bool>();
		
		for(int i=0; i<param[index].Count; i++)
		{
			_paramResult.Add(param[index][i].param);
			
			if(param[index][i].state == STATE.NONE)
			{				
				_isFadeResult.Add(true);
				_isBossResult.Add(false);
				_isRecommendResult.Add(false);
				_isLockResult.Add(true);
			}
			else if(param[index][i].state == STATE.OPEN)
			{
				_isFadeResult.Add(true);
				_isBossResult.Add(false);
				_isRecommendResult.Add(false);
				_isLockResult.Add(true);
			}
			else if(param[index][i].state == STATE.ACTIVE)
			{
				_isFadeResult.Add(true);
				_isBossResult.Add(false);
				_isRecommendResult.Add(false);
				_isLockResult.Add(false);
			}
			else if(param[index][i].state == STATE.CLOSE)
			{
				_isFadeResult.Add(false);
				_isBossResult.Add(false);
				_isRecommendResult.Add(false);
				_isLockResult.Add(false);
			}
			else if(param[index][i].state == STATE.CLEAR)
			{
				_isFadeResult.Add(true);
				_isBossResult.Add(true);
				_isRecommendResult.Add(false);
				_isLockResult.Add(false);
			}
			else if(param[index][i].state == STATE.HARDCLEAR)
			{
				_isFadeResult.Add(true);
				_isBossResult.Add(true);
				_isRecommendResult.Add(true);
				_isLockResult.Add(false);
			}

			// Only entries whose fade flag is false (CLOSE) get text. It names the first stage
			// whose free_stage_id1 or free_stage_id2 equals this id. For that stage "12034", the
			// series name is read from key "SL/ID12" and the number shown is 34.
			if(_isFadeResult[_isFadeResult.Count - 1] == true)
				_messageResult.Add(string.Empty);
			else
			{
				bool isExit = false;
				for(int j=0; j<m_param.Length; j++)
				{
					if(m_param[j].free_stage_id1 == param[index][i].param.id || m_param[j].free_stage_id2 == param[index][i].param.id)
					{
						string s_text = "「" + m_data.getData("SL/ID" + int.Parse(m_param[j].id)/1000) + " 任務" + int.Parse(m_param[j].id)%1000 + "」過關";
						_messageResult.Add(s_text);
						isExit = true;
						break;
					}
				}

				if(isExit == false)
					_messageResult.Add(string.Empty);
			}
		}


		list.setup(_paramResult.ToArray(), _isBossResult.ToArray(), _isLockResult.ToArray(), _isFadeResult.ToArray(), _messageResult.ToArray(), _isRecommendResult.ToArray());
	}

	/// <summary>
	/// Builds an instance with fixed id arrays for the logo and image and no stage data. init is
	/// not run, so param, m_param and the animations stay unset.
	/// </summary>
	static public QuestSelectObject createObject()
	{
		QuestSelectObject obj = new QuestSelectObject();
		obj.list = QuestList.createObject();
		obj.logo = QuestLogoList.createObject(new int[] { 1001, 2002, 3003, 4004, 5005, 6006, 7007, 8008, 9009, 10010, 11011 });
		obj.image = QuestImageList.createObject(new int[] { 1001, 1002, 1003, 1004, 1005, 1006, 1007, 1008, 1009, 1010, 1011 });

		return obj;
	}
	
	/// <summary>
	/// Arms the exit. After the FORWARD run finishes, main flips the modes to BACKWARD, and isEnd
	/// then returns end, which is true here.
	/// </summary>
	public void setEndMode()
	{
		waitAnime = true;
		end = true;
		logo_Anime.mode = list_Anime.mode = image_Anime.mode = ValteRio_Animetion.PlayMode.FORWARD;
		logo_Anime.end = list_Anime.end = image_Anime.end = false;
	}

	public virtual bool isEnd()
	{
		// All three modes are BACKWARD only right after a finished FORWARD run, because main flips
		// them and clears the end flags.
		if(!waitAnime && logo_Anime.mode == ValteRio_Animetion.PlayMode.BACKWARD && list_Anime.mode == ValteRio_Animetion.PlayMode.BACKWARD && image_Anime.mode == ValteRio_Animetion.PlayMode.BACKWARD)
			if(!logo_Anime.end && !list_Anime.end && !image_Anime.end)
				return end; // 戻りモードでアニメーションが最後までいった時点で終わる
		
		return false;
	}
	
	public bool isInOutEnd()
	{
		return !waitAnime;
	}
	
	/// <summary>
	/// Replays the slides in BACKWARD mode. When the run finishes, main flips them to FORWARD, and
	/// end is false, so isEnd stays false.
	/// </summary>
	public void restart()
	{
		waitAnime = true;
		logo_Anime.mode = list_Anime.mode = image_Anime.mode = ValteRio_Animetion.PlayMode.BACKWARD;
		logo_Anime.end = list_Anime.end = image_Anime.end = false;
		end = false;
	}
	
	public bool isNext()
	{
		return list.isNextScene();
	}

	/// <summary>
	/// Rebuilds m_state and freeIdList from the parameters only. m_param and m_save are not
	/// changed.
	/// </summary>
	public void setupStageInfo(stage_info_base_param[] _param, stage_save_data[] _save)
	{
		m_state = new List<StageKey>();

		freeIdList = new List<string>();
		List<StageTop> topQuests = new List<StageTop>();
		List<stage_info_base_param> l_param = new List<stage_info_base_param>();

		// 使用しない項目を排除
		foreach(stage_info_base_param d in _param)
		{
			// Drops ids of 99000 and above. Type 3 stages stay only while Guerrilla.Connect
			// reports an active guerrilla and has an object for the id.
			if(int.Parse(d.id) >= 99000)
				continue;

			if(d.type == 3 && Guerrilla.Connect.isGuerrilla == false)
				continue;

			if(d.type == 3 && Guerrilla.Connect.getObject(d.id, 0, 0) == null)
				continue;

			l_param.Add(d);
		}

		_param = l_param.ToArray();

		List<stage_save_data> l_save = new List<stage_save_data>();

		// Keeps save records whose stage survived the filter. An exception on any entry just skips
		// that entry.
		for(int i=0; i<_save.Length; i++)
		{
			try
			{
				if(_save[i] == null)
					continue;

				stage_info_base_param t_stage_info = l_param.Find(delegate(stage_info_base_param sp) { return sp.id == _save[i].stage_id; });

				if(t_stage_info == null)
					continue;

				l_save.Add(_save[i]);
			}
			catch(Exception)
			{

			}
		}

		_save = l_save.ToArray();

		// Finds the smallest stage id for each series key. For example, 12034 seen before 12001
		// leaves offset "12001" for key 12.
		for (int i = 0; i < _param.Length; ++i)
		{
			bool new_me = true;

			if (int.Parse(_param[i].id) >= 99000)
				continue;

			for (int j = 0; j < topQuests.Count; ++j)
			{
				if (topQuests[j].id == int.Parse(_param[i].id) / 1000)
				{
					if (int.Parse(topQuests[j].offset) > int.Parse(_param[i].id))
					{
						topQuests[j].id = int.Parse(_param[i].id) / 1000;
						topQuests[j].offset = _param[i].id;
						new_me = false;
						break;
					}
					else
					{
						new_me = false;
					}
				}
			}
			if (new_me)
				topQuests.Add(new StageTop(int.Parse(_param[i].id) / 1000, _param[i].id) );
		}
		
		// Collects every unlock target, ignoring null, "0" and empty ids.
		for(int i=0; i<_param.Length; ++i)
		{
			if(_param[i].free_stage_id1 != null && _param[i].free_stage_id1 != "0" && _param[i].free_stage_id1 != string.Empty)
				freeIdList.Add(_param[i].free_stage_id1);
			if(_param[i].free_stage_id2 != null && _param[i].free_stage_id2 != "0" && _param[i].free_stage_id2 != string.Empty)
				freeIdList.Add(_param[i].free_stage_id2);
		}

		List<string> tid = new List<string>();
		// freeIdList becomes the stages that no stage unlocks, which are opened below when they
		// have no saved state.
		for(int i=0; i<_param.Length; ++i)
		{
			if(freeIdList.Find(delegate (string t) { return t == _param[i].id; }) == null)
				tid.Add(_param[i].id);
		}

		freeIdList = tid;

		// Save flags 1 to 4 map to OPEN, ACTIVE, CLEAR and HARDCLEAR. Flag 0 and any other value
		// add nothing.
		for(int i=0; i<_save.Length; ++i)
		{
			if(_save[i].stage_free_flag == 0)
				continue;

			if(_save[i].stage_free_flag == 1) // OPEN
				m_state.Add(new StageKey(_save[i].stage_id, STATE.OPEN));
			else if(_save[i].stage_free_flag == 2) // ACTIVE
				m_state.Add(new StageKey(_save[i].stage_id, STATE.ACTIVE));
			else if(_save[i].stage_free_flag == 3) // CLEAR
				m_state.Add(new StageKey(_save[i].stage_id, STATE.CLEAR));
			else if(_save[i].stage_free_flag == 4) // HARDCLEAR
				m_state.Add(new StageKey(_save[i].stage_id, STATE.HARDCLEAR));
		}
	
		// The count is taken first, so entries added in this pass are not visited. Targets of
		// cleared stages become OPEN unless an entry already exists. Targets that match no stage
		// are skipped later by init.
		int _state_length = m_state.Count;
		for(int i=0; i<_state_length; ++i)
		{
			string chk_id = m_state[i].param;
			if(m_state[i].state != STATE.CLEAR && m_state[i].state != STATE.HARDCLEAR)
				continue;

			stage_info_base_param _serach = serachObject(_param, chk_id);

			if(_serach == null)
				continue;

			if(_serach.free_stage_id1 != null && m_state.Find(delegate (StageKey k) {return k.param == _serach.free_stage_id1;}) == null)
				m_state.Add(new StageKey(_serach.free_stage_id1, STATE.OPEN));

			if(_serach.free_stage_id2 != null && m_state.Find(delegate (StageKey k) {return k.param == _serach.free_stage_id2;}) == null)
				m_state.Add(new StageKey(_serach.free_stage_id2, STATE.OPEN));
		}
		
		for(int i=0; i<freeIdList.Count; ++i)
		{
			if(m_state.Find (delegate (StageKey k) {return k.param == freeIdList[i];}) == null  )
				m_state.Add(new StageKey(freeIdList[i], STATE.OPEN));
		}

		// Runs after the cleared pass, so a target already opened there keeps OPEN. Targets of
		// open or active stages that still have no entry are added as CLOSE.
		_state_length = m_state.Count;
		for(int i=0; i<_state_length; ++i)
		{
			string chk_id = m_state[i].param;
			if( !(m_state[i].state == STATE.OPEN || m_state[i].state == STATE.ACTIVE) )
				continue;

			stage_info_base_param _serach = serachObject(_param, chk_id);

			if(_serach == null)
				continue;

			if(_serach.free_stage_id1 != null && m_state.Find(delegate (StageKey k) {return k.param == _serach.free_stage_id1;}) == null)
				m_state.Add(new StageKey(_serach.free_stage_id1, STATE.CLOSE));

			if(_serach.free_stage_id2 != null && m_state.Find(delegate (StageKey k) {return k.param == _serach.free_stage_id2;}) == null)
				m_state.Add(new StageKey(_serach.free_stage_id2, STATE.CLOSE));
		}

		// Gives each series' first stage a CLOSE entry when nothing else set it, so every
		// remaining series has at least one stage to list.
		for (int i = 0; i < topQuests.Count; ++i)
			if (m_state.Find(delegate(StageKey k) { return k.param == topQuests[i].offset; }) == null)
				m_state.Add(new StageKey(topQuests[i].offset, STATE.CLOSE));
	}

	private class StagePack
	{
		public STATE state;
		public stage_info_base_param param;
		
		public StagePack(STATE s, stage_info_base_param p)
		{
			state = s;
			param = p;
		}
	}

	private enum STATE
	{
		NONE   = 0,
		OPEN   = 1,
		ACTIVE = 2,
		CLEAR  = 3,
		CLOSE  = 4,
		HARDCLEAR = 5,
	}

	/// <summary>
	/// param holds the stage id string.
	/// </summary>
	private class StageKey
	{
		public STATE state;
		public string param;

		public StageKey(string p, STATE s)
		{
			state = s;
			param = p;
		}
	}

	/// <summary>
	/// id is the series key (id/1000); offset is the smallest stage id in that series, as a string.
	/// </summary>
	private class StageTop
	{
		public int id;
		public string offset;

		public StageTop(int _id, string _offset)
		{
			id = _id;
			offset = _offset;
		}
	}

	/// <summary>
	/// Only stores the data; init must be called next, as the wrapper does.
	/// </summary>
	public static QuestSelectObject createObject(stage_info_base_param[] _param, stage_save_data[] _save, string stage)
	{
		QuestSelectObject m_manager = new QuestSelectObject();
		m_manager.m_param = _param;
		m_manager.m_save = _save;
		m_manager.m_stage = stage;

		return m_manager;
	}

	/// <summary>
	/// Returns the first non-null entry whose id string equals key, or null when none matches.
	/// </summary>
	public stage_info_base_param serachObject(stage_info_base_param[] list, string key)
	{
		for(int i=0; i<list.Length; ++i)
		{
			if(list[i] == null)
				continue;

			if(list[i].id == key)
				return list[i];
		}

		return null;
	}
	
	/// <summary>
	/// Fills the static m_data that setupList reads for unlock messages.
	/// </summary>
	public static void loadDataBase()
	{
		m_data = ValteRioXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "SeriesList.xml", false);
		m_data.debugDump();
	}
}

/// <summary>
/// Adapts QuestSelectObject to the scene object interface and decides when the menu pops this
/// screen.
/// </summary>
public class QuestSelectObjectWrapper : GGeneObjectInterface
{
	private QuestSelectObject obj;
	private stage_info_base_param[] param;
	private stage_save_data[] save;
	private string stage;
	private string go;
	private string set;
	private get_quest_player_num_R player_data;
	private bool goFlag = false;
	
	public QuestSelectObjectWrapper(stage_info_base_param[] _param, stage_save_data[] _save, string _stage, string _go, string _set, get_quest_player_num_R _player_data)
	{
		param = _param;
		save  = _save;
		stage = _stage;
		go = _go;
		set = _set;
		player_data = _player_data;
	}
	
	public override void _init()
	{
		// player_data is set after init and before goToQuest, which passes it to nextSceneGo.
		obj = QuestSelectObject.createObject(param, save, stage);
		obj.init();
		obj.player_data = player_data;

		goFlag = false;

		// When the jump succeeds, goFlag makes isEnd return true at once.
		if(go != null)
			goFlag = obj.goToQuest(go);

		if(set != null)
		{
			// An empty set string is treated like null, so no series is preselected.
			if(set != string.Empty)
				obj.setQuest(set);
		}
		
		m_add_scene_remove_on = false; // アニメーション終了後終了
	}
	
	public override void _main(ValteRioInput input)
	{
		obj.main(input);
		
		// Only pops the scene when the exit was started through _returnAnimeStartFunc, which sets
		// the removal flag.
		if(obj.isEnd() && m_add_scene_remove_on == true)
		{
			m_add_scene_out_mode = false;
			m_restore_mode       = false;
			m_return_end_mode    = false;
			m_start_anime_mode   = false;
			m_end                = true;
			MenuScene.m_instance.popScene(1);
			
			ValteRioDebugLogSystem.debugLog("pop select");
		}
	}
	
	public override void _draw()
	{
		obj.draw();
	}
	
	public override bool isEnd()
	{
		if(goFlag == true)
			return true;
		
		if(obj.isEnd() && base.isEnd())
			return true;
		
		return false;
	}
	
	public override void _restoreAnimeStartFunc()
	{
		// Clearing goFlag keeps a screen that jumped straight into a quest from ending again on
		// return.
		goFlag = false;
		obj.restart();
		base._restoreAnimeStartFunc();
	}
	
	public override void _returnAnimeStartFunc()
	{
		obj.setEndMode();
		base._returnAnimeStartFunc();
		
		m_add_scene_remove_on = true; // アニメーション終了後終了
	}
	
	public override void _addSceneAnimeStartFunc()
	{
		// Plays the exit slide, but the removal flag stays off, so _main does not pop the scene.
		obj.setEndMode();
		
		m_add_scene_remove_on = false; // アニメーション終了後終了
		base._addSceneAnimeStartFunc();
	}

	public override bool _isInOutAnimetionEnd()
	{
		return obj.isInOutEnd();
	}
	
	public override string getGuidanceText()
	{
		return "請選擇攻略任務。滑動系列圖幟、可前往別的系列。";
	}
	
	public override int getDrawState()
	{
		return 0;
	}
}
