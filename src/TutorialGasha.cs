/*
 * Runs the tutorial gasha web page through a state machine that main advances once per frame. init
 * picks an item id from the units the player owns, builds the request URL with it and opens the
 * web view. main then polls web-view messages and plays any animation list they return while the
 * page is hidden. It hands control to TutorialTopWindow02 when the page asks to close, when FINISH
 * is reached, or after an error followed by a tap. While in CLOSE, draw shows the current
 * animation in place of the page.
 */
using PrilaLio;
using System;
using UnityEngine;

internal class TutorialGasha : WebMenu
{
	public TutorialGasha(MenuScene manager, string url) : base(false, manager, url, true, null)
	{
	}

	/// <summary>
	/// Scans the owned unit list in order, skipping null slots, and returns true at the first unit
	/// with this id; an empty list gives false.
	/// </summary>
	public bool isUnit(int id)
	{
		int num = 0;
		while (num < GlobalDatas.m_userdata.m_units.Count)
		{
			if (GlobalDatas.m_userdata.m_units[num] != null && GlobalDatas.m_userdata.m_units[num].id == id)
			{
				return true;
			}
			num++;
		}
		return false;
	}

	public override void init()
	{
		this.m_tutorialState = WebMenu._tutorial_.TUTORIAL_1;
		// Three unit ids are probed in a fixed order and the first one owned is sent. When none is
		// owned the first id is used anyway, so appli_item_id is one of the three values.
		int id = 0;
		if (this.isUnit(30000102))
		{
			id = 30000102;
		}
		else if (this.isUnit(30009301))
		{
			id = 30009301;
		}
		else if (this.isUnit(30017001))
		{
			id = 30017001;
		}
		else
		{
			id = 30000102;
		}
		PrilaLio.GameConnectUrlmake gameConnectUrlmake = new PrilaLio.GameConnectUrlmake();
		gameConnectUrlmake.setParame("nickname", "TEST");
		gameConnectUrlmake.setParame("param", "測試");
		gameConnectUrlmake.setParame("appli_item_id", id.ToString());
		// event_id is added only when m_connect is nonzero.
		if (this.m_connect != 0)
		{
			gameConnectUrlmake.setParame("event_id", this.m_connect.ToString());
		}
		this.m_object.open(gameConnectUrlmake.makeURI(NetworkConnectList.GASHA_TUTORIAL, LocalSaveData.getUserID(), LocalSaveData.getTermID()), 0, 0, 720, 480, false);
	}

	public override void main(ValteRioInput input)
	{
		if (this.m_reload)
		{
			this.m_reload = false;
			WebViewMnagaer.init();
		}
		// Because the check needs m_isOpen, an error closes the page once and moves to ERROR,
		// which then waits for a touch release before leaving.
		if (WebViewMnagaer.isError() && this.m_object.m_isOpen)
		{
			this.m_object.close();
			this.m_tutorialState = WebMenu._tutorial_.ERROR;
		}
		switch (this.m_tutorialState)
		{
		// TUTORIAL_1 lasts one frame. CLOSE also returns here after its animations, so message
		// polling resumes on the frame after.
		case WebMenu._tutorial_.TUTORIAL_1:
			this.m_tutorialState = WebMenu._tutorial_.TUTORIAL_2;
			break;
		case WebMenu._tutorial_.TUTORIAL_2:
		{
			if (!this.m_object.m_isOpen)
			{
				break;
			}
			// Messages are read only while the page is open. A null result means there is nothing
			// to act on this frame.
			MessageChecker.Result result = this.m_checker.analysisAndRun(this.m_manager, WebViewMnagaer.getMessage());
			if (result != null)
			{
				if (result.m_action == MessageChecker.Action.CloseWebView)
				{
					this.m_object.close();
					this.m_manager.clearAddScene(new MenuScene.MenuSubScene[]
					{
						new TutorialTopWindow02(this.m_manager, 0)
					});
				}
				else if (result.m_action == MessageChecker.Action.Animetion && result.m_animetion != null)
				{
					this.m_object.setHide(true);
					this.m_animetion = result.m_animetion;
					this.m_tutorialState = WebMenu._tutorial_.CLOSE;
				}
			}
			return;
		}
		case WebMenu._tutorial_.FINISH:
			this.m_manager.clearAddScene(new MenuScene.MenuSubScene[]
			{
				new TutorialTopWindow02(this.m_manager, 0)
			});
			break;
		case WebMenu._tutorial_.ERROR:
			if (input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP)
			{
				this.m_manager.clearAddScene(new MenuScene.MenuSubScene[]
				{
					new TutorialTopWindow02(this.m_manager, 0)
				});
			}
			break;
		case WebMenu._tutorial_.TUTORIAL_3:
			break;
		default:
			// CLOSE plays the queued animations one at a time from the head of the list. Each
			// frame runs the first entry and removes it once it ends. A missing or empty list
			// unhides the web view and goes back to TUTORIAL_1.
			switch (this.m_tutorialState)
			{
			case WebMenu._tutorial_.CLOSE:
				if (this.m_animetion == null)
				{
					this.m_object.setHide(false);
					this.m_tutorialState = WebMenu._tutorial_.TUTORIAL_1;
				}
				else if (this.m_animetion.Count == 0)
				{
					this.m_object.setHide(false);
					this.m_tutorialState = WebMenu._tutorial_.TUTORIAL_1;
				}
				else
				{
					this.m_animetion[0].main(input);
					if (this.m_animetion[0].isEnd())
					{
						this.m_animetion.RemoveAt(0);
					}
				}
				break;
			}
			break;
		}
	}

	public override void draw()
	{
		// While animations play, the page is not drawn. Only the head animation is drawn, the same
		// entry that main advances.
		if (this.m_tutorialState == WebMenu._tutorial_.CLOSE)
		{
			if (this.m_animetion == null)
			{
				return;
			}
			if (this.m_animetion.Count == 0)
			{
				return;
			}
			this.m_animetion[0].draw();
		}
		else
		{
			base.draw();
		}
	}

	/// <summary>
	/// Requests a ticket first, then reports tutorial progress step 2.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			TutorialMenuScene.createNextTutorialThread(this.m_manager, 2, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
	}

	public override bool isDrawGuide()
	{
		return false;
	}
}
