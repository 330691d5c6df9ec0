/*
 * Runs a menu screen inside a MenuScene: nine list buttons, a present-box button, a develop button
 * and three group markers, drawn over a shared background. init loads every sprite and calls
 * restart; main hands each frame's input to callMain, and drawMain paints the result. A touched
 * list button starts a highlight animation and stores its slot in m_nextIndex. Only after that
 * animation ends does a later callMain call push the matching sub-scene, or pop the scene for slot
 * 6. init must run before drawing, because the button slots stay null until then.
 */
using ValteRio.Math;



internal class ForceWindow : MenuScene.MenuSubScene
{
    /// <summary>
    /// Nine labels, one for each button slot, in the same order as ListTopTable.
    /// </summary>
    public string[] Texts;

    /// <summary>
    /// Reference corners for the nine slots, indexed like m_buttonObjects. The list buttons use
    /// them directly as Pos, and the highlight animation is always placed at m_poss[slot].
    /// </summary>
    public UnityEngine.Vector3[] m_poss;

    protected SpriteAnimeObject m_obj;
    protected SpriteAnimeObject m_back_obj;
    protected SpriteAnimeObject m_forceGroup_obj;
    protected SpriteAnimeObject m_groupA_obj;
    protected SpriteAnimeObject m_groupB_obj;
    protected SpriteAnimeObject m_groupC_obj;
    /// <summary>
    /// Holds nine slots that init fills. Slots 0, 7 and 8 are 248x113 areas with no text or
    /// texture, slots 1-5 are sprite list buttons, and slot 6 is the return button.
    /// </summary>
    protected ValteRioTouchButton[] m_buttonObjects;
    private ValteRioTouchButton m_devleop;
    private ValteRioTouchButton m_box;
    protected MenuScene m_manager;
    /// <summary>
    /// Non-null while a selection highlight is playing; callMain ignores input until it ends.
    /// </summary>
    protected SpriteAnimeObject m_touch_select_anim;
    /// <summary>
    /// Slot waiting to be opened by callMain, or -1 when nothing is waiting.
    /// </summary>
    public int m_nextIndex;

    /// <summary>
    /// Allocates empty sprite objects and an array of nine null button slots; init replaces most of
    /// them with loaded ones.
    /// </summary>
    public ForceWindow(MenuScene scene) : base()
    {
        this.Texts = new string[] {
                "部隊編隊",
                "ＭＳ清單",
                "角色清單",
                "戰艦清單",
                "OP清單",
                "道具清單",
                "回去",
                "部隊編隊",
                "部隊編隊"};
        this.m_poss = new UnityEngine.Vector3[] {  new UnityEngine.Vector3(40f, 75f, 0f), new UnityEngine.Vector3(345f, 80f, 0f), new UnityEngine.Vector3(345f, 147f, 0f), new UnityEngine.Vector3(345f, 214f, 0f), new UnityEngine.Vector3(345f, 281f, 0f), new UnityEngine.Vector3(345f, 348f, 0f), new UnityEngine.Vector3(625f, 360f, 0f), new UnityEngine.Vector3(40f, 188f, 0f), new UnityEngine.Vector3(40f, 300f, 0f) };
        this.m_obj = new SpriteAnimeObject();
        this.m_back_obj = new SpriteAnimeObject();
        this.m_forceGroup_obj = new SpriteAnimeObject();
        this.m_groupA_obj = new SpriteAnimeObject();
        this.m_groupB_obj = new SpriteAnimeObject();
        this.m_groupC_obj = new SpriteAnimeObject();
        this.m_buttonObjects = new ValteRioTouchButton[9];
        this.m_devleop = new ValteRioTouchButton();
        this.m_box = new ValteRioTouchButton();
        this.m_nextIndex = -1;
        this.m_manager = scene;
        return;
    }

    public override void draw()
    {
        this.drawMain(new Vector3(0f, 0f, 0f));
        return;
    }

    /// <summary>
    /// Paints the background texture, the back panel, the two icon buttons, the group frame and all
    /// nine buttons, then the highlight and the group markers on top. The highlight and markers are
    /// advanced here with Update, so they animate only while this method is being called.
    /// </summary>
    public void drawMain(Vector3 scroll)
    {
        ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png", 0f, 0f, 720f, 480f, 10f, Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
        this.m_back_obj.Draw();
        this.m_box.draw();
        this.m_devleop.draw();
        this.m_forceGroup_obj.Draw();
        for (int i = 0; i < 9; i++)
        {
            this.m_buttonObjects[i].draw();
        }
        // callMain clears this field once isEnd reports true, so the check protects the frames
        // between a touch and that clear.
        if (this.m_touch_select_anim != null)
        {
            this.m_touch_select_anim.Update();
            this.m_touch_select_anim.Draw();
        }
        this.m_groupA_obj.Update();
        this.m_groupB_obj.Update();
        this.m_groupC_obj.Update();
        this.m_groupA_obj.Draw();
        this.m_groupB_obj.Draw();
        this.m_groupC_obj.Draw();
        return;
    }

    public override void exit()
    {
        return;
    }

    public override void fiexdMain()
    {
        return;
    }

    /// <summary>
    /// Builds every sprite and button from the TOP, main, halo and halo2 animation files, then
    /// resets the step and calls restart.
    /// </summary>
    public override void init()
    {
        this.m_back_obj = new SpriteAnimeObject();
        this.m_back_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
        this.m_back_obj.ChangeSeq(0);
        this.m_back_obj.m_pos = new UnityEngine.Vector3(0f, 0f, 0f);
        this.m_forceGroup_obj = new SpriteAnimeObject();
        this.m_forceGroup_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
        this.m_forceGroup_obj.ChangeSeq(2);
        this.m_forceGroup_obj.m_pos = new UnityEngine.Vector3(0f, 0f, 0f);
        SpriteAnimeObject anime = new SpriteAnimeObject();
        this.m_devleop.Width = 80f;
        this.m_devleop.Height = 80f;
        this.m_devleop.Pos.Set(625f, 260f, 0f);
        anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main.bytes");
        anime.ChangeSeq(0xc);
        // The develop button shows sequence 12 when idle and 13 when touched.
        this.m_devleop.setSpriteAnime(anime, 0f, 0f, false, false);
        this.m_devleop.onTouchIndex = 13;
        this.m_devleop.noTouchIndex = 12;
        this.m_devleop.m_touchSe = 4;
        SpriteAnimeObject anime2 = new SpriteAnimeObject();
        this.m_box.Width = 80f;
        this.m_box.Height = 80f;
        this.m_box.Pos.Set(625f, 155f, 0f);
        anime2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        anime2.ChangeSeq(30);
        this.m_box.setSpriteAnime(anime2, 0f, 0f, false, false);
        this.m_box.onTouchIndex = 0x1f;
        this.m_box.noTouchIndex = 30;
        this.m_box.m_touchSe = 4;
        this.m_buttonObjects[0] = new ValteRioTouchButton();
        this.m_buttonObjects[0].EnableText = false;
        this.m_buttonObjects[0].EnableTexture = false;
        this.m_buttonObjects[0].Width = 248f;
        this.m_buttonObjects[0].Height = 113f;
        // Slot 0 takes its corner from literals equal to m_poss[0] and offsets it by half its
        // size: (40 + 124, 75 + 56.5) = (164, 131.5).
        this.m_buttonObjects[0].Pos.Set(40f + (this.m_buttonObjects[0].Width / 2f), 75f + (this.m_buttonObjects[0].Height / 2f), 0f);
        this.m_buttonObjects[0].m_touchSe = 4;
        // Creates slots 1-5 with TOP sequences 3-7. For i = 2, slot 3 gets sequence 5 at (345,
        // 214).
        for (int i = 0; i < 5; i++)
        {
            SpriteAnimeObject object3 = new SpriteAnimeObject();
            object3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
            object3.ChangeSeq((short)(3 + i));
            this.m_buttonObjects[1 + i] = new ValteRioTouchButton();
            this.m_buttonObjects[1 + i].setSpriteAnime(object3, 0f, 0f, false, false);
            this.m_buttonObjects[1 + i].Width = 250f;
            this.m_buttonObjects[1 + i].Height = 57f;
            // Idle and touched sequences are the same, so these buttons do not change look when
            // pressed.
            this.m_buttonObjects[1 + i].noTouchIndex = this.m_buttonObjects[1 + i].onTouchIndex = (short)(3 + i);
            this.m_buttonObjects[1 + i].Pos = this.m_poss[1 + i];
            this.m_buttonObjects[1 + i].m_touchSe = 4;
        }
        SpriteAnimeObject object4 = new SpriteAnimeObject();
        object4.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        object4.ChangeSeq(4);
        // The return button shows halo2 sequence 4 when idle and 5 when touched, and uses touch
        // sound 3 where the other buttons use 4.
        this.m_buttonObjects[6] = new ValteRioTouchButton();
        this.m_buttonObjects[6].setSpriteAnime(object4, 0f, 0f, false, false);
        this.m_buttonObjects[6].Width = 80f;
        this.m_buttonObjects[6].Height = 80f;
        this.m_buttonObjects[6].noTouchIndex = 4;
        this.m_buttonObjects[6].onTouchIndex = 5;
        this.m_buttonObjects[6].Pos = this.m_poss[6];
        this.m_buttonObjects[6].m_touchSe = 3;
        this.m_buttonObjects[7] = new ValteRioTouchButton();
        this.m_buttonObjects[7].EnableText = false;
        this.m_buttonObjects[7].EnableTexture = false;
        this.m_buttonObjects[7].Width = 248f;
        this.m_buttonObjects[7].Height = 113f;
        // Centred the same way as slot 0. Slot 7 lands at (164, 244.5), and slot 8 below it at
        // (164, 356.5).
        this.m_buttonObjects[7].Pos.Set(this.m_poss[7].x + (this.m_buttonObjects[7].Width / 2f), this.m_poss[7].y + (this.m_buttonObjects[7].Height / 2f), 0f);
        this.m_buttonObjects[7].m_touchSe = 4;
        this.m_buttonObjects[8] = new ValteRioTouchButton();
        this.m_buttonObjects[8].EnableText = false;
        this.m_buttonObjects[8].EnableTexture = false;
        this.m_buttonObjects[8].Width = 248f;
        this.m_buttonObjects[8].Height = 113f;
        this.m_buttonObjects[8].Pos.Set(this.m_poss[8].x + (this.m_buttonObjects[8].Width / 2f), this.m_poss[8].y + (this.m_buttonObjects[8].Height / 2f), 0f);
        this.m_buttonObjects[8].m_touchSe = 4;
        this.m_groupA_obj = new SpriteAnimeObject();
        this.m_groupA_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
        // Each marker shows sequence 16 when isForceError reports true for its group (0, 1 or 2)
        // and 15 otherwise. The markers sit at y 142, 254 and 366, inside the areas of slots 0, 7
        // and 8.
        this.m_groupA_obj.ChangeSeq((short)((!GlobalDatas.m_userdata.isForceError(0)) ? 15 : 16));
        this.m_groupA_obj.m_pos = new UnityEngine.Vector3(88f, 142f, 0f);
        this.m_groupB_obj = new SpriteAnimeObject();
        this.m_groupB_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
        this.m_groupB_obj.ChangeSeq((short)((!GlobalDatas.m_userdata.isForceError(1)) ? 15 : 16));
        this.m_groupB_obj.m_pos = new UnityEngine.Vector3(88f, 254f, 0f);
        this.m_groupC_obj = new SpriteAnimeObject();
        this.m_groupC_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
        this.m_groupC_obj.ChangeSeq((short)((!GlobalDatas.m_userdata.isForceError(2)) ? 15 : 16));
        this.m_groupC_obj.m_pos = new UnityEngine.Vector3(88f, 366f, 0f);
        base.step = 0;
        this.restart();
        return;
    }

    public override void main(ValteRioInput input)
    {
        this.callMain(input);
        return;
    }

    /// <summary>
    /// Handles one frame of input and always returns 0. Example for slot 2: a touch starts
    /// highlight sequence 14 at (345, 147) and sets m_nextIndex to 2. Later calls return early
    /// until the highlight ends and is cleared. The call after that opens CharaList and resets
    /// m_nextIndex, then goes on to check touches in that same call.
    /// </summary>
    public int callMain(ValteRioInput input)
    {
        // Because of this early return, nothing can be pressed while a highlight plays.
        if (this.m_touch_select_anim != null)
        {
            if (this.m_touch_select_anim.isEnd())
            {
                this.m_touch_select_anim = null;
            }
            return 0;
        }
        if (this.m_nextIndex != -1)
        {
            switch (this.m_nextIndex)
            {
                case 0:
                    this.m_manager.addSubScene(new MenuScene.MenuSubScene[] { new ForceBrigade(this.m_manager, false, 0, false, 0) });
                    break;

                case 1:
                    this.m_manager.addSubScene(new MenuScene.MenuSubScene[] { new UnitList(this.m_manager, UnitList.START.START2_FADE, true, -1, null, 0) });
                    break;

                case 2:
                    this.m_manager.addSubScene(new MenuScene.MenuSubScene[] { new CharaList(this.m_manager, CharaList.START.START2_FADE, -1, null, true, 0, 0) });
                    break;

                case 3:
                    this.m_manager.addSubScene(new MenuScene.MenuSubScene[] { new WarShipList(this.m_manager, WarShipList.START.START2_FADE, -1, null, true, 0) });
                    break;

                case 4:
                    this.m_manager.addSubScene(new MenuScene.MenuSubScene[] { new OptionPartsList(this.m_manager, OptionPartsList.START.START2_FADE, -1, 0) });
                    break;

                case 5:
                    this.m_manager.addSubScene(new MenuScene.MenuSubScene[] { new ItemList(this.m_manager, ItemList.START.START_FADE, 0) });
                    break;

                case 6:
                    // Slot 6 pops one scene instead of adding one.
                    this.m_manager.popScene(1);
                    break;

                case 7:
                    this.m_manager.addSubScene(new MenuScene.MenuSubScene[] { new ForceBrigade(this.m_manager, false, 0, false, 1) });
                    break;

                case 8:
                    this.m_manager.addSubScene(new MenuScene.MenuSubScene[] { new ForceBrigade(this.m_manager, false, 0, false, 2) });
                    break;
            }
            this.m_nextIndex = -1;
        }
        // The box and develop buttons are checked right after any waiting slot has been
        // dispatched, and they open their windows without a highlight.
        if (this.m_box.isTouchUp(input))
        {
            this.m_manager.addSubScene(new MenuScene.MenuSubScene[] { new PresentsList(this.m_manager) });
        }
        if (this.m_devleop.isTouchUp(input))
        {
            // Along with DevelopWindow, passes a callback that deletes the scene registered under
            // this class's full type name.
            this.m_manager.addSubScene(new MenuScene.addCallback(delegate {
                this.m_manager.deleteScene(typeof(ForceWindow).FullName);
            }), new MenuScene.MenuSubScene[] { new DevelopWindow(this.m_manager) });
        }
        else
        {
            int num = 0;
            while (num < 9)
            {
                if ((((num == 0) || (num == 1)) || (((num == 2) || (num == 3)) || ((num == 4) || (num == 5)))) || (((num == 6) || (num == 7)) || (num == 8)))
                {
                    // This check comes first in the first pass of the loop, so the return button
                    // or the back key wins over every other slot. It sets m_nextIndex to 6 with no
                    // highlight, and the pop happens on the next call.
                    if (this.m_buttonObjects[6].isTouchUp(input) || input.isBackKey())
                    {
                        this.m_nextIndex = 6;
                        break;
                    }
                    // The first touched slot in index order is taken, and the loop stops there.
                    if (this.m_buttonObjects[num].isTouchUp(input))
                    {
                        this.m_touch_select_anim = new SpriteAnimeObject();
                        this.m_touch_select_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
                        // The large areas use highlight sequence 13, and the list buttons use 14.
                        if (((num == 0) || (num == 7)) || (num == 8))
                        {
                            this.m_touch_select_anim.ChangeSeq((short)13);
                        }
                        else
                        {
                            this.m_touch_select_anim.ChangeSeq((short)14);
                        }
                        this.m_touch_select_anim.m_pos.Set(this.m_poss[num].x, this.m_poss[num].y, 0f);
                        this.m_nextIndex = num;
                        break;
                    }
                }
                num++;
            }
        }
        return 0;
    }

    /// <summary>
    /// Sets the manager's help text and resets the step. It then calls isForceError again for the
    /// three markers, so each restart shows the current user data. A null marker is rebuilt, at y
    /// 138, 250 or 362.
    /// </summary>
    public override void restart()
    {
        this.m_manager.test = "可以閱覽部隊成員及各類清單。";
        base.step = 0;
        if (this.m_groupA_obj != null)
        {
            this.m_groupA_obj.ChangeSeq((short)((!GlobalDatas.m_userdata.isForceError(0)) ? 15 : 16));
        }
        else
        {
            this.m_groupA_obj = new SpriteAnimeObject();
            this.m_groupA_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
            this.m_groupA_obj.ChangeSeq((short)((!GlobalDatas.m_userdata.isForceError(0)) ? 15 : 16));
            this.m_groupA_obj.m_pos = new UnityEngine.Vector3(88f, 138f, 0f);
        }
        if (this.m_groupB_obj != null)
        {
            this.m_groupB_obj.ChangeSeq((short)((!GlobalDatas.m_userdata.isForceError(1)) ? 15 : 16));
        }
        else
        {
            this.m_groupB_obj = new SpriteAnimeObject();
            this.m_groupB_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
            this.m_groupB_obj.ChangeSeq((short)((!GlobalDatas.m_userdata.isForceError(1)) ? 15 : 16));
            this.m_groupB_obj.m_pos = new UnityEngine.Vector3(88f, 250f, 0f);
        }
        if (this.m_groupC_obj != null)
        {
            this.m_groupC_obj.ChangeSeq((short)((!GlobalDatas.m_userdata.isForceError(2)) ? 15 : 16));
        }
        else
        {
            this.m_groupC_obj = new SpriteAnimeObject();
            this.m_groupC_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
            this.m_groupC_obj.ChangeSeq((short)((!GlobalDatas.m_userdata.isForceError(2)) ? 15 : 16));
            this.m_groupC_obj.m_pos = new UnityEngine.Vector3(88f, 362f, 0f);
        }
        return;
    }

    /// <summary>
    /// Values 0-8 name the same slots as m_nextIndex and the cases in callMain; Max equals 9, the
    /// number of slots.
    /// </summary>
    public enum ListTopTable
    {
        Force,
        Unit,
        Chara,
        Warship,
        Option,
        Item,
        Return,
        Force2,
        Force3,
        Max
    }
}
