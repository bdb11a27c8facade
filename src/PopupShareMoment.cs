/*
 * Shows a horizontally paged popup of share cards and shares an image of whichever card is
 * pressed. ShowPopup instantiates the prefab under the screen canvas, and Initialize builds one
 * ShareCell per prefab, handing each the static screenshot set earlier through SetScreenShot. A
 * drag release reaches EndDrag through ShareMomentScrollView, which picks a target card, and
 * MoveToCell starts a tween that Update advances each frame. Pressing a card centres it, waits a
 * second, snapshots the card's render area, posts it with the share link, sends a score event,
 * then plays the outro.
 */
using Core.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Core.Audio;
using System.Collections;
using UI;
using Core.Utils;

public class PopupShareMoment : BaseBehaviour
{
    public const string PREFAB_NAME = "Prefabs/PopUps/PopUpShareMoment";
    private const string ANIM_OUTRO = "Outro";
    private const float SCROLL_MOVEMENT_DURATION = 0.2f;
    private const float SCROLL_DRAG_THRESHOLD = 80f;

    [SerializeField] private ScrollRect m_scrollRect;
    [SerializeField] private GameObject[] m_shareCellPrefabs;
    [SerializeField] private Transform m_scrollViewContent;
    [SerializeField] private HorizontalLayoutGroup m_scrollViewLayoutGroup;
    [SerializeField] private RectTransform m_viewPort;    
    [SerializeField] private ShareMomentScrollView m_scrollViewMessageHandler;

    public const float DELAY_BEFORE_SENDING_SHARE_MOMENT = 1f;
    private Texture2D m_textureToPost;
    private int m_score;
    private string m_shareLink;
    private ShareCell[] m_shareCells;
    private int m_currentCell;
    private float m_movementStartX;
    private float m_movementDeltaX;
    private float m_movementDuration;
    private float m_movementTime;
    private bool m_isMoving;
    private static GameObject s_popupGameObject;
    private static Texture2D s_inGameScreenShot;
    private const string BUTTON_PRESSED_AUDIO = "BUTTON_POSITIVE";

    // Lifecycle 

    protected override void Update()
    {
        MoveUpdate();
    }

    // Initialize

    private void Initialize(int score, string shareLink)
    {
        m_shareLink = shareLink;
        m_score = score;

        int numShareCells = m_shareCellPrefabs.Length;
        m_shareCells = new ShareCell[numShareCells];
        for (int i = 0; i < numShareCells; i++)
        {
            GameObject prefab = m_shareCellPrefabs[i];
            GameObject cell = Instantiate(prefab, m_scrollViewContent);
            ShareCell shareCell = cell.GetComponentInChildren<ShareCell>();
            shareCell.Init(this , i, s_inGameScreenShot, m_score, m_shareLink);
            m_shareCells[i] = shareCell;
        }
        
        // Pads both ends by half the viewport's spare width so the first and last cards can sit
        // centred; e.g. a viewport of 1000 and a card of 600 give padding 200.
        m_scrollViewLayoutGroup.padding.left = (int) ((m_viewPort.rect.width - ((RectTransform)m_shareCells[0].transform).rect.width) / 2f);
        m_scrollViewLayoutGroup.padding.right = (int) ((m_viewPort.rect.width - ((RectTransform)m_shareCells[numShareCells - 1].transform).rect.width) / 2f);

        m_currentCell = 0;
        m_isMoving = false;
        m_scrollViewMessageHandler.Init(EndDrag);
    }


    // Scrolling

    private float CentreOfShareCell(int n)
    {
        // Clamps n, then sums the widths of the cards before it; callers negate the sum to get the
        // content x for card n, so equal 300-wide cards give -600 for card 2.
        n = Mathf.Clamp(n, 0, m_shareCells.Length - 1);
        float centre = 0;
        for(int i = 0; i < n; i++)
        {
            centre += ((RectTransform)m_shareCells[i].transform).rect.width;
        }
        return centre;
    }

    private void EndDrag()
    {
        float centreOfCurrentShare = -CentreOfShareCell(m_currentCell);
        float currentX = m_scrollViewContent.localPosition.x;

        // A release within 80 units of the current card's position springs back to it; further
        // out, lying left of it advances one card and lying right of it goes back one. E.g. card 1
        // at -300 released at -420 moves to card 2. At either end no tween is started.
        if(Mathf.Abs(currentX - centreOfCurrentShare) < SCROLL_DRAG_THRESHOLD)
        {
            MoveToCell(m_currentCell);
        }
        else if(currentX < centreOfCurrentShare)
        {
            if(m_currentCell < m_shareCells.Length - 1)
            {
                m_currentCell += 1;
                MoveToCell(m_currentCell);
            }
        }
        else if(currentX > centreOfCurrentShare)
        {
            if(m_currentCell > 0)
            {
                m_currentCell -= 1;
                MoveToCell(m_currentCell);
            }
        }        
    }


    private void SnapToCell(int cellNum)
    {       
        // Places the content at the current card's position at once, with no tween.
        float centreOfCurrentShare = -CentreOfShareCell(m_currentCell);
        Vector3 pos = m_scrollViewContent.localPosition;
        pos.x = centreOfCurrentShare;
        m_scrollViewContent.localPosition = pos;
        m_scrollRect.velocity = Vector2.zero;
    }

    private void MoveToCell(int cellNum)
    {
        // Records the start and distance for MoveUpdate; the target comes from m_currentCell, so
        // callers update that first.
        float centreOfCurrentShare = -CentreOfShareCell(m_currentCell);
        m_movementStartX = m_scrollViewContent.localPosition.x;
        m_movementDeltaX = centreOfCurrentShare - m_movementStartX;            
        m_movementDuration = SCROLL_MOVEMENT_DURATION;
        m_movementTime = 0;
        m_isMoving = true;                
        // Cleared so ScrollRect inertia does not keep pushing the content during the tween.
        m_scrollRect.velocity = Vector2.zero;
    }

    private void MoveUpdate()
    {
        if (m_isMoving)
        {
            m_movementTime += Time.deltaTime;
            if (m_movementTime >= m_movementDuration)
            {
                // On the last frame lands exactly on the target rather than on a sampled point of
                // the curve.
                PositionScrollX(m_movementStartX + m_movementDeltaX);
                m_isMoving = false;
                m_scrollRect.velocity = Vector2.zero;
                return;
            }

            float x = m_movementTime;
            x /= m_movementDuration;
            // Quadratic ease-out, start + delta * x * (2 - x): fast at first, slowing to a stop;
            // at x = 0.5 the content has covered 75% of the distance.
            float value = -m_movementDeltaX * x * (x - 2) + m_movementStartX;
            PositionScrollX(value);
        }
    }

    private void PositionScrollX(float x)
    {
        Vector3 pos = m_scrollViewContent.localPosition;
        pos.x = x;
        m_scrollViewContent.localPosition = pos;
    }




    public static void SetScreenShot(Texture2D texture)
    {        
       // Must run before ShowPopup, since Initialize passes this texture to each card.
       s_inGameScreenShot = texture;
    }

    private void Share()
    {
        string shareText = m_shareLink;
        // Falls back to a fixed link when no share link was given.
        if (string.IsNullOrEmpty(shareText))
        {
            shareText = "http://share.example/app";
        }
        NativeShare.PostImage(shareText, m_textureToPost);
        Dispatcher.SendEvent("score", "score", m_score);
    }

    private IEnumerator RenderCellSnapShot(RectTransform cell)
    {
        // Waits for the end of the frame so the canvas has been drawn before the snapshot is
        // taken.
        yield return new WaitForEndOfFrame();
        SnapShot.TakeCanvasSnapshot(cell, (texture2d) =>
        {
            m_textureToPost = texture2d;
            Share();
        });
    }

    public static PopupShareMoment ShowPopup(int score, string shareLink)
    {
        GameObject prefab = Resources.Load(PREFAB_NAME) as GameObject;            
        GameObject popupObject = Instantiate(prefab, ScreenManager.Instance.GetCanvas().transform);
        // Last sibling draws above the canvas's other children; the static reference lets
        // HidePopup find it, and a second popup replaces it.
        popupObject.transform.SetAsLastSibling();
        s_popupGameObject = popupObject;
        PopupShareMoment popup = popupObject.GetComponent<PopupShareMoment>();
        popup.Initialize(score, shareLink);
        return popup;
    }

    public static void HidePopup()
    {
        if(s_popupGameObject != null)
        {
            Destroy(s_popupGameObject);
            s_popupGameObject = null;
        }      
    }

    public void PressedCell(int index)
    {
        AudioManager.Instance.PlayOneShot(BUTTON_PRESSED_AUDIO);
        ShareCell cell = m_shareCells[index];
        RectTransform content = m_scrollRect.content;
        RectTransform viewPort = m_scrollRect.viewport;
        RectTransform cellRect = (RectTransform)cell.transform;
        // Disabling the ScrollRect stops drags and inertia from moving the content while the
        // delayed share runs.
        m_scrollRect.enabled = false;

        Vector3 pos = content.localPosition;
        // Shifts the content so the card's local x lands at half the viewport width; e.g. a card
        // at x 1200 in a 1000-wide viewport gives content x -700.
        pos.x = -(cellRect.localPosition.x - viewPort.rect.width / 2f);
        content.localPosition = pos;
        StartCoroutine(SendSharedImageAfterDelay(cell));
    }

    private IEnumerator SendSharedImageAfterDelay(ShareCell shareCell)
    {
        yield return new WaitForSeconds(DELAY_BEFORE_SENDING_SHARE_MOMENT);
        yield return RenderCellSnapShot(shareCell.PartOfCellToBeRendered());        
        AnimateOut();
    }

    public void PressedOutSide()
    {
        Destroy(gameObject);
    }

    // Animations
    public void AnimateOut()
    {
        UIAnimator animator = GetComponent<UIAnimator>();
        // Without a UIAnimator nothing happens; with one, HidePopup is handed to the outro as its
        // callback.
        if (animator != null)
        {
            animator.PlayAnimation(ANIM_OUTRO, HidePopup);
        }
    }
}
