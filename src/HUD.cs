/*
 * Screen overlay that reacts to GameEvents and RodEvents. It spawns a popup for each catch, hides
 * the collection and audio controls once the rod starts, and restores them on reset. It also
 * switches the global audio volume, and shows a collection tutorial after enough games until the
 * player opens the collection. Handlers are added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    private const string COLLECTION_FTUE_SAVE = "collecton_ftue";
    private const string COLLECTION_FTUE_SEEN_SAVE = "collecton_ftue_seen";

    [SerializeField]
    private NewFishPopUp m_newFishPopUp;

    [SerializeField]
    private FishPopUp m_fishPopUp;

    [SerializeField]
    private GameObject m_collection;

    [SerializeField]
    private GameObject m_collectionButton;

    [SerializeField]
    private GameObject m_collectionFTUE;

    [SerializeField]
    private GameObject m_fishingMiniGameFTUE;

    [SerializeField]
    public GameObject m_audioObject;
    [SerializeField]
    public GameObject AudioOn;
    [SerializeField]
    public GameObject AudioOff;

    private void Start()
    {
        
        GameEvents.NewFishCaughtEvent += NewFishEvent;
        GameEvents.FishCaughtEvent += FishCaught;
        RodEvents.StartedNextReel += RodStarted;
        GameEvents.ResetGame += ResetGame;

        GameEvents.ShowFishingMiniGameFTUE += ShowFishingMiniGame;
        GameEvents.HideFishingMiniGameFTUE += HideFishingMiniGame;
        TryShowCollectionFTUE();


        // The icons follow the current global volume, so the state shown matches the sound when
        // the HUD starts.
        if (AudioListener.volume == 0)
        {
            AudioOn.SetActive(false);
            AudioOff.SetActive(true);
        }
        else
        {
            AudioOff.SetActive(false);
            AudioOn.SetActive(true);
        }
        
    }

    /// <summary>
    /// Any nonzero volume counts as on and is set to 0; a volume of 0 is set back to 1.
    /// </summary>
    public void OnAudioTogglePressed()
    {
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
            AudioOn.SetActive(true);
            AudioOff.SetActive(false);
        }
        else
        {
            AudioListener.volume = 0;
            AudioOff.SetActive(true);
            AudioOn.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        GameEvents.NewFishCaughtEvent -= NewFishEvent;
        GameEvents.FishCaughtEvent -= FishCaught;
        RodEvents.StartedNextReel -= RodStarted;
        GameEvents.ResetGame -= ResetGame;

        GameEvents.ShowFishingMiniGameFTUE -= ShowFishingMiniGame;
        GameEvents.HideFishingMiniGameFTUE -= HideFishingMiniGame;
    }

    private void ShowFishingMiniGame()
    {
        m_fishingMiniGameFTUE.SetActive(true);
    }

    private void HideFishingMiniGame()
    {
        m_fishingMiniGameFTUE.SetActive(false);
    }

    /// <summary>
    /// The games count grows by one on each reset, and the tutorial shows once it reaches 2 and the
    /// collection has never been opened. On a fresh install Start sees a count of 0, so the
    /// tutorial stays hidden until the second reset.
    /// </summary>
    private void TryShowCollectionFTUE(bool increaseGames = false)
    {
        int gamesPlayed = PlayerPrefs.GetInt(COLLECTION_FTUE_SAVE, 0);

        if (increaseGames)
        {
            gamesPlayed++;
            PlayerPrefs.SetInt(COLLECTION_FTUE_SAVE, gamesPlayed);
        }

        bool hasSeenPopUp = PlayerPrefs.GetInt(COLLECTION_FTUE_SEEN_SAVE, 0) == 1;

        if (gamesPlayed >= 2 && hasSeenPopUp == false)
        {
            m_collectionFTUE.SetActive(true);
        }
        else
        {
            m_collectionFTUE.SetActive(false);
        }
    }

    private void ResetGame()
    {
        m_collectionButton.SetActive(true);
        TryShowCollectionFTUE(true);
        m_audioObject.SetActive(true);
        HideFishingMiniGame();
    }

    /// <summary>
    /// The parameters are ignored, and the handler runs on every bar notice, not only the first
    /// one.
    /// </summary>
    private void RodStarted(bool started, float time, bool lastReel)
    {
        m_collectionButton.SetActive(false);
        m_audioObject.SetActive(false);
    }

    private void NewFishEvent(FishData data)
    {
        NewFishPopUp popUp = Instantiate(m_newFishPopUp, gameObject.transform);
        popUp.Config(data);
    }

    private void FishCaught(FishData data, int bonusMoney, float givenWeight)
    {
        FishPopUp popUp = Instantiate(m_fishPopUp, gameObject.transform);
        popUp.Config(data, bonusMoney, givenWeight);
    }

    public void OnCollectionPressed()
    {
        Instantiate(m_collection, gameObject.transform);
        // This flag stops TryShowCollectionFTUE from ever showing the tutorial again.
        PlayerPrefs.SetInt(COLLECTION_FTUE_SEEN_SAVE, 1);
        m_collectionFTUE.SetActive(false);
    }
}
