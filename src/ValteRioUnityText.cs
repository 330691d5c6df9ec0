/*
 * Draws a text label in the editor through ValteRio2DManager.drawText and writes matching C#
 * source and XML settings. draw takes the world position and scales the font size by the world
 * scale. It handles depth per mode in the same way as the sprite animation component. The
 * generated code instead uses the local position, rotation and scale together with the unscaled
 * size. getSaveString and loadXml write and read the same keys, and the anchor is stored as its
 * enum integer.
 */
using UnityEngine;

/// <summary>
/// Scene-editor text label; it previews through ValteRio2DManager.drawText and emits source for
/// ValteRio_TextObject or one of its depth variants.
/// </summary>
public class ValteRioUnityText : ValteRioUnityObjects.ValteRioUnityObjectBase
{
	/// <summary>
	/// Label text, drawn as is and saved under the key text.
	/// </summary>
	public string text = "text";

    public Color color = Color.white;

    /// <summary>
    /// Font size in x and y. draw scales each by the world scale, while the generated code and the
    /// XML keep the raw values, the XML under fontsizex and fontsizey.
    /// </summary>
    public Vector2 size = new Vector2(10, 10);

    /// <summary>
    /// Anchor passed to drawText. The generated code names the enum member, and the XML stores its
    /// integer.
    /// </summary>
    public TextAnchor anchor = TextAnchor.UpperLeft;

    public override void draw()
    {
        if (mode == DrawMode.Normal)
        {
            // The int cast applies to size only, before the scale: size.x 10.7 with scale 2 gives
            // 10 * 2 = 20.
            ValteRio2DManager.drawText(text, transform.position.x, transform.position.y, transform.position.z, color, (int)size.x * transform.lossyScale.x, (int)size.y * transform.lossyScale.y, anchor);
        }
        else if (mode == DrawMode.DepthReverse)
        {
            // prev restores the manager's reverse setting after the draw, so later objects keep
            // their own.
            bool prev = ValteRio2DManager.getDepthReverse();
            ValteRio2DManager.setDepthReverse(true);
            ValteRio2DManager.drawText(text, transform.position.x, transform.position.y, transform.position.z, color, (int)size.x * transform.lossyScale.x, (int)size.y * transform.lossyScale.y, anchor);
            ValteRio2DManager.setDepthReverse(prev);
        }
        else if (mode == DrawMode.NoDepth)
        {
            // The depth switch is restored afterwards in the same way, so only this label is drawn
            // with depth off.
            bool prev = ValteRio2DManager.getDepthEnable();
            ValteRio2DManager.setDepthEnable(false);
            ValteRio2DManager.drawText(text, transform.position.x, transform.position.y, transform.position.z, color, (int)size.x * transform.lossyScale.x, (int)size.y * transform.lossyScale.y, anchor);
            ValteRio2DManager.setDepthEnable(prev);
        }

        base.draw();
    }

    public override void setColor(float r, float g, float b, float a)
    {
        color.r = r;
        color.g = g;
        color.b = b;
        color.a = a;
    }

    /// <summary>
    /// Argument order follows the ValteRio_TextObject constructor. text is inserted between quotes
    /// unescaped, so a quote or backslash in it breaks the generated source.
    /// </summary>
    private string init_code()
    {
        // Invariant formatting keeps periods as decimal separators in the emitted float literals.
        System.IFormatProvider inv = System.Globalization.CultureInfo.InvariantCulture;
        return "new ValteRio.Math.Vector3(" + transform.localPosition.x.ToString(inv) + "f," + transform.localPosition.y.ToString(inv) + "f," + transform.localPosition.z.ToString(inv) + "f)," + 
                      "new ValteRio.Math.Vector3(" + transform.localScale.x.ToString(inv) + "f," + transform.localScale.y.ToString(inv) + "f," + transform.localScale.z.ToString(inv) + "f)," + 
                      transform.localRotation.eulerAngles.z.ToString(inv) + "f,\""+text+"\"," +
                      "new UnityEngine.Color(" + color.r.ToString(inv) + "f," + color.g.ToString(inv) + "f," + color.b.ToString(inv) + "f," + color.a.ToString(inv) + "f)," +  
                      "new UnityEngine.Vector2(" + size.x.ToString(inv) + "f," + size.y.ToString(inv) + "f),UnityEngine.TextAnchor." +anchor.ToString();
    }

    public override void getSaveString(System.Xml.XmlTextWriter w)
    {
        // 親タグ
        w.WriteStartElement(GetType().Name + "_Setting_" + name);

        addBaseXml(w);

        w.WriteElementString ("text",text);
        // Numbers use the current culture's format, the same format float.Parse reads in loadXml.
        w.WriteElementString ("color.r",color.r.ToString());
        w.WriteElementString ("color.g",color.g.ToString());
        w.WriteElementString ("color.b",color.b.ToString());
        w.WriteElementString ("color.a",color.a.ToString());
        w.WriteElementString ("fontsizex",size.x.ToString());
        w.WriteElementString ("fontsizey",size.y.ToString());
        // The anchor is stored as an integer, which loadXml casts back to TextAnchor.
        w.WriteElementString ("anchor",((int)anchor).ToString());

        w.WriteEndElement();
    }

    public override void loadXml(ValteRioXmlReader.ReadData data, string offset)
    {
        // No follow-up step is needed after loading, because draw reads these fields directly each
        // frame.
        base.loadXml(data, offset);

        text = data.getData(offset + "text");
        color.r = float.Parse(data.getData(offset + "color.r"));
        color.g = float.Parse(data.getData(offset + "color.g"));
        color.b = float.Parse(data.getData(offset + "color.b"));
        color.a = float.Parse(data.getData(offset + "color.a"));
        size.x = float.Parse(data.getData(offset + "fontsizex"));
        size.y = float.Parse(data.getData(offset + "fontsizey"));
        anchor = (TextAnchor)int.Parse(data.getData(offset + "anchor"));
    }

    public override string getProgramCode_define()
    {
        string ret = string.Empty;
        // Simple emits the field with its initializer. Details emits a bare field that
        // getProgramCode_init assigns. Other levels give an empty string.
        if (dump_code_mode == ProgramCodeDumpLevel.Simple)
        {
            if (mode == DrawMode.Normal)
            {
                ret += "// 文字描画 " + gameObject.name + " の変数定義\n";
                ret += "public ValteRio_TextObject " + gameObject.name + " = new ValteRio_TextObject( " + init_code() + ");\n\n";
            }
            else if (mode == DrawMode.DepthReverse)
            {
                ret += "// デプス反転文字描画 " + gameObject.name + " の変数定義\n";
                ret += "public ValteRio_ReTextObject " + gameObject.name + " = new ValteRio_ReTextObject( " + init_code() + ");\n\n";
            }
            else if (mode == DrawMode.NoDepth)
            {
                ret += "// デプス無視文字描画 " + gameObject.name + " の変数定義\n";
                ret += "public ValteRio_NoDepthTextObject " + gameObject.name + " = new ValteRio_NoDepthTextObject( " + init_code() + ");\n\n";
            }
        }
        else if (dump_code_mode == ProgramCodeDumpLevel.Details)
        {
            if (mode == DrawMode.Normal)
            {
                ret += "// 文字描画 " + gameObject.name + " の変数定義\n";
                ret += "public ValteRio_TextObject " + gameObject.name + ";\n\n";
            }
            else if (mode == DrawMode.DepthReverse)
            {
                ret += "// デプス反転文字描画 " + gameObject.name + " の変数定義\n";
                ret += "public ValteRio_ReTextObject " + gameObject.name + ";\n\n";
            }
            else if (mode == DrawMode.NoDepth)
            {
                ret += "// デプス無視文字描画 " + gameObject.name + " の変数定義\n";
                ret += "public ValteRio_NoDepthTextObject " + gameObject.name + ";\n\n";
            }
        }
        return ret;
    }

    public override string getProgramCode_init()
    {
        string ret = string.Empty;
        // Only Details emits construction, pairing with the bare field from getProgramCode_define.
        if (dump_code_mode == ProgramCodeDumpLevel.Details)
        {
            if (mode == DrawMode.Normal)
            {
                ret += "// 文字描画 " + gameObject.name + " の初期化\n";
                ret += gameObject.name + " = new ValteRio_TextObject( " + init_code() + ");\n\n";
            }
            else if (mode == DrawMode.DepthReverse)
            {
                ret += "// デプス反転文字描画 " + gameObject.name + " の初期化\n";
                ret += gameObject.name + " = new ValteRio_ReTextObject( " + init_code() + ");\n\n";
            }
            else if (mode == DrawMode.NoDepth)
            {
                ret += "// デプス無視文字描画 " + gameObject.name + " の初期化\n";
                ret += gameObject.name + " = new ValteRio_NoDepthTextObject( " + init_code() + ");\n\n";
            }
        }
        return ret;
    }

    public override string getProgramCode_draw()
    {
        // The code is only a heading per mode and a draw call; the depth handling comes from the
        // emitted object class.
        string ret = string.Empty;
        if (mode == DrawMode.Normal)
        {
            ret += "// 文字描画 " + gameObject.name + " の描画\n";
        }
        else if (mode == DrawMode.DepthReverse)
        {
            ret += "// デプス反転文字描画 " + gameObject.name + " の描画\n";
        }
        else if (mode == DrawMode.NoDepth)
        {
            ret += "// デプス無視文字描画 " + gameObject.name + " の描画\n";
        }
        ret += gameObject.name + ".draw();\n";
        return ret;
    }
}
