// One request to the game server: built and sent on a worker thread, answered on the main thread.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using PrilaLio.GameConnect;

public class NetworkThreadObject
{
	public delegate GssProtocolBase connectSetup();
	public delegate void connectSuccess(GssProtocolBase r);
	public delegate void connectError();

	/// 送信バッファのサイズ
	public int m_bytesize = 2048;
	/// エラー扱いにしないサーバーエラー番号(該当すると m_isSkip が立つ)
	public List<int> m_skipErrorNumber = null;
	/// <summary>
	/// Set in callMain only for positive server codes listed in m_skipErrorNumber. MenuScene then
	/// keeps its queue and shows no dialog.
	/// </summary>
	public bool m_isSkip = false;
	/// エラー番号(0:正常 -1:通信失敗 それ以外:サーバーのエラー番号)
	public int m_errorNumber = 0;
	/// エラー時タイトルへ戻す(MenuScene が見る)
	public bool errorToTop = false;
	/// チケットエラーを表示しない(MenuScene が見る)
	public bool ticket_error_skip = false;
	/// true の場合 エラーの後に成功処理を null で呼ぶ
	public bool m_errorSuccess;
	/// エラー表示に添える文
	public string m_errorMessage;
	/// タイムアウト(100ms 単位 0:既定値)
	public int m_timeout;
	/// 送信前の待ち時間(ms)
	public int m_wait;

	private connectSetup m_setup;
	private connectSuccess m_success;
	private connectError m_error;
	private bool m_dummy;
	private Thread m_thread = null;
	private bool m_end = false;

	/// <summary>
	/// One client serves every request. Its own timeout is off, so the per-request token in post is
	/// the only limit.
	/// </summary>
	private static HttpClient s_client = new HttpClient() { Timeout = Timeout.InfiniteTimeSpan };

	/// <summary>
	/// dummy defaults to true, so a real request needs dummy false. The default timeout 200 means
	/// 20 seconds.
	/// </summary>
	public NetworkThreadObject(connectSetup setup, connectSuccess success, connectError error, bool dummy = true, int timeout = 200, int wait = 0, bool errorSuccess = false, string errorMessage = "")
	{
		m_setup = setup;
		m_success = success;
		m_error = error;
		m_dummy = dummy;
		m_timeout = timeout;
		m_wait = wait;
		m_errorSuccess = errorSuccess;
		m_errorMessage = errorMessage;
	}

	/// 通信開始(ダミー時は通信せず null で成功を返す)
	public void start()
	{
		// Dummy mode never calls m_setup and reports success with null on the calling thread.
		if (m_dummy) {
			callMain(null, 0);
			return;
		}
		m_thread = new Thread(run);
		m_thread.IsBackground = true;
		m_thread.Start();
	}

	/// 結果をメインスレッドで返し終えたか
	public bool isEnd()
	{
		return m_end;
	}

	/// 通信スレッドの終了を待つ
	public void waitThread()
	{
		if (m_thread != null) {
			m_thread.Join();
		}
	}

	private void run()
	{
		GssProtocolBase res = null;
		// Starts at -1 so an exception before the status is read counts as a communication
		// failure.
		int error = -1;
		try {
			GssProtocolBase req = m_setup();
			if (req == null) {
				// 送るものがなければ成功扱い
				error = 0;
			} else {
				if (m_wait > 0) {
					Thread.Sleep(m_wait);
				}
				byte[] buf = new byte[m_bytesize];
				int len = req.makeRequest(buf, 0, buf.Length);
				byte[] reply = post(req.getURL(), buf, len);
				// 応答: int32 ステータス の後に本体
				error = PrilaLio.GameConnectUtil.d_byte2int(reply, 0, reply.Length);
				// Only status 0 gets a decoded body; a server error code goes to the error path
				// with no response.
				if (error == 0) {
					res = decode(req, reply);
				}
			}
		} catch (Exception) {
			error = -1;
		}
		callMain(res, error);
	}

	private byte[] post(string url, byte[] buf, int len)
	{
		// m_timeout is in 100 ms units: 200 becomes 20000 ms, and 0 means no limit.
		using (CancellationTokenSource cts = new CancellationTokenSource(m_timeout > 0 ? TimeSpan.FromMilliseconds(m_timeout * 100) : Timeout.InfiniteTimeSpan))
		using (HttpRequestMessage msg = new HttpRequestMessage(HttpMethod.Post, url)) {
			msg.Content = new ByteArrayContent(buf, 0, len);
			using (HttpResponseMessage ans = s_client.Send(msg, cts.Token)) {
				// A non-2xx status throws, which run turns into error -1.
				ans.EnsureSuccessStatusCode();
				return ans.Content.ReadAsByteArrayAsync(cts.Token).Result;
			}
		}
	}

	/// 読めない応答は null(成功側で通信失敗として扱われる)
	private static GssProtocolBase decode(GssProtocolBase req, byte[] reply)
	{
		try {
			GssProtocolBase res = req.readResponse(reply, 4, reply.Length);
			if (res != null) {
				res._error = 0;
			}
			return res;
		} catch (Exception) {
			return null;
		}
	}

	/// 結果をメインスレッドへ渡す
	private void callMain(GssProtocolBase res, int error)
	{
		m_errorNumber = error;
		// Because only positive codes qualify, 0 and -1 never count as skipped.
		m_isSkip = error > 0 && m_skipErrorNumber != null && m_skipErrorNumber.Contains(error);
		// The worker thread only queues the handler call under the list's lock; the handlers run
		// where ValteRioSceneManager drains m_callBack.
		lock (ValteRioSceneManager.m_callBack) {
			ValteRioSceneManager.m_callBack.Add(() => {
				try {
					if (error == 0) {
						m_success(res);
					} else {
						m_error();
						// With m_errorSuccess the success handler also runs, with null, after the
						// error handler.
						if (m_errorSuccess) {
							m_success(null);
						}
					}
				} finally {
					// Set in finally so isEnd turns true even if a handler throws.
					m_end = true;
				}
			});
		}
	}
}
