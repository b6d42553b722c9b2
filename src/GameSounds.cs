/*
 * Plays the game's sounds on an AudioSource the caller supplies, and each method skips playback
 * when the ".SOUNDDISABLE" preference is nonzero. Full tracks such as BGM and rain go through
 * Play, which swaps the source's clip, and load from Resources on first use. Short effects use
 * PlayOneShot at volume 0.8 on top of whatever is playing, with clips loaded by initSe.
 */
using UnityEngine;

public class GameSounds : MonoBehaviour {

	// Clip
	public AudioClip button;
	public AudioClip bgm;
	public AudioClip rain;
	public AudioClip normalrain;
	public AudioClip end;
	public AudioClip qwake;
	public AudioClip crush;
	public AudioClip ending_bgm;
	public AudioClip sand;
	public AudioClip page;
	public AudioClip fix;
	public AudioClip tv;
	public int BUTTONMAX = 5;

	public void Play(AudioSource a, AudioClip clip )
	{
		//
		// Sound設定を参照してならす
		// 流したい音楽を引数で渡す
		//
		if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0 && clip != null )
		{
			// A null clip also makes this a no-op. Stopping a playing source first lets the new
			// clip start from the beginning.
			if( a.isPlaying) {
				a.Stop();
				a.clip = clip;
			} else {
				a.clip = clip;
			}
			
			a.Play();
		}
	}

	public void PlayBGM(AudioSource a )
	{
		//
		// Sound設定を参照してならす
		// BGMを鳴らす
		//
		if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
		{
			// Loaded once and kept in the field, so later calls reuse it.
			if( bgm == null ) {
				bgm = (AudioClip)Resources.Load("Sounds/bgm1");
			}
			
			a.Stop();
			Play(a, bgm);
		}

	}

	public void PlayRain(AudioSource a )
	{
		//
		// Sound設定を参照してならす
		// BGMを鳴らす
		//
		if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
		{
			if( rain == null ) {
				rain = (AudioClip)Resources.Load("Sounds/rain");
			}
			
			a.Stop();
			Play(a, rain);
		}
		
	}

	public void PlayNormalRain(AudioSource a )
	{
		//
		// Sound設定を参照してならす
		// BGMを鳴らす
		//
		if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
		{
			if( normalrain == null ) {
				normalrain = (AudioClip)Resources.Load("Sounds/normalrain");
			}
			
			a.Stop();
			Play(a, normalrain);
		}
		
	}

	public void PlayQwake(AudioSource a )
	{
		//
		// Sound設定を参照してならす
		// BGMを鳴らす
		//
		if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
		{
			if( qwake == null ) {
				qwake = (AudioClip)Resources.Load("Sounds/qwake");
			}
			
			a.Stop();
			Play(a, qwake);
		}
		
	}

	public void PlayCrush(AudioSource a )
	{
		//
		// Sound設定を参照してならす
		// BGMを鳴らす
		//
		a.loop = false;
		// loop is cleared just above the sound check, so it ends up false even when sound is off.
		if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
		{
			if( crush == null ) {
				crush = (AudioClip)Resources.Load("Sounds/crash");
			}
			
			a.Stop();
			Play(a, crush);
		}
	}

	public void PlaySandLong(AudioSource a )
	{
		//
		// Sound設定を参照してならす
		// BGMを鳴らす
		//
		if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
		{
			// The long sand clip is kept in the end field.
			if( end == null ) {
				end = (AudioClip)Resources.Load("Sounds/sand_l");
			}
			a.Stop();
			Play(a, end);
		}
	}

	public void PlayEndingBgm(AudioSource a )
	{
		//
		// Sound設定を参照してならす
		// BGMを鳴らす
		//
		a.loop = false;
		if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
		{
			if( ending_bgm == null ) {
				ending_bgm = (AudioClip)Resources.Load("Sounds/ending_bgm");
			}
			
			a.Stop();
			Play(a, ending_bgm);
		}
	}

	public void PlayStop(AudioSource a )
	{
		a.Stop();
	}

	public void initSe()
	{
		// Must run before PlayPage, PlayFix, PlayBt, PlaySand or PlayTv, which use these fields
		// without loading them.
		page = (AudioClip)Resources.Load("Sounds/page");
		fix = (AudioClip)Resources.Load("Sounds/fix");
		button = (AudioClip)Resources.Load("Sounds/tap");
		sand = (AudioClip)Resources.Load("Sounds/sand_s");
		tv = (AudioClip)Resources.Load("Sounds/tv");

	}

	public void destroyButtonSe()
	{
		// After this, PlayBt passes a null clip until initSe loads it again.
		button = null;
	}

	public void PlayBt(AudioSource a )
	{
		// Sound設定を参照してならす
		if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
		{
			// PlayOneShot leaves the source's clip alone, so the button sound plays over the
			// current BGM instead of replacing it.
			a.PlayOneShot( button, 0.8f );
		}
	}
	
	public void PlayPage(AudioSource a )
	{
		//
		// Sound設定を参照してならす
		//
		if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
		{
			a.PlayOneShot( page, 0.8f );
		}
	}
	
	public void PlayFix(AudioSource a )
	{
		
		// Sound設定を参照してならす
		//
		if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
		{
			a.PlayOneShot( fix, 0.8f );
		}
	}
	
	public void PlaySand(AudioSource a )
	{
		// Sound設定を参照してならす
		//
		if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
		{
			a.PlayOneShot( sand, 0.8f );
		}
	}

	public void PlayTv(AudioSource a )
	{
		// Sound設定を参照してならす
		//
		if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
		{
			a.PlayOneShot( tv, 0.8f );
		}
	}
}
