/*
 * Previews a touch button in the editor through a ValteRioTouchButton and writes matching C#
 * source and XML settings. Each frame, main copies the anchor, offset point, colour and texture
 * name into the button. draw then sets the button's matrix from the world transform and draws it,
 * so edits show once main has run. The animation path, sequence indexes, sound number, size and
 * texture switch reach only the generated constructor call and the XML. The generated main code
 * tests isTouch and isTouchUp on an input variable, which the surrounding generated method must
 * supply.
 */
using UnityEngine;

/// <summary>
/// Scene-editor touch button; it previews through ValteRioTouchButton and emits source for ValteRio_Button.
/// </summary>
public class ValteRioUnityTouch : ValteRioUnityObjects.ValteRioUnityObjectBase
{
    /// <summary>
    /// Sequence indexes for the untouched and touched states. They are emitted and saved but not
    /// used by the preview.
    /// </summary>
    public int noTouchIndex = 0;
    public int onTouchIndex = 0;

    public TextAnchor anchor = TextAnchor.UpperLeft;

    public Vector2 size = new Vector2(64,64);
    /// <summary>
    /// Offset that main copies into the button's base_x and base_y, while Pos is kept at zero.
    /// </summary>
    public Vector2 point = new Vector2(0, 0);

    public Color drawColor = Color.white;

    /// <summary>
    /// Sound number, emitted as a plain integer, so the default prints as -1.
    /// </summary>
    public int seNumber = -1;

    public string anime_path = "nopath";

    /// <summary>
    /// Emitted as true or false, and saved with bool.ToString, which bool.Parse in loadXml reads
    /// back.
    /// </summary>
    public bool enableTexture = true;

    public string texture = "nopath";

    /// <summary>
    /// Preview button, reused across frames. main and draw update its fields.
    /// </summary>
    private ValteRioTouchButton m_button = new ValteRioTouchButton();

    /// <summary>
    /// Argument order must match the ValteRio_Button constructor. The paths are inserted between quotes
    /// unescaped.
    /// </summary>
    private string init_code()
    {
        // Invariant formatting keeps periods as decimal separators in the emitted float literals.
        System.IFormatProvider inv = System.Globalization.CultureInfo.InvariantCulture;
        return "new ValteRio.Math.Vector3(" + transform.localPosition.x.ToString(inv) + "f," + transform.localPosition.y.ToString(inv) + "f," + transform.localPosition.z.ToString(inv) + "f)," + 
                      "new ValteRio.Math.Vector3(" + transform.localScale.x.ToString(inv) + "f," + transform.localScale.y.ToString(inv) + "f," + transform.localScale.z.ToString(inv) + "f)," + 
                      transform.localRotation.eulerAngles.z.ToString(inv) + "f," +
                      "new UnityEngine.Vector2(" + size.x.ToString(inv) + "f," + size.y.ToString(inv) + "f)," + 
                      "new UnityEngine.Vector2(" + point.x.ToString(inv) + "f," + point.y.ToString(inv) + "f)," + 
                      seNumber + ",\""+anime_path+"\"," + 
                      noTouchIndex + "," + onTouchIndex + "," + (enableTexture?"true":"false") + "," +
                      "new UnityEngine.Color(" + drawColor.r.ToString(inv) + "f," + drawColor.g.ToString(inv) + "f," + drawColor.b.ToString(inv) + "f," + drawColor.a.ToString(inv) + "f),\""+texture+"\"";
    }

    public override string getProgramCode_define()
    {
        // Details emits a bare field for getProgramCode_init to assign. Every other level, not
        // only Simple, emits the field with its initializer.
        if (dump_code_mode == ProgramCodeDumpLevel.Details)
        {
            string def = "// ボタン " + gameObject.name + " の変数定義\n";
            def += "public ValteRio_Button " + gameObject.name + ";\n\n";
            return def;
        }
        string ret = "// ボタン " + gameObject.name + " の変数定義\n";
        ret += "public ValteRio_Button " + gameObject.name + " = new ValteRio_Button(" + init_code() + ");\n\n";
        return ret;
    }

    public override string getProgramCode_init()
    {
        // Only Details emits construction here, pairing with the bare field.
        if (dump_code_mode == ProgramCodeDumpLevel.Details)
        {
            string ret = "// ボタン " + gameObject.name + " の初期化\n";
            ret += gameObject.name + " = new ValteRio_Button(" + init_code() + ");\n\n";
            return ret;
        }
        return string.Empty;
    }

    public override string getProgramCode_main()
    {
        string ret = "// ボタン " + gameObject.name + " の動作\n";
        // The emitted checks pass input, so the generated main must have a variable of that name
        // in scope. Their bodies are left empty.
        ret += "// 触れているかどうか\n"  +"if( " + gameObject.name + ".isTouch(input) == true ){ }\n\n";
        ret += "// ボタンが押されたかどうか\n" +"if( " + gameObject.name + ".isTouchUp(input) == true ){ }\n\n";
        // The base class's main code is appended after the button checks.
        return ret + base.getProgramCode_main();
    }

    public override string getProgramCode_draw()
    {
        string ret = "// ボタン " + gameObject.name + " の描画\n" + gameObject.name + ".draw();\n\n";
        return ret;
    }

    public override void main()
    {
        // point becomes the button's base position and Pos is zeroed, so placement comes from
        // point and from the matrix set in draw.
        m_button.base_x = point.x;
        m_button.base_y = point.y;
        m_button.Pos.x = 0;
        m_button.Pos.y = 0;
        m_button.m_anchor = anchor;
        m_button.ImageColor = drawColor;
        m_button.TextureName = texture;
        // Text drawing is switched off for the preview.
        m_button.EnableText = false;
    }

    public override void draw()
    {
        // Scale, then Z rotation, then world translation: the same matrix order as the sprite
        // animation preview.
        m_button.m_mat = ValteRio.Math.Matrix44.createScale(ValteRio.Math.Common.UnityToValteRioVal(transform.lossyScale)) * ValteRio.Math.Matrix44.createRotationZDeg(transform.eulerAngles.z) * ValteRio.Math.Matrix44.createTranslate(ValteRio.Math.Common.UnityToValteRioVal(transform.position));
        m_button.draw();
    }

    public override void getSaveString(System.Xml.XmlTextWriter w)
    {
        // 親タグ
        w.WriteStartElement(GetType().Name + "_Setting_" + name);

        addBaseXml(w);

        w.WriteElementString ("texture",texture);
        w.WriteElementString ("animepath",anime_path);
        // Numbers use the current culture's format, matching float.Parse in loadXml.
        w.WriteElementString ("drawColor.r",drawColor.r.ToString());
        w.WriteElementString ("drawColor.g",drawColor.g.ToString());
        w.WriteElementString ("drawColor.b",drawColor.b.ToString());
        w.WriteElementString ("drawColor.a",drawColor.a.ToString());
        w.WriteElementString ("size.x",size.x.ToString());
        w.WriteElementString ("size.y",size.y.ToString());
        w.WriteElementString ("point.x",point.x.ToString());
        w.WriteElementString ("point.y",point.y.ToString());
        w.WriteElementString ("se",seNumber.ToString());
        w.WriteElementString ("noTouchIndex",noTouchIndex.ToString());
        w.WriteElementString ("onTouchIndex",onTouchIndex.ToString());
        w.WriteElementString ("enableTexture",enableTexture.ToString());
        // The anchor is stored as its integer enum value, as ValteRioUnityText stores its own.
        w.WriteElementString ("anchor",((int)anchor).ToString());

        w.WriteEndElement();
    }

    public override void loadXml(ValteRioXmlReader.ReadData data, string offset)
    {
        base.loadXml(data, offset);
        texture = data.getData(offset + "texture");
        anime_path = data.getData(offset + "animepath");
        drawColor.r = float.Parse(data.getData(offset + "drawColor.r"));
        drawColor.g = float.Parse(data.getData(offset + "drawColor.g"));
        drawColor.b = float.Parse(data.getData(offset + "drawColor.b"));
        drawColor.a = float.Parse(data.getData(offset + "drawColor.a"));
        size.x = float.Parse(data.getData(offset + "size.x"));
        size.y = float.Parse(data.getData(offset + "size.y"));
        point.x = float.Parse(data.getData(offset + "point.x"));
        point.y = float.Parse(data.getData(offset + "point.y"));
        seNumber = int.Parse(data.getData(offset + "se"));
        noTouchIndex = int.Parse(data.getData(offset + "noTouchIndex"));
        onTouchIndex = int.Parse(data.getData(offset + "onTouchIndex"));
        enableTexture = bool.Parse(data.getData(offset + "enableTexture"));
        // Files saved before the anchor was written have none and keep the upper-left default.
        if (data.getData(offset + "anchor") != null)
            anchor = (TextAnchor)int.Parse(data.getData(offset + "anchor"));
    }
}
