/*
 * Marks a plain transform node: the generated code declares a ValteRio_Object field built from the
 * node's local position, scale and Z angle, and the XML holds only the base class settings.
 */
using UnityEngine;
using ValteRioUnityObjects;
using ValteRio.Math;
using System.Xml;

class ValteRioUnityNode :  ValteRioUnityObjectBase
{
	public ValteRioUnityNode()
	{
	}
	
	private string init_code()
	{
		string code = "";
		
		// Only local position, scale and Z angle are written, matching the ValteRio_Object constructor
		// arguments.
		System.IFormatProvider inv = System.Globalization.CultureInfo.InvariantCulture;
		code = "new ValteRio.Math.Vector3(" + transform.localPosition.x.ToString(inv) + "f," + transform.localPosition.y.ToString(inv) + "f," + transform.localPosition.z.ToString(inv) +
			"f),new ValteRio.Math.Vector3(" + transform.localScale.x.ToString(inv) + "f," + transform.localScale.y.ToString(inv) + "f," + transform.localScale.z.ToString(inv) +
				"f)," + transform.localRotation.eulerAngles.z.ToString(inv) + "f";
		
		return code;
	}
	
	public override void getSaveString( XmlTextWriter w )
	{
		// No node-specific values are saved, so loadXml needs only the base reader.
		w.WriteStartElement(GetType().Name+"_Setting_"+name);
		
		addBaseXml( w );
		
		w.WriteEndElement();
	}
	
	public override void loadXml( ValteRioXmlReader.ReadData data,string offset )
	{
		base.loadXml( data,offset );
	}
	
	public override string getProgramCode_define()
	{
		string code = string.Empty;
		
		code += "// ノード " + gameObject.name + " の初期化\n";
		
		// The field is declared and constructed in one statement, with no dump level check.
		code += "public ValteRio_Object " + gameObject.name + 
			" = new ValteRio_Object( " + init_code() + ");\n\n";
		
		return code;
	}
}
