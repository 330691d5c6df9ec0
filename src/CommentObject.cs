/*
 * Holds one board comment: the author's FriendInfo, a thumbnail of their leader unit, the time and
 * the text. Call setPos and then updete so the thumbnail follows the comment's position. draw
 * writes each string twice, with a black shadow first and white on top.
 */
using UnityEngine;

/// <summary>
/// 掲示板のコメント一件(CommentList2)：書いた人のプロフィール、日時、本文
/// </summary>
class CommentObject
{
	//書いた人
	public FriendInfo m_friendData = new FriendInfo();

	//プロフィール画像
	public ThumbnailObject m_thumbnailObj = new ThumbnailObject();

	public string m_time = string.Empty;	//日時
	public string m_text = string.Empty;	//本文

	public Vector2 m_pos = new Vector2();

	/// <summary>
	/// コメント作成
	/// </summary>
	public static CommentObject createObject(FriendInfo friendata, string time, string text)
	{
		CommentObject back = new CommentObject();
		back.m_friendData = friendata;
		back.m_time = time;
		back.m_text = text;
		// With a user_id of 0, the default empty ThumbnailObject is kept instead of loading an
		// image.
		if (friendata.user_id != 0)
			back.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(friendata.leader_id, false), false, 0);
		return back;
	}

	public void setPos(Vector2 pos)
	{
		m_pos = pos;
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void updete()
	{
		// The thumbnail sits 18 to the right of and 5 below the comment's origin, so this must run
		// after every setPos.
		m_thumbnailObj.m_pos = new Vector2(m_pos.x + 18f, m_pos.y + 5f);
	}

	/// <summary>
	/// 描画(影付きの文字)
	/// </summary>
	public void draw()
	{
		m_thumbnailObj.draw();

		// The same measured width is used for the shadow pass and the main pass of the name so
		// that the two line up.
		float width = ValteRio2DManager.getStringSafeSize_Width(m_friendData.name, 12, 385);
		// Each shadow is drawn 2 right and 2 down of the white text, and is drawn first so the
		// white text covers it.
		ValteRio2DManager.drawText(m_friendData.name, m_pos.x + 112, m_pos.y + 14, 0.0f, new Color(0, 0, 0), width, 12, TextAnchor.UpperLeft);
		ValteRio2DManager.drawText(m_friendData.name, m_pos.x + 110, m_pos.y + 12, 0.0f, new Color(1, 1, 1), width, 12, TextAnchor.UpperLeft);

		ValteRio2DManager.drawText(m_time, m_pos.x + 492, m_pos.y + 14, 0.0f, new Color(0, 0, 0), 10, 10, TextAnchor.UpperRight);
		ValteRio2DManager.drawText(m_time, m_pos.x + 490, m_pos.y + 12, 0.0f, new Color(1, 1, 1), 10, 10, TextAnchor.UpperRight);

		ValteRio2DManager.drawText(m_text, m_pos.x + 112, m_pos.y + 52, 0.0f, new Color(0, 0, 0), 12, 12, TextAnchor.UpperLeft);
		ValteRio2DManager.drawText(m_text, m_pos.x + 110, m_pos.y + 50, 0.0f, new Color(1, 1, 1), 12, 12, TextAnchor.UpperLeft);
	}
}
