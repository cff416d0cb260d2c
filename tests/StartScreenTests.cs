/*
 * Drives the game's start screen through scripted input and checks what the scripts print, save
 * and show. Each test calls Launch, sometimes seeding PlayerPrefs before start, then feeds command
 * strings such as "wait", "press", "load", "back" and "accel" to Run or Printed. It asserts on the
 * text log, the Show() description of the scene, PlayerPrefs values, audio sources and the current
 * Scene. Log reflects Engine.Printed, so a test clears that buffer before asserting that something
 * is not printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartScreenTests : GameTest
{
    [Fact]
    public void SoundAndMusicMuteIsRestoredToggledAndSaved()
    {
        // Both keys start at 0, so the screen comes up muted: off sprite, a muted click source and
        // every music source muted. One press of Sound sets both keys to 1 together.
        Launch(prefs: () => { PlayerPrefs.SetInt("sound", 0); PlayerPrefs.SetInt("music", 0); });
        Run("wait 0.1");
        Assert.Contains("Analytics: StartSession", Log);
        Assert.Contains("Analytics: LogScreen Меню", Log);
        Assert.Contains("Canvas/Sound: sprite Sprites/btn_sound_off", Show());
        Assert.True(Find<AudioSource>("Clicks").mute);
        // Assert.All covers every AudioSource on Music, because that object carries both the menu
        // and the game track.
        Assert.All(GameObject.Find("Music").GetComponents<AudioSource>(), music => Assert.True(music.mute));

        Run("press Canvas/Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Contains("Canvas/Sound: sprite Sprites/btn_sound_on", Show());
        Assert.False(Find<AudioSource>("Clicks").mute);
        Assert.All(GameObject.Find("Music").GetComponents<AudioSource>(), music => Assert.False(music.mute));
    }

    [Fact]
    public void TheLeaderboardButtonComesWithTheUnlockAndAnimatesOnce()
    {
        Launch(prefs: () => PlayerPrefs.SetInt("13unlocked", 1));
        Run("wait 0.1");
        // The first visit after the unlock plays the Leader animation.
        Assert.Contains("Canvas/LeaderBoard: sprite LeaderBoard, anim Leader", Show());
        Run("load Startscreen 2", "wait 0.1");
        string screen = Show();
        // Appending a newline to screen lets this match only an entry that ends right after the
        // sprite, with no ", anim" suffix, even when it is the last line.
        Assert.Contains("Canvas/LeaderBoard: sprite LeaderBoard\n", screen + "\n");
        Assert.Contains("Canvas/Sound: sprite Sprites/Blue/btn_sound_on", screen);
    }

    [Fact]
    public void MenuButtonsOpenTheirPagesAndTheSecondCountedTapShowsAnInterstitial()
    {
        Launch();
        string printed = Printed("wait 0.1", "press Canvas/RewardWindow/Accept", "press Canvas/VK", "press Canvas/Cat");
        Assert.Contains("OpenURL https://vk.com/norvarixgp", printed);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.norrelia.catthieflightrunner", printed);
        // Play's press here comes after the earlier menu presses, and an interstitial appears
        // while the scene still moves to Select.
        printed = Printed("press Canvas/More", "press Canvas/Rate", "press Canvas/Play", "wait 0.1");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Normevo", printed);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game", printed);
        Assert.Contains("Mobile Ads: interstitial interstitial-unit-id shown", printed);
        Assert.Equal("Select", Scene);
    }

    [Fact]
    public void OneCountedTapShowsNoInterstitial()
    {
        Launch();
        string printed = Printed("wait 0.1", "press Canvas/Play", "wait 0.1");
        // Checking for the bare word "shown" rules out both interstitials and house ads.
        Assert.DoesNotContain("shown", printed);
        Assert.Equal("Select", Scene);
    }

    [Fact]
    public void TheLeaderboardButtonOpensTheLeaderboard()
    {
        Launch(prefs: () => PlayerPrefs.SetInt("13unlocked", 1));
        string printed = Printed("wait 0.1", "press Canvas/LeaderBoard");
        Assert.Contains("Play Games: ShowLeaderboardUI YOUR_LEADERBOARD_ID", printed);
        Assert.Contains("Canvas/LeaderBoard: sprite LeaderBoard, anim New State", Show());
    }

    [Fact]
    public void TheBackKeyQuits()
    {
        Launch(prefs: () => PlayerPrefs.SetInt("playingLevel", 5));
        string printed = Printed("wait 0.1", "back", "wait 1");
        Assert.True(Engine.quit);
        Assert.Contains("Analytics: StopSession", printed);
        // After the back key and a one-second wait, playingLevel has gone from the seeded 5 to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("playingLevel"));
    }

    [Fact]
    public void OneMusicPlayerFadesBetweenMenuAndGameTracks()
    {
        Launch();
        Run("wait 0.1");
        AudioSource[] music = GameObject.Find("Music").GetComponents<AudioSource>();
        Assert.Equal("Audio/menu1", music[0].clip.name);
        Assert.Equal("Audio/game1", music[1].clip.name);
        Assert.True(music[0].isPlaying && music[1].isPlaying);
        Run("load Select", "wait 1.5");
        // After 1.5 s in Select, the menu track at index 0 has faded to 0 and the game track to 1.
        // Returning to the start screen reverses this.
        Assert.Equal((0f, 1f), (music[0].volume, music[1].volume));
        Run("load Game", "wait 0.5", "load Startscreen 2", "wait 1.5");
        Assert.Equal((1f, 0f), (music[0].volume, music[1].volume));
        // Across three scene loads exactly one Music object exists.
        Assert.Single(Engine.Objects, o => o.name == "Music");
    }

    [Fact]
    public void TheTrackSetAlternatesPerLaunch()
    {
        // A seeded currentAudioTrack of 1 selects menu3 and is flipped to 0, so the next launch
        // uses the other set.
        Launch(prefs: () => PlayerPrefs.SetInt("currentAudioTrack", 1));
        Run("wait 0.1");
        Assert.Equal("Audio/menu3", GameObject.Find("Music").GetComponents<AudioSource>()[0].clip.name);
        Assert.Equal(0, PlayerPrefs.GetInt("currentAudioTrack"));
    }

    [Fact]
    public void TiltingThePhoneMovesTheStartScreenParticles()
    {
        Launch();
        Run("wait 0.1", "accel 0.5 0 -1", "wait 1");
        Assert.True(GameObject.Find("Particle System").transform.position.x > 0.2f);
        // The 2 s wait leaves time to travel from beyond +0.2 to below -0.2.
        Run("accel -0.5 0 -1", "wait 2");
        Assert.True(GameObject.Find("Particle System").transform.position.x < -0.2f);
    }

    [Fact]
    public void TheBannerLoadsAndAdvertsAlternateBetweenHouseAdsAndInterstitials()
    {
        OpenSelect(() => PlayerPrefs.SetInt("level2", 1));
        Assert.Contains("Mobile Ads: banner banner-unit-id 320x50 Bottom loaded", Log);
        // A scene's own copy of the controller gives way to the one already running.
        Engine.Printed.Clear();
        // A second adsController prints nothing, and Unity's bool conversion reports it destroyed,
        // so only the running controller remains.
        var copy = new GameObject("googleAds", typeof(adsController));
        Assert.DoesNotContain("Mobile Ads", Log);
        Assert.False(copy);
        // Right then Back shows a house ad and ends on Select. Left then Back shows an
        // interstitial, no house ad, and ends on Startscreen 2.
        string printed = Printed("press Canvas/Right", "wait 1", "press Canvas/Back", "wait 0.1");
        Assert.Contains("NorvaRix: shown", printed);
        Assert.Equal("Select", Scene);
        printed = Printed("press Canvas/Left", "wait 1", "press Canvas/Back", "wait 0.1");
        Assert.Contains("Mobile Ads: interstitial interstitial-unit-id shown", printed);
        Assert.DoesNotContain("NorvaRix: shown", printed);
        Assert.Equal("Startscreen 2", Scene);
    }

    [Fact]
    public void TheReminderIsRescheduledEveryHourTwelveHoursAhead()
    {
        Launch();
        const string reminder = "Notification 1 in 12 h: Geometry Neon Challenge / New victories are waiting for you (1 pending)";
        Assert.Contains(reminder, Printed("wait 0.1"));
        Engine.Printed.Clear();
        // Through Frame(1800) nothing new is printed. The step to Frame(1801) repeats the same
        // reminder text.
        Engine.Frame(1800);
        Assert.DoesNotContain("Notification", Log);
        Engine.Frame(1801);
        Assert.Contains(reminder, Log);
    }

    [Fact]
    public void PlayGamesSignsInAtStartAndScoresGoToTheTable()
    {
        Launch();
        Run("wait 0.1");
        // Authentication returns false here, so sign-in prints Not Logged in. SetResultInTable(7)
        // still reports the score, also getting false.
        Assert.Contains("Play Games: Activate\nPlay Games: Authenticate -> false\nNot Logged in", Log);
        Find<GoogleAuthorize>("GoogleAuthorize").SetResultInTable(7);
        Assert.Contains("Play Games: ReportScore 7 LEADERBOARD_ID -> false", Log);
    }
}
