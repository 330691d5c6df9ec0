/*
 * Runtime object whose draw clears depth over a fixed rectangle and does not call the base draw.
 */
using System;
using UnityEngine;
using ValteRio;
using ValteRio.Math;

public class ValteRio_DepthClear : ValteRio_Object{
	public ValteRio_DepthClear(ValteRio.Math.Vector3 _pos , ValteRio.Math.Vector3 _scale , float _dir) : base(_pos , _scale , _dir){
	}

	public override void draw () {
        ValteRio2DManager.clearDepth(0, 0, 720, 480, 100);
	}
}
