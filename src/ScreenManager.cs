using Core.Utils;
using UnityEngine;

public class ScreenManager : MonoSingleton<ScreenManager>
{
    [SerializeField]
    private Canvas m_canvas;

    public Canvas GetCanvas()
    {
        return m_canvas;
    }
}
