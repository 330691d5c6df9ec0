/*
 * Keeps a string number for each stage id, plus the id of the stage last set, and stores them in
 * one file read with FileLoader.loadFile3Des and written with FileWriter.fileWriter3Des.
 * createInstance builds the shared instance and loads it once. load parses comma-separated text
 * into two parallel lists, and save writes the same layout back. serNumber updates or appends an
 * entry and marks it as last.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

/// <summary>
/// ステージセーブデータマネージャー
/// 前回プレイしていたステージとステージごとの数字の保存
/// </summary>
public class StageSaveDataManager {
    /// <summary>
    /// Parallel to numbers: index i pairs stages[i] with numbers[i], so both lists must always grow
    /// and shrink together.
    /// </summary>
    List<string> stages = new List<string>();
    List<string> numbers = new List<string>();
    string last_Stage = string.Empty;





    ///**********************************************************
    //クラス変数
    public static StageSaveDataManager m_instance = null;

    public static void createInstance(){
        if( m_instance == null )
        {
            m_instance = new StageSaveDataManager();
            m_instance.load();
        }
    }


    //************************
    //初期化
    //データ読み込み
    public void load() {
        try{
            if(!FileLoader.isFile(GameResourcesRoot.STAGE_SAVE_FILE_PATH))return;
            // The bytes are decoded as UTF-16 (Encoding.Unicode) to match the encoding used by
            // save.
            byte[] data = FileLoader.loadFile3Des(GameResourcesRoot.STAGE_SAVE_FILE_PATH);         // 指定ファイルのバイト列を取得
            string value = System.Text.Encoding.Unicode.GetString(data);         //バイナリから文字列へ戻す
            List<string> list = new List<string>(value.Split(','));
            //ユニークIDが一致しなければ終了
            int userID = int.Parse(list[0]);
            // Layout is userID, last stage, then id/number pairs. For example, "7,A,A,3,B,5" gives
            // last stage A, stages [A,B] and numbers [3,5].
            list.RemoveAt(0);
            last_Stage = list[0];
            list.RemoveAt(0);
            // last_Stage is already set here, so a user mismatch deletes the file but keeps that
            // value while the lists stay empty.
            if(LocalSaveData.getUserID() != userID) {
                File.Delete(GameResourcesRoot.STAGE_SAVE_FILE_PATH);
                return;
            }
            while(true){
                // An odd trailing field without a partner is dropped.
                if( list.Count < 2 )break;
                stages.Add( list[0] );
                list.RemoveAt(0);
                numbers.Add( list[0] );
                list.RemoveAt(0);
            }
        }catch(Exception){
            // Any read or parse failure, such as a non-numeric first field, discards the file and
            // the entries.
            File.Delete(GameResourcesRoot.STAGE_SAVE_FILE_PATH);
            stages.Clear();
            numbers.Clear();
        }
    }

    //データセーブ
    public void save() {
        //セーブデータ作る
        string saveString = string.Empty;
        saveString += LocalSaveData.getUserID().ToString();
        saveString += "," + last_Stage;
        for (int i = 0; i < stages.Count; i++) {
            saveString += "," + stages[i];
            saveString += "," + numbers[i];
        }

        byte[] saveData = System.Text.Encoding.Unicode.GetBytes(saveString);         //string型からバイト列に変換
        FileWriter.fileWriter3Des(saveData, GameResourcesRoot.STAGE_SAVE_FILE_PATH);
    }

    //**************************
    //数字取得
    public string getNumber( string id ){
        for( int i=0; i < stages.Count; i++ )
        {
            // Returns the first match, or null when the id was never set.
            if( id == stages[i] )return numbers[i];
        }
        return null;
    }

    //数字設定
    public void serNumber( string id,string number ){
        for( int i=0; i < stages.Count; i++ )
        {
            if( id == stages[i] )
            {
                last_Stage = id;
                numbers[i] = number;
                return;
            }
        }
        // An unknown id is appended, so each id appears at most once.
        last_Stage = id;
        stages.Add( id );
        numbers.Add( number );
    }

    //**************************
    //今回やっていたステージか？判定
    public bool isNowStage(string id)
    {
        return last_Stage == id;
    }

    //最後にやったステージ取得
    public string getLastStage()
    {
        return last_Stage;
    }
}
