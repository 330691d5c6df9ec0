/// <summary>
/// Groups an error/success result enum with generic value and completion callback delegates.
/// </summary>
public class NetworkCommon {
    public enum STATE {
        ERROR,
        SUCCESS,
    }
    public delegate void SetCallback<T>(T val);
    public delegate void EndCallback(STATE state);
}
