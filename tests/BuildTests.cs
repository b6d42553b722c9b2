/*
 * Drives the scene through the build cycle by tapping named objects and stepping frames, then
 * checks the saved .S2MAINSTATE value, clip names, sprite names and gauge values. Each test starts
 * on a fresh data folder through Play.Start or Play.StartWith, so saved keys from one test never
 * reach another. StartWith marks the opening as done and relaunches with the given keys already
 * saved. Play.Until fails a test when its condition is not reached within the given game seconds,
 * so those limits are also timing expectations.
 */
using Host;
using UnityEngine;
using Xunit;

public class BuildTests
{
    /// <summary>
    /// These are the integers compared against the saved .S2MAINSTATE value, so they must match the
    /// numbers the game writes there.
    /// </summary>
    const int NEUTRAL = 0, COLLECT = 1, COLLECTEND = 2, MAKE = 3, NOTOUCH = 4;

    /// <summary>
    /// Reads the saved state directly; -1 means the key was never written, and no constant matches
    /// it, so an unwritten state fails every equality check below.
    /// </summary>
    static int State { get { return PlayerPrefs.GetInt(".S2MAINSTATE", -1); } }

    [Fact]
    public void CollectSendsTheCollectorsOutAndBackAndARestartGoesOn()
    {
        // The returned options are kept so that the restart below reuses the same data folder and
        // finds what this launch saved.
        Options o = Play.StartWith(x => x.debug = true);
        Phone.Tap("bt_collect");
        Phone.Frame();
        Assert.Equal(COLLECT, State);
        // An end time must already be on disk, because the relaunch has to carry on the collection
        // from saved data alone.
        Assert.NotEqual("", PlayerPrefs.GetString(".COLLECT_ENDTIME", ""));
        Assert.Equal("prog_work_en_ssa", Play.Scene._btCollect.Animation.name);

        // Restart reuses the same data folder, so the new launch finds the saved COLLECT state and
        // end time.
        Play.Restart(o);
        Phone.Frame();
        S2Manager s2m = Play.Scene;
        Play.Until(() => Play.Shown("worker"), 30);
        Assert.Equal("child_collect_walk_rope_ssa", s2m.worker._rope.Animation.name);
        // During a collection, children 2 to 4 leave and only children 0 and 1 stay; the test
        // waits for the leaving rather than assuming a frame.
        Play.Until(() => !Play.Shown("child2") && !Play.Shown("child3") && !Play.Shown("child4"), 30);
        Assert.True(Play.Shown("child0") && Play.Shown("child1"));
        // The 100000-second limit is only a ceiling; Until returns as soon as the bar passes half.
        Play.Until(() => s2m.collect_bar.sliderValue > 0.5f, 100000);
        Assert.Equal(COLLECT, State);
        Assert.Equal("number_05", s2m.gauge_num[1].spriteName);

        // At the end the bar is exactly full, the progress and gauge sprites show the finished
        // values, and the button switches to the make clip. The worker then leaves, and children 2
        // to 4 have their targets cleared to -1.
        Play.Until(() => State == COLLECTEND, 100000);
        Assert.Equal(1f, s2m.collect_bar.sliderValue);
        Assert.Equal("s2_prog_lv05", s2m.progressObj.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("number_01", s2m.gauge_num[0].spriteName);
        Assert.Equal("prog_make_en_ssa", s2m._btCollect.Animation.name);
        Play.Until(() => !Play.Shown("worker"), 5);
        Play.Until(() => s2m.target_id[2] == -1 && s2m.target_id[3] == -1 && s2m.target_id[4] == -1, 30);
    }

    [Fact]
    public void ACollectionWhoseTimePassedWhileClosedIsFinishedAtStart()
    {
        // No .COLLECT_ENDTIME is saved here. The launch is expected to have moved COLLECT on to
        // COLLECTEND by the time StartWith returns, 0.5 s later.
        Play.StartWith((".S2MAINSTATE", COLLECT));
        Assert.Equal(COLLECTEND, State);
        Assert.Equal("prog_make_en_ssa", Play.Scene._btCollect.Animation.name);
    }

    [Fact]
    public void MakeRaisesTheLevelsPlaysTheMakeClipAndOpensTheDiaryOnTheNewPage()
    {
        // The current story level's F_EVENT_DONE flag is saved as done, so no story event holds
        // the state at 4 and the collect tap can start a make.
        Play.StartWith((".S2MAINSTATE", COLLECTEND), (".OBJECTLV", 1), (".SCENARIOLV", 1), (".F_EVENT_DONE1", 1));
        Phone.Tap("bt_collect");
        Phone.Frame();
        Assert.Equal(MAKE, State);
        // The in-memory d.OBJLV rises within two seconds, but the saved .OBJECTLV follows only
        // later, so the two are awaited separately.
        Play.Until(() => Play.Scene.d.OBJLV == 2, 2);
        Assert.Equal("base_make00_ssa", Play.Get<SsSprite>("base").Animation.name);
        Assert.False(Play.Shown("child0"));

        // Once the level is saved, the story level has moved with it, the state is back to NEUTRAL
        // and the diary is open in MAKING mode on page 2.
        Play.Until(() => PlayerPrefs.GetInt(".OBJECTLV", 0) == 2, 5);
        Assert.Equal(2, PlayerPrefs.GetInt(".SCENARIOLV", 0));
        Assert.Equal(NEUTRAL, State);
        Diary diary = Play.Get<Diary>("diary");
        Assert.Equal(Diary.STATUS.MAKING, diary.state);
        Assert.Equal(2, diary.pageNum);
        Play.Until(() => Play.Shown("d_02"), 3);
        Assert.Equal("s2_de_undisp_en", diary.ren_02.sprite.name);
        Play.Until(() => diary.progress_bar.sliderValue == 1f, 5);
        Assert.Equal("number_01", diary.gauge_num[0].spriteName);
        Assert.Equal("base_base00_ssa", Play.Get<SsSprite>("base").Animation.name);
        Assert.Equal("ladder_base00_ssa", Play.Get<SsSprite>("ladder").Animation.name);
    }

    [Fact]
    public void APageBuiltInStagesRisesFromTheLastStageToTheNewOne()
    {
        // Collecting at object level 12 lands on a page built in stages. The diary should open on
        // page 8 with the bar near a third, then reach exactly two thirds two seconds later.
        Play.StartWith((".S2MAINSTATE", COLLECTEND), (".OBJECTLV", 12), (".SCENARIOLV", 7), (".F_EVENT_DONE7", 1));
        Phone.Tap("bt_collect");
        Diary diary = Play.Get<Diary>("diary");
        Play.Until(() => diary.state == Diary.STATUS.MAKING, 5);
        Play.Until(() => diary.btBack.isEnabled, 2);
        Assert.Equal(8, diary.pageNum);
        // The third argument is a tolerance, so any value from 0.31 to 0.35 passes.
        Assert.Equal(0.33f, diary.progress_bar.sliderValue, 0.02f);
        Assert.False(Play.Shown("d_00"));
        Phone.Run(2);
        Assert.Equal(0.66f, diary.progress_bar.sliderValue);
        Assert.Equal(new[] { "number_null", "number_06", "number_06" }, System.Array.ConvertAll(diary.gauge_num, g => g.spriteName));
    }

    [Fact]
    public void TheSandstormFollowsLevel14AndTheWeatherAndCharactersFollowTheLevel()
    {
        // Level 13 collected becomes 14, which brings the sandstorm once the diary closes. Each
        // later StartWith relaunches on a fresh folder at a higher level to check the weather,
        // ghost, children and music for levels 15 to 18.
        Play.StartWith((".S2MAINSTATE", COLLECTEND), (".OBJECTLV", 13), (".SCENARIOLV", 7), (".F_EVENT_DONE7", 1));
        Phone.Tap("bt_collect");
        Play.Until(() => PlayerPrefs.GetInt(".OBJECTLV", 0) == 14, 5);
        Play.Until(() => Play.Get<Diary>("diary").btBack.isEnabled, 3);
        Phone.Tap("bt_back");
        Phone.Frame();
        // Straight after closing, the sand is up and the menu hidden; the menu returns only after
        // the sand is gone.
        Assert.True(Play.Shown("sand"));
        Assert.False(Play.Shown("main_menu"));
        Play.Until(() => Play.Shown("main_menu"), 5);
        Assert.False(Play.Shown("sand"));
        Assert.Equal("ghost_base_ssa", Play.Get<SsSprite>("ghost").Animation.name);
        Play.Until(() => Play.Get<SsSprite>("child0").Animation.name.StartsWith("rabit_"), 30);
        Assert.False(Play.Shown("child1") || Play.Shown("child2"));

        Play.StartWith((".OBJECTLV", 15), (".SCENARIOLV", 9), (".F_EVENT_DONE9", 1));
        Assert.Equal("night_land", Play.Get<SpriteRenderer>("land").sprite.name);
        Assert.Equal("ghost_baby_ssa", Play.Get<SsSprite>("ghost").Animation.name);
        Assert.False(Play.Shown("rain"));

        Play.StartWith((".OBJECTLV", 16), (".SCENARIOLV", 9), (".F_EVENT_DONE9", 1));
        Assert.True(Play.Shown("rain"));
        Assert.Equal("normalrain", Play.Scene.myAudio.clip.name);
        Play.Until(() => Play.Get<SsSprite>("child1").Animation.name.StartsWith("baby_"), 30);

        Play.StartWith((".OBJECTLV", 17), (".SCENARIOLV", 9), (".F_EVENT_DONE9", 1));
        Assert.Equal("rabit_stop4_ssa", Play.Get<SsSprite>("child0").Animation.name);
        Assert.True(Play.Shown("night") && Play.Shown("rain"));

        // At level 18 with NOTOUCH saved, a collect tap must leave the state unchanged.
        Play.StartWith((".OBJECTLV", 18), (".SCENARIOLV", 10), (".S2MAINSTATE", NOTOUCH));
        Assert.Equal("prog_notouch_ssa", Play.Scene._btCollect.Animation.name);
        Assert.Equal("ghost_all_ssa", Play.Get<SsSprite>("ghost").Animation.name);
        Assert.Equal("rain", Play.Scene.myAudio.clip.name);
        Phone.Tap("bt_collect");
        Phone.Frame();
        Assert.Equal(NOTOUCH, State);
    }

    [Fact]
    public void ChildrenWanderToFreeSlotsAndNeverShareOne()
    {
        // The loop runs 1800 frames. Every frame it checks that field00Chk at each child's slot
        // holds that child's index, so two children sharing a slot fail on the frame it happens.
        // It also records whether each child ever left its start and whether any child played a
        // child_stop_l_ clip.
        Play.StartWith();
        S2Manager s2m = Play.Scene;
        var moved = new bool[GameData.CHILDMAX];
        Vector3[] start = new Vector3[GameData.CHILDMAX];
        for (int i = 0; i < GameData.CHILDMAX; i++) start[i] = s2m.child[i].transform.position;
        bool stopped = false;
        for (int f = 0; f < 30 * 60; f++)
        {
            Phone.Frame();
            for (int i = 0; i < GameData.CHILDMAX; i++)
            {
                Assert.Equal(i, s2m.field00Chk[s2m.childPos[i]]);
                moved[i] |= s2m.child[i].transform.position != start[i];
                stopped |= s2m.child[i]._child.Animation.name.StartsWith("child_stop_l_");
            }
        }
        Assert.All(moved, Assert.True);
        Assert.True(stopped);
    }
}
