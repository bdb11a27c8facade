/*
 * Checks the scene around the rod: the audio toggle and the HUD hidden during a cast, the
 * collection and minigame hints and the events that drive them, the ambient fish placed around the
 * hook, and the caught fish's scale-down and splash. Several checks compare a component with null
 * using ==, so a destroyed object, which UnityEngine.Object's equality reports as null, counts as
 * gone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void AudioToggleSwitchesTheVolumeAndTheHudHidesDuringACast()
    {
        Launch();
        Do("press AudioToggle");
        Assert.Equal(0f, AudioListener.volume);
        Assert.NotNull(Find("AudioOff"));
        Assert.Null(Find("AudioOn"));
        Do("press AudioToggle");
        Assert.Equal(1f, AudioListener.volume);
        Assert.NotNull(Find("AudioOn"));
        // A third press mutes again, and the following tap's sound is logged at volume 0; carriage
        // returns are stripped so the "\n" match holds with either line ending.
        Assert.Contains("[sound] SUGMERGE at volume 0\n", Do("press AudioToggle", "tap").Replace("\r", ""));
        Assert.Null(Find("AudioToggle"));
        Assert.Null(Find("CollectionButton"));
    }

    [Fact]
    public void HintsFollowGamesPlayedTheCollectionAndTheirEvents()
    {
        // With collecton_ftue set, the hint is hidden at launch, shows after a reset, goes once
        // the collection is opened, and stays gone after the next reset.
        PlayerPrefs.SetInt("collecton_ftue", 1);
        Launch();
        Assert.Null(Find("CollectionHint"));
        GameEvents.SendResetGame();
        Assert.NotNull(Find("CollectionHint"));
        Do("press CollectionButton", "wait 0.1");
        Assert.NotNull(Find("Collection"));
        Assert.Null(Find("CollectionHint"));
        GameEvents.SendResetGame();
        Assert.Null(Find("CollectionHint"));

        GameEvents.SendShowFishingMiniGameFTUE();
        Assert.NotNull(Find("MinigameHint"));
        GameEvents.SendHideFishingMiniGameFTUE();
        Assert.Null(Find("MinigameHint"));
    }

    [Fact]
    public void AmbientFishStayAroundTheHookSwimOffOnACatchAndClearOnReset()
    {
        Launch();
        Transform hook = Find("Hook").transform;
        Fish[] fish = All<Fish>();
        // Six fish, each 6 to 12 units below the hook and at least 1 unit to its side.
        Assert.Equal(6, fish.Length);
        Assert.All(fish, f => Assert.InRange(f.transform.position.y - hook.position.y, -12f, -6f));
        Assert.All(fish, f => Assert.True(Mathf.Abs(f.transform.position.x - hook.position.x) >= 1f));

        // Moving the hook 30 down replaces all six fish within one short step.
        hook.position -= new Vector3(0, 30, 0);
        Do("wait 0.02");
        Assert.All(fish, f => Assert.True(f == null));
        fish = All<Fish>();
        Assert.Equal(6, fish.Length);

        float[] before = fish.Select(f => f.transform.position.x).ToArray();
        // On a finished cast, each fish is expected to swim about 5 units sideways in 1 s.
        RodEvents.SendFinishedEvent();
        Do("wait 1");
        Assert.All(fish.Select((f, i) => Mathf.Abs(f.transform.position.x - before[i])), moved => Assert.InRange(moved, 4.9f, 5.1f));

        // A reset clears the fish and puts the hook back at -2.
        GameEvents.SendResetGame();
        Do("wait 0.02");
        Assert.All(fish, f => Assert.True(f == null));
        Assert.Equal(-2f, hook.position.y);
    }

    [Fact]
    public void CaughtFishScalesDownAndLeavesASplashThatGoesAway()
    {
        Launch();
        RodEvents.SendFinishedEvent();
        // Exactly one ScaleDown is enabled after the finished event, the one on the caught fish.
        ScaleDown caught = All<ScaleDown>().Single(s => s.enabled);
        // Timeline from the event: the splash appears between 0.95 s and 1.05 s at the fish's
        // height, the fish is under half scale by 1.35 s and gone by 1.55 s, and the splash lasts
        // until at least 1.85 s and is gone by 2.05 s.
        Do("wait 0.95");
        Assert.Null(Find("Splash"));
        Do("wait 0.1");
        Assert.Equal(caught.transform.position.y, Find("Splash").transform.position.y);
        Do("wait 0.3");
        Assert.True(caught.transform.localScale.x < 0.5f);
        Do("wait 0.2");
        Assert.True(caught == null);
        Do("wait 0.3");
        Assert.NotNull(Find("Splash"));
        Do("wait 0.2");
        Assert.Null(Find("Splash"));
    }
}
