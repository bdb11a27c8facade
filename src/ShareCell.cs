/*
 * One card in the share popup: Init fills its screenshot and score and records its index, a press
 * forwards that index to the popup, and PartOfCellToBeRendered gives the region to snapshot.
 */
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ShareCell : BaseBehaviour
{


    [SerializeField] private RawImage m_screenshotRawImage;
    [SerializeField] private Text m_scoreText;
    [SerializeField] private RectTransform m_cellToGrabAndSend;
    private string m_shareLink;
    private PopupShareMoment m_popup;
    private int m_index;

    public void Init(PopupShareMoment popup, int index ,Texture2D texture, int score, string shareLink)
    {
        m_popup = popup;
        // When either the image or the texture is null, the card keeps its prefab image.
        if(m_screenshotRawImage != null && texture != null)
        {
            m_screenshotRawImage.texture = texture;
        }
        m_scoreText.text = score.ToString();
        m_shareLink = shareLink;
        m_index = index;
    }

    public void PressedShare()
    {       
        m_popup.PressedCell(m_index);
    }

    public RectTransform PartOfCellToBeRendered()
    {
        return m_cellToGrabAndSend;
    }
}
