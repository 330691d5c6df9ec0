/*
 * Static helpers that clone GameObjects with Instantiate. They clone either the shared template
 * m_gameObject, the template with a component added by name, or an object the caller passes in.
 */
using UnityEngine;

//	Resourcesフォルダから取得する方法がこれしか浮かばなかった/
//	Mono使用者、君がもし使うと良いとおもうよ
public class GameObjectCreater
{
	//	コピーされるオブジェクト
	public static GameObject m_gameObject = new GameObject();

	//	オブジェクトを複製する
	public static GameObject createObject()
	{
		return (GameObject)GameObject.Instantiate( m_gameObject );
	}

	

	///	オブジェクトを複製する
	public static GameObject createObject(string assetName)
	{
		// The clone comes from the template first, so the named component is added on top of
		// whatever the template already carries.
		GameObject obj = (GameObject)GameObject.Instantiate(m_gameObject);
		//	スクリプトを追加
		obj.AddComponent( assetName );

		return obj;
	}

	///	オブジェクトを複製する
	public static GameObject createObject(GameObject obj)
	{
		return (GameObject)GameObject.Instantiate(obj);
	}
}
