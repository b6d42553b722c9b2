/*
 * Runs the diary screen inside the S2 scene. A page is shown as label and text sprites from s2m.t,
 * chosen by pageNum. A gauge shows progress toward the page's object, with a title and a
 * three-digit percentage. StartDiary or StartDiaryEvent must set pageNum and the mode before
 * DispDiary builds the first page. In MAKING mode, Update animates the gauge from the previous to
 * the current value, and EndMakePageAnim fills in the text once the page animation ends. Next and
 * Prev clear the page, play a page-turn clip on _diary and rebuild through MakePage when it
 * finishes. maskBt keeps paging within unlocked pages.
 */
using UnityEngine;

/// <summary>
/// Diary menu.
/// </summary>
public class Diary : MonoBehaviour {

    /// <summary>
    /// Maps s2m.d.OBJLV (valid 0–18) to a diary page. For example, OBJLV 12, 13 and 14 all map to
    /// page 8, and OBJLV 16 maps to page 10.
    /// </summary>
    private int[] makeObjLv2Lv = new int[] { 0, 1, 2, 3, 3, 4, 4, 5, 5, 6, 7, 7, 8, 8, 8, 9, 10, 10, 10 };

    public SsSprite _diary;

    public GameObject dmenu;
    public GameObject s2;

    public S2Manager s2m;

    public Animation anim_dmenu;

    public enum STATUS
    {
        NOMAL = 0,
        MAKING,
        EVENT

    };

    /// <summary>
    /// NOMAL is ordinary browsing; MAKING and EVENT are entered through StartDiaryEvent and change
    /// how DispDiary and EndMakePageAnim build the page.
    /// </summary>
    public STATUS state;
    /// <summary>
    /// Indexes the s2m.t page sprite arrays and sprite_obj. maskBt stops paging below 0, above 10,
    /// or past s2m.d.LV.
    /// </summary>
    public int pageNum;

    public UIButton btNext;
    public UIButton btPrev;
    public UIButton btBack;

    public GameObject d_label;
    public GameObject de_label;
    public GameObject d_00;
    public GameObject d_01;
    public GameObject d_02;
    public GameObject atention;

    public SpriteRenderer ren_00;
    public SpriteRenderer ren_01;
    public SpriteRenderer ren_02;
   
    public SpriteRenderer ren_dlb;
    public SpriteRenderer ren_delb;

    public SpriteRenderer ren_at;

    public AudioSource audio_s2;

    public GameObject pTitle;
    public GameObject pObjName;
    public GameObject pBar;
    public GameObject pBarF;
    public GameObject pBarB;
    public GameObject pBarFront;
    public GameObject pDigit100;
    public GameObject pDigit010;
    public GameObject pDigit000;
    public GameObject pDigitPer;

    public UISprite prog_main;
    public UISprite prog_title;
    public UISlider progress_bar;
    public UISprite[] gauge_num;


    /// <summary>
    /// Target for the MAKING animation in Update, set by ProgDispEvent.
    /// </summary>
    public float maxSlider;


    /// <summary>
    /// gauge_num needs at least this many entries: [0] is the hundreds digit, and the loop fills
    /// [1] and [2].
    /// </summary>
    public int GAUGEDIGIT = 3;
    /// <summary>
    /// Index of the blank "number_null" entry in sprite_num, used to hide leading digits.
    /// </summary>
    public int NUMBERNULL = 10;
    public string[] sprite_num = {  "number_00","number_01" ,"number_02","number_03","number_04",
                                    "number_05","number_06","number_07","number_08","number_09",
                                    "number_null" };
    /// <summary>
    /// Gauge titles for pages 0–10; SetProgDisp takes sprite_obj_en instead for any non-Japanese
    /// system language.
    /// </summary>
    public string[] sprite_obj = {  "prog_00",  "prog_01",   "prog_02",  "prog_03",  "prog_04",
                                    "prog_05",  "prog_06",   "prog_07",  "prog_08",  "prog_09",
                                    "prog_10" };
    public string[] sprite_obj_en = {"prog_00_en", "prog_01_en", "prog_02_en", "prog_03_en", "prog_04_en",
                                    "prog_05_en", "prog_06_en", "prog_07_en", "prog_08_en", "prog_09_en",
                                    "prog_10_en" };

    // Use this for initialization
    void Start () {
        // Renderers are looked up once here; page methods assume Start has already run.
        ren_00 = d_00.GetComponent<SpriteRenderer>();
        ren_01 = d_01.GetComponent<SpriteRenderer>();
        ren_02 = d_02.GetComponent<SpriteRenderer>();
        ren_dlb = d_label.GetComponent<SpriteRenderer>();
        ren_delb = de_label.GetComponent<SpriteRenderer>();
        ren_at = atention.GetComponent<SpriteRenderer>();
        anim_dmenu = dmenu.GetComponent<Animation>();
        audio_s2 = s2.GetComponent<AudioSource>();

        // s2m is re-read from the s2 object, replacing any inspector value.
        s2m = s2.GetComponent<S2Manager>();
        // Any SYSTEMLANG other than LANG_JP selects the English sprites.
        if(s2m.d.SYSTEMLANG != GameData.LANG_JP)
        {
            prog_main.spriteName = "prog_title_en";
            ren_at.sprite = s2m.t.s2_atention;
        }

        // Everything starts hidden, so nothing shows until DispDiary builds a page.
        d_label.SetActive(false);
        de_label.SetActive(false);
        d_00.SetActive(false);
        d_01.SetActive(false);
        d_02.SetActive(false);
        atention.SetActive(false);

        ProgUndisp();
    }

    void Update()
    {
        if (state == STATUS.MAKING)
        {
            // In MAKING the gauge rises by 0.01 per frame up to maxSlider, with the last step
            // clamped. The rate is per frame, so it depends on frame rate.
            if (maxSlider > progress_bar.sliderValue)
            {
                // The gauge rises only while below maxSlider. For example, from 0.33 toward 0.66
                // it takes about 33 frames, and the last step is clamped to exactly 0.66.
                progress_bar.sliderValue += 0.01f;
                if (progress_bar.sliderValue >= maxSlider)
                {
                    progress_bar.sliderValue = maxSlider;
                }
                SetProgGauge(progress_bar.sliderValue);
            }
        }
    }

    // 進捗系ディスプレー無効
    public void ProgUndisp()
    {
        pTitle.SetActive(false);
        pObjName.SetActive(false);
        pBar.SetActive(false);
        pBarF.SetActive(false);
        pBarB.SetActive(false);
        pBarFront.SetActive(false);
        pDigit100.SetActive(false);
        pDigit010.SetActive(false);
        pDigit000.SetActive(false);
        pDigitPer.SetActive(false);
    }

    // 進捗系ディスプレー有効
    public void SetProgDisp()
    {
        pTitle.SetActive(true);
        pObjName.SetActive(true);
        pBar.SetActive(true);
        pBarF.SetActive(true);
        pBarB.SetActive(true);
        pBarFront.SetActive(true);
        pDigit100.SetActive(true);
        pDigit010.SetActive(true);
        pDigit000.SetActive(true);
        pDigitPer.SetActive(true);

        if(s2m.d.SYSTEMLANG == GameData.LANG_JP)
        {
            prog_title.spriteName = sprite_obj[pageNum];
        }
        else
        {
            prog_title.spriteName = sprite_obj_en[pageNum];
        }
    }

    // 進捗系ディスプレー有効 + 値セット
    public void ProgDisp()
    {
        SetProgDisp();
        // The gauge jumps straight to the page's current value, with no animation.
        progress_bar.sliderValue = GetProgNum() ;
        SetProgGauge(progress_bar.sliderValue);
    }
    public void ProgDispEvent()
    {
        SetProgDisp();
        // The gauge starts at the previous value while maxSlider holds the current one, so Update
        // fills the gap only when state is MAKING.
        maxSlider = GetProgNum();
        progress_bar.sliderValue = GetProgPrevNum();
        SetProgGauge(progress_bar.sliderValue);
    }

    public float GetProgNum()
    {
        // The result is 1.0 unless pageNum and OBJLV match a listed pair. For example, page 8 at
        // OBJLV 12 gives 0.33, and at OBJLV 13 gives 0.66.
        float r = 1.0f;
        if ((pageNum == 3 && s2m.d.OBJLV == 3)
        || (pageNum == 4 && s2m.d.OBJLV == 5)
        || (pageNum == 5 && s2m.d.OBJLV == 7)
        || (pageNum == 7 && s2m.d.OBJLV == 10))
        {
            r = 0.5f;
        }
        else if((pageNum == 8 && s2m.d.OBJLV == 12)
        || (pageNum == 10 && s2m.d.OBJLV == 16))
        {
            r = 0.33f;
        }
        else  if ((pageNum == 8 && s2m.d.OBJLV == 13)
        || (pageNum == 10 && s2m.d.OBJLV == 17))
        {
            r = 0.66f;
        }
        return r;
    }
    public float GetProgPrevNum()
    {
        // The same pairs as GetProgNum, one OBJLV later, with a default of 0. Page 3 at OBJLV 4
        // gives a previous value of 0.5 and a current value of 1.0, so the gauge animates from 50%
        // to 100%.
        float r = 0.0f;
        if ((pageNum == 3 && s2m.d.OBJLV == 4)
        || (pageNum == 4 && s2m.d.OBJLV == 6)
        || (pageNum == 5 && s2m.d.OBJLV == 8)
        || (pageNum == 7 && s2m.d.OBJLV == 11))
        {
            r = 0.5f;
        }
        else if ((pageNum == 8 && s2m.d.OBJLV == 13)
        || (pageNum == 10 && s2m.d.OBJLV == 17))
        {
            r = 0.33f;
        }
        else if ((pageNum == 8 && s2m.d.OBJLV == 14)
        || (pageNum == 10 && s2m.d.OBJLV == 18))
        {
            r = 0.66f;
        }
        return r;
    }
    // 進捗バー数値変更
    public void SetProgGauge(float g)
    {
        // Value traces: 0.5 gives num 50 and digits "050", shown as blank,5,0. A value of 0.05
        // gives "005", shown as blank,blank,5. A value of 1.0 gives "100", shown as 1,0,0; the
        // middle zero stays because num >= 100.
        int num = Mathf.FloorToInt(g * 100f);
        if (num >= 100)
        {
            gauge_num[0].spriteName = sprite_num[1];
        }
        else
        {
            gauge_num[0].spriteName = sprite_num[NUMBERNULL];
        }
        // The "000" format pads to three characters, so Substring(i,1) reads the tens and units
        // characters at i = 1 and 2.
        string digits = num.ToString("000");
        for (int i = 1; i < GAUGEDIGIT; i++)
        {
            int val = int.Parse(digits.Substring(i, 1));
            gauge_num[i].spriteName = sprite_num[val];
            // Only the tens digit is blanked, and only when it is a leading zero; the units digit
            // always shows, so 0 displays as blank,blank,0.
            if (i == 1 && num < 100 && val == 0)
            {
                gauge_num[i].spriteName = sprite_num[NUMBERNULL];
            }
            else
            {
                gauge_num[i].spriteName = sprite_num[val];
            }
        }
    }

    // 日誌スタート
    public void StartDiary()
    {
        // All three buttons stay disabled until DispDiary re-enables Back and maskBt sets Prev and
        // Next.
        btBack.isEnabled = false;
        btPrev.isEnabled = false;
        btNext.isEnabled = false;
        // Browsing opens on the highest unlocked page.
        pageNum = s2m.d.LV;
        state = STATUS.NOMAL;
    }

    // 日誌スタートイベント
    public void StartDiaryEvent(int ev)
    {
        btBack.isEnabled = false;
        btPrev.isEnabled = false;
        btNext.isEnabled = false;
        // The page follows the object level through makeObjLv2Lv; ev 0 selects MAKING, and any
        // other value selects EVENT.
        pageNum = makeObjLv2Lv[s2m.d.OBJLV];
        if (ev == 0)
        {
            state = STATUS.MAKING;
        }
        else
        {
            state = STATUS.EVENT;
        }
    }

    // 日誌ディスプレー
    public void DispDiary()
    {
        btBack.isEnabled = true;

        if (state == STATUS.NOMAL)
        {
            MakePage(_diary);
        }
        else if (state == STATUS.MAKING)
        {
            // In MAKING, only these OBJLV values get the making layout; any other OBJLV builds a
            // normal page, which still shows the animated gauge.
            if (s2m.d.OBJLV == 1 || s2m.d.OBJLV == 2 || s2m.d.OBJLV == 4 || s2m.d.OBJLV == 6
            || s2m.d.OBJLV == 8 || s2m.d.OBJLV == 9 || s2m.d.OBJLV == 11 || s2m.d.OBJLV == 14
            || s2m.d.OBJLV == 15)
            {
                MakeMakingPage();
            }else
            {
                MakePage(_diary);
            }
                
        }
        else if (state == STATUS.EVENT)
        {
            MakeEventPage();
        }

    }

    public void ColorReset()
    {
        // Alpha is reset to 1 and RGB is kept on the three text renderers and the event label;
        // ren_dlb and ren_at are not touched.
        ren_00.material.color = new Color(ren_00.material.color.r, ren_00.material.color.g, ren_00.material.color.b, 1.0f);
        ren_01.material.color = new Color(ren_01.material.color.r, ren_01.material.color.g, ren_01.material.color.b, 1.0f);
        ren_02.material.color = new Color(ren_02.material.color.r, ren_02.material.color.g, ren_02.material.color.b, 1.0f);
        ren_delb.material.color = new Color(ren_delb.material.color.r, ren_delb.material.color.g, ren_delb.material.color.b, 1.0f);
    }
    public void MakeMakingPage()
    {
        ColorReset();
        // Shows the label with the undisplayed text placeholder and plays "fade_text"; the real
        // text is filled in later by SetMakingText.
        ren_dlb.sprite = s2m.t.s2_d_label[pageNum];
        d_label.SetActive(true);
        de_label.SetActive(false);
        d_01.SetActive(false);
        d_02.SetActive(false);
        ren_00.sprite = s2m.t.s2_d_undisp;
        d_00.SetActive(true);
        anim_dmenu.Play("fade_text");
        ProgDispEvent();
        maskBt();
    }
    public void MakeEventPage()
    {
        ColorReset();
        ren_dlb.sprite = s2m.t.s2_d_label[pageNum];
        d_label.SetActive(true);
        d_00.SetActive(false);
        // The event label and text 01 are shown now; text 02 keeps its placeholder until
        // SetEventText swaps in s2_d_02 after "fade_text2".
        ren_delb.sprite = s2m.t.s2_de_label[pageNum];
        de_label.SetActive(true);

        ren_01.sprite = s2m.t.s2_d_01[pageNum];
        d_01.SetActive(true);
        ren_02.sprite = s2m.t.s2_de_undisp;
        d_02.SetActive(true);
        anim_dmenu.Play("fade_text2");
        ProgDisp();
        maskBt();
    }

    public void EndMakePageAnim()
    {
        // Any state other than MAKING is treated as an event page.
        if (state == STATUS.MAKING)
        {
            SetMakingText();
        }
        else
        {
            SetEventText();
        }
    }
    public void SetMakingText()
    {
        ren_dlb.sprite = s2m.t.s2_d_label[pageNum];
        d_label.SetActive(true);
        // A non-null s2_de_label entry marks a page with the event layout (label plus texts 01 and
        // 02); otherwise the single d_00 text is shown.
        if (s2m.t.s2_de_label[pageNum] != null)
        {
            d_00.SetActive(false);
            ren_delb.sprite = s2m.t.s2_de_label[pageNum];
            de_label.SetActive(true);
            ren_01.sprite = s2m.t.s2_d_01[pageNum];
            d_01.SetActive(true);
            ren_02.sprite = s2m.t.s2_de_undisp;
            d_02.SetActive(true);
            // On LV 1 the attention sprite is activated at alpha 0 and a different clip,
            // "disp_text3_", is played.
            if (s2m.d.LV == 1)
            {
                ren_at.material.color = new Color(ren_at.material.color.r, ren_at.material.color.g, ren_at.material.color.b, 0.0f);
                atention.SetActive(true);

                s2m.s.PlayFix(audio_s2);
                anim_dmenu.Play("disp_text3_");
            }
            else
            {
                s2m.s.PlayFix(audio_s2);
                anim_dmenu.Play("disp_text3");
            }
        }
        else
        {
            de_label.SetActive(false);
            d_01.SetActive(false);
            d_02.SetActive(false);
            ren_00.sprite = s2m.t.s2_d_00[pageNum];
            d_00.SetActive(true);
            s2m.s.PlayFix(audio_s2);
            anim_dmenu.Play("disp_text");
        }
    }
    public void SetEventText()
    {
        ren_02.sprite = s2m.t.s2_d_02[pageNum];
        s2m.s.PlayFix(audio_s2);
        anim_dmenu.Play("disp_text2");
    }


    // ページめくりテキスト差し込み
    public void MakePage(SsSprite sp)
    {
        // The SsSprite parameter matches the AnimationFinished callback signature, which is why
        // OnBtNext and OnBtPrev can assign this method directly.
        ColorReset();
        // Pages up to s2m.d.LV are unlocked; later pages show only the label and the s2_d_undisp
        // placeholder.
        if (s2m.d.LV >= pageNum)
        {
            ren_dlb.sprite = s2m.t.s2_d_label[pageNum];
            d_label.SetActive(true);
            if (s2m.t.s2_de_label[pageNum] != null)
            {
                d_00.SetActive(false);
                ren_delb.sprite = s2m.t.s2_de_label[pageNum];
                de_label.SetActive(true);
                ren_01.sprite = s2m.t.s2_d_01[pageNum];
                d_01.SetActive(true);
                // The event text is revealed once the PlayerPrefs flag for this page is 1; for
                // page 3 the key is ".F_EVENT_DONE3".
                if (PlayerPrefs.GetInt(".F_EVENT_DONE" + pageNum, 0) == 1)
                {
                    ren_02.sprite = s2m.t.s2_d_02[pageNum];
                }
                else
                {
                    // While the event is unfinished and LV is 1, the attention sprite is shown
                    // fully opaque.
                    if(s2m.d.LV == 1)
                    {
                        ren_at.material.color = new Color(ren_at.material.color.r, ren_at.material.color.g, ren_at.material.color.b, 1.0f);
                        atention.SetActive(true);
                    }
                    ren_02.sprite = s2m.t.s2_de_undisp;
                }
                d_02.SetActive(true);
            }
            else
            {
                de_label.SetActive(false);
                d_01.SetActive(false);
                d_02.SetActive(false);
                ren_00.sprite = s2m.t.s2_d_00[pageNum];
                d_00.SetActive(true);
            }
        }
        else
        {
            ren_dlb.sprite = s2m.t.s2_d_label[pageNum];
            d_label.SetActive(true);
            de_label.SetActive(false);
            d_01.SetActive(false);
            d_02.SetActive(false);
            ren_00.sprite = s2m.t.s2_d_undisp;
            // In MAKING, a locked page hides even its placeholder text.
            if(state == STATUS.MAKING)
            {
                d_00.SetActive(false);
            }
            else
            {
                d_00.SetActive(true);
            }
        }

        if (state == STATUS.MAKING)
        {
            ProgDispEvent();
        }
        else
        {
            // In normal browsing, page 0 gets no progress gauge.
            if (pageNum != 0)
            {
                ProgDisp();
            }
        }
        maskBt();
    }

    public void DeletePage()
    {
        ProgUndisp();
        d_label.SetActive(false);
        de_label.SetActive(false);
        d_00.SetActive(false);
        d_01.SetActive(false);
        d_02.SetActive(false);
        atention.SetActive(false);
        btPrev.isEnabled = false;
        btNext.isEnabled = false;
    }

    public void EndDiary()
    {
        DeletePage();
    }

    public void OnBtNext()
    {
        s2m.s.PlayPage(audio_s2);
        ProgUndisp();
        DeletePage();
        // Leaving MAKING or EVENT here means the rebuilt page uses the normal layout and a static
        // gauge.
        state = STATUS.NOMAL;
        pageNum = pageNum + 1;
        _diary.Animation = s2m.a.d_next;
        _diary.AnimFrame = 0.0f;
        _diary.StartFrame = 0.0f;
        // The page is rebuilt only when the page-turn clip finishes, so the diary stays blank
        // during the turn.
        _diary.AnimationFinished = this.MakePage;
        _diary.Play();
    }

    public void OnBtPrev()
    {
        s2m.s.PlayPage(audio_s2);
        ProgUndisp();
        DeletePage();
        state = STATUS.NOMAL;
        pageNum = pageNum - 1;
        _diary.Animation = s2m.a.d_prev;
        _diary.AnimFrame = 0.0f;
        _diary.StartFrame = 0.0f;
        _diary.AnimationFinished = this.MakePage;
        _diary.Play();
    }

    public void maskBt()
    {
        // Prev is disabled only on page 0.
        if (pageNum == 0)
        {
            btPrev.isEnabled = false;
        }
        else
        {
            btPrev.isEnabled = true;
        }
        // Next stops at page 10 or at the unlocked level. For example, with LV 4, Next is disabled
        // on page 4.
        if (pageNum == 10)
        {
            btNext.isEnabled = false;
        } else if(pageNum >= s2m.d.LV)
        {
            btNext.isEnabled = false;
        }else
        {
            btNext.isEnabled = true;
        }
    }
}
