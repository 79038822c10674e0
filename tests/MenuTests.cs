using Xunit;

public class MenuTests
{
    [Fact]
    public void J1_FirstLaunchShowsHintsThenMenuThenLevelScreenAfterTheEndScreen()
    {
        var first = Play.Launch();
        Assert.Contains("SettingScr: on", first);
        Assert.Contains("LanguageScr: on", first);
        Assert.Contains("handLang: on", first);
        Assert.DoesNotContain("hand2: on", Play.Run("wait 5"));
        Assert.Contains("hand2: on", Play.Run("wait 1.1"));
        Assert.Contains("QuitScr: on", Play.Run("key Escape"));

        var second = Play.Run("click LevelScreen.levelNumber 1", "click Pause.MenuBtn");
        Assert.Contains("MenuScr: on", second);

        var afterEnd = Play.Run("click LevelScreen.levelNumber 1", "touch Finish", "wait 2", "click endScreen.RestartBtn");
        Assert.Contains("LevelScr: on", afterEnd[afterEnd.LastIndexOf("scene: Menu")..]);
    }
}
