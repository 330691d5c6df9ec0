using UnityEngine;
using PrilaLio;

/// <summary>
/// m_state holds the progress step listed below, from 0 for a new player to 12 when finished.
/// </summary>
class TutorialSaveData
{
    //0 = new player
    //1 = tutorial_buy_and_use_00 完了
    //2 = tutorial_buy_and_use_01 完了
    //3 = tutorial_buy_and_use_02 完了
    //4 = tutorial_merge_card_refine_00 完了
    //5 = tutorial_merge_card_refine_01 完了
    //6 = tutorial_melee_01 完了
    //7 = tutorial_melee_02 完了
    //8 = card_increase_and_fusion 完了
    //9 = FloorFusion 完了
    //10 = AssistFusion 完了
    //11 = レベルアップ完了
    //12 = チュートリアル完了
    public int m_state;
}
