/*
 * Runs a menu sub-scene that marks the menu as active, adds one FirendListWindows object on its
 * first main call, and pops itself once the object manager's isAllEnd check for this scene's hash
 * code succeeds. It draws a background sprite each frame.
 */
using ValteRio;
using ValteRio.Math;

public class FriendNewList : MenuScene.MenuSubScene
{
    public static string name_input = string.Empty;

    public static string id_input = string.Empty;

    /// <summary>
    /// Set on the first main call so that the window object is added only once per instance.
    /// Restart does not clear it.
    /// </summary>
    private bool is_created;

    public static bool isOnSrech;

    public FriendNewList()
    {
    }

    public override void init()
    {
        this.restart();
    }

    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
    }

    public override void main(ValteRioInput input)
    {
        if (!this.is_created)
        {
            this.is_created = true;
            MenuScene.m_instance.addGGeneObject(new FirendListWindows());
        }
        // This check also runs on the same call that adds the window.
        if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(base.GetHashCode()))
        {
            MenuScene.m_instance.popScene(1);
        }
    }

    public override void draw()
    {
        float tx = 0f;
        float ty = 0f;
        float tw = 360f;
        float th = 240f;
        float ang = 0f;
        // Translating by zero leaves the product equal to the scale of 2 on x and y.
        Matrix44 matrix = Matrix44.createScale(2f, 2f, 1f) * Matrix44.createTranslate(0f, 0f, 0f);
        ValteRio2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", tx, ty, tw, th, ang, matrix, 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
    }

    public override void onGui()
    {
    }
}
