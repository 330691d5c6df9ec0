using UnityEngine;
using ValteRio;
using ValteRio.Math;

//			ウィンドウの動かせるものの一部部全部を担当する

public class ValteRioWindowObjectBase
{
	/// <summary>
	/// Set by ValteRioWindowFrame.addObject to the frame that holds this object.
	/// </summary>
	public ValteRioWindowFrame	m_fream;
	public int				m_priority;				// 表示優先順位
	public string 			m_name = string.Empty;
	public ValteRio.Math.Vector3 m_pos = new ValteRio.Math.Vector3();
	public ValteRio.Math.Vector3 m_scale = new ValteRio.Math.Vector3(1.0F, 1.0F, 1.0F);
	public ValteRio.Math.Vector3 m_dir = new ValteRio.Math.Vector3();
	public Color			m_color = Color.gray;
	public bool             isDraw = true;

	// draw  メソッド 描画処理
	// touchMain 現在の入力でのタッチ処理　もどり値は ０で処理は続く
	// update メソッド アニメーションとの同期　アニメーション時での処理

	// 処理メソッド
	virtual public void draw(ValteRio.Math.Vector3 scroll) {	}
	/// <summary>
	/// Returning 1 from main stops the frame from calling main on the objects after this one in the
	/// same frame.
	/// </summary>
	virtual public int  main(){	return 0;	}
	/// <summary>
	/// Returning 1 from touchMain takes the touch: the frame stops passing it on and main returns 1
	/// at once, so it neither scrolls nor runs sub-frames.
	/// </summary>
	virtual public int	touchMain(ValteRioInput input){	return 0;	}

	virtual public int getPriority()
	{
		return m_priority;
	}

	/// <summary>
	/// Copies position, scale, rotation and color from the animation each time it is called;
	/// anything set by hand in between is overwritten.
	/// </summary>
	public void update(ValteRioAnimetionObject anim)
	{
		m_pos = anim.getValteRioVector3(ValteRioAnimetionObject.POS);
		m_scale = anim.getValteRioVector3(ValteRioAnimetionObject.SCALE);
		m_dir = anim.getValteRioVector3(ValteRioAnimetionObject.ROT);
		m_color = anim.getColor();
	}

	public ValteRioAnimetionObject createAnimetion()
	{
		return null;
	}

}
