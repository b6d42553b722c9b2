/*
 * Shows ending lyric sprites in time with the song playing on objS2m's AudioSource. Start fills
 * lylics from the language table, and StartTheme shows sprite 19 and resets pos to 0. Update then
 * steps through timeChart against the playback time.
 */
using UnityEngine;

public class EndingLylic : MonoBehaviour {

	public GameObject objS2m = null;
	public S2Manager s2m = null;
	public AudioSource audio_s2m = null;
	public bool startTheme = false;
	public const int LYLICMAX = 34;
	public GameObject objLylic = null;
	public SpriteRenderer ren_lylic = null;
	public int pos = 0;

	private int[] lylics = new int[LYLICMAX];
	/// <summary>
	/// Start times in seconds of audio playback, one per lyric slot. Its length must match LYLICMAX
	/// and both index tables.
	/// </summary>
	private float[] timeChart = { 16.0f, 24.0f, 28.0f, 33.0f, 40.0f, 48.0f, 58.0f, 66.0f, 70.0f, 75.0f, 79.0f, 82.0f, 
		                         90.0f, 99.0f, 104.0f, 107.0f, 110.0f, 122.0f, 126.0f, 131.0f, 134.0f, 136.0f, 142.0f, 150.0f, 
		                         158.0f, 166.0f, 175.0f, 179.0f, 183.0f, 187.0f, 191.0f, 195.0f, 199.0f, 204.0f };
	private int[] lylic_en = { 0,  1,  2,  3,  4,  5,  6,  7,  8,
		                       9,  10, 4,  5,  11, 19, 12, 19, 13, 
		                       14, 15, 16, 17, 4,  5,  4,  5,  11, 
		                       19, 12, 19, 18, 19, 12, 19, };
	private int[] lylic_jp = { 0, 1, 2,3, 4, 5, 6, 7, 8, 
		                       9, 10, 4, 5, 11, 19, 12, 19, 13,
		                       14, 15, 16, 17, 4, 5, 4, 5, 11, 
		                       19, 12, 19, 18, 19, 12, 19 };

	public void StartTheme()
	{
		startTheme = true;
		//スプライトを黒地に
		ren_lylic.sprite = s2m.t.ending_lylic[19];
		objLylic.SetActive( true );
		pos = 0;
	}

	// Use this for initialization
	void Start () {
		audio_s2m = objS2m.GetComponent<AudioSource>();
		ren_lylic = objLylic.GetComponent<SpriteRenderer>();
		objLylic.SetActive( false );
		for( int i=0; i<LYLICMAX; i++ )
		{
			if( s2m.d.SYSTEMLANG == GameData.LANG_JP )
			{
				lylics[i] = lylic_jp[i];
			} else {
				lylics[i] = lylic_en[i];
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( startTheme == true )
		{
			// At most one entry advances per frame. If playback is ahead, say at 25 s with pos 0,
			// entry 0 (16 s) shows this frame and entry 1 (24 s) shows on the next.
			if( timeChart[pos] <= audio_s2m.time ){
				ren_lylic.sprite = s2m.t.ending_lylic[lylics[pos]];
				pos++;
				// Stopping at 34 keeps timeChart[pos] from being read past its end.
				if( pos >= LYLICMAX ) {
					startTheme = false;
				}
			}
		}
	}
}
