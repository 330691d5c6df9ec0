/*
 * Animates a ValteRio_Object's colour by blending linearly between keyed colours at keyed frame
 * times. Each update moves now_time by speed, forward when mode is 0 and backward when mode is 1,
 * within 0 and the last key, then sets the blended colour on the target. At an end, type decides
 * whether play stops, wraps or reverses. The frame and colour lists need matching lengths and
 * ascending times.
 */
using System;
using ValteRio;
using ValteRio.Math;
using System.Collections.Generic;

public class ValteRio_ColorAnimeObject : ValteRio_AnimeBaseObject
{
    public List<UnityEngine.Color> list = new List<UnityEngine.Color>();
    public List<float> frame = new List<float>();

    private float maxtime = 0;
    public int mode;

    public ValteRio_ColorAnimeObject(ValteRio_Animetion.PlayType _type, float _speed, ValteRio_Object _target, int _mode, float[] _frame, UnityEngine.Color[] _data) : base(_type, _speed, _target)
    {
        this.mode = _mode;
        this.frame = new List<float>(_frame);
        this.list = new List<UnityEngine.Color>(_data);
    }

    /// <summary>
    /// Blends s toward e by how far t lies between sf and ef; with sf 0, ef 10, t 4, s 0.2 and e
    /// 0.8 it gives 0.2 + 0.4 × 0.6 = 0.44. Equal key times, or t equal to sf, return s.
    /// </summary>
    protected float getParam(float sf, float ef, float t, float s, float e)
    {
        float f = ef - sf;
        float d = t - sf;

        float rf = (f == 0 || d == 0) ? 0 : d / f;

        return s + rf * (e - s);
    }


    private int index = 0;
    /// <summary>
    /// Returns the index before the first key at or past t; with keys 0, 10 and 20 and t 15 it
    /// returns 1. A t at or below the first key gives -1, and a t past the last key gives Count.
    /// </summary>
    public int getIndex(float t, List<float> frame)
    {

        for (int i = 0; i < frame.Count; i++)
        {
            if (frame[i] >= t) return i - 1;
        }

        return frame.Count;
    }

    public virtual void setParamater()
    {
        // Clamping maps -1 to 0, so at time 0 the colour is exactly the first key, and it keeps
        // index1 within the lists.
        int index = ValteRio.Math.Common.CLAMP(frame.Count - 1, 0, getIndex(now_time, frame));
        int index1 = ValteRio.Math.Common.CLAMP(frame.Count - 1, 0, index + 1);

        target.setColor(
             getParam(frame[index], frame[index1], this.now_time, list[index].r, list[index1].r),
             getParam(frame[index], frame[index1], this.now_time, list[index].g, list[index1].g),
             getParam(frame[index], frame[index1], this.now_time, list[index].b, list[index1].b),
             getParam(frame[index], frame[index1], this.now_time, list[index].a, list[index1].a));
    }

    public override void update()
    {
        // Empty keys or a missing target make update do nothing, without setting end.
        if (frame.Count == 0 || list.Count == 0)
        {
            return;
        }

        if (target == null)
        {
            return;
        }

        if (end == true)
            return;

        // The last key's time is the length of the animation.
        maxtime = frame[frame.Count - 1];

        if (mode == 0)
        {

            now_time = ValteRio.Math.Common.CLAMP(maxtime, 0, now_time + speed);

            setParamater();

            // With speed 3 and a last key at 10, now_time goes 3, 6, 9, then 10; the step that
            // reaches 10 also runs the end handling.
            if (now_time >= maxtime)
            {

                now_time = maxtime;

                // Normal ends, Loop restarts from 0 on the next update, and RoundTrip switches
                // mode so the next update runs backward from the end.
                if (this.type == PlayType.Normal)
                {
                    end = true;
                }
                else if (type == PlayType.Loop)
                {
                    now_time = 0;
                }
                else if (type == PlayType.RoundTrip)
                {
                    if (mode == 0) mode = 1;
                    else mode = 0;
                }
            }
        }
        else if (mode == 1)
        {

            // Backward play mirrors the forward branch and counts down toward 0; Loop here wraps
            // to maxtime.
            now_time = ValteRio.Math.Common.CLAMP(maxtime, 0, now_time - speed);

            setParamater();

            if (now_time <= 0)
            {
                now_time = 0;

                if (this.type == PlayType.Normal)
                {
                    end = true;
                }
                else if (type == PlayType.Loop)
                {
                    now_time = maxtime;
                }
                else if (type == PlayType.RoundTrip)
                {
                    if (mode == 0) mode = 1;
                    else mode = 0;
                }
            }
        }
    }
}
