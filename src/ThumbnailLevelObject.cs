
/*
 * Draws a level number as a prefix sprite followed by digit sprites. `createObject` sets the level
 * before calling `init`. `init` loads the digit animation and splits the level into hundreds, tens
 * and ones, so `draw` shows the value from that moment.
 */
using ValteRio.Math;

public class ThumbnailLevelObject
{
	int lv;
	int lv_100;
	int lv_010;
	int lv_001;
	public ValteRio_Object ThumbnailLevel = new ValteRio_Object(new Vector3(0,0,0),new Vector3(1,1,1),0);
	SpriteAnimeObject anim = new SpriteAnimeObject();

	public ThumbnailLevelObject() {}

	public void init()
    {
		anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/lv_num2.bytes" );
		anim.ChangeSeq(0);

		// For example, level 125 gives ones 5, tens 2 and hundreds 1.
		lv_001 =    lv       % 10;
		lv_010 = ( lv % 100 ) / 10;
		lv_100 =    lv        / 100;
	}

	public void main(ValteRioInput input)
    {
	}

	public void draw()
    {
		Vector3 pos = ThumbnailLevel.getPos();

		int num = -19;

		// A nonzero hundreds digit shifts the row from -19 to -24 to fit the extra sprite. The
		// tens digit is always drawn, so level 7 shows as 07.
		if( lv_100 != 0 ){

			num = -24;

			anim.drawSetSequenceAndTime(10, 0f, Matrix44.createTranslate(pos+new Vector3( num, 0, 0)));
			num += 18;

			anim.drawSetSequenceAndTime((short)lv_100, 0f, Matrix44.createTranslate(pos+new Vector3( num, 0, 0)));
			num += 10;

		}else{
			num = -19;
			anim.drawSetSequenceAndTime(10, 0f, Matrix44.createTranslate(pos+new Vector3( num, 0, 0)));
			num += 18;
		}

		anim.drawSetSequenceAndTime((short)lv_010, 0f, Matrix44.createTranslate(pos+new Vector3( num, 0, 0)));
		num += 10;

		anim.drawSetSequenceAndTime((short)lv_001, 0f, Matrix44.createTranslate(pos+new Vector3( num, 0, 0)));
		num += 10;
	}

	public static ThumbnailLevelObject createObject( int l )
    {
		ThumbnailLevelObject obj = new ThumbnailLevelObject();
		obj.lv = l;
		obj.init();
		return obj;
	}

}
