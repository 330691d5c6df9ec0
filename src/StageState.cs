/// <summary>
/// ステージ開放状態(UserData.m_stageOpenFlagの要素)
/// </summary>
public class StageState {
}
