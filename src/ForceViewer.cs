/*
 * Builds a read-only view of another player's formation from raw master IDs and levels.
 * createObject turns the ship and six crew slots into MachineParameter objects, lays six
 * ForceUnitObject panels on a two-column grid, and sets the thumbnail paths and level badges.
 * _init must run before _main or _draw: it parents the sprites to ForceView and creates the slide
 * animation and the close button. The close button only starts the return animation, and the four
 * anime-start overrides switch fv_anime between mode 0 and mode 1 so the screen can slide in and
 * out.
 */
using UnityEngine;
using ValteRio;
using Vector3 = ValteRio.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

/// <summary>
/// 他のユーザーの部隊を見るだけの画面（UserWinPopup のコピーボタンから）。マスタIDとレベルから機体を作り、
/// 戦艦と隊員6機を ForceUnitObject で並べる。枠には触れず、閉じるボタンで抜ける
/// </summary>
public class ForceViewer : GGeneObjectInterface
{
	private const string ANIM = "menu/data/anim/hensei2.bytes";

	public ValteRio_Object ForceView = new ValteRio_Object(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0);
	public ValteRio_AnimeObject fv_base = new ValteRio_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, ANIM, new Color(1, 1, 1, 1), 0, 1, true);
	public ValteRio_Sprite ShipTexture = new ValteRio_Sprite(new Vector3(20, 70, 0), new Vector3(1, 1, 1), 0, "tex/tip/ship/wst_0.png", 176, 88, new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1), true);
	public ValteRio_Sprite ShipCharaTexture = new ValteRio_Sprite(new Vector3(20, 165, 0), new Vector3(1, 1, 1), 0, "tex/tip/chara/ct_0.png", 60, 60, new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1), true);
	public ValteRio_Sprite ShipOpTexture = new ValteRio_Sprite(new Vector3(200, 70, 0), new Vector3(1, 1, 1), 0, "tex/tip/op/op_0.png", 60, 60, new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1), true);
	public ValteRio_TransAnimeObject fv_anime;
	/// <summary>
	/// Always six panels are built, but _draw shows only as many of them as ship.getDeployment()
	/// allows.
	/// </summary>
	public ForceUnitObject[] m_units = new ForceUnitObject[6];
	public MachineParameter ship;

	private CloseButtonObject close;
	private ThumbnailLevelObject ms_lv;
	private ThumbnailLevelObject cahra_lv;

	public ForceViewer()
	{
	}

	/// <summary>
	/// 配列は隊員6機分（足りない分は空き）。ship_* は戦艦、艦長、戦艦のオプションパーツ
	/// </summary>
	public static ForceViewer createObject(int[] unit_ids, byte[] unit_levels, int[] chara_ids, byte[] chara_levels, int ship_id, int ship_level, int ship_op_id, int ship_chara_id, int ship_chara_level, int[] op_ids)
	{
		ForceViewer obj = new ForceViewer();
		obj.ship = MachineParameter.createObjectNormal(ship_id, (short)ship_level, true, ship_chara_id, (short)ship_chara_level, 0, 0, 0, ship_op_id);
		for (int i = 0; i < 6; i++)
		{
			// Missing array entries read as ID 0, and levels are raised to at least 1, so a short
			// or null array leaves empty slots with level 1 instead of level 0.
			MachineParameter machine = MachineParameter.createObjectNormal(get(unit_ids, i), (short)Mathf.Max(1, getLevel(unit_levels, i)), false, get(chara_ids, i), (short)Mathf.Max(1, getLevel(chara_levels, i)), 0, 0, 0, get(op_ids, i));
			obj.m_units[i] = new ForceUnitObject();
			obj.m_units[i].init();
			obj.m_units[i].setRoot(obj.ForceView);
			// The panels form two columns of three rows: i=3 gives x = 300 + 210*1 = 510 and y =
			// 70 + 100*1 = 170.
			obj.m_units[i].ForceUnit.pos.set(300 + 210 * (i % 2), 70 + 100 * (i / 2), 0);
			obj.m_units[i].setup(machine, false, -1, i);
			// Only the first slot is marked as leader.
			obj.m_units[i].setLeader(i == 0);
		}
		obj.ShipTexture.path = GameParameter.createShipThumbnailPath(ship_id, true);
		obj.ShipCharaTexture.path = GameParameter.createCharaThumbnailPath(ship_chara_id, true, false);
		obj.ShipOpTexture.path = GameParameter.createOptionPartThumbnailPath(ship_op_id, true);
		// Level badges are made only for a nonzero ship or captain ID, which is why _draw checks
		// them for null.
		if (ship_id > 0)
		{
			obj.ms_lv = ThumbnailLevelObject.createObject(ship_level);
			obj.ms_lv.ThumbnailLevel.pos.set(30, 42, 0);
			obj.ms_lv.ThumbnailLevel.root = obj.ShipTexture;
		}
		if (ship_chara_id > 0)
		{
			obj.cahra_lv = ThumbnailLevelObject.createObject(ship_chara_level);
			obj.cahra_lv.ThumbnailLevel.pos.set(30, 42, 0);
			obj.cahra_lv.ThumbnailLevel.root = obj.ShipCharaTexture;
		}
		return obj;
	}

	/// <summary>
	/// A null array or an index past its end reads as 0, so callers may pass arrays shorter than
	/// six.
	/// </summary>
	private static int get(int[] array, int index)
	{
		return (array != null && index < array.Length) ? array[index] : 0;
	}

	private static int getLevel(byte[] array, int index)
	{
		return (array != null && index < array.Length) ? array[index] : 0;
	}

	public override void _init()
	{
		fv_base.root = ForceView;
		ShipTexture.root = ForceView;
		ShipCharaTexture.root = ForceView;
		ShipOpTexture.root = ForceView;
		// Moves ForceView from x=720 to 0 over keyframes 0 to 20; the anime-start overrides below
		// choose the direction by setting mode.
		fv_anime = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1f, ForceView, 0, new float[] { 0, 20 }, new UnityEngine.Vector3[] { new UnityEngine.Vector3(720, 0, 0), new UnityEngine.Vector3(0, 0, 0) });
		close = CloseButtonObject.createObject(delegate
		{
			// The close button does not leave the screen itself; it starts the return animation,
			// which sets mode 1.
			_returnAnimeStartFunc();
		});
		close.CloseButton.root = ForceView;
		close.CloseButton.pos.set(680, 30, 0);
		close.CloseButton.scale.set(0.75f, 0.75f, 0);
		ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
	}

	public override void _main(ValteRioInput input)
	{
		fv_base.main(null);
		close.main(input);
	}

	public override void _draw()
	{
		fv_base.draw();
		ShipTexture.draw();
		// The captain and option thumbnails appear only when the ship parameter reports isUnit;
		// otherwise only the ship picture is drawn.
		if (ship.isUnit())
		{
			ShipCharaTexture.draw();
			ShipOpTexture.draw();
		}
		if (ms_lv != null) ms_lv.draw();
		if (cahra_lv != null) cahra_lv.draw();
		// Draws no more panels than the ship's deployment count, capped at the six that exist.
		for (int i = 0; i < 6 && i < ship.getDeployment(); i++)
		{
			m_units[i].draw();
		}
		close.draw();
	}

	public override bool _isNormalAnime()
	{
		// True while the close button's touch effect is playing.
		return close != null && close.isEffect();
	}

	public override bool _isInOutAnimetionEnd()
	{
		return fv_anime.isEnd();
	}

	public override void _inOutAnimetion()
	{
		fv_anime.update();
	}

	public override void _addSceneAnimeStartFunc()
	{
		base._addSceneAnimeStartFunc();
		fv_anime.end = false;
		fv_anime.mode = 1;
	}

	public override void _restoreAnimeStartFunc()
	{
		base._restoreAnimeStartFunc();
		fv_anime.end = false;
		fv_anime.mode = 0;
	}

	public override void _returnAnimeStartFunc()
	{
		base._returnAnimeStartFunc();
		fv_anime.end = false;
		fv_anime.mode = 1;
	}

	public override void _startAnimeStartFunc()
	{
		base._startAnimeStartFunc();
		fv_anime.end = false;
		fv_anime.mode = 0;
	}

	public override string getGuidanceText()
	{
		return "可以確認對方的部隊。";
	}
}
