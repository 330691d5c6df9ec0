/*
 * Menu subscene that adds one OptionWinObject on its first main call, pops itself once isAllEnd
 * reports true for its hash code, and draws the background at double scale with a half-brightness
 * tint.
 */
using ValteRio.Math;

public class OptionNewWin : MenuScene.MenuSubScene
{
	private bool is_created;

	public override void init()
	{
		restart();
	}

	public override void restart()
	{
		MenuScene.m_instance.on_menu = true;
	}

	public override void main(ValteRioInput input)
	{
		if (!is_created)
		{
			is_created = true;
			MenuScene.m_instance.addGGeneObject(new OptionWinObject());
		}
		if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode()))
		{
			MenuScene.m_instance.popScene();
		}
	}

	public override void draw()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0f, 0f, 360f, 240f, 0f, Matrix44.createScale(2f, 2f, 1f) * Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
	}
}
