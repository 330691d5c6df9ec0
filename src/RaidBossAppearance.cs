/// <summary>
/// Plays a raid boss appearance animation and then moves on to the boss detail scene. Each
/// constructor stores one of two check responses. For the ex response, init uses an animation file
/// named after the first boss id when the archive contains it, and otherwise builds the animation
/// with null. Each main call advances the animation, and once it ends it passes clearAddScene a
/// RaidBossDetailsScene built from info[0] and the id of whichever response was given, with a new
/// stage_save_data.
/// </summary>
internal class RaidBossAppearance : MenuScene.MenuSubScene {
    private MenuScene m_manager;
    private PrilaLio.GameConnectProt.raid_boss_check_R m_info;
    private PrilaLio.GameConnectProt.ex_raid_boss_check_R m_exInfo;
    private RaidBossAnimObject m_anim;
    public RaidBossAppearance(MenuScene manager, PrilaLio.GameConnectProt.ex_raid_boss_check_R r) {
        this.m_manager = manager;
        this.m_exInfo = r;
    }

    public RaidBossAppearance(MenuScene manager, PrilaLio.GameConnectProt.raid_boss_check_R r) {
        this.m_manager = manager;
        this.m_info = r;
    }

    public override bool isDrawGuide() {
        return false;
    }

    public override void init() {

        if (m_exInfo != null) {
            string filename = GameResourcesRoot.EFFECT_PATH + "anim/ex/raid_" + m_exInfo.info[0].id + ".bytes";
            if (FileLoader.isFileInArchive(filename)) {
                m_anim = new RaidBossAnimObject(filename);
            } else {
                m_anim = new RaidBossAnimObject(null);
            }
        } else {
            m_anim = new RaidBossAnimObject(null);
        }
    }

    public override void main(ValteRioInput input) {
        m_anim.main(input);
        if (m_anim.isEnd()) {
            m_manager.clearAddScene(new MenuScene.MenuSubScene[]
            { m_info != null ? new RaidBossDetailsScene(m_manager, m_info.info[0], new PrilaLio.GameConnectProt.stage_save_data(), m_info.id, false) as MenuScene.MenuSubScene : new RaidBossDetailsScene(m_manager, m_exInfo.info[0], new PrilaLio.GameConnectProt.stage_save_data(), m_exInfo.id, false) as MenuScene.MenuSubScene }
            );
        }
    }

    public override void draw() {
        m_anim.draw();
    }
}
