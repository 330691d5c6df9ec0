/*
 * Holds a fade's type, time, maximum, RGB color and offset, with byte constants 1 for in and 0 for
 * out. The factory returns a new default instance, isEnd returns true, and main and draw do
 * nothing.
 */
using UnityEngine;

public class FadeObject 
{
    public static byte FADE_TYPE_IN = 1;
    public static byte FADE_TYPE_OUT = 0;
    public byte m_type = FadeObject .FADE_TYPE_OUT;
    public short m_time;
    public short m_max;
    public float m_r;
    public float m_g;
    public float m_b;
    public float offset;

    public static FadeObject createObject(byte type, short time, float r, float g, float b)
    {
        FadeObject obj = new FadeObject();
        return obj;
    }

    public bool isEnd()
    {
        return true;
    }

    public void main()
    {

    }

    public void draw()
    {

    }
}
