/*
 * Checks pieces of core game logic: how the save buckets register keys and which allow cloud save,
 * how the bank merges server data into PlayerPrefs, how notification senders log and deliver, the
 * slow-device verdict at launch, and a fish's best weight. Only the slow-device test builds the
 * scene. Each test starts on PlayerPrefs cleared by GameTest, and the notification test reads
 * printed output through Capture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core;
using Core.Notifications;
using Core.Utils;
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
    /// <summary>
    /// The four buckets together register six keys, and the bank's currency key maps to the bank
    /// bucket; registering the haptic bucket a second time must throw because its keys are already
    /// in the dictionary.
    /// </summary>
    [Fact]
    public void BucketsRegisterEachKeyOnceAndOnlyTheAdsBucketStaysLocal()
    {
        Dictionary<string, BucketBase> keys = new Dictionary<string, BucketBase>();
        new BucketBank().AddKeys(keys);
        new BucketAds().AddKeys(keys);
        new BucketHaptic().AddKeys(keys);
        new BucketDefault().AddKeys(keys);
        Assert.Equal(6, keys.Count);
        Assert.IsType<BucketBank>(keys[BucketBank.BANK_CURRENCY_AMMOUNT]);
        Assert.Throws<ArgumentException>(() => new BucketHaptic().AddKeys(keys));
        Assert.False(new BucketAds().GetAllowsCloudSave());
        Assert.True(new BucketBank().GetAllowsCloudSave());
    }

    [Fact]
    public void BankTakesTheServerAmountOnlyWhenItIsGreater()
    {
        // A local 100 against a server 150 becomes 150; a later server 50 is lower than the stored
        // 150, so the stored value stays.
        PlayerPrefs.SetInt(MONEY, 100);
        new BucketBank().HandleBucketServerData(new Hashtable { [MONEY] = 150 });
        Assert.Equal(150, PlayerPrefs.GetInt(MONEY));
        new BucketBank().HandleBucketServerData(new Hashtable { [MONEY] = 50 });
        Assert.Equal(150, PlayerPrefs.GetInt(MONEY));
    }

    [Fact]
    public void NotificationEventsLogAndReachTheirListenerOnlyWhenThereIsOne()
    {
        // The same five sends run twice: first with no listeners, where nothing may be printed,
        // then with one listener on each event.
        Action sendAll = () =>
        {
            NotificationEvents.SendUnseenMessagesEvent("inbox", 3);
            NotificationEvents.SendGotNotificationsEvent();
            NotificationEvents.RefreshingNotificationsEvent();
            NotificationEvents.SendAddLocalNotificationEvent("gift", "shop");
            NotificationEvents.SendClearNotificationsLocationDelegateEvent("inbox");
        };
        Assert.Equal("", Capture(sendAll));
        List<string> heard = new List<string>();
        NotificationEvents.UnseenMessagesDelegate unseen = (location, num) => heard.Add(location + num);
        NotificationEvents.GotNotificationsDelegate got = () => heard.Add("got");
        NotificationEvents.RefreshingNotificationsDelegate refreshing = () => heard.Add("refreshing");
        NotificationEvents.AddLocalNotificationDelegate add = (item, location) => heard.Add(item + location);
        NotificationEvents.ClearNotificationsLocationDelegate clear = location => heard.Add("clear " + location);
        NotificationEvents.SendUnseenMessages += unseen;
        NotificationEvents.GotNotifications += got;
        NotificationEvents.RefreshingNotifications += refreshing;
        NotificationEvents.AddLocalNotification += add;
        NotificationEvents.ClearNotificationsLocation += clear;
        string log = Capture(sendAll);
        // The events are static, so the handlers are removed right after the sends and before any
        // assert, which keeps them from reaching later tests.
        NotificationEvents.SendUnseenMessages -= unseen;
        NotificationEvents.GotNotifications -= got;
        NotificationEvents.RefreshingNotifications -= refreshing;
        NotificationEvents.AddLocalNotification -= add;
        NotificationEvents.ClearNotificationsLocation -= clear;
        Assert.Equal(new[] { "inbox3", "got", "refreshing", "giftshop", "clear inbox" }, heard);
        // Splitting on the marker gives one more piece than there are markers, so this counts five
        // markers, as many as there are sends.
        Assert.Equal(5, log.Split("[NOTIFICATION] MESSAGE: ").Length - 1);
        Assert.Contains("Event Unseen Messages Sent inbox, 3", log);
    }

    [Theory]
    [InlineData(60f, 1)]
    [InlineData(20f, 0)]
    [InlineData(25f, 0)]
    [InlineData(28.2f, 1)]
    public void SlowDeviceCheckAtLaunchKeepsTheFrameRatesVerdict(float framesPerSecond, int deviceType)
    {
        // The check keeps its verdict in static fields, so they are put back to their unset
        // values; otherwise a verdict from an earlier case would carry over.
        ResetSlowDeviceCheck();
        // The check's first sample is the frame before launch, so that frame runs at the same rate.
        Engine.Frame(1f / framesPerSecond);
        Scene.Build();
        // The verdict is expected to be settled by the launch itself, from the frame before it.
        Assert.False(SlowDeviceCheck.IsCheckNeeded());
        // Running on for a hundred more frames at the same rate must not change it.
        Engine.Run(100f / framesPerSecond, 1f / framesPerSecond);
        // The cases place the slow cut-off between 25 fps, stored as 0 (slow), and 28.2 fps,
        // stored as 1; -1 would mean the key was never written.
        Assert.Equal(deviceType, PlayerPrefs.GetInt("device_speed_check", -1));
        Assert.Equal(deviceType == 0, SlowDeviceCheck.IsSlowDevice());
    }

    [Fact]
    public void BestWeightOnlyGrows()
    {
        // Best weight trace: 5 is kept, 3 leaves it at 5, 4 is not heavier than 5, and 7 replaces
        // it.
        FishData fish = ScriptableObject.CreateInstance<FishData>();
        fish.fishID = "carp";
        Assert.False(fish.HasSeenFishBefore());
        fish.CaughtFish(5f);
        fish.CaughtFish(3f);
        Assert.True(fish.HasSeenFishBefore());
        Assert.Equal(5f, fish.GetWeight());
        Assert.False(fish.IsCaughtWeightHeavier(4f));
        fish.CaughtFish(7f);
        Assert.Equal(7f, fish.GetWeight());
    }
}
