/*
 * Plays the Game scene through the simulated player. StartRound sets the level and difficulty,
 * Round.Play answers falling figures with the matching gesture, and each test then reads score
 * texts, PlayerPrefs, the active scene or printed log lines. The tests cover the countdown,
 * gesture detection, caps and stars, the retry offer paid by stored attempts or adverts, pausing
 * and leaving. They also cover the per-level rule changes, the marathon and endless modes, and the
 * tutorial hints.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : GameTest
{
    /// <summary>
    /// Reads the Text at a hierarchy path, and throws if that object is missing.
    /// </summary>
    static string TextOf(string path) => Find<Text>(path).text;

    [Fact]
    public void ACountdownComesBeforeTheFirstFigure()
    {
        StartRound();
        var shown = new List<string>();
        // Each sample is taken half a second into a one-second step, so the four steps see 3, 2, 1
        // and Go. The first figure appears half a second later.
        for (int i = 0; i < 4; i++)
        {
            Run("wait 0.5");
            shown.Add(TextOf("Canvas/State"));
            Run("wait 0.5");
        }
        Assert.Equal(new[] { "3", "2", "1", "Go" }, shown);
        Assert.Null(Round.Figure);
        Run("wait 0.5");
        Assert.NotNull(Round.Figure);
    }

    [Fact]
    public void TheAccelerometerAndTheFingerGiveTheGesture()
    {
        StartRound();
        Run("wait 1");
        var gyroscope = Find<Gyroscop>("Gyroscope");
        // A tilted reading registers as movement after one frame, and the action returns to
        // inaction on the following frame.
        Run("accel 0 0.4 -1", "wait 0.017");
        Assert.Equal("Движение", gyroscope.GetAction());
        Run("wait 0.017");
        Assert.Equal("Бездействие", gyroscope.GetAction());
        // A centre tap is still reported 0.1 s later. A tap near the left edge, 0.6 s on, leaves
        // the action at inaction.
        Run("tap 360 640");
        Assert.Equal("Тап спереди", gyroscope.GetAction());
        Run("wait 0.1");
        Assert.Equal("Тап спереди", gyroscope.GetAction());
        Run("wait 0.5", "tap 20 640");
        Assert.Equal("Бездействие", gyroscope.GetAction());
    }

    [Fact]
    public void RightAnswersScoreUpToTheCapAndAWrongOneEndsTheRound()
    {
        StartRound();
        // Three right answers show 3 against a cap of 10. The next figure is left alone, and
        // within three seconds it opens the offer panel with time stopped.
        Round.Play(player, 3);
        Assert.Equal("3", TextOf("Canvas/Score"));
        Assert.Equal("/10", TextOf("Canvas/ScoreMax"));
        Assert.False(Round.Offered);
        Run("wait 3");
        Assert.True(Round.Offered);
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData("circle", "finger", false)]
    [InlineData("circle", "knock finger", false)]
    [InlineData("circle", "knock", true)]
    [InlineData("circle", "nothing", true)]
    [InlineData("square", "knock", false)]
    [InlineData("square", "finger", true)]
    [InlineData("square", "nothing", true)]
    [InlineData("triangle", "nothing", false)]
    [InlineData("triangle", "knock", true)]
    [InlineData("triangle", "finger", true)]
    public void EachFigureWantsItsOwnGesture(string shape, string gestures, bool wrong)
    {
        StartRound(2);
        // Play stops at the first figure of the chosen shape without answering it, so the gestures
        // below are its only input.
        Round.Play(player, until: shape);
        GameObject figure = Round.Figure;
        int score = Round.Process.score;
        foreach (string gesture in gestures.Split(' ')) Run(Round.Gesture(gesture));
        // Waits up to 4 s, until the figure is replaced or the offer panel appears.
        for (int i = 0; i < 40 && Round.Figure == figure && !Round.Offered; i++) Run("wait 0.1");
        Assert.Equal(wrong, Round.Offered);
        if (!wrong) Assert.Equal(score + 1, Round.Process.score);
    }

    [Fact]
    public void AtTheCapTheNextLevelOpensWithAStarAndSelectReturns()
    {
        StartRound();
        // Reaching 10 on level 1 stores level2 as open and one star for level 1, then plays the
        // win animation. After 3.5 s Select shows level 2.
        Round.Play(player, 10);
        Assert.Equal(1, PlayerPrefs.GetInt("level2"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelStars1"));
        Assert.Equal("winAnimation", Find<Animator>("Canvas/Win").state);
        Run("wait 3.5");
        Assert.Equal("Select", Scene);
        Run("wait 1.5");
        Assert.Contains("Canvas/LevelNumber: text \"Level 2\"", Show());
    }

    [Theory]
    [InlineData(2, 0, 20, 2)]
    [InlineData(3, 0, 30, 3)]
    [InlineData(1, 2, 10, 2)]
    public void TheCapAndTheStarsFollowTheDifficulty(int diff, int stored, int cap, int stars)
    {
        StartRound(diff: diff, prefs: () => PlayerPrefs.SetInt("levelStars1", stored));
        Run("wait 1");
        Assert.Equal("/" + cap, TextOf("Canvas/ScoreMax"));
        Round.Play(player, cap);
        Assert.Equal(cap, Round.Process.score);
        Assert.Equal(stars, PlayerPrefs.GetInt("levelStars1"));
    }

    [Theory]
    [InlineData(4)]
    [InlineData(10)]
    public void TheFirstFigureFallsAtTheDifficultysSpeed(int level)
    {
        StartRound(level, diff: 3);
        Run("wait 4.5");
        Assert.NotNull(Round.Figure);
        // The generators are separate components on one object, and the test takes the one at
        // index level - 1. At difficulty 3 its speed is at least its minSpeed.
        ObjectGenerator generator = GameObject.Find("ObjectsGenerator").GetComponents<ObjectGenerator>()[level - 1];
        Assert.True(generator.speed >= generator.minSpeed);
    }

    [Fact]
    public void AStoredAttemptBuysAnotherTryWithANewCountdown()
    {
        StartRound();
        // Seven seconds without an answer open the offer. Yes spends the single company attempt
        // without any advert log, and a fresh countdown starts at 3.
        Run("wait 7");
        Assert.True(Round.Offered);
        Assert.Equal("1", TextOf("Canvas/Attempts"));
        string printed = Printed("press Canvas/AdsPanel/Yes", "wait 0.5");
        Assert.False(Round.Offered);
        Assert.Equal(0, PlayerPrefs.GetInt("attemptsInCompany"));
        Assert.Equal("3", TextOf("Canvas/State"));
        Assert.DoesNotContain("Unity Ads", printed);
        Run("wait 4");
        Assert.NotNull(Round.Figure);
    }

    [Fact]
    public void WithNoAttemptLeftAnAdvertBuysTheTry()
    {
        // With no attempt stored, Yes shows an advert whose Finished result grants the retry, and
        // the count stays at 0.
        StartRound(prefs: () => PlayerPrefs.SetInt("attemptsInCompany", 0));
        Run("wait 7");
        string printed = Printed("press Canvas/AdsPanel/Yes", "wait 0.5");
        Assert.Contains("Unity Ads: advert shown -> Finished", printed);
        Assert.False(Round.Offered);
        Assert.Equal("3", TextOf("Canvas/State"));
        Assert.Equal(0, PlayerPrefs.GetInt("attemptsInCompany"));
    }

    [Fact]
    public void AfterOneTryAWrongAnswerEndsTheRound()
    {
        StartRound();
        // After the one paid retry, the next wrong answer closes the round to Select within 15 s.
        Run("wait 7", "press Canvas/AdsPanel/Yes", "wait 15");
        Assert.Equal("Select", Scene);
    }

    [Fact]
    public void NoReturnsToSelect()
    {
        StartRound();
        Run("wait 7", "press Canvas/AdsPanel/No", "wait 0.1");
        Assert.Equal("Select", Scene);
    }

    [Theory]
    [InlineData(0, 2)]
    [InlineData(5, 5)]
    public void EndlessNoStoresTheRecordAndShowsTheLeaderboard(int stored, int record)
    {
        // Mode 13 is endless. On No, the score of 2 replaces the stored record only when it is
        // higher, so 0 becomes 2 and 5 stays 5, and the score is reported and the leaderboard
        // shown either way.
        StartRound(13, prefs: () => PlayerPrefs.SetInt("record13Level", stored));
        Round.Play(player, 2);
        Run("wait 3");
        Assert.True(Round.Offered);
        string printed = Printed("press Canvas/AdsPanel/No", "wait 3.5");
        Assert.Equal(record, PlayerPrefs.GetInt("record13Level"));
        Assert.Contains("Play Games: ReportScore 2 YOUR_LEADERBOARD_ID -> false", printed);
        Assert.Contains("Play Games: ShowLeaderboardUI YOUR_LEADERBOARD_ID", printed);
        Assert.Equal("Select", Scene);
    }

    [Fact]
    public void OfflineAWrongAnswerEndsTheRoundAtOnce()
    {
        // Offline, the first wrong answer plays the figure's lose state with no offer, and the
        // scene returns to Select after 3.5 s.
        StartRound(online: false);
        Run("wait 7");
        Assert.False(Round.Offered);
        Assert.Equal("lose", Round.Figure.GetComponent<Animator>().state);
        Run("wait 3.5");
        Assert.Equal("Select", Scene);
    }

    [Fact]
    public void PauseFreezesTheRoundUntilResume()
    {
        StartRound();
        Run("wait 5");
        GameObject figure = Round.Figure;
        // While paused, timeScale is 0, so three seconds pass with the same figure and no offer.
        Run("press Canvas/Pause", "wait 3");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("Canvas/PausePanel"));
        Assert.True(Round.Figure == figure);
        Assert.False(Round.Offered);
        Run("press Canvas/PausePanel/Resume", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Canvas/PausePanel"));
    }

    [Fact]
    public void BackStaysPausedUntilTheAdvertCountLetsItLeave()
    {
        StartRound();
        Run("wait 5");
        GameObject figure = Round.Figure;
        // Back needs three presses here. After the first two the game stays paused in the Game
        // scene, and the third loads Select with timeScale back at 1.
        Run("press Canvas/Pause", "press Canvas/PausePanel/Back", "wait 3");
        Assert.Equal("Game", Scene);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Round.Figure == figure);
        Assert.False(Round.Offered);
        Run("press Canvas/PausePanel/Back", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Run("press Canvas/PausePanel/Back", "wait 0.1");
        Assert.Equal("Select", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("press Canvas/Pause", "press Canvas/PausePanel/Restart", "Game")]
    [InlineData("press Canvas/Pause", "press Canvas/PausePanel/Home", "Startscreen 2")]
    [InlineData("wait 0.1", "back", "Select")]
    public void RestartHomeAndTheBackKeyLeaveTheRound(string before, string input, string scene)
    {
        StartRound(prefs: () => PlayerPrefs.SetInt("playingLevel", 2));
        Round.Play(player, 1);
        Run(before, input, "wait 0.1");
        Assert.Equal(scene, Scene);
        Assert.Equal(1, Time.timeScale);
        if (scene == "Game") Assert.Equal("0", TextOf("Canvas/Score"));
        if (scene == "Startscreen 2") Assert.Equal(1, PlayerPrefs.GetInt("playingLevel"));
    }

    [Theory]
    [InlineData(2, 10)]
    [InlineData(3, 15)]
    [InlineData(4, 15)]
    [InlineData(5, 15)]
    [InlineData(6, 15)]
    [InlineData(7, 15)]
    [InlineData(8, 15)]
    [InlineData(9, 15)]
    [InlineData(10, 15)]
    [InlineData(11, 15)]
    public void EachLevelPlaysThroughItsRuleChange(int level, int figures)
    {
        StartRound(level);
        Round.Play(player, figures);
        Assert.False(Round.Offered);
        Assert.Equal(figures, Round.Process.score);
        Assert.Equal(level >= 6, GameObject.Find("Main Camera/BackgroundUnder6Level") != null);
    }

    [Fact]
    public void OnLevelSixEachFigureDiffersFromTheBackgroundItFallsOn()
    {
        StartRound(6);
        // Under this seed a colour roll lands on the background's colour.
        UnityEngine.Random.InitState(2);
        var camera = Find<Camera>("Main Camera");
        int coloured = 0;
        Round.Play(player, 12, seen: figure =>
        {
            // Only figures marked colorDependeny are checked. Their colour, compared as Color32
            // text, must differ from the camera's background, and at least 8 of the 12 must be
            // such figures.
            if (!figure.GetComponent<objectBehaviour>().colorDependeny) return;
            coloured++;
            Assert.NotEqual(((Color32)camera.backgroundColor).ToString(), ((Color32)figure.GetComponent<SpriteRenderer>().color).ToString());
        });
        Assert.True(coloured >= 8);
    }

    [Fact]
    public void TheMarathonStartsAtLevelFiveAndMovesOnEveryFivePoints()
    {
        // Mode 12 starts at level 5 with a cap of 50. Every 5 points it enables the next level's
        // generator and disables the previous one.
        StartRound(12);
        Run("wait 4.5");
        Assert.Equal(5, Round.Process.currentLevel);
        Assert.Equal("/50", TextOf("Canvas/ScoreMax"));
        Round.Play(player, 5);
        Run("wait 0.1");
        Assert.Equal(6, Round.Process.currentLevel);
        Assert.True(Find<ObjectGeneratorLevel6>("ObjectsGenerator").enabled);
        Assert.False(Find<ObjectGeneratorLevel5>("ObjectsGenerator").enabled);
    }

    [Fact]
    public void TheEndlessRoundHasItsOwnAttemptsAndMovesOnEveryTwelvePoints()
    {
        // Mode 13 shows its own attempt count (4) and an infinite cap, starts at level 1 and steps
        // every 12 points. Yes spends an endless attempt (4 to 3) and leaves attemptsInCompany
        // unset, so the read falls back to 1.
        StartRound(13, prefs: () => PlayerPrefs.SetInt("attemptsInEndless", 4));
        Run("wait 4.5");
        Assert.Equal("4", TextOf("Canvas/Attempts"));
        Assert.Equal("/∞", TextOf("Canvas/ScoreMax"));
        Assert.Equal(1, Round.Process.currentLevel);
        Round.Play(player, 12);
        Run("wait 0.1");
        Assert.Equal(2, Round.Process.currentLevel);
        Run("wait 3", "press Canvas/AdsPanel/Yes");
        Assert.Equal(3, PlayerPrefs.GetInt("attemptsInEndless"));
        Assert.Equal(1, PlayerPrefs.GetInt("attemptsInCompany", 1));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(10)]
    public void AnEndlessLossKeepsAHigherStoredRecord(int level)
    {
        StartRound(13, online: false, prefs: () => PlayerPrefs.SetInt("record13Level", 1000));
        // 12 * (level - 1) + 1 points passes every switch up to the wanted level. For level 7 that
        // is 73, past the switches at 12, 24 and so on up to 72. A square is then left unanswered,
        // which offline logs level13close and keeps the stored record of 1000.
        Round.Play(player, 12 * (level - 1) + 1);
        Round.Play(player, until: "square");
        Assert.Equal(level, Round.Process.currentLevel);
        Assert.Contains("level13close", Printed("wait 10"));
        Assert.Equal("Select", Scene);
        Assert.Equal(1000, PlayerPrefs.GetInt("record13Level"));
    }

    [Theory]
    [InlineData(12, 35)]
    [InlineData(13, 132)]
    public void PastLevelElevenTheSwitchWrapsToLevelSeven(int mode, int score)
    {
        StartRound(mode);
        Round.Play(player, score - 1);
        Assert.Equal(11, Round.Process.currentLevel);
        Round.Play(player, score);
        Run("wait 0.1");
        Assert.Equal(7, Round.Process.currentLevel);
    }

    [Fact]
    public void TheFirstFigureStopsWithItsHintUntilTheRightGesture()
    {
        // Without NoTutorials the level-1 tutorial runs. After 13 s the first circle holds under
        // its hint for 3 s, a knock only re-animates the hint text, and the finger tap hides the
        // window and scores 1.
        Launch(prefs: () => PlayerPrefs.SetInt("playingLevel", 1));
        Run("load Game", "wait 13");
        GameObject figure = Round.Figure;
        Assert.Equal("circle", Round.Shape(figure));
        Assert.Equal("Click on the screen. Do not forget, your time is limited.", TextOf("Canvas/TutorialWindow/tutorialText"));
        Run("wait 3");
        Assert.True(Round.Figure == figure);
        Run(Round.Gesture("knock"));
        Assert.Equal("animateTextTutorial", Find<Animator>("Canvas/TutorialWindow/tutorialText").state);
        Assert.True(Find<Image>("Canvas/TutorialWindow").enabled);
        Run(Round.Gesture("finger"));
        Assert.False(Find<Image>("Canvas/TutorialWindow").enabled);
        Run("wait 2");
        Assert.Equal(1, Round.Process.score);
    }

    [Fact]
    public void AWrongGestureOnTheSquaresHintDoesNotHoldIt()
    {
        Launch(prefs: () =>
        {
            Round.NoTutorials();
            PlayerPrefs.SetInt("activeC", 1);
            PlayerPrefs.SetInt("playingLevel", 1);
        });
        Run("load Game", "wait 4");
        Round.Play(player, until: "square");
        Run("wait 9");
        Assert.True(Find<Image>("Canvas/TutorialWindow").enabled);
        int score = Round.Process.score;
        Run(Round.Gesture("finger"));
        // A wrong finger gesture is followed by a knock that logs Move getted, and the score then
        // rises by exactly one.
        Assert.Contains("Move getted", Printed(Round.Gesture("knock")));
        Run("wait 2");
        Assert.Equal(score + 1, Round.Process.score);
    }

    [Fact]
    public void ARightAnswerPlaysAClickUnlessSoundIsOff()
    {
        // A right answer logs Click Played with Clicks unmuted. A new round with the sound pref at
        // 0 mutes both the Clicks and GameProcess sources.
        StartRound();
        Round.Play(player, 1);
        Assert.Contains("Click Played", Log);
        Assert.False(Find<AudioSource>("Clicks").mute);
        StartRound(prefs: () => PlayerPrefs.SetInt("sound", 0));
        Run("wait 0.1");
        Assert.True(Find<AudioSource>("Clicks").mute);
        Assert.True(Find<AudioSource>("GameProcess").mute);
    }

    [Fact]
    public void DebugButtonsReleaseTheTutorialsHints()
    {
        Launch(prefs: () => PlayerPrefs.SetInt("playingLevel", 1));
        Run("load Game", "wait 13");
        Assert.Equal("circle", Round.Shape(Round.Figure));
        // TestSquare releases the circle's hint and logs Tap getted, and later TestCircle releases
        // the square's hint and logs Move getted.
        Assert.Contains("Tap getted", Printed("press Canvas/TestSquare"));
        Assert.False(Find<Image>("Canvas/TutorialWindow").enabled);
        Round.Play(player, until: "square");
        Run("wait 9");
        Assert.True(Find<Image>("Canvas/TutorialWindow").enabled);
        Assert.Contains("Move getted", Printed("press Canvas/TestCircle"));
    }
}
