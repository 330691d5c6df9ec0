using System.Collections.Generic;

/// <summary>
/// 一括売却(BlockSale2_overlap が包んで重ねて出す版). 売却は BlockSale と同じ. シーンを外さず、終わりを isEnd で伝える
/// </summary>
public class BlockSale2 : BlockSale
{
	private bool m_end = false;

	public BlockSale2(MenuScene scene, int type, List<string> itemid) : base(scene, type, itemid)
	{
		// シーンとして積まれないので、ここで初期化する
		init();
	}

	protected override void close()
	{
		m_end = true;
	}

	public bool isEnd()
	{
		return m_end;
	}
}
