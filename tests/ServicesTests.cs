/*
 * Checks ratings, sharing and ads through Play's printed log lines. Values are also read back from
 * PlayerPrefs, Engine.Quitting and a screenshot written to disk.
 */
using System.Buffers.Binary;
using UnityEngine;
using Xunit;

public class ServicesTests
{
    [Fact]
    public void RateUsKeepsStarsAndReviewAndSendsThemWithTheLevel()
    {
        Play.Launch(("onlyone", 2), ("LockNumber", 4));
        // RateUsInt keeps the star count. GameStar and GameStarLess fill and empty the named star
        // image.
        Assert.Contains("Star4 fill: 1", Play.Run("click RateUs.RateUsInt 4", "click RateUs.GameStar Star4"));
        Assert.Contains("Star4 fill: 0", Play.Run("click RateUs.GameStarLess Star4"));

        // The review is the third word of the command, so it keeps its space. The submitted event
        // carries the stars, the review and level 4, taken from LockNumber.
        var sent = Play.Run("click RateUs.InputFields Great game", "click RateUs.SubmitBtn");
        Assert.Contains("Rate String :  Great game", sent);
        Assert.Contains("Analytics: RateUs Stars : 4\tReview : Great game\tlevel : 4", sent);
        // Rating opens the store page and sends the stars and review again.
        var rated = Play.Run("click RateUs.rateus");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.policecar", rated);
        Assert.Contains("Analytics: RateUs Stars : 4\tReview : Great game", rated);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.jeepsim", Play.Run("click RateUs.JeepSimBtn"));
        Assert.Contains("OpenURL https://games.example/privacy-policy.html", Play.Run("click RateUs.Privacypolicy"));
        // InputFields with no argument sets an empty review.
        Assert.Contains("Review : \tlevel : 4", Play.Run("click RateUs.InputFields", "click RateUs.SubmitBtn"));

        var quit = Play.Run("click RateUs.QuitBtn");
        Assert.Contains("Application.Quit", quit);
        Assert.Contains("Analytics: Quit Time : ", quit);
        // Quitting sets Engine.Quitting, which ends Program's input loop.
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void SharingSendsTheTextIntentAndAScreenshotAndOpensTheStore()
    {
        Play.Launch(("onlyone", 2));
        var text = Play.Run("click ShareAndRate.OnAndroidTextSharingClick");
        Assert.Contains("Android: android.content.Intent.putExtra(EXTRA_SUBJECT, Police Car Simulator 2020)", text);
        Assert.Contains("Android: com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent.createChooser())", text);

        var png = Path.Combine(Application.persistentDataPath, "ZENLALIO", "GamePromo.png");
        // An old screenshot is deleted, so the check reads a file written by this run.
        if (File.Exists(png)) File.Delete(png);
        // The screenshot and its share intent need the frames of 0.04 seconds of waiting.
        var image = Play.Run("click ShareImage.takeScreenShotAndShare", "wait 0.04");
        Assert.Contains($"Android: android.net.Uri.parse(file://{png})", image);
        Assert.Contains("Android: android.content.Intent.setType(image/png)", image);
        var bytes = File.ReadAllBytes(png);
        // The bytes begin with the PNG signature. Width and height are the big-endian ints at
        // offsets 16 and 20 of the IHDR chunk, expected to be 1280 by 720.
        Assert.Equal([0x89, (byte)'P', (byte)'N', (byte)'G'], bytes[..4]);
        Assert.Equal((1280, 720), (BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20))));

        Assert.Contains("OpenURL market://details?id=YOUR_ID", Play.Run("click ShareAndRate.RateUs"));
    }

    [Fact]
    public void AdsShowBannersAndInterstitialsAndAnAdGivesCoins()
    {
        // The launch shows a top-left banner. It can be removed and shown again.
        Assert.Contains("AdMob: Banner banner shown at TopLeft", Play.Launch(("onlyone", 2)));
        Assert.Contains("AdMob: Banner banner removed", Play.Run("click admobdemo.RemoveBannerbtn"));
        Assert.Contains("AdMob: Banner banner shown at TopLeft", Play.Run("click admobdemo.ShowBannerbtn"));
        var levels = Play.Run("click admobdemo.UnityAdmobLevels");
        Assert.Contains("AdMob: interstitial shown", levels);
        Assert.Contains("AdMob: Banner banner removed", levels);

        // The coins ad plays a video and credits 2500 coins.
        var coins = Play.Run("click admobdemo.UnityAdmobCoinsAds");
        Assert.Contains("Unity Ads: video ad shown", coins);
        Assert.Contains("CoinsTxt text: 2500", coins);
        // Two clicks in a row each show an interstitial, so each click loads a fresh one.
        Assert.Contains("AdMob: interstitial shown", Play.Run("click admobdemo.UnityAdmobAds"));
        Assert.Contains("AdMob: interstitial shown", Play.Run("click admobdemo.UnityAdmobAds"));

        // Restarting a level shows an interstitial with the configured ad unit, and RemoveAds
        // stays 0.
        Assert.Contains("AdMob: interstitial shown (YOUR_INTERSTITIAL_AD_UNIT_ID)", Play.Run("click LevelScreen.levelNumber 1", "click Pause.RestartBtn"));
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
    }
}
