/*
 * Implements an on-screen button as a rectangle placed from Pos by its base point. isTouchUp
 * follows the touch state each frame, switching the sprite animation between pressed and released
 * sequences and reporting a press that both starts and ends inside the rectangle. draw renders an
 * optional texture quad, the sprite animation and a text label laid out in the same rectangle.
 */
using UnityEngine;
using Matrix44 = ValteRio.Math.Matrix44;

/// <summary>
/// タッチボタン：矩形の当たり判定と、押した/離したの判定、見た目（スプライトアニメかテクスチャ）と文字
/// </summary>
public class ValteRioTouchButton
{
	/// <summary>
	/// Normal：押したまま指が動く（ValteRioInput.isTouchOnが切れる）と押下を取り消す。Solid：取り消さない
	/// </summary>
	public enum Type
	{
		Normal,
		Solid,
	}

	public delegate void Callback();

	////////////////////////////////////////////////////////////////////////
	// 位置と大きさ：判定範囲は Pos から (Width*base_x, Height*base_y) 戻った所を左上とする
	////////////////////////////////////////////////////////////////////////
	public Vector3		Pos = new Vector3(0, 0, 0);
	public float		Width = 0;
	public float		Height = 0;
	public float		base_x = 0.5f;						// 基準点（0:左端 0.5:中央 1:右端）
	public float		base_y = 0.5f;						// 基準点（0:上端 0.5:中央 1:下端）
	public Matrix44		m_mat = null;						// テクスチャ面の描画行列（nullは単位行列）

	////////////////////////////////////////////////////////////////////////
	// 動作
	////////////////////////////////////////////////////////////////////////
	public bool			m_active = true;					// falseなら反応しない
	public Type			m_type = Type.Normal;
	public int			m_touchSe = 0;						// 押した時のSE番号（0以下は鳴らさない）
	public Callback		m_callback = null;					// 呼び出し側が isTouchUp の後で呼ぶ

	////////////////////////////////////////////////////////////////////////
	// 見た目
	////////////////////////////////////////////////////////////////////////
	public SpriteAnimeObject	m_object = null;			// スプライトアニメ
	public bool			isSpriteAnime = false;				// スプライトアニメで描くか
	public short		noTouchIndex = 0;					// 離している時のシーケンス
	public short		onTouchIndex = 0;					// 押している時のシーケンス
	public bool			EnableTexture = false;				// テクスチャ面（TextureName、ImageColor）を描くか
	public string		TextureName = string.Empty;
	public Color		ImageColor = Color.white;
	public bool			EnableText = true;					// 文字を描くか
	public string		Text = string.Empty;
	public Color		TextColor = Color.white;
	public TextAnchor	m_anchor = TextAnchor.MiddleCenter;	// 判定範囲のどこへ文字を置くか
	public ValteRio.Math.Vector2 m_textScale = new ValteRio.Math.Vector2(1, 1);	// 文字の倍率（1で文字サイズ10）
	public bool			isTextClamp = false;				// 幅に収まるよう文字を縮める
	public bool			isTextClamp2 = false;				// 判定範囲の外の文字を切り取る

	private bool		m_isHit = false;					// 範囲内で押され、まだ離していない

	/// <summary>
	/// スプライトアニメを見た目にする。x,yは判定範囲の基準点（base_x,base_y：0ならPosが左上、アニメはPosに置く）。
	/// 大きさ（Width,Height）がまだ無ければ、今のコマの絵がPosから届く右端・下端までを大きさにする
	/// </summary>
	public void setSpriteAnime(SpriteAnimeObject obj, float x = 0, float y = 0, bool enableTexture = false, bool enableText = true)
	{
		m_object = obj;
		isSpriteAnime = true;
		base_x = x;
		base_y = y;
		EnableTexture = enableTexture;
		EnableText = enableText;
		// Size is measured only when both are still zero, from each sprite of the current sequence
		// frame; sprites with rect index -1 are skipped.
		if (Width == 0 && Height == 0 && obj != null && obj.m_player != null)
		{
			foreach (SpriteAnimetion.OSpriteInfo sprt in obj.m_player.getSeqInfoNow())
			{
				if (sprt.m_rectIdx == -1)
				{
					continue;
				}
				SpriteAnimetion.ORectInfo rect = obj.m_player.m_anim.getRect(sprt.m_rectIdx);
				// One sprite's right edge is its x position plus its rectangle width minus origin
				// x, times its x scale; the largest over all sprites becomes Width.
				Width = Mathf.Max(Width, sprt.m_posX + (rect.m_right - rect.m_left - sprt.m_orgX) * sprt.m_scaleX);
				Height = Mathf.Max(Height, sprt.m_posY + (rect.m_bottom - rect.m_top - sprt.m_orgY) * sprt.m_scaleY);
			}
		}
	}

	/// <summary>
	/// For Pos.x 100, Width 40 and base_x 0.5, left is 80 and the range runs to 120.
	/// </summary>
	private float left() { return Pos.x - Width * base_x; }
	private float top() { return Pos.y - Height * base_y; }

	/// <summary>
	/// 点が判定範囲内か
	/// </summary>
	public bool isTouch(float x, float y)
	{
		// Edges are inclusive.
		return x >= left() && x <= left() + Width && y >= top() && y <= top() + Height;
	}

	public bool isTouch(Vector2 pos)
	{
		return isTouch(pos.x, pos.y);
	}

	/// <summary>
	/// 範囲内で押して範囲内で離した時にtrue（SEを鳴らす）。押している間は onTouchIndex のシーケンスにする
	/// </summary>
	public bool isTouchUp(ValteRioInput input)
	{
		if (!m_active)
		{
			setHit(false);
			return false;
		}
		Vector2 pos = input.getTouchPos();
		switch (input.getState(0))
		{
		case ValteRioInput.InputTouchState.INPUT_STATE_TOUCH:
			// A new touch arms the button only when it lands inside.
			setHit(isTouch(pos));
			break;
		case ValteRioInput.InputTouchState.INPUT_STATE_MOVE:
			// Leaving the rectangle always cancels; Normal buttons also cancel when isTouchOn
			// reports false.
			if (m_isHit && (!isTouch(pos) || (m_type == Type.Normal && !input.isTouchOn())))
			{
				setHit(false);
			}
			break;
		case ValteRioInput.InputTouchState.INPUT_STATE_UP:
			// Only a button armed at the touch start can fire, so a finger sliding in from outside
			// and lifting does not count.
			if (m_isHit)
			{
				setHit(false);
				if (isTouch(pos))
				{
					if (m_touchSe > 0)
					{
						ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(m_touchSe), 0);
					}
					return true;
				}
			}
			break;
		default:
			// Any other state disarms the button.
			setHit(false);
			break;
		}
		return false;
	}

	private void setHit(bool hit)
	{
		// Sequences change only on a transition, not every frame.
		if (hit == m_isHit)
		{
			return;
		}
		m_isHit = hit;
		if (isSpriteAnime && m_object != null)
		{
			m_object.ChangeSeq(hit ? onTouchIndex : noTouchIndex);
		}
	}

	/// <summary>
	/// 描画：テクスチャ面、スプライトアニメ（Posに置いて1フレーム進める）、文字の順
	/// </summary>
	public void draw()
	{
		if (EnableTexture)
		{
			ValteRio2DManager.drawSprite(TextureName, left(), top(), left() + Width, top() + Height, Pos.z, m_mat,
				ImageColor.r, ImageColor.g, ImageColor.b, ImageColor.a);
		}
		if (isSpriteAnime && m_object != null)
		{
			m_object.m_pos.Set(Pos.x, Pos.y, Pos.z);
			// Each draw call steps the animation one frame.
			m_object.Update();
			m_object.Draw();
		}
		if (EnableText && !string.IsNullOrEmpty(Text))
		{
			float sx = ValteRio2DManager.TEXT_SIZE_BASE * m_textScale.x;
			float sy = ValteRio2DManager.TEXT_SIZE_BASE * m_textScale.y;
			if (isTextClamp)
			{
				// Shrinks the width size to fit Width and scales the height by the same ratio to
				// keep the text's proportions.
				float s = ValteRio2DManager.getStringSafeSize_Width(Text, sx, Width);
				sy *= s / sx;
				sx = s;
			}
			// TextAnchor runs UpperLeft to LowerRight in rows of three, so the remainder picks
			// left, center or right and the quotient top, middle or bottom; MiddleCenter (4) gives
			// 1 and 1, the rectangle's center.
			int ax = (int)m_anchor % 3;
			int ay = (int)m_anchor / 3;
			float x = left() + Width * 0.5f * ax;
			float y = top() + Height * 0.5f * ay;
			if (isTextClamp2)
			{
				// Text sits 1 nearer than Pos.z; the rect limits drawing to the button area.
				ValteRio2DManager.drawText(Text, x, y, Pos.z - 1, TextColor, sx, sy, m_anchor, new Rect(left(), top(), Width, Height));
			}
			else
			{
				ValteRio2DManager.drawText(Text, x, y, Pos.z - 1, TextColor, sx, sy, m_anchor);
			}
		}
	}
}
