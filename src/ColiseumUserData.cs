/// <summary>
/// Plain data holder; every field keeps its initializer or default until a caller assigns it.
/// </summary>
public class ColiseumUserData  {
	public short m_class;
	public int m_param;
	public int m_unit_id;
	public int m_char_id;
	public int m_num;
	public int user_id;
	public string m_name=string.Empty;
	public ColiseumUserData(){
	}
}
