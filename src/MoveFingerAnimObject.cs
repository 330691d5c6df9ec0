/*
 * Slides the pointer sprite in a straight line from m_startPos to m_targetPos in a loop. main runs
 * a three-state machine in m_mode: 0 waits f_wait frames, 1 advances m_speed units per frame until
 * the whole distance is covered, and 2 waits e_wait frames and then resets the distance so the
 * sprite jumps back to the start. draw places the sprite at the start plus the travelled distance
 * along the unit direction. Depth testing is switched off only for that one sprite and then
 * restored.
 */
using System;
using ValteRio.Math;
class MoveFingerAnimObject:FingerAnimObject
{
    public float m_time;

    public float m_lenght;

    public float m_moveLenght;

    public int m_mode;

    public Vector3 m_targetPos = new ValteRio.Math.Vector3();

    public Vector3 m_startPos = new ValteRio.Math.Vector3();

    public float f_wait = 30;

    public float e_wait = 30;
    public float m_speed = 1;
    public MoveFingerAnimObject(Vector3 start,Vector3 end,float fwait,float ewait,float speed,float dir)
        : base(0, 0, dir)
    {
        f_wait = fwait;
        e_wait = ewait;
        this.m_startPos = start;
        this.m_targetPos = end;
        this.m_speed = speed;
        // This replaces the normal that the base built from dir, so movement follows end minus
        // start while the sprite's rotation still comes from dir through m_dir.
        normal = Vector3.normal(end - start);
        m_lenght=Vector3.lenght( end -start );
        m_time = 0;
        m_mode = 0;
    }
    public override void main()
    {
        switch (m_mode)
        {
            case 0:
                m_time++;
                if (m_time >= f_wait)
                {
                    m_mode = 1;
                    m_time = 0;
                }
                break;
            case 1:
                // Example: a length of 10 at speed 3 gives 3, 6 and 9, and the next step is
                // clamped to 10, which ends the slide.
                m_moveLenght = Common.MIN(m_lenght, m_moveLenght + m_speed);
                if (m_moveLenght >= m_lenght)
                {
                    m_moveLenght = m_lenght;
                    m_mode = 2;
                }
                break;
            case 2:
                m_time++;
                if (m_time >= e_wait)
                {
                    m_mode = 0;
                    m_time = 0;
                    m_moveLenght = 0;
                }
                break;
            default:
                break;
        }
    }
    public override void draw()
    {
        bool flg = ValteRio2DManager.getDepthEnable();
        ValteRio2DManager.setDepthEnable(false);
        Vector3 start = m_startPos + normal * m_moveLenght;
        ValteRio2DManager.drawSprite(m_path, -26f, -62f, 24f, 0, 0f, Matrix44.createRotationZ(m_dir) * Matrix44.createTranslate(start), 1f, 1f, 1f, 1f, 254f / 256f, 248f / 256f, 154f / 256f, 2f / 256f);
        ValteRio2DManager.setDepthEnable(flg);
    }

}
