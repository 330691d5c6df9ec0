/*
 * Runs a menu screen where the player fills two material slots with owned units, finds the
 * DataBaseDesign recipe that joins them, shows the resulting unit in a third slot and, on
 * confirmation, sends a design request and applies the result to GlobalDatas.m_userdata. initFunc
 * builds the sprites and buttons, then either shows a no-combination notice or starts
 * createChoiceList on a worker thread; after that, main and draw run the m_main and m_draw
 * delegates each frame. mainFunc is a state machine keyed on bvy: state 2 handles taps, caution
 * dialogs move it through 20–24, endSave and the network callbacks drive 30–31, and 3–4 leave the
 * scene. The three entries of m_cardObj are the state every step shares: material one, material
 * two and the result. Recipe lookups compare unit IDs either exactly or after dividing by
 * ListViweMax, and the choice between the two is made per recipe ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteRio;
using ValteRio.Math;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class DesignList : MenuScene.MenuSubScene
{
	#region 定数
	/// <summary>
	/// Used only as a divisor: IDs divided by 100 compare equal when they differ only in their last
	/// two decimal digits, e.g. 12345617 / 100 == 12345600 / 100 == 123456. The same division picks
	/// which skip-index entries belong to a unit.
	/// </summary>
	private const int ListViweMax = 100;
	#endregion
	#region メンバ変数
	/// <summary>
	/// Holds a START value cast to int; states 0, 1, 3 and 4 switch on it, and each of their
	/// branches only breaks.
	/// </summary>
	private int m_startWork = 0;
	/// <summary>
	/// Recommended pairs built on the worker thread by createChoiceList and stepped through by the
	/// choice button, with the highest result rarity first.
	/// </summary>
	private List<ChoiceData> m_coiceList = new List<ChoiceData>();
	/// <summary>
	/// Pairs for the unit in one slot, rebuilt by createDesignList whenever a card slot is tapped;
	/// the m_partItemId2 values become the picker's candidate list.
	/// </summary>
	private List<ChoiceData> m_designList = new List<ChoiceData>();
	private SpriteAnimeObject[] m_listAnimObj
		= { new SpriteAnimeObject(),
			new SpriteAnimeObject()};
	private ValteRioTouchButton m_runbutton = new ValteRioTouchButton();
	private ValteRioTouchButton m_cancelbutton = new ValteRioTouchButton();
	private ValteRioTouchButton m_choicebutton = new ValteRioTouchButton();
	private ValteRioTouchButton m_returnbutton = new ValteRioTouchButton();
	/// <summary>
	/// Sprites of the run, cancel, choice and return buttons, in that order; each button renders
	/// through its matching entry, so drawFunc greys a button by tinting this entry.
	/// </summary>
	private SpriteAnimeObject[] m_buttonAnimObj
		= { new SpriteAnimeObject(),
			new SpriteAnimeObject(),
			new SpriteAnimeObject(),
			new SpriteAnimeObject()};
	/// <summary>
	/// Required levels for material one and two; 0 hides the requirement display in drawFunc, and a
	/// recipe whose two levels are both 1 is stored as 0 and 0.
	/// </summary>
	public int m_level_1 = 0;
	public int m_level_2 = 0;
	/// <summary>
	/// Shown beside slot three, checked against m_designTicketNum before confirming, and sent as
	/// design_num.
	/// </summary>
	public Int16 m_use_design_num = 0;//設計に使用する設計図数
	/// <summary>
	/// Local copy of the user's design ticket count, taken in initFunc; the success callback
	/// subtracts m_use_design_num from it, and both the header text and the run gate read it.
	/// </summary>
	private Int16 m_designTicketNum = 0;
	/// <summary>
	/// Starts at -1 so the first choice press advances to index 0; createChoiceList resets it to
	/// -1.
	/// </summary>
	private int m_coice_index = -1;
	/// <summary>
	/// Recipe m_id sent as design_id; set by the choice button or by createDesignMS.
	/// </summary>
	private int m_designId = -1;
	private SpriteAnimeObject m_plus_anim = new SpriteAnimeObject();
	private SpriteAnimeObject m_result_anim = new SpriteAnimeObject();
	private SpriteAnimeObject m_push_anim = new SpriteAnimeObject();

	private MenuScene m_manager = null;
	/// <summary>
	/// Slots 0 and 1 hold the two materials and slot 2 the resulting unit; slot 2 is filled only
	/// once a recipe for both materials is found, and cancel clears the slots from the back.
	/// </summary>
	private MSObject[] m_cardObj = new MSObject[3];
	private List<ValteRioTouchButton> m_cardButton = new List<ValteRioTouchButton>();
    /// <summary>
    /// Unit returned by the server; state 30 adds it to the user's units.
    /// </summary>
    private UnitData m_designAfter;
    /// <summary>
    /// Non-null while the worker thread builds m_coiceList; until Callback clears it, card and
    /// choice taps are ignored and a loading indicator is drawn.
    /// </summary>
    private NowLoading m_nowloading = null;
    /// <summary>
    /// Press animation of a card slot; while it exists, mainFunc only waits for it to end.
    /// </summary>
    private SpriteAnimeObject m_touch_button_anim = null;
    /// <summary>
    /// 1 or 2 names the card slot whose picker opens on the first state-2 frame after the press
    /// animation ends; 0 means none is pending.
    /// </summary>
    private int m_touch_button_save = 0;
	private SpriteAnimeObject m_card_levelObj1 = null;
	private SpriteAnimeObject m_card_levelObj2 = null;
	private SpriteAnimeObject m_card_limitBreakObj1 = null;
	private SpriteAnimeObject m_card_limitBreakObj2 = null;
	private SpriteAnimeObject m_card_levelLackObj1 = null;
	private SpriteAnimeObject m_card_levelLackObj2 = null;
	private SpriteAnimeObject m_design_num_obj = null;

	/// <summary>
	/// Both stay null before initFunc, which makes main and draw do nothing; m_main starts as a
	/// one-shot lambda that swaps in mainFunc, so the first frame after init runs only the guide.
	/// </summary>
	private CallMain m_main = null;
	private CallMain m_draw = null;

	private CautionObject m_caution    = null;
    /// <summary>
    /// Message of the yes/no retry dialog built in state 40.
    /// </summary>
    private string[] ConsentString = new string[]{"發生通訊錯誤！\n再次嘗試連線嗎？"};
    private ValteRioInput m_input = null;
    private GuideObject m_guideObj = null;
    private DesignAnimObject m_design_animObj = null;

    /// <summary>
    /// drawFunc creates this while either material has rarity 3 or more and drops it otherwise;
    /// mainFunc checks whether it exists to choose the warning text of the confirmation.
    /// </summary>
    private SpriteAnimeObject m_rare_anim = null;
    /// <summary>
    /// Positions of the run, cancel, choice and return buttons, shared by each button and its halo
    /// sprite.
    /// </summary>
    public Vector3[] ButtonPos = new Vector3[]{new Vector3(630, 80, 0),
                                               new Vector3(630, 180, 0),
                                               new Vector3(630, 280, 0),
                                               new Vector3(630, 380, 0)};
    public enum START
	{
		FADE,
		END,
	}

	private delegate void CallMain();

	/// <summary>
	/// One recipe pairing: the recipe ID, the item IDs of the two owned units used as materials,
	/// and the unit ID the recipe produces.
	/// </summary>
	public struct ChoiceData
	{
		public int m_id;
		public string m_partItemId1;
		public string m_partItemId2;
        public int m_design_unit_id;
	}

	#endregion

	public DesignList(MenuScene scene, START startwork)
	{
		m_manager = scene;
		m_startWork = (int)startwork;
	}

	/// <summary>
	/// The only request loads the design master table into DataBaseDesign, which every recipe
	/// lookup in this class reads.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
        return new NetworkThreadObject[]{createLoadMasterDataThread(NetworkSetting.IS_DUMMY_CONNECT_DESIGN)};
	}

    /// <summary>
    /// Releases thumbnail textures of the filled slots; it runs before the choice button replaces
    /// all three slots.
    /// </summary>
    public void deleteTextrue()
	{
        for (int i = 0; i<3; i++)
        {
            if (m_cardObj[i] != null)
            {
                ValteRioTextureManager.deleteTexture(GameParameter.createUnitThumbnailPath(m_cardObj[i].getID()));
            }
	    }
    }

    public override void init()
	{
        initFunc();
    }

    /// <summary>
    /// Resets the state to 0, builds sprites and buttons, then decides the first screen: with no
    /// usable pair it shows a notice whose OK returns to state 2, otherwise it starts the
    /// choice-list build. The state delegates are assigned last, so main and draw stay idle until
    /// everything above exists.
    /// </summary>
    private void initFunc()
    {
        bvy = 0;

        m_designTicketNum = GlobalDatas.m_userdata.m_design_num;

        //ボタン
        for (int i = 0; i < 3; ++i)
        {
            // Card slots sit at x = 10, 220 and 430 (10 + 210 * i). Each uses its own kaihatsu
            // sprite sequence, 3 + i, both idle and pressed.
            SpriteAnimeObject anim = new SpriteAnimeObject();
            anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
            anim.ChangeSeq((short)(3 + i));
            ValteRioTouchButton button = new ValteRioTouchButton();
            button.setSpriteAnime(anim, 0, 0, false, false);
            button.noTouchIndex = (Int16)(3 + i);
            button.onTouchIndex = (Int16)(3 + i);
            button.Text = string.Empty;
            button.Width = 180;
            button.Height = 273;
            button.ImageColor = new Color(0.5f, 0.5f, 0.5f);
            button.TextColor = new Color(0.0f, 0.0f, 0.0f);
            button.Pos = new Vector3(10 + 210 * i, 125.0f, 0.0f);
            button.m_touchSe = 1;

            // Slots two and three start darkened; drawFunc re-tints them every frame from which
            // slots are filled.
            if (i != 0)
            {
                button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
            }

            m_cardButton.Add(button);
        }

        //タイトル
        m_listAnimObj[0] = new SpriteAnimeObject();
        m_listAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_listAnimObj[0].ChangeSeq(0);
        m_listAnimObj[0].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        m_listAnimObj[0].m_pos = new Vector3(0.0f, 0.0f, 0.0f);
        m_listAnimObj[0].Update();

        m_listAnimObj[1] = new SpriteAnimeObject();
        m_listAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_listAnimObj[1].ChangeSeq(29);
        m_listAnimObj[1].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        m_listAnimObj[1].m_pos = new Vector3(0.0f, 0.0f, 0.0f);
        m_listAnimObj[1].Update();

        //ボタンアニメ
        m_buttonAnimObj[0] = new SpriteAnimeObject();
        m_buttonAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        m_buttonAnimObj[0].ChangeSeq(64);
        m_buttonAnimObj[0].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        m_buttonAnimObj[0].m_pos = ButtonPos[0];
        m_buttonAnimObj[0].Update();

        m_buttonAnimObj[1] = new SpriteAnimeObject();
        m_buttonAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        m_buttonAnimObj[1].ChangeSeq(66);
        m_buttonAnimObj[1].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        m_buttonAnimObj[1].m_pos = ButtonPos[1];
        m_buttonAnimObj[1].Update();

        m_buttonAnimObj[2] = new SpriteAnimeObject();
        m_buttonAnimObj[2].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        m_buttonAnimObj[2].ChangeSeq(68);
        m_buttonAnimObj[2].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        m_buttonAnimObj[2].m_pos = ButtonPos[2];
        m_buttonAnimObj[2].Update();

        m_buttonAnimObj[3] = new SpriteAnimeObject();
        m_buttonAnimObj[3].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        m_buttonAnimObj[3].ChangeSeq(4);
        m_buttonAnimObj[3].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        m_buttonAnimObj[3].m_pos = ButtonPos[3];
        m_buttonAnimObj[3].Update();

        //ボタン
        m_runbutton.Width = 80;
        // Each button reuses an entry of m_buttonAnimObj as its sprite, and
        // noTouchIndex/onTouchIndex pick that sprite's idle and pressed sequences.
        m_runbutton.Height = 80;
        m_runbutton.setSpriteAnime(m_buttonAnimObj[0], 0, 0, false, true);
        m_runbutton.noTouchIndex = 64;
        m_runbutton.onTouchIndex = 65;
        m_runbutton.Pos = ButtonPos[0];
        m_runbutton.m_touchSe = 4;

        m_cancelbutton.Width = 80;
        m_cancelbutton.Height = 80;
        m_cancelbutton.setSpriteAnime(m_buttonAnimObj[1], 0, 0, false, true);
        m_cancelbutton.noTouchIndex = 66;
        m_cancelbutton.onTouchIndex = 67;
        m_cancelbutton.Pos = ButtonPos[1];
        m_cancelbutton.m_touchSe = 4;

        m_choicebutton.Width = 80;
        m_choicebutton.Height = 80;
        m_choicebutton.setSpriteAnime(m_buttonAnimObj[2], 0, 0, false, true);
        m_choicebutton.noTouchIndex = 68;
        m_choicebutton.onTouchIndex = 69;
        m_choicebutton.Pos = ButtonPos[2];
        m_choicebutton.m_touchSe = 4;

        m_returnbutton.Width = 80;
        m_returnbutton.Height = 80;
        m_returnbutton.setSpriteAnime(m_buttonAnimObj[3], 0, 0, false, true);
        m_returnbutton.noTouchIndex = 4;
        m_returnbutton.onTouchIndex = 5;
        m_returnbutton.Pos = ButtonPos[3];
        m_returnbutton.m_touchSe = 3;

        m_plus_anim = new SpriteAnimeObject();
        m_plus_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
        m_plus_anim.ChangeSeq(6);
        m_plus_anim.m_pos = new Vector3(207, 290, 0);

        m_result_anim = new SpriteAnimeObject();
        m_result_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
        m_result_anim.ChangeSeq(7);
        m_result_anim.m_pos = new Vector3(410, 290, 0);

        m_push_anim = new SpriteAnimeObject();
        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
        m_push_anim.ChangeSeq(11);
        m_push_anim.m_pos = new Vector3(105, 238, 0);

        m_guideObj = GuideObject.createObject("使用２種類素材ＭＳ跟設計圖合成新的ＭＳ吧。點擊推薦設計按鈕就可以簡單的找出可能的組合喔。", 620);
        m_guideObj.m_pos.set(0, 50, 0);

        // With no pair, the caution runs in state 20 and no choice list is built, so m_coiceList
        // stays empty and the choice button shows this same notice again.
        if (designHitCheck() == false)
        {
            setCautionSingle(false, "沒有可以進行設計的組合。");
            bvy = 20;
        }
        else
        {
            // Callback only clears m_nowloading, which re-enables the card and choice buttons once
            // the list is ready.
            BeginAsyncWork(Callback);
        }

        //以下新UIに追加
        m_card_levelObj1 = new SpriteAnimeObject();
        m_card_levelObj1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
        m_card_levelObj1.ChangeSeq(14);
        m_card_levelObj1.m_pos = new Vector3(16, 92, 0);

        m_card_levelObj2 = new SpriteAnimeObject();
        m_card_levelObj2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
        m_card_levelObj2.ChangeSeq(14);
        m_card_levelObj2.m_pos = new Vector3(229, 92, 0);

        m_card_limitBreakObj1 = new SpriteAnimeObject();
        m_card_limitBreakObj1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
        m_card_limitBreakObj1.ChangeSeq(16);
        m_card_limitBreakObj1.m_pos = new Vector3(152, 92, 0);

        m_card_limitBreakObj2 = new SpriteAnimeObject();
        m_card_limitBreakObj2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
        m_card_limitBreakObj2.ChangeSeq(16);
        m_card_limitBreakObj2.m_pos = new Vector3(365, 92, 0);

        m_card_levelLackObj1 = new SpriteAnimeObject();
        m_card_levelLackObj1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
        m_card_levelLackObj1.ChangeSeq(17);
        m_card_levelLackObj1.m_pos = new Vector3(10, 350, 0);

        m_card_levelLackObj2 = new SpriteAnimeObject();
        m_card_levelLackObj2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
        m_card_levelLackObj2.ChangeSeq(17);
        m_card_levelLackObj2.m_pos = new Vector3(219, 350, 0);

        m_design_num_obj = new SpriteAnimeObject();
        m_design_num_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
        m_design_num_obj.ChangeSeq(15);
        m_design_num_obj.m_pos = new Vector3(438, 92, 0);

        //ステートメソッド
        m_main = () =>
        {
            // Replaces itself on the first call, so mainFunc starts running on the second frame.
            m_main = mainFunc;
        };
        m_draw = drawFunc;
    }
	/// <summary>
	/// Returns true as soon as some recipe has an owned unit matching unit_id_1 and an owned unit
	/// matching unit_id_2, each passing the same three exclusions. In the worst case it checks
	/// recipes × units × units combinations, and it returns false only after all of them.
	/// </summary>
	public bool designHitCheck()
	{
		bool end = false;

		for (int i = 0; i < DataBaseDesign.InfoNum(); i++)
		{
            for (int j = 0; j <GlobalDatas.m_userdata.m_units.Count; j++)
			{
                int waru = 0;
                // Match mode per recipe: if the recipe ID's digits from index 6 on parse above 0,
                // compare exactly (divide by 1); otherwise divide both sides by ListViweMax. For
                // 12345600, Substring(6) is "00", so any owned 123456xx matches; for 12345603,
                // only 12345603 matches. An ID of 0 uses group mode.
                if (DataBaseDesign.getInfo(i).m_unit_id_1 != 0 && int.Parse(DataBaseDesign.getInfo(i).m_unit_id_1.ToString().Substring(6)) > 0) waru = 1;
                else waru = ListViweMax;
                if (DataBaseDesign.getInfo(i).m_unit_id_1 / waru == GlobalDatas.m_userdata.m_units[j].id / waru)
				{
					// A unit cannot be a material when forceCheck is true, lock_flag is 1 or
					// isItemStatus(0, ...) is true; createChoiceList and searchPartsId use the
					// same three tests.
					if (GlobalDatas.m_userdata.forceCheck(GlobalDatas.m_userdata.m_units[j].item_id))
					{
						continue;
					}

					if (GlobalDatas.m_userdata.m_units[j].lock_flag == 1)
					{
						continue;
					}

					if (GameParameter.isItemStatus(0, GlobalDatas.m_userdata.m_units[j].m_item_id))
					{
						continue;
					}

                    for (int k = 0; k < GlobalDatas.m_userdata.m_units.Count; k++)
					{
                        int waru2 = 0;
                        if (DataBaseDesign.getInfo(i).m_unit_id_2 != 0 && int.Parse(DataBaseDesign.getInfo(i).m_unit_id_2.ToString().Substring(6)) > 0) waru2 = 1;
                        else waru2 = ListViweMax;
                        if (DataBaseDesign.getInfo(i).m_unit_id_2 / waru2 == GlobalDatas.m_userdata.m_units[k].id / waru2)
						{
							if (GlobalDatas.m_userdata.forceCheck(GlobalDatas.m_userdata.m_units[k].item_id))
							{
								continue;
							}

							if (GlobalDatas.m_userdata.m_units[k].lock_flag == 1)
							{
								continue;
							}

							if (GameParameter.isItemStatus(0, GlobalDatas.m_userdata.m_units[k].m_item_id))
							{
								continue;
							}
							else
							{
								return true;
							}
						}
					}
				}
			}
		}

		return false;
	}

    /// <summary>
    /// Starts createChoiceList on a worker thread, then calls back. createChoiceList reads
    /// bvy so it can stop early when the scene moves to state 3.
    /// </summary>
    public void BeginAsyncWork(AsyncCallback callback)
    {
        // The indicator exists before the task starts, so taps are blocked from the first frame of
        // the build.
        m_nowloading = new NowLoading();
        m_nowloading.init();

        Action work = createChoiceList;
        // ContinueWith hands the finished Task, which implements IAsyncResult, to the callback on
        // a thread-pool thread, whether createChoiceList completed, returned early or threw.
        System.Threading.Tasks.Task.Run(work).ContinueWith(t => callback(t));
    }

    public void Callback(IAsyncResult r)
    {
        m_nowloading = null;
    }

    /// <summary>
    /// Stores this frame's input so that state code and caution callbacks read the same object;
    /// does nothing before initFunc has set m_main.
    /// </summary>
    public override void main(ValteRioInput input)
    {
        m_input = input;
        if (m_main != null)
        {
            m_guideObj.main();
            m_main();
        }
    }

    /// <summary>
    /// A pending press animation blocks every state. The tail that updates the title and button
    /// sprites runs only when a state does not return early.
    /// </summary>
    void mainFunc()
    {
        if(m_nowloading != null)
            m_nowloading.main();

        if (m_touch_button_anim != null)
        {
            if (m_touch_button_anim.isEnd())
            {
                m_touch_button_anim = null;
            }
            return;
        }
        switch (bvy)
        {
            #region 初期化
            // States 0/1 and 3/4 are fade start-and-wait pairs whose branches are empty, so each
            // pair advances one state per frame.
            case 0:

                switch (m_startWork)
                {
                    case (int)START.FADE:
                        //fadein start
                        break;
                    case (int)START.END:
                        //fadein end
                        break;
                    default:
                        break;
                }

                bvy = 1;

                break;

            case 1:

                switch (m_startWork)
                {
                    case (int)START.FADE:
                        //fadein wait
                        break;
                    case (int)START.END:
                        //fadein wait
                        break;
                    default:
                        break;
                }

                bvy = 2;

                break;
            #endregion

            // Selection state. Each tap handler returns, so at most one action runs per frame, and
            // the deferred picker for a pressed slot opens on the frame after its press animation
            // ends.
            case 2:
                //カードチョイス
                if (m_cardButton[0].isTouchUp(m_input))
                {
                    if (m_nowloading != null)
                    {
                        return;
                    }

                    // The press animation is placed over the tapped slot (x = 10 + 210 * slot),
                    // and m_touch_button_save remembers which picker to open afterwards.
                    m_touch_button_anim = new SpriteAnimeObject();
                    m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
                    m_touch_button_anim.ChangeSeq(13);
                    m_touch_button_anim.m_pos.Set(10 + 0 * 210, 160, 0);
                    m_touch_button_save = 1;
                    return;

                }
                // Slot-one picker: with slot two empty, any unit may be picked (null list);
                // otherwise the candidates are the partners listed for slot two's unit, minus the
                // two units already placed.
                if(m_touch_button_save == 1)
                {
                    if (m_cardObj[1] == null)
                    {
                        ForceListObject_overlap s = new ForceListObject_overlap(m_manager, 1, 0, 0, 0, 0, 2, -1, -1, 0, null, true);
                        s.obj.setCallBack
                        (
                            delegate(string id)
                            {
                                // "-1" means the picker closed without a pick; otherwise the old
                                // card texture is freed before the slot is replaced.
                                if (id != "-1")
                                {
                                    if (m_cardObj[0] != null)
                                    {
                                        ValteRioTextureManager.deleteTexture(GameParameter.createUnitCardPath(m_cardObj[0].getID()));

                                    }
                                    m_cardObj[0] = MSObject.createObject(id);
                                }
                            }

                        );
                        MenuScene.m_instance.addGGeneObject(s);
                    }
                    else
                    {
                        // createDesignList(1) fills m_designList with pairs whose first item is
                        // slot two's unit, so m_partItemId2 lists the units that can join it.
                        createDesignList(1);
                        List<string> list = new List<string>();

                        for (int i = 0; i < m_designList.Count; i++)
                        {
                            if (m_cardObj[0] != null && (m_cardObj[0].getSeverItemID() == m_designList[i].m_partItemId2))
                            {
                                continue;
                            }
                            if (m_cardObj[1] != null && (m_cardObj[1].getSeverItemID() == m_designList[i].m_partItemId2))
                            {
                                continue;
                            }

                            list.Add(m_designList[i].m_partItemId2);
                        }
                        ForceListObject_overlap s = new ForceListObject_overlap(m_manager, 1, 0, 0, 0, 0, 2, -1, -1, 0, list, true);
                        s.obj.setCallBack
                        (
                            delegate(string id)
                            {
                                ValteRioDebugLogSystem.debugLog("debug");
                                if (id != "-1")
                                {
                                    if (m_cardObj[0] != null)
                                    {
                                        ValteRioTextureManager.deleteTexture(GameParameter.createUnitCardPath(m_cardObj[0].getID()));

                                    }
                                    m_cardObj[0] = MSObject.createObject(id);
                                    createDesignMS();
                                }
                                else
                                {
                                    // On a closed picker the list is rebuilt for slot one;
                                    // createDesignList returns without changes when that slot is
                                    // empty.
                                    createDesignList(0);
                                }
                            }
                        );
                        MenuScene.m_instance.addGGeneObject(s);
                    }
                    m_touch_button_save = 0;
                }

                //カードチョイス
                if (m_cardButton[1].isTouchUp(m_input))
                {
                    if (m_nowloading != null) return;

                    m_touch_button_anim = new SpriteAnimeObject();
                    m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
                    m_touch_button_anim.ChangeSeq(13);
                    m_touch_button_anim.m_pos.Set(10 + 210 * 1, 160, 0);
                    m_touch_button_save = 2;
                    return;
                }
                // The slot-two picker opens only when slot one is filled, and its candidates are
                // the partners of slot one's unit; a pick runs createDesignMS to fill slot three.
                if(m_touch_button_save == 2)
                {
                    if (m_cardObj[0] != null)
                    {
                        createDesignList(0);
                        List<string> list = new List<string>();

                        for (int i = 0; i < m_designList.Count; i++)
                        {
                            if (m_cardObj[0] != null && (m_cardObj[0].getSeverItemID() == m_designList[i].m_partItemId2))
                            {
                                continue;
                            }
                            if (m_cardObj[1] != null && (m_cardObj[1].getSeverItemID() == m_designList[i].m_partItemId2))
                            {
                                continue;
                            }

                            list.Add(m_designList[i].m_partItemId2);
                        }
                        ForceListObject_overlap s = new ForceListObject_overlap(m_manager, 1, 0, 0, 0, 0, 2, -1, -1, 0, list, true);
                        s.obj.setCallBack
                        (
                            delegate(string id)
                            {
                                ValteRioDebugLogSystem.debugLog("debug");
                                if (id != "-1")
                                {
                                    if (m_cardObj[1] != null)
                                    {
                                        ValteRioTextureManager.deleteTexture(GameParameter.createUnitCardPath(m_cardObj[1].getID()));

                                    }
                                    m_cardObj[1] = MSObject.createObject(id);

                                    createDesignMS();
                                }
                                else
                                {
                                    createDesignList(1);
                                }
                            }
                        );
                        MenuScene.m_instance.addGGeneObject(s);
                    }
                    m_touch_button_save = 0;
                }

                //カードキャンセル
                if (m_cancelbutton.isTouchUp(m_input))
                {
                    // Cancel clears from the back: a filled slot two is removed together with slot
                    // three, otherwise slot one is removed, and requirements and cost are reset
                    // either way. Unlike the card and choice buttons, it is not held back by
                    // m_nowloading.
                    if (m_cardObj[1] != null)
                    {
                        ValteRioTextureManager.deleteTexture(GameParameter.createUnitCardPath(m_cardObj[1].getID()));
                        if (m_cardObj[2] != null)
                        {
                            ValteRioTextureManager.deleteTexture(GameParameter.createUnitCardPath(m_cardObj[2].getID()));
                        }
                        m_cardObj[1] = null;
                        m_cardObj[2] = null;
                        m_level_1 = 0;
                        m_level_2 = 0;
                        m_use_design_num = 0;
                    }
                    else if (m_cardObj[0] != null)
                    {
                        ValteRioTextureManager.deleteTexture(GameParameter.createUnitCardPath(m_cardObj[0].getID()));
                        m_cardObj[0] = null;
                        m_level_1 = 0;
                        m_level_2 = 0;
                        m_use_design_num = 0;
                    }

                    return;
                }

                //カードチョイス
                if (m_choicebutton.isTouchUp(m_input))
                {
                    // Recommend button: steps to the next pair in m_coiceList, wrapping to 0 after
                    // the last (with 3 pairs: -1 → 0, 1, 2, 0, ...), and fills all three slots
                    // from it. An empty list shows the no-combination notice instead.
                    if (m_nowloading != null) return;

                    if (m_coiceList.Count == 0)
                    {
                        setCautionSingle(false, "沒有可以進行設計的組合。");
                        bvy = 20;
                        break;
                    }

                    deleteTextrue();

                    m_coice_index++;

                    if (m_coice_index >= m_coiceList.Count)
                    {
                        m_coice_index = 0;
                    }

                    m_designId = m_coiceList[m_coice_index].m_id;

                    m_cardObj[0] = MSObject.createObject(m_coiceList[m_coice_index].m_partItemId1); ;
                    m_cardObj[1] = MSObject.createObject(m_coiceList[m_coice_index].m_partItemId2); ;
                    m_cardObj[2] = MSObject.createObjectNoSave(
                                    m_coiceList[m_coice_index].m_design_unit_id, 1);

					DataBaseDesign.DesignInfo info = DataBaseDesign.searchIDInfo(m_coiceList[m_coice_index].m_id);
					// Each level requirement follows whichever recipe side the slot's unit ID
					// equals exactly; otherwise the other side's level is used. Both being 1 is
					// stored as 0 and 0, which drawFunc treats as no requirement.
					m_level_1 = info.m_unit_id_1 == m_cardObj[0].m_id ? info.m_unit_lv_1 : info.m_unit_lv_2;
					m_level_2 = info.m_unit_id_2 == m_cardObj[1].m_id ? info.m_unit_lv_2 : info.m_unit_lv_1;
					if (m_level_1 == 1 && m_level_2 == 1)
					{
						m_level_1 = m_level_2 = 0;
					}
                    m_use_design_num = info.m_design_num;                    

                    return;
                }

                // Leaving sets state 3, which also makes a running createChoiceList stop at its
                // next bvy check.
                if (m_returnbutton.isTouchUp(m_input) || m_input.isBackKey())
                {
                    bvy = 3;
                    return;
                }


                // Running needs a result in slot three and at least one ticket; drawFunc greys the
                // run sprite by the same test.
                if (m_cardObj[2] != null && m_designTicketNum >= 1)
                {
                    if (m_runbutton.isTouchUp(m_input))
                    {
                        // State 20 is set before the checks so that every caution below, including
                        // the failure notices whose OK returns to state 2, is driven by the
                        // state-20 handler.
                        bvy = 20;

                        if (m_level_1 > m_cardObj[0].getLevel() || m_level_2 > m_cardObj[1].getLevel())
                        {
                            setCautionSingle(false, "設計素材等級不足夠。");
                            return;
                        }

                        if (m_designTicketNum < m_use_design_num)
                        {
                            setCautionSingle(false, "設計圖數量不足夠。");
                            return;
                        }

                        // m_rare_anim is non-null when drawFunc saw a material of rarity 3 or more
                        // on the last drawn frame, and the text then adds a red warning. Both
                        // texts show the ticket count before and after, e.g. 5 >> 3 for a cost of
                        // 2.
                        if (m_rare_anim != null)
                        {
                            ValteRioFontSystem.ValteRioStringData[] text = new ValteRioFontSystem.ValteRioStringData[]
                    		{
                    			GameParameter.T("※※注意※※", 1.0f, Color.red),
                    			GameParameter.T("\nRARE以上卡片選取中。", 1.0f, Color.red),
                                GameParameter.T("\n進行設計的素材積體將會消失\n沒有問題嗎", 1.0f, Color.black),
                    			GameParameter.T("\n設計圖：", 1.0f, Color.black),
                    			GameParameter.T(m_designTicketNum.ToString(), 1.0f, Color.blue),
                    			GameParameter.T(" >> ", 1.0f, Color.black),
                    			GameParameter.T((m_designTicketNum - m_use_design_num).ToString(), 1.0f, Color.red),
                    		};

                            setCaution(text);
                        }
                        else
                        {
                            ValteRioFontSystem.ValteRioStringData[] text = new ValteRioFontSystem.ValteRioStringData[]
                    		{
                    			GameParameter.T("進行設計的素材積體將會消失\n沒有問題嗎\n", 1.0f, Color.black),
                    			GameParameter.T("設計圖：", 1.0f, Color.black),
                    			GameParameter.T(m_designTicketNum.ToString(), 1.0f, Color.blue),
                    			GameParameter.T(" >> ", 1.0f, Color.black),
                    			GameParameter.T((m_designTicketNum - m_use_design_num).ToString(), 1.0f, Color.red),
                    		};

                            setCaution(text);
                        }

                    }
                    return;
                }
                break;

            case 3:
                switch (m_startWork)
                {
                    case (int)START.FADE:
                        //fadein start
                        break;
                    case (int)START.END:
                        //fadein start
                        break;
                    default:
                        break;
                }

                bvy = 4;

                break;

            case 4:
                switch (m_startWork)
                {
                    case (int)START.FADE:
                        //fadein wait
                        break;
                    case (int)START.END:
                        //fadein wait
                        break;
                    default:
                        break;
                }

                // GlobalDatas.recover runs before popping whenever LocalSaveData.isTicket()
                // reports a ticket still held.
                if (LocalSaveData.isTicket())
                {
                    GlobalDatas.recover();
                }

                m_manager.popScene(1);
                bvy = 0;

                break;

            // Only the dialog runs here; its callbacks choose the next state: 21 to confirm, 22 to
            // decline, 24 or 2 after an OK.
            case 20:

                m_caution.main(m_input);


                break;

            // The state is set to 99, which no case handles, before endSave, so the scene idles
            // while requests run and endSave's dummy branch can still overwrite it with 30. The
            // network callbacks later set 30 or 2.
            case 21:

                bvy = 99;
                endSave();

                break;

            // Declined confirmation: the dialog is dropped and selection resumes with the slots
            // kept.
            case 22:

                m_caution = null;
                bvy = 2;

                break;
            case 23:

                break;

            // Reached from the completion notice's OK: frees all slot textures, clears
            // requirements and cost, and rebuilds the choice list in the background, since the
            // user's units have changed.
            case 24:
				for (int i = 0; i < 3; ++i)
				{
					if (m_cardObj[i] != null)
					{
                        ValteRioTextureManager.deleteTexture(GameParameter.createUnitCardPath(m_cardObj[i].getID()));
                        m_cardObj[i] = null;
					}
				}

				//追加
				m_use_design_num = 0;
				m_level_1 = 0;
				m_level_2 = 0;

                BeginAsyncWork(Callback);
				bvy = 2;
                
                break;

            // Applies a successful design locally: logs both materials, takes one from
            // m_design_num, removes the two material save records, adds m_designAfter, then starts
            // the design animation with the three unit IDs.
            case 30:

                LogManager.setLog(LogManager.TYPE.MS, m_cardObj[0].getID(), m_cardObj[0].getLevel(), LogManager.ACTION.DESIGN, GameParameter.getTimeNow_string());
                LogManager.setLog(LogManager.TYPE.MS, m_cardObj[1].getID(), m_cardObj[1].getLevel(), LogManager.ACTION.DESIGN, GameParameter.getTimeNow_string());
                LogManager.save_file(LogManager.TYPE.MS);

                GlobalDatas.m_userdata.m_design_num--;
                GlobalDatas.m_userdata.m_units.Remove(m_cardObj[0].getSaveData());
                // List.Remove matches by Equals and removes at most the first matching entry per
                // call.
                GlobalDatas.m_userdata.m_units.Remove(m_cardObj[1].getSaveData());
                GlobalDatas.m_userdata.m_units.Add(m_designAfter);

                m_design_animObj = new DesignAnimObject(m_cardObj[0].getID(), m_cardObj[1].getID(), m_cardObj[2].getID());

				if (m_cardObj[0] != null)
				{
					m_cardObj[0].setLock();
				}
				if(m_cardObj[1] != null)
				{
					m_cardObj[1].setLock();
				}

                bvy = 31;

                break;

            // Waits for the animation to end and for GlobalDatas.isProcessEnd(); the completion
            // notice shows the updated m_designTicketNum, and its OK leads to state 24.
            case 31:

                if (m_design_animObj != null)
                {
                    m_design_animObj.main(m_input);
                }

                if (m_design_animObj == null || m_design_animObj.isEnd())
                {
                    m_design_animObj = null;

                    if (GlobalDatas.isProcessEnd())
                    {
                        ValteRioSceneManager.m_loadingEnable = false;

                        {
                            ValteRioFontSystem.ValteRioStringData[] text;

                            text = new ValteRioFontSystem.ValteRioStringData[]
				            {
                                GameParameter.T("已進行設計。\n", 1.0f, Color.black),
					            GameParameter.T("設計圖：", 1.0f, Color.black),
					            GameParameter.T(m_designTicketNum.ToString(), 1.0f, Color.red),
				            };

                            setCautionSingle2(text);
                            bvy = 20;
                            
                        }
                    }
                }
                break;

            // Retry dialog: once GlobalDatas reports its process ended, yes resends through state
            // 21 and no returns to selection through 22.
            case 40:

                if (GlobalDatas.isProcessEnd())
                {
                    ValteRioSceneManager.m_loadingEnable = false;

                    m_caution = CautionObject.createYesNoObject(ConsentString[0],
                    delegate
                    {
                        bvy = 21;
                        m_caution = null;
                    }, delegate
                    {
                        bvy = 22;
                        m_caution = null;
                    }, string.Empty
                    );
                    m_caution.update();

                    bvy = 41;
                }

                break;

            case 41:

                if (m_caution != null)
                {
                    m_caution.main(m_input);
                }

                break;

        }

        foreach (SpriteAnimeObject anim in m_listAnimObj)
        {
            if (anim != null) anim.Update();
        }
        foreach (SpriteAnimeObject anim in m_buttonAnimObj)
        {
            if (anim != null) anim.Update();
	    }
	}

    /// <summary>
    /// Draws nothing before initFunc sets m_draw; the loading indicator is drawn last, above the
    /// scene.
    /// </summary>
    public override void draw()
    {
        if (m_draw != null)
        {
            m_draw();
            
            if (m_nowloading != null) { m_nowloading.draw(); }
        }
    }

    /// <summary>
    /// Draws the screen and also derives state every frame: card-button enablement and tint, the
    /// run and cancel button looks, and the creation or removal of m_rare_anim. While the design
    /// animation exists, only it is drawn.
    /// </summary>
    void drawFunc()
    {
        if (m_design_animObj != null)
        {
            m_design_animObj.draw();
            return;
        }

        ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_kaihatsu_sekkei.png", 0, 0, 720, 480, 0, Matrix44.createTranslate(0, 0, 10), 0.5f, 0.5f, 0.5f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f, false, false);

        //タイトル
        m_listAnimObj[0].Draw();
        m_listAnimObj[1].Draw();
        // Each label is drawn twice, first in black one or two pixels down-right and then in
        // white, for a drop shadow; the level and cost labels below follow the same pattern.
        ValteRio2DManager.drawText("設計圖：" + m_designTicketNum, 702f, 26, 0, new Color(0.0f, 0.0f, 0.0f), 12.0f, 12f, TextAnchor.MiddleRight);
        ValteRio2DManager.drawText("設計圖：" + m_designTicketNum, 700f, 24, 0, new Color(1.0f, 1.0f, 1.0f), 12.0f, 12f, TextAnchor.MiddleRight);

        for (int i = 0; i < 3; ++i)
        {
            if (m_cardButton[i] != null)
            {
                m_cardButton[i].draw();

                if (i == 0)
                {
                    if (m_cardObj[0] == null)
                    {
                        ValteRio2DManager.drawText("選擇素材", i * 210 + 10 + 90, 281.0f, 0.0f, new Color(1.0f, 1.0f, 1.0f), 10.0f, 10.0f, TextAnchor.UpperCenter);
                    }
                    else
                    {
                        ValteRio2DManager.drawSprite(GameParameter.createUnitCardPath(m_cardObj[i].getID()), 0, 0, 180, 273, 0, Matrix44.createTranslate(i * 210 + 12, 162, 0), 0.5f, 0.5f, 0.5f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f, false, false);
                        ValteRio2DManager.drawText("Lv." + m_cardObj[0].getLevel(), 191, 136, 0, new Color(0.0f, 0.0f, 0.0f), 9f, 9f, TextAnchor.UpperRight);
                        ValteRio2DManager.drawText("Lv." + m_cardObj[0].getLevel(), 190, 135, 0, new Color(1.0f, 1.0f, 1.0f), 9f, 9f, TextAnchor.UpperRight);
                        if (m_level_1 != 0)
                        {
                            m_card_levelObj1.Update();
                            m_card_levelObj1.Draw();
							// The limit-break sprite appears when the requirement equals
							// getLimitLevel for the card's rarity at getLimitBreakMax(rarity, 0).
							if (GameParameter.getLimitLevel(m_cardObj[0].getRarity(), GameParameter.getLimitBreakMax(m_cardObj[0].getRarity(), 0)) == m_level_1)
							{
								m_card_limitBreakObj1.Update();
								m_card_limitBreakObj1.Draw();
							}
							m_card_levelLackObj1.Update();
							// The shortage sprite shows only while the card's level is below the
							// requirement, the same case in which mainFunc refuses to run.
							if (m_cardObj [0].getLevel () < m_level_1) {
								m_card_levelLackObj1.Draw ();
							}

							ValteRio2DManager.drawText("必要Lv." + m_level_1, 61f, 100, 0, new Color(0.0f, 0.0f, 0.0f), 9f, 9f, TextAnchor.UpperLeft);
							ValteRio2DManager.drawText("必要Lv." + m_level_1, 60f, 99, 0, new Color(1.0f, 1.0f, 1.0f), 9f, 9f, TextAnchor.UpperLeft);
                        }
                    }
                }
                // Slot two is enabled only when slot one is filled, and slot three only when slot
                // two is.
                if (i == 1)
                {
                    if (m_cardObj[0] == null)
                    {
                        m_cardButton[i].m_active = false;
                        m_cardButton[i].m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                    }
                    else
                    {
                        m_cardButton[i].m_active = true;
                        m_cardButton[i].m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);

                        if (m_cardObj[i] == null)
                        {
                            ValteRio2DManager.drawText("選擇素材", i * 210 + 10 + 90, 276.0f, 0.0f, new Color(1.0f, 1.0f, 1.0f), 10.0f, 10.0f, TextAnchor.UpperCenter);
                        }
                        else
                        {
                            m_cardButton[i].m_active = true;
                            m_cardButton[i].m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);

                            ValteRio2DManager.drawSprite(GameParameter.createUnitCardPath(m_cardObj[i].getID()), 0, 0, 180, 273, 0, Matrix44.createTranslate(i * 210 + 12, 162, 0), 0.5f, 0.5f, 0.5f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f, false, false);
                            ValteRio2DManager.drawText("Lv." + m_cardObj[1].getLevel(), 401, 136, 0, new Color(0.0f, 0.0f, 0.0f), 9f, 9f, TextAnchor.UpperRight);
                            ValteRio2DManager.drawText("Lv." + m_cardObj[1].getLevel(), 400, 135, 0, new Color(1.0f, 1.0f, 1.0f), 9f, 9f, TextAnchor.UpperRight);

                            if (m_level_2 != 0)
                            {
                                m_card_levelObj2.Update();
                                m_card_levelObj2.Draw();
                                if (GameParameter.getLimitLevel(m_cardObj[1].getRarity(), GameParameter.getLimitBreakMax(m_cardObj[1].getRarity(), 0)) == m_level_2)
                                {
                                    m_card_limitBreakObj2.Update();
                                    m_card_limitBreakObj2.Draw();
                                }

								m_card_levelLackObj2.Update();
								if (m_cardObj[1].getLevel() < m_level_2) {
									m_card_levelLackObj2.Draw();
								}
								ValteRio2DManager.drawText("必要Lv." + m_level_2, 270, 102, 0, new Color(0.0f, 0.0f, 0.0f), 9f, 9f, TextAnchor.UpperLeft);
								ValteRio2DManager.drawText("必要Lv." + m_level_2, 269, 101, 0, new Color(1.0f, 1.0f, 1.0f), 9f, 9f, TextAnchor.UpperLeft);
                            }
                            
                        }
                    }
                }
                if (i == 2)
                {
                    if (m_cardObj[1] == null)
                    {
                        m_cardButton[i].m_active = false;
                        m_cardButton[i].m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                    }
                    else
                    {
                        m_cardButton[i].m_active = true;
                        m_cardButton[i].m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);

                        if (m_cardObj[i] != null)
                        {
                            m_cardButton[i].m_active = true;
                            m_cardButton[i].m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);

                            ValteRio2DManager.drawSprite(GameParameter.createUnitCardPath(m_cardObj[i].getID()), 0, 0, 180, 273, 0, Matrix44.createTranslate(i * 210 + 12, 162, 0), 0.5f, 0.5f, 0.5f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f, false, false);

                            m_design_num_obj.Update();
                            m_design_num_obj.Draw();

                            ValteRio2DManager.drawText("必要設計圖：" + m_use_design_num, 456, 102, 0, new Color(0.0f, 0.0f, 0.0f), 9f, 9f, TextAnchor.UpperLeft);
                            ValteRio2DManager.drawText("必要設計圖：" + m_use_design_num, 455, 101, 0, new Color(1.0f, 1.0f, 1.0f), 9f, 9f, TextAnchor.UpperLeft);
                        }
                        else
                        {
							// With slot three empty, the requirements are zeroed here, so
							// requirement levels never outlive an empty result slot.
							m_level_1 = 0;
							m_level_2 = 0;
                        }
                    }
                }
            }
        }

        // The hint points at the first empty material slot and disappears once both are filled.
        if (m_cardObj[0] == null)
        {
            m_push_anim.Update();
            m_push_anim.Draw(Matrix44.createTranslate(105, 238, 0));
        }
        else if (m_cardObj[1] == null)
        {
            m_push_anim.Update();
            m_push_anim.Draw(Matrix44.createTranslate(315, 238, 0));
        }

        // Same condition as the run gate in mainFunc.
        if (m_cardObj[2] != null && m_designTicketNum >= 1)
        {
            m_buttonAnimObj[0].color = new SpriteAnimetion.Color(255, 255, 255, 255);
        }
        else
        {
            m_buttonAnimObj[0].color = new SpriteAnimetion.Color(64, 64, 64, 255);
        }

        if (m_cardObj[0] != null)
        {
            m_cancelbutton.m_active = true;
            m_buttonAnimObj[1].color = new SpriteAnimetion.Color(255, 255, 255, 255);
        }
        else
        {
            m_cancelbutton.m_active = false;
            m_buttonAnimObj[1].color = new SpriteAnimetion.Color(64, 64, 64, 255);
        }
        foreach (SpriteAnimeObject anim in m_buttonAnimObj)
        {
            if (anim != null) anim.Draw();
        }

        if (m_touch_button_anim != null)
        {
            m_touch_button_anim.Update();
            m_touch_button_anim.Draw();
        }

        m_plus_anim.Update();
        m_plus_anim.Draw();

        m_result_anim.Update();
        m_result_anim.Draw();
        // Rarity 3 or more in either material turns on the rare overlay; the sprite is loaded once
        // and kept while the condition holds.
        bool flag = false;
        for (int i = 0; i < 2; i++)
        {
		    if (m_cardObj [i] != null && m_cardObj [i].getRarity () >= 3) {
			    flag = true;

			    break;
		    }
	    }

        if (flag)
        {
            if (m_rare_anim == null)
            {
                m_rare_anim = new SpriteAnimeObject();
                m_rare_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
                m_rare_anim.ChangeSeq(0);

                m_rare_anim.m_pos.Set(0, 0, -5);
            }
        }
        else
        {
            m_rare_anim = null;
        }

        if (m_rare_anim != null)
        {
            // Pending text is flushed and depth is cleared first so the overlay draws above
            // everything drawn so far.
            ValteRio2DManager.textBufferDraw();
            ValteRio2DManager.clearDepth(0, 0, 720, 960);
            m_rare_anim.Update();
            m_rare_anim.Draw();
        }

        if (m_guideObj != null)
        {
            m_guideObj.draw();
	    }

        if (m_caution != null)
        {
            m_caution.draw();
		}

    }

    public override void restart()
	{

	}

	public override void exit()
	{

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
    /// Yes goes to state 21 (send) and no to 22 (back to selection); both drop the dialog.
    /// </summary>
    public void setCaution(ValteRioFontSystem.ValteRioStringData[] text)
    {
        m_caution = CautionObject.createYesNoObject(
                delegate
                {
                    bvy = 21;
                    m_caution = null;
                }, delegate
                {
                    bvy = 22;
                    m_caution = null;
                }, text);
    }

    /// <summary>
    /// OK goes to state 24 (full reset) when flag is true, else to 2 with the slots kept; data -1
    /// shows no extra line, and any other value is shown after a label.
    /// </summary>
    public void setCautionSingle(bool flag, string text, int data = -1)
    {
        m_caution = CautionObject.createCheckBoxObject(
                text, "ＯＫ", delegate
                {
                    bvy = flag ? 24 : 2;
                }, data == -1  ? string.Empty : "設計圖 " + data);
    }

    /// <summary>
    /// OK after a finished design goes to state 24, which clears the slots and rebuilds the choice
    /// list.
    /// </summary>
    public void setCautionSingle2(ValteRioFontSystem.ValteRioStringData[] text)
    {
        m_caution = CautionObject.createCheckBoxObject(
                delegate
                {
                    bvy = 24;
                }, text);
    }

    //デザインリストを作成する
	public void createDesignList(int cardindex)
	{
		// Rebuilds m_designList with every owned partner for the unit in the given slot, first
		// where that unit is a recipe's unit_id_1 and then where it is unit_id_2; an empty slot
		// leaves the old list. Each pass starts at m_startIndex of the skip entries in the unit's
		// ID group and stops at the first recipe of another group, relying on
		// sortParts1/sortParts2 keeping a group's recipes together.
		if (m_cardObj[cardindex] == null)
		{
			return;
		}

		m_designList.Clear();
		DataBaseDesign.sortParts1();

		bool end = false;

        for (int i = 0; i < DataBaseDesign.m_skipIndexList.Count; i++)
        {
            if (end) break;

            // Group test, e.g. unit 12345617 and skip entry 12345600 both give 123456.
            if (m_cardObj[cardindex].getID() / ListViweMax == DataBaseDesign.m_skipIndexList[i].m_unitId / ListViweMax)
            {
                for (int j = DataBaseDesign.m_skipIndexList[i].m_startIndex; j < DataBaseDesign.InfoNum(); j++)
                {
                    int waru = 0;
                    if (DataBaseDesign.getInfo(j).m_unit_id_1 != 0 && int.Parse(DataBaseDesign.getInfo(j).m_unit_id_1.ToString().Substring(6)) > 0) waru = 1;
                    else waru = ListViweMax;

                    if (m_cardObj[cardindex].getID() / waru == DataBaseDesign.getInfo(j).m_unit_id_1 / waru)
                    {
						searchPartsId2(m_cardObj[cardindex].getSeverItemID(),
						               DataBaseDesign.getInfo(j).m_unit_id_2 , 
						               j, waru);
                    }
                    else if (m_cardObj[cardindex].getID() / ListViweMax != DataBaseDesign.getInfo(j).m_unit_id_1 / ListViweMax)
                    {
                        // A recipe in the same group that fails the exact test is skipped; only a
                        // recipe from a different group ends the pass.
                        end = true;
                        break;
                    }
                }
            }
        }

        DataBaseDesign.sortParts2();

        end = false;

        for (int i = 0; i < DataBaseDesign.m_skipIndexList.Count; i++)
        {
            // The second pass swaps roles: the slot unit is matched to unit_id_2, and partners are
            // looked up by unit_id_1.
            if (end) return;

            if (m_cardObj[cardindex].getID() / ListViweMax == DataBaseDesign.m_skipIndexList[i].m_unitId / ListViweMax)
            {
                for (int j = DataBaseDesign.m_skipIndexList[i].m_startIndex; j < DataBaseDesign.InfoNum(); j++)
                {
                    int waru = 0;
                    if (DataBaseDesign.getInfo(j).m_unit_id_2 != 0 && int.Parse(DataBaseDesign.getInfo(j).m_unit_id_2.ToString().Substring(6)) > 0) waru = 1;
                    else waru = ListViweMax;
                    if (m_cardObj[cardindex].getID() / waru == DataBaseDesign.getInfo(j).m_unit_id_2 / waru)
                    {
						searchPartsId2(m_cardObj[cardindex].getSeverItemID(),
                    		DataBaseDesign.getInfo(j).m_unit_id_1,
						               j, waru);
                    }
                    else if (m_cardObj[cardindex].getID() / ListViweMax != DataBaseDesign.getInfo(j).m_unit_id_2 / ListViweMax)
                    {
                        end = true;
                        break;
                    }
                }
            }
        }
    }

    //パートIDからアイテムIDを検索する
	int searchPartsId2(string baseId, int partsId, int databaseIndex, int waru)
    {
		// Appends a pair for each owned unit with a nonzero id that matches partsId, using exact
		// or group comparison chosen from partsId itself. Unlike searchPartsId, it applies no
		// force, lock or item-status exclusion, and it returns -1 on every path.
		ChoiceData data = new ChoiceData();
        for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count(); i++)
        {
            if (GlobalDatas.m_userdata.m_units[i].id != 0)
            {
                int waru2 = 0;
                if (partsId != 0 && int.Parse(partsId.ToString().Substring(6)) > 0) waru2 = 1;
                else waru2 = ListViweMax;
                if (GlobalDatas.m_userdata.m_units[i].id / waru2 == partsId / waru2)
                {
                    bool flag = false;
                    for (int j = 0; j < m_designList.Count; j++)
                    {
                        // && binds tighter than ||: a unit is skipped when this exact pair is
                        // already listed, or when the partner is the base unit itself.
                        if (m_designList[j].m_partItemId1 == baseId &&
						    m_designList[j].m_partItemId2 == GlobalDatas.m_userdata.m_units[i].item_id ||
                            baseId == GlobalDatas.m_userdata.m_units[i].item_id)
                        {
                            flag = true;
                            break;
                        }
                    }

                    if (flag)
                    {
                        continue;
                    }

				    // data is a struct, so Add stores a copy and reusing the variable does not
				    // change entries already added.
				    data.m_id = DataBaseDesign.getInfo(databaseIndex).m_id;
				    data.m_partItemId1 = baseId;
				    data.m_partItemId2 = GlobalDatas.m_userdata.m_units[i].item_id;
                    data.m_design_unit_id = DataBaseDesign.getInfo(databaseIndex).m_design_unit_id;
				    m_designList.Add(data);
                }
            }
        }

        return -1;
    }

    //選択リストを作成する
    public void createChoiceList()
    {
		// Runs on the worker thread. For each owned unit it finds the skip entries of the unit's
		// group and scans recipes from m_startIndex while the unit matches unit_id_1; an excluded
		// unit or the first non-matching recipe ends that entry's scan. Only the unit_id_1 side is
		// searched, since only sortParts1 is applied.
		m_coice_index = -1;
		m_coiceList.Clear();
        DataBaseDesign.sortParts1();

        bool end = false;
        for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
        {
            // Each bvy == 3 check lets the back button end the build between steps; the sort below
            // is skipped in that case too.
            if (bvy == 3)
            {
                return;
            }

            end = false;
            for (int j = 0; j < DataBaseDesign.m_skipIndexList.Count; j++)
            {
                if (bvy == 3)
                {
                    return;
                }
                if (end) break;

				if (GlobalDatas.m_userdata.m_units[i].id / ListViweMax == DataBaseDesign.m_skipIndexList[j].m_unitId / ListViweMax)
                {
                    for (int k = DataBaseDesign.m_skipIndexList[j].m_startIndex; k < DataBaseDesign.InfoNum(); k++)
                    {
                        if (bvy == 3)
                        {
                            return;
                        }

                        int waru = 0;
                        if (DataBaseDesign.getInfo(k).m_unit_id_1 != 0 && int.Parse(DataBaseDesign.getInfo(k).m_unit_id_1.ToString().Substring(6)) > 0) waru = 1;
                        else waru = ListViweMax;
                        if (GlobalDatas.m_userdata.m_units[i].id / waru == DataBaseDesign.getInfo(k).m_unit_id_1 / waru)
                        {
                            // These exclusions break out of the recipe scan, so an excluded unit
                            // adds no pairs from this skip entry.
                            if (GlobalDatas.m_userdata.forceCheck(GlobalDatas.m_userdata.m_units[i].item_id))
                            {
                                break;
                            }

                            if (GlobalDatas.m_userdata.m_units[i].lock_flag == 1)
                            {
                                break;
                            }

                            if (GameParameter.isItemStatus(0, GlobalDatas.m_userdata.m_units[i].m_item_id))
                            {
                                break;
                            }

							int flag = searchPartsId(GlobalDatas.m_userdata.m_units[i].item_id, 
						    	            DataBaseDesign.getInfo(k).m_unit_id_2,
						                    k, waru);

							if (flag != -1)
							{
								end = true;
								break;
							}
						}
                        else
                        {
                            break;
                        }
                    }
                }
                
            }
        }

        if (bvy == 3)
        {
            return;
        }

		
		//レア優先でソートする
		m_coiceList.Sort(
			delegate(ChoiceData x, ChoiceData y) 
			{
                // Orders pairs by the rarity of the result unit, highest first, building two
                // MSObjects per comparison; List.Sort is not stable, so equal rarities keep no set
                // order.
                MSObject x2 = MSObject.createObjectNoSave(x.m_design_unit_id, 1);
                MSObject y2 = MSObject.createObjectNoSave(y.m_design_unit_id, 1);
                if (x2.getRarity() < y2.getRarity()) return 1;
                else if (x2.getRarity() > y2.getRarity()) return -11;
                else return 0;
			}
			);
    }

    //パートIDからアイテムIDを検索する
	int searchPartsId(string baseId, int partsId, int databaseIndex, int waru)
    {
		// Same matching as searchPartsId2, but it fills m_coiceList, skips partners that fail the
		// force, lock or item-status tests, and returns as soon as bvy becomes 3.
		ChoiceData data = new ChoiceData();
        for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count(); i++)
        {
            if (bvy == 3)
            {
                return -1;
            }

            if (GlobalDatas.m_userdata.m_units[i].id != 0)
            {
                if (GlobalDatas.m_userdata.forceCheck(GlobalDatas.m_userdata.m_units[i].item_id))
                {
                    continue;
                }

                if (GlobalDatas.m_userdata.m_units[i].lock_flag == 1)
                {
                    continue;
                }

                if (GameParameter.isItemStatus(0, GlobalDatas.m_userdata.m_units[i].m_item_id))
                {
                    continue;
                }

                int waru2 = 0;
                if (partsId != 0 && int.Parse(partsId.ToString().Substring(6)) > 0) waru2 = 1;
                else waru2 = ListViweMax;
                if (GlobalDatas.m_userdata.m_units[i].id / waru2 == partsId / waru2)
                {
                    bool flag = false;
                    for (int j = 0; j < m_coiceList.Count; j++)
                    {
                        if (bvy == 3)
                        {
                            return -1;
                        }

                        if (m_coiceList[j].m_partItemId1 == baseId &&
						    m_coiceList[j].m_partItemId2 == GlobalDatas.m_userdata.m_units[i].item_id ||
                            baseId == GlobalDatas.m_userdata.m_units[i].item_id)
                        {
                            flag = true;
                            break;
                        }
                    }

                    if (flag)
                    {
                        continue;
                    }

				    data.m_id = DataBaseDesign.getInfo(databaseIndex).m_id;
				    data.m_partItemId1 = baseId;
				    data.m_partItemId2 = GlobalDatas.m_userdata.m_units[i].item_id;
                    data.m_design_unit_id = DataBaseDesign.getInfo(databaseIndex).m_design_unit_id;
				    m_coiceList.Add(data);
                }
            }
        }

        return -1;
    }
	/// <summary>
	/// Finds the first recipe that joins slot one and slot two in either order: the sortParts1 pass
	/// matches slot one to unit_id_1 and slot two to unit_id_2, and the sortParts2 pass does the
	/// reverse. A hit replaces slot three, freeing its old texture, and sets m_designId, the level
	/// requirements and the ticket cost; with no hit, these keep their earlier values.
	/// </summary>
	public void createDesignMS()
    {
        if (m_cardObj[0] != null && 
            m_cardObj[1] != null)
        {
            DataBaseDesign.sortParts1();

            bool end = false;
            for (int i =0; i < DataBaseDesign.m_skipIndexList.Count; i++)
            {
                if (end) break;

                if (m_cardObj[0].getID() / ListViweMax == DataBaseDesign.m_skipIndexList[i].m_unitId / ListViweMax)
                {
					DataBaseDesign.SkipData skip = DataBaseDesign.m_skipIndexList[i];
					for (int j = skip.m_startIndex; j < DataBaseDesign.InfoNum(); j++)
                    {
                        int waru = 0;
                        if (DataBaseDesign.getInfo(j).m_unit_id_1 != 0 && int.Parse(DataBaseDesign.getInfo(j).m_unit_id_1.ToString().Substring(6)) > 0) waru = 1;
                        else waru = ListViweMax;

						if (m_cardObj[0].getID() / waru == DataBaseDesign.getInfo(j).m_unit_id_1 / waru)
                        {
                            int waru2 = 0;
                            if (DataBaseDesign.getInfo(j).m_unit_id_2 != 0 && int.Parse(DataBaseDesign.getInfo(j).m_unit_id_2.ToString().Substring(6)) > 0) waru2 = 1;
                            else waru2 = ListViweMax;

                            if (m_cardObj[1].getID() / waru2 == DataBaseDesign.getInfo(j).m_unit_id_2 / waru2)
                            {
                                m_designId = DataBaseDesign.getInfo(j).m_id;

                                if (m_cardObj[2] != null)
                                {
                                    ValteRioTextureManager.deleteTexture(GameParameter.createUnitCardPath(m_cardObj[2].getID()));
                                }
                                m_cardObj[2] = MSObject.createObjectNoSave(
                                    DataBaseDesign.getInfo(j).m_design_unit_id, 1);

							    DataBaseDesign.DesignInfo info = DataBaseDesign.getInfo(j);
							    // Exact ID equality decides the side, not the group match: with
							    // unit_id_1 = 12345600 and slot one id 12345617, the IDs differ,
							    // so m_level_1 takes unit_lv_2.
							    m_level_1 = info.m_unit_id_1 == m_cardObj[0].m_id ? info.m_unit_lv_1 : info.m_unit_lv_2;
							    m_level_2 = info.m_unit_id_2 == m_cardObj[1].m_id ? info.m_unit_lv_2 : info.m_unit_lv_1;
							    if (m_level_1 == 1 && m_level_2 == 1)
							    {
								    m_level_1 = m_level_2 = 0;
							    }
                                m_use_design_num = info.m_design_num;                                            

                                return;
                            }
                        }
                        else if (m_cardObj[0].getID() / ListViweMax != DataBaseDesign.getInfo(j).m_unit_id_1 / ListViweMax)
                        {
                            end = true;
                            break;
                        }
                    }
                }
            }

            // Reached only when the first pass found no recipe; the sort order changes before the
            // second scan.
            DataBaseDesign.sortParts2();

            end = false;
            for (int i = 0; i < DataBaseDesign.m_skipIndexList.Count; i++)
            {
                if (end) return;

                if (m_cardObj[0].getID() / ListViweMax == DataBaseDesign.m_skipIndexList[i].m_unitId / ListViweMax)
                {
                    for (int j = DataBaseDesign.m_skipIndexList[i].m_startIndex; j < DataBaseDesign.InfoNum(); j++)
                    {
                        int waru = 0;
                        if (DataBaseDesign.getInfo(j).m_unit_id_2 != 0 && int.Parse(DataBaseDesign.getInfo(j).m_unit_id_2.ToString().Substring(6)) > 0) waru = 1;
                        else waru = ListViweMax;
                        if (m_cardObj[0].getID() / waru == DataBaseDesign.getInfo(j).m_unit_id_2 / waru)
                        {
                            int waru2 = 0;
                            if (DataBaseDesign.getInfo(j).m_unit_id_1 != 0 && int.Parse(DataBaseDesign.getInfo(j).m_unit_id_1.ToString().Substring(6)) > 0) waru2 = 1;
                            else waru2 = ListViweMax;

                            if (m_cardObj[1].getID() / waru2 == DataBaseDesign.getInfo(j).m_unit_id_1 / waru2)
                            {
                                m_designId = DataBaseDesign.getInfo(j).m_id;

                                if (m_cardObj[2] != null)
                                {
                                    ValteRioTextureManager.deleteTexture(GameParameter.createUnitCardPath(m_cardObj[2].getID()));
                                }
                                m_cardObj[2] = MSObject.createObjectNoSave(
                                    DataBaseDesign.getInfo(j).m_design_unit_id, 1);

							    DataBaseDesign.DesignInfo info = DataBaseDesign.getInfo(j);
							    m_level_1 = info.m_unit_id_1 == m_cardObj[0].m_id ? info.m_unit_lv_1 : info.m_unit_lv_2;
							    m_level_2 = info.m_unit_id_2 == m_cardObj[1].m_id ? info.m_unit_lv_2 : info.m_unit_lv_1;
							    if (m_level_1 == 1 && m_level_2 == 1)
							    {
								    m_level_1 = m_level_2 = 0;
							    }

                                m_use_design_num = info.m_design_num; 

                                return;
                            }
                        }
                        else if (m_cardObj[0].getID() / ListViweMax != DataBaseDesign.getInfo(j).m_unit_id_2 / ListViweMax)
			            {
                            end = true;
                            break;
                        }
                    }
                }
            }
        }
    }
    //デザインリスト取得
	private NetworkThreadObject createLoadMasterDataThread(bool dummy = true)
	{
        // The request is built when the thread runs. On success the table is cleared and refilled
        // with ret.num entries in response order; a null response leaves it unchanged, and the
        // error callback does nothing.
        return new NetworkThreadObject
            (
                delegate()
                {
                    get_all_master_design_Q r = new get_all_master_design_Q();
                    return r;
                },
                m_manager.createSuccessCall(
                delegate(GssProtocolBase obj)
                {
                    if (obj == null) return;
                    get_all_master_design_R ret = (get_all_master_design_R)obj;

                    DataBaseDesign.clear();
                    for (int i = 0; i < ret.num; i++)
                    {
                        DataBaseDesign.DesignInfo info = DataBaseDesign.DesignInfo.createObject(ret.design_master[i]);
                        DataBaseDesign.m_designInfoList.Add(info);
                    }
                }),
                m_manager.createErrorCall(
                delegate
                {
                }), dummy, 200);
	}

    /// <summary>
    /// In dummy mode no request is sent: the ticket ID is dropped and the state jumps to 30,
    /// applying the design locally. Otherwise the ticket thread and the design thread go to
    /// connectStart in that order, and the delegate given to the ticket thread returns the scene to
    /// state 2.
    /// </summary>
    private void endSave()
    {
		if (NetworkSetting.IS_DUMMY_CONNECT_DESIGN)
		{
			LocalSaveData.deleteTicketID();

			bvy = 30;
			return;
		}

		List<int> h = new List<int>();
		for (int i = 0; i < 2;++i)
		{
			//複合素材
			if (GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_cardObj[i].getSaveData().item_id) != null)
			{
				h.Add(GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_cardObj[i].getSaveData().item_id).id);
			}
		}

		m_manager.connectStart
				(
					LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_DESIGN, 
					                                    delegate()
					                                    {
						bvy = 2;
					}
					), createDesignThread(NetworkSetting.IS_DUMMY_CONNECT_DESIGN)
				);
    }
	/// <summary>
	/// Returns null when any slot is empty. Material item IDs are ordered so that the one for the
	/// recipe's unit_id_1 comes first: exact ID matches in either order win, then a group match of
	/// unit_id_1 with slot one; otherwise slot two comes first.
	/// </summary>
	private NetworkThreadObject createDesignThread(bool dummy = true)
	{
        bool iserr = false;
        if (m_cardObj[0] == null ||
            m_cardObj[1] == null ||
            m_cardObj[2] == null)
        {
            iserr = true;
        }

        if (iserr) return null;

        List<string> ids = new List<string>();

        // Example: unit_id_1 12345600, unit_id_2 22222200, slot one 22222217, slot two 12345605.
        // Neither exact test holds and 123456 != 222222, so slot two's item is sent first.
        if (DataBaseDesign.searchIDInfo(m_designId).m_unit_id_1 == m_cardObj[0].getSaveData().id &&
             DataBaseDesign.searchIDInfo(m_designId).m_unit_id_2 == m_cardObj[1].getSaveData().id)
        {
            ids.Add(m_cardObj[0].getSaveData().item_id);
            ids.Add(m_cardObj[1].getSaveData().item_id);
        }
        else if (DataBaseDesign.searchIDInfo(m_designId).m_unit_id_1 == m_cardObj[1].getSaveData().id &&
             DataBaseDesign.searchIDInfo(m_designId).m_unit_id_2 == m_cardObj[0].getSaveData().id)
        {
            ids.Add(m_cardObj[1].getSaveData().item_id);
            ids.Add(m_cardObj[0].getSaveData().item_id);
        }
        else if (DataBaseDesign.searchIDInfo(m_designId).m_unit_id_1 / ListViweMax == m_cardObj[0].getSaveData().id / ListViweMax)
        {
            ids.Add(m_cardObj[0].getSaveData().item_id);
            ids.Add(m_cardObj[1].getSaveData().item_id);
        }
        else
        {
            ids.Add(m_cardObj[1].getSaveData().item_id);
            ids.Add(m_cardObj[0].getSaveData().item_id);
        }

        ValteRioDebugLogSystem.debugLog("設計組合 -----------------------------------------------");
        ValteRioDebugLogSystem.debugLog("card_1 :" + m_cardObj[0].getID() + "  item:" + m_cardObj[0].getSaveData().item_id);   
        ValteRioDebugLogSystem.debugLog("card_2 :" + m_cardObj[1].getID() + "  item:" + m_cardObj[1].getSaveData().item_id);
        ValteRioDebugLogSystem.debugLog("ids[0] :" + ids[0]);
        ValteRioDebugLogSystem.debugLog("ids[1] :" + ids[1]);       
        ValteRioDebugLogSystem.debugLog("--------------------------------------------------------------");   

        return new NetworkThreadObject
            (
                () =>
                {
                    // The fields are read when the request is built, so m_use_design_num, the
                    // result ID and m_designId are their values at send time, while ids was fixed
                    // above.
                    design_unit_Q r = new design_unit_Q();
                    {
                        r.user_id = (int)GlobalDatas.m_userdata.m_userID;
                        r.ticket_id = LocalSaveData.getTicketID();
                        r.design_num = m_use_design_num;
                        r.material_list = ids.ToArray();
                        r.completion_id = m_cardObj[2].getID();
                        r.design_id = m_designId;
                    }

                    return r;
                },
                m_manager.createSuccessCall(
                    (obj) =>
                    {
                        if (obj == null)
                        {
                            LocalSaveData.deleteTicketID();
                            bvy = 2;
                            return;
                        }
                        design_unit_R ret = (design_unit_R)obj;
                        // A response without success returns to selection.
                        if (ret.success != 1)
                        {
                            LocalSaveData.deleteTicketID();
                            bvy = 2;
                            return;
                        }

                        // Only the first returned unit is kept; state 30 adds it to the user's
                        // units.
                        m_designAfter = UnitData.createObject(ret.unit_data[0]);

                        // The local ticket copy drops by the recipe cost, e.g. 5 - 2 = 3, and the
                        // completion notice shows it.
                        m_designTicketNum -=m_use_design_num;

                        bvy = 30;

						LocalSaveData.deleteTicketID();
                    }
                ),
                m_manager.createErrorCall
                (
                    () =>
                    {
						// On a network error the ticket ID is dropped and selection resumes with
						// the slots kept.
						LocalSaveData.deleteTicketID();
                        bvy = 2;
                    }
                ), dummy, 200, 0, true, string.Empty);
	}
    public override bool isDrawFooter()
    {
        return false;
    }
}
