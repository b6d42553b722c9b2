/*
 * Keeps references to the SsAnimation assets for the second screen and loads them from Resources
 * under export/assets. LoadScene2 fills the progress-bar, diary, child, rabbit-wait and night-tree
 * fields right away, picking the progress-bar paths from d.SYSTEMLANG. Most other fields are
 * filled lazily by a Load* getter, which loads on the first request and returns the cached
 * reference after that. GetAnimObjLevel, GetAnimObjMake, GetAnimAction and GetAnimActionStart turn
 * an OBJID plus d.OBJLV or an action number into calls to those getters. LoadAll fills the caches
 * ahead of time, and UnloadScene2 clears the references so the getters load again.
 */
using UnityEngine;

/// <summary>
/// A null field means "not loaded yet". A field that UnloadScene2 set to null, or that
/// Resources.Load could not fill, is loaded again on its next request. d must be assigned before
/// LoadScene2, LoadAll, GetAnimObjLevel or GetAnimObjMake runs, because they all read it.
/// </summary>
public class S2Animations : MonoBehaviour
{
    // ゲームデータ
    public GameData d;

    //-------------------------------------------------------------------
	// スクリーン2用アニメーション
	//-------------------------------------------------------------------
	public SsAnimation p_make;			// 進捗バーの作成
	/// <summary>
	/// p_make, p_start and p_work each have a Japanese and an English asset, and LoadScene2 picks
	/// one by d.SYSTEMLANG. p_notouch, d_next and d_prev load one path for every language.
	/// </summary>
	public SsAnimation p_start;			// 進捗バーの描き
	public SsAnimation p_work;			// 進捗バーの描き - 再開
	public SsAnimation p_notouch;		// 進捗バー - 操作不可
	public SsAnimation d_next;			// 日記の送り
	public SsAnimation d_prev;			// 日記の戻し

    public Texture2D[] s2_prog_lv = new Texture2D[6];	// 進捗状況 - レベル別－素材

	// 子供 --------------
	public const int C_STOP_MAX = 8;
	/// <summary>
	/// LoadScene2 fills this from child_stop_l_rand00 to child_stop_l_rand07, with the index padded
	/// to two digits. No lazy getter exists for it, so after UnloadScene2 only another LoadScene2
	/// refills it.
	/// </summary>
	public SsAnimation[] c_stop = new SsAnimation[C_STOP_MAX];	// 子供 - 止まり - 各種

	/// <summary>
	/// The size 5 is a literal, not a constant. The LoadScene2 loop and the UnloadScene2 loop also
	/// stop at 5, so a resize must change all three places. The entries come from child_stop_l_00
	/// to child_stop_l_04.
	/// </summary>
	public SsAnimation[] c_default = new SsAnimation[5];		// 子供 - 初日もなにも動きなし(一周目)

	/// <summary>
	/// The walk, collect, ladder and rain child fields are set only by LoadScene2 and have no
	/// getter in this class.
	/// </summary>
	public SsAnimation c_walk_left;		// 子供 - 歩き - 左
	public SsAnimation c_walk_right;		// 子供 - 歩き - 右
	public SsAnimation c_collect_end;	// 子供 - 集め - 終わり

	public SsAnimation c_collect_rope;		// 子供 - 集め - 右 - ロープ
	public SsAnimation c_collect_wood;		// 子供 - 集め - 右 - 板

	public SsAnimation c_ladder;		// 子供 - 梯子 - 左
	public const int C_WALK = 0;
	public const int C_LADDER = 1;

	public SsAnimation c_rain;			// 子供 - 雨

	public const int C_ACTION_MAX = 6;
	/// <summary>
	/// The five *_start arrays are indexed by action number 0 to C_ACTION_MAX-1 and filled by
	/// LoadAction*Start. The number goes into the path without padding, so box num 3 loads
	/// box_action3_start_ssa.
	/// </summary>
	public SsAnimation[] c_box_start =new SsAnimation[C_ACTION_MAX];		// 子供 - 段ボールスタート
	public SsAnimation[] c_bath_start =new SsAnimation[C_ACTION_MAX];		// 子供 - お風呂スタート
	public SsAnimation[] c_glass_start =new SsAnimation[C_ACTION_MAX];		// 子供 - ガラススタート
	public SsAnimation[] c_sofa_start =new SsAnimation[C_ACTION_MAX];		// 子供 - ソファスタート
	public SsAnimation[] c_swing_start =new SsAnimation[C_ACTION_MAX];		// 子供 - ブランコスタート

	/// <summary>
	/// In the five action arrays, slot 0 holds the plain object animation that LoadAction*(0)
	/// copies in (LoadBox, LoadBath and so on). Slots 1 to 5 load box_action1_ssa to
	/// box_action5_ssa and the matching names for the other objects.
	/// </summary>
	public SsAnimation[] c_box=new SsAnimation[C_ACTION_MAX];		// 子供 - 段ボール
	public SsAnimation[] c_bath=new SsAnimation[C_ACTION_MAX];		// 子供 - お風呂
	public SsAnimation[] c_glass=new SsAnimation[C_ACTION_MAX];	// 子供 - ガラス
	public SsAnimation[] c_sofa=new SsAnimation[C_ACTION_MAX];		// 子供 - ソファ
	public SsAnimation[] c_swing=new SsAnimation[C_ACTION_MAX];	// 子供 - ブランコ

	public SsAnimation c_ghost_stop;			// 子供 - ウサギ追っかけ - 止まり
	public SsAnimation c_ghost_watch;			// 子供 - ウサギ追っかけ - 見守り

	// 雨とお花 ----------
	public const int F_EVENT_MAX = 5;
	/// <summary>
	/// This array runs parallel to f_event_path. LoadForceEvent(id) fills slot id from the path at
	/// the same index, so both must keep F_EVENT_MAX entries in the same order.
	/// </summary>
	public SsAnimation[] f_event = new SsAnimation[F_EVENT_MAX];		// 雨とお花

	public string[] f_event_path=new string[]{
		"export/assets/ladder_event01_ssa",		// アース機 お花
		"export/assets/base_event02_ssa",		// JUKI お花
		"export/assets/base_event03_ssa",		// JUKI 雨
		"export/assets/swing_event04_ssa",		// ブランコ お花
		"export/assets/bath_event05_ssa",		// お風呂 雨
	};


	// ラビット ----------
	public SsAnimation r_walk_left;		// ラビット - 歩き - 左
	/// <summary>
	/// The four walk fields are loaded lazily by LoadRabitWalkL, LoadRabitWalkR, LoadRabitWalkL2
	/// and LoadRabitWalkR2.
	/// </summary>
	public SsAnimation r_walk_right;		// ラビット - 歩き - 右

	public SsAnimation r_walk_left2;		// ラビット - 歩き - 左
	public SsAnimation r_walk_right2;		// ラビット - 歩き - 右

	public SsAnimation r_walk3;			// ラビット - 段取り - 壁を叩いて出す

	/// <summary>
	/// r_wait, r_stop and r_sofa are loaded by LoadScene2 from rabit_stop1, rabit_stop2 and
	/// rabit_stop3 and have no getter. r_down is loaded lazily from rabit_stop4 by LoadRabitDown.
	/// </summary>
	public SsAnimation r_wait;			// ラビット - 段取り - 待ち
	public SsAnimation r_stop;			// ラビット - 段取り - 止まり
	public SsAnimation r_sofa;			// ラビット - 段取り - ソファ

	public SsAnimation r_down;			// ラビット - せい(yを設定できるように)


	// Baby --------------
	public SsAnimation b_walk_left;		// ベビー - 歩き - 左
	/// <summary>
	/// The b_* walk and stop fields are loaded lazily by the LoadBaby* getters, and UnloadScene2
	/// clears them.
	/// </summary>
	public SsAnimation b_walk_right;	// ベビー - 歩き - 右

	public SsAnimation b_walk2;			// ベビー - 歩き２

	public SsAnimation b_stop1;			// ベビー - おじぎ

	public SsAnimation b_stop2;			// ベビー - おこり


	// Ghost ---------------
	public SsAnimation g_pear;			// 子供 - 追っかけ - ゆず
	/// <summary>
	/// Each g_* field is loaded lazily by its own LoadGhost* getter. g_pear is loaded from
	/// ghost_base_ssa.
	/// </summary>
	public SsAnimation g_baby;			// 子供 - 追っかけ - 赤ちゃん
	public SsAnimation g_car;			// 子供 - 追っかけ - 車
	public SsAnimation g_car2;			// 子供 - 追っかけ - 車2
	public SsAnimation g_car_baby;		// 子供 - 追っかけ - 赤ちゃんと車
	public SsAnimation g_all;			// 子供 - 追っかけ - オール
	public SsAnimation g_all2;			// 子供 - 追っかけ - オール2
	public SsAnimation g_all3;			// 子供 - 追っかけ - オール3


	// 背景など
	public const int B_BASE_MAX = 13;
	/// <summary>
	/// Valid indexes are 0 to 12. LoadBase maps 12 to base_storm_ssa and any other index to
	/// base_baseNN_ssa. The level tables use 0 to 9, 11 and 12, while LoadAll also loads 10.
	/// </summary>
	public SsAnimation[] b_base = new SsAnimation[B_BASE_MAX];			// 建物の背景 - 素材
	/// <summary>
	/// Filled by LoadBaseMake. GetAnimObjMake and LoadAll ask only for indexes 0 to 10, so slots 11
	/// and 12 stay null in this class.
	/// </summary>
	public SsAnimation[] b_make = new SsAnimation[B_BASE_MAX];			// 建物の背景 - 作成


	// 屋根
	public SsAnimation b_roof;			// 屋根 - JUKI、滑り台など
	public SsAnimation b_roof_night;	// 屋根 - 夜
	/// <summary>
	/// b_roof is loaded by LoadRoof, b_roof_night by LoadRoofNight and b_roof_make by LoadRoofMake,
	/// which GetAnimObjMake returns for BASE_ROOF at level 15.
	/// </summary>
	public SsAnimation b_roof_make;		// 屋根 - 出す


	// 建物の陰シャドー
	public const int B_SHADOW_MAX = 4;
	/// <summary>
	/// Indexes 0 to 3 come from base_shadow_base00 to base_shadow_base03. The level tables step
	/// through them as the base grows.
	/// </summary>
	public SsAnimation[] b_shadow = new SsAnimation[B_SHADOW_MAX];		// 建物前の陰 - 素材


	// お風呂
	public SsAnimation bath;			// お風呂
	public SsAnimation bath_make;		// お風呂 - 作成
	public SsAnimation bath_night;		// お風呂 - 夜
	public SsAnimation bath_storm;		// お風呂 - 嵐


	// 段ボール
	public SsAnimation box;				// 段ボール


	// 柵
	public const int FENCE_MAX = 3;
	/// <summary>
	/// Indexes 0 to 2 map to fence_base00 to fence_base02 and fence_make00 to fence_make02.
	/// fence_night is a separate field loaded from fence_storm_ssa.
	/// </summary>
	public SsAnimation[] fence = new SsAnimation[FENCE_MAX];			// 柵
	public SsAnimation[] fence_make = new SsAnimation[FENCE_MAX];		// 柵-作る
	public SsAnimation fence_night;		// 柵 - 夜


	// ガラスタワー
	public SsAnimation glass;			// ガラスタワー
	public SsAnimation glass_night;		// ガラスタワー - 夜


	// はしご
	public const int LADDER_MAX = 3;
	/// <summary>
	/// LoadLadder stores ladder_night_ssa in slot 2, and slots 0 and 1 in ladder_base00 and
	/// ladder_base01.
	/// </summary>
	public SsAnimation[] ladder = new SsAnimation[LADDER_MAX];			// 梯子
	public SsAnimation ladder_make;		// 梯子 - 現れ


	// ソファ
	public SsAnimation sofa;			// ソファ
	public SsAnimation sofa_make;		// ソファ - 作成
	public SsAnimation sofa_night;		// ソファ - 夜


	// ブランコ
	public SsAnimation swing;			// ブランコ
	public SsAnimation swing_make;		// ブランコ - 作成
	public SsAnimation swing_night;		// ブランコ - 夜
	/// <summary>
	/// swing_night2 replaces swing_night in the level 17 and 18 tables.
	/// </summary>
	public SsAnimation swing_night2;	// ブランコ - 夜 －別タイプ
	public SsAnimation swing_destroy;	// ブランコ - 破壊


	// テーブル
	public SsAnimation table;			// テーブル
	public SsAnimation table_night;		// テーブル - 夜


	// 雨-1920x1200
	public SsAnimation rain_scene;		// 雨が出る


	// 木が倒れるアニメ 各所
		// 木
		public SsAnimation tree_night;		// 木 - 夜
		/// <summary>
		/// tree_night, leaf_night and the two bg_*_tree_night fields are set by LoadScene2, while
		/// the *_storm, *_down and *_destroy fields have lazy getters.
		/// </summary>
		public SsAnimation tree_storm;		// 木 - 台風
	public SsAnimation tree_down;		// 木 - 倒れる
		public SsAnimation tree_destroy;		// 木 - 破壊

		// 葉っぱ
		public SsAnimation leaf_night;		// 葉っぱ - 夜
		public SsAnimation leaf_storm;		// 葉っぱ - 台風

		// 背景
		public SsAnimation bg_f_tree_night;	// 背景 前木 - 夜
		public SsAnimation bg_f_tree_storm;	// 背景 前木 - 台風
		public SsAnimation bg_b_tree_night;	// 背景 後木 - 夜
		public SsAnimation bg_b_tree_storm;	// 背景 後木 - 台風
		public SsAnimation bg_f_tree_destroy;	// 背景 前木 - 破壊
		public SsAnimation bg_b_tree_destroy;	// 背景 後木 - 破壊



    #region ロード
	//-------------------------------------------------------------------
	// 出現アニメの全ロード : ステージ出現の前に
	//-------------------------------------------------------------------
	public void LoadScene2()
	{
		// 言語設定状況画像ロード
		if( d.SYSTEMLANG == GameData.LANG_JP )
		{
			// Japanese assets. Any SYSTEMLANG value other than GameData.LANG_JP takes the else
			// branch and loads the _en files. If d is unassigned this line throws
			// NullReferenceException.
			p_make = (SsAnimation)Resources.Load ("export/assets/prog_make_ssa");
			p_start = (SsAnimation)Resources.Load ("export/assets/prog_start_ssa");
			p_work = (SsAnimation)Resources.Load ("export/assets/prog_work_ssa");
		}
		else
		{
			p_make = (SsAnimation)Resources.Load ("export/assets/prog_make_en_ssa");
			p_start = (SsAnimation)Resources.Load ("export/assets/prog_start_en_ssa");
			p_work = (SsAnimation)Resources.Load ("export/assets/prog_work_en_ssa");
		}

		// スクリーン2（ステージ配置）で出現するアニメ
		p_notouch = (SsAnimation)Resources.Load ("export/assets/prog_notouch_ssa");				// 操作不可
		d_next = (SsAnimation)Resources.Load ("export/assets/diary_next_ssa");					// 日記対応
		d_prev = (SsAnimation)Resources.Load ("export/assets/diary_prev_ssa");					// 日記対応

		// 子供 --------------
		for( int i=0; i<5; i++ )																// 子供
		{ c_default[i] = (SsAnimation)Resources.Load ("export/assets/child_stop_l_" + i.ToString("00") + "_ssa");	}

		// ToString("00") pads the index to two digits, so i = 3 builds child_stop_l_rand03_ssa.
		// The loop just above builds child_stop_l_00 to child_stop_l_04 the same way.
		for( int i=0; i<C_STOP_MAX; i++ )
		{ c_stop[i] = (SsAnimation)Resources.Load ("export/assets/child_stop_l_rand" + i.ToString("00") + "_ssa"); }

		// The fields set from here to the end of the method have no lazy getter in this class.
		// They are usable only between LoadScene2 and the next UnloadScene2.
		c_walk_left = (SsAnimation)Resources.Load ("export/assets/child_walk_l_ssa");			// 子供
		c_walk_right = (SsAnimation)Resources.Load ("export/assets/child_walk_r_ssa");			// 子供
		c_collect_end = (SsAnimation)Resources.Load ("export/assets/child_collect_walk_end_ssa");
		c_collect_rope = (SsAnimation)Resources.Load ("export/assets/child_collect_walk_rope_ssa");
		c_collect_wood = (SsAnimation)Resources.Load ("export/assets/child_collect_walk_wood_ssa");
		c_ladder = (SsAnimation)Resources.Load ("export/assets/child_ladder_ssa");				// 子供
		c_rain = (SsAnimation)Resources.Load ("export/assets/child_storm_ssa");					// 子供 - 雨

		// ラビット ----------
		r_wait = (SsAnimation)Resources.Load ("export/assets/rabit_stop1_ssa");				// ラビット - 待ち
		r_stop = (SsAnimation)Resources.Load ("export/assets/rabit_stop2_ssa");					// ラビット - 止まり
		r_sofa = (SsAnimation)Resources.Load ("export/assets/rabit_stop3_ssa");					// ラビット - ソファ

		// 木・背景
		tree_night	= (SsAnimation)Resources.Load ("export/assets/tree_storm_ssa");				// 木 - 夜
		// The night fields read the *_storm asset paths, the same paths LoadTreeStorm,
		// LoadLeafStorm and the LoadBg*TreeStorm getters later use for the separate *_storm
		// fields.
		leaf_night = (SsAnimation)Resources.Load ("export/assets/leaf_storm_ssa");				// 葉っぱ - 夜
		bg_f_tree_night = (SsAnimation)Resources.Load ("export/assets/bg_tree_front_storm_ssa");	// 背景 前木 - 夜
		bg_b_tree_night = (SsAnimation)Resources.Load ("export/assets/bg_tree_back_storm_ssa");	// 背景 後木 - 夜
	}
	#endregion ロード


    #region 個別のロードＢＹＤＡＹ
	// Baby --------------
	public SsAnimation LoadBabyWalkL()
	{
		// This is the pattern of each single-field getter below: load when the field is null, then
		// return the cached field. If Resources.Load finds nothing, the field stays null, so each
		// later call tries again and returns null. An asset of another type makes the cast throw
		// InvalidCastException.
		if(null == b_walk_left )		{	b_walk_left = (SsAnimation)Resources.Load ("export/assets/baby_walk_l_ssa");	}	// ベビー - 歩き - 左
		return b_walk_left;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadBabyWalkR()
	{
		// Same pattern for the right-facing walk. The baby getters are independent, so they can be
		// called in any order.
		if(null == b_walk_right )	{	b_walk_right = (SsAnimation)Resources.Load ("export/assets/baby_walk_r_ssa");	}	// ベビー - 歩き - 右
		return b_walk_right;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る


	public SsAnimation LoadBabyWalk2()
	{
		if(null == b_walk2 )						{	b_walk2 = (SsAnimation)Resources.Load ("export/assets/baby_walk2_ssa");	}	// ベビー
		return b_walk2;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadBabyStop1()
	{
		if(null == b_stop1 )						{	b_stop1 = (SsAnimation)Resources.Load ("export/assets/baby_stop1_ssa");	}	// ベビー - おじぎ
		return b_stop1;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadBabyStop2()
	{
		if(null == b_stop2 )						{	b_stop2 = (SsAnimation)Resources.Load ("export/assets/baby_stop2_ssa");	}	// ベビー - おこり
		return b_stop2;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る



	// ラビット ----------
	public SsAnimation LoadRabitWalkL()
	{
		// The rabbit getters follow the same lazy pattern. The L2 and R2 variants load the *_l2
		// and *_r2 files into their own fields.
		if(null == r_walk_left )					{	r_walk_left = (SsAnimation)Resources.Load ("export/assets/rabit_walk_l_ssa");	}	// ラビット - 歩き - 左
		return r_walk_left;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadRabitWalkL2()
	{
		if(null == r_walk_left2 )					{	r_walk_left2 = (SsAnimation)Resources.Load ("export/assets/rabit_walk_l2_ssa");	}	// ラビット - 歩き - 左
		return r_walk_left2;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadRabitWalkR()
	{
		if(null == r_walk_right )					{	r_walk_right = (SsAnimation)Resources.Load ("export/assets/rabit_walk_r_ssa");	}	// ラビット - 歩き - 右
		return r_walk_right;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadRabitWalkR2()
	{
		if(null == r_walk_right2 )					{	r_walk_right2 = (SsAnimation)Resources.Load ("export/assets/rabit_walk_r2_ssa");	}	// ラビット - 歩き - 右
		return r_walk_right2;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadRabitWalk3()
	{
		if(null == r_walk3 )						{	r_walk3 = (SsAnimation)Resources.Load ("export/assets/rabit_walk3_ssa");	}	// ラビット - 段取り - 壁を叩いて出す
		return r_walk3;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadRabitDown()
	{
		// r_down is loaded from rabit_stop4_ssa, after the rabit_stop1 to rabit_stop3 files that
		// LoadScene2 puts into r_wait, r_stop and r_sofa.
		if(null == r_down )							{	r_down = (SsAnimation)Resources.Load ("export/assets/rabit_stop4_ssa");	}		// ラビット - せい(yを設定できるように)
		return r_down;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る


	// Ghost ---------------
	public SsAnimation LoadGhostPear()
	{
		// g_pear is loaded from ghost_base_ssa. The other ghost getters load ghost_<name>_ssa
		// files.
		if(null == g_pear )							{	g_pear = (SsAnimation)Resources.Load ("export/assets/ghost_base_ssa");	}		// 追っかけ - 果実
		return g_pear;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadGhostBaby()
	{
		if(null == g_baby )							{	g_baby = (SsAnimation)Resources.Load ("export/assets/ghost_baby_ssa");	}	// 追っかけ - 赤ちゃん
		return g_baby;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadGhostCar()
	{
		if(null == g_car )							{	g_car = (SsAnimation)Resources.Load ("export/assets/ghost_car_ssa");		}	// 追っかけ - 車
		return g_car;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadGhostCar2()
	{
		if(null == g_car2 )							{	g_car2 = (SsAnimation)Resources.Load ("export/assets/ghost_car2_ssa");	}	// 追っかけ - 車２
		return g_car2;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadGhostCarBaby()
	{
		if(null == g_car_baby )						{	g_car_baby = (SsAnimation)Resources.Load ("export/assets/ghost_car_and_baby_ssa");	}	// 追っかけ - 赤ちゃんと車
		return g_car_baby;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadGhostAll()
	{
		if(null == g_all )							{	g_all = (SsAnimation)Resources.Load ("export/assets/ghost_all_ssa");		}	// 追っかけ - 全て
		return g_all;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadGhostAll2()
	{
		if(null == g_all2 )							{	g_all2 = (SsAnimation)Resources.Load ("export/assets/ghost_all2_ssa");	}	// 追っかけ - 全て２・わ
		return g_all2;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadGhostAll3()
	{
		if(null == g_all3 )							{	g_all3 = (SsAnimation)Resources.Load ("export/assets/ghost_all3_ssa");	}	// 追っかけ - 全て３・ガール
		return g_all3;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る



	// 木が倒れるアニメ 破壊->storm->通常 各所
		public SsAnimation LoadTreeDestroy()
		{
			// The destroy, storm and down tree getters load their fields only here. UnloadScene2
			// clears them together with the night fields that LoadScene2 sets.
			if(null == tree_destroy )			{	tree_destroy = (SsAnimation)Resources.Load ("export/assets/tree_destroy_ssa");		}		// 木 - 破壊
			return tree_destroy;
		}

		public SsAnimation LoadBgFTreeDestroy()
		{
			if(null == bg_f_tree_destroy )		{	bg_f_tree_destroy = (SsAnimation)Resources.Load ("export/assets/bg_tree_front_destroy_ssa");	}		// 背景 前木 - 破壊
			return bg_f_tree_destroy;
		}

		public SsAnimation LoadBgBTreeDestroy()
		{
			if(null == bg_b_tree_destroy )		{	bg_b_tree_destroy = (SsAnimation)Resources.Load ("export/assets/bg_tree_back_destroy_ssa");	}		// 背景 後木 - 破壊
			return bg_b_tree_destroy;
		}

		public SsAnimation LoadBgFTreeStorm()
		{
			if(null == bg_f_tree_storm )		{	bg_f_tree_storm = (SsAnimation)Resources.Load ("export/assets/bg_tree_front_storm_ssa");	}		// 背景 前木 - 台風
			return bg_f_tree_storm;
		}

		public SsAnimation LoadBgBTreeStorm()
		{
			if(null == bg_b_tree_storm )		{	bg_b_tree_storm = (SsAnimation)Resources.Load ("export/assets/bg_tree_back_storm_ssa");	}		// 背景 後木 - 台風
			return bg_b_tree_storm;
		}

		public SsAnimation LoadTreeStorm()
		{
			// This reads the same tree_storm_ssa path that LoadScene2 uses for tree_night, but
			// stores the result in tree_storm.
			if(null == tree_storm )				{	tree_storm = (SsAnimation)Resources.Load ("export/assets/tree_storm_ssa");	}		// 木 - 台風
			return tree_storm;
		}

		public SsAnimation LoadTreeDown()
		{
			if(null == tree_down )				{	tree_down = (SsAnimation)Resources.Load ("export/assets/tree_down_ssa");	}			// 木 - 倒れる
			return tree_down;
		}

		public SsAnimation LoadLeafStorm()
		{
			if(null == leaf_storm )				{	leaf_storm = (SsAnimation)Resources.Load ("export/assets/leaf_storm_ssa");	}		// 葉っぱ - 台風
			return leaf_storm;
		}


	public SsAnimation LoadRain()
	{
		// rain_scene is loaded from rain_base_ssa and is cleared by UnloadScene2.
		if(null == rain_scene )						{	rain_scene = (SsAnimation)Resources.Load ("export/assets/rain_base_ssa");	}		// 背景 雨
		return rain_scene;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る


	public SsAnimation LoadForceEvent( int id )
	{
		// id must be 0 to 4 (F_EVENT_MAX). Outside that range, indexing f_event throws
		// IndexOutOfRangeException before any load. Example: id 2 loads
		// export/assets/base_event03_ssa, the third path in f_event_path.
		if(null == f_event[id] )					{	f_event[id] = (SsAnimation)Resources.Load (f_event_path[id]);	}		// 雨とお花
		return f_event[id];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る


	// 背景
	public SsAnimation LoadBase( int id )
	{
		// id 12 is the only special case and loads the storm base. Indexes 0 to 11 pad to two
		// digits, so id 6 loads base_base06_ssa. An id of 13 or more throws on the array index.
		if(null == b_base[id] )
		{
			if(  id == 12 ){	b_base[id] = (SsAnimation)Resources.Load ("export/assets/base_storm_ssa");			}		// 建物の背景 - 嵐
			else{			b_base[id] = (SsAnimation)Resources.Load ("export/assets/base_base"+id.ToString("00")+"_ssa");	}
		}
		return b_base[id];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る


	public SsAnimation LoadBaseMake( int id )
	{
		// Same padding with no special case, so id 9 loads base_make09_ssa. Valid ids are 0 to 12,
		// the size of b_make.
		if(null == b_make[id] )						{	b_make[id] = (SsAnimation)Resources.Load ("export/assets/base_make"+id.ToString("00")+"_ssa");	}		// 建物の背景 - 作成
		return b_make[id];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadRoof()
	{
		// The day roof. Only LoadAll asks for it, in its level 15 to 18 blocks. The level tables
		// use the night roof.
		if(null == b_roof )							{	b_roof = (SsAnimation)Resources.Load ("export/assets/base_roof_ssa");	}			// 屋根 - JUKI、滑り台など
		return b_roof;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadRoofNight()
	{
		if(null == b_roof_night )					{	b_roof_night = (SsAnimation)Resources.Load ("export/assets/base_roof_night_ssa");	}	// 屋根 - 夜
		return b_roof_night;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadRoofMake()
	{
		if(null == b_roof_make )				{	b_roof_make = (SsAnimation)Resources.Load ("export/assets/base_roof_make_ssa");	}	// 屋根 - 出す
		return b_roof_make;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadBaseShadow( int id )
	{
		// id must be 0 to 3. For example, id 2 loads base_shadow_base02_ssa.
		if(null == b_shadow[id] )							{	b_shadow[id] = (SsAnimation)Resources.Load ("export/assets/base_shadow_base"+id.ToString("00")+"_ssa");	}		// 建物前の陰
		return b_shadow[id];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadBath()
	{
		// The plain bath is also what LoadActionBath(0) returns, so both fields share one
		// reference.
		if(null == bath )							{	bath = (SsAnimation)Resources.Load ("export/assets/bath_base_ssa");						}		// お風呂
		return bath;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadBathMake()
	{
		if(null == bath_make )				{	bath_make = (SsAnimation)Resources.Load ("export/assets/bath_make_ssa");	}	// お風呂 - 作成
		return bath_make;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadBathNight()
	{
		if(null == bath_night )					{	bath_night = (SsAnimation)Resources.Load ("export/assets/bath_night_ssa");	}		// お風呂 - 夜
		return bath_night;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadBathStorm()
	{
		if(null == bath_storm )					{	bath_storm = (SsAnimation)Resources.Load ("export/assets/bath_storm_ssa");	}		// お風呂 - 嵐
		return bath_storm;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadBox()
	{
		// The plain box also fills slot 0 of c_box through LoadActionBox(0).
		if(null == box )							{	box = (SsAnimation)Resources.Load ("export/assets/box_base_ssa");		}		// 段ボール
		return box;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadFence( int id )
	{
		// id must be 0 to 2. Level 16 asks for 0, level 17 for 1, and LoadAll's level 18 block for
		// 2.
		if(null == fence[id] )						{	fence[id] = (SsAnimation)Resources.Load ("export/assets/fence_base"+id.ToString("00")+"_ssa");	}		// 柵
		return fence[id];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadFenceMake( int id )
	{
		if(null == fence_make[id] )					{	fence_make[id] = (SsAnimation)Resources.Load ("export/assets/fence_make"+id.ToString("00")+"_ssa");	}	// 柵-作る
		return fence_make[id];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadFenceNight()
	{
		// fence_night is loaded from fence_storm_ssa and is used only by the level 18 table.
		if(null == fence_night )					{	fence_night = (SsAnimation)Resources.Load ("export/assets/fence_storm_ssa");	}	// 柵 - 夜
		return fence_night;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadGlass()
	{
		if(null == glass )							{	glass = (SsAnimation)Resources.Load ("export/assets/glass_base_ssa");	}			// ガラスタワー
		return glass;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadGlassNight()
	{
		if(null == glass_night )					{	glass_night = (SsAnimation)Resources.Load ("export/assets/glass_night_ssa");	}	// ガラスタワー - 夜
		return glass_night;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadLadder( int id )
	{
		if(null == ladder[id] )
		{
			// id 2 is replaced by the night ladder path. ids 0 and 1 load ladder_base00 and
			// ladder_base01. An id of 3 or more throws on the array index.
			if(  id == 2 ){	ladder[id] = (SsAnimation)Resources.Load ("export/assets/ladder_night_ssa");			}		// 梯子 - 夜
			else{			ladder[id] = (SsAnimation)Resources.Load ("export/assets/ladder_base"+id.ToString("00")+"_ssa");	}
		}
		return ladder[id];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadLadderMake()
	{
		// The appearance animation GetAnimObjMake returns for LADDER at level 1.
		if(null == ladder_make )						{	ladder_make = (SsAnimation)Resources.Load ("export/assets/ladder_make_ssa");	}	// 梯子 - 現れ
		return ladder_make;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadSofa()
	{
		// The plain sofa, shared with slot 0 of c_sofa.
		if(null == sofa )							{	sofa = (SsAnimation)Resources.Load ("export/assets/sofa_base_ssa");		}		// ソファ
		return sofa;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadSofaNight()
	{
		if(null == sofa_night )						{	sofa_night = (SsAnimation)Resources.Load ("export/assets/sofa_night_ssa");	}		// ソファ - 夜
		return sofa_night;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadSofaMake()
	{
		if(null == sofa_make )								{	sofa_make = (SsAnimation)Resources.Load ("export/assets/sofa_make_ssa");	}	// ソファ - 作成
		return sofa_make;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadSwing()
	{
		// The plain swing, shared with slot 0 of c_swing.
		if(null == swing )							{	swing = (SsAnimation)Resources.Load ("export/assets/swing_base_ssa");	}			// ブランコ
		return swing;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadSwingNight()
	{
		if(null == swing_night )							{	swing_night = (SsAnimation)Resources.Load ("export/assets/swing_night_ssa");	}	// ブランコ - 夜
		return swing_night;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadSwingNight2()
	{
		if(null == swing_night2 )						{	swing_night2 = (SsAnimation)Resources.Load ("export/assets/swing_night2_ssa");	}	// ブランコ - 夜
		return swing_night2;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadSwingMake()
	{
		if(null == swing_make )				{	swing_make = (SsAnimation)Resources.Load ("export/assets/swing_make_ssa");	}		// ブランコ - 作成
		return swing_make;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadSwingDestroy()
	{
		// GetAnimObjMake returns this for SWING at level 17 in place of a make animation.
		if(null == swing_destroy )			{	swing_destroy = (SsAnimation)Resources.Load ("export/assets/swing_destroy_ssa");	}		// ブランコ - 破壊
		return swing_destroy;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadTable()
	{
		if(null == table )							{	table = (SsAnimation)Resources.Load ("export/assets/table_base_ssa");	}		// テーブル
		return table;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadTableNight()
	{
		if(null == table_night )					{	table_night = (SsAnimation)Resources.Load ("export/assets/table_night_ssa");	}	// テーブル - 夜
		return table_night;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る


	// 子供＿退避 -------------------------
	public SsAnimation LoadActionSwing(int num)
	{
		// num 0 reuses the plain swing from LoadSwing and writes it into c_swing[0] on every call,
		// not only when the slot is empty. nums 1 to 5 lazily load swing_actionN_ssa. num must be
		// below C_ACTION_MAX (6) or the array index throws.
		if( num == 0 ){		c_swing[num] = LoadSwing();	}
		else{				if(null == c_swing[num] )	{	c_swing[num] = (SsAnimation)Resources.Load ("export/assets/swing_action"+num+"_ssa");		}	}
		return c_swing[num];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadActionSwingStart(int num)
	{
		// There is no num 0 case here, so num 0 requests swing_action0_start_ssa. LoadAll asks
		// only for 1 to 5.
		if(null == c_swing_start[num] )	{	c_swing_start[num] = (SsAnimation)Resources.Load ("export/assets/swing_action"+num+"_start_ssa");	}
		return c_swing_start[num];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る


	public SsAnimation LoadActionBath( int num )
	{
		// Same scheme as LoadActionSwing, with LoadBath supplying slot 0.
		if( num == 0 ){		c_bath[num] = LoadBath();	}
		else{				if(null == c_bath[num] )	{	c_bath[num] = (SsAnimation)Resources.Load ("export/assets/bath_action"+num+"_ssa");		}	}
		return c_bath[num];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadActionBathStart( int num )
	{
		// Same as LoadActionSwingStart, with bath_actionN_start_ssa paths.
		if(null == c_bath_start[num] )		{	c_bath_start[num] = (SsAnimation)Resources.Load ("export/assets/bath_action"+num+"_start_ssa");	}
		return c_bath_start[num];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る


	public SsAnimation LoadActionBox( int num )
	{
		// Same scheme, with LoadBox supplying slot 0.
		if( num == 0 ){		c_box[num] = LoadBox();	}
		else{				if(null == c_box[num] )	{	c_box[num] = (SsAnimation)Resources.Load ("export/assets/box_action"+num+"_ssa");		}	}
		return c_box[num];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadActionBoxStart( int num )
	{
		if(null == c_box_start[num] )		{	c_box_start[num] = (SsAnimation)Resources.Load ("export/assets/box_action"+num+"_start_ssa");	}
		return c_box_start[num];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る


	public SsAnimation LoadActionGlass( int num )
	{
		// Same scheme, with LoadGlass supplying slot 0.
		if( num == 0 ){		c_glass[num] = LoadGlass();	}
		else{				if(null == c_glass[num] )	{	c_glass[num] = (SsAnimation)Resources.Load ("export/assets/glass_action"+num+"_ssa");		}	}
		return c_glass[num];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadActionGlassStart( int num )
	{
		if(null == c_glass_start[num] )	{	c_glass_start[num] = (SsAnimation)Resources.Load ("export/assets/glass_action"+num+"_start_ssa");	}
		return c_glass_start[num];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る


	public SsAnimation LoadActionSofa( int num )
	{
		// Same scheme, with LoadSofa supplying slot 0.
		if( num == 0 ){		c_sofa[num] = LoadSofa();	}
		else{				if(null == c_sofa[num] )	{	c_sofa[num] = (SsAnimation)Resources.Load ("export/assets/sofa_action"+num+"_ssa");		}	}
		return c_sofa[num];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る

	public SsAnimation LoadActionSofaStart( int num )
	{
		if(null == c_sofa_start[num] )		{	c_sofa_start[num] = (SsAnimation)Resources.Load ("export/assets/sofa_action"+num+"_start_ssa");	}
		return c_sofa_start[num];
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る



	// 仕掛け：子供の退避（近接遊びのみ）出現 -> 子供が近づいて撤去まで全アニメ確保 -----------------------
	public enum OBJID
	{
		/// <summary>
		/// The values run from BASE = 0 to TABLE = 10. The switches below compare objId as an int
		/// against these casts, so callers pass the int value.
		/// </summary>
		BASE,			// ベース
		BASE_ROOF,		// ベース - 屋根
		BASE_SHADOW,	// ベースの影
		BATH,			// お風呂
		BOX,			// 架空の段ボールロープ
		FENCE,			// 柵
		GLASS,			// ガラスタワー
		LADDER,			// はしご
		SOFA,			// ソファ
		SWING,			// ブランコ
		TABLE,			// テーブル
		/// <summary>
		/// MAX is 11, the number of real ids. It matches no case in any switch here, so passing it
		/// returns null.
		/// </summary>
		MAX,
	};	// 映ってくる順番に並び替えています！配列を使いやすく。修正時は各所に配置してる配列とループ回数の確認を行ってください


	/// <summary>
	/// Only SWING, SOFA, BATH, GLASS and BOX have action animations. Any other objId returns null
	/// and ignores num. For the five listed ids, num is passed on unchecked and must be 0 to 5.
	/// Example: (OBJID.BOX, 0) returns the same reference as LoadBox().
	/// </summary>
	public SsAnimation GetAnimAction( int objId,int num )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.SWING:	anim = LoadActionSwing(num);		break;
			case (int)OBJID.SOFA:	anim = LoadActionSofa(num);			break;
			case (int)OBJID.BATH:	anim = LoadActionBath(num);			break;
			case (int)OBJID.GLASS:	anim = LoadActionGlass(num);		break;
			case (int)OBJID.BOX:	anim = LoadActionBox(num);			break;
			default:	break;
		}
		return anim;
	}

	/// <summary>
	/// Covers the same five ids as GetAnimAction, but each num, 0 included, loads a *_start file
	/// rather than reusing the plain object.
	/// </summary>
	public SsAnimation GetAnimActionStart( int objId,int num )
	{
		SsAnimation anim = null;
		switch( objId )
		{

			case (int)OBJID.SWING:	anim = LoadActionSwingStart(num);	break;
			case (int)OBJID.SOFA:	anim = LoadActionSofaStart(num);	break;
			case (int)OBJID.BATH:	anim = LoadActionBathStart(num);	break;
			case (int)OBJID.GLASS:	anim = LoadActionGlassStart(num);	break;
			case (int)OBJID.BOX:	anim = LoadActionBoxStart(num);		break;
			default:	break;
		}
		return anim;
	}
	#endregion


    #region ObjLevelを返す
	/// <summary>
	/// Chooses a per-level table by d.OBJLV from 0 to 18. Any other level, such as 19 or a negative
	/// value, returns null. Each table also returns null for objects that do not appear at that
	/// level. Example: OBJLV 9 with SWING calls GetObjAnim_Lv09, which returns LoadSwing().
	/// </summary>
	public SsAnimation GetAnimObjLevel( int objId )
	{
		SsAnimation anim = null;
		switch( d.OBJLV )	 
		{
			case 0:	anim = GetObjAnim_Lv00(objId);		break;
			case 1:	anim = GetObjAnim_Lv01(objId);		break;
			case 2:	anim = GetObjAnim_Lv02(objId);		break;
			case 3:	anim = GetObjAnim_Lv03(objId);		break;
			case 4:	anim = GetObjAnim_Lv04(objId);		break;
			case 5:	anim = GetObjAnim_Lv05(objId);		break;
			case 6:	anim = GetObjAnim_Lv06(objId);		break;
			case 7:	anim = GetObjAnim_Lv07(objId);		break;
			case 8:	anim = GetObjAnim_Lv08(objId);		break;
			case 9:	anim = GetObjAnim_Lv09(objId);		break;
			case 10:	anim = GetObjAnim_Lv10(objId);		break;
			case 11:	anim = GetObjAnim_Lv11(objId);		break;
			case 12:	anim = GetObjAnim_Lv12(objId);		break;
			case 13:	anim = GetObjAnim_Lv13(objId);		break;
			case 14:	anim = GetObjAnim_Lv14(objId);		break;
			case 15:	anim = GetObjAnim_Lv15(objId);		break;
			case 16:	anim = GetObjAnim_Lv16(objId);		break;
			case 17:	anim = GetObjAnim_Lv17(objId);		break;
			case 18:	anim = GetObjAnim_Lv18(objId);		break;
			default :	break;
		}
		return anim;
	}

	/// <summary>
	/// No object has an animation at level 0.
	/// </summary>
	public SsAnimation GetObjAnim_Lv00( int objId )
	{
		return null;
	}
	/// <summary>
	/// Only the first ladder exists at level 1.
	/// </summary>
	public SsAnimation GetObjAnim_Lv01( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.LADDER:
				anim = LoadLadder(0);
				break;
			default:
				break;
		}
		return anim;
	}
	/// <summary>
	/// The first base and its shadow appear, and the ladder stays at index 0.
	/// </summary>
	public SsAnimation GetObjAnim_Lv02( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(0);					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(0);			break;
			case (int)OBJID.LADDER:			anim = LoadLadder(0);				break;
			default:	break;
		}
		return anim;
	}
	/// <summary>
	/// From here to level 14 the ladder uses LoadLadder(1).
	/// </summary>
	public SsAnimation GetObjAnim_Lv03( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(1);					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(1);			break;
			case (int)OBJID.LADDER:			anim = LoadLadder(1);				break;
			default:	break;
		}
		return anim;
	}
	/// <summary>
	/// The base moves to index 2 while the shadow stays at 1. Shadows move up every other level and
	/// reach 3 at level 7.
	/// </summary>
	public SsAnimation GetObjAnim_Lv04( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(2);					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(1);			break;
			case (int)OBJID.LADDER:			anim = LoadLadder(1);				break;
			default:	break;
		}
		return anim;
	}
	public SsAnimation GetObjAnim_Lv05( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(3);					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(2);			break;
			case (int)OBJID.LADDER:			anim = LoadLadder(1);				break;
			default:	break;
		}
		return anim;
	}
	public SsAnimation GetObjAnim_Lv06( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(4);					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(2);			break;
			case (int)OBJID.LADDER:			anim = LoadLadder(1);				break;
			default:	break;
		}
		return anim;
	}
	/// <summary>
	/// The shadow reaches its last index, 3, which every later level keeps up to 17.
	/// </summary>
	public SsAnimation GetObjAnim_Lv07( int objId )
	{
			SsAnimation anim = null;
			switch( objId )
			{
				case (int)OBJID.BASE:			anim = LoadBase(5);					break;
				case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(3);			break;
				case (int)OBJID.LADDER:			anim = LoadLadder(1);				break;
				default:	break;
			}
			return anim;
	}
	/// <summary>
	/// BOX first appears here. The base stays at index 6 from level 8 through 11.
	/// </summary>
	public SsAnimation GetObjAnim_Lv08( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(6);					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(3);			break;
			case (int)OBJID.BOX:			anim = LoadBox();					break;
			case (int)OBJID.LADDER:			anim = LoadLadder(1);				break;
			default:	break;
		}
		return anim;
	}
	/// <summary>
	/// SWING first appears, using the plain swing.
	/// </summary>
	public SsAnimation GetObjAnim_Lv09( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(6);					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(3);			break;
			case (int)OBJID.BOX:			anim = LoadBox();					break;
			case (int)OBJID.LADDER:			anim = LoadLadder(1);				break;
			case (int)OBJID.SWING:			anim = LoadSwing();					break;
			default:	break;
		}
		return anim;
	}
	/// <summary>
	/// BATH first appears.
	/// </summary>
	public SsAnimation GetObjAnim_Lv10( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(6);					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(3);			break;
			case (int)OBJID.BATH:			anim = LoadBath();					break;
			case (int)OBJID.BOX:			anim = LoadBox();					break;
			case (int)OBJID.LADDER:			anim = LoadLadder(1);				break;
			case (int)OBJID.SWING:			anim = LoadSwing();					break;
			default:	break;
		}
		return anim;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る
	/// <summary>
	/// SOFA and TABLE first appear together.
	/// </summary>
	public SsAnimation GetObjAnim_Lv11( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(6);					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(3);			break;
			case (int)OBJID.BATH:			anim = LoadBath();					break;
			case (int)OBJID.BOX:			anim = LoadBox();					break;
			case (int)OBJID.LADDER:			anim = LoadLadder(1);				break;
			case (int)OBJID.SOFA:			anim = LoadSofa();					break;
			case (int)OBJID.SWING:			anim = LoadSwing();					break;
			case (int)OBJID.TABLE:			anim = LoadTable();					break;
			default:	break;
		}
		return anim;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る
	/// <summary>
	/// The base moves to index 7. Levels 13 and 14 move it to 8 and 9.
	/// </summary>
	public SsAnimation GetObjAnim_Lv12( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(7);					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(3);			break;
			case (int)OBJID.BATH:			anim = LoadBath();					break;
			case (int)OBJID.BOX:			anim = LoadBox();					break;
			case (int)OBJID.LADDER:			anim = LoadLadder(1);				break;
			case (int)OBJID.SOFA:			anim = LoadSofa();					break;
			case (int)OBJID.SWING:			anim = LoadSwing();					break;
			case (int)OBJID.TABLE:			anim = LoadTable();					break;
			default:	break;
		}
		return anim;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る
	public SsAnimation GetObjAnim_Lv13( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(8);					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(3);			break;
			case (int)OBJID.BATH:			anim = LoadBath();					break;
			case (int)OBJID.BOX:			anim = LoadBox();					break;
			case (int)OBJID.LADDER:			anim = LoadLadder(1);				break;
			case (int)OBJID.SOFA:			anim = LoadSofa();					break;
			case (int)OBJID.SWING:			anim = LoadSwing();					break;
			case (int)OBJID.TABLE:			anim = LoadTable();					break;
			default:	break;
		}
		return anim;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る
	/// <summary>
	/// GLASS first appears, and the base reaches index 9.
	/// </summary>
	public SsAnimation GetObjAnim_Lv14( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(9);					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(3);			break;
			case (int)OBJID.BOX:			anim = LoadBox();					break;
			case (int)OBJID.GLASS:			anim = LoadGlass();					break;
			case (int)OBJID.LADDER:			anim = LoadLadder(1);				break;
			case (int)OBJID.BATH:			anim = LoadBath();					break;
			case (int)OBJID.SOFA:			anim = LoadSofa();					break;
			case (int)OBJID.SWING:			anim = LoadSwing();					break;
			case (int)OBJID.TABLE:			anim = LoadTable();					break;
			default:	break;
		}
		return anim;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る
	/// <summary>
	/// The night set begins. The base jumps to index 11, BASE_ROOF appears with the night roof, and
	/// glass, ladder, bath, sofa, swing and table switch to their night getters. Base index 10 is
	/// not used by any table.
	/// </summary>
	public SsAnimation GetObjAnim_Lv15( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(11);					break;
			case (int)OBJID.BASE_ROOF:		anim = LoadRoofNight();					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(3);				break;
			case (int)OBJID.BOX:			anim = LoadBox();						break;
			case (int)OBJID.GLASS:			anim = LoadGlassNight();				break;
			case (int)OBJID.LADDER:			anim = LoadLadder(2);					break;
			case (int)OBJID.BATH:			anim = LoadBathNight();					break;
			case (int)OBJID.SOFA:			anim = LoadSofaNight();					break;
			case (int)OBJID.SWING:			anim = LoadSwingNight();				break;
			case (int)OBJID.TABLE:			anim = LoadTableNight();				break;
			default:	break;
		}
		return anim;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る
	/// <summary>
	/// FENCE first appears with fence 0. Everything else matches level 15.
	/// </summary>
	public SsAnimation GetObjAnim_Lv16( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(11);					break;
			case (int)OBJID.BASE_ROOF:		anim = LoadRoofNight();					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(3);				break;
			case (int)OBJID.BOX:			anim = LoadBox();						break;
			case (int)OBJID.FENCE:			anim = LoadFence(0);					break;
			case (int)OBJID.GLASS:			anim = LoadGlassNight();				break;
			case (int)OBJID.LADDER:			anim = LoadLadder(2);					break;
			case (int)OBJID.BATH:			anim = LoadBathNight();					break;
			case (int)OBJID.SOFA:			anim = LoadSofaNight();					break;
			case (int)OBJID.SWING:			anim = LoadSwingNight();				break;
			case (int)OBJID.TABLE:			anim = LoadTableNight();				break;
			default:	break;
		}
		return anim;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る
	/// <summary>
	/// The fence moves to index 1 and the swing switches to swing_night2.
	/// </summary>
	public SsAnimation GetObjAnim_Lv17( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(11);					break;
			case (int)OBJID.BASE_ROOF:		anim = LoadRoofNight();					break;
			case (int)OBJID.BASE_SHADOW:	anim = LoadBaseShadow(3);				break;
			case (int)OBJID.BOX:			anim = LoadBox();						break;
			case (int)OBJID.FENCE:			anim = LoadFence(1);					break;
			case (int)OBJID.GLASS:			anim = LoadGlassNight();				break;
			case (int)OBJID.LADDER:			anim = LoadLadder(2);					break;
			case (int)OBJID.BATH:			anim = LoadBathNight();					break;
			case (int)OBJID.SOFA:			anim = LoadSofaNight();					break;
			case (int)OBJID.SWING:			anim = LoadSwingNight2();				break;
			case (int)OBJID.TABLE:			anim = LoadTableNight();				break;
			default:	break;
		}
		return anim;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る
	/// <summary>
	/// Only five ids answer: the storm base (index 12), the night fence, the storm bath, the night
	/// sofa and swing_night2. BASE_ROOF, BASE_SHADOW, BOX, GLASS, LADDER and TABLE return null
	/// here.
	/// </summary>
	public SsAnimation GetObjAnim_Lv18( int objId )
	{
		SsAnimation anim = null;
		switch( objId )
		{
			case (int)OBJID.BASE:			anim = LoadBase(12);					break;
			case (int)OBJID.FENCE:			anim = LoadFenceNight();				break;
			case (int)OBJID.BATH:			anim = LoadBathStorm();					break;
			case (int)OBJID.SOFA:			anim = LoadSofaNight();					break;
			case (int)OBJID.SWING:			anim = LoadSwingNight2();				break;
			default:	break;
		}
		return anim;
	}	// 素材出現状態の取得があるので一区切りの取得方法を作る
	#endregion


    #region Makeの取得、２７ロードDestroy
	/// <summary>
	/// Returns the appearance animation for the object introduced at the current d.OBJLV, checked
	/// in order. Any other level and id pair gets null, and so does level 0. Example: OBJLV 15
	/// answers for BASE (base_make10) and BASE_ROOF (roof make). OBJLV 17 answers for FENCE
	/// (fence_make01) and, for SWING, the destroy animation.
	/// </summary>
	public SsAnimation GetAnimObjMake( int objId )
	{
		SsAnimation anim = null;
		if( d.OBJLV == 1 && objId == (int)OBJID.LADDER )
		{
			anim = LoadLadderMake();
		}
		else if( d.OBJLV == 2 && objId == (int)OBJID.BASE )
		{
			// Levels 2 to 8 give BASE the make index OBJLV - 2, so OBJLV 5 loads base_make03_ssa.
			// Levels 12 to 15 continue with OBJLV - 5, so 12 gives base_make07.
			anim = LoadBaseMake(0);
		}
		else if( d.OBJLV == 3 && objId == (int)OBJID.BASE )	{	anim = LoadBaseMake(1);	}
		else if( d.OBJLV == 4 && objId == (int)OBJID.BASE )	{	anim = LoadBaseMake(2);	}
		else if( d.OBJLV == 5 && objId == (int)OBJID.BASE )	{	anim = LoadBaseMake(3);	}
		else if( d.OBJLV == 6 && objId == (int)OBJID.BASE )	{	anim = LoadBaseMake(4);	}
		else if( d.OBJLV == 7 && objId == (int)OBJID.BASE )	{	anim = LoadBaseMake(5);	}
		else if( d.OBJLV == 8 && objId == (int)OBJID.BASE )	{	anim = LoadBaseMake(6);	}

		else if( d.OBJLV == 9 && objId == (int)OBJID.SWING )	{	anim = LoadSwingMake();	}		// ブランコ - 作成

		else if( d.OBJLV == 10 && objId == (int)OBJID.BATH )	{	anim = LoadBathMake();	}		// お風呂 - 作成

		else if( d.OBJLV == 11 && objId == (int)OBJID.SOFA )		{	anim = LoadSofaMake();	}		// ソファ - 作成

		else if( d.OBJLV == 12 && objId == (int)OBJID.BASE )		{	anim = LoadBaseMake(7);	}		// 背景 ベース - 作成

		else if( d.OBJLV == 13 && objId == (int)OBJID.BASE )		{	anim = LoadBaseMake(8);	}		// 背景 ベース - 作成

		else if( d.OBJLV == 14 && objId == (int)OBJID.BASE )		{	anim = LoadBaseMake(9);	}		// 背景 ベース - 作成

		else if( d.OBJLV == 15 && objId == (int)OBJID.BASE )		{	anim = LoadBaseMake(10);	}		// 背景 ベース - 作成
		else if( d.OBJLV == 15 && objId == (int)OBJID.BASE_ROOF )	{	anim = LoadRoofMake();	}		// 屋根 - 出す

		else if( d.OBJLV == 16 && objId == (int)OBJID.FENCE )		{	anim = LoadFenceMake(0);	}		// 柵 - 作成
		else if( d.OBJLV == 17 && objId == (int)OBJID.FENCE )		{	anim = LoadFenceMake(1);	}		// 柵 - 作成
		else if( d.OBJLV == 17 && objId == (int)OBJID.SWING )		{	anim = LoadSwingDestroy();	}		// ブランコ - 破壊

		else if( d.OBJLV == 18 && objId == (int)OBJID.FENCE )		{	anim = LoadFenceMake(2);	}		// 壊れる - 作成


		return anim;
	}

	//　気づいたら各所であっちゃこっちゃなので、全部確保する
	public void LoadAll()
	{
		// 退避 +++++++++++++++++++
			// ブランコ
			for( int i=1; i<C_ACTION_MAX; i++ )
			{			LoadActionSwing( i );		LoadActionSwingStart( i );		}

			// 段ボール
			for( int i=1; i<C_ACTION_MAX; i++ )
			{			LoadActionBox( i );			LoadActionBoxStart( i );		}

			// ガラス
			for( int i=1; i<C_ACTION_MAX; i++ )
			{			LoadActionGlass( i );			LoadActionGlassStart( i );		}

			// お風呂
			for( int i=1; i<C_ACTION_MAX; i++ )
			{			LoadActionBath( i );			LoadActionBathStart( i );		}

			// ソファ
			for( int i=1; i<C_ACTION_MAX; i++ )
			{			LoadActionSofa( i );			LoadActionSofaStart( i );		}





		// 仕掛け：子供の退避（近接遊びのみ）出現 -> 子供が近づいて撤去まで全アニメ確保（上がないときだけ実行） -----------------------
		if( d.OBJLV < 1 )
		{
			// The loops above fill action slots 1 to 5 and start slots 1 to 5 for all five objects
			// at any level, and slot 0 is left to the plain getters. From here each "OBJLV < n"
			// block preloads the make animation GetAnimObjMake returns at level n, plus a set of
			// object animations.
			LoadLadderMake();		LoadLadder(0);							// 子供 - 梯子 - 出現
		}

		if( d.OBJLV < 2 )
		{
			// The blocks are cumulative, not exclusive. At OBJLV 0 every block runs. At OBJLV 16
			// only the < 17 and < 18 blocks run. The current level's own block is skipped, so its
			// assets are loaded by the getters when first requested.
			LoadBaseMake(0);			LoadBase(0);			LoadBaseShadow(0);	LoadLadder(0);	// 子供 - 梯子 - 出現
		}
		if( d.OBJLV < 3 )
		{
			LoadBaseMake(1);			LoadBase(1);			LoadBaseShadow(1);	LoadLadder(1);	// 子供 - 梯子 - 出現
		}
		if( d.OBJLV < 4 )
		{
			LoadBaseMake(2);			LoadBase(2);			LoadBaseShadow(1);	LoadLadder(1);	// 子供 - ベース - 出現

		}
		if( d.OBJLV < 5 )
		{
			LoadBaseMake(3);			LoadBase(3);			LoadBaseShadow(2);	LoadLadder(1);	// 子供 - ベース - 出現
		}
		if( d.OBJLV < 6 )
		{
			LoadBaseMake(4);			LoadBase(4);			LoadBaseShadow(2);	LoadLadder(1);	// 子供 - ベース - 出現
		}
		if( d.OBJLV < 7 )
		{
			LoadBaseMake(5);			LoadBase(5);			LoadBaseShadow(3);	LoadLadder(1);	// 子供 - ベース - 出現
		}
		if( d.OBJLV < 8 )
		{
			// The first block that loads the box, which the level 8 table introduces.
			LoadBaseMake(6);			LoadBase(6);			LoadBaseShadow(3);	LoadBox();	LoadLadder(1);	// 各物
		}
		if( d.OBJLV < 9 )
		{
			LoadSwingMake();						LoadBase(6);	LoadBaseShadow(3);	LoadBox();	LoadLadder(1);	LoadSwing();		// 各物
			// These start and action slot 1 requests were already filled by the loops at the top
			// of LoadAll, so they return the cached fields after only a null check.
			LoadActionSwingStart(1);				LoadActionSwing(1);	// 先行してアニメを全て確保する
		}
		if( d.OBJLV < 10 )
		{
			LoadBathMake();						LoadBase(6);	LoadBaseShadow(3);	LoadBath();	LoadBox();	LoadLadder(1);	LoadSwing();		// 各物
			LoadActionBathStart(1);				LoadActionBath(1);	// 先行してアニメを全て確保する
		}
		if( d.OBJLV < 11 )
		{
			LoadSofaMake();						LoadBase(6);	LoadBaseShadow(3);	LoadBath();	LoadBox();	LoadLadder(1);	LoadSofa();	LoadSwing();	LoadTable();	// 各物
			LoadActionSofaStart(1);					LoadActionSofa(1);	// 先行してアニメを全て確保する
		}
		if( d.OBJLV < 12 )
		{
			LoadBaseMake(7);						LoadBase(7);	LoadBaseShadow(3);	LoadBath();	LoadBox();	LoadLadder(1);	LoadSofa();	LoadSwing();	LoadTable();	// 各物
		}

		if( d.OBJLV < 13 )
		{
			LoadBaseMake(8);						LoadBase(8);	LoadBaseShadow(3);	LoadBath();	LoadBox();	LoadLadder(1);	LoadSofa();	LoadSwing();	LoadTable();	// 各物
		}

		if( d.OBJLV < 14 )
		{
			LoadBaseMake(9);						LoadBase(9);	LoadBaseShadow(3);	LoadBath();	LoadBox();	LoadGlass();	LoadLadder(1);	LoadSofa();	LoadSwing();	LoadTable();	// 各物
		}

		if( d.OBJLV < 15 )
		{
			// This loads base index 10 and the day roof. The level 15 to 17 tables ask for base 11
			// and the night roof, which stay lazy.
			LoadBaseMake(10);					LoadBase(10);		LoadRoof();		LoadBaseShadow(3);	LoadBath();	LoadBox();	LoadGlass();	LoadLadder(1);	LoadSofa();	LoadSwing();	LoadTable();	LoadRoofMake();	// 各物
		}

		if( d.OBJLV < 16 )
		{
			LoadFenceMake(0);					LoadBase(10);		LoadRoof();		LoadBaseShadow(3);	LoadBath();	LoadBox();	LoadFence(0);	LoadGlass();	LoadLadder(1);	LoadSofa();	LoadSwing();	LoadTable();	// 各物
		}

		if( d.OBJLV < 17 )
		{
			LoadFenceMake(1);					LoadBase(10);		LoadRoof();		LoadBaseShadow(3);	LoadBath();	LoadBox();	LoadFence(1);	LoadGlass();	LoadLadder(1);	LoadSofa();	LoadSwing();	LoadTable();	// 各物
		}

		if( d.OBJLV < 18 )
		{
			// Fills fence slot 2 and fence_make[2], the make animation GetAnimObjMake returns for
			// FENCE at level 18.
			LoadFenceMake(2);					LoadBase(10);		LoadRoof();		LoadBaseShadow(3);	LoadBath();	LoadBox();	LoadFence(2);	LoadGlass();	LoadLadder(1);	LoadSofa();	LoadSwing();	LoadTable();	// 各物
		}
	}
    #endregion


    #region アンロード
	//-------------------------------------------------------------------
	// 出現アニメの全アンロード
	//-------------------------------------------------------------------
	public void UnloadScene2()
	{
		// This method only drops references and does not destroy or unload any asset itself.
		// Afterwards the lazy getters load again on demand, while the fields that LoadScene2 sets
		// stay null until LoadScene2 runs again. s2_prog_lv and d are left unchanged.
		p_make=null;			// 進捗バーの作成
		p_start=null;			// 進捗バーの描き
		p_work=null;			// 進捗バーの描き - 再開
		p_notouch=null;			// 進捗バー - 操作不可
		d_next=null;			// 日記の送り
		d_prev=null;			// 日記の戻し

		int num = 0;

		// The loop bounds are the constants used in the declarations, except c_default, which
		// relies on the literal 5.
		for( num=0; num<C_STOP_MAX; num++ )						{	c_stop[num] = null;	}
		for( num=0; num<5; num++ )								{	c_default[num] = null;	}
		c_walk_left=null;		c_walk_right=null;	c_collect_end=null;
		c_collect_rope=null;	c_collect_wood=null;	c_ladder=null;		c_rain=null;
		tree_night = null;		tree_storm=null;	tree_down=null;	tree_destroy=null;
		leaf_night = null;		leaf_storm=null;
		bg_f_tree_night = null;		bg_f_tree_storm=null;	bg_f_tree_destroy=null;
		bg_b_tree_night = null;		bg_b_tree_storm=null;	bg_b_tree_destroy=null;

		// Clears all ten action arrays, including slot 0. LoadAction*(0) refills slot 0 from the
		// plain object getter, and the other slots reload lazily.
		for( num=0; num<C_ACTION_MAX; num++ )	// 子供 - 退避
		{	c_box_start[num] = null;	c_bath_start[num] = null;	c_glass_start[num] = null;	c_sofa_start[num] = null;	c_swing_start[num] = null;	c_box[num] = null;	c_bath[num] = null;	c_glass[num] = null;	c_sofa[num] = null;	c_swing[num] = null;	}

		for( num=0; num<F_EVENT_MAX; num++ )	{	f_event[num] = null;	}
		// b_base and b_make share B_BASE_MAX, so both are cleared in one loop.
		for( num=0; num<B_BASE_MAX; num++ )	{	b_base[num] = null;	b_make[num] = null;	}
		b_roof=null;		b_roof_night=null;		b_roof_make=null;
		for( num=0; num<B_SHADOW_MAX; num++ )									{	b_shadow[num] = null;	}
		bath=null;		bath_make=null; bath_night=null;		bath_storm=null;
		box=null;
		// fence and fence_make share FENCE_MAX, so both are cleared in one loop.
		for( num=0; num<FENCE_MAX; num++ )	{	fence[num] = null;	fence_make[num] = null;	}
		fence_night=null;
		glass=null;		glass_night=null;
		for( num=0; num<LADDER_MAX; num++ )									{	ladder[num] = null;	}
		ladder_make=null;
		sofa=null;		sofa_make=null; sofa_night=null;
		swing=null;		swing_make=null;		swing_night=null;		swing_night2=null;		swing_destroy=null;
		table=null;		table_night=null;
		rain_scene=null;
		// This clears the rabbit fields set by LoadScene2 along with those filled by the
		// LoadRabit* getters.
		r_walk_left=null;r_walk_right=null;r_walk_left2=null;r_walk_right2=null;r_walk3=null;r_wait=null;r_stop=null;r_down=null;r_sofa=null;
		b_walk_left=null;	b_walk_right=null;	b_walk2=null;	b_stop1=null;	b_stop2=null;
		g_pear=null;	g_baby=null;	g_car=null;	g_car_baby=null;		g_car2=null;		g_all=null;	g_all2=null;	g_all3=null;

	}	// BUG修正＝＝＝＝メモリ対策します。シーン跨ぎではデストロイされてくれないみたい
	#endregion
}
