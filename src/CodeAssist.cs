/// <summary>
/// Calls GetType on a value of any type and discards the result.
/// </summary>
public static class CodeAssist
{
    public static void unused<T>(T v)
    {
        v.GetType();
    }
}
