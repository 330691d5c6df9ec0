/*
 * Tracks up to two fingers, binding each Unity fingerId to slot 0 or 1 for as long as that finger
 * stays bound. Each slot holds a state, a position in the same layout space ValteRioInput uses,
 * and a baseline for computing movement. update rebinds slots from Input.GetTouch, frees slots
 * whose finger has gone, converts positions, then sets states from touch phases. endUpdate, called
 * after the getters are read, advances TOUCH to MOVE, stores the move baseline, and frees slots
 * that reported UP. A third finger is ignored until a slot is free.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Tracks up to two fingers by fingerId in fixed slots 0 and 1, with positions in the same layout
/// space as ValteRioInput.
/// </summary>
public class ValteRioMultiTouchInput
{

    public enum STATE
    {
        NONE=0,
        TOUCH=1,
        MOVE=2,
        UP =3,
    }
    private bool m_update;

    public Vector2[] touch_pos = new Vector2[] { new Vector2(0, 0), new Vector2(0, 0) };
    public Vector2[] befer_touch_pos = new Vector2[] { new Vector2(0, 0), new Vector2(0, 0) };
    /// <summary>
    /// -1 marks a free slot; any other value is the fingerId bound to that slot.
    /// </summary>
    public int[] m_id = new int[]{-1,-1};
    public STATE[] m_state = new STATE[2];
    private int getTouchIndex(int id)
    {
      for (int i = 0; i < m_id.Length;i++)
      {
        if (m_id[i] == id)
          return i;
      }
      return -1;
    }
    /**
     * 空いているタッチIndexの取得
     */
    private int getFreeTouchIndex()
    {
      for (int i = 0; i < m_id.Length; i++)
      {
        if (m_id[i] == -1)
          return i;
      }
      return -1;
    }

    public void update()
    {
      m_update = true;
      // id_pull collects fingerIds seen this frame; newid_pull collects the slot indexes bound
      // this frame.
      List<int> id_pull = new List<int>();
      List<int> newid_pull = new List<int>();
      for (int idCount = 0; idCount < Input.touchCount; idCount++)
      {
        if(id_pull.Count >= m_id.Length)
          break;
        // Fingers already bound get their raw position first, so they keep their slot.
        int tIndex = getTouchIndex(Input.GetTouch(idCount).fingerId);
        if (tIndex == -1)
          continue;
        id_pull.Add(Input.GetTouch(idCount).fingerId);

        touch_pos[tIndex] = Input.GetTouch(idCount).position;
      }
      for (int idCount = 0; idCount < Input.touchCount; idCount++)
      {
        int freeIndex = getFreeTouchIndex();
        if (freeIndex == -1)
          break;

        int tIndex = getTouchIndex(Input.GetTouch(idCount).fingerId);
        if (tIndex != -1)
          continue;
        // An unbound finger takes the lowest free slot, in GetTouch order, until both slots are
        // taken.
        m_id[freeIndex] = Input.GetTouch(idCount).fingerId;

        id_pull.Add(Input.GetTouch(idCount).fingerId);
        touch_pos[freeIndex] = Input.GetTouch(idCount).position;
        newid_pull.Add(freeIndex);
      }

      // A slot whose fingerId did not appear this frame is freed and reset to NONE, even if it
      // never reported UP.
      for (int idCount = 0; idCount < m_id.Length; idCount++)
      {
        bool find = false;
        for (int pullCount = 0; pullCount < id_pull.Count; pullCount++)
        {
          if (m_id[idCount] == id_pull[pullCount])
          {
            find = true;
            break;
          }
        }
        if (find)
          continue;
        m_id[idCount] = -1;
        m_state[idCount] = STATE.NONE;
      }

      // Only bound slots are converted; a freed slot keeps its last converted position.
      for (int idCount = 0; idCount < m_id.Length; idCount++)
      {
        if (m_id[idCount] == -1)
          continue;
        //座標変換
        touch_pos[idCount].x -= ValteRioSceneManager.offset_touchx;
        touch_pos[idCount].x *=ValteRioSceneManager.x_par;
        touch_pos[idCount].y -= ValteRioSceneManager.offset_touchy;
        touch_pos[idCount].y = ValteRioSceneManager.WINDOW_HEIGHT-(touch_pos[idCount].y)*ValteRioSceneManager.y_par;

        // A newly bound slot starts its baseline at its own position, so its first getMovePoint is
        // zero.
        for (int pullCount = 0; pullCount < newid_pull.Count; pullCount++)
        {
          if (newid_pull[pullCount] == idCount)
          {
            befer_touch_pos[idCount].Set(touch_pos[idCount].x, touch_pos[idCount].y);
            break;
          }
        }
      }

      //状態取得
      for (int idCount = 0; idCount < Input.touchCount; idCount++)
      {
        int tIndex = getTouchIndex(Input.GetTouch(idCount).fingerId);
        if (tIndex == -1)
          continue;
        // Stationary is not handled, so a finger that stops keeps its last state; Canceled sets
        // NONE but keeps the slot bound until the finger is gone.
        switch (Input.GetTouch(idCount).phase)
        {
          case TouchPhase.Began:
            m_state[tIndex] = STATE.TOUCH;
            break;
          case TouchPhase.Moved:
            m_state[tIndex] = STATE.MOVE;
            break;
          case TouchPhase.Ended:
            m_state[tIndex] = STATE.UP;
            break;
          case TouchPhase.Canceled:
            m_state[tIndex] = STATE.NONE;
            break;
        }
      }

    }

    public void endUpdate()
    {
        // Without a preceding update, endUpdate does nothing, so a second call in the same frame
        // has no further effect.
        if (!m_update)
            return;
      for (int idCount = 0; idCount < m_state.Length; idCount++)
      {
        switch (m_state[idCount])
        {
          case STATE.NONE:
            break;
          case STATE.TOUCH:
            {
              m_state[idCount] = STATE.MOVE;
            }
            break;
          case STATE.MOVE:
            {
              // The baseline becomes this frame's position, so getMovePoint after the next update
              // gives the step made during that frame.
              befer_touch_pos[idCount].Set(touch_pos[idCount].x, touch_pos[idCount].y);
            }

            break;
          case STATE.UP:
          {
              m_state[idCount] = STATE.NONE;
              // A finger reported as UP frees its slot here, so UP is visible for exactly one
              // frame.
              m_id[idCount] = -1;
          }
          break;
        }
        if (m_id[idCount] == -1)
        {
          m_state[idCount] = STATE.NONE;
        }
      }
        m_update = false;
    }
    public STATE getState(int index)
    {
      // Only indexes 0 and 1 are valid; any other index returns NONE here and a zero vector from
      // the position getters.
      if (index < 0 || index > 1)
        return STATE.NONE;
      return m_state[index];
    }
    public Vector2 getTouchPos(int index)
    {
      if (index < 0 || index > 1)
        return new Vector2();

      return touch_pos[index];
    }
    public Vector2 getMovePoint(int index)
    {
      if (index < 0 || index > 1)
        return new Vector2();

      if(m_state[index] == STATE.NONE)
        return new Vector2();

      // Example: baseline (100, 200) and position (112, 195) give (12, -5).
      return touch_pos[index] - befer_touch_pos[index];
    }
}
