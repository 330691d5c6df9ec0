/*
 * Turns Unity touch or left-mouse input into a single pointer. Each frame it produces a four-step
 * state (no touch, touch, move, up), a position converted into the layout space set by
 * ValteRioSceneManager, a tap flag that drops once the pointer drifts 30 units, and a release
 * delta. Call update once per frame before the getters are read, and endUpdate after them;
 * endUpdate turns a one-frame touch into move and clears a finished release. A static list of lock
 * callbacks, shared by every instance, blocks all input until each callback has returned true.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// 入力
/// </summary>
public class ValteRioInput
{

    private static float MOVE_SPPED = 10;

    private static float MAX_SPPED = 100;

    /** 入力状態列挙　*/
    public enum InputTouchState
    {
        /** 入力なし */
        INPUT_STATE_NO_TOUCH = 0,
        /** 入力開始 */
        INPUT_STATE_TOUCH,
        /** 入力維持 */
        INPUT_STATE_MOVE,
        /** 入力終了 */
        INPUT_STATE_UP,

        INPUT_STATE_MAX,
        /// <summary>
        /// INPUT_STATE_NULL is another name for value 0, the same value as INPUT_STATE_NO_TOUCH.
        /// </summary>
        INPUT_STATE_NULL = INPUT_STATE_NO_TOUCH,
    }

    /*入力終了要求関数*/
    public delegate bool keyWaitCallback();
    /*入力終了要求リスト*/
    static private List<keyWaitCallback> m_keyLockList = new List<keyWaitCallback>();

    /**入力終了要求リストに追加*/
    static public void addLockWait(params keyWaitCallback[] calls)
    {
      // Callbacks stay in the list until update calls one and it returns true; while any remain,
      // update skips all input and every getter returns its no-input value.
      m_keyLockList.AddRange(calls);
    }

    /** 現在の入力状態　*/
    public byte m_mouseState;
    /** タッチの処理を行うか */
    public bool m_isTouch;
    /** 現在の入力状態　*/
    public InputTouchState m_state;
    /** 入力処理が行われているか */
    public bool m_update;
    /** 入力位置 */
    public Vector2 m_touchPos = new Vector2(0, 0);
    /** タッチが有効か */
    public bool m_touchOn;
    /// <summary>
    /// Only getTouchPos adds this offset to m_touchPos; update never changes it.
    /// </summary>
    public Vector2 m_touchOffset = new Vector2(0, 0);

    /// <summary>
    /// Set when a press begins, so the release delta in m_beeforMoveParam is computed at most once
    /// per press.
    /// </summary>
    private bool updateCheck = false;
    /// <summary>
    /// Stays false until the first update that runs with no pending lock, so isBackKey reports
    /// nothing before then.
    /// </summary>
    public bool backKey = false;

    /** 初期位置 */
    public Vector2 m_beforTouchPos = new Vector2(0, 0);
    /// <summary>
    /// Holds the last layout position while the pointer is pressed, and on the release frame
    /// becomes twice the step from that position to the release point.
    /// </summary>
    public Vector2 m_beeforMoveParam = new Vector2(0, 0);

    /** 更新 */
    public void update()
    {
      /*現在の入力状態をしらべます*/

      //終了要求
      if (m_keyLockList.Count > 0)
      {
        for (int i = 0; i < m_keyLockList.Count; i++)
        {
          // Each pending callback is called on every update until it returns true.
          if (m_keyLockList[i]())
          {
            m_keyLockList.RemoveAt(i);
            // Stepping i back after RemoveAt keeps the element that slid into slot i from being
            // skipped.
            --i;
          }
        }
      }
      if (m_keyLockList.Count > 0)
      {
        // A pending callback skips the whole frame, so m_state and the position keep their last
        // values, although the getters hide them.
        return;
      }
      int touchID = -1;
      backKey = true;

      // Touch input takes priority over the mouse whenever any finger is down; the mouse buttons
      // are read only when there are no touches.
      if (Input.touchCount > 0)
      {
        for (int i = 0; i < Input.touchCount; i++)
        {
          if (Input.GetTouch(i).fingerId > touchID)
          {
            touchID = i;
          }
        }

        if (touchID == -1)
        {
          return;
        }
        switch (Input.GetTouch(touchID).phase)
        {
          case TouchPhase.Began:
            m_mouseState = 1;
            break;
          case TouchPhase.Ended:
            m_mouseState = 3;
            break;
          case TouchPhase.Canceled:
            m_mouseState = 3;
            break;
          case TouchPhase.Moved:
            m_mouseState = 2;
            break;
          case TouchPhase.Stationary:
            // Stationary leaves m_mouseState unchanged, so a held finger keeps its earlier state.
            break;
        }
      }
      else
      {
        // A new press counts only from state 0; while the button is held the state becomes 2, and
        // on the release frame it becomes 3.
        if (Input.GetMouseButtonDown(0) && m_mouseState == 0)
        {
          m_mouseState = 1;
        }
        else if (Input.GetMouseButton(0))
        {
          m_mouseState = 2;
        }
        else if (Input.GetMouseButtonUp(0))
        {
          m_mouseState = 3;
        }
      }


      m_update = true;

      switch (m_mouseState)
      {
        case 0:
          m_state = InputTouchState.INPUT_STATE_NO_TOUCH;
          m_touchOn = false;
          break;
        case 1:
          m_state = InputTouchState.INPUT_STATE_TOUCH;
          m_touchOn = true;
          break;
        case 2:
          m_state = InputTouchState.INPUT_STATE_MOVE;
          break;
        case 3:
          m_state = InputTouchState.INPUT_STATE_UP;
          // Value 4 marks a release that is still being reported: it keeps the press counted in
          // the touch test below, then drops to 0 so the next frame starts clean.
          m_mouseState = 4;
          m_touchOn = false;
          break;
      }
      // Bitwise OR of the finger count with 1 when a mouse state is active; any nonzero result
      // means something is pressed.
      int touch = Input.touchCount | (m_mouseState != 0 ? 1 : 0);
      if (m_mouseState == 4)
      {
        m_mouseState = 0;
      }
      m_isTouch = (touch > 0);

      // With nothing pressed, the position is zeroed and the method returns before any conversion,
      // effect or delta work.
      if (!m_isTouch)
      {
        m_touchPos.x = 0;
        m_touchPos.y = 0;
        m_isTouch = false;
        m_state = InputTouchState.INPUT_STATE_NO_TOUCH;
        return;
      }

      // The mouse calls are checked first, so the finger branch runs only when no mouse button
      // went down, is held, or went up this frame.
      if (Input.GetMouseButtonDown(0))
      {
        m_touchPos = Input.mousePosition;
        // The press point is saved in raw screen units for the drag limit below.
        m_beforTouchPos = Input.mousePosition;
      }
      else if (Input.GetMouseButtonUp(0))
      {
        m_touchPos = Input.mousePosition;
      }
      else if (Input.GetMouseButton(0))
      {
        m_touchPos = Input.mousePosition;
        //移動制限
        if ((m_touchPos - m_beforTouchPos).magnitude > 30)
        {
          m_touchOn = false;
        }
      }
      else if (touchID >= 0)
      {
        m_touchPos = Input.GetTouch(touchID).position; 
        // A finger's press point is saved on its touch frame and checked against the same 30-unit
        // limit while it moves.
        if (m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH)
        {
          m_beforTouchPos = m_touchPos;
        }
        else if(m_state == ValteRioInput.InputTouchState.INPUT_STATE_MOVE)
        {
          if ((m_touchPos - m_beforTouchPos).magnitude > 30)
          {
            m_touchOn = false;
          }
        }
      }

      // Converts to layout space by removing the offset, scaling, and flipping Y against
      // WINDOW_HEIGHT. With zero offsets, factors of 1 and a WINDOW_HEIGHT of 960, screen (50,
      // 100) becomes (50, 860).
      m_touchPos.x -= ValteRioSceneManager.offset_touchx;
      m_touchPos.x *= ValteRioSceneManager.x_par;
      m_touchPos.y -= ValteRioSceneManager.offset_touchy;
      m_touchPos.y = ValteRioSceneManager.WINDOW_HEIGHT - m_touchPos.y * ValteRioSceneManager.y_par;
      switch (m_state)
      {
        case ValteRioInput.InputTouchState.INPUT_STATE_TOUCH:
          m_beeforMoveParam.Set(m_touchPos.x, m_touchPos.y);
          updateCheck = true;
          // The effect receives the layout press point shifted by the camera offset, not the
          // layout point alone.
          ValteRioSceneManager.TouchEffect.addEffect(
            m_touchPos.x + ValteRioSceneManager.getCameraOffset().x,
            m_touchPos.y + ValteRioSceneManager.getCameraOffset().y);

          break;
        case ValteRioInput.InputTouchState.INPUT_STATE_MOVE:
          {
            if (m_state == ValteRioInput.InputTouchState.INPUT_STATE_MOVE)
            {
              // Each move frame overwrites the stored point, so at release it holds the last
              // moved-to position, or the press point if the pointer never moved.
              m_beeforMoveParam.Set(m_touchPos.x, m_touchPos.y);
            }
          }
          break;
        case ValteRioInput.InputTouchState.INPUT_STATE_UP:
          if (updateCheck)
          {
            // Example: last stored point (100, 200) and release at (110, 195) give a step of (10,
            // -5), stored as (20, -10).
            m_beeforMoveParam = m_touchPos - m_beeforMoveParam;
            m_beeforMoveParam.x *= 2;
            m_beeforMoveParam.y *= 2;
            updateCheck = false;
          }
          break;
      }

      m_isTouch = true;
    }

    public void endUpdate()
    {
      if (m_update)
      {
        // State 1 lasts for exactly one update/endUpdate pair and is reported as move after that.
        if (m_mouseState == 1)
        {
          m_mouseState = 2;
          m_state = InputTouchState.INPUT_STATE_MOVE;
        }
        m_update = false;
      }
      // The release state is cleared here, so getState returns INPUT_STATE_UP for only one frame.
      if (m_state == ValteRioInput.InputTouchState.INPUT_STATE_UP)
      {
        m_state = ValteRioInput.InputTouchState.INPUT_STATE_NO_TOUCH;
        m_isTouch = false;
        m_mouseState = 0;
      }
    }


    /**
     * 指定入力 index をタッチしているか
     * @param idx 0=タッチ1
     */
    public bool isTouch(int idx)
    {
      if (m_keyLockList.Count > 0)
      {
        return false;
      }
      // m_isTouch is still true on the release frame itself, because update counts state 4 as
      // pressed.
      return m_isTouch;
    }
    public bool isBackKey()
    {
      if (m_keyLockList.Count > 0)
      {
        return false;
      }
      if (!backKey)
        return false;
      // GetKeyDown is true only on the frame Escape goes down, so each press is reported once.
      return Input.GetKeyDown(KeyCode.Escape);
    }

    /**
     * 指定入力 index の入力状態
     * @param idx 0=タッチ1
     */
    public InputTouchState getState(int idx)
    {
      if (m_keyLockList.Count > 0)
      {
        return InputTouchState.INPUT_STATE_NO_TOUCH;
      }
      return m_state;
    }

    /**
     * 指定入力 index の入力位置
     */
    public Vector2 getTouchPos()
    {
      if (m_keyLockList.Count > 0)
      {
        // While locked, a far-off point is returned instead of the real position.
        return new Vector2(-10000.0f, -10000.0f);
      }
      return (m_touchPos + m_touchOffset);
    }

    public bool isTouchOn()
    {
      if (m_keyLockList.Count > 0)
      {
        return false;
      }
      // True from a press until its release or until the pointer drifts past the 30-unit limit, so
      // a tap can be told apart from a drag.
      return m_touchOn;
    }

}
