/*
 * Draws a vertical carousel of quest images that scrolls so a chosen image lands on the focus row.
 * Five reference sprites are not drawn themselves; they are keyframes whose y, x, scale and red
 * channel give each image its look by linear interpolation from its scrolled y. setIndex sets a
 * target offset and a per-frame speed, main steps the offset toward it, and draw sorts and paints
 * the images.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestImageList {

	// スクロール
	private float target_offset = 0;
	/// <summary>
	/// Current scroll offset added to every image's y; main moves it toward target_offset.
	/// </summary>
	private float m_offset = 0;
	/// <summary>
	/// Number of frames a scroll started by setIndex takes to reach its target.
	/// </summary>
	private const float TIME = 30;
	
	//描画系
	public ValteRio_Object QuestImage = new ValteRio_Object(
	new ValteRio.Math.Vector3( -500, 0, 0 ),//pos
	new ValteRio.Math.Vector3( 1, 1, 1 ),   //scale
	0                                   //角度
	);

	/// <summary>
	/// Overlay animation drawn after all images, so it sits on top of them.
	/// </summary>
	public ValteRio_AnimeObject qi_image = new ValteRio_AnimeObject(
	new ValteRio.Math.Vector3( 0, 70, 0 ),  //pos
	new ValteRio.Math.Vector3( 1, 1, 1 ),   //scale
	0,                                  //角度
	"menu/data/anim/quest3.bytes",					  //ファイル
	new Color(1.0f, 1.0f, 1.0f, 1.0f),  //表示色
	7,                                  //アニメーション内のページ数
	1,                                  //アニメーション速度
	true                                //表示フラグ
	);

	private List<ImageData> images = new List<ImageData>();
	public float speed = 1;

	private class ImageData {
		public float y;
		public string path;
		public ImageData(string p,float pos) {
			y = pos;
			path = p;
		}
	}

	//flash準拠
	public ValteRio_Sprite qi_UpperUpperImage = new ValteRio_Sprite(
new ValteRio.Math.Vector3( 330, 30, 0 ),//pos
new ValteRio.Math.Vector3( 0.4f, 0.4f, 1 ),				//scale
0, // 角度
"tex/quest/quest2_04.png", 		// パス
349, 336,  // width height
new Color(0.0784313753f, 0.0784313753f, 0.0784313753f, 1.0f), // 色
new Vector2(174.5f, 168), //基準等
new Vector2(0, 0),//切り取り
new Vector2(1, 1),//倍率
true
);

	/// <summary>
	/// The five reference sprites sit at y 30, 110, 260, 430 and 530 and must keep that
	/// top-to-bottom order for drawImage's segment search.
	/// </summary>
	public ValteRio_Sprite qi_LowerLowerImage = new ValteRio_Sprite(
new ValteRio.Math.Vector3( 165, 530, 0 ),//pos
new ValteRio.Math.Vector3( 0.4f, 0.4f, 1 ),				//scale
0, // 角度
"tex/quest/quest2_04.png", 		// パス
349, 336,  // width height
new Color(0.0784313753f, 0.0784313753f, 0.0784313753f, 1.0f), // 色
new Vector2(174.5f, 168), //基準等
new Vector2(0, 0),//切り取り
new Vector2(1, 1),//倍率
true
);

	public ValteRio_Sprite qi_LowerImage = new ValteRio_Sprite(
new ValteRio.Math.Vector3( 160, 430, 0 ),//pos
new ValteRio.Math.Vector3( 0.5f, 0.5f, 1 ),				//scale
0, // 角度
"tex/quest/quest2_04.png", 		// パス
349, 336,  // width height
new Color(0.1176471f, 0.1176471f, 0.1176471f, 1.0f), // 色
new Vector2(174.5f, 168), //基準等
new Vector2(0, 0),//切り取り
new Vector2(1, 1),//倍率
true
);

	public ValteRio_Sprite qi_UpperImage = new ValteRio_Sprite(
new ValteRio.Math.Vector3( 260, 110, 0 ),//pos
new ValteRio.Math.Vector3( 0.5f, 0.5f, 1 ),				//scale
0, // 角度
"tex/quest/quest2_04.png", 		// パス
349, 336,  // width height
new Color(0.1176471f, 0.1176471f, 0.1176471f, 1.0f), // 色
new Vector2(174.5f, 168), //基準等
new Vector2(0, 0),//切り取り
new Vector2(1, 1),//倍率
true
);

	/// <summary>
	/// Focus keyframe: full size and white at y 260, which is where setIndex brings the chosen
	/// image; drawImage also takes every image's pivot, size and UV from it.
	/// </summary>
	public ValteRio_Sprite qi_TopImage = new ValteRio_Sprite(
new ValteRio.Math.Vector3( 100, 260, 0 ),//pos
new ValteRio.Math.Vector3( 1, 1, 1 ),				//scale
0, // 角度
"tex/quest/quest2_01.png", 		// パス
349, 336,  // width height
new Color(1.0f, 1.0f, 1.0f, 1.0f), // 色
new Vector2(174.5f, 168), //基準等
new Vector2(0, 0),//切り取り
new Vector2(1, 1),//倍率
true
);

	/// <summary>
	/// Last index given to setIndex; a repeat of it is ignored.
	/// </summary>
	private int target_index = -1;
	
	/// <summary>
	/// Screen position of the whole carousel, copied to QuestImage in main and added to each
	/// image's translation in drawImage.
	/// </summary>
	public ValteRio.Math.Vector3 pos = new ValteRio.Math.Vector3(-500,0,0);
	
	public void init()
	{
		qi_image.root = QuestImage;
		qi_UpperUpperImage.root = QuestImage;
		qi_LowerLowerImage.root = QuestImage;
		qi_LowerImage.root = QuestImage;
		qi_UpperImage.root = QuestImage;
		qi_TopImage.root = QuestImage;
	}
	
	/// <summary>
	/// Each frame the offset moves by speed toward target_offset, with the move clamped against the
	/// target; isScroll stays true until the two are equal.
	/// </summary>
	public void main(ValteRioInput input)
	{
		QuestImage.pos.x = pos.x;
		QuestImage.pos.y = pos.y;
		qi_image.main();
		
		if (m_offset != target_offset) {
			if (speed > 0) {
				m_offset = ValteRio.Math.Common.CLAMP(target_offset,m_offset,m_offset+speed);
			} else {
				m_offset = ValteRio.Math.Common.CLAMP(m_offset,target_offset,m_offset+speed);
			}
		}
		
	}
	
	public void draw()
	{
		//まずセプレートしてソート
		List<ImageData> la = new List<ImageData>(images);
		//中心から遠いものから描画する（zバッファがないため）
		la.Sort(delegate(ImageData d1, ImageData d2){ 
				// Distance of the image's scrolled y from the focus row; farther images sort
				// first, so nearer ones paint over them.
				float d_1 = ValteRio.Math.Common.ABS((d1.y + m_offset) - qi_TopImage.pos.y);
				float d_2 = ValteRio.Math.Common.ABS((d2.y + m_offset) - qi_TopImage.pos.y);
				if (d_1 == d_2)
					return 0;
				return (d_2 > d_1) ? 1 : -1;
			 } );
		  
		for (int i = 0; i < la.Count; i++) {
			drawImage(la[i],m_offset);
		}

		qi_image.draw();
	}
	
	/// <summary>
	/// Ignores ids out of range or equal to the current target. For id 2 the image y is -40, so
	/// target_offset is 300, and from offset 0 speed is 10 a frame for 30 frames.
	/// </summary>
	public void setIndex(int id)
	{
		if (images.Count <= id || id < 0 ||	target_index == id) return;
		  
		target_offset = 260 - images[id].y;
		speed = (target_offset - m_offset) / TIME;
		target_index = id;
	}
	
	/// <summary>
	/// Jumps straight to the target with no scroll animation.
	/// </summary>
	public void setIndexUpdateAll()
	{
		m_offset = target_offset;
	}
	
	private void drawImage(ImageData d,float offset)
	{
		//まずはフィールドに乗るかどうかスクリーンに乗るか
		if(d.y + offset > 580 ) return;
		// Images whose scrolled y is outside -100 to 580 are not drawn.
		if(d.y + offset < -100 ) return;
		
		float color = 0;
		float trans = 0;
		float scale = 0;

		// Above the top keyframe or below the bottom one the end values are used unchanged. In
		// between, the two keyframes around y are blended: at y 185, between y 110 and y 260, t is
		// 0.5, giving x 180, scale 0.75 and gray about 0.56.
		if (qi_UpperUpperImage.pos.y >= d.y + offset ) {
			color = qi_UpperUpperImage.color.r;
			trans = qi_UpperUpperImage.pos.x;
			scale = qi_UpperUpperImage.scale.x;
		} else if (qi_UpperImage.pos.y >= d.y + offset ) {
			color = getColorPoint(d.y + offset,qi_UpperUpperImage,qi_UpperImage);
			trans = getTransPoint(d.y + offset,qi_UpperUpperImage,qi_UpperImage);
			scale = getScalePoint(d.y + offset,qi_UpperUpperImage,qi_UpperImage);
		} else if (qi_TopImage.pos.y >= d.y + offset ) {
			color = getColorPoint(d.y + offset,qi_UpperImage,qi_TopImage);
			trans = getTransPoint(d.y + offset,qi_UpperImage,qi_TopImage);
			scale = getScalePoint(d.y + offset,qi_UpperImage,qi_TopImage);
		} else if (qi_LowerImage.pos.y >= d.y + offset ) {
			color = getColorPoint(d.y + offset,qi_TopImage,qi_LowerImage);
			trans = getTransPoint(d.y + offset,qi_TopImage,qi_LowerImage);
			scale = getScalePoint(d.y + offset,qi_TopImage,qi_LowerImage);
		} else if (qi_LowerLowerImage.pos.y >= d.y + offset ) {
			color = getColorPoint(d.y + offset,qi_LowerImage,qi_LowerLowerImage);
			trans = getTransPoint(d.y + offset,qi_LowerImage,qi_LowerLowerImage);
			scale = getScalePoint(d.y + offset,qi_LowerImage,qi_LowerLowerImage);
		} else {
			color = qi_LowerLowerImage.color.r;
			trans = qi_LowerLowerImage.pos.x;
			scale = qi_LowerLowerImage.scale.x;
		}

		ValteRio2DManager.drawSprite( d.path,
			- qi_TopImage.point.x,- qi_TopImage.point.y,
			qi_TopImage.width -qi_TopImage.point.x,qi_TopImage.height -qi_TopImage.point.y,
			0,
			ValteRio.Math.Matrix44.createScale(scale,scale,1)*
			ValteRio.Math.Matrix44.createTranslate(pos.x + trans, pos.y + d.y + offset, 0),
			new Color(color,color,color,1),
			qi_TopImage.uv1.x, qi_TopImage.uv1.y,
			qi_TopImage.uv2.x, qi_TopImage.uv2.y,
			false,false
		);
	}

	public bool isScroll()
	{
		return target_offset != m_offset;
	}
	
	private float getScalePoint(float y,ValteRio_Sprite s1,ValteRio_Sprite s2)
	{
		float dy = y - s1.pos.y;
		float dd = s2.pos.y - s1.pos.y;
		// Returns the start value when y sits exactly on s1; dd is never zero because the keyframe
		// ys differ.
		dy = (dy == 0 ? 0 : dy/dd);
		return s1.scale.x + (s2.scale.x - s1.scale.x) * dy;
	}

	private float getTransPoint(float y,ValteRio_Sprite s1,ValteRio_Sprite s2)
	{
		float dy = y - s1.pos.y;
		float dd = s2.pos.y - s1.pos.y;
		dy = (dy == 0 ? 0 : dy/dd);
		return s1.pos.x + (s2.pos.x - s1.pos.x) * dy;
	}
	
	private float getColorPoint(float y,ValteRio_Sprite s1,ValteRio_Sprite s2)
	{
		float dy = y - s1.pos.y;
		float dd = s2.pos.y - s1.pos.y;
		dy = (dy == 0 ? 0 : dy/dd);
		return s1.color.r + (s2.color.r - s1.color.r) * dy;
	}
	
	/// <summary>
	/// Image i gets y 260 − 150·i, so the first starts on the focus row. Its file number is the id
	/// divided by 1000 with two digits: 2005 gives quest2_02.png.
	/// </summary>
	public static QuestImageList createObject(params int[] ids)
	{
		QuestImageList q = new QuestImageList();

		for (int i = 0; i < ids.Length; i++) {
			q.images.Add(new ImageData(GameResourcesRoot.TEXTURE_PATH + "quest/quest2_" + string.Format("{0:00}",(ids[i]/1000)) + ".png",i*-150 + q.qi_TopImage.pos.y));
		}

		q.init();
		
		return q;
	}

}
