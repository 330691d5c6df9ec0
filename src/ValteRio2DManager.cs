/*
 * Provides a static 2D drawing front end that turns sprites, lines, fans and text into quads in
 * ValteRioSpriteManager's vertex buffer. Shared static state (depth, depth-reverse and additive
 * flags, clip rectangle, m_drawOffset) is read when each item is queued, so callers set it before
 * drawing. Sprites are added at once after offset and clipping. Text is stored in m_textBuffer
 * with a snapshot of that state and only becomes quads in textBufferDraw, so it lands after
 * sprites. init runs first; OnPostRender each frame flushes text, renders, empties the buffer and
 * resets only the clip rectangle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Matrix44 = ValteRio.Math.Matrix44;
using FontSplite = ValteRioUnityFontObject.FontSplite;
using StringData = ValteRioFontSystem.ValteRioStringData;

/// <summary>
/// 2D描画の窓口：スプライト・文字・線をValteRioSpriteManagerの頂点バッファへ積む。
/// 座標はレイアウト座標（左上原点、yは下向き）、テクスチャ座標は左上原点で渡す
/// </summary>
public class ValteRio2DManager
{
	/// <summary>
	/// 文字サイズの基準：サイズ10がフォント本来の大きさ（倍率1）。ValteRioStringData.sizeの1.0に当たる
	/// </summary>
	public const float TEXT_SIZE_BASE = 10.0f;

	/// <summary>
	/// Null until init runs; every draw and flush method dereferences it.
	/// </summary>
	private static ValteRioSpriteManager m_spriteManager = null;			// 頂点バッファとGL描画

	private static bool m_depthEnable = true;							// 深度あり
	private static bool m_depthReverse = false;							// 深度反転
	private static bool m_addEnable = false;							// 加算合成

	// 描画範囲（この外は切り取る）。初期値は無制限
	private static float m_rectLeft = float.MinValue;
	private static float m_rectRight = float.MaxValue;
	private static float m_rectTop = float.MinValue;
	private static float m_rectBottom = float.MaxValue;

	/// <summary>
	/// 描画オフセット：以後に描くスプライト・文字・線の座標に足される
	/// </summary>
	public static ValteRio.Math.Vector3 m_drawOffset = new ValteRio.Math.Vector3(0, 0, 0);

	/// <summary>
	/// 文字バッファ：textBufferDrawまで溜め、スプライトより後に積む
	/// </summary>
	private class TextBuffer
	{
		public List<FontSplite>	list;
		/// <summary>
		/// Captured when text is queued, so later changes to the offset, flags or clip rectangle do
		/// not move queued text.
		/// </summary>
		public float			ox, oy, oz;				// 描画時のオフセット
		public bool				re, depth, add;			// 描画時の状態
		public float			l, r, t, b;				// 描画時の切り取り範囲
	}
	/// <summary>
	/// Emptied by textBufferDraw after flushing and by resetManager without drawing.
	/// </summary>
	private static List<TextBuffer> m_textBuffer = new List<TextBuffer>();

	////////////////////////////////////////////////////////////////////////
	// 管理
	////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// 初期化：マテリアルを読む。描画の前に一度呼ぶ
	/// </summary>
	public static void init()
	{
		// Each call replaces the previous sprite manager and resets every flag, the offset and the
		// clip rectangle.
		m_spriteManager = new ValteRioSpriteManager();
		m_spriteManager.init();
		resetState();
	}

	/// <summary>
	/// ポストレンダリング：溜めた分を描いてバッファを空にする（カメラのOnPostRenderから毎フレーム呼ぶ）
	/// </summary>
	public static void OnPostRender()
	{
		// Queued text is converted before the sprite manager renders, so it is drawn this frame
		// and after the sprites.
		sendBuffer();
		m_spriteManager.OnPostRender();
		m_spriteManager.reset();
		// Only the clip rectangle is reset per frame; depth, additive flags and m_drawOffset carry
		// over until changed.
		setDrawRect(float.MinValue, float.MaxValue, float.MinValue, float.MaxValue);
	}

	/// <summary>
	/// 溜めている文字をバッファへ送る（falseなら文字は溜めたまま）
	/// </summary>
	public static void sendBuffer(bool textDraw = true)
	{
		// With false the call has no effect, and text stays queued until a later flush.
		if (textDraw)
		{
			textBufferDraw();
		}
	}

	/// <summary>
	/// バッファ・マテリアル・状態を全て初期に戻す
	/// </summary>
	public static void resetManager()
	{
		// Queued text is discarded without being drawn.
		m_textBuffer.Clear();
		m_spriteManager.reset();
		m_spriteManager.allDeleteMaterial();
		resetState();
	}

	private static void resetState()
	{
		m_depthEnable = true;
		m_depthReverse = false;
		m_addEnable = false;
		m_drawOffset.set(0, 0, 0);
		setDrawRect(float.MinValue, float.MaxValue, float.MinValue, float.MaxValue);
	}

	public static void setDepthEnable(bool flag) { m_depthEnable = flag; }
	public static bool getDepthEnable() { return m_depthEnable; }
	public static void setDepthReverse(bool flag) { m_depthReverse = flag; }
	public static bool getDepthReverse() { return m_depthReverse; }
	public static void setAddEnable(bool flag) { m_addEnable = flag; }
	public static bool getAddEnable() { return m_addEnable; }

	/// <summary>
	/// 描画範囲の設定（左・右・上・下）
	/// </summary>
	public static void setDrawRect(float left, float right, float top, float bottom)
	{
		m_rectLeft = left;
		m_rectRight = right;
		m_rectTop = top;
		m_rectBottom = bottom;
	}

	////////////////////////////////////////////////////////////////////////
	// テクスチャ
	////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// アーカイブからテクスチャを読む
	/// </summary>
	public static void loadTexture(string name)
	{
		ValteRioTextureManager.load(name);
	}

	/// <summary>
	/// Resourcesからテクスチャを読む
	/// </summary>
	public static void loadTextureResouce(string name)
	{
		ValteRioTextureManager.loadResouce(name);
	}

	/// <summary>
	/// 削除したテクスチャのマテリアルを消す
	/// </summary>
	public static void delegateTextureMaterial(string name)
	{
		m_spriteManager.deleteMatrial(name);
	}

	////////////////////////////////////////////////////////////////////////
	// スプライト
	////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// 矩形(x1,y1)-(x2,y2)を行列で変換して描く。texが空ならテクスチャなし
	/// </summary>
	public static void drawSprite(string tex, float x1, float y1, float x2, float y2, float z = 0, Matrix44 m = null,
		float r = 1, float g = 1, float b = 1, float a = 1, float u1 = 0, float v1 = 0, float u2 = 1, float v2 = 1, bool flipX = false, bool flipY = false)
	{
		// A null matrix is treated as identity by transform.
		drawRect(getMaterial(tex), x1, y1, x2, y2, z, m, r, g, b, a, u1, v1, u2, v2, flipX, flipY);
	}

	/// <summary>
	/// 行列なし（単位行列）
	/// </summary>
	public static void drawSprite(string tex, float x1, float y1, float x2, float y2, float z, float r, float g, float b, float a,
		float u1 = 0, float v1 = 0, float u2 = 1, float v2 = 1, bool flipX = false, bool flipY = false)
	{
		drawRect(getMaterial(tex), x1, y1, x2, y2, z, null, r, g, b, a, u1, v1, u2, v2, flipX, flipY);
	}

	/// <summary>
	/// 色をColorで渡す
	/// </summary>
	public static void drawSprite(string tex, float x1, float y1, float x2, float y2, float z, Matrix44 m, Color color,
		float u1 = 0, float v1 = 0, float u2 = 1, float v2 = 1, bool flipX = false, bool flipY = false)
	{
		drawRect(getMaterial(tex), x1, y1, x2, y2, z, m, color.r, color.g, color.b, color.a, u1, v1, u2, v2, flipX, flipY);
	}

	/// <summary>
	/// マテリアルを直接使う（キャプチャ画像など）
	/// </summary>
	public static void drawSprite(Material material, float x1, float y1, float x2, float y2, float z, Matrix44 m,
		float r, float g, float b, float a, float u1, float v1, float u2, float v2)
	{
		drawRect(material, x1, y1, x2, y2, z, m, r, g, b, a, u1, v1, u2, v2, false, false);
	}

	/// <summary>
	/// Unityの行列で変換する
	/// </summary>
	public static void drawSprite(string tex, float x1, float y1, float x2, float y2, float z, Matrix4x4 m,
		float r, float g, float b, float a, float u1, float v1, float u2, float v2)
	{
		// Here Vector3 is Unity's type and MultiplyPoint applies Unity's matrix; this overload
		// offers no flip options.
		addQuad(getMaterial(tex), m.MultiplyPoint(new Vector3(x1, y1, z)), m.MultiplyPoint(new Vector3(x2, y1, z)),
			m.MultiplyPoint(new Vector3(x1, y2, z)), m.MultiplyPoint(new Vector3(x2, y2, z)), r, g, b, a, u1, v1, u2, v2, false, true);
	}

	/// <summary>
	/// 四隅（左上・右上・左下・右下の順）を指定して描く
	/// </summary>
	public static void drawSprite(string tex, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, Matrix4x4 m,
		float r, float g, float b, float a, float u1, float v1, float u2, float v2)
	{
		addQuad(getMaterial(tex), m.MultiplyPoint(p0), m.MultiplyPoint(p1), m.MultiplyPoint(p2), m.MultiplyPoint(p3),
			r, g, b, a, u1, v1, u2, v2, false, true);
	}

	public static void drawSprite(string tex, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, Matrix44 m,
		float r, float g, float b, float a, float u1, float v1, float u2, float v2)
	{
		// Each corner goes through the ValteRio row-vector transform, in the same corner order
		// that addQuad expects.
		addQuad(getMaterial(tex), transform(m, p0.x, p0.y, p0.z), transform(m, p1.x, p1.y, p1.z), transform(m, p2.x, p2.y, p2.z),
			transform(m, p3.x, p3.y, p3.z), r, g, b, a, u1, v1, u2, v2, false, true);
	}

	private static void drawRect(Material material, float x1, float y1, float x2, float y2, float z, Matrix44 m,
		float r, float g, float b, float a, float u1, float v1, float u2, float v2, bool flipX, bool flipY)
	{
		// Flipping swaps UV ends rather than vertices; with u1=0 and u2=1, flipX samples u=1 at
		// the left edge.
		if (flipX)
		{
			float t = u1; u1 = u2; u2 = t;
		}
		if (flipY)
		{
			float t = v1; v1 = v2; v2 = t;
		}
		// Corners are passed as top-left, top-right, bottom-left and bottom-right, the order
		// addQuad expects.
		addQuad(material, transform(m, x1, y1, z), transform(m, x2, y1, z), transform(m, x1, y2, z), transform(m, x2, y2, z),
			r, g, b, a, u1, v1, u2, v2, false, true);
	}

	/// <summary>
	/// 行列（行ベクトル、平行移動は最下行）で点を変換する。nullは単位行列
	/// </summary>
	private static Vector3 transform(Matrix44 m, float x, float y, float z)
	{
		// A null matrix means identity, so callers can leave the matrix out.
		if (m == null)
		{
			return new Vector3(x, y, z);
		}
		// Applies the ValteRio transform with w=1, then converts the result to Unity's Vector3.
		ValteRio.Math.Vector3 v = new ValteRio.Math.Vector3(x, y, z) * m;
		return new Vector3(v.x, v.y, v.z);
	}

	private static Material getMaterial(string tex)
	{
		// Null maps to the empty string; the material depends on the current flags, so any flag
		// change must come before the draw call.
		return m_spriteManager.getMaterial(tex ?? string.Empty, m_depthReverse, m_depthEnable, m_addEnable);
	}

	/// <summary>
	/// 四角形を一枚積む。p0:左上 p1:右上 p2:左下 p3:右下、UVは(u1,v1)が左上・(u2,v2)が右下（左上原点、Unity向けに上下を返す）。
	/// useOffsetならオフセットを足し、描画範囲で切り取る。flipはフォントの回転格納（UVの縦横入れ替え）
	/// </summary>
	private static void addQuad(Material material, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3,
		float r, float g, float b, float a, float u1, float v1, float u2, float v2, bool flip, bool useOffset)
	{
		if (useOffset)
		{
			// The offset is added after the matrix, so it shifts in screen space regardless of
			// rotation or scale.
			Vector3 off = new Vector3(m_drawOffset.x, m_drawOffset.y, m_drawOffset.z);
			p0 += off; p1 += off; p2 += off; p3 += off;
			if (!clipQuad(ref p0, ref p1, ref p2, ref p3, ref u1, ref v1, ref u2, ref v2, m_rectLeft, m_rectRight, m_rectTop, m_rectBottom))
			{
				return;
			}
		}
		// V becomes 1 - v because callers use a top-left UV origin; for example, v1 = 0 becomes 1.
		m_spriteManager.addVertex(p0.x, p0.y, p0.z, u1, 1.0f - v1, r, g, b, a);
		// flip swaps which UV corner p1 and p2 receive, which maps a glyph stored rotated in the
		// atlas.
		if (flip)
		{
			m_spriteManager.addVertex(p1.x, p1.y, p1.z, u1, 1.0f - v2, r, g, b, a);
			m_spriteManager.addVertex(p2.x, p2.y, p2.z, u2, 1.0f - v1, r, g, b, a);
		}
		else
		{
			m_spriteManager.addVertex(p1.x, p1.y, p1.z, u2, 1.0f - v1, r, g, b, a);
			m_spriteManager.addVertex(p2.x, p2.y, p2.z, u1, 1.0f - v2, r, g, b, a);
		}
		m_spriteManager.addVertex(p3.x, p3.y, p3.z, u2, 1.0f - v2, r, g, b, a);
		// Two triangles, (0,1,2) and (2,1,3), share the p1–p2 diagonal over the 4 vertices just
		// added.
		m_spriteManager.addIndexAndMaterial(material, 4, 0, 1, 2, 2, 1, 3);
	}

	/// <summary>
	/// 描画範囲で切り取る。範囲外ならfalse。軸に沿った四角形は辺とUVを詰め、回転したものは外接矩形で判定のみ
	/// </summary>
	private static bool clipQuad(ref Vector3 p0, ref Vector3 p1, ref Vector3 p2, ref Vector3 p3,
		ref float u1, ref float v1, ref float u2, ref float v2, float left, float right, float top, float bottom)
	{
		float minx = Math.Min(Math.Min(p0.x, p1.x), Math.Min(p2.x, p3.x));
		float maxx = Math.Max(Math.Max(p0.x, p1.x), Math.Max(p2.x, p3.x));
		float miny = Math.Min(Math.Min(p0.y, p1.y), Math.Min(p2.y, p3.y));
		float maxy = Math.Max(Math.Max(p0.y, p1.y), Math.Max(p2.y, p3.y));
		// A quad whose bounding box misses the rectangle is dropped entirely.
		if (maxx < left || minx > right || maxy < top || miny > bottom)
		{
			return false;
		}
		// A quad fully inside the rectangle is left unchanged, with no UV math.
		if (minx >= left && maxx <= right && miny >= top && maxy <= bottom)
		{
			return true;
		}
		// Only axis-aligned quads (horizontal top and bottom, vertical sides) can be trimmed;
		// rotated or skewed ones that cross an edge are kept whole.
		if (p0.y != p1.y || p2.y != p3.y || p0.x != p2.x || p1.x != p3.x)
		{
			return true;
		}
		float xa = p0.x, xb = p1.x, ya = p0.y, yb = p2.y;
		// Horizontal extent trims u, and vertical extent trims v.
		clipEdge(ref xa, ref xb, ref u1, ref u2, left, right);
		clipEdge(ref ya, ref yb, ref v1, ref v2, top, bottom);
		// Writing back shared edges keeps the four corners a rectangle.
		p0.x = p2.x = xa; p1.x = p3.x = xb;
		p0.y = p1.y = ya; p2.y = p3.y = yb;
		return true;
	}

	/// <summary>
	/// 一辺の両端とUVを範囲[lo,hi]へ詰める（UVは線形に補間）
	/// </summary>
	private static void clipEdge(ref float a, ref float b, ref float ua, ref float ub, float lo, float hi)
	{
		// A zero-length edge has no UV slope and would divide by zero, so it is left as is.
		if (a == b)
		{
			return;
		}
		float na = Math.Clamp(a, lo, hi);
		float nb = Math.Clamp(b, lo, hi);
		// UV change per unit of position; with a=0, b=100, ua=0, ub=1 and range [20,100], the
		// results are na=20, nua=0.2, nb=100, nub=1.
		float du = (ub - ua) / (b - a);
		float nua = ua + (na - a) * du;
		float nub = ua + (nb - a) * du;
		a = na; b = nb; ua = nua; ub = nub;
	}

	/// <summary>
	/// 深度クリア：範囲に透明な矩形を深度なしマテリアルで積む（オフセット・描画範囲は無視）
	/// </summary>
	public static void clearDepth(float x1, float y1, float x2, float y2, float z = 1000)
	{
		// useOffset is false, so the offset and clip rectangle are skipped; the colour and UVs are
		// all zero.
		addQuad(m_spriteManager.getMaterial(string.Empty, false, false, false), new Vector3(x1, y1, z), new Vector3(x2, y1, z),
			new Vector3(x1, y2, z), new Vector3(x2, y2, z), 0, 0, 0, 0, 0, 0, 0, 0, false, false);
	}

	/// <summary>
	/// 線：(x1,y1)-(x2,y2)を太さ_lineSizeの帯として積む
	/// </summary>
	public static void drawLine(float _x1, float _y1, float _x2, float _y2, float _z, float _lineSize = 1,
		float _colorR = 0, float _colorG = 0, float _colorB = 0, float _colorA = 1)
	{
		float dx = _x2 - _x1;
		float dy = _y2 - _y1;
		float len = MathF.Sqrt(dx * dx + dy * dy);
		// A zero-length line has no direction for a perpendicular, so nothing is drawn.
		if (len == 0)
		{
			return;
		}
		// Half-width normal (-dy, dx)/len; the line (0,0)-(10,0) with width 2 gives corners at y =
		// +1 and y = -1.
		float nx = -dy / len * _lineSize * 0.5f;
		float ny = dx / len * _lineSize * 0.5f;
		addQuad(getMaterial(string.Empty), new Vector3(_x1 + nx, _y1 + ny, _z), new Vector3(_x2 + nx, _y2 + ny, _z),
			new Vector3(_x1 - nx, _y1 - ny, _z), new Vector3(_x2 - nx, _y2 - ny, _z), _colorR, _colorG, _colorB, _colorA, 0, 0, 0, 0, false, true);
	}

	/// <summary>
	/// 扇形：半径1の円を真上から時計回りにangle度まで、行列で変換して積む（ゲージの深度マスク用）
	/// </summary>
	public static void drawCircle(string tex, Color color, Matrix44 m, float angle)
	{
		// One segment per 10 degrees, rounded up; 95 degrees gives 10 segments, and 0 draws
		// nothing.
		int div = (int)MathF.Ceiling(Math.Clamp(angle, 0, 360) / 10.0f);
		if (div <= 0)
		{
			return;
		}
		// The offset is added by hand because these vertices skip addQuad, so the clip rectangle
		// is not applied either.
		Vector3 off = new Vector3(m_drawOffset.x, m_drawOffset.y, m_drawOffset.z);
		Vector3 c = transform(m, 0, 0, 0) + off;
		// The centre becomes vertex 0 of the fan, with UV (0.5, 0.5).
		m_spriteManager.addVertex(c.x, c.y, c.z, 0.5f, 0.5f, color.r, color.g, color.b, color.a);
		int[] index = new int[div * 3];
		// Rim vertices run from i=0 to div inclusive, giving div+2 vertices with the centre.
		for (int i = 0; i <= div; i++)
		{
			float rad = Math.Clamp(angle, 0, 360) * i / div * (MathF.PI / 180.0f);
			float s = MathF.Sin(rad);
			float co = MathF.Cos(rad);
			// The point (sin, -cos) starts at (0,-1), the top in y-down layout, and moves toward
			// +x, which is clockwise on screen.
			Vector3 p = transform(m, s, -co, 0) + off;
			// Rim UVs map the unit circle onto the texture's inscribed circle; the top of the rim
			// gets v=1.
			m_spriteManager.addVertex(p.x, p.y, p.z, 0.5f + s * 0.5f, 0.5f + co * 0.5f, color.r, color.g, color.b, color.a);
			if (i < div)
			{
				index[i * 3] = 0;
				// Triangle i joins the centre with rim vertices i+1 and i+2.
				index[i * 3 + 1] = i + 1;
				index[i * 3 + 2] = i + 2;
			}
		}
		m_spriteManager.addIndexAndMaterial(getMaterial(tex), div + 2, index);
	}

	/// <summary>
	/// 円（深度マスク用）
	/// </summary>
	public static void drawTest(string tex, Color color, Matrix44 m)
	{
		drawCircle(tex, color, m, 360);
	}

	////////////////////////////////////////////////////////////////////////
	// 文字（サイズは TEXT_SIZE_BASE 基準、ValteRioStringData.size は倍率）
	////////////////////////////////////////////////////////////////////////

	private static ValteRioUnityFontObject font()
	{
		return ValteRioUnityFontObject.getInstance();
	}

	/// <summary>
	/// 文字列を描く（sx,syは文字サイズ、色の省略は白）
	/// </summary>
	public static void drawText(string str, float x, float y, float z, Color? color = null, float sx = TEXT_SIZE_BASE, float sy = TEXT_SIZE_BASE, TextAnchor anchor = TextAnchor.UpperLeft)
	{
		if (str == null)
		{
			return;
		}
		float w, h;
		// Size is divided by TEXT_SIZE_BASE, so 10 gives scale 1 and 20 gives scale 2; a null
		// colour becomes white.
		addText(font().createTextBuffer(str, x, y, z, color ?? Color.white, font().m_fontSize, sx / TEXT_SIZE_BASE, sy / TEXT_SIZE_BASE, out w, out h, anchor),
			m_rectLeft, m_rectRight, m_rectTop, m_rectBottom);
	}

	/// <summary>
	/// 文字列を描く（clipの外は切り取る）
	/// </summary>
	public static void drawText(string str, float x, float y, float z, Color color, float sx, float sy, TextAnchor anchor, Rect clip)
	{
		if (str == null)
		{
			return;
		}
		float w, h;
		// The clip Rect is shifted by the offset and intersected with the current rectangle; x=194
		// and width=322 with zero offset give 194 to 516.
		addText(font().createTextBuffer(str, x, y, z, color, font().m_fontSize, sx / TEXT_SIZE_BASE, sy / TEXT_SIZE_BASE, out w, out h, anchor),
			Math.Max(m_rectLeft, clip.x + m_drawOffset.x), Math.Min(m_rectRight, clip.x + clip.width + m_drawOffset.x),
			Math.Max(m_rectTop, clip.y + m_drawOffset.y), Math.Min(m_rectBottom, clip.y + clip.height + m_drawOffset.y));
	}

	/// <summary>
	/// 色・倍率の違う文字列を続けて描く
	/// </summary>
	public static void drawText(float x, float y, float z, TextAnchor anchor, params StringData[] data)
	{
		float w, h;
		addText(font().createTextBuffer(x, y, z, font().m_fontSize, out w, out h, anchor, data), m_rectLeft, m_rectRight, m_rectTop, m_rectBottom);
	}

	/// <summary>
	/// 先頭からnum文字だけ描く（文字送り）
	/// </summary>
	public static void drawText(int num, float x, float y, float z, TextAnchor anchor, params StringData[] data)
	{
		List<StringData> cut = new List<StringData>();
		foreach (StringData d in data)
		{
			// Null entries are skipped without using up any of the character count.
			if (d == null || d.str == null)
			{
				continue;
			}
			if (num <= 0)
			{
				break;
			}
			StringData c = new StringData();
			// Example: num=5 with "abc" and "defg" keeps "abc" and "de".
			c.str = d.str.Length > num ? d.str.Substring(0, num) : d.str;
			c.size = d.size;
			c.color = d.color;
			cut.Add(c);
			num -= c.str.Length;
		}
		drawText(x, y, z, anchor, cut.ToArray());
	}

	/// <summary>
	/// 文字列をその場でバッファへ積む（文字バッファを待たない）
	/// </summary>
	public static void drawOneText(string str, float x, float y, float z, Color color, float sx, float sy, TextAnchor anchor)
	{
		if (str == null)
		{
			return;
		}
		float w, h;
		TextBuffer buf = createTextBuffer(font().createTextBuffer(str, x, y, z, color, font().m_fontSize, sx / TEXT_SIZE_BASE, sy / TEXT_SIZE_BASE, out w, out h, anchor),
			m_rectLeft, m_rectRight, m_rectTop, m_rectBottom);
		// Uses the same state snapshot but flushes at once, so it lands among sprites in call
		// order, ahead of queued text.
		flushText(buf);
	}

	/// <summary>
	/// 矩形内で折り返す文字の配置を作って返す（毎フレーム作り直さないためのキャッシュ）
	/// </summary>
	public static List<FontSplite> cashTextInsideData(float x, float y, float z, TextAnchor anchor, Rect rect, params StringData[] data)
	{
		float w, h;
		// Builds the wrapped layout once; the returned glyph list can be passed to drawTextInside
		// on later frames.
		return font().createTextBufferInside(x, y, z, font().m_fontSize, out w, out h, rect, data);
	}

	/// <summary>
	/// cashTextInsideDataで作った配置を描く
	/// </summary>
	public static void drawTextInside(float x, float y, float z, TextAnchor anchor, Rect rect, List<FontSplite> list)
	{
		// The cached layout already holds positions, so only the list and the current clip
		// rectangle are queued.
		addText(list, m_rectLeft, m_rectRight, m_rectTop, m_rectBottom);
	}

	private static TextBuffer createTextBuffer(List<FontSplite> list, float l, float r, float t, float b)
	{
		TextBuffer buf = new TextBuffer();
		buf.list = list;
		buf.ox = m_drawOffset.x;
		buf.oy = m_drawOffset.y;
		buf.oz = m_drawOffset.z;
		buf.re = m_depthReverse;
		buf.depth = m_depthEnable;
		buf.add = m_addEnable;
		buf.l = l;
		buf.r = r;
		buf.t = t;
		buf.b = b;
		return buf;
	}

	private static void addText(List<FontSplite> list, float l, float r, float t, float b)
	{
		m_textBuffer.Add(createTextBuffer(list, l, r, t, b));
	}

	/// <summary>
	/// 溜めている文字をバッファへ積む
	/// </summary>
	public static void textBufferDraw()
	{
		foreach (TextBuffer buf in m_textBuffer)
		{
			flushText(buf);
		}
		// Cleared after the loop, so each queued text is drawn exactly once.
		m_textBuffer.Clear();
	}

	private static void flushText(TextBuffer buf)
	{
		foreach (FontSplite sp in buf.list)
		{
			// Glyph corners come from m_vertex plus the stored offset, in top-left, top-right,
			// bottom-left, bottom-right order.
			Vector3 p0 = new Vector3(sp.m_vertex.x1 + buf.ox, sp.m_vertex.y1 + buf.oy, sp.z + buf.oz);
			Vector3 p1 = new Vector3(sp.m_vertex.x2 + buf.ox, sp.m_vertex.y1 + buf.oy, sp.z + buf.oz);
			Vector3 p2 = new Vector3(sp.m_vertex.x1 + buf.ox, sp.m_vertex.y2 + buf.oy, sp.z + buf.oz);
			Vector3 p3 = new Vector3(sp.m_vertex.x2 + buf.ox, sp.m_vertex.y2 + buf.oy, sp.z + buf.oz);
			float u1 = sp.m_uv.x1, v1 = sp.m_uv.y1, u2 = sp.m_uv.x2, v2 = sp.m_uv.y2;
			// Clipping uses the rectangle stored when the text was queued, not the current one.
			if (!clipQuad(ref p0, ref p1, ref p2, ref p3, ref u1, ref v1, ref u2, ref v2, buf.l, buf.r, buf.t, buf.b))
			{
				continue;
			}
			// useOffset is false because the offset is already applied and clipping is already
			// done.
			addQuad(m_spriteManager.getTextMaterial(sp.textureName, buf.re, buf.depth, buf.add), p0, p1, p2, p3,
				sp.color.r, sp.color.g, sp.color.b, sp.color.a, u1, v1, u2, v2, sp.flip, false);
		}
	}

	/// <summary>
	/// 文字列の幅（sizeは文字サイズ、改行があれば一番長い行）
	/// </summary>
	public static float getStringWidth(string str, float size)
	{
		if (str == null)
		{
			return 0;
		}
		// The size is converted to a scale the same way drawText does, so widths match the drawn
		// text.
		return font().stringWidth(str, font().m_fontSize, size / TEXT_SIZE_BASE);
	}

	/// <summary>
	/// 幅widthに収まる文字サイズ（収まるならsizeのまま、はみ出すなら幅に比例して縮める）
	/// </summary>
	public static float getStringSafeSize_Width(string str, float size = TEXT_SIZE_BASE, float width = 720)
	{
		float w = getStringWidth(str, size);
		if (w <= width)
		{
			return size;
		}
		// Width is taken to scale linearly with size; width 1000 at size 10 with a limit of 720
		// gives 7.2.
		return size * width / w;
	}

	/// <summary>
	/// 文字列の高さ（行数×行の高さ）
	/// </summary>
	public static float getStringHeight(string str, float size)
	{
		float w, h;
		// An unbounded rectangle prevents wrapping, so only explicit line breaks add lines.
		font().getTextBufferInsideWidth_Height(str ?? string.Empty, 0, 0, 0, font().m_fontSize, size / TEXT_SIZE_BASE, size / TEXT_SIZE_BASE,
			out w, out h, new Rect(0, 0, float.MaxValue, float.MaxValue));
		return h;
	}

	/// <summary>
	/// 矩形内で折り返した文字列の高さ
	/// </summary>
	public static float getStringHeight(float x, float y, Rect rect, params StringData[] data)
	{
		float w, h;
		font().getTextBufferInsideWidth_Height(x, y, 0, font().m_fontSize, out w, out h, rect, data);
		return h;
	}
}
