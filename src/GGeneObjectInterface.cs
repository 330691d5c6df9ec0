/*
 * Base class for one stacked screen object run by GGeneObjectManager: public entry points such as
 * init, main, draw, returnFunc, restoreFunc, addSceneTypeOutFunc and inAnimetionFunc call virtual
 * underscore hooks that subclasses override. Four transition flags (add-scene out, restore,
 * return, start animation) are raised by the *StartFunc hooks and cleared by the matching *EndFunc
 * hooks once the in/out animation reports finished. While any flag is set, or _isNormalAnime is
 * true, the object refuses return commands, asks for its input to be skipped and does not report
 * itself ended. The return and add-scene-out transitions finish by setting m_end, while the start
 * and restore transitions finish by clearing it.
 */
using UnityEngine;

public class GGeneObjectInterface
{

	/// <summary>
	/// Used as bit flags by the manager, which tests NO_ACTIVE_SKIP and SHADOW_DRAW with a bitwise
	/// AND, so values can be combined; for example, 17 carries both.
	/// </summary>
	public enum DRAW_CALL_TYPE
	{
		NO_ACTIVE_DRAW		= 0,
		NO_ACTIVE_SKIP		= 1,
		SHADOW_DRAW			= 16,
	};

	/// <summary>
	/// Returned by getNoActiveCall to tell the manager whether to run main on an object that is not
	/// the last entry of its list, and whether to give it the real input.
	/// </summary>
	public enum MAIN_CALL_TYPE
	{
		NO_CALL				= 0,
		CALL_NO_INPUT		= 1,
		CALL_IN_INPUT		= 2,
		MAX					= 3,
	};

	public bool					m_input;
	public bool					m_return_end_mode;
	public bool					m_end;
	public bool					m_restore_mode;
	public bool					m_add_scene_out_mode;

	public string				m_guidance_text;
	public bool					m_is_gmenu_on = true;
	public bool					m_add_scene_remove_on = true;

	public bool					m_start_anime_mode;
	/// <summary>
	/// Starts true and stays true until init runs, so isInit returning true means initialisation is
	/// still pending; the manager calls init on that signal.
	/// </summary>
	public bool					m_init_flag = true;

	public void init()
	{
		m_init_flag = false;
		_init();
	}

	public virtual bool isInit()
	{
		return m_init_flag;
	}

	/// <summary>
	/// The in/out animation advances first, and the end hooks for every raised flag fire in the
	/// frame it finishes, or at once if it had already finished, before the normal animation and
	/// _main run. With the default _isInOutAnimetionEnd returning true, a returnFunc call followed
	/// by one main call sets m_end, so isEnd then returns true.
	/// </summary>
	public virtual void main(ValteRioInput input)
	{
		if(!_isInOutAnimetionEnd())
		{
			_inOutAnimetion();
			if(_isInOutAnimetionEnd())
			{
				if(m_add_scene_out_mode)
				{
					_addSceneAnimeEndFunc();
				}
				if(m_restore_mode)
				{
					_restoreAnimeEndFunc();
				}
				if(m_return_end_mode)
				{
					_returnAnimeEndFunc();
				}
				if(m_start_anime_mode)
				{
					_startAnimeEndFunc();
				}
			}
		}
		else
		{
			if(m_add_scene_out_mode)
			{
				_addSceneAnimeEndFunc();
			}
			if(m_restore_mode)
			{
				_restoreAnimeEndFunc();
			}
			if(m_return_end_mode)
			{
				_returnAnimeEndFunc();
			}
			if(m_start_anime_mode)
			{
				_startAnimeEndFunc();
			}
		}

		if(_isNormalAnime()) _updateNomralAnime();
		_main(input);
	}

	public virtual MAIN_CALL_TYPE getNoActiveCall()
	{
		return MAIN_CALL_TYPE.NO_CALL;
	}

	public virtual void draw()
	{
		_draw();
	}

	/// <summary>
	/// The default of 16 (SHADOW_DRAW) makes the manager draw its full-screen layer just before
	/// this object.
	/// </summary>
	public virtual int getDrawState()
	{
		return (int)DRAW_CALL_TYPE.SHADOW_DRAW;
	}

	public virtual string getGuidanceText()
	{
		return m_guidance_text;
	}

	/** コマンドを受け付けるか
	 */
	public virtual bool isReturnCommand()
	{
		if(m_add_scene_out_mode)
		{
			return false;
		}
		if(m_restore_mode)
		{
			return false;
		}
		if(m_return_end_mode)
		{
			return false;
		}
		if(m_start_anime_mode)
		{
			return false;
		}
		if(_isNormalAnime())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// When this returns true, the manager passes an empty input in place of the real one. It is
	/// true throughout every transition; otherwise it returns m_input.
	/// </summary>
	public virtual bool isSkipInput()
	{
		if(m_add_scene_out_mode)
		{
			return true;
		}
		if(m_restore_mode)
		{
			return true;
		}
		if(m_return_end_mode)
		{
			return true;
		}
		if(m_start_anime_mode)
		{
			return true;
		}
		if(_isNormalAnime())
		{
			return true;
		}
		return m_input;
	}

	/** 戻るボタンを押せるか
	 */
	public virtual bool isGMenuButton()
	{
		return m_is_gmenu_on;
	}

	public virtual void returnFunc()
	{
		_returnAnimeStartFunc();
	}

	public virtual bool isEnd()
	{
		/** 遷移中は終了していない
		 */
		if(m_add_scene_out_mode)
		{
			return false;
		}
		if(m_start_anime_mode)
		{
			return false;
		}
		if(m_restore_mode)
		{
			return false;
		}
		if(m_return_end_mode)
		{
			return false;
		}
		if(_isNormalAnime())
		{
			return false;
		}
		return m_end;
	}

	public virtual NetworkThreadObject[] startConnect()
	{
		return null;
	}

	public virtual NetworkThreadObject[] endConnect()
	{
		return null;
	}


	public virtual void endFunc()
	{
		ValteRioDebugLogSystem.debugLog("end func call ");
	}

	public virtual bool isAddSceneRemove()
	{
		return m_add_scene_remove_on;
	}

	public virtual void restoreFunc()
	{
		_restoreAnimeStartFunc();
	}

	public virtual void addSceneTypeOutFunc()
	{
		_addSceneAnimeStartFunc();
	}

	public virtual int getIdentificationCode()
	{
		return this.GetHashCode();
	}

	public virtual void inAnimetionFunc()
	{
		_startAnimeStartFunc();
	}

	// 以下は継承しているクラスのみで使う
	public virtual void _init()
	{
	}

	// アウトアニメーションかインアニメーションのを
	// インアウトアニメーション処理をする
	//これらはアニメーションにあわせて
	//遷移するための物
	public virtual void _inOutAnimetion()
	{
	}

	public virtual bool _isInOutAnimetionEnd()
	{
		return true;
	}

	public virtual void _main(ValteRioInput input)
	{
	}

	/// <summary>
	/// Ending an add-scene-out transition marks the object ended, so the manager's removeCheck can
	/// drop it.
	/// </summary>
	public virtual void _addSceneAnimeEndFunc()
	{
		m_add_scene_out_mode = false;
		m_end = true;
	}

	public virtual void _startAnimeEndFunc()
	{
		m_start_anime_mode = false;
		m_end = false;
	}

	public virtual void _restoreAnimeEndFunc()
	{
		m_restore_mode = false;
		m_end = false;
	}
	public virtual void _returnAnimeEndFunc()
	{
		m_return_end_mode = false;
		m_end = true;
	}
	public virtual void _addSceneAnimeStartFunc()
	{
		m_add_scene_out_mode = true;
	}
	public virtual void _startAnimeStartFunc()
	{
		m_start_anime_mode = true;
	}

	/// <summary>
	/// Unlike the other start hooks, restore also clears m_end, so an object that had ended counts
	/// as live again while restoring.
	/// </summary>
	public virtual void _restoreAnimeStartFunc()
	{
		m_restore_mode = true;
		m_end = false;
	}

	public virtual void _returnAnimeStartFunc()
	{
		m_return_end_mode = true;
	}

	public virtual bool _isNormalAnime()
	{
		return false;
	}

	public virtual void _updateNomralAnime()
	{
	}

	public virtual void _draw()
	{
	}

	// Gメニューを前面に
	public virtual bool _isGMenuUpperPriority()
	{
		return false;
	}

}
