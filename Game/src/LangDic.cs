/*
 * Builds the localized message table and looks messages up in it. Constructing a LangDic adds each
 * message key to GlobalValues.langDic with a TW and a JP entry, and getLang returns the entry for
 * GlobalValues.lang. Hashtable.Add throws ArgumentException on a key already present, so the
 * constructor can run only once while the static table lives.
 */
using UnityEngine;
using System;
using System.Collections;

/*
*言語ファイル
*/
[Serializable]
public class LangDic {

	/// <summary>
	/// Language codes are the inner keys; LANG_EN has no entries in the table.
	/// </summary>
	[NonSerialized]
	public static string LANG_TW = "TW";

	[NonSerialized]
	public static string LANG_JP = "JP";

	[NonSerialized]
	public static string LANG_EN = "EN";

	/// <summary>
	/// Each block makes a new inner Hashtable before calling Add, so no two keys share an inner
	/// table even though the variable is reused.
	/// </summary>
	public LangDic(){

		//MSG_CHOOSE0
		Hashtable values;
		values = new Hashtable ();
		values.Add (LANG_TW, "");
		values.Add (LANG_JP, "");
		GlobalValues.langDic.Add ("MSG_CHOOSE0", values);
		//MSG_CHOOSE1
		values = new Hashtable ();
		values.Add (LANG_TW, "您要選擇[主將]還是[副將]?");
		values.Add (LANG_JP, "[主将]と[副将]どちらになさいますか？");
		GlobalValues.langDic.Add ("MSG_CHOOSE1", values);
		//MSG_CHOOSE2
		values = new Hashtable ();
		values.Add (LANG_TW, "帳號綁定");
		values.Add (LANG_JP, "アカウントは必ず縛ります");
		GlobalValues.langDic.Add ("MSG_CHOOSE2", values);
		//MSG_CHOOSE3
		values = new Hashtable ();
		values.Add (LANG_TW, "已成功綁定 Google + 帳號");
		values.Add (LANG_JP, "すでにみごとに縛ってGoogle を決めます+アカウント");
		GlobalValues.langDic.Add ("MSG_CHOOSE3", values);
		//MSG_CHOOSE4
		values = new Hashtable ();
		values.Add (LANG_TW, "中斷訓練後將無法獲取訓練成果！");
		values.Add (LANG_JP, "訓練の中断後にトレーニング結果を得ることはありません！");
		GlobalValues.langDic.Add ("MSG_CHOOSE4", values);
		//MSG_CHOOSE5
		values = new Hashtable ();
		values.Add (LANG_TW, "使用道具名稱加速完成訓練？");
		values.Add (LANG_JP, "小道具は訓練の完了を加速させるの名前使用しますか？");
		GlobalValues.langDic.Add ("MSG_CHOOSE5", values);
		//deleteArmy
		values = new Hashtable ();
		values.Add (LANG_TW, "刪除");
		values.Add (LANG_JP, "削除");
		GlobalValues.langDic.Add ("DELETE", values);
		//recoverArmy
		values = new Hashtable ();
		values.Add (LANG_TW, "復元");
		values.Add (LANG_JP, "復元");
		GlobalValues.langDic.Add ("RECOVER", values);
		//MSG_WRONG0
		values = new Hashtable ();
		values.Add (LANG_TW, "輸入的ID只能是數字");
		values.Add (LANG_JP, "のみ入力されたID番号");
		// Lookups use the key string passed to Add, such as ERR_MUST_NUMBER, not the label in the
		// comment above the block.
		GlobalValues.langDic.Add ("ERR_MUST_NUMBER", values);
		//MSG_WRONG1
		values = new Hashtable ();
		values.Add (LANG_TW, "找不到該ID玩家");
		values.Add (LANG_JP, "プレイヤーは、 IDを見つける");
		GlobalValues.langDic.Add ("ERR_NO_ID", values);
		//MSG_TITLE_MESSAGE
		values = new Hashtable ();
		values.Add (LANG_TW, "訊息");
		values.Add (LANG_JP, "メッセージ");
		GlobalValues.langDic.Add ("MSG_TITLE_MESSAGE", values);
		//MSG_MESSAGE_ADD_FRIEND
		values = new Hashtable ();
		values.Add (LANG_TW, "加入好友成功");
		values.Add (LANG_JP, "成功してお気に入りに追加");
		GlobalValues.langDic.Add ("MSG_MESSAGE_ADD_FRIEND", values);
	}

	/// <summary>
	/// An unknown key logs an error and returns String.Empty. A known key without an entry for the
	/// current language gets null from the Hashtable indexer, so null is returned. Example: with
	/// lang set to LANG_JP, getLang("DELETE") returns the JP text stored under DELETE.
	/// </summary>
	public static string getLang(string key){

		string text = String.Empty;

		if (GlobalValues.langDic.Contains (key)) {

			Hashtable values = (Hashtable)GlobalValues.langDic [key];

			text = (string)values [GlobalValues.lang];
		} else {

			Debug.LogError ("the '" + key + "' does not exist");
		}

		return text;

	}

}
