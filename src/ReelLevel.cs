/*
 * One bar of the reeling minigame. It sets its height, fill side and success zone from its
 * ReelData entry, and moves its fill and arrow as FishingRod reports values from 0 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReelLevel : MonoBehaviour {

    private const float LowestHeight = 180f;
    private const float MaxHeight = 310f;
    private const float MaxLevel = 6f;

    [SerializeField]
    private Image m_reel;

    [SerializeField]
    private Image m_perfectArea;

    [SerializeField]
    private Image m_arrow;

    [SerializeField]
    private Color m_mainColor;

    [SerializeField]
    private Color m_secondaryColor;

    private float m_arrowParentSizeX;

    private int m_origin;

    public void Configure(int level, int maxLevel)
    {

        // Throws if level is past the end of ReelLevels.
        ReelData.Level data = GameDataBase.Instance.ReelData.ReelLevels[level];

        // Bars alternate fill sides: even indices use origin 0 and odd indices use origin 1.
        m_origin = level % 2 == 0 ? 0 : 1;

        float invertedValue = (maxLevel) - level;

        float height = MaxHeight;

        if (level < MaxLevel)
        {
            // Bars that are played earlier are taller. With maxLevel 2 and level 0 the factor is 2
            // / 6, which gives a height of 180 + 130 / 3 ≈ 223.3. A level of 6 or more keeps 310.
            height = Mathf.Lerp(LowestHeight, MaxHeight, invertedValue / MaxLevel);
        }

        m_perfectArea.fillOrigin = m_origin;
        m_reel.fillOrigin = m_origin;

        // A SucessPercentage of 20 fills 0.2 of the zone.
        m_perfectArea.fillAmount = data.SucessPercentage/100;
        GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

        m_arrowParentSizeX = 390f;

    }

    public void UpdateValue(float value, bool updateGreen = true)
    {
        m_reel.fillAmount = value;

        // With updateGreen set, the success zone shrinks along with the fill and never grows back.
        if (value < m_perfectArea.fillAmount && updateGreen)
        {
            m_perfectArea.fillAmount = value;
        }

        bool originLeft = m_origin == 0;

        // The arrow follows the fill, from 0 to 390 on even bars and reversed on odd ones: a value
        // of 0.5 puts it at 195.
        float posX = Mathf.Lerp(originLeft? 0 : m_arrowParentSizeX, originLeft ? m_arrowParentSizeX : 0, value);

        Vector2 pos = m_arrow.transform.GetComponent<RectTransform>().anchoredPosition;
        pos.x = posX;
        m_arrow.transform.GetComponent<RectTransform>().anchoredPosition = pos;
    }

    public float GetCurrentValue()
    {
        return m_reel.fillAmount;
    }

    public void BecomeMain(bool main)
    {
        m_perfectArea.gameObject.SetActive(main);
        m_reel.color = main ? m_mainColor : m_secondaryColor;
        m_arrow.gameObject.SetActive(main);
    }

    public void HidePerfect()
    {
        m_perfectArea.gameObject.SetActive(false);
    }

    public void HideArrow()
    {
        m_arrow.gameObject.SetActive(false);
    }
}
