/*
 * Wraps a ValteRioTouchButton. The constructor copies position, size, pivot, SE, text flag, color
 * and image path into the button. It then loads a sprite animation, shows its untouched sequence
 * at the position and attaches it. Touch tests and drawing are passed straight to the button.
 */
using System;
using ValteRio;
using ValteRio.Math;

//	ボタンオブジェクト
public class ValteRio_Button : ValteRio_Object
{
	//	ボタンオブジェクト
	public ValteRioTouchButton m_button = new ValteRioTouchButton();

	//	コンストラクタ
	public ValteRio_Button(Vector3 _pos, Vector3 _scale, float _dir,UnityEngine.Vector2 _size, UnityEngine.Vector2 _point, int _seNumber, String _anime, int _noTouchIndex,int _onTouchIndex,bool tex, UnityEngine.Color texColor,String imagePath)
		: base(_pos, _scale, _dir)
	{
		this.m_button.Pos = Common.ValteRioToUnityVal( _pos);
		this.m_button.EnableText = tex;
		// Texture drawing is switched off here whatever imagePath holds.
		this.m_button.EnableTexture = false;
		this.m_button.ImageColor = texColor;
		this.m_button.TextureName = imagePath;
		
		//	データを登録
		m_button.m_touchSe = _seNumber;
		m_button.base_x = _point.x;
		m_button.base_y = _point.y;

		m_button.Width = _size.x;
		m_button.Height = _size.y;

		// Names not found in the archive load with LoadFromFile, the rest with
		// LoadFromFileResouce; after that, both branches set up the animation the same way.
		if (FileLoader.isFileInArchive(_anime) == false)
		{
			SpriteAnimeObject ret = new SpriteAnimeObject();
			ret.LoadFromFile( _anime);

			// If loading left no player, the constructor stops here; the button keeps the settings
			// above but gets no sprite animation.
			if (ret.m_player == null)
			{
				return;
			}

			ret.ChangeSeq((short)_noTouchIndex);
			ret.m_pos.Set(_pos.x, _pos.y,_pos.z);
			// One Update applies the chosen sequence and position before the animation is handed
			// to the button.
			ret.Update();
			m_button.setSpriteAnime(ret,_point.x,_point.y,false,tex);

		}
		else
		{
			SpriteAnimeObject ret = new SpriteAnimeObject();
			ret.LoadFromFileResouce(_anime);

			if (ret.m_player == null)
			{
				return;
			}

			ret.ChangeSeq((short)_noTouchIndex);
			ret.m_pos.Set(_pos.x, _pos.y, _pos.z);
			ret.Update();
			m_button.setSpriteAnime(ret,_point.x,_point.y,false,tex);

		}
	}

	//	タッチ判定
	public bool isTouch(ValteRioInput input)
	{
		return m_button.isTouch(input.m_touchPos);
	}
	//	タッチ判定
	public bool isTouchUp(ValteRioInput input)
	{
		return m_button.isTouchUp( input);
	}

	//	描画
	public override void draw()
	{
		m_button.draw();
	}
}
