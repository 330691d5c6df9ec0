/*
 * Unity-side colour animation. Each main call advances now_time and sets the colour blended
 * between keyed colours on the target. It works like ValteRio_ColorAnimeObject but adds the active
 * flag and holds the direction in play_mode, and it copies the blended colour into dumpdata.
 * saveXml and loadXml keep the keys as invariant-culture text in a per-object element: frame times
 * as a comma list, colours as slash-separated r,g,b,a groups.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

using ValteRio;
using ValteRio.Math;
using static ValteRioXmlReader;

public class ValteRio_ColorAnimetion : ValteRio_Animetion
{
    public List<Color> list = new List<Color>();
    public List<float> frame = new List<float>();

    /// <summary>
    /// Holds the last blended colour set on the target; it keeps its old value while main returns
    /// early.
    /// </summary>
    public Color dumpdata = new Color(0, 0, 0, 0);
    private float maxtime = 0;
    public int play_mode;

    /// <summary>
    /// Linear blend between two keys; with keys at 5 and 15 and t 8, rf = 3 / 10 = 0.3, so a
    /// channel going from 0 to 1 gives 0.3. Equal key times, or t on the first key, return s.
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
    /// Returns one less than the index of the first key at or past t; keys 0, 5 and 15 with t 8
    /// give 1. A t not above the first key gives -1, and a t past every key gives Count.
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
        // Both indices are clamped into range, so the pair always names existing keys; at the
        // first key's time the blend returns that key's colour exactly.
        int index = ValteRio.Math.Common.CLAMP(frame.Count - 1, 0, getIndex(now_time, frame));
        int index1 = ValteRio.Math.Common.CLAMP(frame.Count - 1, 0, index + 1);

        target.setColor(
             getParam(frame[index] , frame[index1],this.now_time, list[index].r,list[index1].r),
             getParam(frame[index] , frame[index1],this.now_time, list[index].g,list[index1].g),
             getParam(frame[index] , frame[index1],this.now_time, list[index].b,list[index1].b),
             getParam(frame[index] , frame[index1],this.now_time, list[index].a,list[index1].a));

        // Repeats the blend above, so dumpdata ends up equal to the colour just passed to
        // setColor.
        dumpdata.r = getParam(frame[index], frame[index1], this.now_time, list[index].r, list[index1].r);
        dumpdata.g = getParam(frame[index], frame[index1], this.now_time, list[index].g, list[index1].g);
        dumpdata.b = getParam(frame[index], frame[index1], this.now_time, list[index].b, list[index1].b);
        dumpdata.a = getParam(frame[index], frame[index1], this.now_time, list[index].a, list[index1].a);
        
    }

    public override void main()
    {
        // Missing keys, a missing target, or play that is inactive or already ended all leave
        // now_time and the colour unchanged.
        if (frame.Count == 0 || list.Count == 0)
        {
            return;
        }

        if (target == null)
        {
            return;
        }

        if (active == false)
            return;

        if (end == true)
            return;

        // maxtime is reread on every call, so keys changed at runtime take effect on the next
        // update.
        maxtime = frame[frame.Count - 1];

        // play_mode 0 plays toward the last key and 1 toward time 0; any other value makes main do
        // nothing.
        if (play_mode == 0)
        {

            now_time = ValteRio.Math.Common.CLAMP(maxtime, 0, now_time + speed);

            setParamater();

            // With keys ending at 10 and speed 4, now_time goes 4, 8, then 12 held at 10, which
            // sets the last colour and runs the end case in the same call.
            if (now_time >= maxtime)
            {
                now_time = maxtime;

                // Normal sets end; Loop resets to 0 so the next call starts from the first key;
                // RoundTrip flips play_mode and leaves now_time at the end.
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
                    if (play_mode == 0) play_mode = 1;
                    else play_mode = 0;
                }
            }
        }
        else if (play_mode == 1)
        {

            // Counting down mirrors the forward branch; Loop here wraps to maxtime instead of 0.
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
                    if (play_mode == 0) play_mode = 1;
                    else play_mode = 0;
                }
            }
        }
    }

    public override void saveXml(XmlTextWriter w)
    {
        // The element is named after the class and object, e.g.
        // ValteRio_ColorAnimetion_Setting_Fade for an object named Fade.
        w.WriteStartElement(GetType().Name + "_Setting_" + name);

        // Writes speed, PlayType and TargetName inside this element, which reads target.name, so
        // target must be assigned.
        base.saveXml(w);
        w.WriteElementString("count", frame.Count.ToString());
        w.WriteElementString("mode", play_mode.ToString());

        string data = string.Empty;
        // frame[0] and list[0] are read without a check, so saving needs at least one key; keys at
        // 0 and 12.5 give "0,12.5".
        data += frame[0].ToString(CultureInfo.InvariantCulture);
        for (int i = 1; i < frame.Count; i++) data += "," + frame[i].ToString(CultureInfo.InvariantCulture);
        w.WriteElementString("frames", data);

        data = string.Empty;
        // Each colour becomes r,g,b,a and colours are joined by '/', e.g. "1,0,0,1/0,0,1,0.5"; the
        // loop runs to frame.Count, so list needs at least that many colours.
        data += list[0].r.ToString(CultureInfo.InvariantCulture) + "," + list[0].g.ToString(CultureInfo.InvariantCulture) + "," + list[0].b.ToString(CultureInfo.InvariantCulture) + "," + list[0].a.ToString(CultureInfo.InvariantCulture) + string.Empty;
        for (int i = 1; i < frame.Count; i++)
        {
            data += "/";
            data += list[i].r.ToString(CultureInfo.InvariantCulture) + "," + list[i].g.ToString(CultureInfo.InvariantCulture) + "," + list[i].b.ToString(CultureInfo.InvariantCulture) + "," + list[i].a.ToString(CultureInfo.InvariantCulture) + string.Empty;
        }
        w.WriteElementString("data", data);

        w.WriteEndElement();
    }

    public override void loadXml(ReadData data, string offset)
    {
        // The base reads speed, PlayType and TargetName with the same offset prefix.
        base.loadXml(data, offset);

        // New lists replace any existing keys, so loading never appends to earlier data.
        this.list = new List<Color>();
        this.frame = new List<float>();

        // count is read, but the lists are sized from the text itself.
        int count = int.Parse(data.getData(offset + "count"));
        play_mode = int.Parse(data.getData(offset + "mode"));
        string text = data.getData(offset + "frames");

        string[] message = text.Split(new char[] { ',' });

        // ToString and Parse both use the invariant culture.
        for (int i = 0; i < message.Length; i++) frame.Add(float.Parse(message[i], CultureInfo.InvariantCulture));

        text = data.getData(offset + "data");
        // Each slash-separated group needs at least four comma-separated values, or indexing temp
        // throws.
        message = text.Split(new char[] { '/' });
        for (int i = 0; i < message.Length; i++)
        {
            string[] temp = message[i].Split(new char[] { ',' });
            this.list.Add(new Color(float.Parse(temp[0], CultureInfo.InvariantCulture), float.Parse(temp[1], CultureInfo.InvariantCulture), float.Parse(temp[2], CultureInfo.InvariantCulture), float.Parse(temp[3], CultureInfo.InvariantCulture)));
        }
    }
}
