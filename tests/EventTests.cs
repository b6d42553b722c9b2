/*
 * Checks the play events children run at built objects, the story events that open a diary page,
 * and the ending, each started from saved levels. target_id holds one entry per child, and -1
 * means no target. Clip names are read through Clip to follow each stage of an event, and waits
 * are Play.Until limits in game seconds.
 */
using Host;
using UnityEngine;
using Xunit;

public class EventTests
{
    /// <summary>
    /// Goes through Play.Get, so a missing object fails the test instead of returning null.
    /// </summary>
    static string Clip(string name) { return Play.Get<SsSprite>(name).Animation.name; }

    [Fact]
    public void APlayEventSendsAChildUpTheLadderIntoTheObjectAndBack()
    {
        Play.StartWith((".OBJECTLV", 9), (".SCENARIOLV", 6), (".F_EVENT_DONE6", 1));
        S2Manager s2m = Play.Scene;
        Assert.True(Play.Shown("lax_event1"));
        // The tap hides the attention marker, saves .L_ATENTION5 as 1 and gives child 0 the BASE
        // target.
        Phone.Tap("event_base");
        Phone.Frame();
        Assert.False(Play.Shown("lax_event1"));
        Assert.Equal(1, PlayerPrefs.GetInt(".L_ATENTION5", 0));
        Assert.Equal((int)S2Manager.TARGET.BASE, s2m.target_id[0]);

        // Child 0 climbs the ladder, vanishes while the box plays its action, reappears and
        // finally loses its target, leaving the box on its base clip.
        Play.Until(() => s2m.child[0]._child.Animation.name == "child_ladder_ssa", 10);
        Play.Until(() => Clip("event_base") == "box_action1_start_ssa", 10);
        Assert.False(Play.Shown("child0"));
        Play.Until(() => Clip("event_base") == "box_action1_ssa", 3);
        Play.Until(() => Play.Shown("child0"), 3);
        Play.Until(() => s2m.target_id[0] == -1, 20);
        Assert.Equal("box_base_ssa", Clip("event_base"));
    }

    [Fact]
    public void ATapSendsOnlyTheLastFreeChildWhenItIsTheOnlyOne()
    {
        Play.StartWith((".OBJECTLV", 9), (".SCENARIOLV", 6), (".F_EVENT_DONE6", 1));
        S2Manager s2m = Play.Scene;
        // The four base taps take children 0 to 3. The swing tap then has only child 4 left, which
        // gets target value 8.
        for (int i = 0; i < 4; i++) Phone.Tap("event_base");
        Phone.Run(0.2f);
        Phone.Tap("event_swing");
        Phone.Run(0.2f);
        Assert.Equal(new[] { 1, 1, 1, 1, 8 }, s2m.target_id);
    }

    [Fact]
    public void DuringACollectionOnlyTheFirstTwoChildrenPlayAndALockedObjectDoesNothing()
    {
        // At level 10 the bath does nothing when tapped: no child gets a target and .L_ATENTION7_1
        // stays unset.
        Play.StartWith(x => x.debug = true, (".OBJECTLV", 10), (".SCENARIOLV", 6), (".F_EVENT_DONE6", 1));
        S2Manager s2m = Play.Scene;
        Phone.Tap("event_bath");
        Phone.Frame();
        Assert.All(s2m.target_id, t => Assert.Equal(-1, t));
        Assert.Equal(0, PlayerPrefs.GetInt(".L_ATENTION7_1", 0));

        // With a collection running, four swing taps 0.1 s apart give SWING only to children 0 and
        // 1, while child 2 is expected to hold FADE.
        Phone.Tap("bt_collect");
        for (int i = 0; i < 4; i++)
        {
            Phone.Tap("event_swing");
            Phone.Run(0.1f);
        }
        Assert.Equal((int)S2Manager.TARGET.SWING, s2m.target_id[0]);
        Assert.Equal((int)S2Manager.TARGET.SWING, s2m.target_id[1]);
        Assert.Equal((int)S2Manager.TARGET.FADE, s2m.target_id[2]);
    }

    [Fact]
    public void AStoryEventPlaysAtItsObjectThenOpensTheDiaryEventPage()
    {
        // Story level 1 without its done flag puts the story event at the first forceEventPos and
        // holds the state at 4, which a collect tap does not change.
        Play.StartWith((".OBJECTLV", 1), (".SCENARIOLV", 1));
        S2Manager s2m = Play.Scene;
        Assert.True(Play.Shown("force_event"));
        Assert.Equal(s2m.forceEventPos[0].transform.position, s2m.forceEvent.transform.position);
        Assert.Equal(4, PlayerPrefs.GetInt(".S2MAINSTATE", 0));
        Phone.Tap("bt_collect");
        Phone.Frame();
        Assert.Equal(4, PlayerPrefs.GetInt(".S2MAINSTATE", 0));

        // The tap hides the event and child 0 and plays the ladder's event clip. Within 3 s the
        // event is saved as done, .F_EVENT_ID becomes 1 and the diary opens in EVENT mode.
        Phone.Tap("force_event");
        Phone.Frame();
        Assert.False(Play.Shown("force_event") || Play.Shown("child0"));
        Assert.Equal("ladder_event01_ssa", Clip("ladder"));
        Play.Until(() => PlayerPrefs.GetInt(".F_EVENT_DONE1", 0) == 1, 3);
        Assert.Equal(1, PlayerPrefs.GetInt(".F_EVENT_ID", 0));
        Diary diary = Play.Get<Diary>("diary");
        Assert.Equal(Diary.STATUS.EVENT, diary.state);
        Play.Until(() => diary.ren_02.sprite.name == "s2_d_02_01_en", 3);

        // After the diary closes, child 0 is back, the event stays gone, and collect works again,
        // moving the state to 1.
        Phone.Tap("bt_back");
        Phone.Run(0.5f);
        Assert.True(Play.Shown("child0") && !Play.Shown("force_event"));
        Phone.Tap("bt_collect");
        Phone.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt(".S2MAINSTATE", 0));
    }

    [Fact]
    public void TheEndingPlaysThroughTheCreditsAndATapStartsANewRound()
    {
        // This saved set (level 18, story 10, state 4, event id 5) is the one from which the event
        // tap starts the ending.
        Play.StartWith((".OBJECTLV", 18), (".SCENARIOLV", 10), (".S2MAINSTATE", 4), (".F_EVENT_ID", 5));
        S2Manager s2m = Play.Scene;
        Phone.Tap("force_event");
        Phone.Frame();
        Assert.False(Play.Shown("main_menu"));
        // The camera's Animation is the quake; the test waits up to 60 s for it to start.
        Animation quake = Play.Get<Animation>("Main Camera");
        Play.Until(() => quake.isPlaying, 60);
        Assert.Equal("ghost_all2_ssa", Clip("ghost"));
        Assert.True(Play.Get<SsSprite>("ghost").IsPlaying());

        Play.Until(() => Play.Shown("end_wall"), 30);
        Assert.Equal("tree_destroy_ssa", Clip("tree"));
        Assert.True(s2m.endparticle.isPlaying);
        Play.Until(() => Play.Output.ToString().Contains("sound: tv"), 3);
        var credits = new System.Collections.Generic.List<string>();
        // Each distinct credits clip is recorded in order of first appearance until endingFin is
        // set, and the list must match all eight scenes exactly.
        Play.Until(() =>
        {
            string c = s2m.ending.Animation.name;
            if (Play.Shown("ending") && !credits.Contains(c)) credits.Add(c);
            return s2m.endingFin;
        }, 600);
        Assert.Equal(new[] { "endrole_scene1", "endrole_scene2_ssa", "endrole_scene3_ssa", "endrole_scene4_ssa", "endrole_scene5_ssa", "endrole_scene6_ssa", "endrole_scene7_ssa", "endrole_scene8_ssa" }, credits);
        Assert.Equal(EndingLylic.LYLICMAX, s2m.endingLylic.pos);
        Assert.Equal("ending_text13_en", Play.Get<SpriteRenderer>("ending_text02").sprite.name);

        // The click after the credits resets the round. The defaults of 9 make the 0 checks fail
        // if a key was merely deleted rather than written as 0.
        PlayerLoop.Click(320, 480);
        Phone.Run(0.5f);
        Assert.Equal(0, PlayerPrefs.GetInt(".OBJECTLV", 9));
        Assert.Equal(0, PlayerPrefs.GetInt(".F_EVENT_DONE1", 9));
        Assert.Equal(1, PlayerPrefs.GetInt(".PLAYEND", 0));
        Assert.Equal(0, PlayerPrefs.GetInt(".INITGAME", 9));
        Assert.Equal("ending_text00_en", Play.Get<SpriteRenderer>("ending_text02").sprite.name);
    }
}
