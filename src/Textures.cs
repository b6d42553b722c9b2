/*
 * Holds the scene2 sprites and one texture, and fills or clears them in two calls. LoadScene2
 * reads the language from d, so d must be joined first, as Scene.Build does. Each path is a fixed
 * name, plus a two-digit index where there is one, plus the suffix _en unless the language is
 * Japanese; progress levels and night_land take no suffix. UnLoadScene2 sets every field and slot
 * it loaded back to null.
 */
using UnityEngine;

/// <summary>
/// Scene 2 images: building progress, diary pages, event markers, night land, ending texts and
/// lyrics, and the recommended-apps panel. Art that holds text is loaded in English unless the
/// language is Japanese.
/// </summary>
public class Textures : MonoBehaviour
{
	// ゲームデータ
	public GameData d;

	/// <summary>
	/// These counts size the arrays and bound the loops in both methods, so a change must match the
	/// art files.
	/// </summary>
	public const int PROG_LV_MAX = 6;
	public const int PAGE_MAX = 11;
	public const int ENDING_TEXT_MAX = 14;
	public const int ENDING_LYLIC_MAX = 20;

	public Sprite[] s2_prog_lv = new Sprite[PROG_LV_MAX];		// 進捗状況 - レベル別
	public Sprite[] s2_d_label = new Sprite[PAGE_MAX];		// 日記 - 見出し
	public Sprite[] s2_de_label = new Sprite[PAGE_MAX];		// 日記 - イベント見出し（イベントのないページはnull）
	public Sprite[] s2_d_00 = new Sprite[PAGE_MAX];			// 日記 - 本文
	public Sprite[] s2_d_01 = new Sprite[PAGE_MAX];			// 日記 - イベント前の本文
	public Sprite[] s2_d_02 = new Sprite[PAGE_MAX];			// 日記 - イベントの本文
	public Sprite s2_d_undisp;								// 日記 - まだ読めない本文
	public Sprite s2_de_undisp;								// 日記 - まだ読めないイベント
	public Sprite s2_atention;								// 日記 - 注意
	public Sprite s2_l_event;								// 遊びイベントの目印
	public Sprite s2_f_event;								// 強制イベントの目印
	public Sprite night_land;								// 夜の地面
	public Sprite[] ending_text = new Sprite[ENDING_TEXT_MAX];	// エンディング - テキスト
	public Sprite[] ending_lylic = new Sprite[ENDING_LYLIC_MAX];	// エンディング - 歌詞
	public Texture2D bt_event;								// おすすめアプリ

	//-------------------------------------------------------------------
	// スクリーン2用画像の全ロード
	//-------------------------------------------------------------------
	public void LoadScene2()
	{
		// 言語設定状況画像ロード
		string lang = "_en";
		// Page 3 in English loads Textures/s2_d_00_03_en; in Japanese, Textures/s2_d_00_03.
		if( d.SYSTEMLANG == GameData.LANG_JP )
		{
			lang = "";
		}

		for( int i=0; i<PROG_LV_MAX; i++ )
		{	s2_prog_lv[i] = Resources.Load<Sprite>("Textures/s2_prog_lv" + i.ToString("00"));	}

		for( int i=0; i<PAGE_MAX; i++ )
		{
			// Resources.Load gives null for a path with no asset, so a page without art, such as
			// one with no event label, leaves null in its slot.
			s2_d_label[i] = Resources.Load<Sprite>("Textures/s2_d_label" + i.ToString("00") + lang);
			s2_de_label[i] = Resources.Load<Sprite>("Textures/s2_de_label" + i.ToString("00") + lang);
			s2_d_00[i] = Resources.Load<Sprite>("Textures/s2_d_00_" + i.ToString("00") + lang);
			s2_d_01[i] = Resources.Load<Sprite>("Textures/s2_d_01_" + i.ToString("00") + lang);
			s2_d_02[i] = Resources.Load<Sprite>("Textures/s2_d_02_" + i.ToString("00") + lang);
		}
		s2_d_undisp = Resources.Load<Sprite>("Textures/s2_d_undisp" + lang);
		s2_de_undisp = Resources.Load<Sprite>("Textures/s2_de_undisp" + lang);
		s2_atention = Resources.Load<Sprite>("Textures/s2_atention" + lang);
		s2_l_event = Resources.Load<Sprite>("Textures/s2_l_event" + lang);
		s2_f_event = Resources.Load<Sprite>("Textures/s2_f_event" + lang);
		night_land = Resources.Load<Sprite>("Textures/night_land");

		for( int i=0; i<ENDING_TEXT_MAX; i++ )
		{	ending_text[i] = Resources.Load<Sprite>("Textures/ending_text" + i.ToString("00") + lang);	}

		for( int i=0; i<ENDING_LYLIC_MAX; i++ )
		{	ending_lylic[i] = Resources.Load<Sprite>("Textures/ending_lylic" + i.ToString("00") + lang);	}

		// The untyped load is cast: null stays null, but an asset of another type throws
		// InvalidCastException.
		bt_event = (Texture2D)Resources.Load("Textures/bt_event" + lang);
	}

	//-------------------------------------------------------------------
	// スクリーン2用画像の全アンロード
	//-------------------------------------------------------------------
	public void UnLoadScene2()
	{
		// Only drops the references; nothing here unloads the assets themselves.
		for( int i=0; i<PROG_LV_MAX; i++ )	{	s2_prog_lv[i] = null;	}
		for( int i=0; i<PAGE_MAX; i++ )
		{	s2_d_label[i] = null;	s2_de_label[i] = null;	s2_d_00[i] = null;	s2_d_01[i] = null;	s2_d_02[i] = null;	}
		s2_d_undisp = null;		s2_de_undisp = null;	s2_atention = null;
		s2_l_event = null;		s2_f_event = null;		night_land = null;
		for( int i=0; i<ENDING_TEXT_MAX; i++ )	{	ending_text[i] = null;	}
		for( int i=0; i<ENDING_LYLIC_MAX; i++ )	{	ending_lylic[i] = null;	}
		bt_event = null;
	}
}
