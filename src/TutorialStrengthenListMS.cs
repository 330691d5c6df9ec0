/*
 * A scripted tutorial of the card strengthen screen. The constructor gives the user card 30000301
 * and 20000 capital, and init fixes the static card IDs. init then sets m_tutorial to 3, enables
 * only the base card button, and queues text 67. main moves m_tutorial from 4, 6 or 9 (values not
 * assigned in this class) to 5, 7 or 10. Each move enables one button and queues text. When the
 * navi ends, a finger is placed for the current step.
 */
using UnityEngine;
using static PrilaLio.GameConnectProt;

public class TutorialStrengthenListMS : StrengthenListMS
{

    /// <summary>
    /// ベースカードをここでとる
    /// </summary>
    public static int[] Search_id = new int[3];
    /// <summary>
    /// ベースカードをここでとる
    /// </summary>
    public static int m_base_card_id = 0;
    /// <summary>
    /// 素材カードをここでとる
    /// </summary>
    public static int m_matetial_card_id = 0;

    /// <summary>
    /// Values are stored in the byte m_tutorial: Part_2 is 2, Part_8 is 8 and Part_10 is 10.
    /// </summary>
    enum ControlFlow
    {
        Part_0 = 0,
        Part_1,     //カードをタップ //矢印１
        Part_2,     //少し待って
        Part_3,     //能力音きいて //矢印３
        Part_4,     //進化条件カードをタップ
        Part_5,     //進化するで //矢印５
        Part_6,     //セットする //矢印６
        Part_7,     //合成
        Part_8,
        Part_9,     //レベル説明
        Part_10,
        Part_End,
    }


    TutorialNaviObject m_navi;
    FingerAnimObject m_finger;

    ControlFlow m_controlFlow = ControlFlow.Part_2;

    public TutorialStrengthenListMS(MenuScene manager) :
        base(manager)
    {
        // Each construction appends another copy of unit 30000301. It uses the same ID as
        // m_matetial_card_id and the tutorial reward card.
        GlobalDatas.m_userdata.m_units.Add(UnitData.createObject(30000301, 1, 0, "1", 0, 0, 0));
        GlobalDatas.m_userdata.m_capital = 20000;
    }

    public override bool isDrawGuide() { return false; }

    /// <summary>
    /// 通信開始データ作成
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        // Same order as the other tutorial windows: the ticket fetch first, then the report for
        // step 17.
        NetworkThreadObject[] ret_array = {
          LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
        , TutorialMenuScene.createNextTutorialThread(m_manager, 17, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
        return ret_array;
    }
    /// <summary>
    /// TUTORIAL
    /// </summary>
    public override void init()
    {
        // The static IDs are set before base.init runs.
        Search_id = new int[3] { 
            30000102,
            30009301, 
            30017001 
        };

        // Takes the base card from the first unit of the first force; m_force[0][0] must exist at
        // this point.
        m_base_card_id = GlobalDatas.m_userdata.searchItemIDUnitSaveData(
            GlobalDatas.m_userdata.m_force[0][0].UnitNumber).id;

        m_matetial_card_id = 30000301;
        
        base.init();

        m_tutorial = (byte)m_controlFlow;

        // Only the base card button is active at first.
        m_basecardbutton.m_active = true;
        m_materialcardbutton.m_active = false;
        m_runbutton.m_active = false;
        m_choicebutton.m_active = false;
        m_limitbreakbutton.m_active = false;
        m_returnbutton.m_active = false;
        // This constructor waits 60 frames before the slide-in. Because m_tutorial is 3 when it
        // ends, the finger then goes to (80, 222).
        if (m_navi == null)
        {
            m_navi = new TutorialNaviObject(
                TutorialTextDataBase.createTutorialText(new int[] { 67 })
                , false
            );
            m_finger = null;
        }
        m_tutorial = 3;
        m_mode = 1;
    }
    /// <summary>
    /// Step-3 finger sequence. State 0 drops the finger once m_main_finger_on is false. State 1
    /// adds a finger at (70, 130) when m_forceList reaches mode 1 or above. State 2 drops it once
    /// m_detaileObj3 exists. State 3 stays put.
    /// </summary>
    int part_3_flag;
    public override void main(ValteRioInput input)
    {
        if (m_tutorial == 3)
        {
            if (part_3_flag == 0 && m_finger != null && !m_main_finger_on)
            {
                m_finger = null;
                part_3_flag = 1;
            }
            else if (part_3_flag == 1 && m_finger == null)
            {
                if (m_forceList != null && m_forceList.m_mode >= 1)
                {
                    m_finger = new FingerAnimObject(70, 130, 135);
                    part_3_flag = 2;
                }
            }
            else if (part_3_flag == 2)
            {
                if (m_forceList != null && m_forceList.m_mslistobj.m_detaileObj3 != null)
                {
                    m_finger = null;
                    part_3_flag = 3;
                }
            }
        }


        // Step 4 enables only the choice button, shows text 68 and moves to 5. After the text, the
        // finger points at (670, 320).
        if (m_tutorial == 4)
        {
            m_basecardbutton.m_active = false;
            m_materialcardbutton.m_active = false;
            m_runbutton.m_active = false;
            m_choicebutton.m_active = true;
            m_limitbreakbutton.m_active = false;
            m_returnbutton.m_active = false;
            if (m_navi == null)
            {
                m_navi = new TutorialNaviObject(
                    TutorialTextDataBase.createTutorialText(new int[] { 68 })
                    , false
                );
                m_finger = null;
            }
            m_tutorial = 5;
        }

        // Step 6 enables only the run button, shows texts 69 and 70 and moves to 7. The finger
        // then goes to (362, 415).
        if (m_tutorial == 6)
        {
            m_basecardbutton.m_active = false;
            m_materialcardbutton.m_active = false;
            m_runbutton.m_active = true;
            m_choicebutton.m_active = false;
            m_limitbreakbutton.m_active = false;
            m_returnbutton.m_active = false;
            if (m_navi == null)
            {
                m_navi = new TutorialNaviObject(
                    TutorialTextDataBase.createTutorialText(new int[] { 69, 70 })
                    , false
                );
                m_finger = null;
            }
            m_tutorial = 7;
        }

        // Step 9 leaves the buttons as they are, shows texts 71 to 74 and moves to Part_10. The
        // finger then goes to (530, 390).
        if (m_tutorial == 9)
        {
            if (m_navi == null)
            {
                m_navi = new TutorialNaviObject(
                    TutorialTextDataBase.createTutorialText(new int[] { 71,72,73,74 })
                    , false
                );
                m_finger = null;
            }
            m_tutorial = (byte)ControlFlow.Part_10;
        }
        
        // While a navi exists, base.main and the finger are not updated, so the screen ignores
        // input until the text ends.
        if (m_navi != null)
        {
            m_navi.main(input);
            if (m_navi.getEndCheck())
            {
                m_navi = null;
                ValteRioDebugLogSystem.debugLog("m_tutorial :" + m_tutorial);
                if (m_tutorial == 1)
                {
                    m_finger = new FingerAnimObject(400, 200, 135);
                }
                if (m_tutorial == 3)
                {
                    m_finger = new FingerAnimObject(80, 222, 135);
                }
                if (m_tutorial == 5)
                {
                    m_finger = new FingerAnimObject(670, 320, 315);
                }
                if (m_tutorial == 7)
                {
                    m_finger = new FingerAnimObject(362, 415, 135);
                }
                if (m_tutorial == 10)
                {
                    m_finger = new FingerAnimObject(530, 390, 315);
                }
            }
            return;
        }
        if (m_finger != null)
        {
            m_finger.main();
        }
        base.main(input);
    }

    public override void draw()
    {
        // The base screen is drawn and flushed first, so the navi and finger draw on top.
        base.draw();

        ValteRio2DManager.sendBuffer();
        if (m_navi != null)
        {
            m_navi.draw();
        }
        // The finger is kept but not drawn while m_caution is set or m_tutorial is 2, 4, 6 or 8.
        // Depth testing is turned off for the finger draw and back on after it.
        if (m_finger != null)
        {
            if (m_caution != null)
            {
                return;
            }
            if (m_tutorial == (byte)ControlFlow.Part_2)
            {
                return;
            }
            if (m_tutorial == (byte)ControlFlow.Part_4)
            {
                return;
            }
            if (m_tutorial == (byte)ControlFlow.Part_6)
            {
                return;
            }
            if (m_tutorial == (byte)ControlFlow.Part_8)
            {
                return;
            }
            ValteRio2DManager.setDepthEnable(false);
            m_finger.draw();
            ValteRio2DManager.setDepthEnable(true);
        }
    }
}
