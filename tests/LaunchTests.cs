/*
 * Follows a first launch through the opening into the diary, then relaunches twice on the same
 * data folder. The first relaunch uses levels written straight to PlayerPrefs, which must be
 * restored without the opening. The second has deleteAll and japanese set, and must start over at
 * level 0 with the opening and the Japanese system language.
 */
using Host;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchPlaysTheOpeningThenOpensTheDiaryAndALaterLaunchRestoresTheLevels()
    {
        Options o = Play.Start();
        Play.Until(() => Play.Shown("ending_text02"), 1);
        Assert.False(Play.Shown("main_menu"));
        Assert.Equal(new Rect(0, 0, 1, 1), Camera.main.rect);
        Assert.Equal(1, PlayerPrefs.GetInt(".F_EVENT_DONE5", 0));

        Play.Until(() => PlayerPrefs.GetInt(".INITGAME", 0) == 1, 15);
        Play.Until(() => Play.Get<Diary>("diary").btBack.isEnabled, 2);
        Assert.True(Play.Shown("main_menu"));
        Assert.Equal("s2_d_label00_en", Play.Get<SpriteRenderer>("d_label").sprite.name);
        S2Manager s2m = Play.Scene;
        // Each child's slot in field00Chk must hold that child's index.
        for (int i = 0; i < GameData.CHILDMAX; i++)
            Assert.Equal(i, s2m.field00Chk[s2m.childPos[i]]);

        PlayerPrefs.SetInt(".OBJECTLV", 9);
        PlayerPrefs.SetInt(".SCENARIOLV", 6);
        PlayerPrefs.Save();
        Play.Restart(o);
        Phone.Run(1);
        Assert.Equal(9, Play.Scene.d.OBJLV);
        Assert.Equal(6, Play.Scene.d.LV);
        Assert.False(Play.Shown("ending_text02"));
        Assert.Equal("swing_base_ssa", Play.Get<SsSprite>("event_swing").Animation.name);

        // deleteAll is set only for this last restart; the default of 9 means .SCENARIOLV must be
        // written back as 0, not just missing.
        o.deleteAll = true;
        o.japanese = true;
        Play.Restart(o);
        Phone.Run(1);
        Assert.Equal(0, Play.Scene.d.OBJLV);
        Assert.Equal(0, PlayerPrefs.GetInt(".SCENARIOLV", 9));
        Assert.True(Play.Shown("ending_text02"));
        Assert.Equal(GameData.LANG_JP, Play.Scene.d.SYSTEMLANG);
    }
}
