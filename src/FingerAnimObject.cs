/*
 * Draws a tutorial pointer sprite that bobs along one direction. main steps a phase by 0.2 from -6
 * up to 6 and then wraps back to -6. draw offsets m_pos along a rotated down-vector by the phase
 * squared, so the sprite eases in to the point and back out.
 */
using ValteRio.Math;
class FingerAnimObject
{
    protected float m_dir;
	protected Vector3 normal= new Vector3(0,0,0);
	protected Vector3 m_pos= new Vector3(0,0,0);
	private float m_point= -6f;
    protected string m_path = GameResourcesRoot.MENU_PATH + "data/anim/tex/tutorial.png";
	public FingerAnimObject(float x, float y, float dir)
	{
		this.m_pos.copy(x, y, 0f);
        Vector3 vector3 = new Vector3(0f, -1f, 0f) * Matrix44.createRotationZDeg(dir);
		this.normal = Vector3.normal(vector3);
        m_dir = Common.GET_RADIAN(dir);
	}
    public virtual void main()
	{
		this.m_point += 0.2f;
		if (this.m_point >= 6f)
		{
			this.m_point = -6f;
		}
	}
	public virtual void draw()
	{
		// Example: at phase -6 or near 6 the offset is 36 units, and at phase 0 the sprite sits
		// exactly on m_pos.
		Vector3 vector = this.m_pos + this.normal * (this.m_point * this.m_point);
        ValteRio2DManager.drawSprite(m_path, -26f, -62f, 24f, 0, 0f, Matrix44.createRotationZ(m_dir) * Matrix44.createTranslate(vector), 1f, 1f, 1f, 1f, 254f / 256f, 248f / 256f, 154f / 256f, 2f / 256f);
    }

}
