/*
 * Shows a scrollable notice window of marked-up text that the player dismisses with a touch or the
 * back key, and remembers the last dismissed text in an encrypted file so the same text is not
 * shown again. InfomationObject parses the text into coloured and sized segments, lays them out in
 * a window frame, plays a closing effect and then saves the text. InfomationObjectWrapper plugs
 * that object into the menu system and slides it in from the right. The text must be set, through
 * setingState or the server callback, before init runs, because init compares it with the saved
 * copy.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ValteRio;
using ValteRio.Math;
using static ValteRioFontSystem;

using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

using UnityEngine;
using System.Text;
using PrilaLio;

using Vector3 = ValteRio.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

public class InfomationObject
{
	ValteRioWindowFrame m_frame = new ValteRioWindowFrame();

	string m_message = string.Empty;

	public bool next = true;

	/// <summary>
	/// Parent node for the effect and base animations; moving it, as the wrapper's slide does,
	/// moves everything, and the frame position is recomputed from it each frame.
	/// </summary>
	public ValteRio_Object Infomation = new ValteRio_Object(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.0f);
	public ValteRio_AnimeObject effect = new ValteRio_AnimeObject(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/main2.bytes", new Color(1.0f, 1.0f, 1.0f, 1.0f), 55, 1.0f, true);

	public ValteRio_AnimeObject m_base = new ValteRio_AnimeObject(new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/main2.bytes", new Color(1.0f, 1.0f, 1.0f, 1.0f), 54, 1.0f, true);

	public ValteRio_UnityTouchState touch = new ValteRio_UnityTouchState(new Vector3(248, 382, 0), new Vector3(1.0f, 1.0f, 1.0f), 0.0f, new Vector2(112, 22), -1, new Vector2[]{ new Vector2(0, 0), new Vector2(225, 0), new Vector2(225, 45), new Vector2(0, 45)});


	int m_mode;

	/// <summary>
	/// Parsed segments produced by recreateMessage; init measures them and frame_draw lays them
	/// out.
	/// </summary>
	public ValteRioFontSystem.ValteRioStringData[] tempMessage;
	public List<ValteRioUnityFontObject.FontSplite> messageData;
	public bool m_isEnd;
	bool touchFlag;

	public InfomationObject()
	{
	}
	/// <summary>
	/// Parent links are set first so every later position follows Infomation. With check true the
	/// method returns early, leaving the frame empty and m_isEnd true, when the text matches the
	/// saved copy or is empty.
	/// </summary>
	public void init(bool check = true)
	{
		effect.root = Infomation;
		m_base.root = Infomation;
		touch.root = m_base;
		if(check)
		{
			// The saved copy is read from disk only when the in-memory copy is still empty,
			// decoded as UTF-16 after 3DES decryption.
			if(LocalSaveData.cashMessage == string.Empty && FileLoader.isFile(GameResourcesRoot.INFO_SAVE_FILE_PATH))
			{
				byte[] data = FileLoader.loadFile3Des(GameResourcesRoot.INFO_SAVE_FILE_PATH);
				LocalSaveData.cashMessage = Encoding.Unicode.GetString(data);
			}
			//保存されているデータと同じだったら調べない
			if(m_message.Equals(LocalSaveData.cashMessage))
			{
				m_isEnd = true;
				return;
			}
			//NULLか空白だったら終了
			if(m_message == null || m_message.Equals(string.Empty))
			{
				// An empty notice also removes the saved file, so the next non-empty text can
				// never match a stale copy.
				if(FileLoader.isFile(GameResourcesRoot.INFO_SAVE_FILE_PATH))
				{
					File.Delete(GameResourcesRoot.INFO_SAVE_FILE_PATH);
				}
				m_isEnd = true;
				return;
			}
			ValteRioDebugLogSystem.debugLog("m_message\n" + m_message);
			ValteRioDebugLogSystem.debugLog("LocalSaveData.cashMessage\n" + LocalSaveData.cashMessage);
		}
		else
		{
			if(m_message == null || m_message.Equals(string.Empty))
			{
				tempMessage = new ValteRioFontSystem.ValteRioStringData[]{
					ValteRioFontSystem.ValteRioStringData.createObject("沒有特別的資訊。",1.0f, Color.black)
				};
			}
		}
		m_frame.m_pos.set(60, 94+2, 0);
		// The measured text height decides whether the frame needs vertical scrolling; the flag
		// below is set only when HeightMax differs from Height.
		float tempSizeY = ValteRio2DManager.getStringHeight(5.0f, 5.0f, new Rect(0, 0, 590, 256), tempMessage);
		m_frame.setWindowSize(590, 256, 590, tempSizeY + 5);
		m_frame.drawBackSprite = false;
		m_frame.drawScrollBerHeight = m_frame.HeightMax != m_frame.Height;
		m_frame.drawScrollBerWidth = false;
		m_frame.addObject(new ValteRioCallBackObject(null, frame_draw));
	}
	
	/// <summary>
	/// The effect runs only after a dismiss. When it finishes, the text is stored in memory and on
	/// disk, which is how a later init recognises it and skips it.
	/// </summary>
	public void main(ValteRioInput input)
	{
		if(touchFlag)
		{
			effect.main(null);
			if(effect.isEnd())
			{
				effect.reset();
				touchFlag = false;
				m_isEnd = true;
				LocalSaveData.cashMessage = m_message;
				FileWriter.fileWriter3Des(Encoding.Unicode.GetBytes(LocalSaveData.cashMessage), GameResourcesRoot.INFO_SAVE_FILE_PATH);
			}
		}
		m_base.main(null);
		if(!touchFlag)
		{
			// Input is ignored while the closing effect plays, so a second tap cannot restart it.
			if(touch.isTouchUp(input) || input.isBackKey())
			{
                ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				touchFlag = true;
			}
		}
		m_frame.m_pos.set(Infomation.pos.x+60, Infomation.pos.y+94+2, Infomation.pos.z);
		m_frame.main(input);
	}
	public void draw(bool back=true)
	{
		m_base.draw();
		if(touchFlag)
		{
			effect.draw();
		}
		m_frame.m_pos.set(Infomation.pos.x + 60, Infomation.pos.y + 94 + 2, Infomation.pos.z);
		m_frame.draw();
	}
	/// <summary>
	/// Callback drawn inside the frame. The text layout is computed on the first call and reused
	/// afterwards.
	/// </summary>
	public void frame_draw(Vector3 s)
	{
		if(m_isEnd)
		{
			return;
		}
		if(messageData == null)
		{
			messageData = ValteRio2DManager.cashTextInsideData(5.0f, 5.0f, 0, TextAnchor.UpperLeft, new Rect(0, 0, 590, 256), tempMessage);
		}
		ValteRio2DManager.drawTextInside(5.0f, 5.0f, 0, TextAnchor.UpperLeft, new Rect(0, 0, 590, 256), messageData);
	}
	/// <summary>
	/// Walks the text one character at a time. A full-width '＠' followed by a known command
	/// character closes the current run and switches colour or size for the text after it. Any
	/// other follower leaves the '＠' as a literal character. For example, "ab＠紅cd" yields "ab" in
	/// white at size 1 and "cd" in red at size 1. The segments go to tempMessage, and the unparsed
	/// input is returned.
	/// </summary>
	string recreateMessage(string mes)
	{
		if(mes == null)
		{
			return string.Empty;
		}
		string temp0 = mes;
		//マークアップ
		List<ValteRioFontSystem.ValteRioStringData> temp1 = new List<ValteRioFontSystem.ValteRioStringData>();
		
		float size = 1.0f;
		//色指定
		Color colorFull = Color.white;
		
		List<char> work0 = new List<char>(temp0.ToCharArray());
		List<char> work1 = new List<char>();
		
		Color cmd_color = Color.white;
		float cmd_size = 1.0f;
		
		while(work0.Count > 0)
		{
			bool chg = false;
			if(work0[0] == '＠')
			{
				if(work0.Count > 1)
				{
					switch(work0[1])
					{
					case '紅':
					{
						cmd_color = new Color(1.0f, 0.0f, 0.0f);
						work0.RemoveAt(0);
						work0.RemoveAt(0);
						chg = true;
					}
					break;
					case '藍':
					{
						cmd_color = new Color(0.0f, 0.0f, 1.0f);
						work0.RemoveAt(0);
						work0.RemoveAt(0);
						chg = true;
					}
					break;
					case '綠':
					{
						cmd_color = new Color((float)0x00/(float)0xFF, (float)0x54/(float)0xFF, (float)0x00/(float)0xFF);
						work0.RemoveAt(0);
						work0.RemoveAt(0);
						chg = true;
					}
					break;
					case '黃':
					{
						cmd_color = new Color((float)255/(float)0xFF, 0.26862746f, (float)0x00/(float)0xFF);
						work0.RemoveAt(0);
						work0.RemoveAt(0);
						chg = true;
					}
					break;
					case '黒':
					{
						cmd_color = new Color(0.0f, 0.0f, 0.0f);
						work0.RemoveAt(0);
						work0.RemoveAt(0);
						chg = true;
					}
					break;
					// Size commands only switch between 1.25 and 1.0; they do not stack.
					case '大':
					{
						cmd_size = 1.25f;
						work0.RemoveAt(0);
						work0.RemoveAt(0);
						chg = true;
					}
					break;
					case '小':
					{
						cmd_size = 1.0f;
						work0.RemoveAt(0);
						work0.RemoveAt(0);
						chg = true;
					}
					break;
					default:
					{
						work1.Add(work0[0]);
						work0.RemoveAt(0);
					}
					break;
					}
				}
				else
				{
					work1.Add(work0[0]);
					work0.RemoveAt(0);
				}
			}
			else
			{
				work1.Add(work0[0]);
				work0.RemoveAt(0);
			}
			// Pending text is emitted in the style active before the command, and only then does
			// the new style take effect.
			if(chg)
			{
				if(work1.Count > 0)
				{
					//1行文の色
					temp1.Add(ValteRioFontSystem.ValteRioStringData.createObject(new string(work1.ToArray()), size, colorFull));
					work1.Clear();
				}
				colorFull = cmd_color;
				size	  = cmd_size;
			}
		}
		// The text remaining after the loop takes the last commanded style.
		if(work1.Count > 0)
		{
			colorFull = cmd_color;
			size	  = cmd_size;
			temp1.Add(ValteRioFontSystem.ValteRioStringData.createObject(new string(work1.ToArray()), size, colorFull));
			work1.Clear();
		}
		tempMessage = temp1.ToArray();
		return temp0;
	}
	public void setingState(string message)
	{
		next = true;
		m_message = message;
		m_message = recreateMessage(m_message);
	}
	/// <summary>
	/// On a null response, a built-in sample text is used and next stays true. Otherwise next is
	/// true for any flag other than 0. Errors change nothing.
	/// </summary>
	public NetworkThreadObject getServerInformation(MenuScene m_manager, bool dummy=true)
	{
		return new NetworkThreadObject(()=>{return new server_information_Q(){dummy = 1};},
									   m_manager.createSuccessCall((r)=>{
											if(r == null)
											{
												m_message = "＠大Serverから文字列を顯示場所。\n\n＠紅＠小現在使用者人數突破１００萬人！！\n\n＠藍改行測試\n\n\n\n＠黃APPと資源版本を間違えて、＠綠APP版本を上げてしまうことがある、＠紅これは結構心臓に悪いし、＠黒夏なで、嫌な汗が出て気持ち悪くなる・・・\n\nDebugAPPだと、測試戰鬥から機體などを選擇畫面で強化先や、設計先など、詳細資訊が出るように改良されているが、だれか気づいてくれただろうか・・・";
												m_message = recreateMessage(m_message);
												next = true;
												return;
											}
											server_information_R r2 = (server_information_R)r;
											next			  = r2.flag == 0 ? false: true;
											m_message		  = r2.information;
											m_message = recreateMessage(m_message);
                                           }
                                        ),
                                       m_manager.createErrorCall(() =>
                                       {
                                           return;
                                       }),
                                        dummy, 100 << 1); 
	}
}

public class InfomationObjectWrapper : GGeneObjectInterface
{
	/// <summary>
	/// Slides Infomation horizontally from x=720 to 0 over keyframes 0 to 20.
	/// </summary>
	private ValteRio_TransAnimeObject anim;
	private InfomationObject obj = new InfomationObject();
	public InfomationObjectWrapper()
	{
	}
	private static string b_str = null;
	/// <summary>
	/// The inner object runs its check, so a text already dismissed ends at once.
	/// </summary>
	public override void _init()
	{
		obj.init();
		anim = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal,
		                                 1.0f, obj.Infomation,
		                                 0, new float[]{ 0, 20 },
		                                 new UnityEngine.Vector3[]{ new UnityEngine.Vector3(720, 0, 0),
			                                            new UnityEngine.Vector3( 0,	  0, 0)
		});
		m_is_gmenu_on = false;
	}

	public override bool _isInOutAnimetionEnd()
	{
		return anim.isEnd();
	}

	public override void _inOutAnimetion()
	{
		anim.update();
	}

	public override bool isEnd()
	{
		return obj.m_isEnd;
	}

	public override void _main(ValteRioInput input)
	{
		if(!obj.m_isEnd)
		{
			obj.main(input);
		}
	}

	public override void _draw()
	{
		if(!obj.m_isEnd)
		{
			obj.draw();
		}
	}
	
	public override bool _isGMenuUpperPriority()
	{
		return true;
	}

	/// <summary>
	/// The static b_str holds the last accepted text, so repeating that text or passing null
	/// returns null instead of a second window.
	/// </summary>
	public static InfomationObjectWrapper createObject(string msg)
	{
		ValteRioDebugLogSystem.debugLog(b_str == null ? "null b_str" : b_str);
		ValteRioDebugLogSystem.debugLog(msg == null ? "null msg" : msg);
		if(b_str == msg || msg == null)
		{
			return null;
		}
		b_str = msg;
		InfomationObjectWrapper ret = new InfomationObjectWrapper();
		ret.obj.setingState(msg);
		return ret;
	}
}
