/*
 * Unity-side counterpart of ValteRio_DepthClear. When drawn it clears depth over a fixed rectangle
 * before the base drawing. It also emits C# source that recreates the object from this transform;
 * init_code supplies the constructor arguments that both the definition and the initialisation
 * text reuse. Saving writes only the base XML inside a per-object element, and loading defers to
 * the base.
 */
using System;
using System.Xml;
using UnityEngine;
using ValteRio;
using ValteRio.Math;
using static ValteRioXmlReader;

public class ValteRioDepthClear : ValteRioUnityObjects.ValteRioUnityObjectBase
{
    public override void draw()
    {
        // ValteRio_DepthClear.draw uses the same rectangle and value, so the generated object
        // clears the same area.
        ValteRio2DManager.clearDepth(0, 0, 720, 480, 100);
        base.draw();
    }

    string init_code()
    {
        // The invariant culture keeps the decimal point a dot under any locale; a position of
        // (1.5, 2, 0) becomes "new ValteRio.Math.Vector3(1.5f,2f,0f)".
        IFormatProvider inv = System.Globalization.CultureInfo.InvariantCulture;
        // Only the z Euler angle is emitted, matching the single float direction parameter of the
        // ValteRio_DepthClear constructor.
        return
            "new ValteRio.Math.Vector3(" +    transform.localPosition.x.ToString(inv) + "f," + transform.localPosition.y.ToString(inv) + "f," + transform.localPosition.z.ToString(inv) + "f)," +
            "new ValteRio.Math.Vector3(" +    transform.localScale.x.ToString(inv) + "f," + transform.localScale.y.ToString(inv) + "f," + transform.localScale.z.ToString(inv) + "f)," +
            transform.localRotation.eulerAngles.z.ToString(inv) + "f";
    }

    public override string getProgramCode_define()
    {
        string data = string.Empty;
        data += "// デプスクリア描画 " + this.gameObject.name + " の変数定義\n";

        // The game object's name becomes the generated field name, so it has to be a valid C#
        // identifier.
        data += "public ValteRio_DepthClear " + this.gameObject.name + " = new ValteRio_DepthClear( " +
            init_code() +
            ");\n\n";

        return data;
    }

    public override string getProgramCode_init()
    {
        string data = string.Empty;
        data += "// Sprite描画 " + this.gameObject.name + " の初期化\n";

        data += this.gameObject.name + " = new ValteRio_DepthClear(" +
            init_code() + ");\n\n";

        return data;
    }

    public override string getProgramCode_draw()
    {
        string data = string.Empty;
        data += "// デプスクリア描画 " + this.gameObject.name + " の描画\n";
        data += this.gameObject.name + ".draw();\n";
        return data;
    }

    public override void getSaveString(XmlTextWriter w)
    {
        // The element name joins the class and object name, e.g. ValteRioDepthClear_Setting_Clear1
        // for an object named Clear1.
        w.WriteStartElement(GetType().Name + "_Setting_" + name);
        this.addBaseXml(w);
        w.WriteEndElement();
    }

    public override void loadXml(ValteRioXmlReader.ReadData data, string offset)
    {
        base.loadXml(data, offset);
    }
}
