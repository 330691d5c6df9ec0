// The home screen and its menus, driven through the player from the start against the server stand-in.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HomeTests : Driver
{
	[Fact]
	public void TheHomeScreenShowsTheLoginBonusThenTheServedCountsAndTheOperatorsLine()
	{
		// a server day of its own, so the once-a-day bonus is asked for whichever test ran before
		foreach (string name in new[] { "get_top_info.txt", "get_time.txt" })
		{
			string file = Path.Combine(m_replies, name);
			File.WriteAllText(file, File.ReadAllText(file).Replace("s 250101120000", "s 250102120000"));
		}
		bool bonus = false;
		Home(() => bonus |= Texts("登入獎勵"));
		Assert.True(bonus);
		// capital, G colosseum tickets and EN from the served save and user data
		Assert.True(Recorder.Texts.Contains("10000") && Recorder.Texts.Contains("3") && Recorder.Texts.Contains("30/30"));
		// back asks whether to leave for the title; back again while it asks adds no second dialog
		Script(0, "back");
		Until(() => Texts("確定回到首頁嗎？"));
		Script(20, "back");
		Assert.Single(Recorder.Texts, t => t == "確定回到首頁嗎？");
	}

	[Fact]
	public void APageReopenedAfterTheSceneItOpenedClosesCarriesATicket()
	{
		Home();
		int pages = WebViewMnagaer.Urls.Count;
		Script(0, "tap 32 255");
		Until(() => WebViewMnagaer.Urls.Count > pages);
		Script(10, "web transScene,serialcode,return_url,https://api.game-server.example/wv/shop/?x=1");
		Until(() => Seen("輸入１６位數禮物ＩＤ。"));
		Script(10, "back");
		Until(() => WebViewMnagaer.Urls.Count > pages + 1);
		Assert.StartsWith("https://api.game-server.example/wv/shop/?x=1&", WebViewMnagaer.Urls[pages + 1]);
		Assert.Contains("ticket_id=", WebViewMnagaer.Urls[pages + 1]);
	}

	[Fact]
	public void OptionsAreSavedToTheLocalSave()
	{
		Home();
		Script(0, "tap 667 415", "tap 635 330");
		Until(() => Seen("選項"));
		// sound OFF, then the menu's back button closes the window
		Script(20, "tap 385 280");
		Until(() => Seen("設定聲音及活動跳過。"));
		Script(40, "tap 560 133", "tap 582 24");
		Until(() => Texts("序號兌換"));
		LocalSaveData.mute = 0;
		LocalSaveData.load_file();
		Assert.Equal(1, LocalSaveData.mute);
	}

	[Fact]
	public void TheInheritingMailButtonOpensAMailWithTheServedPassword()
	{
		Reply("get_app_version_fot_android", "s pw-7Kq2", "s SEC-4821-77");
		Home();
		Script(0, "tap 667 415", "tap 635 330");
		Until(() => Seen("引繼"));
		Script(40, "tap 230 385");
		Until(() => Texts("pw-7Kq2"));
		Script(60, "tap 540 390");
		Assert.Contains(Recorder.Logs, u => u.StartsWith("Application.OpenURL mailto:") && u.Contains("pw-7Kq2") && u.Contains("SEC-4821-77"));
	}

	[Theory]
	[InlineData(new[] { "b 1", "s 1", "b 1", "i 30000101", "h 1", "i 0", "i 0", "s", "s", "b 0", "s 序號兌換完成" }, "將送至禮物箱")]
	[InlineData(new[] { "e 3301" }, "與伺服器通訊出現錯誤。")]
	public void ASerialCodeIsAcceptedOrRefused(string[] reply, string shown)
	{
		Reply("serial_code", reply);
		Home();
		int pages = WebViewMnagaer.Urls.Count;
		Script(0, "tap 32 255");
		Until(() => WebViewMnagaer.Urls.Count > pages);
		Assert.Contains("/wv/info/", WebViewMnagaer.Urls[pages]);
		Script(10, "web transScene,serialcode");
		Until(() => Seen("輸入１６位數禮物ＩＤ。"));
		Script(10, "tap 340 184", "text ABCD1234EFGH5678", "tap 335 280");
		Until(() => Seen(shown));
	}

	[Fact]
	public void AResumeAfterAPauseAsksTheAppVersionAndANewOneShowsTheNotice()
	{
		Reply("app_version_check", "b 1", "s 1.3.0");
		Home();
		Script(0, "pause", "resume");
		Until(() => Seen("有新版本可進行更新。"));
	}

	// check_performance: 首次出擊 just cleared (+100 EXP, +1000 capital), no level-up
	static readonly string[] CLEARED = { "b 1", "h 1", "s 首次出擊", "i 100", "i 1000", "b 0", "h 0" };

	[Fact]
	public void TheAchievementListShowsANewlyClearedOneAndIsLeftAfterItsPopup()
	{
		Reply("check_performance", CLEARED);
		Home();
		Script(0, "tap 667 415", "tap 635 330");
		Until(() => Texts("成就清單"));
		Script(20, "tap 230 165");
		Until(() => Texts("據點EXP +100"));
		Script(20, "back");
		Until(() => Texts("可以確認成就") && !Texts("據點EXP +100"));
		Script(20, "tap 660 390");
		Until(() => Texts("序號兌換"));
	}

	[Fact]
	public void APagesAchievementsShowTheClearedRewardsAndATapInsideTheSecondTabSwitchesTabs()
	{
		Reply("check_performance", CLEARED);
		Home();
		Script(0, "tap 32 255");
		Until(() => WebViewMnagaer.s_open != null);
		Script(10, "web transScene,performanceList");
		Until(() => Texts("・據點EXP ＋ 100") && Texts("・CAPITAL ＋ 1000"));
		// the popup's OK, then the second tab (115,5 100x45) away from its corner
		Script(40, "tap 360 330");
		Until(() => Texts("首次出擊") && !Texts("・CAPITAL"));
		Script(20, "tap 150 20");
		Until(() => Texts("現在沒有已達成的成就。"));
	}

	[Theory]
	[InlineData("get_base_state")]
	[InlineData("get_performance_list")]
	public void APagesAchievementsPopupClosesAfterALaterRequestFails(string failing)
	{
		Reply("check_performance", CLEARED);
		Home();
		// the home has had its answers; the achievements' own request fails
		Reply(failing, "e 5");
		Script(0, "tap 32 255");
		Until(() => WebViewMnagaer.s_open != null);
		Script(10, "web transScene,performanceList");
		Until(() => Texts("與伺服器通訊出現錯誤。"));
		Script(20, "tap 350 425");
		Until(() => Texts("・CAPITAL ＋ 1000"));
		Script(40, "tap 360 330");
		Until(() => !Texts("・CAPITAL") && Texts("可以確認未達成的成就與已經達成的成就"));
	}

	// --- the way there --------------------------------------//

	// The first check with an adult's birthday, the title, the notice, then the home screen with its
	// login bonus (if one is served) closed and the operator's line up. seen runs every frame on the way.
	void Home(Action seen = null)
	{
		Until(() => Seen("年齢確認のため"));
		// the dialogs take taps once they have slid in
		Script(20, "tap 260 318", "text 1990", "tap 360 318", "text 01", "tap 448 318", "text 15", "tap 360 390");
		Until(() => Seen("入力した生年月日に間違いはありませんか"));
		Script(20, "tap 305 390");
		// taps skip the logos and leave the title
		for (int i = 0; !Seen("讀取中"); i++)
		{
			Assert.True(i < 40, "no title at frame " + m_player.Frame);
			Script(32, "tap 360 240");
		}
		// the notice only shows when it differs from the one last read
		Until(() =>
		{
			if (seen != null)
			{
				seen();
			}
			return Seen("歡迎來到基地！") || Texts("登入獎勵") || Operator();
		});
		if (Seen("歡迎來到基地！"))
		{
			Script(10, "back");
			Until(() => Texts("登入獎勵") || Operator());
		}
		if (Texts("登入獎勵"))
		{
			if (seen != null)
			{
				seen();
			}
			Script(40, "tap 360 240");
			Until(Operator);
		}
		// the home's buttons slide in
		Script(40);
	}

	// The served operator's line: the home screen is up, with nothing over it.
	static bool Operator()
	{
		return Texts("歡迎回來。") || Texts("今天也請多指教。");
	}
}
