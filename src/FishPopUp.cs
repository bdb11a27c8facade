/*
 * Shows the result of a catch. Config fills the texts and image, compares the caught weight
 * against the stored best, records the catch, and sizes the image to fit a target rectangle.
 * Closing plays the outro animation, and only when it ends pays the fish's coin value, raises the
 * game reset and destroys the popup. An animation event later swaps the image to the seen sprite.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

public class FishPopUp : MonoBehaviour
{
    [SerializeField]
    private Text m_fishName;

    [SerializeField]
    private Text m_coinValue;

    [SerializeField]
    private Text m_weightAmount;

    [SerializeField]
    private Image m_displayImage;

    [SerializeField]
    private GameObject m_newBestWeight;

    [SerializeField]
    private UIAnimator m_anim;

    [SerializeField]
    private RectTransform m_targetImageDim;

    private FishData m_data;
    private int m_bonusMoney;

    public void Config(FishData data, int bonusMoney, float caughtWeight)
    {
        m_data = data;
        m_bonusMoney = bonusMoney;
        m_fishName.text = data.displayName;
        // This is read before CaughtFish marks the fish as seen, so a first catch shows the unseen
        // sprite until AnimEventOnImageScaledDown swaps it.
        m_displayImage.sprite = data.GetImageBasedOnSeen();
        m_coinValue.text = "Collect: $ " + data.coinValue;

        // This must run before CaughtFish, because CaughtFish raises the stored best to this
        // weight, and after that the comparison could not succeed.
        if (data.IsCaughtWeightHeavier(caughtWeight))
        {
            m_newBestWeight.SetActive(true);
        }
        else
        {
            m_newBestWeight.SetActive(false);
        }
        data.CaughtFish(caughtWeight);

        // F2 rounds to two decimals, so 3.456 is shown as "3.46 lbs".
        m_weightAmount.text = caughtWeight.ToString("F2")  + " lbs";
        Scale();
    }

    /// <summary>
    /// Fits the image inside m_targetImageDim and keeps the texture's aspect ratio. For a 200x100
    /// texture in a 300x200 target, the ratio is 2 and the width at full height would be 400, which
    /// is more than 300. The else branch therefore uses the full width and a height of 300 / 2 =
    /// 150.
    /// </summary>
    private void Scale()
    {
        float width = m_displayImage.mainTexture.width;
        float height = m_displayImage.mainTexture.height;

        double ratio = width/height;

        float finalMaxWidth = m_targetImageDim.rect.width;
        float finalMaxHeight = m_targetImageDim.rect.height;

        double widthAtMaxHeight = finalMaxHeight * ratio;

        if (widthAtMaxHeight <= finalMaxWidth)
        {
            ResizeRect((float)widthAtMaxHeight, finalMaxHeight);
        }
        else
        {
            double heightAtMaxWidth = finalMaxWidth / ratio;
            ResizeRect(finalMaxWidth, (float)heightAtMaxWidth);
        }
    }

    private void ResizeRect(float width, float height)
    {
        RectTransform rect = m_displayImage.transform.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(width, height);
    }

    private const string ANIM_INTRO = "Intro";
    private const string ANIM_OUTRO = "Outro";


    public void OnClosedPressed()
    {
        // The reward and the reset wait for the outro animation to finish through its callback.
        m_anim.PlayAnimation(ANIM_OUTRO, () =>
        {
            MoneyManager.Instance.GiveMoney(m_data.coinValue);
            GameEvents.SendResetGame();
            Destroy(gameObject);
        });
    }

    public void AnimEventOnImageScaledDown()
    {
        m_displayImage.sprite = m_data.GetSeenImage();
    }
}
