/*
 * Exercises the daily reward that is decided at launch. LastLaunch seeds a launch date some days
 * back, a day number, and attempt counts of 3 for company and 2 for endless. The tests then check
 * how the day advances, wraps or restarts, and which attempt pool grows.
 */
using System;
using UnityEngine;
using Xunit;

public class RewardTests : GameTest
{
    static Action LastLaunch(int daysAgo, int day) => () =>
    {
        PlayerPrefs.SetString("LaunchDate", DateTime.Now.AddDays(-daysAgo).ToString());
        PlayerPrefs.SetInt("Day", day);
        PlayerPrefs.SetInt("attemptsInCompany", 3);
        PlayerPrefs.SetInt("attemptsInEndless", 2);
    };

    [Fact]
    public void FirstLaunchStoresTheDateAndShowsDayOne()
    {
        // Fresh prefs mean a first launch, which stores a date and shows day 1 with one coin.
        Launch();
        Run("wait 0.1");
        string screen = Show();
        Assert.NotEqual("", PlayerPrefs.GetString("LaunchDate"));
        Assert.Contains("RewardWindow/Days: sprite Sprites/daily bonus/daily_1", screen);
        Assert.Contains("RewardWindow/Coins: text \"1\"", screen);
        Run("press Canvas/RewardWindow/Accept");
        Assert.DoesNotContain("RewardWindow", Show());
    }

    /// <summary>
    /// Day 1 to 2 adds a company attempt (3 to 4), and so does day 5 to 6. Day 6 to 7 instead adds
    /// an endless attempt (2 to 3), and day 7 wraps to day 1 with neither count changed.
    /// </summary>
    [Theory]
    [InlineData(1, 2, 4, 2)]
    [InlineData(5, 6, 4, 2)]
    [InlineData(6, 7, 3, 3)]
    [InlineData(7, 1, 3, 2)]
    public void ALaunchOneDayLaterStepsTheDayAndItsReward(int day, int nextDay, int company, int endless)
    {
        Launch(prefs: LastLaunch(1, day));
        Run("wait 0.1");
        Assert.Equal(nextDay, PlayerPrefs.GetInt("Day"));
        Assert.Equal(company, PlayerPrefs.GetInt("attemptsInCompany"));
        Assert.Equal(endless, PlayerPrefs.GetInt("attemptsInEndless"));
        Assert.Contains("RewardWindow/Days: sprite Sprites/daily bonus/daily_" + nextDay, Show());
    }

    [Fact]
    public void TwoDaysAwayStartOverAtDayOne()
    {
        // A two-day gap resets Day to 1, clears LaunchDate and leaves the company attempts at 3.
        Launch(prefs: LastLaunch(2, 4));
        Run("wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("Day"));
        Assert.Equal("", PlayerPrefs.GetString("LaunchDate"));
        Assert.Equal(3, PlayerPrefs.GetInt("attemptsInCompany"));
        Assert.Contains("RewardWindow/Days: sprite Sprites/daily bonus/daily_1", Show());
    }
}
