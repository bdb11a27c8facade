using UnityEngine;
using UnityEngine.UI;

public class DeepBar : MonoBehaviour
{
    [SerializeField]
    private Image m_bar;

    /// <summary>
    /// A rod at level n has n + 1 reels, so it reaches n + 1 of the reel levels.
    /// </summary>
    public void Configure(int rodLevel)
    {
        m_bar.fillAmount = (rodLevel + 1) / (float)GameDataBase.Instance.ReelData.ReelLevels.Length;
    }
}
