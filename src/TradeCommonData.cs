/*
 * Keeps trade counters and list position as static fields, so one shared copy serves every reader;
 * init puts tab and page back to 1 and every count to 0.
 */
using UnityEngine;

class TradeCommonData
{
	
//第二パラメーター
	static public int m_dataNumMax;
	static public int m_tradeNum;
	static public int m_tradeNumMax;
	static public int m_tradeRunNum;	//成立数
	
	
	static public byte m_tradeSendNum;
    static public byte m_tradeSendNumMax;
	
	static public byte m_tab = 1;
	static public short m_pageNum = 1;
	


    static public void init()
    {
        m_tab = 1;
        m_pageNum = 1;
        m_dataNumMax = 0;
        m_tradeNum = 0;
        m_tradeNumMax = 0;
        m_tradeRunNum = 0;
        m_tradeSendNum = 0;
        m_tradeSendNumMax = 0;
    }
}
