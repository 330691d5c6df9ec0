/*
 * Shows a birthday entry dialog with year, month and day fields, an OK button and a close button.
 * createObject loads the frame and the OK animation and sizes every touch region. main runs once
 * per frame. While a KeyInputManager is open it receives every frame and the dialog ignores
 * touches. Otherwise the first button whose touch-up matches acts: OK or close plays m_anim2 until
 * it ends and then sets m_animMode to 2, and the back key sets it at once. draw dims the screen,
 * then renders the frame, the prompt and the entered digits.
 */
using UnityEngine;
using ZenleVo;
using PsState;


//年齢を入力
public class ASysInputBirthday : AgeSystemBase {
	/// <summary>
	/// YESならTRUE
	/// </summary>
	public bool m_touchYes = false;

	private ValteRioTouchButton
		m_btnClose = null;
	/// <summary>
	/// Non-null only while a numeric keypad session is open; main clears it once isEnd reports
	/// true, and touches are handled again from the next frame.
	/// </summary>
	private KeyInputManager
		m_inputManager = null;

	/// <summary>
	/// Digits are kept as strings and drawn unchanged; the keypad callbacks cap the year at 4
	/// characters and the month and day at 2.
	/// </summary>
	public string
		m_year = string.Empty,
		m_month = string.Empty,
		m_day = string.Empty;

	/// <summary>
	/// These are touch regions only: they get a size and position but no sprite, and draw never
	/// renders them.
	/// </summary>
	ValteRioTouchButton
		yearButton = new ValteRioTouchButton(),
		monthButton = new ValteRioTouchButton(),
		dayButton = new ValteRioTouchButton();

	public static ASysInputBirthday createObject()
	{
		ASysInputBirthday ret = new ASysInputBirthday();

		ret.m_mainFrame = new SpriteAnimeObject();
		ret.m_mainFrame.LoadFromFileResouce("FrameWork/anim/kiyaku2");
		ret.m_mainFrame.ChangeSeq(1);
		ret.m_mainFrame.m_pos.Set(0,0,0);
		ret.m_mainFrame.Update();

		ret.m_anim2 = new SpriteAnimeObject();
		ret.m_anim2.LoadFromFileResouce("FrameWork/anim/kiyaku2");
		ret.m_anim2.ChangeSeq(7);
		ret.m_anim2.m_pos.Set( 315, 370, 0 );
		ret.m_anim2.Update();

		// The OK region is 90x40 at the same point as m_anim2 (315,370), so the OK animation plays
		// over the button.
		ret.m_button = new ValteRioTouchButton();
		ret.m_button.Width = 90;
		ret.m_button.Height = 40;
		ret.m_button.base_x = 0;
		ret.m_button.base_y = 0;
		ret.m_button.Pos.Set( 315, 370, 0 );
		ret.m_button.m_touchSe = (int)MySound.SOUNDID.BUTTON;

		ret.yearButton.Width = 76;
		ret.yearButton.Height = 36;
		ret.yearButton.base_x = 0;
		ret.yearButton.base_y = 0;
		ret.yearButton.Pos.Set( 225, 300, 0 );

		ret.monthButton.Width = 50;
		ret.monthButton.Height = 36;
		ret.monthButton.base_x = 0;
		ret.monthButton.base_y = 0;
		ret.monthButton.Pos.Set( 335, 300, 0 );
		
		ret.dayButton.Width = 50;
		ret.dayButton.Height = 36;
		ret.dayButton.base_x = 0;
		ret.dayButton.base_y = 0;
		ret.dayButton.Pos.Set( 423, 300, 0 );

		//btn
		SpriteAnimeObject model = new SpriteAnimeObject();
		model.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/close.bytes");
		model.ChangeSeq( 0 );
		
		ValteRioTouchButton but = new ValteRioTouchButton();
		but.setSpriteAnime(model, 0,0, false,false);
		// Square 58x58 hit area; both touch indices take the model's current sequence index, so
		// the same index is used whether or not it is touched.
		but.Height = but.Width = 58;
		but.onTouchIndex = but.noTouchIndex = (short)model.GetSeqIndex();
		but.Pos.Set( 560, 33, 0);
		but.m_touchSe = (int)MySound.SOUNDID.BUTTON;
		
		ret.m_btnClose = but;
		
		return ret;
	}

	public override void main(ValteRioInput input)
	{
		if( m_inputManager!=null )
		{
			m_inputManager.main();
			if( m_inputManager.isEnd() )
			{
				m_inputManager = null;
			}
		}
		else
		{
			m_mainFrame.Update();

			// Once OK or close is pressed, only the animation advances and the button checks below
			// are skipped until it ends.
			if ( m_touch == true )
			{
				m_anim2.Update();
				if ( m_anim2.isEnd() == true )
				{
					m_touch = false;
					m_animMode = 2;
				}

				input = new ValteRioInput();	//入力無効にする
			}
			else
			if ( m_button.isTouchUp(input) == true )
			{
				m_touch = true;
				m_touchYes=true;
			}
			else
			if ( yearButton.isTouchUp(input) == true )
			{
				// The callback gets the full keypad string; for example "19885" is cut to "1988",
				// and an empty string stays empty.
				m_inputManager = new KeyInputManager( m_year, TouchScreenKeyboardType.NumberPad, delegate(string str) {
					m_year = str;
					if( m_year.Length>4 )
					{
						m_year = m_year.Substring( 0, 4 );
					}
				} );
			}
			else
			if ( monthButton.isTouchUp(input) == true )
			{
				m_inputManager = new KeyInputManager( m_month, TouchScreenKeyboardType.NumberPad, delegate(string str) {
					m_month = str;
					// Padding runs before truncation: "2" becomes "02", "123" becomes "12", and ""
					// stays "".
					if( m_month.Length==1 )
					{
						m_month = "0" + m_month;
					}
					if( m_month.Length>2 )
					{
						m_month = m_month.Substring( 0, 2 );
					}
				} );

			}
			else
			if ( dayButton.isTouchUp(input) == true )
			{
				m_inputManager = new KeyInputManager( m_day, TouchScreenKeyboardType.NumberPad, delegate(string str) {
					m_day = str;
					if( m_day.Length==1 )
					{
						m_day = "0" + m_day;
					}
					if( m_day.Length>2 )
					{
						m_day = m_day.Substring( 0, 2 );
					}
				} );
			}
			else
			if ( m_btnClose.isTouchUp(input) == true )
			{
				// Close swaps m_anim2 for sequence 1 of the close animation at the close button's
				// position; once it ends, m_animMode becomes 2 with m_touchYes false.
				m_touchYes = false;
				m_anim2 = new SpriteAnimeObject();
				m_anim2.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/close.bytes");
				m_anim2.m_pos = m_btnClose.Pos;
				m_anim2.ChangeSeq( 1 );
				m_touch = true;
			}
			else
			if ( input.isBackKey() == true )
			{
				// The back key ends the dialog in the same frame, without any animation.
				m_touchYes = false;
				m_animMode = 2;
			}
		}
	}
	
	public override void draw()
	{
        //黒画面
        ValteRio2DManager.drawSprite(string.Empty, -1f, -1f, 721f, 481f, 0, 0, 0, 0, 0.5f);

		// The dim overlay is drawn outside the offset, so it covers the whole screen whatever
		// m_pos is; everything drawn here shifts with m_pos.
		PsValteRio.DrawWithOffset( m_pos, delegate() {
			m_mainFrame.Draw();
			m_btnClose.draw();

			ValteRio2DManager.drawText("年齢確認のため、生年月日をご入力ください。\n"
			                   +"未成年の方が仮想通貨又はコンテンツを購入される\n"
			                   +"場合、親権者の同意を確認するため、確認画面が表\n"
			                   +"示されます。\n\n"
			                   +"\n"
			                    +"※ないようがわからないかたは、\nおうちのひとにがめんをみせてください。"
			                   ,140, 100, 0, UnityEngine.Color.white, 9, 9, UnityEngine.TextAnchor.UpperLeft);

			// Each value is drawn 10 units to the right of its touch region's x and 20 below its y
			// of 300.
			ValteRio2DManager.drawText(m_year,235, 320, 0, UnityEngine.Color.black, 12, 12, UnityEngine.TextAnchor.MiddleLeft);
			ValteRio2DManager.drawText(m_month, 345, 320, 0, UnityEngine.Color.black, 12, 12, UnityEngine.TextAnchor.MiddleLeft);
			ValteRio2DManager.drawText(m_day, 433, 320, 0, UnityEngine.Color.black, 12, 12, UnityEngine.TextAnchor.MiddleLeft);

			ValteRio2DManager.drawText("年", 305, 320, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.MiddleLeft);
			ValteRio2DManager.drawText("月", 390, 320, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.MiddleLeft);
			ValteRio2DManager.drawText("日", 475, 320, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.MiddleLeft);

			// The animation is drawn last so it sits over the frame and the text.
			if ( m_touch == true )
			{
				m_anim2.Draw();
			}

		});
	}
	
	public void onGUI()
	{
	}
}
