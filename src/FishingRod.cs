/*
 * Runs the reeling minigame. There is a stack of ReelLevel bars, one more than the rod level saved
 * in PlayerPrefs, and each bar drains over time. One tap starts the game, and each later tap stops
 * the current bar, which succeeds if the remaining share of its time is within its success
 * percentage. The States value decides what a tap does. Coroutines drive the countdown, the
 * emptying animations and the ending, and StopAllCoroutines cancels them on a tap or a restart.
 * Progress is broadcast through RodEvents, and buying an upgrade spends money, raises the saved
 * level and rebuilds the bars.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Utils;
using UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FishingRod : MonoBehaviour, IPointerDownHandler {

    private const string PREF_ROD_LEVEL = "Rod_level";
    

    private const string ANIM_FISHINGRODINTRO = "FIshingRodIntro";
    private const string ANIM_FISHINGRODOUTRO = "FishingRodOutro";
    private const string ANIM_RODHUDINTRO = "RodHudIntro";
    private const string ANIM_RODHUDOUTRO = "RodHudOutro";


    private const float REEL_EMPTY_TIME = 0.2f;
    private const float PERFECT_WAIT_TIME = 0.6f;
    private const float GENERIC_WAIT_TIME = 0.6f;

    private const float REEL_ANIM_SPEED_BOOST_PERFECT = 12f;
    private const float REEL_ANIM_SPEED_BOOST = 8f;
    private const float REEL_ANIM_SPEED = 5f;

    private const float ROD_MINIGAME_FINISHED_DELAY = 1f;

    [SerializeField]
    private Text m_displayText;

    [SerializeField]
    private ReelLevel m_reelModel;

    [SerializeField]
    private Transform m_reelContainer;

    [SerializeField]
    private UIAnimator m_animator;

    [SerializeField]
    private UIAnimator m_rodHUDanimator;

    [SerializeField]
    private Animator m_handleAnimator;

    [SerializeField]
    private Button m_upgradeButton;

    [SerializeField]
    private Text m_message;

    [SerializeField]
    private GameObject m_rodUI;

    [SerializeField]
    private GameObject m_perfectUI;

    [SerializeField]
    private GameObject m_greatUI;

    [SerializeField]
    private GameObject m_goodUI;

    [SerializeField]
    private GameObject m_okUI;

    [SerializeField]
    private GameObject m_failedUI;

    [SerializeField]
    private GameObject m_sparkleVFX;

    [SerializeField]
    private Text m_upgradeRodText;

    [SerializeField]
    private Text m_upgradeCost;

    [SerializeField]
    private Text m_upgradeLevel;

    [SerializeField]
    private RodTutorial m_rodTutorial;

    [SerializeField]
    private DeepBar m_deepBar;

    /// <summary>
    /// Only TAP_TOSTART and REELING make PressedScreen act; taps in the other states are ignored.
    /// </summary>
    private States m_state;
    /// <summary>
    /// Index 0 is the first bar played and index m_rodLevel is the last, matching the
    /// ReelData.ReelLevels entries of the same index.
    /// </summary>
    private List<ReelLevel> m_reels = new List<ReelLevel>();
    /// <summary>
    /// The number of bars is m_rodLevel + 1, so the default level of 1 gives two bars.
    /// </summary>
    private int m_rodLevel;

    private int m_currentLevel;
    private bool m_inputEnabled = true;

    /// <summary>
    /// Remaining time on the current bar, counted down by MinigameRun. PressedStopReel and
    /// ShowFeedback read the value that was frozen when the tap stopped the coroutine.
    /// </summary>
    private float m_timer;

    private enum States
    {
        TAP_TOSTART,
        NEXT_REEL_TRANSITION,
        REELING,
        FAILED
    }

    /// <summary>
    /// Both events lead to the same rebuild. The handlers are removed in OnDestroy because these
    /// static events would otherwise keep calling this destroyed instance.
    /// </summary>
    private void Awake()
    {
        RodEvents.Restart += RodEvents_Restart;
        GameEvents.ResetGame += RodEvents_Restart;
    }

    private void OnDestroy()
    {
        RodEvents.Restart -= RodEvents_Restart;
        GameEvents.ResetGame -= RodEvents_Restart;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        PressedScreen();
    }

    public void EnableInput(bool enable)
    {
        m_inputEnabled = enable;
    }

    private void RodEvents_Restart()
    {
        m_animator.PlayAnimation(ANIM_FISHINGRODINTRO);

        // Cancels any countdown or emptying coroutine before the reels it uses are rebuilt.
        StopAllCoroutines();
        ConfigureAsTapToStart();
        ConfigureReels();
        ConfigurePurchaseButton();
        HandleAnimationStop();
    }

    private void Start()
    {
        m_rodLevel = PlayerPrefs.GetInt(PREF_ROD_LEVEL, 1);

        ConfigureReels();
        ConfigureAsTapToStart();
        HandleAnimationStop();
        ConfigurePurchaseButton();
    }

    /// <summary>
    /// Builds the bars from m_rodLevel down to 0 and inserts each one at the front, so the list
    /// ends up in ascending order. With m_rodLevel 2 the bars are created in the order 2, 1, 0 and
    /// the list is [0, 1, 2]. Only bar 0 starts as main, with its arrow and success zone hidden
    /// until MinigameRun makes it main again.
    /// </summary>
    private void ConfigureReels()
    {
        SetDisplayText(m_rodLevel + 1);
        
        m_currentLevel = 0;

        m_deepBar.Configure(m_rodLevel);
        

        ClearReels();
        for (int i = m_rodLevel; i >= 0; --i)
        {
            ReelLevel model = Instantiate(m_reelModel, m_reelContainer);
            model.Configure(i, m_rodLevel);

            if (i == 0)
            {
                model.BecomeMain(true);
                model.HideArrow();
                model.HidePerfect();
            }
            else
            {
                model.BecomeMain(false);
            }
            m_reels.Insert(0, model);
        }
    }

    private void ClearReels()
    {
        m_reels.Clear();
        int childCount = m_reelContainer.childCount;

        // Goes backwards so that the child indices still to be visited do not shift.
        for (int i = childCount - 1; i >= 0; --i)
        {
            Destroy(m_reelContainer.GetChild(i).gameObject);
        }
    }

    private void ConfigureAsTapToStart()
    {
        m_state = States.TAP_TOSTART;
        
        m_rodUI.SetActive(true);
        m_rodHUDanimator.PlayAnimation(ANIM_RODHUDINTRO);
    }

    private void StartMinigame()
    {
        m_state = States.REELING;
        
        StartCoroutine(MinigameRun());
    }

    private void Failed()
    {
        Instantiate(m_failedUI, transform, false);
        
        SetDisplayText(0);
        m_state = States.FAILED;
        StartCoroutine(EmptyAllReels());
        RodEvents.SendFailedEvent();

        m_animator.PlayAnimation(ANIM_FISHINGRODOUTRO);
        MonoSingleton<HookCameraTracker>.Instance.HandleFailed();
        
        SoundManager.Instance.PerformAction(SoundManager.ACTION.TIMEOUT, 0.5f);

    }

    /// <summary>
    /// Does nothing while input is disabled through EnableInput.
    /// </summary>
    public void PressedScreen()
    {
        if (m_inputEnabled == false)
            return;

        switch (m_state)
        {
            case States.TAP_TOSTART:
                m_rodTutorial.TryToLaunchRodTutorial();
                SoundManager.Instance.PerformAction(SoundManager.ACTION.SUGMERGE, 1f);
                m_rodHUDanimator.PlayAnimation(ANIM_RODHUDOUTRO, () =>
                {
                });
                StartMinigame();
           
                ReelData.Level reelLevel0 = GameDataBase.Instance.ReelData.ReelLevels[m_currentLevel];

                // The first notice reports success and adds GENERIC_WAIT_TIME to the first bar's
                // time.
                RodEvents.SendGoNextReelEvent(true, reelLevel0.Time + GENERIC_WAIT_TIME, false);
                

                RodEvents.SendStartedEvent();

                break;
            case States.REELING:
                m_rodTutorial.PressedReeeling();
                PressedStopReel();
                break;
        }
    }

    /// <summary>
    /// StopAllCoroutines halts MinigameRun, which freezes m_timer at the value it had when the tap
    /// came and stops Failed from being reached. The state switch also makes further taps do
    /// nothing until the next bar starts.
    /// </summary>
    private void PressedStopReel()
    {
        StopAllCoroutines();
        m_state = States.NEXT_REEL_TRANSITION;

        ReelData.Level reelLevel = GameDataBase.Instance.ReelData.ReelLevels[m_currentLevel];

        // Compares the remaining percentage with the threshold. With Time 2 and m_timer 0.3 the
        // remaining share is 15%, so a SucessPercentage of 20 gives success.
        bool sucessful = ((m_timer/reelLevel.Time)*100) <= reelLevel.SucessPercentage;
        RodEvents.SendGoNextReelEvent(sucessful, reelLevel.Time, m_currentLevel == m_rodLevel);

        ShowFeedback();

        // The last bar plays the rod outro through LastReel instead of emptying and moving on.
        if (m_currentLevel != m_rodLevel)
        {
            StartCoroutine(EmptyCurrentReel(sucessful));
        }
        else
        {
            StartCoroutine(LastReel());
        }
    }

    /// <summary>
    /// Index m_rodLevel + 1 is the price of the next level. ConfigurePurchaseButton hides the
    /// button when that index is past either data array.
    /// </summary>
    public void PressedUpgrade()
    {
        m_rodTutorial.PressedUpgradeButton();
        int cost = GameDataBase.Instance.UpgradeCosts.CostLevels[m_rodLevel+1];

        if (MoneyManager.Instance.CanAfford(cost))
        {
            MoneyManager.Instance.GiveMoney(-cost);
            m_rodLevel++;
            PlayerPrefs.SetInt(PREF_ROD_LEVEL, m_rodLevel);
            // Rebuilding also resets m_currentLevel to 0, so FillCurrentReel below animates the
            // first of the new bars.
            ConfigureReels();
        }

        ConfigurePurchaseButton();
        // Runs whether or not the purchase went through.
        StartCoroutine(FillCurrentReel());
    }

    private IEnumerator LastReel()
    {
        m_animator.PlayAnimation(ANIM_FISHINGRODOUTRO);
        // The Finished event is sent 3 seconds after the outro starts.
        yield return new WaitForSeconds(3);
        RodEvents.SendFinishedEvent();
    }

   

    /// <summary>
    /// Counts the current bar down from its Time to 0 and passes the remaining share, from 1 to 0,
    /// to the bar each frame. If the loop ends without a tap, the minigame has failed.
    /// </summary>
    private IEnumerator MinigameRun()
    {
        ReelData.Level reelLevel = GameDataBase.Instance.ReelData.ReelLevels[m_currentLevel];

        ReelLevel level = m_reels[m_currentLevel];
        level.BecomeMain(true);
        
        // Shows how many bars are left, including this one: with m_rodLevel 2 the display shows
        // "03", then "02", then "01".
        SetDisplayText((m_rodLevel - m_currentLevel)+1);

        float totalTime = reelLevel.Time;

        m_timer = totalTime;

        // Shorter bars make the handle spin faster: a Time of 2.5 gives a speed of 5 / 2.5 = 2.
        SetHandleAnimationSpeed(REEL_ANIM_SPEED/totalTime);

        while (m_timer > 0)
        {
            m_timer -= Time.deltaTime;
            float value = m_timer/totalTime;

            m_rodTutorial.CheckIfTutorialNeedsToStop(value);
            
            level.UpdateValue(value);
            yield return null;
        }
        yield return null ;
        
        // Reached only when the timer runs out, because a tap stops this coroutine first.
        Failed();
        HandleAnimationStop();
        MonoSingleton<HookCameraTracker>.Instance.LerpCameraBackToStartOrth();

    }

    /// <summary>
    /// Zero shows "--", and values under 10 get a leading zero, so 3 becomes "03" while 12 stays
    /// "12".
    /// </summary>
    private void SetDisplayText(int value)
    {
        string text = "--";
        if (value != 0)
        {
            text = value.ToString();
            if (value < 10)
            {
                text = "0" + text;
            }
        }
        m_displayText.text = text;
    }

    private void ShowFeedback()
    {
        ReelData.Level reelLevel = GameDataBase.Instance.ReelData.ReelLevels[m_currentLevel];

        // The tiers are multiples of the success threshold. With SucessPercentage 10, a remaining
        // share of up to 10% is perfect, up to 20% great, up to 30% good, and anything above is
        // ok.
        bool perfect = ((m_timer / reelLevel.Time) * 100) <= reelLevel.SucessPercentage;
        bool great = ((m_timer / reelLevel.Time) * 100) <= (reelLevel.SucessPercentage*2);
        bool good = ((m_timer / reelLevel.Time) * 100) <= (reelLevel.SucessPercentage*3);
        
        if (perfect)
        {
            Instantiate(m_perfectUI, transform, false);
            SoundManager.Instance.PerformAction(SoundManager.ACTION.BOOST_PERFECT, 0.5f);

        }
        else if (great)
        {
            Instantiate(m_greatUI, transform, false);
            SoundManager.Instance.PerformAction(SoundManager.ACTION.BOOST_GREAT, 0.5f);

        }else if (good)
        {
            Instantiate(m_goodUI, transform, false);
            SoundManager.Instance.PerformAction(SoundManager.ACTION.BOOST_GOOD, 0.5f);

        }
        else
        {
            Instantiate(m_okUI, transform, false);
            SoundManager.Instance.PerformAction(SoundManager.ACTION.BOOST_OK, 0.5f);
        }

        HookCameraTracker.ShakeType type;
        if (perfect)
        {
            type = HookCameraTracker.ShakeType.PERFECT;
        }
        else
        {
            // Any tier below great, ok included, uses the GOOD shake.
            type = great ? HookCameraTracker.ShakeType.GREAT : HookCameraTracker.ShakeType.GOOD;
        }
        
        MonoSingleton<HookCameraTracker>.Instance.ShakeCamera(1f,0.1f, type);
    }

    /// <summary>
    /// The perfect parameter receives the success flag from PressedStopReel. The method spins the
    /// handle faster, waits 0.6 seconds, and then drains the bar from its current fill to 0. It
    /// then hides the bar and starts the next bar's countdown.
    /// </summary>
    private IEnumerator EmptyCurrentReel(bool perfect)
    {
        ReelLevel level = m_reels[m_currentLevel];

        float totalTime = perfect ? 0.01f : 0.075f;
        float timer = totalTime;
        float currentValue = level.GetCurrentValue();

        if (perfect)
        {
            SetHandleAnimationSpeed(REEL_ANIM_SPEED_BOOST_PERFECT);
        }
        else
        { 
            SetHandleAnimationSpeed(REEL_ANIM_SPEED_BOOST);}

        if (perfect)
        {
            yield return new WaitForSeconds(PERFECT_WAIT_TIME);
        }
        else
        {
            yield return new WaitForSeconds(GENERIC_WAIT_TIME);
        }

        level.HideArrow();

        while (timer > 0)
        {
            timer -= Time.deltaTime;
            // Mathf.Lerp clamps its t value, so the final frame, where timer has passed 0, sets
            // the fill to exactly 0.
            float value = Mathf.Lerp(0, currentValue, timer / totalTime);
            level.UpdateValue(value, true);
            yield return null;
        }

        
        if (m_currentLevel == m_rodLevel)
        {
            m_animator.PlayAnimation(ANIM_FISHINGRODOUTRO);
            RodEvents.SendFinishedEvent();
        }

        level.gameObject.SetActive(false);
        
        if (m_currentLevel != m_rodLevel)
        {
            m_currentLevel++;
            StartMinigame();
        }

        SoundManager.Instance.PerformAction(SoundManager.ACTION.BOOST, 0.5f);

    }

    /// <summary>
    /// Fills the current bar from empty to full over 0.5 seconds, as timer / totalTime falls from 1
    /// to 0.
    /// </summary>
    private IEnumerator FillCurrentReel()
    {
        ReelLevel level = m_reels[m_currentLevel];

        level.HidePerfect();
        level.HideArrow();

        SoundManager.Instance.PerformAction(SoundManager.ACTION.UPGRADE, 0.5f); //SOUND_EFFECT

        float totalTime = 0.5f;
        float timer = totalTime;

        while (timer > 0)
        {
            timer -= Time.deltaTime;
            float value = Mathf.Lerp(1, 0, timer / totalTime);
            level.UpdateValue(value, false);
            yield return null;
        }

        // Sets the bar exactly full, since the last frame of the loop may stop just short of 1.
        level.UpdateValue(1, false);
    }

    /// <summary>
    /// Drains each bar from the current one to the last in turn, 0.1 seconds apiece, after a
    /// failure.
    /// </summary>
    private IEnumerator EmptyAllReels()
    {
        for (int i = m_currentLevel; i <= m_rodLevel; ++i)
        {
            float totalTime = 0.1f;
            float timer = totalTime;
            ReelLevel level = m_reels[i];
            while (timer > 0)
            {
                timer -= Time.deltaTime;
                float value = Mathf.Lerp(0, 1, timer / totalTime);
                level.UpdateValue(value, true);
                yield return null;
            }
        }
    }

    private void ConfigurePurchaseButton()
    {
        // Shows the bar count after the upgrade, m_rodLevel + 2, because the current count is
        // m_rodLevel + 1.
        m_upgradeLevel.text = "Level " + (m_rodLevel + 2 ).ToString();

        // An upgrade is offered only while both arrays have an entry at the next index. With 5
        // ReelLevels entries the last level offered is 4, which gives five bars.
        if ((m_rodLevel + 1) < GameDataBase.Instance.UpgradeCosts.CostLevels.Length &&
            (m_rodLevel +1) < GameDataBase.Instance.ReelData.ReelLevels.Length)
        {
            int cost = GameDataBase.Instance.UpgradeCosts.CostLevels[m_rodLevel + 1];
            bool canAfford = MoneyManager.Instance.CanAfford(cost);
            if (canAfford)
            {
                m_rodTutorial.TryToLaunchUpgradeTutorial();
                m_upgradeRodText.gameObject.SetActive(true);
                m_upgradeRodText.text = "UPGRADE ROD";
            }
            else
            {
                m_upgradeRodText.gameObject.SetActive(true);
                m_upgradeRodText.text = "Catch more to upgrade";
            }
            m_upgradeButton.interactable = canAfford;
            // Raycasts are turned off along with interactable, so taps on a button the player
            // cannot afford are not picked up.
            m_upgradeButton.GetComponent<Image>().raycastTarget = canAfford;

            m_sparkleVFX.SetActive(canAfford);
            m_upgradeCost.text = "$" + cost;

        }
        else
        {
            m_upgradeButton.gameObject.SetActive(false);
            m_upgradeButton.GetComponent<Image>().raycastTarget = false;
            m_sparkleVFX.SetActive(false);
            m_upgradeRodText.gameObject.SetActive(false);

        }
    }

    private void HandleAnimationStop()
    {
        // A speed of 0 freezes the handle animation where it is.
        m_handleAnimator.speed = 0;
    }

    private void SetHandleAnimationSpeed(float speed)
    {
        m_handleAnimator.speed = speed; 
    }
}
