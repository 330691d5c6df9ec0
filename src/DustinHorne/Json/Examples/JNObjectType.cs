/*
 * Names two object kinds, BaseClass and SubClass, inside a JSON examples namespace.
 */
namespace DustinHorne.Json.Examples
{
	public enum JNObjectType
	{
		BaseClass , 
		SubClass , 
	}
}
