/*
 * Holds one bool in the scene and writes it out as a public bool field initialised to its current
 * value; getSaveString and loadXml store it under "state", and bool.Parse reads back the True or
 * False that ToString writes.
 */
using UnityEngine;
using ValteRioUnityObjects;
using System.Xml;

public class ValteRioUnityBoolean :  ValteRioUnityObjectBase
{
	/// <summary>
	/// Emitted as the generated field's initializer and saved in the XML.
	/// </summary>
	public bool state = true;
	
	public ValteRioUnityBoolean()
	{
	}
	
	public override string getProgramCode_define()
	{
		string code = string.Empty;
		
		code += "// bool " + gameObject.name + " の変数定義\n";
		code += "public bool " + gameObject.name + " = " + (state?"true":"false") + ";\n\n";
		return code;
	}
	
	public override void getSaveString( XmlTextWriter w )
	{
		w.WriteStartElement(GetType().Name+"_Setting_"+name);
		
		addBaseXml( w );
		w.WriteElementString("state",state.ToString());

		w.WriteEndElement();
	}
	
	public override void loadXml( ValteRioXmlReader.ReadData data,string offset )
	{
		base.loadXml( data,offset );
		
		state = bool.Parse( data.getData(offset+"state") );
	}
	public override string getProgramCode_pc()
	{
		return string.Empty;
	}
}
