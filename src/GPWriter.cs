/*
 * Draws the player's money with sprite sequences; update rebuilds the cached index list only when
 * the money value changes, so draw can run every frame without reformatting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using ValteRio;
using ValteRio.Math;

/// <summary>
/// GPの書き込みクラス
/// </summary>
public class GPWriter
{
    private List<short> m_numList;

    /// <summary>
    /// GP描画用オブジェクト
    /// </summary>
    private SpriteAnimeObject m_number = new SpriteAnimeObject();

    private int m_money = -1;

    public void init()
    {
        this.m_number.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/shop2.bytes" );
    }

    public void update()
    {
        int gp = GlobalDatas.m_userdata.m_money;

        if (gp == this.m_money)
        {
            return;
        }

        this.m_money = gp;

        string gpString = GameParameter.MoneyValueConvert( m_money );

        // Commas map to 22, digits to 12 plus their value ('7' gives 19), and anything else to 12;
        // reversing lets draw place the rightmost character first.
        this.m_numList = gpString.Select<char, int>(c => c == ',' ? 22 : (c >= '0' && c <= '9' ? 12 + c - '0' : 12)).Select<int, short>(v => (short)v).Reverse().ToList();
    }

    public void draw()
    {
        int dx = 580;

        this.m_numList.ForEach( v => {
            bool isComma = v == 22;

            Matrix44 worldMatrix = Matrix44.createTranslate( dx + ( isComma ? 4 : 0 ), 30, 0);

            this.m_number.drawSetSequenceAndTime( v, 0, worldMatrix );

            // Digits step 14 left, while commas step only 6 and are drawn 4 to the right.
            dx -= ( isComma ? 6 : 14 );
        });
    }
}
