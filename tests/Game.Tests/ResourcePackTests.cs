// Resource packs: the versions the server names are downloaded from its /files/, registered and mounted; stale ones go.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// Packs are served as zip archives at m_dir/server/files/&lt;version&gt;/pack.cpk by Serve,
/// fetched by loaders built in Loader, and waited on with Wait, which polls the loader's state.
/// </summary>
public class ResourcePackTests : Driver
{
	[Fact]
	public void ServedPacksAreDownloadedMountedAndKeptUntilTheServerDropsThem()
	{
		// Both versions hold the same entry with different text, so the text read at the end tells
		// which pack is mounted.
		Serve("1", "database/a.bytes", "one");
		Serve("2", "database/a.bytes", "two");
		Assert.Equal(new[] { "1", "2" }, Download(new ValteRioCpkManager("Graphic"), "1", "2"));

		// The next start: the device list is read back, version 1 is dropped by the server, 2 is not downloaded again.
		ValteRioCpkManager manager = new ValteRioCpkManager("Graphic");
		// With the served files deleted, version 2 can come back only from the device copy the
		// first run left.
		Directory.Delete(Path.Combine(m_dir, "server"), true);
		Assert.Equal(new[] { "2" }, Download(manager, "2"));
		Assert.False(File.Exists(manager.getCpkFullPath("1")));
		// Mounting what remains and reading the shared entry gives version 2's text.
		FileLoader.addBindCpk(manager.getCpkMountList());
		Assert.Equal("two", Encoding.UTF8.GetString(FileLoader.load("database/a.bytes")));
	}

	[Fact]
	public void AFailedDownloadRegistersNothingAndARetryGoesOn()
	{
		ValteRioCpkManager manager = new ValteRioCpkManager("Sound");
		// Nothing is served yet, so this first start ends in an error and adds nothing to the
		// mount list.
		ValteRioCpkManager.ValteRioCpkLoader loader = Loader(manager, "1");
		loader.start();
		Wait(() => loader.isError());
		Assert.Empty(manager.getCpkMountList());

		Serve("1", "se.hca", "x");
		// The same loader starts again once the pack exists, and now ends with full progress and
		// the device path mounted.
		loader.start();
		Wait(() => loader.isEnd());
		Assert.Equal(1f, loader.getProgress());
		Assert.Equal(new[] { manager.getCpkFullPath("1") }, manager.getCpkMountList());
	}

	// The server's list through the reader, then the loader; the versions mounted afterwards.
	List<string> Download(ValteRioCpkManager manager, params string[] versions)
	{
		RSDFReader reader = new RSDFReader();
		reader.readRSDFToServer(manager, versions);
		ValteRioCpkManager.ValteRioCpkLoader loader = Loader(manager, reader.getLoadList(manager).ToArray());
		// Stale versions are deleted before the loader starts; the result is the manager's version
		// list after the load.
		manager.deleteCpk(reader.getDeleteList());
		loader.start();
		Wait(() => loader.isEnd());
		return manager.getVersionList();
	}

	static ValteRioCpkManager.ValteRioCpkLoader Loader(ValteRioCpkManager manager, params string[] versions)
	{
		List<ValteRioCpkManager.ValteRioCpkLoader.CpkLoaderObject> list = new List<ValteRioCpkManager.ValteRioCpkLoader.CpkLoaderObject>();
		foreach (string v in versions)
		{
			// URL and folder follow Serve's /files/<version>/ layout; the device path, name and
			// addCpk_Version come from the manager.
			list.Add(new ValteRioCpkManager.ValteRioCpkLoader.CpkLoaderObject("/files/" + v + "/pack.cpk", "/files/" + v + "/", manager.getCpkFullPath(v), v, manager.createCpkName(v), manager.addCpk_Version));
		}
		return new ValteRioCpkManager.ValteRioCpkLoader(list.ToArray());
	}

	void Serve(string version, string name, string text)
	{
		string path = Path.Combine(m_dir, "server", "files", version, "pack.cpk");
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
		using (StreamWriter w = new StreamWriter(zip.CreateEntry(name).Open()))
		{
			w.Write(text);
		}
	}

	static void Wait(Func<bool> done)
	{
		// Polls every 5 ms and fails the test after 20 seconds instead of hanging.
		DateTime limit = DateTime.UtcNow.AddSeconds(20);
		while (!done())
		{
			Assert.True(DateTime.UtcNow < limit);
			Thread.Sleep(5);
		}
	}
}
