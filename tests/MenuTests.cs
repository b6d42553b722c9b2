/*
 * Exercises the diary, the sound toggle, share, the recommended apps overlay, the review and
 * consent buttons, and the back key. Most checks count lines printed to the captured console
 * output, which Play.Restart resets on every launch, so counts start from zero at each launch.
 */
using System.IO;
using Host;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// An enabled btBack is what the tests take as the diary being fully open.
    /// </summary>
    static Diary OpenDiary()
    {
        Phone.Tap("bt_diary");
        Diary diary = Play.Get<Diary>("diary");
        Play.Until(() => diary.btBack.isEnabled, 2);
        return diary;
    }

    /// <summary>
    /// Each search restarts one character past the previous hit, so overlapping matches are counted
    /// as well.
    /// </summary>
    static int Count(string text)
    {
        string s = Play.Output.ToString();
        int n = 0;
        for (int i = s.IndexOf(text); i >= 0; i = s.IndexOf(text, i + 1)) n++;
        return n;
    }

    [Fact]
    public void DiaryTurnsPagesUpToTheStoryLevelAndEverySecondCloseShowsAnAd()
    {
        // At story level 6 the diary opens on page 6 with next disabled, because pages go no
        // further than the story level.
        Play.StartWith((".OBJECTLV", 9), (".SCENARIOLV", 6), (".F_EVENT_DONE6", 1));
        Diary diary = OpenDiary();
        Assert.False(Play.Scene.btCollect.isEnabled || Play.Scene.btShare.isEnabled || Play.Scene.btDiary.isEnabled);
        Assert.Equal("s2_d_label06_en", diary.ren_dlb.sprite.name);
        Assert.Equal("s2_d_02_06_en", diary.ren_02.sprite.name);
        Assert.Equal("prog_06_en", diary.prog_title.spriteName);
        Assert.Equal(1f, diary.progress_bar.sliderValue);
        Assert.False(diary.btNext.isEnabled);

        Phone.Tap("bt_prev");
        Play.Until(() => diary.btNext.isEnabled, 2);
        Assert.Equal("s2_d_00_05_en", diary.ren_00.sprite.name);
        Assert.False(Play.Shown("d_02"));
        Phone.Tap("bt_prev");
        Play.Until(() => diary.pageNum == 4 && Play.Shown("d_02"), 2);
        Assert.Equal("s2_de_undisp_en", diary.ren_02.sprite.name);
        // Two page turns must give exactly two page sounds.
        Assert.Equal(2, Count("sound: page"));

        Phone.Tap("bt_back");
        Phone.Frame();
        Assert.True(Play.Scene.btCollect.isEnabled && Play.Scene.btShare.isEnabled && Play.Scene.btDiary.isEnabled);
        // The first close shows no ad. The second opening loads an interstitial, and the close
        // that follows shows it, so ads come on every second close.
        Assert.Equal(0, Count("ads: interstitial"));
        OpenDiary();
        Assert.Equal(1, Count("ads: interstitial loaded"));
        Phone.Tap("bt_back");
        Assert.Equal(1, Count("ads: interstitial shown"));

        OpenDiary();
        // The back key still quits the app within 0.2 s while the diary is open.
        PlayerLoop.Back();
        Phone.Run(0.2f);
        Assert.True(PlayerLoop.quit);
    }

    [Fact]
    public void TheSoundToggleIsKeptAcrossRestartsAndBringsBackTheLevelsMusic()
    {
        // Level 16 is used because its music is normalrain, the clip expected to return when sound
        // is turned back on.
        Options o = Play.StartWith((".OBJECTLV", 16), (".SCENARIOLV", 9), (".F_EVENT_DONE9", 1));
        Assert.True(Play.Scene.myAudio.isPlaying);
        OpenDiary();
        Phone.Tap("bt_alpaca");
        Assert.False(Play.Scene.myAudio.isPlaying);
        Assert.Equal("bt_sound_off_en", Play.Get<UISprite>("bt_alpaca").spriteName);
        Assert.Equal(1, PlayerPrefs.GetInt(".SOUNDDISABLE", 0));

        // After the restart, the saved .SOUNDDISABLE keeps the music off and the button still
        // shows off.
        Play.Restart(o);
        Phone.Run(0.5f);
        Assert.False(Play.Scene.myAudio.isPlaying);
        OpenDiary();
        Assert.Equal("bt_sound_off_en", Play.Get<UISprite>("bt_alpaca").spriteName);
        Phone.Tap("bt_alpaca");
        Assert.Equal(1, Count("sound: tap"));
        Assert.True(Play.Scene.myAudio.isPlaying);
        Assert.Equal("normalrain", Play.Scene.myAudio.clip.name);
        Assert.Equal(0, PlayerPrefs.GetInt(".SOUNDDISABLE", 1));
    }

    [Fact]
    public void ShareWritesAScreenshotAndHandsItWithTheTextToTheShareSheetOnce()
    {
        Options o = Play.StartWith(x => x.japanese = true);
        // Two quick taps must produce a single share line, and still only one after a further
        // second.
        Phone.Tap("bt_share");
        Phone.Tap("bt_share");
        Play.Until(() => Count("share:") == 1, 2);
        Phone.Run(1);
        Assert.Equal(1, Count("share:"));
        // The screenshot is written into the data folder, and the share line pairs the Japanese
        // text and store link with that path.
        string path = Path.Combine(o.data, "screenshot.png");
        Assert.Contains("share: \"ぼくらの秘密基地 https://play.google.com/store/apps/details?id=com.example.treehouse&hl=ja\" with image " + path, Play.Output.ToString());
        byte[] png = File.ReadAllBytes(path);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
    }

    [Fact]
    public void RecommendedAppsOverlayOpensEachStoreLinkAndClosesFromItsBackCorner()
    {
        Play.StartWith();
        // bt_sound opens an overlay drawn through GUI with one texture; while it is up, the
        // collect and bt_alpaca buttons are disabled.
        Phone.Tap("bt_sound");
        Phone.Frame();
        Assert.Equal("bt_event_en", Assert.Single(GUI.drawn).Value.name);
        Assert.False(Play.Scene.btCollect.isEnabled || Play.Scene.btAlpaca.isEnabled);
        // Clicks at x 370 and heights 650, 450 and 250 each open one store link, and the click at
        // 100,180 closes the overlay.
        foreach (var (y, app) in new[] { (650, "game1"), (450, "game2"), (250, "game3") })
        {
            PlayerLoop.Click(370, y);
            Phone.Run(0.1f);
            Assert.Contains("open URL: market://details?id=com.example." + app, Play.Output.ToString());
        }
        PlayerLoop.Click(100, 180);
        Phone.Run(0.1f);
        Assert.Empty(GUI.drawn);
        Assert.True(Play.Scene.btCollect.isEnabled && Play.Scene.btAlpaca.isEnabled);
    }

    [Fact]
    public void ReviewAppsAndInTheEeaTheConsentFormThenTheBanner()
    {
        // Outside the EEA the diary has no bt_event button; with eea set it appears, and tapping
        // it runs the consent form.
        Play.StartWith();
        OpenDiary();
        Assert.False(Play.Shown("bt_event"));

        Play.StartWith(x => x.eea = true);
        OpenDiary();
        Phone.Tap("bt_review");
        Phone.Tap("bt_apps");
        Assert.Contains("open URL: market://details?id=com.example.WonderTreeHouse", Play.Output.ToString());
        Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=ExampleStudio", Play.Output.ToString());
        Phone.Tap("bt_event");
        Assert.Contains("consent form", Play.Output.ToString());
        // The banner must appear between 1.5 s and 2.5 s after the consent answer.
        Phone.Run(1.5f);
        Assert.Equal(0, Count("ads: banner shown"));
        Phone.Run(1);
        Assert.Equal(1, Count("ads: banner shown"));
    }

    [Fact]
    public void BackKeyQuitsFromTheMainScreen()
    {
        // The back key on the main screen quits the app and prints the quit line.
        Play.StartWith();
        PlayerLoop.Back();
        Phone.Run(0.2f);
        Assert.True(PlayerLoop.quit);
        Assert.Contains("application quits", Play.Output.ToString());
    }
}
