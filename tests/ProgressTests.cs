/*
 * Round-trips level progress through a save file. The first launch writes through DataKeeper, and
 * a second launch on the same file reads the values back and checks that Select shows level 3 as
 * open.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    [Fact]
    public void ProgressIsSavedAndLoadedAcrossLaunches()
    {
        string file = Path.GetTempFileName();
        Launch(file: file);
        // Launch skips its own DeleteAll when given a file, so the prefs are cleared here by hand.
        PlayerPrefs.DeleteAll();
        var keeper = new GameObject("keeper").AddComponent<DataKeeper>();
        keeper.SaveOpenLevel(3);
        keeper.SaveStarsCount(3, 2);
        keeper.SaveLevelRecord(3, 17);

        Launch(file: file);
        keeper = new GameObject("keeper").AddComponent<DataKeeper>();
        // Level 3 lands at index 2, because each array holds twelve zero-based slots for levels 1
        // to 12.
        Assert.Equal(new[] { 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, keeper.LoadOpenLevels());
        Assert.Equal(new[] { 0, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, keeper.LoadStarsCount());
        Assert.Equal(new[] { 0, 0, 17, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, keeper.LoadLevelRecord());
        Run("load Select", "wait 0.1");
        Assert.Contains("Zodiac3: sprite Sprites/startscreen/simbols/simb_3_1", Show());
        File.Delete(file);
    }
}
