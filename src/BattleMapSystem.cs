/*
 * Builds a grid of y rows by x columns of MapTip cells, each sized width by height. Every cell
 * stores its center point and an optional BattleUnit, and debugDraw places a sprite at each
 * center.
 */
using System;

class BattleMapSystem
{
    public class MapTip
    {
        public float x;
        public float y;
        public BattleUnit unit;
    }
    public MapTip[,] m_tipList;
    public int m_tipWidthNum;
    public int m_tipHeightNum;
    public float m_widthSize;
    public float m_heightSize;

    public BattleMapSystem(int x, int y, float width, float height)
    {
        // Indexed [row, column]: the first index follows y and the second follows x.
        m_tipList = new MapTip[y, x];
        m_tipHeightNum = y;
        m_tipWidthNum = x;
        m_heightSize = height;
        m_widthSize = width;
        for (int i = 0; i < y; i++)
        {
            for (int j = 0; j < x; j++)
            {
                m_tipList[i, j] = new MapTip();
                // Centers sit half a cell in from the edge, so width 10 puts column 0 at x 5 and
                // column 2 at x 25.
                m_tipList[i, j].x = (j * m_widthSize) + m_widthSize * 0.5f;
                m_tipList[i, j].y = (i * m_heightSize) + m_heightSize * 0.5f;
            }
        }
    }

    /// <summary>
    /// データ作成のマス目を描画
    /// </summary>
    public void debugDraw()
    {
        for (int i = 0; i < m_tipHeightNum; i++)
        {
            for (int j = 0; j < m_tipWidthNum; j++)
            {
                ValteRio2DManager.drawSprite(
                    string.Empty,
                    -3,
                    -3,
                    3,
                    3,
                    0,
                    ValteRio.Math.Matrix44.createTranslate(m_tipList[i, j].x, m_tipList[i, j].y, 0),
                    1,
                    0,
                    0,
                    1,
                    0, 0, 0, 0,
                    false,
                    false);
            }
        }
    }
}
