// Stand-in for the game server: answers POST /proto/if/NAME from DIR/NAME.txt and GET /files/PATH from DIR/files/, on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Buffers.Binary;
using System.Threading;

public class GameServer
{
	/// 返答ファイルの無い要求への本体: success 1 の後に 0 が続く(件数 0・空文字列)
	private const int ZERO_BYTES = 1024;

	private HttpListener m_listener = new HttpListener();
	private string m_dir;

	/// 受けた要求の名前(順に). 読む側は lock する
	public readonly List<string> Requests = new List<string>();
	/// 受けた要求の本体(Requests と同じ順)
	public readonly List<byte[]> Bodies = new List<byte[]>();

	public GameServer(int port, string dir)
	{
		m_dir = dir;
		m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public static void Main(string[] args)
	{
		int port = 8080;
		string dir = "replies";
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			else if (args[i] == "--replies") dir = args[i + 1];
		}
		GameServer server = new GameServer(port, dir);
		server.start();
		Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/ replies " + Path.GetFullPath(dir));
		Thread.Sleep(Timeout.Infinite);
	}

	public void start()
	{
		m_listener.Start();
		new Thread(() => {
			while (m_listener.IsListening) {
				HttpListenerContext ctx;
				try {
					ctx = m_listener.GetContext();
				} catch (HttpListenerException) {
					return;
				} catch (ObjectDisposedException) {
					return;
				}
				try {
					answer(ctx);
				} catch (Exception e) {
					// 1 件の失敗でサーバーを止めない
					Console.WriteLine(ctx.Request.Url.AbsolutePath + ": " + e.Message);
				}
			}
		}) { IsBackground = true }.Start();
	}

	public void stop()
	{
		m_listener.Close();
	}

	private void answer(HttpListenerContext ctx)
	{
		string path = ctx.Request.Url.AbsolutePath;
		byte[] body = null;
		if (ctx.Request.HttpMethod == "POST" && path.StartsWith("/proto/if/")) {
			string name = path.Substring("/proto/if/".Length);
			MemoryStream req = new MemoryStream();
			ctx.Request.InputStream.CopyTo(req);
			lock (Requests) {
				Requests.Add(name);
				Bodies.Add(req.ToArray());
			}
			string file = Path.Combine(m_dir, name + ".txt");
			body = File.Exists(file) ? encode(File.ReadAllLines(file)) : defaultReply();
			Console.WriteLine("POST " + name + (File.Exists(file) ? " <- " + file : " (no file)"));
		} else if (ctx.Request.HttpMethod == "GET" && path.StartsWith("/files/")) {
			string file = Path.Combine(m_dir, "files", Uri.UnescapeDataString(path.Substring("/files/".Length)));
			if (File.Exists(file)) body = File.ReadAllBytes(file);
			Console.WriteLine("GET " + path + (body != null ? "" : " (not found)"));
		}
		if (body == null) {
			ctx.Response.StatusCode = 404;
		} else {
			ctx.Response.ContentType = "application/octet-stream";
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
		}
		ctx.Response.Close();
	}

	/// int32 ステータス 0, success 1, 0 埋め
	private static byte[] defaultReply()
	{
		byte[] body = new byte[4 + 1 + ZERO_BYTES];
		body[4] = 1;
		return body;
	}

	/// 返答ファイル: 1 行 1 値 (b バイト / h short / i int / s 文字列 / e エラー番号 / # コメント)
	public static byte[] encode(string[] lines)
	{
		MemoryStream mem = new MemoryStream();
		BinaryWriter w = new BinaryWriter(mem);	// little-endian
		w.Write(0);
		foreach (string line in lines) {
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			string kind = line.Substring(0, 1);
			string val = line.Length > 2 ? line.Substring(2) : string.Empty;
			switch (kind) {
			case "b": w.Write(byte.Parse(val.Trim())); break;
			case "h": w.Write(short.Parse(val.Trim())); break;
			case "i": w.Write(int.Parse(val.Trim())); break;
			case "s":
				byte[] str = Encoding.UTF8.GetBytes(val);
				w.Write(str.Length);
				w.Write(str);
				break;
			case "e":
				// エラー番号だけを返す(本体なし)
				byte[] err = new byte[4];
				BinaryPrimitives.WriteInt32LittleEndian(err, int.Parse(val.Trim()));
				return err;
			default:
				throw new FormatException("reply line: " + line);
			}
		}
		w.Flush();
		return mem.ToArray();
	}
}
