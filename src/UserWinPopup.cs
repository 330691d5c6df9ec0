/*
 * Shows a sliding user-information popup, either for the local player (read from GlobalDatas and
 * LocalSaveData) or for another player whose profile is fetched from the server. For another
 * player the constructor sets m_connect, startConnect queues a ticket thread followed by
 * get_playerinformation, and the success callback fills playerinformation and clears m_connect.
 * _init and _main do nothing while m_connect is set. Once the data is there, _init builds the
 * frame sprite, four action buttons and the text rows. Each action button asks for confirmation,
 * then runs a ticket thread plus an action thread whose success handler greys the button out,
 * records changedID and closes the popup; endFunc reports changedID to the caller's EndCall.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;


/// <summary>
/// UserWinPopup.
/// </summary>
class UserWinPopup : GGeneObjectInterface
{
	/// <summary>
	/// Popup that owns the buttons, sprites and texts built in _init; every draw, update and
	/// animation call goes through it.
	/// </summary>
	public	GGenePopObject	popup															= null;
	/// <summary>
	/// True when the popup shows the local player. It decides where the texts come from, which
	/// sprite sequence is used, and whether any action buttons exist.
	/// </summary>
	private	bool			isself															= true;

	/// <summary>
	///  EndCall.
	/// </summary>
	public delegate	void		EndCall(int changeid);
	/// <summary>
	/// Set while the profile request is pending. _init and _main return early while it is true. It
	/// is cleared by both the success and the error callback of get_playerinformation.
	/// </summary>
	private bool				m_connect														= false;
	/// <summary>
	/// User id handed to endcall when the popup ends. It stays 0 unless an action succeeds or the
	/// GJ error notice is dismissed, and it is forced to -1 once the web menu has been opened.
	/// </summary>
	private	int					changedID														= 0;
	/// <summary>
	/// List tab the popup was opened from. It picks the friend-button sprite and action, and which
	/// buttons are disabled.
	/// </summary>
	private	FirendListWindows.TAG		m_tag												= FirendListWindows.TAG.FREINDLIST;
	/// <summary>
	/// Only set for another player; its user_id is the target of every request made here.
	/// </summary>
	private FriendInfo			friendinfo														= null;
	private PlayerInformation playerinformation													= null;
	/// <summary>
	/// Callback given to the second constructor; endFunc calls it with changedID.
	/// </summary>
	private EndCall				endcall															= null;
	/// <summary>
	/// Non-null once the board web menu has been opened from _main; endFunc then skips endcall.
	/// </summary>
	private WebMenu				webmenu															= null;
	/// <summary>
	/// When non-empty, getGuidanceText returns it instead of the default text. Each action sets it
	/// before showing a dialog and clears it when the dialog is answered.
	/// </summary>
	private string				extraText														= String.Empty;
	/// <summary>
	/// Two-line message passed to the confirmation and OK dialogs. Index 0 holds the other player's
	/// name in yellow, set in _init. Index 1 is overwritten with the question or result text of
	/// each action.
	/// </summary>
	private ValteRioFontSystem.ValteRioStringData[]	texts												= new ValteRioFontSystem.ValteRioStringData[2];

	/// <summary>
	/// Peculiarity infomation.
	/// </summary>
	public UserWinPopup(GGenePopObject.SLIDETYPE _strAmin = GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE _endAmin = GGenePopObject.SLIDETYPE.LtoR, float _speed = 1.5f)
	{
		// The self-only constructor never sets friendinfo or m_connect, so it builds the popup
		// right away from local data.
		this.popup							= GGenePopObject.createObject(_strAmin, _endAmin, _speed);
		this.isself							= true;
	}
	public UserWinPopup(FriendInfo _friendInfo, FirendListWindows.TAG _tag, GGenePopObject.SLIDETYPE _strAmin = GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE _endAmin = GGenePopObject.SLIDETYPE.LtoR, float _speed = 1.5f, EndCall _endcall = null)
	{
		// Opening the popup on one's own friend entry takes the self path, so no request is made
		// and friendinfo stays null.
		if(GlobalDatas.m_userdata.m_userID == _friendInfo.user_id)
		{
			this.isself						= true;
		}
		else
		{
			this.isself						= false;
			// Blocks _init and _main until startConnect's profile request has filled
			// playerinformation.
			m_connect						= true;
			m_tag							= _tag;
			friendinfo						= _friendInfo;
		}
		changedID							= 0;

		endcall								= _endcall;
		popup								= GGenePopObject.createObject(_strAmin, _endAmin, _speed);
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public override void _init()
	{
		// While data is pending, only the init flag is raised and nothing is built.
		if(m_connect == true)
		{
			m_init_flag							= true;
			return;
		}

		List<GGenePopObject.PopupButton>		buttons			= new List<GGenePopObject.PopupButton>();
		List<GGenePopObject.PopupSprite>		sprits			= new List<GGenePopObject.PopupSprite>();
		// This local list shadows the texts field inside _init. Bare "texts" below is the list of
		// text rows, while this.texts is the dialog message array.
		List<GGenePopObject.PopTextInf>			texts			= new List<GGenePopObject.PopTextInf>();

		{
			SpriteAnimeObject					spriteAnime		= new SpriteAnimeObject();
			spriteAnime.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "userinfo2"));
			// Frame sequence 2 is used for the local player and 3 for another player.
			spriteAnime.ChangeSeq((short)((this.isself)?2:3));	/* 個人情報枠左 */
			spriteAnime.m_scale					= new Vector3(1.0f, 1.0f, 1.0f);
			spriteAnime.m_pos					= new Vector3(250.0f, 70.0f, 0.0f);
			GGenePopObject.PopupSprite			popupSprite		= new GGenePopObject.PopupSprite();
			popupSprite.sprites					= spriteAnime;
			popupSprite.isInForm				= false;
			sprits.Add(popupSprite);
		}

		// The local player's popup gets no buttons, so popup.buttons ends up an empty list.
		if(this.isself == true)
		{
		}
		else
		{
			{	// ユーザコピー
				SpriteAnimeObject					spriteAnime		= new SpriteAnimeObject();
				spriteAnime.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "userinfo2"));
				spriteAnime.ChangeSeq(4);	/* コピーボタン */
				GGenePopObject.PopupButton			popupButton		= new GGenePopObject.PopupButton();
				popupButton.button.setSpriteAnime(spriteAnime);
				popupButton.button.Width			= 100.0f;
				popupButton.button.Height			= 60.0f;
				popupButton.button.Pos				= new Vector3(10.0f, 5.0f, 0.0f);
				popupButton.button.noTouchIndex		= (byte)4;
				popupButton.button.onTouchIndex		= (byte)8;
				popupButton.button.m_touchSe		= 4;
				// The copy button opens a ForceViewer built from the fetched player's unit,
				// character, ship and option-part ids and levels.
				popupButton.button.m_callback		= () => {
															ForceViewer	info	= ForceViewer.createObject(
																												this.playerinformation.unit_appli_item_ids, 
																												this.playerinformation.unit_levels, 
																												this.playerinformation.character_appli_item_ids, 
																												this.playerinformation.character_levels, 
																												this.playerinformation.ship_appli_item_id, 
																												this.playerinformation.ship_level, 
																												this.playerinformation.ship_option_part_appli_item_id, 
																												this.playerinformation.ship_character_appli_item_id, 
																												this.playerinformation.ship_character_level, 
																												this.playerinformation.option_part_appli_item_ids
																											);
															MenuScene.m_instance.addGGeneObject(info);
														};
				buttons.Add(popupButton);
			}
			{	// GJ
				SpriteAnimeObject					spriteAnime		= new SpriteAnimeObject();
				spriteAnime.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "userinfo2"));
				spriteAnime.ChangeSeq(5);	/* ボーナスバトンボタン */
				GGenePopObject.PopupButton			popupButton		= new GGenePopObject.PopupButton();
				popupButton.button.setSpriteAnime(spriteAnime);
				popupButton.button.Width			= 100.0f;
				popupButton.button.Height			= 60.0f;
				popupButton.button.Pos				= new Vector3(110.0f, 5.0f, 0.0f);
				popupButton.button.noTouchIndex		= 5;
				popupButton.button.onTouchIndex		= 8;
				popupButton.button.m_touchSe		= 4;

				// The GJ button is disabled on the blacklist tab, or when the fetched gj_info
				// equals 1.
				if(m_tag == FirendListWindows.TAG.BLACKLIST || playerinformation.gj_info == 1)
				{
					popupButton.button.m_active		= false;
					popupButton.button.m_object.color	= (new SpriteAnimetion.Color(64.0f, 64.0f, 64.0f, 180.0f));
					popupButton.button.m_callback	= null;
				}
				else
				{
					popupButton.button.m_active		= true;
					popupButton.button.m_object.color	= (new SpriteAnimetion.Color(255.0f, 255.0f, 255.0f, 255.0f));
					popupButton.button.m_callback	= () => {
															gj_Access();
														};
				}
				buttons.Add(popupButton);
			}
			{	// 友情／申請
				// Sequence 6 is used on the friend list and blacklist tabs, 10 on search results,
				// 11 on reply and 12 on apply. Any other tag keeps 0. The same value is also used
				// as the button's untouched index.
				short							seq				= (short)0;
				switch(m_tag)
				{
				case FirendListWindows.TAG.FREINDLIST:
					seq				= (short)6;
					break;
				case FirendListWindows.TAG.SRECHRESULT:
					seq				= (short)10;
					break;
				case FirendListWindows.TAG.REPLY:
					seq				= (short)11;
					break;
				case FirendListWindows.TAG.APPLY:
					seq				= (short)12;
					break;
				case FirendListWindows.TAG.BLACKLIST:
					seq				= (short)6;
					break;
				default:
					break;
				}
				SpriteAnimeObject					spriteAnime		= new SpriteAnimeObject();
				spriteAnime.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "userinfo2"));
				spriteAnime.ChangeSeq(seq);
				GGenePopObject.PopupButton			popupButton		= new GGenePopObject.PopupButton();
				popupButton.button.setSpriteAnime(spriteAnime);
				popupButton.button.Width			= 100.0f;
				popupButton.button.Height			= 60.0f;
				popupButton.button.Pos				= new Vector3(210.0f, 5.0f, 0.0f);
				popupButton.button.noTouchIndex		= seq;
				popupButton.button.onTouchIndex		= 8;
				popupButton.button.m_touchSe		= 4;

				// On the blacklist tab the friend button is drawn greyed, and with a null callback
				// it does nothing.
				if(m_tag == FirendListWindows.TAG.BLACKLIST)
				{
					popupButton.button.m_active		= false;
					popupButton.button.m_object.color	= (new SpriteAnimetion.Color(64.0f, 64.0f, 64.0f, 180.0f));
					popupButton.button.m_callback	= null;
				}
				else
				{
					popupButton.button.m_active		= true;
					popupButton.button.m_object.color	= (new SpriteAnimetion.Color(255.0f, 255.0f, 255.0f, 255.0f));
					// The tag is read when the button is pressed, and each tab maps to one
					// request. An unmatched tag does nothing.
					popupButton.button.m_callback	= () => {
															switch(m_tag)
															{
															case FirendListWindows.TAG.FREINDLIST:	// 解除
																friendCancel_Access();
																break;
															case FirendListWindows.TAG.SRECHRESULT:	// 申請
																friendRequestAccess();
																break;
															case FirendListWindows.TAG.REPLY:		// 認可
																permission_Access();
																break;
															case FirendListWindows.TAG.APPLY:		// 取消
																requestCancel_Access();
																break;
															default:
																break;
															}
															return;
														};
				}
				buttons.Add(popupButton);
			}
			{	// ブラックリスト
				SpriteAnimeObject					spriteAnime		= new SpriteAnimeObject();
				spriteAnime.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "userinfo2"));
				spriteAnime.ChangeSeq(7);	/* 仲間知願った外ボタン／灰色 */
				GGenePopObject.PopupButton			popupButton		= new GGenePopObject.PopupButton();
				popupButton.button.setSpriteAnime(spriteAnime);
				popupButton.button.Width			= 100.0f;
				popupButton.button.Height			= 60.0f;
				popupButton.button.Pos				= new Vector3(310.0f, 5.0f, 0.0f);
				popupButton.button.noTouchIndex		= 7;
				popupButton.button.onTouchIndex		= 8;
				popupButton.button.m_touchSe		= 4;

				// Only the friend list tab can add the player to the blacklist.
				if(m_tag == FirendListWindows.TAG.FREINDLIST)
				{
					popupButton.button.m_active		= true;
					popupButton.button.m_object.color	= (new SpriteAnimetion.Color(255.0f, 255.0f, 255.0f, 255.0f));
					popupButton.button.m_callback	= () => {
															blacklist_Access();
														};
				}
				else
				{
					popupButton.button.m_active		= false;
					popupButton.button.m_object.color	= (new SpriteAnimetion.Color(64.0f, 64.0f, 64.0f, 180.0f));
					popupButton.button.m_callback	= null;
				}
				buttons.Add(popupButton);
			}
		}

		// Eleven slots are allocated. The local player fills all 11, including the remaining EXP
		// to the next level. Another player fills only 0..9, because no next-level value is
		// available for them.
		string[]				textWord		= new string[11];
		if(this.isself == true)
		{
			textWord[0]						= GlobalDatas.m_userdata.m_userName;					// 名前
			textWord[1]						= GlobalDatas.m_userdata.m_userID.ToString();			// 認証キー
			textWord[2]						= string.Format("Lv{0}", GlobalDatas.m_userdata.m_colonyLevel);		// 拠点Lv.
			// A next-level EXP of 0 is treated as max level, which also avoids showing a
			// subtraction against 0.
			if(GlobalDatas.m_userdata.m_colonyNextExp == 0)
			{
				textWord[3]					= "據點等級MAX!";
			}
			else
			{
				// For example, a next-level EXP of 1200 with a current EXP of 950 shows 250
				// remaining.
				textWord[3]					= string.Format("還有 {0} EXP", GlobalDatas.m_userdata.m_colonyNextExp - GlobalDatas.m_userdata.m_colonyExp);	// 次のLv
			}
			textWord[4]						= ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level);		// 階級
			textWord[5]						= ColosseumParam.getClassLevel(GlobalDatas.m_userdata.m_colosseum_level).ToString();		// 段
			textWord[6]						= string.Format("{0} 勝",    GlobalDatas.m_userdata.m_colosseum_win);		// 戦績
			textWord[7]						= GlobalDatas.m_userdata.m_units.Count.ToString();			// MS
			textWord[8]						= GlobalDatas.m_userdata.m_chars.Count.ToString();			// キャラクタ
			textWord[9]						= GlobalDatas.m_userdata.m_ships.Count.ToString();			// WS
			textWord[10]					= string.Format("{0} / {1}", GlobalDatas.m_userdata.m_friend_num, GlobalDatas.m_userdata.m_friend_max);		// 友情
		}
		else
		{
			// If the profile did not arrive, slots 0..9 stay null and the rows are added with null
			// strings.
			if(this.playerinformation != null)
			{
				textWord[0]					= playerinformation.nick_name;							// 名前
				textWord[1]					= playerinformation.target_user_id.ToString();			// 認証キー
				textWord[2]					= string.Format("Lv{0}", playerinformation.bases_level);			// 拠点Lv.
				textWord[3]					= ColosseumParam.getClassName(playerinformation.colosseum_level);		// 階級
				textWord[4]					= ColosseumParam.getClassLevel(playerinformation.colosseum_level).ToString();		// 段
				textWord[5]					= string.Format("{0} 勝",    playerinformation.colosseum_win);		// 戦績
				textWord[6]					= playerinformation.ms_num.ToString();				// MS
				textWord[7]					= playerinformation.character_num.ToString();		// キャラクタ
				textWord[8]					= playerinformation.ws_num.ToString();				// WS
				textWord[9]					= string.Format("{0} / {1}", playerinformation.friend_num, playerinformation.friend_max);		// 友情

				// Writes the dialog name field, not the local row list, so later dialogs show the
				// player's name above the question.
				this.texts[0]				= ValteRioFontSystem.ValteRioStringData.createObject(playerinformation.nick_name,  1.0f, Color.yellow);
			}
		}
		// Rows are 34 units apart starting at y 87. Row 0 sits at 87, and row 10 (the local
		// player's last row) at 427.
		for(int i = 0; i < ((this.isself == true)?11:10); i ++)
		{
			// Each row's width comes from getStringSafeSize_Width at size 12 with 230 as the limit
			// passed in.
			texts.Add(new GGenePopObject.PopTextInf(textWord[i], new Vector3(561.0f, (float)(i * 34 + 87), 0.0f), Color.white, ValteRio2DManager.getStringSafeSize_Width(textWord[i], 12.0f, 230.0f), 12.0f, TextAnchor.MiddleCenter, false));
		}

		// The lists must be assigned before popup.init(), which is the call that builds the popup
		// from them.
		this.popup.buttons					= buttons;
		this.popup.sprites					= sprits;
		this.popup.texts					= texts;
		this.popup.init();
	}

	/// <summary>
	/// _s the main.
	/// </summary>
	public override void _main(ValteRioInput input)
	{
		// Input is ignored until the profile request finishes.
		if(m_connect == true)
		{
			return;
		}

		// Guards against a popup whose button list was never assigned.
		if(this.popup.buttons == null)
		{
			return;
		}

		// A fifth button is handled here before the popup's own input processing, and its touch
		// returns without calling popup.main for that frame.
		if(this.popup.buttons.Count > 4)
		{
			if(this.popup.buttons[4].button.isTouchUp(input) == true)
			{
				// Opens the friend's board URL; when the web menu finishes, the scene is replaced
				// with a new FriendNewList.
				webmenu						= new WebMenu(true, MenuScene.m_instance, true, this.friendinfo.board_url, () => {
																																MenuScene.m_instance.clearAddScene( new FriendNewList() );
																															});
				MenuScene.m_instance.addSubScene(this.webmenu);
				return;
			}
		}
		this.popup.main(input);
	}

	/// <summary>
	/// _s the draw.
	/// </summary>
	public override void _draw()
	{
		// -1 means nothing is drawn. The local player's ids come from local save data, and another
		// player's from the fetched profile.
		int						homebase		= -1;		// back
		int						operationID		= -1;		// front
		if(this.isself == true)
		{
			homebase					= LocalSaveData.getHomebase();
			operationID					= LocalSaveData.getOperator();
		}
		else
		{
			homebase					= this.playerinformation.background_id;
			operationID					= this.playerinformation.operator_id;

			// An id of 0 from the profile is replaced with 1, so another player always gets a
			// background and an operator.
			if(homebase == 0)
			{
				homebase				= 1;
			}
			if(operationID == 0)
			{
				operationID				= 1;
			}
		}

		//draws.
		if(homebase >= 0)
		{
			// The background is drawn at scale 2 from a 360 by 240 region, at half colour
			// intensity.
			ValteRio2DManager.drawSprite(GameParameter.createHomeBasePath(homebase), 0.0f, 0.0f, 360.0f, 240.0f, 0.0f, ValteRio.Math.Matrix44.createScale(2.0f, 2.0f, 1.0f) * ValteRio.Math.Matrix44.createTranslate(0.0f, 0.0f, 0.0f), 0.5f, 0.5f, 0.5f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f, false, false);
		}

		//draws.
		if(operationID >= 0)
		{
			// The X offset is -4.8 when the locally saved operator is LaraMeitler, otherwise
			// -44.8. The check uses the local setting, not operationID.
			if(LocalSaveData.getOperator() == (int)GameParameter.sOperator.LaraMeitler)
			{
				ValteRio2DManager.drawSprite(GameParameter.createOperatorPath(operationID), 0.0f, -270.0f, 256.0f, 0.0f, 0.0f, ValteRio.Math.Matrix44.createScale(1.35f, 1.35f, 1.0f) * ValteRio.Math.Matrix44.createTranslate(- 4.8f, 445, 0.0f), 0.5f, 0.5f, 0.5f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f, false, false);
			}
			else
			{
				ValteRio2DManager.drawSprite(GameParameter.createOperatorPath(operationID), 0.0f, -270.0f, 256.0f, 0.0f, 0.0f, ValteRio.Math.Matrix44.createScale(1.35f, 1.35f, 1.0f) * ValteRio.Math.Matrix44.createTranslate(- 44.8f, 445, 0.0f), 0.5f, 0.5f, 0.5f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f, false, false);
			}
		}

		// Backgrounds are drawn before the popup so the popup appears on top.
		popup.draw();
		if(this.isself == false)
		{
			// The second sprite is drawn only when the friend's board has an update on the friend
			// list tab. The Count check stops it from indexing past a list that holds just the
			// frame sprite.
			if(this.friendinfo.has_board_update == 1 && this.popup.sprites.Count > 1 && m_tag == FirendListWindows.TAG.FREINDLIST)
			{
				this.popup.sprites[1].sprites.Draw();
			}
		}
	}

	/// <summary>
	/// Additionals the scene state start func.
	/// </summary>
	public override void _restoreAnimeStartFunc()
	{
		base._restoreAnimeStartFunc();
	}

	/// <summary>
	/// Additionals the scene state start func.
	/// </summary>
	public override void _addSceneAnimeStartFunc()
	{
		Debug.LogWarning("_addSceneAnimeStartFunc");
		// The end callback must be set before the base call so the scene's end step runs once the
		// popup's exit slide completes.
		popup.setEndMode(delegate()	{
										_addSceneAnimeEndFunc();
									});
		base._addSceneAnimeStartFunc();
	}

	/// <summary>
	/// Starts the anime start func.
	/// </summary>
	public override void _startAnimeStartFunc()
	{
		// Starts the popup's entry slide before the base bookkeeping.
		popup.startPopUP();
		base._startAnimeStartFunc();
	}

	/// <summary>
	/// Restore state start func.
	/// </summary>
	public override void _returnAnimeStartFunc()
	{
		Debug.LogWarning("_returnAnimeStartFunc");

		// The success handlers call this to close the popup after an action; the end callback then
		// runs _returnAnimeEndFunc.
		popup.setEndMode(delegate()	{
										_returnAnimeEndFunc();
									});
		base._returnAnimeStartFunc();
	}

	/// <summary>
	/// this keyword to cancel.
	/// </summary>
	public override void endFunc()
	{
		// Once the board web menu has been opened, changedID becomes -1 and endcall is not called.
		if(webmenu != null)
		{
			changedID							= -1;
		}
		else
		{
			if(endcall != null)
			{
				// Reports 0 when nothing changed, or the friend's user id after a successful
				// action.
				endcall(this.changedID);
			}
		}
		base.endFunc();
	}

	/// <summary>
	/// _s the is in out animetion end.
	/// </summary>
	public override bool _isInOutAnimetionEnd()
	{
		return popup.isInOutEnd();
	}

	/// <summary>
	/// Gets the guidance text.
	/// </summary>
	/// <returns>The guidance text.</returns>
	public override string getGuidanceText()
	{
		// Text set by an action in progress takes priority over the fixed self or other-player
		// guidance.
		if(this.extraText != String.Empty)
		{
			return this.extraText;
		}else if(this.isself == true)
		{
			return "您的使用者資訊。";
		}
		else
		{
			return "他的使用者的使用者資訊。";
		}
	}

	/// <summary>
	/// Gets the state of the draw.
	/// </summary>
	/// <returns>The draw state.</returns>
	public override int getDrawState()
	{
		if(this.isself == true)
		{
			return 0;
		}
		else
		{
			return 16;
		}
	}
	/// <summary>
	/// Starts the connect.
	/// </summary>
	/// <returns>The connect.</returns>
	public override NetworkThreadObject[] startConnect()
	{
		// Set for both paths, but the local player's path starts no request and so has nothing to
		// clear it here.
		m_connect						= true;
		if(this.isself == true)
		{
			return null;
		}else
		{
			// The ticket thread comes first in the array, ahead of the profile request.
			return 
				new NetworkThreadObject[]
				{
					LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
					get_playerinformation(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
				};
		}
	}

	/// <summary>
	/// Request the player information.
	/// </summary>
	/// <returns>The player information.</returns>
	private NetworkThreadObject get_playerinformation(bool dummy = true)
	{
		return new NetworkThreadObject(
			() => {
					// The request carries the local user id and the friend's id; friendinfo must
					// be non-null here.
					return new get_player_information_Q()
					{
						user_id									= (int)GlobalDatas.m_userdata.m_userID,
						target_user_id							= this.friendinfo.user_id,
					};
				},
			MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => {
				// A null response or a non-zero _error returns without storing data or clearing
				// m_connect.
				if(r == null)
				{
					return;
				}

				get_player_information_R receiveData			= (get_player_information_R)r;
				if(receiveData._error != 0)
				{
					return;
				}

				// Storing the profile, then clearing m_connect, lets _init build the layout from
				// it and _main accept input.
				this.playerinformation							= PlayerInformation.createObject(receiveData);
				this.m_connect									= false;

				return;
			}),
			MenuScene.m_instance.createErrorCall(() => {
				// On error the cached ticket is dropped and the wait flag is cleared.
				LocalSaveData.deleteTicketID();
				m_connect										= false;
				return;
			}),
			dummy,
			200, 0, false
		);
	}

	//GJ送出.
	private void gj_Access()
	{
		// Each action follows the same pattern: set the guidance text, put the question into
		// texts[1], then show a Yes/No dialog.
		this.extraText					= "ＧＪ出送請選[是]、ＧＪ不送出時請選[不是]。";
		texts[1]						= ValteRioFontSystem.ValteRioStringData.createObject("用戶\n送出ＧＪ嗎？",  1.0f, Color.white);
		// Yes starts a fresh ticket thread followed by the GJ request; No only clears the guidance
		// text.
		CautionObjectYesNo.createAddObject(
										() => {
											MenuScene.m_instance.connectStart(new NetworkThreadObject[]
											{
												LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
												createGJFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)});
										},
										() => {
											// Restores the default guidance after No is chosen.
											this.extraText			= String.Empty;
										}, 
										texts);
	}
	//申請.
	private void friendRequestAccess()
	{
		this.extraText					= "好友申請請選擇[是]、不是時請[不是]。";
		texts[1]						= ValteRioFontSystem.ValteRioStringData.createObject("用戶\n好友申請嗎？",  1.0f, Color.white);
		CautionObjectYesNo.createAddObject(
										() => {
											MenuScene.m_instance.connectStart(new NetworkThreadObject[]{
												LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
												createLoadSearchfriendRequestThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)});
										},
										() => {
											this.extraText			= String.Empty;
										},
										texts);
	}

	//解除.
	private void friendCancel_Access()
	{
		this.extraText					= "好友解除請選擇[是]、不是時請[不是]。";
		texts[1]						= ValteRioFontSystem.ValteRioStringData.createObject("用戶\n解除好友嗎？",  1.0f, Color.white);
		CautionObjectYesNo.createAddObject(
										() => {
											MenuScene.m_instance.connectStart(new NetworkThreadObject[]{LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND), createFriendCancelThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)});
										},
										() => {
											this.extraText			= String.Empty;
										}, 
										texts);
	}

	//取消.
	private void requestCancel_Access()
	{
		this.extraText					= "好友申請取消請選擇[是]、取消時請選[不是]。";
		texts[1]						= ValteRioFontSystem.ValteRioStringData.createObject("用戶的\n好友申請取消嗎？",  1.0f, Color.white);
		CautionObjectYesNo.createAddObject(
										() => {
											// Unlike the other actions, this dialog is given a
											// null No handler, so extraText is not reset here.
											MenuScene.m_instance.connectStart(new NetworkThreadObject[]{LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND), createRequestCancelFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)});
										},
										null,
										texts);
	}

	//認可.
	private void permission_Access()
	{
		this.extraText					= "認可時請選[是]、現在不認可時請[不是]。";
		texts[1]						= ValteRioFontSystem.ValteRioStringData.createObject("用戶\n好友申請認可嗎？",  1.0f, Color.white);
		CautionObjectYesNo.createAddObject(
										() => {
											// Approval goes through createLoadFriendInfo2, which
											// checks both friend counts before the permission
											// request is sent.
											MenuScene.m_instance.connectStart(new NetworkThreadObject[]{LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND), createLoadFriendInfo2(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)});
										},
										() => {
											this.extraText			= String.Empty;
										},
										texts
									);
	}
	/// <summary>
	/// ブラックリスト追加.
	/// </summary>
	private void blacklist_Access()
	{
		this.extraText					= "登録請選擇[是]、不登錄請選擇[不是]。";
		texts[1]						= ValteRioFontSystem.ValteRioStringData.createObject("用戶\n登錄黑名單嗎？",  1.0f, Color.white);
		CautionObjectYesNo.createAddObject(
										() => {
											// Yes runs a ticket thread followed by the blacklist
											// entry request.
											MenuScene.m_instance.connectStart(new NetworkThreadObject[]{LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND), createBlackListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)});
										},
										() => {
											this.extraText			= String.Empty;
										}, 
										texts);
	}

	/// <summary>
	/// Creates the load friend check thread.
	/// </summary>
	/// <returns>The load friend list thread.</returns>
	private NetworkThreadObject createLoadFriendCheckThread(bool dummy = true)
	{
		// Fetches the local friend list, and on a non-zero success flag queues the GJ request.
		return new NetworkThreadObject(
			() => {
					return new get_friend_list_Q()
					{
						user_id = (int)GlobalDatas.m_userdata.m_userID
					};
				},
			MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => {
				if(r == null)
				{
					return;
				}

				get_friend_list_R receiveData		= (get_friend_list_R)r;
				if(receiveData.success == 0)
				{
					return;
				}

				// Adds the GJ thread to the running connection so it runs after this request.
				MenuScene.m_instance.addConnectObject(createGJFriendListThread(dummy));

				return;
			}),
			MenuScene.m_instance.createErrorCall(() => {
				LocalSaveData.deleteTicketID();
			}),
			dummy,
			200, 0, true
		);
	}
	/// <summary>
	/// Creates the GJF riend list thread.
	/// </summary>
	/// <returns>The load friend list thread.</returns>
	private NetworkThreadObject createGJFriendListThread(bool dummy = true)
	{
		// A one-element id list, so num is 1 and friend_id_array holds only this friend.
		List<int>			idx								= new List<int>();
		idx.Add(this.friendinfo.user_id);
		return new NetworkThreadObject(
			() => {
					return new gj_trans_Q()
					{
						user_id = (int)GlobalDatas.m_userdata.m_userID,
						ticket_id = LocalSaveData.getTicketID(),
						num = (short)idx.Count,
						friend_id_array = idx.ToArray(),
					};
				},
			MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => {
				if(r == null)
				{
					return;
				}

				gj_trans_R receiveData		= (gj_trans_R)r;
				if(receiveData.success == 0)
				{
					return;
				}

				// The ticket is deleted after a successful request so the next action fetches a
				// new one.
				LocalSaveData.deleteTicketID();

				this.extraText = "請選擇[OK]。";
				texts[1]						= ValteRioFontSystem.ValteRioStringData.createObject("用戶\nＧＪ已經送出。",  1.0f, Color.white);
				CautionObjectOk.createAddObject(
												() => {
													this.extraText			= String.Empty;
													// Index 1 is the GJ button because of the order
													// buttons are added in _init; dismissing the OK
													// greys it out.
													popup.buttons[1].button.m_active			= false;
													popup.buttons[1].button.m_object.color	= (new SpriteAnimetion.Color(64.0f, 64.0f, 64.0f, 180.0f));
												}, 
												texts);

				return;
			}),
			MenuScene.m_instance.createErrorCall(() => {
				// On error a fixed notice is shown in place of the texts array, and the ticket is
				// deleted.
				this.extraText = "請選擇[OK]。";
				CautionObjectOk.createAddObject(
								() => {
									this.extraText			= String.Empty;
									// Dismissing the error notice still marks this friend as
									// changed for endcall.
									this.changedID			= this.friendinfo.user_id;
								}, 
								ValteRioFontSystem.ValteRioStringData.createObject("本日的ＧＪ送出已經結束。\n（０４：００將進行重置）",  1.0f, Color.white));

				LocalSaveData.deleteTicketID();
			}),
			dummy,
			200, 100, false
		);
	}

	/// <summary>
	/// Creates the load searchfriend request thread.
	/// </summary>
	/// <returns>The load friend list thread.</returns>
	private NetworkThreadObject createLoadSearchfriendRequestThread(bool dummy = true)
	{
		// Sends a friend application from the local user to the friend, with the current ticket.
		return new NetworkThreadObject(
			() => {
					return new friend_application_Q()
					{
						user_id		= (int)GlobalDatas.m_userdata.m_userID,
						ticket_id	= LocalSaveData.getTicketID(),
						friend_id	= this.friendinfo.user_id,
					};
				},
			MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => {
				if(r == null)
				{
					return;
				}

				friend_application_R receiveData		= (friend_application_R)r;
				if(receiveData.success == 0)
				{
					return;
				}

				LocalSaveData.deleteTicketID();

				this.extraText							= "請選擇[OK]。";
				texts[1]								= ValteRioFontSystem.ValteRioStringData.createObject("用戶\n已經申請好友。",  1.0f, Color.white);
				CautionObjectOk.createAddObject(
												() => {
													this.extraText			= String.Empty;
													// Index 2 is the friend button added third in _init.
													popup.buttons[2].button.m_active			= false;
													popup.buttons[2].button.m_object.color	= (new SpriteAnimetion.Color(64.0f, 64.0f, 64.0f, 180.0f));

													// changedID is set before the return animation
													// starts, so endFunc reports this friend.
													this.changedID			= this.friendinfo.user_id;
													// Starts the exit slide so the popup closes after
													// the OK.
													this._returnAnimeStartFunc();
												},
												texts
												);

				return;
			}),
			MenuScene.m_instance.createErrorCall(() => {
				LocalSaveData.deleteTicketID();
			}),
			dummy,
			200, 0, false
		);
	}

	/// <summary>
	/// Createfriend cancel thread.
	/// </summary>
	/// <returns>The load friend list thread.</returns>
	private NetworkThreadObject createFriendCancelThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			() => {
					return new friend_delete_Q()
					{
						user_id			= (int)GlobalDatas.m_userdata.m_userID,
						ticket_id		= LocalSaveData.getTicketID(),
						cancel_user_id	= this.friendinfo.user_id,
					};
				},
			MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => {
				if(r == null)
				{
					return;
				}

				friend_delete_R receiveData		= (friend_delete_R)r;
				if(receiveData.success == 0)
				{
					return;
				}

				LocalSaveData.deleteTicketID();

				// Cached friend lists are cleared and set to null so the selection screens rebuild
				// them.
				if(FriendSelect.m_friendList != null)
				{
					// If the removed friend was the selected one, the selection is reset to 0.
					if((FriendSelect.m_useFriendID != 0) && (this.friendinfo.user_id == FriendSelect.m_useFriendID))
					{
						FriendSelect.m_useFriendID	= 0;
					}
				    FriendSelect.m_friendList.Clear();
					FriendSelect.m_friendList		= null;
				}
				if(QuestDetailsObject.m_friendList != null)
				{
					if((QuestFriendSelect.b_friend_id != 0) && (this.friendinfo.user_id == QuestFriendSelect.b_friend_id))
					{
						QuestFriendSelect.b_friend_id	= 0;
					}

				    QuestDetailsObject.m_friendList.Clear();
					QuestDetailsObject.m_friendList	= null;
				}

				this.extraText = "請選擇[OK]。";
				texts[1]						= ValteRioFontSystem.ValteRioStringData.createObject("用戶\n好友已經解除。",  1.0f, Color.white);
				CautionObjectOk.createAddObject(
												() => {
													this.extraText			= String.Empty;
													popup.buttons[2].button.m_active			= false;
													popup.buttons[2].button.m_object.color	= (new SpriteAnimetion.Color(64.0f, 64.0f, 64.0f, 180.0f));

													this.changedID			= this.friendinfo.user_id;
													this._returnAnimeStartFunc();
												},
												texts);

				return;
			}),
			MenuScene.m_instance.createErrorCall(() => {
				LocalSaveData.deleteTicketID();
			}),
			dummy,
			200, 0, false
		);
	}

	/// <summary>
	/// Creates the load request cancel friend list thread.
	/// </summary>
	/// <returns>The load friend list thread.</returns>
	private NetworkThreadObject createRequestCancelFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			() => {
					return new friend_application_cancel_Q()
					{
						user_id			= (int)GlobalDatas.m_userdata.m_userID,
						ticket_id		= LocalSaveData.getTicketID(),
						cancel_user_id	= this.friendinfo.user_id,
					};
				},
			MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => {
				if(r == null)
				{
					return;
				}

				// The response is cast but its success flag is not checked; the ticket is deleted
				// and the result shown whatever it holds.
				friend_application_cancel_R receiveData		= (friend_application_cancel_R)r;

				LocalSaveData.deleteTicketID();

				this.extraText = "請選擇[OK]。";
				texts[1]						= ValteRioFontSystem.ValteRioStringData.createObject("用戶的\n好友取消申請",  1.0f, Color.white);
				CautionObjectOk.createAddObject(
												() => {
													this.extraText			= String.Empty;
													popup.buttons[2].button.m_active			= false;
													popup.buttons[2].button.m_object.color	= (new SpriteAnimetion.Color(64.0f, 64.0f, 64.0f, 180.0f));

													this.changedID			= this.friendinfo.user_id;
													this._returnAnimeStartFunc();
												},
												texts);

				return;
			}),
			MenuScene.m_instance.createErrorCall(() => {
				LocalSaveData.deleteTicketID();
			}),
			dummy,
			200, 0, false
		);
	}

	/// <summary>
	/// Creates the load friend info thread.
	/// </summary>
	/// <returns>The load friend list thread.</returns>
	private NetworkThreadObject createLoadFriendInfo2(bool dummy = true)
	{
		return new NetworkThreadObject(
			() => {
					// Requests two entries, the local user and the friend, to compare their friend
					// counts.
					return new get_friend_info_Q()
					{
						user_id													= LocalSaveData.getUserID(),
						friend_id_array											= new int[]{LocalSaveData.getUserID(), (this.friendinfo.user_id)},
						num														= 2,
					};
				},
			MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => {
				try
				{
					if(r == null)
					{
						return;
					}

					get_friend_info_R receiveData	= (get_friend_info_R)r;
					if(receiveData.friend_array.Length == 0)
					{
						return;
					}

					int	myfriend_num				= 0;
					int	youfriend_num				= 0;
					// Each entry matching the local id sets myfriend_num, and any other entry sets
					// youfriend_num. For example, [friend, self] gives myfriend_num 1 and
					// youfriend_num 0.
					for(int i = 0; i < receiveData.num; i ++)
					{
						if(LocalSaveData.getUserID() == receiveData.friend_array[i].user_id)
						{
							myfriend_num		= i;
						}
						else
						{
							youfriend_num		= i;
						}
					}

					this.extraText = "請選擇[OK]。";
					// For example, 30 of 30 friends on either side shows the full notice and
					// deletes the ticket, and no permission request is queued.
					if(receiveData.friend_array[myfriend_num].friend_num >= receiveData.friend_array[myfriend_num].friend_max)
					{
						LocalSaveData.deleteTicketID();
						CautionObjectOk.createAddObject(
														() => {
															this.extraText			= String.Empty;
														},
														ValteRioFontSystem.ValteRioStringData.createObject("好友登錄數已滿、無法再增加好友",  1.0f, Color.white));
						return;
					}
					else if(receiveData.friend_array[youfriend_num].friend_num >= receiveData.friend_array[youfriend_num].friend_max)
					{
						LocalSaveData.deleteTicketID();
						CautionObjectOk.createAddObject(
														() => {
															this.extraText			= String.Empty;
														},
														ValteRioFontSystem.ValteRioStringData.createObject("好友登錄數已滿、無法再增加好友",  1.0f, Color.white));
						return;
					}
					else
					{
						// The ticket is kept on this path because the queued permission request
						// sends it and deletes it on success.
						MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]{createPermissionFriendListThread(dummy)});
					}
				}
				catch(Exception e)
				{
				}

				return;
			}),
			MenuScene.m_instance.createErrorCall(() => {
				LocalSaveData.deleteTicketID();
			}),
			dummy,
			200, 0, false
		);
	}

	/// <summary>
	/// Creates the friend permission thread.
	/// </summary>
	/// <returns>The load friend list thread.</returns>
	private NetworkThreadObject createPermissionFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			() => {
					return new friend_admission_Q()
					{
						user_id			= (int)GlobalDatas.m_userdata.m_userID,
						ticket_id		= LocalSaveData.getTicketID(),
						friend_id		= this.friendinfo.user_id,
					};
				},
			MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => {
				if(r == null)
				{
					return;
				}

				friend_admission_R receiveData		= (friend_admission_R)r;
				if(receiveData.success == 0)
				{
					return;
				}

				LocalSaveData.deleteTicketID();

			    // Counts the new friend locally. A count of 30 with max 30 would become 31 and is
			    // clamped back to 30.
			    GlobalDatas.m_userdata.m_friend_num ++;
				if(GlobalDatas.m_userdata.m_friend_num >= GlobalDatas.m_userdata.m_friend_max)
				{
					GlobalDatas.m_userdata.m_friend_num		= GlobalDatas.m_userdata.m_friend_max;
				}

				// Cached friend lists are dropped so the new friend appears when they are rebuilt.
				if(FriendSelect.m_friendList != null)
				{
				    FriendSelect.m_friendList.Clear();
					FriendSelect.m_friendList	= null;
				}
				if(QuestDetailsObject.m_friendList != null)
				{
				    QuestDetailsObject.m_friendList.Clear();
					QuestDetailsObject.m_friendList	= null;
				}

				this.extraText = "請選擇[OK]。";
				texts[1]						= ValteRioFontSystem.ValteRioStringData.createObject("用戶\n好友申請已經認可。",  1.0f, Color.white);
				CautionObjectOk.createAddObject(
												() => {
													this.extraText			= String.Empty;
													popup.buttons[2].button.m_active			= false;
													popup.buttons[2].button.m_object.color	= (new SpriteAnimetion.Color(64.0f, 64.0f, 64.0f, 180.0f));

													this.changedID			= this.friendinfo.user_id;
													this._returnAnimeStartFunc();
												},
												texts);

				return;
			}),
			MenuScene.m_instance.createErrorCall(() => {
				LocalSaveData.deleteTicketID();
			}),
			dummy,
			200, 0, false
		);
	}

	/// <summary>
	/// Creates the black list thread.
	/// </summary>
	/// <returns>The load friend list thread.</returns>
	private NetworkThreadObject createBlackListThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			() => {
					return new blacklist_entry_Q()
					{
						user_id			= (int)GlobalDatas.m_userdata.m_userID,
						ticket_id		= LocalSaveData.getTicketID(),
						entry_user_id	= this.friendinfo.user_id,
					};
				},
			MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => {
				if(r == null)
				{
					return;
				}

				blacklist_entry_R receiveData		= (blacklist_entry_R)r;
				if(receiveData.success == 0)
				{
					return;
				}

				LocalSaveData.deleteTicketID();

				if(FriendSelect.m_friendList != null)
				{
					if((FriendSelect.m_useFriendID != 0) && (this.friendinfo.user_id == FriendSelect.m_useFriendID))
					{
						FriendSelect.m_useFriendID	= 0;
					}
				    FriendSelect.m_friendList.Clear();
					FriendSelect.m_friendList		= null;
				}
				if(QuestDetailsObject.m_friendList != null)
				{
					if((QuestFriendSelect.b_friend_id != 0) && (this.friendinfo.user_id == QuestFriendSelect.b_friend_id))
					{
						QuestFriendSelect.b_friend_id	= 0;
					}

				    QuestDetailsObject.m_friendList.Clear();
					QuestDetailsObject.m_friendList	= null;
				}

				this.extraText = "請選擇[OK]。";
				texts[1]						= ValteRioFontSystem.ValteRioStringData.createObject("用戶\n已經登錄黑名單。",  1.0f, Color.white);
				CautionObjectOk.createAddObject(
												() => {
													this.extraText			= String.Empty;
													// Index 3 is the blacklist button added last in
													// _init.
													popup.buttons[3].button.m_active			= false;
													popup.buttons[3].button.m_object.color	= (new SpriteAnimetion.Color(64.0f, 64.0f, 64.0f, 180.0f));

													this.changedID			= this.friendinfo.user_id;
													this._returnAnimeStartFunc();
												},
												texts);

				return;
			}),
			MenuScene.m_instance.createErrorCall(() => {
				LocalSaveData.deleteTicketID();
			}),
			dummy,
			200, 0, false
		);
	}
}
