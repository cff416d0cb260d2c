/*
 * Drives the level selection scene. Open marks levels as opened with a star count, OpenSelect
 * loads Select with its tutorial seen, and the tests read the screen dump for the shown level.
 * They also check swipes, arrows and taps, the difficulty panel, the lock, rate and congratulation
 * prompts, the first-visit tutorial and the exits.
 */
using System;
using UnityEngine;
using Xunit;

public class SelectTests : GameTest
{
    /// <summary>
    /// Sets level{i} to 1 and levelStars{i} to the star count for levels 1 to the given count,
    /// returned as an Action so it can be chained into other setups.
    /// </summary>
    static Action Open(int levels, int stars = 0) => () =>
    {
        for (int i = 1; i <= levels; i++)
        {
            PlayerPrefs.SetInt("level" + i, 1);
            PlayerPrefs.SetInt("levelStars" + i, stars);
        }
    };

    [Fact]
    public void TheSelectScreenShowsTheLastPlayedLevel()
    {
        OpenSelect(() =>
        {
            Open(3)();
            PlayerPrefs.SetInt("levelStars1", 3);
            PlayerPrefs.SetInt("levelStars2", 1);
            PlayerPrefs.SetInt("playingLevel", 2);
        });
        Run("wait 1.5");
        string screen = Show();
        // The camera moves 3.5 per level from x 0, so level 2 sits at 3.50 and level 12 at 38.50.
        Assert.Contains("Main Camera: camera #000000 at x 3.50", screen);
        Assert.Contains("Canvas/LevelNumber: text \"Level 2\"", screen);
        Assert.Contains("Canvas/LevelName: text \"Taurus\"", screen);
        // Open, unstarred level 3 shows its _1 symbol, while unopened level 4 and locked level 13
        // show _2.
        Assert.Contains("Zodiac3: sprite Sprites/startscreen/simbols/simb_3_1", screen);
        Assert.Contains("Zodiac4: sprite Sprites/startscreen/simbols/simb_4_2", screen);
        Assert.Contains("Canvas/Star1: sprite Sprites/startscreen/star_2", screen);
        Assert.DoesNotContain("Canvas/Star2: sprite", screen);
        Assert.Contains("Zodiac13: sprite Sprites/startscreen/simbols/simb_13_2", screen);
        // Two of the twelve levels have stars, so the bar fills to about 2/12.
        Assert.InRange(Find<UnityEngine.UI.Image>("Canvas/ProgresBar/FirstRound").fillAmount, 0.16f, 2f / 12);
    }

    [Fact]
    public void TwelveStarredLevelsUnlockLevelThirteen()
    {
        // A star on each of the 12 levels sets 13unlocked, switches level 13's symbol to _1 and
        // removes the progress bar.
        OpenSelect(Open(12, 1));
        string screen = Show();
        Assert.Equal(1, PlayerPrefs.GetInt("13unlocked"));
        Assert.Contains("Zodiac13: sprite Sprites/startscreen/simbols/simb_13_1", screen);
        Assert.DoesNotContain("ProgresBar", screen);
    }

    [Fact]
    public void SwipesAndArrowsStepLevelsAndATapPlaysTheShownLevel()
    {
        OpenSelect(Open(2));
        // A right-to-left swipe steps from level 1 to 2, and a centre tap then loads Game with
        // playingLevel 2.
        Run("wait 1", "swipe 600 640 100 640", "wait 1");
        Assert.Contains("Canvas/LevelNumber: text \"Level 2\"", Show());
        Run("press Canvas/Right", "wait 1", "press Canvas/Left", "wait 1");
        Assert.Contains("Canvas/LevelNumber: text \"Level 2\"", Show());
        Run("tap 360 640", "wait 2.5");
        Assert.Equal("Game", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("playingLevel"));
    }

    [Fact]
    public void TheArrowsWorkWithoutTheAnalyticsObject()
    {
        Launch(prefs: () =>
        {
            PlayerPrefs.SetInt("SelectTutorial", 1);
            Open(2)();
        });
        // The analytics object is destroyed before Select loads, and Right must still step the
        // level.
        UnityEngine.Object.DestroyImmediate(GameObject.Find("GoogleAnalyticsV4"));
        Run("load Select", "wait 1", "press Canvas/Right", "wait 1");
        Assert.Contains("Canvas/LevelNumber: text \"Level 2\"", Show());
    }

    [Fact]
    public void TheSelectButtonsPlayAClick()
    {
        OpenSelect(Open(2));
        Run("wait 1");
        string printed = Printed("press Canvas/Right", "wait 1");
        Assert.Contains("Canvas/LevelNumber: text \"Level 2\"", Show());
        printed += Printed("press Canvas/Left", "wait 1");
        Assert.Contains("Canvas/LevelNumber: text \"Level 1\"", Show());
        Assert.Equal(2, printed.Split("Click Played").Length - 1);
    }

    [Theory]
    [InlineData(1, "swipe 100 640 600 640", 12, "38.50")]
    [InlineData(12, "swipe 600 640 100 640", 1, "0.00")]
    public void StepsPastEitherEndWrapAround(int from, string swipe, int to, string x)
    {
        OpenSelect(() => PlayerPrefs.SetInt("playingLevel", from));
        Run("wait 1", swipe, "wait 1");
        string screen = Show();
        Assert.Contains("Canvas/LevelNumber: text \"Level " + to + "\"", screen);
        Assert.Contains("Main Camera: camera #000000 at x " + x, screen);
    }

    [Theory]
    [InlineData("tap 360 100", 1)]
    [InlineData("tap 360 1200", 1)]
    [InlineData("tap 360 640", 2)]
    public void OnlyATapInTheMiddleOnAnOpenLevelPlays(string tap, int level)
    {
        OpenSelect(() => PlayerPrefs.SetInt("playingLevel", level));
        Run("wait 1", tap, "wait 2.5");
        Assert.Equal("Select", Scene);
        Assert.DoesNotContain("Loading", Show());
    }

    [Theory]
    [InlineData(1, "Normal", 2, false)]
    [InlineData(2, "Hard", 3, true)]
    [InlineData(2, "Easy", 1, true)]
    public void TheDifficultyPanelStoresTheChoiceAndStarts(int stars, string button, int diff, bool hard)
    {
        OpenSelect(() => { Open(1, stars)(); PlayerPrefs.SetInt("13unlocked", 1); });
        Run("wait 1", "tap 360 640", "wait 0.1");
        Assert.NotNull(GameObject.Find("Canvas/Difficult/Normal"));
        Assert.Equal(hard, GameObject.Find("Canvas/Difficult/Hard") != null);
        Run("press Canvas/Difficult/" + button, "wait 2.5");
        Assert.Equal(diff, PlayerPrefs.GetInt("diff"));
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void TheLockHintComesBeforeTheEndlessLevelStarts()
    {
        OpenSelect();
        Run("press Canvas/ProgresBar", "wait 0.1");
        Assert.Contains("Canvas/Lock/Text: text \"Collect 12 stars\"", Show());
        Run("press Canvas/Lock/Ok", "wait 1");
        Assert.DoesNotContain("Lock", Show());
        string printed = Printed("press Canvas/Zodiac13", "wait 2.5");
        Assert.Contains("Analytics: LogEvent Бесконечный уровень / Вошли в игру", printed);
        Assert.Equal("Game", Scene);
        Assert.Equal(13, PlayerPrefs.GetInt("playingLevel"));
    }

    [Fact]
    public void TheRatePromptsYesOpensTheStore()
    {
        OpenSelect(() => { Open(3)(); PlayerPrefs.SetInt("RateCounter", 1); });
        Assert.Contains("Canvas/Rater/Text: text \"Rate the application?\"", Show());
        string printed = Printed("press Canvas/Rater/Yes", "wait 0.1");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game", printed);
        Assert.DoesNotContain("Rater", Show());
    }

    [Fact]
    public void TheRatePromptComesEverySecondVisitUntilNo()
    {
        // Index 0 is unused. The prompt shows on visits 2 and 4, Late keeps it coming, and No sets
        // rateDisable so visit 6 stays silent.
        bool[] shown = new bool[7];
        OpenSelect(Open(3));
        for (int visit = 1; visit < shown.Length; visit++)
        {
            if (visit > 1) Run("load Select", "wait 0.1");
            shown[visit] = GameObject.Find("Canvas/Rater") != null;
            if (visit == 2) Run("press Canvas/Rater/Late");
            if (visit == 4) Run("press Canvas/Rater/No");
        }
        Assert.Equal(new[] { false, false, true, false, true, false, false }, shown);
        Assert.Equal(1, PlayerPrefs.GetInt("rateDisable"));
    }

    [Fact]
    public void NoRatePromptBeforeLevelThreeButTheCounterStillResets()
    {
        // Without three levels open no prompt shows, yet RateCounter still drops from 1 to 0.
        OpenSelect(() => PlayerPrefs.SetInt("RateCounter", 1));
        Assert.Null(GameObject.Find("Canvas/Rater"));
        Assert.Equal(0, PlayerPrefs.GetInt("RateCounter"));
    }

    [Fact]
    public void TheCongratulationShowsOnceLevelTwelveHasAStar()
    {
        OpenSelect(() => PlayerPrefs.SetInt("levelStars12", 1));
        Assert.Contains("Canvas/Congrat/Text: text \"Congratulations, you collected 12 stars and opened an endless round\"", Show());
        Run("press Canvas/Congrat/Close", "load Select", "wait 0.1");
        Assert.DoesNotContain("Congrat", Show());
    }

    [Fact]
    public void AfterAWinTheViewSlidesToTheNewlyOpenedLevel()
    {
        // wasOpened starts the view on level 2, slides it to 3 within two seconds and clears the
        // flag.
        OpenSelect(() => { Open(3)(); PlayerPrefs.SetInt("playingLevel", 2); PlayerPrefs.SetInt("wasOpened", 1); });
        Assert.Contains("Canvas/LevelNumber: text \"Level 2\"", Show());
        Run("wait 2");
        Assert.Contains("Canvas/LevelNumber: text \"Level 3\"", Show());
        Assert.Equal(0, PlayerPrefs.GetInt("wasOpened"));
    }

    [Fact]
    public void TheFirstVisitsTutorialTakesTwoTapsThenPlays()
    {
        // With fresh prefs, the tutorial blocks a centre tap. The first press shows page two and
        // sets SelectTutorial, and the second loads Game.
        Launch();
        Run("load Select", "wait 0.1");
        Assert.Contains("Canvas/Tutorial/Text1: text \"Collect 12 stars and break into the battle of the strongest\"", Show());
        Run("tap 360 640", "wait 2.5");
        Assert.Equal("Select", Scene);
        Run("press Canvas/Tutorial");
        Assert.Contains("Canvas/Tutorial/Text2: text \"Let us earn your first star\"", Show());
        Assert.Equal(1, PlayerPrefs.GetInt("SelectTutorial"));
        Run("press Canvas/Tutorial", "wait 0.1");
        Assert.Equal("Game", Scene);
    }

    [Theory]
    [InlineData("press Canvas/Back")]
    [InlineData("back")]
    public void BackLeavesForTheStartScreenOnAnOddAdCount(string back)
    {
        OpenSelect(() => PlayerPrefs.SetInt("playingLevel", 3));
        // Both the Back button and the key go to Startscreen 2 and reset playingLevel to 1.
        Run("wait 0.5", back, "wait 0.1");
        Assert.Equal("Startscreen 2", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("playingLevel"));
    }
}
