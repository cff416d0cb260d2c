using UnityEngine;

// Prefs and moves for a round in the Game scene.
public static class Round
{
    public static void NoTutorials()
    {
        PlayerPrefs.SetInt("activeC", 0);
        PlayerPrefs.SetInt("activeS", 0);
        PlayerPrefs.SetInt("activeT", 0);
    }
}
