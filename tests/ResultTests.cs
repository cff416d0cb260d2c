/*
 * Drives the Result scene. One test seeds an endless record of 42 and checks the leaderboard rows,
 * the scrollbar and the Android share intent that Share prints. The other checks where each exit
 * leads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
    [Fact]
    public void TheResultScreenListsTheRecordAndSharesIt()
    {
        Launch(prefs: () => PlayerPrefs.SetInt("record13Level", 42));
        Run("load Result", "wait 0.1");
        string screen = Show();
        Assert.Contains("Canvas/Panel/Scroll View/Viewport/Content/Row(Clone): text \"Пользователь: 42\"", screen);
        // Fifteen cloned rows fill the list, and the scrollbar starts at a value of 1.
        Assert.Equal(15, Engine.Objects.Count(o => Player.PathOf(o) == "Canvas/Panel/Scroll View/Viewport/Content/Row(Clone)"));
        Assert.Equal(1, Find<UnityEngine.UI.Scrollbar>("Canvas/Panel/Scroll View/Scrollbar").value);
        // Printed clears the log first, so only the share call's output is searched.
        string printed = Printed("press Canvas/Share");
        Assert.Contains("Android: com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent "
            + "setAction(android.content.Intent.ACTION_SEND) setType(text/plain) "
            + "putExtra(android.content.Intent.EXTRA_SUBJECT, #Apprank) putExtra(android.content.Intent.EXTRA_TEXT, My high score in: 42))", printed);
    }

    [Theory]
    [InlineData("press Canvas/Restart", "Game")]
    [InlineData("press Canvas/Home", "Startscreen")]
    [InlineData("press Canvas/Back", "Select")]
    [InlineData("back", "Select")]
    public void TheResultScreensButtonsAndBackKeyLeave(string input, string scene)
    {
        Launch(prefs: () => PlayerPrefs.SetInt("playingLevel", 13));
        // The extra 1.1 s lets the scene change finish before the active scene is read.
        Run("load Result", "wait 0.1", input, "wait 1.1");
        Assert.Equal(scene, Scene);
        // Whichever exit is used, playingLevel goes from 13 back to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("playingLevel"));
    }
}
