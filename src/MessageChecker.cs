/*
 * Turns comma-separated command strings sent from a Webview into actions for the menu. The
 * constructor fills three lookup tables: scene factories with optional argument parsers and
 * optional network loads, share or open-browser handlers, and gacha animation builders.
 * analysisAndRun splits a message into tokens and consumes them from the front: a command key
 * first, then a sub-key that selects a table entry, then tag/value pairs that the entry's parser
 * reads. It returns a Result with the next scene, the network objects to run, an animation list or
 * an app scheme, or null when nothing applies or a URL was opened directly. createLoadFriendInfo
 * builds one of the network objects and writes friend counts into GlobalDatas.
 */
using System.Collections.Generic;

/// <summary>
/// Webviewからのメッセージの判定を行う
/// </summary>
class MessageChecker
{
    //一つのコマンド
    private delegate MenuScene.MenuSubScene createSceneCall(MenuScene manager, params object[] param);

    //コマンドの引数の抜き出し
    private delegate object[] createSceneParams(ref List<string> list);

    //コネクト用のオブジェクトを生成する
    private delegate NetworkThreadObject[] createConnectObject(MenuScene manager);

    //Openコマンドのデリゲート
    private delegate string createOpenBrowser(List<string> list);

    //アニメかコマンドのデリゲート
    private delegate List<WebviewAnimInterface> createAnimetion(List<string> list);

    //コマンドの中身
    private class createPack
    {
        /// <summary>
        /// Factory that builds the scene, given the parsed arguments (null when param is null).
        /// </summary>
        private createSceneCall call;
        /// <summary>
        /// Optional parser that pulls this command's arguments off the token list; null for scenes
        /// that need none.
        /// </summary>
        private createSceneParams param;
        /// <summary>
        /// Optional factory for network loads that go with the scene; null means the scene gets no
        /// connect objects.
        /// </summary>
        private createConnectObject m_connect;

        //リストからパラメーターだけ取る
        public createPack(createSceneCall create_call, createSceneParams create_param, createConnectObject connect)
        {
            // All three delegates are stored as given; only call must be non-null, because create
            // invokes it without a check.
            call = create_call;
            param = create_param;
            m_connect = connect;
        }

        //シーンだけを生成する
        public MenuScene.MenuSubScene create(MenuScene manager, ref List<string> list)
        {
            // Without a parser, the scene factory receives null; every factory registered without
            // one ignores its param argument. The list is passed by ref so the parser's removals
            // are seen by the caller.
            object[] param_obj = (param == null) ? null : param(ref list);
            return call(manager, param_obj);
        }

        //接続オブジェクトを生成する
        public List<NetworkThreadObject> connect(MenuScene manager)
        {
            // Only the connect factory decides whether a scene loads anything; without one the
            // caller gets null, not an empty list.
            if (m_connect != null)
            {
                // The array from the factory is copied into a new List so the Result owns a list
                // it can change.
                return new List<NetworkThreadObject>(m_connect(manager));
            }
            return null;
        }
    }

    //Webviewからのメッセージ解析結果の結果
    public class Result
    {
        /// <summary>
        /// Scene to switch to; set only for TransScene results and null otherwise.
        /// </summary>
        public MenuScene.MenuSubScene m_nextScene;
        /// <summary>
        /// Starts empty, but a TransScene result replaces it with createPack.connect's return,
        /// which is null for scenes registered without a connect factory, so readers must handle
        /// null as well as empty.
        /// </summary>
        public List<NetworkThreadObject> m_connectObjects = new List<NetworkThreadObject>();
        /// <summary>
        /// Tells the caller which of the other fields hold the outcome.
        /// </summary>
        public Action m_action;
        /// <summary>
        /// For TransScene, the URL that follows a "return_url" token, with every "?"-separated
        /// piece that starts with "p=" removed; null when the message has no such pair.
        /// </summary>
        public string m_returnURL;
        /// <summary>
        /// Filled only by the animation command; null when the gacha type is not 1, 2 or 3.
        /// </summary>
        public List<WebviewAnimInterface> m_animetion;
        /// <summary>
        /// True only when the transScene target is "baseTop".
        /// </summary>
        public bool clearAdd;

        //[新TypeとSeedガチャ]appスキーム
        public string appScheme;

        //[新TypeとSeedガチャ]アプリが立ち上がらなかったときのURL
        public string errorOpenUrl;
    }

    //Webviewからのメッセージでのアクション
    public enum Action
    {
        //何もしない
        NoAction,

        //シーン変更
        TransScene,

        //Webview終了
        CloseWebView,

        //接続のみ
        Connect,

        //アニメーション
        Animetion,

        //[新TypeとSeedガチャ] ユーザがバナー領域に触れた場合に、指定のURLのアプリを起動させる処理が可能
        OpenApp,
    }

    //Webviewのコマンドリスト
    private string[] webviewCommandList = new string[]{   
                                                    "closeWebView",
                                                    "transScene",
                                                    "openBrowser",
                                                    "animation",
                                                    "application",
                                                      };

    //シーン変更を行うコマンド
    private Dictionary<string, createPack> m_commandMap;

    //Webview上でのみ行う挙動を行うコマンド
    private Dictionary<string, createOpenBrowser> m_openCommand;

    //Webviewでアニメーションを行う命令
    private Dictionary<string, createAnimetion> m_animetionCommand;

    //オープニングで使ったアイテムのリスト
    private List<int> m_useItemIDList;

    //オープニングでロードが必要なアイテム
    private List<int> m_loadSaveDataList;

    /// <summary>
    /// ステージマスタ情報
    /// </summary>
    public static List<PrilaLio.GameConnectProt.stage_info_base_param> m_stageMasterList = new List<PrilaLio.GameConnectProt.stage_info_base_param>();

    //コマンドが終了しているか
    private bool close = false;

    //現在のコマンドからSceneに飛ぶための
    public MessageChecker()
    {
        // Keyed by the token that follows "transScene". Each entry pairs a scene factory with an
        // optional argument parser and an optional network-load factory. Dictionary.Add throws on
        // a duplicate key, so every key must be unique.
        m_commandMap = new Dictionary<string, createPack>();
        // Scenes with no parser and no loads (important, title, information, downLoadResource and
        // others) are built only from the manager.
        m_commandMap.Add("important", new createPack((manager, param) => {
            return new ImportantScene(manager);
        }, null, null));
        m_commandMap.Add("title", new createPack((manager, param) => {
            return new GameTitle(manager);
        }, null, null));
        m_commandMap.Add("information", new createPack((manager, param) => {
            return new InformationScene(manager);
        }, null, null));
        m_commandMap.Add("downLoadResource", new createPack((manager, param) => {
            return new DownLoadScene(manager);
        }, null, null));
        // "baseTop" builds the same MainWindow as "menuTop" but also loads save data.
        // analysisAndRun additionally sets clearAdd for this key.
        m_commandMap.Add("baseTop", new createPack((manager, param) =>
        {
            return new MainWindow(manager,false);
        }, null, manager => {
            return new NetworkThreadObject[] {
                NetworkThread.createLoadSaveDataThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
        }));
        m_commandMap.Add("organizationTop", new createPack((manager, param) =>
        {
            return new ForceBrigade(manager, false, 0, true, 0);
        }, null, null));
        // Same scene arguments as "organizationTop"; the only difference is the save-data load
        // that goes with it.
        m_commandMap.Add("forceOrganization", new createPack((manager, param) =>
        {
            return new ForceBrigade(manager, false, 0, true, 0);
        }, null, manager => {
            return new NetworkThreadObject[] {
                NetworkThread.createLoadSaveDataThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
        }));
        // The five list commands build ListSence with a 1 in a different one of the five trailing
        // integer arguments. Each pairs it with the user-info load plus the matching MS, ship,
        // chara or op load, except itemList, which loads save data only.
        m_commandMap.Add("msList", new createPack((manager, param) =>
        {
            return new ListSence(manager, 1, 0, 0, 0, 0);
        }, null, manager => {
            return new NetworkThreadObject[] {
                NetworkThread.createLoadUserInfoThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                NetworkThread.createLoadMSThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
            };
        }));
        m_commandMap.Add("shipList", new createPack((manager, param) =>
        {
            return new ListSence(manager, 0, 0, 1, 0, 0);
        }, null, manager => {
            return new NetworkThreadObject[] {
                NetworkThread.createLoadUserInfoThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                NetworkThread.createLoadShipThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE,new string[0])
            };
        }));
        m_commandMap.Add("charaList", new createPack((manager, param) =>
        {
            return new ListSence(manager, 0, 1, 0, 0, 0);
        }, null, manager =>
        {
            return new NetworkThreadObject[] {
                NetworkThread.createLoadUserInfoThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                NetworkThread.createLoadCharaThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
            };
        }));
        m_commandMap.Add("opList", new createPack((manager, param) =>
        {
            return new ListSence(manager, 0, 0, 0, 1, 0);
        }, null, manager =>
        {
            return new NetworkThreadObject[] {
                NetworkThread.createLoadUserInfoThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                NetworkThread.createLoadOpThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
            };
        }));
        m_commandMap.Add("itemList", new createPack((manager, param) =>
        {
            return new ListSence(manager, 0, 0, 0, 0, 1);
        }, null, manager =>
        {
            return new NetworkThreadObject[] {
                NetworkThread.createLoadSaveDataThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
            };
        }));
        // The shop and money-purchase windows both refresh user info before opening.
        m_commandMap.Add("shopTop", new createPack((manager, param) =>
        {
            return new ShopWindow(manager);
        }, null, manager =>
        {
            return new NetworkThreadObject[] {
                NetworkThread.createLoadUserInfoThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
            };
        }));
        m_commandMap.Add("moneyPurchase", new createPack((manager, param) =>
        {
            return new PointWindow2(manager);
        }, null, manager =>
        {
            return new NetworkThreadObject[] {
                NetworkThread.createLoadUserInfoThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
            };
        }));
        m_commandMap.Add("developmentTop", new createPack((manager, param) =>
        {
            return new DevelopWindow(manager);
        }, null, null));
        m_commandMap.Add("developmentMain", new createPack((manager, param) =>
        {
            return new DevelopListTop(manager,DevelopListTop.START.FADE);
        }, null, null));
        m_commandMap.Add("msDesign", new createPack((manager, param) =>
        {
            return new DesignList(manager,DesignList.START.FADE);
        }, null, null));
        m_commandMap.Add("msStrengthening", new createPack((manager, param) =>
        {
            return new StrengthenListMS(manager);
        }, null, null));
        m_commandMap.Add("charaStrengthening", new createPack((manager, param) =>
        {
            return new StrengthenListChara(manager,StrengthenListChara.START.FADE);
        }, null, null));
        m_commandMap.Add("shipStrengthening", new createPack((manager, param) =>
        {
            return new StrengthenListWS(manager,StrengthenListWS.START.FADE);
        }, null, null));
        m_commandMap.Add("menuTop", new createPack((manager, param) =>
        {
            return new MainWindow(manager,false);
        }, null, null));
        // The presents list reloads save data so the received items are current.
        m_commandMap.Add("acceptanceBox", new createPack((manager, param) => {
            return new PresentsList(manager);
        }, null, manager =>
        {
            return new NetworkThreadObject[] {
                NetworkThread.createLoadSaveDataThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
            };
        }));
        m_commandMap.Add("trade", new createPack((manager, param) =>
        {
            return new TradeListTop(manager);
        }, null, null));
        // The key is spelled "firend". Its load comes from createLoadFriendInfo in this class
        // rather than from NetworkThread.
        m_commandMap.Add("firend", new createPack((manager, param) =>
        {
            return new FriendNewList();
        }, null, manager =>
        {
            return new NetworkThreadObject[]{
                createLoadFriendInfo(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE)};
        }));
        m_commandMap.Add("baseList", new createPack((manager, param) =>
        {
            return new HomebaseListScene();
        }, null, null));
        m_commandMap.Add("operatorList", new createPack((manager, param) =>
        {
            return new OperatorList2();
        }, null, null));
        m_commandMap.Add("userInfo", new createPack((manager, param) =>
        {
            return new UserinfScene();
        }, null, null));
        m_commandMap.Add("performanceList", new createPack((manager, param) =>
        {
            return new PerformanceWindow2();
        }, null, null));
        m_commandMap.Add("colosseumTop", new createPack((manager, param) =>
        {
            return new ColiseumMain(manager);
        }, null, null));
        m_commandMap.Add("colosseumSearch", new createPack((manager, param) =>
        {
            return new MatchUpList(manager);
        }, null, null));
        m_commandMap.Add("questMenu", new createPack((manager, param) =>
        {
            return new QuestSelectScene(manager);
        }, null, null));
        m_commandMap.Add("serialcode", new createPack((manager, param) => {
            return new SerialCodeWindow(manager);
        }, null, null));
        // The factory casts both arguments to string, so the parser must return two strings in the
        // order the scene constructor expects.
        m_commandMap.Add("boss", new createPack((manager, param) => {
            return new RaidBossDetailsScene(manager, (string)param[0], (string)param[1]);
        }, (ref List<string> list) =>
        {
            // Defaults are used when a tag never appears: "0" for one value and an empty string
            // for the other.
            string stage_id = "0";
            string attack_boss_id = string.Empty;
            // Tokens are read as tag/value pairs. A tag that is not recognised is dropped without
            // taking its value, so that value is then read as the next tag. A known tag at the
            // very end with no value makes list[0] throw.
            while (list.Count != 0)
            {
                string tag = list[0]; list.RemoveAt(0);
                if (tag == "attack_boss_id")
                {
                    stage_id = list[0]; list.RemoveAt(0);
                }
                else if (tag == "stage_id")
                {
                    attack_boss_id = list[0]; list.RemoveAt(0);
                }
                else
                {
                }
            }
            return new object[] { attack_boss_id,stage_id};
        }, null));
        // The factory unboxes param[0..4] as int, string, int, int, byte. Unboxing needs the exact
        // boxed type, so the parser must keep these types; a boxed int read as byte throws
        // InvalidCastException.
        m_commandMap.Add("raidbossUserInfo", new createPack((manager, param) =>
        {
            return new RaidBoss_UserDataDetaile(manager, (int)param[0], (string)param[1], (int)param[2], (int)param[3], (byte)param[4]);
        }, (ref List<string> list) =>
        {
            int user_id = 0;
            string nick = string.Empty;
            int rank_no = 0;
            int kill = 0;
            byte is_friend = 0;
            while (list.Count != 0)
            {
                string tag = list[0]; list.RemoveAt(0);
                if (tag == "user_id")
                {
                    // int.Parse throws FormatException on a non-numeric value and
                    // OverflowException outside the int range; nothing here catches either.
                    user_id = int.Parse(list[0]);list.RemoveAt(0);
                }
                else if (tag == "nick_name")
                {
                    nick = list[0];list.RemoveAt(0);
                }
                else if (tag == "rank_no")
                {
                    rank_no = int.Parse(list[0]);list.RemoveAt(0);
                }
                else if (tag == "kill")
                {
                    kill = int.Parse(list[0]);list.RemoveAt(0);
                }
                else if(tag== "is_friend")
                {
                    // byte.Parse accepts only 0 to 255.
                    is_friend = byte.Parse(list[0]); list.RemoveAt(0);
                }
                else
                {
                }
            }
            return new object[] { user_id,nick,rank_no,kill, is_friend};
        },null));
        // Same layout as raidbossUserInfo, except that the fourth value comes from the "win" tag.
        // The final constructor argument is true.
        m_commandMap.Add("colosseumUserInfo", new createPack((manager, param) =>
        {
            return new MatchUpUserDetaile2(manager, (int)param[0], (string)param[1],(int)param[2],(int)param[3], (byte)param[4],true);
        }, (ref List<string> list) =>
        {
            int user_id = 0;
            string nick = string.Empty;
            int rank_no = 0;
            int kill = 0;
            byte is_friend = 0;
            while (list.Count != 0)
            {
                string tag = list[0]; list.RemoveAt(0);
                if (tag == "user_id")
                {
                    user_id = int.Parse(list[0]); list.RemoveAt(0);
                }
                else if (tag == "nick_name")
                {
                    nick = list[0]; list.RemoveAt(0);
                }
                else if (tag == "rank_no")
                {
                    rank_no = int.Parse(list[0]); list.RemoveAt(0);
                }
                else if (tag == "win")
                {
                    // The "win" value goes into the local named kill, which becomes param[3].
                    kill = int.Parse(list[0]); list.RemoveAt(0);
                }
                else if (tag == "is_friend")
                {
                    is_friend = byte.Parse(list[0]); list.RemoveAt(0);
                }
                else
                {
                }
            }
            return new object[] { user_id, nick, rank_no, kill, is_friend };
        }, null));

        // The fourth argument is a float taken from the "time" tag. The factory casts it with
        // (float), so the parser must box a float, not an int.
        m_commandMap.Add("spQuestUserInfo", new createPack((manager, param) =>
        {
            return new SpQuestUserData(manager, (int)param[0], (string)param[1], (int)param[2], (float)param[3], (byte)param[4]);
        }, (ref List<string> list) =>
        {
            int user_id = 0;
            string nick = string.Empty;
            int rank_no = 0;
            float kill = 0;
            byte is_friend = 0;
            while (list.Count != 0)
            {
                string tag = list[0]; list.RemoveAt(0);
                if (tag == "user_id")
                {
                    user_id = int.Parse(list[0]); list.RemoveAt(0);
                }
                else if (tag == "nick_name")
                {
                    nick = list[0]; list.RemoveAt(0);
                }
                else if (tag == "rank_no")
                {
                    rank_no = int.Parse(list[0]); list.RemoveAt(0);
                }
                else if (tag == "time")
                {
                    // float.Parse uses the current culture, so the decimal separator it accepts
                    // depends on device settings.
                    kill = float.Parse(list[0]); list.RemoveAt(0);
                }
                else if (tag == "is_friend")
                {
                    is_friend = byte.Parse(list[0]); list.RemoveAt(0);
                }
                else
                {
                }
            }
            return new object[] { user_id, nick, rank_no, kill, is_friend };

        }, null));
        //外部サイトにgoする webviewの中にURLを入れた命令
        m_commandMap.Add("webview", new createPack((manager, param) =>
        {
            // The URL is passed as the WebMenu's address, with false as the first argument.
            return new WebMenu(false,manager,(string)param[0]);
        }, (ref List<string> list) =>
        {
            string url = string.Empty;
            // Tokens are skipped until "url"; the token after it is taken and the scan stops,
            // leaving the rest of the list untouched. With no "url" tag the WebMenu gets an empty
            // string.
            while (list.Count > 0)
            {
                if (list[0] == "url")
                {
                    list.RemoveAt(0);
                    url = list[0];
                    list.RemoveAt(0);
                    break;
                }
                list.RemoveAt(0);
            }

            return new object[] { url };
        }, null));

        // Keyed by the token after "openBrowser". A handler that returns a non-null string has
        // that string opened by Application.OpenURL; a handler that returns null lets
        // analysisAndRun move on.
        m_openCommand = new Dictionary<string, createOpenBrowser>() {
            { "twitter",(list) =>
                {
                    // A post is made only when an "id" tag with a non-zero value is present. For
                    // example, "id,1,msg,hello" posts "hello", while "msg,hello" alone posts
                    // nothing.
                    int id = 0;
                    string msg = string.Empty;
                    while (list.Count != 0)
                    {
                        string tag = list[0]; list.RemoveAt(0);
                        if(tag == "id")
                        {
                            id = int.Parse(list[0]);list.RemoveAt(0);
                        }
                        if(tag == "msg")
                        {
                            msg = list[0];list.RemoveAt(0);
                        }
                    }

                    // Both outcomes return null, so the share never leads to a browser URL being
                    // opened.
                    if(id == 0)
                    {
                        //表示しない
                        return null;
                    }
                    //表示させる
                    UnitySocialPlugin.postTwitter(msg);

                    return null;
                }
            },
            { "line",(list) =>
                {
                    // Same id/msg handling as the Twitter entry, posting through LINE.
                    int id = 0;
                    string msg = string.Empty;
                    while (list.Count != 0)
                    {
                        string tag = list[0]; list.RemoveAt(0);
                        if(tag == "id")
                        {
                            id = int.Parse(list[0]);list.RemoveAt(0);
                        }
                        if(tag == "msg")
                        {
                            msg = list[0];list.RemoveAt(0);
                        }
                    }

                    if(id == 0)
                    {
                        //表示しない
                        return null;
                    }
                    //表示させる
                    UnitySocialPlugin.postLine(msg);
                    return null;
                }
            },
            { "facebook",(list) =>
                {
                    // Same id/msg handling as the Twitter entry, posting through Facebook.
                    int id = 0;
                    string msg = string.Empty;
                    while (list.Count != 0)
                    {
                        string tag = list[0]; list.RemoveAt(0);
                        if(tag == "id")
                        {
                            id = int.Parse(list[0]);list.RemoveAt(0);
                        }
                        if(tag == "msg")
                        {
                            msg = list[0];list.RemoveAt(0);
                        }
                    }

                    if(id == 0)
                    {
                        //表示しない
                        return null;
                    }
                    //表示させる
                    UnitySocialPlugin.postFaceBook(msg);
                    return null;
                }
            },
            {"basic",(list) =>
                {
                    // Returns the token after the first "url" tag without removing it. With no
                    // such tag it returns an empty string, which is non-null, so analysisAndRun
                    // still takes its OpenURL branch.
                    while (list.Count != 0)
                    {
                        string tag = list[0]; list.RemoveAt(0);
                        if(tag == "url")
                        {
                            return list[0];
                        }

                    }
                    // Reached when the list runs out before a "url" tag appears.
                    return string.Empty;
                }
            },
        };

        //アニメーション引数に渡されるURLを
        m_animetionCommand = new Dictionary<string, createAnimetion>() {
            {"gashaDirection",(list) =>
                {
                    //アニメーションの種類
                    list.RemoveAt(0);
                    // The token after "gashaDirection" is dropped unchecked, and the next one is
                    // parsed as the animation type. For example, "gashaDirection,type,1,…" gives
                    // type 1. An empty or non-numeric list throws here.
                    int type = int.Parse(list[0]);
                    list.RemoveAt(0);

                    //アニメーションの配列取得
                    List<WebviewAnimInterface> animList = new List<WebviewAnimInterface>();

                    // Collects every token that is neither a known tag nor a tag's value, each
                    // parsed as an int card ID.
                    List<int> card_id_list = new List<int>();

                    //新TypeチケットID
                    int newTypeCardID = 0;
                    //Seedチケット日数
                    int seedDay = 0;
                    //Seedチケットランク
                    int seedRank = 0;

                    // Types 1, 2 and 3 each hide the Webview first and drop one more token before
                    // scanning. Any other type returns null, which becomes a Result whose
                    // m_animetion is null.
                    switch(type)
                    {
                        case 1 :
                            //ビューを隠す
                            WebViewMnagaer.hideView(true);
                            //通常ガチャ
                            list.RemoveAt(0);
                            // A "newtypeGashaCard" tag takes one value. A "SeedEffect" tag takes a
                            // count and a day, plus a rank only when the count is above 1. For
                            // example, "SeedEffect,2,30,5" sets day 30 and rank 5, while
                            // "SeedEffect,1,30" leaves the rank at 0.
                            while(list.Count > 0)
                            {
                                string tag = list[0];list.RemoveAt(0);
                                if(tag == "newtypeGashaCard")
                                {
                                    newTypeCardID = int.Parse(list[0]);list.RemoveAt(0);

                                }
                                else if(tag == "SeedEffect")
                                {
                                    int count = int.Parse(list[0]);list.RemoveAt(0);
                                    seedDay = int.Parse(list[0]);list.RemoveAt(0);
                                    if(count > 1)
                                    {
                                        seedRank = int.Parse(list[0]);list.RemoveAt(0);
                                    } 
                                }
                                else
                                {
                                    card_id_list.Add(int.Parse(tag));
                                }
                            }
                            // With two or more cards, a single multi-card animation is used and
                            // the rarity check below is skipped.
                            if(card_id_list.Count > 1)
                            {
                                animList.Add(new MultiGashaAnimetion(card_id_list.ToArray()));
                                if(newTypeCardID > 0 )
                                {
                                    animList.Add(new NewTypeAnimetion(newTypeCardID));
                                }
                                if(seedDay > 0 )
                                {
                                    animList.Add(new SeedGashaAnimetion(seedDay,seedRank));
                                }

                                return animList;
                            }
                            // With exactly one card, its rarity decides the animation style. With
                            // no card tokens at all, card_id_list[0] throws
                            // ArgumentOutOfRangeException.
                            bool rare = false;
                            // Ranges are tested from the highest down. An ID above 40000000 is
                            // built as a CharaObject, one above 30000000 as an MSObject, one above
                            // 20000000 as a WSObject, and anything lower is never rare. "Rare"
                            // means getRarity() is greater than 3, so, for example, a chara card
                            // of rarity 4 gets GashaAnimetion(id, true).
                            if(card_id_list[0] > 40000000)
                            {
                                //キャラクター
                                rare = CharaObject.createObjectNoSave(card_id_list[0],1,0).getRarity() > 3;
                            }
                            else if(card_id_list[0] > 30000000)
                            {
                                //MS
                                rare = MSObject.createObjectNoSave(card_id_list[0],1,0, GameParameter.UNIT_TYPE.NORMAL_UNIT,0).getRarity() > 3;
                            }
                            else if(card_id_list[0] > 20000000)
                            {
                                //WS
                                rare = WSObject.createObjectNoSave(card_id_list[0],1,0, GameParameter.UNIT_TYPE.NORMAL_UNIT,0).getRarity() > 3;
                            }
                            else
                            {
                                rare = false;
                            }
                            animList.Add(new GashaAnimetion(card_id_list[0],rare));

                            // The extras are always appended after the main animation, new-type
                            // first and seed second, each only when its tag supplied a positive
                            // value.
                            if(newTypeCardID > 0 )
                            {
                                animList.Add(new NewTypeAnimetion(newTypeCardID));
                            }
                            if(seedDay > 0 )
                            {
                                animList.Add(new SeedGashaAnimetion(seedDay,seedRank));
                            }
                            return animList;
                        // The rebuild animation reads card_id_list[0] plus the next five IDs, so
                        // at least six card IDs are required; any beyond the sixth are ignored.
                        case 2 :
                            WebViewMnagaer.hideView(true);
                            //再編成
                            list.RemoveAt(0);
                            while(list.Count > 0)
                            {
                                string tag = list[0];list.RemoveAt(0);
                                if(tag == "newtypeGashaCard")
                                {
                                    newTypeCardID = int.Parse(list[0]);list.RemoveAt(0);

                                }
                                else if(tag == "SeedEffect")
                                {
                                    int count = int.Parse(list[0]);list.RemoveAt(0);
                                    seedDay = int.Parse(list[0]);list.RemoveAt(0);
                                    if(count > 1)
                                    {
                                        seedRank = int.Parse(list[0]);list.RemoveAt(0);
                                    } 
                                }
                                else
                                {
                                    card_id_list.Add(int.Parse(tag));
                                }
                            }
                            animList.Add(new RebuildGashaAnimetion(card_id_list[0],new int[]{card_id_list[1],card_id_list[2],card_id_list[3],card_id_list[4],card_id_list[5]}));

                            if(newTypeCardID > 0 )
                            {
                                animList.Add(new NewTypeAnimetion(newTypeCardID));
                            }
                            if(seedDay > 0 )
                            {
                                animList.Add(new SeedGashaAnimetion(seedDay,seedRank));
                            }

                            return animList;
                        // Every card ID is passed to a single MultiGashaAnimetion, whatever the
                        // count.
                        case 3 :
                            WebViewMnagaer.hideView(true);
                            //10連ガチャ
                            list.RemoveAt(0);
                            while(list.Count > 0)
                            {
                                string tag = list[0];list.RemoveAt(0);
                                if(tag == "newtypeGashaCard")
                                {
                                    newTypeCardID = int.Parse(list[0]);list.RemoveAt(0);

                                }
                                else if(tag == "SeedEffect")
                                {
                                    int count = seedDay = int.Parse(list[0]);list.RemoveAt(0);
                                    seedDay = int.Parse(list[0]);list.RemoveAt(0);
                                    if(count > 1)
                                    {
                                        seedRank = int.Parse(list[0]);list.RemoveAt(0);
                                    } 
                                }
                                else
                                {
                                    card_id_list.Add(int.Parse(tag));
                                }
                            }
                            animList.Add(new MultiGashaAnimetion(card_id_list.ToArray()));
                            if(newTypeCardID > 0 )
                            {
                                animList.Add(new NewTypeAnimetion(newTypeCardID));
                            }
                            if(seedDay > 0 )
                            {
                                animList.Add(new SeedGashaAnimetion(seedDay,seedRank));
                            }

                            return animList;
                        default : return null;
                    }
                }
            },
        };

        // Both lists start empty in every new instance.
        m_useItemIDList = new List<int>();
        m_loadSaveDataList = new List<int>();
    }


    //変更先があるなら返してくれる そのほかの動作が起こるなら対応させる
    public Result analysisAndRun(MenuScene manager, string message)
    {
        // A null message gives a null result, the same as a message that matches nothing.
        if (message == null) { return null; }

        // Commas are the only separator, so no tag or value can contain a comma. For example,
        // "transScene,raidbossUserInfo,user_id,12,nick_name,Abc" becomes six tokens.
        List<string> list = new List<string>(message.Split(','));
        for (int i = 0; i < list.Count; i++)
        {
            // Each pass removes the head token and uses it as the command key. Keys are compared
            // in full against the fixed command names, and a key that matches none of them is
            // simply dropped.
            string key = list[0];
            list.RemoveAt(0);

            // closeWebView ends processing at once. Any token after it, whatever its value, adds a
            // save-data reload to the result; that token is only written to the debug log.
            if (key == webviewCommandList[0])
            {
                Result result = new Result();
                result.m_nextScene = null;
                result.m_action = Action.CloseWebView;
                if (list.Count > 0)
                {
                    ValteRioDebugLogSystem.debugLog(" mess " + list[0]);
                    result.m_connectObjects.Add(NetworkThread.createLoadSaveDataThread(manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE));
                }
                return result;
            }
            else if (key == webviewCommandList[1])
            {
                //コマンドなのは間違えないので、シーン情報を検索する
                if (list.Count == 0) { continue; }
                bool isBaseTopChange = false;
                // Checked before the lookup, so clearAdd is set only when "baseTop" is both named
                // and registered.
                if(list[0] == "baseTop")
                {
                    isBaseTopChange = true;
                }
                createPack createSceneCall;
                m_commandMap.TryGetValue(list[0], out createSceneCall);
                // An unknown scene name is left at the head of the list, so the next pass reads it
                // as a command key.
                if (createSceneCall == null) { continue; }//存在しないなら次へ
                list.RemoveAt(0);
                Result res = new Result();
                res.m_returnURL = null;
                // The scan for "return_url" does not remove anything, so the argument parser that
                // runs afterwards still sees all the tokens. A "return_url" that is the last token
                // is ignored because it has no value.
                for (int j = 0; j < list.Count; j++)
                {
                    if ((list[j] == "return_url") && (j < list.Count - 1))
                    {
                        //1つ先に返しURLがある
                        res.m_returnURL = list[j + 1];

                        //返しURLにpクエリがあったら削除する
                        var s = new List<string>(res.m_returnURL.Split('?'));
                        // Splitting on '?' means a query written as "p=..." is removed only when
                        // it sits in its own '?'-separated piece. The index is stepped back after
                        // each removal so the piece that shifts into its slot is also checked.
                        for (int i1 = 0; i1 < s.Count; i1++)
                        {
                            if (s[i1].StartsWith("p=")) { s.RemoveAt(i1); i1--; }
                        }
                        // The remaining pieces are joined again with '?'. For example,
                        // "page?p=3?tab=2" splits into [page, p=3, tab=2], drops p=3 and becomes
                        // "page?tab=2".
                        if (s.Count > 0)
                        {
                            res.m_returnURL = s[0];
                        }
                        for (int i1 = 1; i1 < s.Count; i1++)
                        {
                            res.m_returnURL = res.m_returnURL + "?" + s[i1];
                        }
                        break;
                    }
                }
                //URLを作る
                //URLを使って遷移でシーンを作る
                res.clearAdd = isBaseTopChange;
                // The parser consumes tokens from the same list, so it must run after the return
                // URL has been read. connect is called once per message, so a new set of network
                // objects is built each time.
                res.m_nextScene = createSceneCall.create(manager, ref list);
                res.m_action = Action.TransScene;
                res.m_connectObjects = createSceneCall.connect(manager);
                return res;
            }
            else if (key == webviewCommandList[2])
            {
                // openBrowser returns null both when it opens a URL and, at the end of the loop,
                // when a handler returned null. Callers therefore cannot tell a share post from no
                // match.
                if (list.Count == 0) { continue; }
                createOpenBrowser createOpenCall;
                m_openCommand.TryGetValue(list[0], out createOpenCall);
                if (createOpenCall == null) { continue; }//存在しないなら次へ
                list.RemoveAt(0);

                string url = createOpenCall(list);
                if (url != null)
                {
                    UnityEngine.Application.OpenURL(url);
                    return null;
                }

            }
            else if (key == webviewCommandList[3])
            {
                if (list.Count == 0) { continue; }
                createAnimetion createAnim;
                // An unknown animation name is left at the head of the list for the next pass, as
                // with transScene.
                m_animetionCommand.TryGetValue(list[0], out createAnim);
                if (createAnim == null) { continue; }
                list.RemoveAt(0);
                // The builder runs immediately, so hiding the Webview and any card-object creation
                // happen inside analysisAndRun.
                return new Result()
                {
                    m_animetion = createAnim(list),
                    m_action = Action.Animetion
                };
            }
            //appスキーム
            else if(key == webviewCommandList[4])
            {
                // The layout read here is: one token that is dropped, the scheme, one more dropped
                // token, then an optional error URL. If only one token follows the key, reading
                // the scheme throws.
                if (list.Count == 0) { continue; }
                var result = new Result();
                if (list.Count > 0) { list.RemoveAt(0); }
                result.m_action = Action.OpenApp;

                // appスキーム
                result.appScheme = list[0];
                list.RemoveAt(0);

                if (list.Count > 0) { list.RemoveAt(0); }

                // エラー時の遷移先指定
                if (list.Count > 0) { result.errorOpenUrl = list[0]; }

                return result;
            }
        }

        // Reached when the tokens run out without a command producing a result.
        return null;
    }

    /// <summary>
    /// フレンド数を取得
    /// </summary>
    private static NetworkThreadObject createLoadFriendInfo(MenuScene manager,bool dummy = true)
    {
        // Builds a request for one friend-info entry, with both the requesting user and the
        // requested ID set to the local user, together with success and error callbacks from the
        // manager. dummy and the trailing 200 are passed through to NetworkThreadObject unchanged.
        return new NetworkThreadObject(() =>
        {
            PrilaLio.GameConnectProt.get_friend_info_Q connect_obj = new PrilaLio.GameConnectProt.get_friend_info_Q();
            connect_obj.user_id = LocalSaveData.getUserID();
            connect_obj.friend_id_array = new int[] { LocalSaveData.getUserID() };
            connect_obj.num = 1;
            return connect_obj;
        }, manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>
        {
            try
            {
                // A null response leaves the global friend counts unchanged.
                if (r == null)
                {
                    return;
                }
                // The cast assumes the response is get_friend_info_R. A failed cast, or a null
                // friend_array, throws, and the catch below swallows it, so the counts simply stay
                // as they were.
                PrilaLio.GameConnectProt.get_friend_info_R connect_result = (PrilaLio.GameConnectProt.get_friend_info_R)r;
                if (connect_result.friend_array.Length == 0)
                {
                }
                else
                {
                    // Only the first entry is read; an empty array leaves both counts unchanged.
                    GlobalDatas.m_userdata.m_friend_max = connect_result.friend_array[0].friend_max;
                    GlobalDatas.m_userdata.m_friend_num = connect_result.friend_array[0].friend_num;
                }
            }
            catch (System.Exception)
            {
            }
        }), manager.createErrorCall(() =>
        {
        }), dummy, 200);

    }

}
