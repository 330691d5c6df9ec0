/// <summary>
/// Picks server endpoints by one shared static index and builds API, resource and webview URLs from
/// it. CONNECT_NUMBER stores the index into connect_type and at once rewrites
/// PrilaLio.GameConnectDef.Base_URL from BASE_PATH, so the API base follows the selection.
/// BASE_PATH and HTTPS_BASE_PATH index two parallel nine-entry arrays by the same value. Every
/// webview property reads HTTPS_BASE_PATH on each get, so it reflects the latest index. Download
/// URLs are built from resource_base_path alone and do not depend on the index.
/// </summary>
public class NetworkConnectList
{
	/// <summary>
	/// Every getter below shares this index. Valid values are 0 through 8 because both arrays hold
	/// nine entries; any other value makes BASE_PATH and HTTPS_BASE_PATH throw
	/// IndexOutOfRangeException.
	/// </summary>
	private static int connect_type = 0;

	/// <summary>
	/// ドメイン
	/// </summary>
	private static readonly string[] base_path = new string[]{
									"http://api.game-server.example",
									"http://api.game-server.example",
									"http://api.game-server.example",
									"http://api.game-server.example",
									"http://api.game-server.example",
									"http://api.game-server.example",
									"http://api.game-server.example",
									"http://api.game-server.example",
									"http://api.game-server.example",
									};
	private static readonly string[] https_base_path = new string[]{
										"https://api.game-server.example",
										"https://api.game-server.example",
										"https://api.game-server.example",
										"https://api.game-server.example",
										"https://api.game-server.example",
										"https://api.game-server.example",
										"https://api.game-server.example",
										"https://api.game-server.example",
										"https://api.game-server.example",
										};

	/// <summary>
	/// Starts empty, so until a caller assigns it the download paths come out relative. It is
	/// joined without a separator and needs its own trailing slash: "R/" plus "7" gives
	/// "R/7/header_ggene_break.cpk".
	/// </summary>
	public static string resource_base_path = string.Empty;

	public static int CONNECT_NUMBER {
		get {
			return connect_type;
		}
		set {
            // The index is stored before BASE_PATH is read, so an out-of-range value is kept even
            // though the next line then throws and Base_URL keeps its previous value.
            connect_type = value;
			PrilaLio.GameConnectDef.Base_URL = BASE_PATH + "/proto/if/";
		}
	}

	public static string BASE_PATH {
		get {
			return base_path[connect_type];
		}
		// Assignments are accepted and discarded; the value always comes from the array.
		set {}
	}

	public static string HTTPS_BASE_PATH {
		get {
			return https_base_path[connect_type];
		}
		set {}
	}

	public static string createDownLoadCpkUrlPath(string v)
	{
		return resource_base_path + v + "/header_ggene_break.cpk";
	}

	public static string createDownLoadCpkUrlPathDir(string v)
	{
		return resource_base_path + v + "/";
	}

	public static string createDownLoadSoundCpkUrlPath(string v)
	{
		return resource_base_path + "Sound/Android/" + v + "/header_Sound.cpk";
	}

	public static string createDownLoadSoundCpkUrlPathDir(string v)
	{
		return resource_base_path + "Sound/Android/" + v + "/";
	}

	public static string createSoundVersionFileUrl()
	{
		return resource_base_path + "Sound/Android/SoundVersion.bytes";
	}

	public static string createGraphicVersionFileUrl()
	{
		return resource_base_path + "ResourceVersion.bytes";
	}

	/**
	 * 	@brief
	 * 		ウェブビュー
	 * 
	 **/
		
	public static string USER_SIGNUP { get {return "https://id-portal.example/";}}
	
	/// <summary>
	/// Example: with CONNECT_NUMBER 0 this returns https_base_path[0] followed by "/wv/info/".
	/// Changing the index changes every webview URL on the next read.
	/// </summary>
	public static string INFORMATION      { get {return HTTPS_BASE_PATH + ("/wv/info/"       );}}
	
	public static string GASHA            { get {return HTTPS_BASE_PATH + ("/wv/gasha/"      );}}
	public static string GUILD            { get {return HTTPS_BASE_PATH + ("/wv/guild/"      );}}
	public static string SHOP             { get {return HTTPS_BASE_PATH + ("/wv/shop/"       );}}
	public static string PICTURE_BOOK     { get {return HTTPS_BASE_PATH + ("/wv/menu/picture_book/" );}}
	public static string HELP             { get {return HTTPS_BASE_PATH + ("/wv/menu/help/"  );}}
	public static string INVITE           { get {return HTTPS_BASE_PATH + ("/wv/invite/"     );}}
	
	public static string RAID_BOSS        { get {return HTTPS_BASE_PATH + ("/wv/boss/"       );}}
	public static string SP_QUEST         { get {return HTTPS_BASE_PATH + ("/wv/quest/"      );}}
	public static string G_COLOSSEUM      { get {return HTTPS_BASE_PATH + ("/wv/gcolo/"      );}}
	
	public static string GASHA_TUTORIAL   { get {return HTTPS_BASE_PATH + ("/wv/gasha/tutorial.php" );}}
	
	public static string EXCHANGE         { get {return HTTPS_BASE_PATH + ("/wv/exchange/" );}}
	public static string LANDALIN_EXCHANGE    { get {return HTTPS_BASE_PATH + ("/wv/landalin/inquiry/"      );}}
	public static string LANDALIN_LINKAGE     { get {return HTTPS_BASE_PATH + ("/wv/landalin/?m=id_linkage" );}}
	public static string LANDALIN_COMMUNITY   { get {return HTTPS_BASE_PATH + ("/wv/landalin/?m=community"  );}}
	
	public static string REGULATION       { get {return HTTPS_BASE_PATH + ("/wv/regulation/?os_type=2&p=regulation" );}}
	public static string REGULATION_GMENU { get {return HTTPS_BASE_PATH + ("/wv/regulation/?os_type=2&p=regulation&sb=0" );}}
	public static string TRANSACTION      { get {return HTTPS_BASE_PATH + ("/wv/regulation/?os_type=2&p=transaction" );}}
	public static string SETTLEMENT       { get {return HTTPS_BASE_PATH + ("/wv/regulation/?os_type=2&p=settlement" );}}

	public static string FRAE_MARKET      { get {return HTTPS_BASE_PATH + ("/wv/"     );}}
}
