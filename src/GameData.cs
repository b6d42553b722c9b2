/*
 * Holds game settings and tables: language, debug switch, level bounds, per-level collect times,
 * share strings and child stop animation names. GetCollectTime returns a level's entry from the
 * debug table or the normal table, depending on DEBUG.
 */
using UnityEngine;

/// <summary>
/// Non-const members such as DEBUG, SYSTEMLANG, LV and OBJLV live on each component instance. The
/// const bounds and language codes are shared through the type.
/// </summary>
public class GameData : MonoBehaviour {

	/** デバッグプロパティ */
	public bool DEBUG = false;

	/** 端末設定言語 */
	public int SYSTEMLANG = 0;
	/** 日本語用 */
	public const int LANG_JP = 0;
	/** 英語用 */
	public const int LANG_EN = 1;

	/** コレクション時間の初期値 */
	public const float COLLECT_SLIDER_MAX = 1.0f;
	/** コレクション時間の初期値 */
	public const long COLLECT_TIME = 10 * 1000 * 1000 ; //10秒
	/** 現在のコレクション時間 */
	private int[] COLLECT_TIME_MAX = { 200*1000*1000,	// 0
		                               300*1000*1000,   // 1
		                               400*1000*1000,   // 2
		                               600*1000*1000,	// 3
		                               600*1000*1000,   // 4
		                               900*1000*1000,   // 5
		                               900*1000*1000,   // 6
		                               900*1000*1000,   // 7
		                               900*1000*1000,   // 8
		                               900*1000*1000,   // 9
		                               900*1000*1000,	// 10
		                               900*1000*1000,   // 11
		                               900*1000*1000,   // 12
		                               900*1000*1000,   // 13
		                               900*1000*1000,   // 14
		                               900*1000*1000,   // 15
		                               900*1000*1000,   // 16
		                               900*1000*1000,   // 17
		                               200*1000*1000,   // 18
	};
	
	/** デバッグ用現在のコレクション時間 */
	private int[] COLLECT_TIME_MAX_DEBUG = { 30*1000*1000,     // 0
		                                     30*1000*1000,    // 1
		                                     30*1000*1000,    // 2
		                                     30*1000*1000,    // 3
		                                     30*1000*1000,    // 4
		                                     30*1000*1000,    // 5
		                                     30*1000*1000,    // 6
		                                     30*1000*1000,    // 7
		                                     30*1000*1000,    // 8
		                                     30*1000*1000,    // 9
		                                     30*1000*1000,    // 10
		                                     30*1000*1000,    // 11
		                                     30*1000*1000,    // 12
		                                     30*1000*1000,    // 13
		                                     30*1000*1000,    // 14
		                                     30*1000*1000,    // 15
		                                     30*1000*1000,    // 16
		                                     30*1000*1000,    // 17
		                                     30*1000*1000,    // 18
	};
	
	/// <summary>
	/// Maps an object level (index 0 to 18) to a field level. For example, OBJLV 8 gives 5 and
	/// OBJLV 18 gives 10.
	/// </summary>
	public int[] objLv2Level = { 0, 1, 2, 2, 3, 3, 4, 4, 5, 6, 6, 7, 7, 7, 8, 9, 9, 9, 10 };


	/** フィールド最大child数. */
	public const int CHILDMAX = 5;
	/** フィールド最大child数. */
	public const int FIELD00MAX = 10;
	/** フィールドレベル最小値. */
	public const int LVMIN = 0;
	/** フィールドレベル最大値. */
	public const int LVMAX = 11;
	/** デフォルトレベル */
	public int LV = 0;
	/** オブジェレベル最小値. */
	public const int OBJLVMIN = 0;
	/** オブジェレベル最大値. */
	public const int OBJLVMAX = 18;
	/** デフォルトオブジェレベル */
	public int OBJLV = 0;
	/** 日記の進行レベル */
	public const int PROGRESS_LV_MAX = 6;

	/** 共有する文字列 */
	public const string SHARE_STRING = "ぼくらの秘密基地 https://play.google.com/store/apps/details?id=com.example.WonderTreeHouse&hl=ja";
	public const string SHARE_STRING_EN = "WonderTreeHouse! https://play.google.com/store/apps/details?id=com.example.WonderTreeHouse";

	// Child停止時のアニメ
	public string[] STOP_ANIM = {
		"child_stop_l_rand00_ssa",
		"child_stop_l_rand01_ssa",
		"child_stop_l_rand02_ssa",
		"child_stop_l_rand03_ssa",
		"child_stop_l_rand04_ssa",
		"child_stop_l_rand05_ssa",
		"child_stop_l_rand06_ssa",
		"child_stop_l_rand07_ssa",
	};

	/** 時間を返す */
	public int GetCollectTime( int level )
	{
		// level indexes the 19-entry table directly, so values outside 0 to 18 (OBJLVMIN to
		// OBJLVMAX) throw IndexOutOfRangeException. For example, GetCollectTime(2) returns
		// 400*1000*1000 with DEBUG off.
		if( DEBUG == true )
		{
			// Debug table: every level from 0 to 18 returns 30*1000*1000.
			return COLLECT_TIME_MAX_DEBUG[ level ];
		} else {
			// Normal table: levels 0 to 4 rise from 200*1000*1000 to 600*1000*1000, levels 5 to 17
			// hold 900*1000*1000 and level 18 drops back to 200*1000*1000. All of these fit in an
			// int.
			return COLLECT_TIME_MAX[ level ];
		}
	}
}
