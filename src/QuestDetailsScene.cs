/*
 * Shows a quest's details as a menu sub-scene. The constructor stores the stage parameters and the
 * clear, play, new and hard-clear values. On its first frame, `main` adds one details object built
 * from them. The scene then pops itself once the object manager's `isAllEnd` check for this
 * scene's hash code passes. Starting or returning to the scene requests the campaign-state and
 * friend-leader threads.
 */
using static PrilaLio.GameConnectProt;

using ValteRio.Math;

using static Guerrilla;

public class QuestDetailsScene : MenuScene.MenuSubScene
{
    private MenuScene m_manager;

	QuestDetailsObject details;

	stage_info_base_param param;

	/// <summary>
	/// Starts true so that `main` creates the details object only on its first call.
	/// </summary>
	bool one_create = true;
	bool m_clear;
	bool m_newf;
	int m_play;
	bool m_hard_clear;

	public QuestDetailsScene( MenuScene manager, stage_info_base_param p, bool clear, int play, bool newf, bool hard_clear )
	{
        m_manager   = manager;
		m_newf	    = newf;
		param	    = p;
		m_clear	    = clear;
		m_play	    = play;
		m_hard_clear	= hard_clear;
	}

    public override void restart()
    {
        MenuScene.m_instance.on_menu  = true ;
    }

	public override void init()
    {
	    restart();
	}

	public override void popFunc()
    {
	}

	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[] { QuestDetailsObject.createStaticCampaignStateThread(false),QuestDetailsObject.createFriendLeaderThread(false) };
	}
    
    public override NetworkThreadObject[] returnConnect()
	{
	  // Returning to this scene makes the same two requests as entering it.
	  return startConnect();
	}
	public override void main(ValteRioInput input)
    {
		
		Drawer.TimeUpdate();
		if(one_create){
			one_create = false;

			MenuScene.m_instance.addGGeneObject( QuestDetailsObject.createObjectNormal(param ,m_clear ,m_play ,m_newf ,m_hard_clear) );
		}
		
		// The hash code ties the check to objects belonging to this scene instance.
		if( MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode()) ){
			MenuScene.m_instance.popScene(1);
		}
	}


	public override void draw()
    {
		ValteRio2DManager.drawSprite( 
			GameResourcesRoot.MENU_PATH+"data/anim/tex/bg_norm.png"
			,0f
			,0f
			,360*1f
			,120f*2f
			,0f
			,ValteRio.Math.Matrix44.createScale(2f,2f,1f)*ValteRio.Math.Matrix44.createTranslate(0f,0f,0f)
			,0.5f
			,0.5f
			,0.5f
			,1f
			,0f
			,0f
			,1f
			,1f
			,false
			,false
		);
    }
}
