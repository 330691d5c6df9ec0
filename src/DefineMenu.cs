/// <summary>
/// メニューの定数(一括売却の進行と種別)
/// </summary>
public class DefineMenu
{
	// 一括売却の進行(m_seq)
	public const int BLOCK_MAIN			= 0;		//< 一覧の操作
	public const int BLOCK_CAUTION		= 20;		//< 確認ダイアログ
	public const int BLOCK_SALE			= 30;		//< 売却の通信開始
	public const int BLOCK_SUCCESS		= 40;		//< 売却成功の反映
	public const int BLOCK_SUCCESS_2	= 41;		//< 閉じる

	// 押されたボタン(コールバックにも渡す)
	public const int BLOCK_DECISION		= 1;
	public const int BLOCK_CANCEL		= 2;

	/// 一括売却の種別
	public enum eMenuBlock
	{
		/// <summary>
		/// The values start at 1, so the default 0 matches no sale kind.
		/// </summary>
		SALE_MS = 1,
		SALE_SHIP,
		SALE_CHARACTER,
		SALE_OP_PARTS,
	}

	/// 編集のロック
	public enum eMenuMSEdit
	{
		EDIT_LOCK_OFF = 0,
		EDIT_LOCK_ON,
	}
}
