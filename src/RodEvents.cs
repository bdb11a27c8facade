/*
 * Static events for the rod minigame. Each Send method raises its event and does nothing when
 * there are no subscribers.
 */
using UnityEngine;

public class RodEvents {

    public delegate void RodEvent();
    public static event RodEvent Failed;
    public static event RodEvent Finished;
    public static event RodEvent Started;

    /// <summary>
    /// Carries the success flag, a bar time and whether this is the last bar.
    /// </summary>
    public delegate void RodEventBoolFloat(bool perfect, float time, bool lastReel);
    public static event RodEventBoolFloat StartedNextReel;

    public static event RodEvent Restart;

    public static void SendFailedEvent()
    {
        if (Failed != null)
        {
            Failed();
        }
    }

    public static void SendFinishedEvent()
    {
        if (Finished != null)
        {
            Finished();
        }
    }

    public static void SendStartedEvent()
    {
        if (Started != null)
        {
            Started();
        }
    }

    public static void SendGoNextReelEvent(bool perfect, float time, bool lastReel)
    {
        if (StartedNextReel != null)
        {
            StartedNextReel(perfect, time, lastReel);
        }
    }
    public static void SendRestartEvent(bool perfect, float time)
    {
        if (Restart != null)
        {
            Restart();
        }
    }
}
