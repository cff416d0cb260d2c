/*
 * Checks that texts, button sprites and text lookups follow the SystemLanguage the player is
 * launched with. Each test loads a scene under one language, then searches the screen dump from
 * Show for the expected text or sprite path.
 */
using UnityEngine;
using Xunit;

public class LocalizationTests : GameTest
{
    [Theory]
    [InlineData(SystemLanguage.Russian, "Уровень 1", "Овен")]
    [InlineData(SystemLanguage.English, "Level 1", "Aries")]
    public void TextsFollowThePhoneLanguage(SystemLanguage language, string number, string name)
    {
        Launch(language);
        Run("load Select", "wait 0.1");
        string screen = Show();
        Assert.Contains("LevelNumber: text \"" + number + "\"", screen);
        Assert.Contains("LevelName: text \"" + name + "\"", screen);
    }

    [Fact]
    public void SpritesFollowThePhoneLanguage()
    {
        Launch(SystemLanguage.Russian);
        Run("wait 0.1");
        // Before any scene is loaded, the Russian launch already gives the start screen's Play
        // button its _ru sprite.
        Assert.Contains("Canvas/Play: sprite Images/btn_start_ru", Show());
    }

    [Theory]
    [InlineData(SystemLanguage.Russian, "Images/btn_advert_2_ru")]
    [InlineData(SystemLanguage.English, "Images/btn_advert_2_eng")]
    public void TheOffersNoButtonIsInThePhoneLanguage(SystemLanguage language, string sprite)
    {
        Launch(language, prefs: Round.NoTutorials);
        // With tutorials off, seven seconds in the Game scene without an answer bring up the offer
        // panel, so its No button can be read.
        Run("load Game", "wait 7");
        Assert.Contains("Canvas/AdsPanel/No: sprite " + sprite, Show());
    }

    [Fact]
    public void AMissingKeyGivesAnEmptyText()
    {
        Launch();
        // An unknown key comes back as the empty string.
        Assert.Equal("", Localizator.GetTextValue("no such key"));
    }
}
