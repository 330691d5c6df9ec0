/*
 * Checks the row-vector matrix math used for sprites. A point multiplied on the left goes through
 * scale, then Z rotation, then translation. The result agrees with Unity's matrix after
 * conversion, and the inverse brings a transformed point back to local space.
 */
using Xunit;
using ValteRio.Math;
using Vector3 = ValteRio.Math.Vector3;

public class MathTests
{
	// The sprite matrix as ValteRio_Object.getMatrix builds it: scale, then Z rotation, then translation.
	static Matrix44 SpriteMatrix()
	{
		return Matrix44.createScale(2f, 2f, 1f) * Matrix44.createRotationZDeg(90f) * Matrix44.createTranslate(10f, 20f, 0f);
	}

	[Fact]
	public void SpriteMatrixScalesRotatesThenTranslatesAndMatchesUnity()
	{
		// Traced: (1,0,0) is scaled to (2,0,0), turned 90° to (0,2,0), then moved to (10,22,0).
		Vector3 p = new Vector3(1f, 0f, 0f) * SpriteMatrix();
		Assert.Equal(10f, p.x, 4);
		Assert.Equal(22f, p.y, 4);

		UnityEngine.Vector3 u = Common.ValteRioToUnityVal(SpriteMatrix()).MultiplyPoint(new UnityEngine.Vector3(1f, 0f, 0f));
		Assert.Equal(10f, u.x, 4);
		Assert.Equal(22f, u.y, 4);
	}

	[Fact]
	public void InverseMapsATouchBackToLocalSpace()
	{
		Matrix44 m = SpriteMatrix();
		Vector3 local = new Vector3(3f, -5f, 0f);
		Vector3 back = (local * m) * Matrix44.inverse(m);
		Assert.Equal(3f, back.x, 4);
		Assert.Equal(-5f, back.y, 4);
		// Translation sits in the fourth row, as row vectors need: y is 20 at [3,1].
		Assert.Equal(20f, m[3, 1]);
	}
}
