/// <summary>
/// クエスト画面の OK 確認. CautionObjectOk と同じものを今のシーン(クエスト選択)に加える
/// </summary>
public static class CautionObject2Quest
{
	/// <summary>
	/// 次のフレームの頭で加える. call は閉じた後に呼ぶ(null 可)
	/// </summary>
	public static void createAddObject(CautionObjectOk.CallBack call, params ValteRioFontSystem.ValteRioStringData[] text)
	{
		ValteRioSceneManager.m_callBack.Add(delegate()
		{
			MenuScene.m_instance.addGGeneObject(CautionObjectOk.createObject(call, text));
		});
	}
}
