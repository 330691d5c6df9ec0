// Protocol address: the base URL each request's connect_getURL() name is appended to.
namespace PrilaLio
{
	public class GameConnectDef
	{
		/// NetworkConnectList.CONNECT_NUMBER と NetworkSetting のサーバー設定が書き換える
		public static string Base_URL = NetworkConnectList.BASE_PATH + "/proto/if/";
	}
}
