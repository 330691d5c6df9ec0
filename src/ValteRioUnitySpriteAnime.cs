/*
 * Keeps a SpriteAnimeObject in step with the inspector fields so the editor can preview the
 * animation, and writes matching C# source and XML settings. init loads the file and selects the
 * sequence. Each main call reloads the file when load is set, follows any change of index and
 * speed, advances the animation and copies the sequence count into anime_num. draw builds a world
 * matrix from the transform and, depending on mode, switches the depth state of ValteRio2DManager
 * around the draw. loadXml sets load and runs main, so a newly read path is loaded at once.
 */
using UnityEngine;

/// <summary>
/// Scene-editor component for a sprite animation; it previews through SpriteAnimeObject and emits
/// source for ValteRio_AnimeObject or one of its depth variants, chosen by mode.
/// </summary>
public class ValteRioUnitySpriteAnime : ValteRioUnityObjects.ValteRioUnityObjectBase
{
	/// <summary>
	/// Sequence to play. main re-selects it whenever the animation's current sequence differs, and
	/// it is cast to short when passed to ChangeSeq.
	/// </summary>
	public int index = 0;
    /// <summary>
    /// Animation file path. It is used as is for Unity resources and behind the "Resource/" prefix
    /// otherwise, and it is written unescaped between quotes in the generated source.
    /// </summary>
    public string path = string.Empty;
    public float speed = 1.0f;

    /// <summary>
    /// Number of sequences in the loaded animation. Each main call refreshes it from GetNumSeq; it
    /// is neither saved nor emitted.
    /// </summary>
    public int anime_num = 0;
    /// <summary>
    /// Request flag: when it is true, the next main call reloads the file from path and clears it.
    /// loadXml sets it.
    /// </summary>
    public bool load = false;

    /// <summary>
    /// Preview animation, created with the component and reloaded in place rather than replaced.
    /// </summary>
    private SpriteAnimeObject m_anim = new SpriteAnimeObject();
    /// <summary>
    /// Tint set through setColor and loadXml. It goes into the generated constructor call and the
    /// XML.
    /// </summary>
    private Color color = Color.white;

    public override bool isEnd()
    {
        return m_anim.isEnd();
    }

    public override void init()
    {
        ValteRioDebugLogSystem.debugLog("Resource/" + path);
        // The load type picks the loader: UnityResources reads path as a Unity resource, and any
        // other type reads the file under Resource/.
        if (load_type == ValteRioUnityObjects.ValteRioUnityObjectBase.LoadType.UnityResources)
        {
            m_anim.LoadFromFileResouce(path);
        }
        else
        {
            m_anim.LoadFromFile("Resource/"+path);
        }
        // Sequence and speed are set after loading, and one Update runs before base.init, the same
        // steps main takes on a reload.
        m_anim.ChangeSeq((short)index);
        m_anim.m_speed = speed;
        m_anim.Update();

        base.init();
    }

    public override void setColor(float r,float g,float b,float a)
    {
        color.r = r;
        color.g = g;
        color.b = b;
        color.a = a;
    }

    public override void main()
    {
        // Reload requested by loadXml or the inspector. The flag is cleared first, so the reload
        // runs once per request.
        if (load)
        {
            load = false;

            if (load_type == ValteRioUnityObjects.ValteRioUnityObjectBase.LoadType.UnityResources)
            {
                m_anim.LoadFromFileResouce(path);
            }
            else
            {
                m_anim.LoadFromFile("Resource/" + path);
            }
            m_anim.ChangeSeq((short)index);
            m_anim.m_speed = speed;
            m_anim.Update();
        }

        // ChangeSeq is called only when the index differs, so a steady index does not select the
        // sequence afresh every frame.
        if (m_anim.GetSeqIndex() != index)
        {
            m_anim.ChangeSeq((short)index);
        }

        // Speed is copied every frame, so an inspector edit takes effect without a reload.
        m_anim.m_speed = speed;
        m_anim.Update();

        anime_num = m_anim.GetNumSeq();

        base.main();
    }

    public override void draw()
    {
        // Every mode draws with scale, then Z rotation, then translation, all from the world
        // transform converted by UnityToValteRioVal. The two depth modes set a flag on
        // ValteRio2DManager around the draw and then restore its earlier value, so later objects
        // are unaffected.
        if (mode == DrawMode.Normal)
        {
            m_anim.Draw(ValteRio.Math.Matrix44.createScale(ValteRio.Math.Common.UnityToValteRioVal(transform.lossyScale)) * ValteRio.Math.Matrix44.createRotationZDeg(transform.eulerAngles.z) * ValteRio.Math.Matrix44.createTranslate(ValteRio.Math.Common.UnityToValteRioVal(transform.position)));
        }
        else if (mode == DrawMode.DepthReverse)
        {
            bool prev_depth = ValteRio2DManager.getDepthReverse();
            ValteRio2DManager.setDepthReverse(true);
            m_anim.Draw(ValteRio.Math.Matrix44.createScale(ValteRio.Math.Common.UnityToValteRioVal(transform.lossyScale)) * ValteRio.Math.Matrix44.createRotationZDeg(transform.eulerAngles.z) * ValteRio.Math.Matrix44.createTranslate(ValteRio.Math.Common.UnityToValteRioVal(transform.position)));
            ValteRio2DManager.setDepthReverse(prev_depth);
        }
        else if (mode == DrawMode.NoDepth)
        {
            bool prev_depth = ValteRio2DManager.getDepthEnable();
            ValteRio2DManager.setDepthEnable(false);
            m_anim.Draw(ValteRio.Math.Matrix44.createScale(ValteRio.Math.Common.UnityToValteRioVal(transform.lossyScale)) * ValteRio.Math.Matrix44.createRotationZDeg(transform.eulerAngles.z) * ValteRio.Math.Matrix44.createTranslate(ValteRio.Math.Common.UnityToValteRioVal(transform.position)));
            ValteRio2DManager.setDepthEnable(prev_depth);
        }

        base.draw();
    }

    /// <summary>
    /// Builds the constructor arguments in ValteRio_AnimeObject's parameter order: position, scale, Z
    /// angle, path, color, index, speed, load flag. Local transform values are used, unlike draw(),
    /// which uses world values.
    /// </summary>
    private string init_code()
    {
        // Invariant formatting keeps the decimal point a period, so 1.5 prints as 1.5f in the
        // source even where the local format would write 1,5.
        System.IFormatProvider inv = System.Globalization.CultureInfo.InvariantCulture;
        // The last argument becomes the constructor's type flag: true whenever load_type equals
        // its enum default, false otherwise.
        return "new ValteRio.Math.Vector3(" + transform.localPosition.x.ToString(inv) + "f," + transform.localPosition.y.ToString(inv) + "f," + transform.localPosition.z.ToString(inv) + "f)," +
               "new ValteRio.Math.Vector3(" + transform.localScale.x.ToString(inv) + "f," + transform.localScale.y.ToString(inv) + "f," + transform.localScale.z.ToString(inv) + "f)," +
               transform.localRotation.eulerAngles.z.ToString(inv) + "f,\"" + path + "\"," +
               "new UnityEngine.Color(" + color.r.ToString(inv) + "f," + color.g.ToString(inv) + "f," + color.b.ToString(inv) + "f," + color.a.ToString(inv) + "f)," +
               index + "," + speed.ToString(inv) + "f," + (load_type == default(LoadType)?"true":"false");
    }

    public override string getProgramCode_define()
    {
        string ret = string.Empty;
        // Simple emits one field with its initializer. Details emits a bare field and leaves
        // construction to getProgramCode_init. Any other level yields an empty string.
        if (dump_code_mode == ProgramCodeDumpLevel.Simple)
        {
            // The emitted class follows mode, so the generated object uses the same depth handling
            // as this preview.
            if (mode == DrawMode.Normal)
            {
                ret += "// スプライトアニメ描画 " + gameObject.name + " の変数定義\n";
                ret += "public ValteRio_AnimeObject " + gameObject.name + " = new ValteRio_AnimeObject( " + init_code() + ");\n\n";
            }
            else if (mode == DrawMode.DepthReverse)
            {
                ret += "// デプス反転スプライトアニメ描画 " + gameObject.name + " の変数定義\n";
                ret += "public ValteRio_ReAnimeObject " + gameObject.name + " = new ValteRio_ReAnimeObject( " + init_code() + ");\n\n";
            }
            else if (mode == DrawMode.NoDepth)
            {
                ret += "// デプス無視スプライトアニメ描画 " + gameObject.name + " の変数定義\n";
                ret += "public ValteRio_NoDepthAnimeObject " + gameObject.name + " = new ValteRio_NoDepthAnimeObject( " + init_code() + ");\n\n";
            }
        }
        else if (dump_code_mode == ProgramCodeDumpLevel.Details)
        {
            if (mode == DrawMode.Normal)
            {
                ret += "// スプライトアニメ描画 " + gameObject.name + " の変数定義\n";
                ret += "public ValteRio_AnimeObject " + gameObject.name + ";\n\n";
            }
            else if (mode == DrawMode.DepthReverse)
            {
                ret += "// デプス反転スプライトアニメ描画 " + gameObject.name + " の変数定義\n";
                ret += "public ValteRio_ReAnimeObject " + gameObject.name + ";\n\n";
            }
            else if (mode == DrawMode.NoDepth)
            {
                ret += "// デプス無視スプライトアニメ描画 " + gameObject.name + " の変数定義\n";
                ret += "public ValteRio_NoDepthAnimeObject " + gameObject.name + ";\n\n";
            }
        }
        return ret;
    }

    public override string getProgramCode_init()
    {
        string ret = string.Empty;
        // Only Details produces init code, pairing with the bare field from getProgramCode_define.
        if (dump_code_mode == ProgramCodeDumpLevel.Details)
        {
            if (mode == DrawMode.Normal)
            {
                ret += "// スプライトアニメ描画 " + gameObject.name + " の初期化\n";
                ret += gameObject.name + " = new ValteRio_AnimeObject( " + init_code() + ");\n\n";
            }
            else if (mode == DrawMode.DepthReverse)
            {
                ret += "// デプス反転スプライトアニメ描画 " + gameObject.name + " の初期化\n";
                ret += gameObject.name + " = new ValteRio_ReAnimeObject( " + init_code() + ");\n\n";
            }
            else if (mode == DrawMode.NoDepth)
            {
                ret += "// デプス無視スプライトアニメ描画 " + gameObject.name + " の初期化\n";
                ret += gameObject.name + " = new ValteRio_NoDepthAnimeObject( " + init_code() + ");\n\n";
            }
        }
        return ret;
    }

    public override string getProgramCode_main()
    {
        string ret = string.Empty;
        if (mode == DrawMode.Normal)
        {
            ret += "// スプライトアニメ描画 " + gameObject.name + " の動作\n";
        }
        else if (mode == DrawMode.DepthReverse)
        {
            ret += "// デプス反転スプライトアニメ描画 " + gameObject.name + " の動作\n";
        }
        else if (mode == DrawMode.NoDepth)
        {
            ret += "// デプス無視スプライトアニメ描画 " + gameObject.name + " の動作\n";
        }
        // The generated call passes null input; ValteRio_AnimeObject.main ignores its input.
        ret += gameObject.name + ".main(null);\n";
        return ret;
    }

    public override string getProgramCode_draw()
    {
        string ret = string.Empty;
        if (mode == DrawMode.Normal)
        {
            ret += "// スプライトアニメ描画 " + gameObject.name + " の描画\n";
        }
        else if (mode == DrawMode.DepthReverse)
        {
            ret += "// デプス反転スプライトアニメ描画 " + gameObject.name + " の描画\n";
        }
        else if (mode == DrawMode.NoDepth)
        {
            ret += "// デプス無視スプライトアニメ描画 " + gameObject.name + " の描画\n";
        }
        // The draw call is emitted even when mode matches none of the three cases; then no heading
        // precedes it.
        ret += gameObject.name + ".draw();\n";
        return ret;
    }

    public override void getSaveString(System.Xml.XmlTextWriter w)
    {
        // 親タグ
        w.WriteStartElement(GetType().Name + "_Setting_" + name);

        // Base settings come first, inside the same element, which is named from the type and the
        // object name.
        addBaseXml(w);

        w.WriteElementString ("path",path);
        // Numbers are written with the current culture's format, the same format float.Parse uses
        // in loadXml.
        w.WriteElementString ("color.r",color.r.ToString());
        w.WriteElementString ("color.g",color.g.ToString());
        w.WriteElementString ("color.b",color.b.ToString());
        w.WriteElementString ("color.a",color.a.ToString());
        w.WriteElementString ("index",index.ToString());
        w.WriteElementString ("speed",speed.ToString());

        w.WriteEndElement();
    }

    public override void loadXml(ValteRioXmlReader.ReadData data, string offset)
    {
        base.loadXml(data, offset);

        // Keys are read under offset and parsed without a check, so a malformed value makes
        // float.Parse or int.Parse throw.
        path = data.getData(offset + "path");
        color.r = float.Parse(data.getData(offset + "color.r"));
        color.g = float.Parse(data.getData(offset + "color.g"));
        color.b = float.Parse(data.getData(offset + "color.b"));
        color.a = float.Parse(data.getData(offset + "color.a"));
        index = int.Parse(data.getData(offset + "index"));
        speed = float.Parse(data.getData(offset + "speed"));
        // Setting load and calling main reloads the animation from the new path, reselects index
        // and refreshes anime_num straight away.
        load = true;
        main();
    }
}
