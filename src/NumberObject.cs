/// <summary>
/// 数字の表示. MainWindow が持つだけで、どこからも呼ばれない
/// </summary>
public class NumberObject
{
}
