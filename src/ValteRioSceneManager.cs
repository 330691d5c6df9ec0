// Scene manager: the part the network layer needs (main-thread callback queue); the start branch holds the full class.
using System.Collections.Generic;
using System.Threading;

public class ValteRioSceneManager : UnityEngine.MonoBehaviour
{
	public delegate void CallBack();

	/// 他スレッドからメインスレッドへ渡す処理(Update で実行して空にする)
	public static List<CallBack> m_callBack = new List<CallBack>();

	public static Thread mainThread = Thread.CurrentThread;
}
