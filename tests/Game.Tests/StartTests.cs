// Start: the driver, the first-run check, logos and title; the scene stack; GGFCondition's decisions.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the start flow and the scene stack, some tests through Driver's frames and others through
/// the local Frame helpers, one main call per frame.
/// </summary>
public class StartTests : Driver
{
	readonly ValteRioInput m_input = new ValteRioInput();

	[Fact]
	public void StartRunsTheCheckTheLogosAndTheTitleWhoseTapReachesTheServer()
	{
		Reply("term_id_check", "e 3101");
		Until(() => Texts("年齢確認のため"));
		Script(20, "tap 260 318", "text 1990", "tap 360 318", "text 01", "tap 448 318", "text 15", "tap 360 390");
		Until(() => Texts("入力した生年月日に間違いはありませんか"));
		Script(20, "tap 305 390");
		Until(() => ValteRioTextureManager.isLoad("Logo/eldavia"));
		Until(() => ValteRioTextureManager.isLoad("Logo/jalrivia_for_psv"));
		Until(() => ValteRioSceneManager.m_soundManager.m_bgm == "Sound/bgm/BGM01_hca.hca");
		Script(40, "tap 360 240");
		Until(() => Texts("與伺服器通訊出現錯誤。"));
		Assert.True(GGFCondition.isSaveFile());
	}

	[Fact]
	public void SceneChangesWaitForTheNextFrameSkipNullsAndPopRestartsTheSceneBelow()
	{
		List<string> log = new List<string>();
		MenuScene manager = new MenuScene();
		// The null entry is skipped and nothing runs until main: then each scene is initialised in
		// order, and only the top one, b, gets main.
		manager.clearAddScene(new Probe("a", log), null, new Probe("b", log));
		Assert.Empty(log);
		manager.main(m_input);
		Assert.Equal(new[] { "a init", "b init", "b main" }, log);

		log.Clear();
		// Two pops on a two-scene stack log one exit and one restart, and a stays to get main.
		manager.popScene();
		manager.popScene();
		manager.main(m_input);
		Assert.Equal(new[] { "b exit", "a restart", "a main" }, log);

		log.Clear();
		// The callback deletes by Probe's full type name; c is an OtherProbe, so only a exits,
		// between c's init and c's main.
		manager.addSubScene(() => manager.deleteScene(typeof(Probe).FullName), new OtherProbe("c", log));
		manager.main(m_input);
		Assert.Equal(new[] { "c init", "a exit", "c main" }, log);
	}

	[Fact]
	public void RefusingTheFirstCheckQuitsWithoutPassing()
	{
		GGFCondition.FristCheck check = GGFCondition.FristCheck.createObject();
		Frames(20, check.main);
		// Escape on the first screen refuses the check: the game quits, the check does not end and
		// there is no save file.
		Frame(check.main, () => Input.PressKey(KeyCode.Escape));
		Frames(20, check.main);
		Assert.True(Recorder.QuitCalled);
		Assert.False(check.end);
		Assert.False(GGFCondition.isSaveFile());
	}

	[Fact]
	public void AnImpossibleBirthdayCannotBeConfirmed()
	{
		GGFCondition.FristCheck check = GGFCondition.FristCheck.createObject();
		EnterBirthday(check.main, "2001", "02", "30");
		Frames(40, check.main);
		// The tap falls where the confirmation's yes sits, but an impossible date, February 30,
		// gives an error dialog instead.
		Tap(check.main, 305, 390);
		Frames(40, check.main);
		Assert.False(check.end);
		Assert.False(GGFCondition.isSaveFile());
		// the entry's error dialog instead of the confirmation
		object entry = typeof(GGFCondition.FristCheck).GetField("m_input", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(check);
		Assert.IsType<ASysInputError>(entry.GetType().GetField("m_obj", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(entry));
	}

	[Fact]
	public void AMinorWithoutParentalConsentCannotPay()
	{
		GGFCondition.FristCheck check = GGFCondition.FristCheck.createObject();
		// January 1 of this year minus 12 makes the player exactly 12 on any day the test runs.
		EnterBirthday(check.main, (DateTime.Today.Year - 12).ToString(), "01", "01");
		Frames(40, check.main);
		Tap(check.main, 305, 390);
		Frames(40, check.main);
		Assert.True(check.end);

		// Null until onExit fires, so the closing assert also proves the callback ran.
		bool? paid = null;
		GGFCondition.PaymentCheck payment = GGFCondition.PaymentCheck.createObject();
		payment.onExit = ok => paid = ok;
		payment.init();
		payment.inAnimetionFunc();
		Frames(20, payment.main);
		Tap(payment.main, 440, 390);
		Frames(40, payment.main);
		Assert.True(payment.isEnd());
		payment.endFunc();
		Assert.False(paid);
	}

	/// <summary>
	/// Logs each lifecycle call as name and call, so the tests can compare the order the manager
	/// made them in.
	/// </summary>
	class Probe : MenuScene.MenuSubScene
	{
		readonly string m_name;
		readonly List<string> m_log;
		public Probe(string name, List<string> log) { m_name = name; m_log = log; }
		public override void init() { m_log.Add(m_name + " init"); }
		public override void main(ValteRioInput input) { m_log.Add(m_name + " main"); }
		public override void restart() { m_log.Add(m_name + " restart"); }
		public override void exit() { m_log.Add(m_name + " exit"); }
	}

	/// <summary>
	/// Its FullName differs from Probe's, so deleting by Probe's name leaves it.
	/// </summary>
	class OtherProbe : Probe
	{
		public OtherProbe(string name, List<string> log) : base(name, log) { }
	}

	// --- helpers --------------------------------------//

	void Frame(Action<ValteRioInput> body, Action feed = null)
	{
		// Input advances, the optional feed sets this frame's mouse or key state, the input object
		// reads it, and Recorder is cleared so only this body's output remains.
		Input.NextFrame();
		if (feed != null)
		{
			feed();
		}
		m_input.update();
		Recorder.ClearFrame();
		body(m_input);
		m_input.endUpdate();
	}

	void Frames(int n, Action<ValteRioInput> body)
	{
		for (int i = 0; i < n; i++)
		{
			Frame(body);
		}
	}

	void Tap(Action<ValteRioInput> body, float x, float y)
	{
		Frame(body, () =>
		{
			// Game y counts from the top and the mouse's from the bottom, so y is flipped with
			// WINDOW_HEIGHT.
			Input.mousePosition = new Vector3(x, ValteRioSceneManager.WINDOW_HEIGHT - y, 0);
			Input.SetMouseButton(0, true);
		});
		// The release comes a frame after the press, so a tap takes two frames.
		Frame(body, () => Input.SetMouseButton(0, false));
	}

	// Waits for the entry dialog, types each field through the keyboard, then presses OK.
	void EnterBirthday(Action<ValteRioInput> body, string year, string month, string day)
	{
		Frames(20, body);
		float[] fields = { 260, 360, 448 };
		string[] values = { year, month, day };
		for (int i = 0; i < 3; i++)
		{
			TouchScreenKeyboard.typedText = values[i];
			Tap(body, fields[i], 318);
			Frames(3, body);
		}
		Tap(body, 360, 390);
	}
}
