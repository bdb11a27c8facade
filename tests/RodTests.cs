/*
 * Drives the rod's casting minigame through taps and waits. It covers a full cast to the catch
 * pop-up, a reel left to run out, the rating given by when a reel is stopped, paying for upgrades,
 * the two rod tutorials and the upgrade tutorial. A cast is a first tap, which plays the submerge
 * sound, then taps that stop the reels in turn; Cast makes two such stops at level 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RodTests : GameTest
{
    [Fact]
    public void CastStoppedInTimeEndsInTheCatchPopUp()
    {
        Launch();
        Assert.Contains("[sound] SUGMERGE", Do("tap"));
        // At 1.7 + 2.1 + 2.9 s after the first tap no pop-up shows yet; 0.2 s more, still within
        // Cast's 3.1 s, it does.
        Do("wait 1.7", "tap", "wait 2.1", "tap", "wait 2.9");
        Assert.Null(Find("FishPopUp"));
        Do("wait 0.2");
        Assert.StartsWith("Collect: $ ", TextOf("CoinValue"));
    }

    [Fact]
    public void ReelLeftToRunOutFailsEmptiesEveryReelAndRestarts()
    {
        Launch();
        // The first reel lasts 2 s, so waiting 2.1 s without stopping lets it run out.
        Do("tap", "wait 2.1");
        Assert.Equal("TOO LATE!", TextOf("TooLateText"));
        Assert.Equal("--", TextOf("ReelCounter"));
        Do("wait 0.3");
        // Within 0.3 s every reel is emptied, and 0.8 s later the counter shows 02 and every reel
        // is full again.
        Assert.All(ReelFills(), fill => Assert.True(fill <= 0f));
        Do("wait 0.8");
        Assert.Equal("02", TextOf("ReelCounter"));
        Assert.All(ReelFills(), fill => Assert.Equal(1f, fill));
        Do("wait 2");
        Assert.Null(Find("TooLate"));
        // Once the failure text is gone, a tap starts a fresh cast.
        Assert.Contains("[sound] SUGMERGE", Do("tap"));
    }

    // The first reel lasts 2 s with a green area of 20 %; a rating lasts its own time.
    [Theory]
    [InlineData("1.7", "PERFECT!", 2.5f)]
    [InlineData("1.3", "GREAT!", 2f)]
    [InlineData("0.9", "GOOD!", 1.75f)]
    [InlineData("0.6", "OK!", 1.75f)]
    public void StopGivesTheRatingOfTheTimeLeft(string wait, string rating, float lifetime)
    {
        Launch();
        // Waiting 1.7 s leaves 0.3 s of the 2 s reel, inside the 20 % green area, which rates
        // PERFECT; waiting less leaves more time and rates lower.
        Do("tap", "wait " + wait, "tap", "wait 0.1");
        // Turns "PERFECT!" into "Perfect" by keeping the first letter and lower-casing the rest
        // without the final "!", giving the names "PerfectText" and "Perfect".
        string name = rating.Substring(0, 1) + rating.Substring(1, rating.Length - 2).ToLowerInvariant();
        Assert.Equal(rating, TextOf(name + "Text"));
        // With the 0.1 s already waited, the rating is checked 0.1 s before and after its
        // lifetime; for PERFECT, that is at 2.4 s and 2.6 s after the stop.
        Engine.Run(lifetime - 0.2f);
        Assert.NotNull(Find(name));
        Engine.Run(0.2f);
        Assert.Null(Find(name));
    }

    [Fact]
    public void UpgradePaysForOneMoreReelOnlyWithTheMoneyAndNotPastTheLastLevel()
    {
        // The upgrade costs 50: 60 leaves 10, the rod goes to level 2 with three reels, and 10 is
        // too little for the next upgrade.
        Launch(money: 60);
        Assert.Equal("UPGRADE ROD", TextOf("UpgradeText"));
        Do("press UpgradeButton", "wait 0.1");
        Assert.Equal(10, PlayerPrefs.GetInt(MONEY));
        Assert.Equal(2, PlayerPrefs.GetInt("Rod_level"));
        Assert.Equal(3, ReelFills().Length);
        Assert.Equal("Catch more to upgrade", TextOf("UpgradeText"));
        Assert.Contains("cannot be pressed", Do("press UpgradeButton"));
        Assert.Equal(2, PlayerPrefs.GetInt("Rod_level"));

        // At level 3, the last, no upgrade button shows even with 1000, and the rod has four
        // reels.
        Relaunch(money: 1000, rodLevel: 3);
        Assert.Null(Find("UpgradeButton"));
        Assert.Equal(4, ReelFills().Length);
    }

    [Fact]
    public void RodTutorialFreezesTheFirstCastBelowFivePercentThenShowsTheSecondStep()
    {
        // Without the tutorial keys, the first cast is frozen by setting Time.timeScale to 0, so a
        // second of waiting leaves the lowest reel fill unchanged.
        Launch(tutorialsDone: false);
        Do("tap", "wait 2");
        Assert.Equal("Tap now!", TextOf("RodTutorialText"));
        Assert.Equal(0f, Time.timeScale);
        float frozen = ReelFills().Min();
        Do("wait 1");
        Assert.Equal(frozen, ReelFills().Min());
        // The tap that ends the freeze gives a perfect boost and saves rod_tut; 3 s later the
        // second step's text shows, and its tap saves rod_tut2 and restores the time scale.
        Assert.Contains("BOOST_PERFECT", Do("tap"));
        Assert.Equal(1, PlayerPrefs.GetInt("rod_tut"));
        Assert.Null(Find("RodTutorialPanel"));
        Do("wait 3");
        Assert.StartsWith("Remember to tap in the green area", TextOf("RodTutorialText"));
        Do("tap");
        Assert.Equal(1, PlayerPrefs.GetInt("rod_tut2"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void UpgradeTutorialHoldsTapsUntilTheUpgradeIsPressed()
    {
        // Only the two rod tutorials are marked done, so the upgrade tutorial shows, and a tap
        // does not cast until the upgrade button is pressed and upgrad_tut is saved.
        PlayerPrefs.SetInt("rod_tut", 1);
        PlayerPrefs.SetInt("rod_tut2", 1);
        Launch(tutorialsDone: false, money: 60);
        Assert.NotNull(Find("UpgradeTutorial"));
        Assert.DoesNotContain("SUGMERGE", Do("tap"));
        Do("press UpgradeButton");
        Assert.Null(Find("UpgradeTutorial"));
        Assert.Equal(1, PlayerPrefs.GetInt("upgrad_tut"));
        Assert.Contains("SUGMERGE", Do("tap"));
    }
}
