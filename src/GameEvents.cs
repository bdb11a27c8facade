/*
 * Acts as a static event hub that lets game systems signal each other without holding references.
 * Each event is paired with a static Send method that raises it only when at least one handler is
 * subscribed, so calling a sender with no listeners does nothing. The events cover catching a
 * fish, whether new or not, changes in money, starting the catching minigame, resetting the camera
 * or the game, clearing fish from the screen, and showing or hiding the fishing minigame's
 * first-time help. Handlers run synchronously in subscription order inside the Send call.
 */
using UnityEngine;

public class GameEvents : MonoBehaviour
{
    public delegate void NewFishCaughtDelegate(FishData data);
    public static event NewFishCaughtDelegate NewFishCaughtEvent;

    public static void SendNewFishCaught(FishData data)
    {
        // Without subscribers the event field is null, and invoking it would throw, so the check
        // makes raising it a no-op instead.
        if (NewFishCaughtEvent != null)
        {
            NewFishCaughtEvent(data );
        }
    }

    /// <summary>
    /// Carries the caught fish's data together with the extra money awarded and the weight given
    /// for this catch.
    /// </summary>
    public delegate void FishCaughtDelegate(FishData data, int bonusMoney, float givenWeight);
    public static event FishCaughtDelegate FishCaughtEvent;

    public static void SendFishCaught(FishData data, int bonusMoney, float givenWeight)
    {
        if(FishCaughtEvent != null)
        {
            FishCaughtEvent(data, bonusMoney, givenWeight);
        }
    }

    public delegate void MoneyEarnedDelegate(int moneyEarned);
    public static event MoneyEarnedDelegate MoneyValueChanged;

    /// <summary>
    /// The value passed is the change in money, not the new total.
    /// </summary>
    public static void SendMoneyValueChangedEvent(int diff)
    {
        if(MoneyValueChanged != null)
        {
            MoneyValueChanged(diff);
        }
    }

    public delegate void StartCatchingMinigameDelegate();
    public static event StartCatchingMinigameDelegate StartCatchingMinigame;

    public static void SendStartCatchingMinigame()
    {
        if(StartCatchingMinigame != null)
        {
            StartCatchingMinigame();
        }
    }

    public delegate void ResetCameraToBoatDelegate();
    public static event ResetCameraToBoatDelegate ResetCamera;

    public static void SendResetCamera()
    {
        if(ResetCamera != null)
        {
            ResetCamera();
        }
    }

    public delegate void ReseGameDelegate();
    public static event ReseGameDelegate ResetGame;

    public static void SendResetGame()
    {
        if(ResetGame != null)
        {
            ResetGame();
        }
    }

    public delegate void RemoveFishFromScreenDelegate();
    public static event RemoveFishFromScreenDelegate RemoveFishFromScreen;

    public static void SendRemoveFishFromScreen()
    {
        if(RemoveFishFromScreen != null)
        {
            RemoveFishFromScreen();
        }
    }

    public delegate void FishingMiniGameFTUEDelegate();

    public delegate void ShowFishingMiniGameFTUEDelegate();
    public static event ShowFishingMiniGameFTUEDelegate ShowFishingMiniGameFTUE;

    public static void SendShowFishingMiniGameFTUE()
    {
        if(ShowFishingMiniGameFTUE != null)
        {
            ShowFishingMiniGameFTUE();
        }
    }

    /// <summary>
    /// Reuses the parameterless delegate type of the show event, so the same kind of handler can
    /// subscribe to both.
    /// </summary>
    public static event ShowFishingMiniGameFTUEDelegate HideFishingMiniGameFTUE;

    public static void SendHideFishingMiniGameFTUE()
    {
        if(HideFishingMiniGameFTUE != null)
        {
            HideFishingMiniGameFTUE();
        }
    }
}
