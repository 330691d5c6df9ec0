/*
 * Draws one card thumbnail and the small icons laid over it. A caller builds it with createObject,
 * turns icons on through the add and set methods, then each frame calls draw for the image and
 * drawIcon for the overlays. isTouchUp first fits the button to the image. The static s_animTime
 * is shared by every thumbnail, so paired icons in the top corners flip in step across a whole
 * list; updateAnimetion advances it and setAnimetionTime resets it.
 */
using UnityEngine;
using Matrix44 = ValteRio.Math.Matrix44;

/// <summary>
/// サムネイル：カード画像1枚と、その上に重ねるアイコン（Lv、個数、状態、編成中、OP、お気に入り…）。
/// m_posは左上。draw()で画像、drawIcon()でアイコンを描く
/// </summary>
public class ThumbnailObject
{
	/// <summary>
	/// lv_num2.bytes のアイコンのシーケンス（0～9は数字、10は「Lv」）
	/// </summary>
	public enum ICON : short
	{
		LV			= 10,
		USE			= 11,		// 編成中
		OP			= 12,		// オプションパーツ装備中
		FAVORITES	= 13,		// お気に入り（ロック）
		DEVELOP		= 14,		// 開発可能
		LEADER		= 15,		// 隊長
		OPERATOR	= 16,		// オペレーター
		SELL		= 17,		// 選択中
		STATUS		= 18,		// 交換・フリマ中
		TERRAIN		= 20,		// 地形不適合（ForceUnitObjectのdown_markと同じ）
	}

	// 交互に出すアイコンの切り替え間隔（フレーム）
	private const int ICON_SWITCH_TIME = 60;

	// 全サムネイルで共有するアイコンの時間
	private static int s_animTime = 0;

	/// <summary>
	/// Its size and centre are rewritten from m_pos and m_size on each isTouchUp, so values set on
	/// it directly do not last.
	/// </summary>
	public ValteRioTouchButton m_button = new ValteRioTouchButton();
	/// <summary>
	/// Top-left corner of the image; the button, icons and texts are all placed relative to it.
	/// </summary>
	public Vector2 m_pos = new Vector2(0, 0);

	private string m_path = string.Empty;
	private bool m_ship = false;
	/// <summary>
	/// Stays 88x88 unless createObject picks a ship size or setImageSize overrides it.
	/// </summary>
	private Vector2 m_size = new Vector2(88, 88);
	private bool m_dim = false;
	private bool m_sell = false;

	private SpriteAnimeObject m_icon = null;
	private ThumbnailLevelObject m_lvIcon = null;
	/// <summary>
	/// -1 means no count; addNumIcon with 0 or more shows the ×N text.
	/// </summary>
	private int m_num = -1;
	/// <summary>
	/// -1 means no status icon; any value of 0 or above turns the STATUS icon on, and the value
	/// itself is not read here.
	/// </summary>
	private short m_status = -1;
	private byte[] m_weaponRange = null;
	private bool m_opIcon;
	private bool m_useIcon;
	private bool m_favoritesIcon;
	private bool m_developIcon;
	private bool m_leaderIcon;
	private bool m_operatorIcon;
	private bool m_sellIcon;
	private bool m_terrainIcon;

	/// <summary>
	/// Indexed by the bytes of m_weaponRange; index 0 adds no text, and bytes of 4 or more are
	/// skipped.
	/// </summary>
	private static string[] s_rangeStr = { "", "近", "中", "遠" };

	public ThumbnailObject()
	{
	}

	/// <summary>
	/// 画像パスから作る。shipは戦艦（横長）、kindは戦艦の大きさ（0:一覧 1:大）
	/// </summary>
	public static ThumbnailObject createObject(string path, bool ship = false, int kind = 0)
	{
		ThumbnailObject obj = new ThumbnailObject();
		obj.m_path = path;
		obj.m_ship = ship;
		if (ship)
		{
			// kind 1 gives 200x100 and any other kind 176x88; non-ship thumbnails keep 88x88.
			obj.m_size = (kind == 1) ? new Vector2(200, 100) : new Vector2(176, 88);
		}
		obj.m_button.EnableText = false;
		obj.m_button.EnableTexture = false;
		obj.m_button.m_touchSe = 1;

		// Each thumbnail loads its own copy of the icon animation, and drawIconSeq switches its
		// sequence for each icon it draws.
		obj.m_icon = new SpriteAnimeObject();
		obj.m_icon.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/lv_num2.bytes");
		obj.m_icon.ChangeSeq((short)ICON.LV);
		return obj;
	}

	/// <summary>
	/// アイコンの切り替え時間を最初に戻す（一覧を作り直した時）
	/// </summary>
	public static void setAnimetionTime()
	{
		s_animTime = 0;
	}

	/// <summary>
	/// アイコンの切り替え時間を1フレーム進める（一覧の描画で1回）
	/// </summary>
	public static void updateAnimetion()
	{
		s_animTime++;
	}

	public bool getisShip()
	{
		return m_ship;
	}

	public void setImageSize(float w, float h)
	{
		// Changes both the drawn rectangle and, at the next isTouchUp, the touch area.
		m_size.Set(w, h);
	}

	public void setDim(bool flag)
	{
		m_dim = flag;
	}

	public void setSell(bool flag)
	{
		m_sell = flag;
	}

	public void addLvIcon(short lv)
	{
		m_lvIcon = ThumbnailLevelObject.createObject(lv);
	}

	public void addNumIcon(int num)
	{
		m_num = num;
	}

	public void addStatusIcon(short status)
	{
		m_status = status;
	}

	public void addWeaponRangeIcon(short type)
	{
		m_weaponRange = GameParameter.WeaponRangeSetting.getAttributeArray(type);
	}

	public void addOpIcon() { m_opIcon = true; }
	public void addUseIcon() { m_useIcon = true; }
	public void addMyFavoritesIcon() { m_favoritesIcon = true; }
	public void addDevelopIcon() { m_developIcon = true; }
	public void addLeaderIcon() { m_leaderIcon = true; }
	public void addOperator() { m_operatorIcon = true; }
	public void addSell() { m_sellIcon = true; }
	public void addTerrainIcon() { m_terrainIcon = true; }

	/// <summary>
	/// 画像の範囲で押して離したか（ボタンは画像に合わせる）
	/// </summary>
	public bool isTouchUp(ValteRioInput input)
	{
		// Refreshed just before the test because m_pos and m_size can change at any time after
		// creation.
		updateButton();
		return m_button.isTouchUp(input);
	}

	private void updateButton()
	{
		m_button.Width = m_size.x;
		m_button.Height = m_size.y;
		// The button position is its centre: m_pos (10,20) with an 88x88 image gives (54,64).
		m_button.Pos.Set(m_pos.x + m_size.x * 0.5f, m_pos.y + m_size.y * 0.5f, 0);
	}

	/// <summary>
	/// 画像。暗くする時は半分の明るさ、選択中は赤みを足す
	/// </summary>
	public void draw()
	{
		// Colour factor 0.5 normally and 0.25 when dimmed, applied to red, green and blue with
		// full alpha.
		float c = m_dim ? 0.25f : 0.5f;
		ValteRio2DManager.drawSprite(m_path, m_pos.x, m_pos.y, m_pos.x + m_size.x, m_pos.y + m_size.y, 0, Matrix44.identity(), c, c, c, 1);
		if (m_sell)
		{
			// A second quad with an empty path, tinted red at alpha 0.3, covers the same
			// rectangle.
			ValteRio2DManager.drawSprite(string.Empty, m_pos.x, m_pos.y, m_pos.x + m_size.x, m_pos.y + m_size.y, 0, Matrix44.identity(), 1, 0, 0, 0.3f);
		}
	}

	/// <summary>
	/// アイコン。上の段（編成中と状態、隊長とオペレーター）は s_animTime で交互に出す
	/// </summary>
	public void drawIcon()
	{
		// True for every other 60-frame block: s_animTime 75 gives 75/60 = 1, odd, so true; 130
		// gives 2, so false.
		bool second = (s_animTime / ICON_SWITCH_TIME) % 2 == 1;
		float right = m_pos.x + m_size.x;
		float bottom = m_pos.y + m_size.y;

		// 左上：編成中／状態
		if (m_status >= 0 && (!m_useIcon || second))
		{
			// With a status and the in-use flag both set, USE shows while second is false and
			// STATUS while it is true; either one alone shows steadily.
			drawIconSeq(ICON.STATUS, m_pos.x, m_pos.y);
		}
		else if (m_useIcon)
		{
			drawIconSeq(ICON.USE, m_pos.x, m_pos.y);
		}
		// 右上：隊長／オペレーター／お気に入り
		if (m_leaderIcon && (!m_operatorIcon || !second))
		{
			// With both set, leader shows in the first 60-frame block and operator in the next;
			// either alone shows steadily, 20 px in from the right edge.
			drawIconSeq(ICON.LEADER, right - 20, m_pos.y);
		}
		else if (m_operatorIcon)
		{
			drawIconSeq(ICON.OPERATOR, right - 20, m_pos.y);
		}
		if (m_favoritesIcon)
		{
			// Favourites sits one 20 px slot lower, so it never covers the leader or operator
			// slot.
			drawIconSeq(ICON.FAVORITES, right - 20, m_pos.y + 20);
		}
		// 左下：OP、開発、地形
		if (m_opIcon)
		{
			drawIconSeq(ICON.OP, m_pos.x, bottom - 40);
		}
		if (m_developIcon)
		{
			drawIconSeq(ICON.DEVELOP, m_pos.x, bottom - 20);
		}
		if (m_terrainIcon)
		{
			drawIconSeq(ICON.TERRAIN, right - 20, bottom - 40);
		}
		if (m_sellIcon && m_sell)
		{
			// Needs both addSell and setSell(true); drawn from the image centre.
			drawIconSeq(ICON.SELL, m_pos.x + m_size.x * 0.5f, m_pos.y + m_size.y * 0.5f);
		}
		if (m_weaponRange != null)
		{
			string text = "";
			for (int i = 0; i < m_weaponRange.Length; i++)
			{
				// Bytes {1,3} build 近 then 遠 into one string.
				if (m_weaponRange[i] < s_rangeStr.Length) text += s_rangeStr[m_weaponRange[i]];
			}
			// Black copy 1 px down-right, then white on top, gives a drop shadow; the count text
			// below uses the same pattern.
			ValteRio2DManager.drawText(text, m_pos.x + 3, m_pos.y + 3, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
			ValteRio2DManager.drawText(text, m_pos.x + 2, m_pos.y + 2, 0, Color.white, 10, 10, TextAnchor.UpperLeft);
		}
		// 下：Lv、個数
		if (m_lvIcon != null)
		{
			// The level icon is centred horizontally, 14 px above the bottom edge.
			m_lvIcon.ThumbnailLevel.pos.set(m_pos.x + m_size.x * 0.5f, bottom - 14, 0);
			m_lvIcon.draw();
		}
		if (m_num >= 0)
		{
			// Anchored at the lower right, so longer counts grow leftwards.
			ValteRio2DManager.drawText("×" + m_num, right - 3, bottom - 3, 0, Color.black, 12, 12, TextAnchor.LowerRight);
			ValteRio2DManager.drawText("×" + m_num, right - 4, bottom - 4, 0, Color.white, 12, 12, TextAnchor.LowerRight);
		}
	}

	private void drawIconSeq(ICON seq, float x, float y)
	{
		// Sequence time is fixed at 0 for every icon drawn.
		m_icon.drawSetSequenceAndTime((short)seq, 0f, Matrix44.createTranslate(x, y, 0));
	}
}
