/*
 * Runs a menu sub-scene that sells option parts (OP) or items for capital: either one selected
 * entry, or every entry in a listed set. init builds the detail panel and arms m_main, after which
 * main drives mainFunc, a step machine on m_mainStepCount. Step 0 opens a yes/no confirmation, 10
 * starts the sale through endSave, 15 applies a server-accepted sale locally, 20 and 21 wait for a
 * slide-out animation and a result dialog, and 99 pops the scene. The step counter is shared
 * state: the caution dialog lambdas and the network success and error callbacks also write it, and
 * that is how their asynchronous answers steer the next frame. draw renders the background, the
 * active dialog and the detail panel.
 */
using UnityEngine;
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;
using System;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

using Matrix44 = ValteRio.Math.Matrix44;
using Vector3 = UnityEngine.Vector3;
using Vector4 = ValteRio.Math.Vector4;

/// <summary>
/// 装備廃棄ウィンドウの情報
/// </summary>
internal class DisposalWindow : MenuScene.MenuSubScene
{
    /// <summary>
    /// The owning menu scene, used for popScene, connectStart and the success and error call
    /// wrappers given to the network threads.
    /// </summary>
    MenuScene m_manager = null;                 //< 格納されているシーン
    /// <summary>
    /// Chooses between the option part path, which works on m_opobj_keep, and the item path, which
    /// works on m_itemData; each constructor sets the other source to null.
    /// </summary>
    TYPE m_type = TYPE.OP;                      //< タイプ

    /// <summary>
    /// For OP windows, the parts to show and sell. With a fixed index it is the caller's own list;
    /// with index -1 it is a filtered copy. It is null in item windows.
    /// </summary>
    List<OpObject> m_opobj_keep = new List<OpObject>();    //< 保持オブジェクト
    /// <summary>
    /// The item being sold in item windows. The OP constructor sets it to null, so the object
    /// created here is replaced in both constructors.
    /// </summary>
    ItemData m_itemData = new ItemData();                   //< アイテムデータ

    /// <summary>
    /// The detail or list panel built in initFunc. It supplies m_capital (the sale value shown and
    /// added), m_opobj and m_itemData to the step machine, and it is repositioned and executed
    /// every frame.
    /// </summary>
    OpItemDetaileObject m_opItemDetaileObj = null;                  //< OPITEMのDetaileObject
    /// <summary>
    /// Selection mode. A value of 0 or more selects one entry, -1 sells everything, and -2 is set
    /// by the OP constructor when some parts were filtered out and the rest are sold. Call also
    /// passes this value to the callback.
    /// </summary>
    short m_desposalIndex = 0;              //< 廃棄するOPITEMのindex
    /// <summary>
    /// Step of mainFunc: 0 confirm, 1 dialog running, 10 yes, 11 no, 15 server accepted, 20
    /// slide-out, 21 result closed, 99 leave. Any other value, such as 100, matches no case.
    /// </summary>
    int m_mainStepCount = 0;                //< メインの段階
    /// <summary>
    /// Holds the slide-out animations queued by setAnimetionObject_pos; steps 1, 20 and 21 update
    /// it, and its isAllEnd gates steps 20 and 21.
    /// </summary>
    ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();    //< アニメーションオブジェクトマネージャ
    /// <summary>
    /// Offset written by the animation through its link; mainFunc adds it to the panel's home
    /// position of (90, 80) on every frame.
    /// </summary>
    private TransObject m_basePos = new TransObject();  //< ベース座標のオブジェクト

    /// <summary>
    /// Per-frame logic hook. It starts as a one-shot lambda that replaces itself with mainFunc, so
    /// the step machine first runs on the second main call.
    /// </summary>
    private CallMain m_main = null;         //< メインループ
    /// <summary>
    /// Draw hook set to drawFunc by initFunc; until init runs, draw does nothing.
    /// </summary>
    private CallMain m_draw = null;         //< 描画ループ

    /// <summary>
    /// Active dialog. Step 1 runs its main, and drawFunc draws it while it is non-null. The yes/no
    /// answers clear it, but the result dialog's button leaves it set.
    /// </summary>
    private CautionObject m_caution = null; //< 注意事項用オブジェクト

    /// <summary>
    /// 入力情報
    /// </summary>
    protected ValteRioInput m_input = null;

    /// <summary>
    /// 廃棄方法が選択された場合の遷移先クラスを受け取る変数
    /// </summary>
    public Callback m_callId = null;

    //--------------------------------------

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="scene">シーン情報</param>
    /// <param name="type">ウィンドウタイプ</param>
    /// <param name="opobj">OPITEMのポインタ配列</param>
    /// <param name="index">削除するOPITEMの添え字</param>
    public DisposalWindow(MenuScene scene, TYPE type, List<OpObject> opobj, short index = -1)
    {
        m_manager = scene;
        m_type = type;
        m_itemData = null;
        m_desposalIndex = index;

        // With index -1 the caller's list is filtered: parts for which forceCheck(serverItemId,
        // -1) returns true are counted and left out, and the rest are copied. For example, 5 parts
        // with 2 flagged keep 3 and set the index to -2; with none flagged, all 5 are kept and the
        // index stays -1.
        if (index == -1)
        {
            int cnt = 0;

            for (int i = 0; i < opobj.Count; ++i)
            {
                if (GlobalDatas.m_userdata.forceCheck(opobj[i].getSeverItemID(), -1))
                {
                    ++cnt;
                }
                else
                {
                    m_opobj_keep.Add(opobj[i]);
                }
            }

            if (0 != cnt)
            {
                m_desposalIndex = -2;
            }
        }
        else
        {
            // A fixed index points into the caller's list, so that same list object is stored
            // rather than a copy.
            m_opobj_keep = opobj;
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="scene">シーン情報</param>
    /// <param name="type">ウィンドウタイプ</param>
    /// <param name="itemdata">アイテムのデータ</param>
    /// <param name="index">削除するアイテムのインデックス</param>
    public DisposalWindow(MenuScene scene, TYPE type, ItemData itemdata, short index = -1)
    {
        m_manager = scene;
        m_type = type;
        // Item windows have no part list, so the loops over m_opobj_keep must only run when the
        // type is OP.
        m_opobj_keep = null;
        m_itemData = itemdata;
        m_desposalIndex = index;
    }

    /// <summary>
    /// 初期化関数
    /// </summary>
    public override void init()
    {
        initFunc();
    }

    /// <summary>
    /// 初期化関数
    /// </summary>
    private void initFunc()
    {
        // Resets the step machine, so every init starts again at the confirmation prompt.
        m_mainStepCount = 0;

        m_opItemDetaileObj = new OpItemDetaileObject();

        // A real index shows one entry's detail: by server item id for OP, or with 1 for an item.
        // Both -1 and -2 fall to the list forms, which pass "-1" or -1 instead.
        if (-1 != m_desposalIndex && -2 != m_desposalIndex)
        {
            // 表示するOPitemの関係で、itemのようにポインタを直接持たない
            if (TYPE.OP == m_type)
            {
                // OpObject
                m_opItemDetaileObj = OpItemDetaileObject.createObject(
                    OpItemDetaileObject.DetaileType.OP_DETAILE, m_opobj_keep[m_desposalIndex].getSeverItemID(), m_opobj_keep,
                    0);
            }
            else
            {
                // ItemData
                m_opItemDetaileObj = OpItemDetaileObject.createObject(
                    OpItemDetaileObject.DetaileType.ITEM_DETAILE, 1, m_itemData,
                    0);
            }
        }
        else
        {
            if (TYPE.OP == m_type)
            {
                // OpObject
                m_opItemDetaileObj = OpItemDetaileObject.createObject(
                    OpItemDetaileObject.DetaileType.OP_LIST, "-1", m_opobj_keep,
                    0);
            }
            else
            {
                // ItemData
                m_opItemDetaileObj = OpItemDetaileObject.createObject(
                    OpItemDetaileObject.DetaileType.ITEM_LIST, -1, m_itemData,
                    0);
            }
        }

        // Equals the position mainFunc computes while the base offset is still zero, so the first
        // frame and later frames agree.
        m_opItemDetaileObj.m_pos = new Vector3(90f, 80f, 0f);

        // The first main call only swaps in mainFunc, so no step and no panel exec runs on that
        // call; from the second call on, mainFunc runs every frame.
        m_main = () => { m_main = mainFunc; };
        m_draw = drawFunc;
    }

    /// <summary>
    /// メインループ
    /// </summary>
    /// <param name="input">入力情報</param>
    public override void main(ValteRioInput input)
    {
        // Stored before the step runs, because mainFunc, the caution dialog and the panel's exec
        // all read m_input.
        m_input = input;

        if (null != m_main)
        {
            m_main();
        }
    }

    /// <summary>
    /// メインループ
    /// </summary>
    private void mainFunc()
    {
        switch (m_mainStepCount)
        {
            case 0: /// 確認メニュー
                {
                    // Builds the confirmation text from the panel's sale value, the current
                    // capital and the projected total, bounded with Common.CLAMP against 0 and
                    // 99999999. For example, capital 1000 and a sale value of 250 show "1000
                    // CAPITAL >> 1250 CAPITAL".
                    ValteRioFontSystem.ValteRioStringData[] mes = new ValteRioFontSystem.ValteRioStringData[]
                    {
                        GameParameter.T(m_opItemDetaileObj.m_capital + "CAPITAL、確定進行販賣嗎？\n",
                            1.0f, Color.black),
                        GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),
                            1.0f, Color.blue),
                        GameParameter.T("CAPITAL >> ",
                            1.0f, Color.black),
                        GameParameter.T(Common.CLAMP(99999999, 0, GlobalDatas.m_userdata.m_capital + m_opItemDetaileObj.m_capital).ToString(),
                            1.0f, Color.red),
                        GameParameter.T("CAPITAL",
                            1.0f, Color.black),
                    };

                    /// 注意モードに切り替え
                    setCaution(mes);

                    // Moves on at once; the dialog's yes and no lambdas later set step 10 or 11.
                    ++m_mainStepCount;
                }
                break;

            case 1: ///! 注意
                {
                    //入力はしない
                    m_animManager.update();

                    // Step 1 serves both the yes/no confirmation and the result dialog opened in
                    // step 20. After a yes/no answer m_caution is null, so this guard skips the
                    // call until the step changes.
                    if (null != m_caution)
                    {
                        m_caution.main(m_input);
                    }
                }
                break;

            case 10:    // はいを押した
                {
                    // Set before endSave. Step 100 has no case, so the machine idles until the
                    // dummy path in endSave sets 20, or a network callback sets 15 or 99.
                    m_mainStepCount = 100;

                    endSave();
                }
                break;

            case 11:    // いいえを押した
                {
                    // Declining changes no data and goes straight to closing.
                    m_mainStepCount = 99;
                }
                break;

            case 15:    // 通信終わったら
                {
                    // Step 15 is reached from the disposal success callbacks, after the server
                    // replied with success. Here the sale is logged, paid and removed from local
                    // save data.
                    if (-1 != m_desposalIndex
                            && -2 != m_desposalIndex)
                    {
                        if (TYPE.OP == m_type)
                        {
                            /// ログをとる
                            LogManager.setLog(LogManager.TYPE.OP, m_opItemDetaileObj.m_opobj.getID(),
                                0, 0, GameParameter.getTimeNow_string());
                            // The OP log file is written right after each entry is added.
                            LogManager.save_file(LogManager.TYPE.OP);


                            // For a single part the payout is the part's getDisposal, not the
                            // panel's m_capital.
                            GlobalDatas.m_userdata.m_capital += m_opItemDetaileObj.m_opobj.getDisposal();
                            // Every addition is followed by bounding the capital with Common.CLAMP
                            // against 0 and 99999999.
                            GlobalDatas.m_userdata.m_capital = Common.CLAMP(99999999, 0,
                                GlobalDatas.m_userdata.m_capital);

                            // The save record is looked up by the part's server item id and
                            // removed from m_ops.
                            GlobalDatas.m_userdata.m_ops.Remove(
                                GlobalDatas.m_userdata.searchItemIDOpSaveData(m_opItemDetaileObj.m_opobj.getSeverItemID())
                                );

                            // Slides the panel out: the base offset starts at x 0 and its key asks
                            // for x -900 at frame 10, so the panel, drawn at 90 plus the base x,
                            // ends near x -810. Step 20 waits for this animation.
                            setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0);
                            m_mainStepCount = 20;
                        }
                        else
                        {
                            /// ログをとる
                            LogManager.setLog(LogManager.TYPE.ITEM, m_opItemDetaileObj.m_itemData.id,
                                0, 0, GameParameter.getTimeNow_string());
                            LogManager.save_file(LogManager.TYPE.ITEM);

                            GlobalDatas.m_userdata.m_capital += m_opItemDetaileObj.m_capital;
                            GlobalDatas.m_userdata.m_capital = Common.CLAMP(99999999, 0,
                                GlobalDatas.m_userdata.m_capital);

                            // Looks up the same ItemData object in the user's list with
                            // Array.IndexOf over a copy. If it is not found, no count changes even
                            // though capital was already added.
                            int findItemIndex = Array.IndexOf(GlobalDatas.m_userdata.m_items.ToArray(), m_opItemDetaileObj.m_itemData);
                            if (-1 != findItemIndex)
                            {
                                // A single sale takes one unit off the stack.
                                GlobalDatas.m_userdata.m_items[findItemIndex].m_num--;
                            }

                            setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0);
                            m_mainStepCount = 20;
                        }

                        m_mainStepCount = 20;
                    }
                    else
                    {
                        if (TYPE.OP == m_type)
                        {
                            // Each kept part is logged, paid and removed in turn; parts filtered
                            // out by the constructor stay in the save data.
                            for (int i = 0; i < m_opobj_keep.Count; ++i)
                            {
                                /// ログをとる
                                LogManager.setLog(LogManager.TYPE.OP, m_opobj_keep[i].getID(),
                                    0, 0, GameParameter.getTimeNow_string());
                                // The OP log is saved after every part, and once more after the
                                // loop.
                                LogManager.save_file(LogManager.TYPE.OP);

                                GlobalDatas.m_userdata.m_capital += m_opobj_keep[i].getDisposal();
                                GlobalDatas.m_userdata.m_capital = Common.CLAMP(99999999, 0,
                                    GlobalDatas.m_userdata.m_capital);

                                // Removal here uses the part's own getSaveData, not a search by
                                // server item id.
                                GlobalDatas.m_userdata.m_ops.Remove(
                                    m_opobj_keep[i].getSaveData()
                                    );
                            }

                            /// ログをとる
                            LogManager.save_file(LogManager.TYPE.OP);

                            setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0);
                            m_mainStepCount = 20;
                        }
                        else
                        {
                            // Writes one log entry per unit held, so a stack of 3 writes three
                            // entries before the single save.
                            for (int i = 0; i < m_opItemDetaileObj.m_itemData.m_num; ++i)
                            {
                                /// ログをとる
                                LogManager.setLog(LogManager.TYPE.ITEM, m_opItemDetaileObj.m_itemData.id,
                                    0, 0, GameParameter.getTimeNow_string());
                            }
                            LogManager.save_file(LogManager.TYPE.ITEM);

                            // When the whole stack is sold, its value comes from the panel's
                            // m_capital.
                            GlobalDatas.m_userdata.m_capital += m_opItemDetaileObj.m_capital;
                            GlobalDatas.m_userdata.m_capital = Common.CLAMP(99999999, 0,
                                GlobalDatas.m_userdata.m_capital);

                            int findItemIndex = Array.IndexOf(GlobalDatas.m_userdata.m_items.ToArray(), m_opItemDetaileObj.m_itemData);
                            if (-1 != findItemIndex)
                            {
                                // Selling all sets the count to zero; the entry itself stays in
                                // m_items.
                                GlobalDatas.m_userdata.m_items[findItemIndex].m_num = 0;
                            }

                            setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0);
                            m_mainStepCount = 20;
                        }

                        m_mainStepCount = 20;
                    }

                    // Every path through step 15 ends at step 20.
                    m_mainStepCount = 20;
                }
                break;

            case 20:    /// 獲得金額表示(店に売った)
                {
                    //入力はしない
                    m_animManager.update();

                    // The result dialog waits until the slide-out has finished.
                    if (!m_animManager.isAllEnd()) break;


                    // Opens the result dialog and returns to step 1 so its main runs; its button
                    // sets step 21.
                    setCautionSingleCapital();

                    m_mainStepCount = 1;
                }
                break;

            case 21:    /// 結果表示
                {
                    //入力はしない
                    m_animManager.update();

                    // Once the animations have ended, the callback is notified with
                    // m_desposalIndex and the window moves to closing.
                    if (!m_animManager.isAllEnd()) break;


                    // 廃棄方法が選択されたことを呼び出し元に通知する
                    Call();

                    m_mainStepCount = 99;
                }
                break;

            case 99:    ///! 終了
                {
                    // OP windows call popScene(2) when index -1 sold everything with nothing
                    // filtered out, or when the kept list is empty. Other OP cases and all item
                    // windows call popScene(1).
                    if (TYPE.OP == m_type)
                    {
                        if (-1 == m_desposalIndex
                                || 0 == m_opobj_keep.Count)
                        {
                            m_manager.popScene(2);
                        }
                        else
                        {
                            m_manager.popScene(1);
                        }
                    }
                    else
                    {
                        m_manager.popScene(1);
                    }
                }
                break;
        }

        // Runs every frame whatever the step: the panel follows the animated base offset and
        // receives the frame's input.
        if (null != m_opItemDetaileObj)
        {
            m_opItemDetaileObj.m_pos = new Vector3(
                90f + m_basePos.m_pos.x,
                80f + m_basePos.m_pos.y,
                m_basePos.m_pos.z);

            /// 表示実行
            m_opItemDetaileObj.exec(m_input);
        }
    }

    /// <summary>
    /// 固定フレーム毎に呼ばれるメインループ
    /// </summary>
    public override void fiexdMain()
    {
    }

    /// <summary>
    /// ドローループ
    /// </summary>
    public override void draw()
    {
        // Null until init, so a draw before init renders nothing.
        if (null != m_draw)
        {
            m_draw();
        }
    }

    /// <summary>
    /// 描画処理
    /// </summary>
    private void drawFunc()
    {
        // The 720 x 480 background is drawn first, then the dialog and the panel.
        ValteRio2DManager.drawSprite(
                GameResourcesRoot.TEXTURE_PATH + "bg/bg_list.png",
                0, 0, 720, 480, 10,
                Matrix44.createTranslate(0, 0, 0),
                0.5f, 0.5f, 0.5f, 1.0f, 0, 0, 1, 1);

        if (null != m_caution)
        {
            m_caution.draw();
        }

        if (null != m_opItemDetaileObj)
        {
            m_opItemDetaileObj.draw(true);
        }
    }


    /// <summary>
    /// 再起動時コール
    /// </summary>
    public override void restart()
    {

    }

    /// <summary>
    /// 終了コール
    /// </summary>
    public override void exit()
    {

    }

    /// <summary>
    /// ENドローが必要か
    /// </summary>
    /// <returns></returns>
    public override bool isDrawEN()
    {
        // This window asks for no EN drawing.
        return false;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    /// <summary>
    /// 呼ぶ関数をセットする関数
    /// </summary>
    /// <param name="call">関数ポインタ</param>
    public void setCallBack(Callback call)
    {
        // Replaces any earlier callback; only one is held at a time.
        this.m_callId = call;
    }

    /// <summary>
    /// 呼ぶコールバックを呼ぶ関数
    /// </summary>
    public void Call()
    {
        // Passes m_desposalIndex, which may be -1 or -2 as well as a real index. When no callback
        // is set, nothing happens.
        if (null != m_callId)
        {
            m_callId(m_desposalIndex);
        }
    }

    /// <summary>
    /// 注意を促す
    /// </summary>
    /// <param name="message">メッセージ</param>
    public void setCaution(ValteRioFontSystem.ValteRioStringData[] message, string capital = "")
    {
        // Yes sets step 10 and no sets step 11. Both clear m_caution, so step 1 stops running it
        // and drawFunc stops drawing it.
        m_caution = CautionObject.createYesNoObject(
            () =>
            {
                m_mainStepCount = 10;
                m_caution = null;
            },
            () =>
            {
                m_mainStepCount = 11;
                m_caution = null;
            },
            message);
    }

    /// <summary>
    /// 注意を促す
    /// </summary>
    public void setCautionSingleCapital()
    {
        // Shows the capital read when step 20 finishes, so it already includes the payout added in
        // step 15 or in endSave.
        ValteRioFontSystem.ValteRioStringData[] mes = new ValteRioFontSystem.ValteRioStringData[]
        {
            GameParameter.T("已賣出。\n",
                1.0f, Color.black),
            GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),
                1.0f, Color.red),
            GameParameter.T("CAPITAL",
                1.0f, Color.black),
        };

        /// 注意モードに切り替え
        {
            m_caution = CautionObject.createCheckBoxObject(
                () =>
                {
                    // Only changes the step: m_caution stays set, so the dialog is still drawn
                    // during steps 21 and 99.
                    m_mainStepCount = 21;
                },
                mes);
        }
    }

    #region アニメーション関係
    /// <summary>
    /// トランスアニメデータを作成し、追加する
    /// </summary>
    /// <param name="px">位置開始X</param>
    /// <param name="py">位置開始Y</param>
    /// <param name="pz">位置開始Z</param>
    /// <param name="frame">かかるフレーム数</param>
    /// <param name="ex">位置終了X</param>
    /// <param name="ey">位置終了Y</param>
    /// <param name="ez">位置終了Z</param>
    void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez)
    {
        // Builds a non-looping animation that starts at (px, py, pz) and has a single key asking
        // for (ex, ey, ez) at the given frame.
        ValteRioAnimetionObject anim = new ValteRioAnimetionObject(
                new Vector4(px, py, pz, 1),
                new Vector4(0f, 0f, 0f, 0f),
                new Vector4(1f, 1f, 1f, 1f),
                new Vector4(0.5f, 0.5f, 0.5f, 1.0f));

        // キーの登録
        anim.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new Vector4(ex, ey, ez, 0)));

        // The link lets each update write the moved position into m_basePos, which mainFunc then
        // reads.
        anim.m_linkObject = m_basePos;
        anim.isLoop = false;

        // Queued in m_animManager, whose isAllEnd decides when steps 20 and 21 may proceed.
        m_animManager.addObject(new ValteRioAnimObjManager.ListObject(anim, true));
        m_animManager.linkUpdate();
    }

    /// <summary>
    /// アニメーションのトランスをオブジェクトにリンクさせるため
    /// </summary>
    public class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface
    {
        // 座標
        public ValteRio.Math.Vector3 m_pos = new ValteRio.Math.Vector3();

        // コンストラクタ
        public TransObject() { }

        /// <summary>
        /// Called with the animating object; copies its current translation into m_pos.
        /// </summary>
        public void updateAnim(ValteRioAnimetionObject obj)
        {
            m_pos = obj.getValteRioVector3(ValteRioAnimetionObject.getTransForm);
        }
    }
    #endregion

    /// <summary>
    /// 廃棄通信開始
    /// 金額を加算して廃棄する処理です
    /// 送信あり、アイテム、Op共通
    /// </summary>
    private void endSave()
    {
        // With the dummy flag no server is contacted. The sale is applied here directly, without
        // log entries, and Call runs at once, before the slide-out starts.
        if (NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST)
        {
            if (-1 != m_desposalIndex
                        && -2 != m_desposalIndex)
            {
                if (TYPE.OP == m_type)
                {
                    // The single part's payout and save-record removal work as in step 15.
                    GlobalDatas.m_userdata.m_capital += m_opItemDetaileObj.m_opobj.getDisposal();
                    GlobalDatas.m_userdata.m_capital = Common.CLAMP(99999999, 0,
                        GlobalDatas.m_userdata.m_capital);

                    GlobalDatas.m_userdata.m_ops.Remove(
                        GlobalDatas.m_userdata.searchItemIDOpSaveData(m_opItemDetaileObj.m_opobj.getSeverItemID())
                        );

                    /// コールバック
                    //  濫用気味だが、通信開始しない時に
                    //  コールするようにした
                    Call();

                    // Same slide-out and step 20 as the server path, so the result dialog follows
                    // either way.
                    setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0);
                    m_mainStepCount = 20;
                }
                else
                {
                    // A single item is paid from the panel's m_capital and one unit is taken off
                    // its stack.
                    GlobalDatas.m_userdata.m_capital += m_opItemDetaileObj.m_capital;
                    GlobalDatas.m_userdata.m_capital = Common.CLAMP(99999999, 0,
                        GlobalDatas.m_userdata.m_capital);

                    int findItemIndex = Array.IndexOf(GlobalDatas.m_userdata.m_items.ToArray(), m_opItemDetaileObj.m_itemData);
                    if (-1 != findItemIndex)
                    {
                        GlobalDatas.m_userdata.m_items[findItemIndex].m_num--;
                    }

                    /// コールバック
                    //  濫用気味だが、通信開始しない時に
                    //  コールするようにした
                    Call();

                    setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0);
                    m_mainStepCount = 20;
                }
            }
            else
            {
                // For sell-all, OP parts are paid and removed one by one, while items receive the
                // panel's value and have their stack zeroed.
                if (TYPE.OP == m_type)
                {
                    for (int i = 0; i < m_opobj_keep.Count; ++i)
                    {
                        GlobalDatas.m_userdata.m_capital += m_opobj_keep[i].getDisposal();
                        GlobalDatas.m_userdata.m_capital = Common.CLAMP(99999999, 0,
                            GlobalDatas.m_userdata.m_capital);

                        GlobalDatas.m_userdata.m_ops.Remove(
                            m_opobj_keep[i].getSaveData()
                            );
                    }

                    /// コールバック
                    //  濫用気味だが、通信開始しない時に
                    //  コールするようにした
                    Call();

                    setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0);
                    m_mainStepCount = 20;
                }
                else
                {
                    GlobalDatas.m_userdata.m_capital += m_opItemDetaileObj.m_capital;
                    GlobalDatas.m_userdata.m_capital = Common.CLAMP(99999999, 0,
                        GlobalDatas.m_userdata.m_capital);

                    int findItemIndex = Array.IndexOf(GlobalDatas.m_userdata.m_items.ToArray(), m_opItemDetaileObj.m_itemData);
                    if (-1 != findItemIndex)
                    {
                        GlobalDatas.m_userdata.m_items[findItemIndex].m_num = 0;
                    }

                    /// コールバック
                    //  濫用気味だが、通信開始しない時に
                    //  コールするようにした
                    Call();

                    setAnimetionObject_pos(0, 0, 0, 10, -900, 0, 0);
                    m_mainStepCount = 20;
                }
            }

            // Returning here keeps the network requests below from starting as well.
            return;
        }

        /// 通信を行い、通信が完了したら、処理を続ける
        //    メニューシーンがポインタではないのが痛い
        //    (参照先が変更されないと、上位階層で保持しているアイテム数はわからない)
        if (TYPE.OP == m_type)
        {
            // Passes two threads to connectStart: a ticket request, whose callback sets step 99,
            // and the disposal request, whose handlers later set step 15 or 99.
            m_manager.connectStart(new NetworkThreadObject[]
            {
                    LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST
                        , () =>
                        {
                            m_mainStepCount = 99;
                        }
                        ),
                    createDisposelOpThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
            });
        }
        else
        {
            m_manager.connectStart(new NetworkThreadObject[]
            {
                    LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST
                        , () =>
                        {
                            m_mainStepCount = 99;
                        }
                        ),
                    createDisposelItemThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
        });
        }
    }

    /// <summary>
    /// オプションパーツデータの取得通信
    /// </summary>
    /// <param name="dummy">ダミーで通信せず返すかどうか</param>
    /// <returns></returns>
    NetworkThreadObject createLoadOpThread(bool dummy = true)
    {
        // Server item ids to query: the one selected part, or every kept part when the index is -1
        // or -2.
        List<string> ids = new List<string>();
        if (-1 != m_desposalIndex
                    && -2 != m_desposalIndex)
        {
            ids.Add(m_opobj_keep[m_desposalIndex].getSeverItemID());
        }
        else
        {
            for (int i = 0; i < m_opobj_keep.Count; ++i)
            {
                ids.Add(m_opobj_keep[i].getSeverItemID());
            }
        }

        // The request body is built inside the lambda when the thread sends, from the captured ids
        // list.
        return new NetworkThreadObject(
            //送信前初期化時用関数
            () =>
            {
                //通信に送信するデータの作成
                return new load_option_part_list_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    num = (short)ids.Count,
                    user_item_ids = ids.ToArray(),
                };
            },

            //受信成功時関数
            m_manager.createSuccessCall((GssProtocolBase r) =>
            {
                // A null response ends the handler with nothing changed.
                if (null == r)
                {
                    return;
                }

                load_option_part_list_R result = (load_option_part_list_R)r;

                /// データを作成し、格納する
                for (int i = 0; i < result.num; ++i)
                {
                    // Each returned part is converted and compared with the saved part of the same
                    // item id; equal pairs are skipped.
                    OpData data = OpData.createObject(result.option_part_array[i]);
                    OpData item = GlobalDatas.m_userdata.searchItemIDOpSaveData(data.item_id);

                    //データに変更がなかったら、上書きはしない
                    if (OpData.comparing(ref item, ref data)) continue;

                    try
                    {
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            ),

            m_manager.createErrorCall(() =>
            {
                //ThreadObject内で　受信失敗になります
                return;
            }),

            dummy
            );
    }

    /// <summary>
    /// オプションパーツ廃棄IDの送信(マスタ)
    /// </summary>
    /// <param name="dummy">ダミーで通信せず返すかどうか</param>
    /// <returns></returns>
    NetworkThreadObject createLoadMasterOpThread(bool dummy = true)
    {
        // Uses master ids from getID, not server item ids, for the same single or all selection.
        List<int> ids = new List<int>();
        if (-1 != m_desposalIndex
                    && -2 != m_desposalIndex)
        {
            ids.Add(m_opobj_keep[m_desposalIndex].getID());
        }
        else
        {
            for (int i = 0; i < m_opobj_keep.Count; ++i)
            {
                ids.Add(m_opobj_keep[i].getID());
            }
        }

        return new NetworkThreadObject(
            //送信前初期化時用関数
            () =>
            {
                //通信に送信するデータの作成
                //上のもの、仕様設計書上 ユーザID、受付IDが記載されているが、本文ではない。
                return new get_master_option_part_Q()
                {
                    num = (short)ids.Count,
                    id_array = ids.ToArray(),
                };
            },

            //受信成功時関数
            m_manager.createSuccessCall((GssProtocolBase r) =>
            {
                if (null == r)
                {
                    return;
                }

                // The response is cast to the master reply type before it is read.
                get_master_option_part_R result = (get_master_option_part_R)r;

                /// データを作成し、格納する
                for (int i = 0; i < result.num; ++i)
                {
                    // Each master entry is compared with the local database entry of the same ID;
                    // equal entries are skipped.
                    DataBaseOptionParts.OptionPartsInfo masterOpps = DataBaseOptionParts.OptionPartsInfo.createObject(result.option_part_master[i]);
                    DataBaseOptionParts.OptionPartsInfo serch = DataBaseOptionParts.searchIDInfo(masterOpps.ID);

                    //データに変更がなかったら、上書きはしない
                    if (DataBaseOptionParts.OptionPartsInfo.comp(serch, masterOpps)) continue;
                }
            }
            ),

            m_manager.createErrorCall(() =>
            {
                //ThreadObject内で　受信失敗になります
                return;
            }),

            dummy
            );
    }

    /// <summary>
    /// オプションパーツ廃棄結果送信
    /// </summary>
    /// <param name="dummy">ダミーで通信せず返すかどうか</param>
    /// <returns></returns>
    NetworkThreadObject createDisposelOpThread(bool dummy = true)
    {
        // Builds the disposal list and the total sent with it. For example, kept parts worth 100,
        // 40 and 60 send three ids and capital 200, while a real index sends one id and that
        // part's value.
        List<string> ids = new List<string>();
        int capital = 0;
        if (-1 != m_desposalIndex
                    && -2 != m_desposalIndex)
        {
            ids.Add(m_opobj_keep[m_desposalIndex].getSeverItemID());
            capital = m_opobj_keep[m_desposalIndex].getDisposal();
        }
        else
        {
            for (int i = 0; i < m_opobj_keep.Count; ++i)
            {
                ids.Add(m_opobj_keep[i].getSeverItemID());
                capital += m_opobj_keep[i].getDisposal();
            }
        }

        // The ticket id is read inside the lambda at send time, after the ticket thread listed
        // before this one in endSave.
        return new NetworkThreadObject(
            //送信前初期化時用関数
            () =>
            {
                //通信に送信するデータの作成
                //上のもの、仕様設計書上 ユーザID、受付IDが記載されているが、本文ではない。
                return new disposal_option_part_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    ticket_id = LocalSaveData.getTicketID(),
                    num = (short)ids.Count,
                    disposal_list = ids.ToArray(),
                    capital = capital,
                };
            },

            //受信成功時関数
            m_manager.createSuccessCall((GssProtocolBase r) =>
            {
                // Every outcome deletes the ticket id. A null or unsuccessful reply closes the
                // window through step 99 with local data unchanged.
                if (null == r)
                {
                    LocalSaveData.deleteTicketID();
                    m_mainStepCount = 99;
                    return;
                }

                disposal_option_part_R result = (disposal_option_part_R)r;

                if (1 != result.success)
                {
                    LocalSaveData.deleteTicketID();
                    m_mainStepCount = 99;
                    return;
                }

                LocalSaveData.deleteTicketID();

                // Only a reply with success equal to 1 reaches step 15, which applies the sale
                // locally.
                m_mainStepCount = 15;
            }
            ),

            m_manager.createErrorCall(() =>
            {
                // A communication error also discards the ticket and closes the window without
                // selling.
                LocalSaveData.deleteTicketID();
                //ThreadObject内で　受信失敗になります

                m_mainStepCount = 99;
            }),

            dummy
            );
    }
    /// <summary>
    /// アイテムデータの取得通信
    /// </summary>
    /// <param name="dummy">ダミーで通信せず返すかどうか</param>
    /// <returns></returns>
    NetworkThreadObject createLoadItemThread(bool dummy = true)
    {
        // For items the list repeats the same item id: one copy when the index is not -1, and
        // m_num copies when selling all.
        List<string> ids = new List<string>();
        if (-1 != m_desposalIndex)
        {
            ids.Add(m_itemData.id.ToString());
        }
        else
        {
            for (int i = 0; i < m_itemData.m_num; ++i)
            {
                ids.Add(m_itemData.id.ToString());
            }
        }

        return new NetworkThreadObject(
            //送信前初期化時用関数
            () =>
            {
                //通信に送信するデータの作成
                return new load_item_list_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    num = (short)ids.Count,
                    user_item_ids = ids.ToArray(),
                };
            },

            //受信成功時関数
            m_manager.createSuccessCall((GssProtocolBase r) =>
            {
                if (null == r)
                {
                    return;
                }

                // The response is cast to the item list reply before it is read.
                load_item_list_R result = (load_item_list_R)r;

                /// データを作成し、格納する
                for (int i = 0; i < result.num; ++i)
                {
                    // Each returned item is compared with the saved item of the same id; equal
                    // pairs are skipped.
                    ItemData data = ItemData.createObject(result.item_array[i]);
                    ItemData item = GlobalDatas.m_userdata.searchItemIDItemSaveData(data.id);

                    //データに変更がなかったら、上書きはしない
                    if (ItemData.comparing(ref item, ref data)) continue;

                    try
                    {
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            ),

            m_manager.createErrorCall(() =>
            {
                //ThreadObject内で　受信失敗になります
                return;
            }),

            dummy
            );
    }

    /// <summary>
    /// アイテム廃棄のマスタ取得通信
    /// </summary>
    /// <param name="dummy">ダミーで通信せず返すかどうか</param>
    /// <returns></returns>
    NetworkThreadObject createLoadMasterItemThread(bool dummy = true)
    {
        // Same single or all rule as the item list request, using the integer item id.
        List<int> ids = new List<int>();
        if (-1 != m_desposalIndex)
        {
            ids.Add(m_itemData.id);
        }
        else
        {
            for (int i = 0; i < m_itemData.m_num; ++i)
            {
                ids.Add(m_itemData.id);
            }
        }

        return new NetworkThreadObject(
            //送信前初期化時用関数
            () =>
            {
                //通信に送信するデータの作成
                //上のもの、仕様設計書上 ユーザID、受付IDが記載されているが、本文ではない。
                return new get_master_item_Q()
                {
                    num = (short)ids.Count,
                    id_array = ids.ToArray(),
                };
            },

            //受信成功時関数
            m_manager.createSuccessCall((GssProtocolBase r) =>
            {
                if (null == r)
                {
                    return;
                }

                get_master_item_R result = (get_master_item_R)r;

                /// データを作成し、格納する
                for (int i = 0; i < result.num; ++i)
                {
                    // Each master item is compared with the local database entry of the same ID;
                    // equal entries are skipped.
                    DataBaseItem.ItemInfo masterItem = DataBaseItem.ItemInfo.createObject(result.item_master[i]);
                    DataBaseItem.ItemInfo serch = DataBaseItem.searchIDInfo(masterItem.ID);

                    //データに変更がなかったら、上書きはしない
                    if (DataBaseItem.ItemInfo.comp(serch, masterItem)) continue;
                }
            }
            ),

            m_manager.createErrorCall(() =>
            {
                //ThreadObject内で　受信失敗になります
                return;
            }),

            dummy
            );
    }

    /// <summary>
    /// アイテム廃棄結果送信
    /// </summary>
    /// <param name="dummy">ダミーで通信せず返すかどうか</param>
    /// <returns></returns>
    NetworkThreadObject createDisposelItemThread(bool dummy = true)
    {
        // The total is the master DisaposalPrice times the number of units. For example, m_num 3
        // at 50 each sends three ids and capital 150.
        List<string> ids = new List<string>();
        int capital = 0;
        if (-1 != m_desposalIndex)
        {
            ids.Add(m_itemData.id.ToString());
            // searchIDInfo's result is used directly, so the item id must exist in DataBaseItem.
            capital = DataBaseItem.searchIDInfo(m_itemData.id).DisaposalPrice;
        }
        else
        {
            for (int i = 0; i < m_itemData.m_num; ++i)
            {
                ids.Add(m_itemData.id.ToString());
                capital += DataBaseItem.searchIDInfo(m_itemData.id).DisaposalPrice;
            }
        }

        return new NetworkThreadObject(
            //送信前初期化時用関数
            () =>
            {
                //通信に送信するデータの作成
                //上のもの、仕様設計書上 ユーザID、受付IDが記載されているが、本文ではない。
                return new disposal_item_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    ticket_id = LocalSaveData.getTicketID(),
                    num = (short)ids.Count,
                    disposal_list = ids.ToArray(),
                    capital = capital,
                };
            },

            //受信成功時関数
            m_manager.createSuccessCall((GssProtocolBase r) =>
            {
                // Outcomes are handled as for option parts: the ticket is deleted in every case,
                // failure goes to step 99, and success goes to step 15.
                if (null == r)
                {
                    LocalSaveData.deleteTicketID();
                    m_mainStepCount = 99;
                    return;
                }

                disposal_item_R result = (disposal_item_R)r;

                if (1 != result.success)
                {
                    LocalSaveData.deleteTicketID();
                    m_mainStepCount = 99;
                    return;
                }

                LocalSaveData.deleteTicketID();

                // Step 15 then logs the sale, pays it out and reduces the item count locally.
                m_mainStepCount = 15;
            }),

            m_manager.createErrorCall(() =>
            {
                // A communication error discards the ticket and closes the window without selling.
                LocalSaveData.deleteTicketID();
                //ThreadObject内で　受信失敗になります

                m_mainStepCount = 99;
            }),

            dummy
            );
    }

    /// <summary>
    /// メイン・描画ループ用の関数
    /// </summary>
    private delegate void CallMain();

    /// <summary>
    /// 廃棄方法が選択されたときに呼ぶ関数
    /// </summary>
    /// <param name="index">廃棄したOPITEMの添え字</param>
    public delegate void Callback(short index);

    /// <summary>
    /// ウィンドウタイプ
    /// </summary>
    public enum TYPE : int
    {
        /// <summary>
        /// Selects the option part path built on m_opobj_keep.
        /// </summary>
        OP = 0,
        /// <summary>
        /// Selects the item path built on m_itemData.
        /// </summary>
        ITEM = 1,
    }
}
