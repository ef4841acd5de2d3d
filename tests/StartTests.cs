/*
 * Checks what a first launch stores and shows under a German LANG, then restarts under a French
 * one to confirm that the country picked in the player panel is kept; the original LANG is put
 * back in finally.
 */
using System;
using Xunit;

public class StartTests
{
    [Fact]
    public void FreshStartShowsTheMenuWithTheFirstLaunchDefaultsAndKeepsThemOnRestart()
    {
        string lang = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
        try
        {
            Play play = new Play();
            string screen = play.Run("wait 2\nshow");
            Assert.Contains("scenes: MainMenu", screen);
            Assert.Contains("LevelText: 1", screen);
            Assert.Contains("ExperienceText: 0/25", screen);
            Assert.Equal(1, Prefs.GetInt("Level"));
            Assert.True(Prefs.IsDisciplineUnlocked(Discipline.Sprint));
            Assert.False(Prefs.IsDisciplineUnlocked(Discipline.Hurdles));
            Assert.True(Prefs.GetBool("AudioSound"));
            // Both players' countries default to Germany, taken from the de_DE locale.
            Assert.Equal((int)Country.Germany, Prefs.GetInt("Country"));
            Assert.Equal((int)Country.Germany, Prefs.GetInt("Country_2"));

            play.Run("click UIPanelSelectMode.Button1Player\nwait 1.5\nclick UIPanelSelectPlayer.ButtonCountryNext false");
            Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
            play.Start();
            screen = play.Run("wait 1\nclick UIPanelSelectMode.Button1Player\nwait 1.5\nshow");
            // Ghana, not a French default, shows after the restart, so the stored choice outranks
            // the new locale.
            Assert.Contains("Flag: [flag Ghana]", screen);
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
    }
}
