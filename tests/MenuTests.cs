/*
 * Plays the Menu scene's screens through Play: first-launch hints, in-app offers, sound and music
 * choices, controller choice and the garage. Each test relaunches with its own PlayerPrefs and
 * asserts on the printed state changes. A few tests also read PlayerPrefs, AudioListener or object
 * transforms directly.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstLaunchShowsHintsThenMenuThenLevelScreenAfterTheEndScreen()
    {
        // With no PlayerPrefs at all, the settings and language screens open with the language
        // hint.
        var first = Play.Launch();
        Assert.Contains("SettingScr: on", first);
        Assert.Contains("LanguageScr: on", first);
        Assert.Contains("handLang: on", first);
        // The second hint appears between 5 and 6.1 seconds after launch.
        Assert.DoesNotContain("hand2: on", Play.Run("wait 5"));
        Assert.Contains("hand2: on", Play.Run("wait 1.1"));
        Assert.Contains("QuitScr: on", Play.Run("key Escape"));

        var second = Play.Run("click LevelScreen.levelNumber 1", "click Pause.MenuBtn");
        Assert.Contains("MenuScr: on", second);

        var afterEnd = Play.Run("click LevelScreen.levelNumber 1", "touch Finish", "wait 2", "click endScreen.RestartBtn");
        // Only the output after the last Menu load is searched, so the level screen is shown on
        // the return from Ending.
        Assert.Contains("LevelScr: on", afterEnd[afterEnd.LastIndexOf("scene: Menu")..]);
    }

    [Fact]
    public void InAppOffersShowFromLevelThreeAndTheTrucksOfferGoesWhenAllAreBought()
    {
        // In-app offers appear only from level 3.
        Assert.DoesNotContain("InappAds: on", Play.Launch(("onlyone", 2), ("LevelNumber", 2)));
        var offers = Play.Launch(("onlyone", 2), ("LevelNumber", 3), ("coins", 700));
        Assert.Contains("InappAds: on", offers);
        Assert.Contains("InappLevels: on", offers);
        Assert.Contains("InappTrucks: on", offers);
        Assert.Contains("CoinsTxt text: 700", offers);
        // With LockNumber 35 and quads 2 to 5 all bought, neither the trucks offer nor the levels
        // offer is shown.
        var allBought = Play.Launch(("onlyone", 2), ("LevelNumber", 3), ("LockNumber", 35), ("quad2", 1), ("quad3", 1), ("quad4", 1), ("quad5", 1));
        Assert.DoesNotContain("InappTrucks: on", allBought);
        Assert.DoesNotContain("InappLevels: on", allBought);
    }

    [Fact]
    public void MusicAndSoundChoicesAreKeptAndHonouredInGameplayAndEnding()
    {
        Play.Launch(("onlyone", 2));
        // One click of each button leaves the music object on and the listener paused.
        var menu = Play.Run("click MenuScreen.MusicBtn", "click MenuScreen.SoundBtn");
        Assert.Contains("backgrndMusic: on", menu);
        Assert.Contains("sound paused: True", menu);

        // Both choices carry through gameplay and Ending. Absence of an "off" line shows the music
        // object never turned off.
        Assert.DoesNotContain("backgrndMusic: off", Play.Run("click LevelScreen.levelNumber 1"));
        Assert.True(AudioListener.pause);
        Assert.DoesNotContain("backgrndMusic: off", Play.Run("touch Finish", "wait 2"));
        Assert.Contains("MusicON: on", Play.Run("click endScreen.MenuBtn"));

        // A second click of each button reverses both choices.
        var quiet = Play.Run("click MenuScreen.MusicBtn", "click MenuScreen.SoundBtn", "click LevelScreen.levelNumber 1");
        Assert.Contains("backgrndMusic: off", quiet);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void ControllerChoiceIsHighlightedAndCycledThroughTheCarController()
    {
        Play.Launch(("onlyone", 2));
        // Controller 3 highlights the fourth button green, since buttons are numbered from 1, and
        // the first button white.
        var menu = Play.Run("click MenuScreen.ControlerNumber 3");
        Assert.Contains("ContBtn4 color: Color { r = 0, g = 1, b = 0, a = 1 }", menu);
        Assert.Contains("ContBtn1 color: Color { r = 1, g = 1, b = 1, a = 1 }", menu);

        var gameplay = Play.Run("click LevelScreen.levelNumber 1", "click Pause.ControlGameply", "click Pause.ControlGameply");
        var modes = gameplay.Split(Environment.NewLine).Where(line => line.StartsWith("RCC"));
        // In gameplay the chosen mode 3 goes to the car controller, and each ControlGameply click
        // moves on: from 3 it wraps to 0, then 1.
        Assert.Equal(["RCC: mobile controller 3", "RCC: mobile controller 0", "RCC: mobile controller 1"], modes);
    }

    [Fact]
    public void GarageBuysOnlyWithEnoughCoinsAndSpawnsTheSelectedVehicle()
    {
        Play.Launch(("onlyone", 2), ("coins", 30000));
        // Going back from the first vehicle wraps to Quads5, priced at 100,000, which 30000 coins
        // cannot buy.
        var browse = Play.Run("click MenuScreen.PreviousQuad");
        Assert.Contains("Quads5: on", browse);
        Assert.Contains("BuyPrice text: Buy in 100,000 coins", browse);
        Assert.Contains("BuyPrice text: Not Enough Coins! Buy in 100,000 coins", Play.Run("click MenuScreen.QuadPurchaser"));

        // Two steps forward reach Quads2. Buying it takes 30000 down to 5000.
        var bought = Play.Run("click MenuScreen.NextQuad", "click MenuScreen.NextQuad", "click MenuScreen.QuadPurchaser", "click MenuScreen.SelectBrn");
        Assert.Contains("CoinsTxt text: 5000", bought);
        Assert.Contains("SelectBtn: on", bought);
        Assert.Equal(1, PlayerPrefs.GetInt("quad2"));

        Assert.Contains("Truck2: on", Play.Run("click LevelScreen.levelNumber 1"));
        var (truck, spawn) = (Game.Find("Truck2").transform, Game.Find("SpawnTruck").transform);
        // The bought truck is placed at the spawn object's position and rotation.
        Assert.Equal((spawn.position, spawn.rotation), (truck.position, truck.rotation));
        Assert.NotEqual(default, truck.position);
    }
}
