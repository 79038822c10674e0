/*
 * Checks the scene helpers through Play's printed output and by reaching into scene objects. Games
 * are launched and commands run in sequence, because the engine's scene and PlayerPrefs are shared
 * static state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class HelperTests
{
    [Fact]
    public void PickupsSpinByTheirSpeedsInDegreesOrLocallyInRadians()
    {
        Play.Launch(("onlyone", 2));
        Play.Run("click LevelScreen.levelNumber 1", "wait 1");
        var turned = Game.Find("cube1").transform.rotation;
        // A y speed of 90 gives a quarter turn round y after one second: quaternion 0, 0.7071, 0,
        // 0.7071.
        Assert.Equal((0, 0.7071, 0, 0.7071), (turned.X, Math.Round(turned.Y, 4), turned.Z, Math.Round(turned.W, 4)));

        var spinner = Game.Find("cube2").GetComponent<RotateGameObject>();
        (spinner.local, spinner.rot_speed_x) = (true, MathF.PI / 2);
        Play.Run("wait 1");
        var half = Game.Find("cube2").transform.rotation;
        Assert.Equal((0, 1, 0, 0), (half.X, Math.Round(half.Y, 4), half.Z, Math.Round(half.W, 4)));
    }

    [Fact]
    public void TheCountdownPanelClosesItselfAfterItsTime()
    {
        Play.Launch(("onlyone", 2), ("gameplaystart", 1));
        // The countdown panel is still on 4.1 seconds in and is off by 4.3.
        Assert.Contains("CounterPanel: on", Play.Run("click LevelScreen.levelNumber 1", "wait 4.1"));
        Assert.Contains("CounterPanel: off", Play.Run("wait 0.2"));
    }

    [Fact]
    public void AnEventSystemIsMadeOnlyWhenTheSceneHasNone()
    {
        Assert.Contains("EventSystem: on", Play.Launch(("onlyone", 2)));
        // The EventSystem the checker makes has a StandaloneInputModule forced active.
        Assert.True(UnityEngine.Object.FindObjectOfType<StandaloneInputModule>().forceModuleActive);
        new GameObject("SecondChecker").AddComponent<EventSystemChecker>();
        // A second checker adds no second EventSystem.
        Assert.Single(Engine.Objects, g => g.GetComponent<EventSystem>());
    }

    [Fact]
    public void ResetObjectReloadsTheLoadedScene()
    {
        Play.Launch(("onlyone", 2));
        Assert.Contains("cube1: off", Play.Run("click LevelScreen.levelNumber 1", "touch cube"));
        // ResetObject reloads the extra scene, bringing the picked-up cube back.
        Assert.Contains("scene: extra", Play.Run("key ResetObject"));
        Assert.True(Game.Find("cube1").activeSelf);
    }

    [Fact]
    public void TheRoundButtonTakesTapsOnlyOnItsOpaquePixels()
    {
        Play.Launch(("onlyone", 2));
        // The centre lands on an opaque texel. 30 pixels left of and above the centre is still
        // inside the rect but outside the disc.
        Assert.Equal("tap on RoundButton counts", Play.Run("tap 640 360").Trim());
        Assert.Equal("tap on RoundButton does not count", Play.Run("tap 610 330").Trim());
    }

    [Fact]
    public void AnImageButtonWithoutAReadableTextureIsReported()
    {
        Play.Launch(("onlyone", 2));
        var packed = new GameObject("PackedButton");
        packed.AddComponent<Image>().sprite = new Sprite { texture = new Texture2D(4, 4) { name = "Packed", isReadable = false } };
        packed.AddComponent<AlphaButtonClickMask>();
        new GameObject("BareButton").AddComponent<Image>().sprite = new Sprite();
        Game.Find("BareButton").AddComponent<AlphaButtonClickMask>();

        // One frame is enough for the masks to report. Exactly two lines of the missing-texture
        // error are expected.
        var log = Play.Run("wait 0.02").Split(Environment.NewLine);
        Assert.Contains("Error: Texture 'Packed' is not readable, the texture memory can not be accessed from scripts.", log);
        Assert.Equal(2, log.Count(line => line == "Error: This script need an Image with a readbale Texture2D to work."));
    }
}
