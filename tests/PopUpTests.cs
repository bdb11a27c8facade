/*
 * Plays catches and pop-ups through GameTest's typed commands and reads the screen. It covers the
 * catch pop-up and its collect step, the new-fish pop-up with its image swap, glow and discovery
 * bonus, the share pop-up's card snapping and image output, and the no-connection pop-up's answer.
 * Timings follow Cast, whose last wait of 3.1 s ends after the catch pop-up has opened.
 */
using System.IO;
using System.Text.RegularExpressions;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopUpTests : GameTest
{
    [Fact]
    public void CatchPopUpShowsTheFishAndCollectingPaysAndResetsTheGame()
    {
        // Marking tuna as seen with a best of 1000 makes this catch neither a new fish nor a new
        // best, so only the plain pop-up appears.
        PlayerPrefs.SetInt("tuna_save_data", 1);
        PlayerPrefs.SetFloat("tuna_weight", 1000f);
        Launch();
        Cast();
        Assert.Equal("Tuna", TextOf("FishName"));
        Assert.Equal("Collect: $ 40", TextOf("CoinValue"));
        Assert.Matches(@"^\d+\.\d\d lbs$", TextOf("Weight"));
        Assert.Null(Find("NewBest"));
        Assert.Null(Find("NewFishPopUp"));
        Assert.Null(Find("CollectionButton"));
        // Collecting from a money of 0 leaves 40, the shown coin value, and puts the hook back at
        // its start height of -2.
        Do("press CollectButton", "wait 0.5");
        Assert.Null(Find("FishPopUp"));
        Assert.Equal(40, PlayerPrefs.GetInt(MONEY));
        Assert.NotNull(Find("CollectionButton"));
        Assert.Equal(-2f, Find("Hook").transform.position.y);
    }

    [Fact]
    public void NewFishPopUpSwapsToTheSeenImageAndPaysItsBonus()
    {
        Launch();
        // This stops 0.05 s earlier than Cast, so the new-fish pop-up is read before its image
        // swaps to the seen sprite by 0.3 s later.
        Do("tap", "wait 1.7", "tap", "wait 2.1", "tap", "wait 3.05");
        Assert.Equal("tuna_unseen", Find("NewFishImage").GetComponent<Image>().sprite.name);
        Assert.Equal(": 100", TextOf("DiscoveryBonus"));
        Assert.NotNull(Find("NewBest"));
        Do("wait 0.3");
        Assert.Equal("tuna", Find("NewFishImage").GetComponent<Image>().sprite.name);
        Assert.NotNull(Find("Glow"));
        Do("wait 1.7");
        Assert.Null(Find("Glow"));
        Do("press NewFishCollectButton", "wait 0.5");
        Assert.Null(Find("NewFishPopUp"));
        // The discovery bonus of 100 is the whole pay here, since the game launched with 0.
        Assert.Equal(100, PlayerPrefs.GetInt(MONEY));
    }

    [Fact]
    public void SharePopUpSnapsCardsAndSharesTheChosenOne()
    {
        Launch();
        Do("share 42", "wait 0.1");
        Transform content = Find("Content").transform;
        // A 50 drag left springs back to the first card at 0, a 100 drag left moves to the second
        // card at -600, a 100 drag right returns to 0, and another right drag at the first card
        // stays at 100.
        Do("drag -50", "wait 0.3");
        Assert.Equal(0f, content.localPosition.x);
        Do("drag -100", "wait 0.3");
        Assert.Equal(-600f, content.localPosition.x);
        Do("drag 100", "wait 0.3");
        Assert.Equal(0f, content.localPosition.x);
        Do("drag 100", "wait 0.3");
        Assert.Equal(100f, content.localPosition.x);
        // Pressing the second card's share button is expected to bring the content to -600, the
        // second card's place.
        string shared = Do("press ShareButton2", "wait 1.1");
        Assert.Equal(-600f, content.localPosition.x);
        // The printed share line carries the image size, the share link and the saved file's path,
        // which is captured so the file can be read and then deleted.
        Match image = Regex.Match(shared, @"\[share\] image of \d+ bytes with " + Regex.Escape(EmbededCoreConfig.NATIVE_SHARE_LINK) + @" at (\S+)");
        Assert.True(image.Success, shared);
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(image.Groups[1].Value)[..2]);
        File.Delete(image.Groups[1].Value);
        Assert.Contains("[ANALYTICS] MESSAGE: Event score score=42", shared);
        Do("wait 0.5");
        Assert.Null(Find("PopUpShareMoment"));
    }

    [Fact]
    public void NoConnectionPopUpAnswersZeroThenCloses()
    {
        Launch();
        Do("noconnection", "wait 0.1");
        // Closing is expected to report an answer of 0 and remove the pop-up.
        Assert.Contains("No-connection pop-up answered 0", Do("press CloseButton", "wait 0.1"));
        Assert.Null(Find("PopUpNoConnection"));
    }
}
