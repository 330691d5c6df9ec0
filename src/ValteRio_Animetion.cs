/*
 * Base for animation components on Unity objects. It keeps the playback state that subclasses
 * advance and emits no generated code of its own. It reads and writes speed, play type and target
 * name as XML. loadXml keeps only the target's name, while saveXml reads the assigned target's
 * name, so target must be set before saving.
 */
using UnityEngine;
using System.Xml;
using ValteRio;
using ValteRio.Math;
using ValteRioUnityObjects;


public class ValteRio_Animetion : ValteRioUnityObjectBase
{
    public enum PlayType
    {
        Normal,
        Loop,
        RoundTrip,
        Once = Normal,
        /// <summary>
        /// Revers shares Loop's value, so the two cannot be told apart once stored as an int.
        /// </summary>
        Revers = Loop,   // TransAnimeObject の mode 1（逆再生）
    }

    /// <summary>
    /// Values of the int mode of the animation objects: 0 plays toward the last key, 1 back to the first.
    /// QuestSelectObject plays FORWARD to slide out and BACKWARD to slide back in.
    /// </summary>
    public static class PlayMode
    {
        public const int FORWARD = 1;
        public const int BACKWARD = 0;
    }

    public ValteRioUnityObjectBase target;
    public float now_time = 0;
    public float speed = 1;
    public bool end = false;
    /// <summary>
    /// ValteRio_ColorAnimetion.main returns early while this is false.
    /// </summary>
    public bool active = true;
    public PlayType type;

    public string targetName = string.Empty;

    public override bool isEnd()
    {
        return end;
    }

    public override string getProgramCode_define()
    {
        return string.Empty;
    }
    public override string getProgramCode_pc()
    {
        return string.Empty;
    }
    /// <summary>
    /// Returns the direct parent, not the topmost ancestor, and logs both names; returns null when
    /// there is no parent.
    /// </summary>
    public GameObject getRootObject() {

        if (gameObject.transform.parent != null && gameObject.transform.parent.gameObject != null)
        {
            ValteRioDebugLogSystem.debugLog("this object = " + gameObject.name + " root object = " + gameObject.transform.parent.gameObject.name);
            return gameObject.transform.parent.gameObject;
        }
        return null;
    }
    public override void loadXml(ValteRioXmlReader.ReadData data, string offset)
    {
        // speed is parsed with the current culture, matching the culture-dependent ToString in
        // saveXml.
        this.speed = float.Parse( data.getData(offset + "speed"));
        // PlayType is stored as its integer value, so Once and Normal, and Revers and Loop, read
        // back as the same member.
        this.type = (PlayType)(int.Parse(data.getData( offset + "PlayType")));
        this.targetName = data.getData(offset + "TargetName");
    }

    public virtual void saveXml(XmlTextWriter w)
    {
        w.WriteElementString( "speed",this.speed.ToString());
        w.WriteElementString( "PlayType", ((int)this.type).ToString());
        w.WriteElementString("TargetName", this.target.name);
    }
}
