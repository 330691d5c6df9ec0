/*
 * Builds and runs a tree of scene objects described by XML. createToXml first reads the root's own
 * transform and priority. It then creates child GameObjects from a fixed list of component types,
 * parents them by name, and lets each ValteRioUnityObjectBase load its own settings. Finally it
 * resolves named ValteRioUnityBoolean switches and animation targets among the objects it created.
 * On each call, update collects the ValteRioUnityObjectBase components under the root, orders them
 * by priority, runs every enabled one's main step, and only then runs every draw step.
 * ValteRioUnityObjectBase supplies the switch gating, the shared XML load and save of its base
 * fields, and text-generation hooks for subclasses.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Xml;

namespace ValteRioUnityObjects {
public class ValteRioUnityObjects : ValteRioObjectBase {
	public bool save;
	public bool load;
	public string save_path = string.Empty;
	public string load_path = string.Empty;
	
	public ValteRioUnityObjects()
	{
	}
	
	/// <summary>
	/// Components are collected afresh on every call, so objects added or removed under this
	/// GameObject take part from the next call. The two passes fix the order: every enabled object
	/// runs main, with lazy init first, before any object draws. Draw therefore sees the state left
	/// by the whole main step.
	/// </summary>
	public override void update()
	{
		List<ValteRioUnityObjectBase> temp_ValteRioUnityObjectBase_List = new List<ValteRioUnityObjectBase>(gameObject.GetComponentsInChildren<ValteRioUnityObjectBase>());
		
		// Priorities run in ascending order, so lower values run first: priorities 2, 0, 1 run as
		// 0, 1, 2. List.Sort is not stable, so objects with equal priority have no guaranteed
		// order between them.
		temp_ValteRioUnityObjectBase_List.Sort(delegate(ValteRioUnityObjectBase a ,ValteRioUnityObjectBase b)
		{
			if(a.priority == b.priority)
			{
				return 0;
			}else
			if(a.priority > b.priority)
			{
				return 1;
			}
			return -1;
		});
		
		for(int index=0; index<temp_ValteRioUnityObjectBase_List.Count;index++)
		{
			// Disabled components are skipped in both passes, so they are neither initialised, run
			// nor drawn.
			if(temp_ValteRioUnityObjectBase_List[index].enabled == false)
			{
				continue;
			}
			// init runs lazily just before the first main. Later calls skip it only if the init
			// flag is set, which the base init does.
			if(!temp_ValteRioUnityObjectBase_List[index].isInit())
			{
				temp_ValteRioUnityObjectBase_List[index].init();
			}
			temp_ValteRioUnityObjectBase_List[index]._main();
		}
		
		for(int index=0; index<temp_ValteRioUnityObjectBase_List.Count;index++)
		{
			if(temp_ValteRioUnityObjectBase_List[index].enabled == false)
			{
				continue;
			}
			temp_ValteRioUnityObjectBase_List[index]._draw();
		}
	}
	
	/// <summary>
	/// Prefixes the path with Resource/, the same prefix getPath returns for
	/// LoadType.NormalArchive.
	/// </summary>
	public void loadXmlPath(string path)
	{
		createToXml(ValteRioXmlReader.loadGetDataList("Resource/" + path, false));
	}
	
	/// <summary>
	/// Keys are read under a prefix named after the runtime type, so for this class a key looks
	/// like ValteRioUnityObjects_Setting/pos.x. The steps must stay in this order: objects need
	/// names before parenting and lookup, and each object's loadXml must run before its switch
	/// names are read.
	/// </summary>
	public void createToXml(ValteRioXmlReader.ReadData data)
	{
		data.debugDump();
		string setting = GetType().Name + "_Setting/";
		
		name = data.getData(setting + "Name");
		// Counts and transform values go through int.Parse or float.Parse, so a non-numeric entry
		// throws and stops the build partway.
		int createCount = int.Parse(data.getData(setting + "CreateObjetList/CreateObjetCount"));
		
		transform.localPosition = new Vector3(float.Parse(data.getData(setting + "pos.x")),
			float.Parse(data.getData(setting + "pos.y")),
			float.Parse(data.getData(setting + "pos.z")));
		
		transform.localScale = new Vector3(float.Parse(data.getData(setting + "scale.x")),
			float.Parse(data.getData(setting + "scale.y")),
			float.Parse(data.getData(setting + "scale.z")));
		
		transform.localEulerAngles = new Vector3(float.Parse(data.getData(setting + "dir.x")),
			float.Parse(data.getData(setting + "dir.y")),
			float.Parse(data.getData(setting + "dir.z")));
		
		save_path = data.getData(setting + "save_path");
		load_path = data.getData(setting + "load_path");
		m_priority = int.Parse(data.getData(setting + "priority"));
		
		List<GameObject> objectList = new List<GameObject>();
		// The root is in the list so that parent entries and switch or target names can refer to
		// it by its name, which was just set from the XML.
		objectList.Add(gameObject);
		
		// Only these type names can be created. An entry naming any other type is skipped silently
		// and leaves no object for that name.
		System.Type[] createTypes = new System.Type[]
		{
			typeof(ValteRioUnityText),
			typeof(ValteRioEditSprit),
			typeof(ValteRioUnityTouch),
			typeof(ValteRioUnitySpriteAnime),
			typeof(ValteRioUnityTouchState),
			typeof(ValteRioUnityBoolean),
			typeof(ValteRio_TranslateAnimetion),
			typeof(ValteRio_ScaleAnimetion),
			typeof(ValteRio_RotationAnimetion),
			typeof(ValteRio_ColorAnimetion),
			typeof(ValteRioUnityNode),
		};
		
		for(int index=0; index<createCount;index++)
		{
			// Each entry has the form TypeName,ObjectName. For example, ValteRioUnityText,Title
			// creates a ValteRioUnityText object named Title. Entries are numbered from 0 to
			// CreateObjetCount minus 1.
			string[] createData = data.getData(setting + "CreateObjetList/CreateObjet-" + index).Split(',');
			for(int typeIndex=0; typeIndex<createTypes.Length;typeIndex++)
			{
				if(createTypes[typeIndex].Name == createData[0])
				{
					GameObject createObject = GameObjectCreater.createObject(createTypes[typeIndex].Name);
					createObject.name = createData[1];
					objectList.Add(createObject);
					break;
				}
			}
		}
		
		int parentCount = int.Parse(data.getData(setting + "CreateObjetParentList/ParentCount"));
		for(int index=0; index<parentCount;index++)
		{
			// Each entry has the form ChildName,ParentName, and both names must exist in the list.
			// Find returns the first object with a given name, so duplicate names resolve to the
			// earliest one, with the root checked first.
			string[] temp = data.getData(setting + "CreateObjetParentList/Parent" + index).Split(',');
			ValteRioDebugLogSystem.debugLog("temp[0]:" + temp[0] + "  temp[1]:" + temp[1]);
			GameObject child = objectList.Find(delegate(GameObject m)
			{
				return m.name == temp[0];
			});
			GameObject parent = objectList.Find(delegate(GameObject m)
			{
				return m.name == temp[1];
			});
			child.transform.parent = parent.transform;
		}
		
		for(int index=0; index<objectList.Count;index++)
		{
			ValteRioUnityObjectBase temp = objectList[index].GetComponent<ValteRioUnityObjectBase>();
			if(temp == null)
			{
				ValteRioDebugLogSystem.debugLog("no component " + objectList[index].name);
				continue;
			}
			// The offset nests each object's settings by its type and name. For example, a
			// ValteRioUnityText named Title reads
			// ValteRioUnityObjects_Setting/ValteRioUnityText_Setting_Title/pos.x.
			string offset = setting + temp.GetType().Name + "_Setting_" + temp.gameObject.name + "/";
			ValteRioDebugLogSystem.debugLog("-- object xml load " + temp.name + " -- " + offset);
			temp.loadXml(data, offset);
			
			// Switch names are known only after the loadXml call above, and they are matched only
			// against objects built in this call.
			if(temp.getDrawActiveName() != null)
			{
				GameObject drawActiveObject = objectList.Find(delegate(GameObject m)
				{
					return m.name == temp.getDrawActiveName();
				});
				// A name that matches no object leaves the switch null, and the object then always
				// runs or draws. GetComponent can still return null if the named object has no
				// ValteRioUnityBoolean.
				if(drawActiveObject != null)
				{
					temp.drawActive = drawActiveObject.GetComponent<ValteRioUnityBoolean>();
				}
			}
			if(temp.getMainActiveName() != null)
			{
				GameObject mainActiveObject = objectList.Find(delegate(GameObject m)
				{
					return m.name == temp.getMainActiveName();
				});
				if(mainActiveObject != null)
				{
					temp.mainActive = mainActiveObject.GetComponent<ValteRioUnityBoolean>();
				}
			}
		}
		
		// Targets are resolved in a separate pass after every object has been created, named and
		// loaded, so an animation can point at any object in the list regardless of creation
		// order.
		for(int index=0; index<objectList.Count;index++)
		{
			ValteRio_Animetion animetion = objectList[index].GetComponent<ValteRio_Animetion>();
			if(animetion == null)
			{
				ValteRioDebugLogSystem.debugLog("no component " + objectList[index].name);
				continue;
			}
			if(animetion.targetName == null)
			{
				continue;
			}
			GameObject targetObject = objectList.Find(delegate(GameObject m)
			{
				return m.name == animetion.targetName;
			});
			if(targetObject != null)
			{
				animetion.target = targetObject.GetComponent<ValteRioUnityObjectBase>();
			}
		}
	}
	
	
}
	/// <summary>
	/// Base for the objects that update runs. Subclasses override main and draw, while _main and
	/// _draw gate those calls on the optional mainActive and drawActive switches. The fields that
	/// loadXml reads are written back by addBaseXml under the same element names.
	/// </summary>
	public class ValteRioUnityObjectBase :MonoBehaviour{
		public enum LoadType
		{
			NormalArchive,
			UnityResources,
		}
		private bool init_flag = false;
		public ProgramCodeDumpLevel dump_code_mode;
		public LoadType load_type;
		public DrawMode mode;
		/// <summary>
		/// Lower values run earlier in ValteRioUnityObjects.update.
		/// </summary>
		public int priority;
		public ValteRioUnityBoolean drawActive;
		public ValteRioUnityBoolean mainActive;
		
		/// <summary>
		/// Null until loadXml runs. A stored name is only resolved to an ValteRioUnityBoolean by
		/// ValteRioUnityObjects.createToXml.
		/// </summary>
		private string _getMainActiveName = null;
		private string _getDrawActiveName = null;
		public string getMainActiveName()
		{
			
			return _getMainActiveName;
		}
		public string getDrawActiveName()
		{
			
			return _getDrawActiveName;
		}
		
		/// <summary>
		/// A missing switch means always active. Only a linked ValteRioUnityBoolean whose state is
		/// false suppresses drawing.
		/// </summary>
		public bool isActiveDraw()
		{
			if(drawActive == null)
			{
				return true;
			}
			return drawActive.state;
		}
		
		public bool isActiveMain()
		{
			if(mainActive == null)
			{
				return true;
			}
			return mainActive.state;
		}
		
		public void _main()
		{
			if(isActiveMain())
			{
				main();
			}
		}
		public void _draw()
		{
			if(isActiveDraw())
			{
				draw();
			}	
		}
		
		public virtual void main()
		{
		}
		public virtual void draw()
		{
		}
		
		public enum DrawMode
    	{
    		Normal,
    		DepthReverse,
    		NoDepth,
    		ColorAdd,
    	}
		
		/// <summary>
		/// Matches the Resource/ prefix that loadXmlPath adds. UnityResources paths get no prefix.
		/// </summary>
		public string getPath()
		{
			if(load_type == LoadType.NormalArchive)
			{
				return "Resource/";
			}
			
			return string.Empty;
		}
		
		/// <summary>
		/// None and Simple are aliases of Normal, so all three equal 0 and only Details differs. A
		/// value saved as 0 loads back as Normal.
		/// </summary>
		public enum ProgramCodeDumpLevel
		{
			Normal,
			Details,
			None = Normal, Simple = Normal,
		}
		
		public virtual void getSaveString(XmlTextWriter w)
		{

		}
		
		public virtual string getProgramCode_define()
		{
			return string.Empty;
		}
		public virtual string getProgramCode_init()
		{
			return string.Empty;
		}
		
		public virtual string getProgramCode_pc()
		{
			string dump = string.Empty;
			// Emits, for example, Title.root = Panel; when the object has a parent, and an empty
			// string when it has none.
			if(getRootObject () != null)
			{
				dump = this.gameObject.name + ".root = " + getRootObject().name + ";\n";
			}
			return dump;
		}
		
		
		public virtual string getProgramCode_main()
		{
			return string.Empty;
		}
		public virtual string getProgramCode_draw()
		{
			return string.Empty;
		}
		
		public GameObject getRootObject()
	    {
	    	// Returns only the direct parent, not the top of the hierarchy.
	    	if(this.gameObject.transform.parent != null && this.gameObject.transform.parent.gameObject != null)
	    	{
	    		ValteRioDebugLogSystem.debugLog("this object = " + this.gameObject.name + " root object = " + this.gameObject.transform.parent.gameObject.name);
	    		return this.gameObject.transform.parent.gameObject;
	    	}
	    	return null;
	    }
	    
	    public ValteRioUnityObjects getIsValteRioUnityObjects(GameObject obj)
	    {
	    	return (ValteRioUnityObjects)obj.GetComponent<ValteRioUnityObjects>();
	    }
	    
	    public ValteRioUnityObjectBase getIsValteRioUnityObjectBase(GameObject obj)
	    {
	    	return (ValteRioUnityObjectBase)obj.GetComponent<ValteRioUnityObjectBase>();
	    }
	    
	    public string getRootName()
	    {
	    	string returnName = null;
	    	
	    	// Both lookups read the same parent. If it has both components, the
	    	// ValteRioUnityObjectBase name wins because it is assigned last. With no parent,
	    	// null is returned.
	    	if(getRootObject () == null)
	    	{
	    		return null;
	    	}
	    	ValteRioUnityObjects root_force = getIsValteRioUnityObjects(getRootObject ());
	    	ValteRioUnityObjectBase root_Base = getIsValteRioUnityObjectBase(getRootObject ());
	    	
	    	if(root_force != null)
	    	{
	    		returnName = root_force.gameObject.name;
	    	}
	    	if(root_Base != null)
	    	{
	    		returnName = root_Base.gameObject.name;
	    	}
	    	return returnName;
	    }
	    
	    
	    public bool isInit()
	    {
	    	return init_flag;
	    }
		/// <summary>
		/// An override must call base.init; otherwise the flag stays false and update calls init
		/// again on every pass.
		/// </summary>
		public virtual void init()
		{
			init_flag = true;
		}
		
		/// <summary>
		/// Reads back the element names that addBaseXml writes, each prefixed by offset, with the
		/// enums stored as integer values. The switch names are only stored here, and createToXml
		/// turns them into references.
		/// </summary>
		public virtual void loadXml(ValteRioXmlReader.ReadData data, string offset)
		{
			transform.localPosition = new Vector3(float.Parse(data.getData(offset + "pos.x")),
				float.Parse(data.getData(offset + "pos.y")),
				float.Parse(data.getData(offset + "pos.z")));
			
			transform.localScale = new Vector3(float.Parse(data.getData(offset + "scale.x")),
				float.Parse(data.getData(offset + "scale.y")),
				float.Parse(data.getData(offset + "scale.z")));
				
			transform.localEulerAngles = new Vector3(float.Parse(data.getData(offset + "dir.x")),
				float.Parse(data.getData(offset + "dir.y")),
				float.Parse(data.getData(offset + "dir.z")));
				
			load_type = (LoadType)(int.Parse(data.getData(offset + "loadMode")));
			mode = (DrawMode)(int.Parse(data.getData(offset + "drawMode")));
			dump_code_mode = (ProgramCodeDumpLevel)(int.Parse(data.getData(offset + "dumpLevel")));
			
			priority = int.Parse(data.getData(offset + "priority"));
			
			
			
			_getMainActiveName = data.getData(offset + "mainActive");
			_getDrawActiveName = data.getData(offset + "drawActive");
		}
		
		
		public void addBaseXml(XmlTextWriter w)
		{
			w.WriteElementString("pos.x", transform.localPosition.x + "");
			w.WriteElementString("pos.y", transform.localPosition.y + "");
			w.WriteElementString("pos.z", transform.localPosition.z + "");
			
			w.WriteElementString("scale.x", transform.localScale.x + "");
			w.WriteElementString("scale.y", transform.localScale.y + "");
			w.WriteElementString("scale.z", transform.localScale.z + "");
			
			w.WriteElementString("dir.x", transform.eulerAngles.x + "");
			w.WriteElementString("dir.y", transform.eulerAngles.y + "");
			w.WriteElementString("dir.z", transform.eulerAngles.z + "");
			
			w.WriteElementString("loadMode", (int)load_type + "");
			w.WriteElementString("drawMode", (int)mode + "");
			w.WriteElementString("dumpLevel", (int)dump_code_mode + "");
			
			w.WriteElementString("priority", priority + "");
			
			
			// Component.name returns the GameObject's name, which is what createToXml matches when
			// resolving the switch. When there is no switch, the element is left out.
			if(mainActive != null)
			{
				w.WriteElementString("mainActive", mainActive.name);
			}
			
			if(drawActive != null)
			{				
				w.WriteElementString("drawActive", drawActive.name);
			}
			
			
		}
		
		
		public virtual void setColor(float r, float g, float b, float a)
		{
			
		}
		
		public virtual Color getColor()
		{
			return Color.white;
		}
		
		public virtual bool isEnd()
		{
			return true;
		}		
		
		
		/// <summary>
		/// With a switch, this wraps the subclass code in an if on the switch's name and indents
		/// each inner line by one tab. For example, a();\nb(); becomes an if block holding a(); and
		/// b();. Without a switch, the code is returned unwrapped.
		/// </summary>
		public virtual string _getProgramCode_main()
		{
			if(mainActive == null)
			{
				return getProgramCode_main (); 
			}
			return @"if(" + mainActive.name + @" == true )
{
	" + getProgramCode_main ().Replace ("\n","\n\t") + @"
}
";
		}
		
		
		/// <summary>
		/// Wraps the code the same way as _getProgramCode_main, keyed on drawActive instead.
		/// </summary>
		public virtual string _getProgramCode_draw()
		{
			
			if(drawActive == null)
			{
				return getProgramCode_draw (); 
			}
			return @"if(" + drawActive.name + @" == true )
{
	" + getProgramCode_draw ().Replace ("\n","\n\t") + @"
}
";
		}
	}
}
