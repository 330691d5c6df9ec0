/*
 * Holds a process-wide switch between real and dummy connections, driven by a scene component.
 * Awake registers the instance and copies isConnect into the static connect flag. When serverURL
 * is set, Awake also overrides PrilaLio.GameConnectDef.Base_URL, replacing whatever
 * NetworkConnectList.CONNECT_NUMBER wrote earlier. Update copies isConnect and errorSet into the
 * statics again every frame, so edits to the component take effect at runtime. Every
 * IS_DUMMY_CONNECT_* property returns the same negation of connect.
 */
using UnityEngine;

/// <summary>
/// 通信するかしないかを管理するクラス
/// </summary>
public class NetworkSetting : MonoBehaviour {
    /// <summary>
    /// Defaults to false, so before any Awake runs every IS_DUMMY_CONNECT_* property reports true.
    /// </summary>
    private static bool connect;

    private static NetworkSetting m_instance = null;
    /// <summary>
    /// Overwritten each Update from errorSet, so a value assigned elsewhere lasts only until the
    /// next frame.
    /// </summary>
    public static bool connectError;

    public bool errorSet;
    public bool isConnect = true;
    public string serverURL = string.Empty;    // サーバーのアドレス(空ならNetworkConnectListのもの)
	
	public void Awake () {
		m_instance = this;
		connect = isConnect;
		if (serverURL != string.Empty) {
			// Uses the same "/proto/if/" suffix as NetworkConnectList.CONNECT_NUMBER, so whichever
			// of the two runs last decides the API base.
			PrilaLio.GameConnectDef.Base_URL = serverURL + "/proto/if/";
		}
	}

	private void Update () {
		connect = isConnect;
		connectError = errorSet;
	}

    public static bool IS_DUMMY_CONNECT_TITLE {
        get{
            return !connect;
        }
    }
    public static bool IS_DUMMY_CONNECT_SUBMENU {
        get{
            return !connect;
        }
    }
    public static bool IS_DUMMY_CONNECT_BRIGADE {
        get{
            return !connect;
        }
    }
    public static bool IS_DUMMY_CONNECT_COLISENUM {
        get{
            return !connect;
        }
    }
    public static bool IS_DUMMY_CONNECT_QUEST {
        get{
            return !connect;
        }
    }
    public static bool IS_DUMMY_CONNECT_RAIDBASS {
        get{
            return !connect;
        }
    }
	public static bool IS_DUMMY_CONNECT_UNITLIST {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_CHARALIST {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_SHIPLIST {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_OPITEMLIST {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_DEVELOP {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_DESIGN {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_SUPERLIMITBREAK {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_UNITSTRENGTHEN {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_CHARASTRENGTHEN {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_SHIPSTRENGTHEN {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_PRESENTS {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_PERFORMANCE {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_FRIEND {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_TRADE {
		get{
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_SHOP {
		get {
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_SERIAL {
		get {
			return !connect;
		}
	}
	public static bool IS_DUMMY_CONNECT_INHERITING {
		get {
			return !connect;
		}
	}
}
