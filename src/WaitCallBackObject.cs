/// <summary>
/// Runs a callback after a delay counted in update calls, then reports itself as ended.
/// createObject stores the callback and the wait count. Each update decrements m_waitTime while it
/// is above 0; the first update that finds it at 0 or below calls the callback and drops it, which
/// makes isEnd true. For example, a wait of 2 fires on the third update and a wait of 0 fires on
/// the first. The other BattleObject members do nothing: draw is empty, getUnit returns null,
/// setLink ignores its argument, isFirst is true and update_wait is false.
/// </summary>
public class WaitCallBackObject : BattleObject
{
    public delegate void exec_call();
    exec_call m_callback;
    int m_waitTime;

    //---------------------------------[]----------------------------------
    //
    //    機能：インスタンスを生成する
    //
    //    引数：
    //        execute：コールバック関数
    //        wait：待機時間
    //
    //    返値：生成したインスタンス
    //
    //    メモ：コールバック関数を登録したインスタンスを生成する
    //
    //---------------------------------[]----------------------------------
    public static WaitCallBackObject createObject(exec_call exec, int wait)
    {
        WaitCallBackObject tmp = new WaitCallBackObject();
        tmp.m_callback = exec;
        tmp.m_waitTime = wait;
        return tmp;
    }

    //---------------------------------[]----------------------------------
    //
    //    機能：戦闘に登録されたオブジェクトの描画
    //
    //    引数：無し
    //
    //    返値：無し
    //
    //    メモ：描画する必要がないので空実装
    //
    //---------------------------------[]----------------------------------
    public void draw()
    {
    }

    //---------------------------------[]----------------------------------
    //
    //    機能：戦闘に登録されたオブジェクトの更新
    //
    //    引数：無し
    //
    //    返値：無し
    //
    //    メモ：なし
    //
    //---------------------------------[]----------------------------------
    public void update()
    {
        if (m_waitTime > 0)
        {
            m_waitTime--;
        }
        else
        {
            m_callback();
            m_callback = null;
        }
    }

    //---------------------------------[]----------------------------------
    //
    //    機能：オブジェクトの終了をチェック
    //
    //    引数：無し
    //
    //    返値：TRUE＝終了
    //
    //    メモ：なし
    //
    //---------------------------------[]----------------------------------
    public bool isEnd()
    {
        return m_callback == null;
    }

    public BattleUnit getUnit()
    {
        return null;
    }

    public void setLink(BattleObject obj)
    {
    }

    public bool isFirst()
    {
        return true;
    }

    public bool update_wait()
    {
        return false;
    }
}
