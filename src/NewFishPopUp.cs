/*
 * Discovery popup for a first catch. Config fills in the name, the unseen image and the
 * first-catch bonus, and plays a sound. Collecting plays the dismiss animation, and only when it
 * ends pays the bonus, raises the game reset and destroys the popup. An animation event swaps the
 * image to the seen sprite.
 */
using Core;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class NewFishPopUp : MonoBehaviour
{
    private const string ANIM_ANIMALPOPUPSTART = "AnimalPopupStart";
    private const string ANIM_ANIMALPOPUPDISMISS = "AnimalPopupDismiss";

    [SerializeField]
    private UIAnimator m_anim;

    [SerializeField]
    private Text m_fishName;

    [SerializeField]
    private Text m_discoveryBonus;

    [SerializeField]
    private Image m_displayImage;

    private FishData m_data;

    public void Config(FishData data)
    {
        m_data = data;
        m_fishName.text = data.displayName;
        m_displayImage.sprite = data.GetUnseenImage();
        // Shows the bonus amount after a colon, for example ": 50".
        m_discoveryBonus.text = ": " + data.firstCatchBonus;

        SoundManager.Instance.PerformAction(SoundManager.ACTION.NEW_FISH_SPARKLY, 0.5f);
    }

    public void OnCollectPress()
    {
        m_anim.PlayAnimation(ANIM_ANIMALPOPUPDISMISS, () =>
        {
            MoneyManager.Instance.GiveMoney(m_data.firstCatchBonus);
            GameEvents.SendResetGame();
            Destroy(gameObject);
        });
    }

    public void AnimEventOnImageScaledDown()
    {
        m_displayImage.sprite = m_data.GetSeenImage();
    }
}
