// Engine layer: sprite animations from a resource pack, the touch button, text layout width and XML.
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;
using Xunit;

public class EngineTests
{
	// A resource pack (zip) holding the given entries, bound to FileLoader.
	static void bindPack(params (string name, byte[] data)[] entries)
	{
		// A random file name per call keeps packs from different tests apart, so each test binds
		// only what it writes.
		string path = Path.Combine(Path.GetTempPath(), "engine-test-" + Path.GetRandomFileName() + ".zip");
		// The zip must be disposed before binding, because the archive's directory is only written
		// when it closes.
		using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
		{
			foreach (var e in entries)
			{
				using (Stream s = zip.CreateEntry(e.name).Open()) s.Write(e.data, 0, e.data.Length);
			}
		}
		// After binding, loads by a path such as "menu/data/anim/test.bytes" find the entry of
		// that name in the pack.
		FileLoader.addBindCpk(new[] { path });
	}

	// Animation file: texture "tex.png"; sprite 0 at (10,20), sprite 1 at (30,40); frames 0,2 show sprite 0, frame 1 sprite 1.
	// Sequence 0 loops frame 0; sequence 1 plays frames 1,2 (3 ticks each) once, with user data "hit" at tick 3.
	static byte[] buildAnim()
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter w = new BinaryWriter(ms);
		// Counts of files, rects, sprites, cells, frames, sequences and user data, in the order
		// their offsets follow. The cell lists and sequence lists get no count and are reached
		// only through offsets.
		int[] counts = { 1, 2, 2, 2, 3, 2, 1 };
		// Each offset adds the size of the table before it: 14 header ints make 56 bytes, a file
		// name takes 64, a rect 12, a sprite 32, a cell 12 and a cell list pair 8.
		int files = 56, rects = files + 64, sprites = rects + 2 * 12, cells = sprites + 2 * 32, cellLists = cells + 2 * 12;
		// A frame takes 60 bytes (cell, ticks, 12 floats, one more float), a sequence 16 and a
		// sequence list entry 4.
		int frames = cellLists + 2 * 8, seqs = frames + 3 * 60, seqLists = seqs + 2 * 16, users = seqLists + 3 * 4;
		foreach (int c in counts) w.Write(c);
		foreach (int o in new[] { files, rects, sprites, cells, frames, seqs, users }) w.Write(o);
		w.Write(Encoding.ASCII.GetBytes("tex.png".PadRight(64, '\0')));
		// Rect i spans x from i*16 to i*16+16 and y from 0 to 16.
		for (int i = 0; i < 2; i++) { w.Write(0); w.Write((short)(i * 16)); w.Write((short)0); w.Write((short)(i * 16 + 16)); w.Write((short)16); }
		for (int i = 0; i < 2; i++)
		{
			// Sprite i uses rect i at (10+20i, 20+20i). Its last colour byte is 128 for sprite 0
			// and 255 for sprite 1, which the draw check at the end reads.
			w.Write(i); w.Write((short)0); w.Write((short)0); w.Write((short)(10 + 20 * i)); w.Write((short)(20 + 20 * i));
			w.Write((short)8); w.Write((short)8); w.Write(0f); w.Write(1f); w.Write(1f); w.Write(new byte[] { 255, 255, 255, (byte)(128 + i * 127) });
		}
		// Each cell points at its own pair in the cell list: the first int and the one after it.
		for (int i = 0; i < 2; i++) { w.Write(1); w.Write(cellLists + i * 8); w.Write(cellLists + i * 8 + 4); }
		// The pair for cell i holds i, then -1.
		for (int i = 0; i < 2; i++) { w.Write(i); w.Write(-1); }
		foreach (int cell in new[] { 0, 1, 0 })
		{
			w.Write(cell); w.Write(3);
			// The 12 floats form an identity 3x4 matrix, so frames add no transform.
			foreach (float f in new[] { 1f, 0, 0, 0, 0, 1f, 0, 0, 0, 0, 1f, 0 }) w.Write(f);
			w.Write(1f);
		}
		w.Write(4); w.Write((byte)0); w.Write((byte)0); w.Write((short)0); w.Write(1); w.Write(seqLists);
		w.Write(6); w.Write((byte)1); w.Write((byte)0); w.Write((short)1); w.Write(2); w.Write(seqLists + 4);
		// Sequence 0 reads entry 0 (frame 0); sequence 1 reads entries 1 and 2.
		w.Write(0); w.Write(1); w.Write(2);
		w.Write(1); w.Write(3); w.Write(Encoding.ASCII.GetBytes("hit".PadRight(64, '\0')));
		return ms.ToArray();
	}

	// 24-byte PNG head: what the texture loader reads for the size.
	static byte[] pngHead(int width, int height)
	{
		byte[] b = new byte[24];
		new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(b, 0);
		// The width and height are written big-endian into the low two bytes of each 4-byte field,
		// so sizes up to 65535 fit.
		b[18] = (byte)(width >> 8); b[19] = (byte)width;
		b[22] = (byte)(height >> 8); b[23] = (byte)height;
		return b;
	}

	[Fact]
	public void AnimationFromPackPlaysTheChosenSequence()
	{
		bindPack(("menu/data/anim/test.bytes", buildAnim()), ("menu/data/anim/tex.png", pngHead(64, 32)));
		ValteRio2DManager.init();
		SpriteAnimeObject anim = new SpriteAnimeObject();
		anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/test.bytes");
		Assert.Equal(2, anim.GetNumSeq());
		// 64 comes from the PNG head bound beside the animation, not from the animation file.
		Assert.Equal(64, ValteRioTextureManager.getTextureInfo("menu/data/anim/tex.png").width);

		string fired = null;
		anim.setUserDataCallback(s => fired = s);
		anim.ChangeSeq(1);
		// Sequence 1 starts on frame 1, which shows sprite 1 at x 30.
		Assert.Equal(30, anim.m_player.getSeqInfoNow()[0].m_posX);
		// 5 is past the two sequences, and the assert shows the current sequence stays 1.
		anim.ChangeSeq(5);
		Assert.Equal(1, anim.GetSeqIndex());

		// After 3 ticks, frame 2 shows sprite 0 at x 10 and the user data "hit" reaches the
		// callback.
		for (int i = 0; i < 3; i++) anim.Update();
		Assert.Equal(10, anim.m_player.getSeqInfoNow()[0].m_posX);
		Assert.Equal("hit", fired);
		Assert.False(anim.isEnd());
		// 3 more ticks end the sequence, which plays only once.
		for (int i = 0; i < 3; i++) anim.Update();
		Assert.True(anim.isEnd());

		anim.Draw();
		// The last frame shows sprite 0, whose colour byte 128 gives alpha 128/255.
		Assert.Equal(128 / 255f, anim.m_player.m_color.A, 3);
	}

	[Fact]
	public void MissingPackFileLeavesNoAnimation()
	{
		// No pack is bound here, so the load finds nothing and leaves no player.
		SpriteAnimeObject anim = new SpriteAnimeObject();
		anim.LoadFromFile("menu/data/anim/none.bytes");
		Assert.Null(anim.m_player);
		Assert.True(anim.isEnd());
	}

	static void frame(ValteRioInput input, float x, float y, bool down)
	{
		// The input frame is advanced before the mouse state is set for it.
		Input.NextFrame();
		// Game y counts down from the top, but Unity's mouse y counts up from the bottom, so y is
		// flipped against the window height.
		Input.mousePosition = new Vector3(x, ValteRioSceneManager.WINDOW_HEIGHT - y, 0);
		Input.SetMouseButton(0, down);
		input.update();
	}

	static bool tap(ValteRioTouchButton button, ValteRioInput input, float x1, float y1, float x2, float y2)
	{
		frame(input, x1, y1, true);
		// A release is looked for on both frames, and either one counts.
		bool up = button.isTouchUp(input);
		input.endUpdate();
		frame(input, x2, y2, false);
		up |= button.isTouchUp(input);
		input.endUpdate();
		return up;
	}

	[Fact]
	public void TouchButtonFiresOnlyWhenPressedAndReleasedInside()
	{
		ValteRioTouchButton button = new ValteRioTouchButton();
		button.Width = 100;
		button.Height = 40;
		button.Pos.Set(200, 100, 0);
		ValteRioInput input = new ValteRioInput();

		// Centred at (200,100), the 100x40 button spans 150–250 by 80–120. Both points fall inside
		// it.
		Assert.True(tap(button, input, 160, 90, 240, 110));
		// A press outside fails even when the release is inside, and a release outside fails after
		// a press inside.
		Assert.False(tap(button, input, 260, 100, 200, 100));
		Assert.False(tap(button, input, 200, 100, 260, 100));

		// With base 0 the asserts show the position becomes the top-left corner: the button spans
		// 200–300 by 100–140.
		button.base_x = button.base_y = 0;
		Assert.False(tap(button, input, 160, 90, 160, 90));
		Assert.True(tap(button, input, 290, 130, 290, 130));

		// The point is inside the button, but an inactive button does not fire.
		button.m_active = false;
		Assert.False(tap(button, input, 250, 120, 250, 120));
	}

	[Fact]
	public void XmlFromPackIsReadByElementPath()
	{
		bindPack(("database/list.xml", Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><list><item><name>A</name><num>3</num></item></list>")));
		ValteRioXmlReader.ReadData data = ValteRioXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "list.xml", false);
		Assert.Equal("A", data.getData("list/item/name"));
		Assert.Equal("3", data.getData("list/item/num"));
		// The element's path only yields text for a leaf. A parent holding other elements gives
		// null.
		Assert.Null(data.getData("list/item"));
		// A file missing from the pack gives null, not an empty result.
		Assert.Null(ValteRioXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "none.xml", false));
	}

	[Fact]
	public void XmlSelfClosingElementLeavesLaterPathsWhole()
	{
		byte[] xml = Encoding.UTF8.GetBytes("<list><item><note/><name>A</name></item><count>1</count></list>");
		bindPack(("database/note.xml", xml));
		// The path is read once from the pack and once from the bytes directly.
		Assert.Equal("A", ValteRioXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "note.xml", false).getData("list/item/name"));
		Assert.Equal("1", ValteRioXmlReader.loadGetDataList(xml).getData("list/count"));
	}

	// What an editor object writes, read back as the layout loader reads it.
	static ValteRioXmlReader.ReadData saved(System.Action<System.Xml.XmlTextWriter> save)
	{
		MemoryStream ms = new MemoryStream();
		System.Xml.XmlTextWriter w = new System.Xml.XmlTextWriter(ms, Encoding.UTF8);
		save(w);
		// The writer buffers its output, so without the flush the stream can be missing its last
		// bytes.
		w.Flush();
		return ValteRioXmlReader.loadGetDataList(ms.ToArray());
	}

	[Fact]
	public void EditorObjectsKeepTheirSettingsThroughSaveAndLoad()
	{
		ValteRioUnityTouch touch = new GameObject("btn").AddComponent<ValteRioUnityTouch>();
		touch.anchor = TextAnchor.MiddleCenter;
		ValteRioUnityTouch loadedTouch = new GameObject("btn").AddComponent<ValteRioUnityTouch>();
		// The key prefix is built from the type name and the object name "btn", so the loaded
		// object must bear the same name.
		loadedTouch.loadXml(saved(touch.getSaveString), "ValteRioUnityTouch_Setting_btn/");
		Assert.Equal(TextAnchor.MiddleCenter, loadedTouch.anchor);

		ValteRio_ColorAnimetion fade = new GameObject("fade").AddComponent<ValteRio_ColorAnimetion>();
		fade.target = touch;
		fade.frame.Add(0); fade.frame.Add(10);
		fade.list.Add(Color.white); fade.list.Add(Color.black);
		fade.play_mode = 1;
		ValteRio_ColorAnimetion loadedFade = new GameObject("fade").AddComponent<ValteRio_ColorAnimetion>();
		loadedFade.loadXml(saved(fade.saveXml), "ValteRio_ColorAnimetion_Setting_fade/");
		Assert.Equal(1, loadedFade.play_mode);
	}

	[Fact]
	public void EditorSpriteInColorAddModeIsDrawn()
	{
		ValteRio2DManager.init();
		ValteRioEditSprit sprite = new GameObject("add").AddComponent<ValteRioEditSprit>();
		sprite.mode = ValteRioUnityObjects.ValteRioUnityObjectBase.DrawMode.ColorAdd;
		// A fresh random path means no earlier test can have loaded this texture already.
		sprite.path = "menu/data/add-" + Path.GetRandomFileName() + ".png";
		sprite.draw();
		// the draw asks for the sprite's texture
		Assert.True(ValteRioTextureManager.isLoad(sprite.getPath() + sprite.path));
	}

	[Fact]
	public void RotationAndScaleAnimationsGenerateTheirOwnObjects()
	{
		ValteRioUnityTouch target = new GameObject("btn").AddComponent<ValteRioUnityTouch>();
		// Both are held as the translate base type, yet the generated code names each subclass's
		// own object type.
		ValteRio_TranslateAnimetion turn = new GameObject("turn").AddComponent<ValteRio_RotationAnimetion>();
		ValteRio_TranslateAnimetion grow = new GameObject("grow").AddComponent<ValteRio_ScaleAnimetion>();
		foreach (ValteRio_TranslateAnimetion anim in new[] { turn, grow })
		{
			anim.target = target;
			anim.frame.Add(0);
			anim.list.Add(Vector3.zero);
		}
		Assert.Contains("public ValteRio_RotationAnimeObject turn;", turn.getProgramCode_define());
		Assert.Contains("turn = new ValteRio_RotationAnimeObject(", turn.getProgramCode_init());
		Assert.Contains("grow = new ValteRio_ScaleAnimeObject(", grow.getProgramCode_init());
	}
}
