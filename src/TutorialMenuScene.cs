/*
 * Static helpers shared by the tutorial screens. createNextTutorialThread builds the request that
 * reports a tutorial step number to the server; the tutorial windows call it from startConnect
 * with their own step (22, 17). The other two methods return fixed local data for the tutorial
 * battle stage and its reward list, with no network call.
 */
using UnityEngine;
using System.Collections.Generic;
using PrilaLio;
using static PrilaLio.GameConnectProt;

class TutorialMenuScene : MenuScene.MenuSubScene
{
    /// <summary>
    /// Components are hex bytes divided by 255. For example, 0xF9 / 255 is about 0.976, giving a
    /// strong magenta for colour 1 and an orange-yellow for colour 2.
    /// </summary>
    public static Color m_textColor1 = new Color(0xF9 / 255.0f, 0x2A / 255.0f, 0xff / 255.0f, 1);
    public static Color m_textColor2 = new Color(0xF7 / 255.0f, 0xC0 / 255.0f, 0x0A / 255.0f, 1);

    /// <summary>
    /// チュートリアルの次を要求するスレッド
    /// </summary>
    /// <param name="manager"></param>
    /// <param name="id"></param>
    /// <param name="dummy"></param>
    /// <returns></returns>
    public static NetworkThreadObject createNextTutorialThread(MenuScene manager, int id, bool dummy = true)
    {
        // The query lambda reads the user ID and ticket ID when it runs, not when this factory is
        // called. The error callback is empty, so a failed request needs no handling here.
        return new NetworkThreadObject(
                () =>
                {
                    GameConnectProt.tutorial_process_Q param = new GameConnectProt.tutorial_process_Q();
                    {
                        param.user_id = LocalSaveData.getUserID();
                        param.ticket_id = LocalSaveData.getTicketID();
                        param.number = id;
                    }
                    return param;
                }
                , manager.createSuccessCall(
                    (GameConnect.GssProtocolBase r) => {
                        // The local ticket is deleted before the null check, so it is used up even
                        // when the response is null. A later request needs a fresh ticket fetch.
                        LocalSaveData.deleteTicketID();
                        if (r == null)
                        {
                            return;
                        }
                    }
                ), manager.createErrorCall(
                    () =>
                    {
                    }
                ), dummy,200, 0, false, "")
                
                {
                    ticket_error_skip = true
                };
    }
    /// <summary>
    /// 戦闘開始データ
    /// </summary>
    /// <returns></returns>
    public static GameConnectProt.stage_info_base_param getTutorialStageInfo()
    {
        // Each call returns a new object with constant fields, so callers may change it freely.
        GameConnectProt.stage_info_base_param ret_param = new GameConnectProt.stage_info_base_param();
        ret_param.id = "01001";
        ret_param.name = "新手任務關卡";
        ret_param.capital = 0;
        ret_param.exp = 0;
        ret_param.en = 1;
        ret_param.free_stage_id1 = "1";
        ret_param.free_stage_id2 = "1";
        ret_param.location = 1;
        return ret_param;
    }
    /// <summary>
    /// ミッションクリアの結果アイテムを作成する
    /// </summary>
    /// <returns></returns>
    public static List<GameConnectProt.present_data> getTutorialResultItem()
    {
        // Returns two entries: a card at level 1 and a stamina entry at level 0, both with value 1
        // and card_id 30000301. That card_id matches the unit and material ID used in
        // TutorialStrengthenListMS.
        List<GameConnectProt.present_data> ret_param = new List<GameConnectProt.present_data>();
        
        
        GameConnectProt.present_data item = new GameConnectProt.present_data();
        item.type = (int)LocalSaveData.PRESENT_SAVE_FORMAT_TYPE.CARD;
        item.lv = 1;
        item.text = "test";
        item.value = 1;
        item.time = "3";
        item.id = "0";
        item.card_id = 30000301;
        ret_param.Add(item);

        // item is set to a fresh object so the first entry already in the list is not overwritten.
        item = new GameConnectProt.present_data();
        item.type = (int)LocalSaveData.PRESENT_SAVE_FORMAT_TYPE.STAMINA;
        item.lv = 0;
        item.text = "test";
        item.value = 1;
        item.time = "3";
        item.id = "0";
        item.card_id = 30000301;
        ret_param.Add(item);

        return ret_param;
    }
}
