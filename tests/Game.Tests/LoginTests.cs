// Account and login from the title, the notice and the save-data load, driven through the player against the server stand-in.
using System.IO;
using UnityEngine;
using Xunit;

public class LoginTests : Driver
{
	[Fact]
	public void ANewAccountWithAWrongThenARightPasswordPassesTheInvitationAndIsSaved()
	{
		StartAtEntry();
		Script(0, "text 新兵", "tap 356 148", "text abc12", "tap 356 221", "text abc13", "tap 356 293", "tap 420 392");
		Until(() => Texts("密碼再輸入時錯誤。"));
		Script(10, "back");
		Script(30, "text abc12", "tap 356 293", "tap 420 392");
		Until(() => Texts("以此使用者資訊登錄可以嗎"));
		Script(10, "tap 240 410");
		Until(() => Texts("100001") && Texts("1234"));
		Assert.Equal(100001, LocalSaveData.user_id);
		Assert.Equal("新兵", LocalSaveData.user_account);
		Assert.Equal("abc12", LocalSaveData.password);
		// EntrySuccess's next, then yes on its warning
		Script(100, "tap 680 430");
		Script(50, "tap 240 365");
		Until(() => Texts("持有招待ID用戶，請進行輸入。"));
		// a code the server refuses with 3300: the screen's own caution, its OK, then skip
		Reply("invitation_code", "e 3300");
		Script(20, "tap 300 220", "text 100002", "tap 300 340");
		Until(() => Texts("通訊失敗。再度通信をしてください。"));
		File.Copy(Path.Combine(ShippedReplies(), "invitation_code.txt"), Path.Combine(m_replies, "invitation_code.txt"), true);
		Script(80, "tap 360 430");
		Script(20, "tap 680 60");
		Until(() => Texts("歡迎來到基地！"));
		lock (m_server.Requests)
		{
			Assert.Equal(2, m_server.Requests.FindAll(r => r == "invitation_code").Count);
		}
		LocalSaveData.init();
		LocalSaveData.load_file();
		Assert.Equal(1, LocalSaveData.is_login);
		Assert.Equal(100001, LocalSaveData.user_id);
	}

	[Theory]
	[InlineData("", "abc12", "abc12", "請輸入暱稱。")]
	[InlineData("新兵99", "abc12", "abc12", "無法使用文字已經刪除。")]
	[InlineData("一二三四五六七八九十一二三", "abc12", "abc12", "暱稱請輸入在１２字以內。")]
	[InlineData("新兵", "ab12", "ab12", "密碼、請輸入５個文字以上英數字。")]
	[InlineData("新兵", "abcdefgh123456789", "abcdefgh123456789", "密碼、請輸入１６文字以下英數字。")]
	[InlineData("新兵", "abcde", "abcde", "密碼、請混合輸入英數字。")]
	[InlineData("新兵", "abc1!", "abc1!", "密碼僅可使用半形英數文字。")]
	public void TheEntryRefusesBadNicknamesAndPasswords(string name, string pass, string pass2, string caution)
	{
		StartAtEntry();
		Script(0, "text " + name, "tap 356 148", "text " + pass, "tap 356 221", "text " + pass2, "tap 356 293", "tap 420 392");
		Until(() => Texts(caution));
		Assert.Equal(0, LocalSaveData.user_id);
	}

	[Fact]
	public void ALoginReachesLoginSuccess()
	{
		StartAtTitleMenu();
		Script(0, "tap 360 410");
		CloseTerms();
		Script(10, "text 100001", "tap 356 148", "text abc12", "tap 356 221", "tap 420 392");
		Until(() => Texts("100001") && !Texts("*****"));
		Assert.Equal(100001, LocalSaveData.getUserID());
		Assert.Equal("100001", LocalSaveData.user_account);
		Assert.Equal("abc12", LocalSaveData.password);
	}

	[Fact]
	public void AKnownDeviceReadsTheNoticeThenLoadsItsSaveDataAndPacksOnToTheHomeScreen()
	{
		Start();
		Until(() => Texts("歡迎來到基地！"));
		Script(10, "back");
		// the home screen downloads the served packs, then comes back with them mounted
		Until(() => LocalSaveData.m_graphicCpkManager.getCpkMountList().Count > 0);
		Recorder.ClearFrame();
		Until(() => Texts("MENU"));
		Assert.Equal("新兵", GlobalDatas.m_userdata.m_userName);
		Assert.Equal(new[] { LocalSaveData.m_graphicCpkManager.getCpkFullPath("1") }, LocalSaveData.m_graphicCpkManager.getCpkMountList());
		Assert.Equal(new[] { LocalSaveData.m_soundCpkManager.getCpkFullPath("1") }, LocalSaveData.m_soundCpkManager.getCpkMountList());
		Assert.Equal("月面基地", DataBaseHomeBase.getInfo(2).Name);
	}

	[Fact]
	public void AnEmptySaveShowsTheRetryMessageAndATapLoadsTheSaveAgain()
	{
		// no reply file: success, then zero bytes
		File.Delete(Path.Combine(m_replies, "load_save_data.txt"));
		Start();
		Until(() => Texts("歡迎來到基地！"));
		Script(10, "back");
		Until(() => Texts("跟伺服器通訊發生錯誤。"));
		File.Copy(Path.Combine(ShippedReplies(), "load_save_data.txt"), Path.Combine(m_replies, "load_save_data.txt"));
		Script(10, "tap 360 240");
		Until(() => Texts("MENU"));
		Assert.Equal(2, Requests().FindAll(r => r == "load_save_data").Count);
		Assert.Equal("新兵", GlobalDatas.m_userdata.m_userName);
	}

	// --- the way there --------------------------------------//

	// The shipped replies (the device known to the server unless asked otherwise), then the first check and the title's tap.
	void Start(bool knownDevice = true)
	{
		if (!knownDevice)
		{
			Reply("term_id_check", "i 0");
		}
		// The first-run check, an adult's birthday.
		Until(() => Texts("年齢確認のため"));
		Script(20, "tap 260 318", "text 1990", "tap 360 318", "text 01", "tap 448 318", "text 15", "tap 360 390");
		Until(() => Texts("入力した生年月日に間違いはありませんか"));
		Script(20, "tap 305 390");
		Until(() => ValteRioSceneManager.m_soundManager.m_bgm == "Sound/bgm/BGM01_hca.hca");
		Script(40, "tap 360 240");
	}

	void StartAtTitleMenu()
	{
		Start(false);
		// term_id_check answered: the title's two buttons (a quick answer may come before any frame shows the loading)
		Until(() => { lock (m_server.Requests) return Texts("讀取中") || m_server.Requests.Contains("term_id_check"); });
		Script(10);
		Until(() => !Texts("讀取中"));
	}

	void StartAtEntry()
	{
		StartAtTitleMenu();
		Script(0, "tap 360 310");
		CloseTerms();
		// The entry's shutter opens after about 200 frames.
		Script(220);
	}

	// The terms page goes over the entry and login screens once the first check is saved.
	void CloseTerms()
	{
		Until(() => WebViewMnagaer.s_open != null);
		Script(0, "web closeWebView");
	}
}
