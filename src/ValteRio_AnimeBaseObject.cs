/*
 * Base for animations applied to a ValteRio_Object. It holds the target, the current time, the
 * per-update step and the end flag, and isEnd reports that flag once a subclass sets it.
 */
using ValteRio;
using ValteRio.Math;

/// <summary>
/// The non-Unity counterpart of ValteRio_Animetion; subclasses drive now_time in update().
/// </summary>
public class ValteRio_AnimeBaseObject
{
    public enum PlayType
    {
        Normal,
        Loop,
        RoundTrip,
        /// <summary>
        /// Once is an alias of Normal, so the two compare equal.
        /// </summary>
        Once = Normal,
    }

    public ValteRio_Object target;
    public float now_time = 0;
    public float speed = 1;
    public bool end = false;
    /// <summary>
    /// The constructor fills playtype from the ValteRio_Animetion enum; type, of this class's own
    /// enum, is not set there and starts as Normal.
    /// </summary>
    public ValteRio_Animetion.PlayType playtype;
    public ValteRio_AnimeBaseObject.PlayType type;


    public ValteRio_AnimeBaseObject(ValteRio_Animetion.PlayType _type, float _speed, ValteRio_Object _target)
    {
        this.playtype = _type;
        this.speed = _speed;
        this.target = _target;
        // A null target is logged but still accepted.
        if (target == null) {
            ValteRioDebugLogSystem.debugLog("null target ValteRio_AnimeBaseObject()");
        }
    }
    
    public virtual void update()
    {
    }
    
    public virtual bool isEnd()
    {
        return end;
    }
}
