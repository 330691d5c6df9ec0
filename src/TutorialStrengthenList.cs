/*
 * A tutorial form of the strengthen card list. When the tutorial value is 3, the constructor
 * creates a navi with no delay. main runs only the navi until it ends, then places a finger
 * according to m_tutorial, and after that runs the finger and base logic. init starts in mode 1
 * with both sort buttons disabled, and draw puts the navi above the finger.
 */
using UnityEngine;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;

public class TutorialStrengthenList : StrengthenList
{
    TutorialNaviObject m_naviObj;
    FingerAnimObject m_finger;
    
    public TutorialStrengthenList(MenuScene manager, bool selectable, byte cardType, StrengthenList.TAG tag,
        List<string> selectCardList, byte tutorial = 0) :
        base(manager, selectable, cardType, tag, selectCardList, tutorial)
    {
        // Only tutorial 3 gets a navi here. Its wait of 0 makes it end on its first main call, so
        // the finger appears at (90, 200).
        if (tutorial == 3)
        {
            m_naviObj = new TutorialNaviObject(0, new List<List<ValteRioFontSystem.ValteRioStringData>>() {
                new List<ValteRioFontSystem.ValteRioStringData>() { 
                    ValteRioFontSystem.ValteRioStringData.createObject(
                        string.Empty
                        , 1.0f
                        , Color.white
                    )
                }
            }, false);
        }
    }

    public override bool isDrawGuide() { return false; }

    public override void init()
    {
        base.init();

        //初期を強化変えとく
        m_mode = 1;
        m_sortbutton1.m_active = false;
        m_sortbutton2.m_active = false;
    }

    public override void main(ValteRioInput input)
    {
        if (m_naviObj != null)
        {
            m_naviObj.main(input);
            if (m_naviObj.getEndCheck())
            {
                m_naviObj = null;
                if (m_tutorial == 1)
                {
                    m_finger = new FingerAnimObject(670, 420, 315);
                }
                else if (m_tutorial == 3)
                {
                    m_finger = new FingerAnimObject(90, 200, 135);
                }
            }
            // base.main is skipped while a navi exists, so the list takes no input during that
            // frame.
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
        base.draw();
        if (m_finger != null)
        {
            m_finger.draw();
        }
        if (m_naviObj != null)
        {
            m_naviObj.draw();
        }
    }
}
