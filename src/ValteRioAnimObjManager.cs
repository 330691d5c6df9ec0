/*
 * Holds a list of animation objects, advances them every frame and drops finished entries that
 * were marked for auto-destroy. Entries can be looked up by position or by tag. Callers register
 * wrapped objects with addObject and call update each frame. linkUpdate pushes the current values
 * out again without advancing time, and exit shuts every object down and empties the list.
 */
using System.Collections.Generic;
using ValteRio.Math;
public class ValteRioAnimObjManager {

	public class ListObject
	{
		public ValteRioAnimetionObject m_obj ;
		public string m_tagName = string.Empty ;
		public bool m_autoDestroy ;
		public ListObject(ValteRioAnimetionObject obj , bool autoDestroy)
		{
			m_obj = obj ;
			m_autoDestroy = autoDestroy ;
		}
		public ListObject(ValteRioAnimetionObject obj , bool autoDestroy , string tag)
		{
			m_obj = obj ;
			m_autoDestroy = autoDestroy ;
			m_tagName = tag ;
		}
	}

	List<ListObject> m_list = new List<ListObject>();

	public ValteRioAnimObjManager()
	{
	}

	public void addObject(ListObject obj)
	{
		m_list.Add(obj);
	}

	public void update()
	{
		foreach(ListObject ls in m_list)
		{
			ls.m_obj.update();
		}

		// The index steps back after a removal so the entry that shifted into slot i is checked
		// too.
		for(int i = 0 ; i < m_list.Count ; ++ i)
		{
			if(m_list[i].m_autoDestroy && m_list[i].m_obj.isEnd())
			{
				m_list.Remove(m_list[i]);
				--i;
			}
		}
	}
	public void linkUpdate()
	{
		foreach(ListObject ls in m_list)
		{
            ls.m_obj.linkUpdate();
		}
	}

	public ValteRioAnimetionObject getObject(int index)
	{
		if(m_list.Count <= index)
		{
			return null ;
		}
		return m_list[index].m_obj ;
	}
	
	public ValteRioAnimetionObject getObject(string tag)
	{
		foreach(ListObject ls  in m_list)
		{
			// The first match wins when several entries share a tag.
			if(ls.m_tagName == tag)
			{
				return ls.m_obj;
			}
		}
		return null ;
	}

	public void exit()
	{
		foreach(ListObject ls in m_list)
		{
			ls.m_obj.exit();
		}
		m_list.Clear();
	}
	
	/// <summary>
	/// 全部のアニメーションが終了しているかを返す
	/// </summary>
	public bool isAllEnd()
	{
		foreach(ListObject ls in m_list)
		{
			// Looping objects never report an end, so they are skipped; an empty list counts as
			// all ended.
			if(ls.m_obj.isLoop)
			{
				continue;
			}

			if(ls.m_obj.isEnd() == false)
			{
				return false ;
			}
		}
		return true ;
	}
}
