/*
 * Shows a three-button shop menu inside a sliding window and opens the chosen screen. The
 * sub-scene clears m_objInitialized in restart. On the next main it creates one ShopWindowObj and
 * registers it, then pops once the object manager reports this scene's objects ended.
 * ShopWindowObj loads sprites and touch areas in _init and blocks input while the window or press
 * effect animates. After the effect finishes it adds a shop webview, an exchange webview or
 * PointWindow2. Its isEnd turns true when the window has closed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TeltaVex;

internal class ShopWindow2 : MenuScene.MenuSubScene
{
    public ShopWindow2(MenuScene scene)
    {
        m_manager = scene;
    }

    public override void init()
    {
        restart();
    }
    public override void main(ValteRioInput input)
    {
        if (m_objInitialized == false)
        {
            // Set before creation so later frames reuse the same object; restart clears it, and a
            // fresh window object is built on the following main.
            m_objInitialized = true;
            ShopWindowObj obj = ShopWindowObj.createObject(this);
            m_manager.addGGeneObject(obj);
        }

        if (m_manager.m_ggeneObjManager.isAllEnd(GetHashCode()))
        {
            m_manager.popScene();
        }
    }
    public override void restart()
    {
        m_manager.on_menu = true;
        m_objInitialized = false;
    }
    public override void draw()
    {
        string url = GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png";
        ValteRio2DManager.drawSprite(url, 0f, 0f, 720f, 480f, 0);
    }


    class ShopWindowObj : GGeneObjectInterface
    {
        public static ShopWindowObj createObject(ShopWindow2 owner)
        {
            ShopWindowObj ret = new ShopWindowObj();
            ret.m_owner = owner;
            return ret;
        }
        public override void _init()
        {
            m_touch.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shopsele.bytes");
            // Sequence 16 of the shared animation file serves as the press effect, updated and
            // drawn only while m_isShowTouch is true.
            m_touch.ChangeSeq(16);

            SpriteAnimeObject frame = new SpriteAnimeObject();
            frame.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shopsele.bytes");
            frame.ChangeSeq(0);
            m_fixedObj.Add(frame);

            frame = new SpriteAnimeObject();
            frame.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shopsele.bytes");
            frame.m_pos.Set(32, 68, 0);
            frame.ChangeSeq(1);
            m_fixedObj.Add(frame);

            // Sequences 2, 3 and 4 become the three option images. idx 0, 1 and 2 place them at y
            // 120, 220 and 320, the same positions used for the touch areas below, so image and
            // hit area line up.
            m_fixedObj.AddRange(new int[] {2, 3, 4}.Select((id, idx) =>
            {
                SpriteAnimeObject sel = new SpriteAnimeObject();
                sel.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shopsele.bytes");
                sel.ChangeSeq((short)id);
                sel.m_pos.Set(120, 120 + 100 * idx, 0);
                return sel;
            }));

            ValteRio.Math.Vector3 scale = new ValteRio.Math.Vector3(1, 1, 1);
            // Four-corner outline of each touch area relative to its position: a slanted band 465
            // wide and 86 high.
            Vector2[] po = {
                            new Vector2( 32,  0),
                            new Vector2(465,  0),
                            new Vector2(432, 86),
                            new Vector2(  0, 86)
                           };
            // Integer arithmetic gives (232, 43): the midpoint of x 32 and 432, and half the
            // height of 86.
            Vector2 center = new UnityEngine.Vector2((32 + 432) / 2, 86 / 2);

            // Range value and idx are equal here, so button i sits at y 120 + 100 * i. The same i
            // is later dispatched on: 0 opens the shop webview, 1 the exchange webview, 2
            // PointWindow2.
            m_buttons = Enumerable.Range(0, 3).Select((id, idx) =>
            {
                ValteRio.Math.Vector3 pos = new ValteRio.Math.Vector3(120, 120 + 100 * idx, 0);
                ValteRio_UnityTouchState ret = new ValteRio_UnityTouchState(pos, scale, 0.0f, center, 4, po);
                ret.seNumber = 4; // タッチ音
                return ret;
            }).ToList();

            m_window.enter(drawWindow);
            m_gpObj.init();
        }
        public override void _main(ValteRioInput input)
        {
            m_gpObj.update();

            // While the window slides, input is replaced with an empty ValteRioInput so no button
            // reacts mid-animation.
            if (m_window.isAnimated())
            {
                m_window.update();
                input = new ValteRioInput();
            }
            if (m_isShowTouch)
            {
                m_touch.Update();
                if (m_touch.isEnd())
                {
                    m_isShowTouch = false;
                    MenuScene m = m_owner.m_manager;
                    switch (m_touched)
                    {
                        case 0:
                            m.addSubScene(new WebMenu(false, m, NetworkConnectList.SHOP));
                            break;
                        case 1:
                            m.addSubScene(new WebMenu(false, m, NetworkConnectList.EXCHANGE));
                            break;
                        case 2:
                            m.addSubScene(new PointWindow2(m));
                            break;
                        default:
                            break;
                    }
                }
                input = new ValteRioInput();
            }

            m_fixedObj.ForEach(v => { v.Update(); });

            // Stays -1 unless some button reports a touch-up on this frame's input, which may have
            // been emptied above.
            int touched = -1;

            m_buttons.ForEach((btn, idx) =>
            {
                if (btn.isTouchUp(input))
                {
                    touched = idx;
                }
            });

            if (touched != -1)
            {
                if (ValteRioSceneManager.m_soundManager != null)
                {
                    ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
                }
                m_touched = touched;
                m_isShowTouch = true;
                // Restarting replays the press effect from its first frame. It is moved to the
                // button position offset by (16, 12) and updated once, so its first drawn frame is
                // already placed.
                m_touch.m_player.RestartSeq();
                ValteRio.Math.Vector3 targetPos = m_buttons[touched].getPos();
                m_touch.m_pos.Set(targetPos.x + 16, targetPos.y + 12, 0);
                m_touch.Update();
            }

        }
        private void drawWindow()
        {
            m_fixedObj.ForEach(v => { v.Draw(); });
            m_gpObj.draw();
            m_buttons.ForEach(v => { v.draw(); });
            if (m_isShowTouch)
            {
                m_touch.Draw();
            }
        }
        public override void draw()
        {
            m_window.draw();
        }

        public override void _addSceneAnimeStartFunc()
        {
            base._addSceneAnimeStartFunc();
            // This and returnFunc both start the window's exit; isEnd then reports true once
            // MovingWindow says it is closed.
            close();
        }

        public override void returnFunc()
        {
            base.returnFunc();
            close();
        }

        public override string getGuidanceText()
        {
            return "道具購入：使用ＧＰ進行道具購買。交換所：設計圖或任務鑰匙交換為轉蛋券。ＧＰ購入：進行ＧＰ購買。";
        }

        public override int getDrawState()
        {
            return 0;
        }
        public override bool isEnd()
        {
            return m_window.isClosed();
        }

        private void close()
        {
            m_window.exit();
        }

        private List<SpriteAnimeObject> m_fixedObj = new List<SpriteAnimeObject>();

        private SpriteAnimeObject m_touch = new SpriteAnimeObject();
        private GPWriter m_gpObj = new GPWriter();

        private ShopWindow2 m_owner;

        private List<ValteRio_UnityTouchState> m_buttons;

        private bool m_isShowTouch = false;

        private int m_touched = 0;
        private MovingWindow m_window = new MovingWindow();

    }
	private MenuScene m_manager;
	private bool m_objInitialized;
}
