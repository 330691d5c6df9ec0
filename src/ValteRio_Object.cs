/*
 * Holds a position, a scale and a Z rotation in degrees relative to an optional parent, and
 * derives absolute values by walking the root chain. Positions and angles are summed while scales
 * are multiplied. getMatrix then builds scale, rotation and translation from those totals.
 */
using UnityEngine;
using System;

public class ValteRio_Object {
	public ValteRio.Math.Vector3 pos;
	public ValteRio.Math.Vector3 scale;
	public float dir;
 	public ValteRio_Object root=null;
	
 	public ValteRio.Math.Matrix44 getMatrix()
 	{
 		return ValteRio.Math.Matrix44.createScale(getScale()) * ValteRio.Math.Matrix44.createRotationZDeg(getDir ()) * ValteRio.Math.Matrix44.createTranslate(getPos());
 	}

	public ValteRio_Object(ValteRio.Math.Vector3 _pos , ValteRio.Math.Vector3 _scale, float _dir)
	{
		pos = _pos;
		scale = _scale;
		dir = _dir;
	}
	
	public ValteRio.Math.Vector3 getPos()
	{
		 return _getPos (this);
	}
	public ValteRio.Math.Vector3 getScale()
	{
		return _getScale (this);
		
	}
	public float getDir()
	{
		return _getDir (this);
		
	}
	
	public virtual void setColor(float r , float g , float b , float a)
	{
		
	}
	
	
	/// <summary>
	/// Walks up through root until it reaches null. For example, pos (1,0,0) under a parent at
	/// (2,3,0) gives (3,3,0). Parent rotation and scale do not change the offset, and the chain
	/// must end in null.
	/// </summary>
	static ValteRio.Math.Vector3 _getPos(ValteRio_Object root)
	{
		if(root == null)
		{
			return new ValteRio.Math.Vector3(0,0,0);
		}
		return root.pos + _getPos(root.root);
	}
	static ValteRio.Math.Vector3 _getScale(ValteRio_Object root)
	{
		if(root == null)
		{
			return new ValteRio.Math.Vector3(1,1,1);
		}
		return root.scale * _getScale(root.root);
	}
	
	static float _getDir(ValteRio_Object root)
	{
		if(root == null)
		{
			return 0;
		}
		return root.dir + _getDir(root.root);
	}

	
	public virtual void init()
	{
	}
	public virtual void main(ValteRioInput input)
	{
	}
	public virtual void draw()
	{
	}
	
	public virtual bool isEnd()
	{
		return true;
	}
}
