/*
 * A menu sub-screen that shows the player's profile: a background, a window animation, the leader
 * unit's card, and text read from GlobalDatas.m_userdata, plus a return button. init loads the
 * animations, sets up the button and installs the per-frame delegates, so it must run before main
 * or draw do anything. main stores the input and runs m_main; draw runs m_draw, which repaints
 * everything from the global user data each frame. mainFunc steps bvy through states 0 to 4, waits
 * at 2 for the return button or the back key, then leaves through the manager's popScene(1).
 */
using ValteRio;
using ValteRio.Math;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class UserWindow : MenuScene.MenuSubScene
{
	/// <summary>
	/// Only index 0 is read, as the return button's position.
	/// </summary>
	public Vector3[] ButtonPos = new Vector3[]
	{
		new Vector3(630f, 380f, 0f)
	};
	/// <summary>
	/// The owning menu scene, used to clear its test field in init and to leave this screen.
	/// </summary>
	private MenuScene m_manager;
	/// <summary>
	/// Per-frame logic and per-frame drawing; both stay null until init runs, and main and draw
	/// skip a null delegate.
	/// </summary>
	private UserWindow.CallMain m_main;
	private UserWindow.CallMain m_draw;
	/// <summary>
	/// Input from the latest main call, read by mainFunc for the button and back key checks.
	/// </summary>
	protected ValteRioInput m_input;
	private SpriteAnimeObject m_windowAnimObj = new SpriteAnimeObject();
	private ValteRioTouchButton m_returnbutton = new ValteRioTouchButton();

	public UserWindow(MenuScene scene)
	{
		this.m_manager = scene;
	}
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[0];
	}

	public override void init()
	{
		this.m_manager.test = string.Empty;
		// Resetting the state to 0 makes a reopened window go through the whole sequence again.
		this.bvy = 0;

		// ウィンドウアニメ初期化
		this.m_windowAnimObj = new SpriteAnimeObject();
		this.m_windowAnimObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/userinfo.bytes");
		this.m_windowAnimObj.ChangeSeq(0);

		// サイズ調整
		this.m_windowAnimObj.m_scale = new Vector3(1f, 1f, 1f);
		this.m_windowAnimObj.m_pos = new Vector3(0f, 0f, 0f);
		this.m_windowAnimObj.Update();

		SpriteAnimeObject sprButton = new SpriteAnimeObject();
		sprButton.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		sprButton.ChangeSeq(4);

		// 戻るボタンの初期化
		this.m_returnbutton.Text = "回去";
		this.m_returnbutton.Height = 80f;
		this.m_returnbutton.Width = 80f;
		this.m_returnbutton.setSpriteAnime(sprButton, 0f, 0f, false, false);
		this.m_returnbutton.noTouchIndex = 4;
		this.m_returnbutton.onTouchIndex = 5;
		this.m_returnbutton.m_touchSe = 3;
		this.m_returnbutton.Pos = this.ButtonPos[0];

		// The first main call only swaps in mainFunc, so the state machine and the window
		// animation update start on the second frame.
		this.m_main = delegate()
		{
			this.m_main = new UserWindow.CallMain(this.mainFunc);
		};
		this.m_draw = new UserWindow.CallMain(this.drawFunc);
	}

	public override void main(ValteRioInput input)
	{
		this.m_input = input;
		if (this.m_main != null)
		{
			this.m_main();
		}
	}
	/// <summary>
	/// Traced per call: 0 becomes 1, then 2; the window waits at 2 until a touch-up or the back key
	/// sets 3, the next call sets 4, and the call after that pops the scene. bvy stays at 4, so
	/// each further call repeats popScene(1).
	/// </summary>
	private void mainFunc()
	{
		switch (this.bvy)
		{
		case 0:
			this.bvy = 1;
			break;
		case 1:
			this.bvy = 2;
			break;
		case 2:
			if (this.m_returnbutton.isTouchUp(this.m_input) || this.m_input.isBackKey())
			{
				this.bvy = 3;
			}
			break;
		case 3:
			this.bvy = 4;
			break;
		case 4:
			this.m_manager.popScene(1);
			break;
		}
		// Runs after the state step on every call, including the call that pops the scene.
		if (this.m_windowAnimObj != null)
			this.m_windowAnimObj.Update();
	}

	public override void fiexdMain()
	{
	}

	public override void draw()
	{
		if (this.m_draw != null)
		{
			this.m_draw();
		}
	}
	private void drawFunc()
	{
		// 背景表示
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png", 0f, 0f, 720f, 480f, 10.0f, Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		//ウィンドウアニメ表示
		if (this.m_windowAnimObj != null)
			this.m_windowAnimObj.Draw();


		//ユーザーの隊長をアイコンとして表示
		if (GlobalDatas.m_userdata.m_force[0][0].UnitNumber != "0")
		{
			// The card is drawn only when the first slot of the first force is not "0"; its image
			// id comes from the matching saved unit.
			int sprid = GlobalDatas.m_userdata.searchItemIDUnitSaveData(GlobalDatas.m_userdata.m_force[0][0].UnitNumber).id;
			ValteRio2DManager.drawSprite(GameParameter.createUnitCardPath(sprid),
				0f, 0f, 286f, 420f, 0f, Matrix44.createTranslate(10f, 50f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		}

		//表示処理
		//ユーザー名
		string fm = GlobalDatas.m_userdata.m_userName;
		// Each field measures its text against its own width limit, here 580, and passes that
		// width to drawText.
		float w=ValteRio2DManager.getStringSafeSize_Width(fm, 12f, 580);
		ValteRio2DManager.drawText(fm, 298, 25, 0f, new Color(1f, 1f, 1f), w, 12f, TextAnchor.MiddleCenter);

		//ID
		fm = GlobalDatas.m_userdata.m_userID.ToString();
		w = ValteRio2DManager.getStringSafeSize_Width(fm, 12f, 205f);
		ValteRio2DManager.drawText(fm, 497, 65, 0f, new Color(1f, 1f, 1f), w, 12f, TextAnchor.MiddleCenter);

		//コロシアム階級
		fm = ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level);
		w = ValteRio2DManager.getStringSafeSize_Width(fm, 12f, 85f);
		ValteRio2DManager.drawText(fm, 428, 110, 0f, new Color(1f, 1f, 1f), w, 12f, TextAnchor.MiddleCenter);

		//コロシアムレベル
		fm = ColosseumParam.getClassLevel(GlobalDatas.m_userdata.m_colosseum_level).ToString();
		w = ValteRio2DManager.getStringSafeSize_Width(fm, 12f, 85f);
		ValteRio2DManager.drawText(fm, 568, 110, 0f, new Color(1f, 1f, 1f), w, 12f, TextAnchor.MiddleCenter);

		//据点レベル
		fm = "Lv" + GlobalDatas.m_userdata.m_colonyLevel.ToString();
		w = ValteRio2DManager.getStringSafeSize_Width(fm, 12f, 85f);
		ValteRio2DManager.drawText(fm, 375, 180, 0f, new Color(1f, 1f, 1f), w, 12f, TextAnchor.UpperCenter);

		//据点あと経験値
		if (GlobalDatas.m_userdata.m_colonyNextExp == 0)
		{
			// A next-level target of 0 is treated as the top level, so the max text replaces the
			// remaining EXP.
			fm = "據點等級MAX!";
			w = ValteRio2DManager.getStringSafeSize_Width(fm, 12f, 170f);
			ValteRio2DManager.drawText(fm, 600, 180, 0f, new Color(1f, 1f, 1f), w, 12f, TextAnchor.UpperRight);
		}
		else
		{
			// Remaining EXP is the target minus the current EXP, for example 1200 - 950 gives "250
			// EXP".
			fm = (GlobalDatas.m_userdata.m_colonyNextExp-GlobalDatas.m_userdata.m_colonyExp).ToString()+" EXP";
			w = ValteRio2DManager.getStringSafeSize_Width(fm, 12f, 170f);
			ValteRio2DManager.drawText(fm, 600, 180, 0f, new Color(1f, 1f, 1f), w, 12f, TextAnchor.UpperRight);
		}

		//所持隊員数
		fm = GlobalDatas.m_userdata.m_units.Count.ToString();
		w = ValteRio2DManager.getStringSafeSize_Width(fm, 12f, 210f);
		ValteRio2DManager.drawText(fm, 600, 220, 0f, new Color(1f, 1f, 1f), w, 12f, TextAnchor.UpperRight);

		//所持人材数
		fm = GlobalDatas.m_userdata.m_chars.Count.ToString();
		w = ValteRio2DManager.getStringSafeSize_Width(fm, 12f, 160f);
		ValteRio2DManager.drawText(fm, 600, 258, 0f, new Color(1f, 1f, 1f), w, 12f, TextAnchor.UpperRight);

		//所持艦艇数
		fm = GlobalDatas.m_userdata.m_ships.Count.ToString();
		w = ValteRio2DManager.getStringSafeSize_Width(fm, 12f, 210f);
		ValteRio2DManager.drawText(fm, 600, 294, 0f, new Color(1f, 1f, 1f), w, 12f, TextAnchor.UpperRight);

		//コロシアム戦績
		fm = GlobalDatas.m_userdata.m_colosseum_win+" 勝";
		w = ValteRio2DManager.getStringSafeSize_Width(fm, 12f, 260f);
		ValteRio2DManager.drawText(fm, 600, 375, 0f, new Color(1f, 1f, 1f), w, 12f, TextAnchor.UpperRight);

		//フレンド状況
		fm = GlobalDatas.m_userdata.m_friend_num + " / " + GlobalDatas.m_userdata.m_friend_max;
		// Shown as current over limit, for example "12 / 30".
		w = ValteRio2DManager.getStringSafeSize_Width(fm, 12f, 200f);
		ValteRio2DManager.drawText(fm, 495, 427, 0f, new Color(1f, 1f, 1f), w, 12f, TextAnchor.UpperCenter);

		// 戻るボタンの表示
		this.m_returnbutton.draw();
	}

	public override void restart()
	{
	}

	public override void exit()
	{
	}

	/// <summary>
	/// This window shows neither of the two extra layers that the manager asks about.
	/// </summary>
	public override bool isDrawEN()
	{
		return false;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// Parameterless callback type shared by the logic delegate and the draw delegate.
	/// </summary>
	private delegate void CallMain();
}
