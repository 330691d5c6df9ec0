/*
 * Overrides setParamater of ValteRio_TranslateAnimetion so that the x, y and z values interpolated
 * between keys become the target's rotation.
 */
using UnityEngine;
using System;

using ValteRio;
using ValteRio.Math;
using static ValteRioXmlReader;

public class ValteRio_RotationAnimetion : ValteRio_TranslateAnimetion
{
    public override void setParamater()
    {
        int index = ValteRio.Math.Common.CLAMP(frame.Count - 1, 0, getIndex(now_time, frame));
        int index1 = ValteRio.Math.Common.CLAMP(frame.Count - 1, 0, index + 1);

        // Each axis is blended on its own in degrees and written to the world eulerAngles, not the
        // local ones; the same values are then copied into dumpdata.
        target.transform.eulerAngles = new UnityEngine.Vector3(
            getParam(    frame[index], frame[index1], this.now_time, list[index].x, list[index1].x),
            getParam(    frame[index], frame[index1], this.now_time, list[index].y, list[index1].y),
            getParam(    frame[index], frame[index1], this.now_time, list[index].z, list[index1].z));

        dumpdata.Set(
            getParam(frame[index], frame[index1], this.now_time, list[index].x, list[index1].x),
            getParam(frame[index], frame[index1], this.now_time, list[index].y, list[index1].y),
            getParam(frame[index], frame[index1], this.now_time, list[index].z, list[index1].z));

    }
}
