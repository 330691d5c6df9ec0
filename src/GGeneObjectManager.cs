/*
 * Keeps an ordered stack of GGeneObjectInterface objects, each tagged with an integer code, and
 * runs, draws and removes them per code. list and m_code are parallel lists that every add and
 * remove updates together, so index i in one always matches index i in the other. The last entry
 * of the whole list counts as the top: it gets the input unless it asks to skip it, while lower
 * entries run only as their getNoActiveCall allows. removeCheck and the per-code path of
 * removeObjectAll call endFunc before removing an object.
 */
using UnityEngine;
using System.Collections.Generic;

public class GGeneObjectManager
{
	private List<GGeneObjectInterface> list = new List<GGeneObjectInterface>();
	private List<int> m_code = new List<int>();

	public GGeneObjectManager()
	{
	}

	public void debug_dump()
	{
		string log = string.Empty;

		for (int i = 0; i < list.Count; i++)
		{
			string temp = "code = " + m_code[i] + " - " + list[i].GetType().FullName + " -\n";
			temp += ("isEnd() = " + list[i].isEnd());
			temp += ("isAddSceneRemove" + list[i].isAddSceneRemove());
			log = log + temp + "\n";
		}
		ValteRioDebugLogSystem.debugLogWarning(log);
	}

	/// <summary>
	/// True when no object with this code is still running, and also true when the code has no
	/// objects.
	/// </summary>
	public bool isAllEnd(int code)
	{
		for(int i=0;i<list.Count;i++)
		{
			if(code == m_code[i])
			{
				if(!(list[i].isEnd()))
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Removes ended objects with this code after calling their endFunc. When addscene is set,
	/// ended objects whose isAddSceneRemove is false are kept. The i-- after RemoveAt stops the
	/// loop from skipping the entry that slid into index i.
	/// </summary>
	public void removeCheck(bool addscene,int code)
	{
		for(int i=0;i<list.Count;i++)
		{
			if(code == m_code[i])
			{
				if(list[i].isEnd())
				{
					if(addscene)
					{
						if(!(list[i].isAddSceneRemove()))
						{
							continue;
						}
					}
					// 終了時の処理していいものは終了関数を呼び出す
					list[i].endFunc();
					list.RemoveAt(i);
					m_code.RemoveAt(i);
					i--;
				}
			}
		}
	}

	/// <summary>
	/// Objects still waiting for init or already ended are ignored. Any other object that disables
	/// the G menu or is still animating blocks it, and a code with no objects yields true.
	/// </summary>
	public bool isGMenuAction( int code )
	{
		for(int i=0;i<list.Count;i++)
		{
			if(code == m_code[i])
			{
				if(list[i].isInit())				continue;
				if(list[i].isEnd())					continue;
				if(!(list[i].isGMenuButton()))		return false;
				if(list[i]._isNormalAnime())		return false;
				if(!(list[i]._isInOutAnimetionEnd()))		return false;
			}
		}
		return true;
	}

	public void addObject(int code , GGeneObjectInterface obj)
	{
		list.Add(obj);
		m_code.Add(code);
	}

	public void removeObjectAll(int code , bool all)
	{

		// This path clears objects of every code without calling endFunc, and the code argument is
		// ignored.
		if(all)
		{
			list.Clear();
			m_code.Clear();
		}
		else
		{
			for(int i=0;i<list.Count;i++)
			{
				if(code == m_code[i])
				{
					list[i].endFunc();
					list.RemoveAt(i);
					m_code.RemoveAt(i);
					i--;
				}
			}
		}
	}

	public bool isAllEndInOutAnime(int code)
	{
		for(int i=0;i<list.Count;i++)
		{
			if(code == m_code[i])
			{
				if(!(list[i]._isInOutAnimetionEnd()))
				{
					return false;
				}
			}
		}
		return true;
	}

	// メインを呼び出す
	// 一番上以外はこのクラスのみの入力を打ち切る
	// それ以外は呼び出し先に伝える
	public void main(ValteRioInput input , int code)
	{
		// A fresh input object, handed over when an object should not see the real input.
		ValteRioInput input_temp = new ValteRioInput();

		for(int i=0;i<list.Count;i++)
		{
			if(code == m_code[i])
			{
				// On an object's first frame, init clears the pending flag, the in-animation
				// starts, and any network requests it returns are passed to MenuScene.
				if(list[i].isInit())
				{
					list[i].init();
					/// アニメーションの初期化
					list[i].inAnimetionFunc();
					NetworkThreadObject[] connect_start = list[i].startConnect();
					if(connect_start != null)
					{
						MenuScene.m_instance.connectStart(connect_start);
					}
				}
				if(!(list[i].isEnd()))
				{
					// Only the last entry of the whole list counts as the top. With codes [1,2],
					// the code 1 object is never top here, even though it is the last object with
					// code 1.
					if( i == list.Count-1)
					{
						if(list[i].isSkipInput())
						{
							list[i].main(input_temp);
						}
						else
						{
							list[i].main(input);
						}
					}
					else
					{
						if(list[i].getNoActiveCall() == GGeneObjectInterface.MAIN_CALL_TYPE.CALL_IN_INPUT)
						{
							if(list[i].isSkipInput())
							{
								list[i].main(input_temp);
							}
							else
							{
								list[i].main(input);
							}
						}
						if(list[i].getNoActiveCall() == GGeneObjectInterface.MAIN_CALL_TYPE.CALL_NO_INPUT)
						{
							list[i].main(input_temp);
						}
					}
				}
			}
		}
	}

	// 一番上以外は描画抑制
	public void draw(int code)
	{
		for(int i=0;i<list.Count;i++)
		{
			if(code == m_code[i])
			{
				// Objects with _isGMenuUpperPriority are left to draw_after, so they render after
				// this pass.
				if(list[i].isInit())			continue;
				if(list[i].isEnd())				continue;
				if(list[i]._isGMenuUpperPriority())	continue;

				int state = list[i].getDrawState();
				// 一番下しか描画しない場合
				if(i != list.Count-1)
				{
					if((state & (int)GGeneObjectInterface.DRAW_CALL_TYPE.NO_ACTIVE_SKIP) > 0)	
					{
						continue;
					}
				}
				// Flushes buffered text, clears depth over the 720x480 screen and draws a
				// full-screen sprite before this object, so everything drawn earlier lies beneath
				// that layer. For example, state 17 on a lower entry is skipped by the check
				// above, while state 16 gets the layer and then draws.
				if((state & (int)GGeneObjectInterface.DRAW_CALL_TYPE.SHADOW_DRAW) > 0) 
				{
					ValteRio2DManager.textBufferDraw();
					ValteRio2DManager.clearDepth(0,0,720,480,100);
					ValteRio2DManager.drawSprite(string.Empty , 0, 0, 720, 480 , 0 , ValteRio.Math.Matrix44.identity(), 0, 0, 0, 0.75f, 0, 0, 1, 1, false, false);
				}
				list[i].draw();
			}
		}
	}

	public void draw_after(int code)
	{
		for(int i=0;i<list.Count;i++)
		{
			if(code == m_code[i])
			{
				if(list[i].isInit())			continue;
				if(list[i].isEnd())				continue;
				if(!(list[i]._isGMenuUpperPriority()))	continue;

				int state = list[i].getDrawState();
				// 一番下しか描画しない場合
				if(i != list.Count-1)
				{
					if((state & (int)GGeneObjectInterface.DRAW_CALL_TYPE.NO_ACTIVE_SKIP) > 0)	
					{
						continue;
					}
				}
				if((state & (int)GGeneObjectInterface.DRAW_CALL_TYPE.SHADOW_DRAW) > 0) 
				{
					ValteRio2DManager.textBufferDraw();
					ValteRio2DManager.clearDepth(0,0,720,480,100);
					ValteRio2DManager.drawSprite(string.Empty , 0, 0, 720, 480 , 0 , ValteRio.Math.Matrix44.identity(), 0, 0, 0, 0.75f, 0, 0, 1, 1, false, false);
				}
				list[i].draw();
			}
		}
	}


	public void returnMode(int code)
	{
		for(int i=0;i<list.Count;i++)
		{
			if(code == m_code[i])
			{
				if(list[i].isEnd())					continue;
				if(!(list[i]._isInOutAnimetionEnd()))			continue;
				list[i].returnFunc();
			}
		}
	}

	public void restoreMode(int code)
	{
		for(int i=0;i<list.Count;i++)
		{
			if(code == m_code[i])
			{
				list[i].restoreFunc();
			}
		}
	}

	public void addoutMode(int code)
	{
		for(int i=0;i<list.Count;i++)
		{
			if(code == m_code[i])
			{
				if(list[i].isEnd())					continue;
				list[i].addSceneTypeOutFunc();
			}
		}
	}

	/// バックボタンの処理をする
	public bool backFunc(int code)
	{
		// 一番上以外はGMEnuは動かない
		for(int i=list.Count-1;i >= 0;i--)
		{
			// Walking down from the top, the newest unended object with this code decides the
			// result. If it is still animating nothing happens; otherwise its return starts. Both
			// cases return false, so true means no unended object with this code exists.
			if(code == m_code[i])
			{
				if(list[i].isEnd())					continue;
				if(!(list[i]._isInOutAnimetionEnd()))			return false;
				list[i].returnFunc();
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Checks only the run of entries with this code at the end of the list: it returns false if
	/// one of them has not ended, and true on reaching another code or the start. Example: with
	/// codes [1,2,1], isActive(1) checks index 2, and if that object has ended, index 1 stops the
	/// scan with true.
	/// </summary>
	public bool isActive(int code)
	{
		for(int i=list.Count-1;i >= 0;i--)
		{
			if(code != m_code[i])
			{
				return true;
			}
			if(!(list[i].isEnd()))
			{
				return false;
			}
		}
		return true;
	}

	public bool isCodeObject(int code)
	{
		for(int i=list.Count-1;i >= 0;i--)
		{
			if(code == m_code[i])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The newest unended object with non-null text wins; the result is null if there is none.
	/// </summary>
	public string getGuidanceText(int code)
	{
		for(int i=list.Count-1;i >= 0;i--)
		{
			if(code == m_code[i])
			{
				if(list[i].isEnd())				continue;
				if(list[i].getGuidanceText() == null)		continue;
				return list[i].getGuidanceText();
			}
		}
		return null;
	}
}
