/*
 * Shows and hides the scene's weather and ending overlays: rain, storm, night, sandstorm, and the
 * ending background with its text sprites. InitEffect runs from Awake, caches the Animation and
 * SpriteRenderer components and deactivates every overlay, so each effect starts hidden. The
 * opening sequence is a small state machine that Update advances with a countdown timer, and it
 * ends with a call to s2m.OpeningEnd. Sandstorm playback reports back to s2m through an SsSprite
 * AnimationFinished callback. The other Start/Stop pairs only toggle objects and cm.
 */
using UnityEngine;
using System.Collections;

public class Effect : MonoBehaviour {
	//
	// CameraMover Object
	//
	public GameObject cm = null;
	//
	// Rain Effect Object
	//
	public SsSprite _rain = null;
	public GameObject _rainObj = null;
	//
	// Sand Effect Object
	//
	public SsSprite _sand = null;
	public GameObject _sandObj = null;
	//
	// 夜の駐車場Effect Object
	//
	public GameObject _night = null;
	//
	// 学習の成果Object
	//
	public GameObject _endingBgObj = null;
	public GameObject _endingText01 = null;
	public GameObject _endingText02 = null;
	public GameObject _endingText03 = null;
	//
	// アニメーション
	//
	public Animation anim_sand = null;
	public Animation anim_bg = null;
	public Animation anim_t02 = null;
	public Animation anim_t03 = null;
	public SpriteRenderer ren_bg = null;
	public SpriteRenderer ren_t02 = null;
	public SpriteRenderer ren_t03 = null;

	//
	// Manager Object
	//
	public S2Manager s2m = null;

	// 終了シーンまでの待機用
	float timer = -1;
	/// <summary>
	/// opening works with timer. timer starts at -1, so Update does nothing until StartOpening sets
	/// a step and a positive time.
	/// </summary>
	OPENING opening = OPENING.INIT;
	enum OPENING
	{
		INIT,
		WAIT1,
		WAIT2,
		DEL,
	}; 

	void Awake()
	{
		InitEffect();
	}
	
	// Use this for initialization
	public void InitEffect () {
		// Runs from Awake, so every inspector reference it reads must be set by then. It is
		// public, so it can also return all overlays to hidden later.
		anim_sand = _sand.GetComponent<Animation>();
		anim_bg = _endingBgObj.GetComponent<Animation>();
		anim_t02 = _endingText02.GetComponent<Animation>();
		anim_t03 = _endingText03.GetComponent<Animation>();
		
		ren_bg = _endingBgObj.GetComponent<SpriteRenderer>();
		ren_t02 = _endingText02.GetComponent<SpriteRenderer>();
		ren_t03 = _endingText03.GetComponent<SpriteRenderer>();

		cm.SetActive( false );
		_night.SetActive( false );
		_rain.Pause();
		_sand.Pause();
		_rainObj.SetActive( false );
		_sandObj.SetActive( false );
		_endingBgObj.SetActive( false );
		_endingText01.SetActive( false );
		_endingText02.SetActive( false );
		_endingText03.SetActive( false );
	}

	void Start()
	{
	}

	// Update is called once per frame
	void Update () {
		// Step order: StartOpening sets WAIT1 for 4 s, OpeningWait1TO sets WAIT2 for 2 s and
		// OpeningWait2TO sets DEL for 4 s. OpeningDelTO then calls OpeningEnd 2 s later, about 12
		// s in all.
		if( opening == OPENING.WAIT1 )
		{
			if( timer > 0 )
			{
				timer -= Time.deltaTime;
				if( timer <= 0 )
				{
					OpeningWait1TO();
				}
			}
		} 
		else if( opening == OPENING.WAIT2 )
		{
			if( timer > 0 )
			{
				timer -= Time.deltaTime;
				if( timer <= 0 )
				{
					OpeningWait2TO();
				}
			}
		}
		else if( opening == OPENING.DEL )
		{
			if( timer > 0 ){
				timer -= Time.deltaTime;
				if( timer <= 0 )
				{
					// StartCoroutine runs OpeningDelTO up to its first yield straight away, so
					// opening is already INIT before the next frame and the coroutine starts only
					// once.
					StartCoroutine("OpeningDelTO");
				}
			}
		}
	}

	public void StartOpening()
	{
		cm.SetActive( true );
		_endingBgObj.SetActive( true );
		ren_t02.sprite = s2m.t.ending_text[0];
		_endingText02.SetActive( true );
		anim_t02.Play("EndingText");
		opening = OPENING.WAIT1;
		timer = 4.0f;
	}

	public void OpeningWait1TO()
	{
		anim_t02.Play("EndingTextDel");
		opening = OPENING.WAIT2;
		timer = 2.0f;
	}

	public void OpeningWait2TO()
	{
		// Endringテキストを入れ替え
		ren_t02.sprite = s2m.t.ending_text[1];
		anim_t02.Play("EndingText");
		opening = OPENING.DEL;
		timer = 4.0f;
	}

	IEnumerator OpeningDelTO()
	{
		anim_t02.Play("EndingTextDel");
		anim_bg.Play("BgDel");
		opening = OPENING.INIT;
		yield return new WaitForSeconds(2.0f);
		s2m.OpeningEnd();
		_endingBgObj.SetActive( false );
		_endingText02.SetActive( false );
	}

	public void DispEndingText02( int no )
	{
		_endingBgObj.SetActive( true );
		// Alpha is forced to 1 on the background and the text, so both appear at full opacity at
		// once, whatever alpha an earlier animation left.
		Color c = ren_bg.color;
		c.a = 1.0f;
		ren_bg.color = c;
		ren_t02.sprite = s2m.t.ending_text[no];
		_endingText02.SetActive( true );
		c = ren_t02.color;
		c.a = 1.0f;
		ren_t02.color = c;
	}

	public void DelEndingText02()
	{
		_endingBgObj.SetActive( false );
		_endingText02.SetActive( false );
	}

	public void DispEndingText02Anim( int no )
	{
		ren_t02.sprite = s2m.t.ending_text[no];
		_endingText02.SetActive( true );
		anim_t02.Play("EndingText");
	}

	public void DispEndingText03Anim( int no )
	{
		ren_t03.sprite = s2m.t.ending_text[no];
		_endingText03.SetActive( true );
		anim_t03.Play("EndingText");
	}

	public void DelEndingText02Anim()
	{
		anim_t02.Play("EndingTextDel");
	}

	public void DelEndingText03Anim()
	{
		anim_t03.Play("EndingTextDel");
	}

	public void DispCredit( int no )
	{
		ren_t02.sprite = s2m.t.ending_text[no];
		_endingText02.SetActive( true );
		anim_t02.Play("EndingText");
	}

	public void DelCredit()
	{
		anim_t02.Play("EndingTextDel");

	}

	//
	// Sandstorm用
	//
	public void SandStormOneShot( int num )
	{
		_sandObj.SetActive( true );
		_sand.AnimFrame = 0;
		_sand.StartFrame = 0;
		// num 0 shows the first frame paused with no finish callback, so the sand stays visible
		// until something else hides it. A positive num plays that many times, and then
		// SandStormOneShotEnd hides it.
		if( num == 0 ) {
			_sand.PlayCount = 1;
			_sand.AnimationFinished = null;
			_sand.Pause();
			cm.SetActive(true);
		} else {
			_sand.PlayCount = num;
			_sand.AnimationFinished = SandStormOneShotEnd;
			_sand.Play();
		}
	}

	public void SandStormOneShotEnd(SsSprite sp)
	{
		_sand.Pause();
		_sandObj.SetActive( false );
	}

	public void SandStorm()
	{
		// The full sandstorm also starts the storm overlay. One pass of the sand animation then
		// calls SandStormEnd, which stops the storm and notifies s2m.EndSandStorm.
		StartStorm();
		_sandObj.SetActive( true );
		_sand.AnimFrame = 0;
		_sand.StartFrame = 0;
		_sand.PlayCount = 1;
		_sand.AnimationFinished = SandStormEnd;
		_sand.Play();
	}

	public void SandStormEnd(SsSprite sp)
	{
		StopStorm();
		s2m.EndSandStorm();
		_sand.Pause();
		_sandObj.SetActive( false );
	}

	public void StartNight()
	{
		_night.SetActive( true );
		cm.SetActive( true );
	}

	public void StopNight()
	{
		_night.SetActive( false );
		cm.SetActive( false );
	}
	
	/**
	 * 雨の開始
	 */ 
	public void StartRain()
	{
		_rainObj.SetActive( true );
		_rain.AnimFrame = 0;
		_rain.StartFrame = 0;
		// PlayCount 0 keeps the rain repeating until StopRain, StopStorm or DelRain pauses it.
		// Here it runs at half the speed StartStorm uses.
		_rain.PlayCount = 0;
		_rain.Speed = 0.5f;
		_rain.Play();
		cm.SetActive( true );
	}

	/**
	 * 雨の停止
	 */ 
	public void StopRain()
	{
		cm.SetActive( false );
		_rainObj.SetActive( false );
		_rain.Pause();
	}

	/**
	 * 嵐の開始
	 */ 
	public void StartStorm()
	{
		_night.SetActive( true );
		_rainObj.SetActive( true );
		_rain.AnimFrame = 0;
		_rain.StartFrame = 0;
		_rain.PlayCount = 0;
		_rain.Speed = 1;
		_rain.Play();
		cm.SetActive( true );
	}

	/**
	 * 嵐の停止
	 */ 
	public void StopStorm()
	{
		cm.SetActive( false );
		_night.SetActive( false );
		_rainObj.SetActive( false );
		_rain.Pause();
	}
	
	/**
	 * 雨の停止
	 */ 
	public void DelRain()
	{
		// Unlike StopRain and StopStorm, this leaves cm as it is.
		_rain.Pause();
		_rainObj.SetActive( false );
		_night.SetActive( false );
	}

}
