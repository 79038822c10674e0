using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the example, as a player would, and returns all that it printed.
static class Play
{
    /// <summary>
    /// Saved files go to a temp folder for the whole test run.
    /// </summary>
    static Play() =>
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "police-car-tests"));

    // A fresh install (less the settings given), started at the Menu.
    public static string Launch(params (string key, int value)[] prefs)
    {
        // Each launch starts from empty prefs plus the ones given.
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        return Output(Game.Start);
    }

    public static string Run(params string[] commands) => Output(() => Array.ForEach(commands, Game.Do));

    static string Output(Action play)
    {
        var output = new StringWriter();
        // Console output is process-wide, one reason the assembly turns off parallel tests.
        Console.SetOut(output);
        play();
        return output.ToString();
    }
}
