/*
 * Builds and runs a friend-selection panel: QuestFriendSelect lays out one QuestFriendObject card
 * per friend in a two-column scrollable window frame, keeps one card selected at a time, and
 * reports the chosen index through a callback once the confirm button's effect animation ends.
 * Each card is a small tree of sprites and animations rooted at its FriendSelectObject, so moving
 * that object moves the whole card. Each frame the panel's _main runs the window frame, whose
 * callbacks frame_main and frame_draw drive every card's main and draw. The static b_friend_id
 * carries the last confirmed friend into the next createObject call, which moves that friend to
 * the front.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestFriendObject {

	/// <summary>
	/// Level badges for the unit and main character thumbnails; they stay null until createObject
	/// assigns them, and init dereferences them, so init must run after that.
	/// </summary>
	private ThumbnailLevelObject unitlv;
	private ThumbnailLevelObject charalv;
	/// <summary>
	/// Machine loadout the card shows; draw reads its sub-character on every call, so it must be
	/// set before the first draw.
	/// </summary>
	public MachineParameter param;
	/// <summary>
	/// Friend id kept so the panel can copy it into QuestFriendSelect.b_friend_id when this card is
	/// confirmed.
	/// </summary>
	public int m_user_id;

	/// <summary>
	/// Root of the card; the owner sets its pos to place the card, and init hangs every other part
	/// under it through fs_user_base.
	/// </summary>
	public ValteRio_Object FriendSelectObject = new ValteRio_Object(
		new ValteRio.Math.Vector3(0, 0, 0 ),//pos
		new ValteRio.Math.Vector3(1, 1, 1 ),//scale
		0								//角度
		);

	/// <summary>
	/// Selection state of the card; main sets it on a tap, and the owning panel clears it on the
	/// other cards.
	/// </summary>
	public bool fs_user_base_select_flag = true;

	public ValteRio_TextObject fs_name = new ValteRio_TextObject(
	new ValteRio.Math.Vector3(3, 15, 0 ),//pos
	new ValteRio.Math.Vector3(1, 1, 1 ),//scale
	0,								//角度
	"text",
	new Color(1.0f, 1.0f, 1.0f, 1.0f),			//表示色
	new Vector2( 10, 10 ),//フォントサイズ
	TextAnchor.MiddleLeft				//表示位置
	);

	/// <summary>
	/// Card background; init makes it the parent of every other card part, so all child positions
	/// are offsets from it.
	/// </summary>
	public ValteRio_AnimeObject fs_user_base = new ValteRio_AnimeObject(
	new ValteRio.Math.Vector3(0, 0, 0 ),//pos
	new ValteRio.Math.Vector3(1, 1, 1 ),//scale
	0,										//角度
	"menu/data/anim/friend2.bytes",			//ファイル
	new Color(1.0f, 1.0f, 1.0f, 1.0f),		//表示色
	5,										//anihe
	1,										//アニメスピード
	true									//表示フラグ
	);

	/// <summary>
	/// Highlight animation that is updated and drawn only while the card is selected.
	/// </summary>
	public ValteRio_AnimeObject fs_user_base_select = new ValteRio_AnimeObject(
	new ValteRio.Math.Vector3(0, 0, 0 ),//pos
	new ValteRio.Math.Vector3(1, 1, 1 ),//scale
	0,										//角度
	"menu/data/anim/friend2.bytes",			//ファイル
	new Color(1.0f, 1.0f, 1.0f, 1.0f),		//表示色
	6,										//anihe
	1,										//アニメスピード
	true									//表示フラグ
	);

	public ValteRio_Sprite fs_op = new ValteRio_Sprite(
	new ValteRio.Math.Vector3(195, 41, 0 ),//pos
	new ValteRio.Math.Vector3(1, 1, 1 ),//scale
	0, // 角度
	"nopath", // パス
	55, 55, // width height
	new Color(1.0f, 1.0f, 1.0f, 1.0f), // 色
	new Vector2(0, 0),//基準等
	new Vector2(0, 0),//切り取り
	new Vector2(1, 1),//倍率
	true
	);

	public ValteRio_Sprite fs_subchara = new ValteRio_Sprite(
	 new ValteRio.Math.Vector3(133, 41, 0 ),//pos
	 new ValteRio.Math.Vector3(1, 1, 1 ),//scale
	 0,       // 角度
	 "nopath",   // パス
	 55, 55,  // width height
	 new Color(1.0f, 1.0f, 1.0f, 1.0f), // 色
	 new Vector2(0, 0),//基準等
	 new Vector2(0, 0),//切り取り
	 new Vector2(1, 1),//倍率
	 true
	);

	public ValteRio_Sprite fs_unit = new ValteRio_Sprite(
	 new ValteRio.Math.Vector3(4, 41, 0 ),//pos
	 new ValteRio.Math.Vector3(1, 1, 1 ),//scale
	 0,       // 角度
	 "nopath",   // パス
	 55, 55,  // width height
	 new Color(1.0f, 1.0f, 1.0f, 1.0f), // 色
	 new Vector2(0, 0),//基準等
	 new Vector2(0, 0),//切り取り
	 new Vector2(1, 1),//倍率
	 true
	);

	public ValteRio_Sprite fs_chara = new ValteRio_Sprite(
	 new ValteRio.Math.Vector3(67, 41, 0 ),//pos
	 new ValteRio.Math.Vector3(1, 1, 1 ),//scale
	 0,       // 角度
	 "nopath",   // パス
	 55, 55,  // width height
	 new Color(1.0f, 1.0f, 1.0f, 1.0f), // 色
	 new Vector2(0, 0),//基準等
	 new Vector2(0, 0),//切り取り
	 new Vector2(1, 1),//倍率
	 true
	);

	/// <summary>
	/// Tap area of the card, given as a six-point outline with one cut corner.
	/// </summary>
	public ValteRio_UnityTouchState fs_touch = new ValteRio_UnityTouchState(
		new ValteRio.Math.Vector3( 0, 0, 0 ),//pos
		new ValteRio.Math.Vector3( 1, 1, 1 ),//scale
		0, // 角度
		new Vector2(135, 55), // width height
		-1, // id
		new Vector2[]{
			new Vector2(10,0),
			new Vector2(265,0),
			new Vector2(265,100),
			new Vector2(255,110),
			new Vector2(0,110),
			new Vector2(0,10),
		}//当たり判定
   );

	/// <summary>
	/// Set to false by createObject when the friend has no main character, which hides that level
	/// badge.
	/// </summary>
	private bool c_draw = true;

	public QuestFriendObject()
	{
	}

	/// <summary>
	/// Links the parts into one tree: FriendSelectObject, then fs_user_base, then the sprites, and
	/// each level badge under its thumbnail at offset (27.5, 37).
	/// </summary>
	public void init()
	{
		fs_name.root = fs_user_base;
		fs_user_base.root = FriendSelectObject;
		fs_user_base_select.root = fs_user_base;
		fs_op.root =  fs_user_base;
		fs_subchara.root = fs_user_base;
		fs_unit.root = fs_user_base;
		fs_chara.root = fs_user_base;
		fs_touch.root = fs_user_base;
		unitlv.ThumbnailLevel.root = fs_unit;
		charalv.ThumbnailLevel.root = fs_chara;
		unitlv.ThumbnailLevel.pos.x = 27.5f;
		unitlv.ThumbnailLevel.pos.y = 37f;
		charalv.ThumbnailLevel.pos.x = 27.5f;
		charalv.ThumbnailLevel.pos.y = 37f;
	}

	/// <summary>
	/// Advances the card's animations and turns selection on when the tap area is released; it
	/// never turns selection off, which the owner's frame_main does for the other cards.
	/// </summary>
	public void main(ValteRioInput input)
	{
		fs_user_base.main();
		unitlv.main(null);
		charalv.main(null);
		if (fs_user_base_select_flag) {
			fs_user_base_select.main();
		}
		if (fs_touch.isTouchUp(input)) {
			fs_user_base_select_flag = true;
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
		}
	}

	public void draw()
	{
		fs_name.draw();
		fs_user_base.draw();
		if (fs_user_base_select_flag) {
			fs_user_base_select.draw();
		}
		fs_op.draw();
		// The sub-character thumbnail shows only for a real sub-character; a null one or id 0
		// hides it even though createObject still gives it a fallback path.
		if (param.m_chara_sub1 != null && param.m_chara_sub1.getID() > 0) {
			fs_subchara.draw();
		}
		fs_unit.draw();
		fs_chara.draw();
		if (c_draw) {
			charalv.draw();
		}
		unitlv.draw();
	}

	public bool isFlag()
	{
		return fs_user_base_select_flag;
	}

	public void setFlag(bool f)
	{
		fs_user_base_select_flag = f;
	}

	/// <summary>
	/// Makes a card from a loadout: each thumbnail path comes from its part id, and id 0 falls back
	/// to thumbnail 3 (4 for the sub-character). The name's font size takes the value
	/// getStringSafeSize_Width returns for the name with 10 and 250 on both axes, and the card
	/// starts unselected.
	/// </summary>
	public static QuestFriendObject createObject(MachineParameter p,int user_id, string name,byte loc)
	{
		QuestFriendObject f = new QuestFriendObject();
		f.param = p;
		f.m_user_id = user_id;
		f.fs_name.text = name;	
		float s = ValteRio2DManager.getStringSafeSize_Width(name,10,250);
		f.fs_name.font.x = s;
		f.fs_name.font.y = s;
		f.fs_user_base_select_flag = false;
		
		// ユニット
		f.fs_unit.path = GameParameter.createUnitThumbnailPath(p.m_unit.getID());
		if (p.m_unit.getID() == 0) {
			f.fs_unit.path = GameParameter.createUnitThumbnailPath( 3 );
		}

		// キャラ
		f.fs_chara.path =  GameParameter.createCharaThumbnailPath( p.m_chara.getID(), false );
		if (p.m_chara.getID() == 0) {
			f.fs_chara.path =  GameParameter.createCharaThumbnailPath( 3, false );
			f.c_draw = false;
		}
		
		if (p.m_chara_sub1 != null) {
			f.fs_subchara.path = GameParameter.createCharaThumbnailPath( p.m_chara_sub1.getID(), false );
			if (p.m_chara_sub1.getID() == 0) {
				f.fs_subchara.path = GameParameter.createCharaThumbnailPath( 4, false );
			}
		} else {
			f.fs_subchara.path = GameParameter.createCharaThumbnailPath( 4, false );
		}
		
		// オプション
		f.fs_op.path =  GameParameter.createOptionPartThumbnailPath( p.m_part.getID() );
		if (p.m_part.getID() == 0) {
			f.fs_op.path = GameParameter.createOptionPartThumbnailPath( 3 );
		}

		// Level badges are made before init because init positions them.
		f.unitlv = ThumbnailLevelObject.createObject(p.m_unit.getLevel());
		f.charalv = ThumbnailLevelObject.createObject(p.m_chara.getLevel());
		
		f.init();
		
		return f;
	}
	
}

/// <summary>
/// Friend-selection panel that slides in from x = 720, holds the friend cards in a scrolling
/// ValteRioWindowFrame and offers a confirm button outside the frame and a clear button inside it.
/// </summary>
public class QuestFriendSelect : GGeneObjectInterface {

	public bool fs_friend_on_flag = false;
	
	public bool fs_friend_off_flag = false;
	
	public ValteRio_TransAnimeObject fs_Anime;
	
	private ValteRioWindowFrame frame;
	
	/// <summary>
	/// Cards in display order; the index field points into this list.
	/// </summary>
	private List< QuestFriendObject > list = new List< QuestFriendObject >();
	
	/// <summary>
	/// Root of the panel; fs_Anime moves it, and _main makes the window frame follow it.
	/// </summary>
	public ValteRio_Object FriendSelect = new ValteRio_Object(
					new ValteRio.Math.Vector3(720, 0, 0 ),//pos
					new ValteRio.Math.Vector3(1, 1, 1 ),				//scale
					0												//角度
				);
			
	public ValteRio_AnimeObject fs_base = new ValteRio_AnimeObject(
		new ValteRio.Math.Vector3(0, 0, 0 ),				//pos
		new ValteRio.Math.Vector3(1, 1, 1 ),				//scale
		0,										//角度
		"menu/data/anim/friend2.bytes",				//ファイル
		new Color(1.0f, 1.0f, 1.0f, 1.0f),		//表示色
		0,										//anihe
		1,										//アニメスピード
		true									//表示フラグ
	);

	public ValteRio_AnimeObject fs_friend_off = new ValteRio_AnimeObject(
		new ValteRio.Math.Vector3(195, 367, 0 ),//pos
		new ValteRio.Math.Vector3(1, 1, 1 ),				//scale
		0,										//角度
		"menu/data/anim/friend2.bytes",				//ファイル
		new Color(1.0f, 1.0f, 1.0f, 1.0f),		//表示色
		11,										//anihe
		1,										//アニメスピード
		true									//表示フラグ
	);

	public ValteRio_AnimeObject fs_friend_on = new ValteRio_AnimeObject(
		new ValteRio.Math.Vector3(275, 365, 0 ),//pos
		new ValteRio.Math.Vector3(1, 1, 1 ),				//scale
		0,										//角度
		"menu/data/anim/friend2.bytes",				//ファイル
		new Color(1.0f, 1.0f, 1.0f, 1.0f),		//表示色
		12,										//anihe
		1,										//アニメスピード
		true									//表示フラグ
	);

	public ValteRio_AnimeObject fs_friend_off_effect = new ValteRio_AnimeObject(
		new ValteRio.Math.Vector3(0, 0, 0 ),//pos
		new ValteRio.Math.Vector3(1, 1, 1 ),				//scale
		0,										//角度
		"menu/data/anim/friend2.bytes",				//ファイル
		new Color(1.0f, 1.0f, 1.0f, 1.0f),		//表示色
		9,										//anihe
		1,										//アニメスピード
		true									//表示フラグ
	);

	public ValteRio_AnimeObject fs_friend_on_effect = new ValteRio_AnimeObject(
		new ValteRio.Math.Vector3(0, 0, 0 ),//pos
		new ValteRio.Math.Vector3(1, 1, 1 ),				//scale
		0,										//角度
		"menu/data/anim/friend2.bytes",				//ファイル
		new Color(1.0f, 1.0f, 1.0f, 1.0f),		//表示色
		13,										//anihe
		1,										//アニメスピード
		true									//表示フラグ
	);
	
	public ValteRio_AnimeObject fs_title = new ValteRio_AnimeObject(
		new ValteRio.Math.Vector3(60, 50, 0 ),//pos
		new ValteRio.Math.Vector3(1, 1, 1 ),				//scale
		0,										//角度
		"menu/data/anim/friend2.bytes",				//ファイル
		new Color(1.0f, 1.0f, 1.0f, 1.0f),		//表示色
		10,										//anihe
		1,										//アニメスピード
		true									//表示フラグ
	);

	/// <summary>
	/// Tap area of the clear button, rooted at its effect, which hangs from fs_friend_off, so it
	/// moves with the scrolled frame contents.
	/// </summary>
	public ValteRio_UnityTouchState fs_friend_off_touch = new ValteRio_UnityTouchState(
		new ValteRio.Math.Vector3( 0, 0, 0 ),//pos
		new ValteRio.Math.Vector3( 1, 1, 1 ),//scale
		0, // 角度
		new Vector2(100, 20), // width height
		-1, // id
		new Vector2[]{
			new Vector2(10,0),
			new Vector2(200,0),
			new Vector2(210,20),
			new Vector2(200,40),
			new Vector2(10,40),
			new Vector2(0,20),
		}//当たり判定
   );

	public ValteRio_UnityTouchState fs_friend_on_touch = new ValteRio_UnityTouchState(
		new ValteRio.Math.Vector3( 0, 0, 0 ),//pos
		new ValteRio.Math.Vector3( 1, 1, 1 ),//scale
		0, // 角度
		new Vector2(85, 20), // width height
		-1, // id
		new Vector2[]{
			new Vector2(10,0),
			new Vector2(160,0),
			new Vector2(170,20),
			new Vector2(160,43),
			new Vector2(10,43),
			new Vector2(0,20),
		}//当たり判定
   );

	
	/// <summary>
	/// Content height that createObject computes from the number of rows; _init uses it for the
	/// window size.
	/// </summary>
	private float height = 0;

	/// <summary>
	/// Index of the selected card in list, or -1 when none is selected; this value is passed to the
	/// callback.
	/// </summary>
	private int index = -1;

	/// <summary>
	/// Id of the last confirmed friend, shared by all panels so the next createObject can put that
	/// friend first; 0 means none.
	/// </summary>
	public static int b_friend_id = 0; 
	
	public delegate void callback( int index );

	private callback m_call;
   
	/// <summary>
	/// Wires the part tree, sizes the window from height and sets the slide-in animation, which
	/// moves FriendSelect from (720, 0, 0) to the origin over keys 0 to 20. A scroll bar is shown
	/// only when the frame's HeightMax differs from Height.
	/// </summary>
	public override void _init()
	{
		fs_base.root = FriendSelect;
		fs_friend_on.root = FriendSelect;
		fs_friend_off_effect.root = fs_friend_off;
		fs_friend_on_effect.root = fs_friend_on;
		fs_title.root = FriendSelect;
		fs_friend_off_touch.root = fs_friend_off_effect;
		fs_friend_on_touch.root = fs_friend_on_effect;
		frame = new ValteRioWindowFrame();
		frame.drawScrollBerWidth = false;
		frame.drawBackSprite = false; 
		frame.setWindowSize(600,250,600,height + 120);
		frame.m_pos.set( 60, 90, 0 );
		frame.drawScrollBerHeight = frame.HeightMax == frame.Height ? false : true;
		frame.addObject( new ValteRioCallBackObject( frame_main, frame_draw ) );
		fs_Anime = new ValteRio_TransAnimeObject( ValteRio_Animetion.PlayType.Normal , 1.0f , FriendSelect , 0,
			new float[]{ 0.0f , 20.0f } , 
			new Vector3[]{ 
				new Vector3( 720.0f , 0.0f , 0.0f ),
				new Vector3( 0.0f , 0.0f , 0.0f ) 
			}
		);
		
		// The first card starts selected whenever there is at least one friend.
		if (list != null && list.Count > 0) {
			list[0].setFlag(true);
			index = 0;
		}

	}
	
	public override void _inOutAnimetion()
	{
		fs_Anime.update();
	}
	
	public override bool _isInOutAnimetionEnd()
	{
		return fs_Anime.isEnd();
	}
	
	/// <summary>
	/// Plays the button effects to their end before acting: the clear button then deselects every
	/// card and sets index to -1, and the confirm button then hands index to the callback, which
	/// may be -1.
	/// </summary>
	public override void _updateNomralAnime()
	{
		// オフボタン
		if (fs_friend_off_flag == true) {
			fs_friend_off_effect.main();
			if (fs_friend_off_effect.isEnd() == true) {
				fs_friend_off_effect.reset();
				fs_friend_off_flag = false;
				for (int i = 0; i < list.Count; i++) {
					list[i].setFlag(false);
				}
				index = -1;
			}
		}
		// オンボタン
		if (fs_friend_on_flag == true) {
			fs_friend_on_effect.main();
			if (fs_friend_on_effect.isEnd() == true) {
				fs_friend_on_effect.reset();
				fs_friend_on_flag = false;
				m_call(index);
			}
		}
	}
	
	/// <summary>
	/// The window frame is placed at the panel root plus (60, 90) each frame so it slides along
	/// with the panel animation.
	/// </summary>
	public override void _main( ValteRioInput input )
	{
		fs_base.main();
		fs_friend_off.main();
		fs_friend_on.main();
		frame.m_pos.set( FriendSelect.pos.x + 60 , FriendSelect.pos.y + 90,FriendSelect.pos.z );
		fs_title.main();
		frame.main(input);
		// The confirmed friend id is stored right away, while the callback waits for the effect to
		// end.
		if (fs_friend_on_touch.isTouchUp(input)) {
			fs_friend_on_flag = true;
			if (index >= 0) {
				b_friend_id = list[index].m_user_id;
			}
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
		}
	}

	/// <summary>
	/// Reports true while either button effect is still playing.
	/// </summary>
	public override bool _isNormalAnime()
	{
		return this.fs_friend_on_flag || this.fs_friend_off_flag == true;
	}
	
	public override void _draw()
	{
		fs_base.draw();
		fs_friend_on.draw();
		if (fs_friend_on_flag) {
			fs_friend_on_effect.draw();
		}
		fs_title.draw();
		ValteRio2DManager.clearDepth(0,0,720,480,100);			// Zバッファ消去-------------------------
		frame.draw();
		
	}

	/// <summary>
	/// Restore sets the slide animation to mode 0, while add and return both set mode 1.
	/// </summary>
	public override void _restoreAnimeStartFunc()
	{
		base._restoreAnimeStartFunc();
		fs_Anime.end = false;
		fs_Anime.mode = 0;
	}

	public  override void _addSceneAnimeStartFunc()
	{
		fs_Anime.end = false;
		fs_Anime.mode = 1;
		base._addSceneAnimeStartFunc();
	}

	public override void _returnAnimeStartFunc()
	{
		fs_Anime.end = false;
		fs_Anime.mode = 1;
		base._returnAnimeStartFunc();
	}
   
	/// <summary>
	/// Runs each card in order; when a card reports selection and is not the current one, it
	/// becomes index and every other card is cleared. A tap on the already selected card changes
	/// nothing.
	/// </summary>
	private int frame_main(ValteRioInput input)
	{
		for (int i = 0;i < list.Count; i++) {
			list[i].main(input);
			if (list[i].isFlag() && i != index) {
				index = i;
				for (int cn = 0;cn < list.Count; cn++) {
					if (cn == index) {
						continue;
					}
					list[cn].setFlag(false);
				}
			}
		} 
		
		// The clear button plays sound 3, the confirm button sound 4.
		if (fs_friend_off_touch.isTouchUp(input)) {
			fs_friend_off_flag = true;
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(3));
		}
		return 0; 
	}
	
	/// <summary>
	/// Draws the cards, then the clear button and its effect inside the frame so they scroll with
	/// the list.
	/// </summary>
	private void frame_draw( ValteRio.Math.Vector3 scroll )
	{
		for (int i = 0;i < list.Count; i++) {
			list[i].draw();
		} 
		fs_friend_off.draw();
		if (fs_friend_off_flag) {
			fs_friend_off_effect.draw();
		}
	}
		
	/// <summary>
	/// Reorders the friend list in place and builds the cards. With more than one friend, the entry
	/// whose id matches b_friend_id is kept, the list is sorted by ascending friend id and that
	/// entry is inserted at the front. Cards then fill two columns, with x at 15 and 300.
	/// </summary>
	public static QuestFriendSelect createObject(List< FriendData_Quest > friend,byte loc,callback call)
	{
		QuestFriendSelect f = new QuestFriendSelect();
		f.m_call = call;
		float height = 15;
		bool left = true;

		if (friend != null && friend.Count > 1) {
			FriendData_Quest q = null;
			// The loop does not stop at a match, so when ids repeat, the last matching entry wins.
			for (int i = 0; i < friend.Count; i++) {
				if (b_friend_id != 0 && b_friend_id == friend[i].m_friend_id) {
					q = new FriendData_Quest();
					q = friend[i];
				}
			}
			friend.Sort(delegate(FriendData_Quest a, FriendData_Quest b) {
               return a.m_friend_id - b.m_friend_id;
            });

			if (b_friend_id != 0 && q != null) {
				friend.Insert(0,q);	
				// After the insert the entry is in the list twice; searching from the end removes
				// its sorted position. For ids 7, 3, 5 with b_friend_id 5, sorting gives 3, 5, 7,
				// the insert gives 5, 3, 5, 7 and the removal gives 5, 3, 7.
				for (int i = friend.Count - 1; i >= 0; i--) {
					if (friend[i] == q) {
						friend.RemoveAt(i);
						break;
					}
				}				
			}
		}
		
		for ( int i = 0; i < friend.Count; i++ ) {
			MachineParameter m = MachineParameter.createObjectNormal(
				friend[i].m_leader_id,friend[i].m_leader_level,false,
				friend[i].m_chara_id,friend[i].m_chara_level,
				friend[i].m_subseat_chara_id,0,0,
				friend[i].m_op_id,
				GameParameter.UNIT_TYPE.NORMAL_UNIT);
			
			f.list.Add(QuestFriendObject.createObject(m,friend[i].m_friend_id,friend[i].m_friend_name,loc));
			f.list[f.list.Count - 1].FriendSelectObject.pos.x = left ? 15 : 300;
			f.list[f.list.Count - 1].FriendSelectObject.pos.y = height;
			
			// A new row starts 120 lower only after a right-column card that has another card
			// after it. For 3 friends the cards sit at (15, 15), (300, 15) and (15, 135).
			if (left) {
				left = false;
			}else if (left == false) {
				left = true;
				if (i + 1 < friend.Count) {
					height += 120;
				}
			}
		}

		// Room below the last row: for 3 friends, 135 becomes 235, the clear button goes to y 285
		// and height ends at 245; for 2 friends the values are 115, 165 and 125.
		height +=100;
		
		f.fs_friend_off.pos.y = height + 50;
		
		height +=10;

		f.height = height;
		
		f.init();
		
		return f;
	}
   
 	public override string getGuidanceText()
 	{
 		return "任務攻略協助自己的好友。";
 	}
}
