/*
 * Stores per-level progress for twelve levels in PlayerPrefs, plus one endless-mode high score.
 * Each Load method reads keys built from a prefix and the 1-based level number. It returns them in
 * a 12-slot array indexed from 0, with 0 for any key never written. The Save methods write the
 * same key scheme, so the prefixes in loaders and savers must stay identical.
 */
using UnityEngine;

public class DataKeeper : MonoBehaviour {

    public int[] LoadOpenLevels()
    {
        int[] openLevels = new int[12];
        // Level numbers run 1 to 12 while the array runs 0 to 11: level 5 reads key "level5" into
        // openLevels[4].
        for (int i = 1; i < 13; i++)
        {
            openLevels[i - 1] = PlayerPrefs.GetInt("level" + i, 0);
        }
        return openLevels;
    }

    public int[] LoadStarsCount()
    {
        int[] starsCount = new int[12];
        for (int i = 1; i < 13; i++)
        {
            starsCount[i - 1] = PlayerPrefs.GetInt("levelStars" + i, 0);
        }
        return starsCount;
    }

    public int[] LoadLevelRecord()
    {
        int[] records = new int[12];
        for (int i = 1; i < 13; i++)
        {
            records[i - 1] = PlayerPrefs.GetInt("levelRecord" + i,0);
        }
        return records;
    }

    /// <summary>
    /// Marks a level as open by storing 1. Nothing here sets it back to 0, and a number outside 1
    /// to 12 is written but never read by LoadOpenLevels.
    /// </summary>
    public void SaveOpenLevel(int number)
    {
        PlayerPrefs.SetInt("level" + number, 1);
    }

    public void SaveStarsCount(int number, int stars)
    {
        PlayerPrefs.SetInt("levelStars" + number, stars);
    }

    public void SaveLevelRecord(int number, int record)
    {
        PlayerPrefs.SetInt("levelRecord" + number, record);
    }

    /// <summary>
    /// The endless record under "record13Level"; a lower score leaves it as it is.
    /// </summary>
    public void SaveEndlessRecord(int score)
    {
        // The comparison is strict, so an equal score also leaves the stored value alone. The
        // first run compares against the default 0, so only a positive score is stored.
        if (score > PlayerPrefs.GetInt("record13Level", 0))
        {
            PlayerPrefs.SetInt("record13Level", score);
        }
    }


}
