// Network: requests through the real encoder, HTTP transport and decoder against the game-server stand-in.
using System;
using System.IO;
using PrilaLio;
using PrilaLio.GameConnect;
using Xunit;
using static PrilaLio.GameConnectProt;

/// 空きポートで動くサーバーの代わりと、通信を最後まで回す run(接続先は共有なので同じ collection で順に動かす)
[Collection("network")]
public class NetworkServerTestBase : IDisposable
{
	/// <summary>
	/// Each instance gets its own reply directory, deleted in Dispose. The tests write a file per
	/// request name into it, such as get_friend_info.txt.
	/// </summary>
	protected readonly string m_dir = Path.Combine(Path.GetTempPath(), "net-tests-" + Guid.NewGuid().ToString("N"));
	readonly GameServer m_server;

	public NetworkServerTestBase()
	{
		Directory.CreateDirectory(m_dir);
		int port = Driver.FreePort();
		m_server = new GameServer(port, m_dir);
		m_server.start();
		// Base_URL is a static, so NoServerReachesErrorPath can overwrite it; the next test's
		// constructor sets it again.
		GameConnectDef.Base_URL = "http://127.0.0.1:" + port + "/proto/if/";
	}

	public void Dispose()
	{
		m_server.stop();
		Directory.Delete(m_dir, true);
	}

	/// 送って、返答をメインスレッド側の処理として実行する
	protected static void run(NetworkThreadObject obj)
	{
		obj.start();
		obj.waitThread();
		// The queued callbacks are copied out and the list cleared under the lock. They then run
		// outside it, so a callback that queues another does not change the array being looped
		// over.
		ValteRioSceneManager.CallBack[] calls;
		lock (ValteRioSceneManager.m_callBack) {
			calls = ValteRioSceneManager.m_callBack.ToArray();
			ValteRioSceneManager.m_callBack.Clear();
		}
		foreach (ValteRioSceneManager.CallBack call in calls) {
			call();
		}
		Assert.True(obj.isEnd());
	}
}

[Collection("network")]
public class NetworkTests : NetworkServerTestBase
{
	[Fact]
	public void FriendInfoArrivesAsServed()
	{
		// The lines are served in the order the response reads its fields, so moving one shifts
		// every later field.
		File.WriteAllLines(Path.Combine(m_dir, "get_friend_info.txt"), new[] {
			"b 1", "h 1",
			"i 777", "s 阿姆羅", "h 12", "i 3", "b 4", "b 20", "i 30000101", "s 2024/01/02", "b 1", "s http://board", "b 0",
			"b 1", "s http://mine" });
		GssProtocolBase got = null;
		run(new NetworkThreadObject(() => new get_friend_info_Q { user_id = 5, num = 1, friend_id_array = new[] { 777 } },
			r => got = r, () => Assert.Fail("error path"), false));
		get_friend_info_R res = Assert.IsType<get_friend_info_R>(got);
		Assert.Equal(1, res.num);
		Assert.Equal("阿姆羅", res.friend_array[0].name);
		Assert.Equal(30000101, res.friend_array[0].leader_id);
		Assert.Equal("http://board", res.friend_array[0].board_url);
		Assert.Equal("http://mine", res.board_url);
	}

	[Fact]
	public void ServerErrorNumberReachesErrorPathAndSkipListMarksIt()
	{
		File.WriteAllText(Path.Combine(m_dir, "ex_raid_boss_check.txt"), "e 3212\n");
		bool error = false;
		NetworkThreadObject plain = new NetworkThreadObject(() => new ex_raid_boss_check_Q(), r => Assert.Fail("success path"), () => error = true, false);
		run(plain);
		Assert.True(error);
		// The served number 3212 is kept on the object; with no skip list, m_isSkip stays false.
		Assert.Equal(3212, plain.m_errorNumber);
		Assert.False(plain.m_isSkip);

		NetworkThreadObject skipped = new NetworkThreadObject(() => new ex_raid_boss_check_Q(), r => Assert.Fail("success path"), () => { }, false);
		// With 3212 listed, the same error is marked as skipped. Its error callback does nothing
		// here.
		skipped.m_skipErrorNumber = new System.Collections.Generic.List<int> { 3212 };
		run(skipped);
		Assert.True(skipped.m_isSkip);
	}

	[Fact]
	public void ErrorSuccessFlagRunsSuccessWithNullAfterTheError()
	{
		File.WriteAllText(Path.Combine(m_dir, "quest_end.txt"), "e 3101\n");
		string order = string.Empty;
		// With the last flag set, the error callback runs first and then success with null, giving
		// "ES". A non-null response would have added "s".
		run(new NetworkThreadObject(() => new quest_end_Q(), r => order += (r == null ? "S" : "s"), () => order += "E", false, 200, 0, true, "※"));
		Assert.Equal("ES", order);
	}

	[Fact]
	public void NoServerReachesErrorPath()
	{
		// Nothing listens on port 1 here, so the connection fails and the error number is -1.
		GameConnectDef.Base_URL = "http://127.0.0.1:1/proto/if/";
		NetworkThreadObject obj = new NetworkThreadObject(() => new ticket_Q(), r => Assert.Fail("success path"), () => { }, false);
		run(obj);
		Assert.Equal(-1, obj.m_errorNumber);
	}
}
