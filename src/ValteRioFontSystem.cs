/*
 * Holds the plain data types for text drawing: a FontSplite record of one glyph quad's screen
 * rectangle, depth, RGBA colour and texture rectangle, a ValteRioStringData record of a string
 * with its scaled size and colour, and the anchor positions for placing text.
 */
using UnityEngine;

/// <summary>
/// IResフォント系のクラス定義群
/// </summary>
public class ValteRioFontSystem
{
	/// <summary>
	/// Global multiplier applied to every scale passed to ValteRioStringData.createObject; a change
	/// only affects strings created afterwards.
	/// </summary>
	public static float font_par = 1;                                               // フォントサイズ任意調整

	/// <summary>
	///  フォント座標計算に使うクラス
	/// </summary>
	public class FontSplite
    {
        public float x1;                                                            // スクリーン座標
        public float y1;
        public float x2;
        public float y2;
        public float r;                                                             // カラー
        public float g;
        public float b;
        public float a;
        public float u1;                                                            // テクスチャ座標
        public float v1;
        public float u2;
        public float v2;
        public float z;                                                             // 深度

        /// <summary>
        /// Arguments arrive as position, depth, colour, texture rectangle; z is the fifth argument
        /// although its field is declared last, so callers must follow this order rather than the
        /// field order.
        /// </summary>
        public void set(float x, float y, float x2, float y2, float z, 
										float r, float g, float b, float a,
										float u1, float v1, float u2, float v2)
		{
			this.x1			= x;
			this.y1			= y;
			this.x2			= x2;
			this.y2			= y2;
			this.r			= r;
			this.g			= g;
			this.b			= b;
			this.a			= a;
			this.u1			= u1;
			this.u2			= u2;
			this.v1			= v1;
			this.v2			= v2;
			this.z			= z;
		}

		/// <summary>
		///  フォント座標情報インスタンスを生成する
		/// </summary>
        public static FontSplite createObject(float x, float y, float x2, float y2, float z,
											  float r, float g, float b, float a,
											  float u1, float v1, float u2, float v2)
		{
			// Each call returns a new instance; nothing is pooled or shared.
			FontSplite s = new FontSplite();
			s.set(x, y, x2, y2, z, r, g, b, a, u1, v1, u2, v2);
			return s;
		}
    }

	/// <summary>
	///  フォント文字列管理クラス
	/// </summary>
    public class ValteRioStringData
    {
        public string str = string.Empty;
        public float size = 1.0f;
        public Color color = Color.white;

		/// <summary>
		///  表示文字列インスタンスを生成する
		/// </summary>
        public static ValteRioStringData createObject(string s, float scale, Color c)
        {
            ValteRioStringData data = new ValteRioStringData();
			// size therefore holds the already multiplied value: with font_par 1.5, a scale of 2
			// is stored as 3.
			scale *= font_par;
            data.str = s;
            data.size = scale;
            data.color = c;
            return data;
        }
    }

	/// <summary>
	///  テキストアンカー情報
	/// </summary>
	public enum ValteRioTextAnchor
	{
		/// <summary>
		/// Nine anchors combining a vertical position (Lower, Middle, Upper) with a horizontal one
		/// (Center, Left, Right).
		/// </summary>
		LowerCenter,
		LowerLeft,
		LowerRight,
		MiddleCenter,
		MiddleLeft,
		MiddleRight,
		UpperCenter,
		UpperLeft,
		UpperRight,
	}

}
