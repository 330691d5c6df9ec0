/*
 * Shows the tutorial battle result from fixed contents rather than a real battle outcome. The
 * constructor fills ResultScene2's NextParam with the tutorial reward list, a win and the tutorial
 * stage info, and init disables the first two buttons. Until the base result reaches effect mode
 * 2, main and draw defer to ResultScene2. In mode 2 they run the navigation text and then a finger
 * prompt, and releasing the third button opens TutorialTopWindow04 and starts BGM 2.
 */
using UnityEngine;

internal class TutorialResultScene01 : ResultScene2
{
    private FingerAnimObject m_finger;

    private TutorialNaviObject m_navi;

    public TutorialResultScene01(MenuScene manager): base(manager)
    {
        ResultScene2.NextParam nextParam = new ResultScene2.NextParam();
        this.m_finger = new FingerAnimObject(650f, 420f, 315f);
        // Navigation text ids 55 to 57 are shown once the result reaches effect mode 2.
        this.m_navi = new TutorialNaviObject(5, TutorialTextDataBase.createTutorialText(new int[]
        {
            55,
            56,
            57
        }), false);
        nextParam.m_presentsList = TutorialMenuScene.getTutorialResultItem();
        nextParam.m_win = 1;
        nextParam.m_info = TutorialMenuScene.getTutorialStageInfo();
        // Force entries are read from formation 0 slots 6, 0, 1 and 2, in that order, followed by
        // a fifth entry with "0" ids and zero counts. Those slots are read directly, so they must
        // be filled before this constructor runs.
        nextParam.m_force.Add(new ResultObject2.ResultObjectForce(GlobalDatas.m_userdata.m_force[0][6].UnitNumber, 1, GlobalDatas.m_userdata.m_force[0][6].CharNumber, 1, false, false, false, false, 0, false));
        nextParam.m_force.Add(new ResultObject2.ResultObjectForce(GlobalDatas.m_userdata.m_force[0][0].UnitNumber, 1, GlobalDatas.m_userdata.m_force[0][0].CharNumber, 1, false, false, false, false, 0, false));
        nextParam.m_force.Add(new ResultObject2.ResultObjectForce(GlobalDatas.m_userdata.m_force[0][1].UnitNumber, 1, GlobalDatas.m_userdata.m_force[0][1].CharNumber, 1, false, false, false, false, 0, false));
        nextParam.m_force.Add(new ResultObject2.ResultObjectForce(GlobalDatas.m_userdata.m_force[0][2].UnitNumber, 1, GlobalDatas.m_userdata.m_force[0][2].CharNumber, 1, false, false, false, false, 0, false));
        nextParam.m_force.Add(new ResultObject2.ResultObjectForce("0", 0, "0", 0, false, false, false, false, 0, false));
        this.m_param = nextParam;
    }

    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
            //チュートリアルを進める
            TutorialMenuScene.createNextTutorialThread(m_manager,13,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
        };
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override void init()
    {
        base.init();
        this.m_botton_1.m_active = false;
        this.m_botton_2.m_active = false;
    }

    public override void main(ValteRioInput input)
    {
        if (this.m_effect_mode == 2)
        {
            // Until the navigation text ends, input goes only to it and the third button is not
            // checked.
            if (!this.m_navi.getEndCheck())
            {
                this.m_navi.main(input);
                return;
            }
            this.m_finger.main();
            if (this.m_botton_3.isTouchUp(input))
            {
                MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
                {
                    new TutorialTopWindow04(MenuScene.m_instance,0)
                });
                // The home BGM change comes after scheduling the next scene and before returning,
                // so it starts on the same frame as the switch.
                ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
                return;
            }
        }
        else
        {
            base.main(input);
        }
    }

    public override void draw()
    {
        // The base result is drawn every frame. In mode 2, sendBuffer flushes the queued 2D draws
        // before the navigation text is drawn over them.
        base.draw();
        if (this.m_effect_mode == 2)
        {
            if (this.m_navi.getEndCheck())
            {
                this.m_finger.draw();
                return;
            }
            ValteRio2DManager.sendBuffer();
            this.m_navi.draw();
        }
    }
}
