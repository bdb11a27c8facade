/*
 * Runs two one-time tutorials and records their completion as PlayerPrefs flags, so each runs only
 * once across sessions. The upgrade tutorial shows the upgrade button, blocks rod input until the
 * player presses it, and keeps the button hidden before then. The rod tutorial has two steps.
 * CheckIfTutorialNeedsToStop freezes time once progress drops below 0.05, PressedReeeling
 * unfreezes it and marks the step as completed, and the m_secondStep flag tracks which step comes
 * next.
 */
using UnityEngine;
using UnityEngine.UI;

public class RodTutorial : MonoBehaviour
{
    /// <summary>
    /// Each key holds 1 in PlayerPrefs once its tutorial is completed; an absent key reads as 0,
    /// meaning not done.
    /// </summary>
    private const string UPGRADE_TUTORIAL = "upgrad_tut";
    private const string ROD_TUTORIAL = "rod_tut";
    private const string ROD_TUTORIAL2 = "rod_tut2";

    [SerializeField]
    private Button m_upgradeButton;
    [SerializeField]
    private GameObject m_tapToFishMessage;
    [SerializeField]
    private GameObject m_tapHand;
    [SerializeField]
    private GameObject m_upgradeTutorial;
    [SerializeField]
    private GameObject m_rodTutorial;
    [SerializeField]
    private Text m_rodtTutorText;
    [SerializeField]
    private FishingRod m_rod;
    [SerializeField]
    private GameObject m_arrowLeft;
    [SerializeField]
    private GameObject m_arrowRight;

    private bool m_secondStep;




    private void Awake()
    {
        // Hides the upgrade button at startup until the upgrade tutorial has been completed once.
        if(!IsTutCompleted(UPGRADE_TUTORIAL))
        {
            m_upgradeButton.gameObject.SetActive(false);
        }
    }

    private bool IsTutCompleted(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    private void CompleteTutorial(string key)
    {
        PlayerPrefs.SetInt(key, 1);
    }

    public void TryToLaunchUpgradeTutorial()
    {
        if(!IsTutCompleted(UPGRADE_TUTORIAL))
        {
            m_upgradeButton.gameObject.SetActive(true);
            m_upgradeTutorial.SetActive(true);
            m_rod.EnableInput(false);
            m_tapToFishMessage.SetActive(false);
        }
    }

    public void PressedUpgradeButton()
    {
        // Only acts while the upgrade tutorial is on screen, so ordinary presses of the upgrade
        // button leave the tutorial state alone.
        if(m_upgradeTutorial.activeSelf)
        {
            m_tapToFishMessage.SetActive(true);
            CompleteTutorial(UPGRADE_TUTORIAL);
            m_upgradeTutorial.SetActive(false);
            m_rod.EnableInput(true);
        }
    }

    public void PressedReeeling()
    {
        if(m_rodTutorial.activeSelf)
        {
            // Undoes the pause set in CheckIfTutorialNeedsToStop.
            Time.timeScale = 1.0f;
            m_rodTutorial.SetActive(false);

            // The first press marks step one as done and arms step two; a press during step two
            // marks it done and clears the flag.
            if(m_secondStep)
            {
                CompleteTutorial(ROD_TUTORIAL2);
                m_secondStep = false;
            }
            else
            {
                CompleteTutorial(ROD_TUTORIAL);
                m_secondStep = true;
            }
        }
    }

    public void TryToLaunchRodTutorial()
    {
        if(!m_rodTutorial.activeSelf)
        {
            // When step one is already done but step two isn't, only the flag is set; the panel
            // appears later through CheckIfTutorialNeedsToStop.
            if(!IsTutCompleted(ROD_TUTORIAL))
            {
                m_rodTutorial.SetActive(true);
                m_rod.EnableInput(false);

                m_arrowLeft.SetActive(true);
                m_arrowRight.SetActive(false);
            }
            else if(!IsTutCompleted(ROD_TUTORIAL2))
            {
                m_secondStep = true;
            }
        }
    }

    public void CheckIfTutorialNeedsToStop(float progress)
    {
        if(m_rodTutorial.activeSelf && !m_secondStep)
        {
            // Progress below 0.05 is the moment to tap; time is frozen and input turned back on so
            // the player's tap can unfreeze it through PressedReeeling.
            if(progress < 0.05f)
            {
                m_rod.EnableInput(true);
                Time.timeScale = 0.0f;
                m_rodtTutorText.text = "Tap now!";
            }
        }
        else if(m_secondStep && progress < 0.05f)
        {
            // Step two freezes time, points the other arrow and opens the panel, even if it was
            // not showing before.
            Time.timeScale = 0.0f;
            m_arrowLeft.SetActive(false);
            m_arrowRight.SetActive(true);
            m_rodtTutorText.text = "Remember to tap in the green area for a perfect boost!";
            m_rodTutorial.SetActive(true);
        }
    }
}
