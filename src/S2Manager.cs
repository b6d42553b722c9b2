/*
 * Runs one scene's game loop. A saved main state goes from NEUTRAL to COLLECT on a button press,
 * to COLLECTEND when a wall-clock timer fills, then to MAKE on a second press; when MAKE finishes,
 * d.OBJLV rises and the objects are rebuilt. Entries of child wander between field00 slots or walk
 * route_map waypoint lists toward touched objects. They are tracked by parallel arrays such as
 * start_id, target_id and route_index plus head counts in target_num, which the public notice
 * methods advance. Forced events flagged in PlayerPrefs hold the state at NOTOUCH until done; the
 * one at d.LV 10 starts chained ending coroutines, and EndingFin then resets saved progress and
 * calls InitGame.
 */
using UnityEngine;
using System.Collections;

public class S2Manager : GameScene {
	public enum MAIN_STATE {
		NEUTRAL = 0,
		COLLECT,		
		COLLECTEND,
		MAKE,
		NOTOUCH,
	};
	/// <summary>
	/// InitGame restores this from the ".S2MAINSTATE" key, and SetMainState writes it back on every
	/// change, so a restart resumes the same phase.
	/// </summary>
	MAIN_STATE m_state = 0;

	public enum SUB_STATE {
		NOTHING = 0,
		EVENT,
		DIARY,
	};
	/// <summary>
	/// Only EVENT has an effect: it blocks OnTouch and SetTarget while a forced event plays.
	/// ForceEventStart and ForceEventEndNotice set it directly without saving it.
	/// </summary>
	SUB_STATE s_state = 0;

	/// <summary>
	/// WORKERTOP is the first child index sent to collect while d.OBJLV is below 14. PLAYERMAX
	/// bounds the children that wander or take targets during COLLECT. With 2 and 2, children 0 and
	/// 1 keep playing and children from 2 up go to collect.
	/// </summary>
	public int WORKERTOP = 2;
	public int WORKERMAX = 3;
	public int PLAYERMAX = 2;

	//UI
	public UISprite btCollectSs;
	public UISlider collect_bar = null;
	public float timer;
	/// <summary>
	/// Collect end as DateTime ticks (100-nanosecond units), saved as a string under
	/// ".COLLECT_ENDTIME" so progress survives restarts.
	/// </summary>
	public long collect_end_time;

	public GameObject progressObj = null;

	public Worker worker;

	//child
	public Child[] child;
	/// <summary>
	/// childPos[i] is the field00 slot child i stands on, with -1 meaning none. field00Chk[n] is
	/// the child holding slot n, or -1 when free. GetNextPosField0 keeps the two in step.
	/// </summary>
	public int[] childPos;
	public GameObject[] field00;
	public int[] field00Chk;

	//event
	public GameObject forceEvent;
	public GameObject event1;
	public GameObject event2;
	public GameObject[] forceEventPos;
	public GameObject lax_event1;
	public GameObject lax_event2;
	public GameObject lax_event3;
	public GameObject lax_event4;
	public GameObject lax_event5;

	//object
	public GameObject objLand;
	public GameObject objBgTrShadow;
	public GameObject objTrShadow;
	public GameObject objAllShadow;
	public GameObject objLeafF;

	public GameObject rainObj;
	public SsSprite rain;

	public GameObject mainMenu;
	public Sprite tex_land;

	public GameObject endwall;
	public Animation anim_ew;
	public ParticleSystem endparticle;
	public GameObject objParticle;

	/// <summary>
	/// Values index both dimensions of route_map, the route array of waypoint objects and
	/// target_num. ArriveTargetNotice, EventLaxFinish and CollectFinish resolve a FIELD waypoint to
	/// the child's own field00 slot instead of a route entry.
	/// </summary>
	public enum TARGET {
		FIELD = 0,
		BASE,
		GLASS,
		LADDER_T,
		LADDER_B,
		BATH,
		TABLE,
		SOFA,
		SWING,
		COLLECT,
		FADE,
	};
	/// <summary>
	/// Walking speed for object visits. EventLaxFinish lowers it by 20 per child index on the way
	/// back, so with 200 child 3 returns at 140.
	/// </summary>
	public float lax_speed = 200.0f;
	/// <summary>
	/// Width of each route_map row: a route holds at most four waypoints and ends at the fourth or
	/// at the first -1.
	/// </summary>
	public const int ROUTEMAX = 4;
	/// <summary>
	/// Per-child route state, indexed by child. start_id is where the current route began and
	/// target_id its destination, or -1 when the child only wanders. current_id is the last
	/// waypoint reached and route_index the step in route_map[start_id, target_id].
	/// </summary>
	public int[] start_id;
	public int[] target_id;
	public int[] current_id;
	public int[] route_index;
	/// <summary>
	/// Indexed by TARGET, counting children heading to or staying at each target. SetTarget refuses
	/// a target whose count has reached GameData.CHILDMAX.
	/// </summary>
	public int[] target_num;
	/// <summary>
	/// eventlax[i] is the waypoint where child i is busy at an object, or -1. EventLaxFinish finds
	/// children by it, and SetTarget and StartCollect release the object when they pull a busy
	/// child away.
	/// </summary>
	public int[] eventlax;
	public GameObject[] route;

	/// <summary>
	/// Route table indexed [start, target, step]. Each cell lists the TARGET waypoints walked in
	/// order, padded with -1, and the diagonal is all -1. For example route_map[FIELD, BASE] is {4,
	/// 3, 1}: LADDER_B, LADDER_T, then BASE. Rows toward FIELD end in 0, which the notice methods
	/// turn into the child's field00 slot.
	/// </summary>
	public int[,,] route_map = new int[11,11,4] /* Start, Target, Index */ {
		//field
		{
			{ -1, -1, -1, -1},
			{  4,  3,  1, -1},
			{  4,  3,  2, -1},
			{  4,  3, -1, -1},
			{  4, -1, -1, -1},
			{  5, -1, -1, -1},
			{  6, -1, -1, -1},
			{  6,  7, -1, -1},
			{  8, -1, -1, -1},
			{  9, -1, -1, -1},
			{  5,  9, 10, -1},
		},
		//base
		{
			{  3,  4,  0, -1},
			{ -1, -1, -1, -1},
			{  2, -1, -1, -1},
			{  3, -1, -1, -1},
			{  3,  4, -1, -1},
			{  3,  4,  5, -1},
			{  3,  4,  6, -1},
			{  3,  4,  6,  7},
			{  3,  4,  8, -1},
			{  3,  4,  9, -1},
			{  3,  4,  9, 10},
		},
		//glass
		{
			{  3,  4,  0, -1},
			{  1, -1, -1, -1},
			{ -1, -1, -1, -1},
			{  3, -1, -1, -1},
			{  3,  4, -1, -1},
			{  3,  4,  5, -1},
			{  3,  4,  6, -1},
			{  3,  4,  6,  7},
			{  3,  4,  8, -1},
			{  3,  4,  9, -1},
			{  3,  4,  9, 10},
		},
		//ladder_t
		{
			{  4,  0, -1, -1},
			{  1, -1, -1, -1},
			{  2, -1, -1, -1},
			{ -1, -1, -1, -1},
			{  4, -1, -1, -1},
			{  4,  5, -1, -1},
			{  4,  6, -1, -1},
			{  4,  6,  7, -1},
			{  4,  8, -1, -1},
			{  4,  9, -1, -1},
			{  4,  9, 10, -1},
		},
		//ladder_b
		{
			{  0, -1, -1, -1},
			{  3,  1, -1, -1},
			{  3,  2, -1, -1},
			{  3, -1, -1, -1},
			{ -1, -1, -1, -1},
			{  5, -1, -1, -1},
			{  6, -1, -1, -1},
			{  6,  7, -1, -1},
			{  8, -1, -1, -1},
			{  9, -1, -1, -1},
			{  9, 10, -1, -1},
		},
		//bath
		{
			{  0, -1, -1, -1},
			{  4,  3,  1, -1},
			{  4,  3,  2, -1},
			{  4,  3, -1, -1},
			{  4, -1, -1, -1},
			{ -1, -1, -1, -1},
			{  6, -1, -1, -1},
			{  6,  7, -1, -1},
			{  8, -1, -1, -1},
			{  9, -1, -1, -1},
			{  9, 10, -1, -1},
		},
		//table
		{
			{  0, -1, -1, -1},
			{  4,  3,  1, -1},
			{  4,  3,  2, -1},
			{  4,  3, -1, -1},
			{  4, -1, -1, -1},
			{  5, -1, -1, -1},
			{ -1, -1, -1, -1},
			{  7, -1, -1, -1},
			{  8, -1, -1, -1},
			{  9, -1, -1, -1},
			{  9, 10, -1, -1},
		},
		//sofa
		{
			{  6,  0, -1, -1},
			{  6,  4,  3,  1},
			{  6,  4,  3,  2},
			{  6,  4,  3, -1},
			{  6,  4, -1, -1},
			{  6,  5, -1, -1},
			{  6, -1, -1, -1},
			{ -1, -1, -1, -1},
			{  6,  8, -1, -1},
			{  6,  9, -1, -1},
			{  6,  9, 10, -1},
		},
		//swing
		{
			{  0, -1, -1, -1},
			{  4,  3,  1, -1},
			{  4,  3,  2, -1},
			{  4,  3, -1, -1},
			{  4, -1, -1, -1},
			{  5, -1, -1, -1},
			{  6, -1, -1, -1},
			{  6,  7, -1, -1},
			{ -1, -1, -1, -1},
			{  9, -1, -1, -1},
			{  9, 10, -1, -1},
		},
		//collect
		{
			{  0, -1, -1, -1},
			{  4,  3,  1, -1},
			{  4,  3,  2, -1},
			{  4,  3, -1, -1},
			{  4, -1, -1, -1},
			{  5, -1, -1, -1},
			{  6, -1, -1, -1},
			{  6,  7, -1, -1},
			{  8, -1, -1, -1},
			{ -1, -1, -1, -1},
			{ 10, -1, -1, -1},
		},
		//fade
		{
			{  9,  5,  0, -1},
			{  9,  4,  3,  1},
			{  9,  4,  3,  2},
			{  9,  4,  3, -1},
			{  9,  4, -1, -1},
			{  9,  5, -1, -1},
			{  9,  6, -1, -1},
			{  9,  6,  7, -1},
			{  9,  8, -1, -1},
			{  9, -1, -1, -1},
			{ -1, -1, -1, -1},
		},
	};

	//object
	public EventObj _base;
	/// <summary>
	/// ChangeObjLevel, MakeObj and the storm helpers drive these objects together. AddChild and
	/// ReleaseChild map TARGET.BASE to box, not to _base.
	/// </summary>
	public EventObj roof;
	public EventObj base_shadow;
	public EventObj bath;
	public EventObj box;
	public EventObj fence;
	public EventObj glass;
	public EventObj ladder;
	public EventObj sofa;
	public EventObj swing;
	public EventObj table;

	public DiaryMenu diary;

	public UIButton btDiary;
	public UIButton btShare;
	public UIButton btAlpaca;
	public UIButton btCollect;

	public SsSprite _btCollect;

	/// <summary>
	/// Three digit sprites for the gauge percentage, index 0 being the hundreds place.
	/// sprite_num[NUMBERNULL] is the blank used for suppressed digits.
	/// </summary>
	public UISprite[] gauge_num;
	public const int GAUGEDIGIT = 3;
	public const int NUMBERNULL = 10;
	public string[] sprite_num = {
		"number_00",
		"number_01",
		"number_02",
		"number_03",
		"number_04",
		"number_05",
		"number_06",
		"number_07",
		"number_08",
		"number_09",
		"number_null",
	};

	public Ghost ghost;

	public UISprite BtSound;
	public UISprite BtShare;
	public UISprite BtDiary;

	public SsSprite _tree;
	public SsSprite _leaf;
	public SsSprite _bg_f_tree;
	public SsSprite _bg_b_tree;
	public SsSprite _shadow_night;
	public SsAnimation _treeAnim;
	public SsAnimation _leafAnim;
	public SsAnimation _bg_f_treeAnim;
	public SsAnimation _bg_b_treeAnim;

	public Effect effect;

	public GameObject mc;			//maincamera

	public Animation anim_mc;		//maincametaのanimation

	public GameObject objEnding;
	public SsSprite ending;
	public EndingLylic endingLylic;
	public bool endingFin;

	public bool isShowPR;

	public SpriteRenderer ren_laxev1;
	public SpriteRenderer ren_laxev2;
	public SpriteRenderer ren_laxev3;
	public SpriteRenderer ren_laxev4;
	public SpriteRenderer ren_laxev5;
	public SpriteRenderer ren_ev1;
	public SpriteRenderer ren_land;
	public SpriteRenderer ren_pro;
	public Animation anim_ev1;
	public AudioSource myAudio;

	/// <summary>
	/// While _storelink_view is true, OnGUI draws _texture in _rect_view and Update hit-tests the
	/// four rects, which InitRecomend sizes in GUI coordinates.
	/// </summary>
	public bool _storelink_view;
	public Rect _rect_view;
	public Rect _rect_alpaca;
	public Rect _rect_alpaca2;
	public Rect _rect_giraffe;
	public Rect _rect_back;
	public Texture2D _texture;

	public bool isShowAds;
	/// <summary>
	/// Stays set for the life of a Share coroutine, so RequestTweet ignores taps until it ends.
	/// </summary>
	private bool m_ImageSaving;

	public SsAnimation es2;
	public SsAnimation es3;
	public SsAnimation es4;
	public SsAnimation es5;
	public SsAnimation es6;
	public SsAnimation es7;
	public SsAnimation es8;
	
	// Use this for initialization
	void Start () {
		// Renderers and anim_ev1 are cached before InitGame, because InitGame's ForceEventCheck
		// plays anim_ev1 and the language swap below needs the renderers.
		SceneStart();

		ren_laxev1 = lax_event1.GetComponent<SpriteRenderer>();
		ren_laxev2 = lax_event2.GetComponent<SpriteRenderer>();
		ren_laxev3 = lax_event3.GetComponent<SpriteRenderer>();
		ren_laxev4 = lax_event4.GetComponent<SpriteRenderer>();
		ren_laxev5 = lax_event5.GetComponent<SpriteRenderer>();
		ren_ev1 = event1.GetComponent<SpriteRenderer>();
		anim_ev1 = event1.GetComponent<Animation>();

		myAudio = GetComponent<AudioSource>();

		// When d.SYSTEMLANG is not GameData.LANG_JP, the button sprites and the event marker
		// sprites are swapped.
		if (d.SYSTEMLANG != GameData.LANG_JP) {
			BtSound.spriteName = "bt_alpaca_en";
			BtShare.spriteName = "bt_tweet_en";
			BtDiary.spriteName = "bt_diary_en";

			ren_laxev1.sprite = t.s2_l_event;
			ren_laxev2.sprite = t.s2_l_event;
			ren_laxev3.sprite = t.s2_l_event;
			ren_laxev4.sprite = t.s2_l_event;
			ren_laxev5.sprite = t.s2_l_event;
			ren_ev1.sprite = t.s2_f_event;
		}

		InitRecomend();
		InitGame();
	}

	/// <summary>
	/// Lays out the overlay from a 640-pixel-wide reference. On a 640-wide screen the panel is 520
	/// wide and 716.56 tall, centered, and the back button is 104 by 124.8 at its bottom-left.
	/// Three 416 by 208 link rects stack downward from the back button's right edge, starting 83.2
	/// below the panel top.
	/// </summary>
	void InitRecomend() {
		_storelink_view = false;

		float base_width = Screen.width / 640f * 520f;
		float base_height = base_width * 1.378f;

		_rect_view = new Rect(Screen.width/2 - base_width/2, Screen.height/2 - base_height/2, base_width, base_height);

		base_width = _rect_view.width / 5f;
		base_height = base_width * 1.2f;
		_rect_back = new Rect(_rect_view.xMin, _rect_view.yMax - base_height, base_width, base_height);
		
		base_width = _rect_view.width * 0.8f;
		base_height = base_width * 0.5f;
		_rect_alpaca = new Rect(_rect_back.xMax, _rect_view.yMin + base_height * 0.4f, base_width, base_height);
		_rect_alpaca2 = new Rect(_rect_alpaca.xMin, _rect_alpaca.yMax, base_width, base_height);
		_rect_giraffe = new Rect(_rect_alpaca2.xMin, _rect_alpaca2.yMax, base_width, base_height);
	}

	void InitGame() {
		lax_event1.SetActive(false);
		lax_event2.SetActive(false);
		lax_event3.SetActive(false);
		lax_event4.SetActive(false);
		lax_event5.SetActive(false);

		// Effects and the ending wall are reset here, so a second pass through InitGame after
		// EndingFin starts without them.
		mainMenu.SetActive(true);
		endparticle.Pause();
		endwall.SetActive(false);
		objEnding.SetActive(false);

		_treeAnim = _tree.Animation;
		_leafAnim = _leaf.Animation;
		_bg_f_treeAnim = _bg_f_tree.Animation;
		_bg_b_treeAnim = _bg_b_tree.Animation;

		// tex_land keeps the daytime land sprite, so SetDaytime can restore it after night or
		// storm looks swap it.
		ren_pro = progressObj.GetComponent<SpriteRenderer>();
		ren_land = objLand.GetComponent<SpriteRenderer>();
		tex_land = ren_land.sprite;
		
		// s_state is never restored; a forced event still pending is shown again by
		// ForceEventCheck below.
		m_state = (MAIN_STATE)PlayerPrefs.GetInt(".S2MAINSTATE", (int)MAIN_STATE.NEUTRAL);
		s_state = SUB_STATE.NOTHING;
		collect_bar.sliderValue = 0f;

		ghost.StopRun();

		// A saved MAKE reopens as COLLECTEND. The gauge starts at 0 here, so the drain in Update
		// would not run; instead the button offers making again.
		if(m_state == MAIN_STATE.MAKE) {
			m_state = MAIN_STATE.COLLECTEND;
		}

		// NOTOUCH is kept only at d.OBJLV 18, where MakingEndNotice sets it as the final state.
		if(m_state == MAIN_STATE.NOTOUCH && d.OBJLV != 18) {
			m_state = MAIN_STATE.COLLECTEND;
		}

		if(m_state == MAIN_STATE.NEUTRAL) {
			_btCollect.Animation = a.p_start;
			
		} else if(m_state == MAIN_STATE.COLLECT) {
			_btCollect.Animation = a.p_work;

			string value = PlayerPrefs.GetString(".COLLECT_ENDTIME");
			
			// Without a saved end time the end is taken as now, so progress reads 1 and the
			// collect finishes at once.
			if(value != string.Empty)
				collect_end_time = System.Convert.ToInt64(value);
			else
				collect_end_time = System.DateTime.Now.Ticks;
			
			collect_bar.sliderValue = GetProgressTime();
			
			// The exact comparison works because GetProgressTime returns the literal 1.0f once the
			// end time has passed.
			if(collect_bar.sliderValue == 1.0f) {
				SetMainState((int)MAIN_STATE.COLLECTEND);
				_btCollect.Animation = a.p_make;
			}
		}	else if(m_state == MAIN_STATE.COLLECTEND) {
			_btCollect.Animation = a.p_make;
			collect_bar.sliderValue = 1f;
		}

		SetCollectGauge(collect_bar.sliderValue);
		SetProgressObj();
		
		// Each childPos entry must already be a valid field00 index here.
		for(int i = 0; i < GameData.CHILDMAX; i++)
			child[i].Init(i, field00[childPos[i]].transform.position);

		// During COLLECT only the first PLAYERMAX children wander; StartCollect sends the rest
		// along the collect route.
		if (m_state == MAIN_STATE.NEUTRAL || m_state == MAIN_STATE.COLLECTEND || m_state == MAIN_STATE.NOTOUCH) {
			for (int i = 0; i < GameData.CHILDMAX; i++) {
				SetAction(i);
			}
			ghost.StartRun();
		} else if (m_state == MAIN_STATE.COLLECT) {
			for (int id = 0; id < PLAYERMAX; id++) {
				SetAction(id);
			}
			StartCollect();
			ghost.StartRun();
		}
 
		// ForceEventCheck runs after the state setup, so a pending forced event overrides the
		// restored state with NOTOUCH.
		ChangeObjLevel();

 		ForceEventCheck();

		s.PlayBGM(myAudio);

		// On first run (.INITGAME at 0) the menu is hidden and the opening plays; OpeningEnd sets
		// the flag.
		if(PlayerPrefs.GetInt(".INITGAME", 0) == 0) {
			mainMenu.SetActive(false);
			effect.StartOpening();
		}
		
		// Every level from 14 to 18 takes the same call, and StartChildAction then applies that
		// level's child visibility.
		if(d.OBJLV == 14) {
			StartChildAction();
		} else if(d.OBJLV == 15) {
			StartChildAction();
		} else if(d.OBJLV == 16) {
			StartChildAction();
		} else if(d.OBJLV == 17) {
			StartChildAction();
		} else if(d.OBJLV == 18) {
			StartChildAction();
		}

		isShowAds = false;
	}

	public void OpeningEnd() {
		// isShowPR turns on after at least one completed playthrough, which EndingFin counts in
		// .PLAYEND.
		if(1 <= PlayerPrefs.GetInt(".PLAYEND", 0))
			isShowPR = true;

		mainMenu.SetActive(true);
		diary.OnBtDiary();
		
		PlayerPrefs.SetInt(".INITGAME", 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Gives child i its next wandering move, after hiding children absent at the current level: 1
	/// and 2 at d.OBJLV 15, 2 from 16 and 3 from 17. Staying on the same slot stops the child
	/// instead of moving it.
	/// </summary>
	void SetAction(int i) {
		if(d.OBJLV == 15) {
			if(i == 1 || i == 2) {
				child[i].DoInactive();
				return;
			}
		}

		if(d.OBJLV >= 16 && i == 2) {
			child[i].DoInactive();
			return;
		}

		if(d.OBJLV >= 17 && i == 3) {
			child[i].DoInactive();
			return;
		}

		int origin = childPos[i];
		int next = GetNextPosField0(i);

		

		if(origin == next) {
			child[i].Stop();
		} else {
			child[i].Move(field00[next].transform.position);
		}
	}

	public void EndActionNotice(int i) {
		// Every state except MAKE re-issues a move, so wandering continues as a chain of one move
		// per notice; during MAKE the chain breaks.
		if (m_state == MAIN_STATE.NEUTRAL || m_state == MAIN_STATE.COLLECT || m_state == MAIN_STATE.COLLECTEND || m_state == MAIN_STATE.NOTOUCH) {
			SetAction(i);
		}
	}
	
	/// <summary>
	/// Picks the slot for child i's next move. Each round has a one-in-three chance of staying,
	/// since Random.Range(0, 3) returns 0, 1 or 2. Otherwise a random slot is claimed if free or
	/// kept if it is already the child's own; a slot held by another child starts another round.
	/// Example: child 1 on slot 4 draws free slot 7, so field00Chk[7] becomes 1, field00Chk[4]
	/// becomes -1 and childPos[1] becomes 7.
	/// </summary>
	int GetNextPosField0(int i) {
		int ret = -1;
		bool f = true;
		
		while(f) {	
			if(Random.Range(0, 3) == 0) {
				f = false;
				ret = childPos[i];
			} else {
				// field00 and field00Chk must have FIELD00MAX entries.
				int n = Random.Range(0, GameData.FIELD00MAX);
				
				if(field00Chk[n] == -1) {
					f = false;
					field00Chk[n] = i;
					// The old slot is freed only when the child had one.
					if(childPos[i] != -1)
						field00Chk[childPos[i]] = -1;
					childPos[i] = n;
					ret = n;
				} else if(field00Chk[n] == i) {
					f = false;
					childPos[i] = n;
					ret = n;
				}
			}
		}

		return ret;
	}

	void Update () {
		// Input.mousePosition counts y from the bottom while GUI rects count from the top, hence
		// the flip.
		if(_storelink_view && Input.GetMouseButtonUp(0)) {
			Vector3 touchPos = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

			if(_rect_back.Contains(touchPos)) {
				s.PlayBt(myAudio);
				_texture = null;
				_storelink_view = false;
				AlpacaUnDisp();
			} else if(_rect_alpaca.Contains(touchPos)) {
				RequestURLAlpaca();
			} else if(_rect_alpaca2.Contains(touchPos)) {
				RequestURLAlpaca2();
			} else if(_rect_giraffe.Contains(touchPos)) {
				RequestURLGiraffe();
			}
		}

		if(m_state == MAIN_STATE.NEUTRAL) {
		
		} else if(m_state == MAIN_STATE.COLLECT) {
			// Progress is recomputed from the clock each frame, so time spent with the app closed
			// counts toward the collect.
			collect_bar.sliderValue = GetProgressTime();

			SetCollectGauge(collect_bar.sliderValue);
			SetProgressObj();
			
			// CollectFinish runs before the state change, so the collecting children are sent home
			// once.
			if(collect_bar.sliderValue >= 1.0f) {
				CollectFinish();
				SetMainState((int)MAIN_STATE.COLLECTEND);
				_btCollect.Animation = a.p_make;
			}
		} else if(m_state == MAIN_STATE.COLLECTEND) {
		
		} else if(m_state == MAIN_STATE.MAKE) {
			// The gauge drains 0.05 per frame, so a full bar empties in about 20 frames. Once it
			// is clamped to 0, this branch stops until the next MAKE.
			if(0 < collect_bar.sliderValue) {		// interactive check
				collect_bar.sliderValue -= 0.05f;

				if(collect_bar.sliderValue <= 0.0f) {
					collect_bar.sliderValue = 0f;
					SetProgressObj();

					// The level rises and the objects rebuild only below 18; d.LV is looked up
					// from d.objLv2Level for the new d.OBJLV.
					if(d.OBJLV < 18) {
						d.OBJLV++;
						d.LV = d.objLv2Level[d.OBJLV];
						MakingStart();
					}
				}
				SetCollectGauge(collect_bar.sliderValue);
			}
		}

		OnTouch();
	}

	void OnGUI() {
		if(_storelink_view){
			GUI.DrawTexture(_rect_view, _texture);
		}
	}

	/// <summary>
	/// NEUTRAL starts a collect and COLLECTEND starts making; presses in other states do nothing.
	/// SetCollectTime runs before the state is saved, so a restart in COLLECT finds an end time.
	/// </summary>
	void OnBtCollect() {
		if(m_state == MAIN_STATE.NEUTRAL) {
			s.PlayBt(myAudio);
			SetCollectTime();
			_btCollect.Animation = a.p_work;
			SetMainState((int)MAIN_STATE.COLLECT);
			timer = 0;
			StartCollect();
		} else if(m_state == MAIN_STATE.COLLECTEND) {
			s.PlayBt(myAudio);
			SetMainState((int)MAIN_STATE.MAKE);
			_btCollect.Animation = a.p_notouch;
		}
	}

	/// <summary>
	/// Every change is written and flushed with PlayerPrefs.Save at once.
	/// </summary>
	void SetMainState(int sts) {
		m_state = (MAIN_STATE)sts;
		
		PlayerPrefs.SetInt(".S2MAINSTATE", (int)m_state);
		PlayerPrefs.Save();
	}

	void SetSubState(int sts) {
		s_state = (SUB_STATE)sts;
		
		PlayerPrefs.SetInt(".S2SUBSTATE", (int)s_state);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Shows g as a percent of up to three digits. The hundreds sprite is 1 only at 100 or more,
	/// and a leading zero in the tens place is blank. Examples: 0.07 gives 7, shown as blank,
	/// blank, 7; 0.456 gives 45, shown as blank, 4, 5; 1.0 gives 1, 0, 0.
	/// </summary>
	void SetCollectGauge(float g) {
		int fullfill_num = Mathf.FloorToInt(g * 100);
		if(100 <= fullfill_num) {
			gauge_num[0].spriteName = sprite_num[1];
		} else {
			gauge_num[0].spriteName = sprite_num[NUMBERNULL];
		}

		string num = fullfill_num.ToString("000");
		// Only the tens digit is ever blanked; the units digit always shows, so 0 displays as a
		// single 0.
		for(int i = 1; i < GAUGEDIGIT; i++) {
			int n = int.Parse(num.Substring(i,1));
			if(i == 1 && fullfill_num < 100 && n == 0) {
				gauge_num[i].spriteName = sprite_num[NUMBERNULL];
			} else {
				gauge_num[i].spriteName = sprite_num[n];
			}
		}
	}

	// 収集活動時間の記録
	void SetCollectTime() {
		// The end time is now plus d.GetCollectTime for the current level, in ticks; the start
		// time is saved alongside.
		long start = System.DateTime.Now.Ticks;
		collect_end_time =  start + d.GetCollectTime(d.OBJLV);
		
		PlayerPrefs.SetString(".COLLECT_STARTTIME", start.ToString());
		PlayerPrefs.SetString(".COLLECT_ENDTIME", collect_end_time.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Returns elapsed collect time over the total. diff converts elapsed ticks to tenths of a
	/// second and val is the total in whole seconds, so 0.1 / val * diff is elapsed seconds over
	/// total seconds. Example: a total of 6,000,000,000 ticks (600 s) with 4,500,000,000 remaining
	/// gives diff 1500, val 600 and progress 0.25. Progress moves in 0.1-second steps and is 1 from
	/// the end time on.
	/// </summary>
	float GetProgressTime() {
		float progress_time = 1f;
		long diff;
		float val;

		long time = System.DateTime.Now.Ticks;

		if (time >= collect_end_time) {
			progress_time = 1.0f;
		} else {
			diff = d.GetCollectTime(d.OBJLV) - (collect_end_time - time);
			diff /= 1000000;
			val = (d.GetCollectTime(d.OBJLV) / 10000000);
			progress_time = (0.1f/val) * diff;

		}
		
		return progress_time;
	}

	// 操作全般 ######################################################################
	void OnTouch() {
		// A tap after the ending credits resets the game. The flag is cleared first, so one tap
		// triggers EndingFin once.
		if(endingFin && Input.GetMouseButtonDown(0)) {
			endingFin = false;
			EndingFin();
		}

		// Object taps are ignored while making or while a forced event plays.
		if(m_state == MAIN_STATE.MAKE)
			return;

		if(s_state == SUB_STATE.EVENT)
			return;

		if(Input.GetMouseButtonDown(0)) {
			Vector2 touchPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y);
			// Hits are told apart by GameObject name, so those scene object names must stay as
			// written.
			GameObject hitObj = GetRaycastObj(Camera.main/*2Dカメラ指定*/, touchPos);
			
			if(hitObj != null) {
				if(hitObj.name == "force_event") {
					OnTouchForced();
				} else if(hitObj.name == "event_base") {
					OnTouchBase();
				} else if(hitObj.name == "event_bath") {
					OnTouchBath();
				} else if(hitObj.name == "event_glass") {
					OnTouchGlass();
				} else if(hitObj.name == "event_sofa") {
					OnTouchSofa();
				} else if(hitObj.name == "event_swing") {
					OnTouchSwing();
				}
			}
		}
	}

	/// <summary>
	/// Hides the event markers before ForceEventStart so they cannot be tapped again.
	/// </summary>
	void OnTouchForced() {							// enable on event start event
		s.PlayBt(myAudio);
		forceEvent.SetActive(false);
		event1.SetActive(false);
		event2.SetActive(false);
		ForceEventStart();
	}

	/// <summary>
	/// The touch handlers share one pattern. Each does nothing at locked levels and requires a d.LV
	/// threshold, and for some the matching forced event done. It then sends a child via SetTarget
	/// and sets an .L_ATENTION flag so ChangeObjLevel stops showing that marker.
	/// </summary>
	void OnTouchBase() {
		if (d.OBJLV == 18)
			return;

		if(5 <= d.LV) {
			s.PlayBt(myAudio);
			SetTarget((int)TARGET.BASE);
			lax_event1.SetActive(false);

			PlayerPrefs.SetInt(".L_ATENTION5", 1);
			PlayerPrefs.Save();
		}
	}

	void OnTouchSwing() {
		if(d.OBJLV >= 17)
			return;

		if(6 <= d.LV && PlayerPrefs.GetInt(".F_EVENT_DONE6", 0) == 1) {
			s.PlayBt(myAudio);
			SetTarget((int)TARGET.SWING);
			lax_event2.SetActive(false);
			
			PlayerPrefs.SetInt(".L_ATENTION6", 1);
			PlayerPrefs.Save();
		}
	}

	void OnTouchBath() {
		if (d.OBJLV == 18)
			return;

		if(7 <= d.LV && PlayerPrefs.GetInt(".F_EVENT_DONE7", 0) == 1) {
			s.PlayBt(myAudio);
			SetTarget((int)TARGET.BATH);
			lax_event3.SetActive(false);
			
			PlayerPrefs.SetInt(".L_ATENTION7_1", 1);
			PlayerPrefs.Save();
		}
	}

	void OnTouchSofa() {
		if(d.OBJLV == 13)
			return;

		if (d.OBJLV == 18)
			return;

		if(7 <= d.LV && PlayerPrefs.GetInt(".F_EVENT_DONE7", 0) == 1) {
			s.PlayBt(myAudio);
			SetTarget((int)TARGET.SOFA);
			lax_event4.SetActive(false);
			
			PlayerPrefs.SetInt(".L_ATENTION7_2", 1);
			PlayerPrefs.Save();
		}
	}

	void OnTouchGlass() {
		if (d.OBJLV == 18)
			return;

		if(8 <= d.LV) {
			s.PlayBt(myAudio);
			SetTarget((int)TARGET.GLASS);
			lax_event5.SetActive(false);
			
			PlayerPrefs.SetInt(".L_ATENTION8", 1);
			PlayerPrefs.Save();
		}
	}

	// イベント #####################################################################

	int isLadderAnim(int c_id, int t_id) {
		// Only a step between the two ladder ends, in either direction, uses the climbing
		// animation; every other step walks.
		int ret = S2Animations.C_WALK;

		if(c_id == (int)TARGET.LADDER_B && t_id == (int)TARGET.LADDER_T) {
			ret = S2Animations.C_LADDER;
		} else if(t_id == (int)TARGET.LADDER_B && c_id == (int)TARGET.LADDER_T) {
			ret = S2Animations.C_LADDER;
		}

		return ret;
	}

	/// <summary>
	/// Sends a child toward object id. The first idle child (target_id -1) in the index range is
	/// started from FIELD. If none is idle, up to six random children in that range are tried,
	/// taking the first one not already heading to or standing at id. The range starts at 0, 3 or 4
	/// by d.OBJLV and ends at PLAYERMAX during COLLECT, otherwise at GameData.CHILDMAX.
	/// </summary>
	void SetTarget(int id) {
		if(s_state == SUB_STATE.EVENT)
			return;

		// A target already counting GameData.CHILDMAX children takes no more.
		if(target_num[id] == GameData.CHILDMAX)
			return;

		int dest;
		bool f = false;
		int cnt = (m_state == MAIN_STATE.COLLECT) ? PLAYERMAX : GameData.CHILDMAX;
		int start = 0;
		if (d.OBJLV < 14) {
			start = 0;
		} else if (d.OBJLV == 14 || d.OBJLV == 15) {
			cnt = (m_state == MAIN_STATE.COLLECT) ? PLAYERMAX : GameData.CHILDMAX;
			start = 3;
		} else if (d.OBJLV >= 16) {
			cnt = (m_state == MAIN_STATE.COLLECT) ? PLAYERMAX : GameData.CHILDMAX;
			start = 4;
		}

		int i;
		for(i = start; i < cnt && !f; i++) {
			if(target_id[i] == -1) {
				start_id[i] = (int) TARGET.FIELD;
				current_id[i] = start_id[i];
				target_id[i] = id;
				route_index[i] = 0;

				dest = isLadderAnim(current_id[i], route_map[start_id[i],target_id[i],route_index[i]]);
				child[i].EventLax(route[route_map[start_id[i],target_id[i],route_index[i]]].transform.position, dest, lax_speed);

				// Counts move from FIELD to id, so target_num stays in step with target_id.
				target_num[start_id[i]]--;
				target_num[id]++;
				f = true;
			}
		}

		// Reaching here means every child in the range has a target, so target_id[i] below is
		// never -1.
		if(!f) {
			f = false;
			int c_cnt = 0;
			
			while(!f) {
				int start_i;
				if (d.OBJLV < 14) {
					start_i = 0;
				} else if (d.OBJLV == 14 || d.OBJLV == 15) {
					start_i = 3;
				} else {
					start_i = 4;
				}
				i = Random.Range(start_i, cnt);

				if (target_id[i] != id && current_id[i] != id) {
					// The child restarts from a ladder end. For BASE or GLASS, a child last at
					// LADDER_T starts from LADDER_B, and one last at LADDER_B starts from the
					// waypoint it was walking to unless that is LADDER_T; other targets swap the
					// two ladder ends. The new route is route_map[current, id].
					if (id == (int)TARGET.BASE || id == (int)TARGET.GLASS) {
						if (current_id[i] == (int)TARGET.LADDER_T) {
							current_id[i] = (int)TARGET.LADDER_B;
						} else if (current_id[i] == (int)TARGET.LADDER_B && route_map[start_id[i], target_id[i], route_index[i]] != (int)TARGET.LADDER_T) {
							current_id[i] = route_map[start_id[i], target_id[i], route_index[i]];
						}
					} else {
						if (current_id[i] == (int)TARGET.LADDER_B) {
							current_id[i] = (int)TARGET.LADDER_T;
						} else if (current_id[i] == (int)TARGET.LADDER_T && route_map[start_id[i], target_id[i], route_index[i]] != (int)TARGET.LADDER_B) {
							current_id[i] = route_map[start_id[i], target_id[i], route_index[i]];
						}
					}
					start_id[i] = current_id[i];
					target_num[target_id[i]]--;
					// A child busy at an object is released from it before being redirected.
					if(eventlax[i] != -1) {
						eventlax[i] = -1;
						ReleaseChild(target_id[i]);
					}
					target_id[i] = id;
					route_index[i] = 0;

					dest = isLadderAnim(current_id[i], route_map[start_id[i],target_id[i],route_index[i]]);
					child[i].EventLax(route[route_map[start_id[i],target_id[i],route_index[i]]].transform.position, dest, lax_speed );

					target_num[id]++;
					f = true;
				}
				c_cnt++;
				if(6 == c_cnt)		//意味なく6回以上選ばれたらやめちゃうバカ
					f = true;
			}
		}
	}

	/// <summary>
	/// Handles child i reaching its current waypoint. At the last step (step 3, or the next cell
	/// -1), a FIELD trip ends with a new wandering move and target_id -1, while an object trip
	/// starts the lax event and records the object in eventlax. Otherwise the route advances one
	/// step. Example: route_map[BASE, FIELD] is {3, 4, 0}, so arriving at 3 moves on to 4, then to
	/// 0, which is the child's field00 slot, and the next arrival finishes.
	/// </summary>
	public void ArriveTargetNotice(int i) {	
		if (route_index[i]+1 == ROUTEMAX || route_map[start_id[i], target_id[i], route_index[i]+1] == -1) {
			if (target_id[i] == (int)TARGET.FIELD) {
				SetAction(i);
				current_id[i] = target_id[i];
				target_id[i] = -1;
			} else {
				child[i].EventLaxStart();
				eventlax[i] = route_map[start_id[i],target_id[i],route_index[i]];
				AddChild(target_id[i]);
				
				current_id[i] = target_id[i];
			}
		} else {
			current_id[i] = route_map[start_id[i],target_id[i],route_index[i]];
			route_index[i]++;
			
			GameObject dest = null;
			if(route_map[start_id[i],target_id[i],route_index[i]] == (int)TARGET.FIELD) {
				dest = field00[childPos[i]];
			} else {
				dest = route[route_map[start_id[i],target_id[i],route_index[i]]];
			}
			
			int c_anim = isLadderAnim(current_id[i], route_map[start_id[i],target_id[i],route_index[i]]);
			
			child[i].EventLax(dest.transform.position, c_anim, lax_speed );
		}
	}

	/// <summary>
	/// Forwards the arrival to the matching scene object, with BASE going to box; FIELD and other
	/// ids do nothing.
	/// </summary>
	void AddChild(int id) {
		if(id == (int)TARGET.SWING) {
			swing.AddChild(id);
		} else if(id == (int)TARGET.SOFA) {
			sofa.AddChild(id);
		} else if(id == (int)TARGET.BATH) {
			bath.AddChild(id);
		} else if(id == (int)TARGET.BASE) {
			box.AddChild(id);
		} else if(id == (int)TARGET.GLASS) {
			glass.AddChild(id);
		}
	}

	void ReleaseChild(int id) {
		if(id == (int)TARGET.SWING) {
			swing.ReleaseChild();
		} else if(id == (int)TARGET.SOFA) {
			sofa.ReleaseChild();
		} else if(id == (int)TARGET.BATH) {
			bath.ReleaseChild();
		} else if(id == (int)TARGET.BASE) {
			box.ReleaseChild();
		} else if(id == (int)TARGET.GLASS) {
			glass.ReleaseChild();
		}
	}

	// LAXEVENTが終了したら戻る処理.
	public void EventLaxFinish(int id) {
		// Sends home every child whose eventlax equals id, along route_map[id, FIELD]. Each goes
		// 20 slower per index, so with lax_speed 200, children 0 and 3 move at 200 and 140. Counts
		// move from id to FIELD.
		for(int i = 0; i < GameData.CHILDMAX; i++) {
			if(eventlax[i] == id) {
				eventlax[i] = -1;
				start_id[i] = id;
				target_id[i] = (int) TARGET.FIELD;
				route_index[i] = 0;
				
				GameObject dest = null;
				if(route_map[start_id[i],target_id[i],route_index[i]] == (int)TARGET.FIELD) {
					dest = field00[childPos[i]];
				} else {
					dest = route[route_map[start_id[i],target_id[i],route_index[i]]];
				}
				
				int c_anim = isLadderAnim(current_id[i], route_map[start_id[i],target_id[i],route_index[i]]);
				
				child[i].EventLax(dest.transform.position, c_anim, lax_speed-(20f*i) );

				target_num[id]--;
				target_num[target_id[i]]++;
			}
		}
	}
	
	// Collect Action #################################################################
	void StartCollect() {
		// Sends children from start_i up to GameData.CHILDMAX to FADE, cancelling any object trip:
		// counts move and a busy child is released. Ladder positions are snapped toward LADDER_T
		// before route_map[current, FADE] is read. Speed is 300 minus 20 per index, so child 2
		// walks at 260.
		int collect_id = (int)TARGET.FADE;
		int start_i = WORKERTOP;
		if (d.OBJLV < 14) {
			start_i = WORKERTOP;
		} else if (d.OBJLV == 14 || d.OBJLV == 15) {
			start_i = 3;
		} else if (d.OBJLV >= 16) {
			start_i = 4;
		}

		for (int i = start_i; i < GameData.CHILDMAX; i++) {
			if (current_id[i] == (int) TARGET.LADDER_B) {
				current_id[i] = (int) TARGET.LADDER_T;
			} else if (current_id[i] == (int) TARGET.LADDER_T && route_map[start_id[i], target_id[i], route_index[i]] != (int) TARGET.LADDER_B) {
				current_id[i] = route_map[start_id[i], target_id[i], route_index[i]];
			}
			
			start_id[i] = current_id[i];
			
			// An idle child has no target count to remove.
			if(target_id[i] != -1) {
				target_num[target_id[i]]--;
			}
			
			if(eventlax[i] != -1) {
				eventlax[i] = -1;
				ReleaseChild(target_id[i]);
			}
			
			target_id[i] = collect_id;
			route_index[i] = 0;
			
			int c_anim = isLadderAnim(current_id[i], route_map[start_id[i],target_id[i],route_index[i]]);
			
			child[i].Collect(route[route_map[start_id[i],target_id[i],route_index[i]]].transform.position, c_anim, 300f-(20f*i) );

			target_num[collect_id]++;
		}
	}

	/// <summary>
	/// Same stepping as ArriveTargetNotice, but for the collect route. FADE routes hold no FIELD
	/// waypoint, so the next position always comes from route. On arrival only the child at index
	/// start_i starts worker, so the work begins once per collect.
	/// </summary>
	public void FadeNotice(int i) {
		if(route_index[i]+1 == ROUTEMAX || route_map[start_id[i], target_id[i], route_index[i]+1] == -1) {
			child[i].CollectStart();
			eventlax[i] = route_map[start_id[i],target_id[i],route_index[i]];

			int start_i;
			if (d.OBJLV < 14) {
				start_i = WORKERTOP;
			} else if (d.OBJLV == 14 || d.OBJLV == 15) {
				start_i = 3;
			} else {
				start_i = 4;
			}
			if(i == start_i) {
				worker.StartWork();
			}

			current_id[i] = target_id[i];
		} else {
			current_id[i] = route_map[start_id[i],target_id[i],route_index[i]];
			route_index[i]++;
			
			GameObject dest = null;
			
			dest = route[route_map[start_id[i],target_id[i],route_index[i]]];
			
			int c_anim = isLadderAnim(current_id[i], route_map[start_id[i],target_id[i],route_index[i]]);
			
			child[i].Collect(dest.transform.position, c_anim, 300f-(20f*i) );
		}
	}

	/// <summary>
	/// Ends the collect: stops worker and sends every collecting child home along route_map[FADE,
	/// FIELD], which is {9, 5, 0}, at 300 minus 20 per index. eventlax is cleared directly;
	/// ReleaseChild would do nothing for FADE.
	/// </summary>
	void CollectFinish() {
		worker.EndWork();

		int start_i;
		if (d.OBJLV < 14) {
			start_i = WORKERTOP;
		} else if (d.OBJLV == 14 || d.OBJLV == 15) {
			start_i = 3;
		} else {
			start_i = 4;
		}
		for(int i = start_i; i < GameData.CHILDMAX; i++) {
			eventlax[i] = -1;
			start_id[i] = (int) TARGET.FADE;
			target_id[i] = (int) TARGET.FIELD;
			route_index[i] = 0;
			
			GameObject dest = null;
			if(route_map[start_id[i],target_id[i],route_index[i]] == (int)TARGET.FIELD) {
				dest = field00[childPos[i]];
			} else {
				dest = route[route_map[start_id[i],target_id[i],route_index[i]]];
			}
			
			child[i].CollectEnd(dest.transform.position, 300f-(20f*i) );

			target_num[(int)TARGET.FADE]--;
			target_num[target_id[i]]++;
		}
	}

	// Making Action #################################################################
	void SetProgressObj() {
		// Chooses the build-progress sprite from the gauge. Values up to 0.18, or above 1.0, give
		// stage 0; stages 1 to 5 end at 0.45, 0.6, 0.75, 0.9 and 1.0. Example: 0.5 shows stage 2.
		if(0.18f < collect_bar.sliderValue && collect_bar.sliderValue <= 0.45f) {
			ren_pro.sprite = t.s2_prog_lv[1];
		} else if(0.45f < collect_bar.sliderValue && collect_bar.sliderValue <= 0.6f) {
			ren_pro.sprite = t.s2_prog_lv[2];
		} else if(0.6f < collect_bar.sliderValue && collect_bar.sliderValue <= 0.75f) {
			ren_pro.sprite = t.s2_prog_lv[3];
		} else if(0.75f < collect_bar.sliderValue && collect_bar.sliderValue <= 0.9f) {
			ren_pro.sprite = t.s2_prog_lv[4];
		} else if(0.9f < collect_bar.sliderValue && collect_bar.sliderValue <= 1.0f) {
			ren_pro.sprite = t.s2_prog_lv[5];
		} else {
			ren_pro.sprite = t.s2_prog_lv[0];
		}
	}

	/// <summary>
	/// Starts the build for the level Update has just raised. Markers and object events stop, and
	/// chosen children are forced off their targets at levels 14 and 16. All children hide, ghost
	/// stops except at 14, MakeObj runs, and levels 16 and 18 add their storm effects.
	/// </summary>
	void MakingStart() {
		lax_event1.SetActive(false);
		lax_event2.SetActive(false);
		lax_event3.SetActive(false);
		lax_event4.SetActive(false);
		lax_event5.SetActive(false);

		btDiary.isEnabled = false;

		bath.StopLaxEvent();
		box.StopLaxEvent();
		glass.StopLaxEvent();
		sofa.StopLaxEvent();
		swing.StopLaxEvent();

		if(d.OBJLV == 14) {
			ForcedStopChild(0);
			ForcedStopChild(1);
			ForcedStopChild(2);
		} else if(d.OBJLV == 16) {
			ForcedStopChild(3);
		}

		for(int i = 0; i < GameData.CHILDMAX; i++) {
			child[i].DoInactive();
		}

		if(d.OBJLV != 14)
		ghost.StopRun();

		MakeObj();

		if (d.OBJLV == 16) {
			BabyEffect();
		}
		if (d.OBJLV == 18) {
			CarEffect();
		}
	}

	public void MakingEndNotice() {
		PlayerPrefs.SetInt(".OBJECTLV", d.OBJLV);
		PlayerPrefs.SetInt(".SCENARIOLV", d.LV);
		PlayerPrefs.Save();

		// Level 18 is final: the state becomes NOTOUCH, which InitGame keeps only at that level.
		if (d.OBJLV < 18) {
			SetMainState((int)MAIN_STATE.NEUTRAL);
			_btCollect.Animation = a.p_start;
		} else {
			SetMainState((int)MAIN_STATE.NOTOUCH);
			_btCollect.Animation = a.p_notouch;
		}

		if (d.OBJLV == 15) {
			s.PlayStop(myAudio);
		}
		if (d.OBJLV == 16) {
			effect.StopStorm();
			s.PlayNormalRain(myAudio);
		}
		if (d.OBJLV == 18) {
			s.PlayRain(myAudio);
		}

		ChangeObjLevel();

		diary.DispDiary(0);
	}

	/// <summary>
	/// At d.OBJLV 14 a sand storm plays instead of restarting children; EndSandStorm holds the
	/// ChangeObjLevel and StartChildAction calls for that path.
	/// </summary>
	public void DiaryEndNotice() {
		ForceEventCheck();

		if(d.OBJLV == 14) {
			RabitEffect();
		} else {
			StartChildAction();
		}
	}

	/// <summary>
	/// Applies each level's child visibility and starts movement. At 14 and 15, children 1 and 2
	/// hide and only child 0 gets SetAction. At 16, children 2 and 3 hide and 0 and 1 move. At 17,
	/// child 0 shows with DownAction, 1 to 3 hide and SetAction goes to child 1. At 18 all hide and
	/// the ghosts all start. Below 14 every child shows, but none is given a move here.
	/// </summary>
	void StartChildAction() {
		for(int i = 0; i < GameData.CHILDMAX; i++) {
			if(d.OBJLV == 14) {
				if(i == 1 || i == 2) {
					child[i].DoInactive();
					continue;
				}
			}

			if(d.OBJLV == 15) {
				if(i == 1 || i == 2) {
					child[i].DoInactive();
					continue;
				}
			}
			
			if(d.OBJLV >= 16 && i == 2) {
				child[i].DoInactive();
			} else if(d.OBJLV >= 16 && i == 3) {
				child[i].DoInactive();
			} else if (d.OBJLV == 17 && i == 1) {
				child[i].DoInactive();
			} else if (d.OBJLV == 17 && i == 0) {
				child[i].DoActive();
				child[i].DownAction();
			} else if(d.OBJLV == 18) {
				child[i].DoInactive();
			} else {
				child[i].DoActive();
			}
		}

		if(d.OBJLV == 14) {
			SetAction(0);
		} else if (d.OBJLV == 15) {
			s.PlayStop(myAudio);
			SetAction(0);
		} else if(d.OBJLV == 16) {
			SetAction(0);
			SetAction(1);
			s.PlayNormalRain(myAudio);
			effect.StartRain();
		} else if(d.OBJLV == 17) {
			SetAction(1);
			s.PlayNormalRain(myAudio);
			effect.StartRain();
			effect.StartNight();
		}

		if (d.OBJLV == 18) {
			ghost.StartAll();
			effect.StartStorm();
			s.PlayRain(myAudio);
		} else {
			ghost.StartRun();
		}
	}

	/// <summary>
	/// Returns child i's target slot to FIELD and stops it. It does nothing when the
	/// child has no target.
	/// </summary>
	void ForcedStopChild(int i) {
		if(target_id[i] != -1) 
		{
			target_num[target_id[i]]--;
			target_num[(int)TARGET.FIELD]++;
			current_id[i] = (int)TARGET.FIELD;
			route_index[i] = 0;
			target_id[i] = -1;
			child[i].ForcedStop();
		}
	}

	/// <summary>
	/// Restores the menu, music, level objects and children after a sand storm.
	/// </summary>
	public void EndSandStorm() {
		mainMenu.SetActive(true);
		s.PlayBGM(myAudio);

		ChangeObjLevel();
		StartChildAction();
	}


	/// <summary>
	/// Level-14 storm: hides markers, menu, children and the objects (fence included, sofa left as
	/// it is), plays the long sand sound and switches to the storm look.
	/// </summary>
	void RabitEffect() {
		lax_event1.SetActive(false);
		lax_event2.SetActive(false);
		lax_event3.SetActive(false);
		lax_event4.SetActive(false);
		lax_event5.SetActive(false);

		mainMenu.SetActive(false);
		for(int i = 0; i < GameData.CHILDMAX; i++) {
			child[i].DoInactive();
		}

		s.PlaySandLong(myAudio);
		effect.SandStorm();
		SetStorm();

		_base.DoInactive();
		roof.DoInactive();
		base_shadow.DoInactive();
		bath.DoInactive();
		box.DoInactive();	
		fence.DoInactive();
		glass.DoInactive();
		ladder.DoInactive();
		swing.DoInactive();
		table.DoInactive();
	}

	/// <summary>
	/// Level-16 storm: like RabitEffect, but the menu stays, sofa hides instead of fence, and a
	/// single sand burst plays.
	/// </summary>
	void BabyEffect() {
		lax_event1.SetActive(false);
		lax_event2.SetActive(false);
		lax_event3.SetActive(false);
		lax_event4.SetActive(false);
		lax_event5.SetActive(false);
		
		for(int i = 0; i < GameData.CHILDMAX; i++) {
			child[i].DoInactive();
		}

		s.PlaySandLong(myAudio);
		effect.StartStorm();
		effect.SandStormOneShot(1);
		SetStorm();
		
		_base.DoInactive();
		roof.DoInactive();
		base_shadow.DoInactive();
		bath.DoInactive();
		box.DoInactive();	
		glass.DoInactive();
		ladder.DoInactive();
		sofa.DoInactive();
		swing.DoInactive();
		table.DoInactive();
	}

	/// <summary>
	/// Level-18 storm: like BabyEffect, except child 1 is shown waiting and the ghost runs.
	/// </summary>
	void CarEffect() {
		lax_event1.SetActive(false);
		lax_event2.SetActive(false);
		lax_event3.SetActive(false);
		lax_event4.SetActive(false);
		lax_event5.SetActive(false);

		child[1].DoActive();
		child[1].WaitAction();
		ghost.StartRun();

		s.PlaySandLong(myAudio);
		effect.StartStorm();
		effect.SandStormOneShot(1);
		SetStorm();
		
		_base.DoInactive();
		roof.DoInactive();
		base_shadow.DoInactive();
		bath.DoInactive();
		box.DoInactive();	
		glass.DoInactive();
		ladder.DoInactive();
		sofa.DoInactive();
		swing.DoInactive();
		table.DoInactive();

		ghost.StartRun();
	}

	/// <summary>
	/// Undoes SetNight and SetStorm using the animations and land sprite cached in InitGame.
	/// </summary>
	void SetDaytime() {
		_tree.Animation = _treeAnim;
		_leaf.Animation = _leafAnim;
		_bg_f_tree.Animation = _bg_f_treeAnim;
		_bg_b_tree.Animation = _bg_b_treeAnim;
		ren_land.sprite = tex_land;
		objAllShadow.SetActive(false);
		objBgTrShadow.SetActive(true);
		_shadow_night.Pause();
		objTrShadow.SetActive(true);
	}

	/// <summary>
	/// Night look: night animations are set to frame 0 and paused, so the scene is still. SetStorm
	/// is the same setup with everything playing.
	/// </summary>
	void SetNight() {
		_tree.Animation = a.tree_night;
		_tree.AnimFrame = 0;
		_tree.StartFrame = 0;
		_tree.PlayCount = 0;
		_tree.Pause();
		_leaf.Animation = a.leaf_night;
		_leaf.AnimFrame = 0;
		_leaf.StartFrame = 0;
		_leaf.PlayCount = 0;
		_leaf.Pause();
		_bg_f_tree.Animation = a.bg_f_tree_night;
		_bg_f_tree.AnimFrame = 0;
		_bg_f_tree.StartFrame = 0;
		_bg_f_tree.PlayCount = 0;
		_bg_f_tree.Pause();
		_bg_b_tree.Animation = a.bg_b_tree_night;
		_bg_b_tree.AnimFrame = 0;
		_bg_b_tree.StartFrame = 0;
		_bg_b_tree.PlayCount = 0;
		_bg_b_tree.Pause();
		ren_land.sprite = t.night_land;
		objBgTrShadow.SetActive(false);
		objTrShadow.SetActive(false);
		objAllShadow.SetActive(true);

		_shadow_night.AnimFrame = 0;
		_shadow_night.StartFrame = 0;
		_shadow_night.PlayCount = 0;
		_shadow_night.Pause();
	}

	void SetStorm() {
		_tree.Animation = a.tree_night;
		_tree.AnimFrame = 0;
		_tree.StartFrame = 0;
		_tree.PlayCount = 0;
		_tree.Play();
		_leaf.Animation = a.leaf_night;
		_leaf.AnimFrame = 0;
		_leaf.StartFrame = 0;
		_leaf.PlayCount = 0;
		_leaf.Play();
		_bg_f_tree.Animation = a.bg_f_tree_night;
		_bg_f_tree.AnimFrame = 0;
		_bg_f_tree.StartFrame = 0;
		_bg_f_tree.PlayCount = 0;
		_bg_f_tree.Play();
		_bg_b_tree.Animation = a.bg_b_tree_night;
		_bg_b_tree.AnimFrame = 0;
		_bg_b_tree.StartFrame = 0;
		_bg_b_tree.PlayCount = 0;
		_bg_b_tree.Play();
		ren_land.sprite = t.night_land;
		objBgTrShadow.SetActive(false);
		objTrShadow.SetActive(false);
		objAllShadow.SetActive(true);
		
		_shadow_night.AnimFrame = 0;
		_shadow_night.StartFrame = 0;
		_shadow_night.PlayCount = 0;
		_shadow_night.Play();
	}

	/// <summary>
	/// Like SetStorm, but the tree gets the fallen animation and the leaf layer is left unchanged.
	/// </summary>
	void SetDown() {
		_tree.Animation = a.LoadTreeDown();
		_tree.AnimFrame = 0;
		_tree.StartFrame = 0;
		_tree.PlayCount = 0;
		_tree.Play();
		_bg_f_tree.Animation = a.bg_f_tree_night;
		_bg_f_tree.AnimFrame = 0;
		_bg_f_tree.StartFrame = 0;
		_bg_f_tree.PlayCount = 0;
		_bg_f_tree.Play();
		_bg_b_tree.Animation = a.bg_b_tree_night;
		_bg_b_tree.AnimFrame = 0;
		_bg_b_tree.StartFrame = 0;
		_bg_b_tree.PlayCount = 0;
		_bg_b_tree.Play();
		ren_land.sprite = t.night_land;
		objBgTrShadow.SetActive(false);
		objTrShadow.SetActive(false);
		objAllShadow.SetActive(true);
		
		_shadow_night.AnimFrame = 0;
		_shadow_night.StartFrame = 0;
		_shadow_night.PlayCount = 0;
		_shadow_night.Play();
	}

	/// <summary>
	/// Brings every object to the current level and picks the look: storm at d.OBJLV 18, night from
	/// 15 to 17, daytime below. At 17 and 18 it marks markers that no longer apply as seen. It then
	/// shows each marker whose d.LV threshold is met, whose .L_ATENTION flag is 0 and, where
	/// needed, whose forced event is done. Example: d.LV 7 with .F_EVENT_DONE7 at 1 and both
	/// level-7 flags at 0 shows lax_event3 and lax_event4.
	/// </summary>
	void ChangeObjLevel() {
		_base.ChangeLevel();
		roof.ChangeLevel();
		base_shadow.ChangeLevel();
		bath.ChangeLevel();
		box.ChangeLevel();	
		fence.ChangeLevel();
		glass.ChangeLevel();
		ladder.ChangeLevel();
		sofa.ChangeLevel();
		swing.ChangeLevel();
		table.ChangeLevel();
		
		if (d.OBJLV == 18) {
			SetStorm();
		} else if (d.OBJLV >= 15) {
			SetNight();
		} else {
			SetDaytime();
		}

		if(d.OBJLV == 17) {
			PlayerPrefs.SetInt(".L_ATENTION6", 1);
			PlayerPrefs.Save();
			lax_event2.SetActive(false);
		}

		if(d.OBJLV == 18) {
			PlayerPrefs.SetInt(".L_ATENTION5", 1);
			PlayerPrefs.SetInt(".L_ATENTION7_1", 1);
			PlayerPrefs.SetInt(".L_ATENTION7_2", 1);
			PlayerPrefs.SetInt(".L_ATENTION8", 1);
			PlayerPrefs.Save();
			lax_event1.SetActive(false);
			lax_event3.SetActive(false);
			lax_event4.SetActive(false);
			lax_event5.SetActive(false);
		}

		if(5 <= d.LV && PlayerPrefs.GetInt(".L_ATENTION5", 0) == 0) {
			lax_event1.SetActive(true);
		}

		if(6 <= d.LV && PlayerPrefs.GetInt(".L_ATENTION6", 0) == 0 && PlayerPrefs.GetInt(".F_EVENT_DONE6", 0) == 1) {
			lax_event2.SetActive(true);
		}

		if(7 <= d.LV && PlayerPrefs.GetInt(".L_ATENTION7_1", 0) == 0 && PlayerPrefs.GetInt(".F_EVENT_DONE7", 0) == 1) {
			lax_event3.SetActive(true);
		}

		if(7 <= d.LV && PlayerPrefs.GetInt(".L_ATENTION7_2", 0) == 0 && PlayerPrefs.GetInt(".F_EVENT_DONE7", 0) == 1) {
			lax_event4.SetActive(true);
		}

		if(8 <= d.LV && PlayerPrefs.GetInt(".L_ATENTION8", 0) == 0) {
			lax_event5.SetActive(true);
		}
	}

	/// <summary>
	/// box is hidden instead of built for d.OBJLV 12 to 15, and glass at 15.
	/// </summary>
	void MakeObj() {
		_base.MakingObject();
		roof.MakingObject();
		base_shadow.MakingObject();
		bath.MakingObject();
		if(12 <= d.OBJLV && d.OBJLV <= 15) {
			box.DoInactive();
		} else {
			box.MakingObject();	
		}
		fence.MakingObject();
		if(d.OBJLV == 15) {
			glass.DoInactive();
		} else {
			glass.MakingObject();
		}
		ladder.MakingObject();
		sofa.MakingObject();
		swing.MakingObject();
		table.MakingObject();
	}

	// experiment #####################################################################
	void ForceEventCheck() {
		// Looks up the done flag for the current d.LV, e.g. ".F_EVENT_DONE6" at level 6. If it is
		// unset, the marker appears at forceEventPos[.F_EVENT_ID] and the state locks at NOTOUCH.
		// .F_EVENT_ID counts finished forced events, so forceEventPos needs one entry per event
		// that can occur.
		int val = PlayerPrefs.GetInt(".F_EVENT_ID", 0);

		if(PlayerPrefs.GetInt(".F_EVENT_DONE" + d.LV, 0) == 1) {
			forceEvent.SetActive(false);
			event1.SetActive(false);
			event2.SetActive(false);
		} else {
			forceEvent.SetActive(true);
			event1.SetActive(true);
			event2.SetActive(true);
			forceEvent.transform.position = forceEventPos[val].transform.position;
			
			anim_ev1.Play("event_notice");
			SetMainState((int)MAIN_STATE.NOTOUCH);
			_btCollect.Animation = a.p_notouch;
		}
	}

	/// <summary>
	/// Runs the forced event for d.LV. Levels 1, 2, 4, 6 and 7 start an object's event with the
	/// saved event id, while level 10 keeps children visible and starts the ending coroutine
	/// instead. s_state EVENT blocks touches until ForceEventEndNotice.
	/// </summary>
	void ForceEventStart() {
		int val = PlayerPrefs.GetInt(".F_EVENT_ID", 0);

		s_state = SUB_STATE.EVENT;
		bath.StopLaxEvent();
		box.StopLaxEvent();
		glass.StopLaxEvent();
		sofa.StopLaxEvent();
		swing.StopLaxEvent();

		ChangeObjLevel();

		if(d.LV != 10) {
			for(int i = 0; i < GameData.CHILDMAX; i++) {
				child[i].DoInactive();
			}
		}
		
		switch(d.LV) {
			case 1:	ladder.StartForceEvent(val);	break;
			case 2: _base.StartForceEvent(val);		break;
			case 4: _base.StartForceEvent(val);		break;
			case 6: swing.StartForceEvent(val);		break;
			case 7: bath.StartForceEvent(val);		break;
			case 10:
				mainMenu.SetActive(false);
				StartCoroutine("StartEnding");
				break;
		}
	}

	/// <summary>
	/// Advances .F_EVENT_ID, marks the level done, shows the diary and reopens play in NEUTRAL.
	/// </summary>
	public void ForceEventEndNotice() {
		int val = PlayerPrefs.GetInt(".F_EVENT_ID", 0);
		PlayerPrefs.SetInt(".F_EVENT_ID", val + 1);
		PlayerPrefs.SetInt(".F_EVENT_DONE" + d.LV, 1);
		PlayerPrefs.Save();

		diary.DispDiary(1);
		ChangeObjLevel();

		for(int i = 0; i < GameData.CHILDMAX; i++) {
			child[i].DoActive();
		}
		
		SetMainState((int)MAIN_STATE.NEUTRAL);
		_btCollect.Animation = a.p_start;
		s_state = SUB_STATE.NOTHING;
	}

	#region OnBtSound
	void OnBtSound() {
		s.PlayBt(myAudio);
		ShowRecommendApps();
	}

	/// <summary>
	/// Opens the overlay with the buttons disabled, so only the rect hit-tests in Update respond
	/// until the back rect calls AlpacaUnDisp.
	/// </summary>
	public void ShowRecommendApps() {
		AlpacaDisp();
		
		_texture = t.bt_event;
		_storelink_view = true;
	}
	
	void AlpacaDisp() {
		btDiary.isEnabled = false;
		btShare.isEnabled = false;
		btAlpaca.isEnabled = false;
		btCollect.isEnabled = false;
	}
	
	void AlpacaUnDisp() {
		btDiary.isEnabled = true;
		btShare.isEnabled = true;
		btAlpaca.isEnabled = true;
		btCollect.isEnabled = true;
	}

	void RequestURLAlpaca() {
		Application.OpenURL("market://details?id=com.example.game1");
	}

	void RequestURLAlpaca2() {
		Application.OpenURL("market://details?id=com.example.game2");
	}

	void RequestURLGiraffe() {
		Application.OpenURL("market://details?id=com.example.game3");
	}
	#endregion

	#region 終了時の処理
	/// <summary>
	/// Resets a finished run. Done flags are cleared for every level below GameData.LVMAX, then set
	/// again for 0, 3, 5, 8 and 9. Only levels 1, 2, 4, 6, 7 and 10 then bring up forced events,
	/// matching the cases in ForceEventStart. .INITGAME 0 makes InitGame replay the opening, and
	/// the .PLAYEND count lets OpeningEnd set isShowPR.
	/// </summary>
	void EndingFin() {
		
		//オブジェクトレベル進行状態を初期化
		PlayerPrefs.SetInt(".SCENARIOLV", 0);
		PlayerPrefs.SetInt(".OBJECTLV",  0);

		d.LV = 0;
		d.OBJLV = 0;

		//最初の自動ポップアップをONにする
		PlayerPrefs.SetInt(".F_EVENT_ID", 0);

		//イベント管理変数全消し
		for(int i = 0; i < GameData.LVMAX; i++) {
			PlayerPrefs.SetInt(".F_EVENT_DONE" + i, 0);
		}
		PlayerPrefs.SetInt(".F_EVENT_DONE0", 1);
		PlayerPrefs.SetInt(".F_EVENT_DONE3", 1);
		PlayerPrefs.SetInt(".F_EVENT_DONE5", 1);
		PlayerPrefs.SetInt(".F_EVENT_DONE8", 1);
		PlayerPrefs.SetInt(".F_EVENT_DONE9", 1);

		PlayerPrefs.SetInt(".L_ATENTION5", 0);
		PlayerPrefs.SetInt(".L_ATENTION6", 0);
		PlayerPrefs.SetInt(".L_ATENTION7_1", 0);
		PlayerPrefs.SetInt(".L_ATENTION7_2", 0);
		PlayerPrefs.SetInt(".L_ATENTION8", 0);

		PlayerPrefs.SetInt(".INITGAME", 0);
		
		//建設中状態の解除
		SetMainState((int)MAIN_STATE.NEUTRAL);
		_btCollect.Animation = a.p_start;

		// プレイ回数のカウントアップ
		int val = PlayerPrefs.GetInt(".PLAYEND", 0);
		PlayerPrefs.SetInt(".PLAYEND", val + 1);

		PlayerPrefs.Save();
		effect.InitEffect();
		
		for(int i = 0; i < GameData.CHILDMAX; i++) {
			child[i].DoActive();
		}
		
		this.GetComponent<AudioSource>().loop = true;
		// SetDaytime undoes the look left by the ending before InitGame rebuilds the scene.
		SetDaytime();
		InitGame();
	}
	#endregion
	
	#region OnBtShare
	/// <summary>
	/// The share text depends on whether d.SYSTEMLANG is GameData.LANG_JP.
	/// </summary>
	void OnBtShare() {
		s.PlayBt(myAudio);

		if(d.SYSTEMLANG == GameData.LANG_JP) {
			RequestTweet("ぼくらの秘密基地 https://play.google.com/store/apps/details?id=com.example.treehouse&hl=ja");
		} else {
			RequestTweet("WonderTreeHouse! https://play.google.com/store/apps/details?id=com.example.treehouse");
		}
	}

	/// <summary>
	/// A tap during an ongoing capture is dropped.
	/// </summary>
	private void RequestTweet(string text) {
		if (!m_ImageSaving) {
			StartCoroutine(Share(text));
		}
	}

	/// <summary>
	/// Takes a screenshot and opens a share chooser. The old file is deleted, then polled each
	/// frame for up to 5 seconds of game time until it is gone; if it is still there, sharing is
	/// abandoned. After capturing, the file is polled up to 5 more seconds for a nonzero length,
	/// and the chooser opens once that loop ends either way. m_ImageSaving is cleared on both
	/// paths.
	/// </summary>
	private IEnumerator Share(string text) {
		m_ImageSaving = true;
		
		string file = "screenshot.png";
		string path = Application.persistentDataPath + "/" + file;
		System.IO.File.Delete(path);
		
		yield return new WaitForEndOfFrame();
		
		float time = 0f;
		while (time < 5f) {
			yield return null;
			var fi = new System.IO.FileInfo(path);
			if (fi == null || !fi.Exists) {
				Debug.Log("[SHARE] time=" + time + " : " + fi + " " +  ((fi != null) ? "" + fi.Exists : "not Exist"));
				break;
			}
			time += Time.deltaTime;
		}
		
		if (time >= 5f) {
			Debug.Log("[SHARE] Timeover Failed");
		} else {
			ScreenCapture.CaptureScreenshot(file);
			
			long len = 0;
			time = 0f;
			while (len == 0 && time < 5f) {
				yield return null;
				var fi2 = new System.IO.FileInfo(path);
				if (fi2 != null && fi2.Exists) {
					len = fi2.Length;
				}
				time += Time.deltaTime;
			}
			
			SWorker.SocialWorker.CreateChooser(text, path, null);
		}
		m_ImageSaving = false;
	}
	#endregion

	/// <summary>
	/// Opening of the ending. After text cues it alternates E_SetDown, E_SetStorm and E_SetDaytime.
	/// Each swap comes right after a SandStormOneShot and SandStormOneShotEnd pair spaced 0.1 or
	/// 0.15 s apart, and the gaps between swaps shrink from 3 s to 0.2 s. It ends by playing the
	/// main camera's Animation.
	/// </summary>
	IEnumerator StartEnding() {		// エンディング開始１
		lax_event1.SetActive(false);
		lax_event2.SetActive(false);
		lax_event3.SetActive(false);
		lax_event4.SetActive(false);
		lax_event5.SetActive(false);

		yield return new WaitForSeconds(3);
		
		effect.DispEndingText02(2);
		yield return new WaitForSeconds(1);

		a.LoadTreeDown();
		yield return new WaitForSeconds(1);
		effect.DelEndingText02();

		s.PlaySandLong(myAudio);
		effect.SandStormOneShot(0);

		yield return new WaitForSeconds(0.15f);
		effect.SandStormOneShotEnd(ending);

		s.PlayStop(myAudio);
		E_SetDown();

		yield return new WaitForSeconds(2);

		s.PlaySandLong(myAudio);
		effect.SandStormOneShot(0);

		yield return new WaitForSeconds(0.15f);
		effect.SandStormOneShotEnd(ending);

		s.PlayRain(myAudio);
		E_SetStorm();
		
		yield return new WaitForSeconds(1);
		
		effect.DispEndingText02(3);
		yield return new WaitForSeconds(1);

		a.LoadGhostAll2();
		yield return new WaitForSeconds(1);
		effect.DelEndingText02();
		ghost.StartAll2();

		yield return new WaitForSeconds(2);

		s.PlaySandLong(myAudio);
		effect.SandStormOneShot(0);

		yield return new WaitForSeconds(0.1f);
		effect.SandStormOneShotEnd(ending);

		s.PlayBGM(myAudio);
		E_SetDaytime();

		yield return new WaitForSeconds(1);
		
		s.PlaySandLong(myAudio);
		effect.SandStormOneShot(0);

		yield return new WaitForSeconds(0.15f);
		effect.SandStormOneShotEnd(ending);
		
		s.PlayStop(myAudio);
		E_SetDown();

		yield return new WaitForSeconds(1);

		s.PlaySandLong(myAudio);
		effect.SandStormOneShot(0);

		yield return new WaitForSeconds(0.15f);
		effect.SandStormOneShotEnd(ending);
		
		s.PlayRain(myAudio);
		E_SetStorm();

		yield return new WaitForSeconds(3);

		s.PlaySandLong(myAudio);
		effect.SandStormOneShot(0);

		yield return new WaitForSeconds(0.15f);
		effect.SandStormOneShotEnd(ending);
		
		s.PlayBGM(myAudio);
		E_SetDaytime();

		yield return new WaitForSeconds(0.5f);

		s.PlaySandLong(myAudio);
		effect.SandStormOneShot(0);

		yield return new WaitForSeconds(0.15f);
		effect.SandStormOneShotEnd(ending);
		
		s.PlayStop(myAudio);
		E_SetDown();
		yield return new WaitForSeconds(0.5f);

		s.PlaySandLong(myAudio);
		effect.SandStormOneShot(0);

		yield return new WaitForSeconds(0.15f);
		effect.SandStormOneShotEnd(ending);
		
		s.PlayRain(myAudio);
		E_SetStorm();
		
		yield return new WaitForSeconds(0.5f);

		s.PlaySandLong(myAudio);
		effect.SandStormOneShot(0);

		yield return new WaitForSeconds(0.15f);
		effect.SandStormOneShotEnd(ending);
		
		s.PlayBGM(myAudio);
		E_SetDaytime();

		yield return new WaitForSeconds(0.2f);
		
		s.PlaySandLong(myAudio);
		effect.SandStormOneShot(0);

		yield return new WaitForSeconds(0.15f);
		effect.SandStormOneShotEnd(ending);
		
		s.PlayStop(myAudio);
		E_SetDown();
		
		yield return new WaitForSeconds(0.2f);

		s.PlaySandLong(myAudio);
		effect.SandStormOneShot(0);

		yield return new WaitForSeconds(0.15f);
		effect.SandStormOneShotEnd(ending);
		
		s.PlayBGM(myAudio);
		E_SetDaytime();

		yield return new WaitForSeconds(0.2f);
		
		s.PlaySandLong(myAudio);
		effect.SandStormOneShot(0);

		yield return new WaitForSeconds(0.15f);
		effect.SandStormOneShotEnd(ending);
		
		s.PlayStop(myAudio);
		E_SetDown();
		
		yield return new WaitForSeconds(0.2f);

		s.PlaySandLong(myAudio);
		effect.SandStormOneShot(0);

		yield return new WaitForSeconds(0.15f);
		effect.SandStormOneShotEnd(ending);
		
		s.PlayRain(myAudio);
		E_SetStorm();

		yield return new WaitForSeconds(2.5f);
		
		effect.DispEndingText02(4);
		a.LoadGhostAll3();

		yield return new WaitForSeconds(1);
		effect.DelEndingText02();

		// The object must be named "Main Camera" and active, since GameObject.Find only finds
		// active objects.
		mc = GameObject.Find("Main Camera");			//maincamera
		anim_mc = mc.GetComponent<Animation>();						//maincametaのanimation		
		anim_mc.Play();
		s.PlayQwake(myAudio);
	}

	public void EndAnim2() {
		StartCoroutine("StartEndAnim2");
	}

	/// <summary>
	/// Destroys the tree and objects, raises the end wall with particles and preloads es2 and es3
	/// from Resources, then stops the camera animation and sets the camera's y to 0. Resources.Load
	/// with as yields null if an asset is missing or of another type.
	/// </summary>
	public IEnumerator StartEndAnim2() {

		ghost.StartAll3();
	
		StartTreeDestroy();
		s.PlayCrush(myAudio);

		yield return new WaitForSeconds(1.8f);
		endwall.SetActive(true);
		endparticle.Play();
		yield return new WaitForSeconds(0.1f);
		anim_ew = endwall.GetComponent<Animation>();			
		anim_ew.Play();

		yield return new WaitForSeconds(3f);

		es2 = Resources.Load ("export/assets/endrole_scene2_ssa") as SsAnimation;
		es3 = Resources.Load ("export/assets/endrole_scene3_ssa") as SsAnimation;


		yield return new WaitForSeconds(2f);

		anim_mc.Stop();
		mc.transform.position = new Vector3( mc.transform.position.x, 0, mc.transform.position.z);
		endparticle.Pause();

		objParticle.SetActive(false);
		effect.DelRain();

		StartCoroutine("EndAnim3");

	}

	public void EndAnim3() {
		StartCoroutine("StartEndAnim3");
	}

	/// <summary>
	/// Preloads es4 to es8 between text cues, plays the ending sprite about 47 s in, then 40 s
	/// later switches to es2 with PlayCount 1 and EndAnim4 as its finish callback. Each later step
	/// repeats this through es8: one animation set with PlayCount 0 for 40 s, then a PlayCount 1
	/// animation whose finish starts the next coroutine.
	/// </summary>
	public IEnumerator StartEndAnim3() {

		yield return new WaitForSeconds(1f);
		
		es4 = Resources.Load ("export/assets/endrole_scene4_ssa") as SsAnimation;
		yield return new WaitForSeconds(1f);
		es5 = Resources.Load ("export/assets/endrole_scene5_ssa") as SsAnimation;


		effect.DispEndingText02Anim(5);
		yield return new WaitForSeconds(5f);
		es6 = Resources.Load ("export/assets/endrole_scene6_ssa") as SsAnimation;
		effect.DelEndingText02Anim();

		yield return new WaitForSeconds(8f);
		effect.DispEndingText02Anim(6);
		yield return new WaitForSeconds(3f);
		es7 = Resources.Load ("export/assets/endrole_scene7_ssa") as SsAnimation;

		effect.DelEndingText02Anim();

		yield return new WaitForSeconds(4f);
		effect.DispEndingText02Anim(7);
		yield return new WaitForSeconds(3f);
		effect.DispEndingText03Anim(8);
		yield return new WaitForSeconds(3f);

		es8 = Resources.Load ("export/assets/endrole_scene8_ssa") as SsAnimation;

		effect.DelEndingText02Anim();
		effect.DelEndingText03Anim();

		yield return new WaitForSeconds(4f);
		effect.DispEndingText02Anim(9);
		yield return new WaitForSeconds(4f);

		effect.DelEndingText02Anim();

		yield return new WaitForSeconds(6f);
		s.PlayEndingBgm(myAudio);

		endingLylic.StartTheme();
		            
		yield return new WaitForSeconds(5f);
		objEnding.SetActive(true);
		ending.AnimFrame = 0;
		ending.StartFrame = 0;
		ending.PlayCount = 0;
		ending.AnimationFinished = null;
		ending.Play();

		yield return new WaitForSeconds(40f);
		
		ending.Animation = es2;
		ending.AnimFrame = 0;
		ending.StartFrame = 0;
		ending.PlayCount = 1;
		ending.AnimationFinished = EndAnim4;           
		ending.Play();

	}

	/// <summary>
	/// Matches the AnimationFinished signature and starts the next step by coroutine name.
	/// </summary>
	public void EndAnim4(SsSprite sp) {
		StartCoroutine("StartEndAnim4");
	}

	public IEnumerator StartEndAnim4() {

		ending.Animation = es3;
		ending.AnimFrame = 0;
		ending.StartFrame = 0;
		ending.PlayCount = 0;
		ending.AnimationFinished = null;
		ending.Play();
		
		yield return new WaitForSeconds(40f);
		
		ending.Animation = es4;
		ending.AnimFrame = 0;
		ending.StartFrame = 0;
		ending.PlayCount = 1;
		ending.AnimationFinished = EndAnim5;
		
		ending.Play();

	}
	
	public void EndAnim5(SsSprite sp) {
		StartCoroutine("StartEndAnim5");
	}
	
	public IEnumerator StartEndAnim5() {

		ending.Animation = es5;
		ending.AnimFrame = 0;
		ending.StartFrame = 0;
		ending.PlayCount = 0;
		ending.AnimationFinished = null;
		
		ending.Play();
	
		yield return new WaitForSeconds(40f);
		
		ending.Animation = es6;
		ending.AnimFrame = 0;
		ending.StartFrame = 0;
		ending.PlayCount = 1;
		ending.AnimationFinished = EndAnim6;
		ending.Play();

	}

	public void EndAnim6(SsSprite sp) {
		StartCoroutine("StartEndAnim6");
	}
	
	/// <summary>
	/// es8 plays in two parts: frames 0 to 100, then after 40 s frames 100 to 130 with EndAnim7 on
	/// finish.
	/// </summary>
	public IEnumerator StartEndAnim6() {
		
		ending.Animation = es7;
		ending.AnimFrame = 0;
		ending.StartFrame = 0;
		ending.PlayCount = 0;
		ending.AnimationFinished = null;
		
		ending.Play();
		
		yield return new WaitForSeconds(40f);
		
		ending.Animation = es8;
		ending.AnimFrame = 0;
		ending.StartFrame = 0;
		ending.EndFrame = 100;
		ending.PlayCount = 1;
		ending.AnimationFinished = null;
		ending.Play();

		yield return new WaitForSeconds(40f);
		ending.AnimFrame = 100;
		ending.StartFrame = 100;
		ending.EndFrame = 130;
		ending.PlayCount = 1;
		ending.AnimationFinished = EndAnim7;
		ending.Play();
		
	}

	public void EndAnim7(SsSprite sp) {
		StartCoroutine("StartEndAnim7");
	}
	
	/// <summary>
	/// Shows a last text and three credits, about 41 s in all, then sets endingFin so the next tap
	/// in OnTouch runs EndingFin.
	/// </summary>
	public IEnumerator StartEndAnim7() {

		yield return new WaitForSeconds(4f);

		effect.DispEndingText02Anim(10);
		
		yield return new WaitForSeconds(5f);
		
		effect.DelEndingText02Anim();
		
		yield return new WaitForSeconds(4f);
		
		effect.DispCredit(11);

		yield return new WaitForSeconds(6f);
		
		effect.DelCredit();
		
		yield return new WaitForSeconds(3f);
		
		effect.DispCredit(12);

		yield return new WaitForSeconds(6f);
		
		effect.DelCredit();
		
		yield return new WaitForSeconds(3f);
		
		effect.DispCredit(13);

		yield return new WaitForSeconds(10f);
		endingFin = true;
		
	}
	/// <summary>
	/// Plays the three tree layers' destroy animations once, with no finish callback, and hides the
	/// remaining objects and the leaf layer.
	/// </summary>
	void StartTreeDestroy() {
		_tree.Animation = a.LoadTreeDestroy();
		_tree.AnimFrame = 0;
		_tree.StartFrame = 0;
		_tree.PlayCount = 1;
		_tree.AnimationFinished = null;
		_tree.Play();
		_bg_f_tree.Animation = a.LoadBgFTreeDestroy();
		_bg_f_tree.AnimFrame = 0;
		_bg_f_tree.StartFrame = 0;
		_bg_f_tree.PlayCount = 1;
		_bg_f_tree.AnimationFinished = null;
		_bg_f_tree.Play();
		_bg_b_tree.Animation = a.LoadBgBTreeDestroy();
		_bg_b_tree.AnimFrame = 0;
		_bg_b_tree.StartFrame = 0;
		_bg_b_tree.PlayCount = 1;
		_bg_b_tree.AnimationFinished = null;
		_bg_b_tree.Play();
		
		_base.DoInactive();
		swing.DoInactive();
		bath.DoInactive();
		fence.DoInactive();
		sofa.DoInactive();
		objLeafF.SetActive(false);
	}
	
	void E_Play_Field() {
	}
	
	void E_Pause_Field() {
	}

	/// <summary>
	/// Ending storm frame: d.OBJLV is forced to 18 so ChangeObjLevel gives the storm look. That
	/// call also sets four .L_ATENTION flags, which EndingFin resets.
	/// </summary>
	void E_SetStorm() {
		d.OBJLV = 18;
		for(int i = 0; i < GameData.CHILDMAX; i++) {
			child[i].DoInactive();
		}
		
		objLeafF.SetActive(true);
		ChangeObjLevel();
		SetStorm();
		effect.StartStorm();
		ghost.Active();
	}

	/// <summary>
	/// Ending daytime frame: d.OBJLV 0 gives the daytime look, and every child is shown and given a
	/// wandering move.
	/// </summary>
	void E_SetDaytime() {
		objLeafF.SetActive(true);
		d.OBJLV = 0;
		ghost.Inactive();
		ChangeObjLevel();
		StartChildAction();
		effect.StopStorm();

		for(int i = 0; i < GameData.CHILDMAX; i++) {
			child[i].DoActive();
			SetAction(i);
		}
	}

	/// <summary>
	/// Ending fallen frame: hides children, objects and ghost, and starts the storm effect over the
	/// fallen-tree look.
	/// </summary>
	void E_SetDown() {
		for(int i = 0; i < GameData.CHILDMAX; i++) {
			child[i].DoInactive();					
		}
		objLeafF.SetActive(false);
		SetDown();
		
		_base.DoInactive();
		roof.DoInactive();
		base_shadow.DoInactive();
		bath.DoInactive();
		box.DoInactive();
		glass.DoInactive();
		ladder.DoInactive();
		sofa.DoInactive();
		swing.DoInactive();
		table.DoInactive();
		ghost.Inactive();
		effect.StartStorm();
	}
}
