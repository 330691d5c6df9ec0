/*
 * Keeps a scene's battle objects and drives them each frame: update first drops ended objects,
 * then updates those not waiting. drawFirst draws objects flagged first and draw the rest,
 * skipping waiting ones.
 */
using System.Collections.Generic;

public class ObjectManager
{
	private List<BattleObject> m_objs = new List<BattleObject>();

	public ObjectManager()
	{
	}

	public void clear()
	{
		m_objs.Clear();
	}

	public void add(BattleObject obj)
	{
		m_objs.Add(obj);
	}

	public void update()
	{
		for (int i = 0; i < m_objs.Count; i++)
		{
			if (m_objs[i].isEnd())
			{
				m_objs.RemoveAt(i);
				// Steps back so the item shifted into slot i is not skipped.
				i--;
			}
		}
		for (int j = 0; j < m_objs.Count; j++)
		{
			if (!m_objs[j].update_wait())
			{
				m_objs[j].update();
			}
		}
	}

	public int getObjectNum()
	{
		return m_objs.Count;
	}

	public void draw()
	{
		for (int i = 0; i < m_objs.Count; i++)
		{
			if (!m_objs[i].isFirst() && !m_objs[i].update_wait())
			{
				m_objs[i].draw();
			}
		}
	}

	public void drawFirst()
	{
		for (int i = 0; i < m_objs.Count; i++)
		{
			if (m_objs[i].isFirst())
			{
				m_objs[i].draw();
			}
		}
	}
}
