/*
 * Drives the game as a player would, through Play. Launch clears PlayerPrefs, sets the given ones
 * and starts at Menu. Run feeds commands and returns everything printed. Show prints only changes,
 * so Contains("X: on") proves X turned on during that call. DoesNotContain proves only that no
 * such change was printed. Some outcomes are read back from PlayerPrefs directly.
 */
using UnityEngine;
using Xunit;

public class GameplayTests
{
    [Fact]
    public void LevelScreenOpensLocksUpToTheLevelSkipsForCoinsAndStartsALevel()
    {
        // The level screen opens up to level 8, and 2600 coins are enough for a skip.
        var menu = Play.Launch(("onlyone", 2), ("LevelNumber", 8), ("coins", 2600));
        Assert.Contains("levels8 interactable: True", menu);
        Assert.Contains("LevelLocks8: off", menu);
        Assert.DoesNotContain("LevelLocks9: off", menu);
        Assert.Contains("LevelBar value: 0.12", menu);
        Assert.Contains("SkipLevelBtn: on", menu);

        // A skip costs 2500 coins, 2600 to 100, unlocks level 9 and hides the skip button.
        var skipped = Play.Run("click LevelScreen.SkipLevel");
        Assert.Contains("CoinsTxt text: 100", skipped);
        Assert.Contains("LevelLocks9: off", skipped);
        Assert.Contains("LevelBar value: 0.25", skipped);
        Assert.Contains("SkipLevelBtn: off", skipped);

        // The int argument picks the level, which loads the extra scene with level9 on.
        var started = Play.Run("click LevelScreen.levelNumber 9");
        Assert.Contains("scene: extra", started);
        Assert.Contains("level9: on", started);
    }

    [Fact]
    public void SkippingNeedsALevelAndAtLeast2500CoinsAndOpensTwoLevelsFromTheStart()
    {
        // Without a LevelNumber the skip button is not shown, yet SkipLevel still unlocks level 2
        // at exactly 2500 coins, leaving 0.
        var fresh = Play.Launch(("onlyone", 2), ("coins", 2500));
        Assert.DoesNotContain("SkipLevelBtn: on", fresh);
        var skipped = Play.Run("click LevelScreen.SkipLevel");
        Assert.Contains("LevelLocks2: off", skipped);
        Assert.Contains("CoinsTxt text: 0", skipped);

        Assert.DoesNotContain("SkipLevelBtn: on", Play.Launch(("onlyone", 2), ("LevelNumber", 4), ("coins", 2499)));
        // At 2499 coins the click changes nothing, so nothing at all is printed.
        Assert.Empty(Play.Run("click LevelScreen.SkipLevel"));
    }

    [Fact]
    public void LevelStartSetsTheLevelsWeatherAndShowsInstructionsOnceThenTheCountdown()
    {
        Play.Launch(("onlyone", 2));
        // Level 8 brings the night skybox and a dim sun. The loading canvas is still enabled
        // straight after the click.
        var loading = Play.Run("click LevelScreen.levelNumber 8");
        Assert.Contains("level8: on", loading);
        Assert.Contains("skybox: SkyboxNight", loading);
        Assert.Contains("sun intensity: 0.2", loading);
        Assert.DoesNotContain("LoadingPanl Canvas enabled: False", loading);
        // Within 0.2 seconds the loading canvas is switched off and the first-time instructions
        // appear.
        var first = Play.Run("wait 0.2");
        Assert.Contains("LoadingPanl Canvas enabled: False", first);
        Assert.Contains("InstructionPanel: on", first);

        // After returning to the menu, level 3 is rainy and shows the countdown. Its instructions
        // are not shown again.
        var rainy = Play.Run("click Pause.MenuBtn", "click LevelScreen.levelNumber 3", "wait 0.2");
        Assert.Contains("skybox: SkyboxRainy", rainy);
        Assert.Contains("RainStart: on", rainy);
        Assert.Contains("CounterPanel: on", rainy);
        Assert.Contains("Quad5: on", rainy);
        Assert.DoesNotContain("InstructionPanel: on", rainy);
    }

    [Fact]
    public void TimerCountsDownFrom160SecondsThenTimesUpAndTheLevelIsLost()
    {
        Play.Launch(("onlyone", 2), ("gameplaystart", 1));
        // 160 seconds shows as 02:40.
        Assert.Contains("timer text: 02:40", Play.Run("click LevelScreen.levelNumber 1", "wait 0.1"));
        // After 130.1 seconds, 29.9 remain and the display rounds them to 00:30.
        Assert.Contains("timer text: 00:30", Play.Run("wait 130"));
        // With 0.1 seconds left, time is not up yet. The next 0.2 seconds run it out.
        Assert.DoesNotContain("TimesText: on", Play.Run("wait 29.8"));
        Assert.Contains("TimesText: on", Play.Run("wait 0.2"));

        // Six seconds after time is up, an interstitial plays and the Ending scene shows the lose
        // panel.
        var lost = Play.Run("wait 6");
        Assert.Contains("AdMob: interstitial shown", lost);
        Assert.Contains("scene: Ending", lost);
        Assert.Contains("losepanel: on", lost);
    }

    [Fact]
    public void TimerRoundsUpToTheNextMinuteAtFiftyNineAndAHalfSeconds()
    {
        Play.Launch(("onlyone", 2));
        Play.Run("click LevelScreen.levelNumber 1");
        var pause = UnityEngine.Object.FindObjectOfType<Pause>();
        // 119.7 is 1 minute 59.7 seconds. Rounding the seconds to 60 carries into the minutes,
        // giving 02:00. 61.2 gives 1 minute 1.2 seconds, shown as 01:01.
        pause.UpdateLevelTimer(119.7f);
        Assert.Equal("02:00", pause.timer.text);
        pause.UpdateLevelTimer(61.2f);
        Assert.Equal("01:01", pause.timer.text);
    }

    [Fact]
    public void PauseHoldsTheClockUntilResumedAndLeadsToRestartOrMenu()
    {
        Play.Launch(("onlyone", 2), ("gameplaystart", 1));
        Play.Run("click LevelScreen.levelNumber 1", "wait 1");
        // Escape pauses at a time scale of 0.001. At that scale, 10 seconds of waiting does not
        // let the countdown panel close.
        var paused = Play.Run("key Escape", "wait 10");
        Assert.Contains("PauseSetting: on", paused);
        Assert.Contains("time scale: 0.001", paused);
        Assert.DoesNotContain("CounterPanel: off", paused);
        Assert.Contains("time scale: 1", Play.Run("click Pause.ResumeBtn"));
        Assert.Contains("time scale: 0.001", Play.Run("click Pause.PauseBtn"));

        // Restart plays an interstitial, reloads the extra scene and restores normal time.
        var restart = Play.Run("click Pause.RestartBtn");
        Assert.Contains("AdMob: interstitial shown", restart);
        Assert.Contains("scene: extra", restart);
        Assert.Contains("time scale: 1", restart);
        Assert.Contains("scene: extra", Play.Run("click Pause.RestartTwoBtn"));
        Assert.Contains("scene: Menu", Play.Run("click Pause.MenuBtn"));
    }

    [Fact]
    public void PickupsAreCountedAndTheFinishWinsTheNextLevelAndCoins()
    {
        Play.Launch(("onlyone", 2), ("gameplaystart", 1), ("LevelNumber", 1));
        // Five cubes are placed, so five pickups are counted.
        Assert.Contains("TotalCk text: 5", Play.Run("click LevelScreen.levelNumber 1"));
        // A touched cube goes off, so the second touch finds the next active cube, cube2.
        var pickups = Play.Run("touch cube", "touch cube");
        Assert.Contains("cube1: off", pickups);
        Assert.Contains("cube2: off", pickups);
        Assert.Contains("RemainCk text: 2", pickups);

        // After the finish, leaving the world does not turn the win into a loss.
        var won = Play.Run("touch Finish", "touch WorldBounds", "wait 4");
        Assert.Contains("RccPlayer RCC_Camera enabled: False", won);
        Assert.Contains("WinTxt: on", won);
        Assert.DoesNotContain("FailTxt: on", won);
        Assert.Contains("winpanel: on", won);
        Assert.DoesNotContain("MediumRectangle", won);
        // A win raises LevelNumber from 1 to 2 and leaves 500 coins.
        Assert.Equal((2, 500), (PlayerPrefs.GetInt("LevelNumber"), PlayerPrefs.GetInt("coins")));
    }

    [Fact]
    public void LeavingTheWorldOrHealthBelowTenLosesTheLevel()
    {
        Play.Launch(("onlyone", 2), ("gameplaystart", 1));
        var fell = Play.Run("click LevelScreen.levelNumber 1", "touch WorldBounds", "wait 4");
        Assert.Contains("FailTxt: on", fell);
        Assert.Contains("losepanel: on", fell);

        Play.Run("click endScreen.MenuBtn", "click LevelScreen.levelNumber 1");
        // Nine hits leave health at 10 without failing; the tenth fails the level.
        var hits = Play.Run(Enumerable.Repeat("hit damage", 9).ToArray());
        Assert.Contains("Healthtxt text: 10", hits);
        Assert.DoesNotContain("FailTxt: on", hits);
        var last = Play.Run("hit damage", "wait 4");
        Assert.Contains("FailTxt: on", last);
        Assert.Contains("losepanel: on", last);
        // A lost level does not advance LevelNumber.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNumber"));
    }

    [Fact]
    public void EndScreenShowsTheResultAndOffersSkipRateQuitAndMenu()
    {
        Play.Launch(("onlyone", 2), ("gameplaystart", 1), ("LevelNumber", 5), ("coins", 2500));
        // A loss at level 5 reaches Ending, with a centred medium-rectangle banner and the loading
        // panel. The skip button is shown because 2500 coins are held.
        var loading = Play.Run("click LevelScreen.levelNumber 5", "touch WorldBounds", "wait 3");
        Assert.Contains("scene: Ending", loading);
        Assert.Contains("AdMob: MediumRectangle banner shown at Center", loading);
        Assert.Contains("Loading: on", loading);
        Assert.Contains("SkipLevelBtn: on", loading);
        // The result, and its analytics event with the level, follow after a further 1.1 seconds.
        var result = Play.Run("wait 1.1");
        Assert.Contains("Analytics: LevelNumber Levels :5", result);
        Assert.Contains("losepanel: on", result);

        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.offroad.police.car.simulator", Play.Run("click endScreen.rateus"));
        Assert.Contains("QuitSetting: on", Play.Run("key Escape"));
        // Skipping from the end screen removes the banner, returns to the level screen, spends the
        // 2500 coins and moves on to level 6.
        var skipped = Play.Run("click endScreen.SkipBtn");
        Assert.Contains("AdMob: MediumRectangle banner removed", skipped);
        Assert.Contains("LevelScr: on", skipped);
        Assert.Contains("CoinsTxt text: 0", skipped);
        Assert.Equal(6, PlayerPrefs.GetInt("LevelNumber"));

        Assert.Contains("MenuScr: on", Play.Run("click LevelScreen.levelNumber 6", "touch Finish", "wait 3", "click endScreen.MenuBtn"));
    }
}
