/*
 * Closes the no-connection popup from its button, first passing code 0 to the inherited callback
 * when one is set.
 */
using Core.Utils;
using UnityEngine;

public class PopupNoConnection : PopupBase
{
    // Callback
    private const int POP_UP_CLOSED = 0;
    public const string PREFAB_NAME = "Prefabs/PopUps/PopUpNoConnection";
    //-------------------------------------------------------------

    // Button Events

    public void OnClosePressed()
    {
        if(m_callback != null)
        {
            m_callback(POP_UP_CLOSED);
        }
        Close();
    }

}
