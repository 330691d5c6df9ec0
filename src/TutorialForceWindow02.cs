/*
 * Tutorial force-screen step that hides the guide, animates a finger prompt over the base
 * ForceWindow drawing, and opens TutorialTopWindow03 when button 6 is released. Its startConnect
 * requests a ticket and then reports tutorial progress step 8.
 */
using UnityEngine;

//ゲーム説明画面クラス
class TutorialForceWindow02 : ForceWindow
{
		private FingerAnimObject m_finger;

		public TutorialForceWindow02 (MenuScene manager)
				: base (manager)
		{

				m_finger = new FingerAnimObject (665, 400, 315);
		}

		public override bool isDrawGuide ()
		{
				return false;
		}

		public override NetworkThreadObject[] startConnect ()
		{
				return new NetworkThreadObject[] { 
			LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
		TutorialMenuScene.createNextTutorialThread(m_manager,8,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                };
		}



		public override void main (ValteRioInput input)
		{
				m_finger.main ();

				if (m_buttonObjects[6].isTouchUp (input)) {
                    // The return right after clearAddScene keeps the rest of this frame from
                    // running on the replaced scene.
                    m_manager.clearAddScene(new MenuScene.MenuSubScene[] { new TutorialTopWindow03(m_manager, 0) });
                    return;
				}
		}

		public override void draw ()
		{
				base.draw ();
				m_finger.draw ();
		}
}
