/*
 * Defines five logo screens for the startup logo sequence, each a LogoScene.LogoObjectBase
 * subclass. Each init passes a sprite path, the timing values 30, 120 and 30, and three true flags
 * to setingState before calling base.init. Each draw renders one sprite centred on the screen
 * point (360, 240), using the alpha managed by the base class. The logos differ only in their
 * image and in half-width: 400 for three of them and 360 for the two 720-wide images.
 */
using UnityEngine;
using System;

using ValteRio;
using ValteRio.Math;



/// <summary>
/// 開発会社ロゴ
/// </summary>
class EldaviaLogo : LogoScene.LogoObjectBase
{
    public EldaviaLogo()
    {
    }

    public override void init()
    {
        // This logo's settings are set before base.init is called, the same order used in every
        // logo class here.
        setingState("Logo/eldavia", 30, 120, 30, true, true, true);
        base.init();
    }

    public override void draw()
    {
        // Corners from -400 to 400 by -240 to 240 around the translation put this 800x480 quad's
        // centre at (360, 240), so it overhangs each side of the 720-wide screen by 40 pixels.
        ValteRio2DManager.drawSprite("Logo/eldavia", -400, -240, 400, 240, 0, ValteRio.Math.Matrix44.createTranslate(360, 240, 0), 1, 1, 1, alpha, 0, 0, 1, 1, false, false);
    }

}

/// <summary>
/// 販売会社ロゴ
/// </summary>
class GARRIREXLogo : LogoScene.LogoObjectBase
{
    public GARRIREXLogo()
    {
    }

    public override void init()
    {
        setingState("Logo/GARRIREX", 30, 120, 30, true, true, true);
        base.init();
    }

    public override void draw()
    {
        // This and the jalrivia logo are 720 wide, so they fill the screen width exactly.
        ValteRio2DManager.drawSprite("Logo/GARRIREX", -360, -240, 360, 240, 0, ValteRio.Math.Matrix44.createTranslate(360, 240, 0), 1, 1, 1, alpha, 0, 0, 1, 1, false, false);
    }

}

/// <summary>
/// モビモンロゴ
/// </summary>
class MobimonLogo : LogoScene.LogoObjectBase
{
    public MobimonLogo()
    {
    }

    public override void init()
    {
        setingState("Logo/Mobimon_720X480", 30, 120, 30, true, true, true);
        base.init();
    }

    public override void draw()
    {
        ValteRio2DManager.drawSprite("Logo/Mobimon_720X480", -400, -240, 400, 240, 0, ValteRio.Math.Matrix44.createTranslate(360, 240, 0), 1, 1, 1, alpha, 0, 0, 1, 1, false, false);
    }

}

/// <summary>
/// criロゴ
/// </summary>
class CriLogo : LogoScene.LogoObjectBase
{
    public CriLogo()
    {
    }

    public override void init()
    {
        setingState("Logo/criware_mb960x640swf", 30, 120, 30, true, true, true);
        base.init();
    }

    public override void draw()
    {
        ValteRio2DManager.drawSprite("Logo/logo_cri", -400, -240, 400, 240, 0, ValteRio.Math.Matrix44.createTranslate(360, 240, 0), 1, 1, 1, alpha, 0, 0, 1, 1, false, false);
    }

}

/// <summary>
/// 権利元ロゴ
/// </summary>
class JALRIVIALogo : LogoScene.LogoObjectBase
{
    public JALRIVIALogo()
    {
    }

    public override void init()
    {
        setingState("Logo/jalrivia_for_psv", 30, 120, 30, true, true, true);
        base.init();
    }

    public override void draw()
    {
        ValteRio2DManager.drawSprite("Logo/jalrivia_for_psv", -360, -240, 360, 240, 0, ValteRio.Math.Matrix44.createTranslate(360, 240, 0), 1, 1, 1, alpha, 0, 0, 1, 1, false, false);
    }

}
