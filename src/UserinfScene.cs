/*
 * Menu sub-scene that adds a UserWinPopup to the menu's object manager on its first main call,
 * then pops itself once isAllEnd is true for this scene's hash code. restart clears the created
 * flag when isCodeObject fails for that hash, so the popup is added again.
 */
using UnityEngine;

public class UserinfScene : MenuScene.MenuSubScene
{
    /// <summary>
    /// Ensures main adds the popup only once until restart resets it.
    /// </summary>
    private bool iscreateUserwin;
    private float TimeCont;

    public override void init()
    {
        MenuScene.m_instance.on_menu = true;
    }

    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
        MenuScene.m_instance.m_ggeneObjManager.debug_dump();
        if (!MenuScene.m_instance.m_ggeneObjManager.isCodeObject(GetHashCode()))
        {
            iscreateUserwin = false;
        }
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override bool isDrawEN()
    {
        return false;
    }
    public override void main(ValteRioInput input)
    {
        if (!iscreateUserwin)
        {
            iscreateUserwin = true;
            MenuScene.m_instance.addGGeneObject(new UserWinPopup(GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE.LtoR, 1.5f));
        }
        if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode()))
        {
            MenuScene.m_instance.popScene(1);
        }
    }

    public override void draw()
    {

    }
}
