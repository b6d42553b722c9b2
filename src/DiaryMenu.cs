/*
 * Runs the diary menu. Start localizes the button sprites, shows objEvent only when
 * WebMediator.IsEEA() is true and matches the sound sprite to the saved ".SOUNDDISABLE" flag.
 * OnBtDiary and DispDiary play the DispDiary animation, lock the four main buttons and start the
 * diary, and OnBtBack undoes all of this. The shared s2m.isShowAds flag links ad loading when the
 * diary opens to ad showing when it closes. make_event marks a diary opened by DispDiary, so
 * closing that diary notifies s2m.
 */
using UnityEngine;

public class DiaryMenu : MonoBehaviour {
	//
	// 表示位置管理
	// 最初は、右2分の1が表示されていない状態
	// 左側に引き出されるとisDisplayがtrueになる
	//
	public bool isDisplay = false;
	//
	// 移動中フラグ
	//
	public bool isMove = false;

	//
	// ボタン
	//
	public UIButton btCollect = null;
	public UIButton btDiary = null;
	public UIButton btShare = null;
	public UIButton btSound = null;
	public UIButton btPrev = null;
	public UIButton btNext = null;
	public UIButton btBack = null;
	public UIButton btEvent = null;
	public UIButton btAlpaca = null;
	public UIButton btReview = null;
	public UIButton btApps = null;
	
	//
	// イベント用ページ
	//
	public bool next = false;
	public bool prev = false;

	//
	// スプライト切り替え用
	//
	public UISprite spritePrev = null;
	public UISprite spriteNext = null;
	public UISprite spriteBack = null;
	public UISprite spriteAlpaca = null;
	public UISprite spriteReview = null;
	public UISprite spriteApps = null;
	
	//
	// デジアプリとかレビューとかの通常、イベント切り替え用
	//
	public GameObject objEvent = null;
	public GameObject objApps = null;
	//
	// サウンドオフの状態に合わせてボタンを画像切り替え
	//
	public string sound_off = "bt_sound_off";
	public string sound_on = "bt_sound_on";

    //
    // URL付け先変更
    //
    private string ANDROID_MIVERA_URL = "https://play.google.com/store/apps/developer?id=ExampleStudio";
    private string IOS_MIVERA_URL = "itms-apps://itunes.apple.com/developer/example-studio/id000000000";
	private string IOS_URL_OS6 = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=000000000&onlyLatestVersion=true&pageNumber=0&sortOrdering=1&type=Purple+Software";
	private string IOS_URL_OS7 = "itms-apps://itunes.apple.com/app/id000000000";
	private string ANDROID_URL = "market://details?id=com.example.WonderTreeHouse";

    private string EVENT_URL = "http://studio.example/event/wondertreehouse";
	//
	// Animationのコンポーネント
	//
	public Animation anim = null;
	//
	// DiaryBookの中身
	//
	public Diary diary = null;
	//
	// 交換条件獲得中か？
	//
	public bool make_event = false;
	//
	// Manager取得用
	//
	public S2Manager s2m = null;
	//
	// S2オブジェクト取得
	//
	public GameObject s2 = null;
	public AudioSource audio_s2 = null;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation>();
		// Start must run before the handlers, because anim and audio_s2 are assigned only here and
		// the handlers rely on them.
		audio_s2 = s2.GetComponent<AudioSource>();
		// sound_on and sound_off switch to their _en names before the sprite refresh below, so
		// that refresh and later toggles show the localized images.
		if( s2m.d.SYSTEMLANG != GameData.LANG_JP){
			sound_off = "bt_sound_off_en";
			sound_on = "bt_sound_on_en";
			spritePrev.spriteName = "bt_prev_en";
			spriteNext.spriteName = "bt_next_en";
			spriteBack.spriteName = "bt_back_en";
			spriteReview.spriteName = "bt_review_en";
			spriteApps.spriteName = "bt_apps_en";
		}
		// Event非表示用		
		if(WebMediator.IsEEA() == false)
		{
			objEvent.SetActive(false);
		}
        // A stored 0 means sound is on, and 0 is also the default when the key is missing; any
        // other value means sound is off.
        if (PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
        { 
          spriteAlpaca.spriteName = sound_on;
        }
        else
        {
          spriteAlpaca.spriteName = sound_off;
        }

	}

	public void OnBtPull()
	{
		if(!isMove && !isDisplay){
		} else if(!isMove && isDisplay) {
		}
	}

	public void OnBtDiary()
	{
		s2m.s.PlayBt(audio_s2);
		// サウンド有無
        if (PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0)
        {
          spriteAlpaca.spriteName = sound_on;
        }
        else
        {
          spriteAlpaca.spriteName = sound_off;
        }
		anim.Play("DispDiary");
		// The ad is preloaded only when isShowAds is true, the same flag OnBtBack checks before
		// showing one.
		if( s2m.isShowAds ) {
			LoadInterstitialAd();
		}
		btDiary.isEnabled = false;
		btShare.isEnabled = false;
		btSound.isEnabled = false;
		btCollect.isEnabled = false;
		diary.StartDiary();
	}

	public void OnBtBack()
	{
		s2m.s.PlayBt(audio_s2);

		// This alternates on each close. With isShowAds true, the ad loaded at open is shown and
		// the flag drops to false. The next open skips loading and the next close only sets the
		// flag back, so an ad appears on every second close.
		if( s2m.isShowAds ) {
			// 2回に1回広告表示
			ShowInterstitialAd();
			s2m.isShowAds = false;
		} else {
			s2m.isShowAds = true;
		}


		anim.Play("FadeDiary");

		btDiary.isEnabled = true;
		btShare.isEnabled = true;
		btSound.isEnabled = true;
		btCollect.isEnabled = true;
		// Only DispDiary sets make_event, so only that path reports DiaryEndNotice. Clearing the
		// flag first stops a second Back from reporting again.
		if(make_event){
			make_event = false;
			s2m.DiaryEndNotice();
		}
		diary.EndDiary();
	}
	
	/// <summary>
	/// Opens the diary for event ev without a button sound or an ad preload, and sets make_event
	/// for OnBtBack.
	/// </summary>
	public void DispDiary(int ev)
	{
		make_event = true;
		anim.Play("DispDiary");
		btDiary.isEnabled = false;
		btShare.isEnabled = false;
		btSound.isEnabled = false;
		btCollect.isEnabled = false;
		diary.StartDiaryEvent(ev);
	}
	
	public void DiaryDispFinish()
	{
		diary.DispDiary();
	}
	
	public void EndFadeText()
	{
		diary.EndMakePageAnim();
	}
	
	public void OnBtAlpaca()
	{

        if(PlayerPrefs.GetInt(".SOUNDDISABLE", 0) == 0 )
		{
			spriteAlpaca.spriteName = sound_off;
			s2m.s.PlayStop(audio_s2);
			PlayerPrefs.SetInt(".SOUNDDISABLE", 1);
			PlayerPrefs.Save();
		}
        else
		{
			spriteAlpaca.spriteName = sound_on;
			// The flag is set to 0 before PlayBt and PlayBGM, because both check it and would stay
			// silent otherwise.
			PlayerPrefs.SetInt(".SOUNDDISABLE", 0);
			PlayerPrefs.Save();
			s2m.s.PlayBt(audio_s2);	
			// PlayBGM starts first and OBJLV then overrides it. At 15 playback stops, at 16 or 17
			// PlayNormalRain replaces it, at 18 PlayRain does, and any other level keeps the BGM.
			s2m.s.PlayBGM(audio_s2);

			// ここで、この時間帯BGMにしてあげる
			if(s2m.d.OBJLV == 15){
				s2m.s.PlayStop(audio_s2);
			} else if(s2m.d.OBJLV == 16 || s2m.d.OBJLV == 17){
				s2m.s.PlayNormalRain(audio_s2);
			} else if(s2m.d.OBJLV == 18 ){
				s2m.s.PlayRain(audio_s2);
			}
		}
	}

	public void OnBtReview()
	{
		s2m.s.PlayBt(audio_s2);
		RequestReview();
	}
	
	public void OnBtApps()
	{
		s2m.s.PlayBt( audio_s2 );

		Application.OpenURL(ANDROID_MIVERA_URL);

	}
	
	public void OnBtEvent()
	{
		s2m.s.PlayBt(audio_s2);
		RequestEvent();
	}

	public void LoadInterstitialAd()
	{
		WebMediator.LoadInterstitial();
	}

	public void ShowInterstitialAd()
	{
		WebMediator.ShowInterstitial();
	}

	public void interstitialAdShowed()
	{
		Debug.Log("interstitialAdShowed");
	}

	public void interstitialAdLoaded()
	{
		Debug.Log("interstitialAdLoaded");
	}

	void RequestEvent() {
		WebMediator.SetConsentForm();
	}

	void RequestReview() {
		Application.OpenURL(ANDROID_URL);
	}


}
