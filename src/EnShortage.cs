/*
 * Runs the submenu shown when quest EN runs short: it counts the player's stock of items 80000101
 * and 80000102 and lets the player pick one to use or, with neither, go to the shop. `init` and
 * `restart` rebuild the counts, texts, button layout and selection from `GlobalDatas.m_userdata`,
 * and `draw` renders that state each frame. `main` handles touches: the confirm button plays a
 * short animation, and when it ends the scene either opens the shop or starts a chain of network
 * threads. The chain ends by setting `m_connect` to 2. On the next frame `main` then applies the
 * item locally, refills EN, saves, fires `m_useCall` and pops the scene.
 */
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using System;
using System.Collections.Generic;
using UnityEngine;

internal class EnShortage : MenuScene.MenuSubScene
{
    /// <summary>
    /// Invoked by `useCall` with true, only after an item has been applied in `main`; stays null
    /// unless `setCallBack` is called.
    /// </summary>
    public EnShortage.Callback m_useCall;
    private ValteRioTouchButton m_select;
    private ValteRioTouchButton m_return;
    private MenuScene m_manager;
    /// <summary>
    /// Stock of item 80000101 taken from the inventory list; `m_item_num2` holds the same for item
    /// 80000102, and their sum decides between the use-item and go-to-shop layouts.
    /// </summary>
    private int m_item_num;
    private int m_item_num2;
    /// <summary>
    /// Connection state read by `main`: 0 idle, 1 threads in flight (input ignored), 2 finished so
    /// the item is applied on the next frame. Error callbacks return it to 0.
    /// </summary>
    private byte m_connect;
    private ThumbnailObject m_thumbnail;
    private ThumbnailObject m_thumbnail2;
    private SpriteAnimeObject m_animObj;
    private string m_text_01;
    private string m_text_02;
    private SpriteAnimeObject m_touch_button_anim;
    /// <summary>
    /// Remembers what the confirm animation leads to once it ends: 1 opens the shop, 2 starts the
    /// item-use connection, 0 after handling.
    /// </summary>
    private int m_touch_button_save;
    /// <summary>
    /// Time at which EN will be fully back, computed in `init` and `restart` and printed by `draw`.
    /// </summary>
    private DateTime m_time;
    /// <summary>
    /// Selected item: 0 means item 80000101 and 1 means item 80000102. It is loaded from
    /// `LocalSaveData.m_en_select`, written back after a successful use, and restored from it when
    /// a request fails.
    /// </summary>
    private byte m_select_no;
    private static int design_no = 0;

    /// <summary>
    /// Placeholders only; `init` replaces the thumbnails and animation object with real loaded
    /// ones.
    /// </summary>
    public EnShortage(MenuScene manager)
    {
        this.m_select = new ValteRioTouchButton();
        this.m_return = new ValteRioTouchButton();
        this.m_thumbnail = new ThumbnailObject();
        this.m_thumbnail2 = new ThumbnailObject();
        this.m_animObj = new SpriteAnimeObject();
        this.m_text_01 = string.Empty;
        this.m_text_02 = string.Empty;
        this.m_time = new DateTime();
        this.m_manager = manager;
        return;
    }

    public void useCall()
    {
        if (this.m_useCall != null)
        {
            this.m_useCall(true);
        }
        return;
    }

    /// <summary>
    /// The item to use is fixed when the threads are built, because both thread builders read
    /// `m_select_no` now and capture the result in their closures.
    /// </summary>
    private void connectStart()
    {
        if (!NetworkSetting.IS_DUMMY_CONNECT_QUEST)
        {
            // Runs in order: get a ticket, load the chosen item, sync time, spend the item with
            // that ticket, then reload user info. A successful item use queues `createEndCall`,
            // which is what moves `m_connect` to 2.
            this.m_manager.connectStart(new NetworkThreadObject[] { LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null, false, String.Empty), this.createItemLoadThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST), NetworkThread.createTimeThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null), this.createItemUseThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST), NetworkThread.createLoadUserInfoThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST) });
            return;
        }
        else
        {
            // With dummy quest connections no request is sent and `main` applies the item directly
            // on the next frame.
            this.m_connect = 2;
        }
        return;
    }

    /// <summary>
    /// Builds the final thread that is queued after a successful item use; its setup returns null,
    /// so it only carries the success and error callbacks.
    /// </summary>
    private NetworkThreadObject createEndCall()
    {
        NetworkThreadObject.connectSetup setup = () => null;
        NetworkThreadObject.connectSuccess callback = (r) =>
        {
            // The ticket is dropped before the local save so the saved data holds no used ticket.
            LocalSaveData.deleteTicketID();
            // Any exception from the save is caught and ignored, so `m_connect` still reaches 2
            // and `main` finishes the use.
            try
            {
                GlobalDatas.saveFunc();
            }
            catch (Exception)
            {
            }
            this.m_connect = 2;
            return;
        };
        MenuScene.addCallback callback2 = () =>
        {
            return;
        };
        return new NetworkThreadObject(setup, this.m_manager.createSuccessCall(callback), this.m_manager.createErrorCall(callback2), true, 0, 0, false, String.Empty);
    }

    /// <summary>
    /// Requests the server item list for the selected item only when the local stock of that item
    /// is above zero. If neither test passes, the list is empty and `num` is 0.
    /// </summary>
    private NetworkThreadObject createItemLoadThread(bool dummy = true)
    {
        List<string> ids = new List<string>();
        if ((this.m_select_no == 0) && (GlobalDatas.m_userdata.searchItemIDItemSaveData(80000101).m_num > 0))
        {
            ids.Add("80000101");
        }
        else if ((this.m_select_no == 1) && (GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num > 0))
        {
            ids.Add("80000102");
        }
        NetworkThreadObject.connectSetup setup = () =>
        {
            load_item_list_Q eq = new load_item_list_Q();
            eq.user_id = LocalSaveData.getUserID();
            eq.num = (short)ids.Count;
            eq.user_item_ids = ids.ToArray();
            return eq;
        };
        NetworkThreadObject.connectSuccess callback = delegate (GssProtocolBase r)
        {
            if (r != null)
            {
                load_item_list_R _r = (load_item_list_R)r;
                if (_r.success == 1)
                {
                }
            }
            return;
        };
        // On failure the scene returns to idle and the selection goes back to the last saved one,
        // dropping any unsaved tap on a thumbnail.
        MenuScene.addCallback callback2 = () =>
        {
            this.m_connect = 0;
            this.m_select_no = LocalSaveData.m_en_select;
            return;
        };
        return new NetworkThreadObject(setup, this.m_manager.createSuccessCall(callback), this.m_manager.createErrorCall(callback2), dummy, 200, 0, false, String.Empty);
    }

    /// <summary>
    /// Builds the request that spends one item. `useItem` stays 0 when the selected item has no
    /// local stock, for example select 1 with zero of item 80000102.
    /// </summary>
    private NetworkThreadObject createItemUseThread(bool dummy = true)
    {
        int useItem = 0;
        if ((this.m_select_no == 0) && (GlobalDatas.m_userdata.searchItemIDItemSaveData(80000101).m_num > 0))
        {
            useItem = 80000101;
        }
        else if ((this.m_select_no == 1) && (GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num > 0))
        {
            useItem = 80000102;
        }
        NetworkThreadObject.connectSetup setup = () =>
        {
            use_item_one_Q dq = new use_item_one_Q();
            dq.user_id = LocalSaveData.getUserID();
            dq.ticket_id = LocalSaveData.getTicketID();
            // Sends the current EN value along with the ticket obtained by the first thread of the
            // chain.
            dq.now_en = GlobalDatas.m_userdata.UpdateActionEn;
            dq.item_id = useItem;
            return dq;
        };
        NetworkThreadObject.connectSuccess callback = delegate (GssProtocolBase r) {
            if (r != null)
            {
                use_item_one_R _r = (use_item_one_R)r;
                if (_r.success == 1)
                {
                    // Only a response with `success == 1` queues the end call; any other result
                    // leaves `m_connect` at 1.
                    this.m_manager.addConnectObject(new NetworkThreadObject[] { this.createEndCall() });
                }
            }
            return;
        };
        // Unlike the load-list error path, this one also discards the ticket, because the ticket
        // was taken for this use.
        MenuScene.addCallback f = delegate {
            LocalSaveData.deleteTicketID();
            this.m_connect = 0;
            this.m_select_no = LocalSaveData.m_en_select;
            return;
        };
        return new NetworkThreadObject(setup, this.m_manager.createSuccessCall(callback), this.m_manager.createErrorCall(f), dummy, 200, 0, false, String.Empty);
    }

    /// <summary>
    /// Loads the user record, copies `action_en` of its first entry into `LoaclPoint`, and on
    /// success queues the same end call as the item use.
    /// </summary>
    private NetworkThreadObject createPlayerInfoThread(bool dummy = true)
    {
        NetworkThreadObject.connectSetup setup = () =>
        {
            load_user_info_Q eq = new load_user_info_Q();
            eq.user_id = (int)GlobalDatas.m_userdata.m_userID;
            return eq;
        };
        NetworkThreadObject.connectSuccess callback = delegate (GssProtocolBase r)
        {
            if (r != null)
            {
                load_user_info_R _r = (load_user_info_R)r;
                if (_r.success == 1)
                {
                    GlobalDatas.m_userdata.LoaclPoint = _r.info[0].action_en;
                    this.m_manager.addConnectObject(new NetworkThreadObject[] { this.createEndCall() });
                }
            }
            return;
        };
        MenuScene.addCallback callback2 = () =>
        {
            this.m_connect = 0;
            this.m_select_no = LocalSaveData.m_en_select;
            return;
        };
        return new NetworkThreadObject(setup, this.m_manager.createSuccessCall(callback), this.m_manager.createErrorCall(callback2), dummy, 200, 0, false, String.Empty);
    }

    public override bool isDrawEN()
    {
        return false;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    /// <summary>
    /// Draw order sets layering: background, quest animation, operator sprite, the two message
    /// lines, confirm button, item area, EN texts, return button and, last, the confirm animation
    /// while it plays.
    /// </summary>
    public override void draw()
    {
        ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_quest.png", 0f, 0f, 720f, 480f, 10f, ValteRio.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
        this.m_animObj.Draw();
        ValteRio2DManager.drawSprite(GameParameter.createOperatorPath(LocalSaveData.getOperator()), 0f, -272f, 256f, 0f, 0f, ValteRio.Math.Matrix44.createScale(1.35f, 1.35f, 1f) * ValteRio.Math.Matrix44.createTranslate(-54.8f, 480f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
        ValteRio2DManager.drawText(this.m_text_01, 420f, 75f, 0f, new UnityEngine.Color?(new Color(0f, 0f, 0f)), 12f, 12f, TextAnchor.UpperCenter);
        ValteRio2DManager.drawText(this.m_text_02, 420f, 115f, 0f, new UnityEngine.Color?(new Color(0f, 0f, 0f)), 12f, 12f, TextAnchor.UpperCenter);
        this.m_select.draw();
        float num = 0f;
        // Item labels and thumbnails appear only when at least one item is owned; a `m_select_no`
        // other than 0 or 1 draws no label.
        if ((this.m_item_num + this.m_item_num2) >= 1)
        {
            if (this.m_select_no != 0)
            {
                if (this.m_select_no == 1)
                {
                    // The text size passed to `drawText` is the value returned by
                    // `getStringSafeSize_Width` for this label with 12 and 185.
                    num = ValteRio2DManager.getStringSafeSize_Width("任務ＥＮ回復（自己専用）", 12f, 185f);
                    ValteRio2DManager.drawText("任務ＥＮ回復（自己専用）", 395f, 315f, 0f, new UnityEngine.Color?(new Color(1f, 0f, 0f)), num, 12f, TextAnchor.UpperLeft);
                    ValteRio2DManager.drawText("選取中", 440f, 350f, 0f, new UnityEngine.Color?(new Color(0f, 0f, 0f)), 10f, 10f, TextAnchor.UpperLeft);
                }
            }
            else
            {
                num = ValteRio2DManager.getStringSafeSize_Width("任務ＥＮ回復", 12f, 185f);
                ValteRio2DManager.drawText("任務ＥＮ回復", 395f, 315f, 0f, new UnityEngine.Color?(new Color(1f, 0f, 0f)), num, 12f, TextAnchor.UpperLeft);
                ValteRio2DManager.drawText("選取中", 440f, 350f, 0f, new UnityEngine.Color?(new Color(0f, 0f, 0f)), 10f, 10f, TextAnchor.UpperLeft);
            }
            this.m_thumbnail.draw();
            this.m_thumbnail.drawIcon();
            this.m_thumbnail2.draw();
            this.m_thumbnail2.drawIcon();
        }
        ValteRio2DManager.drawText("回復3分之1ＥＮ", 400f, 390f, 0f, new UnityEngine.Color?(new Color(0f, 0f, 0f)), 12f, 12f, TextAnchor.UpperCenter);
        // Each field of `m_time` is padded to two digits, e.g. 3 March 09:05 prints as "03/03
        // 09:05" before the suffix.
        ValteRio2DManager.drawText(string.Format("{0:00}", this.m_time.Month) + "/" + string.Format("{0:00}", this.m_time.Day) + " " + string.Format("{0:00}", this.m_time.Hour) + ":" + string.Format("{0:00}", this.m_time.Minute) + " 全部回復", 400f, 420f, 0f, new UnityEngine.Color?(new Color(0f, 0f, 0f)), 12f, 12f, TextAnchor.UpperCenter);
        this.m_return.draw();
        if (this.m_touch_button_anim != null)
        {
            // The confirm animation is advanced here in `draw`; `main` only polls `isEnd` on it.
            this.m_touch_button_anim.Update();
            this.m_touch_button_anim.Draw();
        }
        return;
    }

    /// <summary>
    /// Entering the scene syncs the time; leaving it reloads save data.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[] { NetworkThread.createTimeThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null) };
    }

    public override NetworkThreadObject[] returnConnect()
    {
        NetworkThreadObject[] objArray1 = new NetworkThreadObject[] { NetworkThread.createLoadSaveDataThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
        return objArray1;
    }

    public void setCallBack(Callback call)
    {
        this.m_useCall = call;
        return;
    }

    /// <summary>
    /// Sets the whole screen up from the saved selection and current inventory; `restart` repeats
    /// most of it without recreating the thumbnails, return button or animation object.
    /// </summary>
    public override void init()
    {
        this.m_select_no = LocalSaveData.m_en_select;
        this.m_item_num = 0;
        this.m_item_num2 = 0;
        // Counts are summed over every matching inventory entry, so duplicate entries for the same
        // id add up.
        for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++)
        {
            if (GlobalDatas.m_userdata.m_items[i].id == 80000101)
            {
                this.m_item_num += GlobalDatas.m_userdata.m_items[i].m_num;
            }
        }
        for (int j = 0; j < GlobalDatas.m_userdata.m_items.Count; j++)
        {
            if (GlobalDatas.m_userdata.m_items[j].id == 80000102)
            {
                this.m_item_num2 += GlobalDatas.m_userdata.m_items[j].m_num;
            }
        }
        this.m_animObj = new SpriteAnimeObject();
        this.m_animObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
        // Animation sequence 12 is the layout with items and 13 the one without.
        this.m_animObj.ChangeSeq(((this.m_item_num + this.m_item_num2) >= 1) ? (short)12 : (short)13);
        this.m_animObj.m_scale = new Vector3(1f, 1f, 1f);
        this.m_animObj.m_pos = new Vector3(0f, 0f, 0f);
        this.m_select.Width = 240f;
        this.m_select.Height = 70f;
        // With items the confirm button centres at (120+285, 35+220) = (405, 255); without any it
        // moves 48 down to y = 303, matching the 48 offset of the shop animation in `main`.
        this.m_select.Pos.Set(this.m_select.Width / 2f + 285f, this.m_select.Height / 2f + 220f + (((this.m_item_num + this.m_item_num2) >= 1) ? 0 : 48), 0f);
        this.m_select.EnableText = false;
        this.m_select.EnableTexture = false;
        this.m_select.m_touchSe = 4;
        SpriteAnimeObject object1 = new SpriteAnimeObject();
        object1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        object1.ChangeSeq(4);
        this.m_return.setSpriteAnime(object1, 0f, 0f, false, false);
        this.m_return.Pos.Set(630f, 380f, 0f);
        this.m_return.noTouchIndex = 4;
        this.m_return.onTouchIndex = 5;
        this.m_return.Width = 80f;
        this.m_return.Height = 80f;
        this.m_return.m_touchSe = 3;
        this.m_thumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(80000101), false, 0);
        this.m_thumbnail.m_pos = new Vector2(220f, 295f);
        this.m_thumbnail.setImageSize(80f, 80f);
        this.m_thumbnail.addNumIcon(this.m_item_num);
        this.m_thumbnail.m_button.m_touchSe = 1;
        this.m_thumbnail2 = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(80000102), false, 0);
        this.m_thumbnail2.m_pos = new Vector2(310f, 295f);
        this.m_thumbnail2.setImageSize(80f, 80f);
        this.m_thumbnail2.addNumIcon((byte) this.m_item_num2);
        this.m_thumbnail2.m_button.m_touchSe = 1;
        // With no items the second line offers the shop, otherwise it offers to use EN recovery.
        if ((this.m_item_num + this.m_item_num2) < 1)
        {
            this.m_text_01 = "進行任務所需EN不足。";
            this.m_text_02 = "前往商城嗎？";
        }
        else
        {
            this.m_text_01 = "進行任務所需EN不足。";
            this.m_text_02 = "使用EN回復嗎？";
        }
        // Moves the selection off an item with no stock. With both counts zero, a saved 0 becomes
        // 1 and stays there, which `draw` hides because nothing is owned.
        if ((this.m_select_no == 0) && (this.m_item_num == 0))
        {
            this.m_select_no = 1;
        }
        else if ((this.m_select_no == 1) && (this.m_item_num2 == 0))
        {
            this.m_select_no = 0;
        }
        // The selected thumbnail is shown undimmed with its button inactive; the other is dimmed
        // and stays tappable.
        if (this.m_select_no == 0)
        {
            this.m_thumbnail.setDim(false);
            this.m_thumbnail.m_button.m_active = false;
            this.m_thumbnail2.setDim(true);
            this.m_thumbnail2.m_button.m_active = true;
        }
        else
        {
            this.m_thumbnail.setDim(true);
            this.m_thumbnail.m_button.m_active = true;
            this.m_thumbnail2.setDim(false);
            this.m_thumbnail2.m_button.m_active = false;
        }
        // Each missing EN point counts as 3 minutes, e.g. max 50 with 20 left gives now plus 90
        // minutes.
        this.m_time = DateTime.Now.AddMinutes((double) ((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3f));
        return;
    }

    /// <summary>
    /// Called when the scene comes back to the front, such as after the shop, to pick up a changed
    /// inventory.
    /// </summary>
    public override void restart()
    {
        ValteRioDebugLogSystem.debugLog("回到本地");
        this.m_select_no = LocalSaveData.m_en_select;
        this.m_item_num = 0;
        // Here each matching entry overwrites the count, so the last matching entry's amount is
        // used rather than a sum as in `init`.
        for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++)
        {
            if (GlobalDatas.m_userdata.m_items[i].id == 80000101)
            {
                this.m_item_num = GlobalDatas.m_userdata.m_items[i].m_num;
            }
        }
        this.m_item_num2 = 0;
        for (int j = 0; j < GlobalDatas.m_userdata.m_items.Count; j++)
        {
            if (GlobalDatas.m_userdata.m_items[j].id == 80000102)
            {
                this.m_item_num2 = GlobalDatas.m_userdata.m_items[j].m_num;
            }
        }
        this.m_animObj.ChangeSeq(((this.m_item_num + this.m_item_num2) >= 1) ? (short)12 : (short)13);
        this.m_animObj.Update();
        this.m_select.Pos.Set(this.m_select.Width / 2f + 285f, this.m_select.Height / 2f + 220f + (((this.m_item_num + this.m_item_num2) >= 1) ? 0 : 48), 0f);
        if ((this.m_item_num + this.m_item_num2) < 1)
        {
            this.m_text_01 = "進行任務所需EN不足。";
            this.m_text_02 = "前往商城嗎？";
        }
        else
        {
            this.m_text_01 = "進行任務所需EN不足。";
            this.m_text_02 = "使用任務EN回復嗎？";
        }
        this.m_time = DateTime.Now.AddMinutes((double) ((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3f));
        // Refreshes the count badges on the thumbnails already built by `init`.
        this.m_thumbnail.addNumIcon(this.m_item_num);
        this.m_thumbnail.setImageSize(80f, 80f);
        this.m_thumbnail2.addNumIcon(this.m_item_num2);
        this.m_thumbnail2.setImageSize(80f, 80f);
        if ((this.m_select_no == 0) && (this.m_item_num == 0))
        {
            this.m_select_no = 1;
        }
        else if ((this.m_select_no == 1) && (this.m_item_num2 == 0))
        {
            this.m_select_no = 0;
        }
        if (this.m_select_no == 0)
        {
            this.m_thumbnail.setDim(false);
            this.m_thumbnail.m_button.m_active = false;
            this.m_thumbnail2.setDim(true);
            this.m_thumbnail2.m_button.m_active = true;
        }
        else
        {
            this.m_thumbnail.setDim(true);
            this.m_thumbnail.m_button.m_active = true;
            this.m_thumbnail2.setDim(false);
            this.m_thumbnail2.m_button.m_active = false;
        }
        return;
    }

    /// <summary>
    /// Checks run in priority order: a playing confirm animation, then the connection state, then
    /// thumbnail taps, the confirm button, and the return button or back key. Only one of them acts
    /// per frame.
    /// </summary>
    public override void main(ValteRioInput input)
    {
        // While the confirm animation plays all input is ignored; when it ends, the choice stored
        // in `m_touch_button_save` is carried out.
        if (this.m_touch_button_anim != null)
        {
            if (this.m_touch_button_anim.isEnd())
            {
                this.m_touch_button_anim = null;
                if (this.m_touch_button_save == 1)
                {
                    WebMenu menu1 = new WebMenu(false, this.m_manager, NetworkConnectList.SHOP, 0, (WebMenu.WebCloseCallBack)null);
                    this.m_manager.addSubScene(new MenuScene.MenuSubScene[] { menu1 });
                }
                else
                {
                    this.m_connect = 1;
                    this.connectStart();
                }
                this.m_touch_button_save = 0;
            }
            return;
        }
        // Input stays blocked while the network chain runs.
        if (this.m_connect == 1)
        {
            return;
        }
        // The server chain (or the dummy path) has finished, so the local data is brought in line
        // with it and the scene closes.
        if (this.m_connect == 2)
        {
            int usedItem = 0;
            // One unit of the selected item is taken from local stock only if some remains;
            // otherwise `usedItem` stays 0 and is logged as such.
            if ((this.m_select_no == 0) && (GlobalDatas.m_userdata.searchItemIDItemSaveData(80000101).m_num > 0))
            {
                GlobalDatas.m_userdata.searchItemIDItemSaveData(80000101).m_num -= 1;
                usedItem = 80000101;
            }
            else if ((this.m_select_no == 1) && (GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num > 0))
            {
                GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num -= 1;
                usedItem = 80000102;
            }
            // EN is refilled to the maximum, and the selection is saved so the next visit starts
            // on the same item.
            GlobalDatas.m_userdata.LoaclPoint = GlobalDatas.m_userdata.m_maxEN;
            LocalSaveData.m_en_select = this.m_select_no;
            LocalSaveData.save_file();
            ValteRioDebugLogSystem.debugLog("已使用種類：" + LocalSaveData.m_en_select);
            LogManager.setLog(LogManager.TYPE.ITEM, usedItem, 0, 6, GameParameter.getTimeNow_string());
            LogManager.save_file(LogManager.TYPE.ITEM);
            this.useCall();
            // `useCall` runs before the pop so the caller sees the use while this scene is still
            // on the stack.
            this.m_manager.popScene(1);
            return;
        }
        // A thumbnail tap counts only when its item is owned, and switches the selection only when
        // the other item was selected.
        if ((this.m_item_num > 0) && this.m_thumbnail.isTouchUp(input))
        {
            if (this.m_select_no == 1)
            {
                this.m_select_no = 0;
                this.m_thumbnail.setDim(false);
                this.m_thumbnail.m_button.m_active = false;
                this.m_thumbnail2.setDim(true);
                this.m_thumbnail2.m_button.m_active = true;
            }
            return;
        }
        if ((this.m_item_num2 > 0) && this.m_thumbnail2.isTouchUp(input))
        {
            if (this.m_select_no == 0)
            {
                this.m_select_no = 1;
                this.m_thumbnail.setDim(true);
                this.m_thumbnail.m_button.m_active = true;
                this.m_thumbnail2.setDim(false);
                this.m_thumbnail2.m_button.m_active = false;
            }
            return;
        }
        if (this.m_select.isTouchUp(input))
        {
            // With nothing owned the confirm button leads to the shop; the animation is offset 48
            // down to match the lowered button.
            if ((this.m_item_num == 0) && (this.m_item_num2 == 0))
            {
                this.m_touch_button_save = 1;
                this.m_touch_button_anim = new SpriteAnimeObject();
                this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
                this.m_touch_button_anim.ChangeSeq(81);
                this.m_touch_button_anim.m_pos.Set(0f, 48f, 0f);
                return;
            }
            // A use starts only when the selected item has stock; otherwise the tap only writes a
            // debug log.
            if (((this.m_select_no == 0) && (this.m_item_num >= 1)) || ((this.m_select_no == 1) && (this.m_item_num2 >= 1)))
            {
                this.m_touch_button_save = 2;
                this.m_touch_button_anim = new SpriteAnimeObject();
                this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
                this.m_touch_button_anim.ChangeSeq(81);
                this.m_touch_button_anim.m_pos.Set(0f, 0f, 0f);
                return;
            }
            ValteRioDebugLogSystem.debugLog("ＥＮ不足");
        }
        else if (this.m_return.isTouchUp(input) || input.isBackKey())
        {
            this.m_manager.popScene(1);
        }
        return;
    }

    /// <summary>
    /// Signature of `m_useCall`; this scene only passes true.
    /// </summary>
    public delegate void Callback(bool use);
}
