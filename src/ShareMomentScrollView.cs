using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class ShareMomentScrollView : MonoBehaviour, IEndDragHandler
{
    private Action m_onEndDrag;

    public void Init(Action onEndDrag)
    {
        m_onEndDrag = onEndDrag;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        m_onEndDrag?.Invoke();
    }
}
